/*
 * Shows one question at a time from a gadget's set of store items as an image, with five answer
 * buttons lettered A to E, previous and next buttons, a position label and a time label. The
 * Gadget set as BindingContext supplies the brand and gadget keys, and OnBindingContextChanged
 * loads the item list and count from it. OnAppearing, the navigation buttons and the "Order"
 * message all go through ReadItem, which maps the position orderItem to an item id and redraws the
 * page. Each answer button keeps its selected state in its background colour and saves or deletes
 * an Answer for the current position. BindingContext must be set before the page appears.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Myapp.Helpers;
using Xamarin.Forms;
using View = Xamarin.Forms.View;

namespace Myapp
{
    public partial class DetailStore2 : ContentPage
    {
        Label storeLabel;
        Label counterLabel;
        /// <summary>
        /// Seconds shown in the time label, taken from the gadget's image1 value multiplied by 60.
        /// </summary>
        int countTimer;

        /// <summary>
        /// Number of items for this brand and gadget, and the upper bound for orderItem.
        /// </summary>
        int totalItem;
        /// <summary>
        /// 1-based position of the current question; the navigation buttons keep it within
        /// 1..totalItem.
        /// </summary>
        int orderItem;
        int wItem, hItem;
        int tCount;
        int orderMode;
        int totalMode;

        Gadget parentItem;
        Store myItem;

        Mywebview storeView;
        Mywebview infoView;
        Mywebview imgView;
        bool isSound;
        bool isText;
        bool isPlay;
        bool isDraw;
        bool isArti;
        HtmlView storeHtml;
        HtmlView infoHtml;
        List<Store> myStore;

        string mTitle;
        string mButton;
        string mBookmark;
        Image storeImage;

        public DetailStore2()
        {
            // Initial
            InitializeComponent();
            Title = "Informasi";

			// Windows Phone shows the picture in a native Image inside a ScrollView, while other
			// platforms render it as HTML in a web view. DisplayImage follows the same split, so
			// only one of storeImage and imgView is created.
			if (Device.OS == TargetPlatform.WinPhone)
			{
				storeImage = new Image { 
                    BackgroundColor = Color.Transparent, 
                    Aspect = Aspect.AspectFit
                };

				ScrollView scrollView = new ScrollView
				{
                    Content =new StackLayout { Children = { storeImage } }
				};

                Layout1.Children.Add(scrollView);
			}
			else
			{ 
				// UI
				imgView = new Mywebview {WidthRequest = App.WebviewW, HeightRequest = App.WebviewH4, 
					HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand};
				
				Layout1.Children.Add(imgView);
			}

			// Label
			storeLabel = new Label()
			{
				YAlign = TextAlignment.Center, XAlign = TextAlignment.Center,
				TextColor = Color.White,
				Font = Device.OnPlatform(Font.SystemFontOfSize(App.FMedium, FontAttributes.Bold), 
					Font.SystemFontOfSize(App.FMedium, FontAttributes.Bold), 
					Font.SystemFontOfSize(App.FLarge, FontAttributes.Bold)),
				Text = "0/0" };

			counterLabel = new Label()
			{
				YAlign = TextAlignment.Center, XAlign = TextAlignment.Center,
				TextColor = Color.White,
				Font = Device.OnPlatform(Font.SystemFontOfSize(App.FMedium, FontAttributes.Bold), 
					Font.SystemFontOfSize(App.FMedium, FontAttributes.Bold), 
					Font.SystemFontOfSize(App.FLarge, FontAttributes.Bold)),
				Text = string.Empty
			};

            // Two equal star columns: the position label goes on the left and the time label on
            // the right.
            var grid = new Grid
			{
                Padding = new Thickness(10, Device.OnPlatform<int>(10,10,10), 10, Device.OnPlatform<int>(10,10,10)),
				BackgroundColor = Color.Transparent,
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				RowDefinitions = { new RowDefinition { Height = new GridLength(1, GridUnitType.Star) } },
				ColumnDefinitions =
				{
					new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
					new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }
				}
			};

			grid.Children.Add(storeLabel, 0, 0);
			grid.Children.Add(counterLabel, 1, 0);

            Layout2.Children.Add(grid);

            // Button
			Button1.BackgroundColor = Color.FromHex("BDBDBD");
			// BDBDBD marks an unselected answer button, and ButtonCheck and DisplayButton compare
			// against and reset to this exact value.
			Button2.BackgroundColor = Color.FromHex("BDBDBD");
			Button3.BackgroundColor = Color.FromHex("BDBDBD");
			Button4.BackgroundColor = Color.FromHex("BDBDBD");
			Button5.BackgroundColor = Color.FromHex("BDBDBD");

			Button6.BackgroundColor = Color.FromHex("66BB6A");
			Button7.BackgroundColor = Color.FromHex("42A5F5");
			Button8.BackgroundColor = Color.FromHex("EF5350");
            Button9.BackgroundColor = Color.FromHex("66BB6A");

            Button1.Font = Font.SystemFontOfSize(App.FMedium, FontAttributes.Bold);
            Button2.Font = Font.SystemFontOfSize(App.FMedium, FontAttributes.Bold);
            Button3.Font = Font.SystemFontOfSize(App.FMedium, FontAttributes.Bold);
            Button4.Font = Font.SystemFontOfSize(App.FMedium, FontAttributes.Bold);
            Button5.Font = Font.SystemFontOfSize(App.FMedium, FontAttributes.Bold);

            Button6.Font = Font.SystemFontOfSize(App.FMedium, FontAttributes.Bold);
            Button7.Font = Font.SystemFontOfSize(App.FMedium, FontAttributes.Bold);
            Button8.Font = Font.SystemFontOfSize(App.FMedium, FontAttributes.Bold);
            Button9.Font = Font.SystemFontOfSize(App.FMedium, FontAttributes.Bold);

            // Event
            Button6.Clicked += Button6_Click;
            Button8.Clicked += Button8_Click;
            Button9.Clicked += Button9_Click;

            // Bookmark
            aButton7.IsVisible = false;

            // Const
            orderItem = 1;

            // Ads
            if (Settings.BuyApp.Contains("Buy"))
            {
            }
            else
            {
                // With a modulus of 3, counts 0 and 3 show the interstitial and counts 1 and 2 do
                // not, so the ad appears on every third opening of the page.
                if (Settings.ShowAds % Myconstants.admobinter_mod == 0)
                {
                    DependencyService.Get<IMyadmobinter>().Show();
                }
                Settings.ShowAds++;
            }

			// Message
			MessagingCenter.Subscribe<ListStore, int>(this, "Order", (sender, order) =>
			{
				// The position comes from the ListStore page. Android redraws at once; elsewhere
				// ReadItem runs when OnAppearing fires after the modal closes.
				orderItem = order;
				if (Device.OS == TargetPlatform.Android)
				{
					DisplayCounter(countTimer);
					ReadItem();
				}
			});
        }
		protected override void OnBindingContextChanged()
		{
			// A context that is not a Gadget makes this cast throw.
			parentItem = (Gadget)BindingContext;

            wItem = App.WebviewW;
			hItem = App.WebviewH4;

			// Counter
			totalItem = App.StoreDatabase.GetCountBrand(parentItem.brand, parentItem.gadget);

            // image1 holds minutes, so "90" becomes 5400 seconds, shown as 1:30:0; a non-numeric
            // value makes int.Parse throw.
            countTimer = int.Parse(parentItem.image1) * 60;

			// Cached list that ReadItem searches by item id.
			myStore = App.StoreDatabase.GetItemsKeyon(parentItem.brand, parentItem.gadget);

			// These run on every context change, before the first ReadItem call from OnAppearing
			// asks GetKeyonRandom for an id.
			App.StoreDatabase.GenRandom1();
			App.StoreDatabase.GenRandom2(parentItem.brand, parentItem.gadget);
			App.StoreDatabase.GenRandom3();
		}
		
		protected override void OnAppearing()
        {
			base.OnAppearing();
			// Reset on each appearance so that OnDisappearing calls ShowMe.
			Settings.ShowMe = true;

            ReadItem();
		}

		protected override void OnDisappearing()
		{
			if (Settings.ShowMe)
			{
				DependencyService.Get<IMyadmobinter>().ShowMe();
			}
			// A page closed, not only covered by a modal page, no longer answers "Order".
			if (!Navigation.ModalStack.Contains(this))
				MessagingCenter.Unsubscribe<ListStore, int>(this, "Order");
			base.OnDisappearing();
		}

		#region =============================================================================== EVENT
		// Events
		void Button1_Click(object sender, EventArgs e)
		{
			ButtonCheck(sender, "A");
		}
		void Button2_Click(object sender, EventArgs e)
		{
			ButtonCheck(sender, "B");
		}
		void Button3_Click(object sender, EventArgs e)
		{
			ButtonCheck(sender, "C");
		}
		void Button4_Click(object sender, EventArgs e)
		{
			ButtonCheck(sender, "D");
		}
		void Button5_Click(object sender, EventArgs e)
		{
			ButtonCheck(sender, "E");
		}
		void Button6_Click(object sender, EventArgs e)
		{
			// Previous button: nothing happens at the first position.
			if (orderItem > 1)
			{
				orderItem--;
				// isDraw is true only while ReadItem redraws, and ReadItem clears it afterwards.
				isDraw = true;
				ReadItem();
			}
		}
		void Button7_Click(object sender, EventArgs e)
		{ 
			// Opens the question list modally for the same Gadget; a choice there comes back
			// through the "Order" message.
			var page = new ListStore();
            page.BindingContext = parentItem;

            Navigation.PushModalAsync(page);
		}
		async void Button8_Click(object sender, EventArgs e)
		{
            // Closes the page by popping the modal stack, so this page is expected to have been
            // pushed modally.
            await Navigation.PopModalAsync();
        }
		void Button9_Click(object sender, EventArgs e)
		{
			// Next button: nothing happens at the last position.
			if (orderItem < totalItem)
			{
				orderItem++;
				isDraw = true;
				ReadItem();
			}
        }

		void ButtonCheck(object sender, string answer)
        {
			// The colour is the selection state. Tapping an unselected button clears the other
			// four and selects it, and tapping the selected button deselects it.
			if (((Button)sender).BackgroundColor.Equals(Color.FromHex("BDBDBD")))
			{
				Button1.BackgroundColor = Color.FromHex("BDBDBD");
				Button2.BackgroundColor = Color.FromHex("BDBDBD");
				Button3.BackgroundColor = Color.FromHex("BDBDBD");
				Button4.BackgroundColor = Color.FromHex("BDBDBD");
				Button5.BackgroundColor = Color.FromHex("BDBDBD");

                ((Button)sender).BackgroundColor = Color.FromHex("42A5F5");
                // The answer is stored against the position number, not the item id.
                var item = new Answer(orderItem, answer);
                App.AnswerDatabase.SaveItem(item);
            }
			else
			{
				((Button)sender).BackgroundColor = Color.FromHex("BDBDBD");
                // Deselecting removes the stored answer for this position.
                App.AnswerDatabase.DeleteItem(orderItem);
            }
        }

		void ReadItem()
		{
            // The position is turned into an item id by GetKeyonRandom, and Find gives null when
            // no cached item has that id.
            myItem = myStore.Find(x => x.itemid == App.StoreDatabase.GetKeyonRandom(
				                          parentItem.brand, parentItem.gadget, orderItem));

			DisplayItem(myItem);
			isDraw = false;
        }

		void DisplayItem(Store item)
        {
            Title = "Soal " + orderItem;
            storeLabel.Text = "Soal " + orderItem + "/" + totalItem;
            // Looks up the item again by the same key and highlights the button whose letter
            // equals its link field.
            DisplayButton(App.StoreDatabase.GetKeyonRandom(
                parentItem.brand, parentItem.gadget, orderItem));

			// The image is read from a folder named brand+gadget, in a file named
			// brand+gadget+store followed by ".png".
			DisplayImage(DependencyService.Get<IMypath>().GetImage(item.brand + item.gadget, item.brand + item.gadget + item.store + ".png"));
        }

		void DisplayButton(int itemid)
		{
			// Reset
			Button1.BackgroundColor = Color.FromHex("BDBDBD");
			Button2.BackgroundColor = Color.FromHex("BDBDBD");
			Button3.BackgroundColor = Color.FromHex("BDBDBD");
			Button4.BackgroundColor = Color.FromHex("BDBDBD");
			Button5.BackgroundColor = Color.FromHex("BDBDBD");

			// Any exception in the lookup or comparison is ignored, so all five buttons stay
			// unselected.
			try
			{
                var item = App.StoreDatabase.GetItem(itemid);
                
				if (item.link.Equals("A"))
				{
					Button1.BackgroundColor = Color.FromHex("42A5F5");
				}
				else if (item.link.Equals("B"))
				{
					Button2.BackgroundColor = Color.FromHex("42A5F5");
				}
				else if (item.link.Equals("C"))
				{
					Button3.BackgroundColor = Color.FromHex("42A5F5");
				}
				else if (item.link.Equals("D"))
				{
					Button4.BackgroundColor = Color.FromHex("42A5F5");
				}
				else if (item.link.Equals("E"))
				{
					Button5.BackgroundColor = Color.FromHex("42A5F5");
				}
			}
			catch (Exception)
			{
			}
		}

		void DisplayCounter(int counter)
		{
			// For 3725 seconds: hours = 1, minutes = (3725 - 3600) / 60 = 2, and seconds = 125 -
			// 120 = 5, giving "1:2:5" with no zero padding.
			int hours = counter / 3600;
			int minutes = (counter - (hours * 3600)) / 60;
			int seconds = (counter - (hours * 3600)) - (minutes * 60);
			counterLabel.Text = hours.ToString() + ":" + minutes.ToString() + ":" + seconds.ToString();
		}

		void DisplayImage(string imageuri)
        {
			try
			{
				// The image is scaled to wItem pixels wide, which comes from App.WebviewW.
				var htmlstr = "<html><body><center><img src='" + imageuri + "' width='" + wItem + "' style='vertical-align:text-top;' /></center></body></html>";

				if (Device.OS == TargetPlatform.WinPhone)
                {
					storeImage.Source = imageuri;
				}
				else
				{
					imgView.Source = new HtmlWebViewSource { Html = htmlstr };
				}
            }
			catch (Exception)
			{
			}
        }
        #endregion

        int PMultiChange(int source)
        {
            // The result is cut to a whole number, so 55 at a multiplier of 1.5 gives 82.
            return (int)(source * App.PMulti);
        }

 }
}
