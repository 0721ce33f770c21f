/*
 * The settings page creates its own SettingsViewModel and reacts to two messages from it: it opens
 * the License page, or it shows a communication-error alert when logout fails. The subscriptions
 * are made in OnAppearing and removed in OnDisappearing, so the messages act only while the page
 * is visible.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ALLATIX.PelsaRix.Helpers;
using ALLATIX.PelsaRix.Interfaces;
using ALLATIX.PelsaRix.Utilities;

namespace ALLATIX.PelsaRix.Views
{
    public partial class Settings : ContentPage
    {
        public Settings()
        {
            InitializeComponent();

            DependencyService.Get<IMobileEngagement>().StartActivity("Settings");

            this.BindingContext = new ViewModels.SettingsViewModel();
        }

        protected override void OnAppearing()
        {
            try
            {

                base.OnAppearing();

                MessagingCenter.Subscribe<ViewModels.SettingsViewModel>(this, "GoToLicensePage", async (sender) =>
                {
                    // The handler pushes a new License page each time the message arrives.
                    await NavigationService.PushAsync(Navigation, new License(), true);
                });

                MessagingCenter.Subscribe<ViewModels.SettingsViewModel>(this, "LogoutFailure", async (sender) =>
                {
                    // The sender is not used. A failed logout only shows a modal alert with a
                    // single OK button.
                    await DisplayAlert("通信エラー", "処理に失敗しました。\n通信状態を確認して再度実行してください。", "OK");
                });


            }
            catch (Exception ex)
            {
                //ログの送信
                Logger.SendException(ex);
                throw;
            }
        }

        protected override void OnDisappearing()
        {
            try
            {
                base.OnDisappearing();

                MessagingCenter.Unsubscribe<ViewModels.SettingsViewModel>(this, "GoToLicensePage");
                // Both message names must match the ones subscribed in OnAppearing exactly, or the
                // handlers stay registered after the page is gone.
                MessagingCenter.Unsubscribe<ViewModels.SettingsViewModel>(this, "LogoutFailure");

            }
            catch (Exception ex)
            {
                //ログの送信
                Logger.SendException(ex);
                throw;
            }
        }

    }
}
