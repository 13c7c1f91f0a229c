/*
 * Data types shared by the chat windows: a callback interface through which a chat page's file
 * actions reach its window, the payload of a text or shake message, server history records and a
 * paged wrapper for them, and file-transfer records and settings. A sent text message is a
 * ChatMessage serialized to JSON behind a "[rtf:]" prefix. The receiver reads its Type to decide
 * whether to shake the window. Server history arrives as MessageHistory items, and the page
 * counters of a paged result drive the history paging buttons.
 */
using System;
using System.Collections.Generic;

namespace ImClient.Chat
{
    /// <summary>
    /// 聊天页面中文件操作的回调，type 为 ChatModel 构造时给出的窗口类型
    /// </summary>
    public interface ChatHandle
    {
        /// <summary>
        /// In FrmChat the live chat page's model is built with type 0 and the history page's model
        /// with type 1, so each call tells which of the two pages raised it.
        /// </summary>
        void openFile(int type, string id, MessageFile mf);
        void cancelUpload(int type, string id, MessageFile mf);
        void forwardFile(int type, string id, MessageFile mf);
        void dropFile(int type, string id, MessageFile mf);
        void saveFile(int type, string id, MessageFile mf);
        void openFTP(int type, string id, MessageFile mf);
        void openFolder(int type, string id, MessageFile mf);
    }

    /// <summary>
    /// chat is an ordinary text message; sp marks a window shake, which FrmChat sends from its
    /// shake button and answers on receipt by calling Vibration.
    /// </summary>
    public enum EType { chat, sp }

    /// <summary>
    /// 文本消息，发送时为 "[rtf:]" + JSON
    /// </summary>
    public class ChatMessage
    {
        public EType Type { get; set; }
        public string MsgBody { get; set; }
        /// <summary>
        /// Built by FrmChat from the input box's Rtf, font and fore colour, so formatting is sent
        /// alongside the plain MsgBody.
        /// </summary>
        public MsgRichTextBox MsgTextBox { get; set; }
    }

    /// <summary>
    /// 表情在消息文本中的位置(key)与编号(value)
    /// </summary>
    [Serializable]
    public class CustomKeyValue
    {
        public int key { get; set; }
        public uint value { get; set; }
    }

    /// <summary>
    /// 服务器保存的一条聊天记录
    /// </summary>
    public class MessageHistory
    {
        public string id { get; set; }
        public string fromUserId { get; set; }
        public string toRelateId { get; set; }
        public string message { get; set; }
        public string createTime { get; set; }
        public int isGroupChat { get; set; }
        public string fromShowName { get; set; }
        public string toRelateName { get; set; }
        public string path { get; set; }
        public string fromServer { get; set; }
    }

    /// <summary>
    /// 转换后用于显示的消息
    /// </summary>
    public class MessageNew
    {
        public string message;
        public string style;
        public MessageFile msgFile;
    }

    public class DisscussionMemberGroup
    {
        public string memberUserId { get; set; }
        public string memberShowName { get; set; }
        public string sex { get; set; }
    }

    /// <summary>
    /// 文件快传(FFT)记录
    /// </summary>
    public class FftInfo
    {
        public string id { get; set; }
        public string fileId { get; set; }
        public string fileName { get; set; }
        public object fileSize { get; set; }
        public object fileType { get; set; }
        public string outerLinkId { get; set; }
        public string targetId { get; set; }
        public string targetFileId { get; set; }
        public string targetShareId { get; set; }
        public string discussId { get; set; }
        public string receiveType { get; set; }
    }

    /// <summary>
    /// 发送文件的高级设置；isUpload 2 为可上传下载，1 为仅下载
    /// </summary>
    public class FftConfigInfo
    {
        public int isUpload = 1;
        public string uploadMinDt = "";
        public string uploadPWD = "";
        public string visitCount = "";
        public string visitMinDt = "";
    }

    public static class DownloadType
    {
        public const int DOWNLOAD = 0;
        public const int ZHUANFADOWNLOAD = 1;
    }

    public class NorsarelPage<T>
    {
        public int currentPage { get; set; }
        public int pageTotal { get; set; }
        public List<T> datas { get; set; }
    }
}
