namespace GalroFen.ComView
{
    partial class NorsarelFlowPanel
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NorsarelFlowPanel));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.vScrollbar = new CustomScrollbar();
            this.outpanel = new System.Windows.Forms.Panel();
            this.flowLayoutContent = new System.Windows.Forms.FlowLayoutPanel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.btnNextPage = new System.Windows.Forms.Label();
            this.pageText = new System.Windows.Forms.Label();
            this.btnPrePage = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.outpanel.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(402, 311);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this.tableLayoutPanel2.Controls.Add(this.vScrollbar, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.outpanel, 0, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(402, 291);
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // vScrollbar
            // 
            this.vScrollbar.ChannelImage = ((System.Drawing.Image)(resources.GetObject("vScrollbar.ChannelImage")));
            this.vScrollbar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vScrollbar.DownArrowImage = ((System.Drawing.Image)(resources.GetObject("vScrollbar.DownArrowImage")));
            this.vScrollbar.DownArrowImage_enter = ((System.Drawing.Image)(resources.GetObject("vScrollbar.DownArrowImage_enter")));
            this.vScrollbar.LargeChange = 10;
            this.vScrollbar.Location = new System.Drawing.Point(390, 0);
            this.vScrollbar.Margin = new System.Windows.Forms.Padding(0);
            this.vScrollbar.Maximum = 100;
            this.vScrollbar.Minimum = 0;
            this.vScrollbar.MinimumSize = new System.Drawing.Size(12, 80);
            this.vScrollbar.Name = "vScrollbar";
            this.vScrollbar.Size = new System.Drawing.Size(12, 291);
            this.vScrollbar.SmallChange = 1;
            this.vScrollbar.TabIndex = 0;
            this.vScrollbar.ThumbMiddleBottomImage = ((System.Drawing.Image)(resources.GetObject("vScrollbar.ThumbMiddleBottomImage")));
            this.vScrollbar.ThumbMiddleBottomImage_enter = ((System.Drawing.Image)(resources.GetObject("vScrollbar.ThumbMiddleBottomImage_enter")));
            this.vScrollbar.ThumbMiddleImage = ((System.Drawing.Image)(resources.GetObject("vScrollbar.ThumbMiddleImage")));
            this.vScrollbar.ThumbMiddleImage_enter = ((System.Drawing.Image)(resources.GetObject("vScrollbar.ThumbMiddleImage_enter")));
            this.vScrollbar.ThumbMiddleTopImage = ((System.Drawing.Image)(resources.GetObject("vScrollbar.ThumbMiddleTopImage")));
            this.vScrollbar.ThumbMiddleTopImage_enter = ((System.Drawing.Image)(resources.GetObject("vScrollbar.ThumbMiddleTopImage_enter")));
            this.vScrollbar.UpArrowImage = ((System.Drawing.Image)(resources.GetObject("vScrollbar.UpArrowImage")));
            this.vScrollbar.UpArrowImage_enter = ((System.Drawing.Image)(resources.GetObject("vScrollbar.UpArrowImage_enter")));
            this.vScrollbar.Value = 0;
            this.vScrollbar.Scroll += new System.EventHandler(this.vScrollbar_Scroll);
            this.vScrollbar.MouseUp += new System.Windows.Forms.MouseEventHandler(this.vScrollbar_MouseUp);
            // 
            // outpanel
            // 
            this.outpanel.Controls.Add(this.flowLayoutContent);
            this.outpanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.outpanel.Location = new System.Drawing.Point(0, 0);
            this.outpanel.Margin = new System.Windows.Forms.Padding(0);
            this.outpanel.Name = "outpanel";
            this.outpanel.Size = new System.Drawing.Size(390, 291);
            this.outpanel.TabIndex = 0;
            // 
            // flowLayoutContent
            // 
            this.flowLayoutContent.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutContent.AutoScroll = true;
            this.flowLayoutContent.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutContent.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutContent.Name = "flowLayoutContent";
            this.flowLayoutContent.Size = new System.Drawing.Size(412, 291);
            this.flowLayoutContent.TabIndex = 0;
            this.flowLayoutContent.SizeChanged += new System.EventHandler(this.flowLayoutContent_SizeChanged);
            this.flowLayoutContent.MouseClick += new System.Windows.Forms.MouseEventHandler(this.flowLayoutContent_MouseClick);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.btnNextPage);
            this.flowLayoutPanel1.Controls.Add(this.pageText);
            this.flowLayoutPanel1.Controls.Add(this.btnPrePage);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 291);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.flowLayoutPanel1.Size = new System.Drawing.Size(402, 20);
            this.flowLayoutPanel1.TabIndex = 1;
            // 
            // btnNextPage
            // 
            this.btnNextPage.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnNextPage.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btnNextPage.Location = new System.Drawing.Point(366, 2);
            this.btnNextPage.Margin = new System.Windows.Forms.Padding(2, 2, 0, 1);
            this.btnNextPage.Name = "btnNextPage";
            this.btnNextPage.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnNextPage.Size = new System.Drawing.Size(34, 17);
            this.btnNextPage.TabIndex = 0;
            this.btnNextPage.Text = ">>";
            this.btnNextPage.Click += new System.EventHandler(this.btnNextPage_Click);
            // 
            // pageText
            // 
            this.pageText.Location = new System.Drawing.Point(323, 0);
            this.pageText.Name = "pageText";
            this.pageText.Size = new System.Drawing.Size(40, 20);
            this.pageText.TabIndex = 1;
            this.pageText.Text = "1/1";
            this.pageText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnPrePage
            // 
            this.btnPrePage.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnPrePage.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btnPrePage.Location = new System.Drawing.Point(286, 2);
            this.btnPrePage.Margin = new System.Windows.Forms.Padding(0, 2, 0, 1);
            this.btnPrePage.Name = "btnPrePage";
            this.btnPrePage.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnPrePage.Size = new System.Drawing.Size(34, 17);
            this.btnPrePage.TabIndex = 2;
            this.btnPrePage.Text = "<<";
            this.btnPrePage.Click += new System.EventHandler(this.btnPrePage_Click);
            // 
            // NorsarelFlowPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "NorsarelFlowPanel";
            this.Size = new System.Drawing.Size(402, 311);
            this.Load += new System.EventHandler(this.NorsarelFlowPanel_Load);
            this.SizeChanged += new System.EventHandler(this.NorsarelFlowPanel_SizeChanged);
            this.VisibleChanged += new System.EventHandler(this.NorsarelFlowPanel_VisibleChanged);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.NorsarelFlowPanel_Paint);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.outpanel.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Panel outpanel;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutContent;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Label btnNextPage;
        private System.Windows.Forms.Label pageText;
        private System.Windows.Forms.Label btnPrePage;
        private CustomScrollbar vScrollbar;
    }
}
