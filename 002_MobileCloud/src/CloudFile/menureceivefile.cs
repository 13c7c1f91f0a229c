/*
 * A toolbar strip with upload and download buttons. Each click sends its EventCmdEnum command to
 * Program.MainController.DoAction with a null argument, so the controller, not this control, does
 * the transfer work.
 */
using System;
using MobileCloud.Properties;
using System.Windows.Forms;
using MobileCloud.FileTransfer;
using MobileCloud.CloudFile;


namespace MobileCloud.CloudFile
{
    public partial class MenuReceiveFile : UserControl
    {
        public MenuReceiveFile()
        {
            InitializeComponent();

        }

        /// <summary>
        /// 上传文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_upload_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction((int)EventCmdEnum.UploadFile, null);
        }


        /// <summary>
        /// Hides or shows only the upload button, so the host can offer download alone.
        /// </summary>
        public void SetUpload(bool flag)
        {
            this.btn_upload.Visible = flag;
        }

        private void btn_download_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction((int)EventCmdEnum.DownloadFile, null);
        }
    }
}
