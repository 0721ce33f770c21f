/*
 * Lists sessions in two list views and opens the Enquete page for a tapped session whose day
 * status is not Sent; the session list also skips rows whose SessionID is an empty string. The
 * constructor adds platform effects and tap handlers, then sets a new EnqueteListViewModel as
 * BindingContext, which the lazily cached ViewModel property reads later. OnAppearing runs the
 * reload command with false and subscribes to the network-error message, and OnDisappearing
 * removes that subscription, so there is one subscription per appearance.
 */
namespace ALLATIX.PelsaRix.Views
{
    using System;
    using global::Xamarin.Forms;
    using ALLATIX.PelsaRix.Helpers;
    using ALLATIX.PelsaRix.Interfaces;
    using ALLATIX.PelsaRix.Models;
    using ALLATIX.PelsaRix.Utilities;
    using ViewModels;

    /// <summary>
    /// アンケートListPage
    /// </summary>
    public partial class EnqueteList : ContentPage
    {
        /// <summary>
        /// ViewModel
        /// </summary>
        private EnqueteListViewModel vm;

        /// <summary>
        /// ViewModelプロパティ
        /// </summary>
        /// <value>ViewModel</value>
        private EnqueteListViewModel ViewModel
        {
            // The cast result is cached on first read, so later changes to BindingContext are not
            // seen; if the context is not an EnqueteListViewModel, the field stays null and the
            // cast is tried again on the next read.
            get { return this.vm ?? (this.vm = this.BindingContext as EnqueteListViewModel); }
        }

        /// <summary>
        /// アンケートListPage
        /// </summary>
        public EnqueteList()
        {
            this.InitializeComponent();

            //// Start Activity
            DependencyService.Get<IMobileEngagement>().StartActivity(@"EnqueteList");

            // Each platform check adds the same effect to both lists; other platforms get neither
            // effect.
            if (Device.OS == TargetPlatform.Android)
            {
                //// リストビュー選択時に画面中央ではなく先頭に寄せるEffect
                this.lsvBtnEvent.Effects.Add(Effect.Resolve("Xamarin.ListViewSelectionOnTopEffect"));
                this.lsvSession.Effects.Add(Effect.Resolve("Xamarin.ListViewSelectionOnTopEffect"));
            }

            if (Device.OS == TargetPlatform.iOS)
            {
                //// 内部でスクロールしないようにするEffect
                this.lsvBtnEvent.Effects.Add(Effect.Resolve("Xamarin.ListViewDisableScrollEffect"));
                this.lsvSession.Effects.Add(Effect.Resolve("Xamarin.ListViewDisableScrollEffect"));
            }

            this.lsvBtnEvent.ItemTapped += async (sender, e) =>
            {
                try
                {
                    // Clearing the selection removes the row highlight, whether or not the tap
                    // leads to navigation.
                    this.lsvBtnEvent.SelectedItem = null;
                    // A tapped item that is not a SessionModel, or one already marked Sent, does
                    // nothing.
                    if (e.Item is SessionModel model && model.TheDayStatus != Constants.TheDayStatus.Sent)
                    {
                        var page = new Enquete();
                        page.SessionModel = model;
                        // A new Enquete page is created on each tap and gets the tapped model
                        // before it is pushed.
                        await NavigationService.PushAsync(Navigation, page);
                    }
                }
                catch (Exception ex)
                {
                    // The exception is logged and then rethrown, so it still reaches the caller of
                    // the handler.
                    Logger.SendException(ex);
                    throw;
                }
            };

            this.lsvSession.ItemTapped += async (sender, e) =>
            {
                try
                {
                    this.lsvSession.SelectedItem = null;
                    // Only an exactly empty SessionID is excluded, so a null SessionID passes this
                    // check.
                    if (e.Item is SessionModel model && model.TheDayStatus != Constants.TheDayStatus.Sent && model.SessionID != string.Empty)
                    {
                        var page = new Enquete();
                        page.SessionModel = model;
                        await NavigationService.PushAsync(Navigation, page);
                    }
                }
                catch (Exception ex)
                {
                    Logger.SendException(ex);
                    throw;
                }
            };

            //// BindingContext設定
            this.BindingContext = new EnqueteListViewModel();
        }

        /// <summary>
        /// ネットワークエラー時の表示
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                base.OnAppearing();

                //// リロードボタンを無効
                this.ViewModel.ReloadCommand.Execute(false);

                // The subscription is keyed on this page and the message name, and the alert is
                // shown each time the view model sends that message.
                MessagingCenter.Subscribe<EnqueteListViewModel>(this, "EnqListNetworkError", async (sender) =>
                {
                    await DisplayAlert("通信エラー", "処理に失敗しました。\n通信状態を確認して再度実行してください。", "OK");
                });
            }
            catch (Exception ex)
            {
                Logger.SendException(ex);
                throw;
            }
        }

        protected override void OnDisappearing()
        {
            try
            {
                base.OnDisappearing();

                // This must match the name and sender type used in OnAppearing, or the handler
                // stays registered and alerts could show while the page is hidden.
                MessagingCenter.Unsubscribe<EnqueteListViewModel>(this, "EnqListNetworkError");
            }
            catch (Exception ex)
            {
                Logger.SendException(ex);
                throw;
            }
        }
    }
}
