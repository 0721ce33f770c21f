/*
 * Shows one session through a SessionDetailViewModel that is created when Session is set. The
 * caller must therefore set Session after construction, as the initializer new SessionDetail {
 * Session = session } does. While visible, the page turns the view model's
 * SessionDetailParticipateError message into a connection-error alert, and it stops listening when
 * it disappears.
 */
using System;
using ALLATIX.PelsaRix.Interfaces;
using ALLATIX.PelsaRix.Models;
using ALLATIX.PelsaRix.Utilities;
using ALLATIX.PelsaRix.ViewModels;
using Xamarin.Forms;

namespace ALLATIX.PelsaRix.Views
{
    /// <summary>
    /// セッション詳細: one session's data and speakers, joining or cancelling it, and sharing it.
    /// </summary>
    public partial class SessionDetail : ContentPage
    {
        /// <summary>
        /// Setting the session builds a new view model around it.
        /// </summary>
        public SessionModel Session
        {
            // Before Session is set, BindingContext is null. The cast then gives null, and reading
            // Session throws NullReferenceException.
            get { return ((SessionDetailViewModel)BindingContext).Session; }
            // Each assignment replaces the whole view model, dropping any state the previous one
            // held.
            set { BindingContext = new SessionDetailViewModel(value); }
        }

        public SessionDetail()
        {
            InitializeComponent();
            DependencyService.Get<IMobileEngagement>().StartActivity("SessionDetail");
        }

        protected override void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                MessagingCenter.Subscribe<SessionDetailViewModel>(this, "SessionDetailParticipateError", async (sender) =>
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
                MessagingCenter.Unsubscribe<SessionDetailViewModel>(this, "SessionDetailParticipateError");
            }
            catch (Exception ex)
            {
                Logger.SendException(ex);
                throw;
            }
        }
    }
}
