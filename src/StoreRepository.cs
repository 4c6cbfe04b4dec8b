using System.Collections.Generic;
using System.IO;
using SQLite.Net;

namespace Myapp.Data
{
	/// <summary>
	/// The cached questions, in the Store table of the local database in the given folder, with
	/// the shuffled order of study mode in StoreRandom.
	/// </summary>
	public class StoreRepository
	{
		SQLiteConnection database;

		public StoreRepository (string folder)
		{
			database = new SQLiteConnection (Path.Combine (folder, Myconstants.dbname));
			database.CreateTable<Store> ();
			// The answer counts read the Answer table beside Store.
			database.CreateTable<Answer> ();
			database.Execute ("CREATE TABLE IF NOT EXISTS StoreRandom (keyon INTEGER, brand TEXT, gadget TEXT, position INTEGER)");
		}

		public int SaveItem (Store item)
		{
			return database.InsertOrReplace (item);
		}

		public int GetCountBrand (string brand, string gadget)
		{
			return database.ExecuteScalar<int> ("SELECT COUNT(*) FROM Store WHERE brand = ? AND gadget = ?", brand, gadget);
		}

		public int GetMaxStampBrand (string brand, string gadget)
		{
			return database.ExecuteScalar<int> ("SELECT MAX(stamp) FROM Store WHERE brand = ? AND gadget = ?", brand, gadget);
		}

		/// <summary>
		/// The exam's questions by question number.
		/// </summary>
		public List<Store> GetItemsKeyon (string brand, string gadget)
		{
			return database.Query<Store> ("SELECT * FROM Store WHERE brand = ? AND gadget = ? ORDER BY pricenew", brand, gadget);
		}

		public Store GetItem (int itemid)
		{
			var items = database.Query<Store> ("SELECT * FROM Store WHERE itemid = ?", itemid);
			return items.Count > 0 ? items[0] : null;
		}

		/// <summary>
		/// Saved answers whose letter is the right one of the question with that number.
		/// </summary>
		public int GetCountAnswerRight (string brand, string gadget)
		{
			return database.ExecuteScalar<int> ("SELECT COUNT(*) FROM Store s JOIN Answer a ON a.itemid = s.pricenew WHERE s.brand = ? AND s.gadget = ? AND a.link = s.link", brand, gadget);
		}

		public int GetCountAnswerFalse (string brand, string gadget)
		{
			return database.ExecuteScalar<int> ("SELECT COUNT(*) FROM Store s JOIN Answer a ON a.itemid = s.pricenew WHERE s.brand = ? AND s.gadget = ? AND a.link <> s.link", brand, gadget);
		}

		/// <summary>
		/// GenRandom1 clears the shuffled order, GenRandom2 adds the exam's questions in a random
		/// order, GenRandom3 numbers them 1..n in that order for GetKeyonRandom.
		/// </summary>
		public void GenRandom1 ()
		{
			database.Execute ("DELETE FROM StoreRandom");
		}

		public void GenRandom2 (string brand, string gadget)
		{
			database.Execute ("INSERT INTO StoreRandom (keyon, brand, gadget) SELECT itemid, brand, gadget FROM Store WHERE brand = ? AND gadget = ? ORDER BY RANDOM()", brand, gadget);
		}

		public void GenRandom3 ()
		{
			database.Execute ("UPDATE StoreRandom SET position = (SELECT COUNT(*) FROM StoreRandom r WHERE r.brand = StoreRandom.brand AND r.gadget = StoreRandom.gadget AND r.rowid <= StoreRandom.rowid)");
		}

		/// <summary>
		/// The itemid of the question at that position of the shuffled order.
		/// </summary>
		public int GetKeyonRandom (string brand, string gadget, int position)
		{
			return database.ExecuteScalar<int> ("SELECT keyon FROM StoreRandom WHERE brand = ? AND gadget = ? AND position = ?", brand, gadget, position);
		}
	}
}
