/*
 * Shows the score board: every Pesult record is loaded once in the constructor and shown in a
 * list. Typing in the search box filters that list without case on custom1. Each OnAppearing puts
 * the full list back, which clears any filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Myapp.Helpers;
using Xamarin.Forms;

namespace Myapp
{
    public partial class ListPesult : ContentPage
    {
        IEnumerable<Pesult> items;

        public ListPesult()
        {
            InitializeComponent();
            Title = "Papan Nilai";

            // Views
            var myitemtemplate = new DataTemplate(typeof(PesultCell));

            List1.ItemTemplate = myitemtemplate;
            List1.HasUnevenRows = true;

            if (Device.OS == TargetPlatform.Android)
            {

                // Android row height scales with App.PMulti, so 55 at a multiplier of 1.5 gives
                // 82.
                List1.RowHeight = PMultiChange(55);
            }

            // Events
            List1.ItemSelected += List1_ItemSelected;

            Search1.SearchButtonPressed += Search1_SearchButtonPressed;
            Search1.TextChanged += Search1_TextChanged;

            // Ads
            if (Settings.BuyApp.Contains("Buy"))
            {
            }
            else
            {
                // The interstitial shows when the counter is a multiple of admobinter_mod, and the
                // counter rises on every opening.
                if (Settings.ShowAds % Myconstants.admobinter_mod == 0)
                {
                    DependencyService.Get<IMyadmobinter>().Show();
                }
                Settings.ShowAds++;
            }

            items = App.PesultDatabase.GetItemsAllDescription();
        }
		protected override void OnAppearing()
		{
            base.OnAppearing();
            List1.ItemsSource = items; 
            GASConnect.Track_App_Page("tryoutpolri.ListPesult");
        }

		void List1_ItemSelected(object sender, SelectedItemChangedEventArgs e)
		{
            // Nothing
		}

		void Search1_SearchButtonPressed(object sender, EventArgs e)
		{
		}

		void Search1_TextChanged(object sender, TextChangedEventArgs e)
		{
			try {
                // Empty search text matches every row. If an exception is thrown here, for example
                // by a null custom1, the list shown before the change stays in place.
                List1.ItemsSource = items.Where(t => t.custom1.ToLower().Contains(Search1.Text.ToLower())).ToList();
			}
			catch (Exception) { }
		}

        #region =========================================================================================================================== OTHER METHODs

        int PMultiChange(int source)
        {
            return (int)(source * App.PMulti);
        }
        #endregion
    }
}
