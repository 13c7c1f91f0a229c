namespace MobileCloud.FileTransfer
{
    partial class CompleteTaskItem
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label_lefttime;
        private System.Windows.Forms.Label labelSpeed;
        private System.Windows.Forms.Label label_size;
        private System.Windows.Forms.Label fileName;
        private System.Windows.Forms.Label labelTime;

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
            this.label_lefttime = new System.Windows.Forms.Label();
            this.labelSpeed = new System.Windows.Forms.Label();
            this.label_size = new System.Windows.Forms.Label();
            this.fileName = new System.Windows.Forms.Label();
            this.labelTime = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label_lefttime
            // 
            this.label_lefttime.AutoSize = true;
            this.label_lefttime.BackColor = System.Drawing.Color.Transparent;
            this.label_lefttime.Location = new System.Drawing.Point(494, 7);
            this.label_lefttime.Name = "label_lefttime";
            this.label_lefttime.Size = new System.Drawing.Size(0, 12);
            this.label_lefttime.TabIndex = 32;
            // 
            // labelSpeed
            // 
            this.labelSpeed.AutoSize = true;
            this.labelSpeed.BackColor = System.Drawing.Color.Transparent;
            this.labelSpeed.Location = new System.Drawing.Point(427, 7);
            this.labelSpeed.Name = "labelSpeed";
            this.labelSpeed.Size = new System.Drawing.Size(0, 12);
            this.labelSpeed.TabIndex = 31;
            // 
            // label_size
            // 
            this.label_size.AutoSize = true;
            this.label_size.BackColor = System.Drawing.Color.Transparent;
            this.label_size.Location = new System.Drawing.Point(422, 8);
            this.label_size.Name = "label_size";
            this.label_size.Size = new System.Drawing.Size(23, 12);
            this.label_size.TabIndex = 28;
            this.label_size.Text = "0KB";
            // 
            // fileName
            // 
            this.fileName.AutoEllipsis = true;
            this.fileName.BackColor = System.Drawing.Color.Transparent;
            this.fileName.Location = new System.Drawing.Point(23, 8);
            this.fileName.Name = "fileName";
            this.fileName.Size = new System.Drawing.Size(290, 14);
            this.fileName.TabIndex = 26;
            this.fileName.Text = "文件名";
            // 
            // labelTime
            // 
            this.labelTime.BackColor = System.Drawing.Color.Transparent;
            this.labelTime.Location = new System.Drawing.Point(475, 8);
            this.labelTime.Name = "labelTime";
            this.labelTime.Size = new System.Drawing.Size(130, 12);
            this.labelTime.TabIndex = 36;
            this.labelTime.Text = "2016/4/11 12:22:22";
            this.labelTime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // CompleteTaskItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelTime);
            this.Controls.Add(this.label_lefttime);
            this.Controls.Add(this.labelSpeed);
            this.Controls.Add(this.label_size);
            this.Controls.Add(this.fileName);
            this.Name = "CompleteTaskItem";
            this.Size = new System.Drawing.Size(610, 32);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.CompleteTaskItem_Paint);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
