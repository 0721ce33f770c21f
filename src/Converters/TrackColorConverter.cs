/*
 * One-way binding converter that maps a separator-delimited tag string to a track color. The first
 * non-blank tag is matched against seven SearchTagTrack constants, each tied to its own
 * application color resource, and white remains when nothing matches.
 */
using System;
using System.Linq;
using ALLATIX.PelsaRix.Constants;

using Xamarin.Forms;

namespace ALLATIX.PelsaRix.Converters
{
    public class TrackColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // White is the result for null, for input that yields no non-blank tags, and for a
            // first tag that names no track.
            var result = Color.FromRgb(255, 255, 255);

            if (value == null)
                return result;

            // Splitting on Separator.SEARCH_TAG and then trimming lets tags with spaces around the
            // separators still match; a non-string value throws InvalidCastException on the cast.
            foreach (var tag in ((string)value).Split(new[] { Separator.SEARCH_TAG }, StringSplitOptions.RemoveEmptyEntries)
                                          .Select(x => x.Trim()).Where(x => !String.IsNullOrWhiteSpace(x)))
            {
                // Matching is exact and case-sensitive, because a string switch uses ordinal
                // equality; each resource key must exist in App.Current.Resources or the lookup
                // throws.
                switch (tag)
                {
                    case SearchTagTrack.PRODUCTIVITY_WORKSTYLE:
                        result = (Color)App.Current.Resources["ProductivityWorkstyleColor"];
                        break;
                    case SearchTagTrack.APPLICATION_PLATFORM:
                        result = (Color)App.Current.Resources["ApplicationPlatformColor"];
                        break;
                    case SearchTagTrack.ACCUMULATION_DATA:
                        result = (Color)App.Current.Resources["AccumulationDataColor"];
                        break;
                    case SearchTagTrack.DEPLOYMENT_MANAGEMENT:
                        result = (Color)App.Current.Resources["DeploymentManagementColor"];
                        break;
                    case SearchTagTrack.CLOUD_INFRASTRUCTURE:
                        result = (Color)App.Current.Resources["CloudInfrastructureColor"];
                        break;
                    case SearchTagTrack.SECURITY_MOBILITY:
                        result = (Color)App.Current.Resources["SecurityMobilityColor"];
                        break;
                    case SearchTagTrack.SPECIAL:
                        result = (Color)App.Current.Resources["SpecialColor"];
                        break;
                }
                // Ends the loop after the first tag, so a later track tag never changes the color;
                // a match on the first tag is applied before leaving.
                break;
            }

            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
