/*
 * Shows one fixed web page in a WebView and hides the progress indicator once a navigation
 * completes. Any navigation to a URL other than the start URL is cancelled and handed to the
 * device's external URI handler. Because of this, the view only ever displays the start page.
 */
namespace ALLATIX.PelsaRix.Views
{
    using System;
    using global::Xamarin.Forms;
    using ALLATIX.PelsaRix.Interfaces;
    using ALLATIX.PelsaRix.Utilities;

    /// <summary>
    /// Experience
    /// </summary>
    public partial class Experience : ContentPage
    {
        /// <summary>
        /// Experience
        /// </summary>
        public Experience()
        {
            {
                this.InitializeComponent();

                //// Start Activity
                DependencyService.Get<IMobileEngagement>().StartActivity(@"Experience");

                //// Navigatedイベントを設定
                this.wbvMain.Navigated += this.WbvMain_Navigated;

                //// URLを設定
                string defaultUrl = "http://conference.example/summit/experience/index2.html";

                //// Urlを表示
                this.wbvMain.Source = defaultUrl;

                //// 外部ブラウザの場合はブラウザを起動させる
                this.wbvMain.Navigating += (s, e) =>
                {
                    // This is an exact string comparison, so the start page with "#top" appended,
                    // or with a different scheme, counts as external.
                    if (e.Url != defaultUrl)
                    {
                        try
                        {
                            // `new Uri` throws on a malformed or relative string. The empty catch
                            // drops that, and the navigation is still cancelled below.
                            Device.OpenUri(new Uri(e.Url));
                        }
                        catch (Exception)
                        {
                        }

                        // Cancelling keeps the WebView on the start page whether or not the
                        // external open succeeded.
                        e.Cancel = true;
                    }
                };
            }
        }

        /// <summary>
        /// WebブラウザのNavigated
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">WebNavigatedEventArgs</param>
        private void WbvMain_Navigated(object sender, WebNavigatedEventArgs e)
        {
            try
            {
                // Navigated also fires for the first load, so the indicator is hidden then, and
                // nothing in this class shows it again.
                this.prgMAin.IsRunning = false;
                this.prgMAin.IsVisible = false;
            }
            catch (Exception ex)
            {
                Logger.SendException(ex);
                throw;
            }
        }
    }
}
