/*
 * Collects the constants and small enums that the client's views, dialogs and sync code share,
 * grouped by namespace. Many action codes are aliases of ActionConstant or ClientMessage values,
 * so both names give the same number. The rest are fixed codes, grid indexes and file-type values.
 */
namespace MobileCloud
{
    public enum FileShareType { CURRENT_USER = 0, OTHER_USER = 1 }
    public enum ShareLinkType { READ = 0, DOWNLOAD = 1, READANDWRITE = 2, WRITE = 3 }
    /// <summary>
    /// An alias, so switching the file view uses the same number as
    /// ActionConstant.ACTION_SWITCH_FILE_VIEW.
    /// </summary>
    public static class ListViewSwitch { public const int SWITCH_VIEW = ActionConstant.ACTION_SWITCH_FILE_VIEW; }
    public static class IMFormCallbackType { public const int MODIFY_SYNC_FOLDER = 1; }
    public static class OpenType { public const int TypeOnlyOpen = 0; public const int TypeOnlyOpenDown = 1; public const int TypeEditLocalFile = 2; }
    public static class FileReceiveType { public const string NoFTT = "0"; public const string FTT = "1"; }
    public static class SendFFTType { public const int FORWARD_LIST_FILE = ActionConstant.ACTION_FILE_FOWARD; public const int FORWARD_LOCAL_FILE = ActionConstant.ACTION_FILE_FOWARD_LOCAL; }
    public static class CommonFileStat { public const int File_Saved = 1; }
    public static class CommonData { public const int GENERATE_SHARE_URL_INFO = ActionConstant.ACTION_FILE_LinkShare; }
    public static class ToolTypeUtil { public const int ETOOLTYPE_WORD = 0, ETOOLTYPE_PPT = 1, ETOOLTYPE_EXCEL = 2, ETOOLTYPE_TXT = 3, ETOOLTYPE_WPSTEMPLATE = 4; }
    public static class Constant
    {
        public const int EVENT_NONE = 0, EVENT_CHANGE = 1, EVENT_DELETE = 2, EVENT_MODIFY = 3, EVENT_UPDATE = 4, EVENT_UPLOAD = 5;
        public static class ActionType
        {
            public const int ADD_SYNC = (int)Message.ClientMessage.ActionType.ADD_SYNC;
            public const int OPEN_SYNC_SETTING = ActionConstant.ACTION_SETTING_DIALOG;
            public const int SEND_SYNCINFO_BACKUP = ActionConstant.ACTION_RUN_AUTO_BACKUP;
            /// <summary>
            /// Fixed numbers for actions with no ActionConstant entry, kept apart from the aliased
            /// codes above.
            /// </summary>
            public const int OPEN_FILEINFO = 2001, OPEN_FILESIZE = 2002, LOAD_MY_CLOUD = 2003, LOAD_BORROW_CLOUD = 2004, SWITCH_SYNC_PARTICULARS = 2005, ViewTaskProcessView_Synced = 100, ViewTaskProcessView_Transfering = 85;
        }
        public const int RECYCLE_SELECT_DELETER = 3001;
        /// <summary>
        /// The values are 2, 0 and 1, not the declaration order.
        /// </summary>
        public static class TreeType { public const int branch = 2, dutter = 0, group = 1; }
        public static class CallConstant { public const int SELECT_CHANGE_ACTION = 1; }
        /// <summary>
        /// Column indexes of the permission grid: read 1, upload 3, delete 5, download 6.
        /// </summary>
        public static class DataGridViewCompanyPermission { public const int READ_INDEX = 1, UPLOAD_INDEX = 3, DELETE_INDEX = 5, DOWNLOAD_INDEX = 6; }
        public static class NetConstant { public const int GET_ALL_USERS = 3003, GET_GROUP_LIST = 3004, DEL_GROUP_INFO = 3005; }
        public static class Title { public const string SettingDialogTitle = "设置"; }
        public static class Other { public const string SettingDialogtTag = "SettingDialog"; }
    }
    /// <summary>Requests of the Explorer shell extension that 001 forwards with the folder path.</summary>
    public static class OfficialActionType
    {
        /// <summary>
        /// Each request code is an alias of the ActionConstant value for the matching service
        /// action.
        /// </summary>
        public const int FILE_SYNCPERSONAL = ActionConstant.ACTION_CREATE_SINGLE_SYNC_BY_SERVICE, FILE_SYNCOTHER = ActionConstant.ACTION_CREATE_GROUP_SYNC_BY_SERVICE,
            FILE_BACKUP = ActionConstant.ACTION_CREATE_AUTOBACKUP_BY_SERVICE, FILE_SYNCUNITE = ActionConstant.ACTION_CREATE_DEPARTMENT_SHARE_BY_SERVICE, VIEW_HISTORY = ActionConstant.ACTION_SYNC_HISTORY;
    }
    public static class BackgroudActionType { public const int SyncUpdateFailedRecord = 2010; }
    public class BackupModel
    {
        public enum ActionType { GET_BACKUPS = ActionConstant.ACTION_BACKUP_FILE_LIST }
    }
}
namespace MobileCloud.Dialog
{
    public enum EnumActionCallback { CLOSE_ALL_DIALOG = 0, GROUP_CREATE_START = 1, GROUP_CREATE_START_EDIT = 2, GROUP_CREATE_SUCC = 3 }
}
namespace MobileCloud.EnterpriseLibrary
{
    public enum FilesType { ftDocument = 0, ftPPT = 1, ftWorkBook = 2, ftTxtDocument = 3, ftDocFolder = 4 }
    public enum Request { GETALLNEWPERMISSIONS = 3101, CONFNEWLIBRARYNODE = 3102, NODEINHERITPPERM = 3103 }
    public enum MsgID { MSG_ADD_USER = 0, MSG_SEARCH = 1, MSG_CURRENT_NODE_CHANGED = 2 }
    public enum ReverseState { NOREVERSE = 0 }
}
namespace MobileCloud.Model
{
    public static class DialogTypes { public const int DIALOG_LABELNEW = 3201, DIALOG_LABELALTER = 3202; }
    /// <summary>
    /// Tied to the recycle-list action, so the view model message and the client action share one
    /// number.
    /// </summary>
    public static class ViewModelMessageEnum { public const int vmRecycleListRefreshed = (int)MobileCloud.Message.ClientMessage.ActionType.RECYCLE_FILE_LIST; }
}
namespace MobileCloud.Model.Enumeration
{
    /// <summary>
    /// SyncFoldUnit's LOCATION_CLOUD, LOCATION_LOCAL and LOCATION_ALL take 0, 1 and 2 from here;
    /// NULL, at 3, has no constant there.
    /// </summary>
    public enum FileLocationType { REMOTE = 0, LOCAL = 1, REMOTE_AND_LOCAL = 2, NULL = 3 }
    public enum FileStatus { NOSTATUS = 0 }
    /// <summary>
    /// FILE is 0 and FOLD is 1, the reverse of the server's fileType, where SyncFoldUnit's parsers
    /// read 0 as a folder.
    /// </summary>
    public enum FileType { FILE = 0, FOLD = 1 }
}
