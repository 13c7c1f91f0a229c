/*
 * Handles what comes back from FileViewModel's message boxes, dialogs and workspace actions. Each
 * callback receives an integer type from UITag or WorkspaceAction and turns it into the next step:
 * another dialog, a NetRequestTask that reports back to this object, a server call made inline, or
 * a refresh through UpdateView. The backup path has the most side effects. A confirmed paste
 * starts a thread that fills a timestamped folder beside backupRoot, registers it on the server,
 * and hands CreateNewBackup to Util.SyncBeginInvoke with the main form. Deleting, cancelling and
 * recovering backups work through the SyncFoldUnit found for a SyncFoldInfo. Most handlers read
 * fixed positions in the results array, so their casts depend on the order the sending dialog
 * uses.
 */
using ControlExs.ControlExs.Classes.Wrapper;
using ControlExs.ControlExs.Controls.MessageBox;
using log4net;
using MobileCloud.Dialog;
using MobileCloud.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using GalroFen;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
namespace MobileCloud
{
    public partial class FileViewModel : INetCallback, IActionCallback, ISyncFileCallback, ControlExs.ControlExs.Controls.MessageBox.IMsgboxCallback, IDialogCallback
    {
        #region 实现接口IActionCallback

        /// <summary>
        /// Dispatches on requestType. Type 217 expects results[0] to be a DialogResult and
        /// results[1] a List&lt;string&gt; of source paths, and acts only on OK. GETMYFFTLIST
        /// expects results[0] to be the WorkSpaceEnum that raised the message. Any other type is
        /// ignored.
        /// </summary>
        public void ActionCallback(int requestType, params object[] results)
        {
            if (requestType == 217)
            {
                DialogResult result = (DialogResult)results[0];
                List<string> filePaths = (List<string>)results[1];
                if (result == DialogResult.OK)
                {
                    // The copy and the server call run on a new thread so the dialog callback
                    // returns at once. The thread is not marked as background, so the process
                    // waits for it to finish before exiting.
                    Thread thread = new Thread(new ThreadStart(()=>
                        {
                            copyFileInThread(filePaths);
                        })
                    );
                    thread.Start();
                }
            }//当粘贴文件夹时候
            else if (requestType == (int)WorkspaceAction.GETMYFFTLIST)
            {
                if (results.Length >= 1)
                {
                    WorkSpaceEnum ws = (WorkSpaceEnum)results[0];
                    // Refreshes only when the main form is valid, its window state is Normal, and
                    // the message belongs to the workspace now shown. A minimized or maximized
                    // main form is not refreshed by this message.
                    if (Program.IsValidMainForm() && Program.UI.MainForm.WindowState == FormWindowState.Normal && Program.MainController.CurrentWorkspace == ws)
                    {
                        UpdateView(5000);
                    }   
                }
            }//当文件传输中心的消息出时
        }

        /// <summary>
        /// 删除备份文件夹
        /// </summary>
        /// <param name="foldPath"></param>
        private void DeleteFoldInThread(string foldPath)
        {
            // Fire-and-forget. The caller returns before the deletion runs and never learns
            // whether it succeeded.
            Thread thread = new Thread(
                new ThreadStart(()=>{
                    DeleteFold(foldPath);
                })
            );
            thread.Start();
        }

        /// <summary>
        /// Delete(true) removes the folder together with everything in it. Any exception, such as a
        /// missing folder or a file in use, is swallowed, so a failed deletion leaves the folder,
        /// possibly partly emptied, with no message.
        /// </summary>
        private void DeleteFold(string foldPath) {
            try
            {
                DirectoryInfo fileInfo = new DirectoryInfo(foldPath);
                fileInfo.Delete(true);
            }
            catch (Exception)
            {
                
            }
        }
       
        /// <summary>
        /// Backs up the pasted paths. It prepares a local folder, registers a backup folder of the
        /// same name on the server, copies the sources into the local folder, and then starts
        /// CreateNewBackup with the server id. It runs on the thread started in ActionCallback, so
        /// the UI steps are passed to Util.SyncBeginInvoke.
        /// </summary>
        private void copyFileInThread(List<string> filePaths)
        {
            // The name is a bracketed timestamp followed by a fixed suffix. The time uses dots
            // instead of colons because colons are not allowed in Windows folder names.
            string foldName = "[" + DateTime.Now.ToString("yyyy-MM-dd HH.mm.ss") + "]文件备份";  
            // backupRoot is joined to the prefix without a path separator, so backup folders are
            // named as siblings of backupRoot that share its name plus "_backup_". The
            // delete-backup branch of MsgboxCallback checks this same prefix before removing a
            // local folder.
            string backupPath = backupRoot + "_backup_" + foldName;
            bool needCopyFile = true;
            // A single path that is an existing directory becomes the backup folder itself and
            // nothing is copied. For example, pasting only a folder such as a Documents directory
            // backs it up in place. Pasting two files, or a file and a folder, creates the
            // timestamped folder and copies both into it.
            if (filePaths.Count == 1 && System.IO.Directory.Exists(filePaths[0]))
            {
                backupPath = filePaths[0];
                needCopyFile = false;
            }

            try
            {
                // If the folder cannot be created, the method returns without calling the server
                // and without telling the user.
                if (!System.IO.Directory.Exists(backupPath))
                {
                    System.IO.Directory.CreateDirectory(backupPath);
                }
            }
            catch (Exception)
            {
                return;
            }

            try
            {
                // Asks the server to create a backup folder named foldName with the fixed owner
                // type and root path used by the other backup requests. Util.GetUserMustIds
                // supplies the user parameters that end the query.
                string url = Program.UI.BasicUrl + "/backup/create?ownerId=" + userInfo.UserId + "&ownerType=9&fileName=" + foldName  +   "&type=0&parentId=&path=system:root:normal" + Util.GetUserMustIds(userInfo);
                //首先创建一个名为[**年**月**创建]文件备份
                string results = WebToolkit.GetWebRequest(url, null);
                //返回映射后的JSON数据
                if (!string.IsNullOrEmpty(results))
                {
                    // A response that is not valid JSON throws and is caught below, which
                    // reports that the backup failed.
                    JObject Jsonobject = JObject.Parse(results);
                    var success = Convert.ToBoolean(MobileCloud.Util.GetJsonValue(Jsonobject.Children(), "success"));
                    // When the server reports failure, nothing more happens. No message is shown,
                    // and the local folder created above is left in place.
                    if (success)
                    {
                        //刷新列表
                        Util.SyncBeginInvoke(Program.UI.MainForm, delegate
                        {
                            // The delegate runs later, so the main form may have closed in the
                            // meantime. Checking again stops UpdateView from touching a disposed
                            // form.
                            if (!Program.IsValidMainForm())
                            {
                                return;
                            }
                            UpdateView();
                        });
                        //并且把文件或者文件夹
                        if (needCopyFile)
                        {
                            // Each source directory is copied as a subfolder under its own name,
                            // and each file is copied under its own name. FileInfo.CopyTo without
                            // overwrite throws if that name already exists, for example two pasted
                            // files both called a.txt. That exception reaches the catch below,
                            // which reports the backup as failed even though the server folder was
                            // already created.
                            foreach (string path in filePaths)
                            {
                                if (Util.isDirectory(path))
                                {
                                    DirectoryInfo sourceInfo = new DirectoryInfo(path);
                                    string child = backupPath + @"\" + sourceInfo.Name;
                                    Util.CopyDir(path, child);
                                }
                                else
                                {
                                    var file = new FileInfo(path);
                                    var name = backupPath + @"\" + file.Name;
                                    file.CopyTo(name);
                                }
                            }
                        }
                        
                        //初始化备份文件夹
                        //这个是JSON的data对象
                        var data = Jsonobject["data"];
                        // If data is missing or is not an object, no local backup is started and
                        // no message is shown, although the server call succeeded.
                        if (data != null && data is JObject)
                        {
                            // Throws if data has no id key; the exception ends up in the catch
                            // below, which shows an error.
                            var id = ((JObject)data)["id"].ToString();
                            if (!string.IsNullOrEmpty(id))
                            {
                                Util.SyncBeginInvoke(Program.UI.MainForm, delegate
                                {
                                    if (!Program.IsValidMainForm())
                                    {
                                        return;
                                    }
                                    // Ties the server id to the local folder. This caller passes
                                    // false as the last argument, while the folder-picker branches
                                    // of DialogCallback pass true.
                                    CreateNewBackup(id, backupPath, foldName, false);
                                });
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any failure in the request, the JSON parsing, the copying or the id lookup ends
                // here and shows a backup-failed error on the main form.
                Util.SyncBeginInvoke(Program.UI.MainForm, delegate
                {
                    if (!Program.IsValidMainForm())
                    {
                        return;
                    }
                    Util.ShowMessageBox("文件备份失败", ControlExs.MyMessageBoxIcon.Error, Program.UI.MainForm);
                });
            }
        }

        #endregion
        #region 实现接口IShareCenterOpera
        /// <summary>
        /// Re-queries the share state of the children only when the share-center file view is shown
        /// and parentFile is the folder currently open. parentFile must not be null, because its Id
        /// is read without a check.
        /// </summary>
        public void UpdateShareCenterFile(NorsarelFileInfo parentFile)
        {
            if (Program.IsValidMainForm() && Program.MainController.CurrentWorkspace == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE
                && currentParentFile != null && string.Equals(parentFile.Id, currentParentFile.Id))
            {
                DoActionAboutShare((int)WorkspaceAction.QUERYMYSUBFILESHARESTATE, new object[] { parentFile });
            }
        }

        /// <summary>
        /// Reloads every share only when the share-center workspace is the one on screen. Otherwise
        /// the call does nothing.
        /// </summary>
        public void UpdateShareCenter()
        {
            if (Program.IsValidMainForm() && Program.MainController.CurrentWorkspace == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER)
            {
                RequestAllFileShare();
            }
        }
        #endregion

        #region 实现IMsgboxCallback
        /// <summary>
        /// Dispatches on dialogType. Every branch acts only on DialogResult.OK, so Cancel or
        /// closing the box does nothing.
        /// </summary>
        public void MsgboxCallback(int dialogType, DialogResult dialogResult, params object[] results)
        {
            if (dialogType == (int)UITag.DIALOGTYPE_MESSAGEBOX_DOWNLOADOFFICE)
            {
                if (dialogResult == DialogResult.OK)
                {
                    // Starts the download URL through the shell, which normally opens it in the
                    // default browser. No error from Process.Start is caught here.
                    System.Diagnostics.Process.Start(Program.UI.BasicUrl + "/setup/NorsarelOffice.exe");
                }
            }
            else if (dialogType == (int)UITag.DIALOGTYPE_MESSAGEBOX_RECOVERFILE_SUCCESSALL)
            {
                if (dialogResult == DialogResult.OK)
                {
                    string url = Program.UI.BasicUrl + "/personalcontrol/deleteRecyleFile" + MobileCloud.Util.GetOnlyUserMustIds(userInfo);
                    // Sends the ids of the selected files as the fileId parameter. The request
                    // goes out through NetRequestTask, which is given this as its callback and the
                    // WorkspaceAction value that identifies the reply.
                    string param = "&fileId=" + GetSelectFileIds();
                    if (!string.IsNullOrEmpty(url))
                    {
                        NetRequestTask task = new NetRequestTask((int)WorkspaceAction.GETPERSONALCENTERRSS_PERMANENTLYDELETERECYCLECONFIRM, this, null);
                        task.Execute(url, param);
                    }
                }//永久删除文件时
            }
            else if (dialogType == (int)UITag.DIALOGTYPE_MESSAGEBOX_CLEARRECYCLEALL)
            {
                if (dialogResult == DialogResult.OK)
                {
                    // Clearing the recycle bin uses every item in fileListView, not only the
                    // selected ones. The list must hold at least one item, because items[0] is
                    // read before the loop. With three items whose ids are a, b and c, ids becomes
                    // "a,b,c".
                    var items = this.fileListView.Items;
                    int count = items.Count;
                    var info = (NorsarelFileInfo)items[0].Tag;
                    string ids = info.GetStringValueOfJson("id");
                    for (int i = 1; i < count; i++)
                    {
                        info = (NorsarelFileInfo)items[i].Tag;
                        ids += ("," + info.GetStringValueOfJson("id"));
                    }

                    string url = Program.UI.BasicUrl + "/personalcontrol/deleteRecyleFile" + MobileCloud.Util.GetOnlyUserMustIds(userInfo);
                    string param = "&fileId=" + ids;
                    if (!string.IsNullOrEmpty(url))
                    {
                        NetRequestTask task = new NetRequestTask((int)WorkspaceAction.GETPERSONALCENTERRSS_CLEARRECYLCEFILE, this, null);
                        task.Execute(url, param);
                    }
                }
            }
            else if (dialogType == (int)UITag.DIALOGTYPE_MESSAGEBOX_DELETEBACKUPFILE)
            {
                if (dialogResult == DialogResult.OK)
                {
                    // Only selected backup items whose unit is synchronizing are handled. Each has
                    // its sync paused before FileSyncUtil.DeleteSyncFoldById is called. If that
                    // call fails for any item, an error is shown and the remaining items are
                    // skipped.
                    foreach (ListViewItem item in fileListView.SelectedItems)
                    {
                        var file = item.Tag as NorsarelFileInfo;
                        if (file.ObjType == FileObjectType.BackupFileView)
                        {
                            SyncFoldInfo syncFold = file.Tag as SyncFoldInfo;
                            SyncFoldUnit foldUnit = GetSyncFoldUnit(syncFold);
                            if (foldUnit != null && foldUnit.IsSynchronizing)
                            {
                                foldUnit.PauseSync();
                                if (FileSyncUtil.DeleteSyncFoldById(foldUnit.SyncFoldInfo.Id))
                                {
                                    DeleteFile();
                                    //删除备份文件夹
                                    if (foldUnit.SyncFoldInfo.LocalFoldPath.StartsWith(backupRoot + @"_backup_"))
                                    {
                                        DeleteFoldInThread(foldUnit.SyncFoldInfo.LocalFoldPath);
                                    }
                                }
                                else
                                {
                                    Util.ShowMessageBox("删除失败", ControlExs.MyMessageBoxIcon.Error, Program.UI.MainForm);
                                    return;
                                }
                            }
                        }
                    }//当文件备份，删除备份时
                }
                
            }
            else if (dialogType == (int)UITag.DIALOGTYPE_MESSAGEBOX_RECOVERFILE)
            {
                if (dialogResult == DialogResult.OK)
                {
                    // results[0] must be the SyncFoldInfo of the backup to restore. Recovery is
                    // refused while that unit is still synchronizing.
                    SyncFoldInfo syncFold = results[0] as SyncFoldInfo;
                    SyncFoldUnit foldUnit = GetSyncFoldUnit(syncFold);
                    if (foldUnit != null)
                    {
                        if (foldUnit.IsSynchronizing)
                        {
                            Util.ShowMessageBox("请在文件备份完成后再进行文件恢复!", ControlExs.MyMessageBoxIcon.Error, Program.UI.MainForm);
                            return;
                        }
                        // When RunningLockStatus is set, the restore target is LockLocalPath;
                        // otherwise it is LocalFoldPath. The target folder is created first if it
                        // is missing, and recovery is abandoned with a message if it cannot be
                        // created.
                        string lockPath = syncFold.RunningLockStatus ?
                            syncFold.LockLocalPath : syncFold.LocalFoldPath;
                        if (!System.IO.Directory.Exists(lockPath))
                        {
                            try
                            {
                                System.IO.Directory.CreateDirectory(lockPath);
                            }
                            catch (Exception)
                            {
                                Util.ShowMessageBox("由于无法创建对应的自动备份目录，本次文件恢复操作失败!", ControlExs.MyMessageBoxIcon.Error, Program.UI.MainForm);
                                return;
                            }
                        }
                        foldUnit.RecoverBackupData();
                    }//备份恢复
                }
            }
            else if (dialogType == (int)UITag.DIALOGTYPE_MESSAGEBOX_CANCELBACKUPFILE)
            {
                if (dialogResult == DialogResult.OK)
                {
                    // Only the first selected item is used, so at least one item must be selected.
                    // The sync is paused before its record is deleted, and the view is refreshed
                    // only if the deletion succeeds.
                    NorsarelFileInfo file = fileListView.SelectedItems[0].Tag as NorsarelFileInfo;
                    if (file != null && file.ObjType == FileObjectType.BackupFileView)
                    {
                        SyncFoldInfo syncFold = file.Tag as SyncFoldInfo;
                        SyncFoldUnit foldUnit = GetSyncFoldUnit(syncFold);
                        if (foldUnit != null)
                        {
                            foldUnit.PauseSync();
                            if (!FileSyncUtil.DeleteSyncFoldById(foldUnit.SyncFoldInfo.Id))
                            {
                                Util.ShowMessageBox("取消自动备份失败", ControlExs.MyMessageBoxIcon.Error, Program.UI.MainForm);
                                return;
                            }
                            UpdateView(); 
                        }
                    }
                }
            }//取消自动备份
            
        }

        #endregion

        #region 实现IDialogCallback
        /// <summary>
        /// Dispatches on dialogType. Several branches open a further dialog whose DialogType points
        /// back into this method, forming chains, for example share file, then send share link,
        /// then copy link or send link. Each branch reads results by fixed positions.
        /// </summary>
        public void DialogCallback(int dialogType, DialogResult dialogResult, params object[] results)
        {
            if (dialogType == (int)UITag.DIALOGTYPE_CHOOICESHAREDIALOG_SHAREFILE)
            {
                if (dialogResult == DialogResult.OK)
                {
                    // Opens the share box for the file in results[0]. Its answer comes back to the
                    // SENDSHARELINK branch below.
                    NorsarelFileInfo f = results[0] as NorsarelFileInfo;
                    ShareMsgbox msgBox = new ShareMsgbox();
                    msgBox.DlgCallback = this;
                    msgBox.DialogType = (int)UITag.DIALOGTYPE_MESSAGEBOX_SENDSHARELINK;
                    msgBox.SetTags(f);
                    msgBox.ShowOnScreenCenter(Program.UI.MainForm);
                }
            }
            else if (dialogType == (int)UITag.DIALOGTYPE_MESSAGEBOX_SENDSHARELINK)
            {
                // OK copies the link and Retry opens SendLinkDialog for the same file. Any other
                // result does nothing.
                NorsarelFileInfo f = results[0] as NorsarelFileInfo;
                if (dialogResult == DialogResult.OK)
                {
                    CopyLink(f, false);
                }//复制链接
                else if(dialogResult == DialogResult.Retry)
                {
                    SendLinkDialog dlg = new SendLinkDialog(f);
                    dlg.ShowOnScreenCenter(Program.UI.MainForm);
                }//发送链接
            }
            else if (dialogType == (int)UITag.DIALOGTYPE_CREATENEWFILEDIALOG)
            {
                if (dialogResult == DialogResult.OK)
                {
                    // results[0] is the typed name and results[1] holds the tool type, a file-type
                    // string and a template id, in that order. An empty name passes the file-type
                    // string to NewFile unchanged.
                    object[] parameters = (object[])results[1];
                    string newFileName = (string)results[0];
                    int toolType = (int)parameters[0];
                    string newFileType = (string)parameters[1];
                    int templateWpsId = (int)parameters[2];
                    if (newFileName == "")
                    {
                        NewFile(toolType, newFileType, toolType == ToolTypeUtil.ETOOLTYPE_WPSTEMPLATE, templateWpsId);
                    }
                    else
                    {
                        // A typed name gets the extension for its tool. For example, "report" with
                        // ETOOLTYPE_WORD becomes "report.doc". A WPS template uses the name
                        // exactly as typed. For any other tool type the typed name is dropped and
                        // the original file-type string is passed on.
                        if (toolType == ToolTypeUtil.ETOOLTYPE_WPSTEMPLATE)
                        {
                            newFileType = newFileName;
                        }
                        else if (toolType == ToolTypeUtil.ETOOLTYPE_WORD)
                        {
                            newFileType = newFileName + ".doc";
                        }
                        else if (toolType == ToolTypeUtil.ETOOLTYPE_EXCEL)
                        {
                            newFileType = newFileName + ".xls";
                        }
                        else if (toolType == ToolTypeUtil.ETOOLTYPE_PPT)
                        {
                            newFileType = newFileName + ".ppt";
                        }
                        else if (toolType == ToolTypeUtil.ETOOLTYPE_TXT)
                        {
                            newFileType = newFileName + ".txt";
                        }
                        NewFile(toolType, newFileType, toolType == ToolTypeUtil.ETOOLTYPE_WPSTEMPLATE, templateWpsId);
                    }
                }
            }
            else if (dialogType == (int)UITag.DIALOGTYPE_CREATENEWFOLDERDIALOG)
            {
                if (dialogResult == DialogResult.OK)
                {
                    string newFolderName = (string)results[0];
                    object[] parameters = ((object[])results[1]);
                    // NewFolder returns either null or a URL and its parameters, and nothing is
                    // sent when it returns null. The first entry of results[1] is parsed as an
                    // integer, so it must hold digits.
                    string[] request = NewFolder(newFolderName, int.Parse(parameters[0].ToString()), "", "");
                    if (request != null)
                        new NetRequestTask(12, this).Execute(request[0], request[1], true);
                }
            }
            else if (dialogType == (int)UITag.DIALOGTYPE_SAVELABELDIALOG)
            {
                if (dialogResult == DialogResult.OK)
                {
                    string nameLabel = (string)results[0];

                    RequestNewLabel(nameLabel, null);
                }
            }
            else if (dialogType == (int)UITag.DIALOGTYPE_RENAMEFILEDIALOG)
            {
                if (dialogResult == DialogResult.OK)
                {
                    // For the share-view action, results[0] is a string of ids. Every entry whose
                    // Id appears anywhere in it is removed. The loop runs backwards so RemoveAt
                    // does not shift entries that are still to be checked. Because the match is a
                    // substring test, an id that is part of a longer id is removed as well.
                    string fileName = (string)results[0];
                    int action = (int)results[1];
                    if (action == (int)WorkspaceAction.QUERYFILETRASHSHARE)//本系统原始分享视图
                    {
                        for (int i = fileInfoList.Count - 1; i >= 0; i--)
                        {
                            NorsarelFileInfo newFileInfo = fileInfoList[i];
                            if (fileName.IndexOf(newFileInfo.Id) >= 0)
                            {
                                fileInfoList.RemoveAt(i);
                            }
                        }
                        UpdateView();
                    }
                    else if (action == (int)WorkspaceAction.GETANONYMOUSFILETRASHSHARE)//转发视图
                    {
                        UpdateView();
                    }
                    else if (action == (int)WorkspaceAction.RENAMEFILE && (string.Equals(this.currentParentId, (string)results[2]) || (this.currentParentFile != null && string.Equals(this.currentParentFile.Id, (string)results[2]))))
                    {
                        UpdateView();
                    }
                }
            }
            else if (dialogType == (int)UITag.DIALOGTYPE_RENAMEDIALOG)
            {
                if (dialogResult == DialogResult.OK)
                {
                    // selectLength -1 means results[0] is the complete new name. Otherwise
                    // results[0] replaces only the first selectLength characters and the rest of
                    // the original name is kept. For example, "report.doc" with selectLength 6 and
                    // the typed text "summary" becomes "summary.doc". If selectLength is not
                    // shorter than the name, newname stays empty.
                    object[] parameter = (object[])results[1];
                    int action = (int)parameter[0];
                    int selectLength = (int)parameter[1];
                    NorsarelFileInfo newFileInfo = (NorsarelFileInfo)parameter[2];
                    string newname = "";
                    if (selectLength == -1)
                    {
                        newname = (string)results[0];
                    }
                    else
                    {
                        if (selectLength < newFileInfo.FileName.Length)
                        {
                            newname = (string)results[0] + newFileInfo.FileName.Substring(selectLength, newFileInfo.FileName.Length - selectLength);
                        }
                    }

                    // The new name is compared with the trimmed original name. An unchanged name
                    // shows an error and RenameFile is not called.
                    if (newname == newFileInfo.FileName.Trim())
                    {
                        Util.ShowMessageBox("文件名没有做任何修改", ControlExs.MyMessageBoxIcon.Error, Program.UI.MainForm);
                        return;
                    }
                    RenameFile(action, newname, newFileInfo);
                }
            }
            else if (dialogType == (int)UITag.DIALOGTYPE_SENDFILEDIRECTLY)
            {
                if (dialogResult == DialogResult.OK)
                {
                    // Opens the target tree for the ids in selectIds. Its confirmation comes back
                    // to the PERSONALCOLLECTIONDIALOG branch below.
                    SafeFileTreeDialog dialog = new SafeFileTreeDialog(selectIds);
                    dialog.DlgCallback = this;
                    dialog.DialogType = (int)UITag.DIALOGTYPE_PERSONALCOLLECTIONDIALOG;
                    dialog.SetTags(selectIds);
                    dialog.ShowOnScreenCenter(Program.UI.MainForm);
                }
            }
            else if (dialogType == (int)UITag.DIALOGTYPE_PERSONALCOLLECTIONDIALOG)
            {
                if (dialogResult == DialogResult.OK)
                {
                    // Removes the sent entries with the same backward substring match as the
                    // rename branch. The list is then redrawn with UpdateFileListView rather than
                    // UpdateView.
                    string ids = (string)results[0];
                    for (int i = fileInfoList.Count - 1; i >= 0; i--)
                    {
                        NorsarelFileInfo newFileInfo = fileInfoList[i];
                        if (ids.IndexOf(newFileInfo.Id) >= 0)
                        {
                            fileInfoList.RemoveAt(i);
                        }
                    }

                    UpdateFileListView();
                }
            }
            else if (dialogType == (int)UITag.DIALOGTYPE_SHOWMYAPPLY)
            {
                if (dialogResult == DialogResult.OK)
                {
                    Program.UI.MainForm.MainFileManger.SetValue(-1);
                    // Reloads the transfer list sorted by creation time, newest first.
                    RequestFFTList("ctime", "DESC", "", -1, -1, "");
                }
            }
            else if (dialogType == (int)UITag.DIALOGTYPE_DIALOGFORM_FRESH_MYSHARE)
            {
                if (dialogResult == DialogResult.OK)
                {
                    RequestMyLink("shareTime","DESC");//请求分享列表
                }
            }
            else if (dialogType == (int)UITag.DIALOGTYPE_DIALOGFORM_CLOSE_LINK)//分享列表的关闭分享
            {
                if (dialogResult == DialogResult.OK)
                {
                   RequestCloseLink(GetSelectFileIds());
                }
            }
            else if (dialogType == (int)UITag.DIALOGTYPE_DIALOGFROM_BACKUPNEWFILE)//选择自己的系统备份
            {
                if (dialogResult == DialogResult.OK)
                {
                    // Backs up a folder chosen by the user. The folder itself becomes the backup
                    // target, and nothing is copied. The server call runs on the thread that
                    // called this method, and it waits for the reply.
                    string foldPath = (string)results[0];
                    DirectoryInfo dir = new DirectoryInfo(foldPath);
                    if (!dir.Exists)
                    {
                        return;
                    }
                    // The folder name is escaped with Uri.EscapeDataString, so "My Docs" is sent
                    // as "My%20Docs".
                    string url = Program.UI.BasicUrl + "/backup/create?ownerId=" + userInfo.UserId + "&ownerType=9&fileName=" + Uri.EscapeDataString(dir.Name) + "&type=0&parentId=&path=system:root:normal" + Util.GetUserMustIds(userInfo);
                    string response = WebToolkit.GetWebRequest(url, null);
                    // An empty reply does nothing. A reply that is not JSON throws from
                    // JObject.Parse to the caller, because this branch has no catch.
                    if (!string.IsNullOrEmpty(response))
                    {
                        JObject Jsonobject = JObject.Parse(response);
                        var success = Convert.ToBoolean(MobileCloud.Util.GetJsonValue(Jsonobject.Children(), "success"));
                        if (success)
                        {
                            var data = Jsonobject["data"];
                            
                            if (data != null && data is JObject)
                            {
                                var id = ((JObject)data)["id"].ToString();
                                if (!string.IsNullOrEmpty(id))
                                {
                                    CreateNewBackup(id, dir.FullName, dir.Name, true);
                                }
                            }
                        }
                        else
                        {
                            // success false is reported as a probable name clash with an existing
                            // cloud backup folder. This box is shown with no owner form.
                            Util.ShowMessageBox("创建备份失败，可能云端备份区域已经存在同名的文件夹", ControlExs.MyMessageBoxIcon.Error, null);
                        }
                    }
                }
            }
            else if (dialogType == (int)UITag.DIALOGTYPE_FILEEXPIREDIALOG)
            {
                if (dialogResult == DialogResult.OK)
                {
                    Program.IMFormCallback.ActionCallback((int)UITag.IMFormCallback_SW_RESTORE);
                }
            }
            else if (dialogType == (int)UITag.DLG_OPERATOR_MSG_NOTICE)
            {
                if (dialogResult == DialogResult.OK)
                {
                    if (results != null && results.Length > 0)
                    {
                        if (Program.ISVERSION2)
                        {
                            UpdateView();
                        }
                        else
                        {
                            Program.IMFormCallback.ActionCallback((int)UITag.IMFormCallback_SW_RESTORE);
                        }
                    }
                    else
                    {
                        UpdateView();
                    }
                }
            }
            else if (dialogType == (int)UITag.UPDATE_FILE_ATTRIBUTE)
            {
                if (dialogResult == DialogResult.OK)
                {
                    UpdateView();
                }
            }
            else if (dialogType == (int)UITag.DIALOGTYPE_BACKUPNEWFILE)
            {
                if (dialogResult == DialogResult.OK)
                {
                    // Does the same as the BACKUPNEWFILE branch above, except that its error box
                    // is owned by the main form.
                    string foldPath = (string)results[0];
                    DirectoryInfo dir = new DirectoryInfo(foldPath);
                    if (!dir.Exists)
                    {
                        return;
                    }
                    string url = Program.UI.BasicUrl + "/backup/create?ownerId=" + userInfo.UserId + "&ownerType=9&fileName=" + Uri.EscapeDataString(dir.Name) + "&type=0&parentId=&path=system:root:normal" + Util.GetUserMustIds(userInfo);
                    string response = WebToolkit.GetWebRequest(url, null);
                    if (!string.IsNullOrEmpty(response))
                    {
                        JObject Jsonobject = JObject.Parse(response);
                        var success = Convert.ToBoolean(MobileCloud.Util.GetJsonValue(Jsonobject.Children(), "success"));
                        if (success)
                        {
                            var data = Jsonobject["data"];

                            if (data != null && data is JObject)
                            {
                                var id = ((JObject)data)["id"].ToString();
                                if (!string.IsNullOrEmpty(id))
                                {
                                    CreateNewBackup(id, dir.FullName, dir.Name, true);
                                }
                            }
                        }
                        else
                        {
                            Util.ShowMessageBox("创建备份失败，可能云端备份区域已经存在同名的文件夹", ControlExs.MyMessageBoxIcon.Error, Program.UI.MainForm);
                        }
                    }
                }
            }
            else if (dialogType == (int)UITag.DELETERECEIVEDSHARE_MSGBX)
            {
                // results[0] is cast before the result is checked, so the sender must supply it
                // even when the user cancels. The bool is written into the URL as "True" or
                // "False".
                bool includeFile = (bool)results[0];
                if (dialogResult == DialogResult.OK)
                {
                    string url = Program.UI.BasicUrl + "/FFTShare/deleteReceiveFFT?includeFile=" + includeFile + MobileCloud.Util.GetUserMustIds(userInfo);
                    string param = "&fftRelationIds=" + GetSelectFileIds();
                    NetRequestTask task = new NetRequestTask((int)WorkspaceAction.GETFFTLIST_DELETE, this);
                    task.Execute(url, param);
                }
            }
            else if (dialogType == (int)UITag.DIALOGTYPE_SHARELINKDIALOG)
            {
                if (dialogResult == DialogResult.OK)
                {
                    // An empty message ends the chain. Otherwise ShareLinkDialog is opened, and
                    // its answer returns to the DLG_INFO_MSG_NOTICE_SHARELINK branch, which
                    // refreshes the link list.
                    string message = results[0].ToString();
                    bool isShareFile = (bool)results[1];
                    if (message != "")
                    {
                        ShareLinkDialog dlg = new ShareLinkDialog(message, (int)WorkspaceAction.GET_FILE_LINK_INFO4, isShareFile, true);
                        dlg.DlgCallback = this;
                        dlg.DialogType = (int)UITag.DLG_INFO_MSG_NOTICE_SHARELINK;
                        dlg.ShowOnScreenCenter(Program.UI.MainForm);
                    }
                }
            }
            else if (dialogType == (int)UITag.DLG_INFO_MSG_NOTICE_ENCRY)
            {
                if (dialogResult == DialogResult.OK)
                {
                    // Works like the share-link branch, but the answer returns to
                    // DLG_INFO_MSG_NOTICE and the dialog is centered without an owner form.
                    string message = results[0].ToString();
                    bool isShareFile = (bool)results[1];
                    if (message != "")
                    {
                        ShareLinkDialog dlg = new ShareLinkDialog(message, (int)WorkspaceAction.GET_FILE_LINK_INFO4, isShareFile, true);
                        dlg.DlgCallback = this;
                        dlg.DialogType = (int)UITag.DLG_INFO_MSG_NOTICE;
                        dlg.ShowOnScreenCenter();
                    }
                }
            }
            else if (dialogType == (int)UITag.DLG_INFO_MSG_NOTICE)
            {
                if (dialogResult == DialogResult.OK)
                {
                    Util.ShowMessageBox("文件分享成功", ControlExs.MyMessageBoxIcon.Info);
                }
            }
            else if (dialogType == (int)UITag.DLG_INFO_MSG_NOTICE_SHARELINK)
            {
                if (dialogResult == DialogResult.OK)
                {
                    Util.ShowMessageBox("文件分享成功", ControlExs.MyMessageBoxIcon.Info);
                }
                // The share list is reloaded whatever the user chose, so a closed dialog still
                // shows the current links.
                RequestMyLink("shareTime", "DESC");
            }
            else if (dialogType == (int)UITag.DLG_SEND_FFT_FILE)
            {
                if (dialogResult == DialogResult.OK)
                {
                    SendFFTFileDlg dlg = null;
                    // Send types 0 and 1 expect results[0] to be a single string and use the
                    // literal 32. Any other send type expects a List<string>. The dialog is modal
                    // and reports back to DLG_SEND_FFT_FILE_RESULT.
                    int sendType = (int)results[2];
                    if (sendType == 0 ||sendType ==1)
                    {
                        dlg = new SendFFTFileDlg((string)results[0], (FTPInfo)results[1], sendType, 32);
                    }
                    else
                    {
                        dlg = new SendFFTFileDlg((List<string>)results[0], (FTPInfo)results[1], sendType);
                    }
                    dlg.DlgCallback = this;
                    dlg.DialogType = (int)UITag.DLG_SEND_FFT_FILE_RESULT;
                    dlg.StartPosition = FormStartPosition.CenterScreen;
                    dlg.ShowDialog(Program.UI.MainForm);
                }
            }
            else if (dialogType == (int)UITag.DLG_SEND_NET_FILE)
            {
                if (dialogResult == DialogResult.OK)
                {
                    sendFtpFileDlg dlg = null;
                    // Works like the FFT send branch above, but uses the literal 31 and a modeless
                    // dialog with no owner. Its result returns to DLG_SEND_NET_FILE_RESULT.
                    int sendType = (int)results[2];
                    if (sendType == 0 || sendType == 1)
                    {
                        dlg = new sendFtpFileDlg((string)results[0], (FTPInfo)results[1], sendType, 31);
                    }
                    else
                    {
                        dlg = new sendFtpFileDlg((List<string>)results[0], (FTPInfo)results[1], sendType);
                    }
                    dlg.DlgCallback = this;
                    dlg.DialogType = (int)UITag.DLG_SEND_NET_FILE_RESULT;
                    dlg.ShowOnScreenCenter(null);
                }
            }
            else if (dialogType == (int)UITag.DLG_SEND_NET_FILE_RESULT)
            {
                if (dialogResult == DialogResult.OK)
                {
                    Util.ShowMessageBox("文件发送成功", ControlExs.MyMessageBoxIcon.Info);
                }
                else if(dialogResult == DialogResult.No)
                {
                    // A No result reopens the FTP settings, pre-filled from the FTPInfo in
                    // results[0]. Those settings return to DLG_FTP_SET_RESULT, which sends again
                    // and routes back here, so the user can retry until the send succeeds or is
                    // abandoned. UpdateView runs for every result.
                    FTPInfo Ftpinfo = (FTPInfo)results[0];
                    ftpSetDialog tepSetdialog = new ftpSetDialog(true);
                    tepSetdialog.SetInitData(Ftpinfo);
                    tepSetdialog.DlgCallback = this;
                    tepSetdialog.DialogType = (int)UITag.DLG_FTP_SET_RESULT;
                    tepSetdialog.SetTags(34);
                    tepSetdialog.ShowOnScreenCenter(Program.UI.MainForm);
                }
                UpdateView();
            }
            else if (dialogType == (int)UITag.DLG_SEND_FFT_FILE_RESULT)
            {
                if (dialogResult == DialogResult.OK)
                {
                    Util.ShowMessageBox("文件发送成功", ControlExs.MyMessageBoxIcon.Info);
                }
                UpdateView();
            }
            else if (dialogType == (int)UITag.DLG_FTP_SET_RESULT)
            {
                if (dialogResult == DialogResult.OK)
                {
                    
                    // results[1] is the settings dialog itself. Only its five link settings are
                    // copied into a new FTPInfo, and its other fields keep their defaults. The
                    // selected ids are then sent with type 0 and the literal 34.
                    ftpSetDialog dlg = (ftpSetDialog)results[1];
                    FTPInfo ftpinfo = new FTPInfo();
                    ftpinfo.Readcount = dlg.Readcount;
                    ftpinfo.Readdate = dlg.Readdate;
                    ftpinfo.Uploadpawd = dlg.Uploadpawd;
                    ftpinfo.Uploaddate = dlg.Uploaddate;
                    ftpinfo.LinkType = dlg.LinkType;
                    SendFFTFileDlg dlgOpen = new SendFFTFileDlg(this.GetSelectFileIds(), ftpinfo, 0, 34);
                    dlgOpen.DlgCallback = this;
                    dlgOpen.DialogType = (int)UITag.DLG_SEND_NET_FILE_RESULT;
                    dlgOpen.StartPosition = FormStartPosition.CenterScreen;
                    dlgOpen.ShowDialog(Program.UI.MainForm);
                }
            }
            else if (dialogType == (int)UITag.DLG_FFT_FILE_SAVE)
            {
                if (dialogResult == DialogResult.OK)
                {
                    Util.ShowMessageBox("文件另存成功", ControlExs.MyMessageBoxIcon.Info);
                }
                else if (dialogResult == DialogResult.Cancel)
                {
                    // On Cancel, the save dialog puts its error text in results[0].
                    Util.ShowMessageBox((string)results[0], ControlExs.MyMessageBoxIcon.Error);
                }
                UpdateView();
            }
            else if (dialogType == (int)UITag.DLG_FFT_FILE_DOWN)
            {
                if (dialogResult == DialogResult.OK)
                {
                    Util.ShowMessageBox("文件下载成功", ControlExs.MyMessageBoxIcon.Info);
                }
            }
            else if (dialogType == (int)UITag.DLG_FFT_FILE_FORWARD)
            {
                if (dialogResult == DialogResult.OK)
                {
                    Util.ShowMessageBox("文件转发成功", ControlExs.MyMessageBoxIcon.Info);
                }
                UpdateView();
            }
            else if (dialogType == (int)UITag.DLG_FTP_SHOW_LIST)
            {
                // Runs for every result, not only OK. The password is kept in the passwd field and
                // checked against fftOutlinkId. The reply arrives through the norsarel_FTP_URL
                // action.
                passwd = (string)results[0];
                string url = Program.UI.BasicUrl + "/FFTShare/checkUploadPassWd?outerLinkId=" + fftOutlinkId + "&passWd=" + passwd + Util.GetUserMustIds(userInfo);
                NetRequestTask task = new NetRequestTask((int)WorkspaceAction.norsarel_FTP_URL, this, null);
                task.Execute(url);
            }
            else if (dialogType == (int)UITag.DLG_FTP_SHOW_LIST_RESULT)
            {
                if (dialogResult == DialogResult.OK)
                {
                    // results[0] is the file picked from the FTP list. The save dialog's outcome
                    // returns to DLG_FFT_FILE_SAVE.
                    NorsarelFileInfo outFile = results[0] as NorsarelFileInfo;
                    FileSaveDialog dlgOpen = new FileSaveDialog(outFile);
                    dlgOpen.DlgCallback = this;
                    dlgOpen.DialogType = (int)UITag.DLG_FFT_FILE_SAVE;
                    dlgOpen.ShowOnScreenCenter(Program.UI.MainForm);
                }
            }
            else if (dialogType == (int)UITag.DIALOGTYPE_FILESYNCCENTERDIALOG)
            {
                if (dialogResult == DialogResult.OK)
                {
                    // results[0] must be the user id as a string. A value that is not a string
                    // becomes null through the as cast.
                    string userId = results[0] as string;
                    SyncHistoryDlg dlg = new SyncHistoryDlg(userId, true, true);//传true是想要从servr获取备份列表，带入mainform窗口
                    dlg.ShowOnScreenCenter(Program.UI.MainForm);
                }
            }
            
        }

        #endregion

        /// <summary>
        /// 共享文件排序：未共享的在前，已共享的其次，其他的在后
        /// </summary>
        private void SortShareFile()
        {
            // Sorts the entries into three buckets and then rebuilds fileInfoList in the order
            // top, shared, other. Null entries are dropped. Duplicates are skipped by the Contains
            // checks, except on the Insert path.
            List<NorsarelFileInfo> sharedList = new List<NorsarelFileInfo>();
            List<NorsarelFileInfo> otherList = new List<NorsarelFileInfo>();
            List<NorsarelFileInfo> topList = new List<NorsarelFileInfo>();
            for (int i = 0; i < fileInfoList.Count; i++)
            {
                NorsarelFileInfo file = fileInfoList[i];
                if (file == null)
                {
                    continue;
                }
                // otherType 0 marks the user's own files. These go to top when
                // fileSharePermissionViews is empty or "[]", and to shared otherwise.
                bool isOwnFile = file.GetIntValueOfJson("otherType") == 0;
                if (isOwnFile)
                {
                    string permissions = file.GetStringValueOfJson("fileSharePermissionViews");
                    if (string.IsNullOrEmpty(permissions) || string.Equals("[]", permissions))
                    {
                        if (!topList.Contains(file))
                        {
                            topList.Add(file);
                        }
                    }
                    else if (!sharedList.Contains(file))
                    {
                        sharedList.Add(file);
                    }
                }
                else
                {
                    int useType = file.GetIntValueOfJson("useType");
                    // A file that is not the user's own and has useType 1 is inserted at the front
                    // of top. Such files end up in reverse order and ahead of the user's unshared
                    // files. For example, A (own, unshared), then B and C (useType 1), gives C, B,
                    // A.
                    if (useType == 1)
                    {
                        topList.Insert(0, file);
                    }
                    else if (!otherList.Contains(file))
                    {
                        otherList.Add(file);
                    }
                }
            }
            fileInfoList.Clear();
            fileInfoList.AddRange(topList);
            fileInfoList.AddRange(sharedList);
            fileInfoList.AddRange(otherList);
        }

        /// <summary>
        /// 缓存文件夹的标识，取父ID或ID的后8位
        /// </summary>
        public static string CacheFoldId(NorsarelFileInfo file)
        {
            // Returns the last 8 characters of ParentId, or of Id when ParentId is shorter or
            // empty. For example, ParentId "abc123456789" gives "23456789". Files in the same
            // folder therefore share one key. When both ids are shorter than 8 characters, the
            // fixed name "cachefold" is returned.
            if (!string.IsNullOrEmpty(file.ParentId) && file.ParentId.Length >= 8)
            {
                return file.ParentId.Substring(file.ParentId.Length - 8, 8);
            }
            if (!string.IsNullOrEmpty(file.Id) && file.Id.Length >= 8)
            {
                return file.Id.Substring(file.Id.Length - 8, 8);
            }
            return "cachefold";
        }

        /// <summary>
        /// Searches the visible list items rather than fileInfoList; returns null if no item
        /// matches, and a Tag that is not a NorsarelFileInfo throws here.
        /// </summary>
        public NorsarelFileInfo FindNorsarelFileInfoById(string id)
        {
            for (int i = 0; i < fileListView.Items.Count; i++)
            {
                NorsarelFileInfo file = fileListView.Items[i].Tag as NorsarelFileInfo;
                // string.Equals is an ordinal, case-sensitive comparison, and the first matching
                // item wins.
                if (string.Equals(id, file.Id))
                {
                    return file;
                }
            }
            return null;
        }

        /// <summary>
        /// Sets IconType to -1 on the file behind every list item, selected or not. A Tag that is
        /// not a NorsarelFileInfo makes file null, and setting IconType on it throws.
        /// </summary>
        public void ClearItemIcon()
        {
            for (int i = 0; i < fileListView.Items.Count; i++)
            {
                NorsarelFileInfo file = fileListView.Items[i].Tag as NorsarelFileInfo;
                file.IconType = -1;
            }
        }
    }
}
