// Stand-in for agsXMPP's stanza classes (agsXMPP.protocol.client): message, presence and iq, with their enums and handlers.
using System;
using agsXMPP.Xml.Dom;

namespace agsXMPP.protocol.client
{
    public delegate void MessageHandler(object sender, Message msg);
    public delegate void PresenceHandler(object sender, Presence pres);
    public delegate void IqHandler(object sender, IQ iq);

    public enum MessageType { normal = -1, error, chat, groupchat, headline }
    /// <summary>Null: a presence without type attribute (available).</summary>
    public enum PresenceType { Null = -1, subscribe, subscribed, unsubscribe, unsubscribed, unavailable, probe, error }
    /// <summary>Null: no show child; verification: this system's online handshake, with an answer child.</summary>
    public enum ShowType { Null = -1, away, chat, dnd, xa, verification }
    public enum IqType { get, set, result, error }

    /// <summary>Base of message, presence and iq: the to/from/id/type attributes.</summary>
    public abstract class Stanza : Element
    {
        protected Stanza(string tag) : base(tag, "jabber:client") { }
        public Jid To { get => J("to"); set => SetAttribute("to", value?.ToString()); }
        public Jid From { get => J("from"); set => SetAttribute("from", value?.ToString()); }
        public string Id { get => GetAttribute("id"); set => SetAttribute("id", value); }
        Jid J(string a) { var s = GetAttribute(a); return s == null ? null : new Jid(s); }
        protected T TypeOr<T>(T none) where T : struct => Enum.TryParse(GetAttribute("type"), out T t) ? t : none;
        protected void SetType(object t, object none) => SetAttribute("type", t.Equals(none) ? null : t.ToString());
    }

    public class Message : Stanza
    {
        public Message() : base("message") { }
        public Message(Jid to, MessageType type, string body) : this() { To = to; Type = type; Body = body; }
        public MessageType Type { get => TypeOr(MessageType.normal); set => SetType(value, MessageType.normal); }
        public string Body { get => GetTag("body"); set => SetTag("body", value); }
        public string Subject { get => GetTag("subject"); set => SetTag("subject", value); }
        /// <summary>The delay stamp a server puts on offline (stored) messages.</summary>
        public x.Delay XDelay => SelectSingleElement(typeof(x.Delay)) as x.Delay;
    }

    public class Presence : Stanza
    {
        public Presence() : base("presence") { }
        public PresenceType Type { get => TypeOr(PresenceType.Null); set => SetType(value, PresenceType.Null); }
        public ShowType Show
        {
            get => Enum.TryParse(GetTag("show"), out ShowType s) ? s : ShowType.Null;
            set => SetTag("show", value == ShowType.Null ? null : value.ToString());
        }
        public int Priority { get => int.TryParse(GetTag("priority"), out int p) ? p : 0; set => SetTag("priority", value.ToString()); }
        public x.muc.User MucUser => SelectSingleElement(typeof(x.muc.User)) as x.muc.User;
    }

    public class IQ : Stanza
    {
        static int lastId;
        public IQ() : base("iq") { Id = "xc" + System.Threading.Interlocked.Increment(ref lastId); }
        public IQ(IqType type) : this() { Type = type; }
        public IqType Type { get => TypeOr(IqType.get); set => SetType(value, null); }
        /// <summary>The query child (typed, e.g. Version, DiscoItems, DiscoInfo), null when there is none.</summary>
        public Element Query => SelectSingleElement("query");
        public void SwitchDirection() { var to = GetAttribute("to"); SetAttribute("to", GetAttribute("from")); SetAttribute("from", to); }
    }
}
