/*
 * Dialog that asks for a reason and submits a request to take the given files out of the library
 * on behalf of a target user. The OK handler first checks the reason, then builds the request URL
 * from the base URL, the target user id and the current user's id parameters. It sends the reason
 * and file ids through a NetRequestTask that calls back into this dialog. NetCallback reads the
 * JSON reply: on failure it shows the server's msg, and on success it confirms, sets DialogResult
 * to OK and closes.
 */
using ControlExs;
using Newtonsoft.Json.Linq;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GalroFen;

namespace MobileCloud.EnterpriseLibrary
{
    public class RequestOutLibDialog : BasicDialog, INetCallback
    {
        /// <summary>
        /// Request code that is passed to NetRequestTask and compared in NetCallback to recognize
        /// this reply.
        /// </summary>
        private const int REQUEST_TYPE_ADD_APPLY = 254;

        private string targetUserId;

        /// <summary>
        /// File ids are appended to the body exactly as given, without URL encoding.
        /// </summary>
        private string fileIds;
        private System.ComponentModel.IContainer components;


        private Label label1;

        private RichTextBox richTextBox1;
        private MyButton btnOK;
        private MyButton btnCancel;

        public RequestOutLibDialog(string fileIds,string targetUserId)
        {
            this.InitializeComponent();
            this.needAnimate = false;

            this.targetUserId = targetUserId;
            this.fileIds = fileIds;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Only empty or null text is rejected, so a reason made of spaces alone passes.
            if (string.IsNullOrEmpty(this.richTextBox1.Text))
            {
                Util.ShowMessageBox("请输入申请理由", MyMessageBoxIcon.Error, null);
                return;
            }

            // Length counts UTF-16 characters, so 500 Chinese characters is the most allowed.
            if (this.richTextBox1.Text.Length > 500)
            {
                Util.ShowMessageBox("申请理由在500字符以内", MyMessageBoxIcon.Error, null);
                return;
            }

            string url = Program.UI.BasicUrl + "/company/insertApproval?approvalId=&targetUserId=" + this.targetUserId + Util.GetUserMustIds(Program.MainController.UserInfo);
            // The reason is free text and may contain & or =, so it is URL-encoded as UTF-8 to
            // keep it from splitting the parameter string.
            string paraStr = "&reason=" + System.Web.HttpUtility.UrlEncode(this.richTextBox1.Text, System.Text.Encoding.UTF8) + "&fileIds=" + this.fileIds;
            NetRequestTask task = new NetRequestTask(REQUEST_TYPE_ADD_APPLY, this, null);
            task.Execute(url, paraStr, true);
        }

        public void NetCallback(int requestType, params object[] param)
        {
            try
            {
                // If the reply is null or is not valid JSON, Parse throws, the empty catch below
                // swallows it, and the dialog stays open with no message.
                string content = param[0] as string;

                JObject obj = JObject.Parse(content);
                bool ret = Convert.ToBoolean(Util.GetJsonValue(obj.Children(), "success"));

                string msg = Util.GetJsonValue(obj.Children(), "msg");

                if (ret == false)
                {
                    Util.ShowMessageBox(msg, MyMessageBoxIcon.Error, this);
                    return;
                }

                // The success message and close happen only for the apply request code.
                if (requestType == REQUEST_TYPE_ADD_APPLY)
                {
                    Util.ShowMessageBox("申请成功", MyMessageBoxIcon.OK, this);
                    this.DialogResult = System.Windows.Forms.DialogResult.OK;
                    this.Close();
                }

                
            }
            catch (Exception)
            {

            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The tab order puts Cancel (60) before Submit (61).
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();

            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.btnOK = new ControlExs.MyButton();
            this.btnCancel = new ControlExs.MyButton();
            this.SuspendLayout();
         
       
            //
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(14, 30);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "申请理由：";
     
            //
            // richTextBox1
            // 
            this.richTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextBox1.Location = new System.Drawing.Point(16, 48);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.Size = new System.Drawing.Size(311, 113);
            this.richTextBox1.TabIndex = 1;
            this.richTextBox1.Text = "";
            //
            // btnOK
            //
            this.btnOK.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btnOK.Location = new System.Drawing.Point(171, 177);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 22);
            this.btnOK.TabIndex = 61;
            this.btnOK.Text = "提交";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);     
            //
            // btnCancel
            //
            this.btnCancel.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btnCancel.Location = new System.Drawing.Point(252, 177);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 22);
            this.btnCancel.TabIndex = 60;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
 
            //
            // RequestOutLibDialog
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(342, 207);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.richTextBox1);
            this.Controls.Add(this.label1);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "RequestOutLibDialog";
            this.Text = "出库申请";

            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
