/*
 * Collects the old password, a new one and its confirmation, checks them, and then either changes
 * the password itself or hands both values back. In the default mode 208, okbtn_Click calls
 * SetPassword to send the request, and the reply comes back through NetCallback, which closes the
 * dialog and notifies DlgCallback only on success. In any other mode, the dialog closes and
 * reports to DlgCallback at once, with no request. label3 is the single line for every validation
 * message.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CCWin;
using Newtonsoft.Json.Linq;

namespace MobileCloud.Dialog
{
    public class SetLoginPasswordDlg : BasicDialog, INetCallback
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label3;
        private ControlExs.MyButton cancelbtn;
        private ControlExs.MyButton okbtn;
        private CCWin.SkinControl.SkinTextBox cfgPassword;
        private CCWin.SkinControl.SkinTextBox password;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private CCWin.SkinControl.SkinTextBox oldPassword;
        private System.Windows.Forms.Label label4;
        /// <summary>
        /// Mode selector: 208 means the dialog sends the change request itself; the same value is
        /// the request code given to NetRequestTask and checked in NetCallback.
        /// </summary>
        private int type;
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
            this.oldPassword = new CCWin.SkinControl.SkinTextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.cancelbtn = new ControlExs.MyButton();
            this.okbtn = new ControlExs.MyButton();
            this.cfgPassword = new CCWin.SkinControl.SkinTextBox();
            this.password = new CCWin.SkinControl.SkinTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // oldPassword
            // 
            this.oldPassword.BackColor = System.Drawing.Color.Transparent;
            this.oldPassword.Icon = null;
            this.oldPassword.IconIsButton = false;
            this.oldPassword.IsPasswordChat = '●';
            this.oldPassword.IsSystemPasswordChar = false;
            this.oldPassword.Lines = new string[0];
            this.oldPassword.Location = new System.Drawing.Point(85, 41);
            this.oldPassword.Margin = new System.Windows.Forms.Padding(0);
            this.oldPassword.MaxLength = 20;
            this.oldPassword.MinimumSize = new System.Drawing.Size(0, 28);
            this.oldPassword.MouseBack = null;
            this.oldPassword.Multiline = false;
            this.oldPassword.Name = "oldPassword";
            this.oldPassword.NormlBack = null;
            this.oldPassword.Padding = new System.Windows.Forms.Padding(5);
            this.oldPassword.ReadOnly = false;
            this.oldPassword.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.oldPassword.Size = new System.Drawing.Size(207, 28);
            this.oldPassword.TabIndex = 1;
            this.oldPassword.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.oldPassword.WaterColor = System.Drawing.Color.DarkGray;
            this.oldPassword.WaterText = "";
            this.oldPassword.WordWrap = true;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Location = new System.Drawing.Point(33, 48);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(47, 12);
            this.label4.TabIndex = 17;
            this.label4.Text = "旧密码:";
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.ForeColor = System.Drawing.Color.Red;
            this.label3.Location = new System.Drawing.Point(35, 147);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(282, 18);
            this.label3.TabIndex = 16;
            // 
            // cancelbtn
            // 
            this.cancelbtn.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.cancelbtn.Location = new System.Drawing.Point(236, 173);
            this.cancelbtn.Name = "cancelbtn";
            this.cancelbtn.Size = new System.Drawing.Size(75, 23);
            this.cancelbtn.TabIndex = 5;
            this.cancelbtn.Text = "取消";
            this.cancelbtn.UseVisualStyleBackColor = true;
            this.cancelbtn.Click += new System.EventHandler(this.cancelbtn_Click);
            // 
            // okbtn
            // 
            this.okbtn.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.okbtn.Location = new System.Drawing.Point(155, 173);
            this.okbtn.Name = "okbtn";
            this.okbtn.Size = new System.Drawing.Size(75, 23);
            this.okbtn.TabIndex = 4;
            this.okbtn.Text = "确定";
            this.okbtn.UseVisualStyleBackColor = true;
            this.okbtn.Click += new System.EventHandler(this.okbtn_Click);
            // 
            // cfgPassword
            // 
            this.cfgPassword.BackColor = System.Drawing.Color.Transparent;
            this.cfgPassword.Icon = null;
            this.cfgPassword.IconIsButton = false;
            this.cfgPassword.IsPasswordChat = '●';
            this.cfgPassword.IsSystemPasswordChar = false;
            this.cfgPassword.Lines = new string[0];
            this.cfgPassword.Location = new System.Drawing.Point(85, 116);
            this.cfgPassword.Margin = new System.Windows.Forms.Padding(0);
            this.cfgPassword.MaxLength = 20;
            this.cfgPassword.MinimumSize = new System.Drawing.Size(0, 28);
            this.cfgPassword.MouseBack = null;
            this.cfgPassword.Multiline = false;
            this.cfgPassword.Name = "cfgPassword";
            this.cfgPassword.NormlBack = null;
            this.cfgPassword.Padding = new System.Windows.Forms.Padding(5);
            this.cfgPassword.ReadOnly = false;
            this.cfgPassword.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.cfgPassword.Size = new System.Drawing.Size(207, 28);
            this.cfgPassword.TabIndex = 3;
            this.cfgPassword.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.cfgPassword.WaterColor = System.Drawing.Color.DarkGray;
            this.cfgPassword.WaterText = "";
            this.cfgPassword.WordWrap = true;
            // 
            // password
            // 
            this.password.BackColor = System.Drawing.Color.Transparent;
            this.password.Icon = null;
            this.password.IconIsButton = false;
            this.password.IsPasswordChat = '●';
            this.password.IsSystemPasswordChar = false;
            this.password.Lines = new string[0];
            this.password.Location = new System.Drawing.Point(85, 79);
            this.password.Margin = new System.Windows.Forms.Padding(0);
            this.password.MaxLength = 20;
            this.password.MinimumSize = new System.Drawing.Size(0, 28);
            this.password.MouseBack = null;
            this.password.Multiline = false;
            this.password.Name = "password";
            this.password.NormlBack = null;
            this.password.Padding = new System.Windows.Forms.Padding(5);
            this.password.ReadOnly = false;
            this.password.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.password.Size = new System.Drawing.Size(207, 28);
            this.password.TabIndex = 2;
            this.password.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.password.WaterColor = System.Drawing.Color.DarkGray;
            this.password.WaterText = "";
            this.password.WordWrap = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(9, 123);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(71, 12);
            this.label2.TabIndex = 11;
            this.label2.Text = "确认新密码:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(33, 86);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(47, 12);
            this.label1.TabIndex = 10;
            this.label1.Text = "新密码:";
            // 
            // SetLoginPasswordDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(321, 203);
            this.Controls.Add(this.oldPassword);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cancelbtn);
            this.Controls.Add(this.okbtn);
            this.Controls.Add(this.cfgPassword);
            this.Controls.Add(this.password);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Name = "SetLoginPasswordDlg";
            this.Text = "修改密码";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        /// <summary>
        /// The default of 208 makes the dialog perform the change on its own unless a caller asks
        /// only for the entered values.
        /// </summary>
        public SetLoginPasswordDlg(int type = 208)
        {
            InitializeComponent();
            this.type = type;
            if (type != 208)
            {
                Text = "修改密码";
            }
        }

        /// <summary>
        /// Checks run in order and stop at the first failure, showing its message in label3; for
        /// example, an empty old password is reported before the new fields are looked at.
        /// </summary>
        private void okbtn_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(oldPassword.Text))
            {
                label3.Visible = true;
                label3.Text = "请输入旧密码";
                return;
            }
            if (string.IsNullOrEmpty(password.Text))
            {
                label3.Visible = true;
                label3.Text = "密码不能为空";
                return; 
            }
            if (password.Text != cfgPassword.Text)
            {
                label3.Visible = true;
                label3.Text = "密码不一致";
                return; 
            }
            if (string.IsNullOrEmpty(password.Text))
            {
                label3.Visible = true;
                label3.Text = "密码过于简单";
                return; 
            }
            if (oldPassword.Text.Equals(password.Text))
            {
                label3.Visible = true;
                label3.Text = "新密码和旧密码一致";
                return;
            }
            if (!Util.IsSafePassword(password.Text))
            {
                label3.Visible = true;
                label3.Text = "请输入至少6位，同时且仅包含字母，数字和特殊字符的密码";
                return;
            }
            // In mode 208, the dialog stays open until the server replies; closing happens in
            // NetCallback.
            if (type == 208)
            {
                SetPassword();
                return;
            }
            // Both texts are read before Close, so the values passed to the callback are taken
            // while the form is still open.
            string oldPwd = GetOldPassword();
            string newPwd = GetNewPassword();
            DialogResult = DialogResult.OK;
            Close();
            if (DlgCallback != null)
            {
                DlgCallback.DialogCallback(DialogType, DialogResult.OK, oldPwd, newPwd, GetTags());
            }
        }
        private void SetPassword()
        {
            string url = Program.UI.BasicUrl + "/userManage/modifypassword" + Util.GetOnlyUserMustIds(Program.MainController.UserInfo);
            // Both passwords leave the dialog only as hashes from Util.GetMd5Hash, never as typed
            // text.
            string param = "&oldPassword=" + Util.GetMd5Hash(oldPassword.Text) + "&password=" + Util.GetMd5Hash(password.Text);
            // Request code 208 with this as the callback routes the reply into NetCallback with
            // requestType 208.
            NetRequestTask task = new NetRequestTask(208, this, null);
            task.Execute(url, param, true);
        }
        /// <summary>
        /// Cancel closes without calling DlgCallback, so the caller learns the outcome only from
        /// DialogResult.
        /// </summary>
        private void cancelbtn_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
        /// <summary>
        /// param[0] must be the JSON reply text. When "success" is false, msg is shown in an error
        /// box and the dialog stays open for another try. Any exception, such as a missing reply or
        /// malformed JSON, is swallowed, leaving the dialog open with no message.
        /// </summary>
        public void NetCallback(int requestType, params object[] param)
        {
            try
            {
                string json = param[0] as string;
                JObject jObject = JObject.Parse(json);
                bool success = Convert.ToBoolean(Util.GetJsonValue(jObject.Children(), "success"));
                string msg = Util.GetJsonValue(jObject.Children(), "msg");
                if (!success)
                {
                    Util.ShowMessageBox(msg, ControlExs.MyMessageBoxIcon.Error, this);
                    return;
                }
                if (requestType == 208)
                {
                    if (success)
                    {
                        string oldPwd = GetOldPassword();
                        string newPwd = GetNewPassword();
                        DialogResult = DialogResult.OK;
                        Close();
                        if (DlgCallback != null)
                        {
                            DlgCallback.DialogCallback(DialogType, DialogResult.OK, oldPwd, newPwd, GetTags());
                        }
                    }
                    
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Both getters return the current box text, so they are only meaningful before the fields
        /// are cleared or the form is disposed.
        /// </summary>
        public string GetNewPassword()
        {
            return password.Text.ToString();
        }
        public string GetOldPassword()
        {
            return oldPassword.Text.ToString();
        }
    }
}
