/*
 * Loads, edits and saves the per-user and per-group permission entries for one library node. When
 * the dialog loads it requests the node's current entries, and NetCallback turns the JSON reply
 * into CompanyLibPermission objects that InitData wraps as AuthorityItemData rows in
 * flowLayoutPermission. The user tree on the left feeds new rows through AddItem (the ">>" button)
 * and through ActionCallback, and RemoveItem drops rows whose own check box is ticked. Clicks on
 * the column headers set one permission index on every listed row. OK posts all rows back,
 * "inherit parent" posts a reset request, and both disable the buttons until NetCallback
 * re-enables them.
 */
using ControlExs;
using MobileCloud.Com;
using MobileCloud.com;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace MobileCloud.EnterpriseLibrary
{
    public partial class AuthorityManageDialog : BasicDialog, INetCallback, IActionCallback
    {
        #region 成员变量
        /// <summary>
        /// Node whose permissions are edited; it goes into the query string of all three requests
        /// and is stamped on every row this dialog creates.
        /// </summary>
        private string libNodeId = null;

        /// <summary>
        /// Set by MSG_SEARCH in ActionCallback to whether the search text is non-empty; AddItem
        /// reads it to decide whether an existing entry must be put back into the visible list.
        /// </summary>
        private bool isSearchView = false;
        public bool IsSearchView
        {
            get { return isSearchView; }
            set { isSearchView = value; }
        }
        /// <summary>
        /// Filled from the "extraUsers" array of the load reply, and replaced only when that node
        /// is a JSON array.
        /// </summary>
        private List<ExtraUser> extraUserList = new List<ExtraUser>();


        /// <summary>
        /// Entries from the last load reply; InitData rebuilds the whole list view from it.
        /// </summary>
        private List<CompanyLibPermission> companyLibPermissionList = new List<CompanyLibPermission>();

        /// <summary>
        /// 选择访问权限
        /// </summary>
        private bool boolcheckRead = false;

        /// <summary>
        /// 选择可写权限
        /// </summary>
        private bool boolcheckWrite = false;

        /// <summary>
        /// 选择上传权限
        /// </summary>
        private bool boolcheckUpload = false;

        /// <summary>
        /// 选择重命名权限
        /// </summary>
        private bool boolcheckRename = false;

        /// <summary>
        /// 选择删除权限
        /// </summary>
        private bool boolcheckDelete = false;

        /// <summary>
        /// 选择下载权限
        /// </summary>
        private bool boolcheckOutLib = false;

        /// <summary>
        /// 选择历史访问权限
        /// </summary>
        private bool boolcheckHistory = false;

        /// <summary>
        /// 选择日志权限
        /// </summary>
        private bool boolcheckLog = false;

        /// <summary>
        /// Like the other header flags, this holds the last value pushed to its column rather than
        /// being read back from the rows, so the first click sets the column even if every row
        /// already has it; RemoveItem resets all flags once the list is empty.
        /// </summary>
        bool boolcheckLock = false;
        #endregion

        #region public function
        /// <summary>
        /// InitializeComponent must run first because every later statement touches controls it
        /// creates.
        /// </summary>
        public AuthorityManageDialog(string libNodeId)
        {
            InitializeComponent();

            // Tells the flow view what kind of rows it holds, so the AuthorityItemData objects
            // added later are laid out as permission rows.
            flowLayoutPermission.FlowObjectType = FlowObjectType.AuthorityItemData;

            SetDbStyle();

            this.libNodeId = libNodeId;
            // Routes the tree's add, search and node-change messages into ActionCallback.
            userTreeview.Callback = this;
            userTreeview.TreeView_user.DrawActionIcon = true;
            userTreeview.TreeView_user.ParentView = this;
        }

        private void SetDbStyle()
        {
            // DoubleBuffered is protected on Control, so it is fetched by reflection with
            // NonPublic flags and handed to Util.SetControlDoubleBuffered.
            PropertyInfo p = this.GetType().GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic);
            Util.SetControlDoubleBuffered(this, p);
        }

        //窗体加载处理函数
        private void AuthorityManageDialog_Load(object sender, EventArgs e)
        {
            // The entry list is requested on Load, while the slower user tree is filled later in
            // the Shown handler.
            GetAllNewPermissions();
        }

        /// <summary>
        /// Runs on the UI thread from NetCallback after a successful load reply.
        /// </summary>
        private void InitData()
        {
            // Clearing first keeps a repeated load from stacking duplicate rows.
            flowLayoutPermission.ClearData();

            foreach (CompanyLibPermission permission in companyLibPermissionList)
            {
                AuthorityItemData item = new AuthorityItemData(permission);

                //权限管理比较特殊，这里即便传入false，也是做排序
                flowLayoutPermission.Add(item, false);
            }

            //权限管理比较特殊，这里需要在外层调用update才可以把含有分页的整个列表刷出来
            flowLayoutPermission.UpdateView();
        }

        #endregion

        #region Net Function

        //获取最新的配置项
        private void GetAllNewPermissions()
        {
            // The query string holds the node id plus whatever Util.GetUserMustIds appends for the
            // signed-in user; the reply arrives in NetCallback under GETALLNEWPERMISSIONS.
            string url = Program.UI.BasicUrl + "/company/getAllNewPermissions?libNodeId=" + this.libNodeId + Util.GetUserMustIds(Program.MainController.UserInfo);

            NetRequestTask task = new NetRequestTask((int)Request.GETALLNEWPERMISSIONS, this, null);

            task.Execute(url, true);
        }

        /// <summary>
        /// Shared reply handler for all three requests, told apart by requestType; param[0] must be
        /// the JSON reply text.
        /// </summary>
        public void NetCallback(int requestType, params object[] param)
        {
            try
            {
                // Buttons are re-enabled before the reply is checked, so that after a failed save
                // or inherit the user can retry or cancel.
                btnCancel.Enabled = true;
                btnParent.Enabled = true;
                btnOK.Enabled = true;
                string content = param[0] as string;
                JObject jo = JObject.Parse(content);
                // Every reply carries "success" and "msg"; when success is false the message is
                // shown and the dialog stays open with its edits kept.
                bool success = Convert.ToBoolean(Util.GetJsonValue(jo.Children(), "success"));
                string msg = Util.GetJsonValue(jo.Children(), "msg");

                if (!success)
                {
                    Util.ShowMessageBox("操作失败：" + msg, MyMessageBoxIcon.Error, this);
                    return;
                }

                // For a load, both arrays under "data" are optional: a missing or non-array node
                // leaves the earlier list as it was, and InitData still rebuilds the view whenever
                // "data" is an object.
                if ((int)Request.GETALLNEWPERMISSIONS == requestType)
                {
                    JToken dataNode = jo["data"];
                    if (dataNode != null && dataNode is JObject)
                    {
                        JToken extraUsersNode = ((JObject)dataNode)["extraUsers"];
                        if (extraUsersNode != null && extraUsersNode is JArray)
                        {
                            extraUserList = JsonConvert.DeserializeObject<List<ExtraUser>>(extraUsersNode.ToString());
                        }

                        JToken companyLibPermissionsNode = ((JObject)dataNode)["companyLibPermissions"];
                        if (companyLibPermissionsNode != null && companyLibPermissionsNode is JArray)
                        {
                            companyLibPermissionList = JsonConvert.DeserializeObject<List<CompanyLibPermission>>(companyLibPermissionsNode.ToString());
                        }
                        InitData();
                    }
                }
                else if ((int)Request.CONFNEWLIBRARYNODE == requestType || (int)Request.NODEINHERITPPERM == requestType)
                {
                    // Saving and inheriting share this path: a success reply closes the dialog
                    // with OK, so the caller can tell it from Cancel.
                    Util.ShowMessageBox("权限设置成功", MyMessageBoxIcon.Information, this);
                    DialogResult = DialogResult.OK;
                    this.Close();
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion

        //取消按钮处理函数
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
        private void checkBoxName_CheckedChanged(object sender, EventArgs e)
        {
        }
        private void checkBoxAllUser_CheckedChanged(object sender, EventArgs e)
        {
            // Index 0 is the row's own check box, which marks it for removal.
            SetCheckedState(0, checkBoxAllUser.Checked);
        }
        private void checkVisit_CheckedChanged(object sender, EventArgs e)
        {
        }
        private void checkRead_CheckedChanged(object sender, EventArgs e)
        {
            // Each click flips the stored flag and applies it to every row, so clicks alternate
            // between setting and clearing the read column (index 2).
            boolcheckRead = !boolcheckRead;//三态选择
            SetCheckedState(2, boolcheckRead);
        }
        private void checkWrite_CheckedChanged(object sender, EventArgs e)
        {
            boolcheckWrite = !boolcheckWrite;//三态选择
            SetCheckedState(3, boolcheckWrite);
        }
        private void checkUpload_CheckedChanged(object sender, EventArgs e)
        {
            boolcheckUpload = !boolcheckUpload;//三态选择
            SetCheckedState(4, boolcheckUpload);
        }
        private void checkRename_CheckedChanged(object sender, EventArgs e)
        {
            boolcheckRename = !boolcheckRename;//三态选择
            SetCheckedState(5, boolcheckRename);
        }
        private void checkDelete_CheckedChanged(object sender, EventArgs e)
        {
            boolcheckDelete = !boolcheckDelete;//三态选择
            SetCheckedState(6, boolcheckDelete);
        }
        private void checkOutLib_CheckedChanged(object sender, EventArgs e)
        {
            boolcheckOutLib = !boolcheckOutLib;//三态选择
            SetCheckedState(7, boolcheckOutLib);
        }
        private void checkHistory_CheckedChanged(object sender, EventArgs e)
        {
            boolcheckHistory = !boolcheckHistory;//三态选择
            SetCheckedState(8, boolcheckHistory);
        }
        private void checkLog_CheckedChanged(object sender, EventArgs e)
        {
            boolcheckLog = !boolcheckLog;//三态选择
            SetCheckedState(9, boolcheckLog);
        }
        private void checkLock_CheckedChanged(object sender, EventArgs e)
        {
            boolcheckLock = !boolcheckLock;//三态选择
            SetCheckedState(10, boolcheckLock);
        }

        /// <summary>
        /// Index numbers are positions in AuthorityItemData. The headers use 2 to 10, and AddItem
        /// sets 1 and 2 (visit and read) for new entries.
        /// </summary>
        private void SetCheckedState(int index, bool isChecked)
        {
            // It walks Datalist, not AllDataList, and skips any entry that is not an
            // AuthorityItemData.
            foreach (object obj in flowLayoutPermission.Datalist)
            {
                AuthorityItemData item = obj as AuthorityItemData;
                if (item != null)
                {
                    item.SetCheckedState(index, isChecked);
                }
            }
            // Focus goes back to the list after a bulk change.
            flowLayoutPermission.SetFocus();
        }

        //添加按钮处理函数
        private void btnRight_Click(object sender, EventArgs e)
        {
            AddItem();
        }

        //移除按钮处理函数
        private void btnLeft_Click(object sender, EventArgs e)
        {
            RemoveItem();
        }

        /// <summary>
        /// Removes every row whose checkInfoChecked is set, scanning the full list rather than only
        /// the visible rows.
        /// </summary>
        private void RemoveItem()
        {
            for (int i = 0; i < flowLayoutPermission.AllDataCount(); i++)
            {
                object obj = flowLayoutPermission.AllDataList()[i];
                AuthorityItemData item = obj as AuthorityItemData;
                if (item.checkInfoChecked)
                {
                    flowLayoutPermission.Remove(obj, false);
                    // Stepping i back keeps the element that slid into slot i from being skipped;
                    // e.g. for [A✓, B✓, C], A is removed at i=0, i returns to 0, B is then removed
                    // at i=0, and C stays.
                    i--;
                }
            }

            flowLayoutPermission.UpdateView();

            // Once no rows are left, the select-all box and all header flags are reset so the next
            // header click starts by setting, not clearing.
            if (0 == flowLayoutPermission.AllDataCount())
            {
                checkBoxAllUser.Checked = false;
                boolcheckUpload = false;
                boolcheckRead = false;
                boolcheckWrite = false;
                boolcheckRename = false;
                boolcheckDelete = false;
                boolcheckOutLib = false;
                boolcheckHistory = false;
                boolcheckLog = false;
                boolcheckLock = false;
            }
        }

        //添加按钮对应的，将里边选择的用户添加到列表中
        private void AddItem()
        {
            // Tab 0 of the user tree lists users and any other tab lists groups; only the
            // selection on the active tab is added.
            if (0 == userTreeview.TabControl.SelectedIndex)
            {
                List<DepartmetnTreeNode> userList = userTreeview.GetSelectUserList();
                foreach (DepartmetnTreeNode user in userList)
                {
                    AuthorityItemData item = IsContainAuthorityItemData(user);
                    if (null == item)
                    {
                        // New user rows use type 0, with the user id as both id and userId, and
                        // start with index 1 and index 2 checked.
                        AuthorityItemData newItem = new AuthorityItemData(new CompanyLibPermission() { id = user.id, userId = user.id, userName = user.name, libNodeId = this.libNodeId, type = 0, inheritStatus = (int)ReverseState.NOREVERSE });

                        //设置访问权限
                        newItem.SetCheckedState(1, true);

                        //设置只读权限
                        newItem.SetCheckedState(2, true);

                        flowLayoutPermission.Add(newItem, false);
                    }
                    else
                    {
                        // An entry that already exists is never duplicated; in search view it is
                        // added back to Datalist only if no row there has the same userId.
                        if (null != item && isSearchView)
                        {
                            bool isContain = false;
                            foreach (object obj in flowLayoutPermission.Datalist)
                            {
                                AuthorityItemData itemData = obj as AuthorityItemData;
                                if (itemData != null && user.id == itemData.CompanyLibPermission.userId)
                                {
                                    isContain = true;
                                    break;
                                }
                            }

                            if (!isContain)
                            {
                                flowLayoutPermission.Datalist.Add(item);
                            }
                        }
                    }

                }
            }
            else
            {
                // Groups follow the same path as users, with the group Id used as id and userId.
                List<GroupManageEntity> groupList = userTreeview.GetSelectGroupList();
                foreach (GroupManageEntity group in groupList)
                {
                    AuthorityItemData item = IsContainAuthorityItemData(group);
                    if (null == item)
                    {
                        // Group rows use type 1 and get the same default indexes 1 and 2.
                        AuthorityItemData newItem = new AuthorityItemData(new CompanyLibPermission() { id = group.Id, userId = group.Id, userName = group.Name, libNodeId = this.libNodeId, type = 1, inheritStatus = (int)ReverseState.NOREVERSE });

                        //设置访问权限
                        newItem.SetCheckedState(1, true);

                        //设置只读权限
                        newItem.SetCheckedState(2, true);


                        flowLayoutPermission.Add(newItem, false);
                    }
                    else
                    {
                        if (null != item && isSearchView)
                        {
                            bool isContain = false;
                            foreach (object obj in flowLayoutPermission.Datalist)
                            {
                                AuthorityItemData itemData = obj as AuthorityItemData;
                                if (itemData != null && group.Id == itemData.CompanyLibPermission.userId)
                                {
                                    isContain = true;
                                    break;
                                }
                            }

                            if (!isContain)
                            {
                                flowLayoutPermission.Datalist.Add(item);
                            }
                        }
                    }
                }
            }

            // Adds are queued with false and shown in one refresh at the end, as in InitData.
            flowLayoutPermission.UpdateView();
        }

        //判断列表中是否包含用户组,包含就返回true
        private bool IsContain(GroupManageEntity group)
        {
            // Searches the full list, so entries hidden by a search still count; a group entry
            // stores its group Id in userId, which is what the match compares.
            foreach (object obj in flowLayoutPermission.AllDataList())
            {
                AuthorityItemData item = obj as AuthorityItemData;
                if (item != null && group.Id == item.CompanyLibPermission.userId)
                {
                    return true;
                }
            }
            return false;
        }

        //判断列表中是否包含用户，包含就返回true
        private bool IsContain(DepartmetnTreeNode user)
        {
            foreach (object obj in flowLayoutPermission.AllDataList())
            {
                AuthorityItemData item = obj as AuthorityItemData;
                if (item != null && user.id == item.CompanyLibPermission.userId)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same scan as IsContain, but returns the matching row so AddItem can put it back into the
        /// visible list.
        /// </summary>
        private AuthorityItemData IsContainAuthorityItemData(GroupManageEntity group)
        {
            foreach (object obj in flowLayoutPermission.AllDataList())
            {
                AuthorityItemData item = obj as AuthorityItemData;
                if (item != null && group.Id == item.CompanyLibPermission.userId)
                {
                    return item;
                }
            }
            return null;
        }

        private AuthorityItemData IsContainAuthorityItemData(DepartmetnTreeNode user)
        {
            foreach (object obj in flowLayoutPermission.AllDataList())
            {
                AuthorityItemData item = obj as AuthorityItemData;
                if (item != null && user.id == item.CompanyLibPermission.userId)
                {
                    return item;
                }
            }
            return null;
        }

        //点击 ’继承父目录权限‘
        private void btnParent_Click(object sender, EventArgs e)
        {
            // Buttons stay disabled until NetCallback handles the reply, which blocks double
            // submits.
            btnCancel.Enabled = false;
            btnOK.Enabled = false;
            btnParent.Enabled = false;
            NodeInheritpPerm();
        }

        //点击 ’保存‘时设置新的目录下用户组或用户的权限（同步到子节点）
        private void ConfNewLibraryNode()
        {
            // Array slots follow AllDataList order; a slot whose entry is not an AuthorityItemData
            // stays null and is serialized as null.
            CompanyLibPermission[] companyLibPermissions = new CompanyLibPermission[flowLayoutPermission.AllDataList().Count];
            for (int i = 0; i < flowLayoutPermission.AllDataList().Count; i++)
            {
                object obj = flowLayoutPermission.AllDataList()[i];
                AuthorityItemData item = obj as AuthorityItemData;
                if (null != item)
                {
                    CompanyLibPermission permission = item.CompanyLibPermission;
                    string per = item.GetPermissinString();
                    // The row's check-box state is written into the permission string and a 0/1
                    // lockUser just before sending, so edits made in the list reach the server
                    // only at this point.
                    permission.permission = per;
                    permission.lockUser = item.checkLockChecked ? 1 : 0;
                    companyLibPermissions[i] = permission;
                }
            }

            // Every row in the full list is sent, whatever the current search or filter, so the
            // request replaces the node's whole set of entries.
            string companyLibPermissionsStr = JsonConvert.SerializeObject(companyLibPermissions);

            string url = Program.UI.BasicUrl + "/company/confNewLibraryNode?libNodeId=" + this.libNodeId + Util.GetUserMustIds(Program.MainController.UserInfo);
            // The JSON is URL-encoded and added to the form body under the companyLibPermStr field.
            string postData = "&companyLibPermStr=" + System.Net.WebUtility.UrlEncode(companyLibPermissionsStr);

            // Uses the same long Timeout as NodeInheritpPerm, and the reply goes to NetCallback
            // under CONFNEWLIBRARYNODE.
            NetRequestTask task = new NetRequestTask((int)Request.CONFNEWLIBRARYNODE, this, null) { Timeout = 600000, ParentForm = this };
            task.Execute(url, postData, true);
        }

        //点击 ’保存‘时继承父目录权限，用于还原继承父级权限的权限（同步到子节点）
        private void NodeInheritpPerm()
        {
            // Sends only the node id and user ids; none of the edits in the list are sent.
            string url = Program.UI.BasicUrl + "/company/nodeInheritpPerm?libNodeId=" + this.libNodeId + Util.GetUserMustIds(Program.MainController.UserInfo);

            NetRequestTask task = new NetRequestTask((int)Request.NODEINHERITPPERM, this, null) { Timeout = 600000, ParentForm = this };

            task.Execute(url, true);
        }

        //确定按钮处理函数
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Same button lockout as btnParent_Click; NetCallback re-enables the buttons when the
            // reply arrives.
            btnCancel.Enabled = false;
            btnOK.Enabled = false;
            btnParent.Enabled = false;
            ConfNewLibraryNode();
        }

        //窗口显示完成处理函数，避免影响窗口显示速度
        private void AuthorityManageDialog_Shown(object sender, EventArgs e)
        {
            userTreeview.GetUserTreeData(-1);
        }

        /// <summary>
        /// Messages come from userTreeview, which the constructor set up with this dialog as its
        /// callback.
        /// </summary>
        public void ActionCallback(int requestType, params object[] results)
        {
            if ((int)MsgID.MSG_ADD_USER == requestType)
            {
                // Only a user from the users tab is added here, with the same defaults as AddItem;
                // on any other tab nothing is added but the view is still refreshed.
                if (0 == userTreeview.TabControl.SelectedIndex)
                {
                    DepartmetnTreeNode user = results[0] as DepartmetnTreeNode;
                    if (!IsContain(user))
                    {
                        AuthorityItemData item = new AuthorityItemData(new CompanyLibPermission() { id = user.id, userId = user.id, userName = user.name, libNodeId = this.libNodeId, type = 0, inheritStatus = (int)ReverseState.NOREVERSE });

                        //设置访问权限
                        item.SetCheckedState(1, true);

                        //设置只读权限
                        item.SetCheckedState(2, true);

                        flowLayoutPermission.Add(item, false);
                    }
                }
                flowLayoutPermission.UpdateView();
            }
            else if ((int)MsgID.MSG_SEARCH == requestType)
            {
                string text = results[0] as string;
                // Empty or null text ends search view; the flag is stored both here and on the
                // flow view, because AddItem reads this copy.
                IsSearchView = !string.IsNullOrEmpty(text);
                flowLayoutPermission.IsSearchView = IsSearchView;
                flowLayoutPermission.DoSearch(text);
            }
            else if ((int)MsgID.MSG_CURRENT_NODE_CHANGED == requestType)
            {
                // A node change always puts the flow view into search view, while the dialog's own
                // IsSearchView is left as it was.
                flowLayoutPermission.IsSearchView = true;

                // Null results passes null to DoSearchByNode; a first result that is not a
                // TreeNode leaves the list filter unchanged.
                if (null == results)
                {
                    flowLayoutPermission.DoSearchByNode(null);
                    return;
                }
                Object obj = results[0];
                // The filter is the list of users that GetAllUserAtNode returns for the chosen
                // tree node.
                if (obj != null && obj is TreeNode)
                {
                    List<string> list = userTreeview.GetAllUserAtNode(obj as TreeNode);
                    flowLayoutPermission.DoSearchByNode(list);
                }
            }
        }
    }
}
