namespace MobileCloud.Com
{
    partial class SearchSetting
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
            this.radioAllDocument = new System.Windows.Forms.RadioButton();
            this.radioMainKey = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.checkCreator = new System.Windows.Forms.CheckBox();
            this.checkUpdateTime = new System.Windows.Forms.CheckBox();
            this.dtPickerStartdate = new System.Windows.Forms.DateTimePicker();
            this.textCreator = new System.Windows.Forms.TextBox();
            this.btnHide = new ControlExs.MyButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.dtPickerEnddate = new System.Windows.Forms.DateTimePicker();
            this.checkBoxResultSearch = new System.Windows.Forms.CheckBox();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // radioAllDocument
            // 
            this.radioAllDocument.AutoSize = true;
            this.radioAllDocument.Location = new System.Drawing.Point(109, 7);
            this.radioAllDocument.Name = "radioAllDocument";
            this.radioAllDocument.Size = new System.Drawing.Size(71, 16);
            this.radioAllDocument.TabIndex = 0;
            this.radioAllDocument.TabStop = true;
            this.radioAllDocument.Text = "全文检索";
            this.radioAllDocument.UseVisualStyleBackColor = true;
            this.radioAllDocument.CheckedChanged += new System.EventHandler(this.radioAllDocument_CheckedChanged);
            // 
            // radioMainKey
            // 
            this.radioMainKey.AutoSize = true;
            this.radioMainKey.Checked = true;
            this.radioMainKey.Location = new System.Drawing.Point(9, 7);
            this.radioMainKey.Name = "radioMainKey";
            this.radioMainKey.Size = new System.Drawing.Size(83, 16);
            this.radioMainKey.TabIndex = 1;
            this.radioMainKey.TabStop = true;
            this.radioMainKey.Text = "关键字检索";
            this.radioMainKey.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.ButtonShadow;
            this.panel1.Location = new System.Drawing.Point(0, 51);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(245, 1);
            this.panel1.TabIndex = 2;
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Checked = true;
            this.radioButton1.Location = new System.Drawing.Point(3, 3);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(71, 16);
            this.radioButton1.TabIndex = 3;
            this.radioButton1.TabStop = true;
            this.radioButton1.Text = "模糊搜索";
            this.radioButton1.UseVisualStyleBackColor = true;
            // 
            // radioButton2
            // 
            this.radioButton2.AutoSize = true;
            this.radioButton2.Location = new System.Drawing.Point(80, 3);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(71, 16);
            this.radioButton2.TabIndex = 4;
            this.radioButton2.TabStop = true;
            this.radioButton2.Text = "精确搜索";
            this.radioButton2.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.FromArgb(164, 222, 255);
            this.label1.Location = new System.Drawing.Point(9, 58);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 5;
            this.label1.Text = "查询方式";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.Color.FromArgb(164, 222, 255);
            this.label2.Location = new System.Drawing.Point(9, 107);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 6;
            this.label2.Text = "结果匹配";
            // 
            // checkCreator
            // 
            this.checkCreator.AutoSize = true;
            this.checkCreator.Location = new System.Drawing.Point(10, 138);
            this.checkCreator.Name = "checkCreator";
            this.checkCreator.Size = new System.Drawing.Size(60, 16);
            this.checkCreator.TabIndex = 7;
            this.checkCreator.Text = "创建者";
            this.checkCreator.UseVisualStyleBackColor = true;
            // 
            // checkUpdateTime
            // 
            this.checkUpdateTime.AutoSize = true;
            this.checkUpdateTime.Location = new System.Drawing.Point(10, 176);
            this.checkUpdateTime.Name = "checkUpdateTime";
            this.checkUpdateTime.Size = new System.Drawing.Size(72, 16);
            this.checkUpdateTime.TabIndex = 8;
            this.checkUpdateTime.Text = "修改时间";
            this.checkUpdateTime.UseVisualStyleBackColor = true;
            // 
            // dtPickerStartdate
            // 
            this.dtPickerStartdate.CustomFormat = "yyyy-MM-dd HH:mm:ss";
            this.dtPickerStartdate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtPickerStartdate.Location = new System.Drawing.Point(80, 172);
            this.dtPickerStartdate.Name = "dtPickerStartdate";
            this.dtPickerStartdate.Size = new System.Drawing.Size(156, 21);
            this.dtPickerStartdate.TabIndex = 14;
            // 
            // textCreator
            // 
            this.textCreator.Location = new System.Drawing.Point(81, 134);
            this.textCreator.Name = "textCreator";
            this.textCreator.Size = new System.Drawing.Size(155, 21);
            this.textCreator.TabIndex = 13;
            // 
            // btnHide
            // 
            this.btnHide.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btnHide.Location = new System.Drawing.Point(10, 237);
            this.btnHide.Name = "btnHide";
            this.btnHide.Size = new System.Drawing.Size(57, 23);
            this.btnHide.TabIndex = 12;
            this.btnHide.Text = "收起";
            this.btnHide.UseVisualStyleBackColor = true;
            this.btnHide.Click += new System.EventHandler(this.btnHide_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.radioButton1);
            this.panel2.Controls.Add(this.radioButton2);
            this.panel2.Location = new System.Drawing.Point(6, 78);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(200, 21);
            this.panel2.TabIndex = 15;
            // 
            // dtPickerEnddate
            // 
            this.dtPickerEnddate.CustomFormat = "yyyy-MM-dd HH:mm:ss";
            this.dtPickerEnddate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtPickerEnddate.Location = new System.Drawing.Point(80, 208);
            this.dtPickerEnddate.Name = "dtPickerEnddate";
            this.dtPickerEnddate.Size = new System.Drawing.Size(156, 21);
            this.dtPickerEnddate.TabIndex = 16;
            // 
            // checkBoxResultSearch
            // 
            this.checkBoxResultSearch.AutoSize = true;
            this.checkBoxResultSearch.Location = new System.Drawing.Point(9, 29);
            this.checkBoxResultSearch.Name = "checkBoxResultSearch";
            this.checkBoxResultSearch.Size = new System.Drawing.Size(120, 16);
            this.checkBoxResultSearch.TabIndex = 17;
            this.checkBoxResultSearch.Text = "在检索结果中查找";
            this.checkBoxResultSearch.UseVisualStyleBackColor = true;
            // 
            // SearchSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.checkBoxResultSearch);
            this.Controls.Add(this.dtPickerEnddate);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.dtPickerStartdate);
            this.Controls.Add(this.textCreator);
            this.Controls.Add(this.btnHide);
            this.Controls.Add(this.checkUpdateTime);
            this.Controls.Add(this.checkCreator);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.radioMainKey);
            this.Controls.Add(this.radioAllDocument);
            this.Name = "SearchSetting";
            this.Size = new System.Drawing.Size(244, 271);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.RadioButton radioAllDocument;
        private System.Windows.Forms.RadioButton radioMainKey;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox checkCreator;
        private System.Windows.Forms.CheckBox checkUpdateTime;
        private System.Windows.Forms.DateTimePicker dtPickerStartdate;
        private System.Windows.Forms.TextBox textCreator;
        private ControlExs.MyButton btnHide;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.DateTimePicker dtPickerEnddate;
        private System.Windows.Forms.CheckBox checkBoxResultSearch;
    }
}
