/*
 * Plain data holder for one label record: an id, the owning user's id, the label name, a second
 * name string and a creation time kept as text, each behind a get/set property with no checks.
 */
namespace MobileCloud {
    /// <summary>
    /// 文件标签操作对象
    /// </summary>
    public class FileLabel {
        private string id, userId, labelName, truncatLableName, ctime;
        public string Id {
        get { return id; }
        set { id = value; }
    }

    public string UserId {
        get { return userId; }
        set { userId = value; }
    }

    public string LabelName {
        get { return labelName; }
        set { labelName = value; }
    }

    public string TruncatLableName {
        get { return truncatLableName; }
        set { truncatLableName = value; }
    }

    public string Ctime {
        get { return ctime; }
        set { ctime = value; }
    }
    }
}
