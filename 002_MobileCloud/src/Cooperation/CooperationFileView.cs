namespace MobileCloud.Cooperation
{
    #region 关联文件在提示信息
    /// <summary>
    /// 关联文件显示
    /// </summary>
    public class CooperationFileView
    {
        /// <summary>
        /// 文件id
        /// </summary>
        public string id;
        /// <summary>
        /// 协作文件id
        /// </summary>
        public string coopFileId;
        /// <summary>
        /// 文件对象
        /// </summary>
        public NorsarelFileInfo fileObject;
        /// <summary>
        /// 1可查看/增加，0不可查看/增加
        /// </summary>
        public string isChild;
        /// <summary>
        /// Held as a string like the status flags beside it; parse it before any arithmetic.
        /// </summary>
        public string envSize;
        /// <summary>
        /// 0未集成，1已集成。
        /// </summary>
        public string inteStatus;
        /// <summary>
        /// 0未完结，1已完结
        /// </summary>
        public string endFileStatus;
    }
    #endregion
}
