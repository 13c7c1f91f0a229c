using System.Windows.Forms;

namespace MobileCloud
{
    /// <summary>Link settings of a fast transfer (FFT) that ftpSetDialog fills in.</summary>
    public class FTPInfo
    {
        public string LinkType { get; set; }
        public string Readcount { get; set; }
        public string Readdate { get; set; }
        public string Uploaddate { get; set; }
        public string Uploadpawd { get; set; }
    }

    /// <summary>A user of the member lists.</summary>
    public class MemberInfo
    {
        public string userId { get; set; }
        public string userName { get; set; }
        public string departmentName { get; set; }
        public int sex { get; set; }
    }

    /// <summary>A sync history record.</summary>
    public class SyncfileInfo
    {
        public string userName { get; set; }
        public string ctime { get; set; }
        public string mTime { get; set; }
        public string fileName { get; set; }
        public int actionType { get; set; }
        public string oldName { get; set; }
        public string newName { get; set; }
    }

    /// <summary>Check box cell that can be greyed out.</summary>
    public class DataGridViewDisableCheckBoxCell : DataGridViewCheckBoxCell
    {
        public bool Enabled { get; set; } = true;
        public override object Clone()
        {
            DataGridViewDisableCheckBoxCell c = (DataGridViewDisableCheckBoxCell)base.Clone();
            c.Enabled = Enabled;
            return c;
        }
    }
}

namespace MobileCloud.Com
{
    public class MyTreeView : TreeView { }
}

namespace MobileCloud.EnterpriseLibrary
{
    /// <summary>One visit record of a library file.</summary>
    public class FileAttrData
    {
        public string userName { get; set; }
        public string cTime { get; set; }
        public string type { get; set; }
    }
}

namespace MobileCloud.SyncFile
{
    /// <summary>Change-journal position of a sync root when the event was seen (no journal on this system: empty).</summary>
    public class ImmutableNTFSJournalInfo { }

    public class Interceptors<T> { }
}
