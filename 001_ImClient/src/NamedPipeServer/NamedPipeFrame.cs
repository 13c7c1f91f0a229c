/*
 * Immutable frame value used for both requests and replies; the static helpers build replies
 * stamped with MAGIC.
 */
using System;

namespace ImClient.NamedPipeServer
{
    /// <summary>
    /// 管道帧：魔数(1字节)、命令码(1字节)、内容长度(2字节,小端)、内容
    /// </summary>
    public class NamedPipeFrame
    {
        public const byte MAGIC = 0x5A;

        public byte MagicNumber { get; private set; }
        public byte Code { get; private set; }
        public ushort ContentLength { get; private set; }
        public byte[] Body { get; private set; }

        public NamedPipeFrame(byte magic, byte code, ushort contentLength, byte[] body)
        {
            MagicNumber = magic;
            Code = code;
            ContentLength = contentLength;
            Body = body;
        }

        public bool IsValid()
        {
            // Valid only when the magic matches and the declared length equals the actual body
            // size. A null body counts as zero, so a header claiming 5 bytes with only 3 read
            // fails.
            return MagicNumber == MAGIC && ContentLength == (Body == null ? 0 : Body.Length);
        }

        public static NamedPipeFrame NewEmptyResponse(byte code)
        {
            return new NamedPipeFrame(MAGIC, code, 0, null);
        }

        public static NamedPipeFrame NewResponseWithBody(byte code, byte[] body)
        {
            // The length is cast to ushort, so a body must stay under 65536 bytes.
            return new NamedPipeFrame(MAGIC, code, (ushort)body.Length, body);
        }
    }
}
