/*
 * Shows the stored Brand list, fills it from a web service, and lets the user filter it or open a
 * Brand's detail page. The constructor wires the template and events, may show an interstitial ad,
 * then calls GetBrand, which downloads records newer than the highest stored stamp, saves them and
 * reloads the grouped list on the main thread. The items field holds that grouped list and feeds
 * both display and filtering; OnAppearing refreshes it from the database each time the page shows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Myapp
{
    public partial class ListBrand2 : ContentPage
    {
        IEnumerable<Brand> items;

        public ListBrand2()
        {
            InitializeComponent();
            Title = "Paket Belajar";
            var listDetailTemplate = new DataTemplate(typeof(BrandCell2));
            List1.ItemTemplate = listDetailTemplate;
            // Uneven rows let the per-cell Height set by BrandCell2 on iOS take effect, while
            // Android gets one scaled fixed height instead.
            List1.HasUnevenRows = true;
           
            if (Device.OS == TargetPlatform.Android) { 
            List1.RowHeight = PMultiChange(70)  ; }
            List1.ItemSelected += List1_ItemSelected;
            Search1.SearchButtonPressed += Search1_SearchButtonPressed;

            Search1.TextChanged += Search1_TextChanged;
            if (Helpers.Settings.BuyApp.Contains("Buy"))
            {
                
            }
            else
            {


                // ShowAds is tested before it is incremented, so the first construction shows the
                // ad; with admobinter_mod 3, the constructions counted 0, 3 and 6 show it.
                if (Helpers.Settings.ShowAds % Myconstants.admobinter_mod == 0)
                {
                    DependencyService.Get<IMyadmobinter>().Show();
                }
                Helpers.Settings.ShowAds++;
            }
            // When rows are already stored, only records newer than the highest stored stamp are
            // requested; an empty database asks from stamp 0.
            if (App.BrandDatabase.GetCount() > 0)
            {

                var startstamp = App.BrandDatabase.GetMaxStamp();
                GetBrand("brandq1.php?stamp=" + startstamp);
            }
            else
            {
                GetBrand("brandq1.php?stamp=0");
            }
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            Helpers.Settings.ShowMe = true;
            GASConnect.Track_App_Page("tryoutpolri.ListBrand2");
            items = App.BrandDatabase.GetGroupbyBrandAll();
            List1.ItemsSource = items;
        }
        protected override void OnDisappearing()
        {
            if (Helpers.Settings.ShowMe)
            {
                DependencyService.Get<IMyadmobinter>().ShowMe();
            }
            base.OnDisappearing();
        }
        void List1_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing ShowMe before pushing the detail page stops OnDisappearing from calling
            // ShowMe when this navigation covers the page; OnAppearing sets it back to true.
            Helpers.Settings.ShowMe = false;
            var item = (Brand)e.SelectedItem;
            var page = new ListGadget2();
            page.BindingContext = item;
            this.Navigation.PushAsync(page);
        }
        void Search1_SearchButtonPressed(object sender, EventArgs e)
        {
        }
        void Search1_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Filters the full items field rather than the current ItemsSource, so deleting
                // characters widens the result again; matching ignores case because both sides are
                // lowercased.
                this.List1.ItemsSource = items.Where(t => t.description.ToLower().Contains(Search1.Text.ToLower())).ToList();


            }
            catch (Exception) { }
        }
        async private void GetBrand(string url)
        {

            BrandWebservice brandweb = new BrandWebservice();

                Indi2.IsRunning = true;
                Indi2.IsVisible = true;

                var brand_arr = await brandweb.GetBrandJsonAsync(url);
                Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
                {

                    try
            {
                foreach (Brand item in brand_arr)
                {
                    App.BrandDatabase.SaveItem(item);
                }
                items = App.BrandDatabase.GetGroupbyBrandAll();
                List1.ItemsSource = items;
                // The alert is awaited by no one; it only informs that no packages are listed,
                // stored or new.
                if (items.Count() < 1)
               {
                            DisplayAlert("Data Kosong", "Data tidak ditemukan silahkan mencoba yg lain", "OK");
                        
                    }
                    }
                catch (Exception) { }
                        // These run after the try, so the busy indicator is hidden even when
                        // saving or reloading throws.
                        Indi2.IsRunning = false;
                        Indi2.IsVisible = false;
                    });

        }

        int PMultiChange(int source)
        {
            return (int)(source * App.PMulti);
        }
    }
}
