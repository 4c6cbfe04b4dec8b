using Plugin.Settings;
using Plugin.Settings.Abstractions;

namespace Myapp.Helpers
{
	/// <summary>
	/// App preferences: BuyApp holds "Buy" once the remove-ads purchase is made, ShowAds counts the
	/// pages opened for the interstitial, ShowMe says whether leaving a page shows an ad.
	/// </summary>
	public static class Settings
	{
		static ISettings AppSettings
		{
			get { return CrossSettings.Current; }
		}

		public static string BuyApp
		{
			get { return AppSettings.GetValueOrDefault ("buyapp_key", ""); }
			set { AppSettings.AddOrUpdateValue ("buyapp_key", value); }
		}

		public static int ShowAds
		{
			get { return AppSettings.GetValueOrDefault ("showads_key", 0); }
			set { AppSettings.AddOrUpdateValue ("showads_key", value); }
		}

		public static bool ShowMe
		{
			get { return AppSettings.GetValueOrDefault ("showme_key", false); }
			set { AppSettings.AddOrUpdateValue ("showme_key", value); }
		}
	}
}
