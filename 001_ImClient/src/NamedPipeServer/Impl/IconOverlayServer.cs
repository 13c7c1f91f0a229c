using System;

namespace ImClient.NamedPipeServer.Impl
{
    /// <summary>
    /// 图标覆盖服务：资源管理器扩展询问时应答就绪，状态本身经共享内存(ShareMemUtil)读取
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
                throw new ArgumentException("Invalid shell extension request");
            }
            return NamedPipeFrame.NewEmptyResponse(0x31);
        }
    }
}
