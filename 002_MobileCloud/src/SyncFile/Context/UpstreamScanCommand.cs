/*
 * Upstream command of type Scan for a local change; each clone method returns a new scan command
 * that keeps the action type and replaces either the destination or the two paths.
 */
using System.IO;
using MobileCloud.SyncFile.Disk;

namespace MobileCloud.SyncFile.Context
{
    /// <summary>
    /// Command from Local to Remote
    /// </summary>
    public class UpstreamScanCommand : UpstreamCommand
    {
        private readonly bool forceScanAll;

        public UpstreamScanCommand(string oldPath, string path, UpstreamCommandDestination dest, WatcherChangeTypes actionType)
            : base(oldPath, path, UpstreamCommandType.Scan, dest, actionType)
        {
        }

        /// <summary>
        /// Keeps both current paths and changes only the destination.
        /// </summary>
        public override UpstreamCommand CloneWithNewDest(UpstreamCommandDestination dest)
        {
            return new UpstreamScanCommand(NorsarelSyncOldFilePath, NorsarelSyncFilePath, dest, ActionType);
        }

        public override UpstreamCommand CloneWithNewPath(string oldPath, string newPath)
        {
            return new UpstreamScanCommand(oldPath, newPath, Destination, ActionType);
        }
    }
}
