/*
 * Displays one fixed web page in a WebView and hides the loading indicator once a navigation has
 * completed. Every navigation request is checked against the start URL. A request that does not
 * match is cancelled and passed to the device to open externally, so the view keeps showing only
 * the start page.
 */
namespace ALLATIX.PelsaRix.Views
{
    using System;
    using global::Xamarin.Forms;
    using ALLATIX.PelsaRix.Interfaces;
    using ALLATIX.PelsaRix.Utilities;

    /// <summary>
    /// Keynote
    /// </summary>
    public partial class Keynote : ContentPage
    {
        /// <summary>
        /// Keynote
        /// </summary>
        public Keynote()
        {
            {
                this.InitializeComponent();

                //// Start Activity
                DependencyService.Get<IMobileEngagement>().StartActivity(@"Keynote");

                //// Navigatedイベントを設定
                this.wbvMain.Navigated += this.WbvMain_Navigated;

                //// URLを設定
                string defaultUrl = "http://conference.example/summit/keynote/index2.html";

                //// Urlを表示
                this.wbvMain.Source = defaultUrl;

                //// 外部ブラウザの場合はブラウザを起動させる
                this.wbvMain.Navigating += (s, e) =>
                {
                    // This compares the raw strings, so a URL that differs from the start URL only
                    // by a trailing slash or fragment is still treated as external.
                    if (e.Url != defaultUrl)
                    {
                        try
                        {
                            // A malformed URL makes the Uri constructor throw. The catch ignores
                            // this, so nothing opens, but the cancel below still applies.
                            Device.OpenUri(new Uri(e.Url));
                        }
                        catch (Exception)
                        {
                        }

                        // Without this cancel, the WebView would load the external page itself as
                        // well as opening it outside.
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
                // The indicator is stopped on the first completed load and is never restarted by
                // this class.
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
