/*
 * Subclass of AbstractNamedPipeServer whose ProcessRequest turns one path query into a one-word
 * status reply.
 */
using System;
using System.Text;
using ImClient.util;

namespace ImClient.NamedPipeServer.Impl
{
    /// <summary>
    /// 图标覆盖服务：资源管理器扩展以路径(UTF-8)询问，应答该路径在共享内存(ShareMemUtil)中的状态：syncing、pause、synced、unlock 或 normal
    /// </summary>
    class IconOverlayServer : AbstractNamedPipeServer
    {
        public const string ICON_OVERLAY_PIPE_NAME = "\\\\.\\pipe\\NorsarelShellExtIconOverlayPipe";

        public IconOverlayServer()
            : base(ICON_OVERLAY_PIPE_NAME)
        {
        }

        protected override NamedPipeFrame ProcessRequest(NamedPipeFrame request)
        {
            if (!request.IsValid())
            {
                // Thrown to the base loop, which logs it and replies with an empty code-0 frame.
                throw new ArgumentException("Invalid shell extension request");
            }
            // A frame with no body is looked up as the empty string.
            string path = request.Body == null ? "" : Encoding.UTF8.GetString(request.Body);
            // A path for which Find returns null is answered as normal.
            return NamedPipeFrame.NewResponseWithBody(0x31, Encoding.UTF8.GetBytes(ShareMemUtil.getInstance().Find(path) ?? "normal"));
        }
    }
}
