/*
 * Tracks one local copy of a cloud file that is being edited and sends it back to the server.
 * UploadFile picks the Execute arguments from the workspace, queues an UploadFileTask with the
 * transfer manager and names this object as its callback. If no branch grants the right to upload,
 * it drops itself from FileEditWatcher instead. The server reply comes back through NetCallback,
 * which clears the uploading flag, shows the result on the main form and, on success, records the
 * file's size and timestamps again. CurrentParentFile, and ParentNodeId for the enterprise
 * library, must be set before UploadFile is called.
 */
using System;
using System.IO;
using System.Windows.Forms;

using MobileCloud;
using MobileCloud.FileTransfer;
using ControlExs;

namespace MobileCloud.EditFile
{
    public class FileEditTask : INetCallback
    {
        /// <summary>
        /// Passed on to the upload task only in the enterprise attachment branch.
        /// </summary>
        private string fileId;
        private string localPath;
        private WorkSpaceEnum uploadWorkSpace;
        private string ownerId;
        private string ownerType;
        private string parentId;
        private string parentPath;
        private string parentNodeId;
        private string fileHash;
        /// <summary>
        /// The share-center branch runs only when this is non-null, and the enterprise library
        /// branch reads the enterprise id from its Tag.
        /// </summary>
        private NorsarelFileInfo currentParentFile;
        /// <summary>
        /// Cleared by UploadFile and again by NetCallback.
        /// </summary>
        private bool isValid;
        /// <summary>
        /// A fresh id is generated for each instance when it is created.
        /// </summary>
        public string Id = Util.GenerateId().ToString();
        private long fileSize;
        private string localCreationTime;
        private string localLastWriteTime;
        private bool isReadOnly;
        /// <summary>
        /// Read after a successful upload to decide whether the watcher may drop this task.
        /// </summary>
        private bool occupyedWhenOpen;
        /// <summary>
        /// True from the moment the task is queued until a reply with request type 268 or 1
        /// arrives.
        /// </summary>
        private bool isUploading;

        /// <summary>
        /// Only stores its arguments; ownerType, parentNodeId and currentParentFile are set later
        /// through their properties.
        /// </summary>
        public FileEditTask(string localPath, WorkSpaceEnum sp, string ownerId, string parentId, string parentPath,
            string fileHash, string fileId)
        {
            this.localPath = localPath;
            this.uploadWorkSpace = sp;
            this.ownerId = ownerId;
            this.parentId = parentId;
            this.parentPath = parentPath;
            this.fileHash = fileHash;
            this.fileId = fileId;
        }

        public void UploadFile()
        {
            // Only branches that call Execute set this to true, so an unmatched workspace, or an
            // enterprise library without write permission, leaves it false.
            bool hasRight = false;

            // Request type 1 and this object as callback, so the reply reaches NetCallback, which
            // accepts type 1.
            UploadFileTask task = new UploadFileTask(1, this, localPath, uploadWorkSpace);
            if (uploadWorkSpace == WorkSpaceEnum.PERSONAL_CENTER_MY_DOCUMENT || uploadWorkSpace == WorkSpaceEnum.PERSONAL_CENTER_MY_LABEL)
            {
                hasRight = true;
                // The personal, safe box and transfer branches differ only in the third argument:
                // "0", "3" or "6".
                task.Execute(ownerId, parentId, "0", parentPath, "", "");
            }
            else if (uploadWorkSpace == WorkSpaceEnum.SAFE_BOX_MY_DOCUMENT || uploadWorkSpace == WorkSpaceEnum.SAFE_BOX_MY_LABEL)
            {
                hasRight = true;
                task.Execute(ownerId, parentId, "3", parentPath, "", "");
            }
            else if (uploadWorkSpace == WorkSpaceEnum.TRANSFER_FFT_FILE)
            {
                hasRight = true;
                task.Execute(ownerId, parentId, "6", parentPath, "", "");
            }
            else if (uploadWorkSpace == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE && currentParentFile != null)
            {
                hasRight = true;

                string sourceId = currentParentFile.GetStringValueOfJson("sourceId");
                string shareId = currentParentFile.GetStringValueOfJson("shareId");
                if (currentParentFile != null)
                {
                    // The other-site fields are copied from the parent file's JSON onto the upload
                    // task.
                    task.OtherSiteId = currentParentFile.GetStringValueOfJson("otherSiteId");
                    task.OtherSiteURL = currentParentFile.GetStringValueOfJson("otherSiteURL");
                    task.OtherSiteManager = currentParentFile.GetStringValueOfJson("otherSiteManager");
                    task.OtherSitePassWd = currentParentFile.GetStringValueOfJson("otherSitePassWd");
                }

                // Uses the sharing source's id instead of ownerId and passes shareId as the fifth
                // argument.
                task.Execute(sourceId, parentId, "0", parentPath, shareId, "");
            }
            else if (uploadWorkSpace == WorkSpaceEnum.ENTERPRISE_LIB_FILE_LIST)
            {
                string epId = currentParentFile.Tag.ToString();

                if (EnterpriseLibrary.MenuEpLibFile.GetPermission(epId, EnterpriseLibrary.PermissonIndex.PermissonWrite))
                {
                    hasRight = true;
                    // Uploads under parentNodeId rather than parentId.
                    task.Execute(ownerId, parentNodeId, "1", parentPath, "", "");
                }
            }
            else if (uploadWorkSpace == WorkSpaceEnum.ENTERPRISE_LIB_ATTACHMENT)
            {
                hasRight = true;
                // The attachment is queued as an enterprise file-list upload with Tag 257, this
                // file's id, ownerType as the third argument and an empty parent path.
                task.UploadWorkSpace = WorkSpaceEnum.ENTERPRISE_LIB_FILE_LIST;
                task.Tag = 257;
                task.FileId = this.fileId;
                task.Execute(ownerId, parentId, ownerType, "", "", "");
            }
            // Set whether or not the upload is queued.
            this.IsValid = false;

            if (hasRight)
            {
                isUploading = true;
                Program.MainController.FileTransferManage.AddUploadTask(task, true, false, true);
            }
            else
            {
                // No upload happens and isUploading keeps its earlier value.
                FileEditWatcher.Instance.RemoveFileEditTask(this);
            }
        }

        /// <summary>
        /// Reacts only to request types 268 and 1, and expects param[0] to be the server's JSON
        /// reply.
        /// </summary>
        public void NetCallback(int requestType, params object[] param)
        {
            if (requestType == 268 || requestType == 1)
            {
                isUploading = false;

                string json = param[0] as string;
                Newtonsoft.Json.Linq.JObject jsonResult = Newtonsoft.Json.Linq.JObject.Parse(json);
                // The result comes from the reply's "success" value.
                bool success = Convert.ToBoolean(Util.GetJsonValue(jsonResult.Children(), "success"));
                // The message box is shown through the main form instead of directly from this
                // callback.
                Util.SyncBeginInvoke(Program.UI.MainForm, new MethodInvoker(delegate
                {
                    Util.ShowMessageBox(Path.GetFileName(localPath) + (success ? " 更新完成" : " 更新失败"),
                        success ? (MyMessageBoxIcon)2 : (MyMessageBoxIcon)4, null);
                }));
                // Cleared on failure as well as on success.
                this.IsValid = false;
                
                if (success)
                {
                    // Reads the file again from disk, so size and times reflect the file as it was
                    // uploaded.
                    FileInfo f = new FileInfo(localPath);
                    this.fileSize = f.Length;
                    this.localCreationTime = Util.DateTimeConvert(f.CreationTime);
                    localLastWriteTime = Util.DateTimeConvert(f.LastWriteTime);

                    // Removal happens only when the file was occupied when it was opened and is no
                    // longer open now.
                    if (occupyedWhenOpen && !Util.FileIsOpened(localPath))
                    {
                        FileEditWatcher.Instance.TryRemoveTask(this);
                    }
                }
            }
        }

        /// <summary>
        /// Written by UploadFile and NetCallback, and can also be set from outside.
        /// </summary>
        public bool IsUploading
        {
            get
            {
                return isUploading;
            }
            set
            {
                isUploading = value;
            }
        }

        public bool OccupyedWhenOpen
        {
            get
            {
                return occupyedWhenOpen;
            }
            set
            {
                occupyedWhenOpen = value;
            }
        }

        public string FileId
        {
            get
            {
                return fileId;
            }
            set
            {
                fileId = value;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return isReadOnly;
            }
            set
            {
                isReadOnly = value;
            }
        }

        public string LocalLastWriteTime
        {
            get
            {
                return localLastWriteTime;
            }
            set
            {
                localLastWriteTime = value;
            }
        }

        public string LocalCreationTime
        {
            get
            {
                return localCreationTime;
            }
            set
            {
                localCreationTime = value;
            }
        }

        /// <summary>
        /// Holds the length recorded after the last successful upload, or whatever a caller last
        /// set.
        /// </summary>
        public long FileSize
        {
            get
            {
                return fileSize;
            }
            set
            {
                fileSize = value;
            }
        }

        /// <summary>
        /// UploadFile and NetCallback both set this to false, and neither sets it back to true.
        /// </summary>
        public bool IsValid
        {
            get
            {
                return isValid;
            }
            set
            {
                isValid = value;
            }
        }

        /// <summary>
        /// UploadTask的父级路径
        /// </summary>
        public string ParentPath
        {
            get
            {
                return parentPath;
            }
            set
            {
                parentPath = value;
            }
        }

        public string LocalPath
        {
            get
            {
                return localPath;
            }
            set
            {
                localPath = value;
            }
        }

        public string ParentId
        {
            get
            {
                return parentId;
            }
            set
            {
                parentId = value;
            }
        }
        public string OwnerId
        {
            get
            {
                return ownerId;
            }
            set
            {
                ownerId = value;
            }
        }

        public WorkSpaceEnum UploadWorkSpace
        {
            get
            {
                return uploadWorkSpace;
            }
            set
            {
                uploadWorkSpace = value;
            }
        }

        public string FileHash
        {
            get
            {
                return fileHash;
            }
            set
            {
                fileHash = value;
            }
        }

        /// <summary>
        /// Must be assigned before UploadFile for the share-center and enterprise library
        /// workspaces.
        /// </summary>
        public NorsarelFileInfo CurrentParentFile
        {
            get
            {
                return currentParentFile;
            }
            set
            {
                currentParentFile = value;
            }
        }

        /// <summary>
        /// Used as the parent id only for enterprise library file-list uploads.
        /// </summary>
        public string ParentNodeId
        {
            get
            {
                return parentNodeId;
            }
            set
            {
                parentNodeId = value;
            }
        }

        /// <summary>
        /// Sent as the third Execute argument only for enterprise library attachments.
        /// </summary>
        public string OwnerType
        {
            get
            {
                return ownerType;
            }
            set
            {
                ownerType = value;
            }
        }
    }
}
