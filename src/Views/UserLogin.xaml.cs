/*
 * Code-behind for the login page. On each appearance it subscribes to the view model's network and
 * auth error messages and usually starts MsLogin. MsLogin shows an alert for the given message
 * type, gets a token through App.PCA, and calls RefreshUserData to read the user's id from
 * App.GraphUrl. It then passes that id to the view model's LoginCommand. An error message from the
 * view model restarts this flow, and an MSAL failure calls MsLogin again with the auth-error
 * alert. OnDisappearing removes both subscriptions.
 */
using Xamarin.Forms;

namespace ALLATIX.PelsaRix.Views
{
	using System;
	using System.Net.Http;
	using System.Net.Http.Headers;
	using System.Threading.Tasks;
	using ALLATIX.PelsaRix.Interfaces;
	using ALLATIX.PelsaRix.ViewModels;
	using ALLATIX.PelsaRix.Utilities;
	using Microsoft.Identity.Client;
	using Newtonsoft.Json.Linq;
	using Xamarin.Forms;

	/// <summary>
	/// ユーザー認証画面
	/// </summary>
	public partial class UserLogin : ContentPage
	{
		private UserLoginViewModel vm;
		/// <summary>
		/// Resolved lazily from BindingContext, which the constructor sets; it is null if
		/// BindingContext is not a UserLoginViewModel.
		/// </summary>
		private UserLoginViewModel ViewModel => this.vm ?? (this.vm = this.BindingContext as UserLoginViewModel);
		/// <summary>
		/// Assigned to App.PCA.PlatformParameters before every token request.
		/// </summary>
		public IPlatformParameters platformParameters { get; set; }

		/// <summary>
		/// 初期状態フラグ
		/// </summary>
		private bool isFirst = true;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public UserLogin()
		{
			this.InitializeComponent();

			DependencyService.Get<IMobileEngagement>().StartActivity("UserLogin");
			this.BindingContext = new UserLoginViewModel();
		}
		protected override async void OnAppearing()
		{
			try
			{
				base.OnAppearing();

				// Subscribed on each appearance and removed in OnDisappearing, so each message
				// reaches one handler while the page is shown.
				MessagingCenter.Subscribe<UserLoginViewModel>(this, "UserLoginNetworkError",  async (sender) =>
				{
					await this.MsLogin("UserLoginNetworkError");
				});
				MessagingCenter.Subscribe<UserLoginViewModel>(this, "UserLoginAuthError", async (sender) =>
				{
					await this.MsLogin("UserLoginAuthError");
				});

				// On Windows the sign-in prompt starts only on the first appearance; on other
				// platforms it starts on every appearance.
				if (Device.OS != TargetPlatform.Windows || this.isFirst)
				{
					this.isFirst = false;
					await this.MsLogin("UserLoginMessage");//await 必須
				}

			}
			catch (Exception ex)
			{
				Logger.SendException(ex);
				throw;
			}
		}
		protected override void OnDisappearing()
		{
			try
			{
				base.OnDisappearing();

				MessagingCenter.Unsubscribe<UserLoginViewModel>(this, "UserLoginNetworkError");
				MessagingCenter.Unsubscribe<UserLoginViewModel>(this, "UserLoginAuthError");

			}
			catch (Exception ex)
			{
				Logger.SendException(ex);
				throw;
			}
		}
		/// <summary>
		/// Returns the "id" field from the JSON at App.GraphUrl, or an empty string when the
		/// request throws HttpRequestException or the status is not a success.
		/// </summary>
		public async Task<string> RefreshUserData(string token)
		{
			using HttpClient client = new HttpClient();
			using HttpRequestMessage message = new HttpRequestMessage(HttpMethod.Get, App.GraphUrl);
			message.Headers.Authorization = new AuthenticationHeaderValue("bearer", token);
			HttpResponseMessage response;
			try
			{
				response = await client.SendAsync(message);
			}
			catch (HttpRequestException)
			{
				return string.Empty;
			}
			string responseString = await response.Content.ReadAsStringAsync();

			if (response.IsSuccessStatusCode)
			{
				return JObject.Parse(responseString)["id"].ToString();
			}
			return string.Empty;

		}
		public async Task MsLogin(string messageType)
		{
			try
			{
				// An unrecognized message type shows no alert and goes straight to sign-in.
				switch (messageType)
				{
					case "UserLoginMessage":
						// ユーザーログインメッセージ処理
						await this.DisplayAlert("", "本アプリは PelsaRix にお申し込みいただいた方専用のアプリです。\nまたMicrosoft アカウントへのサインインが必要になります。", "サインイン");
						break;
					case "UserLoginMSAuthError":
						// Microsoft認証エラーメッセージ処理
						await this.DisplayAlert("", "認証できません。", "再試行");
						break;
					case "UserLoginNetworkError":
						// 通信エラーメッセージ処理
						await this.DisplayAlert("通信エラー", "処理に失敗しました。\n通信状態を確認して再度実行してください。", "OK");
						break;
					case "UserLoginAuthError":
						// 申し込み未確認メッセージ処理
						await this.DisplayAlert("", "PelsaRix へのお申し込みが確認できません。", "再試行");
						break;
				}
				// プラットフォーム別にPCAを設定
				App.PCA.PlatformParameters = this.platformParameters;
				// ログイン認証
				AuthenticationResult result = await App.PCA.AcquireTokenAsync(App.Scopes);
				// ユーザー情報から、RegistersIDを抜き出して、ViewModelのコマンドを叩く
				string registersId = await this.RefreshUserData(result.Token);
				// An empty registersId is passed to the view model as it is.
				this.ViewModel.LoginCommand.Execute(registersId);
			}
			// MSAL認証エラー　ログイン未実施とみなす
			catch (MsalException)
			{
				// Microsoft認証エラーメッセージ処理を回す
				await this.MsLogin("UserLoginMSAuthError");
			}
			catch (Exception ex)
			{
				// Any error other than MsalException is logged and rethrown.
				Logger.SendException(ex);
				throw;
			}
		}
	}
}
