/*
 * Runs submitted IRunnable tasks one at a time, in submission order, on a thread-pool thread.
 * Execute enqueues under the instance lock and starts a worker only when none is running. The
 * worker drains the queue and clears bWorkerStarted under the same lock once the queue is empty,
 * so the next Execute starts a new worker.
 */
using System.Collections.Generic;
using System.Threading;
using log4net;

namespace GalroFen.Utils.Executor
{
    /// Created on 14-11-6.
    public class FIFOExecutor
    {
        private static ILog log = LogManager.GetLogger(typeof(FIFOExecutor));

        private void ProcessQueuedItems(object ignored)
        {
            while (true)
            {
                try
                {
                    // Each task runs while the lock is held, so Execute callers block until it
                    // finishes; the finally releases the lock after every item, including on
                    // break.
                    Monitor.Enter(this);
                    if (workItems.Count == 0)
                    {
                        bWorkerStarted = false;
                        break;
                    }

                    IRunnable request = workItems.Dequeue();
                    request.Run();
                }
                catch (System.Exception exc)
                {
                    // A failing task is logged, and the loop moves on to the next item.
                    log.Fatal("There is exception during process the FIFO request", exc);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }

        private Queue<IRunnable> workItems = new Queue<IRunnable>();
        private bool bWorkerStarted;

        public void Execute(IRunnable task)
        {
            lock (this)
            {
                workItems.Enqueue(task);
                if (!bWorkerStarted)
                {
                    bWorkerStarted = true;
                    ThreadPool.UnsafeQueueUserWorkItem(ProcessQueuedItems, null);
                }
            }
        }

    }
}
