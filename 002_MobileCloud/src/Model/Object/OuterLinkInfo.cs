/*
 * Plain holder for one outer-link record. It keeps the link id and URL, the shared item's name,
 * path, file and parent ids, and separate password and valid-date strings for reading, downloading
 * and uploading. Each value is exposed through a get/set property with no checks.
 */
using System;

namespace MobileCloud.Model.Object
{
    /// <summary>
    /// Declared without an access modifier, so the class is internal to its assembly.
    /// </summary>
    class OuterLinkInfo
    {
        private string id;
        private string url;
        private int count;
        private string floadName;
        private string absolutePath;
        private int linkType;
        /// <summary>
        /// Starts at -1 rather than 0 until a value is assigned; the other int fields start at 0.
        /// </summary>
        private int readNumber = -1;
        /// <summary>
        /// Passwords and valid dates are kept as raw strings; nothing in this class parses,
        /// compares or validates them.
        /// </summary>
        private string readPassword ;
        private string readValidDate;
        private string downPassword;
        private string downValidDate;
        private string uploadPassword;
        private string uploadValidDate;
        private string outerLinkDate;
        private string sourceUserId;
        private string fileId;
        private string parentId;
        private string cTime;
        private int downCount = -1; //外链下载次数
        /// <summary>
        /// Both this field and ftpStatus default to the string "0", while the other string fields
        /// start as null.
        /// </summary>
        private string outerType = "0"; //分享类型
        private string ftpStatus = "0"; // FTP标志

        public string Id
        {
            get { return id; }
            set { id = value; }
        }
        public string Url
        {
            get { return url; }
            set { url = value; }
        }
        public int Count
        {
            get { return count; }
            set { count = value; }
        }
        public string FloadName
        {
            get { return floadName; }
            set { floadName = value; }
        }
        public string AbsolutePath
        {
            get { return absolutePath; }
            set { absolutePath = value; }
        }
        public int LinkType
        {
            get { return linkType; }
            set { linkType = value; }
        }

        public int ReadNumber
        {
            get { return readNumber; }
            set { readNumber = value; }
        }
        public string ReadPassword
        {
            get { return readPassword; }
            set { readPassword = value; }
        }
        public string ReadValidDate
        {
            get { return readValidDate; }
            set { readValidDate = value; }
        }
        public string DownPassword
        {
            get { return downPassword; }
            set { downPassword = value; }
        }
        public string DownValidDate
        {
            get { return downValidDate; }
            set { downValidDate = value; }
        }
        public string UploadPassword
        {
            get { return uploadPassword; }
            set { uploadPassword = value; }
        }
        public string UploadValidDate
        {
            get { return uploadValidDate; }
            set { uploadValidDate = value; }
        }
        public string OuterLinkDate
        {
            get { return outerLinkDate; }
            set { outerLinkDate = value; }
        }
        public string SourceUserId
        {
            get { return sourceUserId; }
            set { sourceUserId = value; }
        }
        public string FileId
        {
            get { return fileId; }
            set { fileId = value; }
        }
        public string ParentId
        {
            get { return parentId; }
            set { parentId = value; }
        }
        public string CTime
        {
            get { return cTime; }
            set { cTime = value; }
        }

        public string OuterType
        {
            get { return outerType; }
            set { outerType = value; }
        }

        public string FtpStatus
        {
            get { return ftpStatus; }
            set { ftpStatus = value; }
        }
    }
}
