// Stand-in for agsXMPP's Jid: an XMPP address user@server/resource.
using System.Collections.Generic;

namespace agsXMPP
{
    public class Jid
    {
        public string User { get; set; }
        public string Server { get; set; }
        public string Resource { get; set; }

        public Jid(string jid)
        {
            int slash = jid.IndexOf('/');
            if (slash >= 0) { Resource = jid.Substring(slash + 1); jid = jid.Substring(0, slash); }
            int at = jid.IndexOf('@');
            if (at >= 0) { User = jid.Substring(0, at); jid = jid.Substring(at + 1); }
            Server = jid;
        }

        public string Bare => User == null ? Server : User + "@" + Server;
        public override string ToString() => string.IsNullOrEmpty(Resource) ? Bare : Bare + "/" + Resource;
    }

    /// <summary>Compares two Jids by their bare part (user@server).</summary>
    public class BareJidComparer : IComparer<Jid>
    {
        public int Compare(Jid x, Jid y) => string.Compare(x?.Bare, y?.Bare, System.StringComparison.OrdinalIgnoreCase);
    }
}
