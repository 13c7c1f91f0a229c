/*
 * Stores received-file records (id, user id, local path, local creation time) in SQLite tables
 * that share one schema. Each public method builds a SqlOperation delegate from a private factory
 * and hands it to SyncInfoDB.Instance.ExecuteSQLRequest, which runs it against a command;
 * TableSearch instead goes through ReceiveInfoDB.Instance. The default table ReceivefileInfo is
 * created from a fixed statement, while other names are quoted by QuoteName and created with
 * empty-string column defaults. Table names are spliced into the SQL text, but row values always
 * travel as bound parameters.
 */
using System;
using System.Data.SQLite;
using log4net;
using GalroFen.DAO;

namespace MobileCloud.Com
{
    internal class ReceiveInfoDAO
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(ReceiveInfoDAO));

        /// <summary>
        /// Name of the default table; createTableOp compares against it to pick the fixed create
        /// statement.
        /// </summary>
        public const string TABLE_RECEIVE_INFO = "ReceivefileInfo";

        /// <summary>
        /// Schema for the default table; unlike the generic statement, it declares no column
        /// defaults.
        /// </summary>
        private static readonly string CREATE_RECEIVE_FILE_INFO = @"create table if not exists ReceivefileInfo(id VARCHAR(64) primary key,userId VARCHAR(64),localFilePath text, localCreationTime text)";

        /// <summary>
        /// Makes a SQLite quoted identifier by wrapping the name in double quotes and doubling
        /// inner quotes, so a"b becomes "a""b"; null is treated as empty text.
        /// </summary>
        private static string QuoteName(string name)
        {
            return "\"" + (name ?? "").Replace("\"", "\"\"") + "\"";
        }
        
        /// <summary>
        /// 创建同步信息表
        /// </summary>
        internal static void CreateTable()
        {
            // The request's result is discarded here; the overload taking a table name returns it.
            SyncInfoDB.Instance.ExecuteSQLRequest<bool>(createTableOp(TABLE_RECEIVE_INFO), false);
        }

        /// <summary>
        /// 创建同步信息表Op
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        private static SQLOperator.SqlOperation<bool> createTableOp(string tableName)
        {
            // Logging happens when the operation is built, not when the delegate later runs.
            if (log.IsDebugEnabled)
            {
                log.Debug("Create Sync Information table: ReceivefileInfo");
            }
            return delegate(SQLiteCommand cmd)
            {
                // Equals is an ordinal comparison, so any other name, including the same name in
                // different case, takes the generic branch.
                if(tableName.Equals(TABLE_RECEIVE_INFO))
                {
                  cmd.CommandText = CREATE_RECEIVE_FILE_INFO;

                }
                else
                {
                  cmd.CommandText = "create table if not exists " + QuoteName(tableName)+@"(id VARCHAR(64) primary key,userId VARCHAR(64),localFilePath text default '', localCreationTime text default '')";
                }
                // The statement runs once; "if not exists" makes it a no-op when the table is
                // already there. Finishing without an exception counts as success.
                cmd.ExecuteNonQuery();
                return true;
            };
        }

        /// <summary>
        /// Creates the named table, or the default one for its name, returning true once the
        /// statement has run.
        /// </summary>
        public static bool CreateTable(string tableName)
        {
            return SyncInfoDB.Instance.ExecuteSQLRequest<bool>(createTableOp(tableName), false);
        }

        public static bool DeleteTable(string tableName)
        {
            return SyncInfoDB.Instance.ExecuteSQLRequest<bool>(DeleteTableOp(tableName), false);
        }
        /// <summary>
        /// 删除同步信息表Op
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        private static SQLOperator.SqlOperation<bool> DeleteTableOp(string tableName)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("Delete Receive Information table");
            }
            return delegate(SQLiteCommand cmd)
            {
                // DROP IF EXISTS does not fail when the table is missing; finishing without an
                // exception counts as success.
                cmd.CommandText = string.Format("DROP TABLE IF EXISTS {0}", QuoteName(tableName));
                cmd.ExecuteNonQuery();
                return true;
            };
        }

        public static int TableSearch(string tableName)
        {
            // Runs through ReceiveInfoDB's connection, unlike the other methods here, which use
            // SyncInfoDB.
            return ReceiveInfoDB.Instance.ExecuteSQLRequest<int>(TableExiste(tableName), false);
        }

        public static SQLOperator.SqlOperation<int> TableExiste(string tableName)
        {
            // Captured by the closure, so it lives as long as the returned delegate.
            int count = 0;
            return delegate(SQLiteCommand cmd)
            {
                // sqlite_master holds one row per table, so the count is 1 when the table exists
                // and 0 otherwise; the name is bound as a parameter, not quoted.
                cmd.CommandText = "select count(*) from sqlite_master where type='table'and name=@tableName";
                cmd.Parameters.AddWithValue("@tableName", tableName);
                using (SQLiteDataReader sdr = cmd.ExecuteReader())
                {
                    while (sdr.Read())
                    {
                        count = sdr.GetInt32(0);
                        // Returns inside the first row, since a count query yields a single row.
                        return count;
                    }
                }
                return 0;
            };
        }

        public static ReceiveObject SearchFileObject(string tableName, string fileId)
        {
            return SyncInfoDB.Instance.ExecuteSQLRequest<ReceiveObject>(SearchFileObjectOp(tableName, fileId), false);
        }
        /// <summary>
        /// 查询一条同步对象Op
        /// </summary>
        /// <param name="fileId"></param>
        /// <returns></returns>
        private static SQLOperator.SqlOperation<ReceiveObject> SearchFileObjectOp(string talbeName, string fileId)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("Search Receive Information table");
            }
            return delegate(SQLiteCommand cmd)
            {
                // select * is read by position below, so the columns must stay in the order id,
                // userId, localFilePath, localCreationTime.
                cmd.CommandText = "select * from " + QuoteName(talbeName) + " where id=@fileId";
                cmd.Parameters.AddWithValue("@fileId", fileId);
                using (SQLiteDataReader sdr = cmd.ExecuteReader())
                {
                    while (sdr.Read())
                    {
                        // id is the primary key, so at most one row matches and the first is
                        // returned; Convert.ToString turns a DBNull time into an empty string,
                        // while the other columns use GetString.
                        return new ReceiveObject
                        {
                            ID = sdr.GetString(0),
                            UserId = sdr.GetString(1),
                            LocalPath = sdr.GetString(2),
                            LocalTime = Convert.ToString(sdr.GetValue(3))
                        };
                    }
                }
                // An unknown id yields null rather than an empty object.
                return null;
            };
        }

        public static bool DeleteFileObject(string tableName, string fileId)
        {
            return SyncInfoDB.Instance.ExecuteSQLRequest<bool>(DeleteFileObjectOp(tableName, fileId), false);
        }

        /// <summary>
        /// 删除一条同步对象Op
        /// </summary>
        /// <param name="fileId"></param>
        /// <returns></returns>
        private static SQLOperator.SqlOperation<bool> DeleteFileObjectOp(string tableName, string fileId)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("Delete Receive Information table");
            }
            return delegate(SQLiteCommand cmd)
            {
                cmd.CommandText = "delete from " + QuoteName(tableName) + " where id=@fileId";
                cmd.Parameters.AddWithValue("@fileId", fileId);
                // True only if exactly one row was removed; an unknown id gives false.
                return cmd.ExecuteNonQuery() == 1;
            };
        }

        public static int InsertFileObject(string talbeName, ReceiveObject file)
        {
            return SyncInfoDB.Instance.ExecuteSQLRequest<int>(InsertFileObjectOp(talbeName, file), false);
        }
        /// <summary>
        /// 插入一条同步对象Op
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        private static SQLOperator.SqlOperation<int> InsertFileObjectOp(string talbeName, ReceiveObject file)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("Delete Receive Information table");
            }
            return delegate(SQLiteCommand cmd)
            {
                // Deleting any row with the same id first makes the insert act as a replace and
                // avoids a primary-key conflict.
                cmd.CommandText = "delete from " + QuoteName(talbeName) + " where id=@id";
                cmd.Parameters.AddWithValue("@id", file.ID);
                cmd.ExecuteNonQuery();

                cmd.CommandText = "insert into " + QuoteName(talbeName) + " (id,userId,localFilePath,localCreationTime)values(@id,@userId,@localPath, @localCreationTime)";
                cmd.Parameters.AddWithValue("@id", file.ID);
                cmd.Parameters.AddWithValue("@userId", file.UserId);
                cmd.Parameters.AddWithValue("@localPath", file.LocalPath);
                cmd.Parameters.AddWithValue("@localCreationTime", file.LocalTime);
                // Returns the inserted row count, 1 on success.
                return cmd.ExecuteNonQuery();
            };
        }
    }

}
