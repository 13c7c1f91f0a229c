/*
 * Local database access through a single static instance. It sets the file path and calls Init;
 * CreateTable delegates to UserInfoDAO.
 */
using GalroFen.DAO;
using GalroFen.Utils;

namespace ImClient.util
{
    /// <summary>
    /// 客户端本地数据库(登录账号、联系人、字体设置)
    /// </summary>
    public class UserInfoDB : SQLOperator
    {
        private static readonly UserInfoDB instance = new UserInfoDB();

        public UserInfoDB()
        {
            dataBaseFilePath = DirectoryUtils.RENLENIA_DB_FILE;
            Init("");
        }

        public override void CreateTable()
        {
            UserInfoDAO.CreateTable();
        }

        public static UserInfoDB Instance { get { return instance; } }
    }
}
