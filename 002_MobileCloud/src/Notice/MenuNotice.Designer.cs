namespace MobileCloud.Notice
{
    partial class MenuNotice
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MenuNotice));
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.btn_information = new ControlExs.GlassButton();
            this.btn_notice = new ControlExs.GlassButton();
            this.btn_reminding = new ControlExs.GlassButton();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btn_information)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_notice)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_reminding)).BeginInit();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanel1.Controls.Add(this.btn_information);
            this.flowLayoutPanel1.Controls.Add(this.btn_notice);
            this.flowLayoutPanel1.Controls.Add(this.btn_reminding);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Padding = new System.Windows.Forms.Padding(3, 3, 0, 0);
            this.flowLayoutPanel1.Size = new System.Drawing.Size(514, 30);
            this.flowLayoutPanel1.TabIndex = 1;
            // 
            // btn_information
            // 
            this.btn_information.BackColor = System.Drawing.Color.Transparent;
            this.btn_information.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn_information.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btn_information.Image = ((System.Drawing.Image)(resources.GetObject("btn_information.Image")));
            this.btn_information.Location = new System.Drawing.Point(3, 3);
            this.btn_information.Margin = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.btn_information.Name = "btn_information";
            this.btn_information.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.btn_information.Selected = false;
            this.btn_information.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.btn_information.Size = new System.Drawing.Size(100, 30);
            this.btn_information.TabIndex = 37;
            this.btn_information.TabStop = false;
            this.btn_information.Text = "通知";
            this.btn_information.ToolTipText = null;
            this.btn_information.Click += new System.EventHandler(this.btn_information_Click);
            // 
            // btn_notice
            // 
            this.btn_notice.BackColor = System.Drawing.Color.Transparent;
            this.btn_notice.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn_notice.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btn_notice.Image = ((System.Drawing.Image)(resources.GetObject("btn_notice.Image")));
            this.btn_notice.Location = new System.Drawing.Point(104, 3);
            this.btn_notice.Margin = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.btn_notice.Name = "btn_notice";
            this.btn_notice.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.btn_notice.Selected = false;
            this.btn_notice.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.btn_notice.Size = new System.Drawing.Size(100, 30);
            this.btn_notice.TabIndex = 38;
            this.btn_notice.TabStop = false;
            this.btn_notice.Tag = "";
            this.btn_notice.Text = "公告";
            this.btn_notice.ToolTipText = null;
            this.btn_notice.Click += new System.EventHandler(this.btn_notice_Click);
            // 
            // btn_reminding
            // 
            this.btn_reminding.BackColor = System.Drawing.Color.Transparent;
            this.btn_reminding.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn_reminding.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btn_reminding.Image = ((System.Drawing.Image)(resources.GetObject("btn_reminding.Image")));
            this.btn_reminding.Location = new System.Drawing.Point(205, 3);
            this.btn_reminding.Margin = new System.Windows.Forms.Padding(0);
            this.btn_reminding.Name = "btn_reminding";
            this.btn_reminding.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.btn_reminding.Selected = false;
            this.btn_reminding.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.btn_reminding.Size = new System.Drawing.Size(100, 30);
            this.btn_reminding.TabIndex = 39;
            this.btn_reminding.TabStop = false;
            this.btn_reminding.Text = "提醒";
            this.btn_reminding.ToolTipText = null;
            this.btn_reminding.Visible = false;
            this.btn_reminding.Click += new System.EventHandler(this.btn_reminding_Click);
            // 
            // MenuNotice
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "MenuNotice";
            this.Size = new System.Drawing.Size(514, 30);
            this.flowLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.btn_information)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_notice)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_reminding)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private ControlExs.GlassButton btn_information;
        private ControlExs.GlassButton btn_notice;
        private ControlExs.GlassButton btn_reminding;

    }
}
