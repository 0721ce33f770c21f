/*
 * One-way binding converter that turns a speaker photo file name into a remote image URI, and
 * falls back to the embedded sessions_np placeholder when the value is null.
 */
using System;
using Xamarin.Forms;
using ALLATIX.PelsaRix.Utilities;

namespace ALLATIX.PelsaRix.Converters
{
    /// <summary>
    /// SpeakerPhotoConverter
    /// </summary>
    public class SpeakerPhotoConverter : IValueConverter
    {
        /// <summary>
        /// Convert
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The placeholder is loaded before the null check, so it is built on every call, even
            // when a URI is returned instead.
            var result = ImageSourceUtility.GetEmbeddedImageSource("ALLATIX.PelsaRix.Images.sessions_np.jpg");
            if (value == null)
                return result;
            // The value is inserted as its ToString text without escaping; new Uri throws
            // UriFormatException if the combined text is not a valid absolute URI.
            return ImageSource.FromUri(new Uri(string.Format(
                "http://speakers.example/assets/img/msTechSummit/detail/session/{0}",
                    value)));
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
