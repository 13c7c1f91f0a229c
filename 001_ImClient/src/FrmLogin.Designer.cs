namespace ImClient
{
    partial class FrmLogin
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmLogin));
            this.toolShow = new System.Windows.Forms.ToolTip(this.components);
            this.chkZdLogin = new CCWin.SkinControl.SkinCheckBox();
            this.btnMima = new CCWin.SkinControl.SkinButton();
            this.btnZc = new CCWin.SkinControl.SkinButton();
            this.pnlId = new CCWin.SkinControl.SkinPanel();
            this.txtId = new CCWin.SkinControl.WaterTextBox();
            this.btnId = new CCWin.SkinControl.SkinButton();
            this.txtPwd = new CCWin.SkinControl.SkinTextBox();
            this.tuopan = new System.Windows.Forms.NotifyIcon(this.components);
            this.QQMenu = new CCWin.SkinControl.SkinContextMenuStrip();
            this.toolQQShow = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolExit = new System.Windows.Forms.ToolStripMenuItem();
            this.chkMima = new CCWin.SkinControl.SkinCheckBox();
            this.timShow = new System.Windows.Forms.Timer(this.components);
            this.imgLoadding = new System.Windows.Forms.PictureBox();
            this.btnDl = new CCWin.SkinControl.SkinButton();
            this.MenuId = new CCWin.SkinControl.SkinContextMenuStrip();
            this.fieldId = new CCWin.SkinControl.SkinPanel();
            this.fieldSkinButton = new CCWin.SkinControl.SkinButton();
            this.fieldTextBox = new CCWin.SkinControl.SkinTextBox();
            this.fieldMenuId = new CCWin.SkinControl.SkinContextMenuStrip();
            this.pnlId.SuspendLayout();
            this.QQMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgLoadding)).BeginInit();
            this.fieldId.SuspendLayout();
            this.SuspendLayout();
            // 
            // chkZdLogin
            // 
            this.chkZdLogin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkZdLogin.AutoSize = true;
            this.chkZdLogin.BackColor = System.Drawing.Color.Transparent;
            this.chkZdLogin.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.chkZdLogin.DefaultCheckButtonWidth = 15;
            this.chkZdLogin.DownBack = global::ImClient.Properties.Resources.checkbox_pushed;
            this.chkZdLogin.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.chkZdLogin.ForeColor = System.Drawing.Color.Black;
            this.chkZdLogin.Location = new System.Drawing.Point(245, 249);
            this.chkZdLogin.MouseBack = global::ImClient.Properties.Resources.checkbox_hightlight;
            this.chkZdLogin.Name = "chkZdLogin";
            this.chkZdLogin.NormlBack = ((System.Drawing.Image)(resources.GetObject("chkZdLogin.NormlBack")));
            this.chkZdLogin.SelectedDownBack = global::ImClient.Properties.Resources.checkbox_tick_pushed;
            this.chkZdLogin.SelectedMouseBack = global::ImClient.Properties.Resources.checkbox_tick_highlight;
            this.chkZdLogin.SelectedNormlBack = global::ImClient.Properties.Resources.checkbox_tick_normal;
            this.chkZdLogin.Size = new System.Drawing.Size(75, 21);
            this.chkZdLogin.TabIndex = 5;
            this.chkZdLogin.Text = "自动登录";
            this.chkZdLogin.UseVisualStyleBackColor = false;
            this.chkZdLogin.CheckedChanged += new System.EventHandler(this.chkZdLogin_CheckedChanged);
            // 
            // btnMima
            // 
            this.btnMima.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnMima.BackColor = System.Drawing.Color.Transparent;
            this.btnMima.BaseColor = System.Drawing.Color.FromArgb(24, 21, 26);
            this.btnMima.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.btnMima.Create = true;
            this.btnMima.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnMima.DownBack = global::ImClient.Properties.Resources.mima_press;
            this.btnMima.DrawType = CCWin.SkinControl.DrawStyle.Img;
            this.btnMima.Location = new System.Drawing.Point(331, 221);
            this.btnMima.Margin = new System.Windows.Forms.Padding(0);
            this.btnMima.MouseBack = global::ImClient.Properties.Resources.mima_hover;
            this.btnMima.Name = "btnMima";
            this.btnMima.NormlBack = global::ImClient.Properties.Resources.mima;
            this.btnMima.Size = new System.Drawing.Size(51, 16);
            this.btnMima.TabIndex = 9;
            this.btnMima.UseVisualStyleBackColor = false;
            this.btnMima.Click += new System.EventHandler(this.btnMima_Click);
            // 
            // btnZc
            // 
            this.btnZc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnZc.BackColor = System.Drawing.Color.Transparent;
            this.btnZc.BaseColor = System.Drawing.Color.FromArgb(24, 21, 26);
            this.btnZc.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.btnZc.Create = true;
            this.btnZc.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnZc.DownBack = global::ImClient.Properties.Resources.zhuce_press;
            this.btnZc.DrawType = CCWin.SkinControl.DrawStyle.Img;
            this.btnZc.Location = new System.Drawing.Point(332, 186);
            this.btnZc.Margin = new System.Windows.Forms.Padding(0);
            this.btnZc.MouseBack = global::ImClient.Properties.Resources.zhuce_hover;
            this.btnZc.Name = "btnZc";
            this.btnZc.NormlBack = global::ImClient.Properties.Resources.zhuce;
            this.btnZc.Size = new System.Drawing.Size(51, 16);
            this.btnZc.TabIndex = 8;
            this.btnZc.UseVisualStyleBackColor = false;
            this.btnZc.Click += new System.EventHandler(this.btnZc_Click);
            // 
            // pnlId
            // 
            this.pnlId.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.pnlId.BackColor = System.Drawing.Color.Transparent;
            this.pnlId.BackgroundImage = global::ImClient.Properties.Resources.frameBorderEffect_normalDraw;
            this.pnlId.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlId.Controls.Add(this.txtId);
            this.pnlId.Controls.Add(this.btnId);
            this.pnlId.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.pnlId.DownBack = global::ImClient.Properties.Resources.frameBorderEffect_mouseDownDraw;
            this.pnlId.Location = new System.Drawing.Point(107, 180);
            this.pnlId.MouseBack = global::ImClient.Properties.Resources.frameBorderEffect_mouseDownDraw;
            this.pnlId.Name = "pnlId";
            this.pnlId.NormlBack = global::ImClient.Properties.Resources.frameBorderEffect_normalDraw;
            this.pnlId.Palace = true;
            this.pnlId.Size = new System.Drawing.Size(213, 28);
            this.pnlId.TabIndex = 14;
            // 
            // txtId
            // 
            this.txtId.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtId.Font = new System.Drawing.Font("微软雅黑", 9.75F);
            this.txtId.Location = new System.Drawing.Point(5, 5);
            this.txtId.Margin = new System.Windows.Forms.Padding(0);
            this.txtId.Name = "txtId";
            this.txtId.Size = new System.Drawing.Size(182, 18);
            this.txtId.TabIndex = 2;
            this.txtId.WaterColor = System.Drawing.Color.FromArgb(127, 127, 127);
            this.txtId.WaterText = "请输入帐号";
            this.txtId.WordWrap = false;
            this.txtId.TextChanged += new System.EventHandler(this.txtId_TextChanged);
            this.txtId.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtId_KeyDown);
            this.txtId.Leave += new System.EventHandler(this.txtId_Leave);
            this.txtId.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
            this.txtId.MouseLeave += new System.EventHandler(this.Control_MouseLeave);
            // 
            // btnId
            // 
            this.btnId.BackColor = System.Drawing.Color.Transparent;
            this.btnId.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnId.BaseColor = System.Drawing.Color.FromArgb(24, 21, 26);
            this.btnId.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.btnId.DownBack = global::ImClient.Properties.Resources.login_inputbtn_down;
            this.btnId.DrawType = CCWin.SkinControl.DrawStyle.Img;
            this.btnId.Location = new System.Drawing.Point(189, 2);
            this.btnId.Margin = new System.Windows.Forms.Padding(0);
            this.btnId.MouseBack = global::ImClient.Properties.Resources.login_inputbtn_highlight;
            this.btnId.Name = "btnId";
            this.btnId.NormlBack = global::ImClient.Properties.Resources.login_inputbtn_normal;
            this.btnId.Size = new System.Drawing.Size(22, 24);
            this.btnId.TabIndex = 13;
            this.btnId.UseVisualStyleBackColor = false;
            this.btnId.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnId_MouseDown);
            this.btnId.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
            this.btnId.MouseLeave += new System.EventHandler(this.Control_MouseLeave);
            // 
            // txtPwd
            // 
            this.txtPwd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txtPwd.BackColor = System.Drawing.Color.Transparent;
            this.txtPwd.Icon = null;
            this.txtPwd.IconIsButton = false;
            this.txtPwd.IsPasswordChat = '●';
            this.txtPwd.IsSystemPasswordChar = false;
            this.txtPwd.Lines = new string[0];
            this.txtPwd.Location = new System.Drawing.Point(107, 215);
            this.txtPwd.Margin = new System.Windows.Forms.Padding(0);
            this.txtPwd.MaxLength = 32767;
            this.txtPwd.MinimumSize = new System.Drawing.Size(0, 28);
            this.txtPwd.MouseBack = null;
            this.txtPwd.Multiline = false;
            this.txtPwd.Name = "txtPwd";
            this.txtPwd.NormlBack = null;
            this.txtPwd.Padding = new System.Windows.Forms.Padding(5);
            this.txtPwd.ReadOnly = false;
            this.txtPwd.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.txtPwd.Size = new System.Drawing.Size(213, 28);
            this.txtPwd.TabIndex = 3;
            this.txtPwd.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.txtPwd.WaterColor = System.Drawing.Color.DarkGray;
            this.txtPwd.WaterText = "请输入密码";
            this.txtPwd.WordWrap = true;
            this.txtPwd.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPwd_KeyDown);
            // 
            // tuopan
            // 
            this.tuopan.ContextMenuStrip = this.QQMenu;
            this.tuopan.Icon = ((System.Drawing.Icon)(resources.GetObject("tuopan.Icon")));
            this.tuopan.Text = "示例移动云";
            this.tuopan.Visible = true;
            this.tuopan.DoubleClick += new System.EventHandler(this.tuopan_DoubleClick);
            this.tuopan.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.tuopan_MouseDoubleClick);
            // 
            // QQMenu
            // 
            this.QQMenu.Arrow = System.Drawing.Color.Black;
            this.QQMenu.AutoSize = false;
            this.QQMenu.Back = System.Drawing.Color.White;
            this.QQMenu.BackRadius = 4;
            this.QQMenu.Base = System.Drawing.Color.FromArgb(105, 200, 254);
            this.QQMenu.DropDownImageSeparator = System.Drawing.Color.FromArgb(197, 197, 197);
            this.QQMenu.Fore = System.Drawing.Color.Black;
            this.QQMenu.HoverFore = System.Drawing.Color.White;
            this.QQMenu.ImageScalingSize = new System.Drawing.Size(11, 11);
            this.QQMenu.ItemAnamorphosis = false;
            this.QQMenu.ItemBorder = System.Drawing.Color.FromArgb(50, 136, 200);
            this.QQMenu.ItemBorderShow = false;
            this.QQMenu.ItemHover = System.Drawing.Color.FromArgb(50, 136, 200);
            this.QQMenu.ItemPressed = System.Drawing.Color.FromArgb(50, 136, 200);
            this.QQMenu.ItemRadius = 4;
            this.QQMenu.ItemRadiusStyle = CCWin.SkinClass.RoundStyle.None;
            this.QQMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolQQShow,
            this.toolStripMenuItem3,
            this.toolExit});
            this.QQMenu.ItemSplitter = System.Drawing.Color.FromArgb(197, 197, 197);
            this.QQMenu.Name = "MenuState";
            this.QQMenu.RadiusStyle = CCWin.SkinClass.RoundStyle.All;
            this.QQMenu.Size = new System.Drawing.Size(120, 53);
            this.QQMenu.TitleAnamorphosis = false;
            this.QQMenu.TitleColor = System.Drawing.Color.FromArgb(209, 228, 236);
            this.QQMenu.TitleRadius = 4;
            this.QQMenu.TitleRadiusStyle = CCWin.SkinClass.RoundStyle.All;
            // 
            // toolQQShow
            // 
            this.toolQQShow.Name = "toolQQShow";
            this.toolQQShow.Size = new System.Drawing.Size(136, 22);
            this.toolQQShow.Text = "打开主面板";
            this.toolQQShow.Click += new System.EventHandler(this.tuopan_DoubleClick);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(116, 6);
            // 
            // toolExit
            // 
            this.toolExit.Name = "toolExit";
            this.toolExit.Size = new System.Drawing.Size(136, 22);
            this.toolExit.Text = "退出";
            this.toolExit.Click += new System.EventHandler(this.toolExit_Click);
            // 
            // chkMima
            // 
            this.chkMima.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkMima.AutoSize = true;
            this.chkMima.BackColor = System.Drawing.Color.Transparent;
            this.chkMima.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.chkMima.DefaultCheckButtonWidth = 15;
            this.chkMima.DownBack = global::ImClient.Properties.Resources.checkbox_pushed;
            this.chkMima.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.chkMima.ForeColor = System.Drawing.Color.Black;
            this.chkMima.Location = new System.Drawing.Point(122, 249);
            this.chkMima.MouseBack = global::ImClient.Properties.Resources.checkbox_hightlight;
            this.chkMima.Name = "chkMima";
            this.chkMima.NormlBack = ((System.Drawing.Image)(resources.GetObject("chkMima.NormlBack")));
            this.chkMima.SelectedDownBack = global::ImClient.Properties.Resources.checkbox_tick_pushed;
            this.chkMima.SelectedMouseBack = global::ImClient.Properties.Resources.checkbox_tick_highlight;
            this.chkMima.SelectedNormlBack = global::ImClient.Properties.Resources.checkbox_tick_normal;
            this.chkMima.Size = new System.Drawing.Size(75, 21);
            this.chkMima.TabIndex = 4;
            this.chkMima.Text = "记住密码";
            this.chkMima.UseVisualStyleBackColor = false;
            this.chkMima.CheckedChanged += new System.EventHandler(this.chkMima_CheckedChanged);
            // 
            // timShow
            // 
            this.timShow.Interval = 500;
            this.timShow.Tick += new System.EventHandler(this.timShow_Tick);
            // 
            // imgLoadding
            // 
            this.imgLoadding.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.imgLoadding.Image = ((System.Drawing.Image)(resources.GetObject("imgLoadding.Image")));
            this.imgLoadding.Location = new System.Drawing.Point(1, 276);
            this.imgLoadding.Margin = new System.Windows.Forms.Padding(0);
            this.imgLoadding.Name = "imgLoadding";
            this.imgLoadding.Size = new System.Drawing.Size(428, 2);
            this.imgLoadding.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.imgLoadding.TabIndex = 18;
            this.imgLoadding.TabStop = false;
            this.imgLoadding.Visible = false;
            // 
            // btnDl
            // 
            this.btnDl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDl.BackColor = System.Drawing.Color.Transparent;
            this.btnDl.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnDl.BackRectangle = new System.Drawing.Rectangle(50, 23, 50, 23);
            this.btnDl.BaseColor = System.Drawing.Color.FromArgb(24, 21, 26);
            this.btnDl.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.btnDl.DownBack = ((System.Drawing.Image)(resources.GetObject("btnDl.DownBack")));
            this.btnDl.DrawType = CCWin.SkinControl.DrawStyle.Img;
            this.btnDl.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btnDl.ForeColor = System.Drawing.Color.White;
            this.btnDl.Location = new System.Drawing.Point(107, 286);
            this.btnDl.Margin = new System.Windows.Forms.Padding(0);
            this.btnDl.MouseBack = ((System.Drawing.Image)(resources.GetObject("btnDl.MouseBack")));
            this.btnDl.Name = "btnDl";
            this.btnDl.NormlBack = ((System.Drawing.Image)(resources.GetObject("btnDl.NormlBack")));
            this.btnDl.Palace = true;
            this.btnDl.Size = new System.Drawing.Size(213, 32);
            this.btnDl.TabIndex = 0;
            this.btnDl.Text = "登        录";
            this.btnDl.UseVisualStyleBackColor = false;
            this.btnDl.Click += new System.EventHandler(this.btnDl_Click);
            // 
            // MenuId
            // 
            this.MenuId.Arrow = System.Drawing.Color.Black;
            this.MenuId.AutoSize = false;
            this.MenuId.Back = System.Drawing.Color.White;
            this.MenuId.BackColor = System.Drawing.Color.White;
            this.MenuId.BackRadius = 4;
            this.MenuId.Base = System.Drawing.Color.FromArgb(105, 200, 254);
            this.MenuId.DropDownImageSeparator = System.Drawing.Color.FromArgb(0, 147, 209);
            this.MenuId.Fore = System.Drawing.Color.Black;
            this.MenuId.HoverFore = System.Drawing.Color.White;
            this.MenuId.ImageScalingSize = new System.Drawing.Size(40, 40);
            this.MenuId.ItemAnamorphosis = false;
            this.MenuId.ItemBorder = System.Drawing.Color.FromArgb(60, 148, 212);
            this.MenuId.ItemBorderShow = false;
            this.MenuId.ItemHover = System.Drawing.Color.FromArgb(60, 148, 212);
            this.MenuId.ItemPressed = System.Drawing.Color.FromArgb(60, 148, 212);
            this.MenuId.ItemRadius = 4;
            this.MenuId.ItemRadiusStyle = CCWin.SkinClass.RoundStyle.None;
            this.MenuId.ItemSplitter = System.Drawing.Color.FromArgb(197, 197, 197);
            this.MenuId.Name = "MenuId";
            this.MenuId.RadiusStyle = CCWin.SkinClass.RoundStyle.None;
            this.MenuId.Size = new System.Drawing.Size(183, 4);
            this.MenuId.TitleAnamorphosis = false;
            this.MenuId.TitleColor = System.Drawing.Color.White;
            this.MenuId.TitleRadius = 4;
            this.MenuId.TitleRadiusStyle = CCWin.SkinClass.RoundStyle.None;
            this.MenuId.Closing += new System.Windows.Forms.ToolStripDropDownClosingEventHandler(this.MenuId_Closing);
            // 
            // fieldId
            // 
            this.fieldId.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.fieldId.BackColor = System.Drawing.Color.Transparent;
            this.fieldId.BackgroundImage = global::ImClient.Properties.Resources.frameBorderEffect_normalDraw;
            this.fieldId.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.fieldId.Controls.Add(this.fieldSkinButton);
            this.fieldId.Controls.Add(this.fieldTextBox);
            this.fieldId.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.fieldId.DownBack = global::ImClient.Properties.Resources.frameBorderEffect_mouseDownDraw;
            this.fieldId.Location = new System.Drawing.Point(107, 146);
            this.fieldId.MouseBack = global::ImClient.Properties.Resources.frameBorderEffect_mouseDownDraw;
            this.fieldId.Name = "fieldId";
            this.fieldId.NormlBack = global::ImClient.Properties.Resources.frameBorderEffect_normalDraw;
            this.fieldId.Palace = true;
            this.fieldId.Size = new System.Drawing.Size(213, 28);
            this.fieldId.TabIndex = 14;
            this.fieldId.Visible = false;
            // 
            // fieldSkinButton
            // 
            this.fieldSkinButton.BackColor = System.Drawing.Color.Transparent;
            this.fieldSkinButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.fieldSkinButton.BaseColor = System.Drawing.Color.FromArgb(24, 21, 26);
            this.fieldSkinButton.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.fieldSkinButton.DownBack = global::ImClient.Properties.Resources.login_inputbtn_down;
            this.fieldSkinButton.DrawType = CCWin.SkinControl.DrawStyle.Img;
            this.fieldSkinButton.Location = new System.Drawing.Point(189, 2);
            this.fieldSkinButton.Margin = new System.Windows.Forms.Padding(0);
            this.fieldSkinButton.MouseBack = global::ImClient.Properties.Resources.login_inputbtn_highlight;
            this.fieldSkinButton.Name = "fieldSkinButton";
            this.fieldSkinButton.NormlBack = global::ImClient.Properties.Resources.login_inputbtn_normal;
            this.fieldSkinButton.Size = new System.Drawing.Size(22, 24);
            this.fieldSkinButton.TabIndex = 13;
            this.fieldSkinButton.UseVisualStyleBackColor = false;
            this.fieldSkinButton.Visible = false;
            this.fieldSkinButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.fieldSkinButton_MouseDown);
            this.fieldSkinButton.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
            this.fieldSkinButton.MouseLeave += new System.EventHandler(this.Control_MouseLeave);
            // 
            // fieldTextBox
            // 
            this.fieldTextBox.BackColor = System.Drawing.Color.Transparent;
            this.fieldTextBox.Icon = null;
            this.fieldTextBox.IconIsButton = false;
            this.fieldTextBox.IsPasswordChat = '\0';
            this.fieldTextBox.IsSystemPasswordChar = false;
            this.fieldTextBox.Lines = new string[0];
            this.fieldTextBox.Location = new System.Drawing.Point(1, 0);
            this.fieldTextBox.Margin = new System.Windows.Forms.Padding(0);
            this.fieldTextBox.MaxLength = 32767;
            this.fieldTextBox.MinimumSize = new System.Drawing.Size(0, 28);
            this.fieldTextBox.MouseBack = null;
            this.fieldTextBox.Multiline = false;
            this.fieldTextBox.Name = "fieldTextBox";
            this.fieldTextBox.NormlBack = null;
            this.fieldTextBox.Padding = new System.Windows.Forms.Padding(5);
            this.fieldTextBox.ReadOnly = false;
            this.fieldTextBox.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.fieldTextBox.Size = new System.Drawing.Size(211, 28);
            this.fieldTextBox.TabIndex = 19;
            this.fieldTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.fieldTextBox.WaterColor = System.Drawing.Color.DarkGray;
            this.fieldTextBox.WaterText = "请输入域名";
            this.fieldTextBox.WordWrap = true;
            // 
            // fieldMenuId
            // 
            this.fieldMenuId.Arrow = System.Drawing.Color.Black;
            this.fieldMenuId.AutoSize = false;
            this.fieldMenuId.Back = System.Drawing.Color.White;
            this.fieldMenuId.BackColor = System.Drawing.Color.White;
            this.fieldMenuId.BackRadius = 4;
            this.fieldMenuId.Base = System.Drawing.Color.FromArgb(105, 200, 254);
            this.fieldMenuId.DropDownImageSeparator = System.Drawing.Color.FromArgb(0, 147, 209);
            this.fieldMenuId.Fore = System.Drawing.Color.Black;
            this.fieldMenuId.HoverFore = System.Drawing.Color.White;
            this.fieldMenuId.ImageScalingSize = new System.Drawing.Size(40, 40);
            this.fieldMenuId.ItemAnamorphosis = false;
            this.fieldMenuId.ItemBorder = System.Drawing.Color.FromArgb(60, 148, 212);
            this.fieldMenuId.ItemBorderShow = false;
            this.fieldMenuId.ItemHover = System.Drawing.Color.FromArgb(60, 148, 212);
            this.fieldMenuId.ItemPressed = System.Drawing.Color.FromArgb(60, 148, 212);
            this.fieldMenuId.ItemRadius = 4;
            this.fieldMenuId.ItemRadiusStyle = CCWin.SkinClass.RoundStyle.None;
            this.fieldMenuId.ItemSplitter = System.Drawing.Color.FromArgb(197, 197, 197);
            this.fieldMenuId.Name = "fieldMenuId";
            this.fieldMenuId.RadiusStyle = CCWin.SkinClass.RoundStyle.None;
            this.fieldMenuId.Size = new System.Drawing.Size(183, 4);
            this.fieldMenuId.TitleAnamorphosis = false;
            this.fieldMenuId.TitleColor = System.Drawing.Color.White;
            this.fieldMenuId.TitleRadius = 4;
            this.fieldMenuId.TitleRadiusStyle = CCWin.SkinClass.RoundStyle.None;
            this.fieldMenuId.Closing += new System.Windows.Forms.ToolStripDropDownClosingEventHandler(this.fieldMenuId_Closing);
            // 
            // FrmLogin
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Back = ((System.Drawing.Image)(resources.GetObject("$this.Back")));
            this.BackColor = System.Drawing.Color.FromArgb(247, 248, 248);
            this.BackToColor = false;
            this.CanResize = false;
            this.ClientSize = new System.Drawing.Size(430, 332);
            this.CloseBoxSize = new System.Drawing.Size(27, 22);
            this.CloseDownBack = global::ImClient.Properties.Resources.closeDownBack;
            this.CloseMouseBack = global::ImClient.Properties.Resources.closeMouseBack;
            this.CloseNormlBack = global::ImClient.Properties.Resources.closeNormlBack;
            this.ControlBoxOffset = new System.Drawing.Point(3, 0);
            this.Controls.Add(this.btnDl);
            this.Controls.Add(this.chkMima);
            this.Controls.Add(this.chkZdLogin);
            this.Controls.Add(this.imgLoadding);
            this.Controls.Add(this.fieldId);
            this.Controls.Add(this.pnlId);
            this.Controls.Add(this.btnMima);
            this.Controls.Add(this.btnZc);
            this.Controls.Add(this.txtPwd);
            this.DropBack = false;
            this.EffectCaption = false;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaxSize = new System.Drawing.Size(27, 22);
            this.MiniDownBack = global::ImClient.Properties.Resources.miniDownBack;
            this.MiniMouseBack = global::ImClient.Properties.Resources.miniMouseBack;
            this.MinimumSize = new System.Drawing.Size(430, 332);
            this.MiniNormlBack = global::ImClient.Properties.Resources.miniNormlBack;
            this.MiniSize = new System.Drawing.Size(27, 22);
            this.Name = "FrmLogin";
            this.Radius = 2;
            this.ShowBorder = false;
            this.ShowDrawIcon = false;
            this.ShowInTaskbar = false;
            this.ShowSystemMenu = true;
            this.Special = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.SysBottomDown = global::ImClient.Properties.Resources.sysButtonDown;
            this.SysBottomMouse = global::ImClient.Properties.Resources.sysButtonMouse;
            this.SysBottomNorml = global::ImClient.Properties.Resources.sysButtonNorml;
            this.SysBottomSize = new System.Drawing.Size(27, 22);
            this.SysBottomToolTip = "设置";
            this.SysBottomVisibale = true;
            this.Text = "示例移动云";
            this.TopMost = true;
            this.SysBottomClick += new CCWin.CCSkinMain.SysBottomEventHandler(this.FrmLogin_SysBottomClick);
            this.Load += new System.EventHandler(this.FrmLogin_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmLogin_KeyDown);
            this.pnlId.ResumeLayout(false);
            this.pnlId.PerformLayout();
            this.QQMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imgLoadding)).EndInit();
            this.fieldId.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private CCWin.SkinControl.SkinCheckBox chkZdLogin;
        private CCWin.SkinControl.SkinButton btnMima;
        private CCWin.SkinControl.SkinButton btnZc;
        private CCWin.SkinControl.SkinPanel pnlId;
        private CCWin.SkinControl.WaterTextBox txtId;
        private CCWin.SkinControl.SkinButton btnId;
        private CCWin.SkinControl.SkinTextBox txtPwd;
        private System.Windows.Forms.ToolTip toolShow;
        public System.Windows.Forms.NotifyIcon tuopan;
        private CCWin.SkinControl.SkinCheckBox chkMima;
        private System.Windows.Forms.Timer timShow;
        private CCWin.SkinControl.SkinContextMenuStrip QQMenu;
        private System.Windows.Forms.ToolStripMenuItem toolQQShow;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem toolExit;
        private System.Windows.Forms.PictureBox imgLoadding;
        private CCWin.SkinControl.SkinButton btnDl;
        private CCWin.SkinControl.SkinContextMenuStrip MenuId;
        private CCWin.SkinControl.SkinPanel fieldId;
        private CCWin.SkinControl.SkinButton fieldSkinButton;
        private CCWin.SkinControl.SkinContextMenuStrip fieldMenuId;
        private CCWin.SkinControl.SkinTextBox fieldTextBox;
    }
}
