/*
 * A toolbar user control for an enterprise library file view. Its buttons either drop down one of
 * the designer-built context menus or forward an ActType code to Program.MainController.DoAction,
 * sometimes with a second argument such as a FilesType value or the library id. AddListener runs
 * once from the constructor and tags the "more" menu and file popup items with their action codes,
 * so one shared handler can dispatch them all. Callers pick which entries show or are enabled
 * through SetRightBtnVisible (popup for one file), SetBtnVisible (toolbar for one selected item)
 * and SetBtnVisibleByPermission (toolbar for none or several). All three read a nine-character
 * permission string through GetPermission, one flag per PermissonIndex position.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using ControlExs;
namespace MobileCloud.EnterpriseLibrary
{
    public partial class MenuEpLibFile : UserControl
    {
        /// <summary>
        /// Backs EpLibData. Only toolStripMenuItem_Eplib_Click reads it, to pass the library id, so
        /// it must be assigned before the library setting item can be clicked.
        /// </summary>
        EpLibData epLibData;
        public EpLibData EpLibData
        {
            get
            {
                return epLibData;
            }
            set
            {
                epLibData = value;
            }
        }

        /// <summary>
        /// AddListener has to follow InitializeComponent because it subscribes to menu items that
        /// InitializeComponent creates. Each extra call to the public AddListener adds another
        /// subscription, so every click would then be dispatched once per call.
        /// </summary>
        public MenuEpLibFile()
        {
            InitializeComponent();
            this.AddListener();
        }
        /// <summary>
        /// Exposes the popup menu whose item visibility SetRightBtnVisible sets, so the host can
        /// show it over a file list.
        /// </summary>
        public ContextMenuStrip FilePopmenu
        {
            get { return filePopmenu; }
            set { filePopmenu = value; }
        }


        /// <summary>
        /// Each item stores its ActType as a boxed int in Tag, and toolStripMenuItem_Click unboxes
        /// it with an int cast, so a Tag must stay an int. Copy, cut, rename, history and authority
        /// appear in both menus with the same code, so both paths reach the same controller action.
        /// The library setting item gets its own handler because it also needs the library id.
        /// </summary>
        public void AddListener()
        {
            this.action_copy.Click += toolStripMenuItem_Click;
            this.action_copy.Tag = (int)ActType.ACTION_COPY;
            this.action_cut.Click += toolStripMenuItem_Click;
            this.action_cut.Tag = (int)ActType.ACTION_CUT;
            this.action_history.Click += toolStripMenuItem_Click;
            this.action_history.Tag = (int)ActType.ACTION_HISTORYVERSION;
            this.action_rename.Click += toolStripMenuItem_Click;
            this.action_rename.Tag = (int)ActType.ACTION_RENAME;
            this.action_log.Click += toolStripMenuItem_Click;
            this.action_log.Tag = (int)ActType.ACTION_LOG;
            this.action_authority_manage.Click += toolStripMenuItem_Click;
            this.action_authority_manage.Tag = (int)ActType.ACTION_DATA_AUTHORITY_MANAGE;
            this.action_lib_setting.Click += toolStripMenuItem_Eplib_Click;
            this.action_lib_setting.Tag = (int)ActType.ACTION_LIB_SETTING;

            this.toolOpen.Click += toolStripMenuItem_Click;
            this.toolOpen.Tag = (int)ActType.ACTION_OPEN;
            this.toolReadOnly.Click += toolStripMenuItem_Click;
            this.toolReadOnly.Tag = (int)ActType.ACTION_READONLY;
            this.toolEdit.Click += toolStripMenuItem_Click;
            this.toolEdit.Tag = (int)ActType.ACTION_EDIT;
            this.toolCopy.Click += toolStripMenuItem_Click;
            this.toolCopy.Tag = (int)ActType.ACTION_COPY;
            this.toolCut.Click += toolStripMenuItem_Click;
            this.toolCut.Tag = (int)ActType.ACTION_CUT;
            this.toolDownload.Click += toolStripMenuItem_Click;
            this.toolDownload.Tag = (int)ActType.ACTION_DOWNLOAD;
            this.toolDelete.Click += toolStripMenuItem_Click;
            this.toolDelete.Tag = (int)ActType.ACTION_DELETE;
            this.toolRename.Click += toolStripMenuItem_Click;
            this.toolRename.Tag = (int)ActType.ACTION_RENAME;
            this.toolHisversion.Click += toolStripMenuItem_Click;
            this.toolHisversion.Tag = (int)ActType.ACTION_HISTORYVERSION;
            this.toolfujian.Click += toolStripMenuItem_Click;
            this.toolfujian.Tag = (int)ActType.ACTION_ATTACHMENT;
            this.toolquanxian.Click += toolStripMenuItem_Click;
            this.toolquanxian.Tag = (int)ActType.ACTION_DATA_AUTHORITY_MANAGE;
            this.toolStartFlag.Click += toolStripMenuItem_Click;
            this.toolStartFlag.Tag = (int)ActType.ACTION_SET_STAR_FLAG;
            this.toolTurntoNode.Click += toolStripMenuItem_Click;
            this.toolTurntoNode.Tag = (int)ActType.ACTION_TURN_TO_NODE;
            this.toolFileAttr.Click += toolStripMenuItem_Click;
            this.toolFileAttr.Tag = (int)ActType.ACTION_FILE_ATTRIBUTE;
        }
        /// <summary>
        /// Every item sent here must carry an int Tag from AddListener; an item without one fails
        /// on the unboxing cast.
        /// </summary>
        void toolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            Program.MainController.DoAction((int)item.Tag);
        }

        /// <summary>
        /// Ignores the item's Tag and passes the current library's id as the second argument.
        /// </summary>
        void toolStripMenuItem_Eplib_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction((int)ActType.ACTION_LIB_SETTING, this.EpLibData.id);
        }

        /// <summary>
        /// Raises this control's own Click first so listeners on the user control also see it, then
        /// opens the upload menu. The point is in the button's client coordinates, but btn.Bottom
        /// is in the panel's coordinates. For this button, Location.Y 4 plus height 23 gives 27, so
        /// the menu opens 4 pixels below the button's lower edge.
        /// </summary>
        private void btn_upload_Click(object sender, EventArgs e)
        {
            base.OnClick(e);

            GlassButton btn = sender as GlassButton;

            Point p = new Point(0, btn.Bottom);

            menu_uploadfile.Show(btn, p);
        }

        /// <summary>
        /// Passes no item; the controller decides what the current selection is.
        /// </summary>
        private void btn_download_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction((int)ActType.ACTION_DOWNLOAD);
        }

        private void btn_new_Click(object sender, EventArgs e)
        {
            base.OnClick(e);

            GlassButton btn = sender as GlassButton;

            Point p = new Point(0, btn.Bottom);

            menu_NewFile.Show(btn, p);
        }

        private void btn_delete_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction((int)ActType.ACTION_DELETE);
        }

        private void btn_out_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction((int)ActType.ACTION_DOWNLOAD);
        }

        private void btn_attachment_manage_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction((int)ActType.ACTION_ATTACHMENT);
        }

        /// <summary>
        /// The second argument tells ACTION_NEW_FILE which kind of item to create. The four
        /// handlers below differ only in that FilesType value.
        /// </summary>
        private void toolNewFold_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction((int)ActType.ACTION_NEW_FILE,(int)FilesType.ftDocFolder);
        }

        private void toolNewWord_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction((int)ActType.ACTION_NEW_FILE,(int)FilesType.ftDocument);
        }

        private void toolNewxls_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction((int)ActType.ACTION_NEW_FILE, (int)FilesType.ftWorkBook);
        }

        private void toolNewPpt_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction((int)ActType.ACTION_NEW_FILE, (int)FilesType.ftPPT);
        }

        private void toolNewTxt_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction((int)ActType.ACTION_NEW_FILE,(int)FilesType.ftTxtDocument);
        }

        /// <summary>
        /// Same drop-down pattern as btn_upload_Click, using the "more" menu.
        /// </summary>
        private void btn_more_Click(object sender, EventArgs e)
        {
            base.OnClick(e);
            GlassButton btn = sender as GlassButton;
            Point p = new Point(0, btn.Bottom);
            menu_more.Show(btn, p);
        }
        //配置文库界面右键显示菜单
        public void SetRightBtnVisible(string parentPermission, NorsarelFileInfo fileInfo)
        {
            // The user counts as manager only when their id equals the item's managerId. A
            // nodeType of 0 marks a node. Cut further down needs type 1, so any other type value
            // is neither a node nor cuttable.
            string managerId = fileInfo.GetStringValueOfJson("managerId");
            bool manager = string.Equals(Program.MainController.UserInfo.UserId, managerId);
            int type = fileInfo.GetIntValueOfJson("nodeType");
            bool isnode = type == 0;
            //权限与能力
            bool visit = MenuEpLibFile.GetPermission(parentPermission, PermissonIndex.PermissonVisit);
            bool read = MenuEpLibFile.GetPermission(parentPermission, PermissonIndex.PermissonRead);
            // Since && binds tighter than ||, Open shows for folders with visit rights, or for
            // readable files that Util.IsOpenByNorsarelOffice rejects. Files it accepts get Read
            // and Edit instead, so a file never shows both Open and Read.
            toolOpen.Visible = (visit && fileInfo.IsFold() || (read && fileInfo.IsFile() && !Util.IsOpenByNorsarelOffice(fileInfo.FileName)));
            bool readOnly = read && fileInfo.IsFile() && Util.IsOpenByNorsarelOffice(fileInfo.FileName);
            toolReadOnly.Visible = readOnly;
            bool upload = MenuEpLibFile.GetPermission(parentPermission, PermissonIndex.PermissonUpload);
            bool edit = upload && fileInfo.IsFile() && Util.IsOpenByNorsarelOffice(fileInfo.FileName);
            toolEdit.Visible = edit;
            toolfujian.Visible = fileInfo.IsFile();
            toolRename.Visible = upload && !isnode;
            bool delete = MenuEpLibFile.GetPermission(parentPermission, PermissonIndex.PermissonDelete);
            toolDelete.Visible = delete && !isnode;
            bool oulib = MenuEpLibFile.GetPermission(parentPermission, PermissonIndex.PermissonOutLib);
            // A manager can always download; anyone else needs the out-library flag, and the item
            // must be a file and not a node.
            toolDownload.Visible = manager || (oulib && (!isnode) && fileInfo.IsFile());
            toolHisversion.Visible = read && fileInfo.IsFile();
            toolCopy.Visible = manager;
            toolCut.Visible = manager && type == 1;
            
            // Permission management is offered only for folders that are nodes. Both inner
            // branches compare the current user id with managerId, the same test as manager, so an
            // empty or "null" managerId shows the item only when the user id matches that same
            // value.
            if (fileInfo.IsFold() && fileInfo.IsNode())
            {
                if (string.IsNullOrEmpty(managerId) || string.Equals(managerId, "null"))
                {
                    toolquanxian.Visible = manager;
                }
                else
                {
                    bool managerEqual = string.Equals(Program.MainController.UserInfo.UserId, managerId);
                    toolquanxian.Visible = managerEqual;
                }
            }
            else
            {
                toolquanxian.Visible = false;
            }
            // The star item is always shown; its label switches between remove and add according
            // to isFavorite.
            bool favorite = fileInfo.GetBoolValueOfJson("isFavorite");
            toolStartFlag.Visible = true;
            toolStartFlag.Text = favorite ? "取消星标" : "添加星标";
            // Only a manager can convert a folder. The label flips by isnode even while the item
            // is hidden.
            if (fileInfo.IsFold())
            {
                toolTurntoNode.Visible = manager;
            }
            else
            {
                toolTurntoNode.Visible = false;
            }          
            toolTurntoNode.Text = isnode ? "转换为文件夹" : "转换为节点";
            toolFileAttr.Visible = fileInfo.IsFile();
        }

        public void SetBtnVisible(string parentPermission, NorsarelFileInfo fileInfo)
        {
            // The flags come from parentPermission, the level above the item, not from the item's
            // own permission field.
            string permission = fileInfo.GetStringValueOfJson("permission");
            string managerId = fileInfo.GetStringValueOfJson("managerId");
            bool manager = string.Equals(Program.MainController.UserInfo.UserId, managerId);
            int type = fileInfo.GetIntValueOfJson("nodeType");
            bool isnode = type == 0;
            //专门配置一个层级的权限
            bool upload = MenuEpLibFile.GetPermission(parentPermission, PermissonIndex.PermissonUpload);
            // Upload and new stay disabled while one item is selected; SetBtnVisibleByPermission
            // enables them when none or several are selected.
            btn_upload.Enabled = false;
            btn_new.Enabled = false;
            btn_attachment_manage.Enabled = fileInfo.IsFile();
            bool rename = upload && !isnode;
            action_rename.Visible = rename;
            bool delete = MenuEpLibFile.GetPermission(parentPermission, PermissonIndex.PermissonDelete);
            btn_delete.Enabled = delete && !isnode;
            bool oulib = MenuEpLibFile.GetPermission(parentPermission, PermissonIndex.PermissonOutLib);
            btn_download.Enabled = manager ||(oulib && (!isnode) && fileInfo.IsFile());
            bool read = MenuEpLibFile.GetPermission(parentPermission, PermissonIndex.PermissonRead);
            bool history = read && fileInfo.IsFile();

            action_history.Visible = history;
            // action_log ends hidden: the next assignment with cloudmgr false overrides the
            // manager value.
            action_log.Visible = manager;
            bool cloudmgr = false;
            action_log.Visible = cloudmgr;
            bool copy = manager;
            action_copy.Visible = copy;
            bool cut = manager && type == 1;
            action_cut.Visible = cut;

            bool libSetting = false;
            action_lib_setting.Visible = libSetting;

            bool authorityManage = false;
            if (fileInfo.IsFold() && fileInfo.IsNode())
            {
                if (string.IsNullOrEmpty(managerId) || string.Equals(managerId, "null"))
                {
                    authorityManage = manager;
                }
                else
                {
                    bool managerEqual = string.Equals(Program.MainController.UserInfo.UserId, managerId);
                    authorityManage = managerEqual;
                }
            }
            action_authority_manage.Visible = authorityManage;


            // "More" is enabled when at least one of its menu entries is visible. For example, a
            // non-manager with the upload flag on a non-node item gets rename true, which enables
            // it even though copy and cut stay hidden.
            if (rename || cut || copy || history || cloudmgr || libSetting || authorityManage)
            {
                btn_more.Enabled = true;
            }
            else
            {
                btn_more.Enabled = false;
            }
        }

        /// <summary>
        /// A selectCount of 1 returns at once and leaves the buttons as SetBtnVisible set them.
        /// Zero selected, or any node among the selection, enables only upload and new (by the
        /// upload flag) and disables the rest. Otherwise several plain files are selected and the
        /// folder-wide permission applies. For example, selectCount 3 with a delete flag of '1'
        /// enables delete, and "more" is enabled only for the node manager, with just copy and cut
        /// in it.
        /// </summary>
        public void SetBtnVisibleByPermission(string permission, bool hasNode, int selectCount,string nodeManageId)
        {
            bool manager = string.Equals(Program.MainController.UserInfo.UserId, nodeManageId);
            bool upload = GetPermission(permission, PermissonIndex.PermissonUpload);
            if (selectCount == 1)//选中一个文件，按钮用
            {
                return;
            }
            else if(selectCount == 0 || hasNode)
            {
                btn_upload.Enabled = upload;
                btn_new.Enabled = upload;
                btn_attachment_manage.Enabled = false;
                btn_delete.Enabled = false;
                btn_download.Enabled = false;
                btn_more.Enabled = false;
                return;
            }
            //显示给全局权限，而不是当前选中的文件的权限。
            btn_upload.Enabled = upload;
            btn_new.Enabled = upload;
            btn_attachment_manage.Enabled = false;//为0或选中多个文件，都为false
            bool read = GetPermission(permission, PermissonIndex.PermissonRead);
            action_rename.Visible = false;
            bool delete = GetPermission(permission, PermissonIndex.PermissonDelete);
            btn_delete.Enabled = delete;
            bool oulib = GetPermission(permission, PermissonIndex.PermissonOutLib);
            btn_download.Enabled = oulib;
            action_history.Visible = false;
            action_log.Visible = manager;
            bool cloudmgr = false;
            action_log.Visible = cloudmgr;
            action_copy.Visible = manager;
            action_cut.Visible = manager;
            bool libSetting = false;
            action_lib_setting.Visible = libSetting;
            action_authority_manage.Visible = false;
            btn_more.Enabled = manager;
        }

        /// <summary>
        /// Null, empty or any length other than 9 yields false for every index. Otherwise only the
        /// character '1' at position (int)index grants the right; '0' or anything else denies it.
        /// For example, "110000000" grants the indexes valued 0 and 1. An index value outside 0 to
        /// 8 makes Substring throw.
        /// </summary>
        public static bool GetPermission(string permission, PermissonIndex index)
        {
            if (string.IsNullOrEmpty(permission) || permission.Length != 9)
            {
                return false;
            }
            if (permission.Substring((int)index, 1).Equals("1"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Entry of the upload drop-down; the controller then handles the selection of files.
        /// </summary>
        private void toolUploadFile_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction((int)ActType.ACTION_UPLOAD_FILE);
        }

        private void toolUploadFold_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction((int)ActType.ACTION_UPLOAD_FOLDER);
        }

        /// <summary>
        /// Exposes the attachment button to the host. The setter swaps only this field, not the
        /// control already placed in flowLayoutPanel1.
        /// </summary>
        public GlassButton Btn_attachment_manage
        {
            get { return btn_attachment_manage; }
            set { btn_attachment_manage = value; }
        }
    }
}
