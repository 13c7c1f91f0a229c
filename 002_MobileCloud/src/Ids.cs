/*
 * Defines the integer ids that the views, dialogs, menus and network requests pass around, grouped
 * into static classes of constants plus one enum. A sender hands one of these numbers to a
 * callback, and the receiver compares it against the same constant, so matching is purely by value
 * and not by table. Numbers are reused freely across tables, and several entries are defined as
 * another table's constant so the two can never drift apart. Because these are const, every reader
 * compiles the number in; changing a value means rebuilding everything that reads it, or sender
 * and handler will disagree.
 */
using MobileCloud.Message;

namespace MobileCloud
{
    // Id tables of the partial views; a value equal to another table's entry is where a sender and its handler meet.
    public static class ActionType
    {
        /// <summary>
        /// Entries are ordered by name, not by value. When adding one, search every table for the
        /// number first, since a match elsewhere means a receiver listening for that other id will
        /// also react.
        /// </summary>
        public const int ACTION_ENTER_SHARE = 86;
        public const int ACTION_FFT_TRANSFER_CLOSE = 182;
        public const int ACTION_FFT_TRANSFER_COPY = 183;
        public const int ACTION_FFT_TRANSFER_DELETE = 184;
        public const int ACTION_FFT_TRANSFER_NEW = 180;
        public const int ACTION_FFT_TRANSFER_SETTING = 181;
        /// <summary>
        /// ACTION_GO_ENTERPRISE_CENTER and MEMU_SHARE_EXIT below are both 81, the same as
        /// ACTIONS.ACTION_SHARECENTER_SHAREME and MenuActionEnum.SHARE_CENTER_FILE. A switch can
        /// hold only one case label for 81, so whichever branch handles it serves all four names.
        /// </summary>
        public const int ACTION_GO_ENTERPRISE_CENTER = 81;
        public const int ACTION_GO_LABEL = 48;
        public const int ACTION_GO_RECYCLE = 90;
        public const int ACTION_GO_SHARE = 100;
        public const int ACTION_GO_TRANSFER_RECEIVE = 102;
        /// <summary>
        /// ACTION_GO_TRANSFER_SEND is 101, equal to MenuActionEnum.FFT_FILE, and
        /// ACTION_GO_TRANSFER_RECEIVE is 102, equal to MEMU_EXIT_FILE_GROUP further down, so a test
        /// for either 102 name is true for both.
        /// </summary>
        public const int ACTION_GO_TRANSFER_SEND = 101;
        public const int ACTION_KEY_DELETE = 1039;
        public const int ACTION_LABLE_ADD_LABEL_LIST = 55;
        public const int ACTION_LABLE_CANCLE = 52;
        public const int ACTION_LABLE_CREATE = 49;
        public const int ACTION_LABLE_MANAGE = 53;
        /// <summary>
        /// The link ids 187 to 191 line up with ActionMenu: ACTION_LINK_COPY 187 with
        /// CreateLinkFrm, ACTION_LINK_CLOSE 188 with CloseFileLink, ACTION_LINK_SEE_SRC_FILE 189
        /// with GoToSrc, ACTION_LINK_COPY_FLAG 190 with CopyLinkAddress and ACTION_LINK_TRUN_FLAG
        /// 191 with TestLink. Either name reaches the same handler.
        /// </summary>
        public const int ACTION_LINK_CLOSE = 188;
        public const int ACTION_LINK_COPY = 187;
        public const int ACTION_LINK_COPY_FLAG = 190;
        public const int ACTION_LINK_MY = 126;
        public const int ACTION_LINK_SEE_SRC_FILE = 189;
        public const int ACTION_LINK_TRUN_FLAG = 191;
        public const int ACTION_LIST_LABEL = 54;
        /// <summary>
        /// The FFT ids 104 to 107 further down share their numbers with NetRequestTask:
        /// ACTION_OPEN_SEND_FFT 104 with ECM_MAIN_FFT_PASSFILES, ACTION_OPEN_RECEIVE_FFT 105 with
        /// ECM_MAIN_CHAT_SHOWFILE, ACTION_OPEN_CLOUD_FFT 106 with ECM_PERSONALCENTER_MYFILES_LIST
        /// and ACTION_OPEN_SHARE_FFT 107 with ECM_PERSONALCENTER_FILESHARE_MYSHARE.
        /// </summary>
        public const int ACTION_MY_LIST_FFT = 43;
        public const int ACTION_MY_RECEIVE_FFT = 44;
        public const int ACTION_MY_TRANSFER = 103;
        public const int ACTION_OPEN_CLOUD_FFT = 106;
        public const int ACTION_OPEN_RECEIVE_FFT = 105;
        public const int ACTION_OPEN_SEND_FFT = 104;
        public const int ACTION_OPEN_SHARE_FFT = 107;
        /// <summary>
        /// The recycle ids 157, 158 and 159 recur in NetRequestTask, WorkspaceAction and
        /// Main.MainMessageEnum. For example, 158 is ACTION_RECYCLE_DELETE here,
        /// ECM_PERSONALCENTER_TRASH_DEL, GETPERSONALCENTERRSS_PERMANENTLYDELETERECYCLECONFIRM and
        /// doRecycleCompeleteDelSelecedNode, so renumbering one breaks the match with the other
        /// three.
        /// </summary>
        public const int ACTION_RECYCLE_CLEAR = 159;
        public const int ACTION_RECYCLE_DELETE = 158;
        public const int ACTION_RECYCLE_RECOVERY = 157;
        public const int ACTION_REFRESH_RECYCLE = 92;
        public const int ALL_FILE_SHARE = 1042;
        public const int CREATE_GROUP = 9;
        public const int ENTERPRISE_LIB_ACTION_EXIT = 99;
        public const int ENTER_GROUP = 153;
        public const int GROUP_ADD = 146;
        public const int GROUP_ADD_MEMBER = 149;
        public const int GROUP_DELETE = 148;
        public const int GROUP_DETAILS_DEL = 151;
        public const int GROUP_REFRESH = 152;
        public const int GROUP_RENAME = 150;
        public const int MEMU_EXIT_FILE_GROUP = 102;
        public const int MEMU_FFT_FILE_EXIT = 85;
        public const int MEMU_SHARE_EXIT = 81;
        public const int PCENTER_CLOUD_DOC = 78;
        public const int PCENTER_SHARE_FILE = 120;
        public const int SHOWGROUP = 87;
        /// <summary>
        /// SHOW_PATH and UPDATE_FILELIST_SHOW are both 1016, so they cannot appear as separate case
        /// labels in one switch, and a receiver checking either one also fires for the other.
        /// </summary>
        public const int SHOW_PATH = 1016;
        public const int UPDATE_FILELIST_SHOW = 1016;
    }
    /// <summary>
    /// Message ids sent to the file view. The low numbers overlap the command tables, for example
    /// FILE_OPEN 4 equals ActionCmdEnum.ACTION_FILE_OPEN and NetRequestTask.ECM_FILELIB_DOWNLOAD.
    /// </summary>
    public static class MsgType
    {
        public const int CLIPBOARD_COPY = 26;
        public const int CLIPBOARD_CTRLV = 27;
        public const int COPY_IMAGE_TO_APP_DIR = 1050;
        public const int COPY_TO_APP_DIR = 1051;
        public const int CREATE_NEW_SHARE_FOLDER = 131;
        public const int DOWNLOAD_FILES = 1053;
        public const int FILE_ADD_USER = 1054;
        public const int FILE_ADD_USERS = 127;
        public const int FILE_COMMON_OPEN = 5;
        public const int FILE_COPY = 8;
        public const int FILE_COPY_TO = 1056;
        public const int FILE_DELETE = 10;
        public const int FILE_DELETE_NOTIP = 11;
        /// <summary>
        /// FILE_DOWNLOAD 3 also equals ActionCmdEnum.ACTION_FILES_DOWNLOAD and
        /// EventCmdEnum.DownloadFile, so all three names select the same path.
        /// </summary>
        public const int FILE_DOWNLOAD = 3;
        public const int FILE_DOWNLOAD_MULTI = 1057;
        public const int FILE_EDIT_LOCAL = 6;
        /// <summary>
        /// FILE_FWD 37 equals RequestType.REQUEST_UPLOAD_FFT_FILE.
        /// </summary>
        public const int FILE_FWD = 37;
        public const int FILE_GO_CENTER = 1059;
        public const int FILE_MOVE = 7;
        public const int FILE_MOVE_TO = 115;
        public const int FILE_NEW_FOLDER = 1062;
        public const int FILE_NEW_OFFICE = 12;
        public const int FILE_OPEN = 4;
        public const int FILE_OPEN_DIRECT = 36;
        public const int FILE_OPEN_FOLDER = 21;
        /// <summary>
        /// FILE_REFRESH_ALL 79 equals MenuActionEnum.DOCUMENT_LIST.
        /// </summary>
        public const int FILE_REFRESH_ALL = 79;
        public const int FILE_REFRESH_ALL_LABEL = 80;
        public const int FILE_REFRESH_ROOT = 1017;
        public const int FILE_RENAME = 9;
        public const int FILE_SAVEAS = 1063;
        public const int FILE_SAVE_NEW_FOLDER = 1065;
        public const int FILE_SEND_INFO = 1064;
        public const int FILE_SHARE_BY_CLOUD = 14;
        public const int FILE_SHARE_BY_LAN = 34;
        public const int FILE_SHARE_CLOSE = 121;
        public const int FILE_SHARE_OPEN = 122;
        public const int FILE_SHARE_ROOT = 1015;
        public const int FILE_SHARE_USER = 15;
        public const int FILE_TO_SAFE = 114;
        /// <summary>
        /// OPEN_FOLDER_BY_ID 189 equals PageActionEnum.NAV_CURRENT_OBJECTS, ActionMenu.GoToSrc and
        /// ActionType.ACTION_LINK_SEE_SRC_FILE.
        /// </summary>
        public const int OPEN_FOLDER_BY_ID = 189;
        public const int OPEN_HISTORY_VERSION_DIALOG = 16;
        public const int OPEN_PICTURE_PREVIEW = 1070;
        public const int OPEN_VIDEO_PLAYER = 1071;
        public const int QRCODE_NEW_WINDOW = 46;
        public const int REFRESH = 28;
        public const int SELECT_UPLOAD_FILE = 1;
        public const int SELECT_UPLOAD_FILES_FROM_PLUGIN = 24;
        public const int SELECT_UPLOAD_FILES_NO_INCLUDE_FOLDERS = 22;
        public const int SELECT_UPLOAD_FOLDER = 2;
        public const int SHARE_CENTER = 1073;
        public const int SHARE_FILE_DELETE = 123;
        public const int SHARE_LINK = 128;
        /// <summary>
        /// UI_DO_REFRESH 29 equals ActionCmdEnum.ACTION_FILES_OPERATIONS.
        /// </summary>
        public const int UI_DO_REFRESH = 29;
        /// <summary>
        /// UI_REFRESH is 0, which is also the default value of an int. An id field that was never
        /// assigned therefore compares equal to it, and to
        /// NetRequestTask.PERSONAL_SPHERE_MYFILE_LIST and OwnerType.OWNER_PERSONAL.
        /// </summary>
        public const int UI_REFRESH = 0;
        public const int UI_SET_LABEL_ROOT_VIEW = 1018;
        public const int UI_SET_ROOT_VIEW = 1076;
        public const int UI_UPDATE_VIEW = 1077;
        /// <summary>
        /// UPLOAD_FILE 40 equals EventCmdEnum.UploadFile and
        /// RequestType.REQUEST_UPLOAD_FFTFILE_BYRELATEIONID.
        /// </summary>
        public const int UPLOAD_FILE = 40;
        public const int UPLOAD_FILES = 25;
    }
    /// <summary>
    /// Most of these values reappear in NetRequestTask, RequestType or the ActType enum, which
    /// pairs a local code with the request or action carrying the same number.
    /// </summary>
    public static class LocalCode
    {
        public const int CLOUD_FILE_TYPE = 1;
        /// <summary>
        /// COMPANY_FAVORITE 263 and COMPANY_LIB_CHANGE 265 equal
        /// NetRequestTask.COMPANY_LIB_AUDIT_FILE and COMPANY_LIB_EDIT_FILE, and also
        /// ActType.ACTION_SET_STAR_FLAG and ACTION_TURN_TO_NODE.
        /// </summary>
        public const int COMPANY_BROWSER_COLLECTED = 264;
        public const int COMPANY_FAVORITE = 263;
        public const int COMPANY_LIB_CHANGE = 265;
        public const int COMPAY_BANNER_ADD = 1033;
        /// <summary>
        /// COM_GETNEWPARENTFILE 248 equals NetRequestTask.COMPANY_LIB_FILE_LIST_QUERY, and
        /// COOPERTION_GETENTERCOOP 1034 below equals COOPERATION_FILE_VIEW_LIST.
        /// </summary>
        public const int COM_GETNEWPARENTFILE = 248;
        public const int COM_MENU_COMMENT = 270;
        public const int COM_MENU_FILE_ATTACHMENT_MANAGER = 255;
        public const int COM_MENU_LIB_ATTR = 266;
        public const int COM_MENU_LIB_BANNER = 1032;
        public const int COM_MENU_OUT_LIB = 254;
        public const int COM_OPEN_BROWSER_BANNER = 251;
        public const int COOPERATION_MENU_FILE_INTEGRATION = 242;
        public const int COOPERATION_MENU_NEW_COOPERATION = 240;
        public const int COOPERATION_MENU_SUBMIT_COOPERATION = 241;
        public const int COOPERATION_REFRESH = 239;
        public const int COOPERTION_GETENTERCOOP = 1034;
        public const int CP_MANAGE_VIEW_PERMISSIONS = 243;
        public const int CP_RE_ENTER = 244;
        /// <summary>
        /// FILELISTVIEW_SYNCHR_UPDATE 268 equals NetRequestTask.ECM_MAIN_FILESHARE_SHAREUPDATE and
        /// RequestType.REQUEST_UPLOADFILE_SUCC.
        /// </summary>
        public const int FILELISTVIEW_SYNCHR_UPDATE = 268;
        public const int SYNCFILE_BACKUP_REFRESH = 1036;
        public const int SYNCFILE_FILESIZE_FORBIDDEN = 1037;
    }
    /// <summary>
    /// Several entries here copy a number from another table instead of having one of their own.
    /// </summary>
    public static class WorkspaceAction
    {
        public const int GETANONYMOUSFILETRASHSHARE = 1083;
        /// <summary>
        /// GETFFTLIST_DELETE 184 equals ActionType.ACTION_FFT_TRANSFER_DELETE and
        /// NetRequestTask.PERSONAL_SPHERE_FILE_FAVCANCEL.
        /// </summary>
        public const int GETFFTLIST_DELETE = 184;
        public const int GETMYFFTLIST = 1084;
        public const int GETPERSONALCENTERRSS_CLEARRECYLCEFILE = 159;
        public const int GETPERSONALCENTERRSS_PERMANENTLYDELETERECYCLECONFIRM = 158;
        /// <summary>
        /// GET_FILE_LINK_INFO4 30 equals WebServiceID.WID_CREATE_OUTER_LINK and
        /// UITag.DIALOGTYPE_DIALOGFROM_BACKUPNEWFILE.
        /// </summary>
        public const int GET_FILE_LINK_INFO4 = 30;
        public const int QUERYFILETRASHSHARE = 1086;
        /// <summary>
        /// QUERYMYSUBFILESHARESTATE 1059 equals MsgType.FILE_GO_CENTER.
        /// </summary>
        public const int QUERYMYSUBFILESHARESTATE = 1059;
        public const int RENAMEFILE = 1088;
        public const int norsarel_FTP_URL = 1089;
    }
    internal partial class NetRequestTask
    {
        /// <summary>
        /// Request-type ids. They are reachable as NetRequestTask.NAME even though the class is
        /// internal, because const members are implicitly static.
        /// </summary>
        public const int COMPANY_LIB_AUDIT_FILE = 263;
        public const int COMPANY_LIB_EDIT_FILE = 265;
        public const int COMPANY_LIB_FILE_LIST_QUERY = 248;
        public const int COOPERATION_FILE_VIEW_LIST = 1034;
        public const int ECM_FILELIB_DOWNLOAD = 4;
        public const int ECM_LABEL_QUERY_FILE_LABEL_LIST = 55;
        /// <summary>
        /// ECM_LABEL_QUERY_LIST 48, ECM_MAIN_CREATE_FAV_LABEL 49 and
        /// ECM_LABEL_QUERY_FILE_LABEL_LIST 55 equal the label actions ACTION_GO_LABEL,
        /// ACTION_LABLE_CREATE and ACTION_LABLE_ADD_LABEL_LIST.
        /// </summary>
        public const int ECM_LABEL_QUERY_LIST = 48;
        public const int ECM_MAIN_CHAT_SHOWFILE = 105;
        public const int ECM_MAIN_CREATE_FAV_LABEL = 49;
        public const int ECM_MAIN_FFT_PASSFILES = 104;
        public const int ECM_MAIN_FILESHARE_COOPERATION = 119;
        public const int ECM_MAIN_FILESHARE_MYSHARE = 107;
        public const int ECM_MAIN_FILESHARE_SHAREME_FILE = 120;
        public const int ECM_MAIN_FILESHARE_SHAREUPDATE = 268;
        public const int ECM_MAIN_GETFILEBYFOLDER = 39;
        public const int ECM_PERSONALCENTER_FAV_DELETE = 11;
        public const int ECM_PERSONALCENTER_FAV_SHAREFILE = 1080;
        public const int ECM_PERSONALCENTER_FILELINK_LIST = 141;
        public const int ECM_PERSONALCENTER_MIDDLE_RECOVERY = 157;
        /// <summary>
        /// MYFILES_DELETE 10, RENAME 9 and NEWFOLDER 12 equal MsgType.FILE_DELETE, FILE_RENAME and
        /// FILE_NEW_OFFICE.
        /// </summary>
        public const int ECM_PERSONALCENTER_MYFILES_DELETE = 10;
        public const int ECM_PERSONALCENTER_MYFILES_LIST = 106;
        public const int ECM_PERSONALCENTER_MYFILES_NEWFOLDER = 12;
        public const int ECM_PERSONALCENTER_MYFILES_RENAME = 9;
        public const int ECM_PERSONALCENTER_MYTRASH = 156;
        public const int ECM_PERSONALCENTER_OUTER_CREATE = 182;
        /// <summary>
        /// This entry is defined as ActionType.ACTION_LINK_MY, so it is 126 and follows that entry
        /// if it is ever renumbered, as long as dependent code is rebuilt.
        /// </summary>
        public const int ECM_PERSONALCENTER_RECEVIE_SHARE_FILE = ActionType.ACTION_LINK_MY;
        public const int ECM_PERSONALCENTER_TRASH_CLEAR_ALL = 159;
        public const int ECM_PERSONALCENTER_TRASH_DEL = 158;
        public const int FILE_SHARE_DATALIMIT = 45;
        public const int PERSONAL_SPHERE_FILE_FAVCANCEL = 184;
        /// <summary>
        /// Zero is also MsgType.UI_REFRESH and the int default, so a request whose type was never
        /// set looks like this one.
        /// </summary>
        public const int PERSONAL_SPHERE_MYFILE_LIST = 0;
        public const int PUBLIC_SPHERE_CURREN_VIEW = 185;
        public const int SEARCH_BY_TAG = 214;
        public const int SEARCH_BY_TEXT = 213;
        public const int TRANSFER_INNER_CONFIRM = 188;
        public const int TRANSFER_INNER_FILE_LIST = 144;
        public const int USER_DISKSPACE = 209;
        public const int WORKSPACE = 241;
        public const int WORKSPACE_CONVERT_SAVE = 1082;
    }
    /// <summary>
    /// Dialog and message-box tags. The small values overlap action ids: 52 is also
    /// ActionType.ACTION_LABLE_CANCLE, 54 ACTION_LIST_LABEL, and 27 MsgType.CLIPBOARD_CTRLV. A
    /// callback must know which kind of id it received before comparing.
    /// </summary>
    public static class UITag
    {
        public const int DELETERECEIVEDSHARE_MSGBX = 1090;
        public const int DIALOGTYPE_BACKUPNEWFILE = 31;
        public const int DIALOGTYPE_CHOOICESHAREDIALOG_SHAREFILE = 1091;
        public const int DIALOGTYPE_CREATENEWFILEDIALOG = 1092;
        public const int DIALOGTYPE_CREATENEWFOLDERDIALOG = 1093;
        public const int DIALOGTYPE_DIALOGFORM_CLOSE_LINK = 1094;
        public const int DIALOGTYPE_DIALOGFORM_FRESH_MYSHARE = 1095;
        /// <summary>
        /// DIALOGTYPE_DIALOGFROM_BACKUPNEWFILE 30 and DIALOGTYPE_BACKUPNEWFILE 31 are separate
        /// values and cannot be used in place of each other.
        /// </summary>
        public const int DIALOGTYPE_DIALOGFROM_BACKUPNEWFILE = 30;
        public const int DIALOGTYPE_FILEEXPIREDIALOG = 1096;
        public const int DIALOGTYPE_FILESYNCCENTERDIALOG = 1097;
        public const int DIALOGTYPE_MESSAGEBOX_CANCELBACKUPFILE = 54;
        public const int DIALOGTYPE_MESSAGEBOX_CLEARRECYCLEALL = 51;
        public const int DIALOGTYPE_MESSAGEBOX_DELETEBACKUPFILE = 52;
        public const int DIALOGTYPE_MESSAGEBOX_DOWNLOADOFFICE = 44;
        public const int DIALOGTYPE_MESSAGEBOX_RECOVERFILE = 53;
        public const int DIALOGTYPE_MESSAGEBOX_RECOVERFILE_SUCCESSALL = 50;
        public const int DIALOGTYPE_MESSAGEBOX_SENDSHARELINK = 1103;
        public const int DIALOGTYPE_PERSONALCOLLECTIONDIALOG = 1104;
        public const int DIALOGTYPE_RENAMEDIALOG = 1105;
        public const int DIALOGTYPE_RENAMEFILEDIALOG = 1106;
        public const int DIALOGTYPE_SAVELABELDIALOG = 1107;
        /// <summary>
        /// DIALOGTYPE_SENDFILEDIRECTLY 25 equals MsgType.UPLOAD_FILES.
        /// </summary>
        public const int DIALOGTYPE_SENDFILEDIRECTLY = 25;
        public const int DIALOGTYPE_SHARELINKDIALOG = 1109;
        public const int DIALOGTYPE_SHOWMYAPPLY = 27;
        public const int DLG_FFT_FILE_DOWN = 1111;
        public const int DLG_FFT_FILE_FORWARD = 1112;
        public const int DLG_FFT_FILE_SAVE = 1113;
        public const int DLG_FTP_SET_RESULT = 1114;
        public const int DLG_FTP_SHOW_LIST = 1115;
        public const int DLG_FTP_SHOW_LIST_RESULT = 1116;
        public const int DLG_INFO_MSG_NOTICE = 1117;
        public const int DLG_INFO_MSG_NOTICE_ENCRY = 1118;
        public const int DLG_INFO_MSG_NOTICE_SHARELINK = 1119;
        public const int DLG_OPERATOR_MSG_NOTICE = 1120;
        public const int DLG_SEND_FFT_FILE = 1121;
        public const int DLG_SEND_FFT_FILE_RESULT = 1122;
        public const int DLG_SEND_NET_FILE = 1123;
        public const int DLG_SEND_NET_FILE_RESULT = 1124;
        public const int IMFormCallback_SW_RESTORE = 1125;
        public const int UPDATE_FILE_ATTRIBUTE = 1126;
    }
    /// <summary>
    /// Dialog kinds. Entries set to a UITag constant make the dialog type and its result tag the
    /// same number. For example, CreateFile resolves to 1092, so a result carrying
    /// DIALOGTYPE_CREATENEWFILEDIALOG matches it.
    /// </summary>
    public static class DialogType
    {
        public const int ADVANCE_CREATE_GROUP = 1127;
        public const int CREATE_DLG = 1128;
        public const int CREATE_DLG1 = 1129;
        public const int CopyImageToAppDir = 1130;
        public const int CopyToAppDir = 1131;
        public const int CreateFile = UITag.DIALOGTYPE_CREATENEWFILEDIALOG;
        public const int CreateFolder = UITag.DIALOGTYPE_CREATENEWFOLDERDIALOG;
        public const int FILE_SEARCH_DIALOG_DOWNLOAD = 1132;
        public const int GROUP_DETAIL_ADD_MEMBER = 1133;
        public const int LanShare = UITag.DLG_FTP_SET_RESULT;
        public const int OpenPicturePreview = 1134;
        public const int OpenVideoPlayer = 1135;
        public const int RENAME_GROUP = 1136;
        public const int RenameFile = UITag.DIALOGTYPE_RENAMEDIALOG;
        /// <summary>
        /// Save and SaveAs are both DLG_FFT_FILE_SAVE (1113), so a receiver cannot tell them apart
        /// by this value alone.
        /// </summary>
        public const int Save = UITag.DLG_FFT_FILE_SAVE;
        public const int SaveAs = UITag.DLG_FFT_FILE_SAVE;
        public const int SendFFT = UITag.DLG_SEND_FFT_FILE_RESULT;
        public const int ShareAddUser = 1138;
        public const int ShareLink = UITag.DIALOGTYPE_SHARELINKDIALOG;
        public const int ShareUser = UITag.DIALOGTYPE_CHOOICESHAREDIALOG_SHAREFILE;
        public const int UploadSharePass = UITag.DLG_FTP_SHOW_LIST;
    }
    /// <summary>
    /// Every entry except DEL_GROUP, Download and REMOVE_GROUP_DETAIL borrows a UITag value.
    /// CREATE_FFT_DLG becomes 27, the same number as MsgType.CLIPBOARD_CTRLV.
    /// </summary>
    public static class DlgType
    {
        public const int CLOSE_DIALOG_LINK_CALLBACK = UITag.DIALOGTYPE_DIALOGFORM_CLOSE_LINK;
        public const int CREATE_FFT_DLG = UITag.DIALOGTYPE_SHOWMYAPPLY;
        public const int CREATE_LABEL_DLG = UITag.DIALOGTYPE_SAVELABELDIALOG;
        public const int DEL_GROUP = 1140;
        public const int Download = 1141;
        /// <summary>
        /// EDIT_SHARE_LINK_DLG 187 equals ActionMenu.CreateLinkFrm, ActionType.ACTION_LINK_COPY and
        /// WebServiceID.WID_UPDATE_OUTER_LINK.
        /// </summary>
        public const int EDIT_SHARE_LINK_DLG = 187;
        public const int EDIT_SHARE_LINK_DLG_CALLBACK = UITag.DIALOGTYPE_DIALOGFORM_FRESH_MYSHARE;
        public const int REMOVE_GROUP_DETAIL = 1143;
    }
    public static class ACTIONS
    {
        public const int ACTION_SEARCHLABEL_LIST = 215;
        public const int ACTION_SHARECENTER_SHAREME = 81;
    }
    /// <summary>
    /// Group requests use unique numbers from 1146 to 1151. The others equal entries elsewhere: 268
    /// is LocalCode.FILELISTVIEW_SYNCHR_UPDATE, 40 is MsgType.UPLOAD_FILE and 37 is
    /// MsgType.FILE_FWD.
    /// </summary>
    public static class RequestType
    {
        public const int CREATE_GROUP_MANAGE = 1146;
        public const int DEL_GROUP = 1147;
        public const int DEL_GROUP_DETAIL = 1148;
        public const int ENTER_GROUPLIST = 1149;
        public const int GET_GROUPLIST = 1150;
        public const int RENAME_GROUP = 1151;
        public const int REQUEST_DOWNLOAD_CREATEFILEATTACH = 256;
        public const int REQUEST_DOWNLOAD_EXCHANGEFILEATTACH = 257;
        public const int REQUEST_UPLOADFILE_SUCC = 268;
        public const int REQUEST_UPLOAD_FFTFILE_BYRELATEIONID = 40;
        public const int REQUEST_UPLOAD_FFT_FILE = 37;
    }
    /// <summary>
    /// Command ids that mirror MsgType for the same operations: copy 8, cut 7, rename 9, delete 10,
    /// new 12, history 16. The ActType enum below repeats these as typed values.
    /// </summary>
    public static class ActionCmdEnum
    {
        public const int ACTION_CANCEL_LABEL = 52;
        public const int ACTION_CP_FILE = 8;
        public const int ACTION_CUT_FILE = 7;
        public const int ACTION_FILES_DOWNLOAD = 3;
        public const int ACTION_FILES_OPERATIONS = 29;
        public const int ACTION_FILES_UPLOAD = 1;
        public const int ACTION_FILE_DEL = 10;
        public const int ACTION_FILE_OPEN = 4;
        public const int ACTION_FILE_RENAME = 9;
        public const int ACTION_FOLD_UPLOAD = 2;
        public const int ACTION_HISTORY_VERSION = 16;
        public const int ACTION_LABEL_MANAGE = 53;
        /// <summary>
        /// ACTION_LOCK_SAFEBOX 82 equals MenuActionEnum.SHOW_SAFE_BOX, ACTION_ID.SECRETCABFILE_LOCK
        /// and ACTION_ID_NEW.NAVIGATION_TO_SECRETCAB.
        /// </summary>
        public const int ACTION_LOCK_SAFEBOX = 82;
        public const int ACTION_NEW_FILEORFOLD = 12;
        public const int ACTION_NEW_LABEL = 49;
        public const int ACTION_READONLY = 5;
        public const int ACTION_STICK_LABEL = 55;
        public const int ACTION_TRANSFER_PUBLIC = 115;
        public const int ACTION_WRITE = 6;
    }
    /// <summary>
    /// Link menu ids 187 to 192. ShowLinkArea 192 is the only one without a matching ActionType
    /// link entry.
    /// </summary>
    public static class ActionMenu
    {
        public const int CloseFileLink = 188;
        public const int CopyLinkAddress = 190;
        public const int CreateLinkFrm = 187;
        public const int GoToSrc = 189;
        public const int ShowLinkArea = 192;
        public const int TestLink = 191;
    }
    /// <summary>
    /// Refresh 76 equals ACTION_ID.ACTION_LIST_REFRESH and MainAction.ACTION_REFRESH_NOTICE, and
    /// Open 4 equals MsgType.FILE_OPEN.
    /// </summary>
    public static class CloudFileAction
    {
        public const int AutobackupSet = 221;
        public const int Backup = 217;
        public const int BackupDelete = 219;
        public const int BackupHis = 224;
        public const int BackupRecover = 218;
        public const int CancelAutoBakcup = 222;
        public const int Open = 4;
        public const int Refresh = 76;
    }
    public static class EventCmdEnum
    {
        public const int DownloadFile = 3;
        public const int UploadFile = 40;
    }
    public static class MyCloudCommand
    {
        public const int SEARCHSETTING_HIDE = 210;
    }
    /// <summary>
    /// These two fill 165 and 166, numbers inside ActionResource's range of 160 to 173 that
    /// ActionResource does not use, so the sync ids do not collide with each other.
    /// </summary>
    public static class eAction
    {
        public const int ACTION_SYNCFILE_PAUSEALLRUNNING = 165;
        public const int ACTION_SYNCFILE_RESTARTPAUSING = 166;
    }
    public static class ActionResource
    {
        public const int BackupRecovery = 169;
        public const int DeleteSync = 167;
        public const int DeleteSyncPassword = 172;
        public const int LockSync = 173;
        public const int OpenLocalSyncDirectory = 161;
        public const int SetSyncPassword = 171;
        public const int ShowCreateSyncDirectory = 160;
        public const int SyncFileManagerViewPauseSync = 163;
        public const int SyncFileManagerViewResumeSync = 164;
        public const int UpdateSyncPassword = 170;
    }
    public static class MainAction
    {
        public const int ACTION_REFRESH_NOTICE = 76;
        public const int ACTION_SHOW_NOTICE_VIEW = 193;
    }
    public static class TaskManage
    {
        public const int REQUEST_TYPE_DOWNLOADNOTICE = 1160;
        public const int REQUEST_TYPE_FINDRECEIVENOTICE = 1161;
        public const int REQUEST_TYPE_READRECEIVENOTICE = 1162;
    }
    public static class GroupType
    {
        public const int GROUPNAME = 1;
    }
    public static class SyncRequestType
    {
        public const int CANCLE_CREATE = 1164;
        public const int CREATE_DEPT_SHARE = 1165;
        public const int CREATE_SYNC_SHARE = 1166;
    }
    public static class IMsgboxCallbackType
    {
        public const int FOLDER_MERGE = 1167;
    }
    public static class MenuActionEnum
    {
        public const int DOCUMENT_LIST = 79;
        public const int FFT_FILE = 101;
        public const int SHARE_CENTER_FILE = 81;
        public const int SHOW_SAFE_BOX = 82;
    }
    public static class PageActionEnum
    {
        public const int NAV_CURRENT_OBJECTS = 189;
    }
    /// <summary>
    /// OWNER_PERSONAL is 0, the int default, so an owner type that was never assigned reads as
    /// personal.
    /// </summary>
    public static class OwnerType
    {
        public const int OWNER_GROUP = 6;
        public const int OWNER_PERSONAL = 0;
        public const int OWNER_SAFEBOX = 3;
    }
    public static class SearchType
    {
        public const int CONTENT = 2;
    }
    public static class WebServiceID
    {
        public const int WID_CREATE = 1173;
        public const int WID_CREATE_OUTER_LINK = 30;
        public const int WID_UPDATE_OUTER_LINK = 187;
    }
    /// <summary>
    /// ACTION_SEARH_SETTING 210 equals MyCloudCommand.SEARCHSETTING_HIDE, and RECYCLEBIN_ADD 11
    /// equals MsgType.FILE_DELETE_NOTIP and NetRequestTask.ECM_PERSONALCENTER_FAV_DELETE.
    /// </summary>
    public static class ACTION_ID
    {
        public const int ACTION_GO_BACK = 74;
        public const int ACTION_GO_FORWARD = 75;
        public const int ACTION_LIST_REFRESH = 76;
        public const int ACTION_SEARCH_HISTORY_TEXT = 1176;
        public const int ACTION_SEARCH_TEXT = 77;
        public const int ACTION_SEARH_SETTING = 210;
        public const int RECYCLEBIN_ADD = 11;
        public const int SECRETCABFILE_LOCK = 82;
        public const int SHIFT_RECYCLE_ADD = 1179;
    }
    public static class ChangeType
    {
        public const int BACKUP = 1180;
        public const int CHECKINFILE_SHOW = 1181;
        public const int CLOUDFILE_SHOW = 1182;
        public const int COMPOST_VIEW = 1183;
        public const int FILELINK_SHOW = 1184;
        public const int GROUPMANAGE_SHOW = 1185;
        public const int NOTICE_SHOW = 1186;
        public const int TEMPLATEFILE_SHOW = 1187;
        public const int TRANFSER_SHOW = 1188;
    }
    public static class TaskActionType
    {
        public const int FILE_UPLOAD_COMMON = 1189;
    }
    public static class NodeTypeEnum
    {
        public const int USER = 4;
    }
    public static class EnumNetRequestType
    {
        public const int CREATE_NUMBER_GROUP = 1190;
        public const int EDIT_NUMBER_GROUP = 1191;
    }
    public static class GroupChatActionType
    {
        public const int CREATE_FFT_LINK_SHARE = 1192;
    }
    public static class ACTION_ID_NEW
    {
        /// <summary>
        /// OPEN_TRANSFER 85 equals ActionType.MEMU_FFT_FILE_EXIT.
        /// </summary>
        public const int MY_BACKUP_NAVIGATE = 95;
        public const int NAVIGATION_TO_SECRETCAB = 82;
        public const int OPEN_TRANSFER = 85;
    }
    public static class eNetRequest
    {
        public const int GET_DIRECTORY_SYNC_LIST = 1194;
    }
    public static class SEARCH_REQUEST_TYPE
    {
        public const int GET_HISTORY = 1195;
    }
    public static class MsgboxTypes
    {
        public const int MSG_DELETE_LABEL = 1196;
    }
    public static class CommandID
    {
        public const int N_GET_DEPARTMENT_TREE = 1197;
    }
    public static class RequestTypes
    {
        public const int LOAD_FINISH_FILELABEL_LIST = 1198;
    }
    /// <summary>
    /// Typed form of the file actions. Its values equal the int constants above, for example
    /// ACTION_COPY 8 and ActionCmdEnum.ACTION_CP_FILE, but comparing against an int needs an
    /// explicit cast such as (int)ActType.ACTION_COPY.
    /// </summary>
    public enum ActType { ACTION_ATTACHMENT = 255, ACTION_COPY = 8, ACTION_CUT = 7, ACTION_DATA_AUTHORITY_MANAGE = 250, ACTION_DELETE = 10, ACTION_DOWNLOAD = 254, ACTION_EDIT = 6, ACTION_FILE_ATTRIBUTE = 266, ACTION_HISTORYVERSION = 16, ACTION_LIB_SETTING = 251, ACTION_LOG = 270, ACTION_NEW_FILE = 12, ACTION_OPEN = 4, ACTION_READONLY = 5, ACTION_RENAME = 9, ACTION_SET_STAR_FLAG = 263, ACTION_TURN_TO_NODE = 265, ACTION_UPLOAD_FILE = 1, ACTION_UPLOAD_FOLDER = 2 }
}
namespace MobileCloud.Main
{
    /// <summary>
    /// Same recovery, delete and clear numbers, 157 to 159, as ActionType's recycle entries, so a
    /// main-window message and a recycle action with equal values reach one handler.
    /// </summary>
    public static class MainMessageEnum
    {
        public const int doRecoverySelecedNode = 157;
        public const int doRecycleCompeleteDelSelecedNode = 158;
        public const int doRecycleDelAllRecycleFile = 159;
    }
}
