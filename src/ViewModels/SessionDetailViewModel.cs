/*
 * Backs the session detail screen: one command registers or cancels the user's participation
 * through the web API, and another opens a share page in the browser. A successful change flips
 * the session's Participate flag and saves it through SessionDao, while failures reach the view as
 * MessagingCenter messages. IsBusy guards the participation call, so a tap made while a request is
 * running is ignored.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Input;
using ALLATIX.PelsaRix.Constants;
using ALLATIX.PelsaRix.Daos;
using ALLATIX.PelsaRix.Models;
using ALLATIX.PelsaRix.Utilities;

using MvvmHelpers;

using Xamarin.Forms;

namespace ALLATIX.PelsaRix.ViewModels
{
	public class SessionDetailViewModel : BaseViewModel
	{
		private ICommand _participateCommand;

		private ICommand _shareCommand;

		public SessionModel Session { get; set; }

		readonly SessionDao _dbSession = new SessionDao();

		public SessionDetailViewModel(SessionModel session)
		{
			Title = "スケジュールビルダー";

			Session = session;
		}

		/// <summary>参加申込/取消ボタン.</summary>
		/// <value>コマンド.</value>
		public ICommand ParticipateCommand
		{
			get
			{
				// Created once on first access and reused; its parameter is the session to toggle,
				// passed by the view rather than read from the Session property.
				return _participateCommand ?? (_participateCommand = new Command<SessionModel>(async (s) => 
				{
					await ExecuteParticipateCommandAsync(s);
				}));
			}
		}

		/// <summary>参加申込/取消ボタンが押された際の処理.</summary>
		/// <returns>awaitable task.</returns>
		async Task ExecuteParticipateCommandAsync(SessionModel session)
		{
			if (IsBusy) { return; }

			IsBusy = true;

			try
			{
				bool isUpdate = false;
				string msgKey = string.Empty;

				var api = new WebAPI();
				// The current flag picks the request: a joined session is cancelled, and otherwise
				// an add request is sent with an empty Agree value.
				if (session.Participate)
				{
					var responseDeleteParticipateSession =
						await api.DeleteParticipateSessionAsync(new RequestDeleteParticipateSessionModel
						{
							RegistersID = App.RegistersID,
							SessionList =
								new List<DeleteParticipateSessionModel>
								{
									new DeleteParticipateSessionModel
									{
										HallID = session.HallID,
										SessionID = session.SessionID
									}
								}
						});

					// Only the first result entry's status is checked, and the local flag changes
					// only after the server reports success.
					if (responseDeleteParticipateSession.Result[0].Status == WebApiResultStatusCode.SUCCESS)
					{
						session.Participate = false;

						isUpdate = true;
					}
					else
					{
						msgKey = "SessionDetailParticipateError";
					}
				}
				else
				{
					var responseAddParticipateSession =
						await api.AddParticipateSessionAsync(new RequestAddParticipateSessionModel
						{
							RegistersID = App.RegistersID,
							SessionList =
								new List<AddParticipateSessionModel>
								{
									new AddParticipateSessionModel
									{
										HallID = session.HallID,
										SessionID = session.SessionID,
										Agree = string.Empty
									}
								}
						});

					if (responseAddParticipateSession.Result[0].Status == WebApiResultStatusCode.SUCCESS)
					{
						session.Participate = true;

						isUpdate = true;
					}
					else
					{
						msgKey = "SessionDetailParticipateError";
					}
				}

				// On success the new flag is persisted; otherwise the view receives the error key
				// to show.
				if (isUpdate)
				{
					_dbSession.UpdateItem(session);
				}
				else
				{
					MessagingCenter.Send(this, msgKey);
				}
			}
			catch (System.Net.WebException)
			{
				MessagingCenter.Send(this, "SessionDetailParticipateError");
			}
			catch (Exception ex)
			{
				Logger.SendException(ex);
				throw;
			}
			finally
			{
				// Reset in finally so the command works again after any outcome, including a
				// rethrown exception.
				IsBusy = false;
			}
		}

		/// <summary>共有ボタン.</summary>
		/// <value>コマンド.</value>
		public ICommand ShareCommand
		{
			get
			{
				return _shareCommand ?? (_shareCommand = new Command<ShareCommandType>((ShareCommandType s) =>
				{
					ExecuteShareCommand(s);
				}));
			}
		}

		/// <summary>共有ボタンが押された際の処理.</summary>
		void ExecuteShareCommand(ShareCommandType shareType)
		{
			try
			{
				string url = string.Empty;
				string hashTag = string.Empty;

				switch (shareType)
				{
					// LinkedIn and Facebook share a session page whose last path part is '#' plus
					// the session ID, URL-encoded. For example, ID 123 becomes %23123.
					case ShareCommandType.LinkedIn:
						hashTag = "#" + Session.SessionID;

						url = "https://www.linkedin.com/shareArticle?mini=true&url=http://events.example/mstechsummit/session/" + WebUtility.UrlEncode(hashTag);
						break;
					case ShareCommandType.Facebook:
						hashTag = "#" + Session.SessionID;

						url = "https://www.facebook.com/sharer.php?u=http://events.example/mstechsummit/session/" + WebUtility.UrlEncode(hashTag);
						break;
					case ShareCommandType.Twitter:
					default:
						// Any other type shares to Twitter with two hashtags: a fixed tag and the
						// Sign text with whitespace and non-word characters removed. For example,
						// "A-1 B" gives "A1B".
						hashTag = "mstechsummit16," + Regex.Replace(Session.Sign, "(\\s)|(\\W)", string.Empty);

						url = "https://twitter.com/intent/tweet?hashtags=" + WebUtility.UrlEncode(hashTag);
						break;
				}

				Device.OpenUri(new Uri(url));
			}
			catch (Exception ex)
			{
				Logger.SendException(ex);
				throw;
			}
		}
	}
}
