using System;
using System.Formats.Tar;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Threading.Tasks;
using Myapp;
using Stubs;
using Xamarin.Forms;

namespace Launcher
{
    /// <summary>
    /// Files in the app's data folder, App.FOLDER_DB.
    /// </summary>
    public class Mypath : IMypath
    {
        public string GetImage(string foldername, string filename)
        {
            return Path.Combine(App.FOLDER_DB, foldername, filename);
        }

        /// <summary>True while the file or folder is not yet in the data folder.</summary>
        public bool CheckFile(string filename)
        {
            var path = Path.Combine(App.FOLDER_DB, filename);
            return !File.Exists(path) && !Directory.Exists(path);
        }
    }

    /// <summary>
    /// Downloads a URL into the data folder under the URL's file name.
    /// </summary>
    public class Mydownload : IMydownload
    {
        static readonly HttpClient client = new HttpClient();

        public void DownloadMe(string urlfile)
        {
            DownloadNow(urlfile);
        }

        public void DownloadNow(string urlfile)
        {
            var bytes = client.GetByteArrayAsync(urlfile).GetAwaiter().GetResult();
            File.WriteAllBytes(Path.Combine(App.FOLDER_DB, Path.GetFileName(new Uri(urlfile).LocalPath)), bytes);
        }

        /// <summary>
        /// Downloads in the background, then sends "Status" with the message on the main thread;
        /// a failed download sends nothing.
        /// </summary>
        public async void DownloadNow(string urlfile, Message message)
        {
            try
            {
                await Task.Run(() => DownloadNow(urlfile));
            }
            catch (Exception)
            {
                return;
            }
            Device.BeginInvokeOnMainThread(() => MessagingCenter.Send(new Store(), "Status", message));
        }
    }

    /// <summary>
    /// Unpacks a .tar.gz archive of the data folder into the data folder.
    /// </summary>
    public class Mycompress : IMycompress
    {
        public void Extract(string filename)
        {
            using (var archive = File.OpenRead(Path.Combine(App.FOLDER_DB, filename)))
            using (var tar = new GZipStream(archive, CompressionMode.Decompress))
                TarFile.ExtractToDirectory(tar, App.FOLDER_DB, true);
        }

        public void ExtractShow(string filename)
        {
            Extract(filename);
        }
    }

    /// <summary>
    /// What the platform project's custom renderers do for ButtonRate, Myshare and Myinapp,
    /// joined to each as it is added to the app.
    /// </summary>
    public static class Renderers
    {
        public static void OnDescendantAdded(object sender, ElementEventArgs e)
        {
            switch (e.Element)
            {
                case ButtonRate rate:
                    rate.Clicked += (s, a) => Device.OpenUri(new Uri(App.DeviceBrand.ToLower().Contains(Myconstants.brand_bb) ? Myconstants.url_bb : Myconstants.url_droid));
                    break;
                case Myshare share:
                    share.Appearing += (s, a) => { Phone.Share(Myconstants.status_droid + " " + Myconstants.link_droid); share.Navigation.PopAsync(); };
                    break;
                case Myinapp inapp:
                    inapp.Appearing += (s, a) => { DependencyService.Get<IMyinapp>().BuyMe(); inapp.Navigation.PopAsync(); };
                    break;
            }
        }
    }
}
