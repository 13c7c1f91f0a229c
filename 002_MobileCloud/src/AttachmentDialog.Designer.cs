using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using ControlExs;

namespace MobileCloud
{
	partial class AttachmentDialog : MobileCloud.BasicDialog
	{
		private IContainer components;

		private FlowLayoutPanel flowLayoutPanel;

        private MyButton btnDownload;

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null) {
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
			this.flowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
			this.btnDownload = new MyButton();
			this.SuspendLayout();
			// 
			// flowLayoutPanel
			// 
            this.flowLayoutPanel.AutoScroll = true;
			this.flowLayoutPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(245)))), ((int)(((byte)(251)))));
			this.flowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
			this.flowLayoutPanel.Location = new System.Drawing.Point(3, 44);
			this.flowLayoutPanel.Name = "flowLayoutPanel";
			this.flowLayoutPanel.Size = new System.Drawing.Size(517, 225);
			this.flowLayoutPanel.TabIndex = 0;
			this.flowLayoutPanel.WrapContents = false;
			// 
			// btnDownload
			// 
			this.btnDownload.Font = new System.Drawing.Font("微软雅黑", 9F);
			this.btnDownload.Location = new System.Drawing.Point(442, 277);
			this.btnDownload.Name = "btnDownload";
			this.btnDownload.Size = new System.Drawing.Size(68, 23);
			this.btnDownload.TabIndex = 2;
			this.btnDownload.Text = "下载";
			this.btnDownload.UseVisualStyleBackColor = true;
            this.btnDownload.Click += new System.EventHandler(this.btnDownload_Click);
			// 
			// AttachmentDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(522, 309);
			this.Controls.Add(this.btnDownload);
			this.Controls.Add(this.flowLayoutPanel);
			this.Name = "AttachmentDialog";
            this.Text = "附件列表";
			this.ResumeLayout(false);
		}
	}
}
