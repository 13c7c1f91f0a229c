/*
 * Property-only records for tree nodes, groups, notices, attachments, letters and block checksums.
 * Apart from Checksum.Copy they hold no logic, so any filling, reading or checking of their values
 * happens in their callers. The tree-node class is declared in the namespace MobileCloud.com,
 * which C# treats as a separate namespace from MobileCloud.Com, so users of that class need that
 * exact namespace.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace MobileCloud.com
{
    /// <summary>A department or user node of the organisation tree (JSON of the user/department lists).</summary>
    public class DepartmetnTreeNode
    {
        public string id { get; set; }
        public string pid { get; set; }
        public string name { get; set; }
        public int nodeType { get; set; }
        public string siteId { get; set; }
        public string sex { get; set; }
        public string email { get; set; }
        public string loginName { get; set; }
        public string path { get; set; }
        public string siteUrl { get; set; }
        public string isCurSite { get; set; }
        public string siteManager { get; set; }
        public string sitePassword { get; set; }
        public bool searched { get; set; }
    }
}

namespace MobileCloud
{
    public class GroupManageEntity
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public int Type { get; set; }
        public string siteId { get; set; }
        public string DisGroupId { get; set; }
        public bool searched { get; set; }
    }

    public class NoticeObject
    {
        public string id { get; set; }
        public string noticeId { get; set; }
        public string userId { get; set; }
        public string title { get; set; }
        public string createTime { get; set; }
        public bool read { get; set; }
        public bool hasAttach { get; set; }
        public bool current { get; set; }
        public string senderSiteId { get; set; }
        public string senderSiteUrl { get; set; }
    }

    public class NoticeViewInfo
    {
        public string title { get; set; }
        public string content { get; set; }
        /// <summary>
        /// Kept as a raw JToken rather than a typed list, so readers must check its shape (array,
        /// object or null) before indexing it.
        /// </summary>
        public JToken fileInfos { get; set; }
    }

    public class AttachmentInfo
    {
        public string fileName { get; set; }
        public string filePath { get; set; }
    }

    /// <summary>A system message of the message centre.</summary>
    public class Letter
    {
        public string id { get; set; }
        public string title { get; set; }
        public string content { get; set; }
        public string type { get; set; }
        public string createTime { get; set; }
        public bool read { get; set; }
    }

    /// <summary>Adler-32 and MD5 of one 1024-byte block for the delta upload.</summary>
    public class Checksum
    {
        public int index { get; set; }
        public int size { get; set; }
        /// <summary>
        /// Declared long while index and size are int, so offsets past 2,147,483,647 bytes (about 2
        /// GB) still fit.
        /// </summary>
        public long delta_offset { get; set; }
        /// <summary>
        /// Stored as a signed int, so a 32-bit checksum with its high bit set reads here as a
        /// negative number.
        /// </summary>
        public int weakChecksum { get; set; }
        public string md5 { get; set; }

        /// <summary>
        /// Copies all five properties into a new instance, so changing the copy's numbers leaves
        /// the source unchanged; md5 refers to the same immutable string. A null argument throws
        /// NullReferenceException.
        /// </summary>
        public static Checksum Copy(Checksum c)
        {
            return new Checksum { index = c.index, size = c.size, delta_offset = c.delta_offset, weakChecksum = c.weakChecksum, md5 = c.md5 };
        }
    }
}
