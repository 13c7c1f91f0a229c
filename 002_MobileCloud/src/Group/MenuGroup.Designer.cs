namespace MobileCloud.Group
{
    partial class MenuGroup
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MenuGroup));
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.btn_createNew = new ControlExs.GlassButton();
            this.btn_memberManage = new ControlExs.GlassButton();
            this.btn_rename = new ControlExs.GlassButton();
            this.btn_delete = new ControlExs.GlassButton();
            this.btn_removeMember = new ControlExs.GlassButton();
            this.groupPopmenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.toolMenberManage = new System.Windows.Forms.ToolStripMenuItem();
            this.toolRename = new System.Windows.Forms.ToolStripMenuItem();
            this.toolDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.memberPopmenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolMove = new System.Windows.Forms.ToolStripMenuItem();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btn_createNew)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_memberManage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_rename)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_delete)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_removeMember)).BeginInit();
            this.groupPopmenu.SuspendLayout();
            this.memberPopmenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.btn_createNew);
            this.flowLayoutPanel1.Controls.Add(this.btn_memberManage);
            this.flowLayoutPanel1.Controls.Add(this.btn_rename);
            this.flowLayoutPanel1.Controls.Add(this.btn_delete);
            this.flowLayoutPanel1.Controls.Add(this.btn_removeMember);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.flowLayoutPanel1.Size = new System.Drawing.Size(523, 30);
            this.flowLayoutPanel1.TabIndex = 0;
            // 
            // btn_createNew
            // 
            this.btn_createNew.BackColor = System.Drawing.Color.Transparent;
            this.btn_createNew.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn_createNew.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btn_createNew.Image = ((System.Drawing.Image)(resources.GetObject("btn_createNew.Image")));
            this.btn_createNew.Location = new System.Drawing.Point(3, 4);
            this.btn_createNew.Name = "btn_createNew";
            this.btn_createNew.Selected = false;
            this.btn_createNew.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(222)))), ((int)(((byte)(255)))));
            this.btn_createNew.Size = new System.Drawing.Size(93, 23);
            this.btn_createNew.TabIndex = 35;
            this.btn_createNew.TabStop = false;
            this.btn_createNew.Text = "创建新群组";
            this.btn_createNew.ToolTipText = null;
            this.btn_createNew.Click += new System.EventHandler(this.btn_createNew_Click);
            // 
            // btn_memberManage
            // 
            this.btn_memberManage.BackColor = System.Drawing.Color.Transparent;
            this.btn_memberManage.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn_memberManage.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btn_memberManage.Image = ((System.Drawing.Image)(resources.GetObject("btn_memberManage.Image")));
            this.btn_memberManage.Location = new System.Drawing.Point(102, 4);
            this.btn_memberManage.Name = "btn_memberManage";
            this.btn_memberManage.Selected = false;
            this.btn_memberManage.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(222)))), ((int)(((byte)(255)))));
            this.btn_memberManage.Size = new System.Drawing.Size(88, 23);
            this.btn_memberManage.TabIndex = 37;
            this.btn_memberManage.TabStop = false;
            this.btn_memberManage.Text = "成员管理";
            this.btn_memberManage.ToolTipText = null;
            this.btn_memberManage.Click += new System.EventHandler(this.btn_memberManage_Click);
            // 
            // btn_rename
            // 
            this.btn_rename.BackColor = System.Drawing.Color.Transparent;
            this.btn_rename.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn_rename.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btn_rename.Image = ((System.Drawing.Image)(resources.GetObject("btn_rename.Image")));
            this.btn_rename.Location = new System.Drawing.Point(196, 4);
            this.btn_rename.Name = "btn_rename";
            this.btn_rename.Selected = false;
            this.btn_rename.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(222)))), ((int)(((byte)(255)))));
            this.btn_rename.Size = new System.Drawing.Size(92, 23);
            this.btn_rename.TabIndex = 36;
            this.btn_rename.TabStop = false;
            this.btn_rename.Text = "群组重命名";
            this.btn_rename.ToolTipText = null;
            this.btn_rename.Click += new System.EventHandler(this.btn_rename_Click);
            // 
            // btn_delete
            // 
            this.btn_delete.BackColor = System.Drawing.Color.Transparent;
            this.btn_delete.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn_delete.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btn_delete.Image = ((System.Drawing.Image)(resources.GetObject("btn_delete.Image")));
            this.btn_delete.Location = new System.Drawing.Point(294, 4);
            this.btn_delete.Name = "btn_delete";
            this.btn_delete.Selected = false;
            this.btn_delete.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(222)))), ((int)(((byte)(255)))));
            this.btn_delete.Size = new System.Drawing.Size(83, 23);
            this.btn_delete.TabIndex = 41;
            this.btn_delete.TabStop = false;
            this.btn_delete.Text = "删除群组";
            this.btn_delete.ToolTipText = "";
            this.btn_delete.Click += new System.EventHandler(this.btn_delete_Click);
            // 
            // btn_removeMember
            // 
            this.btn_removeMember.BackColor = System.Drawing.Color.Transparent;
            this.btn_removeMember.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn_removeMember.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btn_removeMember.Image = ((System.Drawing.Image)(resources.GetObject("btn_removeMember.Image")));
            this.btn_removeMember.Location = new System.Drawing.Point(383, 4);
            this.btn_removeMember.Name = "btn_removeMember";
            this.btn_removeMember.Selected = false;
            this.btn_removeMember.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(222)))), ((int)(((byte)(255)))));
            this.btn_removeMember.Size = new System.Drawing.Size(83, 23);
            this.btn_removeMember.TabIndex = 41;
            this.btn_removeMember.TabStop = false;
            this.btn_removeMember.Text = "移除成员";
            this.btn_removeMember.ToolTipText = "";
            this.btn_removeMember.Click += new System.EventHandler(this.btn_removeMember_Click);
            // 
            // groupPopmenu
            // 
            this.groupPopmenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolOpen,
            this.toolMenberManage,
            this.toolRename,
            this.toolDelete});
            this.groupPopmenu.Name = "groupPopmenu";
            this.groupPopmenu.Size = new System.Drawing.Size(125, 92);
            // 
            // toolOpen
            // 
            this.toolOpen.Name = "toolOpen";
            this.toolOpen.Size = new System.Drawing.Size(124, 22);
            this.toolOpen.Text = "打开";
            this.toolOpen.Click += new System.EventHandler(this.toolOpen_Click);
            // 
            // toolMenberManage
            // 
            this.toolMenberManage.Name = "toolMenberManage";
            this.toolMenberManage.Size = new System.Drawing.Size(124, 22);
            this.toolMenberManage.Text = "成员管理";
            this.toolMenberManage.Click += new System.EventHandler(this.toolMenberManage_Click);
            // 
            // toolRename
            // 
            this.toolRename.Name = "toolRename";
            this.toolRename.Size = new System.Drawing.Size(124, 22);
            this.toolRename.Text = "重命名";
            this.toolRename.Click += new System.EventHandler(this.toolRename_Click);
            // 
            // toolDelete
            // 
            this.toolDelete.Name = "toolDelete";
            this.toolDelete.Size = new System.Drawing.Size(124, 22);
            this.toolDelete.Text = "删除群组";
            this.toolDelete.Click += new System.EventHandler(this.toolDelete_Click);
            // 
            // memberPopmenu
            // 
            this.memberPopmenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolMove});
            this.memberPopmenu.Name = "memberPopmenu";
            this.memberPopmenu.Size = new System.Drawing.Size(101, 26);
            // 
            // toolMove
            // 
            this.toolMove.Name = "toolMove";
            this.toolMove.Size = new System.Drawing.Size(100, 22);
            this.toolMove.Text = "移除";
            this.toolMove.Click += new System.EventHandler(this.toolMove_Click);
            // 
            // MenuGroup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "MenuGroup";
            this.Size = new System.Drawing.Size(523, 30);
            this.flowLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.btn_createNew)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_memberManage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_rename)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_delete)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_removeMember)).EndInit();
            this.groupPopmenu.ResumeLayout(false);
            this.memberPopmenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        public ControlExs.GlassButton btn_createNew;
        public ControlExs.GlassButton btn_memberManage;
        public ControlExs.GlassButton btn_rename;
        public ControlExs.GlassButton btn_delete;
        public ControlExs.GlassButton btn_removeMember;
        private System.Windows.Forms.ContextMenuStrip groupPopmenu;
        private System.Windows.Forms.ToolStripMenuItem toolOpen;
        private System.Windows.Forms.ToolStripMenuItem toolMenberManage;
        private System.Windows.Forms.ToolStripMenuItem toolRename;
        private System.Windows.Forms.ToolStripMenuItem toolDelete;
        private System.Windows.Forms.ContextMenuStrip memberPopmenu;
        private System.Windows.Forms.ToolStripMenuItem toolMove;
    }
}
