/*
 * Uploads one local file to a server in the background and reports its progress and outcome to a
 * transfer-list row and to callbacks. A caller first runs one of the Execute overloads or Excute,
 * which store the request parameters and build a fresh BackgroundWorker, and then runs Start. For
 * most uploads the worker body picks endpoints from the workspace; for the resume API it uses the
 * stored url. It may ask the server for a matching hash or a resume offset, then sends the file
 * through HttpPostData, either in one multipart POST or, above 5 MiB, in successive blocks of up
 * to 10 MiB. Each block starts at the shared breakPos field, which the server's replies advance.
 * RunWorkerCompleted turns the JSON string left in e.Result into a status, a failure reason and
 * callback calls, while SetPause asks the running worker to stop between chunks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Net;
using System.Threading;
using System.Diagnostics;
using Newtonsoft.Json.Linq;
namespace MobileCloud.FileTransfer
{
    /// <summary>
    /// One instance tracks one file across runs: request parameters and per-run state (breakPos,
    /// startPos, timing) live in fields that the worker thread and the UI-side handlers share,
    /// while TransferStatus, TotalSize, TaskView, RusultType and FTCallback are inherited members
    /// used but not declared here.
    /// </summary>
    public class UploadFileTask : TransferTask
    {
        /// <summary>
        /// Replaced by each Execute overload and by Excute, and used by Start, SetPause,
        /// HttpPostData and the lookup branches, so one of those setup methods must run before
        /// Start or SetPause.
        /// </summary>
        BackgroundWorker backgroundWorker;
        /// <summary>
        /// Receives the raw JSON reply after completion on the success, failure, storage-full and
        /// FFT paths, where it is used without a null check, so the constructor's callBack must not
        /// be null.
        /// </summary>
        INetCallback netCallBack;
        /// <summary>
        /// 上传的请求类型，包括富文本上传附件，论坛上传附件，个人中心上传文件等等
        /// </summary>
        int requestType;
        /// <summary>
        /// RunWorkerCompleted compares this to the FFT request codes to decide whether the reply
        /// goes back under this code or under REQUEST_UPLOADFILE_SUCC.
        /// </summary>
        public int RequestType
        {
            get { return requestType; }
            set { requestType = value; }
        }
        /// <summary>
        /// 文件路径
        /// </summary>
        string filePath;
        /// <summary>
        /// The worker may replace the field with the path of a backup copy when the original is
        /// open elsewhere, so after a run this can differ from LocalPath.
        /// </summary>
        public string FilePath
        {
            get { return filePath; }
            set { filePath = value; }
        }
        /// <summary>
        /// 文件上传地址
        /// </summary>
        string url;
        /// <summary>
        /// Only Execute(string, object) sets the field and only backgroundWorker_DoWork1 posts to
        /// it.
        /// </summary>
        public string Url
        {
            get { return url; }
            set { url = value; }
        }
        /// <summary>
        /// Set only by Execute(string, object); when not null, HttpPostData sends its ToString() as
        /// a form field named userIds ahead of the file part, and when null that part is empty.
        /// </summary>
        object url_data;
        /// <summary>
        /// 文件传输信息类
        /// </summary>
        FileTransferItem fileTransferItem;
        /// <summary>
        /// 文件断点续传的位置
        /// </summary>
        long breakPos;

        /// <summary>
        /// The field defaults to "0"; several endpoints below send it as ownerType, while the
        /// personal-center and share-center upload URLs hard-code their own value.
        /// </summary>
        public string OwnerType
        {
            get { return ownerType; }
            set { ownerType = value; }
        }
        string ownerId;
        public string OwnerId
        {
            get { return ownerId; }
            set { ownerId = value; }
        }
        string parentId;
        public string ParentId
        {
            get { return parentId; }
            set { parentId = value; }
        }
        /// <summary>
        /// Defaults to an empty string through Execute's optional argument and appears only in the
        /// share-center upload URLs.
        /// </summary>
        string shareId;
        public string ShareId
        {
            get { return shareId; }
            set { shareId = value; }
        }
        /// <summary>
        /// Set by Execute or by Excute's path argument and appended to URLs as is, so callers must
        /// pass it ready for a query string.
        /// </summary>
        string parentPath;
        public string ParentPath
        {
            get { return parentPath; }
            set { parentPath = value; }
        }
        string ownerType = "0";
        /// <summary>
        /// userIds through linkType are set only by the ten-argument Execute and read only by the
        /// FFT_FILECREATE branch's request URLs, where uploadPwd is the only one URL-encoded.
        /// </summary>
        string userIds;
        string groupIds;
        string uploadPwd;
        string uploadDate;
        string linkType;
        string readCount;
        string readDate;
        string discuGroupId;//小组空间讨论组的id号
        /// <summary>
        /// Read only by the MYRECEIVE_FILE_LIST branch, which sends it as passWd.
        /// </summary>
        string passwd;//文件传输发送端的文件密码
        /// <summary>
        /// Read only by the MYRECEIVE_FILE_LIST branch.
        /// </summary>
        string fftRelationId;//调用验证码接口返回的唯一编号ID
        /// <summary>
        /// 上传文件对应的工作空间
        /// </summary>
        WorkSpaceEnum uploadWorkSpace;
        /// <summary>
        /// UploadFile branches on this value to choose the endpoints and whether to run a hash
        /// check or break-position lookup first; RunWorkerCompleted passes it on and may make it
        /// the current workspace.
        /// </summary>
        public WorkSpaceEnum UploadWorkSpace
        {
            get { return uploadWorkSpace; }
            set { uploadWorkSpace = value; }
        }
        /// <summary>
        /// Seconds since startTime at the last progress tick, written by HttpPostData on the worker
        /// thread and read by backgroundWorker_ProgressChanged.
        /// </summary>
        double uploadedSecond;
        public double UploadedSecond
        {
            get { return uploadedSecond; }
            set { uploadedSecond = value; }
        }
        /// <summary>
        /// Bytes sent in the current run, computed as packageSize minus startPos, so a resumed run
        /// counts only what it added; set to TotalSize on success.
        /// </summary>
        long uploadedData;
        public long UploadedData
        {
            get { return uploadedData; }
            set { uploadedData = value; }
        }
        /// <summary>
        /// Set at construction and reset by UploadFile after the file opens;
        /// backgroundWorker_DoWork1 does not reset it, so runs through that path measure elapsed
        /// time from the earlier value.
        /// </summary>
        DateTime startTime = DateTime.Now;
        /// <summary>
        /// Offset the current run started from: 0 after the multi-argument Execute overloads,
        /// breakPos after the resume overload, and the server's reported offset after an
        /// enterprise, FFT or personal break-position lookup.
        /// </summary>
        long startPos;
        /// <summary>
        /// 上传和下载会带的标志值，用于处理一些特殊情况
        /// </summary>
        object tag;
        /// <summary>
        /// In the ENTERPRISE_LIB_FILE_LIST branch it is cast to int and compared with two request
        /// codes, so there it must be null or a boxed int; any other type makes the cast throw out
        /// of the worker.
        /// </summary>
        public object Tag
        {
            get { return tag; }
            set { tag = value; }
        }
        string fileId;
        /// <summary>
        /// Used only by the exchange-attachment URL in the enterprise library branch.
        /// </summary>
        public string FileId
        {
            get { return fileId; }
            set { fileId = value; }
        }
        /// <summary>
        /// 上传对方节点Id
        /// </summary>
        public string OtherSiteId { get; set; }
        /// <summary>
        /// 对方节点上传地址
        /// </summary>
        public string OtherSiteURL { get; set; }
        /// <summary>
        /// 对方节点上传管理员帐号
        /// </summary>
        public string OtherSiteManager { get; set; }
        /// <summary>
        /// 对方节点上传管理员密码
        /// </summary>
        public string OtherSitePassWd { get; set; }

        /// <summary>
        /// Only records the inputs and marks the task as an upload; no worker exists yet, so an
        /// Execute overload or Excute has to run before Start.
        /// </summary>
        public UploadFileTask(int requestType, INetCallback callBack, string filePath, WorkSpaceEnum space)
        {
            TransferType = (int)TransferEnum.UP;
            this.requestType = requestType;
            this.netCallBack = callBack;
            this.filePath = filePath;
            // LocalPath keeps the path given here even if filePath is later switched to a backup
            // copy.
            LocalPath = filePath;
            this.uploadWorkSpace = space;
        }

       

        /// <summary>
        /// Creates the row view once and caches it in TaskView; TotalSize is copied at that moment,
        /// so a view made before Execute reads the file length shows the earlier value.
        /// </summary>
        public override Control InstanceView()
        {
            if (TaskView == null)
            {
                fileTransferItem = new FileTransferItem();
                fileTransferItem.SavePath = filePath;
                fileTransferItem.TotalSize = TotalSize;
                fileTransferItem.TaskViewUpdateUI();
                TaskView = fileTransferItem;
            }
            return TaskView;
        }

        /// <summary>
        /// Adopts an existing control; the as-cast leaves fileTransferItem null for any other
        /// control type, after which progress and status updates skip the row while TaskView still
        /// holds the control.
        /// </summary>
        public override void SetTaskView(Control taskView)
        {
            this.TaskView = taskView;
            this.fileTransferItem = taskView as FileTransferItem;
        }

        #region 直接执行上传操作
        /// <summary>
        /// Stores the sharing options that the FFT_FILECREATE branch puts into its URLs, reads the
        /// file length into TotalSize, restarts at offset 0 and wires a new worker to
        /// backgroundWorker_DoWork.
        /// </summary>
        public void Execute(string ownerId, string parentId,string discuGroupId, string userIds, string groupIds, string uploadPwd,
            string uploadDate,string readDate,string readCount, string linkType)
        {
            this.ownerId = ownerId;
            this.userIds = userIds;
            this.parentId = parentId;
            this.discuGroupId = discuGroupId;
            this.groupIds = groupIds;
            this.uploadPwd = uploadPwd;
            this.uploadDate = uploadDate;
            this.readDate = readDate;
            this.readCount = readCount;
            this.linkType = linkType;
            // FileInfo.Length throws when the file does not exist, so a missing file fails here
            // before any worker is built.
            FileInfo fileInfo = new FileInfo(filePath);
            TotalSize = fileInfo.Length;
            startPos = 0;
            // Cancellation and progress must be enabled, because CancelAsync and ReportProgress
            // throw on a worker that does not support them, and SetPause and HttpPostData call
            // both.
            backgroundWorker = new BackgroundWorker();
            backgroundWorker.WorkerSupportsCancellation = true;
            backgroundWorker.WorkerReportsProgress = true;
            backgroundWorker.DoWork += new DoWorkEventHandler(backgroundWorker_DoWork);
            backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker_RunWorkerCompleted);
            backgroundWorker.ProgressChanged += new ProgressChangedEventHandler(backgroundWorker_ProgressChanged);
            // NotBegin marks the task as ready; Start switches it to Running.
            TransferStatus = TransferStatusEnum.NotBegin;
        }

        /// <summary>
        /// Prepares an upload for the workspace-based endpoints in UploadFile; shareId and passwd
        /// default to empty strings when omitted.
        /// </summary>
        public void Execute(string ownerId, string parentId, string ownerType, string parentPath,string shareId="",string passwd="")
        {
            this.ownerId = ownerId;
            this.parentId = parentId;
            this.ownerType = ownerType;
            this.parentPath = parentPath;
            this.shareId = shareId;
            this.passwd = passwd;
            FileInfo fileInfo = new FileInfo(filePath);
            TotalSize = fileInfo.Length;
            TotalSize = fileInfo.Length;
            // startPos is reset but breakPos is not; most UploadFile branches fetch breakPos from
            // the server before sending.
            startPos = 0;
            backgroundWorker = new BackgroundWorker();
            backgroundWorker.WorkerSupportsCancellation = true;
            backgroundWorker.WorkerReportsProgress = true;
            backgroundWorker.DoWork += new DoWorkEventHandler(backgroundWorker_DoWork);
            backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker_RunWorkerCompleted);
            backgroundWorker.ProgressChanged += new ProgressChangedEventHandler(backgroundWorker_ProgressChanged);
            TransferStatus = TransferStatusEnum.NotBegin;
        }
        /// <summary>
        /// 提供断点续传的API使用
        /// </summary>
        public void Execute(string url, object data)
        {
            //记录断点续传的位置
            startPos = breakPos;
            // Unlike the other overloads this reads no file size and sets no TransferStatus, and
            // its worker runs backgroundWorker_DoWork1, which posts to this url instead of
            // building one from the workspace.
            this.url = url;
            url_data = data;
            backgroundWorker = new BackgroundWorker();
            backgroundWorker.WorkerSupportsCancellation = true;
            backgroundWorker.WorkerReportsProgress = true;
            backgroundWorker.DoWork += new DoWorkEventHandler(backgroundWorker_DoWork1);
            backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker_RunWorkerCompleted);
            backgroundWorker.ProgressChanged += new ProgressChangedEventHandler(backgroundWorker_ProgressChanged);

        }

        /// <summary>
        /// 创建文件传输时的文件上传
        /// </summary>
        public void Excute(string fftRelationId, string passwd, string parentId, string path)
        {
            // Excute stores the parameters read by the MYRECEIVE_FILE_LIST branch and leaves
            // TotalSize, startPos and breakPos as they were.
            this.passwd = passwd;
            this.parentId = parentId;
            this.fftRelationId = fftRelationId;
            this.parentPath = path;
            backgroundWorker = new BackgroundWorker();
            backgroundWorker.WorkerSupportsCancellation = true;
            backgroundWorker.WorkerReportsProgress = true;
            backgroundWorker.DoWork += new DoWorkEventHandler(backgroundWorker_DoWork);
            backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker_RunWorkerCompleted);
            backgroundWorker.ProgressChanged += new ProgressChangedEventHandler(backgroundWorker_ProgressChanged);
            TransferStatus = TransferStatusEnum.NotBegin;
        }
        #endregion
        /// <summary>
        /// Sets Running and refreshes the row before launching the worker. RunWorkerAsync throws
        /// when the worker is null or already busy, and either case is caught and shown as a
        /// cancelled task.
        /// </summary>
        public override void Start()
        {
            try
            {
                TransferStatus = TransferStatusEnum.Running;
                TaskViewUpdateUI();
                backgroundWorker.RunWorkerAsync();
            }
            catch (System.Exception e)
            {
                TransferStatus = TransferStatusEnum.Cancelled;
                TaskViewUpdateUI();
            }
        }

        /// <summary>
        /// Runs on the thread the worker reports to and copies the latest timing figures into the
        /// row. UserState is unboxed as long, and every ReportProgress call in this class passes a
        /// long (breakPos, fileInfo.Length or packageSize). Exceptions from the row are swallowed
        /// so they do not leave this handler.
        /// </summary>
        void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                if (fileTransferItem != null)
                {
                    // Truncates to two decimals: 12.3456 seconds becomes 1234 hundredths and then
                    // 12.34.
                    fileTransferItem.ExecuteSecond = ((int)(uploadedSecond * 100)) / 100.0;
                    fileTransferItem.ExecuteSize = uploadedData;
                    fileTransferItem.SetProgressChanged((long)e.UserState, RusultType);
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// 暂停文件传输任务
        /// </summary>
        /// <param name="isPause">是否取消任务</param>
        public override void SetPause(bool isPause)
        {
            // Only true has an effect: CancelAsync sets CancellationPending, which HttpPostData
            // checks after each 100 KiB chunk and answers by setting e.Cancel; false does nothing
            // here.
            if (isPause)
            {
                backgroundWorker.CancelAsync();
            }
        }

        public override void TaskViewUpdateUI()
        {
            // With no row attached the status change stays in TransferStatus alone.
            if (fileTransferItem != null)
            {
                fileTransferItem.TaskViewUpdateUI();
            }
        }

        /// <summary>
        /// Interprets the JSON string the worker left in e.Result. Server messages for not logged
        /// in, storage full and wrong password are handled first and return without touching
        /// TransferStatus. After that, cancellation, an existing Pause, success and failure each
        /// set the status, update the row and trigger a task-list refresh.
        /// </summary>
        void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            //获取返回信息
            bool success = false;
            string msg = "";
            try
            {
                // Reading e.Result throws when the worker was cancelled or threw, and
                // JObject.Parse throws on null or non-JSON text, so all of these cases land in the
                // catch below.
                string result = e.Result as string;
                JObject json = JObject.Parse(result);
                success = Convert.ToBoolean(Util.GetJsonValue(json.Children(), "success"));
                msg = Util.GetJsonValue(json.Children(), "msg");
                if (!string.IsNullOrEmpty(msg) && msg.Equals("未登录"))
                {
                    // A not-logged-in reply hands control to the login state and leaves the task
                    // status unchanged.
                    Program.IMFormCallback.ActionCallback((int)MainPanelState.LoginState.ONLINE_STATE);
                    return;
                }
                //2015-09-19 判断文件上传存储空间不足的情况
                if (!string.IsNullOrEmpty(msg) && msg.Equals("存储空间容量不足，不允许上传"))
                {
                    // The FFT send flow (the FFT upload code from FFT_FILECREATE, or upload by
                    // relation id) gets the storage-full reply through netCallBack with the raw
                    // result; any other upload raises the OVERFLOWSPACESIZE transfer callback
                    // instead.
                    if ((requestType == (int)MobileCloud.RequestType.REQUEST_UPLOAD_FFT_FILE && uploadWorkSpace == WorkSpaceEnum.FFT_FILECREATE) || requestType == (int)MobileCloud.RequestType.REQUEST_UPLOAD_FFTFILE_BYRELATEIONID)
                    {
                        //文件传输的调用逻辑 需要改变系统的激活工作空间，否则当前文件发送列表也会增加一个任务
                        Program.MainController.CurrentWorkspace = uploadWorkSpace;
                        netCallBack.NetCallback(requestType, e.Result);
                    }
                    else
                    {
                        FTCallback.ActionCallback((int)TransferCallBackEnum.OVERFLOWSPACESIZE);
                    }
                    return;
                }
                if (!string.IsNullOrEmpty(msg) && msg.Equals("密码错误"))
                {
                    // Wrong-password replies raise FFT_INVALID_PASSWORD and return before the
                    // failure mapping below.
                    FTCallback.ActionCallback((int)TransferCallBackEnum.FFT_INVALID_PASSWORD);
                    return;
                }
            }
            catch (System.Exception)
            {
                // Cancelled runs arrive here because their e.Result cannot be read: a cancelled
                // worker becomes Pause, and any other exception or unparsable result becomes
                // Cancelled.
                TransferStatus = e.Cancelled ? TransferStatusEnum.Pause : TransferStatusEnum.Cancelled;
                TaskViewUpdateUI();
                FTCallback.ActionCallback((int)TransferCallBackEnum.TASKLIST_AUTOREFRESH);
                return;
            }
            // A cancelled worker keeps Pause if it was already paused and otherwise becomes
            // Cancelled.
            if (e.Cancelled)
            {
                //网络异常下或网络不可用时根据任务状态设置相关状态
                if (TransferStatus == TransferStatusEnum.Pause)
                {
                    TransferStatus = TransferStatusEnum.Pause;
                }
                else
                {
                    TransferStatus = TransferStatusEnum.Cancelled;
                }
                TaskViewUpdateUI();
                //调用上层刷新功能
                FTCallback.ActionCallback((int)TransferCallBackEnum.TASKLIST_AUTOREFRESH);
                return;
            }
            // A status already at Pause, from an earlier completion or from outside this class, is
            // kept, and only the list is refreshed.
            if (TransferStatus == TransferStatusEnum.Pause)
            {
                FTCallback.ActionCallback((int)TransferCallBackEnum.TASKLIST_AUTOREFRESH);
                return;
            }
            // Success comes from the success field of the final reply, so an instant hash match
            // counts the same as a full upload.
            if (success)
            {
                if (fileTransferItem != null)
                {
                    // 1000 is the value passed to SetProgressBarValue for a finished upload.
                    fileTransferItem.SetProgressBarValue(1000);
                }
                // Forces the byte count to the full size so the row shows the whole file even when
                // a resume or hash match skipped sending data.
                uploadedData = TotalSize;
                TransferStatus = TransferStatusEnum.Completed;
                TaskViewUpdateUI();
                // The FFT send flow gets the reply under its own request code after switching the
                // workspace; other uploads report REQUEST_UPLOADFILE_SUCC together with
                // UploadWorkSpace.
                if ((requestType == (int)MobileCloud.RequestType.REQUEST_UPLOAD_FFT_FILE && uploadWorkSpace == WorkSpaceEnum.FFT_FILECREATE) || requestType == (int)MobileCloud.RequestType.REQUEST_UPLOAD_FFTFILE_BYRELATEIONID)
                {
                    //文件传输的调用逻辑 需要改变系统的激活工作空间，否则当前文件发送列表也会增加一个任务
                    Program.MainController.CurrentWorkspace = uploadWorkSpace;
                    netCallBack.NetCallback(requestType, e.Result);
                }
                else
                {
                    netCallBack.NetCallback((int)MobileCloud.RequestType.REQUEST_UPLOADFILE_SUCC, e.Result, UploadWorkSpace);
                }
                // Only the success refresh passes this task along with the refresh code.
                FTCallback.ActionCallback((int)TransferCallBackEnum.TASKLIST_AUTOREFRESH, this);
            }
            else
            {
                // Maps the size and type messages built by the worker's local checks, and any
                // server reply with the same text, to specific reasons; any other message is an
                // unknown failure.
                if (string.Equals(msg, "超出系统限定单文件最大支持"))
                {
                    RusultType = RusultTypeEnum.FailedOutSize;
                }
                else if (string.Equals(msg, "系统限定不支持上传该类型的文件"))
                {
                    RusultType = RusultTypeEnum.FailedOutType;
                }
                else
                {
                    RusultType = RusultTypeEnum.FailedUnknowReason;
                }
                if (fileTransferItem != null)
                {
                    fileTransferItem.ShowFailedReason(RusultType,"");
                }
                // A failed upload is left as Pause rather than Cancelled, and the raw reply still
                // goes to netCallBack under the original request code.
                TransferStatus = TransferStatusEnum.Pause;
                TaskViewUpdateUI();
                FTCallback.ActionCallback((int)TransferCallBackEnum.TASKLIST_AUTOREFRESH);
                netCallBack.NetCallback(requestType, e.Result);
            }

        }

        /// <summary>
        /// Worker body for the resume API. It checks and opens the file and posts from breakPos to
        /// the url given to Execute(string, object): files up to 5 MiB go in one request, larger
        /// ones in blocks of up to 10 MiB, with breakPos advanced by each reply. e.Result ends up
        /// holding either the server's JSON or a local failure JSON with data -1.
        /// </summary>
        void backgroundWorker_DoWork1(object sender, DoWorkEventArgs e)
        {
            // Util.FileLimited runs before any network call, so size and type limits fail at once
            // with a local JSON that RunWorkerCompleted maps to FailedOutSize or FailedOutType.
            FileLimitedType flt = Util.FileLimited(filePath);
            //超出系统规定上传大小的给出提示
            if (flt == FileLimitedType.OUTOFSIZE)
            {
                JObject failJson = new JObject(
                    new JProperty("success", false),
                    new JProperty("msg", "超出系统限定单文件最大支持"),
                    new JProperty("data", -1)
                    );
                e.Result = failJson.ToString();
                return;
            }
            else if (flt == FileLimitedType.UNVALIDFORMAT)
            {
                JObject failJson = new JObject(
                   new JProperty("success", false),
                   new JProperty("msg", "系统限定不支持上传该类型的文件"),
                   new JProperty("data", -1)
                   );
                e.Result = failJson.ToString();
                return;
            }
            //获取文件大小
            FileInfo fileInfo = new FileInfo(filePath);
            // The whole file is hashed before the stream opens, and the literal "Exception" is
            // treated as the hash failure marker.
            string md5 = Util.GetMD5HashFromFile(filePath);
            if (string.Equals(md5, "Exception"))
            {
                JObject failJson = new JObject(
                   new JProperty("success", false),
                   new JProperty("msg", "文件异常"),
                   new JProperty("data", -1)
                   );
                e.Result = failJson.ToString();
                return;
            }
            string fileUrlName = Util.UrlEncodeUTF8(fileInfo.Name);
            FileStream fileStream = null;

            try
            {
                // When the file is held open elsewhere the upload reads a copy in
                // FileViewModel.BackupRoot instead. The copy's path is joined by plain
                // concatenation, so BackupRoot must end with a directory separator. filePath keeps
                // pointing at the copy afterwards, including in HttpPostData's filename header.
                if (Util.FileIsOpened(filePath))
                {
                    //文件已经被打开，需要将文件复制到后台备份目录，然后使用命复制命令的文件表示传输
                    FileInfo ff = new FileInfo(filePath);
                    string randT = System.DateTime.Now.ToString("yyyyMMddhhmmssffff") + ".tmp";
                    filePath = FileViewModel.BackupRoot + ff.Name + randT;
                    ff.CopyTo(filePath);
                }
                // Any failure while copying or opening is reported with the file-in-use message,
                // whatever the actual cause.
                fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
            }
            catch (System.Exception)
            {
                JObject jos = new JObject(
                  new JProperty("success", false),
                  new JProperty("msg", "无法打开文件，可能该文件已被占用"),
                  new JProperty("data", -1)
                  );
                e.Result = jos.ToString();
                return;
            }

            long fileSize = fileStream.Length;
            // 5 * 1024 * 1024 = 5,242,880 bytes; files at or below this go in one request from
            // breakPos to end of file.
            if (fileSize <= 5 * 1024 * 1024)
            {
                long uploadSize;
                // The startPos parameter is stored back into the url field, whereas the block loop
                // below builds a separate urlpos for each request.
                url = url + "&startPos=" + Convert.ToString(breakPos);
                // blockEnd is fileSize here, so HttpPostData reads from breakPos to end of file.
                e.Result = HttpPostData(fileStream, this.url, filePath, fileSize, out uploadSize, sender, e);
            }
            else
            {
                bool success = false;
                // Block target is 10 MiB (10,485,760 bytes) past breakPos, capped by what remains.
                // Example: a 25 MiB file at breakPos 0 first targets 10,485,760; the offset the
                // server then confirms becomes breakPos, and the next target is that offset plus
                // min(10,485,760, remaining).
                int bufferSize = 10 * 1024 * 1024;
                long thelastpos = breakPos + Math.Min(bufferSize, fileSize - breakPos);
                if (thelastpos > fileSize)
                {
                    thelastpos = fileSize;
                }
                string errorMsg = "";
                // Loops while bytes remain. It stops on a success reply, on a reply whose offset
                // disagrees with what was sent, or on a parse or conversion error, and breakPos
                // keeps the last confirmed offset for a later resume.
                while (thelastpos <= fileSize && breakPos < fileSize)
                {
                    long uploadSize;
                    string urlpos = this.url + "&startPos=" + Convert.ToString(breakPos);
                    // HttpPostData reads from breakPos and reports through uploadSize how many
                    // file bytes went into this request.
                    string result = HttpPostData(fileStream, urlpos, filePath, thelastpos, out uploadSize, sender, e);
                    try
                    {
                        JObject json = JObject.Parse(result);
                        bool isSuccess = Convert.ToBoolean(Util.GetJsonValue(json.Children(), "success"));
                        // A success reply ends the loop with that reply as the result.
                        if (isSuccess)
                        {
                            success = true;
                            e.Result = result;
                            break;
                        }
                        else
                        {
                            // A non-success reply carries the server's next offset in data; its
                            // msg is kept in case the loop ends without success.
                            string bp = Util.GetJsonValue(json.Children(), "data");
                            errorMsg = Util.GetJsonValue(json.Children(), "msg");
                            long tempPos = Convert.ToInt64(bp);
                            // Example: breakPos 0 and uploadSize 10,485,760 continue only if data
                            // is 10485760. Any other value ends the loop, including the -1 in
                            // HttpPostData's own failure JSON, which never matches a non-negative
                            // breakPos.
                            if (tempPos == uploadSize + breakPos)
                            {
                                breakPos = tempPos;
                                thelastpos = breakPos + Math.Min(bufferSize, fileSize - breakPos);
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                    catch (System.Exception ex)
                    {
                        // Parse or conversion errors end the loop in the same way as a mismatched
                        // offset.
                        break;
                    }
                }
                if (!success)
                {
                    // The message is the paused text if the worker set e.Cancel, otherwise the
                    // server's last msg, or the terminated text when no msg was received.
                    JObject failJson = new JObject(
                            new JProperty("success", false),
                            new JProperty("msg", e.Cancel ? "上传暂停" : string.IsNullOrEmpty(errorMsg) ? "上传已终止" : errorMsg),
                            new JProperty("data", -1)
                            );
                    e.Result = failJson.ToString();
                }
            }
            // Neither branch above returns early, so the stream is closed here on the success path
            // and on the block-failure path alike.
            fileStream.Close();
        }
        void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // UploadFile's boolean is discarded; RunWorkerCompleted learns the outcome only from
            // e.Result.
            UploadFile(sender, e);
        }
        /// <summary>
        /// 上传文件，根据返回结果中的success字段判断文件是否上传成功
        /// </summary>
        bool UploadFile(object sender, DoWorkEventArgs e)
        {
            // Same local size, type, hash and open checks as backgroundWorker_DoWork1; each
            // failure returns false with a failure JSON in e.Result.
            FileLimitedType flt = Util.FileLimited(filePath);
            //超出系统规定上传大小的给出提示
            if (flt == FileLimitedType.OUTOFSIZE)
            {
                JObject failJson = new JObject(
                    new JProperty("success", false),
                    new JProperty("msg", "超出系统限定单文件最大支持"),
                    new JProperty("data", -1)
                    );
                e.Result = failJson.ToString();
                return false;
            }
            else if (flt == FileLimitedType.UNVALIDFORMAT)
            {
                JObject failJson = new JObject(
                   new JProperty("success", false),
                   new JProperty("msg", "系统限定不支持上传该类型的文件"),
                   new JProperty("data", -1)
                   );
                e.Result = failJson.ToString();
                return false;
            }
            //获取文件大小
            FileInfo fileInfo = new FileInfo(filePath);
            string md5 = Util.GetMD5HashFromFile(filePath);
            if (string.Equals(md5, "Exception"))
            {
                JObject failJson = new JObject(
                   new JProperty("success", false),
                   new JProperty("msg", "文件异常"),
                   new JProperty("data", -1)
                   );
                e.Result = failJson.ToString();
                return false;
            }
            // The UTF-8 URL-encoded file name is used in every request URL built below.
            string fileUrlName = Util.UrlEncodeUTF8(fileInfo.Name);
            FileStream fileStream = null;

            try
            {
                // Same backup-copy step as in backgroundWorker_DoWork1; filePath stays pointed at
                // the copy.
                if (Util.FileIsOpened(filePath))
                {
                    //文件已经被打开，需要将文件复制到后台备份目录，然后使用命复制命令的文件表示传输
                    FileInfo ff = new FileInfo(filePath);
                    string randT = System.DateTime.Now.ToString("yyyyMMddhhmmssffff") + ".tmp";
                    filePath = FileViewModel.BackupRoot + ff.Name + randT;
                    ff.CopyTo(filePath);
                }
                fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
            }
            catch (System.Exception)
            {
                JObject jos = new JObject(
                  new JProperty("success", false),
                  new JProperty("msg", "无法打开文件，可能该文件已被占用"),
                  new JProperty("data", -1)
                  );
                e.Result = jos.ToString();
                return false;
            }
            // Timing restarts here, after hashing and opening, so the elapsed seconds cover the
            // server lookups and the sending only.
            startTime = DateTime.Now;

            // Share-center uploads go to the local server, or to another site when OtherSiteId is
            // set. Either way breakPos is first read from that server's getFileBreakPos through
            // ParseBreakPos, which uses it only from a success reply.
            if (this.uploadWorkSpace == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE)
            {
                //2014-10-16 先获取文件断点续传地址,以便兼容文件共享中心对方节点的文件上传
                string str = "";
                if (string.IsNullOrEmpty(OtherSiteId))
                {
                    // The token is the machine id followed by the file hash, the same form as the
                    // other token parameters in this method.
                    String parmStr = Program.UI.BasicUrl + "/personalcontrol/getFileBreakPos?parentId=" + parentId + "&fileName=" + fileUrlName +
                    Util.GetUserMustIds(Program.MainController.UserInfo) + "&token=" + Program.MainController.MachineId + md5 + "&ownerType=8";
                    string res = WebToolkit.GetWebRequest(parmStr);
                    breakPos = ParseBreakPos(res);
                    str = Program.UI.BasicUrl + "/fileShare/upload?" +
                    "ownerId=" + ownerId + "&ownerType=0&parentId=" + parentId + "&path=system:root:normal&fileName=" + fileUrlName + "&size=" + Convert.ToString(fileInfo.Length)
                    + "&hash=" + md5 + "&needReplace=true&needCreateVersion=true&shareId=" + shareId + Util.GetUserMustIds(Program.MainController.UserInfo) + "&parentPath=" + parentPath +
                    "&token=" + Program.MainController.MachineId + md5;
                }
                else
                {
                    // The other site's manager account and password go as query parameters on both
                    // the lookup and the upload request.
                    String parmStr = OtherSiteURL + "/otherSiteFileShare/getFileBreakPos?parentId=" + parentId + "&fileName=" + fileUrlName +
                  "&ownerType=8" + Util.GetUserMustIds(Program.MainController.UserInfo)
                  + "&siteManager=" + OtherSiteManager + "&sitePassWd=" + OtherSitePassWd + "&token=" + Program.MainController.MachineId + md5;
                    string res = WebToolkit.GetWebRequest(parmStr);
                    breakPos = ParseBreakPos(res);
                    str = OtherSiteURL + "/otherSiteFileShare/upload?" +
                    "ownerId=" + ownerId + "&ownerType=0&parentId=" + parentId + "&path=system:root:normal&fileName=" + fileUrlName + "&size=" + Convert.ToString(fileInfo.Length) +
                    "&hash=" + md5 + "&needReplace=true&needCreateVersion=true&shareId=" +
              shareId +
              Util.GetUserMustIds(Program.MainController.UserInfo) +
               "&parentPath=" + parentPath + "&siteManager=" + OtherSiteManager + "&sitePassWd=" + OtherSitePassWd + "&breakpos=0" +
              "&token=" + Program.MainController.MachineId + md5;
                }

                long fileSize = fileStream.Length;
                // Same 5 MiB single-request versus 10 MiB block split as in
                // backgroundWorker_DoWork1, with str as the base URL and startPos appended per
                // request.
                if (fileSize <= 5 * 1024 * 1024)
                {
                    long uploadSize;
                    str = str + "&startPos=" + Convert.ToString(breakPos);
                    e.Result = HttpPostData(fileStream, str, filePath, fileSize, out uploadSize, sender, e);
                }
                else
                {
                    bool success = false;
                    int bufferSize = 10 * 1024 * 1024;
                    long thelastpos = breakPos + Math.Min(bufferSize, fileSize - breakPos);
                    if (thelastpos > fileSize)
                    {
                        thelastpos = fileSize;
                    }
                    string errorMsg = "";
                    while (thelastpos <= fileSize && breakPos < fileSize)
                    {
                        long uploadSize;
                        string urlpos = str + "&startPos=" + Convert.ToString(breakPos);
                        string result = HttpPostData(fileStream, urlpos, filePath, thelastpos, out uploadSize, sender, e);
                        try
                        {
                            JObject json = JObject.Parse(result);
                            bool isSuccess = Convert.ToBoolean(Util.GetJsonValue(json.Children(), "success"));
                            if (isSuccess)
                            {
                                success = true;
                                e.Result = result;
                                break;
                            }
                            else
                            {
                                string bp = Util.GetJsonValue(json.Children(), "data");
                                errorMsg = Util.GetJsonValue(json.Children(), "msg");
                                long tempPos = Convert.ToInt64(bp);
                                if (tempPos == uploadSize + breakPos)
                                {
                                    breakPos = tempPos;
                                    thelastpos = breakPos + Math.Min(bufferSize, fileSize - breakPos);
                                }
                                else
                                {
                                    break;
                                }
                            }
                        }
                        catch (System.Exception ex)
                        {
                            break;
                        }
                    }
                    // A failed block loop closes the stream and returns false here; success falls
                    // through to the shared close at the end.
                    if (!success)
                    {
                        JObject failJson = new JObject(
                                new JProperty("success", false),
                                new JProperty("msg", e.Cancel ? "上传暂停" : string.IsNullOrEmpty(errorMsg) ? "上传已终止" : errorMsg),
                                new JProperty("data", -1)
                                );
                        e.Result = failJson.ToString();
                        fileStream.Close();
                        return false;
                    }
                }
            }
            else if (this.uploadWorkSpace == WorkSpaceEnum.MYRECEIVE_FILE_LIST)
            {
                //接收任务中文件：（发起人上传）
                long uploadSize;
                // The receive-list upload sends the whole file in one request with no hash check
                // or break-position lookup. startPos carries whatever breakPos the field already
                // holds, and HttpPostData also reads from that offset.
                string str = Program.UI.BasicUrl + "/FFTShare/uploadFileForFFTShare?fftRelationId=" + fftRelationId + "&passWd=" + passwd + "&parentId=" + parentId
                      + "&fileName=" + fileUrlName + "&size=" + Convert.ToString(fileInfo.Length) + "&hash=" + md5 + "&startPos=" + Convert.ToString(breakPos)
                      + "&token=" + Program.MainController.MachineId + md5 + "&parentPath=" + parentPath + Util.GetUserMustIds(Program.MainController.UserInfo);
                e.Result = HttpPostData(fileStream, str, filePath, fileInfo.Length, out uploadSize, sender, e);
            }
            else if (this.uploadWorkSpace == WorkSpaceEnum.COOPERATION_DOING)
            {
                //2015-04-30 协作任务文件的上传处理
                long uploadSize;
                // Cooperation uploads send one request for the whole file, with only the name,
                // user ids and token in the URL.
                String str = Program.UI.BasicUrl + "/cooperation/upload?fileName=" + fileUrlName +
                     Util.GetUserMustIds(Program.MainController.UserInfo) + "&token=" + Program.MainController.MachineId + md5;
                e.Result = HttpPostData(fileStream, str, filePath, fileInfo.Length, out uploadSize, sender, e);
            }
            else if (this.uploadWorkSpace == WorkSpaceEnum.ENTERPRISE_LIB_FILE_LIST)
            {
                // tag chooses between creating an attachment, replacing the attachment identified
                // by fileId, and an ordinary library upload.
                if (tag != null && (int)tag == (int)MobileCloud.RequestType.REQUEST_DOWNLOAD_CREATEFILEATTACH)
                {
                    long uploadSize;
                    // The host file id comes from parentId, and the parent path comes from the
                    // file view's current shown path rather than the parentPath field.
                    string str = Program.UI.BasicUrl + "/company/createFileAttachment?hostFileId=" + parentId + "&fileName=" + fileUrlName +
                      "&size=" + Convert.ToString(fileInfo.Length) +
                      "&type=1&breakpos=" + Convert.ToString(breakPos) +
                      "&hash=" + md5 +
                      "&needReplace=true&needCreateVersion=true" + Util.GetUserMustIds(Program.MainController.UserInfo) +
                      "&parentPath=" + Program.MainController.FileViewModel.GetShowPath() +
                      "&token=" + Program.MainController.MachineId + md5;
                    e.Result = HttpPostData(fileStream, str, filePath, fileInfo.Length, out uploadSize, sender, e);
                }
                else if (tag != null && (int)tag == (int)MobileCloud.RequestType.REQUEST_DOWNLOAD_EXCHANGEFILEATTACH)
                {
                    long uploadSize;
                    String str = Program.UI.BasicUrl + "/company/uploadFileAttachment?fileId=" + fileId + "&fileName=" + fileUrlName +
                    "&size=" + Convert.ToString(fileInfo.Length) + "&hash=" + md5 +
                    "&needReplace=true&needCreateVersion=true&ownerType=" + this.ownerType + "&ownerId=" + ownerId
                    + Util.GetUserMustIds(Program.MainController.UserInfo) + "&parentPath=" + parentPath + "&token=" + Program.MainController.MachineId + md5;
                    e.Result = HttpPostData(fileStream, str, filePath, fileInfo.Length, out uploadSize, sender, e);
                }
                else
                {
                    // Ordinary library uploads read the resume offset from the data field without
                    // checking success.
                    String parmStr = Program.UI.BasicUrl + "/company/getFileBreakPos?parentId=" + this.parentId + "&fileName=" + fileUrlName +
                   Util.GetUserMustIds(Program.MainController.UserInfo) +
                   "&token=" + Program.MainController.MachineId +
                   md5 + "&ownerType=" + this.ownerType;
                    string result = WebToolkit.GetWebRequest(parmStr);
                    // Reset before parsing so that an empty or unparsable reply restarts from 0.
                    breakPos = 0;
                    try
                    {
                        if (!String.IsNullOrEmpty(result))
                        {
                            JObject jo = JObject.Parse(result);
                            string bp = Util.GetJsonValue(jo.Children(), "data");
                            breakPos = Convert.ToInt64(bp);
                            startPos = breakPos;
                            // Moves the row's progress to the resumed offset before any bytes are
                            // sent.
                            backgroundWorker.ReportProgress(1, breakPos);
                        }
                    }
                    catch (System.Exception ex)
                    {
                        breakPos = 0;
                    }
                    long fileSize = fileInfo.Length;
                    // Here the offset travels as breakpos inside the URL rather than as an
                    // appended startPos.
                    if (fileSize <= 5 * 1024 * 1024)
                    {
                        long uploadSize;
                        String str = Program.UI.BasicUrl + "/company/uploadCompanyFile?ownerId=" + ownerId +
                       "&ownerType=" + ownerType +
                       "&parentNodeId=" + parentId +
                       "&fileName="
                       + fileUrlName +
                       "&size="
                       + Convert.ToString(fileInfo.Length) +
                       "&breakpos=" + Convert.ToString(breakPos) +
                       "&hash=" + md5 + "&needReplace=true&needCreateVersion=true"
                       + Util.GetUserMustIds(Program.MainController.UserInfo)
                       + "&parentPath=" + parentPath
                       + "&token=" + Program.MainController.MachineId + md5;
                        e.Result = HttpPostData(fileStream, str, filePath, fileInfo.Length, out uploadSize, sender, e);
                    }
                    else
                    {
                        bool success = false;
                        int bufferSize = 10 * 1024 * 1024;
                        long thelastpos = breakPos + Math.Min(bufferSize, fileSize - breakPos);
                        if (thelastpos > fileSize)
                        {
                            thelastpos = fileSize;
                        }
                        string errorMsg = "";
                        string urlpos = "";
                        // The URL is rebuilt for every block because breakpos inside it must
                        // follow the offset the server last confirmed.
                        while (thelastpos <= fileSize && breakPos < fileSize)
                        {
                            long uploadSize;
                            String str = Program.UI.BasicUrl + "/company/uploadCompanyFile?ownerId=" + ownerId +
                         "&ownerType=" + ownerType +
                         "&parentNodeId=" + parentId +
                         "&fileName="
                         + fileUrlName +
                         "&size="
                         + Convert.ToString(fileInfo.Length) +
                         "&breakpos=" + Convert.ToString(breakPos) +
                         "&hash=" + md5 + "&needReplace=true&needCreateVersion=true"
                         + Util.GetUserMustIds(Program.MainController.UserInfo)
                         + "&parentPath=" + parentPath
                         + "&token=" + Program.MainController.MachineId + md5;
                            urlpos = str;
                            string resultStr = HttpPostData(fileStream, urlpos, filePath, thelastpos, out uploadSize, sender, e);
                            try
                            {
                                JObject json = JObject.Parse(resultStr);
                                bool isSuccess = Convert.ToBoolean(Util.GetJsonValue(json.Children(), "success"));
                                if (isSuccess)
                                {
                                    success = true;
                                    e.Result = resultStr;
                                    break;
                                }
                                else
                                {
                                    string bp = Util.GetJsonValue(json.Children(), "data");
                                    errorMsg = Util.GetJsonValue(json.Children(), "msg");
                                    long tempPos = Convert.ToInt64(bp);
                                    if (tempPos == uploadSize + breakPos)
                                    {
                                        breakPos = tempPos;
                                        thelastpos = breakPos + Math.Min(bufferSize, fileSize - breakPos);
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                            }
                            catch (System.Exception ex)
                            {
                                break;
                            }
                        }
                        // Builds the same paused, server-message or terminated failure JSON as the
                        // other block loops, then closes the stream and returns false.
                        if (!success)
                        {
                            JObject failJson = new JObject(
                                    new JProperty("success", false),
                                    new JProperty("msg", e.Cancel ? "上传暂停" : string.IsNullOrEmpty(errorMsg) ? "上传已终止" : errorMsg),
                                    new JProperty("data", -1)
                                    );
                            e.Result = failJson.ToString();
                            fileStream.Close();
                            return false;
                        }
                    }
                }
            }
            else if (this.uploadWorkSpace == WorkSpaceEnum.FFT_FILECREATE)
            {
                string result = "";
                // An FFT share first sends the hash to the check-code endpoint; a success reply
                // ends the upload without sending file data, and RusultType becomes
                // SecondTransfer.
                string parmStr = Program.UI.BasicUrl + "/FFTShare/createFFTForCheckCode?ownerId=" + ownerId + "&hash=" + md5
               + "&fileName=" + fileUrlName + "&discuGroupId=" + discuGroupId + "&userIds=" + userIds + "&groupIds=" + groupIds + "&uploadPassWd=" + Util.UrlEncodeUTF8(uploadPwd)
               + "&uploadDate=" + uploadDate + "&readDate=" + readDate + "&readCount=" + readCount + "&linkType=" + linkType
               + Util.GetUserMustIds(Program.MainController.UserInfo);
                result = WebToolkit.GetWebRequest(parmStr);
                try
                {
                    if (!String.IsNullOrEmpty(result))
                    {
                        JObject jo = JObject.Parse(result);
                        bool flag = Convert.ToBoolean(Util.GetJsonValue(jo.Children(), "success"));
                        if (flag)
                        {
                            //已存在相同的文件，文件postid和帖子网状路径返回 
                            backgroundWorker.ReportProgress(1, fileInfo.Length);
                            fileStream.Close();
                            e.Result = result;
                            this.RusultType = RusultTypeEnum.SecondTransfer;
                            return true;
                        }
                        //检查是否因为存储空间不足导致无法上传
                        string msg = Util.GetJsonValue(jo.Children(), "msg");
                        // A storage-full reply is returned unchanged so RunWorkerCompleted can
                        // route it. Other non-success replies and parse errors fall through to a
                        // normal upload.
                        if (!String.IsNullOrEmpty(msg) && msg.StartsWith("存储空间容量不足，不允许上传"))
                        {
                            fileStream.Close();
                            e.Result = result;
                            return false;
                        }
                    }
                }
                catch (System.Exception)
                {
                }
                // The offset is looked up from the personal-center endpoint with this task's
                // ownerType and taken from data without a success check.
                string urlStr = Program.UI.BasicUrl + "/personalcontrol/getFileBreakPos?parentId=" + this.parentId + "&fileName=" + fileUrlName + Util.GetUserMustIds(Program.MainController.UserInfo);
                urlStr = urlStr + "&token=" + Program.MainController.MachineId + md5 + "&ownerType=" + ownerType;
                String breakResult = WebToolkit.GetWebRequest(urlStr);
                breakPos = 0;
                try
                {
                    if (!String.IsNullOrEmpty(breakResult))
                    {
                        JObject jo = JObject.Parse(breakResult);
                        string bp = Util.GetJsonValue(jo.Children(), "data");
                        breakPos = Convert.ToInt64(bp);
                        startPos = breakPos;
                        backgroundWorker.ReportProgress(1, breakPos);
                    }
                }
                catch (System.Exception ex)
                {
                    breakPos = 0;
                }



                long fileSize = fileInfo.Length;
                // Same single-request versus block split; each FFT upload URL repeats the sharing
                // options together with the current startPos.
                if (fileSize <= 5 * 1024 * 1024)
                {
                    long uploadSize;
                    string pp = Program.UI.BasicUrl + "/FFTShare/createFFTForUploadFile?ownerId=" + ownerId + "&fileName=" + fileUrlName
                        + "&hash=" + md5 +
                        "&needReplace=true&needCreateVersion=true&startPos=" + Convert.ToString(breakPos) + "&size=" + Convert.ToString(fileInfo.Length) +
                        "&discuGroupId=" + discuGroupId + "&userIds=" + userIds + "&groupIds=" + groupIds + "&uploadPassWd=" + Util.UrlEncodeUTF8(uploadPwd)
                           + "&uploadDate=" + uploadDate + "&readDate=" + readDate + "&readCount=" + readCount + "&linkType=" + linkType
                        + Util.GetUserMustIds(Program.MainController.UserInfo);
                    e.Result = HttpPostData(fileStream, pp, filePath, fileInfo.Length, out uploadSize, sender, e);
                }
                else
                {
                    bool success = false;
                    int bufferSize = 10 * 1024 * 1024;
                    long thelastpos = breakPos + Math.Min(bufferSize, fileSize - breakPos);
                    if (thelastpos > fileSize)
                    {
                        thelastpos = fileSize;
                    }
                    string errorMsg = "";
                    string urlpos = "";
                    // Rebuilt per block so that startPos follows the last confirmed breakPos.
                    while (thelastpos <= fileSize && breakPos < fileSize)
                    {
                        long uploadSize;
                        string pp = Program.UI.BasicUrl + "/FFTShare/createFFTForUploadFile?ownerId=" + ownerId + "&fileName=" + fileUrlName
                       + "&hash=" + md5 +
                        "&needReplace=true&needCreateVersion=true&startPos=" + Convert.ToString(breakPos) + "&size=" + Convert.ToString(fileInfo.Length) +
                        "&discuGroupId=" + discuGroupId + "&userIds=" + userIds + "&groupIds=" + groupIds + "&uploadPassWd=" + Util.UrlEncodeUTF8(uploadPwd)
                           + "&uploadDate=" + uploadDate + "&readDate=" + readDate + "&readCount=" + readCount + "&linkType=" + linkType
                        + Util.GetUserMustIds(Program.MainController.UserInfo);
                        urlpos = pp;
                        string resultStr = HttpPostData(fileStream, urlpos, filePath, thelastpos, out uploadSize, sender, e);
                        try
                        {
                            JObject json = JObject.Parse(resultStr);
                            bool isSuccess = Convert.ToBoolean(Util.GetJsonValue(json.Children(), "success"));
                            if (isSuccess)
                            {
                                success = true;
                                e.Result = resultStr;
                                break;
                            }
                            else
                            {
                                string bp = Util.GetJsonValue(json.Children(), "data");
                                errorMsg = Util.GetJsonValue(json.Children(), "msg");
                                long tempPos = Convert.ToInt64(bp);
                                if (tempPos == uploadSize + breakPos)
                                {
                                    breakPos = tempPos;
                                    thelastpos = breakPos + Math.Min(bufferSize, fileSize - breakPos);
                                }
                                else
                                {
                                    break;
                                }
                            }
                        }
                        catch (System.Exception ex)
                        {
                            break;
                        }
                    }
                    if (!success)
                    {
                        JObject failJson = new JObject(
                                new JProperty("success", false),
                                new JProperty("msg", e.Cancel ? "上传暂停" : string.IsNullOrEmpty(errorMsg) ? "上传已终止" : errorMsg),
                                new JProperty("data", -1)
                                );
                        e.Result = failJson.ToString();
                        fileStream.Close();
                        return false;
                    }
                }

            }
            else
            {
                //包括个人中心和保险箱
                string str = "";
                // The hash-check endpoint and the ownerType it sends (0, 3 or 6) depend on the
                // workspace; a workspace other than these three leaves str empty.
                if (this.uploadWorkSpace == WorkSpaceEnum.PERSONAL_CENTER_MY_DOCUMENT)
                {
                    str = Program.UI.BasicUrl + "/personalcontrol/checkHashCode?ownerId=" + ownerId
                    + "&ownerType=0&parentId=" + parentId + "&parentPath=" + parentPath + "&size="
                    + Convert.ToString(fileInfo.Length) + "&fileName=" + fileUrlName + "&hash=" + md5
                    + Util.GetUserMustIds(Program.MainController.UserInfo);
                }
                else if (uploadWorkSpace == WorkSpaceEnum.SAFE_BOX_MY_DOCUMENT)
                {
                    str = Program.UI.BasicUrl + "/secretCabFile/checkHashCode?ownerId=" + ownerId
                    + "&ownerType=3&parentId=" + parentId + "&parentPath=" + parentPath + "&size="
                    + Convert.ToString(fileInfo.Length) + "&fileName=" + fileUrlName + "&hash=" + md5
                    + Util.GetUserMustIds(Program.MainController.UserInfo);
                }
                //2014-03-04日灾备方案调整，文件传输相关请求，新增了file中间服务
                else if (uploadWorkSpace == WorkSpaceEnum.TRANSFER_FFT_FILE)
                {
                    str = Program.UI.BasicUrl + "/share/checkHashCode?ownerId=" + ownerId
                    + "&ownerType=6&parentId=" + parentId + "&parentPath=" + parentPath + "&size="
                    + Convert.ToString(fileInfo.Length) + "&fileName=" + fileUrlName + "&hash=" + md5
                    + Util.GetUserMustIds(Program.MainController.UserInfo);
                }

                //方法调用返回可能为null
                String result = WebToolkit.GetWebRequest(str);
                try
                {
                    if (!String.IsNullOrEmpty(result))
                    {
                        JObject jo = JObject.Parse(result);
                        bool flag = Convert.ToBoolean(Util.GetJsonValue(jo.Children(), "success"));
                        // A hash match ends the upload without posting bytes: progress jumps to
                        // the full length and RusultType becomes SecondTransfer.
                        if (flag)
                        {
                            backgroundWorker.ReportProgress(1, fileInfo.Length);
                            fileStream.Close();
                            e.Result = result;
                            this.RusultType = RusultTypeEnum.SecondTransfer;
                            return true;
                        }
                        //检查是否因为存储空间不足导致无法上传
                        string msg = Util.GetJsonValue(jo.Children(), "msg");
                        // A storage-full reply is returned unchanged; other non-success replies
                        // continue to the break-position lookup.
                        if (!String.IsNullOrEmpty(msg) && msg.StartsWith("存储空间容量不足，不允许上传"))
                        {
                            fileStream.Close();
                            e.Result = result;
                            return false;
                        }
                    }
                }
                catch (System.Exception)
                {
                }
                // Same personal-center break-position lookup as in the FFT branch, with the offset
                // taken from data and the row moved to it.
                string urlStr = Program.UI.BasicUrl + "/personalcontrol/getFileBreakPos?parentId=" + this.parentId + "&fileName=" + fileUrlName + Util.GetUserMustIds(Program.MainController.UserInfo);
                urlStr = urlStr + "&token=" + Program.MainController.MachineId + md5 + "&ownerType=" + ownerType;
                String breakResult = WebToolkit.GetWebRequest(urlStr);
                breakPos = 0;
                try
                {
                    if (!String.IsNullOrEmpty(breakResult))
                    {
                        JObject jo = JObject.Parse(breakResult);
                        string bp = Util.GetJsonValue(jo.Children(), "data");
                        breakPos = Convert.ToInt64(bp);
                        startPos = breakPos;
                        backgroundWorker.ReportProgress(1, breakPos);
                    }
                }
                catch (System.Exception ex)
                {
                    breakPos = 0;
                }
                long fileSize = fileInfo.Length;
                if (fileSize <= 5 * 1024 * 1024)
                {
                    long uploadSize;
                    str = "";
                    // Upload endpoint by workspace: the personal center and its label view send
                    // ownerType 0, while the safe box and transfer endpoints send the task's
                    // ownerType.
                    if (uploadWorkSpace == WorkSpaceEnum.PERSONAL_CENTER_MY_DOCUMENT || uploadWorkSpace == WorkSpaceEnum.PERSONAL_CENTER_MY_LABEL)
                    {
                        str = Program.UI.BasicUrl + "/personalcontrol/uploadByBreakPos?" +
                     "ownerId=" + ownerId + "&ownerType=0&parentId=" + parentId + "&path=system:root:normal&fileName=" + fileUrlName + "&size=" + Convert.ToString(fileInfo.Length)
                     + "&breakpos=" + Convert.ToString(breakPos)
                     + "&hash=" + md5 + "&needReplace=true&needCreateVersion=true" + Util.GetUserMustIds(Program.MainController.UserInfo) + "&parentPath=" + parentPath +
                     "&token=" + Program.MainController.MachineId + md5;
                    }
                    else if (uploadWorkSpace == WorkSpaceEnum.SAFE_BOX_MY_DOCUMENT || uploadWorkSpace == WorkSpaceEnum.SAFE_BOX_MY_LABEL)
                    {
                        str = Program.UI.BasicUrl + "/secretCabFile/uploadSafeCab?" +
                   "ownerId=" + ownerId + "&ownerType=" + ownerType + "&parentId=" + parentId + "&path=system:root:normal&fileName=" + fileUrlName + "&size=" + Convert.ToString(fileInfo.Length) +
                   "&breakpos=" + Convert.ToString(breakPos)
                   + "&hash=" + md5 + "&needReplace=true&needCreateVersion=true" + Util.GetUserMustIds(Program.MainController.UserInfo) +
                    "&parentPath=" + parentPath + "&token=" + Program.MainController.MachineId + md5;
                    }
                    else if (uploadWorkSpace == WorkSpaceEnum.TRANSFER_FFT_FILE)
                    {
                        str = Program.UI.BasicUrl + "/share/uploadShareFile?ownerId=" + ownerId + "&ownerType=" + ownerType + "&parentId=" + parentId + "&path=system:root:normal&fileName=" + fileUrlName + "&size=" + Convert.ToString(fileInfo.Length) +
                 "&breakpos=" + Convert.ToString(breakPos)
                 + "&hash=" + md5 + "&needReplace=true&needCreateVersion=true" + Util.GetUserMustIds(Program.MainController.UserInfo) +
                  "&parentPath=" + parentPath + "&token=" + Program.MainController.MachineId + md5;
                    }
                    // Whole-file request from breakPos; the offset also travels in the URL as
                    // breakpos.
                    e.Result = HttpPostData(fileStream, str, filePath, fileInfo.Length, out uploadSize, sender, e);
                }
                else
                {
                    bool success = false;
                    int bufferSize = 10 * 1024 * 1024;
                    long thelastpos = breakPos + Math.Min(bufferSize, fileSize - breakPos);
                    if (thelastpos > fileSize)
                    {
                        thelastpos = fileSize;
                    }
                    string errorMsg = "";
                    string urlpos = "";
                    // The endpoint is chosen again for each block so that its breakpos parameter
                    // matches the current offset.
                    while (thelastpos <= fileSize && breakPos < fileSize)
                    {
                        long uploadSize;
                        if (this.uploadWorkSpace == WorkSpaceEnum.PERSONAL_CENTER_MY_DOCUMENT || this.uploadWorkSpace == WorkSpaceEnum.PERSONAL_CENTER_MY_LABEL)
                        {
                            str = Program.UI.BasicUrl + "/personalcontrol/uploadByBreakPos?" +
                         "ownerId=" + ownerId + "&ownerType=0&parentId=" + parentId + "&path=system:root:normal&fileName=" + fileUrlName + "&size=" + Convert.ToString(fileInfo.Length)
                         + "&breakpos=" + Convert.ToString(breakPos)
                         + "&hash=" + md5 + "&needReplace=true&needCreateVersion=true" + Util.GetUserMustIds(Program.MainController.UserInfo) + "&parentPath=" + parentPath +
                         "&token=" + Program.MainController.MachineId + md5;
                        }
                        else if (this.uploadWorkSpace == WorkSpaceEnum.SAFE_BOX_MY_DOCUMENT || this.uploadWorkSpace == WorkSpaceEnum.SAFE_BOX_MY_LABEL)
                        {
                            str = Program.UI.BasicUrl + "/secretCabFile/uploadSafeCab?" +
                       "ownerId=" + ownerId + "&ownerType=" + ownerType + "&parentId=" + parentId + "&path=system:root:normal&fileName=" + fileUrlName + "&size=" + Convert.ToString(fileInfo.Length) +
                       "&breakpos=" + Convert.ToString(breakPos)
                       + "&hash=" + md5 + "&needReplace=true&needCreateVersion=true" + Util.GetUserMustIds(Program.MainController.UserInfo) +
                        "&parentPath=" + parentPath + "&token=" + Program.MainController.MachineId + md5;
                        }
                        //2014-03-04日灾备方案调整，文件传输相关请求，新增了file中间服务
                        else if (uploadWorkSpace == WorkSpaceEnum.TRANSFER_FFT_FILE)
                        {
                            str = Program.UI.BasicUrl + "/share/uploadShareFile?ownerId=" + ownerId + "&ownerType=" + ownerType + "&parentId=" + parentId + "&path=system:root:normal&fileName=" + fileUrlName + "&size=" + Convert.ToString(fileInfo.Length) +
                             "&breakpos=" + Convert.ToString(breakPos)
                             + "&hash=" + md5 + "&needReplace=true&needCreateVersion=true" + Util.GetUserMustIds(Program.MainController.UserInfo) +
                              "&parentPath=" + parentPath + "&token=" + Program.MainController.MachineId + md5;
                        }
                        urlpos = str;
                        string resultStr = HttpPostData(fileStream, urlpos, filePath, thelastpos, out uploadSize, sender, e);
                        try
                        {
                            JObject json = JObject.Parse(resultStr);
                            bool isSuccess = Convert.ToBoolean(Util.GetJsonValue(json.Children(), "success"));
                            if (isSuccess)
                            {
                                success = true;
                                e.Result = resultStr;
                                break;
                            }
                            else
                            {
                                string bp = Util.GetJsonValue(json.Children(), "data");
                                errorMsg = Util.GetJsonValue(json.Children(), "msg");
                                long tempPos = Convert.ToInt64(bp);
                                // The block is confirmed only when the server's offset equals
                                // breakPos plus the bytes just sent; otherwise the loop ends with
                                // breakPos kept.
                                if (tempPos == uploadSize + breakPos)
                                {
                                    breakPos = tempPos;
                                    thelastpos = breakPos + Math.Min(bufferSize, fileSize - breakPos);
                                }
                                else
                                {
                                    break;
                                }
                            }
                        }
                        catch (System.Exception ex)
                        {
                            break;
                        }
                    }
                    if (!success)
                    {
                        JObject failJson = new JObject(
                                new JProperty("success", false),
                                new JProperty("msg", e.Cancel ? "上传暂停" : string.IsNullOrEmpty(errorMsg) ? "上传已终止" : errorMsg),
                                new JProperty("data", -1)
                                );
                        e.Result = failJson.ToString();
                        fileStream.Close();
                        return false;
                    }
                }
            }
            // Shared close for the paths that did not return early; the hash-match and
            // storage-full returns close the stream themselves.
            fileStream.Close();
            try
            {
                // Re-derives the boolean from the success field of e.Result.
                string result = e.Result as string;
                JObject json = JObject.Parse(result);
                return Convert.ToBoolean(Util.GetJsonValue(json.Children(), "success"));
            }
            catch (System.Exception ex)
            {
            }
            return true;
        }
        /// <summary>
        /// Builds one multipart/form-data body in memory: an optional userIds field, a file part
        /// named Filedata holding file bytes from breakPos, and the closing boundary. It then
        /// streams the body to url with throttling, cancellation checks and progress reports. It
        /// returns the server's reply text, or a failure JSON with data -1 and needUploadSize 0 if
        /// anything throws, and it reads breakPos without changing it.
        /// </summary>
        string HttpPostData(FileStream fileStream, String url, string filePath, long blockEnd, out long needUploadSize, object sender, DoWorkEventArgs e)
        {
            HttpWebResponse response = null;
            HttpWebRequest request = null;
            string result;
            try
            {
                request = (HttpWebRequest)WebRequest.Create(url);
                // The boundary is made unique per request from the current tick count in
                // hexadecimal.
                string boundary = "---------------" + DateTime.Now.Ticks.ToString("x");
                byte[] itemBoundaryBytes = Encoding.ASCII.GetBytes("--" + boundary + "\r\n");
                string itemFormat = string.Empty;
                string itemData = string.Empty;
                if (url_data != null)
                {
                    // The format string starts with its own boundary line, so the
                    // itemBoundaryBytes written next open the file part.
                    itemFormat = "--" + boundary
                        + "\r\nContent-Disposition: form-data; name=\"{0}\"\r\n\r\n{1}\r\n";
                    itemData = string.Format(itemFormat, "userIds", url_data.ToString());
                }
                byte[] userIdsData = Encoding.UTF8.GetBytes(itemData);

                String endString = "\r\n--" + boundary + "--\r\n"; ;
                byte[] endBytes = System.Text.Encoding.UTF8.GetBytes(endString);

                request.Method = "POST";
                // Timeout is in milliseconds: 3,000,000 ms is 50 minutes for getting the request
                // stream and the response.
                request.Timeout = 3000000;
                request.ContentType = "multipart/form-data; boundary=" + boundary;

                // filePath goes into the filename header as is, so a backup copy's path is what
                // the request carries.
                string fileInfoStr = string.Format("Content-Disposition: form-data; name=\"{0}\"; filename=\"{1}\"\r\nContent-Type: application/octet-stream\r\n\r\n", "Filedata", filePath);
                byte[] fileInfos = System.Text.Encoding.UTF8.GetBytes(fileInfoStr);

                // Capacity for the buffer: all header and boundary bytes plus blockEnd - breakPos
                // file bytes. Example: blockEnd 10,485,760 at breakPos 0 reserves about 10 MiB
                // plus a few hundred bytes. The single-request branches buffer the entire
                // remaining file this way.
                long needLen = userIdsData.Length + itemBoundaryBytes.Length + fileInfos.Length + (blockEnd - breakPos) + endBytes.Length;
                MemoryStream tempStream = new MemoryStream((int)(needLen));
                tempStream.Write(userIdsData, 0, userIdsData.Length);
                tempStream.Write(itemBoundaryBytes, 0, itemBoundaryBytes.Length);
                tempStream.Write(fileInfos, 0, fileInfos.Length);
                // Seeks to the shared breakPos, so each body starts at the last confirmed offset.
                fileStream.Position = breakPos;
                int bufferSize = 1024 * 4;
                byte[] buffer = new byte[bufferSize];
                needUploadSize = 0;
                int size;
                // Copies 4 KiB reads until end of file or until the count passes blockEnd -
                // breakPos. The check comes after each read, so a block can carry up to one buffer
                // more than the target, and needUploadSize reports the actual count.
                while ((size = fileStream.Read(buffer, 0, bufferSize)) != 0 && needUploadSize <= blockEnd - breakPos)
                {
                    tempStream.Write(buffer, 0, size);
                    needUploadSize = needUploadSize + size;
                }
                tempStream.Write(endBytes, 0, endBytes.Length);
                // ContentLength comes from the finished buffer, so the bytes written to the
                // request must match it.
                request.ContentLength = tempStream.Length;

                Stream requestStream = request.GetRequestStream();

                tempStream.Position = 0;
                int bufferSize1 = 1024 * 100;
                byte[] buffer1 = new byte[bufferSize1];
                // packageSize starts at breakPos and adds every body byte written, headers and
                // boundaries included, so the reported position runs slightly ahead of the file
                // offset.
                long packageSize = breakPos;
                // Throttle of about NetLimitSpeed bytes per 500 ms window, plus the chunk that
                // crosses it. Example: with 204,800 and 100 KiB chunks, two chunks fill the
                // window, and if they took 120 ms the thread sleeps 380 ms. A value of 0 or less
                // makes every chunk wait out its window.
                int theNetLimitSpeed = Program.MainController.NetLimitSpeed;
                int tSecondSize = 0;
                Stopwatch sw1 = new Stopwatch();//用于sleep间隔的计时
                Stopwatch sw = new Stopwatch();//用于数据传输进度的反馈
                sw1.Start();
                sw.Start();

                // The next chunk is read before the throttle and progress checks, so size1 <= 0
                // means the last chunk has just gone.
                int size1 = tempStream.Read(buffer1, 0, bufferSize1);
                while (size1 > 0)
                {
                    requestStream.Write(buffer1, 0, size1);
                    packageSize = packageSize + size1;
                    tSecondSize = tSecondSize + size1;
                    size1 = tempStream.Read(buffer1, 0, bufferSize1);
                    //如果计时间隔内传输的网络包超过了预计的大小，需等待剩余的时间
                    if (tSecondSize >= theNetLimitSpeed)
                    {
                        int shengyu = (int)sw1.ElapsedMilliseconds;
                        if (500 - shengyu > 0)
                        {
                            Thread.Sleep(500 - shengyu);
                        }
                        tSecondSize = 0;
                        sw1.Reset();
                        sw1.Start();
                    }

                    //发送取消事件，并立即返回
                    if (backgroundWorker.CancellationPending)
                    {
                        // e.Cancel marks the run as cancelled for RunWorkerCompleted and for the
                        // callers' paused message; the closing boundary is written at once and
                        // sending stops.
                        e.Cancel = true;
                        requestStream.Write(endBytes, 0, endBytes.Length);
                        break;
                    }
                    // Progress is reported at most about once per second, plus once after the
                    // final chunk.
                    if (sw.ElapsedMilliseconds >= 1000 || size1 <= 0)
                    {
                        TimeSpan theTimeSpan = System.DateTime.Now - startTime;
                        uploadedSecond = theTimeSpan.TotalSeconds;
                        // Counts from startPos, where this run or its lookup began, not from zero.
                        uploadedData = packageSize - startPos;
                        backgroundWorker.ReportProgress(1, packageSize);
                        sw.Reset();
                        sw.Start();
                    }
                }
                if (sw1.IsRunning)
                {
                    sw1.Stop();
                }
                if (sw.IsRunning)
                {
                    sw.Stop();
                }
                // Closing the request stream ends the body; GetResponse then waits for the
                // server's reply.
                requestStream.Close();
                response = (HttpWebResponse)request.GetResponse();
                using (StreamReader sr = new StreamReader(response.GetResponseStream(), Encoding.GetEncoding("utf-8")))
                {
                    result = sr.ReadToEnd();
                }
            }
            catch (System.Exception ex)
            {
                // Any exception becomes a failure JSON, with the paused text when e.Cancel was
                // set; its zero needUploadSize and -1 data end the callers' block loops.
                needUploadSize = 0;
                String message = "";
                if (e.Cancel)
                {
                    message = "上传暂停";

                }
                else
                {
                    message = "上传终止";
                }
                JObject failJson = new JObject(
                        new JProperty("success", false),
                        new JProperty("msg", message),
                        new JProperty("data", -1)
                        );
                result = failJson.ToString();
            }
            finally
            {
                // The response is closed and the request aborted on every path, success or
                // failure.
                if (response != null)
                {
                    response.Close();
                }
                if (request != null)
                {
                    request.Abort();
                }
            }
            return result;
        }
        /// <summary>
        /// Reads a resume offset from a break-position reply, using data only when success is true.
        /// An empty reply, a false success or any parse or conversion error gives 0, which means
        /// upload from the start.
        /// </summary>
        long ParseBreakPos(string response)
        {
            long breakPos = 0;
            try
            {
                if (!String.IsNullOrEmpty(response))
                {
                    JObject jo = JObject.Parse(response);
                    bool flag = Convert.ToBoolean(Util.GetJsonValue(jo.Children(), "success"));
                    if (flag)
                    {
                        string bp = Util.GetJsonValue(jo.Children(), "data");
                        breakPos = Convert.ToInt64(bp);
                    }
                }
            }
            catch (System.Exception ex)
            {
                breakPos = 0;
            }
            return breakPos;
        }
    }
}
