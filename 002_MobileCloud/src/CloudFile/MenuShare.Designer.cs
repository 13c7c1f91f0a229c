namespace MobileCloud.CloudFile
{
    partial class MenuShare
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

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MenuShare));
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.newShareFold = new ControlExs.GlassButton();
            this.btn_updateshare = new ControlExs.GlassButton();
            this.btn_share_status = new ControlExs.GlassButton();
            this.btn_delete = new ControlExs.GlassButton();
            this.sharePopmenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.toolUpdateShare = new System.Windows.Forms.ToolStripMenuItem();
            this.toolOpenShare = new System.Windows.Forms.ToolStripMenuItem();
            this.toolDeleteShare = new System.Windows.Forms.ToolStripMenuItem();
            this.toolHide = new System.Windows.Forms.ToolStripMenuItem();
            this.syncPopmenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolOpenLocal = new System.Windows.Forms.ToolStripMenuItem();
            this.toolVisitWebFile = new System.Windows.Forms.ToolStripMenuItem();
            this.toolShareSetting = new System.Windows.Forms.ToolStripMenuItem();
            this.toolSyncToLocal = new System.Windows.Forms.ToolStripMenuItem();
            this.toolHidden = new System.Windows.Forms.ToolStripMenuItem();
            this.toolAkeyToSync = new System.Windows.Forms.ToolStripMenuItem();
            this.toolPauseSync = new System.Windows.Forms.ToolStripMenuItem();
            this.toolDeleteSync = new System.Windows.Forms.ToolStripMenuItem();
            this.toolLock = new System.Windows.Forms.ToolStripMenuItem();
            this.toolUpdatePwd = new System.Windows.Forms.ToolStripMenuItem();
            this.toolSetpwd = new System.Windows.Forms.ToolStripMenuItem();
            this.toolDeleteLock = new System.Windows.Forms.ToolStripMenuItem();
            this.toolSyncHistory = new System.Windows.Forms.ToolStripMenuItem();
            this.toolSeletedSync = new System.Windows.Forms.ToolStripMenuItem();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.newShareFold)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_updateshare)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_share_status)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_delete)).BeginInit();
            this.sharePopmenu.SuspendLayout();
            this.syncPopmenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.newShareFold);
            this.flowLayoutPanel1.Controls.Add(this.btn_updateshare);
            this.flowLayoutPanel1.Controls.Add(this.btn_share_status);
            this.flowLayoutPanel1.Controls.Add(this.btn_delete);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.flowLayoutPanel1.Size = new System.Drawing.Size(380, 30);
            this.flowLayoutPanel1.TabIndex = 0;
            // 
            // newShareFold
            // 
            this.newShareFold.BackColor = System.Drawing.Color.Transparent;
            this.newShareFold.DialogResult = System.Windows.Forms.DialogResult.None;
            this.newShareFold.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.newShareFold.Image = ((System.Drawing.Image)(resources.GetObject("newShareFold.Image")));
            this.newShareFold.Location = new System.Drawing.Point(3, 4);
            this.newShareFold.Name = "newShareFold";
            this.newShareFold.Selected = false;
            this.newShareFold.SelectedBackColor = System.Drawing.Color.FromArgb(164, 222, 255);
            this.newShareFold.Size = new System.Drawing.Size(79, 23);
            this.newShareFold.TabIndex = 40;
            this.newShareFold.TabStop = false;
            this.newShareFold.Text = "新建共享";
            this.newShareFold.ToolTipText = null;
            this.newShareFold.Click += new System.EventHandler(this.newShareFold_Click);
            // 
            // btn_updateshare
            // 
            this.btn_updateshare.BackColor = System.Drawing.Color.Transparent;
            this.btn_updateshare.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn_updateshare.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btn_updateshare.Image = ((System.Drawing.Image)(resources.GetObject("btn_updateshare.Image")));
            this.btn_updateshare.Location = new System.Drawing.Point(88, 4);
            this.btn_updateshare.Name = "btn_updateshare";
            this.btn_updateshare.Selected = false;
            this.btn_updateshare.SelectedBackColor = System.Drawing.Color.FromArgb(164, 222, 255);
            this.btn_updateshare.Size = new System.Drawing.Size(79, 23);
            this.btn_updateshare.TabIndex = 37;
            this.btn_updateshare.TabStop = false;
            this.btn_updateshare.Text = "修改共享";
            this.btn_updateshare.ToolTipText = null;
            this.btn_updateshare.Click += new System.EventHandler(this.btn_updateshare_Click);
            // 
            // btn_share_status
            // 
            this.btn_share_status.BackColor = System.Drawing.Color.Transparent;
            this.btn_share_status.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn_share_status.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btn_share_status.Image = ((System.Drawing.Image)(resources.GetObject("btn_share_status.Image")));
            this.btn_share_status.Location = new System.Drawing.Point(173, 4);
            this.btn_share_status.Name = "btn_share_status";
            this.btn_share_status.Selected = false;
            this.btn_share_status.SelectedBackColor = System.Drawing.Color.FromArgb(164, 222, 255);
            this.btn_share_status.Size = new System.Drawing.Size(78, 23);
            this.btn_share_status.TabIndex = 38;
            this.btn_share_status.TabStop = false;
            this.btn_share_status.Tag = "";
            this.btn_share_status.Text = "关闭共享";
            this.btn_share_status.ToolTipText = null;
            this.btn_share_status.Click += new System.EventHandler(this.btn_openshare_Click);
            // 
            // btn_delete
            // 
            this.btn_delete.BackColor = System.Drawing.Color.Transparent;
            this.btn_delete.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn_delete.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btn_delete.Image = ((System.Drawing.Image)(resources.GetObject("btn_delete.Image")));
            this.btn_delete.Location = new System.Drawing.Point(257, 4);
            this.btn_delete.Name = "btn_delete";
            this.btn_delete.Selected = false;
            this.btn_delete.SelectedBackColor = System.Drawing.Color.FromArgb(164, 222, 255);
            this.btn_delete.Size = new System.Drawing.Size(79, 23);
            this.btn_delete.TabIndex = 39;
            this.btn_delete.TabStop = false;
            this.btn_delete.Text = "删除共享";
            this.btn_delete.ToolTipText = null;
            this.btn_delete.Click += new System.EventHandler(this.btn_delete_Click);
            // 
            // sharePopmenu
            // 
            this.sharePopmenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolOpen,
            this.toolUpdateShare,
            this.toolOpenShare,
            this.toolDeleteShare,
            this.toolHide});
            this.sharePopmenu.Name = "ShareFilePopmenu";
            this.sharePopmenu.Size = new System.Drawing.Size(125, 114);
            // 
            // toolOpen
            // 
            this.toolOpen.Name = "toolOpen";
            this.toolOpen.Size = new System.Drawing.Size(124, 22);
            this.toolOpen.Text = "打开";
            this.toolOpen.Click += new System.EventHandler(this.toolOpen_Click);
            // 
            // toolUpdateShare
            // 
            this.toolUpdateShare.Name = "toolUpdateShare";
            this.toolUpdateShare.Size = new System.Drawing.Size(124, 22);
            this.toolUpdateShare.Text = "修改共享";
            this.toolUpdateShare.Click += new System.EventHandler(this.toolUpdateShare_Click);
            // 
            // toolOpenShare
            // 
            this.toolOpenShare.Name = "toolOpenShare";
            this.toolOpenShare.Size = new System.Drawing.Size(124, 22);
            this.toolOpenShare.Text = "打开共享";
            this.toolOpenShare.Click += new System.EventHandler(this.toolOpenShare_Click);
            // 
            // toolDeleteShare
            // 
            this.toolDeleteShare.Name = "toolDeleteShare";
            this.toolDeleteShare.Size = new System.Drawing.Size(124, 22);
            this.toolDeleteShare.Text = "删除共享";
            this.toolDeleteShare.Click += new System.EventHandler(this.toolDeleteShare_Click);
            // 
            // toolHide
            // 
            this.toolHide.Name = "toolHide";
            this.toolHide.Size = new System.Drawing.Size(124, 22);
            this.toolHide.Text = "隐藏";
            this.toolHide.Click += new System.EventHandler(this.toolHide_Click);
            // 
            // syncPopmenu
            // 
            this.syncPopmenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolOpenLocal,
            this.toolVisitWebFile,
            this.toolShareSetting,
            this.toolSyncToLocal,
            this.toolHidden,
            this.toolAkeyToSync,
            this.toolPauseSync,
            this.toolDeleteSync,
            this.toolLock,
            this.toolUpdatePwd,
            this.toolSetpwd,
            this.toolDeleteLock,
            this.toolSyncHistory,
            this.toolSeletedSync});
            this.syncPopmenu.Name = "SyncPopmenu";
            this.syncPopmenu.Size = new System.Drawing.Size(153, 334);
            // 
            // toolOpenLocal
            // 
            this.toolOpenLocal.Name = "toolOpenLocal";
            this.toolOpenLocal.Size = new System.Drawing.Size(152, 22);
            this.toolOpenLocal.Text = "打开本地目录";
            this.toolOpenLocal.Visible = false;
            this.toolOpenLocal.Click += new System.EventHandler(this.toolOpenLocal_Click);
            // 
            // toolVisitWebFile
            // 
            this.toolVisitWebFile.Name = "toolVisitWebFile";
            this.toolVisitWebFile.Size = new System.Drawing.Size(152, 22);
            this.toolVisitWebFile.Text = "访问网络文件";
            this.toolVisitWebFile.Visible = false;
            this.toolVisitWebFile.Click += new System.EventHandler(this.toolVisitWebFile_Click);
            // 
            // toolShareSetting
            // 
            this.toolShareSetting.Name = "toolShareSetting";
            this.toolShareSetting.Size = new System.Drawing.Size(152, 22);
            this.toolShareSetting.Text = "多人同步";
            this.toolShareSetting.Visible = false;
            this.toolShareSetting.Click += new System.EventHandler(this.toolShareSetting_Click);
            // 
            // toolSyncToLocal
            // 
            this.toolSyncToLocal.Name = "toolSyncToLocal";
            this.toolSyncToLocal.Size = new System.Drawing.Size(152, 22);
            this.toolSyncToLocal.Text = "同步到本地";
            this.toolSyncToLocal.Visible = false;
            this.toolSyncToLocal.Click += new System.EventHandler(this.toolSyncToLocal_Click);
            // 
            // toolHidden
            // 
            this.toolHidden.Name = "toolHidden";
            this.toolHidden.Size = new System.Drawing.Size(152, 22);
            this.toolHidden.Text = "隐藏";
            this.toolHidden.Click += new System.EventHandler(this.toolHidden_Click);
            // 
            // toolAkeyToSync
            // 
            this.toolAkeyToSync.Name = "toolAkeyToSync";
            this.toolAkeyToSync.Size = new System.Drawing.Size(152, 22);
            this.toolAkeyToSync.Text = "一键同步";
            this.toolAkeyToSync.Click += new System.EventHandler(this.toolAkeyToSync_Click);
            // 
            // toolPauseSync
            // 
            this.toolPauseSync.Name = "toolPauseSync";
            this.toolPauseSync.Size = new System.Drawing.Size(152, 22);
            this.toolPauseSync.Text = "暂停同步";
            this.toolPauseSync.Visible = false;
            this.toolPauseSync.Click += new System.EventHandler(this.toolPauseSync_Click);
            // 
            // toolDeleteSync
            // 
            this.toolDeleteSync.Name = "toolDeleteSync";
            this.toolDeleteSync.Size = new System.Drawing.Size(152, 22);
            this.toolDeleteSync.Text = "取消同步";
            this.toolDeleteSync.Visible = false;
            this.toolDeleteSync.Click += new System.EventHandler(this.toolDeleteSync_Click);
            // 
            // toolLock
            // 
            this.toolLock.Name = "toolLock";
            this.toolLock.Size = new System.Drawing.Size(152, 22);
            this.toolLock.Text = "重新锁定";
            this.toolLock.Visible = false;
            // 
            // toolUpdatePwd
            // 
            this.toolUpdatePwd.Name = "toolUpdatePwd";
            this.toolUpdatePwd.Size = new System.Drawing.Size(152, 22);
            this.toolUpdatePwd.Text = "修改访问密码";
            this.toolUpdatePwd.Visible = false;
            // 
            // toolSetpwd
            // 
            this.toolSetpwd.Name = "toolSetpwd";
            this.toolSetpwd.Size = new System.Drawing.Size(152, 22);
            this.toolSetpwd.Text = "设置访问密码";
            this.toolSetpwd.Visible = false;
            // 
            // toolDeleteLock
            // 
            this.toolDeleteLock.Name = "toolDeleteLock";
            this.toolDeleteLock.Size = new System.Drawing.Size(152, 22);
            this.toolDeleteLock.Text = "永久解锁";
            this.toolDeleteLock.Visible = false;
            // 
            // toolSyncHistory
            // 
            this.toolSyncHistory.Name = "toolSyncHistory";
            this.toolSyncHistory.Size = new System.Drawing.Size(152, 22);
            this.toolSyncHistory.Text = "同步历史";
            this.toolSyncHistory.Click += new System.EventHandler(this.toolSyncHistory_Click);
            // 
            // toolSeletedSync
            // 
            this.toolSeletedSync.Name = "toolSeletedSync";
            this.toolSeletedSync.Size = new System.Drawing.Size(152, 22);
            this.toolSeletedSync.Text = "选择性同步";
            this.toolSeletedSync.Click += new System.EventHandler(this.toolSeletedSync_Click);
            // 
            // MenuShare
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "MenuShare";
            this.Size = new System.Drawing.Size(380, 30);
            this.flowLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.newShareFold)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_updateshare)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_share_status)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_delete)).EndInit();
            this.sharePopmenu.ResumeLayout(false);
            this.syncPopmenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private ControlExs.GlassButton btn_updateshare;
        private ControlExs.GlassButton btn_share_status;
        private ControlExs.GlassButton btn_delete;
        private System.Windows.Forms.ContextMenuStrip sharePopmenu;
        private System.Windows.Forms.ToolStripMenuItem toolOpen;
        private System.Windows.Forms.ToolStripMenuItem toolUpdateShare;
        private System.Windows.Forms.ToolStripMenuItem toolOpenShare;
        private System.Windows.Forms.ToolStripMenuItem toolDeleteShare;
        private System.Windows.Forms.ToolStripMenuItem toolHide;
        private System.Windows.Forms.ContextMenuStrip syncPopmenu;
        private System.Windows.Forms.ToolStripMenuItem toolOpenLocal;
        private System.Windows.Forms.ToolStripMenuItem toolVisitWebFile;
        private System.Windows.Forms.ToolStripMenuItem toolShareSetting;
        private System.Windows.Forms.ToolStripMenuItem toolSyncToLocal;
        private System.Windows.Forms.ToolStripMenuItem toolHidden;
        private System.Windows.Forms.ToolStripMenuItem toolAkeyToSync;
        private System.Windows.Forms.ToolStripMenuItem toolPauseSync;
        private System.Windows.Forms.ToolStripMenuItem toolDeleteSync;
        private System.Windows.Forms.ToolStripMenuItem toolLock;
        private System.Windows.Forms.ToolStripMenuItem toolUpdatePwd;
        private System.Windows.Forms.ToolStripMenuItem toolSetpwd;
        private System.Windows.Forms.ToolStripMenuItem toolDeleteLock;
        private System.Windows.Forms.ToolStripMenuItem toolSyncHistory;
        private System.Windows.Forms.ToolStripMenuItem toolSeletedSync;
        private ControlExs.GlassButton newShareFold;
    }
}
