/*
 * Builds a per-platform list of library names and binds it to a list view. Tapping a name opens an
 * external page for one entry and pushes a LicenseDetail page, built from the tapped name, for
 * every other entry. Entries are added in a fixed order that mixes shared and platform-only names.
 * For example, iOS gets 7 entries, Windows 8 and Android 15.
 */
namespace ALLATIX.PelsaRix.Views
{
    using System;
    using System.Collections.Generic;
    using global::Xamarin.Forms;
    using ALLATIX.PelsaRix.Helpers;
    using ALLATIX.PelsaRix.Interfaces;
    using ALLATIX.PelsaRix.Utilities;

    /// <summary>
    /// License
    /// </summary>
    public partial class License : ContentPage
    {
        /// <summary>
        /// License
        /// </summary>
        public License()
        {
            this.InitializeComponent();

            //// Start Activity
            DependencyService.Get<IMobileEngagement>().StartActivity(@"License");

            //// ライセンス情報List
            List<string> licenseList = new List<string>();

            // On these two platforms this entry comes first in the list; on Windows it is absent.
            if (Device.OS == TargetPlatform.Android || Device.OS == TargetPlatform.iOS)
            {
                licenseList.Add("Microsoft.Azure.Engagement.Xamarin");
            }

            // Entries added outside the platform checks appear on every platform.
            licenseList.Add("Microsoft.Identity.Client");

            if (Device.OS == TargetPlatform.Windows)
            {
                licenseList.Add("Microsoft.NETCore.UniversalWindowsPlatform");
                licenseList.Add("MicrosoftAzure.MobileEngagement");
            }

            licenseList.Add("Newtonsoft.Json");
            licenseList.Add("Refractored.MvvmHelpers");
            licenseList.Add("sqlite-net");
            licenseList.Add("SQLitePCL.raw");

            // These eight entries are added only on Android and sit before the final shared entry.
            if (Device.OS == TargetPlatform.Android)
            {
                licenseList.Add("Xamarin.Android.Support.v4");
                licenseList.Add("Xamarin.Android.Support.Vector.Drawable");
                licenseList.Add("Xamarin.Android.Support.Animated.Vector.Drawable");
                licenseList.Add("Xamarin.Android.Support.v7.MediaRouter");
                licenseList.Add("Xamarin.Android.Support.Design");
                licenseList.Add("Xamarin.Android.Support.v7.CardView");
                licenseList.Add("Xamarin.Android.Support.v7.AppCompat");
                licenseList.Add("Xamarin.Android.Support.v7.RecyclerView");
            }

            licenseList.Add("Xamarin.Forms");

            // The items are plain strings, so `e.Item.ToString()` in the tap handler returns the
            // displayed name unchanged.
            this.lsvLicense.ItemsSource = licenseList;
        }

        /// <summary>
        /// リストをタップした時にライセンスを表示
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">ItemTappedEventArgs</param>
        private async void lsvLicense_Tapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                // A null item is ignored, so there is neither navigation nor an external open.
                if (e.Item != null)
                {
                    // Exactly one name, matched by exact string, goes to an external package page
                    // instead of the detail page.
                    if (e.Item.ToString() == "Microsoft.Identity.Client")
                    {
                        Device.OpenUri(new Uri("https://www.nuget.org/packages/Microsoft.Identity.Client"));
                    }
                    else
                    {
                        // Every other listed name is passed to LicenseDetail. Adding a new entry
                        // above therefore means LicenseDetail must be able to handle that name.
                        await NavigationService.PushAsync(Navigation, new LicenseDetail(e.Item.ToString()));
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.SendException(ex);
                throw;
            }
        }
    }
}
