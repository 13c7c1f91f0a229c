/*
 * Builds and runs the main window of the IM client, which also hosts the shared file program. Each
 * constructor first enforces a single running instance through a named mutex. The manual-login
 * path then sets up the XMPP connection and its event handlers and passes user and version
 * settings to the file program. The auto-login path instead sends an HTTP login request and waits
 * for the answer through the form's net-callback interface. On load, ImFrmMainRun shapes the
 * toolbar and tabs by VERSION_FLAG and opens the connection on a worker thread. It also starts the
 * context-menu, icon-overlay and external pipe servers, several timers and a data-loading thread.
 * The remaining handlers pass shell-menu paths to the main controller, slide the window in and out
 * at screen edges, and decide between hiding, confirming and exiting on close.
 */
using System;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Threading;
using System.Collections.Generic;
using System.Diagnostics;
using System.Collections;
using System.Drawing;
using Newtonsoft.Json.Linq;
using agsXMPP;
using agsXMPP.protocol.client;
using agsXMPP.protocol.service.mam;
using log4net;
using Newtonsoft.Json;
using System.Reflection;
using ImClient.NamedPipeServer.Impl;
using ImClient.util;
using ImClient.constants;
using ImClient;
using ControlExs;
using System.Diagnostics.CodeAnalysis;
using CCWin.SkinControl;
using System.Data.SQLite;
using ImClient.Context;
using ControlExs.Notification;
using ImClient.net;
using MobileCloud;
using System.Runtime.InteropServices.ComTypes;
using ControlExs.Controls.MessageBox;
using CCWin;

using INetCallback = ImClient.net.INetCallback;
using WebToolkit = ImClient.util.WebToolkit;
namespace ImClient
{
    public partial class FrmMain : CCWin.CCSkinMain, ImClient.net.INetCallback, ImClient.dialog.CreateDialogCallback, IActionCallback, FrmInformationCallback
    {

        #region findme
        private List<string> tempUserIdList = new List<string>();
        private Hashtable IsDelayMessageMap = new Hashtable();
        #endregion

        private string uploadLimitDocType = "";

        /// <summary>
        /// Height the window had before it was stretched to MaximumSize.Height while docked at the
        /// left or right edge. It is null when no height is saved. timHide_Tick fills it on the
        /// first expand and restores it once the window is dragged clear of both side edges.
        /// </summary>
        private int? heightBeforeDock = null;
        #region 成员变量

        private string discussionName = string.Empty;

        /// <summary>
        /// Gives outside code access to the shared file program instance that the constructors take
        /// from MobileCloud.Program.Instance.
        /// </summary>
        public MobileCloud.Program NorsarelFileProgram
        {
            get { return norsarelFileProgram; }
            set { norsarelFileProgram = value; }
        }

        private List<string> _fileList = new List<string>();

        private HashSet<string> chatId = new HashSet<string>();

        private Hashtable messageMap = new Hashtable();

        #endregion

        private System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMain));
        /// <summary>
        /// Kept in a static field so the named mutex stays referenced, and therefore held, for the
        /// whole life of the process.
        /// </summary>
        private static Mutex instanceMutex;
        #region 构造器

        public FrmMain()
        {
            // Turns off the WinForms cross-thread check, so code running on the connect thread and
            // in network or XMPP callbacks can touch controls without an
            // InvalidOperationException.
            Control.CheckForIllegalCrossThreadCalls = false;
            InitializeComponent();
            bool ifRun;
            // Creates and requests ownership of the system-wide mutex named "ImClient". ifRun
            // comes back false when another process already holds it, and this second process then
            // quits at once with exit code 1. The check runs after InitializeComponent, so the
            // controls are already built when it runs.
            instanceMutex = new Mutex(true, "ImClient", out ifRun);
            if (!ifRun)
                Environment.Exit(1);
            // Subscribes to Helper.eventSend so that messages raised elsewhere reach ReceiveParam.
            Helper.eventSend += new SendHandler(ReceiveParam);
        }

        /// <summary>
        /// 构造函数：用于显示切换头像
        /// </summary>
        public FrmMain(string id, Image title, SkinButton BtnState)
            : this()
        {
            // Chains to the parameterless constructor, so the mutex check runs first. BtnState.Tag
            // is converted to an int and cast to a UserStatus value; for example, a Tag of "1"
            // gives status value 1.
            UserItem = new ChatListSubItem(id, (ChatListSubItem.UserStatus)Convert.ToInt32(BtnState.Tag));
            UserItem.HeadImage = title;
            Title = title;

            // Caches the primary screen size. timHide_Tick uses SW to work out the right-edge
            // hidden position.
            SW = Screen.PrimaryScreen.Bounds.Width;
            SH = Screen.PrimaryScreen.Bounds.Height;
        }

        public FrmMain(User_Param userParam, bool auto)
            : this()
        {
            // For auto login only the HTTP request is sent, and the early return skips all XMPP
            // and file-program setup below. That setup has to happen later, once the login reply
            // has arrived.
            if (auto)
            {
                autoLogin(userParam);
                return;
            }
            SW = Screen.PrimaryScreen.Bounds.Width;
            SH = Screen.PrimaryScreen.Bounds.Height;

            this.userParam = userParam;

            //获取基本信息
            this.userId = userParam.userId;
            this.sessionId = userParam.sessionId;
            string nicName = userParam.name;
            // A WinForms label treats a single '&' as a mnemonic prefix, so each '&' is doubled to
            // show it literally. For example, "A&B" becomes "A&&B" and displays as A&B.
            if (nicName.IndexOf("&") >= 0)
                nicName = nicName.Replace("&", "&&");
            userName.Text = nicName;

            //初始化基于XMPP的聊天客户端对象
            XmppCon = new XmppClientConnection();
            // The JID built from the user id is split so that its domain becomes the connection
            // Server and its local part becomes Username. The password comes from userParam.pwd.
            Jid aJID = new Jid(CommonUtil.GetJidFromUserId(this.userId));
            this.XmppCon.Server = aJID.Server;
            this.XmppCon.Username = aJID.User;
            this.XmppCon.Password = userParam.pwd;
            this.XmppCon.Resource = IMConstants.XMPP_RESOURCE;
            this.XmppCon.Priority = 10;
            this.XmppCon.Port = IMConstants.XMPP_CLIENT_PORT;
            this.XmppCon.UseSSL = false;
            this.XmppCon.AutoResolveConnectServer = true;
            this.XmppCon.UseCompression = false;

            #region XmppCon OnEvent

            // All handlers are attached here, before connect calls XmppCon.Open, so no login,
            // roster, presence or message event fired during the handshake is lost.
            this.XmppCon.RegisterAccount = false;
            this.XmppCon.SocketConnectionType = agsXMPP.net.SocketConnectionType.Direct;

            this.XmppCon.OnReadXml += new agsXMPP.XmlHandler(XmppCon_OnReadXml);
            this.XmppCon.OnWriteXml += new agsXMPP.XmlHandler(XmppCon_OnWriteXml);

            this.XmppCon.OnRosterStart += new ObjectHandler(XmppCon_OnRosterStart);
            this.XmppCon.OnRosterEnd += new ObjectHandler(XmppCon_OnRosterEnd);
            this.XmppCon.OnRosterItem += new agsXMPP.XmppClientConnection.RosterHandler(XmppCon_OnRosterItem);

            this.XmppCon.OnAgentStart += new ObjectHandler(XmppCon_OnAgentStart);
            this.XmppCon.OnAgentEnd += new ObjectHandler(XmppCon_OnAgentEnd);
            this.XmppCon.OnAgentItem += new agsXMPP.XmppClientConnection.AgentHandler(XmppCon_OnAgentItem);

            this.XmppCon.OnLogin += new ObjectHandler(XmppCon_OnLogin);
            this.XmppCon.OnClose += new ObjectHandler(XmppCon_OnClose);
            this.XmppCon.OnError += new ErrorHandler(XmppCon_OnError);
            this.XmppCon.OnSocketError += new ErrorHandler(XmppCon_OnSocketError);
            this.XmppCon.OnPresence += new agsXMPP.protocol.client.PresenceHandler(XmppCon_OnPresence);
            this.XmppCon.OnMessage += new agsXMPP.protocol.client.MessageHandler(XmppCon_OnMessage);
            this.XmppCon.OnIq += new agsXMPP.protocol.client.IqHandler(XmppCon_OnIq);

            this.XmppCon.OnAuthError += new XmppElementHandler(XmppCon_OnAuthError);

            this.XmppCon.OnReadSocketData += new agsXMPP.net.BaseSocket.OnSocketDataHandler(ClientSocket_OnReceive);
            this.XmppCon.OnWriteSocketData += new agsXMPP.net.BaseSocket.OnSocketDataHandler(ClientSocket_OnSend);
            this.XmppCon.ClientSocket.OnValidateCertificate += new System.Net.Security.RemoteCertificateValidationCallback(ClientSocket_OnValidateCertificate);
            this.XmppCon.OnXmppConnectionStateChanged += new agsXMPP.XmppConnectionStateHandler(XmppCon_OnXmppConnectionStateChanged);
            this.XmppCon.OnSaslStart += new agsXMPP.sasl.SaslEventHandler(XmppCon_OnSaslStart);

            #endregion

            //初始化multiuserchatManager
            this.mucManager = new agsXMPP.protocol.x.muc.MucManager(this.XmppCon);
            //初始化服务发现
            this.discoManager = new agsXMPP.protocol.iq.disco.DiscoManager(this.XmppCon);

            //桌面初始化
            this.norsarelFileProgram = MobileCloud.Program.Instance;
            // Passes build and version switches, server address parts and the user's session
            // details to the file program before its main controller is used anywhere else.
            norsarelFileProgram.SetVersionFlag(VERSION_FLAG);
            norsarelFileProgram.SetLoginType(LONGIN_TYPE);

            norsarelFileProgram.SetDomainFlag(DOMAIN_FLAG);
            norsarelFileProgram.SetDoaminFre(DOMAIN_FRE);
            norsarelFileProgram.SetPreAdress(Pre_adress);
            norsarelFileProgram.SetVersion2(ISVERSION2);
            norsarelFileProgram.SetVersionNumber(FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion);
            norsarelFileProgram.SetUserInfo(userParam.userId, userParam.userName, userParam.sessionId, userParam.name, userParam.bandWidth, userParam.password, userParam.field, userParam.userSiteId);
            // Binds the file program's sync model to this form's syncFileListView, so sync results
            // appear in the control hosted here.
            norsarelFileProgram.GetMainController().SyncFileModel.SyncListView = syncFileListView;
            // Registers this form as the file program's IM-form callback, so the file program can
            // call back into the chat side.
            norsarelFileProgram.SetIMFormCallback(this);
            norsarelFileProgram.SetMainTitle(MAIN_TITLE);
            norsarelFileProgram.SetOAVersionFlag(VERSION_OA);
            norsarelFileProgram.SetSimplifiedVersion(ISSIMVERSION);
        }

        //自动登录
        private void autoLogin(User_Param up)
        {
            this.userParam = up;
            string URLString = "";
            // Picks the login URL base. With DOMAIN_FLAG the host is built as Pre_adress + the
            // user's field + DOMAIN_FRE; otherwise WebToolkit.BASE_URL is used. LOGIN_URL and the
            // query string are then added to either base.
            if (DOMAIN_FLAG == true)
            {
                URLString = Pre_adress + up.field + DOMAIN_FRE + ImClient.util.WebToolkit.LOGIN_URL + "?" + "userName=" + up.userName + "&password=" + up.password + "&client=pc&_token_=YOUR_API_TOKEN";
            }
            else
            {
                URLString = WebToolkit.BASE_URL + ImClient.util.WebToolkit.LOGIN_URL + "?" + "userName=" + up.userName + "&password=" + up.password + "&client=pc&_token_=YOUR_API_TOKEN";
            }
            // For VERSION_FLAG 0 or 3 the user's field is also sent as orgDomain. For example,
            // with field "abc" the URL gains "&orgDomain=abc".
            if (VERSION_FLAG == 3 || VERSION_FLAG == 0)
            {
                string orgDomain = up.field;
                URLString = URLString + "&orgDomain=" + orgDomain;
            }
            // Sends the request through a NetRequestTask of type AUTOLOGIN, with this form as its
            // INetCallback, so the login result comes back through that callback.
            NetRequestTask task = new NetRequestTask(NetRequestType.AUTOLOGIN, this);
            task.Execute(URLString);
        }
        /// <summary>
        /// Performs the same user, XMPP and file-program setup as the manual-login constructor, for
        /// use after an automatic login. It overwrites XmppCon, mucManager and discoManager with
        /// new instances and attaches every handler again.
        /// </summary>
        private void InitAutoLogin(User_Param userParam)
        {
            SW = Screen.PrimaryScreen.Bounds.Width;
            SH = Screen.PrimaryScreen.Bounds.Height;

            this.userParam = userParam;

            //获取基本信息
            this.userId = userParam.userId;
            this.sessionId = userParam.sessionId;
            string nicName = userParam.name;
            if (nicName.IndexOf("&") >= 0)
                nicName = nicName.Replace("&", "&&");
            userName.Text = nicName;

            //初始化基于XMPP的聊天客户端对象
            XmppCon = new XmppClientConnection();
            Jid aJID = new Jid(CommonUtil.GetJidFromUserId(this.userId));
            this.XmppCon.Server = aJID.Server;
            this.XmppCon.Username = aJID.User;
            this.XmppCon.Password = userParam.pwd;
            this.XmppCon.Resource = IMConstants.XMPP_RESOURCE;
            this.XmppCon.Priority = 10;
            this.XmppCon.Port = IMConstants.XMPP_CLIENT_PORT;
            this.XmppCon.UseSSL = false;
            this.XmppCon.AutoResolveConnectServer = true;
            this.XmppCon.UseCompression = false;

            #region XmppCon OnEvent

            this.XmppCon.RegisterAccount = false;
            this.XmppCon.SocketConnectionType = agsXMPP.net.SocketConnectionType.Direct;

            this.XmppCon.OnReadXml += new agsXMPP.XmlHandler(XmppCon_OnReadXml);
            this.XmppCon.OnWriteXml += new agsXMPP.XmlHandler(XmppCon_OnWriteXml);

            this.XmppCon.OnRosterStart += new ObjectHandler(XmppCon_OnRosterStart);
            this.XmppCon.OnRosterEnd += new ObjectHandler(XmppCon_OnRosterEnd);
            this.XmppCon.OnRosterItem += new agsXMPP.XmppClientConnection.RosterHandler(XmppCon_OnRosterItem);

            this.XmppCon.OnAgentStart += new ObjectHandler(XmppCon_OnAgentStart);
            this.XmppCon.OnAgentEnd += new ObjectHandler(XmppCon_OnAgentEnd);
            this.XmppCon.OnAgentItem += new agsXMPP.XmppClientConnection.AgentHandler(XmppCon_OnAgentItem);

            this.XmppCon.OnLogin += new ObjectHandler(XmppCon_OnLogin);
            this.XmppCon.OnClose += new ObjectHandler(XmppCon_OnClose);
            this.XmppCon.OnError += new ErrorHandler(XmppCon_OnError);
            this.XmppCon.OnSocketError += new ErrorHandler(XmppCon_OnSocketError);
            this.XmppCon.OnPresence += new agsXMPP.protocol.client.PresenceHandler(XmppCon_OnPresence);
            this.XmppCon.OnMessage += new agsXMPP.protocol.client.MessageHandler(XmppCon_OnMessage);
            this.XmppCon.OnIq += new agsXMPP.protocol.client.IqHandler(XmppCon_OnIq);

            this.XmppCon.OnAuthError += new XmppElementHandler(XmppCon_OnAuthError);

            this.XmppCon.OnReadSocketData += new agsXMPP.net.BaseSocket.OnSocketDataHandler(ClientSocket_OnReceive);
            this.XmppCon.OnWriteSocketData += new agsXMPP.net.BaseSocket.OnSocketDataHandler(ClientSocket_OnSend);
            this.XmppCon.ClientSocket.OnValidateCertificate += new System.Net.Security.RemoteCertificateValidationCallback(ClientSocket_OnValidateCertificate);
            this.XmppCon.OnXmppConnectionStateChanged += new agsXMPP.XmppConnectionStateHandler(XmppCon_OnXmppConnectionStateChanged);
            this.XmppCon.OnSaslStart += new agsXMPP.sasl.SaslEventHandler(XmppCon_OnSaslStart);

            #endregion

            //初始化multiuserchatManager
            this.mucManager = new agsXMPP.protocol.x.muc.MucManager(this.XmppCon);
            //初始化服务发现
            this.discoManager = new agsXMPP.protocol.iq.disco.DiscoManager(this.XmppCon);

            //桌面初始化
            this.norsarelFileProgram = MobileCloud.Program.Instance;
            norsarelFileProgram.SetVersionFlag(VERSION_FLAG);
            norsarelFileProgram.SetLoginType(LONGIN_TYPE);

            norsarelFileProgram.SetDomainFlag(DOMAIN_FLAG);
            norsarelFileProgram.SetDoaminFre(DOMAIN_FRE);
            norsarelFileProgram.SetPreAdress(Pre_adress);
            norsarelFileProgram.SetVersion2(ISVERSION2);
            norsarelFileProgram.SetVersionNumber(FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion);
            norsarelFileProgram.SetUserInfo(userParam.userId, userParam.userName, userParam.sessionId, userParam.name, userParam.bandWidth, userParam.password, userParam.field, userParam.userSiteId);
            norsarelFileProgram.GetMainController().SyncFileModel.SyncListView = syncFileListView;
            norsarelFileProgram.SetIMFormCallback(this);
            norsarelFileProgram.SetMainTitle(MAIN_TITLE);
            norsarelFileProgram.SetOAVersionFlag(VERSION_OA);
        }
        #endregion
        /// <summary>
        /// Handles messages from Helper.eventSend. Only enum values are looked at; they are cast to
        /// eFrom, and every other message type is ignored. No case, not even Send_Desktop, does any
        /// work yet.
        /// </summary>
        private void ReceiveParam(object sender, object msg)
        {
            Type t = msg.GetType();
            if (t.IsEnum)
            {
                eFrom f = (eFrom)msg;
                switch (f)
                {
                    case eFrom.Send_Desktop://发送给桌面重登陆信息

                        break;
                    default:
                        break;
                }
            }
        }

        #region 外部方法
        //连接服务器
        private void connect()
        {
            if (ImClient.Context.RuntimeContext.GetContext().IsOnline)
            {
                //登录XMPP-server
                this.XmppCon.Open();
            }
            else
            {
                // When offline, brings the cloud form forward and waits 500 ms so the dialog
                // appears over it. It then sets Login_Flag, and whether the user clicks OK or
                // closes the dialog, it starts a new copy of this executable with the argument
                // "change".
                this.ActivateCloudForm();
                System.Threading.Thread.Sleep(500);
                Login_Flag = true;

                DialogResult dr = ControlExs.MyMessageBox.Show(null, "您已离线，请重新登录", "离线提示", MyMessageBoxIcon.Warning, MyMessageBoxButtons.OK);
                if (dr == DialogResult.OK || dr == DialogResult.Cancel)
                {
                    String exeFullPath = Application.ExecutablePath.ToString();
                    //使用指定的需要运行的程序的文件名和程序运行时的参数，创建一个新的Process实例
                    Process p = new Process();
                    try
                    {
                        p.StartInfo.UseShellExecute = true;
                        p.StartInfo.FileName = exeFullPath;
                        p.StartInfo.Arguments = "change";
                        p.Start();
                    }
                    catch (Exception er)
                    {
                        // A failed restart is only written to the console; the current process
                        // keeps running.
                        Console.WriteLine(er.Message);
                    }
                }
            }
        }

        #region 登录窗体载入
        private void FormCSharpWinDemo_Load(object sender, EventArgs e)
        {
            ImFrmMainRun();
        }
        /// <summary>
        /// Runs when the form loads. It sets the visible tools by VERSION_FLAG, then starts
        /// connection, servers, timers and background loading. For example, with flag 3 the
        /// transfer tool shows, the manager, cooperation and enterprise-file tools hide, and the
        /// tab at index 2 is removed. With flag 0 or 2 the cooperation and enterprise-file tools
        /// show.
        /// </summary>
        public void ImFrmMainRun()
        {
            if (VERSION_FLAG == 1 || VERSION_FLAG == 3 || VERSION_FLAG == 4)
            {
                toolTransfer.Visible = true;
                toolStripManager.Visible = false;
                toolCooperation.Visible = false;

                if (VERSION_FLAG == 1)
                {
                    this.toolEnterpriseFile.Visible = true;
                }
                else
                {
                    this.toolEnterpriseFile.Visible = false;
                }
                if (VERSION_FLAG == 3 || VERSION_FLAG == 4)
                {
                    this.titleText.Text = MAIN_TITLE;
                    // Removes the third tab and widens the remaining tab headers to half the
                    // control width minus 5, so that two tabs fill the strip. The NOIM branch
                    // below does the same.
                    skinTabControl.TabPages.RemoveAt(2);
                    skinTabControl.ItemSize = new Size(skinTabControl.Width / 2 - 5, 30);
                }
            }
            else
            {

                if (NOIM)
                {
                    this.titleText.Text = MAIN_TITLE;
                    skinTabControl.TabPages.RemoveAt(2);
                    skinTabControl.ItemSize = new Size(skinTabControl.Width / 2 - 5, 30);
                }
                toolTransfer.Visible = true;
                titleText.Text = MAIN_TITLE;
                if (VERSION_FLAG == 0 || VERSION_FLAG == 2)
                {
                    toolCooperation.Visible = true;
                    this.toolEnterpriseFile.Visible = true;
                }
                else
                {
                    toolCooperation.Visible = false;
                    this.toolEnterpriseFile.Visible = false;
                }
            }

            // The group-management tool is shown only for VERSION_FLAG 1.
            if (VERSION_FLAG == 1)
            {
                toolGroupManage.Visible = true;
            }
            else
            {
                toolGroupManage.Visible = false;
            }
            // Adds the "我的群组" group node, open and without twinkle-hiding, to chatListBox1.
            chatListItem = new ChatListItem();
            chatListItem.IsOpen = true;
            chatListItem.IsTwinkleHide = false;
            chatListItem.Text = "我的群组";
            chatListBox1.Items.Add(chatListItem);

            //修改窗体属性
            ImClient.Context.RuntimeContext.GetContext().IsOnline = true;
            this.Text = MAIN_TITLE;
            tuopan.Text = MAIN_TITLE;
            this.toolFileLink.Visible = false;
            //启动连接线程
            mythread = new System.Threading.Thread(this.connect);
            mythread.Start();

            // Puts the window right of centre, capped so it stays inside the working area, and 265
            // px above the vertical middle. For example, with a working area of 1920×1040 and a
            // form width of 300, X = min(960+370, 1620) = 1330 and Y = 520 − 265 = 255.
            this.Location = new System.Drawing.Point(Math.Min(Screen.PrimaryScreen.WorkingArea.Width / 2 + 370, Screen.PrimaryScreen.WorkingArea.Width - this.Width), Screen.PrimaryScreen.WorkingArea.Height / 2 - 265);
            // The context-menu server targets the cloud main form under ISVERSION2 and this form
            // otherwise. Its five request events are wired before Start so that no early request
            // goes unhandled.
            contextMenuServer = new ContextMenuServer(ISVERSION2 ? norsarelFileProgram.GetMainForm() : this);
            contextMenuServer.SyncPersonalRequestEvent += SyncPersonalRequestEvent;
            contextMenuServer.SyncOtherRequestEvent += SyncOtherRequestEvent;
            contextMenuServer.AutoBackupRequestEvent += AutoBackupRequestEvent;
            contextMenuServer.CreateDepartmentShareRequestEvent += CreateDepartmentShareRequestEvent;
            contextMenuServer.ViewHistoryRequestEvent += ViewHistoryRequestEvent;
            contextMenuServer.Start();

            iconServer = new IconOverlayServer();
            iconServer.Start();

            // The external interface server listens on a fixed named pipe. OpenMainFormEvent fires
            // server_OpenMainFormEvent with a JSON user string received over it.
            externalServer = new ExternalInterfaceServer(ISVERSION2 ? norsarelFileProgram.GetMainForm() : this, @"\\.\pipe\NorsarelExternalPipe");
            externalServer.OpenMainFormEvent += server_OpenMainFormEvent;
            externalServer.Start();

            // Starts the pause label's Tag at 0.
            labelPause.Tag = 0;
            // 状态栏随窗体大小定位
            FrmMain_Resize(this, EventArgs.Empty);
            this.skinTabControl.Focus();

            ///定时器初始化,定时检查消息队列
            this.message.Start();
            //通知数定时刷新
            StartAllTimer();

            // One-shot timer. After 5 seconds timer1_Tick disposes it and asks the file program to
            // redo failed sync records in the background.
            System.Windows.Forms.Timer backgroundTimer = new System.Windows.Forms.Timer();
            backgroundTimer.Enabled = true;
            backgroundTimer.Interval = 5000;
            backgroundTimer.Tick += new EventHandler(timer1_Tick);
            backgroundTimer.Start();

            toolReconnectSep.Visible = false;
            toolReconnect.Visible = false;
            //加载各类信息
            System.Threading.Thread dataLoad = new System.Threading.Thread(new ThreadStart(this.LoadData));
            dataLoad.Start();
            //加载云空间数据
            if (ISVERSION2)
            {

                norsarelFileProgram.GetMainController().UpdateSyncControl(0);
            }
            else
            {
                syncFileListView.RequestAllFileShare();
            }

            //拉取文件传输列表
            norsarelFileProgram.GetMainController().LoadFileTransferInfo();

            // Repeating 5-second timer that calls onlineTimer_Tick for as long as the form lives.
            System.Windows.Forms.Timer myTimer = new System.Windows.Forms.Timer();
            myTimer.Enabled = true;
            myTimer.Interval = 5000;
            myTimer.Tick += new EventHandler(onlineTimer_Tick);
            myTimer.Start();
        }

        /// <summary>
        /// Every tick calls ClearMemory. Under ISVERSION2 it does so only while the file program's
        /// main form is visible.
        /// </summary>
        private void onlineTimer_Tick(object sender, EventArgs e)
        {
            if (ISVERSION2)
            {
                if (norsarelFileProgram != null && norsarelFileProgram.GetMainForm().Visible == true)
                {

                    this.ClearMemory();
                }
            }
            else
            {
                this.ClearMemory();
            }
        }

        /// <summary>
        /// 加载数据：待阅件，消息，同事，讨论组
        /// </summary>
        private void LoadData()
        {
            // Hands the four requests to MobileCloud.Util.SyncBeginInvoke with this form as
            // target. They are issued in this order: upload limits, notice count, colleagues, then
            // discussion groups.
            MobileCloud.Util.SyncBeginInvoke(this, new MethodInvoker(() =>
            {
                //拉取服务器信息：上传限制、通知总数、同事列表、讨论组列表
                this.GetFileLimitedInfo();
                this.GetNoticeCount();
                this.GetColleague();
                this.GetDiscussList();
            }));
        }
        /// <summary>
        /// 拉取服务端文档上传限制列表
        /// </summary>
        private void GetFileLimitedInfo()
        {
            // Sends userId and sessionId as query parameters. The reply arrives through this
            // form's INetCallback tagged OAN_GETLIMIT.
            String url = WebToolkit.BASE_URL + "/sysManage/getSysConfig?userId=" + userId + "&sessionId=" + sessionId;
            NetRequestTask task = new NetRequestTask(NetRequestType.OAN_GETLIMIT, this);
            task.Execute(url);
        }

        //计时器

        private void timer1_Tick(object sender, EventArgs e)
        {
            System.Windows.Forms.Timer timer = sender as System.Windows.Forms.Timer;
            if (timer != null)
            {
                timer.Enabled = false;
                timer.Stop();
                timer.Dispose();

                norsarelFileProgram.DoActionBackgroud(BackgroudActionType.SyncUpdateFailedRecord);
            }
        }
        /// <summary>
        /// Handles a request from the external pipe to show the main window. param is JSON for a
        /// User_Param. If its userId differs from the logged-in one, the user is asked to log in
        /// again: OK restarts the executable with "change", and Cancel just shows this form. In
        /// both cases the method returns early.
        /// </summary>
        private void server_OpenMainFormEvent(object sender, string param)
        {
            if (param != null && param != "")
            {
                User_Param user_Param = JsonConvert.DeserializeObject<User_Param>(param);
                if (!this.userId.Equals(user_Param.userId))
                {
                    this.ActivateCloudForm();
                    System.Threading.Thread.Sleep(500);

                    DialogResult dr = ControlExs.MyMessageBox.Show(null, "当前账户与本地登录账户不一致，请重新登录", "重新登录提示", MyMessageBoxIcon.Warning, MyMessageBoxButtons.OK);
                    if (dr == DialogResult.OK)
                    {
                        String exeFullPath = Application.ExecutablePath.ToString();
                        //使用指定的需要运行的程序的文件名和程序运行时的参数，创建一个新的Process实例
                        Process p = new Process();
                        try
                        {
                            p.StartInfo.UseShellExecute = true;
                            p.StartInfo.FileName = exeFullPath;
                            p.StartInfo.Arguments = "change";
                            p.Start();
                        }
                        catch (Exception er)
                        {
                            Console.WriteLine(er.Message);
                        }
                    }
                    else if (dr == DialogResult.Cancel)
                    {
                        this.Show();
                    }
                    return;
                }
            }
            // Reached for an empty param or a matching user. It raises the cloud form under
            // ISVERSION2 and otherwise shows this form.
            if (ISVERSION2)
            {

                this.ActivateCloudForm();
            }
            else
            {
                this.Show();
            }


        }
        #endregion
        #endregion


        #region 菜单服务调用处理方法

        /// <summary>
        /// Each of these five handlers strips every '\0' from the path, so padding or terminators
        /// carried in the received string don't reach the action. It then passes the path to the
        /// main controller as the single item of the argument array, using the matching action
        /// type.
        /// </summary>
        private void SyncPersonalRequestEvent(object sender, String absPath)
        {
            absPath = absPath.Replace("\0", "");
            norsarelFileProgram.GetMainController().DoAction(OfficialActionType.FILE_SYNCPERSONAL, new object[] { absPath });
        }
        private void SyncOtherRequestEvent(object sender, String absPath)
        {
            absPath = absPath.Replace("\0", "");
            norsarelFileProgram.GetMainController().DoAction(OfficialActionType.FILE_SYNCOTHER, new object[] { absPath });
        }
        private void AutoBackupRequestEvent(object sender, String absPath)
        {
            absPath = absPath.Replace("\0", "");
            norsarelFileProgram.GetMainController().DoAction(OfficialActionType.FILE_BACKUP, new object[] { absPath });
        }
        private void CreateDepartmentShareRequestEvent(object sender, String absPath)
        {
            absPath = absPath.Replace("\0", "");
            norsarelFileProgram.GetMainController().DoAction(OfficialActionType.FILE_SYNCUNITE, new object[] { absPath });
        }
        private void ViewHistoryRequestEvent(object sender, String absPath)
        {
            absPath = absPath.Replace("\0", "");
            norsarelFileProgram.GetMainController().DoAction(OfficialActionType.VIEW_HISTORY, new object[] { absPath });
        }

        #endregion


        #region 窗口状态控制相关
        //状态栏隐藏方法定义（边缘隐藏法）
        private void timHide_Tick(object sender, EventArgs e)
        {
            this.form_top_old = 2 - this.Height;
            this.form_left_old = 2 - this.Width;
            this.form_right_old = SW - 2;

            if (!isMouseDown)
            {
                // Cursor over the window: slide it fully into view along the docked edge in steps
                // (20 px sideways, 2 px at the top), then snap to the exact position.
                if (this.Bounds.Contains(Cursor.Position))
                {
                    switch (Aanhor)
                    {
                        case AnchorStyles.Left:
                            // Side docking saves the current height once and stretches the window
                            // to full MaximumSize height from the top of the screen.
                            if (heightBeforeDock == null)
                            {
                                heightBeforeDock = this.Height;
                            }
                            this.Height = this.MaximumSize.Height;
                            this.Top = 0;
                            for (int x = this.Left; x < 0; x += 20)
                            {
                                this.Left = x;
                            }
                            this.Left = 0;
                            break;
                        case AnchorStyles.Right:
                            if (heightBeforeDock == null)
                            {
                                heightBeforeDock = this.Height;
                            }
                            this.Height = this.MaximumSize.Height;
                            this.Top = 0;
                            for (int y = this.Left; y > SW - this.Width; y -= 20)
                            {
                                this.Left = y;
                            }
                            this.Left = SW - this.Width;
                            break;
                        case AnchorStyles.Top:
                            for (int z = this.Top; z < 0; z += 2)
                            {
                                this.Top = z;
                            }
                            this.Top = 0;
                            break;
                    }
                    // Once the window sits clear of both the left and right screen edges, the
                    // saved height is put back and the slot cleared, so the next side dock saves
                    // it anew.
                    if (heightBeforeDock != null)
                    {
                        if (this.Left > 0 && this.Left < Screen.PrimaryScreen.Bounds.Width - this.Width)
                        {
                            this.Height = heightBeforeDock.Value;
                            heightBeforeDock = null;
                        }
                    }
                }
                else
                {
                    // Cursor away: slide the window back out to its hidden position for the docked
                    // edge, but only if it isn't there already, so repeated ticks don't replay the
                    // animation.
                    switch (Aanhor)
                    {
                        case AnchorStyles.Left:
                            if (this.Left != form_left_old)
                            {
                                for (int left = 0; left >= form_left_old; left -= 20)
                                {
                                    this.Left = left;
                                }
                                this.Left = form_left_old;
                            }
                            break;
                        case AnchorStyles.Right:
                            if (this.Left != form_right_old)
                            {
                                for (int left = SW - this.Width; left <= form_right_old; left += 20)
                                {
                                    this.Left = left;
                                }
                                this.Left = form_right_old;
                            }
                            break;
                        case AnchorStyles.Top:
                            if (this.Top != form_top_old)
                            {
                                for (int top = 0; top >= form_top_old; top -= 2)
                                {
                                    this.Top = top;
                                }
                                this.Top = form_top_old;
                            }
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Decides what a close request does. During a Windows session end, the file program exits
        /// and the close goes ahead without asking. When QUIT_TYPE is 1, the window hides and the
        /// close is cancelled, so the app keeps running. Otherwise the user confirms with OK or
        /// cancels.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            if (shutdown == true)
            {
                norsarelFileProgram.GetMainController().ExitProgram();
                base.OnClosing(e);
            }
            else if (MobileCloud.Program.QUIT_TYPE == 1) //最小化
            {
                this.Hide();
                e.Cancel = true;
                return;
            }
            else
            {
                if (System.Windows.Forms.MessageBox.Show(this, "您确定要退出系统吗?", "提示信息", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK)
                {
                    base.OnClosing(e);
                }
                else
                {
                    e.Cancel = true;
                }
            }
        }
        //电脑关机和重启时出现提示框的解决方法
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // The session-end query sets shutdown before the base handler runs, so the close that
            // Windows then triggers skips the confirmation box in OnClosing.
            if (m.Msg == 0x0011)
            {
                shutdown = true;
            }
            base.WndProc(ref m);
        }
        #endregion

        #region 退出应用程序
        /// <summary>
        /// Hides the tray icon first so it doesn't linger after exit. It then stops the file
        /// program and ends the process with code 0, which also ends the worker threads and pipe
        /// servers still running.
        /// </summary>
        private void FrmMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            tuopan.Visible = false;
            //添加退出时事件
            norsarelFileProgram.GetMainController().ExitProgram();
            Environment.Exit(0);
        }
        #endregion

        #region 双击发起聊天窗口
        /// <summary>
        /// Stops the contact's flashing and looks up an already open chat window by its exact title
        /// "与 {NicName} 对话中". If one is found, the window is activated; no new window is opened
        /// here.
        /// </summary>
        private void chatShow_DoubleClickSubItem(object sender, ChatListEventArgs e)
        {
            ChatListSubItem item = e.SelectSubItem;
            item.IsTwinkle = false;
            string str = "与 " + item.NicName + " 对话中";
            IntPtr ptr = CCWin.Win32.NativeMethods.FindWindow(null, str);
            if (ptr != IntPtr.Zero)
            {
                Form frm = (Form)Control.FromHandle(ptr);
                frm.Activate();
            }
        }
        #endregion

        /// <summary>
        /// Draws a white band with alpha 100 over the bottom 60 px, inset 1 px from each side. For
        /// example, with Height 600 the band spans y 540–600.
        /// </summary>
        private void FrmMain_Paint(object sender, PaintEventArgs e)
        {
            Graphics objGraphic = e.Graphics;
            SolidBrush brush = new SolidBrush(Color.FromArgb(100, 255, 255, 255));
            objGraphic.FillRectangle(brush, new Rectangle(new Point(1, this.Height - 60), new Size(this.Width - 2, 60)));
        }

        private void chatShow_MouseEnterHead(object sender, ChatListEventArgs e)
        {
            int left = this.Top + this.chatShow.Top + (e.MouseOnSubItem.HeadRect.Y - chatShow.chatVScroll.Value);
            int right = this.Left - 279 - 5;
            int H = Screen.GetWorkingArea(this).Height;
            if (left + 181 > H)
                left = H - 181 - 5;
            if (right < 0)
                right = this.Right + 5;
        }

        private void chatShow_MouseLeaveHead(object sender, ChatListEventArgs e)
        {
        }

        private void btnState_Click(object sender, EventArgs e)
        {
        }

        private void Item_Click(object sender, EventArgs e)
        {
        }

        private void FrmMain_SizeChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Sets BackLayout to true whenever something is dropped on the form.
        /// </summary>
        private void FrmMain_DragDrop(object sender, DragEventArgs e)
        {
            this.BackLayout = true;
        }

        private void lblName_MouseEnter(object sender, EventArgs e)
        {
            int right = this.Left - 279 - 2;
            if (right < 0)
                right = this.Right + 5;
        }

        private void lblName_MouseLeave(object sender, EventArgs e)
        {
        }

        private void btnTq_MouseEnter(object sender, EventArgs e)
        {
            int left = this.Top;
            int right = this.Right + 2;
            int H = Screen.GetWorkingArea(this).Height;
            if (left + 250 > H)
                left = H - 250 - 2;
            int W = Screen.GetWorkingArea(this).Width;
            if (right + 240 + 2 > W)
                right = this.Left - 240 - 2;

        }

        private void btnTq_MouseLeave(object sender, EventArgs e)
        {
        }
    }
}
