/*
 * Builds the speaker view from its XAML and, on desktop devices only, sets the font size of the
 * three company, office and position labels to 12.
 */
using Xamarin.Forms;

namespace ALLATIX.PelsaRix.Cells
{
    /// <summary>
    /// スピーカー情報コンテンツ
    /// </summary>
    public partial class SpeakerCell : ContentView
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SpeakerCell()
        {
            // Must come before the font changes, because the labels it touches are created by this
            // call.
            InitializeComponent();

            // デスクトップ
            if (Device.Idiom == TargetIdiom.Desktop)
            {
                // スピーカーの会社、役職、事業所のフォントサイズを 12 に変更
                this.lblCorp.FontSize = 12;
                this.lblOffice.FontSize = 12;
                this.lblPosition.FontSize = 12;
            }

        }
    }
}
