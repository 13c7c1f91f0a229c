/*
 * Checks that FIFOExecutor runs queued IRunnable tasks one at a time in the order they were
 * submitted. It also checks that a task that throws does not stop the tasks queued after it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using GalroFen.Utils.Executor;
using Xunit;

namespace GalroFen.Tests
{
    public class FIFOExecutorTests
    {
        /// <summary>
        /// Wraps a lambda as an IRunnable so that each test task can record its number and detect
        /// overlap.
        /// </summary>
        private class Step : IRunnable
        {
            private readonly Action action;
            public Step(Action action) { this.action = action; }
            public void Run() { action(); }
        }

        [Fact]
        public void TasksRunOneAtATimeInOrderAndAFailureStopsNone()
        {
            var executor = new FIFOExecutor();
            var order = new List<int>();
            int running = 0, overlaps = 0;
            var last = new ManualResetEventSlim();
            // All thirty tasks are queued at once. The running counter goes above 1 only if two
            // tasks execute together, and the short sleep widens that window.
            for (int i = 0; i < 30; i++)
            {
                int n = i;
                executor.Execute(new Step(() =>
                {
                    if (Interlocked.Increment(ref running) > 1) overlaps++;
                    Thread.Sleep(1);
                    order.Add(n);
                    Interlocked.Decrement(ref running);
                    // Task 10 throws after it has recorded itself. If tasks 11 to 29 still appear
                    // in order, the failure did not stop the queue.
                    if (n == 10) throw new InvalidOperationException("task fails");
                    if (n == 29) last.Set();
                }));
            }
            // Task 29 signals completion, and the ten-second wait bounds the test if the executor
            // stalls.
            Assert.True(last.Wait(10000));
            Assert.Equal(Enumerable.Range(0, 30), order);
            Assert.Equal(0, overlaps);
        }
    }
}
