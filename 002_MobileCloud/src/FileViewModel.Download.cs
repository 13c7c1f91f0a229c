/*
 * Downloads or opens files from the cloud views, choosing server URLs by the current workspace.
 * DownloadSingleFile opens a file in one of three ways: it writes a parameter file for
 * OpenFileByNorsarelOffice, hands the id to OpenByNorsarelPlayer, or queues a download into the
 * user's default folder. When the file is not to be opened, it shows a folder picker, and
 * FolderBrowserForDownloadSingleFile queues the download in its callback. Paste, drag and picker
 * downloads of several items all pass through DoDownloadFiles. DoDownloadFiles asks about
 * overwrites on the calling thread, then hands the kept items to PrepareData4Download on a new
 * thread, which builds one task per item. The class fields ws, isOpen, selectfileInfoList and
 * folderBrowserDialogThreadHandle_SingleFile carry state from the dialogs into their callbacks.
 */
using ControlExs.ControlExs.Menu;
using ControlExs.ControlExs.Controls.MessageBox;
using MobileCloud.FileTransfer;
using MobileCloud.Dialog;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using GalroFen.Dialog;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using ControlExs.ControlExs;
using MobileCloud.Model;
using System.Reflection;
using ControlExs.ControlExs.Web;
using System.Resources;
namespace MobileCloud
{
    public partial class FileViewModel:INetCallback,ISyncFileCallback,IActionCallback,IDialogCallback,IMsgboxCallback
    {
        /// <summary>
        /// 单文件下载
        /// </summary>
        /// <param name="file">下载文件</param>
        /// <param name="isOpen">是否需要打开文件</param>
        public void DownloadSingleFile(NorsarelFileInfo file, bool isOpen, WorkSpaceEnum ws, int openType=0)
        {

            // With isOpen true, the file is opened at once through one of three branches;
            // otherwise only a folder picker is shown. openType 1 puts readOnly=true into every
            // parameter string below, and any other value puts false.
            if (isOpen)
            {
                // The default folder is used only by the plain-download branch. If it is empty, a
                // file that is neither an Office file nor a player file is not handled at all.
                string path = userInfo.UserDefaultFilePath;
                // Each workspace branch fills param as a query-style string and fileId. The result
                // is then written to a temporary .properties file whose path is passed on.
                if (Util.IsOpenByNorsarelOffice(file.FileName))//根据文件类型（word.excel,ppt,pdf）生成不同的配置文件，并打开Sugon Office
                {
                    // Both values start empty. Every branch that reaches the write below sets
                    // them, except the MYRECEIVE_FILE cases named in its comment.
                    string param = "";
                    string fileId = "";

                    // Share-center items carry the other site's URL, manager, password, owner and
                    // share id in the file's JSON. These values are copied into the parameter
                    // string as they are, without encoding.
                    if (ws == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE)
                    {
                        var otherSiteURL = file.GetStringValueOfJson("otherSiteURL");

                        var ownerId = file.GetStringValueOfJson("sourceId");

                        //外部站点id
                        string otherSiteId = file.GetStringValueOfJson("otherSiteId");

                        var otherSiteManager = file.GetStringValueOfJson("otherSiteManager");

                        var otherSitePassWd = file.GetStringValueOfJson("otherSitePassWd");

                        string shareId = file.GetStringValueOfJson("shareId");

                        var tempVal = file.GetJObjectofJson("fileObjectView");

                        string parentId = "";

                        // parentId stays empty unless fileObjectView is a JSON object. In that
                        // case fileParentId is sent with an empty value.
                        if (tempVal != null && tempVal is JObject)
                        {
                            JObject jObj = (JObject)tempVal;

                            parentId = Convert.ToString(jObj["parentId"]);
                        }

                        // When otherSiteId is empty, the file lives on this server, so the base
                        // URL is used as host; otherwise the other site's URL is used. Either way
                        // the host is encoded once.
                        string host = string.IsNullOrEmpty(otherSiteId) ? Util.UrlEncodeUTF8(Program.UI.BasicUrl) : Util.UrlEncodeUTF8(otherSiteURL);
                        // Here the file name goes through Util.UrlEncodeUTF8 twice, while the host
                        // goes through it once. This branch sends needLock=true, the library
                        // branch sends needLock=false, and the remaining branches send no needLock
                        // at all.
                        param = "host="+host 
                        + "&fileId=" + file.Id
                            + "&fileParentId="+parentId
                            + "&fileLength=" + file.FileSize 
                            + "&userId=" + this.userInfo.UserId
                            + "&sessionId=" + this.userInfo.SessionId
                            + "&ownerId=" + ownerId
                            + "&fileName=" + Util.UrlEncodeUTF8(Util.UrlEncodeUTF8(file.FileName))
                            + "&ownerType=0&isVersionCompare=false&needLock=true&hasDownload=true"
                            +"&siteId="+otherSiteId+"&siteManager="+otherSiteManager+"&sitePassWd="+otherSitePassWd
                            + "&readOnly="+(openType==1?"true":"false")
                            +"&shareId="+shareId
                            + "&needDecode=true";
                        fileId = file.Id;
                    }
                    else if (ws == WorkSpaceEnum.ENTERPRISE_LIB_FILE_LIST)
                    {
                        //libNodeId资料库节点id
                        string libNodeId = file.GetStringValueOfJson("nodeId");

                        // In the library, the file's JSON nodeId is sent, and ownerId is the
                        // current user rather than the file's owner. fileParentId is not sent.
                        param = "host=" + Util.UrlEncodeUTF8(Program.UI.BasicUrl)
                            + "&fileId=" + file.Id 
                            + "&nodeId="+libNodeId
                            + "&userId=" + this.userInfo.UserId
                            + "&sessionId=" + this.userInfo.SessionId
                            + "&fileLength=" + file.FileSize
                            + "&fileName=" + Util.UrlEncodeUTF8(Util.UrlEncodeUTF8(file.FileName))
                            + "&ownerType=" + file.OwnerType
                            + "&isVersionCompare=false&ownerId=" + this.userInfo.UserId + "&hasDownload=true"
                             + "&readOnly=" + (openType == 1 ? "true" : "false")
                            +"&needDecode=true&needLock=false";
                        fileId = file.Id;
                    }else if(ws==WorkSpaceEnum.TRANSFER_FFT||ws==WorkSpaceEnum.MYRECEIVE_FILE_LIST)
                    {
                        // Items in the transfer and receive lists use FileID, not Id, both in the
                        // string and as the returned fileId. No fileLength is sent.
                        param = "host=" + Util.UrlEncodeUTF8(Program.UI.BasicUrl) +
                      "&fileId=" + file.FileID +
                       "&fileParentId=" + file.ParentId +
                       "&userId=" + this.userInfo.UserId +
                      "&sessionId=" + this.userInfo.SessionId +
                      "&ownerId=" + file.OwnerId +
                      "&fileName=" + Util.UrlEncodeUTF8(Util.UrlEncodeUTF8(file.FileName)) +
                      "&ownerType=" + file.OwnerType + "&isVersionCompare=false" + "&hasDownload=true"
                         + "&readOnly=" + (openType == 1 ? "true" : "false")
                        + "&needDecode=true";
                        fileId = file.FileID;
                    }else if (ws == WorkSpaceEnum.MYRECEIVE_FILE)
                    {
                        // For received items, ReceiveType "1" means the server copy is checked
                        // first, and "0" means a local copy at file.Path may be opened directly.
                        // For "0" with no local copy, and for any other value, nothing is opened.
                        // For "1" with an empty or non-object reply, param and fileId stay empty
                        // and are still written and passed on below.
                        if (file.ReceiveType == "1")
                        {

                            // The reply to this request decides what gets opened. A non-empty
                            // reply that is not a JSON object makes JObject.Parse throw out of
                            // this method.
                            param = Program.UI.BasicUrl + "/FFTShare/checkFileExit?fftRelationId=" + file.Id
                                + "&fileId="+file.TargetFileId+Util.GetUserMustIds(Program.MainController.UserInfo);

                            var jsonStr = WebToolkit.GetWebRequest(param, null);

                            if (!string.IsNullOrEmpty(jsonStr))
                            {
                                var resObj = JObject.Parse(jsonStr);

                                // A false or missing success value shows the search dialog and
                                // ends the method. The dialog reports back to this object as a
                                // download-type dialog.
                                var success = Convert.ToBoolean(Util.GetJsonValue(resObj.Children(), "success"));

                                if (!success)
                                {
                                    var dlg = new FileSearchDialog(file);
                                    dlg.DlgCallback = this;
                                    dlg.DialogType = DialogType.FILE_SEARCH_DIALOG_DOWNLOAD;
                                    dlg.ShowOnScreenCenter(Program.UI.MainForm);
                                    return;
                                }
                                else
                                {
                                    var tempVal = resObj["data"];

                                    if (tempVal != null && tempVal is JObject)
                                    {
                                        // The file to open is rebuilt from the reply's data
                                        // object, so its id, parent, owner and name replace those
                                        // of the received item. fileId becomes the id from the
                                        // reply.
                                        NorsarelFileInfo checkfileInfo = new NorsarelFileInfo();
                                        checkfileInfo.Id = Util.objToString(tempVal["id"]);
                                        checkfileInfo.ParentId = Util.objToString(tempVal["parentId"]);
                                        checkfileInfo.OwnerType = Util.objToString(tempVal["ownerType"]);
                                        checkfileInfo.OwnerId = Util.objToString(tempVal["ownerId"]);
                                        checkfileInfo.FileName = Util.objToString(tempVal["fileName"]);

                                        param = "host=" + Util.UrlEncodeUTF8(Program.UI.BasicUrl) +
                                  "&fileId=" + checkfileInfo.Id +
                                   "&fileParentId=" + checkfileInfo.ParentId +
                                   "&userId=" + this.userInfo.UserId +
                                  "&sessionId=" + this.userInfo.SessionId +
                                  "&ownerId=" + checkfileInfo.OwnerId +
                                  "&fileName=" + Util.UrlEncodeUTF8(Util.UrlEncodeUTF8(checkfileInfo.FileName)) +
                                  "&ownerType=" + checkfileInfo.OwnerType + "&isVersionCompare=false" + "&hasDownload=true"
                                     + "&readOnly=" + (openType == 1 ? "true" : "false")
                                    + "&needDecode=true";
                                        fileId = checkfileInfo.Id;
                                    }
                                }
                            }
                        }
                        else if (file.ReceiveType == "0")
                        {
                            if (File.Exists(file.Path))
                            {
                                // This opens Windows Explorer on the local path; the method then
                                // returns without writing any parameter file.
                                Process.Start("explorer", "/n,\"" + file.Path + "\"");
                            }
                            return;
                        }
                        else
                        {
                            return;
                        }
                    }
                    else
                    {
                        // This is the default for every workspace not matched above. It uses the
                        // item's own Id, ParentId and OwnerId and includes fileLength.
                        param = "host=" + Util.UrlEncodeUTF8(Program.UI.BasicUrl) +
                            "&fileId=" + file.Id +
                             "&fileParentId=" + file.ParentId +
                             "&fileLength=" + file.FileSize +
                             "&userId=" + this.userInfo.UserId +
                            "&sessionId=" + this.userInfo.SessionId +
                            "&ownerId=" + file.OwnerId +
                            "&fileName=" + Util.UrlEncodeUTF8(Util.UrlEncodeUTF8(file.FileName)) +
                            "&ownerType=" + file.OwnerType + "&isVersionCompare=false" + "&hasDownload=true"
                               + "&readOnly=" + (openType == 1 ? "true" : "false")
                              + "&needDecode=true";

                        fileId = file.Id;
                    }
                    // The format gives 18 digits (4 year, 2 each for month, day, hour, minute and
                    // second, and 4 for fractions of a second). Each open request therefore gets
                    // its own file name.
                    string timeStr = System.DateTime.Now.ToString("yyyyMMddhhmmssffff");
                    // The parameter files go under the default folder in open\temp. If that folder
                    // cannot be created, the method returns silently and nothing is opened.
                    string paramPath = userInfo.UserDefaultFilePath + "\\open\\temp\\";

                    if (!Directory.Exists(paramPath))
                    {
                        try
                        {
                            Directory.CreateDirectory(paramPath);
                        }
                        catch (Exception)
                        {
                            return;
                        }
                    }
                    paramPath = paramPath + timeStr + ".properties";
                    // The string is written as UTF-8 bytes without a byte-order mark, because
                    // GetBytes emits none. The stream is closed before the path is handed on, so
                    // the bytes are flushed by then.
                    FileStream fs = new FileStream(paramPath, FileMode.OpenOrCreate, FileAccess.Write);
                    byte[] bytes = UTF8Encoding.UTF8.GetBytes(param);
                    fs.Write(bytes, 0, bytes.Length);
                    fs.Close();

                    OpenFileByNorsarelOffice(paramPath, fileId, openType);

                    return;
                }
                else if (Program.openVideoByPlayer && Util.IsOpenByPlayer(file.FileName))
                {
                    string id = file.Id;

                    if (ws == WorkSpaceEnum.MYRECEIVE_FILE)
                    {
                        return;
                    }else if(ws==WorkSpaceEnum.TRANSFER_FFT|| ws == WorkSpaceEnum.MYRECEIVE_FILE_LIST)
                    {
                        id = file.FileID;
                    }

                    OpenByNorsarelPlayer(id);
                    return;
                }
                else if (!string.IsNullOrEmpty(path))
                {

                    // hasOtherUrl decides whether the transfer view is shown after queuing. Only
                    // the branches that set it to true make the view visible.
                    bool hasOtherUrl = false;

                    // A name that ends in "." or ".." gives null and cancels the download. An
                    // empty file name gives an empty string and still goes ahead.
                    string localName = LocalFileName(file.FileName);
                    if (localName == null)
                    {
                        return;
                    }

                    // Folders are fetched as archives, so ".zip" is appended. For example, path
                    // D:\dl with a name of docs/a.txt gives D:\dl\a.txt, and a folder named docs
                    // gives D:\dl\docs.zip.
                    string url = file.IsFile() ? (path + "\\" + localName)
                    : (path + "\\" + localName + ".zip");
                   
                    string downurl = "";

                    //外部站点id
                    string otherSiteId = file.GetStringValueOfJson("otherSiteId");

                    // The hash sent with the task is the item's own Hash. In the share center it
                    // is replaced by fileObjectView.hash when that object exists, even for files
                    // on this site.
                    var hashCode = file.Hash;

                    if (ws == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE)
                    {
                        var tempVal = file.GetJObjectofJson("fileObjectView");

                        if (tempVal != null && tempVal is JObject)
                        {
                            JObject jObj = (JObject)tempVal;

                            hashCode = Convert.ToString(jObj["hash"]);
                        }
                    }
                    // A share from another site is fetched straight from that site. Its manager
                    // and password go into the URL unencoded.
                    if (ws == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE && !string.IsNullOrEmpty(otherSiteId))
                    {
                        var shareId = file.GetStringValueOfJson("shareId");

                        var otherUrl = file.GetStringValueOfJson("otherSiteURL");

                        var otherManager = file.GetStringValueOfJson("otherSiteManager");

                        var passWd = file.GetStringValueOfJson("otherSitePassWd");

                        var ownerId = file.GetStringValueOfJson("sourceId");

                        downurl = otherUrl + "/otherSiteFileShare/download?ownerId=" + ownerId
                            + "&ownerType=0&fileId=" + file.Id + Util.GetUserMustIds(userInfo)
                            + "&sourcePath=" + GetShowPath() 
                            + "&siteManager=" + otherManager + "&sitePassWd=" + passWd
                            +"&shareId="+shareId;

                        hasOtherUrl = true;
                    }
                    else if (ws == WorkSpaceEnum.ENTERPRISE_LIB_FILE_LIST)//资料库
                    {
                        // Library downloads use ownerType=1 and the current user as owner, unlike
                        // the personal default, which uses ownerType=0 and the file's owner.
                        downurl = Program.UI.BasicUrl + "/company/download?"
                            + "ownerId=" + userInfo.UserId
                            + "&ownerType=1" + "&fileId=" + file.Id + Util.GetUserMustIds(userInfo) +
                            "&sourcePath=" + GetShowPath();
                        hasOtherUrl = true;
                    }
                    else if (ws == WorkSpaceEnum.MYRECEIVE_FILE)//文件快传接收，站点文件下载
                    {
                        if (file.ReceiveType == "1")
                        {

                            // For ReceiveType "1", this line first holds the check URL and is then
                            // overwritten with the real download URL. If the check fails, the
                            // search dialog is shown and nothing is queued.
                            downurl = Program.UI.BasicUrl + "/FFTShare/checkFileExit?fftRelationId=" + file.Id
                                + "&fileId=" + file.TargetFileId
                                + Util.GetUserMustIds(Program.MainController.UserInfo);

                            var jsonStr = WebToolkit.GetWebRequest(downurl, null);

                            if (!string.IsNullOrEmpty(jsonStr))
                            {
                                var resObj = JObject.Parse(jsonStr);

                                var success = Convert.ToBoolean(Util.GetJsonValue(resObj.Children(), "success"));

                                if (!success)
                                {
                                    var dlg = new FileSearchDialog(file);
                                    dlg.ShowOnScreenCenter(Program.UI.MainForm);
                                    return;
                                }
                                else
                                {
                                    var tempVal = resObj["data"];

                                    // If the reply has no data object, downurl keeps the check
                                    // URL, hasOtherUrl stays false and execution continues to the
                                    // task below. The same happens with an empty reply.
                                    if (tempVal != null && tempVal is JObject)
                                    {
                                        NorsarelFileInfo checkfileInfo = new NorsarelFileInfo();
                                        checkfileInfo.Id = Util.objToString(tempVal["id"]);
                                        checkfileInfo.ParentId = Util.objToString(tempVal["parentId"]);
                                        checkfileInfo.OwnerType = Util.objToString(tempVal["ownerType"]);
                                        checkfileInfo.OwnerId = Util.objToString(tempVal["ownerId"]);
                                        checkfileInfo.FileName = Util.objToString(tempVal["fileName"]);

                                        downurl = Program.UI.BasicUrl + "/personalcontrol/download?"
                                        + "ownerId=" + checkfileInfo.OwnerId
                                        + "&ownerType=0&fileId=" + checkfileInfo.Id + Util.GetUserMustIds(userInfo)
                                        + "&sourcePath=" + GetShowPath();

                                        hasOtherUrl = true;
                                    }
                                }
                            }
                        }
                        else if (file.ReceiveType == "0")
                        {
                            // If no local copy exists, execution falls through to the task below
                            // with downurl still empty.
                            if (File.Exists(file.Path))
                            {
                                Process.Start("explorer", "/n,\"" + file.Path + "\"");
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
                        // versionType is left empty and the Util.GetUserMustIds text follows it
                        // directly. hasOtherUrl is not set here, so the transfer view is not shown
                        // for this workspace.
                        downurl = Program.UI.BasicUrl + "/FFTShare/download?fileId=" + file.FileID +
                            "&fftRelationId=" + file.Id + "&versionType="
                            + Util.GetUserMustIds(Program.MainController.UserInfo) + "&sourcePath=" + GetShowPath();
                    }
                    else if (ws == WorkSpaceEnum.TRANSFER_FFT)//文件快传
                    {
                        downurl = Program.UI.BasicUrl + "/FFTShare/receiveFileForCreator?outerId=" + file.Id
                            + "&isDownLoad=true&toId=&ownerType=0" + Util.GetUserMustIds(Program.MainController.UserInfo)
                            + "&sourcePath=" + GetShowPath();
                        hasOtherUrl = true;
                    }
                    else
                    {
                        downurl = Program.UI.BasicUrl + "/personalcontrol/download?"
                            + "ownerId=" + file.OwnerId
                            + "&ownerType=0" + "&fileId=" + file.Id + Util.GetUserMustIds(userInfo) +
                            "&sourcePath=" + GetShowPath();
                        hasOtherUrl = true;
                    }
                    // Inside this branch isOpen is always true, so the task is built with 4.
                    // Folders pass size 0 because only files have a known FileSize.
                    // AddDownloadTask here gets true, false, true, unlike the picker path, which
                    // passes false, true, false.
                    DownloadFileTask task = new DownloadFileTask(isOpen ? 4 : 3, this);
                    task.IsZip = file.IsFold();
                    task.Execute(downurl, url, file.IsFile() ? file.FileSize : 0, hashCode, false, "");
                    Program.MainController.FileTransferManage.AddDownloadTask(task, true, false, true);

                    if (hasOtherUrl)
                    {
                        Program.MainController.FileTransferManage.ShowView();
                    }
                }
            }
            else
            {
                // The chosen file is kept in a field because the picker reports back through
                // FolderBrowserForDownloadSingleFile, which has no file parameter. The handler is
                // attached before Show so the callback is in place.
                this.folderBrowserDialogThreadHandle_SingleFile = file;
                FolderBrowserDialogThread folderBrowserDialogThread = new FolderBrowserDialogThread(Program.UI.MainForm, "请选择文件保存路径：");
                folderBrowserDialogThread.handle += new FolderBrowserDialogThread.FolderBrowserDialogThreadHandle(FolderBrowserForDownloadSingleFile);
                folderBrowserDialogThread.Show();
            }
        }

        public static bool FileEditedLocally(WorkSpaceEnum ws)
        {
            // Returns true only when the program-wide Program.FileEditedLocally flag is set and ws
            // is one of the twelve workspaces listed. Every other workspace, and a cleared flag,
            // give false.
            bool isWorkSpaceOk = false;
            if (Program.FileEditedLocally)
            {
                switch (ws)
                {
                    case WorkSpaceEnum.PERSONAL_CENTER_MY_DOCUMENT:
                    case WorkSpaceEnum.SAFE_BOX_MY_DOCUMENT:
                    case WorkSpaceEnum.ENTERPRISE_LIB_FILE_LIST:
                    case WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE:
                    case WorkSpaceEnum.ENTERPRISE_LIB_ATTACHMENT:
                    case WorkSpaceEnum.MY_BACKUP:
                    case WorkSpaceEnum.MYRECEIVE_FILE:
                    case WorkSpaceEnum.MYRECEIVE_FILE_LIST:
                    case WorkSpaceEnum.TRANSFER_FFT:
                    case WorkSpaceEnum.TRANSFER_FFT_FILE:
                    case WorkSpaceEnum.SAFE_BOX_MY_LABEL:
                    case WorkSpaceEnum.PERSONAL_CENTER_MY_LABEL:
                        isWorkSpaceOk = true;
                        break;
                    default: break;
                }
            }

            return isWorkSpaceOk;
        }

        /// <summary>
        /// 取服务器文件名的最后一段作为本地文件名，"."或".."返回null
        /// </summary>
        private static string LocalFileName(string fileName)
        {
            // An empty or null name returns an empty string, not null, so callers go on and build
            // a path that ends in the separator.
            if (string.IsNullOrEmpty(fileName))
            {
                return string.Empty;
            }
            string name = fileName.Substring(fileName.LastIndexOfAny(new[] { '\\', '/', ':' }) + 1);
            // Only a bare "." or ".." gives null; every caller skips such an item. A name ending
            // in a separator, such as dir/, gives an empty string.
            return (name == "." || name == "..") ? null : name;
        }


        private void FolderBrowserForDownloadSingleFile(object sender, string path)
        {
            // Nothing happens if the picker was dismissed with no path or no file was stored. The
            // stored file is not cleared afterwards.
            if (!string.IsNullOrEmpty(path) && folderBrowserDialogThreadHandle_SingleFile != null)
            {
                NorsarelFileInfo file = this.folderBrowserDialogThreadHandle_SingleFile;


                string localName = LocalFileName(file.FileName);
                if (localName == null)
                {
                    return;
                }

                string url = file.IsFile() ? (path + "\\" + localName)
                            : (path + "\\" + localName + ".zip");

                
                string downurl = "";

                //外部站点id
                string otherSiteId = file.GetStringValueOfJson("otherSiteId");

                var hashCode = file.Hash;

                // ws and isOpen here are class members, not the arguments given to
                // DownloadSingleFile.
                if (ws == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE)
                {
                    var tempVal = file.GetJObjectofJson("fileObjectView");

                    if (tempVal != null && tempVal is JObject)
                    {
                        JObject jObj = (JObject)tempVal;

                        hashCode = Convert.ToString(jObj["hash"]);
                    }
                }
                

                // There are no MYRECEIVE_FILE or MYRECEIVE_FILE_LIST branches in this callback, so
                // those workspaces fall to the personal download URL in the else branch.
                if (ws == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE && !string.IsNullOrEmpty(otherSiteId))
                {
                    var shareId = file.GetStringValueOfJson("shareId");

                    var otherUrl = file.GetStringValueOfJson("otherSiteURL");

                    var otherManager = file.GetStringValueOfJson("otherSiteManager");

                    var passWd = file.GetStringValueOfJson("otherSitePassWd");

                    var ownerId = file.GetStringValueOfJson("sourceId");


                    downurl = otherUrl + "/otherSiteFileShare/download?ownerId=" + ownerId
                        + "&ownerType=0&fileId=" + file.Id + Util.GetUserMustIds(userInfo)
                        + "&sourcePath=" + GetShowPath()
                        + "&siteManager=" + otherManager + "&sitePassWd=" + passWd
                        +"&shareId="+shareId;

                }
                else if (ws == WorkSpaceEnum.ENTERPRISE_LIB_FILE_LIST)//资料库
                {
                    downurl = Program.UI.BasicUrl + "/company/download?"
                        + "ownerId=" + userInfo.UserId
                        + "&ownerType=1" + "&fileId=" + file.Id + Util.GetUserMustIds(userInfo) +
                        "&sourcePath=" + GetShowPath();
                }
                else if (ws == WorkSpaceEnum.TRANSFER_FFT)//文件快传
                {
                    downurl = Program.UI.BasicUrl + "/FFTShare/receiveFileForCreator?outerId=" + file.Id
                        + "&isDownLoad=true&toId=&ownerType=0" + Util.GetUserMustIds(Program.MainController.UserInfo)
                        + "&sourcePath=" + GetShowPath();
                }
                else
                {
                    downurl = Program.UI.BasicUrl + "/personalcontrol/download?"
                        + "ownerId=" + file.OwnerId
                        + "&ownerType=0" + "&fileId=" + file.Id + Util.GetUserMustIds(userInfo) +
                        "&sourcePath=" + GetShowPath();

                }
                DownloadFileTask task = new DownloadFileTask(isOpen?4:3, this);
                task.IsZip = file.IsFold();
                task.Execute(downurl, url, file.IsFile() ? file.FileSize : 0, hashCode, false, "");
                // Unlike the open path, the transfer view is always shown here, and a new task is
                // started right after queuing.
                Program.MainController.FileTransferManage.AddDownloadTask(task, false, true, false);
                Program.MainController.FileTransferManage.ShowView();
                Program.MainController.FileTransferManage.StartOneNewTask();
            }
        }

        public void PasteDownLoad(WorkSpaceEnum ws, object[] param)
        {


            // param[0] holds the target folder. The list is the program-wide DownLoadFileList, not
            // the current selection.
            this.DoDownloadFiles(Program.MainController.DownLoadFileList, param[0].ToString(), ws);
        }

        public void DragDownLoad(WorkSpaceEnum ws, object[] param)
        {
            // A drag downloads whatever is selected at the time of the drop, into the folder given
            // as param[0].
            List<NorsarelFileInfo> fileInfoList = GetSeleteFileInfoList();

            this.DoDownloadFiles(fileInfoList, param[0].ToString(), ws);
        }

        private void FolderBrowserForDownloadFiles(object sender, string path)
        {
            // The items are the selection stored in selectfileInfoList, and ws is the current
            // class field, both read when the picker returns.
            this.DoDownloadFiles(selectfileInfoList, path, ws);
        }

        private void DoDownloadFiles(List<NorsarelFileInfo> downloadList, string path, WorkSpaceEnum ws)
        {
            // No path means the picker or drop was cancelled; nothing is queued.
            if (string.IsNullOrEmpty(path))
            {
                return;
            }

            //下载时是否是全部覆盖
            bool isFolderDownAll = true;
            // The two flags stay true until the user ticks the option to apply the choice to all
            // items. After that, no more overwrite prompts are shown for that kind of item.
            bool isFileDownAll = true;

            // Both results start as OK with no flag. An item whose target does not exist, or that
            // was never prompted, therefore passes the queue checks below.
            ReslutDialog res1 = new ReslutDialog();
            res1.flag = false;
            res1.result = DialogResult.OK;

            ReslutDialog res2 = new ReslutDialog();
            res2.flag = false;
            res2.result = DialogResult.OK;

            /**
             * 1、计算需要下载的文件
             * 2、计算完成后开始计算下载请求参数
             * 3、每计算完成一个下载开始文件则启动该下载任务
             */
            List<NorsarelFileInfo> needDownloadList = new List<NorsarelFileInfo>();
            foreach (NorsarelFileInfo item in downloadList)
            {
                string localName = LocalFileName(item.FileName);
                if (localName == null)
                {
                    continue;
                }

                // Folders are checked here against a directory without ".zip".
                // PrepareData4Download later builds its own paths.
                string url = path + "\\" + localName;

                // This reads the current workspace, not the ws argument. The QR image is saved
                // under the name without its last extension plus a suffix; for example, report.pdf
                // becomes report二维码.jpg.
                if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.QRCODE)
                {
                    int dot = localName.LastIndexOf('.');
                    url = path + "\\" + (dot >= 0 ? localName.Substring(0, dot) : localName) + "二维码.jpg";
                }

                // A folder that already exists locally causes a prompt unless the user has already
                // chosen an answer for all folders. Cancel skips only this folder.
                if (item.IsFold())
                {
                    /**
                     * 如果文件夹已存在,询问"是否覆盖 "
                     *  分情况提示
                     * 1 希望全部覆盖，点击“确定”，继续执行
                     */
                    if (Directory.Exists(url))
                    {
                        if (isFolderDownAll)
                        {
                            FileChangeDialog fcdErr = new FileChangeDialog(url, true); //文件夹覆盖
                            res1 = fcdErr.Show();
                            if (res1.flag)
                            {
                                isFolderDownAll = false;
                            }
                            if (res1.result == DialogResult.Cancel)
                            {
                                continue;//取消当前文件夹下载
                            }
                        }
                    }
                    // This check only runs for items that were not cancelled above. res1 starts as
                    // OK, so folders with no local copy are queued. After the user ticks "apply to
                    // all" (flag) and then chooses Cancel, isFolderDownAll stays false and res1
                    // stays Cancel. From then on, every later folder that exists locally is left
                    // out; one that does not is still queued.
                    if (res1.result != DialogResult.Cancel || isFolderDownAll || !Directory.Exists(url))
                    {//检查存储文件的路径 下载
                        needDownloadList.Add(item);
                    }

                }
                else if (item.IsFile())
                {
                    // Files follow the same rule as folders, using res2 and isFileDownAll in place
                    // of res1 and isFolderDownAll.
                    if (File.Exists(url))
                    {
                        if (isFileDownAll)//处理custom标志，避免重复弹出消息框
                        {
                            FileChangeDialog fcd = new FileChangeDialog(url, false);
                            res2 = fcd.Show();
                            if (res2.flag)
                            {
                                isFileDownAll = false;
                            }
                            if (res2.result == DialogResult.Cancel)
                            {
                                continue;
                            }
                        }
                    }
                    if (res2.result != DialogResult.Cancel || isFileDownAll || !File.Exists(url))//检查存储文件的路径 下载
                    {
                        needDownloadList.Add(item);
                    }

                }

            }
            // IsAnalysisData is set and the view is shown before the worker starts. The tasks are
            // then built on a new thread, and this method returns without waiting for it.
            if (needDownloadList.Count > 0)
            {
                Program.MainController.FileTransferManage.IsAnalysisData = true;
                Program.MainController.FileTransferManage.ShowView();
                Thread prepareDownloadDataThread = new Thread(() => { PrepareData4Download(needDownloadList, path, ws); });
                prepareDownloadDataThread.Start();
            }
        }

        /// <summary>The download task of a folder, with the fields its workspace lists and fetches it by.</summary>
        internal TransferFoldTask NewFoldDownloadTask(NorsarelFileInfo item, string localPath, INetCallback callback)
        {
            // The workspace is read from the controller, not passed in. The folder's Id becomes
            // FileId, and the remaining fields depend on that workspace.
            TransferFoldTask tft = new TransferFoldTask(3, 0, CurrentParentId, localPath, callback);

            tft.FileId = item.Id;
            tft.WorkSpace = Program.MainController.CurrentWorkspace;
            if (Program.MainController.CurrentWorkspace
                == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE)
            {
                // Share-center folders copy their site, share and owner fields from JSON. The
                // permission is read from the key "otherPermisson", spelled as it is here.
                tft.OtherType = item.GetIntValueOfJson("otherType");

                tft.OwnerId = item.GetStringValueOfJson("sourceId");

                tft.ShareId = item.GetStringValueOfJson("shareId");

                tft.OtherSiteId = item.GetStringValueOfJson("otherSiteId");
              
                tft.OtherSiteURL = item.GetStringValueOfJson("otherSiteURL");

                tft.OtherSiteManager = item.GetStringValueOfJson("otherSiteManager");

                tft.OtherSitePassWd = item.GetStringValueOfJson("otherSitePassWd");

                tft.Permission = item.GetStringValueOfJson("otherPermisson");


            }
            else if (Program.MainController.CurrentWorkspace
                == WorkSpaceEnum.ENTERPRISE_LIB_FILE_LIST)
            {
                tft.AuditType = item.GetStringValueOfJson("auditType");

                tft.ManagerId = item.GetStringValueOfJson("managerId");

                tft.NodeId = item.GetStringValueOfJson("nodeId");

                tft.Permission = item.GetStringValueOfJson("permission");

                // In the library, an empty current-parent Id means the listing is at the library
                // root, so the library's own node id becomes the parent. If currentParentFile is
                // null, ParentId keeps whatever the constructor set.
                if (currentParentFile != null)
                {
                    if (string.IsNullOrEmpty(currentParentFile.Id))
                    {
                        tft.ParentId = Program.UI.MainForm.MainMenubar.MenuEpLibFile.EpLibData.libNodeId;
                    }
                    else
                    {
                        tft.ParentId = currentParentFile.GetStringValueOfJson("nodeId");
                    }
                }

            }
            else if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.MYRECEIVE_FILE
                || Program.MainController.CurrentWorkspace == WorkSpaceEnum.MYRECEIVE_FILE_LIST)
            {
                // A received item's Id is its relation id; the folder itself is its FileID.
                tft.NodeId = item.FileID;
            }
            return tft;
        }

        private void PrepareData4Download(List<NorsarelFileInfo> downloadList, String path, WorkSpaceEnum ws)
        {

            // The method runs on the worker thread started by DoDownloadFiles, so these 200 ms
            // pauses do not hold up the UI.
            Thread.Sleep(200);

            var downFileCnt = 0;
            foreach (NorsarelFileInfo item in downloadList)
            {
                //对每一个文件进行下载任务的计算

                string localName = LocalFileName(item.FileName);
                if (localName == null)
                {
                    continue;
                }

                // Files are saved under their own name. The ".zip" form computed here for folders
                // is not used, because folders leave the loop below before url is read.
                string url = item.IsFile() ? (path + "\\" + localName) : (path + "\\" + localName + ".zip");

                //外部站点id
                string otherSiteId = item.GetStringValueOfJson("otherSiteId");

                var hashCode = item.Hash;

                // A folder becomes a single TransferFoldTask rooted at path\name; counting it lets
                // the final view update run even when only folders were chosen.
                if (item.IsFold())//对文件夹进行处理
                {
                    TransferFoldTask tft = NewFoldDownloadTask(item, path + "\\" + localName, this);
                    Program.MainController.FileTransferManage.AddTransferFoldTask(tft, false, true);
                    downFileCnt++;
                    continue;
                }

                // As in the single-file path, a share-center item's hash comes from fileObjectView
                // when present.
                if (ws == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE)
                {
                    var tempVal = item.GetJObjectofJson("fileObjectView");

                    if (tempVal != null && tempVal is JObject)
                    {
                        JObject jObj = (JObject)tempVal;

                       hashCode = Convert.ToString(jObj["hash"]);
                    }
                }
                // Here the ws argument is checked, while DoDownloadFiles checked CurrentWorkspace
                // when naming the QR file. Each task records its item and the current workspace.
                if (ws == WorkSpaceEnum.QRCODE)
                {
                    var downurl = Program.UI.BasicUrl + "/personalcontrol/getFileQrCode?fileId="
                        + item.Id + Util.GetUserMustIds(userInfo);

                    var task = new DownloadFileTask(3, this);
                    task.Execute(downurl, url, item.IsFile() ? item.FileSize : 0, hashCode, false, "");


                    task.NorsarelFileInfo = item;
                    task.DownloadWorkSpace = Program.MainController.CurrentWorkspace;
                    downFileCnt++;

                    Program.MainController.FileTransferManage.AddDownloadTask(task, false, false, true);
                }
                else if (ws == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE && !string.IsNullOrEmpty(otherSiteId))
                {
                    
                    var shareId = item.GetStringValueOfJson("shareId");

                    var otherUrl = item.GetStringValueOfJson("otherSiteURL");

                    var otherManager = item.GetStringValueOfJson("otherSiteManager");

                    var passWd = item.GetStringValueOfJson("otherSitePassWd");

                    var ownerId = item.GetStringValueOfJson("sourceId");


                    // The other site gets the share fields and credentials, with the user ids
                    // appended last.
                    var downurl = otherUrl + "/otherSiteFileShare/download?ownerId=" + ownerId
                        + "&ownerType=0&fileId=" + item.Id + "&sourcePath=" + GetShowPath()
                        + "&siteManager=" + otherManager + "&sitePassWd=" + passWd
                        +"&shareId="+shareId
                        + Util.GetUserMustIds(userInfo);

                    var task = new DownloadFileTask(3, this);
                    task.Execute(downurl, url, item.IsFile() ? item.FileSize : 0, hashCode, false, "");


                    task.NorsarelFileInfo = item;
                    task.DownloadWorkSpace = Program.MainController.CurrentWorkspace;
                    downFileCnt++;

                    Program.MainController.FileTransferManage.AddDownloadTask(task, false, true, false);
                }
                else if (ws == WorkSpaceEnum.TRANSFER_FFT)
                {
                    var downurl = Program.UI.BasicUrl + "/FFTShare/receiveFileForCreator?outerId=" + item.Id
                        + "&isDownLoad=true&toId=&ownerType=0&sourcePath=" + GetShowPath()
                        + Util.GetUserMustIds(userInfo);

                    var task = new DownloadFileTask(3, this);
                    task.Execute(downurl, url, item.IsFile() ? item.FileSize : 0, hashCode, false, "");


                    task.NorsarelFileInfo = item;
                    task.DownloadWorkSpace = Program.MainController.CurrentWorkspace;
                    downFileCnt++;

                    Program.MainController.FileTransferManage.AddDownloadTask(task, false, true, false);
                }
                else if (ws == WorkSpaceEnum.MYRECEIVE_FILE)
                {

                    // The local target path is put into the query as path= without encoding.
                    var downurl = Program.UI.BasicUrl + "/FFTShare/receiveFileForUser?fftRelationId=" + item.Id
                        + "&isDownLoad=true&toId=&ownerType=0&shareId=&path=" + url + Util.GetUserMustIds(Program.MainController.UserInfo);

                    var task = new DownloadFileTask(3, this);
                    task.Execute(downurl, url, item.IsFile() ? item.FileSize : 0, hashCode, false, "");


                    task.NorsarelFileInfo = item;
                    task.DownloadWorkSpace = Program.MainController.CurrentWorkspace;
                    downFileCnt++;

                    Program.MainController.FileTransferManage.AddDownloadTask(task, false, true, false);
                    
                }
                else
                {
                    // Library and personal files use the broken-point endpoints. Unlike the other
                    // branches, this task gets an empty hash and true in place of hashCode and
                    // false.
                    string breakDownUrl;

                    if (ws == WorkSpaceEnum.ENTERPRISE_LIB_FILE_LIST)
                    {
                        breakDownUrl = Program.UI.BasicUrl + "/company/brokenPointDownload?"
                             + "ownerId=" + userInfo.UserId
                             + "&ownerType=1" + "&fileId=" + item.Id + "&sourcePath=" + GetShowPath()
                             + Util.GetUserMustIds(userInfo);
                    }
                    else
                    {
                        breakDownUrl = Program.UI.BasicUrl + "/personalcontrol/brokenPointDownload?"
                        + "ownerId=" + item.OwnerId + "&ownerType=0" + "&fileId=" + item.Id + "&sourcePath=" + GetShowPath()
                        + Util.GetUserMustIds(userInfo);
                    }
                    DownloadFileTask task = new DownloadFileTask(3, this);
                    task.Execute(breakDownUrl, url, item.IsFile() ? item.FileSize : 0, "", true, "");


                    task.NorsarelFileInfo = item;
                    task.DownloadWorkSpace = Program.MainController.CurrentWorkspace;
                    downFileCnt++;

                    Program.MainController.FileTransferManage.AddDownloadTask(task, false, true, false);
                }
            }

            Thread.Sleep(200);


            /***
             * 分析文件、文件夹完成，更新Ui
             */

            if (downFileCnt > 0)
            {


                Util.SyncBeginInvoke(Program.UI.MainForm,
                (MethodInvoker)(delegate
                {//更新主界面      
                    Program.MainController.FileTransferManage.InitViewAndStart();
                }));
            }
        }

        private void pro_Exited(object sender, EventArgs e)
        {
            // Only a Process sender triggers the refresh and the unlock request. The view refresh
            // is queued to the main form and skipped if the form is no longer valid.
            if (sender is Process)
            {

                Util.SyncBeginInvoke(Program.UI.MainForm, (MethodInvoker)(delegate
                {
                    if (!Program.IsValidMainForm() )
                    {
                        return;
                    }
                    this.UpdateView(1);
                }));

                // The unlock request for editFileId is sent from the thread that raised the event,
                // not inside the UI delegate. Its reply is ignored.
                string param = Program.UI.BasicUrl + "/personalcontrol/fileUnLock?fileId=" + editFileId
                   + Util.GetUserMustIds(userInfo);
                WebToolkit.GetWebRequest(param, null);
            }
        }
    }
}
