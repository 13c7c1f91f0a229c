namespace MobileCloud.EnterpriseLibrary
{
    partial class FileAttrItem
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
            this.labelType = new System.Windows.Forms.Label();
            this.labelTime = new System.Windows.Forms.Label();
            this.labelUser = new System.Windows.Forms.Label();
            this.labelIndex = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelType
            // 
            this.labelType.AutoEllipsis = true;
            this.labelType.Location = new System.Drawing.Point(416, 10);
            this.labelType.Name = "labelType";
            this.labelType.Size = new System.Drawing.Size(50, 12);
            this.labelType.TabIndex = 32;
            this.labelType.Text = "类型";
            this.labelType.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelTime
            // 
            this.labelTime.AutoEllipsis = true;
            this.labelTime.Location = new System.Drawing.Point(250, 10);
            this.labelTime.Name = "labelTime";
            this.labelTime.Size = new System.Drawing.Size(144, 12);
            this.labelTime.TabIndex = 31;
            this.labelTime.Text = "时间";
            this.labelTime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelUser
            // 
            this.labelUser.AutoEllipsis = true;
            this.labelUser.Location = new System.Drawing.Point(131, 10);
            this.labelUser.Name = "labelUser";
            this.labelUser.Size = new System.Drawing.Size(94, 12);
            this.labelUser.TabIndex = 30;
            this.labelUser.Text = "访问人员";
            this.labelUser.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelIndex
            // 
            this.labelIndex.AutoEllipsis = true;
            this.labelIndex.Location = new System.Drawing.Point(12, 10);
            this.labelIndex.Name = "labelIndex";
            this.labelIndex.Size = new System.Drawing.Size(53, 12);
            this.labelIndex.TabIndex = 29;
            this.labelIndex.Text = "访问记录";
            this.labelIndex.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // FileAttrItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelType);
            this.Controls.Add(this.labelTime);
            this.Controls.Add(this.labelUser);
            this.Controls.Add(this.labelIndex);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "FileAttrItem";
            this.Size = new System.Drawing.Size(480, 32);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.FileAttrItem_Paint);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Label labelType;
        private System.Windows.Forms.Label labelTime;
        private System.Windows.Forms.Label labelUser;
        private System.Windows.Forms.Label labelIndex;
    }
}
