/*
 * Folder-change queue command: the constructor fixes the type to FolderChange and passes the
 * paths, destination and action to UpstreamCommand; each clone is a new object, so its retry count
 * restarts at 0.
 */
using System.IO;

namespace MobileCloud.SyncFile.Context {
    /// <summary>
    /// 文件夹变更命令队列项
    /// </summary>
    public class UpstreamFolderChangeCommand : UpstreamCommand{
        public UpstreamFolderChangeCommand(string oldPath, string path, UpstreamCommandDestination dest, System.IO.WatcherChangeTypes actionType):
            base(oldPath, path, UpstreamCommandType.FolderChange, dest, actionType) {

        }

        /// <summary>
        /// 复制一份副本
        /// </summary>
        /// <param name="dest">命令目标</param>
        /// <returns>命令副本</returns>
        public override UpstreamCommand CloneWithNewDest(UpstreamCommandDestination dest) {
            // Equality ignores the destination, so this copy equals the original in the queue's
            // duplicate check.
            return new UpstreamFolderChangeCommand(this.NorsarelSyncOldFilePath, this.NorsarelSyncFilePath, dest, this.ActionType);
        }
        /// <summary>
        /// 复制一份副本
        /// </summary>
        /// <param name="oldPath">旧路径</param>
        /// <param name="newPath">新路径</param>
        /// <returns>命令副本</returns>
        public override UpstreamCommand CloneWithNewPath(string oldPath, string newPath) {
            // Both paths are replaced, so the copy equals the original only if the new paths match
            // the old ones.
            return new UpstreamFolderChangeCommand(oldPath, newPath, this.Destination, this.ActionType);
        }
    }
}
