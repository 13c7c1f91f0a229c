/*
 * Shared handle to the SQLite database at DirectoryUtils.RENLENIA_DB_FILE. The static instance is
 * built when the type loads, the constructor sets the file path before calling Init, and table
 * creation is handed to SyncInfoDAO.
 */
using GalroFen.DAO;
using static GalroFen.DAO.SQLOperator;
using GalroFen.Utils;
namespace MobileCloud.Com
{
    public class SyncInfoDB : SQLOperator
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(SyncInfoDB));

        private static readonly SyncInfoDB instance = new SyncInfoDB();

        public SyncInfoDB()
        {
            dataBaseFilePath = DirectoryUtils.RENLENIA_DB_FILE;
            Init("");

        }
        public override void CreateTable()
        {
            SyncInfoDAO.CreateTable();
        }

        public override void OverwriteDatabase()
        {
            base.OverwriteDatabase();
            // After the base overwrite, WAL journal mode is set again on the shared instance.
            instance.SetJournalMode("WAL");
        }

        public static SyncInfoDB Instance { get { return instance; } }
    }
}
