/*
 * Provides a database operator for the file at DirectoryUtils.RENLENIA_DB_FILE, reached through
 * the static Instance. Table creation is delegated to SyncOutPathDAO, and after an overwrite the
 * shared instance is put back into WAL journal mode.
 */
using log4net;
using GalroFen.DAO;
using GalroFen.Utils;

namespace MobileCloud.Com
{
    public class SyncOutPathDB : SQLOperator
    {

        private static readonly SyncOutPathDB instance = new SyncOutPathDB();

        private static readonly ILog log = LogManager.GetLogger(typeof(SyncOutPathDB));

        public SyncOutPathDB()
        {
            dataBaseFilePath = DirectoryUtils.RENLENIA_DB_FILE;
            Init("");

        }

        public override void CreateTable()
        {
            SyncOutPathDAO.CreateTable();
        }

        public override void OverwriteDatabase()
        {
            base.OverwriteDatabase();
            // The mode is applied to the static instance rather than to this object, so any object
            // made through the public constructor has its overwrite switch the shared instance.
            instance.SetJournalMode("WAL");
        }

        public static SyncOutPathDB Instance
        {
            get { return SyncOutPathDB.instance; }
        }

    }
}
