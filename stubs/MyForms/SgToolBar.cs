// Stand-in for the MyForms segment tool bar: a row of items (image above text) of which one is selected.
// A click on another item selects it and raises SelectedIndexChanged, on the selected one SelectedItemClick;
// SetSelectIndex only marks an item.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace MyForms
{
    public class SgToolItem
    {
        public Image Image { get; set; }
        public string Text { get; set; }
        public object Tag { get; set; }
    }

    public class SgToolBar : Control
    {
        public class SgToolItemCollection : Collection<SgToolItem>
        {
            private readonly Control owner;

            public SgToolItemCollection(Control owner) { this.owner = owner; }

            protected override void InsertItem(int index, SgToolItem item) { base.InsertItem(index, item); owner.Invalidate(); }
            protected override void RemoveItem(int index) { base.RemoveItem(index); owner.Invalidate(); }
            protected override void SetItem(int index, SgToolItem item) { base.SetItem(index, item); owner.Invalidate(); }
            protected override void ClearItems() { base.ClearItems(); owner.Invalidate(); }
        }

        private int itemSpace = 10;
        private int hot = -1;

        public event EventHandler SelectedIndexChanged;
        public event EventHandler SelectedItemClick;

        public SgToolBar()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
            Items = new SgToolItemCollection(this);
        }

        public SgToolItemCollection Items { get; }
        public int SelectedIndex { get; private set; } = -1;
        /// <summary>Gap between two items.</summary>
        public int ItemSpace { get => itemSpace; set { itemSpace = value; Invalidate(); } }

        public void SetSelectIndex(int index)
        {
            SelectedIndex = index;
            Invalidate();
        }

        private Rectangle ItemRect(int i)
        {
            int w = Items.Count == 0 ? 0 : Math.Min(Height, (Width - itemSpace * (Items.Count - 1)) / Items.Count);
            return new Rectangle(i * (w + itemSpace), 0, w, Height);
        }

        private int IndexAt(Point p)
        {
            for (int i = 0; i < Items.Count; i++) if (ItemRect(i).Contains(p)) return i;
            return -1;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            int i = IndexAt(e.Location);
            if (i != hot) { hot = i; Invalidate(); }
        }

        protected override void OnMouseLeave(EventArgs e) { base.OnMouseLeave(e); hot = -1; Invalidate(); }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            int i = IndexAt(e.Location);
            if (i < 0 || e.Button != MouseButtons.Left) return;
            if (i == SelectedIndex) { SelectedItemClick?.Invoke(this, EventArgs.Empty); return; }
            SetSelectIndex(i);
            SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            for (int i = 0; i < Items.Count; i++)
            {
                Rectangle r = ItemRect(i);
                if (i == SelectedIndex || i == hot)
                    using (var b = new SolidBrush(Color.FromArgb(i == SelectedIndex ? 70 : 35, Color.White))) g.FillRectangle(b, r);
                SgToolItem item = Items[i];
                int textHeight = Font.Height + 4;
                if (item.Image != null)
                {
                    int s = Math.Min(item.Image.Height, r.Height - textHeight);
                    g.DrawImage(item.Image, r.X + (r.Width - s) / 2, r.Y + (r.Height - textHeight - s) / 2, s, s);
                }
                TextRenderer.DrawText(g, item.Text, Font, new Rectangle(r.X, r.Bottom - textHeight, r.Width, textHeight), ForeColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
            base.OnPaint(e);
        }
    }
}
