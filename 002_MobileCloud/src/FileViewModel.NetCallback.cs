/*
 * Handles server responses for the file views. NetCallback reads the raw JSON text from result[0],
 * extracts "success" and "msg", and branches on requestType. Failures are reported first, through
 * a message box, an offline panel or navigating back, and processing stops except for three
 * message and request pairs that trigger a follow-up action. Successful list responses rebuild the
 * shared fileInfoList from the "data" payload and then call UpdateFileListView. Action responses
 * instead call UpdateView, RemoveSelectItems or issue another request. Further entries in result
 * carry request-specific context, and any exception raised while handling ends in ShowFailedMsg.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using System.Diagnostics;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using ControlExs;
using ControlExs.ControlExs.Controls.MessageBox;
using Microsoft.Win32;
using MobileCloud.Model;
using MobileCloud.CloudFile;


/***
* 文件业务逻辑
* */
namespace MobileCloud
{
    /***
* 文件业务逻辑
* */
    public partial class FileViewModel : INetCallback, ISyncFileCallback, IActionCallback, IDialogCallback, IMsgboxCallback
    {
        /// <summary>
        /// Callback for a finished request. result[0] must be the response body as a string.
        /// result[1] and result[2] are optional, and their types depend on requestType: an
        /// IActionCallback for label requests, a WorkSpaceEnum for favourite sharing, a bool for
        /// conversion saves, and a NetRequestTask or FileEditTask as the third entry.
        /// </summary>
        public void NetCallback(int requestType, params object[] result)
        {
            // The outer try turns any exception from parsing, casting or UI work into
            // ShowFailedMsg(requestType). A malformed response therefore shows a failure message
            // instead of escaping NetCallback.
            try
            {
                string reStr = result[0] as string;
                // These are the defaults when the body cannot be parsed. reJson stays null,
                // success stays false and error stays empty, so a non-JSON body is routed into the
                // failure branch below.
                JObject reJson = null;
                bool success = false;
                string error = "";

                // Parse errors are swallowed here, so an unparsable body is decided by the failure
                // branch rather than by the outer catch.
                try
                {
                    reJson = JObject.Parse(reStr);
                    // success comes from the top-level "success" property. The "msg" text is kept
                    // in error and compared against fixed strings in the failure branch.
                    success = Convert.ToBoolean(Util.GetJsonValue(reJson.Children(), "success"));
                    error = Util.GetJsonValue(reJson.Children(), "msg");
                }
                catch (Exception e)
                {
                }

                //如果有错误信息就显示
                if (!success)
                {
                    // A failed folder listing calls Goback(null) before any message is shown. The
                    // message handling below still runs for it.
                    if (requestType == NetRequestTask.ECM_MAIN_GETFILEBYFOLDER)
                    {
                        Goback(null);
                    }
                    // The network-failure text does not get a message box. Instead a webfailForm
                    // is added to the file list view's controls, and processing stops there.
                    if(error.Equals("网络连接异常"))
                    {
                        Program.UI.MainForm.FileListView.Controls.Add(new webfailForm());
                        return;
                    }
                    // Every other failure shows the server message first, with the main form as
                    // parent. The chain below then decides whether anything more happens. Only
                    // three combinations of message text and request type continue past this
                    // block, each after its own follow-up call.
                    Util.ShowMessageBox(error, MyMessageBoxIcon.Information, Program.UI.MainForm);
                    if (error == "标签名称已存在" && requestType == NetRequestTask.ECM_MAIN_CREATE_FAV_LABEL)
                    {
                        // The duplicate-label-name failure on label creation requests the user's
                        // labels again, then continues into the dispatch with success still false.
                        RequestUserLabels(null);
                    }
                    else if (error == "该FFT已删除" && requestType == NetRequestTask.ECM_MAIN_CHAT_SHOWFILE)
                    {
                        // The deleted-FFT failure on a chat file view closes the main controller,
                        // then continues into the dispatch below.
                        Program.MainController.Close();
                    }
                    else if (error == "该共享已删除" && requestType == NetRequestTask.ECM_MAIN_FILESHARE_SHAREME_FILE)
                    {
                        // The deleted-share failure on a shared-with-me folder runs
                        // ACTION_SHARECENTER_SHAREME through DoAction, then continues into the
                        // dispatch below.
                        Program.MainController.DoAction(ACTIONS.ACTION_SHARECENTER_SHAREME);
                    }
                    else
                    {
                        // Any other failure stops here. As a result, the branches below run with
                        // success false only for the three cases just above.
                        return;
                    }
                }

                // Label requests are recognised by a numeric range that is inclusive at both ends.
                // Every request type constant from ECM_LABEL_QUERY_LIST to
                // ECM_LABEL_QUERY_FILE_LABEL_LIST is delegated to NetCallbackAboutLabel, and a
                // label constant outside that range would not reach it.
                if (requestType >= NetRequestTask.ECM_LABEL_QUERY_LIST && requestType <= NetRequestTask.ECM_LABEL_QUERY_FILE_LABEL_LIST)//标签请求
                {
                    IActionCallback callback = null;
                    // The optional second entry is the caller's IActionCallback. A missing entry
                    // or a value of another type leaves callback null.
                    if (result.Length > 1)
                        callback = result[1] as IActionCallback;
                    NetCallbackAboutLabel(requestType, success, error, reJson, callback);
                    return;
                }
                //4.1 获取以往传输的面
                if (requestType == NetRequestTask.ECM_MAIN_FFT_PASSFILES)
                {

                    // The next four branches, through the my-files list, are independent if
                    // statements rather than part of the else-if chain. After any of them runs,
                    // control still reaches the chain below, which acts only when its own type
                    // matches. Here "data" must be an array; any other shape leaves fileInfoList
                    // and the view untouched.
                    JToken dataValue = reJson["data"];
                    if (dataValue != null && dataValue is JArray)
                    {
                        JArray data = (JArray)dataValue;
                        IEnumerable<JToken> jTokens = data.Children();

                        IEnumerator<JToken> enumerator = jTokens.GetEnumerator();

                        // The list is cleared only after the array check passes, so the previous
                        // contents survive a response that has no array.
                        fileInfoList.Clear();
                        while (enumerator.MoveNext())
                        {
                            JToken cur = enumerator.Current;
                            // Each array child is first tested with "is JObject". A child that is
                            // not an object fails the JProperty cast, and the resulting exception
                            // lands in the outer catch. The same check is repeated in every list
                            // branch below.
                            if (cur is JObject || ((JProperty)cur).Value is JObject)
                            {
                                NorsarelFileInfo info = parseFileObject((JObject)(cur));
                                info.ObjType = FileObjectType.FileObjectView;
                                fileInfoList.Add(info);
                            }
                        }
                        // The transfer workspace is set before GetFilePath and UpdateFileListView
                        // run.
                        Program.MainController.CurrentWorkspace = WorkSpaceEnum.TRANSFER_FFT;
                        // When a third argument is present and is a NetRequestTask, its Tag is the
                        // path passed to GetFilePath with true. Any other type gives an empty
                        // path, and a Tag that is not a string gives null.
                        if (result.Length >= 3)
                        {
                            NetRequestTask updateTask = result[2] as NetRequestTask;
                            string path = updateTask == null ? "" : updateTask.Tag as string;

                            GetFilePath(path, true);
                        }

                        UpdateFileListView();
                    }
                }
                //5.1 聊天查看文件
                if (requestType == NetRequestTask.ECM_MAIN_CHAT_SHOWFILE)
                {

                    // This is the chat-view listing. It is reached both on success and after the
                    // deleted-FFT failure; in the failure case it acts only if "data" still holds
                    // an array.
                    JToken dataValue = reJson["data"];
                    if (dataValue != null && dataValue is JArray)
                    {
                        JArray data = (JArray)dataValue;
                        IEnumerable<JToken> jTokens = data.Children();

                        IEnumerator<JToken> enumerator = jTokens.GetEnumerator();

                        fileInfoList.Clear();
                        while (enumerator.MoveNext())
                        {
                            JToken cur = enumerator.Current;
                            if (cur is JObject || ((JProperty)cur).Value is JObject)
                            {
                                NorsarelFileInfo info = parseFileObject((JObject)(cur));
                                info.ObjType = FileObjectType.FileObjectView;
                                // The file's own id moves to FileID. Id is then overwritten with
                                // the instance field fftRelationId, and LinkType with fftLinkType,
                                // so each item's Id holds the relation rather than the file.
                                info.FileID = info.Id;
                                info.Id = fftRelationId;
                                info.LinkType = fftLinkType;
                                fileInfoList.Add(info);
                            }
                        }
                        // The received-files workspace is set before the path and list refresh,
                        // matching the order of the FFT branch above.
                        Program.MainController.CurrentWorkspace = WorkSpaceEnum.MYRECEIVE_FILE;
                        if (result.Length >= 3)
                        {
                            NetRequestTask updateTask = result[2] as NetRequestTask;
                            string path = updateTask == null ? "" : updateTask.Tag as string;

                            GetFilePath(path, true);
                        }

                        UpdateFileListView();
                    }
                }
                //8.1 我的分享
                if (requestType == NetRequestTask.ECM_MAIN_FILESHARE_MYSHARE)
                {

                    // This is the my-share listing. Each entry is a share record, not a plain file
                    // object, so parseFileObject is not used.
                    JToken dataValue = reJson["data"];
                    if (dataValue != null && dataValue is JArray)
                    {
                        JArray data = (JArray)dataValue;
                        IEnumerable<JToken> jTokens = data.Children();

                        IEnumerator<JToken> enumerator = jTokens.GetEnumerator();

                        fileInfoList.Clear();
                        while (enumerator.MoveNext())
                        {
                            JToken cur = enumerator.Current;

                            if (cur is JObject || ((JProperty)cur).Value is JObject)
                            {
                                JObject json = (JObject)cur;
                                // Share items are built by hand. Id, type and name come from the
                                // share record itself, while size, mtime and parentId come from
                                // its nested fileObjectView. The whole record is kept in ObjData.
                                NorsarelFileInfo info = new NorsarelFileInfo();
                                info.ObjType = FileObjectType.FileShareView;
                                info.ObjData = json;
                                info.Id = Util.objToString(json["fileId"]);
                                info.FileType = Convert.ToInt32(Util.objToString(json["fileType"]));
                                info.FileName = Util.objToString(json["fileName"]);

                                JToken obj = json["fileObjectView"];

                                if (obj is JObject || ((JProperty)obj).Value is JObject)
                                {
                                    // An empty size is replaced by "0" before Convert.ToInt64, so
                                    // a record without a size gets FileSize 0. For example, ""
                                    // becomes "0" and then 0, while "2048" becomes 2048.
                                    info.FileSize = Convert.ToInt64(string.IsNullOrEmpty(Util.objToString(((JObject)obj)["size"])) ? "0"
                                       : Util.objToString(((JObject)obj)["size"]));
                                    info.Mtime = Util.objToString(((JObject)obj)["mtime"]);
                                    info.ParentId = Util.objToString(((JObject)obj)["parentId"]);
                                }

                                fileInfoList.Add(info);
                            }
                        }
                        // The share-center workspace is set after the loop but before the path and
                        // list refresh.
                        Program.MainController.CurrentWorkspace = WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER;

                        if (result.Length >= 3)
                        {
                            NetRequestTask updateTask = result[2] as NetRequestTask;
                            string path = updateTask == null ? "" : updateTask.Tag as string;

                            GetFilePath(path, true);
                        }
                        UpdateFileListView();
                    }


                }

                //2.1 个人中心我的文件

                if (requestType == NetRequestTask.ECM_PERSONALCENTER_MYFILES_LIST)
                {
                    // This is the personal my-files listing. It is parsed the same way as the FFT
                    // branch, but it also tracks the parent folder and leaves Details mode.
                    JToken dataValue = reJson["data"];
                    if (dataValue != null && dataValue is JArray)
                    {
                        JArray data = (JArray)dataValue;
                        IEnumerable<JToken> jTokens = data.Children();

                        IEnumerator<JToken> enumerator = jTokens.GetEnumerator();

                        fileInfoList.Clear();
                        while (enumerator.MoveNext())
                        {
                            JToken cur = enumerator.Current;
                            if (cur is JObject || ((JProperty)cur).Value is JObject)
                            {
                                NorsarelFileInfo info = parseFileObject((JObject)(cur));


                                info.ObjType = FileObjectType.FileObjectView;
                                fileInfoList.Add(info);
                                // CurrentParentId is overwritten for every item, so it ends as the
                                // parentId of the last entry. An empty array leaves it unchanged.
                                CurrentParentId = info.ParentId;
                            }
                        }
                        Program.MainController.CurrentWorkspace = WorkSpaceEnum.PERSONAL_CENTER_MY_DOCUMENT;

                        // This view calls ChangeListView whenever the list is currently in Details
                        // mode, before the path and items are refreshed.
                        if (Program.UI.MainForm.FileListView.View == View.Details)
                        {
                            Program.UI.MainForm.ChangeListView();
                        }

                        if (result.Length >= 3)
                        {
                            NetRequestTask updateTask = result[2] as NetRequestTask;
                            string path = updateTask == null ? "" : updateTask.Tag as string;

                            GetFilePath(path, true);
                        }

                        UpdateFileListView();
                    }
                }

                //选择文件后的结果显示。。。
                if (requestType == NetRequestTask.PERSONAL_SPHERE_MYFILE_LIST || requestType == NetRequestTask.PUBLIC_SPHERE_CURREN_VIEW)
                {
                    // The else-if chain starts here. The workspace is set only for
                    // PUBLIC_SPHERE_CURREN_VIEW, and it is set before the data check, so it
                    // changes even when the response carries no array. PERSONAL_SPHERE_MYFILE_LIST
                    // keeps the current workspace, and neither type calls GetFilePath.
                    if (requestType == NetRequestTask.PUBLIC_SPHERE_CURREN_VIEW)
                        Program.MainController.CurrentWorkspace = WorkSpaceEnum.TRANSFER_FFT_FILE;

                    JToken dataValue = reJson["data"];
                    if (dataValue != null && dataValue is JArray)
                    {
                        JArray data = (JArray)dataValue;
                        IEnumerable<JToken> jTokens = data.Children();

                        IEnumerator<JToken> enumerator = jTokens.GetEnumerator();

                        fileInfoList.Clear();
                        while (enumerator.MoveNext())
                        {
                            JToken cur = enumerator.Current;
                            if (cur is JObject || ((JProperty)cur).Value is JObject)
                            {
                                NorsarelFileInfo info = parseFileObject((JObject)(cur));
                                info.ObjType = FileObjectType.FileObjectView;
                                fileInfoList.Add(info);
                            }
                        }
                        UpdateFileListView();
                    }
                }

                //用户空间
                else if (requestType == NetRequestTask.USER_DISKSPACE)
                {
                    // Disk-space data is an object rather than an array. useSize and totalSize are
                    // kept as text in UserSize and TotalSize, and GetByteLength turns each into a
                    // byte count.
                    JToken dataValue = reJson["data"];
                    if (dataValue != null && dataValue is JObject)
                    {
                        JObject dataObject = (JObject)dataValue;
                        UserSize = Convert.ToString(dataObject["useSize"]);
                        TotalSize = Convert.ToString(dataObject["totalSize"]);

                        long totalByteLength = 0;
                        long userByteLength = 0;
                        if (UserSize != null)
                        {
                            userByteLength = GetByteLength(UserSize);
                        }

                        if (TotalSize != null)
                        {
                            totalByteLength = GetByteLength(TotalSize);
                        }
                        // canUseSpace is total minus used. For example, GetByteLength results of
                        // 10240 for the total and 4096 for the used size give 6144.
                        canUseSpace = totalByteLength - userByteLength;
                    }

                }

                else if (requestType == NetRequestTask.ECM_PERSONALCENTER_FAV_DELETE || requestType == NetRequestTask.ECM_PERSONALCENTER_MYFILES_DELETE ||
                         requestType == NetRequestTask.ECM_PERSONALCENTER_MYFILES_NEWFOLDER || requestType == NetRequestTask.ECM_PERSONALCENTER_MYFILES_RENAME ||      //个人文档新建文件夹也刷新视图        
                         requestType == 118)
                {

                    // These action responses carry no list data, so the current view is simply
                    // reloaded. The types are favourite delete, file delete, new folder, rename
                    // and request type 118.
                    UpdateView();
                }
                else if (requestType == NetRequestTask.ECM_MAIN_FILESHARE_SHAREUPDATE)
                {
                    if (success)
                        UpdateView();
                }
                else if (requestType == NetRequestTask.ECM_PERSONALCENTER_FAV_SHAREFILE)
                {
                    if (success && result.Length > 1)
                    {
                        // result[1] must be a boxed WorkSpaceEnum here, because the unboxing cast
                        // throws for any other type. The view reloads through UpdateView(5000)
                        // only while the main form is valid, in the Normal window state, and still
                        // on the workspace passed in result[1].
                        WorkSpaceEnum workspace = (WorkSpaceEnum)result[1];
                        if (Program.IsValidMainForm() && Program.UI.MainForm.WindowState == FormWindowState.Normal && Program.MainController.CurrentWorkspace == workspace)
                        {
                            UpdateView(5000);
                        }
                    }
                }
                else if (requestType == NetRequestTask.ECM_FILELIB_DOWNLOAD)
                {
                    // For a download, "data" holds the local path of the downloaded file, which is
                    // opened at the end of this branch.
                    string targetPath = Util.GetJsonValue(reJson.Children(), "data");

                    try//文件锁定  如果file#为文件锁请求，将“下载”改为“打开”，本地打开文件的请求加入文件监控。
                    {
                        // Local edit tracking needs three things: the Program.FileEditedLocally
                        // switch is on, the third argument is a FileEditTask, and
                        // FileEditedLocally accepts the task's UploadWorkSpace.
                        if (Program.FileEditedLocally && result.Length >= 3 && result[2] != null && result[2] is MobileCloud.EditFile.FileEditTask)
                        {
                            MobileCloud.EditFile.FileEditTask task = result[2] as MobileCloud.EditFile.FileEditTask;
                            if (task != null && FileEditedLocally(task.UploadWorkSpace))
                            {
                                FileInfo finfo = new FileInfo(targetPath);
                                // Read-only tasks only get the file's read-only attribute set and
                                // are not handed to the watcher. Editable tasks record the file's
                                // length and its converted creation and last-write times, are
                                // marked valid and not uploading, and are then added to
                                // FileEditWatcher.Instance.
                                if (task.IsReadOnly)
                                {
                                    finfo.IsReadOnly = true;
                                }
                                else
                                {
                                    task.FileSize = finfo.Length;
                                    task.LocalCreationTime = Util.DateTimeConvert(finfo.CreationTime);
                                    task.LocalLastWriteTime = Util.DateTimeConvert(finfo.LastWriteTime);
                                    task.IsValid = true;
                                    task.IsUploading = false;
                                    MobileCloud.EditFile.FileEditWatcher.Instance.AddFileEditTask(task);
                                }
                            }
                        }
                    }
                    catch (Exception e) { }

                    // Errors in the tracking setup above are swallowed, so the file is still
                    // opened here. Process.Start sits outside that inner try, so an empty or
                    // missing path throws and ends in ShowFailedMsg.
                    Process.Start(targetPath);
                }
                else if (requestType == NetRequestTask.ECM_MAIN_FILESHARE_COOPERATION)
                {
                    // Cooperation shares arrive in data.fileShareViews rather than directly in
                    // "data". When that array is missing, the old list is kept, but sorting and
                    // the menu and view updates below still run.
                    JToken dataValue = reJson["data"];
                    if (dataValue != null && dataValue is JObject)
                    {
                        JObject dataObject = (JObject)dataValue;
                        JToken fileShareViews = dataObject["fileShareViews"];
                        if (fileShareViews != null && fileShareViews is JArray)
                        {
                            JArray datas = (JArray)fileShareViews;
                            IEnumerable<JToken> jTokens = datas.Children();

                            IEnumerator<JToken> enumerator = jTokens.GetEnumerator();

                            fileInfoList.Clear();
                            while (enumerator.MoveNext())
                            {
                                JToken cur = enumerator.Current;

                                if (cur is JObject || ((JProperty)cur).Value is JObject)
                                {
                                    JObject tempObject = (JObject)cur;

                                    NorsarelFileInfo info = new NorsarelFileInfo();
                                    info.ObjType = FileObjectType.FileShareView;
                                    info.ObjData = tempObject;
                                    info.Id = Util.objToString(tempObject["fileId"]);
                                    // Convert.ToInt32 on the fileType text throws for non-numeric
                                    // input, which sends the whole response to the outer catch.
                                    // The same applies in the other branches that parse fileType
                                    // this way.
                                    info.FileType = Convert.ToInt32(Util.objToString(tempObject["fileType"]));
                                    info.FileName = Util.objToString(tempObject["fileName"]);

                                    JToken obj = tempObject["fileObjectView"];
                                    if (obj is JObject || ((JProperty)obj).Value is JObject)
                                    {
                                        info.FileSize = Convert.ToInt64(string.IsNullOrEmpty((Util.objToString(((JObject)obj)["size"]))) ?
                                            "0" : Util.objToString(((JObject)obj)["size"]));
                                        info.Mtime = Util.objToString(((JObject)obj)["mtime"]);
                                    }

                                    fileInfoList.Add(info);
                                }
                            }
                        }

                        // SortShareFile runs before UpdateFileListView, so the list is shown in
                        // sorted order. The share menu button is then disabled, and Details mode
                        // is left the same way as in the my-files branch.
                        SortShareFile();

                        Program.UI.MainForm.MainMenubar.MenuShare.SetBtnEnabled(false);
                        if (Program.UI.MainForm.FileListView.View == View.Details)
                        {
                            Program.UI.MainForm.ChangeListView();
                        }

                        UpdateFileListView();
                    }
                }
                //8.3 获取分享当前文件夹
                else if (requestType == NetRequestTask.ECM_MAIN_FILESHARE_SHAREME_FILE)
                {
                    // This branch maps entries the same way as the my-share listing, plus ownerId,
                    // ownerType and parentId from fileObjectView. It does not change the workspace
                    // or call GetFilePath. It is also reached after the deleted-share failure,
                    // with success false.
                    JToken dataValue = reJson["data"];
                    if (dataValue != null && dataValue is JArray)
                    {
                        JArray data = (JArray)dataValue;
                        IEnumerable<JToken> jTokens = data.Children();

                        IEnumerator<JToken> enumerator = jTokens.GetEnumerator();

                        fileInfoList.Clear();
                        while (enumerator.MoveNext())
                        {
                            JToken cur = enumerator.Current;

                            if (cur is JObject || ((JProperty)cur).Value is JObject)
                            {
                                JObject json = (JObject)cur;
                                NorsarelFileInfo info = new NorsarelFileInfo();
                                info.ObjType = FileObjectType.FileShareView;
                                info.ObjData = json;
                                info.Id = Util.objToString(json["fileId"]);
                                info.FileType = Convert.ToInt32(Util.objToString(json["fileType"]));
                                info.FileName = Util.objToString(json["fileName"]);

                                JToken obj = json["fileObjectView"];

                                if (obj is JObject || ((JProperty)obj).Value is JObject)
                                {

                                    info.FileSize = Convert.ToInt64(string.IsNullOrEmpty(Util.objToString(((JObject)obj)["size"])) ? "0"
                            : Util.objToString(((JObject)obj)["size"]));
                                    info.Mtime = Util.objToString(((JObject)obj)["mtime"]);
                                    info.OwnerId = Util.objToString(((JObject)obj)["ownerId"]);
                                    info.OwnerType = Util.objToString(((JObject)obj)["ownerType"]);
                                    info.ParentId = Util.objToString(((JObject)obj)["parentId"]);
                                }

                                fileInfoList.Add(info);
                            }
                        }
                        UpdateFileListView();
                    }
                }
                else if (requestType == 121)
                {
                    // Request types 121 and 122 set the share menu status to false and true
                    // respectively, then reload. Request type 123 only reloads.
                    Program.UI.MainForm.MainMenubar.MenuShare.SetShareStatus(false);
                    UpdateView();
                }
                else if (requestType == 122)
                {
                    Program.UI.MainForm.MainMenubar.MenuShare.SetShareStatus(true);
                    UpdateView();
                }
                else if (requestType == 123)
                {
                    UpdateView();
                }
                else if (requestType == NetRequestTask.ECM_PERSONALCENTER_MYTRASH)
                {

                    // This is the trash listing. Items are RecycleView objects built directly from
                    // the record, and their id comes from "id" rather than "fileId".
                    JToken dataValue = reJson["data"];
                    if (dataValue != null && dataValue is JArray)
                    {
                        JArray data = (JArray)dataValue;
                        IEnumerable<JToken> jTokens = data.Children();

                        IEnumerator<JToken> enumerator = jTokens.GetEnumerator();

                        fileInfoList.Clear();
                        while (enumerator.MoveNext())
                        {
                            JToken cur = enumerator.Current;

                            if (cur is JObject || ((JProperty)cur).Value is JObject)
                            {
                                JObject json = (JObject)cur;
                                NorsarelFileInfo info = new NorsarelFileInfo();
                                info.ObjData = json;
                                info.Id = Util.objToString(json["id"]);
                                info.FileType = Convert.ToInt32(Util.objToString(json["fileType"]));
                                info.FileName = Util.objToString(json["fileName"]);
                                // Mtime carries deleteTime here, not a modification time. The
                                // deleting operator's name and the original path are stored
                                // alongside it.
                                info.Mtime = Util.objToString(json["deleteTime"]);
                                info.DelOperatorName = Util.objToString(json["delOperatorName"]);
                                info.Path = Util.objToString(json["path"]);
                                // The same empty-size-to-"0" fallback as in the share branches
                                // applies, but here size is read from the top-level record.
                                info.FileSize = Convert.ToInt64(string.IsNullOrEmpty(Util.objToString(json["size"])) ? "0"
                                    : Util.objToString(json["size"]));

                                info.ObjType = FileObjectType.RecycleView;

                                fileInfoList.Add(info);
                            }
                        }

                        UpdateFileListView();
                    }
                }
                else if (requestType == NetRequestTask.ECM_PERSONALCENTER_TRASH_DEL || requestType == NetRequestTask.ECM_PERSONALCENTER_MIDDLE_RECOVERY)
                {
                    if (success)
                    {
                        // Deleting from trash or recovering removes the selected rows locally
                        // instead of requesting the list again.
                        RemoveSelectItems();
                    }
                }
                else if (requestType == NetRequestTask.ECM_PERSONALCENTER_TRASH_CLEAR_ALL)
                {
                    if (success)
                    {
                        // Clearing all trash empties both the ListView items and the backing list,
                        // which keeps the two in step without another request.
                        fileListView.Items.Clear();
                        ClearFileInfoList();
                    }
                }
                else if (requestType == NetRequestTask.ECM_MAIN_GETFILEBYFOLDER && success != false)
                {
                    // The folder listing is reached only on success, because its failure path
                    // called Goback and returned earlier.
                    JToken dataValue = reJson["data"];
                    if (dataValue != null && dataValue is JArray)
                    {
                        JArray data = (JArray)dataValue;
                        IEnumerable<JToken> jTokens = data.Children();

                        IEnumerator<JToken> enumerator = jTokens.GetEnumerator();

                        fileInfoList.Clear();
                        while (enumerator.MoveNext())
                        {
                            JToken cur = enumerator.Current;
                            if (cur is JObject || ((JProperty)cur).Value is JObject)
                            {
                                JObject obj = (JObject)cur;
                                NorsarelFileInfo info = new NorsarelFileInfo();
                                // Every child takes Id, LinkType and UploadPassWdType from
                                // currentParentFile, while its own server id goes into FileID. Id
                                // therefore identifies the enclosing entry and FileID identifies
                                // the child. ObjType is not set in this branch.
                                info.Id = currentParentFile.Id;
                                info.LinkType = currentParentFile.LinkType;
                                info.UploadPassWdType = currentParentFile.UploadPassWdType;
                                info.FileID = Util.objToString(obj["id"]);
                                info.FileType = Convert.ToInt32(Util.objToString(obj["fileType"]));
                                info.FileName = Util.objToString(obj["fileName"]);
                                info.OwnerId = Util.objToString(obj["ownerId"]);
                                info.OwnerType = Util.objToString(obj["ownerType"]);
                                info.FileSize = Util.ObjToInt64(obj["size"]);
                                info.ParentId = Util.objToString(obj["parentId"]);
                                info.Mtime = Util.objToString(obj["mtime"]);
                                info.Hash = Util.objToString(obj["hash"]);
                                fileInfoList.Add(info);
                            }
                        }

                        UpdateFileListView();
                    }
                }
                //请求文件列表  TRANSFER_INNER_FILE_LIST 
                else if (requestType == NetRequestTask.TRANSFER_INNER_FILE_LIST && success != false)
                {
                    JToken dataValue = reJson["data"];
                    if (dataValue != null && dataValue is JArray)
                    {
                        JArray data = (JArray)dataValue;
                        IEnumerable<JToken> jTokens = data.Children();

                        IEnumerator<JToken> enumerator = jTokens.GetEnumerator();

                        fileInfoList.Clear();
                        while (enumerator.MoveNext())
                        {
                            JToken cur = enumerator.Current;
                            if (cur is JObject || ((JProperty)cur).Value is JObject)
                            {
                                JObject obj = (JObject)cur;
                                NorsarelFileInfo info = new NorsarelFileInfo();
                                // Received-transfer records map their link and target fields one
                                // to one. Mtime takes receiveTime, and FileSize takes "fileSize"
                                // instead of "size".
                                info.Id = Util.objToString(obj["id"]);
                                info.ReceiveType = Util.objToString(obj["receiveType"]);
                                info.FileType = Convert.ToInt32(Util.objToString(obj["fileType"]));
                                info.FileName = Util.objToString(obj["fileName"]);
                                info.FileSize = Util.ObjToInt64(obj["fileSize"]);
                                info.LinkType = Util.objToString(obj["linkType"]);
                                // UploadPassWdType is stored as a bool through objToBool, while
                                // LinkType stays as text.
                                info.UploadPassWdType = Util.objToBool(obj["uploadPassWdType"]);
                                info.SourceName = Util.objToString(obj["sourceName"]);
                                info.Status = Util.objToString(obj["status"]);
                                info.FileID = Util.objToString(obj["fileId"]);
                                info.TargetFileId = Util.objToString(obj["targetFileId"]);
                                info.TargetId = Util.objToString(obj["targetId"]);
                                info.Mtime = Util.objToString(obj["receiveTime"]);
                                info.Path = Util.objToString(obj["path"]);
                                info.TargetParentId = Util.objToString(obj["targetParentId"]);
                                info.OuterLinkId = Util.objToString(obj["outerLinkId"]);
                                info.TargetShareId = Util.objToString(obj["targetShareId"]);
                                fileInfoList.Add(info);
                            }
                        }

                        UpdateFileListView();
                    }
                }
                //请求文件夹列表  ECM_PERSONALCENTER_FILELINK_LIST    //进度查看的列表
                else if (requestType == NetRequestTask.ECM_PERSONALCENTER_FILELINK_LIST && success != false)
                {
                    JToken dataValue = reJson["data"];
                    if (dataValue != null && dataValue is JArray)
                    {
                        JArray data = (JArray)dataValue;
                        IEnumerable<JToken> jTokens = data.Children();

                        IEnumerator<JToken> enumerator = jTokens.GetEnumerator();

                        fileInfoList.Clear();
                        while (enumerator.MoveNext())
                        {
                            JToken cur = enumerator.Current;
                            if (cur is JObject || ((JProperty)cur).Value is JObject)
                            {
                                JObject obj = (JObject)cur;
                                NorsarelFileInfo info = new NorsarelFileInfo();
                                // Progress-view items are FFTView objects whose ObjData keeps the
                                // whole record. FileName and FftStatus are read from the keys
                                // "floadName" and "ftpStatus" exactly as written.
                                info.ObjData = obj;
                                info.FileType = Util.ObjToInt32(obj["fileType"]);
                                info.ObjType = FileObjectType.FFTView;
                                info.OwnerType = "6";   //6指的是收件箱
                                // OwnerId is the logged-in user's id taken from
                                // MainController.UserInfo, not a value from the response.
                                info.OwnerId = Program.MainController.UserInfo.UserId;
                                info.Id = Util.objToString(obj["id"]);
                                info.FileID = Util.objToString(obj["fileId"]);
                                info.FileName = Util.objToString(obj["floadName"]);
                                info.FftStatus = Util.objToString(obj["ftpStatus"]);
                                info.Mtime = Util.objToString(obj["outerLinkDate"]);
                                // UserList is flattened to text from the "userList" token by
                                // objarrayTostring.
                                info.UserList = Util.objarrayTostring(obj["userList"]);
                                info.FileSize = Util.ObjToInt32(obj["fileSize"]);
                                fileInfoList.Add(info);
                            }
                        }
                        UpdateFileListView();
                    }
                }
                //删除文件集
                else if (requestType == NetRequestTask.ECM_PERSONALCENTER_OUTER_CREATE)
                {
                    if (success)
                    {
                        // On success, the file manager value is set to -1. The FFT list is then
                        // requested again with the current sortType and sortOrder, empty strings
                        // and -1 for the remaining arguments.
                        Program.UI.MainForm.MainFileManger.SetValue(-1);
                    }
                    RequestFFTList(sortType, sortOrder, "", -1, -1, "");
                }
                else if (requestType == NetRequestTask.PERSONAL_SPHERE_FILE_FAVCANCEL)
                {
                    if (success)
                    {
                        // Cancelling favourites removes the selected rows locally rather than
                        // reloading.
                        RemoveSelectItems();
                    }
                }
                else if (requestType == NetRequestTask.ECM_PERSONALCENTER_RECEVIE_SHARE_FILE && success != false)
                {
                    JToken dataValue = reJson["data"];
                    if (dataValue != null && dataValue is JArray)
                    {
                        JArray data = (JArray)dataValue;
                        IEnumerable<JToken> jTokens = data.Children();

                        IEnumerator<JToken> enumerator = jTokens.GetEnumerator();

                        fileInfoList.Clear();
                        while (enumerator.MoveNext())
                        {
                            JToken cur = enumerator.Current;
                            if (cur is JObject || ((JProperty)cur).Value is JObject)
                            {
                                JObject obj = (JObject)cur;
                                NorsarelFileInfo info = new NorsarelFileInfo();
                                info.ObjData = obj;
                                // Received share links are FileLink objects, and Mtime takes
                                // shareTime.
                                info.ObjType = FileObjectType.FileLink;
                                info.Id = Util.objToString(obj["id"]);
                                info.FileType = Util.ObjToInt32(obj["fileType"]);
                                info.FileName = Util.objToString(obj["fileName"]);
                                info.ParentId = Util.objToString(obj["parentId"]);
                                info.FileSize = Util.ObjToInt64(obj["fileSize"]);
                                info.Mtime = Util.objToString(obj["shareTime"]);
                                // hasUpload is read from the nested outerLinkInfo object. A record
                                // without outerLinkInfo makes the chained indexer throw, and the
                                // response ends in the outer catch.
                                info.HasUpload = Util.objToBool(obj["outerLinkInfo"]["hasUpload"]);
                                fileInfoList.Add(info);
                            }
                        }
                        UpdateFileListView();
                    }
                }

                else if (requestType == NetRequestTask.TRANSFER_INNER_CONFIRM)
                {
                    if (success)
                    {
                        // Confirming an inner transfer removes the selected rows locally.
                        RemoveSelectItems();
                    }
                }
                else if (requestType == NetRequestTask.SEARCH_BY_TEXT)     // 5 搜索根据文件名搜素
                {
                    JToken dataValue = reJson["data"];
                    if (dataValue != null && dataValue is JArray)
                    {
                        JArray data = (JArray)dataValue;
                        IEnumerable<JToken> jTokens = data.Children();

                        IEnumerator<JToken> enumerator = jTokens.GetEnumerator();
                        // Hits are collected in a separate list and replace fileInfoList only when
                        // at least one exists. An empty result only shows a message and leaves the
                        // current listing and both path stacks untouched.
                        List<NorsarelFileInfo> sList = new List<NorsarelFileInfo>();
                        while (enumerator.MoveNext())
                        {
                            JToken cur = enumerator.Current;
                            if (cur is JObject || ((JProperty)cur).Value is JObject)
                            {
                                // Each hit wraps its file in "fileObject". The file is parsed from
                                // there, and the wrapper is kept in ObjData.
                                JToken fileObject = cur["fileObject"];
                                NorsarelFileInfo info = parseFileObject((JObject)fileObject);
                                info.ObjType = FileObjectType.SearchFileView;
                                info.ObjData = (JObject)cur;

                                sList.Add(info);
                            }
                        }
                        if (sList.Count > 0)
                        {
                            // Both stacks keep at most one search entry on top. If the top of
                            // pathStack already starts with the search prefix, the previous entry
                            // is popped before the new one is pushed, and both checks read
                            // pathStack. For example, searching "a" and then "b" leaves only
                            // prefix + "b" on top, not "b" above "a". A null top counts as "", so
                            // nothing is popped.
                            if ((pathStack.Top()?.Value as string ?? "").StartsWith("搜索："))
                                pathNameStack.Pop();
                            pathNameStack.Push("搜索：" + Program.UI.MainForm.MainToolbar.GetSearchText());
                            if ((pathStack.Top()?.Value as string ?? "").StartsWith("搜索："))
                                pathStack.Pop();
                            pathStack.Push("搜索：" + Program.UI.MainForm.MainToolbar.GetSearchText());
                            fileInfoList.Clear();
                            // fileInfoList is cleared and then rebound to sList, so the previous
                            // list object is emptied rather than kept.
                            fileInfoList = sList;
                            UpdateFileListView();

                        }
                        else
                        {
                            Util.ShowMessageBox("未能查找到相关信息!", MyMessageBoxIcon.Information, Program.UI.MainForm);
                        }
                    }
                }
                else if (requestType == NetRequestTask.SEARCH_BY_TAG)     // 6 搜索根据标签名搜素
                {
                    JToken dataValue = reJson["data"];
                    if (dataValue != null && dataValue is JArray)
                    {
                        string json = dataValue.ToString();
                        // The data array is deserialized into SearchResultObject items. In the
                        // share-center workspaces, the same array is walked again below to fill
                        // objdata, ownerType and parentId.
                        List<SearchResultObject> list = Newtonsoft.Json.JsonConvert.DeserializeObject<List<SearchResultObject>>(json);
                        WorkSpaceEnum cur = Program.MainController.CurrentWorkspace;
                        if (cur == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE || cur == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER)//私人空间分享中心里的标签查询
                        {
                            JArray data = (JArray)dataValue;
                            IEnumerable<JToken> jTokens = data.Children();

                            IEnumerator<JToken> enumerator = jTokens.GetEnumerator();
                            // i advances for every array element, including skipped ones, so
                            // list[i] stays aligned with the element it was deserialized from.
                            int i = 0;
                            while (enumerator.MoveNext())
                            {
                                JToken cur1 = enumerator.Current;
                                if (cur1 is JObject || ((JProperty)cur1).Value is JObject)
                                {
                                    JToken jsondata = cur1["fileSearchView"];
                                    list[i].objdata = (JObject)jsondata;
                                    //拿fileobject
                                    JToken fileObject = cur1["fileSearchView"]["fileObject"];
                                    JObject f = (JObject)fileObject;
                                    //设置相应字段
                                    list[i].ownerType = Util.objToString(f["ownerType"]);
                                    list[i].parentId = Util.objToString(f["parentId"]);
                                }
                                i++;
                            }
                        }
                        if (list.Count > 0)
                        {
                            // Non-empty results are passed as the argument of
                            // ACTION_SEARCHLABEL_LIST. This branch never touches fileInfoList.
                            Program.MainController.DoAction(ACTIONS.ACTION_SEARCHLABEL_LIST, list);
                        }
                        else
                        {
                            Util.ShowMessageBox("未能查找到相关信息!", MyMessageBoxIcon.Information, Program.UI.MainForm);
                        }
                    }
                }
                else if (requestType == NetRequestTask.COOPERATION_FILE_VIEW_LIST) //查看协作文件夹列表
                {
                    JToken dataValue = reJson["data"];
                    if (dataValue != null && dataValue is JArray)
                    {
                        JArray data = (JArray)dataValue;
                        IEnumerable<JToken> jTokens = data.Children();

                        IEnumerator<JToken> enumerator = jTokens.GetEnumerator();

                        fileInfoList.Clear();
                        while (enumerator.MoveNext())
                        {
                            JToken cur = enumerator.Current;
                            if (cur is JObject || ((JProperty)cur).Value is JObject)
                            {
                                JToken fileObject = cur["fileObject"];

                                // Entries whose fileObject is missing or not an object are skipped
                                // instead of throwing, so only complete entries become
                                // CooperationFileView items.
                                if (fileObject != null && fileObject is JObject)
                                {
                                    NorsarelFileInfo info = parseFileObject((JObject)fileObject);

                                    info.ObjData = (JObject)cur;
                                    info.ObjType = FileObjectType.CooperationFileView;
                                    fileInfoList.Add(info);
                                }

                            }
                        }
                        UpdateFileListView();
                    }
                }
                else if (requestType == NetRequestTask.WORKSPACE) //提交审核
                {
                    // Submitting for audit only shows a success message and does not reload the
                    // view.
                    if (success)
                        Util.ShowMessageBox("提交成功", MyMessageBoxIcon.Success, Program.UI.MainForm);
                }

                else if (requestType == NetRequestTask.WORKSPACE_CONVERT_SAVE) //解压
                {
                    // isZip comes from an optional bool in result[1]. A missing entry means false,
                    // and a value of another type throws in the unboxing cast.
                    bool isZip = false;
                    if (result.Length > 1 && (bool)result[1])
                        isZip = true;

                    string targetPath = Util.GetJsonValue(reJson.Children(), "data");
                    if (!string.IsNullOrEmpty(targetPath))
                    {

                        // Only paths ending in ".zip", compared case-sensitively, are extracted,
                        // and they are extracted into the archive's own directory. The archive is
                        // deleted only when UnZipFile reports success.
                        if (isZip && targetPath.EndsWith(".zip"))
                        {
                            string currentDir = Path.GetDirectoryName(targetPath);
                            string error2;
                            if (Util.UnZipFile(targetPath, currentDir, out error2))
                            {
                                File.Delete(targetPath);
                            }
                        }


                    }

                    // The audit view reloads its data whenever the user is in the
                    // enterprise-library audit workspace, whether or not a path was returned.
                    if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.ENTERPRISE_LIB_AUDIT)
                    {
                        Program.UI.MainForm.EpLibManageView.UpdateData();
                    }
                }
                else if (requestType == NetRequestTask.COMPANY_LIB_FILE_LIST_QUERY)
                {
                    JToken dataValue = reJson["data"];
                    if (dataValue != null && dataValue is JObject)
                    {
                        JObject dataObject = (JObject)dataValue;
                        // Library entries are under data.companyLibViews. Each entry is marked
                        // CompanyLibView with OwnerType "1", and gets its ParentId from
                        // currentParentFile when one is set.
                        JToken companyLibViews = dataObject["companyLibViews"];
                        if (companyLibViews != null && companyLibViews is JArray)
                        {
                            JArray datas = (JArray)companyLibViews;
                            IEnumerable<JToken> jTokens = datas.Children();

                            IEnumerator<JToken> enumerator = jTokens.GetEnumerator();

                            fileInfoList.Clear();
                            while (enumerator.MoveNext())
                            {
                                JToken cur = enumerator.Current;

                                if (cur is JObject || ((JProperty)cur).Value is JObject)
                                {
                                    JObject tempObject = (JObject)cur;

                                    NorsarelFileInfo info = new NorsarelFileInfo();
                                    info.ObjType = FileObjectType.CompanyLibView;
                                    info.ObjData = tempObject;
                                    info.OwnerType = "1";//企业区  1
                                    info.Id = Util.objToString(tempObject["fileId"]);
                                    info.FileType = Util.ObjToInt32(tempObject["fileType"]);
                                    info.FileName = Util.objToString(tempObject["fileName"]);
                                    info.Mtime = Util.objToString(tempObject["mtime"]);
                                    info.FileSize = Util.ObjToInt64(tempObject["fileSize"]);
                                    // Favourite state and nodeType come straight from the library
                                    // record, so later actions can tell library nodes apart
                                    // without parsing ObjData again.
                                    info.IsFavoriteFile = Util.objToBool(tempObject["isFavorite"]);
                                    info.NodeType = Util.ObjToInt32(tempObject["nodeType"]);

                                    if (currentParentFile != null)
                                        info.ParentId = currentParentFile.Id;

                                    fileInfoList.Add(info);
                                }
                            }
                        }

                        // The folder's own "permission" value takes precedence. Only when it is
                        // empty is the response's rootPermission used, and that value also seeds
                        // the menubar's EpLibData.rootPermission when that field is still empty.
                        string oldPermission = currentParentFile.GetStringValueOfJson("permission");//取旧的权限
                        if (string.IsNullOrEmpty(oldPermission))
                        {
                            oldPermission = Util.objToString(dataObject["rootPermission"]);//取新的权限

                            //将最新的权限信息绑定到根目录的auditBtn，上面的回调修改权限，根目录的权限应刷新
                            if (string.IsNullOrEmpty(Program.UI.MainForm.MainMenubar.MenuEpLibFile.EpLibData.rootPermission))
                                Program.UI.MainForm.MainMenubar.MenuEpLibFile.EpLibData.rootPermission = oldPermission;//设置权限
                        }

                        //本地单步设置权限问题  增加多级权限设置 在设置文件扩展信息的回调中将根目录的权限放到data
                        currentParentFile.Tag = oldPermission;

                        currentParentFile.Tag2 = Util.ObjToInt32(dataObject["sendMessageFlag"]);         //设置权限后是否发消息

                        // managerId falls back to the menubar's EpLibData.managerId when the
                        // folder's value is empty or is the literal text "null".
                        string managerId = CurrentParentFile.GetStringValueOfJson("managerId");//取旧的managerId
                        if (string.IsNullOrEmpty(managerId) || string.Equals(managerId, "null"))
                        {
                            managerId = Program.UI.MainForm.MainMenubar.MenuEpLibFile.EpLibData.managerId;   //取新的managerId
                        }
                        // Menu buttons are shown or hidden from the permission stored in Tag a few
                        // lines above, so Tag must be set before this call.
                        Program.UI.MainForm.MainMenubar.MenuEpLibFile.SetBtnVisibleByPermission(currentParentFile.Tag.ToString(), false, 0, managerId);


                        UpdateFileListView();

                        Program.UI.MainForm.EplibDetailPanel.SetEplibDetailData();//自创自定义消息，双击文件夹后需要刷新详情信息
                    }
                }
                else if (requestType == NetRequestTask.FILE_SHARE_DATALIMIT)//审核提交文件前的检查
                {
                    if (success)
                    {
                        // The upload starts only after the data-limit check succeeds, and it uses
                        // the passwd field.
                        UploadFile(passwd);//public   passwd 上一个页面传的
                    }
                }
                else if (requestType == NetRequestTask.COMPANY_LIB_AUDIT_FILE)
                {
                    if (success)
                    {
                        // The success message box shows the server's msg text with no parent form,
                        // and then the view reloads.
                        Util.ShowMessageBox(error, MyMessageBoxIcon.Success, null);
                        UpdateView();
                    }
                }
                else if (requestType == NetRequestTask.COMPANY_LIB_EDIT_FILE)
                {
                    if (success)
                    {
                        // A successful edit conversion shows a fixed success message and reloads
                        // the view.
                        Util.ShowMessageBox("转换成功！", MyMessageBoxIcon.Success, null);
                        UpdateView();
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception from any branch ends here. The request-specific failure message is
                // shown and nothing is rethrown.
                ShowFailedMsg(requestType);
            }
        }
    }
}
