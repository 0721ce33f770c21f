/*
 * Groups master-page menu items into one observable list whose header background colour is set per
 * group through the constructor.
 */
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace ALLATIX.PelsaRix.Models
{
    public class MasterPageGroupModel : ObservableCollection<MasterPageItemModel>
    {
        private Color _groupHeaderColor = Color.FromRgba(0, 32, 80, 255);
        /// <summary>リストのヘッダー背景色</summary>
        public Color GroupHeaderColor
        {
            get { return _groupHeaderColor; }
            set { _groupHeaderColor = value; }
        }

        /// <summary>コンストラクタ</summary>
        /// <param name="headerColor">ヘッダー背景色</param>
        public MasterPageGroupModel(Color headerColor) 
            : base()
        {
            // The setter raises no change notification, so the colour is set here before any
            // binding reads it.
            GroupHeaderColor = headerColor;
        }
    }
}
