/*
 * A Button subclass that adds no behaviour; its constructor only calls the base.
 */
using Xamarin.Forms;

namespace ALLATIX.PelsaRix.Controls
{
    /// <summary>
    /// Image 付きボタンコントロールクラス
    /// </summary>
    public class ImageButton : Button
    {
        public ImageButton() : base()
        {
        }
    }
}
