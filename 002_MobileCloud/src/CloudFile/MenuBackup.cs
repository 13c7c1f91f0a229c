/*
 * A toolbar user control for backups whose buttons and popup-menu items hold no backup logic of
 * their own: each click handler casts an action code to int and passes it to
 * Program.MainController.DoAction. Other code controls which actions are offered by calling the
 * enable and visibility methods, reading BackupUnit for the running check, and taking the
 * backupPopMenu menu through BackupPopMenu to show it. The "create new backup" button opens the
 * createBackup menu, which chooses between automatic and manual backup. A separate rightPopMenu,
 * holding only a refresh item, is shown and closed through ShowRightPopMenu and HideRightPopMenu.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MobileCloud.CloudFile
{
    /// <summary>
    /// 备份菜单
    /// </summary>
    public partial class MenuBackup : UserControl
    {
        /// <summary>
        /// 取消自动备份菜单项
        /// </summary>
        public ToolStripMenuItem CancleAutoBackup
        {
            get { return cancleAutoBackup; }
            // Replacing the field does not swap the item inside backupPopMenu.Items, and the click
            // handler stays wired to the item the designer created.
            set { cancleAutoBackup = value; }
        }

        /// <summary>
        /// 备份单元
        /// </summary>
        private SyncFoldUnit backupUnit;

        /// <summary>
        /// Read by SetButtonEnabledByBackupStatus. While it is null, that method changes nothing.
        /// </summary>
        public SyncFoldUnit BackupUnit
        {
            get { return backupUnit; }
            set { backupUnit = value; }
        }
        
        public MenuBackup()
        {
            // Must run first, because every control and menu field is created there and is null
            // before it.
            InitializeComponent();
        }

        /// <summary>
        /// 创建新备份按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnNewBackup_Click(object sender, EventArgs e)
        {
            // Raises this control's own Click event, so code listening on MenuBackup also sees the
            // button press.
            base.OnClick(e);
            ControlExs.GlassButton btn = sender as ControlExs.GlassButton;
            // Show takes coordinates relative to btn, but btn.Bottom is in the panel's
            // coordinates: 4 + 23 = 27. The menu therefore opens 27 px below the button's top,
            // which is 4 px below its bottom edge.
            Point point = new Point(0, btn.Bottom);
            createBackup.Show(btn, point);
        }

        /// <summary>
        /// 备份恢复按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnFileRecover_Click(object sender, EventArgs e)
        {
            // Sends the same action code as recoverFileItem_Click, so the button and the menu item
            // behave identically.
            Program.MainController.DoAction((int)CloudFileAction.BackupRecover);
        }

        //删除备份
        private void btnDeleteBackup_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction((int)CloudFileAction.BackupDelete);
        }
        /// <summary>
        /// 设置备份按钮的可用性
        /// </summary>
        /// <param name="one"></param>
        /// <param name="two"></param>
        /// <param name="three"></param>
        public void SetButtonEnabled(bool one,bool two,bool three)
        {
            // Each flag after the first drives a button and its matching popup item together. For
            // example, (true, false, true) disables Recover and hides its menu item, while New
            // Backup and Delete stay available.
            this.btnNewBackup.Enabled = one;
            this.btnFileRecover.Enabled = two;
            this.recoverFileItem.Visible = two;
            
            this.btnDeleteBackup.Enabled = three;
            this.deleteItem.Visible = three;
        }
        /// <summary>
        /// 根据备份状态设置备份按钮
        /// </summary>
        public void SetButtonEnabledByBackupStatus()
        {
            // This method only turns controls off and never back on. Call SetButtonEnabled first
            // to reset the controls, then this method to apply the running restriction.
            if (this.backupUnit != null && this.backupUnit.IsRunning())
            {//备份执行时，不能删除和恢复，而其他如打开等操作暂时不需要处理
                this.btnFileRecover.Enabled = false;
                this.recoverFileItem.Visible = false;

                this.btnDeleteBackup.Enabled = false;
                this.deleteItem.Visible = false;
            }
        }
        /// <summary>
        /// Shows or hides only the backup-history item in backupPopMenu.
        /// </summary>
        public void SetBuckupHisEnabled(bool e)
        {
            this.backuphistory.Visible = e;
        }
        /// <summary>
        /// 打开
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void openItem_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction((int)CloudFileAction.Open);
        }
        /// <summary>
        /// 文件恢复
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void recoverFileItem_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction((int)CloudFileAction.BackupRecover);
        }
        /// <summary>
        /// 删除备份
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void deleteItem_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction((int)CloudFileAction.BackupDelete);
        }
        /// <summary>
        /// 历史版本
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void historyVersionItem_Click(object sender, EventArgs e)
        {
            // Uses ActionCmdEnum rather than CloudFileAction, but sends it through the same int
            // channel. The item starts hidden in the designer.
            Program.MainController.DoAction((int)ActionCmdEnum.ACTION_HISTORY_VERSION);
        }
        /// <summary>
        /// 备份菜单
        /// </summary>
        public ContextMenuStrip BackupPopMenu
        {
            get { return backupPopMenu; }
            set { backupPopMenu = value; }
        }
        /// <summary>
        /// Shows the history-version item only when the selection is a file.
        /// </summary>
        public void SelectItemFileOrFold(bool isFile)
        {
            this.historyVersionItem.Visible = isFile;
        }
        /// <summary>
        /// 自动备份菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolAutoBackup_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction((int)CloudFileAction.AutobackupSet);
        }
        /// <summary>
        /// 手动备份菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolHandBackup_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction((int)CloudFileAction.Backup);
        }
        /// <summary>
        /// 取消自动备份
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cancleAutoBackup_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction((int)CloudFileAction.CancelAutoBakcup);
        }
        /// <summary>
        /// 备份历史
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void backuphistory_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction((int)CloudFileAction.BackupHis);
        }
        public void ShowRightPopMenu(Control control, Point position)
        {
            // The position is taken relative to the given control, not to the screen.
            this.rightPopMenu.Show(control, position);
        }

        public void HideRightPopMenu()
        {
            this.rightPopMenu.Close();
        }
        /// <summary>
        /// 刷新菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolUpdate_Click(object sender, EventArgs e)
        {
            // The only item in rightPopMenu.
            Program.MainController.DoAction((int)CloudFileAction.Refresh);
         }
    }
}
