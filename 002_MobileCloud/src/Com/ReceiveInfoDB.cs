/*
 * Singleton SQLite operator bound to the RENLENIA_DB_FILE path and initialized once, when the
 * static instance is built. Its CreateTable hook delegates to ReceiveInfoDAO.CreateTable, which
 * itself executes through SyncInfoDB.
 */
using System.Data.SQLite;
using log4net;
using GalroFen.DAO;
using GalroFen.Utils;
using MobileCloud.SyncFile.Context;

namespace MobileCloud.Com
{
    internal class ReceiveInfoDB : SQLOperator
    {
        private static readonly ReceiveInfoDB instance = new ReceiveInfoDB();
        private static readonly ILog log = LogManager.GetLogger(typeof(ReceiveInfoDB));

        public static ReceiveInfoDB Instance
        {
            get
            {
                return instance;
            }
        }

        public ReceiveInfoDB()
        {
            this.dataBaseFilePath = DirectoryUtils.RENLENIA_DB_FILE;
            this.Init("");
        }

        public override void CreateTable()
        {
            ReceiveInfoDAO.CreateTable();
        }

        public override void OverwriteDatabase()
        {
            base.OverwriteDatabase();
            // After the base overwrite, the shared instance is switched to WAL journaling.
            instance.SetJournalMode("WAL");
        }
    }
}
