/*
 * A WinForms list row for one cloud folder entry. It shows the icon, the name, a permission or
 * sync status line, and hover buttons for sharing, syncing to local and opening a group chat.
 * SetShowData works out the flags (others' share, synced, department share, not syncable) from the
 * entry's JSON fields and Tag, and SetButtonVisible reads those flags, so SetShowData must run
 * first; the constructor and ResetItem keep that order. Mouse events go to the IActionCallback
 * given at construction, and opening, sharing and syncing go through numbered DoAction calls. The
 * two callback interfaces bring back the answers from the create-sync dialog and the sync-now
 * prompt.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Reflection;
using System.IO;
using MobileCloud.Model;
using log4net;

using ControlExs.ControlExs.Controls;
using ControlExs;
namespace MobileCloud.SyncFile
{
    /// <summary>
    /// Used both as the create-sync dialog's DlgCallback and as the message box callback, so each
    /// answer is sent back to this row.
    /// </summary>
    public class SyncFileItem : UserControl, IDialogCallback, ControlExs.ControlExs.Controls.MessageBox.IMsgboxCallback
    {
        private IContainer components = null;
        private PictureBox fileIcon;
        private Label fileName;
        private Label stateText;
        private Label btnSetShare;
        private Label btnSetSync;
        private ToolTip toolTip1;

        /// <summary>
        /// Entry shown by this row; ResetItem swaps it so the row can be reused.
        /// </summary>
        private NorsarelFileInfo norsarelFileInfo;
        private IActionCallback actionCallback;
        /// <summary>
        /// Set by SetShowData to true only when the entry's otherType is 1.
        /// </summary>
        private bool isOtherShare;
        //是否同步文件夹
        private bool isSyncFile;
        /// <summary>
        /// Set true by SetShowData for the upload-only and browse-only codes, and for restricted
        /// department shares; it hides the sync button.
        /// </summary>
        private bool isCanNotSync;
        /// <summary>
        /// Set true by SetShowData when useType is 1; it hides the share button.
        /// </summary>
        private bool isDepartmentShare;
        private Label btnOpenChat;
        /// <summary>
        /// Colour that RestoreBackColor puts back after the hover highlight.
        /// </summary>
        private Color backColor = Color.Transparent;
        /// <summary>
        /// Permission label built from otherPermisson; UpdateStatus puts it in front of the sync
        /// status.
        /// </summary>
        private string permissonText = "";
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="info"></param>
        public SyncFileItem(NorsarelFileInfo info,IActionCallback actionCallback=null)
        {
            InitializeComponent();
            // Names each instance from the current time down to ten-thousandths of a second.
            this.Name = DateTime.Now.ToString("yyyyMMddhhmmssffff");
            // Takes the non-public DoubleBuffered property by reflection and hands it to
            // Util.SetControlDoubleBuffered.
            PropertyInfo propertyInfo = this.GetType().GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic);
            Util.SetControlDoubleBuffered(this, propertyInfo);
            this.actionCallback = actionCallback;
            norsarelFileInfo = info;
            SetChatButtonVisible(true);
            // Runs after the fields are set because it reads norsarelFileInfo; passing false also
            // fills the status text and icon.
            SetShowData(false);
            SetButtonVisible(false);
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SyncFileItem));
            this.fileName = new System.Windows.Forms.Label();
            this.stateText = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnSetShare = new System.Windows.Forms.Label();
            this.btnSetSync = new System.Windows.Forms.Label();
            this.btnOpenChat = new System.Windows.Forms.Label();
            this.fileIcon = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.fileIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // fileName
            // 
            this.fileName.Location = new System.Drawing.Point(65, 10);
            this.fileName.Name = "fileName";
            this.fileName.Size = new System.Drawing.Size(192, 20);
            this.fileName.TabIndex = 1;
            this.fileName.Text = "fileName(sourcename)";
            this.fileName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.fileName.DoubleClick += new System.EventHandler(this.SyncFileItem_DoubleClick);
            this.fileName.MouseClick += new System.Windows.Forms.MouseEventHandler(this.SyncFileItem_MouseClick);
            // 
            // stateText
            // 
            this.stateText.ForeColor = System.Drawing.Color.Blue;
            this.stateText.Location = new System.Drawing.Point(65, 34);
            this.stateText.Name = "stateText";
            this.stateText.Size = new System.Drawing.Size(148, 17);
            this.stateText.TabIndex = 2;
            this.stateText.Text = "上传下载，正在同步...";
            this.stateText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.stateText.DoubleClick += new System.EventHandler(this.SyncFileItem_DoubleClick);
            this.stateText.MouseClick += new System.Windows.Forms.MouseEventHandler(this.SyncFileItem_MouseClick);
            // 
            // btnSetShare
            // 
            this.btnSetShare.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSetShare.ForeColor = System.Drawing.Color.Blue;
            this.btnSetShare.Image = ((System.Drawing.Image)(resources.GetObject("btnSetShare.Image")));
            this.btnSetShare.Location = new System.Drawing.Point(241, 39);
            this.btnSetShare.Name = "btnSetShare";
            this.btnSetShare.Size = new System.Drawing.Size(16, 16);
            this.btnSetShare.TabIndex = 4;
            this.btnSetShare.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.btnSetShare, "多人同步");
            this.btnSetShare.Click += new System.EventHandler(this.btnSetShare_Click);
            // 
            // btnSetSync
            // 
            this.btnSetSync.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSetSync.ForeColor = System.Drawing.Color.Blue;
            this.btnSetSync.Image = ((System.Drawing.Image)(resources.GetObject("btnSetSync.Image")));
            this.btnSetSync.Location = new System.Drawing.Point(219, 39);
            this.btnSetSync.Name = "btnSetSync";
            this.btnSetSync.Size = new System.Drawing.Size(16, 16);
            this.btnSetSync.TabIndex = 5;
            this.btnSetSync.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.btnSetSync, "同步到本地");
            this.btnSetSync.Click += new System.EventHandler(this.btnSetSync_Click);
            // 
            // btnOpenChat
            // 
            this.btnOpenChat.ForeColor = System.Drawing.Color.Blue;
            this.btnOpenChat.Image = global::MobileCloud.Properties.Resources.btn_group_chat;
            this.btnOpenChat.Location = new System.Drawing.Point(197, 39);
            this.btnOpenChat.Name = "btnOpenChat";
            this.btnOpenChat.Size = new System.Drawing.Size(16, 16);
            this.btnOpenChat.TabIndex = 6;
            this.btnOpenChat.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnOpenChat.Click += new System.EventHandler(this.btnOpenChat_Click);
            // 
            // fileIcon
            // 
            this.fileIcon.Image = global::MobileCloud.Properties.Resources.foldbig;
            this.fileIcon.Location = new System.Drawing.Point(5, 4);
            this.fileIcon.Name = "fileIcon";
            this.fileIcon.Size = new System.Drawing.Size(50, 50);
            this.fileIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.fileIcon.TabIndex = 0;
            this.fileIcon.TabStop = false;
            this.fileIcon.DoubleClick += new System.EventHandler(this.SyncFileItem_DoubleClick);
            this.fileIcon.MouseClick += new System.Windows.Forms.MouseEventHandler(this.SyncFileItem_MouseClick);
            // 
            // SyncFileItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnOpenChat);
            this.Controls.Add(this.btnSetShare);
            this.Controls.Add(this.btnSetSync);
            this.Controls.Add(this.stateText);
            this.Controls.Add(this.fileName);
            this.Controls.Add(this.fileIcon);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "SyncFileItem";
            this.Padding = new Padding(0, 1, 0, 1);
            this.Size = new System.Drawing.Size(260, 63);
            this.DoubleClick += new System.EventHandler(this.SyncFileItem_DoubleClick);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.SyncFileItem_MouseClick);
            this.MouseEnter += new System.EventHandler(this.SyncFileItem_MouseEnter);
            this.MouseLeave += new System.EventHandler(this.SyncFileItem_MouseLeave);
            ((System.ComponentModel.ISupportInitialize)(this.fileIcon)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        public PictureBox FileIcon
        {
            get { return fileIcon; }
            set { fileIcon = value; }
        }

        public Label StateText
        {
            get { return stateText; }
            set { stateText = value; }
        }

        /// <summary>
        /// The setter only swaps the entry and redraws nothing; call ResetItem to refresh the row.
        /// </summary>
        public NorsarelFileInfo NorsarelFileInfo
        {
            get { return norsarelFileInfo; }
            set { norsarelFileInfo = value; }
        }
        public bool IsOtherShare
        {
            get
            {
                return isOtherShare;
            }

            set
            {
                isOtherShare = value;
            }
        }
        public bool IsSyncFile
        {
            get
            {
                return isSyncFile;
            }

            set
            {
                isSyncFile = value;
            }
        }

        public bool IsCanNotSync
        {
            get
            {
                return isCanNotSync;
            }

            set
            {
                isCanNotSync = value;
            }
        }

        public bool IsDepartmentShare
        {
            get
            {
                return isDepartmentShare;
            }

            set
            {
                isDepartmentShare = value;
            }
        }
        public string PermissonText
        {
            get
            {
                return permissonText;
            }

            set
            {
                permissonText = value;
            }
        }

        /// <summary>
        /// 重置文件信息
        /// </summary>
        /// <param name="info"></param>
        public void ResetItem(NorsarelFileInfo info)
        {
            isOtherShare = false;
            isCanNotSync = false;
            norsarelFileInfo = info;
            SetShowData(isSyncFile);
            SetButtonVisible(false);
            SetChatButtonVisible(false);
        }

        
        private void SetShowData(bool isSync=false)
        {
            //set file name
            string filename = norsarelFileInfo.FileName;
            // A Label reads & as a mnemonic prefix, so each one is doubled to show it as written,
            // e.g. "A&B" becomes "A&&B".
            if (filename.IndexOf("&")>=0)
            {
                filename = filename.Replace("&", "&&");
            }
            string sourceName = norsarelFileInfo.GetStringValueOfJson("sourceName");
            //other share flag
            this.isOtherShare = ((norsarelFileInfo.GetIntValueOfJson("otherType") == 1) ? true : false);
            //is Sync File
            this.isSyncFile = ((norsarelFileInfo.Tag as SyncFoldInfo) != null);

            // The source name is added in parentheses, e.g. "Docs (src)", only for others' shares
            // with a non-empty sourceName when VERSION_FLAG is not 1.
            if (string.IsNullOrEmpty(sourceName) || !isOtherShare)
            {
                fileName.Text = filename;

            }
            else if(Program.VERSION_FLAG == 1)
            {
                fileName.Text = filename;
            }
            else
            {
                fileName.Text = filename + " (" + sourceName + ")";
            }
            // The tooltip carries the full text, which may be wider than the 192-pixel label.
            toolTip1.SetToolTip(this.fileName, fileName.Text);
            //设置权限
            if (isOtherShare)
            {
                string otherPermisson = norsarelFileInfo.GetStringValueOfJson("otherPermisson");
                // Only these four exact codes are matched; any other code leaves permissonText as
                // it was.
                if ("11111".Equals(otherPermisson))
                {
                    permissonText = "上传下载";
                }
                else if ("11001".Equals(otherPermisson))
                {
                    permissonText = "仅下载";
                }
                else if ("10010".Equals(otherPermisson))
                {
                    permissonText = "仅上传";
                    isCanNotSync = true;
                }
                else if ("11000".Equals(otherPermisson))
                {
                    permissonText = "仅浏览";
                    isCanNotSync = true;
                }
            }
            // For department shares, any non-empty code other than "11111" also blocks syncing.
            if (norsarelFileInfo.GetIntValueOfJson("useType") == 1)
            {
                isDepartmentShare = true;
                string otherPermisson = norsarelFileInfo.GetStringValueOfJson("otherPermisson");
                if (!string.IsNullOrEmpty(otherPermisson) && !"11111".Equals(otherPermisson))
                {
                    isCanNotSync = true;
                }
            }
            // When isSync is false, the status line shows only the permission and the icon comes
            // from the list view; otherwise UpdateStatus sets both.
            if (!isSync)
            {
                this.stateText.Text = permissonText;
                SetFileIcon(Program.MainController.SyncFileModel.SyncListView.GetImage(norsarelFileInfo, null));
            }

        }

        private void SyncFileItem_MouseEnter(object sender, EventArgs e)
        {
            this.BackColor = CloudConstant.ENTER_COLOR;
            // Sends code 0 with this row wrapped in an object array; the right-click path sends
            // the row unwrapped.
            this.actionCallback.ActionCallback(0, new object[] { this });
        }
        private void SyncFileItem_MouseLeave(object sender, EventArgs e)
        {
            // MouseLeave also fires when the pointer moves onto a child label or icon, so the
            // highlight and buttons stay while the pointer is still inside the row's screen
            // bounds.
            if (!RectangleToScreen(this.ClientRectangle).Contains(Control.MousePosition))
            {
                RestoreBackColor();
                SetButtonVisible(false);
                this.SetChatButtonVisible(false);
            }
        }

        public void RestoreBackColor()
        {
            this.BackColor = this.backColor;
        }

        private void SyncFileItem_DoubleClick(object sender, EventArgs e)
        {
            this.OpenFold(false);

        }

        /// <summary>
        /// 双击双击下载文件夹或打开文件
        /// </summary>
        /// <param name="openWeb">是否访问网上的，是true,访问是false</param>
        public void OpenFold(bool openWeb)
        {
            //是否是版本二
            if (Program.VERSION_FLAG == 1)
            {
                if (openWeb)
                {
                    Program.Instance.DoAction(140, norsarelFileInfo);
                }
                else
                {
                    //如果是同步的文件夹，则打开本地文件打开
                    if (isSyncFile)
                    {
                        SyncFoldInfo syncFoldInfo = norsarelFileInfo.Tag as SyncFoldInfo;
                        if (syncFoldInfo != null)
                        {
                            Program.MainController.DoAction(161, syncFoldInfo);
                        }
                    }
                    else
                    {
                        if (this.btnSetSync.Visible)
                        {
                            // Dialog type 47 and the entry are handed to the box, so
                            // MsgboxCallback gets the answer and the folder it belongs to.
                            MyMessageBox.Show(null, "该文件夹尚未同步到本地，是否立即同步？", "同步提示", MyMessageBoxIcon.Question, MyMessageBoxButtons.OKCancel, this, 47, norsarelFileInfo);
                        }
                        else
                        {
                            Program.Instance.DoAction(140, norsarelFileInfo);
                        }
                    }
                }
            }
            else
            {
                //如果是同步的文件夹，则打开本地文件打开
                if (isSyncFile && !openWeb)
                {
                    SyncFoldInfo syncFoldInfo = norsarelFileInfo.Tag as SyncFoldInfo;
                    if (syncFoldInfo != null)
                    {
                        Program.MainController.DoAction(161, syncFoldInfo);
                    }
                }
                else
                {
                    Program.Instance.DoAction(140, norsarelFileInfo);
                }
            }
        }

        /// <summary>
        /// A null unit makes SetShowData reset the status line to the permission text. With
        /// ISVERSION2 set, the method stops after that step. Otherwise the given image always
        /// replaces the icon, and the status is checked in order: running, paused, pausing,
        /// complete, and otherwise the failure reason, e.g. "仅下载  同步完成".
        /// </summary>
        public void UpdateStatus(SyncFoldUnit syncFoldUnit, Image image)
        {
            SetShowData((syncFoldUnit != null));
            if (Program.ISVERSION2)
            {
                return;
            }
            this.fileIcon.Image = image;
            if (syncFoldUnit != null)
            {
                if (syncFoldUnit.IsRunning())
                {
                    this.stateText.Text = (string.IsNullOrEmpty(this.permissonText) ? "" : this.permissonText + "  ") + "正在同步...";
                }
                else if (syncFoldUnit.IsSyncPaused)
                {
                    this.stateText.Text = (string.IsNullOrEmpty(this.permissonText) ? "" : this.permissonText + "  ") + "同步已暂停";
                }
                else if (syncFoldUnit.IsSyncPausing)
                {
                    this.stateText.Text = (string.IsNullOrEmpty(this.permissonText) ? "" : this.permissonText + "  ") + "同步暂停中...";
                }
                else if (syncFoldUnit.SyncComplete)
                {
                    this.stateText.Text = (string.IsNullOrEmpty(this.permissonText) ? "" : this.permissonText + "  ") + "同步完成";
                }
                else
                {
                    this.stateText.Text = (string.IsNullOrEmpty(this.permissonText) ? "" : this.permissonText + "  ") + syncFoldUnit.FailedReasion;
                }
            }
        }

        private void btnSetShare_Click(object sender, EventArgs e)
        {
            // Opens the add-members window only if no window with that title is open yet.
            if (!Util.WindowExists("添加共享成员", null))
            {
                Program.MainController.DoAction(127, norsarelFileInfo);
            }
        }

        private void btnSetSync_Click(object sender, EventArgs e)
        {
            if (!Util.WindowExists("创建新同步", null))
            {
                // DialogType 1 is the value DialogCallback checks for before it reports success.
                CreateSyncDialog createSyncDialog = new CreateSyncDialog(norsarelFileInfo);
                createSyncDialog.DlgCallback = this;
                createSyncDialog.DialogType = 1;
                createSyncDialog.TopMost = true;
                createSyncDialog.ShowOnScreenCenter(null);
            }
        }

        /// <summary>
        /// A right click highlights the row and reports it with code 0, then reports the click
        /// point with code 2.
        /// </summary>
        private void SyncFileItem_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button== MouseButtons.Right)
            {
                this.BackColor = CloudConstant.ENTER_COLOR;
                this.actionCallback.ActionCallback(0, this);
                Control control = sender as Control;
                if (control != null && control != this)
                {
                    Point point = control.Location;
                    // The child's Location is added to turn child-relative points into row
                    // coordinates, e.g. a click at (5,3) on the name label at (65,10) gives
                    // (70,13).
                    Point mp = new Point(point.X + e.Location.X, control.Location.Y + e.Location.Y);
                    this.actionCallback.ActionCallback(2, mp);
                }
                else
                {
                    this.actionCallback.ActionCallback(2, e.Location);
                }
            }
        }

        public void SetFileIcon(Image image)
        {
            fileIcon.Image = image;
        }

        public void SetChatButtonVisible(bool flag)
        {
            // The chat button appears only when it is asked for and the entry has a non-empty
            // DiscuGroupId.
            if (flag == true&&!string.IsNullOrEmpty(norsarelFileInfo.DiscuGroupId))
            {
                btnOpenChat.Visible = true;
            }
            else
            {
                btnOpenChat.Visible = false;
            }
        }
        public void SetButtonVisible(bool show)
        {
            if (show)
            {
                // Others' shares and department shares get no share button, and
                // setPermissionStatus 1 hides it as well.
                btnSetShare.Visible = (!(this.isOtherShare || this.isDepartmentShare));
                // The sync button is hidden for folders already synced or marked not syncable.
                btnSetSync.Visible = (!(this.isSyncFile || this.isCanNotSync));
                int num = norsarelFileInfo.GetIntValueOfJson("setPermissionStatus");
                if (num == 1)
                {
                    btnSetShare.Visible = false;
                }
            }
            else
            {
                btnSetShare.Visible = false;
                btnSetSync.Visible = false;
            }
        }

        /// <summary>
        /// Writes the same states as UpdateStatus with the file count added and no permission
        /// prefix; the pausing state shows no count.
        /// </summary>
        public void SetFileCount(int count, SyncFoldUnit syncFoldUnit)
        {
            if (syncFoldUnit != null)
            {
                if (syncFoldUnit.IsRunning())
                {
                    this.stateText.Text = " 正在同步..." + count;
                }
                else if (syncFoldUnit.IsSyncPaused)
                {
                    this.stateText.Text = " 同步已暂停" + count;
                }
                else if (syncFoldUnit.IsSyncPausing)
                {
                    this.stateText.Text = " 同步暂停中...";
                }
                else if (syncFoldUnit.SyncComplete)
                {
                    this.stateText.Text = " 同步完成" + count;
                }
                else
                {
                    this.stateText.Text = " " + syncFoldUnit.FailedReasion;
                }
            }
        }

        private void btnOpenChat_Click(object sender, EventArgs e)
        {
            
            // Passes the entry's discussion group id to the IM window with code 12.
            Program.IMFormCallback.ActionCallback(12, norsarelFileInfo.DiscuGroupId);
        }

        public void DialogCallback(int dialogType, DialogResult dialogResult, params object[] results)
        {
            // Reports code 1 with an empty array only when the create-sync dialog closes with OK.
            if (dialogType == 1 && dialogResult == DialogResult.OK)
            {
                this.actionCallback.ActionCallback(1, new object[] { });
            }
        }

        public void MsgboxCallback(int dialogType, DialogResult dialogResult, params object[] results)
        {
            if (dialogType == 47)
            {
                // The folder comes back through results[0], set when the prompt was shown, so the
                // answer applies to that folder even if ResetItem has since swapped
                // norsarelFileInfo.
                NorsarelFileInfo info = results[0] as NorsarelFileInfo;
                // Any answer other than OK opens the folder with action 140 instead of creating a
                // sync.
                if (dialogResult == DialogResult.OK)
                {
                    // The same window-title check as btnSetSync_Click stops a second create-sync
                    // dialog from opening.
                    if (!Util.WindowExists("创建新同步", null))
                    {
                        CreateSyncDialog createSyncDialog = new CreateSyncDialog(info);

                        createSyncDialog.DlgCallback = this;
                        createSyncDialog.DialogType = 1;
                        createSyncDialog.TopMost = true;
                        createSyncDialog.ShowOnScreenCenter(null);
                    }
                    
                }
                else
                {
                    Program.Instance.DoAction(140, info);
                }
            }
        }
    }
}
