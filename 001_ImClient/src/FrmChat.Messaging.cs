/*
 * Runs a one-to-one chat window over XMPP. The constructor registers MessageCallback for the
 * peer's bare JID, and every received or sent message is rendered twice: once in the live page
 * (model) and once in the history page (hisModel). Outgoing text or shake messages are wrapped as
 * "[rtf:]"+JSON, URL-encoded, sent over XMPP and then recorded on the server through
 * NetRequestTask. Each request carries a numeric code that tells the INetCallback response handler
 * what came back. History is fetched page by page after the chat page finishes loading.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Web;
using System.Windows.Forms;
using agsXMPP;
using agsXMPP.protocol.client;
using CCWin;
using ImClient.Chat;
using ImClient.net;
using ImClient.util;
using Newtonsoft.Json;
using Message = agsXMPP.protocol.client.Message;

namespace ImClient
{
    public partial class FrmChat : CCSkinMain, INetCallback, ChatHandle
    {
        [DllImport("user32.dll", EntryPoint = "FlashWindowEx")]
        private static extern bool FlashWindowEx(ref FLASHWINFO pwfi);
        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
        [DllImport("user32.dll")]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);
        /// <summary>
        /// Standard Win32 message id for system commands.
        /// </summary>
        public const int WM_SYSCOMMAND = 0x0112;

        /// <summary>
        /// Number of history records requested per page; the first request asks for page 1 of this
        /// size.
        /// </summary>
        public const int PAGE_SIZE = 20;

        private XmppClientConnection _connection;
        /// <summary>
        /// Bare JID of the peer; dropping the resource lets messages from any of the peer's
        /// sessions reach this window.
        /// </summary>
        private Jid m_Jid;
        private User_Param userParam;
        private FrmMain frmMain;
        /// <summary>
        /// 当前用户与对方的显示名、对方的用户 id
        /// </summary>
        private string Cuser;
        private string destinationName;
        internal string destinationID;
        private ChatModel model;
        private ChatModel hisModel;
        /// <summary>
        /// File messages received during this session, appended in MessageCallback.
        /// </summary>
        private List<MessageFile> mfList = new List<MessageFile>();
        private int currentPage = 1;
        private int pageTotal;
        private int firstPageSize;
        private bool firstLoad = true;
        private MobileCloud.Program norsarelFileProgram;

        /// <summary>
        /// Order matters: ObjectForScripting is set before Url so page script can reach the models,
        /// and the DocumentCompleted handler is attached before navigation so the first history
        /// fetch runs once the page has loaded.
        /// </summary>
        public FrmChat(FrmMain frmMain, Jid jid, string name, XmppClientConnection connection, string nickname, User_Param userParam)
        {
            InitializeComponent();
            this.frmMain = frmMain;
            this.m_Jid = new Jid(jid.Bare);
            this._connection = connection;
            this.userParam = userParam;
            this.Cuser = userParam.name;
            this.destinationName = name;
            this.destinationID = m_Jid.User;
            this.norsarelFileProgram = MobileCloud.Program.Instance;
            lblChatName.Text = name;
            model = new ChatModel(webBrowser1, this, 0);
            hisModel = new ChatModel(webBrowser2, this, 1);
            webBrowser1.ObjectForScripting = model;
            webBrowser2.ObjectForScripting = hisModel;
            // Attached only to webBrowser1, so loading the shared page into webBrowser2 does not
            // trigger a second history request.
            webBrowser1.DocumentCompleted += (s, e) => showPagedHistory(1, PAGE_SIZE);
            try
            {
                webBrowser1.Url = new Uri(Path.Combine(Application.StartupPath, "Chat", "chat.html"));
                webBrowser2.Url = webBrowser1.Url;
            }
            catch (NullReferenceException e)
            {
                // 没有浏览器引擎(如 Mono)时页面无法载入，消息照常收发与记录
                log4net.LogManager.GetLogger(GetType()).Error("chat page not loaded", e);
                // Without a loaded page the DocumentCompleted trigger never fires, so history is
                // requested directly here.
                showPagedHistory(1, PAGE_SIZE);
            }
            // Registered last, after both models exist, because incoming messages are rendered
            // through them.
            _connection.MessageGrabber.Add(m_Jid, new BareJidComparer(), new MessageCB(MessageCallback), null);
        }

        /// <summary>
        /// 对方发来的消息(文本、窗口抖动、文件、接收回执)
        /// </summary>
        private void MessageCallback(object sender, Message msg, object data)
        {
            // XMPP callbacks arrive off the UI thread; BeginInvoke re-posts the same call to the
            // UI thread without blocking the network thread.
            if (InvokeRequired)
            {
                BeginInvoke(new MessageCB(MessageCallback), sender, msg, data);
                return;
            }
            if (msg.Body == null || msg.Type == MessageType.error)
            {
                return;
            }
            // Senders URL-encode the body, so the prefix checks run on the decoded text.
            string body = HttpUtility.UrlDecode(msg.Body);
            if (body.StartsWith("[log:]"))
            {
                // Log lines go only to the live page and skip the history page and the alerts
                // below.
                model.log(body.Substring("[log:]".Length));
                return;
            }
            if (body.StartsWith("[fft:]"))
            {
                // A file message is kept in mfList and then falls through to be displayed like
                // text.
                MessageFile mf = JsonConvert.DeserializeObject<MessageFile>(body.Substring("[fft:]".Length));
                mfList.Add(mf);
            }
            // Passes the still-encoded body, matching SendChat; the peer's id as sender marks the
            // message as incoming.
            model.Speak(msg.Body, destinationID, userParam.userId, Cuser, destinationName, false);
            hisModel.Speak(msg.Body, destinationID, userParam.userId, Cuser, destinationName, false);
            if (body.StartsWith("[rtf:]") && JsonConvert.DeserializeObject<ChatMessage>(body.Substring("[rtf:]".Length)).Type == EType.sp)
            {
                Vibration();
            }
            // Flash and sound are used only when the window does not have focus.
            if (!ContainsFocus)
            {
                flashChat();
                CommonUtil.playSound();
            }
        }

        private void btnSend_Click(object sender, EventArgs e)
        {
            // Whitespace-only input is not sent.
            if (txtSMsg.Text.Trim().Length == 0)
            {
                return;
            }
            SendChat(EType.chat, txtSMsg.Text);
            txtSMsg.Clear();
            txtSMsg.Focus();
        }

        private void toolVibration_Click(object sender, EventArgs e)
        {
            // The fixed text is sent with Type sp, and the sender's own window shakes too.
            SendChat(EType.sp, "您发送了一个窗口抖动");
            Vibration();
        }

        /// <summary>
        /// 发送 "[rtf:]"+JSON(ChatMessage)，经 URL 编码，同时记入服务器聊天记录
        /// </summary>
        private void SendChat(EType type, string text)
        {
            ChatMessage cm = new ChatMessage
            {
                Type = type,
                MsgBody = text,
                MsgTextBox = new MsgRichTextBox(txtSMsg.Rtf, new List<CustomKeyValue>(), txtSMsg.Font, txtSMsg.ForeColor, false)
            };
            // Encoding also makes JSON characters such as & and = harmless when the same string is
            // appended to the HTTP parameters in sendMessage.
            string body = HttpUtility.UrlEncode("[rtf:]" + JsonConvert.SerializeObject(cm), Encoding.UTF8);
            Message m = new Message(m_Jid, MessageType.chat, body);
            // The subject carries the sender's display name.
            m.Subject = Cuser;
            _connection.Send(m);
            sendMessage(body);
            // The sender id is the user's own id here, which marks the message as outgoing, unlike
            // MessageCallback.
            model.Speak(body, userParam.userId, userParam.userId, Cuser, destinationName, false);
            hisModel.Speak(body, userParam.userId, userParam.userId, Cuser, destinationName, false);
        }

        /// <summary>
        /// 窗口抖动
        /// </summary>
        public void Vibration()
        {
            System.Drawing.Point p = Location;
            // Ten 30 ms steps alternate +5 and -5 px, about 300 ms in all; DoEvents repaints
            // between steps, and the original position is restored afterwards.
            for (int i = 0; i < 10; i++)
            {
                Location = new System.Drawing.Point(p.X + (i % 2 == 0 ? 5 : -5), p.Y);
                System.Threading.Thread.Sleep(30);
                Application.DoEvents();
            }
            Location = p;
        }

        private void toolHistory_Click(object sender, EventArgs e)
        {
            // The button toggles; a second click closes the panel through the same handler as its
            // close button.
            if (skinPanel1.Visible)
            {
                skinButton1_Click(sender, e);
                return;
            }
            skinPanel1.Visible = true;
            // The four left-hand controls shrink by the history browser's width; for example, a
            // 543 px form with a 150 px browser leaves them 393 px wide.
            webBrowser1.Width = txtSMsg.Width = skToolMenu.Width = skinPanel2.Width = Width - webBrowser2.Width;
            // Next and last are disabled when there is at most one page; nothing here re-enables
            // them.
            if (pageTotal <= 1)
            {
                toolStripButton5.Enabled = false;
                toolStripButton6.Enabled = false;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void showPagedHistory(int currentPage, int pageSize)
        {
            // The parameter shadows the field; for page 1 of size 20 the query ends
            // "&pageSize=20&current=1", and code 9 labels the response.
            string url = WebToolkit.BASE_URL + WebToolkit.MESSAGE_PAGED_HISTORY + "?userId=" + userParam.userId + "&sessionId=" + userParam.sessionId
                + "&toUserId=" + destinationID + "&isGroupChat=0&pageSize=" + pageSize + "&current=" + currentPage;
            new NetRequestTask(9, this).Execute(url, null);
        }

        private void sendMessage(string message, string outerLinkId = "")
        {
            string url = WebToolkit.BASE_URL + WebToolkit.ADD_MESSAGE + "?userId=" + userParam.userId + "&sessionId=" + userParam.sessionId;
            // The message must already be URL-encoded by the caller; code 7 labels the response.
            string param = "&toRelateId=" + destinationID + "&message=" + message + "&fromUserId=" + userParam.userId + "&isGroupChat=0&outerLinkId=" + outerLinkId;
            new NetRequestTask(7, this).Execute(url, param);
        }

        private void updateMessage(MessageFile mf)
        {
            // Rewrites the stored server record with id mf.messageId to the current file state,
            // using the same "[fft:]" prefix that receivers parse; code 0x22 labels the response.
            string body = HttpUtility.UrlEncode("[fft:]" + JsonConvert.SerializeObject(mf), Encoding.UTF8);
            string url = WebToolkit.BASE_URL + WebToolkit.UPDATE_MESSAGE + "?userId=" + userParam.userId + "&sessionId=" + userParam.sessionId;
            new NetRequestTask(0x22, this).Execute(url, "&id=" + mf.messageId + "&message=" + body);
        }
    }
}
