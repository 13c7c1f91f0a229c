// Stand-in for the ObjectListView library (BrightIdeasSoftware): a ListView whose rows are model objects,
// each column showing the model member named by its AspectName, filtered by a text filter and drawn with the
// matches highlighted.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    public class OLVColumn : ColumnHeader
    {
        /// <summary>Name of the model's property or field this column shows.</summary>
        public string AspectName { get; set; }

        public string GetStringValue(object model)
        {
            if (model == null || string.IsNullOrEmpty(AspectName)) return "";
            Type t = model.GetType();
            // Only a property or field named exactly AspectName is read, so a dotted name gives an
            // empty string here; the library follows dotted names through nested members and also
            // applies AspectGetter and AspectToStringFormat.
            object v = t.GetProperty(AspectName)?.GetValue(model, null) ?? t.GetField(AspectName)?.GetValue(model);
            return v?.ToString() ?? "";
        }
    }

    public class ObjectListView : ListView
    {
        private readonly List<object> objects = new List<object>();
        private TextMatchFilter modelFilter;
        private HighlightTextRenderer defaultRenderer;

        public ObjectListView()
        {
            View = View.Details;
            FullRowSelect = true;
        }

        /// <summary>Shows only the objects the filter accepts (all when null).</summary>
        public TextMatchFilter ModelFilter { get => modelFilter; set { modelFilter = value; BuildList(); } }

        /// <summary>Draws the cells; with a renderer the rows are owner-drawn.</summary>
        public HighlightTextRenderer DefaultRenderer { get => defaultRenderer; set { defaultRenderer = value; OwnerDraw = value != null; Invalidate(); } }

        /// <summary>
        /// This is read-only here; the library's SelectedIndex can also be set to select a row.
        /// </summary>
        public int SelectedIndex => SelectedIndices.Count > 0 ? SelectedIndices[0] : -1;

        public void SetObjects(IEnumerable collection)
        {
            objects.Clear();
            if (collection != null) foreach (object o in collection) objects.Add(o);
            BuildList();
        }

        private void BuildList()
        {
            BeginUpdate();
            Items.Clear();
            foreach (object model in objects)
            {
                if (modelFilter != null && !modelFilter.Filter(model)) continue;
                var item = new ListViewItem { Tag = model };
                for (int i = 0; i < Columns.Count; i++)
                {
                    string text = (Columns[i] as OLVColumn)?.GetStringValue(model) ?? "";
                    if (i == 0) item.Text = text; else item.SubItems.Add(text);
                }
                Items.Add(item);
            }
            EndUpdate();
        }

        protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e) { e.DrawDefault = true; base.OnDrawColumnHeader(e); }

        protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
        {
            base.OnDrawSubItem(e);
            if (defaultRenderer == null) { e.DrawDefault = true; return; }
            defaultRenderer.Render(e.Graphics, e.Bounds, e.SubItem.Text, Font, e.Item.Selected ? SystemColors.HighlightText : ForeColor,
                e.Item.Selected ? SystemColors.Highlight : BackColor);
        }
    }

    /// <summary>
    /// The library's FastObjectListView works as a virtual list; this one is the plain
    /// ObjectListView, with every row built as a ListViewItem.
    /// </summary>
    public class FastObjectListView : ObjectListView { }

    /// <summary>Accepts the models where some column's text contains the given text (any case).</summary>
    public class TextMatchFilter
    {
        private readonly ObjectListView olv;

        public TextMatchFilter(ObjectListView olv, string text)
        {
            this.olv = olv;
            Text = text ?? "";
        }

        public string Text { get; }

        public bool Filter(object model)
        {
            foreach (ColumnHeader column in olv.Columns)
                if (column is OLVColumn c && IndexIn(c.GetStringValue(model)) >= 0) return true;
            return false;
        }

        public int IndexIn(string s, int start = 0) =>
            Text.Length == 0 ? -1 : s.IndexOf(Text, start, StringComparison.CurrentCultureIgnoreCase);
    }

    /// <summary>Draws cell text with each match of its filter framed by FramePen and filled with FillBrush.</summary>
    public class HighlightTextRenderer
    {
        public Brush FillBrush { get; set; }
        public Pen FramePen { get; set; }
        public TextMatchFilter Filter { get; set; }

        public void Render(Graphics g, Rectangle r, string text, Font font, Color fore, Color back)
        {
            using (var b = new SolidBrush(back)) g.FillRectangle(b, r);
            const TextFormatFlags flags = TextFormatFlags.NoPadding | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine;
            int x = r.X + 2;
            for (int at = 0, hit; at < text.Length; at = hit)
            {
                hit = Filter?.IndexIn(text, at) ?? -1;
                bool match = hit == at;
                if (!match) hit = hit < 0 ? text.Length : hit;
                else hit = at + Filter.Text.Length;
                string part = text.Substring(at, hit - at);
                int w = TextRenderer.MeasureText(g, part, font, r.Size, flags).Width;
                var pr = new Rectangle(x, r.Y + 1, w, r.Height - 2);
                if (match && FillBrush != null) g.FillRectangle(FillBrush, pr);
                if (match && FramePen != null) g.DrawRectangle(FramePen, pr);
                TextRenderer.DrawText(g, part, font, new Rectangle(x, r.Y, w + 1, r.Height), fore, flags);
                x += w;
            }
        }
    }
}
