/*
 * One-way binding converter that maps TheDayStatus to a main color: the Light resource for null,
 * Unaswered, Saved and unknown values, and the fixed hex #F0F0F0 only when Sent.
 */
using System;

using Xamarin.Forms;
using ALLATIX.PelsaRix.Constants;

namespace ALLATIX.PelsaRix.Converters
{
    public class SendMainColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Light is read from Application.Current.Resources on every call, so the key must be
            // defined there or the indexer throws.
            if (value == null)
                return (Color)Application.Current.Resources["Light"];

            var status = (TheDayStatus)value;

            switch (status)
            {
                case TheDayStatus.Unaswered:
                case TheDayStatus.Saved:
                    return (Color)Application.Current.Resources["Light"];
                case TheDayStatus.Sent:
                    // Sent is the only status that does not depend on application resources.
                    return Color.FromHex("#F0F0F0");
                default:
                    return (Color)Application.Current.Resources["Light"];
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
