/*
 * Loads a single fixed page into a WebView and stops and hides the progress indicator after a
 * navigation finishes. A Navigating handler compares each requested URL with the start URL. It
 * cancels every mismatch and tries to open that URL outside the app, so links never load inside
 * the view.
 */
namespace ALLATIX.PelsaRix.Views
{
    using System;
    using global::Xamarin.Forms;
    using ALLATIX.PelsaRix.Interfaces;
    using ALLATIX.PelsaRix.Utilities;

    /// <summary>
    /// FeaturedSessions
    /// </summary>
    public partial class FeaturedSessions : ContentPage
    {
        /// <summary>
        /// FeaturedSessions
        /// </summary>
        public FeaturedSessions()
        {
            {
                this.InitializeComponent();

                //// Start Activity
                DependencyService.Get<IMobileEngagement>().StartActivity(@"FeaturedSessions");

                //// Navigatedイベントを設定
                this.wbvMain.Navigated += this.WbvMain_Navigated;

                //// URLを設定
                string defaultUrl = "http://conference.example/summit/feature_sessions/index2.html";

                //// Urlを表示
                this.wbvMain.Source = defaultUrl;

                //// 外部ブラウザの場合はブラウザを起動させる
                this.wbvMain.Navigating += (s, e) =>
                {
                    // A plain string inequality decides this, so even a query string or fragment
                    // added to the start URL makes the request external.
                    if (e.Url != defaultUrl)
                    {
                        try
                        {
                            // If the URL string cannot be parsed, the exception is swallowed and
                            // the in-view navigation is still cancelled.
                            Device.OpenUri(new Uri(e.Url));
                        }
                        catch (Exception)
                        {
                        }

                        // Setting Cancel stops the WebView from loading the requested page, so the
                        // start page stays visible.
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
                // This runs after every completed navigation, including the initial load, and
                // leaves the indicator hidden for the rest of the page's life.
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
