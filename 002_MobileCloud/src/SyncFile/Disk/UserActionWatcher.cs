/*
 * Watches sync root folders with three FileSystemWatchers per root and passes every create,
 * delete, change and rename on as one OnUserAction event, tagged as a file or a directory change.
 * RootReadyToWatch either re-enables the watchers already stored for a root or builds a new set. A
 * new set has one watcher for file names and writes under the root and one for directory names
 * under the root. The third watches the parent directory, filtered to the root's own name, so that
 * deleting or renaming the root itself is reported. Stop pauses every set, and RemoveWatchedRoot
 * disables, disposes and forgets one set.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace MobileCloud.SyncFile.Disk
{
    public class UserActionWatcher : DiskWatcher
    {
        /// <summary>
        /// For create, delete and change events, oldPath and path are the same full path; only
        /// renames pass a different old path.
        /// </summary>
        public delegate void ModifyActionHander(string oldPath, string path, WatcherChangeTypes actionType, EventType eventType);

        /// <summary>
        /// No SynchronizingObject is set on the watchers, so handlers run on the watchers'
        /// thread-pool threads, not on a UI thread.
        /// </summary>
        public event ModifyActionHander OnUserAction;

        /// <summary>
        /// Keys are the root strings exactly as given. RootReadyToWatch matches them ignoring case,
        /// while RemoveWatchedRoot uses the dictionary's default ordinal, case-sensitive lookup.
        /// </summary>
        private readonly Dictionary<string, WatcherTriple> rootToWatcherDic = new Dictionary<string, WatcherTriple>();

        private void FileHandler(object source, FileSystemEventArgs e)
        {
            // Copying the delegate first means a subscriber removed on another thread cannot leave
            // a null delegate between the check and the call.
            ModifyActionHander actionHander = OnUserAction;
            if (actionHander != null)
            {
                actionHander(e.FullPath, e.FullPath, e.ChangeType, EventType.FILE_CHANGE);
            }
        }

        private void FolderHandler(object source, FileSystemEventArgs e)
        {
            ModifyActionHander actionHander = OnUserAction;
            if (actionHander != null)
            {
                actionHander(e.FullPath, e.FullPath, e.ChangeType, EventType.DIR_CHANGE);
            }
        }

        /// <summary>
        /// Returns false and does nothing for a root that is not registered; each watcher's events
        /// are turned off before it is disposed.
        /// </summary>
        public bool RemoveWatchedRoot(string root)
        {
            WatcherTriple tripleWatcher;
            bool isExisted = rootToWatcherDic.TryGetValue(root, out tripleWatcher);
            if (isExisted)
            {
                tripleWatcher.fileWatcher.EnableRaisingEvents = false;
                tripleWatcher.fileWatcher.Dispose();

                tripleWatcher.dirWatcher.EnableRaisingEvents = false;
                tripleWatcher.dirWatcher.Dispose();

                tripleWatcher.rootWatcher.EnableRaisingEvents = false;
                tripleWatcher.rootWatcher.Dispose();

                rootToWatcherDic.Remove(root);
            }
            return isExisted;
        }

        private void RenameFileHandler(object source, RenamedEventArgs e)
        {
            ModifyActionHander actionHander = OnUserAction;
            if (actionHander != null)
            {
                actionHander(e.OldFullPath, e.FullPath, e.ChangeType, EventType.FILE_CHANGE);
            }
        }

        private void RenameFolderHandler(object source, RenamedEventArgs e)
        {
            ModifyActionHander actionHander = OnUserAction;
            if (actionHander != null)
            {
                actionHander(e.OldFullPath, e.FullPath, e.ChangeType, EventType.DIR_CHANGE);
            }
        }

        /// <summary>
        /// Returns true on both paths; a registered root, matched ignoring case, is only
        /// re-enabled.
        /// </summary>
        public bool RootReadyToWatch(string root)
        {
            foreach (var item in rootToWatcherDic)
            {
                if (item.Key.Equals(root, StringComparison.InvariantCultureIgnoreCase))
                {
                    item.Value.fileWatcher.EnableRaisingEvents = true;
                    item.Value.dirWatcher.EnableRaisingEvents = true;
                    item.Value.rootWatcher.EnableRaisingEvents = true;
                    return true;
                }
            }

            // For C:\Sync\Docs, rootName is Docs and parentDir is C:\Sync, because the extra minus
            // one drops the separator.
            var rootName = Path.GetFileName(root);
            var parentDir = root.Substring(0, root.Length - rootName.Length - 1);

            FileSystemWatcher fileWatcher = new FileSystemWatcher(root);
            FileSystemWatcher dirWatcher = new FileSystemWatcher(root);
            // The filter is the root's own name, so this watcher reports only that single entry of
            // the parent directory.
            FileSystemWatcher rootWatcher = new FileSystemWatcher(parentDir, rootName);

            fileWatcher.IncludeSubdirectories = true;
            dirWatcher.IncludeSubdirectories = true;
            // Not recursive, because only the root's own entry in the parent is of interest.
            rootWatcher.IncludeSubdirectories = false;


            // NotifyFilters.LastWrite 为解决锁定的文件修改之后不能即时保存至服务器的问题.
            fileWatcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.LastWrite;

            fileWatcher.Created += new FileSystemEventHandler(FileHandler);
            fileWatcher.Deleted += new FileSystemEventHandler(FileHandler);
            fileWatcher.Changed += new FileSystemEventHandler(FileHandler);
            fileWatcher.Renamed += new RenamedEventHandler(RenameFileHandler);

            // Reports directory-name changes only; this watcher has no Changed handler.
            dirWatcher.NotifyFilter = NotifyFilters.DirectoryName;
            dirWatcher.Created += new FileSystemEventHandler(FolderHandler);
            dirWatcher.Deleted += new FileSystemEventHandler(FolderHandler);
            dirWatcher.Renamed += new RenamedEventHandler(RenameFolderHandler);

            // Only deletes and renames are hooked on the parent, and they are reported as
            // directory changes.
            rootWatcher.Deleted += new FileSystemEventHandler(FolderHandler);
            rootWatcher.Renamed += new RenamedEventHandler(RenameFolderHandler);

            fileWatcher.EnableRaisingEvents = true;
            dirWatcher.EnableRaisingEvents = true;
            rootWatcher.EnableRaisingEvents = true;

            // Add would throw on an existing key, but an exact key match has already returned
            // through the case-insensitive loop above.
            rootToWatcherDic.Add(root, new WatcherTriple(fileWatcher, dirWatcher, rootWatcher));

            return true;
        }

        /// <summary>
        /// Only pauses the watchers; they stay in the dictionary undisposed, so a later
        /// RootReadyToWatch on the same root re-enables them and returns true.
        /// </summary>
        public void Stop()
        {
            foreach (var item in rootToWatcherDic)
            {
                item.Value.fileWatcher.EnableRaisingEvents = false;
                item.Value.dirWatcher.EnableRaisingEvents = false;
                item.Value.rootWatcher.EnableRaisingEvents = false;
            }
        }

        // 为同时解决文件与文件夹粒度的问题，分别对文件和文件夹建立watcher，同时为父目录建立watcher（避免子目录改变父目录名称仍不能watch到的问题）
        private class WatcherTriple
        {
            public readonly FileSystemWatcher dirWatcher;  // 文件夹watcher
            public readonly FileSystemWatcher fileWatcher; // 文件watcher
            public readonly FileSystemWatcher rootWatcher; // 父目录watcher


            public WatcherTriple(FileSystemWatcher fileWatcher, FileSystemWatcher dirWatcher,
                FileSystemWatcher rootWatcher)
            {
                this.fileWatcher = fileWatcher;
                this.dirWatcher = dirWatcher;
                this.rootWatcher = rootWatcher;
            }
        }
    }
}
