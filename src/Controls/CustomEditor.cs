using Xamarin.Forms;

namespace ALLATIX.PelsaRix.Controls
{
    /// <summary>
    /// 枠線付きエディタ: an Editor whose border colour the platform renderer draws.
    /// </summary>
    public class CustomEditor : Editor
    {
        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(
            nameof(BorderColor), typeof(Color), typeof(CustomEditor), Color.Default);

        public Color BorderColor
        {
            get { return (Color)GetValue(BorderColorProperty); }
            set { SetValue(BorderColorProperty, value); }
        }
    }
}
