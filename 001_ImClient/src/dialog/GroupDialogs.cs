/*
 * Holds three discussion-group dialogs. CreateDisFirst reports a name through
 * CreateDialogCallback. CreateDisSecond loads the organisation tree, and for an existing group its
 * members, then returns the checked user ids. ApplyGroupDialog sends a join request and shows the
 * answer. Replies arrive in NetCallback and are told apart by each task's request code.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ImClient.constants;
using ImClient.net;
using ImClient.util;
using MobileCloud;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using INetCallback = ImClient.net.INetCallback;

using MobileCloud.com;
using WebToolkit = ImClient.util.WebToolkit;
namespace ImClient.dialog
{
    /// <summary>
    /// 新建讨论组第一步(type 0，输入名称)或重命名(type 1)
    /// </summary>
    public class CreateDisFirst : Form
    {
        public CreateDisFirst(CreateDialogCallback callback, int type, string groupId)
        {
            // The title and button text test for type 0, while the rename flag and self-close test
            // for type 1.
            Text = type == 0 ? "创建群组" : "修改群组名称";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(300, 95);
            MaximizeBox = MinimizeBox = false;
            TextBox name = new TextBox { Location = new Point(100, 15), Width = 180, MaxLength = 30 };
            Controls.Add(new Label { Text = "群组名称", Location = new Point(15, 18), AutoSize = true });
            Controls.Add(name);
            Button ok = new Button { Text = type == 0 ? "下一步" : "确定", Location = new Point(205, 55) };
            ok.Click += (s, e) =>
            {
                // A name made only of spaces is refused; the trimmed name is what gets passed on.
                if (name.Text.Trim().Length == 0)
                {
                    MessageBox.Show(this, "请输入群组名称");
                    return;
                }
                callback.FirstOk(name.Text.Trim(), type == 1, groupId);
                // In creation mode the dialog stays open, and moving to the next step is left to
                // the callback.
                if (type == 1)
                {
                    Close();
                }
            };
            Controls.Add(ok);
            AcceptButton = ok;
            // In creation mode a user close hides the form instead of disposing it, so the same
            // instance, with its typed name, can be shown again. Other close reasons proceed
            // normally.
            FormClosing += (s, e) => { if (type == 0 && e.CloseReason == CloseReason.UserClosing) { e.Cancel = true; Hide(); } };
        }
    }

    /// <summary>
    /// 选择讨论组成员：新建(第二步)、修改成员或邀请成员，成员取自组织树
    /// </summary>
    public class CreateDisSecond : Form, INetCallback
    {
        /// <summary>
        /// Request codes passed to NetRequestTask and echoed back as requestType in NetCallback.
        /// </summary>
        private const int FETCH_TREE = 1, FETCH_MEMBERS = 2;
        private readonly User_Param userParam;
        private readonly CreateDialogCallback callback;
        private readonly string groupId;
        private readonly TreeView tree = new TreeView { CheckBoxes = true, Dock = DockStyle.Fill };
        /// <summary>
        /// Flat list of every tree node from the server; it stays null until the tree reply
        /// arrives.
        /// </summary>
        private List<DepartmetnTreeNode> nodes;
        /// <summary>
        /// Ids of the current group members; tree nodes whose id is listed start checked.
        /// </summary>
        private readonly List<string> members = new List<string>();

        public CreateDisSecond(User_Param userParam, CreateDialogCallback callback)
            : this(userParam, callback, null, false)
        {
        }

        public CreateDisSecond(User_Param userParam, CreateDialogCallback callback, DisscussionGroup group)
            : this(userParam, callback, group.id, false)
        {
        }

        public CreateDisSecond(User_Param userParam, CreateDialogCallback callback, string groupId, bool invite)
        {
            this.userParam = userParam;
            this.callback = callback;
            this.groupId = groupId;
            // A null groupId means creation. The invite flag only changes the title and otherwise
            // behaves like member editing.
            Text = groupId == null ? "创建群组 - 选择成员" : invite ? "邀请成员" : "修改成员";
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(300, 420);
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            Button ok = new Button { Text = groupId == null ? "创建" : "确定" };
            ok.Click += ok_Click;
            buttons.Controls.Add(ok);
            if (groupId == null)
            {
                Button pre = new Button { Text = "上一步" };
                pre.Click += (s, e) => callback.SecondPre();
                buttons.Controls.Add(pre);
            }
            tree.AfterCheck += (s, e) => TreeViewCheck.CheckControl(e);
            Controls.Add(tree);
            Controls.Add(buttons);
            // Requested as soon as the dialog is constructed; the member list, if any, is fetched
            // only after this reply.
            new NetRequestTask(FETCH_TREE, this).Execute(WebToolkit.BASE_URL + WebToolkit.USER_TREE_URL + "?userId=" + userParam.userId + "&sessionId=" + userParam.sessionId + "&isRemoveOwn=true", null);
        }

        private void ok_Click(object sender, EventArgs e)
        {
            List<string> userIds = new List<string>();
            CollectChecked(tree.Nodes, userIds);
            if (groupId == null)
            {
                // The tree request passes isRemoveOwn=true, and on creation the current user's id
                // is added here explicitly.
                userIds.Add(userParam.userId);
                callback.SecondCreate(userIds);
            }
            else
            {
                // Creation leaves the dialog open for the callback, while modify closes it.
                callback.Modify(groupId, userIds);
                Close();
            }
        }

        /// <summary>
        /// Walks the whole tree depth first and collects only checked user nodes. A checked
        /// department adds nothing itself, and children of an unchecked node are still visited. A
        /// user listed under two departments is added once.
        /// </summary>
        private static void CollectChecked(TreeNodeCollection treeNodes, List<string> userIds)
        {
            foreach (TreeNode n in treeNodes)
            {
                DepartmetnTreeNode node = (DepartmetnTreeNode)n.Tag;
                if (n.Checked && node.nodeType == IMConstants.NODE_USER && !userIds.Contains(node.id))
                {
                    userIds.Add(node.id);
                }
                CollectChecked(n.Nodes, userIds);
            }
        }

        public void NetCallback(int requestType, params object[] param)
        {
            string result = param[0] as string;
            // A reply that arrives after the dialog was closed is ignored.
            if (IsDisposed || string.IsNullOrEmpty(result))
            {
                return;
            }
            JToken data = JObject.Parse(result)["data"];
            if (!(data is JArray))
            {
                return;
            }
            if (requestType == FETCH_TREE)
            {
                nodes = JsonConvert.DeserializeObject<List<DepartmetnTreeNode>>(data.ToString());
                // For an existing group the member request follows. The tree below is still built
                // now without checks, then rebuilt with checks when the members arrive.
                if (groupId != null)
                {
                    new NetRequestTask(FETCH_MEMBERS, this).Execute(WebToolkit.BASE_URL + "/talk/getDisGroupMembers?discussGroupId=" + groupId + "&userId=" + userParam.userId + "&sessionId=" + userParam.sessionId, null);
                }
            }
            else
            {
                foreach (JToken m in data)
                {
                    members.Add((string)m["memberUserId"]);
                }
            }
            tree.Nodes.Clear();
            AddChildren(tree.Nodes, null);
            tree.ExpandAll();
        }

        private void AddChildren(TreeNodeCollection treeNodes, DepartmetnTreeNode parent)
        {
            foreach (DepartmetnTreeNode node in nodes)
            {
                // A top-level node is one whose pid is current or ROOT, or names no node in the
                // list. For example, with A (pid current), B (pid A) and C (pid X, absent), A and
                // C are roots and B goes under A.
                bool isRoot = parent == null && (node.pid == IMConstants.ROOT || node.pid == IMConstants.ROOT_STR || !nodes.Exists(p => p.id == node.pid));
                // Children are attached only under non-user nodes, so a user node never gets
                // children.
                if (isRoot || (parent != null && node.pid == parent.id && parent.nodeType != IMConstants.NODE_USER))
                {
                    TreeNode n = treeNodes.Add(node.name);
                    n.Tag = node;
                    n.Checked = members.Contains(node.id);
                    AddChildren(n.Nodes, node);
                }
            }
        }
    }

    /// <summary>
    /// 搜索到的讨论组信息，可申请加入
    /// </summary>
    public class ApplyGroupDialog : Form, INetCallback
    {
        public ApplyGroupDialog(User_Param userParam, string groupId, string name, string ownerName, string num, int type)
        {
            Text = "群组信息";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(300, 140);
            MaximizeBox = MinimizeBox = false;
            Controls.Add(new Label { Text = "群组名称：" + name + "\n创建者：" + ownerName + "\n成员数：" + num, Location = new Point(15, 15), Size = new Size(270, 70) });
            Button apply = new Button { Text = "申请加入", Location = new Point(205, 100) };
            apply.Click += (s, e) =>
            {
                // Disabled so the request is sent only once; the dialog then closes whatever the
                // reply.
                apply.Enabled = false;
                new NetRequestTask(0, this).Execute(WebToolkit.BASE_URL + "/talk/applyDisGroup?discussGroupId=" + groupId + "&userId=" + userParam.userId + "&sessionId=" + userParam.sessionId, null);
            };
            Controls.Add(apply);
        }

        public void NetCallback(int requestType, params object[] param)
        {
            string result = param[0] as string;
            JObject json = string.IsNullOrEmpty(result) ? null : JObject.Parse(result);
            // An empty reply or success false shows the failure text, which includes the server's
            // msg when there is a reply.
            MessageBox.Show(this, json != null && (bool)json["success"] ? "申请已发送，请等待群主同意" : "申请失败：" + (json == null ? "" : (string)json["msg"]));
            Close();
        }
    }
}
