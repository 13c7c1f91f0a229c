using System.Drawing;

namespace GalroFen.Properties
{
    /// <summary>
    /// The images BaseTreeView draws; blank placeholders of the sizes it lays out.
    /// </summary>
    internal static class Resources
    {
        internal static readonly Bitmap tree_NodeExpend = new Bitmap(9, 9);
        internal static readonly Bitmap tree_NodeCollaps = new Bitmap(9, 9);
        internal static readonly Bitmap checkbox_tick_normal = new Bitmap(13, 13);
        internal static readonly Bitmap checkbox_normal = new Bitmap(13, 13);
        internal static readonly Bitmap search = new Bitmap(16, 16);
    }
}
