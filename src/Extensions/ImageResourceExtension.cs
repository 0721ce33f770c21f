/*
 * XAML markup extension that resolves an embedded resource name to an image source through
 * ImageSourceUtility.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ALLATIX.PelsaRix.Utilities;

namespace ALLATIX.PelsaRix.Extensions
{
    /// <summary>
    /// Making Source the content property lets the name be written positionally in markup; a null
    /// Source yields null.
    /// </summary>
    [ContentProperty("Source")]
    public class ImageResourceExtension : IMarkupExtension
    {
        public string Source { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            if (Source == null)
                return null;

            return ImageSourceUtility.GetEmbeddedImageSource(Source);
        }
    }
}
