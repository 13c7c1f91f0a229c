/*
 * Drives the MobileCloud cloud window end to end against the HTTP service at Web.Base. Web's
 * static constructor writes setting.ini into a temporary config folder and points XDG_CONFIG_HOME
 * there. Call sends GET or form-encoded POST requests and parses the JSON reply, and Pump spins
 * the Windows Forms message loop until a condition holds. Each test first runs OpenAsImClient,
 * which logs in once and shows the main form. The test then creates server data with Web.Call and
 * triggers an action number. Finally it pumps until the list view, the workspace or local files
 * reflect the action.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using MobileCloud;
using Newtonsoft.Json.Linq;
using Xunit;

namespace MobileCloud.Tests
{
    /// The web stand-in (stubs/WebServer) must run on 127.0.0.1:$WEB_PORT (default 18080), and DISPLAY must name an X server.
    public static class Web
    {
        /// <summary>
        /// WEB_PORT overrides the port, and 18080 is used when it is unset; the static constructor
        /// takes the same port from this string.
        /// </summary>
        public static readonly string Base = "http://127.0.0.1:" + (Environment.GetEnvironmentVariable("WEB_PORT") ?? "18080") + "/cloudservice";

        static Web()
        {
            // The process id in the folder name keeps test processes that run at the same time
            // from sharing settings.
            string root = Path.Combine(Path.GetTempPath(), "mobilecloud-tests-" + Process.GetCurrentProcess().Id);
            string settings = Path.Combine(root, "config", "norsarel", "settings");
            Directory.CreateDirectory(settings);
            // The port is read back out of Base, so setting.ini and the HTTP calls always name the
            // same port.
            File.WriteAllText(Path.Combine(settings, "setting.ini"), "[web]\nhost=127.0.0.1\nport=" + new Uri(Base).Port + "\nwebcontext=cloudservice\n");
            // This is set in the static constructor, so it takes effect before any Web member is
            // first used and before the programs read their settings.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(root, "config"));
            // Mono's file dialog opens on the desktop folder and stops on a message box where there is none (a fresh HOME).
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));
        }

        /// <summary>
        /// A null body means GET, and any other body, even an empty one, is sent as a form-encoded
        /// POST. In both cases the reply must be a JSON object, or JObject.Parse throws.
        /// </summary>
        public static JObject Call(string path, string body = null)
        {
            using (WebClient c = new WebClient { Encoding = Encoding.UTF8 })
            {
                if (body == null) return JObject.Parse(c.DownloadString(Base + path));
                // The content type header is set only on the POST path, because a GET sends no
                // body.
                c.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                return JObject.Parse(c.UploadString(Base + path, body));
            }
        }

        /// <summary>
        /// The password is fixed. The method returns data.userInfo from the login reply, which is
        /// where OpenAsImClient reads userId, sessionId and userName.
        /// </summary>
        public static JObject Login(string loginName) { return (JObject)Call("/userManage/login?userName=" + loginName + "&password=123456")["data"]["userInfo"]; }

        /// Runs the Windows Forms message loop until the condition holds or the time is up.
        public static bool Pump(Func<bool> done, int ms = 20000)
        {
            Stopwatch w = Stopwatch.StartNew();
            bool held;                                  // the answer seen, not a second look that may differ
            // Each pass processes pending messages and then sleeps 20 ms, so 20000 ms allows at
            // most about a thousand passes. The condition is checked before the first pass, so if
            // it already holds the method returns at once without pumping. Callers pass () =>
            // false to simply pump for the given time.
            while (!(held = done()) && w.ElapsedMilliseconds < ms) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
            return held;
        }
    }

    public class CloudWindowTests
    {
        /// <summary>
        /// The field is static and shared by every test in the class, so the login and window setup
        /// in OpenAsImClient happen only once per process.
        /// </summary>
        internal static JObject user;

        /// Builds the cloud window once, as 001 does after its login, and lists the user's files (action 79).
        internal static void OpenAsImClient()
        {
            // The context is installed before the early return, so whichever thread runs a test
            // gets a WindowsFormsSynchronizationContext even when setup is skipped.
            System.Threading.SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            // Only the first call logs in and builds the window, and later calls reuse the stored
            // user and the open form.
            if (user != null) return;
            user = Web.Login("zhangsan");
            // Every session setting is given to the Program singleton before ShowCloudMainForm,
            // which comes last.
            Program program = Program.Instance;
            program.SetVersionFlag(2);
            program.SetLoginType(0);
            program.SetDomainFlag(false);
            program.SetDoaminFre("");
            program.SetPreAdress("");
            program.SetVersion2(true);
            program.SetVersionNumber("1.0.0.0");
            // The userId, sessionId and userName arguments come from the login reply.
            program.SetUserInfo((string)user["userId"], "zhangsan", (string)user["sessionId"], (string)user["userName"], 0, "", "", "");
            program.SetMainTitle("云盘");
            program.SetOAVersionFlag(false);
            program.SetSimplifiedVersion(false);
            program.ShowCloudMainForm();
        }

        [Fact]
        public void OpensCloudWindowAndListsTheUsersFilesLikeImClientDoes()
        {
            OpenAsImClient();
            // This query fragment carries the session into every service call the test makes.
            string ids = "userId=" + user["userId"] + "&sessionId=" + user["sessionId"];
            // A six-character GUID fragment makes the folder name unique, so the list check cannot
            // match a folder left by an earlier run.
            string folder = "云盘测试" + Guid.NewGuid().ToString("N").Substring(0, 6);
            // The folder is created on the server, with type=0 and an empty parentId, before the
            // window is asked for the list.
            Assert.True((bool)Web.Call("/personalcontrol/create?" + ids + "&fileName=" + Uri.EscapeDataString(folder),
                "&ownerId=" + user["userId"] + "&ownerType=0&type=0&parentId=&path=")["success"]);

            Program.Instance.DoAction(ActionConstant.BTN_MY_CLOUD_FILE);

            ListView list = Program.UI.MainForm.FileListView;
            // The list fills asynchronously, so the check pumps messages until the name shows or
            // 20 seconds pass.
            Assert.True(Web.Pump(() => list.Items.Cast<ListViewItem>().Any(i => i.Text == folder)), "the new folder is listed");
            Assert.Equal(WorkSpaceEnum.PERSONAL_CENTER_MY_DOCUMENT, Program.MainController.CurrentWorkspace);
        }

        /// A double-click on a folder (action 6 with the item's file info) opens it; action 74 goes back.
        [Fact]
        public void DoubleClickedFolderOpensAndBackReturns()
        {
            OpenAsImClient();
            string ids = "userId=" + user["userId"] + "&sessionId=" + user["sessionId"];
            string parent = "上级" + Guid.NewGuid().ToString("N").Substring(0, 6), child = "下级" + Guid.NewGuid().ToString("N").Substring(0, 6);
            // The parent's id comes from data.id of the create reply, and the child is created
            // under it in the next call.
            string parentId = (string)Web.Call("/personalcontrol/create?" + ids + "&fileName=" + Uri.EscapeDataString(parent), "&ownerId=" + user["userId"] + "&ownerType=0&type=0&parentId=&path=")["data"]["id"];
            Web.Call("/personalcontrol/create?" + ids + "&fileName=" + Uri.EscapeDataString(child), "&ownerId=" + user["userId"] + "&ownerType=0&type=0&parentId=" + parentId + "&path=");
            Program.Instance.DoAction(ActionConstant.BTN_MY_CLOUD_FILE);
            ListView list = Program.UI.MainForm.FileListView;
            Assert.True(Web.Pump(() => list.Items.Cast<ListViewItem>().Any(i => i.Text == parent)));

            // The item is selected first, and its Tag is passed as the file info that
            // ACTION_FILE_EDIT opens.
            ListViewItem folder = list.Items.Cast<ListViewItem>().First(i => i.Text == parent);
            folder.Selected = true;
            Program.MainController.DoAction(ActionConstant.ACTION_FILE_EDIT, folder.Tag);
            Assert.True(Web.Pump(() => list.Items.Cast<ListViewItem>().Any(i => i.Text == child)), "the folder's content is listed");
            // Going back must list the parent level again, where the parent folder itself is
            // shown.
            Program.MainController.DoAction(ActionConstant.BTN_TOOLBAR_PREVIOUS);
            Assert.True(Web.Pump(() => list.Items.Cast<ListViewItem>().Any(i => i.Text == parent)), "back shows the parent again");
        }

        /// Back from inside a share (action 74) shows the share list with its own toolbar (MenuShare), not the share's inner one.
        [Fact]
        public void BackFromAShareShowsTheShareListToolbar()
        {
            OpenAsImClient();
            string name = "共享" + Guid.NewGuid().ToString("N").Substring(0, 6);
            // The share is created by GET, without a body, and with an empty fileShares list.
            Web.Call("/fileShare/createSyncFileShare?fileName=" + name + "&fileShares=[]&sourcePath=共享中心&userId=" + user["userId"] + "&sessionId=" + user["sessionId"]);
            Program.Instance.DoAction(ActionConstant.BTN_SHARE_CENTER);
            ListView list = Program.UI.MainForm.FileListView;
            // The menubar is captured once, and its MenuShare and MenuCloudCenter visibility tells
            // which toolbar is showing.
            var bar = Program.UI.MainForm.MainMenubar;
            Assert.True(Web.Pump(() => list.Items.Cast<ListViewItem>().Any(i => i.Text == name)));
            ListViewItem share = list.Items.Cast<ListViewItem>().First(i => i.Text == name);
            share.Selected = true;
            Program.MainController.DoAction(ActionConstant.ACTION_FILE_EDIT, share.Tag);
            // Inside a share MenuCloudCenter shows and MenuShare is hidden, and going back must
            // swap the two.
            Assert.True(Web.Pump(() => bar.MenuCloudCenter.Visible && !bar.MenuShare.Visible), "inside the share");
            Program.MainController.DoAction(ActionConstant.BTN_TOOLBAR_PREVIOUS);
            Assert.True(Web.Pump(() => bar.MenuShare.Visible && !bar.MenuCloudCenter.Visible), "the share list's toolbar");
        }

        /// Files dropped on the list (action 24) are uploaded through the transfer queue and the list refreshes; 下载 brings one back.
        [Fact]
        public void DroppedFileIsUploadedListedAndDownloaded()
        {
            OpenAsImClient();
            Program.Instance.DoAction(ActionConstant.BTN_MY_CLOUD_FILE);
            string file = Path.Combine(Path.GetTempPath(), "上传" + Guid.NewGuid().ToString("N").Substring(0, 6) + ".txt");
            File.WriteAllText(file, "云盘内容");
            // The drop action takes an array of local paths, here only the one file.
            Program.MainController.DoAction(ActionConstant.ACTION_FILE_FLODER_DARGUPLOAD, new[] { file });

            ListView list = Program.UI.MainForm.FileListView;
            Assert.True(Web.Pump(() => list.Items.Cast<ListViewItem>().Any(i => i.Text == Path.GetFileName(file))), "the uploaded file is listed");
            // The server's root listing is queried directly, so the upload is checked apart from
            // the window. The file's size there must equal the local length.
            JArray files = (JArray)Web.Call("/personalcontrol/userfilelist?ownerId=" + user["userId"] + "&ownerType=0&parentId=&path=system:root:normal&start=-1&limit=-1&order=fileName&asc=asc&userId="
                + user["userId"] + "&sessionId=" + user["sessionId"])["data"];
            Assert.Contains(files, f => (string)f["fileName"] == Path.GetFileName(file) && (long)f["size"] == new FileInfo(file).Length);

            // 下载 (action 3) queues the selected file for the chosen folder; "文件另存成功" comes once it is saved (a timer closes the box).
            string saveDir = Path.Combine(Path.GetTempPath(), "download-" + Guid.NewGuid().ToString("N")), saved = Path.Combine(saveDir, Path.GetFileName(file));
            // The save dialog offers the cache folder; the other tests keep the user's own.
            string cache = Program.CACHE_LOCATION;
            // The try/finally restores CACHE_LOCATION, because the Program state lives on for the
            // later tests.
            try
            {
                Program.CACHE_LOCATION = saveDir;
                // Clearing the selection first leaves only the uploaded file selected for the
                // download.
                list.SelectedItems.Clear();
                list.Items.Cast<ListViewItem>().First(i => i.Text == Path.GetFileName(file)).Selected = true;
                Program.MainController.DoAction(ActionConstant.ACTION_FILE_DOWNLOAD);
                List<string> said = DialogsAndUploadsTests.AnsweringPrompts(() =>
                {
                    // This accepts the most recently opened FileSaveDialog, after which a
                    // DownloadFileTask for the expected local path must be in the transfer list.
                    Application.OpenForms.OfType<MobileCloud.Dialog.FileSaveDialog>().Last().AcceptButton.PerformClick();
                    Assert.Contains(Program.MainController.FileTransferManage.TransferTaskList, t => t is MobileCloud.FileTransfer.DownloadFileTask && t.LocalPath == saved);
                    // The test pumps until the downloaded file exists, then pumps one more second
                    // so that the confirmation box and its timer can run.
                    Web.Pump(() => File.Exists(saved), 20000);
                    Web.Pump(() => false, 1000);
                });
                // The returned texts must include the save confirmation.
                Assert.Contains(said, t => t.Contains("文件另存成功"));
            }
            finally { Program.CACHE_LOCATION = cache; }
            Assert.Equal("云盘内容", File.ReadAllText(saved));
            // The finished download must also appear in CompleteTaskList under the same local
            // path.
            Assert.True(Web.Pump(() => Program.MainController.FileTransferManage.CompleteTaskList.Any(t => t.IsDownloadFile() && t.FileName == saved)), "it is listed under 传输完成");
        }

        /// The blank-area menu's 新建 → 文件夹 (action 12 with type 4) asks for a name and creates the folder.
        [Fact]
        public void NewFolderFromTheMenuIsCreated()
        {
            OpenAsImClient();
            Program.Instance.DoAction(ActionConstant.BTN_MY_CLOUD_FILE);
            // Half a second of pumping lets the folder listing load before the menu action runs.
            Web.Pump(() => false, 500);
            Program.MainController.DoAction(ActionConstant.ACTION_FILE_NEW, 4);
            // Last() picks the newest InputDialog, which is the one this action just opened.
            MobileCloud.Dialog.InputDialog input = Application.OpenForms.OfType<MobileCloud.Dialog.InputDialog>().Last();
            string name = "新建" + Guid.NewGuid().ToString("N").Substring(0, 6);
            input.InputContent = name;
            input.AcceptButton.PerformClick();

            ListView list = Program.UI.MainForm.FileListView;
            Assert.True(Web.Pump(() => list.Items.Cast<ListViewItem>().Any(i => i.Text == name)), "the new folder is listed");
        }

        /// A sync unit brings a local folder up to its cloud share, another machine's empty folder down from it, and later changes up while it runs.
        [Fact]
        public void SyncFolderUploadsLocalFilesAndAnotherFolderDownloadsThem()
        {
            OpenAsImClient();
            UserInfo u = Program.MainController.UserInfo;
            JObject share = (JObject)Web.Call("/fileShare/createSyncFileShare?fileName=同步" + Guid.NewGuid().ToString("N").Substring(0, 6)
                + "&fileShares=[]&userId=" + u.UserId + "&sessionId=" + u.SessionId + "&sourcePath=共享中心")["data"];
            // b is made by swapping the prefix, so both folders share one GUID and sit side by
            // side.
            string a = Path.Combine(Path.GetTempPath(), "sync-a-" + Guid.NewGuid().ToString("N")), b = a.Replace("sync-a-", "sync-b-");
            Directory.CreateDirectory(Path.Combine(a, "子目录"));
            Directory.CreateDirectory(b);
            File.WriteAllText(Path.Combine(a, "本地.txt"), "local");
            File.WriteAllText(Path.Combine(a, "子目录", "b.txt"), "nested");

            // Scanning a, which holds files and a nested folder, uploads them. A second unit on
            // the same share then scans the empty folder b and downloads them.
            Assert.Equal(SyncResult.Success, Unit(share, a, u).SyncScanFold(a));
            Assert.Equal(SyncResult.Success, Unit(share, b, u).SyncScanFold(b));
            Assert.Equal("local", File.ReadAllText(Path.Combine(b, "本地.txt")));
            Assert.Equal("nested", File.ReadAllText(Path.Combine(b, "子目录", "b.txt")));

            // Once started, the unit's watcher and SyncThread upload a file created afterwards.
            SyncFoldUnit running = Unit(share, a, u);
            running.StartSync();
            // This waits up to 15 seconds for the first sync to finish, so the file written next
            // counts as a later change.
            Web.Pump(() => !running.IsRunning() && running.SyncComplete, 15000);
            File.WriteAllText(Path.Combine(a, "实时.txt"), "rt");
            // The form body lists the contents of the share's root folder on the server.
            string body = "&otherType=0&parentId=" + share["fileId"] + "&start=0&limit=0&order=fileName&asc=ASC&setPermissionStatus=0&shareId=" + share["shareId"] + "&syncType=1";
            // The server listing is polled for up to 30 seconds until the new file appears.
            Assert.True(Web.Pump(() => ((JArray)Web.Call("/fileShare/getEnterFileShare?userId=" + u.UserId + "&sessionId=" + u.SessionId, body)["data"]).Any(f => (string)f["fileName"] == "实时.txt"), 30000));
            running.DeleteSync();
        }

        static SyncFoldUnit Unit(JObject share, string dir, UserInfo u)
        {
            // Each call builds a new unit with a fresh Id that is bound to the share's cloud
            // folder and the given local folder.
            SyncFoldInfo info = new SyncFoldInfo { Id = Guid.NewGuid().ToString("N"), CloudFoldId = (string)share["fileId"], LocalFoldPath = dir, SyncType = 0 };
            // CloudRootFileInfo carries the share's JSON as ObjData, with the share's fileId as
            // its Id.
            return new SyncFoldUnit(info, u, Program.MainController.FileViewModel) { CloudRootFileInfo = new NorsarelFileInfo { Id = info.CloudFoldId, ObjData = share } };
        }

        /// 001's toolbar and chat windows send raw ActionConstant numbers; each must reach its screen.
        [Fact]
        public void ImClientActionNumbersOpenTheirScreens()
        {
            OpenAsImClient();
            // Each pair maps an action number to its expected workspace. 79 comes last, which
            // leaves the window on the user's documents.
            var screens = new[] {
                Tuple.Create(81, WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER), Tuple.Create(86, WorkSpaceEnum.FILE_LINK),
                Tuple.Create(87, WorkSpaceEnum.GROUP_MANAGE), Tuple.Create(88, WorkSpaceEnum.HOME_INFORMATION),
                Tuple.Create(90, WorkSpaceEnum.RECYCLE_BIN), Tuple.Create(95, WorkSpaceEnum.MY_BACKUP),
                Tuple.Create(101, WorkSpaceEnum.TRANSFER_FFT), Tuple.Create(102, WorkSpaceEnum.MYRECEIVE_FILE),
                Tuple.Create(108, WorkSpaceEnum.TOOLBOX), Tuple.Create(79, WorkSpaceEnum.PERSONAL_CENTER_MY_DOCUMENT) };
            foreach (var s in screens)
            {
                Program.Instance.DoAction(s.Item1);
                // 300 ms of pumping before each check gives the switch time to finish.
                Web.Pump(() => false, 300);
                Assert.Equal(s.Item2, Program.MainController.CurrentWorkspace);
            }
        }

        /// Each list reply reaches the branch that reads its shape: shares (119), links (ACTION_LINK_MY), received FFTs (144, from the filter bar's 44) and a chat's FFT (105).
        [Fact]
        public void ShareLinkAndTransferListsReachTheirViews()
        {
            OpenAsImClient();
            // One tag goes into every name created here, so each lookup finds this run's items.
            string ids = "&userId=" + user["userId"] + "&sessionId=" + user["sessionId"], tag = Guid.NewGuid().ToString("N").Substring(0, 6);
            Web.Call("/fileShare/createSyncFileShare?fileName=共享" + tag + "&fileShares=[]&sourcePath=共享中心" + ids);
            // type=1 creates a file entry, unlike the folders made with type=0 elsewhere.
            string fileId = (string)Web.Call("/personalcontrol/create?" + ids + "&fileName=传送" + tag + ".txt", "&ownerId=" + user["userId"] + "&ownerType=0&type=1&parentId=&path=")["data"]["id"];
            Web.Call("/share/saveLink?fileIds=" + fileId + ids);
            JObject fft = (JObject)Web.Call("/FFTShare/createFFTForFileIds?ownerId=" + user["userId"] + "&fileIds=" + fileId + "&readDate=&uploadPassWd=&readCount=&uploadDate=" + ids
                + "&userIds=" + user["userId"] + "@localhost&linkType=1&jsonStr=")["data"];
            // The first FFT relation supplies the fileId and id that the received-file views are
            // checked against.
            JObject relation = (JObject)fft["fftRelationInfos"][0];
            ListView list = Program.UI.MainForm.FileListView;
            // This returns the item's Tag as NorsarelFileInfo once the name shows within 5
            // seconds, and null otherwise.
            Func<string, NorsarelFileInfo> shown = name => Web.Pump(() => list.Items.Cast<ListViewItem>().Any(i => i.Text == name), 5000)
                ? (NorsarelFileInfo)list.Items.Cast<ListViewItem>().First(i => i.Text == name).Tag : null;

            Program.Instance.DoAction(ActionConstant.BTN_SHARE_CENTER);
            Assert.NotNull(shown("共享" + tag));
            Program.Instance.DoAction(ActionConstant.BTN_FILE_LINK);
            Assert.Equal(FileObjectType.FileLink, shown("传送" + tag + ".txt").ObjType);
            // The received item must carry the relation's fileId as its FileID.
            Program.MainController.DoAction(ActionConstant.ACTION_MYRECEIVE_SEARCH, "", -1, -1, tag);
            Assert.Equal((string)relation["fileId"], shown("传送" + tag + ".txt").FileID);
            // Going home first means the workspace check at the end proves that the next action
            // switched the screen.
            Program.MainController.DoAction(ActionConstant.BTN_HOME);
            // The relation's id goes in the middle element of the string array.
            Program.Instance.DoAction(ActionConstant.BIN_FILE_MYRECYEVE_SPECIFY, new[] { "", (string)relation["id"], "1" });
            Assert.Equal((string)relation["fileId"], shown("传送" + tag + ".txt").FileID);
            Assert.Equal(WorkSpaceEnum.MYRECEIVE_FILE, Program.MainController.CurrentWorkspace);
        }

        /// Member groups (type 1) can be entered and list their members; users (type 0) cannot.
        [Fact]
        public void MemberGroupOpensToItsMembers()
        {
            OpenAsImClient();
            string name = "组" + Guid.NewGuid().ToString("N").Substring(0, 6);
            // The group is created by POST with userIds=1002 as its only member.
            Web.Call("/groupManage/createNumberGroup?groupName=" + name + "&userId=" + user["userId"] + "&sessionId=" + user["sessionId"], "&hasNumberGroup=false&userSiteIds=&groupIds=&userIds=1002");
            Program.Instance.DoAction(ActionConstant.BTN_GROUP_MANAGE);
            ListView list = Program.UI.MainForm.FileListView;
            Assert.True(Web.Pump(() => list.Items.Cast<ListViewItem>().Any(i => i.Text == name)));
            ListViewItem group = list.Items.Cast<ListViewItem>().First(i => i.Text == name);
            // The group item is expected to show image 0.
            Assert.Equal(0, group.ImageIndex);
            // The group items are painted before the group is entered and the member items after
            // it, so the owner draw runs on both kinds.
            Paint(list);
            group.Selected = true;
            Program.MainController.DoAction(ActionConstant.ACTION_GROUP_MEMBER_LIST);
            // The group's member must appear in the list once the group is entered.
            Assert.True(Web.Pump(() => list.Items.Cast<ListViewItem>().Any(i => i.Text == "李四")), "the member is listed");
            Paint(list);
        }

        /// Draws each item as the list's paint does, through the window's owner draw (fileListView_DrawItem), which must draw items that hold no file.
        static void Paint(ListView list)
        {
            // OnDrawItem is protected, so reflection calls it for each item with a Graphics over
            // an off-screen bitmap the size of the list. Nothing is shown; only the draw handler
            // runs.
            using (System.Drawing.Bitmap b = new System.Drawing.Bitmap(list.Width, list.Height))
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(b))
                foreach (ListViewItem i in list.Items)
                    typeof(ListView).GetMethod("OnDrawItem", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                        .Invoke(list, new object[] { new DrawListViewItemEventArgs(g, i, i.Bounds, i.Index, 0) });
        }

        /// Opening a file (action 6) downloads it into the cache folder of the user.
        [Fact]
        public void OpenedFileIsDownloadedIntoTheUsersCache()
        {
            OpenAsImClient();
            Program.Instance.DoAction(ActionConstant.BTN_MY_CLOUD_FILE);
            string name = "打开" + Guid.NewGuid().ToString("N").Substring(0, 6) + ".txt", file = Path.Combine(Path.GetTempPath(), name);
            File.WriteAllText(file, "缓存");
            Program.MainController.DoAction(ActionConstant.ACTION_FILE_FLODER_DARGUPLOAD, new[] { file });
            ListView list = Program.UI.MainForm.FileListView;
            Assert.True(Web.Pump(() => list.Items.Cast<ListViewItem>().Any(i => i.Text == name)));
            ListViewItem item = list.Items.Cast<ListViewItem>().First(i => i.Text == name);
            list.SelectedItems.Clear();
            item.Selected = true;
            // No program opens a .txt here; its "提示" box is closed by a timer.
            Timer closer = new Timer { Interval = 200 };
            closer.Tick += (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Text == "提示").ToList()) f.Close(); };
            closer.Start();
            Program.MainController.DoAction(ActionConstant.ACTION_FILE_EDIT, item.Tag);
            // The cache folder comes from the logged-in user's UserDefaultFilePath.
            string cache = Program.MainController.UserInfo.UserDefaultFilePath;
            // Subfolders are searched too, and the file must match by both name and content.
            Assert.True(Web.Pump(() => Directory.Exists(cache) && Directory.GetFiles(cache, name, SearchOption.AllDirectories).Any(f => File.ReadAllText(f) == "缓存")));
            // One more second of pumping lets the timer close a late box before it is stopped.
            Web.Pump(() => false, 1000);
            closer.Stop();
        }

        /// The notice menu's buttons send 93 (with a parameter) and 94; 93 without one (the tab strip) must load too.
        [Fact]
        public void NoticeMenuButtonsSwitchBetweenNoticesAndReminders()
        {
            OpenAsImClient();
            Program.Instance.DoAction(ActionConstant.BTN_HOME);
            Control menu = Program.UI.MainForm.MainMenubar.MenuNotice;
            // Clicking by control name runs the buttons' own handlers, just as the menu would.
            Click(menu, "btn_reminding");
            Assert.Equal(WorkSpaceEnum.HOME_REMIND, Program.MainController.CurrentWorkspace);
            Click(menu, "btn_notice");
            Assert.Equal(WorkSpaceEnum.HOME_NOTICE, Program.MainController.CurrentWorkspace);
            // These direct actions carry no parameter, as the tab strip sends them, and the last
            // one must still land on notices.
            Program.MainController.DoAction(ActionConstant.BTN_HOME_REMIND);
            Program.MainController.DoAction(ActionConstant.BTN_HOME_NOTICE);
            Assert.Equal(WorkSpaceEnum.HOME_NOTICE, Program.MainController.CurrentWorkspace);
        }

        internal static void Click(Control root, string name)
        {
            // Find searches all nested children, and Single requires exactly one control with the
            // name.
            Control c = root.Controls.Find(name, true).Single();
            // OnClick is protected, so reflection raises the Click event without a real mouse
            // event.
            typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(c, new object[] { EventArgs.Empty });
        }
    }
}
