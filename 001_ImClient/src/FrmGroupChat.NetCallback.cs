/*
 * Handles the server's replies to this group chat form's HTTP requests and starts the UI updates
 * and follow-up requests they need. NetCallback parses each JSON reply, reads its `success` and
 * `msg` fields, then switches on the request type number that the sender passed to NetRequestTask.
 * The helpers showHistory, showPagedHistory, sendMessage and updateMessage send requests with
 * types 12, 13, 7 and 0x22, so replies to the first three come back into the matching cases here.
 * The cases share the file list mfList, the two display models model and hisModel, and the paging
 * fields currentPage and pageTotal. Alongside this are layout handlers that resize the chat
 * controls when skinPanel1 is toggled, and FindShowName, which maps a user id to a display name.
 */
using agsXMPP;
using agsXMPP.protocol.client;
using CCWin;
using ControlExs;
using ImClient.Chat;
using ImClient.dialog;
using ImClient.net;
using ImClient.util;
using MobileCloud.com;
using log4net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Web;
using System.Windows.Forms;
using Message = agsXMPP.protocol.client.Message;

namespace ImClient
{
    public partial class FrmGroupChat : CCSkinMain, INetCallback, CreateDialogCallback, ChatHandle
    {
        /// <summary>
        /// param[0] should be the raw response body. If it is not a string, or is null or empty,
        /// nothing happens. Text that is not JSON makes JObject.Parse throw, and this method does
        /// not catch that. Each case ends in `return`, and a `break` inside a case only leaves the
        /// switch, after which the method ends, so both have the same effect. Request types with no
        /// case, including 0x22 from updateMessage, are parsed and then ignored.
        /// </summary>
        public void NetCallback(int requestType, params object[] param)
        {
            string response = param[0] as string;
            if (!string.IsNullOrEmpty(response))
            {
                bool success = false;
                string message;
                JObject json = JObject.Parse(response);
                string successValue = CommonUtil.GetJsonValue(json.Children(), "success");
                message = CommonUtil.GetJsonValue(json.Children(), "msg");
                // If GetJsonValue yields null, Convert.ToBoolean returns false. Text other than
                // "true" or "false" (in any letter case) throws FormatException.
                success = Convert.ToBoolean(successValue);
                string data;
                JToken token;
                switch (requestType)
                {
                    // Reply to sendMessage. The stored record is turned into a MessageNew, and if
                    // it carries a file, the server record id is copied onto that file as
                    // messageId. That id is what updateMessage later sends as `id` for this
                    // message.
                    case 7:
                        if (success)
                        {
                            token = json["data"];
                            if ((token == null) || !(token is JObject))
                            {
                                break;
                            }
                            data = token.ToString();
                            MessageHistory history = JsonConvert.DeserializeObject<MessageHistory>(data);
                            MessageNew messageNew = TransformMessage(history.message);
                            MessageFile msgFile = messageNew.msgFile;
                            // Only the first mfList entry whose outerLinkId matches is replaced.
                            // If the stored message has no file, msgFile is null and the list is
                            // left unchanged.
                            for (int i = 0; i < mfList.Count; i++)
                            {
                                if (msgFile != null && (mfList[i].outerLinkId != null) && mfList[i].outerLinkId.Equals(msgFile.outerLinkId))
                                {
                                    msgFile.messageId = history.id;
                                    // The replacement is appended at the end, so the loop stops
                                    // there.
                                    mfList.RemoveAt(i);
                                    mfList.Add(msgFile);
                                    break;
                                }
                            }
                        }
                        return;

                    // Reply to showHistory with the full, unpaged history. A deserialization error
                    // is written to the console and the reply is dropped.
                    case 12:
                        if (success)
                        {
                            token = json["data"];
                            if ((token == null) || !(token is JArray))
                            {
                                break;
                            }
                            data = token.ToString();
                            try
                            {
                                List<MessageHistory> histories = JsonConvert.DeserializeObject<List<MessageHistory>>(data);
                                processMessageHistory(histories);
                            }
                            catch (Exception exception)
                            {
                                Console.WriteLine(exception.Message);
                            }
                        }
                        return;

                    // Reply to showPagedHistory. The paging fields come from the server's page
                    // object, not from the values that were requested.
                    case 13:
                        if (success)
                        {
                            token = json["data"];
                            if ((token == null) || !(token is JObject))
                            {
                                break;
                            }
                            data = token.ToString();
                            NorsarelPage<MessageHistory> page = JsonConvert.DeserializeObject<NorsarelPage<MessageHistory>>(data);
                            currentPage = page.currentPage;
                            pageTotal = page.pageTotal;
                            // This is the size of whichever page was just loaded, not necessarily
                            // page 1. A null `datas` list throws here.
                            firstPageSize = page.datas.Count;
                            // With a single page, all four paging buttons are turned off. With
                            // more pages, this case leaves their state unchanged.
                            if (pageTotal == 1)
                            {
                                toolStripButton3.Enabled = false;
                                toolStripButton4.Enabled = false;
                                toolStripButton5.Enabled = false;
                                toolStripButton6.Enabled = false;
                            }
                            processMessageHistory(page.datas);
                        }
                        return;

                    // Reply carrying the member list. listView1 is rebuilt with online members
                    // first and offline ones after, each group kept in server order. The history
                    // page is requested only after this list is filled, and FindShowName reads
                    // names from this list.
                    case 3:
                        if (success)
                        {
                            token = json["data"];
                            if ((token == null) || !(token is JArray))
                            {
                                break;
                            }
                            data = token.ToString();
                            List<DisscussionMemberGroup> members = JsonConvert.DeserializeObject<List<DisscussionMemberGroup>>(data);
                            // BeginUpdate and EndUpdate hold off repainting while the items are
                            // cleared and added back.
                            listView1.BeginUpdate();
                            listView1.Items.Clear();
                            List<ListViewItem> onlineItems = new List<ListViewItem>();
                            List<ListViewItem> offlineItems = new List<ListViewItem>();
                            foreach (DisscussionMemberGroup member in members)
                            {
                                ListViewItem item = new ListViewItem
                                {
                                    Tag = member
                                };
                                // The current user is always placed with the online members,
                                // whatever isOnline reports.
                                if (CommonUtil.isOnline(member.memberUserId) || member.memberUserId == userParam.userId)
                                {
                                    string sex = member.sex;
                                    if ((sex != null) && (sex.Length > 0))
                                    {
                                        // The `sex` text is used directly as the image index, so
                                        // "1" selects image 1. Non-numeric text throws
                                        // FormatException. Offline members always get index 2.
                                        item.ImageIndex = Convert.ToInt32(sex);
                                    }
                                    else
                                    {
                                        item.ImageIndex = 0;
                                    }
                                    onlineItems.Add(item);
                                }
                                else
                                {
                                    item.ImageIndex = 2;
                                    offlineItems.Add(item);
                                }
                                item.Text = member.memberShowName;
                            }
                            foreach (ListViewItem item in onlineItems)
                            {
                                listView1.Items.Add(item);
                            }
                            foreach (ListViewItem item in offlineItems)
                            {
                                listView1.Items.Add(item);
                            }
                            onlineItems.Clear();
                            offlineItems.Clear();
                            listView1.EndUpdate();
                            showPagedHistory(currentPage, PAGE_SIZE);
                        }
                        return;

                    // This reads `success` a second time, which gives the same value already
                    // checked, so a successful reply always leads to GetDiscussionMemberList.
                    case 4:
                        if (!success)
                        {
                            break;
                        }
                        data = CommonUtil.GetJsonValue(json.Children(), "success");
                        if (Convert.ToBoolean(data))
                        {
                            GetDiscussionMemberList();
                        }
                        return;

                    // Reply after a file was shared into a storage space. All fftRelationInfos
                    // entries are folded into one MessageFile. Each loop pass overwrites its
                    // fields, so the file ends up with the last entry's values. keyValues gathers
                    // a targetId-to-relation-id pair for every entry that has a targetId.
                    case 26:
                        if (success)
                        {
                            token = json["data"];
                            if (token == null)
                            {
                                break;
                            }
                            string dataText = token.ToString();
                            JObject dataJson = JObject.Parse(dataText);
                            JToken relationToken = dataJson["fftRelationInfos"];
                            string oldId = string.Empty;
                            // `jsonStr` carries the id of the placeholder entry in mfList.
                            // SendMessage_File uses it, as oldId, to find that entry and change
                            // its control id.
                            oldId = CommonUtil.GetJsonValue(dataJson.Children(), "jsonStr");
                            if ((relationToken == null) || !(relationToken is JArray))
                            {
                                break;
                            }
                            string relationText = relationToken.ToString();
                            List<FftInfo> fftInfos = JsonConvert.DeserializeObject<List<FftInfo>>(relationText);
                            MessageFile file = new MessageFile();
                            List<UserFFTKeyValue> keyValues = new List<UserFFTKeyValue>();
                            // With an empty or null list, a MessageFile with default fields and an
                            // empty ufkvList is still sent.
                            if ((fftInfos != null) && (fftInfos.Count > 0))
                            {
                                foreach (FftInfo info in fftInfos)
                                {
                                    UserFFTKeyValue keyValue = new UserFFTKeyValue();
                                    file.id = info.outerLinkId;
                                    file.fileName = info.fileName;
                                    file.fileSize = Convert.ToString(info.fileSize);
                                    file.fileType = Convert.ToInt16(info.fileType);
                                    file.outerLinkId = info.outerLinkId;
                                    file.fftRelationId = info.id;
                                    file.enterFFTId = info.fileId;
                                    file.targetId = info.targetId;
                                    file.targetFileId = info.targetFileId;
                                    if (info.targetId != null)
                                    {
                                        keyValue.key = info.targetId;
                                        keyValue.value = info.id;
                                        keyValues.Add(keyValue);
                                    }
                                }
                            }
                            file.oldId = oldId;
                            file.isLocal = 2;
                            file.ufkvList = keyValues;
                            SendMessage_File(file);
                        }
                        else if (message.Equals(""))
                        {
                            MyMessageBox.Show(null, "文件不存在，可能已被删除。", "找不到该文件", MyMessageBoxIcon.Error, MyMessageBoxButtons.OK, null, -1, new object[0]);
                        }
                        else
                        {
                            MyMessageBox.Show(null, message, "发送失败", MyMessageBoxIcon.Error, MyMessageBoxButtons.OK, null, -1, new object[0]);
                        }
                        return;

                    // On success this reads `data` but does nothing with it.
                    case 27:
                        if (success)
                        {
                            token = json["data"];
                        }
                        return;

                    // Reply to a recall. Only the first returned outerLinkId is compared, and
                    // every mfList entry that matches it is marked isLocal 4. The display change
                    // is made in hisModel always, but in model only while page 1 is shown. The
                    // changed file is then saved on the server through updateMessage.
                    case 28:
                        if (success)
                        {
                            token = json["data"];
                            if ((token == null) || !(token is JArray))
                            {
                                break;
                            }
                            List<string> outerLinkIds = JsonConvert.DeserializeObject<List<string>>(token.ToString());
                            if ((outerLinkIds == null) || (outerLinkIds.Count <= 0))
                            {
                                break;
                            }
                            foreach (MessageFile recalledFile in mfList)
                            {
                                if (outerLinkIds[0].Equals(recalledFile.outerLinkId))
                                {
                                    recalledFile.isLocal = 4;
                                    // Only page 1 is mirrored in the live view model, so entries
                                    // on other pages are updated in hisModel alone.
                                    if (currentPage == 1)
                                    {
                                        model.file(recalledFile.outerLinkId, -1, "已撤回");
                                        model.changeControlId(recalledFile.id, recalledFile.id, recalledFile);
                                    }
                                    hisModel.file(recalledFile.outerLinkId, -1, "已撤回");
                                    hisModel.changeControlId(recalledFile.id, recalledFile.id, recalledFile);
                                    updateMessage(recalledFile);
                                }
                            }
                        }
                        else
                        {
                            MyMessageBox.Show(null, message, "撤回失败", MyMessageBoxIcon.Error, MyMessageBoxButtons.OK, null, -1, new object[0]);
                        }
                        return;

                    // Reply confirming that an offline file was received. If `data` is missing, an
                    // empty MessageFile is used, so the model calls get a null id.
                    case 30:
                        if (success)
                        {
                            token = json["data"];
                            MessageFile receivedFile = new MessageFile();
                            if (token != null)
                            {
                                string fileText = token.ToString();
                                receivedFile = JsonConvert.DeserializeObject<MessageFile>(fileText);
                            }
                            // The control id is passed as both the old and the new id, which
                            // refreshes the entry's stored data without renaming it. Status code 7
                            // with the file path then sets its shown state.
                            model.changeControlId(receivedFile.id, receivedFile.id, receivedFile);
                            hisModel.changeControlId(receivedFile.id, receivedFile.id, receivedFile);
                            updateMessage(receivedFile);
                            model.file(receivedFile.id, 7, receivedFile.path);
                            hisModel.file(receivedFile.id, 7, receivedFile.path);
                            string logText = "对方已成功接收了您发送的离线文件\"" + receivedFile.fileName + "\"(" + CountSize(Convert.ToInt64(receivedFile.fileSize)) + ")。";
                            logText = "[log:]" + logText;
                            logText = HttpUtility.UrlEncode(logText, Encoding.UTF8);
                            Message logMessage = new Message(m_RoomJid, MessageType.chat, logText)
                            {
                                Subject = Cuser
                            };
                        }
                        else
                        {
                            MyMessageBox.Show(null, "文件不存在，原因：" + message, "找不到该文件", MyMessageBoxIcon.Error, MyMessageBoxButtons.OK, null, -1, new object[0]);
                        }
                        return;

                    // Reply with the storage-space record for a file the other side received.
                    // isLocal is set as follows: receiveType 0 gives 0. Otherwise an empty or null
                    // targetShareId gives 1, and a non-empty one gives 3. For example, receiveType
                    // "2" with targetShareId "" gives 1.
                    case 0x1d:
                        if (success)
                        {
                            token = json["data"];
                            MessageFile fftFile = new MessageFile();
                            // If `data` is not an object, fftFile keeps a null id.
                            // string.Equals(null) is false, so no mfList entry is then updated.
                            if ((token != null) && (token is JObject))
                            {
                                string infoText = token.ToString();
                                FftInfo fftInfo = JsonConvert.DeserializeObject<FftInfo>(infoText);
                                if (fftInfo != null)
                                {
                                    fftFile.id = fftInfo.outerLinkId;
                                    fftFile.fileName = fftInfo.fileName;
                                    fftFile.fileSize = Convert.ToString(fftInfo.fileSize);
                                    fftFile.fileType = Convert.ToInt16(fftInfo.fileType);
                                    fftFile.outerLinkId = fftInfo.outerLinkId;
                                    fftFile.fftRelationId = fftInfo.id;
                                    fftFile.enterFFTId = fftInfo.fileId;
                                    if (Convert.ToInt16(fftInfo.receiveType) == 0)
                                    {
                                        fftFile.isLocal = 0;
                                    }
                                    else if ((fftInfo.targetShareId == null) || (fftInfo.targetShareId == ""))
                                    {
                                        fftFile.isLocal = 1;
                                    }
                                    else
                                    {
                                        fftFile.isLocal = 3;
                                    }
                                    fftFile.targetFileId = fftInfo.targetFileId;
                                }
                            }
                            string filePath = string.Empty;
                            // Matching entries keep their own path and only take the new
                            // enterFFTId, isLocal and targetFileId. Both models are refreshed and
                            // the change is saved through updateMessage.
                            foreach (MessageFile existingFile in mfList)
                            {
                                if (existingFile.id.Equals(fftFile.id))
                                {
                                    filePath = existingFile.path;
                                    existingFile.enterFFTId = fftFile.enterFFTId;
                                    existingFile.isLocal = fftFile.isLocal;
                                    existingFile.targetFileId = fftFile.targetFileId;
                                    model.changeControlId(existingFile.id, existingFile.id, existingFile);
                                    hisModel.changeControlId(existingFile.id, existingFile.id, existingFile);
                                    updateMessage(existingFile);
                                    model.file(existingFile.id, 7, filePath);
                                    hisModel.file(existingFile.id, 7, filePath);
                                }
                            }
                            string receiveText = "对方已成功接收了您发送的离线文件\"" + fftFile.fileName + "\"(" + CountSize(Convert.ToInt64(fftFile.fileSize)) + ")。";
                            receiveText = "[log:]" + receiveText;
                            receiveText = HttpUtility.UrlEncode(receiveText, Encoding.UTF8);
                            Message receiveMessage = new Message(m_RoomJid, MessageType.chat, receiveText)
                            {
                                Subject = Cuser
                            };
                        }
                        else
                        {
                            MyMessageBox.Show(null, "文件不存在，原因：" + message, "找不到该文件", MyMessageBoxIcon.Error, MyMessageBoxButtons.OK, null, -1, new object[0]);
                        }
                        return;

                    // Reply to a download lookup. On success, a MessageFile is built from the
                    // returned file info and handed to DownlaodFile with `true` and 0.
                    case 0x1f:
                        if (success)
                        {
                            token = json["data"];
                            if ((token == null) || (token == null))
                            {
                                break;
                            }
                            string fileInfoText = token.ToString();
                            NorsarelFileInfo fileInfo = JsonConvert.DeserializeObject<NorsarelFileInfo>(fileInfoText);
                            MessageFile downloadFile = new MessageFile();
                            downloadFile.enterFFTId = fileInfo.Id;
                            downloadFile.fileName = fileInfo.FileName;
                            downloadFile.ownerId = fileInfo.OwnerId;
                            downloadFile.fileSize = fileInfo.FileSize.ToString();
                            DownlaodFile(downloadFile, true, 0);
                        }
                        else
                        {
                            // Only the two fixed failure texts tested here offer to receive the
                            // file again. Any other failure text is shown as the reason and the
                            // case ends.
                            if (!(message.Equals("已被该FFT移除") || message.Equals("该FFT已被删除")))
                            {
                                MyMessageBox.Show(null, "文件不存在，原因：" + message, "找不到该文件", MyMessageBoxIcon.Error, MyMessageBoxButtons.OK, null, -1, new object[0]);
                                return;
                            }
                            if (MyMessageBox.Show(null, "该文件不存在，可能已经被删除或移动位置，重新接收该文件？", "找不到该文件", MyMessageBoxIcon.Error, MyMessageBoxButtons.OKCancel, null, -1, new object[0]) == DialogResult.OK)
                            {
                                // On this failure path, `data` holds an enterFFTId rather than an
                                // object. Every mfList entry with that id is set to status 5, with
                                // text that depends on its isUpload flag.
                                token = json["data"];
                                if (token == null)
                                {
                                    return;
                                }
                                string enterFFTId = token.ToString();
                                foreach (MessageFile sentFile in mfList)
                                {
                                    if (sentFile.enterFFTId.Equals(enterFFTId))
                                    {
                                        string permission = sentFile.isUpload ? "上传、下载" : "仅下载";
                                        model.file(sentFile.id, 5, permission);
                                        hisModel.file(sentFile.id, 5, permission);
                                    }
                                }
                            }
                        }
                        return;

                    // Reply to an open-file request. The file's folder view is opened in Explorer,
                    // with the path quoted so that spaces survive.
                    case 32:
                        if (success)
                        {
                            token = json["data"];
                            MessageFile openedFile = new MessageFile();
                            if (token != null)
                            {
                                string openedText = token.ToString();
                                openedFile = JsonConvert.DeserializeObject<MessageFile>(openedText);
                            }

                            try
                            {
                                // A null or empty path is passed on unchanged. Otherwise
                                // GetFullPath resolves a relative path against the process's
                                // current directory. Any exception from that or from Process.Start
                                // shows the not-found box instead.
                                string openedPath = string.IsNullOrEmpty(openedFile.path) ? openedFile.path : System.IO.Path.GetFullPath(openedFile.path);
                                System.Diagnostics.Process.Start("explorer.exe", "\"" + openedPath + "\"");
                            }
                            catch
                            {
                                MyMessageBox.Show(null, "文件\" " + openedFile.fileName + "\"不存在，可能已被删除。", "找不到该文件", MyMessageBoxIcon.Error, MyMessageBoxButtons.OK, null, -1, new object[0]);
                            }
                        }
                        else
                        {
                            MyMessageBox.Show(null, "文件不存在，原因：" + message, "找不到该文件", MyMessageBoxIcon.Error, MyMessageBoxButtons.OK, null, -1, new object[0]);
                        }
                        return;
                }
            }
        }

        /// <summary>
        /// Formats a byte count with two decimals, using the current culture, in binary units. For
        /// example, 500 gives "500.00 Byte", 1536 gives 1536/1024 = "1.50 K", and 3221225472 gives
        /// "3.00 G". Negative values fall into the first branch.
        /// </summary>
        public static string CountSize(long Size)
        {
            string result = "";
            long bytes = 0L;
            bytes = Size;
            // The long is widened to double for this comparison. The branches cover every long
            // value, so result is never left empty.
            if (bytes < 1024.0)
            {
                result = bytes.ToString("F2") + " Byte";
            }
            else if ((bytes >= 1024.0) && (bytes < 1048576L))
            {
                double kilobytes = bytes / 1024.0;
                result = kilobytes.ToString("F2") + " K";
            }
            else if ((bytes >= 1048576L) && (bytes < 1073741824L))
            {
                double megabytes = (bytes / 1024.0) / 1024.0;
                result = megabytes.ToString("F2") + " M";
            }
            else if (bytes >= 1073741824L)
            {
                result = ((bytes / 1024.0) / 1024.0 / 1024.0).ToString("F2") + " G";
            }
            return result;
        }

        /// <summary>
        /// Finishes sending a file. Each mfList entry whose id equals mf.oldId has its control
        /// switched to mf.id in both models and shows a sent status. The entry then takes mf's
        /// outerLinkId, which lets the case 7 reply find and replace it. mf is then posted to the
        /// room over XMPP and stored on the server, in that order.
        /// </summary>
        private void SendMessage_File(MessageFile mf)
        {
            foreach (MessageFile file in mfList)
            {
                string permission;
                if (file.id.Equals(mf.oldId))
                {
                    // mf takes over the placeholder's upload permission, so the permission text
                    // below and later updates see the same flag.
                    mf.isUpload = file.isUpload;
                    model.changeControlId(file.id, mf.id, mf);
                    hisModel.changeControlId(file.id, mf.id, mf);
                    // fileType 0 shows the sent-to-space text with the permission. Every other
                    // type shows the plain sent text.
                    if (mf.fileType == 0)
                    {
                        permission = (file.isUpload ? "上传、下载" : "仅下载");
                        model.file(mf.id, 1, "成功发送FFT空间，权限：" + permission);
                        hisModel.file(mf.id, 1, "成功发送FFT空间，权限：" + permission);
                    }
                    else
                    {
                        model.file(mf.id, 1, "成功发送文件");
                        hisModel.file(mf.id, 1, "成功发送文件");
                    }
                    file.outerLinkId = mf.outerLinkId;
                }
            }
            // The body is the "[fft:]" prefix followed by mf's JSON, all URL-encoded as UTF-8. The
            // same encoded text goes to the XMPP stanza and to sendMessage, and updateMessage
            // builds its body the same way.
            string message = JsonConvert.SerializeObject(mf);
            message = "[fft:]" + message;
            message = HttpUtility.UrlEncode(message, Encoding.UTF8);
            Message msg = new Message
            {
                From = new Jid(CommonUtil.GetJidFromUserId(userParam.userId))
                {
                    Resource = userParam.name
                },
                Type = MessageType.groupchat,
                To = m_RoomJid,
                Body = message
            };
            // The group name is sent as an extra attribute on the stanza, next to the standard
            // message fields.
            msg.SetAttribute("groupName", groupName);
            _connection.Send(msg);
            sendMessage(message, mf.outerLinkId);
        }

        /// <summary>
        /// Toggles skinPanel1 and resizes the chat browser, input box, tool menu and skinPanel2 to
        /// match. When maximized, showing the panel narrows these controls by webBrowser2's width
        /// and hides listView1. Hiding restores widths of form width minus 0x99 (153) or minus 0x93
        /// (147) and shows listView1. When not maximized, listView1 is not hidden.
        /// </summary>
        private void toolStripDropDownButton4_ButtonClick(object sender, EventArgs e)
        {
            if (base.WindowState == FormWindowState.Maximized)
            {
                if (!skinPanel1.Visible)
                {
                    webBrowser1.Width = base.Width - webBrowser2.Width;
                    txtSMsg.Width = base.Width - webBrowser2.Width;
                    skToolMenu.Width = base.Width - webBrowser2.Width;
                    skinPanel2.Width = base.Width - webBrowser2.Width;
                    skinPanel1.Visible = true;
                    listView1.Visible = false;
                    // The two paging buttons are turned off when there is at most one page. This
                    // happens only in this branch and in the narrow-window branch below.
                    if (pageTotal <= 1)
                    {
                        toolStripButton5.Enabled = false;
                        toolStripButton6.Enabled = false;
                    }
                }
                else
                {
                    skinPanel1.Visible = false;
                    webBrowser1.Width = base.Width - 0x99;
                    txtSMsg.Width = base.Width - 0x99;
                    skToolMenu.Width = base.Width - 0x93;
                    skinPanel2.Width = base.Width - 0x93;
                    listView1.Visible = true;
                }
            }
            else if (!skinPanel1.Visible)
            {
                // 0x2d3 is 723, the same limit skinButton1_Click writes in decimal. At exactly
                // 723, showing takes this branch, but hiding below uses `>`, so it falls through
                // to the fixed sizes.
                if (base.Width >= 0x2d3)
                {
                    webBrowser1.Width = base.Width - webBrowser2.Width;
                    txtSMsg.Width = base.Width - webBrowser2.Width;
                    skToolMenu.Width = base.Width - webBrowser2.Width;
                    skinPanel2.Width = base.Width - webBrowser2.Width;
                }
                else
                {
                    // The form grows by 180 and the four controls shrink by 180 each, which frees
                    // 360 pixels of width for the panel.
                    base.Width += 180;
                    webBrowser1.Width -= 180;
                    txtSMsg.Width -= 180;
                    skToolMenu.Width -= 180;
                    skinPanel2.Width -= 180;
                    if (pageTotal <= 1)
                    {
                        toolStripButton5.Enabled = false;
                        toolStripButton6.Enabled = false;
                    }
                }
                skinPanel1.Visible = true;
            }
            else
            {
                skinPanel1.Visible = false;
                if (base.Width > 0x2d3)
                {
                    webBrowser1.Width = base.Width - 0x99;
                    txtSMsg.Width = base.Width - 0x99;
                    skToolMenu.Width = base.Width - 0x93;
                    skinPanel2.Width = base.Width - 0x93;
                }
                else
                {
                    // Fixed small layout: the form is 0x21f (543) wide, the controls are 390 wide
                    // and the tool menu is 0x18b (395) wide.
                    base.Width = 0x21f;
                    webBrowser1.Width = 390;
                    txtSMsg.Width = 390;
                    skToolMenu.Width = 0x18b;
                    skinPanel2.Width = 390;
                }
            }
        }

        /// <summary>
        /// Closes skinPanel1 and shows listView1 again. It uses offsets of 180 and 0xae (174),
        /// which differ from the 153 and 147 used when the panel is hidden through
        /// toolStripDropDownButton4. Forms 723 wide or narrower get the same fixed sizes as that
        /// handler.
        /// </summary>
        private void skinButton1_Click(object sender, EventArgs e)
        {
            skinPanel1.Visible = false;
            listView1.Visible = true;
            if (base.WindowState == FormWindowState.Maximized)
            {
                webBrowser1.Width = base.Width - 180;
                txtSMsg.Width = base.Width - 180;
                skToolMenu.Width = base.Width - 0xae;
                skinPanel2.Width = base.Width - 0xae;
            }
            else if (base.Width > 723)
            {
                webBrowser1.Width = base.Width - 180;
                txtSMsg.Width = base.Width - 180;
                skToolMenu.Width = base.Width - 0xae;
                skinPanel2.Width = base.Width - 0xae;
            }
            else
            {
                base.Width = 0x21f;
                webBrowser1.Width = 390;
                txtSMsg.Width = 390;
                skToolMenu.Width = 0x18b;
                skinPanel2.Width = 390;
            }
        }

        /// <summary>
        /// Requests the full group history with request type 12, so the reply is handled by case
        /// 12. The query values are appended without URL-encoding.
        /// </summary>
        private void showHistory()
        {
            string url = ((WebToolkit.BASE_URL + WebToolkit.MESSAGE_HISTORY) + "?userId=" + userParam.userId) + "&sessionId=" + userParam.sessionId + "&toUserId=" + roomId + "&isGroupChat=1";
            new NetRequestTask(12, this).Execute(url, null);
        }

        /// <summary>
        /// The rich text box is cleared before the request, so it stays empty until the case 13
        /// reply is handled. The parameter shadows the currentPage field, and that field is set
        /// from the reply, not here. roomId is sent as both toUserId and discussId.
        /// </summary>
        private void showPagedHistory(int currentPage, int pageSize)
        {
            rtfRichTextBox1.Clear();
            string url = string.Concat(new object[] { Convert.ToString(WebToolkit.BASE_URL), Convert.ToString(WebToolkit.MESSAGE_PAGED_HISTORY), "?userId=", Convert.ToString(userParam.userId), "&sessionId=", Convert.ToString(userParam.sessionId), "&toUserId=", Convert.ToString(roomId), "&isGroupChat=1&pageSize=", Convert.ToString(pageSize), "&current=", Convert.ToString(currentPage), "&discussId=", Convert.ToString(roomId) });
            new NetRequestTask(13, this).Execute(url, null);
        }

        /// <summary>
        /// Stores a chat message on the server with request type 7, and the case 7 reply assigns
        /// its messageId. `message` is added to the posted parameters as given, so the caller must
        /// URL-encode it first, as SendMessage_File does. The default outerLinkId sends an empty
        /// parameter.
        /// </summary>
        private void sendMessage(string message, string outerLinkId = "")
        {
            string url = WebToolkit.BASE_URL + WebToolkit.ADD_MESSAGE + "?userId=" + userParam.userId + "&sessionId=" + userParam.sessionId;
            string param = "&toRelateId=" + roomId + "&message=" + message + "&fromUserId=" + userParam.userId + "&isGroupChat=1&outerLinkId=" + outerLinkId;
            new NetRequestTask(7, this).Execute(url, param);
        }

        /// <summary>
        /// Saves a changed file entry over its stored message, addressed by mf.messageId, which the
        /// case 7 reply set. The body has the same prefix and encoding as SendMessage_File, so
        /// stored and sent messages share one format. The 0x22 reply has no case in NetCallback.
        /// </summary>
        private void updateMessage(MessageFile mf)
        {
            string body = JsonConvert.SerializeObject(mf);
            body = "[fft:]" + body;
            body = HttpUtility.UrlEncode(body, Encoding.UTF8);
            string url = WebToolkit.BASE_URL + WebToolkit.UPDATE_MESSAGE + "?userId=" + userParam.userId + "&sessionId=" + userParam.sessionId;
            string param = "&id=" + mf.messageId + "&message=" + body;
            new NetRequestTask(0x22, this).Execute(url, param);
        }

        /// <summary>
        /// Looks up a display name. The member list filled by case 3 is checked first, then each
        /// root of the main form's colleague tree is searched with FindNode. It returns null when
        /// neither source has the id.
        /// </summary>
        private string FindShowName(string userId)
        {
            foreach (ListViewItem item in listView1.Items)
            {
                DisscussionMemberGroup tag = item.Tag as DisscussionMemberGroup;
                if (tag.memberUserId.Equals(userId))
                {
                    return tag.memberShowName;
                }
            }
            int index = 0;
            while (index < frmMain.tv_colleague.Nodes.Count)
            {
                TreeNode tnParent = frmMain.tv_colleague.Nodes[index];
                TreeNode treeNode = FindNode(tnParent, userId);
                if (treeNode != null)
                {
                    DepartmetnTreeNode tag = treeNode.Tag as DepartmetnTreeNode;
                    if (tag.id.Equals(userId))
                    {
                        return tag.name;
                    }
                }
                index++;
            }
            return null;
        }

        /// <summary>
        /// Depth-first, pre-order search of tnParent's subtree without recursion. `node` is the
        /// parent whose children are being walked, and `parent` is the cursor child. It returns
        /// tnParent itself on a match. For a root R with children A (child A1) and B, it visits A,
        /// A1, B, then climbs back to R and returns null. Every visited node must have a
        /// DepartmetnTreeNode tag.
        /// </summary>
        private TreeNode FindNode(TreeNode tnParent, string strValue)
        {
            TreeNode parent;
            if (tnParent == null)
            {
                return null;
            }
            DepartmetnTreeNode tag = tnParent.Tag as DepartmetnTreeNode;
            if (tag.id.Equals(strValue))
            {
                return tnParent;
            }
            if (tnParent.Nodes.Count == 0)
            {
                return null;
            }
            TreeNode node = tnParent;
            parent = node.FirstNode;
            while (true)
            {
                if ((parent != null) && !object.ReferenceEquals(parent, tnParent))
                {
                    DepartmetnTreeNode childTag = parent.Tag as DepartmetnTreeNode;
                    if (childTag.id.Equals(strValue))
                    {
                        return parent;
                    }
                    // A node with children is entered at once, so its subtree is searched before
                    // its later siblings.
                    if (parent.Nodes.Count > 0)
                    {
                        node = parent;
                        parent = parent.FirstNode;
                        continue;
                    }
                    if (!object.ReferenceEquals(parent, node.LastNode))
                    {
                        parent = parent.NextNode;
                        continue;
                    }
                    // Climbs while the cursor is the last child of its parent. In the example,
                    // from A1 it steps up to A, and because A is not R's last child the climb
                    // stops there.
                    while (!object.ReferenceEquals(parent, tnParent) && object.ReferenceEquals(parent, node.LastNode))
                    {
                        parent = node;
                        node = node.Parent;
                    }
                    // Once the climb stops below tnParent, the cursor is not a last child, so
                    // NextNode gives its next sibling. Reaching tnParent instead makes the top of
                    // the loop return null.
                    if (!object.ReferenceEquals(parent, tnParent))
                    {
                        parent = parent.NextNode;
                    }
                    continue;
                }
                return null;
            }

        }
    }
}
