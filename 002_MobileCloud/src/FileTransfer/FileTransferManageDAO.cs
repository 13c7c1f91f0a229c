/*
 * Stores a file-transfer queue and a finished-transfer history in per-user SQLite tables, plus a
 * small version table and generic alter, drop and clear helpers. Each public method passes a
 * delegate, built by its private ...Op partner, to SyncInfoDB.Instance.ExecuteSQLRequest, which
 * supplies the SQLiteCommand that the delegate fills and runs. CreateTable rewrites the queue and
 * history table names, which are shared static fields, with the user id. Every queue and history
 * delegate reads those fields when it runs, so CreateTable has to come first. Several public
 * wrappers catch exceptions and return an empty list, -1 or false. The debug log is written when a
 * delegate is built, not when it runs.
 */
using log4net;
using MobileCloud.Com;
using static GalroFen.DAO.SQLOperator;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Text;

namespace MobileCloud.FileTransfer
{
    /// <summary>
    /// All members are static, so the class holds no per-instance state; the only shared state is
    /// the two mutable table-name fields and the logger.
    /// </summary>
    public class FileTransferManageDAO
    {
        /// <summary>
        /// Holds the bare base name until CreateTable runs; CreateTable("7") turns it into
        /// "FileTransferInfo7". Queue delegates read it at execution time, not when they are built.
        /// </summary>
        public static string TABLE_FILETRANSFER_INFO = "FileTransferInfo";
        /// <summary>
        /// Set the same way as the queue name: CreateTable("7") gives "FileTransferHisInfo7".
        /// History delegates read it at execution time.
        /// </summary>
        public static string TABLE_FILETRANSFERHIS_INFO = "FileTransferHisInfo";
        /// <summary>
        /// Same name that CreateVersionTableOp and GetDBVersionOp write literally into their SQL.
        /// </summary>
        public static readonly string TABLE_VERSION_INFO = "T_Version";
        private static readonly ILog log = LogManager.GetLogger(
        typeof(FileTransferManageDAO));

        /// <summary>
        /// Must run before any queue or history call, so that the static table names carry the
        /// user suffix.
        /// </summary>
        internal static void CreateTable(String userId)
        {
            // Appending the id gives each user separate tables. Calling again with another id
            // redirects every later queue and history operation to that user's tables.
            TABLE_FILETRANSFER_INFO = "FileTransferInfo" + userId;
            TABLE_FILETRANSFERHIS_INFO = "FileTransferHisInfo" + userId;
            // Both statements use "if not exists", so repeated calls with the same id keep
            // existing rows. The bool each request returns is discarded.
            SyncInfoDB.Instance.ExecuteSQLRequest(
                FileTransferManageDAO.createTableOp(TABLE_FILETRANSFER_INFO), false);
            SyncInfoDB.Instance.ExecuteSQLRequest(
                FileTransferManageDAO.createTableOp(TABLE_FILETRANSFERHIS_INFO), false);
        }

        /// <summary>
        /// Picks the schema by name prefix: "FileTransferInfo…" gets the 22-column queue layout and
        /// "FileTransferHisInfo…" the 6-column history layout. The prefixes differ at the letter
        /// after "FileTransfer", so neither name matches the other branch.
        /// </summary>
        private static SqlOperation<bool> createTableOp(String tableName)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("Create FileTransfer Information table: FileTransferInfo");
            }

            return delegate(SQLiteCommand cmd)
            {
                if (tableName.StartsWith("FileTransferInfo"))
                {
                    // The table name is concatenated because SQLite cannot bind identifiers as
                    // parameters. This column order fixes ordinals 0–21 read by
                    // SearchAllFileObjectOp, so existing columns must not move; ALTER TABLE ADD
                    // appends new ones at the end.
                    string sql = "create table if not exists " + tableName + @"(id VARCHAR(64) primary key,
                    fileType short,callback string,requestType short,url text,savePath text,totalSize long,
                    md5 text,otherSiteId text,ownerType text,ownerId VARCHAR(64),parentId VARCHAR(64),shareId VARCHAR(64),
                    localPath text,parentPath text,workSpace short,fileId varchar(64),otherSiteURL text,otherSiteManager text,
                    oterSitePassWd text ,timeCount VARCHAR(64),breakPosFlag BOOLEAN)";
                    cmd.CommandText = sql;
                }
                else if (tableName.StartsWith("FileTransferHisInfo"))
                {
                    // This column order fixes ordinals 0–5 read by SearchAllCompleteTaskOp.
                    string sql = "create table if not exists " + tableName + @"(id varchar(64) primary key,fileName text,
                    fileSize long,transferTime text,fileType short,transferInfo text )";
                    cmd.CommandText = sql;
                }

                int result = cmd.ExecuteNonQuery();
                return result == 1;
            };


        }

        /// <summary>
        /// Not tied to the user id: one T_Version table maps each APPVersion to a DBVersion for the
        /// whole database file.
        /// </summary>
        public static void CreateVersionTable()
        {
            SyncInfoDB.Instance.ExecuteSQLRequest(
                FileTransferManageDAO.CreateVersionTableOp(), false);
        }

        private static SqlOperation<bool> CreateVersionTableOp()
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("Create Version table: T_Version");
            }

            return delegate(SQLiteCommand cmd)
            {
                String sql = @"create table if not exists T_Version(id VARCHAR(64) primary key,
                    DBVersion short,APPVersion short)";
                cmd.CommandText = sql;
                int result = cmd.ExecuteNonQuery();
                return result == 1;
            };

        }


        /// <summary>
        /// Returns the highest DBVersion stored for appVersion, or 0 when there is none or the
        /// query fails. With rows (APPVersion 3, DBVersion 1) and (3, 2), appVersion 3 gives 2 and
        /// appVersion 4 gives 0.
        /// </summary>
        public static int GetDBVersion(int appVersion)
        {
            return SyncInfoDB.Instance.ExecuteSQLRequest(
                FileTransferManageDAO.GetDBVersionOp(appVersion), false);
        }

        private static SqlOperation<int> GetDBVersionOp(int appVersion)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("Get DBVersion Information");
            }
            // Captured by the delegate, so the catch returns whatever had been read before the
            // error, which is 0 unless the read had already finished.
            int dbVersion = 0;
            return delegate(SQLiteCommand cmd)
            {


                cmd.CommandText =
                 "select max(DBVersion) from T_Version where APPVersion =@appVersion";
                cmd.Parameters.AddWithValue("@appVersion", appVersion);
                try
                {
                    using (SQLiteDataReader reader = cmd.ExecuteReader())
                    {
                        // max() always yields exactly one row, and that row holds NULL when no
                        // APPVersion matches, hence the IsDBNull check.
                        while (reader.Read())
                        {
                            dbVersion = reader.IsDBNull(0) ? 0 : reader.GetInt16(0);
                        }
                    }

                }
                catch (Exception ex)
                {
                    // If T_Version has not been created yet, for example, the error is swallowed
                    // and 0 comes back, the same answer as "no version recorded".
                    return dbVersion;
                }

                return dbVersion;
            };
        }


        /// <summary>
        /// Adds one column. The name and type are pasted into the SQL as given, so they must be
        /// valid SQLite identifier and type text. Returns true on success or when the column
        /// already exists, so the same add can be repeated safely.
        /// </summary>
        public static bool AlterTable(string tableName, String colName, String colType)
        {
            return SyncInfoDB.Instance.ExecuteSQLRequest(
                FileTransferManageDAO.AlterTableOp(tableName, colName, colType), false);
        }

        private static SqlOperation<bool> AlterTableOp(string tableName, String colName, String colType)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("Alter table:" + tableName);
            }

            return delegate(SQLiteCommand cmd)
            {
                try
                {
                    cmd.CommandText = "ALTER TABLE " + tableName + " add  " + colName + " " + colType;
                    int result = cmd.ExecuteNonQuery();
                    return true;
                }
                catch (Exception ex)
                {
                    // SQLite reports an existing column as "duplicate column name", so re-adding
                    // counts as success. Any other error, such as a missing table, gives false.
                    if (ex.Message.Contains("duplicate"))
                        return true;
                    return false;
                }

            };
        }

        /// <summary>
        /// Upserts a version row: it sets DBVersion to value where APPVersion equals condition,
        /// inserting a row when none exists. The SQL assumes tableName has T_Version's DBVersion
        /// and APPVersion columns.
        /// </summary>
        public static void UpdateTable(string tableName, String value, String condition)
        {
            SyncInfoDB.Instance.ExecuteSQLRequest(
                FileTransferManageDAO.UpdateTableOp(tableName, value, condition), false);
        }

        private static SqlOperation<bool> UpdateTableOp(string tableName, String value, String condition)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("update table:" + tableName);
            }

            return delegate(SQLiteCommand cmd)
            {
                String countResult = "";
                // Counting first decides between insert and update. A count query always returns
                // one row, so the loop below always sets countResult.
                cmd.CommandText = "select count(DBVersion) from " + tableName + " where APPVersion= @condition";
                cmd.Parameters.AddWithValue("@condition", condition);
                // Both parameters are added before the first statement runs, and they stay on cmd,
                // so the insert or update reuses the same bindings.
                cmd.Parameters.AddWithValue("@value", value);
                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // With no row for condition "5", the count is 0 and a row (value, "5") is
                        // inserted. A second call with "5" then counts 1 and updates that row
                        // instead.
                        if (reader.GetInt16(0) <= 0)
                        {
                            countResult = "insert into " + tableName + " (DBVersion ,APPVersion) values(@value,@condition)";
                        }
                        else
                            countResult = "update " + tableName + " set DBVersion=@value where APPVersion=@condition";
                    }
                }
                cmd.CommandText = countResult;
                int result = cmd.ExecuteNonQuery();
                // True only when exactly one row was written. If several rows share the
                // APPVersion, the update changes all of them and returns false.
                return result == 1;
            };
        }


        /// <summary>
        /// Runs caller-supplied SQL verbatim, such as a select of names from sqlite_master, and
        /// collects column 0 of every row. Any exception gives an empty list, so a failure looks
        /// the same as "no rows".
        /// </summary>
        public static List<String> GetTableName(String sqlStr)
        {
            try
            {
                return SyncInfoDB.Instance.ExecuteSQLRequest(
               FileTransferManageDAO.GetTableNameOp(sqlStr), false);
            }
            catch
            {
                return new List<string>();
            }

        }
        private static SqlOperation<List<string>> GetTableNameOp(string sqlStr)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("Get table name");
            }

            return delegate(SQLiteCommand cmd)
            {
                List<String> tableNameList = new List<string>();
                cmd.CommandText = sqlStr;
                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // GetString throws on a NULL first column, and then no partial list is
                        // returned.
                        String tableName = reader.GetString(0);
                        tableNameList.Add(tableName);
                    }
                }
                return tableNameList;
            };
        }
        /// <summary>
        /// Drops the named table with its rows. Because of IF EXISTS a missing table is not an
        /// error, and the delegate answers true whenever the statement runs.
        /// </summary>
        public static Boolean DeleteTable(string tableName)
        {
            return SyncInfoDB.Instance.ExecuteSQLRequest(
                FileTransferManageDAO.DeleteTableOp(tableName), false);
        }

        private static SqlOperation<bool> DeleteTableOp(string tableName)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("Delete FileTransfer Information table");
            }

            return delegate(SQLiteCommand cmd)
            {
                cmd.CommandText = string.Format("DROP TABLE IF EXISTS {0}", tableName);
                int result = cmd.ExecuteNonQuery();
                return true;
            };


        }

        /// <summary>
        /// Loads every queued transfer from the current user's table, in SQLite's row order since
        /// there is no ORDER BY. Any exception gives an empty list.
        /// </summary>
        public static List<FileTransferObject> SearchAllFileObject()
        {

            try
            {
                return SyncInfoDB.Instance.ExecuteSQLRequest(
               FileTransferManageDAO.SearchAllFileObjectOp(), false);
            }

            catch (Exception ex)
            {
                return new List<FileTransferObject>();
            }

        }

        private static SqlOperation<List<FileTransferObject>> SearchAllFileObjectOp()
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("Search FileTransfer Information table");
            }

            return delegate(SQLiteCommand cmd)
            {
                cmd.CommandText = "select * from " + TABLE_FILETRANSFER_INFO;
                List<FileTransferObject> syncObjectList = new List<FileTransferObject>();
                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        FileTransferObject syncObject = new FileTransferObject();
                        // Columns are read by position in the create statement's order 0–21. The
                        // fileType column fills TransferType.
                        syncObject.Id = reader.GetString(0);
                        syncObject.TransferType = reader.GetInt16(1);
                        syncObject.Callback = reader.GetString(2);
                        syncObject.RequestType = reader.GetInt16(3);
                        syncObject.Url = reader.GetString(4);
                        syncObject.SavePath = reader.GetString(5);
                        syncObject.TotalSize = reader.GetInt64(6);
                        syncObject.Md5 = reader.GetString(7);
                        syncObject.OtherSiteId = reader.GetString(8);
                        syncObject.OwnerType = reader.GetString(9);
                        syncObject.OwnerId = reader.GetString(10);
                        syncObject.ParentId = reader.GetString(11);
                        syncObject.ShareId = reader.GetString(12);
                        syncObject.LocalPath = reader.GetString(13);
                        syncObject.ParentPath = reader.GetString(14);
                        // workSpace comes back as a short and is cast to WorkSpaceEnum. A number
                        // with no named member still casts without error.
                        syncObject.WorkSpace = (WorkSpaceEnum)reader.GetInt16(15);
                        syncObject.FileId = reader.GetString(16);
                        syncObject.OtherSiteURL = reader.GetString(17);
                        syncObject.OtherSiteManager = reader.GetString(18);
                        syncObject.OtherSitePassWd = reader.GetString(19);
                        // Only these last two columns tolerate NULL: TimeCount becomes "" and
                        // BreakPosFlag becomes false. A NULL in any earlier column makes its Get
                        // call throw.
                        syncObject.TimeCount = reader.IsDBNull(20) ? "" : reader.GetString(20);
                        syncObject.BreakPosFlag = reader.IsDBNull(21) ? false : reader.GetBoolean(21);
                        syncObjectList.Add(syncObject);
                    }
                }
                return syncObjectList;
            };
        }

        /// <summary>
        /// Returns the affected row count (1 on success), or -1 when an exception reaches the
        /// catch, for example a second insert with an existing id that violates the primary key.
        /// </summary>
        public static int InsertFileTransferObject(FileTransferObject file)
        {

            try
            {
                return SyncInfoDB.Instance.ExecuteSQLRequest(
               FileTransferManageDAO.InsertFileTransferObjectOp(file), false);
            }
            catch (Exception ex)
            {
                return -1;
            }

        }

        private static SqlOperation<int> InsertFileTransferObjectOp(FileTransferObject file)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("Inser File Transfer Information table");
            }

            return delegate(SQLiteCommand cmd)
            {
                cmd.CommandText = "insert into " + TABLE_FILETRANSFER_INFO + @" (id,fileType,callback,
                                                requestType,url,savePath,totalSize,md5,otherSiteId,ownerType,ownerId,
                                                parentId,shareId,localPath,parentPath,workSpace,fileId,otherSiteURL,otherSiteManager,oterSitePassWd,
                                                timeCount,breakPosFlag)values(@id,@fileType,@callback,@requestType,@url,
                                                @savePath,@totalSize,@md5,@otherSiteId,@ownerType,@ownerId,@parentId,@shareId,@localPath,
                                                @parentPath,@workSpace,@fileId,@otherSiteURL,@otherSiteManager,@oterSitePassWd,
                                                @timeCount,@breakPosFlag)";
                cmd.Parameters.AddWithValue("@id", file.Id);
                cmd.Parameters.AddWithValue("@fileType", file.TransferType);
                cmd.Parameters.AddWithValue("@callback", file.Callback);
                cmd.Parameters.AddWithValue("@requestType", file.RequestType);
                cmd.Parameters.AddWithValue("@url", file.Url);
                cmd.Parameters.AddWithValue("@savePath", file.SavePath);
                cmd.Parameters.AddWithValue("@totalSize", file.TotalSize);
                cmd.Parameters.AddWithValue("@md5", file.Md5);
                cmd.Parameters.AddWithValue("@otherSiteId", file.OtherSiteId);
                cmd.Parameters.AddWithValue("@ownerType", file.OwnerType);
                cmd.Parameters.AddWithValue("@ownerId", file.OwnerId);
                cmd.Parameters.AddWithValue("@parentId", file.ParentId);
                cmd.Parameters.AddWithValue("@shareId", file.ShareId);
                cmd.Parameters.AddWithValue("@localPath", file.LocalPath);
                cmd.Parameters.AddWithValue("@parentPath", file.ParentPath);
                // Cast to short to match the column type and the GetInt16 read-back in
                // SearchAllFileObjectOp.
                cmd.Parameters.AddWithValue("@workSpace", (short)file.WorkSpace);
                cmd.Parameters.AddWithValue("@fileId", file.FileId);
                cmd.Parameters.AddWithValue("@otherSiteURL", file.OtherSiteURL);
                cmd.Parameters.AddWithValue("@otherSiteManager", file.OtherSiteManager);
                cmd.Parameters.AddWithValue("@oterSitePassWd", file.OtherSitePassWd);


                // timeCount is always stored as "" here, whatever the object holds.
                // UpdateFileTransferObject is the method in this class that writes a real value.
                cmd.Parameters.AddWithValue("@timeCount", "");
                cmd.Parameters.AddWithValue("@breakPosFlag", file.BreakPosFlag);


                return cmd.ExecuteNonQuery();
            };
        }


        /// <summary>
        /// True only when exactly one row with that id was removed. An unknown id gives false, and
        /// so does an exception.
        /// </summary>
        public static Boolean DeleteFileTransferObject(string id)
        {
            try
            {
                return SyncInfoDB.Instance.ExecuteSQLRequest(
              FileTransferManageDAO.DeleteFileTransferObjectOp(id), false);
            }
            catch (Exception ex)
            {
                return false;
            }

        }

        private static SqlOperation<bool> DeleteFileTransferObjectOp(String id)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("Delete Sync Information table");
            }

            return delegate(SQLiteCommand cmd)
            {
                cmd.CommandText = "delete from " + TABLE_FILETRANSFER_INFO + " where id=@id";
                cmd.Parameters.AddWithValue("@id", id);
                int result = cmd.ExecuteNonQuery();
                return result == 1;
            };

        }


        //检查点续传信息
        public static Boolean UpdateFileTransferObject(String id, String md5, Boolean breakPosFlag, string timeCount)
        {
            // An exception also becomes false, so callers cannot tell a failure from an id that
            // matched no row.
            try
            {
                return SyncInfoDB.Instance.ExecuteSQLRequest(
              FileTransferManageDAO.UpdateFileTransferObjectOp(id, md5, breakPosFlag, timeCount), false);
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Changes only md5, timecount and breakPosFlag of one queued row. SQLite column names are
        /// case-insensitive, so timecount matches the timeCount column. The result is true only
        /// when exactly one row matched the id.
        /// </summary>
        private static SqlOperation<bool> UpdateFileTransferObjectOp(String id, String md5, Boolean breakPosFlag, string timeCount)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("Update Sync Information table");
            }

            return delegate(SQLiteCommand cmd)
            {
                cmd.CommandText = "update " + TABLE_FILETRANSFER_INFO + " set md5=@md5,timecount=@timeCount,breakPosFlag=@breakPosFlag where id=@id";
                cmd.Parameters.AddWithValue("@md5", md5);
                cmd.Parameters.AddWithValue("@timeCount", timeCount);
                cmd.Parameters.AddWithValue("@breakPosFlag", breakPosFlag);
                cmd.Parameters.AddWithValue("@id", id);
                int result = cmd.ExecuteNonQuery();
                return result == 1;
            };

        }

        /// <summary>
        /// Removes one history row by id. Returns true only when exactly one row went, and false
        /// for an unknown id or an exception.
        /// </summary>
        public static Boolean DeleteHisFileObject(string id)
        {
            try
            {
                return SyncInfoDB.Instance.ExecuteSQLRequest(
              FileTransferManageDAO.DeleteHisFileObjectOp(id), false);
            }
            catch (Exception ex)
            {
                return false;
            }

        }

        private static SqlOperation<bool> DeleteHisFileObjectOp(String id)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("Delete Sync Information table");
            }

            return delegate(SQLiteCommand cmd)
            {
                cmd.CommandText = "delete from " + TABLE_FILETRANSFERHIS_INFO + " where id=@id";
                cmd.Parameters.AddWithValue("@id", id);
                int result = cmd.ExecuteNonQuery();
                return result == 1;
            };
        }

        /// <summary>
        /// Adds one finished transfer to the current user's history table. Returns 1 on success, or
        /// -1 on an exception such as a duplicate id.
        /// </summary>
        public static int InsertHisFileObject(CompleteTask completeTask)
        {

            try
            {
                return SyncInfoDB.Instance.ExecuteSQLRequest(
               FileTransferManageDAO.InsertHisFileObjectOp(completeTask), false);
            }
            catch (Exception ex)
            {
                return -1;
            }
        }


        private static SqlOperation<int> InsertHisFileObjectOp(CompleteTask completeTask)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("Delete Sync Information table");
            }

            return delegate(SQLiteCommand cmd)
            {
                cmd.CommandText = "insert into " + TABLE_FILETRANSFERHIS_INFO + " (id,fileName,fileSize,transferTime,fileType,transferInfo)" +
                    "values(@id,@fileName,@fileSize,@transferTime,@fileType,@transferInfo)";
                cmd.Parameters.AddWithValue("@id", completeTask.Id);
                cmd.Parameters.AddWithValue("@fileName", completeTask.FileName);
                cmd.Parameters.AddWithValue("@fileSize", completeTask.FileSize);
                cmd.Parameters.AddWithValue("@transferTime", completeTask.TransferTime);
                cmd.Parameters.AddWithValue("@fileType", completeTask.TransferType);
                cmd.Parameters.AddWithValue("@transferInfo", completeTask.TransferInfo);
                return cmd.ExecuteNonQuery();
            };
        }


        /// <summary>
        /// Inserts the whole list in one statement, which SQLite applies atomically. Either every
        /// row is added, or, if any fails (one duplicate id, say), none is. Returns the row count,
        /// or -1 on an exception.
        /// </summary>
        public static int InsertHisFileObject(List<CompleteTask> completeTaskList)
        {

            try
            {
                return SyncInfoDB.Instance.ExecuteSQLRequest(
               FileTransferManageDAO.InsertHisFileObjectOp(completeTaskList), false);
            }
            catch (Exception ex)
            {
                return -1;
            }
        }


        private static SqlOperation<int> InsertHisFileObjectOp(List<CompleteTask> completeTaskList)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("Delete Sync Information table");
            }

            return delegate(SQLiteCommand cmd)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("insert into " + TABLE_FILETRANSFERHIS_INFO + " (id,fileName,fileSize,transferTime,fileType,transferInfo)" +
                    "values");
                int i = 0;
                foreach (CompleteTask completeTask in completeTaskList)
                {
                    // Each task gets its own numbered parameter names. For two tasks the SQL reads
                    // "...values(@id0,…,@transferInfo0),(@id1,…,@transferInfo1)".
                    sb.AppendFormat("(@id{0},@fileName{0},@fileSize{0},@transferTime{0},@fileType{0},@transferInfo{0})", i);
                    cmd.Parameters.AddWithValue("@id" + i, completeTask.Id);
                    cmd.Parameters.AddWithValue("@fileName" + i, completeTask.FileName);
                    cmd.Parameters.AddWithValue("@fileSize" + i, completeTask.FileSize);
                    cmd.Parameters.AddWithValue("@transferTime" + i, completeTask.TransferTime);
                    cmd.Parameters.AddWithValue("@fileType" + i, completeTask.TransferType);
                    cmd.Parameters.AddWithValue("@transferInfo" + i, completeTask.TransferInfo);
                    i++;
                    // Puts a comma only between tuples: after the last task i equals Count, so
                    // nothing is appended.
                    if (i < completeTaskList.Count)
                    {
                        sb.Append(",");
                    }
                }

                // An empty list leaves the text ending in "values", which SQLite rejects. The
                // statement then fails, and the result is -1 once the error reaches the wrapper's
                // catch.
                cmd.CommandText = sb.ToString();

                return cmd.ExecuteNonQuery();
            };
        }

        /// <summary>
        /// Loads the current user's history, newest first by transferTime. Any exception gives an
        /// empty list.
        /// </summary>
        public static List<CompleteTask> SearchAllCompleteTask()
        {

            try
            {
                return SyncInfoDB.Instance.ExecuteSQLRequest(
               FileTransferManageDAO.SearchAllCompleteTaskOp(), false);
            }
            catch (Exception ex)
            {
                return new List<CompleteTask>();
            }
        }

        private static SqlOperation<List<CompleteTask>> SearchAllCompleteTaskOp()
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("Search FileTransfer Information table");
            }

            return delegate(SQLiteCommand cmd)
            {
                // transferTime is text, so the rows are ordered by string comparison. That is
                // chronological only when the stored format sorts that way, as zero-padded
                // year-first stamps do.
                cmd.CommandText = "select * from " + TABLE_FILETRANSFERHIS_INFO + " order by transferTime desc";
                List<CompleteTask> syncObjectList = new List<CompleteTask>();
                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        CompleteTask syncObject = new CompleteTask();
                        // Ordinals 0–5 follow the history create statement. Unlike the queue read,
                        // no column here tolerates NULL.
                        syncObject.Id = reader.GetString(0);
                        syncObject.FileName = reader.GetString(1);
                        syncObject.FileSize = reader.GetInt64(2);
                        syncObject.TransferTime = reader.GetString(3);
                        syncObject.TransferType = reader.GetInt16(4);
                        syncObject.TransferInfo = reader.GetString(5);
                        syncObjectList.Add(syncObject);
                    }
                }
                return syncObjectList;
            };
        }


        /// <summary>
        /// Empties the named table but keeps it, and returns the number of rows deleted. There is
        /// no catch here, so errors such as a missing table are left to ExecuteSQLRequest and the
        /// caller.
        /// </summary>
        public static int DeleteAllData(string talbeName)
        {
            return SyncInfoDB.Instance.ExecuteSQLRequest(
            FileTransferManageDAO.DeleteAllDataOp(talbeName), false);
        }

        private static SqlOperation<int> DeleteAllDataOp(string talbeName)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("Delete Sync DeleteAllDataOp");
            }

            return delegate(SQLiteCommand cmd)
            {
                cmd.CommandText = "delete from " + talbeName;
                return cmd.ExecuteNonQuery();
            };
        }

    }


}
