namespace MobileCloud.EnterpriseLibrary
{
    partial class AuthorityManageDialog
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
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnLeft = new ControlExs.MyButton();
            this.btnRight = new ControlExs.MyButton();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.checkDelete = new System.Windows.Forms.Label();
            this.checkOutLib = new System.Windows.Forms.Label();
            this.checkUpload = new System.Windows.Forms.Label();
            this.checkRead = new System.Windows.Forms.Label();
            this.checkBoxAllUser = new System.Windows.Forms.CheckBox();
            this.labelUserInfo = new System.Windows.Forms.Label();
            this.flowLayoutPermission = new MobileCloud.Com.NorsarelFlowObjectView();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnParent = new ControlExs.MyButton();
            this.btnCancel = new ControlExs.MyButton();
            this.btnOK = new ControlExs.MyButton();
            this.userTreeview = new MobileCloud.com.UserTreeview();
            this.label1 = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnLeft
            // 
            this.btnLeft.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btnLeft.Location = new System.Drawing.Point(237, 211);
            this.btnLeft.Name = "btnLeft";
            this.btnLeft.Size = new System.Drawing.Size(32, 23);
            this.btnLeft.TabIndex = 10;
            this.btnLeft.Text = "<<";
            this.btnLeft.UseVisualStyleBackColor = true;
            this.btnLeft.Click += new System.EventHandler(this.btnLeft_Click);
            // 
            // btnRight
            // 
            this.btnRight.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btnRight.Location = new System.Drawing.Point(237, 182);
            this.btnRight.Name = "btnRight";
            this.btnRight.Size = new System.Drawing.Size(32, 23);
            this.btnRight.TabIndex = 9;
            this.btnRight.Text = ">>";
            this.btnRight.UseVisualStyleBackColor = true;
            this.btnRight.Click += new System.EventHandler(this.btnRight_Click);
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(245)))), ((int)(((byte)(251)))));
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel3, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.flowLayoutPermission, 0, 1);
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(293, 310);
            this.tableLayoutPanel2.TabIndex = 11;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tableLayoutPanel3.ColumnCount = 6;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 46F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel3.Controls.Add(this.checkDelete, 5, 0);
            this.tableLayoutPanel3.Controls.Add(this.checkOutLib, 4, 0);
            this.tableLayoutPanel3.Controls.Add(this.checkUpload, 3, 0);
            this.tableLayoutPanel3.Controls.Add(this.checkRead, 2, 0);
            this.tableLayoutPanel3.Controls.Add(this.checkBoxAllUser, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.labelUserInfo, 1, 0);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel3.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 1;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(293, 40);
            this.tableLayoutPanel3.TabIndex = 0;
            // 
            // checkDelete
            // 
            this.checkDelete.AutoSize = true;
            this.checkDelete.Cursor = System.Windows.Forms.Cursors.Hand;
            this.checkDelete.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkDelete.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.checkDelete.Location = new System.Drawing.Point(243, 1);
            this.checkDelete.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.checkDelete.Name = "checkDelete";
            this.checkDelete.Size = new System.Drawing.Size(49, 38);
            this.checkDelete.TabIndex = 14;
            this.checkDelete.Text = "删除";
            this.checkDelete.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.checkDelete, "点击全选/全消");
            this.checkDelete.Click += new System.EventHandler(this.checkDelete_CheckedChanged);
            // 
            // checkOutLib
            // 
            this.checkOutLib.AutoSize = true;
            this.checkOutLib.Cursor = System.Windows.Forms.Cursors.Hand;
            this.checkOutLib.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkOutLib.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkOutLib.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.checkOutLib.Location = new System.Drawing.Point(197, 1);
            this.checkOutLib.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.checkOutLib.Name = "checkOutLib";
            this.checkOutLib.Size = new System.Drawing.Size(44, 38);
            this.checkOutLib.TabIndex = 15;
            this.checkOutLib.Text = "下载";
            this.checkOutLib.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.checkOutLib, "点击全选/全消");
            this.checkOutLib.Click += new System.EventHandler(this.checkOutLib_CheckedChanged);
            // 
            // checkUpload
            // 
            this.checkUpload.AutoSize = true;
            this.checkUpload.Cursor = System.Windows.Forms.Cursors.Hand;
            this.checkUpload.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkUpload.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkUpload.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.checkUpload.Location = new System.Drawing.Point(151, 1);
            this.checkUpload.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.checkUpload.Name = "checkUpload";
            this.checkUpload.Size = new System.Drawing.Size(44, 38);
            this.checkUpload.TabIndex = 12;
            this.checkUpload.Text = "上传";
            this.checkUpload.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.checkUpload, "点击全选/全消");
            this.checkUpload.Click += new System.EventHandler(this.checkUpload_CheckedChanged);
            // 
            // checkRead
            // 
            this.checkRead.AutoSize = true;
            this.checkRead.Cursor = System.Windows.Forms.Cursors.Hand;
            this.checkRead.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkRead.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkRead.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.checkRead.Location = new System.Drawing.Point(103, 1);
            this.checkRead.Margin = new System.Windows.Forms.Padding(0);
            this.checkRead.Name = "checkRead";
            this.checkRead.Size = new System.Drawing.Size(46, 38);
            this.checkRead.TabIndex = 3;
            this.checkRead.Text = "阅读";
            this.checkRead.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.checkRead, "点击全选/全消");
            this.checkRead.Click += new System.EventHandler(this.checkRead_CheckedChanged);
            // 
            // checkBoxAllUser
            // 
            this.checkBoxAllUser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.checkBoxAllUser.AutoSize = true;
            this.checkBoxAllUser.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxAllUser.Location = new System.Drawing.Point(5, 1);
            this.checkBoxAllUser.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxAllUser.Name = "checkBoxAllUser";
            this.checkBoxAllUser.Size = new System.Drawing.Size(12, 38);
            this.checkBoxAllUser.TabIndex = 0;
            this.checkBoxAllUser.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.checkBoxAllUser.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.checkBoxAllUser.UseVisualStyleBackColor = true;
            this.checkBoxAllUser.CheckedChanged += new System.EventHandler(this.checkBoxAllUser_CheckedChanged);
            // 
            // labelUserInfo
            // 
            this.labelUserInfo.AutoSize = true;
            this.labelUserInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelUserInfo.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelUserInfo.Location = new System.Drawing.Point(22, 1);
            this.labelUserInfo.Margin = new System.Windows.Forms.Padding(0);
            this.labelUserInfo.Name = "labelUserInfo";
            this.labelUserInfo.Size = new System.Drawing.Size(80, 38);
            this.labelUserInfo.TabIndex = 1;
            this.labelUserInfo.Text = "用户";
            this.labelUserInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // flowLayoutPermission
            // 
            this.flowLayoutPermission.AutoScroll = true;
            this.flowLayoutPermission.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(245)))), ((int)(((byte)(251)))));
            this.flowLayoutPermission.Callback = null;
            this.flowLayoutPermission.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPermission.DrawBorder = true;
            this.flowLayoutPermission.FlowObjectType = MobileCloud.Com.FlowObjectType.Unknow;
            this.flowLayoutPermission.IsSearchView = false;
            this.flowLayoutPermission.Location = new System.Drawing.Point(0, 40);
            this.flowLayoutPermission.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPermission.MatchSize = true;
            this.flowLayoutPermission.Name = "flowLayoutPermission";
            this.flowLayoutPermission.Padding = new System.Windows.Forms.Padding(1);
            this.flowLayoutPermission.PageSize = 100;
            this.flowLayoutPermission.Size = new System.Drawing.Size(293, 270);
            this.flowLayoutPermission.TabIndex = 1;
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.tableLayoutPanel2);
            this.panel1.Location = new System.Drawing.Point(272, 41);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(295, 313);
            this.panel1.TabIndex = 12;
            // 
            // btnParent
            // 
            this.btnParent.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btnParent.Location = new System.Drawing.Point(4, 367);
            this.btnParent.Name = "btnParent";
            this.btnParent.Size = new System.Drawing.Size(124, 23);
            this.btnParent.TabIndex = 51;
            this.btnParent.Text = "继承父目录权限";
            this.btnParent.UseVisualStyleBackColor = true;
            this.btnParent.Visible = false;
            this.btnParent.Click += new System.EventHandler(this.btnParent_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btnCancel.Location = new System.Drawing.Point(489, 367);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(65, 23);
            this.btnCancel.TabIndex = 52;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btnOK.Location = new System.Drawing.Point(423, 367);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(62, 23);
            this.btnOK.TabIndex = 53;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // userTreeview
            // 
            this.userTreeview.BackColor = System.Drawing.Color.Transparent;
            this.userTreeview.Callback = null;
            this.userTreeview.CanDeleteGroup = false;
            this.userTreeview.IsSearchView = false;
            this.userTreeview.Location = new System.Drawing.Point(4, 20);
            this.userTreeview.Margin = new System.Windows.Forms.Padding(0);
            this.userTreeview.Name = "userTreeview";
            this.userTreeview.Size = new System.Drawing.Size(230, 334);
            this.userTreeview.TabIndex = 54;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(272, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(245, 12);
            this.label1.TabIndex = 55;
            this.label1.Text = "*勾选/取消勾选配置项时均会对所有成员生效";
            // 
            // AuthorityManageDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(572, 396);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.userTreeview);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnParent);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnLeft);
            this.Controls.Add(this.btnRight);
            this.Name = "AuthorityManageDialog";
            this.Text = "权限管理";
            this.Load += new System.EventHandler(this.AuthorityManageDialog_Load);
            this.Shown += new System.EventHandler(this.AuthorityManageDialog_Shown);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private ControlExs.MyButton btnLeft;
        private ControlExs.MyButton btnRight;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.Label checkRead;
        private System.Windows.Forms.CheckBox checkBoxAllUser;
        private System.Windows.Forms.Label labelUserInfo;
        private MobileCloud.Com.NorsarelFlowObjectView flowLayoutPermission;
        private System.Windows.Forms.Label checkOutLib;
        private System.Windows.Forms.Label checkDelete;
        private System.Windows.Forms.Label checkUpload;
        private System.Windows.Forms.Panel panel1;
        private ControlExs.MyButton btnParent;
        private ControlExs.MyButton btnCancel;
        private ControlExs.MyButton btnOK;
        private MobileCloud.com.UserTreeview userTreeview;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
