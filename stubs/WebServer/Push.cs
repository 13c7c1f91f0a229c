// Server pushes of the stand-in: what the real service tells the other clients over XMPP when a request changes
// what they see. It logs in (stubs/agsXMPP) to the XMPP server XMPP_SERVER:XMPP_PORT (App.config xmppServer,
// xmppPort; default localhost:5222) as the seed's "server" account, and sends each user a chat message whose
// body 001 acts on (FrmMain.XmppCon_OnMessage). Each request is compared before and after, and every user but
// the caller whose view changed is told:
//   share seen or no longer seen (created, members changed, closed, opened, deleted),
//   or its folder renamed or its discussion group made                               -> "[fileshare];<shareId>"
//   rights on a share he still sees changed                                          -> "[system];[permission];<shareId>"
//   discussion group joined, or one he stays in renamed or its members changed        -> "[system];[talk];[groupAdd];<groupId>"
//   removed from a discussion group                                                   -> "[system];[talk];[memberDel];<groupId>"
//   discussion group dismissed                                                        -> "[system];[talk];[dismiss];<groupId>"
// Messages wait while the connection opens; a user offline gets them from the server's store (delayed copies,
// which the client ignores).
using System;
using System.Collections.Generic;
using System.Linq;
using agsXMPP;
using MessageType = agsXMPP.protocol.client.MessageType;
using XmppMessage = agsXMPP.protocol.client.Message;

namespace WebServer
{
    static class Push
    {
        static XmppClientConnection con;
        static readonly List<XmppMessage> waiting = new List<XmppMessage>();
        static bool online;

        public static void Start(User account, string server, int port)
        {
            con = new XmppClientConnection { Server = server, Port = port, Username = account.userId, Password = account.xmppPassword, Resource = "cloudservice" };
            con.OnLogin += s => { lock (waiting) { online = true; waiting.ForEach(con.Send); waiting.Clear(); } };
            con.OnXmppConnectionStateChanged += (s, state) => { if (state == XmppConnectionState.Disconnected) lock (waiting) online = false; };
            con.OnAuthError += (s, e) => { Console.Error.WriteLine("Push: XMPP login of " + account.userId + " refused"); con.Close(); };
            con.OnError += (s, e) => Console.Error.WriteLine("Push: " + e.Message);
            con.OnSocketError += (s, e) => Console.Error.WriteLine("Push: " + e.Message);
        }

        public static void To(string userId, string body)
        {
            Console.WriteLine("push " + userId + " " + body);
            var msg = new XmppMessage(new Jid(userId + "@" + con.Server), MessageType.chat, body);
            lock (waiting)
            {
                if (online) { con.Send(msg); return; }
                waiting.Add(msg);
            }
            con.Open();
        }
    }

    static partial class Routes
    {
        /// Runs a request and pushes to each other user what it changed for him.
        public static object Pushing(Call c, Func<Call, object> route)
        {
            var shares = ShareViews();
            var groups = Db.State.groups.Select(g => new Group { id = g.id, name = g.name, members = g.members.ToList() }).ToList();
            object reply = route(c);
            var nowShares = ShareViews();
            foreach (var u in Db.Seed.users.Where(u => u != c.User).Select(u => u.userId))
            {
                foreach (var s in shares.Keys.Union(nowShares.Keys).Where(k => k.EndsWith("|" + u)))
                {
                    string was, now;
                    shares.TryGetValue(s, out was);
                    nowShares.TryGetValue(s, out now);
                    if (was != now)
                        Push.To(u, (was != null && now != null && was.Split('|')[0] != now.Split('|')[0] ? "[system];[permission];" : "[fileshare];") + s.Split('|')[0]);
                }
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
            return reply;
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
