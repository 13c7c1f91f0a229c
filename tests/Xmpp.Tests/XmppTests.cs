// Drives the agsXMPP stand-in (stubs/agsXMPP) against the running prosody; .ci/run starts it with stubs/prosody/start.sh,
// which registers the users of stubs/WebServer/seed.json.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Web;
using System.Web.Script.Serialization;
using agsXMPP;
using agsXMPP.protocol.client;
using agsXMPP.protocol.iq.disco;
using agsXMPP.protocol.x.data;
using agsXMPP.protocol.x.muc;
using agsXMPP.protocol.x.muc.iq.owner;
using agsXMPP.Xml.Dom;
using Xunit;

/// <summary>
/// Integration tests that log real client connections into the local XMPP server and check
/// verification presence, chat, multi-user rooms, service discovery, version replies, resource
/// conflicts and failed logins. Passwords are loaded once from the seed file. Each Client opens a
/// connection and funnels messages, presences, auth errors and a synthetic roster-end marker into
/// one blocking queue, which Next searches with a ten-second deadline. Tests call LoggedIn before
/// sending anything, and IQ requests go through Ask, which blocks until the IQ grabber's callback
/// delivers the reply.
/// </summary>
public class XmppTests
{
    static readonly Dictionary<string, string> Passwords = LoadSeed();

    static Dictionary<string, string> LoadSeed()
    {
        // Starts at the test binary's folder and climbs parent directories until one holds the
        // seed file, so the tests work from any build output depth.
        var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
        while (!File.Exists(Path.Combine(dir.FullName, "stubs/WebServer/seed.json"))) dir = dir.Parent;
        var seed = (Dictionary<string, object>)new JavaScriptSerializer().DeserializeObject(File.ReadAllText(Path.Combine(dir.FullName, "stubs/WebServer/seed.json")));
        // Maps each user's userId to its xmppPassword; a duplicate userId in the seed makes
        // ToDictionary throw.
        return ((object[])seed["users"]).Cast<Dictionary<string, object>>().ToDictionary(u => (string)u["userId"], u => (string)u["xmppPassword"]);
    }

    /// <summary>A logged-in connection that queues what it receives.</summary>
    class Client
    {
        public readonly XmppClientConnection Con;
        /// <summary>
        /// One queue for every element kind; Next consumes and drops each element that does not
        /// match, so a later call cannot find it.
        /// </summary>
        public readonly BlockingCollection<Element> Received = new BlockingCollection<Element>();
        /// <summary>
        /// Every connection state change, in arrival order; the conflict test drains it.
        /// </summary>
        public readonly BlockingCollection<XmppConnectionState> States = new BlockingCollection<XmppConnectionState>();

        public Client(string userId, string resource = null, string password = null)
        {
            Con = new XmppClientConnection
            {
                Server = "localhost", Username = userId, Password = password ?? Passwords[userId], Port = 5222, Priority = 10,
                Resource = resource ?? "t" + Guid.NewGuid().ToString("N").Substring(0, 8)
            };
            // Handlers are attached before Open so no early event is missed.
            Con.OnMessage += (s, m) => Received.Add(m);
            Con.OnPresence += (s, p) => Received.Add(p);
            Con.OnAuthError += (s, e) => Received.Add(e);
            // The synthetic roster-end element marks a finished login for LoggedIn.
            Con.OnRosterEnd += s => Received.Add(new Element("roster-end"));
            Con.OnXmppConnectionStateChanged += (s, st) => States.Add(st);
            Con.Open();
        }

        /// <summary>
        /// The deadline is fixed once, and each wait gets only the time left, clamped at zero; for
        /// example, after 3 seconds of non-matching elements the next wait is at most 7 seconds.
        /// </summary>
        public T Next<T>(Func<T, bool> match) where T : Element
        {
            var until = DateTime.Now.AddSeconds(10);
            while (Received.TryTake(out var e, until - DateTime.Now > TimeSpan.Zero ? until - DateTime.Now : TimeSpan.Zero))
                if (e is T t && match(t)) return t;
            throw new TimeoutException("no " + typeof(T).Name + " arrived for " + Con.MyJID);
        }

        /// <summary>Waits for the login, sends the initial presence and waits until the server has taken it (a ping round trip).</summary>
        public Client LoggedIn()
        {
            Next<Element>(e => e.TagName == "roster-end");
            Con.SendMyPresence();
            // Stanzas on one stream are handled in order, so the ping reply shows the presence
            // sent just before was processed.
            var ping = new IQ(IqType.get) { To = new Jid("localhost") };
            ping.AddChild(new Element("ping", "urn:xmpp:ping"));
            Ask(Con, ping);
            return this;
        }
    }

    /// <summary>
    /// SendIq matches the reply by the IQ id and hands it to the callback; any reply type, error
    /// included, is returned, so callers check Type.
    /// </summary>
    static IQ Ask(XmppClientConnection con, IQ iq)
    {
        var answer = new BlockingCollection<IQ>();
        con.IqGrabber.SendIq(iq, (s, result, data) => answer.Add(result), null);
        Assert.True(answer.TryTake(out var r, 10000), "no answer to " + iq);
        return r;
    }

    [Fact]
    public void TwoAccountsChatAndVerifyEachOthersPresence()
    {
        // Both users are logged in before the handshake, so neither misses the other's presence.
        Client a = new Client("1001").LoggedIn(), b = new Client("1002").LoggedIn();
        try
        {
            // the online handshake: a verification presence, answered with showAnswer
            a.Con.Send(new Presence { To = new Jid(b.Con.MyJID.Bare), Show = ShowType.verification });
            var ask = b.Next<Presence>(p => p.From.Bare == a.Con.MyJID.Bare && p.Show == ShowType.verification);
            Assert.Equal(PresenceType.Null, ask.Type);
            // The request carries no answer tag; only the reply adds "showAnswer".
            Assert.Null(ask.GetTag("answer"));
            var reply = new Presence { To = new Jid(ask.From.Bare), Show = ShowType.verification };
            reply.SetTag("answer", "showAnswer");
            b.Con.Send(reply);
            Assert.Equal("showAnswer", a.Next<Presence>(p => p.From.Bare == b.Con.MyJID.Bare && p.Show == ShowType.verification).GetTag("answer"));

            var grabbed = new BlockingCollection<Message>();
            // BareJidComparer lets the grabber match any resource of a; the test expects the same
            // Message object from both OnMessage and the grabber.
            b.Con.MessageGrabber.Add(new Jid(a.Con.MyJID.Bare), new BareJidComparer(), (s, m, d) => grabbed.Add(m), null);
            string json = "{\"Type\":0,\"MsgBody\":\"你好 & <b>\"}";
            // The body is URL-encoded so the ampersand, angle brackets and CJK text come back
            // intact after the decode checked below.
            a.Con.Send(new Message(b.Con.MyJID, MessageType.chat, HttpUtility.UrlEncode("[rtf:]" + json)) { Subject = "张三" });
            var got = b.Next<Message>(m => m.From.Bare == a.Con.MyJID.Bare);
            Assert.Equal(MessageType.chat, got.Type);
            Assert.Equal("张三", got.Subject);
            Assert.Equal("[rtf:]" + json, HttpUtility.UrlDecode(got.Body));
            // A short wait suffices because the message has already arrived through OnMessage.
            Assert.True(grabbed.TryTake(out var viaGrabber, 1000));
            Assert.Same(got, viaGrabber);
        }
        finally { a.Con.Close(); b.Con.Close(); }
    }

    [Fact]
    public void RoomIsCreatedConfiguredJoinedAndDestroyed()
    {
        Client a = new Client("1001").LoggedIn(), b = new Client("1002").LoggedIn();
        // A fresh room name per run avoids clashing with rooms left over from earlier runs.
        var room = new Jid("t" + Guid.NewGuid().ToString("N") + "@conference.localhost");
        try
        {
            new MucManager(a.Con).JoinRoom(room, "张三");
            var created = a.Next<Presence>(p => p.From.Bare == room.Bare && p.MucUser != null);
            // Status 201 marks a room that was just created, with a as its owner.
            Assert.Contains("<status code='201'/>", created.MucUser.ToString());
            var config = new OwnerIq(IqType.set, created.From);
            var form = new Data(XDataFormType.submit);
            // The FORM_TYPE hidden field tags the submitted form as a room configuration; the
            // persistent-room field is set to "1".
            form.AddField(new Field(FieldType.Hidden) { Var = "FORM_TYPE", Value = "http://jabber.org/protocol/muc#roomconfig" });
            form.AddField(new Field(FieldType.Boolean) { Var = "muc#roomconfig_persistentroom", Value = "1" });
            config.Query.AddChild(form);
            Assert.Equal(IqType.result, Ask(a.Con, config).Type);

            // b joins only after the configuration result, since a new room stays locked until its
            // owner configures it.
            new MucManager(b.Con).JoinRoom(room, "李四");
            b.Next<Presence>(p => p.From.ToString() == room.Bare + "/李四");
            var msg = new Message { From = new Jid(a.Con.MyJID.Bare) { Resource = "张三" }, Type = MessageType.groupchat, To = room, Body = "hi" };
            msg.SetAttribute("groupName", "研发讨论组");
            a.Con.Send(msg);
            // Requiring a body skips subject and other bodiless groupchat messages.
            var got = b.Next<Message>(m => m.Type == MessageType.groupchat && m.From.Bare == room.Bare && m.Body != null);
            // Checks that the custom groupName attribute survives the server's relay.
            Assert.Equal("研发讨论组", got.GetAttribute("groupName"));
            Assert.Equal("hi", got.Body);

            new MucManager(b.Con).LeaveRoom(room, "李四");
            // Type != Null skips b's available presence and waits for the leave.
            Assert.Equal(PresenceType.unavailable, a.Next<Presence>(p => p.From.ToString() == room.Bare + "/李四" && p.Type != PresenceType.Null).Type);
            var destroy = new OwnerIq { To = room, Id = "begone", Type = IqType.set };
            // Destroying the room with an empty reason must still yield a result.
            destroy.Query.AddChild(new Destroy { Reason = "" });
            Assert.Equal(IqType.result, Ask(a.Con, destroy).Type);
        }
        finally { a.Con.Close(); b.Con.Close(); }
    }

    [Fact]
    public void DiscoAndVersionRequestsAnswerThroughCallbacks()
    {
        Client a = new Client("1003").LoggedIn(), b = new Client("1004").LoggedIn();
        try
        {
            var items = new BlockingCollection<DiscoItem[]>();
            new DiscoManager(a.Con).DiscoverItems(new Jid("localhost"), (s, iq, d) => items.Add(((DiscoItems)iq.Query).GetDiscoItems()), null);
            Assert.True(items.TryTake(out var found, 10000));
            // Single fails if the server lists no conference service or more than one.
            var muc = found.Single(i => i.Jid.ToString() == "conference.localhost");
            var info = new BlockingCollection<object>();
            // The discovered item is passed as callback state; it is queued only when the muc
            // feature is present, and the assert checks the state comes back unchanged.
            new DiscoManager(a.Con).DiscoverInformation(muc.Jid, (s, iq, d) => { if (((DiscoInfo)iq.Query).HasFeature("http://jabber.org/protocol/muc")) info.Add(d); }, muc);
            Assert.True(info.TryTake(out var data, 10000));
            Assert.Same(muc, data);

            // a answers version requests the way the client does
            a.Con.OnIq += (s, iq) =>
            {
                // Only version queries of type get are answered; all other IQs are ignored here.
                if (iq.Type != IqType.get || !(iq.Query is agsXMPP.protocol.iq.version.Version v)) return;
                // Swapping To and From keeps the request's Id, which b's grabber in Ask needs to
                // match the reply.
                iq.SwitchDirection();
                iq.Type = IqType.result;
                v.Name = "NorsarelPC";
                v.Ver = "0.5";
                a.Con.Send(iq);
            };
            var ask = new IQ(IqType.get) { To = a.Con.MyJID };
            ask.AddChild(new agsXMPP.protocol.iq.version.Version());
            var answer = (agsXMPP.protocol.iq.version.Version)Ask(b.Con, ask).Query;
            Assert.Equal("NorsarelPC 0.5", answer.Name + " " + answer.Ver);
        }
        finally { a.Con.Close(); b.Con.Close(); }
    }

    [Fact]
    public void ConnectionSeesDisconnectedWhenTheServerClosesIt()
    {
        // Both logins use this one resource so that they collide.
        string resource = "c" + Guid.NewGuid().ToString("N").Substring(0, 8);
        var first = new Client("1005", resource).LoggedIn();
        var errors = new BlockingCollection<Exception>();
        // Subscribed before the second login, so the conflict error is caught.
        first.Con.OnError += (s, e) => errors.Add(e);
        // a second login with the same resource makes the server end the first stream (conflict)
        var second = new Client("1005", resource).LoggedIn();
        try
        {
            Assert.True(errors.TryTake(out var error, 10000));
            Assert.Contains("conflict", error.Message);
            XmppConnectionState state;
            // Drains state changes until Disconnected, each within 10 seconds.
            do Assert.True(first.States.TryTake(out state, 10000)); while (state != XmppConnectionState.Disconnected);
            Assert.Equal(XmppConnectionState.Disconnected, first.Con.XmppConnectionState);
            Assert.Equal(XmppConnectionState.SessionStarted, second.Con.XmppConnectionState);
        }
        finally { second.Con.Close(); }
    }

    [Fact]
    public void WrongPasswordRaisesAuthError()
    {
        // LoggedIn is skipped because login never completes; the first queued element is expected
        // to be the auth error.
        var c = new Client("1002", password: "wrong");
        try { Assert.Equal("failure", c.Next<Element>(e => true).TagName); }
        finally { c.Con.Close(); }
    }
}
