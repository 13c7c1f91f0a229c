using System.IO;

namespace WordInDOTNET
{
    /// <summary>
    /// Holds the current user's session state. Values are stored as given without checks; userId
    /// and sessionId go into every request URL built by Util.GetUserMustIds.
    /// </summary>
    public class UserInfo
    {
        /// <summary>
        /// 用户ID
        /// </summary>
        private string userId;
        /// <summary>
        /// 用户名称
        /// </summary>
        private string userName;
        /// <summary>
        /// 会话ID
        /// </summary>
        private string sessionId;
        /// <summary>
        /// 是否在线
        /// </summary>
        private bool isOnline;
        /// <summary>
        /// 用户角色
        /// </summary>
        private string userRole;
        /// <summary>
        /// 用户的工作空间
        /// </summary>
        private string userWorkspace;
        /// <summary>
        /// 用户的权限
        /// 1：只读
        /// 2：可编辑
        /// </summary>
        private string permission;
        /// <summary>
        /// 设置用户的名字
        /// </summary>
        /// <param name="name"></param>
        public void setUserName(string name)
        {
            this.userName = name;
        }
        /// <summary>
        /// 获取用户的名称
        /// </summary>
        /// <returns></returns>
        public string getUserName()
        {
            return this.userName;
        }
        /// <summary>
        /// 设置用户的ID
        /// </summary>
        /// <param name="id"></param>
        public void setUserId(string id)
        {
            this.userId = id;
        }
        /// <summary>
        /// 获取用户的ID
        /// </summary>
        /// <returns></returns>
        public string getUserId()
        {
            return this.userId;
        }
        /// <summary>
        /// 设置当前用户的会话ID
        /// </summary>
        /// <param name="id"></param>
        public void setSessionId(string id)
        {
            this.sessionId = id;
        }
        /// <summary>
        /// 获得当前用户的会话ID
        /// </summary>
        /// <returns></returns>
        public string getSessionId()
        {
            return this.sessionId;
        }
        /// <summary>
        /// 设置是否在线
        /// </summary>
        /// <param name="online"></param>
        public void setOnline(bool online)
        {
            this.isOnline = online;
        }
        /// <summary>
        /// 获取是否在线的标识
        /// </summary>
        /// <returns></returns>
        public bool isOnlineFlag()
        {
            return this.isOnline;
        }
        /// <summary>
        /// 设置用户的角色
        /// </summary>
        /// <param name="role"></param>
        public void setUserRole(string role)
        {
            this.userRole = role;
        }
        /// <summary>
        /// 获取用户的角色
        /// </summary>
        /// <returns></returns>
        public string getUserRole()
        {
            return this.userRole;
        }
        /// <summary>
        /// 设置用户的工作空间
        /// </summary>
        /// <param name="path"></param>
        public void SetUserWorkspace(string path)
        {
            // The path is stored before the directory is created, so it is kept even if creation
            // throws. CreateDirectory also makes any missing parent folders, and a null or empty
            // path throws there. Creating the directory here ensures later files written into the
            // workspace have a folder to go in.
            this.userWorkspace = path;
            if (!Directory.Exists(this.userWorkspace))
            {
                Directory.CreateDirectory(this.userWorkspace);
            }
        }
        /// <summary>
        /// 获取用户的工作空间
        /// </summary>
        /// <returns></returns>
        public string GetUserWorkspace()
        {
            return this.userWorkspace;
        }
        /// <summary>
        /// 获取客户端的编辑权限
        /// </summary>
        /// <returns></returns>
        public string GetPermission()
        {
            return this.permission;
        }
        /// <summary>
        /// 设置客户端的编辑权限
        /// </summary>
        /// <param name="permission"></param>
        public void SetPermission(string permission)
        {
            // Kept as a string, so callers compare against "1" or "2" rather than numbers.
            this.permission = permission;
        }
    }
}
