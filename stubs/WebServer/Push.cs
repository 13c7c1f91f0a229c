// Server pushes of the stand-in: what the real service tells the other clients over XMPP when a request changes
// what they see. It logs in (stubs/agsXMPP) to the XMPP server XMPP_SERVER:XMPP_PORT, else to the [xmpp] server and
// port of the programs' setting.ini in this user's settings folder (where a run writes it for its clients), else
// App.config's xmppServer, xmppPort (default localhost:5222), as the seed's "server" account (registered in-band
// on its first login), and sends each user a chat message whose
// body 001 acts on (FrmMain.XmppCon_OnMessage). Each request is compared before and after, and every user but
// the caller whose view changed is told (of shares and their files the caller too, for his other clients and lists):
//   share seen or no longer seen (created, members changed, closed, opened, deleted),
//   or its folder renamed or its discussion group made                               -> "[fileshare];<shareId>"
//   rights on a share he still sees changed                                          -> "[system];[permission];<shareId>"
//   discussion group joined, or one he stays in renamed or its members changed        -> "[system];[talk];[groupAdd];<groupId>"
//   removed from a discussion group                                                   -> "[system];[talk];[memberDel];<groupId>"
//   discussion group dismissed                                                        -> "[system];[talk];[dismiss];<groupId>"
//   a file in a share he sees added, changed, deleted, renamed or moved               -> "[system];[file];[created|changed|deleted];<parentId>;<fileId>",
//                                      "[system];[file];[renamed];<parentId>;<fileId>;<newName>", "[system];[file];[moved];<oldParentId>;<fileId>;<newParentId>"
// Messages wait while the connection opens; a user offline gets them from the server's store (delayed copies,
// which the client ignores).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using agsXMPP;
using Newtonsoft.Json.Linq;
using MessageType = agsXMPP.protocol.client.MessageType;
using XmppMessage = agsXMPP.protocol.client.Message;

namespace WebServer
{
    static class Push
    {
        static XmppClientConnection con;
        static string server;
        static int port;
        static readonly List<XmppMessage> waiting = new List<XmppMessage>();
        static bool online;

        public static void Start(User account, string server, int port)
        {
            Push.server = server;
            Push.port = port;
            con = new XmppClientConnection { Username = account.userId, Password = account.xmppPassword, Resource = "cloudservice", RegisterAccount = true };
            con.OnLogin += s => { lock (waiting) { online = true; waiting.ForEach(con.Send); waiting.Clear(); } };
            con.OnXmppConnectionStateChanged += (s, state) => { if (state == XmppConnectionState.Disconnected) lock (waiting) online = false; };
            con.OnAuthError += (s, e) => { Console.Error.WriteLine("Push: XMPP login of " + account.userId + " refused"); con.Close(); };
            con.OnError += (s, e) => Console.Error.WriteLine("Push: " + e.Message);
            con.OnSocketError += (s, e) => Console.Error.WriteLine("Push: " + e.Message);
        }

        public static void To(string userId, string body)
        {
            Console.WriteLine("push " + userId + " " + body);
            lock (waiting)
            {
                if (!online && con.XmppConnectionState == XmppConnectionState.Disconnected) Locate();
                var msg = new XmppMessage(new Jid(userId + "@" + con.Server), MessageType.chat, body);
                if (online) { con.Send(msg); return; }
                waiting.Add(msg);
            }
            con.Open();
        }

        static void Locate()
        {
            con.Server = server;
            con.Port = port;
            string ini = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "norsarel", "settings", "setting.ini");
            if (Environment.GetEnvironmentVariable("XMPP_SERVER") + Environment.GetEnvironmentVariable("XMPP_PORT") != "" || !File.Exists(ini)) return;
            string section = "";
            foreach (string line in File.ReadAllLines(ini).Select(l => l.Trim()))
            {
                if (line.StartsWith("[")) section = line;
                else if (section == "[xmpp]" && line.StartsWith("server") && line.Contains("=")) con.Server = line.Substring(line.IndexOf('=') + 1).Trim();
                else if (section == "[xmpp]" && line.StartsWith("port") && line.Contains("=")) con.Port = int.Parse(line.Substring(line.IndexOf('=') + 1).Trim());
            }
        }
    }

    static partial class Routes
    {
        /// Runs a request and pushes to each other user what it changed for him, and share and share-file changes to the caller too.
        public static object Pushing(Call c, Func<Call, object> route)
        {
            var shares = ShareViews();
            var groups = Db.State.groups.Select(g => new Group { id = g.id, name = g.name, members = g.members.ToList() }).ToList();
            var files = FileViews();
            object reply = route(c);
            var nowShares = ShareViews();
            var nowFiles = FileViews();
            foreach (var s in shares.Keys.Union(nowShares.Keys))
            {
                string was, now, u = s.Substring(s.LastIndexOf('|') + 1);
                shares.TryGetValue(s, out was);
                nowShares.TryGetValue(s, out now);
                if (was != now)
                    Push.To(u, (was != null && now != null && was.Split('|')[0] != now.Split('|')[0] ? "[system];[permission];" : "[fileshare];") + s.Split('|')[0]);
            }
            foreach (var u in Db.Seed.users.Where(u => u != c.User).Select(u => u.userId))
            {
                foreach (var now in Db.State.groups.Where(g => g.members.Contains(u)))
                {
                    Group was = groups.FirstOrDefault(g => g.id == now.id);
                    if (was == null || was.name != now.name || !new HashSet<string>(was.members).SetEquals(now.members)) Push.To(u, "[system];[talk];[groupAdd];" + now.id);
                }
                foreach (var was in groups.Where(g => g.members.Contains(u)))
                {
                    Group now = Db.State.groups.FirstOrDefault(g => g.id == was.id);
                    if (now == null) Push.To(u, "[system];[talk];[dismiss];" + was.id);
                    else if (!now.members.Contains(u)) Push.To(u, "[system];[talk];[memberDel];" + was.id);
                }
            }
            foreach (var id in files.Keys.Union(nowFiles.Keys))
            {
                Tuple<string, JObject> was, now;
                files.TryGetValue(id, out was);
                nowFiles.TryGetValue(id, out now);
                string push = FilePush(id, was?.Item1, now?.Item1);
                if (push != null)
                    foreach (var u in Db.Seed.users.Select(u => u.userId).Where(u => SharePerm((now ?? was).Item2, u) != null)) Push.To(u, push);
            }
            return reply;
        }

        /// fileId -> ("parentId|fileName|mtime|hash", the share holding it), for every file and folder inside a share.
        static Dictionary<string, Tuple<string, JObject>> FileViews()
        {
            var views = new Dictionary<string, Tuple<string, JObject>>();
            foreach (var f in Db.State.files.Where(f => f.versionOf == null && f.deleteTime == null))
                if (ShareHolding(f) is JObject s && (string)s["fileId"] != f.id) views[f.id] = Tuple.Create(f.parentId + "|" + f.fileName + "|" + f.mtime + "|" + f.hash, s);
            return views;
        }

        /// The "[system];[file]" push telling how one file of a share changed between two views, or null.
        static string FilePush(string id, string was, string now)
        {
            if (was == now) return null;
            string[] w = was?.Split('|'), n = now?.Split('|');
            if (w == null) return "[system];[file];[created];" + n[0] + ";" + id;
            if (n == null) return "[system];[file];[deleted];" + w[0] + ";" + id;
            if (w[0] != n[0]) return "[system];[file];[moved];" + w[0] + ";" + id + ";" + n[0];
            if (w[1] != n[1]) return "[system];[file];[renamed];" + n[0] + ";" + id + ";" + n[1];
            return "[system];[file];[changed];" + n[0] + ";" + id;
        }

        /// "shareId|userId" -> "rights|discussion group|folder name", for every share each user sees.
        static Dictionary<string, string> ShareViews()
        {
            var views = new Dictionary<string, string>();
            foreach (var s in Db.Rows("shares"))
            {
                string rest = "|" + s["discuGroupId"] + "|" + Db.FileById((string)s["fileId"])?.fileName;
                foreach (var u in Db.Seed.users)
                    if (SharePerm(s, u.userId) is string perm) views[s["id"] + "|" + u.userId] = perm + rest;
            }
            return views;
        }
    }
}
