/*
 * Static SQLite access for the transfer feature. It covers the per-user table of pending tasks,
 * the shared history table FileTransferHisInfo and the version table T_Version. SQL text is built
 * by string formatting: string values are quoted and escaped with EscapeSqlValue, while numbers
 * and table or column names go in as given. CreateTable must run first, because it sets
 * DATABASE_TABLE, which the insert, delete, update and search methods for pending tasks use.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SQLite;

namespace MobileCloud.SQLiteDAO
{
    public class FileTransferManageDAO
    {
        /// <summary>
        /// One database file under the local download path. GetTableName and both Search methods
        /// pass it to FillDataTableImmediately.
        /// </summary>
        public static readonly string DATABASE_PATH = System.String.Format("{0}\\mobileCloud.db", GalroFen.Util.GetLocalDownLoadPath());

        /// <summary>
        /// Mutable: CreateTable appends the user id to it. The history and version tables keep
        /// fixed names and are shared by all accounts.
        /// </summary>
        public static string DATABASE_TABLE = "FileTransferInfo";
        public static readonly string TABLE_FILETRANSFER_INFO = "FileTransferInfo";
        public static readonly string TABLE_FILETRANSFERHIS_INFO = "FileTransferHisInfo";
        public static readonly string TABLE_VERSION_INFO = "T_Version";

        /// <summary>
        /// 转义SQL字符串值中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeSqlValue(string value)
        {
            // Doubles each single quote so the value stays one SQL literal inside quotes. For
            // example, a'b.txt becomes a''b.txt. Null stays null, and String.Format then renders
            // it as an empty literal.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 为数据库表添加字段
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="newFieldName"></param>
        /// <param name="newFieldType"></param>
        /// <returns></returns>
        public static bool AlterTable(string tableName, string newFieldName, string newFieldType)
        {
            string sql = string.Format("ALTER TABLE {0} ADD COLUMN {1}  {2};", tableName, newFieldName, newFieldType);

            // Returns true only when NonQueryImmediately reports a positive count.
            if (SQLiteExec.NonQueryImmediately(sql, true) > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 检查数据库表是都存在
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public static bool CheckTableHasExist(string tableName)
        {
            string sql = "SELECT * from sqlite_master where type='table' and tbl_name='" + EscapeSqlValue(tableName) + "'";
            if (SQLiteExec.HasRecord(sql, true))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 获取数据库中满足条件的表名
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public static List<string> GetTableName(string sql)
        {
            // Runs the SQL it is given and returns the first column of each row as text.
            DataTable dataTable = SQLiteExec.FillDataTableImmediately(sql, DATABASE_PATH, false);
            List<string> list = new List<string>();
            foreach (DataRow row in dataTable.Rows)
            {
                if (row[0] != null)
                    list.Add(System.Convert.ToString(row[0]));
            }
            return list;
        }

        /// <summary>
        /// 获取数据库中满足条件的所有记录
        /// </summary>
        /// <param name="sql">select id from tablename where XX=XXX and XXX=XXX</param>
        /// <returns></returns>
        public static List<String> Query(string sql)
        {
            // Reads the first column of every row as a string, so the query's first column must be
            // text.
            SQLiteDataReader sqlitedatareader = SQLiteExec.QueryImmediately(sql, false);
            List<String> list = new List<string>();
            while (sqlitedatareader.Read())
            {
                String CurrentFile = sqlitedatareader.GetString(0);
                list.Add(CurrentFile);
            }
            return list;
        }

        /// <summary>
        /// 创建数据库表
        /// </summary>
        /// <param name="userID"></param>
        public static void CreateTable(string userID)
        {
            // A null or empty id leaves the previous table name. For example, user 42 gives
            // FileTransferInfo42. InsertFileTransferObject writes values by position, so its 21
            // values must follow these 21 columns in order.
            if (!string.IsNullOrEmpty(userID))
                DATABASE_TABLE = TABLE_FILETRANSFER_INFO + userID;
            string sql = "CREATE TABLE IF NOT EXISTS " + DATABASE_TABLE + "(ID VARCHAR(64),TRANSFERTYPE int,LOCALPATH nvarchar(128),WORKSPACE int"
                       + ",FILEID varchar(64) unique,PARENTID varchar(64),SAVEPATH varchar(128),TOTALSIZE INTEGER,MD5 varchar(64),REQUESTTYPE int"
                       + ",OWNERTYPE int,OWNERID varchar(64),PARENTPATH varchar(128),SHAREID varchar(64),OTHERSITEID varchar(64),OTHERSITEURL varchar(128)"
                       + ",OTHERSITEMANAGER varchar(64),OTHERSITEPASSWD varchar(64),url varchar(256),breakPosFlag BOOLEAN,timeCount VARCHAR(64))";
            SQLiteExec.NonQueryImmediately(sql, true);

            // Together with FILEID's unique constraint, this makes insert or IGNORE drop a second
            // row for the same file id.
            sql = "create unique index IF NOT EXISTS id_FileTransfer_Info_uindex ON " + DATABASE_TABLE + "(fileid)";
            SQLiteExec.NonQueryImmediately(sql, true);
        }

        /// <summary>
        /// 创建版本表
        /// </summary>
        public static void CreateVersionTable()
        {
            // type is the primary key, so each version kind has at most one row.
            string sql = string.Format("CREATE TABLE IF NOT EXISTS {0}(type INT PRIMARY KEY NOT NULL,appVersion INT)", TABLE_VERSION_INFO);
            SQLiteExec.NonQueryImmediately(sql, true);//不进入队列，直接执行，否则会耗时20S左右（进入队列后，写入了一个锁）,需先创建该表，否则在查询版本的时候会出现表不存在。
        }

        /// <summary>
        /// 更新表数据
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="type"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool UpdateTable(string tableName, string type, string value)
        {
            // type and value go in unquoted, as numbers. The statement sets appVersion on the row
            // whose type matches.
            string sql = string.Format("UPDATE {0} SET appVersion ={2} WHERE type={1}", tableName, type, value);
            if (SQLiteExec.NonQueryImmediately(sql, true) > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 获取数据库版本
        /// </summary>
        /// <returns></returns>
        public static int GetDBVersion(int type)
        {
            // Returns 0 when no row exists for the type. Otherwise it returns the first value as
            // converted by StringToInt.
            int version = 0;
            List<string> results = Query(System.String.Format("select appversion from {0} where type = {1}", TABLE_VERSION_INFO, type));
            if (results.Count > 0)
            {
                version = GalroFen.Util.StringToInt(results[0], 0);
            }

            return version;
        }

        /// <summary>
        /// 插入文件传输记录
        /// </summary>
        /// <param name="transferObject"></param>
        public static void InsertFileTransferObject(FileTransferObject transferObject)
        {
            string requestType = GalroFen.Util.IntToString(transferObject.RequestType);
            string transferType = GalroFen.Util.IntToString(transferObject.TransferType);
            string localPath = EscapeSqlValue(transferObject.LocalPath);
            string workSpace = GalroFen.Util.IntToString(transferObject.WorkSpace);
            string fileId = EscapeSqlValue(transferObject.FileId);
            string parentId = EscapeSqlValue(transferObject.ParentId);
            string parentPath = EscapeSqlValue(transferObject.ParentPath);
            string savePath = EscapeSqlValue(transferObject.SavePath);
            string totalSize = GalroFen.Util.LongToString(transferObject.TotalSize);
            string md5 = EscapeSqlValue(transferObject.Md5);
            string shareId = EscapeSqlValue(transferObject.ShareId);
            string ownerId = EscapeSqlValue(transferObject.OwnerId);
            string ownerType = GalroFen.Util.IntToString(transferObject.OwnerType);
            string url = EscapeSqlValue(transferObject.Url);
            string timeCount = EscapeSqlValue(transferObject.TimeCount);
            // Stored as 1 or 0. UpdateFileTransferObject instead formats the bool, which gives the
            // text True or False.
            int breakPosFlag = transferObject.BreakPosFlag ? 1 : 0;
            string sql = string.Format("insert or IGNORE into {0} values('{1}',{2},'{3}',{4},'{5}','{6}','{7}',{8},'{9}',{10},{11},'{12}','{13}','{14}','{15}','{16}','{17}','{18}','{19}',{20},'{21}')", DATABASE_TABLE,
                EscapeSqlValue(transferObject.Id), transferType, localPath, workSpace, fileId, parentId, savePath, totalSize, md5, requestType, ownerType, ownerId,
                parentPath, shareId, EscapeSqlValue(transferObject.OtherSiteId), EscapeSqlValue(transferObject.OtherSiteURL), EscapeSqlValue(transferObject.OtherSiteManager), EscapeSqlValue(transferObject.OtherSitePassWd), url,breakPosFlag, timeCount);

            // Uses NonQuery rather than NonQueryImmediately, the queued path that the comment in
            // CreateVersionTable contrasts with.
            SQLiteExec.NonQuery(sql, true);
        }

        /// <summary>
        /// 删除文件传输记录
        /// </summary>
        /// <param name="taskId"></param>
        public static void DeleteFileTransferObject(string taskId)
        {
            string sql = System.String.Format("delete from {0} where ID = '{1}'", DATABASE_TABLE, EscapeSqlValue(taskId));

            SQLiteExec.NonQuery(sql, true);
        }

        /// <summary>
        /// 更新文件传输记录
        /// </summary>
        /// <param name="id"></param>
        public static void UpdateFileTransferObject(string id, string md5, bool breakPosFlag, string timeCount)
        {
            // Changes only the three resume fields of the row with this id. The other columns keep
            // their saved values.
            string sql = System.String.Format("update {0} set md5='{1}',breakPosFlag='{2}',timeCount='{3}' where ID = '{4}'", DATABASE_TABLE, EscapeSqlValue(md5), breakPosFlag, EscapeSqlValue(timeCount), EscapeSqlValue(id));
            SQLiteExec.NonQuery(sql, true);
        }
       
         /// <summary>
        /// 查询全部传输记录
        /// </summary>
        /// <returns></returns>
        public static List<FileTransferObject> SearchAllFileObject()
        {
            // Only the four file and folder transfer types are read. Each row becomes a
            // FileTransferObject through SetValue.
            string sql = System.String.Format("select * from {0} where TRANSFERTYPE = {1} or TRANSFERTYPE = {2} or TRANSFERTYPE = {3} or TRANSFERTYPE = {4}", DATABASE_TABLE,
                    FileTransferTypesEnum.DOWNLOAD_FILE, FileTransferTypesEnum.DOWNLOAD_FOLD, FileTransferTypesEnum.UPLOAD_FILE, FileTransferTypesEnum.UPLOAD_FOLD);
            DataTable dataTable = SQLiteExec.FillDataTableImmediately(sql, DATABASE_PATH);
            List<FileTransferObject> list = new List<FileTransferObject>();
            foreach (DataRow row in dataTable.Rows)
            {
                FileTransferObject fileTransferObject = new FileTransferObject();
                fileTransferObject.SetValue(row);
                list.Add(fileTransferObject);
            }
            return list;
        }

        //////////////////////////////////////////////////////////////////////////////////////
        #region 传输记录表

        /// <summary>
        /// 插入传输记录
        /// </summary>
        /// <param name="completeTask"></param>
        public static void InsertHisFileObject(CompleteTask completeTask)
        {
            string transferType = GalroFen.Util.IntToString(completeTask.TransferType);
            string fileSize = GalroFen.Util.LongToString(completeTask.FileSize);
            string time = EscapeSqlValue(completeTask.TransferTime);
            string fileName = EscapeSqlValue(completeTask.FileName);
            string id = EscapeSqlValue(completeTask.Id);
            // Values go in by position: id, type, size, time, name. A duplicate key is silently
            // ignored.
            string sql = string.Format("insert or IGNORE into {0} values('{1}',{2},'{3}','{4}','{5}')", TABLE_FILETRANSFERHIS_INFO, id, transferType,
                fileSize, time, fileName);

            SQLiteExec.NonQuery(sql, true);
        }

        /// <summary>
        /// 删除传输记录
        /// </summary>
        /// <param name="taskId"></param>
        public static void DeleteHisFileObject(string taskId)
        {
            string sql = System.String.Format("delete from {0} where ID = '{1}'", TABLE_FILETRANSFERHIS_INFO, EscapeSqlValue(taskId));

            SQLiteExec.NonQuery(sql, true);
        }

        /// <summary>
        /// 查询全部传输记录
        /// </summary>
        /// <returns></returns>
        public static List<CompleteTask> SearchAllCompleteTask()
        {
            // Newest first, because TransferTime is stored as yyyy-MM-dd HH:mm:ss text, which
            // sorts in time order.
            string sql = System.String.Format("select * from {0} order by TRANSFERTIME desc", TABLE_FILETRANSFERHIS_INFO);
            DataTable dataTable = SQLiteExec.FillDataTableImmediately(sql, DATABASE_PATH);
            List<CompleteTask> list = new List<CompleteTask>();
            foreach (DataRow row in dataTable.Rows)
            {
                CompleteTask completeTask = new CompleteTask();
                completeTask.SetValue(row);
                list.Add(completeTask);
            }
            return list;
        }
        #endregion
        //////////////////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// 删除表的所有数据
        /// </summary>
        /// <param name="tableName"></param>
        public static void DeleteAllData(string tableName)
        {
            // The base pending-task name is mapped to the current user's table, so with user 42
            // the rows of FileTransferInfo42 are deleted. Any other name is used as given.
            if (tableName.Equals(TABLE_FILETRANSFER_INFO))
            {
                tableName = DATABASE_TABLE;
            }

            string sql = System.String.Format("delete from {0}", tableName);
            SQLiteExec.NonQuery(sql, true);
        }
    }
}
