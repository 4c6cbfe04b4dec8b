using System.Collections.Generic;
using System.IO;
using SQLite.Net;

namespace Myapp.Data
{
	/// <summary>
	/// The cached exams, in the Gadget table of the local database in the given folder.
	/// </summary>
	public class GadgetRepository
	{
		SQLiteConnection database;

		public GadgetRepository (string folder)
		{
			database = new SQLiteConnection (Path.Combine (folder, Myconstants.dbname));
			database.CreateTable<Gadget> ();
		}

		public int GetCount ()
		{
			return database.ExecuteScalar<int> ("SELECT COUNT(*) FROM Gadget");
		}

		public int GetMaxStamp ()
		{
			return database.ExecuteScalar<int> ("SELECT MAX(stamp) FROM Gadget");
		}

		public int SaveItem (Gadget item)
		{
			return database.InsertOrReplace (item);
		}

		public List<Gadget> GetItemsBrandAll (string brand)
		{
			return database.Query<Gadget> ("SELECT * FROM Gadget WHERE brand = ? ORDER BY itemid", brand);
		}
	}
}
