/*
 * Builds the About page: the constructor adds two text labels to Layout1, decides which buttons
 * show on each platform, and counts page openings to decide when to show an interstitial ad.
 * Settings.ShowMe is set on each appearance and read on disappearance. Only the share button
 * clears it before navigating, so leaving by that route skips the ShowMe call. The purchase button
 * offers an action sheet on iOS and pushes a separate page on Android.
 */
using System;
using Xamarin.Forms;
using Myapp.Helpers;
using System.Threading.Tasks;

namespace Myapp
{
	public partial class Myabout : ContentPage
	{
		Label aboutLabel;
		Label descLabel;

		public Myabout ()
		{
			InitializeComponent ();
			Title = "About";

			Button2.Clicked += Button2_Click;
			Button10.Clicked += Button10_Click;

			aboutLabel = new Label {
				VerticalTextAlignment = TextAlignment.Center,
				HorizontalTextAlignment = TextAlignment.Start,
				TextColor = Color.Black,
				FontSize = Device.OnPlatform<int> (App.FSmall, App.FSmall, App.FMedium),
				FontAttributes = FontAttributes.Bold,
				Text = Myconstants.about_title,
			};
			descLabel = new Label {
				VerticalTextAlignment = TextAlignment.Center,
				HorizontalTextAlignment = TextAlignment.Start,
				TextColor = Color.Black,
				FontSize = Device.OnPlatform<int> (App.FMicro, App.FMicro, App.FSmall),
				Text = Myconstants.about_desc,
			};
			this.Layout1.Children.Add (aboutLabel);
			this.Layout1.Children.Add (descLabel);

			// aButton10 is hidden only on Android devices whose brand string contains
			// "blackberry", compared in lower case.
			if (Device.OS == TargetPlatform.Android && App.DeviceBrand.ToLower ().Contains ("blackberry")) {
				this.aButton10.IsVisible = false;
			}

			// These checks run in order and the last one overrides the earlier ones. aButton2 ends
			// up visible on iOS and on Android devices whose brand lacks "blackberry", and hidden
			// everywhere else.
			if (Device.OS != TargetPlatform.iOS) {
				this.aButton2.IsVisible = false;
			}
			if (Device.OS == TargetPlatform.Android && !App.DeviceBrand.ToLower ().Contains ("blackberry")) {
				this.aButton2.IsVisible = true;
			}
				
			// A purchase is detected by "Buy" in BuyApp. Otherwise the shared ShowAds counter
			// decides: with admobinter_mod at 8, counts 0, 8 and 16 show the ad, and the counter
			// is incremented after the check either way.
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
		}
		protected override void OnDisappearing ()
		{
			if (Settings.ShowMe) {
				DependencyService.Get<IMyadmobinter> ().ShowMe ();
			}
			base.OnDisappearing ();
		}
		void Button10_Click(object sender, System.EventArgs e)
		{
			// Clearing ShowMe before pushing the share page makes OnDisappearing skip the ShowMe
			// call for this navigation.
			Settings.ShowMe = false;
			Navigation.PushAsync (new Myshare ());
		}
		async void Button2_Click (object sender, EventArgs e)
		{
			// The one-millisecond await makes the rest of the handler run as a continuation after
			// the click handler first yields.
			await Task.Delay (1);
			if (Device.OS == TargetPlatform.iOS) {
				string[] titles = { "Remove Ads","Restore Purchases"};
				string action = await DisplayActionSheet ("Choose Transaction?", "Cancel", null, titles);					
				// The checks run in order, so a result containing "Cancel" does nothing, and a
				// result matching no title also falls through.
				if (action.Contains ("Cancel")) {
				} else if (action.Contains ("Remove Ads")) {
					DependencyService.Get<IMyinapp> ().BuyMe ();
				} else if (action.Contains ("Restore Purchases")) {
					DependencyService.Get<IMyinapp> ().RestoreMe ();
				}
			}
			// ShowMe stays true on this path, so pushing the purchase page still triggers ShowMe
			// in OnDisappearing.
			if (Device.OS == TargetPlatform.Android) {
				await Navigation.PushAsync (new Myinapp ());
			}
		}
	}
}
