// Stand-in for SQLite.Net-PCL, which no registry serves here: the connection and attributes that
// the app's repositories use, doing the work on Microsoft.Data.Sqlite. Values go in as parameters,
// written "?" in the SQL as SQLite.Net writes them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Microsoft.Data.Sqlite;

namespace SQLite.Net.Attributes
{
    [AttributeUsage(AttributeTargets.Property)]
    public class PrimaryKeyAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Property)]
    public class AutoIncrementAttribute : Attribute { }
}

namespace SQLite.Net
{
    public class SQLiteConnection : IDisposable
    {
        readonly SqliteConnection connection;

        public SQLiteConnection(string databasePath)
        {
            connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = databasePath }.ToString());
            connection.Open();
        }

        /// <summary>Creates the table of T, named after the class, with a column per property.</summary>
        public int CreateTable<T>()
        {
            var columns = Columns(typeof(T)).Select(p => p.Name + " " + ColumnType(p.PropertyType)
                + (p.IsDefined(typeof(Attributes.PrimaryKeyAttribute)) ? " PRIMARY KEY" : "")
                + (p.IsDefined(typeof(Attributes.AutoIncrementAttribute)) ? " AUTOINCREMENT" : ""));
            return Execute("CREATE TABLE IF NOT EXISTS " + typeof(T).Name + " (" + string.Join(", ", columns) + ")");
        }

        /// <summary>Inserts the row, replacing any row with the same primary key.</summary>
        public int InsertOrReplace(object obj)
        {
            var columns = Columns(obj.GetType());
            return Execute("INSERT OR REPLACE INTO " + obj.GetType().Name + " (" + string.Join(", ", columns.Select(p => p.Name))
                + ") VALUES (" + string.Join(", ", columns.Select(p => "?")) + ")", columns.Select(p => p.GetValue(obj)).ToArray());
        }

        /// <summary>Runs the query and fills a T per row, matching columns to properties by name.</summary>
        public List<T> Query<T>(string query, params object[] args) where T : new()
        {
            var result = new List<T>();
            using (var command = Command(query, args))
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    var item = new T();
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        var property = typeof(T).GetProperty(reader.GetName(i), BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                        if (property != null && !reader.IsDBNull(i))
                            property.SetValue(item, Convert.ChangeType(reader.GetValue(i), property.PropertyType));
                    }
                    result.Add(item);
                }
            }
            return result;
        }

        /// <summary>The first column of the first row, or default(T) where it is NULL or missing.</summary>
        public T ExecuteScalar<T>(string query, params object[] args)
        {
            using (var command = Command(query, args))
            {
                var value = command.ExecuteScalar();
                return value == null || value is DBNull ? default(T) : (T)Convert.ChangeType(value, typeof(T));
            }
        }

        public int Execute(string query, params object[] args)
        {
            using (var command = Command(query, args))
                return command.ExecuteNonQuery();
        }

        public void Dispose()
        {
            connection.Dispose();
        }

        SqliteCommand Command(string query, object[] args)
        {
            var command = connection.CreateCommand();
            var sql = new StringBuilder();
            int n = 0;
            bool quoted = false;
            foreach (char c in query)
            {
                if (c == '\'')
                    quoted = !quoted;
                if (c == '?' && !quoted)
                {
                    command.Parameters.AddWithValue("@p" + n, args[n] ?? DBNull.Value);
                    sql.Append("@p" + n++);
                }
                else
                    sql.Append(c);
            }
            command.CommandText = sql.ToString();
            return command;
        }

        static PropertyInfo[] Columns(Type type)
        {
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanWrite).ToArray();
        }

        static string ColumnType(Type type)
        {
            if (type == typeof(int) || type == typeof(long) || type == typeof(bool))
                return "INTEGER";
            if (type == typeof(double) || type == typeof(float))
                return "REAL";
            return "TEXT";
        }
    }
}
