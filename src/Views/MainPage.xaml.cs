using System;
using System.Collections.Generic;
using ALLATIX.PelsaRix.Models;
using ALLATIX.PelsaRix.Utilities;
using Xamarin.Forms;

namespace ALLATIX.PelsaRix.Views
{
    /// <summary>
    /// メインメニュー: the menu of every page a user opens, with the chosen page as the detail.
    /// </summary>
    public partial class MainPage : FlyoutPage
    {
        /// <summary>
        /// Set by EnqueteListViewModel while a survey reload runs; a menu choice does nothing then.
        /// </summary>
        public bool isBusy;

        public MainPage()
        {
            InitializeComponent();
            lsvMenu.ItemsSource = MenuGroups();
            Detail = CreateDetail(typeof(ScheduleBuilderPreview));
        }

        private void lsvMenu_Tapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                lsvMenu.SelectedItem = null;
                if (isBusy)
                {
                    return;
                }
                Detail = CreateDetail(((MasterPageItemModel)e.Item).TargetType);
                IsPresented = false;
            }
            catch (Exception ex)
            {
                Logger.SendException(ex);
                throw;
            }
        }

        /// <summary>
        /// The menu's entries, shared with MainPage_Windows; the first is the page shown at start.
        /// </summary>
        internal static List<MasterPageGroupModel> MenuGroups()
        {
            var schedule = new MasterPageGroupModel(Color.FromRgba(0, 32, 80, 255));
            schedule.Add(Item("マイスケジュール", "icon_schedule", typeof(ScheduleBuilderPreview), true));
            schedule.Add(Item("アンケート", "icon_enquete", typeof(EnqueteList), true));
            schedule.Add(Item("マイページ", "icon_mypage", typeof(MyPage), false));

            var information = new MasterPageGroupModel(Color.FromRgba(0, 120, 215, 255));
            information.Add(Item("基調講演", "icon_keynote", typeof(Keynote), true));
            information.Add(Item("注目のセッション", "icon_featured", typeof(FeaturedSessions), true));
            information.Add(Item("展示・体験", "icon_experience", typeof(Experience), true));
            information.Add(Item("スポンサー", "icon_sponsor", typeof(Sponsor), true));
            information.Add(Item("会場周辺マップ", "icon_areamap", typeof(AreaMap), true));
            information.Add(Item("会場マップ", "icon_maps", typeof(Maps), true));
            information.Add(Item("ランチクーポン", "icon_coupon", typeof(LunchCoupon), false));

            var others = new MasterPageGroupModel(Color.FromRgba(160, 160, 160, 255));
            others.Add(Item("広告", "icon_ad", typeof(Ad), true));
            others.Add(Item("設定", "icon_settings", typeof(Settings), false));

            return new List<MasterPageGroupModel> { schedule, information, others };
        }

        private static MasterPageItemModel Item(string title, string icon, Type targetType, bool isShowSeparator)
        {
            return new MasterPageItemModel
            {
                Title = title,
                IconSource = "Images/" + icon + ".png",
                TargetType = targetType,
                IsShowSeparator = isShowSeparator
            };
        }

        /// <summary>
        /// A new page of the chosen type, in its own navigation stack.
        /// </summary>
        internal static NavigationPage CreateDetail(Type targetType)
        {
            return new NavigationPage((Page)Activator.CreateInstance(targetType));
        }
    }
}
