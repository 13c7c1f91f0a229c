using System.Data.SQLite;
using GalroFen.Utils;

namespace MobileCloud
{
    /// <summary>Connection to the local database file shared with the DAO classes.</summary>
    public class SQLiteHelper
    {
        public string ConnectionString { get; private set; }

        public SQLiteHelper()
        {
            ConnectionString = new SQLiteConnectionStringBuilder { DataSource = DirectoryUtils.RENLENIA_DB_FILE }.ToString();
        }
    }
}
