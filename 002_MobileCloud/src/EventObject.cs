/*
 * Wraps one file-system watcher event (a RenamedEventArgs or FileSystemEventArgs), the
 * SyncFoldUnit it belongs to and a list of child events, and turns them into one sync event type.
 * GetEventType looks at the kind of event and, for deletes and unclassified events, calls
 * GetEventType on each child in turn. A delete paired with an upload child at another path becomes
 * a change, and the upload's directory is recorded in TargetDir. When IsforceChanged is set, the
 * stored type and TargetDir replace the computed ones in EventType and GetFullPath. Each scan
 * locks the Children list it walks.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace MobileCloud
{
    class EventObject
    {
        // 上级（父节点）
        private SyncFoldUnit parent;

        // 具体的事件（RenamedEventArgs or FileSystemEventArgs）
        private Object eventObj;

        // 事件类型
        private int eventType = -1;

        // 目标路径（当存在Delete操作，并且存在其它文件需要同步的情况）
        private String targetDir;

        /// <summary>
        /// When true, EventType returns the stored value instead of recomputing it, and GetFullPath
        /// returns TargetDir.
        /// </summary>
        private bool isforceChanged;

        public bool IsforceChanged
        {
            get { return isforceChanged; }
            set { isforceChanged = value; }
        }

        public String TargetDir
        {
            get { return targetDir; }
            set { targetDir = value; }
        }

        // 事件数组
        private List<EventObject> children = new List<EventObject>();

        /// <summary>
        /// Child events merged under this one; GetEventType reads them under a lock on this list.
        /// </summary>
        internal List<EventObject> Children
        {
            get { return children; }
            set { children = value; }
        }

        public Object EventObj
        {
            get { return eventObj; }
            set { eventObj = value; }
        }

        public int EventType
        {
            get
            {
                // Without a forced change the type is recomputed on every read, so a value set
                // through the setter is overwritten on the next read.
                if (!isforceChanged)
                {
                    eventType = GetEventType();
                }
                return eventType;
            }
            set { eventType = value; }
        }

        public EventObject(Object obj, SyncFoldUnit parent)
        {
            this.eventObj = obj;
            this.parent = parent;
        }

        /// <summary>
        /// Renamed: UPDATE if the old path is not hidden and the parent has file info for it,
        /// otherwise UPLOAD. Changed gives MODIFY, Created gives UPLOAD. Deleted gives CHANGE,
        /// MODIFY or DELETE depending on the children. Anything left at NONE becomes MODIFY if any
        /// child is MODIFY. An eventObj of neither type stays NONE.
        /// </summary>
        public int GetEventType()
        {
            int et = Constant.EVENT_NONE;

            // 变更
            if (eventObj.GetType() == typeof(RenamedEventArgs))
            {
                RenamedEventArgs rea = (RenamedEventArgs)eventObj;

                if (!Util.isHidden(rea.OldFullPath) && parent.HasFileInfo(rea.OldFullPath))
                {
                    et = Constant.EVENT_UPDATE;
                }
                else
                {
                    // 当存在上传、下载并且更名的情况、进行上传工作
                    et = Constant.EVENT_UPLOAD;
                }
            }
            // 新增、变更、删除
            else if (eventObj.GetType() == typeof(FileSystemEventArgs))
            {
                FileSystemEventArgs fsea = (FileSystemEventArgs)eventObj;
                if (fsea.ChangeType == WatcherChangeTypes.Changed)
                {
                    et = Constant.EVENT_MODIFY;
                }
                else if (fsea.ChangeType == WatcherChangeTypes.Deleted)
                {
                    // Delete with children: a child at e.g. C:\b\x.txt that classifies as UPLOAD,
                    // while this delete is for C:\a\x.txt, sets targetDir to C:\b and returns
                    // CHANGE, as a move. Only the first such child counts.
                    lock (children)
                    {
                        et = Constant.EVENT_DELETE;

                        foreach (EventObject evnObj in children)
                        {
                            if (evnObj.GetEventType() == Constant.EVENT_UPLOAD && !GetFullPath().Equals(evnObj.GetFullPath()))
                            {
                                targetDir = evnObj.GetDir();
                                return Constant.EVENT_CHANGE;
                            }
                        }

                        // If the deleted path is still known to the parent or exists on disk, a
                        // MODIFY child wins over the delete. Otherwise the result stays DELETE.
                        if (parent.HasFileInfo(GetFullPath())|| File.Exists(GetFullPath()))
                        {
                            foreach (EventObject evnObj in children)
                            {
                                if (evnObj.GetEventType() == Constant.EVENT_MODIFY)
                                {
                                    return Constant.EVENT_MODIFY;
                                }
                            }
                        }
                    }
                }
                else if (fsea.ChangeType == WatcherChangeTypes.Created)
                {
                    et = Constant.EVENT_UPLOAD;
                }
                else
                {
                    et = Constant.EVENT_NONE;
                }
            }

            if (et == Constant.EVENT_NONE)
            {
                lock (children)
                {
                    foreach (EventObject eventObject in children)
                    {
                        if (eventObject.GetEventType() == Constant.EVENT_MODIFY)
                        {
                            et = Constant.EVENT_MODIFY;
                            break;
                        }
                    }
                }
            }

            return et;
        }

        //直接获取完整的路径，对于重命名的路径，获取的是新名字
        public String GetFullPath()
        {
            // TargetDir may hold a directory, as GetEventType stores GetDir of the upload child
            // there.
            if (isforceChanged)
            {
                return targetDir;
            }

            // RenamedEventArgs derives from FileSystemEventArgs, so both branches read the same
            // FullPath. An eventObj of another type makes the second cast throw.
            if (eventObj.GetType() == typeof(RenamedEventArgs))
            {
                RenamedEventArgs rea = (RenamedEventArgs)eventObj;
                return rea.FullPath;
            }
            else
            {
                FileSystemEventArgs fsea = (FileSystemEventArgs)eventObj;
                return fsea.FullPath;
            }
        }

        public String GetFileName()
        {
            return Path.GetFileName(GetFullPath());
        }

        /// <summary>
        /// Only a rename has an old path. Every other event returns an empty string.
        /// </summary>
        public String GetOldPath()
        {
            if (eventObj.GetType() == typeof(RenamedEventArgs))
            {
                RenamedEventArgs rea = (RenamedEventArgs)eventObj;
                return rea.OldFullPath;
            }

            return "";
        }

        public String GetDir()
        {
            return Path.GetDirectoryName(GetFullPath());
        }
    }
}
