/*
 * A TreeView whose one change is turning on DoubleBuffered when constructed.
 */
using System.Windows.Forms;

namespace ImClient.custom
{
    /// <summary>
    /// 双缓冲的树，展开大量节点时不闪烁
    /// </summary>
    public class TreeViewEx : TreeView
    {
        public TreeViewEx()
        {
            DoubleBuffered = true;
        }
    }
}
