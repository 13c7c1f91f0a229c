/*
 * Fills the main file list from fileInfoList and handles navigation and refresh for it, as part of
 * FileViewModel. UpdateFileListView turns each NorsarelFileInfo into a ListViewItem whose icon,
 * tooltip and detail columns depend on the current workspace, then reapplies any pending selection
 * from setSelectItemIds. Goback pops the three path stacks together and re-requests the list for
 * the level left on top. UpdateView re-requests the current level from currentParentId or
 * currentParentFile without touching the stacks. UpdateView(int) spaces those refreshes apart with
 * the isLockUpdate and isNeedUpdate flags, and ClearView empties the stacks, the view and the
 * disposed file list.
 */
using ControlExs.ControlExs.Controls.MessageBox;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using GalroFen;
namespace MobileCloud
{
    public partial class FileViewModel
        : INetCallback, ISyncFileCallback, IActionCallback, MobileCloud.Model.IDialogCallback, IMsgboxCallback
    {
        #region IFileView接口实现

        /// <summary>
        /// 更新视图
        /// </summary>
        public void UpdateFileListView()
        {
            // BeginUpdate here and EndUpdate after the backup check keep the control from
            // redrawing for each added item; the two calls must stay paired, or the list stops
            // painting.
            fileListView.BeginUpdate();
            fileListView.Items.Clear();
            // Child controls hosted on the main form's list view are removed along with the items,
            // so controls added for the previous listing don't carry over.
            Program.UI.MainForm.FileListView.Controls.Clear();

            // Each entry is built into a full item, but whether that item is added is decided only
            // at the end, by the enterprise-library filter.
            foreach (NorsarelFileInfo tempFileInfo in fileInfoList)
            {
                ListViewItem temp = new ListViewItem();
                temp.Text = tempFileInfo.FileName;
                // FileType 0 takes the folder-node branch, whose tooltip holds name and modified
                // date. Any other value is handled as a file, whose tooltip also shows the
                // formatted size.
                if (tempFileInfo.FileType == 0)
                {//文件节点
                    temp.ToolTipText = tempFileInfo.FileName + "\n修改日期：" + tempFileInfo.Mtime;
                    // Share-center icons come from the entry's JSON rather than being fixed.
                    // useType and otherType choose the image, and for useType 2 the
                    // fileSharePermissionViews string decides between two images.
                    if (tempFileInfo.ObjType == FileObjectType.FileShareView && 
                        Program.MainController.CurrentWorkspace == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER)
                    {
                        int nUseType = tempFileInfo.GetIntValueOfJson("useType");
                        bool bIsAll = tempFileInfo.GetIntValueOfJson("otherType") == 1;
                        // Trace: otherType 1 gives 1 for useType 1, otherwise 4. With otherType 0
                        // and useType 2, the result is 2 when the permission list is null, empty
                        // or the literal "[]", else 3. Any other useType gives 3.
                        if (bIsAll)//共享给全部用户
                            temp.ImageIndex = (nUseType == 1 ? 1 : 4);
                        else if( nUseType == 2 )
                        {
                            string strValue = tempFileInfo.GetStringValueOfJson("fileSharePermissionViews");
                            if (String.IsNullOrEmpty(strValue) || strValue == "[]")
                                temp.ImageIndex = 2;
                            else
                                temp.ImageIndex = 3;
                            
                        }
                        else
                        {
                            temp.ImageIndex = 3;
                        }

                        // This runs after the branches above, so useType 1 always ends at image 1,
                        // whatever otherType holds.
                        if (nUseType == 1)
                            temp.ImageIndex = 1;

                        // Under ISVERSION2 the sync state is written to the entry's IconType, not
                        // to the list item. It is 0 while the entry's sync unit is running, 2 when
                        // paused or pausing, and 1 otherwise. Entries without a unit keep their
                        // previous IconType.
                        if (Program.ISVERSION2)
                        {
                            SyncFoldUnit unit = Program.MainController.SyncFileModel.GetSyncFoldUnit(tempFileInfo);
                            if (unit != null)
                            {
                                if (unit.IsRunning())
                                    tempFileInfo.IconType = 0;
                                else if (unit.IsSyncPaused || unit.IsSyncPausing)
                                    tempFileInfo.IconType = 2;
                                else
                                    tempFileInfo.IconType = 1;
                            }
                        }
                    }
                    else
                    {
                        // Folders outside the share center start with image 0. In the enterprise
                        // library, a nodeType of 0 switches that to image 18.
                        temp.ImageIndex = 0;
                        if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.ENTERPRISE_LIB_FILE_LIST)
                        {
                            int nNodeType = tempFileInfo.GetIntValueOfJson("nodeType");
                            if (nNodeType == 0)
                                temp.ImageIndex = 18;
                        }
                    }
                }
                else//文件	
                {
                    temp.ToolTipText = tempFileInfo.FileName + "\n大小："
                        + Util.CalculateFileSize(tempFileInfo.FileSize) + "\n修改日期：" + tempFileInfo.Mtime;

                    //根据文件扩展名获取图标
                    temp.ImageIndex = Util.GetFileIconId(tempFileInfo.FileName);

                }
                // The Tag keeps the source entry, which is how SetSelectItem maps an item back to
                // its NorsarelFileInfo.
                temp.Tag = tempFileInfo;
                // Sub-items are built only in Details view; other views get bare items. ListView
                // places sub-items into columns by position, so the order of the Add calls in each
                // branch is the column order.
                if (fileListView.View == View.Details)
                {
                    WorkSpaceEnum wse = Program.MainController.CurrentWorkspace;
                    if (wse == WorkSpaceEnum.SAFE_BOX_MY_LABEL
                        || wse == WorkSpaceEnum.SAFE_BOX_MY_DOCUMENT
                        || wse == WorkSpaceEnum.PERSONAL_CENTER_MY_LABEL
                        || wse == WorkSpaceEnum.PERSONAL_CENTER_MY_DOCUMENT)
                    {
                        // Label workspaces show label name, modified time and size. The size cell
                        // is blank for anything but FileType 1, yet it is still added, so every
                        // row has the same number of cells.
                        ListViewItem.ListViewSubItem subItem2 = new ListViewItem.ListViewSubItem();
                        subItem2.Text = tempFileInfo.LabelName;
                        temp.SubItems.Add(subItem2);
                        subItem2 = new ListViewItem.ListViewSubItem();
                        subItem2.Text = tempFileInfo.Mtime;
                        temp.SubItems.Add(subItem2);
                        subItem2 = new ListViewItem.ListViewSubItem();
                        if (tempFileInfo.FileType == 1)
                        {
                            subItem2.Text = Util.CalculateFileSize(tempFileInfo.FileSize);
                        }
                        temp.SubItems.Add(subItem2);
                    }
                    else if (wse == WorkSpaceEnum.TRANSFER_FFT
                        || wse == WorkSpaceEnum.FFT_FILECREATE)
                    {
                        ListViewItem.ListViewSubItem subItem2 = new ListViewItem.ListViewSubItem();
                        // FftStatus 0, 1 and 2 map to the normal, closed and expired texts. Any
                        // other value leaves the status cell blank, but the cell is still added.
                        switch (Convert.ToInt16(tempFileInfo.FftStatus))
                        {
                            case 0:
                                subItem2.Text = "正常";
                                break;
                            case 1:
                                subItem2.Text = "已关闭";
                                break;
                            case 2:
                                subItem2.Text = "已过期";
                                break;
                        }
                        temp.SubItems.Add(subItem2);
                        subItem2 = new ListViewItem.ListViewSubItem();
                        subItem2.Text = tempFileInfo.UserList;
                        temp.SubItems.Add(subItem2);
                        subItem2 = new ListViewItem.ListViewSubItem();
                        subItem2.Text = tempFileInfo.Mtime;
                        temp.SubItems.Add(subItem2);
                        subItem2 = new ListViewItem.ListViewSubItem();
                        if (tempFileInfo.FileType == 1)
                        {
                            subItem2.Text = Util.CalculateFileSize(tempFileInfo.FileSize);
                        }
                        temp.SubItems.Add(subItem2);
                    }
                    else if (wse == WorkSpaceEnum.RECYCLE_BIN)
                    {
                        // Recycle bin rows show the entry's path, DelOperatorName, the modified
                        // time and the size.
                        ListViewItem.ListViewSubItem subItem2 = new ListViewItem.ListViewSubItem();
                        subItem2.Text = tempFileInfo.Path;
                        temp.SubItems.Add(subItem2);
                        subItem2 = new ListViewItem.ListViewSubItem();
                        subItem2.Text = tempFileInfo.DelOperatorName;
                        temp.SubItems.Add(subItem2);
                        subItem2 = new ListViewItem.ListViewSubItem();
                        subItem2.Text = tempFileInfo.Mtime;
                        temp.SubItems.Add(subItem2);
                        subItem2 = new ListViewItem.ListViewSubItem();
                        if (tempFileInfo.FileType == 1)
                        {
                            subItem2.Text = Util.CalculateFileSize(tempFileInfo.FileSize);
                        }
                        temp.SubItems.Add(subItem2);
                    }
                    else if (wse == WorkSpaceEnum.MYRECEIVE_FILE)
                    {
                        ListViewItem.ListViewSubItem subItem2 = new ListViewItem.ListViewSubItem();
                        subItem2.Text = tempFileInfo.SourceName;
                        temp.SubItems.Add(subItem2);
                        subItem2 = new ListViewItem.ListViewSubItem();
                        subItem2.Text = tempFileInfo.Mtime;
                        temp.SubItems.Add(subItem2);
                        subItem2 = new ListViewItem.ListViewSubItem();
                        // An empty ReceiveType reads as not received, and "1" reads as received.
                        // "0" checks whether Path exists locally, as a directory for FileType 0 or
                        // as a file for FileType 1. Any other ReceiveType, or another FileType
                        // under "0", leaves the cell blank.
                        if (tempFileInfo.ReceiveType != "")
                        {
                            if (tempFileInfo.ReceiveType == "0")
                            {
                                if (tempFileInfo.FileType == 0)
                                {
                                    subItem2.Text = Directory.Exists(tempFileInfo.Path) ? "已接收" : "未接收";
                                }
                                else if (tempFileInfo.FileType == 1)
                                {
                                    subItem2.Text = File.Exists(tempFileInfo.Path) ? "已接收" : "未接收";
                                }
                            }
                            else if (tempFileInfo.ReceiveType == "1")
                            {
                                subItem2.Text = "已接收";
                            }
                        }
                        else
                        {
                            subItem2.Text = "未接收";
                        }
                        temp.SubItems.Add(subItem2);
                        subItem2 = new ListViewItem.ListViewSubItem();
                        if (tempFileInfo.FileType == 1)
                        {
                            subItem2.Text = Util.CalculateFileSize(tempFileInfo.FileSize);
                        }
                        temp.SubItems.Add(subItem2);
                    }
                    else if (wse == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER)
                    {
                        // Share center rows hold modified time, size and then the JSON sourceName.
                        // The blank size cell for non-files keeps sourceName in its own column.
                        ListViewItem.ListViewSubItem subItem2 = new ListViewItem.ListViewSubItem();
                        subItem2 = new ListViewItem.ListViewSubItem();
                        subItem2.Text = tempFileInfo.Mtime;
                        temp.SubItems.Add(subItem2);
                        subItem2 = new ListViewItem.ListViewSubItem();
                        if (tempFileInfo.FileType == 1)
                        {
                            subItem2.Text = Util.CalculateFileSize(tempFileInfo.FileSize);
                        }
                        temp.SubItems.Add(subItem2);
                        subItem2 = new ListViewItem.ListViewSubItem();
                        subItem2.Text = tempFileInfo.GetStringValueOfJson("sourceName");
                        temp.SubItems.Add(subItem2);
                    }
                    else
                    {
                        // Every other workspace gets only modified time and size.
                        ListViewItem.ListViewSubItem subItem2 = new ListViewItem.ListViewSubItem();
                        subItem2 = new ListViewItem.ListViewSubItem();
                        subItem2.Text = tempFileInfo.Mtime;
                        temp.SubItems.Add(subItem2);
                        subItem2 = new ListViewItem.ListViewSubItem();
                        if (tempFileInfo.FileType == 1)
                        {
                            subItem2.Text = Util.CalculateFileSize(tempFileInfo.FileSize);
                        }
                        temp.SubItems.Add(subItem2);
                    }
                }

                //目录树是否只显示自己的资源文件排除部分节点
                bool bAdd = true;
                // When the enterprise library's show-my-node-only option is on, an entry is kept
                // only if its nodeType is 0 and its managerId equals the current user's id under
                // an ordinal compare.
                if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.ENTERPRISE_LIB_FILE_LIST)
                {
                    if (Program.UI.MainForm.EplibDetailPanel.ShowMyNodeOnly())
                	{
                        int nNodeType = tempFileInfo.GetIntValueOfJson("nodeType");
                        string strManagerId = tempFileInfo.GetStringValueOfJson("managerId");
                        if (nNodeType != 0 || !string.Equals(Program.MainController.UserInfo.UserId, strManagerId))
                	        bAdd = false;
                	}
                }

                if (bAdd)
                    fileListView.Items.Add(temp);
            }

            // At the backup root, marked by an empty currentParentId, LoadBackupData runs after
            // the items are added but before EndUpdate.
            if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.MY_BACKUP )
            {
                if( string.IsNullOrEmpty(currentParentId))
                    LoadBackupData();
            }

            fileListView.EndUpdate();

            // The list-show action gets GetShowValue only after EndUpdate, so it runs against the
            // finished list.
            Program.MainController.DoAction((int)ActionType.UPDATE_FILELIST_SHOW, new object[] { GetShowValue() });

            // Selection comes last because it needs the final items. Run any earlier, the pending
            // ids would match nothing and would then be cleared.
            SetSelectItem();
        }
        private void SetSelectItem()
        {
            // setSelectItemIds is a one-shot request. With no pending ids, nothing changes, focus
            // included.
            if (setSelectItemIds.Count == 0)
            {
                return;
            }
            // Each item is compared against every pending id by an ordinal, case-sensitive match
            // on the entry's Id, and items whose Tag isn't a NorsarelFileInfo are skipped.
            // Existing selections are not cleared, so matches add to whatever is already selected.
            foreach (ListViewItem tempItem in fileListView.Items)
            {
                NorsarelFileInfo sfi = tempItem.Tag as NorsarelFileInfo;
                if (sfi != null)
                {
                    foreach (string setId in setSelectItemIds)
                    {
                        if (string.Equals(sfi.Id,  setId))
                        {
                            tempItem.Selected = true;
                            break;
                        }
                    }
                }
            }
            // Clearing the ids means a later UpdateFileListView won't select them again. Focus
            // then moves to the list.
            setSelectItemIds.Clear();
            fileListView.Focus();
        }


        /// <summary>
        /// 后退
        /// </summary>
        public void Goback(object[] param)
        {
            // param[0] must be a boxed int giving how many levels to go up; a null or empty param
            // goes up one level. All three stacks are popped together so their depths stay equal.
            if (param != null && param.Length > 0)
            {
                int num = (int)param[0];
                for (int i = 0; i < num; i++)
                {
                    pathStack.Pop();
                    pathNameStack.Pop();
                    pathFileStack.Pop();
                }
            }
            else
            {
                pathStack.Pop();
                pathNameStack.Pop();
                pathFileStack.Pop();
            }

            // ret, the path node now on top, supplies the id or entry to reload. retFile from the
            // file stack is read only by the receive workspaces.
            Node ret = pathStack.Top();
            Node retFile = pathFileStack.Top();

            switch (Program.MainController.CurrentWorkspace)
            {
                // Document and backup workspaces reload the folder whose id is on top, ascending,
                // with the current sortType. A null top becomes an empty id, and a top value that
                // isn't a string becomes null.
                case WorkSpaceEnum.PERSONAL_CENTER_MY_DOCUMENT:
                case WorkSpaceEnum.SAFE_BOX_MY_DOCUMENT:
                case WorkSpaceEnum.MY_BACKUP:
                    {
                        //当前父节点做为成员设置
                        string parentId = ret == null ? "" : ret.Value as string;

                        RequestFileInfoList(parentId, sortType, "asc");
                        break;
                    }
                case WorkSpaceEnum.PERSONAL_CENTER_MY_LABEL:
                case WorkSpaceEnum.SAFE_BOX_MY_LABEL:
                    {
                        string labelId = ret == null ? "" : ret.Value as string;
                        RequestLabeFilelList(labelId, sortType, "ASC");
                        break;
                    }
                // Inside a shared folder, a top without an entry means the root was reached. The
                // workspace then switches back to the share center, sets the share-exit menu entry
                // with false and requests all shares. Otherwise the shared entry on top is
                // reopened through OpenFile.
                case WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE:
                    {
                        NorsarelFileInfo shareInfo = ret == null ? null : ret.Value as NorsarelFileInfo;
                        if (null == shareInfo)
                        {
                            Program.MainController.CurrentWorkspace = WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER;
                            Program.UI.MainForm.MainMenubar.SetMenuByActionType((int)ActionType.MEMU_SHARE_EXIT, false);
                            RequestAllFileShare();
                        }
                        else
                        {
                            OpenFile(shareInfo, true);
                        }
                        break;
                    }
                // Receive views go back by the file stack. With no entry left they return to the
                // receive list: they call ChangeListView when the view is Details, set the filter
                // panel to -1, and request by receiveTime descending with -1 filters. Otherwise
                // that entry's contents are requested by ctime.
                case WorkSpaceEnum.MYRECEIVE_FILE:
                case WorkSpaceEnum.MYRECEIVE_FILE_LIST:
                    {
                        NorsarelFileInfo receiveInfo = retFile == null ? null : retFile.Value as NorsarelFileInfo;
                        if (receiveInfo == null)
                        {
                            Program.MainController.CurrentWorkspace = WorkSpaceEnum.MYRECEIVE_FILE;
                            if (Program.UI.MainForm.FileListView.View == View.Details)
                            {
                                Program.UI.MainForm.ChangeListView();
                            }
                            Program.UI.MainForm.MainMenubar.SetMenuByActionType((int)ActionType.MEMU_EXIT_FILE_GROUP, false);
                            Program.UI.MainForm.MainFileManger.SetVisible(true);
                            Program.UI.MainForm.MainFileManger.SetValue(-1);
                            RequestReceiveList("receiveTime", "DESC", "", -1, -1, "");
                        }
                        else
                        {
                            Program.MainController.CurrentWorkspace = WorkSpaceEnum.MYRECEIVE_FILE_LIST;
                            RequestReceiveInfoList(receiveInfo, "ctime", "DESC");
                        }
                        break;
                    }

                // Transfer views treat an empty id on top as the list root and reload the transfer
                // list with -1 filters. Otherwise they request the files for that id.
                case WorkSpaceEnum.TRANSFER_FFT:
                case WorkSpaceEnum.TRANSFER_FFT_FILE:
                    {
                        string fftId = ret == null ? "" : ret.Value as string;
                        if (string.IsNullOrEmpty(fftId))
                        {
                            Program.MainController.CurrentWorkspace = WorkSpaceEnum.TRANSFER_FFT;
                            if (Program.UI.MainForm.FileListView.View == View.Details)
                            {
                                Program.UI.MainForm.ChangeListView();
                            }
                            Program.UI.MainForm.MainMenubar.SetMenuByActionType((int)ActionType.MEMU_FFT_FILE_EXIT, false);
                            Program.UI.MainForm.MainFileManger.SetValue(-1);
                            RequestFFTList("ctime", "DESC", "", -1, -1, "");
                        }
                        else
                        {
                            RequestFFTFileList(fftId, "ctime");
                        }
                        break;
                    }
                // In the enterprise library, no entry on top leaves the library through its exit
                // action. An entry with an empty Id reloads the first level, and any other entry
                // reloads its children by file name, ascending.
                case WorkSpaceEnum.ENTERPRISE_LIB_FILE_LIST:
                    {
                        NorsarelFileInfo enterprise = ret == null ? null : ret.Value as NorsarelFileInfo;
                        if (null == enterprise)
                        {
                            Program.MainController.DoAction((int)ActionType.ENTERPRISE_LIB_ACTION_EXIT, new object[] { });
                        }
                        else if (string.IsNullOrEmpty(enterprise.Id))
                        {
                            GetEnterNewParentFile_First("fileName", "ASC");
                        }
                        else
                        {
                            GetEnterNewParentFile(enterprise, "fileName", "ASC");
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// 前进
        /// </summary>
        public void Forward()
        {
        }

        public void UpdateView(int intervalTime)
        {
            // The first call refreshes at once and starts a thread that unlocks after intervalTime
            // milliseconds. Calls made while locked only set isNeedUpdate, so any number of them
            // collapse into one more refresh. With 500 ms, calls at 0, 100 and 300 ms give one
            // refresh at 0 and one near 500.
            if (!isLockUpdate)
            {
                isLockUpdate = true;
                Util.SyncBeginInvoke(Program.UI.MainForm,
                    delegate()
                    {
                        // The form is checked again when the delegate runs, because the main form
                        // may no longer be valid by then.
                        if (!Program.IsValidMainForm())
                            return;
                        UpdateView();
                    }
                );
                // The wait runs on its own thread, so Thread.Sleep never blocks the UI thread.
                Thread updateViewThread = new Thread(new ThreadStart(delegate()
                {
                    UpdateViewDelay(intervalTime);
                }));
                updateViewThread.Start();
            }
            else
                isNeedUpdate = true;
        }
        private void UpdateViewDelay( int ms )
        {
            Thread.Sleep(ms);
            // The lock is released before the flag check. The follow-up goes back through
            // UpdateView(ms), which locks again and starts a new delay, so refreshes stay at least
            // ms apart while requests keep arriving.
            isLockUpdate = false;
            if( isNeedUpdate)
            {
                isNeedUpdate = false;
                Util.SyncBeginInvoke(Program.UI.MainForm,
                    delegate()
                    {
                        if (!Program.IsValidMainForm())
                            return;
                        UpdateView(ms);
                    }
                );
            }

        }

        /// <summary>
        /// 更新视图
        /// </summary>
        public void UpdateView()
        {
            // The current level is reloaded without changing the path stacks. Folder-based
            // workspaces use currentParentId or currentParentFile, and list workspaces reuse the
            // filter values now set in MainFileManger. Workspaces not listed here do nothing.
            switch (Program.MainController.CurrentWorkspace)
            {
                case WorkSpaceEnum.PERSONAL_CENTER_MY_DOCUMENT:
                case WorkSpaceEnum.SAFE_BOX_MY_DOCUMENT:
                case WorkSpaceEnum.MY_BACKUP: 
                    {
                        RequestFileInfoList(currentParentId, sortType, "asc");
                    }
                    break;
                case WorkSpaceEnum.MYRECEIVE_FILE:
                    {
                        RequestReceiveList("receiveTime", "DESC", Program.UI.MainForm.MainFileManger.TimeValue
                            , Program.UI.MainForm.MainFileManger.UserValue
                            , Program.UI.MainForm.MainFileManger.TypeValue, "");
                        break;
                    }
                case WorkSpaceEnum.MYRECEIVE_FILE_LIST:
                    {
                        RequestReceiveInfoList(CurrentParentFile, "ctime", "DESC");
                        break;
                    }
                case WorkSpaceEnum.PERSONAL_CENTER_MY_LABEL:
                case WorkSpaceEnum.SAFE_BOX_MY_LABEL:
                    {
                        RequestLabeFilelList(currentParentId, sortType, "ASC");
                        break;
                    }
                // Besides requesting all shares, the share center also raises ALL_FILE_SHARE
                // through IMFormCallback.
                case WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER:
                    {
                        RequestAllFileShare();
                        Program.IMFormCallback.ActionCallback((int)ActionType.ALL_FILE_SHARE);
                        break;
                    }
                case WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE:
                    {
                        GetEnterFileShare(currentParentFile, "fileName", "ASC");
                        break;
                    }
                case WorkSpaceEnum.TRANSFER_FFT:
                    {
                        RequestFFTList("ctime", "DESC", Program.UI.MainForm.MainFileManger.TimeValue
                            , Program.UI.MainForm.MainFileManger.UserValue
                            , Program.UI.MainForm.MainFileManger.TypeValue, "");
                        break;
                    }
                case WorkSpaceEnum.TRANSFER_FFT_FILE:
                    {
                        RequestFFTFileList(currentParentId, "ctime");
                        break;
                    }
                case WorkSpaceEnum.ENTERPRISE_LIB_FILE_LIST:
                    {
                        // With no current parent entry, the enterprise library is not reloaded. An
                        // empty Id means the first level.
                        if( currentParentFile != null)
                        {
                            if (string.IsNullOrEmpty(currentParentFile.Id))
                            {
                                GetEnterNewParentFile_First("fileName", "ASC");
                            }
                            else
                            {
                                GetEnterNewParentFile(currentParentFile, "fileName", "ASC");
                            }
                        }
                        break;
                    }
                case WorkSpaceEnum.FFT_FILECREATE:
                    {
                        RequestFFTList("ctime", "DESC", Program.UI.MainForm.MainFileManger.TimeValue
                            , Program.UI.MainForm.MainFileManger.UserValue
                            , Program.UI.MainForm.MainFileManger.TypeValue, "");
                        break;
                    }
            }
        }

        /// <summary>
        /// 清空视图
        /// </summary>
        public void ClearView()
        {
            // Navigation is reset as well as the display. The three path stacks are emptied
            // together, then the items, the list's child controls and the entries are cleared.
            pathStack.Clear();
            pathNameStack.Clear();
            pathFileStack.Clear();
            fileListView.Items.Clear();
            Program.UI.MainForm.FileListView.Controls.Clear();
            ClearFileInfoList();
        }

        private void ClearFileInfoList()
        {
            // Each entry is disposed, walking from the end, before the list is cleared. Entries
            // must not be used after ClearView or ClearFileInfoList.
            for (int i = fileInfoList.Count - 1; i >= 0; i--)
            {
                NorsarelFileInfo sfi = fileInfoList[i];
                sfi.Dispose();
                sfi = null;
            }

            fileInfoList.Clear();
        }

        #endregion
    }
}
