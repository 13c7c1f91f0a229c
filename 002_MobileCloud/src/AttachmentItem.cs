/*
 * A list row that shows one attachment's name beside a checkbox; clicking the name downloads the
 * attachment into the user's default folder. DownlaodFile builds the download URL from either the
 * sender's site or the app's base URL, queues a DownloadFileTask with the transfer manager and
 * shows the transfer view. The task reports back through NetCallback with the request type it was
 * created with: 4 when opening and 3 when saving to a chosen path. Only type 4 acts on success,
 * starting the returned "data" value as a process.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using MobileCloud.FileTransfer;

namespace MobileCloud
{
    public partial class AttachmentItem : UserControl, INetCallback
    {
        private AttachmentInfo attachmentInfo;
        public AttachmentInfo AttachmentInfo
        {
            get { return attachmentInfo; }
            set { attachmentInfo = value; }
        }
        public bool defaultDownload = true;
        public AttachmentItem(AttachmentInfo info)
        {
            InitializeComponent();
            attachmentInfo = info;
            fileName.Text = info.fileName;
        }

        private void fileName_Click(object sender, EventArgs e)
        {
            DownlaodFile(true);
        }

        public bool Checked()
        {
            return checkFile.Checked;
        }

        public void DownlaodFile(bool isOpen, NoticeObject noticeObject = null, string savefilePath = null)
        {
            string downloadPath = null;
            if (isOpen)
            {
                downloadPath = Program.MainController.UserInfo.UserDefaultFilePath;
            }
            else
            {
                downloadPath = savefilePath;
            }
            // Only the last path segment is kept, so "a/b/report.doc" is saved as "report.doc"
            // inside downloadPath; an empty, "." or ".." name queues nothing.
            string localName = Path.GetFileName(attachmentInfo.fileName);
            if (string.IsNullOrEmpty(localName) || localName == "." || localName == "..")
            {
                return;
            }
            // A null or empty target folder, such as isOpen false with no savefilePath, silently
            // does nothing.
            if (!string.IsNullOrEmpty(downloadPath))
            {
                string destPath = downloadPath + "\\" + localName;
                string downUrl = string.Empty;
                // Only a notice explicitly marked not current uses its sender's site URL; a null
                // noticeObject falls back to Program.UI.BasicUrl.
                if (noticeObject != null && !noticeObject.current)
                {
                    downUrl += noticeObject.senderSiteUrl;
                }
                else
                {
                    downUrl += Program.UI.BasicUrl;
                }
                // Both query values are escaped, with null treated as empty, and
                // Util.GetUserMustIds output is appended unescaped after them.
                downUrl += "/notice/downloadAttachment?path=" + Uri.EscapeDataString(attachmentInfo.filePath ?? string.Empty) + "&fileName=" + Uri.EscapeDataString(attachmentInfo.fileName ?? string.Empty) + Util.GetUserMustIds(Program.MainController.UserInfo);
                // The request type chosen here is what NetCallback later switches on.
                DownloadFileTask newTask = new DownloadFileTask((isOpen ? 4 : 3), this);
                newTask.Execute(downUrl, destPath, 0, "", false, "");
                Program.MainController.FileTransferManage.AddDownloadTask(newTask, true, true, false);
                Program.MainController.FileTransferManage.ShowView();
            }
        }


        #region INetCallback 成员

        public void NetCallback(int requestType, params object[] param)
        {
            // The reply is expected as a JSON string in the first parameter; a non-string or empty
            // value is ignored.
            string pString = param[0] as string;
            if ( string.IsNullOrEmpty(pString))
            {
                return;
            }
            JObject obj = JObject.Parse(pString);
            bool success = Convert.ToBoolean(Util.GetJsonValue(obj.Children(), "success"));
            string msg = Util.GetJsonValue(obj.Children(), "msg");
            // On failure the server's msg is shown and the open step is skipped.
            if (!success)
            {
                Util.ShowMessageBox("操作失败：" + msg, ControlExs.MyMessageBoxIcon.Error, Program.UI.MainForm);
                return;
            }

            switch (requestType)
            {
                case 4:
                    string retMsg = Util.GetJsonValue(obj.Children(), "data");
                    System.Diagnostics.Process.Start(retMsg);
                    break;
                default:
                    break;
            }
        }

        #endregion

    }
}
