using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using agsXMPP;
using agsXMPP.protocol.client;
using CCWin;
using ImClient.dialog;
using ImClient.util;
using log4net;
using MobileCloud;
using INetCallback = ImClient.net.INetCallback;
using CreateDialogCallback = ImClient.dialog.CreateDialogCallback;

using WebToolkit = ImClient.util.WebToolkit;
using MobileCloud.com;
namespace ImClient
{
    public partial class FrmMain : CCSkinMain, INetCallback, CreateDialogCallback, IActionCallback, FrmInformationCallback
    {
        /// <summary>
        /// 版本：0 研究所、1 集团、2 综合、3/4 简化(无即时通讯页)
        /// </summary>
        public static int VERSION_FLAG = 1;
        public static bool VERSION_OA = false;
        public static string MAIN_TITLE = "";
        /// <summary>
        /// true 时主窗口隐藏，只显示云盘窗口(低版本，不处理群消息)
        /// </summary>
        public static bool ISVERSION2 = false;
        public static bool ISSIMVERSION = false;
        public static bool NOIM = false;
        public static short LONGIN_TYPE = 0;
        /// <summary>
        /// true 时按组织域名拼接服务地址(Pre_adress + 域名 + DOMAIN_FRE)，false 时用 setting.ini 的服务地址
        /// </summary>
        public static bool DOMAIN_FLAG = false;
        public static string DOMAIN_FRE = ".portal.example/cloudservice";
        public static string Pre_adress = "http://";

        private static readonly ILog log = LogManager.GetLogger(typeof(FrmMain));
        private AnchorStyles Aanhor = AnchorStyles.None;
        private bool isMouseDown = false;

        private delegate void OnPresenceDelegate(object sender, Presence pres);

        /// <summary>
        /// Forces a full collection and waits for finalizers so the objects they release are freed
        /// too. It then passes -1, -1 to SetProcessWorkingSetSize, which asks Windows to trim the
        /// working set. onlineTimer_Tick calls this every 5 seconds.
        /// </summary>
        private void ClearMemory()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            SetProcessWorkingSetSize(Process.GetCurrentProcess().Handle, -1, -1);
        }

        private string getWindowsTitle(string name, string id)
        {
            return string.Format("与 {0} 对话中                                    ({1}) ", name, id);
        }

        /// <summary>
        /// 在线状态通知：0 上线(向同事发出验证出席，对方回应后互相标记在线)，2 离线
        /// </summary>
        private void OnlineStautsNotify(int status)
        {
            // Presence is sent only after the XMPP session has started and the colleague list is
            // loaded. In any other state the call does nothing.
            if (XmppCon == null || XmppCon.XmppConnectionState != XmppConnectionState.SessionStarted || _list == null)
            {
                return;
            }
            foreach (DepartmetnTreeNode node in _list)
            {
                // Only person nodes receive presence, and the own account is always skipped.
                if (node.nodeType != ImClient.constants.IMConstants.NODE_USER || node.id == userId)
                {
                    continue;
                }
                Presence pres = new Presence();
                pres.To = new Jid(CommonUtil.GetJidFromUserId(node.id));
                // Only 2 sends unavailable. Every other value, not just 0, sends the verification
                // presence.
                if (status == 2)
                {
                    pres.Type = PresenceType.unavailable;
                }
                else
                {
                    pres.Type = PresenceType.Null;
                    pres.Show = ShowType.verification;
                }
                XmppCon.Send(pres);
            }
        }

        /// <summary>
        /// 回应对方的验证出席，answer 为 true 时带上 showAnswer，对方据此只标记在线不再回应
        /// </summary>
        private void ChangMyState(string bareJid, int state, bool answer)
        {
            Presence pres = new Presence();
            pres.To = new Jid(bareJid);
            pres.Type = PresenceType.Null;
            pres.Show = ShowType.verification;
            if (answer)
            {
                pres.SetTag("answer", "showAnswer");
            }
            XmppCon.Send(pres);
        }

        /// <summary>
        /// 记录同事的在线状态(0 在线，2 离线)并刷新组织树图标
        /// </summary>
        private void processOnlineStatus(int status, string bareJid, bool answer)
        {
            // The user id is the text before the first '@'. A JID without '@' gives the whole
            // string.
            string id = bareJid.Split('@')[0];
            CommonUtil.addOnlineUser(id, status);
            // The whole tree is refreshed for every presence, not just the node of this sender.
            updateFriendsStatus();
            DepartmetnTreeNode node = _list == null ? null : _list.Find(n => n.id == id);
            // The balloon shows only when someone comes online on their own. Replies to our
            // verification (answer true) and offline changes do not show it.
            if (node != null && !answer && status == 0)
            {
                tuopan.ShowBalloonTip(3000, MAIN_TITLE, node.name + " 上线了", ToolTipIcon.Info);
            }
        }

        /// <summary>
        /// 按在线状态刷新组织树中人员的图标；XMPP 断开时全部显示离线
        /// </summary>
        private void updateFriendsStatus()
        {
            // Every state except Disconnected counts as connected, so online icons stay visible
            // while connecting.
            bool connected = XmppCon != null && XmppCon.XmppConnectionState != XmppConnectionState.Disconnected;
            foreach (TreeNode root in tv_colleague.Nodes)
            {
                updateNodeStatus(root, connected);
            }
        }

        private void updateNodeStatus(TreeNode treeNode, bool connected)
        {
            DepartmetnTreeNode node = treeNode.Tag as DepartmetnTreeNode;
            if (node != null && node.nodeType == ImClient.constants.IMConstants.NODE_USER)
            {
                // Index 6 is used when offline or disconnected. An online person gets 2 when sex
                // is "1" and 3 for any other value.
                int index = 6;
                if (connected && CommonUtil.isOnline(node.id))
                {
                    index = "1".Equals(node.sex) ? 2 : 3;
                }
                treeNode.ImageIndex = treeNode.SelectedImageIndex = index;
            }
            // Recurses into every child, so people under nested departments are updated too.
            foreach (TreeNode child in treeNode.Nodes)
            {
                updateNodeStatus(child, connected);
            }
        }

        /// <summary>
        /// 头像修改后重新载入
        /// </summary>
        private void UploadUserIcon()
        {
            string url = WebToolkit.BASE_URL + WebToolkit.IMAGE_HEAD + "?userId=" + userId + "&sessionId=" + sessionId;
            // In ISVERSION2 mode the main form is hidden, so the avatar is loaded into the cloud
            // window instead of pictureBox1.
            if (ISVERSION2)
            {
                norsarelFileProgram.GetMainController().LoadIconAsync(url);
            }
            else
            {
                pictureBox1.LoadAsync(url);
            }
        }

        private void toolReconnect_Click(object sender, EventArgs e)
        {
            toolReconnect.Enabled = false;
            mythread = new Thread(connect);
            mythread.Start();
        }

        private void renameDisGroupItem_Click(object sender, EventArgs e)
        {
            // The selected item's Tag must be a DisscussionGroup. Otherwise tag is null and tag.id
            // throws.
            DisscussionGroup tag = chatListBox1.SelectSubItem.Tag as DisscussionGroup;
            createDisFirst = new CreateDisFirst(this, 1, tag.id);
            createDisFirst.Show();
        }
    }
}
