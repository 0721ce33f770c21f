using System.Linq;
using ALLATIX.PelsaRix.Controls;
using Xamarin.Forms;

namespace ALLATIX.PelsaRix.Views
{
    /// <summary>
    /// メインメニュー for Windows desktop: MainPage's entries as menu buttons, the current page's
    /// highlighted.
    /// </summary>
    public class MainPage_Windows : FlyoutPage
    {
        /// <summary>
        /// Set by EnqueteListViewModel while a survey reload runs; a menu choice does nothing then.
        /// </summary>
        public bool isBusy;

        private readonly StackLayout menu = new StackLayout();

        public MainPage_Windows()
        {
            foreach (var item in MainPage.MenuGroups().SelectMany(g => g))
            {
                var button = new MenuItemButton { Text = item.Title, ImageSource = item.IconSource, TargetType = item.TargetType };
                button.Clicked += (sender, e) => Show(button);
                menu.Children.Add(button);
            }
            Flyout = new ContentPage { Title = "メニュー", Content = new ScrollView { Content = menu } };
            Show((MenuItemButton)menu.Children[0]);
        }

        private void Show(MenuItemButton chosen)
        {
            if (isBusy)
            {
                return;
            }
            foreach (MenuItemButton button in menu.Children)
            {
                button.IsSelected = button == chosen;
            }
            Detail = MainPage.CreateDetail(chosen.TargetType);
        }
    }
}
