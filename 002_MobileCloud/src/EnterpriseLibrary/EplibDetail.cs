/*
 * Shows details for the selected enterprise library, one of its nodes, or one of its files, in a
 * two-tab user control. Callers push data through the three Set...DetailData methods: the library
 * and node setters fill the first tab, and the file setter fills the second. Each setter selects
 * its own tab only when the isLibdetail flag says the other tab is showing, then gives focus back
 * to the main file list. The tab control's SelectedIndexChanged handler keeps that flag in step
 * when the user switches tabs by hand. The buttons hand work to the global Program objects: they
 * open a browser page, show a notification dialog, dispatch controller actions or refresh the file
 * list.
 */
namespace MobileCloud.EnterpriseLibrary
{
    using CCWin.SkinControl;
    using log4net;
    using MobileCloud.Properties;
    using Newtonsoft.Json.Linq;
    using GalroFen.ComView;
    using GalroFen.Utils;
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Web;
    using System.Windows.Forms;

    public class EplibDetail : UserControl
    {
        private IContainer components;
        private SkinTabControl skinTabControl;
        private TabPage tabPage_libdetail;
        private TabPage tabPage_filedetail;
        private Panel panel2;
        private Label label2;
        private Label label4;
        private Label label3;
        private Label labelCreateTime;
        private Label labelManager;
        private CheckBox checkBoxShowMyNodes;
        private Panel panel1;
        private Label label5;
        private RichTextBox labelContent;
        private Panel panel3;
        private Label label8;
        private Label label9;
        private Label label10;
        private Panel panel4;
        private RichTextBox filePermision;
        private Label label12;
        private Label label11;
        private Label labeltime;
        private Label labelpinglun;
        private Label labelfujian;
        private Label labelfilesize;
        private RichTextBox libPermission;
        private NorsarelLabel btnFujian;
        private NorsarelLabel btnPinglun;
        private NorsarelLabel btn_notify;
        private NorsarelLabel btn_libOutRecord;
        /// <summary>
        /// Set by callers through the EpLibData property. Both SetEplibDetailData and
        /// SetNodeDetailData read it for the description box.
        /// </summary>
        private EpLibData epLibData;
        private NorsarelFileInfo currentNode;

        public EplibDetail()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Builds one comma-joined string of file id, user name, password MD5 and a route segment
        /// ending in the library id. It URL-encodes that string and places it after "#" on
        /// login.html under the base URL, then hands the address to Process.Start. Any exception
        /// raised while building or launching the address is caught, and the click then does
        /// nothing more.
        /// </summary>
        private void btn_libOutRecord_Click(object sender, EventArgs e)
        {
            try
            {
                // The library id comes from the main menu's EpLibData, not from this control's
                // epLibData field.
                string str = Program.UI.MainForm.MainMenubar.MenuEpLibFile.EpLibData.id;
                string str2 = Program.MainController.UserInfo.FileId + "," + Program.MainController.UserInfo.UserName + "," + Program.MainController.UserInfo.PwdMd5 + ",enterprise/libout/" + str;
                // UTF-8 encoding escapes the commas and slashes, so "a,b" becomes "a%2cb" and the
                // fragment travels as one token.
                str2 = HttpUtility.UrlEncode(str2, Encoding.UTF8);
                string str3 = Program.UI.BasicUrl + "/login.html#" + str2;
                Process.Start(str3);
            }
            catch (Exception)
            {
            }
        }

        private void btn_notify_Click(object sender, EventArgs e)
        {
            // No new dialog opens while a window with this title already exists, so only one
            // notification window is open at a time.
            if (!Util.WindowExists("文库通知历史", null))
            {
                string nodeId = Program.MainController.FileViewModel.CurrentParentFile.GetStringValueOfJson("nodeId");
                string fileName = Program.MainController.FileViewModel.CurrentParentFile.FileName;
                // A parent node with no "nodeId" in its JSON falls back to the library's root node
                // id.
                if (string.IsNullOrEmpty(nodeId))
                {
                    nodeId = Program.UI.MainForm.MainMenubar.MenuEpLibFile.EpLibData.libNodeId;
                }
                new NotifyDialog(Program.UI.MainForm.MainMenubar.MenuEpLibFile.EpLibData.id, nodeId, fileName) { TopMost = true }.ShowOnScreenCenter(Program.UI.MainForm);
            }
        }

        private void btnexport_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Sends a numeric action code with an empty argument array to the main controller.
        /// </summary>
        private void btnFujian_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction(0xff, new object[0]);
        }

        private void btnPinglun_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction(270, new object[0]);
        }

        /// <summary>
        /// The Click event fires after CheckBox has toggled Checked, so a refresh started here sees
        /// the new state through ShowMyNodeOnly.
        /// </summary>
        private void checkBoxShowMyNodes_Click(object sender, EventArgs e)
        {
            Program.MainController.FileViewModel.UpdateFileListView();
        }

        /// <summary>
        /// Blanks the file tab's fields so that file data does not linger after the library or node
        /// view is shown.
        /// </summary>
        private void ClearFileDetail()
        {
            this.filePermision.Clear();
            this.labeltime.Text = "";
            this.labelfilesize.Text = "";
            this.labelfujian.Text = "";
            this.labelpinglun.Text = "";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds both tabs and wires the click handlers. It also wires SelectedIndexChanged, so
        /// isLibdetail follows manual tab changes. The fixed placeholder texts on the two count
        /// labels are overwritten by SetFileDetailData or blanked by ClearFileDetail.
        /// </summary>
        private void InitializeComponent()
        {
            this.skinTabControl = new SkinTabControl();
            this.tabPage_libdetail = new TabPage();
            this.labelContent = new RichTextBox();
            this.label5 = new Label();
            this.panel1 = new Panel();
            this.checkBoxShowMyNodes = new CheckBox();
            this.labelCreateTime = new Label();
            this.labelManager = new Label();
            this.label4 = new Label();
            this.label3 = new Label();
            this.label2 = new Label();
            this.panel2 = new Panel();
            this.libPermission = new RichTextBox();
            this.tabPage_filedetail = new TabPage();
            this.btnFujian = new NorsarelLabel();
            this.btnPinglun = new NorsarelLabel();
            this.labelpinglun = new Label();
            this.labelfujian = new Label();
            this.labelfilesize = new Label();
            this.labeltime = new Label();
            this.label12 = new Label();
            this.label11 = new Label();
            this.panel3 = new Panel();
            this.label8 = new Label();
            this.label9 = new Label();
            this.label10 = new Label();
            this.panel4 = new Panel();
            this.filePermision = new RichTextBox();
            this.btn_libOutRecord = new NorsarelLabel();
            this.btn_notify = new NorsarelLabel();
            this.skinTabControl.SuspendLayout();
            this.tabPage_libdetail.SuspendLayout();
            this.tabPage_filedetail.SuspendLayout();
            base.SuspendLayout();
            this.skinTabControl.Appearance = TabAppearance.FlatButtons;
            this.skinTabControl.BackColor = Color.White;
            this.skinTabControl.BaseColor = Color.White;
            this.skinTabControl.BorderColor = Color.White;
            this.skinTabControl.Controls.Add(this.tabPage_libdetail);
            this.skinTabControl.Controls.Add(this.tabPage_filedetail);
            this.skinTabControl.Dock = DockStyle.Fill;
            this.skinTabControl.Font = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.skinTabControl.ItemSize = new Size(0x77, 0x20);
            this.skinTabControl.Location = new Point(1, 0);
            this.skinTabControl.Margin = new Padding(0);
            this.skinTabControl.MsgContent = null;
            this.skinTabControl.Name = "skinTabControl";
            this.skinTabControl.Padding = new Point(0, 0);
            this.skinTabControl.PageColor = Color.White;
            this.skinTabControl.SelectedIndex = 0;
            this.skinTabControl.Size = new Size(0x103, 0x1b8);
            this.skinTabControl.SizeMode = TabSizeMode.Fixed;
            this.skinTabControl.TabIndex = 0;
            this.skinTabControl.SelectedIndexChanged += new EventHandler(this.skinTabControl_SelectedIndexChanged);
            this.tabPage_libdetail.BackColor = Color.White;
            this.tabPage_libdetail.Controls.Add(this.btn_notify);
            this.tabPage_libdetail.Controls.Add(this.btn_libOutRecord);
            this.tabPage_libdetail.Controls.Add(this.labelContent);
            this.tabPage_libdetail.Controls.Add(this.label5);
            this.tabPage_libdetail.Controls.Add(this.panel1);
            this.tabPage_libdetail.Controls.Add(this.checkBoxShowMyNodes);
            this.tabPage_libdetail.Controls.Add(this.labelCreateTime);
            this.tabPage_libdetail.Controls.Add(this.labelManager);
            this.tabPage_libdetail.Controls.Add(this.label4);
            this.tabPage_libdetail.Controls.Add(this.label3);
            this.tabPage_libdetail.Controls.Add(this.label2);
            this.tabPage_libdetail.Controls.Add(this.panel2);
            this.tabPage_libdetail.Controls.Add(this.libPermission);
            this.tabPage_libdetail.Location = new Point(4, 0x24);
            this.tabPage_libdetail.Name = "tabPage_libdetail";
            this.tabPage_libdetail.Padding = new Padding(3);
            this.tabPage_libdetail.Size = new Size(0xfb, 400);
            this.tabPage_libdetail.TabIndex = 0;
            this.tabPage_libdetail.Text = "文库详情";
            this.labelContent.BackColor = Color.White;
            this.labelContent.BorderStyle = BorderStyle.None;
            this.labelContent.Font = new Font("微软雅黑", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.labelContent.ForeColor = SystemColors.ControlDarkDark;
            this.labelContent.Location = new Point(0x10, 220);
            this.labelContent.Name = "labelContent";
            this.labelContent.ReadOnly = true;
            this.labelContent.ScrollBars = RichTextBoxScrollBars.Vertical;
            this.labelContent.Size = new Size(0xe5, 180);
            this.labelContent.TabIndex = 0x20;
            this.labelContent.Text = "";
            this.label5.AutoSize = true;
            this.label5.Location = new Point(14, 0xc9);
            this.label5.Name = "label5";
            this.label5.Size = new Size(0x41, 12);
            this.label5.TabIndex = 0x1f;
            this.label5.Text = "文库描述：";
            this.panel1.BackColor = Color.FromArgb(240, 240, 240);
            this.panel1.Location = new Point(5, 0xbd);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(0xf0, 1);
            this.panel1.TabIndex = 30;
            this.checkBoxShowMyNodes.AutoSize = true;
            this.checkBoxShowMyNodes.Location = new Point(0x10, 130);
            this.checkBoxShowMyNodes.Name = "checkBoxShowMyNodes";
            this.checkBoxShowMyNodes.Size = new Size(0xa2, 0x10);
            this.checkBoxShowMyNodes.TabIndex = 0x1d;
            this.checkBoxShowMyNodes.Text = " 仅显示当前我管理的节点";
            this.checkBoxShowMyNodes.UseVisualStyleBackColor = true;
            this.checkBoxShowMyNodes.Click += new EventHandler(this.checkBoxShowMyNodes_Click);
            this.labelCreateTime.AutoSize = true;
            this.labelCreateTime.Location = new Point(0x4f, 0x69);
            this.labelCreateTime.Name = "labelCreateTime";
            this.labelCreateTime.Size = new Size(0, 12);
            this.labelCreateTime.TabIndex = 0x1b;
            this.labelManager.AutoSize = true;
            this.labelManager.Location = new Point(0x4f, 0x4e);
            this.labelManager.Name = "labelManager";
            this.labelManager.Size = new Size(0, 12);
            this.labelManager.TabIndex = 0x1a;
            this.label4.AutoSize = true;
            this.label4.Location = new Point(14, 7);
            this.label4.Name = "label4";
            this.label4.Size = new Size(0x41, 12);
            this.label4.TabIndex = 0x19;
            this.label4.Text = "当前权限：";
            this.label3.AutoSize = true;
            this.label3.Location = new Point(14, 0x69);
            this.label3.Name = "label3";
            this.label3.Size = new Size(0x41, 12);
            this.label3.TabIndex = 0x18;
            this.label3.Text = "创建时间：";
            this.label2.AutoSize = true;
            this.label2.Location = new Point(14, 0x4e);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x41, 12);
            this.label2.TabIndex = 0x17;
            this.label2.Text = "管 理 员：";
            this.panel2.BackColor = Color.FromArgb(240, 240, 240);
            this.panel2.Location = new Point(4, 0x43);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(240, 1);
            this.panel2.TabIndex = 0x16;
            this.libPermission.BackColor = Color.White;
            this.libPermission.BorderStyle = BorderStyle.None;
            this.libPermission.Location = new Point(0x51, 5);
            this.libPermission.Name = "libPermission";
            this.libPermission.ReadOnly = true;
            this.libPermission.Size = new Size(0xa4, 0x37);
            this.libPermission.TabIndex = 0;
            this.libPermission.Text = "";
            this.tabPage_filedetail.BackColor = Color.White;
            this.tabPage_filedetail.Controls.Add(this.btnFujian);
            this.tabPage_filedetail.Controls.Add(this.btnPinglun);
            this.tabPage_filedetail.Controls.Add(this.labelpinglun);
            this.tabPage_filedetail.Controls.Add(this.labelfujian);
            this.tabPage_filedetail.Controls.Add(this.labelfilesize);
            this.tabPage_filedetail.Controls.Add(this.labeltime);
            this.tabPage_filedetail.Controls.Add(this.label12);
            this.tabPage_filedetail.Controls.Add(this.label11);
            this.tabPage_filedetail.Controls.Add(this.panel3);
            this.tabPage_filedetail.Controls.Add(this.label8);
            this.tabPage_filedetail.Controls.Add(this.label9);
            this.tabPage_filedetail.Controls.Add(this.label10);
            this.tabPage_filedetail.Controls.Add(this.panel4);
            this.tabPage_filedetail.Controls.Add(this.filePermision);
            this.tabPage_filedetail.Cursor = Cursors.Default;
            this.tabPage_filedetail.Location = new Point(4, 0x24);
            this.tabPage_filedetail.Name = "tabPage_filedetail";
            this.tabPage_filedetail.Padding = new Padding(3);
            this.tabPage_filedetail.Size = new Size(0xfb, 400);
            this.tabPage_filedetail.TabIndex = 1;
            this.tabPage_filedetail.Text = "文件详情";
            this.btnFujian.BackColor = Color.FromArgb(240, 240, 240);
            this.btnFujian.Cursor = Cursors.Hand;
            this.btnFujian.Font = new Font("微软雅黑", 9f);
            this.btnFujian.HighlightColor = Color.FromArgb(0x69, 0xbb, 0xf5);
            this.btnFujian.Location = new Point(0x95, 0x9d);
            this.btnFujian.MouseDownColor = Color.FromArgb(0x4e, 0xa6, 0xcc);
            this.btnFujian.Name = "btnFujian";
            this.btnFujian.NormalBackColor = Color.FromArgb(240, 240, 240);
            this.btnFujian.Size = new Size(0x3f, 20);
            this.btnFujian.State = ControlState.PENGDING;
            this.btnFujian.TabIndex = 0x3d;
            this.btnFujian.Text = "管理";
            this.btnFujian.TextAlign = ContentAlignment.MiddleCenter;
            this.btnFujian.Click += new EventHandler(this.btnFujian_Click);
            this.btnPinglun.BackColor = Color.FromArgb(240, 240, 240);
            this.btnPinglun.Cursor = Cursors.Hand;
            this.btnPinglun.Font = new Font("微软雅黑", 9f);
            this.btnPinglun.HighlightColor = Color.FromArgb(0x69, 0xbb, 0xf5);
            this.btnPinglun.Location = new Point(0x95, 0x81);
            this.btnPinglun.MouseDownColor = Color.FromArgb(0x4e, 0xa6, 0xcc);
            this.btnPinglun.Name = "btnPinglun";
            this.btnPinglun.NormalBackColor = Color.FromArgb(240, 240, 240);
            this.btnPinglun.Size = new Size(0x3f, 20);
            this.btnPinglun.State = ControlState.PENGDING;
            this.btnPinglun.TabIndex = 60;
            this.btnPinglun.Text = "查看";
            this.btnPinglun.TextAlign = ContentAlignment.MiddleCenter;
            this.btnPinglun.Click += new EventHandler(this.btnPinglun_Click);
            this.labelpinglun.Cursor = Cursors.Default;
            this.labelpinglun.Location = new Point(80, 0x85);
            this.labelpinglun.Name = "labelpinglun";
            this.labelpinglun.Size = new Size(0x3f, 0x10);
            this.labelpinglun.TabIndex = 0x2d;
            this.labelpinglun.Text = "1111";
            this.labelfujian.Cursor = Cursors.Default;
            this.labelfujian.Location = new Point(80, 160);
            this.labelfujian.Name = "labelfujian";
            this.labelfujian.Size = new Size(0x3f, 0x10);
            this.labelfujian.TabIndex = 0x2c;
            this.labelfujian.Text = "11111";
            this.labelfilesize.Location = new Point(80, 0x69);
            this.labelfilesize.Name = "labelfilesize";
            this.labelfilesize.Size = new Size(0xa4, 0x10);
            this.labelfilesize.TabIndex = 0x2b;
            this.labeltime.Location = new Point(80, 0x4e);
            this.labeltime.Name = "labeltime";
            this.labeltime.Size = new Size(0xa4, 0x10);
            this.labeltime.TabIndex = 0x2a;
            this.label12.AutoSize = true;
            this.label12.Cursor = Cursors.Default;
            this.label12.Location = new Point(0x26, 0x85);
            this.label12.Name = "label12";
            this.label12.Size = new Size(0x29, 12);
            this.label12.TabIndex = 0x29;
            this.label12.Text = "评论：";
            this.label11.AutoSize = true;
            this.label11.Cursor = Cursors.Default;
            this.label11.Location = new Point(0x26, 160);
            this.label11.Name = "label11";
            this.label11.Size = new Size(0x29, 12);
            this.label11.TabIndex = 40;
            this.label11.Text = "附件：";
            this.panel3.BackColor = Color.FromArgb(240, 240, 240);
            this.panel3.Location = new Point(5, 0xb9);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(240, 1);
            this.panel3.TabIndex = 0x27;
            this.label8.AutoSize = true;
            this.label8.Location = new Point(14, 7);
            this.label8.Name = "label8";
            this.label8.Size = new Size(0x41, 12);
            this.label8.TabIndex = 0x23;
            this.label8.Text = "当前权限：";
            this.label9.AutoSize = true;
            this.label9.Location = new Point(14, 0x4e);
            this.label9.Name = "label9";
            this.label9.Size = new Size(0x41, 12);
            this.label9.TabIndex = 0x22;
            this.label9.Text = "修改时间：";
            this.label10.AutoSize = true;
            this.label10.Location = new Point(14, 0x69);
            this.label10.Name = "label10";
            this.label10.Size = new Size(0x41, 12);
            this.label10.TabIndex = 0x21;
            this.label10.Text = "文件大小：";
            this.panel4.BackColor = Color.FromArgb(240, 240, 240);
            this.panel4.Location = new Point(4, 0x43);
            this.panel4.Name = "panel4";
            this.panel4.Size = new Size(240, 1);
            this.panel4.TabIndex = 0x20;
            this.filePermision.BackColor = Color.White;
            this.filePermision.BorderStyle = BorderStyle.None;
            this.filePermision.Font = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.filePermision.Location = new Point(0x51, 5);
            this.filePermision.Name = "filePermision";
            this.filePermision.ReadOnly = true;
            this.filePermision.Size = new Size(0xa4, 0x37);
            this.filePermision.TabIndex = 0x1f;
            this.filePermision.Text = "";
            this.btn_libOutRecord.BackColor = Color.FromArgb(240, 240, 240);
            this.btn_libOutRecord.Cursor = Cursors.Hand;
            this.btn_libOutRecord.Font = new Font("微软雅黑", 9f);
            this.btn_libOutRecord.HighlightColor = Color.FromArgb(0x69, 0xbb, 0xf5);
            this.btn_libOutRecord.Location = new Point(15, 0x99);
            this.btn_libOutRecord.MouseDownColor = Color.FromArgb(0x4e, 0xa6, 0xcc);
            this.btn_libOutRecord.Name = "btn_libOutRecord";
            this.btn_libOutRecord.NormalBackColor = Color.FromArgb(240, 240, 240);
            this.btn_libOutRecord.Size = new Size(90, 0x1c);
            this.btn_libOutRecord.State = ControlState.PENGDING;
            this.btn_libOutRecord.TabIndex = 0x3d;
            this.btn_libOutRecord.Text = "文档出库记录";
            this.btn_libOutRecord.TextAlign = ContentAlignment.MiddleCenter;
            this.btn_libOutRecord.Click += new EventHandler(this.btn_libOutRecord_Click);
            this.btn_notify.BackColor = Color.FromArgb(240, 240, 240);
            this.btn_notify.Cursor = Cursors.Hand;
            this.btn_notify.Font = new Font("微软雅黑", 9f);
            this.btn_notify.HighlightColor = Color.FromArgb(0x69, 0xbb, 0xf5);
            this.btn_notify.Location = new Point(0x7d, 0x99);
            this.btn_notify.MouseDownColor = Color.FromArgb(0x4e, 0xa6, 0xcc);
            this.btn_notify.Name = "btn_notify";
            this.btn_notify.NormalBackColor = Color.FromArgb(240, 240, 240);
            this.btn_notify.Size = new Size(90, 0x1c);
            this.btn_notify.State = ControlState.PENGDING;
            this.btn_notify.TabIndex = 0x3e;
            this.btn_notify.Text = "发布通知";
            this.btn_notify.TextAlign = ContentAlignment.MiddleCenter;
            this.btn_notify.Click += new EventHandler(this.btn_notify_Click);
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(240, 240, 240);
            base.Controls.Add(this.skinTabControl);
            base.Margin = new Padding(0);
            base.Name = "EplibDetail";
            base.Padding = new Padding(1, 0, 0, 0);
            base.Size = new Size(260, 440);
            this.skinTabControl.ResumeLayout(false);
            this.tabPage_libdetail.ResumeLayout(false);
            this.tabPage_libdetail.PerformLayout();
            this.tabPage_filedetail.ResumeLayout(false);
            this.tabPage_filedetail.PerformLayout();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// True while tab 0 (library/node) is the active tab. It starts true because the designer
        /// selects index 0.
        /// </summary>
        private bool isLibdetail = true;
        public EpLibData EpLibData
        {
            get { return epLibData; }
            set
            {
                epLibData = value;
            }
        }
        public NorsarelFileInfo CurrentNode
        {
            get
            {
                return currentNode;
            }
            set
            {
                currentNode = value;
            }
        }
        /// <summary>
        /// Fills the first tab for the library as a whole and restores the labels and controls that
        /// SetNodeDetailData changes or hides.
        /// </summary>
        public void SetEplibDetailData()
        {
            // Switching only on a mismatch keeps repeated calls from reselecting the tab and
            // moving focus each time.
            if (!isLibdetail)
            {
                isLibdetail = true;
                this.skinTabControl.SelectedTab = this.tabPage_libdetail;
                Program.UI.MainForm.FileListView.Focus();
            }
            tabPage_libdetail.Text = "文库详情";
            label3.Text = "创建时间：";
            checkBoxShowMyNodes.Visible = true;
            // Starts hidden. It becomes visible only when the current user is the manager.
            btn_libOutRecord.Visible = false;
            //管理员才能显示文档出库记录
            string managerId;

            // The manager id in the parent node's JSON wins. An empty one falls back to
            // epLibData.managerId. With no parent node, the button stays hidden.
            if (Program.MainController.FileViewModel.CurrentParentFile != null)
            {
                managerId = Program.MainController.FileViewModel.CurrentParentFile.GetStringValueOfJson("managerId");
                if (string.IsNullOrEmpty(managerId))
                {
                    if (epLibData != null)
                    {
                        btn_libOutRecord.Visible = epLibData.managerId.Equals(Program.MainController.UserInfo.UserId);
                    }
                }
                else
                {
                    btn_libOutRecord.Visible = managerId.Equals(Program.MainController.UserInfo.UserId);
                }
            }
            if (epLibData != null)
            {
                labelManager.Text = epLibData.managerName;
                labelCreateTime.Text = epLibData.createDate;

                //权限
                string strPermission = "";
                // Collects permission words in a fixed order, each followed by "、" except the
                // last. For example, visit and read only give "浏览、阅读、", which the trim below turns
                // into "浏览、阅读".
                if (MenuEpLibFile.GetPermission(epLibData.rootPermission, PermissonIndex.PermissonVisit))
                {
                    strPermission += "浏览、";
                }
                if (MenuEpLibFile.GetPermission(epLibData.rootPermission, PermissonIndex.PermissonRead))
                {
                    strPermission += "阅读、";
                }
                if (MenuEpLibFile.GetPermission(epLibData.rootPermission, PermissonIndex.PermissonUpload))
                {
                    strPermission += "上传、";
                }
                if (MenuEpLibFile.GetPermission(epLibData.rootPermission, PermissonIndex.PermissonOutLib))
                {
                    strPermission += "下载、";
                }
                if (MenuEpLibFile.GetPermission(epLibData.rootPermission, PermissonIndex.PermissonDelete))
                {
                    strPermission += "删除";
                }

                // The text ends in "、" only when delete is absent, so the trim removes that one
                // separator.
                if (strPermission.EndsWith("、"))
                {
                    strPermission = strPermission.Substring(0, strPermission.Length - 1);
                }
                libPermission.Text = strPermission;

                // The description is replaced only when the library id changes, so repeat calls
                // for the same library leave the box's text alone.
                if (labelContent.Tag == null || !labelContent.Tag.ToString().Equals(epLibData.id))
                {
                    labelContent.Text = epLibData.comment;
                    labelContent.Tag = epLibData.id;
                }

            }
            // The notify button shows for the manager, using the same id rule as above. It also
            // shows when the parent's Tag2 is 1 and its Tag permission string grants write or
            // upload.
            bool showNotify = false;
            if (Program.MainController.FileViewModel.CurrentParentFile != null)
            {
                managerId = Program.MainController.FileViewModel.CurrentParentFile.GetStringValueOfJson("managerId");
                if (string.IsNullOrEmpty(managerId))
                {
                    if (epLibData != null)
                    {
                        showNotify = epLibData.managerId.Equals(Program.MainController.UserInfo.UserId);
                    }
                }
                else
                {
                    showNotify = managerId.Equals(Program.MainController.UserInfo.UserId);
                }
                if (showNotify==false)
                {
                    // Tag2 is cast to int and Tag is read as the permission string. Both are
                    // expected to be set on the parent node.
                    int nodetype = (int)Program.MainController.FileViewModel.CurrentParentFile.Tag2;
                    string permission = Program.MainController.FileViewModel.CurrentParentFile.Tag as string;
                    if (nodetype==1)
                    {
                        if (MenuEpLibFile.GetPermission(permission, PermissonIndex.PermissonWrite) || MenuEpLibFile.GetPermission(permission, PermissonIndex.PermissonUpload))
                        {
                            showNotify = true;
                        }
                    }

                }
                

            }
            btn_notify.Visible = showNotify;
            ClearFileDetail();
        }

        /// <summary>
        /// Reuses the first tab for a node: it relabels the tab and the date caption, and hides all
        /// three library-only controls. The manager name and permissions come from the node's JSON.
        /// The description still comes from epLibData, so EpLibData must be set before this is
        /// called.
        /// </summary>
        public void SetNodeDetailData(NorsarelFileInfo nodeInfo)
        {
            if (!isLibdetail)
            {
                isLibdetail = true;
                this.skinTabControl.SelectedTab = this.tabPage_libdetail;
                Program.UI.MainForm.FileListView.Focus();
            }
            tabPage_libdetail.Text = "节点详情";
            label3.Text = "修改时间：";
            checkBoxShowMyNodes.Visible = false;
            btn_libOutRecord.Visible = false;
            btn_notify.Visible = false;

            labelManager.Text = nodeInfo.GetStringValueOfJson("managerName");
            labelCreateTime.Text = nodeInfo.Mtime;

            //权限
            string fileInfoPermission = nodeInfo.GetStringValueOfJson("permission");
            string strPermission = "";
            if (MenuEpLibFile.GetPermission(fileInfoPermission, PermissonIndex.PermissonVisit))
            {
                strPermission += "浏览、";
            }
            if (MenuEpLibFile.GetPermission(fileInfoPermission, PermissonIndex.PermissonRead))
            {
                strPermission += "阅读、";
            }
            if (MenuEpLibFile.GetPermission(fileInfoPermission, PermissonIndex.PermissonUpload))
            {
                strPermission += "上传、";
            }
            if (MenuEpLibFile.GetPermission(fileInfoPermission, PermissonIndex.PermissonOutLib))
            {
                strPermission += "下载、";
            }
            if (MenuEpLibFile.GetPermission(fileInfoPermission, PermissonIndex.PermissonDelete))
            {
                strPermission += "删除";
            }
            if (strPermission.EndsWith("、"))
            {
                strPermission = strPermission.Substring(0, strPermission.Length - 1);
            }
            libPermission.Text = strPermission;
            if (labelContent.Tag == null || !labelContent.Tag.ToString().Equals(epLibData.id))
            {
                labelContent.Text = epLibData.comment;
                labelContent.Tag = epLibData.id;
            }

            ClearFileDetail();
        }

        /// <summary>
        /// Fills the second tab, switching to it only when the first tab was active. It builds the
        /// same permission words as the first tab, formats FileSize with Util.CalculateFileSize,
        /// and shows the "attaCount" and "evaCount" JSON values as text.
        /// </summary>
        public void SetFileDetailData(NorsarelFileInfo fileInfo)
        {
            if (isLibdetail)
            {
                isLibdetail = false;
                this.skinTabControl.SelectedTab = this.tabPage_filedetail;
                Program.UI.MainForm.FileListView.Focus();
            }

            string fileInfoPermission = fileInfo.GetStringValueOfJson("permission");
            string strPermission = "";
            if (MenuEpLibFile.GetPermission(fileInfoPermission, PermissonIndex.PermissonVisit))
            {
                strPermission += "浏览、";
            }
            if (MenuEpLibFile.GetPermission(fileInfoPermission, PermissonIndex.PermissonRead))
            {
                strPermission += "阅读、";
            }
            if (MenuEpLibFile.GetPermission(fileInfoPermission, PermissonIndex.PermissonUpload))
            {
                strPermission += "上传、";
            }
            if (MenuEpLibFile.GetPermission(fileInfoPermission, PermissonIndex.PermissonOutLib))
            {
                strPermission += "下载、";
            }
            if (MenuEpLibFile.GetPermission(fileInfoPermission, PermissonIndex.PermissonDelete))
            {
                strPermission += "删除";
            }

            if (strPermission.EndsWith("、"))
            {
                strPermission = strPermission.Substring(0, strPermission.Length - 1);
            }
            filePermision.Text = strPermission;

            labeltime.Text = fileInfo.Mtime;
            labelfilesize.Text = Util.CalculateFileSize(fileInfo.FileSize);
            labelfujian.Text = fileInfo.GetStringValueOfJson("attaCount");
            labelpinglun.Text = fileInfo.GetStringValueOfJson("evaCount");
        }

        /// <summary>
        /// Exposes the checkbox so code outside this control can filter the file list.
        /// </summary>
        public bool ShowMyNodeOnly()
        {
            return checkBoxShowMyNodes.Checked;
        }

        /// <summary>
        /// Keeps isLibdetail in step with the active tab, whether the user or a setter changed it.
        /// </summary>
        private void skinTabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            isLibdetail = (skinTabControl.SelectedIndex == 0);
        }
    }
}
