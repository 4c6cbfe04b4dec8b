using System.Collections.Generic;
using System.IO;
using SQLite.Net;

namespace Myapp.Data
{
	/// <summary>
	/// The answers of the exam being sat, in the Answer table of the local database in the given
	/// folder, keyed by question position.
	/// </summary>
	public class AnswerRepository
	{
		SQLiteConnection database;

		public AnswerRepository (string folder)
		{
			database = new SQLiteConnection (Path.Combine (folder, Myconstants.dbname));
			database.CreateTable<Answer> ();
		}

		public int SaveItem (Answer item)
		{
			return database.InsertOrReplace (item);
		}

		public int DeleteItem (int itemid)
		{
			return database.Execute ("DELETE FROM Answer WHERE itemid = ?", itemid);
		}

		public Answer GetItem (int itemid)
		{
			var items = database.Query<Answer> ("SELECT * FROM Answer WHERE itemid = ?", itemid);
			return items.Count > 0 ? items[0] : null;
		}

		public int DeleteAll ()
		{
			return database.Execute ("DELETE FROM Answer");
		}
	}
}
