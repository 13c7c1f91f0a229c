/*
 * A dialog that creates a share link for a set of file ids (type 0) or edits an existing link's
 * settings (type 1), then sends them to the server. The constructor sets up the controls for the
 * chosen type, and for type 1 InitFFTData fills them from the link's JSON. OK checks the visit
 * count and the upload password, builds the setting strings and sends them with NetRequestTask:
 * SaveShareFtp sends them as query parameters, while AlterFFT rewrites the link's JSON and posts
 * all of it. The reply comes back in NetCallback, which closes the dialog and tells DlgCallback
 * when the request succeeds. Change handlers tick each option's check box whenever its text box or
 * date picker holds a value.
 */
using ControlExs;
using MobileCloud.CloudFile;
using Newtonsoft.Json.Linq;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MobileCloud.Dialog
{
    public class CreateFFTDialog : BasicDialog, INetCallback
    {
        /// <summary>
        /// Ids of the files to share, put unencoded into the fileIds query value by SaveShareFtp;
        /// AlterFFT does not read it.
        /// </summary>
        private string fileIds;
        //创建FFT 为 0，配置FFT为 1
        private int dialogType;
        /// <summary>
        /// The link being edited. AlterFFT reads its ObjData without a null check, so type 1 needs
        /// a non-null link, while InitFFTData fills nothing when it is null.
        /// </summary>
        private NorsarelFileInfo currentFFT;
        private IContainer components;
        private Label label2;
        private TextBox text_FFT_name;
        private CheckBox check_allow_upload;
        private TextBox text_upload_pwd;
        private CheckBox check_upload_pwd;
        private DateTimePicker dtPicker_limit_visit;
        private TextBox text_visit_count;
        private CheckBox check_limit_visit;
        private CheckBox check_visit_count;
        private DateTimePicker dtPicker_limit_upload;
        private CheckBox check_limit_upload;
        private MyButton btnPre;
        private MyButton btnCancel;
        private MyButton btnOk;
        /// <summary>
        /// True until the visit picker's ValueChanged first fires; that first change leaves
        /// check_limit_visit as it is.
        /// </summary>
        private bool isFirst = true;
        private Label label3;
        private RadioButton skinRadioButton1;
        private RadioButton skinRadioButton2;
        private Label label1;

        public CreateFFTDialog(string fileIds, int dialogType, NorsarelFileInfo fft = null)
        {
            InitializeComponent();
            this.fileIds = fileIds;
            this.currentFFT = fft;
            this.dialogType = dialogType;

            // Type 1 returns right after InitFFTData, so the code below, which hides the upload
            // controls, runs only for the other types.
            if (dialogType == 1)
            {
                btnPre.Visible = false;
                this.Text = "配置FFT";
                InitFFTData();
                return;
            }
            if (dialogType == 0)
            {
                this.Text = "创建新FFT";
                label1.Visible = text_FFT_name.Visible = check_allow_upload.Visible = true;
            }
            // The upload password and upload date start hidden; check_allow_upload_CheckedChanged
            // shows them once uploads are allowed.
            check_upload_pwd.Visible = false;
            text_upload_pwd.Visible = false;
            check_limit_upload.Visible = false;
            dtPicker_limit_upload.Visible = false;
            if (dialogType == 0)
            {
                btnPre.Visible = false;
            }
        }

        private void InitFFTData()
        {
            if (currentFFT != null)
            {
                if (dialogType == 1)
                {
                    text_FFT_name.Visible = false;
                    label3.Visible = true;
                    check_allow_upload.Visible = false;

                    skinRadioButton1.Visible = true;
                    skinRadioButton2.Visible = true;
                }
                else
                {
                    text_FFT_name.Text = currentFFT.FileName;
                }

                // An empty value means the setting is not in use; for readNumber, "-1" also means
                // there is no count limit.
                string linkType = currentFFT.GetStringValueOfJson("linkType");
                string readPassword = currentFFT.GetStringValueOfJson("readPassword");
                string readNumber = currentFFT.GetStringValueOfJson("readNumber");
                string readValidDate = currentFFT.GetStringValueOfJson("readValidDate");
                string uploadPassword = currentFFT.GetStringValueOfJson("uploadPassword");
                string uploadValidDate = currentFFT.GetStringValueOfJson("uploadValidDate");

                //允许上传，不允许上传
                bool isEditable = linkType.Equals("2");
                // Link type "2" allows uploads and "1" allows downloads only, the same codes
                // SaveShareFtp and AlterFFT send.
                this.check_allow_upload.Checked = isEditable;

                // Checking radio 2 runs its handler, which shows the upload controls; the upload
                // choice can be changed only when FileType is 0.
                skinRadioButton2.Checked = isEditable;
                skinRadioButton2.Enabled = currentFFT.FileType == 0;

                if (!isEditable)
                {
                    check_upload_pwd.Visible = false;
                    text_upload_pwd.Visible = false;
                    check_limit_upload.Visible = false;
                    dtPicker_limit_upload.Visible = false;
                }
                if (!string.IsNullOrEmpty(readNumber) && !readNumber.Equals("-1"))
                {
                    this.check_visit_count.Checked = true;
                    this.text_visit_count.Text = readNumber;
                }
                if (!string.IsNullOrEmpty(readValidDate))
                {
                    this.check_limit_visit.Checked = true;
                    // Setting Value fires the ValueChanged handler, which switches the picker to
                    // yyyy-MM-dd and may re-tick the box.
                    this.dtPicker_limit_visit.Value = DateTime.Parse(readValidDate);
                }
                // Setting the text also runs text_upload_pwd_TextChanged, which ticks the box for
                // any non-empty password.
                if (!string.IsNullOrEmpty(uploadPassword))
                {
                    this.check_upload_pwd.Checked = true;
                    this.text_upload_pwd.Text = uploadPassword;
                }
                if (!string.IsNullOrEmpty(uploadValidDate))
                {
                    this.check_limit_upload.Checked = true;
                    this.dtPicker_limit_upload.Value = DateTime.Parse(uploadValidDate);
                    // MinDate is set to the stored date so that the stored value stays valid in
                    // the picker; CreateFFTDialog_Load later raises MinDate to the current time.
                    this.dtPicker_limit_upload.MinDate = this.dtPicker_limit_upload.Value;
                }
            }
        }

        /// <summary>
        /// Closes with DialogResult.No and reports No to DlgCallback. The constructor hides this
        /// button for types 0 and 1, so it is shown only for other types.
        /// </summary>
        private void btnPre_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.No;
            this.Close();
            if (this.DlgCallback != null)
            {
                this.DlgCallback.DialogCallback(this.DialogType, DialogResult.No);
            }
        }

        /// <summary>
        /// Type 1 edits the current link; every other type creates a new one.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            if (this.dialogType == 1)
            {
                AlterFFT();
            }
            else
            {
                SaveShareFtp();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Shows the upload password and upload date options only while uploads are allowed.
        /// </summary>
        private void check_allow_upload_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox checkbox = sender as CheckBox;
            this.check_upload_pwd.Visible = checkbox.Checked;
            this.text_upload_pwd.Visible = checkbox.Checked;
            this.check_limit_upload.Visible = checkbox.Checked;
            this.dtPicker_limit_upload.Visible = checkbox.Checked;
        }

        /// <summary>
        /// Creates a new link. The name and the upload password are URL-encoded, so a name holding
        /// '&amp;' or '=' stays one parameter.
        /// </summary>
        private void SaveShareFtp()
        {
            if (string.IsNullOrEmpty(this.text_FFT_name.Text))
            {
                Util.ShowMessageBox("请输入FFT名字", MyMessageBoxIcon.Warning, this);
                return;
            }
            if (this.check_visit_count.Checked)
            {
                // The pattern needs all digits and at least one nonzero digit. So "120" and "007"
                // pass, and "0" and "000" fail; with the three-character cap, 1 to 999 get
                // through.
                bool verify = System.Text.RegularExpressions.Regex.IsMatch(text_visit_count.Text, "^[0-9]*[1-9][0-9]*$");
                if (!verify || this.text_visit_count.Text.Length > 3)
                {
                    Util.ShowMessageBox("访问次数必须填大于0的整数且不能超过3位，请重新输入！", MyMessageBoxIcon.Warning, this);
                    this.text_visit_count.Focus();
                    return;
                }
            }
            if (this.check_upload_pwd.Checked)
            {
                if (this.text_upload_pwd.Text.Length > 20)
                {
                    Util.ShowMessageBox("访问密码字符长度不能超过20位，请重新输入！", MyMessageBoxIcon.Warning, this);
                    this.text_upload_pwd.Focus();
                    return;
                }
            }
            // Options that are not ticked are sent as empty strings.
            string readPassWd = "";
            string readCount = this.check_visit_count.Checked ? this.text_visit_count.Text : "";
            // A picked date shows as yyyy-MM-dd, and adding " 23:59:59" makes the limit run to the
            // end of that day, for example "yyyy-MM-dd 23:59:59".
            string readDate = this.check_limit_visit.Checked ? this.dtPicker_limit_visit.Text + " 23:59:59" : "";
            string updatePassWd = this.check_upload_pwd.Checked ? this.text_upload_pwd.Text : "";
            string updateDate = this.check_limit_upload.Checked ? this.dtPicker_limit_upload.Text + " 23:59:59" : "";
            string linkType = "";
            if(dialogType == 1)
            {
                linkType = ((skinRadioButton2.Checked) ? "2" : "1");
            }
            else
            {
                linkType = this.check_allow_upload.Checked ? "2" : "1";
            }
            // NetCallback matches request type 143 to close the dialog when the request succeeds.
            NetRequestTask networkTask = new NetRequestTask(143, this, null);
            string browserID = Program.MainController.UserInfo.FileId;
            string strUrl = "";
            string param = "";
            // DOMAIN_FLAG picks the base address: Pre_adress plus the user's FileId plus
            // DOMAIN_FRE, or else UI.BasicUrl. The path and the parameters are the same in both
            // branches.
            if (Program.DOMAIN_FLAG)
            {
                strUrl = Program.Pre_adress + browserID + Program.DOMAIN_FRE + "/share/saveShareFtp?"
                    + "fileIds=" + fileIds + Util.GetUserMustIds(Program.MainController.UserInfo);
                param = "&ftpName=" + Util.UrlEncodeUTF8(this.text_FFT_name.Text) + "&readPassWd=" + readPassWd + "&readCount=" + readCount
                                         + "&readDate=" + readDate + "&updatePassWd=" + Util.UrlEncodeUTF8(updatePassWd) + "&updateDate=" + updateDate
                                         + "&linkType=" + linkType;
            }
            else
            {
                strUrl = Program.UI.BasicUrl + "/share/saveShareFtp?"
                    + "fileIds=" + fileIds + Util.GetUserMustIds(Program.MainController.UserInfo);

                param  = "&ftpName=" + Util.UrlEncodeUTF8(this.text_FFT_name.Text) + "&readPassWd=" + readPassWd + "&readCount=" + readCount
                                         + "&readDate=" + readDate + "&updatePassWd=" + Util.UrlEncodeUTF8(updatePassWd) + "&updateDate=" + updateDate
                                         + "&linkType=" + linkType;
            }
            networkTask.Execute(strUrl, param, true);
        }

        /// <summary>
        /// Checks the count and the password as SaveShareFtp does, but writes the settings into the
        /// link's own JSON and posts that whole object, URL-encoded, as outerLinkInfo.
        /// </summary>
        private void AlterFFT()
        {
            string readPassWd = "";
            string readCount = "";
            if (this.check_visit_count.Checked)
            {
                //判断是否只是数字，并且最长字符不超过三位
                bool verify = System.Text.RegularExpressions.Regex.IsMatch(text_visit_count.Text, "^[0-9]*[1-9][0-9]*$");

                if (!verify || this.text_visit_count.Text.Length > 3)
                {
                    Util.ShowMessageBox("访问次数必须填大于0的整数且不能超过3位，请重新输入！", MyMessageBoxIcon.Warning, this);
                    this.text_visit_count.Focus();
                    return;
                }
                readCount = this.text_visit_count.Text;
            }
            string readDate = this.check_limit_visit.Checked ? (this.dtPicker_limit_visit.Text + " 23:59:59") : "";
            string updatePassWd = "";
            if (this.check_upload_pwd.Checked)
            {
                if (this.text_upload_pwd.Text.Length > 20)
                {
                    Util.ShowMessageBox("访问密码字符长度不能超过20位，请重新输入！", MyMessageBoxIcon.Warning, this);
                    this.text_upload_pwd.Focus();
                    return;
                }
                updatePassWd = this.text_upload_pwd.Text;
            }
            string updateDate = this.check_limit_upload.Checked ? (this.dtPicker_limit_upload.Text + " 23:59:59") : "";
            string linkType = "";
            if (dialogType == 1)
            {
                linkType = ((skinRadioButton2.Checked) ? "2" : "1");
            }
            else
            {
                linkType = this.check_allow_upload.Checked ? "2" : "1";
            }
            JObject ftps = currentFFT.ObjData;
            // Each key is removed before it is added, because JObject.Add throws when the key
            // already exists.
            ftps.Remove("readNumber");
            ftps.Remove("readPassword");
            ftps.Remove("readValidDate");
            ftps.Remove("readNumber");
            ftps.Remove("uploadPassword");
            ftps.Remove("uploadValidDate");
            ftps.Remove("linkType");
            ftps.Add("readNumber", readCount);
            ftps.Add("readPassword", readPassWd);
            ftps.Add("readValidDate", readDate);
            ftps.Add("uploadPassword", updatePassWd);
            ftps.Add("uploadValidDate", updateDate);
            ftps.Add("linkType", linkType);
            
            string browserID = Program.MainController.UserInfo.FileId;
            string strUrl = "";
            string param = "";
            if (Program.DOMAIN_FLAG)
            {
                strUrl = Program.Pre_adress + browserID + Program.DOMAIN_FRE + "/share/updateShareFtp" + Util.GetOnlyUserMustIds(Program.MainController.UserInfo);
                param = "&outerLinkInfo=" + Util.UrlEncodeUTF8(ftps.ToString());
            }
            else
            {
                strUrl = Program.UI.BasicUrl + "/share/updateShareFtp" + Util.GetOnlyUserMustIds(Program.MainController.UserInfo);
                param = "&outerLinkInfo=" + Util.UrlEncodeUTF8(ftps.ToString());
            }
            // Request type 181 is the second type NetCallback accepts as a finished save.
            NetRequestTask networkTask = new NetRequestTask(181, this, null);
            networkTask.Execute(strUrl, param, true);
        }

        /// <summary>
        /// param[0] holds the reply text. An empty reply is ignored and the dialog stays open. A
        /// reply whose "success" is false shows its "msg" and keeps the dialog open so the user can
        /// retry.
        /// </summary>
        public void NetCallback(int requestType, params object[] param)
        {
            string result = param[0] as string;
            if (string.IsNullOrEmpty(result))
            {
                return;
            }
            JObject jsonResult = JObject.Parse(result);
            bool success = Convert.ToBoolean(Util.GetJsonValue(jsonResult.Children(), "success"));
            string errorMSG = Util.GetJsonValue(jsonResult.Children(), "msg");
            if (!success)
            {
                Util.ShowMessageBox("操作失败：" + errorMSG, MyMessageBoxIcon.Warning, this);
                return;
            }

            if (requestType == 143 || requestType == 181)
            {
                if (success)
                {
                    this.Close();
                    if(DlgCallback != null)
                    {
                        DlgCallback.DialogCallback(this.DialogType, DialogResult.OK);
                    }
                }
            }
        }

        /// <summary>
        /// The blank CustomFormat set in InitializeComponent hides the date; the first real change
        /// switches to yyyy-MM-dd, so a date appears only once one is set.
        /// </summary>
        private void dtPicker_limit_visit_valueChanged(object sender, EventArgs e)
        {
            dtPicker_limit_visit.CustomFormat = "yyyy-MM-dd";
            // 第一次改变，不是默认改变,1.因为默认会重新赋值，2.时间已经更改后又改为空则让它选中效果出现
            if (!this.isFirst)
            {
                // After the first change, the box follows whether the picker shows any text.
                this.check_limit_visit.Checked = !string.IsNullOrEmpty(dtPicker_limit_visit.Text); 
            }
            else
            {
                isFirst = false;
            }
        }

        private void dtPicker_limit_upload_valueChanged(object sender, EventArgs e)
        {
            dtPicker_limit_upload.CustomFormat = "yyyy-MM-dd";
            // Unlike the visit picker, this one has no first-change guard, so any value change
            // ticks the upload limit. CreateFFTDialog_Load restores the tick afterwards.
            this.check_limit_upload.Checked = !string.IsNullOrEmpty(dtPicker_limit_upload.Text);
        }

        private void skinRadioButton1_CheckedChanged(object sender, EventArgs e)
        {
            // Radio 1 and radio 2 form one group, so this handler and
            // skinRadioButton2_CheckedChanged always set the same visibility.
            this.check_upload_pwd.Visible = (skinRadioButton1.Checked ? false : true);
            this.text_upload_pwd.Visible = (skinRadioButton1.Checked ? false : true);
            this.check_limit_upload.Visible = (skinRadioButton1.Checked ? false : true);
            this.dtPicker_limit_upload.Visible = (skinRadioButton1.Checked ? false : true);
        }

        private void skinRadioButton2_CheckedChanged(object sender, EventArgs e)
        {
            this.check_upload_pwd.Visible = (skinRadioButton2.Checked ? true : false);
            this.text_upload_pwd.Visible = (skinRadioButton2.Checked ? true : false);
            this.check_limit_upload.Visible = (skinRadioButton2.Checked ? true : false);
            this.dtPicker_limit_upload.Visible = (skinRadioButton2.Checked ? true : false);
        }

        private void text_visit_count_TextChanged(object sender, EventArgs e)
        {
            //当text_visit_count改变时，check_visit_count也改变
            this.check_visit_count.Checked = !string.IsNullOrEmpty(text_visit_count.Text);
        }

        private void text_upload_pwd_TextChanged(object sender, EventArgs e)
        {
            //当text_upload_pwd改变时，check_upload_pwd也改变
            this.check_upload_pwd.Checked = !string.IsNullOrEmpty(text_upload_pwd.Text);
        }

        private void CreateFFTDialog_Load(object sender, EventArgs e)
        {
            // Raising MinDate may move the value and so run the upload handler; the upload limit
            // keeps the tick it had.
            bool limitUpload = this.check_limit_upload.Checked;
            this.dtPicker_limit_upload.MinDate = DateTime.Now;
            this.check_limit_upload.Checked = limitUpload;
            // Neither picker accepts a time earlier than when the dialog loaded.
            this.dtPicker_limit_visit.MinDate = DateTime.Now;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both pickers start with a CustomFormat made only of spaces, so they show as blank until
        /// a date is chosen. Radio 1 starts checked, which means download only until InitFFTData
        /// sets radio 2.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnPre = new ControlExs.MyButton();
            this.btnCancel = new ControlExs.MyButton();
            this.btnOk = new ControlExs.MyButton();
            this.dtPicker_limit_upload = new System.Windows.Forms.DateTimePicker();
            this.check_limit_upload = new System.Windows.Forms.CheckBox();
            this.text_upload_pwd = new System.Windows.Forms.TextBox();
            this.check_upload_pwd = new System.Windows.Forms.CheckBox();
            this.dtPicker_limit_visit = new System.Windows.Forms.DateTimePicker();
            this.text_visit_count = new System.Windows.Forms.TextBox();
            this.check_limit_visit = new System.Windows.Forms.CheckBox();
            this.check_visit_count = new System.Windows.Forms.CheckBox();
            this.check_allow_upload = new System.Windows.Forms.CheckBox();
            this.text_FFT_name = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.skinRadioButton1 = new System.Windows.Forms.RadioButton();
            this.skinRadioButton2 = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnPre
            // 
            this.btnPre.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btnPre.Location = new System.Drawing.Point(106, 193);
            this.btnPre.Name = "btnPre";
            this.btnPre.Size = new System.Drawing.Size(75, 23);
            this.btnPre.TabIndex = 23;
            this.btnPre.Text = "上一步";
            this.btnPre.UseVisualStyleBackColor = true;
            this.btnPre.Click += new System.EventHandler(this.btnPre_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btnCancel.Location = new System.Drawing.Point(268, 193);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 22;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btnOk.Location = new System.Drawing.Point(187, 193);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 21;
            this.btnOk.Text = "完成";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // dtPicker_limit_upload
            // 
            this.dtPicker_limit_upload.CustomFormat = "    ";
            this.dtPicker_limit_upload.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtPicker_limit_upload.Location = new System.Drawing.Point(158, 153);
            this.dtPicker_limit_upload.Name = "dtPicker_limit_upload";
            this.dtPicker_limit_upload.Size = new System.Drawing.Size(158, 21);
            this.dtPicker_limit_upload.TabIndex = 20;
            this.dtPicker_limit_upload.ValueChanged += new System.EventHandler(this.dtPicker_limit_upload_valueChanged);
            // 
            // check_limit_upload
            // 
            this.check_limit_upload.AutoSize = true;
            this.check_limit_upload.BackColor = System.Drawing.Color.Transparent;
            this.check_limit_upload.Location = new System.Drawing.Point(79, 155);
            this.check_limit_upload.Name = "check_limit_upload";
            this.check_limit_upload.Size = new System.Drawing.Size(72, 16);
            this.check_limit_upload.TabIndex = 19;
            this.check_limit_upload.Text = "限时上传";
            this.check_limit_upload.UseVisualStyleBackColor = false;
            // 
            // text_upload_pwd
            // 
            this.text_upload_pwd.Location = new System.Drawing.Point(158, 122);
            this.text_upload_pwd.Name = "text_upload_pwd";
            this.text_upload_pwd.PasswordChar = '*';
            this.text_upload_pwd.Size = new System.Drawing.Size(157, 21);
            this.text_upload_pwd.TabIndex = 18;
            this.text_upload_pwd.TextChanged += new System.EventHandler(this.text_upload_pwd_TextChanged);
            // 
            // check_upload_pwd
            // 
            this.check_upload_pwd.AutoSize = true;
            this.check_upload_pwd.BackColor = System.Drawing.Color.Transparent;
            this.check_upload_pwd.Location = new System.Drawing.Point(79, 123);
            this.check_upload_pwd.Name = "check_upload_pwd";
            this.check_upload_pwd.Size = new System.Drawing.Size(72, 16);
            this.check_upload_pwd.TabIndex = 17;
            this.check_upload_pwd.Text = "上传密码";
            this.check_upload_pwd.UseVisualStyleBackColor = false;
            // 
            // dtPicker_limit_visit
            // 
            this.dtPicker_limit_visit.CustomFormat = "   ";
            this.dtPicker_limit_visit.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtPicker_limit_visit.Location = new System.Drawing.Point(157, 92);
            this.dtPicker_limit_visit.Name = "dtPicker_limit_visit";
            this.dtPicker_limit_visit.Size = new System.Drawing.Size(157, 21);
            this.dtPicker_limit_visit.TabIndex = 16;
            this.dtPicker_limit_visit.ValueChanged += new System.EventHandler(this.dtPicker_limit_visit_valueChanged);
            // 
            // text_visit_count
            // 
            this.text_visit_count.Location = new System.Drawing.Point(156, 63);
            this.text_visit_count.Name = "text_visit_count";
            this.text_visit_count.Size = new System.Drawing.Size(158, 21);
            this.text_visit_count.TabIndex = 14;
            this.text_visit_count.TextChanged += new System.EventHandler(this.text_visit_count_TextChanged);
            // 
            // check_limit_visit
            // 
            this.check_limit_visit.AutoSize = true;
            this.check_limit_visit.BackColor = System.Drawing.Color.Transparent;
            this.check_limit_visit.Location = new System.Drawing.Point(79, 94);
            this.check_limit_visit.Name = "check_limit_visit";
            this.check_limit_visit.Size = new System.Drawing.Size(72, 16);
            this.check_limit_visit.TabIndex = 13;
            this.check_limit_visit.Text = "限时访问";
            this.check_limit_visit.UseVisualStyleBackColor = false;
            // 
            // check_visit_count
            // 
            this.check_visit_count.AutoSize = true;
            this.check_visit_count.BackColor = System.Drawing.Color.Transparent;
            this.check_visit_count.Location = new System.Drawing.Point(79, 63);
            this.check_visit_count.Name = "check_visit_count";
            this.check_visit_count.Size = new System.Drawing.Size(72, 16);
            this.check_visit_count.TabIndex = 11;
            this.check_visit_count.Text = "访问次数";
            this.check_visit_count.UseVisualStyleBackColor = false;
            // 
            // check_allow_upload
            // 
            this.check_allow_upload.AutoSize = true;
            this.check_allow_upload.BackColor = System.Drawing.Color.Transparent;
            this.check_allow_upload.Location = new System.Drawing.Point(272, 36);
            this.check_allow_upload.Name = "check_allow_upload";
            this.check_allow_upload.Size = new System.Drawing.Size(72, 16);
            this.check_allow_upload.TabIndex = 3;
            this.check_allow_upload.Text = "允许上传";
            this.check_allow_upload.UseVisualStyleBackColor = false;
            this.check_allow_upload.Visible = false;
            this.check_allow_upload.CheckedChanged += new System.EventHandler(this.check_allow_upload_CheckedChanged);
            // 
            // text_FFT_name
            // 
            this.text_FFT_name.Location = new System.Drawing.Point(79, 33);
            this.text_FFT_name.Name = "text_FFT_name";
            this.text_FFT_name.Size = new System.Drawing.Size(187, 21);
            this.text_FFT_name.TabIndex = 2;
            this.text_FFT_name.Visible = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(14, 64);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(59, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "安全设置:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Location = new System.Drawing.Point(14, 37);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(59, 12);
            this.label3.TabIndex = 26;
            this.label3.Text = "权限设置:";
            this.label3.Visible = false;
            // 
            // skinRadioButton1
            // 
            this.skinRadioButton1.AutoSize = true;
            this.skinRadioButton1.BackColor = System.Drawing.Color.Transparent;
            this.skinRadioButton1.Checked = true;
            this.skinRadioButton1.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.skinRadioButton1.Location = new System.Drawing.Point(79, 33);
            this.skinRadioButton1.Name = "skinRadioButton1";
            this.skinRadioButton1.Size = new System.Drawing.Size(62, 21);
            this.skinRadioButton1.TabIndex = 27;
            this.skinRadioButton1.TabStop = true;
            this.skinRadioButton1.Text = "仅下载";
            this.skinRadioButton1.UseVisualStyleBackColor = false;
            this.skinRadioButton1.Visible = false;
            this.skinRadioButton1.CheckedChanged += new System.EventHandler(this.skinRadioButton1_CheckedChanged);
            // 
            // skinRadioButton2
            // 
            this.skinRadioButton2.AutoSize = true;
            this.skinRadioButton2.BackColor = System.Drawing.Color.Transparent;
            this.skinRadioButton2.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.skinRadioButton2.Location = new System.Drawing.Point(192, 33);
            this.skinRadioButton2.Name = "skinRadioButton2";
            this.skinRadioButton2.Size = new System.Drawing.Size(74, 21);
            this.skinRadioButton2.TabIndex = 28;
            this.skinRadioButton2.Text = "上传下载";
            this.skinRadioButton2.UseVisualStyleBackColor = false;
            this.skinRadioButton2.Visible = false;
            this.skinRadioButton2.CheckedChanged += new System.EventHandler(this.skinRadioButton2_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(20, 36);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "FFT名称:";
            this.label1.Visible = false;
            // 
            // CreateFFTDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(358, 222);
            this.Controls.Add(this.skinRadioButton2);
            this.Controls.Add(this.skinRadioButton1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.btnPre);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.dtPicker_limit_upload);
            this.Controls.Add(this.check_limit_upload);
            this.Controls.Add(this.text_upload_pwd);
            this.Controls.Add(this.check_upload_pwd);
            this.Controls.Add(this.dtPicker_limit_visit);
            this.Controls.Add(this.text_visit_count);
            this.Controls.Add(this.check_limit_visit);
            this.Controls.Add(this.check_visit_count);
            this.Controls.Add(this.check_allow_upload);
            this.Controls.Add(this.text_FFT_name);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Name = "CreateFFTDialog";
            this.Text = "创建新FFT";
            this.Load += new System.EventHandler(this.CreateFFTDialog_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
