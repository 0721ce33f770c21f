/*
 * One-way binding converter that picks an embedded mark image for a nullable participation flag,
 * with a separate image for null, true and false.
 */
using System;
using Xamarin.Forms;
using ALLATIX.PelsaRix.Utilities;

namespace ALLATIX.PelsaRix.Converters
{
    /// <summary>
    /// 参加状況⇒ImageConverter
    /// </summary>
    public class ParticipateImageConverter : IValueConverter
    {
        /// <summary>
        /// Convert
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {            
            // The batsu mark is loaded up front but only survives as the result when the value is
            // null; both boolean branches replace it.
            var result = ImageSourceUtility.GetEmbeddedImageSource("ALLATIX.PelsaRix.Images.mark_batsu.png");

            if (value == null)
                return result;

            // A non-null value that is not a boxed bool throws InvalidCastException on unboxing.
            if ((bool)value)
            {
                result = ImageSourceUtility.GetEmbeddedImageSource("ALLATIX.PelsaRix.Images.mark_check.png");
            }
            else
            {
                // False shows the plus mark, kept apart from the null case.
                result = ImageSourceUtility.GetEmbeddedImageSource("ALLATIX.PelsaRix.Images.mark_plus.png");
            }

            return result;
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
