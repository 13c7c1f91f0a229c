/*
 * Lets the user pick a folder from a cloud file tree that is filled one level at a time by network
 * requests. On load the root node gets a placeholder file record, becomes the current node, and
 * its listing is requested. NetCallback parses the JSON reply's "data" array into fileInfoList,
 * and UpdateFileTreeView replaces the current node's children with those entries. Double-clicking
 * a node that has no children makes it current and requests its listing by Id. selectNodeCloudFile
 * is the shared state: replies attach under it, OK sets it to the chosen node, and the getters
 * read its Tag, so they belong after OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using ControlExs;

namespace MobileCloud.Dialog
{
    public partial class SelectCloudFileDlg : BasicDialog, INetCallback
    {
        /// <summary>
        /// Request code handed to NetRequestTask and matched in NetCallback, so only replies
        /// carrying this code fill the tree.
        /// </summary>
        private const int REQUEST_FILE_LIST_FOR_SELECT = 141;
        /// <summary>
        /// Holds only the most recent listing, because NetCallback clears it before each parse.
        /// </summary>
        private List<NorsarelFileInfo> fileInfoList = new List<NorsarelFileInfo>();
        public SelectCloudFileDlg()
        {
            InitializeComponent();
        }
        private void RequestFileList(string parentId)
        {
            // The owner id comes from the logged-in user, and the extra query parameters from
            // Util.GetUserMustIds are appended at the end.
            string url = Program.UI.BasicUrl + "/personalcontrol/userfilelist?ownerId=" + Program.MainController.UserInfo.UserId
                + "&ownerType=0&parentId=" + parentId + "&path=system:root:normal&start=-1&limit=-1&order=fileName&asc=asc"
                    + Util.GetUserMustIds(Program.MainController.UserInfo);
            if (!string.IsNullOrEmpty(url))
            {
                // Passes this dialog as the callback target, with the request code that
                // NetCallback checks.
                NetRequestTask task = new NetRequestTask(REQUEST_FILE_LIST_FOR_SELECT, this, null);
                task.Execute(url, true);
            }
        }
        public void NetCallback(int requestType, params object[] param)
        {
            try
            {
                // The reply text is expected in the first parameter; if it is null or empty, a
                // warning is shown and nothing changes.
                string jsonStr = param[0] as string;
                if (string.IsNullOrEmpty(jsonStr))
                {
                    Util.ShowMessageBox("操作失败", MyMessageBoxIcon.Warning, this);
                    return;
                }
                JObject jobj = JObject.Parse(jsonStr);
                // A reply whose "success" is false stops here and shows its "msg", leaving the
                // tree as it was.
                bool success = Convert.ToBoolean(Util.GetJsonValue(jobj.Children(), "success"));
                string msg = Util.GetJsonValue(jobj.Children(), "msg");
                if (!success)
                {
                    Util.ShowMessageBox("操作失败：" + msg, MyMessageBoxIcon.Warning, this);
                    return;
                }
                if (requestType == REQUEST_FILE_LIST_FOR_SELECT)
                {
                    if (success)
                    {
                        JToken jtokenNode = jobj["data"];
                        if (jtokenNode != null && jtokenNode is JArray)
                        {
                            JArray jarray = (JArray)jtokenNode;
                            JEnumerable<JToken> jEnum = jarray.Children();
                            System.Collections.IEnumerator enumer = jEnum.GetEnumerator();
                            fileInfoList.Clear();
                            while (enumer.MoveNext())
                            {
                                JToken child = (JToken)enumer.Current;
                                if (child is JObject || ((JProperty)child).Value is JObject)
                                {
                                    fileInfoList.Add(parseFileObject((JObject)child));
                                }
                            }
                            // Runs only when "data" is a JSON array; any other shape leaves both
                            // the list and the tree untouched.
                            this.UpdateFileTreeView();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Parse and conversion errors, such as a non-numeric fileType from
                // parseFileObject, end up here and are shown as the exception text.
                Util.ShowMessageBox(e.ToString(), MyMessageBoxIcon.Warning, this);
            }
        }
        private void UpdateFileTreeView()
        {
            // Children are cleared first, so a repeated listing for the same node replaces entries
            // instead of duplicating them.
            selectNodeCloudFile.Nodes.Clear();
            TreeNode node;
            foreach (NorsarelFileInfo fileInfo in fileInfoList)
            {
                // Only entries whose FileType is 0 become nodes; all other entries are dropped
                // from the tree.
                if (fileInfo.FileType == 0)
                {
                    node = new TreeNode(fileInfo.FileName);
                    // The record is stored in Tag, where the double-click handler and the getters
                    // read its Id and FileName.
                    node.Tag = fileInfo;
                    selectNodeCloudFile.Nodes.Add(node);
                }
            }
            selectNodeCloudFile.Expand();
        }
        private NorsarelFileInfo parseFileObject(JObject fileObject)
        {
            // A missing or empty size becomes 0, which keeps Convert.ToInt64 from failing on an
            // empty string.
            return new NorsarelFileInfo()
            {
                Id = Util.objToString(fileObject["id"]),
                ParentId = Util.objToString(fileObject["parentId"]),
                OwnerType = Util.objToString(fileObject["ownerType"]),
                OwnerId = Util.objToString(fileObject["ownerId"]),
                FileType = Convert.ToInt32(Util.objToString(fileObject["fileType"])),
                FileName = Util.objToString(fileObject["fileName"]),
                NorsarelFileName = Util.objToString(fileObject["norsarelFileName"]),
                FileSize = Convert.ToInt64(string.IsNullOrEmpty(Util.objToString(fileObject["size"]))
                                                                   ? "0" : Util.objToString(fileObject["size"])),
                Hash = Util.objToString(fileObject["hash"]),
                Ctime = Util.objToString(fileObject["ctime"]),
                Mtime = Util.objToString(fileObject["mtime"])
            };
        }

        private void SelectCloudFileDlg_Load(object sender, EventArgs e)
        {
            //初始化目录树
            rootNodeCloudFile = treeView_cloudfile.Nodes[0];
            // The root record has no Id, only a name; GetSelectPathName uses that name as the
            // first path segment.
            NorsarelFileInfo norsarelFile = new NorsarelFileInfo();
            norsarelFile.ParentId = "";
            norsarelFile.FileName = "我的云盘";
            rootNodeCloudFile.Tag = norsarelFile;
            selectNodeCloudFile = rootNodeCloudFile;
            RequestFileList("");
        }

        private void treeView_cloudfile_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            selectNodeCloudFile = treeView_cloudfile.SelectedNode;
            // Only a node with no child nodes is fetched, so a folder that already loaded children
            // is not requested again.
            if (selectNodeCloudFile != null && selectNodeCloudFile.GetNodeCount(true) == 0)
            {
                NorsarelFileInfo file = selectNodeCloudFile.Tag as NorsarelFileInfo;
                if (file != null)
                {
                    RequestFileList(file.Id);
                }
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Stores the highlighted node so the getters read the final choice even if it was
            // never double-clicked.
            selectNodeCloudFile = treeView_cloudfile.SelectedNode;
            if (selectNodeCloudFile == null)
            {
                Util.ShowMessageBox("请选择路径", MyMessageBoxIcon.Warning, this);
                return;
            }
            DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            this.Close();
        }
        public string GetSelectPathName()
        {
            string pathname = ((NorsarelFileInfo)(selectNodeCloudFile.Tag)).FileName;
            // Walks up to the root and prepends each parent's name, for example root "R", child
            // "A" and grandchild "B" give "R\A\B".
            for (TreeNode node = selectNodeCloudFile; node.Parent != null; node = node.Parent)
            {
                pathname = ((NorsarelFileInfo)(node.Parent.Tag)).FileName + "\\" + pathname;
            }
            return pathname;
        }
        public string GetSelectPathId()
        {
            // For the root node this returns its unset Id, since the load handler assigns no Id
            // there.
            string pathid = ((NorsarelFileInfo)(selectNodeCloudFile.Tag)).Id;
            return pathid;
        }
        public string GetCloudFileName()
        {
            return ((NorsarelFileInfo)(selectNodeCloudFile.Tag)).FileName;
        }
    }
}
