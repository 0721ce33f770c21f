/*
 * Code-behind for a map page: it reports page start to the mobile engagement service, then wires
 * three buttons that each open a fixed Bing Maps search through the platform's URI handler. Every
 * handler and both lifecycle overrides log any exception through Logger.SendException and then
 * rethrow it, so logging never hides a failure.
 */
using ALLATIX.PelsaRix.Interfaces;
using ALLATIX.PelsaRix.Utilities;
using Xamarin.Forms;

namespace ALLATIX.PelsaRix.Views
{
    public partial class AreaMap : ContentPage
    {
        // 会場地図ページのインスタンスを生成する
        public AreaMap()
        {
            // This must run before the Clicked subscriptions below, because it creates BtnRoute,
            // BtnRestaurant and BtnCoffeehouse from the XAML.
            InitializeComponent();

            // Mobile Engagement Activityの開始をコール
            DependencyService.Get<IMobileEngagement>().StartActivity("AreaMap", null);

            // A new Uri is built on each click, so a malformed string would throw here at click
            // time rather than at page construction.
            BtnRoute.Clicked += (sender, e) =>
            {
                try
                {
                    // 会場までの案内ボタンにより、コールされる処理
                    Device.OpenUri(new System.Uri(
                        "https://www.bing.com/mapspreview?q=%e6%9d%b1%e4%ba%ac%e9%83%bd%e6%b8%af%e5%8c%ba%e5%8f%b0%e5%a0%b41-9-1&mkt=ja&FORM=HDRSC4"));
                }
                catch (System.Exception ex)
                {
                    Logger.SendException(ex);
                    // A bare throw rethrows the same exception with its original stack trace after
                    // it has been logged.
                    throw;
                }
            };

            // This follows the route button's pattern and differs only in the search query.
            BtnRestaurant.Clicked += (sender, e) =>
            {
                try
                {
                    // お食事を美味しく食べることの出来る場所ボタンにより、コールされる処理
                    Device.OpenUri(new System.Uri(
                        "https://www.bing.com/mapspreview?q=%e3%82%8a%e3%82%93%e3%81%8b%e3%81%84%e7%b7%9a+%e5%8f%b0%e5%a0%b4%e9%a7%85+%e3%83%ac%e3%82%b9%e3%83%88%e3%83%a9%e3%83%b3&mkt=ja&FORM=HDRSC4"));
                }
                catch (System.Exception ex)
                {
                    Logger.SendException(ex);
                    throw;
                }
            };

            BtnCoffeehouse.Clicked += (sender, e) =>
            {
                try
                {
                    // 最寄りのカフェ、コーヒーショップボタンにより、コールされる処理
                    Device.OpenUri(new System.Uri(
                        "https://www.bing.com/mapspreview?q=%e3%82%8a%e3%82%93%e3%81%8b%e3%81%84%e7%b7%9a+%e5%8f%b0%e5%a0%b4%e9%a7%85+%e5%96%ab%e8%8c%b6%e5%ba%97&mkt=ja&FORM=HDRSC4"));
                }
                catch (System.Exception ex)
                {
                    Logger.SendException(ex);
                    throw;
                }
            };
        }

        /// <summary>
        /// Both overrides change no page state; they only wrap the base call with logging.
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                base.OnAppearing();
            }
            catch (System.Exception ex)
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
            }
            catch (System.Exception ex)
            {
                Logger.SendException(ex);
                throw;
            }
        }
    }
}
