/*
 * Plain data holder for one search record: id, userId, searchKey and cTime, each a string with a
 * public getter and setter.
 */
namespace MobileCloud.CloudFile
{
    public class SearchObject
    {
        public string id
        {
            get;
            set;
        }
        public string userId
        {
            get;
            set;
        }
        public string searchKey
        {
            get;
            set;
        }
        public string cTime
        {
            get;
            set;
        }
    }
}
