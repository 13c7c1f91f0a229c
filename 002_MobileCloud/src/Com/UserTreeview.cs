/*
 * Shows a two-tab picker: a checkbox tree of organization members and a checked list of member
 * groups, both filled from server replies. Each fetch creates a NetRequestTask with a request type
 * and this control as receiver, and NetCallback parses the JSON reply and dispatches on that type
 * to rebuild the tree, graft lazily loaded children under a node, or refill the group list. The
 * flat node list in _list, the cached root node and groupInfoList are shared between the network
 * handlers, the search code and the selection getters. Typing in the member search box starts a
 * delayed background pass that marks matching entries and then rebuilds the tree on the UI thread.
 * GetUserTreeData should run before GetGroupList, because the type it stores picks the group URL.
 */
using System;
using System.Windows.Forms;
using ControlExs;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Threading;

namespace MobileCloud.com
{
    public class UserTreeview : UserControl, INetCallback
    {
        public const int ADD_TO_SELECT = 275;
        private System.ComponentModel.IContainer components;
        private CCWin.SkinControl.SkinTabControl tabControl;
        private System.Windows.Forms.TabPage tabMenber;
        private System.Windows.Forms.TabPage tabGroup;
        private GalroFen.ComView.BaseTreeView treeView_user;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.CheckedListBox groupListBox;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private CCWin.SkinControl.SkinPanel skinPanelSearch;
        private CCWin.SkinControl.SkinButton btn_seach_user;
        private CCWin.SkinControl.WaterTextBox userText;
        private CCWin.SkinControl.SkinPanel skinPanel1;
        private CCWin.SkinControl.SkinButton btn_seach_group;
        private CCWin.SkinControl.WaterTextBox groupText;
        private System.Windows.Forms.ContextMenuStrip groupPopMenu;
        private System.Windows.Forms.ToolStripMenuItem toolDelete;

        /// <summary>
        /// Groups from the last request-152 reply; the list box shows only their Name values, and
        /// selections are mapped back to entities by comparing names.
        /// </summary>
        private List<GroupManageEntity> groupInfoList;
        /// <summary>
        /// Flat node list from the last request-154 reply; GenerateDepartTreeForSite appends lazily
        /// loaded children to it, so member search also covers them.
        /// </summary>
        private List<DepartmetnTreeNode> _list;

        private IActionCallback callback;

        private bool   canDeleteGroup = false;
        /// <summary>
        /// True until the first GenerateDepartTree finishes; while it is true, BindSon requests the
        /// children of each nodeType 5 node it creates.
        /// </summary>
        private bool   isFirstLoadData = true;
        private bool   isSearchView = false;
        private int    actionType;
        /// <summary>
        /// Starts at -1 and is overwritten by GetUserTreeData; GetGroupList builds a URL only for
        /// -1 or 0.
        /// </summary>
        private int    type = -1;
        /// <summary>
        /// Root TreeNode from the first non-search build; later non-search rebuilds re-add this
        /// same object, so its child nodes and their check marks survive a search.
        /// </summary>
        private TreeNode root;
        /// <summary>
        /// Set on KeyDown so that TextChanged can tell typed edits from text set in code.
        /// </summary>
        private bool isEnterText = false;
        /// <summary>
        /// True while a delayed-search thread is running; Dosearch then only raises isNeedSearch
        /// and starts no second thread.
        /// </summary>
        private bool isLockSearch = false;
        /// <summary>
        /// Asks the running delayed-search thread for another pass.
        /// </summary>
        private bool isNeedSearch = false;

        public UserTreeview()
        {
            InitializeComponent();
            // 设置双缓冲
            System.Reflection.PropertyInfo pi = this.GetType().GetProperty("DoubleBuffered", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            // DoubleBuffered is non-public, so it is looked up by reflection and its PropertyInfo
            // is handed to Util.
            Util.SetControlDoubleBuffered(this, pi);

            // Created here so that Count and foreach in the tab and search handlers work before
            // any group reply has arrived.
            groupInfoList = new List<GroupManageEntity>();

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the two tabs and wires every event handler below; imageList entries 0 to 3 are
        /// the indices that GetShowIconIndex returns.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserTreeview));
            this.tabControl = new CCWin.SkinControl.SkinTabControl();
            this.tabMenber = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.skinPanelSearch = new CCWin.SkinControl.SkinPanel();
            this.btn_seach_user = new CCWin.SkinControl.SkinButton();
            this.userText = new CCWin.SkinControl.WaterTextBox();
            this.treeView_user = new GalroFen.ComView.BaseTreeView();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.tabGroup = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.groupListBox = new System.Windows.Forms.CheckedListBox();
            this.skinPanel1 = new CCWin.SkinControl.SkinPanel();
            this.btn_seach_group = new CCWin.SkinControl.SkinButton();
            this.groupText = new CCWin.SkinControl.WaterTextBox();
            this.groupPopMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.tabControl.SuspendLayout();
            this.tabMenber.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.skinPanelSearch.SuspendLayout();
            this.tabGroup.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.skinPanel1.SuspendLayout();
            this.groupPopMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.BaseColor = System.Drawing.Color.White;
            this.tabControl.BorderColor = System.Drawing.Color.DarkGray;
            this.tabControl.Controls.Add(this.tabMenber);
            this.tabControl.Controls.Add(this.tabGroup);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.ItemSize = new System.Drawing.Size(60, 20);
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Margin = new System.Windows.Forms.Padding(0);
            this.tabControl.MsgContent = null;
            this.tabControl.Name = "tabControl";
            this.tabControl.PageColor = System.Drawing.Color.Transparent;
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(234, 284);
            this.tabControl.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.tabControl.TabIndex = 0;
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
            // 
            // tabMenber
            // 
            this.tabMenber.BackColor = System.Drawing.Color.Transparent;
            this.tabMenber.Controls.Add(this.tableLayoutPanel1);
            this.tabMenber.Location = new System.Drawing.Point(4, 24);
            this.tabMenber.Margin = new System.Windows.Forms.Padding(0);
            this.tabMenber.Name = "tabMenber";
            this.tabMenber.Size = new System.Drawing.Size(226, 256);
            this.tabMenber.TabIndex = 0;
            this.tabMenber.Text = "组织成员";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.skinPanelSearch, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.treeView_user, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 34F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(226, 256);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // skinPanelSearch
            // 
            this.skinPanelSearch.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.skinPanelSearch.BackColor = System.Drawing.Color.FromArgb(200, 249, 254);
            this.skinPanelSearch.BackRectangle = new System.Drawing.Rectangle(5, 5, 5, 5);
            this.skinPanelSearch.Controls.Add(this.btn_seach_user);
            this.skinPanelSearch.Controls.Add(this.userText);
            this.skinPanelSearch.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.skinPanelSearch.DownBack = (System.Drawing.Image)resources.GetObject("skinPanelSearch.DownBack");
            this.skinPanelSearch.Location = new System.Drawing.Point(3, 3);
            this.skinPanelSearch.MouseBack = (System.Drawing.Image)resources.GetObject("skinPanelSearch.MouseBack");
            this.skinPanelSearch.Name = "skinPanelSearch";
            this.skinPanelSearch.NormlBack = (System.Drawing.Image)resources.GetObject("skinPanelSearch.NormlBack");
            this.skinPanelSearch.Palace = true;
            this.skinPanelSearch.Size = new System.Drawing.Size(220, 28);
            this.skinPanelSearch.TabIndex = 133;
            // 
            // btn_seach_user
            // 
            this.btn_seach_user.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btn_seach_user.BackColor = System.Drawing.Color.Transparent;
            this.btn_seach_user.BaseColor = System.Drawing.Color.FromArgb(97, 159, 215);
            this.btn_seach_user.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.btn_seach_user.DownBack = null;
            this.btn_seach_user.DrawType = CCWin.SkinControl.DrawStyle.Img;
            this.btn_seach_user.Image = Properties.Resources.search;
            this.btn_seach_user.Location = new System.Drawing.Point(197, 4);
            this.btn_seach_user.MouseBack = null;
            this.btn_seach_user.Name = "btn_seach_user";
            this.btn_seach_user.NormlBack = null;
            this.btn_seach_user.Size = new System.Drawing.Size(20, 19);
            this.btn_seach_user.TabIndex = 131;
            this.btn_seach_user.UseVisualStyleBackColor = false;
            this.btn_seach_user.Click += new System.EventHandler(this.UserSearchClick);
            // 
            // userText
            // 
            this.userText.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.userText.BackColor = System.Drawing.Color.FromArgb(222, 251, 254);
            this.userText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.userText.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.userText.Location = new System.Drawing.Point(6, 4);
            this.userText.Name = "userText";
            this.userText.Size = new System.Drawing.Size(185, 19);
            this.userText.TabIndex = 130;
            this.userText.WaterColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.userText.WaterText = "搜索:组织成员";
            this.userText.MouseClick += new System.Windows.Forms.MouseEventHandler(this.userText_MouseClick);
            this.userText.TextChanged += new System.EventHandler(this.userText_TextChanged);
            this.userText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.userText_KeyDown);
            // 
            // treeView_user
            // 
            this.treeView_user.BackColor = System.Drawing.Color.FromArgb(237, 245, 251);
            this.treeView_user.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeView_user.CheckBoxes = true;
            this.treeView_user.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView_user.DrawActionIcon = false;
            this.treeView_user.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawAll;
            this.treeView_user.DrawTextColor = System.Drawing.Color.Black;
            this.treeView_user.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.treeView_user.FullRowSelect = true;
            this.treeView_user.HighlightColor = System.Drawing.Color.FromArgb(253, 243, 206);
            this.treeView_user.HotTracking = true;
            this.treeView_user.ImageIndex = 0;
            this.treeView_user.ImageList = this.imageList;
            this.treeView_user.ItemHeight = 28;
            this.treeView_user.Location = new System.Drawing.Point(0, 34);
            this.treeView_user.Margin = new System.Windows.Forms.Padding(0);
            this.treeView_user.Name = "treeView_user";
            this.treeView_user.ParentView = null;
            this.treeView_user.SelectColor = System.Drawing.Color.FromArgb(253, 240, 190);
            this.treeView_user.SelectedImageIndex = 0;
            this.treeView_user.ShowLines = false;
            this.treeView_user.Size = new System.Drawing.Size(226, 222);
            this.treeView_user.TabIndex = 25;
            this.treeView_user.ActionIconItemClick += new System.EventHandler(this.treeView_user_ActionIconItemClick);
            this.treeView_user.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView_user_NodeMouseClick);
            this.treeView_user.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView_user_NodeMouseDoubleClick);
            // 
            // imageList
            // 
            this.imageList.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("imageList.ImageStream");
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "site.png");
            this.imageList.Images.SetKeyName(1, "users.png");
            this.imageList.Images.SetKeyName(2, "user-medium.png");
            this.imageList.Images.SetKeyName(3, "user-medium-female.png");
            // 
            // tabGroup
            // 
            this.tabGroup.BackColor = System.Drawing.Color.Transparent;
            this.tabGroup.Controls.Add(this.tableLayoutPanel3);
            this.tabGroup.Location = new System.Drawing.Point(4, 24);
            this.tabGroup.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.tabGroup.Name = "tabGroup";
            this.tabGroup.Size = new System.Drawing.Size(226, 256);
            this.tabGroup.TabIndex = 1;
            this.tabGroup.Text = "成员组";
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 1;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Controls.Add(this.groupListBox, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.skinPanel1, 0, 0);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel3.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 2;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 34F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(226, 256);
            this.tableLayoutPanel3.TabIndex = 0;
            // 
            // groupListBox
            // 
            this.groupListBox.BackColor = System.Drawing.Color.FromArgb(237, 245, 251);
            this.groupListBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.groupListBox.CheckOnClick = true;
            this.groupListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupListBox.FormattingEnabled = true;
            this.groupListBox.Location = new System.Drawing.Point(0, 34);
            this.groupListBox.Margin = new System.Windows.Forms.Padding(0);
            this.groupListBox.Name = "groupListBox";
            this.groupListBox.Size = new System.Drawing.Size(226, 222);
            this.groupListBox.TabIndex = 28;
            this.groupListBox.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.groupListBox_ItemCheck);
            this.groupListBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.groupListBox_MouseDown);
            // 
            // skinPanel1
            // 
            this.skinPanel1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.skinPanel1.BackColor = System.Drawing.Color.FromArgb(200, 249, 254);
            this.skinPanel1.BackRectangle = new System.Drawing.Rectangle(5, 5, 5, 5);
            this.skinPanel1.Controls.Add(this.btn_seach_group);
            this.skinPanel1.Controls.Add(this.groupText);
            this.skinPanel1.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.skinPanel1.DownBack = (System.Drawing.Image)resources.GetObject("skinPanel1.DownBack");
            this.skinPanel1.Location = new System.Drawing.Point(3, 3);
            this.skinPanel1.MouseBack = (System.Drawing.Image)resources.GetObject("skinPanel1.MouseBack");
            this.skinPanel1.Name = "skinPanel1";
            this.skinPanel1.NormlBack = (System.Drawing.Image)resources.GetObject("skinPanel1.NormlBack");
            this.skinPanel1.Palace = true;
            this.skinPanel1.Size = new System.Drawing.Size(220, 28);
            this.skinPanel1.TabIndex = 134;
            // 
            // btn_seach_group
            // 
            this.btn_seach_group.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btn_seach_group.BackColor = System.Drawing.Color.Transparent;
            this.btn_seach_group.BaseColor = System.Drawing.Color.FromArgb(97, 159, 215);
            this.btn_seach_group.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.btn_seach_group.DownBack = null;
            this.btn_seach_group.DrawType = CCWin.SkinControl.DrawStyle.Img;
            this.btn_seach_group.Image = Properties.Resources.search;
            this.btn_seach_group.Location = new System.Drawing.Point(197, 4);
            this.btn_seach_group.MouseBack = null;
            this.btn_seach_group.Name = "btn_seach_group";
            this.btn_seach_group.NormlBack = null;
            this.btn_seach_group.Size = new System.Drawing.Size(20, 19);
            this.btn_seach_group.TabIndex = 131;
            this.btn_seach_group.UseVisualStyleBackColor = false;
            this.btn_seach_group.Click += new System.EventHandler(this.GroupSearchClick);
            // 
            // groupText
            // 
            this.groupText.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.groupText.BackColor = System.Drawing.Color.FromArgb(222, 251, 254);
            this.groupText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.groupText.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.groupText.Location = new System.Drawing.Point(6, 4);
            this.groupText.Name = "groupText";
            this.groupText.Size = new System.Drawing.Size(185, 19);
            this.groupText.TabIndex = 130;
            this.groupText.WaterColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.groupText.WaterText = "搜索:成员组";
            this.groupText.TextChanged += new System.EventHandler(this.groupText_TextChanged);
            // 
            // groupPopMenu
            // 
            this.groupPopMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolDelete});
            this.groupPopMenu.Name = "groupPopMenu";
            this.groupPopMenu.Size = new System.Drawing.Size(125, 26);
            // 
            // toolDelete
            // 
            this.toolDelete.Name = "toolDelete";
            this.toolDelete.Size = new System.Drawing.Size(124, 22);
            this.toolDelete.Text = "删除群组";
            this.toolDelete.Click += new System.EventHandler(this.toolDelete_Click);
            // 
            // UserTreeview
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tabControl);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "UserTreeview";
            this.Size = new System.Drawing.Size(234, 284);
            this.tabControl.ResumeLayout(false);
            this.tabMenber.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.skinPanelSearch.ResumeLayout(false);
            this.skinPanelSearch.PerformLayout();
            this.tabGroup.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.skinPanel1.ResumeLayout(false);
            this.skinPanel1.PerformLayout();
            this.groupPopMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Receives ActionCallback codes from this control: 14 after a member tree reply, 13 after
        /// group list changes, 273 with the search text and 274 from clicks.
        /// </summary>
        public IActionCallback Callback
        {
            get { return callback; }
            set { callback = value; }
        }

        /// <summary>
        /// Gates the right-click delete menu on the group list.
        /// </summary>
        public bool CanDeleteGroup
        {
            get { return canDeleteGroup; }
            set { canDeleteGroup = value; }
        }

        /// <summary>
        /// 是否为搜索视图
        /// </summary>
        public bool IsSearchView
        {
            get { return isSearchView; }
            set { isSearchView = value; }
        }

        /// <summary>
        /// Read by GetUserTreeData when type is 0 to decide whether the group tab stays attached.
        /// </summary>
        public int ActionType
        {
            get { return actionType; }
            set { actionType = value; }
        }

        public void SetText(string value)
        {
            // Changes only the grey placeholder text of the group search box, not its content.
            this.groupText.WaterText = value;
        }

        public void RemoveGroupTab()
        {
            // Removes whatever tab sits at index 1, which is tabGroup after designer setup; if
            // only one tab is left, RemoveAt throws.
            this.tabControl.TabPages.RemoveAt(1);
        }

        /// <summary>
        /// Stores the type, adjusts the group tab, picks a tree URL from the workspace and version
        /// flag, and sends request 154; NetCallback then builds the tree and sends callback code
        /// 14.
        /// </summary>
        public void GetUserTreeData(int type = -1)
        {
            this.type = type;
            if (type == 0)
            {
                if (Program.VERSION_FLAG == 1 || actionType == 32 || actionType == 31 || actionType == 34)
                {
                    // Setting Parent to null detaches the tab page from the tab control, so it
                    // disappears without being disposed and can be re-attached later.
                    tabGroup.Parent = null;
                }
                else
                {
                    tabGroup.Parent = tabControl;
                    tabGroup.Text = "已有成员组";
                }
                
            }
            

            string url = "";
           
            // In the two cooperation workspaces the tree keeps the current user
            // (isRemoveOwn=false); every other workspace asks the server to drop it.
            if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.COOPERATION_DOING || Program.MainController.CurrentWorkspace == WorkSpaceEnum.COOPERATION_FILE_LIST)
            {
                url = Program.UI.BasicUrl + "/userManage/userTree?isRemoveOwn=false" + Util.GetUserMustIds(Program.MainController.UserInfo);
            }
            else
            {
                if (type == 0 && Program.VERSION_FLAG == 1)
                {
                    url = Program.UI.BasicUrl + "/userManage/departmentTree" + Util.GetOnlyUserMustIds(Program.MainController.UserInfo) + "&isHasUser=true&isRemoveOwn=true";
                }
                else
                {
                    url = Program.UI.BasicUrl + "/userManage/userTree?isRemoveOwn=true" + Util.GetUserMustIds(Program.MainController.UserInfo);
                }
            }

            NetRequestTask request = new NetRequestTask(154, this);
            request.Execute(url);
        }
        /// <summary>
        /// 获取群组列表
        /// </summary>
        public void GetGroupList()
        {
            string url = "";
            // With type -1 the full group list is requested, sorted by name; with type 0 the
            // discussion-group list is requested instead; both replies arrive as request 152.
            if (type == -1)
            {
                url = Program.UI.BasicUrl + "/groupManage/getGroupList?start=-1&limit=-1&order=name&asc=asc" + Util.GetUserMustIds(Program.MainController.UserInfo);
            }
            else if (type == 0)
            {
                url = Program.UI.BasicUrl + "/talk/getMyDisGroups?" + Util.GetUserMustIds(Program.MainController.UserInfo);
            }
            NetRequestTask request = new NetRequestTask(152, this);
            request.Execute(url);
        }

        /// <summary>
        /// 获取当前节点下的用户树
        /// </summary>
        /// <param name="selectNode"></param>
        public void GetDepartmentTree(TreeNode selectNode)
        {
            // The node's Tag must hold a DepartmetnTreeNode; its id and site fields are escaped
            // into the query.
            DepartmetnTreeNode departMentEntity = selectNode.Tag as DepartmetnTreeNode;
            
            string url = Program.UI.BasicUrl + "/userManage/userTree?isRemoveOwn=true&id=" + EncodeQueryValue(departMentEntity.id) + "&isHasUser=true&isNeedSite=true&siteManager=" + EncodeQueryValue(departMentEntity.siteManager) +
                            "&sitePassword=" + EncodeQueryValue(departMentEntity.sitePassword) + "&siteUrl=" + EncodeQueryValue(departMentEntity.siteUrl) + Util.GetUserMustIds(Program.MainController.UserInfo);
            NetRequestTask request = new NetRequestTask(155, this);
            // The node travels in the request Tag, so the request-155 reply knows which node to
            // fill.
            request.Tag = selectNode;
            request.Execute(url);
        }

        private static string EncodeQueryValue(object value)
        {
            // Null becomes an empty value; for example "a b&c" becomes "a%20b%26c", so the
            // characters cannot split the query.
            return value == null ? "" : Uri.EscapeDataString(value.ToString());
        }

        public void NetCallback(int requestType,params object[] param)
        {
            // param[0] is the reply text; an empty reply is dropped silently, so no callback code
            // is sent for it.
            string retStr = param[0] as string;
            if (string.IsNullOrEmpty(retStr))
            {
                return;
            }
            JObject objInfo = JObject.Parse(retStr);

            // Convert.ToBoolean turns a null string into false and throws on text other than true
            // or false in any case.
            bool success = Convert.ToBoolean(Util.GetJsonValue(objInfo.Children(), "success"));
            string msg = Util.GetJsonValue(objInfo.Children(), "msg");

            // On failure an error box is shown and the handler stops, so callers get no
            // ActionCallback for that request.
            if (!success)
            {
                Util.ShowMessageBox("操作失败：" + msg, MyMessageBoxIcon.Error, Program.UI.MainForm);
                return;
            }

            if (requestType == 154)
            {
                JToken obj = objInfo["data"];

                if (obj != null && obj is JArray)
                {
                    string datalist = obj.ToString();
                    // _list is replaced wholesale; if the reply has no nodes, the previously shown
                    // tree stays in place.
                    _list = JsonConvert.DeserializeObject<List<DepartmetnTreeNode>>(datalist);

                    if (_list != null && _list.Count > 0)
                    {
                        GenerateDepartTree(_list);
                    }
                }
                // Code 14 is sent even when the data is missing or empty.
                if (callback != null)
                {
                    callback.ActionCallback(14);
                }
            }
            else if (requestType == 155)
            {
                JToken obj = objInfo["data"];

                if (obj != null && obj is JArray)
                {
                    string datalist = obj.ToString();
                    List<DepartmetnTreeNode> list  = JsonConvert.DeserializeObject<List<DepartmetnTreeNode>>(datalist);

                    // The third parameter must be the originating NetRequestTask; its Tag holds
                    // the node passed to GetDepartmentTree.
                    if (list != null && list.Count > 0 && param.Length >= 3)
                    {
                        NetRequestTask requestTask = param[2] as NetRequestTask;
                        TreeNode selectedNode = requestTask == null ? null : requestTask.Tag as TreeNode;
                        if (selectedNode != null)
                        {
                            GenerateDepartTreeForSite(list, selectedNode);
                        }
                       
                    }
                }
            }
            else if (requestType == 152)
            {
                JToken obj = objInfo["data"];
                // Cleared first, so a reply without a data array leaves the box empty after
                // UpdateGroupListView.
                groupInfoList.Clear();
                if (obj != null && obj is JArray)
                {
                    string datalist = obj.ToString();
                    groupInfoList = JsonConvert.DeserializeObject<List<GroupManageEntity>>(datalist);
                }

                UpdateGroupListView();
            }
            else if (requestType == 148)
            {
                // A successful deletion reloads the group list from the server.
                this.GetGroupList();
            }
        }

        /// <summary>
        /// 更新群组成员视图
        /// </summary>
        /// <param name="search">是否为搜索</param>
        private void UpdateGroupListView(bool search = false)
        {
            // In search mode only entities flagged searched by groupText_TextChanged are listed;
            // otherwise all names are shown; code 13 follows either way.
            groupListBox.Items.Clear();
            foreach (var entity in groupInfoList)
            {
                if (search)
                {
                    if (entity.searched) groupListBox.Items.Add(entity.Name);
                }
                else
                {
                    groupListBox.Items.Add(entity.Name);
                }
            }
            if (callback != null) callback.ActionCallback(13);
        }
        /// <summary>
        /// 更新组织机构树
        /// </summary>
        /// <param name="_list">树数据列表</param>
        /// <param name="search">是否是搜索</param>
        private void GenerateDepartTree(List<DepartmetnTreeNode> _list, bool search=false)
        {
            // Clears the view and rebuilds it from _list. In the non-search case a cached root is
            // re-added as it is. Otherwise the first root entry becomes the single top node and
            // BindSon hangs the rest of the hierarchy under it. In search mode the matches are
            // instead listed flat at the top level.
            TreeNodeCollection tree = treeView_user.Nodes;
            tree.Clear();

            // Only the first build creates nodes; every later non-search call reuses the cached
            // root.
            if (!search && root != null)
            {
                tree.Add(root);
                return;
            }
            treeView_user.BeginUpdate();
            DepartmetnTreeNode rootNode = null;

            
            foreach (DepartmetnTreeNode entity in _list)
            {
                var pid = entity.pid;
                // An entry is a root when its pid is "ROOT", or "current" while VERSION_FLAG is 1,
                // 3 or 4.
                if ((pid.Equals("current") && Program.VERSION_FLAG == 1) || (pid.Equals("current") && (Program.VERSION_FLAG == 3 || Program.VERSION_FLAG == 4)) || pid.Equals("ROOT"))
                { // 根节点
                    if (search)
                    {
                        // Both branches break at the first root entry, so later root entries are
                        // ignored; in search mode an unmatched root adds nothing here.
                        if (!entity.searched) break;
                        else
                        {
                            rootNode = entity; // 第一个节点当做root节点
                            
                            TreeNode node = new TreeNode();
                            node.Tag = entity;
                            node.Text = entity.name;
                            node.ImageIndex = 0;
                            node.SelectedImageIndex = 0;
                            tree.Add(node);
                            break;
                        }
                    }
                    else
                    {
                        rootNode = entity; // 第一个节点当做root节点
                        root = new TreeNode();
                        root.Tag = entity;
                        root.Text = entity.name;
                        root.ImageIndex = 0;
                        root.SelectedImageIndex = 0;
                        tree.Add(root);
                        break;
                    }
                }
            }
            if (search) BindSonForSearch(_list, tree);
            else if(tree.Count > 0 && rootNode != null)
            {
                // Moves the root to the front of _list, so later passes over the list meet it
                // first.
                _list.Remove(rootNode);
                _list.Insert(0, rootNode);
                BindSon(rootNode, _list, tree[0].Nodes, search); // 开始绑定
            }

            // Only non-search builds expand the first node; the scroll offset is reset in both
            // modes.
            if (tree.Count > 0)
            {
                if(!search) treeView_user.Nodes[0].Expand();
                treeView_user.AutoScrollOffset = new System.Drawing.Point(0, 0); //滚动条到头部
            }
            
            isFirstLoadData = false;
            treeView_user.EndUpdate();
        }

        /// <summary>
        /// 生成部门列表
        /// </summary>
        /// <param name="list"></param>
        /// <param name="selectedNode"></param>
        private void GenerateDepartTreeForSite(List<DepartmetnTreeNode> list,  TreeNode selectedNode)
        {
            // Appends the reply to _list so that search sees these nodes, then replaces the node's
            // children with the entries whose pid equals the node's id, binding deeper levels
            // through BindSon.
            if (selectedNode != null)
            {
                _list.AddRange(list);
                TreeNodeCollection tree = selectedNode.Nodes;
                tree.Clear();
                DepartmetnTreeNode parentNode = selectedNode.Tag as DepartmetnTreeNode;

                foreach (DepartmetnTreeNode entity in list)
                {
                    if (String.Equals(entity.pid, parentNode.id))
                    {
                        TreeNode node = new TreeNode();
                        node.Tag = entity;
                        node.Text = entity.name;
                        int imageIndex = GetShowIconIndex(entity);
                        node.ImageIndex = imageIndex;
                        node.SelectedImageIndex = imageIndex;

                        tree.Add(node);

                        // A freshly created node never has children yet, so every nodeType 5 child
                        // fires its own request 155, and nested levels load as a chain of
                        // requests.
                        if ((entity.nodeType == 5) && node.Nodes.Count == 0)
                        {
                            GetDepartmentTree(node);
                        }

                        BindSon(entity, list, node.Nodes);
                    }
                }
            }
        }

        /// <summary>
        /// 绑定子数据
        /// </summary>
        /// <param name="parentNode"></param>
        /// <param name="_list"></param>
        /// <param name="tree"></param>
        private void BindSon(DepartmetnTreeNode parentNode, List<DepartmetnTreeNode> _list, TreeNodeCollection tree, bool search = false)
        {
            // NodeType 4 entries get no children. For other parents the whole list is scanned for
            // entries whose pid equals the parent id, and each match is recursed into. Example:
            // A(id 1, pid ROOT), B(id 2, pid 1), C(id 3, pid 2, type 4) gives A, then B under A,
            // then C under B, and BindSon(C) returns at once.
            if (parentNode.nodeType == 4)
            {
                return;
            }

            foreach (DepartmetnTreeNode entity in _list)
            {
                if (parentNode.id.Equals(entity.pid))
                {
                    TreeNode node = new TreeNode();
                    node.Tag = entity;
                    node.Text = entity.name;
                    int imageIndex = GetShowIconIndex(entity);
                    node.ImageIndex = imageIndex;
                    node.SelectedImageIndex = imageIndex;

                    tree.Add(node);

                    // Children of nodeType 5 entries are requested only during the first build;
                    // later, a double-click triggers the load.
                    if (isFirstLoadData)
                    {
                        if ((entity.nodeType == 5) && (entity.nodeType == 5) && node.Nodes.Count == 0)
                        {
                            GetDepartmentTree(node);
                        }
                    }

                    BindSon(entity, _list, node.Nodes);
                }
            }
        }
        /// <summary>
        /// 绑定子数据 for search
        /// </summary>
        /// <param name="_list"></param>
        /// <param name="tree"></param>
        private void BindSonForSearch(List<DepartmetnTreeNode> _list, TreeNodeCollection tree)
        {
            // Each matching entry is added at the top level with its full subtree, so a matched
            // department shows all its descendants, and a match inside it appears a second time at
            // the top level.
            foreach (DepartmetnTreeNode entity in _list)
            {
                if (entity.searched)
                {
                    TreeNode node = new TreeNode();
                    node.Tag = entity;
                    node.Text = entity.name;
                    int imageIndex = GetShowIconIndex(entity);
                    node.ImageIndex = imageIndex;
                    node.SelectedImageIndex = imageIndex;

                    treeView_user.Nodes.Add(node);

                    BindSon(entity, _list, node.Nodes);
                }
            }
        }

        private int GetShowIconIndex(DepartmetnTreeNode node)
        {
            // Picks an imageList index: 1 for nodeType 1, 0 for nodeType 5, and for nodeType 4
            // image 2 when sex is "1" and image 3 for any other value, including empty; every
            // other type also gets 3.
            switch(node.nodeType)
            {
                case 1: //组织
                    return 1;
                case 4: //用户
                    if (!string.IsNullOrEmpty(node.sex) && node.sex.Equals("1"))
                    {
                        return 2;
                    }
                    else
                    {
                        return 3;
                    }
                case 5:
                    return 0;
            }

            return 3;
        }

        private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Groups are fetched on the first visit to the second tab; if the list is still empty,
            // each later visit fetches again.
            if (this.tabControl.SelectedIndex == 1 && groupInfoList.Count == 0)
            {
                GetGroupList();
            }
        }

        public CCWin.SkinControl.SkinTabControl TabControl
        {
            get { return tabControl; }
            set { tabControl = value; }
        }

        /// <summary>
        /// 获取成员组中选择的群组
        /// </summary>
        /// <returns></returns>
        public List<GroupManageEntity> GetSelectGroupList()
        {
            List<GroupManageEntity> list = new List<GroupManageEntity>();
            // Each checked name maps to the first entity with that name, so groups with the same
            // name resolve to one entity.
            for (int i = 0; i < groupListBox.Items.Count; i++)
            {
                if (groupListBox.GetItemChecked(i))
                {
                    for (int j = 0; j < groupInfoList.Count; j++)
                    {
                        if (groupListBox.Items[i].ToString() == groupInfoList[j].Name)
                        {
                            list.Add(groupInfoList[j]);
                            break;
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// 现只为协同提供的获取页面上check住和选中的数据
        /// </summary>
        /// <returns></returns>
        public List<GroupManageEntity> GetSelectCheckGroupList()
        {
            List<GroupManageEntity> list = new List<GroupManageEntity>();
            // Collects the highlighted item plus every checked item, adding no name twice.
            // Example: items X and Y, with X highlighted and both checked, gives X from the
            // highlight and then Y from the checks, for [X, Y].
            for (int i = 0; i < groupListBox.Items.Count; i++)
            {
                if (groupListBox.SelectedItem != null &&groupListBox.SelectedItem.ToString() == groupListBox.Items[i].ToString())
                {
                    string itemName = groupListBox.Items[i].ToString();
                    GroupManageEntity selectedGroup = groupInfoList.Find(g => g.Name == itemName);
                    if (selectedGroup != null) list.Add(selectedGroup);
                }

                if (groupListBox.GetItemChecked(i))
                {
                    for (int j = 0; j < groupInfoList.Count; j++)
                    {
                        if (groupListBox.Items[i].ToString() == groupInfoList[j].Name)
                        {
                            bool repeat = false;
                            for (var k = 0; k < list.Count; k++)
                            {
                                if(groupInfoList[j].Name == list[k].Name)
                                {
                                    repeat = true;
                                    break;
                                }
                            }
                            if(repeat)
                            {
                                break;
                            }
                            else
                            {
                                list.Add(groupInfoList[j]);
                                repeat = false;
                                break;
                            }
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// 获取部门成员树中选择的用户
        /// </summary>
        /// <returns></returns>
        public List<DepartmetnTreeNode> GetSelectUserList()
        {
            List<DepartmetnTreeNode> selectCollection = new List<DepartmetnTreeNode>();
            // Only checked user nodes (nodeType 4) are collected; every other node is searched
            // through whatever its own check state, so checking a department alone adds none of
            // its users.
            foreach (TreeNode node in treeView_user.Nodes)
            {
                DepartmetnTreeNode entity = node.Tag as DepartmetnTreeNode;
                if (entity.nodeType == 4 && node.Checked)
                { // 用户
                    selectCollection.Add(entity);
                }
                if(entity.nodeType!=4)
                {
                    GetNode(node, selectCollection);
                }
            }

            return selectCollection;
        }

        /// <summary> 
        /// 递归获取节点 
        /// </summary> 
        private void GetNode(TreeNode node, List<DepartmetnTreeNode> selectCollection)
        {
            // Recursive step of GetSelectUserList with the same rule, applied to the children of
            // one node.
            if (node.Nodes.Count == 0) return;
            foreach (TreeNode n in node.Nodes)
            {
                DepartmetnTreeNode entity = n.Tag as DepartmetnTreeNode;
                if (entity.nodeType == 4 && n.Checked)
                { // 用户
                    selectCollection.Add(entity);
                }
                if (entity.nodeType != 4 )
                {
                    GetNode(n, selectCollection);
                }
            }
        }
        
        public List<string> GetAllUserAtNode(TreeNode node)
        {
            // Collects the ids of all users below the node, checked or not, leaving out the node
            // itself.
            List<string> list = new List<string>();

            foreach (TreeNode n in node.Nodes)
            {
                DepartmetnTreeNode entity = n.Tag as DepartmetnTreeNode;
                if (entity.nodeType == 4)
                {
                    list.Add(entity.id);
                }
                else
                {
                    GetNodeUser(n, list);
                }
                
            }

            return list;
        }

        private void GetNodeUser(TreeNode node, List<string> selectCollection)
        {
            // Recursive step of GetAllUserAtNode, descending through every node that is not a
            // user.
            if (node.Nodes.Count == 0) return;
            foreach (TreeNode n in node.Nodes)
            {
                DepartmetnTreeNode entity = n.Tag as DepartmetnTreeNode;
                if (entity.nodeType == 4)
                { // 用户
                    selectCollection.Add(entity.id);
                }
                else
                {
                    GetNodeUser(n, selectCollection);
                }
            }
        }

        private void userText_KeyDown(object sender, KeyEventArgs e)
        {
            isEnterText = true;
        }

        private void userText_TextChanged(object sender, EventArgs e)
        {
            // A typed change updates the search flag and icon and starts a search delayed by 1000
            // ms; a change made in code only swaps the icon, and when the box is emptied sends 273
            // with the empty text.
            if (isEnterText)
            {
                isEnterText = false;
                var textContent = this.userText.Text;
                isSearchView = string.IsNullOrEmpty(textContent) ? false : true;
                this.btn_seach_user.Image = string.IsNullOrEmpty(textContent) ? Properties.Resources.search : Properties.Resources.clearSearch;

                Dosearch(1000);
            }
            else
            {
                this.btn_seach_user.Image = string.IsNullOrEmpty(this.userText.Text) ? Properties.Resources.search : Properties.Resources.clearSearch;
                if (callback != null && string.IsNullOrEmpty(this.userText.Text))
                {
                    callback.ActionCallback(273, this.userText.Text);
                }
            }
        }

        public void Dosearch(int intervalTime)
        {
            // Only one delay thread runs at a time. Example: a key at 0 ms starts a thread that
            // sleeps 1000 ms, and a key at 300 ms only sets isNeedSearch. The text is read after
            // the sleep, so both keys land in one pass. A key pressed during the pass causes one
            // more pass.
            if (!isLockSearch)
            {
                isLockSearch = true;
                isNeedSearch = true;
                Thread searchThread = new Thread(() => DosearchDelay(intervalTime));
                searchThread.Start();
            }
            else
            {
                isNeedSearch = true;
            }
        }

        private void DosearchDelay(int ms)
        {
            // After the wait, each entry is flagged when its name contains the text; the
            // comparison is ordinal and case-sensitive. The tree is then rebuilt on the UI thread,
            // and 273 is sent with the key. Empty text restores the full tree and sends "".
            if (isNeedSearch)
            {
                Thread.Sleep(ms);
                isNeedSearch = false;
                if (_list != null && _list.Count > 0 && !string.IsNullOrEmpty(this.userText.Text))
                {
                    var lastkey = this.userText.Text;
                    foreach (DepartmetnTreeNode entity in _list)
                    {
                        entity.searched = entity.name.Contains(lastkey);
                    }

                    Util.SyncBeginInvoke(this, new MethodInvoker(() => {
                        GenerateDepartTree(_list, true);
                        if (callback != null) callback.ActionCallback(273, lastkey);
                    }));
                }
                else
                {
                    Util.SyncBeginInvoke(this, new MethodInvoker(() => {
                        if (_list != null || root != null) GenerateDepartTree(_list);
                        if (callback != null) callback.ActionCallback(273, "");
                    }));
                }
                // Repeats when another search was asked for during this pass; the lock is released
                // only after the last pass.
                if (isNeedSearch) DosearchDelay(ms);
            }
            
            isLockSearch = false;
        }

        private void groupText_TextChanged(object sender, EventArgs e)
        {
            // Filters synchronously on each change with a case-sensitive substring match; empty
            // text lists every group.
            var textContent = this.groupText.Text;
            this.btn_seach_group.Image = string.IsNullOrEmpty(textContent) ? Properties.Resources.search : Properties.Resources.clearSearch;

            foreach (var entity in groupInfoList)
            {
                entity.searched = entity.Name.Contains(textContent);
            }

            UpdateGroupListView(string.IsNullOrEmpty(textContent) ? false : true);

            if (callback != null) callback.ActionCallback(273, textContent);
        }

        // 清空搜索
        private void UserSearchClick(object sender, EventArgs e)
        {
            // With a search view shown, the clear is treated as typed, so the delayed search
            // restores the full tree; otherwise only the icon changes. If the box is already
            // empty, TextChanged does not fire and the flag stays set.
            if (isSearchView) isEnterText = true;
            else isEnterText = false;
            this.userText.Text = "";
        }
        private void GroupSearchClick(object sender, EventArgs e)
        {
            // Clearing fires groupText_TextChanged, which lists all groups again.
            this.groupText.Text = "";
        }

        private void treeView_user_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (treeView_user.SelectedNode != null)
            {
                DepartmetnTreeNode entity = treeView_user.SelectedNode.Tag as DepartmetnTreeNode;
                // Lazily loads the children of a nodeType 5 node that has none yet, through
                // request 155.
                if (entity != null && entity.nodeType == 5 && treeView_user.SelectedNode.Nodes.Count == 0)
                {
                    GetDepartmentTree(treeView_user.SelectedNode);
                }
            }
        }

        private void groupListBox_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (Callback != null)
            {
                // ItemCheck fires before the check state changes, so a receiver that reads
                // GetSelectGroupList at this point sees the previous state.
                Callback.ActionCallback(13);
            }
        }

        private void toolDelete_Click(object sender, EventArgs e)
        {
            List<GroupManageEntity> selectList = GetSelectGroupList();
            if (selectList.Count == 0)
            {
                Util.ShowMessageBox("请选择群组", MyMessageBoxIcon.Error, null);
                return;
            }
           
            if (MyMessageBox.Show(null, "确定要删除所选择的群组吗？", "删除提示", MyMessageBoxIcon.Question, MyMessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                string ids = "";
                // Joins the ids with commas, for example 7 and 9 give "7,9"; the reply to request
                // 148 reloads the group list.
                for (int i = 0; i < selectList.Count; i++)
                {
                    var entity = selectList[i];
                    if (i == selectList.Count - 1)
                    {
                        ids += entity.Id;
                    }
                    else
                    {
                        ids = ids + entity.Id + ",";
                    }
                }

                string url = Program.UI.BasicUrl + "/groupManage/delGroup?groupId=" + ids + Util.GetUserMustIds(Program.MainController.UserInfo);
                NetRequestTask request = new NetRequestTask(148, this);
                request.Execute(url);
            }
        }

        /// <summary>
        /// 群组列表鼠标右键显示菜单操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void groupListBox_MouseDown(object sender, MouseEventArgs e)
        {
            // 右键显示菜单
            if (e.Button == MouseButtons.Right && canDeleteGroup && GetSelectGroupList().Count > 0)
            { 
                groupPopMenu.Show(groupListBox, e.Location);  
            }
        }

        private void treeView_user_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
        }


        private void userText_MouseClick(object sender, MouseEventArgs e)
        {
            // Sends 274 with null, but only while a search result is shown.
            if (isSearchView && callback != null) callback.ActionCallback(274, null);
        }

        private void treeView_user_ActionIconItemClick(object sender, EventArgs e)
        {
            if (treeView_user.SelectedNode != null)
            {
                DepartmetnTreeNode entity = treeView_user.SelectedNode.Tag as DepartmetnTreeNode;
                if (entity != null && entity.nodeType != 4 && callback != null)
                {
                    // Outside search view the node text is put into the box as a change made in
                    // code, so no search runs and no 273 is sent; 274 then carries the node.
                    if (!isSearchView)
                    {
                        isEnterText = false;
                        this.userText.Text = treeView_user.SelectedNode.Text;
                    }
                    callback.ActionCallback(274, treeView_user.SelectedNode);
                }
            }
        }

        public GalroFen.ComView.BaseTreeView TreeView_user
        {
            get { return treeView_user; }
            set { treeView_user = value; }
        }
    }
}
