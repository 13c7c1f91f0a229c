using System;
using System.IO;

namespace MobileCloud.SyncFile.Context {
    /// <summary>
    /// 命令队列项
    /// </summary>
    public abstract class UpstreamCommand : ICommand {
        /// <summary>
        /// 命令目标
        /// </summary>
        private UpstreamCommandDestination destination;
        /// <summary>
        /// 命令操作的目标
        /// </summary>
        private string oldPath;
        /// <summary>
        /// 命令操作的目标
        /// </summary>
        private string path;
        /// <summary>
        /// 命令类型
        /// </summary>
        private UpstreamCommandType type;
        /// <summary>
        /// 本命令文件相应的文件操作枚举.
        /// </summary>
        private System.IO.WatcherChangeTypes actionType;
        /// <summary>
        /// 命令失败重试次数
        /// </summary>
        private int failedRetryCount = 0;
        /// <summary>
        /// 复制一份副本
        /// </summary>
        /// <param name="dest">命令目标</param>
        /// <returns>命令副本</returns>
        public abstract UpstreamCommand CloneWithNewDest(UpstreamCommandDestination dest);
        
        /// <summary>
        /// 复制一份副本
        /// </summary>
        /// <param name="oldPath">旧路径</param>
        /// <param name="newPath">新路径</param>
        /// <returns>命令副本</returns>
        public abstract UpstreamCommand CloneWithNewPath(string oldPath, string newPath);
        /// <summary>
        /// 获取命令目标
        /// </summary>
        public UpstreamCommandDestination Destination {
            get { return destination; }
            set { destination = value; }
        }

        /// <summary>
        /// 获取命令操作的目标
        /// </summary>
        public string NorsarelSyncOldFilePath
        {
            get { return oldPath; }
            set { oldPath = value; }
        }
        /// <summary>
        /// 获取命令操作的目标
        /// </summary>
        public string NorsarelSyncFilePath
        {
            get { return path; }
            set { path = value; }
        }
        /// <summary>
        /// 获取命令类型
        /// </summary>
        public UpstreamCommandType Type
        {
            get { return type; }
            set { type = value; }
        }
        /// <summary>
        /// 获取/设置本命令文件的相应的文件操作枚举
        /// </summary>
        public WatcherChangeTypes ActionType {
            get { return actionType; }
            set { actionType = value; }
        }               
        /// <summary>
        /// 获取/设置命令失败重试次数
        /// </summary>
        public int FailedRetryCount {
            // Callers raise this count after a failure, and CanRedo reads it. Nothing here stops
            // it going negative or resets it.
            get { return failedRetryCount; }
            set { failedRetryCount = value; }
        }

        /// <summary>
        /// All fields are set here and nothing is checked, so a null path or destination is stored
        /// as given. The command type comes from the subclass, and FailedRetryCount always starts
        /// at 0.
        /// </summary>
        protected UpstreamCommand(string oldPath, string path, UpstreamCommandType type, UpstreamCommandDestination dest, System.IO.WatcherChangeTypes actionType) {
            this.oldPath = oldPath;
            this.path = path;
            this.type = type;
            this.destination = dest;
            this.actionType = actionType;
        }
        /// <summary>
        /// 是否可以重试
        /// </summary>
        /// <returns></returns>
        public bool CanRedo() {
            // Only a command that has never failed may be retried: once FailedRetryCount reaches 1
            // this returns false, so each command gets one retry in total. Raising the limit means
            // changing this comparison, not the counter.
            return failedRetryCount < 1;
        }

        /// <summary>
        /// The same type, action and paths: the queue's set of queued commands drops such a repeat.
        /// </summary>
        public override bool Equals(object obj) {
            UpstreamCommand other = obj as UpstreamCommand;
            return other != null && type == other.type && actionType == other.actionType && oldPath == other.oldPath && path == other.path;
        }

        public override int GetHashCode() {
            return (path ?? "").GetHashCode() ^ (int)type ^ (int)actionType;
        }
    }
}
