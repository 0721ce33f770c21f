/*
 * Runs the login sequence. It logs in with the account ID from the command parameter and stores
 * the returned token and registration ID. It then fetches the registrant's details and saves them
 * with the Nyukin flag, fetches all sessions, marks those the user already joined and saves each
 * one. Finally it reports the ID to the engagement service and shows the platform's main page. A
 * failure status at any of the first three requests stops the sequence with a message for the
 * view.
 */
using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Input;
using ALLATIX.PelsaRix.Constants;
using ALLATIX.PelsaRix.Daos;
using ALLATIX.PelsaRix.Models;
using ALLATIX.PelsaRix.Utilities;
using ALLATIX.PelsaRix.Views;
using Xamarin.Forms;

using MvvmHelpers;
using ALLATIX.PelsaRix.Interfaces;

namespace ALLATIX.PelsaRix.ViewModels
{
	public class UserLoginViewModel : BaseViewModel
	{
		private ICommand _loginCommand;

		readonly UserDao _dbUser = new UserDao();
		readonly SessionDao _dbSession = new SessionDao();
		readonly NyukinDao _dbNyukin = new NyukinDao();

		public UserLoginViewModel()
		{
		}

		/// <summary>ログインボタン.</summary>
		/// <value>コマンド.</value>
		public ICommand LoginCommand
		{
			get
			{
				// The parameter is cast to string, so the view must pass the account ID text.
				return _loginCommand ?? (_loginCommand = new Command(async (object msAcountId) =>
				{
					await ExecuteLoginCommand((string)msAcountId);
				}));
			}
		}

		/// <summary>ユーザログインボタンが押された際の処理.</summary>
		/// <returns>awaitable task.</returns>
		async Task ExecuteLoginCommand(string msAcountId)
		{
			if (IsBusy) { return; }

			IsBusy = true;

			try
			{
				var api = new WebAPI();

				var responseLogin = await api.LoginAsync(new RequestLoginModel
				{
					MsAcountId = msAcountId
				});

				// LoginAsync - ステータスチェック
				if (responseLogin.Result[0].Status == WebApiResultStatusCode.FAILURE)
				{
					// モーダルにエラーを表示する
					MessagingCenter.Send(this, "UserLoginAuthError");

					return;
				}

				// アクセストークンとユーザ情報を取得する
				App.AuthToken = responseLogin.Result[0].Token;
				// Set on App before the later steps; the saved user row copies both values below,
				// and a later failure leaves them set.
				App.RegistersID = responseLogin.Result[0].RegistersID;

				var responseRegisterInfo = await api.GetRegisterInfoAsync(new RequestGetRegisterInfoModel
					{
						RegistersID = responseLogin.Result[0].RegistersID
					});

				// GetRegisterInfoAsync - ステータスチェック
				if (responseRegisterInfo.Result[0].Status == WebApiResultStatusCode.FAILURE)
				{
					// モーダルにエラーを表示する
					MessagingCenter.Send(this, "UserLoginNetworkError");

					return;
				}

				var userModel = new UserModel();

				// ユーザー情報を SQLite に保存します
				responseRegisterInfo.Result[0].CopyToUserModel(userModel);
				userModel.AccessToken = App.AuthToken;
				userModel.RegistersID = App.RegistersID;
				_dbUser.InsertItem(userModel);

				// 入金情報を SQLite に保存します
				_dbNyukin.InsertItem(new NyukinModel
				{
					NyukinFlag = responseRegisterInfo.Result[0].NyukinFlag,
					QRDisplayedFlag = responseRegisterInfo.Result[0].NyukinFlag == "1"
				});

				// 参加申込可能なセッション一覧を取得する
				var responseSession = await api.GetSessionInfoAsync(new RequestGetSessionInfoModel
					{
					});

				// GetSessionInfoAsync - ステータスチェック
				if (responseSession.Result[0].Status == WebApiResultStatusCode.FAILURE)
				{
					// モーダルにエラーを表示する
					MessagingCenter.Send(this, "UserLoginNetworkError");

					return;
				}

				// 参加登録済みのセッション一覧を取得する
				var response = await api.GetParticipateSessionAsync(new RequestGetParticipateSessionModel
					{
						RegistersID = App.RegistersID
					});

				// A NO_DATA_AVAILABLE error code also lets the marking loop run; any other failure
				// leaves every session unmarked, and login continues either way.
				bool isParticipated = (response.Result[0].Status == WebApiResultStatusCode.SUCCESS || response.Result[0].ErrorInfo[0].Code == WebApiResultErrorCode.NO_DATA_AVAILABLE);

				var sessionList = responseSession.Result[0].SessionList;

				// アンケートを表示するかどうか（未回答数）
				sessionList.Add(new SessionModel
					{
						SessionID = "-1",
						SessionTitle = "PelsaRix 全体に対するアンケート",
						TheDayStatus = TheDayStatus.Unaswered,
						SpeakerList = new System.Collections.Generic.List<SpeakerModel>()
					});

				foreach (var item in sessionList)
				{
					// 参加登録済みセッションならば、フラグを追加する
					if (isParticipated)
					{
						// A session counts as joined only when both HallID and SessionID match an
						// entry in the participation list.
						if (response.Result[0].SessionList.FirstOrDefault(n => n.HallID == item.HallID && n.SessionID == item.SessionID) != null)
						{
							item.Participate = true;
						}
					}

					_dbSession.InsertItem(item);
				}

				// shark用処理
				var mobileEngagement = DependencyService.Get<IMobileEngagement>();
				System.Collections.Generic.Dictionary<string, string> dics = new System.Collections.Generic.Dictionary<string, string>();
				dics.Add("RegistersID", App.RegistersID);
				mobileEngagement.SendAppInfo(dics);

				// Windows gets its own main page type, and every other platform gets MainPage.
				if (Device.OS == TargetPlatform.Windows)
				{
					Application.Current.MainPage = new MainPage_Windows();
				}
				else
				{
					Application.Current.MainPage = new MainPage();
				}
			}
			catch (System.Net.WebException)
			{
				MessagingCenter.Send(this, "UserLoginNetworkError");
			}
			catch (Exception ex)
			{
				Logger.SendException(ex);
				throw;
			}
			finally
			{
				IsBusy = false;
			}
		}
	}
}
