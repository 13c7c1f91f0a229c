/*
 * Holds one sync folder record, pairing a cloud folder path and id with a local folder path and
 * name, plus lock settings and a machine id; every property simply reads and writes its own
 * backing field with no checks, so null or empty values pass through unchanged.
 */
namespace MobileCloud
{
    /// <summary>
    /// 文件夹信息实体类
    /// </summary>
    public class SyncFoldInfo
    {
        private string id;

        public string Id
        {
            get { return id; }
            set { id = value; }
        }
        private string userId;

        public string UserId
        {
            get { return userId; }
            set { userId = value; }
        }
        /// <summary>
        /// Kept as a raw int; this class defines no allowed values and accepts any number.
        /// </summary>
        private int syncType;//任务类型 保存到 同步到

        public int SyncType
        {
            get { return syncType; }
            set { syncType = value; }
        }
        private string cloudFoldPath;//云盘路径

        public string CloudFoldPath
        {
            get { return cloudFoldPath; }
            set { cloudFoldPath = value; }
        }
        private string localFoldPath;//本地路径

        public string LocalFoldPath
        {
            get { return localFoldPath; }
            set { localFoldPath = value; }
        }
        private string cloudFoldId;//云盘文件夹目录Id

        public string CloudFoldId
        {
            get { return cloudFoldId; }
            set { cloudFoldId = value; }
        }
        /// <summary>
        /// 本地文件目录名称
        /// </summary>
        private string localFoldName;

        public string LocalFoldName
        {
            get { return localFoldName; }
            set { localFoldName = value; }
        }
        /// <summary>
        /// IsLock, LockPassword and LockLocalPath are independent fields; setting one does not
        /// change or require the others.
        /// </summary>
        private bool isLock;//是否锁定

        public bool IsLock
        {
            get { return isLock; }
            set { isLock = value; }
        }
        private string lockPassword;//锁定文件夹密码

        public string LockPassword
        {
            get { return lockPassword; }
            set { lockPassword = value; }
        }
        private string lockLocalPath;//锁定文件夹临时路径

        public string LockLocalPath
        {
            get { return lockLocalPath; }
            set { lockLocalPath = value; }
        }

        /// <summary>
        /// Separate from isLock, so both flags can hold different values at once.
        /// </summary>
        private bool runningLockStatus;

        public bool RunningLockStatus
        {
            get { return runningLockStatus; }
            set { runningLockStatus = value; }
        }

        /// <summary>
        /// Stays null until assigned, like every string field here.
        /// </summary>
        private string machineId;

        public string MachineId
        {
            get { return machineId; }
            set { machineId = value; }
        }

    }
}
