/*
 * Gathers the app's fixed settings in one place: colour strings, the local database file name, an
 * Indonesian culture for number formatting, menu and page titles, server base URLs, purchase and
 * ad identifiers, service keys, user-facing texts, store links, and a static list of Other entries
 * for the apps page. Other doubles as the row type for that list and carries SQLite attributes.
 * Most values are const and are compiled into their callers. The few static fields are read at run
 * time and can be changed while the app runs.
 */
using SQLite.Net;
using SQLite.Net.Attributes;
using System.Globalization;

namespace Myapp
{
	public class Myconstants
	{
		/// <summary>
		/// Colours are six hex digits with no leading '#'. The numbered names do not follow
		/// declaration order, and several share a value (color3 and color4, tcolor3 and tcolor4,
		/// and tcolor1, tcolor2, tcolor5 and tcolor6).
		/// </summary>
		public const string color1="c4483d";
		public const string color2="df5145";
		public const string color5="df6d45";
		public const string color6="dc8948";
		public const string color3="F1F8E9";
		public const string color4="F1F8E9";
		public const string color7="66BB6A";
		public const string color8="FFA726";
		public const string color9="42A5F5";
		public const string color10="EF5350";
		public const string color11="BDBDBD";
		public const string tcolor1="ffffff";
		public const string tcolor2="ffffff";
		public const string tcolor5 = "ffffff";
		public const string tcolor6 = "ffffff";
		public const string tcolor3="33691E";
		public const string tcolor4="33691E";
		public const string bgcolor1 = "E3F2FD";
		public const string bgcolor2 = "ECEFF1";
		public const string bgcolor3 = "CFD8DC";
		public const string dbname="myapp.db";

		/// <summary>
		/// Static initializers run in textual order, so ciIndonesia must stay above nfi. nfi reads
		/// ciIndonesia.NumberFormat, and if the two were swapped that read would hit null during
		/// type initialization.
		/// </summary>
		public static CultureInfo ciIndonesia = new System.Globalization.CultureInfo ("id-ID");
		public static NumberFormatInfo nfi = Myconstants.ciIndonesia.NumberFormat;

		/// <summary>
		/// The caption numbering does not match declaration order: menu3 and menu4 come after menu5
		/// and menu6.
		/// </summary>
		public const string menu1 = "Tryout TNI POLRI";
		public const string menu2 = "Belajar Soal";
		public const string menu5 = "Papan Nilai";
		public const string menu6 = "Challenge";
		public const string menu3 = "About";
		public const string menu4 = "Others";
		public const string menu7 = "Info";    
		public const string menu8 = "Source";
		public const string menu9 = "Cek Source";
		public const string menu10 = "Baca Berita";

		/// <summary>
		/// Several titles repeat the same text under different names, for example title_listgadget
		/// and title_listgadget2, or title_listsearch and title_listprice.
		/// </summary>
		public const string title_listbrand = "Paket Tryout";
		public const string title_listbrand2 = "Paket Belajar";
		public const string title_listgadget = "Ujian";
		public const string title_listgadget2 = "Ujian";
		public const string title_detailgadget ="Detail";
		public const string title_detailstore = "Informasi";
		public const string title_detailstore2 = "Informasi";
		public const string title_detaildownload = "Download";
		public const string title_detailinfo ="Info";
		public const string title_detailnews ="Berita";
		public const string title_infogadget ="Info";
		public const string title_listsearch ="Pencarian";
		public const string title_liststore ="Source";
		public const string title_listresult = "Papan Nilai";
		public const string title_listprice = "Pencarian";
		public const string title_listnews = "Berita";

		/// <summary>
		/// title_myabout and title_myother match the literals that the About and Apps pages assign
		/// to Title themselves. Those pages do not read these constants, so changing them here does
		/// not retitle the pages.
		/// </summary>
		public const string title_myabout = "About";
		public const string title_mymain = "Tryout Test TNI POLRI";
		public const string title_myother = "Apps";
		public const string title_mymenu = "Level";
		public const string title_mymenu2 = "Book";
		public const string title_mymenu3 = "Menu3";
		public const string title_mymenu4 = "Challenge";
		public const string title_myprice = "Pencarian";

		/// <summary>
		/// Both base addresses end in '/', so a relative path can be appended without adding a
		/// separator.
		/// </summary>
		public const string parseurl = "http://quizvendor.example/parse/tryoutpolri/";
		public const string makuurl = "http://quizvendor.example/parse/maku/";


		/// <summary>
		/// Apart from label_price, each prefix ends in a space so a value can follow it directly.
		/// </summary>
		public const string label_price = "Rp0";
		public const string label_new = "Baru: ";
		public const string label_second = "Bekas: ";
		public const string label_update = "Update: ";
		public const string label_description = "Description ";
		public const string label_alarm = "Alarm ";
		public const string label_store = "Source: ";

		public const string inapp_title = "Inapp";
		public const string inapp_buy = "Buy Inapp - Remove Ads";
		public const string inapp = "com.lanvalor.tryoutpolri.removeads";

		public const string inappkey = "YOUR_INAPP_KEY";
		public const string inapplicense = "YOUR_STORE_LICENSE_PUBLIC_KEY";
		/// <summary>
		/// Unlike the constants around them, these are mutable statics read at run time, so a
		/// change made while running is seen by every reader. dollar starts at 1, benar at 5 and
		/// salah at 0.
		/// </summary>
		public static int dollar = 1;
		public static int benar = 5;
		public static int salah = 0;
		public static string dummy = string.Empty;

		/// <summary>
		/// Ad identifiers are split per platform: banner ids for all three platforms and
		/// test-device ids only for iOS and Android.
		/// </summary>
		public const string admob_ios="YOUR_ADMOB_BANNER_IOS_ID";
		public const string admob_droid="YOUR_ADMOB_BANNER_ANDROID_ID";
		public const string admob_wp="YOUR_ADMOB_BANNER_WP_ID";
		public const string admobdevice_ios = "YOUR_ADMOB_TEST_DEVICE_IOS";
		public const string admobdevice_droid = "YOUR_ADMOB_TEST_DEVICE_ANDROID";

		public const string admobinter_ios="YOUR_ADMOB_INTERSTITIAL_IOS_ID";
		public const string admobinter_droid="YOUR_ADMOB_INTERSTITIAL_ANDROID_ID";
		public const string admobinter_wp="YOUR_ADMOB_INTERSTITIAL_WP_ID";

		/// <summary>
		/// Interstitial frequency shared by the About and Apps pages. Each constructor shows the ad
		/// when Settings.ShowAds % 8 == 0 and then increments the counter, so a counter starting at
		/// 0 shows it on the 1st, 9th and 17th counted opening. Openings of either page advance the
		/// same cycle. A value of 1 would show the ad every time, and zero cannot serve as the
		/// divisor.
		/// </summary>
		public const int admobinter_mod = 8;

		/// <summary>
		/// Analytics keys follow the same iOS, Android and Windows Phone split as the ad
		/// identifiers.
		/// </summary>
		public const string flurry_ios="YOUR_FLURRY_IOS_KEY";
		public const string flurry_droid ="YOUR_FLURRY_ANDROID_KEY";
		public const string flurry_wp="YOUR_FLURRY_WP_KEY";

		/// <summary>
		/// The Facebook and Twitter settings share one redirect address.
		/// </summary>
		public const string facebook_key="YOUR_FACEBOOK_APP_ID";
		public const string facebook_redirect="http://www.quizvendor.example/login.html";

		public const string twitter_key="YOUR_TWITTER_CONSUMER_KEY";
		public const string twitter_secret = "YOUR_TWITTER_CONSUMER_SECRET";
		public const string twitter_redirect="http://www.quizvendor.example/login.html";

		public const string googleapi_key="YOUR_GOOGLE_API_KEY";
		public const string googlesearch_key="YOUR_GOOGLE_SEARCH_ENGINE_ID";
	
		public const string analytics_ios ="YOUR_ANALYTICS_IOS_ID";
		public const string analytics_droid="YOUR_ANALYTICS_ANDROID_ID";
		public const string analytics_wp="YOUR_ANALYTICS_WP_ID";

		/// <summary>
		/// Heading and body of the About page labels. The body uses "\n\n" to separate paragraphs
		/// inside one label.
		/// </summary>
		public const string about_title="About this app";
		public const string about_desc = "Aplikasi tryout dan latihan soal untuk umum khususnya para calon pegawai, tentara dan polisi agar dapat lebih siap dalam menghadapi Ujian Test Calon TNI POLRI. \n\nPengguna bisa memilih mode Tryout untuk mencoba mengerjakan kumpulan soal ujian TNI POLRI dalam kurun waktu yang sudah ditentukan. Diakhir ujian akan ditampilkan hasil nilai yang dicapai dan dapat disimpan. Data soal akan terus kami update sehingga aplikasi ini nantinya dapat terus digunakan untuk belajar menghadapi ujian ke depan. \n\nPengguna juga bisa memakai mode Belajar untuk dapat melihat contoh soal dan pembahasannya sesuai dengan topik ujian yang dipilih. \n\nSilahkan memberikan review dan saran Anda untuk kebaikan pengembangan aplikasi ini selanjutnya, terima kasih.";

		/// <summary>
		/// Title and message pairs for an empty result and for a missing connection.
		/// </summary>
		public const string empty_title="Data Kosong";
		public const string empty_label ="Data tidak ditemukan silahkan mencoba yg lain";
		public const string noinet_title="Masalah Koneksi";
		public const string noinet_label ="Tidak ada koneksi internet tidak bisa ambil data";		

		/// <summary>
		/// Title, body and three button captions for the rate-this-app prompt.
		/// </summary>
		public const string rate_title = "Rate This App";
		public const string rate_desc = "If you enjoy using this app, would you mind taking a moment to rate it? It won't take more a minute. Thanks for your support!";
		public const string rate_yes = "Rate It Now";
		public const string rate_no = "No Thanks";
		public const string rate_later = "Later";

		public const string share_title = "Spread to the world";
		public const string share_facebook = "Share with Facebook";
		public const string share_twitter = "Share with Twitter";
		public const string share_twitter5 = "Share with built-in Twitter";

		/// <summary>
		/// Share status text, store URL and short link per platform. iOS and Android have all
		/// three, while Windows Phone has status and link here and its store id in url_wp.
		/// </summary>
		public const string status_ios = "I'm just using Tryout Test TNI POLRI";
		public const string url_ios = "https://itunes.apple.com/us/app/apple-store/id1060406483";
		public const string link_ios ="http://goo.gl/xaIu2M";

		public const string status_droid ="I'm just using Tryout Test TNI POLRI";
		public const string url_droid = "market://details?id=com.lanvalor.tryoutpolri";
		public const string link_droid="https://goo.gl/LZxeTp";

		public const string status_wp ="I'm just using Tryout Test TNI POLRI";
		public const string link_wp = "https://goo.gl/Xw9zVL";

		/// <summary>
		/// appid and url_wp hold the same value, and entry 8 of array_other repeats this app's own
		/// store ids.
		/// </summary>
		public const string appname = "Tryout Test TNI POLRI";
		public const string appid = "9NBLGGH6H23D";
		public const string appnick ="tryoutpolri";

		public const string url_wp = "9NBLGGH6H23D";
		public const string url_bb = "appworld://content/59984889";
		/// <summary>
		/// Myabout compares the lower-cased App.DeviceBrand against its own "blackberry" literal,
		/// which equals this value rather than reading it.
		/// </summary>
		public const string brand_bb = "blackberry";

		/// <summary>
		/// Nine entries back the apps page, and Myother binds this same array instance, so a change
		/// to an element shows there. Entries 1 and 2 set typewphone to "search" with a search term
		/// in linkwphone. Entries 3 to 9 use "link" with a store id instead. brand, description,
		/// stamp and total are left at their defaults, null or 0.
		/// </summary>
		public static Other [] array_other = 
		{ 
			new Other() { itemid = 1,gadget = "Omega Apps",image="icon_apps.png",
				linkios = "https://itunes.apple.com/us/developer/omega-prinenex/id537122481",linkandroid="market://search?q=omega+prinenex",linkwphone="omega prinenex",
				linkbb = "appworld://vendor/26726",typewphone = "search"},
			new Other() { itemid = 2,gadget = "Omega Global Apps",image="icon_apps.png",
				linkios = "https://itunes.apple.com/us/developer/omega-prinenex/id537122481",linkandroid="market://search?q=galnelio+global",linkwphone="galnelio global",
				linkbb = "appworld://vendor/67234",typewphone = "search"},
			new Other() { itemid = 3,gadget = "Tryout UN SD",image="icon_unsd.png",
				linkios = "https://itunes.apple.com/us/app/apple-store/id966070996",linkandroid="market://details?id=com.lanvalor.tryoutunsd",
				linkwphone="9NBLGGH0CHGL",linkbb = "appworld://content/59956308",typewphone = "link"},
			new Other() { itemid = 4,gadget = "Tryout UN SMP",image="icon_unsmp.png",
				linkios = "https://itunes.apple.com/us/app/apple-store/id966070394",linkandroid="market://details?id=com.lanvalor.tryoutunsmp",
				linkwphone="9NBLGGH0CHGN",linkbb = "appworld://content/59956307",typewphone = "link"},
			new Other() { itemid = 5,gadget = "Tryout UN SMA",image="icon_unsma.png",
				linkios = "https://itunes.apple.com/us/app/apple-store/id966065064",linkandroid="market://details?id=com.lanvalor.tryoutunsma",
				linkwphone="9NBLGGH0CHGJ",linkbb = "appworld://content/59956306",typewphone = "link"},
			new Other() { itemid = 6,gadget = "Tryout SBMPTN",image="icon_sbmptn.png",
				linkios = "https://itunes.apple.com/us/app/apple-store/id966068089",linkandroid="market://details?id=com.lanvalor.tryoutsbmptn",
				linkwphone="9NBLGGH0CHGP",linkbb = "appworld://content/59956309",typewphone = "link"},
			new Other() { itemid = 7,gadget = "Tryout Test CPNS",image="icon_cpns.png",
				linkios = "https://itunes.apple.com/us/app/apple-store/id966068385",linkandroid="market://details?id=com.lanvalor.tryoutcpns",
				linkwphone="9NBLGGH0CHGK",linkbb = "appworld://content/59956310",typewphone = "link"},
			new Other() { itemid = 8,gadget = "Tryout Test TNI POLRI",image="icon_polri.png",
				linkios = "https://itunes.apple.com/us/app/apple-store/id1060406483",linkandroid="market://details?id=com.lanvalor.tryoutpolri",
				linkwphone="9NBLGGH6H23D",linkbb = "appworld://content/59984889",typewphone = "link"},
			new Other() { itemid = 9,gadget = "Tryout Prep TOEFL",image="icon_toefl.png",
				linkios = "https://itunes.apple.com/us/app/apple-store/id1060406863",linkandroid="market://details?id=com.lanvalor.preptoefl",
				linkwphone="9NBLGGH6H2FK",linkbb = "appworld://content/59984890",typewphone = "link"},
		};
	}
	/// <summary>
	/// Row type for the apps list. The SQLite attributes make itemid an auto-incrementing primary
	/// key whenever a row is stored in a table.
	/// </summary>
	public class Other
	{
		public Other () {}

		[AutoIncrement]
		[PrimaryKey]
		public int itemid { get; set; }
		public string brand { get; set; }
		/// <summary>
		/// OtherCell names this property as the string binding path "gadget" and reads its length,
		/// so renaming it silently breaks the label text and the iOS height steps.
		/// </summary>
		public string gadget { get; set; }
		/// <summary>
		/// Bound by the string path "image" in OtherCell's icon, so the name must stay in step with
		/// that binding.
		/// </summary>
		public string image { get; set; }
		public string description{ get; set; }
		public string linkios { get; set; }
		public string linkandroid { get; set; }
		public string linkwphone { get; set; }
		public string typewphone { get; set; }
		public string linkbb { get; set; }	

		public int stamp {get;set;}
		public int total {get;set;}
	}
}
