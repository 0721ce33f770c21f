/*
 * Builds the survey list screen. ExecuteReloadCommand may download survey data through WebAPI,
 * merge session statuses into SessionDao and replace the question and answer master tables, then
 * read sessions back into Event and Sessions. The background work runs inside Task.Run and fills
 * _evt and _sortedSessions; after the await, both are copied into new ObservableCollections.
 * IsBusy blocks overlapping reloads and is mirrored to the current main page's isBusy field while
 * a reload runs. Network failures raise the "EnqListNetworkError" message only for reloads the
 * user started.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Net;
using System.Threading.Tasks;
using ALLATIX.PelsaRix.Daos;
using ALLATIX.PelsaRix.Models;
using MvvmHelpers;
using Xamarin.Forms;
using ALLATIX.PelsaRix.Utilities;
using ALLATIX.PelsaRix.Constants;

namespace ALLATIX.PelsaRix.ViewModels
{
	/// <summary>
	/// アンケート画面用ロジック集
	/// </summary>
	public class EnqueteListViewModel : BaseViewModel
	{
		//DB情報格納用DAO
		private readonly SessionDao _dbSession = new SessionDao();
		private readonly QuestionMasterDao _dbQuestionMaster = new QuestionMasterDao();
		private readonly AnswerMasterDao _dbAnswerMaster = new AnswerMasterDao();
		private readonly UserDao _dbUser = new UserDao();

		/// <summary>
		/// Copied from the argument on every reload so the Task.Run lambda can read it; true forces
		/// a download even when question masters already exist.
		/// </summary>
		private bool _isReloadButtonClick = true;
		/// <summary>
		/// Reused across reloads: cleared and refilled in the background, then copied into
		/// Sessions.
		/// </summary>
		private List<SessionModel> _sortedSessions = new List<SessionModel>();
		
		/// <summary>
		/// Lazy LINQ query over the session list; it is enumerated only when Event is rebuilt.
		/// </summary>
		private IEnumerable<SessionModel> _evt;
		private ICommand _reloadCommand;
		private ObservableCollection<SessionModel> _event = new ObservableCollection<SessionModel>();
		private ObservableCollection<SessionModel> _sessions = new ObservableCollection<SessionModel>();
		/// <summary>
		/// Bottom margin of the list; changed only on iOS when there are sessions to show.
		/// </summary>
		private Thickness _sessionListMargin = new Thickness(0);

		/// <summary>
		/// Both depend on IsBusy and Sessions, so the reload raises PropertyChanged for them by
		/// hand at the start and in finally.
		/// </summary>
		public bool Exist => this.IsNotBusy && this.Sessions.Count() > 0;
		public bool NotExist => this.IsNotBusy && this.Sessions.Count() == 0;

		public ObservableCollection<SessionModel> Event
		{
			get { return this._event; }
			set
			{
				this._event = value;
				this.OnPropertyChanged();
			}
		}

		public ObservableCollection<SessionModel> Sessions
		{
			get { return this._sessions; }
			set
			{
				this._sessions = value;
				this.OnPropertyChanged();
			}
		}
		public Thickness SessionListMargin
		{
			get { return this._sessionListMargin; }
			set
			{
				this._sessionListMargin = value;
				this.OnPropertyChanged();
			}
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public EnqueteListViewModel()
		{
			this.Title = "アンケート";
		}

		#region コマンド

		/// <summary>
		/// アンケートリスト更新用のコマンド実行ロジック
		/// </summary>
		public ICommand ReloadCommand => this._reloadCommand ?? (this._reloadCommand = new Command(
            async (isReloadButtonClick) => await this.ExecuteReloadCommand(isReloadButtonClick == null ? true : (bool)isReloadButtonClick)));

        /// <summary>
        /// アンケートリストを更新する
        /// </summary>
        /// <param name="isReloadButtonClick">更新ボタンクリック有無</param>
        /// <returns></returns>
        public async Task ExecuteReloadCommand(bool isReloadButtonClick)
		{
			// A call made while a reload is running is dropped, not queued.
			if (this.IsBusy)
			{
				return;
			}

			this.IsBusy = true;
			this._isReloadButtonClick = isReloadButtonClick;

			// The page is captured before the await so that finally resets the same page; any page
			// that is not MainPage_Windows is cast to MainPage.
			var menu = App.current.MainPage;

			if (menu is Views.MainPage_Windows)
			{
				((Views.MainPage_Windows)menu).isBusy = true;
			}
			else
			{
				((Views.MainPage)menu).isBusy = true;
			}

			this.OnPropertyChanged(nameof(this.Exist));
			this.OnPropertyChanged(nameof(this.NotExist));

			try
			{
				await Task.Run(async () =>
				{
					//　アンケートマスタがないor更新ボタンを押下したとき、アンケートを取りに行く
					if(this._isReloadButtonClick || this._dbQuestionMaster.GetItem().Count() == 0)
					{
						// Reached when the user pressed reload or the local question master table
						// is empty, as on a first run.
						WebAPI webApi = new WebAPI();
						
						var request = new RequestGetEnqueteModel { RegistersID = App.RegistersID };

						ResponseGetEnqueteModel response = await webApi.GetEnqueteAsync(request);

						// Only the first Result entry is examined.
						if (response.Result[0].Status == WebApiResultStatusCode.SUCCESS)
						{
							// 送信するものは済とする
							var records = this._dbSession.GetItems();
							// Server statuses only move local records forward: Sent marks a local
							// record Sent, and a server None turns a local None into Unaswered. A
							// local Saved draft is kept when the server says None, and sessions
							// with no local record are skipped.
							foreach (var item in response.Result[0].SessionAdmissionList)
							{
								if (item.TheDayStatus == TheDayStatus.Sent)
								{
									var record = records.Where(x => x.SessionID == item.SessionID).FirstOrDefault();
									if (record != null && record.TheDayStatus != TheDayStatus.Sent)
									{
										record.TheDayStatus = TheDayStatus.Sent;
										this._dbSession.UpdateItem(record);
									}
								}
								else if (item.TheDayStatus == TheDayStatus.None)
								{
									var record = records.Where(x => x.SessionID == item.SessionID).FirstOrDefault();
									if (record != null && record.TheDayStatus == TheDayStatus.None)
									{
										record.TheDayStatus = TheDayStatus.Unaswered;
										this._dbSession.UpdateItem(record);
									}
								}

							}

							//アンケートテーブルの更新
							this._dbQuestionMaster.DeleteAll();
							// Both master tables are emptied and refilled from the response, so
							// they mirror the latest download.
							foreach (QuestionMasterModel question in response.Result[0].QuestionList)
							{
								this._dbQuestionMaster.InsertItem(question);
							}

							//アンケート選択肢テーブルの更新
							this._dbAnswerMaster.DeleteAll();
							foreach (AnswerMasterModel answer in response.Result[0].AnswerList)
							{
								this._dbAnswerMaster.InsertItem(answer);
							}
						}
                        else if(this._isReloadButtonClick && response.Result[0].ErrorInfo[0].Code != WebApiResultErrorCode.NO_DATA_AVAILABLE)
                        {
							// Reported only for user-started reloads and never for
							// NO_DATA_AVAILABLE; it is dispatched to the main thread because this
							// code runs inside Task.Run.
							Device.BeginInvokeOnMainThread(() => MessagingCenter.Send(this, "EnqListNetworkError"));
                        }
					}

					// イベントは別枠でセット
					this._evt = this._dbSession.GetItems()
						.Where(x => x.SessionID == "-1");

					// アンケート対象（問題等取得後に実行）
					var sessions = this._dbSession.GetItems()
						.Where(x => x.TheDayStatus != TheDayStatus.None && x.SessionID != "-1");

					// 表示順（下書き→未送信→送信済み）、上記以外は枠内表示しない
					this._sortedSessions.Clear();
					// Appending by status orders the list as Saved, then Unaswered, then Sent;
					// sessions with any other status are left out.
					this._sortedSessions.AddRange(sessions.Where(x => x.TheDayStatus == TheDayStatus.Saved));
					this._sortedSessions.AddRange(sessions.Where(x => x.TheDayStatus == TheDayStatus.Unaswered));
					this._sortedSessions.AddRange(sessions.Where(x => x.TheDayStatus == TheDayStatus.Sent));

					// iOS特有　リスト下部に余白を追加
					if (this._sortedSessions.Count() > 0 && Device.OS == TargetPlatform.iOS)
					{
						// An entry with an empty SessionID is appended as a trailing filler row on
						// iOS.
						this._sortedSessions.Add(new SessionModel() { SessionID = string.Empty });
						// Example: 3 sessions plus the filler give a count of 4, so the bottom
						// margin is 4 * 0.5 - 90 = -88.
						var margin = new Thickness(0, 0, 0, this._sortedSessions.Count * 0.5 - 90);
						Device.BeginInvokeOnMainThread(() => this.SessionListMargin = margin);
					}

				});

				// The collections are replaced rather than mutated, so each bound list gets a
				// single property change.
				this.Event = new ObservableCollection<SessionModel>(this._evt);
				this.Sessions = new ObservableCollection<SessionModel>(this._sortedSessions);				
            }
			catch (WebException)
            {
                // For automatic reloads the WebException is swallowed and the lists keep their
                // previous contents.
                if (isReloadButtonClick)
                {
					MessagingCenter.Send(this, "EnqListNetworkError");
                }
            }
			catch (Exception ex)
			{
				Logger.SendException(ex);
				throw;
			}
			finally
			{
				// Runs on every path after the try starts, so the busy flags and Exist/NotExist
				// are reset even after an exception.
				this.IsBusy = false;

				this.OnPropertyChanged(nameof(this.Exist));
				this.OnPropertyChanged(nameof(this.NotExist));

				if (menu is Views.MainPage_Windows)
				{
					((Views.MainPage_Windows)menu).isBusy = false;
				}
				else
				{
					((Views.MainPage)menu).isBusy = false;
				}
			}
		}
		#endregion
	}
}
