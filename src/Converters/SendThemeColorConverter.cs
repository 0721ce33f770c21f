/*
 * One-way binding converter that keeps AppLightThemeColor for every TheDayStatus except Sent,
 * which switches to the LightDark resource.
 */
using System;

using Xamarin.Forms;
using ALLATIX.PelsaRix.Constants;

namespace ALLATIX.PelsaRix.Converters
{
    public class SendThemeColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null follows the same path as Unaswered and Saved.
            if (value == null)
                return (Color)Application.Current.Resources["AppLightThemeColor"];

            var status = (TheDayStatus)value;

            switch (status)
            {
                case TheDayStatus.Unaswered:
                case TheDayStatus.Saved:
                    return (Color)Application.Current.Resources["AppLightThemeColor"];
                // Only Sent changes the color, so Saved and Unaswered look the same here, unlike
                // in SendColorConverter where Saved has its own color.
                case TheDayStatus.Sent:
                    return (Color)Application.Current.Resources["LightDark"];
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
