using SQLite.Net.Attributes;

namespace Myapp
{
	/// <summary>
	/// A saved exam result: pricenew is the score, image1/2/3 the right, wrong and empty counts.
	/// </summary>
	public class Pesult
	{
		public Pesult () {}

		[PrimaryKey]
		public int itemid { get; set; }
		public string brand { get; set; }
		public string gadget { get; set; }
		public int pricenew { get; set; }
		public string image1 { get; set; }
		public string image2 { get; set; }
		public string image3 { get; set; }
		public string custom1 { get; set; }
		public string custom2 { get; set; }
		public string custom3 { get; set; }
		public string custom4 { get; set; }
		public string custom5 { get; set; }
		public int stamp { get; set; }
		public string stampx { get; set; }
	}
}
