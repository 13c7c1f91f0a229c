/*
 * Lets the user pick a target from a list supplied by the server, then asks the server to add the
 * given ids to it. On Load the dialog requests the list. NetCallback fills fftObjList and the
 * combo box from the reply, and the finish button looks up the chosen name in fftObjList to find
 * the id it sends. Both requests answer through NetCallback, which tells them apart by request
 * type 141 or 142. Only a successful add closes the dialog and reports OK to DlgCallback; the back
 * button reports No, and cancel reports nothing to it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using ControlExs;
using MobileCloud.Model;

namespace MobileCloud.Dialog
{
    public class FFTSelectDialog : BasicDialog, INetCallback
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBox1;
        private MyButton btnCancel;
        private MyButton btnOk;
        private MyButton btnPre;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.btnPre = new ControlExs.MyButton();
            this.btnCancel = new ControlExs.MyButton();
            this.btnOk = new ControlExs.MyButton();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnPre
            // 
            this.btnPre.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btnPre.Location = new System.Drawing.Point(42, 117);
            this.btnPre.Name = "btnPre";
            this.btnPre.Size = new System.Drawing.Size(75, 23);
            this.btnPre.TabIndex = 8;
            this.btnPre.Text = "上一步";
            this.btnPre.UseVisualStyleBackColor = true;
            this.btnPre.Click += new System.EventHandler(this.btnPre_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btnCancel.Location = new System.Drawing.Point(204, 117);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btnOk.Location = new System.Drawing.Point(123, 117);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 6;
            this.btnOk.Text = "完成";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownHeight = 120;
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.IntegralHeight = false;
            this.comboBox1.Location = new System.Drawing.Point(20, 64);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(259, 20);
            this.comboBox1.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(18, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(130, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "请选择需要添加的FFT";
            // 
            // FFTSelectDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(299, 150);
            this.Controls.Add(this.btnPre);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.label1);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "FFTSelectDialog";
            this.Text = "FFT选择";
            this.Load += new System.EventHandler(this.FFTSelectDialog_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Entries parsed from the list reply, in reply order; AddFileToFTP maps the combo box text
        /// back to an Id through this list.
        /// </summary>
        private List<FFTObject> fftObjList = new List<FFTObject>();
        /// <summary>
        /// Ids handed in by the caller and sent unchanged as the fromIds query value.
        /// </summary>
        private string fromIds = "";

        public FFTSelectDialog(string fromIds)
        {
            this.InitializeComponent();
            this.fromIds = fromIds;
        }

        private void btnPre_Click(object sender, EventArgs e)
        {
            // Closes and then reports DialogResult.No to the owner's callback, whereas cancel only
            // sets DialogResult and never calls DlgCallback.
            this.Close();
            DlgCallback.DialogCallback(DialogType, DialogResult.No);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
           AddFileToFTP();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        //获取FFT列表
        private void RequestFFTList()
        {
            // The reply comes back through NetCallback under type 141, which fills the list and
            // the combo box.
            NetRequestTask task = new NetRequestTask(141, this);
            string requeststr = Program.UI.BasicUrl + "/share/getShareFtp?start=0&limit=0&order=fileName&asc=ASC" + Util.GetUserMustIds(Program.MainController.UserInfo);
            task.Execute(requeststr, true);
        }

        //转入文件
        private void AddFileToFTP()
        {
            // Only an empty combo box stops here; once NetCallback has selected index 0, the
            // DropDownList style keeps an item selected.
            if (comboBox1.Items.Count == 0)
            {
                Util.ShowMessageBox("请选择FFT",MyMessageBoxIcon.Error,this);
                return;
            }

            string selectedText = comboBox1.Text;
            string ftpId = "";

            // The loop does not stop at a match, so with duplicate names the last entry wins; if
            // nothing matches, ftpId stays empty and is sent that way.
            foreach (FFTObject obj in fftObjList)
            {
                if (!string.IsNullOrEmpty(selectedText)  
                    && selectedText.Equals(obj.Name))
                {
                    ftpId = obj.Id;
                }
            }
            NetRequestTask task = new NetRequestTask(142, this);
            string requeststr = Program.UI.BasicUrl + "/share/addFileToFTP?fromIds=" + this.fromIds + "&ftpId=" + ftpId + Util.GetUserMustIds(Program.MainController.UserInfo);
            task.Execute(requeststr, true);
        }


        public void NetCallback(int requestType, params object[] param)
        {
            // param[0] is the raw response text; a null or empty reply is ignored without any
            // message.
            string res = param[0] as string;
            if (string.IsNullOrEmpty(res))
            {
                return;
            }
            JObject jObj = JObject.Parse(res);
            bool success = Convert.ToBoolean(Util.GetJsonValue(jObj.Children(), "success"));
            string msg = Util.GetJsonValue(jObj.Children(), "msg");
            // A failure reply shows msg for either request type and leaves the dialog open.
            if (!success)
            {
                Util.ShowMessageBox("操作失败：" + msg, MyMessageBoxIcon.Error, this);
                return;
            }

            if (requestType == 141)//获取FFT列表
            {
                if (success)
                {
                    JToken data = jObj["data"];
                    if (data != null)
                    {
                        if (data is JArray)
                        {
                            JArray array = (JArray)data;
                            JEnumerable<JToken> jtokens = array.Children();
                            var jtokensEnumerator = jtokens.GetEnumerator();
                            fftObjList.Clear();
                            while (jtokensEnumerator.MoveNext())
                            {
                                JToken token = jtokensEnumerator.Current;
                                if (token is JObject || ((JProperty)token).Value is JObject)
                                {
                                    JObject fileObj = (JObject)token;
                                    FFTObject fftFileObj = new FFTObject();
                                    fftFileObj.Id = Util.objToString(fileObj["id"]);
                                    fftFileObj.Name = Util.objToString(fileObj["floadName"]);
                                    fftFileObj.FileType = Util.ObjToInt32(fileObj["fileType"]);
                                    // Entries with fileType 1 are dropped, so they appear neither
                                    // in the combo box nor in the id lookup.
                                    if (fftFileObj.FileType != 1)
                                    {
                                        fftObjList.Add(fftFileObj);
                                    }
                                }
                            }
                            foreach(FFTObject obj in fftObjList)
                            {
                                comboBox1.Items.Add(obj.Name);
                            }
                            // Selecting the first item makes comboBox1.Text non-empty, which the
                            // name lookup in AddFileToFTP relies on.
                            if (comboBox1.Items.Count > 0)
                            {
                                comboBox1.SelectedIndex = 0;
                            }

                            return;
                        }
                    }
                }
            }
            else if(requestType == 142)//添加文件至FFT
            {
                if (success)
                {
                    // The dialog closes and reports OK to the owner only on success; a failure
                    // shows a message above and leaves it open.
                    this.Close();
                    DlgCallback.DialogCallback(DialogType, DialogResult.OK);
                }
            }
        }

        private void FFTSelectDialog_Load(object sender, EventArgs e)
        {
            RequestFFTList();
        }
    }
}
