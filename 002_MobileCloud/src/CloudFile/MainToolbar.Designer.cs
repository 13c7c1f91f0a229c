namespace MobileCloud.CloudFile
{
    partial class MainToolbar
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainToolbar));
            this.historyContent = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.skinPanel2 = new CCWin.SkinControl.SkinPanel();
            this.btnSerchSetting = new System.Windows.Forms.PictureBox();
            this.btn_seach = new ControlExs.GlassButton();
            this.find_text = new System.Windows.Forms.TextBox();
            this.skinPanel1 = new CCWin.SkinControl.SkinPanel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.label6 = new System.Windows.Forms.Label();
            this.pathPicture = new System.Windows.Forms.PictureBox();
            this.btn_back = new ControlExs.GlassButton();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.skinPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnSerchSetting)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_seach)).BeginInit();
            this.skinPanel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pathPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_back)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // historyContent
            // 
            this.historyContent.Name = "historyContent";
            this.historyContent.Size = new System.Drawing.Size(61, 4);
            // 
            // skinPanel2
            // 
            this.skinPanel2.BackColor = System.Drawing.Color.White;
            this.skinPanel2.Controls.Add(this.btnSerchSetting);
            this.skinPanel2.Controls.Add(this.btn_seach);
            this.skinPanel2.Controls.Add(this.find_text);
            this.skinPanel2.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.skinPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.skinPanel2.DownBack = null;
            this.skinPanel2.Location = new System.Drawing.Point(452, 0);
            this.skinPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.skinPanel2.MouseBack = null;
            this.skinPanel2.Name = "skinPanel2";
            this.skinPanel2.NormlBack = null;
            this.skinPanel2.Radius = 3;
            this.skinPanel2.Size = new System.Drawing.Size(220, 26);
            this.skinPanel2.TabIndex = 20;
            // 
            // btnSerchSetting
            // 
            this.btnSerchSetting.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSerchSetting.Image = ((System.Drawing.Image)(resources.GetObject("btnSerchSetting.Image")));
            this.btnSerchSetting.Location = new System.Drawing.Point(207, 2);
            this.btnSerchSetting.Margin = new System.Windows.Forms.Padding(0);
            this.btnSerchSetting.Name = "btnSerchSetting";
            this.btnSerchSetting.Size = new System.Drawing.Size(10, 22);
            this.btnSerchSetting.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.btnSerchSetting.TabIndex = 23;
            this.btnSerchSetting.TabStop = false;
            this.btnSerchSetting.Click += new System.EventHandler(this.btnSerchSetting_Click);
            // 
            // btn_seach
            // 
            this.btn_seach.BackColor = System.Drawing.Color.Transparent;
            this.btn_seach.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn_seach.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btn_seach.Image = ((System.Drawing.Image)(resources.GetObject("btn_seach.Image")));
            this.btn_seach.Location = new System.Drawing.Point(183, 2);
            this.btn_seach.Name = "btn_seach";
            this.btn_seach.Padding = new System.Windows.Forms.Padding(2, 2, 0, 0);
            this.btn_seach.Selected = false;
            this.btn_seach.SelectedBackColor = System.Drawing.Color.FromArgb(164, 222, 255);
            this.btn_seach.Size = new System.Drawing.Size(22, 22);
            this.btn_seach.TabIndex = 22;
            this.btn_seach.TabStop = false;
            this.btn_seach.Tag = "";
            this.btn_seach.ToolTipText = "搜索";
            this.btn_seach.Click += new System.EventHandler(this.btn_seach_Click);
            // 
            // find_text
            // 
            this.find_text.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.find_text.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.find_text.BackColor = System.Drawing.Color.White;
            this.find_text.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.find_text.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.find_text.Location = new System.Drawing.Point(3, 4);
            this.find_text.Name = "find_text";
            this.find_text.Size = new System.Drawing.Size(177, 19);
            this.find_text.TabIndex = 7;
            this.find_text.MouseClick += new System.Windows.Forms.MouseEventHandler(this.find_text_MouseClick);
            this.find_text.KeyDown += new System.Windows.Forms.KeyEventHandler(this.find_text_KeyDown);
            // 
            // skinPanel1
            // 
            this.skinPanel1.AllowDrop = true;
            this.skinPanel1.BackColor = System.Drawing.Color.White;
            this.skinPanel1.Controls.Add(this.flowLayoutPanel1);
            this.skinPanel1.Controls.Add(this.label6);
            this.skinPanel1.Controls.Add(this.pathPicture);
            this.skinPanel1.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.skinPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.skinPanel1.DownBack = null;
            this.skinPanel1.Location = new System.Drawing.Point(40, 0);
            this.skinPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.skinPanel1.MouseBack = null;
            this.skinPanel1.Name = "skinPanel1";
            this.skinPanel1.NormlBack = null;
            this.skinPanel1.Padding = new System.Windows.Forms.Padding(32, 0, 0, 0);
            this.skinPanel1.Radius = 3;
            this.skinPanel1.Size = new System.Drawing.Size(405, 26);
            this.skinPanel1.TabIndex = 19;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.White;
            this.flowLayoutPanel1.Controls.Add(this.linkLabel1);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(32, 0);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Padding = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.flowLayoutPanel1.Size = new System.Drawing.Size(373, 26);
            this.flowLayoutPanel1.TabIndex = 15;
            this.flowLayoutPanel1.WrapContents = false;
            this.flowLayoutPanel1.SizeChanged += new System.EventHandler(this.flowLayoutPanel1_SizeChanged);
            // 
            // linkLabel1
            // 
            this.linkLabel1.ActiveLinkColor = System.Drawing.Color.Transparent;
            this.linkLabel1.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkLabel1.LinkColor = System.Drawing.Color.Black;
            this.linkLabel1.Location = new System.Drawing.Point(3, 3);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(53, 20);
            this.linkLabel1.TabIndex = 0;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "我的云盘";
            this.linkLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label6
            // 
            this.label6.BackColor = System.Drawing.Color.FromArgb(26, 51, 152);
            this.label6.Location = new System.Drawing.Point(25, 4);
            this.label6.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(2, 18);
            this.label6.TabIndex = 14;
            // 
            // pathPicture
            // 
            this.pathPicture.ErrorImage = null;
            this.pathPicture.Image = ((System.Drawing.Image)(resources.GetObject("pathPicture.Image")));
            this.pathPicture.InitialImage = null;
            this.pathPicture.Location = new System.Drawing.Point(4, 5);
            this.pathPicture.Margin = new System.Windows.Forms.Padding(2, 5, 3, 5);
            this.pathPicture.Name = "pathPicture";
            this.pathPicture.Size = new System.Drawing.Size(16, 16);
            this.pathPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pathPicture.TabIndex = 0;
            this.pathPicture.TabStop = false;
            // 
            // btn_back
            // 
            this.btn_back.BackColor = System.Drawing.Color.Transparent;
            this.btn_back.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn_back.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btn_back.Image = ((System.Drawing.Image)(resources.GetObject("btn_back.Image")));
            this.btn_back.Location = new System.Drawing.Point(8, 1);
            this.btn_back.Margin = new System.Windows.Forms.Padding(8, 1, 0, 0);
            this.btn_back.Name = "btn_back";
            this.btn_back.Selected = false;
            this.btn_back.SelectedBackColor = System.Drawing.Color.FromArgb(164, 222, 255);
            this.btn_back.Size = new System.Drawing.Size(24, 24);
            this.btn_back.TabIndex = 18;
            this.btn_back.TabStop = false;
            this.btn_back.Tag = "";
            this.btn_back.ToolTipText = "返回";
            this.btn_back.Click += new System.EventHandler(this.btn_back_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.SystemColors.Control;
            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 7F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 220F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 4F));
            this.tableLayoutPanel1.Controls.Add(this.btn_back, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.skinPanel1, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.skinPanel2, 3, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 4);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(676, 26);
            this.tableLayoutPanel1.TabIndex = 21;
            // 
            // MainToolbar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "MainToolbar";
            this.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.Size = new System.Drawing.Size(676, 34);
            this.Load += new System.EventHandler(this.MainToolbar_Load);
            this.skinPanel2.ResumeLayout(false);
            this.skinPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnSerchSetting)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_seach)).EndInit();
            this.skinPanel1.ResumeLayout(false);
            this.skinPanel1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pathPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_back)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ContextMenuStrip historyContent;
        private CCWin.SkinControl.SkinPanel skinPanel2;
        private System.Windows.Forms.PictureBox btnSerchSetting;
        private ControlExs.GlassButton btn_seach;
        private System.Windows.Forms.TextBox find_text;
        private CCWin.SkinControl.SkinPanel skinPanel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.PictureBox pathPicture;
        private ControlExs.GlassButton btn_back;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    }
}
