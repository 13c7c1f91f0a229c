namespace MobileCloud.Cooperation
{
    partial class MenuCooperation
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MenuCooperation));
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.btnDoing = new ControlExs.GlassButton();
            this.btnClosed = new ControlExs.GlassButton();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnDoing)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnClosed)).BeginInit();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanel1.Controls.Add(this.btnDoing);
            this.flowLayoutPanel1.Controls.Add(this.btnClosed);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Padding = new System.Windows.Forms.Padding(3, 6, 0, 0);
            this.flowLayoutPanel1.Size = new System.Drawing.Size(338, 35);
            this.flowLayoutPanel1.TabIndex = 3;
            // 
            // btnDoing
            // 
            this.btnDoing.BackColor = System.Drawing.Color.Transparent;
            this.btnDoing.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnDoing.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btnDoing.Image = ((System.Drawing.Image)(resources.GetObject("btnDoing.Image")));
            this.btnDoing.Location = new System.Drawing.Point(3, 6);
            this.btnDoing.Margin = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.btnDoing.Name = "btnDoing";
            this.btnDoing.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.btnDoing.Selected = false;
            this.btnDoing.SelectedBackColor = System.Drawing.SystemColors.Control;
            this.btnDoing.Size = new System.Drawing.Size(100, 30);
            this.btnDoing.TabIndex = 37;
            this.btnDoing.TabStop = false;
            this.btnDoing.Text = "进行中";
            this.btnDoing.ToolTipText = null;
            this.btnDoing.Click += new System.EventHandler(this.btnDoing_Click);
            // 
            // btnClosed
            // 
            this.btnClosed.BackColor = System.Drawing.Color.Transparent;
            this.btnClosed.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnClosed.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btnClosed.Image = ((System.Drawing.Image)(resources.GetObject("btnClosed.Image")));
            this.btnClosed.Location = new System.Drawing.Point(104, 6);
            this.btnClosed.Margin = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.btnClosed.Name = "btnClosed";
            this.btnClosed.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.btnClosed.Selected = false;
            this.btnClosed.SelectedBackColor = System.Drawing.SystemColors.Control;
            this.btnClosed.Size = new System.Drawing.Size(100, 30);
            this.btnClosed.TabIndex = 38;
            this.btnClosed.TabStop = false;
            this.btnClosed.Tag = "";
            this.btnClosed.Text = "已关闭";
            this.btnClosed.ToolTipText = null;
            this.btnClosed.Click += new System.EventHandler(this.btnClosed_Click);
            // 
            // MenuCooperation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "MenuCooperation";
            this.Size = new System.Drawing.Size(338, 35);
            this.flowLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.btnDoing)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnClosed)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private ControlExs.GlassButton btnDoing;
        private ControlExs.GlassButton btnClosed;
    }
}
