/*
 * Keeps local client data in SQLite: saved logins, a department tree and per-user font settings,
 * and declares the schema for these plus message history and sync settings. Each public static
 * method builds a SqlOperation delegate that works on a supplied command and passes it to
 * UserInfoDB.Instance.ExecuteSQLRequest. Debug logging in each builder runs when the delegate is
 * built, not when its SQL runs. Writes replace a row by deleting its key and inserting again, and
 * reads map columns by position in their declared order. GetAllLoginUser runs CreateTable itself
 * before reading.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using static GalroFen.DAO.SQLOperator;
using MobileCloud.com;
using System.Data.SQLite;
using log4net;
using System.Windows.Forms;
using ImClient.Chat;

namespace ImClient.util
{
    /// <summary>
    /// Stateless static access layer; its only field is the logger.
    /// </summary>
    public class UserInfoDAO
    {

        /// <summary>
        /// Used for debug output only; each builder checks IsDebugEnabled before formatting.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(UserInfoDAO));

        //DB
        public const String TABLE_LOGIN_INFO = "LoginInfo";
        /// <summary>
        /// The public constants name three of the tables below; SyncfileInfo and FontSettingInfo
        /// have no name constant and appear literally in the SQL.
        /// </summary>
        public const String TABLE_MESSAGE_INFO = "messageHistory";
        public const String TABLE_FRIENDS_INFO = "DepartmentTreeNode";
        //登录表
        private const String CREATE_TBL_LOGININFO = "create table if not exists LoginInfo(" +
                "userId VARCHAR(32) primary key," +
                "username VARCHAR(25)," +
                "password VARCHAR(25)," +
                "rememberPwd short," +
                "autoLogin short," +
                "loginTime DATETIME,"+
                "domain VARCHAR(32)" +
                ")";

        //聊天记录表
        private const String CREATE_TBL_MESSAGE_INFO = "create table if not exists messageHistory(" +
                "id VARCHAR(32) primary key," +
                "fromUserId VARCHAR(32)," +
                "toRelateId VARCHAR(32)," +
                "message TEXT," +
                "createTime DATETIME," +
                "isGroupChat short" +
                ")";

        //好友列表表
        private const string CREATE_TBL_FRIENDS = "create table if not exists DepartmentTreeNode(" +
                "id VARCHAR(32) primary key," +
                "name VARCHAR(32)," +
                "pid VARCHAR(32)," +
                "nodeType short," +
                "loginName VARCHAR(32)," +
                "email VARCHAR(32)," +
                "sex VARCHAR(32)," +
                "siteUrl VARCHAR(32)," +
                "isCurSite VARCHAR(32)," +
                "siteId VARCHAR(32)," +
                "siteManager VARCHAR(32)," +
                "sitePassword VARCHAR(32)" +
                ")";

        //同步设置表
        private const string CREATE_SYNC_FILE_INFO = "create table if not exists SyncfileInfo(" +
                "id VARCHAR(64) primary key," +
                "userId VARCHAR(64)," +
                "syncType short," +
                "cloudFoldPath text," +
                "localFoldPath text," +
                "cloudFoldId VARCHAR(64),"+
                "isLock short," +
                "lockPassword VARCHAR(64)," +
                "lockLocalPath text," +
                " localCreationTime text," +
                " localWriteTime text" +
                ")";
        //聊天设置
        private const string CREATE_FONT_SETTING_INFO = "create table if not exists FontSettingInfo(" +
                "id VARCHAR(32) primary key,"+
                "fontName varchar(30)," +
                "fontSize numeric," +
                "italic integer," +
                "bold integer," +
                "strikeout integer, " +
                "underline integer," +
                "colorName varchar(20)," +
                "red integer," +
                "green integer," +
                "blue integer, " +
                "alpha integer" +
                ")";

     
        #region  create Table
        /// <summary>
        /// Creates all five tables; because every statement uses if not exists, repeat calls keep
        /// existing tables and rows, and an existing table keeps its old columns.
        /// </summary>
        internal static void CreateTable()
        {
            UserInfoDB.Instance.ExecuteSQLRequest<object>(createTableOp(), false);
        }

        
        private static SqlOperation<object> createTableOp()
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("Create Login Information table: " + TABLE_LOGIN_INFO);
            }

            // The statements share one command and run in order, so if one throws, the tables
            // after it are not created by this call.
            return cmd =>
            {
                cmd.CommandText = CREATE_TBL_LOGININFO;
                cmd.ExecuteNonQuery();

                cmd.CommandText = CREATE_TBL_MESSAGE_INFO;
                cmd.ExecuteNonQuery();

                cmd.CommandText = CREATE_TBL_FRIENDS;
                cmd.ExecuteNonQuery();

                cmd.CommandText = CREATE_SYNC_FILE_INFO;
                cmd.ExecuteNonQuery();

                cmd.CommandText = CREATE_FONT_SETTING_INFO;
                cmd.ExecuteNonQuery();


                return null;
            };
        }

        #endregion

       
        /// <summary>
        /// 将当前登录用户信息保存
        /// </summary>
        /// <param name="userLoginInfo"></param>
        public static void InsertUserInfo(UserLoginInfo userLoginInfo)
        {
            // The wrapper discards the boolean the operation returns.
            UserInfoDB.Instance.ExecuteSQLRequest<bool>(insertTableOp(userLoginInfo), false);
        }

        /// <summary>
        /// Replaces the login row for a user by deleting any row with the same userId and inserting
        /// the new one, so each userId has at most one row and every stored value is overwritten.
        /// The result is true when the insert affected exactly one row.
        /// </summary>
        private static SqlOperation<bool> insertTableOp(UserLoginInfo ulInfo)
        {
            int count = 0;
            if (log.IsDebugEnabled)
            {
                // The password is logged as asterisks, and flags appear as the 1 or 0 that gets
                // stored.
                log.DebugFormat("insert table, userId: {0}, username: {1}, password:{2}, rememberPwd:{3},autoLogin:{4},loginTime:{5},domain:{6}",
                    ulInfo.userId, ulInfo.username, "******", ulInfo.rememberPwd ? 1 : 0,
                    ulInfo.autoLogin ? 1 : 0, ulInfo.loginTime, ulInfo.userField);
              

            }

            return cmd =>
            {
                // Deleting first avoids a primary key conflict when this userId has been saved
                // before.
                cmd.CommandText = "delete from LoginInfo where userId=@userId";
                cmd.Parameters.AddWithValue("@userId", ulInfo.userId);
                count = cmd.ExecuteNonQuery();

                cmd.CommandText = "insert into LoginInfo " +
                        "(userId,username,password,rememberPwd,autoLogin,loginTime,domain)" +
                        "values(@userId,@username,@password,@rememberPwd,@autoLogin,@loginTime,@userField)";

                cmd.Parameters.AddWithValue("@userId", ulInfo.userId);
                cmd.Parameters.AddWithValue("@username", ulInfo.username);
                cmd.Parameters.AddWithValue("@password", ulInfo.password);
                // Flags are stored as 1 or 0; GetAllLoginUserOp treats only 1 as true.
                cmd.Parameters.AddWithValue("@rememberPwd", ulInfo.rememberPwd ? 1 : 0);
                cmd.Parameters.AddWithValue("@autoLogin", ulInfo.autoLogin ? 1 : 0);
                cmd.Parameters.AddWithValue("@loginTime",ulInfo.loginTime );
                cmd.Parameters.AddWithValue("@userField", ulInfo.userField);


                count = cmd.ExecuteNonQuery();

                return count == 1;
            };
        }

        /// <summary>
        /// 查询所有登录用户信息
        /// </summary>
        /// <returns></returns>
        public static List<UserLoginInfo> GetAllLoginUser()
        {
            return UserInfoDB.Instance.ExecuteSQLRequest<List<UserLoginInfo>>(GetAllLoginUserOp(), false);
        }

        /// <summary>
        /// Returns every saved login, newest loginTime first; NULL text becomes an empty string,
        /// NULL flags false and a NULL loginTime the current time.
        /// </summary>
        private static SqlOperation<List<UserLoginInfo>> GetAllLoginUserOp()
        {
            if (log.IsDebugEnabled)
            {
                log.DebugFormat("Get all login user.");
            }

            // Runs table creation as its own request while the operation is being built, so
            // LoginInfo exists before the select executes.
            CreateTable();//兼容老版本登录表有缺少
            return cmd =>
            {
                List<UserLoginInfo> list = new List<UserLoginInfo>();

                cmd.CommandText = "select * from LoginInfo order by loginTime desc";
                using (SQLiteDataReader ret = cmd.ExecuteReader())
                {
                    while (ret.Read())
                    {
                        UserLoginInfo userLoginInfo = new UserLoginInfo();

                        // Columns are read by position, so this order must match the create
                        // statement: userId, username, password, rememberPwd, autoLogin,
                        // loginTime, domain.
                        userLoginInfo.userId = ret.IsDBNull(0) ? "" : ret.GetString(0);
                        userLoginInfo.username = ret.IsDBNull(1) ? "" : ret.GetString(1);
                        userLoginInfo.password = ret.IsDBNull(2) ? "" : ret.GetString(2);
                        userLoginInfo.rememberPwd = ret.IsDBNull(3) ? false : (ret.GetInt16(3) == 1);
                        userLoginInfo.autoLogin = ret.IsDBNull(4) ? false : (ret.GetInt16(4) == 1);
                        userLoginInfo.loginTime = ret.IsDBNull(5) ? DateTime.Now : ret.GetDateTime(5);
                        // The domain column fills userField, the field insertTableOp writes into
                        // it.
                        userLoginInfo.userField = ret.IsDBNull(6) ? "" : ret.GetString(6);

                        list.Add(userLoginInfo);
                    }
                }

                return list;
            };
        }
        /// <summary>
        /// 查询是否存在指定用户
        /// </summary>
        /// <returns></returns>
        public static bool IsExistUser(string  username)
        {
            return UserInfoDB.Instance.ExecuteSQLRequest<bool>(isExistOp(username), false);
        }

        /// <summary>
        /// Returns true at the first row with this username and false when none exists; the lookup
        /// is by username, not by the userId key.
        /// </summary>
        private static SqlOperation<bool> isExistOp(string username)
        {
            if (log.IsDebugEnabled)
            {
                log.DebugFormat("Get is login user.");
            }

            return cmd =>
            {            
                cmd.CommandText = "select * from LoginInfo where username = @username";
                cmd.Parameters.AddWithValue("@username", username);
                using (SQLiteDataReader ret = cmd.ExecuteReader())
                {
                    while (ret.Read())
                    {
                        return true;
                    }

                    return false;
                }
            };
        }

        public static void InsertDepTreeNode(DepartmetnTreeNode node)
        {
            UserInfoDB.Instance.ExecuteSQLRequest<object>(InsertDepTreeNodeOp(node), false);
        }
        
        /// <summary>
        /// Stores one department tree node, replacing any node with the same id by delete then
        /// insert; nothing is returned.
        /// </summary>
        private static SqlOperation<object> InsertDepTreeNodeOp(DepartmetnTreeNode node)
        {
            if (log.IsDebugEnabled)
            {
                log.DebugFormat("Insert department tree node.");
            }
            return cmd =>
            {
                cmd.CommandText = "delete from DepartmentTreeNode where id=@id";
                cmd.Parameters.AddWithValue("@id", node.id);
                cmd.ExecuteNonQuery();

                // Every node value is bound as a parameter, so names and other text are never
                // spliced into the SQL string.
                cmd.CommandText = "insert into DepartmentTreeNode " +
                        "(id,name,pid,nodeType,loginName,email,sex" +
                        ",siteUrl,isCurSite,siteId,siteManager,sitePassword)" +
                        "values(@id,@name,@pid,@nodeType,@loginName,@email,@sex" +
                        ",@siteUrl,@isCurSite,@siteId,@siteManager,@sitePassword)";

                cmd.Parameters.AddWithValue("@id", node.id);
                cmd.Parameters.AddWithValue("@name", node.name);
                cmd.Parameters.AddWithValue("@pid", node.pid);
                cmd.Parameters.AddWithValue("@nodeType", node.nodeType);
                cmd.Parameters.AddWithValue("@loginName", node.loginName);
                cmd.Parameters.AddWithValue("@email", node.email);
                cmd.Parameters.AddWithValue("@sex", node.sex);
                cmd.Parameters.AddWithValue("@siteUrl", node.siteUrl);
                cmd.Parameters.AddWithValue("@isCurSite", node.isCurSite);
                cmd.Parameters.AddWithValue("@siteId", node.siteId);
                cmd.Parameters.AddWithValue("@siteManager", node.siteManager);
                cmd.Parameters.AddWithValue("@sitePassword", node.sitePassword);

                cmd.ExecuteNonQuery();
                return null;
            };
        }
        /// <summary>
        /// 查询所有部门树节点
        /// </summary>
        /// <returns></returns>
        public static List<DepartmetnTreeNode> FindAllDepTreeNode()
        {
            return UserInfoDB.Instance.ExecuteSQLRequest<List<DepartmetnTreeNode>>(FindAllDepTreeNodeOp(), false);
        }

        /// <summary>
        /// Returns every node in whatever order SQLite yields, since the query has no order by;
        /// parent links exist only through pid.
        /// </summary>
        private static SqlOperation<List<DepartmetnTreeNode>> FindAllDepTreeNodeOp()
        {
            if (log.IsDebugEnabled)
            {
                log.DebugFormat("Get all login user.");
            }

            return cmd =>
            {
                List<DepartmetnTreeNode> list = new List<DepartmetnTreeNode>();

                cmd.CommandText = "select * from DepartmentTreeNode";
                using (SQLiteDataReader ret = cmd.ExecuteReader())
                {
                    while (ret.Read())
                    {
                        DepartmetnTreeNode depTreeNode = new DepartmetnTreeNode();

                        // Ordinals 0 to 11 follow the create statement: id, name, pid, nodeType,
                        // loginName, email, sex, siteUrl, isCurSite, siteId, siteManager,
                        // sitePassword; NULL text becomes an empty string.
                        depTreeNode.id = ret.IsDBNull(0) ? "" : ret.GetString(0);
                        depTreeNode.name = ret.IsDBNull(1) ? "" : ret.GetString(1);
                        depTreeNode.pid = ret.IsDBNull(2) ? "" : ret.GetString(2);
                        depTreeNode.nodeType = ret.GetInt16(3);
                        depTreeNode.loginName = ret.IsDBNull(4) ? "" : ret.GetString(4);
                        depTreeNode.email = ret.IsDBNull(5) ? "" : ret.GetString(5);
                        depTreeNode.sex = ret.IsDBNull(6) ? "" : ret.GetString(6);
                        depTreeNode.siteUrl = ret.IsDBNull(7) ? "" : ret.GetString(7);
                        depTreeNode.isCurSite = ret.IsDBNull(8) ? "" : ret.GetString(8);
                        depTreeNode.siteId = ret.IsDBNull(9) ? "" : ret.GetString(9);
                        depTreeNode.siteManager = ret.IsDBNull(10) ? "" : ret.GetString(10);
                        depTreeNode.sitePassword = ret.IsDBNull(11) ? "" : ret.GetString(11);

                        list.Add(depTreeNode);
                    }
                }

                return list;
            };
        }


        /// <summary>
        /// 获取当前用户设置
        /// </summary>
        /// <param name="id">当前用户id</param>
        /// <returns></returns>
        public static FontInfo GetFontInfo(String id)
        {
            return UserInfoDB.Instance.ExecuteSQLRequest<FontInfo>(GetFontInfoOp(id), false);
        }

        /// <summary>
        /// Loads the settings stored under id or returns null when there is no row; id is the
        /// primary key, so at most one row can match and the first is returned.
        /// </summary>
        private static SqlOperation<FontInfo> GetFontInfoOp(String id)
        {
            if (log.IsDebugEnabled)
            {
                log.DebugFormat("Get FontInfo.");
            }
            return cmd =>
            {

                cmd.CommandText = "select * from FontSettingInfo where id=@id";
                cmd.Parameters.AddWithValue("@id", id);
                cmd.ExecuteNonQuery();

                using (SQLiteDataReader ret = cmd.ExecuteReader())
                {
                    while (ret.Read())
                    {
                        String c = ret.GetString(0);
                        String fontName = ret.GetString(1);
                        double fontSize = ret.GetDouble(2);
                        // A flag counts as true for any nonzero value, not only 1.
                        bool italic = ret.GetInt16(3) == 0 ? false : true;
                        bool bold = ret.GetInt16(4) == 0 ? false : true;
                        bool strikeout = ret.GetInt16(5) == 0 ? false : true;
                        bool underline = ret.GetInt16(6) == 0 ? false : true;
                        String colorName = ret.GetString(7);
                        // Color channels and alpha are read as 16-bit integers and widened to int.
                        int red = ret.GetInt16(8);
                        int green = ret.GetInt16(9);
                        int blue = ret.GetInt16(10);
                        int alpha=ret.GetInt16(11);
                        FontInfo fontInfo = new FontInfo()
                        {
                            id=c,
                            fontName=fontName,
                            fontSize=fontSize,
                            italic=italic,
                            bold=bold,
                            strikeOut=strikeout,
                            underLine=underline,
                            colorName=colorName,
                            red = red,
                            green=green,
                            blue=blue,
                            alpha=alpha

                        };
                        return fontInfo;
                    }
                }

                return null;
            };
        }
        /// <summary>
        /// 插入当前用户设置
        /// </summary>
        /// <param name="fontInfo"></param>
        public static void InsertFontInfo(FontInfo fontInfo)
        {
            UserInfoDB.Instance.ExecuteSQLRequest<object>(InsertFontInfoOp(fontInfo), false);
        }
        /// <summary>
        /// 插入当前用户设置
        /// </summary>
        /// <param name="fontInfo"></param>
        private static SqlOperation<object> InsertFontInfoOp(FontInfo fontInfo)
        {
            if (log.IsDebugEnabled)
            {
                log.DebugFormat("Insert FontInfo.");
            }

            // Replaces the settings for fontInfo.id by deleting the old row before inserting.
            return cmd =>
            {
                cmd.CommandText = "delete from FontSettingInfo where id=@id";
                cmd.Parameters.AddWithValue("@id", fontInfo.id);
                cmd.ExecuteNonQuery();

                // The insert names no columns, so the twelve values must keep the create order:
                // id, fontName, fontSize, italic, bold, strikeout, underline, colorName, red,
                // green, blue, alpha.
                cmd.CommandText = "insert into FontSettingInfo values(@id,@fontName,@fontSize,@italic,@bold,@strikeout,@underline,@colorName,@red,@green,@blue,@alpha)";
                cmd.Parameters.AddWithValue("@id", fontInfo.id);
                cmd.Parameters.AddWithValue("@fontName", fontInfo.fontName);
                // fontSize goes into a numeric column and GetFontInfoOp reads it back with
                // GetDouble.
                cmd.Parameters.AddWithValue("@fontSize", fontInfo.fontSize);
                cmd.Parameters.AddWithValue("@italic", fontInfo.italic);
                cmd.Parameters.AddWithValue("@bold", fontInfo.bold);
                cmd.Parameters.AddWithValue("@strikeout", fontInfo.strikeOut);
                cmd.Parameters.AddWithValue("@underline", fontInfo.underLine);
                cmd.Parameters.AddWithValue("@colorName", fontInfo.colorName);
                cmd.Parameters.AddWithValue("@red", fontInfo.red);
                cmd.Parameters.AddWithValue("@green", fontInfo.green);
                cmd.Parameters.AddWithValue("@blue", fontInfo.blue);
                cmd.Parameters.AddWithValue("@alpha", fontInfo.alpha);
                cmd.ExecuteNonQuery();
                return null;
            };
        
        }
    }
}
