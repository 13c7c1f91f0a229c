/*
 * Fetches a list of user names from the server and shows them as a check-box tree under one root
 * node labelled "全部", which can be filtered by typed text. GetAllDeleteUser sends the request with
 * this control as the callback. NetCallback then stores the returned names in the names field and
 * builds the tree. userText_TextChanged rebuilds the tree from a filtered copy of that stored
 * list, and GetSelectUserList reads back the checked names. node_AfterCheck keeps parent and child
 * check boxes consistent when the user clicks them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ControlExs;
using ICSharpCode.SharpZipLib.Zip;
using MobileCloud.Com;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using CCWin.SkinControl;

namespace MobileCloud.Com
{
    public partial class DeleteUserTreeView : UserControl, INetCallback
    {
        /// <summary>
        /// Passed to NetRequestTask and compared in NetCallback to tell this response apart from
        /// other request types.
        /// </summary>
        private const int GetAllUserNameRequestCode = 154;
        /// <summary>
        /// Holds the full, unfiltered result of the last successful response; the tree may show
        /// only a filtered subset of it.
        /// </summary>
        List<string> names = new List<string>();//删除者人员列表
        public DeleteUserTreeView()
        {
            InitializeComponent();
        }
        public void GetAllDeleteUser()
        {
            string url = "";
            // Query combines the current user's id, a fixed ownerType of 4 and extra parameters
            // from Util.GetUserMustIds.
            url = Program.UI.BasicUrl + "/personalcontrol/getRecycleAllUserName?ownerId=" + Program.MainController.UserInfo.UserId + "&ownerType=4" + Util.GetUserMustIds(Program.MainController.UserInfo);
            NetRequestTask task = new NetRequestTask(GetAllUserNameRequestCode, this, null);
            task.Execute(url, true);
        }
        /// <summary>
        /// 生成删除者树
        /// </summary>
        private void GenerateDepartTree(List<string> _list)
        {
            TreeNodeCollection nodes = this.treeView_user.Nodes;
            // Clearing discards every earlier node with its check state, so rebuilding for a new
            // filter also resets all checks.
            nodes.Clear();
            TreeNode rootNode = new TreeNode();
            rootNode.Text = "全部";
            foreach (string s in _list)
            {
                TreeNode node = new TreeNode();
                node.Text = s;
                rootNode.Nodes.Add(node);
            }
            nodes.Add(rootNode);
            treeView_user.ExpandAll();
            if (nodes.Count > 0)
            {
                treeView_user.Nodes[0].EnsureVisible();
            }
        }
        //此方法可调用获取所有选择的人员
        public List<string>GetSelectUserList()
        {
            // Only the direct children of top-level nodes are read; the root's own box and any
            // deeper levels are ignored.
            List<string> list = new List<string>();
            foreach (TreeNode rootNode in treeView_user.Nodes)
            {
                TreeNodeCollection nodes = rootNode.Nodes;
                foreach (TreeNode node in nodes)
                {
                    if (node.Checked)
                    {
                        list.Add(node.Text);
                    }
                }
            }
            return list;
        }
        private void node_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Check changes made from code arrive with action Unknown; returning here stops the
            // helper methods' own Checked assignments from re-entering this handler.
            if (e.Action == TreeViewAction.Unknown)
            {
                return;
            }
            if (e.Node.Checked)
            {
                if (e.Node.Nodes.Count > 0)
                {
                    // Checking a node checks its whole subtree.
                    SetCheckAllChildrenNodes(e.Node.Nodes, true);
                }
            }
            else
            {
                if (e.Node.Nodes.Count > 0)
                {
                    // Unchecking clears the whole subtree and every ancestor up to the root.
                    CheckFalseAllNodes(e.Node.Nodes);
                }
                if (e.Node.Parent != null)
                {
                    CheckFalsePNode(e.Node.Parent);
                }
                if (e.Node.Nodes.Count > 0)
                {
                    SetCheckAllChildrenNodes(e.Node.Nodes, false);
                }
            }
            // The parent ends up checked only if all its children are checked: with three children
            // and two checked it stays unchecked, and checking the third checks it. Only the
            // direct parent is updated here.
            bool flag = true;
            if (e.Node.Parent != null)
            {
                for (int i = 0; i < e.Node.Parent.Nodes.Count; i++)
                {
                    if (e.Node.Parent.Nodes[i].Checked == false)
                    {
                        flag = false;
                    }
                }
                e.Node.Parent.Checked = flag;
            }
        }

        private void SetCheckAllChildrenNodes(TreeNodeCollection nodes, bool isCheck)
        {

            foreach (TreeNode node in nodes)
            {
                node.Checked = isCheck;
                if (node.Nodes.Count > 0)
                {
                    SetCheckAllChildrenNodes(node.Nodes, isCheck);
                }
            }
        }
        private void CheckFalseAllNodes(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                node.Checked = false;
                if (node.Nodes.Count > 0)
                {
                    CheckFalseAllNodes(node.Nodes);
                }
            }
        }
        /// <summary>
        /// Walks upward, unchecking each ancestor in turn until it reaches a node with no parent.
        /// </summary>
        private void CheckFalsePNode(TreeNode node)
        {
            node.Checked = false;
            if (node.Parent != null)
            {
                CheckFalsePNode(node.Parent);
            }
        }
        public void NetCallback(int requestType, params object[] param)
        {
            string strResult = param[0] as string;
            // A null or empty response is dropped without any message.
            if (string.IsNullOrEmpty(strResult))
            {
                return;
            }
            JObject result = JObject.Parse((string)param[0]);
            bool success = Convert.ToBoolean(Util.GetJsonValue(result.Children(), "success"));
            string msg = Util.GetJsonValue(result.Children(), "msg");
            // A false "success" flag shows the server's "msg" in an error box and leaves the tree
            // as it was.
            if (!success)
            {
                Util.ShowMessageBox("操作失败：" + msg, MyMessageBoxIcon.Error, Program.UI.MainForm);
                return;
            }
            if (requestType == GetAllUserNameRequestCode)
            {
                // The list is cleared first so that a repeated response replaces the names rather
                // than adding to them.
                names.Clear();
                JToken arrayToken = result["data"];
                if (arrayToken != null && arrayToken is JArray)
                {
                    JArray array = (JArray)arrayToken;

                    for (int i = 0; i < array.Count; i++)
                    {
                        names.Add(array[i] + "");
                    }

                }
                // Runs even when "data" is missing or not an array, which leaves only an empty
                // root node.
                GenerateDepartTree(names);
            }
        }
        private void btn_seach_user_Click(object sender, EventArgs e)
        {
            // Emptying the text raises TextChanged, which restores the full list and the search
            // icon.
            this.userText.Text = "";
        }
        private void userText_TextChanged(object sender, EventArgs e)
        {
            string text = this.userText.Text;
            List<string> lists = new List<string>();
            btn_seach_user.Image = (string.IsNullOrEmpty(text)) ? global::MobileCloud.Properties.Resources.search : global::MobileCloud.Properties.Resources.clearSearch;
            // With no stored names, the tree is left untouched.
            if (names != null && names.Count > 0)
            {
                foreach (string item in names)
                {
                    // Contains is case-sensitive, and empty text matches every name, so clearing
                    // the filter shows the whole list again.
                    if (item.Contains(text))
                    {
                        lists.Add(item);
                    }
                }
                GenerateDepartTree(lists);
            }
        }
    }
}
