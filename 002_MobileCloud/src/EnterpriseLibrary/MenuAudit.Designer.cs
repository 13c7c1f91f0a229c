using System.ComponentModel;
using System.Windows.Forms;

namespace MobileCloud.EnterpriseLibrary
{
    public partial class MenuAudit : UserControl
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(MenuAudit));
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.btnUnAudit = new ControlExs.GlassButton();
            this.btnAudited = new ControlExs.GlassButton();
            this.btnMyRequest = new ControlExs.GlassButton();
            this.btnDelete = new ControlExs.GlassButton();
            this.flowLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)this.btnUnAudit).BeginInit();
            ((ISupportInitialize)this.btnAudited).BeginInit();
            ((ISupportInitialize)this.btnMyRequest).BeginInit();
            ((ISupportInitialize)this.btnDelete).BeginInit();
            SuspendLayout();
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanel1.Controls.Add(this.btnMyRequest);
            this.flowLayoutPanel1.Controls.Add(this.btnUnAudit);
            this.flowLayoutPanel1.Controls.Add(this.btnAudited);
            this.flowLayoutPanel1.Controls.Add(this.btnDelete);
            this.flowLayoutPanel1.Dock = DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Margin = new Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Padding = new Padding(3, 2, 0, 0);
            this.flowLayoutPanel1.Size = new System.Drawing.Size(450, 30);
            this.flowLayoutPanel1.TabIndex = 4;
            this.btnUnAudit.BackColor = System.Drawing.Color.Transparent;
            this.btnUnAudit.DialogResult = DialogResult.None;
            this.btnUnAudit.Font = new System.Drawing.Font("微软雅黑", 9f);
            this.btnUnAudit.Image = (System.Drawing.Image)componentResourceManager.GetObject("btnUnAudit.Image");
            this.btnUnAudit.Location = new System.Drawing.Point(104, 2);
            this.btnUnAudit.Margin = new Padding(0, 0, 1, 0);
            this.btnUnAudit.Name = "btnUnAudit";
            this.btnUnAudit.Padding = new Padding(20, 0, 0, 0);
            this.btnUnAudit.Selected = false;
            this.btnUnAudit.SelectedBackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.btnUnAudit.Size = new System.Drawing.Size(100, 30);
            this.btnUnAudit.TabIndex = 37;
            this.btnUnAudit.TabStop = false;
            this.btnUnAudit.Text = "待审批";
            this.btnUnAudit.ToolTipText = null;
            this.btnUnAudit.Click += new System.EventHandler(btnUnAudit_Click);
            this.btnAudited.BackColor = System.Drawing.Color.Transparent;
            this.btnAudited.DialogResult = DialogResult.None;
            this.btnAudited.Font = new System.Drawing.Font("微软雅黑", 9f);
            this.btnAudited.Image = (System.Drawing.Image)componentResourceManager.GetObject("btnAudited.Image");
            this.btnAudited.Location = new System.Drawing.Point(205, 2);
            this.btnAudited.Margin = new Padding(0, 0, 1, 0);
            this.btnAudited.Name = "btnAudited";
            this.btnAudited.Padding = new Padding(20, 0, 0, 0);
            this.btnAudited.Selected = false;
            this.btnAudited.SelectedBackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.btnAudited.Size = new System.Drawing.Size(100, 30);
            this.btnAudited.TabIndex = 38;
            this.btnAudited.TabStop = false;
            this.btnAudited.Tag = "";
            this.btnAudited.Text = "已审批";
            this.btnAudited.ToolTipText = null;
            this.btnAudited.Click += new System.EventHandler(btnAudited_Click);
            this.btnMyRequest.BackColor = System.Drawing.Color.Transparent;
            this.btnMyRequest.DialogResult = DialogResult.None;
            this.btnMyRequest.Font = new System.Drawing.Font("微软雅黑", 9f);
            this.btnMyRequest.Image = (System.Drawing.Image)componentResourceManager.GetObject("btnMyRequest.Image");
            this.btnMyRequest.Location = new System.Drawing.Point(3, 2);
            this.btnMyRequest.Margin = new Padding(0, 0, 1, 0);
            this.btnMyRequest.Name = "btnMyRequest";
            this.btnMyRequest.Padding = new Padding(10, 0, 0, 0);
            this.btnMyRequest.Selected = false;
            this.btnMyRequest.SelectedBackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.btnMyRequest.Size = new System.Drawing.Size(100, 30);
            this.btnMyRequest.TabIndex = 39;
            this.btnMyRequest.TabStop = false;
            this.btnMyRequest.Tag = "";
            this.btnMyRequest.Text = "我的申请";
            this.btnMyRequest.ToolTipText = null;
            this.btnMyRequest.Click += new System.EventHandler(btnMyRequest_Click);
            this.btnDelete.BackColor = System.Drawing.Color.Transparent;
            this.btnDelete.DialogResult = DialogResult.None;
            this.btnDelete.Font = new System.Drawing.Font("微软雅黑", 9f);
            this.btnDelete.Image = (System.Drawing.Image)componentResourceManager.GetObject("btnDelete.Image");
            this.btnDelete.Location = new System.Drawing.Point(336, 5);
            this.btnDelete.Margin = new Padding(30, 3, 3, 3);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Selected = false;
            this.btnDelete.SelectedBackColor = System.Drawing.Color.FromArgb(164, 222, 255);
            this.btnDelete.Size = new System.Drawing.Size(55, 23);
            this.btnDelete.TabIndex = 42;
            this.btnDelete.TabStop = false;
            this.btnDelete.Text = "删除";
            this.btnDelete.ToolTipText = "";
            this.btnDelete.Click += new System.EventHandler(btnDelete_Click);
            AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(this.flowLayoutPanel1);
            Margin = new Padding(0);
            Name = "MenuAudit";
            Size = new System.Drawing.Size(450, 30);
            this.flowLayoutPanel1.ResumeLayout(false);
            ((ISupportInitialize)this.btnUnAudit).EndInit();
            ((ISupportInitialize)this.btnAudited).EndInit();
            ((ISupportInitialize)this.btnMyRequest).EndInit();
            ((ISupportInitialize)this.btnDelete).EndInit();
            ResumeLayout(false);
        }

        private IContainer components;

        private FlowLayoutPanel flowLayoutPanel1;

        private ControlExs.GlassButton btnUnAudit;

        private ControlExs.GlassButton btnAudited;

        private ControlExs.GlassButton btnMyRequest;

        private ControlExs.GlassButton btnDelete;
    }
}
