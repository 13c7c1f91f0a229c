/*
 * Carries out upstream (local to cloud) commands against the SyncFoldUnit passed in.
 * ExecuteCommand first applies its gates: root path validity, a time-limit flag for non-backup
 * units, and a size or count limit for non-rename commands. It then sends Scan to a folder scan,
 * ignores Unbind, and otherwise picks a handler by what now exists on disk: file, directory or
 * neither. When a rename is rejected or fails, the handlers fall back to rescanning or
 * re-uploading both the old and new paths. Occupied files are re-enqueued at the pending queue
 * tail, and redoable failures go to the failed queue with a higher retry count.
 */
using MobileCloud.SyncFile.Context;
using System;
using System.IO;

namespace MobileCloud.SyncFile.Exe.Upstream
{
    class UpstreamCommandProcessor
    {
        SyncFoldUnit parent;

        public UpstreamCommandProcessor(SyncFoldUnit parent)
        {
            this.parent = parent;
        }

        /// <summary>
        /// 执行一条command,用条件判断的方式，寻找对应分支。
        /// 1. 当本地文件已经被删除后，同步到云端。
        /// 2. 对于一个RenameEvent第一个参数是改变后的名字，另一个是SugonSyncOldFilePath 修改之前的的名字。
        /// 3. command.CloneWithNewDest(UpstreamCommandDestination.PendingQueueTail) 可以放置命令在待修改队列的尾部。
        /// </summary>
        /// <param name="command">满足一定的条件的命令</param>
        public void ExecuteCommand(UpstreamCommand command)
        {
            if (!parent.CheckRootPathValid())
            {
                return;
            }

            if (!parent.IsBackup && Program.SYNC_LIMITED_TIME_BOOLEAN)
            {
                return;
            }
            //如果不是重命名，是否是云盘，如果超过云盘的大小、文件数量不上传
            if (command.ActionType != (System.IO.WatcherChangeTypes.Renamed) && Util.SyncFileLimited(command.NorsarelSyncFilePath, parent.IsBackup, parent.IsManualBackup) == FileLimitedType.SYNC_MYSELF_LIMITE)
            {
                // Only non-rename commands are limit-checked, so renaming an item that is over the
                // limit still goes ahead.
                return;
            }
            // Scan and Unbind return here, before any check of whether the path exists on disk.
            switch (command.Type)
            {
                case UpstreamCommandType.Scan:
                    parent.SyncScanFold(command.NorsarelSyncFilePath);
                    return;
                case UpstreamCommandType.Unbind:
                    return;
            }

            // Files are checked before directories, and a path that exists as neither is treated
            // as gone.
            if (File.Exists(command.NorsarelSyncFilePath))
            {
                HandleFile(command);
            }
            else if (Directory.Exists(command.NorsarelSyncFilePath))
            {
                HandleDir(command);
            }
            else
            {
                ObjectNotFound(command);
            }
        }

        /// <summary>
        /// Only a Deleted action does anything here, returning SyncDelectFile's result; any other
        /// action on a vanished path returns true and is dropped.
        /// </summary>
        private bool ObjectNotFound(UpstreamCommand command)
        {
            /*
             * 如果删除事件后判断这个文件已经不存在了，就在云端删除
             */
            if (command.ActionType == (System.IO.WatcherChangeTypes.Deleted))
            {
                return parent.SyncDelectFile(command.NorsarelSyncFilePath);
            }
            return true;
        }

        private bool HandleDir(UpstreamCommand command)
        {
            // Only Renamed and Created are handled; any other action on an existing directory is
            // ignored.
            if (command.ActionType == (System.IO.WatcherChangeTypes.Renamed))
            {
                //重命名失败时，重新扫描改名前后的文件夹
                if (RenameTargetIsvalid(command.NorsarelSyncFilePath) == false || parent.SyncRenameFile(command.NorsarelSyncOldFilePath, command.NorsarelSyncFilePath) == false)
                {
                    // Because of the short-circuit, SyncRenameFile is skipped when the target is
                    // invalid, and both folders are rescanned in either failure case.
                    parent.SyncScanFold(command.NorsarelSyncOldFilePath);
                    parent.SyncScanFold(command.NorsarelSyncFilePath);
                }
            }
            else if (command.ActionType == (System.IO.WatcherChangeTypes.Created))
            {
                parent.SyncScanFold(command.NorsarelSyncFilePath);
            }
            return true;
        }

        /// <summary>
        /// "report.tmp" and "~$report.docx" both give false, as does a path that no longer exists
        /// as a file or a directory.
        /// </summary>
        private bool RenameTargetIsvalid(string filePath)
        {
            FileInfo info = new FileInfo(filePath);
            if (info.Name.EndsWith(".tmp") || info.Name.StartsWith("~$"))
            {
                return false;
            }
            else if (!File.Exists(filePath) && !Directory.Exists(filePath))
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        private bool HandleFile(UpstreamCommand command)
        {
            if (command.ActionType == WatcherChangeTypes.Renamed)
            {
                // If the rename cannot be synced, the old and new paths are each uploaded on their
                // own, and each one can queue its own retry.
                if (RenameTargetIsvalid(command.NorsarelSyncFilePath) == false || parent.SyncRenameFile(command.NorsarelSyncOldFilePath, command.NorsarelSyncFilePath) == false)
                {
                    SyncResult res1 = parent.SyncFile_Up(command.NorsarelSyncOldFilePath);
                    if (res1 == SyncResult.FileOccupied)
                    {
                        UpstreamCommand retry = command.CloneWithNewDest(UpstreamCommandDestination.PendingQueueTail);
                        // The retry becomes a Changed command whose new and old paths both point
                        // at the old path.
                        retry.NorsarelSyncFilePath = retry.NorsarelSyncOldFilePath;
                        retry.ActionType = WatcherChangeTypes.Changed;
                        parent.SyncThread.UpstreamQ.Enqueue(retry);
                    }
                    SyncResult res2 = parent.SyncFile_Up(command.NorsarelSyncFilePath);
                    if (res2 == SyncResult.FileOccupied)
                    {
                        UpstreamCommand retry = command.CloneWithNewDest(UpstreamCommandDestination.PendingQueueTail);
                        // Same as the retry above, but both paths point at the new path.
                        retry.NorsarelSyncOldFilePath = retry.NorsarelSyncFilePath;
                        retry.ActionType = WatcherChangeTypes.Changed;
                        parent.SyncThread.UpstreamQ.Enqueue(retry);
                    }
                }
            }
            else
            {
                // Any non-rename action uploads the file, including Created, Changed, or Deleted
                // on a path that exists again.
                SyncResult res = parent.SyncFile_Up(command.NorsarelSyncFilePath);
                if (res == SyncResult.FileOccupied)
                {
                    // An occupied file is retried unchanged at the pending tail, without a CanRedo
                    // check and without raising the retry count.
                    UpstreamCommand retry = command.CloneWithNewDest(UpstreamCommandDestination.PendingQueueTail);
                    parent.SyncThread.UpstreamQ.Enqueue(retry);
                }
                else if (res == SyncResult.Failed && command.CanRedo())
                {
                    // The count is raised on the clone, so CanRedo on later attempts sees the
                    // higher value.
                    UpstreamCommand retry = command.CloneWithNewDest(UpstreamCommandDestination.FailedQueue);
                    retry.FailedRetryCount = retry.FailedRetryCount + 1;
                    parent.SyncThread.UpstreamQ.Enqueue(retry);
                }
                else if (res == SyncResult.Failed_WebChanged && command.CanRedo())
                {
                    // Cloud-side info is refreshed before retrying; if no file object is found,
                    // the retry is still enqueued.
                    FileObject fileObject = parent.SearchFileObject(command.NorsarelSyncFilePath);
                    if (fileObject != null)
                    {
                        parent.UpdateFileObjInfo(fileObject.ParentId, fileObject.Id);
                    }
                    UpstreamCommand retry = command.CloneWithNewDest(UpstreamCommandDestination.FailedQueue);
                    retry.FailedRetryCount = retry.FailedRetryCount + 1;
                    parent.SyncThread.UpstreamQ.Enqueue(retry);
                }
            }
            return true;
        }
        private static void Unlock(string path)
        {
        }
    }
}
