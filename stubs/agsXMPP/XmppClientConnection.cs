// Stand-in for agsXMPP's XmppClientConnection: a client connection over TCP (no TLS) that opens the stream, logs in
// with SASL PLAIN (after an in-band registration when RegisterAccount is set), binds a resource, starts the session, fetches the roster, and then sends and receives stanzas.
// The stream is read with System.Xml on a reader thread; all events are raised on that thread.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;
using agsXMPP.protocol.client;
using agsXMPP.Xml.Dom;

namespace agsXMPP
{
    public delegate void ObjectHandler(object sender);
    public delegate void XmlHandler(object sender, string xml);
    public delegate void ErrorHandler(object sender, Exception ex);
    public delegate void XmppElementHandler(object sender, Element e);
    public delegate void XmppConnectionStateHandler(object sender, XmppConnectionState state);
    public delegate void IqCB(object sender, IQ iq, object data);
    public delegate void MessageCB(object sender, Message msg, object data);

    public enum XmppConnectionState { Disconnected, Connecting, Connected, Authenticating, Authenticated, Binding, Binded, StartSession, SessionStarted }

    /// <summary>Routes incoming messages from one Jid to a callback (e.g. an open chat window).</summary>
    public class MessageGrabber
    {
        readonly Dictionary<string, Tuple<Jid, IComparer<Jid>, MessageCB, object>> grabs = new Dictionary<string, Tuple<Jid, IComparer<Jid>, MessageCB, object>>();
        public void Add(Jid jid, IComparer<Jid> comparer, MessageCB cb, object data) { lock (grabs) grabs[jid.ToString()] = Tuple.Create(jid, comparer, cb, data); }
        public void Remove(Jid jid) { lock (grabs) grabs.Remove(jid.ToString()); }
        internal void Handle(object sender, Message msg)
        {
            if (msg.From == null) return;
            List<Tuple<Jid, IComparer<Jid>, MessageCB, object>> hits;
            lock (grabs) hits = grabs.Values.Where(g => g.Item2 != null ? g.Item2.Compare(g.Item1, msg.From) == 0 : g.Item1.ToString() == msg.From.ToString()).ToList();
            foreach (var g in hits) g.Item3(sender, msg, g.Item4);
        }
    }

    /// <summary>Sends iqs and hands their result or error to a callback, matched by id.</summary>
    public class IqGrabber
    {
        readonly XmppClientConnection con;
        readonly Dictionary<string, Tuple<IqCB, object>> pending = new Dictionary<string, Tuple<IqCB, object>>();
        internal IqGrabber(XmppClientConnection con) { this.con = con; }
        public void SendIq(IQ iq, IqCB cb, object data) { lock (pending) pending[iq.Id] = Tuple.Create(cb, data); con.Send(iq); }
        internal void Handle(IQ iq)
        {
            Tuple<IqCB, object> p = null;
            if (iq.Type != IqType.result && iq.Type != IqType.error || iq.Id == null) return;
            lock (pending) if (pending.TryGetValue(iq.Id, out p)) pending.Remove(iq.Id);
            p?.Item1(con, iq, p.Item2);
        }
    }

    public class XmppClientConnection
    {
        const string NsStream = "http://etherx.jabber.org/streams", NsSasl = "urn:ietf:params:xml:ns:xmpp-sasl";
        public delegate void RosterHandler(object sender, protocol.iq.roster.RosterItem item);
        public delegate void AgentHandler(object sender, protocol.iq.agent.Agent agent);

        public string Server { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string Resource { get; set; }
        public int Priority { get; set; }
        public int Port { get; set; } = 5222;
        /// <summary>
        /// No code in this stub reads UseSSL, so the connection is always plain TCP, whereas
        /// agsXMPP uses this flag to open the socket with old-style SSL.
        /// </summary>
        public bool UseSSL { get; set; }
        /// <summary>
        /// This flag is ignored in this stub, which always connects to the first IPv4 address of
        /// Server. agsXMPP uses it to look up the connect server through DNS SRV records.
        /// </summary>
        public bool AutoResolveConnectServer { get; set; }
        /// <summary>
        /// This flag is ignored in this stub, which never negotiates stream compression, as agsXMPP
        /// can when it is set.
        /// </summary>
        public bool UseCompression { get; set; }
        public bool RegisterAccount { get; set; }
        public net.SocketConnectionType SocketConnectionType { get; set; }
        public Jid MyJID { get; private set; }
        public XmppConnectionState XmppConnectionState { get; private set; }
        public net.BaseSocket ClientSocket { get; } = new net.BaseSocket();
        public MessageGrabber MessageGrabber { get; } = new MessageGrabber();
        public IqGrabber IqGrabber { get; }

        public event XmlHandler OnReadXml, OnWriteXml;
        public event ObjectHandler OnRosterStart, OnRosterEnd, OnLogin, OnClose;
        public event RosterHandler OnRosterItem;
#pragma warning disable CS0067 // agents (jabber:iq:agents) are not requested
        public event ObjectHandler OnAgentStart, OnAgentEnd;
        public event AgentHandler OnAgentItem;
#pragma warning restore CS0067
        public event ErrorHandler OnError, OnSocketError;
        public event PresenceHandler OnPresence;
        public event MessageHandler OnMessage;
        public event IqHandler OnIq;
        public event XmppElementHandler OnAuthError;
        public event net.BaseSocket.OnSocketDataHandler OnReadSocketData, OnWriteSocketData;
        public event XmppConnectionStateHandler OnXmppConnectionStateChanged;
        public event sasl.SaslEventHandler OnSaslStart;

        readonly object sendLock = new object();
        TcpClient tcp;
        Stream stream;
        XmlReader reader;
        bool authenticated, closing, registered;
        Timer closeTimer;

        public XmppClientConnection() { IqGrabber = new IqGrabber(this); }

        /// <summary>Connects and logs in on a thread of its own; OnLogin or an error event tells the outcome.</summary>
        public void Open()
        {
            lock (sendLock)
            {
                if (XmppConnectionState != XmppConnectionState.Disconnected) return;
                XmppConnectionState = XmppConnectionState.Connecting;
            }
            authenticated = closing = registered = false;
            MyJID = new Jid(Username + "@" + Server) { Resource = Resource };
            new Thread(Run) { IsBackground = true, Name = "xmpp " + MyJID }.Start();
        }

        /// <summary>Ends the stream; the server closes the connection (forced after 2 s), then OnClose and Disconnected follow.</summary>
        public void Close()
        {
            if (stream == null) return;
            closing = true;
            Send("</stream:stream>");
            var s = tcp;
            closeTimer = new Timer(_ => s?.Close(), null, 2000, Timeout.Infinite);
        }

        public void Send(Element e) => Send(e.ToString());

        public void SendMyPresence() => Send(new Presence { Priority = Priority });

        void Send(string xml)
        {
            var bytes = Encoding.UTF8.GetBytes(xml);
            try
            {
                lock (sendLock)
                {
                    if (stream == null) return;
                    stream.Write(bytes, 0, bytes.Length);
                }
            }
            catch (Exception ex) { OnError?.Invoke(this, ex); return; }
            OnWriteSocketData?.Invoke(this, bytes, bytes.Length);
            OnWriteXml?.Invoke(this, xml);
        }

        void SetState(XmppConnectionState state)
        {
            XmppConnectionState = state;
            OnXmppConnectionStateChanged?.Invoke(this, state);
        }

        void Run()
        {
            Exception error = null;
            try
            {
                OnXmppConnectionStateChanged?.Invoke(this, XmppConnectionState.Connecting);
                var client = new TcpClient(AddressFamily.InterNetwork);
                client.Connect(Dns.GetHostAddresses(Server).First(a => a.AddressFamily == AddressFamily.InterNetwork), Port);
                lock (sendLock) { tcp = client; stream = new TapStream(client.GetStream(), this); }
                SetState(XmppConnectionState.Connected);
                OpenStream();
                Element el;
                while ((el = ReadElement()) != null) Handle(el);
            }
            catch (Exception ex) { error = ex; }
            lock (sendLock) { tcp?.Close(); tcp = null; stream = null; }
            if (error != null && !closing)
            {
                var se = error as SocketException ?? error.InnerException as SocketException;
                if (se != null) OnSocketError?.Invoke(this, se); else OnError?.Invoke(this, error);
            }
            OnClose?.Invoke(this);
            SetState(XmppConnectionState.Disconnected);
        }

        void OpenStream()
        {
            Send("<?xml version='1.0'?><stream:stream to='" + Server + "' xmlns='jabber:client' xmlns:stream='" + NsStream + "' version='1.0' xml:lang='en'>");
            reader = XmlReader.Create(stream, new XmlReaderSettings { CloseInput = false, DtdProcessing = DtdProcessing.Prohibit, IgnoreComments = true });
        }

        /// <summary>Next top-level element of the stream (skipping the stream header), null at the end of the stream.</summary>
        Element ReadElement()
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.EndElement && reader.Depth == 0) return null;
                if (reader.NodeType == XmlNodeType.Element && reader.Depth == 1) return Build();
            }
            return null;
        }

        Element Build()
        {
            var el = Create(reader.LocalName, reader.NamespaceURI);
            bool empty = reader.IsEmptyElement;
            while (reader.MoveToNextAttribute())
                if (reader.Prefix != "xmlns" && reader.Name != "xmlns") el.SetAttribute(reader.Name, reader.Value);
            if (empty) return el;
            while (reader.Read())
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element: el.AddChild(Build()); break;
                    case XmlNodeType.EndElement: return el;
                    case XmlNodeType.Text: case XmlNodeType.CDATA: case XmlNodeType.Whitespace: case XmlNodeType.SignificantWhitespace:
                        el.AddChild(new Text(reader.Value)); break;
                }
            }
            throw new EndOfStreamException("XMPP stream ended inside <" + el.TagName + ">");
        }

        static readonly Dictionary<string, Func<Element>> types = new Dictionary<string, Func<Element>>
        {
            ["jabber:client message"] = () => new Message(),
            ["jabber:client presence"] = () => new Presence(),
            ["jabber:client iq"] = () => new IQ(),
            ["urn:xmpp:delay delay"] = () => new protocol.x.Delay(),
            ["jabber:x:delay x"] = () => new protocol.x.Delay(),
            ["http://jabber.org/protocol/muc#user x"] = () => new protocol.x.muc.User(),
            ["jabber:x:data x"] = () => new protocol.x.data.Data(),
            ["jabber:x:data field"] = () => new protocol.x.data.Field(),
            ["jabber:iq:version query"] = () => new protocol.iq.version.Version(),
            ["http://jabber.org/protocol/disco#items query"] = () => new protocol.iq.disco.DiscoItems(),
            ["http://jabber.org/protocol/disco#items item"] = () => new protocol.iq.disco.DiscoItem(),
            ["http://jabber.org/protocol/disco#info query"] = () => new protocol.iq.disco.DiscoInfo(),
            ["jabber:iq:roster item"] = () => new protocol.iq.roster.RosterItem(),
            ["http://jabber.org/protocol/si si"] = () => new protocol.extensions.si.SI(),
            ["http://jabber.org/protocol/si/profile/file-transfer file"] = () => new protocol.extensions.filetransfer.File(),
        };

        static Element Create(string tag, string ns)
        {
            var el = types.TryGetValue(ns + " " + tag, out var make) ? make() : new Element(tag);
            el.TagName = tag;
            el.Namespace = ns;
            return el;
        }

        void Handle(Element el)
        {
            OnReadXml?.Invoke(this, el.ToString());
            if (el.Namespace == NsStream && el.TagName == "features") Features(el);
            else if (el.Namespace == NsStream && el.TagName == "error")
                OnError?.Invoke(this, new XmppException("stream error: " + string.Join(" ", el.Elements.Select(e => e.TagName))));
            else if (el.Namespace == NsSasl && el.TagName == "success")
            {
                authenticated = true;
                SetState(XmppConnectionState.Authenticated);
                OpenStream();
            }
            else if (el.Namespace == NsSasl && el.TagName == "failure") OnAuthError?.Invoke(this, el);
            else if (el is Message msg) { MessageGrabber.Handle(this, msg); OnMessage?.Invoke(this, msg); }
            else if (el is Presence pres) OnPresence?.Invoke(this, pres);
            else if (el is IQ iq) { IqGrabber.Handle(iq); OnIq?.Invoke(this, iq); }
        }

        void Features(Element features)
        {
            if (!authenticated && RegisterAccount && !registered)
            {
                // In-band registration (XEP-0077) before the login; an account that exists already answers "conflict".
                registered = true;
                var register = new IQ(IqType.set);
                var query = (Element)register.AddChild(new Element("query", "jabber:iq:register"));
                query.SetTag("username", Username);
                query.SetTag("password", Password);
                IqGrabber.SendIq(register, (s, iq, d) => Features(features), null);
                return;
            }
            if (!authenticated)
            {
                var mechs = features.SelectSingleElement("mechanisms");
                // This stub logs in only with SASL PLAIN and throws when the server does not offer
                // it, whereas agsXMPP also supports other mechanisms such as DIGEST-MD5.
                if (mechs == null || !mechs.Elements.Any(m => m.Value == "PLAIN"))
                    throw new XmppException("the server offers no SASL PLAIN login");
                OnSaslStart?.Invoke(this, new sasl.SaslEventArgs());
                SetState(XmppConnectionState.Authenticating);
                var auth = new Element("auth", NsSasl);
                auth.SetAttribute("mechanism", "PLAIN");
                auth.AddChild(new Text(Convert.ToBase64String(Encoding.UTF8.GetBytes("\0" + Username + "\0" + Password))));
                Send(auth);
                return;
            }
            bool session = features.SelectSingleElement("session") != null;
            var bind = new IQ(IqType.set);
            ((Element)bind.AddChild(new Element("bind", "urn:ietf:params:xml:ns:xmpp-bind"))).SetTag("resource", Resource);
            SetState(XmppConnectionState.Binding);
            IqGrabber.SendIq(bind, (s, iq, d) =>
            {
                if (iq.Type != IqType.result) { OnError?.Invoke(this, new XmppException("resource bind failed")); Close(); return; }
                MyJID = new Jid(iq.SelectSingleElement("bind").GetTag("jid"));
                SetState(XmppConnectionState.Binded);
                if (!session) { LoggedIn(); return; }
                var start = new IQ(IqType.set);
                start.AddChild(new Element("session", "urn:ietf:params:xml:ns:xmpp-session"));
                SetState(XmppConnectionState.StartSession);
                IqGrabber.SendIq(start, (s2, iq2, d2) => LoggedIn(), null);
            }, null);
        }

        void LoggedIn()
        {
            SetState(XmppConnectionState.SessionStarted);
            OnLogin?.Invoke(this);
            var roster = new IQ(IqType.get);
            roster.AddChild(new Element("query", "jabber:iq:roster"));
            IqGrabber.SendIq(roster, (s, iq, d) =>
            {
                OnRosterStart?.Invoke(this);
                foreach (var item in iq.Query?.Elements.OfType<protocol.iq.roster.RosterItem>() ?? Enumerable.Empty<protocol.iq.roster.RosterItem>())
                    OnRosterItem?.Invoke(this, item);
                OnRosterEnd?.Invoke(this);
            }, null);
        }

        /// <summary>The socket stream, raising OnReadSocketData for every read.</summary>
        class TapStream : Stream
        {
            readonly Stream inner;
            readonly XmppClientConnection con;
            public TapStream(Stream inner, XmppClientConnection con) { this.inner = inner; this.con = con; }
            public override int Read(byte[] buffer, int offset, int count)
            {
                int n = inner.Read(buffer, offset, count);
                if (n > 0) con.OnReadSocketData?.Invoke(con, buffer.Skip(offset).Take(n).ToArray(), n);
                return n;
            }
            public override void Write(byte[] buffer, int offset, int count) => inner.Write(buffer, offset, count);
            public override void Flush() => inner.Flush();
            public override bool CanRead => true;
            public override bool CanSeek => false;
            public override bool CanWrite => true;
            public override long Length => throw new NotSupportedException();
            public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
            public override void SetLength(long value) => throw new NotSupportedException();
        }
    }

    public class XmppException : Exception { public XmppException(string message) : base(message) { } }
}

namespace agsXMPP.sasl
{
    public delegate void SaslEventHandler(object sender, SaslEventArgs args);
    public class SaslEventArgs : EventArgs { }
}

namespace agsXMPP.net
{
    public enum SocketConnectionType { Direct }

    /// <summary>The client socket; there is no TLS here, so the certificate check is never asked.</summary>
    public class BaseSocket
    {
        public delegate void OnSocketDataHandler(object sender, byte[] data, int count);
#pragma warning disable CS0067
        public event System.Net.Security.RemoteCertificateValidationCallback OnValidateCertificate;
#pragma warning restore CS0067
    }
}
