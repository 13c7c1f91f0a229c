using System;
using System.Text;
using System.Windows.Forms;

namespace ImClient.NamedPipeServer.Impl
{
    /// <summary>
    /// The server for shell extension context menu
    /// </summary>
    class ContextMenuServer : AbstractNamedPipeServer
    {
        // The definition of requests from external for GUI process
        private const byte NORSAREL_GUI_COMMAND_UPLOAD = 0x20;            // upload a local file to cloud
        /// <summary>
        /// Codes run 0x20 to 0x29 and then jump to 0x30, so 0x2A to 0x2F fall to the default branch
        /// and throw.
        /// </summary>
        private const byte NORSAREL_GUI_COMMAND_SYNC = 0x21;              // sync a local file to cloud
        private const byte NORSAREL_GUI_COMMAND_FFT = 0x22;               // share thru FFT
        private const byte NORSAREL_GUI_COMMAND_SHARE_LINK = 0x23;        // get sharing link of a file
        private const byte NORSAREL_GUI_COMMAND_SHARE = 0x24;             // share a file or folder to specified person
        private const byte NORSAREL_GUI_COMMAND_SHARE_CONFIG = 0x25;      // config sharing of a file or folder
        private const byte NORSAREL_GUI_COMMAND_SYNC_PERSONAL = 0x26;     // sync file.folder to personal space
        private const byte NORSAREL_GUI_COMMAND_SYNC_OTHER = 0x27;        // sync file/folder to others space
        private const byte NORSAREL_GUI_COMMAND_AUTO_BACKUP = 0x28;         // backup file/folder to server
        private const byte NORSAREL_GUI_COMMAND_CREATE_DEPARTMENT_SHARE = 0x29;    // create department share

        /// <summary>
        /// 0x30 sits directly below the OK code 0x31, so a new command code must not take 0x31.
        /// </summary>
        private const byte NORSAREL_GUI_COMMAND_VIEW_HISTORY = 0x30;  //查看文件历史版本

        /// <summary>
        /// Every accepted request gets this reply, whether or not a handler is attached. PipeClient
        /// treats any other code as failure.
        /// </summary>
        private const byte NORSAREL_GUI_RESPONSE_OK = 0x31;


        // The name of the pipe, note . represent local machine
        public const string SHELL_EXT_PIPE_NAME = "\\\\.\\pipe\\NorsarelShellExtContextMenuPipe";
        private readonly Control sourceControl;

        
        /// <summary>
        /// Constructor
        /// </summary>
        public ContextMenuServer(Control sourceControl)
            : base(SHELL_EXT_PIPE_NAME)
        {
            // May be null; requests are then acknowledged but no handler runs.
            this.sourceControl = sourceControl;
        }


        /// <summary>
        /// The action delegate for context menu operation
        /// </summary>
        public delegate void ContextMenuRequestHandle(object sender, string absPath);

        public event ContextMenuRequestHandle UploadFileRequestEvent;

        public event ContextMenuRequestHandle SyncFileRequestEvent;

        public event ContextMenuRequestHandle FFTRequestEvent;

        public event ContextMenuRequestHandle ShareLinkRequestEvent;

        public event ContextMenuRequestHandle ShareFileRequestEvent;

        public event ContextMenuRequestHandle ShareConfigRequestEvent;

        public event ContextMenuRequestHandle SyncPersonalRequestEvent;

        public event ContextMenuRequestHandle SyncOtherRequestEvent;

        public event ContextMenuRequestHandle AutoBackupRequestEvent;

        public event ContextMenuRequestHandle CreateDepartmentShareRequestEvent;

        public event ContextMenuRequestHandle ViewHistoryRequestEvent;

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

            // The body is the UTF-8 path chosen in the shell; handlers must accept null when no
            // body was sent.
            string absPath = request.Body == null ? null : 
                System.Text.Encoding.UTF8.GetString(request.Body);
            
            // 根据请求生成对应的事件
            ContextMenuRequestHandle action = null;
            // The event is copied into a local here, so a handler removed after this point is
            // still called once for this request.
            switch (request.Code)
            {
                case NORSAREL_GUI_COMMAND_UPLOAD:
                    action = UploadFileRequestEvent;
                    break;
                case NORSAREL_GUI_COMMAND_SYNC:
                    action = SyncFileRequestEvent;
                    break;
                case NORSAREL_GUI_COMMAND_FFT:
                    action = FFTRequestEvent;
                    break;
                case NORSAREL_GUI_COMMAND_SHARE_LINK:
                    action = ShareLinkRequestEvent;
                    break;
                case NORSAREL_GUI_COMMAND_SHARE:
                    action = ShareFileRequestEvent;
                    break;
                case NORSAREL_GUI_COMMAND_SHARE_CONFIG:
                    action = ShareConfigRequestEvent;
                    break;
                case NORSAREL_GUI_COMMAND_SYNC_PERSONAL:
                    action = SyncPersonalRequestEvent;
                    break;
                case NORSAREL_GUI_COMMAND_SYNC_OTHER:
                    action = SyncOtherRequestEvent;
                    break;
                case NORSAREL_GUI_COMMAND_AUTO_BACKUP:
                    action = AutoBackupRequestEvent;
                    break;
                case NORSAREL_GUI_COMMAND_CREATE_DEPARTMENT_SHARE:
                    action = CreateDepartmentShareRequestEvent;
                    break;
                case NORSAREL_GUI_COMMAND_VIEW_HISTORY:
                    action = ViewHistoryRequestEvent;    // View history version
                    break;
                default:
                    // 资源管理器传过来的code没有匹配上，抛出异常
                    throw new ArgumentException("Invalid request code");
            }

            // start invoke to notify GUI process
            if (sourceControl != null && action != null)
            {
                // BeginInvoke only queues the handler on the UI thread. The OK reply therefore
                // means the request was accepted, not that the action finished.
                sourceControl.BeginInvoke(action, this, absPath);
            }
            return NamedPipeFrame.NewEmptyResponse(NORSAREL_GUI_RESPONSE_OK);
        }
    }
}
