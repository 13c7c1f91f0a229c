// Stand-in for the cloud web service that ImClient (001), MobileCloud (002) and WordInDOTNET (006)
// call at http://<[web]host>:<[web]port>/<[web]webcontext>. It listens on 127.0.0.1; port, web
// context, data folder and seed file come from WebServer.exe.config, with the environment
// overrides WEB_PORT, WEB_DATA and WEB_SEED (XMPP_SERVER and XMPP_PORT for the pushes, Push.cs). Replies use the clients' envelope
// {"success":…,"msg":…,"data":…}; "&userId=…&sessionId=…" authenticate a call.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using Newtonsoft.Json.Linq;

namespace WebServer
{
    /// One request: the merged query and form parameters, the uploaded file part and the reply.
    class Call
    {
        public HttpListenerContext Http;
        public NameValueCollection Args = new NameValueCollection();
        public byte[] FileData;
        public User User;
        /// The space a file call works in: the caller's own unless a share, fast transfer or library route sets it.
        public string OwnerId, OwnerType;

        /// A parameter's first non-empty value (query and body may both carry it; names are case-insensitive).
        public string this[string key] { get { return Args.GetValues(key)?.FirstOrDefault(v => v != "") ?? ""; } set { Args[key] = value; } }
        public string Owner { get { return OwnerId ?? User.userId; } }
        public string Space { get { return OwnerType ?? (this["ownerType"] == "" ? "0" : this["ownerType"]); } }
    }

    static class Program
    {
        static Store store;
        static string context;

        static string Setting(string env, string key, string fallback)
        {
            string v = env == null ? null : Environment.GetEnvironmentVariable(env);
            if (string.IsNullOrEmpty(v)) v = ConfigurationManager.AppSettings[key];
            return string.IsNullOrEmpty(v) ? fallback : v;
        }

        static void Main(string[] args)
        {
            string exeDir = AppDomain.CurrentDomain.BaseDirectory;
            string port = Setting("WEB_PORT", "port", "18080");
            context = Setting(null, "webcontext", "cloudservice");
            string data = Path.GetFullPath(Setting("WEB_DATA", "data", ".run/web"));
            string seed = Setting("WEB_SEED", "seed", Path.Combine(exeDir, "seed.json"));
            store = new Store(seed, data);
            Push.Start(store.Seed.server, Setting("XMPP_SERVER", "xmppServer", "localhost"), int.Parse(Setting("XMPP_PORT", "xmppPort", "5222")));
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("WebServer: http://127.0.0.1:" + port + "/" + context + " data " + data);
            while (true)
            {
                HttpListenerContext http = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Serve(http));
            }
        }

        static void Serve(HttpListenerContext http)
        {
            try
            {
                string path = http.Request.Url.AbsolutePath;
                string prefix = "/" + context;
                Func<Call, object> route;
                if (!path.StartsWith(prefix + "/") || !Routes.Table.TryGetValue(path.Substring(prefix.Length), out route))
                {
                    http.Response.StatusCode = 404;
                    http.Response.Close();
                    return;
                }
                var call = new Call { Http = http };
                ReadArgs(call);
                object reply;
                lock (store)
                {
                    string sid = call["sessionId"], uid;
                    if (store.State.sessions.TryGetValue(sid, out uid) && (call["userId"] == "" || call.Args.GetValues("userId").Contains(uid)))
                        call.User = store.UserById(uid);
                    reply = call.User == null && !Routes.Open.Contains(path.Substring(prefix.Length))
                        ? Routes.Fail("未登录") : Routes.Pushing(call, route);
                }
                if (reply is JObject) Send(http, Encoding.UTF8.GetBytes(((JObject)reply).ToString(Newtonsoft.Json.Formatting.None)), "application/json;charset=UTF-8");
                else if (reply is Reply) ((Reply)reply).Write(http.Response);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                try { Send(http, Encoding.UTF8.GetBytes(Routes.Fail("服务器错误：" + e.Message).ToString(Newtonsoft.Json.Formatting.None)), "application/json;charset=UTF-8"); } catch { }
            }
        }

        public static void Send(HttpListenerContext http, byte[] body, string type)
        {
            http.Response.ContentType = type;
            http.Response.Headers["contentType"] = type;
            http.Response.ContentLength64 = body.Length;
            http.Response.OutputStream.Write(body, 0, body.Length);
            http.Response.Close();
        }

        /// Query string, then a `&k=v` form body or the multipart upload (its file part in FileData).
        static void ReadArgs(Call call)
        {
            var req = call.Http.Request;
            call.Args.Add(HttpUtility.ParseQueryString(req.Url.Query, Encoding.UTF8));
            if (!req.HasEntityBody) return;
            byte[] body;
            using (var ms = new MemoryStream()) { req.InputStream.CopyTo(ms); body = ms.ToArray(); }
            string type = req.ContentType ?? "";
            int b = type.IndexOf("boundary=", StringComparison.OrdinalIgnoreCase);
            if (b < 0)
            {
                call.Args.Add(HttpUtility.ParseQueryString(Encoding.UTF8.GetString(body), Encoding.UTF8));
                return;
            }
            byte[] delimiter = Encoding.ASCII.GetBytes("--" + type.Substring(b + 9).Trim('"'));
            int pos = IndexOf(body, delimiter, 0);
            while (pos >= 0)
            {
                int headStart = pos + delimiter.Length + 2;
                int headEnd = IndexOf(body, Encoding.ASCII.GetBytes("\r\n\r\n"), headStart);
                if (headEnd < 0) break;
                int next = IndexOf(body, delimiter, headEnd);
                if (next < 0) break;
                string head = Encoding.UTF8.GetString(body, headStart, headEnd - headStart);
                int start = headEnd + 4, len = next - 2 - start;
                if (len < 0) break;
                int n = head.IndexOf("name=\"");
                string name = n < 0 ? "" : head.Substring(n + 6, head.IndexOf('"', n + 6) - n - 6);
                if (head.Contains("filename=")) { if (call.FileData == null) { call.FileData = new byte[len]; Buffer.BlockCopy(body, start, call.FileData, 0, len); } }
                else call.Args.Add(name, Encoding.UTF8.GetString(body, start, len));
                pos = next;
            }
        }

        static int IndexOf(byte[] hay, byte[] needle, int from)
        {
            for (int i = from; i <= hay.Length - needle.Length; i++)
            {
                int j = 0;
                while (j < needle.Length && hay[i + j] == needle[j]) j++;
                if (j == needle.Length) return i;
            }
            return -1;
        }

        public static Store Store { get { return store; } }
    }

    /// A non-JSON reply: bytes with a content type and extra headers.
    class Reply
    {
        public byte[] Body;
        public string Type = "application/octet-stream";
        public Dictionary<string, string> Headers = new Dictionary<string, string>();

        public void Write(HttpListenerResponse r)
        {
            foreach (var h in Headers) r.Headers[h.Key] = h.Value;
            r.ContentType = Type;
            r.ContentLength64 = Body.Length;
            r.OutputStream.Write(Body, 0, Body.Length);
            r.Close();
        }
    }
}
