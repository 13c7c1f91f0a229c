/*
 * Implements a last-in-first-out stack as a singly linked list. Push puts a new node on top
 * pointing to the old top, Pop unlinks it, and Pop on an empty stack returns null instead of
 * throwing. Contains walks from the top using object.Equals, so null values can be matched as
 * well.
 */
namespace MobileCloud
{
    /// <summary>Navigation stack of the list views; Top() walks down through Next to the bottom.</summary>
    internal class Node
    {
        public object Value { get; set; }
        public Node Next { get; set; }
    }

    internal class PathStack
    {
        private Node top;

        public bool Empty { get { return top == null; } }
        public Node Top() { return top; }
        public void Push(object value) { top = new Node { Value = value, Next = top }; }
        public object Pop()
        {
            if (top == null) return null;
            object v = top.Value; top = top.Next; return v;
        }
        public void Clear() { top = null; }
        public bool Contains(object value)
        {
            for (Node n = top; n != null; n = n.Next) if (Equals(n.Value, value)) return true;
            return false;
        }
    }
}
