/*
 * One-way binding converter that maps a TheDayStatus to a background color: white for Saved and
 * Sent, and the AppLightThemeColor application resource for everything else.
 */
using System;

using Xamarin.Forms;
using ALLATIX.PelsaRix.Constants;

namespace ALLATIX.PelsaRix.Converters
{
    public class SendBackColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null and Unaswered share the themed color; the lookup needs Application.Current set
            // and the key present in its resources, otherwise it throws.
            if (value == null)
                return (Color)Application.Current.Resources["AppLightThemeColor"];

            var status = (TheDayStatus)value;

            switch (status)
            {
                case TheDayStatus.Unaswered:
                    return (Color)Application.Current.Resources["AppLightThemeColor"];
                case TheDayStatus.Saved:
                case TheDayStatus.Sent:
                    return Color.White;
                // Enum values outside the named cases also fall back to the themed color.
                default:
                    return (Color)Application.Current.Resources["AppLightThemeColor"];
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
