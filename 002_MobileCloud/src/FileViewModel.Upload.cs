/*
 * Starts uploads and deletions for the file list in whichever workspace is active, and builds the
 * comma-joined id strings those requests send. Deletions build a URL per workspace and send it
 * through NetRequestTask with this object as the callback; some workspaces open a confirmation
 * dialog instead. Uploads begin at UploadFile or UploadFold, then pass through DoUploadFiles,
 * which checks limits and name clashes on the UI thread. DoUploadFiles then hands the accepted
 * paths to PrepareData4Upload on a new thread. That method queries remaining space, queues one
 * transfer task per path, and starts the transfer view back on the main form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ControlExs.FileBrowser;
using GalroFen.Dialog;
using System.IO;
using MobileCloud.Dialog;
using MobileCloud.FileTransfer;
using ControlExs.ControlExs.Controls.MessageBox;
using System.Threading;
using ControlExs;
using Newtonsoft.Json.Linq;
using MobileCloud.Model;

namespace MobileCloud
{
    public partial class FileViewModel : INetCallback, ISyncFileCallback, IActionCallback, MobileCloud.Model.IDialogCallback, IMsgboxCallback
    {
        /// <summary>
        /// Can be called from any thread, because the message box is marshalled onto the main form
        /// through Util.SyncBeginInvoke. A type of 4 shows the "no application can open this file"
        /// warning; every other value, including the default -1, shows the generic failure warning.
        /// </summary>
        private void ShowFailedMsg(int type = -1)
        {
            Util.SyncBeginInvoke(Program.UI.MainForm, delegate
            {
                if (type == 4)
                {
                    Util.ShowMessageBox("没有相应的应用程序打开此文件!", MyMessageBoxIcon.Warning);
                }
                else
                {
                    Util.ShowMessageBox("抱歉，本次操作失败!", MyMessageBoxIcon.Warning);
                }
            });
        }

        /// <summary>
        /// Holds the id of the folder currently shown; PrepareData4Upload uses it as the
        /// destination parent for uploaded folders and for most uploaded files.
        /// </summary>
        public string CurrentParentId
        {
            get
            {
                return currentParentId;
            }
            set
            {
                currentParentId = value;
            }
        }

        /// <summary>
        /// Joins the TargetFileId of every selected entry with commas and no trailing separator,
        /// e.g. ids a, b, c give "a,b,c"; an empty selection gives "".
        /// </summary>
        private String GetSelectTargetIds()
        {
            String selectIds = "";
            // In details view with nothing selected in the ListView, the ids come from
            // selectedItemData instead, so a selection kept outside the ListView still counts.
            if (fileListView.View == View.Details && fileListView.SelectedItems.Count == 0 && selectedItemData.Count > 0)
            {
                for (int j = 0; j < selectedItemData.Count; j++)
                {
                    NorsarelFileInfo temp = selectedItemData[j] as NorsarelFileInfo;
                    // The last entry gets no comma, which is how the loop avoids a trailing
                    // separator.
                    if (j == selectedItemData.Count - 1)
                    {
                        selectIds += temp.TargetFileId;
                    }
                    else
                    {
                        selectIds += temp.TargetFileId + ",";
                    }
                }
            }
            else
            {
                for (int j = 0; j < fileListView.SelectedItems.Count; j++)
                {
                    NorsarelFileInfo temp = fileListView.SelectedItems[j].Tag as NorsarelFileInfo;
                    if (j == fileListView.SelectedItems.Count - 1)
                    {
                        selectIds += temp.TargetFileId;
                    }
                    else
                    {
                        selectIds += temp.TargetFileId + ",";
                    }
                }
            }
            return selectIds;
        }

        /// <summary>
        /// Same selection rules and joining as GetSelectTargetIds, but collects each entry's Id;
        /// DeleteFile sends this string as the fileId parameter.
        /// </summary>
        private String GetSelectFileIds()
        {
            String selectIds = "";
            if (fileListView.View == View.Details && fileListView.SelectedItems.Count == 0 && selectedItemData.Count > 0)
            {
                for (int j = 0; j < selectedItemData.Count; j++)
                {
                    NorsarelFileInfo temp = selectedItemData[j] as NorsarelFileInfo;
                    if (j == selectedItemData.Count - 1)
                    {
                        selectIds += temp.Id;
                    }
                    else
                    {
                        selectIds += temp.Id + ",";
                    }
                }
            }
            else
            {
                for (int j = 0; j < fileListView.SelectedItems.Count; j++)
                {
                    NorsarelFileInfo temp = fileListView.SelectedItems[j].Tag as NorsarelFileInfo;
                    if (j == fileListView.SelectedItems.Count - 1)
                    {
                        selectIds += temp.Id;
                    }
                    else
                    {
                        selectIds += temp.Id + ",";
                    }
                }
            }
            return selectIds;
        }

        /// <summary>
        /// Returns true as soon as any item selected in the ListView has FileType 0, and false
        /// otherwise or when nothing is selected. Unlike the id builders, it ignores
        /// selectedItemData.
        /// </summary>
        private bool GetUploadFlag()
        {
            bool isFile = false;
            for (int j = 0; j < fileListView.SelectedItems.Count; j++)
            {
                NorsarelFileInfo temp = fileListView.SelectedItems[j].Tag as NorsarelFileInfo;
                if (temp.FileType == 0)
                {
                    isFile = true;
                    break;
                }
            }
            return isFile;
        }

        /// <summary>
        /// Builds "Id_labelId" pairs for selected entries whose ObjType is FileLabel, reading
        /// labelId from the entry's JSON. For example, Id 7 with labelId 3 gives "7_3". Entries of
        /// other types add nothing.
        /// </summary>
        private String GetSelectFileLabelIds()
        {
            String selectIds = ""; //所选择文件（标签）Id
            if (fileListView.View == View.Details && fileListView.SelectedItems.Count == 0 && selectedItemData.Count > 0)
            {
                for (int j = 0; j < selectedItemData.Count; j++)
                {
                    NorsarelFileInfo temp = selectedItemData[j] as NorsarelFileInfo;
                    if (temp.ObjType == FileObjectType.FileLabel)
                    {
                        if (j == selectedItemData.Count - 1)
                        {
                            selectIds += temp.Id + "_" + temp.GetStringValueOfJson("labelId");
                        }
                        else
                        {
                            selectIds += temp.Id + "_" + temp.GetStringValueOfJson("labelId") + ",";
                        }
                    }
                }
                // Returns here so the ListView selection is not read when the selectedItemData
                // fallback was used.
                return selectIds;
            }

            for (int j = 0; j < fileListView.SelectedItems.Count; j++)
            {
                NorsarelFileInfo temp = fileListView.SelectedItems[j].Tag as NorsarelFileInfo;
                if (temp.ObjType == FileObjectType.FileLabel)
                {
                    if (j == fileListView.SelectedItems.Count - 1)
                    {
                        selectIds += temp.Id + "_" + temp.GetStringValueOfJson("labelId");
                    }
                    else
                    {
                        selectIds += temp.Id + "_" + temp.GetStringValueOfJson("labelId") + ",";
                    }
                }
            }
            return selectIds;
        }

        /// <summary>
        /// Drops every selected row from both the ListView and the fileInfoList backing list, so
        /// the two stay in step.
        /// </summary>
        private void RemoveSelectItems()
        {
            // Walks backwards because removing a row shrinks SelectedItems; a forward index would
            // skip the row that slides into the removed slot.
            for (int j = fileListView.SelectedItems.Count - 1; j >= 0; j--)
            {
                ListViewItem item = fileListView.SelectedItems[j];
                NorsarelFileInfo fileInfo = item.Tag as NorsarelFileInfo;
                if (fileInfo != null)
                {
                    fileInfoList.Remove(fileInfo);
                }
                fileListView.Items.Remove(item);
            }
        }

        /// <summary>
        /// Returns the Tag of each selected row in selection order; a Tag that is not a
        /// NorsarelFileInfo is added as null.
        /// </summary>
        public List<NorsarelFileInfo> GetSeleteFileInfoList()
        {
            List<NorsarelFileInfo> selectedList = new List<NorsarelFileInfo>();
            for (int j = 0; j < fileListView.SelectedItems.Count; j++)
            {
                NorsarelFileInfo fileInfo = fileListView.SelectedItems[j].Tag as NorsarelFileInfo;
                selectedList.Add(fileInfo);
            }
            return selectedList;
        }
        
        /// <summary>
        /// Sends a secret-cabinet delete-to-recycle request with ownerType 3, using the ids already
        /// held in the selectIds field rather than reading the current selection.
        /// </summary>
        public void SaveBoxDeleteFile()
        {
            string url = Program.UI.BasicUrl + "/secretCabFile/deleteToRecyle?ownerId=" + userInfo.UserId + "&ownerType=3" + Util.GetUserMustIds(userInfo) + "&sourcePath=" + GetShowPath();
            string data = "&fileId=" + selectIds;

            NetRequestTask task = new NetRequestTask(10, this);
            task.Execute(url, data);
        }
        
        /// <summary>
        /// Deletes the selection according to the active workspace. Most branches post a delete URL
        /// with request code 10, and the ownerType in each URL matches the one used for uploads
        /// below (0 personal, 3 safe box, 6 transfer). The safe-box document and received-file
        /// workspaces open a dialog instead of sending anything here.
        /// </summary>
        public void DeleteFile()
        {
            WorkSpaceEnum CurrentWorkspace = Program.MainController.CurrentWorkspace;
            if (CurrentWorkspace == WorkSpaceEnum.PERSONAL_CENTER_MY_DOCUMENT || CurrentWorkspace == WorkSpaceEnum.PERSONAL_CENTER_MY_LABEL)
            {
                String url = Program.UI.BasicUrl + "/personalcontrol/deleteToRecyle?ownerId=" + userInfo.UserId + "&ownerType=0" + Util.GetUserMustIds(userInfo) + "&sourcePath=" + GetShowPath();
                String data = "&fileId=" + GetSelectFileIds();

                NetRequestTask task = new NetRequestTask(10, this);
                task.Execute(url, data);
            }
            else if (CurrentWorkspace == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE)
            {//共享文件
                // At least one row must be selected; the share and other-site data come from the
                // first selected item only.
                NorsarelFileInfo temp = GetSeleteFileInfoList()[0];
                string shareId = temp.GetStringValueOfJson("shareId");
                string otherSiteId = temp.GetStringValueOfJson("otherSiteId");
                string url = "";
                string data = "";
                // An empty otherSiteId means the share lives on this server. Otherwise the request
                // goes to the other site's URL, with that site's manager name and password added
                // to the query.
                if (String.IsNullOrEmpty(otherSiteId))
                {
                    url = Program.UI.BasicUrl + "/fileShare/delete?ownerId=" + temp.OwnerId + "&shareId=" + shareId + "&syncType=0&ownerType=0" + Util.GetUserMustIds(userInfo);
                    data = "&fileId=" + GetSelectFileIds() + "&operatorId=" + userInfo.UserId + "&sourcePath=" + GetShowPath();
                }
                else 
                {
                    string otherSiteURL = temp.GetStringValueOfJson("otherSiteURL");
                    string otherSiteManager = temp.GetStringValueOfJson("otherSiteManager");
                    string otherSitePassWd = temp.GetStringValueOfJson("otherSitePassWd");
                    url = otherSiteURL + "/otherSiteFileShare/delete?ownerId=" + temp.OwnerId + "&syncType=0&ownerType=0" + Util.GetUserMustIds(userInfo) +
                             "&siteManager=" + otherSiteManager + "&sitePassWd=" + otherSitePassWd + "&shareId=" + shareId;
                    data = "&fileId=" + GetSelectFileIds() + "&operatorId=" + userInfo.UserId + "&sourcePath=" + GetShowPath() + Util.GetUserNameAndSiteId(userInfo);
                }
  
                NetRequestTask task = new NetRequestTask(10, this);
                task.Execute(url, data);
            }
            else if (CurrentWorkspace == WorkSpaceEnum.SAFE_BOX_MY_DOCUMENT)
            {//保密柜文件
                // For safe-box documents only a DeleteDialog sized to the selection count is
                // shown; no request is sent from this method.
                int size = fileListView.SelectedItems.Count;
                DeleteDialog dialog = new DeleteDialog(size);
                dialog.ShowOnScreenCenter(Program.UI.MainForm);
            }
            else if (CurrentWorkspace == WorkSpaceEnum.SAFE_BOX_MY_DOCUMENT || CurrentWorkspace == WorkSpaceEnum.SAFE_BOX_MY_LABEL)
            {
                String url = Program.UI.BasicUrl + "/secretCabFile/deleteToRecyle?ownerId=" + userInfo.UserId + "&ownerType=3" + Util.GetUserMustIds(userInfo) + "&sourcePath=" + GetShowPath();
                String data = "&fileId=" + GetSelectFileIds();

                NetRequestTask task = new NetRequestTask(10, this);
                task.Execute(url, data);
            }
            else if (CurrentWorkspace == WorkSpaceEnum.TRANSFER_FFT_FILE)
            {//文件投递
                String url = Program.UI.BasicUrl + "/share/delete?ownerId=" + userInfo.UserId + "&ownerType=6" + Util.GetUserMustIds(userInfo) + "&sourcePath=" + GetShowPath();
                String data = "&fileId=" + GetSelectFileIds();

                NetRequestTask task = new NetRequestTask(10, this);
                task.Execute(url, data);
            }
            else if (CurrentWorkspace == WorkSpaceEnum.MYRECEIVE_FILE)
            {
                // The dialog receives FileReceive's result and reports back through this object's
                // dialog callback under DialogType 38.
                ReceiveFileDeleteDiag deletedialog = new ReceiveFileDeleteDiag(FileReceive());
                deletedialog.DialogType = 38;
                deletedialog.DlgCallback = this;
                deletedialog.ShowOnScreenCenter(Program.UI.MainForm);
            }
            else if (CurrentWorkspace == WorkSpaceEnum.MY_BACKUP)
            {
                String url = Program.UI.BasicUrl + "/backup/delete?ownerId=" + userInfo.UserId + "&ownerType=9" + Util.GetUserMustIds(userInfo) + "&sourcePath=" + GetShowPath();
                String data = "&fileId=" + GetSelectFileIds();

                NetRequestTask task = new NetRequestTask(10, this);
                task.Execute(url, data);
            }
            else if (CurrentWorkspace == WorkSpaceEnum.ENTERPRISE_LIB_FILE_LIST)
            {
                // Enterprise library entries are deleted by their JSON nodeId values rather than
                // by Id, comma-joined the same way as the other id strings.
                String nodeIds = "";
                for (int j = 0; j < fileListView.SelectedItems.Count; j++)
                {
                    NorsarelFileInfo temp = fileListView.SelectedItems[j].Tag as NorsarelFileInfo;
                    if (j == fileListView.SelectedItems.Count - 1)
                    {
                        nodeIds += temp.GetStringValueOfJson("nodeId");
                    }
                    else
                    {
                        nodeIds += temp.GetStringValueOfJson("nodeId") + ",";
                    }
                }
                String url = Program.UI.BasicUrl + "/company/deleteCompanyRecycle?libId=" + Program.UI.MainForm.MainMenubar.MenuEpLibFile.EpLibData.id + "&nodeIds=" + nodeIds + Util.GetUserMustIds(userInfo) + "&sourcePath=" + GetShowPath();
                NetRequestTask task = new NetRequestTask(10, this);
                // Every parameter is already in the URL, so this uses the Execute overload that
                // takes only the URL and a flag.
                task.Execute(url, true);
            }
        }

        /// <summary>
        /// Returns true when any selected item has ReceiveType "1", or has ReceiveType "0" and a
        /// local file exists at its Path. It returns false for an empty selection or when no item
        /// qualifies.
        /// </summary>
        public bool FileReceive()
        {
            foreach (ListViewItem item in fileListView.SelectedItems)
            {
                NorsarelFileInfo fileInfo = item.Tag as NorsarelFileInfo;
                if (fileInfo.ReceiveType == "1")
                {
                    return true;
                }
                else if (fileInfo.ReceiveType == "0")
                {
                    if (File.Exists(fileInfo.Path))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Sums the on-disk size of each path through Util.GetDirectoryLength, then adds the
        /// TotalSize of every task in the transfer manager. A null list returns 0 without counting
        /// the running tasks.
        /// </summary>
        public long GetUploadSize(List<String> fileNames)
        {
            long totalSize = 0;
            if (fileNames != null)
            {
                for (int j = 0; j < fileNames.Count; j++)
                {
                    totalSize += Util.GetDirectoryLength(fileNames[j]);
                }
                // Running transfers are counted so that queued and new uploads together are
                // compared against the free space.
                List<TransferTask> list = Program.MainController.FileTransferManage.TransferTaskList; //正在传输的task
                foreach (TransferTask task in list)
                {//正在传输的task+即将上传的数据
                    totalSize += task.TotalSize;
                }
            }
            return totalSize;
        }
        
        /// <summary>
        /// Asks the server for the personal space figures under request code 209. The reply goes to
        /// this object's callback rather than being returned.
        /// </summary>
        public void GetCanUseSpace()
        {
            String url = Program.UI.BasicUrl + "/personalcontrol/getUserFileSize?ownerId=" + Program.MainController.UserInfo.UserId + "&ownerType=0" + Util.GetUserMustIds(Program.MainController.UserInfo);

            NetRequestTask task = new NetRequestTask(209, this);
            task.Execute(url, false);
        }

        /// <summary>
        /// Converts a size string such as "2.5GB" into bytes using powers of 1024. The checks run
        /// in the order KB, MB, GB, TB, PB and test whether the unit appears anywhere in the
        /// string. A string with none of these units returns 0, and a null string throws.
        /// </summary>
        public static long GetByteLength(string size)
        {
            long len = 0;
            if (size.IndexOf("KB") >= 0)
            {
                size = size.Substring(0, size.Length - 2);
                len = (long)(Convert.ToDouble(size) * 1024);
            }
            else if (size.IndexOf("MB") >= 0)
            {
                size = size.Substring(0, size.Length - 2);
                // The factor (1024*1024*5)/5 equals 1024*1024, e.g. "2.5MB" gives 2.5 * 5242880 /
                // 5 = 2621440 bytes.
                len = (long)(Convert.ToDouble(size) * (1024 * 1024 * 5) / 5);
            }
            else if (size.IndexOf("GB") >= 0)
            {
                size = size.Substring(0, size.Length - 2);
                len = (long)(Convert.ToDouble(size) * 1024 * 1024 * 1024);
            }
            else if (size.IndexOf("TB") >= 0)
            {
                size = size.Substring(0, size.Length - 2);
                len = (long)(Convert.ToDouble(size) * 1024 * 1024 * 1024 * 1024);
            }
            else if (size.IndexOf("PB") >= 0)
            {
                size = size.Substring(0, size.Length - 2);
                // The value is already a double after the first multiplication, so the product
                // cannot overflow as int before the final cast.
                len = (long)(Convert.ToDouble(size) * (long)1024 * 1024 * 1024 * 1024 * 1024);
            }
            return len;
        }

        /// <summary>
        /// Stores passwd in a field for later use. PrepareData4Upload sends it with files uploaded
        /// in the received-file list.
        /// </summary>
        public void UploadFile(string passwd="")
        {
            this.passwd = passwd; 
			// Multiselect is switched on only for this upload dialog; OpenFileDialogForUpload
			// switches it back off once the dialog returns.
			Program.UI.MainForm.OpenFileDialog.Multiselect = true;
            OpenFileDialogThread dialogThread = new OpenFileDialogThread(Program.UI.MainForm);
            dialogThread.handle += new OpenFileDialogThread.OpenFileDialogThreadHandle(OpenFileDialogForUpload);
            dialogThread.Show();
        }

        /// <summary>
        /// Handler for the OpenFileDialogThread's handle event; it receives the dialog and forwards
        /// the chosen paths. If nothing was chosen, FileNames is empty and DoUploadFiles queues
        /// nothing.
        /// </summary>
        private void OpenFileDialogForUpload(object sender, object dialog)
        {
            OpenFileDialog openFileDialog = dialog as OpenFileDialog;
            string[] fileNames = openFileDialog.FileNames;
			Program.UI.MainForm.OpenFileDialog.Multiselect = false;
            DoUploadFiles(fileNames);
        }

        /// <summary>
        /// Shows the folder picker modally, rejects drive roots and desktop folders through
        /// IsSystemPath, and uploads the chosen folder as a single path.
        /// </summary>
        public void UploadFold()
        {
            DialogResult dr = Program.UI.MainForm.FolderBrowserDialog.ShowDialog();
            if (dr == DialogResult.OK)
            {
                String floderPath = Program.UI.MainForm.FolderBrowserDialog.SelectedPath;
                if (IsSystemPath(floderPath))
                {
                    Util.ShowMessageBox("抱歉，目前不支持上传系统文件夹", MyMessageBoxIcon.Warning);
                    return;
                }
                string[] fileNames = new string[] { floderPath };
                DoUploadFiles(fileNames);
            }
        }

        /// <summary>
        /// Upper-cases the path, then returns true if it equals a logical drive root or ends with
        /// one of the listed desktop folder names. For example, "D:\" returns true and "D:\DATA"
        /// returns false.
        /// </summary>
        private bool IsSystemPath(string path)
        {
            path = path.ToUpper();
            // Directory.GetLogicalDrives returns roots such as "C:\", so only an exact root path
            // matches here, not a folder beneath it.
            string[] ss = Directory.GetLogicalDrives();
            foreach (string s in ss)
            {
                if (String.Equals(s, path))
                {
                    return true;
                }
            }
            if (path.EndsWith("桌面") || path.EndsWith("Desktop") || path.EndsWith("Desktop\\") || path.EndsWith("DESKTOP") || path.EndsWith("DESKTOP\\"))
            {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Filters the chosen paths, asking about name clashes with the current list, then queues
        /// the accepted paths for PrepareData4Upload on a background thread. Paths that are neither
        /// an existing file nor an existing directory are dropped.
        /// </summary>
        public void DoUploadFiles(String[] fileNames)
        {            
            // The size and format limits are checked here only when exactly one existing file is
            // chosen; a failing file stops the whole upload with a warning.
            if (fileNames != null && fileNames.Length == 1)
            {
                if (File.Exists(fileNames[0]))
                {
                    FileLimitedType limitedType = Util.FileLimited(fileNames[0]);
                    if (limitedType == FileLimitedType.OUTOFSIZE)
                    {
                        Util.ShowMessageBox("单个文件大小超出系统限定上传大小：" + Program.uploadFileLimitSize + "M", MyMessageBoxIcon.Warning, Program.UI.MainForm);
                        return;
                    }
                    else if (limitedType == FileLimitedType.UNVALIDFORMAT)
                    {
                        Util.ShowMessageBox("不支持该格式的文件上传！", MyMessageBoxIcon.Warning, Program.UI.MainForm);
                        return;
                    }
                }   
            }
            List<string> uploadFilePathList = new List<string>();
            // true means the user has not yet ticked "apply to all", so every clash of this kind
            // still opens a FileChangeDialog.
            bool isSkipDir = true;    //文件夹跳过所有
            bool isSkipFile = true;   //文件跳过所有
            ReslutDialog dirParam = new ReslutDialog();   //文件夹参数
            dirParam.flag = false;
            dirParam.result = DialogResult.OK;
            ReslutDialog fileParam = new ReslutDialog();   //文件参数
            fileParam.flag = false;
            fileParam.result = DialogResult.OK;
            List<String> upFileNames = new List<string>();
            // Collects the trimmed names already shown in the list; a clash is a chosen path whose
            // last name segment matches one of them.
            for (int j = 0; j < fileListView.Items.Count; j++)
            {
                NorsarelFileInfo temp = fileListView.Items[j].Tag as NorsarelFileInfo;
                upFileNames.Add(temp.FileName.Trim());
            }
            foreach (string fileName in fileNames)
            {
                if (Directory.Exists(fileName))
                {
                    // A Cancel answer skips only this folder. Ticking the dialog's flag stops
                    // further prompts, and its last answer is then reused for later clashing
                    // folders.
                    if (upFileNames.Contains(Path.GetFileName(fileName)))
                    {//列表中已存在以此文件夹命名的文件
                        if (isSkipDir)
                        {//未勾选跳过
                            FileChangeDialog changeDlg = new FileChangeDialog(fileName, true);
                            dirParam = changeDlg.Show();
                            if (dirParam.flag)
                            {
                                isSkipDir = false;
                            }
                            if (dirParam.result == DialogResult.Cancel)
                            {
                                continue;
                            }
                        }
                    }
                    // Worked cases: with no clash the folder is added. With a clash while still
                    // prompting, it is added after a non-Cancel answer. After "apply to all" with
                    // OK, later clashes are added silently; after "apply to all" with Cancel, they
                    // are all left out.
                    if (dirParam.result != DialogResult.Cancel || isSkipDir || !upFileNames.Contains(Path.GetFileName(fileName)))
                    {
                        uploadFilePathList.Add(fileName);
                    }
                }
                else if (File.Exists(fileName))
                {
                    // Same prompting and reuse rules as for folders, kept in separate variables so
                    // the answers for files and folders do not affect each other.
                    if (upFileNames.Contains(Path.GetFileName(fileName)))
                    {//列表中已存在以此文件名命名的文件
                        if (isSkipFile)
                        {//未勾选跳过
                            FileChangeDialog changeDlg = new FileChangeDialog(fileName, false);
                            fileParam = changeDlg.Show();
                            if (fileParam.flag)
                            {
                                isSkipFile = false;
                            }
                            if (fileParam.result == DialogResult.Cancel)
                            {
                                continue;
                            }
                        }
                    }
                    if (fileParam.result != DialogResult.Cancel || isSkipFile || !upFileNames.Contains(Path.GetFileName(fileName)))
                    {
                        uploadFilePathList.Add(fileName);
                    }
                }
            }
            // The transfer view is shown at once in its analysing state. The space query and task
            // creation then run on a new thread so the UI stays responsive.
            if (uploadFilePathList.Count > 0)
            {
                Program.MainController.FileTransferManage.IsAnalysisData = true;
                Program.MainController.FileTransferManage.ShowView();
                ThreadStart threadStart = delegate
                {
                    PrepareData4Upload(uploadFilePathList);
                };
                Thread thread = new Thread(threadStart);
                thread.Start();
            }
        }

        /// <summary>
        /// Runs on the worker thread started by DoUploadFiles. It works out the free space, refuses
        /// the batch if it does not fit, and otherwise builds one transfer task per path. It
        /// touches UI only through SyncBeginInvoke.
        /// </summary>
        private void PrepareData4Upload(List<String> uploadFilePathList)
        {
            Thread.Sleep(200);

            // Fallback limit of 1024^4 bytes, used when the size query fails, returns nothing, or
            // has no data object.
            long TotalSize4Account = 1099511627776L;//统一账号用户总大小
            string checkusesizeurl = Program.UI.BasicUrl + "/personalcontrol/getUserFileSize?ownerId=" + Program.MainController.UserInfo.UserId + "&ownerType=0" + Util.GetUserMustIds(Program.MainController.UserInfo);
            // The space query targets the active workspace: newOwnerType 1 with the library id for
            // the enterprise library, 8 with the parent's shareId for the share center, otherwise
            // 0.
            if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.ENTERPRISE_LIB_FILE_LIST)
            {
                checkusesizeurl += "&newOwnerType=1&companyId=" + Program.UI.MainForm.MainMenubar.MenuEpLibFile.EpLibData.id;
            }
            else if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE)
            {
                checkusesizeurl += "&newOwnerType=8&shareId=" + currentParentFile.GetStringValueOfJson("shareId");
            }
            else
            {
                checkusesizeurl += "&newOwnerType=0";
            }
            // Any failure in the request or in parsing is swallowed, leaving the fallback limit in
            // place.
            try
            {
                string retvalue = WebToolkit.GetWebRequest(checkusesizeurl, null);
                if (!String.IsNullOrEmpty(retvalue))
                {
                    JObject jo = JObject.Parse(retvalue);
                    JToken dataToken = jo["data"];
                    if (dataToken != null && dataToken is JObject)
                    {
                        JObject dataJObject = dataToken as JObject;
                        UserSize = Convert.ToString(dataJObject["useSize"]);
                        TotalSize = Convert.ToString(dataJObject["totalSize"]);

                        long userSize = 0;
                        long totalSize = 0;
                        // Convert.ToString turns a missing key into an empty string, which
                        // GetByteLength maps to 0, so a missing useSize counts as nothing used.
                        if (UserSize != null)
                        {
                            userSize = GetByteLength(UserSize);
                        }
                        if (TotalSize != null && TotalSize.Length > 0)
                        {
                            totalSize = GetByteLength(TotalSize);
                            // Free space is total minus used, e.g. "10GB" total and "2.5GB" used
                            // give 10737418240 - 2684354560 = 8053063680 bytes.
                            TotalSize4Account = totalSize - userSize;
                        }
                        else
                        {
                            // With no total reported, the useSize value itself becomes the limit.
                            TotalSize4Account = userSize;
                        }
                    }
                }
            }
            catch (Exception)
            { }
            long totalsize = GetUploadSize(uploadFilePathList);
            // The received-file list skips the space check; elsewhere an oversize batch shows a
            // warning, closes the transfer view on the UI thread, and queues nothing.
            if (totalsize > TotalSize4Account && Program.MainController.CurrentWorkspace != WorkSpaceEnum.MYRECEIVE_FILE_LIST)
            {
                Util.SyncBeginInvoke(Program.UI.MainForm, delegate
                {
                    Util.ShowMessageBox("用户空间不足！", MyMessageBoxIcon.Warning);
                    Program.MainController.FileTransferManage.CloseView();
                });
                return;
            }
            // Counts tasks actually queued, so the transfer view is started only when at least one
            // exists.
            int fileSize = 0;
            WorkSpaceEnum thisWorkSpace = Program.MainController.CurrentWorkspace;
            foreach (string path in uploadFilePathList)
            {
                if (Util.isDirectory(path))
                {//选中项为文件夹
                    // Folders become TransferFoldTask entries under CurrentParentId, and
                    // workspace-specific share or library data is copied onto them before queuing.
                    TransferFoldTask uploadTask = new TransferFoldTask(3, 1, CurrentParentId, path, this);
                    uploadTask.WorkSpace = Program.MainController.CurrentWorkspace;
                    if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE)
                    {
                        if (currentParentFile != null)
                        {
                            uploadTask.OtherType = currentParentFile.GetIntValueOfJson("otherType");
                            uploadTask.OwnerId = currentParentFile.GetStringValueOfJson("sourceId");
                            uploadTask.ShareId = currentParentFile.GetStringValueOfJson("shareId");
                            uploadTask.OtherSiteId = currentParentFile.GetStringValueOfJson("otherSiteId");
                            uploadTask.OtherSiteURL = currentParentFile.GetStringValueOfJson("otherSiteURL");
                            uploadTask.OtherSiteManager = currentParentFile.GetStringValueOfJson("otherSiteManager");
                            uploadTask.OtherSitePassWd = currentParentFile.GetStringValueOfJson("otherSitePassWd");
                            uploadTask.Permission = currentParentFile.GetStringValueOfJson("otherPermisson");
                        }
                    }
                    else if (thisWorkSpace == WorkSpaceEnum.ENTERPRISE_LIB_FILE_LIST)
                    {//企业资料库
                        // An enterprise library parent with a null Id is the library root, so the
                        // root libNodeId from the menu is used; otherwise the parent's JSON nodeId
                        // is used. The same value becomes both ParentId and NodeId.
                        string parentId = "";//父节点
                        if (currentParentFile != null)
                        {
                            if (currentParentFile.Id == null)
                            {
                                parentId = Program.UI.MainForm.MainMenubar.MenuEpLibFile.EpLibData.libNodeId;
                            }
                            else
                            {
                                parentId = currentParentFile.GetStringValueOfJson("nodeId");
                            }
                            // Without JSON data the parent is taken to be the root, so the manager
                            // and permission come from the library's root settings instead.
                            if (currentParentFile.ObjData == null)
                            {
                                uploadTask.ManagerId = Program.UI.MainForm.MainMenubar.MenuEpLibFile.EpLibData.managerId;
                                uploadTask.Permission = Program.UI.MainForm.MainMenubar.MenuEpLibFile.EpLibData.rootPermission;
                            }
                            else
                            {
                                uploadTask.ManagerId = currentParentFile.GetStringValueOfJson("managerId");
                                uploadTask.Permission = currentParentFile.GetStringValueOfJson("permission");
                            }
                        }
                        uploadTask.ParentId = parentId;
                        uploadTask.NodeId = parentId;
                    }
                    Program.MainController.FileTransferManage.AddTransferFoldTask(uploadTask, false, true);
                    fileSize++;
                }
                else
                {//上传文件
                    // Files become UploadFileTask entries, and each workspace passes its own owner
                    // type. In any workspace not listed below, the task is built but never queued
                    // or counted.
                    UploadFileTask uploadTask = new UploadFileTask(1, this, path, thisWorkSpace);
                    if (thisWorkSpace == WorkSpaceEnum.PERSONAL_CENTER_MY_DOCUMENT)
                    {
                        uploadTask.Execute(userInfo.UserId, currentParentId, "0", GetShowPath(), "", "");
                        Program.MainController.FileTransferManage.AddUploadTask(uploadTask, false, true);
                        fileSize++;
                    }
                    else if (thisWorkSpace == WorkSpaceEnum.SAFE_BOX_MY_DOCUMENT)
                    {
                        uploadTask.Execute(userInfo.UserId, currentParentId, "3", GetShowPath(), "", "");
                        Program.MainController.FileTransferManage.AddUploadTask(uploadTask, false, true);
                        fileSize++;
                    }
                    else if (thisWorkSpace == WorkSpaceEnum.TRANSFER_FFT_FILE)
                    {//我投出的文件和信息管理下
                        uploadTask.Execute(userInfo.UserId, currentParentId, "6", GetShowPath(), "", "");
                        Program.MainController.FileTransferManage.AddUploadTask(uploadTask, false, true);
                        fileSize++;
                    }
                    else if (thisWorkSpace == WorkSpaceEnum.MYRECEIVE_FILE_LIST)
                    {//我收到的文件，上传到根目录
                        // Received files go through Excute with the relation id and the password
                        // stored by UploadFile, not through the owner-type overload.
                        uploadTask.Excute(fftRelationId, passwd, currentParentId, GetShowPath());
                        Program.MainController.FileTransferManage.AddUploadTask(uploadTask, false, true);
                        fileSize++;
                    }
                    else if (thisWorkSpace == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE)
                    {
                        // Share-center uploads are owned by the share's sourceId, are placed under
                        // the parent's Id, and carry the shareId plus any other-site details.
                        string ownerId = currentParentFile.GetStringValueOfJson("sourceId");
                        string shareId = currentParentFile.GetStringValueOfJson("shareId");
                        if (currentParentFile != null)
                        {
                            uploadTask.OtherSiteId = currentParentFile.GetStringValueOfJson("otherSiteId");
                            uploadTask.OtherSiteURL = currentParentFile.GetStringValueOfJson("otherSiteURL");
                            uploadTask.OtherSiteManager = currentParentFile.GetStringValueOfJson("otherSiteManager");
                            uploadTask.OtherSitePassWd = currentParentFile.GetStringValueOfJson("otherSitePassWd");
                        }
                        uploadTask.Execute(ownerId, currentParentFile.Id, "0", GetShowPath(), shareId, "");
                        Program.MainController.FileTransferManage.AddUploadTask(uploadTask, false, true);
                        fileSize++;
                    }
                    else if (thisWorkSpace == WorkSpaceEnum.ENTERPRISE_LIB_FILE_LIST)
                    {//企业资料库
                        // Same parent choice as for folders in the library, sent with owner type
                        // 1.
                        string parentId = "";//父节点
                        if (currentParentFile != null)
                        {
                            if (currentParentFile.Id == null)
                            {
                                parentId = Program.UI.MainForm.MainMenubar.MenuEpLibFile.EpLibData.libNodeId;
                            }
                            else
                            {
                                parentId = currentParentFile.GetStringValueOfJson("nodeId");
                            }
                        }
                        uploadTask.Execute(userInfo.UserId, parentId, "1", GetShowPath(), "", "");
                        Program.MainController.FileTransferManage.AddUploadTask(uploadTask, false, true);
                        fileSize++;
                    }
                }
            }
            Thread.Sleep(200);
            // Starting the view runs on the UI thread and only when at least one task was queued.
            if (fileSize > 0)
            {
                Util.SyncBeginInvoke(Program.UI.MainForm, delegate
                {
                    Program.MainController.FileTransferManage.InitViewAndStart();
                });
            }
        }

    }
}
