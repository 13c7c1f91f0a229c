namespace WordInDOTNET
{
    /// <summary>
    /// 链接文件所指的云端文档
    /// </summary>
    public class FileObject
    {
        /// <summary>
        /// 文档ID，导览时为多个
        /// </summary>
        public string[] FileId { get; set; }
        public string ShareId { get; set; }
        public string FileName { get; set; }
        public string FileParentId { get; set; }
        public string OwnerId { get; set; }
        public string OwnerType { get; set; }
    }
}
