/*
 * Defines named integer codes for actions and buttons as compile-time constants, grouped by
 * feature area, with prefixes ACTION_, BTN_ and a few BIN_ sharing one number space. The values
 * run from 0 to 275 and each number is used once. Blocks mostly rise in order down the file, but
 * ACTION_COOPERATION_CLOSE holds 275 while sitting among the 230s. Because every member is const,
 * C# copies each value into any assembly compiled against it, so renumbering a code means
 * rebuilding those assemblies too.
 */
namespace MobileCloud
{
    /// <summary>
    /// The class has only public const int fields and no instance state, so members are reached
    /// through the type name. It is not static, so the implicit public constructor still allows
    /// empty instances.
    /// </summary>
    public class ActionConstant
    {
        /// <summary>
        /// Zero is a real code here, so a default-initialised int compares equal to
        /// ACTION_FILE_LIST. A marker meaning "no action" has to lie outside 0 to 275.
        /// </summary>
        public const int ACTION_FILE_LIST = 0;
        public const int ACTION_FILE_UPLOAD = 1;
        public const int ACTION_FOLD_UPLOAD = 2;
        public const int ACTION_FILE_DOWNLOAD = 3;
        public const int ACTION_FILE_OPEN = 4;
        public const int ACTION_FILE_READONLY = 5;
        public const int ACTION_FILE_EDIT = 6;
        public const int ACTION_FILE_CUT = 7;
        public const int ACTION_FILE_COPY = 8;
        public const int ACTION_FILE_RENAME = 9;
        public const int ACTION_FILE_DELETE = 10;
        public const int ACTION_FILE_DELETESBOX = 11;
        public const int ACTION_FILE_NEW = 12;
        public const int ACTION_DRAGFOLDER_NEW = 13;
        public const int ACTION_FILE_FAST_TRANSFER = 14;
        public const int ACTION_FILE_ADD_SHARE = 15;
        public const int ACTION_FILE_HISTORY_VERSION = 16;

        /// <summary>
        /// Blank lines separate groups but never skip a number: this continues directly from 16 at
        /// ACTION_FILE_HISTORY_VERSION.
        /// </summary>
        public const int ACTION_FILE_HISTORY_VERSION_BY_SERVICE = 17;
        public const int ACTION_FILE_RESTORE = 18;
        public const int ACTION_SYNCHRONOUS = 19;
        public const int ACTION_FLODER_NEW = 20;
        public const int ACTION_FLODER_OPEN = 21;

        /// <summary>
        /// 拖拽上传
        /// </summary>
        public const int ACTION_FILE_DARGUPLOAD = 22;

        /// <summary>
        /// 拖拽上传文件夹
        /// </summary>
        public const int ACTION_FLODER_DARGUPLOAD = 23;

        /// <summary>
        /// 拖拽上传文件和文件夹
        /// </summary>
        public const int ACTION_FILE_FLODER_DARGUPLOAD = 24;
        /// <summary>
        /// The drag, paste and transfer codes resume at 25, right after the three documented
        /// drag-upload codes 22 to 24. Those three sit between ACTION_FLODER_OPEN (21) and this
        /// line, so the run 0 to 56 has no holes.
        /// </summary>
        public const int ACTION_FILE_DARGDOWNLOAD = 25;
        public const int ACTION_FILE_PASTE = 26;
        public const int ACTION_FILE_PASTDOWNLOAD = 27;
        public const int ACTION_FILE_Refresh = 28;
        public const int ACTION_FILE_ReLoad = 29;
        public const int ACTION_FILE_LinkShare = 30;
        public const int ACTION_FILE_FTP = 31;
        public const int ACTION_FILE_CFTP = 32;
        public const int ACTION_FILE_CLinkShare = 33;
        public const int ACTION_FILE_FTPSEND = 34;

        public const int ACTION_FILE_FTPSAVE = 35;
        public const int ACTION_FILE_SAVE = 36;

        public const int ACTION_FILE_FOWARD = 37;

        public const int ACTION_FILE_RECEIVEOPEN = 38;

        public const int ACTION_FILE_RECEIVELISTINFO = 39;
        public const int ACTION_FILE_RECEIVEUPLOAD = 40;
        public const int ACTION_RECEIVE_DOWNLOAD = 41;
        public const int ACTION_FILE_FOWARD_LOCAL = 42;
        public const int ACTION_FFT_SEARCH = 43;
        public const int ACTION_MYRECEIVE_SEARCH = 44;
        public const int ACTION_CHECK_UPLOADPWD = 45;
        public const int ACTION_QRCODE = 46;

        /// <summary>
        /// Label operations take the contiguous block 47 to 56, including the two file-label codes
        /// 55 and 56 declared further down.
        /// </summary>
        public const int ACTION_LABEL_PARAMS = 47;
        public const int ACTION_LABEL_USER_ALL = 48;
        public const int ACTION_LABEL_NEW = 49;
        public const int ACTION_LABEL_DELETE = 50;
        public const int ACTION_LABEL_ALTER = 51;
        public const int ACTION_LABEL_CANCEL = 52;
        public const int ACTION_LABEL_MANAGE = 53;
        //标签列表
        public const int ACTION_LABEL_FEILS = 54;

        /*新增:给文件添加标签*/
        public const int ACTION_LABEL_FILE_ADD_LABEL = 55;
        /*新增:给文件取消标签*/
        public const int ACTION_LABEL_FILE_CANCAL_LABEL = 56;

        /// <summary>
        /// ACTION_SHARE (57) and ACTION_LINK (58) are single codes. The detailed share and link
        /// operations live far later, at 119 to 140 and 187 to 192.
        /// </summary>
        public const int ACTION_SHARE = 57;
        public const int ACTION_LINK = 58;

        /// <summary>
        /// Window state codes 59 to 62 are followed directly by the three dialog codes 63 to 65 in
        /// the same run.
        /// </summary>
        public const int ACTION_WINDOW_MAX = 59;
        public const int ACTION_WINDOW_MIN = 60;
        public const int ACTION_WINDOW_NORMAL = 61;
        public const int ACTION_WINDOW_CLOSE = 62;
        public const int ACTION_SHOW_SET_DIALOG = 63;
        public const int ACTION_SHOW_ICON_DIALOG = 64;
        public const int ACTION_SHOW_MSG_DIALOG = 65;

        /// <summary>
        /// The sort keys form one unbroken run, 66 to 69. A test such as value &gt;= 66 &amp;&amp;
        /// value &lt;= 69 is true for exactly these four codes.
        /// </summary>
        public const int ACTION_SORT_TYPE_FILENAME = 66;
        public const int ACTION_SORT_TYPE_SIZE = 67;
        public const int ACTION_SORT_TYPE_FILETYPE = 68;
        public const int ACTION_SORT_TYPE_MTIME = 69;

        /// <summary>
        /// The view-mode codes are 70 to 73, but ACTION_FILE_VIEW_SELECET is 145. A range check
        /// over 70 to 73 does not include it.
        /// </summary>
        public const int ACTION_FILE_VIEW_SUPER_ICON = 70;
        public const int ACTION_FILE_VIEW_BIG_ICON = 71;
        public const int ACTION_FILE_VIEW_NORMAL_ICON = 72;
        public const int ACTION_FILE_VIEW_DETAIL_INFO = 73;

        /// <summary>
        /// BTN_ codes start at 74 and continue the same sequence as the ACTION_ codes. An int
        /// holding one of these values can only be told apart by its number, never by its prefix.
        /// </summary>
        public const int BTN_TOOLBAR_PREVIOUS = 74;
        public const int BTN_TOOLBAR_NEXT = 75;
        public const int BTN_TOOLBAR_UPDATE = 76;
        public const int BTN_TOOLBAR_FIND = 77;

        /// <summary>
        /// The navigation codes run 78 to 99 without gaps. BIN_RECYCLE_SELECT (92) sits among them
        /// under a BIN_ prefix but still follows the same numbering.
        /// </summary>
        public const int BTN_PERSONAL_CENTER = 78;
        public const int BTN_MY_CLOUD_FILE = 79;
        public const int BTN_MY_LABEL = 80;
        public const int BTN_SHARE_CENTER = 81;
        public const int BTN_SAFE_BOX = 82;
        public const int BTN_SAFE_BOX_MY_BOX = 83;
        public const int BTN_SAFE_BOX_MY_LABEL = 84;
        public const int BTN_TRANSFER_FFT = 85;
        public const int BTN_FILE_LINK = 86;

        public const int BTN_GROUP_MANAGE = 87;
        public const int BTN_HOME = 88;
        public const int BTN_SYNCHRONOUS_MANAGE = 89;
        public const int BTN_RECYCLE_BIN = 90;
        public const int BTN_HOME_INFORMATIN = 91;
        public const int BIN_RECYCLE_SELECT = 92;
        public const int BTN_HOME_NOTICE = 93;
        public const int BTN_HOME_REMIND = 94;

        public const int BTN_MY_BACKUP = 95;

        public const int BTN_COOPERATION = 96;

        public const int BTN_COOPERATION_DOING = 97;

        public const int BTN_COOPERATION_CLOSED = 98;
        public const int BTN_ENTERPRISEFLIE = 99;

        /// <summary>
        /// BIN_ prefixed codes occupy 100 to 108. ACTION_ numbering picks up again at 109 with no
        /// overlap.
        /// </summary>
        public const int BIN_FILE_SHLINK = 100;

        public const int BIN_FILE_FTPSEND = 101;
        public const int BIN_FILE_MYRECYEVE = 102;
        public const int BIN_FILE_RECEIVELIST = 103;

        /// <summary>
        /// The four _SPECIFY codes are 104 to 107. Each is a separate value from its counterpart
        /// without the suffix, for example BIN_FILE_FTPSEND is 101 while BIN_FILE_FTPSEND_SPECIFY
        /// is 104.
        /// </summary>
        public const int BIN_FILE_FTPSEND_SPECIFY = 104; 
        public const int BIN_FILE_MYRECYEVE_SPECIFY = 105;
        public const int BIN_FILE_MYCLOUD_SPECIFY = 106; 
        public const int BIN_FILE_MYSHARE_SPECIFY = 107; 

        public const int BIN_MORE = 108;

        /// <summary>
        /// Safe-box codes fill 109 to 118. BTN_SAFE_BOX (82) and the status and timeout codes 232
        /// to 234 are elsewhere in the sequence.
        /// </summary>
        public const int ACTION_SAFE_ENTER = 109;

        public const int ACTION_SAFE_MY_DOCUMENT_LIST = 110;

        public const int ACTION_SAFE_MY_LABEL_LIST = 111;
        public const int ACTION_SAFE_LOCK = 112;
        public const int ACTION_SAFE_ALTER_PASS_WORD = 113;

        public const int ACTION_SAFE_TURN_IN = 114;
        public const int ACTION_SAFE_TURN_OUT = 115;
        public const int ACTION_SAFE_FILE_NODE = 116;
        public const int ACTION_SAFE_SET_PWD = 117;
        public const int ACTION_SAFE_SHIFT_DELETE = 118;

        /// <summary>
        /// Share-centre codes run 119 to 140 in one contiguous stretch, split by blank lines only
        /// for reading.
        /// </summary>
        public const int ACTION_SHARE_CENTER = 119;
        public const int ACTION_SHARE_CENTER_FILE = 120;
        public const int ACTION_SHARE_CLOSE = 121;
        public const int ACTION_SHARE_OPEN = 122;
        public const int ACTION_SHARE_DELETE = 123;

        public const int ACTION_SHARE_MY_SHARE = 124;
        public const int ACTION_SHARE_OTHER_SHARE = 125;
        public const int ACTION_SHARE_MY_LINK = 126;

        public const int ACTION_SHARE_ALTER_SHARE = 127;
        public const int ACTION_SHARE_SET_PERMISSION = 128;
        public const int ACTION_SHARE_CANCEL_SHARE = 129;

        public const int ACTION_SHARE_TURN_SRC = 130;
        public const int ACTION_SHARE_NEW = 131;
        public const int ACTION_SHARE_COPY = 132;
        public const int ACTION_SHARE_DOWNLOAD = 133;

        public const int ACTION_SHARE_ALTER_LINK = 134;
        public const int ACTION_SHARE_COPY_LINK = 135;
        public const int ACTION_SHARE_CLOSE_LINK = 136;
        public const int ACTION_SHARE_TO_USER = 137;
        public const int ACTION_SHARE_LINK_TO_USER = 138;
        public const int ACTION_SHARE_SAVE_LINK = 139;
        public const int ACTION_SHARE_ENTER_SHARE_FOLD = 140;

        /// <summary>
        /// Codes with FFT in the name are spread out: ACTION_FFT_SEARCH is 43, BTN_TRANSFER_FFT is
        /// 85, these three are 141 to 143, and the ACTION_FFT_ block is 180 to 186.
        /// </summary>
        public const int ACTION_FFT_LIST = 141;
        public const int ACTION_ADD_FILE_TO_FFT = 142;
        public const int ACTION_ADD_FILE_TO_NEW_FFT = 143;

        public const int ACTION_RECEIVE_LIST = 144;

        public const int ACTION_FILE_VIEW_SELECET = 145;

        /// <summary>
        /// Group codes cover 146 to 153. ACTION_GROUP_APPLY is the outlier at 267.
        /// </summary>
        public const int ACTION_GROUP_NEW = 146;
        public const int ACTION_GROUP_NEW_CHILD = 147;
        public const int ACTION_GROUP_DELETE = 148;

        public const int ACTION_GROUP_MEMBER_MANAGE = 149;
        public const int ACTION_GROUP_RENAME = 150;
        public const int ACTION_GROUP_REMOVE_MEMBER = 151;

        public const int ACTION_GROUP_LIST = 152;
        public const int ACTION_GROUP_MEMBER_LIST = 153;

        public const int ACTION_USER_TREE_DATA = 154;
        public const int ACTION_DEPARTMENT_TREE_DATA = 155;

        /// <summary>
        /// Recycle-bin codes are 156 to 159. The recycle buttons are separate values,
        /// BTN_RECYCLE_BIN 90 and BIN_RECYCLE_SELECT 92.
        /// </summary>
        public const int ACTION_RECYCLE_FILES = 156;
        public const int ACTION_RECYCLE_RECOVERY = 157;
        public const int ACTION_RECYCLE_SHIFT_DELETE = 158;
        public const int ACTION_RECYCLE_CLEAR = 159;

        /// <summary>
        /// Sync codes fill 160 to 179. The ones declared below with their own comments continue the
        /// same run through ACTION_UPDATE_PATH_SHOW at 179.
        /// </summary>
        public const int ACTION_SYNC_CREATE_NEW_SYNC = 160;
        public const int ACTION_SYNC_OPEN_LOCAL_PATH = 161;
        public const int ACTION_SYNC_AKEY_TO_SYNC = 162;
        public const int ACTION_SYNC_PAUSE = 163;
        public const int ACTION_SYNC_RECOVERY = 164;
        public const int ACTION_SYNC_PAUSE_ALL = 165;
        public const int ACTION_SYNC_RECOVERY_ALL = 166;

        /*取消比对*/
        public const int ACTION_SYNC_CANCEL = 167;

        /*立即比对*/
        public const int ACTION_SYNC_START = 168;

        /*立即还原*/
        public const int ACTION_SYNC_BACKUP_RECOVERY = 169;

        /*更新锁定密码*/
        public const int ACTION_SYNC_UPDATE_PASSWORD = 170;
        /*锁定同步*/
        public const int ACTION_SYNC_SET_PASSWORD = 171;

        /*删除锁定密码*/
        public const int ACTION_SYNC_DELETE_PASSWORD = 172;

        /*锁定*/
        public const int ACTION_SYNC_LOCK = 173;

        /*同步历史*/
        public const int ACTION_SYNC_HISTORY = 174;

        /*忽略*/
        public const int ACTION_SYNC_HIDE = 175;

        /*显示管理独享*/
        public const int ACTION_SYNC_SHOW_MANAGE = 176;

        /*显示设置界面*/
        public const int ACTION_SYNC_HIDE_SET = 177;

        //修改默认路径
        public const int ACTION_SYNC_SELETE_PATH = 178;

        //修改路径提示
        public const int ACTION_UPDATE_PATH_SHOW = 179;

        /// <summary>
        /// The ACTION_FFT_ block continues at 180, directly after the sync run, and ends at 186.
        /// </summary>
        public const int ACTION_FFT_NEW_FFT = 180;
        public const int ACTION_FFT_SETTING = 181;
        public const int ACTION_FFT_CLOSE = 182;
        public const int ACTION_FFT_COPY_ADDRESS = 183;
        public const int ACTION_FFT_DELETE = 184;
        public const int ACTION_FFT_FILE_LIST = 185;
        public const int ACTION_FFT_SENDINFO = 186;

        /// <summary>
        /// Link codes take 187 to 192. ACTION_OPEN_LINK (191) breaks the ACTION_LINK_ prefix but
        /// lies inside the block.
        /// </summary>
        public const int ACTION_LINK_SETTING = 187;
        public const int ACTION_LINK_CLOSE = 188;
        public const int ACTION_LINK_TOSRC = 189;
        public const int ACTION_LINK_COPY = 190;
        public const int ACTION_OPEN_LINK = 191;
        public const int ACTION_LINK_LIST = 192;

        /// <summary>
        /// Notice and remind codes cover 193 to 207. ACTION_NOTICE_ATTACHMENT_SHOW (200) and
        /// ACTION_NOTICE_ATTACH (230) are distinct codes.
        /// </summary>
        public const int ACTION_NOTICE_SHOW = 193;
        public const int ACTION_NOTICE_READ = 194;
        public const int ACTION_NOTICE_LIST = 195;
        public const int ACTION_REMIND_LIST = 196;
        public const int ACTION_REMIND_READALL = 197;
        public const int ACTION_REMIND_CLEARALL = 198;
        public const int ACTION_NOTICE_DELETE = 199;

        public const int ACTION_NOTICE_ATTACHMENT_SHOW = 200;

        /*同意添加分组*/
        public const int ACTION_REMIND_ACCEPT_ADDGROUP = 201;

        /*拒绝添加分组*/
        public const int ACTION_REMIND_REJECT_ADDGROUP = 202;

        /// <summary>
        /// These two differ from the REMIND_ pair just above only by prefix, yet their values are
        /// 203 and 204 against 201 and 202. The two pairs are never equal and cannot stand in for
        /// each other.
        /// </summary>
        public const int ACTION_ACCEPT_ADDGROUP = 203;
        public const int ACTION_REJECT_ADDGROUP = 204;
       
        /*提醒已阅*/
        public const int ACTION_REMIND_READED = 205;
        /*提醒删除*/
        public const int ACTION_REMIND_DELETE = 206;

        /*接受拒绝添加分组*/
        public const int ACTION_REMIND_ACCEPTORREFUSEGROUP = 207;

        /// <summary>
        /// Password change and user space are single codes, 208 and 209, between the remind block
        /// and the search block.
        /// </summary>
        public const int ACTION_ALTER_PASSWORD = 208;
        public const int ACTION_USER_SPACE = 209;

        /*新增6个方法:搜索显示搜索设置,隐藏搜索设置,搜素历史,搜素文件,搜素所有,搜索结果显示*/
        public const int ACTION_SEARCH_SHOW_SETTING = 210;
        /// <summary>
        /// Search codes are 210 to 215. The callback search codes at the end of the file are 273
        /// and 274, outside this range.
        /// </summary>
        public const int ACTION_SEARCH_HIDE_SETTING = 211;
        public const int ACTION_SEARCH_HISTORY = 212;
        public const int ACTION_SEARCH_FILE = 213;

        /*搜索全部*/
        public const int ACTION_SEARCH_ALL = 214;

        public const int ACTION_SEARCH_SHOW_RESULT = 215;

        /*设置窗口界面*/
        public const int ACTION_SETTING_DIALOG = 216;

        /// <summary>
        /// Backup codes fill 217 to 224. Creating a backup (217) and setting automatic backup (221)
        /// are separate values.
        /// </summary>
        public const int ACTION_BACKUP_CREATE = 217;//创建备份

        public const int ACTION_BACKUP_RECOVERY = 218; //还原备份

        public const int ACTION_BACKUP_DELETE = 219; //删除备份

        public const int ACTION_BACKUP_FILE_LIST = 220;

        public const int ACTION_AUTO_BACKUP_CREATE = 221; //设置自动备份

        public const int ACTION_AUTO_BACKUP_CANCEL = 222; //取消自动备份

        public const int ACTION_RUN_AUTO_BACKUP = 223;

        public const int ACTION_BACKUP_HISTORY = 224;

        /// <summary>
        /// The _BY_SERVICE codes here are 225 to 228. ACTION_FILE_HISTORY_VERSION_BY_SERVICE,
        /// declared much earlier, is 17.
        /// </summary>
        public const int ACTION_CREATE_SINGLE_SYNC_BY_SERVICE = 225; //创建个人文件云同步

        public const int ACTION_CREATE_GROUP_SYNC_BY_SERVICE = 226; //创建群组同步

        public const int ACTION_CREATE_AUTOBACKUP_BY_SERVICE = 227; //创建自动备份

        public const int ACTION_CREATE_DEPARTMENT_SHARE_BY_SERVICE = 228;//开启部门共享

        /// <summary>
        /// From 229 onward each code is mostly its own feature, so the numbers no longer mark a
        /// block boundary.
        /// </summary>
        public const int ACTION_SWITCH_FILE_VIEW = 229; //窗体功能切换

        public const int ACTION_NOTICE_ATTACH = 230; //公告附件列表

        public const int ACTION_ANSWER_STATUS = 231; //消息提醒数目

        public const int ACTION_SAFE_BOX_STATUS = 232; //保险箱状态

        public const int ACTION_SET_SAFE_BOX = 233; //设置保险箱锁定超时

        public const int ACTION_MODIFY_SAFE_BOX = 234; //修改保险箱锁定超时

        /// <summary>
        /// ACTION_NET_SPEED_LIMIT is 235 and ends the short run of settings-related codes that
        /// began at 232.
        /// </summary>
        public const int ACTION_NET_SPEED_LIMIT = 235;//网络限速功能

        public const int ACTION_COOPERATION_INDEX = 236;//在办文件列表

        public const int ACTION_COOPERATION_NEW = 237;//新建协作

        public const int ACTION_COOPERATION_DELETE_UPLOAD_FILE = 238;//删除协作上传文件

        public const int ACTION_COOPERATION_FILE_LIST=239;//协同下的上传文件列表

        /// <summary>
        /// This value is out of place when reading down the file: it is 275, while the lines after
        /// it resume at 240. A table indexed directly by code therefore needs 276 entries, 0
        /// through 275, not 275.
        /// </summary>
        public const int ACTION_COOPERATION_CLOSE = 275;//关闭协作子文件

        /// <summary>
        /// Cooperation codes continue in order from 240 to 246 after the out-of-order 275 above.
        /// Together with 236 to 239 they form the run 236 to 246.
        /// </summary>
        public const int ACTION_COOPERATION_CREATE_CHILD = 240;//创建子协作文件

        public const int ACTION_COOPERATION_SUBMIT_COOPERATION_FILE =241;//提交协作

        public const int ACTION_COOPERATION_FILE_INTEGATION =242;//协作上传文件已编辑完成

        public const int ACTION_COOPERATION_MANAG =243;//协作管理

        public const int ACTION_COOPERATION_NETER_LIB =244;//进入协作编辑库

        public const int ACTION_COOPERATION_SUBMIT_INTEGRATION_FILE =245;//提交整合文件已编辑完成

        public const int ACTION_COOPERATION_UPDATE =246;//解包成功

        /// <summary>
        /// EPLIB codes run 247 to 266 without gaps. The two comment-related EPLIB codes are later,
        /// at 270 and 271.
        /// </summary>
        public const int ACTION_EPLIB_LIST=247; //编辑库列表

        public const int ACTION_EPLIB_FILE_LIST = 248;//编辑库中文件

        public const int ACTION_EPLIB_LOG= 249;//编辑库日志

        public const int ACTION_EPLIB_AUTHORITY_MANAGE = 250;//权限管理

        public const int ACTION_EPLIB_SETTING = 251;//设置编辑库

        public const int ACTION_EPLIB_OUTLIB_AUDIT = 252;//查看出库申请

        public const int ACTION_EPLIB_CLOSE = 253;//关闭编辑库

        public const int ACTION_EPLIB_OUTLIB = 254;//出库（RESTORE接口）

        public const int ACTION_EPLIB_ATTACHMENT_MANAGE = 255;//附件管理

        public const int ACTION_EPLIB_ADD_ATTACHMENT = 256;//添加附件

        public const int ACTION_EPLIB_EDIT_ATTACHMENT = 257;//编辑附件

        public const int ACTION_EPLIB_PEND_LIST = 258;//待我审核列表

        public const int ACTION_EPLIB_CHECKED_LIST = 259;//已出审核列表

        public const int ACTION_EPLIB_APPLY_LIST = 260;//我的申请列表

        public const int ACTION_EPLIB_DELETE_APPLY = 261; //删除我的申请

        public const int ACTION_EPLIB_HOME = 262;//编辑库首页

        public const int ACTION_EPLIB_START_FLAG = 263;//解锁编辑库

        public const int ACTION_EPLIB_START_FILES = 264;//批量修改文件编号

        public const int ACTION_EPLIB_NODE_TRANSFER = 265;//编辑库文件点击常规操作

        public const int ACTION_EPLIB_FILE_ATTRIBUTES = 266;//文件属性 

        /// <summary>
        /// From 267 to 274 the codes are single additions from different areas appended in order.
        /// Their numbers say nothing about which feature they belong to.
        /// </summary>
        public const int ACTION_GROUP_APPLY = 267;//分组申请

        public const int ACTION_FILE_UPLOAD_UPDATE_DELAY = 268;//延时上传

        public const int ACTION_OPEN_VIDEO = 269;//播放视频

        public const int ACTION_EPLIB_COMMENT = 270;//专家点评

        public const int ACTION_EPLIB_COMMENT_ADD = 271;//添加点评
        /// <summary>
        /// ACTION_FILE_UPDATE (272) is a different code from ACTION_FILE_UPLOAD_UPDATE_DELAY (268)
        /// despite the similar names.
        /// </summary>
        public const int ACTION_FILE_UPDATE = 272; //批量修改附件

        /// <summary>
        /// ACTION_CALLBACK_SEARCH_BY_TEXT and ACTION_CALLBACK_SEARCH_BY_NODE carry the same
        /// trailing comment but have distinct values, 273 and 274.
        /// </summary>
        public const int ACTION_CALLBACK_SEARCH_BY_TEXT = 273; //回调搜索

        /// <summary>
        /// ACTION_COOPERATION_CLOSE (275) is the highest value in the sequence. Give the next
        /// new identifier 276 so that no earlier number is reused.
        /// </summary>
        public const int ACTION_CALLBACK_SEARCH_BY_NODE = 274; //回调搜索
    }
}
