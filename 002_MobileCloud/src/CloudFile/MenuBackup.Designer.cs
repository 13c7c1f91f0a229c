namespace MobileCloud.CloudFile
{
    partial class MenuBackup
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MenuBackup));
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.btnNewBackup = new ControlExs.GlassButton();
            this.btnFileRecover = new ControlExs.GlassButton();
            this.btnDeleteBackup = new ControlExs.GlassButton();
            this.backupPopMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.openItem = new System.Windows.Forms.ToolStripMenuItem();
            this.recoverFileItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cancleAutoBackup = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteItem = new System.Windows.Forms.ToolStripMenuItem();
            this.historyVersionItem = new System.Windows.Forms.ToolStripMenuItem();
            this.backuphistory = new System.Windows.Forms.ToolStripMenuItem();
            this.createBackup = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolAutoBackup = new System.Windows.Forms.ToolStripMenuItem();
            this.toolHandBackup = new System.Windows.Forms.ToolStripMenuItem();
            this.rightPopMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolUpdate = new System.Windows.Forms.ToolStripMenuItem();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnNewBackup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnFileRecover)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnDeleteBackup)).BeginInit();
            this.backupPopMenu.SuspendLayout();
            this.createBackup.SuspendLayout();
            this.rightPopMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.btnNewBackup);
            this.flowLayoutPanel1.Controls.Add(this.btnFileRecover);
            this.flowLayoutPanel1.Controls.Add(this.btnDeleteBackup);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.flowLayoutPanel1.Size = new System.Drawing.Size(500, 30);
            this.flowLayoutPanel1.TabIndex = 2;
            // 
            // btnNewBackup
            // 
            this.btnNewBackup.BackColor = System.Drawing.Color.Transparent;
            this.btnNewBackup.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnNewBackup.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btnNewBackup.Image = ((System.Drawing.Image)(resources.GetObject("btnNewBackup.Image")));
            this.btnNewBackup.Location = new System.Drawing.Point(3, 4);
            this.btnNewBackup.Name = "btnNewBackup";
            this.btnNewBackup.Selected = false;
            this.btnNewBackup.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(222)))), ((int)(((byte)(255)))));
            this.btnNewBackup.Size = new System.Drawing.Size(90, 23);
            this.btnNewBackup.TabIndex = 37;
            this.btnNewBackup.TabStop = false;
            this.btnNewBackup.Text = "创建新备份";
            this.btnNewBackup.ToolTipText = null;
            this.btnNewBackup.Click += new System.EventHandler(this.btnNewBackup_Click);
            // 
            // btnFileRecover
            // 
            this.btnFileRecover.BackColor = System.Drawing.Color.Transparent;
            this.btnFileRecover.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnFileRecover.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btnFileRecover.Image = ((System.Drawing.Image)(resources.GetObject("btnFileRecover.Image")));
            this.btnFileRecover.Location = new System.Drawing.Point(99, 4);
            this.btnFileRecover.Name = "btnFileRecover";
            this.btnFileRecover.Selected = false;
            this.btnFileRecover.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(222)))), ((int)(((byte)(255)))));
            this.btnFileRecover.Size = new System.Drawing.Size(78, 23);
            this.btnFileRecover.TabIndex = 38;
            this.btnFileRecover.TabStop = false;
            this.btnFileRecover.Tag = "";
            this.btnFileRecover.Text = "文件恢复";
            this.btnFileRecover.ToolTipText = null;
            this.btnFileRecover.Click += new System.EventHandler(this.btnFileRecover_Click);
            // 
            // btnDeleteBackup
            // 
            this.btnDeleteBackup.BackColor = System.Drawing.Color.Transparent;
            this.btnDeleteBackup.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnDeleteBackup.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btnDeleteBackup.Image = ((System.Drawing.Image)(resources.GetObject("btnDeleteBackup.Image")));
            this.btnDeleteBackup.Location = new System.Drawing.Point(183, 4);
            this.btnDeleteBackup.Name = "btnDeleteBackup";
            this.btnDeleteBackup.Selected = false;
            this.btnDeleteBackup.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(222)))), ((int)(((byte)(255)))));
            this.btnDeleteBackup.Size = new System.Drawing.Size(55, 23);
            this.btnDeleteBackup.TabIndex = 41;
            this.btnDeleteBackup.TabStop = false;
            this.btnDeleteBackup.Text = "删除";
            this.btnDeleteBackup.ToolTipText = null;
            this.btnDeleteBackup.Click += new System.EventHandler(this.btnDeleteBackup_Click);
            // 
            // backupPopMenu
            // 
            this.backupPopMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openItem,
            this.recoverFileItem,
            this.cancleAutoBackup,
            this.deleteItem,
            this.historyVersionItem,
            this.backuphistory});
            this.backupPopMenu.Name = "backupPopMenu";
            this.backupPopMenu.Size = new System.Drawing.Size(149, 136);
            // 
            // openItem
            // 
            this.openItem.Name = "openItem";
            this.openItem.Size = new System.Drawing.Size(148, 22);
            this.openItem.Text = "打开";
            this.openItem.Click += new System.EventHandler(this.openItem_Click);
            // 
            // recoverFileItem
            // 
            this.recoverFileItem.Name = "recoverFileItem";
            this.recoverFileItem.Size = new System.Drawing.Size(148, 22);
            this.recoverFileItem.Text = "文件恢复";
            this.recoverFileItem.Click += new System.EventHandler(this.recoverFileItem_Click);
            // 
            // cancleAutoBackup
            // 
            this.cancleAutoBackup.Name = "cancleAutoBackup";
            this.cancleAutoBackup.Size = new System.Drawing.Size(148, 22);
            this.cancleAutoBackup.Text = "取消自动备份";
            this.cancleAutoBackup.Click += new System.EventHandler(this.cancleAutoBackup_Click);
            // 
            // deleteItem
            // 
            this.deleteItem.Name = "deleteItem";
            this.deleteItem.Size = new System.Drawing.Size(148, 22);
            this.deleteItem.Text = "删除";
            this.deleteItem.Click += new System.EventHandler(this.deleteItem_Click);
            // 
            // historyVersionItem
            // 
            this.historyVersionItem.Name = "historyVersionItem";
            this.historyVersionItem.Size = new System.Drawing.Size(148, 22);
            this.historyVersionItem.Text = "历史版本";
            this.historyVersionItem.Visible = false;
            this.historyVersionItem.Click += new System.EventHandler(this.historyVersionItem_Click);
            // 
            // backuphistory
            // 
            this.backuphistory.Name = "backuphistory";
            this.backuphistory.Size = new System.Drawing.Size(148, 22);
            this.backuphistory.Text = "备份历史";
            this.backuphistory.Click += new System.EventHandler(this.backuphistory_Click);
            // 
            // createBackup
            // 
            this.createBackup.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolAutoBackup,
            this.toolHandBackup});
            this.createBackup.Name = "createBackup";
            this.createBackup.Size = new System.Drawing.Size(125, 48);
            // 
            // toolAutoBackup
            // 
            this.toolAutoBackup.Name = "toolAutoBackup";
            this.toolAutoBackup.Size = new System.Drawing.Size(124, 22);
            this.toolAutoBackup.Text = "自动备份";
            this.toolAutoBackup.Click += new System.EventHandler(this.toolAutoBackup_Click);
            // 
            // toolHandBackup
            // 
            this.toolHandBackup.Name = "toolHandBackup";
            this.toolHandBackup.Size = new System.Drawing.Size(124, 22);
            this.toolHandBackup.Text = "手动备份";
            this.toolHandBackup.Click += new System.EventHandler(this.toolHandBackup_Click);
            // 
            // rightPopMenu
            // 
            this.rightPopMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolUpdate});
            this.rightPopMenu.Name = "rightPopMenu";
            this.rightPopMenu.Size = new System.Drawing.Size(153, 48);
            // 
            // toolUpdate
            // 
            this.toolUpdate.Name = "toolUpdate";
            this.toolUpdate.Size = new System.Drawing.Size(152, 22);
            this.toolUpdate.Text = "刷新";
            this.toolUpdate.Click += new System.EventHandler(this.toolUpdate_Click);
            // 
            // MenuBackup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "MenuBackup";
            this.Size = new System.Drawing.Size(500, 30);
            this.flowLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.btnNewBackup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnFileRecover)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnDeleteBackup)).EndInit();
            this.backupPopMenu.ResumeLayout(false);
            this.createBackup.ResumeLayout(false);
            this.rightPopMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private ControlExs.GlassButton btnNewBackup;
        private ControlExs.GlassButton btnFileRecover;
        private ControlExs.GlassButton btnDeleteBackup;
        private System.Windows.Forms.ContextMenuStrip backupPopMenu;
        private System.Windows.Forms.ToolStripMenuItem openItem;
        private System.Windows.Forms.ToolStripMenuItem recoverFileItem;
        private System.Windows.Forms.ToolStripMenuItem deleteItem;
        private System.Windows.Forms.ToolStripMenuItem historyVersionItem;
        private System.Windows.Forms.ContextMenuStrip createBackup;
        private System.Windows.Forms.ToolStripMenuItem toolAutoBackup;
        private System.Windows.Forms.ToolStripMenuItem toolHandBackup;
        private System.Windows.Forms.ToolStripMenuItem cancleAutoBackup;
        private System.Windows.Forms.ToolStripMenuItem backuphistory;
        private System.Windows.Forms.ContextMenuStrip rightPopMenu;
        private System.Windows.Forms.ToolStripMenuItem toolUpdate;
    }
}
