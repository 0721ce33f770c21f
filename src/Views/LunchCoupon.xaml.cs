/*
 * Loads a coupon image from a remote URI and keeps the activity indicator's running and visible
 * state in step with the image's IsLoading property. The indicator is therefore shown only while
 * the image is loading.
 */
namespace ALLATIX.PelsaRix.Views
{
    using global::Xamarin.Forms;
    using ALLATIX.PelsaRix.Interfaces;

    /// <summary>
    /// LunchCoupon
    /// </summary>
    public partial class LunchCoupon : ContentPage
    {
        /// <summary>
        /// LunchCoupon
        /// </summary>
        public LunchCoupon()
        {
            this.InitializeComponent();

            //// Start Activity
            DependencyService.Get<IMobileEngagement>().StartActivity(@"LunchCoupon");

            //// クーポン画像
            this.imgCoupon.Source = ImageSource.FromUri(new System.Uri("http://conference.example/assets/img/summit/app/coupon.jpg"));

            //// Indicator制御
            this.imgCoupon.PropertyChanged += (sender, e) =>
            {
                // Property changes other than IsLoading are ignored.
                if (e.PropertyName == "IsLoading")
                {
                    // Both indicator properties copy IsLoading, so they turn on and off together.
                    this.prgIndicator.IsRunning = this.imgCoupon.IsLoading;
                    this.prgIndicator.IsVisible = this.imgCoupon.IsLoading;
                }
            };
        }
    }
}
