namespace MobileCloud.Dialog
{
    partial class HistoryVersionDialog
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
            this.label1 = new System.Windows.Forms.Label();
            this.textNum = new System.Windows.Forms.TextBox();
            this.checkNum = new System.Windows.Forms.CheckBox();
            this.btnOk = new ControlExs.MyButton();
            this.versionPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.btnClose = new ControlExs.MyButton();
            this.btnVersionCompare = new ControlExs.MyButton();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.labelFileName = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(108, 380);
            this.label1.Margin = new System.Windows.Forms.Padding(0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 12;
            this.label1.Text = "个历史版本";
            // 
            // textNum
            // 
            this.textNum.Enabled = false;
            this.textNum.Location = new System.Drawing.Point(85, 376);
            this.textNum.Name = "textNum";
            this.textNum.Size = new System.Drawing.Size(20, 21);
            this.textNum.TabIndex = 11;
            this.textNum.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textNum_KeyPress);
            // 
            // checkNum
            // 
            this.checkNum.AutoSize = true;
            this.checkNum.BackColor = System.Drawing.Color.Transparent;
            this.checkNum.Location = new System.Drawing.Point(13, 379);
            this.checkNum.Margin = new System.Windows.Forms.Padding(0);
            this.checkNum.Name = "checkNum";
            this.checkNum.Size = new System.Drawing.Size(72, 16);
            this.checkNum.TabIndex = 10;
            this.checkNum.Text = "最多保存";
            this.checkNum.UseVisualStyleBackColor = false;
            this.checkNum.CheckedChanged += new System.EventHandler(this.checkNum_CheckedChanged);
            // 
            // btnOk
            // 
            this.btnOk.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btnOk.Location = new System.Drawing.Point(387, 376);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(50, 23);
            this.btnOk.TabIndex = 9;
            this.btnOk.Text = "确定";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // versionPanel
            // 
            this.versionPanel.AutoScroll = true;
            this.versionPanel.BackColor = System.Drawing.Color.White;
            this.versionPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.versionPanel.Location = new System.Drawing.Point(2, 60);
            this.versionPanel.Name = "versionPanel";
            this.versionPanel.Size = new System.Drawing.Size(501, 307);
            this.versionPanel.TabIndex = 8;
            this.versionPanel.WrapContents = false;
            // 
            // btnClose
            // 
            this.btnClose.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btnClose.Location = new System.Drawing.Point(443, 376);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(50, 23);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "关闭";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnVersionCompare
            // 
            this.btnVersionCompare.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btnVersionCompare.Location = new System.Drawing.Point(295, 376);
            this.btnVersionCompare.Name = "btnVersionCompare";
            this.btnVersionCompare.Size = new System.Drawing.Size(75, 23);
            this.btnVersionCompare.TabIndex = 6;
            this.btnVersionCompare.Text = "版本比较";
            this.btnVersionCompare.UseVisualStyleBackColor = true;
            this.btnVersionCompare.Visible = false;
            this.btnVersionCompare.Click += new System.EventHandler(this.btnVersionCompare_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Location = new System.Drawing.Point(399, 35);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(29, 12);
            this.label5.TabIndex = 4;
            this.label5.Text = "操作";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Location = new System.Drawing.Point(250, 35);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(41, 12);
            this.label4.TabIndex = 3;
            this.label4.Text = "修改者";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Location = new System.Drawing.Point(98, 35);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 2;
            this.label3.Text = "修改日期";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(16, 35);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "版本号";
            // 
            // labelFileName
            // 
            this.labelFileName.BackColor = System.Drawing.Color.Transparent;
            this.labelFileName.ForeColor = System.Drawing.Color.White;
            this.labelFileName.Location = new System.Drawing.Point(88, 4);
            this.labelFileName.Name = "labelFileName";
            this.labelFileName.Size = new System.Drawing.Size(319, 19);
            this.labelFileName.TabIndex = 1;
            this.labelFileName.Text = "文档名称";
            this.labelFileName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelFileName.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelFileName_MouseDown);
            // 
            // HistoryVersionDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(71)))), ((int)(((byte)(158)))), ((int)(((byte)(211)))));
            this.ClientSize = new System.Drawing.Size(505, 407);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textNum);
            this.Controls.Add(this.checkNum);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.versionPanel);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnVersionCompare);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.labelFileName);
            this.Name = "HistoryVersionDialog";
            this.Text = "历史版本";
            this.Load += new System.EventHandler(this.HistoryVersionDialog_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelFileName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private ControlExs.MyButton btnVersionCompare;
        private ControlExs.MyButton btnClose;
        private System.Windows.Forms.FlowLayoutPanel versionPanel;
        private ControlExs.MyButton btnOk;
        private System.Windows.Forms.CheckBox checkNum;
        private System.Windows.Forms.TextBox textNum;
        private System.Windows.Forms.Label label1;
    }
}
