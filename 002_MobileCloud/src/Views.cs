using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MobileCloud.Message;
using Newtonsoft.Json.Linq;

namespace MobileCloud
{
    /// <summary>Base of the list-row controls: a row colour for hover/selection.</summary>
    public class NorsarelUserControl : UserControl
    {
        public Color HighlightColor { get; set; } = Color.FromArgb(229, 243, 251);
    }

    /// <summary>Full-text search results: one SearchResultItem per hit.</summary>
    public class SearchResultView : UserControl
    {
        private readonly FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, FlowDirection = FlowDirection.TopDown, WrapContents = false };

        public SearchResultView() { BackColor = Color.White; Controls.Add(panel); }

        public void SetResultList(List<SearchResultObject> results)
        {
            panel.Controls.Clear();
            if (results == null || results.Count == 0) { panel.Controls.Add(new Label { Text = "没有找到相关文件", AutoSize = true }); return; }
            foreach (SearchResultObject r in results)
            {
                SearchResultItem item = new SearchResultItem();
                item.SetData(r);
                panel.Controls.Add(item);
            }
        }
    }

    /// <summary>Browser window of the video player page.</summary>
    public class PlayerDialog : Form
    {
        private readonly WebBrowser browser = new WebBrowser { Dock = DockStyle.Fill };

        public PlayerDialog(string url)
        {
            Text = "曙光播放器";
            Size = new Size(800, 600);
            StartPosition = FormStartPosition.CenterScreen;
            Controls.Add(browser);
            LoadUrl(url);
        }

        public void LoadUrl(string url) { browser.Navigate(url); }
    }
}

namespace MobileCloud.CloudFile
{
    /// <summary>Tool bar and context menu of the FFT (fast transfer) lists.</summary>
    public class MenuFFT : UserControl
    {
        public ToolStripButton btnClose;
        public ToolStripMenuItem toolCloseFFT;
        public ContextMenuStrip FftPopmenu = new ContextMenuStrip();

        public MenuFFT()
        {
            ToolStrip bar = new ToolStrip { Dock = DockStyle.Fill, GripStyle = ToolStripGripStyle.Hidden, BackColor = Color.White };
            bar.Items.Add(Button("新建FFT", ActionType.ACTION_FFT_TRANSFER_NEW));
            bar.Items.Add(Button("复制地址", ActionType.ACTION_FFT_TRANSFER_COPY));
            bar.Items.Add(Button("设置", ActionType.ACTION_FFT_TRANSFER_SETTING));
            bar.Items.Add(btnClose = Button("关闭", ActionType.ACTION_FFT_TRANSFER_CLOSE));
            bar.Items.Add(Button("删除", ActionType.ACTION_FFT_TRANSFER_DELETE));
            bar.Items.Add(Button("转发", MsgType.FILE_FWD));
            Controls.Add(bar);
            FftPopmenu.Items.Add(Item("复制地址", ActionType.ACTION_FFT_TRANSFER_COPY));
            FftPopmenu.Items.Add(Item("设置", ActionType.ACTION_FFT_TRANSFER_SETTING));
            FftPopmenu.Items.Add(toolCloseFFT = Item("关闭FFT", ActionType.ACTION_FFT_TRANSFER_CLOSE));
            FftPopmenu.Items.Add(Item("删除", ActionType.ACTION_FFT_TRANSFER_DELETE));
            FftPopmenu.Items.Add(Item("转发", MsgType.FILE_FWD));
        }

        private static ToolStripButton Button(string text, int action)
        {
            ToolStripButton b = new ToolStripButton(text);
            b.Click += (s, e) => Program.MainController.DoAction(action);
            return b;
        }
        private static ToolStripMenuItem Item(string text, int action)
        {
            ToolStripMenuItem m = new ToolStripMenuItem(text);
            m.Click += (s, e) => Program.MainController.DoAction(action);
            return m;
        }
    }

    /// <summary>Tool bar and context menu of the received-files list.</summary>
    public class MenuRecieve : UserControl
    {
        public ContextMenuStrip FilePopmenu = new ContextMenuStrip();
        private readonly ToolStripButton btnOpen, btnDownload, btnDelete;

        public MenuRecieve()
        {
            ToolStrip bar = new ToolStrip { Dock = DockStyle.Fill, GripStyle = ToolStripGripStyle.Hidden, BackColor = Color.White };
            bar.Items.Add(btnOpen = Button("打开", MsgType.FILE_OPEN));
            bar.Items.Add(btnDownload = Button("下载", MsgType.FILE_DOWNLOAD));
            bar.Items.Add(btnDelete = Button("删除", MsgType.FILE_DELETE));
            Controls.Add(bar);
            string[] names = { "打开", "移动", "删除", "转发", "另存", "下载", "属性", "存为新文件夹", "置顶" };
            int[] actions = { MsgType.FILE_OPEN, MsgType.FILE_MOVE, MsgType.FILE_DELETE, MsgType.FILE_FWD, MsgType.FILE_SAVEAS, MsgType.FILE_DOWNLOAD, MsgType.OPEN_FOLDER_BY_ID, MsgType.FILE_SAVE_NEW_FOLDER, MsgType.UI_REFRESH };
            for (int i = 0; i < names.Length; i++)
            {
                int a = actions[i];
                ToolStripMenuItem m = new ToolStripMenuItem(names[i]);
                m.Click += (s, e) => Program.MainController.FileViewModel.DoActionAboutFile(a);
                FilePopmenu.Items.Add(m);
            }
        }

        /// <summary>The mask's first three characters show ("1") or hide 打开/移动/删除, its last three 属性/存为新文件夹/置顶; 转发/另存/下载 stay as they are.</summary>
        public void FilePoupShow(string mask)
        {
            for (int i = 0; i < mask.Length && i < 6; i++)
                FilePopmenu.Items[i < 3 ? i : i + 3].Visible = mask[i] != '0';
        }

        public void SetButtonEnabled(bool open, bool download, bool delete)
        {
            btnOpen.Enabled = open; btnDownload.Enabled = download; btnDelete.Enabled = delete;
        }

        private static ToolStripButton Button(string text, int action)
        {
            ToolStripButton b = new ToolStripButton(text);
            b.Click += (s, e) => Program.MainController.FileViewModel.DoActionAboutFile(action);
            return b;
        }
    }

    /// <summary>One user row of the share-permission list.</summary>
    public class ShareItem : UserControl
    {
        public CheckBox CheckBoxUpdownload = new CheckBox { Text = "上传/下载", AutoSize = true };
        public CheckBox CheckBoxDownload = new CheckBox { Text = "下载", AutoSize = true };
        public CheckBox CheckBoxUpload = new CheckBox { Text = "上传", AutoSize = true };
        public CheckBox CheckBoxRead = new CheckBox { Text = "只读", AutoSize = true };
        public CheckBox CheckBoxInfo = new CheckBox { Text = "通知", AutoSize = true };
        private ShareItemData data;
        public ShareItem(IActionCallback callback, string name)
        {
            Height = 30;
            FlowLayoutPanel p = new FlowLayoutPanel { Dock = DockStyle.Fill };
            p.Controls.Add(new Label { Text = name, Width = 120, TextAlign = ContentAlignment.MiddleLeft });
            foreach (CheckBox c in new[] { CheckBoxUpdownload, CheckBoxDownload, CheckBoxUpload, CheckBoxRead, CheckBoxInfo })
            {
                p.Controls.Add(c);
                c.Click += CheckBox_Click;
            }
            Controls.Add(p);
        }

        public void ResetView(IActionCallback callback, string name) { ((Label)Controls[0].Controls[0]).Text = name; }

        public ShareItemData ShareItemData { get { return data; } set { data = value; if (data != null) data.View = this; } }

        public void InitChecked() { if (data != null) data.InitChecked(); }

        // A level box works like a radio button; the notice box is independent.
        private void CheckBox_Click(object sender, EventArgs e)
        {
            if (data == null) return;
            if (sender == CheckBoxInfo) { data.CheckBoxInfoChecked = CheckBoxInfo.Checked; return; }
            data.SetCheckState(sender == CheckBoxUpdownload, sender == CheckBoxDownload, sender == CheckBoxUpload, sender == CheckBoxRead);
            data.FileSharePermissionView.permission = data.getPermission();
        }
    }
}

namespace MobileCloud.Notice
{
    /// <summary>Message centre pop-up under the user card: hosts NoticeListViewNew.</summary>
    public class NoticeForm : Form
    {
        public NoticeListViewNew NoticeListView { get; private set; }

        public NoticeForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Size = new Size(300, 372);
            NoticeListView = new NoticeListViewNew { Dock = DockStyle.Fill };
            Controls.Add(NoticeListView);
            Deactivate += (s, e) => Hide();
        }

        public void ShowNoticeForm()
        {
            Form main = Program.UI.MainForm;
            Left = main.Left + main.Width - Width - 2;
            Top = main.Top + 110 - 12;
            Show(main);
            NoticeListView.GetSystemMsg();
        }
    }
}

namespace MobileCloud.EnterpriseLibrary
{
    /// <summary>One user row of the node-permission editor, in its header's columns: the row's own box, the user, 阅读, 上传,
    /// 下载 (out-lib) and 删除.</summary>
    public class AuthorityItem : UserControl
    {
        // Each box's index in AuthorityItemData, and the left edge and width of its header column.
        private static readonly int[] indexes = { 0, 2, 4, 7, 6 }, lefts = { 0, 102, 149, 195, 241 }, widths = { 20, 46, 45, 45, 49 };
        private readonly CheckBox[] boxes = new CheckBox[indexes.Length];
        private readonly Label label = new Label { Location = new Point(21, 0), Size = new Size(80, 30), TextAlign = ContentAlignment.MiddleCenter };

        public AuthorityItemData AuthorityItemData { get; private set; }

        public AuthorityItem(AuthorityItemData data)
        {
            Height = 30;
            Controls.Add(label);
            for (int i = 0; i < indexes.Length; i++)
            {
                int index = indexes[i];
                CheckBox box = boxes[i] = new CheckBox { Location = new Point(lefts[i] + (widths[i] - 14) / 2, 8), Size = new Size(14, 14) };
                box.Click += (s, e) => AuthorityItemData.SetCheckedState(index, box.Checked);
                Controls.Add(box);
            }
            ResetView(data);
        }

        public void ResetView(AuthorityItemData data)
        {
            AuthorityItemData = data;
            data.View = this;
            label.Text = data.CompanyLibPermission == null ? "" : data.CompanyLibPermission.userName;
            bool[] c = { data.checkInfoChecked, data.checkReadChecked, data.checkUploadChecked, data.checkOutLibChecked, data.checkDeleteChecked };
            for (int i = 0; i < c.Length; i++) boxes[i].Checked = c[i];
        }

        public void SetCheckedState(int index, bool isChecked)
        {
            int i = Array.IndexOf(indexes, index);
            if (i >= 0) boxes[i].Checked = isChecked;
        }
    }

    /// <summary>A library notice (/company/getCompanyNoticeDataPage).</summary>
    public class EplibNoticeData
    {
        public string id { get; set; }
        public string content { get; set; }
        public string userName { get; set; }
        public string cTime { get; set; }
    }

    public class EplibNoticeItem : UserControl
    {
        public EplibNoticeItem(EplibNoticeData data, IActionCallback callback)
        {
            Size = new Size(420, 48);
            Controls.Add(new Label { Text = data.userName + "  " + data.cTime + "\n" + data.content, Dock = DockStyle.Fill });
            LinkLabel del = new LinkLabel { Text = "删除", Dock = DockStyle.Right, Width = 40 };
            del.Click += (s, e) => callback.ActionCallback(0, data.id);
            Controls.Add(del);
        }
    }

    /// <summary>Out-of-library approvals: pending, checked and the user's own requests.</summary>
    public class EpLibManageView : UserControl, INetCallback
    {
        private readonly ListView list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, CheckBoxes = true };
        // In the order of ApplicationDetailDialog's view types: 0 audits, 1 shows the audit result, 2 is the applicant's own.
        private static readonly string[] paths = { "/company/getCompanyPend", "/company/getCompanyChecked", "/company/getCompanyUserApply" };
        private string lastPath;

        public EpLibManageView()
        {
            list.Columns.Add("申请人", 120); list.Columns.Add("申请原因", 260); list.Columns.Add("申请时间", 160); list.Columns.Add("状态", 80);
            // An audited or cancelled request closes its dialog with OK, and the list is asked again.
            list.DoubleClick += (s, e) =>
            {
                if (list.SelectedItems.Count > 0 && new ApplicationDetailDialog(Array.IndexOf(paths, lastPath), list.SelectedItems[0].Tag as CompanyApproval).ShowDialog(Program.UI.MainForm) == DialogResult.OK) UpdateData();
            };
            Controls.Add(list);
        }

        public void UpdateData() { if (lastPath != null) Request(lastPath); }
        public void GetCompanyPend() { Request(paths[0]); }
        public void GetCompanyChecked() { Request(paths[1]); }
        public void GetCompanyUserApply() { Request(paths[2]); }

        public void DeleteCompanyApproval()
        {
            List<string> ids = new List<string>();
            foreach (ListViewItem i in list.CheckedItems) ids.Add(((CompanyApproval)i.Tag).id);
            if (ids.Count == 0) { Util.ShowMessageBox("请选择要删除的记录!", ControlExs.MyMessageBoxIcon.Warning, Program.UI.MainForm); return; }
            new NetRequestTask(1, this).Execute(Program.UI.BasicUrl + "/company/deleteCompanyApproval?approvalIds=" + string.Join(",", ids) + Util.GetUserMustIds(Program.MainController.UserInfo));
        }

        private void Request(string path)
        {
            lastPath = path;
            new NetRequestTask(0, this).Execute(Program.UI.BasicUrl + path + "?start=0&limit=0" + Util.GetUserMustIds(Program.MainController.UserInfo));
        }

        public void NetCallback(int requestType, params object[] param)
        {
            JObject o;
            try { o = JObject.Parse(param[0] as string); } catch (Exception) { return; }
            if (!Util.objToBool(o["success"])) { Util.ShowMessageBox(Util.objToString(o["msg"]), ControlExs.MyMessageBoxIcon.Error, Program.UI.MainForm); return; }
            if (requestType == 1) { Request(lastPath); return; }
            list.Items.Clear();
            JArray rows = o["data"] as JArray;
            if (rows == null) return;
            foreach (JToken r in rows)
            {
                CompanyApproval c = r.ToObject<CompanyApproval>();
                ListViewItem item = new ListViewItem(new[] { c.applyUserName, c.reason, c.cTime, AuditDetailDialog.StatusText(c.status) }) { Tag = c };
                list.Items.Add(item);
            }
        }
    }
}

namespace MobileCloud.Com
{
    /// <summary>Password screen in front of the safe box.</summary>
    public class SafeboxPassword : UserControl
    {
        private readonly TextBox password = new TextBox { PasswordChar = '*', Width = 160, Location = new Point(10, 30) };
        private readonly Label tip = new Label { AutoSize = true, Location = new Point(10, 8), Text = "请输入安全文柜密码：" };

        public SafeboxPassword()
        {
            Button ok = new Button { Text = "确定", Location = new Point(10, 60) };
            ok.Click += (s, e) => Verify();
            password.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) Verify(); };
            Controls.AddRange(new Control[] { tip, password, ok });
        }

        public void ClearPassword() { password.Text = ""; }

        /// <summary>Asks the service whether the user has set up a safe box yet.</summary>
        public bool CheckHasSafeBox()
        {
            string r = WebToolkit.GetWebRequest(Program.UI.BasicUrl + "/secretCabDeploy/isHasSafeBox" + Util.GetOnlyUserMustIds(Program.MainController.UserInfo), null);
            try { bool has = Util.objToBool(JObject.Parse(r)["success"]); tip.Text = has ? "请输入安全文柜密码：" : "请先设置安全文柜密码："; return has; }
            catch (Exception) { return false; }
        }

        private void Verify()
        {
            string url = Program.UI.BasicUrl + "/secretCabDeploy/loginSafeBox?passWd=" + Util.GetMd5Hash(password.Text) + Util.GetUserMustIds(Program.MainController.UserInfo);
            JObject o;
            try { o = JObject.Parse(WebToolkit.GetWebRequest(url, null)); } catch (Exception) { return; }
            ClearPassword();
            if (Util.objToBool(o["success"])) Program.MainController.DoAction((int)ClientMessage.ActionType.SAFEBOX_MY_FILE);
            else Util.ShowMessageBox(Util.objToString(o["msg"]), ControlExs.MyMessageBoxIcon.Error, Program.UI.MainForm);
        }
    }
}
