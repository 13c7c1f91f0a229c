/*
 * Plain data holder for a comment: ids, module type number, text, author id and display name, with
 * creation time kept as a string.
 */
namespace MobileCloud.EnterpriseLibrary
{
    public class CommentInfo
    {
        public string id { get; set; }
        public string relatedId { get; set; }
        public int moduleType { get; set; }
        public string content { get; set; }
        public string discussUserId { get; set; }
        public string createTime { get; set; }
        public string discussShowName { get; set; }
    }
}
