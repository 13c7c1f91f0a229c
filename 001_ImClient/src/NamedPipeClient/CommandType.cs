/*
 * Holds a single command code byte for named-pipe client requests.
 */
namespace ImClient.NamedPipeClient
{
    public static class CommandType
    {
        // 与 ExternalInterfaceServer.NORSAREL_GUI_COMMAND_OPEN_MAIN_FORM 相同
        public const byte Cmd_Request_Args = 32;
    }
}
