/*
 * Plain data holder with a boolean flag and two long values, Start and Count. It has no logic and
 * no defaults beyond false and zero.
 */
namespace MobileCloud.Model
{
    /// <summary>
    /// MA文件夹具体定位时的cache，包括扩展条件
    /// </summary>
    public class LocationInfo
    {
        private bool sourceFlag;
        private long start;
        private long count;

        public bool SourceFlag
        {
            get { return sourceFlag; }
            set { sourceFlag = value; }
        }

        public long Start
        {
            get { return start; }
            set { start = value; }
        }

        public long Count
        {
            get { return count; }
            set { count = value; }
        }
    }
}
