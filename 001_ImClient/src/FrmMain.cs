/*
 * Declares the state of the application's main window, a skinned form that is also registered as
 * the callback for network, dialog, action and information events. It holds an XMPP client
 * connection with its service-discovery and multi-user-chat managers, discussion-group and search
 * results, named-pipe servers, file-search results, upload limits and a long list of skin, tab,
 * menu, toolbar and list controls. The only behaviour shown is Dispose, which releases the
 * components container on an explicit dispose and then hands over to the base form.
 */
using agsXMPP;
using agsXMPP.protocol.client;
using agsXMPP.protocol.x.muc;
using CCWin;
using CCWin.SkinControl;
using CCWin.SkinClass;
using log4net;
using Microsoft.Win32;
using MobileCloud;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Drawing;
using System.Media;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml.XPath;
using System.Windows.Forms.VisualStyles;
using MobileCloud.SyncFile;
using BrightIdeasSoftware;
using ImClient.dialog;
using ImClient.net;
using GalroFen.ComView;
using System.Security.Policy;
using ImClient.util;
using Newtonsoft.Json;
using GalroFen;

using INetCallback = ImClient.net.INetCallback;
using MobileCloud.com;
namespace ImClient
{
    public partial class FrmMain : CCSkinMain ,INetCallback, CreateDialogCallback,IActionCallback, FrmInformationCallback
    {
        private string Id;
        private Image Title;
        /// <summary>
        /// These three ints start at 0 until something assigns them.
        /// </summary>
        private int form_top_old;
        private int form_left_old;
        private int form_right_old;

        private int SW;
        private int SH;
        private ChatListSubItem UserItem;
        private User_Param userParam;
        private XmppClientConnection XmppCon; //xmpp连接
        /// <summary>
        /// The agsXMPP DiscoManager sends and tracks XMPP service discovery (XEP-0030) queries over
        /// a client connection.
        /// </summary>
        private agsXMPP.protocol.iq.disco.DiscoManager discoManager;
        /// <summary>
        /// The agsXMPP MucManager handles multi-user chat (XEP-0045) requests such as joining
        /// rooms.
        /// </summary>
        private MucManager mucManager;
        private string userId;
        private string sessionId;
        private ChatListItem chatListItem;
        private List<DisscussionGroup> myList;
        private List<SearchGroup> searchList;
 
        private MobileCloud.Program norsarelFileProgram;
        private ImClient.NamedPipeServer.Impl.ContextMenuServer contextMenuServer;
        private ImClient.NamedPipeServer.Impl.IconOverlayServer iconServer;
        private ImClient.NamedPipeServer.Impl.ExternalInterfaceServer externalServer;
        /// <summary>
        /// Starts as null, so any code using it needs a null check first.
        /// </summary>
        private Thread mythread = null;
        /// <summary>
        /// Starts false.
        /// </summary>
        private Boolean Login_Flag = false;
        /// <summary>
        /// Starts false; it is declared separately from the size limit below.
        /// </summary>
        private Boolean uploadFileLimitSizeFlag = false;
        /// <summary>
        /// 1073741824000 bytes is 1000 × 1024³, that is 1000 GiB; it is larger than int.MaxValue
        /// (2147483647), so the field must stay a long or the literal will not compile.
        /// </summary>
        private long uploadFileLimitSize = 1073741824000;//默认最大上传+下载数据总和

        /// <summary>
        /// Starts false.
        /// </summary>
        private Boolean uploadLimitDocTypeFlag = false;

        private bool shutdown = false;//用来监听系统关机不参与正常退出操作
        private CreateDisFirst createDisFirst;
        private CreateDisSecond createDisSecond;
        private List<DepartmetnTreeNode> _list;

        /// <summary>
        /// These three lists are created empty with the form instead of being left null.
        /// </summary>
        private List<string> searchPath=new List<string>();//搜索目录
        private List<ObjectFileInfo> foundFileList = new List<ObjectFileInfo>();//搜索到的文件
        private List<ObjectFileInfo> foundFolderList = new List<ObjectFileInfo>();//搜索到的文件夹
        /// <summary>
        /// P/Invoke binding to the Win32 SetProcessWorkingSetSize function, which sets the minimum
        /// and maximum working-set sizes of the process behind the given handle and returns nonzero
        /// on success.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint = "SetProcessWorkingSetSize")]
        public static extern int SetProcessWorkingSetSize(IntPtr process, int minSize, int maxSize);

        /// <summary>
        /// ObjectListView's HighlightTextRenderer draws cell text with the parts that match the
        /// list's text filter highlighted.
        /// </summary>
        private HighlightTextRenderer renderer;

        /// <summary>
        /// These flags start false and the counters start at 0.
        /// </summary>
        private bool folderChanged = false;

        private bool iconFlag = false;
        private int oldCount = 0;
        private bool msgUpdate = false;
        private int showTime = 0;
        /// <summary>
        /// Container that collects components needing disposal; Dispose below releases everything
        /// added to it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private  System.Windows.Forms.Timer timHide;
        private  System.Windows.Forms.ToolTip toolShow;
        private SkinToolStrip skinToolStrip2;
        private  System.Windows.Forms.ToolStripButton toolFileLink;
        private  System.Windows.Forms.ToolStripButton toolCloudFile;
        private  System.Windows.Forms.ToolStripButton toolSafeFile;
        private  System.Windows.Forms.ToolStripMenuItem toolStripMenuItem23;
        private  System.Windows.Forms.ToolStripMenuItem toolStripMenuItem24;
        private  System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private  System.Windows.Forms.ToolStripMenuItem toolStripMenuItem25;
        private  System.Windows.Forms.ToolStripMenuItem toolStripMenuItem26;
        private  System.Windows.Forms.ToolStripMenuItem toolStripMenuItem27;
        private  System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private  System.Windows.Forms.ToolStripMenuItem toolStripMenuItem28;
        private System.Windows.Forms.ToolStripButton toolTransfer;
        private ImageList imageList;
        private SkinPanel skinPanelSearch;
        private SkinButton skinButton1;
        private WaterTextBox skinAlphaWaterTextBox1;
        private SkinTabControl skinTabControl;
        private ChatListBox chatShow;
        private SkinContextMenuStrip disGroupMenu;
        private ToolStripMenuItem sendMsgItem;
        private ToolStripMenuItem viewMsgItem;
        private ToolStripMenuItem modifyDisGroupItem;
        private ToolStripMenuItem exitDisGroupItem;
        private ToolStripMenuItem dismissDisGroupItem;
        private System.Windows.Forms.Timer notice;
        private SkinPanel skinPanel2;
        /// <summary>
        /// A NotifyIcon places an icon in the Windows notification area; this field is public,
        /// unlike most controls here.
        /// </summary>
        public NotifyIcon tuopan;
        private SkinContextMenuStrip skinContextMenuStrip1;
        private ToolStripMenuItem toolQQShow;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripMenuItem toolExit;
        private ToolStripButton toolGroupManage;
        private Label titleText;
        private Label userName;
        private CirclePictureBox pictureBox1;
        private TabPage tabSyncFile;
        private TabPage tabInfo;
        private ImageList imageListTab;
        private TabPage tabIM;
        private SkinTabControl skinTabControlIM;
        private TabPage tabPageMember;
        private TabPage tabPageGroup;
        /// <summary>
        /// Public, like the notification icon, so it is reachable from outside the form.
        /// </summary>
        public BaseTreeView tv_colleague;
        private SkinToolStrip skinToolStrip4;
        private ToolStripButton toolStripButton21;
        private ChatListBox chatListBox1;
        private ToolStripButton toolNotice;
        private ToolStripButton toolMyBackup;
        private ToolStripButton toolRecycleBin;
        private NoticeListViewNew noticeListViewNew1;
        private ContextMenuStrip systemSetting;
        private ToolStripMenuItem toolOpenWeb;
        private ToolStripMenuItem toolSetting;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem toolStripMenuItem2;
        /// <summary>
        /// Separate list control types are declared for synced files, notices and search results.
        /// </summary>
        private SyncFileListView syncFileListView;
        private Label labelPause;
        private ListView listView1;
        private ObjectListView fileListView;
        private OLVColumn namecolumn;
        private OLVColumn pathcolumn;
        private OLVColumn typecolumn;
        private ToolStripMenuItem changeUser;
        private System.Windows.Forms.Timer message;
        private OLVColumn olvColumn1;
        private OLVColumn olvColumn2;
        private ImageList imgIcon;
        private ToolStripButton toolCooperation;
        private ToolStripButton toolEnterpriseFile;
        private ToolStripMenuItem toolReconnect;
        private ToolStripSeparator toolReconnectSep;
        private Label offline_tip;
        private ToolStripMenuItem toolFilechansfer;
        /// <summary>
        /// FastObjectListView is ObjectListView's virtual-mode list, which lets it show large
        /// collections without creating an item per row.
        /// </summary>
        private FastObjectListView fileFastObjectListView;
        private OLVColumn fastnamecolumn;
        private OLVColumn fastpathcolumn;
        private OLVColumn fasttypecolumn;
        private SkinContextMenuStrip skinContextMenuStrip2;
        private ToolStripMenuItem sendMessageToolStripMenuItem;
        private ToolStripMenuItem modifyGroupToolStripMenuItem;
        private ToolStripMenuItem exitGroupToolStripMenuItem;
        private ToolStripMenuItem dismissGroupToolStripMenuItem;
        private ToolStripMenuItem applyGroupToolStripMenuItem;
        private OpenFileDialog openFileDialog1;
        private Label labelSyncIcon;
        private Label labelStatus;
        private SkinContextMenuStrip FileContextMenuStrip;
        private ToolStripMenuItem tool_linkShare;
        private ToolStripMenuItem tool_shareManager;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem tool_ftp;
        private ToolStripMenuItem tool_receiveFile;
        private ToolStripMenuItem tool_FileManager;
        private ToolStripMenuItem renameDisGroupItem;
        private ToolStripMenuItem RenameToolStripMenuItem;
        private ToolStripButton toolStripManager;
        /// <summary>
        /// Follows the standard dispose pattern: disposing is true for an explicit Dispose call and
        /// false when run from a finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit dispose, and the null check
            // covers a form whose container was never created.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // Called on both paths so the base form can release its own handles and resources.
            base.Dispose(disposing);
        }
    }
}
