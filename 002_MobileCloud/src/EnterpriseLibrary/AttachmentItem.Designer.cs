namespace MobileCloud.EnterpriseLibrary
{
    partial class AttachmentItem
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AttachmentItem));
            this.labelFileName = new System.Windows.Forms.Label();
            this.delete = new System.Windows.Forms.Label();
            this.labelIcon = new System.Windows.Forms.Label();
            this.download = new System.Windows.Forms.Label();
            this.rename = new System.Windows.Forms.Label();
            this.edit = new System.Windows.Forms.Label();
            this.read = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // labelFileName
            // 
            this.labelFileName.AutoEllipsis = true;
            this.labelFileName.Location = new System.Drawing.Point(32, 7);
            this.labelFileName.Name = "labelFileName";
            this.labelFileName.Size = new System.Drawing.Size(191, 12);
            this.labelFileName.TabIndex = 3;
            this.labelFileName.Text = "文件名";
            // 
            // delete
            // 
            this.delete.Cursor = System.Windows.Forms.Cursors.Hand;
            this.delete.ForeColor = System.Drawing.Color.Blue;
            this.delete.Image = ((System.Drawing.Image)(resources.GetObject("delete.Image")));
            this.delete.Location = new System.Drawing.Point(303, 5);
            this.delete.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.delete.Name = "delete";
            this.delete.Size = new System.Drawing.Size(16, 16);
            this.delete.TabIndex = 10;
            this.delete.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.delete, "删除");
            this.delete.Click += new System.EventHandler(this.delete_Click);
            // 
            // labelIcon
            // 
            this.labelIcon.Image = ((System.Drawing.Image)(resources.GetObject("labelIcon.Image")));
            this.labelIcon.Location = new System.Drawing.Point(5, 3);
            this.labelIcon.Name = "labelIcon";
            this.labelIcon.Size = new System.Drawing.Size(20, 20);
            this.labelIcon.TabIndex = 2;
            // 
            // download
            // 
            this.download.Cursor = System.Windows.Forms.Cursors.Hand;
            this.download.ForeColor = System.Drawing.Color.Blue;
            this.download.Image = ((System.Drawing.Image)(resources.GetObject("download.Image")));
            this.download.Location = new System.Drawing.Point(327, 5);
            this.download.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.download.Name = "download";
            this.download.Size = new System.Drawing.Size(16, 16);
            this.download.TabIndex = 11;
            this.download.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.download, "下载");
            this.download.Click += new System.EventHandler(this.download_Click);
            // 
            // rename
            // 
            this.rename.Cursor = System.Windows.Forms.Cursors.Hand;
            this.rename.ForeColor = System.Drawing.Color.Blue;
            this.rename.Image = ((System.Drawing.Image)(resources.GetObject("rename.Image")));
            this.rename.Location = new System.Drawing.Point(278, 5);
            this.rename.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.rename.Name = "rename";
            this.rename.Size = new System.Drawing.Size(16, 16);
            this.rename.TabIndex = 12;
            this.rename.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.rename, "重命名");
            this.rename.Click += new System.EventHandler(this.rename_Click);
            // 
            // edit
            // 
            this.edit.Cursor = System.Windows.Forms.Cursors.Hand;
            this.edit.ForeColor = System.Drawing.Color.Blue;
            this.edit.Image = ((System.Drawing.Image)(resources.GetObject("edit.Image")));
            this.edit.Location = new System.Drawing.Point(253, 5);
            this.edit.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.edit.Name = "edit";
            this.edit.Size = new System.Drawing.Size(16, 16);
            this.edit.TabIndex = 13;
            this.edit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.edit, "编辑");
            this.edit.Click += new System.EventHandler(this.edit_Click);
            // 
            // read
            // 
            this.read.Cursor = System.Windows.Forms.Cursors.Hand;
            this.read.ForeColor = System.Drawing.Color.Blue;
            this.read.Image = ((System.Drawing.Image)(resources.GetObject("read.Image")));
            this.read.Location = new System.Drawing.Point(230, 5);
            this.read.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.read.Name = "read";
            this.read.Size = new System.Drawing.Size(16, 16);
            this.read.TabIndex = 14;
            this.read.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.read, "阅读");
            this.read.Click += new System.EventHandler(this.read_Click);
            // 
            // AttachmentItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.read);
            this.Controls.Add(this.edit);
            this.Controls.Add(this.rename);
            this.Controls.Add(this.download);
            this.Controls.Add(this.delete);
            this.Controls.Add(this.labelFileName);
            this.Controls.Add(this.labelIcon);
            this.Name = "AttachmentItem";
            this.Size = new System.Drawing.Size(347, 25);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label labelFileName;
        private System.Windows.Forms.Label labelIcon;
        private System.Windows.Forms.Label delete;
        private System.Windows.Forms.Label download;
        private System.Windows.Forms.Label rename;
        private System.Windows.Forms.Label edit;
        private System.Windows.Forms.Label read;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
