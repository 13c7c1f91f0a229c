/*
 * Flattens upload, download and folder transfer tasks into one record of string and number fields.
 * The constructor sets every string it assigns to an empty string and both type codes to -1. Each
 * Set method overwrites every field it names from one kind of task, so an object can be refilled
 * for a different task. TransferType is read by the four Is methods: 0 is folder download, 1
 * folder upload, 2 file download and 3 file upload.
 */
using System;

namespace MobileCloud.FileTransfer
{
    public class FileTransferObject
    {
        public string Id { get; set; }
        public string FileId { get; set; }
        public int TransferType { get; set; }
        public string Callback { get; set; }
        public int RequestType { get; set; }
        public string Url { get; set; }
        public string SavePath { get; set; }
        public long TotalSize { get; set; }
        public string Md5 { get; set; }
        public string OwnerType { get; set; }
        public string OwnerId { get; set; }
        public string ParentId { get; set; }
        public string ShareId { get; set; }
        public string LocalPath { get; set; }
        public string ParentPath { get; set; }
        public WorkSpaceEnum WorkSpace { get; set; }
        /// <summary>
        /// Only SetDownloadFileData assigns this flag; the other Set methods leave whatever value
        /// it already has, which is false on a new object.
        /// </summary>
        public bool BreakPosFlag { get; set; }
        /// <summary>
        /// Neither the constructor nor any Set method assigns this, so it stays null unless it is
        /// set from outside.
        /// </summary>
        public string TimeCount { get; set; }
        public string OtherSiteId { get; set; }
        public string OtherSiteURL { get; set; }
        public string OtherSiteManager { get; set; }
        public string OtherSitePassWd { get; set; }

        public FileTransferObject()
        {
            Id = "";
            FileId = "";
            // -1 matches none of the Is checks, so a fresh object reports no transfer kind until a
            // Set method runs.
            TransferType = -1;
            Callback = "";
            RequestType = -1;
            Url = "";
            SavePath = "";
            TotalSize = 0;
            Md5 = "";
            OwnerType = "";
            OwnerId = "";
            ParentId = "";
            ShareId = "";
            LocalPath = "";
            ParentPath = "";
            WorkSpace = WorkSpaceEnum.NONE;
            OtherSiteId = "";
            OtherSiteURL = "";
            OtherSiteManager = "";
            OtherSitePassWd = "";
        }

        /// <summary>
        /// 是否是下载文件夹
        /// </summary>
        /// <returns></returns>
        public bool IsDownloadFold()
        {
            return TransferType == 0;
        }

        /// <summary>
        /// 是否上传文件夹
        /// </summary>
        /// <returns></returns>
        public bool IsUploadFold()
        {
            return TransferType == 1;
        }

        /// <summary>
        /// 是否为下载文件
        /// </summary>
        /// <returns></returns>
        public bool IsDownloadFile()
        {
            return TransferType == 2;
        }

        /// <summary>
        /// 是否是上传文件
        /// </summary>
        /// <returns></returns>
        public bool IsUploadFile()
        {
            return TransferType == 3;
        }
        public void SetUploadFileData(UploadFileTask task)
        {
            Id = task.Id;
            // Null or empty task values become empty strings, so every string field this method
            // sets is non-null after the call.
            FileId = string.IsNullOrEmpty(task.FileId) ? "" : task.FileId;
            TransferType = task.TransferType;
            Callback = "";
            RequestType = task.RequestType;
            Url = "";
            SavePath = "";
            TotalSize = task.TotalSize;
            Md5 = "";

            OwnerType = string.IsNullOrEmpty(task.OwnerType) ? "" : task.OwnerType;
            OwnerId = string.IsNullOrEmpty(task.OwnerId) ? "" : task.OwnerId;
            ParentId = string.IsNullOrEmpty(task.ParentId) ? "" : task.ParentId;
            ShareId = string.IsNullOrEmpty(task.ShareId) ? "" : task.ShareId;
            LocalPath = string.IsNullOrEmpty(task.LocalPath) ? "" : task.LocalPath;
            ParentPath = string.IsNullOrEmpty(task.ParentPath) ? "" : task.ParentPath;
            // Taken from the task's UploadWorkSpace, whereas the download path always resets
            // WorkSpace to NONE.
            WorkSpace = task.UploadWorkSpace;
            OtherSiteId = string.IsNullOrEmpty(task.OtherSiteId) ? "" : task.OtherSiteId;
            OtherSiteURL = string.IsNullOrEmpty(task.OtherSiteURL) ? "" : task.OtherSiteURL;
            OtherSiteManager = string.IsNullOrEmpty(task.OtherSiteManager) ? "" : task.OtherSiteManager;
            OtherSitePassWd = string.IsNullOrEmpty(task.OtherSitePassWd) ? "" : task.OtherSitePassWd;
        }
        public void SetDownloadFileData(DownloadFileTask task)
        {
            Id = task.Id;
            FileId = "";
            TransferType = task.TransferType;
            Callback = "";
            RequestType = task.RequestType;
            // Cuts the URL at the first "&userId" and drops everything after it, so the stored URL
            // carries no user id; for example "get?id=5&userId=9&x=1" becomes "get?id=5". A URL
            // without that text is kept whole.
            int userIdIndex = task.Url.IndexOf("&userId");
            Url = userIdIndex >= 0 ? task.Url.Remove(userIdIndex) : task.Url;
            // SavePath, Md5 and LocalPath are copied as they are, without the empty-string
            // substitution used in the other Set methods, so they can be null here.
            SavePath = task.SavePath;
            TotalSize = task.TotalSize;
            Md5 = task.Md5;

            OwnerType = "";
            OwnerId = "";
            ParentId = "";
            ShareId = "";
            LocalPath = task.LocalPath;
            ParentPath = "";
            WorkSpace = WorkSpaceEnum.NONE;
            OtherSiteId = "";
            OtherSiteURL = "";
            OtherSiteManager = "";
            OtherSitePassWd = "";
            BreakPosFlag = task.IfBreakTransfer;
        }
        public void SetTransferFoldData(TransferFoldTask task)
        {
            Id = task.Id;
            FileId = string.IsNullOrEmpty(task.FileId) ? "" : task.FileId;
            TransferType = task.TransferType;
            Callback = "";
            RequestType = task.RequestType;
            Url = "";
            // Folder tasks put their data into fields named for other things: OtherType goes into
            // TotalSize, NodeId into SavePath, ManagerId into Md5, Permission into OwnerType and
            // AuditType into ParentPath. Code that reads a folder record has to read those fields
            // by this mapping.
            TotalSize = task.OtherType;
            SavePath = string.IsNullOrEmpty(task.NodeId) ? "" : task.NodeId;
            Md5 = string.IsNullOrEmpty(task.ManagerId) ? "" : task.ManagerId;

            OwnerType = string.IsNullOrEmpty(task.Permission) ? "" : task.Permission;
            OwnerId = string.IsNullOrEmpty(task.OwnerId) ? "" : task.OwnerId;
            ParentId = string.IsNullOrEmpty(task.ParentId) ? "" : task.ParentId;
            ShareId = string.IsNullOrEmpty(task.ShareId) ? "" : task.ShareId;
            LocalPath = string.IsNullOrEmpty(task.LocalPath) ? "" : task.LocalPath;
            ParentPath = string.IsNullOrEmpty(task.AuditType) ? "" : task.AuditType;
            WorkSpace = task.WorkSpace;
            OtherSiteId = string.IsNullOrEmpty(task.OtherSiteId) ? "" : task.OtherSiteId;
            OtherSiteURL = string.IsNullOrEmpty(task.OtherSiteURL) ? "" : task.OtherSiteURL;
            OtherSiteManager = string.IsNullOrEmpty(task.OtherSiteManager) ? "" : task.OtherSiteManager;
            OtherSitePassWd = string.IsNullOrEmpty(task.OtherSitePassWd) ? "" : task.OtherSitePassWd;
        }
    }
}
