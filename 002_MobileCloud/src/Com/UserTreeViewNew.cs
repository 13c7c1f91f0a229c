/*
 * Loads the department tree from the server and shows it in a tree view, ticking entries whose
 * names appear in a list the caller passes in. GetDepartmentData starts an asynchronous request,
 * NetCallback parses the JSON reply into the list field, and GenerateDepartTree builds nodes
 * through the recursive BindSon. Callers read results back by walking the displayed nodes, either
 * for ticked entries or for name matches, and a name search also rebuilds the tree from the
 * matches. Tree events are re-raised as this control's own events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ControlExs;
using MobileCloud.com;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace MobileCloud.Com
{
    public partial class UserTreeViewNew : UserControl, INetCallback
    {
        private bool checkBoxes;
        private List<FileSharePermissionView> departmentList=null;
        public bool CheckBoxes
        {
            get { return checkBoxes; }
            // The value reaches the tree only in the Load handler, so setting it after the control
            // has loaded changes nothing.
            set { checkBoxes = value; }
        }

        /// <summary>
        /// Holds the flat node list from the last reply, in which each node points to its parent by
        /// pid; GenerateDepartTree reorders it.
        /// </summary>
        private List<DepartmetnTreeNode> list = null;
        /// <summary>
        /// Cached top node: a non-search rebuild re-adds it instead of building again, so it must
        /// be cleared whenever new data should be shown.
        /// </summary>
        private TreeNode root = null;

        public UserTreeViewNew()
        {
            this.InitializeComponent();
        }

        private void UserTreeViewNew_Load(object sender, EventArgs e)
        {
            baseTreeView1.CheckBoxes = checkBoxes;
        }

        public void GetDepartmentData(List<FileSharePermissionView> depList=null)
        {
            // These entries set which nodes start ticked, matched by name only.
            departmentList = depList;
            // Clearing the cache forces the reply to be built into a new tree rather than reusing
            // the previous root.
            root = null;
            string url = Program.UI.BasicUrl + "/userManage/departmentTree?isHasUser=false" + "&isNeedSite=false" + "&isRemoveOwn=true";
            url = url + Util.GetUserMustIds(Program.MainController.UserInfo);
            NetRequestTask task = new NetRequestTask((int)CommandID.N_GET_DEPARTMENT_TREE, this);
            // The reply arrives later in NetCallback, so the tree is still the old one when this
            // method returns.
            task.Execute(url, true);

        }

        public void NetCallback(int requestType, params object[] param)
        {
            string data = param[0] as string;
            // An empty reply leaves the tree as it was, without any message.
            if (string.IsNullOrEmpty(data))
            {
                return;
            }
            JObject jo = JObject.Parse(data);
            bool success = Convert.ToBoolean(Util.GetJsonValue(jo.Children(), "success"));
            string msg = Util.GetJsonValue(jo.Children(), "msg");
            if (!success)
            {
                // A failed reply shows the server message and stops before the tree is touched.
                Util.ShowMessageBox(string.Format("操作失败：{0}", msg), MyMessageBoxIcon.Error, Program.UI.MainForm);
                return;
            }
            if (requestType ==(int)CommandID.N_GET_DEPARTMENT_TREE)
            {
                JToken jData = jo["data"] as JToken;
                if (null != jData && jData is JArray)
                {
                    String fileDepartmentStr = jData.ToString();                    
                    list = JsonConvert.DeserializeObject<List<DepartmetnTreeNode>>(fileDepartmentStr);
                    // An empty array also leaves the previous tree in place.
                    if (null!= list && list.Count > 0)
                    {
                        baseTreeView1.Visible = true;
                        GenerateDepartTree(list);
                    }
                }
            }
        }

        private void GenerateDepartTree(List<DepartmetnTreeNode> _list, bool search = false)
        {
            TreeNodeCollection _root = baseTreeView1.Nodes;
            _root.Clear();
            // Early exit reuses the cached node; it happens before BeginUpdate, so no EndUpdate is
            // owed.
            if (!search && null != root)
            {
                _root.Add(root);
                return;
            }
            baseTreeView1.BeginUpdate();
            DepartmetnTreeNode rootStaff = null;
            foreach (DepartmetnTreeNode node in _list)
            {
                string pId = node.pid;
                // Outside search, the first node whose pid is "ROOT", or "current" under
                // VERSION_FLAG 1, 3 or 4, becomes the single top node; in search mode every entry
                // of the given list becomes a top node.
                if (search || (pId.Equals("current") && Program.VERSION_FLAG == 1 ||
                    ((pId.Equals("current") && (Program.VERSION_FLAG == 3 || Program.VERSION_FLAG == 4)) || pId.Equals("ROOT"))))
                {
                    if (pId.Equals("ROOT"))
                    {
                        rootStaff = node;
                    }
                    // The cache ends up holding the last top node created, which outside search is
                    // the only one.
                    root = new TreeNode();
                    root.Tag = node;
                    root.Text = node.name;
                    root.ImageIndex = 0;
                    root.SelectedImageIndex = 0;
                    root.Checked = ifContain(node.name);
                    _root.Add(root);
                    if (!search)
                    {
                        break;
                    }
                }
            }
            // Children are attached only when a node with pid "ROOT" was found, and only under the
            // first top node; a top node whose pid is "current" stays without children.
            if (_root.Count > 0 && null != rootStaff)
            {
                list.Remove(rootStaff);
                // Moving the root entry to the front of the field list does not change which
                // children BindSon finds, since it matches on pid across the whole list.
                list.Insert(0, rootStaff);
                BindSon(rootStaff, list, _root[0].Nodes);
            }
            if (_root.Count > 0)
            {
                if (!search)
                {
                    // Only the normal tree opens its top level; search results stay collapsed.
                    baseTreeView1.Nodes[0].Expand();
                }
                baseTreeView1.AutoScrollOffset = new System.Drawing.Point(0, 0);
            }
            baseTreeView1.EndUpdate();
        }

        private bool ifContain(string name)
        {
            // Linear scan by exact, case-sensitive name, so two departments sharing a name are
            // ticked together; a null list ticks nothing.
            bool isFlag = false;
            if (null == departmentList)
                return isFlag;
            for (int i = 0; i < departmentList.Count; i++)
            {
                if (name.Equals(departmentList[i].name))
                {
                    isFlag = true;
                    break;
                }
            }
            return isFlag;
        }

        private void BindSonForSearch(List<DepartmetnTreeNode> _list, TreeNodeCollection tree)
        {
            TreeNode node;
            int iconIndex;
            foreach (DepartmetnTreeNode staff in _list)
            {
                if (staff.searched)
                {
                    node = new TreeNode();
                    node.Tag = staff;
                    node.Text = staff.name + " " + staff.path;
                    iconIndex = GetShowIconIndex(staff);
                    node.ImageIndex = iconIndex;
                    node.SelectedImageIndex = iconIndex;
                    node.Checked = ifContain(staff.name);
                    baseTreeView1.Nodes.Add(node);
                    BindSon(staff, _list, node.Nodes);
                }
            }
        }

        private int GetShowIconIndex(DepartmetnTreeNode node)
        {
            switch (node.nodeType)
            {
                // Icon indexes refer to the tree's image list: 1 for these nodes, 2 or 3 for staff
                // depending on the sex field being "1", 0 for departments, 3 for any other type.
                case 1://单位
                    return 1;
                case 4://员工
                    if (!string.IsNullOrEmpty(node.sex) && node.sex.Equals("1"))
                        return 2;
                    else
                        return 3;
                case 5://部门
                    return 0;
                default:
                    return 3;
            }
        }

        private void BindSon(DepartmetnTreeNode parentNode, List<DepartmetnTreeNode> _list, TreeNodeCollection tree)
        {
            // Staff nodes (type 4) never get children.
            if (parentNode.nodeType == 4)
                return;
            TreeNode node;
            int iconIndex;
            // Each call scans the whole list for entries whose pid equals this node's id and
            // recurses into each, so the pid links must not loop back to an ancestor.
            foreach (DepartmetnTreeNode staff in _list)
            {
                if (parentNode.id.Equals(staff.pid))
                {
                    node = new TreeNode();
                    node.Tag = staff;
                    node.Text = staff.name;
                    iconIndex = GetShowIconIndex(staff);
                    node.ImageIndex = iconIndex;
                    node.SelectedImageIndex = iconIndex;
                    node.Checked = ifContain(staff.name);
                    tree.Add(node);
                    BindSon(staff, _list, node.Nodes);
                }
            }
        }

        /// <summary>
        /// 返回选中的部门列表
        /// </summary>
        /// <returns></returns>
        public List<DepartmetnTreeNode> GetSelectDepartmentList()
        {
            List<DepartmetnTreeNode> selectCollection = new List<DepartmetnTreeNode>();
            DepartmetnTreeNode selectItem;
            // Walks every level depth first, so results come parent before child; nodes of type
            // USER are collected if ticked but not searched below.
            foreach (TreeNode node in baseTreeView1.Nodes)
            {
                selectItem = node.Tag as DepartmetnTreeNode;
                if (node.Checked)
                {
                    selectCollection.Add(selectItem);
                }
                if (selectItem.nodeType != (int)NodeTypeEnum.USER)
                {
                    GetNode(node, selectCollection);
                }
            }
            return selectCollection;
        }
        //返回模糊搜索列表
        public List<DepartmetnTreeNode> GetSearchDepartmentList(string depName)
        {
            List<DepartmetnTreeNode> selectCollection = new List<DepartmetnTreeNode>();
            DepartmetnTreeNode selectItem;
            foreach (TreeNode node in baseTreeView1.Nodes)
            {
                selectItem = node.Tag as DepartmetnTreeNode;
                // Top nodes match on the entry's name and deeper nodes on their displayed text;
                // matching is case-sensitive and an empty depName matches every node.
                if (selectItem.name.Contains(depName))
                {
                    selectCollection.Add(selectItem);
                }
                if (selectItem.nodeType != (int)NodeTypeEnum.USER)
                {
                    GetSearchNode(node, selectCollection, depName);
                }
            }
            // Clearing the cache lets the rebuild below replace the tree with the matches, each
            // shown as its own top node, so a matched department and a matched child of it both
            // appear at the top level.
            root = null;
            GenerateDepartTree(selectCollection, true);
            return selectCollection;
        }

        /// <summary>
        /// 递归获取选中列表
        /// </summary>
        /// <param name="node"></param>
        /// <param name="selectCollection"></param>
        private void GetNode(TreeNode node, List<DepartmetnTreeNode> selectCollection)
        {
            // A leaf adds nothing here; its own tick was already checked by the caller.
            if (node.Nodes.Count == 0)
            {
                return;
            }
            else
            {
                DepartmetnTreeNode selectItem;
                foreach (TreeNode tn in node.Nodes)
                {
                    selectItem = tn.Tag as DepartmetnTreeNode;
                    if (tn.Checked)
                    {
                        selectCollection.Add(selectItem);
                    }
                    if (selectItem.nodeType != (int)NodeTypeEnum.USER)
                    {
                        GetNode(tn, selectCollection);
                    }
                }
            }
        }

        private void GetSearchNode(TreeNode node, List<DepartmetnTreeNode> selectCollection,string depName)
        {
            if (node.Nodes.Count == 0)
            {
                return;
            }
            else
            {
                DepartmetnTreeNode selectItem;
                foreach (TreeNode tn in node.Nodes)
                {
                    selectItem = tn.Tag as DepartmetnTreeNode;
                    if (tn.Text.Contains(depName))
                    {
                        selectCollection.Add(selectItem);
                    }
                    if (selectItem.nodeType != (int)NodeTypeEnum.USER)
                    {
                        GetSearchNode(tn, selectCollection, depName);
                    }
                }
            }
        }

        #region 事件
        public delegate void AfterCheck(object sender, TreeViewEventArgs e);
        public delegate void AfterSelect(object sender, TreeViewEventArgs e);
        public delegate void NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e);

        public event AfterSelect AfterSelected;
        private void baseTreeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (null != AfterSelected)
                AfterSelected(sender, e);
        }

        public event AfterCheck AfterChecked;
        private void baseTreeView1_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (null != AfterChecked)
                AfterChecked(sender, e);
        }

        public event NodeMouseClick NodeMouseClicked;
        /// <summary>
        /// The tree fills the whole control, so its mouse-leave is raised again as this control's
        /// own MouseLeave for outside listeners.
        /// </summary>
        private void baseTreeView1_MouseLeave(object sender, EventArgs e)
        { 
            OnMouseLeave(e);
        }
        #endregion

        /// <summary>
        /// Forwards clicks unchanged; sender is the inner tree, not this control.
        /// </summary>
        private void baseTreeView1_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (null != NodeMouseClicked)
                NodeMouseClicked(sender, e);
        }


    }
}
