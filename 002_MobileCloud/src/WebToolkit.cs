using System;
using System.IO;
using System.Net;
using System.Text;

namespace MobileCloud
{
    /// <summary>HTTP to the cloud service: GET when there is no data, else POST of the "&amp;k=v" form body. Returns the reply text, or the "网络连接异常" envelope on failure.</summary>
    public static class WebToolkit
    {
        public const string NET_ERROR = "{\"success\":false,\"msg\":\"网络连接异常\",\"data\":null}";

        public static string GetWebRequest(string url) { return GetWebRequest(url, 60000, null); }
        public static string GetWebRequest(string url, object data) { return GetWebRequest(url, 60000, data); }
        public static string GetWebRequest(string url, int timeout, object data)
        {
            try
            {
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
                req.Timeout = timeout;
                req.ReadWriteTimeout = timeout;
                if (data != null)
                {
                    byte[] body = Encoding.UTF8.GetBytes(data.ToString());
                    req.Method = "POST";
                    req.ContentType = "application/x-www-form-urlencoded; charset=UTF-8";
                    req.ContentLength = body.Length;
                    using (Stream s = req.GetRequestStream()) s.Write(body, 0, body.Length);
                }
                using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse())
                using (StreamReader r = new StreamReader(resp.GetResponseStream(), Encoding.UTF8))
                    return r.ReadToEnd();
            }
            catch (Exception)
            {
                return NET_ERROR;
            }
        }
    }
}
