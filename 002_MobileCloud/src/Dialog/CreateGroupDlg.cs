/*
 * Lets the user create a new member group or rename and re-member an existing one, through a
 * skinned dialog built around a member picker control. The default constructor opens it in create
 * mode; the constructor that takes a group list, name and id opens it in edit mode, and the Load
 * handler uses that list to set up the picker. The picker's actions come back through
 * ActionCallback, which turns the selected ids into a create or edit request. NetCallback then
 * reads the server reply and, on success, tells the owning callback and closes.
 */
using ControlExs;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using log4net;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MobileCloud.Dialog;

namespace MobileCloud.Dialog
{
    public class CreateGroupDlg : CCWin.CCSkinMain, INetCallback, IActionCallback
    {
        /// <summary>
        /// NetCallback calls this on success without a null check, so the opener has to set it
        /// through Callback before any request finishes.
        /// </summary>
        private IActionCallback callback;
        /// <summary>
        /// Stays empty in create mode. The edit constructor sets it, and it then goes both to the
        /// picker and into the edit URL.
        /// </summary>
        string groupId = "";
        /// <summary>
        /// Only the edit constructor sets this. When it is non-null, the Load handler treats the
        /// dialog as editing an existing group.
        /// </summary>
        private List<GroupManageEntity> groupInfoList;
        private List<FileSharePermissionView> permissionList;

        private IContainer components;
        private Panel panel1;
        private Label label2;
        private TextBox txtGroupName;
        private Label label1;
        private Panel panel2;
        private MobileCloud.Com.MemberControl memberControl1;

        public IActionCallback Callback
        {
            get
            {
                return callback;
            }

            set
            {
                callback = value;
            }
        }

        public CreateGroupDlg()
        {
            InitializeComponent();
            SetDbStyle();
        }
        /// <summary>
        /// Edit-mode entry point: it keeps the current members, title and group name for the Load
        /// handler and the edit request to use.
        /// </summary>
        public CreateGroupDlg(List<GroupManageEntity> groupInfoList, string groupName, string groupId)
        {
            InitializeComponent();
            SetDbStyle();
            this.groupInfoList = groupInfoList;
            this.Text = "修改成员组";
            this.txtGroupName.Text = groupName;
            this.groupId = groupId;
        }
        private void SetDbStyle()
        {
            // DoubleBuffered is a non-public instance property of Control, so it is found by
            // reflection with NonPublic|Instance and handed to Util to apply.
            Type disType = this.GetType();
            System.Reflection.PropertyInfo pi = disType.GetProperty("DoubleBuffered", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            Util.SetControlDoubleBuffered(this, pi);
        }

        public void NetCallback(int requestType, params object[] param)
        {
            // An empty or missing reply is ignored, and the dialog stays open.
            string jsonStr = param[0] as string;
            if (string.IsNullOrEmpty(jsonStr)) return;
            JObject jsonObj = JObject.Parse(jsonStr);
            bool success = Convert.ToBoolean(Util.GetJsonValue(jsonObj.Children(), "success"));
            string msg = Util.GetJsonValue(jsonObj.Children(), "msg");
            // A reply such as {"success":false,"msg":"x"} shows "操作失败：x" and leaves the dialog
            // open so the user can retry.
            if (!success)
            {
                Util.ShowMessageBox("操作失败：" + msg, ControlExs.MyMessageBoxIcon.Warning, this);
                return;
            }

            if (success)
            {
                if (requestType == (int)EnumNetRequestType.CREATE_NUMBER_GROUP)
                {
                    // On create, the dialog closes before the opener is notified. On edit, the
                    // opener is notified first. Both report GROUP_CREATE_SUCC.
                    this.Close();
                    this.callback.ActionCallback((int)EnumActionCallback.GROUP_CREATE_SUCC);
                }
                if (requestType == (int)EnumNetRequestType.EDIT_NUMBER_GROUP)
                {
                    this.callback.ActionCallback((int)EnumActionCallback.GROUP_CREATE_SUCC);
                    this.Close();
                }
            }
        }

        /// <summary>
        /// 创建或修改成员组
        /// </summary>
        public void ActionCallback(int requestType, params object[] results)
        {
            switch ((EnumActionCallback)requestType)
            {
                case EnumActionCallback.CLOSE_ALL_DIALOG:
                    this.Close();
                    break;
                case EnumActionCallback.GROUP_CREATE_START:
                    try
                    {
                        // The name is read from the text box at the moment the action arrives. An
                        // empty name stops the request with a prompt.
                        string groupName = this.txtGroupName.Text;
                        if (string.IsNullOrEmpty(groupName))
                        {
                            MyMessageBox.Show(null, "请输入成员组名称！", "Mobile Storage", MyMessageBoxIcon.Information, MyMessageBoxButtons.OK);
                            break;
                        }
                        // results must hold exactly three entries: user ids, user site ids and
                        // group ids, in that order. Any other length sends nothing and gives no
                        // message.
                        if (results.Length == 3)
                        {
                            string userSiteIds = results[1].ToString();
                            string groupIds = results[2].ToString();
                            string userIds = results[0].ToString();
                            string url = Program.UI.BasicUrl + "/groupManage/createNumberGroup?groupName=" + Uri.EscapeDataString(groupName) + Util.GetUserMustIds(Program.MainController.UserInfo);
                            // Member lists go in the request body, not the URL; the name goes in
                            // the query string, escaped.
                            string param = "&hasNumberGroup=false&userSiteIds=" + userSiteIds + "&groupIds=" + groupIds + "&userIds=" + userIds;
                            // Passing this dialog as the net callback sends the reply to
                            // NetCallback, tagged CREATE_NUMBER_GROUP.
                            NetRequestTask tsk = new NetRequestTask((int)EnumNetRequestType.CREATE_NUMBER_GROUP, this, null);
                            tsk.Execute(url, param, true);
                        }
                    }
                    catch (Exception e)
                    {
                        // Failures while building or starting the request are only written to the
                        // console. The dialog stays open.
                        Console.WriteLine(e.Message);
                    }
                    break;
                case EnumActionCallback.GROUP_CREATE_START_EDIT:
                    try
                    {
                        if (results.Length == 3)
                        {
                            string userSiteIds = results[1].ToString();
                            string groupIds = results[2].ToString();
                            string userIds = results[0].ToString();
                            string groupName = this.txtGroupName.Text;
                            // The URL carries the stored groupId and the escaped new name, so a
                            // rename and a member change go in one request.
                            string url = Program.UI.BasicUrl + "/groupManage/setNumberGroup?groupId=" + groupId + "&newGroupName=" + Uri.EscapeDataString(groupName) + Util.GetUserMustIds(Program.MainController.UserInfo);
                            string param = "&hasNumberGroup=false&userSiteIds=" + userSiteIds + "&groupIds=" + groupIds + "&userIds=" + userIds;
                            NetRequestTask tsk = new NetRequestTask((int)EnumNetRequestType.EDIT_NUMBER_GROUP, this, null);
                            tsk.Execute(url, param, true);
                        }
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e.Message);
                    }
                    break;
            }
        }

        private void CreateGroupDlg_Load(object sender, EventArgs e)
        {
            // CallType 1 means a fresh group. It is switched to 2 below only in edit mode.
            this.memberControl1.CallType = 1;
            if (groupInfoList != null)
            {
                permissionList = new List<FileSharePermissionView>();
                // Each existing member entity is copied into a permission view (id, name, type) so
                // the picker can show it as already selected.
                for (int i = 0; i < groupInfoList.Count; i++)
                {
                    FileSharePermissionView fp = new FileSharePermissionView();
                    fp.targetId = groupInfoList[i].Id;
                    fp.name = groupInfoList[i].Name;
                    fp.type = groupInfoList[i].Type;
                    permissionList.Add(fp);
                }
                this.memberControl1.PermissionList = permissionList;
                this.memberControl1.CallType = 2;
                this.memberControl1.GroupId = this.groupId;
            }
            this.memberControl1.SetType = 1;
            // The callback is wired before DisplayUserData, so whatever the picker raises while
            // loading or afterwards reaches ActionCallback.
            this.memberControl1.ActCallback = this;
            this.memberControl1.DisplayUserData();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The name row is docked to the top and the member picker to the bottom, with a one-pixel
        /// grey panel between them as a divider. The Load handler is attached last.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CreateGroupDlg));
            this.panel1 = new Panel();
            this.label2 = new Label();
            this.txtGroupName = new TextBox();
            this.label1 = new Label();
            this.panel2 = new Panel();
            this.memberControl1 = new MobileCloud.Com.MemberControl();
            this.panel1.SuspendLayout();
            base.SuspendLayout();
            this.panel1.BackColor = Color.White;
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.txtGroupName);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Location = new Point(3, 24);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(567, 43);
            this.panel1.TabIndex = 2;
            this.label2.AutoSize = true;
            this.label2.ForeColor = Color.Black;
            this.label2.Location = new Point(423, 18);
            this.label2.Name = "label2";
            this.label2.Size = new Size(83, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "*最多50个字符";
            this.txtGroupName.Location = new Point(62, 14);
            this.txtGroupName.Name = "txtGroupName";
            this.txtGroupName.Size = new Size(358, 21);
            this.txtGroupName.TabIndex = 1;
            this.label1.AutoSize = true;
            this.label1.ForeColor = Color.Black;
            this.label1.Location = new Point(18, 17);
            this.label1.Name = "label1";
            this.label1.Size = new Size(41, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "名称：";
            this.panel2.BackColor = Color.FromArgb(224, 224, 224);
            this.panel2.Location = new Point(5, 65);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(563, 1);
            this.panel2.TabIndex = 4;
            this.memberControl1.ActCallback = null;
            this.memberControl1.BackColor = Color.White;
            this.memberControl1.CallType = 0;
            this.memberControl1.DialogType = 0;
            this.memberControl1.Dock = DockStyle.Bottom;
            this.memberControl1.ForeColor = Color.Black;
            this.memberControl1.GroupId = "";
            this.memberControl1.Location = new Point(3, 65);
            this.memberControl1.Name = "memberControl1";
            this.memberControl1.PermissionList = null;
            this.memberControl1.SetType = 0;
            this.memberControl1.Size = new Size(567, 448);
            this.memberControl1.TabIndex = 5;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(0, 108, 182);
            base.CanResize = false;
            base.CaptionFont = new Font("微软雅黑", 10f);
            base.ClientSize = new Size(573, 516);
            base.CloseBoxSize = new Size(27, 20);
            base.CloseDownBack = MobileCloud.Properties.Resources.closeDownBack;
            base.CloseMouseBack = MobileCloud.Properties.Resources.closeMouseBack;
            base.CloseNormlBack = MobileCloud.Properties.Resources.closeNormlBack;
            base.Controls.Add(this.panel2);
            base.Controls.Add(this.memberControl1);
            base.Controls.Add(this.panel1);
            base.EffectBack = Color.FromArgb(0, 108, 182);
            base.EffectWidth = 2;
            this.ForeColor = Color.White;
            base.Icon = (Icon)resources.GetObject("$this.Icon");
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "CreateGroupDlg";
            this.Text = "创建成员组";
            this.Load += CreateGroupDlg_Load;
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            base.ResumeLayout(false);
        }
    }
}
