/*
 * Enums for upstream command kinds, the queue position a command is sent to and downstream event
 * kinds, plus a command interface exposing a path.
 */
namespace MobileCloud.SyncFile.Context
{
    public enum UpstreamCommandType { Scan, FileChange, FolderChange, Unbind }

    public interface ICommand
    {
        string NorsarelSyncFilePath { get;set;}
    }

    public enum UpstreamCommandDestination
    {
        ExecutionQueueTail, ExecutionQueueHead, DeleteQueue, PendingQueueTail, PendingQueueHead, FailedQueue
    }

    public enum DownEventType { Changed, Renamed, Deleted, Moved, Created, SyncAnAbsPath }
}
