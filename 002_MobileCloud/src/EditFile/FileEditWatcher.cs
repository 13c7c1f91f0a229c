/*
 * Watches the user's default file folder for edits to files that have registered edit tasks, and
 * starts an upload when one of them has really changed. OnChanged only marks a matching task as
 * valid. Every 5 seconds the timer tick runs DealwithTask on each valid task, and FileChanged
 * compares the file with the size and times stored on the task. A change sends message 0 through
 * Helper, and ReceiveParam handles that message by starting the task's upload. taskList is the
 * shared state: the timer, the add, remove and find methods all lock on it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Timers;
using System.Windows.Forms;

namespace MobileCloud.EditFile
{
    // 客户端编辑文件监视器
    public class FileEditWatcher
    {
        /// <summary>
        /// Guarded by lock(taskList) in every method that reads or changes it.
        /// </summary>
        private List<FileEditTask> taskList = new List<FileEditTask>();
        private static FileEditWatcher instance;
        public FileSystemWatcher fileSystemWatcher = new FileSystemWatcher();
        private System.Timers.Timer checkTimer = new System.Timers.Timer(5000);

        /// <summary>
        /// Created on first use; the setter can replace the shared instance.
        /// </summary>
        public static FileEditWatcher Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new FileEditWatcher();
                }
                return FileEditWatcher.instance;
            }
            set { FileEditWatcher.instance = value; }
        }

        public FileEditWatcher()
        {
            // The timer is enabled before the folder watcher is set up. If setup throws, the empty
            // catch hides it, the timer keeps ticking and ReceiveParam is never subscribed.
            try
            {
                checkTimer.Interval = 5000;
                checkTimer.Elapsed += new ElapsedEventHandler(timerCheck_Tick);
                checkTimer.AutoReset = true;
                checkTimer.Enabled = true;
                SetupFileSystemWatcher(Program.UI.UserInfo.UserDefaultFilePath, "*.*");
                Helper.eventSend += new SendHandler(ReceiveParam);
            }
            catch (Exception)
            {
            }
        }

        //定义Filewatcher的属性并验证某一目录，同时探测其目录下所有的文件
        public void SetupFileSystemWatcher(string watchPath, string filter)
        {
            fileSystemWatcher.Path = watchPath;
            fileSystemWatcher.Filter = filter;
            // Each call adds one more Changed handler, so calling this twice makes OnChanged run
            // twice for each event.
            fileSystemWatcher.Changed += new FileSystemEventHandler(OnChanged);
            // Raising is turned off while Path, Filter and NotifyFilter change, then turned back
            // on.
            fileSystemWatcher.EnableRaisingEvents = false;
            fileSystemWatcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.Attributes
                                              | NotifyFilters.Size | NotifyFilters.LastWrite | NotifyFilters.LastAccess
                                              | NotifyFilters.CreationTime | NotifyFilters.Security;
            fileSystemWatcher.IncludeSubdirectories = true;
            fileSystemWatcher.EnableRaisingEvents = true;
        }

        /// <summary>
        /// Only marks the task; the timer tick does the upload check later, so many change events
        /// for one save lead to one check.
        /// </summary>
        private void OnChanged(object source, FileSystemEventArgs e)
        {
            string localPath = e.FullPath;
            if ((File.Exists(localPath) || Directory.Exists(localPath)) && !Util.isHidden(localPath))
            {
                FileEditTask downloadTask = FindTask(localPath);
                if (downloadTask != null)
                {
                    downloadTask.IsValid = true;
                }
            }
        }

        /// <summary>
        /// Returns null when the matching task is already pending, uploading or its file is still
        /// open. Otherwise it reuses the task with the same path and file id, or makes a new one.
        /// The task is not added to the list here; AddFileEditTask does that.
        /// </summary>
        public FileEditTask CreateTask(string localPath, WorkSpaceEnum sp, String ownerId, String parentId, string parentPath, String fileHash, String fileId)
        {
            FileEditTask task = null;
            task = FindTask(localPath, fileId);
            if (task != null)
            {
                if (task.IsValid || task.IsUploading || Util.FileIsOpened(task.LocalPath))
                {
                    return null;
                }
                task.LocalPath = localPath;
                task.UploadWorkSpace = sp;
                task.OwnerId = ownerId;
                task.ParentId = parentId;
                task.ParentPath = parentPath;
                task.FileHash = fileHash;
                task.FileId = fileId;
            }
            if (task == null)
            {
                task = new FileEditTask(localPath, sp, ownerId, parentId, parentPath, fileHash, fileId);
            }

            return task;
        }

        //接收添加上传任务的调用
        private void ReceiveParam(object sender, object msg)
        {
            // msg must be a boxed int and sender a FileEditTask; 0 is the only code acted on.
            switch ((int)msg)
            {
                case 0:
                    // The upload is started through Util.SyncBeginInvoke with the main form rather
                    // than on the timer's thread.
                    Util.SyncBeginInvoke(Program.UI.MainForm, (MethodInvoker)delegate
                    {
                        FileEditTask t = sender as FileEditTask;
                        if (!t.IsUploading)
                        {
                            t.UploadFile();
                        }
                    });
                    break;
                default:
                    break;
            }
        }

        private bool isChecking;
        /// <summary>
        /// isChecking skips a tick that starts while the previous scan is still running.
        /// </summary>
        private void timerCheck_Tick(object sender, EventArgs e)
        {
            if (!isChecking)
            {
                isChecking = true;
                lock (taskList)
                {
                    // Walks backwards so that RemoveAt, and removals made inside DealwithTask, do
                    // not shift entries that are still to be visited.
                    for (int i = taskList.Count - 1; i >= 0; i--)
                    {
                        FileEditTask task = taskList[i];
                        if (task == null)
                        {
                            taskList.RemoveAt(i);
                            continue;
                        }
                        if (task.IsValid)
                        {
                            DealwithTask(task);
                        }
                    }
                }
                isChecking = false;
            }
        }

        private void DealwithTask(FileEditTask task)
        {
            if (task.IsReadOnly)
            {
                RemoveFileEditTask(task);
            }
            // A missing file removes the task.
            if (File.Exists(task.LocalPath))
            {
                // IsValid stays true here, so an open file is checked again on the next tick until
                // it is closed.
                if (Util.FileIsOpened(task.LocalPath))
                {
                    task.OccupyedWhenOpen = true;
                    return;
                }
                if (FileChanged(task))
                {
                    Helper.SendMessage(task, 0);
                }
                // Cleared whether or not the file changed, so only a new change event starts
                // another check.
                task.IsValid = false;
            }
            else
            {
                RemoveFileEditTask(task);
            }
        }

        /// <summary>
        /// The file counts as changed if any one of the three values differs. For example, size
        /// 1024 on both sides but a different last-write string gives true. The times are compared
        /// as strings made by Util.DateTimeConvert, so a finer difference that the conversion drops
        /// is not seen.
        /// </summary>
        private bool FileChanged(FileEditTask task)
        {
            FileInfo f = new FileInfo(task.LocalPath);
            long fileSize = f.Length;
            String localCreationTime = Util.DateTimeConvert(f.CreationTime);
            String localLastWriteTime = Util.DateTimeConvert(f.LastWriteTime);
            if (fileSize == task.FileSize && string.Equals(localCreationTime, task.LocalCreationTime)
                && string.Equals(localLastWriteTime, task.LocalLastWriteTime))
            {
                return false;
            }
            return true;
        }

        public void AddFileEditTask(FileEditTask fileEditTask)
        {
            // A task whose Id is already in the list is not added again. The timer is restarted if
            // RemoveFileEditTask stopped it when the list emptied.
            lock (taskList)
            {
                bool isExists = false;
                foreach (FileEditTask taskDone in taskList)
                {
                    if (taskDone.Id.Equals(fileEditTask.Id))
                    {
                        isExists = true;
                    }
                }
                if (!isExists)
                {
                    taskList.Add(fileEditTask);
                }
                if (taskList.Count > 0 && !checkTimer.Enabled)
                {
                    checkTimer.Start();
                }
            }
        }


        public void RemoveFileEditTask(FileEditTask fileEditTask)
        {
            lock (taskList)
            {
                taskList.Remove(fileEditTask);
                // Stops the timer when the last task leaves; AddFileEditTask starts it again.
                if (taskList.Count == 0)
                {
                    taskList.Clear();
                    checkTimer.Stop();
                }
            }
        }

        /// <summary>
        /// Compares with ordinal, case-sensitive String.Equals and returns the first task with that
        /// path.
        /// </summary>
        public FileEditTask FindTask(string taskPath)
        {
            lock (taskList)
            {
                foreach (FileEditTask fileEditTaskInList in taskList)
                {
                    if (String.Equals(taskPath, fileEditTaskInList.LocalPath))
                    {
                        return fileEditTaskInList;
                    }
                }
            }
            return null;
        }

        public FileEditTask FindTask(string taskPath, string fileId)
        {
            lock (taskList)
            {
                foreach (FileEditTask fileEditTaskInList in taskList)
                {
                    if (String.Equals(taskPath, fileEditTaskInList.LocalPath) && String.Equals(fileId, fileEditTaskInList.FileId))
                    {
                        return fileEditTaskInList;
                    }
                }
            }
            return null;
        }


        public void TryRemoveTask(FileEditTask task)
        {
            String localPath = task.LocalPath;
            // Tasks for .txt and .rar files stay in the list. EndsWith is case-sensitive, so
            // ".TXT" is removed.
            if (localPath.EndsWith(".txt") || localPath.EndsWith(".rar"))
            {
                return;
            }
            RemoveFileEditTask(task);
            task = null;
        }
    }
}
