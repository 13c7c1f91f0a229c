/*
 * Lets the user browse folders in the protected file store as a tree, choose one, and move the
 * given file ids into it; the user can also create a folder along the way. selectNode is shared
 * state: each list reply fills whichever node selectNode points to when it arrives, so Load,
 * double-click and new-folder all set it before they send a request. Every reply goes through
 * NetCallback, keyed by request type: 116 lists a folder, 20 follows folder creation, and 114
 * completes the move. Folder creation runs through an InputDialog that calls back into
 * DialogCallback with the entered name.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using ControlExs;
using MobileCloud.Model;
using System.Collections.Generic;
using MobileCloud;

namespace MobileCloud.Dialog
{
    public class SafeFileTreeDialog : BasicDialog, INetCallback, IDialogCallback
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TreeView treeView;
        private ImageList imageList1;
        private MyButton btnCancel;
        private MyButton btnOk;
        private MyButton btn_New;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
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
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("安全文件柜");
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SafeFileTreeDialog));
            this.label1 = new System.Windows.Forms.Label();
            this.treeView = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.btnCancel = new ControlExs.MyButton();
            this.btnOk = new ControlExs.MyButton();
            this.btn_New = new ControlExs.MyButton();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(12, 31);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(116, 17);
            this.label1.TabIndex = 0;
            this.label1.Text = "请选择文件转入位置";
            // 
            // treeView
            // 
            this.treeView.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(245)))), ((int)(((byte)(251)))));
            this.treeView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeView.ImageIndex = 0;
            this.treeView.ImageList = this.imageList1;
            this.treeView.Location = new System.Drawing.Point(4, 52);
            this.treeView.Name = "treeView";
            treeNode1.ImageIndex = 0;
            treeNode1.Name = "节点0";
            treeNode1.Text = "安全文件柜";
            this.treeView.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1});
            this.treeView.SelectedImageIndex = 0;
            this.treeView.ShowLines = false;
            this.treeView.Size = new System.Drawing.Size(412, 228);
            this.treeView.TabIndex = 1;
            this.treeView.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView_NodeMouseDoubleClick);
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
            this.btnCancel.Location = new System.Drawing.Point(333, 292);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 24;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btnOk.Location = new System.Drawing.Point(252, 292);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 23;
            this.btnOk.Text = "转入";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btn_New
            // 
            this.btn_New.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btn_New.Location = new System.Drawing.Point(15, 292);
            this.btn_New.Name = "btn_New";
            this.btn_New.Size = new System.Drawing.Size(78, 23);
            this.btn_New.TabIndex = 25;
            this.btn_New.Text = "新建文件夹";
            this.btn_New.UseVisualStyleBackColor = true;
            this.btn_New.Click += new System.EventHandler(this.btn_New_Click);
            // 
            // SafeFileTreeDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(420, 322);
            this.Controls.Add(this.btn_New);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.treeView);
            this.Controls.Add(this.label1);
            this.Name = "SafeFileTreeDialog";
            this.Text = "转入安全文件柜";
            this.Load += new System.EventHandler(this.SafeFileTreeDialog_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Entries from the last folder listing reply; UpdateFileTreeView turns the folder entries
        /// among them into child nodes of selectNode.
        /// </summary>
        private List<NorsarelFileInfo> fileInfoList = new List<NorsarelFileInfo>();
        /// <summary>
        /// The designer-created top node; it carries no Tag, so choosing it as the target sends an
        /// empty toId.
        /// </summary>
        private TreeNode rootNode;
        /// <summary>
        /// The node that the next list reply is attached under; RequestTurnIn also uses it to hold
        /// the chosen target.
        /// </summary>
        private TreeNode selectNode;
        /// <summary>
        /// Parent id of the folder just created; the type 20 reply uses it to reload that folder,
        /// and an empty value means the top level.
        /// </summary>
        private string requestId = "";
        /// <summary>
        /// File ids from the caller, sent unchanged as fileId in the move request.
        /// </summary>
        private string fileIds;
        /// <summary>
        /// Id of the selected folder at the moment a new folder is started; it is passed to the
        /// InputDialog as its second tag.
        /// </summary>
        private string selTreeNodes;


        public SafeFileTreeDialog(string fileIds)
            : base()
        {
            this.InitializeComponent();
            this.fileIds = fileIds;
        }

        #region 控件事件
        private void btnOk_Click(object sender, EventArgs e)
        {
            RequestTurnIn();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void SafeFileTreeDialog_Load(object sender, EventArgs e)
        {
            // rootNode and selectNode must be set before the first request, because the reply is
            // added under selectNode; the empty parentId asks for the top level.
            rootNode = treeView.Nodes[0];
            selectNode = rootNode;
            RequestSafeFileList("");
        }
        #endregion

        #region 接口调用
        //7.2.1.6	列出保护目录内容
        private void RequestSafeFileList(string parentId)
        {
            // The parentId is sent as given, with empty meaning the top level; start and limit of
            // -1 are passed unchanged, and the reply lists that folder's entries, of which only
            // folders are shown.
            string requeststr = Program.UI.BasicUrl + "/secretCabDeploy/getSecretFile?ownerType=3&parentId=" +
                   parentId
                   + "&path=system:root:normal&start=-1&limit=-1&order=fileName&asc=asc" + Util.GetUserMustIds(Program.MainController.UserInfo);
            if (!string.IsNullOrEmpty(requeststr))
            {
                NetRequestTask task = new NetRequestTask(116, this);
                task.Execute(requeststr, true);
            }
        }
        //6.2.1.13	转入 改成移动文件
        private void RequestTurnIn()
        {
            // Nothing is sent without a selected node; a node without a NorsarelFileInfo tag, such
            // as the top node, gives an empty toId.
            selectNode = this.treeView.SelectedNode;
            string toid = "";
            if (selectNode == null)
            {
                return;
            }
            NorsarelFileInfo toFileInfo = selectNode.Tag as NorsarelFileInfo;
            if (toFileInfo != null)
            {
                toid = toFileInfo.Id;
            }

            string requeststr = Program.UI.BasicUrl + "/secretCabFile/enterSecretCab?" + Util.GetUserMustIds(Program.MainController.UserInfo);
            // The file ids and target id go in the separate data argument of Execute rather than
            // in the URL, which carries only the user ids.
            string dataList = "&fileId=" + fileIds + "&toId=" + toid;
            if (!string.IsNullOrEmpty(requeststr))
            {
                NetRequestTask task = new NetRequestTask(114, this);
                task.Execute(requeststr, dataList,true);  
            }
        }
        #endregion

        #region 回调接口
        public void NetCallback(int requestType, params object[] param)
        {
            // A null or empty reply is ignored; a reply with success false shows msg and stops
            // before any type-specific handling.
            string res = param[0] as string;
            if (string.IsNullOrEmpty(res))
            {
                return;
            }
            JObject o = JObject.Parse(res);
            bool success = Convert.ToBoolean(Util.GetJsonValue(o.Children(), "success"));
            string msg = Util.GetJsonValue(o.Children(), "msg");
            if (!success)
            {
                Util.ShowMessageBox("操作失败：" + msg, MyMessageBoxIcon.Error,this);
                return;
            }

            if (requestType == 116)//获取列表
            {
                if (success)
                {
                    JToken data = o["data"];
                    if (data != null)
                    {
                        if (data is JArray)
                        {
                            JArray array = (JArray)data;
                            JEnumerable<JToken> jtokens = array.Children();
                            var jtokensEnumerator = jtokens.GetEnumerator();
                            fileInfoList.Clear();
                            while (jtokensEnumerator.MoveNext())
                            {
                                JToken token = jtokensEnumerator.Current;
                                if (token is JObject || ((JProperty)token).Value is JObject)
                                {
                                    // Every object entry is kept here, files included;
                                    // UpdateFileTreeView filters out everything but folders later.
                                    fileInfoList.Add(parseFileObject((JObject)token));
                                }
                            }
                            UpdateFileTreeView();
                            return;
                        }
                    }
                }
            }
            else if (requestType == 20)//刷新
            {
                if (success)
                {
                    // This sends a new list request for the parent of the created folder. The
                    // UpdateFileTreeView call below runs at once on the current fileInfoList, and
                    // the 116 reply later rebuilds selectNode's children again.
                    RequestSafeFileList(requestId);
                    UpdateFileTreeView();
                    // The main file view is refreshed as well, either fully or by reloading its
                    // current parent, depending on its updateFlag.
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
            else if (requestType == 114)//转入
            {
                if (success)
                {
                    // DialogResult is set before Close; the owner is then told OK and receives the
                    // tags from GetTags.
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                    if (DlgCallback != null)
                    {
                        DlgCallback.DialogCallback((int)DialogType, DialogResult.OK, GetTags());
                    }
                }
            }
        }


        #endregion

        #region UI
        private void UpdateFileTreeView()
        {
            // The existing children of selectNode are replaced, not merged, so reloading a folder
            // drops nodes for folders the server no longer lists.
            selectNode.Nodes.Clear();
            TreeNode tn;
            foreach (NorsarelFileInfo fileInfo in fileInfoList)
            {
                // Only fileType 0 entries become nodes, and each carries its NorsarelFileInfo in
                // Tag so that later double-clicks and moves can read its Id.
                if (fileInfo.FileType == 0)//文件夹
                {
                    tn = new TreeNode(fileInfo.FileName);
                    tn.Tag = fileInfo;
                    selectNode.Nodes.Add(tn);
                }
            }
            selectNode.Expand();
        }

        #endregion

        #region 转换实体对象
        private NorsarelFileInfo parseFileObject(JObject jobj)
        {
            JObject fileObj = jobj;
            // Fields are read as strings; fileType goes through Convert.ToInt32, so it has to be
            // numeric text. An empty size is replaced by "0", so size "" gives FileSize 0, while
            // "2048" gives 2048.
            NorsarelFileInfo item = new NorsarelFileInfo()
            {
                Id = Util.objToString(fileObj["id"]),
                ParentId = Util.objToString(fileObj["parentId"]),
                OwnerType = Util.objToString(fileObj["ownerType"]),
                OwnerId = Util.objToString(fileObj["ownerId"]),
                FileType = Convert.ToInt32(Util.objToString(fileObj["fileType"])),
                FileName = Util.objToString(fileObj["fileName"]),
                NorsarelFileName = Util.objToString(fileObj["norsarelFileName"]),
                FileSize = Convert.ToInt64(string.IsNullOrEmpty(Util.objToString(fileObj["size"])) ? "0" : Util.objToString(fileObj["size"])),
                Hash = Util.objToString(fileObj["hash"]),
                Ctime = Util.objToString(fileObj["ctime"]),
                Mtime = Util.objToString(fileObj["mtime"])
            };
            return item;
        }
        #endregion

        /// <summary>
        /// Double-clicking a node with no children loads its subfolders. Any other double-click
        /// reloads the root into the root node.
        /// </summary>
        private void treeView_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // GetNodeCount(true) counts all descendants, so only a node that has never been filled
            // counts as a leaf; a leaf without a tag, such as an empty top node, does nothing.
            selectNode = this.treeView.SelectedNode;
            if (selectNode != null && selectNode.GetNodeCount(true) == 0)
            {//叶子
                NorsarelFileInfo fileInfo = selectNode.Tag as NorsarelFileInfo;
                if (fileInfo != null)
                {
                    RequestSafeFileList(fileInfo.Id);
                }
            }
            else
            {
                // Resetting selectNode to the top node makes the reply replace the top level,
                // which also drops any deeper levels already loaded.
                selectNode = rootNode;
                RequestSafeFileList("");
            }
        }

        private void btn_New_Click(object sender, EventArgs e)
        {
            WorkSpaceEnum curWorkspace = Program.MainController.CurrentWorkspace;
            // obparams holds the target folder info and a flag; the flag is set to 1 before either
            // DoAction call.
            object[] obparams = new object[2];
            obparams[0] = new NorsarelFileInfo();
            obparams[1] = 0;
            NorsarelFileInfo todirFileInfo = new NorsarelFileInfo();
            selectNode = this.treeView.SelectedNode;
            obparams[1] = 1;
            String strTvName;
            InputDialog inputDialog;
            // With a tagged node selected, the new folder goes under that folder and its Id is
            // passed on as the tag. Otherwise selectNode becomes the top node, DoAction receives a
            // blank NorsarelFileInfo, and the tag is empty.
            if (selectNode != null && selectNode.Tag != null)
            {
                todirFileInfo = selectNode.Tag as NorsarelFileInfo;
                selTreeNodes = todirFileInfo.Id;
                obparams[0] = todirFileInfo;
                Program.MainController.DoAction(21, obparams);
                strTvName = "";
                strTvName = "新建文件夹";
                inputDialog = new InputDialog();
                inputDialog.Text = "请输入文件名称";
                inputDialog.SetDefaultText(strTvName, 0, 5);
                // DialogType 20, with this dialog as DlgCallback, routes the entered name back
                // into DialogCallback below; the tags are 1 and the parent id.
                inputDialog.DlgCallback = this;
                inputDialog.DialogType = 20;
                inputDialog.SetTags(1, selTreeNodes);
                inputDialog.ShowOnScreenCenter(this);
            }
            else
            {
                selectNode = treeView.Nodes[0];
                Program.MainController.DoAction(21, obparams);
                String strtvName = "";
                strtvName = "新建文件夹";
                InputDialog inputDialog2 = new InputDialog();
                inputDialog2.Text = "请输入文件名称";
                inputDialog2.SetDefaultText(strtvName, 0, 5);
                inputDialog2.DlgCallback = this;
                inputDialog2.DialogType = 20;
                inputDialog2.SetTags(1, "");
                inputDialog2.ShowOnScreenCenter(this);
            }
        }

        /// <summary>
        /// Only a confirmed type 20 dialog is handled; any other type or result is ignored.
        /// </summary>
        public void DialogCallback(int dialogType, DialogResult dialogResult, params object[] results)
        {
            //以下为dialogtype=20时，接口的回调        
            if (dialogType == 20 && dialogResult == DialogResult.OK)
            {
                // results[0] is the entered name and results[1] is the tags array set with
                // SetTags, so tags[0] is 1 and tags[1] is the parent id.
                Object[] tags = (Object[])results[1];
                string strName = (string)results[0];
                string[] retvalue = null;
                // NewFolder returns the action URL and its data; the request is sent only when
                // both are non-empty, and its reply arrives as type 20.
                retvalue = Program.MainController.FileViewModel.NewFolder(strName, int.Parse(tags[0].ToString()), "", "");
                requestId = tags[1].ToString();
                if (retvalue != null)
                {
                    string actionUrl = retvalue[0];
                    string dataList = retvalue[1];
                    if (!String.IsNullOrEmpty(actionUrl) && !String.IsNullOrEmpty(dataList))
                    {
                        NetRequestTask task = new NetRequestTask(20, this);
                        task.Execute(actionUrl, dataList, true);
                    }
                }
            }
          
        }
    }
}
