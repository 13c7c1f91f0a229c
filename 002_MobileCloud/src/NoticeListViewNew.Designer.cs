namespace MobileCloud
{
    partial class NoticeListViewNew
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows 窗体设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.flowLayoutPanel = new GalroFen.ComView.NorsarelFlowPanel();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.msgSetting = new GalroFen.ComView.NorsarelLabel();
            this.clearAll = new GalroFen.ComView.NorsarelLabel();
            this.readAll = new GalroFen.ComView.NorsarelLabel();
            this.btnClose = new GalroFen.ComView.NorsarelLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.checkBoxOther = new System.Windows.Forms.CheckBox();
            this.checkBoxTask = new System.Windows.Forms.CheckBox();
            this.checkBoxEplib = new System.Windows.Forms.CheckBox();
            this.checkBoxXiezuo = new System.Windows.Forms.CheckBox();
            this.checkBoxSync = new System.Windows.Forms.CheckBox();
            this.checkBoxShare = new System.Windows.Forms.CheckBox();
            this.flowLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(249)))), ((int)(((byte)(249)))), ((int)(((byte)(249)))));
            this.flowLayoutPanel1.Controls.Add(this.flowLayoutPanel);
            this.flowLayoutPanel1.Controls.Add(this.flowLayoutPanel2);
            this.flowLayoutPanel1.Controls.Add(this.panel1);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(278, 450);
            this.flowLayoutPanel1.TabIndex = 2;
            // 
            // flowLayoutPanel
            // 
            this.flowLayoutPanel.AutoScroll = true;
            this.flowLayoutPanel.BackColor = System.Drawing.Color.White;
            this.flowLayoutPanel.DrawBorder = false;
            this.flowLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel.MatchSize = true;
            this.flowLayoutPanel.Name = "flowLayoutPanel";
            this.flowLayoutPanel.PageSize = 50;
            this.flowLayoutPanel.Size = new System.Drawing.Size(278, 335);
            this.flowLayoutPanel.TabIndex = 1;
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(249)))), ((int)(((byte)(249)))), ((int)(((byte)(249)))));
            this.flowLayoutPanel2.Controls.Add(this.msgSetting);
            this.flowLayoutPanel2.Controls.Add(this.clearAll);
            this.flowLayoutPanel2.Controls.Add(this.readAll);
            this.flowLayoutPanel2.Controls.Add(this.btnClose);
            this.flowLayoutPanel2.Location = new System.Drawing.Point(0, 335);
            this.flowLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new System.Drawing.Size(278, 34);
            this.flowLayoutPanel2.TabIndex = 4;
            // 
            // msgSetting
            // 
            this.msgSetting.BackColor = System.Drawing.Color.White;
            this.msgSetting.Cursor = System.Windows.Forms.Cursors.Hand;
            this.msgSetting.HighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(105)))), ((int)(((byte)(187)))), ((int)(((byte)(245)))));
            this.msgSetting.Location = new System.Drawing.Point(1, 1);
            this.msgSetting.Margin = new System.Windows.Forms.Padding(1);
            this.msgSetting.MouseDownColor = System.Drawing.Color.FromArgb(((int)(((byte)(78)))), ((int)(((byte)(166)))), ((int)(((byte)(204)))));
            this.msgSetting.Name = "msgSetting";
            this.msgSetting.NormalBackColor = System.Drawing.Color.White;
            this.msgSetting.Size = new System.Drawing.Size(72, 32);
            this.msgSetting.State = GalroFen.Utils.ControlState.Normal;
            this.msgSetting.TabIndex = 4;
            this.msgSetting.Text = "消息设置";
            this.msgSetting.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.msgSetting.Click += new System.EventHandler(this.msgSetting_Click);
            // 
            // clearAll
            // 
            this.clearAll.BackColor = System.Drawing.Color.White;
            this.clearAll.Cursor = System.Windows.Forms.Cursors.Hand;
            this.clearAll.HighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(105)))), ((int)(((byte)(187)))), ((int)(((byte)(245)))));
            this.clearAll.Location = new System.Drawing.Point(75, 1);
            this.clearAll.Margin = new System.Windows.Forms.Padding(1);
            this.clearAll.MouseDownColor = System.Drawing.Color.FromArgb(((int)(((byte)(78)))), ((int)(((byte)(166)))), ((int)(((byte)(204)))));
            this.clearAll.Name = "clearAll";
            this.clearAll.NormalBackColor = System.Drawing.Color.White;
            this.clearAll.Size = new System.Drawing.Size(73, 32);
            this.clearAll.State = GalroFen.Utils.ControlState.Normal;
            this.clearAll.TabIndex = 7;
            this.clearAll.Text = "全部清除";
            this.clearAll.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.clearAll.Click += new System.EventHandler(this.clearAll_Click);
            // 
            // readAll
            // 
            this.readAll.BackColor = System.Drawing.Color.White;
            this.readAll.Cursor = System.Windows.Forms.Cursors.Hand;
            this.readAll.HighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(105)))), ((int)(((byte)(187)))), ((int)(((byte)(245)))));
            this.readAll.Location = new System.Drawing.Point(150, 1);
            this.readAll.Margin = new System.Windows.Forms.Padding(1);
            this.readAll.MouseDownColor = System.Drawing.Color.FromArgb(((int)(((byte)(78)))), ((int)(((byte)(166)))), ((int)(((byte)(204)))));
            this.readAll.Name = "readAll";
            this.readAll.NormalBackColor = System.Drawing.Color.White;
            this.readAll.Size = new System.Drawing.Size(73, 32);
            this.readAll.State = GalroFen.Utils.ControlState.Normal;
            this.readAll.TabIndex = 5;
            this.readAll.Text = "全部已读";
            this.readAll.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.readAll.Click += new System.EventHandler(this.readAll_Click);
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.Color.White;
            this.btnClose.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnClose.HighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(105)))), ((int)(((byte)(187)))), ((int)(((byte)(245)))));
            this.btnClose.Location = new System.Drawing.Point(225, 1);
            this.btnClose.Margin = new System.Windows.Forms.Padding(1);
            this.btnClose.MouseDownColor = System.Drawing.Color.FromArgb(((int)(((byte)(78)))), ((int)(((byte)(166)))), ((int)(((byte)(204)))));
            this.btnClose.Name = "btnClose";
            this.btnClose.NormalBackColor = System.Drawing.Color.White;
            this.btnClose.Size = new System.Drawing.Size(52, 32);
            this.btnClose.State = GalroFen.Utils.ControlState.Normal;
            this.btnClose.TabIndex = 6;
            this.btnClose.Text = "收起";
            this.btnClose.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(249)))), ((int)(((byte)(249)))), ((int)(((byte)(249)))));
            this.panel1.Controls.Add(this.checkBoxOther);
            this.panel1.Controls.Add(this.checkBoxTask);
            this.panel1.Controls.Add(this.checkBoxEplib);
            this.panel1.Controls.Add(this.checkBoxXiezuo);
            this.panel1.Controls.Add(this.checkBoxSync);
            this.panel1.Controls.Add(this.checkBoxShare);
            this.panel1.Location = new System.Drawing.Point(0, 369);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(278, 80);
            this.panel1.TabIndex = 3;
            // 
            // checkBoxOther
            // 
            this.checkBoxOther.AutoSize = true;
            this.checkBoxOther.Checked = true;
            this.checkBoxOther.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxOther.Location = new System.Drawing.Point(142, 53);
            this.checkBoxOther.Name = "checkBoxOther";
            this.checkBoxOther.Size = new System.Drawing.Size(72, 16);
            this.checkBoxOther.TabIndex = 5;
            this.checkBoxOther.Text = "其他消息";
            this.checkBoxOther.UseVisualStyleBackColor = true;
            // 
            // checkBoxTask
            // 
            this.checkBoxTask.AutoSize = true;
            this.checkBoxTask.Checked = true;
            this.checkBoxTask.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxTask.Location = new System.Drawing.Point(14, 53);
            this.checkBoxTask.Name = "checkBoxTask";
            this.checkBoxTask.Size = new System.Drawing.Size(96, 16);
            this.checkBoxTask.TabIndex = 4;
            this.checkBoxTask.Text = "任务分配消息";
            this.checkBoxTask.UseVisualStyleBackColor = true;
            // 
            // checkBoxEplib
            // 
            this.checkBoxEplib.AutoSize = true;
            this.checkBoxEplib.Checked = true;
            this.checkBoxEplib.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxEplib.Location = new System.Drawing.Point(14, 31);
            this.checkBoxEplib.Name = "checkBoxEplib";
            this.checkBoxEplib.Size = new System.Drawing.Size(96, 16);
            this.checkBoxEplib.TabIndex = 3;
            this.checkBoxEplib.Text = "电子文库消息";
            this.checkBoxEplib.UseVisualStyleBackColor = true;
            // 
            // checkBoxXiezuo
            // 
            this.checkBoxXiezuo.AutoSize = true;
            this.checkBoxXiezuo.Checked = true;
            this.checkBoxXiezuo.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxXiezuo.Location = new System.Drawing.Point(142, 30);
            this.checkBoxXiezuo.Name = "checkBoxXiezuo";
            this.checkBoxXiezuo.Size = new System.Drawing.Size(96, 16);
            this.checkBoxXiezuo.TabIndex = 2;
            this.checkBoxXiezuo.Text = "协作撰文消息";
            this.checkBoxXiezuo.UseVisualStyleBackColor = true;
            // 
            // checkBoxSync
            // 
            this.checkBoxSync.AutoSize = true;
            this.checkBoxSync.Checked = true;
            this.checkBoxSync.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxSync.Location = new System.Drawing.Point(142, 9);
            this.checkBoxSync.Name = "checkBoxSync";
            this.checkBoxSync.Size = new System.Drawing.Size(96, 16);
            this.checkBoxSync.TabIndex = 1;
            this.checkBoxSync.Text = "文件共享消息";
            this.checkBoxSync.UseVisualStyleBackColor = true;
            // 
            // checkBoxShare
            // 
            this.checkBoxShare.AutoSize = true;
            this.checkBoxShare.Checked = true;
            this.checkBoxShare.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxShare.Location = new System.Drawing.Point(14, 9);
            this.checkBoxShare.Name = "checkBoxShare";
            this.checkBoxShare.Size = new System.Drawing.Size(96, 16);
            this.checkBoxShare.TabIndex = 0;
            this.checkBoxShare.Text = "文件分享消息";
            this.checkBoxShare.UseVisualStyleBackColor = true;
            // 
            // NoticeListViewNew
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "NoticeListViewNew";
            this.Size = new System.Drawing.Size(278, 450);
            this.Resize += new System.EventHandler(this.NoticeListViewNew_Resize);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private GalroFen.ComView.NorsarelFlowPanel flowLayoutPanel;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox checkBoxOther;
        private System.Windows.Forms.CheckBox checkBoxTask;
        private System.Windows.Forms.CheckBox checkBoxEplib;
        private System.Windows.Forms.CheckBox checkBoxXiezuo;
        private System.Windows.Forms.CheckBox checkBoxSync;
        private System.Windows.Forms.CheckBox checkBoxShare;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private GalroFen.ComView.NorsarelLabel msgSetting;
        private GalroFen.ComView.NorsarelLabel clearAll;
        private GalroFen.ComView.NorsarelLabel readAll;
        private GalroFen.ComView.NorsarelLabel btnClose;
    }
}
