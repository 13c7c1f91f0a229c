namespace MobileCloud.Constants
{
    /// <summary>
    /// 弹出对话框常量类
    /// </summary>
    public class DialogConstant
    {
        /// <summary>
        /// 分享管理框
        /// </summary>
        public const int DIALOG_SYNC_FOLDMANAGER = 0;
        /// <summary>
        /// 外链分享框
        /// </summary>
        public const int DIALOG_SYNC_CREATE = 1;
        /// <summary>
        /// 解锁密码提示对话框
        /// </summary>
        public const int DIALOG_SYNC_UNLOCK = 2;
        /// <summary>
        /// 设置加密密码提示对话框
        /// </summary>
        public const int DIALOG_SYNC_LOCK = 3;
        /// <summary>
        /// 删除密码提示对话框
        /// </summary>
        public const int DIALOG_SYNC_DELETE_PWD = 4;
        /// <summary>
        /// 更新密码对话框
        /// </summary>
        public const int DIALOG_SYNC_UPDATE_PASSWORD = 5;
        /// <summary>
        /// The identifiers run from 0 to 73 with no gaps, and DIALOG_ and MSG_ names share that one
        /// range. Two names with the same value could not be told apart wherever a single int is
        /// compared against these constants.
        /// </summary>
        public const int DIALOG_SYNC_DELETE_SYNC = 6;
        /// <summary>
        /// 企业文件库新建群组对话框1
        /// </summary>
        public const int DIALOG_NEW_GROUP = 7;
        /// <summary>
        /// 企业文件库新建群组对话框2
        /// </summary>
        public const int DIALOG_NEW_GROUP2 = 8;
        /// <summary>
        /// 群组管理对话框
        /// </summary>
        public const int DIALOG_GROUP_MEMBER_MANAGE = 9;
        /// <summary>
        /// 删除群组成员提示框
        /// </summary>
        public const int DIALOG_GROUP_REMOVE_MEMBER = 10;
        /// <summary>
        /// 个人空间加密密码对话框
        /// </summary>
        public const int DIALOG_SAFE_PWD = 11;
        /// <summary>
        /// Every name keeps its own value, even where it has no description. A new identifier of
        /// either kind goes after the highest value, currently 73, rather than into a slot that is
        /// already taken.
        /// </summary>
        public const int DIALOG_SETTING_PWD = 12;
        /// <summary>
        /// 登录密码提示对话框
        /// </summary>
        public const int DIALOG_LOGIN_PWD = 13;
        /// <summary>
        /// 修改密码对话框
        /// </summary>
        public const int DIALOG_ALTER_PWD = 14;
        /// <summary>
        /// 链接分享输出框
        /// </summary>
        public const int DIALOG_LINK_SHARE = 15;
        /// <summary>
        /// 文件传输传输框
        /// </summary>
        public const int DIALOG_FFT_TRANSFER = 16;
        /// <summary>
        /// 选择分享群组框
        /// </summary>
        public const int DIALOG_FFT_Select = 17;
        public const int DIALOG_FFT_CREATE = 18;
        /// <summary>
        /// 新建文本文档对话框
        /// </summary>
        public const int DIALOG_FILE_NEW = 19;
        /// <summary>
        /// 新建文件夹对话框
        /// </summary>
        public const int DIALOG_FOLDER_NEW = 20;
        /// <summary>
        /// 新建标签对话框
        /// </summary>
        public const int DIALOG_LABLE_NEW = 21;
        /// <summary>
        /// 编辑标签对话框
        /// </summary>
        public const int DIALOG_LABLE_ALTER = 22;
        /// <summary>
        /// 文件拷贝或移动对话框
        /// </summary>
        public const int DIALOG_FILE_MORCOPY = 23;
        /// <summary>
        /// 文件重命名对话框
        /// </summary>
        public const int DIALOG_FILE_RENAME = 24;
        /// <summary>
        /// 移入加密空间对话框
        /// </summary>
        public const int DIALOG_FILE_SAFEIN = 25;
        /// <summary>
        /// 同步文件树对话框
        /// </summary>
        public const int DIALOG_SAVEFILE_TREE = 26;
        public const int DIALOG_FFT_NEW = 27;
        /// <summary>
        /// 外链分享设置对话框
        /// </summary>
        public const int DIALOG_LINK_SETTING = 28;
        /// <summary>
        /// 外链分享关闭对话框
        /// </summary>
        public const int DIALOG_LINK_CLOSE = 29;
        /// <summary>
        /// 手动备份对话框
        /// </summary>
        public const int DIALOG_FILE_BACKUP = 30;
        /// <summary>
        /// 自动备份对话框
        /// </summary>
        public const int DIALOG_FILE_AUTOBACKUP = 31;
        /// <summary>
        /// MSG_ and DIALOG_ values interleave here: 41 to 54 are MSG_, 55 goes back to DIALOG_, and
        /// 70 and 72 are MSG_ again. The prefix alone does not tell you a value's position in the
        /// sequence.
        /// </summary>
        public const int DIALOG_RECYCLE_MEMBER = 32;
        /// <summary>
        /// 添加链接分享窗口
        /// </summary>
        public const int DIALOG_ADD_SHARE = 33;
        public const int DIALOG_ALTER_SHARE = 34;
        public const int DIALOG_GROUP_ADDMEMBER = 35;
        public const int DIALOG_GROUP_RENAME = 36;
        public const int DIALOG_GROUP_NEW = 37;
        public const int DIALOG_RECEIVE_DELETE = 38;
        public const int DIALOG_FILE_SEARCH = 39;
        /// <summary>
        /// 资料库权限管理
        /// </summary>
        public const int DIALOG_EPLIB_PERMISSION = 40;
        /// <summary>
        /// 是否停止某个文件夹的同步
        /// </summary>
        public const int MSG_SYNC_HIDE = 41;
        /// <summary>
        /// 是否删除传过来的备份文件夹的提示
        /// </summary>
        public const int MSG_SYNC_FOLD_HIDE = 42;
        /// <summary>
        /// 是否恢复到当前文件版本的提示
        /// </summary>
        public const int MSG_VERSION_RESTORE = 43;
        /// <summary>
        /// 多实例程序已启动提示
        /// </summary>
        public const int MSG_START_EXE = 44;
        /// <summary>
        /// 标签资料库
        /// </summary>
        public const int MSG_LABEL_MANAGER = 45;
        /// <summary>
        /// 停止某个文件夹备份提示消息框
        /// </summary>
        public const int MSG_HIDE_SYNCFOLD = 46;
        /// <summary>
        /// 是否立即同步的提示
        /// </summary>
        public const int MSG_SYNC_NOW = 47;
        /// <summary>
        /// 是否删除公告提示
        /// </summary>
        public const int MSG_DELETE_NOTICE = 48;
        /// <summary>
        /// 是否移除群组成员提示
        /// </summary>
        public const int MSG_REMOVE_MEMBER = 49;
        /// <summary>
        /// 是否删除文件或文件夹
        /// </summary>
        public const int MSG_DELETE_FILE = 50;
        /// <summary>
        /// 清空回收站文件
        /// </summary>
        public const int MSG_CLEAR_RECYCLE = 51;
        /// <summary>
        /// 删除备份文件
        /// </summary>
        public const int MSG_DELETE_BACKUP = 52;
        /// <summary>
        /// 恢复备份文件
        /// </summary>
        public const int MSG_RESTORE_BACKUP = 53;
        /// <summary>
        /// 取消自动备份文件
        /// </summary>
        public const int MSG_CANCEL_AUTO_BACKUP = 54;
        /// <summary>
        /// 历史版本数
        /// </summary>
        public const int DIALOG_VERSION_NUM = 55;
        /// <summary>
        /// 选择文件对话框
        /// </summary>
        public const int DIALOG_LINK_SELECTFILE = 56;
        /// <summary>
        /// 企业空间链接分享中选择文件对话框
        /// </summary>
        public const int DIALOG_LINK_CSELECTFILE = 57;
        /// <summary>
        /// 个人空间链接分享输入框
        /// </summary>
        public const int DIALOG_LINK_FILESHARE = 58;
        /// <summary>
        /// Some names differ only by a C after the second underscore, as with 56 and 57 above. Each
        /// member of such a pair has its own value, so the two must never be merged into one
        /// number.
        /// </summary>
        public const int DIALOG_LINK_CFILESHARE = 59;
        public const int DIALOG_FFT_SELECTFILE = 60;
        public const int DIALOG_FFT_CSELECTFILE = 61;
        public const int DIALOG_FFT_SENDDIALOG = 62;
        public const int DIALOG_FFT_CSENDDIALOG = 63;
        public const int DIALOG_FFT_SETTING = 64;
        public const int DIALOG_FILE_SAVE = 65;
        public const int DIALOG_FILE_FOWARDDIALOG = 66;
        public const int DIALOG_RECEIVEUPLOAD_PASS = 67;
        public const int DIALOG_RECEIVE_DOWN = 68;
        /// <summary>
        /// 资料库附件
        /// </summary>
        public const int DIALOG_EPLIB_ADD_ATTACHMENT = 69;
        public const int MSG_CLEAR_TASK = 70;
        public const int DIALOG_CHECK_BACKUP_FAILED = 71;
        public const int MSG_SHARE_LINK = 72;
        /// <summary>
        /// 同步文件
        /// </summary>
        public const int DIALOG_SYNC_SELETE_PATH = 73;
    }
}
