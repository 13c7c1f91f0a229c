/*
 * Holds the id, local path, local time and user id of one received item. Every field is a string
 * that starts empty, not null, until set.
 */
namespace MobileCloud
{
    public class ReceiveObject
    {
        private string id = "";
        public string ID
        {
            get { return id; }
            set { id = value; }
        }
        private string localpath = "";

        public string LocalPath
        {
            get { return localpath; }
            set { localpath = value; }
        }
        private string localtime = "";

        public string LocalTime
        {
            get { return localtime; }
            set { localtime = value; }
        }
        private string userId = "";

        public string UserId
        {
            get { return userId; }
            set { userId = value; }
        }
    }
}
