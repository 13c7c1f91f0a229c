/*
 * Turns one file system change event into an upstream sync command. Run first expands both the old
 * and the new path to their long form with the case they have on disk. Then, unless the event is
 * NOOP, it builds a folder change command for DIR_CHANGE or a file change command for any other
 * event. The command is appended at the tail of the parent unit's upstream queue.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;
using MobileCloud.SyncFile.Context;
using MobileCloud.SyncFile.Interceptor;
using GalroFen.Utils.Executor;

namespace MobileCloud.SyncFile.Disk
{
    internal class PreambleTask : IRunnable
    {
        private const int MaxPath = 260;

        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.U4)]
        private static extern int GetLongPathName(
            [MarshalAs(UnmanagedType.LPTStr)] string lpszShortPath,
            [MarshalAs(UnmanagedType.LPTStr)] StringBuilder lpszLongPath,
            [MarshalAs(UnmanagedType.U4)] int cchBuffer);
        private static readonly Interceptors<ICommand> commandInterceptors = new Interceptors<ICommand>();
        private readonly EventType eventType;
        private readonly ImmutableNTFSJournalInfo journalInfo;
        private readonly string oldPath;
        private readonly string path;

        /// <summary>
        /// Parent SyncFoldUnit
        /// </summary>
        private SyncFoldUnit parent;

        private WatcherChangeTypes actionType;

        public PreambleTask(string oldPath, string path, EventType eventType, ImmutableNTFSJournalInfo journalInfo, SyncFoldUnit parent, WatcherChangeTypes actionType)
        {
            this.parent = parent;
            this.oldPath = oldPath;
            this.path = path;
            this.eventType = eventType;
            this.journalInfo = journalInfo;
            this.actionType = actionType;
        }

        /// <summary>
        /// Calls the Win32 GetLongPathName, starting with a 260-character buffer. A result below
        /// the capacity is the length of the path. A larger result is the size needed, so the
        /// buffer is rebuilt at that size and the call repeated. A result of 0 means the call
        /// failed, for example because the path no longer exists, and the input is then returned
        /// unchanged.
        /// </summary>
        private static string GetLongPathName(string path)
        {
            // Null or empty paths are returned as they are, without calling Windows.
            if (string.IsNullOrEmpty(path))
                return path;

            var builder = new StringBuilder(MaxPath);

            while (true)
            {
                int result = GetLongPathName(path, builder, builder.Capacity);

                if (result > 0 && result < builder.Capacity)
                {
                    //Success retrieving long filename
                    return builder.ToString(0, result);
                }

                if (result > 0)
                {
                    //Need more capacity in the buffer
                    //specified in the result variable
                    builder = new StringBuilder(result);
                    continue;
                }

                return path;
            }
        }

        public void Run()
        {
            string pathWithRightCase = null;
            string oldPathWithRightCase = null;
            try
            {
                oldPathWithRightCase = GetLongPathName(oldPath);
                pathWithRightCase = GetLongPathName(path);
            }
            catch (ArgumentOutOfRangeException e)
            {
                throw e;
            }

            // NOOP events produce no command, though the path lookups above still run.
            if (eventType == EventType.NOOP)
                return;

            if (eventType == EventType.DIR_CHANGE)
            {
                UpstreamCommand cmd = new UpstreamFolderChangeCommand(oldPathWithRightCase, pathWithRightCase, UpstreamCommandDestination.ExecutionQueueTail, actionType);
                // Without a parent unit the command is built but never queued.
                if (parent != null && cmd != null)
                    parent.SyncThread.UpstreamQ.Enqueue(cmd);
            }
            else
            {
                UpstreamCommand cmd = new UpstreamFileChangeCommand(oldPathWithRightCase, pathWithRightCase, UpstreamCommandDestination.ExecutionQueueTail, actionType);
                if (parent != null && cmd != null)
                    parent.SyncThread.UpstreamQ.Enqueue(cmd);
            }
        }
    }
}
