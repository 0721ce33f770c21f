/*
 * Ad page whose view model is created in the constructor. Each time the page appears it runs the
 * view model's NextCommand. Errors in the appearing and disappearing hooks are logged through
 * Logger and then rethrown.
 */
using ALLATIX.PelsaRix.Interfaces;
using ALLATIX.PelsaRix.Utilities;
using ALLATIX.PelsaRix.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ALLATIX.PelsaRix.Views
{
    public partial class Ad : ContentPage
    {
        private AdViewModel vm;
        AdViewModel ViewModel
        {
            // Cached lazily from BindingContext. If the context isn't an AdViewModel, vm stays
            // null and the cast is tried again on the next read.
            get { return vm ?? (vm = BindingContext as AdViewModel); }
        }
        public Ad()
        {
            InitializeComponent();
            // Must be set before OnAppearing, which reads ViewModel.
            BindingContext = new AdViewModel();
            DependencyService.Get<IMobileEngagement>().StartActivity("Ad", null);
        }
        protected override void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                // Runs on every appearance, not only the first.
                ViewModel.NextCommand.Execute(null);
            }
            catch (System.Exception ex)
            {
                Logger.SendException(ex);
                // A bare throw rethrows the same exception with its original stack trace.
                throw;
            }
            
        }
        protected override void OnDisappearing()
        {
            try
            {
                base.OnDisappearing();
            }
            catch (System.Exception ex)
            {
                Logger.SendException(ex);
                throw;
            }
        }
    }
}
