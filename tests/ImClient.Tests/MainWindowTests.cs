/*
 * Drives real client windows against the web service at Base. OnOwnThread gives each test body an
 * STA thread whose synchronization context receives posted replies, and Pump runs that thread's
 * message loop until a condition holds or time runs out. ShowDialogTaking scripts modal dialogs
 * from a timer. Tests create their data over HTTP with Web and Login, adding a short Guid suffix
 * to names so repeated runs do not collide, and inspect private fields and handlers by reflection.
 * Discussion groups created by a test are dismissed at its end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Web;
using System.Windows.Forms;
using agsXMPP;
using agsXMPP.protocol.client;
using CCWin.SkinControl;
using ImClient.Chat;
using ImClient.dialog;
using ImClient.util;
using Newtonsoft.Json.Linq;
using Xunit;
using Message = agsXMPP.protocol.client.Message;

// Mono's Windows Forms takes windows of one thread at a time: the windows of these tests do not run side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ImClient.Tests
{
    /// <summary>
    /// 001 as the IM program: main window, incoming messages, chats without the chat page, local search,
    /// login dialogs and the application to join a group. The web stand-in must run on 127.0.0.1:$WEB_PORT.
    /// FrmMain takes the process-wide "ImClient" mutex and exits when it is held, so each FrmMain is built
    /// on a thread of its own (OnOwnThread) that ends, and the mutex is let go before the next is built.
    /// </summary>
    public class MainWindowTests
    {
        /// <summary>
        /// Serialises OnOwnThread, which ImClientTests also calls, so only one window thread runs
        /// at a time.
        /// </summary>
        private static readonly object oneAtATime = new object();
        private static readonly string Base = "http://127.0.0.1:" + (Environment.GetEnvironmentVariable("WEB_PORT") ?? "18080") + "/cloudservice";

        /// <summary>
        /// The body's exception is caught on the window thread and rethrown after Join; thrown on
        /// that thread alone it would not fail the test.
        /// </summary>
        internal static void OnOwnThread(Action body)
        {
            lock (oneAtATime)
            {
                Exception error = null;
                Thread t = new Thread(() =>
                {
                    // Mono's WindowsFormsSynchronizationContext posts (replies of NetRequestTask) through one static
                    // control, made on the first thread that made a window: point it at this thread.
                    Control poster = new Control();
                    // Creating the handle here ties the control to this thread, so posts through
                    // it run here.
                    poster.CreateControl();
                    // A context is constructed before the static field is overwritten, so any
                    // setup of that field done on construction happens first and cannot replace
                    // the control set next.
                    new WindowsFormsSynchronizationContext();
                    typeof(WindowsFormsSynchronizationContext).GetField("invoke_control", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, poster);
                    // Replies posted by NetRequestTask now reach this thread's message loop, where
                    // Pump runs them.
                    SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                    MobileCloud.Program.IS_SOUND = false;
                    try { body(); } catch (Exception e) { error = e; }
                });
                // Windows Forms windows and dialogs need a single-threaded apartment.
                t.SetApartmentState(ApartmentState.STA);
                t.Start();
                t.Join();
                ((Mutex)typeof(FrmMain).GetField("instanceMutex", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null))?.Dispose();
                // The original exception stays as InnerException.
                if (error != null) throw new Exception("on the window thread", error);
            }
        }

        /// <summary>
        /// Returns false on timeout, 20 s by default, so Assert.True fails; Pump(() =&gt; false,
        /// 1000) simply runs the loop for one second.
        /// </summary>
        private static bool Pump(Func<bool> done, int ms = 20000)
        {
            Stopwatch w = Stopwatch.StartNew();
            bool held;                                  // the answer seen, not a second look that may differ
            // DoEvents runs posted replies and timer ticks on this thread between 20 ms sleeps.
            while (!(held = done()) && w.ElapsedMilliseconds < ms) { Application.DoEvents(); Thread.Sleep(20); }
            return held;
        }

        /// <summary>
        /// Shows the dialog modal and, on a timer inside its loop, closes each message box that opens over it or
        /// else takes the next step (after the tick, so that the timer goes on in the box's loop); returns how the dialog ended.
        /// </summary>
        private static DialogResult ShowDialogTaking(Form dialog, params Action[] steps)
        {
            // Each tick either closes one other modal box or starts one step, so steps run at
            // least 300 ms apart and never while a box is open.
            int next = 0;
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 300 };
            timer.Tick += (s, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f != dialog);
                if (box != null) box.Close();
                else if (next < steps.Length) dialog.BeginInvoke(steps[next++]);
            };
            timer.Start();
            // ShowDialog's own loop runs the ticks; the timer is stopped however the dialog ends.
            try { return dialog.ShowDialog(); } finally { timer.Stop(); }
        }

        private static object Field(object o, string name)
        {
            return o.GetType().GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        private static object Call(object o, string name, params object[] args)
        {
            // Exceptions thrown by the invoked handler arrive wrapped in
            // TargetInvocationException.
            return o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
        }

        private static JObject Web(string path)
        {
            // UTF-8 is set because the replies contain Chinese names; an HTTP error surfaces as a
            // WebException.
            using (WebClient c = new WebClient { Encoding = Encoding.UTF8 }) return JObject.Parse(c.DownloadString(Base + path));
        }

        /// <summary>The account as FrmLogin fills it from the login reply.</summary>
        private static User_Param Login(string loginName)
        {
            // The client's own requests then go to the same server as the test's.
            WebToolkit.BASE_URL = Base;
            JToken u = Web("/userManage/login?userName=" + loginName + "&password=123456")["data"]["userInfo"];
            // userName keeps the login name, while name takes the display name the reply calls
            // userName.
            return new User_Param { userId = (string)u["userId"], sessionId = (string)u["sessionId"], userName = loginName, name = (string)u["userName"], pwd = (string)u["userjc"], password = "123456", field = "", userSiteId = "" };
        }

        [Fact]
        public void MainWindowLoadsColleaguesOnItsThreadOnScreenWithTheNoticeTimer()
        {
            OnOwnThread(() =>
            {
                FrmMain main = new FrmMain(Login("zhangsan"), false);
                main.Show();
                // Waits until the colleague tree has a first node that has children, that is,
                // until the asynchronous load has been applied.
                Assert.True(Pump(() => main.tv_colleague.Nodes.Count > 0 && main.tv_colleague.Nodes[0].Nodes.Count > 0));
                // False means the nodes belong to the window thread, so the reply was applied
                // there and not on a worker.
                Assert.False(main.tv_colleague.InvokeRequired);
                // Right between Width and the work area's right edge means Left is at least 0 and
                // the window ends on screen, e.g. Width 300 and Right 1920.
                Assert.InRange(main.Right, main.Width, Screen.PrimaryScreen.WorkingArea.Right);
                Assert.True(((System.Windows.Forms.Timer)Field(main, "notice")).Enabled);
                main.Hide();
            });
        }

        [Fact]
        public void IncomingChatAndGroupMessagesAreKeptForTheMainWindow()
        {
            OnOwnThread(() =>
            {
                // The parameterless form has no login; the connection and account are injected so
                // the message handler can build its JIDs and names.
                FrmMain main = new FrmMain();
                typeof(FrmMain).GetField("XmppCon", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(main, new XmppClientConnection { Server = "localhost" });
                typeof(FrmMain).GetField("userParam", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(main, new User_Param { userId = "1001", name = "张三" });
                // A group entry for g1 gives the group message a list item to flash.
                ChatListItem groups = new ChatListItem();
                ChatListSubItem g1 = new ChatListSubItem { Tag = new DisscussionGroup { id = "g1", name = "研发讨论组" } };
                groups.SubItems.Add(g1);
                ((ChatListBox)Field(main, "chatListBox1")).Items.Add(groups);
                // Messages travel URL-encoded in UTF-8 as a "[rtf:]" prefix followed by JSON.
                string body = HttpUtility.UrlEncode("[rtf:]{\"Type\":0,\"MsgBody\":\"你好\"}", Encoding.UTF8);

                // The sender's name comes in Subject; it is shown later as the unread line's
                // prefix.
                Call(main, "XmppCon_OnMessage", null, new Message(new Jid("1001@localhost"), MessageType.chat, body) { From = new Jid("1002@localhost/NorsarelPC"), Subject = "李四" });
                // A group message comes from the room JID, with the speaker as resource and the
                // group name in an extra attribute.
                Message group = new Message(new Jid("1001@localhost"), MessageType.groupchat, body) { From = new Jid("g1@conference.localhost/李四") };
                group.SetAttribute("groupName", "研发讨论组");
                Call(main, "XmppCon_OnMessage", null, group);

                Hashtable messageMap = (Hashtable)Field(main, "messageMap");
                // Chats are keyed by the sender's bare user id, without server or resource, and
                // groups by the room name.
                Assert.Equal("你好", ((MessageHistory)messageMap["1002"]).message);
                Assert.Equal("你好", ((MessageHistory)messageMap["g1"]).message);
                Assert.True(((HashSet<string>)Field(main, "chatId")).SetEquals(new[] { "1002", "g1" }));
                Assert.True(g1.IsTwinkle);

                // The tray icon's hover handler opens the unread list.
                Call(main, "tuopan_MouseMove", null, null);
                Call(main, "tuopan_MouseMove", null, null);         // a second hover while the list is shown opens no second one
                FrmInformation unread = Application.OpenForms.OfType<FrmInformation>().Single();
                Assert.Contains(unread.Controls.OfType<Label>(), l => l.Text == "李四：你好");
                unread.Close();
                main.Dispose();
            });
        }

        [Fact]
        public void FileTransferMenuOpensItsViewsInTheCloudWindow()
        {
            OnOwnThread(() =>
            {
                // User 1002 makes a folder and a fast transfer of it with 1001 as receiver, so
                // 1001's received-files view has an entry.
                string lisi = "&userId=1002&sessionId=" + Login("lisi").sessionId, name = "快传菜单" + Guid.NewGuid().ToString("N").Substring(0, 6);
                string folder = (string)Web("/personalcontrol/create?fileName=" + HttpUtility.UrlEncode(name) + "&ownerId=1002&ownerType=0&type=0&parentId=&path=" + lisi)["data"]["id"];
                string fft = (string)Web("/FFTShare/createFFTForFileIds?fileIds=" + folder + lisi)["data"]["id"];
                Web("/FFTShare/addFFTUserGroup?outerLinkId=" + fft + "&userIds=1001" + lisi);
                FrmMain main = new FrmMain(Login("zhangsan"), false);
                main.Show();
                // Clicks a tool item and returns the workspace the cloud controller switched to.
                Func<string, MobileCloud.WorkSpaceEnum> open = item => { ((ToolStripItem)Field(main, item)).PerformClick(); return MobileCloud.Program.MainController.CurrentWorkspace; };

                Assert.Equal(MobileCloud.WorkSpaceEnum.MYRECEIVE_FILE, open("tool_receiveFile"));    // first: a later view's list may come after the next click
                Assert.True(Pump(() => MobileCloud.Program.UI.MainForm.FileListView.Items.Cast<ListViewItem>().Any(i => i.Text == name)), "lisi's FFT is in the received files");
                Assert.Equal(MobileCloud.WorkSpaceEnum.FILE_LINK, open("tool_linkShare"));
                Assert.Equal(MobileCloud.WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER, open("tool_shareManager"));
                Assert.Equal(MobileCloud.WorkSpaceEnum.TRANSFER_FFT, open("tool_ftp"));
                // The file-manager item opens the transfer window instead of switching workspace.
                open("tool_FileManager");
                Form transfers = Application.OpenForms.OfType<MobileCloud.FileTransfer.DownUploadFile>().Single();
                Assert.True(transfers.Visible);
                transfers.Close();
                // The cloud main form is reached through static state, so it is disposed before
                // the thread ends.
                MobileCloud.Program.UI.MainForm.Dispose();
                main.Hide();
            });
        }

        /// <summary>lisi has 共享云库 and the 同步 tab on screen: zhangsan's new share and its closing reach both with no click.</summary>
        [Fact]
        public void SharePushReachesTheShownShareListAndTheSyncTab()
        {
            OnOwnThread(() =>
            {
                string zhangsan = "&userId=1001&sessionId=" + Login("zhangsan").sessionId, name = "推送共享" + Guid.NewGuid().ToString("N").Substring(0, 6);
                string folder = (string)Web("/personalcontrol/create?fileName=" + HttpUtility.UrlEncode(name) + "&ownerId=1001&ownerType=0&type=0&parentId=&path=" + zhangsan)["data"]["id"];
                FrmMain main = new FrmMain(Login("lisi"), false);
                main.Show();
                // Pushes sent while 1002 is offline arrive later as delayed copies, which the
                // client ignores, so the share is only created once the session has started.
                Assert.True(Pump(() => ((XmppClientConnection)Field(main, "XmppCon")).XmppConnectionState == XmppConnectionState.SessionStarted), "lisi is online");
                Pump(() => false, 1000);                    // his presence, sent on the window thread after the login
                ((ToolStripItem)Field(main, "tool_shareManager")).PerformClick();
                ListView shares = MobileCloud.Program.UI.MainForm.FileListView;
                // The sync tab's private item list is read through two reflection steps.
                List<MobileCloud.SyncFile.SyncFileItem> tab = (List<MobileCloud.SyncFile.SyncFileItem>)Field(Field(main, "syncFileListView"), "items");
                Func<bool> shown = () => shares.Items.Cast<ListViewItem>().Any(i => i.Text == name) && tab.Any(i => i.NorsarelFileInfo.Id == folder);

                // The new share makes the server push "[fileshare];<shareId>" to 1002, the only
                // change the windows can react to, since nothing here clicks.
                string share = (string)Web("/fileShare/createFileShare?fileId=" + folder + "&fileShares=" + HttpUtility.UrlEncode("[{\"targetId\":\"1002\",\"type\":\"0\",\"permission\":\"11111\"}]") + zhangsan)["data"]["shareId"];
                Assert.True(Pump(shown), "the new share is listed in both");
                // Closing the share pushes again and must remove the folder from both views.
                Web("/fileShare/closeFileShare?shareId=" + share + zhangsan);
                Assert.True(Pump(() => !shares.Items.Cast<ListViewItem>().Any(i => i.Text == name) && !tab.Any(i => i.NorsarelFileInfo.Id == folder)), "the closed share leaves both");
                MobileCloud.Program.UI.MainForm.Dispose();
                main.Hide();
            });
        }

        [Fact]
        public void GroupRenamedByItsOwnerShowsTheNewNameInHisList()
        {
            OnOwnThread(() =>
            {
                User_Param zhangsan = Login("zhangsan");
                string owner = "&userId=1001&sessionId=" + zhangsan.sessionId, name = "改名前" + Guid.NewGuid().ToString("N").Substring(0, 6);
                // Created before the window opens, the group is already in the list when it loads.
                string group = (string)Web("/talk/createDisGroup?name=" + HttpUtility.UrlEncode(name) + owner)["data"]["id"];
                FrmMain main = new FrmMain(zhangsan, false);
                main.Show();
                ChatListBox list = (ChatListBox)Field(main, "chatListBox1");
                Func<string, ChatListSubItem> listed = n => list.Items.SelectMany(i => i.SubItems).FirstOrDefault(s => s.DisplayName == n);
                Assert.True(Pump(() => listed(name) != null));

                list.SelectSubItem = listed(name);
                Call(main, "renameDisGroupItem_Click", null, EventArgs.Empty);
                // Single also checks that exactly one rename dialog opened, with one text box and
                // one button.
                CreateDisFirst rename = Application.OpenForms.OfType<CreateDisFirst>().Single();
                rename.Controls.OfType<TextBox>().Single().Text = name + "新";
                rename.Controls.OfType<Button>().Single().PerformClick();
                // The server pushes group changes to every member except the caller, so the
                // owner's new name has to come from his client's own handling of the rename.
                Assert.True(Pump(() => listed(name + "新") != null), "the owner's list shows the new name");
                Web("/talk/dismissDisGroup?discussGroupId=" + group + owner);
                main.Hide();
            });
        }

        [Fact]
        public void ChatSendsStoresAndReceivesWithoutAChatPage()
        {
            OnOwnThread(() =>
            {
                User_Param zhangsan = Login("zhangsan");
                // The chat runs with no page and an unconnected XMPP connection, so sending only
                // goes through the web requests.
                FrmChat chat = new FrmChat(null, new Jid("1002@localhost"), "李四", new XmppClientConnection(), "", zhangsan);
                string text = "无页面消息" + Guid.NewGuid().ToString("N").Substring(0, 6);
                ((Control)Field(chat, "txtSMsg")).Text = text;
                Call(chat, "btnSend_Click", null, EventArgs.Empty);
                Call(chat, "toolVibration_Click", null, EventArgs.Empty);
                string file = HttpUtility.UrlEncode("[fft:]{\"id\":\"f1\",\"fileName\":\"a.txt\",\"fileSize\":\"3\",\"fileType\":1,\"isLocal\":2,\"outerLinkId\":\"o1\"}", Encoding.UTF8);
                // The file message from 1002 becomes the first entry of mfList.
                Call(chat, "MessageCallback", null, new Message(new Jid("1001@localhost"), MessageType.chat, file) { From = new Jid("1002@localhost/NorsarelPC") }, null);

                Assert.Equal("a.txt", ((List<MessageFile>)Field(chat, "mfList")).Single().fileName);
                chat.NetCallback(7, "{\"success\":true,\"msg\":\"\",\"data\":{\"id\":\"m1\",\"message\":\"hello\"}}");   // a text's reply, with a file in the list
                // Waits until the server's history holds the sent text, i.e. the message was
                // stored.
                Assert.True(Pump(() => Web("/talk/getMessageHistory?userId=1001&sessionId=" + zhangsan.sessionId + "&toUserId=1002&isGroupChat=0")["data"]
                    .Any(m => ((string)m["message"]).Contains(text))));

                // 发送文件 → 本地文件, picked twice: both picks are sent.
                SelectFileDialog pick = new SelectFileDialog(zhangsan, chat, null);
                string[] local = { Path.Combine(Path.GetTempPath(), "第一批" + text + ".txt"), Path.Combine(Path.GetTempPath(), "第二批" + text + ".txt") };
                foreach (string path in local)
                {
                    File.WriteAllText(path, "x");
                    // The handler is called with a prepared dialog whose FileName is set, standing
                    // in for a pick without showing it.
                    Call(pick, "OpenFileDialogThreadHandle", null, new OpenFileDialog { FileName = path });
                }
                ((SkinTabControl)Field(pick, "selectSkinTabControl1")).SelectedIndex = 2;
                Call(pick, "skinButton2_Click", null, EventArgs.Empty);
                // Skip(1) passes over the received a.txt; both picks follow in the order they were
                // made.
                Assert.Equal(local.Select(Path.GetFileName), ((List<MessageFile>)Field(chat, "mfList")).Skip(1).Select(m => m.fileName));
                chat.Dispose();
            });
        }

        [Fact]
        public void LocalSearchFindsSyncedFilesByName()
        {
            string dir = Path.Combine(Path.GetTempPath(), "imsearch-" + Guid.NewGuid().ToString("N"));
            // A subfolder checks that the search recurses, and other.txt checks that names without
            // the term are left out.
            Directory.CreateDirectory(Path.Combine(dir, "sub"));
            File.WriteAllText(Path.Combine(dir, "年度计划.txt"), "a");
            File.WriteAllText(Path.Combine(dir, "sub", "会议计划.docx"), "b");
            File.WriteAllText(Path.Combine(dir, "other.txt"), "c");
            try
            {
                OnOwnThread(() =>
                {
                    FrmMain main = new FrmMain();
                    main.SetSerarchPath(new List<string> { dir });
                    ((Control)Field(main, "skinAlphaWaterTextBox1")).Text = "计划";
                    List<ObjectFileInfo> found = (List<ObjectFileInfo>)Field(main, "foundFileList");
                    Assert.Equal(new[] { dir + "|年度计划.txt", Path.Combine(dir, "sub") + "|会议计划.docx" },
                        found.Select(f => f.Path + "|" + f.Name).OrderBy(s => s.Length).ToArray());
                    main.Dispose();
                });
            }
            finally
            {
                // Deleted recursively even when the test fails.
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void LoginDialogsStayOpenOnInvalidInputAndCloseOnValid()
        {
            OnOwnThread(() =>
            {
                FirstModifyPassDialog first = new FirstModifyPassDialog();
                TextBox[] pwd = first.Controls.OfType<TextBox>().ToArray();
                Button ok = first.Controls.OfType<Button>().First(b => b.Text == "确定");
                bool stayed = false;
                pwd[0].Text = "abc123";
                pwd[1].Text = "abc999";
                // The first click with two different entries must keep the dialog open, its
                // message box being closed by the timer; the second step records that and then
                // clicks with matching entries.
                Assert.Equal(DialogResult.OK, ShowDialogTaking(first, ok.PerformClick, () => { stayed = first.Visible; pwd[1].Text = "abc123"; ok.PerformClick(); }));
                Assert.True(stayed);
                Assert.Equal("abc123", first.Password());

                ConfigServer config = new ConfigServer();
                // The last field gets a value containing a letter, which OK must refuse, keeping
                // the dialog open until the step closes it with Cancel.
                config.Controls.OfType<TextBox>().Last().Text = "52x";
                stayed = false;
                Assert.Equal(DialogResult.Cancel, ShowDialogTaking(config, config.Controls.OfType<Button>().First(b => b.Text == "确定").PerformClick,
                    () => { stayed = config.Visible; config.Close(); }));
                Assert.True(stayed);
            });
        }

        [Fact]
        public void ApplicationToJoinAGroupReachesItsOwner()
        {
            OnOwnThread(() =>
            {
                User_Param chenjie = Login("chenjie");
                string owner = "&userId=1001&sessionId=" + Login("zhangsan").sessionId;
                string name = "申请测试" + Guid.NewGuid().ToString("N").Substring(0, 6);
                string group = (string)Web("/talk/createDisGroup?name=" + HttpUtility.UrlEncode(name) + owner)["data"]["id"];
                ApplyGroupDialog apply = new ApplyGroupDialog(chenjie, group, name, "张三", "1", 0);
                // The dialog's single button sends the application for the group owned by 1001.
                ShowDialogTaking(apply, apply.Controls.OfType<Button>().Single().PerformClick);
                JObject letters = Web("/userManage/systemMsg?" + owner.Substring(1));
                // The application must appear among the owner's system messages, naming the group.
                Assert.Contains(letters["data"]["list"], l => (string)l["content"] == "陈杰申请加入讨论组“" + name + "”");
                // The group is dismissed so runs do not pile up groups.
                Web("/talk/dismissDisGroup?discussGroupId=" + group + owner);
            });
        }
    }
}
