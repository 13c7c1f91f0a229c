/*
 * Drives the group-management list view. Menu actions arrive through DoActionAboutGroup, dialogs
 * and confirm boxes report back through DialogCallback and MsgboxCallback, and each server call
 * goes out as a NetRequestTask whose JSON reply returns through NetCallback. Two parallel stacks
 * track navigation: one holds the entered groups, the other their display names with a root label
 * at the bottom, from which the breadcrumb is built. Program.MainController.CurrentWorkspace
 * records whether the top-level list or a group's contents is showing, and UpdateView uses it to
 * decide what to reload. Fetch replies replace groupInfoList and redraw the items; successful
 * changes call UpdateView.
 */
using MobileCloud.Dialog;
using MobileCloud.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Web;
using System.Windows.Forms;

namespace MobileCloud
{
    /// <summary>
    /// Registers itself as the callback target for network replies, dialogs and message boxes, so
    /// each asynchronous step of a group operation comes back into this object.
    /// </summary>
    public class GroupModel : INetCallback, IDialogCallback, ControlExs.ControlExs.Controls.MessageBox.IMsgboxCallback, MobileCloud.Dialog.CreateDialogCallback
    {
        private System.Windows.Forms.ListView groupListView;
        public System.Windows.Forms.ListView GroupListView
        {
            get { return groupListView; }
            set { groupListView = value; }
        }

        private UserInfo userInfo;

        /// <summary>
        /// pathStack holds only entered groups, while pathNameStack also holds the root label
        /// pushed in GetGroupList. Goback pops them together so names and groups stay paired.
        /// </summary>
        private PathStack pathStack = null;
        private PathStack pathNameStack = null;

        /// <summary>
        /// 显示在ListView上群组列表
        /// </summary>
        private List<GroupManageEntity> groupInfoList = null;

        /// <summary>
        /// 当前的群组(如果在群组页面则currenParentGroup==null)
        /// </summary>
        GroupManageEntity currentParentGroup = null;

        public GroupModel(System.Windows.Forms.ListView groupListView, UserInfo userInfo)
        {
            this.groupListView = groupListView;
            this.userInfo = userInfo;
            pathStack = new PathStack();
            pathNameStack = new PathStack();
            groupInfoList = new List<GroupManageEntity>();
        }

        /// <summary>
        /// Dispatches a menu action. Most branches only open a dialog or confirm box, and the real
        /// work continues in a callback. No branch reads param.
        /// </summary>
        public void DoActionAboutGroup(int actionType, params Object[] param)
        {
            switch (actionType)
            {
                case ActionType.SHOWGROUP:
                    this.ClearView();
                    groupListView.LargeImageList = Program.UI.MainForm.GroupImageList;
                    // Sorted by name ascending; every reload in this class uses the same
                    // arguments.
                    GetGroupList("name", "ASC");
                    break;
                case ActionType.GROUP_ADD://添加群组
                    {
                        // First step of the create flow. The name dialog answers CREATE_DLG to
                        // DialogCallback, which calls FirstOk to open the member picker, whose
                        // result then arrives as ADVANCE_CREATE_GROUP.
                        NewGroup createDlg = new NewGroup();
                        createDlg.DlgCallback = this;
                        createDlg.DialogType = DialogType.CREATE_DLG;
                        createDlg.ShowOnScreenCenter(Program.UI.MainForm);
                    } break;
                case ActionType.GROUP_DELETE:
                    {
                        if (SelectedSomeGroups())
                        {
                            // The selected ids are not captured here; MsgboxCallback reads the
                            // selection again when DEL_GROUP is confirmed.
                            DialogResult res = ControlExs.MyMessageBox.Show(Program.UI.MainForm, "确定要删除该群组？", "删除提示", ControlExs.MyMessageBoxIcon.Question_v2, ControlExs.MyMessageBoxButtons.OKCancel, this, DlgType.DEL_GROUP);
                        }
                    } break;
                case ActionType.GROUP_ADD_MEMBER://添加成员
                    {
                        // On the top-level list the target is the single selected group. Inside a
                        // group the target is currentParentGroup and no selection is needed.
                        if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.GROUP_MANAGE)
                        {
                            if (SelectedOnlyOneGroup())
                            {
                                GroupManageEntity entity = groupListView.SelectedItems[0].Tag as GroupManageEntity;
                                GroupAddMemberDlg addMember = new GroupAddMemberDlg(actionType, entity);
                                addMember.DlgCallback = this;
                                addMember.DialogType = DialogType.GROUP_DETAIL_ADD_MEMBER;
                                addMember.ShowOnScreenCenter(Program.UI.MainForm);
                            }
                        }
                        else
                        {
                            GroupAddMemberDlg addMember = new GroupAddMemberDlg(actionType, currentParentGroup);
                            addMember.DlgCallback = this;
                            addMember.DialogType = DialogType.GROUP_DETAIL_ADD_MEMBER;
                            addMember.ShowOnScreenCenter(Program.UI.MainForm);
                        }
                    } break;
                case ActionType.GROUP_RENAME:
                    {
                        if (SelectedOnlyOneGroup())
                        {
                            GroupManageEntity target = groupListView.SelectedItems[0].Tag as GroupManageEntity;
                            InputDialog modifyName = new InputDialog();
                            modifyName.Text = "请输入群组名";
                            // Pre-fills the current name with all of it selected. The target
                            // travels through SetTags and comes back in results[1] of
                            // DialogCallback.
                            modifyName.SetDefaultText(target.Name, 0, target.Name.Length);
                            modifyName.DlgCallback = this;
                            modifyName.DialogType = DialogType.RENAME_GROUP;
                            modifyName.SetTags(new Object[] { target });
                            modifyName.ShowOnScreenCenter(Program.UI.MainForm);
                        }
                    } break;
                case ActionType.GROUP_DETAILS_DEL:
                    {
                        // Passing false switches the empty-selection warning to member wording.
                        // The comma-joined ids go to a confirm box before anything is sent.
                        if (SelectedSomeGroups(false))
                        {
                            string targetIds = GetSelectGroupIds();
                            RemoveUserOrGroup(targetIds);
                        }
                    } break;
                case ActionType.ENTER_GROUP:
                    {
                        // Expects at least one selected item and reads the first. Only entries of
                        // the GROUPNAME type can be entered; others are ignored. The workspace is
                        // switched before the request, so later refreshes and Goback treat the
                        // page as a group's contents.
                        GroupManageEntity target = groupListView.SelectedItems[0].Tag as GroupManageEntity;
                        if (target.Type != (int)GroupType.GROUPNAME)
                        {
                            break;
                        }
                        Program.MainController.CurrentWorkspace = WorkSpaceEnum.GROUP_MANAGE_DETAILS;
                        Program.UI.MainForm.MainMenubar.SetMenuByActionType(ActionType.ENTER_GROUP, false);
                        EnterGroup(target, "name", "ASC");
                    } break;
                default:
                    break;
            }
        }

        public void ClearView()
        {
            this.pathStack.Clear();
            this.pathNameStack.Clear();
            groupListView.Items.Clear();
            groupListView.Update();
        }

        /// <summary>
        /// 获取群组信息列表
        /// </summary>
        private void GetGroupList(string sortType, string asc)
        {
            // Clears navigation and leaves only the root label, so after a list load the
            // breadcrumb shows just that label.
            pathStack.Clear();
            pathNameStack.Clear();
            pathNameStack.Push("群组管理");

            // sortType and asc are concatenated without encoding, followed by whatever
            // Util.GetUserMustIds(userInfo) returns.
            string urlFormat = Program.UI.BasicUrl + "/groupManage/getGroupList?start=-1&limit=-1&order=" + sortType + "&asc=" + asc + Util.GetUserMustIds(userInfo);
            NetRequestTask request = new NetRequestTask(RequestType.GET_GROUPLIST, this);
            request.Execute(urlFormat, true);
        }

        /// <summary>
        /// 进入某个群
        /// </summary>
        private void EnterGroup(GroupManageEntity group, string sortType, string asc)
        {
            // The type check is repeated here because Goback and UpdateView call this method
            // directly, without the check in DoActionAboutGroup.
            if (group.Type != (int)GroupType.GROUPNAME)//是部门名
            {
                return;
            }

            this.currentParentGroup = group;

            // Goback and UpdateView re-enter a group that is already on the stack; the Contains
            // check keeps that reload from pushing it a second time.
            if (!pathStack.Contains(group))
            {
                pathStack.Push(group);
                pathNameStack.Push(group.Name);
            }
            string urlFormat = Program.UI.BasicUrl + "/groupManage/enterGroup?start=-1&limit=-1&order=" + sortType + "&asc=" + asc + "&groupId=" + group.Id + Util.GetUserMustIds(userInfo);
            NetRequestTask request = new NetRequestTask(RequestType.ENTER_GROUPLIST, this);
            request.Execute(urlFormat, true);
        }

        private void RenameGroup(string newName, GroupManageEntity group)
        {
            // Only the new name is URL-encoded; the group id is inserted as it is.
            string urlFormat = Program.UI.BasicUrl + "/groupManage/renameGroup?groupId=" + group.Id
                + "&newName=" + Util.UrlEncodeUTF8(newName) + Util.GetUserMustIds(userInfo);
            NetRequestTask request = new NetRequestTask(RequestType.RENAME_GROUP, this);
            request.Execute(urlFormat, true);
        }

        private void DeleteGroup(string selectIds)
        {
            // selectIds may hold several comma-separated ids, as built by GetSelectGroupIds.
            string urlFormat = Program.UI.BasicUrl + "/groupManage/delGroup?groupId=" + selectIds
                + Util.GetUserMustIds(userInfo);
            NetRequestTask request = new NetRequestTask(RequestType.DEL_GROUP, this);
            request.Execute(urlFormat, true);
        }

        private void CreateGroupManage(string name)
        {
            string urlFormat = Program.UI.BasicUrl + "/groupManage/createGroupManage?name=" + Util.UrlEncodeUTF8(name)
                + Util.GetUserMustIds(userInfo);
            NetRequestTask request = new NetRequestTask(RequestType.CREATE_GROUP_MANAGE, this);
            request.Execute(urlFormat, true);
        }

        private void RemoveUserOrGroup(string ids)
        {
            // The ids ride along as an extra message-box argument and come back as results[0] in
            // MsgboxCallback, where the request is actually sent.
            DialogResult res = ControlExs.MyMessageBox.Show(Program.UI.MainForm, "确定要移除选定的成员吗？", "移除提示", ControlExs.MyMessageBoxIcon.Question_v2, ControlExs.MyMessageBoxButtons.OKCancel, this, DlgType.REMOVE_GROUP_DETAIL, ids);
        }

        /// <summary>
        /// 返回
        /// </summary>
        /// <param name="param">返回的层数</param>
        public void Goback(object[] param)
        {
            //进入群组，出栈
            if (param != null && param.Length > 0)
            {
                // param[0] must be an int count of levels. Both stacks are popped that many times
                // so names and groups stay paired.
                int level = (int)param[0];
                for (int i = 0; i < level; i++)
                {
                    pathStack.Pop();
                    pathNameStack.Pop();
                }
            }
            else
            {
                pathStack.Pop();
                pathNameStack.Pop();
            }
            // Example: with groups A and then B entered and a level of 1, B is popped, A is on
            // top, and EnterGroup(A) reloads it without pushing it again. Popping past the last
            // group leaves no group on top, which returns to the top-level list.
            Node node = pathStack.Top();

            WorkSpaceEnum currentWorkSpace = Program.MainController.CurrentWorkspace;

            // Only the group-details workspace reloads anything; in any other workspace the stacks
            // are popped but the view stays as it is.
            switch (currentWorkSpace)
            {
                case WorkSpaceEnum.GROUP_MANAGE_DETAILS:
                    GroupManageEntity group = node == null ? null : node.Value as GroupManageEntity;
                    if (group == null)//返回到群组页
                    {
                        Program.MainController.CurrentWorkspace = WorkSpaceEnum.GROUP_MANAGE;
                        Program.UI.MainForm.MainMenubar.SetMenuByActionType(ActionType.GROUP_REFRESH, false);
                        GetGroupList("name", "ASC");
                    }
                    else
                    {
                        EnterGroup(group, "name", "ASC");
                    }
                    break;
                default:
                    break;
            }
        }

        public void Forward()
        {

        }

        /// <summary>
        /// 根据当前页面不同刷新数据
        /// </summary>
        public void UpdateView()
        {
            WorkSpaceEnum currentWorkSpace = Program.MainController.CurrentWorkspace;

            switch (currentWorkSpace)
            {
                case WorkSpaceEnum.GROUP_MANAGE:
                    GetGroupList("name", "ASC");
                    break;
                case WorkSpaceEnum.GROUP_MANAGE_DETAILS:
                    // Relies on currentParentGroup, which EnterGroup sets whenever a GROUPNAME
                    // group is entered.
                    EnterGroup(this.currentParentGroup, "name", "ASC");
                    break;
                default:
                    break;
            }
        }

        public List<string> GetShowValue()
        {
            List<string> names = new List<string>();
            // Names are collected in the order the Next links give, starting from Top.
            // UpdateGroupListView sends this list with SHOW_PATH.
            Node node = pathNameStack.Top();
            while (node != null)
            {
                names.Add(node.Value.ToString());
                node = node.Next;
            }
            return names;
        }

        public string GetShowPath()
        {
            string _path = "";
            Node node = pathNameStack.Top();
            while (node != null)
            {
                // Each name is prepended, so a walk yielding B, A and the root label builds
                // root\A\B\. The trailing separator is then cut off, giving root\A\B.
                _path = Convert.ToString(node.Value) + "\\" + _path;
                node = node.Next;
            }

            if (!String.IsNullOrEmpty(_path) && _path.EndsWith(@"\"))
            {
                _path = _path.Substring(0, _path.Length - 1);
            }

            return _path;
        }

        public void NetCallback(int requestType, params object[] param)
        {
            // param[0] is the raw reply text; an empty reply is dropped without any message.
            string data = param[0] as string;
            if (String.IsNullOrEmpty(data))
            {
                return;
            }

            JObject jo = JObject.Parse(data);
            bool success = Convert.ToBoolean(Util.GetJsonValue(jo.Children(), "success"));
            string msg = Util.GetJsonValue(jo.Children(), "msg");
            if (!success)
            {
                // Failures are shown to the user, except the network-connection-error message,
                // which is not shown here.
                if (!msg.Equals("网络连接异常"))
                {
                    Util.ShowMessageBox("操作失败：" + msg, ControlExs.MyMessageBoxIcon.Stop, Program.UI.MainForm);
                }
                return;
            }
            JToken data1;
            switch (requestType)
            {
                case RequestType.GET_GROUPLIST:

                    // Both list replies are handled the same way: the data array replaces
                    // groupInfoList and the view is redrawn. A missing or non-array data field
                    // leaves the current list on screen.
                    data1 = jo["data"];
                    if (data1 != null && data1 is JArray)
                    {
                        groupInfoList.Clear();
                        string children = data1.ToString();
                        groupInfoList = JsonConvert.DeserializeObject<List<GroupManageEntity>>(children);

                        UpdateGroupListView();
                    }
                    break;
                case RequestType.ENTER_GROUPLIST:
                    data1 = jo["data"];
                    if (data1 != null && data1 is JArray)
                    {
                        groupInfoList.Clear();
                        string children = data1.ToString();
                        groupInfoList = JsonConvert.DeserializeObject<List<GroupManageEntity>>(children);

                        UpdateGroupListView();
                    }
                    break;
                case RequestType.RENAME_GROUP:
                case RequestType.DEL_GROUP:
                case RequestType.CREATE_GROUP_MANAGE:
                case RequestType.DEL_GROUP_DETAIL:
                    // A successful change reloads the current page. Creating a group also notifies
                    // Program.IMFormCallback with CREATE_GROUP.
                    if (requestType == RequestType.CREATE_GROUP_MANAGE)
                    {
                        Program.IMFormCallback.ActionCallback(ActionType.CREATE_GROUP);
                    }
                    UpdateView();
                    break;
                default:
                    break;
            }
        }

        private void UpdateGroupListView()
        {
            // Layout is suspended while the items are rebuilt from groupInfoList.
            groupListView.SuspendLayout();
            groupListView.Items.Clear();
            foreach (GroupManageEntity item in groupInfoList)
            {
                ListViewItem grouplv = new ListViewItem();
                grouplv.Text = item.Name;
                // Image 0 marks entries of the GROUPNAME type and image 1 everything else. Tag
                // keeps the entity so the selection handlers can read it back.
                grouplv.ImageIndex = item.Type == (int)GroupType.GROUPNAME ? 0 : 1;
                grouplv.Tag = item;
                groupListView.Items.Add(grouplv);
            }
            groupListView.ResumeLayout();
            // The breadcrumb is refreshed from the name stack after every redraw.
            Program.MainController.DoAction(ActionType.SHOW_PATH, this.GetShowValue());
        }

        /// <summary>
        /// 是否选中一个群组
        /// </summary>
        /// <returns></returns>
        public bool SelectedOnlyOneGroup()
        {
            // Zero or several selected items both fail with the same message.
            if (groupListView.SelectedItems.Count != 1)
            {
                Util.ShowMessageBox("请选择一个群组", ControlExs.MyMessageBoxIcon.Stop, Program.UI.MainForm);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 是否选中群组
        /// </summary>
        /// <returns></returns>
        public bool SelectedSomeGroups(bool isGroup = true)
        {
            // Any non-empty selection passes; the flag only changes the warning text.
            if (groupListView.SelectedItems.Count == 0)
            {
                if (isGroup)
                {
                    Util.ShowMessageBox("请选择群组", ControlExs.MyMessageBoxIcon.Stop, Program.UI.MainForm);
                }
                else
                {
                    Util.ShowMessageBox("请选择成员", ControlExs.MyMessageBoxIcon.Stop, Program.UI.MainForm);
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// 获取选定群组的ID
        /// </summary>
        /// <returns></returns>
        private string GetSelectGroupIds()
        {
            // Example: selected ids 3 and 7 give "3,7" with no trailing comma; an empty selection
            // gives an empty string.
            String selectIds = "";
            for (int i = 0; i < groupListView.SelectedItems.Count; i++)
            {
                GroupManageEntity group = groupListView.SelectedItems[i].Tag as GroupManageEntity;
                if (i == groupListView.SelectedItems.Count - 1)
                {
                    selectIds += group.Id;
                }
                else
                {
                    selectIds = selectIds + group.Id + ",";
                }
            }
            return selectIds;
        }

        public void DialogCallback(int dialogType, DialogResult dialogResult, params Object[] results)
        {
            switch (dialogType)
            {
                case DialogType.GROUP_DETAIL_ADD_MEMBER:
                    if (dialogResult == DialogResult.OK)
                    {
                        UpdateView();
                    }
                    break;
                case DialogType.RENAME_GROUP:
                    // results is read before dialogResult is checked, so the dialog must supply
                    // the name and tags on cancel as well.
                    string newName = (string)results[0];
                    object[] tags = (object[])results[1];
                    GroupManageEntity target = (GroupManageEntity)tags[0];
                    if (dialogResult == DialogResult.OK)
                    {
                        // Checks run in order: unchanged name, empty name, then more than 100
                        // characters. The first failure shows a message and nothing is sent.
                        if (target.Name == newName)
                        {
                            Util.ShowMessageBox("群组名没有做任何修改", ControlExs.MyMessageBoxIcon.Stop, Program.UI.MainForm);
                            break;
                        }
                        if (String.IsNullOrEmpty(newName))
                        {
                            Util.ShowMessageBox("群组名称为空，群组名修改失败", ControlExs.MyMessageBoxIcon.Stop, Program.UI.MainForm);
                            break;
                        }
                        if (newName.Length > 100)
                        {
                            Util.ShowMessageBox("群组名称太长，群组名修改失败", ControlExs.MyMessageBoxIcon.Stop, Program.UI.MainForm);
                            break;
                        }
                        this.RenameGroup(newName, target);
                    }
                    break;
                case DialogType.CREATE_DLG://创建群组1
                case DialogType.CREATE_DLG1://创建群组2
                    if (dialogResult == DialogResult.OK)
                    {
                        string name = (string)results[0];
                        // Both name dialogs, the first one and the one reopened on Retry, continue
                        // to the member picker the same way. Abort reloads the current page.
                        this.FirstOk(name); //调用创建群组第二步对话框
                    }
                    else if (dialogResult == DialogResult.Abort)
                    {
                        this.UpdateView();
                    }
                    break;
                case DialogType.ADVANCE_CREATE_GROUP:
                    if (dialogResult == DialogResult.Retry)
                    {
                        // The name arrived URL-encoded from FirstOk, so it is decoded before being
                        // shown again. The reopened dialog uses CREATE_DLG1, and its answer loops
                        // back through FirstOk.
                        string oldGroupName = HttpUtility.UrlDecode(results[0] as string, System.Text.Encoding.UTF8);
                        NewGroup createDlg = new NewGroup(1, this);
                        createDlg.InputContent = oldGroupName;
                        createDlg.DlgCallback = this;
                        createDlg.DialogType = DialogType.CREATE_DLG1;
                        createDlg.TopMost = true;
                        createDlg.ShowOnScreenCenter(Program.UI.MainForm);
                    }
                    else if (dialogResult == DialogResult.OK)
                    {
                        // results[4] holds the tags set in FirstOk, so the group name is already
                        // UTF-8 URL-encoded. The other four results are appended as they are, in a
                        // separate string passed to Execute alongside the URL.
                        object[] createTags = (object[])results[4];
                        string name = createTags[0] as string;
                        string hasNumberGroup = results[0] as string;
                        string userSiteIds = results[1] as string;
                        string groupIds = results[2] as string;
                        string userIds = results[3] as string;

                        // This request uses Program.MainController.UserInfo rather than the
                        // userInfo field. Its CREATE_GROUP_MANAGE type makes NetCallback notify
                        // and refresh on success.
                        string urlFormat = Program.UI.BasicUrl + "/groupManage/createNumberGroup?groupName=" + name + Util.GetUserMustIds(Program.MainController.UserInfo);
                        string append = "&hasNumberGroup=" + hasNumberGroup
                            + "&userSiteIds=" + userSiteIds
                            + "&groupIds=" + groupIds
                            + "&userIds=" + userIds;
                        NetRequestTask request = new NetRequestTask(RequestType.CREATE_GROUP_MANAGE, this);
                        request.Execute(urlFormat, append, true);
                    }
                    break;
                default:
                    break;
            }
        }

        public void MsgboxCallback(int dialogType, DialogResult dialogResult, params object[] results)
        {
            // Removing members reads currentParentGroup, so this path applies while inside a
            // group. The ids are the ones captured before the confirm box opened.
            if (dialogType == DlgType.REMOVE_GROUP_DETAIL && dialogResult == DialogResult.OK)
            {
                string targetIds = results[0] as string;
                string urlFormat = Program.UI.BasicUrl + "/groupManage/deleteTarget?targetIds=" + targetIds + "&groupId=" + currentParentGroup.Id + Util.GetUserMustIds(userInfo);
                NetRequestTask request = new NetRequestTask(RequestType.DEL_GROUP_DETAIL, this);
                request.Execute(urlFormat, true);
            }
            else if (dialogType == DlgType.DEL_GROUP && dialogResult == DialogResult.OK)
            {
                // Deleting groups reads the selection again at the moment of confirmation.
                string selectIds = GetSelectGroupIds();
                DeleteGroup(selectIds);
            }
        }
        public void FirstOk(string name)
        {
            // HttpUtility.UrlEncode turns spaces into plus signs, and the Retry branch reverses it
            // with UrlDecode, so the name survives the round trip through the dialog tags.
            name = HttpUtility.UrlEncode(name, System.Text.Encoding.UTF8);
            GroupAddMemberDlg addMember = new GroupAddMemberDlg(ActionType.GROUP_ADD_MEMBER, name, this);
            addMember.DlgCallback = this;
            addMember.DialogType = DialogType.ADVANCE_CREATE_GROUP;
            addMember.SetTags(new Object[] { name });
            addMember.TopMost = true;
            addMember.ShowOnScreenCenter(Program.UI.MainForm);
        }
    }
}
