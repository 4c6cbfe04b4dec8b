/*
 * Lists brand packages from the local brand table and tops it up from a web service, plus
 * BrandCell, the row view for that list. The constructor wires list, search and toolbar, may show
 * an interstitial ad, and starts a fetch keyed on the highest stored stamp. GetBrand saves fetched
 * brands, then rebinds the list from GetGroupbyBrandAll; OnAppearing rebinds from the same query.
 * The shared ShowMe setting is set on appearing and cleared on brand selection, so leaving by
 * toolbar or back shows the ShowMe ad while opening a brand does not.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;
using Plugin.Settings;

namespace Myapp
{
    public partial class ListBrand : ContentPage
    {
        /// <summary>
        /// Last full grouped list; the search filter always starts from it, so typing never narrows
        /// an already filtered list.
        /// </summary>
        IEnumerable<Brand> items;
        public ListBrand()
        {
            InitializeComponent();
            Title = "Paket Tryout";

            DataTemplate cell = new DataTemplate(typeof(BrandCell));
            List1.ItemTemplate = cell;

            List1.HasUnevenRows = true;
            // Fixed scaled row height only on Android; on iOS each BrandCell sets its own Height
            // from its description length.
            if (Device.OS == TargetPlatform.Android)
                List1.RowHeight = (PMultiChange(70));

            List1.ItemSelected += List1_ItemSelected;
            Search1.SearchButtonPressed += Search1_SearchButtonPressed;
            Search1.TextChanged += Search1_TextChanged;
            ToolbarItems.Add(new ToolbarItem(Myconstants.menu2, null, () => Navigation.PushAsync(new ListBrand2())));
            ToolbarItems.Add(new ToolbarItem(Myconstants.menu5, null, () => Navigation.PushAsync(new ListPesult())));
            ToolbarItems.Add(new ToolbarItem(Myconstants.menu9, null, () => Navigation.PushAsync(new ListSearch())));
            ToolbarItems.Add(new ToolbarItem(Myconstants.menu3, null, () => Navigation.PushAsync(new Myabout())));
            ToolbarItems.Add(new ToolbarItem(Myconstants.menu4, null, () => Navigation.PushAsync(new Myother())));
            
            // Buyers skip ads entirely.
            if (Myapp.Helpers.Settings.BuyApp.Contains("Buy"))
            {
            }
            else
            {
                // ShowAds is incremented after the check and is also bumped by ListSearch, so page
                // opens of both count together; with a modulus of 3 an ad shows at counts 0, 3, 6.
                if (Myapp.Helpers.Settings.ShowAds % Myconstants.admobinter_mod == 0)
                    DependencyService.Get<IMyadmobinter>().Show();
                Myapp.Helpers.Settings.ShowAds++;
            }

            // Reads the BrandDatabase field, not BrandRepo, so the field must be set before this
            // page is built; the stored maximum stamp goes into the query, and an empty table
            // sends 0.
            if (App.BrandDatabase.GetCount() > 0)
            {
                int max = App.BrandDatabase.GetMaxStamp();

                // GetBrand is async void and not awaited, so the constructor returns at once and
                // the list fills later.
                GetBrand("brandq1.php?stamp=" + max);
            }
            else {
                GetBrand("brandq1.php?stamp=0");
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            Myapp.Helpers.Settings.ShowMe = true;

            GASConnect.Track_App_Page("tryoutpolri.ListBrand");
            // Reloading on every appearance also drops any search filter the user had typed.
            items = App.BrandDatabase.GetGroupbyBrandAll();
            List1.ItemsSource = items;
        }
        protected override void OnDisappearing()
        {
            if (Myapp.Helpers.Settings.ShowMe)
                DependencyService.Get<IMyadmobinter>().ShowMe();
            base.OnDisappearing();
        }

        /// <summary>
        /// Shows the spinner, awaits the web result, then on the main thread saves each brand and
        /// rebinds the list from the database rather than from the raw result.
        /// </summary>
        async void GetBrand(String url)
        {
            BrandWebservice webservice = new BrandWebservice();
            Indi2.IsRunning = true; Indi2.IsVisible = true;

            Brand[] result = await webservice.GetBrandJsonAsync(url);
            
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {

                    // A null result throws here; the catch swallows it and the list keeps its
                    // previous source.
                    foreach (Brand item in result)
                    {
                        App.BrandDatabase.SaveItem(item);

                    }
                    // Both items and the list are refreshed so the search filter uses the new
                    // data.
                    items = App.BrandDatabase.GetGroupbyBrandAll();
                    List1.ItemsSource = items;

                    // The alert shows only when nothing is listed, not when an incremental
                    // result is empty (nothing newer than the stamp) while cached data is listed.
                    if (items.Count() < 1)
                    {
                        DisplayAlert("Data Kosong", "Data tidak ditemukan silahkan mencoba yg lain", "OK");
                    }
                }
                catch (Exception)
                {
                }

                // Outside the try, so the spinner stops even when saving or listing throws.
                Indi2.IsRunning = false; Indi2.IsVisible = false;
            });
            
            
        }

        void List1_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Keeps OnDisappearing from showing the ad when moving into the brand's exam list.
            Myapp.Helpers.Settings.ShowMe = false;
            Brand item = (Brand)e.SelectedItem;
            var page = new ListGadget();
            // ListGadget receives the selected Brand as its binding context.
            page.BindingContext = item;

            Navigation.PushAsync(page);
        }

        void Search1_SearchButtonPressed(object sender, EventArgs e)
        {
        }
        void Search1_TextChanged(object sender, TextChangedEventArgs e)
        {
            try {
                // Case-insensitive match on description; an empty text matches all rows, while a
                // null description or Text throws and the list stays as it was.
                List1.ItemsSource = items.Where(t => t.description.ToLower().Contains(Search1.Text.ToLower())).ToList();
            }
            catch { }
        }

        /// <summary>
        /// Truncates toward zero, e.g. 90 * 1.25 = 112.5 gives 112.
        /// </summary>
        int PMultiChange(int source)
        {
            return ((int)(source * App.PMulti));
        }
        
    }

    /// <summary>
    /// Row layout: a bold description, a 1:2:1 grid with custom6, custom5 and custom7, then
    /// substampx in the smallest font; bindings use property names as strings.
    /// </summary>
    public class BrandCell : ViewCell
    {
        public BrandCell()
        {
            var brandLabel = new Label
            {
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                TextColor = Color.Black,
                FontSize = Device.OnPlatform(App.FMicro, App.FMicro, App.FSmall),
                FontAttributes = FontAttributes.Bold
            };
            brandLabel.SetBinding(Label.TextProperty, "description");
            var iklanLabel = new Label
            {
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                TextColor = Color.FromHex("42A5F5"),
                FontSize = Device.OnPlatform(App.FNano, App.FNano, App.FMicro),
                FontAttributes = FontAttributes.Bold
            };
            iklanLabel.SetBinding(Label.TextProperty, "custom5");
            var mulaiLabel = new Label
            {
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                TextColor = Color.FromHex("42A5F5"),
                FontSize = Device.OnPlatform(App.FNano, App.FNano, App.FMicro),
                FontAttributes = FontAttributes.Bold
            };
            mulaiLabel.SetBinding(Label.TextProperty, "custom6");
            var selesaiLabel = new Label
            {
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                TextColor = Color.FromHex("EF5350"),
                FontSize = Device.OnPlatform(App.FNano, App.FNano, App.FMicro),
                FontAttributes = FontAttributes.Bold
            };
            selesaiLabel.SetBinding(Label.TextProperty, "custom7");
            var timeLabel = new Label
            {
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                TextColor = Color.Black,
                FontSize = Device.OnPlatform(App.FFemto, App.FFemto, App.FPico),
                FontAttributes = FontAttributes.Bold
            };
            timeLabel.SetBinding(Label.TextProperty, "substampx");
            // Star widths split the row 25% / 50% / 25% for the three middle labels.
            Grid gridview = new Grid
            {
                BackgroundColor = Color.Transparent,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                RowDefinitions =
 {
 new RowDefinition {Height = new GridLength(1, GridUnitType.Star)}
 },
                ColumnDefinitions =
 {
 new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star)},
 new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star)},
 new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star)}
 }
            };
            gridview.Children.Add(mulaiLabel, 0, 0);
            gridview.Children.Add(iklanLabel, 1, 0);
            gridview.Children.Add(selesaiLabel, 2, 0);
            View = new StackLayout
            {
                Padding = new Thickness(5, 5, 5, 5),
                Children =
    {
    brandLabel,
        gridview,
    timeLabel
    }
            };
        }
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // Only iOS estimates height from description length, since Android uses the list's
            // fixed RowHeight; with PMulti 1 a 75-character description is over 60, gives 80, and
            // 80 + 30 = 110.
            if (Device.OS == TargetPlatform.iOS)
            {
                // A null or non-Brand context, or a null description, throws and leaves Height
                // unchanged.
                try
                {
                    Brand item = (Brand)BindingContext;
                    if (item.description.Length > PMultiChange(90))
                    {
                        this.Height = PMultiChange(100);
                    }
                    else if (item.description.Length > PMultiChange(60))
                    {
                        this.Height = PMultiChange(80);
                    }
                    else if (item.description.Length > PMultiChange(30))
                    {
                        this.Height = PMultiChange(60);
                    }
                    else
                    {
                        this.Height = PMultiChange(40);
                    }

                    // Extra scaled room for the grid and time rows below the description.
                    this.Height = this.Height + PMultiChange(30);
                }
                catch { }
            }
        }
        int PMultiChange(int source)
        {
            return ((int)(source * App.PMulti));
        }
    }
}
