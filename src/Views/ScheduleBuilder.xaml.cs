/*
 * Lists sessions through a ScheduleBuilderViewModel built with a new, empty filter model. Each
 * appearance subscribes to three view-model messages: one opens SessionFilter with the current
 * filter model, one pops back, and one shows a connection-error alert. Each disappearance removes
 * all three, so they act only while this page is visible. The first appearance syncs with the
 * server; later ones reload the list locally only when the filter model's Filtered is false.
 */
using System;
using ALLATIX.PelsaRix.Helpers;
using ALLATIX.PelsaRix.Interfaces;
using ALLATIX.PelsaRix.Models;
using ALLATIX.PelsaRix.Utilities;
using ALLATIX.PelsaRix.ViewModels;
using Xamarin.Forms;

namespace ALLATIX.PelsaRix.Views
{
    /// <summary>
    /// スケジュールビルダー: every session by hour, to join or cancel, search and filter.
    /// </summary>
    public partial class ScheduleBuilder : ContentPage
    {
        ScheduleBuilderViewModel ViewModel => BindingContext as ScheduleBuilderViewModel;

        /// <summary>
        /// Set once the first appearance has synced with the server.
        /// </summary>
        private bool synced;

        /// <summary>
        /// SessionFilter hands its model back here with Filtered false; the next appearance
        /// reloads the list with it.
        /// </summary>
        public SessionFilterModel SessionFilterModel
        {
            get { return ViewModel.SessionFilterModel; }
            set { ViewModel.SessionFilterModel = value; }
        }

        public ScheduleBuilder()
        {
            InitializeComponent();
            BindingContext = new ScheduleBuilderViewModel(new SessionFilterModel());
            DependencyService.Get<IMobileEngagement>().StartActivity("ScheduleBuilder");
        }

        protected override void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                MessagingCenter.Subscribe<ScheduleBuilderViewModel>(this, "GoToSessionFilter", async (sender) =>
                {
                    // The filter page gets the view model's own filter model, and the next
                    // appearance reads its Filtered flag to decide whether to reload.
                    await NavigationService.PushAsync(Navigation, new SessionFilter { SessionFilterModel = SessionFilterModel });
                });
                MessagingCenter.Subscribe<ScheduleBuilderViewModel>(this, "BackToScheduleBuilder", async (sender) =>
                {
                    await NavigationService.PopAsync(Navigation);
                });
                MessagingCenter.Subscribe<ScheduleBuilderViewModel>(this, "SessionParticipateError", async (sender) =>
                {
                    await DisplayAlert("通信エラー", "処理に失敗しました。\n通信状態を確認して再度実行してください。", "OK");
                });

                // Trace: on the first appearance, synced is false, so it is set and RefreshCommand
                // runs. Returning from SessionFilter with Filtered false runs ExecuteLoadSessions.
                // Returning with Filtered true reloads nothing.
                if (!synced)
                {
                    // The flag is set before the command runs, so an appearance while the refresh
                    // is still going does not start a second sync.
                    synced = true;
                    ViewModel.RefreshCommand.Execute(null);
                }
                else if (!SessionFilterModel.Filtered)
                {
                    ViewModel.ExecuteLoadSessions();
                }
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
                MessagingCenter.Unsubscribe<ScheduleBuilderViewModel>(this, "GoToSessionFilter");
                MessagingCenter.Unsubscribe<ScheduleBuilderViewModel>(this, "BackToScheduleBuilder");
                MessagingCenter.Unsubscribe<ScheduleBuilderViewModel>(this, "SessionParticipateError");
            }
            catch (Exception ex)
            {
                Logger.SendException(ex);
                throw;
            }
        }

        /// <summary>
        /// This is async void: an exception raised after the await is logged and then rethrown on
        /// the main thread's context rather than returned to any caller.
        /// </summary>
        private async void OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                ((ListView)sender).SelectedItem = null;
                // Only SessionModel rows open a detail page; any other tapped item only loses its
                // selection.
                if (e.Item is SessionModel session)
                {
                    await NavigationService.PushAsync(Navigation, new SessionDetail { Session = session });
                }
            }
            catch (Exception ex)
            {
                Logger.SendException(ex);
                throw;
            }
        }
    }
}
