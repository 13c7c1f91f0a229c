/*
 * A paged, searchable list control. Callers fill an in-memory list of data objects, and UpdateView
 * renders one page of them as item controls inside a flow panel, picking ShareItem, AuthorityItem,
 * FileTransferItem/FoldTransferItem or CompleteTaskItem by FlowObjectType. Two lists are kept: the
 * full one, and a search subset filled by DoSearch or DoSearchByNode. IsSearchView picks which
 * list, and which page number, the paging and counting calls use. Child controls are reused by
 * position and rebound to new data rather than rebuilt. A custom scrollbar and a pager row stand
 * in for the flow panel's own scrolling, and Add and Remove redraw only when asked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using MobileCloud.CloudFile;
using MobileCloud.FileTransfer;
using MobileCloud.EnterpriseLibrary;
using GalroFen;

namespace MobileCloud.Com
{
    public class NorsarelFlowObjectView : UserControl
    {
        #region Windows's Method
        /// <summary>
        /// Owns toolTip1, so disposing this container releases the tooltip with the control.
        /// </summary>
        private IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel tableLayoutPanel2;
        private Panel outpanel;
        private FlowLayoutPanel flowLayoutContent;
        private FlowLayoutPanel flowLayoutPanel1;
        private Label btnNextPage;
        private TextBox pageText;
        private Label btnPrePage;
        private GalroFen.ComView.CustomScrollbar vScrollbar;
        private ToolTip toolTip1;
        private Label labelCount;

        /// <summary>
        /// Releases the designer container before base disposal; child controls in Controls are
        /// disposed by the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a two-row grid: the top row splits into the content panel and a 12-pixel custom
        /// scrollbar column, and the bottom 20-pixel row holds the pager. The pager lays out right
        /// to left, so next, page box, previous and count appear from the right edge leftward.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(NorsarelFlowObjectView));
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.tableLayoutPanel2 = new TableLayoutPanel();
            this.vScrollbar = new GalroFen.ComView.CustomScrollbar();
            this.outpanel = new Panel();
            this.flowLayoutContent = new FlowLayoutPanel();
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.btnNextPage = new Label();
            this.pageText = new TextBox();
            this.btnPrePage = new Label();
            this.toolTip1 = new ToolTip(this.components);
            this.labelCount = new Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.outpanel.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 1);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Margin = new Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RightToLeft = RightToLeft.No;
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new Size(402, 311);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 12F));
            this.tableLayoutPanel2.Controls.Add(this.vScrollbar, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.outpanel, 0, 0);
            this.tableLayoutPanel2.Dock = DockStyle.Fill;
            this.tableLayoutPanel2.Location = new Point(0, 0);
            this.tableLayoutPanel2.Margin = new Padding(0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new Size(402, 291);
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // vScrollbar
            // 
            this.vScrollbar.ChannelImage = (Image)resources.GetObject("vScrollbar.ChannelImage");
            this.vScrollbar.Dock = DockStyle.Fill;
            this.vScrollbar.DownArrowImage = (Image)resources.GetObject("vScrollbar.DownArrowImage");
            this.vScrollbar.DownArrowImage_enter = (Image)resources.GetObject("vScrollbar.DownArrowImage_enter");
            this.vScrollbar.LargeChange = 10;
            this.vScrollbar.Location = new Point(390, 0);
            this.vScrollbar.Margin = new Padding(0);
            this.vScrollbar.Maximum = 100;
            this.vScrollbar.Minimum = 0;
            this.vScrollbar.MinimumSize = new Size(12, 80);
            this.vScrollbar.Name = "vScrollbar";
            this.vScrollbar.Size = new Size(12, 291);
            this.vScrollbar.SmallChange = 1;
            this.vScrollbar.TabIndex = 0;
            this.vScrollbar.ThumbMiddleBottomImage = (Image)resources.GetObject("vScrollbar.ThumbMiddleBottomImage");
            this.vScrollbar.ThumbMiddleBottomImage_enter = (Image)resources.GetObject("vScrollbar.ThumbMiddleBottomImage_enter");
            this.vScrollbar.ThumbMiddleImage = (Image)resources.GetObject("vScrollbar.ThumbMiddleImage");
            this.vScrollbar.ThumbMiddleImage_enter = (Image)resources.GetObject("vScrollbar.ThumbMiddleImage_enter");
            this.vScrollbar.ThumbMiddleTopImage = (Image)resources.GetObject("vScrollbar.ThumbMiddleTopImage");
            this.vScrollbar.ThumbMiddleTopImage_enter = (Image)resources.GetObject("vScrollbar.ThumbMiddleTopImage_enter");
            this.vScrollbar.UpArrowImage = (Image)resources.GetObject("vScrollbar.UpArrowImage");
            this.vScrollbar.UpArrowImage_enter = (Image)resources.GetObject("vScrollbar.UpArrowImage_enter");
            this.vScrollbar.Value = 0;
            this.vScrollbar.Scroll += new EventHandler(this.vScrollbar_Scroll);
            this.vScrollbar.MouseUp += new MouseEventHandler(this.vScrollbar_MouseUp);
            // 
            // outpanel
            // 
            this.outpanel.Controls.Add(this.flowLayoutContent);
            this.outpanel.Dock = DockStyle.Fill;
            this.outpanel.Location = new Point(0, 0);
            this.outpanel.Margin = new Padding(0);
            this.outpanel.Name = "outpanel";
            this.outpanel.Size = new Size(390, 291);
            this.outpanel.TabIndex = 0;
            // 
            // flowLayoutContent
            // 
            this.flowLayoutContent.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.flowLayoutContent.AutoScroll = true;
            this.flowLayoutContent.Location = new Point(0, 0);
            this.flowLayoutContent.Margin = new Padding(0);
            this.flowLayoutContent.Name = "flowLayoutContent";
            this.flowLayoutContent.Size = new Size(412, 291);
            this.flowLayoutContent.TabIndex = 0;
            this.flowLayoutContent.SizeChanged += new EventHandler(this.flowLayoutContent_SizeChanged);
            this.flowLayoutContent.Paint += new PaintEventHandler(this.flowLayoutContent_Paint);
            this.flowLayoutContent.MouseClick += new MouseEventHandler(this.flowLayoutContent_MouseClick);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.btnNextPage);
            this.flowLayoutPanel1.Controls.Add(this.pageText);
            this.flowLayoutPanel1.Controls.Add(this.btnPrePage);
            this.flowLayoutPanel1.Controls.Add(this.labelCount);
            this.flowLayoutPanel1.Dock = DockStyle.Fill;
            this.flowLayoutPanel1.Location = new Point(0, 291);
            this.flowLayoutPanel1.Margin = new Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.RightToLeft = RightToLeft.Yes;
            this.flowLayoutPanel1.Size = new Size(402, 20);
            this.flowLayoutPanel1.TabIndex = 1;
            // 
            // btnNextPage
            // 
            this.btnNextPage.Cursor = Cursors.Hand;
            this.btnNextPage.Font = new Font("微软雅黑", 9F);
            this.btnNextPage.Location = new Point(366, 1);
            this.btnNextPage.Margin = new Padding(2, 1, 2, 1);
            this.btnNextPage.Name = "btnNextPage";
            this.btnNextPage.RightToLeft = RightToLeft.No;
            this.btnNextPage.Size = new Size(34, 17);
            this.btnNextPage.TabIndex = 0;
            this.btnNextPage.Text = ">>";
            this.toolTip1.SetToolTip(this.btnNextPage, "下一页");
            this.btnNextPage.Click += new EventHandler(this.btnNextPage_Click);
            // 
            // pageText
            // 
            this.pageText.BorderStyle = BorderStyle.None;
            this.pageText.Location = new Point(311, 4);
            this.pageText.Margin = new Padding(3, 4, 0, 3);
            this.pageText.Name = "pageText";
            this.pageText.Size = new Size(50, 14);
            this.pageText.TabIndex = 1;
            this.pageText.Text = "999/1000";
            this.pageText.TextAlign = HorizontalAlignment.Center;
            this.toolTip1.SetToolTip(this.pageText, "输入页数,回车跳转");
            this.pageText.Enter += new EventHandler(this.pageText_Enter);
            this.pageText.KeyPress += new KeyPressEventHandler(this.pageText_KeyPress);
            this.pageText.Leave += new EventHandler(this.pageText_Leave);
            // 
            // btnPrePage
            // 
            this.btnPrePage.Cursor = Cursors.Hand;
            this.btnPrePage.Font = new Font("微软雅黑", 9F);
            this.btnPrePage.Location = new Point(277, 1);
            this.btnPrePage.Margin = new Padding(0, 1, 0, 1);
            this.btnPrePage.Name = "btnPrePage";
            this.btnPrePage.RightToLeft = RightToLeft.No;
            this.btnPrePage.Size = new Size(34, 17);
            this.btnPrePage.TabIndex = 2;
            this.btnPrePage.Text = "<<";
            this.toolTip1.SetToolTip(this.btnPrePage, "上一页");
            this.btnPrePage.Click += new EventHandler(this.btnPrePage_Click);
            // 
            // labelCount
            // 
            this.labelCount.Cursor = Cursors.Hand;
            this.labelCount.Font = new Font("微软雅黑", 9F);
            this.labelCount.Location = new Point(167, 1);
            this.labelCount.Margin = new Padding(10, 1, 10, 1);
            this.labelCount.Name = "labelCount";
            this.labelCount.RightToLeft = RightToLeft.No;
            this.labelCount.Size = new Size(100, 17);
            this.labelCount.TabIndex = 3;
            // 
            // NorsarelFlowObjectView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Margin = new Padding(0);
            this.Name = "NorsarelFlowObjectView";
            this.Size = new Size(402, 311);
            this.Load += new EventHandler(this.NorsarelFlowPanel_Load);
            this.SizeChanged += new EventHandler(this.NorsarelFlowPanel_SizeChanged);
            this.VisibleChanged += new EventHandler(this.NorsarelFlowPanel_VisibleChanged);
            this.Paint += new PaintEventHandler(this.NorsarelFlowPanel_Paint);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.outpanel.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Both the scrollbar column and the pager row start collapsed; UpdateView reopens them
        /// only when content overflows or spans several pages.
        /// </summary>
        public NorsarelFlowObjectView()
        {
            InitializeComponent();
            this.SetScrollbarVisible(false);
            // The custom scrollbar does not see wheel scrolling of the flow panel, so this handler
            // copies the new position back to it.
            this.flowLayoutContent.MouseWheel += new MouseEventHandler(flowLayoutContent_MouseWheel);
            // Making the flow panel 35 pixels wider than outpanel puts its right strip, where its
            // own AutoScroll bar is drawn, outside outpanel, so it is clipped and only the custom
            // bar shows.
            flowLayoutContent.Width = outpanel.Width + 35;
            flowLayoutContent.Height = outpanel.Height;
            this.SetScrollbarVisible(false);
            this.SetPageViewVisible(false);

        }
        #endregion
        private List<object> datalist = new List<object>();//全部数据
        private List<object> datalist_Search = new List<object>();//搜索数据
        /// <summary>
        /// Returns the live list for the current mode, the search subset in search view and the
        /// full list otherwise, so edits through it skip UpdateView.
        /// </summary>
        public List<object> Datalist
        {
            get
            {
                if (isSearchView)
                {
                    return datalist_Search;
                }
                return datalist;
            }
        }
        /// <summary>
        /// Always the full list itself, whatever the mode, and not a copy.
        /// </summary>
        public List<object> AllDataList()
        {
            return datalist;
        }

        public int AllDataCount()
        {
            return datalist.Count;
        }
        /// <summary>
        /// Counts the list of the current mode; AllDataCount always counts the full list.
        /// </summary>
        public int DataCount()
        {
            if (isSearchView)
            {
                return datalist_Search.Count;
            }
            return datalist.Count;
        }


        #region 属性
        /// <summary>
        /// Items per page; PageCount divides by it, so it must be above zero.
        /// </summary>
        private int pageSize = 100;

        [Description("每页显示数量"), Category("NorsarelFlowPanel")]
        public int PageSize
        {
            get { return pageSize; }
            set { pageSize = value; }
        }
        private bool matchSize = true;
        private string searchKey = "";
        /// <summary>
        /// 是否自动适应大小
        /// </summary>
        [Category("NorsarelFlowPanel"), Description("自动适应大小")]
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
        /// <summary>
        /// When set, the Paint handler fills the whole control dark gray, and the one-pixel padding
        /// leaves that gray showing as a rim around the docked grid.
        /// </summary>
        private bool drawBorder;
        /// <summary>
        /// 是否绘制边框
        /// </summary>
        [Description("是否绘制边框"), Category("NorsarelFlowPanel")]
        public bool DrawBorder
        {
            get
            {
                return drawBorder;
            }
            set
            {
                drawBorder = value;
                if (drawBorder)
                {
                    Padding = new Padding(1);
                }
            }
        }
        #endregion
        /// <summary>
        /// Selects which item control UpdateView builds and how DoSearch and DoSearchByNode read
        /// each data object, so it should be set before data is drawn.
        /// </summary>
        private FlowObjectType flowObjectType;
        public FlowObjectType FlowObjectType
        {
            get { return flowObjectType; }
            set { flowObjectType = value; }
        }
        private IActionCallback callback;

        public IActionCallback Callback
        {
            get { return callback; }
            set { callback = value; }
        }

        /// <summary>
        /// The image is drawn centred behind the items of the flow panel.
        /// </summary>
        public void SetBackgroundImage(Image image)
        {
            this.flowLayoutContent.BackgroundImage = image;
            this.flowLayoutContent.BackgroundImageLayout = ImageLayout.Center;
        }


        /// <summary>
        /// Clears only the list of the current mode and resets that mode's page to the first; in
        /// search view the full list is kept.
        /// </summary>
        public void ClearData()
        {
            if (this.isSearchView)
            {
                this.datalist_Search.Clear();
                this.PageNo_Search = 0;
            }
            else
            {
                this.datalist.Clear();
                this.PageNo = 0;
            }
            this.UpdateView();
        }
        /// <summary>
        /// WinForms reports AutoScrollPosition.Y as a negative offset, so Math.Abs turns it into
        /// the scrollbar's positive value; DoEvents lets the repaint happen at once.
        /// </summary>
        private void flowLayoutContent_MouseWheel(object sender, MouseEventArgs e)
        {
            vScrollbar.Value = Math.Abs(flowLayoutContent.AutoScrollPosition.Y);
            vScrollbar.Invalidate();
            Application.DoEvents();
        }
        /// <summary>
        /// Keeps the flow panel 35 pixels wider than outpanel on every resize, so its native
        /// scrollbar stays clipped.
        /// </summary>
        private void NorsarelFlowPanel_SizeChanged(object sender, EventArgs e)
        {
            flowLayoutContent.Width = outpanel.Width + 35;
            flowLayoutContent.Height = outpanel.Height;
        }

        /// <summary>
        /// The AutoScrollPosition setter takes a positive offset, the opposite sign of what the
        /// getter returns.
        /// </summary>
        private void vScrollbar_Scroll(object sender, EventArgs e)
        {
            flowLayoutContent.AutoScrollPosition = new Point(0, vScrollbar.Value);//右侧滚动条改变
            vScrollbar.Invalidate();
            Application.DoEvents();
        }
        #region 分布
        /// <summary>
        /// Syncs the custom scrollbar and the pager with the current layout. The scrollbar range is
        /// the full content height and one large step is the visible height, so the thumb size
        /// matches the visible share. The page box reads page plus one over page count, e.g. page
        /// index 0 of 3 pages shows 1/3.
        /// </summary>
        private void SetPreviousNextPage()
        {
            vScrollbar.Minimum = 0;
            vScrollbar.Maximum = flowLayoutContent.DisplayRectangle.Height;
            vScrollbar.LargeChange = flowLayoutContent.Height;
            vScrollbar.SmallChange = 15;
            vScrollbar.Value = Math.Abs(flowLayoutContent.AutoScrollPosition.Y);
            if (isSearchView)
            {
                string strLbl = (PageNo_Search + 1) + "/" + PageCount();
                if (!string.Equals(pageText.Text, strLbl) && !pageText.Focused)
                {//键盘修改页时，不改变值

                    pageText.Text = strLbl;
                }
                btnPrePage.Enabled = PageNo_Search > 0;
                // With an empty list PageCount is 0, so the box reads 1/0 and next stays disabled
                // because 0 < -1 is false.
                btnNextPage.Enabled = PageNo_Search < PageCount() - 1;
            }
            else
            {
                string strLbl = (PageNo + 1) + "/" + PageCount();
                if (!string.Equals(pageText.Text, strLbl) && !pageText.Focused)
                {//键盘修改页时，不改变值

                    pageText.Text = strLbl;
                }
                btnPrePage.Enabled = PageNo > 0;
                btnNextPage.Enabled = PageNo < PageCount() - 1;
            }
        }
        /// <summary>
        /// Hides the scrollbar by collapsing its grid column to zero width instead of toggling
        /// Visible, so the content column takes the space.
        /// </summary>
        public void SetScrollbarVisible(bool v)
        {
            tableLayoutPanel2.ColumnStyles[1].Width = v ? 12 : 0;
        }
        /// <summary>
        /// Same approach for the pager: its row height goes between 20 and 0.
        /// </summary>
        public void SetPageViewVisible(bool v)
        {
            tableLayoutPanel1.RowStyles[1].Height = v ? 20 : 0;
        }
        /// <summary>
        /// In search view the new item is also appended to the search list, whether or not it
        /// matches the current key, so it shows at once; duplicates there are skipped.
        /// </summary>
        public void Add(object value, bool needUpdateview = false)
        {
            datalist.Add(value);
            if (isSearchView && !datalist_Search.Contains(value))
            {
                datalist_Search.Add(value);
            }
            if (needUpdateview)
            {
                UpdateView();
            }
        }

        /// <summary>
        /// The index is checked against the count before the removal, and if value is not in the
        /// list Remove does nothing and Insert adds it as a new entry. Only the full list is
        /// changed.
        /// </summary>
        public void SetChildIndex(object value, int index)
        {
            if (index >= 0 && index < datalist.Count)
            {
                datalist.Remove(value);
                datalist.Insert(index, value);
                UpdateView();
            }
        }

        /// <summary>
        /// Removes only the first matching entry from each list.
        /// </summary>
        public void Remove(object value, bool needUpdateview = false)
        {
            datalist.Remove(value);
            if (isSearchView && datalist_Search.Contains(value))
            {
                datalist_Search.Remove(value);
            }
            if (needUpdateview)
            {
                UpdateView();
            }
        }
        /// <summary>
        /// Adds to the full list only and always redraws.
        /// </summary>
        public void AddRange(object[] controls)
        {
            datalist.AddRange(controls);
            UpdateView();
        }

        /// <summary>
        /// An index equal to Count appends; out-of-range indexes are ignored with no redraw. The
        /// search list is not touched.
        /// </summary>
        public void Insert(object value, int index, bool needUpdateview = true)
        {
            if (index >= 0 && index <= datalist.Count)
            {
                datalist.Insert(index, value);
                if (needUpdateview)
                {
                    UpdateView();
                }
            }
        }
        /// <summary>
        /// Decrements with no lower bound; the button is disabled on the first page, and a disabled
        /// label raises no Click.
        /// </summary>
        private void btnPrePage_Click(object sender, EventArgs e)
        {
            if (isSearchView)
            {
                PageNo_Search--;
            }
            else
            {
                PageNo--;
            }
            // Scrolls back to the top so the new page starts at its first item.
            flowLayoutContent.AutoScrollPosition = new Point(flowLayoutContent.AutoScrollPosition.X, 0);
            UpdateView();
        }
        /// <summary>
        /// If the page number passes the last page, UpdateView's clamping loop pulls it back to the
        /// last page that has data.
        /// </summary>
        private void btnNextPage_Click(object sender, EventArgs e)
        {
            if (isSearchView)
            {
                PageNo_Search++;
            }
            else
            {
                PageNo++;
            }
            flowLayoutContent.AutoScrollPosition = new Point(flowLayoutContent.AutoScrollPosition.X, 0);
            UpdateView();
        }
        /// <summary>
        /// 页数
        /// </summary>
        private int PageCount()
        {
            // Rounds up, e.g. 250 items with a page size of 100 give 3 pages, and an empty list
            // gives 0.
            if (isSearchView)
            {
                return (int)Math.Ceiling((decimal)datalist_Search.Count / (decimal)PageSize);
            }
            return (int)Math.Ceiling((decimal)datalist.Count / (decimal)PageSize);
        }
        /// <summary>
        /// Each mode keeps its own page number, so switching between full and search view returns
        /// to the page last seen in that mode.
        /// </summary>
        private int PageNo = 0;
        private int PageNo_Search = 0;
        private bool isSearchView = false;
        /// <summary>
        /// Setting this does not redraw; callers follow it with UpdateView.
        /// </summary>
        public bool IsSearchView
        {
            get { return isSearchView; }
            set { isSearchView = value; }
        }
        /// <summary>
        /// 更新数据及布局
        /// </summary>
        public void UpdateView()
        {
            // With FlowObjectType.Unknow nothing is built, and the pager and scrollbar keep their
            // last state.
            if(FlowObjectType== FlowObjectType.Unknow)
            {
                return;
            }
            List<object> drawList = new List<object>();
            if (isSearchView)
            {
                // Steps back until the page has data, e.g. page size 100, page index 2 and 150
                // items: 200 >= 150 moves to page 1, then 100 < 150 stops, and items 100 to 149
                // are shown.
                while (PageNo_Search > 0)
                {//为保证在第一页，移除数据时
                    int s_num = PageNo_Search * pageSize;
                    if (s_num < datalist_Search.Count)
                    {//如果当前页为有数据，结束循环
                        break;
                    }
                    PageNo_Search--;
                }
                // Copies at most one page of items starting at page index times page size,
                // stopping early on a short last page.
                for (int i = 0; i < PageSize; i++)
                {
                    if (PageNo_Search * PageSize + i >= datalist_Search.Count)
                    {
                        break;
                    }
                    drawList.Add(datalist_Search[PageNo_Search * PageSize + i]);
                }
            }
            else
            {
                while (PageNo > 0)
                {//为保证在第一页，移除数据时
                    int num = PageNo * pageSize;
                    if (num < datalist.Count)
                    {//如果当前页为有数据，结束循环
                        break;
                    }
                    PageNo--;
                }
                for (int i = 0; i < PageSize; i++)
                {
                    if (PageNo * PageSize + i >= datalist.Count)
                    {
                        break;
                    }
                    drawList.Add(datalist[PageNo * PageSize + i]);
                }
            }
            // Layout is suspended so the many child changes below cause a single layout pass on
            // ResumeLayout.
            this.flowLayoutContent.SuspendLayout();
            // Walks backward so RemoveAt never shifts an index still to be visited.
            for (int i = flowLayoutContent.Controls.Count - 1; i >= 0; i--)
            {//删除
                Control c = flowLayoutContent.Controls[i];
                if (c != null)
                {
                    // Every old share or authority control is first unlinked from its data; the
                    // reuse loop below relinks the data still shown on screen.
                    if (flowObjectType == FlowObjectType.ShareItemData)
                    {
                        ShareItem v = c as ShareItem;
                        v.ShareItemData.View = null;
                    }
                    else if (flowObjectType == FlowObjectType.AuthorityItemData)
                    {
                        AuthorityItem v = c as AuthorityItem;
                        v.AuthorityItemData.View = null;
                    }
                    // Children past the new page length are dropped; the rest are kept for reuse
                    // by position.
                    if (i >= drawList.Count)
                    {
                        flowLayoutContent.Controls.RemoveAt(i);
                        c = null;
                    }
                }
                else
                {
                    flowLayoutContent.Controls.RemoveAt(i);
                }
            }
            //add 
            for (int i = 0; i < drawList.Count; i++)
            {
                object data = drawList[i];
                Control control = null;
                // A child already at this position is rebound to the new data instead of being
                // replaced.
                if (flowLayoutContent.Controls.Count > i)
                {
                    control = flowLayoutContent.Controls[i];
                    if (flowObjectType == FlowObjectType.ShareItemData)
                    {

                        ShareItemData itemData = data as ShareItemData;
                        Control vControl = control as ShareItem;
                        // The same Id means the control already shows this item, so only the
                        // data's View link is restored; otherwise the control is reset to show the
                        // new item.
                        if ((vControl as ShareItem).ShareItemData.Id == itemData.Id)
                        {
                            itemData.View = vControl as ShareItem;
                        }
                        else
                        {
                            (vControl as ShareItem).ResetView(itemData.Callback, itemData.FileSharePermissionView.name);
                            (vControl as ShareItem).ShareItemData = itemData;
                            (vControl as ShareItem).InitChecked();
                        }
                    }
                    else if (flowObjectType == FlowObjectType.AuthorityItemData)
                    {
                        AuthorityItemData itemData = data as AuthorityItemData;
                        Control vControl = control as AuthorityItem;
                        if ((vControl as AuthorityItem).AuthorityItemData.Id == itemData.Id)
                        {
                            itemData.View = vControl as AuthorityItem;
                        }
                        else
                        {
                            (vControl as AuthorityItem).ResetView(itemData);
                        }
                    }
                    else if (flowObjectType == FlowObjectType.TransferTaskData)
                    {
                        TransferTask taskData = data as TransferTask;
                        // Upload and download tasks use FileTransferItem and all other tasks use
                        // FoldTransferItem, so a reused child of the other kind has to be swapped.
                        if (taskData.IsDownloadFile() || taskData.IsUploadFile())
                        {
                            FileTransferItem vNew = control as FileTransferItem;
                            if (vNew == null)
                            {
                                vNew = new FileTransferItem();
                                if (matchSize)
                                {
                                    // Width fits the item to the control minus its padding and 13
                                    // pixels, e.g. a 402-pixel control and zero padding give 389.
                                    vNew.Width = this.Width - vNew.Padding.Left - vNew.Padding.Right - 13;
                                }
                                flowLayoutContent.Controls.Remove(control);
                                flowLayoutContent.Controls.Add(vNew);
                                // Controls.Add appends at the end, so the new child is moved back
                                // to position i to keep screen order equal to data order.
                                flowLayoutContent.Controls.SetChildIndex(vNew, i);
                            }
                            vNew.ResetData(taskData);
                        }
                        else
                        {
                            FoldTransferItem vNew = control as FoldTransferItem;
                            if (vNew == null)
                            {
                                vNew = new FoldTransferItem(taskData);
                                if (matchSize)
                                {
                                    vNew.Width = this.Width - vNew.Padding.Left - vNew.Padding.Right - 13;
                                }
                                flowLayoutContent.Controls.Remove(control);
                                flowLayoutContent.Controls.Add(vNew);
                                flowLayoutContent.Controls.SetChildIndex(vNew, i);
                            }
                            vNew.ResetData(taskData);
                        }
                    }
                    else if (flowObjectType == FlowObjectType.CompleteTaskData)
                    {
                        CompleteTask taskData = data as CompleteTask;
                        CompleteTaskItem vNew = control as CompleteTaskItem;
                        vNew.ResetData(taskData);
                    }
                }
                else
                {
                    // No child exists at this position yet, so a new control of the matching kind
                    // is built and appended.
                    if (flowObjectType == FlowObjectType.ShareItemData)
                    {
                        ShareItemData itemData = data as ShareItemData;
                        ShareItem vNew = new ShareItem(itemData.Callback, itemData.FileSharePermissionView.name);
                        vNew.ShareItemData = itemData;
                        vNew.InitChecked();
                        if (matchSize)
                        {
                            vNew.Width = this.Width - vNew.Padding.Left - vNew.Padding.Right - 13;
                        }
                        flowLayoutContent.Controls.Add(vNew);
                    }
                    else if (flowObjectType == FlowObjectType.AuthorityItemData)
                    {
                        AuthorityItemData itemData = data as AuthorityItemData;
                        AuthorityItem vNew = new AuthorityItem(itemData);
                        if (matchSize)
                        {
                            vNew.Width = this.Width - vNew.Padding.Left - vNew.Padding.Right - 13;
                        }
                        flowLayoutContent.Controls.Add(vNew);
                    }
                    else if (flowObjectType == FlowObjectType.TransferTaskData)
                    {
                        TransferTask taskData = data as TransferTask;
                        if (taskData.IsDownloadFile() || taskData.IsUploadFile())
                        {
                            FileTransferItem vNew = new FileTransferItem();
                            if (matchSize)
                            {
                                vNew.Width = this.Width - vNew.Padding.Left - vNew.Padding.Right - 13;
                            }
                            vNew.ResetData(taskData);
                            flowLayoutContent.Controls.Add(vNew);
                        }
                        else
                        {
                            FoldTransferItem vNew = new FoldTransferItem(taskData);
                            if (matchSize)
                            {
                                vNew.Width = this.Width - vNew.Padding.Left - vNew.Padding.Right - 13;
                            }
                            vNew.ResetData(taskData);
                            flowLayoutContent.Controls.Add(vNew);
                        }
                    }
                    else if (flowObjectType == FlowObjectType.CompleteTaskData)
                    {
                        CompleteTask taskData = data as CompleteTask;
                        CompleteTaskItem vNew = new CompleteTaskItem();
                        if (matchSize)
                        {
                            vNew.Width = this.Width - vNew.Padding.Left - vNew.Padding.Right - 13;
                        }
                        vNew.ResetData(taskData);
                        flowLayoutContent.Controls.Add(vNew);
                    }
                }
            }
            this.flowLayoutContent.ResumeLayout();
            // The scrollbar shows only when the content is taller than the visible area, and the
            // pager only when there is more than one page; these run after ResumeLayout so the
            // sizes are final.
            SetScrollbarVisible(flowLayoutContent.DisplayRectangle.Height > flowLayoutContent.Height);
            SetPageViewVisible(PageCount() > 1);
            SetPreviousNextPage();
            // Focus moves to the list only in full view; in search view it stays where it is.
            if (!isSearchView)
            {
                flowLayoutContent.Focus();
            }
        }
        #endregion

        /// <summary>
        /// Refits every child when the flow panel resizes, using the same width formula UpdateView
        /// applies to new items.
        /// </summary>
        private void flowLayoutContent_SizeChanged(object sender, EventArgs e)
        {
            if (this.matchSize)
            {
                foreach (Control c in flowLayoutContent.Controls)
                {
                    c.Width = this.Width - c.Padding.Left - c.Padding.Right - 13;
                }
            }
        }

        /// <summary>
        /// The borderless page box takes the control's back color so it blends into the pager row.
        /// </summary>
        private void NorsarelFlowPanel_Load(object sender, EventArgs e)
        {
            vScrollbar.Invalidate();
            pageText.BackColor = this.BackColor;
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
        /// <summary>
        /// Fills the whole control; the docked grid covers all of it except the padding rim.
        /// </summary>
        private void NorsarelFlowPanel_Paint(object sender, PaintEventArgs e)
        {
            if (drawBorder)
            {
                using (Brush brush = new SolidBrush(Color.DarkGray))
                {
                    e.Graphics.FillRectangle(brush, new Rectangle(0, 0, this.Width, this.Height));
                }
            }
        }
        public void SetFocus()
        {
            flowLayoutContent.Focus();
        }
        private void pageText_KeyPress(object sender, KeyPressEventArgs e)
        {
            // The pattern is tested against one typed character, so any non-digit key, Enter and
            // Backspace included, is suppressed from the box.
            if (!System.Text.RegularExpressions.Regex.IsMatch(e.KeyChar.ToString(), "^[0-9]*$"))
            {
                e.Handled = true;
            }
            // Enter is still handled here even though it was suppressed above, and it jumps to the
            // typed page.
            if (e.KeyChar == '\r')//是否按下回车
            {
                try
                {
                    // Empty or overflowing text throws here and is swallowed by the empty catch,
                    // leaving the page unchanged.
                    int page = Convert.ToInt32(pageText.Text);
                    // Clamps the typed page into range, e.g. 0 becomes 1 and 9 with 3 pages
                    // becomes 3, then stores it as a zero-based index.
                    if (page <= 1)
                    {
                        page = 1;
                    }
                    if (page > this.PageCount())
                    {
                        page = this.PageCount();
                    }
                    if (isSearchView)
                    {
                        PageNo_Search = page - 1;
                    }
                    else
                    {
                        PageNo = page - 1;
                    }
                    UpdateView();
                }
                catch (Exception)
                {

                }
            }
        }

        /// <summary>
        /// Restores the page display when focus leaves, replacing whatever was typed.
        /// </summary>
        private void pageText_Leave(object sender, EventArgs e)
        {
            pageText.Text = ((isSearchView ? PageNo_Search : PageNo) + 1) + "/" + PageCount();
        }

        /// <summary>
        /// Clears the box on focus so a new page number can be typed from scratch.
        /// </summary>
        private void pageText_Enter(object sender, EventArgs e)
        {
            pageText.Text = "";
        }
        /// <summary>
        /// Rebuilds the search list from the full list by an ordinal, case-sensitive substring
        /// match on the share name or user name. A null or empty key, or any other FlowObjectType,
        /// leaves the search list empty. It does not set IsSearchView, and it clears the
        /// node-filter flag while keeping the key for DoSearchByNode.
        /// </summary>
        public void DoSearch(string key)
        {
            searchKey = key;
            isSearchNode = false;
            datalist_Search.Clear();
            if (!string.IsNullOrEmpty(key))
            {
                if (flowObjectType == FlowObjectType.ShareItemData)
                {
                    foreach (object data in datalist)
                    {
                        if (flowObjectType == FlowObjectType.ShareItemData)
                        {
                            ShareItemData itemData = data as ShareItemData;
                            if (itemData.FileSharePermissionView.name.Contains(key))
                            {
                                datalist_Search.Add(data);
                            }
                        }

                    }
                }
                else if (flowObjectType == FlowObjectType.AuthorityItemData)
                {
                    foreach (object data in datalist)
                    {
                        AuthorityItemData itemData = data as AuthorityItemData;
                        if (itemData.CompanyLibPermission.userName.Contains(key))
                        {
                            datalist_Search.Add(data);
                        }
                    }
                }
            }
            UpdateView();
        }

        private bool isSearchNode = false;
        /// <summary>
        /// Filters the full list by id membership instead of by text. Each matched id is removed
        /// from the passed list, so an id matches at most one item and the caller's list ends up
        /// holding only unmatched ids. Passing null undoes an active node filter by rerunning the
        /// last key search, and does nothing otherwise.
        /// </summary>
        public void DoSearchByNode(List<string> userId)
        {
            if (userId == null)
            {
                if (isSearchNode)
                {
                    DoSearch(searchKey);
                }
                return;
            }
            isSearchNode = true;
            datalist_Search.Clear();
            if (flowObjectType == FlowObjectType.ShareItemData)
            {
                foreach (object data in datalist)
                {
                    if (flowObjectType == FlowObjectType.ShareItemData)
                    {
                        ShareItemData itemData = data as ShareItemData;
                        if (userId.Contains(itemData.FileSharePermissionView.targetId))
                        {
                            datalist_Search.Add(data);
                            userId.Remove(itemData.FileSharePermissionView.targetId);
                        }
                    }
                }
            }
            else if (flowObjectType == FlowObjectType.AuthorityItemData)
            {
                foreach (object data in datalist)
                {
                    AuthorityItemData itemData = data as AuthorityItemData;
                    if (userId.Contains(itemData.CompanyLibPermission.userId))
                    {
                        datalist_Search.Add(data);
                        userId.Remove(itemData.CompanyLibPermission.userId);
                    }
                }
            }
            UpdateView();
        }

        #region 事件
        /// <summary>
        /// Forwards the flow panel's Paint to ContentPaint subscribers, with the flow panel as
        /// sender.
        /// </summary>
        private void flowLayoutContent_Paint(object sender, PaintEventArgs e)
        {
            this.OnContentPaint(sender, e);
        }
        /// <summary>
        /// Raised on every repaint of the content area, so subscribers can draw over or behind the
        /// items.
        /// </summary>
        public event PaintEventHandler ContentPaint;

        public virtual void OnContentPaint(object sender, PaintEventArgs e)
        {
            // Copying the delegate first keeps an unsubscribe between the null check and the call
            // from causing a null call.
            PaintEventHandler eventObj = this.ContentPaint;
            if (eventObj != null)
            {
                eventObj(sender, e);
            }
        }



        /// <summary>
        /// Forces a repaint of the content area, which raises ContentPaint again.
        /// </summary>
        public void ContentViewInvalidate()
        {
            this.flowLayoutContent.Invalidate();
        }
        #endregion
    }
}
