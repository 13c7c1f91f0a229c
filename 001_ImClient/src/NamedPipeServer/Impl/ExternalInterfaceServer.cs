using System;
using System.Text;
using System.Windows.Forms;

namespace ImClient.NamedPipeServer.Impl
{
    /// <summary>
    /// The server for requests from external processes
    /// </summary>
    class ExternalInterfaceServer : AbstractNamedPipeServer
    {
        // The definition of requests from external for GUI process
        public const byte NORSAREL_GUI_COMMAND_OPEN_MAIN_FORM = 32;       // 外部请求显示主窗口

        // The name of the pipe, note . represent local machine
        public const string EXTERNAL_SHELL_EXT_PIPE_NAME = "\\\\.\\pipe\\NorsarelExternalPipe";
        /// <summary>
        /// The pipe name is passed to the constructor, so one class can serve either external pipe.
        /// </summary>
        public const string EXTERNAL_SHELL_EXT_PIPE_NAME_ONE = "\\\\.\\pipe\\NorsarelExternalPipeOne";
        
        private readonly Control sourceControl;

        /// <summary>
        /// Constructor
        /// </summary>
        public ExternalInterfaceServer(Control sourceControl, string name)
            : base(name)
        {
            this.sourceControl = sourceControl;
        }


        /// <summary>
        /// The action delegate for external requests
        /// </summary>
        public delegate void Action(object sender, string param);
        public event Action OpenMainFormEvent;

        /// <summary>
        /// 由继承类重写此方法来处理具体的请求
        /// </summary>
        /// <param name="request"></param>
        protected override NamedPipeFrame ProcessRequest(NamedPipeFrame request)
        {
            if (!request.IsValid())
            {
                throw new ArgumentException("Invalid shell extension request");
            }

            // The body is decoded as UTF-8; a frame without a body passes null to the handler.
            string param = request.Body == null ? null : encoding.GetString(request.Body);
            
            // 根据请求生成对应的事件
            Action action = null;
            // Only code 32 is accepted; any other code throws instead of returning a frame.
            switch (request.Code)
            {
                case NORSAREL_GUI_COMMAND_OPEN_MAIN_FORM:
                    action = OpenMainFormEvent;
                    break;
                default:
                    // 资源管理器传过来的code没有匹配上，抛出异常
                    throw new ArgumentException("Invalid request code");
            }

            // start invoke to notify GUI to open dialog
            if (action != null && sourceControl != null)
            {
                // BeginInvoke queues the handler on the UI thread and does not wait. The 0x31
                // reply is sent even when no one subscribed or the handler later fails.
                sourceControl.BeginInvoke(action, this, param);
            }
            return NamedPipeFrame.NewEmptyResponse(0x31);
        }

        private static readonly System.Text.Encoding encoding = System.Text.Encoding.UTF8;
    }
}
