/*
 * Turns a queued task into a downstream command and enqueues it on the owning sync unit's
 * downstream queue. The constructor fixes the event type, parent id and owning unit, and callers
 * set FileId, NewName and TargetParentId through the properties before Run, because Run copies
 * them into the command at that moment.
 */
using MobileCloud.SyncFile.Context;
using MobileCloud.SyncFile.Exe.Upstream;
using MobileCloud.SyncFile.Exe;
using System.Windows.Forms;
using GalroFen.Utils.Executor;

namespace MobileCloud.SyncFile.Disk
{
    class DownPreambleTask : IRunnable
    {
        string parentId;
        string fileId;
        string newName;
        string targetParentId;
        string fileObjString;
        DownEventType downEventType;

        SyncFoldUnit parent;

        public string ParentId
        {
            set { parentId = value; }
            get { return parentId; }
        }

        public string FileId
        {
            set { fileId = value; }
            get { return fileId; }
        }

        public string NewName
        {
            set { newName = value; }
            get { return newName; }
        }

        public string TargetParentId
        {
            set { targetParentId = value; }
            get { return targetParentId; }
        }

        public string FileObjString
        {
            set { fileObjString = value; }
            get { return fileObjString; }
        }

        public DownEventType DownEventType
        {
            set { downEventType = value; }
            get { return downEventType; }
        }

        public DownPreambleTask(SyncFoldUnit parent, DownEventType downEventType, string parentId)
        {
            this.parent = parent; this.downEventType = downEventType; this.parentId = parentId;
        }


        /// <summary>
        /// Builds the command from the constructor's event type and parent id plus the current
        /// property values, so a property left unset reaches the command as null.
        /// </summary>
        public void Run()
        {
            DownstreamCommand command = new DownstreamCommand(downEventType, parentId);
            command.FileId = fileId;
            command.NewName = newName;
            command.TargetParentId = targetParentId;
            // Without an owning unit the command is dropped silently instead of throwing.
            if (parent != null && command != null)
                parent.SyncThread.DownstreamQ.Enqueue(command);
        }

    }
}
