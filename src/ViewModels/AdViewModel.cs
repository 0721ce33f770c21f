/*
 * Holds the ad screen's image source and two commands, and both commands end by replacing the
 * application's main page. NextCommand waits 30 seconds before it navigates. SkipCommand navigates
 * at once and then sets _isSkipped, so a NextCommand call still in its delay sees the flag and
 * returns. Navigation reads the stored user from UserDao. With no user it opens UserLogin;
 * otherwise it copies the access token and RegistersID into App statics and opens the desktop
 * Windows page or the general main page.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using ALLATIX.PelsaRix.Daos;
using ALLATIX.PelsaRix.Utilities;
using ALLATIX.PelsaRix.Views;
using MvvmHelpers;
using Xamarin.Forms;

namespace ALLATIX.PelsaRix.ViewModels
{
    /// <summary>
    /// Ad画面用ロジック集
    /// </summary>
	public class AdViewModel : BaseViewModel
	{
        /// <summary>
        /// スキップ済みフラグ
        /// </summary>
        private bool _isSkipped;

        /// <summary>
        /// Both commands are created on first access and the same instance is returned afterward.
        /// </summary>
        private ICommand _skipCommand;
        private ICommand _nextCommand;

        /// <summary>
        /// 広告画像ソース
        /// </summary>
        public string AdSource
        {
            get { return this.adSource; }
            set
            {
                this.adSource = value;
                this.OnPropertyChanged();
            }
        }

		#region "DBアクセス関連"

        /// <summary>
        /// ユーザー情報格納用DAO
        /// </summary>
	    private readonly UserDao _db = new UserDao();

		/// <summary>
		/// 広告画像ソース
		/// </summary>
	    private string adSource = string.Empty;

		#endregion

		/// <summary>
		/// コンストラクタ
		/// </summary>
        public AdViewModel()
        {
            // Set through the property rather than the field so bindings get a change
            // notification.
            this.AdSource = "ALLATIX.PelsaRix.Images.AD_MS.png";
        }

		#region "コマンド"

        /// <summary>
        /// スキップ用のコマンド実行ロジック
        /// </summary>
        public ICommand SkipCommand => this._skipCommand ?? (this._skipCommand = new Command(async () => await this.ExecuteSkipPageAsync()));

        /// <summary>
        /// スキップした場合の処理
        /// </summary>
        /// <returns>非同期処理</returns>
        private async Task ExecuteSkipPageAsync()
        {
            await this.ExecuteNextPageAsync(true);
            // Set only after the skip navigation finishes, so a NextCommand call waiting in its
            // 30-second delay returns at the _isSkipped check instead of navigating a second time.
            this._isSkipped = true;
        }

		/// <summary>
		/// 次画面に遷移用ロジック
		/// </summary>
        public ICommand NextCommand => this._nextCommand ?? (this._nextCommand = new Command(async () => await this.ExecuteNextPageAsync()));

        /// <summary>
        /// 次画面に遷移
        /// </summary>
        /// <param name="isSkip">スキップ有無</param>
        /// <returns></returns>
        private async Task ExecuteNextPageAsync(bool isSkip = false)
        {
            try
            {
                if (!isSkip)
                {
                    // 30000 ms is 30 seconds; a call with isSkip true bypasses the wait so
                    // skipping navigates immediately.
                    await Task.Delay(30000);
                }

                // 既にスキップしていた場合、処理を抜ける
                if (this._isSkipped)
                {
                    return;
                }

                // ユーザー情報からユーザーIDを取得
                var userModel = this._db.GetItem();

                // userModelがnullの場合
                if (userModel == null)
                {
                    Application.Current.MainPage = new UserLogin();
                    return;
                }

                // Token and ID are stored in App statics before the main page is created.
                App.AuthToken = userModel.AccessToken;

                App.RegistersID = userModel.RegistersID;

                // UWPの場合
                if (Device.OS == TargetPlatform.Windows && Device.Idiom == TargetIdiom.Desktop)
                {
                    Application.Current.MainPage = new MainPage_Windows();
                }
                else
                {
                    Application.Current.MainPage = new MainPage();
                }
            }
            catch (Exception ex)
            {
                // Logged, then rethrown to the awaiting command delegate.
                Logger.SendException(ex);
                throw;
            }
        }

        #endregion
    }
}
