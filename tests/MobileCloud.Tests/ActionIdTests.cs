using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MobileCloud;
using Newtonsoft.Json.Linq;
using Xunit;

namespace MobileCloud.Tests
{
    /// Each sender's own action id (the number or name its button, menu or request uses) reaches the handler that does what
    /// the control says: the id goes in through the window's dispatch, the handler's request shows at the web stand-in.
    public class ActionIdTests : IDisposable
    {
        /// Each test leaves the window on 工作云盘, where the next one (of any class) starts. xunit disposes with no sync
        /// context: the window's is set again, so that the list's reply comes back on the window's thread.
        public void Dispose() { CloudWindowTests.OpenAsImClient(); Program.Instance.DoAction(79); Web.Pump(() => false, 1000); }

        /// <summary>
        /// Refreshed by every Open from MainController.UserInfo, so a later login within the run is
        /// picked up here too.
        /// </summary>
        static UserInfo me;
        /// <summary>
        /// Query fragment that Call adds to every request, so each request runs as the user the
        /// window is logged in as.
        /// </summary>
        static string Ids { get { return "userId=" + me.UserId + "&sessionId=" + me.SessionId; } }
        /// <summary>
        /// The main window's file list: the one list that Item, NewFile's upload path and the
        /// listing checks read.
        /// </summary>
        static ListView List { get { return Program.UI.MainForm.FileListView; } }
        /// <summary>
        /// Six hex digits from a fresh GUID ("N" gives 32 digits with no hyphens). The tag keeps
        /// each test's names distinct, so a lookup by name finds only the item this run made.
        /// </summary>
        static string Tag() { return Guid.NewGuid().ToString("N").Substring(0, 6); }

        /// The cloud window as 001 opens it after its login (once for all test classes), with 001's callback.
        static void Open()
        {
            // Runs on every Open, whichever test class ran before.
            CloudWindowTests.OpenAsImClient();
            // Set only when no callback exists yet, so every test after the first keeps the first
            // ImWindow.
            if (Program.IMFormCallback == null) Program.Instance.SetIMFormCallback(new ImWindow());
            // Read after OpenAsImClient, so the ids belong to the session that call leaves open.
            me = Program.MainController.UserInfo;
            // `notes` doubles as a once-only flag. The handler and the timer below are installed
            // by the first Open alone, and later calls return here after refreshing `me`.
            if (notes != null) return;
            // 001's Main catches what a window's event throws (as the member group's icon drawing does); so do the tests.
            Application.ThreadException += (s, e) => { };
            // An opened file finds no program to open it here, and each uploaded edit reports itself: both boxes are closed;
            // any other box left open for 3 s is answered, so that a test fails on its own assertion instead of hanging. The X
            // server here may ask the window itself to close while a dialog closes; its exit question is declined.
            var seen = new System.Collections.Generic.Dictionary<Form, DateTime>();
            // A Windows Forms timer ticks on the thread that pumps its messages, so it also fires
            // inside a modal dialog's loop and during Web.Pump.
            notes = new Timer { Interval = 200 };
            // Every 200 ms, each visible modal form is either declined, closed or answered,
            // according to the rules in the comment above.
            notes.Tick += (s, e) =>
            {
                // The forms are copied to a list first, because clicking a button or closing a
                // form changes OpenForms while the loop runs.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal).ToList())
                {
                    // Records when a box was first seen, so the 3 s limit runs from that moment.
                    // Entries are never removed.
                    if (!seen.ContainsKey(f)) seen[f] = DateTime.Now;
                    // Looked up before the checks below, because the last branch needs it. It is
                    // null for a box that has no 确定 button, and such a box is never answered.
                    Button ok = f.Controls.OfType<Button>().FirstOrDefault(b => b.Text == "确定");
                    // The exit question is checked first, so it is declined even though it may
                    // also have a 确定 button.
                    if (f.Text == "退出提示") f.Controls.OfType<Button>().First(b => b.Text == "取消").PerformClick();   // the tests never quit the window
                    else if (f.Controls.OfType<Label>().Any(l => l.Text.EndsWith("更新完成") || l.Text == "没有相应的应用程序打开此文件!")) f.Close();
                    else if (ok != null && DateTime.Now - seen[f] > TimeSpan.FromSeconds(3)) ok.PerformClick();
                }
            };
            // Started once for the whole run and never stopped.
            notes.Start();
        }
        /// <summary>
        /// Kept in a static field, which keeps the timer running and marks the handler as
        /// installed.
        /// </summary>
        static Timer notes;

        /// 001's main window as the cloud window calls it back (here it takes the calls and does nothing).
        class ImWindow : IActionCallback { public void ActionCallback(int requestType, params object[] results) { } }

        /// A dialog's owner that notes whether the dialog had closed when it was told OK.
        class Owner : MobileCloud.Model.IDialogCallback { public Form Dialog; public bool? ClosedWhenTold; public void DialogCallback(int dialogType, DialogResult dialogResult, params object[] results) { ClosedWhenTold = Dialog.IsDisposed; } }

        /// <summary>
        /// Joins the ids with "?" or "&amp;" depending on whether the path already has a query. For
        /// example, "/label/getLabels" becomes "/label/getLabels?userId=…&amp;sessionId=…", while
        /// "/x?a=1" becomes "/x?a=1&amp;userId=…&amp;sessionId=…".
        /// </summary>
        static JObject Call(string path, string body = null) { return Web.Call(path + (path.Contains("?") ? "&" : "?") + Ids, body); }
        /// <summary>
        /// Most replies carry their payload under "data"; the helpers below read that member alone.
        /// </summary>
        static JToken Data(string path, string body = null) { return Call(path, body)["data"]; }

        /// <summary>
        /// Makes an item in one of two ways. Without content it creates the item at the server
        /// directly and returns the id from the reply. With content it uploads a real file through
        /// the window and returns the id of the list item the upload produces. That second path
        /// puts the file into whatever folder the list currently shows.
        /// </summary>
        static string NewFile(string name, string parentId = "", string content = null)
        {
            // The type sent is 1 for a name that contains a dot and 0 otherwise. For example,
            // "链接ab12cd.txt" is sent with type 1 and "夹ab12cd" with type 0. The request body
            // begins with "&" after the fields given in the query.
            if (content == null)
                return (string)Data("/personalcontrol/create?fileName=" + Uri.EscapeDataString(name), "&ownerId=" + me.UserId + "&ownerType=0&type=" + (name.Contains(".") ? 1 : 0) + "&parentId=" + parentId + "&path=")["id"];
            // The local copy is written to the temp folder under the item's own name and is left
            // in place after the upload.
            string local = Path.Combine(Path.GetTempPath(), name);
            File.WriteAllText(local, content);
            // Goes through the window's drag-upload action, so the file goes wherever the window
            // is currently showing.
            Program.MainController.DoAction(ActionConstant.ACTION_FILE_FLODER_DARGUPLOAD, new[] { local });
            // Waits until the upload shows in the list, then takes the id from the item's Tag.
            return Item(name).Id;
        }

        /// Waits for the list item and selects it alone.
        static NorsarelFileInfo Item(string name)
        {
            // Fails the test with the item's name if the item never shows up.
            Assert.True(Web.Pump(() => List.Items.Cast<ListViewItem>().Any(i => i.Text == name)), name + " is listed");
            // Web.Pump with a condition that is never true serves as a plain timed wait, here 300
            // ms.
            Web.Pump(() => false, 300);                              // a second reply of the same list may still come
            // Clears the selection first, so the action that follows applies to this item only.
            List.SelectedItems.Clear();
            ListViewItem item = List.Items.Cast<ListViewItem>().First(i => i.Text == name);
            item.Selected = true;
            // The cast expects every list item's Tag to be a NorsarelFileInfo.
            return (NorsarelFileInfo)item.Tag;
        }

        /// <summary>
        /// Returns the most recently opened form of type T that passes `which`, or any form of type
        /// T when `which` is null. It waits up to 10 s and fails the test, naming the type, if no
        /// such form appears.
        /// </summary>
        static T Shown<T>(Func<T, bool> which = null) where T : Form
        {
            T f = null;
            // The assignment inside the condition keeps the form that was found, so it need not be
            // looked up a second time.
            Assert.True(Web.Pump(() => (f = Application.OpenForms.OfType<T>().LastOrDefault(x => which == null || which(x))) != null, 10000), typeof(T).Name + " opens");
            return f;
        }

        /// <summary>
        /// Searches all descendants of root. First throws when no control has that name.
        /// </summary>
        static Control Find(Control root, string name) { return root.Controls.Find(name, true).First(); }

        /// Answers the next (modal) box titled title with its 确定 button.
        static void Answer(string title)
        {
            // Each call answers exactly one box: the timer stops itself at the first match. It
            // must be armed before the action that opens the box, because a tick can only run
            // inside that box's modal loop. If no box with this title appears, the timer keeps
            // ticking.
            Timer t = new Timer { Interval = 150 };
            t.Tick += (s, e) =>
            {
                // Matches the title exactly and skips forms that are not shown.
                Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Text == title && x.Visible);
                if (f == null) return;
                t.Stop();
                f.Controls.OfType<Button>().First(b => b.Text == "确定").PerformClick();
            };
            t.Start();
        }

        /// Answers the open-file dialog that OpenFileDialogThread shows on its own thread.
        static void Pick(string path)
        {
            // Receives the found form from inside the condition below.
            Form d = null;
            // An earlier dialog's form may still be listed, its thread gone: only a shown one is answered, and without waiting.
            Assert.True(Web.Pump(() => (d = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "DialogForm" && f.Visible)) != null, 10000));
            // BeginInvoke posts the work to the dialog's own thread and returns at once, so the
            // test thread never waits on that thread.
            d.BeginInvoke(new MethodInvoker(() =>
            {
                // Only controls of exactly type ComboBox are considered, which leaves out any
                // derived combo boxes. The topmost of them receives the path.
                d.Controls.OfType<ComboBox>().Where(c => c.GetType() == typeof(ComboBox)).OrderBy(c => c.Top).First().Text = path;
                d.Controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
            }));
        }

        /// <summary>
        /// One share goes through its whole life: it is created through the input dialog, then
        /// closed, reopened, edited and deleted, and every step is confirmed at the server.
        /// </summary>
        [Fact]
        public void ShareIsCreatedClosedOpenedChangedAndDeleted()
        {
            Open();
            string name = "共享" + Tag();
            Program.Instance.DoAction(81);
            Program.MainController.DoAction(131);                    // 新建共享 (MenuShare)
            MobileCloud.Dialog.InputDialog input = Shown<MobileCloud.Dialog.InputDialog>();
            input.InputContent = name;
            input.AcceptButton.PerformClick();
            // Reads the share list again on each call and returns null once no share has the name;
            // the deletion check relies on that null.
            Func<JToken> share = () => Data("/fileShare/getAllFileShare?start=-1&limit=-1&order=cTime&asc=asc")["fileShareViews"].FirstOrDefault(s => (string)s["fileName"] == name);
            Assert.True(Web.Pump(() => share() != null), "the share is created");
            Item(name);
            // Armed before action 121, because that action's confirmation box blocks until it is
            // answered.
            Answer("关闭共享");
            Program.MainController.DoAction(121);
            // Status "1" is what this test expects after closing, and "0" after reopening.
            Assert.True(Web.Pump(() => (string)share()["status"] == "1"), "closed");
            Item(name);
            Program.MainController.DoAction(122);
            Assert.True(Web.Pump(() => (string)share()["status"] == "0"), "opened");
            Item(name);
            // Closes the member dialog from inside its own modal loop, and stops itself the first
            // time it finds one.
            Timer close = new Timer { Interval = 200 };
            close.Tick += (s, e) => { foreach (var d in Application.OpenForms.OfType<MobileCloud.Dialog.AddUserDlg>().ToList()) { close.Stop(); d.Close(); } };
            close.Start();
            Program.MainController.DoAction(127);                    // 修改共享: the share's member dialog
            // Action 127 returns only after its dialog has closed. A timer still running
            // afterwards therefore means no dialog appeared during the call.
            Assert.False(close.Enabled, "修改共享 opens the member dialog");
            Item(name);
            Answer("删除共享");
            Program.MainController.DoAction(123);
            Assert.True(Web.Pump(() => share() == null), "deleted");
        }

        /// <summary>
        /// A quick-share link is created, changed to a download link through the configure dialog,
        /// and then closed.
        /// </summary>
        [Fact]
        public void ShareLinkIsCreatedConfiguredAndClosed()
        {
            Open();
            string name = "链接" + Tag() + ".txt";
            Program.Instance.DoAction(79);
            // Created at the server, so the list refresh below is needed before the item can be
            // shown.
            string id = NewFile(name);
            Program.MainController.DoAction(ActionConstant.BTN_TOOLBAR_UPDATE);
            Item(name);
            Program.MainController.DoAction(14);                     // 快速分享
            MobileCloud.Dialog.ShareLinkDialog create = Shown<MobileCloud.Dialog.ShareLinkDialog>();
            // Finds the link for this file's id on every call, and returns null once the link is
            // gone.
            Func<JToken> link = () => ((JArray)Data("/share/showLink?start=0&limit=0&order=shareTime&asc=DESC")).FirstOrDefault(l => (string)l["fileId"] == id);
            Assert.True(Web.Pump(() => link() != null), "the link is saved");
            ((Button)Find(create, "btn_complete")).PerformClick();
            // The create dialog has to close before the configure dialog is looked for, since both
            // are ShareLinkDialogs.
            Assert.True(Web.Pump(() => !create.Visible));

            Program.Instance.DoAction(86);
            Item(name);
            Program.MainController.DoAction(187);                    // 配置链接 (MenuFileLink CreateLinkFrm)
            // Filtered by title, so that the earlier create dialog cannot be the one returned if
            // it is still listed.
            MobileCloud.Dialog.ShareLinkDialog edit = Shown<MobileCloud.Dialog.ShareLinkDialog>(d => d.Text == "配置分享链接");
            ((RadioButton)Find(edit, "radio_download")).PerformClick();
            ((Button)Find(edit, "btn_complete")).PerformClick();
            Assert.True(Web.Pump(() => (string)link()["outerLinkInfo"]["linkType"] == "1"), "the link is now a download link");

            Item(name);
            Program.MainController.DoAction(188);                    // 关闭链接
            Shown<MobileCloud.Dialog.CloseDialogLink>().AcceptButton.PerformClick();
            Assert.True(Web.Pump(() => link() == null), "the link is closed");
        }

        /// <summary>
        /// An FFT is created from the transfer bar, then configured, fed a file, closed, forwarded
        /// and deleted.
        /// </summary>
        [Fact]
        public void FftIsCreatedSetClosedForwardedAndDeleted()
        {
            Open();
            // The "&" in the name has to come through to the server unchanged, because the lookup
            // compares floadName with the name exactly.
            string name = "FFT&" + Tag();
            Program.DoChange_NewVersion(85, "", -1, -1, "");          // btn_FFT on the transfer bar
            Assert.Equal(WorkSpaceEnum.TRANSFER_FFT, Program.MainController.CurrentWorkspace);
            Assert.True(Program.UI.MainForm.MainFileManger.Enabled, "the transfer bar stays");
            Program.MainController.DoAction(180);                    // 新建FFT
            MobileCloud.Dialog.CreateFFTDialog create = Shown<MobileCloud.Dialog.CreateFFTDialog>();
            Find(create, "text_FFT_name").Text = name;
            ((CheckBox)Find(create, "check_allow_upload")).Checked = true;   // 允许上传, no 限时上传
            ((Button)Find(create, "btnOk")).PerformClick();
            // Looked up again on every call. It returns null once the FFT is gone.
            Func<JToken> fft = () => ((JArray)Data("/FFTShare/getShareFFT?order=outerLinkDate&asc=desc")).FirstOrDefault(f => (string)f["floadName"] == name);
            Assert.True(Web.Pump(() => fft() != null), "the FFT is created");

            Item(name);                                              // the list is reloaded at once
            Program.MainController.DoAction(181);                    // 设置
            MobileCloud.Dialog.CreateFFTDialog set = Shown<MobileCloud.Dialog.CreateFFTDialog>(d => d.Text == "配置FFT");
            ((CheckBox)Find(set, "check_visit_count")).Checked = true;
            Find(set, "text_visit_count").Text = "5";
            ((Button)Find(set, "btnOk")).PerformClick();
            // The visit count of 5 that was typed in comes back from the server as readNumber.
            Assert.True(Web.Pump(() => (string)fft()["readNumber"] == "5"));
            // No time limit was set on uploads, so uploadValidDate is expected to be empty.
            Assert.Equal("", (string)fft()["uploadValidDate"]);

            // The Owner records Dialog.IsDisposed at the moment it is called back. The assertion
            // below passes only if the OK callback came after the dialog had closed.
            Owner owner = new Owner();                               // 转入 a file by FFTSelectDialog
            var into = new MobileCloud.Dialog.FFTSelectDialog(NewFile("转入" + Tag() + ".txt")) { DlgCallback = owner };
            owner.Dialog = into;
            into.Show();
            // The combo box is filled asynchronously, so the test waits until this FFT's name
            // appears in it.
            Assert.True(Web.Pump(() => ((ComboBox)Find(into, "comboBox1")).Items.Contains(name)));
            ((ComboBox)Find(into, "comboBox1")).SelectedItem = name;
            // Calls the dialog's private OK handler through reflection, with a null sender.
            typeof(MobileCloud.Dialog.FFTSelectDialog).GetMethod("btnOk_Click", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(into, new object[] { null, EventArgs.Empty });
            Assert.True(Web.Pump(() => owner.ClosedWhenTold == true), "told OK once the file is in and the dialog closed");
            Item(name);
            Program.MainController.DoAction(182);                    // 关闭
            // A status of "1" is what this test takes to mean the FFT is closed.
            Assert.True(Web.Pump(() => (string)fft()["ftpStatus"] == "1"));

            Item(name);
            Form forward = null;
            Timer close = new Timer { Interval = 200 };
            // Keeps the forwarding form in `forward` and closes it from inside its modal loop.
            close.Tick += (s, e) => { forward = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "文件转发"); if (forward != null) { close.Stop(); forward.Close(); } };
            close.Start();
            Program.MainController.DoAction(MsgType.FILE_FWD);       // 转发 (MenuFFT)
            // IsType also fails when `forward` is still null, that is, when no forwarding form
            // opened.
            Assert.IsType<MobileCloud.Dialog.SendFFTFileDlg>(forward);

            Item(name);
            Answer("删除FFT");
            Program.MainController.DoAction(184);                    // 删除
            Assert.True(Web.Pump(() => fft() == null));
        }

        /// 二维码 (action 46) shows the selected file's QR code; once its window closes, the list is 工作云盘's again.
        [Fact]
        public void QrCodeWindowHandsTheWorkDriveBackWhenItCloses()
        {
            // The selected file's QR code window switches the workspace away, and closing it
            // brings back the personal document workspace.
            Open();
            string name = "二维码" + Tag() + ".txt";
            Program.Instance.DoAction(79);
            NewFile(name);
            Program.MainController.DoAction(ActionConstant.BTN_TOOLBAR_UPDATE);
            Item(name);
            Program.MainController.DoAction(MsgType.QRCODE_NEW_WINDOW);
            Assert.Equal(WorkSpaceEnum.QRCODE, Program.MainController.CurrentWorkspace);
            Shown<MobileCloud.Dialog.QrcodeForm>().Close();
            Assert.Equal(WorkSpaceEnum.PERSONAL_CENTER_MY_DOCUMENT, Program.MainController.CurrentWorkspace);
        }

        /// A file forwarded from a chat (001's forwardFile: sendFtpFileDlg with request 37) goes out to the chosen user, and the dialog closes.
        [Fact]
        public void FileForwardedFromAChatGoesOutAndItsDialogCloses()
        {
            Open();
            string name = "转发" + Tag() + ".txt";
            // Arguments as 001 passes them for a chat forward: the new file's id, request 37 and
            // two flags.
            var send = new MobileCloud.Dialog.sendFtpFileDlg(NewFile(name), 37, true, false);
            send.Show();
            ((ListView)Find(send, "listView_select")).Items.Add(new ListViewItem("李四") { Tag = new MobileCloud.com.DepartmetnTreeNode { id = "1002" } });
            // The private OK handler is called through reflection, the same way as for
            // FFTSelectDialog.
            typeof(MobileCloud.Dialog.sendFtpFileDlg).GetMethod("okbtn_Click", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(send, new object[] { null, EventArgs.Empty });
            Assert.True(Web.Pump(() => ((JArray)Data("/FFTShare/getShareFFT?order=outerLinkDate&asc=desc")).Any(f => (string)f["floadName"] == name)), "the FFT is created");
            Assert.True(Web.Pump(() => send.IsDisposed), "the dialog closes");
        }

        /// An FFT entered from its list (action 6) stays the FFT folder's place: a file dropped there is uploaded into its folder.
        [Fact]
        public void FileDroppedInAnEnteredFftGoesIntoItsFolder()
        {
            // An FFT is entered from the list, and a file uploaded there lands in the FFT's
            // folder.
            Open();
            string name = "FFT" + Tag();
            Program.DoChange_NewVersion(85, "", -1, -1, "");
            Program.MainController.DoAction(180);
            MobileCloud.Dialog.CreateFFTDialog create = Shown<MobileCloud.Dialog.CreateFFTDialog>();
            Find(create, "text_FFT_name").Text = name;
            ((Button)Find(create, "btnOk")).PerformClick();
            // The FFT's fileId is the folder that later uploads are expected to go into.
            string folder = Item(name).GetStringValueOfJson("fileId");
            // Passing the list item to the edit action enters it, as a double-click does.
            Program.MainController.DoAction(ActionConstant.ACTION_FILE_EDIT, Item(name));
            // The new FFT is empty, so an empty list together with the FFT-file workspace shows
            // that the window is inside it.
            Assert.True(Web.Pump(() => List.Items.Count == 0 && Program.MainController.CurrentWorkspace == WorkSpaceEnum.TRANSFER_FFT_FILE), "inside the FFT");
            // The content argument sends NewFile down its upload path, so the file goes into the
            // folder the window is showing.
            JToken file = Data("/personalcontrol/getFileInfo?fileId=" + NewFile("投入" + Tag() + ".txt", content: "投入的内容"));
            Assert.Equal(folder, (string)file["parentId"]);
            // An ownerType of "6" is what this test expects for a file placed inside an FFT.
            Assert.Equal("6", (string)file["ownerType"]);
        }

        /// <summary>
        /// A member group made at the server appears in the list, and its member manager opens for
        /// it.
        /// </summary>
        [Fact]
        public void MemberManagerOpensForTheSelectedGroup()
        {
            Open();
            string name = "成员组" + Tag();
            // The group is created at the server with member 1002 and is not made through the
            // window.
            Call("/groupManage/createNumberGroup?groupName=" + Uri.EscapeDataString(name), "&hasNumberGroup=false&userSiteIds=&groupIds=&userIds=1002");
            Program.Instance.DoAction(87);
            Assert.True(Web.Pump(() => List.Items.Cast<ListViewItem>().Any(i => i.Text == name)));
            // Selected directly, because Item would cast the item's Tag to NorsarelFileInfo.
            List.Items.Cast<ListViewItem>().First(i => i.Text == name).Selected = true;
            Program.MainController.DoAction(149);                    // 成员管理 (MenuGroup)
            Shown<MobileCloud.Dialog.GroupAddMemberDlg>().Close();
        }

        /// Runs the move/copy dialog that the action opened: picks the folder named target (or the root) and confirms.
        static void MoveCopyInto(string title, string target)
        {
            // Picks the dialog by its title, which differs between move, copy and taking files out
            // of the safe box.
            MobileCloud.Dialog.MoveCopyDialog d = Shown<MobileCloud.Dialog.MoveCopyDialog>(x => x.Text == title);
            TreeView tree = (TreeView)Find(d, "treeView_cloudfile");
            TreeNode node = null;
            // With a null target the first root node is used. Otherwise the folder is searched for
            // one level below the roots only, and the search waits until the tree has loaded it.
            Assert.True(Web.Pump(() => (node = target == null ? tree.Nodes.Cast<TreeNode>().FirstOrDefault() : tree.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).FirstOrDefault(n => n.Text == target)) != null));
            tree.SelectedNode = node;
            // Armed before OK, because confirming brings up a modal 提示信息 box.
            Answer("提示信息");
            ((Button)Find(d, "btnOK")).PerformClick();
        }

        /// <summary>
        /// Files are moved and copied into a folder, and a folder is taken out of the safe box into
        /// the root.
        /// </summary>
        [Fact]
        public void FilesAreMovedCopiedAndTakenOutOfTheSafeBox()
        {
            Open();
            string folder = "夹" + Tag(), moved = "移" + Tag() + ".txt", copied = "复" + Tag() + ".txt", safe = "柜" + Tag();
            string folderId = NewFile(folder), movedId = NewFile(moved);
            NewFile(copied);
            // Lists a folder's contents at the server. An empty parent gives the root, which the
            // safe-box check below relies on.
            Func<string, JArray> list = parent => (JArray)Data("/personalcontrol/userfilelist?ownerId=" + me.UserId + "&ownerType=0&parentId=" + parent + "&path=system:root:normal&start=-1&limit=-1&order=fileName&asc=asc");
            Program.Instance.DoAction(79);
            // Follows action 79, so the list shows the root folder, where the files were created.
            Item(moved);
            Program.MainController.DoAction(7);                      // 移动 (MenuCloudFile Tag 7)
            MoveCopyInto("移动", folder);
            Assert.True(Web.Pump(() => list(folderId).Any(f => (string)f["id"] == movedId)), "moved");
            // Refreshes after the move, so that the copied file is listed by the time Item looks
            // for it.
            Program.MainController.DoAction(ActionConstant.BTN_TOOLBAR_UPDATE);
            Item(copied);
            Program.MainController.DoAction(8);                      // 复制
            MoveCopyInto("复制", folder);
            Assert.True(Web.Pump(() => list(folderId).Any(f => (string)f["fileName"] == copied)), "copied");

            // The safe box is opened at the server with the MD5 hash of its password, before any
            // safe-box call is made.
            Call("/secretCabDeploy/loginSafeBox?passWd=" + Util.GetMd5Hash("888888"));
            // ownerType 3 creates the folder inside the safe box and not among the ordinary files.
            Call("/secretCabFile/createFile?fileName=" + Uri.EscapeDataString(safe), "&ownerId=" + me.UserId + "&ownerType=3&type=0&parentId=&path=");
            Program.MainController.DoAction((int)MobileCloud.Message.ClientMessage.ActionType.SAFEBOX_MY_FILE);
            Item(safe);
            Program.MainController.DoAction(ActionCmdEnum.ACTION_TRANSFER_PUBLIC);   // 转出安全文柜 (MenuSafeBox)
            // Null picks the tree's first root node as the destination.
            MoveCopyInto("转出文件安全柜", null);
            Assert.True(Web.Pump(() => list("").Any(f => (string)f["fileName"] == safe)), "taken out of the safe box");
        }

        [Fact]
        public void ListPasteCopiesOnTheServerAndExplorerPasteDownloads()
        {
            // A paste inside the list copies the file at the server, and a paste to a local folder
            // downloads it.
            Open();
            string folder = "目标" + Tag(), name = "粘贴" + Tag() + ".txt";
            Program.Instance.DoAction(79);
            string folderId = NewFile(folder);
            // Made with content, so the Explorer paste below has bytes to download and compare.
            string fileId = NewFile(name, "", "粘贴内容");
            NorsarelFileInfo file = Item(name);
            Program.MainController.DoAction(ActionConstant.ACTION_FILE_EDIT, Item(folder));
            // The paste below goes into whatever folder is current, so the test waits until the
            // window is inside the target folder.
            Assert.True(Web.Pump(() => Program.MainController.FileViewModel.CurrentParentId == folderId));
            Program.MainController.DoAction(26, fileId);                // 粘贴 in the list (CloudMainForm.pasteFile)
            Assert.True(Web.Pump(() => List.Items.Cast<ListViewItem>().Any(i => i.Text == name)), "the copy is listed");
            Assert.Contains((JArray)Data("/personalcontrol/userfilelist?ownerId=" + me.UserId + "&ownerType=0&parentId=" + folderId + "&path=system:root:normal&start=-1&limit=-1&order=fileName&asc=asc"),
                f => (string)f["fileName"] == name);

            string dir = Path.Combine(Path.GetTempPath(), "paste-" + Tag());
            Directory.CreateDirectory(dir);
            // The Explorer paste downloads whatever DownLoadFileList holds, so the list is set
            // before the action runs.
            Program.MainController.DownLoadFileList = new System.Collections.Generic.List<NorsarelFileInfo> { file };
            Program.MainController.DoAction((int)MobileCloud.Message.ClientMessage.ActionType.PAST_EAR_BANKUP, dir, null);   // Explorer paste
            // Passes only when the downloaded file holds exactly the content that was uploaded.
            Assert.True(Web.Pump(() => File.Exists(Path.Combine(dir, name)) && File.ReadAllText(Path.Combine(dir, name)) == "粘贴内容"));
        }

        [Fact]
        public void RecycleBinIsEnteredRestoredDeletedAndEmptied()
        {
            // Files deleted at the server are restored, deleted for good, and emptied from the
            // bin.
            Open();
            string a = "回收A" + Tag() + ".txt", b = "回收B" + Tag() + ".txt";
            string idA = NewFile(a), idB = NewFile(b);
            // Both files go to the bin in one request; their ids are joined by a comma in the
            // body.
            Call("/personalcontrol/deleteToRecyle?ownerId=" + me.UserId + "&ownerType=0", "&fileId=" + idA + "," + idB);
            Func<JArray> bin = () => (JArray)Data("/personalcontrol/getRecycleFiles?start=0&limit=0&order=fileName&asc=ASC");
            Program.DoChange_NewVersion(90);                          // 回收站 (UserInfoControl)
            Item(a);
            Program.MainController.DoAction(157);                    // 恢复
            Func<string, bool> listed = n => List.Items.Cast<ListViewItem>().Any(i => i.Text == n);
            // Both the server's bin and the window's list must stop showing the file.
            Assert.True(Web.Pump(() => !bin().Any(f => (string)f["fileName"] == a) && !listed(a)), "restored");
            Item(b);
            Answer("删除提示");
            Program.MainController.DoAction(158);                    // 彻底删除
            Assert.True(Web.Pump(() => !bin().Any(f => (string)f["fileName"] == b) && !listed(b)), "deleted");
            // File a came back on restore and goes to the bin again, so there is something left to
            // empty.
            Call("/personalcontrol/deleteToRecyle?ownerId=" + me.UserId + "&ownerType=0", "&fileId=" + idA);
            Program.DoChange_NewVersion(90);
            // Comparing the count with the server's bin shows the list has been reloaded and not
            // only partly updated.
            Assert.True(Web.Pump(() => listed(a) && List.Items.Count == bin().Count));
            Answer("清空回收站提示");
            Program.MainController.DoAction(159);                    // 清空回收站 (MenuRecycle)
            // Passes once the server's bin is empty.
            Assert.True(Web.Pump(() => bin().Count == 0), "emptied");
        }

        [Fact]
        public void LabelIsAddedToTheSelectedFile()
        {
            // A label created at the server is applied to the selected file through the window's
            // label menu.
            Open();
            string name = "标记" + Tag() + ".txt", label = "标签" + Tag();
            string fileId = NewFile(name);
            Call("/label/addLabel?labelName=" + Uri.EscapeDataString(label));
            // The label's id is read back from the server by its unique name.
            string labelId = (string)((JArray)Data("/label/getLabels")).First(l => (string)l["labelName"] == label)["id"];
            Program.Instance.DoAction(79);
            Item(name);
            // Action 55 takes the chosen label as its argument, in the same way a menu entry hands
            // it over.
            Program.MainController.DoAction(55, new FileLabel { Id = labelId, LabelName = label });   // a label of the 标签 menu
            Assert.True(Web.Pump(() => ((JArray)Data("/label/getLabelFiles?start=0&limit=0&order=fileName&asc=ASC&isSecret=0&parentId=" + labelId + "&path=system:root:normal"))
                .Any(f => (string)f["id"] == fileId)));
        }

        [Fact]
        public void FullTextSearchShowsItsResultView()
        {
            // A search over all documents finds a file by a word in its content and shows it in
            // the search result view.
            Open();
            string word = "检索" + Tag(), name = "全文" + Tag() + ".txt";
            Program.Instance.DoAction(79);
            // The search word goes into the file's content and not into its name, so a match can
            // only come from the content.
            NewFile(name, "", "内容含有" + word);
            ((RadioButton)Find(Program.UI.MainForm.SearchSetting, "radioAllDocument")).Checked = true;
            Find(Program.UI.MainForm.MainToolbar, "find_text").Text = word;
            Program.MainController.DoAction(77);                     // 搜索
            Assert.True(Web.Pump(() => Program.MainController.CurrentWorkspace == WorkSpaceEnum.SEARCH_CONTENT));
            Assert.True(Web.Pump(() => Program.UI.MainForm.SearchResultView.Controls.Find("fileName", true).Any(c => c.Text == name)), "the result view lists the file");
            ((RadioButton)Find(Program.UI.MainForm.SearchSetting, "radioButton1")).Checked = true;
        }

        [Fact]
        public void SafeBoxTakesFilesInByMoveAndUpload()
        {
            // A file moved in after entering the password, and a file uploaded through the picker,
            // both end up in the safe box.
            Open();
            string name = "转入" + Tag() + ".txt", up = Path.Combine(Path.GetTempPath(), "柜内" + Tag() + ".txt");
            string md5 = Util.GetMd5Hash("888888");
            Call("/secretCabDeploy/loginSafeBox?passWd=" + md5);
            Func<JArray> box = () => (JArray)Data("/secretCabDeploy/getSecretFile?ownerId=" + me.UserId + "&ownerType=3&parentId=&path=system:root:normal&start=-1&limit=-1&order=fileName&asc=asc");
            string fileId = NewFile(name);
            Program.Instance.DoAction(79);
            Item(name);
            Program.MainController.DoAction(114);                    // 转入安全文柜
            MobileCloud.Dialog.SafePasswordDialog pwd = Shown<MobileCloud.Dialog.SafePasswordDialog>();
            // The password box is the first TextBox inside the dialog's first control.
            pwd.Controls[0].Controls.OfType<TextBox>().First().Text = "888888";
            pwd.AcceptButton.PerformClick();
            MobileCloud.Dialog.SafeFileTreeDialog tree = Shown<MobileCloud.Dialog.SafeFileTreeDialog>();
            TreeView nodes = (TreeView)Find(tree, "treeView");
            // The root node is the destination.
            nodes.SelectedNode = nodes.Nodes[0];
            ((Button)Find(tree, "btnOk")).PerformClick();
            Assert.True(Web.Pump(() => box().Any(f => (string)f["id"] == fileId)), "moved into the safe box");

            // The safe box's list is shown first, so that the upload below goes into the safe box.
            Program.MainController.DoAction((int)MobileCloud.Message.ClientMessage.ActionType.SAFEBOX_MY_FILE);
            File.WriteAllText(up, "柜内容");
            // The upload opens its file dialog on another thread; Pick answers it there.
            Program.MainController.DoAction(ActionCmdEnum.ACTION_FILES_UPLOAD, null);   // 上传文件 (MenuSafeBox)
            Pick(up);
            Assert.True(Web.Pump(() => box().Any(f => (string)f["fileName"] == Path.GetFileName(up))), "uploaded into the safe box");
        }

        [Fact]
        public void OpenedFileEditIsUploadedAsANewVersion()
        {
            // An opened file's local edit is uploaded as a new version, and the history dialog
            // opens.
            Open();
            string name = "编辑" + Tag() + ".txt";
            Program.Instance.DoAction(79);
            string fileId = NewFile(name, "", "原文");
            Program.MainController.DoAction(ActionConstant.ACTION_FILE_EDIT, Item(name));   // double-click
            string cache = me.UserDefaultFilePath, copy = null;
            // Waits for the opened copy to appear anywhere under the user's default file folder.
            Assert.True(Web.Pump(() => (copy = Directory.Exists(cache) ? Directory.GetFiles(cache, name, SearchOption.AllDirectories).FirstOrDefault() : null) != null));
            // A further 1.5 s wait before the copy is changed.
            Web.Pump(() => false, 1500);
            File.WriteAllText(copy, "改后的内容");
            // Allows up to 30 s, since the change has to be noticed and uploaded. More than one
            // version means the edit arrived.
            Assert.True(Web.Pump(() => ((JArray)Data("/personalcontrol/showVersions?fileId=" + fileId)).Count > 1, 30000), "the edit is a new version");
            Item(name);
            // The menu's private click handler is called through reflection on the main window's
            // backup menu.
            typeof(MobileCloud.CloudFile.MenuBackup).GetMethod("historyVersionItem_Click", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(Program.UI.MainForm.MainMenubar.MenuBackup, new object[] { null, EventArgs.Empty });   // 历史版本 (MenuBackup)
            Shown<MobileCloud.Dialog.HistoryVersionDialog>().Close();
        }

        [Fact]
        public void DoubleClickedNoticeOpensItsContent()
        {
            // A received notice opens its content view and is marked as read at the server.
            Open();
            // The server must already hold at least one received notice, because First throws when
            // there is none.
            JObject notice = (JObject)((JArray)Data("/notice/getReceiveNotices?type=0")).First();
            Program.Instance.DoAction(88);
            Program.MainController.DoAction(MainAction.ACTION_SHOW_NOTICE_VIEW, notice.ToObject<NoticeObject>());   // NoticeItem double-click
            Assert.Equal(WorkSpaceEnum.HOME_NOTICE_CONTENT, Program.MainController.CurrentWorkspace);
            // The notice is found again by its id, and the test waits for its read flag to be
            // true.
            Assert.True(Web.Pump(() => ((JArray)Data("/notice/getReceiveNotices?type=0")).Any(n => (string)n["id"] == (string)notice["id"] && (bool)n["read"])), "read at the server");
        }

        [Fact]
        public void CancelledAutoBackupLeavesTheServer()
        {
            // An auto backup set up through its dialog is listed, and cancelling it removes it
            // from the server.
            Open();
            string dir = Path.Combine(Path.GetTempPath(), "自动备份" + Tag());
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "a.txt"), "a");
            Func<JArray> syncs = () => (JArray)Data("/syncFileInfo/getNewSyncForUserId");
            Program.Instance.DoAction(95);
            Program.MainController.DoAction(CloudFileAction.AutobackupSet);   // 设置自动备份 (MenuBackup)
            MobileCloud.Dialog.CreateAutoBackupDlg dlg = Shown<MobileCloud.Dialog.CreateAutoBackupDlg>();
            // The folder path goes into the first TextBox inside the dialog's first control.
            dlg.Controls[0].Controls.OfType<TextBox>().First().Text = dir;
            dlg.AcceptButton.PerformClick();
            // The created backup is found at the server by its local folder path.
            Assert.True(Web.Pump(() => syncs().Any(s => (string)s["localFoldPath"] == dir)), "the auto backup is created");
            List.SelectedItems.Clear();
            // The backup history action runs with nothing selected; the backup is then selected
            // under the folder's name.
            Program.MainController.DoAction(CloudFileAction.BackupHis);   // 备份历史 with nothing selected
            Item(Path.GetFileName(dir));
            // Armed before the cancel action, which asks for confirmation in a modal box.
            Answer("取消提示");
            Program.MainController.DoAction(CloudFileAction.CancelAutoBakcup);   // 取消自动备份
            Assert.True(Web.Pump(() => !syncs().Any(s => (string)s["localFoldPath"] == dir)), "the auto backup is cancelled");
        }

        [Fact]
        public void EnterpriseLibraryTakesAnUploadAndOpensItsAttachments()
        {
            // A file uploaded into the company library is listed, and its attachment manager
            // opens.
            Open();
            string local = Path.Combine(Path.GetTempPath(), "文库" + Tag() + ".txt");
            File.WriteAllText(local, "制度");
            // Uses the other test class's helper to enter the library, and the upload below goes
            // there.
            DialogsAndUploadsTests.EnterTheCompanyLibrary();
            Program.MainController.DoAction((int)ActType.ACTION_UPLOAD_FILE);   // 上传文件 (MenuEpLibFile)
            Pick(local);
            Item(Path.GetFileName(local));
            Program.MainController.DoAction((int)ActType.ACTION_ATTACHMENT);    // 附件管理
            Shown<MobileCloud.EnterpriseLibrary.AttachmentManageDialog>().Close();
        }

        /// 权限管理 on a library node opens its permission editor; lisi, added from its user tree with 下载 checked, may then
        /// take the node's files out (the out-lib right that enables her 下载) and still read them.
        [Fact]
        public void LibraryNodePermissionGivesAUserTheOutLibRight()
        {
            // A user given 下载 on a new library node gets the take-out right on that node and keeps
            // the read right.
            Open();
            // The library's root node is found by its name in the server's list of libraries.
            string name = "节点" + Tag(), root = (string)((JArray)Data("/company/showLib")).First(l => (string)l["libName"] == "公司制度库")["libNodeId"];
            // The new node is created under that root with ownerType 1.
            string node = (string)Data("/company/createFile?fileName=" + Uri.EscapeDataString(name), "&type=0&parentNodeId=" + root + "&path=&ownerType=1")["id"];
            Call("/company/foldChangeNode?nodeIds=" + node);
            DialogsAndUploadsTests.EnterTheCompanyLibrary();
            Item(name);
            Program.MainController.DoAction((int)ActType.ACTION_DATA_AUTHORITY_MANAGE);     // 权限管理 (MenuEpLibFile)
            var dialog = Shown<MobileCloud.EnterpriseLibrary.AuthorityManageDialog>();
            TreeView tree = (TreeView)Find(dialog, "treeView_user");
            TreeNode dept = null, lisi = null;
            // Departments are searched for one level below the tree's roots, waiting until the
            // tree has loaded them.
            Assert.True(Web.Pump(() => (dept = tree.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).FirstOrDefault(n => n.Text == "研发部")) != null));
            // Expanding the department is what makes its users appear, so the next wait looks
            // inside it.
            dept.Expand();
            Assert.True(Web.Pump(() => (lisi = dept.Nodes.Cast<TreeNode>().FirstOrDefault(n => n.Text == "李四")) != null));
            lisi.Checked = true;
            ((Button)Find(dialog, "btnRight")).PerformClick();
            // Invoking the protected OnClick raises the checkbox's click. Because the method is
            // virtual, the CheckBox override runs as it would for a real click.
            typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(Find(dialog, "checkOutLib"), new object[] { EventArgs.Empty });
            ((Button)Find(dialog, "btnOK")).PerformClick();
            Assert.True(Web.Pump(() => dialog.IsDisposed), "saved, the editor closes");

            // Logs in as the second user, so the rights are read as that user sees them.
            JObject user = Web.Login("lisi");
            // Asks for the root's children with the second user's ids, then picks the new node by
            // its id. Single fails if the node is missing or listed twice.
            string right = (string)Web.Call("/company/getEnterNewParentFile?nodeId=" + root + "&permissions=&start=0&limit=0&asc=ASC&order=fileName&managerId=&useStatus=0&userId="
                + user["userId"] + "&sessionId=" + user["sessionId"])["data"]["companyLibViews"].Single(v => (string)v["nodeId"] == node)["permission"];
            // Each assertion prints the permission string when it fails.
            Assert.True(MobileCloud.EnterpriseLibrary.MenuEpLibFile.GetPermission(right, MobileCloud.EnterpriseLibrary.PermissonIndex.PermissonOutLib), right);
            Assert.True(MobileCloud.EnterpriseLibrary.MenuEpLibFile.GetPermission(right, MobileCloud.EnterpriseLibrary.PermissonIndex.PermissonRead), right);
        }
    }
}
