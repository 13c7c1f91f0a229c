/*
 * Presents a paged DataGridView picker in which users, member groups or department entries are
 * ticked and given share or company-library permissions. Data comes either from server replies
 * handled in NetCallback (all users, group list) or from permission lists the host assigns through
 * the properties. SetDGVData counts the active list, works out the pages and calls show, which
 * binds one page's slice and rebuilds the columns through UpdateUserView, UpdateGroupView or
 * UpdateDepartMentView; each of those ends in InitData, which ticks rows found in the permission
 * lists. treeType picks the list being paged and callType picks the column set and permission
 * encoding. Cell clicks and value changes write back into permissionList or
 * companyLibPermissionList and report the list through callback, and the search, reset and bulk
 * methods share pageCurrent, ifSearch, userList, mList and selectList, resetting pageCurrent to 0
 * before each refresh.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MobileCloud.Model.Object;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ControlExs;
using ControlExs.ControlExs.Controls;

namespace MobileCloud.Com
{
    /**
     * 组件：共享列表
    */
    public partial class PageDataGridView : UserControl, INetCallback
    {
        /*页码开始*/
        private int nMax;//结果数量
        /// <summary>
        /// Rows per page, read by both SetDGVData for the page count and show for the slice offset
        /// and length, so changing it keeps the two consistent.
        /// </summary>
        private int pageSize = 20;//每页显示数量
        /// <summary>
        /// Ceiling of nMax divided by pageSize, set in SetDGVData: 45 rows give 3 pages, 40 rows
        /// give 2, and 0 rows give 0 pages.
        /// </summary>
        private int pageCount;//计算出来的总页数
        /// <summary>
        /// Any group whose Id equals this value is removed from groupInfoList when the group list
        /// reply arrives, so a group never offers itself; the empty default matches no group id
        /// that is non-empty.
        /// </summary>
        private String groupId = "";//当前成员组ID（从列表中排除）
        /*页码结束*/
        private int pageCurrent;// 页面当前页面值
        private bool isFirstPage = true;
        /// <summary>
        /// Header checkbox, created in the Load handler and moved over the column-0 header cell on
        /// every header paint; its Click handler ticks or unticks every row on the current page.
        /// </summary>
        private CheckBox ckBox;
        /// <summary>
        /// When true, the user and group modes page userList (search results or the selected-only
        /// view) instead of mList or groupInfoList; SetDGVData and show both read it, so it must be
        /// set before either runs.
        /// </summary>
        private bool ifSearch;
        /// <summary>
        /// Chooses which list is counted and paged and which column layout is built;
        /// GetUserTreeData and GetGroupList switch it, and any other value takes the department
        /// path in SetDGVData and show.
        /// </summary>
        private int treeType = MobileCloud.Constant.TreeType.branch;
        /// <summary>
        /// Besides 0 and 1, the code treats 2 and 3 like 1 (selection only, empty permission
        /// string) and 4 as company-library permissions with read, upload, delete and download
        /// columns.
        /// </summary>
        private int callType = 0;//调用类型  sendmail : 1    fileShare:0
        /// <summary>
        /// Set true only around the dgv.EndEdit call at the end of dgv_CellValueChanged, so the
        /// handler run that EndEdit triggers skips its own EndEdit.
        /// </summary>
        private bool isEndingEdit;//dgv_CellValueChanged 正在结束编辑
        /// <summary>
        /// Receives SELECT_CHANGE_ACTION with the current permission list after selections change,
        /// and action 5 with a group id and name when a group's edit icon is clicked.
        /// </summary>
        private IActionCallback callback;
        /// <summary>
        /// Complete user list from the GET_ALL_USERS reply; GetUserTreeData only asks the server
        /// again while this list is null or empty.
        /// </summary>
        private List<MemberInfo> memList;//全部用户
        /// <summary>
        /// Working list of users paged in user mode when ifSearch is false; filled from the same
        /// reply as memList, narrowed by UpdateSeachDepData and restored from memList by
        /// ResetUserData.
        /// </summary>
        private List<MemberInfo> mList;//用户检索副本
        /// <summary>
        /// Results of the user or group search, or the selected-only view built by
        /// DisplaySelectUser; for groups its entries are MemberInfo objects carrying the group id
        /// and name.
        /// </summary>
        private List<MemberInfo> userList;//用户
        /// <summary>
        /// Rows ticked through this control, appended in dgv_CellValueChanged and pruned when rows
        /// are unticked; DisplaySelectUser clears and rebuilds it from the permission lists.
        /// </summary>
        private List<MemberInfo> selectList;//已选用户
        /// <summary>
        /// Share entries keyed by targetId, used for callType 0 to 3; the same object may be shared
        /// with the host through PermissionList.
        /// </summary>
        private List<FileSharePermissionView> permissionList;
        /// <summary>
        /// Rebuilt on every SetDGVData call in department mode from the entries whose type is 2;
        /// for callType 4 it only serves to count rows.
        /// </summary>
        private List<FileSharePermissionView> departmentList;//企业库权限人员列表
        /// <summary>
        /// Company-library entries keyed by userId, used when callType is 4; type 2 entries appear
        /// in the department view.
        /// </summary>
        private List<CompanyLibPermission> companyLibPermissionList;//企业库权限分配人员列表
        /// <summary>
        /// Groups from the GET_GROUP_LIST reply, minus the one matching groupId; replaced wholesale
        /// on each reply.
        /// </summary>
        private List<GroupManageEntity> groupInfoList = new List<GroupManageEntity>();//成员组
        /// <summary>
        /// memList and permissionList exist from construction, while userList, selectList, mList
        /// and ckBox are only created in the Load handler, so code using them before Load would
        /// meet null references.
        /// </summary>
        public PageDataGridView()//构造
        {
            // Creates the grid, navigator and jump box and wires their Click, TextChanged,
            // Validating and cell event handlers to the methods below.
            InitializeComponent();

            this.memList = new List<MemberInfo>();
            this.permissionList = new List<FileSharePermissionView>();
            
        }

        /// <summary>
        /// Page counter shared by all paging methods: callers set 0 before SetDGVData, and after
        /// show(pageCurrent++) it holds the 1-based number of the page on screen, e.g. 0 becomes 1
        /// after the first page is shown.
        /// </summary>
        public int PageCurrent
        {
            get { return pageCurrent; }
            set { pageCurrent = value; }
        }

        /// <summary>
        /// Set before GetGroupList so the reply handler drops the group with this id from the list.
        /// </summary>
        public String GroupId
        {
            get { return groupId; }
            set { groupId = value; }
        }

        /// <summary>
        /// Lets the host choose the mode before calling the view methods; GetUserTreeData and
        /// GetGroupList also set the field themselves.
        /// </summary>
        public int TreeType
        {
            get { return treeType; }
            set { treeType = value; }
        }

        /// <summary>
        /// Must be set before a view is built, since UpdateUserView, UpdateGroupView and
        /// UpdateDepartMentView pick their columns from it, and the event handlers branch on it
        /// afterwards.
        /// </summary>
        public int CallType//调用类型  sendmail : 1    fileShare:0
        {
            get { return callType; }
            set { callType = value; }
        }

        /// <summary>
        /// Dereferenced without a null check in most selection and bulk paths, so the host assigns
        /// it before the user can tick rows.
        /// </summary>
        public IActionCallback Callback { get => callback; set => callback = value; }
        /// <summary>
        /// Setting any of these list properties stores the caller's list reference, so the
        /// control's later edits change that same list in place.
        /// </summary>
        public List<MemberInfo> MemList { get => memList; set => memList = value; }
        public List<FileSharePermissionView> DepartmentList { get => departmentList; set => departmentList = value; }
        public List<FileSharePermissionView> PermissionList { get => permissionList; set => permissionList = value; }
        public List<CompanyLibPermission> CompanyLibPermissionList { get => companyLibPermissionList; set => companyLibPermissionList = value; }

        /// <summary>
        /// 控件加载
        /// </summary>
        private void PageDataGridView_Load(object sender, EventArgs e)
        {
            // The working lists are created fresh each time the control loads, replacing any
            // earlier contents, including the groupInfoList made by the field initializer.
            userList = new List<MemberInfo>();
            selectList = new List<MemberInfo>();
            mList = new List<MemberInfo>();
            groupInfoList = new List<GroupManageEntity>();
            // Only Click is wired, not CheckedChanged, so the code that sets ckBox.Checked
            // elsewhere does not run the row loop in ckBox_CheckedChanged; only a user click does.
            ckBox = new CheckBox();
            ckBox.Checked = false;
            ckBox.Enabled = true;
            ckBox.Click += new EventHandler(ckBox_CheckedChanged);
        }

        /// <summary>
        /// 获取用户树数据
        /// </summary>
        public void GetUserTreeData()
        {
            // Switches to user mode first so that SetDGVData, whether run now or from the network
            // reply, counts mList or userList.
            this.treeType = MobileCloud.Constant.TreeType.dutter;
            // With no cached users the list is fetched and NetCallback later fills memList and
            // mList and shows the first page; otherwise the cached list is shown at once.
            if (memList == null || memList.Count <= 0)//先加载全部用户列表
            {
                // The request URL asks to leave out the current user and appends the ids produced
                // by Util.GetUserMustIds for the logged-in user.
                string getAllUserUrl = Program.UI.BasicUrl + "/userNew/getAllUsers?excludeSelf=true" + Util.GetUserMustIds(Program.MainController.UserInfo);
                // The control passes itself as the INetCallback, and GET_ALL_USERS tags the reply
                // so NetCallback picks the right branch.
                NetRequestTask task = new NetRequestTask(MobileCloud.Constant.NetConstant.GET_ALL_USERS, this, null);
                task.Execute(getAllUserUrl, true);
            }
            else
            {
                // Clears any earlier search so the full mList is paged, starting from the first
                // page.
                ifSearch = false;
                pageCurrent = 0;
                this.SetDGVData();
            }
        }

        /// <summary>
        /// 获取成员组列表
        /// </summary>
        public void GetGroupList()
        {
            // Switches to group mode; the reply goes to NetCallback, which replaces groupInfoList,
            // removes groupId and shows the first page.
            this.treeType = MobileCloud.Constant.TreeType.group;
            String url = "";
            // Requests the group list ordered by name ascending, with the user ids from
            // Util.GetUserMustIds appended.
            url = Program.UI.BasicUrl + "/groupManage/getGroupList?start=-1&limit=-1&order=name&asc=asc" + Util.GetUserMustIds(Program.MainController.UserInfo);
            NetRequestTask task = new NetRequestTask(MobileCloud.Constant.NetConstant.GET_GROUP_LIST, this, null);
            task.Execute(url, true);
        }

        /// <summary>
        /// 部门树的显示
        /// </summary>
        public void UpdateDepartMentView()
        {
            // Runs from show after a department slice is bound; inserting the select column at
            // index 0 shifts every bound column one place right, so the indices below refer to the
            // shifted layout.
            DataGridViewColumn column1 = new DataGridViewCheckBoxColumn();
            column1.Name = "isSelect";
            this.dgv.Columns.Insert(0, column1);

            // Share layout: bound columns are hidden except column 3, labelled as the department
            // name, then a delete icon goes in at 4 and the four share columns at 5 to 8, the
            // range dgv_CellValueChanged and dgv_ColumnHeaderMouseClick expect in this mode.
            if (callType == 0)
            {
                this.dgv.Columns[1].Visible = false; //第一列
                this.dgv.Columns[2].Visible = false; //第二列 隐藏 
                this.dgv.Columns[3].HeaderText = "部门名";
                this.dgv.Columns[4].Visible = false;
                this.dgv.Columns[5].Visible = false;
                this.dgv.Columns[6].Visible = false;
                this.dgv.Columns[7].Visible = false;

                // Clicking this image column removes the row's entry from permissionList in
                // dgv_CellContentClick and reloads the first page.
                DataGridViewImageColumn delColumn = new DataGridViewImageColumn();
                delColumn.HeaderText = "操作";
                delColumn.Image = Properties.Resources.delete;
                this.dgv.Columns.Insert(4, delColumn);

                // The four share columns are found by name in TransferToPermission,
                // SetRadioButtonValue and InitData, so the names all, download, upload and preview
                // must stay as they are.
                DataGridViewColumn column3 = new DataGridViewDisableCheckBoxColumn();
                column3.Name = "all";
                column3.HeaderText = "上传下载/可写";
                this.dgv.Columns.Insert(5, column3);

                DataGridViewColumn column4 = new DataGridViewDisableCheckBoxColumn();
                column4.Name = "download";
                column4.HeaderText = "仅下载/只读";
                this.dgv.Columns.Insert(6, column4);

                DataGridViewColumn column5 = new DataGridViewDisableCheckBoxColumn();
                column5.Name = "upload";
                column5.HeaderText = "仅上传";
                this.dgv.Columns.Insert(7, column5);

                DataGridViewColumn column6 = new DataGridViewDisableCheckBoxColumn();
                column6.Name = "preview";
                column6.HeaderText = "仅浏览/只读";
                this.dgv.Columns.Insert(8, column6);

                dgv.RowHeadersVisible = false;
                this.dgv.Columns[0].Width = 40;
                this.dgv.Columns[1].Width = 70;
                this.dgv.Columns[3].Width = 200;
            }else if (callType == 4)
            { //调用为企业权限人员显示，显示为阅读、上传、删除、下载
                this.dgv.Columns[1].Visible = false; //第一列
                this.dgv.Columns[2].Visible = false; //第二列 隐藏 
                this.dgv.Columns[3].Visible = false; //第三列
                this.dgv.Columns[4].HeaderText = "部门名";
                this.dgv.Columns[5].Visible = false;
                this.dgv.Columns[6].Visible = false;
                this.dgv.Columns[7].Visible = false;
                this.dgv.Columns[8].Visible = false;
                this.dgv.Columns[9].Visible = false;
                this.dgv.Columns[10].Visible = false;
                this.dgv.Columns[11].Visible = false;

                // After the hidden bound columns, the delete icon lands at 5, read, upload, delete
                // and download at 6 to 9, and the select-all button at 10, matching the header
                // click ranges used for the department view.
                DataGridViewImageColumn delColumn = new DataGridViewImageColumn();
                delColumn.HeaderText = "操作";
                delColumn.Image = Properties.Resources.delete;
                this.dgv.Columns.Insert(5, delColumn);

                DataGridViewCheckBoxColumn readColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
                readColumn.Name = "read";
                readColumn.HeaderText = "阅读";
                this.dgv.Columns.Insert(6, readColumn);
                DataGridViewCheckBoxColumn uploadColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
                uploadColumn.Name = "upload";
                uploadColumn.HeaderText = "上传";
                this.dgv.Columns.Insert(7, uploadColumn);
                DataGridViewCheckBoxColumn deleteColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
                deleteColumn.Name = "delete";
                deleteColumn.HeaderText = "删除";
                this.dgv.Columns.Insert(8, deleteColumn);
                DataGridViewCheckBoxColumn downloadColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
                downloadColumn.Name = "download";
                downloadColumn.HeaderText = "下载";
                this.dgv.Columns.Insert(9, downloadColumn);
                // The button shows the fixed text from the column for every row because
                // UseColumnTextForButtonValue is true; a click toggles all four permissions of
                // that row.
                DataGridViewButtonColumn allSelectColumn = new System.Windows.Forms.DataGridViewButtonColumn();
                allSelectColumn.Name = "allSelect";
                allSelectColumn.HeaderText = "全选";
                allSelectColumn.Text = "勾选";
                allSelectColumn.DefaultCellStyle.ForeColor = Color.Black;
                allSelectColumn.DefaultCellStyle.BackColor = Color.White;
                allSelectColumn.UseColumnTextForButtonValue = true;
                this.dgv.Columns.Insert(10, allSelectColumn);

                dgv.RowHeadersVisible = false;
                this.dgv.Columns[0].Width = 40;
                this.dgv.Columns[1].Width = 70;
                this.dgv.Columns[4].Width = 200;
                this.dgv.Columns[10].Width = 50;
            }

            // Fixed 25-pixel header height with blue background, shared with the other two view
            // builders.
            this.dgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgv.ColumnHeadersHeight = 25;
            this.dgv.ColumnHeadersDefaultCellStyle.BackColor = Color.FromArgb(0, 108, 182);
            this.dgv.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            this.dgv.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgv.CellBorderStyle = DataGridViewCellBorderStyle.None;
            this.dgv.Columns[3].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            // In the department view the header checkbox is shown ticked and cannot be clicked, so
            // the page cannot be toggled as a whole here.
            ckBox.Checked = true;
            ckBox.Enabled = false;
            // Passing 2 makes InitData read the row id from column 3 when callType is 4, which is
            // where this layout keeps the user id.
            this.InitData(2);
        }

        /// <summary>
        /// 设置分页导航控件显示状态
        /// </summary>
        /// <param name="state"></param>
        private void SetBindingNaviItemState(bool state)
        {
            // Hides or shows the paging controls as one set; tsTotal is not in the set, so the row
            // total stays visible even for a single page.
            this.bindingNavigatorCountItem.Visible = state;
            this.bindingNavigatorMoveFirstItem.Visible = state;
            this.bindingNavigatorMoveLastItem.Visible = state;
            this.bindingNavigatorMoveNextItem.Visible = state;
            this.bindingNavigatorMovePreviousItem.Visible = state;
            this.bindingNavigatorPositionItem.Visible = state;
            this.bindingNavigatorSeparator.Visible = state;
            this.bindingNavigatorSeparator1.Visible = state;
            this.bindingNavigatorSeparator2.Visible = state;
            this.toolStripButton1.Visible = state;
            this.toolStripTextBox1.Visible = state;
        }

        /// <summary>
        /// 用户数据源的刷新，分页信息计算
        /// </summary>
        public void SetDGVData()
        {
            // Works out nMax from whichever list this mode pages, derives pageCount, updates the
            // navigator and calls show; every caller sets pageCurrent first, normally to 0.
            try {
                if (this.treeType == MobileCloud.Constant.TreeType.dutter)
                {
                    // In user mode a search or selected-only view pages userList, otherwise the
                    // department-filtered mList.
                    nMax = ifSearch ? userList.Count : mList.Count;
                }
                else if (this.treeType == MobileCloud.Constant.TreeType.group)
                {
                    nMax = ifSearch ? userList.Count : groupInfoList.Count;
                }
                else 
                {
                    // Any mode other than user or group is treated as the department view, and its
                    // list is rebuilt from scratch on every refresh.
                    departmentList = new List<FileSharePermissionView>();
                    if (callType == 0)
                    {
                        // For callType 0 the type 2 share entries are copied by reference, so
                        // later edits to them reach permissionList as well.
                        for (int i = 0; i < permissionList.Count; i++)
                        {
                            if (permissionList[i].type == 2)
                            {
                                departmentList.Add(permissionList[i]);
                            }
                        }
                    }
                    else
                    {
                        // For other call types the type 2 company entries are turned into new
                        // FileSharePermissionView objects; these only set nMax, because show
                        // filters companyLibPermissionList again to bind the originals.
                        FileSharePermissionView fileSp;
                        foreach (CompanyLibPermission item in companyLibPermissionList)
                        {
                            if (item.type == 2)
                            {
                                fileSp = new FileSharePermissionView();
                                fileSp.targetId = item.userId;
                                fileSp.name = item.userName;
                                fileSp.permission = item.permission;
                                fileSp.relationId = item.libNodeId;
                                fileSp.type = item.type;
                                departmentList.Add(fileSp);
                            }
                        }
                    }

                    nMax = departmentList.Count;
                }

                // Ceiling division: nMax 45 leaves remainder 5, giving 45/20+1 = 3 pages; nMax 40
                // gives 2, and nMax 0 gives 0.
                pageCount = nMax % pageSize;
                if (pageCount == 0)
                {
                    pageCount = nMax / pageSize;
                }
                else
                {
                    pageCount = nMax / pageSize + 1;
                }

                // The page buttons only appear with two or more pages.
                SetBindingNaviItemState(pageCount > 1);
                this.tsTotal.Text = "共" + nMax.ToString() + "条数据";
                this.bindingNavigatorCountItem.Text = "/" + pageCount.ToString();
                // Setting this text raises bindingNavigatorPositionItem_TextChanged, which enables
                // or disables the arrows; the Enabled assignments after show then override that
                // result.
                this.bindingNavigatorPositionItem.Text = nMax == 0 ? "0" : (pageCurrent + 1).ToString();
                this.toolStripTextBox1.Text = this.bindingNavigatorPositionItem.Text;

                // With one page the first page is shown and pageCurrent stays as it was; otherwise
                // the page at index pageCurrent is shown and the counter moves to its 1-based
                // number, e.g. 0 to 1 with pageCount 3.
                show(pageCount == 1 ? 0 : pageCurrent++);
                // First and previous are always disabled after a refresh, which fits callers that
                // reset pageCurrent to 0.
                this.bindingNavigatorMoveFirstItem.Enabled = false;
                this.bindingNavigatorMovePreviousItem.Enabled = false;
                // Next and last stay on unless the shown page is the last one or there are no
                // pages; with a single page they remain enabled but are hidden by
                // SetBindingNaviItemState.
                if (pageCurrent == pageCount || pageCount == 0)
                {
                    this.bindingNavigatorMoveLastItem.Enabled = false;
                    this.bindingNavigatorMoveNextItem.Enabled = false;
                }
                else
                {
                    this.bindingNavigatorMoveLastItem.Enabled = true;
                    this.bindingNavigatorMoveNextItem.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                // Any exception from counting, slicing or rebuilding the columns ends here and is
                // only written to the console.
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// 成员列表视图
        /// </summary>
        public void UpdateUserView()
        {
            // Indices here are the bound MemberInfo columns before the select column is added;
            // once isSelect goes in at 0, the id column becomes 1, the name 2 and the department
            // 3, the positions the handlers read.
            dgv.Columns[1].HeaderText = "用户名";
            this.dgv.Columns[0].Visible = false; //第一列
            this.dgv.Columns[2].HeaderText = "部门";
            this.dgv.ColumnHeadersDefaultCellStyle.Font = new Font("宋体", 9.5f);
            this.dgv.ColumnHeadersDefaultCellStyle.BackColor = Color.White;
            this.dgv.Columns[3].Visible = false; //第三列
            dgv.RowHeadersVisible = false;

            // This select column is the one dgv_CellContentClick, dgv_CellValueChanged and
            // IsAllSelect treat as column 0.
            DataGridViewColumn column1 = new DataGridViewCheckBoxColumn();
            column1.Name = "isSelect";
            this.dgv.Columns.Insert(0, column1);

            // Share mode inserts the four share columns at 4 to 7, the dutter range (column
            // greater than 3 and less than 8) used in dgv_CellValueChanged and the header click
            // handler.
            if (callType == 0)
            {
                DataGridViewColumn column3 = new DataGridViewDisableCheckBoxColumn();
                column3.Name = "all";
                column3.HeaderText = "上传下载/可写";
                this.dgv.Columns.Insert(4, column3);

                DataGridViewColumn column4 = new DataGridViewDisableCheckBoxColumn();
                column4.Name = "download";
                column4.HeaderText = "仅下载/只读";
                this.dgv.Columns.Insert(5, column4);

                DataGridViewColumn column5 = new DataGridViewDisableCheckBoxColumn();
                column5.Name = "upload";
                column5.HeaderText = "仅上传";
                this.dgv.Columns.Insert(6, column5);

                DataGridViewColumn column6 = new DataGridViewDisableCheckBoxColumn();
                column6.Name = "preview";
                column6.HeaderText = "仅浏览/只读";
                this.dgv.Columns.Insert(7, column6);

                this.dgv.Columns[0].Width = 40;
                this.dgv.Columns[1].Width = 70;
                this.dgv.Columns[3].Width = 200;
            }
            else if (callType == 1 || callType == 2 || callType == 3)
            {//调用为发邮件
                this.dgv.Columns[0].Width = 40;
                this.dgv.Columns[2].Width = 70;
            }
            else
            {//调用为企业权限人员显示，显示为阅读、上传、删除、下载
                DataGridViewCheckBoxColumn readColumn = new DataGridViewCheckBoxColumn();
                readColumn.Name = "read";
                readColumn.HeaderText = "阅读";
                this.dgv.Columns.Insert(4, readColumn);
                DataGridViewCheckBoxColumn uploadColumn = new DataGridViewCheckBoxColumn();
                uploadColumn.Name = "upload";
                uploadColumn.HeaderText = "上传";
                this.dgv.Columns.Insert(5, uploadColumn);
                DataGridViewCheckBoxColumn deleteColumn = new DataGridViewCheckBoxColumn();
                deleteColumn.Name = "delete";
                deleteColumn.HeaderText = "删除";
                this.dgv.Columns.Insert(6, deleteColumn);
                DataGridViewCheckBoxColumn downloadColumn = new DataGridViewCheckBoxColumn();
                downloadColumn.Name = "download";
                downloadColumn.HeaderText = "下载";
                this.dgv.Columns.Insert(7, downloadColumn);
                DataGridViewButtonColumn allSelectColumn = new DataGridViewButtonColumn();
                allSelectColumn.Name = "allSelect";
                allSelectColumn.HeaderText = "全选";
                allSelectColumn.Text = "勾选";
                allSelectColumn.UseColumnTextForButtonValue = true;
                allSelectColumn.DefaultCellStyle.BackColor = Color.White;
                this.dgv.Columns.Insert(8, allSelectColumn);
                this.dgv.Columns[0].Width = 40;
                this.dgv.Columns[2].Width = 70;
                this.dgv.Columns[3].Width = 200;
                this.dgv.Columns[8].Width = 50;
            }

            // Column 2 holds the user name, which dgv_CellPainting draws itself with an avatar in
            // user mode, so this alignment only affects cells it does not paint.
            this.dgv.Columns[2].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.dgv.ColumnHeadersDefaultCellStyle.BackColor = Color.FromArgb(0, 108, 182);
            this.dgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgv.ColumnHeadersHeight = 25;
            this.dgv.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            this.dgv.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgv.CellBorderStyle = DataGridViewCellBorderStyle.None;
          
            // Resetting the header box to unchecked before InitData lets InitData tick it again
            // only when every row on the new page matches the permission list.
            ckBox.Checked = false;
            ckBox.Enabled = true;
            this.InitData(MobileCloud.Constant.TreeType.dutter);
        }

        /// <summary>
        /// 成员组视图更新
        /// </summary>
        public void UpdateGroupView()
        {
            // Group rows are MemberInfo objects built from group id and name, so the same bound
            // layout as the user view applies and pre-insert column 1 is the name.
            dgv.Columns[1].HeaderText = "成员组名";
            this.dgv.Columns[0].Visible = false; //第一列
            this.dgv.Columns[2].Visible = false; //第二列 隐藏  
            this.dgv.Columns[3].Visible = false; //第三列
            this.dgv.ColumnHeadersDefaultCellStyle.Font = new Font("宋体", 9.5f);
            this.dgv.ColumnHeadersDefaultCellStyle.BackColor = Color.White;
            DataGridViewColumn column1 = new DataGridViewCheckBoxColumn();
            column1.Name = "isSelect";
            this.dgv.Columns.Insert(0, column1);         

            dgv.RowHeadersVisible = false;
            // Share layout for groups: edit icon at 3, delete icon at 4, and the share columns at
            // 5 to 8, one further right than in the user view; that is why dgv_CellValueChanged
            // subtracts 1 and UpdateCurrentPageUserPermission adds a bias of 1.
            if (callType == 0)
            {
                // The edit and delete icons are 30 pixels wide each; dgv_CellPainting paints one
                // merged header across both, centred on their shared edge.
                DataGridViewImageColumn editImageColumn = new DataGridViewImageColumn();
                editImageColumn.Name = "modify";
                editImageColumn.HeaderText = "";
                editImageColumn.Image = Properties.Resources.edit;
                this.dgv.Columns.Insert(3, editImageColumn);

                DataGridViewImageColumn deleteImageColumn = new DataGridViewImageColumn();
                deleteImageColumn.Name = "deleteImage";
                deleteImageColumn.HeaderText = "";
                deleteImageColumn.Image = Properties.Resources.delete;
                this.dgv.Columns.Insert(4, deleteImageColumn);

                DataGridViewColumn column3 = new DataGridViewDisableCheckBoxColumn();
                column3.Name = "all";
                column3.HeaderText = "上传下载/可写";
                this.dgv.Columns.Insert(5, column3);

                DataGridViewColumn column4 = new DataGridViewDisableCheckBoxColumn();
                column4.Name = "download";
                column4.HeaderText = "仅下载/只读";
                this.dgv.Columns.Insert(6, column4);

                DataGridViewColumn column5 = new DataGridViewDisableCheckBoxColumn();
                column5.Name = "upload";
                column5.HeaderText = "仅上传";
                this.dgv.Columns.Insert(7, column5);

                DataGridViewColumn column6 = new DataGridViewDisableCheckBoxColumn();
                column6.Name = "preview";
                column6.HeaderText = "仅浏览/只读";
                this.dgv.Columns.Insert(8, column6);

                this.dgv.Columns[0].Width = 40;
                this.dgv.Columns[1].Width = 70;

                this.dgv.Columns[2].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                this.dgv.Columns[3].Width = 30;
                this.dgv.Columns[3].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                this.dgv.Columns[4].Width = 30;
                this.dgv.Columns[4].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            }
            else if (callType == 1 || callType == 2 || callType == 3)
            {  //调用为发邮件              
                this.dgv.Columns[0].Width = 40;
            }else if(callType == 4)
            {//调用为企业权限人员显示，显示为阅读、上传、删除、下载
                DataGridViewImageColumn editImageColumn = new DataGridViewImageColumn();
                editImageColumn.Name = "modify";
                editImageColumn.HeaderText = "";
                editImageColumn.Image = Properties.Resources.edit;
                this.dgv.Columns.Insert(3, editImageColumn);

                DataGridViewImageColumn deleteImageColumn = new DataGridViewImageColumn();
                deleteImageColumn.Name = "deleteImage";
                deleteImageColumn.HeaderText = "";
                deleteImageColumn.Image = Properties.Resources.delete;
                this.dgv.Columns.Insert(4, deleteImageColumn);

                DataGridViewCheckBoxColumn readColumn = new DataGridViewCheckBoxColumn();
                readColumn.Name = "read";
                readColumn.HeaderText = "阅读";
                this.dgv.Columns.Insert(5, readColumn);

                DataGridViewCheckBoxColumn uploadColumn = new DataGridViewCheckBoxColumn();
                uploadColumn.Name = "upload";
                uploadColumn.HeaderText = "上传";
                this.dgv.Columns.Insert(6, uploadColumn);

                DataGridViewCheckBoxColumn deleteColumn = new DataGridViewCheckBoxColumn();
                deleteColumn.Name = "delete";
                deleteColumn.HeaderText = "删除";
                this.dgv.Columns.Insert(7, deleteColumn);

                DataGridViewCheckBoxColumn downloadColumn = new DataGridViewCheckBoxColumn();
                downloadColumn.Name = "download";
                downloadColumn.HeaderText = "下载";
                this.dgv.Columns.Insert(8, downloadColumn);

                DataGridViewButtonColumn allSelectColumn = new DataGridViewButtonColumn();
                allSelectColumn.Name = "allSelect";
                allSelectColumn.HeaderText = "全选";
                allSelectColumn.Text = "勾选";
                allSelectColumn.UseColumnTextForButtonValue = true;
                allSelectColumn.DefaultCellStyle.BackColor = Color.White;
                this.dgv.Columns.Insert(9, allSelectColumn);

                this.dgv.Columns[0].Width = 40;
                this.dgv.Columns[1].Width = 70;

                this.dgv.Columns[2].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                this.dgv.Columns[3].Width = 30;
                this.dgv.Columns[3].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                this.dgv.Columns[4].Width = 30;
                this.dgv.Columns[4].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                this.dgv.Columns[9].Width = 50;
            }

            this.dgv.Columns[2].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

            this.dgv.ColumnHeadersDefaultCellStyle.BackColor = Color.FromArgb(0, 108, 182);
            this.dgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgv.ColumnHeadersHeight = 25;
            this.dgv.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            this.dgv.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgv.CellBorderStyle = DataGridViewCellBorderStyle.None;
            ckBox.Checked = false;
            ckBox.Enabled = true;
            // Ticks rows whose group id is in the active permission list.
            this.InitData(MobileCloud.Constant.TreeType.group);
        }

        /// <summary>
        /// 视图更新添加复选框
        /// </summary>
        /// <param name="treeType"></param>
        private void InitData(int treeType)
        {
            // Counts rows that match an entry so the header checkbox can be ticked when the whole
            // page matched.
            int nCount = 0;
            // With the branch tree type the select column becomes read-only: clicks then force it
            // to true and dgv_CellValueChanged ignores it.
            if (treeType == MobileCloud.Constant.TreeType.branch)
            {
                dgv.Columns[0].ReadOnly = true;
                dgv.Columns[0].Selected = true;
            }

            // Share and mail call types match permissionList against the row id in column 1; each
            // pair of entry and row is compared.
            if (callType == 0 || callType == 1||callType==2 || callType == 3)
            {
                // With no permission list the header checkbox keeps the unchecked state the view
                // builder gave it.
                if (permissionList == null)
                {
                    return;
                }
                for (int i = 0; i < permissionList.Count; i++)
                {
                    for (int j = 0; j < dgv.Rows.Count; j++)
                    {
                        if (permissionList[i].targetId.Equals(dgv.Rows[j].Cells[1].Value.ToString()))
                        {
                            if (callType == 0)
                            {
                                // The Util predicates test the stored share string; the chain
                                // below turns their results into exactly one ticked share column.
                                bool sharePermission = Util.IsPreviewPermission(permissionList[i].permission);
                                bool cutPermission = Util.IsReadPermission(permissionList[i].permission);
                                bool renamePermission = Util.IsReadWritePermission(permissionList[i].permission);
                                bool uploadPermission = Util.IsUploadPermission(permissionList[i].permission);

                                bool downloadPermission = Util.IsDownloadPermission(permissionList[i].permission);

                                // All four are cleared first so a row ends with at most one ticked
                                // column; each assignment raises dgv_CellValueChanged, which
                                // returns early for a false value.
                                dgv.Rows[j].Cells["all"].Value = false;
                                dgv.Rows[j].Cells["download"].Value = false;
                                dgv.Rows[j].Cells["preview"].Value = false;
                                dgv.Rows[j].Cells["upload"].Value = false;

                                // Tested from the widest set down, so an entry that passes every
                                // check shows as all rather than download, upload or preview.
                                if (sharePermission && cutPermission != false && renamePermission != false && uploadPermission != false && downloadPermission != false)
                                {
                                    dgv.Rows[j].Cells["all"].Value = true;
                                    nCount++;
                                }
                                else if (sharePermission && cutPermission != false && downloadPermission != false)
                                {
                                    dgv.Rows[j].Cells["download"].Value = true;
                                    nCount++;
                                }
                                else if (sharePermission && uploadPermission != false)
                                {
                                    dgv.Rows[j].Cells["upload"].Value = true;
                                    nCount++;
                                }
                                else if (sharePermission)
                                {
                                    if (cutPermission)
                                    {
                                        dgv.Rows[j].Cells["preview"].Value = true;
                                        nCount++;
                                    }
                                }
                            }

                            // A matched row is ticked even when none of the share conditions held;
                            // that raises dgv_CellValueChanged for column 0, which finds the
                            // existing entry and stores the permission rebuilt from the row.
                            dgv.Rows[j].Cells["isSelect"].Value = true; 
                        }
                    }
                }
            }
            else if (callType == 4) {//企业权限分配人员

                if (companyLibPermissionList == null)
                {
                    return;
                }
            
                for (int i = 0; i < companyLibPermissionList.Count; i++)
                {
                    for (int j = 0; j < dgv.Rows.Count; j++)
                    {
                        // When the argument is 2 the id is read from column 3, where the
                        // company-library department layout keeps the user id; other layouts keep
                        // it in column 1.
                        string userIdT = treeType == 2 ? dgv.Rows[j].Cells[3].Value.ToString() : dgv.Rows[j].Cells[1].Value.ToString();
                        if (companyLibPermissionList[i].userId.Equals(userIdT))
                        {
                            // Each flag is one character of the stored 9-character string, read
                            // through GetPermission, which yields false for any string of another
                            // length.
                            bool readPermission = GetPermission(MobileCloud.Constant.DataGridViewCompanyPermission.READ_INDEX, companyLibPermissionList[i].permission);
                            bool uploadPermission = GetPermission(MobileCloud.Constant.DataGridViewCompanyPermission.UPLOAD_INDEX, companyLibPermissionList[i].permission);
                            bool deletePermission = GetPermission(MobileCloud.Constant.DataGridViewCompanyPermission.DELETE_INDEX, companyLibPermissionList[i].permission);
                            bool downloadPermission = GetPermission(MobileCloud.Constant.DataGridViewCompanyPermission.DOWNLOAD_INDEX, companyLibPermissionList[i].permission);
                            dgv.Rows[j].Cells["read"].Value = readPermission;
                            dgv.Rows[j].Cells["upload"].Value = uploadPermission;
                            dgv.Rows[j].Cells["delete"].Value = deletePermission;
                            dgv.Rows[j].Cells["download"].Value = downloadPermission;
                            dgv.Rows[j].Cells["isSelect"].Value = true; //第一列   
                            // Every matching row counts once per matching entry, so duplicate
                            // entries for one id raise the count further.
                            nCount++;
                        }
                    }
                }
            }

            // An empty page also counts as all matched, because 0 equals 0, so the header box is
            // ticked.
            if (nCount == dgv.Rows.Count)
            {
                ckBox.Checked = true;
            }
        }
        /// <summary>
        /// 分页数据显示
        /// </summary>
        /// <param name="pageCurrent"></param>
        private void show(int pageCurrent)
        {
            // Rows on this page: the full pageSize unless this page runs past nMax; for nMax 45
            // and page index 2, 3*20 = 60 exceeds 45, so 45 - 40 = 5 rows.
            int count = ((pageCurrent + 1) * pageSize > nMax) ? nMax - pageCurrent * pageSize : pageSize;
            MemberInfo[] temp = new MemberInfo[count];

            List<MemberInfo> dataMemInfo = new List<MemberInfo>();
            // Removes the columns the previous view inserted; the view builder called below
            // inserts them again for the new binding.
            dgv.Columns.Clear();
            if (treeType == MobileCloud.Constant.TreeType.dutter)
            { //用户树按照每页显示数量，显示结果内容
                if (ifSearch)
                {//假如查询过的话
                    // List.CopyTo with a start index copies one page of entries into the
                    // fixed-size array, which then backs a new list used as the data source.
                    userList.CopyTo((pageCurrent) * pageSize, temp, 0, count);
                    dataMemInfo = new List<MemberInfo>(temp);
                }
                else
                {
                    mList.CopyTo((pageCurrent) * pageSize, temp, 0, count);
                    dataMemInfo = new List<MemberInfo>(temp);
                }
                dgv.DataSource = dataMemInfo;
                this.UpdateUserView();
            }
            else if (treeType == MobileCloud.Constant.TreeType.group)
            {
                if (ifSearch)
                {//假如查询过的话
                    userList.CopyTo((pageCurrent) * pageSize, temp, 0, count);
                    dataMemInfo = new List<MemberInfo>(temp);
                }
                else
                {
                    // Groups are wrapped in MemberInfo objects so the group view can reuse the
                    // user-view bound layout and the same id and name columns.
                    for (int i = pageCurrent * pageSize; i < count + pageCurrent * pageSize; i++)
                    {
                        MemberInfo member = new MemberInfo();
                        member.userId = groupInfoList[i].Id;
                        member.userName = groupInfoList[i].Name;
                        dataMemInfo.Add(member);
                    }
                }
                dgv.DataSource = dataMemInfo;
                this.UpdateGroupView();
            }
            else
            {
                // In share mode the department slice comes from departmentList as rebuilt by
                // SetDGVData.
                if (callType == 0)
                {
                    FileSharePermissionView[] temp1 = new FileSharePermissionView[count];
                    departmentList.CopyTo((pageCurrent) * pageSize, temp1, 0, count);
                    List<FileSharePermissionView> dataMemInfo2 = new List<FileSharePermissionView>(temp1);
                    dgv.DataSource = dataMemInfo2;
                }
                else
                {
                    // Company-library mode filters the type 2 entries again so the grid binds the
                    // original objects rather than the converted copies SetDGVData counted.
                    List<CompanyLibPermission> tempList = new List<CompanyLibPermission>();
                    for (int i = 0; i < companyLibPermissionList.Count; i++)
                    {
                        if (companyLibPermissionList[i].type == 2)
                        {
                            tempList.Add(companyLibPermissionList[i]);
                        }
                    }
                    CompanyLibPermission[] temp1 = new CompanyLibPermission[count];
                    tempList.CopyTo((pageCurrent) * pageSize, temp1, 0, count);
                    dgv.DataSource = temp1;
                }
                // The department layout is built after binding, since it hides and labels the
                // bound columns by index.
                this.UpdateDepartMentView();
            }
        }


        /// <summary>
        /// 下一页事件
        /// </summary>
        private void bindingNavigatorMoveNextItem_Click(object sender, EventArgs e)
        {
            // pageCurrent holds the 1-based number of the shown page, so pageCurrent+1 is the next
            // page's number; show(pageCurrent++) shows index pageCurrent and then advances, e.g.
            // on page 1 it shows index 1 and pageCurrent becomes 2.
            this.bindingNavigatorPositionItem.Text = (pageCurrent + 1).ToString();
            this.toolStripTextBox1.Text = this.bindingNavigatorPositionItem.Text;
            isFirstPage = false;
            show(pageCurrent++);
            // Once the counter reaches pageCount the last page is on screen and forward moves are
            // switched off.
            if (pageCurrent == pageCount)
            {
                this.bindingNavigatorMoveLastItem.Enabled = false;
                this.bindingNavigatorMoveNextItem.Enabled = false;
            }
        }

        /// <summary>
        /// 第一页事件
        /// </summary>
        private void bindingNavigatorMoveFirstItem_Click(object sender, EventArgs e)
        {
            // Stores 1 as the 1-based number of the first page and shows index 0.
            pageCurrent = 1;
            this.bindingNavigatorPositionItem.Text = pageCurrent.ToString();
            this.toolStripTextBox1.Text = this.bindingNavigatorPositionItem.Text;
            isFirstPage = false;
            show(pageCurrent - 1);
            this.bindingNavigatorMoveFirstItem.Enabled = false;
            this.bindingNavigatorMovePreviousItem.Enabled = false;
            
        }

        /// <summary>
        /// 上一页
        /// </summary>
        private void bindingNavigatorMovePreviousItem_Click(object sender, EventArgs e)
        {
            // Pre-decrement moves to the previous page's 1-based number: on page 3 the counter
            // becomes 2, the label shows 2 and index 1 is shown.
            this.bindingNavigatorPositionItem.Text = (--pageCurrent).ToString();
            this.toolStripTextBox1.Text = this.bindingNavigatorPositionItem.Text;
            isFirstPage = false;
            show(pageCurrent - 1);
            // Back on page 1 there is nothing earlier to go to.
            if (pageCurrent == 1)
            {
                this.bindingNavigatorMoveFirstItem.Enabled = false;
                this.bindingNavigatorMovePreviousItem.Enabled = false;
            }
        }

        /// <summary>
        /// 最后一页事件
        /// </summary>
        private void bindingNavigatorMoveLastItem_Click(object sender, EventArgs e)
        {
            // On a 3-page list the counter becomes 2, the label shows 3, index 2 is shown and the
            // counter ends at 3.
            pageCurrent = pageCount - 1;
            this.bindingNavigatorPositionItem.Text = (pageCurrent + 1).ToString();
            this.toolStripTextBox1.Text = this.bindingNavigatorPositionItem.Text;
            isFirstPage = false;
            show(pageCurrent++);
            this.bindingNavigatorMoveLastItem.Enabled = false;
            this.bindingNavigatorMoveNextItem.Enabled = false;
            
        }

        /// <summary>
        /// 输入框值发生变化
        /// </summary>
        private void bindingNavigatorPositionItem_TextChanged(object sender, EventArgs e)
        {
            // Runs whenever the position label changes, including from code: page 1 turns off
            // first and previous, the last page turns off next and last, and any other page
            // enables all four; the label "0" of an empty list matches pageCount 0.
            if (Convert.ToInt32( bindingNavigatorPositionItem.Text) == 1)
            {                
                this.bindingNavigatorMoveFirstItem.Enabled = false;
                this.bindingNavigatorMovePreviousItem.Enabled = false;
                this.bindingNavigatorMoveLastItem.Enabled = true;
                this.bindingNavigatorMoveNextItem.Enabled = true;
            }
            else if (Convert.ToInt32(bindingNavigatorPositionItem.Text) == pageCount)
            {
                this.bindingNavigatorMoveLastItem.Enabled = false;
                this.bindingNavigatorMoveNextItem.Enabled = false;
                this.bindingNavigatorMoveFirstItem.Enabled = true;
                this.bindingNavigatorMovePreviousItem.Enabled = true;
            }
            else 
            {
                this.bindingNavigatorMoveLastItem.Enabled = true;
                this.bindingNavigatorMoveNextItem.Enabled = true;
                this.bindingNavigatorMoveFirstItem.Enabled = true;
                this.bindingNavigatorMovePreviousItem.Enabled = true;
            }
        }

        /// <summary>
        /// 接口回调
        /// </summary>
        /// <param name="requestType"></param>
        /// <param name="param"></param>
        public void NetCallback(int requestType, params object[] param)
        {
            // The first parameter is the raw response text; an empty reply is ignored with no
            // message.
            string response = param[0] as string;
            if (string.IsNullOrEmpty(response))
            {
                return;
            }
            JObject result = JObject.Parse(response);
            // The success flag and msg are read from the top-level JSON; a failed call only shows
            // the server message over the main form and leaves the lists unchanged.
            bool success = Convert.ToBoolean(Util.GetJsonValue(result.Children(), "success"));
            string msg = Util.GetJsonValue(result.Children(), "msg");
            if (!success)
            {
                Util.ShowMessageBox("操作失败：" + msg, MyMessageBoxIcon.Error, Program.UI.MainForm);
                return;
            }

            /*------------------------获取所用用户存储-------------------------------------*/
            if (requestType == MobileCloud.Constant.NetConstant.GET_ALL_USERS)
            {
                // The users sit in data.datas; when either level is missing the lists keep their
                // old contents and the page is still refreshed.
                JToken dataJson = result["data"];
                if (dataJson != null && dataJson is JToken)
                {                      
                    JObject dataJ = (JObject)dataJson;
                    JToken datasJson = dataJ["datas"];
                    if (datasJson != null && datasJson is JArray)
                    {
                        // Deserializing twice gives memList and mList separate MemberInfo objects,
                        // so filtering and searching mList never alter the full list.
                        memList = JsonConvert.DeserializeObject<List<MemberInfo>>(datasJson.ToString());
                        mList = JsonConvert.DeserializeObject<List<MemberInfo>>(datasJson.ToString());
                    }
                }            
                // A fresh user list always starts on the first page.
                pageCurrent = 0;
                this.SetDGVData();
            }
            else if (requestType == MobileCloud.Constant.NetConstant.GET_GROUP_LIST)
            {
                // groupInfoList is cleared before the check, so a reply whose data is not an array
                // leaves the group view empty.
                JToken dataJson = (JToken)result["data"];
                groupInfoList.Clear();
                if (dataJson != null && dataJson is JArray)
                {
                    string groupJson = dataJson.ToString();
                    groupInfoList = JsonConvert.DeserializeObject<List<GroupManageEntity>>(groupJson);
                }

                // Walks backwards so RemoveAt does not skip the entry that slides into the freed
                // slot.
                for (int i = groupInfoList.Count - 1; i >= 0; i--)
                {
                    if (groupInfoList[i].Id.Equals(groupId)) {
                        groupInfoList.RemoveAt(i);
                    }                
                }
                // A new group list clears any group search and returns to page one.
                pageCurrent = 0;
                ifSearch = false;
                this.SetDGVData();
            }
            else if (requestType == MobileCloud.Constant.NetConstant.DEL_GROUP_INFO)
            {
                // After a group is deleted the list is requested again, and that reply redraws the
                // grid.
                this.GetGroupList();
            }
        }

        /// <summary>
        /// 渲染列表头部
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgv_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // On painting the column-0 header the shared header checkbox is sized and moved over
            // the top-left header cell; in company-library mode it sits 2 pixels further right.
            if (e.RowIndex < 0 && e.ColumnIndex == 0)
            {
                Rectangle rect = dgv.GetCellDisplayRectangle(-1, -1, true);
                ckBox.Size = new Size(40, 25);
                ckBox.CheckAlign = ContentAlignment.MiddleCenter;
                ckBox.Location = callType == 4 ? new Point(rect.Location.X + 2, rect.Y) : rect.Location;
                ckBox.BackColor = Color.FromArgb(0, 108, 182);  
                dgv.Controls.Add(ckBox);
            }

            // Group share layout only: the header of column 4 is painted as a 60-pixel blue band
            // starting 30 pixels left of its bounds, covering both 30-pixel icon headers with one
            // label.
            if (treeType == MobileCloud.Constant.TreeType.group &&callType == 0 && e.ColumnIndex == 4 && e.RowIndex < 0)
            {
                var currentHeaderCell = e.CellBounds;
                var caculateRect = new Rectangle(currentHeaderCell.X - 30, e.CellBounds.Y, 60, e.CellBounds.Height);
                using (Brush gridBrush = new SolidBrush(Color.FromArgb(0, 108, 182)))
                {
                    e.Graphics.FillRectangle(gridBrush, caculateRect);
                    e.Graphics.DrawString("操作", e.CellStyle.Font, Brushes.White, e.CellBounds.X - 15, (float)e.CellBounds.Top + 5, StringFormat.GenericDefault);
                    e.Handled = true;
                }
                return;
            }

            //用户列表用户名列绘制，按性别显示男女头像
            if (e.RowIndex >= 0 && e.ColumnIndex == 2 && treeType == MobileCloud.Constant.TreeType.dutter)
            {
                // A row with no sex value is left to the grid's own painting.
                if (dgv.Rows[e.RowIndex].Cells["sex"].Value == DBNull.Value) 
                {
                    return;
                }
                string sex = dgv.Rows[e.RowIndex].Cells["sex"].Value.ToString();              
                string userName = dgv.Rows[e.RowIndex].Cells["userName"].Value.ToString();                
                Image img;
                // The value "1" selects the user_medium image and every other value selects
                // user_medium_female.
                if (sex.Equals("1"))
                    img = Properties.Resources.user_medium;
                else
                    img = Properties.Resources.user_medium_female;

                // The avatar square is the cell height minus 6 and starts at x = 40, right after
                // the 40-pixel select column, the only visible column to its left in the user
                // layout.
                Rectangle imagerect = new Rectangle(40, e.CellBounds.Y, e.CellBounds.Height - 6, e.CellBounds.Height - 6);
                Rectangle rect = new Rectangle(40, e.CellBounds.Y, e.CellBounds.Width, e.CellBounds.Height);
                // Company-library mode starts the fill two pixels further right, matching the
                // header checkbox offset.
                if (callType == 4)
                {
                    rect = new Rectangle(42, e.CellBounds.Y, e.CellBounds.Width, e.CellBounds.Height);
                }
                using (Brush gridBrush = new SolidBrush(dgv.GridColor),
                    backColorBrush = new SolidBrush(e.CellStyle.BackColor))
                {
                    using (Pen gridLinePen = new Pen(gridBrush,2))
                    { 
                        Font name = new Font("宋体", 9,FontStyle.Regular);
                        //绘制当前单元格中需要绘制的内容，具体代码涉及到C#使用GDI绘图知识。
                        if (dgv.CurrentRow != null && dgv.CurrentRow.Index == e.RowIndex)
                        {
                            using (Brush selectBrush = new SolidBrush(Color.Gainsboro))
                            {
                                e.Graphics.FillRectangle(selectBrush, rect);
                                e.Graphics.DrawImage(img, imagerect);
                                e.Graphics.DrawString(userName,name, Brushes.White, 60, (float)e.CellBounds.Top + 5, StringFormat.GenericDefault);
                                e.Handled = true;
                            }
                        }
                        else
                        {
                            e.Graphics.FillRectangle(backColorBrush, rect);
                            e.Graphics.DrawImage(img, imagerect);
                            e.Graphics.DrawString(userName,e.CellStyle.Font, Brushes.Black, 60, (float)e.CellBounds.Top + 5, StringFormat.GenericDefault);
                            e.Handled = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 单元格内容发生点击时间
        /// </summary>
        private void dgv_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header clicks have a negative row index and are ignored here;
            // dgv_ColumnHeaderMouseClick handles those.
            if (e.RowIndex >= 0)
            {
                //e.ColumnIndex==0为选择框
                DataGridViewColumn column = dgv.Columns[e.ColumnIndex];     
                if (e.ColumnIndex == 0)
                {
                    // A read-only select column can only be forced on, never cleared, by a click.
                    if (dgv.Columns[e.ColumnIndex].ReadOnly)
                    {
                        dgv.Rows[e.RowIndex].Cells[0].Value = true;
                    }
                    else if (callType == 0)
                    {
                        // Share mode: ticking a row sets preview before the select cell so that
                        // dgv_CellValueChanged, raised by the select cell, builds the "11000"
                        // preview permission for the new entry.
                        if (dgv.Rows[e.RowIndex].Cells["isSelect"].Value == null || !(bool)(dgv.Rows[e.RowIndex].Cells["isSelect"].Value)  )
                        {
                            dgv.Rows[e.RowIndex].Cells["all"].Value = false;
                            dgv.Rows[e.RowIndex].Cells["download"].Value = false;
                            dgv.Rows[e.RowIndex].Cells["upload"].Value = false;
                            dgv.Rows[e.RowIndex].Cells["preview"].Value = true;
                            dgv.Rows[e.RowIndex].Cells[0].Value = true;
                        }
                        else
                        {
                            // Unticking clears the four share cells and then the select cell; the
                            // select cell change removes the entry and notifies the callback.
                            dgv.Rows[e.RowIndex].Cells["all"].Value = false;
                            dgv.Rows[e.RowIndex].Cells["download"].Value = false;
                            dgv.Rows[e.RowIndex].Cells["upload"].Value = false;
                            dgv.Rows[e.RowIndex].Cells["preview"].Value = false;
                            dgv.Rows[e.RowIndex].Cells[0].Value = false;
                        }
                    }
                    else if (callType == 4) {//企业人员权限       
                        // Company mode: a newly ticked row starts with read only, which
                        // TransferToPermission turns into "1"+"1"+"0"+"0"+"0"+"0"+"0"+"0"+"0" =
                        // "110000000".
                        if (dgv.Rows[e.RowIndex].Cells["isSelect"].Value == null||!(bool)(dgv.Rows[e.RowIndex].Cells["isSelect"].Value) )
                        {
                            dgv.Rows[e.RowIndex].Cells["read"].Value = true;
                            dgv.Rows[e.RowIndex].Cells["upload"].Value = false;
                            dgv.Rows[e.RowIndex].Cells["delete"].Value = false;
                            dgv.Rows[e.RowIndex].Cells["download"].Value = false;
                            dgv.Rows[e.RowIndex].Cells[0].Value = true;
                        }
                        else
                        {
                            dgv.Rows[e.RowIndex].Cells["read"].Value = false;
                            dgv.Rows[e.RowIndex].Cells["upload"].Value = false;
                            dgv.Rows[e.RowIndex].Cells["delete"].Value = false;
                            dgv.Rows[e.RowIndex].Cells["download"].Value = false;
                            dgv.Rows[e.RowIndex].Cells[0].Value = false;
                          
                        }
                    }
                    else
                    {
                        // Mail-style call types just toggle the select cell; dgv_CellValueChanged
                        // adds or removes the entry.
                        if (dgv.Rows[e.RowIndex].Cells["isSelect"].Value == null || !(bool)(dgv.Rows[e.RowIndex].Cells["isSelect"].Value) )
                        {                          
                            dgv.Rows[e.RowIndex].Cells[0].Value = true;
                        }
                        else
                        {
                            dgv.Rows[e.RowIndex].Cells[0].Value = false;
                        }
                    }
                }
                //为复选框类型的列操作 
                else if (column is DataGridViewCheckBoxColumn)
                {
                    if (callType == 4)
                    {
                        // Company mode: each permission box toggles independently, and ticking one
                        // also ticks the row's select cell.
                        DataGridViewCheckBoxCell targetCell = dgv.Rows[e.RowIndex].Cells[e.ColumnIndex] as DataGridViewCheckBoxCell;
                        if (targetCell == null)
                            return;
                        if (targetCell.Value == null || targetCell.Value.ToString().Equals("False"))
                        {
                            targetCell.Value = true;
                            dgv.Rows[e.RowIndex].Cells["isSelect"].Value = true;
                        }
                        else
                        {
                            targetCell.Value = false;
                        }
                    }
                    else
                    {
                        // Share mode: disabled cells ignore clicks; ticking a cell first clears
                        // the other three through SetRadioButtonValue so only one share level
                        // stays ticked.
                        DataGridViewDisableCheckBoxCell targetCell = dgv.Rows[e.RowIndex].Cells[e.ColumnIndex] as DataGridViewDisableCheckBoxCell;
                        if (!targetCell.Enabled) {
                            return;
                        }
                        if (targetCell.Value == null || targetCell.Value.ToString().Equals("False"))
                        {
                            SetRadioButtonValue(targetCell, e.RowIndex);
                            targetCell.Value = true;
                            DataGridViewCheckBoxCell tempCell = dgv.Rows[e.RowIndex].Cells["isSelect"] as DataGridViewCheckBoxCell;
                            tempCell.Selected = true;
                            dgv.Rows[e.RowIndex].Cells["isSelect"].Value = true;
                        }
                        else
                        {
                            // Unticking the only ticked level also unticks the row, which removes
                            // its entry through dgv_CellValueChanged.
                            targetCell.Value = false;
                            dgv.Rows[e.RowIndex].Cells["isSelect"].Value = false;
                        }
                    }
                }
                else if (column is DataGridViewImageColumn)
                {
                    // In the department view the delete icon removes the row's entry and reloads
                    // from the first page; company mode reads the user id from column 3.
                    if (treeType == MobileCloud.Constant.TreeType.branch) {
                        if (callType == 4)
                        {
                            string userId = dgv.Rows[e.RowIndex].Cells[3].Value.ToString();
                            foreach (CompanyLibPermission item in companyLibPermissionList)
                            {
                                if (item.userId.Equals(userId))
                                {
                                    // The break right after Remove ends the foreach before it
                                    // resumes over the changed list, which would otherwise throw.
                                    companyLibPermissionList.Remove(item);
                                    this.PageCurrent = 0;
                                    this.SetDGVData();
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // Share mode removes the entry whose targetId equals column 1,
                            // scanning backwards, and redraws from the first page.
                            string userTemp = dgv.Rows[e.RowIndex].Cells[1].Value.ToString();
                            for (int i = permissionList.Count - 1; i >= 0; i--)
                            {
                                if (permissionList[i].targetId.Equals(userTemp))
                                {
                                    permissionList.RemoveAt(i);
                                    this.PageCurrent = 0;
                                    this.SetDGVData();
                                    break;
                                }
                            }
                        }
                    }

                    else if (treeType == MobileCloud.Constant.TreeType.group)
                    {
                        // In the group view column 1 holds the group id, used for deletion or
                        // passed to the host with the name in column 2.
                        string fileId = dgv.Rows[e.RowIndex].Cells[1].Value.ToString();
                        if (column.Name.Equals("deleteImage"))
                        {
                            // Deletion only goes ahead after the confirmation box returns OK; the
                            // reply then reloads the group list.
                            if (MyMessageBox.Show(null, "确定删除此成员组？", "请确认", MyMessageBoxIcon.Error, MyMessageBoxButtons.OKCancel) == DialogResult.OK)
                            {
                                string delGroup = Program.UI.BasicUrl + "/groupManage/delGroup?groupId=" + fileId + Util.GetUserMustIds(Program.MainController.UserInfo);
                                NetRequestTask task = new NetRequestTask(MobileCloud.Constant.NetConstant.DEL_GROUP_INFO, this, null);
                                task.Execute(delGroup, true);
                            }
                        }
                        else
                        {
                            // The edit icon hands the group id and name to the host through action
                            // 5 when a callback is set.
                            if (callback != null)
                                callback.ActionCallback(5, new object[] { fileId, dgv.Rows[e.RowIndex].Cells[2].Value.ToString() });
                        }
                    }
                }
                else if(column is DataGridViewButtonColumn){
                    //企业人员权限分配人员，点击勾选动作
                    if (IsAllTrue(e.RowIndex)){
                        // When all four permissions are already ticked the button clears them;
                        // otherwise it ticks all four.
                        dgv.Rows[e.RowIndex].Cells["read"].Value = false;
                        dgv.Rows[e.RowIndex].Cells["upload"].Value = false;
                        dgv.Rows[e.RowIndex].Cells["delete"].Value = false;
                        dgv.Rows[e.RowIndex].Cells["download"].Value = false;
                    }
                    else {
                        dgv.Rows[e.RowIndex].Cells["read"].Value = true;
                        dgv.Rows[e.RowIndex].Cells["upload"].Value = true;
                        dgv.Rows[e.RowIndex].Cells["delete"].Value = true;
                        dgv.Rows[e.RowIndex].Cells["download"].Value = true;
                    }
                }
                // Commits the clicked cell's pending edit so its value change goes through
                // dgv_CellValueChanged.
                dgv.EndEdit();
            }
        }

        /// <summary>
        /// 设置RadioButton状态
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="RowIndex"></param>
        private void SetRadioButtonValue(DataGridViewDisableCheckBoxCell cell, int RowIndex)
        {
            // Clears each of the four share cells in the row that is currently "True", leaving the
            // caller to tick the chosen one afterwards; the cells are found by name.
            DataGridViewDisableCheckBoxCell cell1 = dgv.Rows[RowIndex].Cells["all"] as DataGridViewDisableCheckBoxCell;
            if (cell1.Value != null && cell1.Value.ToString().Equals("True"))
            {
                cell1.Value = false;
            }
            DataGridViewDisableCheckBoxCell cell2 = dgv.Rows[RowIndex].Cells["download"] as DataGridViewDisableCheckBoxCell;
            if (cell2.Value != null && cell2.Value.ToString().Equals("True"))
            {
                cell2.Value = false;
            }
            DataGridViewDisableCheckBoxCell cell3 = dgv.Rows[RowIndex].Cells["upload"] as DataGridViewDisableCheckBoxCell;
            if (cell3.Value != null && cell3.Value.ToString().Equals("True"))
            {
                cell3.Value = false;
            }
            DataGridViewDisableCheckBoxCell cell4 = dgv.Rows[RowIndex].Cells["preview"] as DataGridViewDisableCheckBoxCell;
            if (cell4.Value != null && cell4.Value.ToString().Equals("True"))
            {
                cell4.Value = false;
            }
        }

        /// <summary>
        /// 所选用户是否有所有权限
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <returns></returns>
        private bool IsAllTrue(int rowIndex)
        {
            // Returns true only when read, upload, delete and download are all ticked; a null cell
            // value counts as unticked.
            if (dgv.Rows[rowIndex].Cells["read"].Value == null || !(bool)(dgv.Rows[rowIndex].Cells["read"].Value)) 
            {
                return false;
            }
            if (dgv.Rows[rowIndex].Cells["upload"].Value == null || !(bool)(dgv.Rows[rowIndex].Cells["upload"].Value)) 
            {
                return false;
            }
            if (dgv.Rows[rowIndex].Cells["delete"].Value == null || !(bool)(dgv.Rows[rowIndex].Cells["delete"].Value)) 
            {
                return false;
            }
            if (dgv.Rows[rowIndex].Cells["download"].Value == null || !(bool)(dgv.Rows[rowIndex].Cells["download"].Value)) 
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 存在权限
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <returns></returns>
        private bool IsAllFalse(int rowIndex)
        {
            // Returns true as soon as any one of the four company permissions is ticked, and false
            // when none is; dgv_CellValueChanged uses it to keep the select cell in step.
            if (dgv.Rows[rowIndex].Cells["read"].Value != null && (bool)(dgv.Rows[rowIndex].Cells["read"].Value))
            {
                return true;
            }
            if (dgv.Rows[rowIndex].Cells["upload"].Value != null && (bool)(dgv.Rows[rowIndex].Cells["upload"].Value))
            {
                return true;
            }
            if (dgv.Rows[rowIndex].Cells["delete"].Value != null && (bool)(dgv.Rows[rowIndex].Cells["delete"].Value))
            {
                return true;
            }          
            if (dgv.Rows[rowIndex].Cells["download"].Value != null && (bool)(dgv.Rows[rowIndex].Cells["download"].Value))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 判断当前页是否所有项都被选中
        /// </summary>
        /// <returns></returns>
        private bool IsAllSelect() {
            // True when every row's column-0 value is true; an empty page yields true.
            bool isAllSelect = true;
            for (int i=0;i < dgv.Rows.Count;i++) {
                if (dgv.Rows[i].Cells[0].Value == null || !(bool)(dgv.Rows[i].Cells[0].Value)) {
                    isAllSelect = false;
                }
            }
            return isAllSelect;
        }

        /// <summary>
        /// 单元格发生改变事件
        /// </summary>
        private void dgv_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Handles every cell change, whether from the user or from code assigning Value, and
            // keeps the permission lists, selectList and the callback in step with the select and
            // permission columns.
            string permission = "";
            bool ifExist = false;
            if (e.ColumnIndex == 0)
            {//第一列：选择框

                // Column 0 is the select column in every layout because each view builder inserts
                // it there.
                DataGridViewCheckBoxCell selectCell = dgv.Rows[e.RowIndex].Cells[e.ColumnIndex] as DataGridViewCheckBoxCell;
                // Company mode in the department view keeps the user id in column 3; every other
                // layout keeps it in column 1.
                string userId = callType == 4 && treeType == MobileCloud.Constant.TreeType.branch ? dgv.Rows[e.RowIndex].Cells[3].Value.ToString() : dgv.Rows[e.RowIndex].Cells[1].Value.ToString();
                if (userId == null)
                    return;
                // A read-only select column never changes the lists.
                if (selectCell.ReadOnly)
                {
                    return;
                }
                if (callType == 0 || callType == 4)
                {
                    // The permission is read from the row's checkboxes before the lists are
                    // touched, so permission cells must already be set when the select cell
                    // changes.
                    permission = TransferToPermission(e.RowIndex);

                    // Ticked: an existing entry gets the new permission string, or a new entry is
                    // added when the id is not yet listed.
                    if (selectCell.Value.ToString().Equals("True"))
                    {
                        if (callType == 4) {
                            foreach (CompanyLibPermission item in companyLibPermissionList)
                            {
                                if (item.userId.Equals(userId))
                                {
                                    ifExist = true;
                                    if (permission.Equals(item.permission))
                                    {
                                        break;
                                    }
                                    item.permission = permission;
                                    break;
                                }
                            }
                        } else
                        {
                            for (int i = 0; i < permissionList.Count; i++)
                            {
                                if (permissionList[i].targetId.Equals(userId))
                                {
                                    ifExist = true;
                                    if (permission.Equals(permissionList[i].permission))
                                    {
                                        break;
                                    }
                                    permissionList[i].permission = permission;
                                    break;
                                }
                            }
                        }

                        // New entries record the current treeType as their type; SetDGVData later
                        // shows the type 2 entries in the department view.
                        if (!ifExist)
                        {
                            string userName = dgv.Rows[e.RowIndex].Cells["userName"].Value.ToString();
                            if (callType == 4) {
                                CompanyLibPermission filePer = new CompanyLibPermission();
                                filePer.userId = userId;
                                filePer.permission = permission;
                                filePer.userName = userName;
                                filePer.type = treeType;
                                companyLibPermissionList.Add(filePer);
                            }
                            else
                            {
                                FileSharePermissionView filePer = new FileSharePermissionView();
                                filePer.targetId = userId;
                                filePer.permission = permission;
                                filePer.name = userName;
                                filePer.type = treeType;
                                permissionList.Add(filePer);
                            }                           

                            // The row is also recorded in selectList for the selected-only view;
                            // the sex cell is converted with Convert.ToInt16.
                            MemberInfo memberInfo = new MemberInfo();
                            memberInfo.userId = userId;
                            memberInfo.userName = dgv.Rows[e.RowIndex].Cells["userName"].Value.ToString();
                            memberInfo.departmentName = treeType == MobileCloud.Constant.TreeType.dutter ? dgv.Rows[e.RowIndex].Cells["departmentName"].Value.ToString() : "";
                            memberInfo.sex =Convert.ToInt16(dgv.Rows[e.RowIndex].Cells["sex"].Value.ToString());
                            selectList.Add(memberInfo);
                            if (callType == 4) {
                                // The callback only hears about newly added entries here; a
                                // changed permission on an existing entry is stored without
                                // notification.
                                callback.ActionCallback(MobileCloud.Constant.CallConstant.SELECT_CHANGE_ACTION, new object[] { companyLibPermissionList });
                            }
                            else {
                                callback.ActionCallback(MobileCloud.Constant.CallConstant.SELECT_CHANGE_ACTION, new object[] { permissionList });
                            }
                        }
                    }
                    else if(selectCell.Value.ToString().Equals("False"))
                    {
                        // Unticked: the row leaves selectList, and the callback is notified only
                        // when an entry is actually removed from the permission list.
                        for (int i = selectList.Count - 1; i >= 0; i--)
                        {
                            if (selectList[i].userId.Equals(userId))
                            {                               
                                selectList.RemoveAt(i);
                                break;
                            }
                        }
                        if (callType == 4)
                        {
                            foreach (CompanyLibPermission item in companyLibPermissionList)
                            {
                                if (item.userId.Equals(userId))
                                {
                                    companyLibPermissionList.Remove(item);
                                    callback.ActionCallback(MobileCloud.Constant.CallConstant.SELECT_CHANGE_ACTION, new object[] { companyLibPermissionList });
                                    break;
                                }
                            }
                        }
                        else {
                            for (int i = permissionList.Count - 1; i >= 0; i--)
                            {
                                if (permissionList[i].targetId.Equals(userId))
                                {
                                    permissionList.RemoveAt(i);
                                    callback.ActionCallback(MobileCloud.Constant.CallConstant.SELECT_CHANGE_ACTION, new object[] { permissionList });
                                    break;
                                }
                            }
                        }
                    }
                    // Keeps the header box in step with the page; setting Checked from code does
                    // not raise the Click handler, so no loop starts.
                    ckBox.Checked = this.IsAllSelect();
                }
                else  /*调用为发邮件直接选中，不做其他操作*/
                {
                    // Mail-style call types keep selections in permissionList with an empty
                    // permission string, creating the list when the host left it null.
                    if (permissionList == null)
                    {
                        permissionList = new List<FileSharePermissionView>();
                    }
                    if (selectCell.Value.ToString().Equals("True"))
                    {
                        for (int i = 0; i < permissionList.Count; i++)
                        {
                            if (permissionList[i].targetId.Equals(userId))
                            {
                                ifExist = true;
                                break;
                            }
                        }
                        if (!ifExist)
                        {
                            string userName = dgv.Rows[e.RowIndex].Cells["userName"].Value.ToString();
                            FileSharePermissionView filePer = new FileSharePermissionView();
                            filePer.targetId = userId;
                            filePer.permission = "";
                            filePer.name = userName;
                            filePer.type = treeType;
                            permissionList.Add(filePer);

                            MemberInfo memberInfo = new MemberInfo();
                            memberInfo.userId = userId;
                            memberInfo.userName = userName;
                            memberInfo.departmentName = treeType == MobileCloud.Constant.TreeType.dutter ? dgv.Rows[e.RowIndex].Cells["departmentName"].Value.ToString() : "";
                            // Group rows carry no department or sex, so the entry gets an empty
                            // department and sex 1.
                            memberInfo.sex=treeType == MobileCloud.Constant.TreeType.dutter ? Convert.ToInt16(dgv.Rows[e.RowIndex].Cells["sex"].Value.ToString()) : 1;
                            selectList.Add(memberInfo);
                            callback.ActionCallback(MobileCloud.Constant.CallConstant.SELECT_CHANGE_ACTION, new object[] { permissionList });
                        }

                    }
                    else if (selectCell.Value.ToString().Equals("False"))
                    {
                        for (int i = selectList.Count - 1; i >= 0; i--)
                        {
                            if (selectList[i].userId.Equals(userId))
                            {
                                selectList.RemoveAt(i);
                                break;
                            }
                        }

                        for (int i = permissionList.Count - 1; i >= 0; i--)
                        {
                            if (permissionList[i].targetId.Equals(userId))
                            {
                                permissionList.RemoveAt(i);
                                callback.ActionCallback(MobileCloud.Constant.CallConstant.SELECT_CHANGE_ACTION, new object[] { permissionList });
                                break;
                            }
                        }
                    }
                    ckBox.Checked = this.IsAllSelect();
                }
            }
            //用CheckBox列为状态权限用的，本事件为设置要修改的用户权限
            else if ((e.ColumnIndex > 3 && e.ColumnIndex < 8 && treeType == MobileCloud.Constant.TreeType.dutter) || (e.ColumnIndex > 4 && e.ColumnIndex < 9 && treeType == MobileCloud.Constant.TreeType.group) || (e.ColumnIndex > 4 && e.ColumnIndex < 10 && treeType == MobileCloud.Constant.TreeType.branch))
            {
                // Company mode: the select cell follows IsAllFalse, ticked while any permission is
                // ticked; that change runs the column-0 branch, which adds or removes the entry.
                if (callType == 4)
                {
                    //企业权限
                    DataGridViewCheckBoxCell permissionCell = dgv.Rows[e.RowIndex].Cells[e.ColumnIndex] as DataGridViewCheckBoxCell;
                    string userId = treeType == MobileCloud.Constant.TreeType.branch ? dgv.Rows[e.RowIndex].Cells[3].Value.ToString() : dgv.Rows[e.RowIndex].Cells[1].Value.ToString();
                    // A cell with no value yet is ignored.
                    if (permissionCell.Value == null)
                    {
                        return;
                    }
                    permission = TransferToPermission(e.RowIndex);
                    dgv.Rows[e.RowIndex].Cells["isSelect"].Value = IsAllFalse(e.RowIndex);
                    // An existing entry then receives the string rebuilt from all four boxes; a
                    // missing entry is left to the select-cell change above.
                    if (!string.IsNullOrEmpty(permission))
                    {
                        for (int i = 0; i < companyLibPermissionList.Count; i++)
                        {
                            if (companyLibPermissionList[i].userId.Equals(userId))
                            {
                                ifExist = true;
                                if (permission.Equals(companyLibPermissionList[i].permission))
                                {
                                    break;
                                }
                                companyLibPermissionList[i].permission = permission;
                                break;
                            }
                        }
                    }
                }
       
                else
                {
                    //文件共享权限      
                    DataGridViewDisableCheckBoxCell permissionCell = dgv.Rows[e.RowIndex].Cells[e.ColumnIndex] as DataGridViewDisableCheckBoxCell;
                    // Share mode only acts on a newly ticked column; unticking is handled by the
                    // click handler, which also unticks the row.
                    string userId = dgv.Rows[e.RowIndex].Cells[1].Value.ToString();
                    if (permissionCell.Value == null || !(bool)permissionCell.Value)
                    {
                        return;
                    }
                    // Share columns start at 4 in the user layout and at 5 in the group and
                    // department layouts, so 1 is subtracted; e.g. the group upload column 7 maps
                    // to case 6, "10010".
                    int cellIndex = treeType == MobileCloud.Constant.TreeType.dutter ? e.ColumnIndex : e.ColumnIndex - 1;
                    switch (cellIndex)
                    {
                        case 4:
                            permission = "11111";
                            break;
                        case 5:
                            permission = "11001";
                            break;
                        case 6:
                            permission = "10010";
                            break;
                        case 7:
                            permission = "11000";
                            break;
                    }
                    // Ticking a share level always ticks the row; if the id is missing, the
                    // column-0 branch adds the entry with this permission.
                    dgv.Rows[e.RowIndex].Cells["isSelect"].Value = true;
                    if (!string.IsNullOrEmpty(permission))
                    {
                        for (int i = 0; i < permissionList.Count; i++)
                        {
                            if (permissionList[i].targetId.Equals(userId))
                            {
                                ifExist = true;
                                if (permission.Equals(permissionList[i].permission))
                                {
                                    break;
                                }
                                permissionList[i].permission = permission;
                                break;
                            }
                        }
                    }
                }
            }

            // Mono's EndEdit raises CellValueChanged again while it commits the cell in edit mode;
            // the handler run from that commit does not end the edit once more.
            if (!isEndingEdit)
            {
                isEndingEdit = true;
                dgv.EndEdit();
                isEndingEdit = false;
            }
        }

        /// <summary>
        /// 转换权限
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <returns></returns>
        private string TransferToPermission(int rowIndex)
        {
            // Company mode builds a 9-character string from fixed positions: "1", read, "0",
            // upload, "0", delete, download, "0", "0"; e.g. read and download ticked give
            // "110000100".
            string result = "";
            if (callType == 4) {//获取当前用户的企业权限
                result = "1";
                result += dgv.Rows[rowIndex].Cells["read"].Value == null ? "0" : (bool)(dgv.Rows[rowIndex].Cells["read"].Value) ? "1" : "0";
                result += "0";
                result += dgv.Rows[rowIndex].Cells["upload"].Value == null ? "0" : (bool)(dgv.Rows[rowIndex].Cells["upload"].Value) ? "1" : "0";
                result += "0";
                result += dgv.Rows[rowIndex].Cells["delete"].Value == null ? "0" : (bool)(dgv.Rows[rowIndex].Cells["delete"].Value) ? "1" : "0";
                result += dgv.Rows[rowIndex].Cells["download"].Value == null ? "0" : (bool)(dgv.Rows[rowIndex].Cells["download"].Value) ? "1" : "0";
                result += "0";
                result += "0";
            }
            else
            {
                // Share mode checks all, download, upload and preview in that order and the last
                // ticked one wins; with none ticked the result is an empty string.
                if (dgv.Rows[rowIndex].Cells["all"].Value != null && (bool)(dgv.Rows[rowIndex].Cells["all"].Value))
                {
                    result = "11111";
                }
                if (dgv.Rows[rowIndex].Cells["download"].Value != null && (bool)(dgv.Rows[rowIndex].Cells["download"].Value))
                {
                    result = "11001";
                }
                if (dgv.Rows[rowIndex].Cells["upload"].Value != null && (bool)(dgv.Rows[rowIndex].Cells["upload"].Value))
                {
                    result = "10010";
                }
                if (dgv.Rows[rowIndex].Cells["preview"].Value != null && (bool)dgv.Rows[rowIndex].Cells["preview"].Value)
                {
                    result = "11000";
                }
            }
            return result;
        }

        /// <summary>
        /// 跳转按钮点击
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            // Accepts pages 1 to pageCount, sets the label, which updates the arrows, and shows
            // index page-1; e.g. page 3 shows index 2 and leaves pageCurrent at 3.
            int page;
            if (int.TryParse(toolStripTextBox1.Text, out page) && page <= pageCount && page > 0) 
            {
                this.bindingNavigatorPositionItem.Text = toolStripTextBox1.Text;
                isFirstPage = false;
                pageCurrent = page - 1;
                show(pageCurrent++);
            }
            else
            {               
                MyMessageBox.Show(null, "请输入正确页码！", "Norsarel CloudStor", MyMessageBoxIcon.Question, MyMessageBoxButtons.OK);
            }
           
        }

        /// <summary>
        /// 文字框失去焦点事件
        /// </summary>
        private void toolStripTextBox1_Leave(object sender, EventArgs e)
        {
            // Same jump as the button: an invalid or out-of-range entry shows the page-number
            // message instead of moving.
            int page;
            if (int.TryParse(toolStripTextBox1.Text, out page) && page <= pageCount && page > 0)
            {
                this.bindingNavigatorPositionItem.Text = toolStripTextBox1.Text;
                isFirstPage = false;
                pageCurrent = page - 1;
                show(pageCurrent++);
                
            }
            else
            {
                MyMessageBox.Show(null, "请输入正确页码！", "Norsarel CloudStor", MyMessageBoxIcon.Question, MyMessageBoxButtons.OK);
            }
           
        }

        /// <summary>
        /// 失去焦点事件
        /// </summary>
        private void toolStripTextBox1_MouseLeave(object sender, EventArgs e)
        {
            // Only jumps when the typed page differs from the shown one and lies in range, and
            // shows no message otherwise; pageCurrent = page with show(page-1) gives the same end
            // state as the button.
            int page;
            if (!string.IsNullOrEmpty(toolStripTextBox1.Text)&&!bindingNavigatorPositionItem.Text.Equals(toolStripTextBox1.Text) && int.TryParse(toolStripTextBox1.Text, out page) && page > 0 && page <= pageCount) {
                this.bindingNavigatorPositionItem.Text = toolStripTextBox1.Text;
                isFirstPage = false;
                pageCurrent = page;
                show(pageCurrent - 1);
            }
        }

        /// <summary>
        /// 搜索部门
        /// </summary>
        public void UpdateSeachDepData(string depName, bool ifSelectChecked) 
        {
            // Filters by department into mList and clears ifSearch so that mList is what gets
            // paged.
            ifSearch = false;
            mList.Clear();
            // The source is selectList when only selected users are shown, otherwise the full
            // memList; Contains is a case-sensitive substring test, so an empty department name
            // matches every user.
            if (ifSelectChecked)
            {
                // 循环被选中列表，部门名模糊匹配
                for (int i = 0; i < selectList.Count; i++)
                {
                    if (selectList[i].departmentName.Contains(depName))
                    {
                        mList.Add(selectList[i]);
                    }
                }
            }
            else
            {
                // 空指针判断
                if (memList == null)
                {
                    // mList has already been cleared here, so a null memList leaves the grid
                    // showing its previous page.
                    return;
                }
                // 循环成员列表，部门名模糊匹配，放近检索列表中
                for (int i = 0; i < memList.Count; i++)
                {
                    if (memList[i].departmentName.Contains(depName))
                    {
                        mList.Add(memList[i]);
                    }
                }
            }
            isFirstPage = false;
            pageCurrent = 0;
            SetDGVData();
        }

        /// <summary>
        /// 搜索用户名
        /// </summary>
        public void SearchUserData(string userName, bool ifSelectChecked)
        {
            // Searches within mList, so a user-name search only covers users kept by the last
            // department filter.
            ifSearch = true;
            userList.Clear();
            if (ifSelectChecked)
            {
                for (int i = 0; i < selectList.Count; i++)
                {
                    if (selectList[i].userName.Contains(userName))
                    {
                        userList.Add(selectList[i]);
                    }
                }
            }
            else
            {
                for (int i = 0; i < mList.Count; i++)
                {
                    if (mList[i].userName.Contains(userName))
                    {
                        userList.Add(mList[i]);
                    }
                }
            }
            isFirstPage = false;
            pageCurrent = 0;
            SetDGVData();
        }

        /// <summary>
        /// 搜索用户组名
        /// </summary>
        public void SearchGroupData(string groupName, bool ifSelectChecked)
        {
            // Group search builds new MemberInfo wrappers for each matching group, either from
            // selectList or from groupInfoList.
            ifSearch = true;
            userList.Clear();
            if (ifSelectChecked)
            {
                for (int i = 0; i < selectList.Count; i++)
                {
                    if (selectList[i].userName.Contains(groupName))
                    {
                        MemberInfo member = new MemberInfo();
                        member.userId = selectList[i].userId;
                        member.userName = selectList[i].userName;
                        userList.Add(member);
                    }
                }
            }
            else
            {
                for (int i = 0; i < groupInfoList.Count; i++)
                {
                    if (groupInfoList[i].Name.Contains(groupName))
                    {
                        MemberInfo member = new MemberInfo();
                        member.userId = groupInfoList[i].Id;
                        member.userName = groupInfoList[i].Name;
                        userList.Add(member);
                    }
                }
            }
            isFirstPage = false;
            pageCurrent = 0;
            SetDGVData();
        }

        /// <summary>
        /// 显示已选用户
        /// </summary>
        public void DisplaySelectUser(string txtDep,string txtUser, string txtGroup)
        {
            // Rebuilds selectList from the active permission list: it is matched against the
            // search results when a user or group filter is typed, against mList when only a
            // department is typed, and against the full user or group list otherwise.
            selectList.Clear();
                // Group mode only counts the group text as a filter, and user mode counts
                // department or user text.
                if ((treeType == MobileCloud.Constant.TreeType.dutter && (!string.IsNullOrEmpty(txtDep) || !string.IsNullOrEmpty(txtUser))) || (treeType == MobileCloud.Constant.TreeType.group && !string.IsNullOrEmpty(txtGroup)))
                {
                    if (callType == 4) {
                        if (companyLibPermissionList == null)
                        {
                            return;
                        }
                        if (treeType == MobileCloud.Constant.TreeType.dutter)
                        {
                            if (!string.IsNullOrEmpty(txtUser))
                            {
                                if (userList == null)
                                {
                                    return;
                                }
                                for (int i = 0; i < companyLibPermissionList.Count; i++)
                                {
                                    for (int j = 0; j < userList.Count; j++)
                                    {
                                        // The break keeps each permission entry from adding more
                                        // than one user, and selectList follows the order of the
                                        // permission list.
                                        if (companyLibPermissionList[i].userId.Equals(userList[j].userId))
                                        {
                                            selectList.Add(userList[j]);
                                            break;
                                        }
                                    }
                                }
                            }else
                            {
                                if (mList == null)
                                {
                                    return;
                                }
                                for (int i = 0; i < companyLibPermissionList.Count; i++)
                                {
                                    for (int j = 0; j<mList.Count; j++)
                                    {
                                        if (companyLibPermissionList[i].userId.Equals(mList[j].userId))
                                        {
                                            selectList.Add(mList[j]);
                                            break;
                                        }
                                    }
                                }
                            }                            
                        }
                        else
                        {
                            if (userList == null)
                            {
                                return;
                            }
                            for (int i = 0; i < companyLibPermissionList.Count; i++)
                            {
                                for (int j = 0; j < userList.Count; j++)
                                {
                                    if (companyLibPermissionList[i].userId.Equals(userList[j].userId))
                                    {
                                        selectList.Add(userList[j]);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    else {
                        //发邮件调用
                        if (treeType == MobileCloud.Constant.TreeType.dutter)
                        {
                            if (permissionList == null)
                            {
                                return;
                            }
                            if (!string.IsNullOrEmpty(txtUser))
                            {
                                if (userList == null)
                                {
                                    return;
                                }
                                for (int i = 0; i < permissionList.Count; i++)
                                {
                                    for (int j = 0; j < userList.Count; j++)
                                    {
                                        if (permissionList[i].targetId.Equals(userList[j].userId))
                                        {
                                            selectList.Add(userList[j]);
                                            break;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                if (mList == null)
                                {
                                    return;
                                }
                                for (int i = 0; i < permissionList.Count; i++)
                                {
                                    for (int j = 0; j < mList.Count; j++)
                                    {
                                        if (permissionList[i].targetId.Equals(mList[j].userId))
                                        {
                                            selectList.Add(mList[j]);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (userList == null)
                            {
                                return;
                            }
                            for (int i = 0; i < permissionList.Count; i++)
                            {
                                for (int j = 0; j < userList.Count; j++)
                                {
                                    if (permissionList[i].targetId.Equals(userList[j].userId))
                                    {
                                        selectList.Add(userList[j]);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    
                }
                else
                {
                    if (callType == 4)
                    {
                        if (treeType == MobileCloud.Constant.TreeType.dutter)
                        {
                            if (companyLibPermissionList == null)
                            {
                                return;
                            }
                            for (int i = 0; i < companyLibPermissionList.Count; i++)
                            {
                                for (int j = 0; j < memList.Count; j++)
                                {
                                    if (companyLibPermissionList[i].userId.Equals(memList[j].userId))
                                    {
                                        selectList.Add(memList[j]);
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Group entries are wrapped as MemberInfo with the group id and name
                            // so the group view can show them.
                            for (int i = 0; i < companyLibPermissionList.Count; i++)
                            {
                                for (int j = 0; j < groupInfoList.Count; j++)
                                {
                                    if (companyLibPermissionList[i].userId.Equals(groupInfoList[j].Id))
                                    {
                                        MemberInfo temp = new MemberInfo();
                                        temp.userId = groupInfoList[j].Id;
                                        temp.userName = groupInfoList[j].Name;
                                        selectList.Add(temp);
                                        break;
                                    }
                                }
                            }
                        }
                    }else {
                        if (treeType == MobileCloud.Constant.TreeType.dutter)
                        {
                            if (permissionList == null || memList == null)
                            {
                                return;
                            }
                            for (int i = 0; i < permissionList.Count; i++)
                            {
                                for (int j = 0; j < memList.Count; j++)
                                {
                                    if (permissionList[i].targetId.Equals(memList[j].userId))
                                    {
                                        selectList.Add(memList[j]);
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            for (int i = 0; i < permissionList.Count; i++)
                            {
                                for (int j = 0; j < groupInfoList.Count; j++)
                                {
                                    if (permissionList[i].targetId.Equals(groupInfoList[j].Id))
                                    {
                                        MemberInfo temp = new MemberInfo();
                                        temp.userId = groupInfoList[j].Id;
                                        temp.userName = groupInfoList[j].Name;
                                        selectList.Add(temp);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    
                }

            // The selection replaces the previous search results in userList and is paged as a
            // search result.
            userList.Clear();
            userList.AddRange(selectList);
            ifSearch = true;
            isFirstPage = false;
            pageCurrent = 0;
            SetDGVData();
        }

        /// <summary>
        /// 重置数据
        /// </summary>
        public void ResetUserData(bool ifSelectChecked,string txtDep, string txtUser, string txtGroup)
        {
            // Clears the search; with the selected-only option it rebuilds that view, otherwise it
            // shows the full list again.
            ifSearch = false;
            if (ifSelectChecked)
            {
                this.DisplaySelectUser(txtDep, txtUser, txtGroup);
            }
            else
            {
                userList.Clear();
                // In user mode the department filter is undone by copying every user from memList
                // back into mList.
                if (treeType == MobileCloud.Constant.TreeType.dutter && memList.Count > 0)
                {
                    mList.Clear();
                    mList.AddRange(memList);
                    pageCurrent = 0;
                }

                // pageCurrent is only reset when the relevant list has entries; otherwise
                // SetDGVData runs with the counter as it was.
                if (treeType == MobileCloud.Constant.TreeType.group && groupInfoList.Count > 0)
                {                    
                    pageCurrent = 0;
                }
                this.SetDGVData();
            }
        }

        /// <summary>
        /// 权限转化
        /// </summary>
        /// <param name="setPerType"></param>
        /// <returns></returns>
        private string ConverPermission(int setPerType) {
            // Maps 1 to 4 onto the strings of the all, download, upload and preview columns in
            // that order; any other value falls back to the preview string "11000".
            string permission="11000";
            switch (setPerType)
            {
                case 1:
                    permission = "11111";
                    break;
                case 2:
                    permission = "11001";
                    break;
                case 3:
                    permission = "10010";
                    break;
                case 4:
                    permission = "11000";
                    break;
            }
            return permission;
        }

        /// <summary>
        /// perList gives read, upload, delete and download in that order: 0 sets the flag, 1 clears
        /// it and any other value keeps it from oldPer; e.g. {0,1,0,1} gives "110001000".
        /// </summary>
        private string ConverPermission(List<int> perList, string oldPer)
        {
            string permission = "1";
            permission += perList[0] == 0 ? "1" : perList[0] == 1 ? "0" : this.GetPermission(MobileCloud.Constant.DataGridViewCompanyPermission.READ_INDEX, oldPer) ? "1" : "0";
            permission += "0";
            permission += perList[1] == 0 ? "1" : perList[1] == 1 ? "0" : this.GetPermission(MobileCloud.Constant.DataGridViewCompanyPermission.UPLOAD_INDEX, oldPer) ? "1" : "0";
            permission += "0";
            permission += perList[2] == 0 ? "1" : perList[2] == 1 ? "0" : this.GetPermission(MobileCloud.Constant.DataGridViewCompanyPermission.DELETE_INDEX, oldPer) ? "1" : "0";
            permission += perList[3] == 0 ? "1" : perList[3] == 1 ? "0" : this.GetPermission(MobileCloud.Constant.DataGridViewCompanyPermission.DOWNLOAD_INDEX, oldPer) ? "1" : "0";
            permission += "0";
            permission += "0";
            return permission;
        }

        /// <summary>
        /// 修改列表数据
        /// </summary>
        public void UpdateAllUserPermission(bool isSet, int setPerType)
        {
            // Applies one share level to every listed target, not just the current page, or
            // removes them all when isSet is false, then notifies the host once and shows the
            // first page.
            string permission = ConverPermission(setPerType);
            bool ifExist = false;
            /*选中用户列表或搜索结果全体成员修改权限*/
            if (isSet)
            {
                // A non-empty userList (search or selected-only view) is the target set and stays
                // paged; otherwise every user in mList or every group is targeted and the full
                // list is paged.
                if (userList.Count > 0)
                {
                    this.ifSearch = true;
                    for (int i = 0; i < userList.Count; i++)
                    {
                        ifExist = false;
                        // Existing entries get the new string; ids not yet in the list are added
                        // with the current treeType as type.
                        for (int j = 0; j < permissionList.Count; j++)
                        {
                            if (permissionList[j].targetId.Equals(userList[i].userId))
                            {
                                ifExist = true;
                                permissionList[j].permission = permission;
                                break;
                            }
                        }
                        if (!ifExist)
                        {
                            FileSharePermissionView tempPer = new FileSharePermissionView();
                            tempPer.targetId = userList[i].userId;
                            tempPer.permission = permission;
                            tempPer.name = userList[i].userName;
                            tempPer.type = treeType;
                            permissionList.Add(tempPer);
                        }
                    }
                }
                else
                {
                    this.ifSearch = false;
                    if (treeType == MobileCloud.Constant.TreeType.dutter)
                    {
                        for (int i = 0; i < mList.Count; i++)
                        {
                            ifExist = false;
                            for (int j = 0; j < permissionList.Count; j++)
                            {
                                if (permissionList[j].targetId.Equals(mList[i].userId))
                                {
                                    ifExist = true;
                                    permissionList[j].permission = permission;
                                    break;
                                }
                            }
                            if (!ifExist)
                            {
                                FileSharePermissionView tempPer = new FileSharePermissionView();
                                tempPer.targetId = mList[i].userId;
                                tempPer.permission = permission;
                                tempPer.name = mList[i].userName;
                                tempPer.type = MobileCloud.Constant.TreeType.dutter;
                                permissionList.Add(tempPer);
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < groupInfoList.Count; i++)
                        {
                            ifExist = false;
                            for (int j = 0; j < permissionList.Count; j++)
                            {
                                if (permissionList[j].targetId.Equals(groupInfoList[i].Id))
                                {
                                    ifExist = true;
                                    permissionList[j].permission = permission;
                                    break;
                                }
                            }
                            if (!ifExist)
                            {
                                FileSharePermissionView tempPer = new FileSharePermissionView();
                                tempPer.targetId = groupInfoList[i].Id;
                                tempPer.name = groupInfoList[i].Name;
                                tempPer.permission = permission;
                                tempPer.type = MobileCloud.Constant.TreeType.group;
                                permissionList.Add(tempPer);
                            }
                        }
                    }
                }
            }
            else
            {
                // Removal takes out the first matching entry per target, scanning backwards.
                if (userList.Count > 0)
                {
                    this.ifSearch = true;
                    for (int i = 0; i < userList.Count; i++)
                    {
                        for (int j = permissionList.Count - 1; j >= 0; j--)
                        {
                            if (permissionList[j].targetId.Equals(userList[i].userId))
                            {
                                ifExist = true;
                                permissionList.RemoveAt(j);
                                break;
                            }
                        }
                    }
                }
                else
                {
                    this.ifSearch = false;
                    if (treeType == MobileCloud.Constant.TreeType.dutter)
                    {
                        for (int i = 0; i < mList.Count; i++)
                        {
                            for (int j = permissionList.Count - 1; j >= 0; j--)
                            {
                                if (permissionList[j].targetId.Equals(mList[i].userId))
                                {
                                    permissionList.RemoveAt(j);
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < groupInfoList.Count; i++)
                        {
                            for (int j = permissionList.Count - 1; j >= 0; j--)
                            {
                                if (permissionList[j].targetId.Equals(groupInfoList[i].Id))
                                {
                                    permissionList.RemoveAt(j);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            // The host is told once after the whole batch, whether entries were added, changed or
            // removed.
            callback.ActionCallback(MobileCloud.Constant.CallConstant.SELECT_CHANGE_ACTION, new object[] { permissionList });
            //将权限的全选的ckeckbox清空
            isFirstPage = false;
            pageCurrent = 0;
            this.SetDGVData();
        }

        /// <summary>
        /// 批量设置某用户列表中的分享权限   (设置企业人员权限)
        /// </summary>
        /// <param name="isSet"></param>
        /// <param name="perList"></param>
        public void UpdateAllUserPermission(bool isSet, List<int> perList)
        {
            // Company-library form of the bulk update: existing entries are merged through
            // ConverPermission against their old string, and new ones against the base
            // "100000000".
            string permission = "";
            bool ifExist = false;
            /*选中用户列表或搜索结果全体成员修改权限*/
            if (isSet)
            {
                if (userList.Count > 0)
                {
                    this.ifSearch = true;
                    for (int i = 0; i < userList.Count; i++)
                    {
                        ifExist = false;
                        for (int j = 0; j < companyLibPermissionList.Count; j++)
                        {
                            if (companyLibPermissionList[j].userId.Equals(userList[i].userId))
                            {   
                                permission = this.ConverPermission(perList, companyLibPermissionList[j].permission);
                                ifExist = true;
                                companyLibPermissionList[j].permission = permission;
                                break;
                            }
                        }
                        if (!ifExist)
                        {
                            permission = this.ConverPermission(perList, "100000000");
                            CompanyLibPermission tempPer = new CompanyLibPermission();
                            tempPer.userId = userList[i].userId;
                            tempPer.permission = permission;
                            tempPer.userName = userList[i].userName;
                            tempPer.type = treeType;
                            companyLibPermissionList.Add(tempPer);
                        }
                    }
                }
                else
                {
                    this.ifSearch = false;
                    if (treeType == MobileCloud.Constant.TreeType.dutter)
                    {
                        for (int i = 0; i < mList.Count; i++)
                        {
                            ifExist = false;
                            for (int j = 0; j < companyLibPermissionList.Count; j++)
                            {
                                if (companyLibPermissionList[j].userId.Equals(mList[i].userId))
                                {
                                    permission = this.ConverPermission(perList, companyLibPermissionList[j].permission);
                                    ifExist = true;
                                    companyLibPermissionList[j].permission = permission;
                                    break;
                                }
                            }
                            if (!ifExist)
                            {
                                permission = this.ConverPermission(perList, "100000000");
                                CompanyLibPermission tempPer = new CompanyLibPermission();
                                tempPer.userId = mList[i].userId;
                                tempPer.permission = permission;
                                tempPer.userName = mList[i].userName;
                                tempPer.type = treeType;
                                companyLibPermissionList.Add(tempPer);
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < groupInfoList.Count; i++)
                        {
                            ifExist = false;
                            for (int j = 0; j < companyLibPermissionList.Count; j++)
                            {
                                if (companyLibPermissionList[j].userId.Equals(groupInfoList[i].Id))
                                {
                                    permission = this.ConverPermission(perList, companyLibPermissionList[j].permission);
                                    ifExist = true;
                                    companyLibPermissionList[j].permission = permission;
                                    break;
                                }
                            }
                            if (!ifExist)
                            {
                                permission = this.ConverPermission(perList, "100000000");
                                CompanyLibPermission tempPer = new CompanyLibPermission();
                                tempPer.userId = groupInfoList[i].Id;
                                tempPer.permission = permission;
                                tempPer.userName = groupInfoList[i].Name;
                                tempPer.type = treeType;
                                companyLibPermissionList.Add(tempPer);
                            }
                        }
                    }
                }
            }
            else
            {
                if (userList.Count > 0)
                {
                    this.ifSearch = true;
                    for (int i = 0; i < userList.Count; i++)
                    {
                        for (int j = companyLibPermissionList.Count - 1; j >= 0; j--)
                        {
                            if (companyLibPermissionList[j].userId.Equals(userList[i].userId))
                            {
                                ifExist = true;
                                companyLibPermissionList.RemoveAt(j);
                                break;
                            }
                        }
                    }
                }
                else
                {
                    this.ifSearch = false;
                    if (treeType == MobileCloud.Constant.TreeType.dutter)
                    {
                        for (int i = 0; i < mList.Count; i++)
                        {
                            for (int j = companyLibPermissionList.Count - 1; j >= 0; j--)
                            {
                                if (companyLibPermissionList[j].userId.Equals(mList[i].userId))
                                {
                                    companyLibPermissionList.RemoveAt(j);
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < groupInfoList.Count; i++)
                        {
                            for (int j = companyLibPermissionList.Count - 1; j >= 0; j--)
                            {
                                if (companyLibPermissionList[j].userId.Equals(groupInfoList[i].Id))
                                {
                                    companyLibPermissionList.RemoveAt(j);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            // One notification with the whole company list follows the batch, then the grid
            // returns to the first page.
            callback.ActionCallback(MobileCloud.Constant.CallConstant.SELECT_CHANGE_ACTION, new object[] { companyLibPermissionList });
            //将权限的全选的ckeckbox清空
            isFirstPage = false;
            pageCurrent = 0;
            this.SetDGVData();
        }
        
        /// <summary>
        /// 批量修改当前页面的权限
        /// </summary>
        /// <param name="setPerType"></param>
        public void UpdateCurrentPageUserPermission(int setPerType)
        {
            // Share columns start at 4 in the user layout and at 5 elsewhere, hence the bias; the
            // four are cleared and column 3+bias+setPerType ticked, so setPerType 1 to 4 selects
            // all, download, upload or preview.
            int bias = treeType == MobileCloud.Constant.TreeType.dutter ? 0 : 1;
            for (int i = 0; i < dgv.Rows.Count; i++)
            {
                // Only ticked cells are cleared, and each clear raises dgv_CellValueChanged, which
                // returns early for false values.
                if (dgv.Rows[i].Cells[4 + bias].Value != null && (bool)(dgv.Rows[i].Cells[4 + bias].Value))
                {
                    dgv.Rows[i].Cells[4 + bias].Value = false;
                }
                
                if (dgv.Rows[i].Cells[5 + bias].Value != null && (bool)(dgv.Rows[i].Cells[5 + bias].Value) )
                {
                    dgv.Rows[i].Cells[5 + bias].Value = false;
                }
                if (dgv.Rows[i].Cells[6 + bias].Value != null && (bool)(dgv.Rows[i].Cells[6 + bias].Value) )
                {
                    dgv.Rows[i].Cells[6 + bias].Value = false;
                }
                if (dgv.Rows[i].Cells[7 + bias].Value != null && (bool)(dgv.Rows[i].Cells[7 + bias].Value) )
                {
                    dgv.Rows[i].Cells[7 + bias].Value = false;
                }

                // Ticking the chosen cell raises dgv_CellValueChanged, which stores the matching
                // string and ticks the row, adding an entry when missing.
                dgv.Rows[i].Cells[3 + bias + setPerType].Value = true;
                dgv.EndEdit();
            }
        }

        /// <summary>
        /// 批量设置权限
        /// </summary>
        /// <param name="isSet"></param>
        /// <param name="setPerType"></param>
        public void UpdateAllDepPermission(bool isSet, int setPerType)
        {
            // Only when isSet is true do all type 2 share entries take the chosen level; in both
            // cases the grid reloads from the first page.
            string permission = this.ConverPermission(setPerType);
            if (isSet)
            {
                for (int i = 0; i < permissionList.Count; i++)
                {
                    if (permissionList[i].type == 2)
                    {
                        permissionList[i].permission = permission;
                    }
                }
            }
            pageCurrent = 0;
            this.SetDGVData();
        }

        /// <summary>
        /// Company variant: each type 2 entry is merged with perList against its own old string, so
        /// values other than 0 and 1 keep existing flags.
        /// </summary>
        public void UpdateAllDepPermission(bool isSet,List<int> perList)
        {
            string permission = "";
            if (isSet)
            {
                for (int i = 0; i < companyLibPermissionList.Count; i++)
                {
                    if (companyLibPermissionList[i].type == 2)
                    {
                        permission = this.ConverPermission(perList, companyLibPermissionList[i].permission);
                        companyLibPermissionList[i].permission = permission;
                    }
                }
            }
            pageCurrent = 0;
            this.SetDGVData();
        }

        /// <summary>
        /// 头部点击事件
        /// </summary>
        private void dgv_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Company mode: a permission column header toggles that column on the current page,
            // and the select-all header toggles all four on every row.
            if (callType == 4)
            {//企业库权限
                if ((treeType == MobileCloud.Constant.TreeType.branch && e.ColumnIndex > 5 && e.ColumnIndex < 10) || (treeType == MobileCloud.Constant.TreeType.group && e.ColumnIndex > 4 && e.ColumnIndex < 9) || (treeType == MobileCloud.Constant.TreeType.dutter && e.ColumnIndex > 3 && e.ColumnIndex < 8))
                {
                    UpdateCurrentPageCompanyPermission(e.ColumnIndex);
                }
                else if ((treeType == MobileCloud.Constant.TreeType.dutter && e.ColumnIndex == 8) || (treeType == MobileCloud.Constant.TreeType.group && e.ColumnIndex == 9) || (treeType == MobileCloud.Constant.TreeType.branch && e.ColumnIndex == 10))
                {//全选按钮
                    // Starts true so an empty page counts as fully ticked; the loop stops at the
                    // first row missing any permission.
                    bool isSelected = true;
                    for (int i = 0; i < dgv.Rows.Count; i++)
                    {
                        isSelected = IsAllTrue(i);
                        if (!isSelected) {
                            break;
                        }
                    }
                    // Every row gets the opposite of the combined state; each assignment raises
                    // dgv_CellValueChanged, which updates the select cell and the stored string.
                    for (int i = 0; i < dgv.Rows.Count; i++)
                    {
                        dgv.Rows[i].Cells["read"].Value = !isSelected;
                        dgv.Rows[i].Cells["upload"].Value = !isSelected;
                        dgv.Rows[i].Cells["delete"].Value = !isSelected;
                        dgv.Rows[i].Cells["download"].Value = !isSelected;
                    }
                }
            }else
            {
                // Share mode: the header offset turns the clicked column into a level from 1 to 4,
                // so UpdateCurrentPageUserPermission ticks that same column on every row.
                if (treeType == MobileCloud.Constant.TreeType.dutter && (e.ColumnIndex > 3 && e.ColumnIndex < 8))
                {
                    UpdateCurrentPageUserPermission(e.ColumnIndex - 3);
                }
                else if (treeType == MobileCloud.Constant.TreeType.group || treeType == MobileCloud.Constant.TreeType.branch)
                {
                    if ((e.ColumnIndex > 4 && e.ColumnIndex < 9))
                    {
                        UpdateCurrentPageUserPermission(e.ColumnIndex - 4);
                    }
                }
            }
        }

        /// <summary>
        /// 批量设置企业库权限
        /// </summary>
        private void UpdateCurrentPageCompanyPermission(int columnIndex)
        {
            // Toggles one column on the current page: if any row is unticked the whole column is
            // ticked, otherwise it is cleared; an empty page changes nothing.
            bool allExsit = true;
            for (int i = 0; i < dgv.Rows.Count; i++) {
                if (dgv.Rows[i].Cells[columnIndex].Value == null || !(bool)(dgv.Rows[i].Cells[columnIndex].Value)) {
                    allExsit = false;
                    break;
                }
            }
            //并非全部选中
            if (!allExsit)
            {
                for (int i = 0; i < dgv.Rows.Count; i++)
                {
                    dgv.Rows[i].Cells[columnIndex].Value = true;
                }
            }
            else
            {
                for (int i = 0; i < dgv.Rows.Count; i++)
                {
                    dgv.Rows[i].Cells[columnIndex].Value = false;
                }
            }
            // Commits the pending edit so the last changed cell reaches dgv_CellValueChanged.
            dgv.EndEdit();
        }

        /// <summary>
        /// CheckBox发生变化  操作第一列的全选框
        /// </summary>
        private void ckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Runs on a user click of the header box and only in user or group mode; it acts on
            // the rows of the current page only.
            if (treeType == MobileCloud.Constant.TreeType.dutter||treeType==MobileCloud.Constant.TreeType.group)
            {
                // Checked already holds the new state by the time Click is raised.
                bool isChanged = ckBox.Checked;
                for (int i = 0; i < dgv.Rows.Count; i++)
                {
                    string userId = dgv.Rows[i].Cells[1].Value.ToString();                   
                    if (callType == 0)
                    {                                           
                        // Share mode: rows being ticked get preview first, so the select change
                        // below creates entries with the "11000" string.
                        if (isChanged)
                        {
                            if (dgv.Rows[i].Cells[0].Value == null || !(bool)(dgv.Rows[i].Cells[0].Value))
                            {
                                dgv.Rows[i].Cells["all"].Value = false;
                                dgv.Rows[i].Cells["download"].Value = false;
                                dgv.Rows[i].Cells["upload"].Value = false;
                                dgv.Rows[i].Cells["preview"].Value = true;

                            }
                        }
                        // Unchecking clears the share cells and removes each row from selectList
                        // and permissionList here, notifying the host per removed entry.
                        if (!isChanged)
                        {
                            dgv.Rows[i].Cells["all"].Value = false;
                            dgv.Rows[i].Cells["download"].Value = false;
                            dgv.Rows[i].Cells["upload"].Value = false;
                            dgv.Rows[i].Cells["preview"].Value = false;
                            for (int j = selectList.Count - 1; j >= 0; j--)
                            {
                                if (selectList[j].userId.Equals(userId))
                                {
                                    selectList.RemoveAt(j);
                                    break;
                                }
                            }
                            for (int j = permissionList.Count - 1; j >= 0; j--)
                            {
                                if (permissionList[j].targetId.Equals(userId))
                                {
                                    permissionList.RemoveAt(j);
                                    callback.ActionCallback(MobileCloud.Constant.CallConstant.SELECT_CHANGE_ACTION, new object[] { permissionList });
                                    break;
                                }
                            }
                        }
                    }
                    // Company mode mirrors the share branch with read in place of preview, giving
                    // new entries "110000000".
                    if (callType == 4) {                       
                        if (isChanged)
                        {
                            if (dgv.Rows[i].Cells[0].Value == null || !(bool)(dgv.Rows[i].Cells[0].Value))
                            {
                                dgv.Rows[i].Cells["read"].Value = true;
                                dgv.Rows[i].Cells["upload"].Value = false;
                                dgv.Rows[i].Cells["delete"].Value = false;
                                dgv.Rows[i].Cells["download"].Value = false;
                            }
                        }
                        if (!isChanged)
                        {
                            dgv.Rows[i].Cells["read"].Value = false;
                            dgv.Rows[i].Cells["upload"].Value = false;
                            dgv.Rows[i].Cells["delete"].Value = false;
                            dgv.Rows[i].Cells["download"].Value = false;
                            for (int j = selectList.Count - 1; j >= 0; j--)
                            {
                                if (selectList[j].userId.Equals(userId))
                                {
                                    selectList.RemoveAt(j);
                                    break;
                                }
                            }
                            for (int j = companyLibPermissionList.Count - 1; j >= 0; j--)
                            {
                                if (companyLibPermissionList[j].userId.Equals(userId))
                                {
                                    companyLibPermissionList.RemoveAt(j);
                                    callback.ActionCallback(MobileCloud.Constant.CallConstant.SELECT_CHANGE_ACTION, new object[] { companyLibPermissionList });
                                    break;
                                }
                            }
                        }
                    }
                    // Setting the select cell last lets dgv_CellValueChanged see the permission
                    // cells already set when it builds or removes entries.
                    dgv.Rows[i].Cells["isSelect"].Value = isChanged;
                }
                dgv.EndEdit();
            }
        }

        /// <summary>
        /// 获取某项权限状态
        /// </summary>
        /// <param name="index"></param>
        /// <param name="permission"></param>
        /// <returns></returns>
        private bool GetPermission(int index, string permission) 
        {
            // Returns false for a null or empty string, any length other than 9, or an index
            // outside 0 to 8; otherwise true only when that character is "1".
            if (string.IsNullOrEmpty(permission) || permission.Length != 9 || (index < 0 || index >= 9))
            {
                return false;
            }
            else {
                if (permission.Substring(index, 1).Equals("1")) {
                    return true;
                }
            }
            return false;
        }

        private void toolStripTextBox1_Validating(object sender, CancelEventArgs e)
        {
            int page;
            // Warns for non-numeric, non-positive or values above pageCount+1; e.Cancel stays
            // false, so focus still moves on after the message.
            if (!int.TryParse(toolStripTextBox1.Text, out page) || page <= 0 || page > pageCount + 1) {
                MyMessageBox.Show(null, "请输入有效页码！", "Norsarel CloudStor", MyMessageBoxIcon.Question, MyMessageBoxButtons.OK);
            }
        }
    }
}
