namespace MobileCloud.FileTransfer
{
    partial class FileTransferItem
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label_size;
        private System.Windows.Forms.Label fileName;
        private System.Windows.Forms.Label btnStatus;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label labelSpeed;
        private System.Windows.Forms.Label label_lefttime;
        private System.Windows.Forms.Label labelDelete;
        private System.Windows.Forms.Label labelFailed;
        private System.Windows.Forms.Label btnUploadFirst;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileTransferItem));
            this.label_size = new System.Windows.Forms.Label();
            this.fileName = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.labelDelete = new System.Windows.Forms.Label();
            this.btnStatus = new System.Windows.Forms.Label();
            this.btnUploadFirst = new System.Windows.Forms.Label();
            this.labelSpeed = new System.Windows.Forms.Label();
            this.label_lefttime = new System.Windows.Forms.Label();
            this.labelFailed = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label_size
            // 
            this.label_size.AutoSize = true;
            this.label_size.BackColor = System.Drawing.Color.Transparent;
            this.label_size.Location = new System.Drawing.Point(256, 9);
            this.label_size.Name = "label_size";
            this.label_size.Size = new System.Drawing.Size(23, 12);
            this.label_size.TabIndex = 6;
            this.label_size.Text = "0KB";
            // 
            // fileName
            // 
            this.fileName.AutoEllipsis = true;
            this.fileName.BackColor = System.Drawing.Color.Transparent;
            this.fileName.Location = new System.Drawing.Point(23, 9);
            this.fileName.Name = "fileName";
            this.fileName.Size = new System.Drawing.Size(227, 14);
            this.fileName.TabIndex = 4;
            this.fileName.Text = "文件名";
            // 
            // labelDelete
            // 
            this.labelDelete.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelDelete.ForeColor = System.Drawing.Color.Blue;
            this.labelDelete.Image = ((System.Drawing.Image)(resources.GetObject("labelDelete.Image")));
            this.labelDelete.Location = new System.Drawing.Point(593, 7);
            this.labelDelete.Name = "labelDelete";
            this.labelDelete.Size = new System.Drawing.Size(16, 16);
            this.labelDelete.TabIndex = 12;
            this.labelDelete.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.labelDelete, "取消");
            this.labelDelete.Click += new System.EventHandler(this.labelDelete_Click);
            // 
            // btnStatus
            // 
            this.btnStatus.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnStatus.ForeColor = System.Drawing.Color.Blue;
            this.btnStatus.Image = MobileCloud.Properties.Resources.jx;
            this.btnStatus.Location = new System.Drawing.Point(569, 7);
            this.btnStatus.Name = "btnStatus";
            this.btnStatus.Size = new System.Drawing.Size(16, 16);
            this.btnStatus.TabIndex = 9;
            this.btnStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.btnStatus, "中断传输");
            this.btnStatus.Click += new System.EventHandler(this.pause_start_Click);
            // 
            // btnUploadFirst
            // 
            this.btnUploadFirst.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnUploadFirst.ForeColor = System.Drawing.Color.Blue;
            this.btnUploadFirst.Image = ((System.Drawing.Image)(resources.GetObject("btnUploadFirst.Image")));
            this.btnUploadFirst.Location = new System.Drawing.Point(545, 7);
            this.btnUploadFirst.Name = "btnUploadFirst";
            this.btnUploadFirst.Size = new System.Drawing.Size(16, 16);
            this.btnUploadFirst.TabIndex = 26;
            this.btnUploadFirst.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.btnUploadFirst, "优先传输");
            this.btnUploadFirst.Click += new System.EventHandler(this.btnUploadFirst_Click);
            // 
            // labelSpeed
            // 
            this.labelSpeed.AutoSize = true;
            this.labelSpeed.BackColor = System.Drawing.Color.Transparent;
            this.labelSpeed.Location = new System.Drawing.Point(425, 9);
            this.labelSpeed.Name = "labelSpeed";
            this.labelSpeed.Size = new System.Drawing.Size(0, 12);
            this.labelSpeed.TabIndex = 10;
            // 
            // label_lefttime
            // 
            this.label_lefttime.AutoSize = true;
            this.label_lefttime.BackColor = System.Drawing.Color.Transparent;
            this.label_lefttime.Location = new System.Drawing.Point(486, 9);
            this.label_lefttime.Name = "label_lefttime";
            this.label_lefttime.Size = new System.Drawing.Size(0, 12);
            this.label_lefttime.TabIndex = 11;
            // 
            // labelFailed
            // 
            this.labelFailed.AutoEllipsis = true;
            this.labelFailed.AutoSize = true;
            this.labelFailed.BackColor = System.Drawing.Color.Transparent;
            this.labelFailed.ForeColor = System.Drawing.Color.Red;
            this.labelFailed.Location = new System.Drawing.Point(311, 9);
            this.labelFailed.MaximumSize = new System.Drawing.Size(260, 0);
            this.labelFailed.Name = "labelFailed";
            this.labelFailed.Size = new System.Drawing.Size(53, 12);
            this.labelFailed.TabIndex = 13;
            this.labelFailed.Text = "上传失败";
            this.labelFailed.Visible = false;
            // 
            // FileTransferItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnUploadFirst);
            this.Controls.Add(this.labelFailed);
            this.Controls.Add(this.labelDelete);
            this.Controls.Add(this.label_lefttime);
            this.Controls.Add(this.labelSpeed);
            this.Controls.Add(this.btnStatus);
            this.Controls.Add(this.label_size);
            this.Controls.Add(this.fileName);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "FileTransferItem";
            this.Size = new System.Drawing.Size(615, 32);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
