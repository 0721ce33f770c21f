/*
 * One-way binding converter that chooses an embedded status icon for TheDayStatus: a pen while
 * unanswered, a green check once Saved and a blue check once Sent.
 */
using System;

using Xamarin.Forms;
using ALLATIX.PelsaRix.Constants;
using ALLATIX.PelsaRix.Utilities;

namespace ALLATIX.PelsaRix.Converters
{
    public class SendIconConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null is treated like Unaswered and gets the pen icon.
            if (value == null)
                return ImageSourceUtility.GetEmbeddedImageSource("ALLATIX.PelsaRix.Images.mark_pen.png");

            // A non-null value has to unbox to TheDayStatus; values outside the three named
            // members reach the default branch.
            var status = (TheDayStatus)value;

            switch (status)
            {
                case TheDayStatus.Unaswered:
                    // Each branch loads its image through ImageSourceUtility on every conversion;
                    // this class keeps no cached copy.
                    return ImageSourceUtility.GetEmbeddedImageSource("ALLATIX.PelsaRix.Images.mark_pen.png");
                case TheDayStatus.Saved:
                    return ImageSourceUtility.GetEmbeddedImageSource("ALLATIX.PelsaRix.Images.mark_check_green.png");
                case TheDayStatus.Sent:
                    return ImageSourceUtility.GetEmbeddedImageSource("ALLATIX.PelsaRix.Images.mark_check_blue.png");
                default:
                    return ImageSourceUtility.GetEmbeddedImageSource("ALLATIX.PelsaRix.Images.mark-pen.png");
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
