/*
 * Plain data holders for a chat message and its file attachment, read and written as JSON by
 * Newtonsoft.Json. A Message carries sender details, text, time and file state, and can point to
 * one MessageFile, which in turn holds a list of UserFFTKeyValue pairs.
 */
using ImClient.util;
using System;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace ImClient.Chat
{
    public class Message
    {
        public string msg { get; set; }

        public string id { get; set; }

        public string userId { get; set; }

        public string loginName { get; set; }

        public string name { get; set; }

        public string avanta { get; set; }

        public string time { get; set; }

        public string fileName { get; set; }

        public int fileState { get; set; }

        public string fileMsg { get; set; }

        public string style { get; set; }
        /// <summary>
        /// This is a public field rather than a property, but Newtonsoft.Json still serializes
        /// public fields, so it appears in the JSON; it is false when the JSON lacks it.
        /// </summary>
        public bool isLocalFile = false;
        public MessageFile messageFile { get; set; }
    }

    public class UserFFTKeyValue
    {
        public String key { get; set; }
        public String value { get; set; }
    }
    public class MessageFile
    {
        public String id;
        public String fileName;
        public String fileSize;
        // 0,文件夹,1、文件
        public int fileType;
        public bool isUpload;
        public string fftRelationId;
        public List<UserFFTKeyValue> ufkvList;
        public string outerLinkId;
        public string enterFFTId;
        /// <summary>
        /// The upload and download task objects are runtime state only; JsonIgnore keeps them out
        /// of the JSON, so after deserialization both are null.
        /// </summary>
        [JsonIgnore]
        public UploadFileTask uft;
        [JsonIgnore]
        public DownloadFileTask dft;
        public string oldId;
        public string path;
        // 是否来自本地，0，服务器;1,共享选择本地文件
        public int isLocal;
        public string targetId;
        public string targetFileId;
        public string messageId;
        public string ownerId;
    }
}
