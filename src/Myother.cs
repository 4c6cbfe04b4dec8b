/*
 * Shows the apps list: rows use OtherCell, the list is filled from the shared
 * Myconstants.array_other on each appearance, and the constructor runs the same interstitial
 * counter as the About page. ShowMe is set true on appearing and cleared by any item selection, so
 * OnDisappearing calls ShowMe only when nothing was selected since the page last appeared.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Myapp.Helpers;

namespace Myapp {
	public partial class Myother : ContentPage {
		Other[] otherSource = Myconstants.array_other;

		public Myother ()	{
			InitializeComponent ();
			Title = "Apps";

			DataTemplate dataTemplate;
			dataTemplate = new DataTemplate(typeof(OtherCell));
			List1.ItemTemplate = dataTemplate;

			// Uneven rows let iOS cells set their own Height in OtherCell, while Android gets a
			// fixed row height of 70 scaled by App.PMulti.
			List1.HasUnevenRows = true;
			if (Device.OS == TargetPlatform.Android) {
				List1.RowHeight = PMultiChange(70);
			}
			List1.ItemSelected += List1_ItemSelected;

			if (Settings.BuyApp.Contains ("Buy")) {

			} else {
				if ((Settings.ShowAds % Myconstants.admobinter_mod) == 0) {
					DependencyService.Get<IMyadmobinter> ().Show ();
				}
				Settings.ShowAds++;
			}

		}
		protected override void OnAppearing ()
		{
			base.OnAppearing (); 

			Settings.ShowMe = true;
			// Reassigned on every appearance, though it is the same array instance each time.
			List1.ItemsSource = otherSource;
		}
		protected override void OnDisappearing ()
		{
			if (Settings.ShowMe) {
				DependencyService.Get<IMyadmobinter> ().ShowMe ();
			}
			base.OnDisappearing ();
		}

		void List1_ItemSelected(object sender, SelectedItemChangedEventArgs e)
		{
			Settings.ShowMe = false;
		}
		int PMultiChange(int source)	{
			return (int)(source * App.PMulti);
		}		
	}

}
