/*
 * Turns each toolbar button and context-menu click into a Program.MainController.DoAction call
 * with a fixed ActionResource value. The control keeps no logic of its own beyond the pause state,
 * which lives in btnPauseSync.Tag as a bool. Both pause handlers, SetPauseSyncStatus,
 * GetPauseSyncStatus and SetPopmenuStatus read or write that Tag. SetPopmenuStatus then relabels
 * and shows or hides the menu items for backup or sync mode and for the password and lock state.
 */
using GalroFen;
using System;
using System.Windows.Forms;

namespace MobileCloud.SyncFile
{
    /// <summary>
    /// 提供功能：同步目录菜单（创建新同步、打开本地目录、暂停同步、取消同步）
    /// </summary>
    public partial class MenuSyncFile : UserControl
    {
        public MenuSyncFile()
        {
            InitializeComponent();

            // The Tag must hold a bool before any click, GetPauseSyncStatus or SetPopmenuStatus
            // runs, because they all unbox it with (bool) and a null Tag would throw.
            this.btnPauseSync.Tag = false;

        }

        /// <summary>
        /// "创建新同步"菜单事件：调用CreateSyncView视图
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCreateSync_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction(ActionResource.ShowCreateSyncDirectory);
        }

        /// <summary>
        /// 打开本地目录菜单事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOpenLocal_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction(ActionResource.OpenLocalSyncDirectory);
        }

        /// <summary>
        /// 暂停同步菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPauseSync_Click(object sender, EventArgs e)
        {
            // A Tag of false means syncing is running, so the click asks to pause; true asks to
            // resume. The action is chosen from the Tag, not from the button text.
            if ((bool)this.btnPauseSync.Tag == false)
            {
                Program.MainController.DoAction(ActionResource.SyncFileManagerViewPauseSync);
            }
            else
            {
                Program.MainController.DoAction(ActionResource.SyncFileManagerViewResumeSync);
            }
        }

        /// <summary>
        /// 取消同步菜单事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDeleteSync_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction(ActionResource.DeleteSync);
        }


        /// <summary>
        /// 设置"暂停同步"按钮状态
        /// </summary>
        /// <param name="isPause"></param>
        public void SetPauseSyncStatus(bool isPause)
        {
            // The Tag is the state the handlers act on; the text and image are set from the same
            // flag. For example, isPause true gives the text "恢复同步" and the pause image.
            this.btnPauseSync.Tag = isPause;
            this.btnPauseSync.Text = isPause ? "恢复同步" : "暂停同步";
            this.btnPauseSync.Image = isPause ? Properties.Resources.pause : Properties.Resources.share2;

            // toolPauseSync_Click decides from btnPauseSync.Tag, not from this item's Tag. This
            // text is always sync wording, so calling this after SetPopmenuStatus overwrites any
            // backup wording.
            toolPauseSync.Tag = isPause;
            toolPauseSync.Text = isPause ? "恢复同步" : "暂停同步";
        }

        /// <summary>
        /// 获取同步目录视图暂停按钮状态
        /// </summary>
        /// <returns></returns>
        public bool GetPauseSyncStatus()
        {
            // Unboxing is valid here because the constructor and SetPauseSyncStatus only ever
            // store bools in this Tag.
            return (bool)btnPauseSync.Tag;
        }

        /// <summary>
        /// 设置暂停同步按钮是否可用
        /// </summary>
        /// <param name="isEnabled"></param>
        public void SetPauseSyncEnabled(bool isEnabled)
        {
            // This affects the toolbar button only; the context-menu pause item keeps its own
            // Enabled state.
            this.btnPauseSync.Enabled = isEnabled;
        }

        /// <summary>
        /// 备份恢复
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_backup_recovery_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction(ActionResource.BackupRecovery);
        }

        /// <summary>
        /// 设置备份恢复按钮是否可见
        /// </summary>
        /// <param name="isVisible"></param>
        public void SetBackupRecoveryVisible(bool isVisible)
        {
            btn_backup_recovery.Visible = isVisible;
        }

        private void toolOpenLocal_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction(ActionResource.OpenLocalSyncDirectory);
        }

        private void toolPauseSync_Click(object sender, EventArgs e)
        {
            // Same decision as btnPauseSync_Click, and it reads the button's Tag, so the menu and
            // the toolbar always request the same action.
            if ((bool)this.btnPauseSync.Tag == false)
            {
                Program.MainController.DoAction(ActionResource.SyncFileManagerViewPauseSync);
            }
            else
            {
                Program.MainController.DoAction(ActionResource.SyncFileManagerViewResumeSync);
            }
        }

        private void toolDeleteSync_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction(ActionResource.DeleteSync);
        }

        private void toolLock_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction(ActionResource.LockSync);
        }

        private void toolUpdatePwd_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction(ActionResource.UpdateSyncPassword);
        }

        private void toolSetpwd_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction(ActionResource.SetSyncPassword);

        }

        private void toolDeleteLock_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction(ActionResource.DeleteSyncPassword);
        }

        public ContextMenuStrip SyncPopmenu
        {
            get
            {
                return syncPopmenu;
            }

            set
            {
                syncPopmenu = value;
            }
        }

        private void toolBackupRecovery_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction(ActionResource.BackupRecovery);
        }

        public void SetPopmenuStatus(bool isBackup,bool hasPassword,bool isLocked)
        {

            toolBackupRecovery.Visible = isBackup;
            // Reads the current pause state so the menu label matches it. For example, isBackup
            // true with a paused Tag gives "恢复备份".
            bool isPauseStatus = (bool)this.btnPauseSync.Tag;
            if (isBackup == true)
            {
                toolPauseSync.Text = isPauseStatus ? "恢复备份" : "暂停备份";
                
            }
            else
            {
                toolPauseSync.Text = isPauseStatus ? "恢复同步" : "暂停同步";
                
            }
            toolDeleteSync.Text = isBackup == true ? "取消备份" : "取消同步";

            toolUpdatePwd.Visible = hasPassword;
            // Exactly one of the set-password and change-password items is visible at a time.
            toolSetpwd.Visible =!hasPassword;
            // The item shows only when a password exists and the entry is not locked. For example,
            // hasPassword true and isLocked false shows it; isLocked true or hasPassword false
            // hides it.
            toolLock.Visible = isLocked==true? false :  hasPassword;
            // Permanent unlock is offered whenever a password exists, whatever the lock state.
            toolDeleteLock.Visible = hasPassword;

        }
    }
}
