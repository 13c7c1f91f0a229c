/*
 * Draws one row of a notice list and handles its attachment download and its delete selection. The
 * row paints its own icon, title and creation time, and picks the icon and offsets from the
 * current workspace; a double-click asks the main controller to open the notice view. Clicking the
 * attachment icon opens a folder picker on a helper thread, whose callback builds a zip target
 * path and queues a download with the file transfer manager. When that download reports success,
 * NetCallback extracts the zip next to it and deletes the archive. Checking the box adds the
 * notice id to the list view's delete list, which all rows share.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Timer = System.Windows.Forms.Timer;
using MobileCloud.Com;
using GalroFen.Dialog;
using MobileCloud.FileTransfer;

namespace MobileCloud
{
    public partial class NoticeItem : NorsarelUserControl, INetCallback
    {
        /// <summary>
        /// May be null; Paint then draws nothing, but the download, double-click and checkbox
        /// handlers read its fields directly.
        /// </summary>
        private NoticeObject noticeObject;
        public NoticeObject NoticeObject { get { return noticeObject; } set { noticeObject = value; } }
        /// <summary>
        /// Zip target of the latest download. It is reset before each picker opens, and NetCallback
        /// checks it before unzipping.
        /// </summary>
        private String path = String.Empty;

        public NoticeItem(NoticeObject noticeObject = null)
        {
            InitializeComponent();
            this.noticeObject = noticeObject;
            // The attachment icon shows only for a non-null notice flagged hasAttach.
            this.pictureBox2.Visible = noticeObject != null && noticeObject.hasAttach;
        }

        /// <summary>
        /// 下载
        /// </summary>
        private void pictureBox2_Click(object sender, EventArgs e)
        {
            downloadAttachment(noticeObject);
        }

        private void downloadAttachment(NoticeObject noticeObject)
        {
            Boolean isCurrent = noticeObject.current;
            String senderSiteUrl = noticeObject.senderSiteUrl;
            path = string.Empty;
            // The chosen folder arrives later in FolderBrowserDialogThreadHandle through the
            // thread's handle event.
            FolderBrowserDialogThread thread = new FolderBrowserDialogThread(this, "请选择文件保存路径：");
            thread.handle += FolderBrowserDialogThreadHandle;
            thread.Show();
        }

        void FolderBrowserDialogThreadHandle(object sender, string filePath)
        {
            // An empty path means no folder was chosen, and nothing is downloaded.
            if (!string.IsNullOrEmpty(filePath))
            {
                DateTime now = DateTime.Now;
               // The file name comes from the current time as a Windows file time, so choosing
               // D:\Files gives D:\Files\<filetime>.zip.
               path=filePath+"\\"+now.ToFileTime().ToString()+".zip";
                String redirectURI = string.Empty;
                //是否本地收到的通知
                if (noticeObject.current)
                {
                    // Notices received locally download from this site's BasicUrl; others download
                    // from the sender site's URL. Both use zip=true.
                    redirectURI = Program.UI.BasicUrl + "/notice/download?zip=true&noticeId=" + noticeObject.noticeId + Util.GetUserMustIds(Program.MainController.UserInfo);
                }
                else
                {
                    redirectURI = noticeObject.senderSiteUrl + "/notice/download?zip=true&noticeId=" + noticeObject.noticeId +  Util.GetUserMustIds(Program.MainController.UserInfo);
                }

                // This item is the callback, so completion reaches NetCallback tagged
                // REQUEST_TYPE_DOWNLOADNOTICE.
                DownloadFileTask task = new DownloadFileTask(TaskManage.REQUEST_TYPE_DOWNLOADNOTICE, this);
                task.Execute(redirectURI, path, 0, "", false, "");
                // The task is registered with the transfer manager, and then the transfer view is
                // shown.
                Program.MainController.FileTransferManage.AddDownloadTask(task, true, true, false);
                Program.MainController.FileTransferManage.ShowView();
            }
        }

        //回调
        public void NetCallback(int requestType, params object[] param)
        {
            try
            {
                // param[0] is parsed as a JSON reply; any exception raised in this block is caught
                // and ignored.
                JObject obj = JObject.Parse(param[0] as string);
                Boolean success = Convert.ToBoolean(Util.GetJsonValue(obj.Children(), "success"));
                String msg = Util.GetJsonValue(obj.Children(), "msg");
                if (!success)
                {
                    Util.ShowMessageBox("操作失败：" + msg, ControlExs.MyMessageBoxIcon.Error, Program.UI.MainForm);
                    return;
                }
                //下载附件后解压
                if (requestType == TaskManage.REQUEST_TYPE_DOWNLOADNOTICE && !String.IsNullOrEmpty(path) && path.EndsWith(".zip"))
                {
                    // Extracts into the folder that holds the zip, and deletes the archive only
                    // when Util.UnZipFile reports success, so a failed extraction keeps the zip.
                    String dirPath = System.IO.Path.GetDirectoryName(path);
                    String message = "";
                    if (Util.UnZipFile(path, dirPath, out message))
                    {
                        System.IO.File.Delete(path);
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        private void NoticeItem_Paint(object sender, PaintEventArgs e)
        {
            if (noticeObject != null)
            {
                Image image = null;
                // Defaults for other workspaces put the icon at x 8 and the text at x 33; the
                // information workspace shifts both by 25 to clear the checkbox at x 5.
                int txtX =8;
                int txtWidth=33;
                if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.HOME_INFORMATION)
                {
                    // Read and unread notices get different icons in the information workspace.
                    image = noticeObject.read ? Properties.Resources.inforeaded : Properties.Resources.information;
                    myCheckBox1.Visible = true;
                    txtX = 33;
                    txtWidth = 58;
                }
                else if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.HOME_NOTICE)
                {
                    image = Properties.Resources.notice;
                    myCheckBox1.Visible = false;
                    txtX = 8;
                    txtWidth = 33;
                }
                if (image != null)
                {
                    e.Graphics.DrawImage(image, new Rectangle(txtX, 10, 16, 16));
                }
                StringFormat format = StringFormat.GenericTypographic;
                // The title box stops 210 px short of the right edge, leaving room for the time. A
                // 726-px row in the information workspace gives x 58 and width 516, which Inflate
                // narrows to x 59 and width 514.
                Rectangle r = new Rectangle(txtWidth, 6, this.Width-210, this.Height-14);
                r.Inflate(-1, 0);
                format.Alignment = StringAlignment.Near;
                format.LineAlignment = StringAlignment.Center;
                // Long titles end in an ellipsis, and clearing LineLimit lets a partly fitting
                // last line still show.
                format.Trimming = StringTrimming.EllipsisCharacter;
                format.FormatFlags &= ~StringFormatFlags.LineLimit;
                var brush =new SolidBrush(Color.Blue);  
                e.Graphics.DrawString(noticeObject.title,
                     Program.UI.FONT_WEIRUAN, brush, r, format);
                brush.Dispose();

                // The time box is 150 px wide and starts 170 px from the right; the shared format
                // centers it vertically.
                Rectangle timeRect = new Rectangle(this.Width - 170, 0, 150, this.Height);
                timeRect.Inflate(-1, 0);
                var blackBrush = new SolidBrush(Color.Black);
                e.Graphics.DrawString(noticeObject.createTime,
                     Program.UI.FONT_SONG,blackBrush, timeRect, format);
                blackBrush.Dispose();
            }
        }

        private void NoticeItem_Resize(object sender, EventArgs e)
        {
            // Keeps the attachment icon 30 px from the right edge, so a 726-px-wide row puts it at
            // x 696.
            pictureBox2.Location = new Point(this.Width - 30, 8);
        }

        private void NoticeItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// A double-click passes this row's notice to the show-notice-view action.
        /// </summary>
        private void NoticeItem_DoubleClick(object sender, EventArgs e)
        {
            //通知信息查看
            Program.MainController.DoAction((int)MainAction.ACTION_SHOW_NOTICE_VIEW, noticeObject);
        }

        private void NoticeItem_SizeChanged(object sender, EventArgs e)
        {
            // Repaints, because every painted position depends on Width.
            this.Invalidate();
        }

		private void myCheckBox1_CheckedChanged(object sender, EventArgs e)
		{
            if (myCheckBox1.Checked)
            {
                // This check keeps ids unique in the list shared by all rows, and unchecking the
                // box removes the id again.
                if (Program.UI.MainForm.NoticeListView.deleteNoticeIdList.Contains(noticeObject.id) == false)
                {
                    //若选中，且不在删除通知列表中，则添加
                    Program.UI.MainForm.NoticeListView.deleteNoticeIdList.Add(noticeObject.id);
                }
            }
            else
            {
                Program.UI.MainForm.NoticeListView.deleteNoticeIdList.Remove(noticeObject.id);
            }
		}
    }
}
