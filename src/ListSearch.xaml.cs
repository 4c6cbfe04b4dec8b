/*
 * Searches stores by gadget text through a web service and lists the results without saving them
 * locally. A fetch starts when the search button is pressed or when a Store is set as the binding
 * context; typing only filters the last fetched results. Tapping a result opens ListGadget for the
 * locally cached brand whose brand value matches the store's. Shares the ad counter and ShowMe
 * flag with ListBrand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Myapp
{
    public partial class ListSearch : ContentPage
    {
        /// <summary>
        /// Last fetched results; null until the first fetch finishes, so filtering before then
        /// throws and is swallowed.
        /// </summary>
        IEnumerable<Store> items;
        
        public ListSearch()
        {
            InitializeComponent();
            Title = "Pencarian";

            DataTemplate cell = new DataTemplate(typeof(StoreCell));
            List1.ItemTemplate = cell;

            List1.HasUnevenRows = true;
            // Android rows are fixed at a scaled 90; other platforms size rows unevenly.
            if (Device.OS == TargetPlatform.Android)
                List1.RowHeight = (PMultiChange(90));

            List1.ItemSelected += List1_ItemSelected;
            Search1.SearchButtonPressed += Search1_SearchButtonPressed;
            Search1.TextChanged += Search1_TextChanged;
            
            if (Myapp.Helpers.Settings.BuyApp.Contains("Buy"))
            {
            }
            else
            {
                if (Myapp.Helpers.Settings.ShowAds % Myconstants.admobinter_mod == 0)
                    DependencyService.Get<IMyadmobinter>().Show();
                Myapp.Helpers.Settings.ShowAds++;
            }
        }

        /// <summary>
        /// Runs only when a caller sets BindingContext; a Store context searches its gadget, any
        /// other type throws on the cast. Without a context the list stays empty until the search
        /// button is pressed.
        /// </summary>
        protected override void OnBindingContextChanged()
        {
            Store store = (Store)BindingContext;

            GetStore(store.gadget);
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            Myapp.Helpers.Settings.ShowMe = true;
        }
        protected override void OnDisappearing()
        {
            if (Myapp.Helpers.Settings.ShowMe)
                DependencyService.Get<IMyadmobinter>().ShowMe();
            base.OnDisappearing();
        }
        /// <summary>
        /// Search text is URL-encoded into the query string, so spaces or &amp; in it stay part of it.
        /// </summary>
        async void GetStore(String search)
        {
            StoreWebservice webservice = new StoreWebservice();
            Indi2.IsRunning = true; Indi2.IsVisible = true;

            Store[] result = await webservice.GetStoreJsonAsync("storeq1.php?order=1&gadget=" + System.Net.WebUtility.UrlEncode(search));
            
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    // Replaces the whole result set, so later filtering works on this search only.
                    items = result;
                    List1.ItemsSource = items;

                    // A null result makes Count throw; the catch swallows it and the spinner is
                    // still stopped below.
                    if (result.Count() < 1)
                    {
                        DisplayAlert("Data Kosong", "Data tidak ditemukan silahkan mencoba yg lain", "OK");
                    }
                }
                catch (Exception)
                {
                }

                Indi2.IsRunning = false; Indi2.IsVisible = false;
            });
        }

        void List1_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // The selection is cleared below so that the same result can be tapped again.
            if (e.SelectedItem == null)
                return;
            // Stops the leave-page ad from firing when navigating forward to the package's exam list.
            Myapp.Helpers.Settings.ShowMe = false;
            Store store = (Store)e.SelectedItem;
            var page = new ListGadget();
            // First needs a cached brand with the same brand value; with none it throws before
            // navigation happens.
            page.BindingContext = App.BrandDatabase.GetGroupbyBrandAll().First(t => t.brand == store.brand);
            Navigation.PushAsync(page);
            List1.SelectedItem = null;
        }

        void Search1_SearchButtonPressed(object sender, EventArgs e)
        {
            // Each press runs a new web search with the full current text.
            GetStore(Search1.Text);
        }
        void Search1_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Filters on gadget, case-insensitive; null items, Text or gadget throws and the
                // list stays as it was.
                List1.ItemsSource = items.Where(t => t.gadget.ToLower().Contains(Search1.Text.ToLower())).ToList();
            }
            catch { }
        }

        int PMultiChange(int source)
        {
            return ((int)(source * App.PMulti));
        }
        
    }
}
