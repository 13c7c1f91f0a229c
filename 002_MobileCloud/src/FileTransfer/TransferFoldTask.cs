/*
 * Moves a whole folder tree on a BackgroundWorker. Upload creates one cloud folder per local
 * directory through the workspace's own endpoint, uploads that directory's files whole with their
 * MD5, then recurses into subdirectories. Download first lists the cloud tree recursively,
 * creating local folders and collecting (fileId, local path) pairs, then fetches the files one by
 * one with one WebClient. After each file the worker reports its name and the counters to the
 * FoldTransferItem view. On completion the status becomes Completed, Pause or Failed; netCallback
 * is told only of success, FTCallback always. Pausing cancels the worker, and Start after a pause
 * runs Upload or Download again from the top.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;

namespace MobileCloud.FileTransfer
{
    /// <summary>Upload (TransferType 1) or download (0) of a whole folder: walks it and moves its files one by one.</summary>
    public class TransferFoldTask : TransferTask
    {
        /// <summary>
        /// Cancellation serves as pause. When started from the UI thread, ProgressChanged and
        /// RunWorkerCompleted run back on that thread, so the view calls need no Invoke.
        /// </summary>
        private readonly BackgroundWorker worker = new BackgroundWorker { WorkerSupportsCancellation = true, WorkerReportsProgress = true };
        private readonly INetCallback netCallback;
        /// <summary>
        /// Null unless SetTaskView got a FoldTransferItem; every UI update checks for null first.
        /// </summary>
        private FoldTransferItem view;

        public int RequestType { get; set; }
        public string FileId { get; set; }
        public WorkSpaceEnum WorkSpace { get; set; }
        public int OtherType { get; set; }
        public string NodeId { get; set; }
        public string ManagerId { get; set; }
        public string Permission { get; set; }
        public string OwnerId { get; set; }
        public string ParentId { get; set; }
        public string ShareId { get; set; }
        public string OtherSiteId { get; set; }
        public string OtherSiteURL { get; set; }
        public string OtherSiteManager { get; set; }
        public string OtherSitePassWd { get; set; }
        public string AuditType { get; set; }
        /// <summary>
        /// Raised on the worker thread and read in ProgressChanged, so the view shows the count at
        /// the moment of each report.
        /// </summary>
        public int CompleteCount { get; private set; }
        public int FileCount { get; private set; }

        public TransferFoldTask(int requestType, int transferType, string parentId, string localPath, INetCallback callback)
        {
            RequestType = requestType;
            TransferType = transferType;
            ParentId = parentId;
            LocalPath = localPath;
            netCallback = callback;
            OwnerId = Program.MainController.UserInfo.UserId;
            // The bool returned by Upload or Download becomes e.Result, which Completed reads to
            // decide success.
            worker.DoWork += (s, e) => e.Result = IsUploadFold() ? Upload() : Download();
            // UserState is the file name passed to ReportProgress just before that file starts.
            worker.ProgressChanged += (s, e) => { if (view != null) { view.SetRunningFileName(e.UserState as string); view.SetFileComplete(CompleteCount, FileCount); } };
            worker.RunWorkerCompleted += Completed;
        }

        public override void SetTaskView(Control taskView) { TaskView = taskView; view = taskView as FoldTransferItem; }
        public override void TaskViewUpdateUI() { if (view != null) view.TaskViewUpdateUI(); }
        /// <summary>
        /// Only pausing is handled; SetPause(false) does nothing, so resuming goes through Start.
        /// </summary>
        public override void SetPause(bool isPause) { if (isPause) worker.CancelAsync(); }

        public override void Start()
        {
            TransferStatus = TransferStatusEnum.Running;
            TaskViewUpdateUI();
            // While the worker is still busy (for example, a pause requested but the current file
            // not yet finished), Start only marks the task Running and does not launch a second
            // run.
            if (!worker.IsBusy) worker.RunWorkerAsync();
        }

        /// <summary>
        /// User identification query text appended to every request URL below.
        /// </summary>
        private string Ids() { return Util.GetUserMustIds(Program.MainController.UserInfo); }

        private bool Upload()
        {
            // Counts every file in the whole tree up front, while UploadFold walks it level by
            // level, so the view can show done/total from the first file on.
            FileCount = Directory.GetFiles(LocalPath, "*", SearchOption.AllDirectories).Length;
            return UploadFold(LocalPath, ParentId);
        }

        /// <summary>
        /// Example: dir C:\a holding x.txt and subfolder b with y.txt. It creates "a" under
        /// parentId, uploads x.txt into it, then creates "b" under a's new id and uploads y.txt.
        /// The first failure returns false all the way up, and nothing after it is sent.
        /// </summary>
        private bool UploadFold(string dir, string parentId)
        {
            // The workspace's own paths and owner, as the new folder (FileViewModel.FileOperations) and UploadFileTask use them.
            bool lib = WorkSpace == WorkSpaceEnum.ENTERPRISE_LIB_FILE_LIST, share = WorkSpace == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE;
            // ownerType is 1 in the enterprise library and 0 elsewhere.
            string owner = "&ownerId=" + OwnerId + "&ownerType=" + (lib ? "1" : "0");
            // The library body names the parent parentNodeId and carries no ownerId; the others
            // send owner data, parentId and, in the share centre, the shareId.
            string body = lib ? "&type=0&parentNodeId=" + parentId + "&path=&ownerType=1" : owner + "&type=0&parentId=" + parentId + "&path=" + (share ? "&shareId=" + ShareId : "");
            JObject r = Parse(WebToolkit.GetWebRequest(Program.UI.BasicUrl + (lib ? "/company/createFile?" : share ? "/fileShare/create?" : "/personalcontrol/create?") + Ids() + "&fileName=" + Util.UrlEncodeUTF8(Path.GetFileName(dir)), body));
            if (r == null || !Util.objToBool(r["success"])) return false;
            // Accepts either a data object with an id or data that is the id itself.
            string foldId = Util.objToString(r["data"] is JObject ? r["data"]["id"] : r["data"]);
            foreach (string f in Directory.GetFiles(dir))
            {
                // Cancellation is checked only between files, so a pause takes effect after the
                // current upload finishes.
                if (worker.CancellationPending) return false;
                worker.ReportProgress(0, Path.GetFileName(f));
                // The MD5 is sent both as hash and, after the machine id, as token.
                string md5 = Util.GetMD5HashFromFile(f);
                string url = Program.UI.BasicUrl + (lib ? "/company/uploadCompanyFile?parentNodeId=" : share ? "/fileShare/upload?shareId=" + ShareId + "&parentId=" : "/personalcontrol/uploadByBreakPos?parentId=") + foldId + owner
                    + "&path=system:root:normal&fileName=" + Util.UrlEncodeUTF8(Path.GetFileName(f)) + "&size=" + new FileInfo(f).Length
                    + "&breakpos=0&hash=" + md5 + "&needReplace=true&needCreateVersion=true" + Ids() + "&token=" + Program.MainController.MachineId + md5;
                // Sends the file to the URL built above; a reply that is not JSON becomes null
                // through Parse and counts as failure.
                JObject u = Parse(FileSyncUtil.UploadData(url, f, ""));
                if (u == null || !Util.objToBool(u["success"])) return false;
                CompleteCount++;
            }
            // Subfolders are handled only after all files of this level, each under the id of the
            // folder just created.
            foreach (string d in Directory.GetDirectories(dir))
                if (!UploadFold(d, foldId)) return false;
            return true;
        }

        // The workspace's own calls, as browsing and a file's download there use them: the library lists by node,
        // a received folder by its FileID (NodeId) under the relation id (FileId).
        private bool Lib() { return WorkSpace == WorkSpaceEnum.ENTERPRISE_LIB_FILE_LIST; }
        /// <summary>
        /// Both received-file workspaces use the FFTShare calls.
        /// </summary>
        private bool Received() { return WorkSpace == WorkSpaceEnum.MYRECEIVE_FILE || WorkSpace == WorkSpaceEnum.MYRECEIVE_FILE_LIST; }

        private bool Download()
        {
            List<KeyValuePair<string, string>> files = new List<KeyValuePair<string, string>>();
            // The root is NodeId when set, otherwise FileId. All listing and local folder creation
            // finish before any download, so FileCount is known before the first file.
            if (!ListFold(string.IsNullOrEmpty(NodeId) ? FileId : NodeId, LocalPath, files)) return false;
            FileCount = files.Count;
            // One WebClient serves all files. An HTTP or disk error throws out of DoWork into
            // e.Error, and Completed then marks the task Failed.
            using (WebClient client = new WebClient())
                foreach (KeyValuePair<string, string> f in files)
                {
                    if (worker.CancellationPending) return false;
                    worker.ReportProgress(0, Path.GetFileName(f.Value));
                    // Received files also pass FileId as fftRelationId; the library downloads use
                    // the signed-in user's id, the others OwnerId.
                    client.DownloadFile(Program.UI.BasicUrl + (Lib() ? "/company/download?ownerId=" + Program.MainController.UserInfo.UserId + "&ownerType=1&fileId=" + f.Key
                        : Received() ? "/FFTShare/download?fileId=" + f.Key + "&fftRelationId=" + FileId + "&versionType=0"
                        : "/personalcontrol/download?ownerId=" + OwnerId + "&ownerType=0&fileId=" + f.Key) + Ids(), f.Value);
                    CompleteCount++;
                }
            return true;
        }

        // Creates the local folders and collects (fileId, local path) of every file below the cloud folder.
        private bool ListFold(string foldId, string dir, List<KeyValuePair<string, string>> files)
        {
            // CreateDirectory does nothing when the folder already exists, so a rerun after a
            // pause keeps the same local tree.
            Directory.CreateDirectory(dir);
            string list = WorkSpace == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE
                ? "/fileShare/getEnterFileShare?otherType=" + OtherType + "&parentId=" + foldId + "&start=0&limit=0&order=fileName&asc=asc&setPermissionStatus=0&shareId=" + ShareId + "&permission=" + Permission
                : Lib() ? "/company/getEnterNewParentFile?nodeId=" + foldId + "&permission=" + Permission + "&auditType=" + AuditType + "&start=0&limit=0&asc=asc&order=fileName&managerId=" + ManagerId
                : Received() ? "/FFTShare/userfilelist?parentId=" + foldId + "&start=-1&limit=-1&order=fileName&asc=asc&fftRelationId=" + FileId
                : (WorkSpace == WorkSpaceEnum.SAFE_BOX_MY_DOCUMENT ? "/secretCabDeploy/getSecretFile?ownerId=" + OwnerId + "&ownerType=3" : "/personalcontrol/userfilelist?ownerId=" + OwnerId + "&ownerType=0")
                    + "&parentId=" + foldId + "&path=system:root:normal&start=-1&limit=-1&order=fileName&asc=asc";
            JObject r = Parse(WebToolkit.GetWebRequest(Program.UI.BasicUrl + list + Ids()));
            // Library replies nest the rows under data.companyLibViews; the other calls return
            // them directly as data.
            JToken rows = r == null ? null : r["data"] is JObject ? r["data"]["companyLibViews"] : r["data"];
            // A missing, unsuccessful or non-array reply at any level stops the whole listing.
            if (r == null || !Util.objToBool(r["success"]) || !(rows is JArray)) return false;
            foreach (JToken t in (JArray)rows)
            {
                string path = Path.Combine(dir, Util.objToString(t["fileName"]));
                // fileType 0 counts as a folder and is listed recursively. The library uses nodeId
                // for folders and fileId for files; the other workspaces use id for both.
                if (Util.ObjToInt32(t["fileType"]) == 0) { if (!ListFold(Util.objToString(t[Lib() ? "nodeId" : "id"]), path, files)) return false; }
                else files.Add(new KeyValuePair<string, string>(Util.objToString(t[Lib() ? "fileId" : "id"]), path));
            }
            return true;
        }

        /// <summary>
        /// Malformed or null text becomes null instead of an exception; JObject.Parse(null) throws,
        /// and that is caught too.
        /// </summary>
        private static JObject Parse(string s) { try { return JObject.Parse(s); } catch (Exception) { return null; } }

        private void Completed(object sender, RunWorkerCompletedEventArgs e)
        {
            // Success needs DoWork to finish without an exception and return true.
            bool ok = e.Error == null && !e.Cancelled && e.Result is bool && (bool)e.Result;
            // DoWork returns false on cancellation without setting e.Cancel, so e.Cancelled stays
            // false. The still-set CancellationPending is what tells a pause apart from a failure.
            TransferStatus = ok ? TransferStatusEnum.Completed : worker.CancellationPending ? TransferStatusEnum.Pause : TransferStatusEnum.Failed;
            TaskViewUpdateUI();
            // The same upload-success request code is sent after downloads as well as uploads.
            if (ok && netCallback != null) netCallback.NetCallback((int)MobileCloud.RequestType.REQUEST_UPLOADFILE_SUCC, "{\"success\":true}", WorkSpace);
            // The manager hears of every finish, whether it succeeded, paused or failed.
            if (FTCallback != null) FTCallback.ActionCallback((int)TransferCallbackActionEnum.COMPLETE, this);
        }
    }
}
