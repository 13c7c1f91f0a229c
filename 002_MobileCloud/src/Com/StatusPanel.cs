/*
 * Shows the sync status bar: a status icon and text, plus buttons to create a sync folder, pause
 * or resume all syncing, and open the transfer view. RequestAllFileShare sends a request whose
 * reply arrives in NetCallback, which rebuilds fileInfoList from the JSON and then hands off to
 * UpdateListView. That method matches the reusable SyncFileItem controls to fileInfoList by id and
 * loads them into SyncFileModel. UpdateSyncUI and UpdateItemStatus read SyncFileModel to refresh
 * the bar and each item. labelPause.Tag holds the pause button's mode: 0 means the next click
 * pauses and 1 means it resumes, and both the click handler and UpdateSyncUI rewrite it.
 */
using ControlExs;
using MobileCloud.Model;
using MobileCloud.SyncFile;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace MobileCloud.Com {
    public partial class StatusPanel : UserControl, IDialogCallback, IActionCallback, INetCallback {

        /// <summary>
        /// 同步文件列表
        /// </summary>
        private List<NorsarelFileInfo> fileInfoList = new List<NorsarelFileInfo>();
        /// <summary>
        /// Setting this replaces the list reference without touching the item controls; they change
        /// only on the next UpdateListView run.
        /// </summary>
        public List<NorsarelFileInfo> FileInfoList {
            set { this.fileInfoList = value; }
            get { return this.fileInfoList; }
        }

        /// <summary>
        /// Item controls kept across refreshes, so a folder whose id persists keeps its control;
        /// this same list is handed to SyncFileModel.LoadSyncListData.
        /// </summary>
        private List<SyncFileItem> syncFileItemList = new List<SyncFileItem>();

        public StatusPanel() {
            InitializeComponent();

            // 0 matches the designer's initial pause text, so the first click pauses.
            labelPause.Tag = 0;
            // The designer adds the icon and the text to one cell; its layout shows the text in the wide second column.
            tableLayoutPanel1.SetColumn(syncText, 1);
        }

        private void labelTransfer_Click(object sender, EventArgs e) {
            // Opens the transfer view only when it isn't already shown, so repeated clicks don't
            // open it again.
            if (Program.MainController.FileTransferManage.IsShow() == false) {
                Program.MainController.FileTransferManage.ShowView();
            }
        }

        private void createNewSync_Click(object sender, EventArgs e) {
            // A second dialog is not opened while a window with this title exists. Type 1 is the
            // value DialogCallback checks to refresh the list after the dialog returns OK.
            if (!Util.WindowExists("创建新同步", null)) {
                CreateSyncDialog dialog = new CreateSyncDialog(this);
                dialog.DlgCallback = this;
                dialog.DialogType = 1;
                dialog.TopMost = true;
                dialog.ShowOnScreenCenter();
            }
        }

        private void labelPause_Click(object sender, EventArgs e) {
            // Both guards report through a message box and leave the button's mode unchanged.
            if (Program.MainController.NetConnectedState == false) {
                Util.ShowMessageBox("网络连接已断开，无法进行同步操作", MyMessageBoxIcon.FORBID);
                return;
            }
            if (Program.SYNC_LIMITED_TIME_BOOLEAN) {
                Util.ShowMessageBox("当前时段已设置为禁止同步，无法进行同步操作", MyMessageBoxIcon.FORBID);
                return;
            }
            // Tag 0 pauses everything and Tag 1 restarts paused syncs, as handled in
            // SetSyncFileStatus.
            int tag = (int)labelPause.Tag;
            SetSyncFileStatus(tag);
        }

        /// <summary>
        /// A type of 0 switches the button to resume mode and sends the pause-all action; any other
        /// value switches it to pause mode and sends the restart action. Each branch disables the
        /// button and blocks the calling thread for 200 ms after the action. Only the restart
        /// branch re-enables it here, so after a pause the button stays disabled until UpdateSyncUI
        /// enables it.
        /// </summary>
        public void SetSyncFileStatus(int type) {
            if (type == 0) {
                labelPause.Tag = 1;
                labelPause.Text = "恢复同步";
                labelPause.Image = Properties.Resources.syncRestore;
                labelPause.Enabled = false;
                Program.MainController.DoAction((int)eAction.ACTION_SYNCFILE_PAUSEALLRUNNING, new object[] { });
                Thread.Sleep(200);
            } else {
                labelPause.Tag = 0;
                labelPause.Text = "暂停同步";
                labelPause.Image = Properties.Resources.syncPause;
                labelPause.Enabled = false;
                Program.MainController.DoAction((int)eAction.ACTION_SYNCFILE_RESTARTPAUSING, new object[] { });
                Thread.Sleep(200);
                labelPause.Enabled = true;
            }
        }

        /// <summary>
        /// 请求用户同步的文件夹列表
        /// </summary>
        /// <param name="delayTime"></param>
        public void RequestAllFileShare(int delayTime = 0) {
            // The reply comes back to NetCallback as GET_DIRECTORY_SYNC_LIST. delayTime is passed
            // to the task unchanged, and the ids from Util.GetUserMustIds are appended to the
            // query.
            string url = Program.UI.BasicUrl + "/fileShare/getAllFileShare?start=-1&limit=-1&order=cTime&asc=desc&hideType=1"
                + Util.GetUserMustIds(Program.MainController.UserInfo);
            if (!String.IsNullOrEmpty(url)) {
                new NetRequestTask((int)eNetRequest.GET_DIRECTORY_SYNC_LIST, this) { DelayTime = delayTime }.Execute(url, false);
            }
        }

        public void DialogCallback(int dialogType, DialogResult dialogResult, params object[] results) {
            // Only the create-folder dialog (type 1) confirmed with OK triggers a list reload and
            // a share-center update; cancel and other types do nothing.
            if (dialogType == 1 && dialogResult == DialogResult.OK) {
                RequestAllFileShare(0);
                Program.MainController.FileViewModel.UpdateShareCenter();
            }
        }

        /// <summary>
        /// Requests other than 0 are ignored, as is a first result that isn't a SyncFileItem.
        /// </summary>
        public void ActionCallback(int requestType, params object[] results) {
            // 0: the pointer entered or clicked an item; its share, sync and group-chat buttons show until it leaves.
            SyncFileItem item = requestType == 0 && results.Length > 0 ? results[0] as SyncFileItem : null;
            if (item != null) {
                item.SetButtonVisible(true);
                item.SetChatButtonVisible(true);
            }
        }

        public void NetCallback(int requestType, params object[] param) {
            try {
                // param[0] is the response body. A reply with success false shows its msg and
                // leaves both lists untouched. Any exception while parsing is caught and ends the
                // callback silently.
                string content = param[0] as string;
                JObject jo = JObject.Parse(content);
                bool _success = Convert.ToBoolean(Util.GetJsonValue(jo.Children(), "success"));
                string _msg = Util.GetJsonValue(jo.Children(), "msg");
                if (!_success) {
                    Util.ShowMessageBox("操作失败：" + _msg, MyMessageBoxIcon.FORBID);
                    return;
                }

                if (requestType == (int)eNetRequest.GET_DIRECTORY_SYNC_LIST) {
                    JToken jt = jo["data"];
                    if (jt != null && jt is JObject) {
                        JToken jta = ((JObject)jt)["fileShareViews"];
                        if (jta != null && jta is JArray) {
                            JArray ja = (JArray)jta;
                            IEnumerator<JToken> items = ja.Children().GetEnumerator();
                            // The old entries are cleared only when fileShareViews is an array.
                            // Otherwise they stay, and UpdateListView still runs with them.
                            this.fileInfoList.Clear();
                            while (items.MoveNext()) {
                                JToken item = items.Current;
                                if ((item is JObject) || (((JProperty)item).Value is JObject)) {
                                    JObject shareView = (JObject)item;
                                    // Each share view becomes one entry that keeps the raw JSON in
                                    // ObjData. Its fileId becomes the Id that UpdateListView and
                                    // MatchSyncData match on.
                                    NorsarelFileInfo info = new NorsarelFileInfo();
                                    info.ObjData = shareView;
                                    info.Id = Util.objToString(shareView["fileId"]);
                                    info.FileType = Convert.ToInt32(Util.objToString(shareView["fileType"]));
                                    info.FileName = Util.objToString(shareView["fileName"]);
                                    // 设置数据类型
                                    info.ObjType = FileObjectType.FileShareView;
                                    info.DiscuGroupId = Util.objToString(shareView["discuGroupId"]);
                                    this.fileInfoList.Add(info);
                                }
                            }
                        }

                        // The item controls are rebuilt in UpdateListView, passed through
                        // Util.SyncBeginInvoke on this control rather than run inside this
                        // callback.
                        Util.SyncBeginInvoke(this, delegate() {
                            this.UpdateListView();
                        });
                    }
                }
            } catch (Exception ex) {
            }
        }

        /// <summary>
        /// 刷新列表
        /// </summary>
        private void UpdateListView() {
            try {
                if (syncFileItemList == null)
                    syncFileItemList = new List<SyncFileItem>();
                // An empty server list removes all existing items and reloads the sync model
                // with the empty list.
                if (fileInfoList.Count < 1) {
                    syncFileItemList.Clear();
                    Program.MainController.SyncFileModel.LoadSyncListData(syncFileItemList);
                    return;
                }

                //删除已经不存在的列表项
                for (int i = syncFileItemList.Count - 1; i >= 0; i--) {
                    // Walking backwards lets RemoveAt drop an item without skipping the one after
                    // it. An item with no info never matches, so it is removed.
                    SyncFileItem item = syncFileItemList[i];
                    bool isFind = false;
                    for (int j = 0; j < fileInfoList.Count; j++) {
                        if (item != null && item.NorsarelFileInfo != null &&
                            String.Equals(item.NorsarelFileInfo.Id, fileInfoList[j].Id)) {
                            isFind = true;
                            break;
                        }
                    }
                    if (!isFind)
                        this.syncFileItemList.RemoveAt(i);
                }

                // index follows the position in fileInfoList, so a new item is inserted where its
                // info sits. Example: items [A, C] and server list [A, B, C]. A is found at 0, B
                // is created and inserted at 1, and C is found, giving [A, B, C]. Existing items
                // are never moved.
                int index = 0;
                foreach (NorsarelFileInfo info in fileInfoList) {
                    SyncFileItem item = this.FindInSyncFileItemList(info);
                    if (item == null) {
                        item = new SyncFileItem(info, this);
                        item.Width = 268;
                        this.syncFileItemList.Insert(index, item);
                    } else {
                        // A kept item is reset only when its stored info is not Equals to the
                        // fresh one.
                        if (!item.NorsarelFileInfo.Equals(info))
                            item.ResetItem(info);
                    }
                    index++;
                }
                // The model receives the same list instance that this control keeps editing.
                Program.MainController.SyncFileModel.LoadSyncListData(syncFileItemList);
            } catch (Exception e) {
            }
        }

        /// <summary>
        /// Returns the first item whose info has the same Id, or null; the ids compare as string
        /// values.
        /// </summary>
        public SyncFileItem FindInSyncFileItemList(NorsarelFileInfo info) {
            List<SyncFileItem> list = syncFileItemList;
            foreach (SyncFileItem item in list) {
                if (info.Id == item.NorsarelFileInfo.Id)
                    return item;
            }
            return null;
        }

        /// <summary>
        /// 是否包含某个文件
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        private bool isContain(NorsarelFileInfo info) {
            // Null entries never match, and neither does a null info.
            foreach (NorsarelFileInfo item in fileInfoList)
                if (item != null && info != null && item.Id == info.Id)
                    return true;
            return false;
        }

        /// <summary>
        /// 更新状态栏
        /// </summary>
        public void UpdateSyncUI() {
            // Items are refreshed first; then the bar text, the icon and the pause button are set
            // from the model's state.
            UpdateItemStatus();

            bool hasRunning = Program.MainController.SyncFileModel.HasSyncRunning();
            bool hasPausing = Program.MainController.SyncFileModel.HasSyncPausing();
            bool allPaused = Program.MainController.SyncFileModel.IsAllSyncPause();

            // All paused wins over every other state and forces the button into resume mode, with
            // Tag 1 and the button enabled.
            if (allPaused)//全部暂停状态
            {
                syncText.Text = "同步已暂停";
                syncIcon.Image = Properties.Resources.syncPause;
                labelPause.Enabled = true;
                labelPause.Tag = 1;
                labelPause.Text = "恢复同步";
                labelPause.Image = Properties.Resources.syncRestore;
            } else {
                // When not everything is paused, the text is chosen in this order: running, then
                // pausing, then complete.
                if (hasRunning) {
                    syncText.Text = "正在同步中";
                    syncIcon.Image = Properties.Resources.syncing;
                } else {
                    if (hasPausing) {
                        syncText.Text = "正在暂停中...";
                        syncIcon.Image = Properties.Resources.syncPause;
                    } else {
                        syncText.Text = "同步已完成";
                        syncIcon.Image = Properties.Resources.syncComplete;
                    }
                }
                // The button returns to pause mode only while something runs and nothing is
                // pausing; in every other case it keeps its current mode.
                if (hasRunning && !hasPausing) {
                    labelPause.Enabled = true;
                    labelPause.Tag = 0;
                    labelPause.Text = "暂停同步";
                    labelPause.Image = Properties.Resources.syncPause;
                }
            }

            // With no syncs the button is disabled, whatever the branches above set. With syncs it
            // is enabled unless something is pausing, in which case its Enabled value is left as
            // it was. Example: all paused, count 3, nothing pausing gives an enabled button in
            // resume mode.
            int count = Program.MainController.SyncFileModel.GetSyncCount();
            if (count > 0) {
                //恢复同步
                if (!hasPausing) {
                    labelPause.Enabled = true;
                }
            } else {
                labelPause.Enabled = false;
            }
        }

        /// <summary>
        /// 更新每个item的状态
        /// </summary>
        public void UpdateItemStatus() {
            // An item whose info Tag is a SyncFoldInfo is updated only if the model has a unit for
            // it; any other item is updated with no unit.
            foreach (SyncFileItem item in syncFileItemList) {
                NorsarelFileInfo info = item.NorsarelFileInfo;
                SyncFoldInfo foldInfo = info.Tag as SyncFoldInfo;
                if (foldInfo != null) {
                    SyncFoldUnit foldUnit = Program.MainController.SyncFileModel.GetSyncFoldUnit(foldInfo);
                    if (foldUnit != null)
                        item.UpdateStatus(foldUnit, null);
                } else {
                    item.UpdateStatus(null, null);
                }

                //更新资料库大图标
                if (Program.ISVERSION2 && Program.MainController.CurrentWorkspace == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER) {
                    // In the ISVERSION2 share center, the matching file-list entry gets IconType 0
                    // while running, 2 while paused or pausing, 1 for an idle unit and -1 when the
                    // model has no unit. Entries not found by Id are skipped.
                    if (foldInfo != null) {
                        SyncFoldUnit foldUnit = Program.MainController.SyncFileModel.GetSyncFoldUnit(foldInfo);
                        NorsarelFileInfo foldSFInfo = Program.MainController.FileViewModel.FindNorsarelFileInfoById(info.Id);
                        if (foldSFInfo != null) {
                            if (foldUnit != null) {
                                if (foldUnit.IsRunning()) {
                                    foldSFInfo.IconType = 0;
                                } else {
                                    if (foldUnit.IsSyncPaused || foldUnit.IsSyncPausing) {
                                        foldSFInfo.IconType = 2;
                                    } else {
                                        foldSFInfo.IconType = 1;
                                    }
                                }
                            } else {
                                foldSFInfo.IconType = -1;
                            }
                        }
                    }
                    // While in that workspace, this repaints the file list once for each item in
                    // the loop.
                    Program.UI.MainForm.FileListView.Invalidate();
                }
            }
        }

        public void ShowSyncPath(string showText) {
            // The next UpdateSyncUI call overwrites this text.
            this.syncText.Text = showText;
        }

        /// <summary>
        /// 匹配同步数据
        /// </summary>
        /// <param name="webfileInfoList"></param>
        public void MatchSyncData(List<NorsarelFileInfo> webfileInfoList) {
            // A null list is ignored and triggers no request.
            if (webfileInfoList == null)
                return;
            bool isChg = false;
            // A difference in count alone marks a change; with equal counts, each incoming id must
            // occur somewhere in fileInfoList.
            if (webfileInfoList.Count != this.fileInfoList.Count) {
                isChg = true;
            }
            if (!isChg) {
                if (webfileInfoList.Count == this.fileInfoList.Count) {
                    // Example: local [A, B] and incoming [A, C]. C is not found, so the list is
                    // requested again.
                    for (int i = 0; i < webfileInfoList.Count; i++) {
                        bool isFind = false;
                        for (int j = 0; j < this.fileInfoList.Count; j++) {
                            if (String.Equals(webfileInfoList[i].Id, this.fileInfoList[j].Id)) {
                                isFind = true;
                                break;
                            }
                        }
                        if (!isFind) {
                            isChg = true;
                            break;
                        }
                    }
                }
            }
            if (isChg) {
                // Re-requesting rebuilds fileInfoList from the server's reply, not from
                // webfileInfoList.
                RequestAllFileShare(0);
            }
        }
    }
}
