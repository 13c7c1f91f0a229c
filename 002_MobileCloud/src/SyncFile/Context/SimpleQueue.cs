/*
 * A double-ended command list backed by a LinkedList, with virtual members so a derived queue can
 * change how adding, removing and counting work.
 */
namespace MobileCloud.SyncFile.Context
{
    using System.Collections.Generic;

    /// <summary>
    /// 简单的队列，这个类的实例不应单独存在
    /// </summary>
    class SimpleQueue<T> where T: ICommand
    {
        public SimpleQueue()
        {
            queue = new LinkedList<T>();
        }

        public virtual void AddFirst(T command)
        {
            queue.AddFirst(command);
        }

        public virtual void AddLast(T command)
        {
            queue.AddLast(command);
        }

        public virtual void Clear()
        {
            queue.Clear();
        }

        /// <summary>
        /// Appends items from head to tail without clearing the list first.
        /// </summary>
        public void CopyToList(List<T> list)
        {
            foreach (var command in queue)
            {
                list.Add(command);
            }
        }

        /// <summary>
        /// The queue must not be empty: First is then null and reading Value throws, so callers
        /// check IsEmpty first.
        /// </summary>
        public virtual T RemoveFirst()
        {
            T result = queue.First.Value;
            queue.RemoveFirst();
            return result;
        }

        public virtual T RemoveLast()
        {
            T result = queue.Last.Value;
            queue.RemoveLast();
            return result;
        }

        public virtual int Count
        {
            get
            {
                return queue.Count;
            }
        }

        public virtual bool IsEmpty
        {
            get
            {
                return Count == 0;
            }
        }

        /// <summary>
        /// Protected so that derived classes can read and change the list directly.
        /// </summary>
        protected readonly LinkedList<T> queue;
    }
}
