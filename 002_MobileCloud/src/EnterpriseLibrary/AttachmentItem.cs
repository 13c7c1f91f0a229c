/*
 * Shows one enterprise-library attachment as a row with an icon, its file name and action icons
 * for read, edit, rename, delete and download, each visible only if the permission string grants
 * it. Rename and delete send requests to the server with this control as the network callback. On
 * success the parent is told to refresh through IActionCallback. Read and edit either hand a
 * properties file to an external document editor or download the file into a local cache watched
 * for edits. Download either asks for out-of-library approval or saves the file to a folder the
 * user picks. NetCallback receives the server replies, and MsgboxCallback receives the answers
 * from the confirmation boxes.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using ControlExs;
using ControlExs.ControlExs.Controls.MessageBox;
using MobileCloud.Dialog;
using MobileCloud.EditFile;
using MobileCloud.FileTransfer;
using Newtonsoft.Json.Linq;

namespace MobileCloud.EnterpriseLibrary
{
    public partial class AttachmentItem : UserControl, INetCallback, IMsgboxCallback
    {
        /// <summary>
        /// Told ActionCallback(0) after a rename or delete succeeds, so the owning list can reload
        /// its attachments.
        /// </summary>
        IActionCallback parentCallback;
        private NorsarelFileInfo fileInfo;
        /// <summary>
        /// Raw permission string kept as given; the constructor decodes it with
        /// MenuEpLibFile.GetPermission, one index per action.
        /// </summary>
        string permission;
        public AttachmentItem(NorsarelFileInfo fileInfo, string permission, IActionCallback parentCallback)
        {
            InitializeComponent();
            this.parentCallback = parentCallback;
            this.fileInfo = fileInfo;
            this.permission = permission;
            labelFileName.Text = fileInfo.FileName;
            // The file icon comes from the main form's shared small image list, at an index chosen
            // from the file name.
            int fileIconId = Util.GetFileIconId(fileInfo.FileName);
            Image image = Program.UI.MainForm.SmallImageList.Images[fileIconId];
            labelIcon.Image = image;
            //预览权限
            bool hasReadPermission = MenuEpLibFile.GetPermission(permission, PermissonIndex.PermissonRead);
            // Each action icon's visibility follows one permission bit, so a hidden icon's click
            // handler cannot be reached from the UI.
            read.Visible = hasReadPermission;
            //编辑权限
            bool isEditPermission = MenuEpLibFile.GetPermission(permission, PermissonIndex.PermissonWrite);
            edit.Visible = isEditPermission;
            //重命名权限
            bool isRenamePermission = MenuEpLibFile.GetPermission(permission, PermissonIndex.PermissonRename);
            rename.Visible = isRenamePermission;
            //删除权限
            bool hasDelPermission = MenuEpLibFile.GetPermission(permission, PermissonIndex.PermissonDelete);
            delete.Visible = hasDelPermission;
            //下载权限
            bool hasOutLibPermission = MenuEpLibFile.GetPermission(permission, PermissonIndex.PermissonOutLib);
            download.Visible = hasOutLibPermission;
        }

        /// <summary>
        /// Edit opens the file for writing; read_Click uses the same path with readOnly set.
        /// </summary>
        private void edit_Click(object sender, EventArgs e)
        {
            DownlaodFile(true);
        }

        private void rename_Click(object sender, EventArgs e)
        {
            InputDialog dialog = new InputDialog();
            dialog.Text = "请输入文件名";
            // Only the base name is offered for editing and the extension is kept. For
            // "report.v2.docx" the last dot is at 9, so the box shows "report.v2" with characters
            // 0 to 9 selected. Typing "summary" produces "summary.docx". A name with no dot is
            // edited whole.
            int dotIndex = fileInfo.FileName.LastIndexOf(".");
            if (dotIndex == -1)
            {
                dialog.SetDefaultText(fileInfo.FileName, 0, fileInfo.FileName.Length);
            }
            else
            {
                dialog.SetDefaultText(fileInfo.FileName.Substring(0, dotIndex), 0, dotIndex);
            }
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                string fileName = "";
                if (dotIndex == -1)
                {
                    fileName = dialog.InputContent;
                }
                else if (dotIndex < fileInfo.FileName.Length)
                {
                    fileName = dialog.InputContent + fileInfo.FileName.Substring(dotIndex, fileInfo.FileName.Length - dotIndex);
                }
                // The new name is compared with the trimmed old name, so an unchanged name only
                // raises a warning and sends nothing.
                if (fileName == fileInfo.FileName.Trim())
                {
                    Util.ShowMessageBox("文件名没有做任何修改", MyMessageBoxIcon.WARNING, Program.UI.MainForm);
                    return;
                }
                if (!FileViewModel.ValidFileName(fileName))
                {
                    return;
                }
                // The new name is URL-encoded, and the current display path is sent as sourcePath.
                string url = Program.UI.BasicUrl + "/company/renameFileAttachment" + "?" + "fileId=" + fileInfo.Id
                     + "&newName=" + Util.UrlEncodeUTF8(fileName) + "&sourcePath=" + Program.MainController.FileViewModel.GetShowPath() + Util.GetUserMustIds(Program.MainController.UserInfo);
                if (!string.IsNullOrEmpty(url))
                {
                    // The rename request is tagged DOWNLOAD_FILE_ATTACHMENT, and NetCallback
                    // handles that tag by asking the parent to refresh.
                    NetRequestTask task = new NetRequestTask((int)RequestTypeEnum.DOWNLOAD_FILE_ATTACHMENT, this);
                    task.Execute(url, true);
                }
            }
        }

        private void delete_Click(object sender, EventArgs e)
        {
            // The answer comes back through MsgboxCallback under WARNING_DELETE, which is where
            // the delete request is actually sent.
            MyMessageBox.Show(Program.UI.MainForm, "确定要删除该附件吗？", "删除提示", MyMessageBoxIcon.QUESTION, MyMessageBoxButtons.OKCancel,
            this, (int)DialogTypeEnum.WARNING_DELETE);

        }
        private void download_Click(object sender, EventArgs e)
        {
            // Audit type 1 means taking the document out needs approval, unless the current user
            // is the library manager named in the file's JSON.
            int auditType = fileInfo.GetIntValueOfJson("auditType");
            string managerId = fileInfo.GetStringValueOfJson("managerId");
            if (auditType == 1 && !managerId.Equals(Program.MainController.UserInfo.UserId))
            {
                if (MyMessageBox.Show(null, "文档出库需要文库管理员审核批准,是否立即申请转出文档？", "转出提示", MyMessageBoxIcon.QUESTION, 
                    MyMessageBoxButtons.OKCancel) == DialogResult.OK)
                {
                    // Instead of downloading, the user can file an out-of-library request
                    // addressed to that manager.
                    RequestOutLibDialog dialog = new RequestOutLibDialog(fileInfo.Id, managerId);
                    dialog.ShowOnScreenCenter(this);
                }
            }
            else
            {
               DownlaodFile(false);
            }
            
        }
        /// <param name="isOpen">是否打开</param>
        /// <param name="readOnly">是否阅读</param>
        public void DownlaodFile(bool isOpen,bool readOnly=false)
        {
            UserInfo userInfo = Program.UI.UserInfo;
            string filePath = null;
            if (isOpen)
            {
                filePath = userInfo.UserDefaultFilePath;
                // The external editor is used only when local editing is off and the file name is
                // one it can open. Otherwise local editing decides, and if it is off the open is
                // refused.
                if (!Program.FileEditedLocally && Util.IsOpenByNorsarelOffice(fileInfo.FileName))
                {
                    //sugon打开文件
                    String properties = "";
                    // The editor gets its session and file details through a properties file
                    // rather than the command line. The file name is URL-encoded twice, and
                    // needDecode=true is written next to it.
                    properties = "host=" + Util.UrlEncodeUTF8(Program.UI.BasicUrl) + "&" +
                            "fileId=" + fileInfo.Id + "&" +
                            "fileParentId=" + fileInfo.ParentId + "&" +
                            "userId=" + userInfo.UserId + "&" +
                            "sessionId=" + userInfo.SessionId + "&" +
                            "ownerId=" + fileInfo.OwnerId + "&" +
                            "fileLength=" + fileInfo.FileSize + "&" +
                            "fileName=" + Util.UrlEncodeUTF8(Util.UrlEncodeUTF8(fileInfo.FileName)) + "&" +
                            "ownerType=" + fileInfo.OwnerType + "&" +
                            "isVersionCompare=false&" +
                            "hasDownload=true" + "&readOnly="+(readOnly?"true":"false") + "&versionType=1&needDecode=true";
                    // A timestamp gives each properties file its own name inside the open\temp
                    // folder of the user's default path.
                    String tempFileName = DateTime.Now.ToString("yyyyMMddhhmmssffff");
                    String path = userInfo.UserDefaultFilePath + "\\open\\temp\\";
                    if (!System.IO.Directory.Exists(path))
                    {
                        try
                        {
                            System.IO.Directory.CreateDirectory(path);
                        }
                        catch (Exception)
                        {
                            // If the temp folder cannot be created, the open is dropped without a
                            // message.
                            return;
                        }
                    }
                    path = path + tempFileName + ".properties";
                    System.IO.FileStream fs = new System.IO.FileStream(path, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Write);
                    byte[] bytes = System.Text.Encoding.UTF8.GetBytes(properties);
                    fs.Write(bytes, 0, bytes.Length);
                    fs.Close();
                    OpenFileByNorsarelOffice(path);
                    return;
                }
                else
                {
                    if (Program.FileEditedLocally)
                    {
                        DownloadFileTask task = new DownloadFileTask((int)RequestTypeEnum.DOWNLOAD, this);
                        string ownerId = fileInfo.OwnerId;
                        // Each file gets its own cache subfolder, named by
                        // FileViewModel.CacheFoldId, so attachments with the same name do not
                        // collide.
                        string downloadPath = filePath + "\\" + FileViewModel.CacheFoldId(fileInfo);
                        if (!Util.CreateDirectory(downloadPath))
                        {
                            Util.ShowMessageBox("创建缓存路径出错", MyMessageBoxIcon.WARNING, null);
                            return;
                        }
                        // Non-file entries are downloaded as a zip, so ".zip" is appended to the
                        // local name.
                        string localFilePath = fileInfo.IsFile() ? downloadPath + "\\" + fileInfo.FileName
                                : downloadPath + "\\" + fileInfo.FileName + ".zip";
                        // Rejects names that would resolve outside the cache folder, such as ones
                        // containing "..\".
                        if (!IsInsideFolder(downloadPath, localFilePath))
                        {
                            Util.ShowMessageBox("文件名不合法", MyMessageBoxIcon.WARNING, null);
                            return;
                        }
                        string url = Program.UI.BasicUrl + "/personalcontrol/download" + "?" + "ownerId=" + ownerId + "&" +
                                "ownerType=0&" +
                                "fileId=" + fileInfo.Id +
                                Util.GetUserMustIds(Program.MainController.UserInfo);
                        // The watcher returns null when this local path already has an edit task.
                        // The download is then refused with a message that the file is open or in
                        // use.
                        FileEditTask editTask = FileEditWatcher.Instance.CreateTask(localFilePath, 
                            WorkSpaceEnum.ENTERPRISE_LIB_ATTACHMENT, ownerId,"","",fileInfo.Hash, fileInfo.Id);
                        if (editTask == null)
                        {
                            Util.ShowMessageBox("该文件已被打开或占用!", MyMessageBoxIcon.WARNING, null);
                            return;
                        }
                        editTask.OwnerType = fileInfo.OwnerType;
                        editTask.IsReadOnly = readOnly;
                        // The edit task travels with the download task. NetCallback later expects
                        // a FileEditTask as its third parameter.
                        task.Tag = editTask;
                        task.IsZip = false;
                        task.NorsarelFileInfo = fileInfo;
                        task.DownloadWorkSpace = Program.MainController.CurrentWorkspace;
                        task.Execute(url, localFilePath, fileInfo.FileSize,fileInfo.Hash,false,"");
                        Program.MainController.FileTransferManage.AddDownloadTask(task, true, false, true);
                        Program.MainController.FileTransferManage.ShowView();
                        return;
                    }
                    else
                    {
                        Util.ShowMessageBox("抱歉，暂不支持该类型文档在线编辑", MyMessageBoxIcon.WARNING, Program.UI.MainForm);
                        return;
                    }
                }
            }
            else
            {
                // If the folder dialog is cancelled, filePath stays null and the block below is
                // skipped, so nothing is downloaded.
                if (Program.UI.MainForm.FolderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    filePath = Program.UI.MainForm.FolderBrowserDialog.SelectedPath;
                }
            }

            if (!string.IsNullOrEmpty(filePath))
            {
                string ownerId = fileInfo.OwnerId;
                // This branch tests FileType == 1, where the local-edit branch uses IsFile(), to
                // choose between the plain name and the ".zip" name.
                string localFilePath = fileInfo.FileType == 1 ? filePath + "\\" + fileInfo.FileName
                    : filePath + "\\" + fileInfo.FileName + ".zip";
                if (!IsInsideFolder(filePath, localFilePath))
                {
                    Util.ShowMessageBox("文件名不合法", MyMessageBoxIcon.WARNING, null);
                    return;
                }
                string remoteFilePath = Program.UI.BasicUrl + "/personalcontrol/brokenPointDownload" +
                     "?" + "ownerId=" + ownerId + "&" +
                     "ownerType=0&" +
                     "fileId=" + fileInfo.Id +
                     Util.GetUserMustIds(Program.MainController.UserInfo);
                // The save-to-folder path uses the broken-point endpoint and passes true to
                // Execute, unlike the cache download for editing, which passes false.
                DownloadFileTask task = new DownloadFileTask((int)RequestTypeEnum.BROKENPOINT_DOWNLOAD, this);
                task.Execute(remoteFilePath, localFilePath, fileInfo.FileSize,fileInfo.Hash,true,"");
                Program.MainController.FileTransferManage.AddDownloadTask(task, true, true, false);
                Program.MainController.FileTransferManage.ShowView();
            }
        }

        /// <summary>
        /// Resolves both paths and checks the file lies under the folder. The trailing separator
        /// stops "C:\dl2\a" from matching folder "C:\dl". "C:\dl\..\x.txt" resolves to "C:\x.txt"
        /// and fails. Any path the framework cannot resolve returns false.
        /// </summary>
        private static bool IsInsideFolder(string folder, string path)
        {
            try
            {
                string baseFull = System.IO.Path.GetFullPath(folder).TrimEnd('\\', '/') + "\\";
                string full = System.IO.Path.GetFullPath(path);
                return full.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }

        private void OpenFileByNorsarelOffice(String url)
        {
            // An empty result means no editor is registered. The user is then offered the
            // installer through a confirmation box.
            String applicationPath = Util.SearchNorsarelOffice("norsarel\\shell\\open", "");
            if (!string.IsNullOrEmpty(applicationPath))
            {
                try
                {
                    System.Text.StringBuilder sb = new System.Text.StringBuilder();
                    sb.Append("\"");
                    sb.Append(url);
                    sb.Append("\"");
                    System.Diagnostics.Process.Start(applicationPath, "norsarel://" + sb.ToString());
                }
                catch (Exception)
                {
                    Util.ShowMessageBox("文档编辑器启动失败", MyMessageBoxIcon.WARNING, Program.UI.MainForm);
                }
            }
            else
            {
                // A confirmed answer returns as DOWNLOAD_NORSARELOFFICE in MsgboxCallback, which
                // opens the installer URL.
                MyMessageBox.Show(Program.UI.MainForm, "嘿，文档编辑器尚未安装，点击确定下载安装吧!", "安装提示", MyMessageBoxIcon.QUESTION, MyMessageBoxButtons.OKCancel,
                    this, (int)DialogTypeEnum.DOWNLOAD_NORSARELOFFICE);
            }
        }

        #region 网络回调
        public void NetCallback(int requestType, params object[] param)
        {
            try
            {
                // The first parameter is the JSON reply. If it is missing or fails to parse, the
                // outer catch drops it with no message.
                string content = param[0] as string;
                var data = JObject.Parse(content);
                bool success = Convert.ToBoolean(Util.GetJsonValue(data.Children(), "success"));
                string msg = Util.GetJsonValue(data.Children(), "msg");
                if (!success)
                {
                    Util.ShowMessageBox("操作失败："+msg, MyMessageBoxIcon.WARNING, Program.UI.MainForm);
                    return;
                }
                if(requestType == (int)RequestTypeEnum.DOWNLOAD_FILE_ATTACHMENT ||
                    requestType == (int)RequestTypeEnum.DELETE_FILE_ATTACHMENT)
                {
                    // A successful rename or delete asks the parent to refresh. The code 0 is the
                    // only value sent from here.
                    parentCallback.ActionCallback(0);
                }else if(requestType == (int)RequestTypeEnum.DOWNLOAD)
                {
                    // For a cache download, "data" holds the local path of the downloaded file.
                    string filePath = Util.GetJsonValue(data.Children(), "data");
                    try
                    {
                        if (Program.FileEditedLocally && param.Length >= 3 && param[2] != null
                    && param[2] is FileEditTask)
                        {
                            FileEditTask task = (param[2] as FileEditTask);
                            // A read-only open only locks the downloaded file. An editable open
                            // records the file's size and times as a baseline, then registers the
                            // task so the watcher can pick up later local changes.
                            if (task != null && FileViewModel.FileEditedLocally(task.UploadWorkSpace))
                            {
                                System.IO.FileInfo file = new System.IO.FileInfo(filePath);
                                if (task.IsReadOnly)
                                {
                                    file.IsReadOnly = true;
                                }
                                else
                                {
                                    task.FileSize = file.Length;
                                    task.LocalCreationTime = Util.DateTimeConvert(file.CreationTime);
                                    task.LocalLastWriteTime = Util.DateTimeConvert(file.LastWriteTime);
                                    task.IsValid = true;
                                    task.IsUploading = false;
                                    FileEditWatcher.Instance.AddFileEditTask(task);
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                    // The inner catch lets the file still open in its associated program even if
                    // registering the edit task throws.
                    Process.Start(filePath);
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region 信息框回调
        public void MsgboxCallback(int dialogType, System.Windows.Forms.DialogResult dialogResult, params object[] results)
        {
            // Both cases act only on OK. Cancel or any other dialog type does nothing.
            if (dialogType == (int)DialogTypeEnum.WARNING_DELETE && dialogResult == System.Windows.Forms.DialogResult.OK)
            {
                string url = Program.UI.BasicUrl + "/company/deleteFileAttachment" + "?" + "fileId=" + fileInfo.Id
                    + Util.GetUserMustIds(Program.MainController.UserInfo);
                if (!string.IsNullOrEmpty(url))
                {
                    NetRequestTask task = new NetRequestTask((int)RequestTypeEnum.DELETE_FILE_ATTACHMENT, this);
                    task.Execute(url, true);
                }
            }else if(dialogType == (int)DialogTypeEnum.DOWNLOAD_NORSARELOFFICE && dialogResult==DialogResult.OK)
            {
                Process.Start(Program.UI.BasicUrl+"/setup/NorsarelOffice.exe");
            }
           
        }
        #endregion

        /// <summary>
        /// Read opens the file the same way as edit, but read-only. The downloaded copy is marked
        /// read-only, or the external editor receives readOnly=true.
        /// </summary>
        private void read_Click(object sender, EventArgs e)
        {
            DownlaodFile(true,true);
        }
    }
}
