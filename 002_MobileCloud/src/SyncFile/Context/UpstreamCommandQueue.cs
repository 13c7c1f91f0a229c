/*
 * Holds upstream commands in four queues plus a set that keeps each command queued at most once,
 * and every public member locks on the instance. Enqueue routes a command by its Destination.
 * Dequeue takes a ready pending command first, then the execution queue, then the delete queue,
 * and last a ready failed command. A dequeued command leaves the set, so it can be enqueued again.
 */
namespace MobileCloud.SyncFile.Context
{
	using System;
	using System.Collections.Generic;
	using MobileCloud.SyncFile.Context;
	using MobileCloud.SyncFile.Disk;
	
	public class UpstreamCommandQueue
	{
        public void Clear()
        {
            lock (this)
            {
                executionQueue.Clear();
                deleteQueue.Clear();
                pendingQueue.Clear();
                uniqueCommandsSet.Clear();
                failedQueue.Clear();
            }
		}
		
		public UpstreamCommand Dequeue()
		{
			lock (this) {
				
				// 取队列中的最前一个命令，使命令的执行符合FIFO

			    UpstreamCommand command = pendingQueue.RemoveExpiredCommand();
			    if (command != null)
			    {
			        uniqueCommandsSet.Remove(command);
			        return command;
			    }

                if (!executionQueue.IsEmpty)
                {
                    // ExecutionQueueHead commands were added at the front, so they come out before
                    // commands added at the tail.
                    command = executionQueue.RemoveFirst();
                }
                else if (!deleteQueue.IsEmpty)
                {
                    command = deleteQueue.RemoveFirst();
                }
                else if (!failedQueue.IsEmpty)
                {
                    // This may yield null when no failed command is ready, and then null is
                    // returned.
                    command = failedQueue.RemoveExpiredCommand();
                    if (command == null)
                    {
                        return null;
                    }
                }
                else
                {
                    return null;
                }
                uniqueCommandsSet.Remove(command);
			    return command;
			}
		}
		
		public void Enqueue(UpstreamCommand command)
		{
		    if (command == null)
		    {
                throw new ArgumentNullException();
		    }
			
			lock (this) {
				// A command already queued is ignored without error, whatever its Destination;
				// equality comes from UpstreamCommand's own Equals and GetHashCode as used by
				// Dictionary.
				if (!uniqueCommandsSet.ContainsKey(command)) {
					InnerCommandEnqueue(command);
				}
			}
		}

		/// <summary>
		/// Called only under the lock; an unknown Destination throws before the set is updated, so
		/// nothing is recorded.
		/// </summary>
		void InnerCommandEnqueue(UpstreamCommand command)
		{
			switch (command.Destination) {
			case UpstreamCommandDestination.ExecutionQueueTail:
				executionQueue.AddLast(command);
				break;
			case UpstreamCommandDestination.ExecutionQueueHead:
				executionQueue.AddFirst(command);
				break;
			case UpstreamCommandDestination.DeleteQueue:
				deleteQueue.AddLast(command);
				break;
			case UpstreamCommandDestination.PendingQueueTail:
				pendingQueue.AddLast(command);
				break;
			case UpstreamCommandDestination.PendingQueueHead:
				pendingQueue.AddFirst(command);
				break;
            case UpstreamCommandDestination.FailedQueue:
                failedQueue.AddLast(command);
				break;
			default:
				throw new ArgumentException("unknown destionation " + command.Destination);
			}
			
			// The Dictionary serves as a set, and the null value carries nothing.
			uniqueCommandsSet.Add(command, null);
		}
		
		public void SetLatestJournalInfo(ImmutableNTFSJournalInfo latestJournalInfo)
		{
			lock (this) {
				this.latestJournalInfo = latestJournalInfo;
			}
		}
		
		public long Count
		{
			get {
				lock (this)
				{
				    // Counts commands in all four queues, including pending and failed ones that
				    // are not yet ready.
				    return pendingQueue.Count + executionQueue.Count + deleteQueue.Count + failedQueue.Count;
				}
			
			}
		}

        public long PendingCount
        {
            get 
            { 
                lock (this)
                {
                    return pendingQueue.Count;
                }
                    
            }
        }

        public long FailedCount
        {
            get
            {
                lock (this)
                {
                    return failedQueue.Count;
                }

            }
        }
		SimpleQueue<UpstreamCommand> deleteQueue = new SimpleQueue<UpstreamCommand>();
		SimpleQueue<UpstreamCommand> executionQueue = new SimpleQueue<UpstreamCommand>();
		ImmutableNTFSJournalInfo latestJournalInfo = new ImmutableNTFSJournalInfo();
		PendingQueue<UpstreamCommand> pendingQueue = new PendingQueue<UpstreamCommand>();
		/// <summary>
		/// Mirrors the queue contents: entries are added in InnerCommandEnqueue and removed in
		/// Dequeue, and Clear empties it together with the queues.
		/// </summary>
		Dictionary<UpstreamCommand, object> uniqueCommandsSet = new Dictionary<UpstreamCommand, object>();
	    readonly PendingQueue<UpstreamCommand> failedQueue = new PendingQueue<UpstreamCommand>();
	}
}
