namespace MobileCloud.Com
{
    partial class ToolBoxControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ToolBoxControl));
            this.skinToolStrip = new CCWin.SkinControl.SkinToolStrip();
            this.toolStrip_safeBox = new System.Windows.Forms.ToolStripButton();
            this.toolStrip_transfer = new System.Windows.Forms.ToolStripButton();
            this.toolStrip_task = new System.Windows.Forms.ToolStripButton();
            this.toolStrip_cooperation = new System.Windows.Forms.ToolStripButton();
            this.toolStrip_backup = new System.Windows.Forms.ToolStripButton();
            this.skinToolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // skinToolStrip
            // 
            this.skinToolStrip.Arrow = System.Drawing.Color.White;
            this.skinToolStrip.AutoSize = false;
            this.skinToolStrip.Back = System.Drawing.Color.Transparent;
            this.skinToolStrip.BackColor = System.Drawing.Color.Transparent;
            this.skinToolStrip.BackRadius = 4;
            this.skinToolStrip.BackRectangle = new System.Drawing.Rectangle(5, 5, 5, 5);
            this.skinToolStrip.Base = System.Drawing.Color.Transparent;
            this.skinToolStrip.BaseFore = System.Drawing.Color.FromArgb(((int)(((byte)(124)))), ((int)(((byte)(124)))), ((int)(((byte)(124)))));
            this.skinToolStrip.BaseForeAnamorphosis = false;
            this.skinToolStrip.BaseForeAnamorphosisBorder = 4;
            this.skinToolStrip.BaseForeAnamorphosisColor = System.Drawing.Color.Black;
            this.skinToolStrip.BaseHoverFore = System.Drawing.Color.FromArgb(((int)(((byte)(124)))), ((int)(((byte)(124)))), ((int)(((byte)(124)))));
            this.skinToolStrip.BaseItemAnamorphosis = false;
            this.skinToolStrip.BaseItemBorder = System.Drawing.Color.FromArgb(((int)(((byte)(93)))), ((int)(((byte)(93)))), ((int)(((byte)(93)))));
            this.skinToolStrip.BaseItemBorderShow = false;
            this.skinToolStrip.BaseItemDown = ((System.Drawing.Image)(resources.GetObject("skinToolStrip.BaseItemDown")));
            this.skinToolStrip.BaseItemHover = System.Drawing.Color.Transparent;
            this.skinToolStrip.BaseItemMouse = ((System.Drawing.Image)(resources.GetObject("skinToolStrip.BaseItemMouse")));
            this.skinToolStrip.BaseItemPressed = System.Drawing.Color.Transparent;
            this.skinToolStrip.BaseItemRadius = 2;
            this.skinToolStrip.BaseItemRadiusStyle = CCWin.SkinClass.RoundStyle.All;
            this.skinToolStrip.BaseItemSplitter = System.Drawing.Color.Transparent;
            this.skinToolStrip.Dock = System.Windows.Forms.DockStyle.Fill;
            this.skinToolStrip.DropDownImageSeparator = System.Drawing.Color.FromArgb(((int)(((byte)(197)))), ((int)(((byte)(197)))), ((int)(((byte)(197)))));
            this.skinToolStrip.Fore = System.Drawing.Color.Black;
            this.skinToolStrip.GripMargin = new System.Windows.Forms.Padding(0);
            this.skinToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.skinToolStrip.HoverFore = System.Drawing.Color.White;
            this.skinToolStrip.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.skinToolStrip.ItemAnamorphosis = false;
            this.skinToolStrip.ItemBorder = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(148)))), ((int)(((byte)(212)))));
            this.skinToolStrip.ItemBorderShow = false;
            this.skinToolStrip.ItemHover = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(148)))), ((int)(((byte)(212)))));
            this.skinToolStrip.ItemPressed = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(148)))), ((int)(((byte)(212)))));
            this.skinToolStrip.ItemRadius = 1;
            this.skinToolStrip.ItemRadiusStyle = CCWin.SkinClass.RoundStyle.All;
            this.skinToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStrip_safeBox,
            this.toolStrip_transfer,
            this.toolStrip_task,
            this.toolStrip_cooperation,
            this.toolStrip_backup});
            this.skinToolStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.skinToolStrip.Location = new System.Drawing.Point(30, 30);
            this.skinToolStrip.Name = "skinToolStrip";
            this.skinToolStrip.Padding = new System.Windows.Forms.Padding(0);
            this.skinToolStrip.RadiusStyle = CCWin.SkinClass.RoundStyle.All;
            this.skinToolStrip.Size = new System.Drawing.Size(840, 440);
            this.skinToolStrip.TabIndex = 174;
            this.skinToolStrip.Text = "今天";
            this.skinToolStrip.TitleAnamorphosis = false;
            this.skinToolStrip.TitleColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(228)))), ((int)(((byte)(236)))));
            this.skinToolStrip.TitleRadius = 4;
            this.skinToolStrip.TitleRadiusStyle = CCWin.SkinClass.RoundStyle.All;
            // 
            // toolStrip_safeBox
            // 
            this.toolStrip_safeBox.AutoSize = false;
            this.toolStrip_safeBox.AutoToolTip = false;
            this.toolStrip_safeBox.BackColor = System.Drawing.Color.WhiteSmoke;
            this.toolStrip_safeBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.toolStrip_safeBox.ForeColor = System.Drawing.Color.White;
            this.toolStrip_safeBox.Image = ((System.Drawing.Image)(resources.GetObject("toolStrip_safeBox.Image")));
            this.toolStrip_safeBox.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.toolStrip_safeBox.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStrip_safeBox.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStrip_safeBox.Margin = new System.Windows.Forms.Padding(3);
            this.toolStrip_safeBox.MergeIndex = 0;
            this.toolStrip_safeBox.Name = "toolStrip_safeBox";
            this.toolStrip_safeBox.Size = new System.Drawing.Size(274, 130);
            this.toolStrip_safeBox.Text = "安全文柜";
            this.toolStrip_safeBox.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStrip_safeBox.Click += new System.EventHandler(this.toolStrip_safeBox_Click);
            // 
            // toolStrip_transfer
            // 
            this.toolStrip_transfer.AutoSize = false;
            this.toolStrip_transfer.AutoToolTip = false;
            this.toolStrip_transfer.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.toolStrip_transfer.ForeColor = System.Drawing.Color.White;
            this.toolStrip_transfer.Image = ((System.Drawing.Image)(resources.GetObject("toolStrip_transfer.Image")));
            this.toolStrip_transfer.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.toolStrip_transfer.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStrip_transfer.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStrip_transfer.Margin = new System.Windows.Forms.Padding(3);
            this.toolStrip_transfer.MergeIndex = 0;
            this.toolStrip_transfer.Name = "toolStrip_transfer";
            this.toolStrip_transfer.Size = new System.Drawing.Size(274, 130);
            this.toolStrip_transfer.Text = "传送管理";
            this.toolStrip_transfer.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStrip_transfer.Click += new System.EventHandler(this.toolStrip_transfer_Click);
            // 
            // toolStrip_task
            // 
            this.toolStrip_task.AutoSize = false;
            this.toolStrip_task.AutoToolTip = false;
            this.toolStrip_task.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.toolStrip_task.ForeColor = System.Drawing.Color.White;
            this.toolStrip_task.Image = ((System.Drawing.Image)(resources.GetObject("toolStrip_task.Image")));
            this.toolStrip_task.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.toolStrip_task.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStrip_task.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStrip_task.Margin = new System.Windows.Forms.Padding(3);
            this.toolStrip_task.MergeIndex = 0;
            this.toolStrip_task.Name = "toolStrip_task";
            this.toolStrip_task.Size = new System.Drawing.Size(274, 130);
            this.toolStrip_task.Text = "项目任务";
            this.toolStrip_task.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStrip_task.Click += new System.EventHandler(this.toolStrip_task_Click);
            // 
            // toolStrip_cooperation
            // 
            this.toolStrip_cooperation.AutoSize = false;
            this.toolStrip_cooperation.AutoToolTip = false;
            this.toolStrip_cooperation.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.toolStrip_cooperation.ForeColor = System.Drawing.Color.White;
            this.toolStrip_cooperation.Image = ((System.Drawing.Image)(resources.GetObject("toolStrip_cooperation.Image")));
            this.toolStrip_cooperation.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.toolStrip_cooperation.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStrip_cooperation.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStrip_cooperation.Margin = new System.Windows.Forms.Padding(3);
            this.toolStrip_cooperation.MergeIndex = 0;
            this.toolStrip_cooperation.Name = "toolStrip_cooperation";
            this.toolStrip_cooperation.Size = new System.Drawing.Size(274, 130);
            this.toolStrip_cooperation.Text = "协作撰文";
            this.toolStrip_cooperation.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStrip_cooperation.Click += new System.EventHandler(this.toolStrip_cooperation_Click);
            // 
            // toolStrip_backup
            // 
            this.toolStrip_backup.AutoSize = false;
            this.toolStrip_backup.AutoToolTip = false;
            this.toolStrip_backup.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.toolStrip_backup.ForeColor = System.Drawing.Color.White;
            this.toolStrip_backup.Image = ((System.Drawing.Image)(resources.GetObject("toolStrip_backup.Image")));
            this.toolStrip_backup.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.toolStrip_backup.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStrip_backup.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStrip_backup.Margin = new System.Windows.Forms.Padding(3);
            this.toolStrip_backup.MergeIndex = 0;
            this.toolStrip_backup.Name = "toolStrip_backup";
            this.toolStrip_backup.Size = new System.Drawing.Size(274, 130);
            this.toolStrip_backup.Text = "我的备份";
            this.toolStrip_backup.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStrip_backup.Click += new System.EventHandler(this.toolStrip_backup_Click);
            // 
            // ToolBoxControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.skinToolStrip);
            this.Name = "ToolBoxControl";
            this.Padding = new System.Windows.Forms.Padding(30);
            this.Size = new System.Drawing.Size(900, 500);
            this.Resize += new System.EventHandler(this.ToolBoxControl_Resize);
            this.skinToolStrip.ResumeLayout(false);
            this.skinToolStrip.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private CCWin.SkinControl.SkinToolStrip skinToolStrip;
        private System.Windows.Forms.ToolStripButton toolStrip_safeBox;
        private System.Windows.Forms.ToolStripButton toolStrip_transfer;
        private System.Windows.Forms.ToolStripButton toolStrip_task;
        private System.Windows.Forms.ToolStripButton toolStrip_cooperation;
        private System.Windows.Forms.ToolStripButton toolStrip_backup;
    }
}
