/*
 * Plain record linking an excluded local folder path to a sync id.
 */
namespace MobileCloud.SyncFile
{

    public class OutSyncPathObj
    {
        public string id;
        public string syncId;
        public string localPath;
    }
}
