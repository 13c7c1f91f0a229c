/*
 * Sends one command to a local named-pipe server and checks its reply. SendRequestAndCheckResult
 * builds a frame and hands it to SendRequest. SendRequest opens a new connection through Connect,
 * writes the frame with WriteRequest, reads the reply with ReadResponse, then closes the stream
 * and handle, so no connection lasts between calls. Frames in both directions are one magic byte,
 * one code byte, a two-byte length and that many body bytes. Any failure reaches the caller as an
 * ApplicationException.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;
using Microsoft.Win32.SafeHandles;
using ImClient.NamedPipeServer;
using log4net;
using ImClient.NamedPipeServer.Impl;

namespace ImClient.NamedPipeClient
{
    /// <summary>
    /// 管道客户端,资源管理通过该类与i国云客户端进行通信
    /// </summary>
    public class PipeClient
    {
        public const int BUFFER_SIZE = 4096;
        public const UInt32 FILE_FLAG_OVERLAPPED = 0x40000000;
        public const UInt32 GENERIC_READ = 0x80000000;
        public const UInt32 GENERIC_WRITE = 0x40000000;
        public const UInt32 OPEN_EXISTING = 3;
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern SafeFileHandle CreateFile(string pipeName, UInt32 dwDesiredAccess,
            UInt32 dwShareMode, IntPtr lpSecurityAttributes, UInt32 dwCreationDisposition,
            UInt32 dwFlagsAndAttributes, IntPtr hTemplate);

        private String pipeName;

        private static ILog log = LogManager.GetLogger(typeof(PipeClient));

        public PipeClient(String pipeName)
        {
            this.pipeName = pipeName;
        }

        public SafeFileHandle Connect()
        {
            // OPEN_EXISTING means the server must already have created the pipe; share mode 0 and
            // flags 0 give an exclusive, synchronous handle.
            SafeFileHandle handle = CreateFile(pipeName,
                    GENERIC_READ | GENERIC_WRITE, 0, IntPtr.Zero, OPEN_EXISTING, 0, IntPtr.Zero);

            // could not open pipe
            if (handle.IsInvalid)
            {
                // GetLastWin32Error returns the code from the failed CreateFile because the import
                // sets SetLastError.
                throw new Exception("can't open  the pipe handle '" + pipeName 
                        + "', The error code is " 
                        + Marshal.GetLastWin32Error());
            }

            return handle;
        }

        /// <summary>
        /// 发送请求
        /// response变量工作依赖于NamedPipeServer
        /// 若为false，会导致reponse线程出现异常
        /// </summary>
        /// <param name="request">请求信息</param>
        /// <returns>响应的响应帧</returns>
        private NamedPipeFrame SendRequest(NamedPipeFrame request, bool readResponse)
        {
            SafeFileHandle handle = null;
            FileStream fs = null;
            NamedPipeFrame response = null;
            try
            {
                handle = Connect();
                // isAsync false matches the handle, which was opened without the overlapped flag.
                fs = new FileStream(handle, FileAccess.ReadWrite, BUFFER_SIZE, false);
                WriteRequest(request, fs);
                if (readResponse)
                {
                    response = ReadResponse(fs);
                }
            }
            catch (Exception cause)
            {
                // Connect failures, write errors and read errors all land here and are rethrown
                // with the original as the inner exception.
                throw new ApplicationException("Failed to communication with named pipe server", cause);
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                }

                // The handle is closed on its own path because, when the FileStream constructor
                // throws, fs is still null while the handle is open.
                if (handle != null && !handle.IsInvalid)
                {
                    handle.Close();
                }
            }

            return response;
        }

        /// <summary>
        /// 将请求写入管道
        /// </summary>
        /// <param name="request">请求信息</param>
        /// <param name="fs">管道文件流</param>
        internal static void WriteRequest(NamedPipeFrame request, Stream fs)
        {
            // write magic number, command code and content lenght
            fs.WriteByte(request.MagicNumber);
            fs.WriteByte(request.Code);
            // Only the first two bytes of BitConverter's machine-order encoding are written, so
            // the length must fit in 16 bits. On a little-endian machine a length of 300 goes out
            // as 0x2C 0x01.
            fs.Write(BitConverter.GetBytes(request.ContentLength), 0, 2);

            // write content body if content length is gt 0
            if (request.ContentLength > 0)
            {
                fs.Write(request.Body, 0, request.ContentLength);
            }
            fs.Flush();
        }

        /// <summary>
        /// 从管道读取响应
        /// </summary>
        /// <param name="fs">管道文件流</param>
        /// <returns>返回结果</returns>
        private NamedPipeFrame ReadResponse(FileStream fs)
        {
            BinaryReader reader = new BinaryReader(fs);
            byte magic = reader.ReadByte();
            byte response = reader.ReadByte();

            // BinaryReader reads the length little-endian. Anything over 260 is rejected before
            // any body bytes are read, and a length of 0 leaves the body null.
            ushort contentLength = reader.ReadUInt16();
            if (contentLength > 260)
            {
                throw new IOException("The content length is too big " + contentLength);
            }

            byte[] content = null;
            if (contentLength > 0)
            {
                content = reader.ReadBytes(contentLength);
            }
            return new NamedPipeFrame(magic, response, contentLength, content);
        }

        /// <summary>
        /// 和管道服务器通信并检查其结果
        /// </summary>
        /// <param name="msg">请求信息,提供具体是什么操作和操作目标文件</param>
        /// <exception cref="ApplicationException">当IO错误或者响应帧不为n(0x31)时抛出</exception>
        public void SendRequestAndCheckResult(byte command, byte[] msg)
        {
            NamedPipeFrame outgoing;
            if (msg == null)
            {
                // A null msg selects the bodiless frame; any other msg goes into
                // NewResponseWithBody as the body.
                outgoing = NamedPipeFrame.NewEmptyResponse(command);
            } 
            else
            {
                outgoing = NamedPipeFrame.NewResponseWithBody(command, msg);
            }
            NamedPipeFrame response = SendRequest(outgoing, true);
            // readResponse is true, so a reply frame is always read; any code other than 0x31
            // counts as failure.
            if (response.Code != 0x31)
            {
                throw new ApplicationException("Unexpected return code from watch dog: " + response.Code);
            }
        }
    }
}
