/*
 * A toolbar user control for the safe-box file view, built from the designer layout. Its buttons
 * either open a drop-down menu or dispatch an ActionCmdEnum command through
 * Program.MainController.DoAction. Most file commands first call IsLocked, which asks the server
 * for the cabinet's lock state and cancels the command when that check returns true. Menu items
 * share one click handler: the command is read from each item's Tag, which AddListener sets right
 * after the designer builds the items. ResetLabelPopmenu rebuilds the label menu from the user's
 * labels, and its items carry FileLabel objects back into userLabelItem_Click.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Newtonsoft.Json.Linq;


namespace MobileCloud.CloudFile
{
    public partial class MenuSafeBox : UserControl
    {
        /// <summary>
        /// The number of labels placed directly in menu_label; ResetLabelPopmenu moves any further
        /// labels into the action_more submenu.
        /// </summary>
        const int menulableCount = 6;

        public MenuSafeBox()
        {
            InitializeComponent();
            // Must run after InitializeComponent, because it attaches handlers and Tags to menu
            // items that only exist once the designer code has created them.
            AddListener();
        }

        /// <summary>
        /// Shared handler for every menu item wired in AddListener; the command comes from the
        /// item's Tag, so an item without a Tag would fail at the cast to int.
        /// </summary>
        private void toolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            if (!IsLocked())
            {
                Program.MainController.DoAction((int)item.Tag, null);
                // In any view other than LargeIcon, the list is rebuilt as a four-column details
                // view; large-icon mode keeps its layout.
                if (Program.UI.MainForm.FileListView.View != System.Windows.Forms.View.LargeIcon)
                {
                    Program.UI.MainForm.FileListView.Clear();
                    Program.UI.MainForm.FileListView.View = System.Windows.Forms.View.Details;
                    Program.UI.MainForm.FileListView.SmallImageList = Program.UI.MainForm.SmallImageList;

                    // Leaves the name column the space not taken by the three fixed columns of
                    // 100, 160 and 100 plus 2 pixels. For example, a list 800 wide gives 800 - 362
                    // = 438.
                    int width = Program.UI.MainForm.FileListView.Width - 160 - 100 - 2 - 100;
                    Program.UI.MainForm.FileListView.Columns.Add("文件名", width, HorizontalAlignment.Center);
                    Program.UI.MainForm.FileListView.Columns.Add("标签", 100, HorizontalAlignment.Center);
                    Program.UI.MainForm.FileListView.Columns.Add("修改时间", 160, HorizontalAlignment.Center);
                    Program.UI.MainForm.FileListView.Columns.Add("大小", 100, HorizontalAlignment.Center);
                    Program.UI.MainForm.FileListView.FullRowSelect = true;
                    (Program.UI.MainForm.MainMenubar.Btn_fileview as PictureBox).Image = MobileCloud.Properties.Resources.iconview;
                    Program.UI.MainForm.MainMenubar.Btn_fileview.ToolTipText = "图标视图";
                    Program.MainController.DoAction((int)ActionCmdEnum.ACTION_FILES_OPERATIONS);
                }
                // Sorting is reset to file name, ascending, in both views, once the command has
                // run.
                Program.UI.MainForm.MainMenubar.SetsortType("action_sort_filename");
                Program.UI.MainForm.MainMenubar.SetsortOrder((int)Util.SortOrderEnum.ORDER_ASC);
            }
        }
        /// <summary>
        /// Pairs each menu item with the shared click handler and the command it should dispatch.
        /// Several items in different menus map to the same command, for example action_open and
        /// toolOpen.
        /// </summary>
        public void AddListener()
        {
            this.action_copy.Click += new System.EventHandler(this.toolStripMenuItem_Click);
            this.action_copy.Tag = ActionCmdEnum.ACTION_CP_FILE;
            this.action_cut.Click += new System.EventHandler(this.toolStripMenuItem_Click);
            this.action_cut.Tag = ActionCmdEnum.ACTION_CUT_FILE;
            this.action_history_version.Click += new System.EventHandler(this.toolStripMenuItem_Click);
            this.action_history_version.Tag = ActionCmdEnum.ACTION_HISTORY_VERSION;
            
            this.action_out_safe.Click += new System.EventHandler(this.toolStripMenuItem_Click);
            this.action_out_safe.Tag = ActionCmdEnum.ACTION_TRANSFER_PUBLIC;
            
            this.action_open.Click += new System.EventHandler(this.toolStripMenuItem_Click);
            this.action_open.Tag = ActionCmdEnum.ACTION_FILE_OPEN;
            this.action_rename.Click += new System.EventHandler(this.toolStripMenuItem_Click);
            this.action_rename.Tag = ActionCmdEnum.ACTION_FILE_RENAME;

            this.action_cancel_label.Click += new System.EventHandler(this.toolStripMenuItem_Click);
            this.action_cancel_label.Tag = ActionCmdEnum.ACTION_CANCEL_LABEL;
            this.action_label_manage.Click += new System.EventHandler(this.toolStripMenuItem_Click);
            this.action_label_manage.Tag = ActionCmdEnum.ACTION_LABEL_MANAGE;
            this.action_new_label.Click += new System.EventHandler(this.toolStripMenuItem_Click);
            this.action_new_label.Tag = ActionCmdEnum.ACTION_NEW_LABEL;

            this.toolOpen.Click += new System.EventHandler(this.toolStripMenuItem_Click);
            this.toolOpen.Tag = ActionCmdEnum.ACTION_FILE_OPEN;
            this.toolReadOnly.Click += new System.EventHandler(this.toolStripMenuItem_Click);
            this.toolReadOnly.Tag = ActionCmdEnum.ACTION_READONLY;
            this.toolEdit.Click += new System.EventHandler(this.toolStripMenuItem_Click);
            this.toolEdit.Tag = ActionCmdEnum.ACTION_WRITE;
            this.toolCopy.Click += new System.EventHandler(this.toolStripMenuItem_Click);
            this.toolCopy.Tag = ActionCmdEnum.ACTION_CP_FILE;
            this.toolCut.Click += new System.EventHandler(this.toolStripMenuItem_Click);
            this.toolCut.Tag = ActionCmdEnum.ACTION_CUT_FILE;
            this.toolDownload.Click += new System.EventHandler(this.toolStripMenuItem_Click);
            this.toolDownload.Tag = ActionCmdEnum.ACTION_FILES_DOWNLOAD;
            this.toolDelete.Click += new System.EventHandler(this.toolStripMenuItem_Click);
            this.toolDelete.Tag = ActionCmdEnum.ACTION_FILE_DEL;
            this.toolRename.Click += new System.EventHandler(this.toolStripMenuItem_Click);
            this.toolRename.Tag = ActionCmdEnum.ACTION_FILE_RENAME;
            this.toolHisversion.Click += new System.EventHandler(this.toolStripMenuItem_Click);
            this.toolHisversion.Tag = ActionCmdEnum.ACTION_HISTORY_VERSION;
            this.toolOutsafe.Click += new System.EventHandler(this.toolStripMenuItem_Click);
            this.toolOutsafe.Tag = ActionCmdEnum.ACTION_TRANSFER_PUBLIC;

        }

        /// <summary>
        /// Locks the cabinet straight away, without the IsLocked check that the other commands use.
        /// </summary>
        private void btn_lock_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction((int)ActionCmdEnum.ACTION_LOCK_SAFEBOX, null);//锁住安全柜
        }

        private void btn_upload_Click(object sender, EventArgs e)
        {
            // Raises this control's own Click event for outside subscribers before the upload menu
            // is shown.
            this.OnClick(e);
            ControlExs.GlassButton btn = sender as ControlExs.GlassButton;
            // The point is relative to the button, but Bottom is in the parent's coordinates: 3 +
            // 23 = 26 in the designer layout. So the menu opens 26 pixels below the button's top
            // edge.
            Point p = new Point(0, btn.Bottom);
            this.menu_uploadfile.Show(btn, p);
        }

        private void btn_download_Click(object sender, EventArgs e)
        {
            if (!IsLocked())
            {
                Program.MainController.DoAction((int)ActionCmdEnum.ACTION_FILES_DOWNLOAD, null);
            }
        }

        private void btn_new_Click(object sender, EventArgs e)
        {
            this.OnClick(e);
            ControlExs.GlassButton btn = sender as ControlExs.GlassButton;
            Point p = new Point(0, btn.Bottom);
            
            this.menu_NewFile.Show(btn, p);
        }

        private void btn_delete_Click(object sender, EventArgs e)
        {
            if (!IsLocked())
            {
                Program.MainController.DoAction((int)ActionCmdEnum.ACTION_FILE_DEL, null);
            }
        }

        private void btn_label_Click(object sender, EventArgs e)
        {
            this.OnClick(e);
            ControlExs.GlassButton btn = sender as ControlExs.GlassButton;
            Point p = new Point(0, btn.Bottom);
            this.menu_label.Show(btn, p);
            // Items.Count also includes the separators and the fixed trailing entries, not only
            // the labels.
            if (this.menu_label.Items.Count >= menulableCount)
            {
                this.action_more.Visible = true;

            }
        }

        /// <summary>
        /// Shows or hides the history-version entry in the "more" menu only; the toolHisversion
        /// entry in safeFilePopmenu is set separately in SelectItemFileOrFold.
        /// </summary>
        public void SetControlVisiblity(bool flag)
        {
            this.action_history_version.Visible = flag;
        }
        private void btn_more_Click(object sender, EventArgs e)
        {
            this.OnClick(e);

            ControlExs.GlassButton btn = sender as ControlExs.GlassButton;
            Point p = new Point(0, btn.Bottom);
            this.menu_more.Show(btn, p);

        }

        /// <summary>
        /// Clears the menu and rebuilds it from labelList. The designer's fixed items are kept in
        /// fields, so they can be added back at the end. With 9 labels, for example, the first 6 go
        /// at the top, the other 3 go under action_more, and then come the separator, new, cancel,
        /// separator and manage items. An empty list leaves only the five fixed items.
        /// </summary>
        public void ResetLabelPopmenu(List<FileLabel> labelList)
        {
            menu_label.Items.Clear();
            this.action_more.DropDownItems.Clear();
            int count = 0;
            ToolStripMenuItem item;
            foreach (FileLabel l in labelList)
            {
                item = new ToolStripMenuItem();
                item.Text = l.LabelName;
                item.Name = l.LabelName;
                // The FileLabel itself is stored so userLabelItem_Click can pass it on as the
                // command argument.
                item.Tag = l;

                item.Click += new EventHandler(userLabelItem_Click);

                if (count < menulableCount)
                {
                    menu_label.Items.Add(item);
                }
                else
                {
                    this.action_more.DropDownItems.Add(item);
                }
                count++;
            }
            // Strictly greater than: exactly 6 labels fit at the top level, so no overflow item is
            // added.
            if (count > menulableCount)
            {
                this.menu_label.Items.Add(action_more);
            }
            menu_label.Items.Add(toolStripSeparator1);
            menu_label.Items.Add(action_new_label);
            menu_label.Items.Add(action_cancel_label);
            menu_label.Items.Add(this.toolStripSeparator2);
            menu_label.Items.Add(action_label_manage);
        }

        /// <summary>
        /// Applies the clicked label to the current selection by passing the item's FileLabel as
        /// the single argument. It then resets the list view and sorting in the same way as
        /// toolStripMenuItem_Click.
        /// </summary>
        private void userLabelItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            if (!IsLocked())
            {
                Program.MainController.DoAction((int)ActionCmdEnum.ACTION_STICK_LABEL, new object[] { item.Tag });
                if (Program.UI.MainForm.FileListView.View != System.Windows.Forms.View.LargeIcon)
                {
                    Program.UI.MainForm.FileListView.Clear();
                    Program.UI.MainForm.FileListView.View = System.Windows.Forms.View.Details;
                    Program.UI.MainForm.FileListView.SmallImageList = Program.UI.MainForm.SmallImageList;
                    int width = Program.UI.MainForm.FileListView.Width - 160 - 100 - 2 - 100;
                    Program.UI.MainForm.FileListView.Columns.Add("文件名", width, HorizontalAlignment.Center);
                    Program.UI.MainForm.FileListView.Columns.Add("标签", 100, HorizontalAlignment.Center);
                    Program.UI.MainForm.FileListView.Columns.Add("修改时间", 160, HorizontalAlignment.Center);
                    Program.UI.MainForm.FileListView.Columns.Add("大小", 100, HorizontalAlignment.Center);
                    Program.UI.MainForm.FileListView.FullRowSelect = true;
                    (Program.UI.MainForm.MainMenubar.Btn_fileview as PictureBox).Image = MobileCloud.Properties.Resources.iconview;
                    Program.UI.MainForm.MainMenubar.Btn_fileview.ToolTipText = "图标视图";
                    Program.MainController.DoAction((int)ActionCmdEnum.ACTION_FILES_OPERATIONS);
                }
                Program.UI.MainForm.MainMenubar.SetsortType("action_sort_filename");
                Program.UI.MainForm.MainMenubar.SetsortOrder((int)Util.SortOrderEnum.ORDER_ASC);
            }

        }
        /// <summary>
        /// In the label workspace the create and upload buttons are hidden; otherwise they are
        /// shown again.
        /// </summary>
        public void SetSafeMenuStatus(bool isLabel)
        {
            if (isLabel)
            {
                btn_new.Visible = false;
                btn_upload.Visible = false;
            }
            else
            {
                btn_new.Visible = true;
                btn_upload.Visible = true;
            }
        }
        /// <summary>
        /// Exposes the file context menu so other code can show it or swap it. The items wired in
        /// AddListener and adjusted in SelectItemFileOrFold are still reached through their own
        /// fields.
        /// </summary>
        public ContextMenuStrip SafeFilePopmenu
        {
            set { safeFilePopmenu = value; }
            get { return safeFilePopmenu; }
        }
        /// <summary>
        /// Fits the context menu to the selected entry. Files that Util.IsOpenByNorsarelOffice
        /// accepts get read and edit entries in place of open. Other files and folders get open
        /// only. History version is offered only for files.
        /// </summary>
        public void SelectItemFileOrFold(NorsarelFileInfo fileInfo)
        {
            bool showReadOnly = false;
            bool showWrite = false;
            if (fileInfo.IsFile())
            {
                if (Util.IsOpenByNorsarelOffice(fileInfo.FileName))
                {
                    toolOpen.Visible = false;
                    showReadOnly = true;
                    showWrite = true;
                }
                else
                {
                    toolOpen.Visible = true;
                    showReadOnly = false;
                    showWrite = false;
                }
            }
            else
            {
                toolOpen.Visible = true;
                showReadOnly = false;
                showWrite = false;
            }

            toolReadOnly.Visible = showReadOnly;
            toolEdit.Visible = showWrite;
            toolHisversion.Visible = fileInfo.IsFile();
        }
        private void toolNewFold_Click(object sender, EventArgs e)
        {
            if (!IsLocked())
            {
                Program.MainController.DoAction((int)ActionCmdEnum.ACTION_NEW_FILEORFOLD, new object[] { Util.NewFileType.NEW_FOLD });
            }
        }

        private void toolNewWord_Click(object sender, EventArgs e)
        {
            if (!IsLocked())
            {
                Program.MainController.DoAction((int)ActionCmdEnum.ACTION_NEW_FILEORFOLD, new object[] { Util.NewFileType.NEW_WORD });
            }
        }

        private void toolNewxls_Click(object sender, EventArgs e)
        {
            if (!IsLocked())
            {
                Program.MainController.DoAction((int)ActionCmdEnum.ACTION_NEW_FILEORFOLD, new object[] { Util.NewFileType.NEW_XLS });
            }
        }

        private void toolNewPpt_Click(object sender, EventArgs e)
        {
            if (!IsLocked())
            {
                Program.MainController.DoAction((int)ActionCmdEnum.ACTION_NEW_FILEORFOLD, new object[] { Util.NewFileType.NEW_PPT });
            }
        }

        private void toolNewTxt_Click(object sender, EventArgs e)
        {
            if (!IsLocked())
            {
                Program.MainController.DoAction((int)ActionCmdEnum.ACTION_NEW_FILEORFOLD, new object[] { Util.NewFileType.NEW_TXT });
            }
        }

        /// <summary>
        /// Returns false at once, without any request, unless the safe box is in use. That means
        /// the current workspace is the safe-box document or label view, or a content search
        /// entered from one of them. The &amp;&amp; binds only the previous-workspace test to the
        /// search check.
        /// </summary>
        public bool IsLocked()
        {
            if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.SAFE_BOX_MY_DOCUMENT || Program.MainController.CurrentWorkspace == WorkSpaceEnum.SAFE_BOX_MY_LABEL || ((Program.MainController.PreWorkspace == WorkSpaceEnum.SAFE_BOX_MY_DOCUMENT) || Program.MainController.PreWorkspace == WorkSpaceEnum.SAFE_BOX_MY_LABEL) && Program.MainController.CurrentWorkspace == WorkSpaceEnum.SEARCH_CONTENT)
            {
                // The user id and session id are passed as query parameters of a synchronous GET,
                // so the UI thread waits for the reply.
                string l_url = Program.UI.BasicUrl + "/secretCabFile/getLockType?userId="
                + Program.UI.UserInfo.UserId + "&sessionId=" + Program.UI.UserInfo.SessionId;
                bool m_isunlocked = false;
                // The request is made outside the try block, so an exception thrown by the request
                // itself reaches the caller rather than the catch below.
                string resCount = WebToolkit.GetWebRequest(l_url, null);
                try
                {
                    JObject res = JObject.Parse(resCount);
                    // The JSON "success" value converted to bool decides the result. A true value
                    // dispatches the lock action, and the method returns true, so the caller skips
                    // its command.
                    m_isunlocked = Convert.ToBoolean(Util.GetJsonValue(res.Children(), "success"));

                }
                catch (Exception )
                {
                    // A reply that can't be parsed or converted is handled the same way as a true
                    // result: the cabinet is locked and the command is skipped.
                    m_isunlocked = true;
                }
                if (m_isunlocked)
                {
                    Program.MainController.DoAction((int)ActionCmdEnum.ACTION_LOCK_SAFEBOX, null);
                }
                return m_isunlocked;
            }
            return false;

        }

        /// <summary>
        /// Shortens each top-level entry's text through Util.StringTruncat with a limit of 8 and a
        /// "..." suffix each time the menu opens. Only Text changes, so Name keeps the full label
        /// name. Items inside the action_more submenu are not touched.
        /// </summary>
        private void menu_label_Opened(object sender, EventArgs e)
        {
            for (int i = 0; i < this.menu_label.Items.Count; i++)
            {
                this.menu_label.Items[i].Text = Util.StringTruncat(this.menu_label.Items[i].Text, 8, "...");
            }
        }

        /// <summary>
        /// Choosing "upload file" dispatches a plain upload command; the folder variant below uses
        /// its own command.
        /// </summary>
        private void toolUploadFile_Click(object sender, EventArgs e)
        {
            if (!IsLocked())
            {
                Program.MainController.DoAction((int)ActionCmdEnum.ACTION_FILES_UPLOAD, null);
            }
            
        }

        private void toolUploadFold_Click(object sender, EventArgs e)
        {
            if (!IsLocked())
            {
                Program.MainController.DoAction((int)ActionCmdEnum.ACTION_FOLD_UPLOAD, null);
            }
        }
    }
}
