using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace GalroFen.ComView
{
    /// <summary>
    /// A TreeView whose SelectedNodes holds the selected node, or with MultipleSelection every
    /// node picked with Ctrl held down (Ctrl on a picked node drops it again).
    /// </summary>
    public class TreeViewMS : TreeView
    {
        private ArrayList selectedNodes = new ArrayList();

        public bool MultipleSelection { get; set; }

        public ArrayList SelectedNodes
        {
            get { return selectedNodes; }
            set
            {
                Mark(selectedNodes, false);
                selectedNodes = value ?? new ArrayList();
                Mark(selectedNodes, true);
            }
        }

        private static void Mark(IEnumerable nodes, bool selected)
        {
            foreach (TreeNode node in nodes)
            {
                node.BackColor = selected ? SystemColors.Highlight : Color.Empty;
                node.ForeColor = selected ? SystemColors.HighlightText : Color.Empty;
            }
        }

        private bool Adding()
        {
            return MultipleSelection && (ModifierKeys & Keys.Control) != 0;
        }

        protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
        {
            if (Adding() && selectedNodes.Contains(e.Node))
            {
                selectedNodes.Remove(e.Node);
                Mark(new[] { e.Node }, false);
                e.Cancel = true;
            }
            base.OnBeforeSelect(e);
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            if (!Adding())
            {
                Mark(selectedNodes, false);
                selectedNodes.Clear();
            }
            if (e.Node != null && !selectedNodes.Contains(e.Node))
            {
                selectedNodes.Add(e.Node);
                Mark(new[] { e.Node }, true);
            }
            base.OnAfterSelect(e);
        }
    }
}
