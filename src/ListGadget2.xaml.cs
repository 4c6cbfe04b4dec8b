/*
 * Lists the gadgets of one Brand taken from the binding context and keeps them in sync with a web
 * service. Setting the context triggers GetGadget, which saves the fetched rows into
 * GadgetDatabase and reloads the list. Tapping a row runs GetStore for that brand and gadget in
 * the same way, then hands off to GetFile. GetFile uses IMypath.CheckFile results to prompt for a
 * download, to extract an archive through ExtFile, or to open DetailStore2 straight away. On
 * Android and WinPhone, a "Status" message subscribed in the constructor calls ExtFile after a
 * download.
 */
using Myapp.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace Myapp
{
	public partial class ListGadget2
	{
        /// <summary>
        /// Holds the full exam list last loaded from the database; the search filter always works
        /// from this, not from what is shown.
        /// </summary>
        IEnumerable<Gadget> items;
        /// <summary>
        /// The gadget tapped last. CallStore reads it as the DetailStore2 binding context, so a
        /// second tap before that async chain finishes replaces it.
        /// </summary>
        Gadget parentItem;
        /// <summary>
        /// Set from the binding context. OnAppearing and GetGadget dereference it, so the context
        /// must be a Brand before they run, or the cast throws.
        /// </summary>
        Brand brandItem;

        public ListGadget2 ()
		{
			InitializeComponent ();
			Title = "Ujian";

            var cell = new DataTemplate(typeof(GadgetCell2));
            List1.ItemTemplate = cell;
            List1.HasUnevenRows = true;

            // Android rows get a scaled fixed height; for example, with App.PMulti at 1.5 the
            // height is 75.
            if (Device.OS == TargetPlatform.Android)
                List1.RowHeight = PMultiChange(50);

            List1.ItemSelected += List1_ItemSelected;
            Search1.SearchButtonPressed += Search1_SearchButtonPressed;
            Search1.TextChanged += Search1_TextChanged;

            // Any BuyApp value containing "Buy" skips ads entirely.
            if (Settings.BuyApp.Contains("Buy"))
            {

            }
            else
            {
                // The counter is tested before it is incremented, so with a modulus of 3 the
                // interstitial shows at counts 0, 3, 6 and so on.
                if (Settings.ShowAds % Myconstants.admobinter_mod == 0)
                {
                    DependencyService.Get<IMyadmobinter>().Show();
                }
                Settings.ShowAds++;
            }

            MessagingCenter.Subscribe<Store, Message>(this, "Status", (sender, message) =>
            {
                ExtFile(message.foldername);
            });

        }

        protected override void OnBindingContextChanged()
        {

            brandItem = (Brand)BindingContext;
            Title = brandItem.description;

            // Incremental sync: with rows stored locally, only rows past the local maximum stamp
            // are requested (max 120 gives stamp=120). An empty table asks with stamp=0.
            if (App.GadgetDatabase.GetCount() > 0)
            {
                int stamp = App.GadgetDatabase.GetMaxStamp();
                GetGadget("gadgetq1.php?stamp=" + stamp);
            }
            else
            {
                GetGadget("gadgetq1.php?stamp=0");
            }
        }

        protected override void OnAppearing()
        {

            base.OnAppearing();
            // Reset on every appearance so that leaving the page normally shows the ad.
            Settings.ShowMe = true;

            // Reloaded from the database each time, which drops any search filter that was shown.
            items = App.GadgetDatabase.GetItemsBrandAll(brandItem.brand);
            List1.ItemsSource = items;
        }

        protected override void OnDisappearing()
        {

            if (Settings.ShowMe)
            {
                DependencyService.Get<IMyadmobinter>().ShowMe();
            }
            // A page taken off the navigation stack no longer answers "Status".
            if (!Navigation.NavigationStack.Contains(this))
                MessagingCenter.Unsubscribe<Store, Message>(this, "Status");
            base.OnDisappearing();

        }

        private void List1_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // The selection is cleared below so that the same exam can be tapped again.
            if (e.SelectedItem == null)
                return;

            parentItem = (Gadget)e.SelectedItem;

            // The same stamp scheme as GetGadget, scoped to brand and gadget. The folder name is
            // the two values joined, so brand "A" and gadget "7" give "A7".
            if (App.StoreDatabase.GetCountBrand(parentItem.brand, parentItem.gadget) > 0)
            {
                int stamp = App.StoreDatabase.GetMaxStampBrand(parentItem.brand, parentItem.gadget);
                GetStore("storeq1.php?stamp=" + stamp + "&brand=" + parentItem.brand + "&gadget=" + parentItem.gadget, parentItem.brand + parentItem.gadget);
            }
            else
            {
                GetStore("storeq1.php?stamp=0" + "&brand=" + parentItem.brand + "&gadget=" + parentItem.gadget, parentItem.brand + parentItem.gadget);
            }
            // Clearing the selection raises ItemSelected again with null, and the early return
            // absorbs that.
            List1.SelectedItem = null;

        }

        private void Search1_SearchButtonPressed(object sender, EventArgs e)
        {

        }

        private void Search1_TextChanged(object sender, TextChangedEventArgs e)
        {

            try
            {
                // The match is case-insensitive through ToLower, so "gal" matches "Galaxy". Any
                // exception, such as items still being null, leaves the shown list unchanged.
                List1.ItemsSource = items.Where(t => t.description.ToLower().Contains(Search1.Text.ToLower())).ToList();
            }
            catch (Exception)
            {
            }

        }

        private void CallStore()
        {

            // Cleared before the push so that OnDisappearing skips the ShowMe call when the page
            // goes to the detail view.
            Settings.ShowMe = false;
            stackLoading.IsVisible = false;
            DetailStore2 pageToGo = new DetailStore2();
            pageToGo.BindingContext = parentItem;

            Navigation.PushModalAsync(pageToGo);

        }

        private async void GetGadget(string url)
        {

            GadgetWebservice webservice = new GadgetWebservice();
            Indi2.IsRunning = true; Indi2.IsVisible = true;

            // The UI and database work below is marshalled to the main thread. The indicator is
            // hidden after the try, whether saving succeeded or not.
            var gadgetList = await webservice.GetGadgetJsonAsync(url);
            Device.BeginInvokeOnMainThread(() =>
                {
                    try
                    {
                        foreach (var item in gadgetList)
                        {
                            App.GadgetDatabase.SaveItem(item);
                        }
                        // Re-reads every stored row for the brand, so the list shows both older
                        // rows and the ones just saved.
                        items = App.GadgetDatabase.GetItemsBrandAll(brandItem.brand);
                        List1.ItemsSource = items;

                        // The empty-data alert fires only when no rows are shown.
                        if (items.Count() < 1)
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

        private async void GetStore(string url, string foldername)
        {

            StoreWebservice webservice = new StoreWebservice();
            Indi2.IsRunning = true; Indi2.IsVisible = true;
            labelLoading.Text = "Updating...";
            // The overlay stays up until CallStore runs, the user declines the download, or a save
            // fails.
            stackLoading.IsVisible = true;

            var storeList = await webservice.GetStoreJsonAsync(url);
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    foreach (var item in storeList)
                    {
                        App.StoreDatabase.SaveItem(item);
                    }

                    // The archive step runs only after every store row has been saved, and is
                    // skipped if saving throws, which hides the loading overlay.
                    GetFile(foldername);
                }
                catch (Exception)
                {
                    stackLoading.IsVisible = false;
                }

                Indi2.IsRunning = false;
                Indi2.IsVisible = false;
            });

        }

        private async void GetFile(string foldername)
        {
            // Folder path with a trailing separator, a backslash on WinPhone. The archive name is
            // always the folder name plus ".tar.gz".
            string newfoldername = foldername + "/";
            if (Device.OS.Equals(TargetPlatform.WinPhone)) newfoldername = foldername + "\\";
            string newfilename = foldername + ".tar.gz";

            // A false folder check, or a true folder check with a false archive check, goes
            // straight to ExtFile. Only when both checks are true does the user get the download
            // prompt.
            if (DependencyService.Get<IMypath>().CheckFile(newfoldername))
            {
                if (DependencyService.Get<IMypath>().CheckFile(newfilename))
                {
                    bool answer = await DisplayAlert("Download?",
                    "Would you like to download tryout data",
                    "Yes",
                    "No");

                    if (answer == true)
                    {

                        StoreWebservice webservice = new StoreWebservice();
                        labelLoading.Text = "Downloading...";
                        stackLoading.IsVisible = true;
                        // On these platforms nothing here continues to ExtFile; the Message
                        // carries the folder name, and the "Status" subscription is what calls
                        // ExtFile. On other platforms ExtFile runs on the main thread after the
                        // await.
                        if (Device.OS == TargetPlatform.Android || Device.OS == TargetPlatform.WinPhone)
                        {
                            await webservice.DownloadAsync(newfilename, new Message(foldername));
                        }
                        else
                        {
                            await webservice.DownloadAsync(newfilename);
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                ExtFile(foldername);
                            });

                        }
                    }
                    else
                    {
                        // Declining hides the overlay and never opens the detail page.
                        stackLoading.IsVisible = false;
                    }
                }
                else
                {
                    ExtFile(foldername);
                }

            }
            else
            {
                ExtFile(foldername);
            }

        }

        private async void ExtFile(string foldername)
        {
            string newfoldername = foldername + "/";
            if (Device.OS.Equals(TargetPlatform.WinPhone)) newfoldername = foldername + "\\";
            string newfilename = foldername + ".tar.gz";

            // When the folder check is true, the archive is extracted before navigating. Otherwise
            // navigation happens at once. CallStore is dispatched to the main thread after the
            // await.
            if (DependencyService.Get<IMypath>().CheckFile(newfoldername))
            {
                StoreWebservice webservice = new StoreWebservice();
                labelLoading.Text = "Loading...";
                stackLoading.IsVisible = true;
                await webservice.ExtractAsync(newfilename);
                Device.BeginInvokeOnMainThread(() =>
                {
                    CallStore();
                });
         
            }
            else
            {
                CallStore();
            }

        }
        /// <summary>
        /// Scales a size by App.PMulti and truncates it; for example, 50 × 1.33 = 66.5 gives 66.
        /// </summary>
        int PMultiChange(int source)
        {
            return (int)(source * App.PMulti);
        }

    }
}
