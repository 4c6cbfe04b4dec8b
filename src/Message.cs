namespace Myapp
{
	/// <summary>
	/// Sent with "Status" when a background download ends; foldername names the exam's folder.
	/// </summary>
	public class Message
	{
		public Message (string foldername)
		{
			this.foldername = foldername;
		}

		public string foldername { get; set; }
	}
}
