namespace MobileCloud.EnterpriseLibrary
{
    partial class ApplicationDetailDialog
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
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.textApplyer = new System.Windows.Forms.RichTextBox();
            this.textApplyTime = new System.Windows.Forms.RichTextBox();
            this.textApplyReason = new System.Windows.Forms.RichTextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.flowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.btnAction = new ControlExs.MyButton();
            this.btnCancel = new ControlExs.MyButton();
            this.btnGetFile = new ControlExs.MyButton();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(15, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(47, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "申请者:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(15, 67);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(59, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "申请时间:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Location = new System.Drawing.Point(15, 94);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(59, 12);
            this.label3.TabIndex = 2;
            this.label3.Text = "申请理由:";
            // 
            // textApplyer
            // 
            this.textApplyer.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textApplyer.Location = new System.Drawing.Point(78, 37);
            this.textApplyer.Name = "textApplyer";
            this.textApplyer.Size = new System.Drawing.Size(253, 21);
            this.textApplyer.TabIndex = 3;
            this.textApplyer.Text = "";
            // 
            // textApplyTime
            // 
            this.textApplyTime.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textApplyTime.Location = new System.Drawing.Point(78, 64);
            this.textApplyTime.Name = "textApplyTime";
            this.textApplyTime.Size = new System.Drawing.Size(253, 21);
            this.textApplyTime.TabIndex = 4;
            this.textApplyTime.Text = "";
            // 
            // textApplyReason
            // 
            this.textApplyReason.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textApplyReason.Location = new System.Drawing.Point(78, 94);
            this.textApplyReason.Name = "textApplyReason";
            this.textApplyReason.Size = new System.Drawing.Size(253, 76);
            this.textApplyReason.TabIndex = 5;
            this.textApplyReason.Text = "";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Location = new System.Drawing.Point(15, 182);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(59, 12);
            this.label4.TabIndex = 6;
            this.label4.Text = "申请文档:";
            // 
            // flowLayoutPanel
            // 
            this.flowLayoutPanel.AutoScroll = true;
            this.flowLayoutPanel.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel.Location = new System.Drawing.Point(78, 177);
            this.flowLayoutPanel.Name = "flowLayoutPanel";
            this.flowLayoutPanel.Size = new System.Drawing.Size(253, 99);
            this.flowLayoutPanel.TabIndex = 7;
            this.flowLayoutPanel.WrapContents = false;
            // 
            // btnAction
            // 
            this.btnAction.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btnAction.Location = new System.Drawing.Point(17, 298);
            this.btnAction.Name = "btnAction";
            this.btnAction.Size = new System.Drawing.Size(75, 23);
            this.btnAction.TabIndex = 43;
            this.btnAction.Text = "审核";
            this.btnAction.UseVisualStyleBackColor = true;
            this.btnAction.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btnCancel.Location = new System.Drawing.Point(275, 298);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(56, 23);
            this.btnCancel.TabIndex = 42;
            this.btnCancel.Text = "关闭";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnGetFile
            // 
            this.btnGetFile.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btnGetFile.Location = new System.Drawing.Point(138, 298);
            this.btnGetFile.Name = "btnGetFile";
            this.btnGetFile.Size = new System.Drawing.Size(75, 23);
            this.btnGetFile.TabIndex = 44;
            this.btnGetFile.Text = "提取文档";
            this.btnGetFile.UseVisualStyleBackColor = true;
            this.btnGetFile.Visible = false;
            this.btnGetFile.Click += new System.EventHandler(this.btnGetFile_Click);
            // 
            // ApplicationDetailDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(350, 329);
            this.Controls.Add(this.btnGetFile);
            this.Controls.Add(this.btnAction);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.flowLayoutPanel);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.textApplyReason);
            this.Controls.Add(this.textApplyTime);
            this.Controls.Add(this.textApplyer);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Name = "ApplicationDetailDialog";
            this.Text = "申请详情";
            this.Load += new System.EventHandler(this.ApplicationDetailDialog_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.RichTextBox textApplyer;
        private System.Windows.Forms.RichTextBox textApplyTime;
        private System.Windows.Forms.RichTextBox textApplyReason;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel;
        private ControlExs.MyButton btnAction;
        private ControlExs.MyButton btnCancel;
        private ControlExs.MyButton btnGetFile;
    }
}
