namespace MobileCloud.Com
{
    partial class DeleteUserTreeView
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

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeleteUserTreeView));
            this.tabControl = new CCWin.SkinControl.SkinTabControl();
            this.tabMenber = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.skinPanelSearch = new CCWin.SkinControl.SkinPanel();
            this.btn_seach_user = new CCWin.SkinControl.SkinButton();
            this.userText = new CCWin.SkinControl.WaterTextBox();
            this.treeView_user = new MyTreeView();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.tabControl.SuspendLayout();
            this.tabMenber.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.skinPanelSearch.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.BaseColor = System.Drawing.Color.White;
            this.tabControl.BorderColor = System.Drawing.Color.DarkGray;
            this.tabControl.Controls.Add(this.tabMenber);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.ItemSize = new System.Drawing.Size(60, 20);
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Margin = new System.Windows.Forms.Padding(0);
            this.tabControl.MsgContent = null;
            this.tabControl.Name = "tabControl";
            this.tabControl.PageColor = System.Drawing.Color.Transparent;
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(234, 284);
            this.tabControl.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.tabControl.TabIndex = 0;
            // 
            // tabMenber
            // 
            this.tabMenber.BackColor = System.Drawing.Color.Transparent;
            this.tabMenber.Controls.Add(this.tableLayoutPanel1);
            this.tabMenber.Location = new System.Drawing.Point(4, 24);
            this.tabMenber.Margin = new System.Windows.Forms.Padding(0);
            this.tabMenber.Name = "tabMenber";
            this.tabMenber.Size = new System.Drawing.Size(226, 256);
            this.tabMenber.TabIndex = 0;
            this.tabMenber.Text = "删除者";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.skinPanelSearch, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.treeView_user, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 34F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(226, 256);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // skinPanelSearch
            // 
            this.skinPanelSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.skinPanelSearch.BackColor = System.Drawing.Color.FromArgb(222, 251, 254);
            this.skinPanelSearch.BackRectangle = new System.Drawing.Rectangle(5, 5, 5, 5);
            this.skinPanelSearch.Controls.Add(this.btn_seach_user);
            this.skinPanelSearch.Controls.Add(this.userText);
            this.skinPanelSearch.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.skinPanelSearch.DownBack = null;
            this.skinPanelSearch.Location = new System.Drawing.Point(3, 3);
            this.skinPanelSearch.MouseBack = null;
            this.skinPanelSearch.Name = "skinPanelSearch";
            this.skinPanelSearch.NormlBack = null;
            this.skinPanelSearch.Palace = true;
            this.skinPanelSearch.Size = new System.Drawing.Size(220, 28);
            this.skinPanelSearch.TabIndex = 133;
            // 
            // btn_seach_user
            // 
            this.btn_seach_user.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_seach_user.BackColor = System.Drawing.Color.Transparent;
            this.btn_seach_user.BaseColor = System.Drawing.Color.FromArgb(97, 159, 215);
            this.btn_seach_user.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.btn_seach_user.DownBack = null;
            this.btn_seach_user.DrawType = CCWin.SkinControl.DrawStyle.Img;
            this.btn_seach_user.Image = global::MobileCloud.Properties.Resources.search;
            this.btn_seach_user.Location = new System.Drawing.Point(197, 4);
            this.btn_seach_user.MouseBack = null;
            this.btn_seach_user.Name = "btn_seach_user";
            this.btn_seach_user.NormlBack = null;
            this.btn_seach_user.Size = new System.Drawing.Size(20, 19);
            this.btn_seach_user.TabIndex = 131;
            this.btn_seach_user.UseVisualStyleBackColor = false;
            this.btn_seach_user.Click += new System.EventHandler(this.btn_seach_user_Click);
            // 
            // userText
            // 
            this.userText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.userText.BackColor = System.Drawing.Color.FromArgb(222, 251, 254);
            this.userText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.userText.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.userText.Location = new System.Drawing.Point(6, 4);
            this.userText.Name = "userText";
            this.userText.Size = new System.Drawing.Size(185, 19);
            this.userText.TabIndex = 130;
            this.userText.WaterColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.userText.WaterText = "搜索:删除者";
            this.userText.TextChanged += new System.EventHandler(this.userText_TextChanged);
            // 
            // treeView_user
            // 
            this.treeView_user.BackColor = System.Drawing.Color.FromArgb(237, 245, 251);
            this.treeView_user.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeView_user.CheckBoxes = true;
            this.treeView_user.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView_user.ImageIndex = 0;
            this.treeView_user.ImageList = this.imageList;
            this.treeView_user.ItemHeight = 20;
            this.treeView_user.Location = new System.Drawing.Point(0, 34);
            this.treeView_user.Margin = new System.Windows.Forms.Padding(0);
            this.treeView_user.Name = "treeView_user";
            this.treeView_user.SelectedImageIndex = 0;
            this.treeView_user.Size = new System.Drawing.Size(226, 222);
            this.treeView_user.TabIndex = 25;
            this.treeView_user.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.node_AfterCheck);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "male.png");
            // 
            // DeleteUserTreeView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tabControl);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "DeleteUserTreeView";
            this.Size = new System.Drawing.Size(234, 284);
            this.tabControl.ResumeLayout(false);
            this.tabMenber.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.skinPanelSearch.ResumeLayout(false);
            this.skinPanelSearch.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private CCWin.SkinControl.SkinTabControl tabControl;
        private System.Windows.Forms.TabPage tabMenber;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private CCWin.SkinControl.SkinPanel skinPanelSearch;
        private CCWin.SkinControl.SkinButton btn_seach_user;
        private CCWin.SkinControl.WaterTextBox userText;
        private MyTreeView treeView_user;
    }
}
