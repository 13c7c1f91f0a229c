/*
 * Runs the main form's cloud-sync, tray and contact-list behaviour. The sync controller reports
 * events through ActionCallback as numbered request codes, and MobileCloudCallback maps each code
 * to a UI refresh, an overlay-icon write, a group lookup, a file-share message, a restart or an
 * exit. The pause/resume state lives in labelPause.Tag, which the click handler reads and which
 * SetSyncFileStatus and UpdateSyncUI rewrite. Folder overlay states go into shared memory as
 * lowercase "path?state" strings that end in a NUL, and the affected folders are refreshed after
 * that. File search over the sync folders works in steps: SetSerarchPath marks the cached list
 * stale, InitFileList rebuilds it, and InitFoundList filters it by a key. Blinking tree nodes,
 * reordering of online and offline contacts, and unread-message notices share the chatId list and
 * the tuopan tray icon.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Web;
using System.Windows.Forms;
using CCWin;
using CCWin.SkinControl;
using ControlExs;
using ControlExs.ControlExs.Controls.MessageBox;
using ImClient.dialog;
using ImClient.net;
using ImClient.util;
using ImClient.Chat;
using ImClient.Properties;
using MobileCloud;
using MobileCloud.Dialog;
using Newtonsoft.Json;
using BrightIdeasSoftware;


using INetCallback = ImClient.net.INetCallback;
using CreateDialogCallback = ImClient.dialog.CreateDialogCallback;
using WebToolkit = ImClient.util.WebToolkit;
using MobileCloud.com;
namespace ImClient
{
   public partial class FrmMain : CCSkinMain,INetCallback,CreateDialogCallback,IActionCallback,FrmInformationCallback
    {
        /// <summary>
        /// Empty handler, so any error raised to it has no effect.
        /// </summary>
        private static void updater_Error(object sender, EventArgs e)
        {

        }


        private void toolChangeUser_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// 退出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            // The menu's exit item uses the same shutdown path as request code 17.
            ExitNorsarelClient();
        }
        /// <summary>
        /// Asks the controller to exit and continues only when ExitProgram returns true. A false
        /// result leaves the client running, with no offline notice sent.
        /// </summary>
        private void ExitNorsarelClient()
        {
            // Any exception from the controller or from the offline notice falls through to the
            // catch, which still ends the process with code 0.
            try
            {
                // The offline notice (status 2) is sent before Environment.Exit, because Exit ends
                // the process at once and nothing after it runs.
                if (norsarelFileProgram.GetMainController().ExitProgram())
                {
                    //离线状态通知
                    OnlineStautsNotify(2);
                    System.Environment.Exit(0);
                }
            }
            catch (Exception)
            {
                System.Environment.Exit(0);
            }

        }

      
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
           
        }

        /// <summary>
        /// 暂停按钮的点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void labelPause_Click(object sender, EventArgs e)
        {
            // Sync can't be toggled while the controller reports no network connection or while
            // the restricted-time flag is set. Both checks return before the Tag is read, so the
            // button state is left unchanged.
            if (!norsarelFileProgram.GetMainController().NetConnectedState)
            {
                Util.ShowMessageBox("网络连接已断开，无法进行同步操作", MyMessageBoxIcon.Warning,null);
                return;
            }
            if (MobileCloud.Program.SYNC_LIMITED_TIME_BOOLEAN)
            {
                Util.ShowMessageBox("当前时段已设置为禁止同步，无法进行同步操作", MyMessageBoxIcon.Warning, null);
                return;
            }

            // Tag holds the action the button performs next: 0 pauses and 1 resumes. For example,
            // a click with Tag 0 pauses sync and leaves Tag 1 with the text "恢复", so the next
            // click resumes.
            int tag = (int)labelPause.Tag;
            SetSyncFileStatus(tag);
        }

        /// <summary>
        /// 设置同步暂停状态
        /// </summary>
        /// <param name="type">0：暂停，其他：恢复</param>
        public void SetSyncFileStatus(int type)
        {
            //处于暂停状态
            if (type == 0)
            {
                // Pause branch. It disables the button, stores Tag 1 and sends action 165 to the
                // controller. It then blocks the calling thread for 200 ms and returns with the
                // button still disabled. UpdateSyncUI later sets Enabled from the sync count.
                labelPause.Enabled = false;
                labelPause.Tag = 1;
                labelPause.Text = "恢复";
                labelPause.Image = Resources.syncRestore;
                norsarelFileProgram.GetMainController().DoAction(165);
                System.Threading.Thread.Sleep(200);
                return;
            }
            // Any type other than 0 takes the resume path. Tag becomes 0 and action 166 is sent,
            // and the button is enabled again after a 200 ms block.
            labelPause.Enabled = false;
            labelPause.Tag = 0;
            labelPause.Text = "暂停";
            labelPause.Image = Resources.syncPause;
            norsarelFileProgram.GetMainController().DoAction(166);
            System.Threading.Thread.Sleep(200);
            labelPause.Enabled = true;

        }
        /// <summary>
        /// 活动回调
        /// </summary>
        /// <param name="requestType"></param>
        /// <param name="param"></param>
        public void ActionCallback(int requestType, params object[] param)
        {
            // ActionCallback does no work of its own. It passes a closure over requestType and
            // param to Util.SyncBeginInvoke with this form as the target, so MobileCloudCallback
            // runs through the form and not directly in the caller.
            Util.SyncBeginInvoke(this, () => { MobileCloudCallback(requestType, param); });
        }
        /// <summary>
        /// 活动回调
        /// </summary>
        /// <param name="requestType"></param>
        /// <param name="param"></param>
        private void MobileCloudCallback(int requestType, params object[] param)
        {
            // Each request code is tested in turn, and codes 2 and any value above 19 do nothing.
            // Code 0 rewrites the overlay icons first, so the refreshed sync UI and the folder
            // icons show the same state.
            if (requestType == 0)
            {
                //刷新列表
                UpdateLocalIcon();
                // ISVERSION2 decides whether only the controller's UI is refreshed or this form's
                // own status labels and list are refreshed as well.
                if (ISVERSION2)
                {
                    norsarelFileProgram.GetMainController().UpdateSyncUI();
                }
                else
                {
                    UpdateSyncUI();
                    norsarelFileProgram.GetMainController().UpdateSyncUI();
                }
            }
            else if (requestType == 1)
            {
                //收到添加文件消息，刷新同步列表
                if (ISVERSION2)
                {
                    norsarelFileProgram.GetMainController().UpdateSyncControl(0);
                }
                else
                {
                    // Code 1 (a file was added) re-requests the shared file list with argument 0
                    // before the controller's sync control is updated.
                    syncFileListView.RequestAllFileShare(0);
                    norsarelFileProgram.GetMainController().UpdateSyncControl(0);
                }
            }
            else if (requestType == 2)
            {

            }
            else if (requestType == 3)
            {
                //刷新文件夹图标
                UpdateLocalIcon();
                // Code 3 always rewrites the overlay icons. The optional param[0] is a single
                // folder path that is refreshed as well, and a null or empty param skips only that
                // refresh.
                if (param != null && param.Length > 0)
                {
                    string path = (string)param[0];
                    CommonUtil.RefreshFold(path);
                }
            }
            else if (requestType == 4)
            {
                //离线提示
                ActivateCloudForm();
                // Code 4 (offline) brings the cloud form forward and waits 500 ms on the UI thread
                // before showing the modal warning.
                System.Threading.Thread.Sleep(500);
                DialogResult answer = MyMessageBox.Show(null, "您已离线，请重新登录", "离线提示", MyMessageBoxIcon.Warning, MyMessageBoxButtons.OK);
                // On OK a new instance of this same executable starts with the argument "change".
                // This process is not exited here, and a failed start is only written to the
                // console.
                if (answer == DialogResult.OK)
                {
                    string execuate = Application.ExecutablePath.ToString();
                    Process proecess = new Process();
                    try
                    {
                        proecess.StartInfo.UseShellExecute = true;
                        proecess.StartInfo.FileName = execuate;
                        proecess.StartInfo.Arguments = "change";
                        proecess.Start();
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.Message);
                    }
                }
            }
            else if (requestType == 5)
            {
                //设置连接状态
                bool connected = (bool)param[0];
                // Code 5 expects param[0] to be a bool. Connecting starts notice, and
                // disconnecting sends the offline status and stops notice.
                if (connected)
                {
                    notice.Start();
                }
                else
                {
                    //离线状态通知
                    OnlineStautsNotify(2);
                    notice.Stop();
                }
                //连接成功的时候重置暂停状态
                SetSyncFileStatus(connected ? 1 : 0);
            }
            else if (requestType == 6)
            {
                // Code 6 reloads the notice count.
                GetNoticeCount();
            }
            else if (requestType == 7)
            {
                //删除文件更新图标
                UpdateLocalIcon();
            }
            else if (requestType == 8)
            {
                // Codes 8 and 12 both fetch group details for the id given in param[0].
                GetGroupChatDlg(param[0].ToString());
            }
            else if (requestType == 9)
            {
                // Code 9 reloads the discussion list.
                GetDiscussList();
            }
            else if (requestType == 10)
            {
                // Code 10 shows "正在同步:" followed by param[0], either through the controller or in
                // labelStatus, depending on ISVERSION2.
                if (param != null)
                {
                    if (ISVERSION2)
                    {
                        norsarelFileProgram.GetMainController().ShowSyncPath("正在同步:" + param[0].ToString());
                    }
                    else
                    {
                        labelStatus.Text = "正在同步:" + param[0].ToString();
                    }
                    
                }
            }
            else if (requestType == 11)
            {
                // Code 11 resets every synced file's overlay to the normal state.
                ClearLocalIcon();
            }
            else if (requestType == 12)
            {
                GetGroupChatDlg(param[0].ToString());
            }
            else if (requestType == 13)
            {
                // Code 13 expects FTPInfo as the last element. Each element before it is a JSON
                // array of FftInfo, deserialized and sent on its own. For example, [json1, json2,
                // ftp] gives two SendIMessage calls that share the same ftp, and none are made
                // when VERSION_FLAG is 1.
                FTPInfo ftpInfo = (FTPInfo)param[param.Length - 1];
                for (int i = 0; i < param.Length - 1; i++)
                {
                    List<FftInfo> _list = JsonConvert.DeserializeObject<List<FftInfo>>(param[i].ToString());
                    if (VERSION_FLAG != 1)//画图不发送消息
                    {
                        SendIMessage(_list, ftpInfo);
                    }
          
                }
            }
            else if (requestType == 14)
            {
                //同步列表自动更新通知栏提示
                string name = param[0] as string;
                // Codes 14 and 15 show a 3000 ms tray balloon around the folder name in param[0].
                // A null name appears as empty quotes.
                tuopan.ShowBalloonTip(3000, "同步文件被更新", "\"" + name + "\"内文件已被更新。", ToolTipIcon.Info);
            }
            else if (requestType == 15)
            {
                string name = param[0] as string;
                tuopan.ShowBalloonTip(3000, "同步完成", "\"" + name + "\"已完成同步。", ToolTipIcon.Info);
            }
            else if (requestType == 16)
            {
                // Code 16 runs the same confirm-and-restart flow as the change-user menu item.
                ChangeUser();
            }
            else if (requestType == 17)
            {
                //退出
                ExitNorsarelClient();
            }
            else if (requestType == 18)
            {
                // Code 18 uploads the user's icon.
                UploadUserIcon();
            }
            else if (requestType == 19)
            {
                // Code 19 expects a bool. true maps to type 0 (the pause path) and false maps to
                // type 1 (the resume path).
                bool isAutoSync = (bool)param[0];
                int type;
                if (isAutoSync)
                {
                    type = 0;
                }
                else
                {
                    type = 1;
                }
                SetSyncFileStatus(type);
            }
        }

        /// <summary>
        /// Refreshes the file list and then picks the status text and icon from three SyncFileModel
        /// flags. "All paused" takes precedence. Otherwise running or pausing entries give
        /// "syncing", and anything else gives "complete".
        /// </summary>
        private void UpdateSyncUI()
        {
           

            //更新列表        
            syncFileListView.UpdateShowStatus(this);


            //更改状态框

            bool hasSyncRuning = norsarelFileProgram.GetMainController().SyncFileModel.HasSyncRunning();
            // All three flags are read before any label changes, so every branch below tests the
            // same snapshot of the model.
            bool hasSyncPausing = norsarelFileProgram.GetMainController().SyncFileModel.HasSyncPausing();
            bool allSyncPause = norsarelFileProgram.GetMainController().SyncFileModel.IsAllSyncPause();

            // When everything is paused the button is switched to resume, with Tag 1 and the text
            // "恢复".
            if (allSyncPause)//全部暂停
            {
                labelStatus.Text = "同步已暂停";
                labelSyncIcon.Image = Resources.syncPause;
                labelPause.Enabled = true;
                labelPause.Tag = 1;
                labelPause.Text = "恢复";
                labelPause.Image = Resources.syncRestore;
            }
            else
            {

                // A pausing entry still counts as syncing here, so the status reads "正在同步中" until
                // nothing is either running or pausing.
                if (hasSyncRuning || hasSyncPausing)
                {
                    labelStatus.Text = "正在同步中";
                    labelSyncIcon.Image = Resources.syncing;
                }
                else //未同步
                {
                    // Once sync is complete, the sync folder paths are handed to SetSerarchPath,
                    // which marks the search cache stale so the next InitFileList rescans those
                    // folders.
                    labelStatus.Text = "同步已完成";
                    labelSyncIcon.Image = Resources.syncComplete;
                    List<string> syncPaths = norsarelFileProgram.GetMainController().SyncFileModel.GetSyncFoldPaths();
                    if (syncPaths != null)
                    {
                        //统计同步目录中的文件数
                        SetSerarchPath(syncPaths);
                        
                    }

                }


                // The button is switched to pause only when something runs and nothing is pausing.
                // In the mixed case its previous Tag and text are kept.
                if (hasSyncRuning && !hasSyncPausing)
                {
                    labelPause.Enabled = true;
                    labelPause.Tag = 0;
                    labelPause.Text = "暂停";
                    labelPause.Image = Resources.syncPause;
                }
            }

            //更改暂停按钮
            if (norsarelFileProgram.GetMainController().SyncFileModel.GetSyncCount() > 0)
            {
                // This final step overrides every earlier Enabled setting: the button is usable
                // only when the model holds at least one sync entry.
                labelPause.Enabled = true;
            }
            else
            {
                labelPause.Enabled = false;
            }



        }


        /// <summary>
        /// 发送消息
        /// </summary>
        /// <param name="_list"></param>
        /// <param name="ftpInfo"></param>
        private void SendIMessage(List<FftInfo> _list, FTPInfo ftpInfo)
        {
            // Entries without a discussId are sent one by one to their targetId. Entries with a
            // discussId are grouped into runs of consecutive equal ids. Each run sends one message
            // to that discussId, and its ufkvList holds a (targetId, fft id) pair for every entry
            // in the run that has a targetId.
            if (_list != null && _list.Count > 0)
            {
                List<UserFFTKeyValue> mfList = new List<UserFFTKeyValue>();
                // bl records whether the current run has at least one pair and so needs a message.
                // mfo is the MessageFile of the run's latest entry that had a targetId.
                bool bl = false;
                MessageFile mfo = new MessageFile();
                string discussId = null;
                foreach (FftInfo fft in _list)
                {
                    MessageFile mf = new MessageFile();
                    UserFFTKeyValue ufkv = new UserFFTKeyValue();//发送给多人的消息
                    // The MessageFile id is taken from outerLinkId, not from fft.id; fft.id goes
                    // into fftRelationId.
                    mf.id = fft.outerLinkId;
                    mf.fileName = fft.fileName;
                    mf.fileSize = Convert.ToString(fft.fileSize);
                    mf.fileType = Convert.ToInt16(fft.fileType);
                    mf.outerLinkId = fft.outerLinkId;
                    mf.fftRelationId = fft.id;
                    mf.enterFFTId = fft.fileId;
                    mf.targetId = fft.targetId;
                    // A null receiveType becomes 2; otherwise the value is converted to a 16-bit
                    // number.
                    mf.isLocal = fft.receiveType == null ? 2 : Convert.ToInt16(fft.receiveType);
                    // isUpload is true only when LinkType is exactly "2". Every entry in the call
                    // shares the same ftpInfo.
                    mf.isUpload = (ftpInfo.LinkType.Equals("2") ? true : false); //0上传 1下载
                    if (fft.discussId != null)
                    {
                        if (discussId == null)
                        {
                            discussId = fft.discussId;
                        }
                        // Same discussion as the open run. The pair is added to the shared mfList,
                        // and mfo is moved to this entry while keeping the same list.
                        if (fft.discussId.Equals(discussId))
                        {
                            if (fft.targetId != null)
                            {
                                ufkv.key = fft.targetId;
                                ufkv.value = fft.id;
                                mfList.Add(ufkv);
                                bl = true;
                                mfo = mf;
                                mfo.ufkvList = mfList;
                            }

                        }
                        else
                        {                                                   
                            // The discussion changed, so the previous run is sent under the old id
                            // first. For example, ids d1, d1, d2 send d1 with two pairs here, and
                            // d2 is sent after the loop. Ids d1, d2, d1 give three messages.
                            string tempdiscussId = discussId;
                            discussId = fft.discussId;
                            if (bl)
                            {
                                sendMessage(mfo, tempdiscussId);
                            }
                            // A new list is started so that adding pairs for the new run cannot
                            // change the ufkvList of the message just sent.
                            mfList = new List<UserFFTKeyValue>();
                            bl = false;
                            if (fft.targetId != null)
                            {
                                ufkv.key = fft.targetId;
                                ufkv.value = fft.id;
                                mfList.Add(ufkv);
                                bl = true;
                                mfo = mf;
                                mfo.ufkvList = mfList;
                            }
                        }

                    }
                    else
                    {
                        // Without a discussion, each entry goes straight to its own targetId, and
                        // its pair list stays unset.
                        sendMessage(mf, mf.targetId);
                    }

                }               
                // Sends the last open run. Nothing is sent when that run had no entry with a
                // targetId.
                if (bl)
                {
                    sendMessage(mfo, discussId);                    
                }

            }

        }

        /// <summary>
        /// 发送文件消息
        /// </summary>
        /// <param name="mf"></param>
        /// <param name="targetId">个人：targetid, 群组：一定是groupid</param>
        private void sendMessage(MessageFile mf, string targetId)
        {
            // The payload is the MessageFile's JSON with "[fft:]" in front, URL-encoded as UTF-8.
            // The same encoded text is used as the XMPP chat body and as the server's message
            // parameter.
            string messageText = JsonConvert.SerializeObject(mf);
            messageText = "[fft:]" + messageText;
            messageText = HttpUtility.UrlEncode(messageText, Encoding.UTF8);

            agsXMPP.protocol.client.Message newmsg = new agsXMPP.protocol.client.Message();

            newmsg.Type = agsXMPP.protocol.client.MessageType.chat;
            // targetId is turned into a JID through CommonUtil. For discussion runs it holds the
            // discussId.
            newmsg.To = new agsXMPP.Jid(CommonUtil.GetJidFromUserId(targetId));
            newmsg.Body = messageText;
            string userName = userParam.userName;
            string userFullName = userParam.name;
            // The subject carries the sender's full name, or the user name when the full name is
            // empty.
            newmsg.Subject = string.IsNullOrEmpty(userFullName) ? userName : userFullName;
            XmppCon.Send(newmsg);

            // The query string is built by concatenation, and only messageText is encoded. The
            // other values go in as they are, with isGroupChat fixed at 0.
            string url = WebToolkit.BASE_URL + WebToolkit.ADD_MESSAGE + "?userId=" + userParam.userId + "&sessionId=" + userParam.sessionId + "&toRelateId=" + targetId + "&message=" + messageText + "&fromUserId=" + userParam.userId + "&isGroupChat=0&outerLinkId=" + mf.outerLinkId;
            // The request is created with type 7 and this form as the callback object. The same
            // pattern with type 19 is used for group info.
            NetRequestTask netRequestTask = new NetRequestTask(7, this);
            netRequestTask.Execute(url, null);

        }

        /// <summary>
        /// 获取群聊信息
        /// </summary>
        /// <param name="groupId"></param>
        private void GetGroupChatDlg(string groupId)
        {
            // Asks the server for the discussion group's details by id, using this form's userId
            // and sessionId.
            string url = WebToolkit.BASE_URL + WebToolkit.GET_GROUPINFO + "?discuGroupId=" + groupId + "&userId=" + userId + "&sessionId=" + sessionId;
            NetRequestTask netRequestTask = new NetRequestTask(19, this);
            netRequestTask.Execute(url, null);
        }

        private void disconnect()
        {
            // Closes the XMPP connection.
            XmppCon.Close();

        }

        /// <summary>
        /// 更新图标
        /// </summary>
        private void UpdateLocalIcon()
        {
            // Gets the map of folder path to status code from the model. A null map leaves the
            // shared memory unchanged.
            Hashtable map = norsarelFileProgram.GetMainController().SyncFileModel.GetSyncFoldStatus();
            if (map != null)
            {
                // Shared memory is cleared before writing, so it holds only the entries in this
                // map and no state from before.
                ShareMemUtil.getInstance().clear();//共享内存清空
                foreach (DictionaryEntry entry in map)
                {
                    // Keys are lowercased, so anything reading the shared memory must match
                    // lowercase paths.
                    string path = entry.Key.ToString().ToLower();
                    int status = Convert.ToInt32(entry.Value);
                    switch (status)
                    {

                        // Status codes map to suffixes: 0 syncing, 1 pause, 2 synced, 3 unlock,
                        // and any other value normal. For example, "D:\Docs" with status 2 is
                        // written as "d:\docs?synced" followed by a NUL terminator.
                        case 0:
                            path += "?syncing" + '\0';
                            ShareMemUtil.getInstance().WriteStr(path);
                            break;
                        case 1:
                            path += "?pause" + '\0';
                            ShareMemUtil.getInstance().WriteStr(path);
                            break;
                        case 2:
                            path += "?synced" + '\0';
                            ShareMemUtil.getInstance().WriteStr(path);
                            break;
                        case 3:
                            path += "?unlock" + '\0';
                            ShareMemUtil.getInstance().WriteStr(path);
                            break;
                        default:
                            path += "?normal" + '\0';
                            ShareMemUtil.getInstance().WriteStr(path);
                            break;
                    }

                }

                //强制刷新文件夹所有文件的文件图标
                List<string> refreshPaths = norsarelFileProgram.GetMainController().SyncFileModel.GetUpdateIconPaths();
                foreach (string str in refreshPaths)
                {
                    CommonUtil.RefreshFold(str);
                }
                // The returned table is emptied after use.
                map.Clear();
                map = null;
            }
        }


        /// <summary>
        /// 清空附近图标
        /// </summary>
        private void ClearLocalIcon()
        {
            // Unlike UpdateLocalIcon, this reads the per-file status map and clears shared memory
            // even when that map is null.
            Hashtable map = norsarelFileProgram.GetMainController().SyncFileModel.GetSyncFileStatus();
            ShareMemUtil.getInstance().clear();//共享内存清空
            if (map != null)
            {
                foreach (DictionaryEntry entry in map)
                {
                    string path = entry.Key.ToString().ToLower();
                    // Every path is written with the "normal" state whatever its status, so all
                    // sync overlays are reset.
                    path += "?normal" + '\0';
                    ShareMemUtil.getInstance().WriteStr(path);
                }

                //强制刷新文件夹所有文件的文件图标
                List<string> refreshPaths = norsarelFileProgram.GetMainController().SyncFileModel.GetSyncFoldPaths();
                // The folders are refreshed from the sync folder list, which must not be null when
                // the map is present.
                for (int i = 0; i < refreshPaths.Count; i++)
                {
                    CommonUtil.RefreshFold(refreshPaths[i]);                   
                }
                map.Clear();
                map = null;
            }
        }

        /// <summary>
        /// 界面大小显示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmMain_Resize(object sender, EventArgs e)
        {
            // Keeps the status label 24 px from the left edge and 11 px above the bottom, the
            // pause label 5 px from the right and bottom, and the sync icon 3 px from the left.
            // For example, with Height 600 and a 20 px status label, its y is 569.
            labelStatus.Location = new Point(24, this.Height - labelStatus.Height - 11);
            labelPause.Location = new Point(this.Width - labelPause.Width - 5, this.Height - labelPause.Height - 5);
            labelSyncIcon.Location = new Point(3, this.Height - labelSyncIcon.Height - 5);
        }

        /// <summary>
        /// Stores the list reference itself and marks the folders as changed, so the next
        /// InitFileList rescans them.
        /// </summary>
        public void SetSerarchPath(List<string> paths)
        {
            searchPath = paths;
            folderChanged = true;
        }

        /// <summary>
        /// Returns the stored reference as it is, so callers and this form share the same list.
        /// </summary>
        public List<string> GetSearchPath()
        {
            return searchPath;
        }

        private void InitFileList()
        {
            // With no search paths it returns at once, leaving folderChanged and any cached files
            // as they were.
            if (searchPath == null || searchPath.Count == 0)
            {
                return;
            }
            // The cache is rebuilt only when it is empty. Clearing it on folderChanged forces a
            // rescan, and otherwise the earlier file list is reused.
            if (folderChanged && _fileList != null)
            {
                _fileList.Clear();
            }
            if (_fileList == null)
            {
                _fileList = new List<string>();
            }
            if (_fileList.Count == 0)
            {
                foreach (string path in searchPath)
                {
                    // Missing folders are skipped. AllDirectories gathers full file paths from
                    // every subfolder.
                    if (Directory.Exists(path))
                    {
                        string[] strs = Directory.GetFiles(path, "*.*", SearchOption.AllDirectories);
                        _fileList.AddRange(strs);
                    }
                }
            }
            // Reset only after a successful rebuild, so the next call reuses the cache until
            // SetSerarchPath is called again.
            folderChanged = false;
        }

        /// <summary>
        /// Needs _fileList to be built first and key to be non-null: a null _fileList fails the
        /// foreach and a null key fails Contains. Both result lists are reused and cleared.
        /// </summary>
        private void InitFoundList(string key)
        {
            if (foundFileList == null)
            {
                foundFileList = new List<ObjectFileInfo>();
            }
            else
            {
                foundFileList.Clear();
            }
            if (foundFolderList == null)
            {
                foundFolderList = new List<ObjectFileInfo>();
            }
            else
            {
                foundFolderList.Clear();
            }
            foreach (string path in _fileList)
            {
                String folder = Path.GetDirectoryName(path);
                String file = Path.GetFileName(path);
                // Matching is a case-sensitive substring test on the file name and, separately, on
                // the full folder path. A file can land in both lists.
                if (file.Contains(key))
                {
                    ObjectFileInfo oFile = new ObjectFileInfo(folder, file, "文件");
                    foundFileList.Add(oFile);
                }
                if (folder.Contains(key))
                {
                    // A matching folder is added once for each file it contains. For example, key
                    // "rep" with C:\rep\a.txt and C:\rep\b.txt gives two C:\rep entries.
                    ObjectFileInfo oFolder = new ObjectFileInfo(folder, folder, "目录");
                    foundFolderList.Add(oFolder);
                }
            }
        }

        private void fileListView_DoubleClick(object sender, EventArgs e)
        {
            // Assumes at least one selected row. Column 1 holds the path, which Process.Start
            // opens through the shell's file association.
            ListViewItem item = fileListView.SelectedItems[0];
            string path = item.SubItems[1].Text;

            System.Diagnostics.Process.Start(path);
        }

        private void fileFastObjectListView_DoubleClick(object sender, EventArgs e)
        {
            // Looks up the row by SelectedIndex. If opening fails, a warning is shown only when
            // the file no longer exists, and any other failure is ignored.
            int index = fileFastObjectListView.SelectedIndex;
            ListViewItem item = fileFastObjectListView.Items[index];
            string path = item.SubItems[1].Text;
            try
            {
                System.Diagnostics.Process.Start(path);
            }
            catch (Exception)
            {
                if (!File.Exists(path))
                {
                    Util.ShowMessageBox("该文件已不存在！",MyMessageBoxIcon.Warning,this);
                }

            }

        }

        /// <summary>
        /// A press of any mouse button selects the node under the pointer, so a following context
        /// action works on that node.
        /// </summary>
        private void tv_colleague_MouseDown(object sender, MouseEventArgs e)
        {
            Point p = new Point(e.X, e.Y);
            TreeNode tn = tv_colleague.GetNodeAt(p);
            if (tn != null)
            {
                tv_colleague.SelectedNode = tn;
            }
        }
        /// <summary>
        /// 退出切换用户
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void changeUser_Click(object sender, EventArgs e)
        {
  
            // Runs the same flow as request code 16.
            ChangeUser();
            
        }

        //退出切换用户
        public void ChangeUser()
        {
            // Only OK continues. The controller's ExitProgram result is ignored, the offline
            // status is sent, the tray icon is hidden, and a new instance starts with the argument
            // "change". This process is not exited here.
            DialogResult answer = MyMessageBox.Show(null, "您确定要退出，更换其他帐号登录吗?", "退出提示", MyMessageBoxIcon.Question, MyMessageBoxButtons.OKCancel);
            if (answer == DialogResult.OK)
            {
                //退出Mobile Cloud进程
                norsarelFileProgram.GetMainController().ExitProgram();
                //离线状态通知
                OnlineStautsNotify(2);
                tuopan.Visible = false;
                string execuate = Application.ExecutablePath.ToString();
                Process proecess = new Process();
                try
                {
                    proecess.StartInfo.UseShellExecute = true;
                    proecess.StartInfo.FileName = execuate;
                    proecess.StartInfo.Arguments = "change";
                    proecess.Start();
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
            }
        }
        /// <summary>
        /// 消息闪烁
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void message_Tick(object sender, EventArgs e)
        {
            // Each tick, while chats are pending, swaps the tray icon between the normal and the
            // empty image, making it blink.
            if (chatId.Count > 0)
            {
                if (iconFlag)
                {
                    setIconImg(0);
                    iconFlag = !iconFlag;
                }
                else
                {
                    setIconImg(1);
                    iconFlag = !iconFlag;
                }
                //闪烁的节点处理
                foreach (string chat in chatId)
                {
                    // Each pending id is searched under every root node of the contact tree with
                    // FindNode.
                    for (int i = 0; i < tv_colleague.Nodes.Count; i++)
                    {
                        TreeNode parentNode = tv_colleague.Nodes[i];
                        TreeNode currentNode = FindNode(parentNode, chat);
                        if (currentNode == null) { continue; }
                        Object tag = currentNode.Tag;
                        int sex = -1;
                        string id = string.Empty;
                        if (tag != null)
                        {
                            // The tag's sex string becomes an int. Empty gives -1, and -1 later
                            // selects the same image as sex 1.
                            DepartmetnTreeNode node = currentNode.Tag as DepartmetnTreeNode;
                            String strsex = node.sex;
                            if (!string.IsNullOrEmpty(strsex)) sex = Convert.ToInt32(strsex);
                            id = node.id;

                        }
                        if (currentNode != null)
                        {
                            // Nodes showing a normal image (2, 3 or 6) switch to image 100. Any
                            // other image is restored, so two ticks produce one blink.
                            if (currentNode.ImageIndex == 2 || currentNode.ImageIndex == 3
                                || currentNode.ImageIndex == 6)
                            {
                                currentNode.ImageIndex = 100;
                                currentNode.SelectedImageIndex = 100;
                            }
                            else
                            {
                                //发消息变成闪烁结束后，成员列表头像变成有新消息的那个人默认头像
                                if (IsDelayMessageMap.ContainsKey(id) && IsDelayMessageMap[id].ToString().Equals("False"))
                                {
                                    if (sex == 0)
                                    {
                                        currentNode.ImageIndex = 3;
                                        currentNode.SelectedImageIndex = 3;
                                    }
                                    else
                                    {
                                        currentNode.ImageIndex = 2;
                                        currentNode.SelectedImageIndex = 2;
                                    }
                                }
                                else
                                {
                                    currentNode.ImageIndex = 6;
                                    currentNode.SelectedImageIndex = 6;
                                }

                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 0 selects the normal tray icon and 1 the empty one. Any other index leaves the icon
        /// unchanged.
        /// </summary>
        private void setIconImg(Int32 index)
        {
            if (index == 0)
            {
                tuopan.Icon = Resources.tuopan;
            }
            else if (index == 1)

            {
                tuopan.Icon = Resources.tuopanEmpty;
            }
        }
        /// <summary>
        /// 遍历树节点
        /// </summary>
        /// <param name="tnParent"></param>
        /// <param name="strValue"></param>
        /// <returns></returns>
        private TreeNode FindNode(TreeNode tnParent, string strValue)
        {

            // Every node checked must carry a DepartmetnTreeNode tag with a non-null id, since
            // each tag is cast with as and its id is read directly.
            if (tnParent == null) return null;           
            DepartmetnTreeNode tnp =  tnParent.Tag as DepartmetnTreeNode;
            // 检查节点是否为 strValue
            if (tnp.id.Equals(strValue))
                return tnParent;
            // 检查子节点是否为 nodeValue
            if (tnParent.Nodes.Count == 0)
                return null;
            // Walks the subtree depth-first without recursion. tnCur is the node being visited and
            // tnRoot is its parent.
            TreeNode tnCur = tnParent.FirstNode, tnRoot = tnParent;
            while (tnCur != null && tnCur != tnParent)
            {
                DepartmetnTreeNode tnc = tnCur.Tag as DepartmetnTreeNode;
                if (tnc.id.Equals(strValue))
                    return tnCur;
                // A node with children is entered at its first child, and it becomes the parent
                // for the next step.
                if (tnCur.Nodes.Count > 0)
                {
                    tnRoot = tnCur;
                    tnCur = tnCur.FirstNode;
                }
                else if (tnCur != tnRoot.LastNode)
                {
                    tnCur = tnCur.NextNode;
                }
                else
                {
                    // At a parent's last child the walk climbs until it finds a parent that still
                    // has a next sibling, or until it reaches tnParent. For example, with root R
                    // holding A(a1) and B, the order is R, A, a1, B, and then it climbs to R and
                    // stops.
                    while (tnCur != tnParent && (tnCur == tnRoot.LastNode))
                    {
                        tnCur = tnRoot;
                        tnRoot = tnRoot.Parent;
                    }
                    // When the climb reaches tnParent the loop condition ends the search.
                    // Otherwise the walk moves to the next sibling of the node it climbed to.
                    if (tnCur != tnParent)
                        tnCur = tnCur.NextNode;
                }
            }
            return null;
        }

        /// <summary>
        /// 向上移动节点
        /// </summary>
        /// <param name="curNode"></param>
        private void MoveUpNode(TreeNode curNode, Boolean answer)
        {
            // Moves the node to the top of its siblings one place per recursive call. For example,
            // a node at index 3 is cloned and moved three times. At index 0 it gets the online
            // image.
            DepartmetnTreeNode info = new DepartmetnTreeNode();
            if (curNode != null)
            {
                TreeNode preNode = curNode.PrevNode;
                if (preNode == null)
                {
                    // Sex 0 gives image 3 and sex 1 gives image 2, and any other value leaves the
                    // image unchanged. The "上线了" balloon shows only when answer is false and
                    // IS_REMIND is set.
                    int sex = -1;
                    if (curNode.Tag != null)
                    {
                        DepartmetnTreeNode node = curNode.Tag as DepartmetnTreeNode;
                        string strsex = node.sex;
                        if (!string.IsNullOrEmpty(strsex)) sex = Convert.ToInt32(strsex);
                        ///显示头像图片  在线
                        if (sex == 0)
                        {
                            curNode.ImageIndex = 3;
                            curNode.SelectedImageIndex = 3;
                            if ((!answer) && MobileCloud.Program.IS_REMIND)
                            {
                                tuopan.ShowBalloonTip(200, "新提醒", curNode.Text + "上线了", ToolTipIcon.Info);
                            }
                        }
                        else if (sex == 1)
                        {
                            curNode.ImageIndex = 2;
                            curNode.SelectedImageIndex = 2;
                            if ((!answer) && MobileCloud.Program.IS_REMIND)
                            {
                                tuopan.ShowBalloonTip(200, "新提醒", curNode.Text + "上线了", ToolTipIcon.Info);
                            }
                        }
                    }
                    return;
                }
                if (preNode != null)
                {
                    // A clone goes in at the previous sibling's index and the original is removed.
                    // The node object changes on each step, so earlier references point to removed
                    // nodes.
                    TreeNode explode = (TreeNode)curNode.Clone();
                    if (curNode.Parent == null)
                    {
                        tv_colleague.Nodes.Insert(preNode.Index, explode);
                    }
                    else
                    {
                        curNode.Parent.Nodes.Insert(preNode.Index, explode);
                    }
                    curNode.Remove();
                    curNode = explode;
                }
                MoveUpNode(curNode, answer);
            }
        }
        /// <summary>
        /// Moves the node down past its siblings. A node with a null Tag is left alone.
        /// </summary>
        private void MoveDownNode(TreeNode curNode, Boolean answer)
        {
            DepartmetnTreeNode info = new DepartmetnTreeNode();
            if (curNode != null)
            {
                if (curNode.Tag != null)
                {
                    TreeNode nextNode = curNode.NextNode;
                    // Stops when there is no next sibling, when the node already shows the offline
                    // image 6, or when the next sibling has children. It then sets image 6 and, if
                    // IS_REMIND is set, shows the "离线了" balloon whatever answer is.
                    if (nextNode == null || curNode.ImageIndex == 6 || nextNode.Nodes.Count > 0)
                    {
                        ///显示头像图片  离线
                        curNode.ImageIndex = 6;
                        curNode.SelectedImageIndex = 6;

                        if (MobileCloud.Program.IS_REMIND)
                        {
                            tuopan.ShowBalloonTip(2000, "新提醒", curNode.Text + "离线了", ToolTipIcon.Info);
                        }
                        return;
                    }
                    if (nextNode != null)
                    {
                        // The clone goes in just after the next sibling and the original is
                        // removed. Each call moves the node down one place.
                        TreeNode explode = (TreeNode)curNode.Clone();
                        if (curNode.Parent == null)
                        {
                            tv_colleague.Nodes.Insert(nextNode.Index + 1, explode);
                        }
                        else
                        {
                            curNode.Parent.Nodes.Insert(nextNode.Index + 1, explode);
                        }
                        curNode.Remove();
                        curNode = explode;
                    }
                    MoveDownNode(curNode, answer);
                }

            }
        }

        /// <summary>
        /// 更新消息条数
        /// </summary>
        /// <param name="count"></param>
        public void SetMsgCount(int count)
        {

            // Only the second tab shows a badge, with the count when it is above zero and blank
            // otherwise.
            skinTabControl.MsgContent = new string[] { "", count > 0 ? Convert.ToString(count) : "", "" };
            skinTabControl.Refresh();


            // Only a rise over the previous count shows the balloon and refreshes. For example,
            // oldCount 2 and count 5 show "5". A later count of 3 shows nothing and just stores 3.
            if (count > oldCount)
            {
                tuopan.ShowBalloonTip(2000, "新的未读消息", "您有" + Convert.ToString(count) + "条未读消息", ToolTipIcon.Info);
                // msgUpdate stays true only when the system messages were not refreshed right
                // away: in the non-ISVERSION2 layout, when tab 1 is not the selected tab.
                msgUpdate = true;
                if (ISVERSION2)
                {
                    norsarelFileProgram.UpdateSystemMsg();
                    msgUpdate = false;
                }
                else
                {
                    if (skinTabControl.SelectedIndex == 1)
                    {
                        noticeListViewNew1.GetSystemMsg();
                        msgUpdate = false;
                    }
                }

            }
            oldCount = count;
            if (ISVERSION2)
            {
                norsarelFileProgram.GetMainController().SetMsgCount(oldCount);
            }

        }
        /// <summary>
        /// 鼠标悬停在托盘图标上时的处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tuopan_MouseMove(object sender, MouseEventArgs e)
        {

            // showTime counts mouse moves while chats are pending, so only the first move opens
            // the information window. InformationClose or InformationIngore sets it back to 0 so
            // the window can open again.
            if (chatId.Count > 0)
            {
                showTime++;
                if (showTime == 1)
                {
                    FrmInformation frmInformation = new FrmInformation(this.userParam.name, messageMap, this);
                    frmInformation.Show(this);
                }
            }
        }
        //消息块关闭时运行时
        public void InformationClose()
        {
            showTime = 0;
        }
        //忽略
        public void InformationIngore()
        {
            // Dismisses every pending message. It clears messageMap, restores each blinking node
            // (image 100) by the same rules message_Tick uses, and resets the matching group
            // items.
            showTime = 0;
            messageMap.Clear();
            foreach (string id in chatId)
            {
                for (int i = 0; i < tv_colleague.Nodes.Count; i++)
                {
                    TreeNode parentNode = tv_colleague.Nodes[i];
                    TreeNode currentNode = FindNode(parentNode, id);
                    if (currentNode == null) continue;
                    Object tag = currentNode.Tag;
                    int sex = -1;
                    string userid = string.Empty;
                    if (tag != null)
                    {
                        DepartmetnTreeNode node = currentNode.Tag as DepartmetnTreeNode;
                        String strsex = node.sex;
                        if (!string.IsNullOrEmpty(strsex)) sex = Convert.ToInt32(strsex);
                       userid = node.id;

                    }
                    // Only nodes caught on the blink image 100 are changed. Nodes showing their
                    // normal image already keep it.
                    if (currentNode != null && currentNode.ImageIndex == 100)
                    {
                        if (IsDelayMessageMap.ContainsKey(userid) && IsDelayMessageMap[userid].ToString().Equals("False"))
                        {
                            if (sex == 0)
                            {
                                currentNode.ImageIndex = 3;
                                currentNode.SelectedImageIndex = 3;
                            }
                            else
                            {
                                currentNode.ImageIndex = 2;
                                currentNode.SelectedImageIndex = 2;
                            }
                        }
                        else
                        {
                            currentNode.ImageIndex = 6;
                            currentNode.SelectedImageIndex = 6;
                        }

                    }
                }
            }
            //处理消息初始化
            CCWin.SkinControl.ChatListItem.ChatListSubItemCollection subItems = this.chatListBox1.Items[0].SubItems;//获取所有子项
            // Only the first ChatListBox group is scanned, and each of its item tags is cast to
            // DisscussionGroup.
            foreach (CCWin.SkinControl.ChatListSubItem item in subItems)
            {
                DisscussionGroup group = item.Tag as DisscussionGroup;
                if (chatId != null && chatId.Contains(group.id))
                {
                    item.IsTwinkle = false;
                    item.HeadImage = Resources.norsarel_group_big;
                }
            }

            // chatId is cleared only after both loops have read it. Clearing it also stops
            // message_Tick from blinking.
            chatId.Clear();
            // Restores the tray icon from the form's resources, in case the last tick left the
            // empty image showing.
            tuopan.Icon = (Icon)resources.GetObject("tuopan.Icon");
        }

    }
}
