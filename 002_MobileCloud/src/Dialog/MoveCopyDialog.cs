/*
 * Lets the user pick a destination in one of several storage areas: the work cloud disk, the safe
 * box, FFT, the shared cloud library, the enterprise e-library, or local files. It then sends a
 * move, copy, transfer-out, submit, extract or attachment request to the server through
 * NetRequestTask. The constructor fixes actionType and removes the tabs that action does not use.
 * Load binds each tree's root node and requests the first listing. Each response comes back
 * through NetCallback, which switches on the request type it was sent with, refills the shared
 * fileInfoList, and lets UpdateFileTreeView rebuild the pending node of whichever tab is selected.
 * New folders are named in an InputDialog, created from DialogCallback, and then the parent folder
 * is reloaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GalroFen.ComView;
using MobileCloud.Model;
using ControlExs.Controls;
using Newtonsoft.Json.Linq;
using GalroFen;
using System.IO;
using System.Threading;
using ControlExs;
using GalroFen.Dialog;
using MobileCloud.FileTransfer;
using MobileCloud.EnterpriseLibrary;
using MobileCloud.FileFFT;

namespace MobileCloud.Dialog
{
    /// <summary>
    /// 移动文件自定义窗口
    /// </summary>
    public class MoveCopyDialog : BasicDialog, INetCallback, IDialogCallback
    {
        #region 对话框参数
        /// <summary>
        /// Container for designer components such as imageList1; Dispose releases it together with
        /// the form.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabPage_cloud_file;
        private System.Windows.Forms.TabPage tabPage_safe_file;
        /// <summary>
        /// TreeViewMS is used for the cloud, shared and e-library trees because it exposes
        /// MultipleSelection and SelectedNodes, which CreateFileAttachment reads when actionType is
        /// 256.
        /// </summary>
        private TreeViewMS treeView_cloudfile;
        /// <summary>
        /// Scratch result list shared by every tab. Each listing branch of NetCallback clears and
        /// refills it, and UpdateFileTreeView then copies it into tree nodes. It only ever holds
        /// the entries of the most recent listing response.
        /// </summary>
        private List<NorsarelFileInfo> fileInfoList = new List<NorsarelFileInfo>();
        /// <summary>
        /// Set once in the constructor. It decides which tabs stay, the button captions, which
        /// request btnOK_Click sends, and whether files (not just folders) appear in the trees. The
        /// values handled are 7, 8, 115, 241, 245, 254 and 256.
        /// </summary>
        private int actionType;
        private System.Windows.Forms.Panel panel1;
        private ControlExs.MyButton btnPwdOK;
        private System.Windows.Forms.TextBox textBox_pwd;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox pictureBox1;
        /// <summary>
        /// selectFileIds holds the source ids passed to the constructor and is pasted as-is into
        /// the fromid/fromId/id/hostFileId form fields. selectFileNodeIdIds holds
        /// enterprise-library node ids set through the property, and it is sent as fromNodeId.
        /// </summary>
        private string selectFileIds, selectFileNodeIdIds;
        /// <summary>
        /// Id of the folder that a new folder will be created in. It is handed to InputDialog as a
        /// tag so that DialogCallback can read it back.
        /// </summary>
        private string selTreeNodes;
        private System.Windows.Forms.TreeView treeView_safefile;
        private ControlExs.MyButton btnOK;
        private ControlExs.MyButton btnCancel;
        private System.Windows.Forms.TabPage tabPage_local_file;
        private ControlExs.MyButton downloadToLocal;
        private System.Windows.Forms.TabPage tabPage_FFT_File;
        private System.Windows.Forms.TreeView treeView_FFT;
        private System.Windows.Forms.TabPage tabPage_syncShare;
        private TreeViewMS treeView_SyncShare;
        private System.Windows.Forms.ImageList imageList1;
        /// <summary>
        /// True until the FFT tab has been listed once. Both branches of
        /// tabControl_SelectedIndexChanged clear it, so FFT is fetched automatically only on the
        /// first visit.
        /// </summary>
        private bool firstLoad = true;
        private System.Windows.Forms.Label forgot_pwd;
        /// <summary>
        /// Each tree has a root/select pair. The root is the designer's single top node, bound in
        /// Load. The select node is the node that the next listing response for that tab will be
        /// written under, so it must still point at the expanded folder when the response arrives.
        /// </summary>
        private TreeNode rootNodeCloudFile;
        private TreeNode selectNodeCloudFile;
        private TreeNode rootNodeFFTFile;
        private TreeNode selectNodeFFTFile;
        private TreeNode rootNodeSafeFile;
        private TreeNode selectNodeSafeFile;
        private TreeNode rootNodeShareFile;
        private TreeNode selectNodeShareFile;
        private TreeNode rootNodeEplibFile;
        private TreeNode selectNodeEplibFile;
        /// <summary>
        /// Caller-supplied path string. It is sent as sourcePath for moves and copies, as coopId by
        /// the two submit methods, and as parentPath by CreateFileAttachment.
        /// </summary>
        private string sourcePath;
        /// <summary>
        /// Name of the document being replaced. IsSameTypeFile compares its extension with the
        /// chosen file's extension.
        /// </summary>
        private string sourceName;
        /// <summary>
        /// Set by RequestCopyFile to the destination folder id, so the caller can read where a copy
        /// went.
        /// </summary>
        private string targetId;
        private string shareId;
        private ControlExs.MyButton btnSelectLocalFile;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        /// <summary>
        /// Share entry whose JSON "shareId" is sent when copying into FFT from the share-center
        /// workspace.
        /// </summary>
        private NorsarelFileInfo shareFile;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private ControlExs.MyButton mybtn_New;
        private System.Windows.Forms.TabPage tabPage_epLib;
        private TreeViewMS treeView_eplib;
        private List<EpLibData> epLibDataList;
        /// <summary>
        /// Parent folder id saved by DialogCallback, so the response to a folder-create request
        /// (type 20) reloads that same folder.
        /// </summary>
        private string requestId = "";
        /// <summary>
        /// -1 unless the download-to-local button closed the dialog, which sets it to 1. The caller
        /// reads it through ContinueActionType after the dialog closes.
        /// </summary>
        private int continueActionType = -1;
        /// <summary>
        /// Id returned by the server for a just-created folder. UpdateFileTreeView selects the node
        /// with this id and then resets it to "", so only one listing acts on it.
        /// </summary>
        private string newFoldId = "";

        /// <summary>
        /// Disposes the designer container only on an explicit dispose, then lets BasicDialog
        /// release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Every tree starts with one root node whose text is "全部文件". That text is
        /// four characters long, and the move and copy code relies on this when it calls
        /// FullPath.Substring(4). The Is*Tab helpers find tabs by the Name strings set here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TreeNode treeNode13 = new System.Windows.Forms.TreeNode("全部文件");
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MoveCopyDialog));
            System.Windows.Forms.TreeNode treeNode14 = new System.Windows.Forms.TreeNode("全部文件");
            System.Windows.Forms.TreeNode treeNode15 = new System.Windows.Forms.TreeNode("全部文件");
            System.Windows.Forms.TreeNode treeNode16 = new System.Windows.Forms.TreeNode("全部文件");
            System.Windows.Forms.TreeNode treeNode17 = new System.Windows.Forms.TreeNode("全部文件");
            this.downloadToLocal = new ControlExs.MyButton();
            this.btnCancel = new ControlExs.MyButton();
            this.btnOK = new ControlExs.MyButton();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPage_cloud_file = new System.Windows.Forms.TabPage();
            this.treeView_cloudfile = new GalroFen.ComView.TreeViewMS();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.tabPage_safe_file = new System.Windows.Forms.TabPage();
            this.treeView_safefile = new System.Windows.Forms.TreeView();
            this.panel1 = new System.Windows.Forms.Panel();
            this.forgot_pwd = new System.Windows.Forms.Label();
            this.btnPwdOK = new ControlExs.MyButton();
            this.textBox_pwd = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.tabPage_FFT_File = new System.Windows.Forms.TabPage();
            this.treeView_FFT = new System.Windows.Forms.TreeView();
            this.tabPage_syncShare = new System.Windows.Forms.TabPage();
            this.treeView_SyncShare = new GalroFen.ComView.TreeViewMS();
            this.tabPage_epLib = new System.Windows.Forms.TabPage();
            this.treeView_eplib = new GalroFen.ComView.TreeViewMS();
            this.tabPage_local_file = new System.Windows.Forms.TabPage();
            this.btnSelectLocalFile = new ControlExs.MyButton();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.mybtn_New = new ControlExs.MyButton();
            this.tabControl.SuspendLayout();
            this.tabPage_cloud_file.SuspendLayout();
            this.tabPage_safe_file.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.tabPage_FFT_File.SuspendLayout();
            this.tabPage_syncShare.SuspendLayout();
            this.tabPage_epLib.SuspendLayout();
            this.tabPage_local_file.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // downloadToLocal
            // 
            this.downloadToLocal.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.downloadToLocal.Location = new System.Drawing.Point(95, 3);
            this.downloadToLocal.Name = "downloadToLocal";
            this.downloadToLocal.Size = new System.Drawing.Size(86, 23);
            this.downloadToLocal.TabIndex = 10;
            this.downloadToLocal.Text = "下载到本地";
            this.downloadToLocal.UseVisualStyleBackColor = true;
            this.downloadToLocal.Visible = false;
            this.downloadToLocal.Click += new System.EventHandler(this.downloadToLocal_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btnCancel.Location = new System.Drawing.Point(337, 292);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "关闭";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.myButton1_Click);
            // 
            // btnOK
            // 
            this.btnOK.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btnOK.Location = new System.Drawing.Point(255, 292);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 8;
            this.btnOK.Text = "复制";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabPage_cloud_file);
            this.tabControl.Controls.Add(this.tabPage_safe_file);
            this.tabControl.Controls.Add(this.tabPage_FFT_File);
            this.tabControl.Controls.Add(this.tabPage_syncShare);
            this.tabControl.Controls.Add(this.tabPage_epLib);
            this.tabControl.Controls.Add(this.tabPage_local_file);
            this.tabControl.Location = new System.Drawing.Point(8, 33);
            this.tabControl.Margin = new System.Windows.Forms.Padding(0);
            this.tabControl.Name = "tabControl";
            this.tabControl.Padding = new System.Drawing.Point(0, 0);
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(404, 246);
            this.tabControl.TabIndex = 0;
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
            // 
            // tabPage_cloud_file
            // 
            this.tabPage_cloud_file.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(246)))), ((int)(((byte)(253)))));
            this.tabPage_cloud_file.Controls.Add(this.treeView_cloudfile);
            this.tabPage_cloud_file.Location = new System.Drawing.Point(4, 22);
            this.tabPage_cloud_file.Name = "tabPage_cloud_file";
            this.tabPage_cloud_file.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_cloud_file.Size = new System.Drawing.Size(396, 220);
            this.tabPage_cloud_file.TabIndex = 0;
            this.tabPage_cloud_file.Text = "工作云盘";
            // 
            // treeView_cloudfile
            // 
            this.treeView_cloudfile.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(246)))), ((int)(((byte)(253)))));
            this.treeView_cloudfile.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeView_cloudfile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView_cloudfile.ImageIndex = 0;
            this.treeView_cloudfile.ImageList = this.imageList1;
            this.treeView_cloudfile.Location = new System.Drawing.Point(3, 3);
            this.treeView_cloudfile.MultipleSelection = false;
            this.treeView_cloudfile.Name = "treeView_cloudfile";
            treeNode13.Name = "节点0";
            treeNode13.Text = "全部文件";
            this.treeView_cloudfile.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode13});
            this.treeView_cloudfile.SelectedImageIndex = 0;
            this.treeView_cloudfile.SelectedNodes = ((System.Collections.ArrayList)(resources.GetObject("treeView_cloudfile.SelectedNodes")));
            this.treeView_cloudfile.ShowLines = false;
            this.treeView_cloudfile.ShowRootLines = false;
            this.treeView_cloudfile.Size = new System.Drawing.Size(390, 214);
            this.treeView_cloudfile.TabIndex = 0;
            this.treeView_cloudfile.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView_cloudfile_NodeMouseDoubleClick);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "foldsmall.png");
            this.imageList1.Images.SetKeyName(1, "docbig.png");
            this.imageList1.Images.SetKeyName(2, "foldbig_down.png");
            this.imageList1.Images.SetKeyName(3, "pdfbig.png");
            this.imageList1.Images.SetKeyName(4, "fileIcon.png");
            this.imageList1.Images.SetKeyName(5, "docsmall.png");
            this.imageList1.Images.SetKeyName(6, "pptsmall.png");
            this.imageList1.Images.SetKeyName(7, "xlsmall.png");
            this.imageList1.Images.SetKeyName(8, "pdfsmall.png");
            this.imageList1.Images.SetKeyName(9, "txtsmall.png");
            this.imageList1.Images.SetKeyName(10, "rarsmall.png");
            this.imageList1.Images.SetKeyName(11, "jpgsmall.png");
            this.imageList1.Images.SetKeyName(12, "mp3small.png");
            this.imageList1.Images.SetKeyName(13, "rmvsmall.png");
            this.imageList1.Images.SetKeyName(14, "unknsmall.png");
            // 
            // tabPage_safe_file
            // 
            this.tabPage_safe_file.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(246)))), ((int)(((byte)(253)))));
            this.tabPage_safe_file.Controls.Add(this.treeView_safefile);
            this.tabPage_safe_file.Controls.Add(this.panel1);
            this.tabPage_safe_file.Location = new System.Drawing.Point(4, 22);
            this.tabPage_safe_file.Margin = new System.Windows.Forms.Padding(0);
            this.tabPage_safe_file.Name = "tabPage_safe_file";
            this.tabPage_safe_file.Size = new System.Drawing.Size(396, 220);
            this.tabPage_safe_file.TabIndex = 1;
            this.tabPage_safe_file.Text = "安全文柜";
            // 
            // treeView_safefile
            // 
            this.treeView_safefile.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(246)))), ((int)(((byte)(253)))));
            this.treeView_safefile.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeView_safefile.ImageIndex = 0;
            this.treeView_safefile.ImageList = this.imageList1;
            this.treeView_safefile.Location = new System.Drawing.Point(222, 44);
            this.treeView_safefile.Name = "treeView_safefile";
            treeNode14.Name = "节点0";
            treeNode14.Text = "全部文件";
            this.treeView_safefile.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode14});
            this.treeView_safefile.SelectedImageIndex = 0;
            this.treeView_safefile.ShowLines = false;
            this.treeView_safefile.ShowRootLines = false;
            this.treeView_safefile.Size = new System.Drawing.Size(121, 97);
            this.treeView_safefile.TabIndex = 1;
            this.treeView_safefile.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView_safefile_NodeMouseDoubleClick);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.forgot_pwd);
            this.panel1.Controls.Add(this.btnPwdOK);
            this.panel1.Controls.Add(this.textBox_pwd);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Location = new System.Drawing.Point(17, 23);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(155, 168);
            this.panel1.TabIndex = 0;
            // 
            // forgot_pwd
            // 
            this.forgot_pwd.AutoSize = true;
            this.forgot_pwd.BackColor = System.Drawing.Color.Transparent;
            this.forgot_pwd.Cursor = System.Windows.Forms.Cursors.Hand;
            this.forgot_pwd.ForeColor = System.Drawing.Color.Blue;
            this.forgot_pwd.Location = new System.Drawing.Point(129, 144);
            this.forgot_pwd.Name = "forgot_pwd";
            this.forgot_pwd.Size = new System.Drawing.Size(89, 12);
            this.forgot_pwd.TabIndex = 14;
            this.forgot_pwd.Text = "忘记安全密码？";
            this.forgot_pwd.Click += new System.EventHandler(this.forgot_pwd_Click);
            // 
            // btnPwdOK
            // 
            this.btnPwdOK.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btnPwdOK.Location = new System.Drawing.Point(285, 107);
            this.btnPwdOK.Name = "btnPwdOK";
            this.btnPwdOK.Size = new System.Drawing.Size(75, 23);
            this.btnPwdOK.TabIndex = 11;
            this.btnPwdOK.Text = "确  定";
            this.btnPwdOK.UseVisualStyleBackColor = true;
            this.btnPwdOK.Click += new System.EventHandler(this.btnPwdOK_Click);
            // 
            // textBox_pwd
            // 
            this.textBox_pwd.Location = new System.Drawing.Point(131, 109);
            this.textBox_pwd.Name = "textBox_pwd";
            this.textBox_pwd.PasswordChar = '*';
            this.textBox_pwd.Size = new System.Drawing.Size(143, 21);
            this.textBox_pwd.TabIndex = 10;
            this.textBox_pwd.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_pwd_KeyPress);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.label1.Location = new System.Drawing.Point(128, 75);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(239, 17);
            this.label1.TabIndex = 9;
            this.label1.Text = "文件安全柜处于安全密码保护下,请输入密码";
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(24, 66);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(95, 82);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 8;
            this.pictureBox1.TabStop = false;
            // 
            // tabPage_FFT_File
            // 
            this.tabPage_FFT_File.Controls.Add(this.treeView_FFT);
            this.tabPage_FFT_File.Location = new System.Drawing.Point(4, 22);
            this.tabPage_FFT_File.Name = "tabPage_FFT_File";
            this.tabPage_FFT_File.Size = new System.Drawing.Size(396, 220);
            this.tabPage_FFT_File.TabIndex = 3;
            this.tabPage_FFT_File.Text = "快传FFT";
            this.tabPage_FFT_File.UseVisualStyleBackColor = true;
            // 
            // treeView_FFT
            // 
            this.treeView_FFT.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(246)))), ((int)(((byte)(253)))));
            this.treeView_FFT.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeView_FFT.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView_FFT.ImageIndex = 0;
            this.treeView_FFT.ImageList = this.imageList1;
            this.treeView_FFT.Location = new System.Drawing.Point(0, 0);
            this.treeView_FFT.Name = "treeView_FFT";
            treeNode15.Name = "节点0";
            treeNode15.Text = "全部文件";
            this.treeView_FFT.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode15});
            this.treeView_FFT.SelectedImageIndex = 0;
            this.treeView_FFT.ShowLines = false;
            this.treeView_FFT.ShowRootLines = false;
            this.treeView_FFT.Size = new System.Drawing.Size(396, 220);
            this.treeView_FFT.TabIndex = 1;
            this.treeView_FFT.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView_FFT_NodeMouseDoubleClick);
            // 
            // tabPage_syncShare
            // 
            this.tabPage_syncShare.Controls.Add(this.treeView_SyncShare);
            this.tabPage_syncShare.Location = new System.Drawing.Point(4, 22);
            this.tabPage_syncShare.Name = "tabPage_syncShare";
            this.tabPage_syncShare.Size = new System.Drawing.Size(396, 220);
            this.tabPage_syncShare.TabIndex = 4;
            this.tabPage_syncShare.Text = "共享云库";
            this.tabPage_syncShare.UseVisualStyleBackColor = true;
            // 
            // treeView_SyncShare
            // 
            this.treeView_SyncShare.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(246)))), ((int)(((byte)(253)))));
            this.treeView_SyncShare.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeView_SyncShare.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView_SyncShare.ImageIndex = 0;
            this.treeView_SyncShare.ImageList = this.imageList1;
            this.treeView_SyncShare.Location = new System.Drawing.Point(0, 0);
            this.treeView_SyncShare.MultipleSelection = false;
            this.treeView_SyncShare.Name = "treeView_SyncShare";
            treeNode16.Name = "节点0";
            treeNode16.Text = "全部文件";
            this.treeView_SyncShare.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode16});
            this.treeView_SyncShare.SelectedImageIndex = 0;
            this.treeView_SyncShare.SelectedNodes = ((System.Collections.ArrayList)(resources.GetObject("treeView_SyncShare.SelectedNodes")));
            this.treeView_SyncShare.ShowLines = false;
            this.treeView_SyncShare.ShowRootLines = false;
            this.treeView_SyncShare.Size = new System.Drawing.Size(396, 220);
            this.treeView_SyncShare.TabIndex = 1;
            this.treeView_SyncShare.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView_SyncShare_AfterSelect);
            this.treeView_SyncShare.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView_SyncShare_NodeMouseDoubleClick);
            // 
            // tabPage_epLib
            // 
            this.tabPage_epLib.Controls.Add(this.treeView_eplib);
            this.tabPage_epLib.Location = new System.Drawing.Point(4, 22);
            this.tabPage_epLib.Name = "tabPage_epLib";
            this.tabPage_epLib.Size = new System.Drawing.Size(396, 220);
            this.tabPage_epLib.TabIndex = 5;
            this.tabPage_epLib.Text = "电子文库";
            this.tabPage_epLib.UseVisualStyleBackColor = true;
            // 
            // treeView_eplib
            // 
            this.treeView_eplib.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(246)))), ((int)(((byte)(253)))));
            this.treeView_eplib.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeView_eplib.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView_eplib.ImageIndex = 0;
            this.treeView_eplib.ImageList = this.imageList1;
            this.treeView_eplib.Location = new System.Drawing.Point(0, 0);
            this.treeView_eplib.MultipleSelection = false;
            this.treeView_eplib.Name = "treeView_eplib";
            treeNode17.Name = "节点0";
            treeNode17.Text = "全部文件";
            this.treeView_eplib.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode17});
            this.treeView_eplib.SelectedImageIndex = 0;
            this.treeView_eplib.SelectedNodes = ((System.Collections.ArrayList)(resources.GetObject("treeView_eplib.SelectedNodes")));
            this.treeView_eplib.ShowLines = false;
            this.treeView_eplib.ShowRootLines = false;
            this.treeView_eplib.Size = new System.Drawing.Size(396, 220);
            this.treeView_eplib.TabIndex = 2;
            this.treeView_eplib.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView_eplib_AfterSelect);
            this.treeView_eplib.DoubleClick += new System.EventHandler(this.treeView_eplib_DoubleClick);
            // 
            // tabPage_local_file
            // 
            this.tabPage_local_file.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(246)))), ((int)(((byte)(253)))));
            this.tabPage_local_file.Controls.Add(this.btnSelectLocalFile);
            this.tabPage_local_file.Controls.Add(this.flowLayoutPanel1);
            this.tabPage_local_file.Location = new System.Drawing.Point(4, 22);
            this.tabPage_local_file.Name = "tabPage_local_file";
            this.tabPage_local_file.Size = new System.Drawing.Size(396, 220);
            this.tabPage_local_file.TabIndex = 2;
            this.tabPage_local_file.Text = "本地文件";
            // 
            // btnSelectLocalFile
            // 
            this.btnSelectLocalFile.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btnSelectLocalFile.Location = new System.Drawing.Point(6, 3);
            this.btnSelectLocalFile.Name = "btnSelectLocalFile";
            this.btnSelectLocalFile.Size = new System.Drawing.Size(102, 23);
            this.btnSelectLocalFile.TabIndex = 12;
            this.btnSelectLocalFile.Text = "选择本地文件";
            this.btnSelectLocalFile.UseVisualStyleBackColor = true;
            this.btnSelectLocalFile.Click += new System.EventHandler(this.btnSelectLocalFile_Click);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoScroll = true;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(1, 31);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(395, 187);
            this.flowLayoutPanel1.TabIndex = 11;
            this.flowLayoutPanel1.WrapContents = false;
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanel2.Controls.Add(this.mybtn_New);
            this.flowLayoutPanel2.Controls.Add(this.downloadToLocal);
            this.flowLayoutPanel2.Location = new System.Drawing.Point(8, 289);
            this.flowLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new System.Drawing.Size(196, 28);
            this.flowLayoutPanel2.TabIndex = 12;
            // 
            // mybtn_New
            // 
            this.mybtn_New.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.mybtn_New.Location = new System.Drawing.Point(3, 3);
            this.mybtn_New.Name = "mybtn_New";
            this.mybtn_New.Size = new System.Drawing.Size(86, 23);
            this.mybtn_New.TabIndex = 11;
            this.mybtn_New.Text = "新建文件夹";
            this.mybtn_New.UseVisualStyleBackColor = true;
            this.mybtn_New.Click += new System.EventHandler(this.mybtn_New_Click);
            // 
            // MoveCopyDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(420, 322);
            this.Controls.Add(this.flowLayoutPanel2);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.tabControl);
            this.Name = "MoveCopyDialog";
            this.Text = "MoveCopyDialog";
            this.Load += new System.EventHandler(this.MoveCopyDialog_Load);
            this.tabControl.ResumeLayout(false);
            this.tabPage_cloud_file.ResumeLayout(false);
            this.tabPage_safe_file.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.tabPage_FFT_File.ResumeLayout(false);
            this.tabPage_syncShare.ResumeLayout(false);
            this.tabPage_epLib.ResumeLayout(false);
            this.tabPage_local_file.ResumeLayout(false);
            this.flowLayoutPanel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Enterprise-library node ids of the items being moved. RequestMoveFile sends them as
        /// fromNodeId in enterprise-library workspaces. The shared-cloud and e-library branches
        /// take the node-id endpoint only when this value is non-empty.
        /// </summary>
        public string SelectFileNodeIdIds{
            get{
                return selectFileNodeIdIds;
            }

            set{
                this.selectFileNodeIdIds = value;
            }
        }

        /// <summary>
        /// Follow-up choice read after the dialog closes: -1 by default, 1 after
        /// downloadToLocal_Click.
        /// </summary>
        public int ContinueActionType
        {
            get
            {
                return continueActionType;
            }

            set
            {
                continueActionType = value;
            }
        }

        /// <summary>
        /// Destination folder id of the last copy. Only the cloud, safe-box and FFT branches of
        /// RequestCopyFile assign it, so other tabs leave it unchanged.
        /// </summary>
        public string TargetId {
            get {
                return targetId;
            }

            set {
                targetId = value;
            }
        }

        /// <summary>
        /// Source share id supplied by the caller. Moves send it as sourceShareId or shareId when
        /// the workspace is the personal share center.
        /// </summary>
        public string ShareId {
            get {
                return shareId;
            }

            set {
                shareId = value;
            }
        }

        /// <summary>
        /// Share entry set by the caller. Only the FFT copy branch reads its "shareId".
        /// </summary>
        public NorsarelFileInfo ShareFile {
            get {
                return shareFile;
            }

            set {
                shareFile = value;
            }
        }

        #region 对话框事件

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="selectFileIds"></param>
        /// <param name="actionType"></param>
        public MoveCopyDialog(int actionType, string selectFileIds, string sourcePath)
        {
            // InitializeComponent must run first, because every later line of the constructor
            // removes or edits controls it creates.
            InitializeComponent();
            this.selectFileIds = selectFileIds;
            this.actionType = actionType;
            this.sourcePath = sourcePath;
            // actionType 7 is titled as a move. Moves never offer the local-file tab. From the
            // safe-box "my document" workspace, only the safe-box tab remains, and its tree is
            // shown at once instead of the password panel.
            if (actionType == 7)
            {
                this.Text = "移动";
                btnOK.Text = "移动";
                tabControl.TabPages.Remove(tabPage_local_file);
                //如果工作区类型为安全文柜-我的存档
                if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.SAFE_BOX_MY_DOCUMENT)
                {
                    tabControl.TabPages.Remove(tabPage_cloud_file);
                    tabControl.TabPages.Remove(tabPage_epLib);
                    tabControl.TabPages.Remove(tabPage_syncShare);
                    tabControl.TabPages.Remove(tabPage_FFT_File);
                    treeView_safefile.Visible = true;
                    treeView_safefile.Dock = DockStyle.Fill;
                    panel1.Visible = false;
                    panel1.Dock = DockStyle.None;
                }
                else
                {
                    // Outside that workspace, a move never targets the safe box. The ISSIMVERSION
                    // build also hides the e-library and FFT tabs.
                    tabControl.TabPages.Remove(tabPage_safe_file);
                    if (Program.ISSIMVERSION)
                    {
                        tabControl.TabPages.Remove(tabPage_epLib);
                        tabControl.TabPages.Remove(tabPage_FFT_File);
                        tabPage_cloud_file.Text = "工作云盘";
                        tabPage_syncShare.Text = "共享云库";
                    }
                }
            }
            else if (actionType == 8)
            {
                // actionType 8 is a copy. The OK button keeps its designer caption, so only the
                // title is set.
                this.Text = "复制";
                tabControl.TabPages.Remove(tabPage_local_file);
            }
            else if (actionType == 115)
            {
                // actionType 115 transfers files out of the safe box, so neither the safe box nor
                // local files can be a destination.
                this.Text = "转出文件安全柜";
                btnOK.Text = "转出";
                tabControl.TabPages.Remove(tabPage_local_file);
                tabControl.TabPages.Remove(tabPage_safe_file);
            }
            else if (actionType == 241)
            {
                // 241 and 245 choose a replacement document. Any tab, including local files, may
                // supply it, and folder creation is hidden because a file rather than a folder is
                // picked.
                this.Text = "选择文档";
                btnOK.Text = "提交";
                mybtn_New.Visible = false;
            }
            else if (actionType == 245)
            {
                this.Text = "选择文档";
                btnOK.Text = "导入";
                mybtn_New.Visible = false;
            }
            else if (actionType == 254)
            {
                // 254 extracts a document. The extra download button lets the user close with
                // ContinueActionType 1 instead of choosing a cloud destination.
                this.Text = "文档出库";
                btnOK.Text = "提取";
                downloadToLocal.Visible = true;
                mybtn_New.Visible = false;
                tabControl.TabPages.Remove(tabPage_local_file);
                tabControl.TabPages.Remove(tabPage_syncShare);
            }
            else if (actionType == 256)
            {
                // 256 adds attachments. Only the cloud, shared-cloud and local tabs remain, and
                // multi-select is turned on so several files can be attached in one request.
                this.Text = "添加附件";
                btnOK.Text = "提交";
                mybtn_New.Visible = false;
                tabControl.TabPages.Remove(tabPage_FFT_File);
                tabControl.TabPages.Remove(tabPage_safe_file);
                tabControl.TabPages.Remove(tabPage_epLib);
                treeView_cloudfile.MultipleSelection = true;
                treeView_SyncShare.MultipleSelection = true;
            }

            // VERSION_FLAG 1 applies after the per-action pruning. For 115 it drops the
            // shared-cloud and safe-box tabs; for every other action it drops the local and
            // shared-cloud tabs.
            if (Program.VERSION_FLAG == 1)
            {
                if (actionType == 115)
                {
                    tabControl.TabPages.Remove(tabPage_syncShare);
                    tabControl.TabPages.Remove(tabPage_safe_file);
                }
                else
                {
                    tabControl.TabPages.Remove(tabPage_local_file);
                    tabControl.TabPages.Remove(tabPage_syncShare);
                }
            }

            // The OA build has no e-library. Any exception from the removal is ignored.
            if (Program.VERSION_OA)
            { //oa版本没有电子文库
                try
                {
                    tabControl.TabPages.Remove(tabPage_epLib);
                }
                catch (Exception )
                {
                }
            }
            // Applied again after all action-specific pruning, so the ISSIMVERSION tab set and tab
            // captions hold for every action.
            if (Program.ISSIMVERSION)
            {
                tabControl.TabPages.Remove(tabPage_epLib);
                tabControl.TabPages.Remove(tabPage_FFT_File);
                tabPage_cloud_file.Text = "工作云盘";
                tabPage_syncShare.Text = "共享云库";
            }
        }

        /// <summary>
        /// Tabs load lazily when first shown, because the constructor and Load request only the tab
        /// selected at startup. The per-tab requests here differ by actionType.
        /// </summary>
        private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Transfer-out (115) has no safe-box tab. Here the e-library and shared-cloud lists
            // are requested again on every visit, whereas the branch for other actions fetches
            // them only while their root is still empty.
            if (actionType == 115)
            { //由安全文柜转出到数据库
                //进入tab文件传送，如果是安全文柜信息则不是第一次加载，否则是第一次加载
                if (IsFFTFileTab() && firstLoad)
                {
                    RequestFileList("");
                    firstLoad = false;
                    mybtn_New.Visible = true;
                }
                else if (IsEpLibTab())
                {
                    mybtn_New.Visible = true;
                    //请求企业目录树
                    string urlEnterTree = Program.UI.BasicUrl + "/company/getCompanyTree" + Util.GetOnlyUserMustIds(Program.MainController.UserInfo) + "&ownerId=" + Program.MainController.UserInfo.UserId + "&ownerType=1";
                    // Request type 247 makes NetCallback parse the company tree and
                    // UpdateFileTreeView fill the e-library root.
                    NetRequestTask taskEnterTree = new NetRequestTask(247, this);
                    taskEnterTree.Execute(urlEnterTree, true);

                }
                else if (IsSyncShareTab())
                {
                    // Fetches the top-level share list. Request type 119 is handled with isUpdate
                    // false, so the answer replaces everything under the shared-cloud root.
                    string url = Program.UI.BasicUrl + "/fileShare/getAllFileShare?start=-1&limit=-1&order=cTime&asc=desc&hideType=1" + Util.GetUserMustIds(Program.MainController.UserInfo);
                    if (!string.IsNullOrEmpty(url))
                    {
                        NetRequestTask task = new NetRequestTask(119, this);
                        task.Execute(url, false);
                    }
                    mybtn_New.Visible = true;

                }
                else
                {
                    mybtn_New.Visible = true;
                }
            }
            else if (actionType == 256)
            {
                // For attachments only the shared-cloud tab needs a request here; the cloud tab
                // was listed by Load and local files need no listing.
                if (IsSyncShareTab())
                {
                    string url = Program.UI.BasicUrl + "/fileShare/getAllFileShare?start=-1&limit=-1&order=cTime&asc=desc&hideType=1"+ Util.GetUserMustIds(Program.MainController.UserInfo) ;
                    if (!string.IsNullOrEmpty(url))
                    {
                        NetRequestTask task = new NetRequestTask(119, this);
                        task.Execute(url, false);
                    }
                }
            }
            else
            {
                //如果点击当前tab是我的安全文柜
                if (IsSafeFileTab())
                {
                    // The password box is cleared on every visit so an earlier entry is not
                    // reused. From a safe-box workspace the tree is shown at once and listed from
                    // its root; elsewhere the password panel is shown and folder creation stays
                    // hidden until login succeeds (response 114).
                    textBox_pwd.Text = "";
                    WorkSpaceEnum ws = Program.MainController.CurrentWorkspace;
                    if (ws == WorkSpaceEnum.SAFE_BOX_MY_DOCUMENT || ws == WorkSpaceEnum.SAFE_BOX_MY_LABEL)
                    {
                        //移动到我的档案
                        treeView_safefile.Visible = true;
                        treeView_safefile.Dock = DockStyle.Fill;
                        panel1.Visible = false;
                        panel1.Dock = DockStyle.None;
                        // Resetting the pending node to the root makes the listing response
                        // replace the whole safe-box tree.
                        selectNodeSafeFile = treeView_safefile.Nodes[0];
                        RequestFileList("");
                    }
                    else
                    {
                        treeView_safefile.Visible = false;
                        treeView_safefile.Dock = DockStyle.None;
                        panel1.Visible = true;
                        panel1.Dock = DockStyle.Fill;
                        textBox_pwd.Focus();
                        mybtn_New.Visible = false;
                    }
                }
                //如果点击当前tab是快传FFT
                else if (IsFFTFileTab() && firstLoad == true)
                {
                    RequestFileList("");
                    firstLoad = false;
                    mybtn_New.Visible = true;
                }
                else if (IsEpLibTab())
                {
                    mybtn_New.Visible = true;
                    // A root with no children means the company tree was never loaded, so
                    // switching back to this tab does not throw away folders the user has
                    // expanded.
                    if (((TreeView)treeView_eplib).Nodes[0].Nodes.Count < 1)
                    {
                        //请求企业目录树
                        string urlEnterTree = Program.UI.BasicUrl + "/company/getCompanyTree" + Util.GetOnlyUserMustIds(Program.MainController.UserInfo) + "&ownerId=" + Program.MainController.UserInfo.UserId + "&ownerType=1";
                        NetRequestTask taskEnterTree = new NetRequestTask(247, this);
                        taskEnterTree.Execute(urlEnterTree, true);
                    }


                }
                else if (IsSyncShareTab())
                {
                    // Same guard for the shared-cloud tree: the top-level share list is requested
                    // only while the root is still empty.
                    if (((TreeView)treeView_SyncShare).Nodes[0].Nodes.Count < 1)
                    {
                        string url = Program.UI.BasicUrl + "/fileShare/getAllFileShare?start=-1&limit=-1&order=cTime&asc=desc&hideType=1" + Util.GetUserMustIds(Program.MainController.UserInfo);
                        if (!string.IsNullOrEmpty(url))
                        {
                            NetRequestTask task = new NetRequestTask(119, this);
                            task.Execute(url, false);
                        }
                    }
                    mybtn_New.Visible = true;

                }
                else
                {
                    mybtn_New.Visible = true;
                }
            }

        }

        /// <summary>
        /// The password goes to the server only as the MD5 hash produced by Util.GetMd5Hash. The
        /// response is request type 114, which on success reveals the safe-box tree and lists its
        /// root.
        /// </summary>
        private void RequestLoginSafeBox(string passWord)
        {
            //请求参数加密
            string newPassWord = Util.GetMd5Hash(passWord);

            string urlForgetUserInfo = Program.UI.BasicUrl + "/secretCabDeploy/loginSafeBox?passWd="
                + newPassWord + Util.GetUserMustIds(Program.MainController.UserInfo);

            if (!string.IsNullOrEmpty(urlForgetUserInfo))
            {
                NetRequestTask taskFile = new NetRequestTask(114, this);
                taskFile.Execute(urlForgetUserInfo, true);
            }
        }

        /// <summary>
        /// 处理确定按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Dispatches on actionType. Only a move asks for confirmation first, because it cannot
            // be undone. Each request method disables btnOK before sending, and NetCallback
            // re-enables it.
            if (actionType == 7)
            {
                DialogResult rtn = MyMessageBox.Show((Form)null, "移动后不可恢复, 您确认要移动?", "提示信息", MyMessageBoxIcon.OperationError, MyMessageBoxButtons.OKCancel);
                if (rtn == DialogResult.OK)
                {
                    RequestMoveFile();
                }
                return;
            }
            else if (actionType == 8)
            {
                RequestCopyFile();
                return;
            }
            else if (actionType == 115)
            {
                // Transfer-out reuses RequestMoveFile without the confirmation box; the selected
                // tab decides the endpoint.
                RequestMoveFile();
                return;
            }
            else if (actionType == 241)
            {
                SubmitCooperInterDoc();
                return;
            }
            else if (actionType == 245)
            {
                SubmitDocByIntegertor();
                return;
            }
            else if (actionType == 254)
            {
                RequestOutlib();
                return;
            }
            else if (actionType == 256)
            {
                CreateFileAttachment();
                return;
            }
        }

        /// <summary>
        /// 处理关闭按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void myButton1_Click(object sender, EventArgs e)
        {
            // Closing reports Cancel and sends nothing.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// 当前是否是我的云盘Tab
        /// </summary>
        /// <returns></returns>
        private bool IsCloudFileTab()
        {
            try
            {
                // Tabs are recognised by Name rather than by index, because the constructor
                // removes pages and shifts indexes. If SelectedTab is null, the exception is
                // caught and false is returned. The five helpers below follow the same rule.
                return tabControl.SelectedTab.Name.Equals("tabPage_cloud_file");
            }
            catch (Exception )
            {
                //do nothing
                return false;
            }
        }

        /// <summary>
        /// 当前是否是我的安全文柜Tab
        /// </summary>
        /// <returns></returns>
        private bool IsSafeFileTab()
        {
            try
            {
                return tabControl.SelectedTab.Name.Equals("tabPage_safe_file");
            }
            catch (Exception )
            {
                //do nothing
                return false;
            }
        }

        /// <summary>
        /// 当前是否是快传FFT
        /// </summary>
        /// <returns></returns>
        private bool IsFFTFileTab()
        {
            try
            {
                return tabControl.SelectedTab.Name.Equals("tabPage_FFT_File");
            }
            catch (Exception )
            {
                //do nothing
                return false;
            }
        }

        /// <summary>
        /// 当前是否是同步共享
        /// </summary>
        /// <returns></returns>
        private bool IsSyncShareTab()
        {
            try
            {
                return tabControl.SelectedTab.Name.Equals("tabPage_syncShare");
            }
            catch (Exception )
            {
                //do nothing
                return false;
            }
        }

        /// <summary>
        /// 当前是否是电子文库
        /// </summary>
        /// <returns></returns>
        private bool IsEpLibTab()
        {
            try
            {
                return tabControl.SelectedTab.Name.Equals("tabPage_epLib");
            }
            catch (Exception )
            {
                //do nothing
                return false;
            }
        }
        /// <summary>
        /// 当前是否是本地文件标签页
        /// </summary>
        /// <returns></returns>
        private bool IsLocalFileTab()
        {
            try
            {
                return tabControl.SelectedTab.Name.Equals("tabPage_local_file");
            }
            catch (Exception )
            {
                //do nothing
                return false;
            }
        }

        /// <summary>
        /// Lists the contents of a shared folder. The filter fields go in the form body and the
        /// response is request type 120. start=0 and limit=0 are sent as given. The permission
        /// fields depend on the entry's "otherType".
        /// </summary>
        public void GetEnterFileShare(NorsarelFileInfo file,string sortType, string sortOrder = "ASC") {
            string otherType = file.GetStringValueOfJson("otherType");
            string shareid = file.GetStringValueOfJson("shareId");
            string url = Program.UI.BasicUrl + "/fileShare/getEnterFileShare?" + Util.GetUserMustIds(Program.MainController.UserInfo);
            // The shareId comes from the folder's own JSON, so browsing deeper stays inside the
            // share the top-level entry belongs to.
            string idStr = "&otherType=" + otherType + "&parentId=" + file.Id
                + "&start=0&limit=0&order="+sortType+"&asc="+sortOrder+"&setPermissionStatus=0&shareId=" + shareid;
            //我的共享和同步共享，共享给他人
            if (otherType.Equals("0"))
            {
                // otherType "0" marks an entry the user shares with others: its
                // fileSharePermissionViews go out as parentPermission, with an empty permission.
                string fileSharePermissionViews = file.GetStringValueOfJson("fileSharePermissionViews");
                //获取当前可进入的共享目录
                idStr = idStr 
                    + "&parentPermission=" + fileSharePermissionViews + "&permission=";
            }
            //我的同步和共享给我，他人共享给我
            else if (otherType.Equals("1"))
            {
                // otherType "1" marks an entry shared with the user: "otherPermisson" is sent, or
                // "permission" when that field is empty.
                string otherPermisson = file.GetStringValueOfJson("otherPermisson");
                if (string.IsNullOrEmpty(otherPermisson)) {
                    //若是共享给我-可进入下级
                    otherPermisson = file.GetStringValueOfJson("permission");
                }
                idStr = idStr + "&permission=" + otherPermisson;
            }
            //发送GET请求获取文件列表
            if (!string.IsNullOrEmpty(url))
            {
                // Response type 120 maps each entry's fileId, fileType and size, then fills the
                // pending shared-cloud node.
                NetRequestTask task = new NetRequestTask(120, this);
                task.Execute(url, idStr, true);
            }
        }

        /// <summary>
        /// Builds the listing request for the selected tab; an empty parentId means the root.
        /// Cloud, FFT and safe box use parentId, the shared-cloud tab uses selectNodeShareFile, and
        /// the e-library uses the tree's current selection. The response type chosen at the end
        /// tells NetCallback how to parse the answer.
        /// </summary>
        public void RequestFileList(string parentId)
        {
            string url = Program.UI.BasicUrl;
            //如果进入工作网盘
            if (IsCloudFileTab())
            {
                //加载我的网盘节点
                url = url + "/personalcontrol/userfilelist?ownerId=" + Program.MainController.UserInfo.UserId
                + "&ownerType=0" + "&parentId=" + parentId + "&path=system:root:normal&start=-1&limit=-1&order=fileName&asc=asc" + Util.GetUserMustIds(Program.MainController.UserInfo);
            }
            //如果进入共享同步
            if (IsSyncShareTab()) {
                // The shared-cloud tab sends its own request (type 120) here and adds nothing to
                // url, so none of the send branches below fire for this tab.
                GetEnterFileShare(selectNodeShareFile.Tag as NorsarelFileInfo, "fileName", "ASC");
            }
            if (IsEpLibTab())
            {
                // The e-library lists the selected node through its nodeId, permission and
                // enterLevel, which are read from that node's JSON.
                selectNodeEplibFile = ((TreeView)treeView_eplib).SelectedNode;
                NorsarelFileInfo selectCompanyLibFile = selectNodeEplibFile.Tag as NorsarelFileInfo;
                string currentNodeId = selectCompanyLibFile.GetStringValueOfJson("nodeId");
                string permission = selectCompanyLibFile.GetStringValueOfJson("permission");
                string enterLevel = selectCompanyLibFile.GetStringValueOfJson("enterLevel");
                url = url + "/company/getCompanyTree" + Util.GetOnlyUserMustIds(Program.MainController.UserInfo) + "&ownerId=" + Program.MainController.UserInfo.UserId + "&ownerType=1"
                     + "&nodeId=" + currentNodeId + "&permission=" + permission + "&enterLevel=" + enterLevel;
            }
            // For transfer-out the safe-box URL is never built. FFT is listed with userFoldList
            // and ownerType 6, folders only, and its entries carry "name" instead of "fileName"
            // (see parseFileObject).
            if (actionType == 115)
            {//若是转入数据库
                //如果进入快传FFT-不允许转出到安全文柜
                if (IsFFTFileTab())
                {
                    //是加载快传FFT列表
                    url = url + "/personalcontrol/userFoldList?ownerId=" + Program.MainController.UserInfo.UserId
                    + "&ownerType=6" + "&parentId=" + parentId + "&path=system:root:normal&start=-1&limit=-1&order=fileName&asc=asc" + Util.GetUserMustIds(Program.MainController.UserInfo);
                }
            }
            else
            {
                //如果进入安全文柜
                if (IsSafeFileTab())
                {
                    //加载安全文柜节点列表-只显示文件夹
                    url = url + "/secretCabDeploy/getSecretFile?ownerType=" + 3
                    + "&parentId=" + parentId + "&path=system:root:normal&start=-1&limit=-1&order=fileName&asc=asc" + Util.GetUserMustIds(Program.MainController.UserInfo);
                }
                else if (IsFFTFileTab())
                {
                    //是加载快传FFT列表
                    url = url + "/personalcontrol/userFoldList?ownerId=" + Program.MainController.UserInfo.UserId
                    + "&ownerType=6" + "&parentId=" + parentId + "&path=system:root:normal&start=-1&limit=-1&order=fileName&asc=asc" + Util.GetUserMustIds(Program.MainController.UserInfo);
                }
            }
            //发送GET请求获取文件列表
            if (!string.IsNullOrEmpty(url))
            {
                // Cloud and FFT listings share request type 0, and the safe box uses 116.
                // NetCallback parses both with parseFileObject. The current tab decides which tree
                // receives the result.
                if (actionType == 115)
                {
                    if (IsCloudFileTab() || IsFFTFileTab())
                    {
                        NetRequestTask task = new NetRequestTask(0, this);
                        task.Execute(url, true);
                    }
                }
                else
                {
                    if (IsCloudFileTab() || IsFFTFileTab())
                    {
                        NetRequestTask task = new NetRequestTask(0, this);
                        task.Execute(url, true);
                    }
                    else if (IsSafeFileTab())
                    {
                        NetRequestTask task = new NetRequestTask(116, this);
                        task.Execute(url, true);
                    }
                }
                // The e-library listing is sent as 247 for every actionType; the response is
                // parsed as company-tree entries.
                if (IsEpLibTab())
                {
                    NetRequestTask task = new NetRequestTask(247, this);
                    task.Execute(url, true);
                }
            }

        }

        /// <summary>
        /// Runs on a worker thread started by NetCallback. It waits one second and then re-enables
        /// btnOK on the UI thread through Util.SyncBeginInvoke. Exceptions are swallowed so the
        /// worker ends quietly.
        /// </summary>
        private void SetEnabledDelay()
        {
            MethodInvoker methodDelay = null;
            try
            {
                System.Threading.Thread.Sleep(1000);
                Util.SyncBeginInvoke(this, methodDelay ?? (methodDelay = () =>
                {
                    btnOK.Enabled = true;
                }));
            }
            catch (Exception ) { }
        }
        /// <summary>
        /// 网络回调公共方法 子类重载
        /// </summary>
        /// <param name="requestType"></param>
        /// <param name="param"></param>
        public void NetCallback(int requestType, params object[] param)
        {
            // A thread re-enabling btnOK is started for every response, success or failure. This
            // undoes the Enabled=false that the request methods set before sending, one second
            // later.
            try
            {
                Thread SetAction = new Thread(()=>SetEnabledDelay());
                SetAction.Start();

                // param[0] is the raw response text. Every response is expected to be a JSON
                // object carrying a boolean "success" and a "msg".
                string obj = param[0] as string;
                JObject jsonObj = JObject.Parse(obj);
                bool success = Convert.ToBoolean(jsonObj.Children().GetJsonValue("success"));
                string msg = jsonObj.Children().GetJsonValue("msg");

                if (!success)
                {
                    // "LOCK" from a safe-box workspace means the safe box has locked. The main
                    // controller gets action 82 and the dialog closes with Cancel, without the
                    // generic failure message.
                    if (!string.IsNullOrEmpty(msg) && string.Equals(msg, "LOCK"))
                    {
                        if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.SAFE_BOX_MY_LABEL || Program.MainController.CurrentWorkspace == WorkSpaceEnum.SAFE_BOX_MY_DOCUMENT)
                        {
                            Program.MainController.DoAction(82, null);
                            this.DialogResult = DialogResult.Cancel;
                            this.Close();
                            return;
                        }
                    }

                    Util.ShowMessageBox("操作失败：" + msg, MyMessageBoxIcon.OperationFailed,this);
                }
                else
                {
                    // Listing responses for cloud, FFT (type 0) and safe box (116): each object in
                    // the "data" array becomes a NorsarelFileInfo, and then the selected tab's
                    // pending node is rebuilt.
                    if (requestType == 116 || requestType == 0)
                    {
                        if (success)
                        {
                            JToken dataObj = jsonObj["data"];
                            if (dataObj != null && dataObj is JArray)
                            {
                                JArray arrayObj = dataObj as JArray;
                                IEnumerator<JToken> dataIterator = arrayObj.Children().GetEnumerator();

                                //清除结果集
                                fileInfoList.Clear();

                                while (dataIterator.MoveNext())
                                {
                                    JToken jObj = dataIterator.Current;
                                    if (jObj is JObject || ((JProperty)jObj).Value is JObject)
                                    {
                                        fileInfoList.Add(parseFileObject(jObj as JObject));
                                    }
                                }

                                UpdateFileTreeView(requestType);
                            }
                        }
                    }
                    else if (requestType == 20)
                    { //成功新建文件夹后刷新节点
                        if (success)
                        {
                            JToken dataObj = jsonObj["data"];
                            if (dataObj != null && dataObj is JObject)
                            {
                                JObject dataObject = (JObject)dataObj;
                                newFoldId = Util.objToString(dataObject["id"]);
                            }
                            RequestFileList(requestId);
                            if (Program.MainController.FileViewModel.updateFlag)
                            {
                                Program.MainController.FileViewModel.UpdateView();
                            }
                            else
                            {
                                Program.MainController.FileViewModel.pathUpdate(Program.MainController.FileViewModel.CurrentParentId);
                            }

                        }
                    }
                    else if (requestType == 114)
                    { //成功登入安全文柜后刷新文件列表
                        if (success)
                        {
                            ((ControlExs.MyButton)mybtn_New).Visible = true;
                            treeView_safefile.Visible = true;
                            treeView_safefile.Dock = DockStyle.Fill;
                            panel1.Visible = false;
                            panel1.Dock = DockStyle.None;
                            selectNodeSafeFile = treeView_safefile.Nodes[0];
                            RequestFileList("");
                        }
                        else
                        {
                            ((ControlExs.MyButton)mybtn_New).Visible = false;
                        }
                    }
                    else if (requestType == 7 || requestType == 8 || requestType == 115 || requestType == 256)
                    {
                        if (success)
                        {
                            Program.MainController.FileViewModel.UpdateView();
                            //处理成功，返回OK
                            this.DialogResult = DialogResult.OK;
                            this.Close();

                            if (DlgCallback != null)
                            {
                                DlgCallback.DialogCallback(DialogType, DialogResult.OK, GetTags());

                            }
                        }
                    }else if (requestType == 241)
                    {
                        if (success)
                        {
                            Util.ShowMessageBox("提交成功", MyMessageBoxIcon.OperationSuccess, this);
                            this.DialogResult = DialogResult.OK;
                            this.Close();

                            if (DlgCallback != null)
                            {
                                DlgCallback.DialogCallback(DialogType, DialogResult.OK,GetTags());

                            }

                        }
                    }
                    else if (requestType == 245)
                    {
                        if (success)
                        {
                            Util.ShowMessageBox("提交成功", MyMessageBoxIcon.OperationSuccess, this);
                            this.DialogResult = DialogResult.OK;
                            this.Close();

                            if (DlgCallback != null)
                            {
                                DlgCallback.DialogCallback(DialogType, DialogResult.OK, GetTags());

                            }

                        }
                    }
                    else if (requestType == 1 || requestType == 268)
                    {
                        // Types 1 and 268 carry an uploaded file. UploadFileTask is created with
                        // type 1, so local uploads arrive here. The file is added at the top of
                        // the local list unless an item of that name is already there. Because the
                        // submit methods read Controls[0], the newest upload is the one submitted.
                        JToken dataObj = jsonObj["data"];
                        if (dataObj != null && dataObj is JObject)
                        {
                            NorsarelFileInfo fileInfo = new NorsarelFileInfo();
                            fileInfo.Id = Util.objToString(dataObj["id"]);
                            fileInfo.OwnerType = Util.objToString(dataObj["ownerType"]);
                            fileInfo.FileName = Util.objToString(dataObj["fileName"]);
                            fileInfo.FileType = Util.ObjToInt32(dataObj["fileType"]);
                            if (!FileContain(fileInfo.FileName))
                            {
                                localFileItem file = new localFileItem(fileInfo, flowLayoutPanel1);
                                flowLayoutPanel1.Controls.Add(file);
                                this.flowLayoutPanel1.Controls.SetChildIndex(file, 0);
                            }
                        }
                    }else if (requestType == 119)
                    {
                        // Type 119 is the top-level share list: entries sit under
                        // data.fileShareViews rather than directly under data. Each keeps its full
                        // JSON in ObjData, because later requests read shareId, otherType and the
                        // permissions from it.
                        JToken jtoken = jsonObj["data"];
                        if (jtoken != null && jtoken is JObject)
                        {
                            JToken dataObj = ((JObject)jtoken)["fileShareViews"];
                            if (dataObj != null && dataObj is JArray)
                            {
                                JArray arrayObj = dataObj as JArray;
                                IEnumerator<JToken> dataIterator = arrayObj.Children().GetEnumerator();
                                //清除结果集
                                fileInfoList.Clear();
                                while (dataIterator.MoveNext())
                                {
                                    JToken jObj = dataIterator.Current;
                                    if (jObj is JObject || ((JProperty)jObj).Value is JObject)
                                    {
                                        JObject jsonObject = jObj as JObject;
                                        NorsarelFileInfo fileInfo = new NorsarelFileInfo();
                                        fileInfo.ObjData = jsonObject;
                                        fileInfo.Id = Util.objToString(jsonObject["fileId"]);
                                        fileInfo.FileType =  Convert.ToInt32(Util.objToString(jsonObject["fileType"]));
                                        fileInfo.FileName = Util.objToString(jsonObject["fileName"]);
                                        fileInfo.ObjType = FileObjectType.FileShareView;
                                        fileInfo.DiscuGroupId = Util.objToString(jsonObject["discuGroupId"]);
                                        fileInfoList.Add(fileInfo);
                                    }
                                }
                            }
                            // isUpdate false makes UpdateFileTreeView clear the shared-cloud root
                            // and write the list there, whatever node was pending.
                            UpdateFileTreeView(requestType,false);
                        }
                    }
                    else if (requestType == 120)
                    {
                        // Type 120 is the content of a shared folder. Size and mtime come from the
                        // nested "fileObjectView" object; a missing or empty size is stored as 0.
                        JToken dataObj = jsonObj["data"];
                        if (dataObj != null && dataObj is JArray)
                        {
                            JArray arrayObj = dataObj as JArray;
                            IEnumerator<JToken> dataIterator = arrayObj.Children().GetEnumerator();
                            //清除结果集
                            fileInfoList.Clear();
                            while (dataIterator.MoveNext())
                            {
                                JToken jObj = dataIterator.Current;
                                if (jObj is JObject || ((JProperty)jObj).Value is JObject)
                                {
                                    JObject jsonObject = jObj as JObject;
                                    NorsarelFileInfo fileInfo = new NorsarelFileInfo();
                                    fileInfo.ObjType = FileObjectType.FileShareView;
                                    fileInfo.ObjData = jsonObject;
                                    fileInfo.Id = Util.objToString(jsonObject["fileId"]);
                                    fileInfo.FileType = Convert.ToInt32(Util.objToString(jsonObject["fileType"]));
                                    fileInfo.FileName = Util.objToString(jsonObject["fileName"]);
                                    JToken fileObjectObj = jsonObject["fileObjectView"];
                                    if (fileObjectObj is JObject || ((JProperty)fileObjectObj).Value is JObject)
                                    {
                                        fileInfo.FileSize = Convert.ToInt64(string.IsNullOrEmpty(Util.objToString(((JObject)fileObjectObj)["size"])) ? "0" : Util.objToString(((JObject)fileObjectObj)["size"]));
                                        fileInfo.Mtime = Util.objToString(((JObject)fileObjectObj)["mtime"]);
                                    }
                                    fileInfoList.Add(fileInfo);
                                }
                            }
                            UpdateFileTreeView(requestType);
                        }
                    }
                    else if (requestType == 247 || requestType == 248)
                    {
                        // Types 247 (company tree) and 248 (e-library folder) share one parser.
                        // Entries are tagged CompanyLibView with OwnerType "1" and keep their
                        // JSON, because nodeId, permission and enterLevel are read from it later.
                        JToken companyListObj = jsonObj["data"];
                        if (companyListObj != null && companyListObj is JArray)
                        {
                            JArray arrayObj = companyListObj as JArray;
                            IEnumerator<JToken> dataIterator = arrayObj.Children().GetEnumerator();
                            //清除结果集
                            fileInfoList.Clear();
                            NorsarelFileInfo fileInfo;
                            while (dataIterator.MoveNext())
                            {
                                JToken jObj = dataIterator.Current;
                                if (jObj is JObject || ((JProperty)jObj).Value is JObject)
                                {
                                    JObject jsonObject = jObj as JObject;
                                    fileInfo = new NorsarelFileInfo();
                                    fileInfo.ObjType = FileObjectType.CompanyLibView;
                                    fileInfo.ObjData = jsonObject;
                                    fileInfo.OwnerType = "1";
                                    fileInfo.Id = Util.objToString(jsonObject["fileId"]);
                                    fileInfo.FileType = Util.ObjToInt32(jsonObject["fileType"]);
                                    fileInfo.FileName = Util.objToString(jsonObject["fileName"]);
                                    fileInfo.Mtime = Util.objToString(jsonObject["mtime"]);
                                    fileInfo.FileSize = Util.ObjToInt64(jsonObject["fileSize"]);
                                    fileInfoList.Add(fileInfo);
                                }
                            }

                            UpdateFileTreeView(requestType);
                        }
                    }
                }
            }
            catch (Exception )
            {
                //数据格式错误
                Util.ShowMessageBox("操作失败：该文件夹中已存在相同的文件", MyMessageBoxIcon.OperationFailed,this);
            }
        }

        /// <summary>
        /// 根据搜索结果集更新文件树控件
        /// </summary>
        private void UpdateFileTreeView(int requestType, bool isUpdate = true)
        {
            //先更新我的网盘
            if (IsCloudFileTab())
            {
                //先清除
                selectNodeCloudFile.Nodes.Clear();

                //然后添加
                foreach (NorsarelFileInfo fileInfo in fileInfoList)
                {
                    //添加目录节点
                    if (fileInfo.FileType == 0)
                    {
                        // UpdateFileTreeView first empties the pending node of the selected tab,
                        // then adds one node per entry in fileInfoList. Folders (FileType 0) are
                        // always added with the folder icon. Files (FileType 1) are added only
                        // where a file can be picked: submits and attachments, and always in the
                        // shared-cloud tree.
                        TreeNode node = new TreeNode(fileInfo.FileName);
                        node.Tag = fileInfo;
                        node.ImageIndex = 0;
                        node.SelectedImageIndex = 0;
                        selectNodeCloudFile.Nodes.Add(node);
                        // When this listing follows a folder creation, the new folder is selected,
                        // so a following move or copy targets it. newFoldId is cleared so later
                        // listings do not match it.
                        if(!string.IsNullOrEmpty(newFoldId)&& string.Equals(newFoldId,fileInfo.Id)){
                            this.treeView_cloudfile.SelectedNode = node;
                            newFoldId = "";
                        }

                    }
                    else if (fileInfo.FileType == 1)
                    {
                        //是否导入文档库提交                        
                        if (actionType == 241 || actionType == 245 || actionType == 256)
                        {
                            TreeNode node = new TreeNode(fileInfo.FileName);
                            node.Tag = fileInfo;
                            node.ImageIndex = Util.GetFileIconId(fileInfo.FileName);
                            node.SelectedImageIndex = Util.GetFileIconId(fileInfo.FileName);
                            selectNodeCloudFile.Nodes.Add(node);
                        }
                    }
                }
                // The pending node is expanded so the freshly loaded children are visible at once.
                selectNodeCloudFile.Expand();

            }
            else if (IsEpLibTab())
            {
                // Only company-tree and e-library responses are written into this tree, and only
                // folders are shown.
                if (requestType == 247 || requestType == 248)
                {
                    //先清除
                    selectNodeEplibFile.Nodes.Clear();

                    //然后添加
                    foreach (NorsarelFileInfo fileInfo in fileInfoList)
                    {
                        //添加目录节点
                        if (fileInfo.FileType == 0)
                        {
                            TreeNode node = new TreeNode(fileInfo.FileName);
                            node.Tag = fileInfo;
                            node.ImageIndex = 0;
                            node.SelectedImageIndex = 0;
                            selectNodeEplibFile.Nodes.Add(node);
                        }
                    }
                    selectNodeEplibFile.Expand();
                }

            }
            // Transfer-out has no safe-box tab, so the else branch handles FFT and shared cloud
            // only. The cloud and e-library trees are handled above for every action.
            if (actionType != 115)
            {
                //更新安全文柜
                if (IsSafeFileTab())
                {
                    //先清除
                    selectNodeSafeFile.Nodes.Clear();

                    //然后添加
                    foreach (NorsarelFileInfo fileInfo in fileInfoList)
                    {
                        //添加目录节点
                        if (fileInfo.FileType == 0)
                        {
                            // Safe-box folders follow the same rules as the cloud tree, including
                            // selecting a just-created folder.
                            TreeNode node = new TreeNode(fileInfo.FileName);
                            node.Tag = fileInfo;
                            node.ImageIndex = 0;
                            node.SelectedImageIndex = 0;
                            selectNodeSafeFile.Nodes.Add(node);
                            if (!string.IsNullOrEmpty(newFoldId) && string.Equals(newFoldId, fileInfo.Id))
                            {
                                this.treeView_safefile.SelectedNode = node;
                                newFoldId = "";
                            }
                        }
                        else if (fileInfo.FileType == 1)
                        {

                            //是否导入文档库提交
                            if (actionType == 241 || actionType == 245 || actionType == 256)
                            {
                                TreeNode node = new TreeNode(fileInfo.FileName);
                                node.Tag = fileInfo;
                                node.ImageIndex = Util.GetFileIconId(fileInfo.FileName);
                                node.SelectedImageIndex = Util.GetFileIconId(fileInfo.FileName);
                                selectNodeSafeFile.Nodes.Add(node);
                            }
                        }
                    }

                    selectNodeSafeFile.Expand();

                }
                else if (IsFFTFileTab())
                {
                    //先清除
                    selectNodeFFTFile.Nodes.Clear();

                    //然后添加
                    foreach (NorsarelFileInfo fileInfo in fileInfoList)
                    {
                        //添加目录节点
                        if (fileInfo.FileType == 0)
                        {
                            // The FFT tree shows folders only, for every action.
                            TreeNode node = new TreeNode(fileInfo.FileName);
                            node.Tag = fileInfo;
                            node.ImageIndex = 0;
                            node.SelectedImageIndex = 0;
                            selectNodeFFTFile.Nodes.Add(node);
                            if (!string.IsNullOrEmpty(newFoldId) && string.Equals(newFoldId, fileInfo.Id))
                            {
                                this.treeView_FFT.SelectedNode = node;
                                newFoldId = "";
                            }
                        }
                    }

                    selectNodeFFTFile.Expand();
                }
                else if (IsSyncShareTab())
                {

                    //先清除
                    selectNodeShareFile.Nodes.Clear();
                    // nodeData is where entries are added. It starts as the pending shared-cloud
                    // node.
                    TreeNode nodeData = new TreeNode();
                    nodeData = selectNodeShareFile;


                    // A top-level share list (isUpdate false) replaces the root's children and
                    // makes the root the pending node. Folders opened later then hang below the
                    // share entries.
                    if (!isUpdate)
                    {
                        this.treeView_SyncShare.Nodes[0].Nodes.Clear();
                        selectNodeShareFile = rootNodeShareFile;
                        nodeData = selectNodeShareFile;
                    }
                    //然后添加
                    foreach (NorsarelFileInfo fileInfo in fileInfoList)
                    {
                        //添加目录节点
                        if (fileInfo.FileType == 0)
                        {
                            TreeNode node = new TreeNode(fileInfo.FileName);
                            node.Tag = fileInfo;
                            node.ImageIndex = 0;
                            node.SelectedImageIndex = 0;
                            nodeData.Nodes.Add(node);
                            if (!string.IsNullOrEmpty(newFoldId) && string.Equals(newFoldId, fileInfo.Id))
                            {
                                nodeData = selectNodeShareFile;
                                this.treeView_SyncShare.SelectedNode = node;
                                newFoldId = "";
                            }
                        }
                        else if (fileInfo.FileType == 1)
                        {
                            // Shared-cloud files are listed for every action. For moves and
                            // copies, treeView_SyncShare_AfterSelect then disables OK when such a
                            // file is selected.
                            TreeNode node = new TreeNode(fileInfo.FileName);
                            node.Tag = fileInfo;
                            node.ImageIndex = Util.GetFileIconId(fileInfo.FileName);
                            node.SelectedImageIndex = Util.GetFileIconId(fileInfo.FileName);
                            nodeData.Nodes.Add(node);
                        }
                    }
                    selectNodeShareFile.Expand();


                }

            }
            else
            {
                // Transfer-out branch: the same FFT and shared-cloud rules as above.
                if (IsFFTFileTab())
                {
                    //先清除
                    selectNodeFFTFile.Nodes.Clear();

                    //然后添加
                    foreach (NorsarelFileInfo fileInfo in fileInfoList)
                    {
                        //添加目录节点
                        if (fileInfo.FileType == 0)
                        {
                            TreeNode node = new TreeNode(fileInfo.FileName);
                            node.Tag = fileInfo;
                            node.ImageIndex = 0;
                            node.SelectedImageIndex = 0;
                            selectNodeFFTFile.Nodes.Add(node);
                            if (!string.IsNullOrEmpty(newFoldId) && string.Equals(newFoldId, fileInfo.Id))
                            {
                                this.treeView_FFT.SelectedNode = node;
                                newFoldId = "";
                            }
                        }
                    }

                    selectNodeFFTFile.Expand();
                }
                else if (IsSyncShareTab())
                {

                    //先清除
                    selectNodeShareFile.Nodes.Clear();
                    TreeNode nodeData = new TreeNode();
                    nodeData = selectNodeShareFile;


                    if (!isUpdate)
                    {
                        this.treeView_SyncShare.Nodes[0].Nodes.Clear();
                        selectNodeShareFile = rootNodeShareFile;
                        nodeData = selectNodeShareFile;
                    }
                    //然后添加
                    foreach (NorsarelFileInfo fileInfo in fileInfoList)
                    {
                        //添加目录节点
                        if (fileInfo.FileType == 0)
                        {
                            TreeNode node = new TreeNode(fileInfo.FileName);
                            node.Tag = fileInfo;
                            node.ImageIndex = 0;
                            node.SelectedImageIndex = 0;
                            nodeData.Nodes.Add(node);
                            if (!string.IsNullOrEmpty(newFoldId) && string.Equals(newFoldId, fileInfo.Id))
                            {
                                nodeData = selectNodeShareFile;
                                this.treeView_SyncShare.SelectedNode = node;
                                newFoldId = "";
                            }
                        }
                        else if (fileInfo.FileType == 1)
                        {
                            TreeNode node = new TreeNode(fileInfo.FileName);
                            node.Tag = fileInfo;
                            node.ImageIndex = Util.GetFileIconId(fileInfo.FileName);
                            node.SelectedImageIndex = Util.GetFileIconId(fileInfo.FileName);
                            nodeData.Nodes.Add(node);
                        }
                    }
                    selectNodeShareFile.Expand();


                }
            }
        }

        /// <summary>
        /// Maps one listing entry to NorsarelFileInfo. fileType is set only when the key is
        /// present. An empty or missing size becomes 0 before Convert.ToInt64, so a missing size
        /// does not throw.
        /// </summary>
        private NorsarelFileInfo parseFileObject(JObject jobj)
        {
            JObject jsonObject = jobj;

            NorsarelFileInfo fileInfo = new NorsarelFileInfo();
            fileInfo.Id = Util.objToString(jsonObject["id"]);
            fileInfo.ParentId = Util.objToString(jsonObject["parentId"]);
            fileInfo.OwnerType = Util.objToString(jsonObject["ownerType"]);
            fileInfo.OwnerId = Util.objToString(jsonObject["ownerId"]);
            if (jsonObject["fileType"] != null)
            {
                fileInfo.FileType = Convert.ToInt32(Util.objToString(jsonObject["fileType"]));
            }
            // The FFT folder list returns the display name under "name", while the other listings
            // use "fileName". Both actionType branches make the same choice.
            if (actionType == 115)
            {
                if (IsFFTFileTab())
                {
                    fileInfo.FileName = Util.objToString(jsonObject["name"]);
                }
                else
                {
                    fileInfo.FileName = Util.objToString(jsonObject["fileName"]);
                }
            }
            else
            {
                if (IsFFTFileTab())
                {
                    fileInfo.FileName = Util.objToString(jsonObject["name"]);
                }
                else
                {
                    fileInfo.FileName = Util.objToString(jsonObject["fileName"]);
                }
            }

            fileInfo.NorsarelFileName = Util.objToString(jsonObject["norsarelFileName"]);
            fileInfo.FileSize = Convert.ToInt64(string.IsNullOrEmpty(Util.objToString(jsonObject["size"])) ? "0" : Util.objToString(jsonObject["size"]));
            fileInfo.Hash = Util.objToString(jsonObject["hash"]);
            fileInfo.Ctime = Util.objToString(jsonObject["ctime"]);
            fileInfo.Mtime = Util.objToString(jsonObject["mtime"]);
            return fileInfo;
        }

        /// <summary>
        /// 处理移动文件夹或者文件对话框加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MoveCopyDialog_Load(object sender, EventArgs e)
        {
            //加载文件目录树
            rootNodeCloudFile = this.treeView_cloudfile.Nodes[0];
            // Root and pending nodes must be bound before the first RequestFileList, because
            // UpdateFileTreeView writes under the pending node. The initial request lists
            // whichever tab is selected after the constructor's pruning.
            selectNodeCloudFile = rootNodeCloudFile;

            rootNodeSafeFile = this.treeView_safefile.Nodes[0];
            selectNodeSafeFile = rootNodeSafeFile;

            rootNodeFFTFile = this.treeView_FFT.Nodes[0];
            selectNodeFFTFile = rootNodeFFTFile;

            rootNodeShareFile = this.treeView_SyncShare.Nodes[0];
            selectNodeShareFile = rootNodeShareFile;

            rootNodeEplibFile = this.treeView_eplib.Nodes[0];
            selectNodeEplibFile = rootNodeEplibFile;

            this.RequestFileList("");

        }

        /// <summary>
        /// 处理树目录双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeView_cloudfile_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            //获取选择的节点
            this.selectNodeCloudFile = this.treeView_cloudfile.SelectedNode;

            //如果节点为空，或者节点的子节点不为空
            if (this.selectNodeCloudFile != null && selectNodeCloudFile.GetNodeCount(true) == 0)
            {
                //获取节点文件对象
                NorsarelFileInfo fileInfo = selectNodeCloudFile.Tag as NorsarelFileInfo;
                // Only a node with no loaded descendants is fetched, so each folder is loaded
                // once. A folder whose listing came back empty is requested again on the next
                // double-click.
                if (fileInfo != null && fileInfo.IsFold())
                {
                    //发送网络数据，请求子节点目录
                    RequestFileList(fileInfo.Id);
                }
            }
        }

        /// <summary>
        /// 处理树目录双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeView_safefile_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            //获取选择的节点
            this.selectNodeSafeFile = this.treeView_safefile.SelectedNode;

            //如果节点为空，或者节点的子节点不为空
            if (this.selectNodeSafeFile != null && selectNodeSafeFile.GetNodeCount(true) == 0)
            {
                //获取节点文件对象
                NorsarelFileInfo fileInfo = selectNodeSafeFile.Tag as NorsarelFileInfo;
                if (fileInfo != null && fileInfo.IsFold())
                {
                    //发送网络数据，请求子节点目录
                    RequestFileList(fileInfo.Id);
                }
            }
        }

        /// <summary>
        /// Same login path as pressing Enter in the password box.
        /// </summary>
        private void btnPwdOK_Click(object sender, EventArgs e)
        {
            RequestLoginSafeBox(textBox_pwd.Text);
        }

        /// <summary>
        /// 文件移动请求
        /// </summary>
        private void RequestMoveFile()
        {
            // In safe-box workspaces a locked safe box stops the move. The dialog closes with
            // Cancel, and DlgCallback is still notified, with OK.
            if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.SAFE_BOX_MY_LABEL || Program.MainController.CurrentWorkspace == WorkSpaceEnum.SAFE_BOX_MY_DOCUMENT)
            {
                if (Program.UI.MainForm.MainMenubar.MenuSafeBox.IsLocked())
                {
                    this.DialogResult = DialogResult.Cancel;
                    this.Close();
                    if (DlgCallback != null)
                    {
                        DlgCallback.DialogCallback(DialogType, DialogResult.OK, GetTags());
                    }
                    return;
                }
            }

            // url starts as the base address and each tab branch appends its endpoint. Fields go
            // in postData, which is sent as the body of type-7 request at the end.
            string url = Program.UI.BasicUrl;
            string postData = "";

            //如果当前tab是我的云盘
            if (IsCloudFileTab())
            {
                //获取选择节点
                selectNodeCloudFile = this.treeView_cloudfile.SelectedNode;
                if (selectNodeCloudFile == null)
                {
                    return;
                }

                //获取选择节点的文件对象
                NorsarelFileInfo fileInfo = selectNodeCloudFile.Tag as NorsarelFileInfo;

                string newParentId = "";
                // Substring(4) drops the four-character root text, so FullPath "全部文件\A\B" becomes
                // "工作云盘\A\B". The root node has no tag, which leaves newParentId "" for a move to
                // the top level.
                string parentPath = "工作云盘" + selectNodeCloudFile.FullPath.Substring(4);
                if (fileInfo != null)
                {
                    newParentId = fileInfo.Id;
                }

                //如果是企业库文件移出-移出到个人
                if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.ENTERPRISE_LIB_FILE_LIST)
                {
                    url = url + "/company/moveOutCompanyFile?ownerId=" + Program.MainController.UserInfo.UserId
                        + "&ownerType=0" + Util.GetUserMustIds(Program.MainController.UserInfo);
                    postData = "&fromNodeId="+ selectFileNodeIdIds + "&toId=" + newParentId;
                    NetRequestTask task = new NetRequestTask(8, this);
                    task.Execute(url, postData, true);
                    return;
                }
                //共享中心点击查看目录
                else if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE || Program.MainController.CurrentWorkspace == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER)
                {
                    url = url + "/fileShare/move?ownerId=" + Program.MainController.UserInfo.UserId
                        + "&ownerType=0" + Util.GetUserMustIds(Program.MainController.UserInfo);
                    postData = "&fromid=" + selectFileIds + "&toid=" + newParentId +
                        "&sourcePath="+sourcePath+"&parentPath="+parentPath + "&sourceShareId=" + shareId;
                }
                else
                {
                    url = url + "/personalcontrol/move?ownerId=" + Program.MainController.UserInfo.UserId
                    + "&ownerType=0" + Util.GetUserMustIds(Program.MainController.UserInfo);
                    postData = "&fromid=" + selectFileIds + "&toid=" + newParentId +
                        "&sourcePath=" + sourcePath + "&parentPath=" + parentPath;
                }
                
            }
            else if (IsEpLibTab())
            {
                //获取选择节点
                selectNodeEplibFile = this.treeView_eplib.SelectedNode;
                if (selectNodeEplibFile == null)
                {
                    return;
                }
                //获取选择节点的文件对象
                object fileInfoTag = selectNodeEplibFile.Tag;
                string nodeId = "";
                string parentPath = selectNodeEplibFile.FullPath;
                bool permission = false;
                // E-library nodes are tagged either EpLibData (library roots) or NorsarelFileInfo
                // (folders). Both supply a nodeId and a permission string, and upload permission
                // is required before anything is sent.
                if (fileInfoTag is EpLibData)
                {
                    EpLibData fileInfo = fileInfoTag as EpLibData;
                    nodeId = fileInfo.libNodeId;
                    permission = MenuEpLibFile.GetPermission(fileInfo.rootPermission, PermissonIndex.PermissonUpload);
                }
                else
                {
                    NorsarelFileInfo fileInfo = fileInfoTag as NorsarelFileInfo;

                    if (fileInfo != null)
                    {
                        nodeId = fileInfo.GetStringValueOfJson("nodeId");
                        permission = MenuEpLibFile.GetPermission(fileInfo.GetStringValueOfJson("permission"), PermissonIndex.PermissonUpload);
                    }
                }
                if (!permission)
                {
                    Util.ShowMessageBox("该节点没有操作权限！", MyMessageBoxIcon.OperationFailed, null);
                    return;
                }
                // With node ids available inside the enterprise library, the move is
                // library-to-library; otherwise plain file ids are moved into the chosen node.
                if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.ENTERPRISE_LIB_FILE_LIST && !string.IsNullOrEmpty(selectFileNodeIdIds))
                {
                    url = url + "/company/moveCompanyToCompany?ownerId=" + Program.MainController.UserInfo.UserId
                        + "&ownerType=1" + Util.GetUserMustIds(Program.MainController.UserInfo) +
                        "&topName=&sourcePath=" + sourcePath + "&parentPath=" + parentPath;
                    postData = "&fromNodeId=" + selectFileNodeIdIds + "&toNodeId=" + nodeId;
                }
                else
                {
                    url = url + "/company/moveEnterCompanyFile?ownerId=" + Program.MainController.UserInfo.UserId
                        + "&ownerType=1" + Util.GetUserMustIds(Program.MainController.UserInfo) +
                        "&topName=&sourcePath=" + sourcePath + "&parentPath=" + parentPath;
                    postData = "&fromId=" + selectFileIds + "&toNodeId=" + nodeId;
                }
            }

            //如果当前tab是我的安全文柜
            if (IsSafeFileTab())
            {
                //获取选择节点
                selectNodeSafeFile = this.treeView_safefile.SelectedNode;
                if (selectNodeSafeFile == null)
                {
                    return;
                }

                //获取选择节点的文件对象
                NorsarelFileInfo fileInfo = selectNodeSafeFile.Tag as NorsarelFileInfo;

                string newParentId = "";
                // Same root-stripping as the cloud tab, with the safe-box label as prefix.
                string parentPath = "安全文柜" + selectNodeSafeFile.FullPath.Substring(4);
                if (fileInfo != null)
                {
                    newParentId = fileInfo.Id;
                }

                //如果是企业库文件移出-移出到个人
                if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.ENTERPRISE_LIB_FILE_LIST)
                {
                    url = url + "/company/moveOutCompanyFile?ownerId=" + Program.MainController.UserInfo.UserId
                           + "&ownerType=3" + Util.GetUserMustIds(Program.MainController.UserInfo);
                    postData = "&fromNodeId=" + selectFileNodeIdIds + "&toId=" + newParentId;
                    NetRequestTask task = new NetRequestTask(8, this);
                    task.Execute(url, postData, true);
                    return;
                }
                //共享中心 - 安全文柜跳转过来
                else if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE)
                {
                    url = url + "/fileShare/move?ownerId=" + Program.MainController.UserInfo.UserId
                            + "&ownerType=3" + Util.GetUserMustIds(Program.MainController.UserInfo);
                    postData = "&fromid=" + selectFileIds + "&toid=" + newParentId +
                        "&sourcePath=" + sourcePath + "&parentPath=" + parentPath + "&shareId=" + shareId;
                }
                else
                {
                    url = url + "/secretCabFile/moveSecretCab?&secretType=1&ownerType="
                    + "3" + Util.GetUserMustIds(Program.MainController.UserInfo);

                    postData = "&fromId=" + selectFileIds + "&toId=" + newParentId +
                        "&sourcePath=" + sourcePath + "&parentPath=" + parentPath;
                }
                
            }
            else if (IsFFTFileTab())
            {

                //获取选择节点
                selectNodeFFTFile = this.treeView_FFT.SelectedNode;
                if (selectNodeFFTFile == null)
                {
                    return;
                }
                // A node without a tag is the FFT root, which is not a real destination, so a
                // specific FFT must be chosen.
                if (selectNodeFFTFile.Tag == null)
                {
                    Util.ShowMessageBox("移动文件到快传FFT,必须选择一个具体FFT.", MyMessageBoxIcon.OperationFailed,this);
                    return;
                }
                //获取选择节点的文件对象
                string newFoldId = "";
                string parentPath = "快传FFT" + selectNodeFFTFile.FullPath.Substring(4);
                NorsarelFileInfo fileInfo = selectNodeFFTFile.Tag as NorsarelFileInfo;
                if (fileInfo != null)
                {
                    newFoldId = fileInfo.Id;
                }
                //如果是企业库文件移出-移出到个人
                if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.ENTERPRISE_LIB_FILE_LIST)
                {
                    url = url + "/company/moveOutCompanyFile?ownerId=" + Program.MainController.UserInfo.UserId
                    + "&ownerType=6" + Util.GetUserMustIds(Program.MainController.UserInfo);
                    postData = "&fromNodeId="+ selectFileNodeIdIds + "&toId=" + newFoldId;
                }
                else
                {
                    url = url + "/personalcontrol/move?ownerId=" + Program.MainController.UserInfo.UserId
                    + "&ownerType=6" + Util.GetUserMustIds(Program.MainController.UserInfo);
                    postData = "&fromid=" + selectFileIds + "&toid=" + newFoldId +
                        "&sourcePath=" + sourcePath + "&parentPath=" + parentPath;
                }
                
            }
            else if (IsSyncShareTab())
            {
                //获取选择节点
                selectNodeShareFile = this.treeView_SyncShare.SelectedNode;
                if (selectNodeShareFile == null)
                {
                    return;
                }
                // The shared-cloud root likewise has no tag and cannot be a destination.
                if (selectNodeShareFile.Tag == null)
                {
                    Util.ShowMessageBox("移动文件到共享同步,必须选择一个具体文件夹.", MyMessageBoxIcon.OperationFailed,this);
                    return;
                }
                string newFoldId = "";
                string parentPath = "共享云库" + selectNodeShareFile.FullPath.Substring(4);
                NorsarelFileInfo fileInfo = selectNodeShareFile.Tag as NorsarelFileInfo;
                string folderShareId = string.Empty;
                if (fileInfo != null)
                {
                    newFoldId = fileInfo.Id;
                    // The destination folder's own shareId is sent, so the server knows which
                    // share the target belongs to.
                    folderShareId = fileInfo.GetStringValueOfJson("shareId");
                }
                //如果是企业库文件移出-移出到个人
                WorkSpaceEnum ws = Program.MainController.CurrentWorkspace;
                if (ws == WorkSpaceEnum.ENTERPRISE_LIB_FILE_LIST && !string.IsNullOrEmpty(selectFileNodeIdIds))
                {
                    url = url + "/company/moveOutCompanyFile?ownerId=" + Program.MainController.UserInfo.UserId
                   + "&ownerType=8" + Util.GetUserMustIds(Program.MainController.UserInfo);
                    postData = "&fromNodeId="+selectFileNodeIdIds+"&toId="+ newFoldId +
                        "&sourcePath=" + sourcePath + "&parentPath=" + parentPath + "&shareId=" + folderShareId;
                }
                else
                {
                    url = url + "/fileShare/move?ownerId=" + Program.MainController.UserInfo.UserId
                        + "&ownerType=8" + Util.GetUserMustIds(Program.MainController.UserInfo);
                    postData = "&fromid=" + selectFileIds + "&toid=" + newFoldId +
                        "&sourcePath=" + sourcePath + "&parentPath=" + parentPath + "&shareId=" + folderShareId;
                }
                    
                //共享中心点击查看目录
                if (ws == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER || ws == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE)
                {
                    // From the share center, the caller's source share id is appended after
                    // whichever endpoint was chosen above.
                    postData = postData + "&sourceShareId=" + shareId;
                }
                
            }
            if (!string.IsNullOrEmpty(url))
            {
                // OK stays disabled until NetCallback's delayed thread re-enables it, so a double
                // click cannot send the move twice within that window.
                this.btnOK.Enabled = false;
                NetRequestTask task = new NetRequestTask(7, this);
                task.Execute(url, postData, true);
            }
        }

        /// <summary>
        /// 获取选择的文件集合
        /// </summary>
        /// <returns></returns>
        public List<NorsarelFileInfo> GetSelectFiles()
        {
            // Collects file entries from the cloud tree. Top-level nodes are inspected, folders
            // and untagged nodes (such as the root) are descended through GetNode, and only nodes
            // whose FileType is not 0 are returned.
            List<NorsarelFileInfo> selectCollection = new List<NorsarelFileInfo>();
            foreach (TreeNode node in this.treeView_cloudfile.Nodes)
            {
                NorsarelFileInfo fileInfo = node.Tag as NorsarelFileInfo;
                if (fileInfo != null)
                {
                    if (fileInfo.FileType == 0)
                    {
                        GetNode(node, selectCollection);
                    }
                    else
                    {
                        selectCollection.Add(fileInfo);
                    }
                }
                else
                {
                    GetNode(node, selectCollection);
                }

            }
            return selectCollection;
        }

        /// <summary>
        /// Recursive helper for GetSelectFiles. A node without children adds nothing; folders and
        /// untagged nodes are walked and every other tagged node is added.
        /// </summary>
        private void GetNode(TreeNode node, List<NorsarelFileInfo> selectCollection)
        {
            if (node.Nodes.Count == 0)
            {
                return;
            }
            foreach (TreeNode childNode in node.Nodes)
            {
                NorsarelFileInfo fileInfo = childNode.Tag as NorsarelFileInfo;
                if (fileInfo != null)
                {
                    if (fileInfo.FileType == 0)
                    {
                        GetNode(childNode, selectCollection);
                    }
                    else
                    {
                        selectCollection.Add(fileInfo);
                    }
                }
                else
                {
                    GetNode(childNode, selectCollection);
                }

            }
        }

        /// <summary>
        /// 文档出库
        /// </summary>
        private void RequestOutlib()
        {
            // Extraction target: the node selected in the cloud, safe-box or FFT tab is kept in
            // selectNodeCloudFile whichever tab it came from. Any other tab returns without a
            // message.
            string url = Program.UI.BasicUrl;
            string postData = "";

            //如果当前tab是我的云盘
            if (IsCloudFileTab())
            {
                //获取选择节点
                selectNodeCloudFile = this.treeView_cloudfile.SelectedNode;
            }
            else if (IsSafeFileTab())
            { //如果当前tab是我的安全文柜
                //获取选择节点
                selectNodeCloudFile = this.treeView_safefile.SelectedNode;

            }else if (IsFFTFileTab())
            {
                //获取选择节点
                selectNodeFFTFile = this.treeView_FFT.SelectedNode;
                // FFT needs a specific FFT; the untagged root or no selection is refused with a
                // message.
                if (selectNodeFFTFile == null ||selectNodeFFTFile.Tag == null)
                {
                    Util.ShowMessageBox("提取文件到快传FFT,必须选择一个具体FFT.", MyMessageBoxIcon.OperationFailed, this);
                    return;
                }
                selectNodeCloudFile = this.treeView_FFT.SelectedNode;
            }
            else
            {
                return;
            }
            if (selectNodeCloudFile == null)
            {
                return;
            }
            //获取选择节点的文件对象
            NorsarelFileInfo fileInfo = selectNodeCloudFile.Tag as NorsarelFileInfo;
            // The target folder's id goes out as toId and its bare FileName as parentPath. The
            // untagged root leaves both "".
            string newFilePath = "";
            string parentPath = "";
            if (fileInfo != null)
            {
                newFilePath = fileInfo.Id;
                parentPath = fileInfo.FileName;
            }
            // ownerType tells the server which area receives the document: "0" for the cloud, "3"
            // for the safe box, "6" for FFT.
            string ownerType = "0";
            if (IsSafeFileTab())
            {
                ownerType = "3";
            }else if (IsFFTFileTab())
            {
                ownerType = "6";
            }
                url = url + "/company/updateCompanyApproval?ownerId=" + Program.MainController.UserInfo.UserId
                            + "&ownerType=" + ownerType + Util.GetUserMustIds(Program.MainController.UserInfo) +
                            "&topName=&sourcePath=" + sourcePath + "&parentPath=" + parentPath;
                postData = "&id=" + selectFileIds + "&toId=" + newFilePath;

            this.btnOK.Enabled = false;
            // Sent as type 8, so NetCallback's close-on-success branch handles it like a copy.
            NetRequestTask task = new NetRequestTask(8, this);
            task.Execute(url, postData, true);
        }

        /// <summary>
        /// 处理文件拷贝请求
        /// </summary>
        private void RequestCopyFile()
        {
            //如果工作区类型为安全文柜-我的档案
            if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.SAFE_BOX_MY_LABEL || Program.MainController.CurrentWorkspace == WorkSpaceEnum.SAFE_BOX_MY_DOCUMENT)
            {
                // Unlike a move, a copy blocked by a locked safe box closes with Cancel and does
                // not notify DlgCallback.
                if (Program.UI.MainForm.MainMenubar.MenuSafeBox.IsLocked())
                {
                    this.DialogResult = DialogResult.Cancel;
                    this.Close();
                    return;
                }
            }

            string url = Program.UI.BasicUrl;
            string postData = "";

            //如果当前tab是我的云盘
            if (IsCloudFileTab())
            {
                //获取选择节点
                selectNodeCloudFile = this.treeView_cloudfile.SelectedNode;
                if (selectNodeCloudFile == null)
                {
                    return;
                }

                //获取选择节点的文件对象
                NorsarelFileInfo fileInfo = selectNodeCloudFile.Tag as NorsarelFileInfo;
                string newFoldId = "";
                // Same root-stripping as in RequestMoveFile: "全部文件\A" becomes "工作云盘\A".
                string parentPath = "工作云盘" + selectNodeCloudFile.FullPath.Substring(4);
                if (fileInfo != null)
                {
                    newFoldId = fileInfo.Id;
                }

                // The copy endpoint depends on where the source lives: a cooperation list, the
                // enterprise library, the share center, or personal files.
                if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.COOPERATION_FILE_LIST)
                {
                    url = url + "/cooperation/copyCoopFile?ownerId=" + Program.MainController.UserInfo.UserId
                            + "&ownerType=0" + Util.GetUserMustIds(Program.MainController.UserInfo) +
                            "&sourcePath=" + sourcePath + "&parentPath=" + parentPath;
                    postData = "&fileIds=" + selectFileIds + "&targetFileId=" + newFoldId;
                }
                else if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.ENTERPRISE_LIB_FILE_LIST)
                {
                    url = url + "/company/copyCompanyFile?ownerId=" + Program.MainController.UserInfo.UserId
                            + "&ownerType=0" + Util.GetUserMustIds(Program.MainController.UserInfo) +
                            "&topName=&sourcePath=" + sourcePath + "&parentPath=" + parentPath;
                    postData = "&fromId=" + selectFileIds + "&toNodeId=" + newFoldId;
                }
                //共享中心-跳过来
                else if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE)
                {
                    url = url + "/fileShare/copy?ownerId=" + Program.MainController.UserInfo.UserId
                        + "&ownerType=0" + Util.GetUserMustIds(Program.MainController.UserInfo);
                    postData = "&fromid=" + selectFileIds + "&toid=" + newFoldId +
                        "&sourcePath=" + sourcePath + "&parentPath=" + parentPath + "&shareId=";
                } else
                {
                    url = url + "/personalcontrol/copy?ownerId=" + Program.MainController.UserInfo.UserId
                    + "&ownerType=0" + Util.GetUserMustIds(Program.MainController.UserInfo) +
                        "&sourcePath=" + sourcePath + "&parentPath=" + parentPath;
                    postData = "&fromid=" + selectFileIds + "&toid=" + newFoldId;
                }

                // Records the destination for the caller before the request is sent, so it is set
                // even if the copy later fails.
                TargetId = newFoldId;

            }
            else if (IsSafeFileTab())
            { //如果当前tab是我的安全文柜
                //获取选择节点
                selectNodeSafeFile = this.treeView_safefile.SelectedNode;
                if (selectNodeSafeFile == null)
                {
                    return;
                }

                //获取选择节点的文件对象
                NorsarelFileInfo fileInfo = selectNodeSafeFile.Tag as NorsarelFileInfo;
                string newFoldId = "";
                string parentPath = "安全文柜" + selectNodeSafeFile.FullPath.Substring(4);
                if (fileInfo != null)
                {
                    newFoldId = fileInfo.Id;
                }

                if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.COOPERATION_FILE_LIST)
                {
                    url = url + "/cooperation/copyCoopFile?ownerId=" + Program.MainController.UserInfo.UserId
                            + "&ownerType=3" + Util.GetUserMustIds(Program.MainController.UserInfo) +
                            "&sourcePath=" + sourcePath + "&parentPath=" + parentPath;
                    postData = "&fileIds=" + selectFileIds + "&targetFileId=" + newFoldId;
                }
                else if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.ENTERPRISE_LIB_FILE_LIST)
                {
                    url = url + "/company/copyCompanyFile?ownerId=" + Program.MainController.UserInfo.UserId
                            + "&ownerType=3" + Util.GetUserMustIds(Program.MainController.UserInfo) +
                            "&topName=&sourcePath=" + sourcePath + "&parentPath=" + parentPath;
                    postData = "&fromId=" + selectFileIds + "&toNodeId=" + newFoldId;
                }
                else
                {
                    url = url + "/secretCabFile/copySecretCab?&ownerType=" + "3"+"&secretType=1"
                    + Util.GetUserMustIds(Program.MainController.UserInfo) +
                        "&sourcePath=" + sourcePath + "&parentPath=" + parentPath;
                    postData = "&fromId=" + selectFileIds + "&toId=" + newFoldId;
                }

                TargetId = newFoldId;

            }
            else if (IsFFTFileTab())
            {

                //获取选择节点
                selectNodeFFTFile = this.treeView_FFT.SelectedNode;
                if (selectNodeFFTFile == null)
                {
                    return;
                }
                // The FFT root carries no tag and is refused as a copy target.
                if (selectNodeFFTFile.Tag == null)
                {
                    Util.ShowMessageBox("复制文件到快传FFT,必须选择一个具体FFT.", MyMessageBoxIcon.OperationFailed, this);
                    return;
                }
                string newFoldId = "";
                string parentPath = "文件传送" + selectNodeFFTFile.FullPath.Substring(4);
                //获取选择节点的文件对象
                NorsarelFileInfo fileInfo = selectNodeFFTFile.Tag as NorsarelFileInfo;
                if (fileInfo != null)
                {
                    newFoldId = fileInfo.Id;
                }
                if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.ENTERPRISE_LIB_FILE_LIST)
                {
                    url = url + "/company/copyCompanyFile?ownerId=" + Program.MainController.UserInfo.UserId
                                + "&ownerType=6" + Util.GetUserMustIds(Program.MainController.UserInfo) +
                            "&topName=&sourcePath=" + sourcePath + "&parentPath=" + parentPath;
                    postData = "&fromId=" + selectFileIds + "&toNodeId=" + newFoldId;
                }
                else if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE)
                {
                    // A local shareId, taken from ShareFile, is used here and hides the ShareId
                    // field.
                    string shareId = "";
                    if (shareFile != null) {
                        shareId = shareFile.GetStringValueOfJson("shareId");
                    }
                    url = url + "/fileShare/copy?ownerId=" + Program.MainController.UserInfo.UserId
                        + "&ownerType=6" + Util.GetUserMustIds(Program.MainController.UserInfo);
                    postData = "&fromid=" + selectFileIds + "&toid=" + newFoldId +
                        "&sourcePath=" + sourcePath + "&parentPath=" + parentPath + "&shareId=" + shareId;
                }
                else
                {
                    url = url + "/personalcontrol/copy?ownerId=" + Program.MainController.UserInfo.UserId
                                + "&ownerType=6" + Util.GetUserMustIds(Program.MainController.UserInfo) +
                        "&sourcePath=" + sourcePath + "&parentPath=" + parentPath;
                    postData = "&fromid=" + selectFileIds + "&toid=" + newFoldId;
                }
               
                TargetId = newFoldId;
            }
            else if (IsEpLibTab())
            {
                //获取选择节点
                selectNodeEplibFile = this.treeView_eplib.SelectedNode;
                if (selectNodeEplibFile == null)
                {
                    return;
                }
                //获取选择节点的文件对象
                object fileInfoTag = selectNodeEplibFile.Tag;
                string nodeId = "";
                string parentPath = selectNodeEplibFile.FullPath;
                bool permission = false;
                if (fileInfoTag is EpLibData)
                {
                    EpLibData fileInfo = fileInfoTag as EpLibData;
                    nodeId = fileInfo.libNodeId;
                    permission = MenuEpLibFile.GetPermission(fileInfo.rootPermission, PermissonIndex.PermissonUpload);
                }
                else
                {
                    NorsarelFileInfo fileInfo = fileInfoTag as NorsarelFileInfo;

                    if (fileInfo != null)
                    {
                        nodeId = fileInfo.GetStringValueOfJson("nodeId");
                        permission = MenuEpLibFile.GetPermission(fileInfo.GetStringValueOfJson("permission"), PermissonIndex.PermissonUpload);
                    }
                }
                if (!permission)
                {
                    Util.ShowMessageBox("该节点没有操作权限！", MyMessageBoxIcon.OperationFailed, null);
                    return;
                }
                // E-library copies always go through copyCompanyFile with ownerType 1, after the
                // same upload-permission check as moves.
                url = url + "/company/copyCompanyFile?ownerId=" + Program.MainController.UserInfo.UserId
                                + "&ownerType=1" + Util.GetUserMustIds(Program.MainController.UserInfo) +
                            "&topName=&sourcePath=" + sourcePath + "&parentPath=" + parentPath;
                postData = "&fromId=" + selectFileIds + "&toNodeId=" + nodeId;
            }
            //如果当前tab是共享同步
            else if (IsSyncShareTab())
            {
                //获取选择节点
                selectNodeShareFile = this.treeView_SyncShare.SelectedNode;
                if (selectNodeShareFile == null)
                {
                    return;
                }
                if (selectNodeShareFile.Tag == null)
                {
                    Util.ShowMessageBox("复制文件到共享同步,必须选择一个具体文件夹.", MyMessageBoxIcon.OperationFailed,this);
                    return;
                }
                string newFoldId = "";
                string parentPath = "共享云库" + selectNodeShareFile.FullPath.Substring(4);
                //获取选择节点的文件对象
                NorsarelFileInfo fileInfo = selectNodeShareFile.Tag as NorsarelFileInfo;
                string shareId = string.Empty;
                if (fileInfo != null)
                {
                    newFoldId = fileInfo.Id;
                    // For a tagged shared folder, parentPath becomes just the folder's name,
                    // replacing the prefixed path built above.
                    parentPath = fileInfo.FileName;
                    shareId = fileInfo.GetStringValueOfJson("shareId");
                }
                WorkSpaceEnum ws = Program.MainController.CurrentWorkspace;
                if (ws == WorkSpaceEnum.ENTERPRISE_LIB_FILE_LIST)
                {
                    url = url + "/company/copyCompanyFile?ownerId=" + Program.MainController.UserInfo.UserId
                            + "&ownerType=8" + Util.GetUserMustIds(Program.MainController.UserInfo);
                    postData = "&fromId=" + selectFileIds + "&toNodeId=" + newFoldId +
                        "&sourcePath=" + sourcePath + "&parentPath=" + parentPath + "&shareId=" + shareId;
                }
                else
                {
                    url = url + "/fileShare/copy?ownerId=" + Program.MainController.UserInfo.UserId
                            + "&ownerType=8" + Util.GetUserMustIds(Program.MainController.UserInfo);
                    postData = "&fromid=" + selectFileIds + "&toid=" + newFoldId +
                        "&sourcePath=" + sourcePath + "&parentPath=" + parentPath + "&shareId=" + shareId;
                }

                   
            }
            // Every copy path, and any path that falls through, is sent as type 8 with btnOK
            // disabled.
            if (!string.IsNullOrEmpty(url))
            {
                this.btnOK.Enabled = false;
                NetRequestTask task = new NetRequestTask(8, this);
                task.Execute(url, postData, true);
            }
        }

        /// <summary>
        /// Must be called before a 241 or 245 submit, because IsSameTypeFile reads this name.
        /// </summary>
        public void SetSourceName(string sourceName) {
            this.sourceName = sourceName;
        }

        /// <summary>
        /// 协作文档提交
        /// </summary>
        private void SubmitCooperInterDoc()
        {
            // The replacement document can come from the cloud tree, the safe-box tree, or the
            // local list. fromType tells the server which: "0", "3" or "localFile".
            NorsarelFileInfo fileInfo = null;
            string fromType = "0";
            //工作云盘
            if (IsCloudFileTab()){
                fileInfo = ((TreeView)treeView_cloudfile).SelectedNode == null ? null : ((TreeView)treeView_cloudfile).SelectedNode.Tag as NorsarelFileInfo;
            }
            else if (IsSafeFileTab()) {//安全文柜
                fileInfo = treeView_safefile.SelectedNode == null ? null : treeView_safefile.SelectedNode.Tag as NorsarelFileInfo;
                fromType = "3";
            }else if (IsLocalFileTab() && flowLayoutPanel1.Controls.Count > 0) //本地文件
            {
                // The local list keeps the newest upload at index 0 (see NetCallback types 1/268),
                // so that is the file submitted.
                localFileItem file = (localFileItem)flowLayoutPanel1.Controls[0];
                fileInfo = file.FileInfo;
                if (fileInfo != null)
                {
                    // selectFileIds is overwritten with the uploaded file's id, so the oldFileId
                    // sent below is that same id.
                    selectFileIds = fileInfo.Id;
                    fromType = "localFile";
                }

            }

            // Nothing selected, a folder without a matching extension, or an extension that
            // differs from sourceName stops the submit with a message.
            if (fileInfo == null || !IsSameTypeFile(fileInfo.FileName, sourceName))
            {
                Util.ShowMessageBox("请选择与协作文档相同类型的文件进行提交", MyMessageBoxIcon.OperationFailed,this);
                return;
            }

            // sourcePath is sent as coopId and sourceName is URL-encoded as UTF-8. The response
            // comes back as type 241.
            string url = Program.UI.BasicUrl + "/cooperation/submitCooperInterDoc?editor=" + Program.MainController.UserInfo.UserId
                + "&fromType=" + fromType + "&oldFileId=" + selectFileIds + "&coopId=" + sourcePath + "&sourceName="
                + Util.UrlEncodeUTF8(sourceName) + "&fileId=" + fileInfo.Id + Util.GetUserMustIds(Program.MainController.UserInfo);

            this.btnOK.Enabled = false;
            NetRequestTask task = new NetRequestTask(241, this);
            task.Execute(url, true);
        }

        /// <summary>
        /// 企业文档库提取
        /// </summary>
        private void SubmitDocByIntegertor()
        {
            // Same selection and checks as SubmitCooperInterDoc, sent to the integrator endpoint
            // with the user as "integeration" and answered as type 245.
            NorsarelFileInfo fileInfo = null;
            string fromType = "0";
            //工作云盘
            if (IsCloudFileTab())
            {
                fileInfo = ((TreeView)treeView_cloudfile).SelectedNode == null ? null : ((TreeView)treeView_cloudfile).SelectedNode.Tag as NorsarelFileInfo;
            }
            else if (IsSafeFileTab())
            {//安全文柜
                fileInfo = treeView_safefile.SelectedNode == null ? null : treeView_safefile.SelectedNode.Tag as NorsarelFileInfo;
                fromType = "3";
            }
            else if (IsLocalFileTab() && flowLayoutPanel1.Controls.Count > 0) //本地文件
            {
                localFileItem file = (localFileItem)flowLayoutPanel1.Controls[0];
                fileInfo = file.FileInfo;
                if (fileInfo != null)
                {
                    selectFileIds = fileInfo.Id;
                    fromType = "localFile";
                }
            }

            if (fileInfo == null || !IsSameTypeFile(fileInfo.FileName, sourceName))
            {
                Util.ShowMessageBox("请选择与协作文档相同类型的文件进行提交", MyMessageBoxIcon.OperationFailed, this);
                return;
            }

            string url = Program.UI.BasicUrl + "/cooperation/submitdocbyintegertor?integeration=" + Program.MainController.UserInfo.UserId
                + "&fromType=" + fromType + "&oldFileId=" + selectFileIds + "&coopId=" + sourcePath + "&sourceName="
                + Util.UrlEncodeUTF8(sourceName) + "&fileId=" + fileInfo.Id + Util.GetUserMustIds(Program.MainController.UserInfo);

            this.btnOK.Enabled = false;
            NetRequestTask task = new NetRequestTask(245, this);
            task.Execute(url, true);
        }

        /// <summary>
        /// 是否是相同后缀名文件
        /// </summary>
        /// <param name="fileName1"></param>
        /// <param name="fileName2"></param>
        /// <returns></returns>
        private bool IsSameTypeFile(string fileName1,string fileName2)
        {
            // The extension is taken from the first name's last dot. "a.docx" with "b.docx" gives
            // ".docx" and true. "a.doc" with "b.docx" is false, because "b.docx" does not end with
            // ".doc". A name with no dot is always false.
            int lastIndex1 = fileName1.LastIndexOf(".");
            int lastIndex2 = fileName2.LastIndexOf(".");
            if (lastIndex1 >= 0 && lastIndex2 >= 0)
            {
                string fileLabel = fileName1.Substring(lastIndex1, fileName1.Length - lastIndex1);
                if (fileName2.EndsWith(fileLabel))
                {
                    return true;
                }
            }
            return false;
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// 下载到本地
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void downloadToLocal_Click(object sender, EventArgs e)
        {
            // Closes with OK without sending anything; ContinueActionType 1 tells the caller to
            // download instead.
            this.continueActionType = 1;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// 添加附件
        /// </summary>
        private void CreateFileAttachment()
        {
            // Attachments come from the multi-selection of the cloud or shared-cloud tree. Local
            // files were already uploaded against the host file by OpenFileDialogThreadHandle, so
            // that tab just closes with OK.
            List<NorsarelFileInfo> selectedFiles = new List<NorsarelFileInfo>();
            if (this.IsCloudFileTab())
            {
                foreach (TreeNode node in treeView_cloudfile.SelectedNodes)
                {
                    selectedFiles.Add(node.Tag as NorsarelFileInfo);
                }
            }
            else if (IsSyncShareTab())
            {
                foreach (TreeNode node in treeView_SyncShare.SelectedNodes)
                {
                    selectedFiles.Add(node.Tag as NorsarelFileInfo);
                }
            }
            else if (this.IsLocalFileTab()&& flowLayoutPanel1.Controls.Count > 0)
            {
                Program.MainController.FileViewModel.UpdateView();
                //处理成功，返回OK
                this.DialogResult = DialogResult.OK;
                this.Close();

                if (DlgCallback != null)
                {
                    DlgCallback.DialogCallback(DialogType, DialogResult.OK, GetTags());

                }
                return;
            }
            // An empty selection is refused before building the id list.
            if (selectedFiles.Count < 1)
            {
                Util.ShowMessageBox("请选择需要提交的文件", MyMessageBoxIcon.OperationFailed, this);
                return;
            }
            string fileIds = "";
            for (int i = 0; i < selectedFiles.Count; i++)
            {
                // Folders and null tags are skipped; an all-folder selection therefore leaves
                // fileIds empty and is refused below.
                if(selectedFiles[i] != null && selectedFiles[i].IsFile())
                    fileIds = fileIds + selectedFiles[i].Id + ",";
            }
            if (string.IsNullOrEmpty(fileIds))
            {
                Util.ShowMessageBox("请选择文件", MyMessageBoxIcon.OperationFailed, this);
                return;
            }
            // The loop leaves a trailing comma: ids f1 and f2 give "f1,f2," and then "f1,f2".
            if (fileIds.EndsWith(",")) {
                fileIds = fileIds.Substring(0, fileIds.Length - 1);
            }
            // File ids go in the query string. The host file (selectFileIds) and the version and
            // replace flags go in the body, and the response is type 256.
            string url = Program.UI.BasicUrl + "/company/createFileAttachment?fileIds=" + fileIds + "&parentPath=" + sourcePath + Util.GetUserMustIds(Program.MainController.UserInfo);
            string postData = "&hostFileId=" + selectFileIds + "&needCreateVersion=true" +
                "&needReplace=true&size=0&type=0";

            this.btnOK.Enabled = false;
            NetRequestTask task = new NetRequestTask(256, this);
            task.Execute(url, postData, true);
         
        }

        private void mybtn_New_Click(object sender, EventArgs e)
        {
            
            // objs[1] and the first InputDialog tag carry a code for the target area: 0 cloud, 1
            // safe box, 2 FFT, 3 shared cloud, 4 e-library. DialogCallback reads the tags back to
            // create the folder in the right place.
            WorkSpaceEnum ws = Program.MainController.CurrentWorkspace;
            object[] objs = new object[] { new NorsarelFileInfo(), 0 };
            NorsarelFileInfo fileInfo = new NorsarelFileInfo();
            //我的网盘工作空间不做文件夹新建
            if (this.IsCloudFileTab())
            {
                selectNodeCloudFile = this.treeView_cloudfile.SelectedNode;
                objs[1] = 0;
                // In the cloud or safe box, with no tagged node selected, the folder goes in the
                // root: the pending node is set to the root and the parent id tag is "".
                if (selectNodeCloudFile != null && selectNodeCloudFile.Tag != null)
                {
                    fileInfo = selectNodeCloudFile.Tag as NorsarelFileInfo;
                    this.selTreeNodes = fileInfo.Id;
                    objs[0] = fileInfo;
                    Program.MainController.DoAction(21, objs);
                    string defaultText = string.Empty;
                    defaultText = "新建文件夹";
                    InputDialog dlg = new InputDialog();
                    dlg.Text = "请输入文件名称";
                    dlg.SetDefaultText(defaultText, 0, 5);
                    dlg.DlgCallback = this;
                    dlg.DialogType = 20;
                    dlg.SetTags(0, selTreeNodes);
                    dlg.ShowOnScreenCenter(this);
                }
                else
                {
                    selectNodeCloudFile = this.treeView_cloudfile.Nodes[0];

                    Program.MainController.DoAction(21, objs);
                    string defaultText = string.Empty;
                    defaultText = "新建文件夹";
                    InputDialog dlg = new InputDialog();
                    dlg.Text = "请输入文件名称";
                    dlg.SetDefaultText(defaultText, 0, 5);
                    dlg.DlgCallback = this;
                    dlg.DialogType = 20;
                    dlg.SetTags(0, "");
                    dlg.ShowOnScreenCenter(this);
                }
            }
            else if (IsSyncShareTab())
            {
                // The shared cloud and the e-library need a real folder; their third tag carries
                // the shareId or nodeId that DialogCallback forwards to NewFolder.
                objs[1] = 3;
                selectNodeShareFile = this.treeView_SyncShare.SelectedNode;
                //不再根节点上创建文件夹
                if (selectNodeShareFile != null && selectNodeShareFile.Tag != null)
                {

                    fileInfo = selectNodeShareFile.Tag as NorsarelFileInfo;
                    this.selTreeNodes = fileInfo.Id;
                    objs[0] = fileInfo;
                    Program.MainController.DoAction(21, objs);
                    string defaultText = string.Empty;
                    defaultText = "新建文件夹";
                    InputDialog dlg = new InputDialog();
                    dlg.Text = "请输入文件名称";
                    dlg.SetDefaultText(defaultText, 0, 5);
                    dlg.DlgCallback = this;
                    dlg.DialogType = 20;
                    dlg.SetTags(3, selTreeNodes, fileInfo.GetStringValueOfJson("shareId"));
                    dlg.ShowOnScreenCenter(this);
                }
                else
                {
                    Util.ShowMessageBox("新建文件夹到共享同步，必须选择一个具体的共享同步文件夹！", MyMessageBoxIcon.OperationFailed,this);
                    return;
                }
            }
            else if (IsEpLibTab())
            {
                objs[1] = 4;
                selectNodeEplibFile = this.treeView_eplib.SelectedNode;
                //不再根节点上创建文件夹
                if (selectNodeEplibFile != null && selectNodeEplibFile.Tag != null)
                {

                    fileInfo = selectNodeEplibFile.Tag as NorsarelFileInfo;
                    this.selTreeNodes = fileInfo.Id;
                    objs[0] = fileInfo;
                    Program.MainController.DoAction(21, objs);
                    string defaultText = string.Empty;
                    defaultText = "新建文件夹";
                    InputDialog dlg = new InputDialog();
                    dlg.Text = "请输入文件名称";
                    dlg.SetDefaultText(defaultText, 0, 5);
                    dlg.DlgCallback = this;
                    dlg.DialogType = 20;
                    dlg.SetTags(4, selTreeNodes, fileInfo.GetStringValueOfJson("nodeId"));
                    dlg.ShowOnScreenCenter(this);
                }
                else
                {
                    Util.ShowMessageBox("新建文件夹到电子文库，必须选择一个具体的电子文库！", MyMessageBoxIcon.OperationFailed,this);
                    return;
                }
            }
            else
            {
                // During transfer-out only FFT accepts new folders here; the cloud, shared-cloud
                // and e-library tabs are handled above.
                if (actionType == 115)
                {
                    
                    if (IsFFTFileTab())
                    {
                        objs[1] = 2;
                        selectNodeFFTFile = this.treeView_FFT.SelectedNode;
                        //不再根节点上创建文件夹
                        if (selectNodeFFTFile != null && selectNodeFFTFile.Tag != null)
                        {

                            fileInfo = selectNodeFFTFile.Tag as NorsarelFileInfo;
                            this.selTreeNodes = fileInfo.Id;
                            objs[0] = fileInfo;
                            Program.MainController.DoAction(21, objs);
                            string defaultText = string.Empty;
                            defaultText = "新建文件夹";
                            InputDialog dlg = new InputDialog();
                            dlg.Text = "请输入文件名称";
                            dlg.SetDefaultText(defaultText, 0, 5);
                            dlg.DlgCallback = this;
                            dlg.DialogType = 20;
                            dlg.SetTags(2, selTreeNodes);
                            dlg.ShowOnScreenCenter(this);
                        }
                        else
                        {
                            Util.ShowMessageBox("新建文件夹文件到快传FFT,必须选择一个具体FFT.", MyMessageBoxIcon.OperationFailed, this);
                            return;
                        }
                    }
                }
                else
                {
                    if (IsSafeFileTab())
                    {
                        selectNodeSafeFile = this.treeView_safefile.SelectedNode;
                        objs[1] = 1;
                        if (selectNodeSafeFile != null && selectNodeSafeFile.Tag != null)
                        {
                            fileInfo = selectNodeSafeFile.Tag as NorsarelFileInfo;
                            this.selTreeNodes = fileInfo.Id;
                            objs[0] = fileInfo;
                            Program.MainController.DoAction(21, objs);
                            string defaultText = string.Empty;
                            defaultText = "新建文件夹";
                            InputDialog dlg = new InputDialog();
                            dlg.Text = "请输入文件名称";
                            dlg.SetDefaultText(defaultText, 0, 5);
                            dlg.DlgCallback = this;
                            dlg.DialogType = 20;
                            dlg.SetTags(1, selTreeNodes);
                            dlg.ShowOnScreenCenter(this);
                        }
                        else
                        {
                            selectNodeSafeFile = this.treeView_safefile.Nodes[0];

                            Program.MainController.DoAction(21, objs);
                            string defaultText = string.Empty;
                            defaultText = "新建文件夹";
                            InputDialog dlg = new InputDialog();
                            dlg.Text = "请输入文件名称";
                            dlg.SetDefaultText(defaultText, 0, 5);
                            dlg.DlgCallback = this;
                            dlg.DialogType = 20;
                            dlg.SetTags(1, "");
                            dlg.ShowOnScreenCenter(this);
                        }

                    }
                    else if (IsFFTFileTab())
                    {
                        objs[1] = 2;
                        selectNodeFFTFile = this.treeView_FFT.SelectedNode;
                        //不再根节点上创建文件夹
                        if (selectNodeFFTFile != null && selectNodeFFTFile.Tag != null)
                        {

                            fileInfo = selectNodeFFTFile.Tag as NorsarelFileInfo;
                            this.selTreeNodes = fileInfo.Id;
                            objs[0] = fileInfo;
                            Program.MainController.DoAction(21, objs);
                            string defaultText = string.Empty;
                            defaultText = "新建文件夹";
                            InputDialog dlg = new InputDialog();
                            dlg.Text = "请输入文件名称";
                            dlg.SetDefaultText(defaultText, 0, 5);
                            dlg.DlgCallback = this;
                            dlg.DialogType = 20;
                            dlg.SetTags(2, selTreeNodes);
                            dlg.ShowOnScreenCenter(this);
                        }
                        else
                        {
                            Util.ShowMessageBox("新建文件夹文件到快传FFT,必须选择一个具体FFT.", MyMessageBoxIcon.OperationFailed, this);
                        }
                    }
                }
            }                                   
        }


        /// <summary>
        /// 处理树目录双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeView_FFT_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            //获取选择的节点
            this.selectNodeFFTFile = this.treeView_FFT.SelectedNode;

            //如果节点为空，或者节点的子节点不为空
            if (this.selectNodeFFTFile != null && selectNodeFFTFile.GetNodeCount(true) == 0)
            {
                //获取节点文件对象
                NorsarelFileInfo fileInfo = selectNodeFFTFile.Tag as NorsarelFileInfo;
                // FFT folders load on double-click under the same once-per-empty-node rule as the
                // cloud tree.
                if (fileInfo != null && fileInfo.IsFold())
                {
                    //发送网络数据，请求子节点目录
                    RequestFileList(fileInfo.Id);
                }
            }
        }

        /// <summary>
        /// 对话框关闭回调
        /// </summary>
        /// <param name="dialogType"></param>
        /// <param name="dialogResult"></param>
        /// <param name="results"></param>
        public void DialogCallback(int dialogType, DialogResult dialogResult, params object[] results)
        {
            // Dialog type 20 is the folder-name InputDialog. results[0] is the name and results[1]
            // is the tag array set in mybtn_New_Click: [0] area code, [1] parent id, [2] share or
            // node id.
            if (dialogType == 20)
            {
                if (dialogResult == DialogResult.OK)
                {
                    object[] reCreate = results[1] as object[];
                    string foldName = results[0] as string;
                    string[] strs = null;
                    int setflag = int.Parse(reCreate[0].ToString());
                    // Shared-cloud and e-library creations pass the third tag. For both codes,
                    // sourceId is read from the pending shared-cloud node.
                    if (setflag == 3 || setflag == 4)
                    {
                        string sourceId = "";
                        if (this.selectNodeShareFile != null && this.selectNodeShareFile.Tag != null)
                        {
                            NorsarelFileInfo fileInfo = this.selectNodeShareFile.Tag as NorsarelFileInfo;
                            sourceId = fileInfo.GetStringValueOfJson("sourceId");
                        }
                        strs = Program.MainController.FileViewModel.NewFolder(foldName, setflag, (string)reCreate[2], sourceId);
                    } else
                    {
                        strs = Program.MainController.FileViewModel.NewFolder(foldName, setflag, "", "");
                    }

                    // Remembered so that response type 20 reloads this parent. NewFolder returns
                    // the URL and body, and nothing is sent unless both are non-empty.
                    requestId = reCreate[1].ToString();
                    if (strs != null)
                    {
                       string url = strs[0];
                       string data=   strs[1];
                        if (!string.IsNullOrEmpty(url)&&!string.IsNullOrEmpty(data))
                        {
                            // Cleared before sending so that a stale id cannot select the wrong
                            // node; NetCallback sets it from the response.
                            newFoldId = "";
                            NetRequestTask task = new NetRequestTask(20, this);
                            task.Execute(url, data, true);
                        }
                    }
                }
                // Focus returns to the tree whether the name was confirmed or cancelled.
                if (IsCloudFileTab())
                {
                    ((TreeView)treeView_cloudfile).Focus();
                } else  if (IsSafeFileTab())
                {
                    treeView_safefile.Focus();
                }
                else if (IsFFTFileTab())
                {
                    treeView_FFT.Focus();
                }
            }
        }

        /// <summary>
        /// 处理树目录双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeView_SyncShare_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            //获取选择的节点
            this.selectNodeShareFile = this.treeView_SyncShare.SelectedNode;

            //如果节点为空，或者节点的子节点不为空
            if (this.selectNodeShareFile != null && selectNodeShareFile.GetNodeCount(true) == 0)
            {
                //获取节点文件对象
                NorsarelFileInfo fileInfo = selectNodeShareFile.Tag as NorsarelFileInfo;
                // Shared folders open through GetEnterFileShare rather than RequestFileList, so
                // the share permissions travel with the request.
                if (fileInfo != null && fileInfo.IsFold())
                {

                    GetEnterFileShare(fileInfo,"fileName", "ASC");
                }
            }
        }

        private void forgot_pwd_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the reset page in the default browser through Process.Start, on either the
                // domain-prefixed address or the base URL, then minimizes the main form. Failures
                // are ignored.
                string fileId = Program.MainController.UserInfo.FileId;
                if (Program.DOMAIN_FLAG)
                {
                    System.Diagnostics.Process.Start(Program.Pre_adress + fileId + Program.DOMAIN_FRE + "/cloud/public.html?account=" + Program.MainController.UserInfo.UserName + "&path=cloud/vm_forgetpwd&type=1");
                }
                else
                {
                    System.Diagnostics.Process.Start(Program.UI.BasicUrl + "/cloud/public.html?account=" + Program.MainController.UserInfo.UserName + "&path=cloud/vm_forgetpwd&type=1");
                }
                Program.UI.MainForm.WindowState = FormWindowState.Minimized;
            }
            catch (Exception ) { }
        }

        private void textBox_pwd_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter in the password box logs in, the same as the OK button.
            if (e.KeyChar == '\r')
            {
        
                RequestLoginSafeBox(textBox_pwd.Text);
            }
        }

        /// <summary>
        /// 本地文件新建
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSelectLocalFile_Click(object sender, EventArgs e)
        {
            // Multi-select is switched on in the main form's shared OpenFileDialog.
            // OpenFileDialogThread shows it and reports the choice back through handle.
            Program.UI.MainForm.OpenFileDialog.Multiselect = true;

            GalroFen.Dialog.OpenFileDialogThread dialogThread = new GalroFen.Dialog.OpenFileDialogThread(this);
            dialogThread.handle += OpenFileDialogThreadHandle;
            dialogThread.Show();
        }

        /// <summary>
        /// 文件选择回调
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="dialog"></param>
        private void OpenFileDialogThreadHandle(object sender, object dialog)
        {
            // Each chosen path whose file name is not already listed starts an upload. Its
            // response (type 1) adds the local list item, so the list fills only after uploads
            // finish.
            string[] file = null;
            OpenFileDialog dlg = dialog as OpenFileDialog;
            file = dlg.FileNames;
            if (file != null)
            {
                bool isAdded = false;
                foreach (var item in file)
                {
                    if (!FileContain(Path.GetFileName(item)))
                    {
                        WorkSpaceEnum ws;
                        ws = Program.MainController.CurrentWorkspace;
                        if (!string.IsNullOrEmpty(item))
                        {
                            isAdded = true;
                            // Attachments upload straight against the host file (selectFileIds)
                            // with mode "1" and Tag 256. Other actions upload with mode "2" and no
                            // parent.
                            if (actionType == 256)
                            {
                                UploadFileTask taskUpload = new UploadFileTask(1, this, item, ws);
                                taskUpload.Execute(Program.MainController.UserInfo.UserId, this.selectFileIds, "1", "", "", "");
                                taskUpload.Tag = 256;
                                Program.MainController.FileTransferManage.AddUploadTask(taskUpload, true, true);
                            }
                            else
                            {
                                UploadFileTask taskUpload = new UploadFileTask(1, this, item, ws);
                                taskUpload.Execute(Program.MainController.UserInfo.UserId, "", "2", "", "", "");
                                Program.MainController.FileTransferManage.AddUploadTask(taskUpload, true, true);
                            }
                        }
                    }
                }
                // The transfer view is shown once, and only if at least one upload was queued.
                if (isAdded)
                {
                    Program.MainController.FileTransferManage.ShowView();
                }
            }
        }

        /// <summary>
        /// Matches by display name only, so two files with the same name from different folders
        /// count as one. Every control in the panel is cast to localFileItem.
        /// </summary>
        private bool FileContain(string filePath) {
            for (int i = 0; i < flowLayoutPanel1.Controls.Count; i++)
            {
                localFileItem file = (localFileItem)flowLayoutPanel1.Controls[i];
                if (file.getName() == filePath)
                {
                    return true;
                }
            }
            return false;
        }

        private void treeView_eplib_DoubleClick(object sender, EventArgs e)
        {
            //获取选择的节点
            this.selectNodeEplibFile = this.treeView_eplib.SelectedNode;

            //如果节点为空，或者节点的子节点不为空
            if (this.selectNodeEplibFile != null && selectNodeEplibFile.GetNodeCount(true) == 0)
            {
                //获取节点文件对象
                object fileInfoTag = selectNodeEplibFile.Tag;
                // An EpLibData node is a library root: its first level comes from
                // getEnterNewParentFile, with useStatus 1 when the current user is its manager and
                // 0 otherwise. Folders below are listed from the company tree. Both responses are
                // type 248.
                if (fileInfoTag is EpLibData)
                {
                    EpLibData fileInfo = fileInfoTag as EpLibData;
                    bool isManager = string.Equals(Program.UI.UserInfo.UserId, fileInfo.managerId);

                    string url = Program.UI.BasicUrl + "/company/getEnterNewParentFile?nodeId=" + fileInfo.libNodeId
                        + "&permissions=&start=0&limit=0&asc=ASC&order=fileName&managerId=" + fileInfo.managerId
                        + "&useStatus=" + (isManager ? "1" : "0")+ Util.GetUserMustIds(Program.UI.UserInfo);
                    NetRequestTask task = new NetRequestTask(248, this);
                    task.Execute(url, true);
                }
                else
                {
                    NorsarelFileInfo fileInfo = fileInfoTag as NorsarelFileInfo;
                    if (fileInfo != null && fileInfo.IsFold())
                    {
                        string auditType = fileInfo.GetStringValueOfJson("auditType");
                        string managerId = fileInfo.GetStringValueOfJson("managerId");
                        string nodeId = fileInfo.GetStringValueOfJson("nodeId");
                        string permission = fileInfo.GetStringValueOfJson("permission");
                        string enterLevel = fileInfo.GetStringValueOfJson("enterLevel");
                        //发送网络数据，请求子节点目录
                        string url = Program.UI.BasicUrl + "/company/getCompanyTree" + Util.GetOnlyUserMustIds(Program.MainController.UserInfo) + "&ownerId=" + Program.MainController.UserInfo.UserId + "&ownerType=1"
                            + "&nodeId=" + nodeId + "&permission=" + permission + "&enterLevel="+enterLevel;
                        NetRequestTask task = new NetRequestTask(248, this);
                        task.Execute(url, true);
                    }
                }
            }
        }

        /// <summary>
        /// Enables or disables OK and New Folder according to the permissions of the selected
        /// shared entry. Nodes that already have children, and the untagged root, skip the check
        /// and keep the previous button state.
        /// </summary>
        private void treeView_SyncShare_AfterSelect(object sender, TreeViewEventArgs e)
        {
            //获取选择的节点
            this.selectNodeShareFile = this.treeView_SyncShare.SelectedNode;

            //如果节点为空，或者节点的子节点不为空
            if (this.selectNodeShareFile != null && selectNodeShareFile.GetNodeCount(true) == 0)
            {
                //获取节点文件对象
                NorsarelFileInfo fileInfo = selectNodeShareFile.Tag as NorsarelFileInfo;
                if (fileInfo == null)
                {
                    return;
                }
                //如果是文件共享
                if (actionType == 256)
                {
                    
                    // For attachments the entry must have otherType 0, meaning one the user
                    // shares, not one shared with the user.
                    if ( fileInfo.GetIntValueOfJson("otherType") != 0)
                    {
                        Util.ShowMessageBox("您对此节点无此操作权限，请重新选择", MyMessageBoxIcon.OperationFailed, this);
                        mybtn_New.Enabled = false;
                        btnOK.Enabled = false;
                        return;
                    }
                    mybtn_New.Enabled = true;
                    btnOK.Enabled = true;
                    return;
                }
                // Moves, copies and transfer-out need a folder. Entries shared with the user
                // (otherType 1) also need '1' at index 3 of otherPermisson: "0001" passes, while
                // "0010" or the two-character "01" are refused.
                if (actionType == 8 || actionType == 7 || actionType == 115) {
                    char[] otherPermisson = fileInfo.GetStringValueOfJson("otherPermisson").ToCharArray();
                    int otherType = fileInfo.GetIntValueOfJson("otherType");
                    if (fileInfo.FileType != 0 || (otherType == 1 && (otherPermisson.Length < 4 || otherPermisson[3] != '1')))
                    {
                        Util.ShowMessageBox("您对此节点无此操作权限，请重新选择", MyMessageBoxIcon.OperationFailed, this);
                        mybtn_New.Enabled = false;
                        btnOK.Enabled = false;
                        return;
                    }
                    btnOK.Enabled = true;
                    mybtn_New.Enabled = true;
                    return;
                }
                mybtn_New.Enabled = true;
                btnOK.Enabled = true;
            }
        }

        /// <summary>
        /// Applies the upload-permission check to e-library folders. EpLibData root nodes are not
        /// NorsarelFileInfo, so they return early; their permission is checked later, in
        /// RequestMoveFile and RequestCopyFile.
        /// </summary>
        private void treeView_eplib_AfterSelect(object sender, TreeViewEventArgs e)
        {
            //获取选择的节点
            this.selectNodeEplibFile = this.treeView_eplib.SelectedNode;

            //如果节点为空，或者节点的子节点不为空
            if (this.selectNodeEplibFile != null && selectNodeEplibFile.GetNodeCount(true) == 0)
            {
                //获取节点文件对象
                NorsarelFileInfo fileInfo = selectNodeEplibFile.Tag as NorsarelFileInfo;
                if (fileInfo == null)
                {
                    return;
                }
                bool isUpload = MenuEpLibFile.GetPermission(fileInfo.GetStringValueOfJson("permission"), PermissonIndex.PermissonUpload);
                if (!isUpload)
                {
                    Util.ShowMessageBox("您对此节点无此操作权限，请重新选择", MyMessageBoxIcon.OperationFailed, this);
                    mybtn_New.Enabled = false;
                    btnOK.Enabled = false;
                    return;
                }

                mybtn_New.Enabled = true;
                btnOK.Enabled = true;
            }
        }
    }
    #endregion
}
