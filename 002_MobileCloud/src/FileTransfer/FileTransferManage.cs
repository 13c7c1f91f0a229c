/*
 * Keeps the queue of pending transfer tasks and the list of finished-transfer records, saves both
 * to SQLite through FileTransferManageDAO, and drives the DownUploadFile dialog. Tasks and the
 * dialog report back through ActionCallback. A finished task is queued in needRemoveTaskList, and
 * a 200 ms timer drains that queue, passing removal, history recording and the next start to
 * Util.SyncBeginInvoke with the dialog as target. StartOneNewTask starts at most one waiting task
 * per call, and only of a kind (file or folder) that has no running task. CreateTable must run
 * before tasks are loaded or added, because it points the DAO at the current user's table.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GalroFen;
using MobileCloud.Model;
using System.Threading;
using ControlExs;
using System.Timers;
using Timer = System.Timers.Timer;
using ControlExs.ControlExs.Controls.MessageBox;

namespace MobileCloud.FileTransfer
{
    /// <summary>
    /// Implements IActionCallback because every added task gets this object as its FTCallback.
    /// Implements IMsgboxCallback because the confirmation boxes opened in ActionCallback name this
    /// object as the receiver of the user's OK or Cancel.
    /// </summary>
    public class FileTransferManage : IActionCallback, IMsgboxCallback
    {
        /// <summary>
        /// Tasks that are not yet removed, in queue order. StartOneNewTask scans from index 0, so
        /// TransferFirst moves a task ahead by inserting it there. Some loops lock this list, but
        /// Add, Remove and Insert are not locked.
        /// </summary>
        private List<TransferTask> transferTaskList = new List<TransferTask>();

        public List<TransferTask> TransferTaskList
        {
            get { return transferTaskList; }
            set { transferTaskList = value; }
        }

        /// <summary>
        /// Finished-transfer records, newest first: new entries go in at index 0, and loading
        /// appends rows that the DAO returns newest first. Loading keeps at most 500.
        /// </summary>
        private List<CompleteTask> completeTaskList = new List<CompleteTask>();

        public List<CompleteTask> CompleteTaskList
        {
            get { return completeTaskList; }
            set { completeTaskList = value; }
        }

        /// <summary>
        /// May be null or disposed at any time. Uses go through IsValidFileTransferDialog, which
        /// also nulls this field once the form is disposed.
        /// </summary>
        private DownUploadFile fileTransferDialog;

        public DownUploadFile DownUploadFile
        {
            get { return fileTransferDialog; }
            set { fileTransferDialog = value; }
        }

        /// <summary>
        /// While true, ShowView hides the start-all and pause-all buttons. InitViewAndStart resets
        /// it to false.
        /// </summary>
        private bool isAnalysisData;
        public bool IsAnalysisData
        {
            get { return isAnalysisData; }
            set { isAnalysisData = value; }
        }

        /// <summary>
        /// Set while PauseAllTask or cancel-all walks the list. Any StartOneNewTask call made
        /// meanwhile returns at once, so no task is started in the middle of a bulk pause.
        /// </summary>
        private bool isPausing;
        /// <summary>
        /// Completed tasks reported by ActionCallback and waiting for the timer. Locking on this
        /// list also guards the reset of isRunning and the disabling of the timer, so a completion
        /// queued during a drain either keeps the timer on or turns it back on.
        /// </summary>
        private List<TransferTask> needRemoveTaskList = new List<TransferTask>();
        /// <summary>
        /// Updated by SetConnectedState. While false, completion callbacks and timer drains do not
        /// start the next task.
        /// </summary>
        private bool netConnectedState = true;
        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, not the UI thread. This is
        /// why the tick handler hands its work to Util.SyncBeginInvoke.
        /// </summary>
        private Timer transferTimer = new Timer(200);
        /// <summary>
        /// True from the moment a tick takes a batch until that batch's UI delegate finishes. Ticks
        /// that fire in between return without doing anything.
        /// </summary>
        private bool isRunning;

        public FileTransferManage()
        {
            // AutoReset true keeps Elapsed firing every 200 ms until Enabled is set to false. The
            // timer is not started here: ActionCallback enables it when the first completed task
            // is queued.
            transferTimer.Interval = 200;
            transferTimer.Elapsed += new ElapsedEventHandler(timerTransferState_Tick);
            transferTimer.AutoReset = true;//每到指定时间Elapsed事件是触发一次（false），还是一直触发（true）
        }

        public void CreateTable()
        {
            // Sets the DAO's per-user table name and creates that table. This must come before any
            // insert, delete or load of pending tasks.
            FileTransferManageDAO.CreateTable(Program.UI.UserInfo.UserId);

            try
            {
                // Schema migration: version type 1 is read from T_Version, and GetDBVersion gives
                // 0 when no row exists for that type, which triggers the column additions. Any
                // exception is swallowed, so a failed migration does not stop the caller.
                FileTransferManageDAO.CreateVersionTable();
                int appVersion = 1;

                int dbVersion = FileTransferManageDAO.GetDBVersion(appVersion);
                if (dbVersion == 0)
                {
                    AlterAllTransTable(appVersion);
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Adds the timeCount and breakPosFlag columns to every table whose name starts with
        /// FileTransferInfo, which covers each account's table. The version row is updated for a
        /// table only when both ALTER calls report success.
        /// </summary>
        private void AlterAllTransTable(int appVersion)
        {
            List<string> tableNames = new List<string>();//每个账号对应的表：FileTransferInfo + 账号
            tableNames = FileTransferManageDAO.GetTableName("SELECT name FROM sqlite_master WHERE name like 'FileTransferInfo%' and type='table'");
            for (int i = 0; i < tableNames.Count; i++)
            {
                bool result1 = FileTransferManageDAO.AlterTable(tableNames[i], "timeCount", "VARCHAR(64)");
                bool result2 = FileTransferManageDAO.AlterTable(tableNames[i], "breakPosFlag", "BOOLEAN");
                if (result1 && result2)
                {
                    FileTransferManageDAO.UpdateTable(FileTransferManageDAO.TABLE_VERSION_INFO, "1", appVersion.ToString());
                }
            }
        }

        /// <summary>
        /// Two paths. If no window titled 文件传输 exists, finished and cancelled tasks are purged, the
        /// dialog is created if needed, filled, and shown centred. If the window exists, the valid
        /// dialog is refreshed, the scheduler is nudged, and the dialog is centred only when IsShow
        /// finds it hidden.
        /// </summary>
        public void ShowView()
        {
            //如果还没打开过文件传输窗口，则新打开一个
            if (!Util.WindowExists("文件传输", null))
            {
                // Completed and cancelled tasks are dropped before the list is drawn. Completed
                // ones are written to history on the way out.
                RemoveCompleteItem();

                if (!IsValidFileTransferDialog())
                {
                    fileTransferDialog = new DownUploadFile(this);
                }

                SetBtnAllpauseStatus();
                ShowTaskCount();

                fileTransferDialog.IsAnalysisData = isAnalysisData;
                fileTransferDialog.ResetView(TransferTaskList);
                fileTransferDialog.ShowTabByIndex(0);
                // The all-buttons appear only when no analysis is running and at least one task
                // exists. For example, an empty queue hides them.
                fileTransferDialog.SetAllBtnVisible(!isAnalysisData && TransferTaskList.Count > 0);

                // Setting TopMost true and then false brings the new window in front of other
                // windows once, without leaving it always on top.
                fileTransferDialog.TopMost = true;
                fileTransferDialog.ShowOnScreenCenter();
                fileTransferDialog.TopMost = false;
            }
            else
            {
                if (IsValidFileTransferDialog())
                {
                    SetBtnAllpauseStatus();
                    ShowTaskCount();
                    fileTransferDialog.IsAnalysisData = isAnalysisData;
                    fileTransferDialog.SetAllBtnVisible(!isAnalysisData && TransferTaskList.Count > 0);
                    fileTransferDialog.ResetView(TransferTaskList);
                    fileTransferDialog.ShowTabByIndex(0);

                    // Opening the existing view also tries to start a waiting task, for example
                    // after tasks were paused or added with startNow false.
                    StartOneNewTask();

                    if (!IsShow())
                    {
                        fileTransferDialog.TopMost = true;
                        fileTransferDialog.ShowOnScreenCenter();
                        fileTransferDialog.TopMost = false;
                    }
                }
            }
        }

        /// <summary>
        /// Runs on the dialog's thread after LoadFileTransferInfoInThread restores tasks. It clears
        /// the analysis flag on both this manager and the dialog, redraws, then starts one task.
        /// The start happens even when there is no dialog.
        /// </summary>
        public void InitViewAndStart()
        {
            if (IsValidFileTransferDialog())
            {
                fileTransferDialog.IsAnalysisData = isAnalysisData = false;
                fileTransferDialog.ResetView(TransferTaskList);
                fileTransferDialog.SetAllBtnVisible(TransferTaskList.Count>0);
                SetBtnAllpauseStatus();
                ShowTaskCount();
            }

            StartOneNewTask();
        }

        /// <summary>
        /// Returns false when the dialog is null or hidden. Otherwise it has the side effect of
        /// restoring a minimized window and activating it, and returns true.
        /// </summary>
        public bool IsShow()
        {
            if (fileTransferDialog != null && fileTransferDialog.Visible)
            {
                if (fileTransferDialog.WindowState == FormWindowState.Minimized)
                {
                    fileTransferDialog.WindowState = FormWindowState.Normal;
                }

                //被激活至顶层（前置窗体），以便显示和工作
                fileTransferDialog.TopMost = true;
                fileTransferDialog.Activate();
                fileTransferDialog.TopMost = false;

                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns at once. A new thread closes the dialog about one second later, so the caller is
        /// never blocked by the wait.
        /// </summary>
        public void CloseView()
        {
            Thread thread = new Thread(() =>
            {
                CloseDelay(1000);
            });
            thread.Start();
        }

        private void CloseDelay(int ms)
        {
            Thread.Sleep(ms);

            if (IsValidFileTransferDialog())
            {
                // The target form is taken before the delegate is built. The delegate checks again
                // for null or disposed, because the dialog can be closed by the user between the
                // sleep and the moment the delegate runs.
                Form container = GetContainerControl();
                MethodInvoker methodInvoker = delegate()
                {
                    if (fileTransferDialog != null && !fileTransferDialog.IsDisposed)
                    {
                        fileTransferDialog.Close();
                        fileTransferDialog = null;
                    }
                };
                Util.SyncBeginInvoke(container, methodInvoker);
            }
            else
            {
                fileTransferDialog = null;
            }
        }

        /// <summary>
        /// Walks backwards because RemoveTransferTask removes entries from this same list. A
        /// forward index would skip the item that slides into a removed slot. tryclose is false so
        /// purging while opening the view never closes it.
        /// </summary>
        private void RemoveCompleteItem()
        {
            //移除已经传输成功的记录
            lock (TransferTaskList)
            {
                for (int i = TransferTaskList.Count - 1; i >= 0; i--)
                {
                    TransferTask curTask = TransferTaskList[i];
                    if (curTask != null)
                    {
                        if (curTask.TransferStatus == TransferStatusEnum.Completed || curTask.TransferStatus == TransferStatusEnum.Cancelled)
                        {
                            RemoveTransferTask(curTask, false);
                        }
                    }
                }
                ShowTaskCount();
            }
        }

        /// <summary>
        /// Pauses a running task, deletes it from the list, the database and the dialog, and
        /// records history for a completed task. The IsValid flag is cleared after recording, so
        /// removing the same task twice adds only one history entry. A null task is ignored.
        /// </summary>
        public void RemoveTransferTask(TransferTask task, bool tryclose = true)
        {
            if (task == null)
            {
                return;
            }

            if (task.TransferStatus == TransferStatusEnum.Running)
            {
                task.SetPause(true);
            }

            TransferTaskList.Remove(task);
            FileTransferManageDAO.DeleteFileTransferObject(task.Id);

            if (IsValidFileTransferDialog())
            {
                DownUploadFile.RemoveItem(task);
            }

            if (task.TransferStatus == TransferStatusEnum.Completed)
            {
                if (task.IsValid)
                {
                    CompleteTask completeTask = new CompleteTask();
                    completeTask.TransferType = task.TransferType;
                    completeTask.FileSize = task.TotalSize;
                    // This text format sorts in the same order as time. For example, 2023-01-09
                    // 08:00:00 sorts before 2023-01-10 07:00:00. SearchAllCompleteTask's order by
                    // TRANSFERTIME desc depends on that.
                    completeTask.TransferTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    completeTask.FileName = task.LocalPath;
                    CompleteTaskList.Insert(0, completeTask);
                    FileTransferManageDAO.InsertHisFileObject(completeTask);
                    task.IsValid = false;
                    if (IsValidFileTransferDialog())
                    {
                        fileTransferDialog.InsertCompleteTaskItem(completeTask);
                    }
                }
            }

            if (TransferTaskList.Count <= 0)
            {
                // No tasks remain, so the timer stops. ActionCallback turns it on again when the
                // next completion is queued.
                transferTimer.Stop();
            }

            if (tryclose)
            {
                // Only with tryclose, which is the default, does an empty queue paint the empty
                // background and schedule CloseView.
                if (IsValidFileTransferDialog() && TransferTaskList.Count <= 0)
                {
                    fileTransferDialog.SetBackgroundPaint();
                    CloseView();
                }
            }
        }

        /// <summary>
        /// Batch form of RemoveTransferTask, used by the timer drain. It passes false to the
        /// dialog's RemoveItem and InsertCompleteTaskItem and calls UpdateView once at the end.
        /// tasks must be non-null, because the loop runs before the null check.
        /// </summary>
        public void RemoveTransferTasks(List<TransferTask> tasks)
        {
            foreach (var task in tasks)
            {
                if (task.TransferStatus == TransferStatusEnum.Running)
                {
                    task.SetPause(true);
                }

                TransferTaskList.Remove(task);
                FileTransferManageDAO.DeleteFileTransferObject(task.Id);

                if (IsValidFileTransferDialog())
                {
                    DownUploadFile.RemoveItem(task, false);
                }

                if (task.TransferStatus == TransferStatusEnum.Completed)
                {
                    if (task.IsValid)
                    {
                        CompleteTask completeTask = new CompleteTask();
                        completeTask.TransferType = task.TransferType;
                        completeTask.FileSize = task.TotalSize;
                        completeTask.TransferTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        completeTask.FileName = task.LocalPath;
                        CompleteTaskList.Insert(0, completeTask);
                        FileTransferManageDAO.InsertHisFileObject(completeTask);
                        task.IsValid = false;
                        if (IsValidFileTransferDialog())
                        {
                            fileTransferDialog.InsertCompleteTaskItem(completeTask, false);
                        }
                    }
                }
            }

            if (tasks != null && tasks.Count > 0)
            {
                if (IsValidFileTransferDialog()){
                    fileTransferDialog.UpdateView();
                }
            }
            // Unlike RemoveTransferTask, this always closes the dialog when the queue ends up
            // empty.
            if (TransferTaskList.Count <= 0)
            {
                transferTimer.Stop();
                if (IsValidFileTransferDialog())
                {
                    fileTransferDialog.SetBackgroundPaint();
                    CloseView();
                }
            }

        }

        /// <summary>
        /// Appends to the end of the queue. saveTask false is used when restoring from the
        /// database, so the row is not inserted again. startNow false leaves scheduling to
        /// InitViewAndStart. A saved task whose FILEID already exists is dropped by the DAO's
        /// insert or IGNORE.
        /// </summary>
        public void AddTransferFoldTask(TransferFoldTask task, bool startNow = true, bool saveTask = true)
        {
            task.FTCallback = this;
            TransferTaskList.Add(task);

            if (saveTask)
            {
                FileTransferObject transferObject = new FileTransferObject();
                transferObject.SetTransferFoldData(task);
                FileTransferManageDAO.InsertFileTransferObject(transferObject);
            }

            if (startNow)
            {
                StartOneNewTask();
            }

            ShowTaskCount();
        }

        /// <summary>
        /// Same as AddTransferFoldTask, except that transferFirst moves the task to index 0 before
        /// scheduling. StartOneNewTask then picks it next, as soon as no file task is running.
        /// </summary>
        public void AddUploadTask(UploadFileTask task, bool startNow = true, bool saveTask = true, bool transferFirst = false)
        {
            task.FTCallback = this;
            TransferTaskList.Add(task);

            if (saveTask)
            {
                FileTransferObject transferObject = new FileTransferObject();
                transferObject.SetUploadFileData(task);
                FileTransferManageDAO.InsertFileTransferObject(transferObject);
            }

            if (transferFirst)
            {
                TransferFirst(task);
            }

            if (startNow)
            {
                StartOneNewTask();
            }

            ShowTaskCount();
        }

        /// <summary>
        /// Same pattern for downloads: set the callback, append, optionally save, optionally move
        /// to the front, optionally start, refresh the counts.
        /// </summary>
        public void AddDownloadTask(DownloadFileTask task, bool startNow = true, bool saveTask = true, bool transferFirst = false)
        {
            task.FTCallback = this;
            TransferTaskList.Add(task);

            if (saveTask)
            {
                FileTransferObject transferObject = new FileTransferObject();
                transferObject.SetDownloadFileData(task);
                FileTransferManageDAO.InsertFileTransferObject(transferObject);
            }

            if (transferFirst)
            {
                TransferFirst(task);
            }

            if (startNow)
            {
                StartOneNewTask();
            }

            ShowTaskCount();
        }

        /// <summary>
        /// 更新续传断点和MD5值
        /// </summary>
        /// <param name="id"></param>
        /// <param name="md5">文件md5值</param>
        /// <param name="breakPosFlag">文件续传断点</param>
        /// <param name="timeCount"></param>
        public void UpdateDownloadTask(string id,string md5,bool breakPosFlag, string timeCount)
        { 
            // Stores resume data only in the database row with this id. On restore,
            // LoadFileTransferInfoInThread passes md5, breakPosFlag and timeCount back into
            // DownloadFileTask.Execute.
            FileTransferManageDAO.UpdateFileTransferObject(id, md5, breakPosFlag,timeCount);
        }

        private Form GetContainerControl()
        {
            // Returns null when the dialog is not valid. Callers pass this value straight to
            // Util.SyncBeginInvoke.
            Form container = IsValidFileTransferDialog() ? fileTransferDialog : null;
            return container;
        }

        #region IActionCallback成员

        /// <summary>
        /// Dispatches on requestType. Branches that read results[0] expect at least one element.
        /// </summary>
        public void ActionCallback(int requestType, params object[] results)
        {
            if (requestType == (int)TransferCallbackActionEnum.COMPLETE)
            {
                // Only a single completed task is queued for the timer. Any other COMPLETE call,
                // such as a task that ended in another state or a result that is not a task, falls
                // through and starts the next task if the network is up.
                if (results != null && results.Length == 1)
                {
                    try
                    {
                        TransferTask task = results[0] as TransferTask;
                        if (task != null && task.TransferStatus == TransferStatusEnum.Completed)
                        {
                            lock (needRemoveTaskList)
                            {
                                needRemoveTaskList.Add(task);
                                // The timer is turned on only when it is off. Resetting isRunning
                                // is correct there because a stopped timer has no batch in flight.
                                if (!transferTimer.Enabled)
                                {
                                    isRunning = false;
                                    transferTimer.Enabled = true;
                                }
                            }
                            // Returns without starting a task here. The timer drain starts the
                            // next one after the finished task is removed.
                            return;
                        }
                    }
                    catch (System.Exception)
                    {
                    }
                }

                if (netConnectedState)
                {
                    StartOneNewTask();
                }
            }
            else  if (requestType == (int)TransferCallbackActionEnum.CANCEL_CLICKED)
            {
                TransferTask task = results[0] as TransferTask;
                if (task.TransferStatus == TransferStatusEnum.Running)
                {
                    // A running task needs confirmation. The task travels as the payload and comes
                    // back in MsgboxCallback under REMOVE_TASK.
                    MyMessageBox.Show(DownUploadFile, "该文件正在传输，确定要删除吗？", "删除提示", MyMessageBoxIcon.Exclamation, MyMessageBoxButtons.OKCancel, this, (int)DialogTypeEnum.REMOVE_TASK, task);
                }
                else
                {
                    RemoveTransferTask(task);
                    ShowTaskCount();
                }
            }
            else if (requestType == (int)TransferCallbackActionEnum.SPACE_LESS)
            {
                Util.ShowMessageBox("用户存储空间容量不足，本次文件上传将被终止!", MyMessageBoxIcon.Information);

                // Reuses the pause-all branch. It passes no results, which that branch does not
                // read.
                ActionCallback((int)TransferCallbackActionEnum.PAUSE_ALL_CLICKED);
            }
            else if (requestType == (int)TransferCallbackActionEnum.PASSWD_ERROR)
            {
                Util.ShowMessageBox("密码错误!", MyMessageBoxIcon.Information);
            }
            else if (requestType == (int)TransferCallbackActionEnum.PAUSE_ALL_CLICKED)
            {
                PauseAllTask();
            }
            else if (requestType == (int)TransferCallbackActionEnum.START_ALL_CLICKED)
            {
                lock (TransferTaskList)
                {
                    foreach (TransferTask curTask in TransferTaskList)
                    {
                        if (curTask != null)
                        {
                            if (curTask.TransferStatus == TransferStatusEnum.Pause)
                            {
                                // Only paused tasks go back to NotBegin. The single
                                // StartOneNewTask below starts at most one of them, and the rest
                                // start one by one as completions arrive.
                                curTask.TransferStatus = TransferStatusEnum.NotBegin;
                                curTask.TaskViewUpdateUI();
                            }
                        }
                    }
                }

                StartOneNewTask();
            }
            else if (requestType == (int)TransferCallbackActionEnum.CANCELALL_CLICKED)
            {
                // Nothing is cancelled here. The work happens in MsgboxCallback under
                // CANCEL_ALL_TASK if the user answers OK.
                MyMessageBox.Show(DownUploadFile, "确定要全部取消传输任务吗？", "取消提示", MyMessageBoxIcon.Exclamation, MyMessageBoxButtons.OKCancel, this, (int)DialogTypeEnum.CANCEL_ALL_TASK);
            }
            else if (requestType == (int)TransferCallbackActionEnum.UPDATE_COMPLETEVIEW)
            {
                if (IsValidFileTransferDialog())
                {
                    fileTransferDialog.UpdateCompleteTaskView(CompleteTaskList);
                }
            }
            else if (requestType == (int)TransferCallbackActionEnum.CLEARCOMPLETE_CLICKED)
            {
                ClearCompleteRecord();
            }
            else if (requestType == (int)TransferCallbackActionEnum.TRANSFER_FIRST)
            {
                TransferTask task = results[0] as TransferTask;
                TransferFirst(task);
            }
        }

        /// <summary>
        /// Running tasks are asked to pause. Waiting tasks are marked Pause directly and redrawn.
        /// Completed, cancelled or already paused tasks are left as they are.
        /// </summary>
        public void PauseAllTask()
        {
            isPausing = true;

            lock (TransferTaskList)
            {
                foreach (TransferTask curTask in TransferTaskList)
                {
                    if (curTask != null)
                    {
                        if (curTask.TransferStatus == TransferStatusEnum.Running)
                        {
                            curTask.SetPause(true);
                        }
                        else if (curTask.TransferStatus == TransferStatusEnum.NotBegin)
                        {
                            curTask.TransferStatus = TransferStatusEnum.Pause;
                            curTask.TaskViewUpdateUI();
                        }
                    }
                }
            }

            isPausing = false;
        }

        public void TransferFirst(TransferTask task)
        {
            // List.Remove returning false does not stop the insert, so a task not yet in the list
            // is added at the front.
            TransferTaskList.Remove(task);
            TransferTaskList.Insert(0, task);
            if (IsValidFileTransferDialog())
            {
                fileTransferDialog.TransferFirst(task);
            }
        }

        #endregion

        //更新开始全部、暂停全部按钮的状态
        private void SetBtnAllpauseStatus()
        {
            // The button state is true only when every non-null task is paused. For example,
            // [Pause, Pause] gives true and [Pause, NotBegin] gives false. An empty list also
            // gives true.
            if (IsValidFileTransferDialog())
            {
                bool btnAllpauseEnabled = true;
                foreach (TransferTask curTask in TransferTaskList)
                {
                    if (curTask != null && curTask.TransferStatus != TransferStatusEnum.Pause)
                    {
                        btnAllpauseEnabled = false;
                        break;
                    }
                }
                fileTransferDialog.SetBtnAllpauseStatus(btnAllpauseEnabled);
            }
        }

        /// <summary>
        /// First counts running file tasks and running folder tasks. Then it starts the first
        /// NotBegin task whose kind has none running. For example, with one download file running
        /// and waiting tasks [upload file, download fold], fileCount is 1 and foldingCount is 0, so
        /// the upload is skipped and the folder task starts.
        /// </summary>
        public void StartOneNewTask()
        {
            if (isPausing)
            {
                return;
            }

            int foldingCount = 0;
            int fileCount = 0;

            foreach (var task in TransferTaskList)
            {
                if (task == null || task.TransferStatus != TransferStatusEnum.Running)
                {
                    continue;
                }

                if (task.IsDownloadFile() || task.IsUploadFile())
                {
                    fileCount++;
                }

                if (task.IsDownloadFold() || task.IsUploadFold())
                {
                    foldingCount++;
                }

                // Once one of each kind is found, further counting cannot change the outcome.
                if (fileCount >= 1 && foldingCount >= 1)
                {
                    break;
                }
            }

            // Both kinds busy means nothing is started.
            if (foldingCount == 0 || fileCount == 0)
            {
                foreach (var task in TransferTaskList)
                {
                    if (task == null || task.TransferStatus != TransferStatusEnum.NotBegin)
                    {
                        continue;
                    }

                    if (task.IsUploadFile() || task.IsDownloadFile())
                    {
                        if (fileCount == 0)
                        {
                            task.Start();
                            break;
                        }
                    }
                    else
                    {
                        if (foldingCount == 0)
                        {
                            task.Start();
                            break;
                        }
                    }
                }
            }

            SetBtnAllpauseStatus();
        }

        private bool IsValidFileTransferDialog()
        {
            if (fileTransferDialog != null)
            {
                // A form in the middle of disposing is reported invalid but kept. Only a fully
                // disposed form, or a null one, leaves the field null.
                if (fileTransferDialog.Disposing)
                {
                    return false;
                }
                else if (fileTransferDialog.IsDisposed)
                {
                    fileTransferDialog = null;
                    return false;
                }
                else
                {
                    return true;
                }
            }

            fileTransferDialog = null;
            return false;
        }

        public void SetConnectedState(bool connected)
        {
            // A lost connection pauses everything. Reconnecting starts only one task, and the
            // others follow as completions arrive.
            netConnectedState = connected;
            if (connected)
            {
                StartOneNewTask();
            }
            else
            {
                PauseAllTask();
            }
        }

        public int GetTaskCount()
        {
            return transferTaskList.Count;
        }

        public int GetCompleteTaskCount()
        {
            return completeTaskList.Count;
        }

        #region IMsgboxCallback
        /// <summary>
        /// Only OK answers act. Cancel or any other result leaves the tasks untouched.
        /// </summary>
        public void MsgboxCallback(int dialogType, System.Windows.Forms.DialogResult dialogResult, params object[] results)
        {
            if (dialogType == (int)DialogTypeEnum.REMOVE_TASK && dialogResult == DialogResult.OK)
            {
                TransferTask task = results[0] as TransferTask;
                RemoveTransferTask(task);
                ShowTaskCount();
            }
            else if (dialogType == (int)DialogTypeEnum.CANCEL_ALL_TASK && dialogResult == DialogResult.OK)
            {
                // Walks backwards because RemoveTransferTask removes completed tasks from this
                // list. Those go through it so they are written to history, and with the default
                // tryclose that call can schedule CloseView if the list empties.
                lock (TransferTaskList)
                {
                    isPausing = true;
                    for (int i = TransferTaskList.Count - 1; i >= 0; i--)
                    {
                        TransferTask curTask = TransferTaskList[i];
                        if (curTask != null)
                        {
                            if (curTask.TransferStatus == TransferStatusEnum.Running)
                            {
                                curTask.SetPause(true);
                            }
                            else if (curTask.TransferStatus == TransferStatusEnum.NotBegin)
                            {
                                curTask.TransferStatus = TransferStatusEnum.Pause;
                            }
                            else if (curTask.TransferStatus == TransferStatusEnum.Completed)
                            {
                                RemoveTransferTask(curTask);
                            }
                        }
                    }
                }
                // Every remaining task, paused or not, is then dropped without a history record.
                // All rows of the current user's table are deleted, because DeleteAllData maps the
                // base table name to DATABASE_TABLE.
                TransferTaskList.Clear();
                FileTransferManageDAO.DeleteAllData(FileTransferManageDAO.TABLE_FILETRANSFER_INFO);
                if (IsValidFileTransferDialog())
                {
                    fileTransferDialog.ResetView(TransferTaskList);
                }
                ShowTaskCount();
                isPausing = false;
            }
        }
        #endregion

        /// <summary>
        /// Shows both counts, pending and finished. It does nothing when the dialog is not valid.
        /// </summary>
        private void ShowTaskCount()
        {
            if (IsValidFileTransferDialog())
            {
                fileTransferDialog.SetTaskCount(TransferTaskList.Count, CompleteTaskList.Count);
            }
        }

        /// <summary>
        /// Empties the history in memory, in its table, and in the view.
        /// </summary>
        private void ClearCompleteRecord()
        {
            completeTaskList.Clear();
            FileTransferManageDAO.DeleteAllData(FileTransferManageDAO.TABLE_FILETRANSFERHIS_INFO);
            if (IsValidFileTransferDialog())
            {
                fileTransferDialog.UpdateCompleteTaskView(completeTaskList);
            }
            ShowTaskCount();
        }

        //读取传输记录到内存中
        public void LoadFileTransferInfo()
        {
            // Returns at once. The database is read on a separate thread.
            Thread thread = new Thread(() =>
            {
                LoadFileTransferInfoInThread();
            });

            thread.Start();
        }

        //该方法子线程调用
        private void LoadFileTransferInfoInThread()
        {
            try
            {
                // Reading starts 15 seconds after the call. Tasks added in that time stay in the
                // list, and stored rows with the same id are skipped by IsContainTask.
                Thread.Sleep(15000);

                //读取最近500条完成记录到内存中
                List<CompleteTask> tempSearchHisTasks = FileTransferManageDAO.SearchAllCompleteTask();

                // Rows arrive newest first, so this keeps the 500 newest. For example, 620 rows
                // means rows 0 to 499 are loaded and the other 120 are deleted from the table.
                var end = Math.Min(500,tempSearchHisTasks.Count);
                for (int i = 0; i < end; i++)
                {
                    CompleteTaskList.Add(tempSearchHisTasks[i]);
                }

                //删除超过数据库记录的记录
                if (tempSearchHisTasks.Count > 500)
                {
                    for (int i = 500; i < tempSearchHisTasks.Count; i++)
                    {
                        FileTransferManageDAO.DeleteHisFileObject(tempSearchHisTasks[i].Id);
                    }
                }

                // The view update goes through Util.SyncBeginInvoke, and the delegate checks the
                // dialog again when it runs.
                if (CompleteTaskList.Count > 0)
                {
                    Form container = GetContainerControl();

                    MethodInvoker methodInvoker = delegate
                    {
                        if (IsValidFileTransferDialog())
                        {
                            fileTransferDialog.UpdateCompleteTaskView(CompleteTaskList);
                        }
                    };
                    Util.SyncBeginInvoke(container, methodInvoker);
                }

                //读取未完成文件传输任务到内存中
                List<FileTransferObject> tempSearchTasks = FileTransferManageDAO.SearchAllFileObject();
                foreach (FileTransferObject fileTransferObject in tempSearchTasks)
                {
                    // A task already in memory, matched by id, is not rebuilt, so a task is never
                    // present twice.
                    if (!IsContainTask(fileTransferObject.Id))
                    {
                        if (fileTransferObject.IsDownloadFold() || fileTransferObject.IsUploadFold())
                        {
                            TransferFoldTask foldDownLoadTask = new TransferFoldTask(fileTransferObject.RequestType, fileTransferObject.TransferType,
                                fileTransferObject.ParentId, fileTransferObject.LocalPath, Program.MainController.FileViewModel);
                            foldDownLoadTask.Id = fileTransferObject.Id;
                            foldDownLoadTask.WorkSpace = fileTransferObject.WorkSpace;
                            foldDownLoadTask.FileId = fileTransferObject.FileId;
                            // The folder record reuses columns: TotalSize holds OtherType,
                            // SavePath holds NodeId, Md5 holds ManagerId, OwnerType holds
                            // Permission and ParentPath holds AuditType. This mapping must stay in
                            // step with SetTransferFoldData, which writes the record.
                            foldDownLoadTask.OtherType = (int)fileTransferObject.TotalSize;
                            foldDownLoadTask.NodeId = fileTransferObject.SavePath;
                            foldDownLoadTask.ManagerId = fileTransferObject.Md5;
                            foldDownLoadTask.Permission = fileTransferObject.OwnerType;
                            foldDownLoadTask.OwnerId = fileTransferObject.OwnerId;
                            foldDownLoadTask.ShareId = fileTransferObject.ShareId;
                            foldDownLoadTask.OtherSiteId = fileTransferObject.OtherSiteId;
                            foldDownLoadTask.OtherSiteURL = fileTransferObject.OtherSiteURL;
                            foldDownLoadTask.OtherSiteManager = fileTransferObject.OtherSiteManager;
                            foldDownLoadTask.OtherSitePassWd = fileTransferObject.OtherSitePassWd;
                            foldDownLoadTask.AuditType = fileTransferObject.ParentPath;

                            AddTransferFoldTask(foldDownLoadTask, false, false);
                        }
                        else if (fileTransferObject.IsUploadFile())
                        {
                            // The upload is rebuilt with a fixed request type. Only the
                            // personal-center share workspace gets back its ShareId and the
                            // other-site fields; every other workspace passes an empty share id.
                            UploadFileTask uploadTask = new UploadFileTask((int)RequestTypeEnum.UPLOAD_PERSONALANDSERVICE, Program.MainController.FileViewModel, fileTransferObject.LocalPath, fileTransferObject.WorkSpace);
                            uploadTask.Id = fileTransferObject.Id;
                            if (uploadTask.UploadWorkSpace == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE)
                            {//个人网盘共享文件上传任务还原
                                uploadTask.Execute(fileTransferObject.OwnerId, fileTransferObject.ParentId, fileTransferObject.OwnerType, fileTransferObject.ParentPath, fileTransferObject.ShareId);
                                uploadTask.OtherSiteId = fileTransferObject.OtherSiteId;
                                uploadTask.OtherSiteURL = fileTransferObject.OtherSiteURL;
                                uploadTask.OtherSiteManager = fileTransferObject.OtherSiteManager;
                                uploadTask.OtherSitePassWd = fileTransferObject.OtherSitePassWd;
                            }
                            else
                            {
                                uploadTask.Execute(fileTransferObject.OwnerId, fileTransferObject.ParentId, fileTransferObject.OwnerType, fileTransferObject.ParentPath, "");
                            }
                            AddUploadTask(uploadTask, false, false, false);
                        }
                        else if (fileTransferObject.IsDownloadFile())
                        {
                            DownloadFileTask downloadTask = new DownloadFileTask((int)RequestTypeEnum.DONWNLOAD, Program.MainController.FileViewModel);
                            downloadTask.Id = fileTransferObject.Id;
                            fileTransferObject.Url += Util.GetUserMustIds(Program.UI.UserInfo);
                            // Execute gets back the resume state saved earlier by
                            // UpdateDownloadTask, along with the stored URL extended by
                            // Util.GetUserMustIds.
                            downloadTask.Execute(fileTransferObject.Url, fileTransferObject.SavePath, fileTransferObject.TotalSize, fileTransferObject.Md5, fileTransferObject.BreakPosFlag, fileTransferObject.TimeCount);
                            AddDownloadTask(downloadTask, false, false, false);
                        }
                    }
                }

                Thread.Sleep(200);

                // The view is set up and a task started only when something was restored or added.
                if (TransferTaskList.Count > 0)
                {
                    Form container = GetContainerControl();

                    MethodInvoker methodInvoker = delegate
                    {
                        InitViewAndStart();
                    };
                    Util.SyncBeginInvoke(container, methodInvoker);
                }
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// Compares ids with an ordinal string equality while holding the list's lock.
        /// </summary>
        private bool IsContainTask(string taskId)
        {
            lock (transferTaskList)
            {
                foreach (TransferTask task in transferTaskList)
                {
                    if (string.Equals(task.Id, taskId))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        private void timerTransferState_Tick(object sender, EventArgs e)
        {
            // Skips the tick while a batch is still being handled or when nothing is queued.
            if (isRunning || needRemoveTaskList.Count <= 0)
            {
                return;
            }
            isRunning = true;

            List<TransferTask> tmp;

            // The half-second wait on the pool thread lets completions that arrive in that window
            // join the same batch.
            Thread.Sleep(500);
            lock (needRemoveTaskList)
            {
                // Takes a copy of the queue and clears it under the lock, so callbacks can keep
                // queueing while the batch is processed.
                tmp = new List<TransferTask>(needRemoveTaskList);
                needRemoveTaskList.Clear();
            }

            MethodInvoker methodInvoker = delegate
            {
                try
                {
                    RemoveTransferTasks(tmp);
                    ShowTaskCount();
                    SetBtnAllpauseStatus();
                    if (netConnectedState)
                    {
                        StartOneNewTask();
                    }
                }
                catch (System.Exception)
                {

                }
                finally
                {
                    // Runs even after an exception. The timer turns off only if nothing new was
                    // queued while this batch ran; otherwise the next tick takes the new items.
                    lock (needRemoveTaskList)
                    {
                        isRunning = false;
                        if (needRemoveTaskList.Count <= 0)
                        {
                            transferTimer.Enabled = false;
                        }
                    }
                }
            };

            Util.SyncBeginInvoke(GetContainerControl(), methodInvoker);
        }
    }
}
