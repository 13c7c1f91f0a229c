/*
 * Builds the cloud client's small dialogs on one base, SimpleDialog, which stacks controls
 * top-down in Body above a right-aligned 确定/取消 bar. A subclass validates and acts in OnOk: false
 * keeps the dialog open, true closes it with DialogResult.OK. Results go out through Reply to the
 * IDialogCallback set on the dialog, tagged with DialogType and usually followed by the tags from
 * SetTags. Several dialogs call the server synchronously through Get, using Program.UI.BasicUrl
 * plus the string from Ids, and show the server's msg on failure through Ok.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ControlExs;
using MobileCloud.com;
using Newtonsoft.Json.Linq;

namespace MobileCloud.Dialog
{
    /// <summary>Layout helper of the small dialogs: a column of rows with 确定/取消 at the bottom.</summary>
    public class SimpleDialog : BasicDialog
    {
        /// <summary>
        /// Rows stack top to bottom without wrapping and scroll once they outgrow the dialog.
        /// </summary>
        protected readonly FlowLayoutPanel Body = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, Padding = new Padding(10), AutoScroll = true };
        /// <summary>
        /// DialogResult.None keeps a click from closing the form by itself; closing is left to the
        /// OnOk check in the Click handler.
        /// </summary>
        protected readonly Button BtnOk = new Button { Text = "确定", DialogResult = DialogResult.None };
        protected readonly Button BtnCancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel };

        public SimpleDialog(string title, int width = 360, int height = 180)
        {
            Text = title;
            Size = new Size(width, height);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            // In a right-to-left bar the first control added sits at the far right, so 取消 ends up
            // right of 确定.
            FlowLayoutPanel bar = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            bar.Controls.Add(BtnCancel);
            bar.Controls.Add(BtnOk);
            // Only a true from OnOk sets OK and closes the form. A false leaves it open with
            // whatever message OnOk showed.
            BtnOk.Click += (s, e) => { if (OnOk()) { DialogResult = DialogResult.OK; Close(); } };
            BtnCancel.Click += (s, e) => Close();
            AcceptButton = BtnOk;
            CancelButton = BtnCancel;
            // Body is added before bar, so the bottom bar is docked first and Body fills only the
            // space above it.
            Controls.Add(Body);
            Controls.Add(bar);
        }

        /// <summary>Returns false to keep the dialog open.</summary>
        protected virtual bool OnOk() { return true; }

        /// <summary>
        /// Always reports DialogResult.OK under DialogType. Without a DlgCallback nothing is sent,
        /// although the dialog still closes.
        /// </summary>
        protected void Reply(params object[] results)
        {
            if (DlgCallback != null) DlgCallback.DialogCallback(DialogType, DialogResult.OK, results);
        }

        /// <summary>
        /// Network errors and replies that are not JSON both come back as null.
        /// </summary>
        protected static JObject Get(string url, object data = null)
        {
            try { return JObject.Parse(WebToolkit.GetWebRequest(url, data)); } catch (Exception) { return null; }
        }

        /// <summary>
        /// Returns true only when success is truthy. Otherwise it shows 网络连接异常 for a null reply, or
        /// the server's msg, and returns false.
        /// </summary>
        protected static bool Ok(JObject o, IWin32Window owner)
        {
            if (o != null && Util.objToBool(o["success"])) return true;
            Util.ShowMessageBox(o == null ? "网络连接异常" : Util.objToString(o["msg"]), MyMessageBoxIcon.Error, owner as Form);
            return false;
        }

        /// <summary>
        /// The string Util.GetUserMustIds builds for the signed-in user, appended to the end of
        /// each request URL.
        /// </summary>
        protected static string Ids() { return Util.GetUserMustIds(Program.MainController.UserInfo); }
    }

    /// <summary>One-line text input (new folder, rename, password …): replies (text, tags).</summary>
    public class InputDialog : SimpleDialog
    {
        private readonly TextBox input = new TextBox { Width = 320 };
        /// <summary>
        /// Stays hidden unless a caller turns it on with SetLabelVisible, e.g. after finding that
        /// the entered name already exists.
        /// </summary>
        private readonly Label hint = new Label { Text = "该名称已存在，请重新输入", ForeColor = Color.Red, AutoSize = true, Visible = false };

        public InputDialog() : base("请输入") { Body.Controls.Add(input); Body.Controls.Add(hint); }

        public string InputContent { get { return input.Text; } set { input.Text = value; } }

        public void SetDefaultText(string text, int start, int length)
        {
            input.Text = text;
            // The selection length is clamped to the text left after start: "report.docx" with
            // start 0 and length 6 selects "report", and start 7 with length 20 selects the 4
            // characters "docx".
            input.Select(start, Math.Min(length, text.Length - start));
        }

        public void SetLabelVisible(bool visible) { hint.Visible = visible; }

        protected override bool OnOk()
        {
            // Whitespace-only input is rejected. The reply carries the trimmed text, then the tags
            // array.
            if (input.Text.Trim().Length == 0) { Util.ShowMessageBox("输入不能为空！", MyMessageBoxIcon.Warning, this); return false; }
            Reply(input.Text.Trim(), GetTags());
            return true;
        }
    }

    /// <summary>Name of a new group (type 1) or the new name of one (type 2).</summary>
    public class NewGroup : SimpleDialog
    {
        private readonly TextBox input = new TextBox { Width = 320 };
        private readonly CreateDialogCallback firstOk;

        /// <summary>
        /// Type 1 creates a group. The GroupManageEntity constructor uses type 2 and pre-fills the
        /// current name.
        /// </summary>
        public NewGroup() : this(1, null) { }
        public NewGroup(GroupManageEntity group) : this(2, null) { InputContent = group.Name; }
        public NewGroup(int type, CreateDialogCallback callback) : base(type == 2 ? "重命名群组" : "新建群组")
        {
            firstOk = callback;
            Body.Controls.Add(new Label { Text = "群组名称：", AutoSize = true });
            Body.Controls.Add(input);
        }

        public string InputContent { get { return input.Text; } set { input.Text = value; } }

        protected override bool OnOk()
        {
            string name = input.Text.Trim();
            if (name.Length == 0) { Util.ShowMessageBox("群组名称不能为空！", MyMessageBoxIcon.Warning, this); return false; }
            // The optional creation callback gets the name before the regular Reply.
            if (firstOk != null) firstOk.FirstOk(name);
            Reply(name, GetTags());
            return true;
        }
    }

    /// <summary>"设置": reminders, sound, what the close box does, and the cache folder (Program's [option] keys).</summary>
    public class SettingDialog : SimpleDialog
    {
        /// <summary>
        /// The controls take their initial states from Program's current values when the dialog is
        /// constructed.
        /// </summary>
        private readonly CheckBox remind = new CheckBox { Text = "新消息提醒", AutoSize = true, Checked = Program.IS_REMIND };
        private readonly CheckBox sound = new CheckBox { Text = "声音提示", AutoSize = true, Checked = Program.IS_SOUND };
        private readonly RadioButton quitHide = new RadioButton { Text = "关闭时最小化到托盘", AutoSize = true, Checked = Program.QUIT_TYPE == 1 };
        private readonly RadioButton quitExit = new RadioButton { Text = "关闭时退出程序", AutoSize = true, Checked = Program.QUIT_TYPE != 1 };
        private readonly TextBox cache = new TextBox { Width = 320, Text = Program.CACHE_LOCATION };

        public SettingDialog() : base(Constant.Title.SettingDialogTitle, 380, 280)
        {
            Tag = Constant.Other.SettingDialogtTag;
            Body.Controls.AddRange(new Control[] { remind, sound, quitHide, quitExit, new Label { Text = "缓存位置：", AutoSize = true }, cache });
        }

        protected override bool OnOk()
        {
            Program.IS_REMIND = remind.Checked;
            Program.IS_SOUND = sound.Checked;
            // QUIT_TYPE 1 means hide to the tray; every other value saved from here is 0, meaning
            // exit.
            Program.QUIT_TYPE = quitHide.Checked ? 1 : 0;
            // An empty cache box keeps the previous location.
            if (cache.Text.Trim().Length > 0) Program.CACHE_LOCATION = cache.Text.Trim();
            // The new values are written back only through this call; the dialog sends no Reply.
            Program.Instance.saveOption(false, false);
            return true;
        }
    }

    /// <summary>Asks whether to replace an existing file or folder; flag = "以后都这样处理".</summary>
    public class FileChangeDialog : SimpleDialog
    {
        private readonly CheckBox all = new CheckBox { Text = "对以后的冲突都执行此操作", AutoSize = true };

        public FileChangeDialog(string path, bool isDir) : base("文件冲突", 420, 170)
        {
            Body.Controls.Add(new Label { Text = (isDir ? "文件夹" : "文件") + "\"" + Path.GetFileName(path) + "\"已存在，是否替换？", AutoSize = true, MaximumSize = new Size(390, 0) });
            Body.Controls.Add(all);
            BtnOk.Text = "替换";
            BtnCancel.Text = "跳过";
        }

        /// <summary>
        /// Hides Form.Show and runs the dialog modally. Any outcome other than OK, including
        /// closing the window, counts as Cancel (跳过), and flag carries the "apply to later
        /// conflicts" box.
        /// </summary>
        public new ReslutDialog Show()
        {
            DialogResult r = ShowDialog();
            return new ReslutDialog { result = r == DialogResult.OK ? DialogResult.OK : DialogResult.Cancel, flag = all.Checked };
        }
    }

    /// <summary>Shown when a received file is gone from its source: offers to open the FFT receive list.</summary>
    public class FileSearchDialog : SimpleDialog
    {
        public enum CallbackType { OpenDisableFFTreceiveDialog = 0 }

        public FileSearchDialog(NorsarelFileInfo file) : base("文件不存在", 380, 160)
        {
            Body.Controls.Add(new Label { Text = "\"" + (file == null ? "" : file.FileName) + "\"已被删除或移动，无法下载。", AutoSize = true, MaximumSize = new Size(350, 0) });
        }

        /// <summary>
        /// Replies the callback type code 0 followed by the tags, so the receiver knows which
        /// action was chosen.
        /// </summary>
        protected override bool OnOk() { Reply((int)CallbackType.OpenDisableFFTreceiveDialog, GetTags()); return true; }
    }

    /// <summary>Picks the local folder for a (manual or automatic) backup: replies (folder path).</summary>
    public class CreateAutoBackupDlg : SimpleDialog
    {
        private readonly TextBox path = new TextBox { Width = 260 };
        private readonly Button prev = new Button { Text = "上一步", Visible = false };

        public CreateAutoBackupDlg() : base("新建备份", 400, 180)
        {
            Button browse = new Button { Text = "浏览..." };
            browse.Click += (s, e) => { using (FolderBrowserDialog f = new FolderBrowserDialog()) if (f.ShowDialog(this) == DialogResult.OK) path.Text = f.SelectedPath; };
            // Closes with Retry so the caller can go back a step; the button only shows after
            // SetPreStepVisiable(true).
            prev.Click += (s, e) => { DialogResult = DialogResult.Retry; Close(); };
            Body.Controls.AddRange(new Control[] { new Label { Text = "选择要备份的文件夹：", AutoSize = true }, path, browse, prev });
        }

        public CreateAutoBackupDlg(string folder) : this() { path.Text = folder; }

        public void SetPreStepVisiable(bool visible) { prev.Visible = visible; }
        public string GetPath() { return path.Text; }

        protected override bool OnOk()
        {
            // A folder that does not exist, or an empty box, keeps the dialog open. The reply
            // carries the path alone, without tags.
            if (!Directory.Exists(path.Text)) { Util.ShowMessageBox("请选择有效的文件夹！", MyMessageBoxIcon.Warning, this); return false; }
            Reply(path.Text);
            return true;
        }
    }

    /// <summary>"选择文件": local files for the app folder, the picture preview or the player; replies (paths).</summary>
    public class fileSelectDialog : SimpleDialog
    {
        private readonly ListBox files = new ListBox { Width = 360, Height = 160 };

        public fileSelectDialog(int actionType) : base("选择文件", 400, 280)
        {
            Button add = new Button { Text = "添加文件..." };
            add.Click += (s, e) =>
            {
                // The video player takes one file; the other actions allow several.
                using (OpenFileDialog f = new OpenFileDialog { Multiselect = actionType != MsgType.OPEN_VIDEO_PLAYER })
                {
                    // Only the two picture actions restrict the picker to image types; other
                    // actions accept any file.
                    if (actionType == MsgType.COPY_IMAGE_TO_APP_DIR || actionType == MsgType.OPEN_PICTURE_PREVIEW) f.Filter = "图片|*.jpg;*.jpeg;*.png;*.gif;*.bmp";
                    // Each pick appends to the list, so the same file can appear more than once.
                    if (f.ShowDialog(this) == DialogResult.OK) files.Items.AddRange(f.FileNames);
                }
            };
            Body.Controls.Add(files);
            Body.Controls.Add(add);
        }

        protected override bool OnOk()
        {
            if (files.Items.Count == 0) { Util.ShowMessageBox("请选择文件！", MyMessageBoxIcon.Warning, this); return false; }
            // The list items are copied into a string array, and the reply is (paths, tags).
            string[] paths = new string[files.Items.Count];
            files.Items.CopyTo(paths, 0);
            Reply(paths, GetTags());
            return true;
        }
    }

    /// <summary>History of a sync or backup folder (/syncFileInfo/getSyncHistory).</summary>
    public class SyncHistoryDlg : SimpleDialog
    {
        public SyncHistoryDlg(string id, bool fromServer, bool isUser = false) : base(isUser ? "备份历史" : "同步历史", 580, 400)
        {
            // Only the OK button remains, so the dialog just displays the history.
            BtnCancel.Visible = false;
            // When fromServer is false the dialog opens empty and makes no request.
            if (!fromServer) return;
            // The request runs synchronously in the constructor. isUser selects a userId query
            // instead of fileId, and each element of the data array becomes one history row.
            JObject o = Get(Program.UI.BasicUrl + "/syncFileInfo/getSyncHistory?" + (isUser ? "userId=" : "fileId=") + id + Ids());
            if (o != null && o["data"] is JArray)
                foreach (JToken t in (JArray)o["data"]) Body.Controls.Add(new SyncFile.syncHistoryItem(t.ToObject<SyncfileInfo>()));
        }
    }

    /// <summary>Downloads the chosen cloud files and folders into a local folder through the transfer queue; replies OK once the last one is saved.</summary>
    public class FileSaveDialog : SimpleDialog, INetCallback
    {
        private readonly List<NorsarelFileInfo> files;
        private readonly TextBox path = new TextBox { Width = 260, Text = Program.CACHE_LOCATION };
        /// <summary>
        /// Counts tasks queued and not yet reported finished. NetCallback counts it down, and the
        /// final reply is sent when it reaches 0.
        /// </summary>
        private int downloading;

        public FileSaveDialog(NorsarelFileInfo file) : this(new List<NorsarelFileInfo> { file }, DlgType.Download) { }
        public FileSaveDialog(List<NorsarelFileInfo> files, int type) : base("保存到本地", 400, 170)
        {
            this.files = files;
            Button browse = new Button { Text = "浏览..." };
            browse.Click += (s, e) => { using (FolderBrowserDialog f = new FolderBrowserDialog()) if (f.ShowDialog(this) == DialogResult.OK) path.Text = f.SelectedPath; };
            Body.Controls.AddRange(new Control[] { new Label { Text = "保存位置：", AutoSize = true }, path, browse });
        }

        protected override bool OnOk()
        {
            // An invalid or uncreatable save location keeps the dialog open and queues nothing.
            if (!Util.CreateDirectory(path.Text)) { Util.ShowMessageBox("保存位置无效！", MyMessageBoxIcon.Warning, this); return false; }
            foreach (NorsarelFileInfo f in files)
            {
                string target = Path.Combine(path.Text, f.FileName);
                // Folders go to the transfer manager as folder tasks with this dialog as their
                // callback, so they count toward the same total.
                if (f.IsFold())
                {
                    FileTransfer.TransferFoldTask task = Program.MainController.FileViewModel.NewFoldDownloadTask(f, target, this);
                    downloading++;
                    Program.MainController.FileTransferManage.AddTransferFoldTask(task, true, true);
                    continue;
                }
                // Received files (a relation id with the sent file's FileID) come from the received-file path.
                WorkSpaceEnum ws = Program.MainController.CurrentWorkspace;
                string url = ws == WorkSpaceEnum.MYRECEIVE_FILE || ws == WorkSpaceEnum.MYRECEIVE_FILE_LIST
                    ? "/FFTShare/download?fileId=" + f.FileID + "&fftRelationId=" + f.Id + "&versionType=0"
                    : "/personalcontrol/download?ownerId=" + Program.MainController.UserInfo.UserId + "&ownerType=0&fileId=" + f.Id;
                // As the batch download does: a resumable task, which fails with the server's message; it calls NetCallback once the file is saved.
                FileTransfer.DownloadFileTask download = new FileTransfer.DownloadFileTask(3, this) { NorsarelFileInfo = f, DownloadWorkSpace = ws };
                download.Execute(Program.UI.BasicUrl + url + Ids(), target, f.FileSize, f.Hash, true, "");
                downloading++;
                Program.MainController.FileTransferManage.AddDownloadTask(download, true, true, false);
            }
            // With tasks queued, the transfer view opens and the reply waits for them; with
            // nothing queued, e.g. an empty list, the reply is sent at once. Either way the dialog
            // closes while downloads continue.
            if (downloading > 0) Program.MainController.FileTransferManage.ShowView();
            else if (DlgCallback != null) DlgCallback.DialogCallback(DialogType, DialogResult.OK, path.Text, files);
            return true;
        }

        public void NetCallback(int requestType, params object[] param)
        {
            // Every call counts as one finished task, whatever its code or outcome. With three
            // files queued, the third call brings the count to 0 and sends (save path, files).
            if (--downloading == 0 && DlgCallback != null) DlgCallback.DialogCallback(DialogType, DialogResult.OK, path.Text, files);
        }
    }

    /// <summary>Yes/no question with a check box; replies (checked).</summary>
    public class ShareMsgbox : SimpleDialog
    {
        private readonly CheckBox send = new CheckBox { Text = "同时发送消息通知对方", AutoSize = true, Checked = true };
        public ShareMsgbox() : base("共享提示", 360, 150) { Body.Controls.Add(new Label { Text = "共享已创建。", AutoSize = true }); Body.Controls.Add(send); }
        /// <summary>
        /// Replies the first tag, or null without tags, then whether the notification box is
        /// checked.
        /// </summary>
        protected override bool OnOk() { object[] t = GetTags(); Reply(t != null && t.Length > 0 ? t[0] : null, send.Checked); return true; }
    }

    /// <summary>Safe-box password check (/secretCabDeploy/loginSafeBox): replies (md5 of the password).</summary>
    public class SafePasswordDialog : SimpleDialog
    {
        private readonly TextBox pwd = new TextBox { Width = 300, PasswordChar = '*' };
        public SafePasswordDialog() : base("安全文柜密码") { Body.Controls.Add(new Label { Text = "请输入安全文柜密码：", AutoSize = true }); Body.Controls.Add(pwd); }

        protected override bool OnOk()
        {
            // Only the MD5 hash of the entered text is sent and replied. A failed check shows the
            // server's message and keeps the dialog open.
            string md5 = Util.GetMd5Hash(pwd.Text);
            if (!Ok(Get(Program.UI.BasicUrl + "/secretCabDeploy/loginSafeBox?passWd=" + md5 + Ids()), this)) return false;
            Reply(md5, GetTags());
            return true;
        }
    }

    /// <summary>Lock password of a sync folder: replies (password).</summary>
    public class SetPasswordDlg : SimpleDialog
    {
        private readonly TextBox pwd = new TextBox { Width = 300, PasswordChar = '*' }, pwd2 = new TextBox { Width = 300, PasswordChar = '*' };
        public SetPasswordDlg() : base("设置密码", 360, 220) { Body.Controls.AddRange(new Control[] { new Label { Text = "密码：", AutoSize = true }, pwd, new Label { Text = "确认密码：", AutoSize = true }, pwd2 }); }

        protected override bool OnOk()
        {
            // Util.IsSafePassword is checked before the two entries are compared, so a short
            // password reports the length message even if the entries differ.
            if (!Util.IsSafePassword(pwd.Text)) { Util.ShowMessageBox("密码长度须为6-20位！", MyMessageBoxIcon.Warning, this); return false; }
            if (pwd.Text != pwd2.Text) { Util.ShowMessageBox("两次输入的密码不一致！", MyMessageBoxIcon.Warning, this); return false; }
            Reply(pwd.Text, GetTags());
            return true;
        }
    }

    /// <summary>Choice list (radio buttons) of the sync reset/cancel questions: ShowDialog, then RadioSelect.</summary>
    public class ChoiceDialog : SimpleDialog
    {
        private readonly List<RadioButton> radios = new List<RadioButton>();
        /// <summary>
        /// The height grows with the number of choices: two choices give 80 + 56 + 40 = 176 pixels,
        /// three give 204.
        /// </summary>
        public ChoiceDialog(string title, params string[] choices) : base(title, 380, 80 + 28 * choices.Length + 40)
        {
            foreach (string c in choices) { RadioButton r = new RadioButton { Text = c, AutoSize = true }; radios.Add(r); Body.Controls.Add(r); }
            // The first choice is preselected, which also means at least one choice must be
            // passed.
            radios[0].Checked = true;
        }
        /// <summary>
        /// Returns the zero-based index of the checked choice, or -1 if none is checked.
        /// </summary>
        public int RadioSelect() { return radios.FindIndex(r => r.Checked); }
    }

    public class ResetSyncDlg : ChoiceDialog
    {
        public ResetSyncDlg(int type) : base("重新设置备份", "重新选择备份文件夹", "取消备份") { }
    }

    public class SyncCancelDlg : ChoiceDialog
    {
        /// <summary>
        /// The title quotes the folder's local name when a folder is given, e.g. 取消"Docs".
        /// </summary>
        public SyncCancelDlg(SyncFoldInfo fold, int type) : base("取消" + (fold == null ? "" : "\"" + fold.LocalFoldName + "\""), "重新选择备份文件夹", "取消备份并保留云端数据", "取消备份并删除云端数据") { }
    }

    /// <summary>Files of a backup that were too large to back up.</summary>
    public class BackupMsgDlg : SimpleDialog
    {
        public BackupMsgDlg(string rootId) : base("备份提示", 380, 160)
        {
            Body.Controls.Add(new Label { Text = "部分文件超过大小限制，未能备份。", AutoSize = true });
            BtnCancel.Visible = false;
        }
        /// <summary>
        /// The tags array is passed straight through as the params array, so the receiver gets the
        /// tags themselves as results; without tags, results is null.
        /// </summary>
        protected override bool OnOk() { Reply(GetTags()); return true; }
    }


    /// <summary>QR code page of a file (/personalcontrol/getFileQrCode) in a browser window.</summary>
    public class QrcodeForm : BasicDialog
    {
        public QrcodeForm(NorsarelFileInfo file, UserInfo user)
        {
            Text = "二维码 - " + file.FileName;
            Size = new Size(320, 360);
            StartPosition = FormStartPosition.CenterScreen;
            PictureBox box = new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom };
            Controls.Add(box);
            // The image is fetched synchronously while the form is built. Any failure is swallowed
            // and leaves the picture empty.
            try { box.Load(Program.UI.BasicUrl + "/personalcontrol/getFileQrCode?fileId=" + file.Id + Util.GetUserMustIds(user)); } catch (Exception) { }
        }
    }

    /// <summary>Sends a file's link as a message: users are picked, /FFTShare/sendFileInfo is called.</summary>
    public class SendInfoDialog : SimpleDialog
    {
        private readonly string fileId;
        private readonly TextBox text = new TextBox { Width = 320, Height = 80, Multiline = true };
        private List<DepartmetnTreeNode> users = new List<DepartmetnTreeNode>();

        public SendInfoDialog(string fileId) : base("发送文件信息", 380, 240)
        {
            this.fileId = fileId;
            Button pick = new Button { Text = "选择接收人...", AutoSize = true };
            // Each pick replaces the whole list of recipients rather than adding to it.
            pick.Click += (s, e) => { SelectUserDialog d = new SelectUserDialog(); if (d.ShowDialog(this) == DialogResult.OK) users = d.GetSelectUserInfo(); };
            Body.Controls.AddRange(new Control[] { pick, text });
        }

        protected override bool OnOk()
        {
            if (users.Count == 0) { Util.ShowMessageBox("请选择接收人！", MyMessageBoxIcon.Warning, this); return false; }
            // Recipient ids are joined by commas and the text is URL-encoded. The server's verdict
            // decides whether the dialog closes, and no Reply is sent.
            return Ok(Get(Program.UI.BasicUrl + "/FFTShare/sendFileInfo?fileId=" + fileId + "&userIds=" + string.Join(",", users.ConvertAll(u => u.id)) + "&content=" + Util.UrlEncodeUTF8(text.Text) + Ids()), this);
        }
    }

    /// <summary>Rename of a label (text prefilled): replies (new name, tags).</summary>
    public class LabelAlterDialog : InputDialog
    {
        public LabelAlterDialog() { Text = "修改标签"; }
        /// <summary>
        /// Pre-fills the name with the whole text selected, so typing replaces it.
        /// </summary>
        public void SetDefaultText(string text) { SetDefaultText(text, 0, text.Length); }
    }


    /// <summary>Confirms closing a share link; replies ().</summary>
    public class CloseDialogLink : SimpleDialog
    {
        public CloseDialogLink() : base("关闭分享", 340, 150) { Body.Controls.Add(new Label { Text = "关闭后他人将无法访问此链接，确定关闭吗？", AutoSize = true, MaximumSize = new Size(310, 0) }); }
        protected override bool OnOk() { Reply(GetTags()); return true; }
    }

    /// <summary>Creates a read/download link (/share/createLink) for the selected files and shows it.</summary>
    public class SimpleShareLinkDialog : SimpleDialog
    {
        private readonly TextBox url = new TextBox { Width = 330, ReadOnly = true };
        public SimpleShareLinkDialog(string fileIds) : base("分享链接", 380, 160)
        {
            Body.Controls.Add(url);
            BtnOk.Text = "复制";
            // The link is requested while the dialog is built. The data field may be an object
            // holding url or the link text itself.
            JObject o = Get(Program.UI.BasicUrl + "/share/createLink?fileIds=" + fileIds + "&linkType=" + (int)ShareLinkType.DOWNLOAD + Ids());
            if (o != null && Util.objToBool(o["success"])) url.Text = Util.objToString(o["data"] is JObject ? o["data"]["url"] : o["data"]);
        }
        /// <summary>
        /// OK copies the link and closes; an empty link closes without touching the clipboard.
        /// </summary>
        protected override bool OnOk() { if (url.Text.Length > 0) Clipboard.SetText(url.Text); return true; }
    }

    /// <summary>Chooses how selected files are sent: FFT link, or straight to users.</summary>
    public class FastTransferTypeDlg : ChoiceDialog
    {
        private readonly string fileIds;
        private readonly bool upload;
        public FastTransferTypeDlg(string fileIds, string parentId, bool upload) : base("快速传送", "通过FFT链接传送", "直接发送给用户")
        {
            this.fileIds = fileIds;
            this.upload = upload;
        }
        protected override bool OnOk()
        {
            // Opens the send dialog non-modally and hands on this dialog's callback and type.
            // Choice 0 forwards as a list file, choice 1 as a local file.
            new SendFFTFileDlg(fileIds, RadioSelect() == 0 ? SendFFTType.FORWARD_LIST_FILE : SendFFTType.FORWARD_LOCAL_FILE, false, upload) { DlgCallback = DlgCallback, DialogType = DialogType }.Show(Program.UI.MainForm);
            return true;
        }
    }

    /// <summary>Sets one permission for every row of the member list; calls back with (setType, callType).</summary>
    public class SetAllPermissionDlg : ChoiceDialog
    {
        private readonly int setType, callType;
        public IActionCallback Callback { get; set; }
        public SetAllPermissionDlg(int setType, int callType) : base("批量设置权限", "授予", "撤销") { this.setType = setType; this.callType = callType; }
        /// <summary>
        /// The third argument is true for 授予 and false for 撤销.
        /// </summary>
        protected override bool OnOk() { if (Callback != null) Callback.ActionCallback(callType, setType, RadioSelect() == 0); return true; }
    }
}

namespace MobileCloud
{
    using MobileCloud.Dialog;

    /// <summary>Users to pick from the department tree (UserTreeview, /userManage/userTree): ShowDialog, then GetSelectUserInfo.</summary>
    public class SelectUserDialog : SimpleDialog
    {
        private readonly UserTreeview tree = new UserTreeview { Width = 320, Height = 300 };

        public SelectUserDialog() : base("选择用户", 400, 420)
        {
            Body.Controls.Add(tree);
            // Only the department tree is used; the group tab is removed.
            tree.RemoveGroupTab();
            // Tree data is fetched when the dialog loads. AllUsers works without showing the
            // dialog, as DeleteMemberDialog relies on.
            Load += (s, e) => tree.GetUserTreeData();
        }

        /// <summary>The colleagues of the user's own department (/userManage/userListOfDepartment).</summary>
        public List<DepartmetnTreeNode> AllUsers()
        {
            List<DepartmetnTreeNode> r = new List<DepartmetnTreeNode>();
            // isRemoveOwn=true asks the server to leave out the signed-in user. Network errors and
            // unexpected replies yield an empty list.
            JObject o = Get(Program.UI.BasicUrl + "/userManage/userListOfDepartment?isRemoveOwn=true" + Ids());
            if (o != null && o["data"] is JArray)
                foreach (JToken t in (JArray)o["data"])
                    r.Add(new DepartmetnTreeNode { id = Util.objToString(t["userId"]), name = Util.objToString(t["name"] ?? t["userName"]), nodeType = NodeTypeEnum.USER });
            return r;
        }

        public List<DepartmetnTreeNode> GetSelectUserInfo() { return tree.GetSelectUserList(); }
    }

    /// <summary>Picks the users whose deletions the recycle bin shows: replies (their names).</summary>
    public class DeleteMemberDialog : SimpleDialog
    {
        private readonly CheckedListBox users = new CheckedListBox { Width = 300, Height = 220, CheckOnClick = true };

        public DeleteMemberDialog(List<string> selected) : base("选择删除人", 340, 330)
        {
            Body.Controls.Add(users);
            // Each colleague is checked if their name is already in selected. Names are the list
            // items, so two users with the same name look identical.
            foreach (com.DepartmetnTreeNode u in new SelectUserDialog().AllUsers()) users.Items.Add(u.name, selected.Contains(u.name));
            string me = Program.MainController.UserInfo.Name;
            // The user's own name is added at the top, unchecked, because the colleague list
            // excludes the signed-in user.
            if (!string.IsNullOrEmpty(me) && !users.Items.Contains(me)) users.Items.Insert(0, me);
        }

        protected override bool OnOk()
        {
            List<string> names = new List<string>();
            foreach (object o in users.CheckedItems) names.Add((string)o);
            // The list of checked names is sent as one result, without tags.
            Reply(names);
            return true;
        }
    }

    /// <summary>Tells that the service could not be reached; added to the file list in place of the files.</summary>
    public class webfailForm : UserControl
    {
        public webfailForm()
        {
            Dock = DockStyle.Fill;
            Label l = new Label { Text = "网络连接异常，请检查网络后点击刷新", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
            // A click removes this panel from its parent, then asks the main controller for a
            // toolbar refresh. The null check covers a panel that has already been removed.
            l.Click += (s, e) => { Parent?.Controls.Remove(this); Program.MainController.DoAction(ActionConstant.BTN_TOOLBAR_UPDATE); };
            Controls.Add(l);
        }
    }
}
