/*
 * Holds downstream sync commands in three lists behind one lock: a plain FIFO for new commands,
 * and a pending list and a failed list whose entries can leave only 15 seconds after they were
 * added. Dequeue first takes an eligible pending command, then the head of the FIFO, then an
 * eligible failed command, and returns null when none of these yields one. For either timed list,
 * an expired entry is held back while any earlier entry in the same list has an equal path.
 * Commands on one path therefore leave in list order.
 */
using System;
using System.Collections.Generic;
using log4net;

namespace MobileCloud.SyncFile.Context
{
    /// <summary>
    /// An immutable pair of a command and the moment it becomes removable from a PendingQueue.
    /// </summary>
    class TimedCommand<T> where T : ICommand
    {
        readonly T command;

        /// <summary>
        /// Once this time is reached, RemoveExpiredCommand may return the entry; nothing here
        /// discards it.
        /// </summary>
        readonly DateTime expireTime;

        public TimedCommand(T command, DateTime expireTime)
        {
            this.command = command;
            this.expireTime = expireTime;
        }

        public T Command
        {
            get
            {
                return command;
            }
        }

        public DateTime ExpireTime
        {
            get
            {
                return expireTime;
            }
        }
    }

    /// <summary>
    /// Has no locking of its own; DownstreamCommandQueue calls it only inside lock(this).
    /// </summary>
    class PendingQueue<T> where T : ICommand
    {
        /// <summary>
        /// Each entry's expire time is its insertion time plus 15 seconds: an entry added at
        /// 10:00:00 becomes removable at 10:00:15.
        /// </summary>
        readonly TimeSpan EXPIRE_DURATION = new TimeSpan(0, 0, 15);

        readonly LinkedList<TimedCommand<T>> queue;

        public PendingQueue()
        {
            this.queue = new LinkedList<TimedCommand<T>>();
        }

        /// <summary>
        /// An entry put at the front is checked first, but it is also the earlier entry that holds
        /// back any later entry with an equal path.
        /// </summary>
        public void AddFirst(T command)
        {
            TimedCommand<T> newCommand = new TimedCommand<T>(command, DateTime.Now.Add(EXPIRE_DURATION));
            queue.AddFirst(newCommand);
        }

        public void AddLast(T command)
        {
            TimedCommand<T> newCommand = new TimedCommand<T>(command, DateTime.Now.Add(EXPIRE_DURATION));
            queue.AddLast(newCommand);
        }

        public void Clear()
        {
            queue.Clear();
        }

        /// <summary>
        /// Appends the commands in list order and does not clear the target list first.
        /// </summary>
        public void CopyToList(List<T> list)
        {
            foreach (TimedCommand<T> c in queue)
            {
                list.Add(c.Command);
            }
        }

        /// <summary>
        /// Equal times count as expired, so an entry is removable exactly at its expire time.
        /// </summary>
        private bool isExpired(DateTime now, TimedCommand<T> command)
        {
            return DateTime.Compare(now, command.ExpireTime) >= 0;
        }

        /// <summary>
        /// Throws on a null command; returns true if any queued command, expired or not, has an
        /// equal NorsarelSyncFilePath.
        /// </summary>
        public bool IsPathOverlapped(T command)
        {
            if (command == null)
            {
                throw new ArgumentNullException();
            }

            foreach (var timedCommand in queue)
            {
                if (IsPathOverlapped(command, timedCommand.Command))
                {
                    return true;
                }
            }
            return false;
        }

        private static bool IsPathOverlapped(T c1, T c2)
        {
            return c1.NorsarelSyncFilePath.Equals(c2.NorsarelSyncFilePath) || c2.NorsarelSyncFilePath.Equals(c1.NorsarelSyncFilePath);
        }

        /// <summary>
        /// Walks from the front and returns the first expired entry that has no earlier entry on an
        /// equal path, or default(T) if none qualifies. Example, with all three entries expired:
        /// for [A on p, B on p, C on q] it returns A, and the next call returns B. If A is not yet
        /// expired, B is blocked by A and C is returned.
        /// </summary>
        public T RemoveExpiredCommand()
        {
            DateTime now = DateTime.Now;
            for (LinkedListNode<TimedCommand<T>> node = queue.First; node != null; node = node.Next)
            {
                if (isExpired(now, node.Value))
                {
                    //  解决多个相关的命令之间的相互依赖问题，保证命令的顺序执行
                    bool isOverlapped = false;
                    // Scans only the nodes ahead of the current one; an earlier same-path entry
                    // blocks this one even if that earlier entry has not expired.
                    for (LinkedListNode<TimedCommand<T>> preNode = queue.First; !ReferenceEquals(preNode, node); preNode = preNode.Next)
                    {
                        if (IsPathOverlapped(preNode.Value.Command, node.Value.Command))
                        {
                            isOverlapped = true;
                            break;
                        }
                    }
                    if (!isOverlapped)
                    {
                        // The method removes and returns at once, so the loop never advances from
                        // a detached node.
                        queue.Remove(node);
                        return node.Value.Command;
                    }

                }
            }
            return default(T);
        }

        public int Count
        {
            get
            {
                return queue.Count;
            }
        }

        public bool IsEmpty
        {
            get
            {
                return queue.Count == 0;
            }
        }
    }

    /// <summary>
    /// Every public member locks this instance, so several threads can enqueue while another
    /// dequeues.
    /// </summary>
    public class DownstreamCommandQueue
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(DownstreamCommandQueue));
        
        private readonly PendingQueue<DownstreamCommand> pendingQueue = new PendingQueue<DownstreamCommand>();

        /// <summary>
        /// New commands are appended at the back by InnerEnqueue and taken from the front by
        /// Dequeue, with no delay.
        /// </summary>
        private readonly SimpleQueue<DownstreamCommand> staticQueue = new SimpleQueue<DownstreamCommand>();
        readonly PendingQueue<DownstreamCommand> failedQueue = new PendingQueue<DownstreamCommand>();
        long latestEventId = 0;

        public void Clear()
        {
            lock (this)
            {
                failedQueue.Clear();
                staticQueue.Clear();
                pendingQueue.Clear();
            }
        }

        public DownstreamCommand Dequeue()
        {
            DownstreamCommand command = null;
            lock (this)
            {
                // An eligible pending command comes ahead of any new command.
                command = pendingQueue.RemoveExpiredCommand();
                if (command != null)
                {
                    if (log.IsDebugEnabled)
                    {
                        log.Debug("Dequeue downstream command from pending queue: " + command);
                    }
                    return command;
                }

                // New commands come before failed ones; the failed list is tried only when the
                // FIFO is empty.
                if (!staticQueue.IsEmpty)
                {
                    command = staticQueue.RemoveFirst();
                    if (log.IsDebugEnabled)
                    {
                        log.Debug("Dequeue downstream command(static queue): " + command);
                    }
                } else if (!failedQueue.IsEmpty)
                {
                    // Can still return null when every failed entry is under 15 seconds old or is
                    // blocked by an earlier entry with the same path.
                    command = failedQueue.RemoveExpiredCommand();
                    if (log.IsDebugEnabled)
                    {
                        log.Debug("Dequeue downstream command(static queue): " + command);
                    }
                } 
                else
                {
                    return null;
                }

                return command;
            }
        }

        public void Enqueue(DownstreamCommand command)
        {
            lock (this)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("Enqueue downstream command: " + command);
                }
                InnerEnqueue(command);
            }
        }

        public void EnqueuePendingCommand(DownstreamCommand command)
        {
            lock (this)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("Add downstream command to pending queue: " + command);
                }
                // Pushed to the front, so it is checked first, but it still waits out its 15
                // seconds.
                pendingQueue.AddFirst(command);
            }
        }

        public void EnqueueFailedCommand(DownstreamCommand command)
        {
            lock (this)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("Add downstream command to failedQueue: " + command);
                }
                // Retried no sooner than 15 seconds from now, and only at a time when the FIFO is
                // empty.
                failedQueue.AddFirst(command);
            }
        }

        private void InnerEnqueue(DownstreamCommand newCommand)
        {
            staticQueue.AddLast(newCommand);
        }

        /// <summary>
        /// Adds up all three lists, including entries that are not yet eligible, so a non-zero
        /// Count does not mean Dequeue will return a command.
        /// </summary>
        public long Count
        {
            get
            {
                long size;
                lock(this)
                {
                    size = staticQueue.Count + pendingQueue.Count + failedQueue.Count;
                }
                return size;
            }
        }

        public long PendingCount
        {
            get
            {
                long size;
                lock (this)
                {
                    size = pendingQueue.Count;
                }
                return size;
            }
        }

        public long FailedCount
        {
            get
            {
                long size;
                lock (this)
                {
                    size = failedQueue.Count;
                }
                return size;
            }
        }
    }
}
