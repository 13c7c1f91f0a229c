using System.Collections.Generic;
using System.Threading;

namespace GalroFen.DataStructure
{
    /// <summary>
    /// A bounded FIFO queue: Enqueue waits while it is full, Dequeue waits while it is empty.
    /// </summary>
    public class BlockingQueue
    {
        private readonly Queue<object> queue = new Queue<object>();
        private readonly int capacity;

        public BlockingQueue(int capacity)
        {
            this.capacity = capacity;
        }

        public void Enqueue(object item)
        {
            lock (queue)
            {
                while (queue.Count >= capacity)
                {
                    Monitor.Wait(queue);
                }
                queue.Enqueue(item);
                Monitor.PulseAll(queue);
            }
        }

        public object Dequeue()
        {
            lock (queue)
            {
                while (queue.Count == 0)
                {
                    Monitor.Wait(queue);
                }
                object item = queue.Dequeue();
                Monitor.PulseAll(queue);
                return item;
            }
        }
    }
}
