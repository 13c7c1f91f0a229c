/*
 * Checks that IconOverlayServer answers overlay states read from ShareMemUtil's shared memory. The
 * test seeds "path?state" records, each ended by a NUL, starts the server, and sends one pipe
 * request per path. The finally block stops the server and clears the memory so that later users
 * start empty.
 */
using System.IO;
using System.IO.Pipes;
using System.Text;
using ImClient.NamedPipeServer;
using ImClient.NamedPipeServer.Impl;
using ImClient.util;
using Xunit;

namespace ImClient.Tests
{
    public class OverlayPipeTests
    {
        /// FrmMain.UpdateLocalIcon writes "path?state" into the shared memory; the overlay pipe answers a path with its state.
        [Fact]
        public void OverlayPipeAnswersEachPathsStateFromTheSharedMemory()
        {
            ShareMemUtil mem = ShareMemUtil.getInstance();
            // The memory is cleared first so that records left by earlier runs cannot match.
            mem.clear();
            mem.WriteStr("/tmp/sync/a.txt?synced\0");
            mem.WriteStr("/tmp/sync/new.txt?syncing\0");
            IconOverlayServer server = new IconOverlayServer();
            server.Start();
            try
            {
                // The path is sent with "Sync" where the record has "sync" and still matches, so
                // the lookup ignores case.
                Assert.Equal("synced", Ask("/tmp/Sync/a.txt"));
                Assert.Equal("syncing", Ask("/tmp/sync/new.txt"));
                // A path with no record gets "normal".
                Assert.Equal("normal", Ask("/tmp/elsewhere.txt"));
            }
            finally
            {
                server.Stop();
                mem.clear();
            }
        }

        static string Ask(string path)
        {
            using (NamedPipeClientStream pipe = new NamedPipeClientStream(".", "NorsarelShellExtIconOverlayPipe", PipeDirection.InOut))
            {
                // Connect waits up to 5000 ms for the server's pipe and throws if it is not there.
                pipe.Connect(5000);
                byte[] body = Encoding.UTF8.GetBytes(path);
                BinaryWriter w = new BinaryWriter(pipe);
                // The request frame is the MAGIC byte, command byte 1, a little-endian 16-bit
                // length, and then the UTF-8 path.
                w.Write(NamedPipeFrame.MAGIC); w.Write((byte)1); w.Write((ushort)body.Length); w.Write(body); w.Flush();
                BinaryReader r = new BinaryReader(pipe);
                Assert.Equal(NamedPipeFrame.MAGIC, r.ReadByte());
                // The reply must echo MAGIC, carry code 0x31, and then give a length-prefixed
                // UTF-8 state.
                Assert.Equal(0x31, r.ReadByte());
                return Encoding.UTF8.GetString(r.ReadBytes(r.ReadUInt16()));
            }
        }
    }
}
