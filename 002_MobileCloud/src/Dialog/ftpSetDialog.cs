/*
 * Shows a dialog that collects sharing options for an FTP link: the access mode, an optional visit
 * count and visit deadline and, in the upload-and-download mode, an upload password and upload
 * deadline. Callers first call SetFtpType and SetInitData. On confirm, setData validates the input
 * and copies the control state into string fields that the properties expose. btnOk_Click then
 * closes the dialog and notifies the callback. The text-change handlers for the count and
 * password, and the visit date-change handler after its first change, tick the matching checkbox
 * so that entering a value turns its option on.
 */
using ControlExs;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace MobileCloud.Dialog
{
    public class ftpSetDialog : BasicDialog
    {
        private IContainer components = null;
        private Label label1;
        private Label label2;
        private RadioButton radioButton1;
        private CheckBox check_visit_count;
        private TextBox text_visit_count;
        private CheckBox check_limit_visit;
        private DateTimePicker dtPicker_limit_visit;
        private CheckBox check_upload_pwd;
        private TextBox text_upload_pwd;
        private CheckBox check_limit_upload;
        private DateTimePicker dtPicker_limit_upload;
        private RadioButton radioButton2;
        private MyButton btnCancel;
        private MyButton btnOk;
        /// <summary>
        /// These fields hold results only after setData succeeds, and an unticked option is stored
        /// as an empty string.
        /// </summary>
        private string readcount;
        private string readdate;
        private string uploadpawd;
        private string uploaddate;
        private string linkType;
        private bool flag;

        protected override void Dispose(bool disposing)
        {
            if ((disposing) && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.check_visit_count = new System.Windows.Forms.CheckBox();
            this.text_visit_count = new System.Windows.Forms.TextBox();
            this.check_limit_visit = new System.Windows.Forms.CheckBox();
            this.dtPicker_limit_visit = new System.Windows.Forms.DateTimePicker();
            this.check_upload_pwd = new System.Windows.Forms.CheckBox();
            this.text_upload_pwd = new System.Windows.Forms.TextBox();
            this.check_limit_upload = new System.Windows.Forms.CheckBox();
            this.dtPicker_limit_upload = new System.Windows.Forms.DateTimePicker();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.btnCancel = new ControlExs.MyButton();
            this.btnOk = new ControlExs.MyButton();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(24, 45);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "权限设置:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(24, 79);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(59, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "安全设置:";
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.BackColor = System.Drawing.Color.Transparent;
            this.radioButton1.Location = new System.Drawing.Point(89, 43);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(59, 16);
            this.radioButton1.TabIndex = 3;
            this.radioButton1.TabStop = true;
            this.radioButton1.Text = "仅下载";
            this.radioButton1.UseVisualStyleBackColor = false;
            this.radioButton1.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
            // 
            // check_visit_count
            // 
            this.check_visit_count.AutoSize = true;
            this.check_visit_count.BackColor = System.Drawing.Color.Transparent;
            this.check_visit_count.Location = new System.Drawing.Point(89, 77);
            this.check_visit_count.Name = "check_visit_count";
            this.check_visit_count.Size = new System.Drawing.Size(72, 16);
            this.check_visit_count.TabIndex = 12;
            this.check_visit_count.Text = "访问次数";
            this.check_visit_count.UseVisualStyleBackColor = false;
            // 
            // text_visit_count
            // 
            this.text_visit_count.Location = new System.Drawing.Point(168, 75);
            this.text_visit_count.Name = "text_visit_count";
            this.text_visit_count.Size = new System.Drawing.Size(158, 21);
            this.text_visit_count.TabIndex = 15;
            this.text_visit_count.TextChanged += new System.EventHandler(this.text_visit_count_TextChanged);
            // 
            // check_limit_visit
            // 
            this.check_limit_visit.AutoSize = true;
            this.check_limit_visit.BackColor = System.Drawing.Color.Transparent;
            this.check_limit_visit.Location = new System.Drawing.Point(89, 105);
            this.check_limit_visit.Name = "check_limit_visit";
            this.check_limit_visit.Size = new System.Drawing.Size(72, 16);
            this.check_limit_visit.TabIndex = 16;
            this.check_limit_visit.Text = "限时访问";
            this.check_limit_visit.UseVisualStyleBackColor = false;
            // 
            // dtPicker_limit_visit
            // 
            this.dtPicker_limit_visit.CustomFormat = "   ";
            this.dtPicker_limit_visit.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtPicker_limit_visit.Location = new System.Drawing.Point(168, 105);
            this.dtPicker_limit_visit.Name = "dtPicker_limit_visit";
            this.dtPicker_limit_visit.Size = new System.Drawing.Size(158, 21);
            this.dtPicker_limit_visit.TabIndex = 17;
            this.dtPicker_limit_visit.ValueChanged += new System.EventHandler(this.dtPicker_limit_visit_ValueChanged);
            // 
            // check_upload_pwd
            // 
            this.check_upload_pwd.AutoSize = true;
            this.check_upload_pwd.BackColor = System.Drawing.Color.Transparent;
            this.check_upload_pwd.Location = new System.Drawing.Point(89, 137);
            this.check_upload_pwd.Name = "check_upload_pwd";
            this.check_upload_pwd.Size = new System.Drawing.Size(72, 16);
            this.check_upload_pwd.TabIndex = 19;
            this.check_upload_pwd.Text = "上传密码";
            this.check_upload_pwd.UseVisualStyleBackColor = false;
            // 
            // text_upload_pwd
            // 
            this.text_upload_pwd.Location = new System.Drawing.Point(168, 135);
            this.text_upload_pwd.Name = "text_upload_pwd";
            this.text_upload_pwd.PasswordChar = '*';
            this.text_upload_pwd.Size = new System.Drawing.Size(158, 21);
            this.text_upload_pwd.TabIndex = 20;
            this.text_upload_pwd.TextChanged += new System.EventHandler(this.text_upload_pwd_TextChanged);
            // 
            // check_limit_upload
            // 
            this.check_limit_upload.AutoSize = true;
            this.check_limit_upload.BackColor = System.Drawing.Color.Transparent;
            this.check_limit_upload.Location = new System.Drawing.Point(89, 169);
            this.check_limit_upload.Name = "check_limit_upload";
            this.check_limit_upload.Size = new System.Drawing.Size(72, 16);
            this.check_limit_upload.TabIndex = 21;
            this.check_limit_upload.Text = "限时上传";
            this.check_limit_upload.UseVisualStyleBackColor = false;
            // 
            // dtPicker_limit_upload
            // 
            this.dtPicker_limit_upload.CustomFormat = "    ";
            this.dtPicker_limit_upload.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtPicker_limit_upload.Location = new System.Drawing.Point(168, 164);
            this.dtPicker_limit_upload.Name = "dtPicker_limit_upload";
            this.dtPicker_limit_upload.Size = new System.Drawing.Size(158, 21);
            this.dtPicker_limit_upload.TabIndex = 22;
            this.dtPicker_limit_upload.ValueChanged += new System.EventHandler(this.dtPicker_limit_upload_ValueChanged);
            // 
            // radioButton2
            // 
            this.radioButton2.AutoSize = true;
            this.radioButton2.BackColor = System.Drawing.Color.Transparent;
            this.radioButton2.Location = new System.Drawing.Point(227, 43);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(71, 16);
            this.radioButton2.TabIndex = 24;
            this.radioButton2.TabStop = true;
            this.radioButton2.Text = "上传下载";
            this.radioButton2.UseVisualStyleBackColor = false;
            this.radioButton2.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
            // 
            // btnCancel
            // 
            this.btnCancel.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btnCancel.Location = new System.Drawing.Point(276, 206);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 25;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btnOk.Location = new System.Drawing.Point(185, 206);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 26;
            this.btnOk.Text = "下一步";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // ftpSetDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(369, 237);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.radioButton2);
            this.Controls.Add(this.dtPicker_limit_upload);
            this.Controls.Add(this.check_limit_upload);
            this.Controls.Add(this.text_upload_pwd);
            this.Controls.Add(this.check_upload_pwd);
            this.Controls.Add(this.dtPicker_limit_visit);
            this.Controls.Add(this.check_limit_visit);
            this.Controls.Add(this.text_visit_count);
            this.Controls.Add(this.check_visit_count);
            this.Controls.Add(this.radioButton1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Name = "ftpSetDialog";
            this.Text = "高级选项";
            this.Load += new System.EventHandler(this.ftpSetDialog_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        
        public string Readcount
        {
            get { return readcount; }
            set { readcount = value; }
        }

        public string Readdate
        {
            get { return readdate; }
            set { readdate = value; }
        }

        public string Uploadpawd
        {
            get { return uploadpawd; }
            set { uploadpawd = value; }
        }

        public string Uploaddate
        {
            get { return uploaddate; }
            set { uploaddate = value; }
        }

        public string LinkType
        {
            get { return linkType; }
            set { linkType = value; }
        }

        public ftpSetDialog(bool flag)
        {
            this.InitializeComponent();
            this.flag = flag;
            // When flag is true the OK button shows a confirm label instead of the next-step text.
            if (flag)
            {
                this.btnOk.Text = "确定";
            }
            // The upload controls start hidden and only radioButton2_CheckedChanged shows them.
            check_upload_pwd.Visible = false;
            check_limit_upload.Visible = false;
            text_upload_pwd.Visible = false;
            dtPicker_limit_upload.Visible = false;
        }

        public void SetFtpType(bool isFile)
        {
            // File links cannot choose the upload-and-download mode.
            this.radioButton2.Enabled = !isFile;
        }
        public void SetInitData(FTPInfo ftpInfo)
        {
            if (ftpInfo == null) return;
            // A LinkType of "1" selects download-only, and any other value, null included, selects
            // the second mode, whose CheckedChanged handler reveals the upload controls.
            if (string.Equals(ftpInfo.LinkType, "1"))
            {
                radioButton1.Checked = true;
                radioButton2.Checked = false;
            }
            else
            {
                radioButton1.Checked = false;
                radioButton2.Checked = true;
            }
            // Each non-empty stored value ticks its option and fills its control, while empty
            // values leave the controls unchanged.
            if (!string.IsNullOrEmpty(ftpInfo.Readcount))
            {
                check_visit_count.Checked = true;
                text_visit_count.Text = ftpInfo.Readcount;
            }
            if (!string.IsNullOrEmpty(ftpInfo.Readdate))
            {
                check_limit_visit.Checked = true;
                dtPicker_limit_visit.Text = ftpInfo.Readdate;
            }
            if (!string.IsNullOrEmpty(ftpInfo.Uploadpawd))
            {
                check_upload_pwd.Checked = true;
                text_upload_pwd.Text = ftpInfo.Uploadpawd;
            }
            if (!string.IsNullOrEmpty(ftpInfo.Uploaddate))
            {
                check_limit_upload.Checked = true;
                dtPicker_limit_upload.Text = ftpInfo.Uploaddate;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            check_upload_pwd.Visible = false;
            check_limit_upload.Visible = false;
            text_upload_pwd.Visible = false;
            dtPicker_limit_upload.Visible = false;
        }

        private void radioButton2_CheckedChanged(object sender, EventArgs e)
        {
            check_upload_pwd.Visible = true;
            check_limit_upload.Visible = true;
            text_upload_pwd.Visible = true;
            dtPicker_limit_upload.Visible = true;
        }


        private bool setData()
        {
            if (check_visit_count.Checked)
            {
                // The pattern accepts digits with at least one non-zero digit, and the length
                // check caps the input at three characters, so "007" passes, "0" fails and "1000"
                // fails on length.
                if (!Regex.IsMatch(text_visit_count.Text, @"^[0-9]*[1-9][0-9]*$") || text_visit_count.Text.Length > 3)
                {
                    Util.ShowMessageBox("访问次数必须填大于0的整数且不能超过3位，请重新输入！", MyMessageBoxIcon.Error, this);
                    text_visit_count.Focus();
                    return false;
                }
            }
            // Only the length is checked, so a ticked but empty password is accepted.
            if (check_upload_pwd.Checked && text_upload_pwd.Text.Length > 20)
            {
                Util.ShowMessageBox("访问密码字符长度不能超过20位，请重新输入！", MyMessageBoxIcon.Error, this);
                text_upload_pwd.Focus();
                return false;
            }
            this.readcount = check_visit_count.Checked ? this.text_visit_count.Text : "";
            // The picker text is in yyyy-MM-dd format, and the appended time makes the deadline
            // last until the end of that day.
            this.readdate = check_limit_visit.Checked ? this.dtPicker_limit_visit.Text + " 23:59:59" : "";
            this.uploadpawd = check_upload_pwd.Checked ? this.text_upload_pwd.Text : "";
            this.uploaddate = check_limit_upload.Checked ? this.dtPicker_limit_upload.Text + " 23:59:59" : "";
            // "2" means upload-and-download and "1" means download-only, the same codes
            // SetInitData reads.
            this.linkType = radioButton2.Checked ? "2" : "1";
            return true;
        }
        private void btnOk_Click(object sender, EventArgs e)
        {
            if (setData())
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
                // The callback receives the tags and the dialog itself, so it can read the result
                // properties.
                if (DlgCallback != null)
                {
                    this.DlgCallback.DialogCallback(this.DialogType, DialogResult.OK, new object[] { this.GetTags(), this });
                }
            }
        }
        /// <summary>
        /// This flag makes the first ValueChanged of the visit picker only switch its format
        /// without ticking check_limit_visit.
        /// </summary>
        private bool isFirst = true;
        private void dtPicker_limit_visit_ValueChanged(object sender, EventArgs e)
        {
            // The designer format of spaces shows the picker blank, and the date becomes visible
            // only once the value changes.
            dtPicker_limit_visit.CustomFormat = "yyyy-MM-dd";
            if (isFirst)
            {
                this.isFirst = false;
            }
            else
            {
                // After the first change, a non-empty date text ticks the visit deadline option.
                this.check_limit_visit.Checked = !string.IsNullOrEmpty(dtPicker_limit_visit.Text);
            }
        }

        private void dtPicker_limit_upload_ValueChanged(object sender, EventArgs e)
        {
            // The upload picker only switches format and never ticks check_limit_upload.
            dtPicker_limit_upload.CustomFormat = "yyyy-MM-dd";
        }

        private void text_upload_pwd_TextChanged(object sender, EventArgs e)
        {
            this.check_upload_pwd.Checked = !string.IsNullOrEmpty(text_upload_pwd.Text);
        }

        private void ftpSetDialog_Load(object sender, EventArgs e)
        {
            // Setting MinDate to the current time stops either deadline from being picked in the
            // past.
            dtPicker_limit_upload.MinDate = DateTime.Now;
            dtPicker_limit_visit.MinDate = DateTime.Now;
        }

        private void text_visit_count_TextChanged(object sender, EventArgs e)
        {
            // Typing a count ticks the option and clearing the box unticks it.
            this.check_visit_count.Checked = !string.IsNullOrEmpty(text_visit_count.Text);
        }
    }
}
