/*
 * Handles folder and file navigation for the file view model: opening an item picks a branch by
 * the current workspace, asks the server for the folder listing, and keeps the breadcrumb stacks
 * in step. pathStack holds folder ids and pathNameStack holds display names, pushed and popped in
 * pairs; received-file browsing also keeps pathFileStack in parallel. Listing URLs are built from
 * Program.MainController.CurrentWorkspace, so callers switch the workspace before they request a
 * listing. The ancestry helpers climb ParentId links with blocking getFileInfo calls. Listing
 * requests go out through NetRequestTask, with this view model passed in as the callback.
 */
using MobileCloud.Model;
using MobileCloud.SyncFile;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ControlExs.ControlExs.Controls.MessageBox;
using ControlExs.ControlExs.Controls;
using ControlExs.ControlExs.Controls.ContentPanel;
using GalroFen;
using Microsoft.Win32;

namespace MobileCloud
{
    public partial class FileViewModel : INetCallback, ISyncFileCallback, IActionCallback, IDialogCallback, IMsgboxCallback
    {
        #region Private
        // 打开文件，如果是文件夹则打开该文件夹，否则下载并打开文件
        private void OpenFile(NorsarelFileInfo fileInfo, bool isFold,int openType=0)
        {
            // Folders go to the workspace switch below, and any workspace without a case (for
            // example RECYCLE_BIN) does nothing. Plain files go to the else branch, which either
            // opens a link or downloads and opens the file.
            if (isFold)
            {
                switch (Program.MainController.CurrentWorkspace)
                {
                    case WorkSpaceEnum.PERSONAL_CENTER_MY_DOCUMENT:
                         
                    case WorkSpaceEnum.SAFE_BOX_MY_DOCUMENT:
                         
                    // The three document-style workspaces share this block. A search hit can sit
                    // deep in a tree the user never browsed, so its breadcrumbs are rebuilt from
                    // the server's path strings before the listing is requested.
                    case WorkSpaceEnum.MY_BACKUP:
                        {
                            //搜索功能点击进入文件夹
                            //搜索功能查看分类文件后双击进入文件夹，需要文件的真正路径
                            if (fileInfo.ObjType == FileObjectType.SearchFileView)
                            {
                                // "path" holds slash-separated folder names and "fileIdPath" holds
                                // the matching slash-separated ids, root first. Both are read with
                                // GetStringValueOfJson.
                                String fullPath = fileInfo.GetStringValueOfJson("path");
                                String fileIdPath = fileInfo.GetStringValueOfJson("fileIdPath");
                                String[] idsarr = fileIdPath.Split('/');
                                // Both the ListView items and the form's hosted controls are
                                // cleared, so no tiles from the search result remain while the new
                                // listing loads.
                                fileListView.Items.Clear();
                                Program.UI.MainForm.FileListView.Controls.Clear();

                                pathStack.Pop();//打开文件夹 会更新界面 所以把被点击的文件夹弹出 再放进去
                                // pushedIds counts only the ids that were not already on the
                                // stack, so shared ancestors are not pushed twice. Example: with
                                // the stack at [r] after the pop and fileIdPath "a/b/c", all three
                                // ids are new and pushedIds is 3.
                                int pushedIds = 0;
                                foreach (String id in idsarr)
                                {
                                    if (!pathStack.Contains(id))
                                    {
                                        pathStack.Push(id);
                                        pushedIds++;
                                    }
                                }


                                String[] pathnamearr = fullPath.Split('/');
                                // This pop matches the pathStack pop above, so the name of the
                                // clicked item leaves the name stack as well.
                                pathNameStack.Pop();
                                List<String> names = new List<String>();
                                foreach (String fpath in pathnamearr)
                                {
                                    // Empty segments, for example from a leading '/', are skipped
                                    // here. Only the deepest names are pushed, one for each id
                                    // pushed above, so both stacks stay the same length.
                                    if (fpath != "")
                                    {
                                        names.Add(fpath);
                                    }
                                }
                                // Only the last pushedIds names are pushed. Math.Max keeps the
                                // start index at 0 when there are fewer names than new ids.
                                // Example: names [X,Y,Z] with pushedIds 3 starts at 0 and pushes
                                // X, Y, Z; with pushedIds 1 it starts at 2 and pushes only Z.
                                for (int i = Math.Max(0, names.Count - pushedIds); i < names.Count; i++)
                                {
                                    pathNameStack.Push(names[i]);
                                }

                                // The deepest id and name come off again because
                                // RequestFileInfoList, called with torscFlag false, pushes
                                // fileInfo.Id together with the name from GetNameByParentId.
                                // Example: [r,a,b,c] becomes [r,a,b], and the request then pushes
                                // c back.
                                pathStack.Pop();
                                pathNameStack.Pop();

                                // The item is marked as a normal view entry, so opening it again
                                // takes the ordinary branch instead of rebuilding the path a
                                // second time.
                                fileInfo.ObjType = FileObjectType.FileObjectView;
                            }
                            //搜索
                            RequestFileInfoList(fileInfo.Id, "fileName", "asc", false);
                            break;
                        }

                    // Top-level received items and the folders inside them both open through the
                    // same listing call.
                    case WorkSpaceEnum.MYRECEIVE_FILE:
                    case WorkSpaceEnum.MYRECEIVE_FILE_LIST:
                        {
                            //我的接收文件中，文件包括文件夹和文件，打开每个文件夹
                            RequestReceiveInfoList(fileInfo, "ctime", "DESC");
                            // The workspace switch must come after RequestReceiveInfoList. That
                            // way, on the first entry from MYRECEIVE_FILE, the request still sees
                            // the top-level workspace and stores fftOutlinkId and fftRelationId.
                            // Deeper levels keep the values stored at that point.
                            Program.MainController.CurrentWorkspace = WorkSpaceEnum.MYRECEIVE_FILE_LIST;

                            // The view changes layout only on the step from the top-level received
                            // list, and only when it is in Details view.
                            if ((Program.MainController.PreWorkspace == WorkSpaceEnum.MYRECEIVE_FILE) && (Program.UI.MainForm.FileListView.View == View.Details))
                            {
                                Program.UI.MainForm.ChangeListView();
                            }
                            Program.UI.MainForm.MainMenubar.SetMenuByActionType(103, false);
                            Program.UI.MainForm.MainFileManger.SetVisible(false);
                            // A LinkType of "1" turns off the upload button, and any other value
                            // turns it on.
                            if (!fileInfo.LinkType.Equals("1"))
                            {
                                Program.UI.MainForm.MainMenubar.MenuReceiveFile.SetUpload(true);
                            }else{
                                Program.UI.MainForm.MainMenubar.MenuReceiveFile.SetUpload(false);
                            }
                            break;
                        }
                    case WorkSpaceEnum.PERSONAL_CENTER_MY_LABEL:
                        {
                            
                            // A search hit inside the label view is opened in the personal
                            // document tree. ClearView resets the browsing state, and the
                            // workspace is switched first so RequestFileInfoList builds the
                            // personal-document URL.
                            if (fileInfo.ObjType == FileObjectType.SearchFileView)
                            {
                                //清除浏览的文件和父ID
                                ClearView();
                                Program.MainController.CurrentWorkspace = WorkSpaceEnum.PERSONAL_CENTER_MY_DOCUMENT;
                                Program.UI.MainForm.MainMenubar.SetMenuByActionType(78, false);
                                String fullPath = fileInfo.GetStringValueOfJson("path");
                                String fileIdPath = fileInfo.GetStringValueOfJson("fileIdPath");

                                // Unlike the document branch, every id and name segment is pushed
                                // after ClearView, including empty segments produced by leading or
                                // doubled slashes.
                                String[] idsarr = fileIdPath.Split('/');

                                foreach (String id in idsarr)
                                {
                                    pathStack.Push(id);
                                }

                                String[] pathnamearr = fullPath.Split('/');
                                foreach (String fpath in pathnamearr)
                                {
                                    pathNameStack.Push(fpath);
                                }
                                // The clicked folder comes off both stacks here.
                                // RequestFileInfoList, called with torscFlag false, pushes its id
                                // and name back.
                                pathStack.Pop();
                                pathNameStack.Pop();
                                fileInfo.ObjType = FileObjectType.FileObjectView;
                                //搜索
                                RequestFileInfoList(fileInfo.Id, "fileName", "asc", false);
                            }
                            else
                            {
                                // Outside search results, the folder's contents are listed by
                                // label instead of by parent.
                                RequestLabeFilelList(fileInfo.Id, "fileName", "ASC");

                            }
                            break;
                        }

                    case WorkSpaceEnum.SAFE_BOX_MY_LABEL:
                        {
                            //我的标签
                            //搜索功能点击进入文件夹
                            if (fileInfo.ObjType == FileObjectType.SearchFileView)
                            {
                                //清除浏览的文件和父ID
                                ClearView();
                                // This mirrors the personal-label branch but moves into the
                                // safe-box document workspace and passes menu action 83 instead of
                                // 78.
                                Program.MainController.CurrentWorkspace = WorkSpaceEnum.SAFE_BOX_MY_DOCUMENT;
                                Program.UI.MainForm.MainMenubar.SetMenuByActionType(83, false);
                                String fullPath = fileInfo.GetStringValueOfJson("path");
                                String fileIdPath = fileInfo.GetStringValueOfJson("fileIdPath");

                                String[] idsarr = fileIdPath.Split('/');

                                foreach (String id in idsarr)
                                {
                                    pathStack.Push(id);
                                }

                                String[] pathnamearr = fullPath.Split('/');
                                foreach (String fpath in pathnamearr)
                                {
                                    pathNameStack.Push(fpath);
                                }
                                // This pop is balanced by the push inside RequestFileInfoList, as
                                // in the personal-label branch.
                                pathStack.Pop();
                                pathNameStack.Pop();
                                fileInfo.ObjType = FileObjectType.FileObjectView;
                                //搜索
                                RequestFileInfoList(fileInfo.Id, "fileName", "asc", false);
                            }
                            else
                            {
                                // Non-search label folders in the safe box also go through the
                                // label listing.
                                RequestLabeFilelList(fileInfo.Id, "fileName", "ASC");

                            }
                            break;
                        }
                    case WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER:
                    case WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE:
                        {
                            //进入目录
                            GetEnterFileShare(fileInfo, "fileName", "ASC");
                            // The workspace and menu change only on the first step from the
                            // share-center root. Nested folders already sit in SHARE_CENTER_FILE,
                            // so only the permission menus below are refreshed.
                            if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER)
                            {
                                Program.MainController.CurrentWorkspace = WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE;
                                Program.UI.MainForm.MainMenubar.SetMenuByActionType(120, false);
                                if (Program.UI.MainForm.FileListView.View == View.Details)
                                {
                                    Program.UI.MainForm.ChangeListView();
                                }
                            }
                                // otherType "0" gets a fixed full menu. "1" derives the menus from
                                // the permission string. Any other value leaves the menus as they
                                // were.
                                String otherType = fileInfo.GetStringValueOfJson("otherType");
                                if (otherType.Equals("0"))
                                {
                                    Program.UI.MainForm.MainMenubar.MenuCloudCenter.ShowSetting("111100001");
                                    Program.UI.MainForm.MainMenubar.MenuCloudCenter.SetControlVisiblity(true);
                                }
                                else if (otherType.Equals("1"))
                                {

                                    // The permission string is read from "otherPermisson" and
                                    // falls back to "permission" when that is null or empty. The
                                    // same string feeds every Util check below.
                                    String ownerDir = fileInfo.GetStringValueOfJson("otherPermisson");
                                    if (String.IsNullOrEmpty(ownerDir))
                                    {
                                        ownerDir = fileInfo.GetStringValueOfJson("permission");
                                    }
                                    // share_permission becomes a nine-character flag string:
                                    // upload, download and the directory flag (which reuses the
                                    // upload check), then a six-character suffix. Example: upload
                                    // allowed and download denied gives "101" + "000000" =
                                    // "101000000".
                                    String share_permission = Util.IsUploadPermission(ownerDir) ? "1" : "0";//上传权限

                                    share_permission += Util.IsDownloadPermission(ownerDir) ? "1" : "0";//下载权限

                                    share_permission += Util.IsUploadPermission(ownerDir) ? "1" : "0";//目录权限

                                    // With both upload and download allowed, the suffix turns on
                                    // one more flag and the history-version entry is shown.
                                    // Otherwise it stays hidden: nothing in this branch turns it
                                    // back on.
                                    if (Util.IsUploadPermission(ownerDir) && Util.IsDownloadPermission(ownerDir))
                                    {
                                        share_permission += "100000";

                                        Program.UI.MainForm.MainMenubar.MenuCloudCenter.ShowSetting(share_permission);
                                        Program.UI.MainForm.MainMenubar.MenuCloudCenter.SetHistoryVersionVisible(true);
                                    }
                                    else
                                    {
                                        share_permission += "000000";

                                        Program.UI.MainForm.MainMenubar.MenuCloudCenter.ShowSetting(share_permission);
                                    }

                                    // The popup flag string is thirteen characters: "11", the
                                    // upload flag, "00", the download flag, then a seven-character
                                    // tail. Example: both allowed outside the SIM build gives
                                    // "11"+"1"+"00"+"1"+"1100010" = "1110011100010".
                                    String control = "11";
                                    control += Util.IsUploadPermission(ownerDir) ? "1" : "0";//上传权限
                                    control += "00";
                                    control += Util.IsDownloadPermission(ownerDir) ? "1" : "0";//下载权限

                                    if (Util.IsUploadPermission(ownerDir) && Util.IsDownloadPermission(ownerDir))
                                    {
                                        // The SIM build's tail differs from the normal one only in
                                        // its second flag, so that one entry stays off.
                                        if (Program.ISSIMVERSION)
                                        {
                                            control += "1000010";
                                        }
                                        else
                                        {
                                            control += "1100010";
                                        }
                                    }
                                    else
                                    {
                                        control += "0000000";
                                    }

                                    Program.UI.MainForm.MainMenubar.MenuCloudCenter.PopmenuShowSetting(control);

                                }
                            break;
                        }
                    // At the top level of the transfer view, the folder id comes from the JSON
                    // field "fileId" rather than from fileInfo.Id. The workspace then moves to
                    // TRANSFER_FFT_FILE, so deeper folders take the next case.
                    case WorkSpaceEnum.TRANSFER_FFT:
                        {
                            //FTP目录
                            String docId = fileInfo.GetStringValueOfJson("fileId");
                            RequestFFTFileList(docId, "ctime");
                            Program.MainController.CurrentWorkspace = WorkSpaceEnum.TRANSFER_FFT_FILE;
                            if (Program.UI.MainForm.FileListView.View == View.Details)
                            {
                                Program.UI.MainForm.ChangeListView();
                            }
                            Program.UI.MainForm.MainMenubar.SetMenuByActionType(185, false);
                            break;
                        }
                    // Inside the transfer tree, a search hit first reloads the breadcrumbs from
                    // its id and name paths, pushing every segment and then dropping the clicked
                    // folder, as in the label branches.
                    case WorkSpaceEnum.TRANSFER_FFT_FILE:
                        {
                            //搜索时候进入
                            if (fileInfo.ObjType == FileObjectType.SearchFileView)
                            {
                                //清除浏览的文件和父ID
                                ClearView();
                                String fullPath = fileInfo.GetStringValueOfJson("path");
                                String fileIdPath = fileInfo.GetStringValueOfJson("fileIdPath");

                                String[] idsarr = fileIdPath.Split('/');
                                foreach (String id in idsarr)
                                {
                                    pathStack.Push(id);
                                }
                                String[] pathnamearr = fullPath.Split('/');
                                foreach (String fpath in pathnamearr)
                                {
                                    pathNameStack.Push(fpath);
                                }
                                pathStack.Pop();
                                pathNameStack.Pop();
                                fileInfo.ObjType = FileObjectType.FileObjectView;
                            }
                            // Both search and normal entry list the folder by fileInfo.Id, sorted
                            // by creation time.
                            RequestFFTFileList(fileInfo.Id, "ctime");
                            break;
                        }
                    // Enterprise library folders are entered through GetEnterNewParentFile with
                    // name ordering.
                    case WorkSpaceEnum.ENTERPRISE_LIB_FILE_LIST:
                        {
                            GetEnterNewParentFile(fileInfo, "fileName", "ASC");
                            break;
                        }
                    // In the link workspace, folders open the same way files do.
                    case WorkSpaceEnum.FILE_LINK:
                        {
                            OpenLink(fileInfo);
                            break;
                        }
                }
            }
            else
             {
                // In the link workspace a plain file also goes to OpenLink, and the method returns
                // before any download starts.
                if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.FILE_LINK) {
                     OpenLink(fileInfo);
                     return;
                }
                // The current selection is saved to selectfileInfoList before the download starts.
                // The file itself is downloaded with the open flag set and the caller's openType.
                selectfileInfoList = GetSeleteFileInfoList();
                DownlaodFile (fileInfo, true, Program.MainController.CurrentWorkspace, openType);
             }
        }
        //通过ownerID和type分类请求数据，pathNameFlag为true时更新路径
        public void RequestFolderInfoList(String parentId, int type, String sortType, Boolean pathNameFlag = true)
        {
            // Old tiles are removed first, so a stale listing does not stay on screen while the
            // path is updated.
            Program.UI.MainForm.FileListView.Controls.Clear();
            String url = Program.UI.BasicUrl;
            WorkSpaceEnum workSpace = Program.MainController.CurrentWorkspace;
            // The type argument picks the endpoint: 0 is the personal list (ownerType 0), 1 is the
            // secret cabinet (ownerType 3). The backup list (ownerType 9) applies only when type
            // is neither and the workspace is MY_BACKUP. In every other case the URL stays the
            // base address. The sort direction is always "asc".
            if (type == 0)
            {
                //个人文档//个人收藏
                url += "/personalcontrol/userfilelist?ownerId=" + userInfo.UserId + "&ownerType=0" + "&parentId=" + parentId
                    + "&path=system:root:normal&start=-1&limit=-1" + "&order=" + sortType + "&asc=asc"
                        + Util.GetUserMustIds(userInfo);
            }
            else if (type == 1)
            {
                url += "/secretCabDeploy/getSecretFile?ownerId=" + userInfo.UserId + "&ownerType=3" + "&parentId=" + parentId
                    + "&path=system:root:normal&start=-1&limit=-1" + "&order=" + sortType + "&asc=asc"
                        + Util.GetUserMustIds(userInfo);
            }
            else if (workSpace == WorkSpaceEnum.MY_BACKUP)
            {
                url += "/backup/userfilelist?ownerId=" + userInfo.UserId + "&ownerType=9" + "&parentId=" + parentId
                    + "&path=system:root:normal&start=-1&limit=-1" + "&order=" + sortType + "&asc=asc"
                        + Util.GetUserMustIds(userInfo);
            }
            // With pathNameFlag set, the folder becomes the current parent and joins the
            // breadcrumbs. Otherwise only newFolderId is recorded and the stacks stay untouched.
            if (pathNameFlag)
            {  
                currentParentId = parentId;
                //"更新路径";
                if (System.Convert.ToString(parentId).Equals(""))
                {
                    // An empty parentId stands for the root, so both stacks are emptied before the
                    // root entry is pushed.
                    pathStack.Clear();
                    pathNameStack.Clear();
                }
                // The id and its resolved name are always pushed together, which keeps the two
                // stacks the same length.
                if (pathStack.Empty)
                {
                    pathStack.Push(parentId);
                    pathNameStack.Push(GetNameByParentId(parentId));
                }
                else
                {
                    // Contains keeps ids unique. Opening a folder that is already on the stack
                    // pushes nothing, and this method does not remove the entries above it.
                    if (!pathStack.Contains(parentId))
                    {
                        pathStack.Push(parentId);
                        pathNameStack.Push(GetNameByParentId(parentId));
                    }
                }
            }
            else
            {
                // This records the id without touching the current parent or the path.
                newFolderId = parentId;
            }

        }
        // 通过parentId获取现在的层级，并获取对应的文件名字，按照父子关系插入到队列中用于显示
        private List<NorsarelFileInfo> GetFileParent(String fileId)
        {
            // Ancestors are collected child first: the item itself, then its parent, and so on up.
            List<NorsarelFileInfo> fileInfoList = new List<NorsarelFileInfo>();
            // Each pass makes a blocking GET for one item and moves to its ParentId. The walk
            // stops on an empty response, on success false, or on "data" that is not an object. A
            // response that is not JSON makes JObject.Parse throw, and this method does not catch
            // it.
            while (fileId != "")
            {
                String getFileInfoUrl = Program.UI.BasicUrl + "/personalcontrol/getFileInfo?fileId=" + fileId
                        + Util.GetUserMustIds(Program.UI.UserInfo);
                String getParentFileInfoRes = WebToolkit.GetWebRequest(getFileInfoUrl, null);
                if (!string.IsNullOrEmpty(getParentFileInfoRes))
                {
                    JObject getParentFileInfoJson = JObject.Parse(getParentFileInfoRes);
                    bool getParentFileInfoSuccess = Convert.ToBoolean(Util.GetJsonValue(
                            getParentFileInfoJson.Children(), "success"));

                    if (getParentFileInfoSuccess)
                    {
                        JToken fileObj = getParentFileInfoJson["data"];
                        if (fileObj != null && fileObj is JObject)
                        {
                            NorsarelFileInfo fileInfo = parseFileObject((JObject)fileObj);
                            fileInfoList.Add(fileInfo);
                            // An empty ParentId means the root has been reached, and that ends the
                            // loop.
                            fileId = fileInfo.ParentId;
                        }
                        else
                        {
                            fileId = "";
                        }
                    }
                    else
                    {
                        fileId = "";
                    }
                }
                else
                {
                    fileId = "";
                }
            }
            // The fixed shared-library label is used as the root only when no breadcrumb exists
            // yet.
            if (pathNameStack.Empty)
            {
                pathNameStack.Push("共享云库");
            }
            // Names are pushed in reverse, so the root-most ancestor goes in first and the item
            // itself ends up on top. Example: list [C,B,A] pushes A, then B, then C.
            for (int index = fileInfoList.Count - 1; index >= 0; index--)
            {
                pathNameStack.Push(fileInfoList[index].FileName);
            }
            // The list is returned in child-first order, the reverse of the push order.
            return fileInfoList;
        }



        // 通过parentId获取现在的层级，并获取对应的文件名字，按照父子关系拼接成完整路径
        private string GetparentPath(String fileId)
        {

            // Names are gathered child first by the same blocking parent walk. Unlike
            // GetFileParent, this method never touches the breadcrumb stacks.
            List<String> pathList = new List<String>();
            while (fileId != "")
            {
                String getFileInfoUrl = Program.UI.BasicUrl + "/personalcontrol/getFileInfo?fileId=" + fileId
                        + Util.GetUserMustIds(Program.UI.UserInfo);
                String getParentFileInfoRes = WebToolkit.GetWebRequest(getFileInfoUrl, null);
                if (!string.IsNullOrEmpty(getParentFileInfoRes))
                {
                    JObject getParentFileInfoJson = JObject.Parse(getParentFileInfoRes);
                    bool getParentFileInfoSuccess = Convert.ToBoolean(Util.GetJsonValue(
                            getParentFileInfoJson.Children(), "success"));

                    if (getParentFileInfoSuccess)
                    {
                        JToken fileObj = getParentFileInfoJson["data"];
                        if (fileObj != null && fileObj is JObject)
                        {
                            NorsarelFileInfo fileInfo = parseFileObject((JObject)fileObj);
                            // The type is set to the normal view for consistency, although only
                            // FileName and ParentId are read here.
                            fileInfo.ObjType = FileObjectType.FileObjectView;
                            pathList.Add(fileInfo.FileName);
                            fileId = fileInfo.ParentId;
                        }
                        else
                        {
                            fileId = "";
                        }
                    }
                    else
                    {
                        fileId = "";
                    }
                }
                else
                {
                    fileId = "";
                }
            }

            // The root label depends on the workspace. Any workspace not listed keeps the
            // work-drive label that wsName starts with.
            WorkSpaceEnum ws = Program.MainController.CurrentWorkspace;
            String wsName = "工作云盘";
            switch (ws)
            {
                case WorkSpaceEnum.PERSONAL_CENTER_MY_DOCUMENT:
                    wsName = "工作云盘";
                    break;
                case WorkSpaceEnum.PERSONAL_CENTER_MY_LABEL:
                    wsName = "我的标签";
                    break;
                case WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER:
                case WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE:
                    wsName = "共享云库";
                    break;
                case WorkSpaceEnum.SAFE_BOX_MY_DOCUMENT:
                    wsName = "我的文柜";
                    break;
                case WorkSpaceEnum.SAFE_BOX_MY_LABEL:
                    wsName = "我的标签";
                    break;
                case WorkSpaceEnum.TRANSFER_FFT:
                    wsName = "FFT传送文件";
                    break;
                case WorkSpaceEnum.RECYCLE_BIN:
                    wsName = "回收站";
                    break;
                case WorkSpaceEnum.MY_BACKUP:
                    wsName = "我的备份";
                    break;
                default:
                    break;
            }
            pathList.Add(wsName);
            String res = "";
            // Each name is prepended with a backslash. Example: [C,B,A,root] builds "C\", then
            // "B\C\", then "A\B\C\", then "root\A\B\C\".
            for (int i = 0; i < pathList.Count; i++)
            {
                res = System.Convert.ToString(pathList[i]) + "\\" + res;
            }
            // This removes the one trailing backslash left by the loop, giving "root\A\B\C".
            if (!string.IsNullOrEmpty(res) && res.EndsWith("\\"))
            {
                res = res.Substring(0, res.Length - 1);
            }
            return res;
        }
        private void GetFilePath(String fileId, Boolean flag = true)
        {
                // nameList and fids are filled in parallel, child first. Only folders are
                // recorded, so when the starting id is a file, its walk begins one level up.
                List<String> nameList = new List<String>();
                List<String> fids = new List<string>();
                while (fileId != "")
                {
                    String getFileInfoUrl = Program.UI.BasicUrl + "/personalcontrol/getFileInfo?fileId=" + fileId
                        + Util.GetUserMustIds(Program.UI.UserInfo);
                    String getParentFileInfoRes = WebToolkit.GetWebRequest(getFileInfoUrl, null);
                    if (!string.IsNullOrEmpty(getParentFileInfoRes))
                    {
                        JObject getParentFileInfoJson = JObject.Parse(getParentFileInfoRes);
                        bool getParentFileInfoSuccess = Convert.ToBoolean(Util.GetJsonValue(
                            getParentFileInfoJson.Children(), "success"));
                        if (getParentFileInfoSuccess)
                        {
                            JToken fileObj = getParentFileInfoJson["data"];
                            if (fileObj != null && fileObj is JObject)
                            {
                                NorsarelFileInfo fileInfo = parseFileObject((JObject)fileObj);
                                fileInfo.ObjType = FileObjectType.FileObjectView;
                                // A non-folder still advances the walk to its parent, but it adds
                                // no breadcrumb entry.
                                if (fileInfo.IsFold())
                                {
                                    fids.Add(fileId);
                                    nameList.Add(fileInfo.FileName);
                                }

                                fileId = fileInfo.ParentId;
                            }
                            else
                            {
                                fileId = "";

                            }

                        }
                        else
                        {
                            fileId = "";
                        }
                    }
                    else
                    {
                        fileId = "";
                    }
                }
                // This switch also names the received-file workspaces. The cases listed without a
                // label keep the default work-drive name.
                WorkSpaceEnum ws = Program.MainController.CurrentWorkspace;
                String wsName = "工作云盘";
                switch (ws)
                {
                    case WorkSpaceEnum.PERSONAL_CENTER_MY_DOCUMENT:
                        wsName = "工作云盘";
                        break;
                    case WorkSpaceEnum.PERSONAL_CENTER_MY_LABEL:
                        wsName = "我的标签";
                        break;
                    case WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER:
                        wsName = "共享云库";
                        break;
                    case WorkSpaceEnum.SAFE_BOX_MY_DOCUMENT:
                        wsName = "我的文柜";
                        break;
                    case WorkSpaceEnum.SAFE_BOX_MY_LABEL:
                        wsName = "我的标签";
                        break;
                    case WorkSpaceEnum.TRANSFER_FFT:
                        wsName = "FFT传送文件";
                        break;
                    case WorkSpaceEnum.RECYCLE_BIN:
                        wsName = "回收站";
                        break;

                    case WorkSpaceEnum.MY_BACKUP:
                        wsName = "我的备份";
                        break;
                    case WorkSpaceEnum.MYRECEIVE_FILE:
                    case WorkSpaceEnum.MYRECEIVE_FILE_LIST:
                        wsName = "接收文件";
                        break;
                    case WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE:
                    case WorkSpaceEnum.SAFE_BOX_PASS_WORD:
                    case WorkSpaceEnum.TRANSFER_FFT_FILE:
                    case WorkSpaceEnum.FILE_LINK:
                    case WorkSpaceEnum.GROUP_MANAGE:
                    case WorkSpaceEnum.GROUP_MANAGE_DETAILS:
                    case WorkSpaceEnum.SYNCHRONOUS_MANAGE:
                        break;
                    default:
                        break;
                }
                nameList.Add(wsName);
                // The workspace label is added last, so reverse iteration pushes it first,
                // followed by each folder from the top down. Entries are added on top of whatever
                // the stacks already hold.
                for (int index = nameList.Count - 1; index >= 0; index--)
                {
                    pathNameStack.Push(nameList[index]);
                }
                // The root label has no id, so with flag set pathNameStack gains one more entry
                // than pathStack. Example: folders A, B, C push names root, A, B, C and ids A, B,
                // C.
                if (flag)
                {
                    for (int index = fids.Count - 1; index >= 0; index--)
                    {
                        pathStack.Push(fids[index]);
                    }
                }
        }
        /// <summary>
        /// This applies the same breadcrumb rule as the listing methods without sending a request:
        /// clear on an empty id, otherwise push the id and its name if the id is not yet present.
        /// </summary>
        public void pathUpdate(String parentId)
        {
            if (System.Convert.ToString(parentId).Equals(""))
            {
                pathStack.Clear();
                pathNameStack.Clear();
            }
            if (pathStack.Empty)
            {
                pathStack.Push(parentId);
                pathNameStack.Push(GetNameByParentId(parentId));
            }
            else
            {
                if (!pathStack.Contains(parentId))
                {
                    pathStack.Push(parentId);
                    pathNameStack.Push(GetNameByParentId(parentId));
                }
            }
        }
        //  获取我的接受内容列表
        public void RequestReceiveInfoList(NorsarelFileInfo file, String sortType, String sortOrder = "asc")
        {
            // Received-file listings are keyed by two ids. file.FileID is the parent folder, and
            // file.Id is sent as fftRelationId.
            Program.UI.MainForm.FileListView.Controls.Clear();
            String url = Program.UI.BasicUrl;
            WorkSpaceEnum workSpace = Program.MainController.CurrentWorkspace;
            //或取我的接收文件列表
            if (workSpace == WorkSpaceEnum.MYRECEIVE_FILE || workSpace == WorkSpaceEnum.MYRECEIVE_FILE_LIST)
            {
                // Only the two received-file workspaces get a listing URL. The sort order defaults
                // to "asc", and OpenFile passes "DESC".
                url += "/FFTShare/userfilelist?parentId=" + file.FileID
                  + "&start=-1&limit=-1" + "&order=" + sortType + "&asc=" + sortOrder + "&fftRelationId=" + file.Id + Util.GetUserMustIds(userInfo);
            }
            // The outer-link and relation ids are captured only at the top level. Later steps into
            // subfolders keep these stored values.
            if (workSpace == WorkSpaceEnum.MYRECEIVE_FILE)
            {
                fftOutlinkId = file.OuterLinkId;
                fftRelationId = file.Id;
            }
                               
                        //更新标题栏
                        currentParentId = file.FileID;
                        // The whole item is kept as currentParentFile, so pathFileStack can hold
                        // the item for each level alongside its id and name.
                        currentParentFile = file;
                //"更新路径";
                if (System.Convert.ToString(currentParentId).Equals(""))
                {
                    // All three stacks are cleared and pushed together, so they stay the same
                    // length.
                    pathStack.Clear();
                    pathNameStack.Clear();
                    pathFileStack.Clear();
                }
                if (pathStack.Empty)
                {
                    pathStack.Push(currentParentId);
                    pathNameStack.Push(GetNameByParentId(currentParentId));
                    pathFileStack.Push(currentParentFile);
                }
                else
                {
                    if (!pathStack.Contains(currentParentId))
                    {
                        pathStack.Push(currentParentId);
                        pathNameStack.Push(GetNameByParentId(currentParentId));
                        pathFileStack.Push(currentParentFile);
                    }
                }

                    // The request is sent only after the path state is updated. This view model,
                    // which implements INetCallback, is passed to the task.
                    NetRequestTask netRequestTask = new NetRequestTask(39, this);
                    netRequestTask.Execute(url, true);
                

        }


        /// <summary>
        /// 按当前工作区请求parentId下的文件列表，并更新路径
        /// </summary>
        /// <param name="parentId"></param>
        /// <param name="sortType"></param>
        /// <param name="sortOrder"></param>
        /// <param name="torscFlag">为true时从服务器获取完整路径</param>
        public void RequestFileInfoList(String parentId, String sortType, String sortOrder = "asc", Boolean torscFlag = false)
        {

            // This is the main listing entry. The endpoint depends on the current workspace, and
            // the breadcrumbs are updated before the request is sent.
            Program.UI.MainForm.FileListView.Controls.Clear();
            String url = Program.UI.BasicUrl;
            WorkSpaceEnum workSpace = Program.MainController.CurrentWorkspace;
            // Each document-style workspace uses its own endpoint and owner type with the caller's
            // sort field and order.
            if (workSpace == WorkSpaceEnum.PERSONAL_CENTER_MY_DOCUMENT)
            {
                url += "/personalcontrol/userfilelist?ownerId=" + userInfo.UserId + "&ownerType=0" + "&parentId=" + parentId
                    + "&path=system:root:normal&start=-1&limit=-1" + "&order=" + sortType + "&asc=" + sortOrder
                        + Util.GetUserMustIds(userInfo);
            }
            else if (workSpace == WorkSpaceEnum.SAFE_BOX_MY_DOCUMENT)
            {
                url += "/secretCabDeploy/getSecretFile?ownerId=" + userInfo.UserId + "&ownerType=3" + "&parentId=" + parentId
                    + "&path=system:root:normal&start=-1&limit=-1" + "&order=" + sortType + "&asc=" + sortOrder
                        + Util.GetUserMustIds(userInfo);
            }

            else if (workSpace == WorkSpaceEnum.MY_BACKUP)
            {
                url += "/backup/userfilelist?ownerId=" + userInfo.UserId + "&ownerType=9" + "&parentId=" + parentId
                    + "&path=system:root:normal&start=-1&limit=-1" + "&order=" + sortType + "&asc=" + sortOrder
                        + Util.GetUserMustIds(userInfo);
            }
            //下载文件目录
            else if (workSpace == WorkSpaceEnum.TRANSFER_FFT_FILE)
            {
                // In the transfer tree the caller's sort arguments are replaced with creation
                // time, descending.
                sortType = "ctime";
                sortOrder = "DESC";
                url += "/share/enterShareFtp?ownerId=" + userInfo.UserId +
                        "&fileId=" + parentId +
                        "&start=-1&limit=-1" + "&order=" + sortType + "&asc=" + sortOrder
                        + Util.GetUserMustIds(userInfo);
            }


            //更新标题栏
            {
                // The current parent is updated in both modes. Only the way the breadcrumbs are
                // rebuilt differs.
                currentParentId = parentId;
                // When torscFlag is false, the ordinary step-by-step breadcrumb update applies:
                // clear on an empty id, and push only ids not already present.
                if (!torscFlag)//属于父目录切换
                {
                    //"更新路径";
                    if (System.Convert.ToString(parentId).Equals(""))
                    {
                        pathStack.Clear();
                        pathNameStack.Clear();
                    }
                    if (pathStack.Empty)
                    {
                        pathStack.Push(parentId);
                        pathNameStack.Push(GetNameByParentId(parentId));

                    }
                    else
                    {
                        if (!pathStack.Contains(parentId))
                        {
                            pathStack.Push(parentId);
                            pathNameStack.Push(GetNameByParentId(parentId));

                        }
                    }
                }
                else
                {
                    // When torscFlag is true, GetFilePath rebuilds the path from the server with
                    // blocking calls, one for each ancestor. It adds entries on top of the current
                    // stacks without clearing them.
                    GetFilePath(parentId);
                }
            }
            
                // The listing request goes out after the path work, with this view model passed as
                // the task's callback.
                NetRequestTask netRequestTask = new NetRequestTask(0, this);
                netRequestTask.Execute(url, true);
            
        }
        #endregion
    }
}
