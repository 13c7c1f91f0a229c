/*
 * Shows a checkbox tree of a sync folder's subfolders, lets the user mark folders to leave out of
 * sync, and returns them as OutSyncPathObj records through DlgCallback. On load, a root FileObject
 * is built from the SyncFoldUnit. Its children are fetched on a worker thread by
 * RequestFileInfoList, which reads the local disk and/or a server listing depending on backup mode
 * and the folder's location type. That method then hands UpdateFileTreeView to
 * Util.SyncBeginInvoke. Deeper levels load the same way when a node with no child nodes is
 * double-clicked, and each node is matched to its FileObject by reference through Tag. User check
 * changes spread down to descendants and, on uncheck, up to ancestors; OK collects only the
 * topmost checked folders.
 */
using ControlExs;
using MobileCloud.Dialog;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace MobileCloud.SyncFile
{
    public partial class SyncPathTreeDlg : BasicDialog
    {
        /// <summary>
        /// Releases the designer container, which owns imageList1, only on an explicit dispose,
        /// then lets the base dialog dispose its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private IContainer components;

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("全部文件");
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SyncPathTreeDlg));
            this.treeViewSyncpath = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.label11 = new System.Windows.Forms.Label();
            this.btnOK = new ControlExs.MyButton();
            this.btnCancel = new ControlExs.MyButton();
            this.SuspendLayout();
            // 
            // treeViewSyncpath
            // 
            this.treeViewSyncpath.BackColor = System.Drawing.Color.White;
            this.treeViewSyncpath.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeViewSyncpath.CheckBoxes = true;
            this.treeViewSyncpath.ImageIndex = 0;
            this.treeViewSyncpath.ImageList = this.imageList1;
            this.treeViewSyncpath.Indent = 16;
            this.treeViewSyncpath.ItemHeight = 20;
            this.treeViewSyncpath.Location = new System.Drawing.Point(12, 48);
            this.treeViewSyncpath.Name = "treeViewSyncpath";
            treeNode1.Name = "节点0";
            treeNode1.Text = "全部文件";
            this.treeViewSyncpath.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1});
            this.treeViewSyncpath.SelectedImageIndex = 0;
            this.treeViewSyncpath.ShowRootLines = false;
            this.treeViewSyncpath.Size = new System.Drawing.Size(394, 199);
            this.treeViewSyncpath.TabIndex = 1;
            this.treeViewSyncpath.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeViewSyncpath_AfterCheck);
            this.treeViewSyncpath.DoubleClick += new System.EventHandler(this.treeViewSyncpath_DoubleClick);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "u_update.png");
            this.imageList1.Images.SetKeyName(1, "btn_upload.Image.png");
            this.imageList1.Images.SetKeyName(2, "btn_download.Image.png");
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.BackColor = System.Drawing.Color.Transparent;
            this.label11.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label11.Location = new System.Drawing.Point(12, 27);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(161, 12);
            this.label11.TabIndex = 25;
            this.label11.Text = "请选择不需要同步的文件夹：";
            // 
            // btnOK
            // 
            this.btnOK.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btnOK.Location = new System.Drawing.Point(250, 257);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 30;
            this.btnOK.Text = "添加";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btnCancel.Location = new System.Drawing.Point(331, 257);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 31;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // SyncPathTreeDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(418, 288);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.treeViewSyncpath);
            this.Name = "SyncPathTreeDlg";
            this.Load += new System.EventHandler(this.SyncPathTreeDlg_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TreeView treeViewSyncpath;
        private System.Windows.Forms.Label label11;
        private ControlExs.MyButton btnOK;
        private ControlExs.MyButton btnCancel;
        private ImageList imageList1;

        TreeNode rootNode;  ///treeView的根节点
        TreeNode selectNode;///当前展开的树结点
        /// <summary>
        /// Supplies the root folder paths, cloud root info and backup flags; it must be set before
        /// Load, since GetRootFileInstance reads it there.
        /// </summary>
        private SyncFoldUnit syncFoldUnit;

        /// <summary>
        /// InitializeComponent must run first because it creates the tree whose preset single node
        /// Load reuses as rootNode.
        /// </summary>
        public SyncPathTreeDlg(SyncFoldUnit unit)
        {
            this.InitializeComponent();
            this.Text = "添加忽略目录";
            this.syncFoldUnit = unit;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            List<OutSyncPathObj> outSyncPaths = new List<OutSyncPathObj>();

            // A checked root with no loaded child nodes would mean excluding the whole sync
            // folder, which AddSeleteItem cannot express because it only walks children; the user
            // is warned and the dialog stays open.
            if (rootNode.Checked && rootNode.GetNodeCount(false) == 0)
            {
                Util.ShowMessageBox("不支持根节点的不同步设置", MyMessageBoxIcon.Warning, this);
                return;
            }
            // If the root is checked and has children, every first-level folder is recorded,
            // because the root node itself is never added to the list.
            AddSeleteItem(rootNode, outSyncPaths);
            Close();
            // The dialog closes first; the caller then gets the list as the only element of the
            // object array, and the list may be empty when nothing is checked.
            if (this.DlgCallback != null)
            {
                this.DlgCallback.DialogCallback(this.DialogType, DialogResult.OK, new object[] { outSyncPaths });
            }
        }

        //添加选择目录
        private void AddSeleteItem(TreeNode parent, List<OutSyncPathObj> outSyncPaths)
        {
            // Depth-first walk that records a checked node and skips its subtree, so only topmost
            // checked folders are returned. For example, with A checked and its child B checked,
            // only A is recorded; with A unchecked and B checked, only B is.
            foreach (TreeNode item in parent.Nodes)
            {
                if (item.Checked)
                {
                    FileObject foi = item.Tag as FileObject;
                    OutSyncPathObj outSyncPath = new OutSyncPathObj();
                    //设置属性
                    outSyncPath.id = Guid.NewGuid().ToString();
                    // Every record is tied to the cloud root's Id, so CloudRootFileInfo must be
                    // non-null here; each record gets a fresh Guid as its id.
                    outSyncPath.syncId = syncFoldUnit.CloudRootFileInfo.Id;
                    // The path comes from the node's FileObject tag; both the root set in Load and
                    // every node built by UpdateFileTreeView carry one.
                    outSyncPath.localPath = SyncFoldUnit.GetSyncFilePath(foi);
                    outSyncPaths.Add(outSyncPath);
                }
                else
                {
                    // An unchecked node is descended into only when its children have already been
                    // loaded into the tree.
                    if (item.Nodes.Count > 0)
                    {
                        AddSeleteItem(item, outSyncPaths);
                    }
                }
            }
        }

        //取消
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closes with Cancel and never calls DlgCallback, so the caller receives no list.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        //对话框加载
        private void SyncPathTreeDlg_Load(object sender, EventArgs e)
        {
            FileObject rootFileObject = GetRootFileInstance();
            // Reuses the designer's preset node as the root and tags it with the FileObject, so
            // FindNodeByTag can find it when the listing returns.
            rootNode = treeViewSyncpath.Nodes[0];
            rootNode.Tag = rootFileObject;
            rootNode.Text = rootFileObject.FileName;
            selectNode = rootNode;

            // The listing may scan the disk and make a blocking web request, so it runs off the UI
            // thread; the tree is filled only when it completes.
            Thread thread = new Thread(() => { RequestFileInfoList(rootFileObject); });
            thread.Start();
        }

        //绑定文件树目录
        private void UpdateFileTreeView(FileObject parent)
        {
            // The worker passes back a FileObject, not a node, so the node is looked up again by
            // reference; if no node in the tree holds it, the update is dropped.
            TreeNode targetNode = FindNodeByTag(rootNode, parent);
            if (targetNode == null)
            {
                return;
            }
            // Clearing first means that loading a folder again replaces its entries instead of
            // duplicating them.
            selectNode = targetNode;
            //清空树节点
            selectNode.Nodes.Clear();
            foreach (FileObject child in parent.Children)
            {
                // Only folders get nodes; files collected by RequestFileInfoList stay in Children
                // but are not shown.
                if (child.FileType == FileObject.FILE_TYPE_FOLD)
                {
                    TreeNode tn = new TreeNode(child.FileName);
                    tn.Tag = child;
                    //设置显示图标
                    if (child.FileLocationType == SyncFoldUnit.LOCATION_ALL)
                    {
                        tn.ImageIndex = 0;
                        tn.SelectedImageIndex = 0;
                    }
                    else if (child.FileLocationType == SyncFoldUnit.LOCATION_LOCAL)
                    {
                        tn.ImageIndex = 1;
                        tn.SelectedImageIndex = 1;
                    }
                    else
                    {
                        tn.ImageIndex = 2;
                        tn.SelectedImageIndex = 2;
                    }

                    // New nodes inherit the parent's check state, so children of an excluded
                    // folder also show as excluded; the state is set before the node joins the
                    // tree, so no AfterCheck propagation runs.
                    tn.Checked = selectNode.Checked;
                    selectNode.Nodes.Add(tn);
                }
            }
            selectNode.Expand();
        }

        /// <summary>
        /// Preorder search that compares Tag by reference, so two FileObjects with equal data are
        /// still distinct; returns null when no node in the subtree holds this exact instance.
        /// </summary>
        private TreeNode FindNodeByTag(TreeNode node, FileObject tag)
        {
            if (ReferenceEquals(node.Tag, tag))
            {
                return node;
            }
            foreach (TreeNode child in node.Nodes)
            {
                TreeNode found = FindNodeByTag(child, tag);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        //目录结点双击
        private void treeViewSyncpath_DoubleClick(object sender, EventArgs e)
        {
            selectNode = treeViewSyncpath.SelectedNode;

            // Only a node with no descendants triggers a fetch, so expanded folders are not
            // fetched again; a folder that yielded no subfolders is fetched again on every
            // double-click.
            if (selectNode != null && selectNode.GetNodeCount(true) == 0)
            {
                FileObject fileInfo = selectNode.Tag as FileObject;
                // Nodes without a FileObject tag are ignored, and each fetch runs on its own new
                // thread.
                if(fileInfo != null)
                {
                    Thread thread = new Thread(() => { RequestFileInfoList(fileInfo); });
                    thread.Start();
                }
            }
        }

        //递归方法，设置所有TreeView节点的复选框全部为选中或取消，isCheck为true表示设置全部选中，反之取消全部选中
        private void SetCheckAllChildrenNodes(TreeNodeCollection nodes, bool isCheck)
        {
            foreach (TreeNode node in nodes)
            {
                // Setting Checked here raises AfterCheck with TreeViewAction.Unknown, which the
                // handler ignores, so this recursion is the only propagation.
                node.Checked = isCheck;
                if (node.Nodes.Count > 0)
                {
                    this.SetCheckAllChildrenNodes(node.Nodes, isCheck );
                }
            }
        }

        //递归方法，将节点的子孙节点的复选框全部设置为没有选中
        private void CheckFalseAllNodes(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                node.Checked = false;
                if (node.Nodes.Count > 0)
                {
                    this.CheckFalseAllNodes(node.Nodes);
                }
            }
        }

        //递归调用，将所有父节点的复选框选中取消
        private void CheckFalsePNode(TreeNode node)
        {
            // Walks up to the root, unchecking each ancestor, so a folder is no longer wholly
            // excluded once anything under it is included; unchecking C under A/B clears both B
            // and A.
            node.Checked = false;
            if (node.Parent != null)
            {
                this.CheckFalsePNode(node.Parent);
            }
        }

        //子节点复选框选中取消，则将根节点到待编辑的子节点路径上的所有节点的复选框均设置为选中取消
        //步骤：
        //1，判断是否是用户操作，如果取消节点操作，则设置其父、子节点的选择取消状态
        //2，如果设置节点选择操作，则只将其子节点设置选择状态
        private void treeViewSyncpath_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Only mouse or keyboard changes propagate; changes made by the helpers arrive with
            // TreeViewAction.Unknown, which keeps the handler from re-entering for every node they
            // touch.
            if (e.Action != TreeViewAction.Unknown)
            {
                if (e.Node.Checked)
                {
                    // A newly checked folder checks all loaded descendants, while its ancestors
                    // keep their state.
                    if (e.Node.Nodes.Count > 0)
                    {
                        this.SetCheckAllChildrenNodes(e.Node.Nodes, true);
                    }
                }
                else
                {
                    // An unchecked folder clears all loaded descendants and every ancestor, so no
                    // node above it stays marked as excluded.
                    if (e.Node.Nodes.Count > 0)
                    {
                        this.CheckFalseAllNodes(e.Node.Nodes);
                    }
                    if (e.Node.Parent != null)
                    {
                        this.CheckFalsePNode(e.Node.Parent);
                    }
                    if (e.Node.Nodes.Count > 0)
                    {
                        this.SetCheckAllChildrenNodes(e.Node.Nodes, false);
                    }
                }
            }
        }

        //获取根目录实例
        private FileObject GetRootFileInstance()
        {
            FileObject rootFileObject = new FileObject();

            // While RunningLockStatus is set, the lock path is listed instead of the normal local
            // folder path.
            rootFileObject.LocalPath = syncFoldUnit.SyncFoldInfo.RunningLockStatus ? syncFoldUnit.SyncFoldInfo.LockLocalPath : syncFoldUnit.SyncFoldInfo.LocalFoldPath;
            rootFileObject.FileName = syncFoldUnit.SyncFoldInfo.LocalFoldName;
            rootFileObject.Id = syncFoldUnit.SyncFoldInfo.CloudFoldId;
            rootFileObject.Parent = null;
            rootFileObject.FileType = FileObject.FILE_TYPE_FOLD;
            // LOCATION_ALL makes RequestFileInfoList read both the disk and the server for the
            // root.
            rootFileObject.FileLocationType = SyncFoldUnit.LOCATION_ALL;
            rootFileObject.CloudFileInfo = syncFoldUnit.CloudRootFileInfo;

            //设置ParentId
            if (!syncFoldUnit.IsBackup && syncFoldUnit.CloudRootFileInfo != null)
            {
                // ParentId is filled only for non-backup folders whose cloud root info is known;
                // otherwise it keeps the FileObject default.
                rootFileObject.ParentId = syncFoldUnit.CloudRootFileInfo.Id;
            }
            return rootFileObject;
        }

        //请求服务器数据
        private bool RequestFileInfoList(FileObject parent)
        {
            // A file cannot be listed, so the method returns false without refreshing the tree.
            if (!parent.IsFold())
            {
                return false;
            }

            //如果是备份目录, 获取Local信息
            if (syncFoldUnit.IsBackup)
            {
                //本地或者未知[完整目录], 获取磁盘目录
                if (parent.FileLocationType == SyncFoldUnit.LOCATION_LOCAL || parent.FileLocationType == SyncFoldUnit.LOCATION_ALL)
                {
                    // In backup mode only a LOCAL or ALL folder is listed; for any other location
                    // nothing is added, but the tree below is still refreshed and its old nodes
                    // are cleared.
                    DirectoryInfo parentDirectory = new DirectoryInfo(parent.LocalPath);
                    FileInfo[] fis = new FileInfo[0];
                    DirectoryInfo[] dis = new DirectoryInfo[0];
                    // An IO or access error leaves the arrays as they were when it occurred; if
                    // GetFiles succeeds and GetDirectories fails, files are kept and there are no
                    // subfolders.
                    try
                    {
                        fis = parentDirectory.GetFiles();//文件目录
                        dis = parentDirectory.GetDirectories();//文件夹目录
                    }
                    catch (IOException)
                    {
                    }
                    catch (UnauthorizedAccessException)
                    {
                    }
                    foreach (FileInfo fi in fis)
                    {
                        FileObject child = new FileObject();
                        child.LocalPath = fi.FullName;
                        child.FileName = fi.Name;
                        child.FileType = FileObject.FILE_TYPE_FILE;
                        child.ParentId = parent.Id;
                        // The backup branch passes true and IsBackupRecovery to AddChild, while
                        // the non-backup branch passes false, false.
                        parent.AddChild(child, SyncFoldUnit.LOCATION_LOCAL, true, syncFoldUnit.IsBackupRecovery);
                    }
                    foreach (DirectoryInfo di in dis)
                    {
                        FileObject child = new FileObject();
                        child.LocalPath = di.FullName;
                        child.FileName = di.Name;
                        child.FileType = FileObject.FILE_TYPE_FOLD;
                        child.ParentId = parent.Id;
                        parent.AddChild(child, SyncFoldUnit.LOCATION_LOCAL, true, syncFoldUnit.IsBackupRecovery);
                    }

                    //获取云端备份目录
                    String httpUrlBackup = Program.UI.BasicUrl + "/backup/userfilelist?ownerId=" + Program.MainController.UserInfo.UserId
                            + "&ownerType=9&parentId=" + parent.Id
                            + "&path=system:root:normal" + "&start=-1&limit=-1&order=fileName&asc=asc"
                            + Util.GetUserMustIds(Program.MainController.UserInfo);
                    // The backup listing is requested with no post data after the disk scan; an
                    // empty reply adds no cloud entries, but the tree is still refreshed.
                    String rstJsonBackup = WebToolkit.GetWebRequest(httpUrlBackup, null);

                    if (!String.IsNullOrEmpty(rstJsonBackup))
                    {
                        JObject jsonObjBackup = JObject.Parse(rstJsonBackup);
                        bool success = Convert.ToBoolean(Util.GetJsonValue(jsonObjBackup.Children(), "success"));
                        if (success)
                        {
                            JToken data_result = jsonObjBackup["data"];

                            if (data_result != null && data_result is JArray)
                            {
                                JArray contentJArray = (JArray)data_result;
                                foreach (var jsonFar in contentJArray.Children())
                                {
                                    if (jsonFar is JObject || ((JProperty)jsonFar).Value is JObject)
                                    {
                                        FileObject child = new FileObject();

                                        SyncFoldUnit.parseFileObject(child, (JObject)jsonFar);
                                        // Cloud entries get a local path made by appending their
                                        // name to the parent's local path with a backslash.
                                        child.LocalPath = parent.LocalPath + "\\" + child.FileName;
                                        parent.AddChild(child, SyncFoldUnit.LOCATION_CLOUD, true, syncFoldUnit.IsBackupRecovery);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                //先获取云目录
                if (parent.FileLocationType == SyncFoldUnit.LOCATION_CLOUD || parent.FileLocationType == SyncFoldUnit.LOCATION_ALL || parent.FileLocationType == SyncFoldUnit.LOCATION_SHARE)
                {
                    // Without CloudFileInfo the server request is skipped, and only the disk is
                    // read, for ALL or SHARE.
                    if (parent.CloudFileInfo != null)
                    {
                        NorsarelFileInfo fileInfo = parent.CloudFileInfo;
                        // otherType and shareId are read from the folder's cloud JSON and sent in
                        // the posted form data, while the user and session ids go in the query
                        // string.
                        int otherType = fileInfo.GetIntValueOfJson("otherType");
                        String shareId = fileInfo.GetStringValueOfJson("shareId");
                        String httpUrl = Program.UI.BasicUrl + "/fileShare/getEnterFileShare?userId=" + Program.MainController.UserInfo.UserId
                                    + "&sessionId=" + Program.MainController.UserInfo.SessionId;
                        String postData = "&otherType=" + otherType + "&parentId=" + parent.Id + "&start=0&limit=0&order=fileName&asc=ASC" +
                            "&setPermissionStatus=0&shareId=" + shareId + "&syncType=1" + SyncFoldUnit.GetPermissionOfShare(fileInfo);
                        String rstJson = WebToolkit.GetWebRequest(httpUrl, postData);
                        if (!String.IsNullOrEmpty(rstJson))
                        {
                            JObject jsonObj = JObject.Parse(rstJson);
                            bool success = Convert.ToBoolean(Util.GetJsonValue(jsonObj.Children(), "success"));
                            if (success)
                            {
                                JToken data_result = jsonObj["data"];

                                if (data_result != null && data_result is JArray)
                                {
                                    JArray contentJArray = (JArray)data_result;
                                    foreach (var jsonFar in contentJArray.Children())
                                    {
                                        if (jsonFar is JObject || ((JProperty)jsonFar).Value is JObject)
                                        {
                                            JObject jsonObj_child = (JObject)jsonFar;
                                            //获取文件相关信息
                                            FileObject child = new FileObject();

                                            SyncFoldUnit.parseShareFileObject(child, (JObject)jsonFar);
                                            child.ParentId = parent.Id;
                                            parent.AddChild(child, SyncFoldUnit.LOCATION_CLOUD, false, false);
                                            // The local path is derived only when AddChild has
                                            // linked the child to a parent.
                                            if (child.Parent != null)
                                            {
                                                child.LocalPath = child.Parent.LocalPath + "\\" + child.FileName;
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // An unsuccessful reply returns false before the disk scan and
                                // before the refresh, so the node keeps its old children.
                                return false;
                            }
                        }
                        else
                        {
                            // An empty reply likewise skips both the disk scan and the tree
                            // refresh.
                            return false;//不获取本地任何数据
                        }
                    }
                }

                //本地或者未知[完整目录], 获取磁盘目录
                if (parent.FileLocationType == SyncFoldUnit.LOCATION_LOCAL || parent.FileLocationType == SyncFoldUnit.LOCATION_ALL || parent.FileLocationType == SyncFoldUnit.LOCATION_SHARE)
                {
                    // The non-backup disk scan runs for LOCAL, ALL and SHARE folders, after any
                    // cloud entries have been added.
                    DirectoryInfo parentDirectory = new DirectoryInfo(parent.LocalPath);
                    FileInfo[] fis = new FileInfo[0];
                    DirectoryInfo[] dis = new DirectoryInfo[0];
                    try
                    {
                        fis = parentDirectory.GetFiles();//文件目录
                        dis = parentDirectory.GetDirectories();//文件夹目录
                    }
                    catch (IOException)
                    {
                    }
                    catch (UnauthorizedAccessException)
                    {
                    }

                    foreach (FileInfo fi in fis)
                    {
                        FileObject child = new FileObject();
                        child.LocalPath = fi.FullName;
                        child.FileName = fi.Name;
                        child.FileType = FileObject.FILE_TYPE_FILE;
                        child.ParentId = parent.Id;
                        parent.AddChild(child, SyncFoldUnit.LOCATION_LOCAL, false, false);
                    }
                    foreach (DirectoryInfo di in dis)
                    {
                        FileObject child = new FileObject();
                        child.LocalPath = di.FullName;
                        child.FileName = di.Name;
                        child.FileType = FileObject.FILE_TYPE_FOLD;
                        child.ParentId = parent.Id;
                        parent.AddChild(child, SyncFoldUnit.LOCATION_LOCAL, false, false);
                    }
                }
            }
            
            // Every path that reaches this point refreshes the tree; UpdateFileTreeView is passed
            // to Util.SyncBeginInvoke with the dialog rather than editing the TreeView from this
            // worker.
            Util.SyncBeginInvoke(this, new MethodInvoker(() =>
            {
                UpdateFileTreeView(parent);
            }));
            
            // True means the listing finished and the refresh was queued.
            return true;
        }
    }
}
