using ALLATIX.PelsaRix.Controls;
using ALLATIX.PelsaRix.Extensions;
using Xamarin.Forms;

namespace ALLATIX.PelsaRix.Views
{
    /// <summary>
    /// 会場マップ: one floor map of the venue, to pinch and zoom.
    /// </summary>
    public class Map : ContentPage
    {
        public Map(int index)
        {
            Title = "会場マップ " + (index + 1);
            var map = new ImageResourceExtension { Source = "ALLATIX.PelsaRix.Images.map" + index + ".png" };
            Content = new PinchToZoomContainer { Content = new Image { Source = (ImageSource)map.ProvideValue(null) } };
        }
    }
}
