/*
 * A menu button that carries a target page type and a selection flag, with a platform effect
 * resolved by name when it is constructed.
 */
using System;
using Xamarin.Forms;

namespace ALLATIX.PelsaRix.Controls
{
    /// <summary>
    /// メニューボタンコントロール
    /// </summary>
    public class MenuItemButton : Button
    {
        private bool _isSelected;

        /// <summary>
        /// ハイライト表示フラグ
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                // Raises the change notification for IsSelected on every set, even when the value
                // has not changed.
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 画面遷移先のページタイプ
        /// </summary>
        public Type TargetType { get; set; }

        public MenuItemButton()
        {
            this.Effects.Add(Effect.Resolve("Xamarin.MenuItemButtonEffect"));
        }
    }
}
