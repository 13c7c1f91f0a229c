namespace MobileCloud
{
    /// <summary>
    /// Numeric values are fixed because views are chosen by number.
    /// </summary>
    public enum ContentView
    {
        FILE_LIST_VIEW = 0,
        SAFE_BOX_PWD_VIEW = 1,
        NOTIFY_LIST_VIEW = 2,
        NOTIFY_CONTENT_VIEW = 3,
        SEARCH_RESULT_VIEW = 4,
        COOPERATION_LIST_VIEW = 5,
        ENTERPRISELIB_LIST_VIEW = 6,
        ENTERPRISELIB_AUDIT = 7
    }

    public enum ControlState
    {
        Normal,
        Highlight,
        Down,
        Focus,
        Disabled,
        Selected
    }

    /// <summary>
    /// Result of checking a file before transfer: accepted, too large, format not allowed, or
    /// blocked by the self-sync limit.
    /// </summary>
    public enum FileLimitedType {OK, OUTOFSIZE, UNVALIDFORMAT, SYNC_MYSELF_LIMITE }

    public enum FileObjectType{FileObjectView,FileLabel,FFTView,FileLink,FileShareView,RecycleView,SearchFileView,BackupFileView,CooperationFileView,CompanyLibView}

    /// <summary>
    /// The int argument chooses how the params array is read, so sender and receiver must agree on
    /// its layout for each type.
    /// </summary>
    public interface INetCallback
    {
        void NetCallback(int requestType, params object[] param);
    }
    public interface ISyncFileCallback
    {
        void SyncFileCallback(int callbackType, params object[] results);
    }

    public interface IActionCallback
    {
        void ActionCallback(int requestType, params object[] results);
    }

    public enum StopStates
    {
        Normal,
        Hover,
        Pressed,
        NoStop
    }



    /// <summary>
    /// Outcome of one sync step. DoContinue means the pre-check asks the caller to resume the
    /// download or upload rather than fail it.
    /// </summary>
    public enum SyncResult
    {
        Success,
        Failed,
        FileOccupied,
        FileNotExists,/*在download 和commit 前检查是否原来的文件已经不再，无法完成本次*/
        FileHidden,
        NoPermission,
        /// <summary>
        /// 文件正在被操作
        /// </summary>
        SyncDoing,
        /// <summary>
        /// 文件同步中（指上次运行时仍在同步中,此时该文件处理章台是failed_sync）,内容匹配检查失败
        /// </summary>
        Failed_WebChanged,
        /// <summary>
        /// 类型不支持同步
        /// </summary>
        NotSuport,
        /// <summary>
        /// download 和commit 前检查文件，内容失败，要求继续下载，或者上传
        /// </summary>
        DoContinue,
        /// <summary>
        /// 判断文件父节点失败
        /// </summary>
        Failed_NoParent
    }

    public enum SyncStandard
    {
        LocalSync,
        WebSync,
        TwoWaySync
    }

    /// <summary>
    /// Unknow is the fallback when local and remote state match no other action.
    /// </summary>
    public enum SyncActionType { FileDownload, FileUpload, WebDelete, LocalDelete, VersionClash, WebRename, LocalRename, IsSame, Unknow }

    /// <summary>
    /// Icons come in groups of four per share kind: idle, syncing, locked and unlocked. Fold_normal
    /// follows them as 16.
    /// </summary>
    public enum SyncImageEnum
    {
        Sharesync = 0,
        Sharesync_doing = 1,
        Sharesync_doing_lock = 2,
        Sharesync_doing_unlock = 3,
        Myshare = 4,
        Mysharesync_doing = 5,
        Mysharesync_doing_lock = 6,
        Mysharesync_doing_unlock = 7,
        Othershare = 8,
        Othersharesync_doing = 9,
        Othersharesync_doing_lock = 10,
        Othersharesync_doing_unlock = 11,
        Department = 12,
        Departmentsync_doing = 13,
        Departmentsync_doing_lock = 14,
        Departmentsync_doing_unlock = 15,
        Fold_normal
    }

    /// <summary>
    /// The current screen of the main window. NONE is the default value, 0.
    /// </summary>
    public enum WorkSpaceEnum
    {
        NONE,
        /// <summary>
        /// 首页――工作信息
        /// </summary>
        HOME_INFORMATION,
        /// <summary>
        /// 首页――我的通知
        /// </summary>
        HOME_NOTICE,
        /// <summary>
        /// 首页――我的提醒
        /// </summary>
        HOME_REMIND,
        /// <summary>
        /// 首页――通知内容
        /// </summary>
        HOME_NOTICE_CONTENT,
        /// <summary>
        /// 个人中心――文件管理
        /// </summary>
        PERSONAL_CENTER_MY_DOCUMENT,
        /// <summary>
        /// 个人中心――自定义标签
        /// </summary>
        PERSONAL_CENTER_MY_LABEL,
        /// <summary>
        /// 个人中心――分享中心
        /// </summary>
        PERSONAL_CENTER_SHARE_CENTER,
        /// <summary>
        /// 个人中心――我的分享
        /// </summary>
        PERSONAL_CENTER_SHARE_CENTER_FILE,
        /// <summary>
        /// 文件箱
        /// </summary>
        SAFE_BOX_MY_DOCUMENT,
        /// <summary>
        /// 文件箱――自定义标签
        /// </summary>
        SAFE_BOX_MY_LABEL,
        /// <summary>
        /// 文件箱――输入口令
        /// </summary>
        SAFE_BOX_PASS_WORD,
        /// <summary>
        /// 快传――快传列表
        /// </summary>
        TRANSFER_FFT,
        /// <summary>
        /// 快传――创建快传
        /// </summary>
        TRANSFER_FFT_FILE,
        /// <summary>
        /// 点链――我的链接
        /// </summary>
        FILE_LINK,
        /// <summary>
        /// 组管理 ->组列表
        /// </summary>
        GROUP_MANAGE,
        /// <summary>
        /// 组管理─详情
        /// </summary>
        GROUP_MANAGE_DETAILS,
        /// <summary>
        /// 同步管理
        /// </summary>
        SYNCHRONOUS_MANAGE,
        /// <summary>
        /// 个人中心:我的备份
        /// </summary>
        MY_BACKUP,
        /// <summary>
        /// 个人中心:回收站
        /// </summary>
        RECYCLE_BIN,
        /// <summary>
        /// 搜索内容
        /// </summary>
        SEARCH_CONTENT,
        /// <summary>
        /// 协作平台：我参与的列表
        /// </summary>
        COOPERATION_DOING,
        /// <summary>
        /// 协作平台：我结束的列表
        /// </summary>
        COOPERATION_CLOSED,
        /// <summary>
        /// 协作平台：文件
        /// </summary>
        COOPERATION_FILE_LIST,
        /// <summary>
        /// 企业知识库
        /// </summary>
        ENTERPRISE_LIB,
        /// <summary>
        /// 企业知识库内容
        /// </summary>
        ENTERPRISE_LIB_FILE_LIST,
        /// <summary>
        /// 企业知识库审核
        /// </summary>
        ENTERPRISE_LIB_AUDIT,
        /// <summary>
        /// No label is given; the name points to creating a fast-transfer file.
        /// </summary>
        FFT_FILECREATE,
        /// <summary>
        /// 我的收件箱
        /// </summary>
        MYRECEIVE_FILE,
        /// <summary>
        /// 我的收件箱列表
        /// </summary>
        MYRECEIVE_FILE_LIST,
        TOOLBOX,
        /// <summary>
        /// 企业知识库附件
        /// </summary>
        ENTERPRISE_LIB_ATTACHMENT,
        /// <summary>
        /// 点链快传二维码
        /// </summary>
        QRCODE
    }
}

namespace MobileCloud.EditFile
{
    public delegate void SendHandler(object sender, object msg);
}
