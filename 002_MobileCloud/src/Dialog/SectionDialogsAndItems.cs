/*
 * Small WinForms dialogs and list tiles spread over several namespaces. The posting dialogs derive
 * from SimpleDialog and do their work in OnOk: they build a query on Program.UI.BasicUrl, send it
 * with the inherited Get and pass the reply to Ok. The tiles show one model object in a fixed-size
 * control and hand clicks on to Program.MainController or to an IActionCallback. SelectFilesDialog
 * fills its check list from a list a subclass passes in, or else from a request for the user's
 * root files.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ControlExs;
using MobileCloud.Dialog;
using Newtonsoft.Json.Linq;

namespace MobileCloud.Dialog
{
    /// <summary>Users allowed into a share, or into a library node's banner (nodeId): /fileShare/addSharePersonGroup, /company/addBannerUsers.</summary>
    public class AddUserDlg : SimpleDialog
    {
        /// <summary>
        /// Exactly one of file and nodeId is set, by whichever public constructor ran. OnOk picks
        /// the share request or the banner request by testing file for null.
        /// </summary>
        private readonly NorsarelFileInfo file;
        private readonly string nodeId;
        /// <summary>
        /// Replaced as a whole by each confirmed pick. It starts empty, so OK with no pick sends an
        /// empty userIds value.
        /// </summary>
        private List<com.DepartmetnTreeNode> users = new List<com.DepartmetnTreeNode>();
        /// <summary>
        /// A maximum height of 0 leaves the height unbounded, so a long list of names wraps at 330
        /// pixels instead of widening the dialog.
        /// </summary>
        private readonly Label names = new Label { AutoSize = true, MaximumSize = new Size(330, 0) };

        public AddUserDlg(NorsarelFileInfo file) : this() { this.file = file; }
        public AddUserDlg(string nodeId) : this() { this.nodeId = nodeId; }
        /// <summary>
        /// Both public constructors chain here first, so the controls exist before file or nodeId
        /// is assigned.
        /// </summary>
        private AddUserDlg() : base("添加用户", 380, 200)
        {
            Button pick = new Button { Text = "选择用户...", AutoSize = true };
            pick.Click += (s, e) =>
            {
                SelectUserDialog d = new SelectUserDialog();
                // A cancelled selector keeps the earlier pick and its shown names; a pick of two
                // users shows their names joined by a comma.
                if (d.ShowDialog(this) == DialogResult.OK) { users = d.GetSelectUserInfo(); names.Text = string.Join(",", users.ConvertAll(u => u.name)); }
            };
            Body.Controls.Add(pick);
            Body.Controls.Add(names);
        }

        protected override bool OnOk()
        {
            // Comma-joined ids, so users with ids 3 and 7 give "3,7".
            string ids = string.Join(",", users.ConvertAll(u => u.id));
            // The share case also sends the file's shareId read from its JSON; the banner case
            // sends only the node.
            string url = file != null
                ? Program.UI.BasicUrl + "/fileShare/addSharePersonGroup?fileId=" + file.Id + "&shareId=" + file.GetStringValueOfJson("shareId") + "&userIds=" + ids + Ids()
                : Program.UI.BasicUrl + "/company/addBannerUsers?nodeId=" + nodeId + "&userIds=" + ids + Ids();
            // A failed reply returns false before Reply, so nothing is passed back to the caller.
            if (!Ok(Get(url), this)) return false;
            // Reply receives the same joined id string that was sent, together with GetTags().
            Reply(ids, GetTags());
            return true;
        }
    }

    /// <summary>Two versions of a file side by side (names, sizes, times) from the history list.</summary>
    public class VersionCompareDialog : SimpleDialog
    {
        public VersionCompareDialog(System.Collections.IList versions, string fileName, WorkSpaceEnum workspace, NorsarelFileInfo file) : base("版本比较 - " + fileName, 460, 300)
        {
            ListBox box = new ListBox { Width = 420, Height = 200 };
            // JToken items show their fileName and mtime separated by two spaces, and any other
            // item goes through Convert.ToString. A null list leaves the box empty.
            if (versions != null) foreach (object v in versions) box.Items.Add(v is JToken ? Util.objToString(((JToken)v)["fileName"]) + "  " + Util.objToString(((JToken)v)["mtime"]) : Convert.ToString(v));
            Body.Controls.Add(box);
            BtnCancel.Visible = false;
        }
    }
}

namespace MobileCloud.Cooperation
{
    /// <summary>Tile of one cooperation in the list; a click opens its files.</summary>
    public class CpItem : UserControl
    {
        public CpItem(CooperationView cp)
        {
            Size = new Size(220, 70);
            BorderStyle = BorderStyle.FixedSingle;
            // Three lines: the name, the creation time and the creator's userName, which is empty
            // when creator is null.
            Label l = new Label { Text = cp.name + "\n" + cp.createTime + "\n" + (cp.creator == null ? "" : cp.creator.userName), Dock = DockStyle.Fill, Cursor = Cursors.Hand };
            // Only a double-click reacts, and it hands the whole CooperationView to the controller
            // action.
            l.DoubleClick += (s, e) => Program.MainController.DoAction((int)Message.ClientMessage.ActionType.GET_COOPERATION_FILE_LIST, cp);
            Controls.Add(l);
        }
    }

    /// <summary>Integration of a cooperation file into the main file (/cooperation/integration).</summary>
    public class FileIntegrationDialog : SimpleDialog
    {
        private readonly string coopId, fileId;
        public FileIntegrationDialog(string coopId, string fileId) : base("文件整合", 340, 150)
        {
            this.coopId = coopId; this.fileId = fileId;
            Body.Controls.Add(new Label { Text = "将所选文件整合到主文件？", AutoSize = true });
        }
        /// <summary>
        /// The bool from Ok is returned as it is, with no other state changed.
        /// </summary>
        protected override bool OnOk() { return Ok(Get(Program.UI.BasicUrl + "/cooperation/integration?coopId=" + coopId + "&fileId=" + fileId + Ids()), this); }
    }

    /// <summary>How a cooperation file is submitted: 0 from the editor, 1 as an uploaded file.</summary>
    public class SubmitCpFileDialog : ChoiceDialog
    {
        public SubmitCpFileDialog() : base("提交文件", "提交编辑器中的文档", "选择云盘文件提交") { }
        public int GetFileType() { return RadioSelect(); }
    }

    /// <summary>Check list of cloud files (my documents root, or a parent cooperation's files): ShowDialog, then GetSelectFiles.</summary>
    public class SelectFilesDialog : SimpleDialog
    {
        /// <summary>
        /// DisplayMember shows each NorsarelFileInfo by its FileName property, and CheckOnClick
        /// toggles an item with a single click.
        /// </summary>
        protected readonly CheckedListBox files = new CheckedListBox { Width = 360, Height = 260, CheckOnClick = true, DisplayMember = "FileName" };

        public SelectFilesDialog() : this(null) { }
        /// <summary>
        /// A null list means fetch: the request asks for the root path with start=-1 and limit=-1,
        /// sorted ascending by fileName.
        /// </summary>
        protected SelectFilesDialog(List<NorsarelFileInfo> list) : base("选择文件", 400, 380)
        {
            Body.Controls.Add(files);
            if (list == null)
            {
                list = new List<NorsarelFileInfo>();
                JObject o = Get(Program.UI.BasicUrl + "/personalcontrol/userfilelist?ownerId=" + Program.MainController.UserInfo.UserId
                    + "&ownerType=0&parentId=&path=system:root:normal&start=-1&limit=-1&order=fileName&asc=asc" + Ids());
                // A null reply, or data that is not an array, leaves the list empty instead of
                // throwing.
                if (o != null && o["data"] is JArray) foreach (JToken t in (JArray)o["data"]) list.Add(FileViewModel.parseFileObject(t));
            }
            // Null entries and entries whose IsFile is false are dropped, for fetched and
            // passed-in lists alike.
            foreach (NorsarelFileInfo f in list) if (f != null && f.IsFile()) files.Items.Add(f);
        }

        public List<NorsarelFileInfo> GetSelectFiles()
        {
            List<NorsarelFileInfo> r = new List<NorsarelFileInfo>();
            // Follows the order of CheckedItems. With nothing checked the result is an empty list,
            // never null.
            foreach (object o in files.CheckedItems) r.Add((NorsarelFileInfo)o);
            return r;
        }
    }

    public class ParentCpFileListDlg : SelectFilesDialog
    {
        /// <summary>
        /// If parent.files is null, the base constructor falls back to fetching the user's root
        /// files instead of the parent's files.
        /// </summary>
        public ParentCpFileListDlg(CooperationView parent) : base(parent.files) { Text = "选择上级协作文件"; }
    }
}

namespace MobileCloud.EnterpriseLibrary
{
    /// <summary>Comments of a library file (/company/getComments, /company/addComment).</summary>
    public class EplibComment : SimpleDialog
    {
        private readonly NorsarelFileInfo file;
        private readonly ListBox list = new ListBox { Width = 400, Height = 200 };
        private readonly TextBox text = new TextBox { Width = 400 };

        public EplibComment(NorsarelFileInfo file) : base("评论 - " + file.FileName, 440, 340)
        {
            this.file = file;
            BtnOk.Text = "发表";
            Body.Controls.Add(list);
            Body.Controls.Add(text);
            // Runs from the constructor so the comments are already listed when the dialog opens.
            Load();
        }

        /// <summary>
        /// Clears the list before refilling it, so the reload after posting leaves no duplicates.
        /// Each entry is userName, a full-width colon, then content.
        /// </summary>
        private new void Load()
        {
            list.Items.Clear();
            JObject o = Get(Program.UI.BasicUrl + "/company/getComments?fileId=" + file.Id + Ids());
            if (o != null && o["data"] is JArray) foreach (JToken t in (JArray)o["data"]) list.Items.Add(Util.objToString(t["userName"]) + "：" + Util.objToString(t["content"]));
        }

        protected override bool OnOk()
        {
            // Empty or whitespace-only text returns at once, without a request.
            if (text.Text.Trim().Length == 0) return false;
            // The text is UTF-8 URL-encoded for the query. The box is cleared and the list
            // reloaded only when Ok accepts the reply.
            if (Ok(Get(Program.UI.BasicUrl + "/company/addComment?fileId=" + file.Id + "&content=" + Util.UrlEncodeUTF8(text.Text) + Ids()), this)) { text.Text = ""; Load(); }
            // Returns false on every path, whether or not the post succeeded.
            return false;
        }
    }

    /// <summary>Approve or refuse an out-of-library request (/company/auditApply).</summary>
    public class AuditDialog : SimpleDialog
    {
        private readonly string applyId;
        /// <summary>
        /// agree starts checked. Both buttons sit in Body, so WinForms keeps only one of them
        /// checked at a time.
        /// </summary>
        private readonly RadioButton agree = new RadioButton { Text = "同意", AutoSize = true, Checked = true }, refuse = new RadioButton { Text = "拒绝", AutoSize = true };
        private readonly TextBox reason = new TextBox { Width = 320 };

        public AuditDialog(string applyId) : base("审批", 360, 220)
        {
            this.applyId = applyId;
            Body.Controls.AddRange(new Control[] { agree, refuse, new Label { Text = "意见：", AutoSize = true }, reason });
        }

        protected override bool OnOk()
        {
            // status is 1 when agree is checked and 2 otherwise, the same codes StatusText reads
            // back. The reason may be empty.
            return Ok(Get(Program.UI.BasicUrl + "/company/auditApply?applyId=" + applyId + "&status=" + (agree.Checked ? 1 : 2) + "&reason=" + Util.UrlEncodeUTF8(reason.Text) + Ids()), this);
        }
    }

    /// <summary>Result of an approval.</summary>
    public class AuditDetailDialog : SimpleDialog
    {
        public AuditDetailDialog(CompanyApproval c) : base("审批详情", 380, 200)
        {
            // The status code goes through StatusText; stopReason is shown on the last line.
            Body.Controls.Add(new Label { Text = "申请人：" + c.applyUserName + "\n申请时间：" + c.cTime + "\n状态：" + StatusText(c.status) + "\n意见：" + c.stopReason, AutoSize = true });
            BtnCancel.Visible = false;
        }

        /// <summary>The words of an approval's status code, as the audit dialog offers them; another code stays as it is.</summary>
        public static string StatusText(string status)
        {
            // "0", "1" and "2" map to fixed words. Any other code, including null, is returned
            // unchanged.
            return status == "0" ? "待审批" : status == "1" ? "同意" : status == "2" ? "拒绝" : status;
        }
    }
}

namespace MobileCloud.FileFFT
{
    /// <summary>One picked file in a send list (local path or cloud file), with a link that removes it.</summary>
    public class localFileItem : UserControl
    {
        private readonly string name;
        public NorsarelFileInfo FileInfo { get; private set; }

        /// <summary>
        /// Keeps the full path in name but shows only the file name; FileInfo stays null for local
        /// files.
        /// </summary>
        public localFileItem(string path, FlowLayoutPanel panel) : this(Path.GetFileName(path), panel, null) { name = path; }
        public localFileItem(NorsarelFileInfo file, FlowLayoutPanel panel) : this(file.FileName, panel, file) { name = file.FileName; }
        private localFileItem(string text, FlowLayoutPanel panel, NorsarelFileInfo file)
        {
            FileInfo = file;
            // Width is the panel width less 25, but never under 200. A 500-wide panel gives 475, a
            // 150-wide panel gives 200, and no panel gives 300.
            Size = new Size(panel == null ? 300 : Math.Max(200, panel.Width - 25), 24);
            LinkLabel del = new LinkLabel { Text = "删除", Dock = DockStyle.Right, Width = 36 };
            // Removes the item from whatever container holds it. An item with no parent ignores
            // the click.
            del.Click += (s, e) => { if (Parent != null) Parent.Controls.Remove(this); };
            Controls.Add(new Label { Text = text, Dock = DockStyle.Fill, AutoEllipsis = true });
            Controls.Add(del);
        }

        /// <summary>
        /// Returns the full path for local items and FileName for cloud items.
        /// </summary>
        public string getName() { return name; }
    }
}

namespace MobileCloud.Notice
{
    /// <summary>One message of the message centre: a click marks it read, the cross deletes it (206).</summary>
    public class RemindingItemNew : NorsarelUserControl
    {
        private readonly IActionCallback callback;
        private readonly Label label = new Label { Dock = DockStyle.Fill, AutoEllipsis = true };
        public Letter Letter { get; private set; }

        public RemindingItemNew(Letter letter, IActionCallback callback)
        {
            Letter = letter;
            this.callback = callback;
            Size = new Size(280, 44);
            label.Text = letter.title + "\n" + letter.createTime;
            // Unread letters start bold, and Read switches them to regular.
            label.Font = new Font(Font, letter.read ? FontStyle.Regular : FontStyle.Bold);
            label.Click += (s, e) => Read();
            LinkLabel del = new LinkLabel { Text = "×", Dock = DockStyle.Right, Width = 18 };
            del.Click += (s, e) => callback.ActionCallback(206, this);
            Controls.Add(label);
            Controls.Add(del);
        }

        public bool IsReaded() { return Letter.read; }
        /// <summary>
        /// Undoes the HighlightColor that Read sets.
        /// </summary>
        public void RestoreBackColor() { BackColor = Color.White; }

        /// <summary>
        /// Every click highlights the item and calls the callback with 0. The read request goes out
        /// only while Letter.read is false, so later clicks stop after the callback.
        /// </summary>
        private void Read()
        {
            BackColor = HighlightColor;
            callback.ActionCallback(0, this);
            if (Letter.read) return;
            // The result of the request is not inspected; read is set and the font made regular
            // right after it.
            WebToolkit.GetWebRequest(Program.UI.BasicUrl + "/userManage/readAllSystemMsg?userId=" + Program.MainController.UserInfo.UserId + "&sessionId=" + Program.MainController.UserInfo.SessionId, "&msgIds=" + Letter.id);
            Letter.read = true;
            label.Font = new Font(Font, FontStyle.Regular);
        }
    }
}

namespace MobileCloud
{
    /// <summary>One system message in the main-window notice list.</summary>
    public class RemindingItem : NorsarelUserControl
    {
        public Letter Letter { get; private set; }
        public RemindingItem(Letter letter)
        {
            Letter = letter;
            Size = new Size(600, 40);
            // Title and createTime on one line, separated by four spaces.
            Controls.Add(new Label { Text = letter.title + "    " + letter.createTime, Dock = DockStyle.Fill });
        }
    }
}

namespace MobileCloud.Com
{
    public class DataGridViewDisableCheckBoxColumn : DataGridViewCheckBoxColumn
    {
        /// <summary>
        /// Setting CellTemplate makes each cell this column creates a
        /// DataGridViewDisableCheckBoxCell instead of the stock check-box cell.
        /// </summary>
        public DataGridViewDisableCheckBoxColumn() { CellTemplate = new DataGridViewDisableCheckBoxCell(); }
    }
}
