/*
 * Runs the backup area of the file view and the cooperation and enterprise-library menu actions.
 * Backup records in the local sync database each get a SyncFoldUnit in syncFoldUnitList, and
 * DoSynchronize starts those units on a worker thread. UpdateListView shows each unit's state as a
 * list icon and retires finished manual backups. When an auto backup's local folder is gone,
 * GuideToBackup and ShowResetDlg let the user re-point or drop it; isBackupStarting stops later
 * scans from opening more dialogs meanwhile. Menu actions check the selection, then open a dialog
 * or send a URL through NetRequestTask with this object as callback.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Web;
using System.Windows.Forms;
using ControlExs;
using ControlExs.Controls.MessageBox;
using ControlExs.ControlExs.Controls.MessageBox;
using MobileCloud.Cooperation;
using MobileCloud.Dialog;
using MobileCloud.EnterpriseLibrary;
using MobileCloud.Model;
using MobileCloud.Properties;
using MobileCloud.SyncFile;
using Newtonsoft.Json.Linq;
using System.Diagnostics;
using GalroFen;
using GalroFen.Dialog;


namespace MobileCloud
{
    public partial class FileViewModel : INetCallback, ISyncFileCallback, IActionCallback, IDialogCallback, IMsgboxCallback
    {
        #region 业务
        #region 备份区
        /**
         * 创建新备份
         * @param cloudPathId 备份目录对应的云文件ID
         * @param localFoldPath 本地备份目录路径
         */
        private void CreateNewBackup(string cloudPathId, string localFoldPath, string foldName,bool isAutoBackup =false)
        {
            // Records a backup whose cloud folder already exists (cloudPathId) in the local
            // database. SyncType is 2 for auto backups and 1 otherwise, and the cloud path is the
            // backup-area prefix plus foldName. If the insert succeeds, the view is refreshed or
            // auto backups are started after 1000 ms. If it fails, the cloud folder is deleted so
            // that no upload is left without a record. dbMsg receives the database message but is
            // not read here.
            string dbMsg;
            //写入备份信息到数据库
            bool bSuccess = MobileCloud.FileSyncUtil.InsertSyncInfo(new SyncFoldInfo
            {    
                UserId = Program.MainController.UserInfo.UserId,
                SyncType = isAutoBackup ? (short)2 : (short)1,
                IsLock = false,
                LockPassword = "",
                CloudFoldPath = "我的备份\\" + foldName,
                LocalFoldPath = localFoldPath,
                CloudFoldId = cloudPathId,
                LockLocalPath = localFoldPath,
                MachineId = Util.getMachineId()
            }, out dbMsg);
            //本地数据库添加成功
            if (bSuccess)
            {
                //如果是在备份区页面下,刷新列表
                if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.MY_BACKUP)
                {
                    UpdateView();
                }
                //不是在备份区页面,从后台初始化备份数据并运行
                else
                {
                    // RunAutoBackup only picks up SyncType 2 records, so a manual backup added
                    // outside the backup workspace is not started by this call.
                    RunAutoBackup(1000, false);
                }
            }
            //本地数据库添加失败，则删除已上传的备份文件
            else
            {
                // The delete request uses cloudPathId as fileId and the current display path as
                // sourcePath. Its response is not checked.
                string deletePath = Program.UI.BasicUrl + "/backup/delete?ownerId=" + userInfo.UserId + "&ownerType=9" + Util.GetUserMustIds(userInfo) 
                    + "&fileId=" + cloudPathId + "&sourcePath=" + this.GetShowPath();
                WebToolkit.GetWebRequest(deletePath);
            }
        }

        /**
         * 版本检测之后,从服务器获取备份数据，比对本地备份记录以启动备份任务
         */
        public void RunAutoBackup(int delayTime,bool isMustRun = false)
        {
            // Handles only auto backups (SyncType 2), and each one needs its local folder to
            // exist. Each gets a SyncFoldUnit, created if missing, with delete and download
            // permission switched off. Then one worker thread sleeps delayTime ms and runs
            // DoSynchronize.
            List<SyncFoldInfo> localBackupList = FileSyncUtil.FindSyncFoldByUserId(userInfo.UserId);
            foreach (SyncFoldInfo fold in localBackupList)
            {
                if (fold.SyncType != 2)
                    continue;
                bool bFold = true;
                //备份目录对应的本地目录为空时
                if (!Directory.Exists(fold.LocalFoldPath))
                {
                    bFold = false;
                }
                if (!bFold)
                {
                    //正在初始化备份时，自动备份不再弹弹窗提示选择设置选项
                    if (isBackupStarting)
                        continue;
                    // FileInfo is used only for Name, the last path segment, which also works for
                    // a folder that no longer exists. For example, a path ending in "\Work\Docs"
                    // yields "Docs" for the dialog.
                    FileInfo fileLocal = new FileInfo(fold.LocalFoldPath);
                    fold.LocalFoldName = fileLocal.Name;
                    // The guide dialogs may replace or delete this record, so the scan restarts
                    // from a fresh database read and this call stops. The nested call leaves
                    // isMustRun at its default, false.
                    this.GuideToBackup(fold);
                    RunAutoBackup(delayTime);
                    return;
                }
                // isContain also swaps this freshly read record into a matching unit, so an
                // existing unit sees updated paths.
                if (!isContain(fold))
                    syncFoldUnitList.Add(new SyncFoldUnit(fold, userInfo, this));
                SyncFoldUnit unit = GetSyncFoldUnit(fold);
                if (unit != null)
                {
                    unit.DeletePermission = false;
                    unit.DownloadPermission = false;
                }

            }
            //启动备份任务
            Thread t = new Thread(() => { DoSynchronize(isMustRun, delayTime); });
            // DoSynchronize runs off the UI thread; its closing icon refresh is marshalled back by
            // UpdateListView.
            t.Start();
        }

        /// <summary>
        /// Pauses each unit but keeps it in the list. A later DoSynchronize restarts it because
        /// IsSyncPaused forces a start.
        /// </summary>
        public void PauseAllBackup()
        {
            for (int i = 0; i < syncFoldUnitList.Count; i++)
            {
                SyncFoldUnit unit = syncFoldUnitList[i];
                if (unit != null)
                {
                    unit.PauseSync();
                }
            }
        }

        public void StartAllBaup()
        {
            // Resuming is a full LoadBackupData pass: records are re-read, units are matched or
            // rebuilt, and DoSynchronize is started.
            LoadBackupData();
        }

        public void SetConnectedState(bool connected)
        {
            // A connected state reloads and resumes backups; a disconnected one pauses every unit.
            if (connected)
                StartAllBaup();
            else
                PauseAllBackup();
        }

        /**
         * 提示用户选择备份设置选项
         * 
         */
        private void GuideToBackup(SyncFoldInfo fold)
        {

            // The flag stays set for the whole dialog sequence, so RunAutoBackup and
            // LoadBackupData skip missing folders instead of opening more dialogs; it is cleared
            // at the end. Option 0 re-points the same cloud folder to a newly chosen local folder.
            // Any other option hands over to ShowResetDlg. Closing the first dialog with anything
            // but OK clears the backup setting.
            isBackupStarting = true;
            SyncCancelDlg cancelDlg = new SyncCancelDlg(fold, 1);
            bool needToRemoveBackup = false;

            DialogResult dr = cancelDlg.ShowDialog();
            if (dr == DialogResult.OK)
            {
                int index = cancelDlg.RadioSelect();
                if (index == 0)
                {
                    CreateAutoBackupDlg autoDlg = new CreateAutoBackupDlg();
                    autoDlg.SetPreStepVisiable(true);
                    DialogResult autoDr = autoDlg.ShowDialog();
                    if (autoDr == DialogResult.Retry)
                    {
                        // Retry means the user stepped back, so the whole guide restarts for the
                        // same record. The nested call resets isBackupStarting when it returns,
                        // and this call then runs on to its own end with needToRemoveBackup still
                        // false.
                        GuideToBackup(fold);
                    }
                    else if (autoDr == DialogResult.OK)
                    {
                        string path = autoDlg.GetPath();
                        DirectoryInfo selfdir = new DirectoryInfo(path);
                        if (!selfdir.Exists)
                        {
                            // A chosen path that does not exist ends the guide here without
                            // touching the stored record.
                            return;
                        }
                        /*
                         * 防止用户提交新数据后，上一步的数据依然有残留
                         */
                        ClearBackupSetting(fold);
                        // The cloud folder id is kept, so the re-pointed backup keeps uploading
                        // into the same cloud folder, now from the chosen directory's full path
                        // and name.
                        CreateNewBackup(fold.CloudFoldId, selfdir.FullName, selfdir.Name,true);
                    }
                }
                else
                {
                    // ShowResetDlg returns true when the old record should still be cleared below
                    // and false when it has been handled.
                    needToRemoveBackup = ShowResetDlg(fold);
                }
            }
            else
            {
                // Closing the first dialog counts as giving up the backup, so its record, unit and
                // table are cleared below.
                needToRemoveBackup = true;
            }
            if (needToRemoveBackup)
            {
                ClearBackupSetting(fold);
            }

            isBackupStarting = false;

        }
        private bool ShowResetDlg(SyncFoldInfo fold)
        {
            // Second dialog step. Option 0 picks a local folder, creates a new cloud backup folder
            // for it, and records the pair through CreateNewBackup using the returned data.id. Any
            // other option returns true. Retry on this dialog goes back to GuideToBackup. Paths
            // that reach the end of the method return true, which makes the caller run
            // ClearBackupSetting on the record.
            ResetSyncDlg resetDlg = new ResetSyncDlg(1);
            DialogResult dr = resetDlg.ShowDialog();
            if (dr == DialogResult.OK)
            {
                int index = resetDlg.RadioSelect();
                if (index == 0)
                {
                    CreateAutoBackupDlg autoDlg = new CreateAutoBackupDlg();
                    autoDlg.SetPreStepVisiable(true);
                    DialogResult autoDr = autoDlg.ShowDialog();
                    if (autoDr == DialogResult.Retry)
                    {
                        // Retry from the folder picker reopens this reset dialog. Its return value
                        // is not used, and this call goes on to the final return true.
                        ShowResetDlg(fold);
                        
                        
                    }
                    else if (autoDr == DialogResult.Cancel)
                    {
                        //如果是用户自己点了关闭按钮，关闭整个弹帘
                        return true;
                    }
                    else if (autoDr == DialogResult.OK)
                    {
                        
                        string path = autoDlg.GetPath();
                        DirectoryInfo selfdir = new DirectoryInfo(path);
                        if (!selfdir.Exists)
                        {
                            return false;
                        }
                        // The old unit, record and change table are removed before the new cloud
                        // folder is created.
                        ClearBackupSetting(fold);
                        
                        // This only changes the in-memory record; the stored record was deleted
                        // just above.
                        fold.LocalFoldPath = path;
                        // The new cloud folder is named after the chosen local folder, escaped
                        // with Uri.EscapeDataString, and created at the root path with an empty
                        // parentId.
                        string createNewBackup = Program.UI.BasicUrl + "/backup/create?ownerId=" + userInfo.UserId + "&ownerType=9&fileName=" + Uri.EscapeDataString(selfdir.Name) + "&type=0&parentId=&path=system:root:normal" + Util.GetUserMustIds(userInfo);
                        string createResult = WebToolkit.GetWebRequest(createNewBackup);
                        // An empty or null response skips creation without a message and falls
                        // through to the final return true.
                        if (!string.IsNullOrEmpty(createResult))
                        {
                            JObject jsonObject = JObject.Parse(createResult);
                            bool success = Convert.ToBoolean(Util.GetJsonValue(jsonObject.Children(), "success"));
                            if (success)
                            {
                                JToken token = jsonObject["data"];
                                if (token != null && token is JObject)
                                {
                                    // Expects a response shaped like
                                    // {"success":true,"data":{"id":"42"}}; the id 42 would then
                                    // become cloudPathId in CreateNewBackup.
                                    string id = ((JObject)token)["id"].ToString();
                                    if (!string.IsNullOrEmpty(id))
                                    {
                                        CreateNewBackup(id, selfdir.FullName, selfdir.Name,true);
                                    }
                                }
                            }
                            else
                            {
                                // success false is reported with a warning that a cloud folder of
                                // the same name may already exist. False is returned, so the
                                // caller clears nothing further.
                                Util.ShowMessageBox("创建备份失败，可能云端备份区域已经存在同名的文件夹", MyMessageBoxIcon.Warn);
                                return false;
                            }
                        }
                    }
                }

                else
                {
                    return true;
                }
            }
            else if (dr == DialogResult.Retry)
            {
                // Returns false because the nested guide already decided what happens to the
                // record.
                GuideToBackup(fold);
                return false;
            }
            return true;
        }


        /**
         * 清空备份设置
         */
        private void ClearBackupSetting(SyncFoldInfo fold)
        {
            // Stops and removes the record's unit, deletes the stored record by Id, then drops the
            // per-backup table. The table name is "s" + cloud folder id + a user suffix. The
            // suffix is the last six characters of the MD5 hash of the user id, or the raw user id
            // when the hash comes back empty. Example: cloud id "123" and a hash ending "a1b2c3"
            // give table "s123a1b2c3". A hash of six characters or fewer is used whole.
            SyncFoldUnit foldUnit = this.GetSyncFoldUnit(fold);
            if (foldUnit != null)
            {
                foldUnit.DeleteSync();
                this.syncFoldUnitList.Remove(foldUnit);
            }
            MobileCloud.FileSyncUtil.DeleteSyncFoldById(fold.Id);
            string id = Util.GetMd5Hash(Program.MainController.UserInfo.UserId);
            if (string.IsNullOrEmpty(id))
            {
                id = Program.MainController.UserInfo.UserId;
            }
            else if (id.Length > 6)
            {
                id = id.Substring(id.Length - 6, 6);
            }
            string tableName = "s" + fold.CloudFoldId + id;
            SyncFoldUnit.SqlDeleteTable(tableName);
        }


        private NorsarelFileInfo GetNorsarelFileInfoById(string fileId)
        {
            // Linear search of fileInfoList by Id. A null or empty fileId never matches, and null
            // is returned when nothing matches.
            foreach (NorsarelFileInfo file in this.fileInfoList)
            {
                if (string.IsNullOrEmpty(fileId) || !fileId.Equals(file.Id))
                    continue;
                return file;
            }
            return null;
        }

        /**
         * 加载备份区数据
         */
        public void LoadBackupData()
        {
            // Reconciles every stored backup record, manual and auto, with the current file list.
            // A manual backup with a missing local folder is skipped. An auto backup with a
            // missing folder opens the guide, after which the load restarts. A record whose cloud
            // folder is absent from fileInfoList is deleted. Matching list entries are marked
            // BackupFileView, tagged with their record and linked to a unit. Afterwards, units
            // that no list item references are deleted, and DoSynchronize starts after 10 ms.
            List<SyncFoldInfo> localBackupList = FileSyncUtil.FindSyncFoldByUserId(userInfo.UserId);
            foreach (SyncFoldInfo fold in localBackupList)
            {
                if (fold.SyncType == 1 || fold.SyncType == 2)
                {
                    bool bFold = true;
                    //备份目录对应的本地目录为空时
                    if (!Directory.Exists(fold.LocalFoldPath))
                    {
                        /*
                         * 手动备份的本地目录不存在时不再弹窗指引用户设置备份目录
                         */
                        if (fold.SyncType == 1)
                            continue;
                           
                        bFold = false;
                    }
                    // The folder name is taken from the path even when the folder no longer
                    // exists.
                    FileInfo fileLocal = new FileInfo(fold.LocalFoldPath);
                    fold.LocalFoldName = fileLocal.Name;
                    if (!bFold)
                    {
                        //正在初始化备份时，自动备份不再弹弹窗提示选择设置选项
                        if (isBackupStarting)
                            continue;

                        this.GuideToBackup(fold);
                        LoadBackupData();
                        return;
                    }
                    NorsarelFileInfo fileInfo = GetNorsarelFileInfoById(fold.CloudFoldId);
                    bool bFile = (fileInfo != null);
                    //如果在各文件列表中没有找到对应的备份区目录
                    if (!bFile)
                    {
                        //移除本地备份记录
                        MobileCloud.FileSyncUtil.DeleteSyncFoldById(fold.Id);

                        // Only folders under the backupRoot + "_backup_" prefix are removed from
                        // disk; folders the user picked elsewhere are kept.
                        if (fold.LocalFoldPath.StartsWith(backupRoot + "_backup_"))
                        {
                            this.DeleteFoldInThread(fold.LocalFoldPath);
                        }
                        continue;
                    }
                    else
                    {
                        // bFile is always true in this branch, so the file list's own object is
                        // relabelled in place and becomes the unit's CloudRootFileInfo.
                        NorsarelFileInfo fileForBackupView = bFile ? fileInfo : new NorsarelFileInfo();
                        fileForBackupView.ObjType = FileObjectType.BackupFileView;
                        fileForBackupView.Id = fold.CloudFoldId;
                        fileForBackupView.Tag = fold;
                        if (!isContain(fold))
                            syncFoldUnitList.Add(new SyncFoldUnit(fold, userInfo, this));

                        SyncFoldUnit unitIn = GetSyncFoldUnit(fold);
                        if (unitIn != null)
                        {
                            unitIn.CloudRootFileInfo = fileForBackupView;
                            unitIn.DeletePermission = false;
                            unitIn.DownloadPermission = false;
                        }
                    }


                }
            }
            // Walks backwards, so removing the current unit leaves the indices of the units not
            // yet visited unchanged.
            for (int i = syncFoldUnitList.Count - 1; i >= 0; i--)
            {
                SyncFoldUnit unit = syncFoldUnitList[i];
                if (!isContain(unit))
                {
                    unit.DeleteSync();
                    syncFoldUnitList.Remove(unit);
                }
            }
            // isMust is false here, so only units on their first sync or paused are started.
            Thread t = new Thread(() => { DoSynchronize(false, 10); });
            t.Start();
        }

        /// <summary>
        /// Matches a unit by record Id and also replaces that unit's SyncFoldInfo with the given
        /// record, so the call refreshes stale records as a side effect. A null argument returns
        /// false.
        /// </summary>
        private bool isContain(SyncFoldInfo foldInfo)
        {
            foreach (SyncFoldUnit unit in syncFoldUnitList)
            {

                if (foldInfo != null && foldInfo.Id == unit.SyncFoldInfo.Id)
                {
                    unit.SyncFoldInfo = foldInfo;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True when some BackupFileView item in fileListView carries a SyncFoldInfo with the
        /// unit's record Id. LoadBackupData uses it to drop units that no longer appear in the
        /// view.
        /// </summary>
        private bool isContain(SyncFoldUnit unit)
        {
            foreach (ListViewItem viewItem in fileListView.Items)
            {
                NorsarelFileInfo fileItem = viewItem.Tag as NorsarelFileInfo;
                if (fileItem != null && fileItem.ObjType == FileObjectType.BackupFileView)
                {
                    SyncFoldInfo fold = fileItem.Tag as SyncFoldInfo;
                    if (unit.SyncFoldInfo != null && fold != null && unit.SyncFoldInfo.Id == fold.Id)
                        return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Returns the first unit whose record Id equals foldInfo.Id, or null for a null argument
        /// or no match. Unlike isContain, it leaves the unit's record untouched.
        /// </summary>
        public SyncFoldUnit GetSyncFoldUnit(SyncFoldInfo foldInfo)
        {
            foreach (SyncFoldUnit unit in syncFoldUnitList)
            {

                if (foldInfo != null && foldInfo.Id == unit.SyncFoldInfo.Id)
                {
                    return unit;
                }
            }
            return null;
        }
        /*
         * 顺序执行各个备份任务对象
         * @param isMust 是否强制需要新开始的同步任务
         */
        void DoSynchronize(bool isMust,int delayTime)
        {
            // Runs on a worker thread. It first waits delayTime ms; any exception from Sleep is
            // swallowed, so an interrupt only shortens the wait. Each unit not already
            // synchronizing is then force-started with StartRealtimeSync(true) when isMust is set
            // or the unit is on its first sync or paused. Other idle units are left alone.
            try
            {
                Thread.Sleep(delayTime);
            }
            catch (Exception e)
            {
            }

            // Count is re-read on each pass, so the loop follows the list's current length.
            for (int i = 0; i < syncFoldUnitList.Count; i++)
            {

                SyncFoldUnit unit = syncFoldUnitList[i];
                if (unit != null && !unit.IsSynchronizing)
                {
                    //第一次同步或暂停中的同步任务继续时使用强制一定要启动的同步方法
                    if (isMust || unit.IsFirstSync || unit.IsSyncPaused)
                    {
                        unit.StartRealtimeSync(true);
                    }   
                }
             }
            //更新界面显示同步状态
            UpdateListView();
        }

        /**
         * 判断当前目录是否有同名文件
         */
        public bool ExistSameFile(string path, NorsarelFileInfo file)
        {
            // FileType 0 checks for a directory and 1 for a file; any other type returns false.
            // The name is joined to path with two backslash characters, so path "D:\a" and name
            // "b.txt" are checked as "D:\a", two backslashes, "b.txt".
            bool bFlag = false;
            if (file.FileType == 0)
            {
                if (Directory.Exists(path + "\\\\" + file.FileName))
                {
                    bFlag = true;
                }
            }
            else if (file.FileType == 1)
            {
                if (File.Exists(path + "\\\\" + file.FileName))
                {
                    bFlag = true;
                }
            }

            return bFlag;
        }
        /**
         *  从备份区恢复文件到其他文件目录
         */
        private void RecoverBackup()
        {

            // The folder picker is owned by the main form. The chosen path arrives in
            // FolderBrowserDialogBackThreadHandle, which downloads the selected files there.
            FolderBrowserDialogThread folderDialogThread = new FolderBrowserDialogThread(Program.UI.MainForm, "请选择文件保存路径：");
            folderDialogThread.handle += FolderBrowserDialogBackThreadHandle;
            folderDialogThread.Show();
        }

        private void FolderBrowserDialogBackThreadHandle(object sender, string path)
        {
            // The selection is read when the picker returns, not when it was opened.
            List<NorsarelFileInfo>   fileInfoList =GetSeleteFileInfoList();
            DoDownloadFiles(fileInfoList, path, Program.MainController.CurrentWorkspace);
        }

        /**
         * 更新列表显示状态
         */
        public void UpdateListView()
        {
            // Queued onto the main form's thread. Each backup item's icon is set from its unit: 16
            // when paused or pausing, 15 when running or IsAkeyFlag is set, 17 otherwise. For a
            // manual backup (SyncType 1), the idle state counts as finished and the backup is
            // retired.
            Util.SyncBeginInvoke(Program.UI.MainForm, new MethodInvoker(() =>
            {

                //检查文件UI容器是否有效，在用户切换界面的时候文件没有来得及加入的话，需要中断
                if (!Program.IsValidMainForm())
                {
                    return;
                }

                foreach (ListViewItem viewItem in fileListView.Items)
                {
                    NorsarelFileInfo fileItem = viewItem.Tag as NorsarelFileInfo;
                    if (fileItem != null && fileItem.ObjType == FileObjectType.BackupFileView)
                    {
                        SyncFoldInfo fold = fileItem.Tag as SyncFoldInfo;
                        SyncFoldUnit unit = GetSyncFoldUnit(fold);

                        if (unit != null)
                        {
                            if (unit.IsSyncPaused || unit.IsSyncPausing)
                            {
                                // Pause is checked first, so a paused unit shows 16 even while it
                                // still reports running.
                                viewItem.ImageIndex = 16;
                                continue;
                            }
                            if (unit.IsRunning() || unit.IsAkeyFlag)
                            {

                                viewItem.ImageIndex = 15;
                            }
                            else
                            {
                                viewItem.ImageIndex = 17;
                                /**
                                 * 本地文件备份操作任务完成后，
                                 * 当所有任务均执行完成但有不成功或不符合上传条件的项时，
                                 * 弹窗提示用户可查看详情操作
                                 */
                                if (fold.SyncType == 1)
                                {
                                    // Only a non-empty failure set opens the details dialog. It
                                    // carries the root file id and SYNCFILE_FILESIZE_FORBIDDEN as
                                    // its type, with this object as the dialog callback.
                                    if (unit.BackUpFailureHash.Count > 0)
                                    {
                                        BackupMsgDlg dlg = new BackupMsgDlg(unit.RootFile.Id);
                                        dlg.DlgCallback = this;
                                        dlg.DialogType = LocalCode.SYNCFILE_FILESIZE_FORBIDDEN;
                                        dlg.ShowOnScreenCenter(Program.UI.MainForm);
                                    }
                                    //该备份文件夹同步任务已经结束,移除该任务并删除本地备份记录
                                    FileSyncUtil.DeleteSyncFoldById(fold.Id);

                                    // The unit is stopped and dropped from syncFoldUnitList, so
                                    // later passes and DoSynchronize no longer see it.
                                    unit.DeleteSync();
                                    this.syncFoldUnitList.Remove(unit);

                                    if (fold.LocalFoldPath.StartsWith(backupRoot + "_backup_"))
                                    {
                                        this.DeleteFoldInThread(fold.LocalFoldPath);
                                    }
                                    // Requests the file list again, sorted by fileName ascending.
                                    this.RequestFileInfoList("", "fileName", "asc");

                                }
                            }

                        }
                    }
                }
                // Repaints the list at once so the icon changes show without waiting for the next
                // paint.
                this.fileListView.Update();
            }));
        }


        #endregion

        #region 协同办文

        public void SyncFileCallback(int callbackType, params object[] results)
        {
            MethodInvoker mi = null;
            if (callbackType == LocalCode.SYNCFILE_BACKUP_REFRESH)
            {
                // SYNCFILE_BACKUP_REFRESH triggers a full LoadBackupData on the UI thread. Every
                // other callback type only refreshes the icons, and results is not read. mi is
                // always null on entry, so a new delegate is created on each call.
                Util.SyncBeginInvoke(Program.UI.MainForm, mi ?? (mi = new MethodInvoker(delegate()
                {
                    this.LoadBackupData();
                })));
                return;
            }

            UpdateListView();
           
        }

        #endregion
        /// <summary>
        /// 切换视角状态
        /// </summary>
        public void SwitchView()
        {
            // Toggles between the large-icon view and the list view, then rebuilds the items with
            // UpdateFileListView.
            if (fileListView.View == View.LargeIcon)
            {
                Program.UI.MainForm.SetListView();

            }
            else
            {
                Program.UI.MainForm.SetIconView();
            }

            UpdateFileListView();
        }

        #region 协同办文操作



        /**
     * 协同办文业务
     **/
        public void DoActionAboutCooperation(int actionType, params object[] param)
        {

            // Unknown action types do nothing. Refresh casts param[0] to CooperationView, so it
            // needs that type there. New cooperation passes param[0] through as, so any other
            // value reaches the dialog as null. The remaining cases need exactly one selected
            // file; SelectedOnlyOneFile shows the given message otherwise. They read coopFileId
            // from that file's JSON together with the current cooperation id from the menu bar.
            switch (actionType)
            {

                /// <summary>
                /// 右键刷新
                /// </summary>
                case LocalCode.COOPERATION_REFRESH:
                    {

                        string coopId = ((CooperationView)param[0]).id;
                        string cType = ((CooperationView)param[0]).currentUserType;
                        // The current user's type in the cooperation is sent as the permissions
                        // parameter.
                        RequestCpFiles(coopId, cType);
                        break;
                    }
                /// <summary>
                /// 工具栏新建协作
                /// </summary>
                case LocalCode.COOPERATION_MENU_NEW_COOPERATION:

                    CreateCpDialog cpDialog = new CreateCpDialog(1, param[0] as CooperationView);
                    cpDialog.ShowOnScreenCenter();
                    break;
                case LocalCode.COOPERATION_MENU_SUBMIT_COOPERATION:

                    if (SelectedOnlyOneFile("请选择一个文件!"))
                    {
                        SubmitCpFileDialog subCpDlg = new SubmitCpFileDialog();
                        if (subCpDlg.ShowDialog() == DialogResult.OK)
                        {
                            // File type 0 is submitted through the editor request. Any other type
                            // goes through MoveCopyDialog with the selected ids and the current
                            // cooperation id, showing the first selected file's name.
                            if (subCpDlg.GetFileType() == 0)
                            {
                                SubmitDocByEditor();
                            }
                            else
                            {
                                MoveCopyDialog progDlg = new MoveCopyDialog(LocalCode.COOPERATION_MENU_SUBMIT_COOPERATION, GetSelectFileIds(), Program.UI.MainForm.MainMenubar.MenuCpFiles.CpData.id);
                                NorsarelFileInfo fileInfo = GetSeleteFileInfoList()[0];
                                progDlg.SetSourceName(fileInfo.FileName);
                                progDlg.ShowOnScreenCenter(Program.UI.MainForm);
                            }
                        }
                    }

                    break;
                case LocalCode.COOPERATION_MENU_FILE_INTEGRATION:
                    if (SelectedOnlyOneFile("请选择一个文件!"))
                    {
                        NorsarelFileInfo cpFile = GetSeleteFileInfoList()[0];
                        string cpTaskId = cpFile.GetStringValueOfJson("coopFileId");
                        FileIntegrationDialog dialog = new FileIntegrationDialog(Program.UI.MainForm.MainMenubar.MenuCpFiles.CpData.id, cpTaskId);
                        dialog.ShowOnScreenCenter(Program.UI.MainForm);
                    }
                    break;
                case LocalCode.CP_MANAGE_VIEW_PERMISSIONS:
                    if (SelectedOnlyOneFile("请选择一个文件!"))
                    {
                        NorsarelFileInfo _file = GetSeleteFileInfoList()[0];
                        string _cpTaskId = _file.GetStringValueOfJson("coopFileId");
                        CpManageDialog dialog = new CpManageDialog(Program.UI.MainForm.MainMenubar.MenuCpFiles.CpData.id, _cpTaskId);
                        dialog.ShowOnScreenCenter(Program.UI.MainForm);
                    }
                    break;
                case LocalCode.CP_RE_ENTER:
                    if (SelectedOnlyOneFile("请选择一个文件!"))
                    {
                        NorsarelFileInfo _file = GetSeleteFileInfoList()[0];
                        string _cpTaskId = _file.GetStringValueOfJson("coopFileId");
                        EnterLibDialog dialog = new EnterLibDialog(Program.UI.MainForm.MainMenubar.MenuCpFiles.CpData.id, _cpTaskId, _file);
                        dialog.ShowOnScreenCenter(Program.UI.MainForm);
                    }
                    break;
            }
        }

        private void RequestCpFiles(string coopId, string permissions)
        {
            // Clears the view and pushes the breadcrumb name before the request, then asks for the
            // cooperation's entries with start=0&limit=0 sorted by fileName ascending. The reply
            // comes back to this object under COOPERTION_GETENTERCOOP.
            ClearView();
            string url = Program.UI.BasicUrl + "/cooperation/getEnterCoop?"
                                + "coopId=" + coopId
                                + "&permissions=" + permissions
                                + "&parentId=&start=0&limit=0&order=fileName&asc=asc"
                                + Util.GetUserMustIds(userInfo);
            pathNameStack.Push("协作撰文");
            NetRequestTask networkTask = new NetRequestTask(LocalCode.COOPERTION_GETENTERCOOP, this);
            networkTask.Execute(url);
        }

        private void SubmitDocByEditor()
        {
            // Sends the current user as editor, the selected file ids and the current cooperation
            // id. The reply comes back under COOPERATION_MENU_SUBMIT_COOPERATION.
            string url = Program.UI.BasicUrl + "/cooperation/submitdocbyeditor?" +
                "editor=" + userInfo.UserId
                + "&fileId=" + this.GetSelectFileIds()
                + "&id=" + Program.UI.MainForm.MainMenubar.MenuCpFiles.CpData.id
                + Util.GetUserMustIds(userInfo);

            NetRequestTask networkTask = new NetRequestTask(LocalCode.COOPERATION_MENU_SUBMIT_COOPERATION, this);
            networkTask.Execute(url);
        }


        #endregion

        #region 企业文库业务
        /**
         * 企业文库操作
         **/
        public void DoActionAboutEnterpriseLib(int actionType, params Object[] param)
        {

            switch (actionType)
            {
                /**
                 * 进入企业文库根目录
                 */
                case LocalCode.COM_GETNEWPARENTFILE:
                    GetEnterNewParentFile_First("fileName", "ASC");
                    break;
                /**
                 * 转出文件到个人云盘
                 */
                case LocalCode.COM_MENU_OUT_LIB:
                    {
                        if (SelectedSomeFiles("请选择文件!"))
                        {
                            // The first selected item's auditType and managerId decide for the
                            // whole selection. With audit type 1 and a user who is not the
                            // manager, the user confirms and a transfer request for all selected
                            // ids is opened. Otherwise only the first selected file is downloaded.
                            NorsarelFileInfo file = fileListView.SelectedItems[0].Tag as NorsarelFileInfo;
                            int auditType = file.GetIntValueOfJson("auditType");//审核类型 0-无需审核 1-需要审核
                            string managerId = file.GetStringValueOfJson("managerId");

                            if (auditType == 1 && !managerId.Equals(Program.MainController.UserInfo.UserId))
                            {
                                if (MyMessageBox.Show(null, "文档出库需要文库管理员审核批准,是否立即申请转出文档？", "申请提示"
                                    , MyMessageBoxIcon.Question, MyMessageBoxButtons.OKCancel
                                    , null) != DialogResult.OK)
                                {
                                    return;
                                }
                                EpLibData epLib = Program.UI.MainForm.MainMenubar.MenuEpLibFile.EpLibData;
                                RequestOutLibDialog dlg = new RequestOutLibDialog(GetSelectFileIds(), managerId);
                                dlg.ShowOnScreenCenter(Program.UI.MainForm);
                                return;
                            }
                            // The full selection is kept in selectfileInfoList, while DownlaodFile
                            // receives only its first file.
                            selectfileInfoList = GetSeleteFileInfoList();
                            DownlaodFile(GetSeleteFileInfoList()[0], false, Program.MainController.CurrentWorkspace, 0);
                        }

                    }
                    break;
                case LocalCode.COM_MENU_FILE_ATTACHMENT_MANAGER:
                    {
                        if (SelectedOnlyOneFile("请选择一个文件!"))
                        {
                            //附件管理 权限控制
                            var file = fileListView.SelectedItems[0].Tag as NorsarelFileInfo;
                            // Attachments are managed only for items whose FileType is
                            // CLOUD_FILE_TYPE; anything else gets a warning.
                            if (file == null || file.FileType != LocalCode.CLOUD_FILE_TYPE)
                            {
                                Util.ShowMessageBox("请选择文件", MyMessageBoxIcon.Warn, Program.UI.MainForm);
                                break;
                            }
                            string permissions = file.GetStringValueOfJson("permission");

                            AttachmentManageDialog dialog = new AttachmentManageDialog(GetSeleteFileInfoList()[0].Id, permissions);
                            dialog.ShowOnScreenCenter(Program.UI.MainForm);
                        }
                        break;
                    }
                case LocalCode.COM_MENU_LIB_BANNER:
                    {
                        if (SelectedOnlyOneFile("请选择一个文件!"))
                        {
                            string nodeId = GetSeleteFileInfoList()[0].GetStringValueOfJson("nodeId");
                            // Shown non-modally with this object as callback. The DialogType
                            // COMPAY_BANNER_ADD tells its result apart.
                            var dlg = new AddUserDlg(nodeId);
                            dlg.DlgCallback = this;
                            dlg.DialogType = LocalCode.COMPAY_BANNER_ADD;
                            dlg.StartPosition = FormStartPosition.CenterScreen;
                            dlg.Show(Program.UI.MainForm);
                        }
                        break;
                    }
                case ActionConstant.ACTION_EPLIB_AUTHORITY_MANAGE:
                    {
                        if (SelectedOnlyOneFile("请选择一个文件!"))
                        {
                            string nodeId = GetSeleteFileInfoList()[0].GetStringValueOfJson("nodeId");
                            new AuthorityManageDialog(nodeId).ShowOnScreenCenter(Program.UI.MainForm);
                        }
                        break;
                    }
                case LocalCode.COM_OPEN_BROWSER_BANNER:
                    {
                        try
                        {
                            // Joins the user's FileId, user name, password MD5 and "enterprise/" +
                            // fileId with commas, URL-encodes the result as UTF-8 and puts it
                            // after "#" on the login page. With DOMAIN_FLAG the host is Pre_adress
                            // + FileId + DOMAIN_FRE; otherwise it is BasicUrl. Any exception, for
                            // example from Process.Start, is swallowed. A param[0] that is not a
                            // string gives a null fileId, which concatenates as empty.
                            string fileId = param[0] as string;
                            string userId = Program.MainController.UserInfo.FileId;
                            string str_auth = userId + "," + Program.MainController.UserInfo.UserName + "," + Program.MainController.UserInfo.PwdMd5 + ",enterprise/" + fileId;
                            str_auth = System.Web.HttpUtility.UrlEncode(str_auth, Encoding.UTF8);
                            string url = "";

                            if (Program.DOMAIN_FLAG)
                            {
                                url = Program.Pre_adress + userId + Program.DOMAIN_FRE + "/login.html#" + str_auth;
                            }
                            else
                            {
                                url = Program.UI.BasicUrl + "/login.html#" + str_auth;
                            }

                            Process.Start(url);
                        }
                        catch (Exception e)
                        {

                        }
                        break;
                    }

                case LocalCode.COM_MENU_COMMENT:
                    {
                        if (SelectedOnlyOneFile("请选择一个文件!"))
                        {
                            var fileInfo = fileListView.SelectedItems[0].Tag as NorsarelFileInfo;
                            EplibComment eplibView = new EplibComment(fileInfo);
                            eplibView.ShowOnScreenCenter(Program.UI.MainForm);
                        }
                        break;
                    }
                /**
                 * 收藏文件夹
                 */
                case LocalCode.COMPANY_FAVORITE:
                    {
                        if (SelectedOnlyOneFile("请选择一个文件!"))
                        {
                            var fileInfo = fileListView.SelectedItems[0].Tag as NorsarelFileInfo;
                            // isFavorite from the file's JSON chooses between the cancel and
                            // create requests. The reply comes back under COMPANY_FAVORITE.
                            bool isFavorite = fileInfo.GetBoolValueOfJson("isFavorite");
                            string requestUrl = "";
                            string nodeId = fileInfo.GetStringValueOfJson("nodeId");
                            if (isFavorite)
                            {
                                requestUrl = Program.UI.BasicUrl + "/company/cancelFavorite?companyLibNodeId=" + nodeId + Util.GetUserMustIds(userInfo);
                            }
                            else
                            {
                                requestUrl = Program.UI.BasicUrl + "/company/createFavorite?companyLibNodeId=" + nodeId + Util.GetUserMustIds(userInfo);
                            }
                            var networkTask = new NetRequestTask(LocalCode.COMPANY_FAVORITE, this);
                            networkTask.Execute(requestUrl);
                        }
                        break;
                    }
                case LocalCode.COMPANY_BROWSER_COLLECTED:
                    {
                        try
                        {

                            string userId = Program.MainController.UserInfo.FileId;
                            // Same login-fragment scheme as the banner case, with the fixed target
                            // "enterprise/favorite" and always on BasicUrl.
                            string str_auth = userId + "," + Program.MainController.UserInfo.UserName + "," + Program.MainController.UserInfo.PwdMd5 + ",enterprise/favorite";
                            str_auth = System.Web.HttpUtility.UrlEncode(str_auth, Encoding.UTF8);
                            string url = Program.UI.BasicUrl + "/login.html#" + str_auth;
                            Process.Start(url);
                        }
                        catch (Exception e)
                        {

                        }
                        break;
                    }
                /**
                 * 将企业文件转为个人文件或将个人文件转为企业文件
                 */
                case LocalCode.COMPANY_LIB_CHANGE:
                    {
                        if (SelectedSomeFiles("请选择文件!"))
                        {
                            // The first selected item's nodeType sets the direction for all of
                            // them: 0 uses nodeChangeFold and any other value uses foldChangeNode.
                            // Every selected nodeId is joined with commas and no trailing comma,
                            // giving e.g. "11,12,13" for three items.
                            var fileInfo = fileListView.SelectedItems[0].Tag as NorsarelFileInfo;
                            int nodeType = fileInfo.GetIntValueOfJson("nodeType");

                            string requestUrl = string.Empty;
                            string nodeIds = string.Empty;
                            for (var i = 0; i < fileListView.SelectedItems.Count; i++)
                            {
                                var cfileInfo = fileListView.SelectedItems[i].Tag as NorsarelFileInfo;
                                string nodeId = cfileInfo.GetStringValueOfJson("nodeId");
                                nodeIds += nodeId;
                                if (i != fileListView.SelectedItems.Count - 1)
                                {
                                    nodeIds += ",";
                                }
                            }
                            if (nodeType == 0)
                            {
                                requestUrl = Program.UI.BasicUrl + "/company/nodeChangeFold?nodeIds=" + nodeIds + Util.GetUserMustIds(userInfo);
                            }
                            else
                            {
                                requestUrl = Program.UI.BasicUrl + "/company/foldChangeNode?nodeIds=" + nodeIds + Util.GetUserMustIds(userInfo);
                            }

                            var networkTask = new NetRequestTask(LocalCode.COMPANY_LIB_CHANGE, this);
                            networkTask.Execute(requestUrl);
                        }
                        break;
                    }

                case LocalCode.COM_MENU_LIB_ATTR:
                    {
                        if (SelectedOnlyOneFile("请选择一个文件!"))
                        {

                            NorsarelFileInfo file = fileListView.SelectedItems[0].Tag as NorsarelFileInfo;
                            // Only one attributes window is opened, found by its window title. It
                            // is kept on top of other windows.
                            if (!Util.WindowExists("文件属性"))
                            {

                                FileAttributesDialog dlg = new FileAttributesDialog(file);
                                dlg.TopMost = true;
                                dlg.ShowOnScreenCenter(Program.UI.MainForm);
                            }
                        }
                    }
                    break;
            }
        }

        /**
         *   获取企业文库根目录
         */
        public void GetEnterNewParentFile_First(string sortType, string sortOrder = "ASC")
        {
            // Builds a placeholder CompanyLibView entry named after the current library and makes
            // it the current parent. The library data is shared with the detail panel. useStatus
            // is 1 when the current user is the library's manager and 0 otherwise. The breadcrumb
            // root and library names are pushed only when the name stack is empty. The entry goes
            // onto pathStack unless pathStack already contains it.
            ClearView();
            EpLibData EpLibData = Program.UI.MainForm.MainMenubar.MenuEpLibFile.EpLibData;
            Program.UI.MainForm.EplibDetailPanel.EpLibData = EpLibData;
            NorsarelFileInfo file = new NorsarelFileInfo();
            file.ObjType = FileObjectType.CompanyLibView;
            file.FileName = EpLibData.libName;
            file.Tag = "";
            bool isMyLib = String.Equals(userInfo.UserId, EpLibData.managerId);
            string netUrl = Program.UI.BasicUrl + "/company/getEnterNewParentFile?nodeId=" + EpLibData.libNodeId
                + "&permissions=&start=0&limit=0&asc=" + sortOrder + "&order=" + sortType + "&managerId=" + EpLibData.managerId + "&useStatus=" + (isMyLib ? "1" : "0")
                + Util.GetUserMustIds(userInfo);
            currentParentFile = file;
            // Overwrites the empty Tag set above with the permission value read from the new
            // entry's JSON.
            currentParentFile.Tag = currentParentFile.GetStringValueOfJson("permission");

            if (pathNameStack.Empty)
            {
                pathNameStack.Push("电子文库");
                pathNameStack.Push(currentParentFile.FileName);
            }

            if (!pathStack.Contains(currentParentFile))
            {
                pathStack.Push(currentParentFile);

            }


            NetRequestTask networkTask = new NetRequestTask(LocalCode.COM_GETNEWPARENTFILE, this);
            networkTask.Execute(netUrl);
        }
        /**
         * 获以某一文件夹为主目录的列表文件
         */
        public void GetEnterNewParentFile(NorsarelFileInfo fileInfo, string sortType, string sortOrder = "ASC")
        {
            // Acts only on CompanyLibView entries. The folder's auditType, managerId, nodeId and
            // permission come from its JSON and go into the query. The folder becomes the current
            // parent and is pushed onto both stacks only if pathStack does not hold it yet. The
            // breadcrumb root name is pushed when the name stack is empty.
            if (fileInfo.ObjType == FileObjectType.CompanyLibView)
            {
                string auditType = fileInfo.GetStringValueOfJson("auditType");
                string managerId = fileInfo.GetStringValueOfJson("managerId");
                string nodeId = fileInfo.GetStringValueOfJson("nodeId");
                string permission = fileInfo.GetStringValueOfJson("permission");
                string netUrl = Program.UI.BasicUrl + "/company/getEnterNewParentFile?nodeId=" + nodeId + "&permission=" + permission
                    + "&auditType=" + auditType + "&start=0&limit=0&asc=" + sortOrder + "&order=" + sortType + "&managerId=" + managerId + Util.GetUserMustIds(userInfo);
                currentParentFile = fileInfo;
                currentParentFile.Tag = currentParentFile.GetStringValueOfJson("permission");
                // EplibDetail reads the current folder's node type from Tag2, also before the folder's list has arrived.
                currentParentFile.Tag2 = currentParentFile.NodeType;

                if (pathNameStack.Empty)
                {
                    pathNameStack.Push("电子文库");
                }

                if (!pathStack.Contains(currentParentFile))
                {
                    pathStack.Push(currentParentFile);
                    pathNameStack.Push(currentParentFile.FileName);
                }
                NetRequestTask networkTask = new NetRequestTask(LocalCode.COM_GETNEWPARENTFILE, this);
                networkTask.Execute(netUrl);
            }
        }
        #endregion
        /// <summary>
        /// Builds the copy request for the current workspace, copying param into currentParentId
        /// together with the current display path. The personal document workspace uses ownerType
        /// 0. The safe-box workspace uses ownerType 3, secretType 1 and its own sourcePath label.
        /// The reply comes back under FILELISTVIEW_SYNCHR_UPDATE.
        /// </summary>
        private void RequestCopyFile(string param)
        {

            string ownTypeString = "我的云盘";
            string url = Program.UI.BasicUrl;
            string fromId = param;
            string toId = "";
            string sourcePath = "";
            toId = this.currentParentId;


            sourcePath = GetShowPath();

            if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.PERSONAL_CENTER_MY_DOCUMENT)
            {
                url = url + "/personalcontrol/copy?ownerId="
              + Program.MainController.UserInfo.UserId + "&ownerType=0"
              + "&fromid=" + fromId + "&toid="
              + toId + Util.GetUserMustIds(Program.MainController.UserInfo)
              + "&sourcePath=" + ownTypeString + "&parentPath="
              + sourcePath;


            }
            else if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.SAFE_BOX_MY_DOCUMENT)
            {
                ownTypeString = "我的文柜";
                url = url + "/secretCabFile/copySecretCab?fromId=" + fromId + "&toId="
                    + toId + "&ownerType=3&secretType=1"
                    + Util.GetUserMustIds(Program.MainController.UserInfo)
                    + "&sourcePath=" + ownTypeString + "&parentPath=" + sourcePath;
            }

            if (!string.IsNullOrEmpty(url))
            {
                NetRequestTask networkTask = new NetRequestTask(LocalCode.FILELISTVIEW_SYNCHR_UPDATE, this);
                networkTask.Execute(url);
            }

        }
        #endregion
    }


}
