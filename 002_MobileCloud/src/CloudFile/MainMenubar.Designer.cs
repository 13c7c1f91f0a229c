namespace MobileCloud.CloudFile
{
  partial class MainMenubar
  {
    /// <summary> 
    /// 必需的设计器变量。
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// 清理所有正在使用的资源。
    /// </summary>
    /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region 组件设计器生成的代码

    /// <summary>
    /// 设计器支持所需的方法 - 不要
    /// 使用代码编辑器修改此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainMenubar));
        this.pop_menu_sort = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.action_sort_filename = new System.Windows.Forms.ToolStripMenuItem();
        this.action_sort_mtime = new System.Windows.Forms.ToolStripMenuItem();
        this.action_sort_fileType = new System.Windows.Forms.ToolStripMenuItem();
        this.action_sort_size = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
        this.action_asc = new System.Windows.Forms.ToolStripMenuItem();
        this.action_dec = new System.Windows.Forms.ToolStripMenuItem();
        this.pop_menu_viewtype = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.action_super_icon = new System.Windows.Forms.ToolStripMenuItem();
        this.action_big_icon = new System.Windows.Forms.ToolStripMenuItem();
        this.action_normal_icon = new System.Windows.Forms.ToolStripMenuItem();
        this.action_details = new System.Windows.Forms.ToolStripMenuItem();
        this.panel1 = new System.Windows.Forms.Panel();
        this.rightPanel = new System.Windows.Forms.FlowLayoutPanel();
        this.btn_fileview = new ControlExs.GlassButton();
        this.btn_sort = new ControlExs.GlassButton();
        this.btn_show_type = new ControlExs.GlassButton();
        this.btnDeleteNotice = new ControlExs.GlassButton();
        this.btnAttachment = new ControlExs.GlassButton();
        this.btnNewCooperation = new ControlExs.GlassButton();
        this.btnAudit = new ControlExs.GlassButton();
        this.btnShowSet = new ControlExs.GlassButton();
        this.btnStarFiles = new ControlExs.GlassButton();
        this.tableLayoutPanel_menu = new System.Windows.Forms.TableLayoutPanel();
        this.btnEplibSearchFile = new ControlExs.GlassButton();
        this.menuReceiveFile = new MenuReceiveFile();
        this.menuRecieve = new MenuRecieve();
        this.menuAudit = new MobileCloud.EnterpriseLibrary.MenuAudit();
        this.menuEpLibFile = new MobileCloud.EnterpriseLibrary.MenuEpLibFile();
        this.menuCpFiles = new MobileCloud.Cooperation.MenuCpFiles();
        this.menuCooperation = new MobileCloud.Cooperation.MenuCooperation();
        this.menuBackup = new MenuBackup();
        this.menuNotice = new MobileCloud.Notice.MenuNotice();
        this.menuFileLink = new MenuFileLink();
        this.menuFFT = new MenuFFT();
        this.menuSyncFile = new MobileCloud.SyncFile.MenuSyncFile();
        this.menuSafeBox = new MenuSafeBox();
        this.menuRecycle = new MobileCloud.Recycle.MenuRecycle();
        this.menuGroup = new MobileCloud.Group.MenuGroup();
        this.menuShare = new MenuShare();
        this.menuCloudCenter = new MenuCloudFile();
        this.pop_menu_sort.SuspendLayout();
        this.pop_menu_viewtype.SuspendLayout();
        this.panel1.SuspendLayout();
        this.rightPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.btn_fileview)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.btn_sort)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.btn_show_type)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.btnDeleteNotice)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.btnAttachment)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.btnNewCooperation)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.btnAudit)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.btnShowSet)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.btnStarFiles)).BeginInit();
        this.tableLayoutPanel_menu.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.btnEplibSearchFile)).BeginInit();
        this.SuspendLayout();
        // 
        // pop_menu_sort
        // 
        this.pop_menu_sort.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.action_sort_filename,
            this.action_sort_mtime,
            this.action_sort_fileType,
            this.action_sort_size,
            this.toolStripSeparator1,
            this.action_asc,
            this.action_dec});
        this.pop_menu_sort.Name = "menu_sort";
        this.pop_menu_sort.Size = new System.Drawing.Size(125, 142);
        // 
        // action_sort_filename
        // 
        this.action_sort_filename.Checked = true;
        this.action_sort_filename.CheckState = System.Windows.Forms.CheckState.Checked;
        this.action_sort_filename.Name = "action_sort_filename";
        this.action_sort_filename.Size = new System.Drawing.Size(124, 22);
        this.action_sort_filename.Text = "名称";
        // 
        // action_sort_mtime
        // 
        this.action_sort_mtime.Name = "action_sort_mtime";
        this.action_sort_mtime.Size = new System.Drawing.Size(124, 22);
        this.action_sort_mtime.Text = "修改日期";
        // 
        // action_sort_fileType
        // 
        this.action_sort_fileType.Name = "action_sort_fileType";
        this.action_sort_fileType.Size = new System.Drawing.Size(124, 22);
        this.action_sort_fileType.Text = "类型";
        // 
        // action_sort_size
        // 
        this.action_sort_size.Name = "action_sort_size";
        this.action_sort_size.Size = new System.Drawing.Size(124, 22);
        this.action_sort_size.Text = "大小";
        // 
        // toolStripSeparator1
        // 
        this.toolStripSeparator1.Name = "toolStripSeparator1";
        this.toolStripSeparator1.Size = new System.Drawing.Size(121, 6);
        // 
        // action_asc
        // 
        this.action_asc.Checked = true;
        this.action_asc.CheckState = System.Windows.Forms.CheckState.Checked;
        this.action_asc.Name = "action_asc";
        this.action_asc.Size = new System.Drawing.Size(124, 22);
        this.action_asc.Text = "递增";
        this.action_asc.Click += new System.EventHandler(this.action_asc_Click);
        // 
        // action_dec
        // 
        this.action_dec.Name = "action_dec";
        this.action_dec.Size = new System.Drawing.Size(124, 22);
        this.action_dec.Text = "递减";
        this.action_dec.Click += new System.EventHandler(this.action_dec_Click);
        // 
        // pop_menu_viewtype
        // 
        this.pop_menu_viewtype.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.action_super_icon,
            this.action_big_icon,
            this.action_normal_icon,
            this.action_details});
        this.pop_menu_viewtype.Name = "menu_view_type";
        this.pop_menu_viewtype.Size = new System.Drawing.Size(125, 92);
        // 
        // action_super_icon
        // 
        this.action_super_icon.Name = "action_super_icon";
        this.action_super_icon.Size = new System.Drawing.Size(124, 22);
        this.action_super_icon.Text = "超大图标";
        // 
        // action_big_icon
        // 
        this.action_big_icon.Name = "action_big_icon";
        this.action_big_icon.Size = new System.Drawing.Size(124, 22);
        this.action_big_icon.Text = "大图标";
        // 
        // action_normal_icon
        // 
        this.action_normal_icon.Name = "action_normal_icon";
        this.action_normal_icon.Size = new System.Drawing.Size(124, 22);
        this.action_normal_icon.Text = "中等图标";
        // 
        // action_details
        // 
        this.action_details.Name = "action_details";
        this.action_details.Size = new System.Drawing.Size(124, 22);
        this.action_details.Text = "详细信息";
        // 
        // panel1
        // 
        this.panel1.BackColor = System.Drawing.Color.Transparent;
        this.panel1.Controls.Add(this.menuReceiveFile);
        this.panel1.Controls.Add(this.menuRecieve);
        this.panel1.Controls.Add(this.menuAudit);
        this.panel1.Controls.Add(this.menuEpLibFile);
        this.panel1.Controls.Add(this.menuCpFiles);
        this.panel1.Controls.Add(this.menuCooperation);
        this.panel1.Controls.Add(this.menuBackup);
        this.panel1.Controls.Add(this.menuNotice);
        this.panel1.Controls.Add(this.menuFileLink);
        this.panel1.Controls.Add(this.menuFFT);
        this.panel1.Controls.Add(this.menuSyncFile);
        this.panel1.Controls.Add(this.menuSafeBox);
        this.panel1.Controls.Add(this.menuRecycle);
        this.panel1.Controls.Add(this.menuGroup);
        this.panel1.Controls.Add(this.menuShare);
        this.panel1.Controls.Add(this.menuCloudCenter);
        this.panel1.Location = new System.Drawing.Point(0, 0);
        this.panel1.Margin = new System.Windows.Forms.Padding(0);
        this.panel1.Name = "panel1";
        this.panel1.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
        this.panel1.Size = new System.Drawing.Size(538, 389);
        this.panel1.TabIndex = 2;
        // 
        // rightPanel
        // 
        this.rightPanel.BackColor = System.Drawing.Color.Transparent;
        this.rightPanel.Controls.Add(this.btn_fileview);
        this.rightPanel.Controls.Add(this.btn_sort);
        this.rightPanel.Controls.Add(this.btn_show_type);
        this.rightPanel.Controls.Add(this.btnDeleteNotice);
        this.rightPanel.Controls.Add(this.btnAttachment);
        this.rightPanel.Controls.Add(this.btnNewCooperation);
        this.rightPanel.Controls.Add(this.btnAudit);
        this.rightPanel.Controls.Add(this.btnStarFiles);
        this.rightPanel.Controls.Add(this.btnEplibSearchFile);
        this.rightPanel.Controls.Add(this.btnShowSet);
        this.rightPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        this.rightPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
        this.rightPanel.Location = new System.Drawing.Point(600, 0);
        this.rightPanel.Margin = new System.Windows.Forms.Padding(0);
        this.rightPanel.Name = "rightPanel";
        this.rightPanel.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
        this.rightPanel.Size = new System.Drawing.Size(250, 400);
        this.rightPanel.TabIndex = 1;
        // 
        // btn_fileview
        // 
        this.btn_fileview.BackColor = System.Drawing.Color.Transparent;
        this.btn_fileview.DialogResult = System.Windows.Forms.DialogResult.None;
        this.btn_fileview.Font = new System.Drawing.Font("微软雅黑", 9F);
        this.btn_fileview.Image = global::MobileCloud.Properties.Resources.listview;
        this.btn_fileview.Location = new System.Drawing.Point(219, 4);
        this.btn_fileview.Name = "btn_fileview";
        this.btn_fileview.Selected = false;
        this.btn_fileview.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(222)))), ((int)(((byte)(255)))));
        this.btn_fileview.Size = new System.Drawing.Size(28, 23);
        this.btn_fileview.TabIndex = 44;
        this.btn_fileview.TabStop = false;
        this.btn_fileview.Tag = "";
        this.btn_fileview.ToolTipText = "列表视图";
        this.btn_fileview.Click += new System.EventHandler(this.btn_fileview_Click);
        // 
        // btn_sort
        // 
        this.btn_sort.BackColor = System.Drawing.Color.Transparent;
        this.btn_sort.DialogResult = System.Windows.Forms.DialogResult.None;
        this.btn_sort.Font = new System.Drawing.Font("微软雅黑", 9F);
        this.btn_sort.Image = ((System.Drawing.Image)(resources.GetObject("btn_sort.Image")));
        this.btn_sort.Location = new System.Drawing.Point(185, 4);
        this.btn_sort.Name = "btn_sort";
        this.btn_sort.Selected = false;
        this.btn_sort.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(222)))), ((int)(((byte)(255)))));
        this.btn_sort.Size = new System.Drawing.Size(28, 23);
        this.btn_sort.TabIndex = 0;
        this.btn_sort.TabStop = false;
        this.btn_sort.ToolTipText = "文件排序";
        this.btn_sort.Click += new System.EventHandler(this.btn_sort_Click);
        // 
        // btn_show_type
        // 
        this.btn_show_type.BackColor = System.Drawing.Color.Transparent;
        this.btn_show_type.DialogResult = System.Windows.Forms.DialogResult.None;
        this.btn_show_type.Font = new System.Drawing.Font("微软雅黑", 9F);
        this.btn_show_type.Image = global::MobileCloud.Properties.Resources.labelview;
        this.btn_show_type.Location = new System.Drawing.Point(151, 4);
        this.btn_show_type.Name = "btn_show_type";
        this.btn_show_type.Selected = false;
        this.btn_show_type.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(222)))), ((int)(((byte)(255)))));
        this.btn_show_type.Size = new System.Drawing.Size(28, 23);
        this.btn_show_type.TabIndex = 1;
        this.btn_show_type.TabStop = false;
        this.btn_show_type.ToolTipText = "切换至：我的标签";
        this.btn_show_type.Click += new System.EventHandler(this.btn_show_type_Click);
        // 
        // btnDeleteNotice
        // 
        this.btnDeleteNotice.BackColor = System.Drawing.Color.Transparent;
        this.btnDeleteNotice.DialogResult = System.Windows.Forms.DialogResult.None;
        this.btnDeleteNotice.Font = new System.Drawing.Font("微软雅黑", 9F);
        this.btnDeleteNotice.Image = ((System.Drawing.Image)(resources.GetObject("btnDeleteNotice.Image")));
        this.btnDeleteNotice.Location = new System.Drawing.Point(117, 4);
        this.btnDeleteNotice.Name = "btnDeleteNotice";
        this.btnDeleteNotice.Selected = false;
        this.btnDeleteNotice.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(222)))), ((int)(((byte)(255)))));
        this.btnDeleteNotice.Size = new System.Drawing.Size(28, 23);
        this.btnDeleteNotice.TabIndex = 42;
        this.btnDeleteNotice.TabStop = false;
        this.btnDeleteNotice.ToolTipText = "删除公告";
        this.btnDeleteNotice.Visible = false;
        this.btnDeleteNotice.Click += new System.EventHandler(this.btnDeleteNotice_Click);
        // 
        // btnAttachment
        // 
        this.btnAttachment.BackColor = System.Drawing.Color.Transparent;
        this.btnAttachment.DialogResult = System.Windows.Forms.DialogResult.None;
        this.btnAttachment.Font = new System.Drawing.Font("微软雅黑", 9F);
        this.btnAttachment.Image = global::MobileCloud.Properties.Resources.fujian;
        this.btnAttachment.Location = new System.Drawing.Point(83, 4);
        this.btnAttachment.Name = "btnAttachment";
        this.btnAttachment.Selected = false;
        this.btnAttachment.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(222)))), ((int)(((byte)(255)))));
        this.btnAttachment.Size = new System.Drawing.Size(28, 23);
        this.btnAttachment.TabIndex = 43;
        this.btnAttachment.TabStop = false;
        this.btnAttachment.ToolTipText = "附件";
        this.btnAttachment.Visible = false;
        this.btnAttachment.Click += new System.EventHandler(this.btnAttachment_Click);
        // 
        // btnNewCooperation
        // 
        this.btnNewCooperation.BackColor = System.Drawing.Color.Transparent;
        this.btnNewCooperation.DialogResult = System.Windows.Forms.DialogResult.None;
        this.btnNewCooperation.Font = new System.Drawing.Font("微软雅黑", 9F);
        this.btnNewCooperation.Image = ((System.Drawing.Image)(resources.GetObject("btnNewCooperation.Image")));
        this.btnNewCooperation.Location = new System.Drawing.Point(49, 4);
        this.btnNewCooperation.Name = "btnNewCooperation";
        this.btnNewCooperation.Selected = false;
        this.btnNewCooperation.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(222)))), ((int)(((byte)(255)))));
        this.btnNewCooperation.Size = new System.Drawing.Size(28, 23);
        this.btnNewCooperation.TabIndex = 45;
        this.btnNewCooperation.TabStop = false;
        this.btnNewCooperation.ToolTipText = "创建新协作";
        this.btnNewCooperation.Visible = false;
        this.btnNewCooperation.Click += new System.EventHandler(this.btnNewCooperation_Click);
        // 
        // btnAudit
        // 
        this.btnAudit.BackColor = System.Drawing.Color.Transparent;
        this.btnAudit.DialogResult = System.Windows.Forms.DialogResult.None;
        this.btnAudit.Font = new System.Drawing.Font("微软雅黑", 9F);
        this.btnAudit.Image = ((System.Drawing.Image)(resources.GetObject("btnAudit.Image")));
        this.btnAudit.Location = new System.Drawing.Point(171, 33);
        this.btnAudit.Margin = new System.Windows.Forms.Padding(1, 3, 3, 3);
        this.btnAudit.Name = "btnAudit";
        this.btnAudit.Selected = false;
        this.btnAudit.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(222)))), ((int)(((byte)(255)))));
        this.btnAudit.Size = new System.Drawing.Size(76, 23);
        this.btnAudit.TabIndex = 46;
        this.btnAudit.TabStop = false;
        this.btnAudit.Tag = "0";
        this.btnAudit.Text = "出库审核";
        this.btnAudit.ToolTipText = "";
        this.btnAudit.Visible = false;
        this.btnAudit.Click += new System.EventHandler(this.btnAudit_Click);
        // 
        // btnShowSet
        // 
        this.btnShowSet.BackColor = System.Drawing.Color.Transparent;
        this.btnShowSet.DialogResult = System.Windows.Forms.DialogResult.None;
        this.btnShowSet.Font = new System.Drawing.Font("微软雅黑", 9F);
        this.btnShowSet.Image = ((System.Drawing.Image)(resources.GetObject("btnShowSet.Image")));
        this.btnShowSet.Location = new System.Drawing.Point(219, 62);
        this.btnShowSet.Name = "btnShowSet";
        this.btnShowSet.Selected = false;
        this.btnShowSet.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(222)))), ((int)(((byte)(255)))));
        this.btnShowSet.Size = new System.Drawing.Size(28, 23);
        this.btnShowSet.TabIndex = 47;
        this.btnShowSet.TabStop = false;
        this.btnShowSet.Tag = "0";
        this.btnShowSet.ToolTipText = "显示管理";
        this.btnShowSet.Visible = false;
        this.btnShowSet.Click += new System.EventHandler(this.btnShowSet_Click);
        // 
        // btnStarFiles
        // 
        this.btnStarFiles.BackColor = System.Drawing.Color.Transparent;
        this.btnStarFiles.DialogResult = System.Windows.Forms.DialogResult.None;
        this.btnStarFiles.Font = new System.Drawing.Font("微软雅黑", 9F);
        this.btnStarFiles.Image = global::MobileCloud.Properties.Resources.bluestar;
        this.btnStarFiles.Location = new System.Drawing.Point(93, 33);
        this.btnStarFiles.Margin = new System.Windows.Forms.Padding(1, 3, 1, 3);
        this.btnStarFiles.Name = "btnStarFiles";
        this.btnStarFiles.Selected = false;
        this.btnStarFiles.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(222)))), ((int)(((byte)(255)))));
        this.btnStarFiles.Size = new System.Drawing.Size(76, 23);
        this.btnStarFiles.TabIndex = 48;
        this.btnStarFiles.TabStop = false;
        this.btnStarFiles.Tag = "0";
        this.btnStarFiles.Text = "加星文件";
        this.btnStarFiles.ToolTipText = "";
        this.btnStarFiles.Visible = false;
        this.btnStarFiles.Click += new System.EventHandler(this.btnStarFiles_Click);
        // 
        // tableLayoutPanel_menu
        // 
        this.tableLayoutPanel_menu.BackColor = System.Drawing.Color.White;
        this.tableLayoutPanel_menu.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
        this.tableLayoutPanel_menu.ColumnCount = 2;
        this.tableLayoutPanel_menu.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.tableLayoutPanel_menu.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 250F));
        this.tableLayoutPanel_menu.Controls.Add(this.rightPanel, 1, 0);
        this.tableLayoutPanel_menu.Controls.Add(this.panel1, 0, 0);
        this.tableLayoutPanel_menu.Dock = System.Windows.Forms.DockStyle.Fill;
        this.tableLayoutPanel_menu.Location = new System.Drawing.Point(0, 0);
        this.tableLayoutPanel_menu.Margin = new System.Windows.Forms.Padding(0);
        this.tableLayoutPanel_menu.Name = "tableLayoutPanel_menu";
        this.tableLayoutPanel_menu.RowCount = 1;
        this.tableLayoutPanel_menu.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.tableLayoutPanel_menu.Size = new System.Drawing.Size(850, 400);
        this.tableLayoutPanel_menu.TabIndex = 2;
        // 
        // btnEplibSearchFile
        // 
        this.btnEplibSearchFile.BackColor = System.Drawing.Color.Transparent;
        this.btnEplibSearchFile.DialogResult = System.Windows.Forms.DialogResult.None;
        this.btnEplibSearchFile.Font = new System.Drawing.Font("微软雅黑", 9F);
        this.btnEplibSearchFile.Image = global::MobileCloud.Properties.Resources.search;
        this.btnEplibSearchFile.Location = new System.Drawing.Point(15, 33);
        this.btnEplibSearchFile.Margin = new System.Windows.Forms.Padding(1, 3, 1, 3);
        this.btnEplibSearchFile.Name = "btnEplibSearchFile";
        this.btnEplibSearchFile.Selected = false;
        this.btnEplibSearchFile.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(222)))), ((int)(((byte)(255)))));
        this.btnEplibSearchFile.Size = new System.Drawing.Size(76, 23);
        this.btnEplibSearchFile.TabIndex = 49;
        this.btnEplibSearchFile.TabStop = false;
        this.btnEplibSearchFile.Tag = "0";
        this.btnEplibSearchFile.Text = "搜索文库";
        this.btnEplibSearchFile.ToolTipText = "";
        this.btnEplibSearchFile.Visible = false;
        this.btnEplibSearchFile.Click += new System.EventHandler(this.btnEplibSearchFile_Click);
        // 
        // menuReceiveFile
        // 
        this.menuReceiveFile.Location = new System.Drawing.Point(33, 355);
        this.menuReceiveFile.Name = "menuReceiveFile";
        this.menuReceiveFile.Size = new System.Drawing.Size(500, 33);
        this.menuReceiveFile.TabIndex = 17;
        // 
        // menuRecieve
        // 
        this.menuRecieve.Location = new System.Drawing.Point(24, 352);
        this.menuRecieve.Margin = new System.Windows.Forms.Padding(0);
        this.menuRecieve.Name = "menuRecieve";
        this.menuRecieve.Size = new System.Drawing.Size(150, 33);
        this.menuRecieve.TabIndex = 16;
        // 
        // menuAudit
        // 
        this.menuAudit.EpLibData = null;
        this.menuAudit.Location = new System.Drawing.Point(11, 341);
        this.menuAudit.Margin = new System.Windows.Forms.Padding(0);
        this.menuAudit.Name = "menuAudit";
        this.menuAudit.Size = new System.Drawing.Size(450, 35);
        this.menuAudit.TabIndex = 15;
        // 
        // menuEpLibFile
        // 
        this.menuEpLibFile.EpLibData = null;
        this.menuEpLibFile.Location = new System.Drawing.Point(11, 277);
        this.menuEpLibFile.Margin = new System.Windows.Forms.Padding(0);
        this.menuEpLibFile.Name = "menuEpLibFile";
        this.menuEpLibFile.Size = new System.Drawing.Size(488, 33);
        this.menuEpLibFile.TabIndex = 14;
        // 
        // menuCpFiles
        // 
        this.menuCpFiles.CpData = null;
        this.menuCpFiles.Location = new System.Drawing.Point(11, 330);
        this.menuCpFiles.Margin = new System.Windows.Forms.Padding(0);
        this.menuCpFiles.Name = "menuCpFiles";
        this.menuCpFiles.Size = new System.Drawing.Size(519, 33);
        this.menuCpFiles.TabIndex = 13;
        // 
        // menuCooperation
        // 
        this.menuCooperation.Location = new System.Drawing.Point(266, 259);
        this.menuCooperation.Margin = new System.Windows.Forms.Padding(0);
        this.menuCooperation.Name = "menuCooperation";
        this.menuCooperation.Size = new System.Drawing.Size(246, 35);
        this.menuCooperation.TabIndex = 12;
        // 
        // menuBackup
        // 
        this.menuBackup.BackupUnit = null;
        this.menuBackup.Location = new System.Drawing.Point(10, 298);
        this.menuBackup.Margin = new System.Windows.Forms.Padding(0);
        this.menuBackup.Name = "menuBackup";
        this.menuBackup.Size = new System.Drawing.Size(253, 37);
        this.menuBackup.TabIndex = 11;
        // 
        // menuNotice
        // 
        this.menuNotice.Location = new System.Drawing.Point(24, 259);
        this.menuNotice.Margin = new System.Windows.Forms.Padding(0);
        this.menuNotice.Name = "menuNotice";
        this.menuNotice.Size = new System.Drawing.Size(253, 35);
        this.menuNotice.TabIndex = 10;
        // 
        // menuFileLink
        // 
        this.menuFileLink.Location = new System.Drawing.Point(10, 237);
        this.menuFileLink.Margin = new System.Windows.Forms.Padding(0);
        this.menuFileLink.Name = "menuFileLink";
        this.menuFileLink.Size = new System.Drawing.Size(352, 37);
        this.menuFileLink.TabIndex = 9;
        // 
        // menuFFT
        // 
        this.menuFFT.Location = new System.Drawing.Point(10, 208);
        this.menuFFT.Margin = new System.Windows.Forms.Padding(0);
        this.menuFFT.Name = "menuFFT";
        this.menuFFT.Size = new System.Drawing.Size(489, 35);
        this.menuFFT.TabIndex = 8;
        // 
        // menuSyncFile
        // 
        this.menuSyncFile.Location = new System.Drawing.Point(10, 173);
        this.menuSyncFile.Margin = new System.Windows.Forms.Padding(0);
        this.menuSyncFile.Name = "menuSyncFile";
        this.menuSyncFile.Size = new System.Drawing.Size(407, 31);
        this.menuSyncFile.TabIndex = 7;
        // 
        // menuSafeBox
        // 
        this.menuSafeBox.Location = new System.Drawing.Point(10, 138);
        this.menuSafeBox.Margin = new System.Windows.Forms.Padding(0);
        this.menuSafeBox.Name = "menuSafeBox";
        this.menuSafeBox.Size = new System.Drawing.Size(521, 30);
        this.menuSafeBox.TabIndex = 6;
        // 
        // menuRecycle
        // 
        this.menuRecycle.Location = new System.Drawing.Point(10, 77);
        this.menuRecycle.Margin = new System.Windows.Forms.Padding(0);
        this.menuRecycle.Name = "menuRecycle";
        this.menuRecycle.Size = new System.Drawing.Size(489, 29);
        this.menuRecycle.TabIndex = 5;
        // 
        // menuGroup
        // 
        this.menuGroup.Location = new System.Drawing.Point(10, 108);
        this.menuGroup.Margin = new System.Windows.Forms.Padding(0);
        this.menuGroup.Name = "menuGroup";
        this.menuGroup.Size = new System.Drawing.Size(489, 29);
        this.menuGroup.TabIndex = 4;
        // 
        // menuShare
        // 
        this.menuShare.Location = new System.Drawing.Point(10, 44);
        this.menuShare.Margin = new System.Windows.Forms.Padding(0);
        this.menuShare.Name = "menuShare";
        this.menuShare.Size = new System.Drawing.Size(407, 26);
        this.menuShare.TabIndex = 3;
        // 
        // menuCloudCenter
        // 
        this.menuCloudCenter.Location = new System.Drawing.Point(10, 6);
        this.menuCloudCenter.Margin = new System.Windows.Forms.Padding(0);
        this.menuCloudCenter.Name = "menuCloudCenter";
        this.menuCloudCenter.Size = new System.Drawing.Size(514, 35);
        this.menuCloudCenter.TabIndex = 2;
        // 
        // MainMenubar
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.Color.LightGray;
        this.Controls.Add(this.tableLayoutPanel_menu);
        this.Margin = new System.Windows.Forms.Padding(0);
        this.Name = "MainMenubar";
        this.Size = new System.Drawing.Size(850, 400);
        this.pop_menu_sort.ResumeLayout(false);
        this.pop_menu_viewtype.ResumeLayout(false);
        this.panel1.ResumeLayout(false);
        this.rightPanel.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.btn_fileview)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.btn_sort)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.btn_show_type)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.btnDeleteNotice)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.btnAttachment)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.btnNewCooperation)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.btnAudit)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.btnShowSet)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.btnStarFiles)).EndInit();
        this.tableLayoutPanel_menu.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.btnEplibSearchFile)).EndInit();
        this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.ContextMenuStrip pop_menu_sort;
    private System.Windows.Forms.ToolStripMenuItem action_sort_filename;
    private System.Windows.Forms.ToolStripMenuItem action_sort_size;
    private System.Windows.Forms.ToolStripMenuItem action_sort_fileType;
    private System.Windows.Forms.ToolStripMenuItem action_sort_mtime;
    private System.Windows.Forms.ContextMenuStrip pop_menu_viewtype;
    private System.Windows.Forms.ToolStripMenuItem action_super_icon;
    private System.Windows.Forms.ToolStripMenuItem action_big_icon;
    private System.Windows.Forms.ToolStripMenuItem action_normal_icon;
    private System.Windows.Forms.ToolStripMenuItem action_details;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    private System.Windows.Forms.ToolStripMenuItem action_asc;
    private System.Windows.Forms.ToolStripMenuItem action_dec;
    private System.Windows.Forms.Panel panel1;
    private MenuCloudFile menuCloudCenter;
    private MobileCloud.EnterpriseLibrary.MenuAudit menuAudit;
    private MobileCloud.EnterpriseLibrary.MenuEpLibFile menuEpLibFile;
    private MobileCloud.Cooperation.MenuCpFiles menuCpFiles;
    private MobileCloud.Cooperation.MenuCooperation menuCooperation;
    private MenuBackup menuBackup;
    private MobileCloud.Notice.MenuNotice menuNotice;
    private MenuFileLink menuFileLink;
    private MenuFFT menuFFT;
    private MobileCloud.SyncFile.MenuSyncFile menuSyncFile;
    private MenuSafeBox menuSafeBox;
    private MobileCloud.Recycle.MenuRecycle menuRecycle;
    private MobileCloud.Group.MenuGroup menuGroup;
    private MenuRecieve menuRecieve;
    private System.Collections.Generic.List<System.Windows.Forms.Control> menuList = new System.Collections.Generic.List<System.Windows.Forms.Control>();
    private MenuShare menuShare;
    private System.Windows.Forms.FlowLayoutPanel rightPanel;
    private System.Collections.Generic.List<System.Windows.Forms.Control> rightButtonList = new System.Collections.Generic.List<System.Windows.Forms.Control>();
    private ControlExs.GlassButton btn_fileview;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel_menu;
    private ControlExs.GlassButton btn_sort;
    private ControlExs.GlassButton btn_show_type;
    private ControlExs.GlassButton btnDeleteNotice;
    private ControlExs.GlassButton btnAttachment;
    private ControlExs.GlassButton btnNewCooperation;
    private ControlExs.GlassButton btnAudit;
    private ControlExs.GlassButton btnShowSet;
    private MenuReceiveFile menuReceiveFile;
    private ControlExs.GlassButton btnStarFiles;
    private ControlExs.GlassButton btnEplibSearchFile;

  }
}
