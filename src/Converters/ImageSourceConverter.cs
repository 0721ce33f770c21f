/*
 * Binding converter that turns a string naming an embedded resource into an image source through
 * ImageSourceUtility; only the forward direction is supported.
 */
using System;

using Xamarin.Forms;
using ALLATIX.PelsaRix.Utilities;

namespace ALLATIX.PelsaRix.Converters
{
    public class ImageSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Non-string values, null included, give null, so the bound image shows nothing
            // instead of throwing.
            if (!(value is string))
            {
                return null;
            }
            return ImageSourceUtility.GetEmbeddedImageSource(value.ToString());
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
