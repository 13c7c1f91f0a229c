/*
 * Static helpers that remove one list's items from another and reverse a linked list in place.
 */
using System.Collections.Generic;

namespace GalroFen.Utils
{
    /// Created on 14-3-19.
    public class CollectionsUtils
    {
        public static void RemoveAll<T>(List<T> thisList, List<T> thatList)
        {
            foreach (T o in thatList)
            {
                // Remove drops only the first match per call, so removing [a] from [a, a, b]
                // leaves [a, b]; each duplicate in thatList removes one more.
                thisList.Remove(o);
            }
        }

        public static void ReverseLinkedList<T>(LinkedList<T> linkedList)
        {
            if (linkedList.First == null)
            {
                return;
            }

            LinkedListNode<T> last = linkedList.First;
            while (last.Next != null)
            {
                last = last.Next;
            }

            LinkedListNode<T> headNode = linkedList.First;
            LinkedListNode<T> tailNode = last;
            // Values are swapped rather than nodes, so node references keep their positions while
            // their values change; with 5 items half is 2 and the middle item stays put.
            int half = linkedList.Count / 2;
            for (int i = 0; i < half; i ++)
            {
                T tmp = headNode.Value;
                headNode.Value = tailNode.Value;
                tailNode.Value = tmp;

                headNode = headNode.Next;
                tailNode = tailNode.Previous;
            }
        }
    }
}
