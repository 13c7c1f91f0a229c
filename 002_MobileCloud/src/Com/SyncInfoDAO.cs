/*
 * Keeps a local SQLite record of synced files and answers lookups on it. Each public method builds
 * a SqlOperation whose lambda sets a command's SQL text and parameters. It hands that operation to
 * the shared SyncInfoDB.Instance, and the lambda's return value becomes the method's result. Two
 * table shapes exist: the fixed SyncfileInfo table of per-user sync settings, and file-record
 * tables whose names the caller supplies, each with nine columns read by position into FileObject.
 * A file-record table must be created with CreateTable(tableName) before rows are inserted or
 * searched. Values are bound as parameters, but the table name is pasted into the SQL text, so it
 * must be a valid SQLite identifier.
 */
using System;

using System.Collections.Generic;
using System.Text;

using log4net;
using static GalroFen.DAO.SQLOperator;
using System.Data.SQLite;
namespace MobileCloud.Com
{
    /// <summary>
    /// Every member is static and there is no instance state, so every call goes through the same
    /// SyncInfoDB.Instance.
    /// </summary>
    public class SyncInfoDAO
    {
       
        /// <summary>
        /// createTableOp compares against this exact name to pick the sync-settings schema; any
        /// other table name gets the file-record schema.
        /// </summary>
        public const string TABLE_SYNCFILE_INFO = "SyncfileInfo";

        //存储用户同步记忆，需要区分同步类型,锁定加密删除使用
        private const string CREATE_SYNC_FILE_INFO = "create table if not exists SyncfileInfo(id VARCHAR(64) primary key,userId VARCHAR(64),syncType short,cloudFoldPath text,localFoldPath text,cloudFoldId VARCHAR(64),isLock short,lockPassword VARCHAR(64),lockLocalPath text, localCreationTime text, localWriteTime text)";

        /// <summary>
        /// Shared by all operations; each builder writes its debug line only when debug logging is
        /// on.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof (SyncInfoDAO));
      
        /// <summary>
        /// Creates the fixed sync-settings table and ignores the result, unlike the public
        /// overload, which returns it.
        /// </summary>
        internal static void CreateTable()
        {
            SyncInfoDB.Instance.ExecuteSQLRequest(createTableOp(TABLE_SYNCFILE_INFO), false);
        }
        /// <summary>
        /// The SQL is chosen inside the lambda, so the schema decision happens when the database
        /// runs the operation, not when it is built.
        /// </summary>
        private static SqlOperation<bool> createTableOp(string tableName)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("Create Sync Information table: SyncfileInfo");
            }
            return new SqlOperation<bool>(cmd =>
                                              {
                                                  // String.Equals here is ordinal and case-sensitive,
                                                  // so "syncfileinfo" would get the file-record
                                                  // schema, not the sync-settings one.
                                                  if (tableName.Equals(TABLE_SYNCFILE_INFO))
                                                  {
                                                      cmd.CommandText = CREATE_SYNC_FILE_INFO;

                                                  }
                                                  else
                                                  {
                                                      // The column order fixes the ordinals used by every
                                                      // reader below: 0 id, 1 parentId, 2 fileType, 3
                                                      // fileName, 4 fileSize, 5 hash, 6 localPath, 7
                                                      // localCreationTime, 8 localWriteTime. Columns left
                                                      // out of an insert get '' or, for fileType and
                                                      // fileSize, 1 and 0.
                                                      cmd.CommandText =
                                                          "create table if not exists " + tableName +
                                                          "(id VARCHAR(64) primary key,parentId VARCHAR(64) default '',fileType short default 1,fileName text default '',fileSize long default 0,hash VARCHAR(64) default '',localPath text default '', localCreationTime text default '', localWriteTime text default '')";
                                                  }
                                                  // "if not exists" makes a repeat call leave an
                                                  // existing table and its rows as they are, even if
                                                  // that table has a different schema.
                                                  cmd.ExecuteNonQuery();
                                                  // True is returned whenever the statement runs
                                                  // without throwing; the count from ExecuteNonQuery
                                                  // is not checked.
                                                  return true;
                                              }

                );
        }

        /// <summary>
        /// Public form of table creation, returning the operation's result so callers can test it.
        /// </summary>
        public static bool CreateTable(string tableName)
        {
            return SyncInfoDB.Instance.ExecuteSQLRequest(createTableOp(tableName), false);
        }

        /// <summary>
        /// Drops the whole table, schema included, unlike DeleteAllData, which keeps an empty
        /// table.
        /// </summary>
        public static bool DeleteTable(string tableName)
        {
            return SyncInfoDB.Instance.ExecuteSQLRequest(DeleteTableOp(tableName), false);
        }
        private static SqlOperation<bool> DeleteTableOp(string tableName)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("Delete Sync Information table");
            }
            return new SqlOperation<bool>(cmd =>
            {
                // IF EXISTS makes dropping a missing table succeed. The name is formatted into the
                // text because SQL parameters can carry values but not identifiers.
                cmd.CommandText = string.Format("DROP TABLE IF EXISTS {0}", tableName);
                cmd.ExecuteNonQuery();

                return true;
            }

                );
        }
        /// <summary>
        /// Looks up one file record by id and returns null when there is none.
        /// </summary>
        public static FileObject SearchFileObject(string tableName,string fileId)
        {
           return  SyncInfoDB.Instance.ExecuteSQLRequest(SearchFileObjectOp(tableName,fileId), false);
        }
        private static SqlOperation<FileObject> SearchFileObjectOp(string talbeName,string fileId)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("Search Sync Information table");
            }
            return new SqlOperation<FileObject>(cmd =>
            {
                cmd.CommandText = "select * from " + talbeName + " where id=@fileId";
                cmd.Parameters.AddWithValue("@fileId", fileId);
                using (SQLiteDataReader dr = cmd.ExecuteReader())
                {
                    // The return inside the loop makes this "first row or nothing"; because id is
                    // the primary key, at most one row can match.
                    while (dr.Read())
                    {
                        // Columns 6 to 8 go through Convert.ToString, which turns a database NULL
                        // into an empty string. Column 4 goes through Convert.ToInt64, so any
                        // integer type the reader hands back is widened to long.
                        return new FileObject() { Id = dr.GetString(0), ParentId = dr.GetString(1), FileType = dr.GetInt16(2), FileName = dr.GetString(3), FileSize = Convert.ToInt64(dr.GetValue(4)), Hash = dr.GetString(5), LocalPath= Convert.ToString(dr.GetValue(6)),  LocalCreationTime= Convert.ToString(dr.GetValue(7)),  LocalLastWriteTime = Convert.ToString(dr.GetValue(8)) };
                    }
                }
                // Reached only when the reader yields no row.
                return null;
            }

                );
       }

        /// <summary>
        /// localPath has no unique constraint, so with several matches this returns whichever row
        /// SQLite yields first; with none it returns null.
        /// </summary>
        public static FileObject SearchFileObjectByPath(string tableName, string localPath)
        {
            return SyncInfoDB.Instance.ExecuteSQLRequest(SearchFileObjectByPathOp(tableName, localPath), false);
        }
        private static SqlOperation<FileObject> SearchFileObjectByPathOp(string talbeName, string localPath)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("Search Sync Information table");
            }
            return new SqlOperation<FileObject>(cmd =>
            {
                cmd.CommandText = "select * from " + talbeName + " where localPath=@localPath";
                cmd.Parameters.AddWithValue("@localPath", localPath);
                using (SQLiteDataReader dr = cmd.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        return new FileObject() { Id = dr.GetString(0), ParentId = dr.GetString(1), FileType = dr.GetInt16(2), FileName = dr.GetString(3), FileSize = Convert.ToInt64(dr.GetValue(4)), Hash = dr.GetString(5), LocalPath = Convert.ToString(dr.GetValue(6)),  LocalCreationTime = Convert.ToString(dr.GetValue(7)),  LocalLastWriteTime = Convert.ToString(dr.GetValue(8)) };
                    }
                }
                return null;
            }

                );
        }
        /// <summary>
        /// Lists the records whose parentId matches, i.e. the entries directly under one folder.
        /// </summary>
        public static List<FileObject> SearchFileObjectByParentId(string tableName, string parentId)
        {
            return SyncInfoDB.Instance.ExecuteSQLRequest< List<FileObject>>(SearchFileObjectByParentIdOp(tableName, parentId), false);
        }
        private static SqlOperation<List<FileObject>> SearchFileObjectByParentIdOp(string talbeName, string parentId)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("Search Sync Information table");
            }
            return new SqlOperation<List<FileObject>>(cmd =>
            {
                // The list is made inside the lambda, so each run starts empty, and a folder with
                // no entries gives an empty list rather than null.
                List<FileObject> files = new List<FileObject>();
                cmd.CommandText = "select * from " + talbeName + " where parentId=@parentId";
                cmd.Parameters.AddWithValue("@parentId", parentId);
                using (SQLiteDataReader dr = cmd.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        FileObject file = new FileObject();
                        file.Id = dr.GetString(0);
                        file.ParentId = dr.GetString(1);
                        file.FileType = dr.GetInt16(2);
                        file.FileName = dr.GetString(3);
                        file.FileSize = Convert.ToInt64(dr.GetValue(4));
                        file.Hash = dr.GetString(5);
                        file.LocalPath = Convert.ToString(dr.GetValue(6));
                        file.LocalCreationTime = Convert.ToString(dr.GetValue(7));
                        file.LocalLastWriteTime = Convert.ToString(dr.GetValue(8));
                        files.Add(file);
                    }
                }
                return files;
            }

                );
        }
        /// <summary>
        /// Finds a record in a given folder with a given hash. Callers can use it to spot content
        /// already recorded there, and it returns the first match or null.
        /// </summary>
        public static FileObject SearchFileObject(string tableName,string parentId,string md5)
        {
           return  SyncInfoDB.Instance.ExecuteSQLRequest(SearchFileObjectOp(tableName,parentId,md5), false);
        }
        private static SqlOperation<FileObject> SearchFileObjectOp(string talbeName,string parentId,string md5)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("Search Sync Information table");
            }
            return new SqlOperation<FileObject>(cmd =>
            {
                cmd.CommandText = "select * from " + talbeName + " where parentId=@parentId and hash=@hash";
                cmd.Parameters.AddWithValue("@parentId", parentId);
                cmd.Parameters.AddWithValue("@hash", md5);
                using (SQLiteDataReader dr = cmd.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        return new FileObject() { Id = dr.GetString(0), ParentId = dr.GetString(1), FileType = dr.GetInt16(2), FileName = dr.GetString(3), FileSize = Convert.ToInt64(dr.GetValue(4)), Hash = dr.GetString(5), LocalPath = Convert.ToString(dr.GetValue(6)), LocalCreationTime = Convert.ToString(dr.GetValue(7)),  LocalLastWriteTime =  Convert.ToString(dr.GetValue(8)) };
                    }
                }
                return null;
            }

                );
        }

        /// <summary>
        /// True only when exactly one row was removed. Since id is the primary key, false means no
        /// row had that id.
        /// </summary>
        public static bool DeleteFileObject(string tableName, string fileId)
        {
           return SyncInfoDB.Instance.ExecuteSQLRequest(DeleteFileObjectOp(tableName,fileId), false);

        }

        /// <summary>
        /// Unlike the id form, this returns true for one or more removed rows, because several rows
        /// may share a local path.
        /// </summary>
        public static bool DeleteFileObjectByPath(string tableName, string filePath)
        {
            return SyncInfoDB.Instance.ExecuteSQLRequest(DeleteFileObjectOpByPath(tableName, filePath), false);

        }

        private static SqlOperation<bool> DeleteFileObjectOp(string tableName,string fileId)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("Delete Sync Information table");
            }
            return new SqlOperation<bool>(cmd =>
            {
                cmd.CommandText = "delete from " + tableName + " where id=@fileId";
                cmd.Parameters.AddWithValue("@fileId", fileId);

                return cmd.ExecuteNonQuery() == 1;
            }

                );
        }

        private static SqlOperation<bool> DeleteFileObjectOpByPath(string tableName, string filePath)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("Delete Sync Information table");
            }
            return new SqlOperation<bool>(cmd =>
            {
                cmd.CommandText = "delete from " + tableName + " where localPath=@filePath";
                cmd.Parameters.AddWithValue("@filePath", filePath);

                // Any positive count is treated as success. For example, two rows with the same
                // path give 2, so the result is true.
                return cmd.ExecuteNonQuery() > 0;
            }

                );
        }
        /// <summary>
        /// Counts the direct children of a folder; 0 when none.
        /// </summary>
        public static int ParentChildrenCount(string tableName,string parentId)
        {
            return SyncInfoDB.Instance.ExecuteSQLRequest(ParentChildrenCountOp(tableName, parentId), false);
        }
        private static SqlOperation<int> ParentChildrenCountOp(string tableName, string parentId)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("Delete Sync Information table");
            }
            return new SqlOperation<int>(cmd =>
            {
                
                cmd.CommandText = "select count(*) from " + tableName + " where parentId=@parentId";
                cmd.Parameters.AddWithValue("@parentId", parentId);
                using (SQLiteDataReader dr = cmd.ExecuteReader())
                {
                    // count(*) always yields exactly one row, even for an unknown parentId, so the
                    // single Read needs no check.
                    dr.Read();
                    int number=Convert.ToInt32(dr.GetValue(0));
                    return number;
                }
            }

                );
        }

        /// <summary>
        /// Acts as insert-or-replace keyed on file.Id; returns the rows inserted by the second
        /// statement.
        /// </summary>
        public static int InsertFileObject(string talbeName, FileObject file)
        {
            return SyncInfoDB.Instance.ExecuteSQLRequest(InsertFileObjectOp(talbeName,file), false);
        }
        private static SqlOperation<int> InsertFileObjectOp(string talbeName, FileObject file)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("Delete Sync Information table");
            }
            return new SqlOperation<int>(cmd =>
            {
                // Removing any existing row with the same id first keeps the primary-key insert
                // from failing. For example, re-saving id "x" replaces the old "x" row instead of
                // raising a constraint error.
                cmd.CommandText = "delete from " + talbeName + " where id=@id";
                cmd.Parameters.AddWithValue("@id",file.Id);
                cmd.ExecuteNonQuery();
                // The same command object is reused, so the text is swapped after the delete has
                // already run; the two statements must stay in this order.
                cmd.CommandText = "insert into " + talbeName + " (id,parentId,fileType,fileName,fileSize,hash,localPath, localCreationTime, localWriteTime)values(@id,@parentId,@fileType,@fileName,@fileSize,@hash,@localPath, @localCreationTime, @localWriteTime)";
                cmd.Parameters.AddWithValue("@id", file.Id);
                cmd.Parameters.AddWithValue("@parentId", file.ParentId);
                cmd.Parameters.AddWithValue("@fileType", file.FileType);
                cmd.Parameters.AddWithValue("@fileName", file.FileName);
                cmd.Parameters.AddWithValue("@fileSize", file.FileSize);
                cmd.Parameters.AddWithValue("@hash", file.Hash);
                cmd.Parameters.AddWithValue("@localPath", file.LocalPath);
                cmd.Parameters.AddWithValue("@localCreationTime", file.LocalCreationTime);
                cmd.Parameters.AddWithValue("@localWriteTime", file.LocalLastWriteTime);
                return cmd.ExecuteNonQuery();
            }

                );
        }

        /// <summary>
        /// Rewrites every column except id for the row whose id matches; returns the rows changed,
        /// 0 when no such row exists, and never inserts.
        /// </summary>
        public static int UpdateFileObject(string talbeName, FileObject file)
        {
            return SyncInfoDB.Instance.ExecuteSQLRequest(UpdateFileObjectOp(talbeName, file), false);
        }
        private static SqlOperation<int> UpdateFileObjectOp(string talbeName, FileObject file)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("Delete Sync Information table");
            }
            return new SqlOperation<int>(cmd =>
            {
                cmd.CommandText = "update " + talbeName + " set parentId=@parentId,fileType=@fileType,fileName=@fileName,fileSize=@fileSize,hash=@hash,localPath=@localPath, localCreationTime=@localCreationTime, localWriteTime=@localWriteTime where id=@id";
                cmd.Parameters.AddWithValue("@parentId", file.ParentId);
                cmd.Parameters.AddWithValue("@fileType", file.FileType);
                cmd.Parameters.AddWithValue("@fileName", file.FileName);
                cmd.Parameters.AddWithValue("@fileSize", file.FileSize);
                cmd.Parameters.AddWithValue("@hash", file.Hash);
                cmd.Parameters.AddWithValue("@localPath", file.LocalPath);
                cmd.Parameters.AddWithValue("@localCreationTime", file.LocalCreationTime);
                cmd.Parameters.AddWithValue("@localWriteTime", file.LocalLastWriteTime);
                // id is only matched in the WHERE clause, so a record cannot be renamed to another
                // id through this method.
                cmd.Parameters.AddWithValue("@id", file.Id);
                return cmd.ExecuteNonQuery();
            }

                );
        }

        /// <summary>
        /// Sets the flag column of one row and returns how many rows changed.
        /// </summary>
        public static int UpdateFlag(string talbeName, string id, int flag)
        {
            return SyncInfoDB.Instance.ExecuteSQLRequest(UpdateFlagOp(talbeName, id, flag), false);
        }
        private static SqlOperation<int> UpdateFlagOp(string talbeName, string id, int flag)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("Delete Sync Information table");
            }
            return new SqlOperation<int>(cmd =>
            {
                cmd.CommandText = "update " + talbeName + " set flag=@flag where id=@id";
                cmd.Parameters.AddWithValue("@flag", flag);
                cmd.Parameters.AddWithValue("@id", id);
                return cmd.ExecuteNonQuery();
            }

                );
        }

        /// <summary>
        /// Deletes every row whose id is in the list. Returns the number removed, or -1 when the
        /// list is empty.
        /// </summary>
        public static int DeleteUnvalidData(string talbeName, List<string> deleteIds)
        {
            return SyncInfoDB.Instance.ExecuteSQLRequest(DeleteUnvalidDataOp(talbeName, deleteIds), false);
        }
        private static SqlOperation<int> DeleteUnvalidDataOp(string talbeName, List<string> deleteIds)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("Delete Sync Information table");
            }
            return new SqlOperation<int>(cmd =>
            {
                // -1 lets callers tell "nothing was asked" apart from 0, "nothing matched", and no
                // statement is run.
                if (deleteIds.Count<1)
                {
                    return -1;
                }
                // Builds one placeholder per id so every value is bound, not pasted. For example,
                // ["a","b","c"] gives "(@deleteId0,@deleteId1,@deleteId2)" with a, b and c bound
                // to those names.
                string ids = "(";
                for (int i=0; i<deleteIds.Count;i++)
                {
                    string paramName = "@deleteId" + i;
                    cmd.Parameters.AddWithValue(paramName, deleteIds[i]);
                    // The last placeholder closes the parenthesis instead of adding a comma, which
                    // keeps the list well-formed for any count of one or more.
                    if (i==deleteIds.Count-1)
                    {
                        ids += paramName + ")";
                    }else
                    {
                        ids += paramName + ",";
                    }
                }
                
                cmd.CommandText = "delete from " + talbeName + " where id in "+ids;
                cmd.Parameters.AddWithValue("@deleteIds", "");
                return cmd.ExecuteNonQuery();
            }

                );
        }

        /// <summary>
        /// Returns the id of every row in the table, in whatever order SQLite yields them.
        /// </summary>
        public static List<string> SearchFileObjectId(string talbeName)
        {
            return SyncInfoDB.Instance.ExecuteSQLRequest(SearchFileObjectIdOp(talbeName), false);
        }
        private static SqlOperation<List<string>> SearchFileObjectIdOp(string talbeName)
        {
            List<string> fileIds = new List<string>();
            if (log.IsDebugEnabled)
            {
                log.Debug("Delete Sync Information table");
            }
            return new SqlOperation<List<string>>(cmd =>
            {
                cmd.CommandText = "select id from " + talbeName;
                cmd.Parameters.AddWithValue("@id", "");
                using (SQLiteDataReader dr = cmd.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        fileIds.Add(dr.GetString(0));
                    }
                }
                return fileIds;
            }

                );
        }

        /// <summary>
        /// Removes all rows but keeps the table and its schema; returns the number of rows removed.
        /// </summary>
        public static int DeleteAllData(string talbeName)
        {
            return SyncInfoDB.Instance.ExecuteSQLRequest(DeleteAllDataOp(talbeName), false);
        }

        private static SqlOperation<int> DeleteAllDataOp(string talbeName)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("Delete Sync DeleteAllDataOp");
            }
            return new SqlOperation<int>(cmd =>
            {
                cmd.CommandText = "delete from " + talbeName;
                return cmd.ExecuteNonQuery();
            }

                );
        }
    }
}
