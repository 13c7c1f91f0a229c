/*
 * Server endpoints and organisation-tree markers shared across the client. The XMPP values are
 * static fields, so they can be reassigned at run time.
 */
namespace ImClient.constants
{
    public static class IMConstants
    {
        public static string XMPP_SERVER = "localhost";
        public static string XMPP_ROOM = "conference.localhost";
        public static int XMPP_CLIENT_PORT = 5222;
        public const string XMPP_RESOURCE = "NorsarelPC";
        // 组织树根节点的 pid
        public const string ROOT = "current";
        public const string ROOT_STR = "ROOT";
        public const int NODE_ENTERPRISE = 5;
        public const int NODE_USER = 4;
    }
}
