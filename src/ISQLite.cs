/*
 * Contract returning a SQLite.Net SQLiteConnection to whoever asks for one.
 */
using SQLite.Net;

namespace Myapp
{
    public interface ISQLite
    {
        SQLiteConnection GetConnection();
    }

}
