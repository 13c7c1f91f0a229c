namespace MobileCloud.Com
{
    partial class UserInfoControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserInfoControl));
            this.userName = new CCWin.SkinControl.SkinLabel();
            this.userspaceBar = new CCWin.SkinControl.SkinProgressBar();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.btnResycle = new CCWin.SkinControl.SkinButton();
            this.btnMsg = new CCWin.SkinControl.SkinButton();
            this.userIcon = new GalroFen.ComView.CirclePictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.userIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // userName
            // 
            this.userName.ArtTextStyle = CCWin.SkinControl.ArtTextStyle.None;
            this.userName.AutoEllipsis = true;
            this.userName.AutoSize = true;
            this.userName.BackColor = System.Drawing.Color.Transparent;
            this.userName.BorderColor = System.Drawing.Color.White;
            this.userName.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.userName.ForeColor = System.Drawing.Color.White;
            this.userName.Location = new System.Drawing.Point(69, 3);
            this.userName.MaximumSize = new System.Drawing.Size(130, 12);
            this.userName.Name = "userName";
            this.userName.Size = new System.Drawing.Size(53, 12);
            this.userName.TabIndex = 1;
            this.userName.Text = "username";
            // 
            // userspaceBar
            // 
            this.userspaceBar.Back = null;
            this.userspaceBar.BarBack = null;
            this.userspaceBar.BarGlass = false;
            this.userspaceBar.BarRadius = 1;
            this.userspaceBar.BarRadiusStyle = CCWin.SkinClass.RoundStyle.None;
            this.userspaceBar.Border = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(108)))), ((int)(((byte)(182)))));
            this.userspaceBar.ForeColor = System.Drawing.Color.White;
            this.userspaceBar.FormatString = "";
            this.userspaceBar.Location = new System.Drawing.Point(70, 21);
            this.userspaceBar.Name = "userspaceBar";
            this.userspaceBar.Size = new System.Drawing.Size(127, 13);
            this.userspaceBar.TabIndex = 2;
            this.userspaceBar.TrackBack = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(75)))), ((int)(((byte)(169)))));
            this.userspaceBar.TrackFore = System.Drawing.Color.FromArgb(((int)(((byte)(42)))), ((int)(((byte)(169)))), ((int)(((byte)(226)))));
            // 
            // btnResycle
            // 
            this.btnResycle.BackColor = System.Drawing.Color.Transparent;
            this.btnResycle.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnResycle.BackRectangle = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.btnResycle.BaseColor = System.Drawing.Color.Transparent;
            this.btnResycle.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.btnResycle.DownBack = global::MobileCloud.Properties.Resources.toolbar_pushed;
            this.btnResycle.DrawType = CCWin.SkinControl.DrawStyle.Img;
            this.btnResycle.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnResycle.Image = global::MobileCloud.Properties.Resources.recycle1;
            this.btnResycle.Location = new System.Drawing.Point(91, 38);
            this.btnResycle.Margin = new System.Windows.Forms.Padding(0);
            this.btnResycle.MouseBack = global::MobileCloud.Properties.Resources.toolbar_hover;
            this.btnResycle.Name = "btnResycle";
            this.btnResycle.NormlBack = global::MobileCloud.Properties.Resources.toolbar_normal;
            this.btnResycle.Palace = true;
            this.btnResycle.Size = new System.Drawing.Size(25, 20);
            this.btnResycle.TabIndex = 4;
            this.toolTip.SetToolTip(this.btnResycle, "回收站");
            this.btnResycle.UseVisualStyleBackColor = false;
            this.btnResycle.Click += new System.EventHandler(this.btnResycle_Click);
            // 
            // btnMsg
            // 
            this.btnMsg.BackColor = System.Drawing.Color.Transparent;
            this.btnMsg.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnMsg.BackRectangle = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.btnMsg.BaseColor = System.Drawing.Color.Transparent;
            this.btnMsg.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.btnMsg.DownBack = global::MobileCloud.Properties.Resources.toolbar_pushed;
            this.btnMsg.DrawType = CCWin.SkinControl.DrawStyle.Img;
            this.btnMsg.ForeColor = System.Drawing.Color.White;
            this.btnMsg.Image = global::MobileCloud.Properties.Resources.msg;
            this.btnMsg.Location = new System.Drawing.Point(65, 38);
            this.btnMsg.Margin = new System.Windows.Forms.Padding(0);
            this.btnMsg.MouseBack = global::MobileCloud.Properties.Resources.toolbar_hover;
            this.btnMsg.Name = "btnMsg";
            this.btnMsg.NormlBack = global::MobileCloud.Properties.Resources.toolbar_normal;
            this.btnMsg.Palace = true;
            this.btnMsg.Size = new System.Drawing.Size(25, 20);
            this.btnMsg.TabIndex = 3;
            this.toolTip.SetToolTip(this.btnMsg, "消息公告");
            this.btnMsg.UseVisualStyleBackColor = false;
            this.btnMsg.Click += new System.EventHandler(this.btnMsg_Click);
            // 
            // userIcon
            // 
            this.userIcon.BorderColor = System.Drawing.Color.LightGray;
            this.userIcon.ErrorImage = ((System.Drawing.Image)(resources.GetObject("userIcon.ErrorImage")));
            this.userIcon.InitialImage = null;
            this.userIcon.Location = new System.Drawing.Point(0, 0);
            this.userIcon.Margin = new System.Windows.Forms.Padding(0);
            this.userIcon.Name = "userIcon";
            this.userIcon.Size = new System.Drawing.Size(60, 60);
            this.userIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.userIcon.TabIndex = 0;
            this.userIcon.TabStop = false;
            this.toolTip.SetToolTip(this.userIcon, "双击上传头像");
            this.userIcon.DoubleClick += new System.EventHandler(this.userIcon_DoubleClick);
            // 
            // UserInfoControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(108)))), ((int)(((byte)(182)))));
            this.Controls.Add(this.userIcon);
            this.Controls.Add(this.btnResycle);
            this.Controls.Add(this.btnMsg);
            this.Controls.Add(this.userspaceBar);
            this.Controls.Add(this.userName);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "UserInfoControl";
            this.Size = new System.Drawing.Size(200, 61);
            ((System.ComponentModel.ISupportInitialize)(this.userIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private GalroFen.ComView.CirclePictureBox userIcon;
        private CCWin.SkinControl.SkinLabel userName;
        private CCWin.SkinControl.SkinProgressBar userspaceBar;
        private CCWin.SkinControl.SkinButton btnMsg;
        private CCWin.SkinControl.SkinButton btnResycle;
        private System.Windows.Forms.ToolTip toolTip;
    }
}
