/*
 * A dialog for entering a label name. The create button rejects blank input or input longer than
 * 100 characters, then closes the dialog and passes the trimmed text to DlgCallback together with
 * DialogType. The cancel button only closes the dialog and makes no callback.
 */
using System.Windows.Forms;
using System;
using System.Drawing;

namespace MobileCloud.Dialog
{
    public class LabelNewDialog : BasicDialog
    {
        #region
        private System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码
        private System.Windows.Forms.TextBox inputContent;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private ControlExs.MyButton button1;
        private ControlExs.MyButton button2;
/// <summary>
/// 设计器支持所需的方法 - 不要
/// 使用代码编辑器修改此方法的内容。
/// </summary>
        private void InitializeComponent()
        {
            this.inputContent = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.button1 = new ControlExs.MyButton();
            this.button2 = new ControlExs.MyButton();
            this.SuspendLayout();
            // 
            // inputContent
            // 
            this.inputContent.Location = new System.Drawing.Point(83, 61);
            this.inputContent.Name = "inputContent";
            this.inputContent.Size = new System.Drawing.Size(218, 21);
            this.inputContent.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(12, 64);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "标签名称：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.label2.Location = new System.Drawing.Point(83, 89);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(191, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "*使用逗号分隔可同时创建多个标签";
            // 
            // button1
            // 
            this.button1.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.button1.Location = new System.Drawing.Point(226, 134);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 3;
            this.button1.Text = "取消";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.button2.Location = new System.Drawing.Point(145, 134);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 4;
            this.button2.Text = "创建";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // LabelNewDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(320, 165);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.inputContent);
            this.Name = "LabelNewDialog";
            this.Text = "新建标签";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        #endregion
        public LabelNewDialog()
        {
            InitializeComponent();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // Input made only of whitespace counts as empty and keeps the dialog open.
            if (string.IsNullOrEmpty(InputContent) || InputContent.Trim() == "")
            {
                Util.ShowMessageBox("请输入标签名称", ControlExs.MyMessageBoxIcon.Warning, this);
                return;
            }

            // The length is checked before trimming, so 101 characters that include padding spaces
            // are still rejected; the box is then cleared and focused again.
            if (InputContent.Length > 100)
            {
                Util.ShowMessageBox("标签名称太长，请重新输入", ControlExs.MyMessageBoxIcon.Warning, this);
                this.inputContent.Text = "";
                this.inputContent.Focus();
                return;
            }

            DialogResult = DialogResult.OK;
            // The trimmed text is read before Close, and the callback runs only after the dialog
            // has closed. For example, "  a,b " is passed on as "a,b".
            string content = this.inputContent.Text.Trim();
            Close();
            DlgCallback.DialogCallback(DialogType, DialogResult.OK, content);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        public string InputContent
        {
            get
            {
                return this.inputContent.Text;
            }
        }
    }
}
