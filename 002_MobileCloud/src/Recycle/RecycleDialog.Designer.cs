namespace MobileCloud.Recycle
{
    partial class RecycleDialog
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecycleDialog));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.startDatePicker = new System.Windows.Forms.DateTimePicker();
            this.label3 = new System.Windows.Forms.Label();
            this.endDatePicker = new System.Windows.Forms.DateTimePicker();
            this.okbtn = new ControlExs.MyButton();
            this.btnCancel = new ControlExs.MyButton();
            this.skinPanelSearch = new CCWin.SkinControl.SkinPanel();
            this.btn_select_user = new CCWin.SkinControl.SkinButton();
            this.userText = new CCWin.SkinControl.WaterTextBox();
            this.skinPanelSearch.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(11, 64);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "删除者：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(10, 100);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "起止日期：";
            // 
            // startDatePicker
            // 
            this.startDatePicker.CustomFormat = " ";
            this.startDatePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.startDatePicker.Location = new System.Drawing.Point(76, 97);
            this.startDatePicker.Name = "startDatePicker";
            this.startDatePicker.Size = new System.Drawing.Size(158, 21);
            this.startDatePicker.TabIndex = 16;
            this.startDatePicker.CloseUp += new System.EventHandler(this.startDatePicker_CloseUp);
            this.startDatePicker.ValueChanged += new System.EventHandler(this.startDatePicker_ValueChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Location = new System.Drawing.Point(236, 96);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(23, 12);
            this.label3.TabIndex = 17;
            this.label3.Text = "___";
            // 
            // endDatePicker
            // 
            this.endDatePicker.CustomFormat = " ";
            this.endDatePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.endDatePicker.Location = new System.Drawing.Point(260, 96);
            this.endDatePicker.Name = "endDatePicker";
            this.endDatePicker.Size = new System.Drawing.Size(158, 21);
            this.endDatePicker.TabIndex = 18;
            this.endDatePicker.CloseUp += new System.EventHandler(this.endDatePicker_CloseUp);
            this.endDatePicker.ValueChanged += new System.EventHandler(this.endDatePicker_ValueChanged);
            // 
            // okbtn
            // 
            this.okbtn.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.okbtn.Location = new System.Drawing.Point(258, 160);
            this.okbtn.Name = "okbtn";
            this.okbtn.Size = new System.Drawing.Size(75, 23);
            this.okbtn.TabIndex = 19;
            this.okbtn.Text = "确定";
            this.okbtn.UseVisualStyleBackColor = true;
            this.okbtn.Click += new System.EventHandler(this.okbtn_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btnCancel.Location = new System.Drawing.Point(344, 160);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 21;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // skinPanelSearch
            // 
            this.skinPanelSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.skinPanelSearch.BackColor = System.Drawing.Color.White;
            this.skinPanelSearch.BackRectangle = new System.Drawing.Rectangle(5, 5, 5, 5);
            this.skinPanelSearch.Controls.Add(this.btn_select_user);
            this.skinPanelSearch.Controls.Add(this.userText);
            this.skinPanelSearch.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.skinPanelSearch.DownBack = ((System.Drawing.Image)(resources.GetObject("skinPanelSearch.DownBack")));
            this.skinPanelSearch.Location = new System.Drawing.Point(76, 59);
            this.skinPanelSearch.MouseBack = ((System.Drawing.Image)(resources.GetObject("skinPanelSearch.MouseBack")));
            this.skinPanelSearch.Name = "skinPanelSearch";
            this.skinPanelSearch.NormlBack = ((System.Drawing.Image)(resources.GetObject("skinPanelSearch.NormlBack")));
            this.skinPanelSearch.Palace = true;
            this.skinPanelSearch.Size = new System.Drawing.Size(339, 21);
            this.skinPanelSearch.TabIndex = 134;
            // 
            // btn_select_user
            // 
            this.btn_select_user.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_select_user.BackColor = System.Drawing.Color.Transparent;
            this.btn_select_user.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(97)))), ((int)(((byte)(159)))), ((int)(((byte)(215)))));
            this.btn_select_user.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.btn_select_user.DownBack = null;
            this.btn_select_user.DrawType = CCWin.SkinControl.DrawStyle.Img;
            this.btn_select_user.Image = global::MobileCloud.Properties.Resources.search;
            this.btn_select_user.Location = new System.Drawing.Point(316, 2);
            this.btn_select_user.MouseBack = null;
            this.btn_select_user.Name = "btn_select_user";
            this.btn_select_user.NormlBack = null;
            this.btn_select_user.Size = new System.Drawing.Size(20, 18);
            this.btn_select_user.TabIndex = 131;
            this.btn_select_user.UseVisualStyleBackColor = false;
            this.btn_select_user.Click += new System.EventHandler(this.btn_select_user_Click);
            // 
            // userText
            // 
            this.userText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.userText.BackColor = System.Drawing.Color.White;
            this.userText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.userText.Enabled = false;
            this.userText.Font = new System.Drawing.Font("宋体", 10F);
            this.userText.HideSelection = false;
            this.userText.Location = new System.Drawing.Point(6, 3);
            this.userText.Name = "userText";
            this.userText.Size = new System.Drawing.Size(304, 16);
            this.userText.TabIndex = 130;
            this.userText.WaterColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.userText.WaterText = "";
            this.userText.WordWrap = false;
            // 
            // RecycleDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(427, 190);
            this.Controls.Add(this.skinPanelSearch);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.okbtn);
            this.Controls.Add(this.endDatePicker);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.startDatePicker);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Name = "RecycleDialog";
            this.Text = "文件筛选";
            this.skinPanelSearch.ResumeLayout(false);
            this.skinPanelSearch.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DateTimePicker startDatePicker;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.DateTimePicker endDatePicker;
        private ControlExs.MyButton okbtn;
        private ControlExs.MyButton btnCancel;
        private CCWin.SkinControl.SkinPanel skinPanelSearch;
        private CCWin.SkinControl.SkinButton btn_select_user;
        private CCWin.SkinControl.WaterTextBox userText;
    }
}
