/*
 * Downloads one file over HTTP on a BackgroundWorker, either as a single response or as a series
 * of sized chunk requests that can resume from a partial file. Bytes go into a temporary file
 * named savePath plus a timeCount suffix. The temp file is checked for size (and hash in chunked
 * mode) and then moved onto savePath. DownloadFile returns a small JSON string with success, msg
 * and data, which the completion handler parses to set the task status, update the transfer view
 * and the list icon, and fire the callbacks. Callers must call Execute before Start, because
 * Execute builds the worker that Start runs.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using System.Net;
using System.Threading;
using System.Diagnostics;
using Newtonsoft.Json.Linq;
using System.IO;


namespace MobileCloud.FileTransfer
{
    /// <summary>
    /// Download task. The worker thread fills breakPos, totalSize, executeData and executeSecond
    /// while it reads. The UI-side progress and completion handlers then read those same fields.
    /// </summary>
    public class DownloadFileTask : TransferTask
    {
        private BackgroundWorker backgroundWorker;
        private INetCallback netCallBack;
        /// <summary>
        /// Offset sent as startPos for the next chunk request. On resume it starts at the temp
        /// file's length; otherwise it starts at 0. After each request it grows by the chunk size,
        /// not by the bytes actually received.
        /// </summary>
        private long breakPos = 0;
        private bool ifBreakTransfer = false;
        private int requestType;
        private string url;
        private string savePath;
        private long totalSize = 0;
        private FileTransferItem fileTransferItem;
        private double executeSecond = 0;
        /// <summary>
        /// Bytes written so far and elapsed seconds. The download loop writes them and
        /// ProgressChanged copies them to the view.
        /// </summary>
        private long executeData = 0;
        private bool isZip = false;
        private string md5 = "";
        /// <summary>
        /// True when Execute got no positive size. SetTaskSize then keeps pushing sizes until a
        /// positive totalSize arrives from the response headers.
        /// </summary>
        private bool needUpdateFilesize = false;
        private NorsarelFileInfo norsarelFileInfo;
        /// <summary>
        /// Suffix appended to savePath to name the temp file. When non-empty at DownloadFile, an
        /// existing file with that suffix is resumed.
        /// </summary>
        private string timeCount = "";

        public bool IfBreakTransfer
        {
            get { return ifBreakTransfer; }
            set { ifBreakTransfer = value; }
        }

        public int RequestType
        {
            get { return requestType; }
            set { requestType = value; }
        }

        public string Url
        {
            get { return url; }
            set { url = value; }
        }

        public string SavePath
        {
            get { return savePath; }
            set { savePath = value; }
        }

        public long TotalSize1
        {
            get { return totalSize; }
            set { totalSize = value; }
        }

        public double ExecuteSecond
        {
            get { return executeSecond; }
            set { executeSecond = value; }
        }

        public long ExecuteData
        {
            get { return executeData; }
            set { executeData = value; }
        }

        public bool IsZip
        {
            get { return isZip; }
            set { isZip = value; }
        }
        
        public string Md5
        {
            get { return md5; }
            set
            {
                md5 = value;
            }
        }
        public Object Tag
        {
            get;
            set;
        }

        public WorkSpaceEnum DownloadWorkSpace
        {
            get;
            set;
        }

        public NorsarelFileInfo NorsarelFileInfo
        {
            get { return norsarelFileInfo; }
            set { norsarelFileInfo = value; }
        }

        /// <summary>
        /// The request type and callback are only used on success, where NetCallback receives the
        /// parsed result, isZip and Tag.
        /// </summary>
        public DownloadFileTask(int requestType, INetCallback callBack)
        {
            TransferType = FileTransfer.TransferTypeEnum.Download;
            this.requestType = requestType;
            netCallBack = callBack;
        }

       /// <summary>
       /// Creates the FileTransferItem view lazily on first call, seeded with the current path and
       /// size, and reuses it afterwards.
       /// </summary>
       public override Control InstanceView()
        {
            if (TaskView == null)
            {
                fileTransferItem = new FileTransferItem();
                fileTransferItem.SavePath = savePath;
                fileTransferItem.TotalSize = totalSize;
                fileTransferItem.TaskViewUpdateUI();
                TaskView = fileTransferItem;
            }
            return TaskView;
        }

        /// <summary>
        /// Accepts a view built elsewhere. fileTransferItem stays null if the control is not a
        /// FileTransferItem, so every later view update is skipped.
        /// </summary>
        public override void SetTaskView(Control taskView)
        {
            this.TaskView = taskView;
            this.fileTransferItem = taskView as FileTransferItem;
        }

        /// <summary>
        /// Stores the download parameters and wires up a new BackgroundWorker but does not start
        /// it. Passing a non-empty timeCount makes DownloadFile look for savePath+timeCount to
        /// resume.
        /// </summary>
        public void Execute(string url, string savePath, long totalSize, string md5 = "",bool ifBreakTransfer =false, string timeCount="")
        {
            this.savePath = savePath;
            LocalPath = savePath;
            this.timeCount = timeCount;
            this.url = url;
            this.ifBreakTransfer = ifBreakTransfer;
            // Treats "null" or "NULL" the same as an empty hash, so the first chunk request sends
            // an empty hash parameter.
            if (string.IsNullOrEmpty(md5) || string.Equals(md5, "null") || string.Equals(md5, "NULL"))
            {
                md5 = "";
            }
            this.md5 = md5;
            this.totalSize = totalSize;
            // A size of 0 or less means unknown. Example: Execute(url, path, 0) sets
            // needUpdateFilesize, and the real size is taken later from the response headers.
            needUpdateFilesize = totalSize <= 0;
            
            // A fresh worker each call, so handlers from an earlier Execute stay on the old worker
            // and are not attached twice.
            backgroundWorker = new BackgroundWorker();
            backgroundWorker.WorkerSupportsCancellation = true;
            backgroundWorker.WorkerReportsProgress = true;
            backgroundWorker.DoWork += backgroundWorker_DoWork;
            backgroundWorker.RunWorkerCompleted += backgroundWorker_RunWorkerCompleted;
            backgroundWorker.ProgressChanged += backgroundWorker_ProgressChanged;
            TotalSize = totalSize;
            TransferStatus = TransferStatusEnum.NotBegin;
        }

        /// <summary>
        /// Marks the task Running and refreshes the view before the worker begins. Calling this
        /// before Execute leaves backgroundWorker null.
        /// </summary>
        public override void Start()
        {
            TransferStatus = TransferStatusEnum.Running;
            TaskViewUpdateUI();
            backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// UserState is the byte count written so far, boxed as a long by ReportProgress. Any
        /// exception here, including a divide by zero while totalSize is still 0, is dropped.
        /// </summary>
        private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                if (fileTransferItem != null)
                {
                    fileTransferItem.ExecuteSecond = (int)executeSecond;
                    fileTransferItem.ExecuteSize = executeData;
                    fileTransferItem.SetProgressChanged((long)e.UserState, RusultTypeEnum.Unknow);
                }
                SetTaskSize();
                // Example: 5242880 bytes of a 20971520-byte file gives 5242880*100/20971520 = 25
                // percent.
                UpdateListViewIconProgress((int)((long)e.UserState * 100 / totalSize));
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// 设置任务文件数组大小
        /// </summary>
        private void SetTaskSize()
        {
            // Only acts while the size was unknown at Execute. Once a positive totalSize arrives
            // it is copied to the base TotalSize and the view once, and the flag is cleared.
            if (needUpdateFilesize)
            {
                if (totalSize > 0)
                {
                    TotalSize = totalSize;
                    if (fileTransferItem != null)
                    {
                        fileTransferItem.TotalSize = totalSize;
                    }
                    needUpdateFilesize = false;
                }
                else
                {
                    // Size still unknown: the view's total follows the bytes received so far, so
                    // its bar tracks the received amount instead of a fraction.
                    TotalSize = totalSize;
                    if (fileTransferItem != null)
                    {
                        fileTransferItem.TotalSize = executeData;
                    }
                }
            } 
         }
        #region 任务状态
        /// <summary>
        /// Result is the JSON string from DownloadFile; a null or malformed result throws in Parse
        /// and ends as Failed.
        /// </summary>
        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            bool success = false;
            string msg = "";
            // The try runs only when not cancelled, because reading Result of a cancelled run
            // throws. If DoWork threw, reading Result rethrows, and the catch below marks the task
            // Failed.
            if (!e.Cancelled)
            try
            {
                string result = e.Result as string;
                //{"success":"true","msg":"上传文件成功"}
                JObject jobject = JObject.Parse(result);
                success = Convert.ToBoolean(Util.GetJsonValue(jobject.Children(), "success"));
                msg = Util.GetJsonValue(jobject.Children(), "msg");
                // A "未登录" message hands off to the token-expiry callback and returns without
                // changing the task status or view.
                if (!string.IsNullOrEmpty(msg) && msg.Equals("未登录"))
                {
                    Program.IMFormCallback.ActionCallback(ActionTypeEnum.DispatchTokenExpireCallback);
                    return;
                }
                // The "取消下载" message comes from DownloadFile when the user declines to restart. It
                // resets the list icon here, and success is false, so it also reaches the failure
                // branch below.
                if (msg.Equals("取消下载"))
                {
                    UpdateListViewIconProgress(-1);
                    FTCallback.ActionCallback(FTActionTypeEnum.Unknow);
                }
                string fileMD5 = Util.GetMD5HashFromFile(savePath);
                md5.Equals(fileMD5);
            }
            catch (System.Exception ex)
            {
                TransferStatus = e.Cancelled ? TransferStatusEnum.Cancelled : TransferStatusEnum.Failed;
                TaskViewUpdateUI();
                UpdateListViewIconProgress(-1);
                FTCallback.ActionCallback(FTActionTypeEnum.Execute);
                return;
            }
            // On cancellation a status already set to Pause is kept; any other status becomes
            // Cancelled. Either way the list icon is cleared and the manager is notified.
            if (e.Cancelled)
            {
                if (TransferStatus == TransferStatusEnum.Pause)
                {
                    TransferStatus = TransferStatusEnum.Pause;
                }
                else
                {
                    TransferStatus = TransferStatusEnum.Cancelled;
                }
                TaskViewUpdateUI();
                UpdateListViewIconProgress(-1);
                FTCallback.ActionCallback(FTActionTypeEnum.Execute);
            }
            else
            {
                // A task paused while its worker finished without a cancel flag keeps its Pause
                // status and only clears the icon.
                if (TransferStatus == TransferStatusEnum.Pause)
                {
                    UpdateListViewIconProgress(-1);
                    FTCallback.ActionCallback(FTActionTypeEnum.Execute);
                    return;
                }
                // Success fills the bar to its maximum value of 1000, sets the icon to 100, and
                // passes this task to the manager callback. The raw JSON result, isZip and Tag
                // then go to the network callback.
                if (success)
                {
                    SetTaskSize();
                    TransferStatus = TransferStatusEnum.Completed;
                    if (fileTransferItem != null)
                    {
                        fileTransferItem.SetProgressBarValue(1000);
                    }
                    TaskViewUpdateUI();
                    UpdateListViewIconProgress(100);
                    FTCallback.ActionCallback(FTActionTypeEnum.Execute, new object[] { this });
                    netCallBack.NetCallback(requestType, new object[] { e.Result, isZip, Tag });
                }
                else
                {
                    // An unsuccessful result leaves the task paused with an unknown-reason result
                    // and shows the server or local msg in the view.
                    UpdateListViewIconProgress(-1);
                    TransferStatus = TransferStatusEnum.Pause;
                    RusultType = RusultTypeEnum.FailedUnknowReason;
                    if (fileTransferItem != null)
                    {
                        fileTransferItem.ShowFailedReason(RusultType, msg);
                    }
                    TaskViewUpdateUI();
                    FTCallback.ActionCallback(FTActionTypeEnum.Execute);
                }
            }
        }


        private void UpdateListViewIconProgress(int transferPercent)
        {
            // The list icon only changes when this download belongs to the current workspace and
            // has a file entry.
            if (DownloadWorkSpace == Program.MainController.CurrentWorkspace && norsarelFileInfo != null)
            {
                norsarelFileInfo.TransferPercent = transferPercent;
                // Values 0 to 100 repaint the list. Anything else, such as -1 from failures, is
                // stored as -1 without a repaint.
                if (norsarelFileInfo.TransferPercent >= 0 && norsarelFileInfo.TransferPercent <= 100)
                {
                    Program.UI.MainForm.FileListView.Invalidate();
                }
                else
                {
                    norsarelFileInfo.TransferPercent = -1;
                }
            }
        }
        #endregion
        /// <summary>
        /// Runs on the worker thread. Its return string becomes e.Result for RunWorkerCompleted.
        /// </summary>
        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = DownloadFile(url, savePath, sender, e);
        }

        /// <summary>
        /// Pausing only requests cancellation. The read loops notice it between reads, and
        /// unpausing does nothing here.
        /// </summary>
        public override void SetPause(bool isPause)
        {
            if (isPause)
            {
                backgroundWorker.CancelAsync();
            }
        }
        /// <summary>
        /// 展现任务队列
        /// </summary>
        public override void TaskViewUpdateUI()
        {
            if (fileTransferItem != null)
            {
                fileTransferItem.TaskViewUpdateUI();
            }
        }
       
        #region 文件下载
        /// <summary>
        /// 下载文件
        /// </summary>
        /// <param name="url"></param>
        /// <param name="savePath"></param>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        private string DownloadFile(string url, string savePath, object sender, DoWorkEventArgs e)
        {
            FileStream fw = null;
            string createFile = "";
            try
            {
                // Refuses to start when a file already at savePath is open elsewhere, before any
                // temp file is created.
                if (File.Exists(savePath) && Util.FileIsOpened(savePath))
                {
                    JObject fileObj2 = new JObject(new JProperty("success", false), new JProperty("msg", "本地有同一文件被打开"), new JProperty("data", savePath));
                    return fileObj2.ToString();
                }

                // Without a timeCount this is a fresh download: offset 0 and a new timestamp
                // suffix, so an old temp file is never reused.
                if (String.IsNullOrEmpty(timeCount)) //timeCount为空或者Null 则重新生成 timeCount 并将breakPos置为0 不使用断点下载 用于工作空间的下载
                {
                    breakPos = 0;
                    timeCount = DateTime.Now.ToString("yyyyMMddhhmmssffff");
                }
                else
                {
                    // Resume case: the partial file's length becomes the start offset. Example: a
                    // 15728640-byte temp file resumes at startPos=15728640.
                    if (File.Exists(savePath + timeCount)) //如果存在文件 获取文件大小 用于后续文件断点下载 用于传输列表的下载
                    {
                        FileInfo file = new FileInfo(savePath + timeCount);
                        breakPos = file.Length;
                    }
                    else  //如果断点文件不存在
                    {
                        // The temp file to resume is gone. Yes restarts from 0 under a new suffix;
                        // no returns "取消下载" so the completion handler can treat it as a user
                        // cancel.
                        if (Util.QuestionMessageBox("原下载文件已不存在，是否重新下载")) //q询问是否继续
                        {
                            breakPos = 0;
                            timeCount = DateTime.Now.ToString("yyyyMMddhhmmssffff");
                        }
                        else  //用户确定不继续
                        {
                            JObject fileObj1 = new JObject(new JProperty("success", false), new JProperty("msg", "取消下载"), new JProperty("data", savePath));
                            return fileObj1.ToString();
                        }
                     }

                }
                //如果是断点下载 则在原文件名后添加 .时间戳 如果不是断点下载 则原样创建文件 .时间戳文件
                if (savePath.Length < 260)
                {
                    // Append mode keeps any bytes already in a resumed temp file and adds new ones
                    // after them. A fresh suffix starts an empty file. Paths of 260 characters or
                    // more are refused with an error JSON before any file is opened.
                    fw = new FileStream(savePath + timeCount, FileMode.Append, FileAccess.Write);
                }
                else
                {
                    JObject fileObj = new JObject(new JProperty("success", false), new JProperty("msg", "文件保存名字或路径太长"), new JProperty("data", savePath));
                    return fileObj.ToString();
                }
                // Remembered so the WebException handler can delete the partial file.
                createFile = savePath + timeCount;
                bool breakDown = false;
                var responseBody = "";
                string newHash = md5;

                if (ifBreakTransfer) //断点分块下载
                {
                    // Each request asks for destSize bytes starting at breakPos. The bytes are
                    // streamed into the temp file in reads of up to 1 MiB.
                    int destSize = 10485760; //每次约下载10M
                    int execCount = 0;
                    DateTime beginTime = DateTime.Now;
                    int recevieCount =  Program.MainController.NetLimitSpeed;
                    int count = 0;
                    Stopwatch watcher = new Stopwatch();
                    Stopwatch watcherSync = new Stopwatch();
                    watcher.Start();
                    watcherSync.Start();
                    // Example: totalSize 26214400 with destSize 10485760 makes requests at 0,
                    // 10485760 and 20971520. Then breakPos reaches 31457280, exceeds totalSize,
                    // and the loop stops.
                    while (totalSize > breakPos)
                    {
                        var tmpUrl = "";
                        // The parameters are appended with "&", so url has to carry a query string
                        // already. The hash sent is the one returned by the previous response.
                        tmpUrl = url + "&startPos=" + breakPos + "&hash=" + newHash + "&destSize=" + destSize;
                        HttpWebRequest request = WebRequest.Create(tmpUrl) as HttpWebRequest;
                        HttpWebResponse response = request.GetResponse() as HttpWebResponse;
                        var responseBodyTmp = "";
                        var breakPosTmp = breakPos;
                        // Each response restates the full size in a fileSize header and a hash in
                        // a hash header. Both overwrite the earlier values, and the last hash is
                        // what the finished file is checked against.
                        long contentLength = Util.ObjToInt64(response.GetResponseHeader("Content-Length"));
                        totalSize = Util.ObjToInt64(response.GetResponseHeader("fileSize"));
                        newHash = Util.objToString(response.GetResponseHeader("hash"));
                        string conentType = Util.objToString(response.GetResponseHeader("contentType"));
                        // A JSON content type means the server sent a status object instead of
                        // file bytes. A false success closes the temp file and returns the
                        // server's msg as the task result.
                        if (conentType.Equals("application/json;charset=UTF-8"))
                        {
                            using (StreamReader sr = new StreamReader(response.GetResponseStream(), Encoding.GetEncoding("utf-8")))
                            {
                                responseBodyTmp = sr.ReadToEnd();
                                JObject jobject = JObject.Parse(responseBodyTmp);
                                bool success = Convert.ToBoolean(Util.GetJsonValue(jobject.Children(), "success"));
                                if (!success)
                                {
                                    fw.Close();
                                   string msg =  Util.GetJsonValue(jobject.Children(), "msg");
                                    JObject ret = new JObject(new JProperty("success", false), new JProperty("msg", msg), new JProperty("data", savePath));
                                    return ret.ToString();
                                } 
                            }
                        }
                        // When no fileSize header arrives, this response's Content-Length stands
                        // in for the total.
                        if (totalSize == 0 && contentLength > 0)
                        {
                            totalSize = contentLength;
                        }
                        using (Stream responseStream = response.GetResponseStream())
                        {
                            byte[] bufferX = new byte[ 1024 * 1024 * 1];
                            int recSize;
                            while ((recSize = responseStream.Read(bufferX, 0, bufferX.Length)) != 0)
                            {
                                responseStream.Flush();
                                execCount = execCount + 1;
                                fw.Write(bufferX, 0, recSize);
                                fw.Flush();
                                breakPosTmp += recSize;
                                count += recSize;

                                // Throttle: once NetLimitSpeed bytes have been read in the current
                                // window, sleep out the rest of 500 ms. Example: a 1048576 limit
                                // reached after 200 ms sleeps 300 ms, about 2 MiB/s.
                                if (count >= recevieCount)
                                {
                                    if (500-(int)watcher.ElapsedMilliseconds > 0)
                                    {
                                        System.Threading.Thread.Sleep(500 - (int)watcher.ElapsedMilliseconds);
                                    }
                                    count = 0;
                                    watcher.Reset();
                                    watcher.Start();
                                }

                                // Cancellation is checked after each write. It aborts the request
                                // and leaves the inner loop, and the check after the chunk then
                                // ends the outer loop.
                                if (backgroundWorker.CancellationPending)
                                {
                                    e.Cancel = true;
                                    breakDown = true;
                                    request.Abort();
                                    responseStream.Close();
                                    break;
                                }
                                else
                                {
                                    // Progress here is reported after every read, carrying the
                                    // true byte offset breakPosTmp. The 0.5 added to the seconds
                                    // makes the view's int cast round to the nearest second, e.g.
                                    // 3.7 s shows 4.
                                    executeData = breakPosTmp;
                                    executeSecond = ((System.DateTime.Now - beginTime).TotalSeconds + 0.5);
                                    backgroundWorker.ReportProgress(1, breakPosTmp);
                                } 

                                watcherSync.Reset();
                                watcherSync.Start();

                                if (watcherSync.IsRunning)
                                {
                                    watcherSync.Stop();
                                }
                            }
                        }
                        // Advances by the requested chunk size whatever arrived. The break below
                        // stops as soon as the next offset would pass the file's end.
                        breakPos += destSize;
                        if (breakPos > totalSize)
                        {
                            break;
                        }
                        if (backgroundWorker.CancellationPending)
                        {
                            e.Cancel = true;
                            breakDown = true;
                            request.Abort();
                            break;
                        }

                        response.Close();
                        request.Abort();
                    }//end of while
                    if (watcher.IsRunning)
                    {
                        watcher.Stop();
                    }
                    // Hands the task id, latest hash, chunked flag and timeCount to the transfer
                    // manager after the loop, whether it completed or was cancelled.
                    Program.MainController.FileTransferManage.UpdateDownloadTask(this.Id, newHash, true, timeCount);
                }
                else //整文件下载
                {
                    // Whole-file mode: one request, no offset, with the size taken only from
                    // Content-Length.
                    HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
                    HttpWebResponse response = request.GetResponse() as HttpWebResponse;
                    DateTime beginTime = DateTime.Now;
                    int recevieCount = Program.MainController.NetLimitSpeed;
                    int count = 0;
                    Stopwatch watcher = new Stopwatch();
                    Stopwatch watcherReportProcess = new Stopwatch();
                    watcher.Start();
                    watcherReportProcess.Start();
                    long recSize = 0;
                    long contentLength = Util.ObjToInt64(response.GetResponseHeader("Content-Length"));
                    newHash = Util.objToString(response.GetResponseHeader("hash"));
                    // Overwrites any size given to Execute. A response without Content-Length
                    // gives whatever ObjToInt64 returns for it.
                    totalSize = contentLength;
                    using (Stream responseStream = response.GetResponseStream())
                    {
                        byte[] bufferX = new byte[1024 * 4]; //4096
                        int recv;
                        while ((recv = responseStream.Read(bufferX, 0, bufferX.Length)) != 0)
                        {
                            fw.Write(bufferX, 0, recv);
                            recSize += recv;

                            count += recv;
                            if (count >= recevieCount)
                            {
                                if (500 - (int)watcher.ElapsedMilliseconds > 0)
                                {
                                    System.Threading.Thread.Sleep(500 - (int)watcher.ElapsedMilliseconds);
                                }
                                count = 0;
                                watcher.Reset();
                                watcher.Start();
                            }

                            if (backgroundWorker.CancellationPending)
                            {
                                e.Cancel = true;
                                breakDown = true;
                                request.Abort();
                                responseStream.Close();
                                break;
                            }
                            else
                            {
                                executeData = recSize;
                                // Progress is reported at most once per second in this mode,
                                // though executeData is updated on every 4096-byte read.
                                if (watcherReportProcess.ElapsedMilliseconds >= 1*1000)
                                {
                                    executeSecond = ((System.DateTime.Now - beginTime).TotalSeconds + 0.5);
                                    backgroundWorker.ReportProgress(1, recSize);
                                    watcherReportProcess.Reset();
                                    watcherReportProcess.Start();
                                }
                            }
                        }

                        if (watcher.IsRunning)
                        {
                            watcher.Stop();
                        }

                        if (watcherReportProcess.IsRunning)
                        {
                            watcherReportProcess.Stop();
                        }
                    }
                    // Passes the md5 given to Execute, not the response hash, with the chunked
                    // flag false.
                    Program.MainController.FileTransferManage.UpdateDownloadTask(this.Id, md5, false, timeCount);
                }
                fw.Close();

                // The stream is closed first so the temp file's length is final. Then one of three
                // outcomes follows: cancelled, verified, or mismatched.
                FileInfo file2 = new FileInfo(savePath + timeCount);
                // Cancelled chunked downloads keep their partial file for a later resume;
                // cancelled whole downloads delete it. Otherwise the file is accepted when its
                // length equals totalSize, and in chunked mode its MD5 also equals the last hash.
                // In the QRCODE workspace it is accepted regardless.
                if (breakDown)
                {
                    if (!ifBreakTransfer)
                    {
                        file2.Delete();
                    }
                }
                else if (totalSize == file2.Length && (Util.GetMD5HashFromFile(savePath + timeCount) == newHash || !ifBreakTransfer) || DownloadWorkSpace == WorkSpaceEnum.QRCODE)
                {
                    try
                    {
                        if (DownloadWorkSpace == WorkSpaceEnum.QRCODE)
                        {
                            // In the QRCODE workspace the final name replaces the file name's
                            // extension, if it has one, with a fixed suffix.
                            int dot = savePath.LastIndexOf('.');
                            savePath = (dot > savePath.LastIndexOfAny(new[] { '\\', '/' }) ? savePath.Substring(0, dot) : savePath) + "二维码.jpg";
                        }
                        // An existing target is replaced, clearing read-only first so the delete
                        // can proceed. Failure to delete or move is reported as the file being
                        // open locally.
                        if (System.IO.File.Exists(savePath))
                        {
                            System.IO.FileInfo file = new System.IO.FileInfo(savePath);
                            if (file.IsReadOnly)
                            {
                                file.Attributes = System.IO.FileAttributes.Normal;
                            }
                            System.IO.File.Delete(savePath);
                        }
                        file2.MoveTo(savePath);
                    }
                    catch (System.Exception ex)
                    {
                        JObject fileObj = new JObject(new JProperty("success", false), new JProperty("msg", "本地有同一文件被打开"), new JProperty("data", savePath));
                        return fileObj.ToString();
                    }
                }
                else
                {
                    // Verification failed: the partial file is removed, so the next attempt cannot
                    // resume from it.
                    file2.Delete();
                    JObject fileObj = new JObject(new JProperty("success", false), new JProperty("msg", "本地文件与网络端文件不一致"), new JProperty("data", savePath));
                    return fileObj.ToString();
                }
                Thread.Sleep(200);
                if (!string.IsNullOrEmpty(responseBody))
                {
                    try
                    {                        

                        var json = JObject.Parse(responseBody);
                        return json.ToString();
                    }
                    catch (System.Exception ex)
                    {

                    }
                }
                // breakDown is true only after a cancellation. In that case RunWorkerCompleted
                // sees e.Cancelled and does not read this result.
                JObject resultObj = new JObject(new JProperty("success", breakDown ? false : true), new JProperty("msg", breakDown ? "下载失败" : "下载完成"), new JProperty("data", savePath));
                return resultObj.ToString();
            }
            catch (WebException ex)
            {
                // Network failure closes and deletes the temp file, including previously resumed
                // bytes, and reports "下载失败". Other exception types leave this method and reach the
                // completion handler as an error.
                if (fw != null)
                {
                    fw.Close();
                }
                if (System.IO.File.Exists(createFile))
                {
                    System.IO.File.Delete(createFile);
                }
                JObject fileObj = new JObject(new JProperty("success", false), new JProperty("msg", "下载失败"), new JProperty("data", savePath));
                
                return fileObj.ToString();
            }
        }
        #endregion 
    }
}
