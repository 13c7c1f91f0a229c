/*
 * Queues a file change for upload: a FileChange command carrying the old path, the new path, a
 * destination and the watcher change type. Both clone methods build a new command of the same type
 * and action, replacing only the destination or the two paths.
 */
using System.IO;

namespace MobileCloud.SyncFile.Context {
    /// <summary>
    /// 文件变更命令队列项
    /// </summary>
    public class UpstreamFileChangeCommand : UpstreamCommand {
        public UpstreamFileChangeCommand(string oldPath, string path, UpstreamCommandDestination dest, WatcherChangeTypes actionType) :
            base(oldPath, path, UpstreamCommandType.FileChange, dest, actionType) {
        }

        public override UpstreamCommand CloneWithNewDest(UpstreamCommandDestination dest) {
            // Keeps both paths, so a rename retargeted to another destination still knows its old
            // name.
            return new UpstreamFileChangeCommand(this.NorsarelSyncOldFilePath, this.NorsarelSyncFilePath, dest, this.ActionType);
        }

        public override UpstreamCommand CloneWithNewPath(string oldPath, string newPath) {
            return new UpstreamFileChangeCommand(oldPath, newPath, this.Destination, this.ActionType);
        }
    }
}
