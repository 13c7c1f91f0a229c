namespace MobileCloud.CloudFile
{
    partial class MenuReceiveFile
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private ControlExs.GlassButton btn_upload;
        private ControlExs.GlassButton btn_download;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MenuReceiveFile));
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.btn_upload = new ControlExs.GlassButton();
            this.btn_download = new ControlExs.GlassButton();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btn_upload)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_download)).BeginInit();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.btn_upload);
            this.flowLayoutPanel1.Controls.Add(this.btn_download);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.flowLayoutPanel1.Size = new System.Drawing.Size(500, 30);
            this.flowLayoutPanel1.TabIndex = 0;
            // 
            // btn_upload
            // 
            this.btn_upload.BackColor = System.Drawing.Color.Transparent;
            this.btn_upload.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn_upload.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btn_upload.Image = ((System.Drawing.Image)(resources.GetObject("btn_upload.Image")));
            this.btn_upload.Location = new System.Drawing.Point(3, 4);
            this.btn_upload.Name = "btn_upload";
            this.btn_upload.Selected = false;
            this.btn_upload.SelectedBackColor = System.Drawing.Color.FromArgb(164, 222, 255);
            this.btn_upload.Size = new System.Drawing.Size(55, 23);
            this.btn_upload.TabIndex = 36;
            this.btn_upload.TabStop = false;
            this.btn_upload.Text = "上传";
            this.btn_upload.ToolTipText = null;
            this.btn_upload.Click += new System.EventHandler(this.btn_upload_Click);
            // 
            // btn_download
            // 
            this.btn_download.BackColor = System.Drawing.Color.Transparent;
            this.btn_download.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn_download.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btn_download.Image = ((System.Drawing.Image)(resources.GetObject("btn_download.Image")));
            this.btn_download.Location = new System.Drawing.Point(64, 4);
            this.btn_download.Name = "btn_download";
            this.btn_download.Selected = false;
            this.btn_download.SelectedBackColor = System.Drawing.Color.FromArgb(164, 222, 255);
            this.btn_download.Size = new System.Drawing.Size(55, 23);
            this.btn_download.TabIndex = 38;
            this.btn_download.TabStop = false;
            this.btn_download.Text = "下载";
            this.btn_download.ToolTipText = null;
            this.btn_download.Click += new System.EventHandler(this.btn_download_Click);
            // 
            // MenuReceiveFile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "MenuReceiveFile";
            this.Size = new System.Drawing.Size(500, 30);
            this.flowLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.btn_upload)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_download)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
