/*
 * A toolbar of glass buttons for a cooperation's files. SetButtonShow stores the given
 * CooperationView and shows only the buttons its state and the user's roles allow. Each click
 * forwards a fixed action code to Program.MainController.DoAction. Create-child is the only button
 * that passes cpData along, so SetButtonShow or the CpData setter should run before it is clicked,
 * or the argument array carries null.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GalroFen;

namespace MobileCloud.Cooperation
{
    public class MenuCpFiles : UserControl
    {
        private IContainer components;
        private FlowLayoutPanel flowLayoutPanel1;
        private ControlExs.GlassButton btnSubmit;
        private ControlExs.GlassButton btnIntergeration;
        private ControlExs.GlassButton btnInterLib;
        private ControlExs.GlassButton btnCpManage;
        private ControlExs.GlassButton btnCreateChild;
        private ControlExs.GlassButton btnCpim;
        private ControlExs.GlassButton btnSaveas;
        private ControlExs.GlassButton btnHistoryVersion;
        /// <summary>
        /// Set by SetButtonShow or the CpData setter; the only reads are for the create-child
        /// action and the getter.
        /// </summary>
        private CooperationView cpData;

        public MenuCpFiles()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The sender must be a ToolStripMenuItem whose Tag holds a boxed int, or the cast throws.
        /// Code 240 gets cpData as its argument, matching btnCreateChild_Click; every other code
        /// gets null.
        /// </summary>
        private void toolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem tmi = sender as ToolStripMenuItem;

            if ((int)tmi.Tag == 240)//创建子协作
            {
                Program.MainController.DoAction((int)tmi.Tag, new object[] { cpData });
            }
            else
            {
                Program.MainController.DoAction((int)tmi.Tag, null);
            }
        }

        /// <summary>
        /// The Suspend/Resume and BeginInit/EndInit pairs bracket the property setup, so layout
        /// runs once after all eight buttons are configured.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MenuCpFiles));
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.btnSubmit = new ControlExs.GlassButton();
            this.btnIntergeration = new ControlExs.GlassButton();
            this.btnInterLib = new ControlExs.GlassButton();
            this.btnCpManage = new ControlExs.GlassButton();
            this.btnCpim = new ControlExs.GlassButton();
            this.btnCreateChild = new ControlExs.GlassButton();
            this.btnSaveas = new ControlExs.GlassButton();
            this.btnHistoryVersion = new ControlExs.GlassButton();
            this.flowLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)this.btnSubmit).BeginInit();
            ((ISupportInitialize)this.btnIntergeration).BeginInit();
            ((ISupportInitialize)this.btnInterLib).BeginInit();
            ((ISupportInitialize)this.btnCpManage).BeginInit();
            ((ISupportInitialize)this.btnCpim).BeginInit();
            ((ISupportInitialize)this.btnCreateChild).BeginInit();
            ((ISupportInitialize)this.btnSaveas).BeginInit();
            ((ISupportInitialize)this.btnHistoryVersion).BeginInit();
            base.SuspendLayout();
            this.flowLayoutPanel1.Controls.Add(this.btnSubmit);
            this.flowLayoutPanel1.Controls.Add(this.btnIntergeration);
            this.flowLayoutPanel1.Controls.Add(this.btnInterLib);
            this.flowLayoutPanel1.Controls.Add(this.btnCpManage);
            this.flowLayoutPanel1.Controls.Add(this.btnCpim);
            this.flowLayoutPanel1.Controls.Add(this.btnCreateChild);
            this.flowLayoutPanel1.Controls.Add(this.btnSaveas);
            this.flowLayoutPanel1.Controls.Add(this.btnHistoryVersion);
            this.flowLayoutPanel1.Dock = DockStyle.Fill;
            this.flowLayoutPanel1.Location = new Point(0, 0);
            this.flowLayoutPanel1.Margin = new Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Padding = new Padding(0, 1, 0, 0);
            this.flowLayoutPanel1.Size = new Size(582, 30);
            this.flowLayoutPanel1.TabIndex = 1;
            this.btnSubmit.BackColor = Color.Transparent;
            this.btnSubmit.DialogResult = DialogResult.None;
            this.btnSubmit.Font = new Font("微软雅黑", 9f);
            this.btnSubmit.Image = (Image)resources.GetObject("btnSubmit.Image");
            this.btnSubmit.Location = new Point(3, 4);
            this.btnSubmit.Margin = new Padding(3, 3, 1, 3);
            this.btnSubmit.Name = "btnSubmit";
            this.btnSubmit.Selected = false;
            this.btnSubmit.SelectedBackColor = Color.FromArgb(164, 222, 255);
            this.btnSubmit.Size = new Size(52, 23);
            this.btnSubmit.TabIndex = 35;
            this.btnSubmit.TabStop = false;
            this.btnSubmit.Text = "提交";
            this.btnSubmit.ToolTipText = null;
            this.btnSubmit.Click += this.btnSubmit_Click;
            this.btnIntergeration.BackColor = Color.Transparent;
            this.btnIntergeration.DialogResult = DialogResult.None;
            this.btnIntergeration.Font = new Font("微软雅黑", 9f);
            this.btnIntergeration.Image = (Image)resources.GetObject("btnIntergeration.Image");
            this.btnIntergeration.Location = new Point(59, 4);
            this.btnIntergeration.Margin = new Padding(3, 3, 1, 3);
            this.btnIntergeration.Name = "btnIntergeration";
            this.btnIntergeration.Selected = false;
            this.btnIntergeration.SelectedBackColor = Color.FromArgb(164, 222, 255);
            this.btnIntergeration.Size = new Size(52, 23);
            this.btnIntergeration.TabIndex = 37;
            this.btnIntergeration.TabStop = false;
            this.btnIntergeration.Text = "整合";
            this.btnIntergeration.ToolTipText = "文档比较整合";
            this.btnIntergeration.Click += this.btnIntergeration_Click;
            this.btnInterLib.BackColor = Color.Transparent;
            this.btnInterLib.DialogResult = DialogResult.None;
            this.btnInterLib.Font = new Font("微软雅黑", 9f);
            this.btnInterLib.Image = (Image)resources.GetObject("btnInterLib.Image");
            this.btnInterLib.Location = new Point(115, 4);
            this.btnInterLib.Margin = new Padding(3, 3, 1, 3);
            this.btnInterLib.Name = "btnInterLib";
            this.btnInterLib.Selected = false;
            this.btnInterLib.SelectedBackColor = Color.FromArgb(164, 222, 255);
            this.btnInterLib.Size = new Size(52, 23);
            this.btnInterLib.TabIndex = 36;
            this.btnInterLib.TabStop = false;
            this.btnInterLib.Text = "入库";
            this.btnInterLib.ToolTipText = "整合文档签入库";
            this.btnInterLib.Click += this.btnInterLib_Click;
            this.btnCpManage.BackColor = Color.Transparent;
            this.btnCpManage.DialogResult = DialogResult.None;
            this.btnCpManage.Font = new Font("微软雅黑", 9f);
            this.btnCpManage.Image = (Image)resources.GetObject("btnCpManage.Image");
            this.btnCpManage.Location = new Point(171, 4);
            this.btnCpManage.Margin = new Padding(3, 3, 1, 3);
            this.btnCpManage.Name = "btnCpManage";
            this.btnCpManage.Selected = false;
            this.btnCpManage.SelectedBackColor = Color.FromArgb(164, 222, 255);
            this.btnCpManage.Size = new Size(75, 23);
            this.btnCpManage.TabIndex = 41;
            this.btnCpManage.TabStop = false;
            this.btnCpManage.Text = "协作管理";
            this.btnCpManage.ToolTipText = "";
            this.btnCpManage.Click += this.btnCpManage_Click;
            this.btnCpim.BackColor = Color.Transparent;
            this.btnCpim.DialogResult = DialogResult.None;
            this.btnCpim.Font = new Font("微软雅黑", 9f);
            this.btnCpim.Image = (Image)resources.GetObject("btnCpim.Image");
            this.btnCpim.Location = new Point(250, 4);
            this.btnCpim.Margin = new Padding(3, 3, 1, 3);
            this.btnCpim.Name = "btnCpim";
            this.btnCpim.Selected = false;
            this.btnCpim.SelectedBackColor = Color.FromArgb(164, 222, 255);
            this.btnCpim.Size = new Size(75, 23);
            this.btnCpim.TabIndex = 38;
            this.btnCpim.TabStop = false;
            this.btnCpim.Text = "协作交流";
            this.btnCpim.ToolTipText = null;
            this.btnCreateChild.BackColor = Color.Transparent;
            this.btnCreateChild.DialogResult = DialogResult.None;
            this.btnCreateChild.Font = new Font("微软雅黑", 9f);
            this.btnCreateChild.Image = (Image)resources.GetObject("btnCreateChild.Image");
            this.btnCreateChild.Location = new Point(329, 4);
            this.btnCreateChild.Margin = new Padding(3, 3, 1, 3);
            this.btnCreateChild.Name = "btnCreateChild";
            this.btnCreateChild.Selected = false;
            this.btnCreateChild.SelectedBackColor = Color.FromArgb(164, 222, 255);
            this.btnCreateChild.Size = new Size(88, 23);
            this.btnCreateChild.TabIndex = 42;
            this.btnCreateChild.TabStop = false;
            this.btnCreateChild.Text = "创建子协作";
            this.btnCreateChild.ToolTipText = "";
            this.btnCreateChild.Click += this.btnCreateChild_Click;
            this.btnSaveas.BackColor = Color.Transparent;
            this.btnSaveas.DialogResult = DialogResult.None;
            this.btnSaveas.Font = new Font("微软雅黑", 9f);
            this.btnSaveas.Image = (Image)resources.GetObject("btnSaveas.Image");
            this.btnSaveas.Location = new Point(421, 4);
            this.btnSaveas.Margin = new Padding(3, 3, 1, 3);
            this.btnSaveas.Name = "btnSaveas";
            this.btnSaveas.Selected = false;
            this.btnSaveas.SelectedBackColor = Color.FromArgb(164, 222, 255);
            this.btnSaveas.Size = new Size(75, 23);
            this.btnSaveas.TabIndex = 39;
            this.btnSaveas.TabStop = false;
            this.btnSaveas.Text = "转存文件";
            this.btnSaveas.ToolTipText = null;
            this.btnSaveas.Click += this.btnSaveas_Click;
            this.btnHistoryVersion.BackColor = Color.Transparent;
            this.btnHistoryVersion.DialogResult = DialogResult.None;
            this.btnHistoryVersion.Font = new Font("微软雅黑", 9f);
            this.btnHistoryVersion.Image = (Image)resources.GetObject("btnHistoryVersion.Image");
            this.btnHistoryVersion.Location = new Point(500, 4);
            this.btnHistoryVersion.Margin = new Padding(3, 3, 1, 3);
            this.btnHistoryVersion.Name = "btnHistoryVersion";
            this.btnHistoryVersion.Selected = false;
            this.btnHistoryVersion.SelectedBackColor = Color.FromArgb(164, 222, 255);
            this.btnHistoryVersion.Size = new Size(75, 23);
            this.btnHistoryVersion.TabIndex = 40;
            this.btnHistoryVersion.TabStop = false;
            this.btnHistoryVersion.Text = "历史版本";
            this.btnHistoryVersion.ToolTipText = "";
            this.btnHistoryVersion.Click += this.btnHistoryVersion_Click;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.flowLayoutPanel1);
            base.Margin = new Padding(0);
            base.Name = "MenuCpFiles";
            base.Size = new Size(582, 30);
            this.flowLayoutPanel1.ResumeLayout(false);
            ((ISupportInitialize)this.btnSubmit).EndInit();
            ((ISupportInitialize)this.btnIntergeration).EndInit();
            ((ISupportInitialize)this.btnInterLib).EndInit();
            ((ISupportInitialize)this.btnCpManage).EndInit();
            ((ISupportInitialize)this.btnCpim).EndInit();
            ((ISupportInitialize)this.btnCreateChild).EndInit();
            ((ISupportInitialize)this.btnSaveas).EndInit();
            ((ISupportInitialize)this.btnHistoryVersion).EndInit();
            base.ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// cpData must not be null, because its state is read at once. Hiding every button first
        /// makes each call fully replace the previous layout. When state is anything other than
        /// "going", only save-as and history show.
        /// </summary>
        public void SetButtonShow(CooperationView cpData)
        {
            this.cpData = cpData;
            this.btnSubmit.Visible = false;
            this.btnIntergeration.Visible = false;
            this.btnInterLib.Visible = false;
            this.btnCpManage.Visible = false;
            this.btnCreateChild.Visible = false;
            this.btnCpim.Visible = false;
            this.btnSaveas.Visible = false;
            this.btnHistoryVersion.Visible = false;
            if (string.Equals(cpData.state, "going"))
            {
              // The reader check comes first, so a reader who is also a cooperationer gets only
              // the reader set, without submit or create-child.
              if (cpData.IsReader())
              {
                this.btnSaveas.Visible = true;
                this.btnHistoryVersion.Visible = true;
                if (cpData.IsIntegrationer())
                {
                  this.btnIntergeration.Visible = true;
                  this.btnInterLib.Visible = true;
                }
              }
              else if (cpData.IsCooperationer())
              {
                this.btnSubmit.Visible = true;
                this.btnCreateChild.Visible = true;
                this.btnSaveas.Visible = true;
                this.btnHistoryVersion.Visible = true;
                // Integrationers get the integrate and check-in buttons in every "going" branch.
                if (cpData.IsIntegrationer())
                {
                  this.btnIntergeration.Visible = true;
                  this.btnInterLib.Visible = true;
                }
                if (cpData.IsCreator())
                  this.btnCpManage.Visible = true;
              }
              else
              {
                // The early return leaves every button hidden for a user with none of the three
                // roles.
                if (!cpData.IsIntegrationer())
                  return;
                this.btnIntergeration.Visible = true;
                this.btnInterLib.Visible = true;
                this.btnSaveas.Visible = true;
                this.btnHistoryVersion.Visible = true;
              }
            }
            else
            {
              this.btnSaveas.Visible = true;
              this.btnHistoryVersion.Visible = true;
            }
        }

        /// <summary>
        /// These handlers pass an empty array rather than the null sent by toolStripMenuItem_Click
        /// for codes other than 240.
        /// </summary>
        private void btnHistoryVersion_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction(16, new object[0]);
        }

        private void btnSaveas_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction(8, new object[0]);
        }

        private void btnCreateChild_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction(240, new object[] { this.cpData });
        }

        private void btnCpManage_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction(243, new object[0]);
        }

        private void btnInterLib_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction(244, new object[0]);
        }

        private void btnIntergeration_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction(242, new object[0]);
        }

        private void btnSubmit_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction(241, new object[0]);
        }

        /// <summary>
        /// Setting this does not change button visibility; only SetButtonShow does that.
        /// </summary>
        public CooperationView CpData
        {
            get
            {
                return this.cpData;
            }
            set
            {
                this.cpData = value;
            }
        }
    }
}
