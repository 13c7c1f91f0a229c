/*
 * Runs a background loop that serves one client at a time over a named pipe. Start creates the
 * first server instance. The loop then waits on it, creates the next instance, reads one frame,
 * asks the subclass's ProcessRequest for a reply and writes it back. The field current is shared
 * between Stop and the loop: Stop clears running and disposes it, which makes a pending wait
 * throw, and the loop then exits without logging.
 */
using System;
using System.IO;
using System.IO.Pipes;
using System.Threading;
using log4net;

namespace ImClient.NamedPipeServer
{
    /// <summary>
    /// 管道服务：逐个接收连接，读一帧请求，交给 ProcessRequest，写回响应帧
    /// </summary>
    public abstract class AbstractNamedPipeServer
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(AbstractNamedPipeServer));
        private const string PIPE_PREFIX = "\\\\.\\pipe\\";
        private readonly string pipeName;
        private volatile bool running;
        private NamedPipeServerStream current;

        protected AbstractNamedPipeServer(string pipeName)
        {
            // Strips a leading \\.\pipe\ so that a full path such as ICON_OVERLAY_PIPE_NAME and a
            // bare name give the same stream name.
            this.pipeName = pipeName.StartsWith(PIPE_PREFIX) ? pipeName.Substring(PIPE_PREFIX.Length) : pipeName;
        }

        /// <summary>
        /// 管道在返回前已可连接
        /// </summary>
        public void Start()
        {
            running = true;
            // Created on the caller's thread, so a failure to create the pipe throws from Start
            // itself.
            current = NewPipe();
            Thread thread = new Thread(Run);
            thread.IsBackground = true;
            thread.Start();
        }

        public void Stop()
        {
            running = false;
            NamedPipeServerStream pipe = current;
            if (pipe != null)
            {
                pipe.Dispose();
            }
        }

        private NamedPipeServerStream NewPipe()
        {
            return new NamedPipeServerStream(pipeName, PipeDirection.InOut, NamedPipeServerStream.MaxAllowedServerInstances);
        }

        /// <summary>
        /// 每次连接后先建好下一个实例再应答，管道始终可连接
        /// </summary>
        private void Run()
        {
            while (running)
            {
                NamedPipeServerStream pipe = current;
                try
                {
                    pipe.WaitForConnection();
                    current = NewPipe();
                    NamedPipeFrame response;
                    try
                    {
                        response = ProcessRequest(ReadFrame(pipe));
                    }
                    catch (Exception e)
                    {
                        log.Error("pipe request failed: " + pipeName, e);
                        // A failed or invalid request still gets a header-only reply with code 0.
                        response = NamedPipeFrame.NewEmptyResponse(0);
                    }
                    NamedPipeClient.PipeClient.WriteRequest(response, pipe);
                }
                catch (Exception e)
                {
                    if (running)
                    {
                        log.Error("pipe server error: " + pipeName, e);
                        // After a logged error the loop pauses 200 ms. If the wait itself failed,
                        // current is still this broken pipe, so a fresh instance replaces it.
                        Thread.Sleep(200);
                        if (ReferenceEquals(pipe, current))
                        {
                            current = NewPipe();
                        }
                    }
                }
                finally
                {
                    // Each connected instance serves exactly one frame and is then disposed.
                    pipe.Dispose();
                }
            }
        }

        private static NamedPipeFrame ReadFrame(Stream s)
        {
            BinaryReader reader = new BinaryReader(s);
            byte magic = reader.ReadByte();
            byte code = reader.ReadByte();
            ushort length = reader.ReadUInt16();
            // ReadUInt16 is little-endian, so bytes 03 00 give length 3. At end of stream
            // ReadBytes can return fewer bytes, and a later IsValid check rejects that frame.
            // ReadByte throws instead if the client disconnects before the header.
            byte[] body = length > 0 ? reader.ReadBytes(length) : null;
            return new NamedPipeFrame(magic, code, length, body);
        }

        protected abstract NamedPipeFrame ProcessRequest(NamedPipeFrame request);
    }
}
