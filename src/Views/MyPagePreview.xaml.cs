/*
 * Shows a user preview; assigning UserModel binds a new MyPagePreviewViewModel, and construction
 * reports the page to the mobile engagement service.
 */
using ALLATIX.PelsaRix.Interfaces;
using ALLATIX.PelsaRix.Models;
using ALLATIX.PelsaRix.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ALLATIX.PelsaRix.Views {
    public partial class MyPagePreview : ContentPage {
        private MyPagePreviewViewModel vm;
        private MyPagePreviewViewModel ViewModel {
            // Reads the view model from BindingContext on first use and keeps it; once stored,
            // later BindingContext changes don't replace it.
            get { return vm ?? (vm = BindingContext as MyPagePreviewViewModel); }
        }

        public MyPagePreview() {
            InitializeComponent();
            DependencyService.Get<IMobileEngagement>().StartActivity(nameof(MyPagePreview), null);
        }

        public UserModel UserModel {
            get { return ViewModel.UserModel; }
            set {
                BindingContext = new MyPagePreviewViewModel(value);
            }
        }
    }
}
