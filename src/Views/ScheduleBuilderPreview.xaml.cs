/*
 * Code-behind for a tabbed session preview page. The constructor gives it a new view model and
 * registers an engagement activity. On Windows it also adds a Refresh toolbar item and, on
 * desktop, a desktop item template. While the page is visible it listens for two view-model
 * messages: one pushes the schedule builder page and the other shows a network-error alert. It
 * then asks the view model to load sessions. Tapping an item opens that session's detail page.
 */
using ALLATIX.PelsaRix.Models;
using ALLATIX.PelsaRix.ViewModels;
using Xamarin.Forms;
using ALLATIX.PelsaRix.Utilities;
using ALLATIX.PelsaRix.Helpers;
using System;
using ALLATIX.PelsaRix.Interfaces;

namespace ALLATIX.PelsaRix.Views
{
    public partial class ScheduleBuilderPreview : TabbedPage
    {
        ScheduleBuilderPreviewViewModel vm;
        /// <summary>
        /// Casts BindingContext on first access and caches the result, so a BindingContext assigned
        /// later is not seen; a failed cast yields null and is retried on the next access.
        /// </summary>
        ScheduleBuilderPreviewViewModel ViewModel => vm ?? (vm = BindingContext as ScheduleBuilderPreviewViewModel);

        public SessionModel FromSessionData { get; set; }

        public ScheduleBuilderPreview()
        {
            InitializeComponent();
            // Must come before the reads of ViewModel below, or the cast would yield null.
            BindingContext = new ScheduleBuilderPreviewViewModel();

            // Add Mobile Engagement code
            var mobileEngagement = DependencyService.Get<IMobileEngagement>();
            mobileEngagement.StartActivity("ScheduleBuilderPreview");
            // End of Mobile Engagement code

            // Add code for Windows
            if (Device.OS == TargetPlatform.Windows)
            {
                ToolbarItems.Add(new ToolbarItem { Text = "Refresh", Icon = "Images/icon_refresh.png", Command = ViewModel.RefreshCommand });

                if (Device.Idiom == TargetIdiom.Desktop)
                {
                    this.ItemTemplate = (DataTemplate)Resources["SessionGroupDesktopTemplate"];
                }
            }
            // End of code for Windows
            ViewModel.InitializeTabbedPage(true);
        }

        protected override void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                // These subscriptions are removed in OnDisappearing, so the handlers run only
                // while the page is shown.
                MessagingCenter.Subscribe<ScheduleBuilderPreviewViewModel>(this, "GoToScheduleBuilder", async (sender) =>
                {
                    var page = new ScheduleBuilder();
                    await NavigationService.PushAsync(Navigation, page, true);
                });
                MessagingCenter.Subscribe<ScheduleBuilderPreviewViewModel>(this, "ScheduleBuilderPreviewNetworkError",
                    async (sender) =>
                    {
                        await DisplayAlert("通信エラー", "処理に失敗しました。\n通信状態を確認して再度実行してください。", "OK");
                    });
                // Load sessions
                ViewModel.ExecuteLoadSessions();
            }
            catch (Exception ex)
            {
                Logger.SendException(ex);
                // Logs the exception, then rethrows it so callers still see the failure.
                throw;
            }
        }

        protected override void OnDisappearing()
        {
            try
            {
                base.OnDisappearing();
                MessagingCenter.Unsubscribe<ScheduleBuilderPreviewViewModel>(this, "GoToScheduleBuilder");
                MessagingCenter.Unsubscribe<ScheduleBuilderPreviewViewModel>(this, "ScheduleBuilderPreviewNetworkError");
            }
            catch (Exception ex)
            {
                Logger.SendException(ex);
                throw;
            }
        }

        private async void OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                // Taps are ignored while the view model is busy.
                if (ViewModel.IsBusy) { return; }

                var page = new SessionDetail();
                // Session is null if the tapped item is not a SessionModel.
                page.Session = e.Item as SessionModel;
                await NavigationService.PushAsync(Navigation, page, true);
            }
            catch (Exception ex)
            {
                Logger.SendException(ex);
                throw;
            }
            finally
            {
                // Runs even after the early return or an exception, clearing the row's selection
                // on iOS.
                if (Device.OS == TargetPlatform.iOS)
                {
                    var lv = sender as ListView;
                    if (lv != null)
                    {
                        lv.SelectedItem = null;
                    }
                }
            }
        }
    }
}
