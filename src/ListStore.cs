using System.Collections.Generic;
using Xamarin.Forms;

namespace Myapp
{
	/// <summary>
	/// Daftar: the questions of the exam in BindingContext (a Gadget); tapping one sends its number
	/// as "Order" and closes this modal page.
	/// </summary>
	public class ListStore : ContentPage
	{
		ListView List1;

		public ListStore ()
		{
			Title = Myconstants.title_liststore;

			List1 = new ListView {
				ItemTemplate = new DataTemplate (typeof(StoreCell)),
				HasUnevenRows = true,
			};
			List1.ItemSelected += List1_ItemSelected;
			Content = List1;
		}

		protected override void OnBindingContextChanged ()
		{
			var parentItem = (Gadget)BindingContext;
			List1.ItemsSource = App.StoreDatabase.GetItemsKeyon (parentItem.brand, parentItem.gadget);
		}

		async void List1_ItemSelected (object sender, SelectedItemChangedEventArgs e)
		{
			Store store = (Store)e.SelectedItem;
			MessagingCenter.Send (this, "Order", store.pricenew);
			await Navigation.PopModalAsync ();
		}
	}
}
