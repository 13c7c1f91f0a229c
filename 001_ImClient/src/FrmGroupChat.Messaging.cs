using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Web;
using System.Windows.Forms;
using agsXMPP;
using agsXMPP.protocol.client;
using CCWin;
using ImClient.Chat;
using ImClient.util;
using Newtonsoft.Json;
using Message = agsXMPP.protocol.client.Message;
using INetCallback = ImClient.net.INetCallback;
using CreateDialogCallback = ImClient.dialog.CreateDialogCallback;
using NetRequestTask = ImClient.net.NetRequestTask;

namespace ImClient
{
    public partial class FrmGroupChat : CCSkinMain, INetCallback, CreateDialogCallback, ChatHandle
    {
        private string Cuser;
        private string destinationName;
        private int currentPage = 1;
        private List<MessageFile> mfList = new List<MessageFile>();

        public FrmGroupChat(FrmMain frmMain, Jid roomJid, string groupName, XmppClientConnection connection, string nickname, User_Param userParam)
        {
            InitializeComponent();
            this.frmMain = frmMain;
            // Stripped to the bare JID so the room address carries no resource; the grabber below
            // uses a bare-JID comparer, so messages from every occupant nickname under this room
            // match.
            this.m_RoomJid = new Jid(roomJid.Bare);
            this.roomId = m_RoomJid.User;
            this.groupName = groupName;
            this._connection = connection;
            this._nickname = nickname;
            this.userParam = userParam;
            this.Cuser = userParam.name;
            this.destinationName = groupName;
            this.firstLoad = true;
            this.norsarelFileProgram = MobileCloud.Program.Instance;
            lblChatName.Text = groupName;
            model = new ChatModel(webBrowser1, this, 0);
            hisModel = new ChatModel(webBrowser2, this, 1);
            webBrowser1.ObjectForScripting = model;
            webBrowser2.ObjectForScripting = hisModel;
            // The member list is requested only once the chat page has loaded. Its reply (callback
            // 3) fills the list and then pulls history, and that history has to be written into
            // the page.
            webBrowser1.DocumentCompleted += (s, e) => GetDiscussionMemberList();
            try
            {
                webBrowser1.Url = new Uri(Path.Combine(Application.StartupPath, "Chat", "chat.html"));
                // The second browser shows the same page and is driven by hisModel.
                webBrowser2.Url = webBrowser1.Url;
            }
            catch (NullReferenceException e)
            {
                // 没有浏览器引擎(如 Mono)时页面无法载入，消息照常收发与记录
                log4net.LogManager.GetLogger(GetType()).Error("chat page not loaded", e);
                // If the page never loads, DocumentCompleted never fires, so the member list is
                // requested here instead.
                GetDiscussionMemberList();
            }
            // Every groupchat stanza from this room arrives in MessageCallback, whichever occupant
            // sent it.
            _connection.MessageGrabber.Add(m_RoomJid, new BareJidComparer(), new MessageCB(MessageCallback), null);
            SendHandler onModify = (s, msg) => { if (msg is eFrom && (eFrom)msg == eFrom.ModifyMember) GetDiscussionMemberList(); };
            Helper.eventSend += onModify;
            // Helper.eventSend outlives this form, so the handler is removed on close.
            FormClosed += (s, e) => Helper.eventSend -= onModify;
        }

        /// <summary>
        /// 讨论组成员，应答由 3 号回调填入成员列表后再拉取聊天记录
        /// </summary>
        private void GetDiscussionMemberList()
        {
            string url = WebToolkit.BASE_URL + "/talk/getDisGroupMembers?discussGroupId=" + roomId + "&userId=" + userParam.userId + "&sessionId=" + userParam.sessionId;
            new NetRequestTask(3, this).Execute(url, null);
        }

        /// <summary>
        /// 群聊消息；自己发出的回显与进入房间时的历史消息不再显示
        /// </summary>
        private void MessageCallback(object sender, Message msg, object data)
        {
            // The grabber calls back on the connection's thread, so the call is re-posted to the
            // UI thread before any control is touched.
            if (InvokeRequired)
            {
                BeginInvoke(new MessageCB(MessageCallback), sender, msg, data);
                return;
            }
            string nick = msg.From.Resource;
            // Drops non-groupchat stanzas, empty bodies, delayed (history replay) messages and the
            // echo of our own nickname.
            if (msg.Type != MessageType.groupchat || msg.Body == null || msg.XDelay != null || userParam.name.Equals(nick))
            {
                return;
            }
            string body = HttpUtility.UrlDecode(msg.Body);
            if (body.StartsWith("[fft:]"))
            {
                // Only the decoded text is checked for the file prefix; both models still receive
                // the raw, encoded body.
                mfList.Add(JsonConvert.DeserializeObject<MessageFile>(body.Substring("[fft:]".Length)));
            }
            model.Speak(msg.Body, nick, userParam.userId, Cuser, nick, false);
            hisModel.Speak(msg.Body, nick, userParam.userId, Cuser, nick, false);
            if (!ContainsFocus)
            {
                flashChat();
                CommonUtil.playSound();
            }
        }

        private void btnSend_Click(object sender, EventArgs e)
        {
            if (txtSMsg.Text.Trim().Length == 0)
            {
                return;
            }
            ChatMessage cm = new ChatMessage
            {
                Type = EType.chat,
                MsgBody = txtSMsg.Text,
                MsgTextBox = new MsgRichTextBox(txtSMsg.Rtf, new List<CustomKeyValue>(), txtSMsg.Font, txtSMsg.ForeColor, false)
            };
            // UTF-8 URL encoding; receivers reverse it with UrlDecode before checking the prefix.
            string body = HttpUtility.UrlEncode("[rtf:]" + JsonConvert.SerializeObject(cm), Encoding.UTF8);
            Message m = new Message(m_RoomJid, MessageType.groupchat, body);
            m.SetAttribute("groupName", groupName);
            _connection.Send(m);
            // The room echoes our own message back and MessageCallback drops it by nickname, so it
            // is shown locally here.
            sendMessage(body);
            txtSMsg.Clear();
            model.Speak(body, userParam.userId, userParam.userId, Cuser, destinationName, false);
            hisModel.Speak(body, userParam.userId, userParam.userId, Cuser, destinationName, false);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
