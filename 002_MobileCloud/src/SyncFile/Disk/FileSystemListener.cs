/*
 * Turns local file-system events and cloud-side change notices into preamble tasks tied to one
 * SyncFoldUnit. Local events from UserActionWatcher are filtered, with renames passing straight
 * through, and wrapped as PreambleTask. Cloud notices arrive as a bracketed action string plus
 * parameters and become DownPreambleTask. Both kinds share one FIFOExecutor queue, so tasks run in
 * the order they were pushed.
 */
using System;
using GalroFen.Utils.Executor;
using System.IO;

using MobileCloud.SyncFile.Context;
using GalroFen.Utils;

namespace MobileCloud.SyncFile.Disk
{
    class FileSystemListener
    {
        readonly UserActionWatcher backupWatcher = new UserActionWatcher();
        /// <summary>
        /// A single queue for both directions keeps local and cloud tasks in submission order.
        /// </summary>
        readonly FIFOExecutor preambleWorker = new FIFOExecutor();
        private SyncFoldUnit parent;

        public FileSystemListener(SyncFoldUnit parent)
        {
            this.parent = parent;
            backupWatcher.OnUserAction += OnUserAction;
        }

        /// <summary>
        /// The path is passed as both the old and new path, and the event is tagged as Changed.
        /// </summary>
        private void OnNTFSAction(string path, ImmutableNTFSJournalInfo journalInfo, EventType eventType)
        {
            PushToPreamble(path, path, eventType, journalInfo, WatcherChangeTypes.Changed);
        }

        private void OnUserAction(string oldPath, string path, WatcherChangeTypes actionType,
            EventType eventType)
        {
            

           // Renames are queued without the hidden or missing-path check.
           if (actionType.Equals(WatcherChangeTypes.Renamed))
            {
                PushToPreamble(oldPath, path, eventType, actionType);
                return;
            }
            // Changed and Created events are dropped for temp, hidden or missing paths. Deletions
            // skip the check, since their path is already gone.
            if (actionType == WatcherChangeTypes.Changed || actionType == WatcherChangeTypes.Created)
            {
                if (FileIsHiddenOrNotExists(path))
                {
                    return;
                }
            }

            PushToPreamble(oldPath, path, eventType, actionType);
        }


        public void PushToPreamble(string oldPath, string path, EventType eventType,
            WatcherChangeTypes actionType)
        {
            // The public overload supplies an empty ImmutableNTFSJournalInfo.
            PushToPreamble(oldPath, path, eventType, new ImmutableNTFSJournalInfo(), actionType);
        }

        private void PushToPreamble(string oldPath, string path, EventType eventType,
            ImmutableNTFSJournalInfo journalUpdateInfo, WatcherChangeTypes actionType)
        {
            preambleWorker.Execute(new PreambleTask(oldPath, path, eventType,
                journalUpdateInfo, parent, actionType));
        }

        /// <summary>
        /// Changed, deleted and created take one parameter (the file id). Renamed takes the file id
        /// and the new name; moved takes the file id and the target parent id. A wrong parameter
        /// count gives "", and a non-string parameter gives null through as.
        /// </summary>
        public void PushToDownPreamble(string actionType, string parentId, params object[] param)
        {
            DownPreambleTask task = null;

            if ("[changed]".Equals(actionType))
            {
                string fileId = (param != null && param.Length == 1) ? (param[0] as string) : "";
                task = new DownPreambleTask(parent, DownEventType.Changed, parentId);
                task.FileId = fileId;
            }
            else if ("[deleted]".Equals(actionType))
            {
                string fileId = (param != null && param.Length == 1) ? (param[0] as string) : "";
                task = new DownPreambleTask(parent, DownEventType.Deleted, parentId);
                task.FileId = fileId;
            }
            else if ("[renamed]".Equals(actionType))
            {
                string fileId = (param != null && param.Length == 2) ? (param[0] as string) : "";
                string newName = (param != null && param.Length == 2) ? (param[1] as string) : "";
                task = new DownPreambleTask(parent, DownEventType.Renamed, parentId);
                task.FileId = fileId;
                task.NewName = newName;
            }
            else if ("[moved]".Equals(actionType))
            {
                string fileId = (param != null && param.Length == 2) ? (param[0] as string) : "";
                string targetParentId = (param != null && param.Length == 2) ? (param[1] as string) : "";
                task = new DownPreambleTask(parent, DownEventType.Moved, parentId);
                task.FileId = fileId;
                task.TargetParentId = targetParentId;
            }
            else if ("[created]".Equals(actionType))
            {
                string fileId = (param != null && param.Length == 1) ? (param[0] as string) : "";
                task = new DownPreambleTask(parent, DownEventType.Created, parentId);
                task.FileId = fileId;
            }
            // An unrecognised action string leaves task null, so nothing is queued.
            if (task != null)
            {
                preambleWorker.Execute(task);
            }
        }
    

        public void RemoveWatchRoot(string root)
        {
            backupWatcher.RemoveWatchedRoot(root);
        }

        public void RootReadyToWatch(string root)
        {
            backupWatcher.RootReadyToWatch(root);
        }

        public void Stop()
        {
            backupWatcher.Stop();
        }

        // 判断是否隐藏文件或是不存在的文件
        private bool FileIsHiddenOrNotExists(string filePath)
        {
            try
            {
                FileInfo info = new FileInfo(filePath);
                // 过滤.tmp临时文件
                if (info.Name.EndsWith(".tmp") || info.Name.StartsWith("~$"))
                {
                    return true;
                }
                // A path that is neither a file nor a folder counts as missing.
                if (!File.Exists(filePath) && !Directory.Exists(filePath))
                {
                    return true;
                }
                FileAttributes attributes = info.Attributes & FileAttributes.Hidden;
                return attributes == FileAttributes.Hidden;
            }
            catch (Exception)
            {
                // Any exception, such as an invalid path, gives false, so the event is still
                // queued.
                return false;
            }
        }
    }
}
