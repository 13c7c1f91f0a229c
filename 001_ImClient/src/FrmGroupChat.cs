/*
 * Holds the state of a skinned group chat window built on the CCWin form base. It declares Win32
 * imports for posting window messages, releasing mouse capture and flashing the window, plus the
 * designer-created controls. It also keeps public sockets and an endpoint, and the XMPP
 * connection, room Jid and chat models for a single room id. Dispose frees the designer component
 * container and then always defers to the base form.
 */
using ImClient.dialog;
using ImClient.net;
using ImClient.util;
using ImClient.Chat;
using agsXMPP;
using CCWin;
using CCWin.SkinControl;
using log4net;
using MobileCloud;
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Media;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Web;
using System.Windows.Forms;

using INetCallback = ImClient.net.INetCallback;
namespace ImClient
{
	public partial class FrmGroupChat : CCSkinMain, INetCallback, CreateDialogCallback, ChatHandle
	{
		/// <summary>
		/// With CharSet.None (treated as ANSI) and ExactSpelling false, the runtime binds
		/// SendMessageA, because user32 exports only the A and W variants. The int parameters carry
		/// only 32-bit wParam and lParam values.
		/// </summary>
		[DllImport("user32.dll", CharSet = CharSet.None, ExactSpelling = false)]
		public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);

		/// <summary>
		/// These are the standard Win32 values: 274 is 0x0112, SC_MOVE 61456 is 0xF010 and
		/// HTCAPTION is 2. Sending WM_SYSCOMMAND with SC_MOVE + HTCAPTION right after
		/// ReleaseCapture makes Windows start a drag-move, as if the caption bar had been pressed.
		/// </summary>
		public const int WM_SYSCOMMAND = 274;
		public const int SC_MOVE = 61456;
		public const int HTCAPTION = 2;

		/// <summary>
		/// 74 is the standard 0x004A WM_COPYDATA message, which passes a block of data between
		/// windows of different processes.
		/// </summary>
		private const int WM_COPYDATA = 74;

		/// <summary>
		/// Releases the mouse capture held by a window of the calling thread. It has to run before
		/// a drag-move message, or the window keeps the mouse and the move never starts.
		/// </summary>
		[DllImport("user32.dll", CharSet = CharSet.None, ExactSpelling = false)]
		public static extern bool ReleaseCapture();

		/// <summary>
		/// Takes the FLASHWINFO structure by ref, so the native call reads the caller's own copy,
		/// including its flags and flash count.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "FlashWindowEx")]
		private static extern bool FlashWindowEx(ref FLASHWINFO pwfi);

		/// <summary>
		/// Each call with invert true toggles the caption between active and inactive once.
		/// Repeated flashing needs repeated calls, whereas FlashWindowEx can run on a timer.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "FlashWindow")]
		private static extern bool FlashWindow(IntPtr handle, bool invert);

		public long FileLenth;

		public Socket socketTCPListen;

		public Socket socketReceiveFile;

		public IPEndPoint ipEP;

		/// <summary>
		/// These are standard FlashWindowEx flag bits. FLASHW_ALL is CAPTION | TRAY = 1 | 2 = 3.
		/// FLASHW_TIMERNOFG (12) keeps flashing until the window comes to the foreground; combined
		/// with ALL it gives 15.
		/// </summary>
		public const uint FLASHW_STOP = 0u;

		public const uint FLASHW_CAPTION = 1u;

		public const uint FLASHW_TRAY = 2u;

		public const uint FLASHW_ALL = 3u;

		public const uint FLASHW_TIMER = 4u;

		public const uint FLASHW_TIMERNOFG = 12u;

		/// <summary>
		/// Container the designer registers its components in. It is null until the designer
		/// creates it, which is why Dispose checks it.
		/// </summary>
		private IContainer components;

		private SkinLabel lblChatName;

		private SkinLabel lblChatQm;

		private SkinPanel pnlTx;

		private SkinPanel pnlImgTx;

		private ToolTip toolShow;

		private SkinButton btnClose;

		private SkinButton btnSend;

		private SkinButton btnSendMenu;

		private SkinToolStrip skToolMenu;

		private ToolStripButton toolFont;

		private ToolStripButton toolCountenance;

		private ToolStripButton toolStripButton11;

		private ToolStripButton toolVibration;

		private ToolStripDropDownButton toolStripDropDownButton7;

		private ToolStripLabel toolStripLabel1;

		private ToolStripButton toolStripButton7;

		private ToolStripDropDownButton toolStripDropDownButton5;

		private ToolStripMenuItem 视屏留言ToolStripMenuItem;

		private ToolStripMenuItem 语音信息ToolStripMenuItem;

		private ToolStripMenuItem 手写输入ToolStripMenuItem;

		private ToolStripMenuItem 语音识别ToolStripMenuItem;

		private ToolStripMenuItem 发送动一下表情ToolStripMenuItem;

		private ToolStripMenuItem 划词搜索ToolStripMenuItem;

		private ToolStripMenuItem 给好友送礼物ToolStripMenuItem;

		private ToolStripSplitButton toolStripDropDownButton4;

		private SkinToolStrip skinToolStrip2;

		private ToolStripButton toolImgFile;

		private ToolStripButton toolStripButton2;

		private ToolStripButton toolStripButton1;

		private ToolStripDropDownButton toolStripDropDownButton8;

		private ToolStripMenuItem toolStripMenuItem23;

		private ToolStripMenuItem toolStripMenuItem24;

		private ToolStripMenuItem toolStripMenuItem25;

		private ToolStripSeparator toolStripMenuItem20;

		private ToolStripMenuItem 搜索ToolStripMenuItem;

		private ToolStripMenuItem 腾讯视频ToolStripMenuItem;

		private ToolStripMenuItem 财付通ToolStripMenuItem;

		private ToolStripMenuItem 我要付款ToolStripMenuItem;

		private ToolStripMenuItem 查询交易记录ToolStripMenuItem;

		private ToolStripSeparator toolStripMenuItem21;

		private ToolStripMenuItem 交易发布ToolStripMenuItem;

		private ToolStripMenuItem qQ风尚ToolStripMenuItem;

		private ToolStripMenuItem qQ头像ToolStripMenuItem;

		private ToolStripMenuItem qQ皮肤ToolStripMenuItem;

		private ToolStripMenuItem qQ表情ToolStripMenuItem;

		private ToolStripMenuItem 会员炫铃ToolStripMenuItem;

		private ToolStripMenuItem 下载壁纸ToolStripMenuItem;

		private ToolStripSeparator toolStripMenuItem22;

		private ToolStripMenuItem 给他推荐好友ToolStripMenuItem;

		private ToolStripMenuItem 删除好友ToolStripMenuItem;

		private ToolStripMenuItem 移至黑名单ToolStripMenuItem;

		private ToolStripMenuItem 举报ToolStripMenuItem;

		private ToolStripLabel toolStripLabel3;

		private ToolStripLabel toolStripLabel2;

		private ToolStripSplitButton toolStripDropDownButton1;

		private ToolStripMenuItem toolStripMenuItem2;

		private ToolStripMenuItem toolStripMenuItem3;

		private ToolStripMenuItem toolStripMenuItem4;

		private ToolStripSeparator toolStripMenuItem7;

		private ToolStripMenuItem 给对方播放影音文件ToolStripMenuItem;

		private ToolStripMenuItem 视频设置ToolStripMenuItem;

		private ToolStripMenuItem 语音测试向导ToolStripMenuItem;

		private ToolStripSplitButton toolStripDropDownButton2;

		private ToolStripMenuItem toolStripMenuItem15;

		private ToolStripMenuItem toolStripMenuItem16;

		private ToolStripMenuItem toolStripMenuItem17;

		private ToolStripMenuItem toolStripMenuItem18;

		private ToolStripMenuItem toolStripMenuItem19;

		private ToolStripSplitButton ToolFile;

		private ToolStripMenuItem toolStripMenuItem32;

		private ToolStripMenuItem toolStripMenuItem33;

		private ToolStripMenuItem toolStripMenuItem34;

		private ToolStripMenuItem 传文件设置ToolStripMenuItem;

		private PictureBox pictureBox1;

		private PictureBox imgyy2;

		private Label labFileInfo;

		private LinkLabel linkLabelRefuse;

		private LinkLabel linkLableAccept;

		private FontDialog fontDialog1;

		private ToolStripSplitButton toolPrintScreen;

		private ToolStripMenuItem ToolItemPrint;

		private ToolStripMenuItem 录制视屏动画ToolStripMenuItem;

		private ToolStripMenuItem 捕捉视屏图像ToolStripMenuItem;

		private ToolStripSeparator toolStripMenuItem1;

		private ToolStripMenuItem 显示截图编辑工具栏ToolStripMenuItem;

		private ToolStripMenuItem 截图时隐藏当前窗口ToolStripMenuItem;

		private SkinProgressBar skinProgressBar1;

		private SkinPanel pnlFileWj;

		/// <summary>
		/// Public, unlike the other controls, so code outside the form can read or fill this rich
		/// text box directly.
		/// </summary>
		public SkinChatRichTextBox txtSMsg;

		private SkinContextMenuStrip SendMenu;

		private ToolStripMenuItem toolStripMenuItem36;

		private ToolStripMenuItem 按CtrlEnter键发送消息ToolStripMenuItem;

		private ToolStripMenuItem toolStripMenuItem26;

		private ToolStripMenuItem 消息合并模式ToolStripMenuItem;

		private ListView listView1;

		private ImageList imageList1;

		private SkinPanel skinPanel2;

		private LinkLabel liklblgg;

		private SkinPanel skinPanel1;

		private SkinChatRichTextBox rtfRichTextBox1;

		private SkinPanel skinPanel4;

		private SkinPanel skinPanel3;

		private SkinButton skinButton1;

		private SkinLabel skinLabel1;

		private ContextMenuStrip contextMenuOp;

		private ToolStripMenuItem copy;

		private ToolStripMenuItem paste;

		private ToolStripMenuItem allSelect;

		private ToolStrip toolStrip1;

		private ToolStripButton toolStripButton3;

		private ToolStripButton toolStripButton4;

		private ToolStripButton toolStripButton5;

		private ToolStripButton toolStripButton6;

		private ColumnHeader columnHeader1;

		private SkinPanel skinPanel5;

		private SkinLabel skinLabel2;

		private WebBrowser webBrowser1;

		private WebBrowser webBrowser2;

		private ToolStripMenuItem sweet;

		private ToolStripSplitButton filetransfer;

		private ToolStripMenuItem fTPSendFile;

		private ToolStripMenuItem fileTransferManage;

		private ToolStripMenuItem recentFile;

		private string _nickname = null;

		/// <summary>
		/// Explicit null matches the default. Anything using the connection must handle the case
		/// where it was never assigned.
		/// </summary>
		private XmppClientConnection _connection = null;

		/// <summary>
		/// agsXMPP Jid of the room. It is kept apart from the plain roomId string, which is public
		/// and can be set from outside the form.
		/// </summary>
		private Jid m_RoomJid;

		private User_Param userParam;

		public string roomId;

		private string groupName;

		private int pageTotal;

		private int firstPageSize;

		private bool firstLoad;

		private FrmMain frmMain;

		/// <summary>
		/// Two separate ChatModel instances are kept, so filling one does not alter the other.
		/// </summary>
		private ChatModel model;

		private ChatModel hisModel;

		/// <summary>
		/// The namespace qualifier picks the Program type from MobileCloud explicitly.
		/// </summary>
		private MobileCloud.Program norsarelFileProgram;

		/// <summary>
		/// The standard WinForms dispose pattern. Managed components are released only when
		/// disposing is true, never on the finalizer path.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			// Runs in every case, so the base skinned form releases its window handle and
			// resources even when components is null.
			base.Dispose(disposing);
		}
	}
}
