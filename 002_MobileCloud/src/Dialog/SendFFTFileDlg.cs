/*
 * Lets the user pick recipient users and groups in an embedded member control and then turns that
 * choice into a file-distribution request. The constructors seed the state that decides what
 * happens on send: existing file ids, an existing link id, one local file, or a list of local
 * files, plus link settings in an FTPInfo. When the member control reports a send, ActionCallback
 * either starts a network request or queues upload tasks, passing this dialog as their callback.
 * NetCallback then reads the JSON reply, closes the dialog, notifies DlgCallback and, when
 * VERSION_FLAG is nonzero, forwards any fftRelationInfos array to Program.IMFormCallback under
 * action 13.
 */
using ControlExs;
using MobileCloud.Com;
using MobileCloud.Model;
using MobileCloud.FileTransfer;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace MobileCloud.Dialog
{
    public class SendFFTFileDlg : CCWin.CCSkinMain,INetCallback, IActionCallback
    {
        /// <summary>
        /// Read only when actionType is 37; when set, it sends a create-link request even outside
        /// the MYRECEIVE_FILE workspace.
        /// </summary>
        private bool flag;
        /// <summary>
        /// Concatenated as-is into request data, as fileIds when creating a link or as outerLinkId
        /// when adding recipients to an existing one.
        /// </summary>
        private string fileIds = "";
        private string fileName;
        private string fileSize;
        /// <summary>
        /// 42 uploads fileName and creates a link, 37 adds recipients; any other value, including
        /// the default -1, falls through to the index-based branch.
        /// </summary>
        private int actionType = -1;
        /// <summary>
        /// In the fallback branch, 0 or 1 creates a link from fileIds and 2 uploads every entry of
        /// fileNames; the default -1 matches neither, so nothing is sent.
        /// </summary>
        private int index = -1;
        private int dialogType;
        private bool upLoadFlag;
        /// <summary>
        /// Starts empty so the Count check in the index 2 branch works for dialogs built without a
        /// file list.
        /// </summary>
        private List<string> fileNames = new List<string>();
        private System.ComponentModel.IContainer components;
        private MemberControl memberControl1;
        /// <summary>
        /// Defaults to a fresh FTPInfo so constructors that take no link settings still have an
        /// object whose properties the request builders can read.
        /// </summary>
        private FTPInfo ftpInfo = new FTPInfo();

        /// <summary>
        /// Echoed back through DlgCallback.DialogCallback so the caller can tell which dialog
        /// completed.
        /// </summary>
        public int DialogType
        {
            get
            {
                return this.dialogType;
            }
            set
            {
                this.dialogType = value;
            }
        }

        public IDialogCallback DlgCallback { get; set; }
        public FTPInfo FtpInfo
        {
            get
            {
                return this.ftpInfo;
            }
            set
            {
                this.ftpInfo = value;
            }
        }

        /// <summary>
        /// Leaves the member control unwired, so no send callback reaches ActionCallback.
        /// </summary>
        public SendFFTFileDlg()
        {
            this.InitializeComponent();
        }

        public SendFFTFileDlg(string fileIds, int actionType, bool flag,bool isUpload)
        {
            this.InitializeComponent();
            this.fileIds = fileIds;
            this.actionType = actionType;
            this.flag = flag;
            this.upLoadFlag = isUpload;
            // Must follow InitializeComponent, which creates memberControl1 with CallType 0,
            // SetType 0 and no callback; setting ActCallback routes the send click to
            // ActionCallback case 3, and DisplayUserData runs last so it sees these settings.
            this.memberControl1.CallType = 3;
            this.memberControl1.SetType = 1;
            this.memberControl1.ActCallback = this;
            this.memberControl1.DisplayUserData();
        }

        /// <summary>
        /// Used with an index that picks the fallback branch when actiontype is neither 42 nor 37.
        /// </summary>
        public SendFFTFileDlg(string fileIds, FTPInfo ftpInfo, int index,int actiontype)
        {
            this.InitializeComponent();
            this.SetDbStyle();
            this.ftpInfo = ftpInfo;
            this.fileIds = fileIds;
            this.index = index;
            this.actionType = actiontype;
            this.memberControl1.CallType = 3;
            this.memberControl1.SetType = 1;
            this.memberControl1.ActCallback = this;
            this.memberControl1.DisplayUserData();
        }
        /// <summary>
        /// fileName must be a readable local path, since the send path of actionType 42 opens it
        /// for its length and MD5 hash.
        /// </summary>
        public SendFFTFileDlg(string fileName,  string fileSize, int actionType)
        {
            this.InitializeComponent();
            this.SetDbStyle();
            this.fileName = fileName;
            this.fileSize = fileSize;
            this.actionType = actionType;
            this.memberControl1.CallType = 3;
            this.memberControl1.SetType = 1;
            this.memberControl1.ActCallback = this;
            this.memberControl1.DisplayUserData();
        }
        /// <summary>
        /// actionType stays -1 here, so sending always takes the index branch; index 2 uploads each
        /// listed file.
        /// </summary>
        public SendFFTFileDlg(List<string> fileNames, FTPInfo ftpInfo, int index)
        {
            this.InitializeComponent();
            this.SetDbStyle();
            this.ftpInfo = ftpInfo;
            this.fileNames = fileNames;
            this.index = index;
            this.memberControl1.CallType = 3;
            this.memberControl1.SetType = 1;
            this.memberControl1.ActCallback = this;
            this.memberControl1.DisplayUserData();
        }
        private void SetDbStyle()
        {
            // DoubleBuffered is protected on Control, so it is looked up by reflection with
            // NonPublic binding and handed to the Util helper to set on this form.
            PropertyInfo propertyInfo = base.GetType().GetProperty("DoubleBuffered",
             BindingFlags.Instance | BindingFlags.NonPublic);
            Util.SetControlDoubleBuffered(this, propertyInfo);
        }

        #region INetCallback 成员

        /// <summary>
        /// param[0] must be the reply JSON as a string; a null, empty or non-string value returns
        /// without closing, and text that is not valid JSON makes JObject.Parse throw to the
        /// caller.
        /// </summary>
        public void NetCallback(int requestType, params object[] param)
        {
            string str = param[0] as string;
            if (string.IsNullOrEmpty(str))
            {
                return;
            }
            JObject jObject = JObject.Parse(str);

            bool success = Convert.ToBoolean(Util.GetJsonValue(jObject.Children(), "success"));
            string msg = Util.GetJsonValue(jObject.Children(), "msg");

            // Applies to every request type: a failed reply shows the server message and closes
            // the dialog without notifying DlgCallback.
            if (!success)
            {
                Util.ShowMessageBox("操作失败：" + msg, MyMessageBoxIcon.Error, null);
                this.Close();
                return;
            }

            // 143 comes from the index 0/1 create-link request; 37 comes from the add-recipient or
            // create-link requests of actionType 37 and from the upload task of actionType 42.
            if (requestType == 143 || requestType == 37)
            {
                if (success)
                {
                    this.DialogResult = System.Windows.Forms.DialogResult.OK;
                    this.Close();
                    if (this.DlgCallback != null)
                    {
                        this.DlgCallback.DialogCallback(this.DialogType, System.Windows.Forms.DialogResult.OK);
                    }
                    if (Program.VERSION_FLAG != 0)
                    {
                        // Here data must be an object; only its fftRelationInfos member is
                        // forwarded, and only when it is an array.
                        var cs = jObject["data"];
                        if (cs != null)
                        {
                            string str1 = cs.ToString();
                            JObject jObject1 = JObject.Parse(str1);
                            var jsonArray = jObject1["fftRelationInfos"];
                            if (jsonArray != null && jsonArray is JArray)
                            {
                                Program.IMFormCallback.ActionCallback(13, jsonArray.ToString(), ftpInfo);
                            }
                        }
                    }
                   
                }
            }
            else if (requestType == 1)
            {
                // Type 1 replies come from the per-file upload tasks of the index 2 branch; the
                // dialog was already closed when they were queued, so only DialogResult is set.
                if (success)
                {
                    this.DialogResult = System.Windows.Forms.DialogResult.OK;
                    if (this.DlgCallback != null)
                    {
                        this.DlgCallback.DialogCallback(this.DialogType, System.Windows.Forms.DialogResult.OK);
                    }
                    // The first completed upload switches the workspace to TRANSFER_FFT, so with
                    // several files later replies skip the relation forwarding unless the
                    // workspace is set back to FFT_FILECREATE in between.
                    if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.FFT_FILECREATE)
                    {
                        Program.MainController.CurrentWorkspace = WorkSpaceEnum.TRANSFER_FFT;
                        if (Program.VERSION_FLAG != 0)
                        {
                            var cs = jObject["data"];
                            if (cs != null)
                            {
                                // The upload reply may carry the array directly or wrapped in an
                                // object; both shapes forward the same array text.
                                if (cs is JArray)
                                {
                                    Program.IMFormCallback.ActionCallback(13, cs.ToString(), ftpInfo);
                                }
                                else
                                {
                                    string str1 = cs.ToString();
                                    JObject jsObject1 = JObject.Parse(str1);
                                    var jsonArray = jsObject1["fftRelationInfos"];
                                    if (jsonArray != null && jsonArray is JArray)
                                    {
                                        Program.IMFormCallback.ActionCallback(13, jsonArray.ToString(), ftpInfo);
                                    }
                                }
                            }
                        }
                    }

                    
                }
            }
        }
        #endregion


        #region IActionCallback 成员
        public void ActionCallback(int requestType, params object[] results)
        {


            switch (requestType)
            {
                // The member control reports close with 0; values 1 and 2 are deliberately
                // ignored.
                case 0:
                    this.Close();
                    break;
                case 1:
                    break;
                case 2:
                    break;
                case 3://点击发送之后回调
                    try
                    {
                        // results is read as [user ids, unused, group ids]; any other length does
                        // nothing and leaves the dialog open.
                        if (results.Length == 3)
                        {
                            results[1].ToString();
                            string member = results[2].ToString();
                            string sendto = results[0].ToString();
                            string url = "";
                            string data = "";

                            // Builds a createFFTForUploadFile URL with all link settings, the
                            // escaped name (for example "a b.txt" becomes "a%20b.txt"), the byte
                            // length and MD5, and a token of MachineId followed by the hash; the
                            // task uses request type 37, so its reply closes the dialog in
                            // NetCallback.
                            if (actionType == 42)//转发为外链的文件，先上传文件
                            {
                                FileInfo fi = new FileInfo(fileName);
                                string hash = Util.GetMD5HashFromFile(fileName);
                                bool needReplace = true;
                                bool needCreateVersion = true;

                                UploadFileTask task = new UploadFileTask(37, this, fileName, WorkSpaceEnum.NONE);
                                url = Program.UI.BasicUrl + "/FFTShare/createFFTForUploadFile" +
                                    "?ownerId=" + Program.MainController.UserInfo.UserId
                                     + Util.GetUserMustIds(Program.MainController.UserInfo)
                                    + "&linkType=" + ftpInfo.LinkType
                                    + "&fileName=" + Uri.EscapeDataString(fi.Name)
                                    + "&size=" + fi.Length
                                    + "&hash=" + hash
                                    + "&needReplace=" + needReplace
                                    + "&needCreateVersion=" + needCreateVersion
                                    + "&readDate=" + ftpInfo.Readdate
                                    + "&uploadPassWd=" + Util.UrlEncodeUTF8(ftpInfo.Uploadpawd)
                                    + "&readCount=" + ftpInfo.Readcount
                                    + "&uploadDate=" + ftpInfo.Uploaddate
                                    + "&numberGroupIds=" + member
                                    + "&token=" + Program.MainController.MachineId + hash;
                                task.Execute(url, sendto);
                                task.Start();

                                //上传文件
                                Program.MainController.FileTransferManage.AddUploadTask(task, true, true, false);

                                Program.MainController.FileTransferManage.ShowView();


                            }

                            // After the 42 branch this else path also runs, but with that
                            // constructor index is -1, so no second request is made.
                            if (actionType == 37)//添加分发人
                            {

                                if (results.Length == 3)
                                {
                                    NetRequestTask task1 = new NetRequestTask(37, this, null);

                                    // In TRANSFER_FFT, fileIds holds an existing link id and
                                    // recipients are added to it; if neither workspace condition
                                    // nor flag holds, nothing is sent and the dialog stays open.
                                    if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.TRANSFER_FFT)
                                    {
                                        url = Program.UI.BasicUrl + "/FFTShare/addFFTUserGroup" + Util.GetOnlyUserMustIds(Program.MainController.UserInfo);
                                        data = "&outerLinkId=" + fileIds + "&userIds=" + sendto + "&groupIds=" + member;
                                        task1.Execute(url, data, true);
                                    }
                                    else if(Program.MainController.CurrentWorkspace == WorkSpaceEnum.MYRECEIVE_FILE || flag)
                                    {
                                        url = Program.UI.BasicUrl + "/FFTShare/createFFTForFileIds?ownerId=" + 
                                            Program.MainController.UserInfo.UserId
                                            + "&readDate=" + ftpInfo.Readdate
                                            + "&uploadPassWd=" + Util.UrlEncodeUTF8(ftpInfo.Uploadpawd)
                                            + "&readCount=" + ftpInfo.Readcount
                                            + "&uploadDate=" + ftpInfo.Uploaddate
                                            + "&linkType=" + ftpInfo.LinkType
                                            + Util.GetUserMustIds(Program.MainController.UserInfo);
                                        data = "&fileIds=" + fileIds + "&userIds=" + sendto + "&groupIds=" + member;
                                        task1.Execute(url, data, true);
                                    }
                                }
                            }
                            else
                            {
                                if (results.Length == 3)
                                {
                                    NetRequestTask task1 = new NetRequestTask(143, this, null);

                                    // Reply type 143 closes the dialog and notifies the caller in
                                    // NetCallback.
                                    if (index == 0 || index == 1)
                                    {
                                        url = Program.UI.BasicUrl + "/FFTShare/createFFTForFileIds?ownerId=" + Program.MainController.UserInfo.UserId
                                            + "&readDate=" + ftpInfo.Readdate
                                            + "&uploadPassWd=" + Util.UrlEncodeUTF8(ftpInfo.Uploadpawd)
                                            + "&readCount=" + ftpInfo.Readcount
                                            + "&uploadDate=" + ftpInfo.Uploaddate
                                            + "&linkType=" + ftpInfo.LinkType
                                            + Util.GetUserMustIds(Program.MainController.UserInfo);
                                        data = "&fileIds=" + fileIds + "&userIds=" + sendto + "&groupIds=" + member;
                                        task1.Execute(url, data, true);
                                    }
                                    else if (index == 2 && fileNames.Count >= 1)
                                    {
                                        this.Close();                                        
                                        foreach (string each in fileNames)
                                        {
                                            UploadFileTask uploadFileTask = new UploadFileTask(1, this, each, WorkSpaceEnum.FFT_FILECREATE);
                                            uploadFileTask.Execute(Program.MainController.UserInfo.UserId, "", "", sendto, member,
                                                ftpInfo.Uploadpawd, ftpInfo.Uploaddate, ftpInfo.Readdate, ftpInfo.Readcount, ftpInfo.LinkType);
                                            Program.MainController.FileTransferManage.AddUploadTask(uploadFileTask, true, true, false);
                                        }
                                        Program.MainController.FileTransferManage.ShowView();
                                    }
                                }
                            }


                        }
                    }
                    catch (Exception e)
                    {
                        // Failures such as an unreadable file or a null settings value are only
                        // written to the console, leaving the dialog open.
                        Console.WriteLine(e.Message);
                    }
                    break;
            }
        }


        #endregion


        #region 代码生成的
        /// <summary>
        /// Disposes the designer's component container, if any, before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates memberControl1 filling the client area; its callback and mode values here are
        /// placeholders that the parameterized constructors overwrite afterwards.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SendFFTFileDlg));
            this.memberControl1 = new MobileCloud.Com.MemberControl();
            this.SuspendLayout();
            // 
            // memberControl1
            // 
            this.memberControl1.ActCallback = null;
            this.memberControl1.BackColor = System.Drawing.Color.White;
            this.memberControl1.CallType = 0;
            this.memberControl1.CompanyLibPermissionList = null;
            this.memberControl1.DialogType = 0;
            this.memberControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.memberControl1.ForeColor = System.Drawing.Color.Black;
            this.memberControl1.GroupId = "";
            this.memberControl1.Location = new System.Drawing.Point(3, 24);
            this.memberControl1.Name = "memberControl1";
            this.memberControl1.PermissionList = null;
            this.memberControl1.SetType = 0;
            this.memberControl1.Size = new System.Drawing.Size(551, 456);
            this.memberControl1.TabIndex = 0;
            // 
            // SendFFTFileDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(108)))), ((int)(((byte)(182)))));
            this.ClientSize = new System.Drawing.Size(557, 483);
            this.CloseDownBack = global::MobileCloud.Properties.Resources.closeDownBack;
            this.CloseMouseBack = global::MobileCloud.Properties.Resources.closeMouseBack;
            this.CloseNormlBack = global::MobileCloud.Properties.Resources.closeNormlBack;
            this.Controls.Add(this.memberControl1);
            this.EffectBack = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(108)))), ((int)(((byte)(182)))));
            this.EffectWidth = 2;
            this.ForeColor = System.Drawing.Color.White;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SendFFTFileDlg";
            this.Text = "文件转发";
            this.ResumeLayout(false);

        }
        #endregion

    }
}
