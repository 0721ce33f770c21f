/*
 * Builds a carousel page, reports its opening to the mobile engagement service, then adds one Map
 * page as its only child.
 */
using ALLATIX.PelsaRix.Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ALLATIX.PelsaRix.Views {
    public partial class Maps : CarouselPage {
        public Maps() {
            InitializeComponent();
            DependencyService.Get<IMobileEngagement>().StartActivity(nameof(Maps), null);
            Children.Add(new Map(0));
        }
    }
}
