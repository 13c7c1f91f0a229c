/*
 * Opens or downloads a cloud file chosen in one of several workspaces. When isOpen is false, it
 * only shows a folder picker and hands the chosen folder to that dialog's handler. When isOpen is
 * true, the workspace and the file name choose the route. Enterprise-library files can go to a
 * browser viewer page. Office-type files go to an office editor, which receives a temporary
 * properties file of key=value parameters. Media files go to a player, which receives the file id.
 * Anything else is downloaded into a per-file cache folder and queued with the transfer manager,
 * optionally paired with a local edit-watch task. Each workspace takes its ids, hash and download
 * URL from different fields of the file's JSON.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;
using ControlExs;
using ControlExs.ControlExs.Controls.MessageBox;
using ControlExs.Controls.DataGridViewEx;
using MobileCloud.Dialog;
using MobileCloud.EditFile;
using MobileCloud.FileTransfer;
using MobileCloud.Model;
using GalroFen;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Newtonsoft.Json.Converters;
namespace MobileCloud
{
    public partial class FileViewModel : INetCallback, ISyncFileCallback, IActionCallback, IDialogCallback, IMsgboxCallback
    {
        /// <summary>
        /// openType is only ever compared with 1 and 2. A value of 1 makes the opened copy
        /// read-only in every route that sends a readOnly flag or builds an edit task. A value of 2
        /// keeps enterprise-library files out of the browser viewer. Any other value, including the
        /// default 0, opens the file for editing.
        /// </summary>
        public void DownlaodFile(NorsarelFileInfo file, bool isOpen, WorkSpaceEnum ws,int openType=0)
        {
            // These are recorded on the instance before any branch can return, so every path,
            // including the early exits, leaves them holding this call's values.
            this.isOpen = isOpen;
            this.ws = ws;

            if (isOpen)
            {
                // This is the root of the user's local download area. When it is empty, the cache
                // route below is skipped and the method ends without any message.
                string targetPath = userInfo.UserDefaultFilePath;

                // The browser viewer is used only when all four conditions hold:
                // enterprise-library workspace, the global browser-reading switch, a file type the
                // viewer accepts, and openType other than 2.
                if(ws == WorkSpaceEnum.ENTERPRISE_LIB_FILE_LIST&&Program.ReadByWebbrowser&&Util.IsReadByWebbrowser(file.FileName)&&openType!=2)
                {
                    // The permission is checked against the tag of the current parent folder,
                    // which is read through the main controller rather than from this instance's
                    // own fields.
                    bool printPermission = MobileCloud.EnterpriseLibrary.MenuEpLibFile.GetPermission(Program.MainController.FileViewModel.CurrentParentFile.Tag.ToString(), MobileCloud.EnterpriseLibrary.PermissonIndex.PermissonOutLib);
                    // isDisabledDownload is the inverse of the permission: a permitted user gets
                    // false, and anyone else gets true.
                    string sParam = "&fileId=" + file.Id + "&fileName=" + Util.UrlEncodeUTF8(file.FileName) + "&isDisabledDownload=" + (printPermission==true? "false":"true");

                    // The parameters go after the '#' as Base64 of their UTF-8 bytes, and the
                    // default browser opens the page. For example, the text "&fileId=7" becomes
                    // "JmZpbGVJZD03".
                    System.Diagnostics.Process.Start( Program.UI.BasicUrl + "/attachment_viewer.html#" + Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(sParam)));
                    return;

                }

                //如果远程打开支持方式为sugon办公打开(sugonOffice端只支持office,pdf,text和图片，其他都用网盘客户端打开,文档压缩包等是用客户端打开并远程编辑)

                if (!FileEditedLocally(ws) && MobileCloud.Util.IsOpenByNorsarelOffice(file.FileName))
                {
                    // Despite its name, url here holds the key=value parameter text for the office
                    // editor, not a web address. fileId keeps the id that is handed to the office
                    // opener at the end of this block.
                    string url = "";
                    string fileId = "";

                    if (ws == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE)
                    {
                        // Share-center entries carry their other-site and owner details in the
                        // file's JSON. When siteId is empty, the host falls back to this site's
                        // base URL instead of otherSiteUrl.
                        string otherSiteUrl = file.GetStringValueOfJson("otherSiteURL");
                        string ownerId = file.GetStringValueOfJson("sourceId");
                        string siteId = file.GetStringValueOfJson("otherSiteId");
                        string siteManager = file.GetStringValueOfJson("otherSiteManager");
                        string sitePassWd = file.GetStringValueOfJson("otherSitePassWd");
                        string shareId = file.GetStringValueOfJson("shareId");
                        JToken fileObject = file.GetJObjectofJson("fileObjectView");
                        string fileParentId = "";
                        // fileParentId stays empty when the JSON has no fileObjectView object.
                        if(fileObject!=null && fileObject is JObject)
                        {
                            JObject jo2 = (JObject)fileObject;
                            fileParentId = Convert.ToString(jo2["parentId"]);
                        }
                      
                        string address = string.IsNullOrEmpty(siteId) ? Util.UrlEncodeUTF8(Program.UI.BasicUrl) : Util.UrlEncodeUTF8(otherSiteUrl);

                        // The file name is URL-encoded twice, and needDecode=true is sent
                        // alongside it. needLock is true here, unlike the enterprise-library case,
                        // which sends false.
                        url += "host="+address+"&fileId=" + file.Id + "&fileParentId=" + fileParentId + "&fileLength=" + file.FileSize  
                            + "&userId=" + userInfo.UserId + "&sessionId=" + userInfo.SessionId + "&ownerId=" + ownerId + "&fileName=" + MobileCloud.Util.UrlEncodeUTF8(Util.UrlEncodeUTF8(file.FileName)) + "&ownerType=0"
                            + "&isVersionCompare=false&needLock=true&hasDownload=true"
                            + "&siteId=" + siteId
                            + "&siteManager=" + siteManager
                            + "&sitePassWd=" + sitePassWd
                            +"&readOnly="+(openType==1?"true":"false")
                            + "&shareId=" + shareId
                            +"&needDecode=true"
                            ;
                        fileId = file.Id;
                    }
                    else if(ws == WorkSpaceEnum.ENTERPRISE_LIB_FILE_LIST)
                    {
                        // Enterprise-library files are addressed by nodeId, and the current user
                        // is sent as the owner.
                        string nodeId =  file.GetStringValueOfJson("nodeId");
                        url += "host="+Util.UrlEncodeUTF8(Program.UI.BasicUrl)+"&fileId=" + file.Id + "&nodeId=" + nodeId
                            + "&userId=" + userInfo.UserId + "&sessionId=" + userInfo.SessionId + "&fileLength=" + file.FileSize + "&fileName=" + MobileCloud.Util.UrlEncodeUTF8(Util.UrlEncodeUTF8(file.FileName)) + "&ownerType=" + file.OwnerType + "&isVersionCompare=false&ownerId=" + userInfo.UserId
                            + "&hasDownload=true"
                            + "&readOnly=" + (openType == 1 ? "true" : "false")
                            + "&needDecode=true"
                            + "&needLock=false";
                        fileId = file.Id;
                    }
                    else if (ws == WorkSpaceEnum.TRANSFER_FFT||ws==WorkSpaceEnum.MYRECEIVE_FILE_LIST)
                    {
                        // Transfer and received-list entries use FileID instead of Id and send no
                        // fileLength.
                        url +=  "host=" + Util.UrlEncodeUTF8(Program.UI.BasicUrl) +
                            "&fileId=" + file.FileID +
                            "&fileParentId=" + file.ParentId +
                            "&userId=" + userInfo.UserId +
                            "&sessionId=" + userInfo.SessionId +
                            "&ownerId=" + file.OwnerId +
                            "&fileName=" + Util.UrlEncodeUTF8(Util.UrlEncodeUTF8(file.FileName)) +
                            "&ownerType=" + file.OwnerType +
                            "&isVersionCompare=false"+
                            "&hasDownload=true"+
                            "&readOnly=" + (openType == 1 ? "true" : "false")+
                            "&needDecode=true";
                        fileId = file.FileID;
                    }
                    else if (ws == WorkSpaceEnum.MYRECEIVE_FILE)
                    {
                        // For ReceiveType "1", the server is asked first. A false success opens
                        // the search dialog instead of the editor. A returned data object replaces
                        // the file's own ids with the ones the server sends. ReceiveType "0" only
                        // shows an existing local path in Explorer, and any other value does
                        // nothing.
                        if (file.ReceiveType == "1") {
                            url = Program.UI.BasicUrl + "/FFTShare/checkFileExit?fftRelationId=" + file.Id + "&fileId=" + file.TargetFileId + Util.GetUserMustIds(Program.MainController.UserInfo);
                            string data = WebToolkit.GetWebRequest(url, null);
                            if (!string.IsNullOrEmpty(data))
                            {
                                JObject jo = JObject.Parse(data);
                                var success = Convert.ToBoolean(Util.GetJsonValue(jo.Children(), "success"));
                                if (!success)
                                {
                                    FileSearchDialog fsDlg = new FileSearchDialog(file);
                                    fsDlg.DlgCallback = this;
                                    // Unlike the matching check in the cache route, this dialog
                                    // gets this instance as its callback plus a dialog type, so it
                                    // can report its result back here.
                                    fsDlg.DialogType = (int) Dialog.FileSearchDialog.CallbackType.OpenDisableFFTreceiveDialog;
                                    fsDlg.ShowOnScreenCenter(Program.UI.MainForm);
                                    return;
                                }
                                JToken da = jo["data"];
                                if (da != null && da is JObject)
                                {
                                    NorsarelFileInfo sfiData = new NorsarelFileInfo();
                                    sfiData.Id = Util.objToString(da["id"]);
                                    sfiData.ParentId = Util.objToString(da["parentId"]);
                                    sfiData.OwnerType = Util.objToString(da["ownerType"]);
                                    sfiData.OwnerId = Util.objToString(da["ownerId"]);
                                    sfiData.FileName = Util.objToString(da["fileName"]);

                                    // The parameter text is rebuilt from the ids the server
                                    // returned, replacing the check URL that url held just above.
                                    url = "host=" + Util.UrlEncodeUTF8(Program.UI.BasicUrl) +
                                   "&fileId=" + sfiData.Id +
                                   "&fileParentId=" + sfiData.ParentId +
                                   "&userId=" + userInfo.UserId +
                                   "&sessionId=" + userInfo.SessionId +
                                   "&ownerId=" + sfiData.OwnerId +
                                   "&fileName=" + Util.UrlEncodeUTF8(Util.UrlEncodeUTF8(sfiData.FileName)) +
                                   "&ownerType=" + sfiData.OwnerType +
                                   "&isVersionCompare=false" +
                                   "&hasDownload=true" +
                                   "&readOnly=" + (openType == 1 ? "true" : "false") +
                                   "&needDecode=true";

                                    fileId = sfiData.Id;
                                }
                            }
                        }
                        else if (file.ReceiveType == "0")
                        {
                            if (!File.Exists(file.Path))
                            {
                                //默认位置不存在此文件
                                return;
                            }
                            else
                            {
                                System.Diagnostics.Process.Start("explorer", "/n," + file.Path);
                                return;
                            }
                        }
                        else
                        {
                            return;
                        }
                    }
                    else
                    {
                        // Every other workspace, such as personal files, uses Id with the parent
                        // and owner fields and also sends fileLength.
                        url +=  "host=" + Util.UrlEncodeUTF8(Program.UI.BasicUrl) +
                            "&fileId=" + file.Id +
                            "&fileParentId=" + file.ParentId +
                            "&fileLength=" + file.FileSize +
                            "&userId=" + userInfo.UserId +
                            "&sessionId=" + userInfo.SessionId +
                            "&ownerId=" + file.OwnerId +
                            "&fileName=" + Util.UrlEncodeUTF8(Util.UrlEncodeUTF8(file.FileName)) +
                            "&ownerType=" + file.OwnerType +
                            "&isVersionCompare=false"+
                            "&hasDownload=true"+
                            "&readOnly=" + (openType == 1 ? "true" : "false")+
                            "&needDecode=true";
                        fileId = file.Id;
                    }
                    // The timestamp runs down to ten-thousandths of a second, which keeps the
                    // parameter files of successive opens apart.
                    string name = System.DateTime.Now.ToString("yyyyMMddhhmmssffff");
                    // Parameter files live under open\temp in the user's default folder. If that
                    // folder cannot be created, the open is dropped without a message.
                    string path = userInfo.UserDefaultFilePath + "\\open\\temp\\";

                    if (!Directory.Exists(path))
                    {
                        //没有下载目录时创建目录
                        try
                        {
                            Directory.CreateDirectory(path);
                        }
                        catch (Exception)
                        {
                            return;
                        }
                    }
                    path = path + name + ".properties";
                    FileStream fs = new FileStream(path, FileMode.OpenOrCreate, FileAccess.Write);

                    // GetBytes on UTF8 emits no byte-order mark, so the file holds exactly the
                    // parameter text.
                    byte[] buf = Encoding.UTF8.GetBytes(url);

                    fs.Write(buf, 0, buf.Length);
                    fs.Close();

                    // The parameters reach the office opener through this file, not as separate
                    // arguments.
                    OpenFileByNorsarelOffice(path, fileId, openType);

                    return;
                }
                else if (Program.openVideoByPlayer && MobileCloud.Util.IsOpenByPlayer(file.FileName))
                {
                    //用播放器打开
                    string fileId = file.Id;
                    // Files in MYRECEIVE_FILE are never played. Transfer and received-list entries
                    // are played by FileID, and all others by Id.
                    if (ws == WorkSpaceEnum.MYRECEIVE_FILE)
                    {
                        return;
                    }
                    else if(ws == WorkSpaceEnum.TRANSFER_FFT ||ws==WorkSpaceEnum.MYRECEIVE_FILE_LIST)
                    {
                        fileId = file.FileID;
                    }
                     OpenByNorsarelPlayer(fileId);
                    
                    return;
                }
                else
                {
                    //用客户端打开
                    if (!String.IsNullOrEmpty(targetPath))
                    {
                        // Each file gets its own cache subfolder named by CacheFoldId. A failure
                        // to create it is reported and stops the open.
                        targetPath = Path.Combine(targetPath, CacheFoldId(file));
                        bool createDir = Util.CreateDirectory(targetPath);

                        if(!createDir){
                            Util.ShowMessageBox("创建缓存路径出错", MyMessageBoxIcon.Error);
                            return;
                        }

                        // Folders download as one zip archive, so their cache name gets a .zip
                        // suffix.
                        string filePath = Path.Combine(targetPath, file.IsFile() ? file.FileName : file.FileName + ".zip");

                        // This rejects names that resolve outside the cache folder. For example,
                        // "..\a.txt" under C:\c\x resolves to C:\c\a.txt, which lacks the C:\c\x\
                        // prefix.
                        if (!IsPathInsideFolder(targetPath, filePath))
                        {
                            Util.ShowMessageBox("文件名无效", MyMessageBoxIcon.Error);
                            return;
                        }


                        string url = "";
                        // A non-empty otherSiteId sends share-center downloads to the other site's
                        // URL instead of this site.
                        string otherSiteId = file.GetStringValueOfJson("otherSiteId");
                        string downloadHash = file.Hash;//用于检查完整性

                        // Share-center entries take their hash from the nested fileObjectView.
                        // Without that object, the file's own Hash is kept.
                        if (ws == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE)
                        {
                            JToken fileObject = file.GetJObjectofJson("fileObjectView");
                            if(fileObject!=null && fileObject is JObject)
                            {
                                JObject jo = (JObject)fileObject;
                                downloadHash = Convert.ToString(jo["hash"]);
                            }

                        }


                        // reqUserId is the owner id given to the edit task. It stays empty for
                        // shares on this site, MYRECEIVE_FILE_LIST and TRANSFER_FFT.
                        string reqUserId = "";

                        if (ws == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE && !string.IsNullOrEmpty(otherSiteId))
                        {
                            //分享到其他网站
                            string shareId = file.GetStringValueOfJson("shareId");
                            string otherSiteUrl = file.GetStringValueOfJson("otherSiteURL");
                            string siteManager = file.GetStringValueOfJson("otherSiteManager");
                            string sitePassWd = file.GetStringValueOfJson("otherSitePassWd");
                            reqUserId = file.GetStringValueOfJson("sourceId");

                            // Other-site downloads go to that site with its manager credentials
                            // and the share id, and the share's source user is sent as owner.
                            url = otherSiteUrl
                                + "/otherSiteFileShare/download?ownerId=" + reqUserId + "&ownerType=0&fileId=" + file.Id + Util.GetUserMustIds(userInfo)
                                + "&sourcePath=" + GetShowPath()
                                + "&siteManager=" + siteManager
                                + "&sitePassWd=" + sitePassWd
                                + "&shareId="+shareId;
                        }
                        else if (ws == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE)
                        {//我的分享
                            // Shares on this site use the /d endpoint with the encoded file name
                            // and send no sourcePath.
                            url = Program.UI.BasicUrl + "/d?versionType=0&fileId=" + file.Id + "&fileName=" + Util.UrlEncodeUTF8(file.FileName) + Util.GetUserMustIds(userInfo);
                        }
                        else if (ws == WorkSpaceEnum.ENTERPRISE_LIB_FILE_LIST)
                        {
                            //企业库下载
                            reqUserId = userInfo.UserId;
                            // Enterprise-library downloads use ownerType=1, with the current user
                            // as owner.
                            url = Program.UI.BasicUrl + "/company/download?ownerId=" + userInfo.UserId + "&ownerType=1&fileId=" + file.Id + Util.GetUserMustIds(userInfo) + "&sourcePath=" + GetShowPath();
                        }
                        else if (ws == WorkSpaceEnum.MYRECEIVE_FILE)
                        {
                            if (file.ReceiveType == "1")
                            {
                                // This repeats the existence check of the office route. A returned
                                // data object redirects the download to the personal download of
                                // the returned file and its owner.
                                url = Program.UI.BasicUrl + "/FFTShare/checkFileExit?fftRelationId=" + file.Id + "&fileId=" + file.TargetFileId + Util.GetUserMustIds(Program.MainController.UserInfo);
                                string data = WebToolkit.GetWebRequest(url, null);
                                if (!string.IsNullOrEmpty(data))
                                {
                                    JObject jo = JObject.Parse(data);
                                    var success = Convert.ToBoolean(Util.GetJsonValue(jo.Children(), "success"));
                                    if (!success)
                                    {
                                        FileSearchDialog fsDlg = new FileSearchDialog(file);                                        
                                        fsDlg.ShowOnScreenCenter(Program.UI.MainForm);
                                        return;
                                    }
                                    JToken da = jo["data"];
                                    if (da != null && da is JObject)
                                    {
                                        NorsarelFileInfo sfiData = new NorsarelFileInfo();
                                        sfiData.Id = Util.objToString(da["id"]);
                                        sfiData.ParentId = Util.objToString(da["parentId"]);
                                        sfiData.OwnerType = Util.objToString(da["ownerType"]);
                                        sfiData.OwnerId = Util.objToString(da["ownerId"]);
                                        sfiData.FileName = Util.objToString(da["fileName"]);

                                        url = Program.UI.BasicUrl + "/personalcontrol/download?ownerId=" + sfiData.OwnerId + "&ownerType=0&fileId=" + sfiData.Id + Util.GetUserMustIds(userInfo) + "&sourcePath=" + GetShowPath();
                                        reqUserId = sfiData.OwnerId;
                                    }
                                }
                            }
                            else if (file.ReceiveType == "0")
                            {
                                // When the file already exists at its saved path, it is shown in
                                // Explorer and not downloaded.
                                if (!File.Exists(file.Path))
                                {
                                    //默认位置不存在此文件
                                }
                                else
                                {
                                    //判断默认位置存在该文件后直接打开
                                    System.Diagnostics.Process.Start("explorer", "/n," + file.Path);
                                    return;
                                }
                            }
                            else
                            {
                                return;
                            }
                        }
                        else if (ws == WorkSpaceEnum.MYRECEIVE_FILE_LIST)
                        {
                            // Received-list and transfer downloads go through the FFTShare
                            // endpoints, keyed by the relation or outer id that Id holds here.
                            url = Program.UI.BasicUrl + "/FFTShare/download?fileId=" + file.FileID + "&fftRelationId=" + file.Id + "&versionType=0" + Util.GetUserMustIds(Program.MainController.UserInfo) + "&sourcePath=" + GetShowPath();
                        }
                        else if (ws == WorkSpaceEnum.TRANSFER_FFT)
                        {
                            url = Program.UI.BasicUrl + "/FFTShare/receiveFileForCreator?outerId=" + file.Id + "&isDownLoad=true&toId=&ownerType=0" + Util.GetUserMustIds(Program.MainController.UserInfo) + "&sourcePath=" +GetShowPath();
                        }
                        else
                        {//个人文件下载
                            reqUserId = file.OwnerId;
                            url = Program.UI.BasicUrl + "/personalcontrol/download?ownerId=" + file.OwnerId + "&ownerType=0&fileId=" + file.Id + Util.GetUserMustIds(userInfo) + "&sourcePath=" + GetShowPath();
                        }

                       
                        // isOpen is always true in this branch, so the task is always created with
                        // 4 and never with 3.
                        DownloadFileTask dfTask = new DownloadFileTask(isOpen ? 4 : 3, this);

                        // Only workspaces edited locally get an edit-watch task, and that task
                        // rides along as the download task's Tag.
                        if (FileEditedLocally(ws))
                        {
                            //下载保存后编辑模式
                            FileEditTask editTask = FileEditWatcher.Instance.CreateTask(filePath, ws, reqUserId, currentParentId, GetShowPath(), downloadHash, file.Id);

                            // A null task is reported as the file already being open or in use,
                            // and nothing is downloaded.
                            if (editTask == null)
                            {
                                MobileCloud.Util.ShowMessageBox("该文件已被打开或占用!", MyMessageBoxIcon.Error);
                                return;
                            }
                            else
                            {
                                // An openType of 1 makes the watched copy read-only.
                                editTask.IsReadOnly = openType == 1;

                                //note,企业库附加参数处理,2018-2-15
                                if (ws == WorkSpaceEnum.ENTERPRISE_LIB_FILE_LIST)
                                {
                                    // At the library root the parent has no Id, so the node id
                                    // comes from the menu's library data; otherwise it comes from
                                    // the parent's JSON. With no current parent, nothing extra is
                                    // set on the task.
                                    string pNodeId = "";
                                    if (currentParentFile != null)
                                    {
                                        if (currentParentFile.Id == null)
                                        {
                                            pNodeId = Program.UI.MainForm.MainMenubar.MenuEpLibFile.EpLibData.libNodeId;
                                        }
                                        else
                                        {
                                            pNodeId = currentParentFile.GetStringValueOfJson("nodeId");
                                        }

                                        editTask.CurrentParentFile = currentParentFile;
                                        editTask.ParentNodeId = pNodeId;
                                    }
                                }
                                else if (ws == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE)
                                {
                                    editTask.CurrentParentFile = currentParentFile;
                                }

                                
                                dfTask.Tag = editTask;
                            }
                        }
                        // IsZip follows IsFold, which matches the .zip name chosen for folders
                        // above.
                        dfTask.IsZip = file.IsFold();
                        dfTask.NorsarelFileInfo = file;
                        // The workspace recorded on the task is the controller's current one, not
                        // the ws argument.
                        dfTask.DownloadWorkSpace = Program.MainController.CurrentWorkspace;

                        // Folders pass a size of 0, since only files use their FileSize. The hash
                        // passed is the one chosen above.
                        dfTask.Execute(url, filePath, file.IsFile() ? file.FileSize : 0, downloadHash, false, "");

                        Program.MainController.FileTransferManage.AddDownloadTask(dfTask, false, false, true); //正常下载自动开始，直接打开走缓存文件不需要自动开始
                        // The transfer view is initialised and started only after the task has
                        // been queued.
                        Program.MainController.FileTransferManage.InitViewAndStart();
                        return;
                    }
                }
            }
            else
            {
                //选择文件下载目录
                GalroFen.Dialog.FolderBrowserDialogThread folderDialog = new GalroFen.Dialog.FolderBrowserDialogThread(Program.UI.MainForm, "请选择文件保存路径：");
                // Nothing is downloaded here; the chosen folder is delivered to
                // FolderBrowserForDownloadFiles.
                folderDialog.handle += FolderBrowserForDownloadFiles;
                folderDialog.Show();

            }
        }

        /// <summary>
        /// Both paths are normalised with GetFullPath. Trailing separators are trimmed from the
        /// folder and exactly one is added back, and the prefix comparison ignores case. The added
        /// separator stops a sibling such as C:\cacheX from matching C:\cache. Any exception while
        /// parsing the paths counts as outside.
        /// </summary>
        private static bool IsPathInsideFolder(string folder, string path)
        {
            try
            {
                string baseFull = Path.GetFullPath(folder).TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
                string full = Path.GetFullPath(path);
                return full.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
