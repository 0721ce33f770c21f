/*
 * Loads an image embedded as a resource: on Android and iOS no assembly is passed, while other
 * platforms look it up in the assembly that contains App.
 */
using System.Reflection;

using Xamarin.Forms;

namespace ALLATIX.PelsaRix.Utilities
{
	public static class ImageSourceUtility
	{
		public static ImageSource GetEmbeddedImageSource(string path)
		{
			ImageSource source;

			if (Device.OS == TargetPlatform.Android || Device.OS == TargetPlatform.iOS)
			{
				source = ImageSource.FromResource(path, (Assembly)null);
			}
			else
			{
				var assembly = typeof(App).GetTypeInfo().Assembly;
				source = ImageSource.FromResource(path, assembly);
			}

			return source;
		}
	}
}
