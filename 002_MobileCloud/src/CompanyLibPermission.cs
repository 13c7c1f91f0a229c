/// <summary>
/// Int members default to 0, which is neither documented value of inheritStatus, so an unset value
/// stays distinguishable from both.
/// </summary>
public class CompanyLibPermission
{
    public string id { get; set; }
    /// <summary>
    /// 映射库文件或文件夹的库节点id
    /// </summary>
    public string libNodeId { get; set; }

    /// <summary>
    /// 操作者主键
    /// </summary>
    public string userId { get; set; }

    public string userName { get; set; }
    /// <summary>
    /// 拥有的权限
    /// </summary>
    public string permission { get; set; }

    public int lockUser { get; set; }

    /// <summary>
    /// 用户是否关注(默认否)
    /// </summary>
    public int perStatus { get; set; }

    /// <summary>
    /// 在继承情况下是否继承；1，继承，-1，不继承
    /// </summary>
    public int inheritStatus { get; set; }

    /// <summary>
    /// 如果节点是文件夹记录该文件夹下文件的总数
    /// </summary>
    public int childCount { get; set; }

    /// <summary>
    /// 在锁定情况下，个人对于文件的锁定权限(用于管理库的时候)
    /// </summary>
    public string lockPermission { get; set; }

    /// <summary>
    /// 权限1普通员工2管理员
    /// </summary>
    public int type { get; set; }
}
