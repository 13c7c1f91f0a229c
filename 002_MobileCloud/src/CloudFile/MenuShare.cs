/*
 * A toolbar control with four share buttons and two context menus whose click handlers pass the
 * user's choice to Program.MainController.DoAction as a numeric action code, often with the file
 * info of the row selected in the main form's file list. The open/closed share state is kept in
 * the Tag of btn_share_status and toolOpenShare, written by SetShareStatus and read back by the
 * click handlers. SetPopmenuStatus sets which sync menu items are shown for the current selection,
 * and stores the pause state in toolPauseSync.Tag for toolPauseSync_Click. Creating a new sync
 * opens a dialog that reports back through DialogCallback.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MobileCloud.Model;

namespace MobileCloud.CloudFile
{
    public partial class MenuShare : UserControl, IDialogCallback
    {
        public MenuShare()
        {
            InitializeComponent();
            // The designer leaves this Tag as an empty string, so it is set to a bool here;
            // otherwise the (bool) cast in btn_openshare_Click would throw until SetShareStatus is
            // first called.
            this.btn_share_status.Tag = false;
        }

        #region 共享文件夹操作栏事件

        private void btn_updateshare_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction(127);
        }

        /// <summary>
        /// 共享操作 - 打开/关闭共享
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_openshare_Click(object sender, EventArgs e)
        {
            // The Tag holds the isOpen value from SetShareStatus: true sends action 121, false
            // sends 122.
            if ((bool)btn_share_status.Tag)
            {
                Program.MainController.DoAction(121);
            }
            else
            {
                Program.MainController.DoAction(122);
            }
        }

        private void btn_delete_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction(123);
        }

        /// <summary>
        /// Enables or disables the three share buttons and shows or hides their menu counterparts
        /// together; toolOpen and toolHide are not affected.
        /// </summary>
        public void SetBtnEnabled(bool enabled)
        {
            this.btn_delete.Enabled = enabled;
            this.btn_share_status.Enabled = enabled;
            this.btn_updateshare.Enabled = enabled;

            //菜单中的按钮状态
            this.toolUpdateShare.Visible = enabled;
            this.toolOpenShare.Visible = enabled;
            this.toolDeleteShare.Visible = enabled;
        }

        public void SetBtnHideVisiable(bool visible)
        {
            this.toolHide.Visible = visible;
        }

        /// <summary>
        /// Keeps the button and the menu item in step. For example, isOpen true sets both Tags to
        /// true and both captions to "关闭共享", so the next click from either sends action 121.
        /// </summary>
        public void SetShareStatus(bool isOpen)
        {
            this.btn_share_status.Tag = isOpen;
            this.btn_share_status.Text = isOpen ? "关闭共享" : "打开共享";

            this.toolOpenShare.Tag = isOpen;
            this.toolOpenShare.Text = isOpen ? "关闭共享" : "打开共享";
        }

        private void toolOpen_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction(4);
        }

        private void toolUpdateShare_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction(127);
        }

        private void toolOpenShare_Click(object sender, EventArgs e)
        {
            // Same rule as the button: a true Tag sends 121, otherwise 122.
            if ((bool)toolOpenShare.Tag)
            {
                Program.MainController.DoAction(121);
            }
            else
            {
                Program.MainController.DoAction(122);
            }
        }

        private void toolDeleteShare_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction(123);
        }


        /// <summary>
        /// Only the field reference is replaced by the setter; the menu items and their handlers
        /// stay as the designer wired them.
        /// </summary>
        public ContextMenuStrip SharePopmenu
        {
            set { sharePopmenu = value; }
            get { return sharePopmenu; }
        }

        public ContextMenuStrip SyncPopmenu
        {
            set { syncPopmenu = value; }
            get { return syncPopmenu; }
        }


        #endregion

        private void toolHide_Click(object sender, EventArgs e)
        {
            // Uses the first selected row of the main form's file list; if the row's Tag is not a
            // NorsarelFileInfo, null is passed.
            Program.MainController.DoAction(175, Program.UI.MainForm.FileListView.SelectedItems[0].Tag as NorsarelFileInfo);
        }

        /// <summary>
        /// Looks up the first selected row's NorsarelFileInfo in the status panel's sync item list.
        /// Any exception, including the one thrown when nothing is selected, is turned into a null
        /// result.
        /// </summary>
        private MobileCloud.SyncFile.SyncFileItem GetSelectItem()
        {
            try
            {
                NorsarelFileInfo fileInfo = Program.UI.MainForm.FileListView.SelectedItems[0].Tag as NorsarelFileInfo;
                return Program.UI.MainForm.StatusPanel.FindInSyncFileItemList(fileInfo);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public void SetPopmenuStatus()
        {


            MobileCloud.SyncFile.SyncFileItem item = GetSelectItem();

            // With no match, the menu keeps whatever visibility it had from the previous call.
            if (item == null) return;

            this.toolOpenLocal.Visible = item.IsSyncFile;




            //单独访问功能需用户确定，老版的是否有访问功能

            toolVisitWebFile.Visible = !Program.ISVERSION2;


            //是否是他人或者单位共享的目录，才可设置共享
            this.toolShareSetting.Visible = !(item.IsOtherShare || item.IsDepartmentShare);

            //隐藏多人同步移动请求
            this.toolHidden.Visible = item.IsOtherShare;


            // For example, a synced item from another user's share shows open-local, pause,
            // history, cancel, one-key and selective sync, plus toolHidden, but hides
            // toolShareSetting and toolSyncToLocal.
            this.toolSyncToLocal.Visible = !(item.IsCanNotSync || item.IsSyncFile);

            this.toolPauseSync.Visible = item.IsSyncFile;


            this.toolSyncHistory.Visible = item.IsSyncFile;

            // The pause caption and Tag are updated only when the file's Tag is a SyncFoldInfo
            // with a known sync unit; otherwise the Tag from an earlier call stays in place.
            if (item.NorsarelFileInfo.Tag != null)
            {
                SyncFoldInfo foldInfo = item.NorsarelFileInfo.Tag as SyncFoldInfo;
                if (foldInfo != null)
                {
                    SyncFoldUnit unit = Program.MainController.SyncFileModel.GetSyncFoldUnit(foldInfo);
                    if (unit != null)
                    {
                        toolPauseSync.Tag = unit.IsSyncPaused;
                        toolPauseSync.Text = unit.IsSyncPaused ? "恢复同步" : "暂停同步";
                    }
                }
            }

            this.toolDeleteSync.Visible = item.IsSyncFile;


            this.toolAkeyToSync.Visible = item.IsSyncFile;


            this.toolSeletedSync.Visible = item.IsSyncFile;




            //加密隐藏
            this.toolUpdatePwd.Visible = false;
            this.toolSetpwd.Visible = false;





            this.toolLock.Visible = false;


            this.toolDeleteLock.Visible = false;
        }

        private void toolOpenLocal_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction(161, GetSelectItem().NorsarelFileInfo.Tag);
        }

        private void toolPauseSync_Click(object sender, EventArgs e)
        {
            List<SyncFoldInfo> list = new List<SyncFoldInfo>();
            list.Add(GetSelectItem().NorsarelFileInfo.Tag as SyncFoldInfo);
            // A true Tag means the folder is paused, so 164 is sent; otherwise 163. In both cases
            // the list holds the single selected folder.
            if ((bool)toolPauseSync.Tag)
            {
                Program.MainController.DoAction(164, list);
            }
            else
            {
                Program.MainController.DoAction(163, list);
            }
        }

        private void toolDeleteSync_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction(167, GetSelectItem().NorsarelFileInfo);
        }

        private void toolLock_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction(173, GetSelectItem().NorsarelFileInfo);
        }

        private void toolUpdatePwd_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction(170, GetSelectItem().NorsarelFileInfo);
        }

        private void toolSetpwd_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction(171, GetSelectItem().NorsarelFileInfo);
        }

        private void toolDeleteLock_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction(172, GetSelectItem().NorsarelFileInfo);
        }

        private void toolVisitWebFile_Click(object sender, EventArgs e)
        {
            GetSelectItem().OpenFold(true);
        }

        private void toolShareSetting_Click(object sender, EventArgs e)
        {
            // Does nothing while a window titled "添加共享成员" is already open, so the dialog is not
            // opened twice.
            if (!Util.WindowExists("添加共享成员"))
            {
                Program.MainController.DoAction(127, GetSelectItem().NorsarelFileInfo);
            }
        }

        private void toolSyncToLocal_Click(object sender, EventArgs e)
        {
            if (!Util.WindowExists("创建新同步"))
            {
                // DialogType 1 and this control as DlgCallback make DialogCallback below receive
                // this dialog's result.
                new CreateSyncDialog(GetSelectItem().NorsarelFileInfo) { DlgCallback = this, DialogType = 1, TopMost = true }.ShowOnScreenCenter();
            }
        }

        private void toolAkeyToSync_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction(162, GetSelectItem().NorsarelFileInfo);
        }

        private void toolSyncHistory_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction(174, GetSelectItem().NorsarelFileInfo);
        }

        private void toolHidden_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction(175, GetSelectItem().NorsarelFileInfo);
        }

        public void RemoveItem(NorsarelFileInfo norsarelFileInfo)
        {
        }

        private void toolSeletedSync_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction(178, GetSelectItem().NorsarelFileInfo);
        }

        public void DialogCallback(int dialogType, DialogResult dialogResult, params object[] results)
        {
            // Only an OK result from dialog type 1 refreshes the share list; other types and
            // results are ignored.
            if (dialogType == 1 && dialogResult == DialogResult.OK)
            {
                Program.UI.MainForm.StatusPanel.RequestAllFileShare(0);
            }
        }


        private void newShareFold_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction(131);
        }
    }
}
