using SQLite.Net.Attributes;

namespace Myapp
{
	/// <summary>
	/// A question of an exam, from storeq1.php; pricenew is its number in the exam and link its
	/// right letter.
	/// </summary>
	public class Store
	{
		public Store () {}

		[PrimaryKey]
		public int itemid { get; set; }
		public string brand { get; set; }
		public string gadget { get; set; }
		public string store { get; set; }
		public int pricenew { get; set; }
		public string link { get; set; }
		public string custom3 { get; set; }
		public int stamp { get; set; }
	}
}
