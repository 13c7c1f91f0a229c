namespace MobileCloud.Com
{
    partial class StatusPanel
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

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StatusPanel));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.syncText = new System.Windows.Forms.Label();
            this.syncIcon = new System.Windows.Forms.Label();
            this.labelPause = new System.Windows.Forms.Label();
            this.labelTransfer = new System.Windows.Forms.Label();
            this.createNewSync = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.tableLayoutPanel1.Controls.Add(this.syncText, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.syncIcon, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelPause, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelTransfer, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.createNewSync, 2, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(900, 32);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // syncText
            // 
            this.syncText.BackColor = System.Drawing.Color.Transparent;
            this.syncText.Cursor = System.Windows.Forms.Cursors.Default;
            this.syncText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.syncText.ForeColor = System.Drawing.Color.White;
            this.syncText.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.syncText.Location = new System.Drawing.Point(26, 0);
            this.syncText.Margin = new System.Windows.Forms.Padding(0);
            this.syncText.Name = "syncText";
            this.syncText.Padding = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.syncText.Size = new System.Drawing.Size(574, 32);
            this.syncText.TabIndex = 146;
            this.syncText.Tag = "";
            this.syncText.Text = "同步已完成";
            this.syncText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // syncIcon
            // 
            this.syncIcon.BackColor = System.Drawing.Color.Transparent;
            this.syncIcon.Cursor = System.Windows.Forms.Cursors.Default;
            this.syncIcon.Dock = System.Windows.Forms.DockStyle.Fill;
            this.syncIcon.ForeColor = System.Drawing.Color.White;
            this.syncIcon.Image = ((System.Drawing.Image)(resources.GetObject("syncIcon.Image")));
            this.syncIcon.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.syncIcon.Location = new System.Drawing.Point(0, 0);
            this.syncIcon.Margin = new System.Windows.Forms.Padding(0);
            this.syncIcon.Name = "syncIcon";
            this.syncIcon.Padding = new System.Windows.Forms.Padding(8, 0, 3, 0);
            this.syncIcon.Size = new System.Drawing.Size(26, 32);
            this.syncIcon.TabIndex = 145;
            this.syncIcon.Tag = "";
            this.syncIcon.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelPause
            // 
            this.labelPause.BackColor = System.Drawing.Color.Transparent;
            this.labelPause.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelPause.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelPause.ForeColor = System.Drawing.Color.White;
            this.labelPause.Image = ((System.Drawing.Image)(resources.GetObject("labelPause.Image")));
            this.labelPause.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelPause.Location = new System.Drawing.Point(720, 0);
            this.labelPause.Margin = new System.Windows.Forms.Padding(0);
            this.labelPause.Name = "labelPause";
            this.labelPause.Padding = new System.Windows.Forms.Padding(5, 0, 8, 0);
            this.labelPause.Size = new System.Drawing.Size(90, 32);
            this.labelPause.TabIndex = 142;
            this.labelPause.Tag = "";
            this.labelPause.Text = "暂停同步";
            this.labelPause.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelPause.Click += new System.EventHandler(this.labelPause_Click);
            // 
            // labelTransfer
            // 
            this.labelTransfer.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(42)))), ((int)(((byte)(169)))), ((int)(((byte)(226)))));
            this.labelTransfer.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelTransfer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelTransfer.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelTransfer.ForeColor = System.Drawing.Color.White;
            this.labelTransfer.Image = ((System.Drawing.Image)(resources.GetObject("labelTransfer.Image")));
            this.labelTransfer.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelTransfer.Location = new System.Drawing.Point(810, 0);
            this.labelTransfer.Margin = new System.Windows.Forms.Padding(0);
            this.labelTransfer.Name = "labelTransfer";
            this.labelTransfer.Padding = new System.Windows.Forms.Padding(10, 0, 5, 0);
            this.labelTransfer.Size = new System.Drawing.Size(90, 32);
            this.labelTransfer.TabIndex = 143;
            this.labelTransfer.Tag = "";
            this.labelTransfer.Text = "传输状态";
            this.labelTransfer.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelTransfer.Click += new System.EventHandler(this.labelTransfer_Click);
            // 
            // createNewSync
            // 
            this.createNewSync.BackColor = System.Drawing.Color.Transparent;
            this.createNewSync.Cursor = System.Windows.Forms.Cursors.Hand;
            this.createNewSync.Dock = System.Windows.Forms.DockStyle.Fill;
            this.createNewSync.ForeColor = System.Drawing.Color.White;
            this.createNewSync.Image = ((System.Drawing.Image)(resources.GetObject("createNewSync.Image")));
            this.createNewSync.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.createNewSync.Location = new System.Drawing.Point(600, 0);
            this.createNewSync.Margin = new System.Windows.Forms.Padding(0);
            this.createNewSync.Name = "createNewSync";
            this.createNewSync.Padding = new System.Windows.Forms.Padding(5, 0, 3, 0);
            this.createNewSync.Size = new System.Drawing.Size(120, 32);
            this.createNewSync.TabIndex = 144;
            this.createNewSync.Tag = "";
            this.createNewSync.Text = "创建同步文件夹";
            this.createNewSync.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.createNewSync.Click += new System.EventHandler(this.createNewSync_Click);
            // 
            // StatusPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "StatusPanel";
            this.Size = new System.Drawing.Size(900, 32);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label labelPause;
        private System.Windows.Forms.Label labelTransfer;
        private System.Windows.Forms.Label createNewSync;
        private System.Windows.Forms.Label syncIcon;
        private System.Windows.Forms.Label syncText;
    }
}
