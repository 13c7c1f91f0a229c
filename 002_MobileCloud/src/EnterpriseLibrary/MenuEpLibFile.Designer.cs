namespace MobileCloud.EnterpriseLibrary
{
    partial class MenuEpLibFile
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MenuEpLibFile));
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.btn_upload = new ControlExs.GlassButton();
            this.btn_download = new ControlExs.GlassButton();
            this.btn_new = new ControlExs.GlassButton();
            this.btn_delete = new ControlExs.GlassButton();
            this.btn_attachment_manage = new ControlExs.GlassButton();
            this.btn_more = new ControlExs.GlassButton();
            this.menu_NewFile = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolNewFold = new System.Windows.Forms.ToolStripMenuItem();
            this.toolNewWord = new System.Windows.Forms.ToolStripMenuItem();
            this.toolNewxls = new System.Windows.Forms.ToolStripMenuItem();
            this.toolNewPpt = new System.Windows.Forms.ToolStripMenuItem();
            this.toolNewTxt = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_more = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.action_cut = new System.Windows.Forms.ToolStripMenuItem();
            this.action_copy = new System.Windows.Forms.ToolStripMenuItem();
            this.action_rename = new System.Windows.Forms.ToolStripMenuItem();
            this.action_history = new System.Windows.Forms.ToolStripMenuItem();
            this.action_log = new System.Windows.Forms.ToolStripMenuItem();
            this.action_authority_manage = new System.Windows.Forms.ToolStripMenuItem();
            this.action_lib_setting = new System.Windows.Forms.ToolStripMenuItem();
            this.filePopmenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.toolReadOnly = new System.Windows.Forms.ToolStripMenuItem();
            this.toolEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolDownload = new System.Windows.Forms.ToolStripMenuItem();
            this.toolDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolCut = new System.Windows.Forms.ToolStripMenuItem();
            this.toolCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolRename = new System.Windows.Forms.ToolStripMenuItem();
            this.toolHisversion = new System.Windows.Forms.ToolStripMenuItem();
            this.toolfujian = new System.Windows.Forms.ToolStripMenuItem();
            this.toolquanxian = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStartFlag = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTurntoNode = new System.Windows.Forms.ToolStripMenuItem();
            this.toolFileAttr = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_uploadfile = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolUploadFile = new System.Windows.Forms.ToolStripMenuItem();
            this.toolUploadFold = new System.Windows.Forms.ToolStripMenuItem();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btn_upload)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_download)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_new)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_delete)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_attachment_manage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_more)).BeginInit();
            this.menu_NewFile.SuspendLayout();
            this.menu_more.SuspendLayout();
            this.filePopmenu.SuspendLayout();
            this.menu_uploadfile.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.btn_upload);
            this.flowLayoutPanel1.Controls.Add(this.btn_download);
            this.flowLayoutPanel1.Controls.Add(this.btn_new);
            this.flowLayoutPanel1.Controls.Add(this.btn_delete);
            this.flowLayoutPanel1.Controls.Add(this.btn_attachment_manage);
            this.flowLayoutPanel1.Controls.Add(this.btn_more);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.flowLayoutPanel1.Size = new System.Drawing.Size(532, 30);
            this.flowLayoutPanel1.TabIndex = 1;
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
            // btn_attachment_manage
            // 
            this.btn_attachment_manage.BackColor = System.Drawing.Color.Transparent;
            this.btn_attachment_manage.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn_attachment_manage.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btn_attachment_manage.Image = ((System.Drawing.Image)(resources.GetObject("btn_attachment_manage.Image")));
            this.btn_attachment_manage.Location = new System.Drawing.Point(247, 4);
            this.btn_attachment_manage.Name = "btn_attachment_manage";
            this.btn_attachment_manage.Selected = false;
            this.btn_attachment_manage.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(222)))), ((int)(((byte)(255)))));
            this.btn_attachment_manage.Size = new System.Drawing.Size(76, 23);
            this.btn_attachment_manage.TabIndex = 38;
            this.btn_attachment_manage.TabStop = false;
            this.btn_attachment_manage.Text = "附件管理";
            this.btn_attachment_manage.ToolTipText = null;
            this.btn_attachment_manage.Click += new System.EventHandler(this.btn_attachment_manage_Click);
            // 
            // btn_more
            // 
            this.btn_more.BackColor = System.Drawing.Color.Transparent;
            this.btn_more.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn_more.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btn_more.Image = ((System.Drawing.Image)(resources.GetObject("btn_more.Image")));
            this.btn_more.Location = new System.Drawing.Point(329, 4);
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
            // menu_more
            // 
            this.menu_more.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.action_cut,
            this.action_copy,
            this.action_rename,
            this.action_history,
            this.action_log,
            this.action_authority_manage,
            this.action_lib_setting});
            this.menu_more.Name = "menu_more";
            this.menu_more.Size = new System.Drawing.Size(125, 158);
            // 
            // action_cut
            // 
            this.action_cut.Name = "action_cut";
            this.action_cut.Size = new System.Drawing.Size(124, 22);
            this.action_cut.Text = "移动";
            // 
            // action_copy
            // 
            this.action_copy.Name = "action_copy";
            this.action_copy.Size = new System.Drawing.Size(124, 22);
            this.action_copy.Text = "复制";
            // 
            // action_rename
            // 
            this.action_rename.Name = "action_rename";
            this.action_rename.Size = new System.Drawing.Size(124, 22);
            this.action_rename.Text = "重命名";
            // 
            // action_history
            // 
            this.action_history.Name = "action_history";
            this.action_history.Size = new System.Drawing.Size(124, 22);
            this.action_history.Text = "历史版本";
            // 
            // action_log
            // 
            this.action_log.Name = "action_log";
            this.action_log.Size = new System.Drawing.Size(124, 22);
            this.action_log.Text = "操作日志";
            // 
            // action_authority_manage
            // 
            this.action_authority_manage.Name = "action_authority_manage";
            this.action_authority_manage.Size = new System.Drawing.Size(124, 22);
            this.action_authority_manage.Text = "权限管理";
            // 
            // action_lib_setting
            // 
            this.action_lib_setting.Name = "action_lib_setting";
            this.action_lib_setting.Size = new System.Drawing.Size(124, 22);
            this.action_lib_setting.Text = "配置文库";
            // 
            // filePopmenu
            // 
            this.filePopmenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolOpen,
            this.toolReadOnly,
            this.toolEdit,
            this.toolDownload,
            this.toolDelete,
            this.toolCut,
            this.toolCopy,
            this.toolRename,
            this.toolHisversion,
            this.toolfujian,
            this.toolquanxian,
            this.toolStartFlag,
            this.toolTurntoNode,
            this.toolFileAttr});
            this.filePopmenu.Name = "filePopmenu";
            this.filePopmenu.Size = new System.Drawing.Size(153, 334);
            // 
            // toolOpen
            // 
            this.toolOpen.Name = "toolOpen";
            this.toolOpen.Size = new System.Drawing.Size(136, 22);
            this.toolOpen.Text = "打开";
            // 
            // toolReadOnly
            // 
            this.toolReadOnly.Name = "toolReadOnly";
            this.toolReadOnly.Size = new System.Drawing.Size(136, 22);
            this.toolReadOnly.Text = "阅读";
            // 
            // toolEdit
            // 
            this.toolEdit.Name = "toolEdit";
            this.toolEdit.Size = new System.Drawing.Size(136, 22);
            this.toolEdit.Text = "编辑";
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
            this.toolDelete.Size = new System.Drawing.Size(136, 22);
            this.toolDelete.Text = "删除";
            // 
            // toolCut
            // 
            this.toolCut.Name = "toolCut";
            this.toolCut.Size = new System.Drawing.Size(136, 22);
            this.toolCut.Text = "移动";
            // 
            // toolCopy
            // 
            this.toolCopy.Name = "toolCopy";
            this.toolCopy.Size = new System.Drawing.Size(136, 22);
            this.toolCopy.Text = "复制";
            // 
            // toolRename
            // 
            this.toolRename.Name = "toolRename";
            this.toolRename.Size = new System.Drawing.Size(136, 22);
            this.toolRename.Text = "重命名";
            // 
            // toolHisversion
            // 
            this.toolHisversion.Name = "toolHisversion";
            this.toolHisversion.Size = new System.Drawing.Size(136, 22);
            this.toolHisversion.Text = "历史版本";
            // 
            // toolfujian
            // 
            this.toolfujian.Name = "toolfujian";
            this.toolfujian.Size = new System.Drawing.Size(136, 22);
            this.toolfujian.Text = "附件管理";
            // 
            // toolquanxian
            // 
            this.toolquanxian.Name = "toolquanxian";
            this.toolquanxian.Size = new System.Drawing.Size(136, 22);
            this.toolquanxian.Text = "权限管理";
            // 
            // toolStartFlag
            // 
            this.toolStartFlag.Name = "toolStartFlag";
            this.toolStartFlag.Size = new System.Drawing.Size(136, 22);
            this.toolStartFlag.Text = "添加星标";
            // 
            // toolTurntoNode
            // 
            this.toolTurntoNode.Name = "toolTurntoNode";
            this.toolTurntoNode.Size = new System.Drawing.Size(136, 22);
            this.toolTurntoNode.Text = "转换为节点";
            // 
            // toolFileAttr
            // 
            this.toolFileAttr.Name = "toolFileAttr";
            this.toolFileAttr.Size = new System.Drawing.Size(136, 22);
            this.toolFileAttr.Text = "文件属性";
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
            // MenuEpLibFile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "MenuEpLibFile";
            this.Size = new System.Drawing.Size(532, 30);
            this.flowLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.btn_upload)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_download)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_new)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_delete)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_attachment_manage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_more)).EndInit();
            this.menu_NewFile.ResumeLayout(false);
            this.menu_more.ResumeLayout(false);
            this.filePopmenu.ResumeLayout(false);
            this.menu_uploadfile.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private ControlExs.GlassButton btn_upload;
        private ControlExs.GlassButton btn_download;
        private ControlExs.GlassButton btn_new;
        private ControlExs.GlassButton btn_delete;
        private ControlExs.GlassButton btn_attachment_manage;
        private ControlExs.GlassButton btn_more;
        private System.Windows.Forms.ContextMenuStrip menu_NewFile;
        private System.Windows.Forms.ToolStripMenuItem toolNewFold;
        private System.Windows.Forms.ToolStripMenuItem toolNewWord;
        private System.Windows.Forms.ToolStripMenuItem toolNewxls;
        private System.Windows.Forms.ToolStripMenuItem toolNewPpt;
        private System.Windows.Forms.ToolStripMenuItem toolNewTxt;
        private System.Windows.Forms.ContextMenuStrip menu_more;
        private System.Windows.Forms.ToolStripMenuItem action_cut;
        private System.Windows.Forms.ToolStripMenuItem action_copy;
        private System.Windows.Forms.ToolStripMenuItem action_rename;
        private System.Windows.Forms.ToolStripMenuItem action_history;
        private System.Windows.Forms.ToolStripMenuItem action_log;
        private System.Windows.Forms.ToolStripMenuItem action_authority_manage;
        private System.Windows.Forms.ToolStripMenuItem action_lib_setting;
        private System.Windows.Forms.ContextMenuStrip filePopmenu;
        private System.Windows.Forms.ToolStripMenuItem toolOpen;
        private System.Windows.Forms.ToolStripMenuItem toolEdit;
        private System.Windows.Forms.ToolStripMenuItem toolCut;
        private System.Windows.Forms.ToolStripMenuItem toolCopy;
        private System.Windows.Forms.ToolStripMenuItem toolDownload;
        private System.Windows.Forms.ToolStripMenuItem toolDelete;
        private System.Windows.Forms.ToolStripMenuItem toolRename;
        private System.Windows.Forms.ToolStripMenuItem toolHisversion;
        private System.Windows.Forms.ToolStripMenuItem toolfujian;
        private System.Windows.Forms.ToolStripMenuItem toolquanxian;
        private System.Windows.Forms.ToolStripMenuItem toolReadOnly;
        private System.Windows.Forms.ToolStripMenuItem toolStartFlag;
        private System.Windows.Forms.ToolStripMenuItem toolTurntoNode;
        private System.Windows.Forms.ContextMenuStrip menu_uploadfile;
        private System.Windows.Forms.ToolStripMenuItem toolUploadFile;
        private System.Windows.Forms.ToolStripMenuItem toolUploadFold;
        private System.Windows.Forms.ToolStripMenuItem toolFileAttr;
        
    }
}
