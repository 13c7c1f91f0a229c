/*
 * Holds one file-share permission entry as plain settable properties: target, relation, name,
 * permission, type, browse flag and site.
 */
namespace MobileCloud
{
    public class FileSharePermissionView
    {
        public string targetId { get; set; }

        public string relationId { get; set; }

        public string name { get; set; }

        public string permission { get; set; }
        public int type { get; set; }

        public int openBrowse { get; set; }

        public string siteId { get; set; }
    }
}
