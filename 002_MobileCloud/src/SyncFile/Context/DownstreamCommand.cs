/*
 * Describes one cloud-side change to apply locally. The event type and parent id are set in the
 * constructor, and the remaining fields are set afterwards through properties. Clone copies every
 * field, and CanRedo allows a single retry.
 */
using System;

namespace MobileCloud.SyncFile.Context
{
    public class DownstreamCommand : ICommand
    {

        private string parentId;
        private string fileId;
        private string oldName;
        private string newName;
        private string targetParentId;
        private DownEventType downEventType;
        private String path;
        /// <summary>
        /// Starts at 0; CanRedo stays true only while the count is below 1.
        /// </summary>
        private int failedRetryCount = 0;

        /**
         * 本地父文件Id
         */
        public string ParentId
        {
            get { return parentId; }
            set { parentId = value; }
        }

        /**
         * 文件的Id
         */
        public string FileId
        {
            get { return fileId; }
            set { fileId = value; }
        }

        /**
         * 旧的文件(夹)名称
         */
        public string OldName
        {
            get { return oldName; }
            set { oldName = value; }
        }

        /**
         * 更改后的文件（夹）名
         */
        public string NewName
        {
            get { return newName; }
            set { newName = value; }
        }

        /**
         * 移动后的本地目录Id
         */
        public string TargetParentId
        {
            get { return targetParentId; }
            set { targetParentId = value; }
        }

        /**
         * 云端操作的类型
         */
        public DownEventType DownEventType
        {
            get { return downEventType; }
            set { downEventType = value; }
        }

        /// <summary>
        /// Backed by the field path, which Clone also copies.
        /// </summary>
        public String NorsarelSyncFilePath
        {
            get { return path; }
            set { path = value; }
        }

        /**
         * 操作失败重试次数
         */
        public int FailedRetryCount
        {
            get { return failedRetryCount; }
            set { failedRetryCount = value; }
        }

        /// <summary>
        /// Only the event type and parent id are set here; the file id, names, target parent id and
        /// path stay null until set.
        /// </summary>
        public DownstreamCommand(DownEventType eventType, String parentId)
        {
            this.downEventType = eventType;
            this.parentId = parentId;
        }

        public DownstreamCommand Clone()
        {
            DownstreamCommand command =
                new DownstreamCommand(this.downEventType, this.parentId);
            // The retry count is copied, so a cloned command does not get its retry back. Any new
            // field must also be copied here.
            command.failedRetryCount = this.failedRetryCount;
            command.fileId = this.fileId;
            command.oldName = this.oldName;
            command.newName = this.newName;
            command.targetParentId = this.targetParentId;
            command.path = this.path;
            command.targetParentId = this.targetParentId;
            return command;
        }

        public bool CanRedo()
        {

            // Worked example: a count of 0 gives true, and after one failure a count of 1 gives
            // false, so a command is retried once.
            return failedRetryCount < 1;
        }
    }
}
