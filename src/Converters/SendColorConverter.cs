/*
 * One-way binding converter that maps TheDayStatus to a color: white when unanswered, null or
 * unknown, AppLightThemeColor when Saved, and LightDark when Sent, with both named colors read
 * from application resources.
 */
using System;

using Xamarin.Forms;
using ALLATIX.PelsaRix.Constants;

namespace ALLATIX.PelsaRix.Converters
{
    public class SendColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null gets the same white as Unaswered.
            if (value == null)
                return Color.White;

            var status = (TheDayStatus)value;

            switch (status)
            {
                case TheDayStatus.Unaswered:
                    return Color.White;
                case TheDayStatus.Saved:
                    return (Color)Application.Current.Resources["AppLightThemeColor"];
                // Sent is the only status that reads LightDark, so that key must exist once any
                // item reaches that state.
                case TheDayStatus.Sent:
                    return (Color)Application.Current.Resources["LightDark"];
                default:
                    return Color.White;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
