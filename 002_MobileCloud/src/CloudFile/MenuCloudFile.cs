/*
 * Builds a file-operation toolbar: a row of glass buttons plus five context menus (labels, more,
 * per-file popup, new file, upload). Buttons and menu items route their clicks to
 * Program.MainController.DoAction with an integer action code, and many then reset the main
 * menubar's sort to "action_sort_filename" with order 1. What is shown is decided in layers.
 * ShowSetting and PopmenuShowSetting hide items by position from a string of '0'/'1' characters,
 * and SelectItemFileOrFold then adjusts the popup menu for the selected entry. The Get*Permission
 * methods read that button visibility back. The constructor must run InitializeComponent before
 * AddListener, and ResetLabelPopmenu rebuilds the label menu from a label list.
 */
using ControlExs;
using MobileCloud.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
namespace MobileCloud.CloudFile
{
    public partial class MenuCloudFile : UserControl
    {
        /// <summary>
        /// How many user labels go directly into menu_label before the rest move under action_more;
        /// btn_label_Click also compares the menu's item count against it.
        /// </summary>
        private const int menulableCount = 6;
        /// <summary>
        /// Exposes the upload button to other classes; assigning it only replaces the field and
        /// does not change which control sits in flowLayoutPanel1.
        /// </summary>
        public GlassButton Btn_upload
        {
            get { return btn_upload; }
            set { btn_upload = value; }
        }
        public GlassButton Btn_new
        {
            get { return btn_new; }
            set { btn_new = value; }
        }

        public MenuCloudFile()
        {
            // Has to come first, because AddListener attaches handlers to menu items that only
            // exist once this has run.
            InitializeComponent();
            AddListener();
        }
        /// <summary>
        /// Walks flowLayoutPanel1.Controls in the order InitializeComponent added them: upload,
        /// download, new, delete, transfer, sharelink, share, label, more, history version.
        /// Character i hides control i only when it is "0"; any other character, or running past
        /// the end, leaves it visible. For example, "1101111111" hides only btn_new. A null string
        /// throws at Length.
        /// </summary>
        public void ShowSetting(string permisson = "111111111") 
        {
            int i = 0;
            foreach (Control control in flowLayoutPanel1.Controls)
            {
                // Every control is re-shown first, which also undoes an earlier hide by
                // UpdateVersionInfo, so that call must follow this one for btn_transfer to stay
                // hidden.
                control.Visible = true;
                if (i < permisson.Length && permisson.Substring(i, 1).Equals("0"))
                {
                    control.Visible = false;
                }
                i++;
            }
            // These two end up hidden whatever the string says; the default string has 9
            // characters, so the tenth control was left visible by the loop until here.
            btn_share.Visible = false;
            btnHistoryVersion.Visible = false;
        }
        /// <summary>
        /// 是否有新建文件夹的权限
        /// </summary>
        public bool GetNewFolderPermission()
        { 
            // Treats btn_new's visibility, set by ShowSetting position 2, as the permission.
            // WinForms reports Visible as false while any parent is hidden, so this also returns
            // false when the toolbar itself is not shown.
            if(!this.btn_new.Visible)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 是否有上传文件的权限
        /// </summary>
        public bool GetUploadPermission()
        {
            // Same rule as GetNewFolderPermission, read from ShowSetting position 0.
            if (!this.btn_upload.Visible)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 是否有下载文件的权限
        /// </summary>
        public bool GetDownloadPermission()
        {
            // Same rule, read from ShowSetting position 1.
            if (!this.btn_download.Visible)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Same positional scheme for filePopmenu, in this order: open, read, edit, cut, copy,
        /// download, delete, rename, fast transfer, sharelink, qrcode, share, history, in-safe, set
        /// permission, create share. The foreach casts every item to ToolStripMenuItem, so a
        /// separator added to this menu would throw InvalidCastException. The default string has 14
        /// characters, so set permission (index 14) is left visible unless SelectItemFileOrFold
        /// hides it.
        /// </summary>
        public void PopmenuShowSetting(string permisson = "11111111111111") 
        {
            int i = 0;
            foreach (ToolStripMenuItem item in filePopmenu.Items)
            {
                item.Visible = true;
                if (i < permisson.Length && permisson.Substring(i,1).Equals("0"))
                {
                    item.Visible = false;
                }
                i++;
            }
            toolCreateShare.Visible = false;
            toolShare.Visible = false;
        }
        /// <summary>
        /// Fine-tunes filePopmenu for one selected entry after PopmenuShowSetting has run. It can
        /// re-show items the permission string hid, for example toolInsafe at the end.
        /// </summary>
        public void SelectItemFileOrFold(NorsarelFileInfo fileInfo,bool showShare=true) 
        {
            toolShare.Visible = fileInfo.IsFile()?false:showShare;
            // History is offered for files only at first; the share-center checks below may take
            // it away again.
            toolHisversion.Visible = fileInfo.IsFile();
            bool visiableReadOnly = false;
            bool visiableEdit = false;
            // There are three cases. A file that Util.IsOpenByNorsarelOffice accepts gets Read and
            // Edit instead of Open, any other file gets Open, and a folder gets Open.
            if (fileInfo.IsFile())
            {
                if (Util.IsOpenByNorsarelOffice(fileInfo.FileName))
                {
                    toolOpen.Visible = false;
                    visiableReadOnly = true;
                    visiableEdit = true;
                    // In the share-center workspace, share views and search results with otherType
                    // "1" carry their own permission string. If "otherPermisson" is empty, the
                    // "permission" field is used instead.
                    if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE &&
                        (fileInfo.ObjType == FileObjectType.FileShareView ||
                        fileInfo.ObjType == FileObjectType.SearchFileView))
                    {
                        string otherType = fileInfo.GetStringValueOfJson("otherType");
                        if (!string.IsNullOrEmpty(otherType) && otherType.Equals("1"))
                        {
                            string otherPermisson = fileInfo.GetStringValueOfJson("otherPermisson");
                            if (string.IsNullOrEmpty(otherPermisson))
                            {
                                otherPermisson = fileInfo.GetStringValueOfJson("permission");
                            }
                            // When both the upload and download checks pass, Read and Edit stay.
                            // When only upload passes, Read, Edit and History are all hidden. When
                            // upload fails, only Read stays.
                            if (Util.IsUploadPermission(otherPermisson))
                            {
                                if (Util.IsDownloadPermission(otherPermisson))
                                {
                                    visiableEdit = true;
                                }
                                else
                                {
                                    visiableReadOnly = false;
                                    visiableEdit = false;
                                    toolHisversion.Visible = false;
                                }
                            }
                            else
                            {
                                visiableEdit = false;
                                toolHisversion.Visible = false;
                            }                            
                        }
                    }
                }
                else
                {
                    toolOpen.Visible = true;
                    visiableReadOnly = false;
                    visiableEdit = false;
                    if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE &&
                        (fileInfo.ObjType == FileObjectType.FileShareView ||
                        fileInfo.ObjType == FileObjectType.SearchFileView))
                    {
                        // For other files with otherType "1", History is hidden. Open stays
                        // visible unless the upload check passes while the download check fails; a
                        // failed upload check leaves Open as set above.
                        string otherType = fileInfo.GetStringValueOfJson("otherType");
                        if(!string.IsNullOrEmpty(otherType) && otherType.Equals("1"))
                        {
                            toolHisversion.Visible = false;
                        }
                        if (!string.IsNullOrEmpty(otherType) && otherType.Equals("1"))
                        {
                            string otherPermisson = fileInfo.GetStringValueOfJson("otherPermisson");
                            if (string.IsNullOrEmpty(otherPermisson))
                            {
                                otherPermisson = fileInfo.GetStringValueOfJson("permission");
                            }
                            if (Util.IsUploadPermission(otherPermisson))
                            {
                                if (Util.IsDownloadPermission(otherPermisson))
                                {
                                    toolOpen.Visible = true;
                                }
                                else
                                {
                                    toolOpen.Visible = false;
                                }
                            }                           
                        }
                    }
                }
            }
            else
            {
                toolOpen.Visible = true;
                visiableReadOnly = false;
                visiableEdit = false;
            }
            toolReadOnly.Visible = visiableReadOnly;
            toolEdit.Visible = visiableEdit;
            toolShare.Visible = false; 
            // Set permission is shown only for a folder with otherType "0" whose
            // "fileSharePermissionViews" value is non-empty and not literally "[]". For example,
            // "[]" hides it.
            if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE)
            {
                if (fileInfo.IsFold() && "0".Equals(fileInfo.GetStringValueOfJson("otherType")))
                {
                    var list = fileInfo.GetStringValueOfJson("fileSharePermissionViews");
                    if (string.IsNullOrEmpty(list) || "[]".Equals(list))
                    {
                        toolSetPermission.Visible = false;
                    }
                    else
                    {
                        toolSetPermission.Visible = true;
                    }
                }
                else
                {
                    toolSetPermission.Visible = false;
                }
                // Own entries (otherType "0") get copy, cut and in-safe. For other entries,
                // in-safe is hidden, copy follows the download check, and cut needs the permission
                // string to equal exactly "11111". If both permission fields are empty, copy and
                // cut keep whatever visibility they already had.
                if ("0".Equals(fileInfo.GetStringValueOfJson("otherType")))
                {
                    toolCopy.Visible = true;
                    toolCut.Visible = true;
                    toolInsafe.Visible = true;
                }
                else
                {
                    toolInsafe.Visible = false;
                    string otherPermisson = fileInfo.GetStringValueOfJson("otherPermisson");
                    if (string.IsNullOrEmpty(otherPermisson))
                    {
                        otherPermisson = fileInfo.GetStringValueOfJson("permission");
                    }
                    if (!string.IsNullOrEmpty(otherPermisson))
                    {
                        toolCopy.Visible = Util.IsDownloadPermission(otherPermisson);
                        toolCut.Visible = "11111".Equals(otherPermisson);
                    }
                }
            }
            else 
            {
                // Outside the share center, in-safe is always offered and set permission never is.
                toolInsafe.Visible = true;
                toolSetPermission.Visible = false;
            }
        }
        private void btn_share_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction(15, null);
        }

        private void btn_label_Click(object sender, EventArgs e)
        {
            // Raises this UserControl's own Click event for its subscribers before the menu opens.
            base.OnClick(e);
            GlassButton btn = sender as GlassButton;
            // Show takes a point in the button's client coordinates and btn.Bottom is 4 + 23 = 27,
            // so the menu opens 27 px below the button's top edge.
            Point p = new Point(0, btn.Bottom);
            menu_label.Show(btn, p);

            // The count includes the five fixed entries ResetLabelPopmenu appends, so a single
            // label already reaches 6. action_more only appears in the menu if ResetLabelPopmenu
            // added it.
            if (menu_label.Items.Count >= menulableCount)
            {
                action_more.Visible = true;
            }
        }

        private void btn_more_Click(object sender, EventArgs e)
        {
            base.OnClick(e);
            GlassButton btn = sender as GlassButton;
            Point p = new Point(0, btn.Bottom);
            // These visibilities are reset on every click, which overrides whatever
            // SetPermissionVersionVisible set for action_set_permission.
            action_in_safe.Visible = true;
            action_set_permission.Visible = false;
            if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.PERSONAL_CENTER_MY_DOCUMENT ||
                Program.MainController.CurrentWorkspace == WorkSpaceEnum.PERSONAL_CENTER_MY_LABEL)
            {
                action_create_share.Visible = true;
            }
            else
            {
                action_create_share.Visible = false;
            }
            menu_more.Show(btn, p);
        }

        public void SetControlVisiblity(bool flag)
        {
            action_history.Visible = flag;
        }

        /// <summary>
        /// Shared handler for the fixed menu items. Tag must hold the boxed int action code set in
        /// AddListener, or the unboxing cast throws.
        /// </summary>
        private void toolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            Program.MainController.DoAction((int)item.Tag, null);
            Program.UI.MainForm.MainMenubar.SetsortType("action_sort_filename");
            Program.UI.MainForm.MainMenubar.SetsortOrder(1);
        }

        /// <summary>
        /// Public and additive: calling it again after the constructor would subscribe each item
        /// twice, so one click would run its action twice. The same operation uses the same code in
        /// menu_more and filePopmenu, for example copy 8, cut 7, open 4, rename 9, history 16,
        /// in-safe 114, set permission 128 and create share 131.
        /// </summary>
        public void AddListener()
        {
            action_copy.Click += toolStripMenuItem_Click;
            action_copy.Tag = 8;
            action_cut.Click += toolStripMenuItem_Click;
            action_cut.Tag = 7;
            action_history.Click += toolStripMenuItem_Click;
            action_history.Tag = 16;
            action_in_safe.Click += toolStripMenuItem_Click;
            action_in_safe.Tag = 114;
            action_open.Click += toolStripMenuItem_Click;
            action_open.Tag = 4;
            action_rename.Click += toolStripMenuItem_Click;
            action_rename.Tag = 9;
            action_set_permission.Click += toolStripMenuItem_Click;
            action_set_permission.Tag = 128;
            action_create_share.Click += toolStripMenuItem_Click;
            action_create_share.Tag = 131;
            
            // The label menu's fixed entries use codes 52 (cancel), 53 (manage) and 49 (new).
            action_cancel_label.Click += toolStripMenuItem_Click;
            action_cancel_label.Tag = 52;
            action_label_manage.Click += toolStripMenuItem_Click;
            action_label_manage.Tag = 53;
            action_new_label.Click += toolStripMenuItem_Click;
            action_new_label.Tag = 49;

            toolOpen.Click += toolStripMenuItem_Click;
            toolOpen.Tag = 4;
            toolReadOnly.Click += toolStripMenuItem_Click;
            toolReadOnly.Tag = 5;
            toolEdit.Click += toolStripMenuItem_Click;
            toolEdit.Tag = 6;
            toolCopy.Click += toolStripMenuItem_Click;
            toolCopy.Tag = 8;
            toolCut.Click += toolStripMenuItem_Click;
            toolCut.Tag = 7;
            toolDownload.Click += toolStripMenuItem_Click;
            toolDownload.Tag = 3;
            toolDelete.Click += toolStripMenuItem_Click;
            toolDelete.Tag = 10;
            toolRename.Click += toolStripMenuItem_Click;
            toolRename.Tag = 9;
            toolFastTransfer.Click += toolStripMenuItem_Click;
            toolFastTransfer.Tag = 34;
            toolSharelink.Click += toolStripMenuItem_Click;
            toolSharelink.Tag = 14;
            toolHisversion.Click += toolStripMenuItem_Click;
            toolHisversion.Tag = 16;
            toolInsafe.Click += toolStripMenuItem_Click;
            toolInsafe.Tag = 114;
            toolSetPermission.Click += toolStripMenuItem_Click;
            toolSetPermission.Tag = 128;
            toolCreateShare.Click += toolStripMenuItem_Click;
            toolCreateShare.Tag = 131;
        }

        private void btn_delete_Click(object sender, EventArgs e)
        {
            // Uses code 10, the same as toolDelete in the popup menu.
            Program.MainController.DoAction(10, null);
            Program.UI.MainForm.MainMenubar.SetsortType("action_sort_filename");
            Program.UI.MainForm.MainMenubar.SetsortOrder(1);
        }

        private void btn_upload_Click(object sender, EventArgs e)
        {
            // In these three workspaces the user picks file or folder upload from menu_uploadfile;
            // anywhere else the button goes straight to file upload, code 1, as toolUploadFile
            // does.
            switch (Program.MainController.CurrentWorkspace)
            {
                case WorkSpaceEnum.PERSONAL_CENTER_MY_DOCUMENT:
                case WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE:
                case WorkSpaceEnum.ENTERPRISE_LIB_FILE_LIST:
                    base.OnClick(e);
                    GlassButton btn = sender as GlassButton;
                    Point p = new Point(0, btn.Bottom);
                    menu_uploadfile.Show(btn, p);
                    break;
                default:
                    Program.MainController.DoAction(1, null);
                    Program.UI.MainForm.MainMenubar.SetsortType("action_sort_filename");
                    Program.UI.MainForm.MainMenubar.SetsortOrder(1);
                    break;
            }
        }

        private void btn_download_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction(3, null);
        }

        private void btn_new_Click(object sender, EventArgs e)
        {
            base.OnClick(e);
            GlassButton btn = sender as GlassButton;
            Point p = new Point(0, btn.Bottom);
            menu_NewFile.Show(btn, p);
        }

        private void btn_transfer_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction(34, null);
        }

        /// <summary>
        /// Rebuilds menu_label from scratch. The first 6 labels go directly into the menu and any
        /// further ones go under action_more. For example, 8 labels give 6 direct items and 2 in
        /// the dropdown, plus action_more because 8 &gt; 6; exactly 6 labels give no action_more. A
        /// null list throws in the foreach.
        /// </summary>
        public void ResetLabelPopmenu(List<FileLabel> labelList)
        {
            menu_label.Items.Clear();
            this.action_more.DropDownItems.Clear();

            int countLabel = 0;
            foreach (FileLabel label in labelList)
            {
                ToolStripMenuItem item = new ToolStripMenuItem();
                item.Text = label.LabelName;
                item.Name = label.LabelName;
                // The FileLabel itself is kept in Tag so userLabelItem_Click can pass it to
                // DoAction.
                item.Tag = label;
                item.Click += userLabelItem_Click;
                if (countLabel < menulableCount)
                {
                    menu_label.Items.Add(item);
                }
                else
                {
                    action_more.DropDownItems.Add(item);
                }
                countLabel++;
            }
            if (countLabel > menulableCount)
            {
                menu_label.Items.Add(action_more);
            }
            
            // Clear only removed the fixed entries from the collection; the fields still hold
            // them, so they are re-appended after the labels on every rebuild.
            menu_label.Items.Add(toolStripSeparator1);
            menu_label.Items.Add(action_new_label);
            menu_label.Items.Add(action_cancel_label);
            menu_label.Items.Add(toolStripSeparator2);
            menu_label.Items.Add(action_label_manage);
        }

        /// <summary>
        /// Runs action 55 with the clicked FileLabel. Unless the list is in large-icon view, it
        /// then rebuilds the list as a details view with a label column, updates the view toggle
        /// button, and runs action 29.
        /// </summary>
        private void userLabelItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            Program.MainController.DoAction(55, new object[] { item.Tag });
            if (Program.UI.MainForm.FileListView.View != System.Windows.Forms.View.LargeIcon)
            {
                Program.UI.MainForm.FileListView.Clear();
                Program.UI.MainForm.FileListView.View = System.Windows.Forms.View.Details;
                Program.UI.MainForm.FileListView.SmallImageList = Program.UI.MainForm.SmallImageList;
                // The name column takes what the fixed columns leave: 160 for time, 100 each for
                // label and size, and 2 spare. For example, a width of 900 gives 900 - 362 = 538.
                int autoWidth = Program.UI.MainForm.FileListView.Width - 160 - 100 - 2 - 100;
                Program.UI.MainForm.FileListView.Columns.Add("文件名", autoWidth, System.Windows.Forms.HorizontalAlignment.Center);
                Program.UI.MainForm.FileListView.Columns.Add("标签", 100, HorizontalAlignment.Center);
                Program.UI.MainForm.FileListView.Columns.Add("修改时间", 160, System.Windows.Forms.HorizontalAlignment.Center);
                Program.UI.MainForm.FileListView.Columns.Add("大小", 100, System.Windows.Forms.HorizontalAlignment.Center);
                Program.UI.MainForm.FileListView.FullRowSelect = true;
                (Program.UI.MainForm.MainMenubar.Btn_fileview).Image = Resources.iconview;
                Program.UI.MainForm.MainMenubar.Btn_fileview.ToolTipText = "图标视图";
                Program.MainController.DoAction(29, new object[0]);
            }
            Program.UI.MainForm.MainMenubar.SetsortType("action_sort_filename");
            Program.UI.MainForm.MainMenubar.SetsortOrder(1);
        }

        public void SetShareButtonEnabled(bool enabled)
        {
            btn_share.Enabled=enabled;
        }

        public ContextMenuStrip FilePopmenu
        {
            get { return filePopmenu; }
            set { filePopmenu = value; }
        }

        /// <summary>
        /// Every "new" item uses action 12 with a type argument: folder 4, Word 0, PowerPoint 1,
        /// Excel 2, text 3.
        /// </summary>
        private void toolNewFold_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction(12, new object[] { 4 });
            Program.UI.MainForm.MainMenubar.SetsortType("action_sort_filename");
            Program.UI.MainForm.MainMenubar.SetsortOrder(1);
        }

        private void toolNewWord_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction(12, new object[] { 0 });
            Program.UI.MainForm.MainMenubar.SetsortType("action_sort_filename");
            Program.UI.MainForm.MainMenubar.SetsortOrder(1);
        }

        private void toolNewxls_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction(12, new object[] { 2 });
            Program.UI.MainForm.MainMenubar.SetsortType("action_sort_filename");
            Program.UI.MainForm.MainMenubar.SetsortOrder(1);
        }

        private void toolNewPpt_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction(12, new object[] { 1 });
            Program.UI.MainForm.MainMenubar.SetsortType("action_sort_filename");
            Program.UI.MainForm.MainMenubar.SetsortOrder(1);
        }

        private void toolNewTxt_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction(12, new object[] { 3 });
            Program.UI.MainForm.MainMenubar.SetsortType("action_sort_filename");
            Program.UI.MainForm.MainMenubar.SetsortOrder(1);
        }
        /// <summary>
        /// 用户读取配置后，更新版本信息
        /// </summary>
        public void UpdateVersionInfo() 
        {
            // VERSION_FLAG values 1, 3 and 4 hide fast transfer on both the button and the popup
            // item. ShowSetting and PopmenuShowSetting re-show them, so this has to run after
            // those calls.
            if (Program.VERSION_FLAG == 1 || Program.VERSION_FLAG == 3 || Program.VERSION_FLAG == 4) //无快传版本
            {
                btn_transfer.Visible = false;
                toolFastTransfer.Visible = false;
            }
            else 
            {
                btn_transfer.Text = "快传FFT";
                toolFastTransfer.Text = "快传FFT";
            }
        }
        /// <summary>
        /// 是否显示历史版本图标
        /// </summary>
        public void SetHistoryVersionVisible(bool v) 
        {
            btnHistoryVersion.Visible = v;
        }
        /// <summary>
        /// 是否显示权限设置菜单项
        /// </summary>
        public void SetPermissionVersionVisible(bool v) 
        {
            action_set_permission.Visible = v;
        }
        /// <summary>
        /// 是否显示创建共享云库功能
        /// </summary>
        public void SetCreateShareVisible(bool v) 
        {
            toolCreateShare.Visible = v;
            action_create_share.Visible = v;
        }
        private void btnHistoryVersion_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction(16, null);
        }

        
        /// <summary>
        /// Passes each item's text, the fixed entries included, through Util.StringTruncat with 8
        /// and "...". The result replaces Text, so the shortening persists across openings, while
        /// the Name of each label item keeps the full label name.
        /// </summary>
        private void menu_label_Opened(object sender, EventArgs e)
        {
            for (int i = 0; i < this.menu_label.Items.Count; i++)
            {
                menu_label.Items[i].Text = Util.StringTruncat(menu_label.Items[i].Text, 8,"...");
            }
        }

        private void btn_sharelink_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction(14, null); 
        }

        private void toolUploadFile_Click(object sender, EventArgs e)
        {
            // Action 1 uploads files and toolUploadFold uses 2 for folders; both then reset the
            // sort like the other file-changing actions.
            Program.MainController.DoAction(1, null);
            Program.UI.MainForm.MainMenubar.SetsortType("action_sort_filename");
            Program.UI.MainForm.MainMenubar.SetsortOrder(1);
        }

        private void toolUploadFold_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction(2, null);
            Program.UI.MainForm.MainMenubar.SetsortType("action_sort_filename");
            Program.UI.MainForm.MainMenubar.SetsortOrder(1);
        }

        public void SetQrcodeVisible(bool v) 
        {
            toolQrcode.Visible = v;
        }

        private void toolQrcode_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction(46,null);
        }
    }
}
