using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using MobileCloud;
using MobileCloud.Dialog;
using MobileCloud.Message;
using Newtonsoft.Json.Linq;
using Xunit;

namespace MobileCloud.Tests
{
    /// The dialogs and uploads the cloud window's jobs reach: copy, received files, library folders, the user picker.
    public class DialogsAndUploadsTests
    {
        static string Tag() { return Guid.NewGuid().ToString("N").Substring(0, 6); }

        static string Ids(JObject u) { return "&userId=" + u["userId"] + "&sessionId=" + u["sessionId"]; }

        static string CreateMine(string name, int type) { return CreateIn(CloudWindowTests.user, name, type); }

        static string CreateIn(JObject u, string name, int type = 0)
        {
            return (string)Web.Call("/personalcontrol/create?fileName=" + Uri.EscapeDataString(name) + Ids(u), "&ownerId=" + u["userId"] + "&ownerType=0&type=" + type + "&parentId=&path=")["data"]["id"];
        }

        static ListViewItem Listed(string name)
        {
            ListView list = Program.UI.MainForm.FileListView;
            Web.Pump(() => list.Items.Cast<ListViewItem>().Any(i => i.Text == name));
            return list.Items.Cast<ListViewItem>().First(i => i.Text == name);
        }

        /// 电子文库 lists the seed's two libraries; a click on the tile of 公司制度库 (zhangsan manages it) opens it.
        internal static void EnterTheCompanyLibrary()
        {
            Program.Instance.DoAction(ActionConstant.BTN_ENTERPRISEFLIE);
            var tiles = (GalroFen.ComView.NorsarelFlowPanel)typeof(EnterpriseLibrary.EpLibListView).GetField("flowLayoutPanel", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .GetValue(Program.UI.MainForm.EpLibListView);
            Assert.True(Web.Pump(() => tiles.Datalist.OfType<EnterpriseLibrary.EplibItemNew>().Any(t => t.GetData().libName == "公司制度库")));
            EnterpriseLibrary.EplibItemNew tile = tiles.Datalist.OfType<EnterpriseLibrary.EplibItemNew>().First(t => t.GetData().libName == "公司制度库");
            typeof(EnterpriseLibrary.EplibItemNew).GetMethod("EplibItemNew_Click", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(tile, new object[] { tile, EventArgs.Empty });
            Assert.True(Web.Pump(() => Program.MainController.CurrentWorkspace == WorkSpaceEnum.ENTERPRISE_LIB_FILE_LIST));
        }

        static T Find<T>(Control root, string name) where T : Control { return (T)root.Controls.Find(name, true).Single(); }

        /// Runs the action while a timer answers the "提示" boxes it opens; returns their texts.
        internal static List<string> AnsweringPrompts(Action action)
        {
            List<string> texts = new List<string>();
            Timer closer = new Timer { Interval = 200 };
            closer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Text == "提示").ToList())
                {
                    texts.AddRange(f.Controls.OfType<Label>().Select(l => l.Text));
                    f.Close();
                }
            };
            closer.Start();
            try { action(); } finally { closer.Stop(); }
            return texts;
        }

        /// 复制 (action 8) opens MoveCopyDialog on the user's folders; a file and a folder are copied into the chosen one.
        [Fact]
        public void CopyPutsAFileAndAFolderIntoTheChosenFolder()
        {
            CloudWindowTests.OpenAsImClient();
            string tag = Tag(), target = CreateMine("目标" + tag, 0);
            CreateMine("文件夹" + tag, 0);
            CreateMine("文件" + tag + ".txt", 1);
            Program.Instance.DoAction(ActionConstant.BTN_MY_CLOUD_FILE);
            Listed("文件夹" + tag).Selected = true;
            Listed("文件" + tag + ".txt").Selected = true;
            Program.MainController.DoAction(ActionConstant.ACTION_FILE_COPY);

            MoveCopyDialog dialog = Application.OpenForms.OfType<MoveCopyDialog>().Last();
            TreeView tree = Find<TreeView>(dialog, "treeView_cloudfile");
            Func<TreeNode> node = () => tree.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).FirstOrDefault(n => n.Text == "目标" + tag);
            Assert.True(Web.Pump(() => node() != null), "the folders are listed");
            tree.SelectedNode = node();
            Find<Button>(dialog, "btnOK").PerformClick();

            string list = "/personalcontrol/userfilelist?ownerId=" + CloudWindowTests.user["userId"] + "&ownerType=0&parentId=" + target + "&path=system:root:normal&start=-1&limit=-1&order=fileName&asc=asc" + Ids(CloudWindowTests.user);
            Assert.True(Web.Pump(() => ((JArray)Web.Call(list)["data"]).Select(f => (string)f["fileName"]).OrderBy(n => n)
                .SequenceEqual(new[] { "文件" + tag + ".txt", "文件夹" + tag }.OrderBy(n => n))), "both are copied on the server");
        }

        /// 接收文件 → the item menu's 另存 (offered for a received file, 存为新文件夹 is not) saves a file sent by lisi with its content from the
        /// received-file path; once the sender deleted it, 下载 of it fails and its transfer row says so.
        [Fact]
        public void ReceivedFileIsSavedWithItsContentAndAFailedOneSaysSo()
        {
            CloudWindowTests.OpenAsImClient();
            JObject lisi = Web.Login("lisi");
            string name = "收到" + Tag() + ".txt", local = Path.Combine(Path.GetTempPath(), name);
            File.WriteAllText(local, "发送的内容");
            string fileId = Upload(lisi, "/personalcontrol/uploadByBreakPos?", "parentId", "0", "", local);
            string fftId = (string)Web.Call("/FFTShare/createFFTForFileIds?fileIds=" + fileId + "&userIds=" + CloudWindowTests.user["userId"] + Ids(lisi))["data"]["id"];

            Program.Instance.DoAction(ActionConstant.BIN_FILE_MYRECYEVE, "", -1, -1, "");
            string saveDir = Path.Combine(Path.GetTempPath(), "received-" + Tag());
            // The save dialog offers the cache folder; the other tests keep the user's own.
            string cache = Program.CACHE_LOCATION;
            try
            {
                Program.CACHE_LOCATION = saveDir;
                ListViewItem item = Listed(name);
                ToolStripItem[] menu = ReceivedItemMenu(item);
                Assert.True(menu.Single(i => i.Text == "另存").Visible);
                Assert.False(menu.Single(i => i.Text == "存为新文件夹").Visible);
                menu.Single(i => i.Text == "另存").PerformClick();
                List<string> said = AnsweringPrompts(() => { Application.OpenForms.OfType<FileSaveDialog>().Last().AcceptButton.PerformClick(); Web.Pump(() => File.Exists(Path.Combine(saveDir, name)), 20000); Web.Pump(() => false, 1000); });
                Assert.Equal("发送的内容", File.ReadAllText(Path.Combine(saveDir, name)));
                Assert.Contains(said, t => t.Contains("文件另存成功"));

                // The list is reloaded after the save; the sender then deletes the transfer.
                Web.Pump(() => Listed(name) != item);
                Listed(name).Selected = true;
                Web.Call("/FFTShare/deleteFFTShare?outerIds=" + fftId + Ids(lisi));
                File.Delete(Path.Combine(saveDir, name));
                Program.MainController.DoAction(ActionConstant.ACTION_FILE_DOWNLOAD);
                Application.OpenForms.OfType<FileSaveDialog>().Last().AcceptButton.PerformClick();
                FileTransfer.TransferTask task = Program.MainController.FileTransferManage.TransferTaskList.Last(t => t.LocalPath == Path.Combine(saveDir, name));
                Assert.True(Web.Pump(() => task.RusultType == FileTransfer.RusultTypeEnum.FailedUnknowReason, 20000));
                Assert.StartsWith("传输失败", task.TaskView.Controls.Find("labelFailed", true)[0].Text);
                Assert.False(File.Exists(Path.Combine(saveDir, name)));
            }
            finally { Program.CACHE_LOCATION = cache; }
        }

        /// The received item's menu, as a right click on the selected item shows it.
        static ToolStripItem[] ReceivedItemMenu(ListViewItem item)
        {
            item.Selected = true;
            typeof(Control).GetMethod("OnMouseClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(item.ListView, new object[] { new MouseEventArgs(MouseButtons.Right, 1, item.Bounds.X + 5, item.Bounds.Y + 5, 0) });
            return Program.UI.MainForm.MainMenubar.MenuRecieve.FilePopmenu.Items.Cast<ToolStripItem>().ToArray();
        }

        /// A folder `name` under `parent` holding a.txt and 子/b.txt (each file's text names it), made by a section's own create and
        /// upload calls; `key` names the parent there (parentId, or the library's parentNodeId).
        static string FolderOfTwo(JObject u, string create, string upload, string key, string ownerType, string parent, string name)
        {
            Func<string, string, string> folder = (n, p) => (string)Web.Call(create + "fileName=" + Uri.EscapeDataString(n) + Ids(u), "&ownerId=" + u["userId"] + "&ownerType=" + ownerType + "&type=0&path=&" + key + "=" + p)["data"]["id"];
            Action<string, string> file = (n, p) =>
            {
                string local = Path.Combine(Path.GetTempPath(), Tag(), n);
                Directory.CreateDirectory(Path.GetDirectoryName(local));
                File.WriteAllText(local, name + "/" + n);
                Upload(u, upload, key, ownerType, p, local);
            };
            string top = folder(name, parent);
            file("a.txt", top);
            file("b.txt", folder("子", top));
            return top;
        }

        /// A FolderOfTwo `name` in from's 工作云盘, sent to `to` as a client sends it (createFFTForFileIds); returns the reply's data.
        static JToken SentFolder(JObject from, JObject to, string name)
        {
            return Web.Call("/FFTShare/createFFTForFileIds?fileIds=" + FolderOfTwo(from, "/personalcontrol/create?", "/personalcontrol/uploadByBreakPos?", "parentId", "0", "", name)
                + "&userIds=" + to["userId"] + Ids(from))["data"];
        }

        /// Uploads the local file under `parent` by a section's upload call (`key` names the parent there); returns its id.
        static string Upload(JObject u, string upload, string key, string ownerType, string parent, string local)
        {
            using (WebClient c = new WebClient())
                return (string)JObject.Parse(System.Text.Encoding.UTF8.GetString(c.UploadFile(Web.Base + upload + key + "=" + parent + "&ownerId=" + u["userId"] + "&ownerType=" + ownerType
                    + "&path=system:root:normal&fileName=" + Uri.EscapeDataString(Path.GetFileName(local)) + "&size=" + new FileInfo(local).Length + "&breakpos=0&hash="
                    + Util.GetMD5HashFromFile(local) + "&needReplace=true" + Ids(u), local)))["data"]["id"];
        }

        static bool HoldsBoth(string dir, string name)
        {
            string a = Path.Combine(dir, name, "a.txt"), b = Path.Combine(dir, name, "子", "b.txt");
            try { return File.Exists(a) && File.Exists(b) && File.ReadAllText(a) == name + "/a.txt" && File.ReadAllText(b) == name + "/b.txt"; }
            catch (IOException) { return false; }                       // a file still being written
        }

        /// 下载 of a folder outside 工作云盘 lists and fetches it by its section's own calls, so every file arrives, the subfolder's too:
        /// a folder lisi sent, a folder in lisi's share and one in the safe box through the save dialog (文件另存成功 once the folder
        /// is saved), and a library folder through the library's 下载, which asks for the folder to save into.
        [Fact]
        public void FoldersOutsideTheWorkDriveAreDownloadedWithEveryFile()
        {
            CloudWindowTests.OpenAsImClient();
            JObject me = CloudWindowTests.user, lisi = Web.Login("lisi");
            string tag = Tag(), saveDir = Path.Combine(Path.GetTempPath(), "folders-" + tag), cache = Program.CACHE_LOCATION;
            Func<string, ListViewItem> pick = name =>
            {
                Web.Pump(() => false, 300);                              // a second reply of the same list may still come
                ListViewItem item = Listed(name);
                item.Selected = true;
                return item;
            };
            Action<string> save = name =>
            {
                pick(name);
                Program.MainController.DoAction(ActionConstant.ACTION_FILE_DOWNLOAD);
                List<string> said = AnsweringPrompts(() => { Application.OpenForms.OfType<FileSaveDialog>().Last().AcceptButton.PerformClick(); Web.Pump(() => HoldsBoth(saveDir, name)); Web.Pump(() => false, 1000); });
                Assert.True(HoldsBoth(saveDir, name), name + " is saved with both files");
                Assert.Contains(said, t => t.Contains("文件另存成功"));
            };
            try
            {
                Program.CACHE_LOCATION = saveDir;
                SentFolder(lisi, me, "收夹" + tag);
                Program.Instance.DoAction(ActionConstant.BIN_FILE_MYRECYEVE, "", -1, -1, "");
                save("收夹" + tag);

                string shared = CreateIn(lisi, "共享" + tag);
                FolderOfTwo(lisi, "/personalcontrol/create?", "/personalcontrol/uploadByBreakPos?", "parentId", "0", shared, "享夹" + tag);
                Web.Call("/fileShare/createFileShare?fileId=" + shared + "&fileShares=" + Uri.EscapeDataString("[{\"targetId\":\"" + me["userId"] + "\",\"permission\":\"11111\"}]") + Ids(lisi));
                Program.MainController.DoAction(ActionConstant.BTN_SHARE_CENTER);
                Program.MainController.DoAction(ActionConstant.ACTION_FILE_EDIT, pick("共享" + tag).Tag);
                save("享夹" + tag);

                Web.Call("/secretCabDeploy/loginSafeBox?passWd=" + Util.GetMd5Hash("888888") + Ids(me));
                FolderOfTwo(me, "/secretCabFile/createFile?", "/personalcontrol/uploadByBreakPos?", "parentId", "3", "", "柜夹" + tag);
                Program.MainController.DoAction((int)ClientMessage.ActionType.SAFEBOX_MY_FILE);
                save("柜夹" + tag);
            }
            finally { Program.CACHE_LOCATION = cache; }

            string root = (string)Web.Call("/company/getCompanyTree?nodeId=" + Ids(me))["data"].First(l => (string)l["fileName"] == "公司制度库")["nodeId"];
            FolderOfTwo(me, "/company/createFile?", "/company/uploadCompanyFile?", "parentNodeId", "1", root, "库夹" + tag);
            EnterTheCompanyLibrary();
            pick("库夹" + tag);
            Program.MainController.DoAction((int)ActType.ACTION_DOWNLOAD);
            // The folder dialog runs on its own thread; its first node is the desktop folder.
            Form browse = null;
            Assert.True(Web.Pump(() => (browse = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Browse For Folder")) != null));
            browse.Invoke((MethodInvoker)(() => { TreeView tree = browse.Controls.OfType<TreeView>().Single(); tree.SelectedNode = tree.Nodes[0]; browse.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick(); }));
            Assert.True(Web.Pump(() => HoldsBoth(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), "库夹" + tag)), "the library folder is saved with both files");
        }

        /// 查看文件目录 in a chat (001's openFTP: action 105 with the message's FFT folder, relation id and link type) lists the folder
        /// lisi sent; 下载 of a file there saves it with its content.
        [Fact]
        public void FileInAFolderSentInTheChatIsDownloaded()
        {
            CloudWindowTests.OpenAsImClient();
            JObject lisi = Web.Login("lisi");
            string name = "聊夹" + Tag(), saveDir = Path.Combine(Path.GetTempPath(), "chat-" + Tag()), cache = Program.CACHE_LOCATION;
            JToken sent = SentFolder(lisi, CloudWindowTests.user, name)["fftRelationInfos"][0];
            try
            {
                Program.CACHE_LOCATION = saveDir;
                Program.Instance.DoAction(105, new[] { (string)sent["fileId"], (string)sent["id"], "1" });
                Listed("a.txt").Selected = true;
                Program.MainController.DoAction(ActionConstant.ACTION_FILE_DOWNLOAD);
                List<string> said = AnsweringPrompts(() => { Application.OpenForms.OfType<FileSaveDialog>().Last().AcceptButton.PerformClick(); Web.Pump(() => File.Exists(Path.Combine(saveDir, "a.txt"))); Web.Pump(() => false, 1000); });
                Assert.Equal(name + "/a.txt", File.ReadAllText(Path.Combine(saveDir, "a.txt")));
                Assert.Contains(said, t => t.Contains("文件另存成功"));
            }
            finally { Program.CACHE_LOCATION = cache; }
        }

        /// The chat's open-folder for a folder the user sent (001's openFile: action 104 with the FFT folder) lists it, and a
        /// subfolder double-clicked there lists its own files.
        [Fact]
        public void FolderSentInTheChatOpensItsSubfolder()
        {
            CloudWindowTests.OpenAsImClient();
            JToken fft = SentFolder(CloudWindowTests.user, Web.Login("lisi"), "送夹" + Tag());
            Program.Instance.DoAction(104, new object[] { (string)fft["fileId"] });
            ListViewItem sub = Listed("子");
            sub.Selected = true;
            Program.MainController.DoAction(ActionConstant.ACTION_FILE_EDIT, sub.Tag);
            Assert.True(Web.Pump(() => Program.UI.MainForm.FileListView.Items.Cast<ListViewItem>().Any(i => i.Text == "b.txt")), "the subfolder's file is listed");
        }

        /// 存为新文件夹 of a folder lisi sent puts it, with its files, into the user's 工作云盘 as a new folder; the list is then shown again.
        [Fact]
        public void ReceivedFolderIsSavedAsANewFolderInTheWorkDrive()
        {
            CloudWindowTests.OpenAsImClient();
            JObject me = CloudWindowTests.user, lisi = Web.Login("lisi");
            string name = "存为" + Tag();
            SentFolder(lisi, me, name);
            Program.Instance.DoAction(ActionConstant.BIN_FILE_MYRECYEVE, "", -1, -1, "");
            Web.Pump(() => false, 300);
            ListViewItem item = Listed(name);
            ToolStripItem save = ReceivedItemMenu(item).Single(i => i.Text == "存为新文件夹");
            Assert.True(save.Visible);
            save.PerformClick();

            Func<string, JArray> list = parent => (JArray)Web.Call("/personalcontrol/userfilelist?ownerId=" + me["userId"] + "&ownerType=0&parentId=" + parent + "&path=system:root:normal&start=-1&limit=-1&order=fileName&asc=asc" + Ids(me))["data"];
            JToken copy = null;
            Assert.True(Web.Pump(() => (copy = list("").FirstOrDefault(f => (string)f["fileName"] == name)) != null), "the folder is in 工作云盘");
            JArray inside = list((string)copy["id"]);
            Assert.Contains(inside, f => (string)f["fileName"] == "a.txt");
            Assert.Contains(list((string)inside.First(f => (string)f["fileName"] == "子")["id"]), f => (string)f["fileName"] == "b.txt");
            Assert.True(Web.Pump(() => Listed(name) != item), "the received list is shown again");
        }

        /// A folder with a subfolder dropped on the enterprise library (the manager's) is created and uploaded there, and opens there.
        [Fact]
        public void FolderUploadedIntoTheLibraryOpensThere()
        {
            CloudWindowTests.OpenAsImClient();
            string tag = Tag(), dir = Path.Combine(Path.GetTempPath(), "文库目录" + tag);
            Directory.CreateDirectory(Path.Combine(dir, "子目录"));
            File.WriteAllText(Path.Combine(dir, "子目录", "内层.txt"), "inner");
            EnterTheCompanyLibrary();
            Web.Pump(() => false, 500);

            Program.MainController.DoAction(ActionConstant.ACTION_FILE_FLODER_DARGUPLOAD, new[] { dir });
            ListViewItem folder = Listed("文库目录" + tag);
            folder.Selected = true;
            AnsweringPrompts(() => { Program.MainController.DoAction(ActionConstant.ACTION_FILE_EDIT, folder.Tag); Listed("子目录").Selected = true; });
            Program.MainController.DoAction(ActionConstant.ACTION_FILE_EDIT, Listed("子目录").Tag);
            Assert.Equal(WorkSpaceEnum.ENTERPRISE_LIB_FILE_LIST, Program.MainController.CurrentWorkspace);
            Assert.Equal("1", ((NorsarelFileInfo)Listed("内层.txt").Tag).OwnerType);
        }

        /// lisi (not the library's manager) opens a library folder and deselects before its list arrives: the detail panel must not throw.
        [Fact]
        public void NonManagerDeselectsWhileALibraryFolderOpens()
        {
            CloudWindowTests.OpenAsImClient();
            JObject zhang = CloudWindowTests.user, lisi = Web.Login("lisi");
            string name = "节点" + Tag();
            EnterTheCompanyLibrary();
            Web.Call("/company/createFile?fileName=" + Uri.EscapeDataString(name) + Ids(zhang), "&type=0&parentNodeId=" + Program.UI.MainForm.MainMenubar.MenuEpLibFile.EpLibData.libNodeId + "&path=&ownerType=1");
            Program.Instance.SetUserInfo((string)lisi["userId"], "lisi", (string)lisi["sessionId"], (string)lisi["userName"], 0, "", "", "");
            try
            {
                Program.Instance.DoAction(ActionConstant.BTN_MY_CLOUD_FILE);
                EnterTheCompanyLibrary();
                ListViewItem folder = Listed(name);
                folder.Selected = true;
                Program.MainController.DoAction(ActionConstant.ACTION_FILE_EDIT, folder.Tag);
                Program.MainController.DoAction((int)ClientMessage.ActionType.SELECTED_CHANGED, new List<object>());
                Assert.False(Program.UI.MainForm.EplibDetailPanel.Controls.Find("btn_notify", true).Single().Visible);
            }
            finally
            {
                Program.Instance.SetUserInfo((string)zhang["userId"], "zhangsan", (string)zhang["sessionId"], (string)zhang["userName"], 0, "", "", "");
            }
        }

        /// The user picker of 创建新协作 shows the department tree with every colleague, and returns the checked ones.
        [Fact]
        public void CooperationUserPickerListsEveryColleague()
        {
            CloudWindowTests.OpenAsImClient();
            Program.MainController.DoAction((int)ClientMessage.ActionType.GET_COOPERATION_LIST, true);
            SelectUserDialog picker = new SelectUserDialog();
            picker.Show();
            TreeView tree = Find<TreeView>(picker, "treeView_user");
            Func<IEnumerable<TreeNode>> users = () => All(tree.Nodes).Where(n => ((com.DepartmetnTreeNode)n.Tag).nodeType == 4);
            Assert.True(Web.Pump(() => users().Count() == 5), "every seed user is listed");
            users().Single(n => n.Text == "王芳").Checked = true;
            Assert.Equal("王芳", picker.GetSelectUserInfo().Single().name);
            picker.Close();
        }

        /// 快传FFT (action 34) → 高级选项 → 文件转发: a click on 李四's box ticks him, and 确定 sends the file into lisi's received files.
        [Fact]
        public void FftToATickedUserArrivesInTheirReceivedFiles()
        {
            CloudWindowTests.OpenAsImClient();
            JObject lisi = Web.Login("lisi");
            string name = "转发" + Tag() + ".txt";
            CreateMine(name, 1);
            Program.Instance.DoAction(ActionConstant.BTN_MY_CLOUD_FILE);
            Listed(name).Selected = true;
            Program.MainController.DoAction(34);
            ftpSetDialog settings = Application.OpenForms.OfType<ftpSetDialog>().Last();
            // The picker is modal: a timer clicks 李四's box there as the mouse does, then 确定 (or closes it when 李四 is not listed in 20 s).
            Timer picker = new Timer { Interval = 200 };
            int waits = 0;
            string counted = null;
            picker.Tick += (s, e) =>
            {
                SendFFTFileDlg send = Application.OpenForms.OfType<SendFFTFileDlg>().LastOrDefault();
                DataGridView grid = send == null ? null : Find<DataGridView>(send, "dgv");
                if (grid == null || !grid.Rows.Cast<DataGridViewRow>().Any(r => (string)r.Cells["userName"].Value == "李四")) { if (send != null && ++waits > 100) send.Close(); return; }
                picker.Stop();
                System.Drawing.Rectangle box = grid.GetCellDisplayRectangle(0, grid.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells["userName"].Value == "李四").Index, false);
                foreach (string on in new[] { "OnMouseDown", "OnMouseUp", "OnMouseClick" })
                    typeof(DataGridView).GetMethod(on, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                        .Invoke(grid, new object[] { new MouseEventArgs(MouseButtons.Left, 1, box.X + box.Width / 2, box.Y + box.Height / 2, 0) });
                counted = Find<Control>(send, "cbSelectUser").Text;
                Find<Button>(send, "btnOk").PerformClick();
            };
            picker.Start();
            Func<bool> received = () => ((JArray)Web.Call("/FFTShare/getReceiveFFT?start=0&limit=0&order=receiveTime&asc=desc" + Ids(lisi))["data"]).Any(r => (string)r["fileName"] == name);
            AnsweringPrompts(() => { Find<Button>(settings, "btnOk").PerformClick(); Web.Pump(received); });
            picker.Stop();
            Assert.True(received(), "lisi received the file");
            Assert.Equal("只显示已勾选用户(1)", counted);
        }

        /// Two uploads and a download (an opened file) go through the transfer queue; the window opened from the status bar lists all three under 传输完成.
        [Fact]
        public void FinishedTransfersAreListedInTheTransferWindow()
        {
            CloudWindowTests.OpenAsImClient();
            Program.Instance.DoAction(ActionConstant.BTN_MY_CLOUD_FILE);
            string tag = Tag();
            string[] files = { Path.Combine(Path.GetTempPath(), "传一" + tag + ".txt"), Path.Combine(Path.GetTempPath(), "传二" + tag + ".txt") };
            foreach (string f in files) File.WriteAllText(f, tag);
            Program.MainController.DoAction(ActionConstant.ACTION_FILE_FLODER_DARGUPLOAD, files);
            Listed(Path.GetFileName(files[1]));
            ListViewItem opened = Listed(Path.GetFileName(files[0]));
            Program.UI.MainForm.FileListView.SelectedItems.Clear();
            opened.Selected = true;
            Func<IEnumerable<FileTransfer.CompleteTask>, int> ours = tasks => tasks.Count(t => t.FileName.Contains(tag));
            // No program opens a .txt here: its "提示" box is answered.
            AnsweringPrompts(() => { Program.MainController.DoAction(ActionConstant.ACTION_FILE_EDIT, opened.Tag); Web.Pump(() => ours(Program.MainController.FileTransferManage.CompleteTaskList) == 3); });
            // The window that the transfers showed closes by itself; the status bar opens a new one.
            Web.Pump(() => false, 1500);
            foreach (Form f in Application.OpenForms.OfType<FileTransfer.DownUploadFile>().ToList()) f.Close();
            CloudWindowTests.Click(Program.UI.MainForm.StatusPanel, "labelTransfer");
            FileTransfer.DownUploadFile window = Application.OpenForms.OfType<FileTransfer.DownUploadFile>().Single();
            TabControl tabs = window.Controls.OfType<TabControl>().Single();
            tabs.SelectedIndex = 1;
            Com.NorsarelFlowObjectView done = tabs.TabPages[1].Controls.OfType<Com.NorsarelFlowObjectView>().Single();
            Assert.True(Web.Pump(() => ours(done.Datalist.OfType<FileTransfer.CompleteTask>()) == 3), "both uploads and the download are listed");
            window.Close();
        }

        static IEnumerable<TreeNode> All(TreeNodeCollection nodes) { return nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(All(n.Nodes))); }
    }
}
