using System.Collections.Generic;
using System.IO;
using SQLite.Net;

namespace Myapp.Data
{
	/// <summary>
	/// The cached packages, in the Brand table of the local database in the given folder.
	/// </summary>
	public class BrandRepository
	{
		SQLiteConnection database;

		public BrandRepository (string folder)
		{
			database = new SQLiteConnection (Path.Combine (folder, Myconstants.dbname));
			database.CreateTable<Brand> ();
		}

		public int GetCount ()
		{
			return database.ExecuteScalar<int> ("SELECT COUNT(*) FROM Brand");
		}

		public int GetMaxStamp ()
		{
			return database.ExecuteScalar<int> ("SELECT MAX(stamp) FROM Brand");
		}

		public int SaveItem (Brand item)
		{
			return database.InsertOrReplace (item);
		}

		/// <summary>
		/// One row per brand code, in itemid order.
		/// </summary>
		public List<Brand> GetGroupbyBrandAll ()
		{
			return database.Query<Brand> ("SELECT * FROM Brand WHERE itemid IN (SELECT MIN(itemid) FROM Brand GROUP BY brand) ORDER BY itemid");
		}
	}
}
