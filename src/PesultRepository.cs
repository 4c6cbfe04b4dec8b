using System;
using System.Collections.Generic;
using System.IO;
using SQLite.Net;

namespace Myapp.Data
{
	/// <summary>
	/// The score board, in the Pesult table of the local database in the given folder.
	/// </summary>
	public class PesultRepository
	{
		SQLiteConnection database;

		public PesultRepository (string folder)
		{
			database = new SQLiteConnection (Path.Combine (folder, Myconstants.dbname));
			database.CreateTable<Pesult> ();
			database.CreateTable<Gadget> ();
		}

		public int GetCount ()
		{
			return database.ExecuteScalar<int> ("SELECT COUNT(*) FROM Pesult");
		}

		public int SaveItem (Pesult item)
		{
			return database.InsertOrReplace (item);
		}

		/// <summary>
		/// Stamps the newest result with the time it was saved.
		/// </summary>
		public int UpdateStamp ()
		{
			var now = DateTimeOffset.Now;
			return database.Execute ("UPDATE Pesult SET stamp = ?, stampx = ? WHERE itemid = (SELECT MAX(itemid) FROM Pesult)",
				(int)now.ToUnixTimeSeconds (), now.ToString ("dd/MM/yyyy HH:mm"));
		}

		/// <summary>
		/// Every result, newest first, with the exam's description in custom1 and the score texts
		/// in custom2 to custom5.
		/// </summary>
		public List<Pesult> GetItemsAllDescription ()
		{
			return database.Query<Pesult> ("SELECT p.itemid, p.brand, p.gadget, p.pricenew, p.image1, p.image2, p.image3, p.stamp, p.stampx, "
				+ "g.description AS custom1, 'Nilai:' || p.pricenew AS custom2, 'Benar:' || p.image1 AS custom3, "
				+ "'Salah:' || p.image2 AS custom4, 'Kosong:' || p.image3 AS custom5 "
				+ "FROM Pesult p LEFT JOIN Gadget g ON g.brand = p.brand AND g.gadget = p.gadget ORDER BY p.stamp DESC, p.itemid DESC");
		}
	}
}
