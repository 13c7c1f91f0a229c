namespace MobileCloud.CloudFile {
    partial class MenuCloudFile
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
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MobileCloud.CloudFile.MenuCloudFile));
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.btn_upload = new ControlExs.GlassButton();
            this.btn_download = new ControlExs.GlassButton();
            this.btn_new = new ControlExs.GlassButton();
            this.btn_delete = new ControlExs.GlassButton();
            this.btn_transfer = new ControlExs.GlassButton();
            this.btn_sharelink = new ControlExs.GlassButton();
            this.btn_share = new ControlExs.GlassButton();
            this.btn_label = new ControlExs.GlassButton();
            this.btn_more = new ControlExs.GlassButton();
            this.btnHistoryVersion = new ControlExs.GlassButton();
            this.menu_label = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.action_more = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.action_new_label = new System.Windows.Forms.ToolStripMenuItem();
            this.action_cancel_label = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.action_label_manage = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_more = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.action_open = new System.Windows.Forms.ToolStripMenuItem();
            this.action_cut = new System.Windows.Forms.ToolStripMenuItem();
            this.action_copy = new System.Windows.Forms.ToolStripMenuItem();
            this.action_rename = new System.Windows.Forms.ToolStripMenuItem();
            this.action_history = new System.Windows.Forms.ToolStripMenuItem();
            this.action_in_safe = new System.Windows.Forms.ToolStripMenuItem();
            this.action_set_permission = new System.Windows.Forms.ToolStripMenuItem();
            this.action_create_share = new System.Windows.Forms.ToolStripMenuItem();
            this.filePopmenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.toolReadOnly = new System.Windows.Forms.ToolStripMenuItem();
            this.toolEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolCut = new System.Windows.Forms.ToolStripMenuItem();
            this.toolCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolDownload = new System.Windows.Forms.ToolStripMenuItem();
            this.toolDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolRename = new System.Windows.Forms.ToolStripMenuItem();
            this.toolFastTransfer = new System.Windows.Forms.ToolStripMenuItem();
            this.toolSharelink = new System.Windows.Forms.ToolStripMenuItem();
            this.toolQrcode = new System.Windows.Forms.ToolStripMenuItem();
            this.toolShare = new System.Windows.Forms.ToolStripMenuItem();
            this.toolHisversion = new System.Windows.Forms.ToolStripMenuItem();
            this.toolInsafe = new System.Windows.Forms.ToolStripMenuItem();
            this.toolSetPermission = new System.Windows.Forms.ToolStripMenuItem();
            this.toolCreateShare = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_NewFile = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolNewFold = new System.Windows.Forms.ToolStripMenuItem();
            this.toolNewWord = new System.Windows.Forms.ToolStripMenuItem();
            this.toolNewxls = new System.Windows.Forms.ToolStripMenuItem();
            this.toolNewPpt = new System.Windows.Forms.ToolStripMenuItem();
            this.toolNewTxt = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_uploadfile = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolUploadFile = new System.Windows.Forms.ToolStripMenuItem();
            this.toolUploadFold = new System.Windows.Forms.ToolStripMenuItem();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btn_upload)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_download)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_new)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_delete)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_transfer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_sharelink)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_share)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_label)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_more)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnHistoryVersion)).BeginInit();
            this.menu_label.SuspendLayout();
            this.menu_more.SuspendLayout();
            this.filePopmenu.SuspendLayout();
            this.menu_NewFile.SuspendLayout();
            this.menu_uploadfile.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.btn_upload);
            this.flowLayoutPanel1.Controls.Add(this.btn_download);
            this.flowLayoutPanel1.Controls.Add(this.btn_new);
            this.flowLayoutPanel1.Controls.Add(this.btn_delete);
            this.flowLayoutPanel1.Controls.Add(this.btn_transfer);
            this.flowLayoutPanel1.Controls.Add(this.btn_sharelink);
            this.flowLayoutPanel1.Controls.Add(this.btn_share);
            this.flowLayoutPanel1.Controls.Add(this.btn_label);
            this.flowLayoutPanel1.Controls.Add(this.btn_more);
            this.flowLayoutPanel1.Controls.Add(this.btnHistoryVersion);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.flowLayoutPanel1.Size = new System.Drawing.Size(674, 30);
            this.flowLayoutPanel1.TabIndex = 0;
            // 
            // btn_upload
            // 
            this.btn_upload.BackColor = System.Drawing.Color.Transparent;
            this.btn_upload.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn_upload.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btn_upload.Image = ((System.Drawing.Image)(resources.GetObject("btn_upload.Image")));
            this.btn_upload.Location = new System.Drawing.Point(3, 4);
            this.btn_upload.Name = "btn_upload";
            this.btn_upload.Selected = false;
            this.btn_upload.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(222)))), ((int)(((byte)(255)))));
            this.btn_upload.Size = new System.Drawing.Size(55, 23);
            this.btn_upload.TabIndex = 35;
            this.btn_upload.TabStop = false;
            this.btn_upload.Text = "上传";
            this.btn_upload.ToolTipText = null;
            this.btn_upload.Click += new System.EventHandler(this.btn_upload_Click);
            // 
            // btn_download
            // 
            this.btn_download.BackColor = System.Drawing.Color.Transparent;
            this.btn_download.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn_download.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btn_download.Image = ((System.Drawing.Image)(resources.GetObject("btn_download.Image")));
            this.btn_download.Location = new System.Drawing.Point(64, 4);
            this.btn_download.Name = "btn_download";
            this.btn_download.Selected = false;
            this.btn_download.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(222)))), ((int)(((byte)(255)))));
            this.btn_download.Size = new System.Drawing.Size(55, 23);
            this.btn_download.TabIndex = 37;
            this.btn_download.TabStop = false;
            this.btn_download.Text = "下载";
            this.btn_download.ToolTipText = null;
            this.btn_download.Click += new System.EventHandler(this.btn_download_Click);
            // 
            // btn_new
            // 
            this.btn_new.BackColor = System.Drawing.Color.Transparent;
            this.btn_new.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn_new.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btn_new.Image = ((System.Drawing.Image)(resources.GetObject("btn_new.Image")));
            this.btn_new.Location = new System.Drawing.Point(125, 4);
            this.btn_new.Name = "btn_new";
            this.btn_new.Selected = false;
            this.btn_new.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(222)))), ((int)(((byte)(255)))));
            this.btn_new.Size = new System.Drawing.Size(55, 23);
            this.btn_new.TabIndex = 36;
            this.btn_new.TabStop = false;
            this.btn_new.Text = "新建";
            this.btn_new.ToolTipText = null;
            this.btn_new.Click += new System.EventHandler(this.btn_new_Click);
            // 
            // btn_delete
            // 
            this.btn_delete.BackColor = System.Drawing.Color.Transparent;
            this.btn_delete.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn_delete.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btn_delete.Image = ((System.Drawing.Image)(resources.GetObject("btn_delete.Image")));
            this.btn_delete.Location = new System.Drawing.Point(186, 4);
            this.btn_delete.Name = "btn_delete";
            this.btn_delete.Selected = false;
            this.btn_delete.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(222)))), ((int)(((byte)(255)))));
            this.btn_delete.Size = new System.Drawing.Size(55, 23);
            this.btn_delete.TabIndex = 41;
            this.btn_delete.TabStop = false;
            this.btn_delete.Text = "删除";
            this.btn_delete.ToolTipText = "";
            this.btn_delete.Click += new System.EventHandler(this.btn_delete_Click);
            // 
            // btn_transfer
            // 
            this.btn_transfer.BackColor = System.Drawing.Color.Transparent;
            this.btn_transfer.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn_transfer.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btn_transfer.Image = ((System.Drawing.Image)(resources.GetObject("btn_transfer.Image")));
            this.btn_transfer.Location = new System.Drawing.Point(247, 4);
            this.btn_transfer.Name = "btn_transfer";
            this.btn_transfer.Selected = false;
            this.btn_transfer.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(222)))), ((int)(((byte)(255)))));
            this.btn_transfer.Size = new System.Drawing.Size(76, 23);
            this.btn_transfer.TabIndex = 42;
            this.btn_transfer.TabStop = false;
            this.btn_transfer.Text = "快传FFT";
            this.btn_transfer.ToolTipText = "";
            this.btn_transfer.Click += new System.EventHandler(this.btn_transfer_Click);
            // 
            // btn_sharelink
            // 
            this.btn_sharelink.BackColor = System.Drawing.Color.Transparent;
            this.btn_sharelink.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn_sharelink.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btn_sharelink.Image = ((System.Drawing.Image)(resources.GetObject("btn_sharelink.Image")));
            this.btn_sharelink.Location = new System.Drawing.Point(329, 4);
            this.btn_sharelink.Name = "btn_sharelink";
            this.btn_sharelink.Selected = false;
            this.btn_sharelink.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(222)))), ((int)(((byte)(255)))));
            this.btn_sharelink.Size = new System.Drawing.Size(76, 23);
            this.btn_sharelink.TabIndex = 44;
            this.btn_sharelink.TabStop = false;
            this.btn_sharelink.Text = "快速分享";
            this.btn_sharelink.ToolTipText = "";
            this.btn_sharelink.Click += new System.EventHandler(this.btn_sharelink_Click);
            // 
            // btn_share
            // 
            this.btn_share.BackColor = System.Drawing.Color.Transparent;
            this.btn_share.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn_share.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btn_share.Image = ((System.Drawing.Image)(resources.GetObject("btn_share.Image")));
            this.btn_share.Location = new System.Drawing.Point(411, 4);
            this.btn_share.Name = "btn_share";
            this.btn_share.Selected = false;
            this.btn_share.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(222)))), ((int)(((byte)(255)))));
            this.btn_share.Size = new System.Drawing.Size(55, 23);
            this.btn_share.TabIndex = 38;
            this.btn_share.TabStop = false;
            this.btn_share.Text = "共享";
            this.btn_share.ToolTipText = null;
            this.btn_share.Visible = false;
            this.btn_share.Click += new System.EventHandler(this.btn_share_Click);
            // 
            // btn_label
            // 
            this.btn_label.BackColor = System.Drawing.Color.Transparent;
            this.btn_label.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn_label.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btn_label.Image = ((System.Drawing.Image)(resources.GetObject("btn_label.Image")));
            this.btn_label.Location = new System.Drawing.Point(472, 4);
            this.btn_label.Name = "btn_label";
            this.btn_label.Selected = false;
            this.btn_label.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(222)))), ((int)(((byte)(255)))));
            this.btn_label.Size = new System.Drawing.Size(55, 23);
            this.btn_label.TabIndex = 39;
            this.btn_label.TabStop = false;
            this.btn_label.Text = "标签";
            this.btn_label.ToolTipText = null;
            this.btn_label.Click += new System.EventHandler(this.btn_label_Click);
            // 
            // btn_more
            // 
            this.btn_more.BackColor = System.Drawing.Color.Transparent;
            this.btn_more.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn_more.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btn_more.Image = ((System.Drawing.Image)(resources.GetObject("btn_more.Image")));
            this.btn_more.Location = new System.Drawing.Point(533, 4);
            this.btn_more.Name = "btn_more";
            this.btn_more.Selected = false;
            this.btn_more.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(222)))), ((int)(((byte)(255)))));
            this.btn_more.Size = new System.Drawing.Size(55, 23);
            this.btn_more.TabIndex = 40;
            this.btn_more.TabStop = false;
            this.btn_more.Text = "更多";
            this.btn_more.ToolTipText = "";
            this.btn_more.Click += new System.EventHandler(this.btn_more_Click);
            // 
            // btnHistoryVersion
            // 
            this.btnHistoryVersion.BackColor = System.Drawing.Color.Transparent;
            this.btnHistoryVersion.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnHistoryVersion.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btnHistoryVersion.Image = ((System.Drawing.Image)(resources.GetObject("btnHistoryVersion.Image")));
            this.btnHistoryVersion.Location = new System.Drawing.Point(594, 4);
            this.btnHistoryVersion.Name = "btnHistoryVersion";
            this.btnHistoryVersion.Selected = false;
            this.btnHistoryVersion.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(222)))), ((int)(((byte)(255)))));
            this.btnHistoryVersion.Size = new System.Drawing.Size(76, 23);
            this.btnHistoryVersion.TabIndex = 43;
            this.btnHistoryVersion.TabStop = false;
            this.btnHistoryVersion.Text = "历史版本";
            this.btnHistoryVersion.ToolTipText = "";
            this.btnHistoryVersion.Visible = false;
            this.btnHistoryVersion.Click += new System.EventHandler(this.btnHistoryVersion_Click);
            // 
            // menu_label
            // 
            this.menu_label.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.action_more,
            this.toolStripSeparator1,
            this.action_new_label,
            this.action_cancel_label,
            this.toolStripSeparator2,
            this.action_label_manage});
            this.menu_label.Name = "menu_label";
            this.menu_label.Size = new System.Drawing.Size(125, 104);
            this.menu_label.Opened += new System.EventHandler(this.menu_label_Opened);
            // 
            // action_more
            // 
            this.action_more.Name = "action_more";
            this.action_more.Size = new System.Drawing.Size(124, 22);
            this.action_more.Text = "更多";
            this.action_more.Visible = false;
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(121, 6);
            // 
            // action_new_label
            // 
            this.action_new_label.Name = "action_new_label";
            this.action_new_label.Size = new System.Drawing.Size(124, 22);
            this.action_new_label.Text = "新建标签";
            // 
            // action_cancel_label
            // 
            this.action_cancel_label.Name = "action_cancel_label";
            this.action_cancel_label.Size = new System.Drawing.Size(124, 22);
            this.action_cancel_label.Text = "取消标签";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(121, 6);
            // 
            // action_label_manage
            // 
            this.action_label_manage.Name = "action_label_manage";
            this.action_label_manage.Size = new System.Drawing.Size(124, 22);
            this.action_label_manage.Text = "标签管理";
            // 
            // menu_more
            // 
            this.menu_more.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.action_open,
            this.action_cut,
            this.action_copy,
            this.action_rename,
            this.action_history,
            this.action_in_safe,
            this.action_set_permission,
            this.action_create_share});
            this.menu_more.Name = "menu_more";
            this.menu_more.Size = new System.Drawing.Size(149, 180);
            // 
            // action_open
            // 
            this.action_open.Name = "action_open";
            this.action_open.Size = new System.Drawing.Size(148, 22);
            this.action_open.Text = "打开";
            // 
            // action_cut
            // 
            this.action_cut.Name = "action_cut";
            this.action_cut.Size = new System.Drawing.Size(148, 22);
            this.action_cut.Text = "移动";
            // 
            // action_copy
            // 
            this.action_copy.Name = "action_copy";
            this.action_copy.Size = new System.Drawing.Size(148, 22);
            this.action_copy.Text = "复制";
            // 
            // action_rename
            // 
            this.action_rename.Name = "action_rename";
            this.action_rename.Size = new System.Drawing.Size(148, 22);
            this.action_rename.Text = "重命名";
            // 
            // action_history
            // 
            this.action_history.Name = "action_history";
            this.action_history.Size = new System.Drawing.Size(148, 22);
            this.action_history.Text = "历史版本";
            // 
            // action_in_safe
            // 
            this.action_in_safe.Name = "action_in_safe";
            this.action_in_safe.Size = new System.Drawing.Size(148, 22);
            this.action_in_safe.Text = "转入安全文柜";
            // 
            // action_set_permission
            // 
            this.action_set_permission.Name = "action_set_permission";
            this.action_set_permission.Size = new System.Drawing.Size(148, 22);
            this.action_set_permission.Text = "权限设置";
            // 
            // action_create_share
            // 
            this.action_create_share.Name = "action_create_share";
            this.action_create_share.Size = new System.Drawing.Size(148, 22);
            this.action_create_share.Text = "创建共享云库";
            this.action_create_share.Visible = false;
            // 
            // filePopmenu
            // 
            this.filePopmenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolOpen,
            this.toolReadOnly,
            this.toolEdit,
            this.toolCut,
            this.toolCopy,
            this.toolDownload,
            this.toolDelete,
            this.toolRename,
            this.toolFastTransfer,
            this.toolSharelink,
            this.toolQrcode,
            this.toolShare,
            this.toolHisversion,
            this.toolInsafe,
            this.toolSetPermission,
            this.toolCreateShare});
            this.filePopmenu.Name = "filePopmenu";
            this.filePopmenu.Size = new System.Drawing.Size(153, 378);
            // 
            // toolOpen
            // 
            this.toolOpen.Name = "toolOpen";
            this.toolOpen.Size = new System.Drawing.Size(152, 22);
            this.toolOpen.Text = "打开";
            // 
            // toolReadOnly
            // 
            this.toolReadOnly.Name = "toolReadOnly";
            this.toolReadOnly.Size = new System.Drawing.Size(152, 22);
            this.toolReadOnly.Text = "阅读";
            // 
            // toolEdit
            // 
            this.toolEdit.Name = "toolEdit";
            this.toolEdit.Size = new System.Drawing.Size(152, 22);
            this.toolEdit.Text = "编辑";
            // 
            // toolCut
            // 
            this.toolCut.Name = "toolCut";
            this.toolCut.Size = new System.Drawing.Size(152, 22);
            this.toolCut.Text = "移动";
            // 
            // toolCopy
            // 
            this.toolCopy.Name = "toolCopy";
            this.toolCopy.Size = new System.Drawing.Size(152, 22);
            this.toolCopy.Text = "复制";
            // 
            // toolDownload
            // 
            this.toolDownload.Name = "toolDownload";
            this.toolDownload.Size = new System.Drawing.Size(152, 22);
            this.toolDownload.Text = "下载";
            // 
            // toolDelete
            // 
            this.toolDelete.Name = "toolDelete";
            this.toolDelete.Size = new System.Drawing.Size(152, 22);
            this.toolDelete.Text = "删除";
            // 
            // toolRename
            // 
            this.toolRename.Name = "toolRename";
            this.toolRename.Size = new System.Drawing.Size(152, 22);
            this.toolRename.Text = "重命名";
            // 
            // toolFastTransfer
            // 
            this.toolFastTransfer.Name = "toolFastTransfer";
            this.toolFastTransfer.Size = new System.Drawing.Size(152, 22);
            this.toolFastTransfer.Text = "快传FFT";
            // 
            // toolSharelink
            // 
            this.toolSharelink.Name = "toolSharelink";
            this.toolSharelink.Size = new System.Drawing.Size(152, 22);
            this.toolSharelink.Text = "快速分享";
            // 
            // toolQrcode
            // 
            this.toolQrcode.Name = "toolQrcode";
            this.toolQrcode.Size = new System.Drawing.Size(152, 22);
            this.toolQrcode.Text = "二维码分享";
            this.toolQrcode.Visible = false;
            this.toolQrcode.Click += new System.EventHandler(this.toolQrcode_Click);
            // 
            // toolShare
            // 
            this.toolShare.Name = "toolShare";
            this.toolShare.Size = new System.Drawing.Size(152, 22);
            this.toolShare.Text = "共享";
            this.toolShare.Visible = false;
            this.toolShare.Click += new System.EventHandler(this.btn_share_Click);
            // 
            // toolHisversion
            // 
            this.toolHisversion.Name = "toolHisversion";
            this.toolHisversion.Size = new System.Drawing.Size(152, 22);
            this.toolHisversion.Text = "历史版本";
            // 
            // toolInsafe
            // 
            this.toolInsafe.Name = "toolInsafe";
            this.toolInsafe.Size = new System.Drawing.Size(152, 22);
            this.toolInsafe.Text = "转入安全文柜";
            // 
            // toolSetPermission
            // 
            this.toolSetPermission.Name = "toolSetPermission";
            this.toolSetPermission.Size = new System.Drawing.Size(152, 22);
            this.toolSetPermission.Text = "权限设置";
            // 
            // toolCreateShare
            // 
            this.toolCreateShare.Name = "toolCreateShare";
            this.toolCreateShare.Size = new System.Drawing.Size(152, 22);
            this.toolCreateShare.Text = "创建共享云库";
            this.toolCreateShare.Visible = false;
            // 
            // menu_NewFile
            // 
            this.menu_NewFile.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolNewFold,
            this.toolNewWord,
            this.toolNewxls,
            this.toolNewPpt,
            this.toolNewTxt});
            this.menu_NewFile.Name = "newFile";
            this.menu_NewFile.Size = new System.Drawing.Size(190, 114);
            // 
            // toolNewFold
            // 
            this.toolNewFold.Name = "toolNewFold";
            this.toolNewFold.Size = new System.Drawing.Size(189, 22);
            this.toolNewFold.Text = "文件夹";
            this.toolNewFold.Click += new System.EventHandler(this.toolNewFold_Click);
            // 
            // toolNewWord
            // 
            this.toolNewWord.Name = "toolNewWord";
            this.toolNewWord.Size = new System.Drawing.Size(189, 22);
            this.toolNewWord.Text = "Word文档";
            this.toolNewWord.Click += new System.EventHandler(this.toolNewWord_Click);
            // 
            // toolNewxls
            // 
            this.toolNewxls.Name = "toolNewxls";
            this.toolNewxls.Size = new System.Drawing.Size(189, 22);
            this.toolNewxls.Text = "Excel工作表";
            this.toolNewxls.Click += new System.EventHandler(this.toolNewxls_Click);
            // 
            // toolNewPpt
            // 
            this.toolNewPpt.Name = "toolNewPpt";
            this.toolNewPpt.Size = new System.Drawing.Size(189, 22);
            this.toolNewPpt.Text = "PowerPoint演示文稿";
            this.toolNewPpt.Click += new System.EventHandler(this.toolNewPpt_Click);
            // 
            // toolNewTxt
            // 
            this.toolNewTxt.Name = "toolNewTxt";
            this.toolNewTxt.Size = new System.Drawing.Size(189, 22);
            this.toolNewTxt.Text = "文本文档";
            this.toolNewTxt.Click += new System.EventHandler(this.toolNewTxt_Click);
            // 
            // menu_uploadfile
            // 
            this.menu_uploadfile.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolUploadFile,
            this.toolUploadFold});
            this.menu_uploadfile.Name = "newFile";
            this.menu_uploadfile.Size = new System.Drawing.Size(137, 48);
            // 
            // toolUploadFile
            // 
            this.toolUploadFile.Name = "toolUploadFile";
            this.toolUploadFile.Size = new System.Drawing.Size(136, 22);
            this.toolUploadFile.Text = "上传文件";
            this.toolUploadFile.Click += new System.EventHandler(this.toolUploadFile_Click);
            // 
            // toolUploadFold
            // 
            this.toolUploadFold.Name = "toolUploadFold";
            this.toolUploadFold.Size = new System.Drawing.Size(136, 22);
            this.toolUploadFold.Text = "上传文件夹";
            this.toolUploadFold.Click += new System.EventHandler(this.toolUploadFold_Click);
            // 
            // MenuCloudFile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "MenuCloudFile";
            this.Size = new System.Drawing.Size(674, 30);
            this.flowLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.btn_upload)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_download)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_new)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_delete)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_transfer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_sharelink)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_share)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_label)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_more)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnHistoryVersion)).EndInit();
            this.menu_label.ResumeLayout(false);
            this.menu_more.ResumeLayout(false);
            this.filePopmenu.ResumeLayout(false);
            this.menu_NewFile.ResumeLayout(false);
            this.menu_uploadfile.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;

        private ControlExs.GlassButton btn_upload;
        private ControlExs.GlassButton btn_download;
        private ControlExs.GlassButton btn_new;
        private ControlExs.GlassButton btn_share;
        private ControlExs.GlassButton btn_label;
        private ControlExs.GlassButton btn_more;
        private System.Windows.Forms.ContextMenuStrip menu_label;
        private System.Windows.Forms.ContextMenuStrip menu_more;
        private System.Windows.Forms.ToolStripMenuItem action_open;
        private System.Windows.Forms.ToolStripMenuItem action_cut;
        private System.Windows.Forms.ToolStripMenuItem action_copy;
        private System.Windows.Forms.ToolStripMenuItem action_rename;
        private System.Windows.Forms.ToolStripMenuItem action_history;
        private System.Windows.Forms.ToolStripMenuItem action_in_safe;
        private ControlExs.GlassButton btn_delete;
        private ControlExs.GlassButton btn_transfer;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem action_new_label;
        private System.Windows.Forms.ToolStripMenuItem action_cancel_label;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem action_label_manage;
        private System.Windows.Forms.ContextMenuStrip filePopmenu;
        private System.Windows.Forms.ToolStripMenuItem toolOpen;
        private System.Windows.Forms.ToolStripMenuItem toolCut;
        private System.Windows.Forms.ToolStripMenuItem toolCopy;
        private System.Windows.Forms.ToolStripMenuItem toolDownload;
        private System.Windows.Forms.ToolStripMenuItem toolDelete;
        private System.Windows.Forms.ToolStripMenuItem toolRename;
        private System.Windows.Forms.ToolStripMenuItem toolFastTransfer;
        private System.Windows.Forms.ToolStripMenuItem toolShare;
        private System.Windows.Forms.ToolStripMenuItem toolHisversion;
        private System.Windows.Forms.ToolStripMenuItem toolInsafe;
        private System.Windows.Forms.ContextMenuStrip menu_NewFile;
        private System.Windows.Forms.ToolStripMenuItem toolNewFold;
        private System.Windows.Forms.ToolStripMenuItem toolNewWord;
        private System.Windows.Forms.ToolStripMenuItem toolNewxls;
        private System.Windows.Forms.ToolStripMenuItem toolNewPpt;
        private System.Windows.Forms.ToolStripMenuItem toolNewTxt;
        private System.Windows.Forms.ToolStripMenuItem toolReadOnly;
        private System.Windows.Forms.ToolStripMenuItem toolEdit;
        private ControlExs.GlassButton btnHistoryVersion;
        private System.Windows.Forms.ToolStripMenuItem action_more;
        private ControlExs.GlassButton btn_sharelink;
        private System.Windows.Forms.ToolStripMenuItem toolSharelink;
        private System.Windows.Forms.ToolStripMenuItem toolSetPermission;
        private System.Windows.Forms.ToolStripMenuItem action_set_permission;
        private System.Windows.Forms.ToolStripMenuItem toolCreateShare;
        private System.Windows.Forms.ToolStripMenuItem action_create_share;
        private System.Windows.Forms.ContextMenuStrip menu_uploadfile;
        private System.Windows.Forms.ToolStripMenuItem toolUploadFile;
        private System.Windows.Forms.ToolStripMenuItem toolUploadFold;
        private System.Windows.Forms.ToolStripMenuItem toolQrcode;

        #endregion
    }
}
