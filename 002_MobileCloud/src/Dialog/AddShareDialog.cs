/*
 * Runs a WinForms dialog where the user picks people or groups from a tree, gives each a share
 * permission, and sends the result to the server, either as a new share for one file or as an
 * update to an existing share. The OK button stays disabled until two flags are set: one by tree
 * callback 14, and one by a background loader that, for an existing share, first fills the list
 * from its stored permission views. Header labels toggle one permission column for every listed
 * item. Network replies return through NetCallback and child-dialog results through
 * DialogCallback, keyed by integer request and dialog types. Group create and rename requests
 * refresh the group list instead of closing the dialog.
 */
using CCWin;
using CCWin.SkinClass;
using CCWin.SkinControl;
using ControlExs;
using MobileCloud.Com;
using MobileCloud.CloudFile;
using MobileCloud.com;
using MobileCloud.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Text;
using System.Web;
using System.Windows.Forms;
using System.Threading;

namespace MobileCloud.Dialog
{
    /// <summary>
    /// Acts as callback target for the user tree (ActionCallback), for network requests
    /// (NetCallback), and for the group dialogs it opens (DialogCallback), so the same instance
    /// receives every asynchronous result.
    /// </summary>
    public class AddShareDialog : BasicDialog, IActionCallback, INetCallback, CreateDialogCallback, IDialogCallback
    {
        private IContainer components;
        private Label label1;
        private MyButton cancelbtn;
        private MyButton okbtn;
        private MyButton btnRight;
        private MyButton btnLeft;
        private Label label2;
        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel tableLayoutPanel2;
        private CheckBox checkBoxAllUser;
        private Label labelUserInfo;
        private Label checkRead;
        private Label checkUpload;
        private Label checkDownload;
        private Label checkUpdownLoad;
        private NorsarelFlowObjectView flowLayoutPanel;
        private SkinLabel createGroupSkinLabel;
        private SkinCheckBox skinCheckBox1;
        private UserTreeview userTreeview;
        private Label label3;
        private ToolTip shareToolTip;

        /// <summary>
        /// File to share when the dialog was built with a file id; the create path (ActionType 0)
        /// uses it.
        /// </summary>
        private string fileId;
        /// <summary>
        /// Existing share when the dialog was built with a NorsarelFileInfo; the update path
        /// (ActionType 1) reads its id, old permission views and path from it.
        /// </summary>
        private NorsarelFileInfo shareInfo;
        /// <summary>
        /// 0 means create a new share from fileId; 1 means add members to shareInfo. okbtn_Click
        /// re-enables the button for any other value instead of sending.
        /// </summary>
        private int ActionType;
        /// <summary>
        /// Group picked in the tree when exactly one group is checked (callback 13); rename and
        /// member edits act on it.
        /// </summary>
        private GroupManageEntity modifyGroup;
        /// <summary>
        /// True while the tree search box holds text; AddItem then also pushes already-known items
        /// back into the visible list.
        /// </summary>
        private bool isSearchView;
        /// <summary>
        /// Toggle states for the four header columns; SetCheckState keeps at most one of them true
        /// and falls back to read-only when all are false.
        /// </summary>
        private bool allCheckUpdownLoad;
        private bool allCheckDownload;
        private bool allCheckUpload;
        private bool allCheckRead;
        /// <summary>
        /// Set on the UI thread once LoadShareUser finishes; together with isBuildUsertree it gates
        /// the OK button.
        /// </summary>
        private bool isLoadShareUser;
        /// <summary>
        /// Set by tree callback 14.
        /// </summary>
        private bool isBuildUsertree;

        /// <summary>
        /// Disposes the designer container, which owns the tooltip, before the base form cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: the member tree on the left, &gt;&gt; and &lt;&lt; buttons to move
        /// entries, and a right-hand table whose header row has an all-items check box in column 0,
        /// the user name in column 1, then the up-and-download, download, upload and read-only
        /// labels in columns 2 to 5. The flow view below the header holds one ShareItemData per
        /// share target. It is shown 100 at a time (PageSize).
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.label3 = new Label();
            this.skinCheckBox1 = new SkinCheckBox();
            this.createGroupSkinLabel = new SkinLabel();
            this.userTreeview = new UserTreeview();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.tableLayoutPanel2 = new TableLayoutPanel();
            this.checkRead = new Label();
            this.checkUpload = new Label();
            this.checkDownload = new Label();
            this.checkBoxAllUser = new CheckBox();
            this.labelUserInfo = new Label();
            this.checkUpdownLoad = new Label();
            this.flowLayoutPanel = new NorsarelFlowObjectView();
            this.label2 = new Label();
            this.btnLeft = new MyButton();
            this.btnRight = new MyButton();
            this.cancelbtn = new MyButton();
            this.okbtn = new MyButton();
            this.label1 = new Label();
            this.shareToolTip = new ToolTip(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            base.SuspendLayout();

            this.label3.AutoSize = true;
            this.label3.BackColor = Color.Transparent;
            this.label3.Location = new Point(290, 51);
            this.label3.Name = "label3";
            this.label3.Size = new Size(245, 12);
            this.label3.TabIndex = 56;
            this.label3.Text = "*勾选/取消勾选配置项时均会对所有成员生效";

            this.skinCheckBox1.AutoSize = true;
            this.skinCheckBox1.BackColor = Color.Transparent;
            this.skinCheckBox1.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.skinCheckBox1.DownBack = null;
            this.skinCheckBox1.Font = new Font("微软雅黑", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.skinCheckBox1.Location = new Point(10, 385);
            this.skinCheckBox1.MouseBack = null;
            this.skinCheckBox1.Name = "skinCheckBox1";
            this.skinCheckBox1.NormlBack = null;
            this.skinCheckBox1.SelectedDownBack = null;
            this.skinCheckBox1.SelectedMouseBack = null;
            this.skinCheckBox1.SelectedNormlBack = null;
            this.skinCheckBox1.Size = new Size(147, 21);
            this.skinCheckBox1.TabIndex = 13;
            this.skinCheckBox1.Text = "同时创建即时通讯群组";
            this.skinCheckBox1.UseVisualStyleBackColor = false;

            this.createGroupSkinLabel.AutoSize = true;
            this.createGroupSkinLabel.BackColor = Color.Transparent;
            this.createGroupSkinLabel.BorderColor = Color.Transparent;
            this.createGroupSkinLabel.Cursor = Cursors.Hand;
            this.createGroupSkinLabel.Font = new Font("宋体", 9f, FontStyle.Bold, GraphicsUnit.Point, 134);
            this.createGroupSkinLabel.ForeColor = Color.Blue;
            this.createGroupSkinLabel.Location = new Point(188, 33);
            this.createGroupSkinLabel.Name = "createGroupSkinLabel";
            this.createGroupSkinLabel.Size = new Size(77, 12);
            this.createGroupSkinLabel.TabIndex = 12;
            this.createGroupSkinLabel.Text = "+创建成员组";
            this.createGroupSkinLabel.Click += new EventHandler(this.createGroupSkinLabel_Click);

            this.userTreeview.ActionType = 0;
            this.userTreeview.BackColor = Color.Transparent;
            this.userTreeview.Callback = null;
            this.userTreeview.CanDeleteGroup = false;
            this.userTreeview.IsSearchView = false;
            this.userTreeview.Location = new Point(5, 50);
            this.userTreeview.Margin = new Padding(0);
            this.userTreeview.Name = "userTreeview";
            this.userTreeview.Size = new Size(247, 319);
            this.userTreeview.TabIndex = 11;

            this.tableLayoutPanel1.BackColor = Color.FromArgb(237, 245, 251);
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel, 0, 1);
            this.tableLayoutPanel1.Location = new Point(291, 70);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 40f));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
            this.tableLayoutPanel1.Size = new Size(420, 299);
            this.tableLayoutPanel1.TabIndex = 10;

            this.tableLayoutPanel2.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
            this.tableLayoutPanel2.ColumnCount = 6;
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 26f));
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 27.80652f));
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 21.84798f));
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 16.78184f));
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 16.78184f));
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 16.78184f));
            this.tableLayoutPanel2.Controls.Add(this.checkRead, 5, 0);
            this.tableLayoutPanel2.Controls.Add(this.checkUpload, 4, 0);
            this.tableLayoutPanel2.Controls.Add(this.checkDownload, 3, 0);
            this.tableLayoutPanel2.Controls.Add(this.checkBoxAllUser, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.labelUserInfo, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.checkUpdownLoad, 2, 0);
            this.tableLayoutPanel2.Dock = DockStyle.Fill;
            this.tableLayoutPanel2.Location = new Point(0, 0);
            this.tableLayoutPanel2.Margin = new Padding(0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
            this.tableLayoutPanel2.Size = new Size(420, 40);
            this.tableLayoutPanel2.TabIndex = 0;

            this.checkRead.Anchor = AnchorStyles.Top | AnchorStyles.Bottom;
            this.checkRead.AutoSize = true;
            this.checkRead.Cursor = Cursors.Hand;
            this.checkRead.Font = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.checkRead.Location = new Point(364, 1);
            this.checkRead.Margin = new Padding(0);
            this.checkRead.Name = "checkRead";
            this.checkRead.Size = new Size(41, 38);
            this.checkRead.TabIndex = 6;
            this.checkRead.Text = "仅浏览";
            this.checkRead.TextAlign = ContentAlignment.MiddleCenter;
            this.shareToolTip.SetToolTip(this.checkRead, "点击全选/全消");
            this.checkRead.Click += new EventHandler(this.checkBoxRead_Checked);

            this.checkUpload.Anchor = AnchorStyles.Top | AnchorStyles.Bottom;
            this.checkUpload.AutoSize = true;
            this.checkUpload.Cursor = Cursors.Hand;
            this.checkUpload.Font = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.checkUpload.Location = new Point(297, 1);
            this.checkUpload.Margin = new Padding(0);
            this.checkUpload.Name = "checkUpload";
            this.checkUpload.Size = new Size(41, 38);
            this.checkUpload.TabIndex = 5;
            this.checkUpload.Text = "仅上传";
            this.checkUpload.TextAlign = ContentAlignment.MiddleCenter;
            this.shareToolTip.SetToolTip(this.checkUpload, "点击全选/全消");
            this.checkUpload.Click += new EventHandler(this.checkBoxUpload_Checked);

            this.checkDownload.Anchor = AnchorStyles.Top | AnchorStyles.Bottom;
            this.checkDownload.AutoSize = true;
            this.checkDownload.Cursor = Cursors.Hand;
            this.checkDownload.Font = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.checkDownload.Location = new Point(232, 1);
            this.checkDownload.Margin = new Padding(0);
            this.checkDownload.Name = "checkDownload";
            this.checkDownload.Size = new Size(41, 38);
            this.checkDownload.TabIndex = 3;
            this.checkDownload.Text = "仅下载";
            this.checkDownload.TextAlign = ContentAlignment.MiddleCenter;
            this.shareToolTip.SetToolTip(this.checkDownload, "点击全选/全消");
            this.checkDownload.Click += new EventHandler(this.checkBoxDownload_Checked);

            this.checkBoxAllUser.Anchor = AnchorStyles.Top | AnchorStyles.Bottom;
            this.checkBoxAllUser.AutoSize = true;
            this.checkBoxAllUser.Cursor = Cursors.Hand;
            this.checkBoxAllUser.Location = new Point(6, 1);
            this.checkBoxAllUser.Margin = new Padding(0);
            this.checkBoxAllUser.Name = "checkBoxAllUser";
            this.checkBoxAllUser.Size = new Size(15, 38);
            this.checkBoxAllUser.TabIndex = 0;
            this.checkBoxAllUser.TextAlign = ContentAlignment.MiddleCenter;
            this.checkBoxAllUser.TextImageRelation = TextImageRelation.TextBeforeImage;
            this.checkBoxAllUser.UseVisualStyleBackColor = true;
            this.checkBoxAllUser.Click += new EventHandler(this.checkBoxAllUser_Click);

            this.labelUserInfo.AutoSize = true;
            this.labelUserInfo.Dock = DockStyle.Fill;
            this.labelUserInfo.Font = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.labelUserInfo.Location = new Point(28, 1);
            this.labelUserInfo.Margin = new Padding(0);
            this.labelUserInfo.Name = "labelUserInfo";
            this.labelUserInfo.Size = new Size(107, 38);
            this.labelUserInfo.TabIndex = 1;
            this.labelUserInfo.Text = "共享用户";
            this.labelUserInfo.TextAlign = ContentAlignment.MiddleCenter;

            this.checkUpdownLoad.Anchor = AnchorStyles.Top | AnchorStyles.Bottom;
            this.checkUpdownLoad.AutoSize = true;
            this.checkUpdownLoad.Cursor = Cursors.Hand;
            this.checkUpdownLoad.Font = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.checkUpdownLoad.Location = new Point(151, 1);
            this.checkUpdownLoad.Margin = new Padding(0);
            this.checkUpdownLoad.Name = "checkUpdownLoad";
            this.checkUpdownLoad.Size = new Size(53, 38);
            this.checkUpdownLoad.TabIndex = 2;
            this.checkUpdownLoad.Text = "上传下载";
            this.checkUpdownLoad.TextAlign = ContentAlignment.MiddleCenter;
            this.shareToolTip.SetToolTip(this.checkUpdownLoad, "点击全选/全消");
            this.checkUpdownLoad.Click += new EventHandler(this.checkBoxUpdownload_Checked);

            this.flowLayoutPanel.AutoScroll = true;
            this.flowLayoutPanel.Callback = null;
            this.flowLayoutPanel.Dock = DockStyle.Fill;
            this.flowLayoutPanel.DrawBorder = true;
            this.flowLayoutPanel.FlowObjectType = FlowObjectType.Unknow;
            this.flowLayoutPanel.IsSearchView = false;
            this.flowLayoutPanel.Location = new Point(0, 40);
            this.flowLayoutPanel.Margin = new Padding(0);
            this.flowLayoutPanel.MatchSize = true;
            this.flowLayoutPanel.Name = "flowLayoutPanel";
            this.flowLayoutPanel.Padding = new Padding(1);
            this.flowLayoutPanel.PageSize = 100;
            this.flowLayoutPanel.Size = new Size(420, 259);
            this.flowLayoutPanel.TabIndex = 1;

            this.label2.AutoSize = true;
            this.label2.BackColor = Color.Transparent;
            this.label2.Font = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.label2.Location = new Point(290, 33);
            this.label2.Name = "label2";
            this.label2.Size = new Size(65, 12);
            this.label2.TabIndex = 9;
            this.label2.Text = "共享权限：";

            this.btnLeft.Font = new Font("微软雅黑", 9f);
            this.btnLeft.Location = new Point(255, 234);
            this.btnLeft.Name = "btnLeft";
            this.btnLeft.Size = new Size(32, 23);
            this.btnLeft.TabIndex = 8;
            this.btnLeft.Text = "<<";
            this.btnLeft.UseVisualStyleBackColor = true;
            this.btnLeft.Click += new EventHandler(this.btnLeft_Click);

            this.btnRight.Font = new Font("微软雅黑", 9f);
            this.btnRight.Location = new Point(255, 205);
            this.btnRight.Name = "btnRight";
            this.btnRight.Size = new Size(32, 23);
            this.btnRight.TabIndex = 7;
            this.btnRight.Text = ">>";
            this.btnRight.UseVisualStyleBackColor = true;
            this.btnRight.Click += new EventHandler(this.btnRight_Click);

            this.cancelbtn.Font = new Font("微软雅黑", 9f);
            this.cancelbtn.Location = new Point(628, 385);
            this.cancelbtn.Name = "cancelbtn";
            this.cancelbtn.Size = new Size(75, 23);
            this.cancelbtn.TabIndex = 6;
            this.cancelbtn.Text = "取消";
            this.cancelbtn.UseVisualStyleBackColor = true;
            this.cancelbtn.Click += new EventHandler(this.cancelbtn_Click);

            this.okbtn.Font = new Font("微软雅黑", 9f);
            this.okbtn.Location = new Point(547, 385);
            this.okbtn.Name = "okbtn";
            this.okbtn.Size = new Size(75, 23);
            this.okbtn.TabIndex = 5;
            this.okbtn.Text = "确定";
            this.okbtn.UseVisualStyleBackColor = true;
            this.okbtn.Click += new EventHandler(this.okbtn_Click);

            this.label1.AutoSize = true;
            this.label1.BackColor = Color.Transparent;
            this.label1.Font = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.label1.Location = new Point(7, 33);
            this.label1.Name = "label1";
            this.label1.Size = new Size(95, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "请选择组织成员:";

            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(71, 158, 211);
            base.ClientSize = new Size(720, 415);
            base.Controls.Add(this.label3);
            base.Controls.Add(this.skinCheckBox1);
            base.Controls.Add(this.createGroupSkinLabel);
            base.Controls.Add(this.userTreeview);
            base.Controls.Add(this.tableLayoutPanel1);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.btnLeft);
            base.Controls.Add(this.btnRight);
            base.Controls.Add(this.cancelbtn);
            base.Controls.Add(this.okbtn);
            base.Controls.Add(this.label1);
            base.Name = "AddShareDialog";
            this.Load += new EventHandler(this.AddShareDialog_Load);
            this.Shown += new EventHandler(this.AddShareDialog_Shown);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Exposes the header check box so other code can read or replace the all-items toggle.
        /// </summary>
        public CheckBox CheckBoxAllUser
        {
            get
            {
                return this.checkBoxAllUser;
            }
            set
            {
                this.checkBoxAllUser = value;
            }
        }

        public string FileId
        {
            get
            {
                return this.fileId;
            }
            set
            {
                this.fileId = value;
            }
        }

        public bool IsSearchView
        {
            get
            {
                return this.isSearchView;
            }
            set
            {
                this.isSearchView = value;
            }
        }

        /// <summary>
        /// Create mode: ActionType 0 with only a file id, so LoadShareUser loads no existing
        /// members. OK starts disabled until the tree and the loader both report ready. The tree
        /// gets this dialog as its callback and parent view so that its action icons and events
        /// come back here.
        /// </summary>
        public AddShareDialog(string fileId)
        {
            this.ActionType = 0;
            this.fileId = fileId;
            this.InitializeComponent();
            // Has to come after InitializeComponent, which sets the flow view type to Unknow.
            this.flowLayoutPanel.FlowObjectType = FlowObjectType.ShareItemData;
            this.Text = "添加共享成员";
            this.SetDbStyle();
            this.okbtn.Enabled = false;
            this.userTreeview.SetText("搜索:已有成员组");
            this.userTreeview.CanDeleteGroup = true;
            this.userTreeview.Callback = this;
            this.userTreeview.TreeView_user.DrawActionIcon = true;
            this.userTreeview.TreeView_user.ParentView = this;
            if (Program.ISVERSION2)
            {
                this.skinCheckBox1.Visible = false;
            }
        }

        /// <summary>
        /// Update mode: ActionType 1, keeping the existing share so its current members can be
        /// loaded after the tree is built and sent back as oldFileShares on OK.
        /// </summary>
        public AddShareDialog(NorsarelFileInfo shareInfo)
        {
            this.InitializeComponent();
            this.flowLayoutPanel.FlowObjectType = FlowObjectType.ShareItemData;
            this.SetDbStyle();
            this.ActionType = 1;
            this.Text = "添加共享成员";
            this.shareInfo = shareInfo;
            this.okbtn.Enabled = false;
            this.userTreeview.SetText("搜索:已有成员组");
            this.userTreeview.CanDeleteGroup = true;
            this.userTreeview.Callback = this;
            this.userTreeview.TreeView_user.DrawActionIcon = true;
            this.userTreeview.TreeView_user.ParentView = this;
            if (Program.ISVERSION2)
            {
                this.skinCheckBox1.Visible = false;
            }
        }

        /// <summary>
        /// Looks up the non-public DoubleBuffered property through reflection, because it is
        /// protected on Control, and hands it to Util.SetControlDoubleBuffered for this form.
        /// </summary>
        private void SetDbStyle()
        {
            PropertyInfo propertyInfo = base.GetType().GetProperty("DoubleBuffered", BindingFlags.NonPublic | BindingFlags.Instance);
            Util.SetControlDoubleBuffered(this, propertyInfo);
        }

        /// <summary>
        /// Child-folder mode: keeps the permission table editable but hides the buttons that add or
        /// remove members and the group-creation controls, so only permissions of the loaded
        /// entries can change.
        /// </summary>
        public void SetChildFoldShare()
        {
            this.Text = "子文件夹共享设置";
            this.btnRight.Visible = false;
            this.btnLeft.Visible = false;
            this.createGroupSkinLabel.Visible = false;
            this.skinCheckBox1.Visible = false;
        }

        /// <summary>
        /// Reads the fileSharePermissionViews array from the share's JSON and replaces the flow
        /// view content with one ShareItemData per entry. Each item's checks come from its stored
        /// view via InitChecked. A missing token, a non-array token or an empty list leaves the
        /// current content untouched.
        /// </summary>
        private void InitData()
        {
            JToken jToken = this.shareInfo.GetJObjectofJson("fileSharePermissionViews");
            if (jToken != null && jToken is JArray)
            {
                List<FileSharePermissionView> list = JsonConvert.DeserializeObject<List<FileSharePermissionView>>(jToken.ToString());
                if (list != null && list.Count > 0)
                {
                    this.flowLayoutPanel.ClearData();
                    foreach (FileSharePermissionView current in list)
                    {
                        ShareItemData flowObject = new ShareItemData(this, current.name)
                        {
                            FileSharePermissionView = current
                        };
                        flowObject.InitChecked();
                        // Adds with false and refreshes once with UpdateView after the loop
                        // instead of redrawing per item.
                        this.flowLayoutPanel.Add(flowObject, false);
                    }
                    this.flowLayoutPanel.UpdateView();
                }
            }
        }

        /// <summary>
        /// Copies the header check box state to the info check box of each item in Datalist, the
        /// list iterated through DataCount.
        /// </summary>
        private void checkBoxAllUser_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < this.flowLayoutPanel.DataCount(); i++)
            {
                object value = this.flowLayoutPanel.Datalist[i];
                ShareItemData shareItemData = value as ShareItemData;
                shareItemData.CheckBoxInfoChecked = this.checkBoxAllUser.Checked;
            }
            this.flowLayoutPanel.SetFocus();
        }

        private void cancelbtn_Click(object sender, EventArgs e)
        {
            base.DialogResult = DialogResult.Cancel;
            base.Close();
        }

        /// <summary>
        /// Each column toggle flips its own flag and then resets the other three through
        /// SetCheckState, so the columns behave as exclusive choices. If this click turns the
        /// column off, SetCheckState switches the read-only flag on. The same four values are
        /// pushed to every item in Datalist.
        /// </summary>
        private void checkBoxUpdownload_Checked(object sender, EventArgs e)
        {
            this.allCheckUpdownLoad = !this.allCheckUpdownLoad;
            this.SetCheckState(this.allCheckUpdownLoad, false, false, false);
            for (int i = 0; i < this.flowLayoutPanel.DataCount(); i++)
            {
                object value = this.flowLayoutPanel.Datalist[i];
                ShareItemData shareItemData = value as ShareItemData;
                shareItemData.SetCheckState(this.allCheckUpdownLoad, false, false, false);
            }
            this.flowLayoutPanel.SetFocus();
        }

        private void checkBoxDownload_Checked(object sender, EventArgs e)
        {
            this.allCheckDownload = !this.allCheckDownload;
            this.SetCheckState(false, this.allCheckDownload, false, false);
            for (int i = 0; i < this.flowLayoutPanel.DataCount(); i++)
            {
                object value = this.flowLayoutPanel.Datalist[i];
                ShareItemData shareItemData = value as ShareItemData;
                shareItemData.SetCheckState(false, this.allCheckDownload, false, false);
            }
            this.flowLayoutPanel.SetFocus();
        }

        private void checkBoxUpload_Checked(object sender, EventArgs e)
        {
            this.allCheckUpload = !this.allCheckUpload;
            this.SetCheckState(false, false, this.allCheckUpload, false);
            for (int i = 0; i < this.flowLayoutPanel.DataCount(); i++)
            {
                object value = this.flowLayoutPanel.Datalist[i];
                ShareItemData shareItemData = value as ShareItemData;
                shareItemData.SetCheckState(false, false, this.allCheckUpload, false);
            }
            this.flowLayoutPanel.SetFocus();
        }

        private void checkBoxRead_Checked(object sender, EventArgs e)
        {
            this.allCheckRead = !this.allCheckRead;
            this.SetCheckState(false, false, false, this.allCheckRead);
            for (int i = 0; i < this.flowLayoutPanel.DataCount(); i++)
            {
                object value = this.flowLayoutPanel.Datalist[i];
                ShareItemData shareItemData = value as ShareItemData;
                shareItemData.SetCheckState(false, false, false, this.allCheckRead);
            }
            this.flowLayoutPanel.SetFocus();
        }

        /// <summary>
        /// Stores the four column flags. If all four are false, read-only becomes true. Example:
        /// upload is on and the user clicks its header, so allCheckUpload becomes false; the call
        /// (false, false, false, false) then leaves allCheckRead true.
        /// </summary>
        public void SetCheckState(bool updownload, bool download, bool upload, bool readOnly)
        {
            this.allCheckUpdownLoad = updownload;
            this.allCheckDownload = download;
            this.allCheckUpload = upload;
            this.allCheckRead = readOnly;
            if (!this.allCheckUpdownLoad && !this.allCheckDownload && !this.allCheckUpload && !this.allCheckRead)
            {
                this.allCheckRead = true;
            }
        }

        /// <summary>
        /// Dispatches tree and item events by code. 1 clears the header check box. 2 re-checks it
        /// when every item in Datalist is checked. 13 switches the group label between create and
        /// modify. 14 marks the tree as built and starts the member loader. 15 adds a single
        /// department node. 273 and 274 filter the flow view by text or by tree node.
        /// </summary>
        public void ActionCallback(int requestType, params object[] results)
        {
            switch (requestType)
            {
                case 1:
                    this.checkBoxAllUser.Checked = false;
                    break;
                case 2:
                    {
                        // Stops at the first unchecked item. An empty list leaves allChecked true,
                        // so the header box gets checked.
                        bool allChecked = true;
                        for (int i = 0; i < this.flowLayoutPanel.DataCount(); i++)
                        {
                            object value = this.flowLayoutPanel.Datalist[i];
                            ShareItemData shareItemData = value as ShareItemData;
                            if (!shareItemData.CheckBoxInfoChecked)
                            {
                                allChecked = false;
                                break;
                            }
                        }
                        if (allChecked)
                        {
                            this.checkBoxAllUser.Checked = true;
                        }
                        break;
                    }
                default:
                    switch (requestType)
                    {
                        case 13:
                            {
                                // The label text is what createGroupSkinLabel_Click later tests,
                                // so exactly one checked group switches it to modify mode and
                                // remembers that group.
                                List<GroupManageEntity> selectCheckGroupList = this.userTreeview.GetSelectCheckGroupList();
                                if (selectCheckGroupList.Count == 1)
                                {
                                    this.createGroupSkinLabel.Text = "修改群组";
                                    this.modifyGroup = this.userTreeview.GetSelectCheckGroupList()[0];
                                }
                                else
                                {
                                    this.createGroupSkinLabel.Text = "+创建成员组";
                                }
                                break;
                            }
                        case 14:
                            this.isBuildUsertree = true;
                            this.SetOkbuttonEnabled();
                            {
                                // Loads on a worker thread so the tree callback returns at once;
                                // LoadShareUser marshals its UI work back with SyncBeginInvoke.
                                Thread thread = new Thread(delegate ()
                                {
                                    LoadShareUser();
                                });
                                thread.Start();
                                break;
                            }
                        default:
                            switch (requestType)
                            {
                                case 15:
                                    // Only tab 0 (the user tree) is handled. The node is added
                                    // with only read-only set, and only if no entry in the full
                                    // list has the same target id.
                                    if (this.userTreeview.TabControl.SelectedIndex == 0)
                                    {
                                        DepartmetnTreeNode departmetnTreeNode = results[0] as DepartmetnTreeNode;
                                        if (!this.IsContain(departmetnTreeNode))
                                        {
                                            ShareItemData flowObject = this.createShareItemDomain(departmetnTreeNode.name, departmetnTreeNode.id, departmetnTreeNode.siteId, 0);
                                            flowObject.SetCheckState(false, false, false, true);
                                            this.flowLayoutPanel.Add(flowObject, true);
                                        }
                                    }
                                    break;
                                case 273:
                                    {
                                        string searchText = results[0] as string;
                                        // An empty or null search text ends search mode; the flag
                                        // also changes how AddItem handles existing entries.
                                        this.IsSearchView = !string.IsNullOrEmpty(searchText);
                                        this.flowLayoutPanel.IsSearchView = this.IsSearchView;
                                        this.flowLayoutPanel.DoSearch(searchText);
                                        break;
                                    }
                                case 274:
                                    this.flowLayoutPanel.IsSearchView = true;
                                    // With a TreeNode, filters the flow view to the users under
                                    // that node; null results pass null to DoSearchByNode.
                                    if (results != null)
                                    {
                                        object node = results[0];
                                        if (node != null && node is TreeNode)
                                        {
                                            List<string> allUserAtNode = this.userTreeview.GetAllUserAtNode(node as TreeNode);
                                            this.flowLayoutPanel.DoSearchByNode(allUserAtNode);
                                        }
                                    }
                                    else
                                    {
                                        this.flowLayoutPanel.DoSearchByNode(null);
                                    }
                                    break;
                            }
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Waits 500 ms on the worker thread, then on the UI thread loads the existing members in
        /// update mode (ActionType 1) and sets isLoadShareUser. In create mode it only sets the
        /// flag.
        /// </summary>
        private void LoadShareUser()
        {
            Thread.Sleep(500);
            if (this.ActionType == 1)
            {
                Util.SyncBeginInvoke(this, delegate
                {
                    this.InitData();
                    this.isLoadShareUser = true;
                    this.SetOkbuttonEnabled();
                });
            }
            else
            {
                Util.SyncBeginInvoke(this, delegate
                {
                    this.isLoadShareUser = true;
                    this.SetOkbuttonEnabled();
                });
            }
        }

        /// <summary>
        /// Enables OK only when both readiness flags are true, so whichever of callback 14 or the
        /// loader finishes last turns it on.
        /// </summary>
        private void SetOkbuttonEnabled()
        {
            if (this.isBuildUsertree && this.isLoadShareUser)
            {
                this.okbtn.Enabled = true;
            }
        }

        private void btnRight_Click(object sender, EventArgs e)
        {
            this.AddItem();
        }

        /// <summary>
        /// Tab 0 moves the selected users (type 0), any other tab moves the selected groups (type
        /// 1). A target with no entry in AllDataList gets a new read-only item. In search view, an
        /// existing entry found in AllDataList but missing from Datalist is added to Datalist, so
        /// it shows in the filtered list without creating a second item. The view is redrawn once
        /// at the end.
        /// </summary>
        private void AddItem()
        {
            if (this.userTreeview.TabControl.SelectedIndex == 0)
            {
                List<DepartmetnTreeNode> selectUserList = this.userTreeview.GetSelectUserList();
                foreach (DepartmetnTreeNode current in selectUserList)
                {
                    ShareItemData shareItemData = this.IsContainShareItemData(current);
                    if (shareItemData == null)
                    {
                        shareItemData = this.createShareItemDomain(current.name, current.id, current.siteId, 0);
                        shareItemData.SetCheckState(false, false, false, true);
                        this.flowLayoutPanel.Add(shareItemData, false);
                    }
                    else if (shareItemData != null && this.isSearchView)
                    {
                        bool alreadyListed = false;
                        foreach (object listed in this.flowLayoutPanel.Datalist)
                        {
                            ShareItemData listedItem = listed as ShareItemData;
                            if (listedItem != null && current.id == listedItem.FileSharePermissionView.targetId)
                            {
                                alreadyListed = true;
                                break;
                            }
                        }
                        if (!alreadyListed)
                        {
                            this.flowLayoutPanel.Datalist.Add(shareItemData);
                        }
                    }
                }
            }
            else
            {
                List<GroupManageEntity> selectGroupList = this.userTreeview.GetSelectGroupList();
                foreach (GroupManageEntity group in selectGroupList)
                {
                    ShareItemData shareItemData = this.IsContainShareItemData(group);
                    if (shareItemData == null)
                    {
                        shareItemData = this.createShareItemDomain(group.Name, group.Id, group.siteId, 1);
                        shareItemData.SetCheckState(false, false, false, true);
                        this.flowLayoutPanel.Add(shareItemData, false);
                    }
                    else if (this.isSearchView)
                    {
                        bool alreadyListed = false;
                        foreach (object listed in this.flowLayoutPanel.Datalist)
                        {
                            ShareItemData listedItem = listed as ShareItemData;
                            if (listedItem != null && group.Id == listedItem.FileSharePermissionView.targetId)
                            {
                                alreadyListed = true;
                                break;
                            }
                        }
                        if (!alreadyListed)
                        {
                            this.flowLayoutPanel.Datalist.Add(shareItemData);
                        }
                    }
                }
            }
            this.flowLayoutPanel.UpdateView();
        }

        /// <summary>
        /// Matches by target id against every item, not just the visible ones, so filtered-out
        /// entries still count as present.
        /// </summary>
        private bool IsContain(DepartmetnTreeNode node)
        {
            foreach (object current in this.flowLayoutPanel.AllDataList())
            {
                ShareItemData shareItemData = current as ShareItemData;
                if (shareItemData != null && node.id == shareItemData.FileSharePermissionView.targetId)
                {
                    return true;
                }
            }
            return false;
        }

        private bool IsContain(GroupManageEntity group)
        {
            foreach (object current in this.flowLayoutPanel.AllDataList())
            {
                ShareItemData shareItemData = current as ShareItemData;
                if (shareItemData != null && group.Id == shareItemData.FileSharePermissionView.targetId)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the first item whose target id equals the node id, or null. AddItem uses it to
        /// pick between creating an item and showing an existing one.
        /// </summary>
        private ShareItemData IsContainShareItemData(DepartmetnTreeNode node)
        {
            foreach (object current in this.flowLayoutPanel.AllDataList())
            {
                ShareItemData shareItemData = current as ShareItemData;
                if (shareItemData != null && node.id == shareItemData.FileSharePermissionView.targetId)
                {
                    return shareItemData;
                }
            }
            return null;
        }

        private ShareItemData IsContainShareItemData(GroupManageEntity group)
        {
            foreach (object current in this.flowLayoutPanel.AllDataList())
            {
                ShareItemData shareItemData = current as ShareItemData;
                if (shareItemData != null && group.Id == shareItemData.FileSharePermissionView.targetId)
                {
                    return shareItemData;
                }
            }
            return null;
        }

        /// <summary>
        /// Builds an item with browsing off and no relation id. type is 0 for users or departments
        /// and 1 for groups, as passed by AddItem and the node callback. The permission stays empty
        /// until okbtn_Click fills it.
        /// </summary>
        public ShareItemData createShareItemDomain(string targetName, string targetId, string siteId, int type)
        {
            ShareItemData result = new ShareItemData(this, targetName)
            {
                FileSharePermissionView = 
				{
					targetId = targetId,
					type = type,
					openBrowse = 0,
					relationId = null,
					siteId = siteId
				}
            };
            return result;
        }

        private void btnLeft_Click(object sender, EventArgs e)
        {
            this.RemoveItem();
        }

        /// <summary>
        /// Removes every checked item from the full list. After a removal the next item moves into
        /// slot i, so i is stepped back. The list and count are read again on each pass. Once the
        /// list is empty, the header box is cleared.
        /// </summary>
        private void RemoveItem()
        {
            for (int i = 0; i < this.flowLayoutPanel.AllDataCount(); i++)
            {
                object value = this.flowLayoutPanel.AllDataList()[i];
                ShareItemData shareItemData = value as ShareItemData;
                if (shareItemData.CheckBoxInfoChecked)
                {
                    this.flowLayoutPanel.Remove(value, false);
                    i--;
                }
            }
            this.flowLayoutPanel.UpdateView();
            if (this.flowLayoutPanel.AllDataCount() == 0)
            {
                this.checkBoxAllUser.Checked = false;
            }
        }

        /// <summary>
        /// Disables OK so a second click cannot send again, then collects every item in
        /// AllDataList, including filtered-out ones. Each item's view gets its permission from
        /// getPermission, and the array goes out as JSON. Create mode sends a GET to
        /// createFileShare. Update mode POSTs to addSharePersonGroup with the new and old
        /// permission JSON, the share id (shareInfo.Id when shareId is empty), the IM group check
        /// box state as True/False, and the source path. NetCallback re-enables the button.
        /// </summary>
        private void okbtn_Click(object sender, EventArgs e)
        {
            this.okbtn.Enabled = false;
            Thread.Sleep(200);
            FileSharePermissionView[] permissionViews = new FileSharePermissionView[this.flowLayoutPanel.AllDataCount()];
            for (int i = 0; i < this.flowLayoutPanel.AllDataCount(); i++)
            {
                object value = this.flowLayoutPanel.AllDataList()[i];
                ShareItemData shareItemData = value as ShareItemData;
                FileSharePermissionView fileSharePermissionView = shareItemData.FileSharePermissionView;
                string permission = shareItemData.getPermission();
                fileSharePermissionView.permission = permission;
                permissionViews[i] = fileSharePermissionView;
            }
            string fileShares = JsonConvert.SerializeObject(permissionViews);
            if (this.ActionType == 0)
            {
                this.createFileShare(this.fileId, fileShares);
            }
            else if (this.ActionType == 1)
            {
                this.shareInfo.GetJObjectofJson("fileSharePermissionViews");
                string shareId = this.shareInfo.GetStringValueOfJson("shareId");
                if (string.IsNullOrEmpty(shareId))
                {
                    shareId = this.shareInfo.Id;
                }
                string stringValueOfJson = this.shareInfo.GetStringValueOfJson("fileSharePermissionViews");
                string url = Program.UI.BasicUrl + "/fileShare/addSharePersonGroup?" + Util.GetUserMustIds(Program.MainController.UserInfo);
                string postData = string.Concat(new object[]
				{
					"fileId=",
					this.shareInfo.GetStringValueOfJson("fileId"),
					"&fileShares=",
					HttpUtility.UrlEncode(fileShares, Encoding.UTF8),
					"&oldFileShares=",
					HttpUtility.UrlEncode(stringValueOfJson, Encoding.UTF8),
					"&shareId=",
					shareId,
					"&hasNumberGroup=",
					this.skinCheckBox1.Checked,
					"&sourcePath=",
					HttpUtility.UrlEncode(this.shareInfo.FileName, Encoding.UTF8)
				});
                NetRequestTask request = new NetRequestTask(1, this, null);
                request.Execute(url, postData, true);
            }
            else
            {
                this.okbtn.Enabled = true;
            }
        }

        /// <summary>
        /// Request type 0. The permission JSON is escaped with Uri.EscapeDataString because it
        /// travels in the query string.
        /// </summary>
        private void createFileShare(string fileId, string fileShares)
        {
            string url = Program.UI.BasicUrl + "/fileShare/createFileShare?fileId=" + fileId + "&fileShares=" + Uri.EscapeDataString(fileShares) + Util.GetUserMustIds(Program.MainController.UserInfo);
            NetRequestTask netRequestTask = new NetRequestTask(0, this, null);
            netRequestTask.Execute(url, true);
        }

        /// <summary>
        /// Re-enables OK first, so a failed or empty reply leaves the dialog usable. An empty reply
        /// returns without a message. success false shows msg in an error box. Types 2 and 3 (group
        /// create, member set, rename) reload the group list and keep the dialog open. Types 0 and
        /// 1 show a success box, close with OK, and then notify DlgCallback with this dialog's type
        /// and tags.
        /// </summary>
        public void NetCallback(int requestType, params object[] param)
        {
            this.okbtn.Enabled = true;
            string response = param[0] as string;
            if (string.IsNullOrEmpty(response))
            {
                return;
            }
            JObject jObject = JObject.Parse(response);
            bool success = Convert.ToBoolean(Util.GetJsonValue(jObject.Children(), "success"));
            string jsonValue = Util.GetJsonValue(jObject.Children(), "msg");
            if (!success)
            {
                Util.ShowMessageBox("操作失败：" + jsonValue, MyMessageBoxIcon.Error, this);
                return;
            }
            if (success)
            {
                if (requestType == 3 || requestType == 2)
                {
                    this.userTreeview.GetGroupList();
                }
                else
                {
                    Util.ShowMessageBox("设置成功", MyMessageBoxIcon.Information, null);
                    base.DialogResult = DialogResult.OK;
                    base.Close();
                    if (this.DlgCallback != null)
                    {
                        this.DlgCallback.DialogCallback(this.DialogType, DialogResult.OK, this.GetTags());
                    }
                }
            }
        }

        /// <summary>
        /// Starts loading the tree once the form is visible; its completion reaches ActionCallback
        /// 14 and unlocks OK together with the loader.
        /// </summary>
        private void AddShareDialog_Shown(object sender, EventArgs e)
        {
            this.userTreeview.GetUserTreeData(-1);
        }

        /// <summary>
        /// The label text set by callback 13 decides the mode: create opens NewGroup in mode 1
        /// (dialog type 7), otherwise NewGroup in mode 2 (type 8) prefilled with the remembered
        /// group's name.
        /// </summary>
        private void createGroupSkinLabel_Click(object sender, EventArgs e)
        {
            if (this.createGroupSkinLabel.Text.Equals("+创建成员组"))
            {
                new NewGroup(1, this)
                {
                    DlgCallback = this,
                    DialogType = 7,
                    TopMost = true
                }.ShowOnScreenCenter(this);
            }
            else
            {
                new NewGroup(2, this)
                {
                    InputContent = this.modifyGroup.Name,
                    DlgCallback = this,
                    DialogType = 8,
                    TopMost = true
                }.ShowOnScreenCenter(this);
            }
        }

        /// <summary>
        /// Opens the member editor for modifyGroup as dialog type 10, with the URL-encoded name as
        /// its tag; its OK leads to the setNumberGroup request.
        /// </summary>
        public void ModifyGroupMember(string name)
        {
            name = HttpUtility.UrlEncode(name, Encoding.UTF8);
            GroupAddMemberDlg groupAddMemberDlg = new GroupAddMemberDlg(151, this.modifyGroup);
            groupAddMemberDlg.DlgCallback = this;
            groupAddMemberDlg.DialogType = 10;
            groupAddMemberDlg.SetTags(new object[]
			{
				name
			});
            groupAddMemberDlg.TopMost = true;
            groupAddMemberDlg.ShowOnScreenCenter(this);
        }

        /// <summary>
        /// Second step of group creation: opens the member picker as dialog type 9 with the
        /// URL-encoded name, which DialogCallback later puts unencoded into the createNumberGroup
        /// URL.
        /// </summary>
        public void FirstOk(string name)
        {
            name = HttpUtility.UrlEncode(name, Encoding.UTF8);
            GroupAddMemberDlg groupAddMemberDlg = new GroupAddMemberDlg(149, name, this);
            groupAddMemberDlg.DlgCallback = this;
            groupAddMemberDlg.DialogType = 9;
            groupAddMemberDlg.SetTags(new object[]
			{
				name
			});
            groupAddMemberDlg.TopMost = true;
            groupAddMemberDlg.ShowOnScreenCenter(this);
        }

        /// <summary>
        /// A share that already has a non-empty DiscuGroupId cannot create another IM group, so its
        /// check box is disabled.
        /// </summary>
        private void AddShareDialog_Load(object sender, EventArgs e)
        {
            if (this.shareInfo != null && this.shareInfo.DiscuGroupId != null && !this.shareInfo.DiscuGroupId.Equals(""))
            {
                this.skinCheckBox1.Enabled = false;
            }
            this.Refresh();
        }

        /// <summary>
        /// Routes the group dialogs. Type 7 OK opens the member picker. Type 8 OK renames after
        /// checks, and type 8 Ignore opens the member editor. Type 9 Retry reopens the name dialog
        /// with the decoded name, and type 9 OK creates the group. Type 10 OK sets the members of
        /// modifyGroup. In types 9 and 10, results[0..3] carry hasNumberGroup, site ids, group ids
        /// and user ids, and results[4] holds the tags.
        /// </summary>
        public void DialogCallback(int dialogType, DialogResult dialogResult, params object[] results)
        {
            if (dialogType == 7 && dialogResult == DialogResult.OK)
            {
                this.FirstOk(results[0] as string);
            }
            else if (dialogType == 8)
            {
                string newName = results[0] as string;
                if (dialogResult == DialogResult.OK)
                {
                    // Checked in this order: unchanged name, then empty, then more than 100
                    // characters. Only a name that passes all three is sent, as rename request
                    // type 3.
                    if (this.modifyGroup.Name == newName)
                    {
                        Util.ShowMessageBox("群组名没有做任何修改", MyMessageBoxIcon.Error, this);
                    }
                    else if (string.IsNullOrEmpty(newName))
                    {
                        Util.ShowMessageBox("群组名称为空，组名修改失败", MyMessageBoxIcon.Error, this);
                    }
                    else if (newName.Length > 100)
                    {
                        Util.ShowMessageBox("群组名称太长，组名修改失败", MyMessageBoxIcon.Error, this);
                    }
                    else
                    {
                        string url = Program.UI.BasicUrl + "/groupManage/renameGroup?groupId=" + this.modifyGroup.Id + "&newName=" + Util.UrlEncodeUTF8(newName) + Util.GetUserMustIds(Program.MainController.UserInfo);
                        NetRequestTask request = new NetRequestTask(3, this, null);
                        request.Execute(url, true);
                    }
                }
                else if (dialogResult == DialogResult.Ignore)
                {
                    this.ModifyGroupMember(this.modifyGroup.Name);
                }
            }
            else if (dialogType == 9)
            {
                if (dialogResult == DialogResult.Retry)
                {
                    string encodedName = results[0] as string;
                    new NewGroup(1, this)
                    {
                        InputContent = HttpUtility.UrlDecode(encodedName),
                        DlgCallback = this,
                        DialogType = 7,
                        TopMost = true
                    }.ShowOnScreenCenter(this);
                }
                else if (dialogResult == DialogResult.OK)
                {
                    // groupName is taken from the tags, which FirstOk already URL-encoded, so it
                    // goes into the URL without further encoding. The member lists go as the POST
                    // body through request type 2.
                    object[] tags = (object[])results[4];
                    string groupName = tags[0] as string;
                    string hasNumberGroup = results[0] as string;
                    string userSiteIds = results[1] as string;
                    string groupIds = results[2] as string;
                    string userIds = results[3] as string;
                    string url = Program.UI.BasicUrl + "/groupManage/createNumberGroup?groupName=" + groupName + Util.GetUserMustIds(Program.MainController.UserInfo);
                    string param = "&hasNumberGroup=" + hasNumberGroup + "&userSiteIds=" + userSiteIds + "&groupIds=" + groupIds + "&userIds=" + userIds;
                    NetRequestTask request = new NetRequestTask(2, this, null);
                    request.Execute(url, param, true);
                }
            }
            else if (dialogType == 10 && dialogResult == DialogResult.OK)
            {
                object[] tags = (object[])results[4];
                string hasNumberGroup = results[0] as string;
                string userSiteIds = results[1] as string;
                string groupIds = results[2] as string;
                string userIds = results[3] as string;
                // Same member payload as creation, but it targets modifyGroup's id through
                // setNumberGroup. The reply refreshes the group list through NetCallback type 2.
                string url = Program.UI.BasicUrl + "/groupManage/setNumberGroup?groupId=" + this.modifyGroup.Id + Util.GetUserMustIds(Program.MainController.UserInfo);
                string param = "&hasNumberGroup=" + hasNumberGroup + "&userSiteIds=" + userSiteIds + "&groupIds=" + groupIds + "&userIds=" + userIds;
                NetRequestTask request = new NetRequestTask(2, this, null);
                request.Execute(url, param, true);
            }
        }
    }
}
