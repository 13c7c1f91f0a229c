/*
 * Runs the main window: a skinned form holding one file list, several alternative content panels,
 * a top tool bar of workspaces, and the context menus and drag and drop that act on listed files.
 * Nearly every user action becomes a numbered Program.MainController.DoAction call. The current
 * workspace from Program.MainController.CurrentWorkspace decides which call, menu or column layout
 * applies. The constructor builds the designer controls, adds the extra panels and registers them
 * in contentViewList, whose order ChangeContentView relies on. Dragging files out works through a
 * placeholder temp file and static FileSystemWatchers that report where it landed, while copy and
 * paste inside the list uses a second placeholder on the clipboard. Sort choices and view modes
 * are kept in step with the menu bar by mirroring or resetting its sort state after most actions.
 */
using CCWin;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Web;
using System.Windows.Forms;
using ControlExs;

namespace MobileCloud
{
    public class CloudMainForm : CCSkinMain
    {
        /// <summary>
        /// File-name prefix of the placeholder .tmp file offered during a drag out of the list. The
        /// watchers filter on it, and fileListView_DragDrop uses it to spot a drag that started in
        /// this same list.
        /// </summary>
        internal const string DRAG_SOURCE_PREFIX = "__DragNDrop__Temp__";
        /// <summary>
        /// Marker placed in the name of the placeholder .caj file that Ctrl+C puts on the
        /// clipboard. getpasteFlag looks for it to tell a copy made in this list from files copied
        /// elsewhere.
        /// </summary>
        internal const string Copy_FromListView = "_ListViewPaste_Temp";

        private bool hasDispose;

        private MobileCloud.Notice.NoticeForm noticeform;

        /// <summary>
        /// Created on first read and kept afterwards. CloudMainForm_Move reads the backing field
        /// directly, so it only repositions a notice form that already exists through this getter
        /// or the setter.
        /// </summary>
        public MobileCloud.Notice.NoticeForm Noticeform
        {
            get
            {
                if (noticeform == null)
                {
                    noticeform = new MobileCloud.Notice.NoticeForm();
                }
                return noticeform;
            }
            set
            {
                noticeform = value;
            }
        }

        [DllImport("user32.dll")]      
        extern static IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        public static extern IntPtr GetActiveWindow();

        /// <summary>
        /// Panels that share the content area. ChangeContentView casts a ContentView value to int
        /// and uses it as an index here, so the Add order in the constructor must match the enum's
        /// values.
        /// </summary>
        private List<Control> contentViewList = new List<Control>();

        /// <summary>
        /// Folder where the dragged placeholder file appeared. OnFileDropPathFound sets it from a
        /// FileSystemWatcher callback, and fileListView_ItemDrag reads it once DoDragDrop returns.
        /// It is reset to an empty string at the start of every drag.
        /// </summary>
        public static string dropPath;

        
        private Com.SafeboxPassword safeboxPassword1;

      
        /// <summary>
        /// Last mouse position over the list, updated by fileListView_MouseMove and used to place
        /// the blank-area menu when it is opened with Shift+F10.
        /// </summary>
        private int xpos;
        private int ypos;

        /// <summary>
        /// Table of FileSystemWatchers keyed "file_watcher0", "file_watcher1" and so on. Null means
        /// none are active, and CreateFileWatchers builds a new set only while it is null.
        /// </summary>
        public static System.Collections.Hashtable watchers = null;
        /// <summary>
        /// Full path of the last placeholder written for Ctrl+C, inside the temp folder.
        /// </summary>
        private static string dragItemPasteFileName = string.Empty;

        /// <summary>
        /// Text of the first selected item at mouse down. A non-null value marks a drag candidate;
        /// OnFileDropPathFound and ClearDragData set it back to null.
        /// </summary>
        internal static object objDragItem;

      
      
        /// <summary>
        /// Set by a left mouse down with a selection and cleared by ClearDragData.
        /// fileListView_ItemDrag starts a drag only while it is true.
        /// </summary>
        private bool itemDragStart;
        /// <summary>
        /// Placeholder path of the drag in progress. It holds DRAG_SOURCE_PREFIX from just before
        /// DoDragDrop until ClearDragData, which is how fileListView_DragDrop recognises a drop
        /// coming from this list.
        /// </summary>
        private string dragItemTempFileName = string.Empty;

        private NoticeListView noticeListView;
        private SearchResultView searchResultView;
        private MobileCloud.Cooperation.CpListView cpListView;

        private MobileCloud.EnterpriseLibrary.EpLibListView epLibListView;
        private MobileCloud.EnterpriseLibrary.EpLibManageView epLibManageView;
        private NoticeContentView noticeContentView;
        private Com.SearchSetting searchSetting;
        

        
        /// <summary>
        /// The order matters here. InitializeComponent creates fileListViewPanel and the other
        /// designer controls, and InitContentView creates the remaining panels. Only then can
        /// contentViewList be filled and ChangeContentView index into it.
        /// </summary>
        public CloudMainForm()
        {
            InitializeComponent();   
            
            InitContentView();

            this.Text = "晨星企业云盘";

            SetStyles();         

            // Registered in the same order as the ContentView values, so the file list panel is
            // index 0, which ChangeContentView tests for.
            contentViewList.Add(fileListViewPanel);
            contentViewList.Add(safeboxPassword1);
            contentViewList.Add(noticeListView);
            contentViewList.Add(noticeContentView);
            contentViewList.Add(searchResultView);
            contentViewList.Add(cpListView);
            contentViewList.Add(epLibListView);
            contentViewList.Add(epLibManageView);

            // Program.MainController may not exist yet at this point, which is why
            // ChangeContentView checks it for null before using workspace state.
            ChangeContentView(ContentView.FILE_LIST_VIEW);          
            AddListener();
            AddImageList();
        }

        #region 初始化
        /// <summary>
        /// Creates the panels that are not in the designer and stacks them in panel_content. Their
        /// locations and sizes are only starting values, because ChangeContentView docks the panel
        /// it shows to Fill and hides the rest.
        /// </summary>
        private void InitContentView()
        {
            epLibManageView = new EnterpriseLibrary.EpLibManageView();
            epLibListView = new EnterpriseLibrary.EpLibListView();

            cpListView = new MobileCloud.Cooperation.CpListView();

            this.searchResultView = new SearchResultView();
            this.noticeContentView = new NoticeContentView();
            this.noticeListView = new NoticeListView();
            this.safeboxPassword1 = new Com.SafeboxPassword();
            this.safeboxPassword1.BackColor = System.Drawing.Color.White;
            this.safeboxPassword1.Location = new System.Drawing.Point(307, 243);
            this.safeboxPassword1.Name = "safeboxPassword1";
            this.safeboxPassword1.Size = new System.Drawing.Size(127, 99);
            this.safeboxPassword1.TabIndex = 2;
            this.safeboxPassword1.Visible = false;
            
            this.epLibManageView.BackColor = System.Drawing.Color.White;
            this.epLibManageView.Location = new System.Drawing.Point(604, 174);
            this.epLibManageView.Name = "epLibManageView";
            this.epLibManageView.Padding = new System.Windows.Forms.Padding(0, 30, 0, 0);
            this.epLibManageView.Size = new System.Drawing.Size(145, 97);
            this.epLibManageView.TabIndex = 8;
            
            this.epLibListView.BackColor = System.Drawing.Color.White;
            this.epLibListView.Location = new System.Drawing.Point(450, 187);
            this.epLibListView.Name = "epLibListView";
            this.epLibListView.Size = new System.Drawing.Size(112, 70);
            this.epLibListView.TabIndex = 7;

            
            this.cpListView.Location = new System.Drawing.Point(542, 411);
            this.cpListView.Name = "cpListView";
            this.cpListView.Size = new System.Drawing.Size(127, 99);
            this.cpListView.TabIndex = 6;

            
            this.searchResultView.BackColor = System.Drawing.Color.White;
            this.searchResultView.Location = new System.Drawing.Point(106, 122);
            this.searchResultView.Name = "searchResultView";
            this.searchResultView.Size = new System.Drawing.Size(127, 99);
            this.searchResultView.TabIndex = 5;
            
            this.noticeContentView.BackColor = System.Drawing.Color.White;
            this.noticeContentView.ForeColor = System.Drawing.Color.White;
            this.noticeContentView.Location = new System.Drawing.Point(106, 227);
            this.noticeContentView.Name = "noticeContentView";
            this.noticeContentView.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.noticeContentView.Size = new System.Drawing.Size(127, 104);
            this.noticeContentView.TabIndex = 4;
            this.noticeContentView.Visible = false;
            this.noticeListView.AutoScroll = true;
            this.noticeListView.BackColor = System.Drawing.Color.White;
            this.noticeListView.Location = new System.Drawing.Point(255, 122);
            this.noticeListView.Name = "noticeListView";
            this.noticeListView.Size = new System.Drawing.Size(127, 99);
            this.noticeListView.TabIndex = 3;
            this.noticeListView.Visible = false;
            // Button that collapses or expands the detail column of the file list panel.
            // SetEplibDetailPanel positions it and swaps its image and tooltip, and it stays
            // hidden until ChangeContentView shows it for the enterprise library list.
            btn_showhide = new System.Windows.Forms.PictureBox();
            this.btn_showhide.BackColor = System.Drawing.Color.Transparent;
            this.btn_showhide.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_showhide.BackgroundImage = global::MobileCloud.Properties.Resources.eplibin;
            this.btn_showhide.Location = new System.Drawing.Point(874, 224);
            this.btn_showhide.Name = "btn_back";
            this.btn_showhide.Size = new System.Drawing.Size(12, 48);
            this.toolTipMain.SetToolTip(this.btn_showhide, "收起文库详情");
            this.btn_showhide.Click += new System.EventHandler(this.btn_showhide_Click);
            btn_showhide.Visible = false;
            this.panel_content.Controls.Add(this.btn_showhide);
            this.panel_content.Controls.Add(this.epLibManageView);
            this.panel_content.Controls.Add(this.epLibListView);
            this.panel_content.Controls.Add(this.cpListView);
            this.panel_content.Controls.Add(this.searchResultView);
            this.panel_content.Controls.Add(this.noticeContentView);
            this.panel_content.Controls.Add(this.noticeListView);
            this.panel_content.Controls.Add(this.safeboxPassword1);

            // The search settings box sits directly on the form rather than in panel_content. It
            // starts hidden and off-screen at y = -250, and ShowSearchSetting or
            // CloudMainForm_Resize move it to the top-right corner while it is visible.
            searchSetting = new Com.SearchSetting();
            this.searchSetting.BackColor = System.Drawing.Color.White;
            this.searchSetting.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.searchSetting.Location = new System.Drawing.Point(517, -250);
            this.searchSetting.Name = "searchSetting";
            this.searchSetting.Size = new System.Drawing.Size(244, 271);
            this.searchSetting.TabIndex = 22;
            this.searchSetting.Visible = false;
            // Hides the box as soon as focus leaves it, so clicking elsewhere closes it.
            this.searchSetting.Leave += new System.EventHandler(this.seachSetting_Leave);
            this.Controls.Add(this.searchSetting);
        }

        /// <summary>
        /// Gives each sort menu item the action code sent when it is chosen. getSortTag maps the
        /// checked item back to the same numbers, so the two must be changed together.
        /// </summary>
        public void AddListener()
        {
            this.action_sort_fileType.Click += new System.EventHandler(this.toolStripMenuItem_Click);
            this.action_sort_fileType.Tag = 68;
            this.action_sort_size.Click += new System.EventHandler(this.toolStripMenuItem_Click);
            this.action_sort_size.Tag = 67;
            this.action_sort_time.Click += new System.EventHandler(this.toolStripMenuItem_Click);
            this.action_sort_time.Tag = 69;
            this.action_sort_filename.Click += new System.EventHandler(this.toolStripMenuItem_Click);
            this.action_sort_filename.Tag = 66;
        }

        /// <summary>
        /// Both lists receive the same 19 images in the same order, so an item's ImageIndex shows
        /// the same kind of icon in large icon and in details view. Inserting or moving an entry
        /// shifts the indexes of all later ones. Clearing first lets this run again without
        /// doubling the lists.
        /// </summary>
        public void AddImageList()
        {
            fileImageList.Images.Clear();
            fileImageList.ColorDepth = ColorDepth.Depth32Bit;

            fileImageList.Images.Add(Util.GetImage("Image.NewVersion.FileIcons.foldbig.png"));//文件文件夹普通
            fileImageList.Images.Add(Util.GetImage("Image.NewVersion.FileIcons.departmentbig.png"));//部门文件夹
            fileImageList.Images.Add(Util.GetImage("Image.NewVersion.FileIcons.sharesyncbig.png"));//共享文件夹
            fileImageList.Images.Add(Util.GetImage("Image.NewVersion.FileIcons.mysharebig.png"));//文件自己共享的文件夹
            fileImageList.Images.Add(Util.GetImage("Image.NewVersion.FileIcons.othersharebig.png"));//文件别人共享的文件夹
            fileImageList.Images.Add(Util.GetImage("Image.NewVersion.FileIcons.docbig.png"));//Word文档
            fileImageList.Images.Add(Util.GetImage("Image.NewVersion.FileIcons.pptbig.png"));//ppt
            fileImageList.Images.Add(Util.GetImage("Image.NewVersion.FileIcons.xlsbig.png"));//excel
            fileImageList.Images.Add(Util.GetImage("Image.NewVersion.FileIcons.pdfbig.png"));//pdf
            fileImageList.Images.Add(Util.GetImage("Image.NewVersion.FileIcons.txtbig.png"));//txt
            fileImageList.Images.Add(Util.GetImage("Image.NewVersion.FileIcons.rarbig.png"));//rar
            fileImageList.Images.Add(Util.GetImage("Image.NewVersion.FileIcons.jpgbig.png"));//jpg
            fileImageList.Images.Add(Util.GetImage("Image.NewVersion.FileIcons.mp3big.png"));//mp3
            fileImageList.Images.Add(Util.GetImage("Image.NewVersion.FileIcons.rmvbbig.png"));//rmvb
            fileImageList.Images.Add(Util.GetImage("Image.NewVersion.FileIcons.unknowbig.png"));
            fileImageList.Images.Add(Util.GetImage("Image.NewVersion.FileIcons.backup_doing.png"));
            fileImageList.Images.Add(Util.GetImage("Image.NewVersion.FileIcons.backup_pause.png"));
            fileImageList.Images.Add(Util.GetImage("Image.NewVersion.FileIcons.backup_complete.png"));
            fileImageList.Images.Add(Util.GetImage("Image.NewVersion.FileIcons.foldbig_ok.png"));//文件文件夹普通

            smallImageList.Images.Clear();
            smallImageList.ColorDepth = ColorDepth.Depth32Bit;

            smallImageList.Images.Add(Util.GetImage("Image.NewVersion.FileIcons.foldbig.png"));//文件文件夹普通
            smallImageList.Images.Add(Util.GetImage("Image.NewVersion.FileIcons.departmentbig.png"));//部门文件夹
            smallImageList.Images.Add(Util.GetImage("Image.NewVersion.FileIcons.sharesyncbig.png"));//共享文件夹
            smallImageList.Images.Add(Util.GetImage("Image.NewVersion.FileIcons.mysharebig.png"));//文件自己共享的文件夹
            smallImageList.Images.Add(Util.GetImage("Image.NewVersion.FileIcons.othersharebig.png"));//文件别人共享的文件夹
            smallImageList.Images.Add(Util.GetImage("Image.NewVersion.FileIcons.docbig.png"));//Word文档
            smallImageList.Images.Add(Util.GetImage("Image.NewVersion.FileIcons.pptbig.png"));//ppt
            smallImageList.Images.Add(Util.GetImage("Image.NewVersion.FileIcons.xlsbig.png"));//excel
            smallImageList.Images.Add(Util.GetImage("Image.NewVersion.FileIcons.pdfbig.png"));//pdf
            smallImageList.Images.Add(Util.GetImage("Image.NewVersion.FileIcons.txtbig.png"));//txt
            smallImageList.Images.Add(Util.GetImage("Image.NewVersion.FileIcons.rarbig.png"));//rar
            smallImageList.Images.Add(Util.GetImage("Image.NewVersion.FileIcons.jpgbig.png"));//jpg
            smallImageList.Images.Add(Util.GetImage("Image.NewVersion.FileIcons.mp3big.png"));//mp3
            smallImageList.Images.Add(Util.GetImage("Image.NewVersion.FileIcons.rmvbbig.png"));//rmvb
            smallImageList.Images.Add(Util.GetImage("Image.NewVersion.FileIcons.unknowbig.png"));
            smallImageList.Images.Add(Util.GetImage("Image.NewVersion.FileIcons.backup_doing.png"));
            smallImageList.Images.Add(Util.GetImage("Image.NewVersion.FileIcons.backup_pause.png"));
            smallImageList.Images.Add(Util.GetImage("Image.NewVersion.FileIcons.backup_complete.png"));

            smallImageList.Images.Add(Util.GetImage("Image.NewVersion.FileIcons.foldbig_ok.png"));//文件文件夹普通
        }

        #endregion

        /// <summary>
        /// Turns on double buffering both through the property and through
        /// Util.SetControlDoubleBuffered, which gets the non-public DoubleBuffered PropertyInfo,
        /// then sets the paint styles and centres the window. CloudMainForm_Load centres the window
        /// again.
        /// </summary>
        private void SetStyles()
        {
            base.CanResize = false;
            DoubleBuffered = true;
            PropertyInfo t = GetType().GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic);
            Util.SetControlDoubleBuffered(this, t);


            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true); // 禁止擦除背景.
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true); // 双缓冲
            SetStyle(ControlStyles.ResizeRedraw, true); // 重绘
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);//支持透明

            UpdateStyles();

            // Centres on the primary screen's working area. For example, a 1920-pixel-wide working
            // area and a 900-pixel-wide form give (1920 - 900) / 2 = 510.
            Left = (Screen.PrimaryScreen.WorkingArea.Width - this.Width) / 2;
            Top = (Screen.PrimaryScreen.WorkingArea.Height - this.Height) / 2;
        }
        /// <summary>
        /// Shows or hides the transfer manager row by giving row 1 of tableLayoutPanel1 a height of
        /// 32 or 0 pixels, and enables or disables the control to match. The designer starts that
        /// row at 0.
        /// </summary>
        public void SetFileTransferMenuVisiable(bool visible)
        {
            mainFileManager.Enabled = visible;
            tableLayoutPanel1.RowStyles[1].Height = visible ? 32 : 0;
        }

        public MyForms.SgToolBar SgToolBar { get { return sgToolBar; } set { sgToolBar = value; } }
    
     
        #region 事件
        /// <summary>
        /// Handler for the four sort-key items. A ToolStripMenuItem without CheckOnClick keeps its
        /// Checked state through the click, so tsmi.Checked still tells whether this key was
        /// already the current one.
        /// </summary>
        private void toolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem tsmi = sender as ToolStripMenuItem;
            // Choosing the key that is already checked flips the direction, from descending to
            // ascending or the reverse. The menu bar is given the key by item name and the order
            // as 1 for ascending or 2 for descending.
            if (tsmi.Checked)
            {
                if (action_dec.Checked)
                {
                    Program.MainController.DoAction((int)tsmi.Tag, "asc");

                    action_asc.Checked = true;
                    action_dec.Checked = false;
                    Program.UI.MainForm.mainMenubar.SetsortType(tsmi.Name);
                    Program.UI.MainForm.mainMenubar.SetsortOrder(1);
                }
                else
                {
                    Program.MainController.DoAction((int)tsmi.Tag, "desc");

                    action_dec.Checked = true;
                    action_asc.Checked = false;
                    Program.UI.MainForm.mainMenubar.SetsortType(tsmi.Name);
                    Program.UI.MainForm.mainMenubar.SetsortOrder(2);
                }
            }
            else
            {
                // A different key keeps the direction read from action_dec. For example, choosing
                // size while descending sends the size code with "desc".
                if (action_dec.Checked)
                {
                    Program.MainController.DoAction((int)tsmi.Tag, "desc");
                    Program.UI.MainForm.mainMenubar.SetsortType(tsmi.Name);
                    Program.UI.MainForm.mainMenubar.SetsortOrder(2);
                }
                else
                {
                    Program.MainController.DoAction((int)tsmi.Tag, "asc");
                    Program.UI.MainForm.mainMenubar.SetsortType(tsmi.Name);
                    Program.UI.MainForm.mainMenubar.SetsortOrder(1);
                }
            }
            // Checks only the clicked item after the action, which is what makes tsmi.Checked
            // meaningful on the next click.
            singleCheck(sender);
        }
        #endregion

        #region 属性
        private MyForms.SgToolBar sgToolBar;
       
        private Com.StatusPanel statusPanel;
        private Com.UserInfoControl userInfoControl;

        private Com.ToolBoxControl toolBoxControl;

        private CloudFile.MainFileManager mainFileManager;

        private ImageList smallImageList;
       
       
        private TableLayoutPanel fileListViewPanel;
        private EnterpriseLibrary.EplibDetail eplibDetailPanel;

        private PictureBox btn_showhide;
        private bool isShowEplibDetail = true;
        private ToolTip toolTipMain;

        private ToolStripMenuItem action_uploadFold;

        public EnterpriseLibrary.EplibDetail EplibDetailPanel
        {
            get { return eplibDetailPanel; }
            set { eplibDetailPanel = value; }
        }

        public Com.UserInfoControl UserInfoControl
        {
            get { return userInfoControl; }
            set { userInfoControl = value; }
        }

        public Com.StatusPanel StatusPanel
        {
            get { return statusPanel; }
            set { statusPanel = value; }
        }


        public EnterpriseLibrary.EpLibManageView EpLibManageView
        {
            get { return epLibManageView; }
            set { epLibManageView = value; }
        }
        public EnterpriseLibrary.EpLibListView EpLibListView
        {
            get { return epLibListView; }
            set { epLibListView =value;}
        }

        public MobileCloud.Cooperation.CpListView CpListView
        {
            get { return cpListView; }
            set { cpListView = value; }
        }

        public ListViewNF FileListView { get { return fileListView; } set { fileListView = value; } }


        public CloudFile.MainMenubar MainMenubar { get { return mainMenubar; } set { mainMenubar = value; } }

        public FolderBrowserDialog FolderBrowserDialog { get { return folderBrowserDialog; } set { folderBrowserDialog = value; } }

        public OpenFileDialog OpenFileDialog { get { return openFileDialog; } set { openFileDialog = value; } }

        public NoticeListView NoticeListView { get { return noticeListView; } set { noticeListView = value; } }

        public NoticeContentView NoticeContentView { get { return noticeContentView; } set { noticeContentView = value; } }

        public SearchResultView SearchResultView { get { return searchResultView; } set { searchResultView = value; } }

        public ImageList GroupImageList { get { return groupImageList; } set { groupImageList = value; } }

        public ImageList FileImageList { get { return fileImageList; } set { fileImageList = value; } }

        public CloudFile.MainToolbar MainToolbar { get { return mainToolbar; } set { mainToolbar = value; } }

        public bool HasDispose { get { return hasDispose; } set { hasDispose = value; } }

        public ImageList SmallImageList { get { return smallImageList; } set { smallImageList = value; } }

        public CloudFile.MainFileManager MainFileManger { get { return mainFileManager; } set { mainFileManager = value; } }
        #endregion

        #region 互动
        /// <summary>
        /// Opens the double-clicked entry. Only a single selection is handled, and the workspace
        /// decides which numbered action receives it.
        /// </summary>
        private void fileListView_DoubleClick(object sender, EventArgs e)
        {
            if (fileListView.Equals(sender))
            {
                if (fileListView.SelectedItems.Count == 1)
                {
                    WorkSpaceEnum place = Program.MainController.CurrentWorkspace;                 
                    // Group lists and sync management pass the ListViewItem itself, while the
                    // other workspaces pass the item's file-info Tag. The recycle bin starts no
                    // action but still reaches the sort reset below.
                    if (place == WorkSpaceEnum.GROUP_MANAGE || place == WorkSpaceEnum.GROUP_MANAGE_DETAILS)
                    {
                        Program.MainController.DoAction(153, fileListView.SelectedItems[0]);
                    }                  
                    else if (place == WorkSpaceEnum.SYNCHRONOUS_MANAGE)
                    {
                        Program.MainController.DoAction(161, fileListView.SelectedItems[0]);//同步文件夹管理双击事件
                    }                   
                    else if (place != WorkSpaceEnum.RECYCLE_BIN)
                    {
                        // Folders, and files that match none of the special cases below, fall
                        // through to action 6.
                        NorsarelFileInfo norsarelFileInfo = fileListView.SelectedItems[0].Tag as NorsarelFileInfo;
                        if ( norsarelFileInfo.IsFile())
                        {
                            // In the shared file view, an entry whose otherType field is "1" is
                            // opened according to its otherPermisson string. With upload and
                            // download permission it takes action 6; with upload but no download
                            // the user gets an error; without upload permission it takes action 5.
                            // Any other otherType takes action 6.
                            if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE && norsarelFileInfo.ObjType == FileObjectType.FileShareView)                            
                            {
                                string otherTypeValue = norsarelFileInfo.GetStringValueOfJson("otherType");
                                if (!string.IsNullOrEmpty(otherTypeValue) && otherTypeValue.Equals("1"))
                                {
                                    string otherPermissonValue = norsarelFileInfo.GetStringValueOfJson("otherPermisson");
                                    if (Util.IsUploadPermission(otherPermissonValue))
                                    {
                                        if (Util.IsDownloadPermission(otherPermissonValue))
                                        {
                                            Program.MainController.DoAction(6, norsarelFileInfo);
                                        }
                                        else
                                        {
                                            Util.ShowMessageBox("抱歉，您没有权限打开这个文件", MyMessageBoxIcon.Error, this);
                                        }
                                    }
                                    else 
                                    {
                                        Program.MainController.DoAction(5, norsarelFileInfo);
                                    }

                                }
                                else
                                {
                                    Program.MainController.DoAction(6, norsarelFileInfo);
                                }
                                // The early returns in these file cases skip the sort reset at the
                                // end of the method, which runs only for folders and the default
                                // path.
                                return;
                            }
                            else if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.MY_BACKUP && (int)norsarelFileInfo.ObjType == 0)
                            {
                                // A file in the backup workspace whose ObjType has the value 0
                                // takes action 5 instead of 6.
                                Program.MainController.DoAction(5, norsarelFileInfo);
                                return;
                            }
                            else if(Program.MainController.CurrentWorkspace == WorkSpaceEnum.ENTERPRISE_LIB_FILE_LIST)
                            {
                                Program.MainController.DoAction(4, norsarelFileInfo);
                                return;
                            }
                            else if (place == WorkSpaceEnum.MYRECEIVE_FILE && string.IsNullOrEmpty(norsarelFileInfo.ReceiveType))
                            {
                                // A received file with no ReceiveType starts action 36 without
                                // passing the file.
                                Program.MainController.DoAction(36);
                                return;
                            }                           
                        }                      
                        Program.MainController.DoAction(6, norsarelFileInfo);
                    }
                    // After an open, the menu bar's remembered sort is reset to file name,
                    // ascending.
                    Program.UI.MainForm.MainMenubar.SetsortType("action_sort_filename");
                    Program.UI.MainForm.MainMenubar.SetsortOrder(1);
                }
            }
        }

        /// <summary>
        /// Final layout and data loading before the form is first shown. It re-centres the form,
        /// runs the resize layout once, loads the user panel, sizes the detail column, and rebuilds
        /// the workspace tool bar for the running variant.
        /// </summary>
        private void CloudMainForm_Load(object sender, EventArgs e)
        {
            Left = (Screen.PrimaryScreen.WorkingArea.Width - this.Width) / 2;
            Top = (Screen.PrimaryScreen.WorkingArea.Height - this.Height) / 2;
            // Runs the Resize layout once, so the user panel, status bar and detail column match
            // the current size before the form appears.
            CloudMainForm_Resize(sender, e);
            // Opened from 001's main window, the status panel reads its sync folders when first shown.
            if (!Program.ISVERSION2) Program.MainController.UpdateSyncControl(0);
            // Plays a 500 ms opening animation through Util.AnimateWindow on this window's handle.
            Util.AnimateWindow(Handle, 500, 0x80010);


            // Lets the cloud-center menu refresh its version entry once at start-up.
            mainMenubar.MenuCloudCenter.UpdateVersionInfo();

            #region 加载数据
            userInfoControl.LoadUserInfo();
            #endregion
            SetEplibDetailPanel();

            #region 新版工具栏处理
            // The designer puts two items on sgToolBar: index 0 labelled 共享云库 and index 1 labelled
            // 工作云盘. This branch replaces and reorders them into 工作云盘, 共享云库, 安全文柜, 快速分享, 项目任务, the
            // order SwitchViewBySgToolBar expects for this variant.
            if (Program.ISSIMVERSION)
            {
                // Trace of the steps. Removing index 0 leaves only 工作云盘. Inserting the new 工作云盘 at
                // 0 gives two cloud items, and removing index 1 drops the designer's copy. The new
                // 共享云库 then goes to index 1.
                sgToolBar.Items.RemoveAt(0);

                MyForms.SgToolItem workSpce = new MyForms.SgToolItem();
                workSpce.Image = Properties.Resources.cloud_white;
                workSpce.Text = "工作云盘";
                sgToolBar.Items.Insert(0, workSpce);
                sgToolBar.Items.RemoveAt(1);
                MyForms.SgToolItem synSpce = new MyForms.SgToolItem();
                synSpce.Image = Properties.Resources.sync_white;
                synSpce.Text = "共享云库";
                sgToolBar.Items.Insert(1, synSpce);
                MyForms.SgToolItem safeBox = new MyForms.SgToolItem();
                safeBox.Image = Properties.Resources.safe_white;
                safeBox.Text = "安全文柜";
                sgToolBar.Items.Insert(2, safeBox);
                MyForms.SgToolItem quickShare = new MyForms.SgToolItem();
                quickShare.Image = Properties.Resources.transfer_white;
                quickShare.Text = "快速分享";
                sgToolBar.Items.Insert(3, quickShare);
                MyForms.SgToolItem projectTask = new MyForms.SgToolItem();
                projectTask.Image = Properties.Resources.task_white;
                projectTask.Text = "项目任务";
                sgToolBar.Items.Insert(4, projectTask);


            }
            else
            {

                // Other variants keep the designer's two items and add three after them. That
                // gives 共享云库, 工作云盘, 电子文库, 通知公告 and 工具箱 at indexes 0 to 4.
                MyForms.SgToolItem eplib = new MyForms.SgToolItem();
                eplib.Image = Properties.Resources.enterprise_white;
                eplib.Tag = null;
                eplib.Text = "电子文库";
                sgToolBar.Items.Insert(2, eplib);
                MyForms.SgToolItem notice = new MyForms.SgToolItem();
                notice.Image = Properties.Resources.notice_white;
                notice.Text = "通知公告";
                sgToolBar.Items.Insert(3, notice);
                MyForms.SgToolItem toolbox = new MyForms.SgToolItem();
                toolbox.Image = Properties.Resources.toolbox_white;
                toolbox.Text = "工具箱";
                sgToolBar.Items.Insert(4, toolbox);
            }
            // The OA variant drops whatever sits at index 2 and narrows the bar. In the default
            // layout that leaves 共享云库, 工作云盘, 通知公告 and 工具箱, matching the OA cases in
            // SwitchViewBySgToolBar.
            if (Program.VERSION_OA)
            {
                sgToolBar.Items.RemoveAt(2);
                sgToolBar.Size = new System.Drawing.Size(400, 79);
            }



            #endregion

        }

        public void LoadData()
        {
        }

        private void fileListView_MouseLeave(object sender, EventArgs e)
        {
        }      

        private void fileListView_ItemMouseHover(object sender, ListViewItemMouseHoverEventArgs e)
        {
        }

        /// <summary>
        /// Owner-draws items in large icon view; details view returns without drawing here. The
        /// layers are drawn in this order: background, selection frame, icon, status badge, label,
        /// then transfer progress. Each layer paints over the ones before it.
        /// </summary>
        private void fileListView_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            if (fileListView.View == View.Details)
                return;

            Graphics graphics = e.Graphics;
            ListViewItem item = e.Item;
            ListViewItemStates state = e.State;
            ImageList imageList = item.ImageList;

            e.DrawBackground();

            // An image is drawn only when the item has an image list and either an index or a key.
            // DrawImage relies on this check having been made.
            bool drawImage = imageList != null && (item.ImageIndex != -1 || !String.IsNullOrEmpty(item.ImageKey));
            bool selected = ((state & ListViewItemStates.Selected) != 0);

            // A selected item gets a light blue rounded fill with a darker outer frame and a pale
            // inner frame, inset by one pixel on each side, all with a corner radius of 3.
            if (selected)
            {
                using (SolidBrush brush = new SolidBrush(Color.FromArgb(255, 211, 230, 252)))
                {
                    Rectangle rect1 = e.Item.Bounds;
                    Util.FillRoundRectangle(graphics, brush, e.Item.Bounds, 3);
                    Pen pen1 = new Pen(Color.FromArgb(255, 125, 162, 206), 1);
                    Util.DrawRoundRectangle(graphics, pen1, new Rectangle(rect1.X, rect1.Y, rect1.Width - 1, rect1.Height - 1), 3);
                    Pen pen2 = new Pen(Color.FromArgb(255, 234, 243, 253), 1.0f);
                    Util.DrawRoundRectangle(graphics, pen2, new Rectangle(rect1.X + 1, rect1.Y + 1, rect1.Width - 3, rect1.Height - 3), 3);
                    pen2.Dispose();
                    pen1.Dispose();

                }
            }

            if (fileListView.View == View.LargeIcon)
            {
                if (drawImage)
                {
                    DrawImage(graphics, item, selected);
                }


                // 处理同步文件夹的标识
                if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER
                    && e.Item.Tag != null)
                {
                    // In the shared center, IconType 0, 1 and 2 each pick one of three sync-state
                    // badges. Any other value draws no badge.
                    NorsarelFileInfo fileInfo = e.Item.Tag as NorsarelFileInfo;
                    if (fileInfo != null)
                    {
                        Image image3 = null;
                        if (fileInfo.IconType == 0) // 进行中
                        {
                            image3 = Properties.Resources.syncing1;
                        }
                        else if (fileInfo.IconType == 1) // 已同步
                        {
                            image3 = Properties.Resources.synccomplete1;
                        }
                        else if (fileInfo.IconType == 2) // 暂停
                        {
                            image3 = Properties.Resources.syncpause1;
                        }

                        if (image3 != null)
                        {
                            Size iconSize = imageList.ImageSize;

                            Rectangle itemBounds = item.GetBounds(ItemBoundsPortion.Icon);
                            // The icon bounds are narrowed to the image list's size and centred,
                            // as in DrawImage. For example, bounds 100 wide with 80-pixel images
                            // give X += 10 and Width = 80.
                            if (itemBounds.Width > iconSize.Width)
                            {
                                itemBounds.X += (itemBounds.Width - iconSize.Width) / 2;
                                itemBounds.Width = iconSize.Width;
                            }

                            if (itemBounds.Height > iconSize.Height)
                                itemBounds.Height = iconSize.Height;
                            Rectangle destRect;
                            if (fileListView.View == View.LargeIcon)
                            {
                                // The badge is a 20 × 20 square, 18 pixels in from the right edge
                                // of the clamped icon area and 25 pixels up from its bottom. For
                                // an icon area spanning 10 to 90 across and ending at 80, it lands
                                // at (72, 55).
                                destRect = new Rectangle(itemBounds.Right - 18, itemBounds.Bottom - 25, 20, 20);
                            }
                            else
                            {
                                destRect = new Rectangle(itemBounds.Right - 14, itemBounds.Bottom - 16, 16, 16);

                            }

                            graphics.DrawImage(image3, destRect, 0, 0, image3.Width, image3.Height, GraphicsUnit.Pixel);
                        }
                    }
                }
                else if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.ENTERPRISE_LIB_FILE_LIST
                    && e.Item.Tag != null)
                {
                    // In the enterprise library list, a favourite library entry gets a red star.
                    // Folders place it 20 pixels from the right and 30 from the bottom of the icon
                    // area; files place it 30 from the right and 25 from the bottom.
                    NorsarelFileInfo fileInfo = e.Item.Tag as NorsarelFileInfo;
                    if(fileInfo != null
                        && fileInfo.ObjType == FileObjectType.CompanyLibView
                        && fileInfo.IsFavoriteFile)
                    {
                        Image image3 = Properties.Resources.redstar;
                        Size iconSize = imageList.ImageSize;

                        Rectangle itemBounds = item.GetBounds(ItemBoundsPortion.Icon);
                        if (itemBounds.Width > iconSize.Width)
                        {
                            itemBounds.X += (itemBounds.Width - iconSize.Width) / 2;
                            itemBounds.Width = iconSize.Width;
                        }

                        if (itemBounds.Height > iconSize.Height)
                            itemBounds.Height = iconSize.Height;

                        int xDst = fileInfo.IsFold()?itemBounds.Right - 20: itemBounds.Right - 30;
                        int yDst = fileInfo.IsFold() ? itemBounds.Bottom - 30 : itemBounds.Bottom - 25;

                        Rectangle destRect = new Rectangle(xDst, yDst, 20, 20);
                       
                        graphics.DrawImage(image3, destRect, 0, 0, image3.Width, image3.Height, GraphicsUnit.Pixel);

                    }
                }

                // The label is drawn in the label bounds moved up by 2 pixels.
                if (!string.IsNullOrEmpty(item.Text))
                {
                    Rectangle rectangle1 = item.GetBounds(ItemBoundsPortion.Label);
                    rectangle1 = new Rectangle(rectangle1.X, rectangle1.Y - 2, rectangle1.Width, rectangle1.Height);
                    DrawText(graphics, item, rectangle1, selected);
                }

                //添加transferpercent
                if (e.Item.Tag is NorsarelFileInfo)
                {
                    // A TransferPercent from 0 to 100 draws a progress circle over the icon.
                    // Negative values mean there is no transfer to show.
                    NorsarelFileInfo info = e.Item.Tag as NorsarelFileInfo;
                    if (info.TransferPercent >= 0 && info.TransferPercent <= 100)
                    {
                        Rectangle itemBounds = item.GetBounds(ItemBoundsPortion.Icon);
                        // The 36 × 36 circle starts 43 pixels right of and 22 below the icon
                        // bounds. The 16 × 16 check mark below sits at +53, +32, which centres it
                        // inside the circle: 43 + (36 - 16) / 2 = 53 and 22 + 10 = 32.
                        Rectangle destRect1 = new Rectangle(itemBounds.Left + 43, itemBounds.Top + 22, 36, 36);
                        ListViewNF.DrawCircle(e.Graphics, info.TransferPercent, destRect1);
                        if (info.TransferPercent == 100)
                        {
                            Image image3 = Properties.Resources.complete;
                            Rectangle destRect = new Rectangle(itemBounds.Left + 53, itemBounds.Top + 32, 16, 16);
                            e.Graphics.DrawImage(image3, destRect, 0, 0, image3.Width, image3.Height, GraphicsUnit.Pixel);
                            // Setting the value to -1 after the check mark is drawn makes the next
                            // repaint skip both the circle and the mark.
                            info.TransferPercent = -1;
                        }

                    }

                }
            }
        }
        /// <summary>
        /// Draws the item's image scaled into the icon bounds, clamped to the image list size and
        /// centred horizontally. It uses ImageIndex when set and otherwise looks up ImageKey.
        /// Callers check beforehand that one of the two is present.
        /// </summary>
        private void DrawImage(Graphics g, ListViewItem item, bool selected)
        {
            ImageList imageList = item.ImageList;

            Size iconSize = imageList.ImageSize;

            Rectangle itemBounds = item.GetBounds(ItemBoundsPortion.Icon);
            if (itemBounds.Width > iconSize.Width)
            {
                itemBounds.X += (itemBounds.Width - iconSize.Width) / 2;
                itemBounds.Width = iconSize.Width;
            }

            if (itemBounds.Height > iconSize.Height)
                itemBounds.Height = iconSize.Height;
            int index = item.ImageIndex != -1 ? item.ImageIndex : imageList.Images.IndexOfKey(item.ImageKey);

            Image img = imageList.Images[index];

            g.DrawImage(img, itemBounds, 0, 0, img.Width, img.Height, GraphicsUnit.Pixel);
        }
        /// <summary>
        /// Draws the label with layout rules per view: centred and wrapping in large icon view,
        /// left-aligned and vertically centred for small icon and list, and single-line
        /// left-aligned for tile. All of them trim with an ellipsis.
        /// </summary>
        private void DrawText(Graphics g, ListViewItem item, Rectangle textRect, bool selected)
        {
            StringFormat stringFormat = StringFormat.GenericTypographic;

            switch (fileListView.View)
            {
                case View.LargeIcon:
                    {
                        stringFormat.Alignment = StringAlignment.Center;
                        stringFormat.LineAlignment = StringAlignment.Center;
                        stringFormat.Trimming = StringTrimming.EllipsisCharacter;

                        // Clearing LineLimit lets a partly visible last line still be drawn, and
                        // clearing NoWrap lets long names wrap under the icon.
                        stringFormat.FormatFlags &= ~StringFormatFlags.LineLimit;
                        stringFormat.FormatFlags &= ~StringFormatFlags.NoWrap;
                        break;
                    }
                case View.SmallIcon:
                case View.List:
                    {
                        // Pulls the text in by one pixel on the left and right so it does not
                        // touch the item edges.
                        textRect.Inflate(-1, 0);

                        stringFormat.Alignment = StringAlignment.Near;
                        stringFormat.LineAlignment = StringAlignment.Center;
                        stringFormat.Trimming = StringTrimming.EllipsisCharacter;

                        stringFormat.FormatFlags &= ~StringFormatFlags.LineLimit;
                        break;
                    }
                case View.Tile:
                    {
                        textRect.Inflate(-2, 0);

                        stringFormat.Alignment = StringAlignment.Near;
                        stringFormat.LineAlignment = StringAlignment.Center;
                        stringFormat.Trimming = StringTrimming.EllipsisCharacter;

                        // Tile labels stay on one line and are cut with an ellipsis.
                        stringFormat.FormatFlags |= StringFormatFlags.NoWrap;
                        break;
                    }
            }


            // Tile view with sub-items draws one line per sub-item, each as tall as TextRenderer
            // measures it, and stops after the line that reaches the bottom of the text area.
            // Every other case draws only the item text.
            if (fileListView.View != View.Tile || item.SubItems.Count == 1)
            {
                using (Brush brush = new SolidBrush(item.ForeColor))
                {
                    g.DrawString(item.Text, item.Font, brush, textRect, stringFormat);
                }
            }
            else
            {

                string str = "A";
                int itemHeight;
                bool ishit = false;

                Rectangle rect = textRect;
                foreach (ListViewItem.ListViewSubItem subItem in item.SubItems)
                {
                    if (!string.IsNullOrEmpty(subItem.Text))
                    {
                        str = subItem.Text;
                    }
                    itemHeight = TextRenderer.MeasureText(g, subItem.Text, subItem.Font).Height;
                    rect.Height = itemHeight;
                    // A line that would pass the bottom is cut to the space left and becomes the
                    // last one drawn. With a 40-pixel area and 16-pixel lines, the third line gets
                    // 8 pixels and the loop stops.
                    if (rect.Bottom > textRect.Bottom)
                    {
                        rect.Height = textRect.Bottom - rect.Y;
                        ishit = true;
                    }
                    using (Brush brush = new SolidBrush(subItem.ForeColor))
                    {
                        g.DrawString(str, subItem.Font, brush, rect, stringFormat);
                    }
                    rect.Y += itemHeight;
                    if (ishit)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Selection changes made during a mouse press are only flagged here and are reported later
        /// by fileListView_MouseUp. Other changes are reported at once, or after 300 ms when more
        /// than one item is selected, so a run of Shift or Ctrl changes yields a single update.
        /// </summary>
        private void fileListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            fileListViewSelectedIndexChanged = true;
            if (!fileListViewMouseDown)
            {
                //当使用shift或者ctrl多选时
                //如果选中的选项大于1时候，让操作延时
                if (fileListView.SelectedItems.Count > 1)
                {
                    SelectedFilesChange(300);
                }
                else
                {
                    Program.MainController.DoAction(145, SelectedFiles());
                }
                fileListViewSelectedIndexChanged = false;
            }

        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="intervalTime">间隔时间，为毫秒</param>
        public void SelectedFilesChange(int intervalTime)
        {
            // isLock allows only one delayed update to be pending, and further calls while it is
            // set are dropped. The pending update reads the selection when it fires, so it still
            // reports the latest set.
            if (isLock == false)
            {
                isLock = true;
                ThreadStart threadStart = delegate
                {
                    SelectedFilesChangeDelay(intervalTime);
                };
                Thread th = new Thread(threadStart);
                th.Start();
            }
        }

        /// <summary>
        /// Runs on the thread started by SelectedFilesChange. It waits, then queues the update
        /// through Util.SyncBeginInvoke on the main form, and finally clears isLock so a new delay
        /// can start.
        /// </summary>
        private void SelectedFilesChangeDelay(int ms)
        {
            Thread.Sleep(ms);
            Util.SyncBeginInvoke(Program.UI.MainForm, new MethodInvoker(delegate
            {
                Program.MainController.DoAction(145, SelectedFiles());
            }));

            isLock = false;
        }

        /// <summary>
        /// Ends a mouse press. If the selection changed while the button was down, it sends the
        /// same update fileListView_SelectedIndexChanged would have sent, with the same 300 ms
        /// delay for a multi-selection.
        /// </summary>
        private void fileListView_MouseUp(object sender, MouseEventArgs e)
        {
            fileListViewMouseDown = false;
            if (fileListViewSelectedIndexChanged)
            {
                if (fileListView.SelectedItems.Count > 1)
                {
                    SelectedFilesChange(300);
                }
                else
                {
                    Program.MainController.DoAction(145, SelectedFiles());
                }
                fileListViewSelectedIndexChanged = false;
            }
        }
        /// <summary>
        /// Set on every selection change and cleared once that change has been reported, either at
        /// once or from fileListView_MouseUp.
        /// </summary>
        private bool fileListViewSelectedIndexChanged;
        /// <summary>
        /// 锁标识
        /// </summary>
        private bool isLock = false;
        /// <summary>
        /// True between fileListView_MouseDown and fileListView_MouseUp.
        /// </summary>
        private bool fileListViewMouseDown;  

        /// <summary>
        /// Collects the Tag of each selected item in selection order. With nothing selected it also
        /// removes the focus mark from every item and returns an empty list.
        /// </summary>
        private List<object> SelectedFiles()
        {
            List<object> norsarelFiles = new List<object>();
            foreach (ListViewItem lvi in fileListView.SelectedItems)
            {
                norsarelFiles.Add(lvi.Tag);
            }

            //如果sugonFiles里面没有东西，不选中任何选项
            if (fileListView.SelectedItems.Count == 0)
            {
                foreach (ListViewItem item in fileListView.Items)
                {
                    item.Focused = false;
                }
            }
            return norsarelFiles;
        }
        /// <summary>
        /// 切换主界面的ContentView
        /// </summary>
        /// <param name="index"></param>
        public void ChangeContentView(ContentView index)
        {
            // Hides every panel first, then shows the one at the enum's index and docks it to
            // Fill. A negative value leaves all panels hidden.
            foreach (Control item in contentViewList)
            {
                item.Visible = false;
            }
            
            if (index >= 0)
            {
                Control view = contentViewList[(int)index];

                view.Visible = true;
                view.Dock = DockStyle.Fill;
            }

            // The safe box password panel is reset each time it is shown: the entered password is
            // cleared and the existence of a safe box is checked again.
            if (index == ContentView.SAFE_BOX_PWD_VIEW) 
            {
                safeboxPassword1.ClearPassword();
                safeboxPassword1.CheckHasSafeBox();
            }
           
                // The workspace-dependent layout needs Program.MainController, which may still be
                // null during construction.
                if (Program.MainController != null)
                {
                     // Swaps the whole main area for the tool box control when the workspace is
                     // the tool box.
                     SwitchMainView(Program.MainController.CurrentWorkspace == WorkSpaceEnum.TOOLBOX);
                    btn_showhide.Visible = false;
                    // Index 0 is the file list panel, whose second column is the 260-pixel detail
                    // column. The enterprise library list sets it to 260 only while
                    // isShowEplibDetail is true and puts the toggle button on top. Every other
                    // workspace sets the column to 0.
                    if (index == 0)
                    {
                        if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.ENTERPRISE_LIB_FILE_LIST)
                        {
                            if(isShowEplibDetail) fileListViewPanel.ColumnStyles[1].Width = 260;
                            btn_showhide.BringToFront();
                            btn_showhide.Visible = true;
                        }
                        else 
                        {
                            fileListViewPanel.ColumnStyles[1].Width = 0;
                        } 
                    }
                }
        }

        /// <summary>
        /// Opens the system menu just below the skin's system button, aligned with its left edge.
        /// </summary>
        private void CloudMainForm_SysBottomClick(object sender)
        {
            Rectangle bottomRect = this.ControlBoxManager.SysBottomRect;
            var bottomPoint = new Point(bottomRect.Left, this.ControlBoxManager.SysBottomRect.Bottom);
            systemSetting.Show(this, bottomPoint);
        }

        /// <summary>
        /// Opens the web version with the default handler for the address. The login fragment joins
        /// the file id, user name and PwdMd5 with commas and URL-encodes them as UTF-8, so "a,b,c"
        /// becomes "a%2cb%2cc". The base address is built from Program.Pre_adress, the file id and
        /// Program.DOMAIN_FRE, or taken from Program.UI.BasicUrl.
        /// </summary>
        private void toolOpenWeb_Click(object sender, EventArgs e)
        {
            try 
            {
                string username = Program.UI.UserInfo.FileId;
                string loginInfo = username + "," + Program.UI.UserInfo.UserName + "," + Program.UI.UserInfo.PwdMd5;
                loginInfo = HttpUtility.UrlEncode(loginInfo, System.Text.Encoding.UTF8);

                string localAddress = "";
                if (Program.DOMAIN_FLAG)
                {
                    localAddress = Program.Pre_adress + username + Program.DOMAIN_FRE + "/login.html#" + loginInfo;
                }
                else
                {
                    localAddress = Program.UI.BasicUrl + "/login.html#" + loginInfo;
                }

                System.Diagnostics.Process.Start(localAddress);
            }
            catch (System.Exception)
            {
                // Any exception from building the address or from Process.Start ends in the same
                // permission message.
                MyMessageBox.Show(this, "浏览器行为异常，请提升权限运行程序", "权限提示", MyMessageBoxIcon.Error, MyMessageBoxButtons.OK);
            }
           
        }

        private void toolSetting_Click(object sender, EventArgs e)
        {
            // Allows only one settings dialog at a time: when Util.WindowExists reports a window
            // with that title and class name, nothing happens.
            if (Util.WindowExists("设置","SettingDialog")) return;
            Dialog.SettingDialog setting = new Dialog.SettingDialog();
            setting.ShowOnScreenCenter(this);
        }

        /// <summary>
        /// Changing user and exiting are both handed to Program.IMFormCallback, with codes 16 and
        /// 17. OnClosing also uses 17.
        /// </summary>
        private void toolChangeUser_Click(object sender, EventArgs e)
        {
            Program.IMFormCallback.ActionCallback(16);
        }

        private void toolExit_Click(object sender, EventArgs e)
        {
            Program.IMFormCallback.ActionCallback(17);
        }

        /// <summary>
        /// 设置传输任务暂停状态
        /// </summary>
        public void SetControlTransferStatus(int type)
        {
        }
        /// <summary>
        /// 菜单显示前判断菜单显示内容
        /// </summary>
        private void systemSetting_Opened(object sender, EventArgs e)
        {
            // Passes 1 when every sync task is paused and 0 otherwise, each time the system menu
            // opens.
            if (Program.MainController.SyncFileModel.IsAllSyncPause())
            {
                SetControlTransferStatus(1);             
            }
            else
            {
                SetControlTransferStatus(0);           
            }
        }
        

        /// <summary>
        /// Keeps the controls placed by coordinates in step with the form size; the docked panels
        /// lay themselves out. For a form 900 wide and 650 high, the user panel's left edge becomes
        /// 900 - 204 - 14 = 682 and the status bar's top 617.
        /// </summary>
        private void CloudMainForm_Resize(object sender, EventArgs e)
        {
            // searchSetting is created in InitContentView, after InitializeComponent, and it is
            // only moved while it is showing.
            if (searchSetting != null && searchSetting.Visible)
            {
                searchSetting.Location = new Point(this.Width- searchSetting.Width - 1, 143);
            }

            userInfoControl.Left = this.Width - userInfoControl.Width - 14;
            statusPanel.Top = this.Height - 33;
            statusPanel.Width = this.Width - 1;

            SetEplibDetailPanel();
        }

        /// <summary>
        /// With one item selected, any click first syncs the menu bar's FFT and file-link buttons
        /// with that item. A right click then opens the context menu that belongs to the current
        /// workspace.
        /// </summary>
        private void fileListView_MouseClick(object sender, MouseEventArgs e)
        {
            WorkSpaceEnum place = Program.MainController.CurrentWorkspace;

            //选中文件/文件夹的时候在菜单上显示锁定和解锁
            if (fileListView.SelectedItems.Count == 1)
            {
            
                NorsarelFileInfo norsarelFileInfo = fileListView.SelectedItems[0].Tag as NorsarelFileInfo;
                if (norsarelFileInfo != null)
                {
                    System.ComponentModel.ComponentResourceManager resourceFFT = new System.ComponentModel.ComponentResourceManager(typeof(CloudFile.MenuFFT));
                    // FftStatus "1" makes the button offer to open, and any other value makes it
                    // offer to close. Status "2" hides the button.
                    if (norsarelFileInfo.FftStatus == "1")
                    {
                        mainMenubar.MenuFFT.btnClose.Image = global::MobileCloud.Properties.Resources.openFFT_Image;
                        mainMenubar.MenuFFT.btnClose.Text = "开启";
                    }
                    else
                    {
                        mainMenubar.MenuFFT.btnClose.Image = global::MobileCloud.Properties.Resources.btnClose_Image;
                        mainMenubar.MenuFFT.btnClose.Text = "关闭";
                    }

                    // The source button is shown for file links, except for those whose ownerType
                    // field is 8.
                    if (place == WorkSpaceEnum.FILE_LINK)
                    {
                        mainMenubar.MenuFileLink.BtnSrcShow(true);
                        if (norsarelFileInfo.GetIntValueOfJson("ownerType") == 8) //备份文件不显示“查看源”按钮
                        {
                            mainMenubar.MenuFileLink.BtnSrcShow(false);
                        }
                    }

                    if (norsarelFileInfo.FftStatus == "2")
                    {
                        mainMenubar.MenuFFT.btnClose.Visible = false;
                    }
                    else
                    {
                        mainMenubar.MenuFFT.btnClose.Visible = true;
                    }
                }
            }

            if (e.Button == MouseButtons.Right)
            {
                if (fileListView.SelectedItems.Count == 1)
                {
                    // Personal documents and labels share one menu. The qrcode entry is shown only
                    // for items whose FileType is not 0.
                    if (place == WorkSpaceEnum.PERSONAL_CENTER_MY_DOCUMENT || place == WorkSpaceEnum.PERSONAL_CENTER_MY_LABEL)
                    {
                        NorsarelFileInfo norsarelFileInfo = fileListView.SelectedItems[0].Tag as NorsarelFileInfo; // 判断选中的项是不是文件
                         int isfile = norsarelFileInfo.FileType == 0 ? 0 : 1; //判断选中的项是文件夹（0） 还是文件（1）

                        mainMenubar.MenuCloudCenter.SelectItemFileOrFold(norsarelFileInfo,true);
                        mainMenubar.MenuCloudCenter.FilePopmenu.Show(fileListView, e.Location);
                        mainMenubar.MenuCloudCenter.SetQrcodeVisible(isfile ==1);
                    }
                   
                    else if (place == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE )
                    {
                        NorsarelFileInfo norsarelFileInfo = fileListView.SelectedItems[0].Tag as NorsarelFileInfo; // 判断选中的项是不是文件
                        mainMenubar.MenuCloudCenter.SelectItemFileOrFold(norsarelFileInfo,false);
                        mainMenubar.MenuCloudCenter.FilePopmenu.Show(fileListView, e.Location);
                    }
                    else if (place == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER)
                    {                        
                        mainMenubar.MenuShare.SetPopmenuStatus();
                        mainMenubar.MenuShare.SyncPopmenu.Show(fileListView, e.Location);
                    }
                    else if (place == WorkSpaceEnum.SAFE_BOX_MY_DOCUMENT || place == WorkSpaceEnum.SAFE_BOX_MY_LABEL)
                    {
                        NorsarelFileInfo norsarelFileInfo = fileListView.SelectedItems[0].Tag as NorsarelFileInfo; // 判断选中的项是不是文件
                        mainMenubar.MenuSafeBox.SelectItemFileOrFold(norsarelFileInfo);
                        mainMenubar.MenuSafeBox.SafeFilePopmenu.Show(fileListView, e.Location);
                    }
                    else if (place == WorkSpaceEnum.TRANSFER_FFT)
                    {
                        NorsarelFileInfo norsarelFileInfo = fileListView.SelectedItems[0].Tag as NorsarelFileInfo;
                        if (norsarelFileInfo != null)
                        {
                            // The same FftStatus rules as the menu bar button above, applied to
                            // the context menu entry.
                            if (norsarelFileInfo.FftStatus == "1")   //先判断FFT是否是关闭状态
                            {
                                mainMenubar.MenuFFT.toolCloseFFT.Text = "开启FFT";
                            }
                            else               //先判断FFT是否是开启状态
                            {
                                mainMenubar.MenuFFT.toolCloseFFT.Text = "关闭FFT";
                            }

                            if (norsarelFileInfo.FftStatus == "2")   //先判断FFT是否是过期状态
                            {
                                mainMenubar.MenuFFT.toolCloseFFT.Visible = false;
                            }
                            else
                            {
                                mainMenubar.MenuFFT.toolCloseFFT.Visible = true;
                            }
                        }
                        mainMenubar.MenuFFT.FftPopmenu.Show(fileListView,e.Location);
                        
                    }
                    else if (place == WorkSpaceEnum.MYRECEIVE_FILE || place == WorkSpaceEnum.MYRECEIVE_FILE_LIST)
                    {
                        NorsarelFileInfo norsarelFileInfo = fileListView.SelectedItems[0].Tag as NorsarelFileInfo;
                        // For FileType 1, a null ReceiveType uses "000110" and an empty one
                        // "000101". A ReceiveType of "0" uses "111101" when the local Path exists
                        // and "001101" when it does not, and "1" uses "111101". Other file types
                        // use "000110" in the receive file list and "000011" otherwise.
                        if (norsarelFileInfo.FileType == 1)
                        {
                            if(norsarelFileInfo.ReceiveType == null)
                            {
                                mainMenubar.MenuRecieve.FilePoupShow("000110");//前3位表示，“打开”、“移动”、“删除”；中间三位表示几个特殊按钮的显示状态 3 个内部logicvalue参数；后 3位表示“属性”、“存为新文件夹”、“置顶” 菜单的显示状态
                                mainMenubar.MenuRecieve.FilePopmenu.Show(fileListView, e.Location);
                            }
                            // A null ReceiveType also passes this test but matches neither "0" nor
                            // "1", so only the menu opened above is shown.
                            if ( norsarelFileInfo.ReceiveType != "")
                            {
                                if (norsarelFileInfo.ReceiveType == "0")
                                {
                                    if (File.Exists(norsarelFileInfo.Path))
                                    {
                                        mainMenubar.MenuRecieve.FilePoupShow("111101");//前3位表示，“打开”、“移动”、“删除”；中间三位表示几个特殊按钮的显示状态 3 个内部logicvalue参数；后 3位表示“属性”、“存为新文件夹”、“置顶” 菜单的显示状态
                                    }
                                    else
                                    {
                                        mainMenubar.MenuRecieve.FilePoupShow("001101");//前3位表示，“打开”、“移动”、“删除”；中间三位表示几个特殊按钮的显示状态 3 个内部logicvalue参数；后 3位表示“属性”、“存为新文件夹”、“置顶” 菜单的显示状态
                                    }
                                    mainMenubar.MenuRecieve.FilePopmenu.Show(fileListView, e.Location);
                                }
                                else if (norsarelFileInfo.ReceiveType == "1")
                                {
                                    mainMenubar.MenuRecieve.FilePoupShow("111101");//前3位表示，“打开”、“移动”、“删除”；中间三位表示几个特殊按钮的显示状态 3 个内部logicvalue参数；后 3位表示“属性”、“存为新文件夹”、“置顶” 菜单的显示状态
                                    mainMenubar.MenuRecieve.FilePopmenu.Show(fileListView, e.Location);
                                }
                            }
                            else
                            {
                                mainMenubar.MenuRecieve.FilePoupShow("000101");
                                mainMenubar.MenuRecieve.FilePopmenu.Show(fileListView, e.Location);
                            }
                        }
                        else
                        {
                            if (place == WorkSpaceEnum.MYRECEIVE_FILE_LIST)
                            {
                                mainMenubar.MenuRecieve.FilePoupShow("000110");//前3位表示，“打开”、“移动”、“删除”；中间三位表示几个特殊按钮的显示状态 3 个内部logicvalue参数；后 3位表示“属性”、“存为新文件夹”、“置顶” 菜单的显示状态
                                mainMenubar.MenuRecieve.FilePopmenu.Show(fileListView, e.Location);
                            }
                            else
                            {
                                mainMenubar.MenuRecieve.FilePoupShow("000011");
                                mainMenubar.MenuRecieve.FilePopmenu.Show(fileListView, e.Location);
                            }
                           
                        }
                    }
                    else if (place == WorkSpaceEnum.COOPERATION_FILE_LIST)
                    {
                        NorsarelFileInfo norsarelFileInfo = fileListView.SelectedItems[0].Tag as NorsarelFileInfo;
                    }
                    else if (place == WorkSpaceEnum.TRANSFER_FFT_FILE)
                    {
                        NorsarelFileInfo norsarelFileInfo = fileListView.SelectedItems[0].Tag as NorsarelFileInfo;
                        mainMenubar.MenuCloudCenter.SelectItemFileOrFold(norsarelFileInfo,true);
                        mainMenubar.MenuCloudCenter.FilePopmenu.Show(fileListView, e.Location);
                    }
                    else if (place == WorkSpaceEnum.FILE_LINK)
                    {
                        // Items whose ownerType field is 8 get five flags ending in 0, the same
                        // exclusion as in the left-click handling above.
                        mainMenubar.MenuFileLink.FileLinkPopmenu.Show(fileListView, e.Location);
                        NorsarelFileInfo norsarelFileInfo = fileListView.SelectedItems[0].Tag as NorsarelFileInfo;
                        if (norsarelFileInfo.GetIntValueOfJson("ownerType") == 8) //备份文件不显示“查看源”按钮
                        {
                            mainMenubar.MenuFileLink.FilePoupShow("11110");
                        }
                        else
                        {
                            mainMenubar.MenuFileLink.FilePoupShow("11111");
                        }
                    }
                    else if (place == WorkSpaceEnum.GROUP_MANAGE)
                    {
                        mainMenubar.MenuGroup.GroupPopmenu.Show(fileListView, e.Location);
                    }
                    else if (place == WorkSpaceEnum.GROUP_MANAGE_DETAILS)
                    {
                        mainMenubar.MenuGroup.MemberPopmenu.Show(fileListView, e.Location);
                    }
                    else if (place == WorkSpaceEnum.RECYCLE_BIN)
                    {
                        mainMenubar.MenuRecycle.ResyclePopmenu.Show(fileListView, e.Location);
                    }
                    else if(place == WorkSpaceEnum.SYNCHRONOUS_MANAGE)
                    {
                    }
                    else if(place == WorkSpaceEnum.MY_BACKUP)
                    {
                        // The cancel-auto-backup entry and the backup history are first turned
                        // off. They are turned back on only for a backup entry whose Tag is a sync
                        // folder with SyncType 2, so no state carries over from the previous item.
                        NorsarelFileInfo norsarelFileInfo = fileListView.SelectedItems[0].Tag as NorsarelFileInfo;
                        mainMenubar.MenuBackup.CancleAutoBackup.Visible=false;
                        mainMenubar.MenuBackup.SetBuckupHisEnabled(false);
                        if (norsarelFileInfo!=null && norsarelFileInfo.ObjType == FileObjectType.BackupFileView)
                        {
                            SyncFoldInfo fold = norsarelFileInfo.Tag as SyncFoldInfo;
                            if (fold != null && fold.SyncType == 2)//此时此文件要相应的更改菜单
                            {
                                mainMenubar.MenuBackup.CancleAutoBackup.Visible=true;//“取消自动备份”菜单置为可见
                                mainMenubar.MenuBackup.SetBuckupHisEnabled(true);
                            }
                           
                        }
                        mainMenubar.MenuBackup.BackupPopMenu.Show(fileListView, e.Location);
                    }
                    else if (place == WorkSpaceEnum.ENTERPRISE_LIB_FILE_LIST)
                    {
                        // The visible entries depend on the current parent folder's Tag, passed as
                        // a string, together with the clicked entry.
                        NorsarelFileInfo norsarelFileInfo = fileListView.SelectedItems[0].Tag as NorsarelFileInfo;
                        if(norsarelFileInfo != null)
                        {
                            //修改为根据用户权限来配置右键菜单，如果没有上传，下载，取消收藏等权限则该按钮不可见
                            MainMenubar.MenuEpLibFile.SetRightBtnVisible(Program.MainController.FileViewModel.CurrentParentFile.Tag.ToString(), norsarelFileInfo);
                            MainMenubar.MenuEpLibFile.FilePopmenu.Show(fileListView, e.Location);
                        }
                        
                    }
                }
            }
        }

        /// <summary>
        /// Toggles the search settings box in the top-right corner, 143 pixels down and one pixel
        /// in from the right edge, and raises it above the other controls.
        /// </summary>
        public void ShowSearchSetting()
        {
            searchSetting.Location = new Point(this.Width -searchSetting.Width - 1, 143);
            searchSetting.BringToFront();
            searchSetting.Visible = !searchSetting.Visible;
            
        }

        void seachSetting_Leave(object sender, EventArgs e)
        {
            searchSetting.Visible = false;
        }

        public Com.SearchSetting SearchSetting { get { return searchSetting; } set { searchSetting = value; } }

        private void fileListView_KeyPress(object sender, KeyPressEventArgs e)
        {

        }

        public void SetTitle(Image titleImage, string titleText)
        {
        }
        /// <summary>
        /// Switches the list to details view with columns chosen by the current workspace.
        /// ListView.Clear removes the items as well as the columns, so the list has to be filled
        /// again afterwards. The first column takes the width the fixed columns leave, less 2
        /// pixels: in a 638-pixel list the default layout gives 638 - 160 - 100 - 2 = 376.
        /// </summary>
        public void ChangeListView()
        {
            int widthCol = 0;
            WorkSpaceEnum place = Program.MainController.CurrentWorkspace;
            if (place == WorkSpaceEnum.PERSONAL_CENTER_MY_LABEL || place == WorkSpaceEnum.PERSONAL_CENTER_MY_DOCUMENT
                || place == WorkSpaceEnum.SAFE_BOX_MY_LABEL || place == WorkSpaceEnum.SAFE_BOX_MY_DOCUMENT)
            {
                fileListView.Clear();
                fileListView.View = System.Windows.Forms.View.Details;
                fileListView.SmallImageList = this.SmallImageList;
                // The document and label layout has one more 100-pixel column, so its first column
                // is 100 pixels narrower: 276 in a 638-pixel list.
                widthCol = fileListView.Width - 160 - 100 - 2-100;
                fileListView.Columns.Add("文件名", widthCol, HorizontalAlignment.Center);
                fileListView.Columns.Add("标签", 100, HorizontalAlignment.Center);
                fileListView.Columns.Add("修改时间", 160, HorizontalAlignment.Center);
                fileListView.Columns.Add("大小", 100, HorizontalAlignment.Center);
                fileListView.FullRowSelect = true;
            }
            else if (place == WorkSpaceEnum.RECYCLE_BIN)
            {
                fileListView.Clear();
                fileListView.View = System.Windows.Forms.View.Details;
                fileListView.SmallImageList = this.SmallImageList;
                widthCol = fileListView.Width - 160 - 100 - 2 - 100-100;
                fileListView.Columns.Add("文件名", widthCol, HorizontalAlignment.Center);
                fileListView.Columns.Add("原位置", 160, HorizontalAlignment.Center);
                fileListView.Columns.Add("删除者", 100, HorizontalAlignment.Center);
                fileListView.Columns.Add("删除时间", 100, HorizontalAlignment.Center);
                fileListView.Columns.Add("大小", 100, HorizontalAlignment.Center);
                fileListView.FullRowSelect = true;
            }
            else if (place == WorkSpaceEnum.TRANSFER_FFT)
            {
                fileListView.Clear();
                fileListView.View = System.Windows.Forms.View.Details;
                fileListView.SmallImageList = this.SmallImageList;
                widthCol = fileListView.Width - 160 - 100 - 2 - 100 -100;
                fileListView.Columns.Add("文件名", widthCol, HorizontalAlignment.Center);
                fileListView.Columns.Add("状态", 100, HorizontalAlignment.Center);
                fileListView.Columns.Add("发送对象", 160, HorizontalAlignment.Center);
                fileListView.Columns.Add("发送时间", 100, HorizontalAlignment.Center);
                fileListView.Columns.Add("大小", 100, HorizontalAlignment.Center);
                fileListView.FullRowSelect = true;
            } 
            else if (place == WorkSpaceEnum.MYRECEIVE_FILE)
            {
                fileListView.Clear();
                fileListView.View = System.Windows.Forms.View.Details;
                fileListView.SmallImageList = this.SmallImageList;
                widthCol = fileListView.Width - 160 - 100 - 2 - 100 - 100;
                fileListView.Columns.Add("文件名", widthCol, HorizontalAlignment.Center);
                fileListView.Columns.Add("接收来源", 160, HorizontalAlignment.Center);
                fileListView.Columns.Add("接收时间", 100, HorizontalAlignment.Center);
                fileListView.Columns.Add("状态", 100, HorizontalAlignment.Center);
                fileListView.Columns.Add("大小", 100, HorizontalAlignment.Center);
                fileListView.FullRowSelect = true;
            }
            else if (place == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER)
            {
                fileListView.Clear();
                fileListView.View = System.Windows.Forms.View.Details;
                fileListView.SmallImageList = this.SmallImageList;
                widthCol = fileListView.Width - 160 - 100-100 - 2;
                fileListView.Columns.Add("文件名", widthCol, HorizontalAlignment.Center);
                fileListView.Columns.Add("修改时间", 160, HorizontalAlignment.Center);
                fileListView.Columns.Add("大小", 100, HorizontalAlignment.Center);
                fileListView.Columns.Add("共享者", 100, HorizontalAlignment.Center);
                fileListView.FullRowSelect = true;
            }
            else
            {
                fileListView.Clear();
                fileListView.View = System.Windows.Forms.View.Details;
                fileListView.SmallImageList = this.SmallImageList;
                widthCol = fileListView.Width - 160 - 100 - 2;
                fileListView.Columns.Add("文件名", widthCol, HorizontalAlignment.Center);
                fileListView.Columns.Add("修改时间", 160, HorizontalAlignment.Center);
                fileListView.Columns.Add("大小", 100, HorizontalAlignment.Center);
                fileListView.FullRowSelect = true;
            }
            // The view button always offers the other mode, so in details view it shows the
            // icon-view image and tooltip.
            mainMenubar.Btn_fileview.Image = Properties.Resources.iconview;
            mainMenubar.Btn_fileview.ToolTipText = "图标视图";
        }
        /// <summary>
        ///  点击其他按钮时重新加载图标视图为列表视图
        /// </summary>
        public void ChangeListView(int actionType)
        {
            // Uses the same layouts as the overload without arguments, but chooses them by the
            // action code that triggered the switch instead of by workspace. The codes grouped in
            // one branch share a column set.
            int widthCol = 0;
            if (actionType == 79 || actionType == 80 || actionType == 83 || actionType == 84 || actionType == 82) 
            {
                fileListView.Clear();
                fileListView.View = System.Windows.Forms.View.Details;
                fileListView.SmallImageList = this.SmallImageList;
                widthCol = fileListView.Width - 160 - 100 - 2-100;
                fileListView.Columns.Add("文件名", widthCol, HorizontalAlignment.Center);
                fileListView.Columns.Add("标签", 100, HorizontalAlignment.Center);
                fileListView.Columns.Add("修改时间", 160, HorizontalAlignment.Center);
                fileListView.Columns.Add("大小", 100, HorizontalAlignment.Center);
                fileListView.FullRowSelect = true;
            } 
            else if (actionType == 102)
            {
                fileListView.Clear();
                fileListView.View = System.Windows.Forms.View.Details;
                fileListView.SmallImageList = this.SmallImageList;
                widthCol = fileListView.Width - 160 - 100 - 2 - 100 - 100;
                fileListView.Columns.Add("文件名", widthCol, HorizontalAlignment.Center);
                fileListView.Columns.Add("接收来源", 160, HorizontalAlignment.Center);
                fileListView.Columns.Add("接收时间", 100, HorizontalAlignment.Center);
                fileListView.Columns.Add("状态", 100, HorizontalAlignment.Center);
                fileListView.Columns.Add("大小", 100, HorizontalAlignment.Center);
                fileListView.FullRowSelect = true;
            }
            else if (actionType == 101 || actionType==85)
            {
                fileListView.Clear();
                fileListView.View = System.Windows.Forms.View.Details;
                fileListView.SmallImageList = this.SmallImageList;
                widthCol = fileListView.Width - 160 - 100 - 2 - 100 - 100;
                fileListView.Columns.Add("文件名", widthCol, HorizontalAlignment.Center);
                fileListView.Columns.Add("状态", 100, HorizontalAlignment.Center);
                fileListView.Columns.Add("发送对象", 160, HorizontalAlignment.Center);
                fileListView.Columns.Add("发送时间", 100, HorizontalAlignment.Center);
                fileListView.Columns.Add("大小", 100, HorizontalAlignment.Center);
                fileListView.FullRowSelect = true;
            }
            else if (actionType == 90||actionType == 92)
            {
                fileListView.Clear();
                fileListView.View = System.Windows.Forms.View.Details;
                fileListView.SmallImageList = this.SmallImageList;
                widthCol = fileListView.Width - 160 - 100 - 2 - 100 -100;
                fileListView.Columns.Add("文件名", widthCol, HorizontalAlignment.Center);
                fileListView.Columns.Add("原位置", 160, HorizontalAlignment.Center);
                fileListView.Columns.Add("删除者", 100, HorizontalAlignment.Center);
                fileListView.Columns.Add("删除时间", 100, HorizontalAlignment.Center);
                fileListView.Columns.Add("大小", 100, HorizontalAlignment.Center);
                fileListView.FullRowSelect = true;
            } 
            else if(actionType == 81)
            {
                fileListView.Clear();
                fileListView.View = System.Windows.Forms.View.Details;
                fileListView.SmallImageList = this.SmallImageList;
                widthCol = fileListView.Width - 160 - 100-100 - 2;
                fileListView.Columns.Add("文件名", widthCol, HorizontalAlignment.Center);
                fileListView.Columns.Add("修改时间", 160, HorizontalAlignment.Center);
                fileListView.Columns.Add("大小", 100, HorizontalAlignment.Center);
                fileListView.Columns.Add("共享者", 100, HorizontalAlignment.Center);
                fileListView.FullRowSelect = true;
            }
            else
            {
                fileListView.Clear();
                fileListView.View = System.Windows.Forms.View.Details;
                fileListView.SmallImageList = this.SmallImageList;
                widthCol = fileListView.Width - 160 - 100 - 2;
                fileListView.Columns.Add("文件名", widthCol, HorizontalAlignment.Center);
                fileListView.Columns.Add("修改时间", 160, HorizontalAlignment.Center);
                fileListView.Columns.Add("大小", 100, HorizontalAlignment.Center);
                fileListView.FullRowSelect = true;
            }
            mainMenubar.Btn_fileview.Image = Properties.Resources.iconview;
            mainMenubar.Btn_fileview.ToolTipText = "图标视图";
        }
        /// <summary>
        /// Switches to details view only when the list is not already in it, so a second call does
        /// not clear the list again. Besides the workspaces handled by ChangeListView,
        /// FFT_FILECREATE gets the send layout here.
        /// </summary>
        public void SetListView()
        {
            if (fileListView.View != View.Details)
            {
                fileListView.Clear();
                fileListView.View = View.Details;
                fileListView.SmallImageList = this.SmallImageList;
                WorkSpaceEnum place = Program.MainController.CurrentWorkspace;
                int widthCol = 0;
                if (place == WorkSpaceEnum.PERSONAL_CENTER_MY_LABEL || place == WorkSpaceEnum.PERSONAL_CENTER_MY_DOCUMENT 
                    || place == WorkSpaceEnum.SAFE_BOX_MY_LABEL || place == WorkSpaceEnum.SAFE_BOX_MY_DOCUMENT)
                {
                    widthCol = fileListView.Width - 160 - 100 - 2 - 100;
                    fileListView.Columns.Add("文件名", widthCol, HorizontalAlignment.Center);
                    fileListView.Columns.Add("标签", 100, HorizontalAlignment.Center);
                    fileListView.Columns.Add("修改时间", 160, HorizontalAlignment.Center);
                    fileListView.Columns.Add("大小", 100, HorizontalAlignment.Center);
                    fileListView.FullRowSelect = true;
                }
                else if (place == WorkSpaceEnum.TRANSFER_FFT || place == WorkSpaceEnum.FFT_FILECREATE)
                {
                    widthCol = fileListView.Width - 160 - 100 - 2 - 100 - 100;
                    fileListView.Columns.Add("文件名", widthCol, HorizontalAlignment.Center);
                    fileListView.Columns.Add("状态", 100, HorizontalAlignment.Center);
                    fileListView.Columns.Add("发送对象", 160, HorizontalAlignment.Center);
                    fileListView.Columns.Add("发送时间", 100, HorizontalAlignment.Center);
                    fileListView.Columns.Add("大小", 100, HorizontalAlignment.Center);
                    fileListView.FullRowSelect = true;
                }
                else if (place == WorkSpaceEnum.MYRECEIVE_FILE)
                {
                    widthCol = fileListView.Width - 160 - 100 - 2 - 100 - 100;
                    fileListView.Columns.Add("文件名", widthCol, HorizontalAlignment.Center);
                    fileListView.Columns.Add("接收来源", 160, HorizontalAlignment.Center);
                    fileListView.Columns.Add("接收时间", 100, HorizontalAlignment.Center);
                    fileListView.Columns.Add("状态", 100, HorizontalAlignment.Center);
                    fileListView.Columns.Add("大小", 100, HorizontalAlignment.Center);
                    fileListView.FullRowSelect = true;
                }
                else if (place == WorkSpaceEnum.RECYCLE_BIN)
                {
                    fileListView.Clear();
                    fileListView.View = System.Windows.Forms.View.Details;
                    fileListView.SmallImageList = this.SmallImageList;
                    widthCol = fileListView.Width - 160 - 100 - 2 - 100-100;
                    fileListView.Columns.Add("文件名", widthCol, HorizontalAlignment.Center);
                    fileListView.Columns.Add("原位置", 160, HorizontalAlignment.Center);
                    fileListView.Columns.Add("删除者", 100, HorizontalAlignment.Center);
                    fileListView.Columns.Add("删除时间", 100, HorizontalAlignment.Center);
                    fileListView.Columns.Add("大小", 100, HorizontalAlignment.Center);
                    fileListView.FullRowSelect = true;
                }
                else if (place == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER)
                {
                    fileListView.Clear();
                    fileListView.View = System.Windows.Forms.View.Details;
                    fileListView.SmallImageList = this.SmallImageList;
                    widthCol = fileListView.Width - 160 - 100-100 - 2;
                    fileListView.Columns.Add("文件名", widthCol, HorizontalAlignment.Center);
                    fileListView.Columns.Add("修改时间", 160, HorizontalAlignment.Center);
                    fileListView.Columns.Add("大小", 100, HorizontalAlignment.Center);
                    fileListView.Columns.Add("共享者", 100, HorizontalAlignment.Center); 
                    fileListView.FullRowSelect = true;
                }
                else
                {
                    widthCol = fileListView.Width - 160 - 100 - 2;
                    fileListView.Columns.Add("文件名", widthCol, HorizontalAlignment.Center);
                    fileListView.Columns.Add("修改时间", 160, HorizontalAlignment.Center);
                    fileListView.Columns.Add("大小", 100, HorizontalAlignment.Center);
                    fileListView.FullRowSelect = true;
                }
                mainMenubar.Btn_fileview.Image = Properties.Resources.iconview;
                mainMenubar.Btn_fileview.ToolTipText = "图标视图";
            }
        }
        /// <summary>
        /// Switches to large icon view only when the list is not already in it. Owner drawing is
        /// turned on so fileListView_DrawItem paints the badges and progress circles, and the
        /// button then offers list view.
        /// </summary>
        public void SetIconView()
        {
            if (fileListView.View != View.LargeIcon)
            {
                fileListView.Clear();
                fileListView.View = System.Windows.Forms.View.LargeIcon;
                fileListView.OwnerDraw = true;
                fileListView.LargeImageList = this.FileImageList;
                mainMenubar.Btn_fileview.Image = Properties.Resources.listview;
                mainMenubar.Btn_fileview.ToolTipText = "列表视图";
            }
        }

        #endregion
       

        #region 拖拽
    
        /// <summary>
        /// Accepts only file drops and shows the move cursor; any other data is refused.
        /// </summary>
        private void fileListView_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Move;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Uploads files dropped onto the list. A drop whose placeholder name contains
        /// DRAG_SOURCE_PREFIX came from this list's own drag and is ignored. A drop while the
        /// toolbar path contains 搜索 gets an error instead.
        /// </summary>
        private void fileListView_DragDrop(object sender, DragEventArgs e)
        {
            bool uploadAvaliable = false;

            if(this.dragItemTempFileName.IndexOf(DRAG_SOURCE_PREFIX)<0 && mainToolbar.GetPath().ToString().IndexOf("搜索") < 0) 
            {
                WorkSpaceEnum currentWorkspace = Program.MainController.CurrentWorkspace;
                // The upload permission only matters for the shared file view. The other listed
                // workspaces upload without checking it.
                uploadAvaliable = Program.UI.MainForm.MainMenubar.MenuCloudCenter.GetUploadPermission();

                if(currentWorkspace == WorkSpaceEnum.PERSONAL_CENTER_MY_DOCUMENT 
                    || currentWorkspace == WorkSpaceEnum.TRANSFER_FFT_FILE 
                    || currentWorkspace == WorkSpaceEnum.SAFE_BOX_MY_DOCUMENT
                    || (currentWorkspace == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE && uploadAvaliable))
                {
                    // 上传限制
                    string[] drags = (string[])e.Data.GetData(DataFormats.FileDrop, true);

                    // Size and format limits are checked only when exactly one path is dropped. A
                    // drop of several paths goes straight to upload.
                    if(drags != null && drags.Length == 1)
                    {
                        FileLimitedType res = Util.FileLimited(drags[0]);// 不判断是否为文件夹了。
                        if(res == FileLimitedType.OUTOFSIZE)
                        {
                            // Shows the limit from Program.uploadFileLimitSize in megabytes and
                            // stops without uploading.
                            Util.ShowMessageBox("单个文件大小超出系统限定上传大小：" + Program.uploadFileLimitSize + "M", MyMessageBoxIcon.Error, Program.UI.MainForm);
                            return;
                        }
                        else if(res == FileLimitedType.UNVALIDFORMAT)
                        {
                            Util.ShowMessageBox("不支持该格式的文件上传！", MyMessageBoxIcon.Error, Program.UI.MainForm);
                            return;
                        }
                    }

                    if(drags != null && drags.Length > 0)
                    {
                        // The whole array, files and folders alike, is passed to action 24.
                        Program.MainController.DoAction(24, drags);
                    }
                }
                else
                {
                    // Refused drops explain why. The shared file view reports a missing upload
                    // permission; every other workspace reports that drag upload is unsupported.
                    if(currentWorkspace == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE) 
                    { 
                        //无权限弹框
                        Util.ShowMessageBox("操作失败：该目录没有上传文件的权限", MyMessageBoxIcon.Error, this);
                    }
                    else 
                    {
                        //不支持弹窗             
                        Util.ShowMessageBox("操作失败：该目录不支持文件拖拽上传", MyMessageBoxIcon.Error, this);
                    }

                }
            }
            else if(this.dragItemTempFileName.IndexOf(DRAG_SOURCE_PREFIX) < 0)
            {
                //不支持弹窗
                Util.ShowMessageBox("操作失败：该目录不支持文件拖拽上传", MyMessageBoxIcon.Error, this);
            }

            // The sort reset runs after every drop, including ignored and refused ones.
            Program.UI.MainForm.MainMenubar.SetsortType("action_sort_filename");
            Program.UI.MainForm.MainMenubar.SetsortOrder(1);
        }
        /// <summary>
        /// Returns the texts of the selected items, or null rather than an empty array when nothing
        /// is selected.
        /// </summary>
        private string[] GetSelection()
        {
            if (fileListView.SelectedItems.Count == 0)
                return null;

            string[] itemArray = new string[fileListView.SelectedItems.Count];

            int i = 0;
            foreach (ListViewItem item in fileListView.SelectedItems)
            {
                itemArray[i++] = item.Text;
            }
            return itemArray;
        }
       

        /// <summary>
        /// Starts a drag of the selection out to the file system. An empty placeholder named after
        /// the first selected item is created in the temp folder and offered as a file drop.
        /// Watchers on the drop roots report where a copy of it gets created, and that folder
        /// becomes the download target. DoDragDrop blocks until the drop ends, so the code after it
        /// runs once the drag is over.
        /// </summary>
        private void fileListView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            bool downloadAvaliable = false;
            // Cleared first, so a path left over from an earlier drag cannot be taken for this
            // drag's target.
            dropPath = "";
            downloadAvaliable = Program.UI.MainForm.MainMenubar.MenuCloudCenter.GetDownloadPermission();
            WorkSpaceEnum place = Program.MainController.CurrentWorkspace;

            // Workspaces where dragging out starts a download; the shared file view also needs
            // download permission. Other workspaces still run the same drag, but only to show an
            // error once it ends.
            if (place == WorkSpaceEnum.PERSONAL_CENTER_MY_DOCUMENT
                || place == WorkSpaceEnum.PERSONAL_CENTER_MY_LABEL
                || place == WorkSpaceEnum.SAFE_BOX_MY_DOCUMENT
                || place == WorkSpaceEnum.TRANSFER_FFT_FILE
                || place == WorkSpaceEnum.SAFE_BOX_MY_LABEL
                || (place == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE && downloadAvaliable)
                || place == WorkSpaceEnum.MYRECEIVE_FILE)
            {
                if (itemDragStart && objDragItem != null)
                {

                    // With a temp folder of C:\Tmp\ and a first item named a.doc, the placeholder
                    // is C:\Tmp\__DragNDrop__Temp__a.doc.tmp, which matches the watchers' filter.
                    dragItemTempFileName = string.Format("{0}{1}{2}.tmp", Path.GetTempPath(), DRAG_SOURCE_PREFIX,
                                                        fileListView.SelectedItems[0].Text);

                    try
                    {
                        Util.CreateDragItemTempFile(dragItemTempFileName);

                        string[] dragFiles = { dragItemTempFileName };
                        DataObject dragData = new DataObject(DataFormats.FileDrop, dragFiles);

                        // The watchers are created after the placeholder is written, so its own
                        // creation in the temp folder is not reported.
                        CreateFileWatchers();                          

                        DoDragDrop(dragData, DragDropEffects.Move);

                        
                        // The short pause gives a watcher callback that is still running time to
                        // set dropPath before the watchers are disposed.
                        Thread.Sleep(100);
                        ClearDragData();

                        // A path under AppData\Local\Temp counts as no real drop. Any other folder
                        // is passed to action 25 as a separate string copy.
                        if (dropPath != "" && dropPath.IndexOf(@"AppData\Local\Temp") < 0)  //不是内部拖动
                        {
                            Program.MainController.DoAction(25, new string(dropPath.ToCharArray()), null);
                        }
                        SHChangeNotify(0x08000000, 0x1000, IntPtr.Zero, IntPtr.Zero);  //桌面刷新           
                    }
                    catch (Exception ex)
                    {                       
                        MessageBox.Show(ex.Message, "DragNDrop Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                  

                }
            }
            else
            {
                if (itemDragStart && objDragItem != null)
                {
                    try
                    {
                        dragItemTempFileName = string.Format("{0}{1}{2}.tmp", Path.GetTempPath(), DRAG_SOURCE_PREFIX,
                                                     fileListView.SelectedItems[0].Text);

                        Util.CreateDragItemTempFile(dragItemTempFileName);
                        string[] dragFiles = { dragItemTempFileName };
                        DataObject dragData = new DataObject(DataFormats.FileDrop, dragFiles);
                        CreateFileWatchers();

                        DoDragDrop(dragData, DragDropEffects.Move);
                        Thread.Sleep(100);
                        ClearDragData();
                        // In the refused workspaces, a non-empty dropPath means the placeholder
                        // did land in a folder, so the user is told why nothing was downloaded.
                        if (place == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE && dropPath != "")
                        {
                            Util.ShowMessageBox("操作失败：您选择的一个或者多个文件没有下载权限", MyMessageBoxIcon.Error, this); 
                        }
                        else if (dropPath != "")
                        {
                            Util.ShowMessageBox("操作失败：该目录不支持下载文件", MyMessageBoxIcon.Error, this); 
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, "DragNDrop Error", MessageBoxButtons.OK,
                                        MessageBoxIcon.Error);
                    }
                }
            }
        }
      

        private void fileListView_DragLeave(object sender, EventArgs e)
        {
           
        }

        /// <summary>
        /// Calls CreateFileWatchers, which builds watchers only while none exist, and reports any
        /// error in a message box.
        /// </summary>
        private static void TempDirectoryWatcherCreated(object sender, FileSystemEventArgs e)
        {
            try
            {
                CreateFileWatchers();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "DragNDrop Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        /// <summary>
        /// Watcher callback for a newly created placeholder file; any error is swallowed.
        /// </summary>
        private static void FileWatcherCreated(object sender, FileSystemEventArgs e)
        {
            try
            {
                OnFileDropPathFound(e.FullPath);
            }
            catch (Exception )
            {
            }
        }
        #region Event Handler Methods 
        /// <summary>
        /// Records the folder of a newly created placeholder as dropPath and deletes the file
        /// there, unless that folder is under AppData\Local\Temp. It acts only while objDragItem is
        /// set and then clears it, so only the first placeholder reported for a drag counts.
        /// </summary>
        private static void OnFileDropPathFound(string dropedFilePath)
        {
            try
            {               

                if (dropedFilePath.Trim() != string.Empty && objDragItem != null)
                {                   

                    // Cuts the path at its last backslash: D:\Work\__DragNDrop__Temp__a.doc.tmp
                    // gives D:\Work.
                    dropPath = dropedFilePath.Substring(0, dropedFilePath.LastIndexOf('\\'));//拖拽到的文件夹路径

                    if (dropPath.IndexOf(@"AppData\Local\Temp") < 0)
                    {
                        if (File.Exists(dropedFilePath))
                        {
                            File.Delete(dropedFilePath);   //删除将被拖对象在临时目录下的tmp文件
                        }                        
                    }
                }
                objDragItem = null;
            }
            catch (Exception )
            {
            }
        }
        #endregion


        #region DragNDrop Method

        /// <summary>
        /// Builds one FileSystemWatcher for each existing root returned by Util.GetDropRoots. Each
        /// one watches all subfolders for new files named with DRAG_SOURCE_PREFIX, then anything,
        /// then .tmp. Nothing happens while watchers already holds a table.
        /// </summary>
        public static void CreateFileWatchers()
        {
            try
            {
                if (watchers == null)
                {
                    // x only advances for roots that exist, so the keys run from file_watcher0
                    // without gaps. ClearFileWatchers depends on this when it looks the watchers
                    // up by count.
                    int x = 0;
                    Hashtable tablewatchers = new Hashtable();

                    // one drive letter...
                    foreach (string driveLetter in Util.GetDropRoots())
                    {
                        if (Directory.Exists(driveLetter))
                        {
                            FileSystemWatcher fileWatcher = new FileSystemWatcher();
                            fileWatcher.Filter = String.Format("{0}*.tmp", new
                                object[]
                                                             {DRAG_SOURCE_PREFIX});
                            // Only file-name changes are watched, which covers a file being
                            // created in or moved into a folder.
                            fileWatcher.NotifyFilter = NotifyFilters.FileName;
                            fileWatcher.Created +=
                                new FileSystemEventHandler(FileWatcherCreated);
                            fileWatcher.IncludeSubdirectories = true;
                            fileWatcher.Path = driveLetter;
                            fileWatcher.EnableRaisingEvents = true;
                            tablewatchers.Add("file_watcher" + x.ToString(), fileWatcher);
                            x++;
                        }
                    }
                    // The static field is assigned only after the loop, so other code sees either
                    // no table or the complete new one.
                    watchers = tablewatchers;
                    tablewatchers = null;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "DragNDrop Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Disposes every watcher and sets the table back to null, so the next drag builds a fresh
        /// set. A null table returns at once, and errors are swallowed.
        /// </summary>
        public static void ClearFileWatchers()
        {
            if (watchers == null)
            {
                return;
            }

            try
            {
                lock (watchers)
                {
                    if (watchers != null && watchers.Count > 0)
                    {
                        for (int i = 0; i < watchers.Count; i++)
                        {
                            ((FileSystemWatcher)
                              watchers["file_watcher" + i.ToString()])
                                .Dispose();
                        }
                        watchers.Clear();
                        watchers = null;
                    }
                }
            }
            catch (Exception )
            {
                
            }
        }

        /// <summary>
        /// Resets all drag state: the watchers, the drag candidate, the placeholder name and the
        /// start flag. It runs at every mouse down and after every drag, so each drag begins from a
        /// clean state.
        /// </summary>
        private void ClearDragData()
        {
            try
            {
                ClearFileWatchers();
                objDragItem = null;
                dragItemTempFileName = string.Empty;
                itemDragStart = false;
            }
            catch (Exception )
            {
            }
        }

        #endregion

        #endregion

        #region FormCallBack

        [System.Runtime.InteropServices.DllImportAttribute("Shell32.dll", EntryPoint="SHChangeNotify", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern void SHChangeNotify(uint wEventId, uint uFlags, IntPtr dwItem1, IntPtr dwItem2);


        #endregion

        /// <summary>
        /// The item currently painted with the hover colour, kept so its colour can be restored
        /// when the mouse moves to another item or off the items.
        /// </summary>
        private ListViewItem _OldItem = null;//记录刚移除鼠标事件的Item
        private Color hcolor = Color.FromArgb(244, 250, 254);

        /// <summary>
        /// Hover highlight: the item under the cursor gets hcolor, but only if its back colour
        /// still equals the list's. An item coloured for another reason keeps its colour.
        /// </summary>
        private void fileListView_MouseMove(object sender, MouseEventArgs e)
        {
            xpos = e.X;
            ypos = e.Y;
            ListView lv = (ListView)sender;
            ListViewItem lvi = lv.GetItemAt(xpos, ypos);
            if (lvi != null)     //当鼠标移动到Item上时，显示背景色HighLight
            {
                if (lvi.BackColor.Equals(lv.BackColor))
                {
                    lvi.BackColor = hcolor;
                }
                if (_OldItem == null)
                {
                    _OldItem = lvi;
                }
                else if (_OldItem != null && !_OldItem.Equals(lvi))     
                {
                    // Moving to a different item restores the previous one to the list's back
                    // colour.
                    _OldItem.BackColor = lv.BackColor;
                    _OldItem = lvi;
                }
            }
            else
            {
                if (_OldItem != null)
                {
                    _OldItem.BackColor = lv.BackColor;
                    _OldItem = null;
                }      
            }
        }

        /// <summary>
        /// When the list gets focus after a search result was picked, that file is found by Id, and
        /// the list is focused, the item selected and scrolled into view. SearchResultItem.File is
        /// then cleared, so this happens once per pick even when the file was not found.
        /// </summary>
        private void fileListView_Focus(object sender, EventArgs e)
        {
            NorsarelFileInfo file = SearchResultItem.File;

            if (file != null)
            {
                int index = search_Selectfile(file);
                if (index >= 0)
                {
                    fileListView.Focus();
                    fileListView.Items[index].Selected = true;
                    fileListView.Items[index].EnsureVisible();
                }
                SearchResultItem.File = null;
            }
        }

        private void fileListView_Lostfocus(object sender, EventArgs e)
        {
            fileListView.Refresh();
        }
        /// <summary>
        /// Linear scan that returns the position of the first item whose file Id equals the given
        /// one, or -1 if none matches. The position counts every item, including any skipped as
        /// null.
        /// </summary>
        private int  search_Selectfile(NorsarelFileInfo file)
        {
            string ids = file.Id;
            int isIndex = 0;
            foreach (ListViewItem item in fileListView.Items)
            {
                if (item != null)
                {
                    NorsarelFileInfo info = item.Tag as NorsarelFileInfo;
                    if (info.Id == ids)
                    {
                        return isIndex;
                    }
                }
                isIndex++ ;
            }
            return -1;            
        }

        /// <summary>
        /// Each of these menu handlers starts its action, then resets the menu bar's sort state to
        /// file name, ascending.
        /// </summary>
        private void action_upload_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction(1, null);
            Program.UI.MainForm.MainMenubar.SetsortType("action_sort_filename");
            Program.UI.MainForm.MainMenubar.SetsortOrder(1);
        }

        /// <summary>
        /// The second argument of action 12 selects what is created and differs for each menu item:
        /// 4 here, then 0, 2, 1 and 3 in the four handlers below.
        /// </summary>
        private void action_NewFold_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction(12, 4);
            Program.UI.MainForm.MainMenubar.SetsortType("action_sort_filename");
            Program.UI.MainForm.MainMenubar.SetsortOrder(1);
        }

        private void action_NewWord_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction(12, 0);
            Program.UI.MainForm.MainMenubar.SetsortType("action_sort_filename");
            Program.UI.MainForm.MainMenubar.SetsortOrder(1);
        }

        private void action_NewExcel_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction(12, 2);
            Program.UI.MainForm.MainMenubar.SetsortType("action_sort_filename");
            Program.UI.MainForm.MainMenubar.SetsortOrder(1);
        }

        private void action_NewPoint_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction(12, 1);
            Program.UI.MainForm.MainMenubar.SetsortType("action_sort_filename");
            Program.UI.MainForm.MainMenubar.SetsortOrder(1);
        }

        private void action_NewText_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction(12, 3);
            Program.UI.MainForm.MainMenubar.SetsortType("action_sort_filename");
            Program.UI.MainForm.MainMenubar.SetsortOrder(1);
        }

        private void action_uploadFold_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction(2, null);
            Program.UI.MainForm.MainMenubar.SetsortType("action_sort_filename");
            Program.UI.MainForm.MainMenubar.SetsortOrder(1);
        }

        /// <summary>
        /// Unchecks all four sort keys and checks the given item, so exactly one key is checked
        /// afterwards.
        /// </summary>
        private void singleCheck(object sender)
        {
            action_sort_filename.Checked = false;
            action_sort_fileType.Checked = false;
            action_sort_size.Checked = false;
            action_sort_time.Checked = false;

            (sender as ToolStripMenuItem).Checked = true;
        }

        /// <summary>
        /// Maps the checked sort key back to the action code set in AddListener, or returns null
        /// when no key is checked.
        /// </summary>
        private object getSortTag()
        {
            object result = null; ;
            if (action_sort_filename.Checked)
            {
                result = 66;
            }
            else if (action_sort_fileType.Checked)
            {
                result = 68;
            }
            else if (action_sort_size.Checked)
            {
                result = 67; ;
            }
            else if (action_sort_time.Checked)
            {
                result = 69;
            }
            return result;
        }
        /// <summary>
        /// Returns the checked key's item name for the menu bar, falling back to the file name key.
        /// </summary>
        private string GetSortType()
        {
            string result = "action_sort_filename";
            if (action_sort_filename.Checked)
            {
                result = "action_sort_filename";
            }
            else if (action_sort_fileType.Checked)
            {
                result = "action_sort_fileType";
            }
            else if (action_sort_size.Checked)
            {
                result = "action_sort_size"; ;
            }
            else if (action_sort_time.Checked)
            {
                result = "action_sort_time";
            }
            return result;
        }

        /// <summary>
        /// The direction items re-sort by the current key. Ascending sends "asc" with order 1, and
        /// descending sends "desc" with order 2.
        /// </summary>
        private void action_asc_Click(object sender, EventArgs e)
        {
            action_asc.Checked = true;
            action_dec.Checked = false;
            object tag = getSortTag();
            Program.MainController.DoAction((int)tag, "asc");
            string type = GetSortType();
            Program.UI.MainForm.mainMenubar.SetsortType(type);
            Program.UI.MainForm.mainMenubar.SetsortOrder(1);
        }

        private void action_dec_Click(object sender, EventArgs e)
        {
            action_asc.Checked = false;
            action_dec.Checked = true;
            object tag = getSortTag();
            Program.MainController.DoAction((int)tag, "desc");
            string type = GetSortType();
            Program.UI.MainForm.mainMenubar.SetsortType(type);
            Program.UI.MainForm.mainMenubar.SetsortOrder(2);
        }

        /// <summary>
        /// Before the sort submenu opens, its check marks are copied from the menu bar's state. Key
        /// 1 is file name, 2 time, 3 type and 4 size; any other value leaves the keys as they were.
        /// Order 1 checks ascending, and any other value checks descending.
        /// </summary>
        private void action_sort_DropDownOpened(object sender, EventArgs e)
        {
            int sortType = Program.UI.MainForm.mainMenubar.GetsortType();
            if (sortType == 1)
            {
                singleCheck(action_sort_filename);
            }
            else if (sortType == 2)
            {
                singleCheck(action_sort_time);
            }
            else if (sortType == 3)
            {
                singleCheck(action_sort_fileType);
            }
            else if (sortType == 4)
            {
                singleCheck(action_sort_size);
            }



            int sortOrder = Program.UI.MainForm.mainMenubar.GetSortOrder();
            if (sortOrder == 1)
            {
                action_asc.Checked = true;
                action_dec.Checked = false;             
            }
            else
            {
                action_dec.Checked = true;
                action_asc.Checked = false;                
            }

        }

        /// <summary>
        /// Reloads the current folder with action 28 in the shared center views and action 0
        /// elsewhere. It then rebuilds the details columns unless the list is in large icon view.
        /// </summary>
        private void action_Refresh_Click(object sender, EventArgs e)
        {
            //受限分享的刷新
            WorkSpaceEnum place = Program.MainController.CurrentWorkspace;
            if(place == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER || place == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE)
            {
                Program.MainController.DoAction(28, null);
            }
            else
            {
                Program.MainController.DoAction(0, null);
            }


            // Only two column layouts are rebuilt here: the document and label one, and the
            // default one. Action 29 follows the rebuild.
            if (fileListView.View != View.LargeIcon)
            {
                fileListView.Clear();
                fileListView.View = View.Details;
                fileListView.SmallImageList = this.SmallImageList;
                place = Program.MainController.CurrentWorkspace;
                int widthCol = 0;
                if (place == WorkSpaceEnum.PERSONAL_CENTER_MY_LABEL || place == WorkSpaceEnum.PERSONAL_CENTER_MY_DOCUMENT
                    || place == WorkSpaceEnum.SAFE_BOX_MY_LABEL || place == WorkSpaceEnum.SAFE_BOX_MY_DOCUMENT)
                {
                    widthCol = fileListView.Width - 160 - 100 - 2-100;
                    fileListView.Columns.Add("文件名", widthCol, HorizontalAlignment.Center);
                    fileListView.Columns.Add("标签", 100, HorizontalAlignment.Center);
                    fileListView.Columns.Add("修改时间", 160, HorizontalAlignment.Center);
                    fileListView.Columns.Add("大小", 100, HorizontalAlignment.Center);
                    fileListView.FullRowSelect = true;
                }
                else
                {
                    widthCol = fileListView.Width - 160 - 100 - 2;
                    fileListView.Columns.Add("文件名", widthCol, HorizontalAlignment.Center);
                    fileListView.Columns.Add("修改时间", 160, HorizontalAlignment.Center);
                    fileListView.Columns.Add("大小", 100, HorizontalAlignment.Center);
                    fileListView.FullRowSelect = true;
                }
                mainMenubar.Btn_fileview.Image = Properties.Resources.iconview;
                mainMenubar.Btn_fileview.ToolTipText = "图标视图";
                Program.MainController.DoAction(29, null);
            }

            // Action 48 runs in both view modes and is followed by the sort reset.
            Program.MainController.DoAction(48);
            Program.UI.MainForm.MainMenubar.SetsortType("action_sort_filename");
            Program.UI.MainForm.MainMenubar.SetsortOrder(1);
        }

        /// <summary>
        /// Both view items send the same action 229, so each is guarded by its Checked state;
        /// choosing the mode that is already checked does nothing.
        /// </summary>
        private void action_SeByImage_Click(object sender, EventArgs e)
        {
            if (!action_SeByImage.Checked)
            {
                Program.MainController.DoAction(229);
                action_SeByImage.Checked = true;
                action_SeeByList.Checked = false;
            }
        }

        private void action_SeeByList_Click(object sender, EventArgs e)
        {
            if (!action_SeeByList.Checked)
            {
                Program.MainController.DoAction(229);
                action_SeByImage.Checked = false;
                action_SeeByList.Checked = true;
            }
        }

        /// <summary>
        /// When the submenu opens, the check marks follow the list's actual view, since other code
        /// can switch the view.
        /// </summary>
        private void action_See_DropDownOpened(object sender, EventArgs e)
        {
            if (fileListView.View == View.LargeIcon)
            {
                action_SeByImage.Checked = true;
                action_SeeByList.Checked = false;
            }
            else
            {
                action_SeByImage.Checked = false;
                action_SeeByList.Checked = true;
            }
        }
        #region new ViewVersion 220
        /// <summary>
        /// True when any path on the clipboard contains the Copy_FromListView marker, meaning the
        /// clipboard holds this list's Ctrl+C placeholder rather than files from elsewhere. An
        /// empty collection gives false.
        /// </summary>
        public bool getpasteFlag(StringCollection copiedFiles)
        {
            for (int i = 0; i < copiedFiles.Count; i++)
            {
                if (copiedFiles[i].Contains(Copy_FromListView))//文件名中含有_ListViewPaste”
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// True when the clipboard's file drop list holds at least one path that Util.isDirectory
        /// does not report as a directory. It is used to enable the paste entry.
        /// </summary>
        private bool IsContainFile()
        {
             StringCollection copiedFiles = new StringCollection();
             copiedFiles = Clipboard.GetFileDropList();
             if (copiedFiles != null)
             {
                 for (int i = 0; i < copiedFiles.Count; i++)
                 {
                     if (!Util.isDirectory(copiedFiles[i]))
                     {
                         return true;
                     }
                 }
             }   
             return false;
        }

        /// <summary>
        /// Pastes in one of two ways. Paths copied elsewhere are uploaded as a string array through
        /// action 22. A Ctrl+C made in this list is pasted by sending the Ids in
        /// Program.MainController.DownLoadFileList, stored at copy time, through action 26. An
        /// empty clipboard does nothing.
        /// </summary>
        private void pasteFile()
        {
            StringCollection copiedFiles = new StringCollection();
            copiedFiles = Clipboard.GetFileDropList();
            bool pasteFlag = getpasteFlag(copiedFiles);
            if (copiedFiles.Count > 0 && !pasteFlag)
            {
                if (copiedFiles[0].IndexOf(Copy_FromListView) < 0)
                {
                    string[] files = new string[copiedFiles.Count];
                    copiedFiles.CopyTo(files, 0);
                    Program.MainController.DoAction(22, files);//文件上传new 220
                }
            }
            else if (copiedFiles.Count > 0)
            {
                if (pasteFlag)
                {
                    string selectIds = "";
                    // Joins the Ids with commas and no trailing comma, so Ids a, b and c give
                    // "a,b,c".
                    for (int i = 0; i < Program.MainController.DownLoadFileList.Count; i++)
                    {
                        if (i == Program.MainController.DownLoadFileList.Count - 1)
                        {
                            selectIds += Program.MainController.DownLoadFileList[i].Id;
                        }
                        else
                        {
                            selectIds = selectIds + Program.MainController.DownLoadFileList[i].Id + ",";
                        }
                    }
                    Program.MainController.DoAction(26, selectIds);
                }

            }
        }
        #endregion
        private void action_paste_Click(object sender, EventArgs e)
        {
            pasteFile();
        }

        /// <summary>
        /// Keyboard shortcuts for the list. Each modifier check compares against a single key, so a
        /// combination such as Ctrl+Shift+C matches none of them.
        /// </summary>
        private void fileListView_KeyDown(object sender, KeyEventArgs e)
        {
            WorkSpaceEnum place = Program.MainController.CurrentWorkspace;
            if (place == WorkSpaceEnum.PERSONAL_CENTER_MY_DOCUMENT || place == WorkSpaceEnum.SAFE_BOX_MY_DOCUMENT
                || place == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE)
            {
                // Shift+F10 with nothing selected opens the blank-area menu at the last mouse
                // position. Paste is enabled only when the clipboard holds a file, and upload is
                // disabled in the shared file view without upload permission.
                if (e.Modifiers.CompareTo(Keys.Shift) == 0 && e.KeyCode == Keys.F10 && fileListView.SelectedItems.Count == 0)
                {
                    Point point = new Point(xpos, ypos);
                    if (IsContainFile())
                    {
                        action_paste.Enabled = true;
                    }
                    else
                    {
                        action_paste.Enabled = false;
                    }
                    action_upload.Enabled = true;
                    action_uploadFold.Enabled = true;
                    if (place == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE)
                    {
                        bool uploadAvaliable = Program.UI.MainForm.MainMenubar.MenuCloudCenter.GetUploadPermission();
                        if (!uploadAvaliable)
                        {
                            action_upload.Enabled = false;
                            action_uploadFold.Enabled = false;
                        }
                    }
                    contextMenuBlank.Show(fileListView, point);
                }
            }

            // Ctrl+C works in personal and safe box documents, FFT files, and the shared file view
            // with download permission, and only with a selection. It does not copy file contents:
            // it writes an empty placeholder named with Copy_FromListView and the first item's
            // text. It stores every selected file-info object in
            // Program.MainController.DownLoadFileList and puts only the placeholder on the
            // clipboard.
            if (e.Modifiers.CompareTo(Keys.Control) == 0 && e.KeyCode == Keys.C)
            {
                    place = Program.MainController.CurrentWorkspace;
                    if ((place == WorkSpaceEnum.PERSONAL_CENTER_MY_DOCUMENT || place == WorkSpaceEnum.SAFE_BOX_MY_DOCUMENT
                            || (place == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE && Program.UI.MainForm.MainMenubar.MenuCloudCenter.GetDownloadPermission())
                            || place == WorkSpaceEnum.TRANSFER_FFT_FILE)
                        && fileListView.SelectedItems.Count > 0)
                    {
                        StringCollection copiedFiles = new StringCollection();
                        dragItemPasteFileName = string.Format("{0}{1}{2}.caj", Path.GetTempPath(), Copy_FromListView,
                                                    fileListView.SelectedItems[0].Text);
                        Util.CreateDragItemTempFile(dragItemPasteFileName);
                        List<NorsarelFileInfo> files = new List<NorsarelFileInfo>();
                        foreach (ListViewItem lvi in fileListView.SelectedItems)
                        {
                            files.Add(lvi.Tag as NorsarelFileInfo);
                        }
                        Program.MainController.DownLoadFileList = files;//downLoadFileList赋值
                        copiedFiles.Add(dragItemPasteFileName);
                        Clipboard.SetFileDropList(copiedFiles);
                    }
            }
            // Ctrl+V works only in personal documents and safe box documents.
            if (e.Modifiers.CompareTo(Keys.Control) == 0 && e.KeyCode == Keys.V)
            {
                place = Program.MainController.CurrentWorkspace;
                if ((place == WorkSpaceEnum.PERSONAL_CENTER_MY_DOCUMENT || place == WorkSpaceEnum.SAFE_BOX_MY_DOCUMENT))
                {
                    pasteFile();
                }
            }
            if (e.Modifiers.CompareTo(Keys.Control) == 0 && e.KeyCode == Keys.A)//CONTROL+A
            {
                foreach (ListViewItem lvi in fileListView.Items)
                {
                    lvi.Selected = true;
                }
            }
            // Escape and Backspace both start action 74, with or without modifiers.
            if (e.KeyCode ==  Keys.Escape || e.KeyCode == Keys.Back)
            {
                    Program.MainController.DoAction(74);//处理退回上一层
            }
        }

        /// <summary>
        /// Every press resets the drag state. A left press with a selection then records the first
        /// selected item's text as the drag candidate that fileListView_ItemDrag needs.
        /// </summary>
        private void fileListView_MouseDown(object sender, MouseEventArgs e)
        {
            fileListViewMouseDown = true;
            // 如果是左键
            ClearDragData();
            if (e.Button == MouseButtons.Left && fileListView.SelectedItems.Count > 0)
            {
                objDragItem = fileListView.SelectedItems[0].Text;
                itemDragStart = true;
            }

            WorkSpaceEnum place = Program.MainController.CurrentWorkspace;
            // A press on empty space in the document views opens or closes the blank-area menu and
            // returns. The backup view uses its own menu instead.
            if ((place == WorkSpaceEnum.PERSONAL_CENTER_MY_DOCUMENT || place == WorkSpaceEnum.SAFE_BOX_MY_DOCUMENT
                || place == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE) && fileListView.HitTest(e.X, e.Y).Item == null)
                
            {
                #region show开头右键
                if (e.Button == MouseButtons.Right)
                {
                    if (IsContainFile())
                    {
                        action_paste.Enabled = true;
                    }
                    else
                    {
                        action_paste.Enabled = false;
                    }
                    action_upload.Enabled = true;
                    action_uploadFold.Enabled = true;
                    action_newFolder.Enabled = true;

                    // The same menu instance is reused. In the shared file view paste is hidden,
                    // and upload and new are disabled when the menu bar reports no upload or no
                    // new-folder permission. Elsewhere paste is shown again.
                    if (place == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE)
                    {
                        action_paste.Visible = false;
                        bool uploadAvaliable = Program.UI.MainForm.MainMenubar.MenuCloudCenter.GetUploadPermission();
                        // 没有上传权限时屏蔽上传
                        if (!uploadAvaliable)
                        {
                            action_upload.Enabled = false;
                            action_uploadFold.Enabled = false;
                        }
                        
                        // 没有新建权限时屏蔽新建
                        bool addAvaliable = Program.UI.MainForm.MainMenubar.MenuCloudCenter.GetNewFolderPermission();
                        if (!addAvaliable)
                        {
                            action_newFolder.Enabled = false;
                        }
                    }
                    else
                    {
                        action_paste.Visible = true;
                    }

                    contextMenuBlank.Show(fileListView, e.Location);
                    return;
                }
                else if (e.Button == MouseButtons.Left)
                {
                    contextMenuBlank.Close();
                    return;
                }
                #endregion
            }
            else if (place == WorkSpaceEnum.MY_BACKUP && fileListView.HitTest(e.X, e.Y).Item == null)
            {
                if (e.Button == MouseButtons.Right)
                {
                    MainMenubar.MenuBackup.ShowRightPopMenu(fileListView, e.Location);
                   
                }
                else if (e.Button == MouseButtons.Left)
                {
                    MainMenubar.MenuBackup.HideRightPopMenu();
                }
            }
        }

        /// <summary>
        /// The main table and the tool box control fill the same area, so exactly one of them is
        /// visible.
        /// </summary>
        public void SwitchMainView(bool showToolbox)
        {
            if (showToolbox)
            {
                tableLayoutPanel1.Visible = false;
                toolBoxControl.Visible = true;
            }
            else
            {
                toolBoxControl.Visible = false;
                tableLayoutPanel1.Visible = true;
            }
        }

        /// <summary>
        /// Both tool bar events route to the same method, so the switch runs whether the selection
        /// changes or the selected item is clicked.
        /// </summary>
        private void sgToolBar_SelectedIndexChanged(object sender, EventArgs e)
        {
            SwitchViewBySgToolBar(sgToolBar.SelectedIndex);
        }

        private void sgToolBar_SelectedItemClick(object sender, EventArgs e)
        {
            SwitchViewBySgToolBar(sgToolBar.SelectedIndex);
        }

        /// <summary>
        /// Maps a tool bar index to a workspace change for the running variant, after resetting the
        /// view model's sort to file name. The mapping must follow the item order built in
        /// CloudMainForm_Load, and an index without a case does nothing.
        /// </summary>
        private void SwitchViewBySgToolBar(int selectedIndex)
        {
            Program.MainController.FileViewModel.sortType = "fileName";
            // OA variant: index 0 goes to 81, 1 to 79, 2 to 88, and 3 runs action 108. Each
            // variant returns early, so OA takes precedence over the simple variant when both are
            // set.
            if (Program.VERSION_OA)
            {
                switch (selectedIndex)
                {
                    case 0:
                        Program.DoChange_NewVersion(81);
                        break;
                    case 1:
                        Program.DoChange_NewVersion(79);
                        break;
                    case 2:
                        Program.DoChange_NewVersion(88);
                        break;
                    case 3:
                        Program.MainController.DoAction(108);
                        break;
                }
                return;
            }
            // Simple variant: indexes 0 to 3 change to 79, 81, 82 and 86, and index 4 opens the
            // project task page in the browser.
            if (Program.ISSIMVERSION)
            {
                switch (selectedIndex)
                {
                    case 0:
                        Program.DoChange_NewVersion(79);
                        break;
                    case 1:
                        Program.DoChange_NewVersion(81);
                        break;
                    case 2:
                        Program.DoChange_NewVersion(82);
                        break;
                    case 3:
                        Program.DoChange_NewVersion(86);
                        break;
                    case 4:
                        skipToWebTask();
                        break;
                }
                return;
            }
            // Default variant: index 0 goes to 81, 1 to 79, 2 to 99, 3 to 88, and 4 runs action
            // 108.
            switch (selectedIndex)
            {
                case 0:
                    Program.DoChange_NewVersion(81);
                    break;
                case 1:
                    Program.DoChange_NewVersion(79);
                    break;
                case 2:
                    Program.DoChange_NewVersion(99);
                    break;
                case 3:
                    Program.DoChange_NewVersion(88);
                    break;
                case 4:
                    Program.MainController.DoAction(108);
                    break;
            }
        }

        /// <summary>
        /// Same browser login as toolOpenWeb_Click, but it takes the user from
        /// Program.MainController.UserInfo and appends ",projectTask" to the fragment before
        /// encoding.
        /// </summary>
        private void skipToWebTask()
        {
            try
            {
                string username = Program.MainController.UserInfo.FileId;
                string loginInfo = username + "," + Program.MainController.UserInfo.UserName + "," + Program.MainController.UserInfo.PwdMd5 + ",projectTask";
                loginInfo = HttpUtility.UrlEncode(loginInfo, System.Text.Encoding.UTF8);

                string localAddress = "";
                if (Program.DOMAIN_FLAG)
                {
                    localAddress = Program.Pre_adress + username + Program.DOMAIN_FRE + "/login.html#" + loginInfo;
                }
                else
                {
                    localAddress = Program.UI.BasicUrl + "/login.html#" + loginInfo;
                }
                System.Diagnostics.Process.Start(localAddress);
            }
            catch (Exception)
            {
                Util.ShowMessageBox("浏览器行为异常，请提升权限运行程序", MyMessageBoxIcon.Error, Program.UI.MainForm);
            }
        }

        /// <summary>
        /// With Program.QUIT_TYPE equal to 1, closing only hides the window and cancels the close.
        /// Otherwise the user is asked to confirm: OK runs
        /// Program.IMFormCallback.ActionCallback(17), the same call as the exit menu item, and lets
        /// the close go on, while cancel stops it.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (Program.QUIT_TYPE == 1)
            {
                Hide();
                e.Cancel = true;
                return;
            }
            if (MyMessageBox.Show(null, "您确定要退出系统吗?", "退出提示", MyMessageBoxIcon.Question, MyMessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                Program.IMFormCallback.ActionCallback(17);
                return;
            }
            e.Cancel = true;
        }

        /// <summary>
        /// One fixed title value gets its own 96 × 14 logo image and no text. Any other title is
        /// drawn as white bold text next to a 14 × 14 logo.
        /// </summary>
        private void CloudMainForm_Paint(object sender, PaintEventArgs e)
        {
            if (string.Equals(Program.MAIN_TITLE, "晨星移动云"))
            {
                e.Graphics.DrawImage(Properties.Resources.norsarellogo, new Rectangle(14, 4, 96, 14));
                return;
            }
            e.Graphics.DrawImage(Properties.Resources.logo_white, new Rectangle(7, 4, 14, 14));
            // GDI charset 134 selects the GB2312 character set for the title font.
            Font titleFont = new Font("楷体", 10f, FontStyle.Bold, GraphicsUnit.Point, (byte)134);
            using (Brush brush = new SolidBrush(Color.White))
            {
                e.Graphics.DrawString(Program.MAIN_TITLE, titleFont, brush, new Point(22, 4));
            }
        }

        /// <summary>
        /// Keeps a visible notice form attached to the top right of the window, 2 pixels in from
        /// the right edge and 98 pixels below the top. With the window at x 100, width 900 and a
        /// notice 300 wide, the notice's left edge becomes 698.
        /// </summary>
        private void CloudMainForm_Move(object sender, EventArgs e)
        {
            if (noticeform != null && noticeform.Visible)
            {
                noticeform.Left = this.Left + Program.UI.MainForm.Width - noticeform.Width - 2;
                noticeform.Top = this.Top + 110 - 12;
            }
        }

        /// <summary>
        /// Toggles the detail column and lays it out again at once.
        /// </summary>
        private void btn_showhide_Click(object sender, EventArgs e)
        {
            isShowEplibDetail = !isShowEplibDetail;
            SetEplibDetailPanel();
        }

        /// <summary>
        /// Lays out the detail column and its toggle button. Only the enterprise library list shows
        /// the column: 260 wide when expanded and 0 when collapsed. Any exception is swallowed,
        /// since this also runs from Load and Resize.
        /// </summary>
        private void SetEplibDetailPanel()
        {
            try
            {
                if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.ENTERPRISE_LIB_FILE_LIST)
                {
                    btn_showhide.BackgroundImage = isShowEplibDetail ? Properties.Resources.eplibin : Properties.Resources.eplibout;
                    btn_showhide.BackColor = Color.Transparent;
                    toolTipMain.SetToolTip(btn_showhide, isShowEplibDetail ? "收起文库详情" : "展开文库详情");
                    // Places the button so that its bottom edge sits on the vertical middle of the
                    // panel.
                    btn_showhide.Top = fileListViewPanel.Top + fileListViewPanel.Height / 2 - btn_showhide.Height;
                    // Expanded, the button sits 259 pixels in from the panel's right edge, just
                    // inside the 260-pixel column. Collapsed, it is flush with the right edge, one
                    // button width (12 pixels) in.
                    btn_showhide.Left = fileListViewPanel.Right - (isShowEplibDetail ? 259 : btn_showhide.Width);
                    fileListViewPanel.ColumnStyles[1].Width = isShowEplibDetail ? 260 : 0;
                }
                else
                {
                    // Outside the enterprise library list the column is closed and the button is
                    // positioned but hidden.
                    fileListViewPanel.ColumnStyles[1].Width = 0;
                    btn_showhide.Top = fileListViewPanel.Top + fileListViewPanel.Height / 2 - btn_showhide.Height;
                    btn_showhide.Left = fileListViewPanel.Right - (isShowEplibDetail ? 259 : btn_showhide.Width);
                    btn_showhide.Visible = false;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// In details view the first column absorbs width changes. It gets the list width less all
        /// other columns and 2 pixels; for example, 638 - (160 + 100) - 2 = 376.
        /// </summary>
        private void fileListView_SizeChanged(object sender, EventArgs e)
        {
            if (fileListView.View == View.Details)
            {
                int otherWidth = 0;
                for (int i = 1; i < fileListView.Columns.Count; i++)
                {
                    otherWidth += fileListView.Columns[i].Width;
                }
                fileListView.Columns[0].Width = fileListView.Width - otherWidth - 2;
            }
        }

        private void userInfoControl_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Disposes the designer container first, which holds the image lists, tooltips and context
        /// menus created with it, then the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private CloudFile.MainToolbar mainToolbar;
        private TableLayoutPanel tableLayoutPanel3;
        private ListViewNF fileListView;
        private ImageList fileImageList;
        private CloudFile.MainMenubar mainMenubar;
        private OpenFileDialog openFileDialog;
        private FolderBrowserDialog folderBrowserDialog;
        private Panel panel2;
        private Panel panel_content;
        private ImageList groupImageList;
        private ContextMenuStrip systemSetting;
        private ToolStripMenuItem toolOpenWeb;
        private ToolStripMenuItem toolSetting;
        private ToolStripMenuItem toolChangeUser;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem toolExit;
        private ToolTip toolShow;
        private ContextMenuStrip contextMenuBlank;
        private ToolStripMenuItem action_sort;
        private ToolStripMenuItem action_paste;
        private ToolStripMenuItem action_newFolder;
        private ToolStripMenuItem action_upload;
        private ToolStripMenuItem action_sort_filename;
        private ToolStripMenuItem action_sort_size;
        private ToolStripMenuItem action_sort_time;
        private ToolStripMenuItem action_sort_fileType;
        private ToolStripMenuItem action_NewFold;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem action_NewWord;
        private ToolStripMenuItem action_NewExcel;
        private ToolStripMenuItem action_NewPoint;
        private ToolStripMenuItem action_NewText;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem action_asc;
        private ToolStripMenuItem action_dec;
        private ToolStripMenuItem action_Refresh;
        private ToolStripMenuItem action_See;
        private ToolStripMenuItem action_SeByImage;
        private ToolStripMenuItem action_SeeByList;

        /// <summary>
        /// Designer layout. tableLayoutPanel1 stacks the 34-pixel path toolbar, the transfer
        /// manager row that starts at 0 pixels and that SetFileTransferMenuVisiable can open to 32,
        /// and tableLayoutPanel3. tableLayoutPanel3 stacks the 32-pixel menu bar, a 1-pixel line
        /// and panel_content. Inside, fileListViewPanel holds the list in a percent column and the
        /// detail panel in the 260-pixel ColumnStyles[1] that other methods resize. Event handlers
        /// for the list, the menus and the form are attached here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CloudMainForm));
            MyForms.SgToolItem sgToolItem1 = new MyForms.SgToolItem();
            MyForms.SgToolItem sgToolItem2 = new MyForms.SgToolItem();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.mainToolbar = new MobileCloud.CloudFile.MainToolbar();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.mainMenubar = new MobileCloud.CloudFile.MainMenubar();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel_content = new System.Windows.Forms.Panel();
            this.fileListViewPanel = new System.Windows.Forms.TableLayoutPanel();
            this.fileListView = new ListViewNF();
            this.fileImageList = new System.Windows.Forms.ImageList(this.components);
            this.smallImageList = new System.Windows.Forms.ImageList(this.components);
            this.eplibDetailPanel = new MobileCloud.EnterpriseLibrary.EplibDetail();
            this.mainFileManager = new MobileCloud.CloudFile.MainFileManager();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.groupImageList = new System.Windows.Forms.ImageList(this.components);
            this.systemSetting = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolOpenWeb = new System.Windows.Forms.ToolStripMenuItem();
            this.toolChangeUser = new System.Windows.Forms.ToolStripMenuItem();
            this.toolSetting = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolExit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolShow = new System.Windows.Forms.ToolTip(this.components);
            this.contextMenuBlank = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.action_sort = new System.Windows.Forms.ToolStripMenuItem();
            this.action_sort_filename = new System.Windows.Forms.ToolStripMenuItem();
            this.action_sort_time = new System.Windows.Forms.ToolStripMenuItem();
            this.action_sort_fileType = new System.Windows.Forms.ToolStripMenuItem();
            this.action_sort_size = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.action_asc = new System.Windows.Forms.ToolStripMenuItem();
            this.action_dec = new System.Windows.Forms.ToolStripMenuItem();
            this.action_paste = new System.Windows.Forms.ToolStripMenuItem();
            this.action_newFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.action_NewFold = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.action_NewWord = new System.Windows.Forms.ToolStripMenuItem();
            this.action_NewExcel = new System.Windows.Forms.ToolStripMenuItem();
            this.action_NewPoint = new System.Windows.Forms.ToolStripMenuItem();
            this.action_NewText = new System.Windows.Forms.ToolStripMenuItem();
            this.action_upload = new System.Windows.Forms.ToolStripMenuItem();
            this.action_uploadFold = new System.Windows.Forms.ToolStripMenuItem();
            this.action_Refresh = new System.Windows.Forms.ToolStripMenuItem();
            this.action_See = new System.Windows.Forms.ToolStripMenuItem();
            this.action_SeByImage = new System.Windows.Forms.ToolStripMenuItem();
            this.action_SeeByList = new System.Windows.Forms.ToolStripMenuItem();
            this.sgToolBar = new MyForms.SgToolBar();
            this.statusPanel = new MobileCloud.Com.StatusPanel();
            this.userInfoControl = new MobileCloud.Com.UserInfoControl();
            this.toolBoxControl = new MobileCloud.Com.ToolBoxControl();
            this.toolTipMain = new System.Windows.Forms.ToolTip(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.panel_content.SuspendLayout();
            this.fileListViewPanel.SuspendLayout();
            this.systemSetting.SuspendLayout();
            this.contextMenuBlank.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.mainToolbar, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel3, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.mainFileManager, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(1, 109);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 34F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 0F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(898, 508);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // mainToolbar
            // 
            this.mainToolbar.BackColor = System.Drawing.SystemColors.Control;
            this.mainToolbar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainToolbar.Location = new System.Drawing.Point(0, 0);
            this.mainToolbar.Margin = new System.Windows.Forms.Padding(0);
            this.mainToolbar.Name = "mainToolbar";
            this.mainToolbar.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.mainToolbar.Size = new System.Drawing.Size(898, 34);
            this.mainToolbar.TabIndex = 0;
            this.mainToolbar.Tag = "";
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanel3.ColumnCount = 1;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Controls.Add(this.mainMenubar, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.panel2, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.panel_content, 0, 2);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(0, 34);
            this.tableLayoutPanel3.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 3;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(898, 474);
            this.tableLayoutPanel3.TabIndex = 0;
            // 
            // mainMenubar
            // 
            this.mainMenubar.BackColor = System.Drawing.Color.LightGray;
            this.mainMenubar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainMenubar.Location = new System.Drawing.Point(0, 0);
            this.mainMenubar.Margin = new System.Windows.Forms.Padding(0);
            this.mainMenubar.Name = "mainMenubar";
            this.mainMenubar.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.mainMenubar.Size = new System.Drawing.Size(898, 32);
            this.mainMenubar.TabIndex = 2;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.SystemColors.Control;
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 32);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(898, 1);
            this.panel2.TabIndex = 3;
            // 
            // panel_content
            // 
            this.panel_content.BackColor = System.Drawing.Color.White;
            this.panel_content.Controls.Add(this.fileListViewPanel);
            this.panel_content.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_content.Location = new System.Drawing.Point(0, 33);
            this.panel_content.Margin = new System.Windows.Forms.Padding(0);
            this.panel_content.Name = "panel_content";
            this.panel_content.Size = new System.Drawing.Size(898, 441);
            this.panel_content.TabIndex = 4;
            // 
            // fileListViewPanel
            // 
            this.fileListViewPanel.ColumnCount = 2;
            this.fileListViewPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.fileListViewPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 260F));
            this.fileListViewPanel.Controls.Add(this.fileListView, 0, 0);
            this.fileListViewPanel.Controls.Add(this.eplibDetailPanel, 1, 0);
            this.fileListViewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fileListViewPanel.Location = new System.Drawing.Point(0, 0);
            this.fileListViewPanel.Margin = new System.Windows.Forms.Padding(0);
            this.fileListViewPanel.Name = "fileListViewPanel";
            this.fileListViewPanel.RowCount = 1;
            this.fileListViewPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.fileListViewPanel.Size = new System.Drawing.Size(898, 441);
            this.fileListViewPanel.TabIndex = 2;
            // 
            // fileListView
            // 
            this.fileListView.AllowColumnReorder = true;
            this.fileListView.AllowDrop = true;
            this.fileListView.BackColor = System.Drawing.Color.White;
            this.fileListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.fileListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fileListView.Font = new System.Drawing.Font("宋体", 10F);
            this.fileListView.FullRowSelect = true;
            this.fileListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.fileListView.LargeImageList = this.fileImageList;
            this.fileListView.Location = new System.Drawing.Point(0, 0);
            this.fileListView.Margin = new System.Windows.Forms.Padding(0);
            this.fileListView.Name = "fileListView";
            this.fileListView.OwnerDraw = true;
            this.fileListView.ShowItemToolTips = true;
            this.fileListView.Size = new System.Drawing.Size(638, 441);
            this.fileListView.SmallImageList = this.smallImageList;
            this.fileListView.TabIndex = 1;
            this.fileListView.UseCompatibleStateImageBehavior = false;
            this.fileListView.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.fileListView_DrawItem);
            this.fileListView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.fileListView_ItemDrag);
            this.fileListView.ItemMouseHover += new System.Windows.Forms.ListViewItemMouseHoverEventHandler(this.fileListView_ItemMouseHover);
            this.fileListView.SelectedIndexChanged += new System.EventHandler(this.fileListView_SelectedIndexChanged);
            this.fileListView.SizeChanged += new System.EventHandler(this.fileListView_SizeChanged);
            this.fileListView.DragDrop += new System.Windows.Forms.DragEventHandler(this.fileListView_DragDrop);
            this.fileListView.DragEnter += new System.Windows.Forms.DragEventHandler(this.fileListView_DragEnter);
            this.fileListView.DragLeave += new System.EventHandler(this.fileListView_DragLeave);
            this.fileListView.DoubleClick += new System.EventHandler(this.fileListView_DoubleClick);
            this.fileListView.GotFocus += new System.EventHandler(this.fileListView_Focus);
            this.fileListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.fileListView_KeyDown);
            this.fileListView.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.fileListView_KeyPress);
            this.fileListView.LostFocus += new System.EventHandler(this.fileListView_Lostfocus);
            this.fileListView.MouseClick += new System.Windows.Forms.MouseEventHandler(this.fileListView_MouseClick);
            this.fileListView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.fileListView_MouseDown);
            this.fileListView.MouseLeave += new System.EventHandler(this.fileListView_MouseLeave);
            this.fileListView.MouseMove += new System.Windows.Forms.MouseEventHandler(this.fileListView_MouseMove);
            this.fileListView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.fileListView_MouseUp);
            // 
            // fileImageList
            // 
            this.fileImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.fileImageList.ImageSize = new System.Drawing.Size(80, 80);
            this.fileImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // smallImageList
            // 
            this.smallImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.smallImageList.ImageSize = new System.Drawing.Size(36, 36);
            this.smallImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // eplibDetailPanel
            // 
            this.eplibDetailPanel.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.eplibDetailPanel.CurrentNode = null;
            this.eplibDetailPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.eplibDetailPanel.EpLibData = null;
            this.eplibDetailPanel.Location = new System.Drawing.Point(638, 0);
            this.eplibDetailPanel.Margin = new System.Windows.Forms.Padding(0);
            this.eplibDetailPanel.Name = "eplibDetailPanel";
            this.eplibDetailPanel.Padding = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.eplibDetailPanel.Size = new System.Drawing.Size(260, 441);
            this.eplibDetailPanel.TabIndex = 2;
            // 
            // mainFileManager
            // 
            this.mainFileManager.BackColor = System.Drawing.Color.LightGray;
            this.mainFileManager.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainFileManager.Location = new System.Drawing.Point(0, 34);
            this.mainFileManager.Margin = new System.Windows.Forms.Padding(0);
            this.mainFileManager.Name = "mainFileManager";
            this.mainFileManager.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.mainFileManager.Size = new System.Drawing.Size(898, 1);
            this.mainFileManager.TabIndex = 0;
            // 
            // groupImageList
            // 
            this.groupImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("groupImageList.ImageStream")));
            this.groupImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.groupImageList.Images.SetKeyName(0, "group.png");
            this.groupImageList.Images.SetKeyName(1, "member.png");
            // 
            // systemSetting
            // 
            this.systemSetting.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolOpenWeb,
            this.toolChangeUser,
            this.toolSetting,
            this.toolStripSeparator1,
            this.toolExit});
            this.systemSetting.Name = "systemSetting";
            this.systemSetting.Size = new System.Drawing.Size(137, 98);
            this.systemSetting.Opened += new System.EventHandler(this.systemSetting_Opened);
            // 
            // toolOpenWeb
            // 
            this.toolOpenWeb.Image = ((System.Drawing.Image)(resources.GetObject("toolOpenWeb.Image")));
            this.toolOpenWeb.Name = "toolOpenWeb";
            this.toolOpenWeb.Size = new System.Drawing.Size(136, 22);
            this.toolOpenWeb.Text = "打开网页版";
            this.toolOpenWeb.Click += new System.EventHandler(this.toolOpenWeb_Click);
            // 
            // toolChangeUser
            // 
            this.toolChangeUser.Name = "toolChangeUser";
            this.toolChangeUser.Size = new System.Drawing.Size(136, 22);
            this.toolChangeUser.Text = "切换用户";
            this.toolChangeUser.Click += new System.EventHandler(this.toolChangeUser_Click);
            // 
            // toolSetting
            // 
            this.toolSetting.Name = "toolSetting";
            this.toolSetting.Size = new System.Drawing.Size(136, 22);
            this.toolSetting.Text = "设置";
            this.toolSetting.Click += new System.EventHandler(this.toolSetting_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(133, 6);
            // 
            // toolExit
            // 
            this.toolExit.Image = ((System.Drawing.Image)(resources.GetObject("toolExit.Image")));
            this.toolExit.Name = "toolExit";
            this.toolExit.Size = new System.Drawing.Size(136, 22);
            this.toolExit.Text = "退出";
            this.toolExit.Click += new System.EventHandler(this.toolExit_Click);
            // 
            // contextMenuBlank
            // 
            this.contextMenuBlank.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.action_sort,
            this.action_paste,
            this.action_newFolder,
            this.action_upload,
            this.action_uploadFold,
            this.action_Refresh,
            this.action_See});
            this.contextMenuBlank.Name = "contextMenuBlank";
            this.contextMenuBlank.Size = new System.Drawing.Size(137, 158);
            // 
            // action_sort
            // 
            this.action_sort.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.action_sort_filename,
            this.action_sort_time,
            this.action_sort_fileType,
            this.action_sort_size,
            this.toolStripSeparator3,
            this.action_asc,
            this.action_dec});
            this.action_sort.Name = "action_sort";
            this.action_sort.Size = new System.Drawing.Size(136, 22);
            this.action_sort.Text = "排序方式";
            this.action_sort.DropDownOpened += new System.EventHandler(this.action_sort_DropDownOpened);
            // 
            // action_sort_filename
            // 
            this.action_sort_filename.Checked = true;
            this.action_sort_filename.CheckState = System.Windows.Forms.CheckState.Checked;
            this.action_sort_filename.Name = "action_sort_filename";
            this.action_sort_filename.Size = new System.Drawing.Size(124, 22);
            this.action_sort_filename.Text = "名称";
            // 
            // action_sort_time
            // 
            this.action_sort_time.Name = "action_sort_time";
            this.action_sort_time.Size = new System.Drawing.Size(124, 22);
            this.action_sort_time.Text = "修改日期";
            // 
            // action_sort_fileType
            // 
            this.action_sort_fileType.Name = "action_sort_fileType";
            this.action_sort_fileType.Size = new System.Drawing.Size(124, 22);
            this.action_sort_fileType.Text = "类型";
            // 
            // action_sort_size
            // 
            this.action_sort_size.Name = "action_sort_size";
            this.action_sort_size.Size = new System.Drawing.Size(124, 22);
            this.action_sort_size.Text = "大小";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(121, 6);
            // 
            // action_asc
            // 
            this.action_asc.Checked = true;
            this.action_asc.CheckState = System.Windows.Forms.CheckState.Checked;
            this.action_asc.Name = "action_asc";
            this.action_asc.Size = new System.Drawing.Size(124, 22);
            this.action_asc.Text = "递增";
            this.action_asc.Click += new System.EventHandler(this.action_asc_Click);
            // 
            // action_dec
            // 
            this.action_dec.Name = "action_dec";
            this.action_dec.Size = new System.Drawing.Size(124, 22);
            this.action_dec.Text = "递减";
            this.action_dec.Click += new System.EventHandler(this.action_dec_Click);
            // 
            // action_paste
            // 
            this.action_paste.Enabled = false;
            this.action_paste.Name = "action_paste";
            this.action_paste.Size = new System.Drawing.Size(136, 22);
            this.action_paste.Text = "粘贴";
            this.action_paste.Visible = false;
            this.action_paste.Click += new System.EventHandler(this.action_paste_Click);
            // 
            // action_newFolder
            // 
            this.action_newFolder.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.action_NewFold,
            this.toolStripSeparator2,
            this.action_NewWord,
            this.action_NewExcel,
            this.action_NewPoint,
            this.action_NewText});
            this.action_newFolder.Name = "action_newFolder";
            this.action_newFolder.Size = new System.Drawing.Size(136, 22);
            this.action_newFolder.Text = "新建";
            // 
            // action_NewFold
            // 
            this.action_NewFold.Name = "action_NewFold";
            this.action_NewFold.Size = new System.Drawing.Size(190, 22);
            this.action_NewFold.Text = "文件夹";
            this.action_NewFold.Click += new System.EventHandler(this.action_NewFold_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(187, 6);
            // 
            // action_NewWord
            // 
            this.action_NewWord.Name = "action_NewWord";
            this.action_NewWord.Size = new System.Drawing.Size(190, 22);
            this.action_NewWord.Text = "Word文档";
            this.action_NewWord.Click += new System.EventHandler(this.action_NewWord_Click);
            // 
            // action_NewExcel
            // 
            this.action_NewExcel.Name = "action_NewExcel";
            this.action_NewExcel.Size = new System.Drawing.Size(190, 22);
            this.action_NewExcel.Text = "Excel工作表";
            this.action_NewExcel.Click += new System.EventHandler(this.action_NewExcel_Click);
            // 
            // action_NewPoint
            // 
            this.action_NewPoint.Name = "action_NewPoint";
            this.action_NewPoint.Size = new System.Drawing.Size(190, 22);
            this.action_NewPoint.Text = "Powerpoint演示文稿";
            this.action_NewPoint.Click += new System.EventHandler(this.action_NewPoint_Click);
            // 
            // action_NewText
            // 
            this.action_NewText.Name = "action_NewText";
            this.action_NewText.Size = new System.Drawing.Size(190, 22);
            this.action_NewText.Text = "文本文档";
            this.action_NewText.Click += new System.EventHandler(this.action_NewText_Click);
            // 
            // action_upload
            // 
            this.action_upload.Name = "action_upload";
            this.action_upload.Size = new System.Drawing.Size(136, 22);
            this.action_upload.Text = "上传文件";
            this.action_upload.Click += new System.EventHandler(this.action_upload_Click);
            // 
            // action_uploadFold
            // 
            this.action_uploadFold.Name = "action_uploadFold";
            this.action_uploadFold.Size = new System.Drawing.Size(136, 22);
            this.action_uploadFold.Text = "上传文件夹";
            this.action_uploadFold.Click += new System.EventHandler(this.action_uploadFold_Click);
            // 
            // action_Refresh
            // 
            this.action_Refresh.Name = "action_Refresh";
            this.action_Refresh.Size = new System.Drawing.Size(136, 22);
            this.action_Refresh.Text = "刷新";
            this.action_Refresh.Click += new System.EventHandler(this.action_Refresh_Click);
            // 
            // action_See
            // 
            this.action_See.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.action_SeByImage,
            this.action_SeeByList});
            this.action_See.Name = "action_See";
            this.action_See.Size = new System.Drawing.Size(136, 22);
            this.action_See.Text = "查看";
            this.action_See.DropDownOpened += new System.EventHandler(this.action_See_DropDownOpened);
            // 
            // action_SeByImage
            // 
            this.action_SeByImage.Checked = true;
            this.action_SeByImage.CheckState = System.Windows.Forms.CheckState.Checked;
            this.action_SeByImage.Name = "action_SeByImage";
            this.action_SeByImage.Size = new System.Drawing.Size(100, 22);
            this.action_SeByImage.Text = "图标";
            this.action_SeByImage.Click += new System.EventHandler(this.action_SeByImage_Click);
            // 
            // action_SeeByList
            // 
            this.action_SeeByList.Name = "action_SeeByList";
            this.action_SeeByList.Size = new System.Drawing.Size(100, 22);
            this.action_SeeByList.Text = "列表";
            this.action_SeeByList.Click += new System.EventHandler(this.action_SeeByList_Click);
            // 
            // sgToolBar
            // 
            this.sgToolBar.BackColor = System.Drawing.Color.Transparent;
            this.sgToolBar.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.sgToolBar.ForeColor = System.Drawing.Color.White;
            sgToolItem1.Image = global::MobileCloud.Properties.Resources.sync_white;
            sgToolItem1.Tag = null;
            sgToolItem1.Text = "共享云库";
            sgToolItem2.Image = global::MobileCloud.Properties.Resources.cloud_white;
            sgToolItem2.Tag = null;
            sgToolItem2.Text = "工作云盘";
            this.sgToolBar.Items.Add(sgToolItem1);
            this.sgToolBar.Items.Add(sgToolItem2);
            this.sgToolBar.ItemSpace = 27;
            this.sgToolBar.Location = new System.Drawing.Point(42, 27);
            this.sgToolBar.Name = "sgToolBar";
            this.sgToolBar.Size = new System.Drawing.Size(492, 79);
            this.sgToolBar.TabIndex = 2;
            this.sgToolBar.Text = "sgToolBar1";
            this.sgToolBar.SelectedIndexChanged += new System.EventHandler(this.sgToolBar_SelectedIndexChanged);
            this.sgToolBar.SelectedItemClick += new System.EventHandler(this.sgToolBar_SelectedItemClick);
            // 
            // statusPanel
            // 
            this.statusPanel.BackColor = System.Drawing.Color.Transparent;
            this.statusPanel.Location = new System.Drawing.Point(1, 617);
            this.statusPanel.Margin = new System.Windows.Forms.Padding(0);
            this.statusPanel.Name = "statusPanel";
            this.statusPanel.Size = new System.Drawing.Size(899, 33);
            this.statusPanel.TabIndex = 6;
            // 
            // userInfoControl
            // 
            this.userInfoControl.BackColor = System.Drawing.Color.FromArgb(0, 108, 182);
            this.userInfoControl.Location = new System.Drawing.Point(686, 36);
            this.userInfoControl.Margin = new System.Windows.Forms.Padding(0);
            this.userInfoControl.Name = "userInfoControl";
            this.userInfoControl.Size = new System.Drawing.Size(204, 70);
            this.userInfoControl.TabIndex = 5;
            this.userInfoControl.Load += new System.EventHandler(this.userInfoControl_Load);
            // 
            // toolBoxControl
            // 
            this.toolBoxControl.BackColor = System.Drawing.Color.White;
            this.toolBoxControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolBoxControl.Location = new System.Drawing.Point(1, 109);
            this.toolBoxControl.Name = "toolBoxControl";
            this.toolBoxControl.Padding = new System.Windows.Forms.Padding(30);
            this.toolBoxControl.Size = new System.Drawing.Size(898, 508);
            this.toolBoxControl.TabIndex = 4;
            this.toolBoxControl.Visible = false;
            // 
            // CloudMainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(0, 108, 182);
            this.BorderWidth = 1;
            this.CanResize = false;
            this.ClientSize = new System.Drawing.Size(900, 650);
            this.CloseBoxSize = new System.Drawing.Size(27, 22);
            this.CloseDownBack = ((System.Drawing.Image)(resources.GetObject("$this.CloseDownBack")));
            this.CloseMouseBack = ((System.Drawing.Image)(resources.GetObject("$this.CloseMouseBack")));
            this.CloseNormlBack = ((System.Drawing.Image)(resources.GetObject("$this.CloseNormlBack")));
            this.Controls.Add(this.statusPanel);
            this.Controls.Add(this.userInfoControl);
            this.Controls.Add(this.sgToolBar);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.toolBoxControl);
            this.DropBack = false;
            this.EffectCaption = false;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaxDownBack = ((System.Drawing.Image)(resources.GetObject("$this.MaxDownBack")));
            this.MaxMouseBack = ((System.Drawing.Image)(resources.GetObject("$this.MaxMouseBack")));
            this.MaxNormlBack = ((System.Drawing.Image)(resources.GetObject("$this.MaxNormlBack")));
            this.MaxSize = new System.Drawing.Size(27, 22);
            this.MiniDownBack = ((System.Drawing.Image)(resources.GetObject("$this.MiniDownBack")));
            this.MiniMouseBack = ((System.Drawing.Image)(resources.GetObject("$this.MiniMouseBack")));
            this.MiniNormlBack = ((System.Drawing.Image)(resources.GetObject("$this.MiniNormlBack")));
            this.MiniSize = new System.Drawing.Size(27, 22);
            this.Name = "CloudMainForm";
            this.Padding = new System.Windows.Forms.Padding(0, 85, 0, 32);
            this.Radius = 2;
            this.RestoreDownBack = ((System.Drawing.Image)(resources.GetObject("$this.RestoreDownBack")));
            this.RestoreMouseBack = ((System.Drawing.Image)(resources.GetObject("$this.RestoreMouseBack")));
            this.RestoreNormlBack = ((System.Drawing.Image)(resources.GetObject("$this.RestoreNormlBack")));
            this.RoundStyle = CCWin.SkinClass.RoundStyle.None;
            this.ShowBorder = false;
            this.ShowDrawIcon = false;
            this.SysBottomDown = ((System.Drawing.Image)(resources.GetObject("$this.SysBottomDown")));
            this.SysBottomMouse = ((System.Drawing.Image)(resources.GetObject("$this.SysBottomMouse")));
            this.SysBottomNorml = ((System.Drawing.Image)(resources.GetObject("$this.SysBottomNorml")));
            this.SysBottomSize = new System.Drawing.Size(27, 22);
            this.SysBottomToolTip = "系统设置";
            this.SysBottomVisibale = true;
            this.Text = "晨星企业云盘";
            this.SysBottomClick += new CCWin.CCSkinMain.SysBottomEventHandler(this.CloudMainForm_SysBottomClick);
            this.Load += new System.EventHandler(this.CloudMainForm_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.CloudMainForm_Paint);
            this.Move += new System.EventHandler(this.CloudMainForm_Move);
            this.Resize += new System.EventHandler(this.CloudMainForm_Resize);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.panel_content.ResumeLayout(false);
            this.fileListViewPanel.ResumeLayout(false);
            this.systemSetting.ResumeLayout(false);
            this.contextMenuBlank.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
