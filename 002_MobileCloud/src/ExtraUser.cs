/// <summary>
/// These are public fields, not properties, so property-based data binding does not see them.
/// </summary>
public class ExtraUser
{
    public string id;//主键
    public string libId;//库Id
    public string userId;//用户Id
    public int relationStatus;//用户是否是普通员工关注的，-1没关注，1关注
    public string userName;
}
