/*
 * A member-picking dialog: the user moves users or groups from the tree on the left into the
 * checked list on the right, then confirms. The first constructor edits an existing group, so Load
 * fetches its current members into the list, and OK posts the selection to the server and reports
 * back when the reply arrives. The second constructor serves a new-group flow: OK hands the
 * selection straight to DlgCallback without a request, and the back button returns Retry. Server
 * replies come back through NetCallback, and the child-group dialog reports through
 * DialogCallback.
 */
using CCWin.SkinClass;
using ControlExs;
using MobileCloud;
using MobileCloud.com;
using MobileCloud.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace MobileCloud.Dialog
{
    public partial class GroupAddMemberDlg : BasicDialog, INetCallback, IDialogCallback, IActionCallback
    {
        /// <summary>
        /// Decides, together with flag, whether OK sends a request (anything but 151 when flag is
        /// false) or returns the selection directly.
        /// </summary>
        private int requestType;
        private GroupManageEntity selectGroup;
        /// <summary>
        /// True only when the new-group constructor was used; it selects the no-request paths in
        /// Load and in AddPersonGroup.
        /// </summary>
        private bool flag;
        private string groupName;
        private CreateDialogCallback callback;

        /// <summary>
        /// Used for an existing group; selectGroup must not be null, because Load and
        /// AddPersonGroup read its Id and DisGroupId.
        /// </summary>
        public GroupAddMemberDlg(int requestType, GroupManageEntity selectGroup)
        {
            InitializeComponent();
            userTreeview.Callback = this;
            this.requestType = requestType;
            this.selectGroup = selectGroup;
            createSkinCheckBox1.Visible = true;
        }

        /// <summary>
        /// Used for the new-group flow; groupName is handed back unchanged by the back button so
        /// the caller can restore the previous step.
        /// </summary>
        public GroupAddMemberDlg(int requestType, string groupName, CreateDialogCallback callback)
        {
            flag = true;
            InitializeComponent();
            userTreeview.Callback = this;
            this.requestType = requestType;
            this.groupName = groupName;
            lastbtn.Visible = true;
            this.callback = callback;
            createSkinCheckBox1.Visible = true;
        }
         

        /// <summary>
        /// Tells checkAll_CheckedChanged whether the header was cleared by the user (true) or by an
        /// item being unchecked (false, set in listView_select_ItemChecked).
        /// </summary>
        private bool checkAllFlag = true;
        /// <summary>
        /// Ids of the entries added through AddItem and ActionCallback, used to block duplicates;
        /// user ids and group ids share this one list.
        /// </summary>
        private List<string> selectUserIds = new List<string>();

        private void GroupAddMemberDlg_Load(object sender, EventArgs e)
        {
            // The tree is loaded in both modes; only the existing-group mode also asks for the
            // group's current members.
            userTreeview.GetUserTreeData(-1);
            if (!flag)
            {
                EnterGroup(selectGroup, "name", "ASC");

                // When the group already carries a DisGroupId, the checkbox for creating the
                // instant-messaging group is locked.
                if (selectGroup.DisGroupId != null)
                {
                    createSkinCheckBox1.Enabled = false;
                }
            }
        }

        //向右添加
        private void btnRight_Click(object sender, EventArgs e)
        {
            AddItem();
        }

        //向左删除
        private void btnLeft_Click(object sender, EventArgs e)
        {
            RemoveItem();
        }

        private string persons = "";
        private string groupIds = "";
        /// <summary>
        /// Starts with a leading "0," entry, so the site list is never empty even when no user is
        /// picked, while UserIds and GroupIds start empty.
        /// </summary>
        private string userSiteIds = "0,";
        public string UserIds { get { return persons; }}
        public string UserSiteIds { get { return userSiteIds; } }
        public string GroupIds { get { return groupIds; } } 
        /// <summary>
        /// Read live from the checkbox, so callers get the state at the moment they ask.
        /// </summary>
        public bool HasNumberGroup { get{ return createSkinCheckBox1.Checked; } } 
        //确定
        private void okbtn_Click(object sender, EventArgs e)
        {
            AddPersonGroup();
        }

        private void cancelbtn_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Replaces the whole list with the members returned by the enterGroup reply; each item
        /// keeps its entity in Tag for AddPersonGroup.
        /// </summary>
        private void InitListViewSelect(List<GroupManageEntity> groupList)
        {
            listView_select.Items.Clear();
            ListViewItem listItem;
            foreach (GroupManageEntity node in groupList)
            {
                listItem = new ListViewItem(node.Name);
                listItem.Tag = node;
                listView_select.Items.Add(listItem);
            }
        }

        private void EnterGroup(GroupManageEntity group, String sortType, string asc)
        {
            // start=-1 and limit=-1 are sent so that the full member list comes back in one reply.
            string url = Program.UI.BasicUrl + "/groupManage/enterGroup?start=-1&limit=-1"
                   + "&order=" + sortType + "&asc=" + asc + "&groupId=" + group.Id + Util.GetUserMustIds(Program.MainController.UserInfo);

            // The reply arrives in NetCallback under 153, which fills the right-hand list.
            NetRequestTask mTask = new NetRequestTask(153, this, null);
            mTask.Execute(url, true);
        }

        private void AddItem()
        {
            listView_select.SuspendLayout();

            //添加用户
            if (userTreeview.TabControl.SelectedIndex == 0)
            {
                // Tab 0 of the tree holds users; any other tab holds groups.
                List<DepartmetnTreeNode> selectUserList = userTreeview.GetSelectUserList();
                List<ListViewItem> listViewItemList = new List<ListViewItem>();
                foreach (DepartmetnTreeNode node in selectUserList)
                {
                    // Skips ids already in selectUserIds, so pressing >> twice on the same
                    // selection adds nothing the second time.
                    if (!IsContain(node))
                    {
                        ListViewItem listItem = new ListViewItem(node.name);
                        listItem.Tag = node as DepartmetnTreeNode;
                        selectUserIds.Add(node.id);
                        listViewItemList.Add(listItem);
                    }
                }

                // Users are gathered first and added in one AddRange call; groups below are added
                // one at a time.
                if(listViewItemList.Count > 0)
                {
                    ListViewItem[] listViewItemArray = new ListViewItem[listViewItemList.Count];
                    for(int i = 0;i < listViewItemList.Count;i++)
                    {
                        listViewItemArray[i] = listViewItemList[i];
                    }
                    listView_select.Items.AddRange(listViewItemArray);
                }
            }
            else //添加群组
            {
                List<GroupManageEntity> public_group_list = userTreeview.GetSelectGroupList();
                foreach (GroupManageEntity node in public_group_list)
                {
                    if (!IsContain(node))
                    {
                        ListViewItem listItem = new ListViewItem(node.Name);
                        listItem.Tag = node as GroupManageEntity;
                        selectUserIds.Add(node.Id);
                        listView_select.Items.Add(listItem);
                    }
                }
            }
            listView_select.ResumeLayout();
        }

        /// <summary>
        /// Removes every checked row and drops its id from selectUserIds, so it can be added again
        /// later.
        /// </summary>
        private void RemoveItem()
        {

            listView_select.BeginUpdate();
            // Walks backwards so that RemoveAt(i) only shifts rows that have already been visited.
            for (int i = listView_select.Items.Count - 1; i >= 0; i--)
            {
                ListViewItem item = listView_select.Items[i];
                if (item.Checked)
                {
                    if (item.Tag is DepartmetnTreeNode)
                    {
                        DepartmetnTreeNode node1 = item.Tag as DepartmetnTreeNode;
                        selectUserIds.Remove(node1.id);
                    }
                    else
                    {
                        GroupManageEntity node2 = item.Tag as GroupManageEntity;
                        selectUserIds.Remove(node2.Id);
                    }
                    listView_select.Items.RemoveAt(i);
                }
            }
            listView_select.EndUpdate();

            // An empty list leaves nothing for the header to select, so it is cleared along with
            // the id list.
            if (listView_select.Items.Count == 0)
            {
                checkAll.Checked = false;
                selectUserIds.Clear();
            }

        }

        /// <summary>
        /// Set while checkAll_CheckedChanged changes items in bulk, so listView_select_ItemChecked
        /// ignores the ItemChecked events this fires.
        /// </summary>
        private bool uncheck;

        /// <summary>
        /// Three cases: header checked checks every row; header unchecked by the user (checkAllFlag
        /// true) unchecks every row; header unchecked because one row was unchecked (checkAllFlag
        /// false) leaves the other rows alone. Example: three rows all checked, the user unchecks
        /// row 2, and the header clears; here only 2 of 3 are checked, so rows 1 and 3 stay
        /// checked.
        /// </summary>
        private void checkAll_CheckedChanged(object sender, EventArgs e)
        {
            uncheck = true;
            if (checkAll.Checked)
            {
                foreach (ListViewItem item in listView_select.Items)
                {
                    item.Checked = checkAll.Checked;
                }
            }
            else if (checkAllFlag)
            {
                foreach (ListViewItem item in this.listView_select.Items)
                {
                    item.Checked = checkAll.Checked;
                }
            }
            else
            {
                // Rows are cleared here only if every row is still checked; afterwards
                // checkAllFlag goes back to true.
                int checkCount = 0;
                foreach (ListViewItem item in listView_select.Items)
                {
                    if (item.Checked)
                        checkCount++;
                }

                if (checkCount == listView_select.Items.Count)
                {
                    foreach (ListViewItem item in listView_select.Items)
                    {
                        item.Checked = checkAll.Checked;
                    }
                }
                checkAllFlag = true;
            }
            uncheck = false;
        }

        private bool IsContain(DepartmetnTreeNode node)
        {
            return selectUserIds.Contains(node.id);
        }

        private bool IsContain(GroupManageEntity group)
        {
            return selectUserIds.Contains(group.Id);
        }

        /// <summary>
        /// Joins the list into comma-separated strings. Example: users a (site 3) and b (site 5)
        /// plus group g of Type 1 give persons "a,b", userSiteIds "0,3,5" and groupIds "g". A group
        /// entity of Type 0 is counted as a person, along with its siteId.
        /// </summary>
        private void AddPersonGroup()
        {
            foreach (ListViewItem node in listView_select.Items)
            {
                DepartmetnTreeNode node1 = node.Tag as DepartmetnTreeNode;
                if (node1 != null)
                {
                    persons += node1.id + ",";
                    userSiteIds += node1.siteId + ",";
                }
                else
                {
                    GroupManageEntity g1 = node.Tag as GroupManageEntity;
                    if (g1 != null)
                    {
                        if (g1.Type == 0)
                        {
                            persons += g1.Id + ",";
                            userSiteIds += g1.siteId + ",";
                        }
                        else
                        {
                            groupIds += g1.Id + ",";
                        }
                    }
                }
            }

            // Each append adds a trailing comma, so exactly one is trimmed; an empty string has
            // none and stays empty.
            if (persons.EndsWith(","))
            {
                persons = persons.Substring(0, persons.Length - 1);
            }

            if (groupIds.EndsWith(","))
            {
                groupIds = groupIds.Substring(0, groupIds.Length - 1);
            }

            if (userSiteIds.EndsWith(","))
            {
                userSiteIds = userSiteIds.Substring(0, userSiteIds.Length - 1);
            }
             

            // In the new-group flow, or when requestType is 151, the strings go straight to the
            // caller through DlgCallback.
            if (flag || requestType == 151)//如果是新建对话则直接获取对应的内容，而不发送请求
            {
                // Taken into a local before Close, so the value passed on is read while the dialog
                // is still open.
                var hasNumberGroup = HasNumberGroup;

                this.DialogResult = DialogResult.OK;
                this.Close();
                if (DlgCallback != null)
                {
                    DlgCallback.DialogCallback(DialogType, DialogResult.OK, Convert.ToString(hasNumberGroup), userSiteIds, groupIds, persons, GetTags());
                }

            }
            else
            {
                string url = Program.UI.BasicUrl + "/groupManage/setNumberGroup?groupId=" + selectGroup.Id
                            + Util.GetUserMustIds(Program.MainController.UserInfo);

                // The selection is passed as the extra parameter of Execute rather than in the
                // URL.
                string json = "&hasNumberGroup=" + HasNumberGroup.ToString() + "&userSiteIds=" + userSiteIds
                            + "&groupIds=" + groupIds + "&userIds=" + persons;

                // The reply is handled in NetCallback's branch for 2, which sets OK and notifies
                // DlgCallback.
                NetRequestTask mTask = new NetRequestTask(2, this, null);
                mTask.Execute(url, json, true);

                // Closes without waiting for the reply.
                this.Close();
            }
        }

        /// <summary>
        /// param[0] holds the raw JSON reply. An empty reply is ignored with no message. A reply
        /// with success false shows msg and stops, so the branches below run only on success. The
        /// requestType parameter hides the field of the same name.
        /// </summary>
        public void NetCallback(int requestType, params object[] param)
        {
            string json = param[0] as string;
            if (string.IsNullOrEmpty(json))
            {
                return;
            }
            JObject o = JObject.Parse(json);

            bool success = Convert.ToBoolean(Util.GetJsonValue(o.Children(), "success"));
            string msg = Util.GetJsonValue(o.Children(), "msg");

            if (!success)
            {
                Util.ShowMessageBox("操作失败：" + msg, MyMessageBoxIcon.Error, this);
                return;
            }



            // 149 closes the dialog and sends the same values as the direct path in
            // AddPersonGroup.
            if (requestType == 149)//设置群组中的成员
            {
                if (success)
                {
                    var hasNumberGroup = HasNumberGroup;

                    this.DialogResult = DialogResult.OK;
                    this.Close();
                    if (DlgCallback != null)
                    {
                        DlgCallback.DialogCallback(DialogType, DialogResult.OK, Convert.ToString(hasNumberGroup), userSiteIds, groupIds, persons, GetTags());
                    }
                }
            }
            else if (requestType == 153)//入组
            {
                // Only an array under "data" is read; any other shape leaves the list as it was.
                JToken gDataArray1 = o["data"];
                if (gDataArray1 != null && gDataArray1 is JArray)
                {
                    string groupArray = gDataArray1.ToString();
                    List<GroupManageEntity> groupList = JsonConvert.DeserializeObject<List<GroupManageEntity>>(groupArray);
                    InitListViewSelect(groupList);
                    
                }
            }
            else if (requestType == 147)//新建子群组
            {

                // The child group now exists, so the dialog closes with OK and passes only the
                // tags on.
                if (success)
                {
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                    if (DlgCallback != null)
                    {
                        DlgCallback.DialogCallback(DialogType, DialogResult.OK, GetTags());
                    }
                }

            }
            else if (requestType == 2)
            {
                // No Close here, because AddPersonGroup already closed the dialog right after
                // sending the request.
                if (success)
                {
                    this.DialogResult = DialogResult.OK;
                    if (DlgCallback != null)
                    {
                        DlgCallback.DialogCallback(DialogType, DialogResult.OK, GetTags());
                    }
                }
            }

        }

        /// <summary>
        /// Opens the NewGroup dialog as dialog type 7 with this form as its callback; its result
        /// arrives in DialogCallback.
        /// </summary>
        private void btnCreateNew_Click(object sender, EventArgs e)
        {
            NewGroup group = new NewGroup(selectGroup);
            group.DlgCallback = this;
            group.DialogType = 7;
            group.ShowOnScreenCenter(this);
        }

        private void CreateChildGroup(String name)
        {
            // Only the name is escaped because it is free text; a character such as & would
            // otherwise split the query.
            string url = Program.UI.BasicUrl + "/groupManage/createChildGroup?name=" + Uri.EscapeDataString(name) + "&parentGroupId=" + selectGroup.Id
                + Util.GetUserMustIds(Program.MainController.UserInfo);
            NetRequestTask mTask = new NetRequestTask(147, this, null);
            mTask.Execute(url, true);
        }

        /// <summary>
        /// Retry tells the caller to go back one step; groupName is handed back so the earlier
        /// dialog can be filled in again.
        /// </summary>
        private void lastbtn_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Retry;
            this.Close();
            if (DlgCallback != null)
            {
                DlgCallback.DialogCallback(DialogType, DialogResult.Retry, groupName, GetTags());
            }
        }

        /// <summary>
        /// Handles only dialog type 7, the NewGroup dialog opened by btnCreateNew_Click.
        /// </summary>
        public void DialogCallback(int dialogType, DialogResult dialogResult, params object[] results)
        {

            if (dialogType == 7)
            {
                if (dialogResult == DialogResult.OK)
                {
                    // results[0] is the name entered in NewGroup; the request sent is answered in
                    // NetCallback under 147.
                    CreateChildGroup(results[0] as string);
                }
                else if (dialogResult == DialogResult.Abort)
                {
                    // Abort from NewGroup still closes this dialog with OK and notifies the caller
                    // without creating a child group.
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                    if (DlgCallback != null)
                    {
                        DlgCallback.DialogCallback(DialogType, DialogResult.OK, GetTags());
                    }
                }
 
            }
        }

        /// <summary>
        /// Type 15 from the tree carries a single user in results[0]; it is added under the same
        /// duplicate check as AddItem.
        /// </summary>
        public void ActionCallback(int requestType, params object[] results)
        {
            if (requestType == 15)
            {
                DepartmetnTreeNode userItem = results[0] as DepartmetnTreeNode;
                if (!IsContain(userItem))
                {
                    ListViewItem listItem = new ListViewItem(userItem.name);
                    listItem.Tag = userItem as DepartmetnTreeNode;
                    selectUserIds.Add(userItem.id);
                    listView_select.Items.Add(listItem);
                }
            }
        }

        /// <summary>
        /// Keeps the header checkbox in step with the rows whenever the user checks or unchecks a
        /// row.
        /// </summary>
        private void listView_select_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // Skips events raised while checkAll_CheckedChanged sets rows in bulk, which would
            // otherwise re-enter that handler.
            if (uncheck)
                return;
             
            if (e.Item.Checked)
            {
                int checkCount = 0;
                foreach (ListViewItem item in listView_select.Items)
                {
                    if (item.Checked)
                        checkCount++;
                }
                // When the last unchecked row is checked, the header turns on; its handler then
                // sets rows that are already checked.
                if (listView_select.Items.Count == checkCount)
                {
                    checkAll.Checked = true;
                }
                listView_select.Update(); 
            }else
            {
                // Clearing checkAllFlag first tells checkAll_CheckedChanged that the header lost
                // its tick because of one row, so the other rows keep their state.
                checkAllFlag = false;
                checkAll.Checked = e.Item.Checked;
            }
        }
    }
}
