/*
 * Holds one approval request's fields as strings, filled from the server's apply-info reply,
 * together with its attached files.
 */
using System.Collections.Generic;

namespace MobileCloud.EnterpriseLibrary
{
    public class CompanyApproval
    {
        public string id;
        public string reason;
        public string cTime;
        public string status;
        public string stopReason;
        public string applyUserId;
        public string applyUserName;
        public string targetUserId;
        public string approvalId;
        public string approvalType;
        /// <summary>
        /// Starts as an empty list, so files can be added to it straight away.
        /// </summary>
        public List<NorsarelFileInfo> fileObjectList = new List<NorsarelFileInfo>();
    }
}
