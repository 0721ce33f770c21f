/*
 * One-way binding converter that ignores its input and always returns the embedded sessions_np
 * image, giving a binding a fixed placeholder picture.
 */
using System;
using Xamarin.Forms;
using ALLATIX.PelsaRix.Utilities;

namespace ALLATIX.PelsaRix.Converters
{
    /// <summary>
    /// SpeakerDefaultImgConverter
    /// </summary>
    public class SpeakerDefaultImgConverter : IValueConverter
    {
        /// <summary>
        /// Convert
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value, parameter and culture are all unused, so null input and any other value
            // give the same image.
            return ImageSourceUtility.GetEmbeddedImageSource("ALLATIX.PelsaRix.Images.sessions_np.jpg");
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
