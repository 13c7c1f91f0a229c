/*
 * Declares watcher event kinds and a disk watcher contract: add or remove a watched root, each
 * returning a bool, and stop.
 */
using GalroFen;
using System.Windows.Forms;
using MobileCloud.SyncFile.Context;

namespace MobileCloud.SyncFile.Disk
{
    public enum EventType { FILE_CHANGE, DIR_CHANGE, NOOP }

    public interface DiskWatcher
    {
        bool RootReadyToWatch(string root);

        bool RemoveWatchedRoot(string root);

        void Stop();
    }
}
