/*
 * Builds and sends the server requests behind the file list's commands: rename, new folder or
 * file, labels, move or copy, safe-box transfer and fast transfer. It also opens documents in the
 * office editor and videos in the player window. Most methods pick an endpoint and an ownerType
 * from Program.MainController.CurrentWorkspace, append Util.GetUserMustIds(userInfo), and hand the
 * URL to a NetRequestTask with a numeric request type and this object as callback. The replies
 * come back later by that number; label replies 48 to 55 are handled in NetCallbackAboutLabel.
 * Dialog-based actions set DlgCallback to this and a DialogType number so their results return
 * through IDialogCallback.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;
using ControlExs.ControlExs.Controls.MessageBox;
using ControlExs;
using MobileCloud.Dialog;
using Newtonsoft.Json.Linq;
using MobileCloud.Model;
using System.IO;
using System.Xml.Serialization;
using GalroFen;
using System.Collections;
using System.Management;

namespace MobileCloud
{
    public partial class FileViewModel : INetCallback, ISyncFileCallback, IActionCallback, IDialogCallback, IMsgboxCallback
    {
        /// <summary>
        /// Launches the office editor for url. openType 2 also subscribes pro_Exited so the exit of
        /// the editor process can be handled.
        /// </summary>
        private void OpenFileByNorsarelOffice(string url, string fileId, int openType)
        {
            // An empty result means no editor was found, and the install prompt below is shown
            // instead of launching.
            string clsid = Util.SearchNorsarelOffice("norsarel\\shell\\open","");
            // Stored before the install check, so editFileId holds this file even when the editor
            // is missing and nothing is launched.
            editFileId = fileId;
            if (!string.IsNullOrEmpty(clsid))
            {
                try
                {
                    StringBuilder param = new StringBuilder();
                    param.Append("\"");
                    param.Append(url);
                    param.Append("\"");
                    Process officePro = new Process();
                    officePro.StartInfo.FileName = clsid;

                    // Exit events are only raised when EnableRaisingEvents is true, so the Exited
                    // handler depends on both of these lines.
                    if (openType == 2)
                    {
                        officePro.EnableRaisingEvents = true;
                        officePro.Exited += new EventHandler(pro_Exited);
                    }
                    // Replaces the whole StartInfo, so the FileName set above is superseded by the
                    // one given to this constructor.
                    officePro.StartInfo = new ProcessStartInfo(clsid, "norsarel://" + param.ToString());
                    
                    officePro.Start();
                    // The wait runs on a pool thread, so the calling thread is not held while
                    // the document is open.
                    System.Threading.ThreadPool.QueueUserWorkItem(o =>
                    {
                        try { officePro.WaitForExit(); } catch (Exception) { }
                    });
                }
                catch (Exception)
                {
                    // Any failure while starting or waiting ends here and shows a warning on the
                    // main form rather than throwing to the caller.
                    Util.ShowMessageBox("文档编辑器启动失败", MyMessageBoxIcon.Warning, Program.UI.MainForm);
                }
            }
            else
            {

                // Passes this as the message-box callback with id 44, so the user's OK or Cancel
                // answer is delivered later through IMsgboxCallback under that id.
                MyMessageBox.Show(Program.UI.MainForm, "嘿，文档编辑器尚未安装，点击确定下载安装吧!", "安装提示", MyMessageBoxIcon.Question, MyMessageBoxButtons.OKCancel, this, 44);
            }
        }

        /// <summary>
        /// Shows a video in the player dialog. An existing dialog is reused when possible;
        /// otherwise a new one is created and centred.
        /// </summary>
        private void OpenByNorsarelPlayer(string fileId)
        {
            // The player page takes the actual stream URL after #url=, so the openVideo address,
            // user ids and fileId form one nested URL string.
            string url = Program.UI.BasicUrl + "/video_player.html#url=" + Program.UI.BasicUrl + "/videoplay/openVideo"
              + Util.GetOnlyUserMustIds(userInfo) + "&fileId=" + fileId + "&versionType=0&appFlag=2";

            // Reuse needs both a top-level window with this title and a live playerDialog; if
            // either is missing, a new dialog replaces the field below.
            IntPtr playerHandle =CCWin.Win32.NativeMethods.FindWindow(null,"曙光播放器");
            if (playerHandle!=IntPtr.Zero && playerDialog != null && !playerDialog.IsDisposed)
            {
                // The active window is saved before loading and restored after, so showing the
                // player does not leave it as the active window; BringToFront then raises it
                // visually.
                IntPtr oldHandle = Program.GetActiveWindow();
                playerDialog.LoadUrl(url);
                playerDialog.Show();
                // A minimized dialog would stay hidden after Show, so it is restored to Normal and
                // activated.
                if (playerDialog.WindowState == FormWindowState.Minimized)
                {
                    playerDialog.WindowState = FormWindowState.Normal;
                    playerDialog.Activate();
                }
                Program.SetActiveWindow(oldHandle);
                playerDialog.BringToFront();
                return;
            }
            playerDialog = new PlayerDialog(url);
            // Centres on the primary working area, then shifts 30 px left and 10 px down. For
            // example, a 1920 wide area and a 1000 wide dialog give Left = 460 - 30 = 430; a 1040
            // tall area and a 700 tall dialog give Top = 170 + 10 = 180.
            playerDialog.Left = ((Screen.PrimaryScreen.WorkingArea.Width - playerDialog.Width) / 2)-30;
            playerDialog.Top = (Screen.PrimaryScreen.WorkingArea.Height - playerDialog.Height) / 2+10;
            playerDialog.Show();
        }


        /// <summary>
        /// Sends a rename request of type 9 for fileInfo, with the endpoint chosen by the current
        /// workspace. Workspaces not listed leave url null, so nothing is sent.
        /// </summary>
        public void RenameFile(int requestType, string newName, NorsarelFileInfo fileInfo)
        {
            // Validation runs on the raw name, so the 128 limit counts characters before UTF-8 URL
            // encoding.
            if (!ValidFileName(newName))
            {
                return;
            }
            string url = null;
            newName = Util.UrlEncodeUTF8(newName);
            WorkSpaceEnum workSpace = Program.MainController.CurrentWorkspace;
            // My Document and My Label both rename through personalcontrol with ownerType 0 and
            // the current user as owner.
            if (workSpace == WorkSpaceEnum.PERSONAL_CENTER_MY_DOCUMENT || workSpace == WorkSpaceEnum.PERSONAL_CENTER_MY_LABEL)
            {
                url = Program.UI.BasicUrl + "/personalcontrol/rename?ownerId=" + userInfo.UserId + "&ownerType=0" + "&fileId=" + fileInfo.Id + "&newName=" + newName
                    + Util.GetUserMustIds(userInfo) + "&sourcePath=" + GetShowPath();
            }
            else if (workSpace == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE)
            {
                // For shared files the owner is the file's own OwnerId rather than the current
                // user, and operatorId records who performs the rename.
                string siteId = fileInfo.GetStringValueOfJson("otherSiteId");
                string shareId = fileInfo.GetStringValueOfJson("shareId");
                // An empty otherSiteId means the share lives on this server; otherwise the request
                // goes to the other site's URL with that site's manager and password values from
                // the file's JSON.
                if (string.IsNullOrEmpty(siteId))
                {
                    url = Program.UI.BasicUrl + "/fileShare/rename?ownerId=" + fileInfo.OwnerId + "&ownerType=0" + "&fileId=" + fileInfo.Id + "&newName=" + newName
                        + "&shareId=" + shareId + "&syncType=0"
                        + Util.GetUserMustIds(userInfo) + "&operatorId=" + userInfo.UserId + "&sourcePath=" + GetShowPath();
                }
                else
                {
                    string siteURL = fileInfo.GetStringValueOfJson("otherSiteURL");
                    string siteManager = fileInfo.GetStringValueOfJson("otherSiteManager");
                    string sitePassWd = fileInfo.GetStringValueOfJson("otherSitePassWd");


                    url = siteURL + "/otherSiteFileShare/rename?ownerId=" + fileInfo.OwnerId + "&ownerType=0" + "&fileId=" + fileInfo.Id + "&newName=" + newName
                        + "&shareId=" + shareId + "&syncType=0"
                        + Util.GetUserMustIds(userInfo) + "&siteManager=" + siteManager + "&sitePassWd=" + sitePassWd + "&operatorId=" + userInfo.UserId + "&sourcePath=" + GetShowPath()
                        + Util.GetUserNameAndSiteId(userInfo);
                }
            }
            else if ( workSpace == WorkSpaceEnum.SAFE_BOX_MY_DOCUMENT||  workSpace == WorkSpaceEnum.SAFE_BOX_MY_LABEL)
            {
                // Safe-box files use the secretCabFile endpoint with ownerType 3.
                url = Program.UI.BasicUrl + "/secretCabFile/renameFile?ownerId=" + userInfo.UserId + "&ownerType=3" + "&fileId=" + fileInfo.Id + "&newName=" + newName + Util.GetUserMustIds(userInfo) + "&sourcePath=" + GetShowPath(); ;
            }
            else if (workSpace == WorkSpaceEnum.TRANSFER_FFT_FILE)
            {
                // Transfer files reuse the personalcontrol rename endpoint but with ownerType 6.
                url = Program.UI.BasicUrl + "/personalcontrol/rename?ownerId=" + userInfo.UserId + "&ownerType=6" + "&fileId=" + fileInfo.Id + "&newName=" + newName + Util.GetUserMustIds(userInfo) + "&sourcePath=" + GetShowPath(); ;

            }
            else if (workSpace == WorkSpaceEnum.ENTERPRISE_LIB_FILE_LIST)
            {
                // Enterprise library entries are addressed by their nodeId from the JSON instead
                // of fileInfo.Id.
                url = Program.UI.BasicUrl + "/company/renameFile?ownerId=" + userInfo.UserId + "&nodeId=" + fileInfo.GetStringValueOfJson("nodeId") + "&newName=" + newName + Util.GetUserMustIds(userInfo) + "&sourcePath=" + GetShowPath();
            }
            if (!string.IsNullOrEmpty(url))
            {
                NetRequestTask reqTask = new NetRequestTask(9, this, null);
                reqTask.Execute(url, true);
            }
        }

        /// <summary>
        /// Checks, in this order, for an empty name, more than 128 characters, or any character
        /// from Path.GetInvalidFileNameChars. It shows a warning and returns false at the first
        /// check that fails, so callers only need to return on false.
        /// </summary>
        public static bool ValidFileName(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                Util.ShowMessageBox("文件名不能为空", MyMessageBoxIcon.Warning, Program.UI.MainForm);
                return false;
            }
            if (fileName.Length > 128)
            {
                Util.ShowMessageBox("文件名过长", MyMessageBoxIcon.Warning, Program.UI.MainForm);
                return false;
            }
            if (fileName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                Util.ShowMessageBox("文件名不能包含\\ / : * ? \" < > /等非法字符", MyMessageBoxIcon.Warning, Program.UI.MainForm);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds, but does not send, a new-folder request. It returns [url, params] for the caller
        /// to execute, or null when the name is invalid. An unrecognised type gives an array
        /// holding two nulls.
        /// </summary>
        public string[] NewFolder(string fileName, int type, string shareId = "", string ownerId = "")
        {
            string[] url = null;
            if (!ValidFileName(fileName))
            {
                return url;
            }
            fileName = Util.UrlEncodeUTF8(fileName);
            String httpUrl = null;
            String httpParams = null;
            // Types 0, 1 and 2 differ only in endpoint and ownerType (0 personal, 3 safe box, 6
            // transfer); all three put the folder under newFolderId.
            if (type == 0)
            {
                httpUrl = Program.UI.BasicUrl + "/personalcontrol/create?" + Util.GetUserMustIds(userInfo) + "&fileName=" + fileName
                    + "&parentPath=" + GetparentPath(newFolderId);
                httpParams = "&ownerId=" + userInfo.UserId + "&ownerType=0" + "&type=0" + "&parentId=" + newFolderId + "&path=";
             
            }
            if (type == 1)
            {
                httpUrl = Program.UI.BasicUrl + "/secretCabFile/createFile?" + Util.GetUserMustIds(userInfo) + "&fileName=" + fileName
                    + "&parentPath=" + GetparentPath(newFolderId);
                 httpParams = "&ownerId=" + userInfo.UserId + "&ownerType=3" + "&type=0" + "&parentId=" + newFolderId + "&path=";
            }
            if (type == 2)
            {
                httpUrl = Program.UI.BasicUrl + "/personalcontrol/create?" + Util.GetUserMustIds(userInfo) + "&fileName=" + fileName
                    + "&parentPath=" + GetparentPath(newFolderId);
                 httpParams = "&ownerId=" + userInfo.UserId + "&ownerType=6" + "&type=0" + "&parentId=" + newFolderId + "&path=";
            }
            // Type 3 creates inside a share, so the owner is the passed ownerId and the share id
            // is added to the parameters.
            if (type == 3)
            {
                httpUrl = Program.UI.BasicUrl + "/fileShare/create?" + Util.GetUserMustIds(userInfo) + "&fileName=" + fileName
                    + "&parentPath=" + GetparentPath(newFolderId);
                httpParams = "&ownerId=" + ownerId + "&ownerType=0" + "&type=0" + "&parentId=" + newFolderId + "&shareId=" + shareId + "&path=" ;

            }
            // Type 4 reuses shareId as the enterprise parentNodeId and takes the path from the
            // current view rather than from newFolderId.
            if (type == 4)
            {
                httpUrl = Program.UI.BasicUrl + "/company/createFile?" + Util.GetUserMustIds(userInfo) + "&fileName=" + fileName + "&parentPath=" + GetShowPath();
                httpParams ="&type=0&parentNodeId="+shareId+"&path=&ownerType=1";
            }
            // updateFlag is true only when the folder type matches the workspace on screen: 0 with
            // My Document, 1 with Safe Box My Document, or 2 with Transfer. Every other pairing
            // resets it to false.
            if (type == 0 && Program.MainController.CurrentWorkspace == WorkSpaceEnum.PERSONAL_CENTER_MY_DOCUMENT)
            {
                updateFlag = true;
            }
            else if (type == 1 && Program.MainController.CurrentWorkspace == WorkSpaceEnum.SAFE_BOX_MY_DOCUMENT)
            {
                updateFlag = true;
            }
            else if (type == 2 && Program.MainController.CurrentWorkspace == WorkSpaceEnum.TRANSFER_FFT_FILE)
            {
                updateFlag = true;
            }
            else
            {
                updateFlag = false;
            }
            url = new string[2];
            url[0] = httpUrl;
            url[1] = httpParams;

            return url;
        }

        /// <summary>
        /// Sends a request of type 12 to create a folder or a typed file in the current folder of
        /// the current workspace. actionType 131 in My Document instead creates a share from the
        /// selected files.
        /// </summary>
        public void NewFile(int fileType, string fileName, bool isFold, int actionType)
        {
            if (!ValidFileName(fileName))
            {
                return;
            }
            int index;
            // Every fileType except 4 must have an extension. The first '.' must sit at index 1 or
            // later and leave at least one character after it: "a.b" passes (1 <= 1), ".txt" fails
            // at 0, "abc." fails (3 > 1), and "abc" fails at -1.
            if (fileType != 4)
            {
                index = fileName.IndexOf(".");
                if (index < 1 || index > fileName.Length - 2)
                {
                    Util.ShowMessageBox("输入的文件名错误，新建失败", MyMessageBoxIcon.Warning, Program.UI.MainForm);
                    return;
                }
            }
            fileName = Util.UrlEncodeUTF8(fileName);
            String url = null;
            String httpParams = null;
            WorkSpaceEnum workSpace = Program.MainController.CurrentWorkspace;
            if (workSpace == WorkSpaceEnum.PERSONAL_CENTER_MY_DOCUMENT)
            {
                if (actionType == 131)
                {
                    string formids = string.Empty;
                    // Joins the Ids of all selected items with commas, without a trailing comma;
                    // for example, ids 5 and 8 give "5,8".
                    for (int i = 0; i < fileListView.SelectedItems.Count; i++)
                    {
                        NorsarelFileInfo info = fileListView.SelectedItems[i].Tag as NorsarelFileInfo;
                        formids += info.Id;
                        if (i != fileListView.SelectedItems.Count - 1)
                        {
                            formids += ",";
                        }
                    }
                    url = Program.UI.BasicUrl + "/personalcontrol/createShareForFile?" + Util.GetUserMustIds(userInfo) + "&fileName=" + fileName;
                    httpParams = "&fromIds=" + formids + "";
                }
                else
                {
                    // This branch sends at once and returns, using the same request type 12 as the
                    // common send at the end of the method.
                    if (isFold)
                    {
                        url = Program.UI.BasicUrl + "/personalcontrol/create?" + Util.GetUserMustIds(userInfo) + "&fileName=" + fileName + "&parentPath=" + GetShowPath();
                        httpParams = "&ownerId=" + userInfo.UserId + "&ownerType=0" + "&type=0" + "&parentId=" + currentParentId + "&path=";
                        NetRequestTask reqTask2 = new NetRequestTask(12, this, null);
                        reqTask2.Execute(url, httpParams, true);
                        return;
                    }
                    else
                    {
                        url = Program.UI.BasicUrl + "/personalcontrol/createAssignTypeFile?" + Util.GetUserMustIds(userInfo) + "&fileName=" + fileName + "&parentPath=" + GetShowPath();
                        httpParams = "&ownerId=" + userInfo.UserId + "&ownerType=0" + "&type=" + Convert.ToString(fileType) + "&parentId=" + currentParentId;
                    }
                }
            }
            else if (workSpace == WorkSpaceEnum.SAFE_BOX_MY_DOCUMENT)
            {
                if (isFold)
                {
                    url = Program.UI.BasicUrl + "/secretCabFile/createFile?" + Util.GetUserMustIds(userInfo) + "&fileName=" + fileName + "&parentPath=" + GetShowPath();
                    httpParams = "&ownerId=" + userInfo.UserId + "&ownerType=3" + "&type=0" + "&parentId=" + currentParentId + "&path=";
                }
                else
                {
                    url = Program.UI.BasicUrl + "/secretCabFile/createAssignTypeFile?" + Util.GetUserMustIds(userInfo) + "&fileName=" + fileName + "&parentPath=" + GetShowPath();
                    httpParams = "&ownerId=" + userInfo.UserId + "&ownerType=3" + "&type=" + Convert.ToString(fileType) + "&parentId=" + currentParentId;
                }
            }
            else if (workSpace == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER)
            {
                // In the share center only folders are created; a file request leaves url null and
                // is skipped by the final check.
                if (isFold)
                {
                    url = Program.UI.BasicUrl + "/fileShare/createSyncFileShare?" + Util.GetUserMustIds(userInfo) + "&fileName=" + fileName;
                    httpParams = "&shareInfo=个人&sourcePath=" + GetShowPath();
                }
            }
            else if (workSpace == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE&&currentParentFile!=null)
            {
                string ownerId = currentParentFile.GetStringValueOfJson("sourceId");
                string siteId = currentParentFile.GetStringValueOfJson("otherSiteId");
                string shareId = currentParentFile.GetStringValueOfJson("shareId");
                if (isFold)
                {
                    url = Program.UI.BasicUrl + "/fileShare/create?"
                        + Util.GetUserMustIds(userInfo) + "&fileName=" + fileName + "&parentPath=" + GetShowPath();
                    httpParams = "&siteId=" + siteId + "&shareId=" + shareId + "&ownerId=" + ownerId + "&ownerType=0" + "&type=0" + "&parentId=" + currentParentId + "&path=" ;

                }
                else
                {
                    url = Program.UI.BasicUrl + "/fileShare/createAssignTypeFile?"
                        + Util.GetUserMustIds(userInfo) + "&fileName=" + fileName + "&parentPath=" + GetShowPath();
                    httpParams = "&siteId=" + siteId + "&shareId=" + shareId + "&sourceId=" + ownerId + "&ownerType=0" + "&type=" + Convert.ToString(fileType) + "&parentId=" + currentParentId; ;
                }
            }
            else if (workSpace == WorkSpaceEnum.TRANSFER_FFT_FILE)
            {
                if (isFold)
                {
                    url = Program.UI.BasicUrl + "/personalcontrol/create?" + Util.GetUserMustIds(userInfo) + "&fileName=" + fileName + "&parentPath=" + GetShowPath();
                    httpParams = "&ownerId=" + userInfo.UserId + "&ownerType=6" + "&type=0" + "&parentId=" + currentParentId + "&path=";


                }
                else
                {
                    url = Program.UI.BasicUrl + "/share/createAssignTypeFile?" + Util.GetUserMustIds(userInfo) + "&fileName=" + fileName + "&parentPath=" + GetShowPath();
                    httpParams = "&ownerId=" + userInfo.UserId + "&ownerType=6" + "&type=" + Convert.ToString(fileType) + "&parentId=" + currentParentId;
                }
            }
            else if (workSpace == WorkSpaceEnum.ENTERPRISE_LIB_FILE_LIST)
            {
                // Falls back to the library's root node id from the enterprise menu when the
                // current folder has no nodeId, as at the library top level.
                string currentNodeId = currentParentFile.GetStringValueOfJson("nodeId");
                if (String.IsNullOrEmpty(currentNodeId))
                {
                    currentNodeId = Program.UI.MainForm.MainMenubar.MenuEpLibFile.EpLibData.libNodeId;
                }
                if (isFold)
                {
                    url = Program.UI.BasicUrl + "/company/createFile?" + Util.GetUserMustIds(userInfo) + "&fileName=" + fileName + "&parentPath=" + GetShowPath();
                    httpParams = "&type=0&parentNodeId=" + currentNodeId + "&path=&ownerType=1";

                }
                else
                {
                    url = Program.UI.BasicUrl + "/company/createAssignTypeFile?" + Util.GetUserMustIds(userInfo) + "&fileName=" + fileName + "&parentPath=" + GetShowPath();
                    httpParams = "&type=" + Convert.ToString(fileType) + "&parentNodeId=" + currentNodeId +"&ownerType=1";
                }

            }
            // Both parts must be set, so workspaces or branches that build nothing send no
            // request.
            if (!string.IsNullOrEmpty(url) && !string.IsNullOrEmpty(httpParams))
            {
                NetRequestTask reqTask = new NetRequestTask(12, this, null);
                reqTask.Execute(url, httpParams, true);
            }

        }
        /// <summary>
        /// Copies the common fields of a server JSON object into a new NorsarelFileInfo and stores
        /// the "ObjData" child as ObjData. Any exception, such as an argument that is not a
        /// JObject, makes it return null instead of throwing.
        /// </summary>
        public static NorsarelFileInfo parseFileObject(object jobj)
        {
            try
            {
                JObject obj = (JObject)jobj;
                NorsarelFileInfo info = new NorsarelFileInfo();

                info.Id = Util.objToString(obj["id"]);
                info.ParentId = Util.objToString(obj["parentId"]);
                info.OwnerType = Util.objToString(obj["ownerType"]);
                info.OwnerId = Util.objToString(obj["ownerId"]);
                info.FileType = Util.ObjToInt32(obj["fileType"]);
                info.FileName = Util.objToString(obj["fileName"]);
                info.NorsarelFileName = Util.objToString(obj["norsarelFileName"]);
                info.FileSize = Util.ObjToInt64(obj["size"]);
                info.Hash = Util.objToString(obj["hash"]);
                info.Ctime = Util.objToString(obj["ctime"]);
                info.Mtime = Util.objToString(obj["mtime"]);
                info.LabelName = Util.objToString(obj["labelName"]);
                info.LabelId = Util.objToString(obj["labelId"]);

                info.HasUpload=Util.objToBool(obj["hasUpload"]);

                info.ObjData = (JObject)obj["ObjData"];
                return info;
            }
            catch (Exception)
            {
                return null;
            }
        }


        /// <summary>
        /// Returns true only for exactly one selected item; zero or several selections show msg and
        /// return false.
        /// </summary>
        public bool SelectedOnlyOneFile(String msg="请选择一个文件!")
        {
            if (fileListView.SelectedItems.Count != 1)
            {
                Util.ShowMessageBox(msg, MyMessageBoxIcon.Warning, Program.UI.MainForm);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true for one or more selected items and warns only when nothing is selected.
        /// </summary>
        public bool SelectedSomeFiles(String msg="请选择文件!")
        {
            if (fileListView.SelectedItems.Count == 0)
            {
                Util.ShowMessageBox(msg, MyMessageBoxIcon.Warning, Program.UI.MainForm);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Attaches the label to every selected file with request type 55. isSecret is "1" in the
        /// two safe-box workspaces and "0" elsewhere, and the file ids travel in the separate
        /// parameter string.
        /// </summary>
        private void RequestFileAddLabel(String labelId)
        {
            string ownerType = "0";
            if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.SAFE_BOX_MY_DOCUMENT || Program.MainController.CurrentWorkspace == WorkSpaceEnum.SAFE_BOX_MY_LABEL)
            {
                ownerType = "1";
            }
            string url = Program.UI.BasicUrl + "/label/fileAddLabel?labelId=" + labelId + "&isSecret=" + ownerType+ Util.GetUserMustIds(userInfo);
            string httpParams = "&fileId=" + GetSelectFileIds();
            if (!string.IsNullOrEmpty(url))
            {
                NetRequestTask reqTask = new NetRequestTask(55, this, null);
                reqTask.Execute(url, httpParams, true);
            }
        }
        /// <summary>
        /// Creates a label with request type 49. The reply handler then reloads the label list and
        /// passes actionCallback on to that reload.
        /// </summary>
        public void RequestNewLabel(String labelName, IActionCallback actionCallback = null)
        {
            string url = Program.UI.BasicUrl + "/label/addLabel?labelName=" + Util.UrlEncodeUTF8(labelName) + Util.GetUserMustIds(userInfo);
            if (!string.IsNullOrEmpty(url))
            {
                NetRequestTask reqTask = new NetRequestTask(49, this, actionCallback);
                reqTask.Execute(url, true);
            }
        }

        /// <summary>
        /// Removes labels from the selected files with request type 52. The label path is appended
        /// only in the four document and label workspaces; other workspaces leave url as the base
        /// URL.
        /// </summary>
        public void RequestDeleteFileLabel()
        {
            string url = Program.UI.BasicUrl;
            switch (Program.MainController.CurrentWorkspace)
            {
                case WorkSpaceEnum.PERSONAL_CENTER_MY_DOCUMENT:
                case WorkSpaceEnum.PERSONAL_CENTER_MY_LABEL:
                case WorkSpaceEnum.SAFE_BOX_MY_DOCUMENT:
                case WorkSpaceEnum.SAFE_BOX_MY_LABEL:
                    url = url + "/label/deleteFileLabel?fileIds=" + GetSelectFileIds() + Util.GetUserMustIds(userInfo);
                    break;
                default:
                    break;
            }
            if (!string.IsNullOrEmpty(url))
            {
                NetRequestTask reqTask = new NetRequestTask(52, this, null);
                reqTask.Execute(url, true);
            }
        }

        /// <summary>
        /// Renames a label with request type 51, URL-encoding the new name.
        /// </summary>
        public void RequestUpdateLabel(FileLabel select, String newName, IActionCallback actionCallback = null)
        {
            string url = Program.UI.BasicUrl + "/label/updateLabel?fileLabelId=" + select.Id + "&labelName=" + Util.UrlEncodeUTF8(newName) + Util.GetUserMustIds(userInfo);
            if (!string.IsNullOrEmpty(url))
            {
                NetRequestTask reqTask = new NetRequestTask(51, this, actionCallback);
                reqTask.Execute(url, true);
            }
        }
        
        /// <summary>
        /// Loads the user's labels with request type 48. The reply rebuilds fileLabelList and the
        /// label menus.
        /// </summary>
        private void RequestUserLabels(IActionCallback actionCallback = null)
        {
            string url = Program.UI.BasicUrl + "/label/getLabels?" + Util.GetUserMustIds(userInfo);
            if (!string.IsNullOrEmpty(url))
            {
                NetRequestTask reqTask = new NetRequestTask(48, this, actionCallback);
                reqTask.Execute(url, false);
            }

        }

        /// <summary>
        /// Deletes the given labels in one request of type 50. Their ids are joined with commas;
        /// for example, ids 3 and 7 give labelId=3,7.
        /// </summary>
        public void RequestDeleteLabel(List<FileLabel> select, IActionCallback actionCallback = null)
        {
            string url = null;
            for (int i = 0; i < select.Count; i++)
            {
                FileLabel info = select[i];
                // The last id gets no trailing comma. Concatenating onto the initial null acts as
                // an empty string, so an empty list yields labelId= with no value.
                if (i == select.Count - 1)
                {
                    url += info.Id;
                }
                else
                {
                    url += info.Id + ",";
                }
            }
            string requestUrl = Program.UI.BasicUrl + "/label/delLabel?labelId=" + url + Util.GetUserMustIds(userInfo);
            if (!string.IsNullOrEmpty(requestUrl))
            {
                NetRequestTask reqTask = new NetRequestTask(50, this, actionCallback);
                reqTask.Execute(requestUrl, true);
            }
        }


        /// <summary>
        /// Exposes the same list instance that NetCallbackAboutLabel clears and refills, so holders
        /// see updates in place.
        /// </summary>
        public List<FileLabel> FileLabelList
        {
            get { return fileLabelList; }
            set { fileLabelList = value; }
        }
        /// <summary>
        /// Handles replies to label requests by their type. Type 48 rebuilds the label list and
        /// menus, types 49 to 52 and 55 refresh the file view, and type 54 replaces the file list
        /// with files for a label.
        /// </summary>
        public void NetCallbackAboutLabel(int requestType, bool success, string msg, JObject jobj,IActionCallback actionCallback=null)
        {
            WorkSpaceEnum workSpace = Program.MainController.CurrentWorkspace;
            switch (requestType)
            {
                case 48:
                    if (success)
                    {
                        // The list is cleared even when the reply has no data array; in that case
                        // the menus are not reset and actionCallback is not called.
                        fileLabelList.Clear();
                        JToken jdata = jobj["data"];
                        if (jdata != null && jdata is JArray)
                        {
                            JArray jarray = (JArray)jdata;
                            IEnumerable<JToken> jlist = jarray.Children();

                            foreach (var jtoken in jlist)
                            {
                                if (jtoken is JObject || ((JProperty)jtoken).Value is JObject)
                                {
                                    FileLabel info = new FileLabel();
                                    JObject jj = (JObject)jtoken;
                                    info.Id = Util.objToString(jj["id"]);
                                    info.UserId = Util.objToString(jj["userId"]);
                                    info.LabelName = Util.objToString(jj["labelName"]);
                                    info.Ctime = Util.objToString(jj["ctime"]);
                                    fileLabelList.Add(info);

                                }
                            }
                            // The cloud-center and safe-box menus both get the new list, so their
                            // label popups stay in step.
                            Program.UI.MainForm.MainMenubar.MenuCloudCenter.ResetLabelPopmenu(fileLabelList);
                            Program.UI.MainForm.MainMenubar.MenuSafeBox.ResetLabelPopmenu(fileLabelList);
                            if (actionCallback != null)
                            {
                                // The callback receives the rebuilt list together with request
                                // type 48, not the type of the create, update or delete that
                                // caused the reload.
                                actionCallback.ActionCallback(requestType,fileLabelList);
                            }
                        }
                       
                    }
                    break;
                case 49:
                case 50:
                case 51:
                     // Reloads the labels whether or not the change succeeded, so the list and
                     // menus match the server either way. The caller's actionCallback is answered
                     // only after that reload completes.
                     RequestUserLabels(actionCallback);
          
                    // Only views that show labels on files are refreshed after a successful
                    // change.
                    if (success)
                    {
                        switch (workSpace)
                        {
                            case WorkSpaceEnum.PERSONAL_CENTER_MY_DOCUMENT:
                            case WorkSpaceEnum.SAFE_BOX_MY_DOCUMENT:
                            case WorkSpaceEnum.PERSONAL_CENTER_MY_LABEL:
                            case WorkSpaceEnum.SAFE_BOX_MY_LABEL:
                                UpdateView();
                                break;
                            default:
                                break;
                        }
                    }
                    break;
                case 55:
                    if (success)
                    {
                        switch (workSpace)
                        {
                            case WorkSpaceEnum.PERSONAL_CENTER_MY_DOCUMENT:
                            case WorkSpaceEnum.SAFE_BOX_MY_DOCUMENT:
                            case WorkSpaceEnum.PERSONAL_CENTER_MY_LABEL:
                            case WorkSpaceEnum.SAFE_BOX_MY_LABEL:
                                UpdateView();
                                break;
                            default:
                                break;
                        }
                    }
                    break;
                case 52:
                    if (success)
                    {
                        switch (workSpace)
                        {
                            case WorkSpaceEnum.PERSONAL_CENTER_MY_DOCUMENT:
                            case WorkSpaceEnum.SAFE_BOX_MY_DOCUMENT:
                            case WorkSpaceEnum.PERSONAL_CENTER_MY_LABEL:
                            case WorkSpaceEnum.SAFE_BOX_MY_LABEL:
                                UpdateView();
                                break;
                            default:
                                break;
                        }
                    }
                    break;
                case 54:
                    if (success)
                    {
                        JToken jdata = jobj["data"];
                        if (jdata != null && jdata is JArray)
                        {
                            JArray jarray = (JArray)jdata;
                            IEnumerable<JToken> jlist = jarray.Children();
                            // The current file list is replaced, not merged, and every new entry
                            // is marked FileObjectType.FileLabel, keeping its JSON in ObjData.
                            fileInfoList.Clear();
                            foreach (var jtoken in jlist)
                            {
                                if (jtoken is JObject || ((JProperty)jtoken).Value is JObject)
                                {
                                    NorsarelFileInfo info = new NorsarelFileInfo();
                                    JObject jj = (JObject)jtoken;
                                    info.ObjType = FileObjectType.FileLabel;
                                    info.ObjData = jj;
                                    info.Id = Util.objToString(jj["id"]);
                                    info.ParentId = Util.objToString(jj["parentId"]);
                                    info.OwnerType = Util.objToString(jj["ownerType"]);
                                    info.OwnerId = Util.objToString(jj["ownerId"]);
                                    info.FileType = Convert.ToInt32(Util.objToString(jj["fileType"]));
                                    info.FileName = Util.objToString(jj["fileName"]);
                                    info.NorsarelFileName = Util.objToString(jj["norsarelFileName"]);
                                    // A missing or empty size is read as "0", so Convert.ToInt64
                                    // gets a number string.
                                    info.FileSize = Convert.ToInt64(String.IsNullOrEmpty(Util.objToString(jj["size"])) ? "0" : Util.objToString(jj["size"]));
                                    info.Hash = Util.objToString(jj["hash"]);
                                    info.Ctime = Util.objToString(jj["ctime"]);
                                    info.Mtime = Util.objToString(jj["mtime"]);
                                    info.LabelName = Util.objToString(jj["labelName"]);
                                    info.LabelId = Util.objToString(jj["labelId"]);
                                    fileInfoList.Add(info);
                                }
                            }
                            // Redraws the list from the refreshed fileInfoList.
                            UpdateFileListView();

                        }
                    }
                    break;
                case 53:
                    break;
                default:
                    break;
            }

            
        }
        /// <summary>
        /// Opens the fast-transfer dialog for the selected files in the current folder. DialogType
        /// 16 tells the dialog callback which result it is handling.
        /// </summary>
        private void FileFastTransfer()
        {
            FastTransferTypeDlg dialog = new FastTransferTypeDlg(GetSelectFileIds(),currentParentId,GetUploadFlag());
            dialog.DlgCallback = this;
            dialog.DialogType = 16;
            dialog.SetTags(dialog);
            dialog.ShowOnScreenCenter(Program.UI.MainForm);
        }

        /// <summary>
        /// Asks the server synchronously, on the calling thread, whether a safe box is set up. It
        /// returns false only when a non-empty reply parses and its success value is false; an
        /// empty reply or any exception while parsing falls through to true.
        /// </summary>
        private  Boolean checkhasSafePassword()
        {
            string reUrl = Program.UI.BasicUrl+"/secretCabDeploy/isHasSafeBox" + Util.GetOnlyUserMustIds(Program.MainController.UserInfo);
            string result = WebToolkit.GetWebRequest(reUrl, null);
            try{
                if (!string.IsNullOrEmpty(result))
                {
                    JObject obj = JObject.Parse(result);
                    bool success = Convert.ToBoolean(Util.GetJsonValue(obj.Children(), "success"));
                    if(!success){
                        return false;
                    }
                }
            }catch{
                
            } 
            return true;
        }

       
        private  void FileTurnToSafe()
        {

            // Without a safe box, the user is asked whether to set one up first. OK switches the
            // toolbar to index 4 and calls DoChange_NewVersion(82); Cancel does nothing.
            if(!checkhasSafePassword()){
                if (MyMessageBox.Show(null, "是否先启用安全文柜？", "安全文柜提示", MyMessageBoxIcon.Question, MyMessageBoxButtons.OKCancel, null, -1) == System.Windows.Forms.DialogResult.OK)
                {
                    Program.UI.MainForm.SgToolBar.SetSelectIndex(4);
                    Program.DoChange_NewVersion(82);
                }
            }else{
                // With a safe box present, the password dialog opens with DialogType 25, and the
                // move continues in its dialog callback.
                SafePasswordDialog safeDlg = new SafePasswordDialog();
                safeDlg.DlgCallback = this;
                safeDlg.DialogType = 25;
                safeDlg.ShowOnScreenCenter(Program.UI.MainForm);
               
            }
        }

        //移动和复制动作
        private void MoveOrCopyFile(int actionType)
        {
            // The same comma-separated id string is given to the dialog constructor and to
            // SetTags, so both refer to the same selection.
            String fileIds = GetSelectFileIds();
            MoveCopyDialog dialog = new MoveCopyDialog(actionType, fileIds, GetShowPath());
            // Inside a share folder, the share id and share file come from the folder being
            // viewed.
            if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE&&currentParentFile!=null)
            {
                string shareId = currentParentFile.GetStringValueOfJson("shareId");
                dialog.ShareId = shareId;
                dialog.ShareFile = currentParentFile;
            }
            // In the share center list, the first selected item supplies the share. This check is
            // separate from the one above, and the enterprise branch below is its else.
            if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER)
            {
                NorsarelFileInfo fileinfo = fileListView.SelectedItems[0].Tag as NorsarelFileInfo;
                string shareId = fileinfo.GetStringValueOfJson("shareId");
                dialog.ShareId = shareId;
                dialog.ShareFile = fileinfo;
            }
            else if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.ENTERPRISE_LIB_FILE_LIST)
            {
                String selectFileNodeIdIds = "";
                // Enterprise library items are moved by nodeId, so a comma-joined nodeId list is
                // built alongside the file ids; for example, nodes 11 and 12 give "11,12".
                for (int i = 0; i < fileListView.SelectedItems.Count; i++)
                {
                    NorsarelFileInfo fileSelected = fileListView.SelectedItems[i].Tag as NorsarelFileInfo;
                    if (i == fileListView.SelectedItems.Count - 1)
                    {
                        selectFileNodeIdIds += fileSelected.GetStringValueOfJson("nodeId") ;
                    }
                    else
                    {
                        selectFileNodeIdIds += fileSelected.GetStringValueOfJson("nodeId") + ",";
                    }
                    
                }
                dialog.SelectFileNodeIdIds = selectFileNodeIdIds;
            }

            dialog.DlgCallback = this;
            // DialogType 23 lets the dialog callback recognise a move or copy result. SetTags
            // stores the ids, actionType and the dialog's TargetId as read at this point.
            dialog.DialogType = 23;
            dialog.SetTags(fileIds,actionType,dialog.TargetId);
            dialog.ShowOnScreenCenter(Program.UI.MainForm);
        }
    }
}
