using SQLite.Net.Attributes;

namespace Myapp
{
	/// <summary>
	/// An exam package from brandq1.php; cells bind to the lower-case property names.
	/// </summary>
	public class Brand
	{
		public Brand () {}

		[PrimaryKey]
		public int itemid { get; set; }
		public string brand { get; set; }
		public string description { get; set; }
		public string custom5 { get; set; }
		public string custom6 { get; set; }
		public string custom7 { get; set; }
		public string substampx { get; set; }
		public int stamp { get; set; }
	}
}
