using System.Drawing;
using System.Windows.Forms;
using BrightIdeasSoftware;
using CCWin.SkinControl;
using GalroFen;
using GalroFen.ComView;
using MobileCloud;

namespace ImClient
{
    partial class FrmMain
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timHide = new Timer(this.components);
            this.notice = new Timer(this.components);
            this.message = new Timer(this.components);
            this.toolShow = new ToolTip(this.components);
            this.tuopan = new NotifyIcon(this.components);
            this.skinContextMenuStrip1 = new SkinContextMenuStrip();
            this.toolQQShow = new ToolStripMenuItem();
            this.toolStripSeparator7 = new ToolStripSeparator();
            this.toolExit = new ToolStripMenuItem();
            this.titleText = new Label();
            this.userName = new Label();
            this.pictureBox1 = new CirclePictureBox();
            this.offline_tip = new Label();
            this.skinPanelSearch = new SkinPanel();
            this.skinAlphaWaterTextBox1 = new WaterTextBox();
            this.skinButton1 = new SkinButton();
            this.skinTabControl = new SkinTabControl();
            this.tabSyncFile = new TabPage();
            this.syncFileListView = new SyncFileListView();
            this.tabInfo = new TabPage();
            this.noticeListViewNew1 = new NoticeListViewNew();
            this.tabIM = new TabPage();
            this.skinTabControlIM = new SkinTabControl();
            this.tabPageMember = new TabPage();
            this.tv_colleague = new BaseTreeView();
            this.imageList = new ImageList(this.components);
            this.tabPageGroup = new TabPage();
            this.chatListBox1 = new ChatListBox();
            this.skinToolStrip4 = new SkinToolStrip();
            this.toolStripButton21 = new ToolStripButton();
            this.disGroupMenu = new SkinContextMenuStrip();
            this.sendMsgItem = new ToolStripMenuItem();
            this.viewMsgItem = new ToolStripMenuItem();
            this.modifyDisGroupItem = new ToolStripMenuItem();
            this.renameDisGroupItem = new ToolStripMenuItem();
            this.exitDisGroupItem = new ToolStripMenuItem();
            this.dismissDisGroupItem = new ToolStripMenuItem();
            this.listView1 = new ListView();
            this.fileFastObjectListView = new FastObjectListView();
            this.fastnamecolumn = new OLVColumn();
            this.fastpathcolumn = new OLVColumn();
            this.fasttypecolumn = new OLVColumn();
            this.skinToolStrip2 = new SkinToolStrip();
            this.toolCloudFile = new ToolStripButton();
            this.toolFileLink = new ToolStripButton();
            this.toolSafeFile = new ToolStripButton();
            this.toolTransfer = new ToolStripButton();
            this.toolGroupManage = new ToolStripButton();
            this.toolNotice = new ToolStripButton();
            this.toolMyBackup = new ToolStripButton();
            this.toolRecycleBin = new ToolStripButton();
            this.toolCooperation = new ToolStripButton();
            this.toolEnterpriseFile = new ToolStripButton();
            this.toolStripManager = new ToolStripButton();
            this.FileContextMenuStrip = new SkinContextMenuStrip();
            this.tool_linkShare = new ToolStripMenuItem();
            this.tool_shareManager = new ToolStripMenuItem();
            this.tool_ftp = new ToolStripMenuItem();
            this.tool_receiveFile = new ToolStripMenuItem();
            this.tool_FileManager = new ToolStripMenuItem();
            this.toolFilechansfer = new ToolStripMenuItem();
            this.systemSetting = new ContextMenuStrip(this.components);
            this.toolOpenWeb = new ToolStripMenuItem();
            this.toolSetting = new ToolStripMenuItem();
            ToolStripMenuItem toolCheckUpdate = new ToolStripMenuItem();
            this.toolReconnectSep = new ToolStripSeparator();
            this.toolReconnect = new ToolStripMenuItem();
            this.changeUser = new ToolStripMenuItem();
            this.toolStripMenuItem2 = new ToolStripMenuItem();
            this.skinContextMenuStrip2 = new SkinContextMenuStrip();
            this.sendMessageToolStripMenuItem = new ToolStripMenuItem();
            this.modifyGroupToolStripMenuItem = new ToolStripMenuItem();
            this.RenameToolStripMenuItem = new ToolStripMenuItem();
            this.exitGroupToolStripMenuItem = new ToolStripMenuItem();
            this.dismissGroupToolStripMenuItem = new ToolStripMenuItem();
            this.applyGroupToolStripMenuItem = new ToolStripMenuItem();
            this.labelPause = new Label();
            this.labelSyncIcon = new Label();
            this.labelStatus = new Label();
            this.SuspendLayout();
            // 
            // timers
            // 
            this.timHide.Interval = 200;
            this.timHide.Tick += new System.EventHandler(this.timHide_Tick);
            this.notice.Interval = 60000;
            this.notice.Tick += new System.EventHandler(this.notice_Tick);
            this.message.Interval = 500;
            this.message.Tick += new System.EventHandler(this.message_Tick);
            // 
            // tuopan
            // 
            this.tuopan.ContextMenuStrip = this.skinContextMenuStrip1;
            this.tuopan.Icon = (Icon)resources.GetObject("tuopan.Icon");
            this.tuopan.Visible = true;
            this.tuopan.MouseDoubleClick += new MouseEventHandler(this.tuopan_MouseDoubleClick);
            this.tuopan.MouseMove += new MouseEventHandler(this.tuopan_MouseMove);
            this.toolQQShow.Text = "打开主面板";
            this.toolQQShow.Click += new System.EventHandler(this.toolQQShow_Click);
            this.toolExit.Text = "退出";
            this.toolExit.Click += new System.EventHandler(this.toolExit_Click);
            this.skinContextMenuStrip1.Items.AddRange(new ToolStripItem[] { this.toolQQShow, this.toolStripSeparator7, this.toolExit });
            // 
            // head
            // 
            this.pictureBox1.Location = new Point(10, 36);
            this.pictureBox1.Size = new Size(50, 50);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
            this.titleText.BackColor = Color.Transparent;
            this.titleText.Location = new Point(6, 6);
            this.titleText.Size = new Size(180, 20);
            this.userName.BackColor = Color.Transparent;
            this.userName.Font = new Font("微软雅黑", 10.5F);
            this.userName.Location = new Point(70, 46);
            this.userName.Size = new Size(200, 24);
            this.offline_tip.BackColor = Color.FromArgb(255, 240, 200);
            this.offline_tip.Location = new Point(0, 92);
            this.offline_tip.Size = new Size(280, 20);
            this.offline_tip.Text = "您已离线，正在重新连接…";
            this.offline_tip.TextAlign = ContentAlignment.MiddleCenter;
            this.offline_tip.Visible = false;
            // 
            // search
            // 
            this.skinPanelSearch.BackColor = Color.White;
            this.skinPanelSearch.Location = new Point(0, 112);
            this.skinPanelSearch.Size = new Size(280, 28);
            this.skinAlphaWaterTextBox1.BorderStyle = BorderStyle.None;
            this.skinAlphaWaterTextBox1.Location = new Point(6, 6);
            this.skinAlphaWaterTextBox1.Size = new Size(240, 18);
            this.skinAlphaWaterTextBox1.WaterText = "搜索:本地同步文件";
            this.skinAlphaWaterTextBox1.TextChanged += new System.EventHandler(this.skinAlphaWaterTextBox1_TextChanged);
            this.skinButton1.Image = global::ImClient.Properties.Resources.search;
            this.skinButton1.Location = new Point(252, 4);
            this.skinButton1.Size = new Size(20, 20);
            this.skinButton1.Click += new System.EventHandler(this.skinButton1_Click);
            this.skinPanelSearch.Controls.Add(this.skinAlphaWaterTextBox1);
            this.skinPanelSearch.Controls.Add(this.skinButton1);
            // 
            // imageList (组织树图标 0-6)
            // 
            this.imageList.ColorDepth = ColorDepth.Depth32Bit;
            this.imageList.ImageSize = new Size(16, 16);
            for (int i = 0; i < 7; i++)
            {
                this.imageList.Images.Add(new Bitmap(16, 16));
            }
            // 
            // tabs
            // 
            this.skinTabControl.Location = new Point(0, 140);
            this.skinTabControl.Size = new Size(280, 430);
            this.skinTabControl.ItemSize = new Size(90, 30);
            this.skinTabControl.SizeMode = TabSizeMode.Fixed;
            this.skinTabControl.SelectedIndexChanged += new System.EventHandler(this.skinTabControl1_SelectedIndexChanged);
            this.tabSyncFile.Text = "同步";
            this.syncFileListView.Dock = DockStyle.Fill;
            this.tabSyncFile.Controls.Add(this.syncFileListView);
            this.tabInfo.Text = "消息";
            this.noticeListViewNew1.Dock = DockStyle.Fill;
            this.tabInfo.Controls.Add(this.noticeListViewNew1);
            this.tabIM.Text = "联系人";
            this.skinTabControlIM.Dock = DockStyle.Fill;
            this.skinTabControlIM.ItemSize = new Size(130, 26);
            this.skinTabControlIM.SizeMode = TabSizeMode.Fixed;
            this.skinTabControlIM.SelectedIndexChanged += new System.EventHandler(this.skinTabControlIM_SelectedIndexChanged);
            this.tabPageMember.Text = "同事";
            this.tv_colleague.Dock = DockStyle.Fill;
            this.tv_colleague.ImageList = this.imageList;
            this.tv_colleague.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(this.tv_colleague_NodeMouseDoubleClick);
            this.tv_colleague.MouseDown += new MouseEventHandler(this.tv_colleague_MouseDown);
            this.tabPageMember.Controls.Add(this.tv_colleague);
            this.tabPageGroup.Text = "群组";
            this.chatListBox1.Dock = DockStyle.Fill;
            this.chatListBox1.ContextMenuStrip = this.disGroupMenu;
            this.chatListBox1.DoubleClickSubItem += new ChatListBox.ChatListEventHandler(this.chatListBox1_DoubleClickSubItem);
            this.toolStripButton21.Text = "创建群组";
            this.toolStripButton21.Click += new System.EventHandler(this.toolStripButton21_Click);
            this.skinToolStrip4.Dock = DockStyle.Bottom;
            this.skinToolStrip4.Items.Add(this.toolStripButton21);
            this.tabPageGroup.Controls.Add(this.chatListBox1);
            this.tabPageGroup.Controls.Add(this.skinToolStrip4);
            this.skinTabControlIM.Controls.Add(this.tabPageMember);
            this.skinTabControlIM.Controls.Add(this.tabPageGroup);
            this.tabIM.Controls.Add(this.skinTabControlIM);
            this.skinTabControl.Controls.Add(this.tabSyncFile);
            this.skinTabControl.Controls.Add(this.tabInfo);
            this.skinTabControl.Controls.Add(this.tabIM);
            // 
            // disGroupMenu
            // 
            this.sendMsgItem.Text = "发送消息";
            this.sendMsgItem.Click += new System.EventHandler(this.sendMsgItem_Click);
            this.viewMsgItem.Text = "查看消息记录";
            this.viewMsgItem.Click += new System.EventHandler(this.viewMsgItem_Click);
            this.modifyDisGroupItem.Text = "修改成员";
            this.modifyDisGroupItem.Click += new System.EventHandler(this.modifyDisGroupItem_Click);
            this.renameDisGroupItem.Text = "修改名称";
            this.renameDisGroupItem.Click += new System.EventHandler(this.renameDisGroupItem_Click);
            this.exitDisGroupItem.Text = "退出群组";
            this.exitDisGroupItem.Click += new System.EventHandler(this.exitDisGroupItem_Click);
            this.dismissDisGroupItem.Text = "解散群组";
            this.dismissDisGroupItem.Click += new System.EventHandler(this.dismissDisGroupItem_Click);
            this.disGroupMenu.Items.AddRange(new ToolStripItem[] { this.sendMsgItem, this.viewMsgItem, this.modifyDisGroupItem, this.renameDisGroupItem, this.exitDisGroupItem, this.dismissDisGroupItem });
            this.disGroupMenu.VisibleChanged += new System.EventHandler(this.disGroupMenu_VisibleChanged);
            // 
            // search results
            // 
            this.listView1.Location = new Point(0, 140);
            this.listView1.Size = new Size(280, 430);
            this.listView1.View = View.Tile;
            this.listView1.TileSize = new Size(260, 30);
            this.listView1.LargeImageList = this.imageList;
            this.listView1.SmallImageList = this.imageList;
            this.listView1.Visible = false;
            this.listView1.DoubleClick += new System.EventHandler(this.listView1_DoubleClick);
            this.fastnamecolumn.AspectName = "Name";
            this.fastnamecolumn.Text = "名称";
            this.fastnamecolumn.Width = 100;
            this.fastpathcolumn.AspectName = "Path";
            this.fastpathcolumn.Text = "路径";
            this.fastpathcolumn.Width = 120;
            this.fasttypecolumn.AspectName = "Type";
            this.fasttypecolumn.Text = "类型";
            this.fasttypecolumn.Width = 50;
            this.fileFastObjectListView.Columns.AddRange(new ColumnHeader[] { this.fastnamecolumn, this.fastpathcolumn, this.fasttypecolumn });
            this.fileFastObjectListView.FullRowSelect = true;
            this.fileFastObjectListView.View = View.Details;
            this.fileFastObjectListView.Location = new Point(0, 140);
            this.fileFastObjectListView.Size = new Size(280, 430);
            this.fileFastObjectListView.Visible = false;
            this.fileFastObjectListView.DoubleClick += new System.EventHandler(this.fileFastObjectListView_DoubleClick);
            // 
            // skinToolStrip2 (云盘快捷入口)
            // 
            this.toolCloudFile.Text = "个人文件";
            this.toolCloudFile.Click += new System.EventHandler(this.toolCloudFile_Click);
            this.toolFileLink.Text = "文件外链";
            this.toolFileLink.Click += new System.EventHandler(this.toolFileLink_Click);
            this.toolSafeFile.Text = "安全文件柜";
            this.toolSafeFile.Click += new System.EventHandler(this.toolSafeFile_Click);
            this.toolTransfer.Text = "文件传输";
            this.toolTransfer.Click += new System.EventHandler(this.toolTransfer_Click);
            this.toolGroupManage.Text = "群组管理";
            this.toolGroupManage.Click += new System.EventHandler(this.toolGroupManage_Click);
            this.toolNotice.Text = "通知";
            this.toolNotice.Click += new System.EventHandler(this.toolNotice_Click);
            this.toolMyBackup.Text = "我的备份";
            this.toolMyBackup.Click += new System.EventHandler(this.toolMyBackup_Click);
            this.toolRecycleBin.Text = "回收站";
            this.toolRecycleBin.Click += new System.EventHandler(this.toolRecycleBin_Click);
            this.toolCooperation.Text = "协作撰文";
            this.toolCooperation.Click += new System.EventHandler(this.toolCooperation_Click);
            this.toolEnterpriseFile.Text = "企业文库";
            this.toolEnterpriseFile.Click += new System.EventHandler(this.toolEnterpriseFile_Click);
            this.toolStripManager.Text = "项目管理";
            this.toolStripManager.Click += new System.EventHandler(this.toolStripManager_Click);
            this.skinToolStrip2.Dock = DockStyle.None;
            this.skinToolStrip2.Location = new Point(0, 572);
            this.skinToolStrip2.Size = new Size(280, 30);
            this.skinToolStrip2.Items.AddRange(new ToolStripItem[] { this.toolCloudFile, this.toolFileLink, this.toolSafeFile, this.toolTransfer, this.toolGroupManage, this.toolNotice, this.toolMyBackup, this.toolRecycleBin, this.toolCooperation, this.toolEnterpriseFile, this.toolStripManager });
            this.skinToolStrip2.MouseEnter += new System.EventHandler(this.skinToolStrip2_MouseEnter);
            this.tool_linkShare.Text = "外链分享";
            this.tool_linkShare.Click += new System.EventHandler(this.toolFileLink_Click);
            this.tool_shareManager.Text = "分享管理";
            this.tool_shareManager.Click += new System.EventHandler(this.toolShareCenter_Click);
            this.tool_ftp.Text = "文件快传";
            this.tool_ftp.Click += new System.EventHandler(this.tool_ftp_Click);
            this.tool_receiveFile.Text = "我收到的文件";
            this.tool_receiveFile.Click += new System.EventHandler(this.tool_receiveFile_Click);
            this.tool_FileManager.Text = "传输管理";
            this.tool_FileManager.Click += new System.EventHandler(this.tool_FileManager_Click);
            this.toolFilechansfer.Text = "文件传输";
            this.FileContextMenuStrip.Items.AddRange(new ToolStripItem[] { this.tool_linkShare, this.tool_shareManager, this.tool_ftp, this.tool_receiveFile, this.tool_FileManager });
            // 
            // systemSetting (标题栏设置按钮)
            // 
            this.toolOpenWeb.Text = "打开网页版";
            this.toolOpenWeb.Click += new System.EventHandler(this.toolOpenWeb_Click);
            this.toolSetting.Text = "设置";
            this.toolSetting.Click += new System.EventHandler(this.toolSetting_Click);
            toolCheckUpdate.Text = "检查更新";
            toolCheckUpdate.Click += new System.EventHandler(this.toolCheckUpdate_Click);
            this.toolReconnect.Text = "重新连接";
            this.toolReconnect.Click += new System.EventHandler(this.toolReconnect_Click);
            this.changeUser.Text = "切换用户";
            this.changeUser.Click += new System.EventHandler(this.changeUser_Click);
            this.toolStripMenuItem2.Text = "退出";
            this.toolStripMenuItem2.Click += new System.EventHandler(this.toolStripMenuItem2_Click);
            this.systemSetting.Items.AddRange(new ToolStripItem[] { this.toolOpenWeb, this.toolSetting, toolCheckUpdate, this.toolReconnectSep, this.toolReconnect, this.changeUser, this.toolStripMenuItem2 });
            // 
            // skinContextMenuStrip2 (搜索结果中的群组)
            // 
            this.sendMessageToolStripMenuItem.Text = "发送消息";
            this.modifyGroupToolStripMenuItem.Text = "修改成员";
            this.RenameToolStripMenuItem.Text = "修改名称";
            this.exitGroupToolStripMenuItem.Text = "退出群组";
            this.dismissGroupToolStripMenuItem.Text = "解散群组";
            this.applyGroupToolStripMenuItem.Text = "申请加入";
            this.skinContextMenuStrip2.Items.AddRange(new ToolStripItem[] { this.sendMessageToolStripMenuItem, this.modifyGroupToolStripMenuItem, this.RenameToolStripMenuItem, this.exitGroupToolStripMenuItem, this.dismissGroupToolStripMenuItem, this.applyGroupToolStripMenuItem });
            // 
            // status line
            // 
            this.labelSyncIcon.Image = global::ImClient.Properties.Resources.syncComplete;
            this.labelSyncIcon.Size = new Size(18, 18);
            this.labelStatus.AutoSize = true;
            this.labelStatus.BackColor = Color.Transparent;
            this.labelStatus.Text = "同步已完成";
            this.labelPause.AutoSize = true;
            this.labelPause.BackColor = Color.Transparent;
            this.labelPause.Cursor = Cursors.Hand;
            this.labelPause.Text = "暂停";
            this.labelPause.Click += new System.EventHandler(this.labelPause_Click);
            // 
            // FrmMain
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(235, 242, 249);
            this.ClientSize = new Size(280, 640);
            this.CloseDownBack = global::ImClient.Properties.Resources.closeDownBack;
            this.CloseMouseBack = global::ImClient.Properties.Resources.closeMouseBack;
            this.CloseNormlBack = global::ImClient.Properties.Resources.closeNormlBack;
            this.MiniDownBack = global::ImClient.Properties.Resources.miniDownBack;
            this.MiniMouseBack = global::ImClient.Properties.Resources.miniMouseBack;
            this.MiniNormlBack = global::ImClient.Properties.Resources.miniNormlBack;
            this.SysBottomDown = global::ImClient.Properties.Resources.sysButtonDown;
            this.SysBottomMouse = global::ImClient.Properties.Resources.sysButtonMouse;
            this.SysBottomNorml = global::ImClient.Properties.Resources.sysButtonNorml;
            this.SysBottomToolTip = "设置";
            this.SysBottomVisibale = true;
            this.Controls.Add(this.titleText);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.userName);
            this.Controls.Add(this.offline_tip);
            this.Controls.Add(this.skinPanelSearch);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.fileFastObjectListView);
            this.Controls.Add(this.skinTabControl);
            this.Controls.Add(this.skinToolStrip2);
            this.Controls.Add(this.labelSyncIcon);
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.labelPause);
            this.Icon = (Icon)resources.GetObject("tuopan.Icon");
            this.MaximizeBox = false;
            this.MinimumSize = new Size(280, 640);
            this.Name = "FrmMain";
            this.ShowInTaskbar = true;
            this.StartPosition = FormStartPosition.Manual;
            this.SysBottomClick += new CCWin.CCSkinMain.SysBottomEventHandler(this.FrmMain_SysBottomClick);
            this.Load += new System.EventHandler(this.FormCSharpWinDemo_Load);
            this.FormClosed += new FormClosedEventHandler(this.FrmMain_FormClosed);
            this.Paint += new PaintEventHandler(this.FrmMain_Paint);
            this.Resize += new System.EventHandler(this.FrmMain_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
