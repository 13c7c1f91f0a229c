/*
 * Holds one search result as settable properties: ids, path, file name, owner type, a string array
 * of content and a raw JObject.
 */
using Newtonsoft.Json.Linq;

namespace MobileCloud
{
    public class SearchResultObject
    {
        public string fileId { get; set; } 
        public string path { get; set; }
        public string fileName { get; set; }
        public string[] contentList { get; set; }   
        public string parentId { get; set; }
        public string ownerType { get; set; }
        public JObject objdata { get; set; }
    }
}
