using System.ComponentModel;
using System.Windows.Forms;
using ControlExs;
namespace MobileCloud.CloudFile
{
    public partial class MenuFileLink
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

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MobileCloud.CloudFile.MenuFileLink));
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.btnCreate = new ControlExs.GlassButton();
            this.btnLinkSet = new ControlExs.GlassButton();
            this.btnCopyLink = new ControlExs.GlassButton();
            this.btnCloseLink = new ControlExs.GlassButton();
            this.btnToSrc = new ControlExs.GlassButton();
            this.fileLinkPopmenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolOpenLink = new System.Windows.Forms.ToolStripMenuItem();
            this.toolSetting = new System.Windows.Forms.ToolStripMenuItem();
            this.toolCloseLink = new System.Windows.Forms.ToolStripMenuItem();
            this.toolCopyAddress = new System.Windows.Forms.ToolStripMenuItem();
            this.toolToSrc = new System.Windows.Forms.ToolStripMenuItem();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnCreate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnLinkSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCopyLink)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCloseLink)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnToSrc)).BeginInit();
            this.fileLinkPopmenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.btnCreate);
            this.flowLayoutPanel1.Controls.Add(this.btnLinkSet);
            this.flowLayoutPanel1.Controls.Add(this.btnCopyLink);
            this.flowLayoutPanel1.Controls.Add(this.btnCloseLink);
            this.flowLayoutPanel1.Controls.Add(this.btnToSrc);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.flowLayoutPanel1.Size = new System.Drawing.Size(452, 30);
            this.flowLayoutPanel1.TabIndex = 1;
            // 
            // btnCreate
            // 
            this.btnCreate.BackColor = System.Drawing.Color.Transparent;
            this.btnCreate.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnCreate.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btnCreate.Image = ((System.Drawing.Image)(resources.GetObject("btnCreate.Image")));
            this.btnCreate.Location = new System.Drawing.Point(3, 4);
            this.btnCreate.Name = "btnCreate";
            this.btnCreate.Selected = false;
            this.btnCreate.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(222)))), ((int)(((byte)(255)))));
            this.btnCreate.Size = new System.Drawing.Size(103, 23);
            this.btnCreate.TabIndex = 41;
            this.btnCreate.TabStop = false;
            this.btnCreate.Text = "创建快速分享";
            this.btnCreate.ToolTipText = null;
            this.btnCreate.Click += new System.EventHandler(this.btnCreate_Click);
            // 
            // btnLinkSet
            // 
            this.btnLinkSet.BackColor = System.Drawing.Color.Transparent;
            this.btnLinkSet.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnLinkSet.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btnLinkSet.Image = ((System.Drawing.Image)(resources.GetObject("btnLinkSet.Image")));
            this.btnLinkSet.Location = new System.Drawing.Point(112, 4);
            this.btnLinkSet.Name = "btnLinkSet";
            this.btnLinkSet.Selected = false;
            this.btnLinkSet.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(222)))), ((int)(((byte)(255)))));
            this.btnLinkSet.Size = new System.Drawing.Size(79, 23);
            this.btnLinkSet.TabIndex = 37;
            this.btnLinkSet.TabStop = false;
            this.btnLinkSet.Text = "配置链接";
            this.btnLinkSet.ToolTipText = null;
            this.btnLinkSet.Click += new System.EventHandler(this.btnLinkSet_Click);
            // 
            // btnCopyLink
            // 
            this.btnCopyLink.BackColor = System.Drawing.Color.Transparent;
            this.btnCopyLink.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnCopyLink.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btnCopyLink.Image = ((System.Drawing.Image)(resources.GetObject("btnCopyLink.Image")));
            this.btnCopyLink.Location = new System.Drawing.Point(197, 4);
            this.btnCopyLink.Name = "btnCopyLink";
            this.btnCopyLink.Selected = false;
            this.btnCopyLink.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(222)))), ((int)(((byte)(255)))));
            this.btnCopyLink.Size = new System.Drawing.Size(78, 23);
            this.btnCopyLink.TabIndex = 40;
            this.btnCopyLink.TabStop = false;
            this.btnCopyLink.Tag = "";
            this.btnCopyLink.Text = "复制链接";
            this.btnCopyLink.ToolTipText = null;
            this.btnCopyLink.Click += new System.EventHandler(this.btnCopyLink_Click);
            // 
            // btnCloseLink
            // 
            this.btnCloseLink.BackColor = System.Drawing.Color.Transparent;
            this.btnCloseLink.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnCloseLink.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btnCloseLink.Image = ((System.Drawing.Image)(resources.GetObject("btnCloseLink.Image")));
            this.btnCloseLink.Location = new System.Drawing.Point(281, 4);
            this.btnCloseLink.Name = "btnCloseLink";
            this.btnCloseLink.Selected = false;
            this.btnCloseLink.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(222)))), ((int)(((byte)(255)))));
            this.btnCloseLink.Size = new System.Drawing.Size(78, 23);
            this.btnCloseLink.TabIndex = 38;
            this.btnCloseLink.TabStop = false;
            this.btnCloseLink.Tag = "";
            this.btnCloseLink.Text = "关闭链接";
            this.btnCloseLink.ToolTipText = null;
            this.btnCloseLink.Click += new System.EventHandler(this.btnCloseLink_Click);
            // 
            // btnToSrc
            // 
            this.btnToSrc.BackColor = System.Drawing.Color.Transparent;
            this.btnToSrc.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnToSrc.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btnToSrc.Image = ((System.Drawing.Image)(resources.GetObject("btnToSrc.Image")));
            this.btnToSrc.Location = new System.Drawing.Point(365, 4);
            this.btnToSrc.Name = "btnToSrc";
            this.btnToSrc.Selected = false;
            this.btnToSrc.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(222)))), ((int)(((byte)(255)))));
            this.btnToSrc.Size = new System.Drawing.Size(81, 23);
            this.btnToSrc.TabIndex = 39;
            this.btnToSrc.TabStop = false;
            this.btnToSrc.Text = "跳转到源";
            this.btnToSrc.ToolTipText = null;
            this.btnToSrc.Click += new System.EventHandler(this.btnToSrc_Click);
            // 
            // fileLinkPopmenu
            // 
            this.fileLinkPopmenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolOpenLink,
            this.toolSetting,
            this.toolCloseLink,
            this.toolCopyAddress,
            this.toolToSrc});
            this.fileLinkPopmenu.Name = "fileLinkPopmenu";
            this.fileLinkPopmenu.Size = new System.Drawing.Size(125, 114);
            // 
            // toolOpenLink
            // 
            this.toolOpenLink.Name = "toolOpenLink";
            this.toolOpenLink.Size = new System.Drawing.Size(124, 22);
            this.toolOpenLink.Text = "打开链接";
            this.toolOpenLink.Click += new System.EventHandler(this.toolOpenLink_Click);
            // 
            // toolSetting
            // 
            this.toolSetting.Name = "toolSetting";
            this.toolSetting.Size = new System.Drawing.Size(124, 22);
            this.toolSetting.Text = "配置链接";
            this.toolSetting.Click += new System.EventHandler(this.toolSetting_Click);
            // 
            // toolCloseLink
            // 
            this.toolCloseLink.Name = "toolCloseLink";
            this.toolCloseLink.Size = new System.Drawing.Size(124, 22);
            this.toolCloseLink.Text = "关闭链接";
            this.toolCloseLink.Click += new System.EventHandler(this.toolCloseLink_Click);
            // 
            // toolCopyAddress
            // 
            this.toolCopyAddress.Name = "toolCopyAddress";
            this.toolCopyAddress.Size = new System.Drawing.Size(124, 22);
            this.toolCopyAddress.Text = "复制链接";
            this.toolCopyAddress.Click += new System.EventHandler(this.toolCopyAddress_Click);
            // 
            // toolToSrc
            // 
            this.toolToSrc.Name = "toolToSrc";
            this.toolToSrc.Size = new System.Drawing.Size(124, 22);
            this.toolToSrc.Text = "跳转到源";
            this.toolToSrc.Click += new System.EventHandler(this.toolToSrc_Click);
            // 
            // MenuFileLink
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "MenuFileLink";
            this.Size = new System.Drawing.Size(452, 30);
            this.flowLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.btnCreate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnLinkSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCopyLink)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCloseLink)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnToSrc)).EndInit();
            this.fileLinkPopmenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private FlowLayoutPanel flowLayoutPanel1;
        private GlassButton btnLinkSet;
        private GlassButton btnCloseLink;
        private GlassButton btnToSrc;
        private GlassButton btnCopyLink;
        private ContextMenuStrip fileLinkPopmenu;
        private ToolStripMenuItem toolSetting;
        private ToolStripMenuItem toolCloseLink;
        private ToolStripMenuItem toolCopyAddress;
        private ToolStripMenuItem toolToSrc;
        private GlassButton btnCreate;
        private ToolStripMenuItem toolOpenLink;
    }
}
