/*
 * Lets the user choose up to three product tags and three technology tags for filtering sessions,
 * and stores the choices in the SessionFilterModel held by a SessionFilterViewModel. The
 * constructor fills the six pickers from the tag dictionaries and wires the clear buttons. On the
 * first appearance, OnAppearing selects each picker from the values already in the model and then
 * attaches handlers that write later picker changes back into the model. When the view model sends
 * "FilterWithCondition", the model is passed to a ScheduleBuilder page directly beneath this one,
 * and this page is popped.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ALLATIX.PelsaRix.Helpers;
using ALLATIX.PelsaRix.Interfaces;
using ALLATIX.PelsaRix.Utilities;
using ALLATIX.PelsaRix.ViewModels;

namespace ALLATIX.PelsaRix.Views
{
    public partial class SessionFilter : ContentPage
    {
        /// <summary>
        /// Cache for the view model. The ViewModel property fills it from BindingContext on first
        /// read.
        /// </summary>
        private SessionFilterViewModel vm;
        private SessionFilterViewModel ViewModel
        {
            // Once vm is set, a later change to BindingContext is not seen here, so
            // SessionFilterModel must be assigned before anything reads ViewModel.
            get { return vm ?? (vm = BindingContext as SessionFilterViewModel); }
        }

        /// <summary>
        /// OnAppearing runs each time the page is shown. This flag makes the restore and the
        /// handler wiring happen only once, so the SelectedIndexChanged handlers are not added
        /// again on each return to the page.
        /// </summary>
        private bool restored = false;

        public Models.SessionFilterModel SessionFilterModel
        {
            get
            {
                return this.ViewModel.SessionFilterModel;
            }
            set
            {
                // Setting the model replaces the binding context with a new view model that wraps
                // it. Reading the property returns that view model's model.
                this.BindingContext = new ViewModels.SessionFilterViewModel(value);
            }
        }

        public SessionFilter()
        {
            InitializeComponent();

            DependencyService.Get<IMobileEngagement>().StartActivity("SessionFilter");

            // Product & Technology
            foreach (string key in Constants.SearchTagDictionary.Product.Keys)
            {
                // Each picker's Items list keeps the dictionary's key order, so an item index is
                // also the position of its key in the dictionary. RestorePickerSelectedIndex
                // depends on this.
                Product1.Items.Add(key);
                Product2.Items.Add(key);
                Product3.Items.Add(key);
            }
            foreach (string key in Constants.SearchTagDictionary.Technology.Keys)
            {
                Tech1.Items.Add(key);
                Tech2.Items.Add(key);
                Tech3.Items.Add(key);
            }

            // 「クリア」ボタンの処理
            BtnClearProduct1.Clicked += (sender, e) => Product1.SelectedIndex = -1;
            // An index of -1 clears the selection. Once the change handlers are attached in
            // OnAppearing, this also writes an empty string into the matching model field.
            BtnClearProduct2.Clicked += (sender, e) => Product2.SelectedIndex = -1;
            BtnClearProduct3.Clicked += (sender, e) => Product3.SelectedIndex = -1;

            BtnClearTech1.Clicked += (sender, e) => Tech1.SelectedIndex = -1;
            BtnClearTech2.Clicked += (sender, e) => Tech2.SelectedIndex = -1;
            BtnClearTech3.Clicked += (sender, e) => Tech3.SelectedIndex = -1;
        }

        protected override void OnAppearing()
        {
            try
            {
                base.OnAppearing();

                MessagingCenter.Subscribe<ViewModels.SessionFilterViewModel>(this, "FilterWithCondition", async (sender) =>
                {
                    // The page below this one is at Count - 2. For example, with a stack of [Top,
                    // ScheduleBuilder, SessionFilter], Count is 3 and index 1 is the
                    // ScheduleBuilder. If this page is alone, the index is -1 and the hand-off is
                    // skipped.
                    int underIndex = Navigation.NavigationStack.Count - 2;

                    if (underIndex > -1 && Navigation.NavigationStack[underIndex] is Views.ScheduleBuilder scheduleBuilder)
                    {
                        this.SessionFilterModel.Filtered = false;
                        // The filter is handed to the ScheduleBuilder only when that page sits
                        // directly beneath this one. The pop below runs in either case.
                        scheduleBuilder.SessionFilterModel = this.SessionFilterModel;

                    }
                    await NavigationService.PopAsync(this.Navigation);
                });

                if (!restored)
                {
                    //restore
                    this.RestorePickerSelectedIndex(Product1, Constants.SearchTagDictionary.Product, this.ViewModel.SessionFilterModel.Product1);
                    // The pickers are restored before their change handlers are attached, so
                    // restoring the selections does not write back into the model.
                    this.RestorePickerSelectedIndex(Product2, Constants.SearchTagDictionary.Product, this.ViewModel.SessionFilterModel.Product2);
                    this.RestorePickerSelectedIndex(Product3, Constants.SearchTagDictionary.Product, this.ViewModel.SessionFilterModel.Product3);

                    this.Product1.SelectedIndexChanged += (sender, e) =>
                    {
                        Picker picker = sender as Picker;
                        string val = string.Empty;
                        if (picker.SelectedIndex > -1)
                        {
                            string sc = picker.Items[picker.SelectedIndex];
                            // The picker shows dictionary keys, but the model stores the matching
                            // dictionary value. For example, picking the key at index 2 stores
                            // Product[thatKey].
                            val = Constants.SearchTagDictionary.Product[sc];
                        }
                        // With no selection (-1), an empty string is stored.
                        // RestorePickerSelectedIndex treats an empty string as nothing to restore.
                        this.ViewModel.SessionFilterModel.Product1 = val;
                    };
                    this.Product2.SelectedIndexChanged += (sender, e) =>
                    {
                        Picker picker = sender as Picker;
                        string val = string.Empty;
                        if (picker.SelectedIndex > -1)
                        {
                            string sc = picker.Items[picker.SelectedIndex];
                            val = Constants.SearchTagDictionary.Product[sc];
                        }
                        this.ViewModel.SessionFilterModel.Product2 = val;
                    };
                    this.Product3.SelectedIndexChanged += (sender, e) =>
                    {
                        Picker picker = sender as Picker;
                        string val = string.Empty;
                        if (picker.SelectedIndex > -1)
                        {
                            string sc = picker.Items[picker.SelectedIndex];
                            val = Constants.SearchTagDictionary.Product[sc];
                        }
                        this.ViewModel.SessionFilterModel.Product3 = val;
                    };

                    this.RestorePickerSelectedIndex(Tech1, Constants.SearchTagDictionary.Technology, this.ViewModel.SessionFilterModel.Technology1);
                    this.RestorePickerSelectedIndex(Tech2, Constants.SearchTagDictionary.Technology, this.ViewModel.SessionFilterModel.Technology2);
                    this.RestorePickerSelectedIndex(Tech3, Constants.SearchTagDictionary.Technology, this.ViewModel.SessionFilterModel.Technology3);

                    this.Tech1.SelectedIndexChanged += (sender, e) =>
                    {
                        Picker picker = sender as Picker;
                        string val = string.Empty;
                        if (picker.SelectedIndex > -1)
                        {
                            string sc = picker.Items[picker.SelectedIndex];
                            val = Constants.SearchTagDictionary.Technology[sc];
                        }
                        this.ViewModel.SessionFilterModel.Technology1 = val;
                    };
                    this.Tech2.SelectedIndexChanged += (sender, e) =>
                    {
                        Picker picker = sender as Picker;
                        string val = string.Empty;
                        if (picker.SelectedIndex > -1)
                        {
                            string sc = picker.Items[picker.SelectedIndex];
                            val = Constants.SearchTagDictionary.Technology[sc];
                        }
                        this.ViewModel.SessionFilterModel.Technology2 = val;
                    };
                    this.Tech3.SelectedIndexChanged += (sender, e) =>
                    {
                        Picker picker = sender as Picker;
                        string val = string.Empty;
                        if (picker.SelectedIndex > -1)
                        {
                            string sc = picker.Items[picker.SelectedIndex];
                            val = Constants.SearchTagDictionary.Technology[sc];
                        }
                        this.ViewModel.SessionFilterModel.Technology3 = val;
                    };

                    restored = true;
                }






            }
            catch (Exception ex)
            {
                //ログの送信
                Logger.SendException(ex);
                // The exception is logged and then rethrown, so the caller still sees the failure.
                throw;
            }
        }

        protected override void OnDisappearing()
        {
            try
            {
                base.OnDisappearing();

                // This removes the subscription made in OnAppearing, so the hand-off and pop
                // handler runs only while the page is showing.
                MessagingCenter.Unsubscribe<ViewModels.SessionFilterViewModel>(this, "FilterWithCondition");

            }
            catch (Exception ex)
            {
                //ログの送信
                Logger.SendException(ex);
                throw;
            }
        }

        /// <summary>
        /// A tap on a row finds the first Switch among the siblings of the tapped element and flips
        /// it. The search stops at that first Switch, and a disabled one is left unchanged. If the
        /// parent is not a Layout&lt;View&gt;, nothing happens.
        /// </summary>
        void OnTapGestureRecognizerTapped(object sender, EventArgs args)
        {
            try
            {

                // The cast to Element throws if the sender is not an Element. The catch below then
                // logs the exception and rethrows it.
                if (!(((Element)sender).Parent is Layout<View> layout))
                {
                    return;
                }

                foreach (View obj in layout.Children)
                {
                    if (obj is Switch s)
                    {
                        if (!s.IsEnabled)
                        {
                            break;
                        }

                        s.IsToggled = !s.IsToggled; // Toggle Switch
                        break;
                    }
                }


            }
            catch (Exception ex)
            {
                //ログの送信
                Logger.SendException(ex);
                throw;
            }
        }

        /// <summary>
        /// This finds the position of selecedValue among the dictionary values and selects the
        /// picker item at that position. Null, empty, whitespace or unmatched values leave the
        /// picker as it was. If a value appears more than once, the first match wins.
        /// </summary>
        private void RestorePickerSelectedIndex(Picker picker, System.Collections.ObjectModel.ReadOnlyDictionary<string, string> dataDict, string selecedValue)
        {
            if (!string.IsNullOrWhiteSpace(selecedValue))
            {
                // Pairing each value with its position assumes that Values and Keys enumerate in
                // the same order, because the picker items were filled from Keys.
                var itemIndexList = dataDict.Values.Select((val, index) => new { val, index });
                foreach (var item in itemIndexList)
                {
                    if (selecedValue == item.val)
                    {
                        picker.SelectedIndex = item.index;
                        return;
                    }
                }
            }
        }


    }
}
