namespace MobileCloud
{
    partial class NoticeItem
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
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.myCheckBox1 = new ControlExs.MyCheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox2.ErrorImage = null;
            this.pictureBox2.Image = global::MobileCloud.Properties.Resources.fujian;
            this.pictureBox2.InitialImage = null;
            this.pictureBox2.Location = new System.Drawing.Point(699, 8);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(20, 20);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox2.TabIndex = 3;
            this.pictureBox2.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBox2, "下载附件");
            this.pictureBox2.Click += new System.EventHandler(this.pictureBox2_Click);
            // 
            // myCheckBox1
            // 
            this.myCheckBox1.AutoSize = true;
            this.myCheckBox1.BackColor = System.Drawing.Color.Transparent;
            this.myCheckBox1.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.myCheckBox1.Location = new System.Drawing.Point(5, 10);
            this.myCheckBox1.Name = "myCheckBox1";
            this.myCheckBox1.Size = new System.Drawing.Size(15, 14);
            this.myCheckBox1.TabIndex = 4;
            this.myCheckBox1.UseVisualStyleBackColor = false;
            this.myCheckBox1.CheckedChanged += new System.EventHandler(this.myCheckBox1_CheckedChanged);
            // 
            // NoticeItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.Controls.Add(this.myCheckBox1);
            this.Controls.Add(this.pictureBox2);
            this.HighlightColor = System.Drawing.Color.FromArgb(244, 250, 254);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "NoticeItem";
            this.Size = new System.Drawing.Size(726, 36);
            this.SizeChanged += new System.EventHandler(this.NoticeItem_SizeChanged);
            this.Click += new System.EventHandler(this.NoticeItem_Click);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.NoticeItem_Paint);
            this.DoubleClick += new System.EventHandler(this.NoticeItem_DoubleClick);
            this.Resize += new System.EventHandler(this.NoticeItem_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.ToolTip toolTip1;
        private ControlExs.MyCheckBox myCheckBox1;
    }
}
