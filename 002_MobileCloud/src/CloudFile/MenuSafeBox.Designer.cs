namespace MobileCloud.CloudFile
{
    partial class MenuSafeBox
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MenuSafeBox));
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.btn_upload = new ControlExs.GlassButton();
            this.btn_download = new ControlExs.GlassButton();
            this.btn_new = new ControlExs.GlassButton();
            this.btn_delete = new ControlExs.GlassButton();
            this.btn_label = new ControlExs.GlassButton();
            this.btn_more = new ControlExs.GlassButton();
            this.menu_more = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.action_open = new System.Windows.Forms.ToolStripMenuItem();
            this.action_cut = new System.Windows.Forms.ToolStripMenuItem();
            this.action_copy = new System.Windows.Forms.ToolStripMenuItem();
            this.action_rename = new System.Windows.Forms.ToolStripMenuItem();
            this.action_history_version = new System.Windows.Forms.ToolStripMenuItem();
            this.action_out_safe = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_label = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.action_more = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.action_new_label = new System.Windows.Forms.ToolStripMenuItem();
            this.action_cancel_label = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.action_label_manage = new System.Windows.Forms.ToolStripMenuItem();
            this.btn_lock = new ControlExs.GlassButton();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.safeFilePopmenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.toolReadOnly = new System.Windows.Forms.ToolStripMenuItem();
            this.toolEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolCut = new System.Windows.Forms.ToolStripMenuItem();
            this.toolCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolDownload = new System.Windows.Forms.ToolStripMenuItem();
            this.toolDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolRename = new System.Windows.Forms.ToolStripMenuItem();
            this.toolHisversion = new System.Windows.Forms.ToolStripMenuItem();
            this.toolOutsafe = new System.Windows.Forms.ToolStripMenuItem();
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
            ((System.ComponentModel.ISupportInitialize)(this.btn_label)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_more)).BeginInit();
            this.menu_more.SuspendLayout();
            this.menu_label.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btn_lock)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.safeFilePopmenu.SuspendLayout();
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
            this.flowLayoutPanel1.Controls.Add(this.btn_label);
            this.flowLayoutPanel1.Controls.Add(this.btn_more);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(401, 30);
            this.flowLayoutPanel1.TabIndex = 0;
            // 
            // btn_upload
            // 
            this.btn_upload.BackColor = System.Drawing.Color.Transparent;
            this.btn_upload.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn_upload.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btn_upload.Image = ((System.Drawing.Image)(resources.GetObject("btn_upload.Image")));
            this.btn_upload.Location = new System.Drawing.Point(3, 3);
            this.btn_upload.Name = "btn_upload";
            this.btn_upload.Selected = false;
            this.btn_upload.SelectedBackColor = System.Drawing.Color.FromArgb(164, 222, 255);
            this.btn_upload.Size = new System.Drawing.Size(55, 23);
            this.btn_upload.TabIndex = 42;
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
            this.btn_download.Location = new System.Drawing.Point(64, 3);
            this.btn_download.Name = "btn_download";
            this.btn_download.Selected = false;
            this.btn_download.SelectedBackColor = System.Drawing.Color.FromArgb(164, 222, 255);
            this.btn_download.Size = new System.Drawing.Size(55, 23);
            this.btn_download.TabIndex = 44;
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
            this.btn_new.Location = new System.Drawing.Point(125, 3);
            this.btn_new.Name = "btn_new";
            this.btn_new.Selected = false;
            this.btn_new.SelectedBackColor = System.Drawing.Color.FromArgb(164, 222, 255);
            this.btn_new.Size = new System.Drawing.Size(55, 23);
            this.btn_new.TabIndex = 43;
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
            this.btn_delete.Location = new System.Drawing.Point(186, 3);
            this.btn_delete.Name = "btn_delete";
            this.btn_delete.Selected = false;
            this.btn_delete.SelectedBackColor = System.Drawing.Color.FromArgb(164, 222, 255);
            this.btn_delete.Size = new System.Drawing.Size(55, 23);
            this.btn_delete.TabIndex = 47;
            this.btn_delete.TabStop = false;
            this.btn_delete.Text = "删除";
            this.btn_delete.ToolTipText = "";
            this.btn_delete.Click += new System.EventHandler(this.btn_delete_Click);
            // 
            // btn_label
            // 
            this.btn_label.BackColor = System.Drawing.Color.Transparent;
            this.btn_label.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn_label.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btn_label.Image = ((System.Drawing.Image)(resources.GetObject("btn_label.Image")));
            this.btn_label.Location = new System.Drawing.Point(247, 3);
            this.btn_label.Name = "btn_label";
            this.btn_label.Selected = false;
            this.btn_label.SelectedBackColor = System.Drawing.Color.FromArgb(164, 222, 255);
            this.btn_label.Size = new System.Drawing.Size(55, 23);
            this.btn_label.TabIndex = 45;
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
            this.btn_more.Location = new System.Drawing.Point(308, 3);
            this.btn_more.Name = "btn_more";
            this.btn_more.Selected = false;
            this.btn_more.SelectedBackColor = System.Drawing.Color.FromArgb(164, 222, 255);
            this.btn_more.Size = new System.Drawing.Size(55, 23);
            this.btn_more.TabIndex = 46;
            this.btn_more.TabStop = false;
            this.btn_more.Text = "更多";
            this.btn_more.ToolTipText = "";
            this.btn_more.Click += new System.EventHandler(this.btn_more_Click);
            // 
            // menu_more
            // 
            this.menu_more.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.action_open,
            this.action_cut,
            this.action_copy,
            this.action_rename,
            this.action_history_version,
            this.action_out_safe});
            this.menu_more.Name = "menu_more";
            this.menu_more.Size = new System.Drawing.Size(149, 136);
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
            // action_history_version
            // 
            this.action_history_version.Name = "action_history_version";
            this.action_history_version.Size = new System.Drawing.Size(148, 22);
            this.action_history_version.Text = "历史版本";
            // 
            // action_out_safe
            // 
            this.action_out_safe.Name = "action_out_safe";
            this.action_out_safe.Size = new System.Drawing.Size(148, 22);
            this.action_out_safe.Text = "转出安全文柜";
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
            // btn_lock
            // 
            this.btn_lock.BackColor = System.Drawing.Color.Transparent;
            this.btn_lock.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn_lock.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btn_lock.Image = ((System.Drawing.Image)(resources.GetObject("btn_lock.Image")));
            this.btn_lock.Location = new System.Drawing.Point(404, 3);
            this.btn_lock.Name = "btn_lock";
            this.btn_lock.Selected = false;
            this.btn_lock.SelectedBackColor = System.Drawing.Color.FromArgb(164, 222, 255);
            this.btn_lock.Size = new System.Drawing.Size(114, 23);
            this.btn_lock.TabIndex = 48;
            this.btn_lock.TabStop = false;
            this.btn_lock.Text = "立即锁上安全柜 ";
            this.btn_lock.ToolTipText = null;
            this.btn_lock.Click += new System.EventHandler(this.btn_lock_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.tableLayoutPanel1.Controls.Add(this.btn_lock, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(521, 30);
            this.tableLayoutPanel1.TabIndex = 3;
            // 
            // safeFilePopmenu
            // 
            this.safeFilePopmenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolOpen,
            this.toolReadOnly,
            this.toolEdit,
            this.toolCut,
            this.toolCopy,
            this.toolDownload,
            this.toolDelete,
            this.toolRename,
            this.toolHisversion,
            this.toolOutsafe});
            this.safeFilePopmenu.Name = "filePopmenu";
            this.safeFilePopmenu.Size = new System.Drawing.Size(149, 224);
            // 
            // toolOpen
            // 
            this.toolOpen.Name = "toolOpen";
            this.toolOpen.Size = new System.Drawing.Size(148, 22);
            this.toolOpen.Text = "打开";
            // 
            // toolReadOnly
            // 
            this.toolReadOnly.Name = "toolReadOnly";
            this.toolReadOnly.Size = new System.Drawing.Size(148, 22);
            this.toolReadOnly.Text = "阅读";
            // 
            // toolEdit
            // 
            this.toolEdit.Name = "toolEdit";
            this.toolEdit.Size = new System.Drawing.Size(148, 22);
            this.toolEdit.Text = "编辑";
            // 
            // toolCut
            // 
            this.toolCut.Name = "toolCut";
            this.toolCut.Size = new System.Drawing.Size(148, 22);
            this.toolCut.Text = "移动";
            // 
            // toolCopy
            // 
            this.toolCopy.Name = "toolCopy";
            this.toolCopy.Size = new System.Drawing.Size(148, 22);
            this.toolCopy.Text = "复制";
            // 
            // toolDownload
            // 
            this.toolDownload.Name = "toolDownload";
            this.toolDownload.Size = new System.Drawing.Size(148, 22);
            this.toolDownload.Text = "下载";
            // 
            // toolDelete
            // 
            this.toolDelete.Name = "toolDelete";
            this.toolDelete.Size = new System.Drawing.Size(148, 22);
            this.toolDelete.Text = "删除";
            // 
            // toolRename
            // 
            this.toolRename.Name = "toolRename";
            this.toolRename.Size = new System.Drawing.Size(148, 22);
            this.toolRename.Text = "重命名";
            // 
            // toolHisversion
            // 
            this.toolHisversion.Name = "toolHisversion";
            this.toolHisversion.Size = new System.Drawing.Size(148, 22);
            this.toolHisversion.Text = "历史版本";
            // 
            // toolOutsafe
            // 
            this.toolOutsafe.Name = "toolOutsafe";
            this.toolOutsafe.Size = new System.Drawing.Size(148, 22);
            this.toolOutsafe.Text = "转出安全文柜";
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
            this.menu_uploadfile.Size = new System.Drawing.Size(153, 70);
            // 
            // toolUploadFile
            // 
            this.toolUploadFile.Name = "toolUploadFile";
            this.toolUploadFile.Size = new System.Drawing.Size(152, 22);
            this.toolUploadFile.Text = "上传文件";
            this.toolUploadFile.Click += new System.EventHandler(this.toolUploadFile_Click);
            // 
            // toolUploadFold
            // 
            this.toolUploadFold.Name = "toolUploadFold";
            this.toolUploadFold.Size = new System.Drawing.Size(152, 22);
            this.toolUploadFold.Text = "上传文件夹";
            this.toolUploadFold.Click += new System.EventHandler(this.toolUploadFold_Click);
            // 
            // MenuSafeBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "MenuSafeBox";
            this.Size = new System.Drawing.Size(521, 30);
            this.flowLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.btn_upload)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_download)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_new)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_delete)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_label)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_more)).EndInit();
            this.menu_more.ResumeLayout(false);
            this.menu_label.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.btn_lock)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.safeFilePopmenu.ResumeLayout(false);
            this.menu_NewFile.ResumeLayout(false);
            this.menu_uploadfile.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private ControlExs.GlassButton btn_upload;
        private ControlExs.GlassButton btn_download;
        private ControlExs.GlassButton btn_new;
        private ControlExs.GlassButton btn_delete;
        private ControlExs.GlassButton btn_label;
        private ControlExs.GlassButton btn_more;
        private System.Windows.Forms.ContextMenuStrip menu_more;
        private System.Windows.Forms.ToolStripMenuItem action_open;
        private System.Windows.Forms.ToolStripMenuItem action_cut;
        private System.Windows.Forms.ToolStripMenuItem action_copy;
        private System.Windows.Forms.ToolStripMenuItem action_rename;
        private System.Windows.Forms.ToolStripMenuItem action_history_version;
        private System.Windows.Forms.ToolStripMenuItem action_out_safe;
        private System.Windows.Forms.ContextMenuStrip menu_label;
        private ControlExs.GlassButton btn_lock;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem action_new_label;
        private System.Windows.Forms.ToolStripMenuItem action_cancel_label;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem action_label_manage;
        private System.Windows.Forms.ContextMenuStrip safeFilePopmenu;
        private System.Windows.Forms.ToolStripMenuItem toolOpen;
        private System.Windows.Forms.ToolStripMenuItem toolCut;
        private System.Windows.Forms.ToolStripMenuItem toolCopy;
        private System.Windows.Forms.ToolStripMenuItem toolDownload;
        private System.Windows.Forms.ToolStripMenuItem toolDelete;
        private System.Windows.Forms.ToolStripMenuItem toolRename;
        private System.Windows.Forms.ToolStripMenuItem toolOutsafe;
        private System.Windows.Forms.ToolStripMenuItem toolHisversion;
        private System.Windows.Forms.ContextMenuStrip menu_NewFile;
        private System.Windows.Forms.ToolStripMenuItem toolNewFold;
        private System.Windows.Forms.ToolStripMenuItem toolNewWord;
        private System.Windows.Forms.ToolStripMenuItem toolNewxls;
        private System.Windows.Forms.ToolStripMenuItem toolNewPpt;
        private System.Windows.Forms.ToolStripMenuItem toolNewTxt;
        private System.Windows.Forms.ToolStripMenuItem toolReadOnly;
        private System.Windows.Forms.ToolStripMenuItem toolEdit;
        private System.Windows.Forms.ToolStripMenuItem action_more;
        private System.Windows.Forms.ContextMenuStrip menu_uploadfile;
        private System.Windows.Forms.ToolStripMenuItem toolUploadFile;
        private System.Windows.Forms.ToolStripMenuItem toolUploadFold;
    }
}
