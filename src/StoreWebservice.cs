using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Myapp
{
    public class StoreWebservice
    {
        public StoreWebservice()
        {
        }

		/// <summary>
		/// The question rows that the relative url asks of Myconstants.parseurl; null on any failure.
		/// </summary>
		public Task<Store[]> GetStoreJsonAsync(string url)
		{
            return ParseWebservice.GetJsonAsync<Store>(url);
		}

		/// <summary>
		/// Downloads the archive file from Myconstants.parseurl into the data folder and waits for it.
		/// </summary>
		public async Task<bool> DownloadAsync(string file)
		{
            try
            {
                await Task.Run(() => DependencyService.Get<IMydownload>().DownloadNow(Myconstants.parseurl + file));
                return true;
            }
            catch (Exception)
            {
            }
            return false;
		}

		/// <summary>
		/// Starts the download in the background; the platform sends "Status" with the message when it ends.
		/// </summary>
		public async Task<bool> DownloadAsync(string file, Message message)
		{
            try
            {
                DependencyService.Get<IMydownload>().DownloadNow(Myconstants.parseurl + file, message);
                return true;
            }
            catch (Exception)
            {
            }
            return false;
		}

		/// <summary>
		/// Unpacks the archive file in the data folder.
		/// </summary>
		public async Task<bool> ExtractAsync(string file)
		{
            try
            {
                await Task.Run(() => DependencyService.Get<IMycompress>().Extract(file));
                return true;
            }
            catch (Exception)
            {
            }
            return false;
		}
	}
}
