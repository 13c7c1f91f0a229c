namespace MobileCloud.Recycle
{
    partial class MenuRecycle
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MenuRecycle));
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.btn_recovery = new ControlExs.GlassButton();
            this.btn_shiftDelete = new ControlExs.GlassButton();
            this.btn_clear = new ControlExs.GlassButton();
            this.btn_Select = new ControlExs.GlassButton();
            this.resyclePopmenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolRecovery = new System.Windows.Forms.ToolStripMenuItem();
            this.toolShiftDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.selectMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolSelect = new System.Windows.Forms.ToolStripMenuItem();
            this.toolRest = new System.Windows.Forms.ToolStripMenuItem();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btn_recovery)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_shiftDelete)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_clear)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_Select)).BeginInit();
            this.resyclePopmenu.SuspendLayout();
            this.selectMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.btn_recovery);
            this.flowLayoutPanel1.Controls.Add(this.btn_shiftDelete);
            this.flowLayoutPanel1.Controls.Add(this.btn_clear);
            this.flowLayoutPanel1.Controls.Add(this.btn_Select);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.flowLayoutPanel1.Size = new System.Drawing.Size(380, 30);
            this.flowLayoutPanel1.TabIndex = 0;
            // 
            // btn_recovery
            // 
            this.btn_recovery.BackColor = System.Drawing.Color.Transparent;
            this.btn_recovery.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn_recovery.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btn_recovery.Image = ((System.Drawing.Image)(resources.GetObject("btn_recovery.Image")));
            this.btn_recovery.Location = new System.Drawing.Point(3, 4);
            this.btn_recovery.Name = "btn_recovery";
            this.btn_recovery.Selected = false;
            this.btn_recovery.SelectedBackColor = System.Drawing.Color.FromArgb(164, 222, 255);
            this.btn_recovery.Size = new System.Drawing.Size(63, 23);
            this.btn_recovery.TabIndex = 37;
            this.btn_recovery.TabStop = false;
            this.btn_recovery.Text = "恢复";
            this.btn_recovery.ToolTipText = null;
            this.btn_recovery.Click += new System.EventHandler(this.btn_recovery_Click);
            // 
            // btn_shiftDelete
            // 
            this.btn_shiftDelete.BackColor = System.Drawing.Color.Transparent;
            this.btn_shiftDelete.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn_shiftDelete.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btn_shiftDelete.Image = ((System.Drawing.Image)(resources.GetObject("btn_shiftDelete.Image")));
            this.btn_shiftDelete.Location = new System.Drawing.Point(72, 4);
            this.btn_shiftDelete.Name = "btn_shiftDelete";
            this.btn_shiftDelete.Selected = false;
            this.btn_shiftDelete.SelectedBackColor = System.Drawing.Color.FromArgb(164, 222, 255);
            this.btn_shiftDelete.Size = new System.Drawing.Size(80, 23);
            this.btn_shiftDelete.TabIndex = 38;
            this.btn_shiftDelete.TabStop = false;
            this.btn_shiftDelete.Tag = "";
            this.btn_shiftDelete.Text = "彻底删除";
            this.btn_shiftDelete.ToolTipText = null;
            this.btn_shiftDelete.Click += new System.EventHandler(this.btn_shift_delete_Click);
            // 
            // btn_clear
            // 
            this.btn_clear.BackColor = System.Drawing.Color.Transparent;
            this.btn_clear.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn_clear.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btn_clear.Image = ((System.Drawing.Image)(resources.GetObject("btn_clear.Image")));
            this.btn_clear.Location = new System.Drawing.Point(158, 4);
            this.btn_clear.Name = "btn_clear";
            this.btn_clear.Selected = false;
            this.btn_clear.SelectedBackColor = System.Drawing.Color.FromArgb(164, 222, 255);
            this.btn_clear.Size = new System.Drawing.Size(90, 23);
            this.btn_clear.TabIndex = 39;
            this.btn_clear.TabStop = false;
            this.btn_clear.Text = "清空回收站";
            this.btn_clear.ToolTipText = null;
            this.btn_clear.Click += new System.EventHandler(this.btn_clear_Click);
            // 
            // btn_Select
            // 
            this.btn_Select.BackColor = System.Drawing.Color.Transparent;
            this.btn_Select.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn_Select.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btn_Select.Image = ((System.Drawing.Image)(resources.GetObject("btn_Select.Image")));
            this.btn_Select.Location = new System.Drawing.Point(254, 4);
            this.btn_Select.Name = "btn_Select";
            this.btn_Select.Selected = false;
            this.btn_Select.SelectedBackColor = System.Drawing.Color.FromArgb(164, 222, 255);
            this.btn_Select.Size = new System.Drawing.Size(63, 23);
            this.btn_Select.TabIndex = 40;
            this.btn_Select.TabStop = false;
            this.btn_Select.Text = "筛选";
            this.btn_Select.ToolTipText = null;
            this.btn_Select.Click += new System.EventHandler(this.btn_Select_Click);
            // 
            // resyclePopmenu
            // 
            this.resyclePopmenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolRecovery,
            this.toolShiftDelete});
            this.resyclePopmenu.Name = "resyclePopmenu";
            this.resyclePopmenu.Size = new System.Drawing.Size(125, 48);
            // 
            // toolRecovery
            // 
            this.toolRecovery.Name = "toolRecovery";
            this.toolRecovery.Size = new System.Drawing.Size(124, 22);
            this.toolRecovery.Text = "恢复";
            this.toolRecovery.Click += new System.EventHandler(this.toolRecovery_Click);
            // 
            // toolShiftDelete
            // 
            this.toolShiftDelete.Name = "toolShiftDelete";
            this.toolShiftDelete.Size = new System.Drawing.Size(124, 22);
            this.toolShiftDelete.Text = "彻底删除";
            this.toolShiftDelete.Click += new System.EventHandler(this.toolShiftDelete_Click);
            // 
            // selectMenuStrip
            // 
            this.selectMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolSelect,
            this.toolRest});
            this.selectMenuStrip.Name = "selectMenuStrip";
            this.selectMenuStrip.Size = new System.Drawing.Size(101, 48);
            // 
            // toolSelect
            // 
            this.toolSelect.Name = "toolSelect";
            this.toolSelect.Size = new System.Drawing.Size(100, 22);
            this.toolSelect.Text = "筛选";
            this.toolSelect.Click += new System.EventHandler(this.toolSelect_Click);
            // 
            // toolRest
            // 
            this.toolRest.Name = "toolRest";
            this.toolRest.Size = new System.Drawing.Size(100, 22);
            this.toolRest.Text = "重置";
            this.toolRest.Click += new System.EventHandler(this.toolRest_Click);
            // 
            // MenuRecycle
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "MenuRecycle";
            this.Size = new System.Drawing.Size(380, 30);
            this.flowLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.btn_recovery)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_shiftDelete)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_clear)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_Select)).EndInit();
            this.resyclePopmenu.ResumeLayout(false);
            this.selectMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private ControlExs.GlassButton btn_recovery;
        private ControlExs.GlassButton btn_shiftDelete;
        private ControlExs.GlassButton btn_clear;
        private System.Windows.Forms.ContextMenuStrip resyclePopmenu;
        private System.Windows.Forms.ToolStripMenuItem toolRecovery;
        private System.Windows.Forms.ToolStripMenuItem toolShiftDelete;
        private ControlExs.GlassButton btn_Select;
        private System.Windows.Forms.ContextMenuStrip selectMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem toolSelect;
        private System.Windows.Forms.ToolStripMenuItem toolRest;
    }
}
