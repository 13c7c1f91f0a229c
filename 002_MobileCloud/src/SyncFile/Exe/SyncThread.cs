/*
 * Runs one background worker that drains two command queues for a SyncFoldUnit and hands each
 * command to the matching processor. MainLoop repeats until DeleteSync sets the delete flag. On
 * each pass it waits in one-second steps while paused, calls the parent's RequestSync2 when its
 * IsAkeyFlag is set, and otherwise runs at most one command. Downstream commands always take
 * precedence over upstream ones. The loop keeps the running flag and the parent's status and
 * file-change notifications up to date, while the public members let the owner feed, pause, clear
 * and stop it.
 */
using MobileCloud.SyncFile.Context;
using MobileCloud.SyncFile.Exe.Downstream;
using System;
using System.IO;
using System.Threading;
using MobileCloud.SyncFile.Disk;
using MobileCloud.SyncFile.Exe.Upstream;

namespace MobileCloud.SyncFile.Exe
{
    class SyncThread
    {
        /// <summary>
        /// Filled here by AddPendingComman and AddFailedComman, and read by the loop only when the
        /// downstream queue yields nothing.
        /// </summary>
        private readonly UpstreamCommandQueue upstreamQ = new UpstreamCommandQueue();

        /// <summary>
        /// Checked first on every pass, so its commands run ahead of any upstream work.
        /// </summary>
        private readonly MobileCloud.SyncFile.Context.DownstreamCommandQueue downstreamQ = new MobileCloud.SyncFile.Context.DownstreamCommandQueue();

        private readonly DownstreamCommandProcessor downstreamCommandProcessor;

        private readonly UpstreamCommandProcessor upstreamCommandProcessor;

        /// <summary>
        /// Created in the constructor but not started until StartSync is called.
        /// </summary>
        private readonly Thread syncThread;

        private MobileCloud.SyncFile.Disk.FileSystemListener fsListener;

        private bool isOffLine;

        private SyncFoldUnit parent;
        internal MobileCloud.SyncFile.Disk.FileSystemListener FsListener
        {
            get
            {
                return this.fsListener;
            }
            set
            {
                this.fsListener = value;
            }
        }

        public UpstreamCommandQueue UpstreamQ
        {
            get
            {
                return this.upstreamQ;
            }
        }

        public MobileCloud.SyncFile.Context.DownstreamCommandQueue DownstreamQ
        {
            get
            {
                return this.downstreamQ;
            }
        }

        /// <summary>
        /// Setting true also clears the running flag and reports status false to the parent.
        /// Setting false sends no notification; MainLoop simply resumes at its next one-second
        /// check.
        /// </summary>
        public bool IsPaused
        {
            get
            {
                return this.isPaused;
            }
            set
            {
                this.isPaused = value;
                if (this.isPaused)
                {
                    this.isRunning = false;
                    this.parent.NotifySyncStatusChange(false);
                }
            }
        }

        public bool IsRunning
        {
            get
            {
                return this.isRunning;
            }
            set
            {
                this.isRunning = value;
            }
        }
        /// <summary>
        /// Builds the listener and both processors against the same parent. The thread is marked as
        /// a background thread, so it does not keep the process alive on exit.
        /// </summary>
        public SyncThread(SyncFoldUnit parent)
        {
            this.parent = parent;
            this.fsListener = new MobileCloud.SyncFile.Disk.FileSystemListener(this.parent);
            this.downstreamCommandProcessor = new DownstreamCommandProcessor(parent);
            this.upstreamCommandProcessor = new UpstreamCommandProcessor(parent);
            this.syncThread = new Thread(new ThreadStart(this.MainLoop));
            this.syncThread.IsBackground = true;
            this.syncThread.Name = "SyncThread";
        }

        public void SetWatchPath(string watchPath)
        {
            fsListener.RootReadyToWatch(watchPath);
        }

        /// <summary>
        /// The delete flag is the only way out. NoCommandsToRun supplies a three-second delay when
        /// both queues are empty.
        /// </summary>
        private void MainLoop()
        {
            while (true)
            {
                if (!this.deleteThread)
                {
                    // Polls once a second and breaks early once DeleteSync sets the flag, which
                    // DeleteSync does before it pauses.
                    while (this.IsPaused)
                    {
                        Thread.Sleep(1000);
                        if (this.deleteThread)
                        {
                            break;
                        }
                    }
                    if (this.deleteThread)
                    {
                        break;
                    }
                    if (this.parent.IsAkeyFlag)
                    {
                        this.parent.RequestSync2();
                    }
                    else
                    {
                        this.ExecuteCommand();
                    }
                }
                else
                {
                    break;
                }
            }
        }

        /// <summary>
        /// The running flag turns true on the first command after an idle period, and status false
        /// is sent once at that point. After each command of either kind, the parent gets a
        /// file-change notice. Any exception from dequeuing or executing is caught and dropped, so
        /// the loop keeps going.
        /// </summary>
        private void ExecuteCommand()
        {
            MobileCloud.SyncFile.Context.ICommand nextAvailableCommand = null;
            try
            {
                nextAvailableCommand = this.GetNextAvailableCommand();
                if (nextAvailableCommand != null)
                {
                    if (!this.IsRunning)
                    {
                        this.IsRunning = true;
                        this.parent.NotifySyncStatusChange(false);
                    }
                    // A command that is neither kind is consumed without any action but still
                    // triggers NotifyFileChange.
                    if (nextAvailableCommand is MobileCloud.SyncFile.Context.UpstreamCommand)
                    {
                        this.upstreamCommandProcessor.ExecuteCommand(nextAvailableCommand as MobileCloud.SyncFile.Context.UpstreamCommand);
                    }
                    else if (nextAvailableCommand is MobileCloud.SyncFile.Context.DownstreamCommand)
                    {
                        this.downstreamCommandProcessor.ExecuteCommand(nextAvailableCommand as MobileCloud.SyncFile.Context.DownstreamCommand);
                    }
                    this.parent.NotifyFileChange();
                }
                else
                {
                    this.NoCommandsToRun();
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Example: with one downstream and three upstream commands queued, the first pass returns
        /// the downstream one and the next three return upstream ones, unless new downstream work
        /// arrives in between. Null from both queues means there is nothing to do.
        /// </summary>
        private MobileCloud.SyncFile.Context.ICommand GetNextAvailableCommand()
        {
            MobileCloud.SyncFile.Context.ICommand iCommand = this.DownstreamQ.Dequeue();
            
            if (iCommand == null)
            {
                iCommand = this.UpstreamQ.Dequeue();
            }

            if (iCommand != null)
            {
                 return iCommand;
            }
            return null;
        }
        /// <summary>
        /// Status true is reported only on the change from running to idle, so repeated idle passes
        /// stay silent. The three-second sleep keeps an empty loop from spinning.
        /// </summary>
        private void NoCommandsToRun()
        {
            try
            {
                if (this.IsRunning)
                {
                    this.IsRunning = false;
                    this.parent.NotifySyncStatusChange(true);
                }
                Thread.Sleep(3000);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Thread.Start may be called only once on a thread; a second call throws
        /// ThreadStateException.
        /// </summary>
        public void StartSync()
        {
            this.syncThread.Start();
        }

        /// <summary>
        /// Drops queued commands only; a command the loop has already dequeued is not affected.
        /// </summary>
        public void ClearAllMsgTask()
        {
            this.UpstreamQ.Clear();
            this.DownstreamQ.Clear();
        }

        /// <summary>
        /// Folders become scan commands covering all change types, and files become change commands
        /// marked Changed. Both are tagged for the pending queue tail.
        /// </summary>
        public void AddPendingComman(string oldPath, string path, bool isFile)
        {
            MobileCloud.SyncFile.Context.UpstreamCommand upstreamCommand;

            if (!isFile)
            {
                upstreamCommand = new MobileCloud.SyncFile.Context.UpstreamScanCommand(oldPath, path, MobileCloud.SyncFile.Context.UpstreamCommandDestination.PendingQueueTail, WatcherChangeTypes.All);
            }
            else
            {
                 upstreamCommand = new MobileCloud.SyncFile.Context.UpstreamFileChangeCommand(oldPath, path, MobileCloud.SyncFile.Context.UpstreamCommandDestination.PendingQueueTail, WatcherChangeTypes.Changed);
            }
            if (upstreamCommand != null)
            {
                this.UpstreamQ.Enqueue(upstreamCommand);
            }
        }
        /// <summary>
        /// Same mapping as AddPendingComman, but tagged for the execution queue tail instead of the
        /// pending one.
        /// </summary>
        public void AddFailedComman(string oldPath, string path, bool isFile)
        {
            MobileCloud.SyncFile.Context.UpstreamCommand upstreamCommand;

            if (!isFile)
            {
                upstreamCommand = new MobileCloud.SyncFile.Context.UpstreamScanCommand(oldPath, path, MobileCloud.SyncFile.Context.UpstreamCommandDestination.ExecutionQueueTail, WatcherChangeTypes.All);
            }
            else
            {
                 upstreamCommand = new MobileCloud.SyncFile.Context.UpstreamFileChangeCommand(oldPath, path, MobileCloud.SyncFile.Context.UpstreamCommandDestination.ExecutionQueueTail, WatcherChangeTypes.Changed);
            }
             if (upstreamCommand != null)
            {
                this.UpstreamQ.Enqueue(upstreamCommand);
            }
        }

        private bool isPaused = false;
        private bool isRunning = false;
        /// <summary>
        /// Nothing here ever resets this flag, so the worker cannot be resumed after DeleteSync.
        /// </summary>
        private bool deleteThread = false;
        /// <summary>
        /// Sets the delete flag before pausing so MainLoop leaves its wait or its next pass. It
        /// then stops the listener and empties both queues. Pausing also sends the parent status
        /// false. Any exception is swallowed.
        /// </summary>
        public void DeleteSync()
        {
            try
            {
                deleteThread = true;
                fsListener.Stop();
                this.IsPaused = true;
                this.UpstreamQ.Clear();
                DownstreamQ.Clear();
            }
            catch (Exception)
            {
            }
        }
    }
}
