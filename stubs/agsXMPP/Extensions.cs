// Stand-in for agsXMPP's protocol extensions: delay, MUC (join/leave, owner configuration and destroy), data forms,
// disco, version, roster, agents and file-transfer offers; the parser builds these types from the wire by tag and namespace.
using System;
using System.Linq;
using agsXMPP.protocol.client;
using agsXMPP.Xml.Dom;

namespace agsXMPP.protocol.x
{
    public class Delay : Element { public Delay() : base("delay", "urn:xmpp:delay") { } }
}

namespace agsXMPP.protocol.x.muc
{
    /// <summary>The muc#user child of presences from a room (item, status codes).</summary>
    public class User : Element { public User() : base("x", "http://jabber.org/protocol/muc#user") { } }

    public class Destroy : Element
    {
        public Destroy() : base("destroy", "http://jabber.org/protocol/muc#owner") { }
        public string Reason { get => GetTag("reason"); set => SetTag("reason", value); }
    }

    public class MucManager
    {
        readonly XmppClientConnection con;
        public MucManager(XmppClientConnection con) { this.con = con; }

        public void JoinRoom(Jid room, string nick)
        {
            var p = new Presence { To = new Jid(room.Bare) { Resource = nick } };
            p.AddChild(new Element("x", "http://jabber.org/protocol/muc"));
            con.Send(p);
        }

        public void LeaveRoom(Jid room, string nick) =>
            con.Send(new Presence { To = new Jid(room.Bare) { Resource = nick }, Type = PresenceType.unavailable });
    }
}

namespace agsXMPP.protocol.x.muc.iq.owner
{
    /// <summary>An iq to a room with a muc#owner query (room configuration, destroy).</summary>
    public class OwnerIq : IQ
    {
        public OwnerIq() { AddChild(new Element("query", "http://jabber.org/protocol/muc#owner")); }
        /// <summary>The room owns the configuration, so an occupant address (room/nick) is sent to the room itself.</summary>
        public OwnerIq(IqType type, Jid room) : this() { Type = type; To = new Jid(room.Bare); }
    }
}

namespace agsXMPP.protocol.x.data
{
    public enum XDataFormType { cancel, form, result, submit }
    public enum FieldType { Boolean, Fixed, Hidden, Jid_Multi, Jid_Single, List_Multi, List_Single, Text_Multi, Text_Private, Text_Single }

    public class Data : Element
    {
        public Data() : base("x", "jabber:x:data") { }
        public Data(XDataFormType type) : this() { Type = type; }
        public XDataFormType Type
        {
            get => Enum.TryParse(GetAttribute("type"), out XDataFormType t) ? t : XDataFormType.form;
            set => SetAttribute("type", value.ToString());
        }
        public void AddField(Field field) => AddChild(field);
    }

    public class Field : Element
    {
        public Field() : base("field", "jabber:x:data") { }
        public Field(FieldType type) : this() { SetAttribute("type", type.ToString().ToLowerInvariant().Replace('_', '-')); }
        public string Var { get => GetAttribute("var"); set => SetAttribute("var", value); }
        public string Value { get => GetTag("value"); set => SetTag("value", value); }
    }
}

namespace agsXMPP.protocol.iq.version
{
    public class Version : Element
    {
        public Version() : base("query", "jabber:iq:version") { }
        public string Name { get => GetTag("name"); set => SetTag("name", value); }
        public string Ver { get => GetTag("version"); set => SetTag("version", value); }
        public string Os { get => GetTag("os"); set => SetTag("os", value); }
    }
}

namespace agsXMPP.protocol.iq.disco
{
    public class DiscoItems : Element
    {
        public const string NS = "http://jabber.org/protocol/disco#items";
        public DiscoItems() : base("query", NS) { }
        public DiscoItem[] GetDiscoItems() => Elements.OfType<DiscoItem>().ToArray();
    }

    public class DiscoItem : Element
    {
        public DiscoItem() : base("item", DiscoItems.NS) { }
        public Jid Jid => GetAttribute("jid") == null ? null : new Jid(GetAttribute("jid"));
    }

    public class DiscoInfo : Element
    {
        public const string NS = "http://jabber.org/protocol/disco#info";
        public DiscoInfo() : base("query", NS) { }
        public bool HasFeature(string feature) => Elements.Any(e => e.TagName == "feature" && e.GetAttribute("var") == feature);
    }

    /// <summary>Sends disco#items / disco#info requests; the callback gets the answer.</summary>
    public class DiscoManager
    {
        readonly XmppClientConnection con;
        public DiscoManager(XmppClientConnection con) { this.con = con; }
        public void DiscoverItems(Jid to, IqCB cb, object data) => Ask(to, new DiscoItems(), cb, data);
        public void DiscoverInformation(Jid to, IqCB cb, object data) => Ask(to, new DiscoInfo(), cb, data);
        void Ask(Jid to, Element query, IqCB cb, object data)
        {
            var iq = new IQ(IqType.get) { To = to };
            iq.AddChild(query);
            con.IqGrabber.SendIq(iq, cb, data);
        }
    }
}

namespace agsXMPP.protocol.iq.roster
{
    public class RosterItem : Element
    {
        public RosterItem() : base("item", "jabber:iq:roster") { }
    }
}

namespace agsXMPP.protocol.iq.agent
{
    public class Agent : Element { public Agent() : base("agent", "jabber:iq:agents") { } }
}

namespace agsXMPP.protocol.extensions.filetransfer
{
    public class File : Element { public File() : base("file", "http://jabber.org/protocol/si/profile/file-transfer") { } }
}

namespace agsXMPP.protocol.extensions.si
{
    /// <summary>A stream-initiation offer (XEP-0095); File is its file-transfer profile.</summary>
    public class SI : Element
    {
        public SI() : base("si", "http://jabber.org/protocol/si") { }
        public extensions.filetransfer.File File => SelectSingleElement(typeof(extensions.filetransfer.File)) as extensions.filetransfer.File;
    }
}
