using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using ControlExs;

namespace MobileCloud.Dialog
{
    partial class SelectCloudFileDlg
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private IContainer components;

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
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("我的云盘");
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectCloudFileDlg));
            this.treeView_cloudfile = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.btnCancel = new ControlExs.MyButton();
            this.btnOK = new ControlExs.MyButton();
            this.SuspendLayout();
            // 
            // treeView_cloudfile
            // 
            this.treeView_cloudfile.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(246)))), ((int)(((byte)(251)))));
            this.treeView_cloudfile.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.treeView_cloudfile.ImageIndex = 0;
            this.treeView_cloudfile.ImageList = this.imageList1;
            this.treeView_cloudfile.Location = new System.Drawing.Point(12, 38);
            this.treeView_cloudfile.Name = "treeView_cloudfile";
            treeNode1.Name = "节点0";
            treeNode1.Text = "我的云盘";
            this.treeView_cloudfile.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {treeNode1});
            this.treeView_cloudfile.SelectedImageIndex = 0;
            this.treeView_cloudfile.ShowLines = false;
            this.treeView_cloudfile.ShowRootLines = false;
            this.treeView_cloudfile.Size = new System.Drawing.Size(351, 191);
            this.treeView_cloudfile.TabIndex = 1;
            this.treeView_cloudfile.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView_cloudfile_NodeMouseDoubleClick);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "package.png");
            // 
            // btnCancel
            // 
            this.btnCancel.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btnCancel.Location = new System.Drawing.Point(288, 243);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 11;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btnOK.Location = new System.Drawing.Point(196, 243);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 10;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // SelectCloudFileDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CanResize = false;
            this.ClientSize = new System.Drawing.Size(378, 273);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.treeView_cloudfile);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "SelectCloudFileDlg";
            this.Text = "请选择需要同步的云端文件夹";
            this.Load += new System.EventHandler(this.SelectCloudFileDlg_Load);
            this.ResumeLayout(false);
        }

        #endregion
        private TreeView treeView_cloudfile;
        private System.Windows.Forms.ImageList imageList1;
        private MyButton btnCancel;
        private MyButton btnOK;
        private TreeNode rootNodeCloudFile;
        private TreeNode selectNodeCloudFile;
    }
}
