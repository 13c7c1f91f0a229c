/*
 * Handles the chat window's history, file-transfer messages and context menus. Server replies
 * reach NetCallback as JSON and are routed by request-type number. History lists go through
 * processMessageHistory, which draws them into the live chat view (model) and the history view
 * (hisModel) and keeps the shared mfList of file messages current. File messages travel as
 * URL-encoded text with a "[fft:]" prefix ahead of MessageFile JSON: SendMessage_File builds that
 * text and TransformMessage reads it back. The paging buttons use the currentPage and pageTotal
 * values that the paged-history reply stores.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Text;
using System.Web;
using System.Windows.Forms;
using ImClient.Chat;
using ImClient.net;
using ImClient.util;
using ControlExs;
using ControlExs.ControlExs.Controls;
using agsXMPP;
using agsXMPP.protocol.client;
using agsXMPP.protocol.extensions.filetransfer;
using agsXMPP.Xml.Dom;
using CCWin;
using Message = agsXMPP.protocol.client.Message;
using CCWin.SkinClass;
using CCWin.SkinControl;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ControlExs.ControlEx;
using ControlExs.ControlExs.Controls.MessageBox;
using Timer = System.Threading.Timer;
using agsXMPP.protocol.x.offline;

namespace ImClient
{
    public partial class FrmChat : CCSkinMain, INetCallback, ChatHandle
    {

        /// <summary>
        /// Draws a batch of history records and records every file message in mfList. The first
        /// call after the window opens draws into both views and clears firstLoad. Later calls,
        /// such as paging, redraw only the history view, so the live chat view keeps its contents.
        /// </summary>
        private void processMessageHistory(List<MessageHistory> _list)
        {
            // Replies can arrive after the window is closed, so nothing is drawn once either
            // browser has been disposed.
            if (webBrowser1 == null || webBrowser1.IsDisposed || webBrowser2 == null || webBrowser2.IsDisposed)
            {
                return;
            }
            // Reverses the list in place, so callers get their own list back in the opposite
            // order.
            _list.Reverse();//集合反转排序
            if (_list != null)
            {
                // Under version flag 1, file messages are removed from the list before anything is
                // drawn. RemoveAt moves later items down by one, so i-- makes the same index get
                // checked again. For example, with [text, file, file], index 1 is removed and
                // checked again, which catches the second file as well.
                if (FrmMain.VERSION_FLAG == 1)
                {
                    /* 过滤掉 接收禁止的记录*/
                    for (int i = 0; i < _list.Count; i++)
                    {
                        MessageHistory _item = _list[i];
                        // File messages are URL-encoded and start with "[fft:]" only after
                        // decoding, which is the same test TransformMessage uses.
                        string _decodeMessage = HttpUtility.UrlDecode(_item.message);
                        if (_decodeMessage.StartsWith("[fft:]"))
                        {
                            _list.RemoveAt(i);
                            i--;
                        }
                    }
                }
                // model draws webBrowser1 and hisModel draws webBrowser2, as the copy handler
                // below shows.
                if (firstLoad)//首次加载
                {
                    //加载聊天记录
                    model.SpeakHistory(_list, userParam.userId, Cuser, destinationName,true);

                    // The last argument is true for the live view and false for the history view.
                    hisModel.SpeakHistory(_list, userParam.userId, Cuser, destinationName,false);

                    foreach (MessageHistory _item in _list)
                    {
                        // Plain text comes back with msgFile null, so only file messages enter
                        // this block.
                        MessageNew mo = TransformMessage(_item.message);
                        MessageFile mf = mo.msgFile;
                        if (mf != null)
                        {
                            // The server record id is stored on the file so that later updates can
                            // point to this record.
                            mf.messageId = _item.id;

                            // Old and new ids are the same here, so this only refreshes the drawn
                            // file control with the updated object.
                            model.changeControlId(mf.id, mf.id, mf);//修改链接Id  ok

                            hisModel.changeControlId(mf.id, mf.id, mf);//修改链接Id  ok

                            // This permission text appears in several status captions below:
                            // upload and download, or download only.
                            string isFileUpload = mf.isUpload ? "上传、下载" : "仅下载";

                            // isLocal 4 is the value the recall reply (case 28) sets, so these
                            // files are shown as recalled ("已撤回") and no other status is applied.
                            if (mf.isLocal == 4)
                            {
                                model.file(mf.id, -1, "已撤回");//修改文件提示

                                hisModel.file(mf.id, -1, "已撤回");//修改文件提示
                            }
                            else
                            {
                                //处理已发文件
                                if (_item.fromUserId.Equals(userParam.userId))//发送文件
                                {
                                    //只有自己发送的文件才需要判断远程文件是否被移动
                                    mf.isLocal = 2;//已上传文件在文件系统中移动了位置。
                                    // The control is refreshed again so that it reflects isLocal =
                                    // 2 before its caption changes.
                                    model.changeControlId(mf.id, mf.id, mf);//修改链接Id  ok

                                    hisModel.changeControlId(mf.id, mf.id, mf);//修改链接Id  ok
                                    // fileType 0 gets the "sent to FFT space" caption with the
                                    // permission text; any other type gets the plain "file sent"
                                    // caption.
                                    if (mf.fileType == 0)//空间
                                    {
                                        model.file(mf.id, 1, "成功发送FFT空间，权限：" + isFileUpload);//修改文件提示

                                        hisModel.file(mf.id, 1, "成功发送FFT空间，权限：" + isFileUpload);//修改文件提示
                                    }
                                    else
                                    {
                                        model.file(mf.id, 1, "成功发送文件");//修改文件提示

                                        hisModel.file(mf.id, 1, "成功发送文件");//修改文件提示
                                    }
                                }
                                else//接收
                                {
                                    // A received record with a path gets status 7 and "saved to
                                    // <path>", unless it is a space entry (fileType 0). Space
                                    // entries always get status 6 with the permission text,
                                    // whether or not there is a path.
                                    if (_item.path != null)//接收的文件不是禁止接收
                                    {
                                        if (mf.fileType == 0)//空间显示
                                        {
                                            model.file(mf.id, 6, "权限：" + isFileUpload);//修改文件提示

                                            hisModel.file(mf.id, 6, "权限：" + isFileUpload);//修改文件提示
                                        }
                                        else
                                        {
                                            model.file(mf.id, 7, "成功存至" + _item.path);//修改文件提示

                                            hisModel.file(mf.id, 7, "成功存至" + _item.path);//修改文件提示
                                        }
                                    }
                                    else
                                    {
                                        // With no path, a space entry still gets status 6, but any
                                        // other file gets status 5 with the permission text.
                                        if (mf.fileType == 0)//空间显示
                                        {
                                            model.file(mf.id, 6, "权限：" + isFileUpload);//修改文件提示

                                            hisModel.file(mf.id, 6, "权限：" + isFileUpload);//修改文件提示
                                        }
                                        else
                                        {
                                            model.file(mf.id, 5, "权限：" + isFileUpload);//修改文件提示

                                            hisModel.file(mf.id, 5, "权限：" + isFileUpload);//修改文件提示
                                        }
                                    }
                                }
                            }

                            // Keeps mfList free of duplicate ids: an entry with the same id is
                            // removed and the new object is added at the end. For example, [A, B]
                            // with a fresh B becomes [A, B'], and with a new C it becomes [A, B,
                            // C]. Entries with a null id never match.
                            if (mfList.Count > 0)
                            {
                                bool _flag = false;
                                for (int i = 0; i < mfList.Count; i++)
                                {
                                    if (mfList[i].id != null && mfList[i].id.Equals(mf.id))
                                    {
                                        mfList.RemoveAt(i);
                                        mfList.Add(mf);
                                        _flag = true;
                                        break;
                                    }
                                }
                                if (!_flag)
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
                    // Cleared only after the whole batch is handled, so every later batch takes
                    // the history-only branch below.
                    firstLoad = false;
                }
                else
                {
                    // Same steps as the first-load branch, but only hisModel is drawn and updated,
                    // because the live chat view is drawn once.
                    hisModel.SpeakHistory(_list, userParam.userId, Cuser, destinationName,false);

                    foreach (MessageHistory _item in _list)
                    {
                        MessageNew mo = TransformMessage(_item.message);
                        MessageFile mf = mo.msgFile;
                        if (mf != null)
                        {
                            mf.messageId = _item.id;
                            hisModel.changeControlId(mf.id, mf.id, mf);//修改链接Id
                            string isFileUpload = mf.isUpload ? "上传、下载" : "仅下载";

                            if (mf.isLocal == 4)
                            {
                                hisModel.file(mf.id, -1, "已撤回");//修改文件提示
                            }
                            else
                            {
                                //处理已发文件
                                if (_item.fromUserId.Equals(userParam.userId))//发送文件
                                {
                                    // For the sender's own file, isLocal is set to 2 and the
                                    // control refreshed before the caption is set, as in the
                                    // first-load branch.
                                    mf.isLocal = 2;//已上传文件在文件系统中移动了位置。
                                    hisModel.changeControlId(mf.id, mf.id, mf);//修改链接Id
                                    if (mf.fileType == 0)//空间
                                    {
                                        hisModel.file(mf.id, 1, "成功发送FFT空间，权限：" + isFileUpload);//修改文件提示
                                    }
                                    else
                                    {
                                        hisModel.file(mf.id, 1, "成功发送文件");//修改文件提示
                                    }
                                }
                                else//接收
                                {
                                    // A received file with a path gets status 7 and its saved
                                    // location, and a space entry gets status 6. With no path, a
                                    // non-space file falls back to status 5.
                                    if (_item.path != null)//接收的文件不是禁止接收
                                    {
                                        if (mf.fileType == 0)//空间显示
                                        {
                                            hisModel.file(mf.id, 6, "权限：" + isFileUpload);//修改文件提示
                                        }
                                        else
                                        {
                                            hisModel.file(mf.id, 7, "成功存至" + _item.path);//修改文件提示
                                        }
                                    }
                                    else
                                    {
                                        if (mf.fileType == 0)//空间显示
                                        {
                                            hisModel.file(mf.id, 6, "权限：" + isFileUpload);//修改文件提示
                                        }
                                        else
                                        {
                                            hisModel.file(mf.id, 5, "权限：" + isFileUpload);//修改文件提示
                                        }
                                    }
                                }
                            }

                            // Same duplicate-free update of mfList as in the first-load branch.
                            if (mfList.Count > 0)
                            {
                                bool _flag = false;
                                for (int i = 0; i < mfList.Count; i++)
                                {
                                    if (mfList[i].id != null && mfList[i].id.Equals(mf.id))
                                    {
                                        mfList.RemoveAt(i);
                                        mfList.Add(mf);
                                        _flag = true;
                                        break;
                                    }
                                }
                                if (!_flag)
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
        /// Turns a stored or sent message body into a MessageNew. A body that decodes to the
        /// "[fft:]" prefix loses the marker, and the rest is read as MessageFile JSON into msgFile.
        /// Any other body is kept as it came, still URL-encoded, in message, and msgFile stays
        /// null.
        /// </summary>
        private MessageNew TransformMessage(string oldMessage)
        {
            MessageNew newMsg = new MessageNew();

            string message = HttpUtility.UrlDecode(oldMessage);
            if (message.StartsWith("[fft:]"))
            {
                // Replace takes out every "[fft:]" in the text, not just the leading one, before
                // the JSON is parsed.
                message = message.Replace("[fft:]", "");
                MessageFile _mf = JsonConvert.DeserializeObject<MessageFile>(message);
                newMsg.msgFile = _mf;
            }
            else
            {
                newMsg.message = oldMessage;
            }

            return newMsg;

        }


        /// <summary>
        /// Adds one chat message to a rich text box. Messages holding embedded objects are copied
        /// over as raw RTF. Other messages are rebuilt from the plain body plus face positions,
        /// font and colour.
        /// </summary>
        private void ChatHisMsg(SkinChatRichTextBox box, ChatMessage chatMsg)
        {
            string msgBody = chatMsg.MsgBody;

            MsgRichTextBox txt = chatMsg.MsgTextBox;
            bool isForeign = txt.ContainsForeignObject;

            // Copies the text box's face list into a sorted key/value array for AppendRichText. On
            // the RTF path it is built but not used.
            SortedArray<int, uint> msgFaceArray = new SortedArray<int, uint>();
            List<CustomKeyValue> msgFaceList = txt.MsgFace;
            foreach (CustomKeyValue item in msgFaceList)
            {
                msgFaceArray.Add(item.key, item.value);
            }

            // ContainsForeignObject is true when the message holds pictures or embedded faces, so
            // its RTF is appended as is to keep them.
            if (isForeign)//含表情 图片
            {
                box.AppendRtf(txt.Rtf);
            }
            else
            {
                box.AppendRichText(msgBody, msgFaceArray, txt.MsgFont, txt.MsgColor);  // 追加文本
                // AppendRichText adds no line break, so one is added here to keep the next message
                // on its own line.
                box.AppendText("\n");
            }
            box.ScrollToCaret();
        }


        /// <summary>
        /// Handles every server reply for this window. param[0] must be the reply text. An empty
        /// reply is ignored. Otherwise the text is parsed as JSON, "success" and "msg" are read,
        /// and the work is chosen by requestType. Unknown request types and type 27 do nothing.
        /// </summary>
        public void NetCallback(int requestType, params Object[] param)
        {
            string result = param[0] as string;
            if (!string.IsNullOrEmpty(result))
            {
                bool success = false;
                Console.WriteLine(result);
                string msg;
                JObject json = JObject.Parse(result);
                string successStr = CommonUtil.GetJsonValue(json.Children(), "success");
                msg = CommonUtil.GetJsonValue(json.Children(), "msg");
                // Convert.ToBoolean accepts "true"/"false" in any case and turns null into false,
                // so a missing "success" field counts as a failure.
                success = Convert.ToBoolean(successStr);
                JToken data;
                switch (requestType)
                {
                    // Reply to a sent message. The server's copy of the message is decoded, and
                    // the mfList entry with the same outerLinkId is replaced by the decoded file,
                    // which now carries the server's message id.
                    case 7://发送消息
                    {
                        if (success)
                        {
                            data = json["data"];
                            if (data != null && data is JObject)
                            {
                                MessageHistory hisMsg = JsonConvert.DeserializeObject<MessageHistory>(data.ToString());
                                MessageNew newMsg = TransformMessage(hisMsg.message);
                                MessageFile mf = newMsg.msgFile;
                                for (int i = 0; i < mfList.Count; i++)
                                {
                                    // The outerLinkId test links the stored message to the local
                                    // entry, because SendMessage_File puts the same outerLinkId
                                    // into the body it sends.
                                    if (mf != null && mfList[i].outerLinkId != null && mfList[i].outerLinkId.Equals(mf.outerLinkId))
                                    {
                                        mf.messageId = hisMsg.id;
                                        mfList.RemoveAt(i);
                                        mfList.Add(mf);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                        break;
                    // Full history reply: the data must be a JSON array of records, and it is
                    // drawn as one batch.
                    case 8://查看聊天记录
                    {
                        if (success)
                        {
                            data = json["data"];
                            if (data != null && data is JArray)
                            {
                                string _jsonStr = data.ToString();
                                List<MessageHistory> _list = JsonConvert.DeserializeObject<List<MessageHistory>>(_jsonStr);

                                processMessageHistory(_list);
                            }
                        }

                    }
                        break;
                    // Paged history reply. The page numbers are stored before drawing so the
                    // paging buttons can use them. For example, page 2 of 5 sets currentPage = 2
                    // and pageTotal = 5.
                    case 9://查看聊天记录 分页
                    {
                        if (success)
                        {
                            data = json["data"];
                            if (data != null && data is JObject)
                            {
                                NorsarelPage<MessageHistory> page = JsonConvert.DeserializeObject<NorsarelPage<MessageHistory>>(data.ToString());
                                currentPage = page.currentPage;
                                pageTotal = page.pageTotal;
                                firstPageSize = page.datas.Count;
                                processMessageHistory(page.datas);
                            }
                        }
                       
                    }
                        break;

                    // Reply to a send-file request. Each related FFT entry becomes a MessageFile
                    // with isLocal 2 and is sent to the peer. oldId comes from the reply's
                    // "jsonStr" field, and SendMessage_File uses it to find the placeholder
                    // control to re-key.
                    case 26://发送本地文件到指定用户
                    {
                        if (success)
                        {
                            data = json["data"];
                            if (data != null)
                            {
                                JObject _dataObj = JObject.Parse(data.ToString());
                                JToken _relationInfos = _dataObj["fftRelationInfos"];
                                string _oldId = string.Empty;
                                _oldId = CommonUtil.GetJsonValue(_dataObj.Children(), "jsonStr");
                                if (_relationInfos != null && _relationInfos is JArray)
                                {
                                    List<FftInfo> _fftInfos = JsonConvert.DeserializeObject<List<FftInfo>>(_relationInfos.ToString());
                                    if (_fftInfos != null && _fftInfos.Count > 0)
                                    {
                                        foreach (FftInfo _fftInfo in _fftInfos)
                                        {
                                            MessageFile _mf = new MessageFile();
                                            // The outer link id is used both as the control id and
                                            // as outerLinkId, so later updates can find the file
                                            // by either field.
                                            _mf.id = _fftInfo.outerLinkId;
                                            _mf.fileName = _fftInfo.fileName;
                                            _mf.fileSize = Convert.ToString(_fftInfo.fileSize);
                                            _mf.fileType = Convert.ToInt16(_fftInfo.fileType);
                                            _mf.outerLinkId = _fftInfo.outerLinkId;
                                            _mf.fftRelationId = _fftInfo.id;
                                            _mf.enterFFTId = _fftInfo.fileId;
                                            _mf.targetId = _fftInfo.targetId;
                                            _mf.targetFileId = _fftInfo.targetFileId;
                                            _mf.oldId = _oldId;
                                            _mf.isLocal = 2;
                                            SendMessage_File(_mf);
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // An empty server message gets a generic "file not found, may have
                            // been deleted" text. Otherwise the server's message is shown as the
                            // send failure.
                            if (msg.Equals(""))
                            {
                                MyMessageBox.Show(null, "文件不存在，可能已被删除。", "找不到该文件");
                            }
                            else
                            {
                                MyMessageBox.Show(null, msg, "发送失败");
                            }

                        }
                    }
                        break;
                    case 27://发送本地文件到指定用户
                    {
                    }
                        break;

                    // Recall reply. Only the first id in the returned array is compared with each
                    // mfList entry's outerLinkId. A match gets isLocal 4 and is shown as recalled
                    // ("已撤回").
                    case 28://撤回文件
                    {
                        if (success)
                        {
                            data = json["data"];
                            if (data != null && data is JArray)
                            {
                                List<string> _fftRelationIds = new List<string>();
                                _fftRelationIds = JsonConvert.DeserializeObject<List<string>>(data.ToString());
                                if (_fftRelationIds != null && _fftRelationIds.Count > 0)
                                {
                                    foreach (MessageFile _item in mfList)
                                    {
                                        if (_fftRelationIds[0].Equals(_item.outerLinkId))
                                        {
                                            _item.isLocal = 4;
                                            // The live chat view is changed only while page 1 is
                                            // current. The history view is always changed.
                                            if (currentPage == 1)
                                            {
                                                model.file(_item.outerLinkId, -1, "已撤回");
                                                model.changeControlId(_item.id, _item.id, _item);
                                            }
                                            hisModel.file(_item.outerLinkId, -1, "已撤回");
                                            hisModel.changeControlId(_item.id, _item.id, _item);

                                            // Every match is passed to updateMessage.
                                            updateMessage(_item);
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            MyMessageBox.Show(null, msg, "撤回失败");
                        }
                    }
                        break;

                    // Reply for a received file. The reply data is read as the MessageFile and
                    // drawn with status 7 and its path. Then a "[log:]" notice naming the file and
                    // its size is sent to the peer.
                    case 30://从客户端接受文件

                    {
                        if (success)
                        {
                            data = json["data"];
                            // With no data, the empty MessageFile is still used, with null id and
                            // size.
                            MessageFile _mf = new MessageFile();
                            if (data != null)
                            {
                                string _data = data.ToString();
                                _mf = JsonConvert.DeserializeObject<MessageFile>(_data);
                            }

                            model.changeControlId(_mf.id, _mf.id, _mf);//修改链接Id  ok

                            hisModel.changeControlId(_mf.id, _mf.id, _mf);//修改链接Id  ok

                            updateMessage(_mf);
                            model.file(_mf.id, 7, _mf.path);//修改文件提示

                            hisModel.file(_mf.id, 7, _mf.path);//修改文件提示

                            // CountSize formats the size: "2048" is shown as "2.00 K".
                            string _sendMessage = "对方已成功接收了您发送的离线文件\"" + _mf.fileName + "\"(" + CountSize(Convert.ToInt64(_mf.fileSize)) +
                                                  ")。";
                            // The "[log:]" prefix is added before URL encoding, so the receiver
                            // sees it only after decoding, as with "[fft:]".
                            _sendMessage = "[log:]" + _sendMessage;
                            _sendMessage = HttpUtility.UrlEncode(_sendMessage, Encoding.UTF8);
                            Message m = new Message();
                            m.Type = MessageType.chat;
                            m.To = m_Jid;
                            m.Body = _sendMessage;
                            // The subject carries Cuser, as in every other chat message this
                            // window sends.
                            m.Subject = Cuser;
                            _connection.Send(m);
                        }
                        else
                        {
                            MyMessageBox.Show(null, "文件不存在，原因：" + msg, "找不到该文件");

                        }
                    }
                        break;
                    // Reply for a space entry received on this client. isLocal comes from the
                    // reply: receiveType 0 gives 0. Otherwise an empty or missing targetShareId
                    // gives 1 and any other value gives 3. For example, receiveType 1 with
                    // targetShareId "x" gives isLocal 3.
                    case 29://从客户端接收空间

                    {
                        if (success)
                        {
                            data = json["data"];
                            MessageFile _mf = new MessageFile();
                            if (data != null && data is JObject)
                            {
                                string jsonStr = data.ToString();
                                FftInfo _fftInfo = JsonConvert.DeserializeObject<FftInfo>(jsonStr);
                                if (_fftInfo != null)
                                {
                                    _mf.id = _fftInfo.outerLinkId;
                                    _mf.fileName = _fftInfo.fileName;
                                    _mf.fileSize = Convert.ToString(_fftInfo.fileSize);
                                    _mf.fileType = Convert.ToInt16(_fftInfo.fileType);
                                    _mf.outerLinkId = _fftInfo.outerLinkId;
                                    _mf.fftRelationId = _fftInfo.id;
                                    _mf.enterFFTId = _fftInfo.fileId;
                                    if (Convert.ToInt16(_fftInfo.receiveType) == 0)
                                    {
                                        _mf.isLocal = 0;
                                    }
                                    else
                                    {
                                        if (_fftInfo.targetShareId == null || _fftInfo.targetShareId == "")
                                        {
                                            _mf.isLocal = 1;
                                        }
                                        else
                                        {
                                            _mf.isLocal = 3;
                                        }
                                    }
                                    _mf.targetFileId = _fftInfo.targetFileId;
                                }
                            }

                            // Each mfList entry with the same fftRelationId gets the new ids and
                            // isLocal and is redrawn with status 7. The caption is the path
                            // already stored on that entry, because the reply carries none.
                            string _path = string.Empty;
                            foreach (MessageFile _item in mfList)
                            {
                                // _item.fftRelationId is read without a null check, so every entry
                                // in mfList is expected to have one here.
                                if (_item.fftRelationId.Equals(_mf.fftRelationId))
                                {
                                    _path = _item.path;

                                    _item.enterFFTId = _mf.enterFFTId;
                                    _item.isLocal = _mf.isLocal;
                                    _item.targetFileId = _mf.targetFileId;

                                    model.changeControlId(_item.id, _item.id, _item);//修改链接Id  ok
                                    hisModel.changeControlId(_item.id, _item.id, _item);//修改链接Id  ok

                                    updateMessage(_item);

                                    model.file(_item.id, 7, _path);//修改文件提示
                                    hisModel.file(_item.id, 7, _path);//修改文件提示

                                }
                            }
                            // The same "[log:]" notice as case 30 is sent, built from the reply's
                            // file name and size.
                            string _sendMessage = "对方已成功接收了您发送的离线文件\"" + _mf.fileName + "\"(" + CountSize(Convert.ToInt64(_mf.fileSize)) +
                                                  ")。";
                            _sendMessage = "[log:]" + _sendMessage;
                            _sendMessage = HttpUtility.UrlEncode(_sendMessage, Encoding.UTF8);
                            Message m = new Message();
                            m.Type = MessageType.chat;
                            m.To = m_Jid;
                            m.Body = _sendMessage;
                            m.Subject = Cuser;
                            _connection.Send(m);
                        }
                        else
                        {
                            MyMessageBox.Show(null, "文件不存在，原因：" + msg, "找不到该文件");
                        }
                    }
                        break;
                    // Reply to a download request. The file info becomes a MessageFile with the
                    // FFT id, name, owner and size, and it is downloaded with
                    // DownloadType.ZHUANFADOWNLOAD.
                    case 31://从客户端接收空间 修正版

                    {
                        if (success)
                        {
                            data = json["data"];
                            if (data != null)
                            {
                                string _str = data.ToString();
                                NorsarelFileInfo _sugonFileInfo = JsonConvert.DeserializeObject<NorsarelFileInfo>(_str);

                                MessageFile _mf = new MessageFile();
                                _mf.enterFFTId = _sugonFileInfo.Id;
                                _mf.fileName = _sugonFileInfo.FileName;
                                _mf.ownerId = _sugonFileInfo.OwnerId;
                                _mf.fileSize = _sugonFileInfo.FileSize.ToString();

                                DownlaodFile(_mf, true, DownloadType.ZHUANFADOWNLOAD);
                            }

                        }
                        else
                        {
                            // Only these two server messages ("removed from this FFT", "this FFT
                            // was deleted") ask the user whether to receive the file again. Any
                            // other failure is just shown.
                            if (msg.Equals("已被该FFT移除") || msg.Equals("该FFT已被删除"))
                            {
                                if (MyMessageBox.Show(null, "该文件不存在，可能已经被删除或移动位置，重新接收该文件？", "找不到该文件", MyMessageBoxIcon.Warning, MyMessageBoxButtons.OKCancel) == DialogResult.OK)
                                {
                                    // After OK, the reply data is read as the FFT id. Each mfList
                                    // entry with that enterFFTId is put back to status 5 with its
                                    // permission text.
                                    data = json["data"];
                                    if (data != null)
                                    {
                                        string _enterFFTId = data.ToString();
                                        foreach (MessageFile _item in mfList)
                                        {
                                            if (_item.enterFFTId.Equals(_enterFFTId))
                                            {
                                                string _isFileUpload = _item.isUpload ? "上传、下载" : "仅下载";
                                                model.file(_item.id, 5, _isFileUpload);//修改文件提示
                                                hisModel.file(_item.id, 5, _isFileUpload);//修改文件提示
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                MyMessageBox.Show(this, "文件不存在，原因：" + msg, "找不到该文件");

                            }
                        }
                    }
                        break;
                    // Reply to an open-location request. Explorer is started with the file's
                    // stored path, and any error starting it is shown as "file not found, may have
                    // been deleted".
                    case 32:


                    {
                        if (success)
                        {
                            data = json["data"];
                            MessageFile _mf = new MessageFile();
                            if (data != null)
                            {
                                string jsonStr = data.ToString();
                                _mf = JsonConvert.DeserializeObject<MessageFile>(jsonStr);
                            }
                            try {
                                Process.Start("explorer.exe", _mf.path);
                            } catch {
                                MyMessageBox.Show(
                                    null,
                                    "文件\" "+ _mf.fileName + "\"不存在，可能已被删除。",
                                    "找不到该文件");
                            }
                        }
                        else
                        {
                            MyMessageBox.Show(null, "文件不存在，原因：" + msg, "找不到该文件");
                        }
                    }
                        break;


                }
            }

        }

        /// <summary>
        /// Sends one file message to the peer. The mfList entry whose id equals mf.oldId is the
        /// local placeholder: its control is re-keyed to mf.id, its isUpload value is copied onto
        /// mf, and mf.outerLinkId is copied back to it. Then mf is sent as a "[fft:]" message over
        /// the XMPP connection and passed to sendMessage with its outerLinkId.
        /// </summary>
        private void SendMessage_File(MessageFile mf)
        {
            foreach (MessageFile mfItem in mfList)
            {
                // mfItem.id is read without a null check, so every entry in mfList is expected to
                // have an id here.
                if (mfItem.id.Equals(mf.oldId))
                {
                    mf.isUpload = mfItem.isUpload;

                    // Re-keying lets later updates that use the server's id reach the control
                    // first created under the local id.
                    model.changeControlId(mfItem.id, mf.id, mf);//修改链接Id
                    hisModel.changeControlId(mfItem.id, mf.id, mf);//修改链接Id

                    if (mf.fileType == 0)
                    {
                        string isFileUpload = mfItem.isUpload ? "上传、下载" : "仅下载";
                        model.file(mf.id, 1, "成功发送FFT空间，权限：" + isFileUpload); //修改文件提示
                        hisModel.file(mf.id, 1, "成功发送FFT空间，权限：" + isFileUpload); //修改文件提示
                    }
                    else
                    {
                        model.file(mf.id, 1, "成功发送文件"); //修改文件提示
                        hisModel.file(mf.id, 1, "成功发送文件"); //修改文件提示
                    }
                    // Copying outerLinkId onto the placeholder lets the send-message reply (case
                    // 7) find this entry by outerLinkId.
                    mfItem.outerLinkId = mf.outerLinkId;
                    
                }
            }
            // The body is built as URL-encoded "[fft:]" followed by the JSON, which is the form
            // TransformMessage and processMessageHistory decode.
            string json = JsonConvert.SerializeObject(mf);

            json = "[fft:]" + json;
            json = HttpUtility.UrlEncode(json, Encoding.UTF8);

            Message m = new Message();
            m.Type = MessageType.chat;
            m.To = m_Jid;
            m.Body = json;
            m.Subject = Cuser;
            _connection.Send(m);

            // The same encoded body goes both to the peer and to sendMessage.
            sendMessage(json,mf.outerLinkId);
        }

        /// <summary>
        /// Formats a byte count with two decimals and a unit, dividing by 1024 for each step. For
        /// example, 500 gives "500.00 Byte", 1536 gives "1.50 K", and 3221225472 gives "3.00 G". A
        /// negative size falls into the first branch.
        /// </summary>
        public static string CountSize(Int64 Size)
        {
            string m_strSize = "";
            Int64 FactSize = 0;
            FactSize = Size;
            if (FactSize < 1024.0)
                m_strSize = FactSize.ToString("F2") + " Byte";
            else if (FactSize >= 1024.0 && FactSize < (1024.0 * 1024.0))
                m_strSize = (FactSize / 1024.0).ToString("F2") + " K";
            else if (FactSize >= (1024.0 * 1024.0) && FactSize < (1024.0 * 1024.0 * 1024.0))
                m_strSize = (FactSize / 1024.0 / 1024.0).ToString("F2") + " M";
            else if (FactSize >= (1024.0 * 1024.0 * 1024.0))
                m_strSize = (FactSize / 1024.0 / 1024.0 / 1024.0).ToString("F2") + " G";

            return m_strSize;
        }

        /// <summary>
        /// Hides skinPanel1 and resizes the message area to fill the space. When maximized, or
        /// wider than 723, the widths follow the form, as Width - 180 for the browser and input box
        /// and Width - 174 for the toolbar and panel. Otherwise the form shrinks to 543 wide with
        /// fixed control widths.
        /// </summary>
        private void skinButton1_Click(object sender, EventArgs e)
        {
            skinPanel1.Visible = false;
            if (this.WindowState == FormWindowState.Maximized)
            {
                webBrowser1.Width = Width - 180;
                txtSMsg.Width = Width - 180;
                skToolMenu.Width = Width - 174;
                skinPanel2.Width = Width - 174;
            }
            else
            {
                if (Width > 723)
                {
                    webBrowser1.Width = Width - 180;
                    txtSMsg.Width = Width - 180;
                    skToolMenu.Width = Width - 174;
                    skinPanel2.Width = Width - 174;
                }
                else
                {
                    this.Width = 543;
                    webBrowser1.Width = 390;
                    txtSMsg.Width = 390;
                    skToolMenu.Width = 395;
                    skinPanel2.Width = 390;
                }
            }
        }

        /// <summary>
        /// Removes this contact's grabber from the connection, so messages for m_Jid are no longer
        /// routed to this closed window.
        /// </summary>
        private void FrmChat_FormClosed(object sender, FormClosedEventArgs e)
        {
            _connection.MessageGrabber.Remove(m_Jid);
        }

        private void flashChat()
        {
            //闪动
            FLASHWINFO fInfo = new FLASHWINFO();

            // Win32 requires cbSize to be the size of the structure, so it is taken from the
            // marshalled layout.
            fInfo.cbSize = Convert.ToUInt32(Marshal.SizeOf(fInfo));
            fInfo.hwnd = Handle;
            fInfo.dwFlags = 14u;
            //闪烁窗体直到该窗口置于前台
            fInfo.uCount = uint.MaxValue;
            // A timeout of 0 uses the system's default flash rate.
            fInfo.dwTimeout = 0;

            FlashWindowEx(ref fInfo);
        }

        /// <summary>
        /// Links in the input box are passed to CommonUtil.processLink.
        /// </summary>
        private void txtSMsg_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            CommonUtil.processLink(e.LinkText);
        }

        #region 右键菜单功能

        /// <summary>
        /// Sets the shared context menu for the control that opened it, chosen by control name. In
        /// the input box, copy needs selected text and paste needs text on the clipboard. In either
        /// browser, copy follows that view's selection and paste is always off. "sweet" is shown
        /// only for webBrowser1.
        /// </summary>
        private void contextMenuOp_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            System.Windows.Forms.Control ctl = (sender as System.Windows.Forms.ContextMenuStrip).SourceControl;
            if (ctl.Name.Equals("txtSMsg"))//对话框右键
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
            else if (ctl.Name.Equals("webBrowser1"))//聊天记录右键
            {
                sweet.Visible = true;

                // The selection is read through the MSHTML document interface. If the selection
                // object is null, copy keeps the state it had from the last time the menu opened.
                mshtml.IHTMLDocument2 htmldocument = webBrowser1.Document.DomDocument as mshtml.IHTMLDocument2;
                mshtml.IHTMLSelectionObject currentSelection = htmldocument.selection;

                if (currentSelection != null)
                {
                    bool isSelection = false;
                    // GetWebBrowserSelectText's out flag reports whether anything is selected, and
                    // only that flag is used here.
                    model.GetWebBrowserSelectText(out isSelection);
                    copy.Enabled = isSelection;
                }

                paste.Enabled = false;
            }
            else if (ctl.Name.Equals("webBrowser2"))//聊天历史记录右键
            {
                sweet.Visible = false;

                mshtml.IHTMLDocument2 htmldocument = webBrowser2.Document.DomDocument as mshtml.IHTMLDocument2;
                mshtml.IHTMLSelectionObject currentSelection = htmldocument.selection;

                if (currentSelection != null)
                {
                    bool isSelection = false;
                    hisModel.GetWebBrowserSelectText(out isSelection);
                    copy.Enabled = isSelection;
                }

                paste.Enabled = false;
            }
        }

        /// <summary>
        /// Runs the clicked menu item on the control that opened the menu. Copy works on the rich
        /// text box or on either browser. Paste and select-all act on rich text boxes.
        /// </summary>
        private void contextMenuOp_ItemClicked(object sender, System.Windows.Forms.ToolStripItemClickedEventArgs e)
        {
            var control = (sender as System.Windows.Forms.ContextMenuStrip).SourceControl;
            string name = e.ClickedItem.Name;
            #region 复制

            if ("copy".Equals(name))
            {
                
                // Focusing the source control first makes the copy or paste act on that control.
                contextMenuOp.SourceControl.Select();

                if (contextMenuOp.SourceControl is RichTextBox)
                {
                    RichTextBox txt = (RichTextBox) contextMenuOp.SourceControl;
                    txt.Copy();
                }
                else
                {
                    bool isSelection = false;
                    ChatModel model;
                    WebBrowser browser = (WebBrowser)contextMenuOp.SourceControl;
                    // Picks the model that draws the clicked browser, so the copied text comes
                    // from the view the user right-clicked.
                    model = browser.Name.Equals("webBrowser1") ? this.model : this.hisModel;
                    Clipboard.SetDataObject(model.GetWebBrowserSelectText(out isSelection));
                }
            }
            #endregion 复制

            #region 粘贴

            if ("paste".Equals(name))
            {
                contextMenuOp.SourceControl.Select();
                // The cast is safe in practice because the Opening handler enables paste only for
                // txtSMsg.
                RichTextBox txt = (RichTextBox) contextMenuOp.SourceControl;
                txt.Paste();
            }
            #endregion 粘贴

            #region 全选

            if ("allSelect".Equals(name))
            {
                contextMenuOp.SourceControl.Select();
                // Select-all does nothing for the browsers, because only rich text boxes are
                // handled.
                if (contextMenuOp.SourceControl is RichTextBox)
                {
                    RichTextBox txt = (RichTextBox)contextMenuOp.SourceControl;
                    txt.SelectAll();
                }
            }
            #endregion 全选

            if ("sweet".Equals(name))
            {
                ToolStripMenuItem currentMenuItem = e.ClickedItem as ToolStripMenuItem;
                // The toggle gets the opposite of the item's current Checked value.
                model.toggleSweet(!currentMenuItem.Checked);
            }
        }

        #endregion 右键菜单功能

        #region 菜单项 出现历史记录框

        /// <summary>
        /// Loads page 1 and disables first and previous, because no earlier page exists. Next and
        /// last stay enabled.
        /// </summary>
        private void toolStripButton3_Click(object sender, EventArgs e) //首页
        {
            showPagedHistory(1, PAGE_SIZE);
            toolStripButton3.Enabled = false;
            toolStripButton4.Enabled = false;
            toolStripButton5.Enabled = true;
            toolStripButton6.Enabled = true;
        }

        /// <summary>
        /// Loads page pageTotal, the value from the last paged-history reply, and disables next and
        /// last.
        /// </summary>
        private void toolStripButton6_Click(object sender, EventArgs e) //尾页
        {
            showPagedHistory(pageTotal, PAGE_SIZE);
            toolStripButton5.Enabled = false;
            toolStripButton6.Enabled = false;
            toolStripButton4.Enabled = true;
            toolStripButton3.Enabled = true;
        }

        /// <summary>
        /// Moves back one page before loading it. For example, from page 2 of 5, currentPage
        /// becomes 1: first and previous are disabled, next and last are enabled, and page 1 is
        /// requested.
        /// </summary>
        private void toolStripButton4_Click(object sender, EventArgs e) //上一页
        {
            currentPage--;

            if (currentPage <= 1 && currentPage <= pageTotal)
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

        /// <summary>
        /// Moves forward one page before loading it. For example, from page 4 of 5, currentPage
        /// becomes 5: next and last are disabled, first and previous are enabled, and page 5 is
        /// requested.
        /// </summary>
        private void toolStripButton5_Click(object sender, EventArgs e) //下一页
        {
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

        #endregion

        /// <summary>
        /// Ctrl+V in the input box is handled here. The default paste is suppressed and only the
        /// clipboard's plain text is inserted, so formatting and images are not pasted.
        /// </summary>
        private void txtSMsg_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.V)
            {
                e.SuppressKeyPress = true;
                txtSMsg.Paste(DataFormats.GetFormat(DataFormats.Text));
            }
        }
    }
}
