/*
 * Drives a two-page dialog that binds a local folder to a cloud share folder and records the
 * binding as a sync configuration. The createType set by the constructor decides the route.
 * Dropping a folder, or loading with a given path, first asks the server to create a share, and
 * NetCallback stores the reply and moves to the path page. For the cloud-to-local types 1 and 6,
 * the user picks a target folder instead. Confirming runs CreateNewSync, which validates the
 * folder and may create it or ask to merge, then CreateNewSync1, which writes the sync record,
 * clears the per-user cloud table and may rename the folder to its lock path. Cancel and back send
 * a CANCLE_CREATE delete for a share created earlier, and the fields password, syncFoldInfo and
 * shareFileInfo carry state between these steps.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Windows.Forms;
using MobileCloud.Dialog;
using MobileCloud.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using GalroFen.Dialog;
using ControlExs;
using ControlExs.ControlExs.Controls.MessageBox;

namespace MobileCloud
{
    public partial class CreateSyncDialog : BasicDialog, INetCallback, IDialogCallback, IMsgboxCallback
    {
        /// <summary>
        /// Dialog type given to SetPasswordDlg and matched in DialogCallback, so only that dialog's
        /// result sets the password.
        /// </summary>
        private const int DLG_LOCK_SYNCHRONIZATION = 11;

        /// <summary>
        /// Plain password from the password dialog. It stays empty until DialogCallback receives
        /// OK, and the sync record stores only its MD5 hash.
        /// </summary>
        private string password = "";
        /// <summary>
        /// Target path for the rename when locking. CreateNewSync1 computes it only when the
        /// folder's full name contains no ".{"; otherwise the previous value, initially empty, is
        /// kept.
        /// </summary>
        private string lockLocalPath = "";
        /// <summary>
        /// Sync record built up across the steps. LocalFoldPath is set by a drop, by Load or by the
        /// folder picker; the other fields are filled in CreateNewSync1 just before insertion.
        /// </summary>
        private SyncFoldInfo syncFoldInfo = new SyncFoldInfo();
        /// <summary>
        /// Cloud share the local folder is tied to. It is either passed in by the caller or built
        /// from the server reply in NetCallback, and CreateNewSync1 reads its "fileId" as the cloud
        /// folder id.
        /// </summary>
        private NorsarelFileInfo shareFileInfo;
        public NorsarelFileInfo ShareFileInfo
        {
            get { return shareFileInfo; }
            set { shareFileInfo = value; }
        }

        /// <summary>
        /// Mode switch read by almost every handler. 0 drops a folder to create a share. 1 and 6
        /// pick a local folder for an existing share, and 6 also replaces an old sync. 2 and 3
        /// create a share for a given path on load, and 3 shows an invite button. 4 creates a
        /// department share on load. 5 takes a dropped folder without creating a share.
        /// </summary>
        private int createType;

        /// <summary>
        /// Path given to the string constructor; CreateSyncDialog_Load checks it and uses it.
        /// </summary>
        private string syncPath;

        private IActionCallback actionCallback;

        /// <summary>
        /// Sync being replaced in mode 6. Its record and cloud table are deleted in CreateNewSync1
        /// before the new record is inserted; when null, that removal is skipped.
        /// </summary>
        private SyncFoldInfo oldSyncFold;
        public SyncFoldInfo OldSyncFold
        {
            get { return oldSyncFold; }
            set { oldSyncFold = value; }
        }

        /// <summary>
        /// Mode 0 starts on the drop page with the create button hidden, and a dropped folder
        /// triggers share creation.
        /// </summary>
        public CreateSyncDialog(IActionCallback actionCallback)
        {
            InitializeComponent();
            Text = "创建新同步";
            btnSelect.Visible = false;
            createType = 0;
            this.actionCallback = actionCallback;
        }

        /// <summary>
        /// Mode 1 jumps straight to the path page, where the user picks the local folder for the
        /// given share. No back step is offered.
        /// </summary>
        public CreateSyncDialog(NorsarelFileInfo shareFileInfo)
        {
            InitializeComponent();
            Text = "创建新同步";
            // 云端备份到本地
            skinTabControl.SelectedIndex = 1;
            textBoxLocalPath.Enabled = true;
            btnSelect.Visible = true;
            btnOk.Visible = true;
            this.shareFileInfo = shareFileInfo;
            btnPreStep.Visible = false;
            label3.Text = "选择本地同步目录";
            createType = 1;

        }

        /// <summary>
        /// Re-setup constructor. Mode 6 behaves like mode 1 but shows the back button, which
        /// returns Retry; any other mode stays on the drop page with a different background image.
        /// </summary>
        public CreateSyncDialog(NorsarelFileInfo shareFileInfo, int createType)
        {
            InitializeComponent();
            Text = "重新设置同步";
            this.shareFileInfo = shareFileInfo;
            this.createType = createType;
            if (createType == 6)
            {
                // 云端备份到本地
                skinTabControl.SelectedIndex = 1;
                textBoxLocalPath.Enabled = true;
                btnSelect.Visible = true;
                btnOk.Visible = true;
                this.shareFileInfo = shareFileInfo;
                btnPreStep.Visible = true;
                label3.Text = "选择本地同步目录";
            }
            else
            {
                btnSelect.Visible = false;
                btnPreStep.Visible = true;
                tabPage1.BackgroundImage = Properties.Resources.resetSync;
            }
        }

        /// <summary>
        /// The path is fixed and shown read-only on the path page. The select button is relabelled
        /// to invite others and is shown only in mode 3, and share creation waits until Load.
        /// </summary>
        public CreateSyncDialog(String syncPath, int createType)
        {
            InitializeComponent();
            Text = "创建新同步";
            skinTabControl.SelectedIndex = 1;
            textBoxLocalPath.Enabled = false;
            textBoxLocalPath.Text = syncPath;
            this.syncPath = textBoxLocalPath.Text.ToString();
            btnSelect.Visible = createType == 3;
            btnSelect.Text = "邀请他人";
            btnOk.Visible = true;
            btnPreStep.Visible = false;

            label3.Text = "同步目录";
            this.createType = createType;
        }

        /// <summary>
        /// System paths are refused first. Then the lock box is ticked and the password dialog
        /// opens. TopMost is turned off while that dialog is up, and the old value travels as a tag
        /// so DialogCallback can restore it.
        /// </summary>
        private void setVisitPwd_Click(object sender, EventArgs e)
        {
            if (IsSystemPath(textBoxLocalPath.Text))
            {
                return;
            }
            checkLockPath.Checked = true;
            bool isTopMost = this.TopMost;
            this.TopMost = false;
            SetPasswordDlg dlg = new SetPasswordDlg();
            dlg.DlgCallback = this;
            dlg.DialogType = DLG_LOCK_SYNCHRONIZATION;
            dlg.SetTags(isTopMost);
            dlg.ShowOnScreenCenter(this);
        }

        /// <summary>
        /// Requires a path, plus a password when locking was chosen. Checks on the folder itself
        /// happen in CreateNewSync.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(textBoxLocalPath.Text))
            {
                Util.ShowMessageBox("请选择本地同步目录", MyMessageBoxIcon.Warning, this);
                return;
            }
            if (checkLockPath.Checked && string.IsNullOrEmpty(password))
            {
                Util.ShowMessageBox("请设置锁定密码", MyMessageBoxIcon.Warning, this);
                return;
            }
            // 先进行路劲的修改
            CreateNewSync();
        }

        /// <summary>
        /// In modes 0, 2 and 3 this dialog created a share on the server, so cancelling sends a
        /// delete request. DialogResult is set to Cancel before the request so that NetCallback's
        /// CANCLE_CREATE branch closes the dialog (with OK) instead of returning to the drop page.
        /// Other modes, or a missing share, close at once.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // 先删除掉共享信息
            if (createType == 0 || createType == 2 || createType == 3)
            {
                // 先删除掉共享信息
                if (shareFileInfo != null)
                {
                    // The query is the share id followed by the user ids appended by
                    // Util.GetUserMustIds.
                    string url = Program.UI.BasicUrl
                        + "/fileShare/deleteFileShare?shareIds=" + shareFileInfo.Id + Util.GetUserMustIds(Program.MainController.UserInfo);

                    if (!string.IsNullOrEmpty(url))
                    {
                        NetRequestTask task = new NetRequestTask((int)SyncRequestType.CANCLE_CREATE, this, null);
                        DialogResult = DialogResult.Cancel;
                        task.Execute(url);
                    }
                }
                else
                {
                    DialogResult = DialogResult.Cancel;
                    Close();
                }
            }
            else
            {
                DialogResult = DialogResult.Cancel;
                Close();
            }
        }

        // 判断是否是系统路径
        private bool IsSystemPath(String path)
        {
            // Compares the upper-cased path, so "d:\\" becomes "D:\\" and matches while "D:\\work"
            // does not. Returns true and shows a warning for drive roots C: to G:, with or without
            // a trailing backslash, and for paths ending in the listed desktop names; callers may
            // add a second message of their own.
            path = path.ToUpper();
            if (path.Equals("C:")
                || path.Equals("C:\\")
                || path.Equals("D:")
                 || path.Equals("D:\\")
                  || path.Equals("E:")
                   || path.Equals("E:\\")
                    || path.Equals("F:")
                     || path.Equals("F:\\")
                      || path.Equals("G:")
                       || path.Equals("G:\\")
                        || path.EndsWith("桌面")
                         || path.EndsWith("Desktop")
                          || path.EndsWith("Desktop\\")
                           || path.EndsWith("DESKTOP")
                            || path.EndsWith("DESKTOP\\"))
            {
                Util.ShowMessageBox("抱歉，目前不支持对系统目录的文件同步或备份,请重新选择文件夹。", MyMessageBoxIcon.Warning, this);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Prompt for choosing a folder to sync.
        /// </summary>
        private void radioFileSync_CheckedChanged(object sender, EventArgs e)
        {
            label3.Text = "选择本地同步目录";
        }

        /// <summary>
        /// Prompt for choosing a folder to back up.
        /// </summary>
        private void radioFileBackup_CheckedChanged(object sender, EventArgs e)
        {
            label3.Text = "请选择需要备份的本地目录";
        }

        //创建新的同步
        private void CreateNewSync()
        {
            // The text box wins whenever it differs from the stored path, so an edited path
            // overrides one set by a drop or the picker.
            if (string.IsNullOrEmpty(syncFoldInfo.LocalFoldPath) || !String.Equals(syncFoldInfo.LocalFoldPath, textBoxLocalPath.Text))
            {
                syncFoldInfo.LocalFoldPath = textBoxLocalPath.Text;
            }
            // A folder whose name already ends with the suffix used for lock paths is refused.
            if (syncFoldInfo.LocalFoldPath.EndsWith(".{2559a1f2-21d7-11d4-bdaf-00c04f60b9f0}"))
            {
                Util.ShowMessageBox("该文件夹是加密文件夹，无法创建同步", MyMessageBoxIcon.Warning, this);
                return;
            }
            // The parent must exist and its full name must appear in the path. "C:\\a\\b" passes
            // with parent "C:\\a", while a drive root, which has no parent, is rejected.
            DirectoryInfo dir = new DirectoryInfo(syncFoldInfo.LocalFoldPath);
            if (dir.Parent == null || !dir.Parent.Exists || syncFoldInfo.LocalFoldPath.IndexOf(dir.Parent.FullName) < 0)
            {
                Util.ShowMessageBox("请选择有效的同步路径", MyMessageBoxIcon.Warning, this);
                return;
            }
            else
            {

                // A missing folder is created, and any error while creating it aborts with a
                // message.
                if (!dir.Exists)
                {
                    try
                    {
                        Directory.CreateDirectory(syncFoldInfo.LocalFoldPath);
                    }
                    catch (Exception)
                    {
                        Util.ShowMessageBox("本地文件夹创建失败，无法创建同步", MyMessageBoxIcon.Warning, this);
                        return;
                    }
                }
                else
                {
                    // In cloud-to-local modes 1 and 6, a non-empty folder needs confirmation. This
                    // method returns, and MsgboxCallback then continues with CreateNewSync1 on OK
                    // or reopens the folder picker otherwise.
                    if ((createType == 1 || createType == 6) && (dir.GetFiles() != null && dir.GetFiles().Length > 0
                        || dir.GetDirectories() != null && dir.GetDirectories().Length > 0))
                    {
                        string msgText = "所选择的本地目录内包含文件,若将云端文件夹同步到该路径，这两个文件夹内的文件将被合并，确定要合并吗?";
                        MyMessageBox.Show(this, msgText, "文件合并", MyMessageBoxIcon.Question, MyMessageBoxButtons.OKCancel, this, (int)IMsgboxCallbackType.FOLDER_MERGE);
                        return;
                    }
                }
            }
            // Reached for a newly created folder, an empty one, or any folder outside modes 1 and
            // 6.
            CreateNewSync1();
        }

        /// <summary>
        /// Writes the sync record and finishes the dialog, and the order matters. The nesting check
        /// runs first, and the old mode-6 sync is removed before the insert. The new cloud table is
        /// cleared after the insert, and the lock rename comes last so a failed rename can roll
        /// back the new record.
        /// </summary>
        private void CreateNewSync1()
        {
            DirectoryInfo dir = new DirectoryInfo(syncFoldInfo.LocalFoldPath);
            // Rejects a path whose parent already has a sync, as the message says.
            if (!Program.MainController.SyncFileModel.CheckPathValidForSync(textBoxLocalPath.Text))
            {
                Util.ShowMessageBox("父目录已创建过同步，暂不支持同步嵌套！", MyMessageBoxIcon.Warning, this);
                return;
            }

            syncFoldInfo.UserId = Program.MainController.UserInfo.UserId;
            syncFoldInfo.SyncType = 0;
            // Locking applies only when the box is ticked and a password was set. The stored
            // password is its MD5 hash, or empty when unlocked.
            syncFoldInfo.IsLock = !string.IsNullOrEmpty(password) && checkLockPath.Checked;
            syncFoldInfo.LockPassword = syncFoldInfo.IsLock ? Util.GetMd5Hash(password) : "";
            // The cloud path is a fixed folder name plus the local folder's name, so
            // "D:\\docs\\plan" gives "共享同步\\plan".
            syncFoldInfo.CloudFoldPath = "共享同步\\" + dir.Name;
            syncFoldInfo.CloudFoldId = shareFileInfo.GetStringValueOfJson("fileId");
            syncFoldInfo.MachineId = Util.getMachineId();

            // The lock path is the folder's own path with the suffix appended. A root parent
            // already ends in a backslash, so none is added there: "D:\\plan" and "D:\\docs\\plan"
            // each simply gain the suffix.
            if (dir.FullName.LastIndexOf(".{") == -1)
            {
                if (!dir.Root.FullName.Equals(dir.Parent.FullName))
                {
                    lockLocalPath = dir.Parent.FullName + "\\" + dir.Name + ".{2559a1f2-21d7-11d4-bdaf-00c04f60b9f0}";
                }
                else
                {
                    lockLocalPath = dir.Parent.FullName + dir.Name + ".{2559a1f2-21d7-11d4-bdaf-00c04f60b9f0}";
                }
            }
            syncFoldInfo.LockLocalPath = lockLocalPath;

            // 重新设置同步 删除旧的同步设置
            if (createType == 6 && oldSyncFold != null)
            {
                // 删除旧的配置
                FileSyncUtil.DeleteSyncFoldById(oldSyncFold.Id);

                // 删除旧的同步表 生成表名前先解析OID(生成一个6位的字符串)
                string oid = Util.GetMd5Hash(Program.MainController.UserInfo.UserId);
                // The table-name suffix is the MD5 of the user id cut to its last 6 characters, so
                // a 32-character hash keeps characters 27 to 32. When hashing yields empty, the
                // raw user id is used instead.
                if (string.IsNullOrEmpty(oid))
                {
                    oid = Program.MainController.UserInfo.UserId;
                }
                else if (oid.Length > 6)
                {
                    oid = oid.Substring(oid.Length - 6, 6);
                }
                // The old table is "s" plus the old cloud folder id plus the suffix, and it is
                // dropped.
                string oldTableName = "s" + oldSyncFold.CloudFoldId + oid;
                SyncFoldUnit.SqlDeleteTable(oldTableName);
            }
            string newSyncid;
            // 插入设定的配置
            bool isInsert = FileSyncUtil.InsertSyncInfo(syncFoldInfo, out newSyncid);
            // A failed insert returns silently and leaves the dialog open; in mode 6 the old sync
            // has already been removed by this point.
            if (!isInsert)
            {
                return;
            }

            // Builds the same 6-character suffix for the new cloud folder, whose table is then
            // cleared so the sync starts from an empty table.
            string myOid = Util.GetMd5Hash(Program.MainController.UserInfo.UserId);
            if (string.IsNullOrEmpty(myOid))
            {
                myOid = Program.MainController.UserInfo.UserId;
            }
            else if (myOid.Length > 6)
            {
                myOid = myOid.Substring(myOid.Length - 6, 6);
            }
            // 新存储的云端表
            string tableName = "s" + syncFoldInfo.CloudFoldId + myOid;
            SyncFoldUnit.SqlDeleteTable(tableName);

            // Locking renames the folder to lockLocalPath. If the move throws, the new record is
            // deleted. Except in modes 1 and 6, where the share was passed in, the share this
            // dialog created is also deleted on the server with a synchronous request.
            if (syncFoldInfo.IsLock)
            {
                try
                {
                    dir.MoveTo(lockLocalPath);
                }
                catch (Exception)
                {
                    // 加密目录修改失败 清楚刚才的设定
                    FileSyncUtil.DeleteSyncFoldById(newSyncid);

                    // 删除共享中心的文件
                    string fileShareId = shareFileInfo.Id;
                    //先删除掉共享信息
                    string url = Program.UI.BasicUrl
                            + "/fileShare/deleteFileShare?shareIds="
                            + fileShareId + Util.GetUserMustIds(Program.MainController.UserInfo);
                    if (createType != 1 && createType != 6)
                    {
                        WebToolkit.GetWebRequest(url, null);
                    }
                    Util.ShowMessageBox("抱歉，由于无法加密文件夹导致同步设置失败", MyMessageBoxIcon.Warning, this);
                    return;
                }
            }

            //修改同步文件夹缓存
            Program.IMFormCallback.ActionCallback((int)IMFormCallbackType.MODIFY_SYNC_FOLDER);

            // The dialog closes first and then tells the owner, with OK.
            DialogResult = DialogResult.OK;
            Close();
            if (DlgCallback != null)
            {
                DlgCallback.DialogCallback(DialogType, DialogResult.OK);
            }
        }

        /// <summary>
        /// Only file drops are accepted, and the Move effect allows the drop.
        /// </summary>
        private void tabPage1_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Move;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Accepts exactly one dropped folder that is neither a system path nor lock-suffixed. Mode
        /// 5 only fills the path page. Other modes ask the server for a share named after the
        /// folder, and in mode 0 NetCallback moves to the path page when the reply arrives.
        /// </summary>
        private void tabPage1_DragDrop(object sender, DragEventArgs e)
        {
            String[] strs = (String[])e.Data.GetData(DataFormats.FileDrop, true);
            if (strs.Length > 1)
            {
                Util.ShowMessageBox("请选择一个文件夹进行同步", MyMessageBoxIcon.Warning, this);
                return;
            }
            string path = strs[0];
            if (!Util.isDirectory(path))
            {
                Util.ShowMessageBox("请选择文件夹进行同步", MyMessageBoxIcon.Warning, this);
                return;
            }
            if (IsSystemPath(path))
            {
                Util.ShowMessageBox("暂不支持系统路径的同步", MyMessageBoxIcon.Warning, this);
                return;
            }
            if (path.EndsWith(".{2559a1f2-21d7-11d4-bdaf-00c04f60b9f0}"))
            {
                Util.ShowMessageBox("该文件夹是加密文件夹，无法创建同步", MyMessageBoxIcon.Warning, this);
                return;
            }
            if (createType == 5)
            {
                skinTabControl.SelectedIndex = 1;
                syncFoldInfo.LocalFoldPath = path;
                textBoxLocalPath.Text = syncFoldInfo.LocalFoldPath;
                textBoxLocalPath.Enabled = false;
                btnOk.Visible = true;
                btnPreStep.Visible = true;
            }
            else
            {
                syncFoldInfo.LocalFoldPath = path;
                DirectoryInfo dirInfo = new DirectoryInfo(path);
                CreateSyncFileShare(dirInfo.Name);
            }
        }

        /// <summary>
        /// 创建同步文件夹时，点击返回按钮处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPreStep_Click(object sender, EventArgs e)
        {
            // Mode 5 steps back from the path page to the drop page, and from the drop page closes
            // with Retry. Mode 6 closes with Retry at once. Other modes delete the created share
            // and show the drop page; the CANCLE_CREATE reply then clears the path in mode 0 and
            // closes with OK in the rest.
            if (createType == 5)
            {
                if (skinTabControl.SelectedIndex == 1)
                {
                    skinTabControl.SelectedIndex = 0;
                    textBoxLocalPath.Text = "";
                    btnOk.Visible = false;
                }
                else if (skinTabControl.SelectedIndex == 0)
                {
                    this.DialogResult = DialogResult.Retry;
                    this.Close();
                    if (DlgCallback != null)
                    {
                        DlgCallback.DialogCallback(DialogType, DialogResult.Retry);
                    }
                }
            }
            else if (createType == 6)
            {
                this.DialogResult = DialogResult.Retry;
                this.Close();
                if (DlgCallback != null)
                {
                    DlgCallback.DialogCallback(DialogType, DialogResult.Retry);
                }
            }
            else
            {
                String url = Program.UI.BasicUrl
                    + "/fileShare/deleteFileShare?shareIds=" + shareFileInfo.Id + Util.GetUserMustIds(Program.MainController.UserInfo);

                if (!string.IsNullOrEmpty(url))
                {
                    NetRequestTask task = new NetRequestTask((int)SyncRequestType.CANCLE_CREATE, this, null);
                    task.Execute(url);
                }
                skinTabControl.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Asks the server for a new sync share named after the folder, with no recipients. The
        /// reply is handled later in NetCallback as CREATE_SYNC_SHARE.
        /// </summary>
        private void CreateSyncFileShare(string fileName)
        {
            string targetUrl = Program.UI.BasicUrl + "/fileShare/createSyncFileShare?fileName=" + Util.UrlEncodeUTF8(fileName)
                + "&fileShares=[]" + Util.GetUserMustIds(Program.MainController.UserInfo) + "&sourcePath=共享中心";

            NetRequestTask createDirRequest = new NetRequestTask((int)SyncRequestType.CREATE_SYNC_SHARE, this, null);
            createDirRequest.Execute(targetUrl);
        }

        /// <summary>
        /// Fetches the department user list synchronously and keeps each object's "userId". Any
        /// parse error leaves the list empty, so the share is then created with "[]". The reply is
        /// handled as CREATE_DEPT_SHARE.
        /// </summary>
        private void CreateDepartmentShare(string fileName)
        {
            string url = Program.UI.BasicUrl + "/userManage/userListOfDepartment?isRemoveOwn=true" + Util.GetUserMustIds(Program.MainController.UserInfo);
            string jsonStr = WebToolkit.GetWebRequest(url, null);
            List<String> deptIds = new List<String>();
            if (!String.IsNullOrEmpty(jsonStr))
            {
                try
                {
                    JObject json = JObject.Parse(jsonStr);
                    bool success = Convert.ToBoolean(Util.GetJsonValue(json.Children(), "success"));

                    if (success)
                    {
                        JToken data = json["data"];
                        if (data != null && (data is JArray))
                        {
                            JArray dataArray = (JArray)data;
                            foreach (JToken item in dataArray.Children())
                            {
                                if ((item is JObject) || ((JProperty)item).Value is JObject)
                                {
                                    JObject customer = (JObject)item;
                                    String userId = Util.objToString(customer["userId"]);
                                    deptIds.Add(userId);
                                }
                            }
                        }
                    }
                }
                catch
                { }
            }

            String fileShareStr = "[]";
            if (deptIds.Count > 0)
            {
                FileShare[] shares = new FileShare[deptIds.Count];
                for (int i = 0; i < deptIds.Count; i++)
                {
                    FileShare share = new FileShare();
                    share.type = "0";
                    share.targetId = deptIds[i];
                    share.relationId = "";
                    share.siteId = "";
                    share.permission = "11001";
                    shares[i] = share;
                }
                // Each user becomes one entry with type "0" and permission "11001", so two users
                // give a two-object JSON array.
                fileShareStr = JsonConvert.SerializeObject(shares);
            }

            url = Program.UI.BasicUrl + "/fileShare/createObjFileShare?fileName=" + Util.UrlEncodeUTF8(fileName) + Util.GetUserMustIds(Program.MainController.UserInfo);
            string shareData = "&fileShares=" + fileShareStr;
            NetRequestTask createDirRequest = new NetRequestTask((int)SyncRequestType.CREATE_DEPT_SHARE, this, null);
            // The share list goes as the second argument to Execute, apart from the URL.
            createDirRequest.Execute(url, shareData);
        }

        /// <summary>
        /// One reply handler for all three request types. A "success" of false shows a message and
        /// closes with Cancel whatever the request was, with its own wording for "部门共享已创建". A parse
        /// error shows a generic failure but leaves the dialog open. A successful create replaces
        /// shareFileInfo with the returned "data" object and its "id".
        /// </summary>
        public void NetCallback(int requestType, params object[] param)
        {
            try
            {
                string resultStr = param[0] as string;

                JObject json = JObject.Parse(resultStr);
                bool result = Convert.ToBoolean(Util.GetJsonValue(json.Children(), "success"));
                string desc = Util.GetJsonValue(json.Children(), "msg");
                
                if (!result)
                {
                    if (string.Equals(desc, "部门共享已创建"))
                    {
                        Util.ShowMessageBox("您所在的部门已创建过部门共享文件夹，无法再次创建", MyMessageBoxIcon.Warning, this);
                    }
                    else
                    {
                        Util.ShowMessageBox("云端创建失败：" + desc, MyMessageBoxIcon.Warning, this);
                    }
                    DialogResult = DialogResult.Cancel;
                    Close();
                    return;
                }

                if (requestType == (int)SyncRequestType.CREATE_SYNC_SHARE && result == true)
                {
                    JToken data = json["data"];
                    if (data != null && (data is JObject))
                    {
                        // 设置分享
                        shareFileInfo = new NorsarelFileInfo();
                        shareFileInfo.ObjData = (JObject)data;
                        shareFileInfo.Id = Util.objToString(((JObject)data)["id"]);
                        shareFileInfo.ObjType = FileObjectType.FileShareView;
                        // Only mode 0 advances here; modes 2 and 3 are already on the path page
                        // from the constructor.
                        if (createType == 0)
                        {
                            skinTabControl.SelectedIndex = 1;
                            textBoxLocalPath.Text = syncFoldInfo.LocalFoldPath;
                            btnOk.Visible = true;
                            btnPreStep.Visible = true;
                        }
                    }
                }
                else if (requestType == (int)SyncRequestType.CREATE_DEPT_SHARE && result == true)
                {
                    JToken data = json["data"];
                    if (data != null && (data is JObject))
                    {
                        // 设置分享
                        shareFileInfo = new NorsarelFileInfo();
                        shareFileInfo.ObjData = (JObject)data;
                        shareFileInfo.Id = Util.objToString(((JObject)data)["id"]);
                        shareFileInfo.ObjType = FileObjectType.FileShareView;
                    }
                }
                else if (requestType == (int)SyncRequestType.CANCLE_CREATE)
                {
                    // In mode 0, after the back button, the dialog returns to an empty drop page.
                    // After a cancel, where DialogResult is already Cancel, or in any other mode,
                    // it closes with OK and notifies the owner.
                    if (createType == 0 && DialogResult != DialogResult.Cancel)
                    {
                        skinTabControl.SelectedIndex = 0;
                        textBoxLocalPath.Text = "";
                        btnOk.Visible = true;
                        btnPreStep.Visible = false;
                    }
                    else
                    {
                        DialogResult = DialogResult.OK;
                        Close();
                        if (DlgCallback != null)
                        {
                            DlgCallback.DialogCallback(DialogType, DialogResult.OK);
                        }
                    }
                }
            }
            catch (Exception)
            {
                Util.ShowMessageBox("云端创建失败", MyMessageBoxIcon.Warning, this);
            }
        }

        /// <summary>
        /// Modes 1 and 6 open a folder picker whose result arrives in
        /// FolderBrowserDialogThreadHandle. Mode 3 opens the invite dialog for the share and does
        /// nothing until a share exists.
        /// </summary>
        private void btnSelectFold_Click(object sender, EventArgs e)
        {
            if (createType == 1 || createType == 6)
            {
                FolderBrowserDialogThread thread = new FolderBrowserDialogThread(this, "");
                thread.handle += FolderBrowserDialogThreadHandle;
                thread.Show();
            }
            else if (createType == 3)
            {
                if (shareFileInfo == null) return;
                AddShareDialog addsharedialog = new AddShareDialog(shareFileInfo);
                addsharedialog.TopMost = true;
                addsharedialog.ShowOnScreenCenter(this);
            }
        }

        /// <summary>
        /// The picked folder is treated as the parent, and the share's file name is appended,
        /// adding a backslash only when one is missing. "D:\\" gives "D:\\Plan" and "D:\\work"
        /// gives "D:\\work\\Plan". A system path only triggers a warning; it is still stored.
        /// </summary>
        private void FolderBrowserDialogThreadHandle(object sender, string path)
        {
            if (path.EndsWith("\\"))
            {
                textBoxLocalPath.Text = path + shareFileInfo.FileName;
            }
            else
            {
                textBoxLocalPath.Text = path + "\\" + shareFileInfo.FileName;
            }

            syncFoldInfo.LocalFoldPath = textBoxLocalPath.Text;
            if (IsSystemPath(syncFoldInfo.LocalFoldPath))
            {
                Util.ShowMessageBox("暂不支持系统路径的同步", MyMessageBoxIcon.Warning, this);
            }
        }

        /// <summary>
        /// Modes 2, 3 and 4 start share creation as soon as the dialog loads, once the given path
        /// passes the folder and system-path checks. Mode 4 makes a department share instead, and a
        /// failed check leaves the dialog open with no share.
        /// </summary>
        private void CreateSyncDialog_Load(object sender, EventArgs e)
        {
            if (createType == 2 || createType == 3)
            {
                if (!Util.isDirectory(syncPath))
                {
                    Util.ShowMessageBox("请选择文件夹进行同步", MyMessageBoxIcon.Warning, this);
                    return;
                }
                if (IsSystemPath(syncPath))
                {
                    Util.ShowMessageBox("暂不支持系统路径的同步", MyMessageBoxIcon.Warning, this);
                    return;
                }
                syncFoldInfo.LocalFoldPath = syncPath;
                DirectoryInfo dirInfo = new DirectoryInfo(syncPath);
                CreateSyncFileShare(dirInfo.Name);
            }
            else if (createType == 4)
            {

                if (!Util.isDirectory(syncPath))
                {
                    Util.ShowMessageBox("请选择文件夹进行同步", MyMessageBoxIcon.Warning, this);
                    return;
                }
                if (IsSystemPath(syncPath))
                {
                    Util.ShowMessageBox("暂不支持系统路径的同步", MyMessageBoxIcon.Warning, this);
                    return;
                }
                syncFoldInfo.LocalFoldPath = syncPath;
                DirectoryInfo dirInfo = new DirectoryInfo(syncPath);
                CreateDepartmentShare(dirInfo.Name);
            }
        }

        /// <summary>
        /// results[0] is the password, and results[1] is the tag array whose first item is the
        /// TopMost value saved in setVisitPwd_Click. Other dialog types or results change nothing,
        /// so the box stays ticked with an empty password and btnOk_Click will ask for one.
        /// </summary>
        public void DialogCallback(int dialogType, DialogResult dialogResult, params object[] results)
        {
            if (dialogType == DLG_LOCK_SYNCHRONIZATION && dialogResult == DialogResult.OK)
            {
                password = results[0] as string;
                object[] o = (object[])results[1];
                bool isTopmost = (bool)o[0];
                this.TopMost = isTopmost;
            }
        }

        /// <summary>
        /// Answers the merge question from CreateNewSync. OK continues with the same folder;
        /// anything else reopens the folder picker.
        /// </summary>
        public void MsgboxCallback(int dialogType, DialogResult dialogResult, params object[] results)
        {
            if (dialogType == (int)IMsgboxCallbackType.FOLDER_MERGE)
            {
                if (dialogResult == System.Windows.Forms.DialogResult.OK)
                {
                    //先进行文件的修改
                    CreateNewSync1();
                }
                else
                {
                    FolderBrowserDialogThread thread = new FolderBrowserDialogThread(this, "");
                    thread.handle += FolderBrowserDialogThreadHandle;
                    thread.Show();
                }
            }
        }
    }
}
