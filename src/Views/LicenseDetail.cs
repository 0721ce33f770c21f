/*
 * Shows one package's name, its licence name and a link to the licence text. These come from a
 * fixed table keyed by package name, whose values are two-element arrays: the licence's name, then
 * the address of its text. The constructor records the visit with the analytics service before it
 * builds the page.
 */
using System.Collections.Generic;
using ALLATIX.PelsaRix.Controls;
using ALLATIX.PelsaRix.Interfaces;
using Xamarin.Forms;

namespace ALLATIX.PelsaRix.Views
{
    /// <summary>
    /// ライセンス詳細: a package's licence and where its text is published.
    /// </summary>
    public class LicenseDetail : ContentPage
    {
        /// <summary>
        /// Shared licence names and text addresses, so every package under the same licence shows
        /// an identical entry.
        /// </summary>
        const string MIT = "MIT License";
        const string MITText = "https://opensource.org/licenses/MIT";
        const string Apache = "Apache License 2.0";
        const string ApacheText = "https://www.apache.org/licenses/LICENSE-2.0";
        const string Microsoft = "Microsoft Software License Terms";

        /// <summary>
        /// Every name License lists on any platform: its licence and where the licence's text is.
        /// </summary>
        static readonly Dictionary<string, string[]> Licenses = new Dictionary<string, string[]>
        {
            { "Microsoft.Azure.Engagement.Xamarin", new[] { Microsoft, "https://www.nuget.org/packages/Microsoft.Azure.Engagement.Xamarin" } },
            { "Microsoft.Identity.Client", new[] { MIT, MITText } },
            { "Microsoft.NETCore.UniversalWindowsPlatform", new[] { MIT, MITText } },
            { "MicrosoftAzure.MobileEngagement", new[] { Microsoft, "https://www.nuget.org/packages/MicrosoftAzure.MobileEngagement" } },
            { "Newtonsoft.Json", new[] { MIT, MITText } },
            { "Refractored.MvvmHelpers", new[] { MIT, MITText } },
            { "sqlite-net", new[] { MIT, MITText } },
            { "SQLitePCL.raw", new[] { Apache, ApacheText } },
            { "Xamarin.Android.Support.v4", new[] { MIT, MITText } },
            { "Xamarin.Android.Support.Vector.Drawable", new[] { MIT, MITText } },
            { "Xamarin.Android.Support.Animated.Vector.Drawable", new[] { MIT, MITText } },
            { "Xamarin.Android.Support.v7.MediaRouter", new[] { MIT, MITText } },
            { "Xamarin.Android.Support.Design", new[] { MIT, MITText } },
            { "Xamarin.Android.Support.v7.CardView", new[] { MIT, MITText } },
            { "Xamarin.Android.Support.v7.AppCompat", new[] { MIT, MITText } },
            { "Xamarin.Android.Support.v7.RecyclerView", new[] { MIT, MITText } },
            { "Xamarin.Forms", new[] { MIT, MITText } },
        };

        public LicenseDetail(string name)
        {
            Title = name;
            DependencyService.Get<IMobileEngagement>().StartActivity("LicenseDetail");

            // The name must be a key of Licenses, matched with its exact case. Any other name
            // makes the indexer throw KeyNotFoundException, and no page is built.
            var license = Licenses[name];
            Content = new StackLayout
            {
                Children =
                {
                    new Label { Text = name, FontSize = 18 },
                    new Label { Text = license[0] },
                    new HyperLinkLabel { Text = license[1], Uri = license[1] }
                }
            };
        }
    }
}
