/*
 * A paged list control with its own scrollbar. Callers keep child controls in Datalist through
 * Add, Insert, AddRange and Remove, and UpdateView copies only the current page's slice (PageSize
 * items from PageNo*PageSize) into flowLayoutContent. The CustomScrollbar and the flow panel's
 * AutoScrollPosition are kept in step in both directions. After each rebuild, the scrollbar column
 * and pager row are shown only when they are needed, and the pager text and buttons are refreshed.
 * While MatchSize is on, item widths follow this control's width.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace GalroFen.ComView
{
    public partial class NorsarelFlowPanel : UserControl
    {
        /// <summary>
        /// Holds every item across all pages, while flowLayoutContent holds only the current page.
        /// Direct edits to this public list skip width matching and show nothing until UpdateView
        /// runs.
        /// </summary>
        public List<Control> Datalist = new List<Control>();
        private int pageSize = 100;
        private bool matchSize = true;

        public NorsarelFlowPanel()
        {
            InitializeComponent();
            SetScrollbarVisible(false);
            flowLayoutContent.MouseWheel += new MouseEventHandler(flowLayoutContent_MouseWheel);
            // The flow panel is made 35 pixels wider than outpanel, so its right strip, including
            // its native scrollbar, falls outside its parent and is clipped; the CustomScrollbar
            // is used in its place.
            flowLayoutContent.Width = outpanel.Width + 35;
            flowLayoutContent.Height = outpanel.Height;
            this.SetScrollbarVisible(false);
            this.SetPageViewVisible(false);
        }
        /// <summary>
        /// PageNo goes back to the first page. With needUpdateview false, the old controls stay on
        /// screen until the next UpdateView.
        /// </summary>
        public void ClearData(bool needUpdateview=true)
        {
            Datalist.Clear();
            PageNo = 0;
            if (needUpdateview)
            {
                UpdateView();
            }
        }
        void flowLayoutContent_MouseWheel(object sender, MouseEventArgs e)
        {
            // The wheel scrolls the flow panel natively, so the custom bar is synced afterwards.
            // AutoScrollPosition.Y reads as negative when scrolled down, hence Math.Abs.
            vScrollbar.Value = Math.Abs(flowLayoutContent.AutoScrollPosition.Y);
            vScrollbar.Invalidate();
            Application.DoEvents();
        }
        void NorsarelFlowPanel_SizeChanged(object sender, EventArgs e)
        {
            flowLayoutContent.Width = outpanel.Width + 35;
            flowLayoutContent.Height = outpanel.Height;
        }
        void vScrollbar_Scroll(object sender, EventArgs e)
        {
            // Setting AutoScrollPosition takes a positive offset, even though reading it returns a
            // negative one.
            flowLayoutContent.AutoScrollPosition = new Point(0, vScrollbar.Value);
            vScrollbar.Invalidate();
            Application.DoEvents();
        }

        /// <summary>
        /// The scrollbar range covers the full content height, and one large step is one visible
        /// height. For example, with 250 items and PageSize 100, PageNo 0 shows "1/3", disables
        /// "&lt;&lt;" and enables "&gt;&gt;".
        /// </summary>
        private void SetPreviousNextPage()
        {
            vScrollbar.Minimum = 0;
            vScrollbar.Maximum = flowLayoutContent.DisplayRectangle.Height;
            vScrollbar.LargeChange = flowLayoutContent.Height;
            vScrollbar.SmallChange = 15;
            vScrollbar.Value = Math.Abs(flowLayoutContent.AutoScrollPosition.Y);

            pageText.Text = (PageNo + 1) + "/" + PageCount();
            btnPrePage.Enabled = PageNo > 0;
            btnNextPage.Enabled = PageNo < PageCount() - 1;
        }

        public void SetScrollbarVisible(bool v)
        {
            // Hiding is done by collapsing the column to zero width; the scrollbar control stays
            // in the layout.
            tableLayoutPanel2.ColumnStyles[1].Width = v ? 12 : 0;
        }

        public void SetPageViewVisible(bool v)
        {
            tableLayoutPanel1.RowStyles[1].Height = v ? 20 : 0;
        }

        public void Add(Control value, bool needUpdateview = false)
        {
            // Width is this control's width minus the item's left and right padding, minus 13.
            // Without needUpdateview, the item sits only in Datalist until UpdateView runs.
            if (matchSize) value.Width = this.Width - value.Padding.Left - value.Padding.Right - 13;
            Datalist.Add(value);
            if (needUpdateview)
            {
                UpdateView();
            }
        }
        /// <summary>
        /// The index applies to Datalist, but on screen the control is always placed first in the
        /// current view. A full rebuild happens only once the view holds more than 2*PageSize
        /// controls, which is over 200 with the default page size.
        /// </summary>
        public void Insert(Control value, int index)
        {
            if (matchSize) value.Width = this.Width - value.Padding.Left - value.Padding.Right - 13;
            Datalist.Insert(index, value);
            flowLayoutContent.Controls.Add(value);
            flowLayoutContent.Controls.SetChildIndex(value, 0);
            if (flowLayoutContent.Controls.Count > 2 * PageSize)
            {
                UpdateView();
            }
        }
        public void SetChildIndex(Control value, int index)
        {
            if (flowLayoutContent.Controls.Contains(value) && index >= 0 && index < flowLayoutContent.Controls.Count)
            {
                flowLayoutContent.Controls.SetChildIndex(value, index);
            }
        }
        /// <summary>
        /// Without needUpdateview, only this control leaves the view. The page is rebuilt and
        /// refilled once fewer than PageSize/2 controls remain, which is 50 by default (integer
        /// division).
        /// </summary>
        public void Remove(Control value, bool needUpdateview = false)
        {
            Datalist.Remove(value);
            if (needUpdateview)
            {
                UpdateView();
            }
            else
            {
                flowLayoutContent.Controls.Remove(value);
                if (flowLayoutContent.Controls.Count < PageSize / 2)
                {
                    UpdateView();
                }
            }
        }
        public void AddRange(Control[] controls)
        {
            if (matchSize)
            {
                foreach (Control c in controls)
                {
                    c.Width = this.Width - c.Padding.Left - c.Padding.Right - 13;
                }
            }
            Datalist.AddRange(controls);
            UpdateView();
        }
        void btnPrePage_Click(object sender, EventArgs e)
        {
            PageNo--;
            flowLayoutContent.AutoScrollPosition = new Point(flowLayoutContent.AutoScrollPosition.X, 0);
            UpdateView();
        }

        void btnNextPage_Click(object sender, EventArgs e)
        {
            PageNo++;
            flowLayoutContent.AutoScrollPosition = new Point(flowLayoutContent.AutoScrollPosition.X, 0);
            UpdateView();
        }

        /// <summary>
        /// Rebuilds the visible page from Datalist, stepping PageNo back when it starts past the
        /// end. For example, 150 items at PageNo 2 gives 200 &gt;= 150, so PageNo becomes 1; then
        /// 100 &lt; 150 stops the loop.
        /// </summary>
        public void UpdateView()
        {
            flowLayoutContent.SuspendLayout();
            flowLayoutContent.Controls.Clear();
            while (PageNo > 0)
            {
                if ((PageNo * PageSize) >= (Datalist.Count)) PageNo--;
                else break;
            }

            {
                int slotCount = Math.Min(PageSize, Datalist.Count);
                Control[] tempControls = new Control[slotCount];
                for (int i = 0; i < slotCount; i++)
                {
                    if ((PageNo * PageSize + i) >= (Datalist.Count)) break;
                    tempControls[i] = (Datalist[PageNo * PageSize + i]);
                }
                this.flowLayoutContent.Controls.AddRange(tempControls);
            }
            flowLayoutContent.ResumeLayout();
            // Runs after ResumeLayout, so DisplayRectangle reflects the new children. The
            // scrollbar appears only when the content is taller than the visible area.
            SetScrollbarVisible(flowLayoutContent.DisplayRectangle.Height > flowLayoutContent.Height);
            SetPageViewVisible(PageCount() > 1);
            SetPreviousNextPage();

            flowLayoutContent.Focus();
            this.Invalidate();
        }
        private int PageNo;
        public int DataCount()
        {
            return Datalist.Count;
        }
        public int PageCount()
        {
            // Rounds up, so 250 items at PageSize 100 gives 3 pages, and 0 items gives 0.
            return (int)(Math.Ceiling((decimal)DataCount() / (decimal)PageSize));
        }

        [CategoryAttribute("NorsarelFlowPanel"), DescriptionAttribute("每页显示数量")]
        public int PageSize
        {
            get
            {
                return pageSize;
            }
            set
            {
                // Changing the page size does not refresh the view; call UpdateView afterwards.
                pageSize = value;
            }
        }
        [CategoryAttribute("NorsarelFlowPanel"), DescriptionAttribute("自动适应大小")]
        public bool MatchSize
        {
            get
            {
                return matchSize;
            }
            set
            {
                matchSize = value;
            }
        }

        private void flowLayoutContent_SizeChanged(object sender, EventArgs e)
        {
            if (matchSize)
            {
                // Resizes every item, including those on other pages, so items keep the right
                // width when their page is shown.
                foreach (Control c in Datalist)
                {
                    c.Width = this.Width - c.Padding.Left - c.Padding.Right - 13;
                }
            }
        }

        private void NorsarelFlowPanel_Load(object sender, EventArgs e)
        {
            vScrollbar.Invalidate();
        }

        private void NorsarelFlowPanel_VisibleChanged(object sender, EventArgs e)
        {
            vScrollbar.Invalidate();
        }

        private void vScrollbar_MouseUp(object sender, MouseEventArgs e)
        {
            flowLayoutContent.Focus();
        }

        private void flowLayoutContent_MouseClick(object sender, MouseEventArgs e)
        {
            flowLayoutContent.Focus();
        }

        private bool drawBorder;
        [DescriptionAttribute("是否绘制边框"), CategoryAttribute("NorsarelFlowPanel")]
        public bool DrawBorder
        {
            get
            {
                return drawBorder;
            }
            set
            {
                drawBorder = value;
                // Only true changes Padding, to 1 pixel; setting false leaves the existing padding
                // in place.
                if (drawBorder)
                {
                    this.Padding = new Padding(1);
                }
            }
        }

        private void NorsarelFlowPanel_Paint(object sender, PaintEventArgs e)
        {
            if (drawBorder)
            {
                using (Brush brush = new SolidBrush(Color.DarkGray))
                {
                    // The whole surface is filled dark gray, but the docked layout covers all of
                    // it except the padding, so only a 1-pixel gray border stays visible.
                    e.Graphics.FillRectangle(brush, new Rectangle(0, 0, this.Width, this.Height));
                }
            }
        }

        public void SetFocus()
        {
            flowLayoutContent.Focus();
        }
    }
}
