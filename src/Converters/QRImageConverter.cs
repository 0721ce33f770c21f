using System;
using Xamarin.Forms;

namespace ALLATIX.PelsaRix.Converters
{
    /// <summary>
    /// QRImageConverter
    /// </summary>
    public class QRImageConverter : IValueConverter
    {
        /// <summary>
        /// Convert
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null gives no image instead of a request.
            if (value == null)
                return null;
            // The value is escaped, so characters like & or # in it stay part of the QR data.
            return ImageSource.FromUri(new Uri(string.Format(
                 "http://chart.apis.google.com/chart?cht=qr&chs=190x190&chld=H|0&chl={0}", Uri.EscapeDataString(value.ToString()))));
        }

        /// <summary>
        /// ConvertBack
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
