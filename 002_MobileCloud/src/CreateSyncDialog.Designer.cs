namespace MobileCloud
{
    partial class CreateSyncDialog
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreateSyncDialog));
            this.label3 = new System.Windows.Forms.Label();
            this.checkLockPath = new System.Windows.Forms.CheckBox();
            this.setVisitPwd = new System.Windows.Forms.Label();
            this.btnCancel = new ControlExs.MyButton();
            this.btnOk = new ControlExs.MyButton();
            this.textBoxLocalPath = new System.Windows.Forms.TextBox();
            this.skinTabControl = new CCWin.SkinControl.SkinTabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.btnSelect = new ControlExs.MyButton();
            this.btnPreStep = new ControlExs.MyButton();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.skinTabControl.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Location = new System.Drawing.Point(18, 45);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(59, 12);
            this.label3.TabIndex = 2;
            this.label3.Text = "本地同步:";
            // 
            // checkLockPath
            // 
            this.checkLockPath.AutoSize = true;
            this.checkLockPath.BackColor = System.Drawing.Color.Transparent;
            this.checkLockPath.Location = new System.Drawing.Point(20, 161);
            this.checkLockPath.Name = "checkLockPath";
            this.checkLockPath.Size = new System.Drawing.Size(168, 16);
            this.checkLockPath.TabIndex = 7;
            this.checkLockPath.Text = "访问本地目录需要密码验证";
            this.checkLockPath.UseVisualStyleBackColor = false;
            this.checkLockPath.Visible = false;
            // 
            // setVisitPwd
            // 
            this.setVisitPwd.AutoSize = true;
            this.setVisitPwd.BackColor = System.Drawing.Color.Transparent;
            this.setVisitPwd.Cursor = System.Windows.Forms.Cursors.Hand;
            this.setVisitPwd.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.setVisitPwd.ForeColor = System.Drawing.Color.Blue;
            this.setVisitPwd.Location = new System.Drawing.Point(298, 162);
            this.setVisitPwd.Name = "setVisitPwd";
            this.setVisitPwd.Size = new System.Drawing.Size(77, 12);
            this.setVisitPwd.TabIndex = 8;
            this.setVisitPwd.Text = "设置访问密码";
            this.setVisitPwd.Visible = false;
            this.setVisitPwd.Click += new System.EventHandler(this.setVisitPwd_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btnCancel.Location = new System.Drawing.Point(167, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btnOk.Location = new System.Drawing.Point(86, 3);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 9;
            this.btnOk.Text = "创建";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Visible = false;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // textBoxLocalPath
            // 
            this.textBoxLocalPath.Enabled = false;
            this.textBoxLocalPath.Location = new System.Drawing.Point(20, 72);
            this.textBoxLocalPath.Name = "textBoxLocalPath";
            this.textBoxLocalPath.Size = new System.Drawing.Size(355, 21);
            this.textBoxLocalPath.TabIndex = 14;
            // 
            // skinTabControl
            // 
            this.skinTabControl.BaseColor = System.Drawing.Color.Transparent;
            this.skinTabControl.BorderColor = System.Drawing.Color.Transparent;
            this.skinTabControl.Controls.Add(this.tabPage1);
            this.skinTabControl.Controls.Add(this.tabPage2);
            this.skinTabControl.ItemSize = new System.Drawing.Size(70, 1);
            this.skinTabControl.Location = new System.Drawing.Point(11, 28);
            this.skinTabControl.MsgContent = null;
            this.skinTabControl.Name = "skinTabControl";
            this.skinTabControl.PageColor = System.Drawing.Color.Transparent;
            this.skinTabControl.SelectedIndex = 0;
            this.skinTabControl.Size = new System.Drawing.Size(389, 225);
            this.skinTabControl.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.skinTabControl.TabIndex = 15;
            // 
            // tabPage1
            // 
            this.tabPage1.AllowDrop = true;
            this.tabPage1.BackColor = System.Drawing.Color.White;
            this.tabPage1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tabPage1.BackgroundImage")));
            this.tabPage1.Location = new System.Drawing.Point(4, 5);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(381, 216);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.DragDrop += new System.Windows.Forms.DragEventHandler(this.tabPage1_DragDrop);
            this.tabPage1.DragEnter += new System.Windows.Forms.DragEventHandler(this.tabPage1_DragEnter);
            // 
            // tabPage2
            // 
            this.tabPage2.BackColor = System.Drawing.Color.Transparent;
            this.tabPage2.Controls.Add(this.btnSelect);
            this.tabPage2.Controls.Add(this.label3);
            this.tabPage2.Controls.Add(this.textBoxLocalPath);
            this.tabPage2.Controls.Add(this.checkLockPath);
            this.tabPage2.Controls.Add(this.setVisitPwd);
            this.tabPage2.Location = new System.Drawing.Point(4, 5);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(381, 216);
            this.tabPage2.TabIndex = 1;
            // 
            // btnSelect
            // 
            this.btnSelect.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btnSelect.Location = new System.Drawing.Point(300, 108);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new System.Drawing.Size(75, 23);
            this.btnSelect.TabIndex = 15;
            this.btnSelect.Text = "选择目录";
            this.btnSelect.UseVisualStyleBackColor = true;
            this.btnSelect.Visible = false;
            this.btnSelect.Click += new System.EventHandler(this.btnSelectFold_Click);
            // 
            // btnPreStep
            // 
            this.btnPreStep.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btnPreStep.Location = new System.Drawing.Point(5, 3);
            this.btnPreStep.Name = "btnPreStep";
            this.btnPreStep.Size = new System.Drawing.Size(75, 23);
            this.btnPreStep.TabIndex = 16;
            this.btnPreStep.Text = "上一步";
            this.btnPreStep.UseVisualStyleBackColor = true;
            this.btnPreStep.Visible = false;
            this.btnPreStep.Click += new System.EventHandler(this.btnPreStep_Click);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanel1.Controls.Add(this.btnCancel);
            this.flowLayoutPanel1.Controls.Add(this.btnOk);
            this.flowLayoutPanel1.Controls.Add(this.btnPreStep);
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(155, 257);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(245, 28);
            this.flowLayoutPanel1.TabIndex = 17;
            // 
            // CreateSyncDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(412, 290);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.skinTabControl);
            this.Name = "CreateSyncDialog";
            this.Load += new System.EventHandler(this.CreateSyncDialog_Load);
            this.skinTabControl.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox checkLockPath;
        private System.Windows.Forms.Label setVisitPwd;
        private ControlExs.MyButton btnCancel;
        private ControlExs.MyButton btnOk;
        private System.Windows.Forms.TextBox textBoxLocalPath;
        private CCWin.SkinControl.SkinTabControl skinTabControl;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private ControlExs.MyButton btnPreStep;
        private ControlExs.MyButton btnSelect;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;

    }
}
