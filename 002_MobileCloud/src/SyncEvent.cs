/*
 * Data carriers for the sync code. SyncEvent groups a task type, a list of EventObject items and a
 * file path. SyncRequest pairs a request type with a time. The two failure entities describe one
 * failed sync or backup item.
 */
using System;
using System.Collections.Generic;

namespace MobileCloud
{
    public class SyncEvent
    {
        private int eventType;// 任务类型

        private List<EventObject> eventList;// 事件的列表

        private string filePath; // 要断点续传、上传的文件路径

        public int EventType
        {
            get { return eventType; }
            set { eventType = value; }
        }

        internal List<EventObject> EventList
        {
            get { return eventList; }
            set { eventList = value; }
        }

        public string FilePath
        {
            get { return filePath; }
            set { filePath = value; }
        }
    }

    public class SyncRequest
    {
        private int syncRequestType;
        private DateTime syncRequestTime;

        public int SyncRequestType
        {
            get { return syncRequestType; }
            set { syncRequestType = value; }
        }

        public DateTime SyncRequestTime
        {
            get { return syncRequestTime; }
            set { syncRequestTime = value; }
        }

        /// <summary>
        /// Sets both values through the properties, which store them unchanged.
        /// </summary>
        public SyncRequest(int syncRequestType, DateTime syncRequestTime)
        {
            this.SyncRequestType = syncRequestType;
            this.SyncRequestTime = syncRequestTime;
        }
    }
    /// <summary>
    /// Fields are public, and the times cTime and mTime are kept as strings, not DateTime.
    /// </summary>
    public class SyncFailureEntity
    {
        public string id;
        public string shareId;
        public string fileId;
        public string reason;
        public string cTime;
        public string mTime;
        public string fileName;
    }
    public class BackUpFailureEntity
    {
        public string id;
        public string userId;
        public string rootFileId;
        public string reason;
        public string cTime;
        public string mTime;
        public string fileName;
        /// <summary>
        /// successType is the only non-string field in either failure entity.
        /// </summary>
        public int successType;
    }
}
