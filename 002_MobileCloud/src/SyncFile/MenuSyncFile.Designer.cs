namespace MobileCloud.SyncFile
{
    partial class MenuSyncFile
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MenuSyncFile));
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.btnCreateSync = new ControlExs.GlassButton();
            this.btnOpenLocal = new ControlExs.GlassButton();
            this.btnPauseSync = new ControlExs.GlassButton();
            this.btnDeleteSync = new ControlExs.GlassButton();
            this.btn_backup_recovery = new ControlExs.GlassButton();
            this.syncPopmenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolOpenLocal = new System.Windows.Forms.ToolStripMenuItem();
            this.toolBackupRecovery = new System.Windows.Forms.ToolStripMenuItem();
            this.toolPauseSync = new System.Windows.Forms.ToolStripMenuItem();
            this.toolDeleteSync = new System.Windows.Forms.ToolStripMenuItem();
            this.toolLock = new System.Windows.Forms.ToolStripMenuItem();
            this.toolUpdatePwd = new System.Windows.Forms.ToolStripMenuItem();
            this.toolSetpwd = new System.Windows.Forms.ToolStripMenuItem();
            this.toolDeleteLock = new System.Windows.Forms.ToolStripMenuItem();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnCreateSync)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnOpenLocal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnPauseSync)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnDeleteSync)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_backup_recovery)).BeginInit();
            this.syncPopmenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.btnCreateSync);
            this.flowLayoutPanel1.Controls.Add(this.btnOpenLocal);
            this.flowLayoutPanel1.Controls.Add(this.btnPauseSync);
            this.flowLayoutPanel1.Controls.Add(this.btnDeleteSync);
            this.flowLayoutPanel1.Controls.Add(this.btn_backup_recovery);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.flowLayoutPanel1.Size = new System.Drawing.Size(529, 30);
            this.flowLayoutPanel1.TabIndex = 0;
            // 
            // btnCreateSync
            // 
            this.btnCreateSync.BackColor = System.Drawing.Color.Transparent;
            this.btnCreateSync.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnCreateSync.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btnCreateSync.Image = ((System.Drawing.Image)(resources.GetObject("btnCreateSync.Image")));
            this.btnCreateSync.Location = new System.Drawing.Point(3, 4);
            this.btnCreateSync.Name = "btnCreateSync";
            this.btnCreateSync.Selected = false;
            this.btnCreateSync.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(222)))), ((int)(((byte)(255)))));
            this.btnCreateSync.Size = new System.Drawing.Size(89, 23);
            this.btnCreateSync.TabIndex = 43;
            this.btnCreateSync.TabStop = false;
            this.btnCreateSync.Text = "创建新同步";
            this.btnCreateSync.ToolTipText = null;
            this.btnCreateSync.Click += new System.EventHandler(this.btnCreateSync_Click);
            // 
            // btnOpenLocal
            // 
            this.btnOpenLocal.BackColor = System.Drawing.Color.Transparent;
            this.btnOpenLocal.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnOpenLocal.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btnOpenLocal.Image = ((System.Drawing.Image)(resources.GetObject("btnOpenLocal.Image")));
            this.btnOpenLocal.Location = new System.Drawing.Point(98, 4);
            this.btnOpenLocal.Name = "btnOpenLocal";
            this.btnOpenLocal.Selected = false;
            this.btnOpenLocal.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(222)))), ((int)(((byte)(255)))));
            this.btnOpenLocal.Size = new System.Drawing.Size(104, 23);
            this.btnOpenLocal.TabIndex = 47;
            this.btnOpenLocal.TabStop = false;
            this.btnOpenLocal.Text = "打开本地目录";
            this.btnOpenLocal.ToolTipText = "";
            this.btnOpenLocal.Click += new System.EventHandler(this.btnOpenLocal_Click);
            // 
            // btnPauseSync
            // 
            this.btnPauseSync.BackColor = System.Drawing.Color.Transparent;
            this.btnPauseSync.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnPauseSync.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btnPauseSync.Image = global::MobileCloud.Properties.Resources.share2;
            this.btnPauseSync.Location = new System.Drawing.Point(208, 4);
            this.btnPauseSync.Name = "btnPauseSync";
            this.btnPauseSync.Selected = false;
            this.btnPauseSync.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(222)))), ((int)(((byte)(255)))));
            this.btnPauseSync.Size = new System.Drawing.Size(76, 23);
            this.btnPauseSync.TabIndex = 44;
            this.btnPauseSync.TabStop = false;
            this.btnPauseSync.Text = "暂停同步";
            this.btnPauseSync.ToolTipText = null;
            this.btnPauseSync.Click += new System.EventHandler(this.btnPauseSync_Click);
            // 
            // btnDeleteSync
            // 
            this.btnDeleteSync.BackColor = System.Drawing.Color.Transparent;
            this.btnDeleteSync.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnDeleteSync.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btnDeleteSync.Image = ((System.Drawing.Image)(resources.GetObject("btnDeleteSync.Image")));
            this.btnDeleteSync.Location = new System.Drawing.Point(290, 4);
            this.btnDeleteSync.Name = "btnDeleteSync";
            this.btnDeleteSync.Selected = false;
            this.btnDeleteSync.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(222)))), ((int)(((byte)(255)))));
            this.btnDeleteSync.Size = new System.Drawing.Size(79, 23);
            this.btnDeleteSync.TabIndex = 46;
            this.btnDeleteSync.TabStop = false;
            this.btnDeleteSync.Text = "取消同步";
            this.btnDeleteSync.ToolTipText = "";
            this.btnDeleteSync.Click += new System.EventHandler(this.btnDeleteSync_Click);
            // 
            // btn_backup_recovery
            // 
            this.btn_backup_recovery.BackColor = System.Drawing.Color.Transparent;
            this.btn_backup_recovery.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn_backup_recovery.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btn_backup_recovery.Image = ((System.Drawing.Image)(resources.GetObject("btn_backup_recovery.Image")));
            this.btn_backup_recovery.Location = new System.Drawing.Point(375, 4);
            this.btn_backup_recovery.Name = "btn_backup_recovery";
            this.btn_backup_recovery.Selected = false;
            this.btn_backup_recovery.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(222)))), ((int)(((byte)(255)))));
            this.btn_backup_recovery.Size = new System.Drawing.Size(101, 23);
            this.btn_backup_recovery.TabIndex = 48;
            this.btn_backup_recovery.TabStop = false;
            this.btn_backup_recovery.Text = "恢复备份数据";
            this.btn_backup_recovery.ToolTipText = "";
            this.btn_backup_recovery.Click += new System.EventHandler(this.btn_backup_recovery_Click);
            // 
            // syncPopmenu
            // 
            this.syncPopmenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolOpenLocal,
            this.toolBackupRecovery,
            this.toolPauseSync,
            this.toolDeleteSync,
            this.toolLock,
            this.toolUpdatePwd,
            this.toolSetpwd,
            this.toolDeleteLock});
            this.syncPopmenu.Name = "SyncPopmenu";
            this.syncPopmenu.Size = new System.Drawing.Size(153, 202);
            // 
            // toolOpenLocal
            // 
            this.toolOpenLocal.Name = "toolOpenLocal";
            this.toolOpenLocal.Size = new System.Drawing.Size(152, 22);
            this.toolOpenLocal.Text = "打开本地目录";
            this.toolOpenLocal.Click += new System.EventHandler(this.toolOpenLocal_Click);
            // 
            // toolBackupRecovery
            // 
            this.toolBackupRecovery.Name = "toolBackupRecovery";
            this.toolBackupRecovery.Size = new System.Drawing.Size(152, 22);
            this.toolBackupRecovery.Text = "文件恢复";
            this.toolBackupRecovery.Click += new System.EventHandler(this.toolBackupRecovery_Click);
            // 
            // toolPauseSync
            // 
            this.toolPauseSync.Name = "toolPauseSync";
            this.toolPauseSync.Size = new System.Drawing.Size(152, 22);
            this.toolPauseSync.Text = "暂停同步";
            this.toolPauseSync.Click += new System.EventHandler(this.toolPauseSync_Click);
            // 
            // toolDeleteSync
            // 
            this.toolDeleteSync.Name = "toolDeleteSync";
            this.toolDeleteSync.Size = new System.Drawing.Size(152, 22);
            this.toolDeleteSync.Text = "取消同步";
            this.toolDeleteSync.Click += new System.EventHandler(this.toolDeleteSync_Click);
            // 
            // toolLock
            // 
            this.toolLock.Name = "toolLock";
            this.toolLock.Size = new System.Drawing.Size(152, 22);
            this.toolLock.Text = "重新锁定";
            this.toolLock.Click += new System.EventHandler(this.toolLock_Click);
            // 
            // toolUpdatePwd
            // 
            this.toolUpdatePwd.Name = "toolUpdatePwd";
            this.toolUpdatePwd.Size = new System.Drawing.Size(152, 22);
            this.toolUpdatePwd.Text = "修改访问密码";
            this.toolUpdatePwd.Click += new System.EventHandler(this.toolUpdatePwd_Click);
            // 
            // toolSetpwd
            // 
            this.toolSetpwd.Name = "toolSetpwd";
            this.toolSetpwd.Size = new System.Drawing.Size(152, 22);
            this.toolSetpwd.Text = "设置访问密码";
            this.toolSetpwd.Click += new System.EventHandler(this.toolSetpwd_Click);
            // 
            // toolDeleteLock
            // 
            this.toolDeleteLock.Name = "toolDeleteLock";
            this.toolDeleteLock.Size = new System.Drawing.Size(152, 22);
            this.toolDeleteLock.Text = "永久解锁";
            this.toolDeleteLock.Click += new System.EventHandler(this.toolDeleteLock_Click);
            // 
            // MenuSyncFile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "MenuSyncFile";
            this.Size = new System.Drawing.Size(529, 30);
            this.flowLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.btnCreateSync)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnOpenLocal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnPauseSync)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnDeleteSync)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_backup_recovery)).EndInit();
            this.syncPopmenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private ControlExs.GlassButton btnCreateSync;
        private ControlExs.GlassButton btnDeleteSync;
        private ControlExs.GlassButton btnOpenLocal;
        private ControlExs.GlassButton btnPauseSync;
        private ControlExs.GlassButton btn_backup_recovery;
        private System.Windows.Forms.ContextMenuStrip syncPopmenu;
        private System.Windows.Forms.ToolStripMenuItem toolOpenLocal;
        private System.Windows.Forms.ToolStripMenuItem toolPauseSync;
        private System.Windows.Forms.ToolStripMenuItem toolDeleteSync;
        private System.Windows.Forms.ToolStripMenuItem toolLock;
        private System.Windows.Forms.ToolStripMenuItem toolUpdatePwd;
        private System.Windows.Forms.ToolStripMenuItem toolSetpwd;
        private System.Windows.Forms.ToolStripMenuItem toolDeleteLock;
        private System.Windows.Forms.ToolStripMenuItem toolBackupRecovery;
    }
}
