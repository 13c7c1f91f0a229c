namespace MobileCloud
{
    partial class AttachmentItem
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
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.fileName = new System.Windows.Forms.Label();
            this.checkFile = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Controls.Add(this.fileName, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.checkFile, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(422, 31);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // fileName
            // 
            this.fileName.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fileName.AutoEllipsis = true;
            this.fileName.BackColor = System.Drawing.Color.Transparent;
            this.fileName.Cursor = System.Windows.Forms.Cursors.Hand;
            this.fileName.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.fileName.ForeColor = System.Drawing.Color.Blue;
            this.fileName.Location = new System.Drawing.Point(23, 3);
            this.fileName.Margin = new System.Windows.Forms.Padding(3);
            this.fileName.Name = "fileName";
            this.fileName.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.fileName.Size = new System.Drawing.Size(396, 25);
            this.fileName.TabIndex = 1;
            this.fileName.Text = "file name";
            this.fileName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.fileName.Click += new System.EventHandler(this.fileName_Click);
            // 
            // checkFile
            // 
            this.checkFile.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkFile.AutoSize = true;
            this.checkFile.BackColor = System.Drawing.Color.Transparent;
            this.checkFile.Location = new System.Drawing.Point(3, 4);
            this.checkFile.Margin = new System.Windows.Forms.Padding(3, 4, 3, 3);
            this.checkFile.Name = "checkFile";
            this.checkFile.Size = new System.Drawing.Size(14, 24);
            this.checkFile.TabIndex = 2;
            this.checkFile.UseVisualStyleBackColor = false;
            // 
            // AttachmentItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "AttachmentItem";
            this.Size = new System.Drawing.Size(422, 31);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label fileName;
        private System.Windows.Forms.CheckBox checkFile;

    }
}
