/*
 * Turns chat messages into view data for a WebBrowser page and relays the page's file actions back
 * to the host. SpeakHistory and Speak pass each raw message through TransformMessage, which reads
 * its prefix and produces HTML text with a CSS style string or a file descriptor. They then
 * serialize the result to JSON and hand it to a page script function. The remaining page methods
 * pass single values straight to script functions, and every page call is skipped while the
 * browser has no document. The file callbacks take a JSON file descriptor from the page,
 * deserialize it and pass it with the stored type to the ChatHandle.
 */
using ImClient.util;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Web;
using System.Windows.Forms;

namespace ImClient.Chat
{
    /// <summary>
    /// ComVisible exposes the public members to COM, which is how script in a WebBrowser page
    /// reaches a host object; the callbacks below therefore take plain strings.
    /// </summary>
    [ComVisible(true)]
    public class ChatModel
    {
        /// <summary>
        /// The browser whose document receives every InvokeScript call and whose selection
        /// GetWebBrowserSelectText reads.
        /// </summary>
        private WebBrowser wb;
        /// <summary>
        /// Receiver of the file callbacks; while it is null those callbacks do nothing.
        /// </summary>
        private ChatHandle handle;
        /// <summary>
        /// Passed unchanged as the first argument of each ChatHandle call; -1 when not given.
        /// </summary>
        private int type;
        public ChatModel(WebBrowser wb, ChatHandle handle = null,int type=-1)
        {
            this.wb = wb;
            this.handle = handle;
            this.type = type;
        }
        
        /// <summary>
        /// Rebuilds a conversation from stored records and sends it in one speekAll call with
        /// cUserId and the sweet flag; a null list sends nothing, an empty list sends an empty JSON
        /// array.
        /// </summary>
        public void SpeakHistory(List<MessageHistory> _list, string cUserId, string cUser, string dUser,bool sweet=true)
        {



            List<Message> _datalist = new List<Message>();
            if (_list != null)
            {
                foreach(MessageHistory his in _list)
                {
                     String from_user_id=his.fromUserId;
                     String time=his.createTime;
                     String message=his.message;
                     
                     // Stored messages are passed with ifHistory true, so they are not URL-decoded
                     // again; ifSelf marks records sent by the current user.
                     MessageNew nm = TransformMessage(message,from_user_id.Equals(cUserId),true);
                     MessageFile mf = nm.msgFile;
                     Message m = new Message();
                     m.id = his.id;
                     m.userId = from_user_id;
                     // In one-to-one chats the other side is always dUser; in group chats each
                     // sender's own display name from the record is used.
                     if (his.isGroupChat == 0)
                     {
                         m.name = from_user_id.Equals(cUserId) ? cUser : dUser;
                     }
                     else
                     {
                          m.name = from_user_id.Equals(cUserId) ? cUser : his.fromShowName;
                     }
                     
                     m.msg = nm.message;
                     m.style = nm.style;
                     m.time = time;
                     
                     m.avanta = "img/avanta.jpg";
                     m.messageFile = mf;
                     // For file messages the record id is replaced by the file's id, so the page
                     // identifies file entries by file id.
                     if (mf != null)
                     {
                         m.fileName = mf.fileName;
                         m.id = mf.id;
                     }
                     _datalist.Add(m);

                    
                }
                wb.Document?.InvokeScript("speekAll", new Object[] { JsonConvert.SerializeObject(_datalist), cUserId,sweet});
            }
        }
        /// <summary>
        /// Renders one live message through the page's speek function; the body is URL-decoded
        /// first, the time is the local clock at display, and dUserId equal to cUserId selects
        /// cUser as the name and counts as sent by self.
        /// </summary>
        public void Speak(string msg, string cUserId, string dUserId, string cUser, string dUser, bool isLocalFile)
        {


            MessageNew nm = TransformMessage(msg,dUserId.Equals(cUserId));
            Message m = new Message();

            MessageFile mf = nm.msgFile;
            m.messageFile = mf;
            if (mf != null)
            {
                m.fileName = mf.fileName;
                m.id = mf.id;
            }
            m.userId = cUserId;
            m.name = dUserId.Equals(cUserId)?cUser:dUser;
            m.msg = nm.message;
            m.style = nm.style;
            m.time = DateTime.Now.ToString();
            
            m.avanta = "img/avanta.jpg";
            m.isLocalFile = isLocalFile;
            wb.Document?.InvokeScript("speek", new Object[] { JsonConvert.SerializeObject(m), cUserId});
        }
        public void toggleSweet(bool sweet)
        {
            wb.Document?.InvokeScript("toggleSweet", new Object[] { sweet });
        }
        
        public void log(String msg)
        {
            this.wb.Document?.InvokeScript("log",new Object[]{msg});

        }
        /// <summary>
        /// Asks the page to rename a file element from id to newId; a null descriptor is sent as an
        /// empty string rather than JSON.
        /// </summary>
        public void changeControlId(string id,string newId,MessageFile mf)
        {
            wb.Document?.InvokeScript("fileId", new Object[] { id,newId,mf!=null?JsonConvert.SerializeObject(mf):""});
        }
        public void calcelAllFile(string msg)
        {
            wb.Document?.InvokeScript("calcelAllFile", new Object[] {msg});
        }
        public void file(string id,int state,string msg)
        {
            wb.Document?.InvokeScript("file", new Object[] { id , state , msg});
        }





        /// <summary>
        /// Decodes one raw message into a MessageNew. With an [rtf:] prefix the rest is JSON for a
        /// ChatMessage: the chat type yields HTML with face images plus a style, and the sp type
        /// yields the escaped body or a notice. With an [fft:] prefix the rest is JSON for a
        /// MessageFile and only msgFile is set. Any other text is HTML-encoded, and any other
        /// ChatMessage type leaves message and style unset.
        /// </summary>
        private MessageNew TransformMessage(string oldMessage, bool ifSelf=false,bool ifHistory=false)
        {
            MessageNew nm = new MessageNew();
            
            string message;
            if (ifHistory)
            {
                message = oldMessage;
            }
            else
            {
                message = HttpUtility.UrlDecode(oldMessage);
            }
            


            if (message.StartsWith("[rtf:]"))
            {
                // Replace removes every occurrence of the marker, not only the leading one, before
                // the JSON is parsed.
                message = message.Replace("[rtf:]", "");
                ChatMessage cm = JsonConvert.DeserializeObject<ChatMessage>(message);

                if (EType.chat.Equals(cm.Type))
                {
                    String msg2 = cm.MsgBody;
                    MsgRichTextBox mrb = cm.MsgTextBox;
                    Font mFont = mrb.MsgFont;
                    Color mColor = mrb.MsgColor;
                    List<CustomKeyValue> mList = mrb.MsgFace;
                    StringBuilder html = new StringBuilder();
                    int pos = 0;
                    // Each face entry gives a character index in the body and a face number; text
                    // up to the index is encoded and the character at it becomes an img tag. For
                    // body "ab*c" with key 2, value 5: "ab" is added, then the tag for 5.gif, pos
                    // becomes 3, and "c" follows after the loop. Keys must ascend and lie inside
                    // the body or Substring throws.
                    foreach (CustomKeyValue keyvalue in mList)
                    {
                        int key = keyvalue.key;
                        Console.WriteLine("key:" + key);
                        uint value = keyvalue.value;

                        html.Append(HttpUtility.HtmlEncode(msg2.Substring(pos, key - pos)));
                        StringBuilder sb = new StringBuilder("<img src=");
                        sb.Append("'../Face/");
                        sb.Append(value);
                        sb.Append(".gif");
                        sb.Append("'");
                        sb.Append("/>");
                        html.Append(sb.ToString());
                        pos = key + 1;
                    }
                    html.Append(HttpUtility.HtmlEncode(msg2.Substring(pos)));
                    msg2 = html.ToString();





                    nm.message = msg2;
                    nm.style = formatStyle(mFont, mColor);


                }
                else if (EType.sp.Equals(cm.Type))
                {
                    String msg2 = cm.MsgBody;
                    MsgRichTextBox mrb = cm.MsgTextBox;
                    Font mFont = mrb.MsgFont;
                    Color mColor = mrb.MsgColor;

                    // The sender sees the escaped body; the receiver sees a fixed notice text
                    // instead.
                    if (ifSelf)
                    {
                        nm.message = HttpUtility.HtmlEncode(msg2);
                    }
                    else
                    {
                        nm.message = "给您发送了一个窗口抖动";
                    }

                    nm.style = formatStyle(mFont, mColor);

                }

            }
            else if (message.StartsWith("[fft:]"))
            {
                message = message.Replace("[fft:]", "");

                MessageFile mm = JsonConvert.DeserializeObject<MessageFile>(message);

                


                nm.msgFile = mm;
            }
            else
            {
                // Plain text is HTML-encoded so the page shows it literally instead of as markup.
                nm.message = HttpUtility.HtmlEncode(message);

            }
            return nm;
        }

        /// <summary>
        /// Builds an inline CSS string; for red bold 12-point Arial it returns
        /// color:Red;font-family:'Arial';font-size:12pt;font-weight:bold; and italic and decoration
        /// parts are added only when set.
        /// </summary>
        private string formatStyle(Font f, Color c)
        {
            String colorStr = ColorTranslator.ToHtml(c);

            bool bold = f.Bold;
            bool italic = f.Italic;
            bool underline = f.Underline;
            bool strike = f.Strikeout;
            String name = f.Name;
            float size = f.SizeInPoints;

            
            StringBuilder sb = new StringBuilder();

            sb.Append("color:");
            sb.Append(colorStr);
            sb.Append(";");

            sb.Append("font-family:");
            sb.Append("'");
            sb.Append(name);
            sb.Append("';");

            sb.Append("font-size:");
            sb.Append(size);
            sb.Append("pt;");


            sb.Append(bold ? "font-weight:bold;" : "");

            sb.Append(italic ? "font-style:italic;" : "");

            // Underline and strikeout together need one text-decoration rule with both values,
            // because a second declaration would replace the first.
            if (underline && strike != false)
            {
                sb.Append("text-decoration:underline line-through;");
            }
            else if (underline)
            {
                sb.Append("text-decoration:underline;");
            }
            else if (strike)
            {
                sb.Append("text-decoration:line-through;");
            }

            return sb.ToString();
        }
        /// <summary>
        /// 获取页面中选中文本
        /// </summary>
        /// <param name="select">是否有选中文本</param>
        /// <returns></returns>

        public string GetWebBrowserSelectText(out bool select)
        {
            // Reads the selection through the MSHTML DOM; select is true only for non-empty text,
            // otherwise the result is null with select false.
            mshtml.IHTMLDocument2 doc = wb.Document.DomDocument as mshtml.IHTMLDocument2;
            mshtml.IHTMLSelectionObject currentSelection = doc.selection;

            if (currentSelection != null)
            {
                mshtml.IHTMLTxtRange range = currentSelection.createRange() as mshtml.IHTMLTxtRange;

                if (range != null)
                {
                    string currentText = range.text;
                    if (currentText != null && currentText.Length > 0)
                    {
                        select = true;
                        return currentText;
                    }
                }
            }
            select = false;
            return null;

        }
        /// <summary>
        /// The descriptor arrives as JSON and is deserialized before being passed on with type;
        /// saveAs below forwards to the handle's saveFile.
        /// </summary>
        public void openFile(string id, string mf)
        {
            if (handle != null)
                handle.openFile(type,id,JsonConvert.DeserializeObject<MessageFile>(mf));
        }
        public void cancelUpload(string id, string mf)
        {
            if (handle != null)
                handle.cancelUpload(type,id,JsonConvert.DeserializeObject<MessageFile>(mf));
        }
        public void forwardFile(string id, string mf)
        {
            if (handle != null)
                handle.forwardFile(type,id,JsonConvert.DeserializeObject<MessageFile>(mf));
        }
        public void dropFile(string id, string mf)
        {
            if (handle != null)
                handle.dropFile(type,id,JsonConvert.DeserializeObject<MessageFile>(mf));
        }
        public void saveAs(string id, string mf)
        {
            if (handle != null)
                handle.saveFile(type,id,JsonConvert.DeserializeObject<MessageFile>(mf));
        }
        public void openFTP(string id, string mf)
        {
            if (handle != null)
                handle.openFTP(type, id, JsonConvert.DeserializeObject<MessageFile>(mf));
        }
        public void openFolder(string id, string mf)
        {
            if (handle != null)
                handle.openFolder(type, id, JsonConvert.DeserializeObject<MessageFile>(mf));
        }
    }
}
