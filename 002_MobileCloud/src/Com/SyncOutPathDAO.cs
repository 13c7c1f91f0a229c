/*
 * Keeps rows in a SyncOutPath table, each linking a sync id to a local path. Each public method
 * builds a SqlOperation lambda that fills in and runs the command it is given, then hands it to
 * ExecuteSQLRequest. Table creation, table drop and search go through SyncOutPathDB. Row delete,
 * insert and update go through SyncInfoDB. Debug lines are logged when an operation is built, not
 * when it runs.
 */
using MobileCloud.SyncFile;
using static GalroFen.DAO.SQLOperator;
using GalroFen.Utils;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;

namespace MobileCloud.Com
{
    public class SyncOutPathDAO
        {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(SyncOutPathDAO));

        /// <summary>
        /// 创建表
        /// </summary>
        private const string CREATE_SYNC_OUTPATH = "create table if not exists SyncOutPath("
           + "id VARCHAR(64) primary key,"
           + "syncId VARCHAR(64),"
           + "localPath text)";




        /// <summary>
        /// 创建数据库表
        /// </summary>
        internal static void CreateTable()
        {
            // Always creates the table under the fixed name SyncOutPath.
            SyncOutPathDB.Instance.ExecuteSQLRequest(createTableOp("SyncOutPath"));
        }

        /**
         * 得到创建表的操作类
         */
        private static SqlOperation<bool> createTableOp(string tableName)
        {
            if (log.IsDebugEnabled)
                log.Debug("Create Sync Information table: SyncOutPath");
            return (cmd) =>
            {
         
                        // Only the exact name SyncOutPath gets the constant schema. Any other name
                        // is quoted, with inner double quotes doubled so the name stays one
                        // identifier (a"b becomes "a""b"), and its columns default to ''.
                        if (tableName.Equals( ("SyncOutPath")))
                        {
                            cmd.CommandText = CREATE_SYNC_OUTPATH;
                        }
                        else
                        {
                            cmd.CommandText = "create table if not exists \"" + tableName.Replace("\"", "\"\"") + "\"(id VARCHAR(64) primary key,syncId VARCHAR(64) default '',localPath text default '')";
                        }
                        cmd.ExecuteNonQuery();
                        return true;
                    
                
            };
        }

        /// <summary>
        /// Lets callers create a table under another name, but search, delete, insert and update
        /// all work only on SyncOutPath.
        /// </summary>
        public static bool CreateTable(string tableName) { 
            return SyncOutPathDB.Instance.ExecuteSQLRequest(createTableOp(tableName));
        }

        /**
         * 删除表
         */
        public static bool DeleteTable()
        {

            return SyncOutPathDB.Instance.ExecuteSQLRequest(DeleteTableOp());
        }

        /**
         * 得到删除表的操作类
         */
        private static SqlOperation<bool> DeleteTableOp() {
            if (log.IsDebugEnabled)
                log.Debug("Delete Sync Information table" );
                return (cmd) =>
                {
                    // Drops SyncOutPath and nothing else, whatever tables were created under other
                    // names.
                    cmd.CommandText = String.Format("DROP TABLE IF EXISTS {0}", "SyncOutPath");
                    cmd.ExecuteNonQuery();
                    return true;
                };
        }


        

        /// <summary>
        /// Returns every row whose syncId matches, or an empty list when none does.
        /// </summary>
        public static List<OutSyncPathObj> SearchOutSyncPathObj(string syncId) {
            return SyncOutPathDB.Instance.ExecuteSQLRequest(SearchFileObjectOp(syncId));
        }

        /// <summary>
        /// 查找记录
        /// </summary>
        /// <returns></returns>
        private static SqlOperation<List<OutSyncPathObj>> SearchFileObjectOp(string syncId)
        {
            if (log.IsDebugEnabled)
                log.Debug("Search Sync Information table");
            return (cmd) =>
            {
                List<OutSyncPathObj> listRes = new List<OutSyncPathObj>();
                cmd.CommandText = "select * from SyncOutPath where syncId=@syncId" ;
                cmd.Parameters.AddWithValue("@syncId", syncId);
                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                       OutSyncPathObj s = new OutSyncPathObj();
                       // The column indexes assume the create order id, syncId, localPath, which
                       // select * returns.
                       s.id = reader.GetString(0);
                       s.syncId = reader.GetString(1);
                        s.localPath = reader.GetString(2);
                        listRes.Add(s);
                    }
                }
                return listRes;
            };
        }


        public static bool DeleteObject(string syncId) { 
                return SyncInfoDB.Instance.ExecuteSQLRequest(DeleteObjectOp(syncId));
        }

        /// <summary>
        /// 删除记录
        /// </summary>
        /// <returns></returns>
        private static SqlOperation<bool> DeleteObjectOp(string syncId)
        {
            if (log.IsDebugEnabled)
                log.Debug("Delete Sync Information table");
            return (cmd) =>
            {
                cmd.CommandText = "delete from SyncOutPath where syncId=@syncId";
                cmd.Parameters.AddWithValue("@syncId",  syncId);
                int deleted = cmd.ExecuteNonQuery();
                // True only when at least one row was removed; a syncId with no rows gives false.
                return deleted > 0;
            };
        }

        public static int DeleteAllData()
        {
            return SyncInfoDB.Instance.ExecuteSQLRequest(DeleteAllDataOp());
        }

        private static SqlOperation<int> DeleteAllDataOp()
        {
            if (log.IsDebugEnabled)
                log.Debug("Delete Sync DeleteAllDataOp");
            return (cmd) =>
            {
                cmd.CommandText = "delete from SyncOutPath";
                // Returns the number of rows removed, which is 0 for an empty table.
                return cmd.ExecuteNonQuery();
            };
        }

        public static int InsertObject(OutSyncPathObj obj)
        {
            return SyncInfoDB.Instance.ExecuteSQLRequest(InsertObjectOp(obj));
        }

        /// <summary>
        /// 插入记录
        /// </summary>
        /// <returns></returns>
        private static SqlOperation<int> InsertObjectOp(OutSyncPathObj obj)
        {
            if (log.IsDebugEnabled)
                log.Debug("Delete Sync Information table");
            return (cmd) =>
            {
                // Removing any row with the same id first makes the insert act as a replace, so an
                // existing id does not break the primary-key rule.
                cmd.CommandText = "delete from SyncOutPath where id=@id";
                cmd.Parameters.AddWithValue("@id", obj.id);
                cmd.ExecuteNonQuery();
                cmd.CommandText = "insert into SyncOutPath (id,syncId,localPath)values(@id,@syncId,@localPath)";
                cmd.Parameters.AddWithValue("@id", obj.id);
                cmd.Parameters.AddWithValue("@syncId", obj.syncId);
                cmd.Parameters.AddWithValue("@localPath", obj.localPath);
                return cmd.ExecuteNonQuery();
            };
        }


        public static int UpdateObject(OutSyncPathObj obj)
        {
            return SyncInfoDB.Instance.ExecuteSQLRequest(UpdateObjectOp(obj));
        }
        /// <summary>
        /// 更新记录
        /// </summary>
        /// <returns></returns>
        private static SqlOperation<int> UpdateObjectOp(OutSyncPathObj obj)
        {
            if (log.IsDebugEnabled)
                log.Debug("Delete Sync Information table");
            return (cmd) =>
            {
                // Changes only an existing row: an unknown id affects 0 rows and inserts nothing.
                cmd.CommandText = "update SyncOutPath set syncId=@syncId,localPath=@localPath where id=@id";
                cmd.Parameters.AddWithValue("@syncId", obj.syncId);
                cmd.Parameters.AddWithValue("@localPath", obj.localPath);
                cmd.Parameters.AddWithValue("@id", obj.id);
                return cmd.ExecuteNonQuery();
            };
        }
    }
}
