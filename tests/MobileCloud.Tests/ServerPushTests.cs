/*
 * Tests drive zhangsan's cloud window as an IM client while lisi acts through web calls made with
 * lisi's own session. Open registers the test as the program's IM callback and sync list, and
 * makes one XMPP connection that every later test reuses. Pushes arrive on that connection's
 * handler and wait in a shared queue. Until pumps the UI, hands each queued push to
 * Program.Instance through Dispatch, and closes any modal form it finds. Seen and calls record
 * what arrived, and the assertions wait on those records. Every test calls Open first.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using agsXMPP;
using MobileCloud.Cooperation;
using Newtonsoft.Json.Linq;
using Xunit;

namespace MobileCloud.Tests
{
    /// The web stand-in's pushes (over the XMPP server on localhost:5222, from the seed's server account), a share's
    /// discussion group, the cooperation upload and the library list, seen in zhangsan's cloud window while lisi acts.
    public class ServerPushTests : IActionCallback, ISyncListView
    {
        /// <summary>
        /// Static because xUnit builds a new instance for each test method, so a per-instance
        /// connection would log in again on every test.
        /// </summary>
        static XmppClientConnection xmpp;
        /// <summary>
        /// Filled by the XMPP message handler and drained by Dispatch during the pump; the
        /// concurrent queue lets those two sides touch it without a lock.
        /// </summary>
        static readonly ConcurrentQueue<string> pushes = new ConcurrentQueue<string>();
        /// <summary>
        /// Every dispatched push body, plus the title of each modal form the closer timer shut.
        /// </summary>
        readonly List<string> seen = new List<string>();
        /// <summary>
        /// Each entry is the request type followed by its results; ActionCallback(12, "g") is
        /// stored as {12, "g"}, the shape the chat test compares with calls.Last().
        /// </summary>
        readonly List<object[]> calls = new List<object[]>();
        /// <summary>
        /// lisi logs in each time an instance is built, and Lisi reuses that sessionId.
        /// </summary>
        readonly JObject lisi = Web.Login("lisi");

        /// Request 1 (a share push) re-reads the share list as FrmMain does.
        void IActionCallback.ActionCallback(int requestType, params object[] results)
        {
            // Prepends requestType to the results so a single array holds the whole call.
            calls.Add(new object[] { requestType }.Concat(results).ToArray());
            if (requestType == 1) Program.MainController.UpdateSyncControl(0);
        }

        System.Drawing.Image ISyncListView.GetImage(NorsarelFileInfo info, object tag) { return null; }

        /// <summary>
        /// Adds lisi's ids with "&amp;" when the path already has a query and "?" otherwise:
        /// "/talk/dismissDisGroup?discussGroupId=7" gets "&amp;userId=1002…", but
        /// "/fileShare/addSharePersonGroup" gets "?userId=1002…".
        /// </summary>
        JObject Lisi(string path, string body = null) { return Web.Call(path + (path.Contains("?") ? "&" : "?") + "userId=1002&sessionId=" + lisi["sessionId"], body); }

        /// zhangsan's cloud window with this test as its IM window (and sync list), and his IM connection made as FrmMain makes it.
        void Open()
        {
            // These registrations run on every call, before the early return, so the current
            // instance gets callbacks even when the connection already exists.
            CloudWindowTests.OpenAsImClient();
            Program.IMFormCallback = this;
            Program.MainController.SyncFileModel.SyncListView = this;
            if (xmpp != null) return;
            bool online = false;
            // The password is the userjc field of zhangsan's login. The random resource keeps this
            // connection from clashing with another resource of account 1001.
            xmpp = new XmppClientConnection { Server = "localhost", Port = 5222, Username = "1001", Password = (string)Web.Login("zhangsan")["userjc"],
                Resource = "pushtest" + Guid.NewGuid().ToString("N").Substring(0, 6), Priority = 10 };
            xmpp.OnLogin += s => { xmpp.SendMyPresence(); online = true; };
            // Messages with a delay stamp are stored offline messages. Skipping them means only
            // pushes sent during this run can satisfy a wait.
            xmpp.OnMessage += (s, m) => { if (m.Body != null && m.XDelay == null) pushes.Enqueue(m.Body); };
            xmpp.Open();
            Assert.True(Web.Pump(() => online), "zhangsan is online");
        }

        /// Pumps until done, handing the pushes to the cloud program as FrmMain.XmppCon_OnMessage does; a message box
        /// (a refusal) is closed and noted.
        bool Until(Func<bool> done)
        {
            // A Windows Forms timer raises Tick on the UI thread. While the pump runs, each 300 ms
            // tick closes modal forms and records their titles. ToList copies the list first
            // because closing a form changes OpenForms.
            var closer = new Timer { Interval = 300 };
            closer.Tick += (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList()) { seen.Add(f.Text); f.Close(); } };
            closer.Start();
            // Dispatch runs before each check of done, so a condition on seen already counts the
            // latest pushes. The finally block stops the timer even on timeout or exception.
            try { return Web.Pump(() => { Dispatch(); return done(); }); }
            finally { closer.Stop(); }
        }

        void Dispatch()
        {
            string body;
            // Drains the whole queue on each pass. Bodies that match neither prefix, such as
            // "[system];[talk]…", are only recorded in seen.
            while (pushes.TryDequeue(out body))
            {
                seen.Add(body);
                if (body.StartsWith("[fileshare]")) Program.Instance.SetShareMessageByWeb(body);
                else if (body.StartsWith("[system];[permission]")) Program.Instance.SetPermissionChangeMessageByWeb(body);
            }
        }

        /// A folder of lisi's, shared with zhangsan as AddShareDialog creates it; returns {fileId, shareId}.
        string[] ShareWithZhangsan(string name)
        {
            // Creates a root folder (empty parentId) owned by user 1002 and returns data.id.
            string folder = (string)Lisi("/personalcontrol/create?fileName=" + Uri.EscapeDataString(name), "&ownerId=1002&ownerType=0&type=0&parentId=&path=")["data"]["id"];
            // The share targets user 1001 and is sent as URL-escaped JSON in the query.
            var share = Lisi("/fileShare/createFileShare?fileId=" + folder + "&fileShares=" + Uri.EscapeDataString("[{\"targetId\":\"1001\",\"type\":\"0\",\"permission\":\"11111\"}]"));
            return new[] { folder, (string)share["data"]["shareId"] };
        }

        /// The members dialog's save (AddShareDialog, edit mode).
        void SetShare(string[] share, string permission, bool discussionGroup)
        {
            // Concatenating the bool writes "True" or "False" for hasNumberGroup. An empty
            // oldFileShares list is sent alongside the new member list.
            Lisi("/fileShare/addSharePersonGroup", "fileId=" + share[0] + "&fileShares=" + Uri.EscapeDataString("[{\"targetId\":\"1001\",\"type\":\"0\",\"permission\":\"" + permission + "\"}]")
                + "&oldFileShares=[]&shareId=" + share[1] + "&hasNumberGroup=" + discussionGroup + "&sourcePath=x");
        }

        static SyncFile.SyncFileItem Item(string folder)
        {
            // Reads the status panel's private item list by reflection. Until that list exists the
            // result is null, and ?. turns it into a null item.
            var items = (List<SyncFile.SyncFileItem>)typeof(Com.StatusPanel).GetField("syncFileItemList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Program.UI.MainForm.StatusPanel);
            return items?.Find(i => i.NorsarelFileInfo.Id == folder);
        }

        /// <summary>
        /// Searches every descendant; [0] throws when no control has that name.
        /// </summary>
        static Control Child(Control c, string name) { return c.Controls.Find(name, true)[0]; }

        /// <summary>
        /// Calls the protected On… method with EventArgs.Empty as if the event had happened, so it
        /// only works for handlers taking plain EventArgs.
        /// </summary>
        static void Raise(Control c, string on) { typeof(Control).GetMethod(on, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { EventArgs.Empty }); }

        [Fact]
        public void ShareRightsAndDiscussionGroupChangesArePushedToTheOtherClient()
        {
            Open();
            string[] share = ShareWithZhangsan("推送" + Guid.NewGuid().ToString("N").Substring(0, 6));
            // Waits for two things: the new share's item in the status panel and a recorded
            // callback of type 6.
            Assert.True(Until(() => Item(share[0]) != null && calls.Any(c => (int)c[0] == 6)), "the share list and the notice count are read again");

            SetShare(share, "11001", false);
            // Waits until the item's stateText shows the text the new permission string "11001"
            // produces.
            Assert.True(Until(() => Child(Item(share[0]), "stateText").Text == "仅下载"), "the new rights show");

            string group = (string)Lisi("/talk/createDisGroup?name=" + Uri.EscapeDataString("推送组"), "&userIds=1001")["data"]["id"];
            Lisi("/talk/dismissDisGroup?discussGroupId=" + group);
            // Both talk pushes must have arrived; Dispatch only records them, so the condition
            // rests on seen.
            Assert.True(Until(() => seen.Contains("[system];[talk];[groupAdd];" + group) && seen.Contains("[system];[talk];[dismiss];" + group)), "the group list is re-read, then the group dropped");

            // A sync unit that failed shows why, not 同步完成.
            var gone = new SyncFoldUnit(new SyncFoldInfo { CloudFoldId = share[0], LocalFoldPath = Path.Combine(Path.GetTempPath(), "gone" + share[0]) }, Program.MainController.UserInfo, Program.MainController.FileViewModel);
            // The local folder was never created, so this unit's sync fails and the state text
            // names the reason.
            gone.StartSync();
            Item(share[0]).SetFileCount(1, gone);
            Assert.Equal(" 本地同步目录不存在", Child(Item(share[0]), "stateText").Text);
        }

        /// A file zhangsan uploads into his own share is pushed to his account too, for his sync folders.
        [Fact]
        public void OwnUploadIntoHisShareIsPushedToHimToo()
        {
            Open();
            string ids = "userId=1001&sessionId=" + Program.MainController.UserInfo.SessionId, file = Path.Combine(Path.GetTempPath(), "own" + Guid.NewGuid().ToString("N").Substring(0, 6) + ".txt");
            string folder = (string)Web.Call("/fileShare/createSyncFileShare?fileName=" + Path.GetFileNameWithoutExtension(file) + "&fileShares=[]&" + ids)["data"]["fileId"];
            File.WriteAllText(file, "his own");
            // The upload query carries zhangsan's session, the target folder, the file size and
            // the file's MD5 hash.
            JObject up = JObject.Parse(FileSyncUtil.UploadData(Web.Base + "/fileShare/upload?" + ids + "&parentId=" + folder + "&fileName=" + Path.GetFileName(file) + "&size=" + new FileInfo(file).Length + "&hash=" + Util.GetMD5HashFromFile(file), file, ""));
            // The expected push names the folder and then the id the upload response returned.
            Assert.True(Until(() => seen.Contains("[system];[file];[created];" + folder + ";" + up["data"]["id"])));
        }

        /// A share zhangsan makes of his own folder is pushed to him too, so his share list knows it and 同步到本地 on it opens 创建新同步.
        [Fact]
        public void OwnNewShareIsPushedToHimAndSyncsToLocal()
        {
            Open();
            string ids = "&userId=1001&sessionId=" + Program.MainController.UserInfo.SessionId;
            string folder = (string)Web.Call("/personalcontrol/create?fileName=" + Uri.EscapeDataString("同步" + Guid.NewGuid().ToString("N").Substring(0, 6)) + ids, "&ownerId=1001&ownerType=0&type=0&parentId=&path=")["data"]["id"];
            // This share targets user 1002, so zhangsan is the owner, not a recipient.
            Web.Call("/fileShare/createFileShare?fileId=" + folder + "&fileShares=" + Uri.EscapeDataString("[{\"targetId\":\"1002\",\"type\":\"0\",\"permission\":\"11111\"}]") + ids);
            Assert.True(Until(() => Item(folder) != null), "his share list is read again");
            Program.MainController.DoAction(ActionConstant.BTN_SHARE_CENTER);
            ListView list = Program.UI.MainForm.FileListView;
            Assert.True(Until(() => list.Items.Cast<ListViewItem>().Any(i => ((NorsarelFileInfo)i.Tag).Id == folder)));
            list.SelectedItems.Clear();
            list.Items.Cast<ListViewItem>().First(i => ((NorsarelFileInfo)i.Tag).Id == folder).Selected = true;
            // Recomputes the menu for the current selection; without it the sync item's state
            // would not match the selected folder.
            Program.UI.MainForm.MainMenubar.MenuShare.SetPopmenuStatus();
            Program.UI.MainForm.MainMenubar.MenuShare.SyncPopmenu.Items["toolSyncToLocal"].PerformClick();
            // Single fails unless exactly one such dialog is open.
            CreateSyncDialog dialog = Application.OpenForms.OfType<CreateSyncDialog>().Single();
            Assert.Equal("创建新同步", dialog.Text);
            dialog.Close();
        }

        [Fact]
        public void SharedFolderShowsItsDiscussionGroupAndOpensItsChat()
        {
            Open();
            string name = "讨论" + Guid.NewGuid().ToString("N").Substring(0, 6);
            string[] share = ShareWithZhangsan(name);
            SetShare(share, "11111", true);
            // Requests the share list again, and the wait then holds until the item carries a
            // non-empty DiscuGroupId.
            Program.UI.MainForm.StatusPanel.RequestAllFileShare(0);
            Assert.True(Until(() => Item(share[0]) != null && Item(share[0]).NorsarelFileInfo.DiscuGroupId != ""));

            var item = Item(share[0]);
            // The chat button is checked only after a mouse-enter on the item.
            Raise(item, "OnMouseEnter");
            Control chat = Child(item, "btnOpenChat");
            Assert.True(chat.Visible);
            Raise(chat, "OnClick");
            string group = item.NorsarelFileInfo.DiscuGroupId;
            // Clicking the button should make exactly one callback, type 12 with the group id, and
            // it must be the last recorded.
            Assert.Equal(new object[] { 12, group }, calls.Last());
            JObject info = (JObject)Lisi("/talk/getDisGroupInfo?discuGroupId=" + group)["data"];
            Assert.Equal(name, (string)info["name"]);
            // The group should count two members: lisi and zhangsan.
            Assert.Equal(2, (int)info["num"]);
        }

        [Fact]
        public void FileUploadedInTheNewCooperationDialogIsStoredWhole()
        {
            Open();
            Program.MainController.DoAction(ActionConstant.BTN_COOPERATION_DOING, true);
            string file = Path.Combine(Path.GetTempPath(), "协作" + Guid.NewGuid().ToString("N").Substring(0, 6) + ".txt");
            File.WriteAllText(file, "协作撰文的初稿");
            var dialog = new CreateCpDialog(0, null);
            // Invokes the dialog's private file handler directly with a prepared OpenFileDialog,
            // so no file picker is shown.
            typeof(CreateCpDialog).GetMethod("OpenFileDialogThreadHandle", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, new object[] { null, new OpenFileDialog { FileName = file } });
            var files = (List<NorsarelFileInfo>)typeof(CreateCpDialog).GetField("fileInfoList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
            Assert.True(Until(() => files.Count == 1), "the dialog lists the uploaded file");
            // The uploaded entry is expected to carry OwnerType "7".
            Assert.Equal("7", files[0].OwnerType);
            JObject stored = Web.Call("/personalcontrol/getFileInfo?fileId=" + files[0].Id + "&userId=1001&sessionId=" + Web.Login("zhangsan")["sessionId"]);
            // The server's stored size must equal the local file length, so the upload reached the
            // server in full.
            Assert.Equal(new FileInfo(file).Length, (long)stored["data"]["size"]);
            dialog.Dispose();
        }

        [Fact]
        public void LibraryListShowsBothLibrariesAndTheOutOfLibraryAudit()
        {
            Open();
            Program.MainController.DoAction(ActionConstant.BTN_ENTERPRISEFLIE);
            // Reads the library view's private tile panel by reflection so the tiles can be
            // counted.
            var tiles = (GalroFen.ComView.NorsarelFlowPanel)typeof(EnterpriseLibrary.EpLibListView).GetField("flowLayoutPanel", BindingFlags.NonPublic | BindingFlags.Instance)
                .GetValue(Program.UI.MainForm.EpLibListView);
            Assert.True(Until(() => tiles.DataCount() == 2), "both libraries are listed");
            Assert.Equal(WorkSpaceEnum.ENTERPRISE_LIB, Program.MainController.CurrentWorkspace);
            Control audit = Child(Program.UI.MainForm.MainMenubar, "btnAudit");
            Assert.Equal("出库审核", audit.Text);
            Assert.True(audit.Visible);
        }
    }
}
