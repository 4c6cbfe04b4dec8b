using System.IO;
using SQLite.Net;

namespace Myapp.Data
{
	/// <summary>
	/// Opens the local database in the given folder; nothing in the app reads more of it.
	/// </summary>
	public class SettingForgetRepository
	{
		SQLiteConnection database;

		public SettingForgetRepository (string folder)
		{
			database = new SQLiteConnection (Path.Combine (folder, Myconstants.dbname));
		}
	}
}
