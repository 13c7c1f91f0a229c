/*
 * Starts ExternalInterfaceServer on a pipe name unique to the run. It checks that PipeClient's
 * Cmd_Request_Args requests succeed with a JSON body and with none, and that an unknown command
 * code makes the client throw.
 */
using System;
using System.Text;
using ImClient.NamedPipeClient;
using ImClient.NamedPipeServer.Impl;
using Xunit;

namespace ImClient.Tests
{
    public class PipeTests
    {
        [Fact]
        public void PipeFrameReachesServerAndUnknownCodeIsRefused()
        {
            // The "N" format gives 32 hex digits, so no other server or leftover pipe shares this
            // name.
            string name = "\\\\.\\pipe\\ImClientTest" + Guid.NewGuid().ToString("N");
            ExternalInterfaceServer server = new ExternalInterfaceServer(null, name);
            server.Start();
            try
            {
                PipeClient client = new PipeClient(name);
                client.SendRequestAndCheckResult(CommandType.Cmd_Request_Args, Encoding.UTF8.GetBytes("{\"userId\":\"1001\"}"));
                client.SendRequestAndCheckResult(CommandType.Cmd_Request_Args, null);
                // The server refuses 0x21, and SendRequestAndCheckResult surfaces that refusal as
                // ApplicationException.
                Assert.Throws<ApplicationException>(() => client.SendRequestAndCheckResult(0x21, null));
            }
            finally
            {
                server.Stop();
            }
        }
    }
}
