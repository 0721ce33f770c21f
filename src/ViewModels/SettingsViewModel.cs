/*
 * Backs the settings screen, which shows the app version and offers logout, privacy policy and
 * license commands. Logout asks the web API to end the session; unless the API reports failure, it
 * clears the in-memory token and registration ID, drops the SQLite tables of the six DAOs, sends
 * an empty RegistersID to the engagement service and replaces the main page with the login page.
 * The policy command opens a web page, and the license command only sends a message so the view
 * can navigate.
 */
using System;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Input;
using ALLATIX.PelsaRix.Constants;
using ALLATIX.PelsaRix.Daos;
using ALLATIX.PelsaRix.Models;
using ALLATIX.PelsaRix.Utilities;

using MvvmHelpers;

using Xamarin.Forms;
using ALLATIX.PelsaRix.Interfaces;
using ALLATIX.PelsaRix.Views;

namespace ALLATIX.PelsaRix.ViewModels
{
	public class SettingsViewModel : BaseViewModel
	{
		private ICommand _loguotCommand;

		private ICommand _policyCommand;

		private ICommand _licenseCommand;

		public string Version { get; set; }

		readonly AnswerDao _dbAnswer = new AnswerDao();
		readonly AnswerMasterDao _dbAnswerMaster = new AnswerMasterDao();
		readonly QuestionMasterDao _dbQuestionMaster = new QuestionMasterDao();
		readonly SessionDao _dbSession = new SessionDao();
		readonly UserDao _dbUser = new UserDao();
		readonly NyukinDao _dbNyukin = new NyukinDao();

		public SettingsViewModel()
		{
			Title = "設定";

			var assemblyName = new System.Reflection.AssemblyName(this.GetType().GetTypeInfo().Assembly.FullName);
			Version = "Ver. " + assemblyName.Version.Major + "." + assemblyName.Version.Minor + "." + assemblyName.Version.Build;
		}

		/// <summary>ログアウトボタン.</summary>
		/// <value>コマンド.</value>
		public ICommand LogoutCommand
		{
			get
			{
				return _loguotCommand ?? (_loguotCommand = new Command(async () => 
				{
					await ExecuteLogoutCommand();
				}));
			}
		}

		/// <summary>ログアウトボタンが押された際の処理.</summary>
		/// <returns>awaitable task.</returns>
		async Task ExecuteLogoutCommand()
		{
			// A tap made while a logout is running is ignored, and IsBusy is reset in finally.
			if (IsBusy) { return; }

			IsBusy = true;

			try
			{
				var api = new WebAPI();

				var response = await api.LogoutAsync(new RequestLogoutModel
					{
					});

				// ステータスチェック
				if (response.Result[0].Status == WebApiResultStatusCode.FAILURE)
				{
					MessagingCenter.Send(this, "LogoutFailure");
					return;
				}

				// SQLiteをDROP TABLE
				App.AuthToken = string.Empty;
				App.RegistersID = string.Empty;
				// Dropping these tables removes the data saved for the logged-out user before the
				// login page is shown.
				_dbAnswer.DropTable();
				_dbAnswerMaster.DropTable();
				_dbQuestionMaster.DropTable();
				_dbSession.DropTable();
				_dbUser.DropTable();
				_dbNyukin.DropTable();

				// shark用処理
				var mobileEngagement = DependencyService.Get<IMobileEngagement>();
				System.Collections.Generic.Dictionary<string, string> dics = new System.Collections.Generic.Dictionary<string, string>();
				// The engagement service receives an empty RegistersID so later reports are not
				// tied to the logged-out user.
				dics.Add("RegistersID", "");
				mobileEngagement.SendAppInfo(dics);

				// ログイン画面へ遷移
				Application.Current.MainPage = new UserLogin();
			}
			catch (System.Net.WebException)
			{
				MessagingCenter.Send(this, "LogoutFailure");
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

		/// <summary>プライバシーポリシーボタン.</summary>
		/// <value>コマンド.</value>
		public ICommand PolicyCommand
		{
			get
			{
				return _policyCommand ?? (_policyCommand = new Command(ExecutePolicyCommand));
			}
		}

		/// <summary>プライバシーポリシーボタンが押された際の処理.</summary>
		void ExecutePolicyCommand()
		{
			try
			{
				// ブラウザが開く
				Device.OpenUri(new Uri("https://www.company.example/privacy/"));
			}
			catch (Exception ex)
			{
				Logger.SendException(ex);
				throw;
			}
		}

		/// <summary>ソースコードライセンスボタン.</summary>
		/// <value>コマンド.</value>
		public ICommand LicenseCommand
		{
			get
			{
				return _licenseCommand ?? (_licenseCommand = new Command(ExecuteLicenseCommand));
			}
		}

		/// <summary>ソースコードライセンスボタンが押された際の処理.</summary>
		void ExecuteLicenseCommand()
		{
			try
			{
				MessagingCenter.Send(this, "GoToLicensePage");
			}
			catch (Exception ex)
			{
				Logger.SendException(ex);
				throw;
			}
		}
	}
}
