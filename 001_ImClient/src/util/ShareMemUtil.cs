/*
 * Keeps a list of path?state strings in a 1 MiB named shared memory block, under one lock per
 * instance. WriteStr appends UTF-16 bytes at offset and follows them with a two-byte zero that the
 * next write overwrites. clear zeroes the written range and starts over, and Find decodes what has
 * been written so far.
 */
using System;
using System.IO.MemoryMappedFiles;
using System.Text;

namespace ImClient.util
{
    /// <summary>
    /// 与资源管理器图标扩展共享的内存："路径?状态\0" 依次写入(UTF-16)，以两个 0 字节结束
    /// </summary>
    public class ShareMemUtil
    {
        private const string MAP_NAME = "NorsarelIconOverlayShareMem";
        private const int SIZE = 1024 * 1024;
        private static ShareMemUtil instance;
        private readonly MemoryMappedViewAccessor view;
        /// <summary>
        /// offset counts only this instance's writes.
        /// </summary>
        private long offset;

        private ShareMemUtil()
        {
            view = MemoryMappedFile.CreateOrOpen(MAP_NAME, SIZE).CreateViewAccessor();
        }

        public static ShareMemUtil getInstance()
        {
            if (instance == null)
            {
                instance = new ShareMemUtil();
            }
            return instance;
        }

        public void clear()
        {
            lock (this)
            {
                view.WriteArray(0, new byte[offset + 2], 0, (int)offset + 2);
                offset = 0;
            }
        }

        /// <summary>
        /// 读取共享内存中某路径的状态(路径?状态)，没有时为 null
        /// </summary>
        public string Find(string path)
        {
            lock (this)
            {
                byte[] data = new byte[offset];
                view.ReadArray(0, data, 0, data.Length);
                foreach (string entry in Encoding.Unicode.GetString(data).Split('\0'))
                {
                    int mark = entry.LastIndexOf('?');
                    // The part before the last '?' is compared with the lower-cased path, so an
                    // entry stored as "c:\docs?1" matches Find(@"C:\Docs") and returns "1".
                    if (mark > 0 && entry.Substring(0, mark) == path.ToLower())
                    {
                        return entry.Substring(mark + 1);
                    }
                }
            }
            return null;
        }

        public void WriteStr(string str)
        {
            lock (this)
            {
                byte[] data = Encoding.Unicode.GetBytes(str);
                // A string that does not fit together with its terminator is dropped without
                // notice.
                if (offset + data.Length + 2 > SIZE)
                {
                    return;
                }
                view.WriteArray(offset, data, 0, data.Length);
                offset += data.Length;
                view.Write(offset, (short)0);
            }
        }
    }
}
