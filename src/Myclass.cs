/*
 * Declares the custom view and page types used across the app. Most are empty subclasses that only
 * add a distinct type, while OtherCell builds the list row for Other items and Mybigimage adds a
 * bindable ImageUrl. OtherCell binds its label to gadget and its icon to image. On iOS it sizes
 * its own height from the length of the gadget text, scaled by App.PMulti through PMultiChange.
 */
using System;
using Xamarin.Forms;
using Myapp.Helpers;

namespace Myapp
{
	public class Mylistview:ListView
	{
		public Mylistview ()	{	}
	}

	#region Webview
	public class Mywebview:WebView
	{
		public Mywebview () {	}
	}

	public class HtmlView:View
	{
		public HtmlView () {	}
	}
	#endregion

	#region ButtonRate
	public class ButtonRate:Button
	{
		public ButtonRate () {}
	}
	#endregion
	#region Admob
	public class Myadmob:View
	{
		public Myadmob () {	}
	}
	#endregion

	#region Share
	public class Myshare:ContentPage
	{
		public Myshare () {	}
	}
	#endregion

	#region Inapp
	public class Myinapp:ContentPage
	{
		public Myinapp () {	}
	}
	#endregion		

	#region Other
	public class OtherCell : ViewCell	{
		public OtherCell () {

			var lblDetail = new Label	{ 
				VerticalTextAlignment = TextAlignment.Center,
				HorizontalTextAlignment = TextAlignment.Start,
				TextColor = Color.Black,
				FontSize = Device.OnPlatform<int> (App.FSmall, App.FSmall, App.FMedium),
				FontAttributes = FontAttributes.Bold,
			};
			lblDetail.SetBinding (Label.TextProperty, "gadget");				

			var iconImage = new Image ();
			iconImage.WidthRequest = App.MenuW1;
			iconImage.HeightRequest = App.MenuW1;
			iconImage.SetBinding (Image.SourceProperty, "image");

			// One row and two star columns at 1:4 give the icon a fifth of the width and the label
			// the rest. The top and bottom padding of 5 applies only on Windows Phone.
			var view = new Grid {
				Padding = new Thickness (5, Device.OnPlatform<int> (0, 0, 5), 5, Device.OnPlatform<int> (0, 0, 5)),
				BackgroundColor = Color.Transparent,
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.StartAndExpand,
				RowDefinitions = {
					new RowDefinition { Height = new GridLength (1, GridUnitType.Star) },
				},
				ColumnDefinitions = {
					new ColumnDefinition { Width = new GridLength (1, GridUnitType.Star) },
					new ColumnDefinition { Width = new GridLength (4, GridUnitType.Star) },
				}
			};

			var leftImageLayout = new StackLayout { Padding = new Thickness (5, 5, 5, 5) };
			leftImageLayout.Children.Add (iconImage);

			view.Children.Add (leftImageLayout,0,0);
			view.Children.Add (lblDetail,1,0);

			View = view;
		}
		/// <summary>
		/// On iOS only, the height steps with the length of gadget: with PMulti 1, a 45-character
		/// name passes the 30 threshold but not 60, giving Height 80. Any exception, such as a
		/// BindingContext that is not an Other or a null gadget, is swallowed and Height is left as
		/// it was.
		/// </summary>
		protected override void OnBindingContextChanged ()
		{
			base.OnBindingContextChanged ();
			if (Device.OS == TargetPlatform.iOS) {
				try{
					var item = (Other)BindingContext;
					if (item.gadget.Length > PMultiChange(90)) {
						Height = PMultiChange(120);
					} else if (item.gadget.Length > PMultiChange(60)) {
						Height = PMultiChange(100);
					} else if (item.gadget.Length > PMultiChange(30)) {
						Height = PMultiChange(80);
					} else {
						Height = PMultiChange(60);
					}
				}catch{}
			}
		}
		/// <summary>
		/// Scales by App.PMulti and the int cast truncates toward zero, e.g. 70 * 1.25 = 87.5
		/// becomes 87.
		/// </summary>
		int PMultiChange(int source)	{
			return (int)(source * App.PMulti);
		}
	}
	#endregion

	#region Bigimage
	public class Mybigimage: Image
	{
		public Mybigimage()	{	}

		/// <summary>
		/// Registered with an empty-string default, so ImageUrl reads "" until it is set. The
		/// property wrapper only forwards to GetValue and SetValue, so bindings and direct
		/// assignments share one stored value.
		/// </summary>
		public static readonly BindableProperty ImageUrlProperty =
			BindableProperty.Create<Mybigimage, string>(p => p.ImageUrl, String.Empty);

		public string ImageUrl
		{
			get { return (string)GetValue(ImageUrlProperty); }
			set { SetValue(ImageUrlProperty, value); }
		}

	}
	#endregion
}
