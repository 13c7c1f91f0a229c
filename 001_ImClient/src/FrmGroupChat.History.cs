/*
 * Renders a group room's stored messages and handles this room window's menus, paging buttons,
 * member list, invitations and file sharing. Two chat models are kept in step: `model` drives the
 * live view in webBrowser1, and `hisModel` drives the history view in webBrowser2. History pages
 * pass through `TransformMessage` so that file-share records can be given a state in the views and
 * merged into the shared `mfList`. Local and stored files are announced in both views, added to
 * `mfList` and counted in `firstPageSize` before the server request goes out. The paging handlers
 * move `currentPage` within `pageTotal` and call `showPagedHistory` with `PAGE_SIZE`.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using agsXMPP;
using agsXMPP.protocol.client;
using CCWin;
using agsXMPP.protocol.iq.vcard;
using ImClient.net;
using Newtonsoft.Json;
using MobileCloud;
using ControlExs;
using agsXMPP.protocol.iq.roster;
using ImClient.Chat;
using CCWin.SkinControl;
using ImClient.util;
using System.Runtime.InteropServices;
using mshtml;
using System.Data;
using System.ComponentModel;
using System.Web;
using System.IO;
using ImClient.dialog;
using ControlExs.Controls;
using CCWin.Win32;

using INetCallback = ImClient.net.INetCallback;
using WebToolkit = ImClient.util.WebToolkit;
namespace ImClient
{
    public partial class FrmGroupChat : CCSkinMain, INetCallback, CreateDialogCallback, ChatHandle
    {
        /// <summary>
        /// Takes one page of history records, puts them in oldest-first order and hands them to the
        /// chat models. On the first call it renders into both the live and history views and then
        /// clears `firstLoad`. Every later call renders into the history view only. For each record
        /// that carries a file share, it sets that file's state in the view(s) and merges the
        /// `MessageFile` into `mfList`.
        /// </summary>
        private void processMessageHistory(List<MessageHistory> _list)
        {

            // Exits when either browser is gone, so nothing is rendered and `firstLoad` keeps its
            // value for a later call.
            if (this.webBrowser1 == null || this.webBrowser1.IsDisposed || this.webBrowser2 == null || this.webBrowser2.IsDisposed)
            {
                return;
            }
            _list.Reverse();//数据表是倒排的，需要取反
            if (_list != null)
            {
                // Under VERSION_FLAG 1, records whose decoded body starts with the file marker are
                // removed in place. The i-- keeps the index on the element that slid into the
                // removed slot. Example: for [A, F, B], F is removed at i=1, i drops to 0, and the
                // next pass checks B at index 1.
                if (FrmMain.VERSION_FLAG == 1)
                {
                    //去掉shareVersion的消息传输历史
                    for (int i = 0; i < _list.Count; i++)
                    {
                        MessageHistory mh = _list[i];
                        string temp = HttpUtility.UrlDecode(mh.message);
                        if (temp.StartsWith("[fft:]"))
                        {
                            _list.RemoveAt(i);
                            i--;
                        }
                    }
                }
                // Holds the same record objects as `_list`, so a name resolved here is also seen
                // later through `_list`. Only senders other than the current user get a display
                // name from `FindShowName`; the user's own records keep whatever `fromShowName`
                // they already had.
                List<MessageHistory> actNameList = new List<MessageHistory>();
                foreach (MessageHistory mh in _list)
                {
                    if (!mh.fromUserId.Equals(userParam.userId))
                    {
                        mh.fromShowName = FindShowName( mh.fromUserId);
                    }
                    actNameList.Add(mh);
                }


                //滚屏  true
                if (firstLoad)
                {
                    // The whole page is passed to both models, with the last argument true for the
                    // live view and false for the history view. The file loop below then addresses
                    // the rendered entries by `mf.id`.
                    model.SpeakHistory(actNameList, userParam.userId, Cuser, destinationName,true);
                    hisModel.SpeakHistory(actNameList, userParam.userId, Cuser, destinationName, false);
                    foreach (MessageHistory mh in _list)
                    {
                        // Only bodies with the file marker yield a non-null `msgFile`; plain chat
                        // records are skipped by the null check below.
                        MessageNew mn = TransformMessage(mh.message);
                        MessageFile mf = mn.msgFile;
                        if (mf != null)
                        {
                            // Copies the stored record id into the file object and passes the
                            // updated object to both views under its unchanged id.
                            mf.messageId = mh.id;
                            model.changeControlId(mf.id, mf.id, mf);
                            hisModel.changeControlId(mf.id, mf.id, mf);
                            // The permission label depends only on `isUpload`: upload-and-download
                            // when true, download-only when false.
                            string linkTypeName = mf.isUpload ? "上传、下载" : "仅下载";
                            // A record with isLocal 4 is shown as withdrawn with state -1, and
                            // no sent or received state is applied.
                            if (mf.isLocal == 4)
                            {
                                model.file(mf.id, -1, "已撤回");
                                hisModel.file(mf.id, -1, "已撤回");
                            }
                            else if (mh.fromUserId.Equals(userParam.userId))
                            {
                                // For the user's own share, `isLocal` is set to 2 and pushed to
                                // the controls before state 1 is applied. The text depends on
                                // `fileType`: 0 gets the FFT-space text with the permission label,
                                // and any other value gets the plain "sent" text.
                                mf.isLocal = 2;
                                model.changeControlId(mf.id, mf.id, mf);
                                hisModel.changeControlId(mf.id, mf.id, mf);
                                if (mf.fileType == 0)
                                {
                                    model.file(mf.id, 1, "成功发送FFT空间，权限：" + linkTypeName);
                                    hisModel.file(mf.id, 1, "成功发送FFT空间，权限：" + linkTypeName);
                                }
                                else
                                {
                                    model.file(mf.id, 1, "成功发送文件");
                                    hisModel.file(mf.id, 1, "成功发送文件");
                                }
                            }
                            else
                            {
                                // For a received share, `fileType` 0 always gets state 6 with the
                                // permission label, whether or not a path exists. Other types get
                                // state 7 with the saved path when `mh.path` is set, and state 5
                                // otherwise.
                                if (mh.path != null)//已收到
                                {
                                    if (mf.fileType == 0)
                                    {
                                        model.file(mf.id, 6, "权限：" + linkTypeName);
                                        hisModel.file(mf.id, 6, "权限：" + linkTypeName);
                                    }
                                    else
                                    {
                                        model.file(mf.id, 7, "成功存至" + mh.path);
                                        hisModel.file(mf.id, 7, "成功存至" + mh.path);
                                    }
                                }
                                else
                                {
                                    if (mf.fileType == 0)
                                    {
                                        model.file(mf.id, 6, "权限：" + linkTypeName);
                                        hisModel.file(mf.id, 6, "权限：" + linkTypeName);
                                    } else
                                    {
                                        model.file(mf.id, 5, "权限：" + linkTypeName);
                                        hisModel.file(mf.id, 5, "权限：" + linkTypeName);
                                    }

                                }
                            }
                            // Keeps the newest object per id at the end of `mfList`. An entry with
                            // the same id is removed and `mf` is appended; without a match `mf` is
                            // simply appended. Example: [a, b, c] with `mf.id` equal to b's id
                            // becomes [a, c, mf]. Entries with a null id never match. An empty
                            // list goes straight to the same `Add`.
                            if (mfList.Count > 0)
                            {
                                //拉历史;取消掉撤回的记录;
                                bool flag = false;
                                for (int k = 0; k < mfList.Count; k++)
                                {
                                    if (mfList[k].id != null && mfList[k].id.Equals(mf.id))
                                    {
                                        mfList.RemoveAt(k);
                                        mfList.Add(mf);
                                        flag = true;
                                        break;
                                    }
                                }
                                if (!flag)
                                {
                                    mfList.Add(mf);
                                }
                            }
                            else
                            {
                                mfList.Add(mf);
                            }

                        }
                    }
                    // Cleared only after a full first pass, so every later page goes to the
                    // history view alone.
                    firstLoad = false;
                }
                else
                {
                    // Paging path: the live view is left untouched and only `hisModel` gets the
                    // page.
                    hisModel.SpeakHistory(actNameList, userParam.userId, Cuser, destinationName, false);
                    foreach (MessageHistory mh in _list)
                    {
                        MessageNew mn = TransformMessage(mh.message);
                        MessageFile mf = mn.msgFile;
                        if (mf != null)
                        {
                            mf.messageId = mh.id;
                            hisModel.changeControlId(mf.id, mf.id, mf);
                            string linkTypeName = mf.isUpload ? "上传、下载" : "仅下载";
                            // Applies the same state rules as the first-load branch, but to the
                            // history view only.
                            if (mf.isLocal == 4)
                            {
                                hisModel.file(mf.id, -1, "已撤回");
                            }
                            else if (mh.fromUserId.Equals(userParam.userId))
                            {
                                mf.isLocal = 2;
                                hisModel.changeControlId(mf.id, mf.id, mf);
                                if (mf.fileType == 0)
                                {
                                    hisModel.file(mf.id, 1, "成功发送FFT空间，权限：" + linkTypeName);
                                }
                                else
                                {
                                    hisModel.file(mf.id, 1, "成功发送文件");
                                }
                            }
                            else
                            {
                                if (mh.path != null)//已收到
                                {
                                    if (mf.fileType == 0)
                                    {
                                        hisModel.file(mf.id, 6, "权限：" + linkTypeName);
                                    }
                                    else
                                    {
                                        hisModel.file(mf.id, 7, "成功存至" + mh.path);
                                    }
                                }
                                else
                                {
                                    if (mf.fileType == 0)
                                    {
                                        hisModel.file(mf.id, 6, "权限：" + linkTypeName);
                                    }
                                    else
                                    {
                                        hisModel.file(mf.id, 5, "权限：" + linkTypeName);
                                    }

                                }
                            }
                            // Same merge as in the first-load branch: a matching id is replaced
                            // and moved to the end, and otherwise `mf` is appended.
                            if (mfList.Count > 0)
                            {
                                //拉历史;取消掉撤回的记录;
                                bool flag = false;
                                for (int k = 0; k < mfList.Count; k++)
                                {
                                    if (mfList[k].id != null && mfList[k].id.Equals(mf.id))
                                    {
                                        mfList.RemoveAt(k);
                                        mfList.Add(mf);
                                        flag = true;
                                        break;
                                    }
                                }
                                if (!flag)
                                {
                                    mfList.Add(mf);
                                }
                            }
                            else
                            {
                                mfList.Add(mf);
                            }
                        }
                    }
                }


            }
        }

        /// <summary>
        /// URL-decodes the stored body. When the decoded body starts with the file marker, every
        /// occurrence of the marker is stripped (Replace is not limited to the prefix) and the rest
        /// is parsed as JSON into `msgFile`. Otherwise `message` gets the original, still-encoded
        /// text and `msgFile` is left unset. A JSON parse error is not caught here, so it reaches
        /// the caller.
        /// </summary>
        private MessageNew TransformMessage(string oldMessage)
        {
            MessageNew result = new MessageNew();
            string msg = HttpUtility.UrlDecode(oldMessage);
            if (msg.StartsWith("[fft:]"))
            {
                msg = msg.Replace("[fft:]", "");
                MessageFile file = JsonConvert.DeserializeObject<MessageFile>(msg);
                result.msgFile = file;
            }
            else
            {
                result.message = oldMessage;
            }
            return result;
        }

        /// <summary>
        /// Appends one stored message to a rich text box. A body with the rtf marker is parsed as a
        /// ChatMessage: chat type goes through `ChatHisMsg`, sp type adds nothing, and any other
        /// type also adds nothing. Any other body is appended as decoded plain text with a newline.
        /// Any exception, such as bad JSON, is swallowed and only a blank line is appended, so one
        /// bad record does not stop the caller.
        /// </summary>
        private void processMsg(SkinChatRichTextBox box, string msg)
        {


            try
            {
                msg = HttpUtility.UrlDecode(msg);
                if (msg.StartsWith("[rtf:]"))
                {
                    msg = msg.Replace("[rtf:]", "");
                    ChatMessage chatMsg = JsonConvert.DeserializeObject<ChatMessage>(msg);
                    switch (chatMsg.Type)
                    {
                        case EType.sp: break;
                        case EType.chat:
                            ChatHisMsg(box, chatMsg);
                            break;
                    }
                }
                else
                {
                    box.AppendText(msg + "\n");
                }

                // Moves the caret to the end so that `ScrollToCaret` brings the newest text into
                // view.
                box.Select(box.Text.Length, 0);
                box.ScrollToCaret();
            }
            catch (Exception)
            {
                box.AppendText("\n");
                box.ScrollToCaret();
            }

        }

        /// <summary>
        /// Writes a parsed chat message into the box. The `MsgFace` key/value pairs are first
        /// copied into a SortedArray, which is the form `AppendRichText` takes. When the message
        /// holds a foreign object, its raw RTF is appended as is: the body, faces, font and colour
        /// are not used, and no newline is added.
        /// </summary>
        private void ChatHisMsg(SkinChatRichTextBox box, ChatMessage chatMsg)
        {

            string MsgBody = chatMsg.MsgBody;
            MsgRichTextBox MsgTextBox = chatMsg.MsgTextBox;
            bool ContainsForeignObject = MsgTextBox.ContainsForeignObject;
            SortedArray<int, uint> SortedMsgFace = new SortedArray<int, uint>();
            List<CustomKeyValue> MsgFace = MsgTextBox.MsgFace;

            foreach (CustomKeyValue item in MsgFace)
            {
                SortedMsgFace.Add(item.key, item.value);
            }

            if (ContainsForeignObject == true)
            {
                box.AppendRtf(MsgTextBox.Rtf);
            }
            else
            {
                box.AppendRichText(MsgBody, SortedMsgFace, MsgTextBox.MsgFont, MsgTextBox.MsgColor);
                box.AppendText("\n");
            }
            box.ScrollToCaret();
        }

        private void FrmGroupChat_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Removes the room's entry from the connection's MessageGrabber so that stanzas for
            // `m_RoomJid` are no longer routed to this closed form.
            _connection.MessageGrabber.Remove(m_RoomJid);
        }

        /// <summary>
        /// Calls the Win32 FlashWindowEx to flash the taskbar button (FLASHW_TRAY), with
        /// FLASHW_TIMERNOFG keeping it flashing until the window comes to the foreground. A
        /// dwTimeout of 0 uses the default cursor blink rate. The API requires cbSize to hold the
        /// size of the structure.
        /// </summary>
        private void flashChat()
        {
            const uint FLASHW_TRAY = 2;
            const uint FLASHW_TIMERNOFG = 12;
            FLASHWINFO fInfo = new FLASHWINFO();

            fInfo.cbSize = Convert.ToUInt32(Marshal.SizeOf(fInfo));
            fInfo.hwnd = this.Handle;
            fInfo.dwFlags = FLASHW_TRAY | FLASHW_TIMERNOFG;
            fInfo.uCount = uint.MaxValue;
            fInfo.dwTimeout = 0;

            FlashWindowEx(ref fInfo);//开始闪烁，直到主窗口得到焦点 
        }

        /// <summary>
        /// These link handlers for the receive box, send box and RTF box all hand the clicked link
        /// text to `CommonUtil.processLink`.
        /// </summary>
        private void txtRMsg_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            CommonUtil.processLink(e.LinkText);
        }


        private void txtSMsg_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            CommonUtil.processLink(e.LinkText);
        }

        private void rtfRichTextBox1_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            CommonUtil.processLink(e.LinkText);
        }

        /// <summary>
        /// Dispatches on the clicked item's Name. Each branch first calls `Select` on the control
        /// the menu was opened on, so the action applies to that control.
        /// </summary>
        private void contextMenuOp_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            string name = e.ClickedItem.Name;
            if ("copy".Equals(name))
            {
                contextMenuOp.SourceControl.Select();
                if (contextMenuOp.SourceControl is RichTextBox)
                {
                    RichTextBox rt = (RichTextBox)contextMenuOp.SourceControl;
                    rt.Copy();
                }
                else
                {
                    //web端
                    bool rtfflag = false;

                    //先从js取
                    ChatModel model;
                    // A browser source takes its selection text from the model that belongs to it:
                    // webBrowser1 uses the live model, and any other name uses `hisModel`. The
                    // local variable `model` shadows the field, which is why `this.model` is
                    // written out. The rtf flag returned here is not used by this branch.
                    WebBrowser c = (WebBrowser)contextMenuOp.SourceControl;
                    if (c.Name.Equals("webBrowser1"))
                    {
                        model = this.model;
                    }
                    else
                    {
                        model = this.hisModel;
                    }
                    Clipboard.SetDataObject(model.GetWebBrowserSelectText(out rtfflag));
                }
            }
            else if ("paste".Equals(name))
            {
                contextMenuOp.SourceControl.Select();
                // Paste is only enabled by `contextMenuOp_Opening` when the source is txtSMsg and
                // the clipboard holds text.
                RichTextBox rt = (RichTextBox)contextMenuOp.SourceControl;
                rt.Paste();
            }
            else if ("allSelect".Equals(name))
            {
                contextMenuOp.SourceControl.Select();
                // Only rich text boxes get select-all; for a browser source the item only focuses
                // the control.
                if (contextMenuOp.SourceControl is RichTextBox)
                {
                    RichTextBox rt = (RichTextBox)contextMenuOp.SourceControl;
                    rt.SelectAll();
                }
            }
            else if ("sweet".Equals(name))
            {
                // Passes `toggleSweet` the negation of the item's Checked value as read at click
                // time. This always goes to the live model, the only view for which
                // `contextMenuOp_Opening` shows the item.
                ToolStripMenuItem ti = e.ClickedItem as ToolStripMenuItem;

                model.toggleSweet(!ti.Checked);
            }
        }


        /// <summary>
        /// Configures the menu for the control it is opening on, chosen by that control's Name. For
        /// txtSMsg, copy needs a non-empty selection and paste needs text on the clipboard. For the
        /// browsers, copy follows the flag from the matching model's `GetWebBrowserSelectText`, and
        /// paste is off. A source with any other name leaves every item as it was.
        /// </summary>
        private void contextMenuOp_Opening(object sender, CancelEventArgs e)
        {
            Control sourceControl = (sender as ContextMenuStrip).SourceControl;
            if (sourceControl.Name.Equals("txtSMsg"))
            {
                if (txtSMsg.SelectedText != null && txtSMsg.SelectedText.Length > 0)
                {
                    copy.Enabled = true;
                }
                else
                {
                    copy.Enabled = false;
                }
                if (Clipboard.ContainsText())
                {
                    paste.Enabled = true;
                }
                else
                {
                    paste.Enabled = false;
                }
                sweet.Visible = false;
            }
            else if (sourceControl.Name.Equals("webBrowser1"))
            {
                sweet.Visible = true;
                IHTMLDocument2 doc2 = webBrowser1.Document.DomDocument as IHTMLDocument2;

                IHTMLSelectionObject selObj = doc2.selection;
                // With a null selection object the copy item keeps its previous Enabled value.
                if (selObj != null)
                {
                    bool flag = false;
                    model.GetWebBrowserSelectText(out flag);
                    copy.Enabled = flag;
                }

                paste.Enabled = false;
            }
            else if (sourceControl.Name.Equals("webBrowser2"))
            {
                sweet.Visible = false;
                IHTMLDocument2 doc2 = webBrowser2.Document.DomDocument as IHTMLDocument2;

                IHTMLSelectionObject selObj = doc2.selection;
                if (selObj != null)
                {
                    bool flag = false;
                    hisModel.GetWebBrowserSelectText(out flag);
                    copy.Enabled = flag;
                }

                paste.Enabled = false;
            }

        }

        /// <summary>
        /// Shows page 1; the buttons for page 1 and the previous page are disabled and the
        /// next-page button is enabled.
        /// </summary>
        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            showPagedHistory(1, PAGE_SIZE);
            toolStripButton3.Enabled = false;
            toolStripButton4.Enabled = false;
            toolStripButton5.Enabled = true;
        }

        private void toolStripButton6_Click(object sender, EventArgs e)
        {
            // Shows the last page, `pageTotal`; its own button and the next-page button are
            // disabled, and the first/previous buttons are enabled.
            showPagedHistory(pageTotal, PAGE_SIZE);
            toolStripButton5.Enabled = false;
            toolStripButton6.Enabled = false;
            toolStripButton4.Enabled = true;
            toolStripButton3.Enabled = true;
        }

        private void toolStripButton4_Click(object sender, EventArgs e)
        {
            // Decrements before showing. Example: with `currentPage` 2 and `pageTotal` 5, the page
            // becomes 1, buttons 3 and 4 are disabled, buttons 5 and 6 are enabled, and page 1 is
            // shown.
            currentPage--;
            if ((currentPage <= 1) && (currentPage <= pageTotal))
            {
                toolStripButton4.Enabled = false;
                toolStripButton3.Enabled = false;
            }
            if (currentPage <= pageTotal)
            {
                toolStripButton5.Enabled = true;
                toolStripButton6.Enabled = true;
            }

            showPagedHistory(currentPage, PAGE_SIZE);
        }

        private void toolStripButton5_Click(object sender, EventArgs e)
        {
            // Increments before showing. Example: with `currentPage` 4 and `pageTotal` 5, the page
            // becomes 5, buttons 5 and 6 are disabled, buttons 3 and 4 are enabled, and page 5 is
            // shown.
            currentPage++;
            if (currentPage >= pageTotal)
            {
                toolStripButton5.Enabled = false;
                toolStripButton6.Enabled = false;
            }
            if (currentPage >= 1)
            {
                toolStripButton3.Enabled = true;
                toolStripButton4.Enabled = true;
            }
            showPagedHistory(currentPage, PAGE_SIZE);
        }

        private void listView1_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            // Cancels every resize and restores the current width, so the member list's columns
            // cannot be dragged.
            e.Cancel = true;
            e.NewWidth = listView1.Columns[e.ColumnIndex].Width;
        }

        private void skinLabel2_Click(object sender, EventArgs e)
        {
            // Opens the discussion-group dialog for this room with this form as its callback. Of
            // the callback members in this file, only `Modify` takes any action.
            CreateDisSecond cds = new CreateDisSecond(userParam, this, this.roomId, true);
            cds.Show();
        }

        #region 实现创建讨论组接口
        /// <summary>
        /// The three members below satisfy the dialog's callback interface and take no action in
        /// this form.
        /// </summary>
        public void FirstOk(string name, bool isRename, string discussGroupId)
        {
        }

        public void SecondPre()
        {
        }

        public void SecondCreate(List<string> userIds)
        {
        }
        #endregion


        /// <summary>
        /// Joins the ids with commas and no trailing comma; for example, [u1, u2, u3] becomes
        /// "u1,u2,u3". The invitation request is built first, so the URL still contains the current
        /// user's id if the list has it; `sendInviteMsg` then removes that id from the caller's
        /// list. The ids are not URL-encoded. NetRequestTask reports back through this form's
        /// INetCallback.
        /// </summary>
        public void Modify(string disGroupId, List<String> userIds)
        {
            StringBuilder sb = new StringBuilder();
            foreach (string userId in userIds)
            {
                if (sb.Length == 0)
                {
                    sb.Append(userId);
                }
                else
                {
                    sb.Append(",");
                    sb.Append(userId);
                }
            }

            string url = WebToolkit.BASE_URL + "/talk/invitationGroupNumber?userId=" + userParam.userId + "&sessionId=" + userParam.sessionId;
            url += "&discussGroupId=" + disGroupId + "&userIds=" + sb.ToString();
            NetRequestTask task = new NetRequestTask(4, this);
            task.Execute(url);


            sendInviteMsg(userIds);

        }

        private void sendInviteMsg(List<string> userIds)
        {
            // A null list sends nothing. `List.Remove` drops only the first occurrence of the
            // current user's id, and it changes the list that the caller passed in.
            if (userIds != null)
            {
                if (userIds.Contains(userParam.userId))
                {
                    userIds.Remove(userParam.userId);
                }
                foreach (string userId in userIds)
                {
                    // Sends one chat stanza per remaining user, addressed to the JID derived from
                    // the user id and marked as an invitation by both its body and its subject.
                    agsXMPP.protocol.client.Message msg = new agsXMPP.protocol.client.Message();
                    msg.Type = MessageType.chat;
                    msg.To = new agsXMPP.Jid(CommonUtil.GetJidFromUserId(userId));
                    msg.Body = "[invite]";
                    msg.Subject = "invite";

                    _connection.Send(msg);
                }
            }
        }

        private void skinPanel5_Click(object sender, EventArgs e)
        {
            CreateDisSecond cds = new CreateDisSecond(userParam, this, this.roomId, true);
            cds.Show();
        }

        private void skinPanel5_Paint(object sender, PaintEventArgs e)
        {
        }

        private void listView1_DoubleClick(object sender, EventArgs e)
        {
            // Acts only when the selected item's Tag is a `DisscussionMemberGroup`. FindWindow
            // needs an exact title match, so a private chat window for this member is found only
            // when its title was built by the same `getWindowsTitle` call. If the window exists it
            // is activated. Otherwise a new FrmChat is opened, unless the member is the current
            // user.
            if (listView1.SelectedItems.Count > 0)
            {
                ListViewItem item = listView1.SelectedItems[0];
                //讨论组成员
                DisscussionMemberGroup dmg = item.Tag as DisscussionMemberGroup;
                if (dmg != null)
                {
                    Jid jid = new Jid(CommonUtil.GetJidFromUserId(dmg.memberUserId));
                    string bare = jid.Bare;

                    // 根据内容查找窗口
                    string wName = getWindowsTitle(dmg.memberShowName, bare);
                    //返回值指示函数是否查找到符合条件的窗口的句柄
                    IntPtr ptr = new IntPtr();
                    ptr = NativeMethods.FindWindow(null, wName);
                    if (ptr != IntPtr.Zero)
                    {
                        Form tmpFrm = Form.FromHandle(ptr) as Form;
                        tmpFrm.Activate();
                    }
                    else
                    {
                        if (!dmg.memberUserId.Equals(userParam.userId))
                        {
                            FrmChat frmChat = new FrmChat(frmMain, jid, dmg.memberShowName, _connection, ""
                                , userParam);
                            frmChat.Name = "";
                            frmChat.Text = getWindowsTitle(dmg.memberShowName, bare);
                            frmChat.Show();
                        }


                    }
                }


            }
        }


        private String getWindowsTitle(string name, string id)
        {
            // Used both to build and to look up private chat window titles, so both uses depend on
            // this exact text, including its padding spaces.
            return string.Format("与 {0} 对话中                                    ({1}) ",
                name, id);
        }

        private void fileTransferManage_Click(object sender, EventArgs e)
        {
            // Calls `DoAction` with 101, an empty name, -1 for type and limit days, and an empty
            // date string.
            String fileName = "";
            int type = -1;
            int limitDays = -1;
            String nowDate = "";
            norsarelFileProgram.DoAction(101, fileName, type, limitDays, nowDate);
        }

        private void fTPSendFile_Click(object sender, EventArgs e)
        {
            // One file-selection dialog per room, identified by a title that ends with `roomId`.
            // An existing dialog is brought forward instead of a second one being opened. The
            // title is set after `Show`, and FindWindow can only match the dialog once that is
            // done.
            String windowsName = "选择文件                          " + roomId;
            IntPtr ptr = new IntPtr();
            ptr = NativeMethods.FindWindow(null, windowsName);
            if (ptr != IntPtr.Zero)
            {
                Form temp = Form.FromHandle(ptr) as Form;
                temp.Activate();
            }
            else
            {
                SelectFileDialog sfd = new SelectFileDialog(userParam, this, null);
                sfd.Show();
                sfd.Text = windowsName;
            }
        }

        private void recentFile_Click(object sender, EventArgs e)
        {
            string nowDate;
            DateTime now = DateTime.Now;
            // The date is one month before now, formatted as "yyyy-MM-dd HH:mm:ss". Compared with
            // `fileTransferManage_Click`, this passes the date in the second parameter and the
            // empty name in the last, with action code 102.
            DateTime monthAgo = now.AddMonths(-1);
            nowDate = monthAgo.ToString("yyyy-MM-dd HH:mm:ss");
            int type = -1;
            int limitDays = -1;
            string fileName = "";
            norsarelFileProgram.DoAction(102, nowDate, type, limitDays, fileName);
        }

        /// <summary>
        /// Shares local files in the given order. A file over the size limit or in a rejected
        /// format shows an error and ends the loop: earlier files are already sent and later ones
        /// are skipped. For each accepted file, a file message is built, merged into `mfList`,
        /// shown in both views and counted toward the first page. Its MD5 hash is computed, a
        /// break-position request is made, and an UploadFileTask (code 26) is started with the
        /// create URL.
        /// </summary>
        public void SendLocalFile(string[] fileNames, FftConfigInfo fcf)
        {
            foreach (string item in fileNames)
            {
                FileLimitedType LimitedType = WebToolkit.FileLimited(item);
               
                if (LimitedType == FileLimitedType.OUTOFSIZE)
                {
                    MyMessageBox.Show(null, "单个文件大小超出系统限定上传大小：" + WebToolkit.uploadFileLimitSize + "M",
                        "文件大小超出系统限定", MyMessageBoxIcon.Error, MyMessageBoxButtons.OK);
                    break;
                }
                else if (LimitedType == FileLimitedType.UNVALIDFORMAT)
                {
                    MyMessageBox.Show(null, "不支持该格式的文件上传！",
                        "文件格式错误", MyMessageBoxIcon.Error, MyMessageBoxButtons.OK);
                    break;
                }
                else
                {
                    MessageFile mf = new MessageFile();
                    FileInfo fl = new FileInfo(item);
                    mf.fileName = fl.Name;
                    mf.fileSize = fl.Length + "";
                    // `isUpload` is true only when `fcf.isUpload` is exactly 2. The raw value is
                    // still sent as linkType in the create URL.
                    mf.isUpload = fcf.isUpload == 2 ? true : false;
                    // Temporary id: the user id followed by a new GUID, so files shared in
                    // the same action get distinct ids.
                    mf.id = userParam.userId + Guid.NewGuid().ToString("N");//临时的
                    UploadFileTask uft = new UploadFileTask(26, this, item);
                    mf.uft = uft;
                    // The message sent to the views is the JSON, prefixed with the file marker and
                    // URL-encoded as UTF-8, which is the form `TransformMessage` later reverses.
                    string _send = JsonConvert.SerializeObject(mf);
                    _send = "[fft:]" + _send;
                    _send = HttpUtility.UrlEncode(_send, Encoding.UTF8);
                    #region  *同步列表*
                    //上传文件先同步...再创建
                    if (mfList.Count > 0)
                    {//拉历史;取消掉撤回的记录;
                        // Because `mf.id` ends in a fresh GUID, the search normally finds no match
                        // and `mf` is appended.
                        bool flag = false;
                        for (int k = 0; k < mfList.Count; k++)
                        {
                            if (mfList[k].id != null && mfList[k].id.Equals(mf.id))
                            {
                                mfList.RemoveAt(k);
                                mfList.Add(mf);
                                flag = true;
                                break;
                            }
                        }
                        if (!flag)
                        {
                            mfList.Add(mf);
                        }
                    }
                    else
                    {
                        mfList.Add(mf);
                    }
                    #endregion
                    model.Speak(_send, userParam.userId, userParam.userId, Cuser, destinationName, true);
                    hisModel.Speak(_send, userParam.userId, userParam.userId, Cuser, destinationName, true);
                    // Counts messages added to the first page since it was loaded. The next/last
                    // buttons are enabled only at the exact moment the count equals `PAGE_SIZE`;
                    // for example, with a page size of 10, the tenth send enables them.
                    firstPageSize++;
                    if (firstPageSize == PAGE_SIZE)
                    {
                        toolStripButton5.Enabled = true;
                        toolStripButton6.Enabled = true;
                    }
                    // The file's MD5 hash goes into both URLs: appended after MachineId as the
                    // token of the break-position URL, and as the hash parameter of the create
                    // URL.
                    string md5 = WebToolkit.GetMD5HashFromFile(item);
                    bool needReplace = true;

                    bool needCreateVersion = true;
                    string parentId = "";
                    String PRIURL = WebToolkit.BASE_URL + "/otherSiteFileShare/getFileBreakPos?parentId=" + parentId + "&fileName=" + HttpUtility.UrlEncode(item) + "&userId=" + userParam.userId
                        + "&sessionId=" + userParam.sessionId + "&token=" + MobileCloud.Program.MainController.MachineId + md5;
                    WebToolkit.GetWebRequest(PRIURL, null);

                    // `jsonStr` carries the temporary id `mf.id` and `groupIds` carries `roomId`.
                    // The two booleans are written with bool's ToString. Only the file names and
                    // the upload password are URL-encoded; the date and count values go in as they
                    // are.
                    String PATH = WebToolkit.BASE_URL + "/FFTShare/createFFTForUploadFile"
                        + "?ownerId=" + userParam.userId + "&fileName=" + HttpUtility.UrlEncode(fl.Name) +
                        "&size=" + fl.Length + "&hash=" + md5 + "&needReplace=" + needReplace + "&needCreateVersion="
                        + needCreateVersion + "&readDate=" + fcf.visitMinDt + "&uploadPassWd=" + HttpUtility.UrlEncode(fcf.uploadPWD) + "&readCount=" + fcf.visitCount + "&uploadDate=" + fcf.uploadMinDt
                        + "&userId=" + userParam.userId + "&sessionId=" + userParam.sessionId + "&userIds="
                        + userParam.userId + "&linkType=" + fcf.isUpload + "&jsonStr=" + mf.id + "&groupIds=" + roomId
                        + "&token=" + MobileCloud.Program.MainController.MachineId;

                    // `Execute` receives the create URL and the break-position URL before `Start`
                    // is called.
                    uft.Execute(PATH, PRIURL);

                    uft.Start();
                }
            }
        }

        /// <summary>
        /// 已有文件，如存储的文件，分享也是FFT发送，一次可以发送多个
        /// </summary>
        public void SendFTPFile(List<NorsarelFileInfo> list, FftConfigInfo fcf)
        {
            // Items with FileType 0 skip the size and format check. A rejected item shows an error
            // and returns, so items before it were already shared and the rest are not. No upload
            // happens here: each item is shown in both views with a last argument of false, and a
            // server request (code 26) creates the share from the existing file id `sfi.Id`.
            foreach (NorsarelFileInfo sfi in list)
            {
                if (sfi.FileType != 0)
                {
                    FileLimitedType LimitedType = WebToolkit.FileLimited(sfi.FileName);

                    if (LimitedType == FileLimitedType.OUTOFSIZE)
                    {
                        MyMessageBox.Show(null, "单个文件大小超出系统限定上传大小：" + WebToolkit.uploadFileLimitSize + "M",
                            "文件大小超出系统限定", MyMessageBoxIcon.Error, MyMessageBoxButtons.OK);
                        return;
                    }
                    else if (LimitedType == FileLimitedType.UNVALIDFORMAT)
                    {
                        MyMessageBox.Show(null, "不支持该格式的文件上传！",
                            "文件格式错误", MyMessageBoxIcon.Error, MyMessageBoxButtons.OK);
                        return;
                    }
                }


                MessageFile mf = new MessageFile();
                mf.fileName = sfi.FileName;
                mf.fileSize = sfi.FileSize + "";
                mf.isUpload = fcf.isUpload == 2 ? true : false;
                mf.id = userParam.userId + Guid.NewGuid().ToString("N");//临时的
                // Serialized before the merge but prefixed and encoded after it; the merge does
                // not change `mf`, so the encoded text is the same either way.
                string _send = JsonConvert.SerializeObject(mf);
                #region  *同步列表*
                //上传文件先同步...再创建
                if (mfList.Count > 0)
                {//拉历史;取消掉撤回的记录;
                    bool flag = false;
                    for (int k = 0; k < mfList.Count; k++)
                    {
                        if (mfList[k].id != null && mfList[k].id.Equals(mf.id))
                        {
                            mfList.RemoveAt(k);
                            mfList.Add(mf);
                            flag = true;
                            break;
                        }
                    }
                    if (!flag)
                    {
                        mfList.Add(mf);
                    }
                }
                else
                {
                    mfList.Add(mf);
                }
                _send = "[fft:]" + _send;
                _send = HttpUtility.UrlEncode(_send, Encoding.UTF8);
                #endregion
                model.Speak(_send, userParam.userId, userParam.userId, Cuser, destinationName, false);
                hisModel.Speak(_send, userParam.userId, userParam.userId, Cuser, destinationName, false);
                firstPageSize++;
                if (firstPageSize == PAGE_SIZE)
                {
                    toolStripButton5.Enabled = true;
                    toolStripButton6.Enabled = true;
                }
                string PATH = WebToolkit.BASE_URL + "/FFTShare/createFFTForFileIds"
                    + "?ownerId=" + userParam.userId + "&fileIds=" + sfi.Id +
                    "&readDate=" + fcf.visitMinDt + "&uploadPassWd=" + HttpUtility.UrlEncode(fcf.uploadPWD) + "&readCount=" + fcf.visitCount + "&uploadDate=" + fcf.uploadMinDt
                    + "&userId=" + userParam.userId + "&sessionId=" + userParam.sessionId + "&userIds="
                    + userParam.userId + "&linkType=" + fcf.isUpload + "&jsonStr=" + mf.id + "&groupIds=" + roomId;

                NetRequestTask task_p = new NetRequestTask(26, this);
                task_p.Execute(PATH);

            }
        }


        public void RetractFTPFile(MessageFile mf)
        {
            // Joins the `value` of every `ufkvList` entry with commas, then trims the trailing
            // comma. Example: values a and b give "a,b," and then "a,b". A null or empty list
            // still sends the request, with an empty `fftRelationIds`. The result comes back
            // through this form's callback with code 28.
            string fftRelationIds = string.Empty;
            if (mf.ufkvList != null && mf.ufkvList.Count > 0)
            {
                foreach (UserFFTKeyValue ufkv in mf.ufkvList)
                {
                    fftRelationIds += ufkv.value + ",";
                }
            }
            if (fftRelationIds.Length > 1)
            {
                fftRelationIds = fftRelationIds.Remove(fftRelationIds.Length - 1, 1);
            }
            string url = WebToolkit.BASE_URL + "/FFTShare/revocationFFT?fftRelationIds=" + fftRelationIds
                + "&userId=" + userParam.userId + "&sessionId=" + userParam.sessionId;
            NetRequestTask task = new NetRequestTask(28, this);
            task.Execute(url);
        }

        private void txtSMsg_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+V in the send box is replaced by a paste in Text format only, so any formatting
            // or objects on the clipboard are not inserted.
            if (e.Control && e.KeyCode == Keys.V)
            {
                e.SuppressKeyPress = true;//更改默认行为，不执行贴上操作
                txtSMsg.Paste(DataFormats.GetFormat(DataFormats.Text));//用另外一个语句代替它

            }
        }
    }
}
