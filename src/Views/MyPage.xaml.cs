/*
 * Shows the user's profile through a MyPageViewModel created with the page. While the page is
 * visible, it listens for the view model's GoToMyPagePreview message and pushes a MyPagePreview
 * carrying the view model's current user. Leaving the page removes that listener, so the message
 * navigates only from a visible page.
 */
using System;
using ALLATIX.PelsaRix.Helpers;
using ALLATIX.PelsaRix.Interfaces;
using ALLATIX.PelsaRix.Utilities;
using ALLATIX.PelsaRix.ViewModels;
using Xamarin.Forms;

namespace ALLATIX.PelsaRix.Views
{
    /// <summary>
    /// マイページ: the user's profile, payment state and QR code.
    /// </summary>
    public partial class MyPage : ContentPage
    {
        MyPageViewModel ViewModel => BindingContext as MyPageViewModel;

        public MyPage()
        {
            InitializeComponent();
            BindingContext = new MyPageViewModel();
            DependencyService.Get<IMobileEngagement>().StartActivity(nameof(MyPage));
        }

        protected override void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                MessagingCenter.Subscribe<MyPageViewModel>(this, "GoToMyPagePreview", async (sender) =>
                {
                    // ViewModel.UserModel is read when the message arrives, not when subscribing,
                    // so the preview gets the user as it is at that moment.
                    await NavigationService.PushAsync(Navigation, new MyPagePreview { UserModel = ViewModel.UserModel });
                });
                // Refreshes the payment state from the server.
                ViewModel.OnAppearingCommand.Execute(null);
            }
            catch (Exception ex)
            {
                // Errors are reported and then rethrown, so they still escape to the caller.
                Logger.SendException(ex);
                throw;
            }
        }

        protected override void OnDisappearing()
        {
            try
            {
                base.OnDisappearing();
                MessagingCenter.Unsubscribe<MyPageViewModel>(this, "GoToMyPagePreview");
            }
            catch (Exception ex)
            {
                Logger.SendException(ex);
                throw;
            }
        }
    }
}
