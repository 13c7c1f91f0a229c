namespace MobileCloud.Cooperation
{
    /// <summary>
    /// 计划视图
    /// </summary>
    public class CooperationPlanView
    {
        /// <summary>
        /// 计划关联的文件
        /// </summary>
        public NorsarelFileInfo fileObject;
        /// <summary>
        /// 用户信息
        /// </summary>
        public UserView userView;
    }
}
