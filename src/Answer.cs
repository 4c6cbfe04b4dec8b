using SQLite.Net.Attributes;

namespace Myapp
{
	/// <summary>
	/// The letter chosen at a question position (itemid) of the exam being sat.
	/// </summary>
	public class Answer
	{
		public Answer () {}

		public Answer (int itemid, string link)
		{
			this.itemid = itemid;
			this.link = link;
		}

		[PrimaryKey]
		public int itemid { get; set; }
		public string link { get; set; }
	}
}
