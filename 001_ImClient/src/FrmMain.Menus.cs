/*
 * Handles the main window's contact-tree, discussion-group, search, tray and toolbar menu events.
 * Double-clicks on contacts, groups or search results open a chat window, or bring forward one
 * already open with the same title. Discussion-group create, modify, exit, dismiss and rename go
 * to the web API through NetRequestTask, with this form passed as the callback. Some actions also
 * send XMPP stanzas over XmppCon or mucManager. Creating a group takes three calls in order:
 * toolStripButton21_Click, then FirstOk, then SecondCreate, which share discussionName,
 * createDisFirst and createDisSecond. Toolbar buttons mostly forward an ActionConstant to
 * norsarelFileProgram or open the web portal in the browser.
 */
namespace ImClient
{
    using INetCallback = ImClient.net.INetCallback;
    using MobileCloud.com;
    using WebToolkit = ImClient.util.WebToolkit;
    using agsXMPP;
    using agsXMPP.Net;
    using agsXMPP.Net.Certificate;
    using agsXMPP.protocol.client;
    using agsXMPP.protocol.extensions.chatstates;
    using agsXMPP.protocol.extensions.muc;
    using agsXMPP.protocol.iq.roster;
    using agsXMPP.protocol.iq.vcard;
    using agsXMPP.protocol.x.muc;
    using agsXMPP.protocol.x.muc.iq.admin;
    using agsXMPP.protocol.x.muc.iq.owner;
    using agsXMPP.Xml.Dom;
    using BrightIdeasSoftware;
    using CCWin;
    using CCWin.SkinClass;
    using CCWin.SkinControl;
    using CCWin.Win32;
    using ControlExs;
    using ControlExs.ControlExs.Controls.MessageBox;
    using FSLib.App.SimpleUpdater;
    using ImClient.dialog;
    using ImClient.net;
    using ImClient.Properties;
    using ImClient.util;
    using MobileCloud;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Linq;
    using System.Runtime.InteropServices.ComTypes;
    using System.Text;
    using System.Web;
    using System.Windows.Forms;

    public partial class FrmMain : CCSkinMain, INetCallback, CreateDialogCallback, IActionCallback, FrmInformationCallback
    {
        private void tv_colleague_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Only a left double-click opens a chat; other buttons are ignored.
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            TreeNode selectedNode = tv_colleague.SelectedNode;
            DepartmetnTreeNode tag = selectedNode.Tag as DepartmetnTreeNode;
            // Only nodes of type 4 open a one-to-one chat; any other node type does nothing here.
            if (tag.nodeType == 4)
            {
                Jid to;
                string siteUrl = tag.siteUrl;
                if ((siteUrl != null) && (siteUrl.Length > 0))
                {
                    siteUrl = siteUrl.Replace("http://", "");
                    siteUrl = siteUrl.Split(new char[] { ':' })[0];
                    to = new Jid(CommonUtil.GetJid(tag.id, siteUrl));
                }
                else
                {
                    to = new Jid(CommonUtil.GetJidFromUserId(tag.id));
                }
                // chatId and messageMap are keyed by the part of the bare JID before '@', e.g.
                // "u1@host" gives "u1". Opening the chat drops that contact's entries from both.
                string bare = to.Bare;
                this.chatId.Remove(bare.Split(new char[] { '@' })[0]);
                this.messageMap.Remove(bare.Split(new char[] { '@' })[0]);
                // The sex field is parsed as an integer: with the contact online, 0 picks image 3
                // and 1 picks image 2. Otherwise the node keeps its current image. An empty field
                // leaves -1, which matches neither case.
                int imageIndex = -1;
                string sex = tag.sex;
                if (!string.IsNullOrEmpty(sex))
                {
                    imageIndex = Convert.ToInt32(sex);
                }
                if ((imageIndex == 0) && CommonUtil.isOnline(tag.id))
                {
                    selectedNode.ImageIndex = 3;
                    selectedNode.SelectedImageIndex = 3;
                }
                else if ((imageIndex == 1) && CommonUtil.isOnline(tag.id))
                {
                    selectedNode.ImageIndex = 2;
                    selectedNode.SelectedImageIndex = 2;
                }
                // A contact whose IsDelayMessageMap entry prints as "True" gets image 6. This is
                // checked after the sex-based images, so it overrides them.
                if (IsDelayMessageMap.ContainsKey(to.Bare.Split(new char[] { '@' })[0]))
                {
                    if (IsDelayMessageMap[to.Bare.Split(new char[] { '@' })[0]].ToString().Equals("True"))
                    {
                        selectedNode.ImageIndex = 6;
                        selectedNode.SelectedImageIndex = 6;
                    }
                }
                // An open chat window is found by its exact title from getWindowsTitle. The new
                // FrmChat is given that same title, so a second double-click reuses the window
                // instead of opening another.
                string windowsTitle = this.getWindowsTitle(tag.name, bare);
                IntPtr ptr = NativeMethods.FindWindow(null, windowsTitle);
                if (ptr != IntPtr.Zero)
                {
                    // Control.FromHandle maps the native handle back to the WinForms control. The
                    // window is then activated and restored from minimized.
                    Form form = (Form)Control.FromHandle(ptr);
                    form.Activate();
                    form.WindowState = FormWindowState.Normal;
                }
                else
                {
                    new FrmChat(this, to, tag.name, this.XmppCon, "", this.userParam) { Name = "", Text = this.getWindowsTitle(tag.name, bare) }.Show();
                }
                // Once no keys remain in chatId, setIconImg(0) resets the icon state.
                if (this.chatId.Count < 1)
                {
                    this.setIconImg(0);
                }
            }
        }

        /// <summary>
        /// Maps a node type to an image index: 1 gives 1, 2 gives 2, 4 gives 6 whatever sex is, 5
        /// gives 0, and any other type gives 2.
        /// </summary>
        private int getShowIconIndex(int nodeType, string sex)
        {
            switch (nodeType)
            {
                case 1:
                    return 1;

                case 2:
                    return 2;

                case 4:
                    if (!string.IsNullOrEmpty(sex) && sex.Equals("0"))
                    {
                        return 6;
                    }
                    return 6;

                case 5:
                    return 0;
            }
            return 2;
        }

        /// <summary>
        /// First step of creating a discussion group. It clears createDisFirst before the null
        /// check, so a new CreateDisFirst is built on every click.
        /// </summary>
        private void toolStripButton21_Click(object sender, EventArgs e)
        {
            this.createDisFirst = null;
            if (this.createDisFirst == null)
            {
                this.createDisFirst = new CreateDisFirst(this, 0, "");
            }
            this.createDisFirst.Show();
        }

        /// <summary>
        /// Called back by the naming dialog. The name is URL-encoded as UTF-8 once, here, and used
        /// encoded in both the create and rename requests.
        /// </summary>
        public void FirstOk(string name, bool isRename, string discussGroupId)
        {
            name = HttpUtility.UrlEncode(name, Encoding.UTF8);
            // Creating a group: keep the encoded name for SecondCreate, hide step one, and show a
            // fresh member-picker dialog on top.
            if (!isRename)
            {
                this.discussionName = name;
                this.createDisFirst.Hide();
                this.createDisSecond = null;
                if (this.createDisSecond == null)
                {
                    this.createDisSecond = new CreateDisSecond(this.userParam, this);
                }
                this.createDisSecond.TopMost = true;
                this.createDisSecond.Show();
            }
            else
            {
                // Renaming an existing group sends renameDiscussName as request 25 with the group
                // id and the encoded name in the query string.
                string url = WebToolkit.BASE_URL + "/talk/renameDiscussName?userId=" + this.userId + "&sessionId=" + this.sessionId + "&discussGroupId=" + discussGroupId + "&name=" + name;
                NetRequestTask task = new NetRequestTask(25, this);
                task.Execute(url, null);
            }
        }

        /// <summary>
        /// Back button of the member picker. It hides step two and shows step one again, building
        /// it only if it was never created.
        /// </summary>
        public void SecondPre()
        {
            this.createDisSecond.Hide();
            if (this.createDisFirst == null)
            {
                this.createDisFirst = new CreateDisFirst(this, 0, "");
            }
            this.createDisFirst.TopMost = true;
            this.createDisFirst.Show();
        }

        /// <summary>
        /// Final step of creation. The selected ids are joined with commas, e.g. ["a","b","c"]
        /// gives "a,b,c".
        /// </summary>
        public void SecondCreate(List<string> userIds)
        {
            // tempUserIdList holds the same list object as userIds. When sendInviteMsg below
            // removes the own user id, that also changes tempUserIdList.
            this.tempUserIdList = userIds;
            StringBuilder builder = new StringBuilder();
            foreach (string str in userIds)
            {
                if (builder.Length == 0)
                {
                    builder.Append(str);
                }
                else
                {
                    builder.Append(",");
                    builder.Append(str);
                }
            }
            string requestUri = WebToolkit.BASE_URL + WebToolkit.CREATE_DISCUSSION + "?userId=" + this.userId + "&sessionId=" + this.sessionId;
            // The name comes from FirstOk, already URL-encoded. The description, subject and
            // password are sent empty, and the owner is the current user.
            requestUri = requestUri + "&name=" + this.discussionName + "&description=&subject=&password=&ownerId=" + this.userId;
            // The member list goes as the second Execute argument, separate from the query-string
            // URL, under request code 2.
            string parameters = "&userIds=" + builder.ToString();
            NetRequestTask task = new NetRequestTask(2, this);
            task.Execute(requestUri, parameters);
            // Invites go out right after the request is started, without waiting for the server's
            // reply.
            this.sendInviteMsg(userIds);
        }

        /// <summary>
        /// Sends each selected member a chat message with body "[invite]" and subject "invite". The
        /// current user is removed from the list first, so they never invite themselves. A null
        /// list sends nothing.
        /// </summary>
        private void sendInviteMsg(List<string> userIds)
        {
            if (userIds != null)
            {
                if (userIds.Contains(this.userParam.userId))
                {
                    userIds.Remove(this.userParam.userId);
                }
                foreach (string str in userIds)
                {
                    agsXMPP.protocol.client.Message message = new agsXMPP.protocol.client.Message();
                    message.Type = MessageType.chat;
                    message.To = new Jid(CommonUtil.GetJidFromUserId(str));
                    message.Body = "[invite]";
                    message.Subject = "invite";
                    this.XmppCon.Send(message);
                }
            }
        }

        /// <summary>
        /// Updates a group's member list with request code 4. Unlike SecondCreate, the comma-joined
        /// ids go in the query string. Every id in the list is invited again, except the current
        /// user.
        /// </summary>
        public void Modify(string disGroupId, List<string> userIds)
        {
            this.tempUserIdList = userIds;
            StringBuilder builder = new StringBuilder();
            foreach (string str in userIds)
            {
                if (builder.Length == 0)
                {
                    builder.Append(str);
                }
                else
                {
                    builder.Append(",");
                    builder.Append(str);
                }
            }
            string requestUri = WebToolkit.BASE_URL + WebToolkit.MODIFY_DISCUSSION + "?userId=" + this.userId + "&sessionId=" + this.sessionId;
            requestUri = requestUri + "&discussGroupId=" + disGroupId + "&userIds=" + builder.ToString();
            NetRequestTask task = new NetRequestTask(4, this);
            task.Execute(requestUri, null);
            this.sendInviteMsg(userIds);
        }

        /// <summary>
        /// Opening a discussion group clears its unread count and blinking. It also drops its
        /// chatId and messageMap entries, keyed by the room JID's part before '@'. Then it reuses
        /// or opens a FrmGroupChat titled the same way as the one-to-one chats.
        /// </summary>
        private void chatListBox1_DoubleClickSubItem(object sender, ChatListEventArgs e)
        {
            ChatListSubItem selectSubItem = e.SelectSubItem;
            selectSubItem.MsgCount = 0;
            DisscussionGroup tag = selectSubItem.Tag as DisscussionGroup;
            selectSubItem.IsTwinkle = false;
            Jid with = new Jid(CommonUtil.GetRoomJidFromGroupId(tag.id));
            string bare = with.Bare;
            this.chatId.Remove(bare.Split(new char[] { '@' })[0]);
            this.messageMap.Remove(bare.Split(new char[] { '@' })[0]);
            string windowsTitle = this.getWindowsTitle(tag.name, bare);
            IntPtr ptr = NativeMethods.FindWindow(null, windowsTitle);
            if (ptr != IntPtr.Zero)
            {
                Form form = (Form)Control.FromHandle(ptr);
                form.Activate();
                form.WindowState = FormWindowState.Normal;
            }
            else
            {
                new FrmGroupChat(this, with, tag.name, this.XmppCon, "", this.userParam) { Name = "", Text = this.getWindowsTitle(tag.name, bare) }.Show();
            }
            if (this.chatId.Count < 1)
            {
                this.setIconImg(0);
            }
        }

        /// <summary>
        /// Joins the group's MUC room under the current user's display name; memberList is not
        /// read.
        /// </summary>
        private void CreateReservedRoom(string groupId, List<string> memberList)
        {
            Jid roomJID = new Jid(CommonUtil.GetRoomJidFromGroupId(groupId));
            this.mucManager.JoinRoom(roomJID, this.userParam.name);
        }

        public void IqCB(object sender, IQ iq, object data)
        {
        }

        /// <summary>
        /// When the group menu becomes visible, items are enabled by ownership. The owner may
        /// modify, dismiss and rename but not exit; any other member may only exit.
        /// </summary>
        private void disGroupMenu_VisibleChanged(object sender, EventArgs e)
        {
            SkinContextMenuStrip strip = sender as SkinContextMenuStrip;
            if (strip.Visible)
            {
                ChatListSubItem selectSubItem = this.chatListBox1.SelectSubItem;
                DisscussionGroup tag = selectSubItem.Tag as DisscussionGroup;
                string ownerId = tag.ownerId;
                if (ownerId.Equals(this.userId))
                {
                    this.exitDisGroupItem.Enabled = false;
                    this.modifyDisGroupItem.Enabled = true;
                    this.dismissDisGroupItem.Enabled = true;
                    this.renameDisGroupItem.Enabled = true;
                }
                else
                {
                    this.exitDisGroupItem.Enabled = true;
                    this.modifyDisGroupItem.Enabled = false;
                    this.dismissDisGroupItem.Enabled = false;
                    this.renameDisGroupItem.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Same window lookup as the double-click handler, but it leaves the unread count, blinking
        /// and chatId entries untouched.
        /// </summary>
        private void sendMsgItem_Click(object sender, EventArgs e)
        {
            ChatListSubItem selectSubItem = this.chatListBox1.SelectSubItem;
            DisscussionGroup tag = selectSubItem.Tag as DisscussionGroup;
            Jid with = new Jid(CommonUtil.GetRoomJidFromGroupId(tag.id));
            string bare = with.Bare;
            string windowsTitle = this.getWindowsTitle(tag.name, bare);
            IntPtr ptr = NativeMethods.FindWindow(null, windowsTitle);
            if (ptr != IntPtr.Zero)
            {
                Form form = (Form)Control.FromHandle(ptr);
                form.Activate();
                form.WindowState = FormWindowState.Normal;
            }
            else
            {
                new FrmGroupChat(this, with, tag.name, this.XmppCon, "", this.userParam) { Name = "", Text = this.getWindowsTitle(tag.name, bare) }.Show();
            }
        }

        private void viewMsgItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Opens the member picker in edit mode with the selected group.
        /// </summary>
        private void modifyDisGroupItem_Click(object sender, EventArgs e)
        {
            ChatListSubItem selectSubItem = this.chatListBox1.SelectSubItem;
            DisscussionGroup tag = selectSubItem.Tag as DisscussionGroup;
            CreateDisSecond second = new CreateDisSecond(this.userParam, this, tag);
            second.Show();
        }

        /// <summary>
        /// After confirmation, three things happen: the server is told the user left (request 5),
        /// the MUC room is left, and any open chat window for the group is closed.
        /// </summary>
        private void exitDisGroupItem_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(this, "您确定要退出群组吗?", "提示信息", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK)
            {
                ChatListSubItem selectSubItem = this.chatListBox1.SelectSubItem;
                DisscussionGroup tag = selectSubItem.Tag as DisscussionGroup;
                string url = WebToolkit.BASE_URL + WebToolkit.EXIT_DISGROUP + "?userId=" + this.userId + "&sessionId=" + this.sessionId;
                url = url + "&discussGroupId=" + tag.id;
                NetRequestTask task = new NetRequestTask(5, this);
                task.Execute(url, null);
                Jid jabberID = new Jid(CommonUtil.GetRoomJidFromGroupId(tag.id));
                this.mucManager.LeaveRoom(jabberID, this.userParam.name);
                string windowsTitle = this.getWindowsTitle(tag.name, jabberID.Bare);
                IntPtr ptr = NativeMethods.FindWindow(null, windowsTitle);
                if (ptr != IntPtr.Zero)
                {
                    Form form = (Form)Control.FromHandle(ptr);
                    form.Close();
                }
            }
        }

        /// <summary>
        /// After confirmation, request 6 dismisses the group on the server. The room is then
        /// destroyed over XMPP.
        /// </summary>
        private void dismissDisGroupItem_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(this, "您确定要解散群组吗?", "提示信息", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK)
            {
                ChatListSubItem selectSubItem = this.chatListBox1.SelectSubItem;
                DisscussionGroup tag = selectSubItem.Tag as DisscussionGroup;
                string url = WebToolkit.BASE_URL + WebToolkit.DISMISS_DISGROUP + "?userId=" + this.userId + "&sessionId=" + this.sessionId;
                url = url + "&discussGroupId=" + tag.id;
                NetRequestTask task = new NetRequestTask(6, this);
                task.Execute(url, null);
                // The MUC owner IQ goes from the current user's JID to the room's JID, as type
                // set. Its query holds a destroy element with an empty reason. The fixed id
                // "begone" labels this request.
                OwnerIq iq = new OwnerIq();
                Jid jid = new Jid(CommonUtil.GetJidFromUserId(this.userParam.userId));
                iq.From = jid;
                iq.To = new Jid(CommonUtil.GetRoomJidFromGroupId(tag.id));
                iq.Id = "begone";
                iq.Type = IqType.set;
                Destroy destroy = new Destroy();
                destroy.Reason = "";
                iq.Query.AddChild(destroy);
                this.XmppCon.Send(iq);
            }
        }

        /// <summary>
        /// Each timer tick polls the server for the notice count.
        /// </summary>
        private void notice_Tick(object sender, EventArgs e)
        {
            this.GetNoticeCount();
        }

        /// <summary>
        /// Request code 10; the reply comes back to this form as the callback.
        /// </summary>
        public void GetNoticeCount()
        {
            string url = WebToolkit.BASE_URL + WebToolkit.NOTICE_COUNT + "?userId=" + this.userId + "&sessionId=" + this.sessionId;
            NetRequestTask task = new NetRequestTask(10, this);
            task.Execute(url, null);
        }

        /// <summary>
        /// Request code 22, checking online status on the web side.
        /// </summary>
        public void GetWebOnlineStatus()
        {
            string url = WebToolkit.BASE_URL + WebToolkit.ONLINE_CHECK + "?userId=" + this.userId + "&sessionId=" + this.sessionId;
            NetRequestTask task = new NetRequestTask(22, this);
            task.Execute(url, null);
        }

        /// <summary>
        /// Live search. The selected tab picks the mode: tab 0 searches files, any other tab
        /// searches contacts and groups. Empty text restores the normal tabbed view.
        /// </summary>
        private void skinAlphaWaterTextBox1_TextChanged(object sender, EventArgs e)
        {
            string text = this.skinAlphaWaterTextBox1.Text.ToString();
            if (text.Length > 0)
            {
                if (this.skinTabControl.SelectedIndex == 0)
                {
                    this.skinTabControl.Visible = false;
                    this.fileFastObjectListView.Visible = true;
                    // The filter both hides rows that don't match and feeds the highlight
                    // renderer, so matches are drawn marked.
                    TextMatchFilter filter = new TextMatchFilter(this.fileFastObjectListView, text);
                    this.fileFastObjectListView.ModelFilter = filter;
                    // The highlight renderer and its brush are built once and reused. Later
                    // searches only swap in the new filter.
                    if (this.renderer == null)
                    {
                        this.renderer = new HighlightTextRenderer();
                        Color color = Color.FromArgb(0xf5, 0x81, 0x87);
                        Brush brush = new SolidBrush(color);
                        this.renderer.FillBrush = brush;
                        this.renderer.FramePen = new Pen(brush);
                    }
                    this.renderer.Filter = filter;
                    this.fileFastObjectListView.DefaultRenderer = this.renderer;
                    this.skinButton1.Image = Resources.clear;
                    this.InitFileList();
                    // The found list is rebuilt and shown only when the file list has entries.
                    // Otherwise the view keeps whatever objects it already had.
                    if ((this._fileList != null) && (this._fileList.Count > 0))
                    {
                        this.InitFoundList(text);
                        this.fileFastObjectListView.SetObjects(this.foundFileList);
                    }
                    // With no rows, a "search empty" background image shows instead of a blank
                    // list.
                    if (this.fileFastObjectListView.Items.Count > 0)
                    {
                        this.fileFastObjectListView.BackgroundImage = null;
                    }
                    else
                    {
                        this.fileFastObjectListView.BackgroundImage = Resources.searchEmpty;
                    }
                }
                else
                {
                    // Contact and group search rebuilds listView1 from scratch: first matching
                    // people from _list, then every entry of searchList.
                    this.GetGroupList(text);
                    this.skinTabControl.Visible = false;
                    this.listView1.Visible = true;
                    this.listView1.Clear();
                    this.skinButton1.Image = Resources.clear;
                    if (this._list != null)
                    {
                        foreach (DepartmetnTreeNode tag in this._list)
                        {
                            // A contact matches by a case-sensitive substring of its name, and
                            // only nodes of type 4 are listed.
                            if (tag.name.Contains(text) && (tag.nodeType == 4))
                            {
                                ListViewItem item = new ListViewItem();
                                item.Tag = tag;
                                // Online contacts, and the user themself, get images by sex: "1"
                                // gives 2, any other number gives 3, and an empty value gives 0.
                                // Offline contacts get image 6.
                                if (CommonUtil.isOnline(tag.id) || (tag.id == this.userParam.userId))
                                {
                                    string sex = tag.sex;
                                    if ((sex != null) && (sex.Length > 0))
                                    {
                                        int num = Convert.ToInt32(sex);
                                        if (num == 1)
                                        {
                                            item.ImageIndex = 2;
                                            item.StateImageIndex = 2;
                                        }
                                        else
                                        {
                                            item.ImageIndex = 3;
                                            item.StateImageIndex = 3;
                                        }
                                    }
                                    else
                                    {
                                        item.ImageIndex = 0;
                                    }
                                }
                                else
                                {
                                    item.ImageIndex = 6;
                                }
                                // The leading spaces push the name right, past the row's image.
                                item.Text = "         " + tag.name;
                                item.SubItems.Add("         " + tag.name);
                                this.listView1.Items.Add(item);
                            }
                        }
                    }
                    if (this.searchList != null)
                    {
                        foreach (SearchGroup group in this.searchList)
                        {
                            ListViewItem item2 = new ListViewItem();
                            item2.Tag = group;
                            // Group results always use image 0, with no online check.
                            item2.ImageIndex = 0;
                            item2.Text = "         " + group.groupName;
                            item2.SubItems.Add("         " + group.groupName);
                            this.listView1.Items.Add(item2);
                        }
                    }
                    if (this.listView1.Items.Count > 0)
                    {
                        this.listView1.BackgroundImage = null;
                    }
                    else
                    {
                        this.listView1.BackgroundImage = Resources.searchEmpty;
                    }
                }
            }
            else
            {
                // Clearing the search restores the tab control and hides both result views and
                // their empty-state images. It also empties the found file and folder lists for
                // the next search.
                this.skinTabControl.Visible = true;
                this.listView1.Visible = false;
                this.skinButton1.Image = Resources.search;
                this.listView1.BackgroundImage = null;
                this.fileFastObjectListView.Visible = false;
                this.fileFastObjectListView.BackgroundImage = null;
                if (this.foundFileList != null)
                {
                    this.foundFileList.Clear();
                }
                if (this.foundFolderList != null)
                {
                    this.foundFolderList.Clear();
                }
            }
        }

        /// <summary>
        /// A result row is tagged either with a contact node or with a SearchGroup, so exactly one
        /// of the two casts below succeeds.
        /// </summary>
        private void listView1_DoubleClick(object sender, EventArgs e)
        {
            if (this.chatId.Count < 1)
            {
                this.setIconImg(0);
            }
            if (this.listView1.SelectedItems.Count > 0)
            {
                ListViewItem item = this.listView1.SelectedItems[0];
                SearchGroup tag = item.Tag as SearchGroup;
                DepartmetnTreeNode node2 = item.Tag as DepartmetnTreeNode;
                if (node2 != null)
                {
                    if (node2.nodeType == 4)
                    {
                        Jid jid2;
                        // Here the site-specific JID is chosen when siteId is set, and the host is
                        // cut from siteUrl. The tree handler instead tests siteUrl itself.
                        if (node2.siteId != null)
                        {
                            string str = node2.siteUrl;
                            str = str.Replace("http://", "");
                            str = str.Split(new char[] { ':' })[0];
                            jid2 = new Jid(CommonUtil.GetJid(node2.id, str));
                        }
                        else
                        {
                            jid2 = new Jid(CommonUtil.GetJidFromUserId(node2.id));
                        }
                        string bare = jid2.Bare;
                        string windowsTitle = this.getWindowsTitle(node2.name, bare);
                        IntPtr ptr = NativeMethods.FindWindow(null, windowsTitle);
                        if (ptr != IntPtr.Zero)
                        {
                            Form form = (Form)Control.FromHandle(ptr);
                            // Unlike the tree handler, this only activates the found window; it
                            // doesn't restore a minimized one.
                            form.Activate();
                        }
                        else
                        {
                            new FrmChat(this, jid2, node2.name, this.XmppCon, "", this.userParam) { Name = "", Text = this.getWindowsTitle(node2.name, bare) }.Show();
                        }
                    }
                }
                else if (tag != null)
                {
                    // A group with status 0 is opened as a group chat like the discussion list
                    // does. Any other status fetches the group's info for the current user
                    // instead.
                    if (tag.status == 0)
                    {
                        Jid jid3 = new Jid(CommonUtil.GetRoomJidFromGroupId(tag.groupId));
                        string key = jid3.Bare;
                        this.chatId.Remove(key.Split(new char[] { '@' })[0]);
                        this.messageMap.Remove(key.Split(new char[] { '@' })[0]);
                        string windowsTitle = this.getWindowsTitle(tag.groupName, key);
                        IntPtr ptr2 = NativeMethods.FindWindow(null, windowsTitle);
                        if (ptr2 != IntPtr.Zero)
                        {
                            Form form2 = (Form)Control.FromHandle(ptr2);
                            form2.Activate();
                            form2.WindowState = FormWindowState.Normal;
                        }
                        else
                        {
                            new FrmGroupChat(this, jid3, tag.groupName, this.XmppCon, "", this.userParam) { Name = "", Text = this.getWindowsTitle(tag.groupName, key) }.Show();
                        }
                        if (this.chatId.Count < 1)
                        {
                            this.setIconImg(0);
                        }
                    }
                    else
                    {
                        this.GetGroupInfoList(tag.groupId, this.userParam.userId);
                    }
                }
            }
        }

        /// <summary>
        /// Clearing the box fires TextChanged with empty text, which restores the normal view.
        /// </summary>
        private void skinButton1_Click(object sender, EventArgs e)
        {
            string text = this.skinAlphaWaterTextBox1.Text.ToString();
            if (text.Length > 0)
            {
                this.skinAlphaWaterTextBox1.Clear();
            }
        }

        /// <summary>
        /// Moves the form back into view from the edge it is docked to, 2 px from that edge, then
        /// activates the cloud window. For Right, Left = SW - Width - 2, e.g. SW 1920 and Width 300
        /// give 1618. Any other anchor leaves the position as is.
        /// </summary>
        private void toolQQShow_Click(object sender, EventArgs e)
        {
            switch (this.Aanhor)
            {
                case AnchorStyles.Left:
                    base.Left = 2;
                    break;

                case AnchorStyles.Top:
                    base.Top = 2;
                    break;

                case AnchorStyles.Right:
                    base.Top = 2;
                    base.Left = this.SW - base.Width - 2;
                    break;
            }
            this.ActivateCloudForm();
        }

        private void toolExit_Click(object sender, EventArgs e)
        {
            // ExitProgram decides whether to quit. Only on true is the offline status (2) sent
            // before the process ends. On false the app keeps running, and any exception ends the
            // process at once.
            try
            {
                if (this.norsarelFileProgram.GetMainController().ExitProgram())
                {
                    this.OnlineStautsNotify(2);
                    Environment.Exit(0);
                }
            }
            catch (Exception)
            {
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// Tray-icon double-click; same repositioning and activation as toolQQShow_Click.
        /// </summary>
        private void tuopan_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            switch (this.Aanhor)
            {
                case AnchorStyles.Left:
                    base.Left = 2;
                    break;

                case AnchorStyles.Top:
                    base.Top = 2;
                    break;

                case AnchorStyles.Right:
                    base.Top = 2;
                    base.Left = this.SW - base.Width - 2;
                    break;
            }
            this.ActivateCloudForm();
        }

        /// <summary>
        /// Does nothing until norsarelFileProgram is set.
        /// </summary>
        public void ShowCloudForm()
        {
            if (this.norsarelFileProgram != null)
            {
                this.norsarelFileProgram.ShowCloudMainForm();
            }
        }

        /// <summary>
        /// The main form is shown and then hidden at once, so it ends hidden while the cloud main
        /// window is activated.
        /// </summary>
        public void ActivateCloudForm()
        {
            if (this.norsarelFileProgram != null)
            {
                base.Show();
                base.Hide();
                this.norsarelFileProgram.ActivateCloudMainForm();
            }
        }

        /// <summary>
        /// After opening the cloud-file view, its sort resets to file name with order 1.
        /// </summary>
        private void toolCloudFile_Click(object sender, EventArgs e)
        {
            this.norsarelFileProgram.DoAction(ActionConstant.BTN_MY_CLOUD_FILE, new object[0]);
            MobileCloud.Program.UI.MainForm.MainMenubar.SetsortType("action_sort_filename");
            MobileCloud.Program.UI.MainForm.MainMenubar.SetsortOrder(1);
        }

        private void toolShareCenter_Click(object sender, EventArgs e)
        {
            this.norsarelFileProgram.DoAction(ActionConstant.BTN_SHARE_CENTER, new object[0]);
            MobileCloud.Program.UI.MainForm.MainMenubar.SetsortType("action_sort_filename");
            MobileCloud.Program.UI.MainForm.MainMenubar.SetsortOrder(1);
        }

        private void toolSafeFile_Click(object sender, EventArgs e)
        {
            this.norsarelFileProgram.DoAction(ActionConstant.BTN_SAFE_BOX, new object[0]);
            MobileCloud.Program.UI.MainForm.MainMenubar.SetsortType("action_sort_filename");
            MobileCloud.Program.UI.MainForm.MainMenubar.SetsortOrder(1);
        }

        /// <summary>
        /// Drops the file context menu just below the clicked button, at its bottom-left corner in
        /// the strip's coordinates.
        /// </summary>
        private void toolTransfer_Click(object sender, EventArgs e)
        {
            base.OnClick(e);
            ToolStripButton button = sender as ToolStripButton;
            Point point = new Point(button.Bounds.Left, button.Bounds.Bottom);
            this.FileContextMenuStrip.Show(this.skinToolStrip2, point);
        }

        private void toolFileLink_Click(object sender, EventArgs e)
        {
            this.norsarelFileProgram.DoAction(ActionConstant.BTN_FILE_LINK, new object[0]);
        }

        private void tool_ftp_Click(object sender, EventArgs e)
        {
            // Opens the transfer view with the argument set {"", -1, -1, ""}; the receive-file
            // action below uses the same values.
            this.norsarelFileProgram.DoAction(ActionConstant.BTN_TRANSFER_FFT, new object[] { "", -1, -1, "" });
        }

        private void tool_receiveFile_Click(object sender, EventArgs e)
        {
            this.norsarelFileProgram.DoAction(ActionConstant.BIN_FILE_MYRECYEVE, new object[] { "", -1, -1, "" });
        }

        private void tool_FileManager_Click(object sender, EventArgs e)
        {
            // The transfer manager view is shown only when it isn't already showing.
            if (this.norsarelFileProgram.GetMainController().FileTransferManage.IsShow() == false)
            {
                this.norsarelFileProgram.GetMainController().FileTransferManage.ShowView();
            }
        }

        private void toolGroupManage_Click(object sender, EventArgs e)
        {
            this.norsarelFileProgram.DoAction(ActionConstant.BTN_GROUP_MANAGE, new object[0]);
        }

        private void toolNotice_Click(object sender, EventArgs e)
        {
            this.norsarelFileProgram.DoAction(ActionConstant.BTN_HOME, new object[0]);
        }

        private void toolMyBackup_Click(object sender, EventArgs e)
        {
            this.norsarelFileProgram.DoAction(ActionConstant.BTN_MY_BACKUP, new object[0]);
        }

        private void toolRecycleBin_Click(object sender, EventArgs e)
        {
            this.norsarelFileProgram.DoAction(ActionConstant.BTN_RECYCLE_BIN, new object[0]);
        }

        /// <summary>
        /// Opens the web portal's collaboration module in the default browser. It builds
        /// "field,userName,password,cooperation", URL-encodes it as UTF-8, and places it after '#'
        /// in the login page URL.
        /// </summary>
        private void toolCooperation_Click(object sender, EventArgs e)
        {
            try
            {
                string field = this.userParam.field;
                string text = field + "," + this.userParam.userName + "," + this.userParam.password + ",cooperation";
                text = HttpUtility.UrlEncode(text, Encoding.UTF8);
                string fullName = "";
                // With DOMAIN_FLAG set, the host is built from the user's field between Pre_adress
                // and DOMAIN_FRE. Otherwise it is BASE_URL.
                if (DOMAIN_FLAG)
                {
                    fullName = Pre_adress + field + DOMAIN_FRE + "/login.html#" + text;
                }
                else
                {
                    fullName = WebToolkit.BASE_URL + "/login.html#" + text;
                }
                Process.Start(fullName);
            }
            catch (Exception)
            {
                MyMessageBox.Show(this, "浏览器行为异常，请提升权限运行程序", "权限提示", MyMessageBoxIcon.Success, MyMessageBoxButtons.OK, null, -1, new object[0]);
            }
        }

        private void toolEnterpriseFile_Click(object sender, EventArgs e)
        {
            this.norsarelFileProgram.DoAction(ActionConstant.BTN_ENTERPRISEFLIE, new object[0]);
        }

        /// <summary>
        /// Same as toolCooperation_Click but with the module tag "projectManage".
        /// </summary>
        private void toolStripManager_Click(object sender, EventArgs e)
        {
            try
            {
                string field = this.userParam.field;
                string text = field + "," + this.userParam.userName + "," + this.userParam.password + ",projectManage";
                text = HttpUtility.UrlEncode(text, Encoding.UTF8);
                string fullName = "";
                if (DOMAIN_FLAG)
                {
                    fullName = Pre_adress + field + DOMAIN_FRE + "/login.html#" + text;
                }
                else
                {
                    fullName = WebToolkit.BASE_URL + "/login.html#" + text;
                }
                Process.Start(fullName);
            }
            catch (Exception)
            {
                MyMessageBox.Show(this, "浏览器行为异常，请提升权限运行程序", "权限提示", MyMessageBoxIcon.Success, MyMessageBoxButtons.OK, null, -1, new object[0]);
            }
        }

        /// <summary>
        /// Hovering the toolbar moves focus to the tab control.
        /// </summary>
        private void skinToolStrip2_MouseEnter(object sender, EventArgs e)
        {
            this.skinTabControl.Focus();
        }

        /// <summary>
        /// Tab 1 reloads the discussion list every time it is selected; tab 0 loads nothing.
        /// </summary>
        private void skinTabControlIM_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (this.skinTabControlIM.SelectedIndex)
            {
                case 0:
                    break;

                case 1:
                    this.GetDiscussList();
                    break;
            }
        }

        /// <summary>
        /// Drops the system settings menu under the custom title-bar button.
        /// </summary>
        private void FrmMain_SysBottomClick(object sender)
        {
            Rectangle sysBottomRect = base.ControlBoxManager.SysBottomRect;
            Point position = new Point(sysBottomRect.Left, base.ControlBoxManager.SysBottomRect.Bottom);
            this.systemSetting.Show(this, position);
        }

        /// <summary>
        /// Opens the portal's login page with "field,userName,password" and no module tag, built
        /// like the other portal buttons.
        /// </summary>
        private void toolOpenWeb_Click(object sender, EventArgs e)
        {
            try
            {
                string field = this.userParam.field;
                string text = field + "," + this.userParam.userName + "," + this.userParam.password;
                text = HttpUtility.UrlEncode(text, Encoding.UTF8);
                string fullName = "";
                if (DOMAIN_FLAG)
                {
                    fullName = Pre_adress + field + DOMAIN_FRE + "/login.html#" + text;
                }
                else
                {
                    fullName = WebToolkit.BASE_URL + "/login.html#" + text;
                }
                Process.Start(fullName);
            }
            catch (Exception)
            {
                MyMessageBox.Show(this, "浏览器行为异常，请提升权限运行程序", "权限提示", MyMessageBoxIcon.Success, MyMessageBoxButtons.OK, null, -1, new object[0]);
            }
        }

        private void toolSetting_Click(object sender, EventArgs e)
        {
            this.norsarelFileProgram.DoAction(ActionConstant.ACTION_SETTING_DIALOG, new object[0]);
        }

        /// <summary>
        /// Handlers are removed before they are added, so repeated clicks keep one subscription
        /// each instead of piling up duplicates. Then an update check starts against
        /// Program.updateUrl.
        /// </summary>
        private void toolCheckUpdate_Click(object sender, EventArgs e)
        {
            Updater instance = Updater.Instance;
            instance.NoUpdatesFound -= new EventHandler(FrmMain.updater_NoUpdatesFound);
            instance.Error -= new EventHandler(FrmMain.updater_Error);
            instance.NoUpdatesFound += new EventHandler(FrmMain.updater_NoUpdatesFound);
            instance.Error += new EventHandler(FrmMain.updater_Error);
            Updater.CheckUpdateSimple(Program.updateUrl);
        }

        /// <summary>
        /// Static, so the -= in toolCheckUpdate_Click matches the same delegate on every click.
        /// </summary>
        private static void updater_NoUpdatesFound(object sender, EventArgs e)
        {
            CommonUtil.ShowMessageBox("当前已是最新版本", MyMessageBoxIcon.Success);
        }
    }
}
