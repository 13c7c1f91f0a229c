/*
 * Shows one company approval request in a dialog and lets the user act on it according to the view
 * type it was opened with. On Load it asks the server for the request by its id, and the reply
 * comes back through NetCallback, which replaces the stored CompanyApproval and fills the
 * read-only fields and the file list. The action button then opens an audit dialog, fetches audit
 * details, or cancels the request. Each network reply is routed back into NetCallback by its
 * request type number: 0 for load, 1 for audit details, 2 for cancel. When the request is in
 * status "1" under view type 2, a further button lets the user save the attached files through the
 * transfer manager.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using ControlExs;
using Newtonsoft.Json;
using GalroFen.Dialog;
using MobileCloud;
using Newtonsoft.Json.Linq;
using MobileCloud.FileTransfer;
using MobileCloud.Dialog;

namespace MobileCloud.EnterpriseLibrary
{
    public partial class ApplicationDetailDialog : BasicDialog, INetCallback
    {
        /// <summary>
        /// Until the Load request (type 0) succeeds this is the caller's object, whose id drives
        /// that first request; afterwards it is replaced by the server's copy.
        /// </summary>
        private CompanyApproval companyApproval;
        /// <summary>
        /// Selects the action button's role: 0 audits, 1 shows audit details, and 2 is the
        /// applicant's own request, where the role also depends on status.
        /// </summary>
        private int viewType;

        public ApplicationDetailDialog(int viewType, CompanyApproval c)
        {
            InitializeComponent();
            this.companyApproval = c;
            this.viewType = viewType;
        }

        /// <summary>
        /// 初始化申请详情界面
        /// </summary>
        private void InitData()
        {
            // Runs only after a successful type 0 reply, so these values come from the server's
            // copy rather than the caller's.
            this.textApplyer.Text = companyApproval.applyUserName;
            this.textApplyTime.Text = companyApproval.cTime;
            this.textApplyReason.Text = companyApproval.reason;
            this.textApplyer.ReadOnly = true;
            this.textApplyTime.ReadOnly = true;
            this.textApplyReason.ReadOnly = true;
            // Clearing first means the panel holds only this approval's files even if the data is
            // loaded again; null entries are skipped.
            this.flowLayoutPanel.Controls.Clear();
            foreach (NorsarelFileInfo info in companyApproval.fileObjectList)
            {
                if (info != null)
                    this.flowLayoutPanel.Controls.Add(CreateFileItem(info.FileName));
            }
            switch (this.viewType)
            {
                case 0:
                    this.btnAction.Text = "审核";
                    break;
                case 1:
                    this.btnAction.Text = "审核详情";
                    break;
                case 2:
                    // In view type 2, status "0" turns the button into cancel; any other status
                    // shows audit details, and status "1" also reveals the download button.
                    if (string.Equals(companyApproval.status, "0"))
                    {
                        this.btnAction.Text = "取消申请";
                    }
                    else
                    {
                        this.btnAction.Text = "审核详情";

                        if (companyApproval.status.Equals("1")) 
                        {
                            this.btnGetFile.Visible = true;
                        }
                    }
                    break;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel tells the opener that nothing changed.
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            switch (this.viewType)
            {
                case 0:
                    // This dialog closes with OK only when the audit dialog returns OK, so the
                    // opener can tell that an audit happened.
                    AuditDialog dialog = new AuditDialog(companyApproval.id);
                    if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        DialogResult = System.Windows.Forms.DialogResult.OK;
                        Close();
                    }
                    break;
                case 1:
                    // Request type 1 looks the approval up by approvalId, and its reply opens
                    // AuditDetailDialog instead of refreshing this dialog.
                    string url = Program.UI.BasicUrl + "/company/getApplyInfo?applyId=" + companyApproval.approvalId + Util.GetUserMustIds(Program.MainController.UserInfo);
                    NetRequestTask task = new NetRequestTask(1, this, null);
                    task.Execute(url, true);
                    break;
                case 2:
                    if (string.Equals(companyApproval.status, "0"))
                        DeleteCompanyApproval();
                    else
                    {
                        // Status "4" looks the request up by its own id, and every other status
                        // uses approvalId; for example, status "2" uses approvalId.
                        string id = string.Equals(companyApproval.status, "4") ? companyApproval.id : companyApproval.approvalId;
                        url = Program.UI.BasicUrl + "/company/getApplyInfo?applyId=" + id + Util.GetUserMustIds(Program.MainController.UserInfo);
                        task = new NetRequestTask(1, this, null);
                        task.Execute(url, true);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 取消申请
        /// </summary>
        private void DeleteCompanyApproval()
        {
            // Request type 2; once the server reports success, NetCallback closes this dialog with
            // OK.
            string url = Program.UI.BasicUrl + "/company/deleteCompanyApproval?ids=" + companyApproval.id + Util.GetUserMustIds(Program.MainController.UserInfo);
            NetRequestTask task = new NetRequestTask(2, this, null);
            task.Execute(url, true);
        }


        /// <summary>
        /// Builds an underlined blue label that shows only the file name; no click handler is
        /// attached to it.
        /// </summary>
        private Label CreateFileItem(string fileName)
        {
            Label label = new Label();
            label.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            label.ForeColor = System.Drawing.Color.Blue;
            label.Location = new System.Drawing.Point(3, 0);
            label.Size = new System.Drawing.Size(226, 23);
            label.Text = fileName;
            label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            return label;
        }

        private void ApplicationDetailDialog_Load(object sender, EventArgs e)
        {
            // Each time the form loads it issues the type 0 request whose reply fills the fields.
            GetApplyInfo();
        }

        /// <summary>
        /// 获取审核详情
        /// </summary>
        private void GetApplyInfo()
        {
            // Uses the id passed in by the caller; the type 0 reply replaces companyApproval and
            // calls InitData.
            string url = Program.UI.BasicUrl + "/company/getApplyInfo?applyId=" + companyApproval.id + Util.GetUserMustIds(Program.MainController.UserInfo);
            NetRequestTask task = new NetRequestTask(0, this, null);
            task.Execute(url, true);
        }

        public void NetCallback(int requestType, params object[] param)
        {
            try
            {
                // param[0] is expected to be the JSON response text; a missing or malformed reply
                // throws, the empty catch swallows it, and the dialog stays as it was.
                string json = param[0] as string;
                JObject jObject = JObject.Parse(json);
                bool success = Convert.ToBoolean(Util.GetJsonValue(jObject.Children(), "success"));

                string msg = Util.GetJsonValue(jObject.Children(), "msg");
                // A failed reply shows the server's msg and stops, whatever the request type.
                if (!success)
                {
                    Util.ShowMessageBox("操作失败：" + msg, ControlExs.MyMessageBoxIcon.Error, this);
                    return;
                }
                if (requestType == 0 || requestType == 1)
                {
                    // Types 0 and 1 share this parsing; if data is not a JSON object, nothing
                    // further happens.
                    JToken jApply = jObject["data"];
                    if (jApply != null && jApply is JObject)
                    {
                        JToken jsonResults = jApply;

                        // This local object shadows the field, and only type 0 assigns it back to
                        // the field.
                        CompanyApproval companyApproval = new CompanyApproval();

                        companyApproval.id = Util.objToString(jsonResults["id"]);
                        companyApproval.reason = Util.objToString(jsonResults["reason"]);
                        companyApproval.cTime = Util.objToString(jsonResults["cTime"]);
                        companyApproval.status = Util.objToString(jsonResults["status"]);
                        companyApproval.stopReason = Util.objToString(jsonResults["stopReason"]);
                        companyApproval.applyUserId = Util.objToString(jsonResults["applyUserId"]);
                        companyApproval.applyUserName = Util.objToString(jsonResults["applyUserName"]);
                        companyApproval.targetUserId = Util.objToString(jsonResults["targetUserId"]);
                        companyApproval.approvalId = Util.objToString(jsonResults["approvalId"]);
                        companyApproval.approvalType = Util.objToString(jsonResults["approvalType"]);

                        JToken jApplys = jsonResults["fileObjectList"];
                        if (jApplys != null && jApplys is JArray)
                        {
                            JArray childItems = (JArray)jApplys;
                            foreach (JToken jApplyItem in childItems.Children())
                            {
                                // An item is taken either as an object or as a property whose
                                // value is an object; FileViewModel.parseFileObject turns it into
                                // a NorsarelFileInfo, and null results are dropped.
                                if (jApplyItem is JObject || (jApplyItem as JProperty).Value is JObject)
                                {
                                    NorsarelFileInfo fileObj = FileViewModel.parseFileObject(jApplyItem);
                                    if (fileObj != null)
                                    {
                                        companyApproval.fileObjectList.Add(fileObj);
                                    }
                                }
                            }
                        }
                        if (requestType == 0)
                        {
                            this.companyApproval = companyApproval;
                            InitData();
                        }
                        else if (requestType == 1)
                        {
                            AuditDetailDialog auditDialog = new AuditDetailDialog(companyApproval);
                            auditDialog.ShowOnScreenCenter(this);
                        }
                    }
                }
                else if (requestType == 2)
                {
                    // Closing with OK tells the opener that the request was cancelled on the
                    // server.
                    if (success)
                    {
                        DialogResult = System.Windows.Forms.DialogResult.OK;
                        Close();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Joins the ids of all attached files with commas and no trailing comma: ids 7, 9 and 12
        /// give "7,9,12", and an empty list gives an empty string.
        /// </summary>
        private string GetSelectFileIds()
        {
            string fileId = string.Empty;
            for (int i = 0; i < companyApproval.fileObjectList.Count; i++)
            {
                NorsarelFileInfo fileInfo = companyApproval.fileObjectList[i];
                if (i == companyApproval.fileObjectList.Count - 1)
                {
                    fileId += fileInfo.Id;
                }
                else
                {
                    fileId = fileId + fileInfo.Id + ",";
                }
            }
            return fileId;
        }

        private void btnGetFile_Click(object sender, EventArgs e)
        {
            // After OK, a ContinueActionType of 1 goes on to a local download, and any other value
            // closes this dialog with OK.
            MoveCopyDialog dialog = new MoveCopyDialog(254, companyApproval.id, "");
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                if (dialog.ContinueActionType == 1)
                {
                    DownlaodFile();
                }
                else
                {
                    DialogResult = System.Windows.Forms.DialogResult.OK;
                    Close();
                }
            }
        }

        public void DownlaodFile()
        {
            // The folder chooser runs through FolderBrowserDialogThread, and the chosen path
            // arrives in FolderBrowserDialogThreadHandle.
            FolderBrowserDialogThread thread = new FolderBrowserDialogThread(this, "请选择文件保存路径：");
            thread.handle += new FolderBrowserDialogThread.FolderBrowserDialogThreadHandle(FolderBrowserDialogThreadHandle);
            thread.Show();
        }

        private void FolderBrowserDialogThreadHandle(object sender, string path)
        {
            if (!string.IsNullOrEmpty(path))
            {
                // Default target is <path>\<id>.zip, kept whenever the download is zipped.
                string fileName = path + "\\" + companyApproval.id + ".zip";
                int count = companyApproval.fileObjectList.Count;

                // The server addresses the whole approval by its id, and sourcePath is left empty.
                string urlPath = Program.UI.BasicUrl + "/company/downloadCompanyApproval?ownerId=" + Program.MainController.UserInfo.UserId + "&ownerType=1&id=" + companyApproval.id + Util.GetUserMustIds(Program.MainController.UserInfo) + "&sourcePath=";

                DownloadFileTask task = new DownloadFileTask(3, Program.MainController.FileViewModel);

                // A single plain file keeps its own name and is not zipped, so one file report.pdf
                // saves as <path>\report.pdf; one folder, two or more files, or zero files set
                // IsZip and keep <id>.zip.
                if (count == 1)
                {
                    NorsarelFileInfo fileObject = companyApproval.fileObjectList[0];
                    if (!fileObject.IsFold())
                    {
                        fileName = path + "\\" + fileObject.FileName;
                    }
                    else
                    {
                        task.IsZip = true;
                    }
                }
                else
                {
                    task.IsZip = true;
                }

                task.Execute(urlPath, fileName, 0, "", false, "");
                // The task is handed to the transfer manager, whose view is then shown so the
                // download can be followed.
                Program.MainController.FileTransferManage.AddDownloadTask(task, true, true, false);

                Program.MainController.FileTransferManage.ShowView();
            }
            // Closes even when no folder was chosen, so cancelling the chooser also ends this
            // dialog.
            Close();
        }
    }
}
