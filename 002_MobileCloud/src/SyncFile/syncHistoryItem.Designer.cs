namespace MobileCloud.SyncFile
{
    partial class syncHistoryItem
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelFileName;
        private System.Windows.Forms.Label label_action;
        private System.Windows.Forms.Label label_User;
        private System.Windows.Forms.Label label_time;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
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
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.labelFileName = new System.Windows.Forms.Label();
            this.label_action = new System.Windows.Forms.Label();
            this.label_User = new System.Windows.Forms.Label();
            this.label_time = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelFileName
            // 
            this.labelFileName.Location = new System.Drawing.Point(4, 3);
            this.labelFileName.Name = "labelFileName";
            this.labelFileName.Size = new System.Drawing.Size(428, 15);
            this.labelFileName.TabIndex = 0;
            this.labelFileName.Text = "1.doc";
            this.labelFileName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_action
            // 
            this.label_action.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.label_action.Location = new System.Drawing.Point(4, 23);
            this.label_action.Name = "label_action";
            this.label_action.Size = new System.Drawing.Size(216, 15);
            this.label_action.TabIndex = 1;
            this.label_action.Text = "新建文件";
            // 
            // label_User
            // 
            this.label_User.AutoSize = true;
            this.label_User.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.label_User.Location = new System.Drawing.Point(226, 23);
            this.label_User.Name = "label_User";
            this.label_User.Size = new System.Drawing.Size(41, 12);
            this.label_User.TabIndex = 2;
            this.label_User.Text = "用户 A";
            this.label_User.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label_time
            // 
            this.label_time.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.label_time.Location = new System.Drawing.Point(309, 23);
            this.label_time.Name = "label_time";
            this.label_time.Size = new System.Drawing.Size(126, 12);
            this.label_time.TabIndex = 3;
            this.label_time.Text = "2015.4.23";
            // 
            // syncHistoryItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label_time);
            this.Controls.Add(this.label_User);
            this.Controls.Add(this.label_action);
            this.Controls.Add(this.labelFileName);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "syncHistoryItem";
            this.Size = new System.Drawing.Size(438, 38);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
