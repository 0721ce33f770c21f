/*
 * Shows a fixed sponsor page in the web view wbvMain and hides the loading indicator once a
 * navigation finishes. Navigation to any other address is cancelled in the view and handed to the
 * device to open instead.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ALLATIX.PelsaRix.Interfaces;
using ALLATIX.PelsaRix.Utilities;

namespace ALLATIX.PelsaRix.Views
{
    public partial class Sponsor : ContentPage
    {
        public Sponsor()
        {
            InitializeComponent();

            DependencyService.Get<IMobileEngagement>().StartActivity("Sponsor");

            wbvMain.Navigated += WbvMain_Navigated;
            String defaultUrl = "http://sponsor-site.example/event/sponsor/index2.html";
            wbvMain.Source = defaultUrl;

            wbvMain.Navigating += (s, e) =>
            {
                // Any address that differs from the start string by even one character is
                // cancelled in the view.
                if (e.Url != defaultUrl) // Capture navigation and prevent start
                {
                    try
                    {
                        // Errors from an unparsable address or from OpenUri are swallowed, and the
                        // navigation is still cancelled.
                        Xamarin.Forms.Device.OpenUri(new Uri(e.Url));
                    }
                    catch (Exception)
                    {

                    }
                    e.Cancel = true;
                }
            };
        }

        /// <summary>
        /// This runs after the first load and after any later navigation, whatever the result. The
        /// spinner is hidden even when the page fails to load.
        /// </summary>
        private void WbvMain_Navigated(object sender, WebNavigatedEventArgs e)
        {
            try
            {
                prgMAin.IsRunning = false;
                prgMAin.IsVisible = false;
            }
            catch (Exception ex)
            {
                //ログの送信
                Logger.SendException(ex);
                throw;
            }
        }

    }
}
