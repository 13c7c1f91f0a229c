using ControlExs;

namespace MobileCloud.CloudFile
{
    partial class CloudMenuToruc
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private CCWin.SkinControl.SkinPanel skinPanel1;
        private CCWin.SkinControl.SkinToolStrip skinToolStrip2;
        private System.Windows.Forms.ToolStripButton toolCloudFile;
        private System.Windows.Forms.ToolStripButton toolSafeFile;
        private System.Windows.Forms.ToolStripButton toolTransfer;
        private System.Windows.Forms.ToolStripButton toolFileLink;
        private System.Windows.Forms.ToolStripButton toolCooperation;
        private System.Windows.Forms.ToolStripButton toolGroupManage;
        private System.Windows.Forms.ToolStripButton toolEnterpriseFile;
        private System.Windows.Forms.ToolStripButton toolNotice;
        private System.Windows.Forms.ToolStripButton toolBackup;
        private System.Windows.Forms.ToolStripButton toolRecycle;
        private System.Windows.Forms.ToolStripButton toolStripManger;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CloudMenuToruc));
            this.skinPanel1 = new CCWin.SkinControl.SkinPanel();
            this.skinToolStrip2 = new CCWin.SkinControl.SkinToolStrip();
            this.toolCloudFile = new System.Windows.Forms.ToolStripButton();
            this.toolSafeFile = new System.Windows.Forms.ToolStripButton();
            this.toolTransfer = new System.Windows.Forms.ToolStripButton();
            this.toolFileLink = new System.Windows.Forms.ToolStripButton();
            this.toolStripManger = new System.Windows.Forms.ToolStripButton();
            this.toolCooperation = new System.Windows.Forms.ToolStripButton();
            this.toolGroupManage = new System.Windows.Forms.ToolStripButton();
            this.toolEnterpriseFile = new System.Windows.Forms.ToolStripButton();
            this.toolNotice = new System.Windows.Forms.ToolStripButton();
            this.toolBackup = new System.Windows.Forms.ToolStripButton();
            this.toolRecycle = new System.Windows.Forms.ToolStripButton();
            this.skinPanel1.SuspendLayout();
            this.skinToolStrip2.SuspendLayout();
            this.SuspendLayout();
            // 
            // skinPanel1
            // 
            this.skinPanel1.BackColor = System.Drawing.Color.Transparent;
            this.skinPanel1.Controls.Add(this.skinToolStrip2);
            this.skinPanel1.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.skinPanel1.DownBack = null;
            this.skinPanel1.Location = new System.Drawing.Point(0, 0);
            this.skinPanel1.MouseBack = null;
            this.skinPanel1.Name = "skinPanel1";
            this.skinPanel1.NormlBack = null;
            this.skinPanel1.Size = new System.Drawing.Size(54, 530);
            this.skinPanel1.TabIndex = 0;
            // 
            // skinToolStrip2
            // 
            this.skinToolStrip2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.skinToolStrip2.Arrow = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.skinToolStrip2.AutoSize = false;
            this.skinToolStrip2.Back = System.Drawing.Color.White;
            this.skinToolStrip2.BackColor = System.Drawing.Color.Transparent;
            this.skinToolStrip2.BackRadius = 4;
            this.skinToolStrip2.BackRectangle = new System.Drawing.Rectangle(4, 4, 4, 4);
            this.skinToolStrip2.Base = System.Drawing.Color.Transparent;
            this.skinToolStrip2.BaseFore = System.Drawing.Color.Black;
            this.skinToolStrip2.BaseForeAnamorphosis = true;
            this.skinToolStrip2.BaseForeAnamorphosisBorder = 4;
            this.skinToolStrip2.BaseForeAnamorphosisColor = System.Drawing.Color.White;
            this.skinToolStrip2.BaseHoverFore = System.Drawing.Color.Black;
            this.skinToolStrip2.BaseItemAnamorphosis = true;
            this.skinToolStrip2.BaseItemBorder = System.Drawing.Color.FromArgb(((int)(((byte)(123)))), ((int)(((byte)(123)))), ((int)(((byte)(123)))));
            this.skinToolStrip2.BaseItemBorderShow = true;
            this.skinToolStrip2.BaseItemDown = ((System.Drawing.Image)(resources.GetObject("skinToolStrip2.BaseItemDown")));
            this.skinToolStrip2.BaseItemHover = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.skinToolStrip2.BaseItemMouse = ((System.Drawing.Image)(resources.GetObject("skinToolStrip2.BaseItemMouse")));
            this.skinToolStrip2.BaseItemPressed = System.Drawing.Color.Transparent;
            this.skinToolStrip2.BaseItemRadius = 2;
            this.skinToolStrip2.BaseItemRadiusStyle = CCWin.SkinClass.RoundStyle.All;
            this.skinToolStrip2.BaseItemSplitter = System.Drawing.Color.Transparent;
            this.skinToolStrip2.Dock = System.Windows.Forms.DockStyle.None;
            this.skinToolStrip2.DropDownImageSeparator = System.Drawing.Color.FromArgb(((int)(((byte)(197)))), ((int)(((byte)(197)))), ((int)(((byte)(197)))));
            this.skinToolStrip2.Fore = System.Drawing.Color.Black;
            this.skinToolStrip2.GripMargin = new System.Windows.Forms.Padding(2, 2, 4, 2);
            this.skinToolStrip2.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.skinToolStrip2.HoverFore = System.Drawing.Color.White;
            this.skinToolStrip2.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.skinToolStrip2.ItemAnamorphosis = false;
            this.skinToolStrip2.ItemBorder = System.Drawing.Color.Transparent;
            this.skinToolStrip2.ItemBorderShow = false;
            this.skinToolStrip2.ItemHover = System.Drawing.Color.Transparent;
            this.skinToolStrip2.ItemPressed = System.Drawing.Color.Transparent;
            this.skinToolStrip2.ItemRadius = 3;
            this.skinToolStrip2.ItemRadiusStyle = CCWin.SkinClass.RoundStyle.None;
            this.skinToolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolCloudFile,
            this.toolSafeFile,
            this.toolTransfer,
            this.toolFileLink,
            this.toolStripManger,
            this.toolCooperation,
            this.toolGroupManage,
            this.toolEnterpriseFile,
            this.toolNotice,
            this.toolBackup,
            this.toolRecycle});
            this.skinToolStrip2.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.VerticalStackWithOverflow;
            this.skinToolStrip2.Location = new System.Drawing.Point(3, 1);
            this.skinToolStrip2.Name = "skinToolStrip2";
            this.skinToolStrip2.RadiusStyle = CCWin.SkinClass.RoundStyle.All;
            this.skinToolStrip2.Size = new System.Drawing.Size(48, 530);
            this.skinToolStrip2.TabIndex = 125;
            this.skinToolStrip2.Text = "skinToolStrip2";
            this.skinToolStrip2.TitleAnamorphosis = false;
            this.skinToolStrip2.TitleColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(228)))), ((int)(((byte)(236)))));
            this.skinToolStrip2.TitleRadius = 4;
            this.skinToolStrip2.TitleRadiusStyle = CCWin.SkinClass.RoundStyle.All;
            // 
            // toolCloudFile
            // 
            this.toolCloudFile.AutoSize = false;
            this.toolCloudFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolCloudFile.Image = ((System.Drawing.Image)(resources.GetObject("toolCloudFile.Image")));
            this.toolCloudFile.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolCloudFile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolCloudFile.Margin = new System.Windows.Forms.Padding(0, 20, 0, 2);
            this.toolCloudFile.Name = "toolCloudFile";
            this.toolCloudFile.Size = new System.Drawing.Size(30, 30);
            this.toolCloudFile.Text = "toolStripButton1";
            this.toolCloudFile.ToolTipText = "云盘存储";
            this.toolCloudFile.Click += new System.EventHandler(this.toolCloudFile_Click);
            // 
            // toolSafeFile
            // 
            this.toolSafeFile.AutoSize = false;
            this.toolSafeFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolSafeFile.Image = ((System.Drawing.Image)(resources.GetObject("toolSafeFile.Image")));
            this.toolSafeFile.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolSafeFile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolSafeFile.Margin = new System.Windows.Forms.Padding(0, 20, 0, 2);
            this.toolSafeFile.Name = "toolSafeFile";
            this.toolSafeFile.Size = new System.Drawing.Size(30, 30);
            this.toolSafeFile.Text = "toolStripButton2";
            this.toolSafeFile.ToolTipText = "安全文柜";
            this.toolSafeFile.Click += new System.EventHandler(this.toolSafeFile_Click);
            // 
            // toolTransfer
            // 
            this.toolTransfer.AutoSize = false;
            this.toolTransfer.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolTransfer.Image = global::MobileCloud.Properties.Resources.fft;
            this.toolTransfer.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolTransfer.Margin = new System.Windows.Forms.Padding(0, 20, 0, 2);
            this.toolTransfer.Name = "toolTransfer";
            this.toolTransfer.Size = new System.Drawing.Size(30, 30);
            this.toolTransfer.Text = "toolStripButton3";
            this.toolTransfer.ToolTipText = "传送管理";
            this.toolTransfer.Click += new System.EventHandler(this.toolTransfer_Click);
            // 
            // toolFileLink
            // 
            this.toolFileLink.AutoSize = false;
            this.toolFileLink.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolFileLink.Image = global::MobileCloud.Properties.Resources.filelink;
            this.toolFileLink.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolFileLink.Margin = new System.Windows.Forms.Padding(0, 20, 0, 2);
            this.toolFileLink.Name = "toolFileLink";
            this.toolFileLink.Size = new System.Drawing.Size(30, 30);
            this.toolFileLink.Text = "toolStripButton4";
            this.toolFileLink.ToolTipText = "文件链接";
            this.toolFileLink.Click += new System.EventHandler(this.toolFileLink_Click);
            // 
            // toolStripManger
            // 
            this.toolStripManger.AutoSize = false;
            this.toolStripManger.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripManger.Image = ((System.Drawing.Image)(resources.GetObject("toolStripManger.Image")));
            this.toolStripManger.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripManger.Margin = new System.Windows.Forms.Padding(0, 20, 0, 2);
            this.toolStripManger.Name = "toolStripManger";
            this.toolStripManger.Size = new System.Drawing.Size(30, 30);
            this.toolStripManger.Text = "toolStripButton9";
            this.toolStripManger.ToolTipText = "任务分配";
            this.toolStripManger.Click += new System.EventHandler(this.toolStripManger_Click);
            // 
            // toolCooperation
            // 
            this.toolCooperation.AutoSize = false;
            this.toolCooperation.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolCooperation.Image = global::MobileCloud.Properties.Resources.copp;
            this.toolCooperation.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolCooperation.Margin = new System.Windows.Forms.Padding(0, 20, 0, 2);
            this.toolCooperation.Name = "toolCooperation";
            this.toolCooperation.Size = new System.Drawing.Size(30, 30);
            this.toolCooperation.Text = "toolStripButton5";
            this.toolCooperation.ToolTipText = "协作撰文";
            this.toolCooperation.Click += new System.EventHandler(this.toolCooperation_Click);
            // 
            // toolGroupManage
            // 
            this.toolGroupManage.AutoSize = false;
            this.toolGroupManage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolGroupManage.Image = global::MobileCloud.Properties.Resources.group;
            this.toolGroupManage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolGroupManage.Margin = new System.Windows.Forms.Padding(0, 20, 0, 2);
            this.toolGroupManage.Name = "toolGroupManage";
            this.toolGroupManage.Size = new System.Drawing.Size(30, 30);
            this.toolGroupManage.Text = "toolStripButton6";
            this.toolGroupManage.ToolTipText = "群组管理";
            this.toolGroupManage.Click += new System.EventHandler(this.toolGroupManage_Click);
            // 
            // toolEnterpriseFile
            // 
            this.toolEnterpriseFile.AutoSize = false;
            this.toolEnterpriseFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolEnterpriseFile.Image = global::MobileCloud.Properties.Resources.enterprise;
            this.toolEnterpriseFile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolEnterpriseFile.Margin = new System.Windows.Forms.Padding(0, 20, 0, 2);
            this.toolEnterpriseFile.Name = "toolEnterpriseFile";
            this.toolEnterpriseFile.Size = new System.Drawing.Size(30, 30);
            this.toolEnterpriseFile.Text = "toolStripButton7";
            this.toolEnterpriseFile.ToolTipText = "电子文库";
            this.toolEnterpriseFile.Click += new System.EventHandler(this.toolEnterpriseFile_Click);
            // 
            // toolNotice
            // 
            this.toolNotice.AutoSize = false;
            this.toolNotice.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolNotice.Image = global::MobileCloud.Properties.Resources.inform;
            this.toolNotice.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolNotice.Margin = new System.Windows.Forms.Padding(0, 20, 0, 2);
            this.toolNotice.Name = "toolNotice";
            this.toolNotice.Size = new System.Drawing.Size(30, 30);
            this.toolNotice.Text = "toolStripButton8";
            this.toolNotice.ToolTipText = "通知公告";
            this.toolNotice.Click += new System.EventHandler(this.toolNotice_Click);
            // 
            // toolBackup
            // 
            this.toolBackup.AutoSize = false;
            this.toolBackup.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolBackup.Image = global::MobileCloud.Properties.Resources.bankup;
            this.toolBackup.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolBackup.Margin = new System.Windows.Forms.Padding(0, 20, 0, 2);
            this.toolBackup.Name = "toolBackup";
            this.toolBackup.Size = new System.Drawing.Size(30, 30);
            this.toolBackup.Text = "toolStripButton9";
            this.toolBackup.ToolTipText = "我的备份";
            this.toolBackup.Click += new System.EventHandler(this.toolBackup_Click);
            // 
            // toolRecycle
            // 
            this.toolRecycle.AutoSize = false;
            this.toolRecycle.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolRecycle.Image = global::MobileCloud.Properties.Resources.recycle;
            this.toolRecycle.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolRecycle.Margin = new System.Windows.Forms.Padding(0, 20, 0, 2);
            this.toolRecycle.Name = "toolRecycle";
            this.toolRecycle.Size = new System.Drawing.Size(30, 30);
            this.toolRecycle.Text = "toolStripButton10";
            this.toolRecycle.ToolTipText = "回收站";
            this.toolRecycle.Click += new System.EventHandler(this.toolRecycle_Click);
            // 
            // CloudMenuToruc
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.skinPanel1);
            this.Name = "CloudMenuToruc";
            this.Size = new System.Drawing.Size(54, 530);
            this.Load += new System.EventHandler(this.CloudMenuToruc_Load);
            this.skinPanel1.ResumeLayout(false);
            this.skinToolStrip2.ResumeLayout(false);
            this.skinToolStrip2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
