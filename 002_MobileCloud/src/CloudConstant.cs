/*
 * Holds the shared values the client reads from one place: the service base address, the root sync
 * folder name, sort keys and directions, integer codes for file location, file events, event types
 * and file status, byte-size units, display names for the navigation sections, and user-facing
 * messages. It also declares FileShare, a plain record for one sharing entry. Nothing here runs
 * logic or keeps state between calls. Other code compares against these values, so changing one
 * changes every place that uses it.
 */
using System.Drawing;


using GalroFen;
using System.Management;
namespace MobileCloud
{
    /// <summary>
    /// Plain data holder for one share entry; every field is a public string that stays null until
    /// assigned, and the permission string uses the codes noted beside it.
    /// </summary>
    public class FileShare
    {
        public string type ;//个人用户：user;群组：group
        public string targetId ;//个人用户id
        public string relationId ;
        public string siteId ;//群组id
        public string permission ;//1:只读;2:读写
    }
    public class CloudConstant
    {
        /// <summary>
        /// 网络连接地址
        /// </summary>
        public const string HTTP = "http://203.0.113.10:92/cloudservice";
        /// <summary>
        /// 默认文件夹名称，也是cloud根目录
        /// </summary>
        public const string DEFAULT_FOLD_NAME = "移动云同步盘";
        /// <summary>
        /// Sort key strings come in pairs of a field key and a direction, SORT_ASC or SORT_DESC;
        /// two keys for size exist side by side, size and fileSize.
        /// </summary>
        public const string SORT_TYPE_FILENAME = "fileName";
        public const string SORT_TYPE_SIZE = "size";
        public const string SORT_TYPE_FILE_SIZE = "fileSize";
        public const string SORT_TYPE_CTIME = "ctime";
        /// <summary>
        /// 最后修改时间
        /// </summary>
        public const string SORT_TYPE_MTIME = "mtime";
        public const string SORT_TYPE_DETIME = "deletetime";
        /// <summary>
        /// 共享时间
        /// </summary>
        public const string SORT_TYRE_SHARTIME = "shareTime";
        public const string SORT_TYPE_FILETYPE = "fileExt";
        public const string SORT_TYPE_NAME = "name";
        public const string SORT_ASC = "ASC";
        public const string SORT_DESC = "DESC";
        /// <summary>
        /// Location codes 0 to 2 say whether a file exists only on the server, only locally, or in
        /// both places; code 3 marks an item in the middle of a copy or cut.
        /// </summary>
        public const int FILE_TYPE_NET = 0;
        public const int FILE_TYPE_LOCAL = 1;
        public const int FILE_TYPE_NET_AND_LOCAL = 2;
        /// <summary>
        /// 正在拷贝，剪切的文件
        /// </summary>
        public const int FILE_TYPE_DOING = 3;

        /// <summary>
        /// These colors are static fields, not constants, so any code can reassign them for the
        /// whole program.
        /// </summary>
        public static Color ENTER_COLOR = Color.FromArgb(244, 250, 254);
        /// <summary>
        /// 选中的颜色
        /// </summary>
        public static Color SELECT_COLOR = Color.FromArgb(215, 232, 252);
        public static Color MSG_GRAY_COLOR = Color.FromArgb(158, 158,158);
        /// <summary>
        /// 文件重命名记录事件用
        /// </summary>
        public const int FILE_EVENT_RENAME = 0;
        /// <summary>
        /// 文件删除记录事件用
        /// </summary>
        public const int FILE_EVENT_DELECT = 1;
        /// <summary>
        /// 文件创建记录事件用
        /// </summary>
        public const int FILE_EVENT_CREATE = 2;
        /// <summary>
        /// 文件改变记录事件用
        /// </summary>
        public const int FILE_EVENT_CHANGE = 3;
        /// <summary>
        /// 事件类型:剪切
        /// </summary>
        public const int EVENT_TYPE_CUT = 0;
        /// <summary>
        /// 事件类型:拷贝
        /// </summary>
        public const int EVENT_TYPE_COPY = 1;
        /// <summary>
        /// 事件类型:重命名
        /// </summary>
        public const int EVENT_TYPE_RENAMED = 2;
        /// <summary>
        /// 事件类型:创建
        /// </summary>
        public const int EVENT_TYPE_CREATED = 3;
        /// <summary>
        /// 事件类型:删除
        /// </summary>
        public const int EVENT_TYPE_DELECTED = 4;
        /// <summary>
        /// 事件类型:修改
        /// </summary>
        public const int EVENT_TYPE_CHANGED = 5;
        /// <summary>
        /// 事件类型:修改
        /// </summary>
        public const int EVENT_TYPE_ONLY_CHANGED = 6;
        /// <summary>
        /// 事件类型:其他
        /// </summary>
        public const int EVENT_TYPE_OTHER = 7;

        /// <summary>
        /// 正常状态
        /// </summary>
        public const int FILE_STATUE_EXIST = 0;
        /// <summary>
        /// 隐藏状态
        /// </summary>
        public const int FILE_STATUE_HIDDEN = 1;
        /// <summary>
        /// 打开中状态
        /// </summary>
        public const int FILE_STATUE_OPENED = 2;

        /// <summary>
        /// SIZE_KB, SIZE_GB, SIZE_TB and SIZE_PB are powers of 1024 (1024^5 = 1125899906842624),
        /// while SIZE_MB is 1024*1024*5 = 5,242,880 bytes, as its trailing note says.
        /// </summary>
        public const long SIZE_KB = 1024;//1kb
        public const long SIZE_MB = 1024*1024*5;//5MB
        public const long SIZE_GB =  1024 * 1024 * 1024;
        public const long SIZE_TB = 1099511627776;
        public const long SIZE_PB = 1125899906842624;

        public const string SELECT_FILE_PLEASE = "请选择文件!";
        public const string SELECT_ONE_FILE_PLEASE = "请选择一个文件!";

        /// <summary>
        /// DIR_PC_MY_TAG and DIR_SF_MY_TAG hold the same display text, so code that tells the
        /// sections apart by name alone cannot separate those two.
        /// </summary>
        public const string DIR_HOME = "首页";
        public const string DIR_CLOUD_SAVE = "云盘存储";
        public const string DIR_MY_FILE = "接收文件";
        public const string DIR_PC_MY_DOC = "工作云盘";
        public const string DIR_PC_SHARE_CENTER = "共享云库";
        public const string DIR_PC_MY_TAG = "我的标签";
        public const string DIR_SAFE = "安全文柜";
        public const string DIR_SF_MY_TAG = "我的标签";
        public const string DIR_SF_MY_DOC = "我的文柜";
        public const string DIR_FFT = "FFT传送文件";
        public const string DIR_FILE_LINK = "分享链接";
        public const string DIR_GROUP_MANAGE = "群组管理";
        public const string DIR_INFORMATION = "通知";
        public const string DIR_NOTICE = "公告";
        public const string DIR_REMIND = "提醒";
        public const string DIR_SYNC_MANAGE = "同步管理";
        public const string DIR_MY_BACKUP = "我的备份";
        public const string DIR_RECYCLE_BIN = "回收站";
        public const string DIR_COOPERATION = "协作撰文";
        public const string DIR_ENTERPRISE_LIBRARY = "电子文库";

        public const string lockArr = ".{2559a1f2-21d7-11d4-bdaf-00c04f60b9f0}";

        public const string FILE_NOTSUPORT_FORMAT = "系统限定不支持上传该类型的文件";
        public const string FILE_NOTSUPORT_OUTOFSIZE = "超出系统限定单文件最大支持";
        public const string FILE_NOTSUPORT_UNSAFE = "文件存在安全威胁";
        public const string FILE_NOTSUPORT_ALL = "系统所有文件类型均不可上传";

        /// <summary>
        /// This separator is three characters long, not a single char.
        /// </summary>
        public const string SYNC_SPLIT_CHAR = "@&$";
        public const int EPLIB_DETAIL_WIDTH = 260;
        public const string SYNC_LIMITE_TIME_TODO = "当前时段已设置为禁止同步，无法进行同步操作";
    }
}
