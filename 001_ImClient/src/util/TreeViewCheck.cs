/*
 * Keeps tree check boxes consistent after a node is checked or unchecked: the change spreads down
 * to every descendant and up through every ancestor.
 */
namespace ImClient.util
{
    using System;
    using System.Windows.Forms;

    public static class TreeViewCheck
    {
        public static void CheckControl(TreeViewEventArgs e)
        {
            // Checked changes made by code report their action as Unknown, so the writes below do
            // not start another pass when this runs from a check event.
            if ((e.Action != TreeViewAction.Unknown) && ((e.Node != null) && !Convert.IsDBNull(e.Node)))
            {
                CheckParentNode(e.Node);
                if (e.Node.Nodes.Count > 0)
                {
                    CheckAllChildNodes(e.Node, e.Node.Checked);
                }
            }
        }

        private static void CheckAllChildNodes(TreeNode pn, bool IsChecked)
        {
            foreach (TreeNode node in pn.Nodes)
            {
                node.Checked = IsChecked;
                if (node.Nodes.Count > 0)
                {
                    CheckAllChildNodes(node, IsChecked);
                }
            }
        }

        /// <summary>
        /// A parent is checked when any of its children is checked and cleared otherwise, then the
        /// rule repeats up to the root. For example, unchecking A under a parent with children A
        /// and a checked B leaves the parent checked.
        /// </summary>
        private static void CheckParentNode(TreeNode curNode)
        {
            bool flag = false;
            if (curNode.Parent != null)
            {
                foreach (TreeNode node in curNode.Parent.Nodes)
                {
                    if (node.Checked)
                    {
                        flag = true;
                        break;
                    }
                }
                if (flag)
                {
                    curNode.Parent.Checked = true;
                    CheckParentNode(curNode.Parent);
                }
                else
                {
                    curNode.Parent.Checked = false;
                    CheckParentNode(curNode.Parent);
                }
            }
        }
    }
}
