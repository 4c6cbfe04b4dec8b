/*
 * Shows the gadgets of one brand, kept in a local database and topped up from a web service, and
 * lets the user filter them by search text. BindingContext must be a Brand before the page
 * appears, because OnAppearing and GetGadget read brandItem. Picking a gadget runs GetStore, then
 * GetFile, then ExtFile, then CallStore, which opens DetailStore for that gadget. These async void
 * steps are not awaited by their callers, and the "Status" subscription can also start ExtFile.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Myapp
{
    public partial class ListGadget : ContentPage
    {
        /// <summary>
        /// Last database result for the brand; the search filters this set, not the list's current
        /// source.
        /// </summary>
        IEnumerable<Gadget> items;

        /// <summary>
        /// Set on selection and read later by the GetStore chain and by CallStore, which binds
        /// DetailStore to it.
        /// </summary>
        Gadget parentItem;
        Brand brandItem;

        public ListGadget()
        {
            InitializeComponent();

            this.Title = "Ujian";

            var cell = new DataTemplate(typeof(GadgetCell2));
            List1.ItemTemplate = cell;
            List1.HasUnevenRows = true;

            if (Device.OS == TargetPlatform.Android)
            {
                // Scaled by App.PMulti and truncated, so with a PMulti of 1.5 the height is 75.
                List1.RowHeight = PMultiChange(50);
            }

            List1.ItemSelected += List1_ItemSelected;
            Search1.SearchButtonPressed += Search1_SearchButtonPressed;
            Search1.TextChanged += Search1_TextChanged;

            //Ads
            if (Myapp.Helpers.Settings.BuyApp.Contains("Buy"))
            { }
            else
            {
                // The counter is checked before it is incremented, so a stored value of 0 shows
                // the ad; with a modulus of 3, values 0, 3 and 6 show it. Nothing runs when BuyApp
                // contains "Buy".
                if (Myapp.Helpers.Settings.ShowAds % Myconstants.admobinter_mod == 0)
                {
                    DependencyService.Get<IMyadmobinter>().Show();
                }
                Myapp.Helpers.Settings.ShowAds++;
            }

            // On Android and WinPhone, GetFile does not call ExtFile after its download. It passes
            // a Message with the folder name to DownloadAsync, and a "Status" message from a Store
            // sender runs ExtFile here.
            MessagingCenter.Subscribe<Store, Message>(this, "Status", (sender, message) =>
            {
                ExtFile(message.foldername);
            });
        }

        protected override void OnBindingContextChanged()
        {
            // A BindingContext that is not a Brand makes this cast throw, and a null one fails on
            // the next line.
            brandItem = (Brand)BindingContext;
            this.Title = brandItem.description;
            // The highest stored stamp is sent, so only newer rows are asked for, and 0 when the
            // table is empty. The query names no brand, so count and stamp cover the whole gadget
            // table.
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

            // Leaving the page while this is true shows an ad; CallStore clears it so opening
            // DetailStore does not.
            Helpers.Settings.ShowMe = true;

            // Reloaded on every appearance, such as when returning from DetailStore.
            items = App.GadgetDatabase.GetItemsBrandAll(brandItem.brand);
            List1.ItemsSource = items;
        }

        protected override void OnDisappearing()
        {
            if (Helpers.Settings.ShowMe)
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
            parentItem = e.SelectedItem as Gadget;
            // The stamp is per brand and gadget pair. The folder name joins the two values with no
            // separator, so brand "x" and gadget "1" give "x1".
            if (App.StoreDatabase.GetCountBrand(parentItem.brand, parentItem.gadget) > 0)
            {
                int stamp = App.StoreDatabase.GetMaxStampBrand(parentItem.brand, parentItem.gadget);
                GetStore("storeq1.php?stamp=" + stamp + "&brand=" + parentItem.brand + "&gadget=" + parentItem.gadget, parentItem.brand + parentItem.gadget);
            }
            else
            {
                GetStore("storeq1.php?stamp=0&brand=" + parentItem.brand + "&gadget=" + parentItem.gadget, parentItem.brand + parentItem.gadget);
            }
            // This raises ItemSelected again with a null item, which the check at the top returns
            // on.
            List1.SelectedItem = null;
        }

        private void Search1_SearchButtonPressed(object sender, EventArgs e)
        {

        }

        private void Search1_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Both sides are lowercased, so the match ignores case and empty text matches
                // every item. If anything throws, such as items still null or a null description,
                // the list keeps its current source.
                List1.ItemsSource = items.Where(t => t.description.ToLower().Contains(Search1.Text.ToLower())).ToList();
            }
            catch (Exception)
            { }
        }

        private void CallStore()
        {
            Helpers.Settings.ShowMe = false;

            // The overlay shown by GetStore, GetFile or ExtFile is hidden before the modal push,
            // which is not awaited.
            stackLoading.IsVisible = false;

            DetailStore pageToGo = new DetailStore();
            pageToGo.BindingContext = parentItem;
            this.Navigation.PushModalAsync(pageToGo);
        }

        /// <summary>
        /// Saved rows come back out of the local database, so the list shows old and new data
        /// together. The alert is raised only when the refreshed list is empty.
        /// </summary>
        async void GetGadget(string url)
        {
            var webservice = new GadgetWebservice();
            Indi2.IsRunning = true;
            Indi2.IsVisible = true;
            var gadgetList = await webservice.GetGadgetJsonAsync(url);
            // Database writes and list updates run on the UI thread after the fetch returns.
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    // A null result or a failed save is caught, and the indicator is still turned
                    // off below.
                    foreach (var item in gadgetList)
                    {
                        App.GadgetDatabase.SaveItem(item);
                    }
                    // The list is read back from the database, so saved rows and newly fetched
                    // rows appear together.
                    items = App.GadgetDatabase.GetItemsBrandAll(brandItem.brand);
                    List1.ItemsSource = items;
                    if (items.Count() < 1)
                    {
                        DisplayAlert("Data Kosong", "Data tidak ditemukan silahkan mencoba yg lain", "OK");
                    }
                }
                catch (Exception)
                { }
                Indi2.IsRunning = false;
                Indi2.IsVisible = false;
            });
        }

        /// <summary>
        /// The flow runs sync, then GetFile, then ExtFile, then CallStore. If the fetch or a save
        /// throws, GetFile is skipped and the loading overlay is hidden.
        /// </summary>
        async void GetStore(string url, string foldername)
        {
            var webservice = new StoreWebservice();
            Indi2.IsRunning = true;
            Indi2.IsVisible = true;
            labelLoading.Text = "Updating...";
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
                    // Not awaited: the indicator turns off right away, but the overlay stays until
                    // CallStore hides it or the user declines the download.
                    GetFile(foldername);
                }
                catch (Exception)
                { stackLoading.IsVisible = false; }
                Indi2.IsRunning = false;
                Indi2.IsVisible = false;
            });
        }

        async void GetFile(string foldername)
        {
            // The folder path ends in a backslash on WinPhone and a forward slash elsewhere;
            // CheckFile tests it before the archive.
            string newfoldername = foldername + "/";
            if (Device.OS == TargetPlatform.WinPhone)
            {
                newfoldername = foldername + "\\";
            }
            string newfilename = foldername + ".tar.gz";
            // If the folder is missing, or present with no archive, it goes straight to ExtFile.
            // Only a present folder and archive together lead to the download prompt.
            if (DependencyService.Get<IMypath>().CheckFile(newfoldername)) //if file exist
            {
                if (DependencyService.Get<IMypath>().CheckFile(newfilename))
                {
                    // Answering No hides the overlay and leaves the page without opening
                    // DetailStore.
                    bool answer = await DisplayAlert("Download?", "Would you like to download tryout data", "Yes", "No");
                    if (answer)
                    {
                        var webservice = new StoreWebservice();
                        labelLoading.Text = "Downloading...";
                        stackLoading.IsVisible = true;
                        if (Device.OS == TargetPlatform.Android || Device.OS == TargetPlatform.WinPhone)
                        {
                            // On these platforms ExtFile is not called here; the "Status"
                            // subscription continues the flow.
                            await webservice.DownloadAsync(newfilename, new Message(foldername));
                        }
                        else
                        {
                            // On other platforms the download is awaited and extraction follows on
                            // the UI thread.
                            await webservice.DownloadAsync(newfilename);
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                {
                                    ExtFile(foldername);
                                }
                            });
                        }
                    }
                    else
                    {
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

        async void ExtFile(string foldername)
        {
            string newfoldername = foldername + "/";
            if (Device.OS == TargetPlatform.WinPhone)
            {
                newfoldername = foldername + "\\";
            }
            string newfilename = foldername + ".tar.gz";
            // When the folder check passes, the archive is extracted before CallStore; otherwise
            // DetailStore opens at once.
            if (DependencyService.Get<IMypath>().CheckFile(newfoldername)) //if file exist
            {
                var webservice = new StoreWebservice();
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
        /// Scales a size by App.PMulti; the cast drops any fraction.
        /// </summary>
        int PMultiChange(int source)
        {
            return (int)(source * App.PMulti);
        }
    }
}
