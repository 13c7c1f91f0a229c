// Stand-ins for CSkin's SkinToolStrip and SkinContextMenuStrip: Windows Forms strips painted with the skin colours
// (menu background, item highlight and border, text colours, arrows and separators; for a tool strip's own
// buttons the Base* colours and images).
using System.Drawing;
using System.Windows.Forms;
using CCWin.SkinClass;

namespace CCWin.SkinControl
{
    /// <summary>The colour set shared by both skin strips.</summary>
    public interface ISkinStripColors
    {
        Color Arrow { get; }
        Color Back { get; }
        Color Base { get; }
        Color DropDownImageSeparator { get; }
        Color Fore { get; }
        Color HoverFore { get; }
        Color ItemBorder { get; }
        bool ItemBorderShow { get; }
        Color ItemHover { get; }
        Color ItemPressed { get; }
        Color ItemSplitter { get; }
        Color TitleColor { get; }
    }

    internal class SkinStripRenderer : ToolStripProfessionalRenderer
    {
        private readonly ISkinStripColors c;

        public SkinStripRenderer(ISkinStripColors colors) { c = colors; RoundedEdges = false; }

        private SkinToolStrip Bar(ToolStripItem item) => item.Owner as SkinToolStrip;

        protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
        {
            using (var b = new SolidBrush(e.ToolStrip is ToolStripDropDown ? c.Back : c.Base)) e.Graphics.FillRectangle(b, e.AffectedBounds);
        }

        protected override void OnRenderImageMargin(ToolStripRenderEventArgs e)
        {
            using (var b = new SolidBrush(c.TitleColor)) e.Graphics.FillRectangle(b, e.AffectedBounds);
            using (var pen = new Pen(c.DropDownImageSeparator)) e.Graphics.DrawLine(pen, e.AffectedBounds.Right, e.AffectedBounds.Top, e.AffectedBounds.Right, e.AffectedBounds.Bottom);
        }

        protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e) => Item(e);
        protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e) => Item(e);
        protected override void OnRenderDropDownButtonBackground(ToolStripItemRenderEventArgs e) => Item(e);
        protected override void OnRenderSplitButtonBackground(ToolStripItemRenderEventArgs e) => Item(e);

        private void Item(ToolStripItemRenderEventArgs e)
        {
            ToolStripItem item = e.Item;
            var r = new Rectangle(Point.Empty, item.Size);
            bool down = item.Pressed || (item as ToolStripButton)?.Checked == true;
            if (!item.Selected && !down) return;
            SkinToolStrip bar = Bar(item);
            if (bar != null)
            {
                Image img = down ? bar.BaseItemDown ?? bar.BaseItemMouse : bar.BaseItemMouse;
                if (img != null) e.Graphics.DrawImage(img, r);
                else using (var b = new SolidBrush(down ? bar.BaseItemPressed : bar.BaseItemHover)) e.Graphics.FillRectangle(b, r);
                if (bar.BaseItemBorderShow) using (var pen = new Pen(bar.BaseItemBorder)) e.Graphics.DrawRectangle(pen, 0, 0, r.Width - 1, r.Height - 1);
                return;
            }
            if (!item.Enabled) return;
            r.Inflate(-2, 0);
            using (var b = new SolidBrush(down ? c.ItemPressed : c.ItemHover)) e.Graphics.FillRectangle(b, r);
            if (c.ItemBorderShow) using (var pen = new Pen(c.ItemBorder)) e.Graphics.DrawRectangle(pen, r.X, r.Y, r.Width - 1, r.Height - 1);
        }

        protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
        {
            SkinToolStrip bar = Bar(e.Item);
            bool hot = e.Item.Selected || e.Item.Pressed;
            if (e.Item.Enabled) e.TextColor = bar != null ? (hot ? bar.BaseHoverFore : bar.BaseFore) : (hot ? c.HoverFore : c.Fore);
            base.OnRenderItemText(e);
        }

        protected override void OnRenderArrow(ToolStripArrowRenderEventArgs e)
        {
            e.ArrowColor = c.Arrow;
            base.OnRenderArrow(e);
        }

        protected override void OnRenderSeparator(ToolStripSeparatorRenderEventArgs e)
        {
            Color color = e.ToolStrip is ToolStripDropDown ? c.ItemSplitter : (e.ToolStrip as SkinToolStrip)?.BaseItemSplitter ?? c.ItemSplitter;
            var r = e.Item.ContentRectangle;
            using (var pen = new Pen(color))
                if (e.Vertical) e.Graphics.DrawLine(pen, r.Width / 2, r.Top, r.Width / 2, r.Bottom);
                else e.Graphics.DrawLine(pen, r.Left + 25, r.Height / 2, r.Right, r.Height / 2);
        }
    }

    public class SkinContextMenuStrip : ContextMenuStrip, ISkinStripColors
    {
        public SkinContextMenuStrip() { Renderer = new SkinStripRenderer(this); }

        public Color Arrow { get; set; } = Color.Black;
        public Color Back { get; set; } = Color.White;
        public int BackRadius { get; set; } = 4;
        public Color Base { get; set; } = Color.White;
        public Color DropDownImageSeparator { get; set; } = Color.Silver;
        public Color Fore { get; set; } = Color.Black;
        public Color HoverFore { get; set; } = Color.White;
        public bool ItemAnamorphosis { get; set; }
        public Color ItemBorder { get; set; } = Color.SteelBlue;
        public bool ItemBorderShow { get; set; }
        public Color ItemHover { get; set; } = Color.SteelBlue;
        public Color ItemPressed { get; set; } = Color.SteelBlue;
        public int ItemRadius { get; set; } = 4;
        public RoundStyle ItemRadiusStyle { get; set; }
        public Color ItemSplitter { get; set; } = Color.Silver;
        public RoundStyle RadiusStyle { get; set; }
        public bool TitleAnamorphosis { get; set; }
        public Color TitleColor { get; set; } = Color.White;
        public int TitleRadius { get; set; } = 4;
        public RoundStyle TitleRadiusStyle { get; set; }
    }

    public class SkinToolStrip : ToolStrip, ISkinStripColors
    {
        public SkinToolStrip() { Renderer = new SkinStripRenderer(this); }

        protected override void OnItemAdded(ToolStripItemEventArgs e)
        {
            base.OnItemAdded(e);
            if (e.Item is ToolStripDropDownItem item) item.DropDown.Renderer = Renderer;
        }

        public Color Arrow { get; set; } = Color.Black;
        public Color Back { get; set; } = Color.White;
        public int BackRadius { get; set; } = 4;
        public Rectangle BackRectangle { get; set; } = new Rectangle(4, 4, 4, 4);
        public Color Base { get; set; } = Color.Transparent;
        public Color BaseFore { get; set; } = Color.Black;
        public bool BaseForeAnamorphosis { get; set; }
        public int BaseForeAnamorphosisBorder { get; set; } = 4;
        public Color BaseForeAnamorphosisColor { get; set; } = Color.White;
        public Color BaseHoverFore { get; set; } = Color.Black;
        public bool BaseItemAnamorphosis { get; set; }
        public Color BaseItemBorder { get; set; } = Color.Gray;
        public bool BaseItemBorderShow { get; set; }
        public Image BaseItemDown { get; set; }
        public Color BaseItemHover { get; set; } = Color.FromArgb(60, Color.White);
        public Image BaseItemMouse { get; set; }
        public Color BaseItemPressed { get; set; } = Color.FromArgb(90, Color.White);
        public int BaseItemRadius { get; set; } = 2;
        public RoundStyle BaseItemRadiusStyle { get; set; }
        public Color BaseItemSplitter { get; set; } = Color.Silver;
        public Color DropDownImageSeparator { get; set; } = Color.Silver;
        public Color Fore { get; set; } = Color.Black;
        public Color HoverFore { get; set; } = Color.White;
        public bool ItemAnamorphosis { get; set; }
        public Color ItemBorder { get; set; } = Color.SteelBlue;
        public bool ItemBorderShow { get; set; }
        public Color ItemHover { get; set; } = Color.SteelBlue;
        public Color ItemPressed { get; set; } = Color.SteelBlue;
        public int ItemRadius { get; set; } = 3;
        public RoundStyle ItemRadiusStyle { get; set; }
        public Color ItemSplitter { get; set; } = Color.Silver;
        public RoundStyle RadiusStyle { get; set; }
        public bool TitleAnamorphosis { get; set; }
        public Color TitleColor { get; set; } = Color.White;
        public int TitleRadius { get; set; } = 4;
        public RoundStyle TitleRadiusStyle { get; set; }
    }
}
