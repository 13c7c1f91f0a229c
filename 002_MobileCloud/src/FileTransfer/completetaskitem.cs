/*
 * Draws one row of the finished-transfer list. ResetData stores a CompleteTask and copies its
 * name, formatted size and transfer time into labels. The Paint handler then draws the type icon,
 * a completion mark and a bottom separator from that stored task, so ResetData must run before the
 * row is first painted.
 */
using System.Windows.Forms;


using MobileCloud.FileTransfer;
using System.Drawing;
using MobileCloud.Properties;
namespace MobileCloud.FileTransfer
{
    /// <summary>
    /// 传输完成界面项
    /// </summary>
    public partial class CompleteTaskItem : UserControl
    {
        private CompleteTask completeTask;
        Point p1 = new Point(5, 29);
        Point p2 = new Point(609, 29);
        public CompleteTaskItem()
        {
            InitializeComponent();

            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
        }

        /// <summary>
        /// 重置数据，内部一部分控件与item的属性绑定
        /// </summary>
        /// <param name="task"></param>
        public void ResetData(CompleteTask task)
        {
            completeTask = task;

            this.fileName.Text = completeTask.GetFileName();
            this.label_size.Text = Util.CalculateFileSize(completeTask.FileSize);
            this.labelTime.Text = completeTask.TransferTime;
        }

        private void CompleteTaskItem_Paint(object sender, PaintEventArgs e)
        {
            Image image = null;
            // Folders in either direction share one icon; only single files tell download from
            // upload.
            if (completeTask.IsDownloadFold() || completeTask.IsUploadFold())
            {
                image = Resources.foldbig;
            }
            else
            {
                image = completeTask.IsDownloadFile() ? Resources.downloadfile : Resources.uploadfile;
            }
            e.Graphics.DrawImage(image, new System.Drawing.Rectangle(3, 6, 16, 16));
            e.Graphics.DrawImage(Resources.complete, new System.Drawing.Rectangle(360, 6, 16, 16));
            using (Pen pen = new Pen(Color.Gainsboro, 1))
            {
                // The line at y 29 runs almost the full 610-pixel width of the 32-pixel row, as a
                // separator.
                e.Graphics.DrawLine(pen, this.p1, this.p2);
            }
        }
    }
}
