/*
 * Builds and sends the server requests behind the file view's shared-library browsing, recycle
 * bin, FFT transfer links, searches and backup actions. Each request method joins
 * Program.UI.BasicUrl, an endpoint path and the user id string from Util.GetUserMustIds, sometimes
 * adds a separate parameter string, and hands both to a NetRequestTask built with a numeric code
 * and this object as callback. Navigation state is shared between methods: pathStack holds the
 * folders or ids entered, pathNameStack the breadcrumb names, and currentParentId and
 * currentParentFile the folder that later searches are scoped to. DoActionAboutSearch and
 * DoActionAboutBackup dispatch toolbar action codes to these helpers, and several confirmations go
 * through MyMessageBox with a code that is reported back to this object.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using MobileCloud.Com;
using MobileCloud.Dialog;
using System.Diagnostics;
using System.Web;

using GalroFen;
using ControlExs;
using ControlExs.ControlExs.Controls.MessageBox;
using MobileCloud.Model;

namespace MobileCloud
{
    public partial class FileViewModel : INetCallback, IActionCallback, IDialogCallback, IMsgboxCallback, ISyncFileCallback
    {
        #region 共享云盘共享文件
        /// <summary>
        /// Asks for every share in the shared library in one page (start and limit both -1,
        /// hideType=1), after clearing the list view.
        /// </summary>
        private void RequestAllFileShare()
        {
            ClearView();
            // sortType here is the class field, because this method has no parameter of that name;
            // the sort direction is fixed to ascending.
            string url = Program.UI.BasicUrl + "/fileShare/getAllFileShare?start=-1&limit=-1&order=" + sortType + "&asc=asc" + "&hideType=1" + Util.GetUserMustIds(userInfo);
            if (!string.IsNullOrEmpty(url))
            {
                NetRequestTask task = new NetRequestTask(119, this);
                task.Execute(url, false);
                // The shared-library root name is pushed as soon as the request is started, not
                // when the reply arrives.
                pathNameStack.Push("共享云库");
            }
        }

        /// <summary>
        /// Opens the folder that contains file rather than file itself: the query matches
        /// GetEnterFileShare but uses file.ParentId, and the navigation stacks get the ancestors
        /// from GetFileParent instead of file.
        /// </summary>
        public void GetTroucFileShare(NorsarelFileInfo file, string sortType, string sortOrder="ASC")
        {
            string type = file.GetStringValueOfJson("otherType");
            string shareId = file.GetStringValueOfJson("shareId");
            string url = Program.UI.BasicUrl + "/fileShare/getEnterFileShare?"+Util.GetUserMustIds(userInfo);
            // The share id and otherType are read from the file's JSON and sent with every request
            // from here; start=0&limit=0 is the paging passed for this endpoint.
            string paramstart = "&otherType=" + type + "&parentId=" + file.ParentId + "&start=0&limit=0&order=" + sortType + "&asc=" + sortOrder + "&setPermissionStatus=0" + "&shareId=" + shareId;
            // otherType decides which permission values are sent: for CURRENT_USER the parent's
            // fileSharePermissionViews JSON goes in parentPermission and permission is sent empty,
            // for OTHER_USER only permission is sent, and any other type adds neither.
            if (type.Equals(((int)FileShareType.CURRENT_USER).ToString()))
            {
                string parentPermission = file.GetStringValueOfJson("fileSharePermissionViews");
                paramstart += "&parentPermission=" + parentPermission + "&permission=";
            }
            else if (type.Equals(((int)FileShareType.OTHER_USER).ToString()))
            {
                // The key "otherPermisson" is looked up as spelled; when it is empty the plain
                // "permission" value is used instead.
                string perm = file.GetStringValueOfJson("otherPermisson");
                if (string.IsNullOrEmpty(perm))
                    perm = file.GetStringValueOfJson("permission");
                paramstart += "&permission=" + perm;
            }
            if (!string.IsNullOrEmpty(url))
            {
                List<NorsarelFileInfo> lstData = GetFileParent(file.ParentId);
                // Pushes from the last element down, so lstData[0] ends on top of pathStack; for a
                // list [C, B, A] the pushes are A, B, C with C on top.
                for (int i = lstData.Count - 1; i >= 0; i--)
                {
                    // Each ancestor is given file's ObjData so that entries reached through this
                    // path carry the same share data as file.
                    lstData[i].ObjData = file.ObjData;
                    pathStack.Push(lstData[i]);
                }
                NetRequestTask task = new NetRequestTask(120, this);
                task.Execute(url, paramstart, true);
            }
        }

        /// <summary>
        /// Enters file itself as a shared folder: parentId is file.Id, and file becomes
        /// currentParentId and currentParentFile, which AllSearch and FileSearch read to scope
        /// searches to this share.
        /// </summary>
        public void GetEnterFileShare(NorsarelFileInfo file, string sortType, string sortOrder = "ASC")
        {
            string type = file.GetStringValueOfJson("otherType");
            string shareId = file.GetStringValueOfJson("shareId");

            string url = Program.UI.BasicUrl + "/fileShare/getEnterFileShare?" + Util.GetUserMustIds(userInfo);
            string paramstart = "&otherType=" + type + "&parentId=" + file.Id + "&start=0&limit=0&order=" + sortType + "&asc=" + sortOrder + "&setPermissionStatus=0" + "&shareId=" + shareId;
            if (type.Equals(((int)FileShareType.CURRENT_USER).ToString()))
            {
                string parentPermission = file.GetStringValueOfJson("fileSharePermissionViews");
                paramstart += "&parentPermission=" + parentPermission + "&permission=";
            }
            else if (type.Equals(((int)FileShareType.OTHER_USER).ToString()))
            {
                string perm = file.GetStringValueOfJson("otherPermisson");
                if (string.IsNullOrEmpty(perm))
                    perm = file.GetStringValueOfJson("permission");
                paramstart += "&permission=" + perm;
            }
            if (!string.IsNullOrEmpty(url))
            {
                currentParentId = file.Id;
                currentParentFile = file;
                // When the breadcrumb is empty, as when a share is opened directly, the
                // shared-library root name is pushed first so the path always starts from that
                // root.
                if (pathNameStack.Empty)
                {
                    pathNameStack.Push("共享云库");
                }
                // The Contains check stops a folder from being pushed twice when it is entered
                // again, which keeps pathStack and pathNameStack at the same depth.
                if (!pathStack.Contains(currentParentFile))
                {
                    pathStack.Push(currentParentFile);
                    pathNameStack.Push(currentParentFile.FileName);
                }
                NetRequestTask task = new NetRequestTask(120, this);
                task.Execute(url, paramstart, true);
            }
        }

        /// <summary>
        /// Closes one share by its shareId; OpenFileShare below is the same request against the
        /// open endpoint with code 122.
        /// </summary>
        private void CloseFileShare(NorsarelFileInfo file)
        {
            string shareId = file.GetStringValueOfJson("shareId");
            string url = Program.UI.BasicUrl + "/fileShare/closeFileShare?shareId=" + shareId + Util.GetUserMustIds(userInfo);
            if (!string.IsNullOrEmpty(url))
            {
                NetRequestTask task = new NetRequestTask(121, this);
                task.Execute(url, true);
            }
        }
        private void OpenFileShare(NorsarelFileInfo file)
        {
            string shareId = file.GetStringValueOfJson("shareId");
            string url = Program.UI.BasicUrl + "/fileShare/openFileShare?shareId=" + shareId + Util.GetUserMustIds(userInfo);
            if (!string.IsNullOrEmpty(url))
            {
                NetRequestTask task = new NetRequestTask(122, this);
                task.Execute(url, true);
            }
        }

        /// <summary>
        /// Joins the shareId of every file with commas and no trailing comma, so shares "a", "b",
        /// "c" give "a,b,c"; an empty list sends an empty shareIds value.
        /// </summary>
        private void DeleteFileShare(List<NorsarelFileInfo> fileList)
        {
            string ids = "";
            for (int i = 0; i < fileList.Count; i++)
            {
                NorsarelFileInfo file = fileList[i];
                string shareId = file.GetStringValueOfJson("shareId");
                ids += shareId;
                if (i < fileList.Count - 1)
                    ids += ",";
            }
            string url = Program.UI.BasicUrl + "/fileShare/deleteFileShare?shareIds=" + ids + Util.GetUserMustIds(userInfo);
            if (!string.IsNullOrEmpty(url))
            {
                NetRequestTask task = new NetRequestTask(123, this);
                task.Execute(url, true);
            }
        }
        #endregion

        #region 回收站操作

        //回收站功能弹出删除用户列表，对应的条件保存
        public void ResetRecycleSortType()
        {
            // Clears the deleted-by user names and the date range that RequestRecycleList stores
            // and otherwise reuses on every later call.
            this.deleteUserNames = "";
            this.startDate = "";
            this.endDate = "";
        }

        /// <summary>
        /// Loads the recycle bin for the current user. Filter values passed in param are kept in
        /// fields, so later calls without param still apply them until ResetRecycleSortType clears
        /// them.
        /// </summary>
        public void RequestRecycleList(string parentId, string sortType, string sortOrder = "ASC", object[] param = null)
        {
            string url = "";
            // && binds tighter than ||, so the filtered URL is used when param is given, when user
            // names are stored, or when both dates are stored; a single stored date with no names
            // falls through to the unfiltered URL.
            if (param != null || !string.IsNullOrEmpty(deleteUserNames) || !string.IsNullOrEmpty(startDate) && !string.IsNullOrEmpty(endDate))
            {
                // Only a three-element param replaces the stored filters; a param of any other
                // length keeps the old values but still takes the filtered branch.
                if (param != null && param.Length == 3)
                {
                    // The as casts give null for values that are not strings, and a null
                    // concatenates into the URL as an empty value.
                    deleteUserNames = param[0] as string;
                    startDate = param[1] as string;
                    endDate = param[2] as string;
                }
                url = Program.UI.BasicUrl + "/personalcontrol/getRecycleFiles?" + "ownerId=" + userInfo.UserId
                    + "&ownerType=4" + "&deleteUserNames=" + deleteUserNames + "&startDate=" + startDate
                    + "&endDate=" + endDate + "&start=-1&limit=-1&order=" + sortType + "&asc=" + sortOrder + Util.GetUserMustIds(userInfo);
            }
            else
            {
                url = Program.UI.BasicUrl + "/personalcontrol/getRecycleFiles?" + "ownerId=" + userInfo.UserId
                    + "&ownerType=4&start=-1&limit=-1&order=" + sortType + "&asc=" + sortOrder + Util.GetUserMustIds(userInfo);
            }
            // parentId must not be null because of the Equals call; an empty parentId means the
            // recycle root and clears both stacks so the breadcrumb restarts there.
            currentParentId = parentId;
            if (parentId.Equals(""))
            {
                pathStack.Clear();
                pathNameStack.Clear();
            }
            // The first level and any new level push both the id and its display name, keeping the
            // two stacks in step; an id already on the stack adds nothing.
            if (pathStack.Empty)
            {
                pathStack.Push(parentId);
                // At the root, GetNameByParentId finds no listed folder with an empty id and
                // returns the recycle-bin label for the RECYCLE_BIN workspace.
                pathNameStack.Push(GetNameByParentId(parentId));
            }
            else if (!pathStack.Contains(parentId))
            {
                pathStack.Push(parentId);
                pathNameStack.Push(GetNameByParentId(parentId));
            }
            NetRequestTask task = new NetRequestTask(156, this);
            task.Execute(url, true);
        }

        /// <summary>
        /// Restores the selected files; the ids come from GetSelectFileIds and travel in the
        /// separate parameter string, not in the URL.
        /// </summary>
        private void RecoveryRecycle()
        {
            string url = Program.UI.BasicUrl + "/personalcontrol/restoreFromRecycle?" + "ownerId=" + userInfo.UserId + Util.GetUserMustIds(userInfo);
            string param = "&fileId=" + GetSelectFileIds();
            if (!string.IsNullOrEmpty(url))
            {
                NetRequestTask task = new NetRequestTask(157, this);
                task.Execute(url, param, true);
            }
        }

        /// <summary>
        /// Sends a delete request at once only in the SAFE_BOX_MY_DOCUMENT workspace, using the
        /// selectIds field and the current breadcrumb from GetShowPath as sourcePath.
        /// </summary>
        private void ShiftDeleteRecycle()
        {
            WorkSpaceEnum lastWorkSpace = Program.MainController.CurrentWorkspace;
            string url = "";
            string param = "";
            if (lastWorkSpace == WorkSpaceEnum.SAFE_BOX_MY_DOCUMENT)
            {
                url = Program.UI.BasicUrl + "/secretCabFile/delSafeCab?" + "ownerId=" + userInfo.UserId + "&ownerType=0"
                      + Util.GetUserMustIds(userInfo) + "&sourcePath=" + GetShowPath();
                param = "&fileId=" + selectIds;
            }
            else
            {
                // In every other workspace only a confirmation is shown with code 50 reported back
                // to this object; url stays empty, so the request block below is skipped.
                MyMessageBox.Show(Program.UI.MainForm, "确定要彻底删除选中的文件吗？", "删除提示",
     MyMessageBoxIcon.Question, MyMessageBoxButtons.OKCancel, this, 50);
            }
            if (!string.IsNullOrEmpty(url))
            {
                NetRequestTask task = new NetRequestTask(118, this);
                task.Execute(url, param, true);
            }
        }

        /// <summary>
        /// Nothing happens when the list is empty; otherwise clearing waits for the confirmation
        /// box, which reports code 51 back to this object.
        /// </summary>
        private void ClearRecycle()
        {
            ListView.ListViewItemCollection items = fileListView.Items;
            int count = items.Count;
            if (count < 1) return;

            MyMessageBox.Show(Program.UI.MainForm, "确定要清空回收站里的所有文件吗？", "清空回收站提示",
MyMessageBoxIcon.Question, MyMessageBoxButtons.OKCancel, this, 51);

        }
        #endregion 回收站操作

        /// <summary>根据当前目录parentId得到目录文件名
        /// </summary>
        /// <param name="parentId"></param>
        /// <returns></returns>
        private string GetNameByParentId(string parentId)
        {
            // Looks for a folder in the current listing whose id equals parentId, so the name can
            // be found only while that folder is still listed. The id compared depends on the
            // workspace: the JSON "fileId" in TRANSFER_FFT, FileID in the two receive workspaces,
            // and Id elsewhere.
            foreach (NorsarelFileInfo info in fileInfoList)
            {
                string id = info.Id;
                if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.TRANSFER_FFT)
                    id = info.GetStringValueOfJson("fileId");
                else if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.MYRECEIVE_FILE || Program.MainController.CurrentWorkspace == WorkSpaceEnum.MYRECEIVE_FILE_LIST)
                    id = info.FileID;
                // A file whose id matches but is not a folder is skipped and the search goes on.
                if (parentId.Equals(id) && info.IsFold())
                {//只记录文件夹名
                    string name = info.FileName;
                    return name;
                }
            }

            // With no listed match, the root label of the current workspace is returned;
            // workspaces not named in the switch get the same label as
            // PERSONAL_CENTER_MY_DOCUMENT.
            WorkSpaceEnum workSpace = Program.MainController.CurrentWorkspace;
            switch (workSpace)
            {
                case WorkSpaceEnum.PERSONAL_CENTER_MY_DOCUMENT:
                    return "工作云盘";
                case WorkSpaceEnum.PERSONAL_CENTER_MY_LABEL:
                    return "我的标签";
                case WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER:
                    return "共享云库";
                case WorkSpaceEnum.SAFE_BOX_MY_DOCUMENT:
                    return "我的文柜";
                case WorkSpaceEnum.SAFE_BOX_MY_LABEL:
                    return "我的标签";
                case WorkSpaceEnum.TRANSFER_FFT:
                    return "FFT传送文件";
                case WorkSpaceEnum.MYRECEIVE_FILE:
                    return "接收文件";
                case WorkSpaceEnum.RECYCLE_BIN:
                    return "回收站";
                case WorkSpaceEnum.MY_BACKUP:
                    return "我的备份";
                default:
                    return "工作云盘";
            }
        }
        /// <summary>
        /// Walks pathNameStack from the top, so the deepest folder comes first and the root last;
        /// after pushes "Root", "A", "B" the result is ["B", "A", "Root"].
        /// </summary>
        public List<string> GetShowValue()
        {
            List<string> lstStrName = new List<string>();
            // The walk ends at the node whose Next is null, so an empty stack gives an empty list.
            for (Node temp = pathNameStack.Top(); temp != null; temp = temp.Next)
            {
                lstStrName.Add(temp.Value.ToString());
            }
            return lstStrName;
        }
        /// <summary>
        /// Prepends each name while walking from the top, so the result reads root first.
        /// </summary>
        public string GetShowPath()
        {
            string path = "";
            for (Node temp = pathNameStack.Top(); temp != null; temp = temp.Next)
            {
                // After pushes "Root", "A", "B" the loop builds "B/", then "A/B/", then
                // "Root/A/B/".
                path = Convert.ToString(temp.Value) + "/" + path;
            }
            // The trailing slash is cut and a leading one added, turning "Root/A/B/" into
            // "/Root/A/B"; an empty stack returns "".
            if (!string.IsNullOrEmpty(path) && path.EndsWith("/"))
                path = path.Substring(0, path.Length - 1);
            if (!string.IsNullOrEmpty(path) && !path.StartsWith("/"))
                path = "/" + path;
            return path;
        }
        #region 文件传送操作
        //共享地址管理
        private void RequestFFTList(
          string sortType, string sortOrder, string timevalue, int userValue, int typeValue, string searchText)
        {
            // Lists the user's FFT share links after clearing the view; each filter is added only
            // when set, where an empty string or -1 means no filter.
            ClearView();
            NetRequestTask task = new NetRequestTask(141, this);
            string url = Program.UI.BasicUrl + "/FFTShare/getShareFFT?start=0&limit=0&order=" + sortType +
                "&asc=" + sortOrder + Util.GetUserMustIds(userInfo);
            string param = "";
            if (timevalue != "")
                param = param + "&startDate=" + timevalue;
            if (userValue != -1)
                param = param + "&objectType=" + userValue;
            if (typeValue != -1)
                param = param + "&fileExtType=" + typeValue;
            // searchText is appended to the parameter string as given, without encoding in this
            // method.
            if (searchText != "")
                param = param + "&key=" + searchText;
            // The FFT root name is pushed onto the breadcrumb on each call.
            pathNameStack.Push("FFT传送文件");
            task.Execute(url, param, true);
        }

        //进入文件夹
        public void RequestEnterFFTList(string parentId)
        {
            ClearView();
            NetRequestTask task = new NetRequestTask(141, this);
            string url = Program.UI.BasicUrl + "/share/enterShareFtp" + "?ownerId=" + userInfo.UserId +
                 "&fileId=" + parentId + "&start=-1&limit=-1&order=" + sortType + "&asc=asc" + Util.GetUserMustIds(userInfo);
        }

        //接收文件管理
        public void RequestReceiveList(
         string sortType, string sortOrder, string timevalue, int userValue, int typeValue, string searchText)
        {
            // Lists received FFT files with the same filter rules as RequestFFTList, using code
            // 144 and the received-files root name.
            ClearView();
            NetRequestTask task = new NetRequestTask(144, this);
            string url = Program.UI.BasicUrl + "/FFTShare/getReceiveFFT?start=0&limit=0&order=" + sortType +
                "&asc=" + sortOrder + Util.GetUserMustIds(userInfo);
            string param = "";
            if (timevalue != "")
                param = param + "&startDate=" + timevalue;
            if (userValue != -1)
                param = param + "&objectType=" + userValue;
            if (typeValue != -1)
                param = param + "&fileExtType=" + typeValue;
            if (searchText != "")
                param = param + "&key=" + searchText;

            pathNameStack.Push("接收文件");
            task.Execute(url, param, true);
        }
        //复制共享地址
        private void CopyFFTAddress(NorsarelFileInfo fft)
        {
            // Builds the text copied for an FFT link: the address followed by the password that
            // matches linkType, each labelled in Chinese.
            string address = fft.GetStringValueOfJson("url");
            string linkType = fft.GetStringValueOfJson("linkType");
            string password = "";
            // An empty linkType copies the bare address; a linkType that is not a number makes
            // Convert.ToInt32 throw.
            if (linkType != "")
            {
                if (Convert.ToInt32(linkType) == (int)ShareLinkType.READ)
                {
                    password = fft.GetStringValueOfJson("readPassword");
                    if (password != "")
                        address = address + "访问密码:" + password;
                }
                else if (Convert.ToInt32(linkType) == (int)ShareLinkType.DOWNLOAD)
                {
                    password = fft.GetStringValueOfJson("downPassword");
                    if (password != "")
                        address = address + "下载密码:" + password;
                }
                else if (Convert.ToInt32(linkType) == (int)ShareLinkType.READANDWRITE)
                {
                    // READANDWRITE appends the read password and then the upload password; each is
                    // skipped when empty.
                    password = fft.GetStringValueOfJson("readPassword");
                    if (password != "") address = address + "访问密码:" + password;
                    password = fft.GetStringValueOfJson("uploadPassword");
                    if (password != "") address = address + "上传密码:" + password;
                }
                else if (Convert.ToInt32(linkType) == (int)ShareLinkType.WRITE)
                {
                    password = fft.GetStringValueOfJson("uploadPassword");
                    if (password != "")
                        address = address + "上传密码:" + password;
                }
            }
            // The clipboard content is replaced by the address and a notice is shown.
            Clipboard.Clear();
            Clipboard.SetText(address);
            Util.ShowMessageBox("该FFT地址已复制到系统剪切板", MyMessageBoxIcon.Information, Program.UI.MainForm);
        }
        //关闭地址
        private void CloseFFT(NorsarelFileInfo fft)
        {
            // The status is read from the first selected list item, not from fft, so at least one
            // item must be selected.
            NorsarelFileInfo file = fileListView.SelectedItems[0].Tag as NorsarelFileInfo;
            string id = fft.GetStringValueOfJson("id");
            NetRequestTask task = new NetRequestTask(182, this);
            string url = "";
            // FftStatus "0" sends the close request and "1" the open request; any other value
            // leaves url empty.
            if (file.FftStatus == "0")
                url = Program.UI.BasicUrl + "/FFTShare/closeFFT" + "?outerId=" + id + Util.GetUserMustIds(userInfo);
            else if (file.FftStatus == "1")
                url = Program.UI.BasicUrl + "/FFTShare/openFFT" + "?outerId=" + id + Util.GetUserMustIds(userInfo);

            task.Execute(url, true);
        }

        //批量删地址
        private void DeleteFFT(string selectIds)
        {
            NetRequestTask task = new NetRequestTask(184, this);
            // Uses GetOnlyUserMustIds instead of GetUserMustIds, and the ids go in the parameter
            // string as outerIds.
            string url = Program.UI.BasicUrl + "/FFTShare/deleteFFTShare" + Util.GetOnlyUserMustIds(userInfo);
            string param = "&outerIds=" + selectIds;

            task.Execute(url, param, true);
        }

        private void FFTSetting(NorsarelFileInfo fft)
        {
            // Opens the FFT dialog on an existing link; DialogType 27 is what the dialog reports
            // back to this object when it finishes.
            CreateFFTDialog dlg = new CreateFFTDialog("", 1, fft);
            dlg.DialogType = 27;
            dlg.DlgCallback = this;
            dlg.ShowOnScreenCenter(Program.UI.MainForm);
        }

        //查看该地址的文件列表
        public void RequestFFTFileList(string fileId, string sortType)
        {
            // Lists the files under an FFT link in descending order and makes fileId the current
            // folder.
            string url = Program.UI.BasicUrl + "/share/enterShareFtp" + "?fileId=" + fileId +
                "&start=-1&limit=-1&order=" + sortType + "&asc=desc" + "&ownerId=" + userInfo.UserId
                + Util.GetUserMustIds(userInfo);
            if (!string.IsNullOrEmpty(url))
            {
                currentParentId = fileId;
                // As with shares, the FFT root name is pushed when the breadcrumb is empty, and an
                // id already on pathStack is not pushed again.
                if (pathNameStack.Empty)
                {
                    pathNameStack.Push("FFT传送文件");
                }
                if (!pathStack.Contains(currentParentId))
                {
                    pathStack.Push(currentParentId);
                    // The name is looked up before the reply replaces the listing, so it comes
                    // from the folder still shown in the current list.
                    pathNameStack.Push(GetNameByParentId(currentParentId));
                }
                NetRequestTask task = new NetRequestTask(185, this);
                task.Execute(url, true);
            }
        }
        //接收文件上传的文件夹列表
        public void RequestFFTSendFileList(string fileId, string sortType)
        {

            // Unlike RequestFFTFileList this changes no navigation state; fileId is carried in
            // task.Tag for the response handler.
            string url = Program.UI.BasicUrl + "/share/enterShareFtp" + "?fileId=" + fileId +
                "&start=-1&limit=-1&order=" + sortType + "&asc=asc" + "&ownerId=" + userInfo.UserId
                + Util.GetUserMustIds(userInfo);
            if (!string.IsNullOrEmpty(url))
            {
                NetRequestTask task = new NetRequestTask(104, this);
                task.Tag = fileId;
                task.Execute(url, true);
            }
        }

        //从文件列表进入这个文件的地方
        public void RequestReceiveInfoList(string parentId, string fftRelationId, string sortType)
        {
            // Stores fftRelationId in the field and parentId in task.Tag before sending; the path
            // is fixed to the normal root and the order is descending.
            string url = Program.UI.BasicUrl + "/FFTShare/userfilelist?" + "ownerId=" + userInfo.UserId
                + "&ownerType=0" + "&fftRelationId=" + fftRelationId + "&parentId=" + parentId + "&path=system:root:normal" + "&start=-1" + "&limit=-1"
                + "&order=" + sortType + "&asc=desc" + Util.GetUserMustIds(userInfo);
            if (!string.IsNullOrEmpty(url))
            {
                this.fftRelationId = fftRelationId;
                NetRequestTask task = new NetRequestTask(105, this);
                task.Tag = parentId;
                task.Execute(url, true);
            }
        }

        //云盘，进入接收文件操作
        public void EnterCloudFolder(string fileId, string fftRelationId, string sortType)
        {
            // Opens the cloud-drive folder that holds a received file; sortType is not used.
            // EnterShareFolder below does the same against the shared-library endpoint with code
            // 107.
            string url = Program.UI.BasicUrl + "/FFTShare/openParentFloadForFile" + "?fftRelationId="
                + fftRelationId + "&fileId=" + fileId + Util.GetUserMustIds(userInfo);
            if (!string.IsNullOrEmpty(url))
            {
                NetRequestTask task = new NetRequestTask(106, this);
                task.Tag = fileId;
                task.Execute(url, true);
            }
        }

        //共享库，进入接收文件操作
        public void EnterShareFolder(string fileId, string fftRelationId, string sortType)
        {
            string url = Program.UI.BasicUrl + "/FFTShare/openParentFloadForShare" + "?fftRelationId="
                + fftRelationId + "&fileId=" + fileId + Util.GetUserMustIds(userInfo);
            if (!string.IsNullOrEmpty(url))
            {
                NetRequestTask task = new NetRequestTask(107, this);
                task.Tag = fileId;
                task.Execute(url, true);
            }
        }
        #endregion 文件传送操作

        #region 实现 IActionCallback接口
        public void DoActionAboutSearch(int actionType, params object[] param)
        {
            // In the ENTERPRISE_LIB workspace every action opens the browser instead of searching
            // here, and the method returns.
            if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.ENTERPRISE_LIB)
            {
                try
                {
                    string searchText = Program.UI.MainForm.MainToolbar.GetSearchText();

                    string userId = Program.MainController.UserInfo.FileId;
                    // The string joins the user's FileId, UserName, PwdMd5 and an enterprise
                    // search path with the search text; it is UTF-8 URL-encoded and placed after
                    // "#" on login.html.
                    string waterMark = userId + "," + Program.MainController.UserInfo.UserName + "," + Program.MainController.UserInfo.PwdMd5 + ",enterprise/search/" + searchText;
                    waterMark = HttpUtility.UrlEncode(waterMark, Encoding.UTF8);
                    string url = Program.UI.BasicUrl + "/login.html#" + waterMark;
                    Process.Start(url);
                }
                catch (Exception) { }
                return;
            }
            // Only action 77 is handled here: a CONTENT search goes to AllSearch, and any other
            // search type number is passed on to FileSearch.
            switch (actionType)
            {
                //所有搜索都从这开始
                case 77:
                    SearchSetting searchSetting = Program.UI.MainForm.SearchSetting;
                    int searchType = searchSetting.GetSearchType();
                    if (searchType == (int)SearchType.CONTENT)
                    {
                        AllSearch();
                        return;
                    }
                    FileSearch(searchType);
                    return;
            }
        }

        //结果中搜索
        private string GetSearchFileIds()
        {
            // Supports searching within results: only when some breadcrumb name starts with the
            // search prefix "搜索" are ids returned, otherwise "".
            bool isSearch = false;
            List<string> nameList = GetShowValue();
            foreach (string name in nameList)
            {
                if (name != null && name.StartsWith("搜索"))
                {
                    isSearch = true;
                    break;
                }
            }
            if (isSearch)
            {
                string ids = "";
                // Joins the Id of every listed item with commas and no trailing comma, so items 1,
                // 2, 3 give "1,2,3"; each item's Tag must be a NorsarelFileInfo.
                for (int i = 0; i < fileListView.Items.Count; i++)
                {
                    NorsarelFileInfo fi = fileListView.Items[i].Tag as NorsarelFileInfo;
                    if (i == (fileListView.Items.Count - 1))
                        ids = ids + fi.Id;
                    else
                    {
                        ids = ids + fi.Id + ",";
                    }
                }
                return ids;
            }
            else
            {
                return "";
            }
        }

        private void AllSearch()
        {
            // ownerType is 3 in SAFE_BOX_MY_DOCUMENT, 6 in TRANSFER_FFT_FILE and 0 elsewhere;
            // unlike FileSearch, SAFE_BOX_MY_LABEL stays 0 here.
            int ownerType = 0;
            if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.SAFE_BOX_MY_DOCUMENT)
            {
                ownerType = 3;
            }
            else if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.TRANSFER_FFT_FILE)
            {
                ownerType = 6;
            }
            string key = Program.UI.MainForm.MainToolbar.GetSearchText();
            // An empty search box shows a warning and sends nothing.
            if (string.IsNullOrEmpty(key))
            {
                Util.ShowMessageBox("请输入搜索内容！", MyMessageBoxIcon.Warning, Program.UI.MainForm);
                return;
            }
            //共享文件下的搜索
            if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE
             && currentParentFile != null)
            {
                // Inside a shared folder the search is scoped by currentParentFile's share id and
                // type with ownerType=otherShare; the return below keeps the general search from
                // also being sent.
                string type = currentParentFile.GetStringValueOfJson("otherType");
                string shareId = currentParentFile.GetStringValueOfJson("shareId");
                string url = Program.UI.BasicUrl + "/searcher/search?searchType=content&ownerType=otherShare"+
                    "&searchKey=" + key + Util.GetUserMustIds(userInfo);
                // shareStatus=1 is always sent for shared-folder searches, and results are ordered
                // by fileName ascending.
                string param = "&asc=asc&order=fileName&parentId=" + currentParentId + "&fileShareId=" + shareId + "&otherType=" + type+"&shareStatus=1";

                // Searching within results narrows the query only when GetSearchFileIds finds a
                // search breadcrumb and listed ids; otherwise the whole scope is searched.
                if (Program.UI.MainForm.SearchSetting.IsResultSearch())
                {
                    string fileIds = GetSearchFileIds();
                    if (!string.IsNullOrEmpty(fileIds))
                    {
                        param = param + "&fileIds=" + fileIds;
                    }
                }
                // The permission names differ from GetEnterFileShare: parentPermissionViews for
                // CURRENT_USER and perm for OTHER_USER.
                if (type.Equals(((int)FileShareType.CURRENT_USER).ToString()))
                {
                    string parentPermissionViews = currentParentFile.GetStringValueOfJson("fileSharePermissionViews");
                    param += "&parentPermissionViews=" + parentPermissionViews + "&permission=";
                }
                else if (type.Equals(((int)FileShareType.OTHER_USER).ToString()))
                {
                    string perm = currentParentFile.GetStringValueOfJson("otherPermisson");
                    if (string.IsNullOrEmpty(perm))
                        perm = currentParentFile.GetStringValueOfJson("permission");
                    param += "&perm=" + perm;
                }

                NetRequestTask task = new NetRequestTask(214, this);
                task.Execute(url, param, false);
                return;
            }

            // Content search in the current folder for the chosen ownerType; it uses code 214 like
            // the shared-folder case.
            string url2 = Program.UI.BasicUrl + "/searcher/search?searchType=content&ownerType=" + Convert.ToString(ownerType) +
                   "&searchKey=" + key + Util.GetUserMustIds(userInfo);
            string param2 = "&asc=asc&order=fileName&parentId=" + currentParentId;
            if (Program.UI.MainForm.SearchSetting.IsResultSearch())
            {
                string fileIds = GetSearchFileIds();
                if (!string.IsNullOrEmpty(fileIds))
                {
                    param2 = param2 + "&fileIds=" + fileIds;
                }
            }
            NetRequestTask task2 = new NetRequestTask(214, this);
            task2.Execute(url2, param2, false);
        }

        private void FileSearch(int type)
        {
            // Searches by file attributes of the chosen type; the key is UTF-8 URL-encoded before
            // it enters the URL.
            string key = Util.UrlEncodeUTF8(Program.UI.MainForm.MainToolbar.GetSearchText());

            int ownerType = 0;
            if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.SAFE_BOX_MY_DOCUMENT ||//我的文柜是 ownerType=3
                Program.MainController.CurrentWorkspace == WorkSpaceEnum.SAFE_BOX_MY_LABEL)
                ownerType = 3;
            else if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.TRANSFER_FFT_FILE)
            {
                ownerType = 6;
            }
            string url = Program.UI.BasicUrl + "/searcher/fileSearch?" + Util.GetUserMustIds(userInfo) + "&searchKey=" + key;
            // The general url and param are built first, including any within-results ids.
            string param = "&asc=asc&order=fileName&type=" + Convert.ToString(type) + "&ownerType=" + Convert.ToString(ownerType) + "&parentId=" + currentParentId;
            if (Program.UI.MainForm.SearchSetting.IsResultSearch())
            {
                string fileIds = GetSearchFileIds();
                if (!string.IsNullOrEmpty(fileIds))
                {
                    param = param + "&fileIds=" + fileIds;
                }
            }

            //共享文件下的搜索
            if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE
                && currentParentFile != null)
            {
                string type2 = currentParentFile.GetStringValueOfJson("otherType");
                string shareId = currentParentFile.GetStringValueOfJson("shareId");
                url = Program.UI.BasicUrl + "/searcher/fileSearch?" + Util.GetUserMustIds(userInfo) + "&searchKey=" + key;
                param = "&asc=asc&order=fileName&type=" + Convert.ToString(type) + "&ownerType=" + Convert.ToString(ownerType) + "&parentId=" + currentParentId
                    + "&shareId=" + shareId + "&otherType=" + type2 + "&shareStatus=1";
                if (Program.UI.MainForm.SearchSetting.IsResultSearch())
                {
                    string fileIds = GetSearchFileIds();
                    if (!string.IsNullOrEmpty(fileIds))
                    {
                        param = param + "&fileIds=" + fileIds;
                    }
                }
                // Unlike AllSearch, the OTHER_USER permission is sent as permission here.
                if (type2.Equals(((int)FileShareType.CURRENT_USER).ToString()))
                {
                    string parentPermissionViews = currentParentFile.GetStringValueOfJson("fileSharePermissionViews");
                    param += "&parentPermissionViews=" + parentPermissionViews + "&permission=";
                }
                else if (type2.Equals(((int)FileShareType.OTHER_USER).ToString()))
                {
                    string perm = currentParentFile.GetStringValueOfJson("otherPermisson");
                    if (string.IsNullOrEmpty(perm))
                        perm = currentParentFile.GetStringValueOfJson("permission");
                    param += "&permission=" + perm;
                }
            }
            // Both search paths get the same optional filters: the encoded creator name goes on
            // the URL, and each date is added to param only when it is not empty.
            string startDate = Program.UI.MainForm.SearchSetting.GetStartDate();
            string endDate = Program.UI.MainForm.SearchSetting.GetEndDate();
            string creator = Util.UrlEncodeUTF8(Program.UI.MainForm.SearchSetting.GetCreator());
            if (!string.IsNullOrEmpty(creator))
            {
                url = url + "&creatorName=" + creator;
            }
            if (!string.IsNullOrEmpty(startDate))
            {
                param = param + "&startDate=" + startDate;
            }
            if (!string.IsNullOrEmpty(endDate))
            {
                param = param + "&endDate=" + endDate;
            }
            // Code 213 here versus 214 for content search.
            NetRequestTask task = new NetRequestTask(213, this);
            task.Execute(url, param, false);
        }

        public void DoActionAboutBackup(int actionType, params object[] param)
        {
            // Handles the backup workspace's toolbar actions by code; most cases return, and 223,
            // 225 and 224 break.
            switch (actionType)
            {
                // Switches the list to the main large-icon images and reloads the root listing
                // sorted by fileName ascending.
                case 220://列表方式
                    fileListView.LargeImageList = Program.UI.MainForm.FileImageList;
                    ClearView();
                    RequestFileInfoList("", "fileName", "asc", false);
                    return;
                case 221://《手动备份》新建自动备份
                    {
                        // DialogType 30 is what the auto-backup dialog reports back to this
                        // object.
                        Dialog.CreateAutoBackupDlg dlg = new Dialog.CreateAutoBackupDlg();
                        dlg.DialogType = 30;
                        dlg.DlgCallback = this;
                        dlg.ShowOnScreenCenter(Program.UI.MainForm);
                    }
                    return;
                case 217://《手动备份(备份所有)》新建备份
                    {
                        // The backup dialog is shown centred and on top, with this object passed
                        // to its constructor.
                        Util.ShowOnCenterScreen(new Dialog.CreateBaukupDialog(this) { TopMost = true });
                        return;
                    }
                case 219:
                    {
                        // Deletes the selected backups. If any selected backup folder has a sync
                        // unit that is still synchronizing, the choice goes through a confirmation
                        // with code 52; otherwise a modal box asks and DeleteFile runs directly on
                        // OK.
                        if (SelectedSomeFiles("请选择文件!"))
                        {
                            bool hasSynchronizingBackupFile = false;
                            foreach (ListViewItem item in fileListView.SelectedItems)
                            {
                                NorsarelFileInfo fi = item.Tag as NorsarelFileInfo;
                                if (fi.ObjType == FileObjectType.BackupFileView)
                                {
                                    SyncFoldUnit unit = GetSyncFoldUnit(fi.Tag as SyncFoldInfo);
                                    if (unit != null && unit.IsSynchronizing)
                                    {
                                        hasSynchronizingBackupFile = true;
                                    }
                                }
                            }
                            if (hasSynchronizingBackupFile)
                            {
                                MyMessageBox.Show(Program.UI.MainForm, "有文件正在备份，是否确定要删除?", "备份提示",
                                  MyMessageBoxIcon.Question, MyMessageBoxButtons.OKCancel, this, 52);
                            }
                            else
                            {
                                if (MyMessageBox.Show(null, "确定要删除所选择的文件备份吗？", "我的备份", MyMessageBoxIcon.Question, MyMessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.OK)
                                    DeleteFile();
                            }
                        }
                    }
                    return;
                case 218:
                    {
                        // Restores backups: with no selection it only warns. A single selected
                        // backup folder with SyncType 2 and a sync unit is confirmed through code
                        // 53 with folderInfo attached; with SyncType 2 and no unit nothing
                        // happens.
                        int num = fileListView.SelectedItems.Count;
                        if (num == 0)
                        {
                            Util.ShowMessageBox("请选择文件!", MyMessageBoxIcon.Warning, Program.UI.MainForm);
                            return;
                        }
                        else if (num == 1)
                        {
                            NorsarelFileInfo fi = fileListView.SelectedItems[0].Tag as NorsarelFileInfo;
                            if (fi != null && fi.ObjType == FileObjectType.BackupFileView)
                            {
                                SyncFoldInfo folderInfo = fi.Tag as SyncFoldInfo;
                                if (folderInfo != null && folderInfo.SyncType == 2)//backupType
                                {
                                    SyncFoldUnit unit = GetSyncFoldUnit(folderInfo);
                                    if (unit != null)
                                    {
                                        MyMessageBox.Show(Program.UI.MainForm, "确定将云端的备份数据进行恢复吗？", "文件恢复",
                                                MyMessageBoxIcon.Question, MyMessageBoxButtons.OKCancel, this, 53, folderInfo);
                                    }
                                    return;
                                }
                            }
                            // Every other single selection and any multiple selection call
                            // RecoverBackup without asking.
                            RecoverBackup();
                        }
                        else
                        {
                            RecoverBackup();
                        }
                    }
                    return;
                case 227:
                    // param[0] must exist; an empty path, or an open window titled for creating an
                    // auto backup, skips the dialog so only one is shown at a time.
                    string path = param[0] as string;
                    if (string.IsNullOrEmpty(path) || Util.WindowExists("创建自动备份"))
                        return;
                    new CreateAutoBackupDlg(path)
                    {
                        TopMost = true,
                        DlgCallback = this,
                        DialogType = 31
                    }.ShowOnScreenCenter();
                    return;
                case 222://停止自动备份
                    // Stopping auto backup only asks here; the answer comes back with code 54.
                    MyMessageBox.Show(Program.UI.MainForm, "确定取消该文件夹的自动备份吗？取消后该文件夹将转为手动备份", "取消提示",
                      MyMessageBoxIcon.Question, MyMessageBoxButtons.OKCancel, this, 54);
                    return;
                case 223:
                    // An optional single bool in param is passed to RunAutoBackup along with 5000;
                    // a value that cannot be cast is ignored and the flag stays false.
                    bool nothideBackupUI = false;
                    if (param != null && param.Length == 1)
                    {
                        try
                        {
                            nothideBackupUI = (bool)param[0];
                        }
                        catch (Exception)
                        {
                        }
                    }
                    RunAutoBackup(5000, nothideBackupUI);
                    break;
                case 225:
                    // Code 225 does nothing.
                    break;
                case 224:
                    // Shows the sync history of the first selected backup folder's root file, only
                    // when it has a sync unit with a root file and no window titled for backup
                    // history is already open.
                    var file = fileListView.SelectedItems.Count == 0 ? null : fileListView.SelectedItems[0].Tag as NorsarelFileInfo;
                    if (file != null && file.ObjType == FileObjectType.BackupFileView)
                    {
                        SyncFoldUnit unit = GetSyncFoldUnit(file.Tag as SyncFoldInfo);
                        if (unit != null)
                        {
                            if (unit.RootFile != null && !Util.WindowExists("备份历史"))
                            {
                                Dialog.SyncHistoryDlg dlg = new Dialog.SyncHistoryDlg(unit.RootFile.Id, true);
                                dlg.ShowOnScreenCenter(Program.UI.MainForm);
                            }
                        }
                    }
                    break;
            }
        }
        #endregion 实现 IActionCallback接口
    }
}
