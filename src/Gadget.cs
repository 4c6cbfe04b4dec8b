using SQLite.Net.Attributes;

namespace Myapp
{
	/// <summary>
	/// An exam of a package, from gadgetq1.php; image1 holds the exam length in minutes.
	/// </summary>
	public class Gadget
	{
		public Gadget () {}

		[PrimaryKey]
		public int itemid { get; set; }
		public string brand { get; set; }
		public string gadget { get; set; }
		public string description { get; set; }
		public string image1 { get; set; }
		public string custom2 { get; set; }
		public string custom3 { get; set; }
		public string substampx { get; set; }
		public int stamp { get; set; }
	}
}
