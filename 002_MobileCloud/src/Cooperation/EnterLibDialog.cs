/*
 * Shows a dialog for checking a document into a cooperation's library, either as the integrated
 * version or as another document. On load it sends request type 0 for the integrated-version info
 * of coopId/fileId. NetCallback parses the JSON reply and stores the archived file and the
 * integrated library file in fields. The submit path later reads those fields. Import either sends
 * request type 1 through SubmitDocByIntegertor or opens MoveCopyDialog for selectFile, and a
 * successful type 1 reply closes the dialog with OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ControlExs;
using MobileCloud.Dialog;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MobileCloud.Cooperation
{
    // 导入库(已整合版本、其他归档)
    public class EnterLibDialog : BasicDialog, INetCallback
    {
        private IContainer components = null;
        private MyButton btnEnterLib;
        private MyButton btnClose;
        private RadioButton radioButton1;
        private RadioButton radioButton2;
        private MyButton btnImport;
        private Label labelFileName;
        private Label labelFileTime;
        private Label labelUploadFileName;

        private string coopId;
        private string fileId;
        private NorsarelFileInfo selectFile;
        /// <summary>
        /// Both of these fields stay null until a type 0 reply succeeds with data, and
        /// SubmitDocByIntegertor needs both.
        /// </summary>
        private NorsarelFileInfo fileObject;//归档文档
        private NorsarelFileInfo integrationFileInfo;//整合版本库

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            btnEnterLib = new MyButton();
            btnClose = new MyButton();
            radioButton1 = new RadioButton();
            radioButton2 = new RadioButton();
            btnImport = new MyButton();
            labelFileName = new Label();
            labelFileTime = new Label();
            labelUploadFileName = new Label();
            base.SuspendLayout();
            btnEnterLib.Font = new Font("微软雅黑", 9f);
            btnEnterLib.Location = new Point(218, 136);
            btnEnterLib.Name = "btnEnterLib";
            btnEnterLib.Size = new Size(75, 23);
            btnEnterLib.TabIndex = 8;
            btnEnterLib.Text = "导入库";
            btnEnterLib.UseVisualStyleBackColor = true;
            btnEnterLib.Click += new EventHandler(btnEnterLib_Click);
            btnClose.Font = new Font("微软雅黑", 9f);
            btnClose.Location = new Point(299, 136);
            btnClose.Name = "btnClose";
            btnClose.Size = new Size(75, 23);
            btnClose.TabIndex = 7;
            btnClose.Text = "关闭";
            btnClose.UseVisualStyleBackColor = true;
            btnClose.Click += new EventHandler(btnClose_Click);
            radioButton1.AutoSize = true;
            radioButton1.BackColor = System.Drawing.Color.Transparent;
            radioButton1.Checked = true;
            radioButton1.Location = new Point(15, 47);
            radioButton1.Name = "radioButton1";
            radioButton1.Size = new Size(83, 16);
            radioButton1.TabIndex = 9;
            radioButton1.TabStop = true;
            radioButton1.Text = "已整合版本";
            radioButton1.UseVisualStyleBackColor = false;
            radioButton2.AutoSize = true;
            radioButton2.BackColor = System.Drawing.Color.Transparent;
            radioButton2.Location = new Point(15, 90);
            radioButton2.Name = "radioButton2";
            radioButton2.Size = new Size(71, 16);
            radioButton2.TabIndex = 10;
            radioButton2.TabStop = true;
            radioButton2.Text = "其他文档";
            radioButton2.UseVisualStyleBackColor = false;
            btnImport.Font = new Font("微软雅黑", 9f);
            btnImport.Location = new Point(102, 86);
            btnImport.Name = "btnImport";
            btnImport.Size = new Size(53, 23);
            btnImport.TabIndex = 11;
            btnImport.Text = "导入";
            btnImport.UseVisualStyleBackColor = true;
            btnImport.Click += new EventHandler(btnImport_Click);
            labelFileName.BackColor = System.Drawing.Color.Transparent;
            labelFileName.Font = new Font("宋体", 9f, FontStyle.Underline, GraphicsUnit.Point, 134);
            labelFileName.ForeColor = System.Drawing.Color.Blue;
            labelFileName.Location = new Point(102, 44);
            labelFileName.Name = "labelFileName";
            labelFileName.Size = new Size(144, 23);
            labelFileName.TabIndex = 12;
            labelFileName.TextAlign = ContentAlignment.MiddleLeft;
            labelFileTime.BackColor = System.Drawing.Color.Transparent;
            labelFileTime.Location = new Point(252, 44);
            labelFileTime.Name = "labelFileTime";
            labelFileTime.Size = new Size(123, 23);
            labelFileTime.TabIndex = 13;
            labelFileTime.TextAlign = ContentAlignment.MiddleLeft;
            labelUploadFileName.BackColor = System.Drawing.Color.Transparent;
            labelUploadFileName.Font = new Font("宋体", 9f, FontStyle.Underline, GraphicsUnit.Point, 134);
            labelUploadFileName.ForeColor = System.Drawing.Color.Blue;
            labelUploadFileName.Location = new Point(170, 87);
            labelUploadFileName.Name = "labelUploadFileName";
            labelUploadFileName.Size = new Size(205, 23);
            labelUploadFileName.TabIndex = 14;
            labelUploadFileName.TextAlign = ContentAlignment.MiddleLeft;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(387, 168);
            base.Controls.Add(labelUploadFileName);
            base.Controls.Add(labelFileTime);
            base.Controls.Add(labelFileName);
            base.Controls.Add(btnImport);
            base.Controls.Add(radioButton2);
            base.Controls.Add(radioButton1);
            base.Controls.Add(btnEnterLib);
            base.Controls.Add(btnClose);
            base.Location = new Point(0, 0);
            base.Name = "EnterLibDialog";
            Text = "整合文档签入库";
            Load += new EventHandler(EnterLibDialog_Load);
            ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Only stores the arguments; the network request waits until the Load event.
        /// </summary>
        public EnterLibDialog(string coopId, string fileId, NorsarelFileInfo selectFile)
        {
            InitializeComponent();

            this.coopId = coopId;
            this.fileId = fileId;
            this.selectFile = selectFile;
        }

        #region 数据

        /// <summary>
        /// 初始化数据
        /// </summary>
        private void InitData()
        {
            // Shows blanks when the type 0 reply gave no archived file.
            labelFileName.Text = fileObject != null ? fileObject.FileName : string.Empty;
            labelFileTime.Text = fileObject != null ? fileObject.Mtime : string.Empty;
        }

        #endregion

        private void EnterLibDialog_Load(object sender, EventArgs e)
        {
            //取得整合版本的数据
            GetIntegerModifyInfo();
        }

        /// <summary>
        /// 取得整合版本的数据
        /// </summary>
        private void GetIntegerModifyInfo()
        {
            // coopId and fileId are appended without escaping, so they must already be URL-safe.
            string url = Program.UI.BasicUrl + "/cooperation/getIntegerModifyInfo?"
            + "coopId=" + coopId + "&fileId=" + fileId + Util.GetUserMustIds(Program.MainController.UserInfo);

            // The first argument is the request type that NetCallback receives, which is how the
            // type 0 branch is chosen.
            NetRequestTask task = new NetRequestTask(0, this, null);
            task.Execute(url, true);
        }

        public void NetCallback(int requestType, params Object[] param)
        {
            try
            {
                // param[0] must be a JSON string; a null or unparsable value throws and ends up in
                // the catch below, which shows the exception text.
                string jsonResult = param[0] as string;
                JObject obj = JObject.Parse(jsonResult);

                Boolean success = Convert.ToBoolean(Util.GetJsonValue(obj.Children(), "success"));
                string msg = Util.GetJsonValue(obj.Children(), "msg");

                // A failed reply of either type shows the server message and leaves the dialog
                // open.
                if (!success)
                {
                    Util.ShowMessageBox("操作失败：" + msg, MyMessageBoxIcon.Error, this);
                    return;
                }

                // A successful type 1 (submit) response closes the dialog with an OK result.
                if (requestType == 0)
                {
                    if (success)
                    {
                        JToken data = obj["data"];

                        if (data != null && data is JArray)
                        {
                            JArray dataArray = (JArray)data;
                            // Each element overwrites both fields, so with several elements the
                            // last one wins. An empty array leaves the fields as they were, though
                            // InitData still runs.
                            foreach (var item in dataArray.Children())
                            {
                                //歸檔的文件信息
                                fileObject = FileViewModel.parseFileObject(item["fileObject"]);
                                //整合库的文件信息
                                integrationFileInfo = FileViewModel.parseFileObject(item["fileInfo"]);
                            }
                            InitData();
                        }
                    }
                }
                else if (requestType == 1)
                {
                    DialogResult = DialogResult.OK;
                    Close();
                }
            }
            catch (Exception ex)
            {
                Util.ShowMessageBox(ex.ToString(), MyMessageBoxIcon.Error, this);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Returns 0 while the first radio button is checked and 1 otherwise; Import branches on
        /// this value.
        /// </summary>
        public int GetFileType()
        {
            //归档文档类型
            if (radioButton1.Checked)
            {
                return 0;
            }
            else
            {
                return 1;
            }
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            // Switching the radio buttons first makes GetFileType return 1, so this button always
            // takes the other-document path.
            radioButton1.Checked = false;
            radioButton2.Checked = true;
            Import();
        }

        private void btnEnterLib_Click(object sender, EventArgs e)
        {
            Import();
        }

        //导入：整合版本或其他归档
        private void Import()
        {
            int type = GetFileType();
            if (type == 0) //版本
            {
                SubmitDocByIntegertor();
            }
            else    //其他归档
            {
                // This dereferences selectFile, so a null selectFile throws here.
                MoveCopyDialog dialog = new MoveCopyDialog(245, selectFile.Id, coopId);
                dialog.SetSourceName(selectFile.FileName);
                dialog.ShowOnScreenCenter(null);
            }
        }

        //导入版本
        private void SubmitDocByIntegertor()
        {
            // If the type 0 reply has not filled both fields, the click does nothing and shows no
            // message.
            if (integrationFileInfo != null && fileObject != null)
            {
                //fileId:整合版本的文件Id、oldFileId:归档文件的Id
                string url = Program.UI.BasicUrl + "/cooperation/submitdocbyintegertor?integeration=";
                url += Program.MainController.UserInfo.UserId;
                // Only the file name is escaped; fromType is fixed at 2. oldFileId carries the
                // archived file's Id, and the integeration parameter carries the current user's
                // id.
                url += "&fileId=" + integrationFileInfo.Id + "&id=" + coopId + "&fromType=" + 2 + "&oldFileId=" + fileObject.Id + "&fileName=" + Uri.EscapeDataString(selectFile.FileName ?? string.Empty) + Util.GetUserMustIds(Program.MainController.UserInfo);

                NetRequestTask task = new NetRequestTask(1, this, null);
                task.Execute(url, true);
            }
        }
    }
}
