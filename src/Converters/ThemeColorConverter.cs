/*
 * One-way binding converter that colors a separator-delimited tag string by theme. Only the first
 * non-blank tag is compared with the SearchWordTheme constants and mapped to its theme color
 * resource, and white is the fallback.
 */
using System;
using System.Linq;
using ALLATIX.PelsaRix.Constants;
using Xamarin.Forms;

namespace ALLATIX.PelsaRix.Converters
{
    /// <summary>
    /// テーマ⇒ColorConverter
    /// </summary>
    public class ThemeColorConverter : IValueConverter
    {
        /// <summary>
        /// convert
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // White stays for null, for a string with no non-blank tags, and for a first tag that
            // matches no theme.
            var result = Color.FromRgb(255, 255, 255);

            if (value == null)
                return result;

            // Tags are split on Separator.SEARCH_TAG, trimmed, and blank ones dropped, so spaces
            // around a separator do not prevent a match; a non-string value throws
            // InvalidCastException on the cast.
            foreach (var tag in ((string)value).Split(new[] { Separator.SEARCH_TAG }, StringSplitOptions.RemoveEmptyEntries)
                                          .Select(x => x.Trim()).Where(x => !String.IsNullOrWhiteSpace(x)))
            {
                // A string switch compares ordinally, so case must match exactly.
                switch (tag)
                {
                    case SearchWordTheme.CONNECT_CUSTOMERS:
                        result = (Color)App.Current.Resources["ConnectCustomersThemeColor"];
                        break;
                    case SearchWordTheme.POWER_EMPLOYEES:
                        result = (Color)App.Current.Resources["PowerEmployeesThemeColor"];
                        break;
                    case SearchWordTheme.OPTIMIZATION_BUSINESS:
                        result = (Color)App.Current.Resources["OptimizationBusinessThemeColor"];
                        break;
                    case SearchWordTheme.REFORM_PRODUCT:
                        result = (Color)App.Current.Resources["ReformProductThemeColor"];
                        break;
                }
                // Leaves the loop after the first tag whatever the switch did: if the first tag is
                // unknown and the second equals CONNECT_CUSTOMERS, the result is still white.
                break;
            }

            return result;
        }

        /// <summary>
        /// convertback
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
