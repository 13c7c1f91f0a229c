/*
 * Shows one row of the active-transfer list for a TransferTask and turns its byte counts into a
 * progress bar, speed and remaining-time text. ResetData binds the row to a task and registers it
 * with SetTaskView. After that, the owner pushes progress through ExecuteSize, ExecuteSecond and
 * SetProgressChanged, and status changes through TaskViewUpdateUI and ShowFailedReason. Progress
 * is kept in thousandths and drawn by OnPaint as a 100-pixel bar. Clicks on the status, priority
 * and delete labels either change the task's TransferStatus directly or pass a TaskCallbackEnum
 * command to the task's FTCallback.
 */
using System;
using System.Windows.Forms;


using MobileCloud.FileTransfer;
using System.Drawing;
using MobileCloud.Properties;
namespace MobileCloud.FileTransfer
{
    /// <summary>
    /// 文件传输项
    /// </summary>
    public partial class FileTransferItem : UserControl
    {
        //当前超级文件传输相关信息
        private TransferTask transferTask = null;
        /// <summary>
        /// Local path of the task; setting it through SavePath also puts the bare file name in the
        /// name label.
        /// </summary>
        private string savePath = null;
        /// <summary>
        /// 上传大小
        /// </summary>
        private long totalSize = 0;
        /// <summary>
        /// Elapsed seconds and bytes done, pushed in by the owner; SpeedText and LeftTime read both
        /// to get a rate.
        /// </summary>
        private double executeSecond = 0;
        private long executeSize = 0;
        /// <summary>
        /// 进度条进度
        /// </summary>
        private int progressBarValue = 0;
        

        public double ExecuteSecond
        {
            get { return this.executeSecond; }
            set { this.executeSecond = value; }
        }

        public long ExecuteSize
        {
            get { return this.executeSize; }
            set { this.executeSize = value; }
        }

        public long TotalSize
        {
            get { return this.totalSize; }
            set
            {
                // A size of zero or less is stored as 1, so the divisions in SetProgressChanged
                // never divide by zero; the size label is left empty in that case.
                this.totalSize = value > 0 ? value : 1;
                if (value > 0)
                {
                    this.label_size.Text = Util.CalculateFileSize(this.totalSize);
                }
                else
                {
                    this.label_size.Text = string.Empty;
                }
            }
        }

        public string SavePath
        {
            get { return savePath; }
            set
            {
                savePath = value;
                this.fileName.Text = System.IO.Path.GetFileName(savePath);
            }
        }

        string speed = "";
        System.Drawing.Point p1 = new System.Drawing.Point(5, 29);
        System.Drawing.Point p2 = new System.Drawing.Point(609, 29);
        /// <summary>
        /// The pen and brushes are kept for the control's lifetime and reused by every OnPaint
        /// call.
        /// </summary>
        System.Drawing.Pen pen = new System.Drawing.Pen(Color.Gainsboro, 1);
        SolidBrush sb = new SolidBrush(Color.Gainsboro);
        SolidBrush sb1 = new SolidBrush(Color.FromArgb(69, 181, 232));
        /// <summary>
        /// Bounds of the bar's grey background; it is also the only region SetProgressChanged
        /// invalidates, so progress updates repaint just the bar.
        /// </summary>
        Rectangle bgr = new Rectangle(317, 13, 100, 5);
        public FileTransferItem()
        {
            InitializeComponent();
            this.SetStyle(ControlStyles.UserPaint, true);

            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true); 

            this.SetStyle(ControlStyles.DoubleBuffer, true); 
        }

        //索引 初始化Item项
        public void ResetData(TransferTask task)
        {
            // Every visibility is reset below, so a row bound earlier to a failed or completed
            // task shows none of that state now.
            transferTask = task;

            transferTask.SetTaskView(this);

            this.label_size.Visible = true;
            this.fileName.Visible = true;
            this.btnStatus.Visible = true;
            this.label_lefttime.Visible = true;
            this.labelDelete.Visible = true;
            this.labelFailed.Visible = false;
            this.btnUploadFirst.Visible = true;
            this.labelSpeed.Visible = true;

            this.toolTip1.SetToolTip(fileName, transferTask.LocalPath);
            this.SavePath = transferTask.LocalPath;
            // TotalSize must be set before SetProgressChanged, which divides by it.
            this.TotalSize = task.TotalSize;

            // Download and upload tasks keep elapsed time and bytes done under different property
            // names, so each is read through its own cast; other task kinds keep whatever these
            // fields held before.
            if (task.IsDownloadFile())
            {
                this.executeSecond = ((DownloadFileTask)task).ExecuteSecond;
                this.executeSize = ((DownloadFileTask)task).ExecuteData;
                this.SetProgressChanged(executeSize, transferTask.RusultType);
            }
            else if (task.IsUploadFile())
            {
                this.executeSecond = ((UploadFileTask)task).UploadedSecond;
                this.executeSize = ((UploadFileTask)task).UploadedData;
                this.SetProgressChanged(executeSize, transferTask.RusultType);
            }
            // Status is refreshed after progress, so a paused or completed task overrides the
            // speed text just written.
            TaskViewUpdateUI();

            if (task.IsTaskFailed())
            {
                ShowFailedReason(task.RusultType);
            }
        }
        private void btnParse_Click(object sender, EventArgs e)
        {
            transferTask.SetPause(true);
        }

        /// <summary>
        /// 更新进度条
        /// </summary>
        /// <param name="value"></param>
        public void SetProgressChanged(long value, RusultTypeEnum result = RusultTypeEnum.Unknow)
        {
            // Progress is in thousandths: 125 of 1000 bytes gives 125, which OnPaint draws as 13
            // of 100 pixels.
            try
            {
                if (value > 0)
                {
                    // Below one thousandth of the total nothing changes, so the previous bar,
                    // speed and time stay on screen.
                    if ((int)(value * 1000 / totalSize) > 0)
                    {
                        // At or past the total, an upload stops at 990 and a download at 1000, so
                        // an upload's bar never reads full from byte counts alone.
                        this.progressBarValue = value * 1000 / totalSize >= 1000 ? (transferTask.IsUploadFile() ? 990 : 1000) : (int)(value * 1000 / totalSize);
                        this.labelSpeed.Text = this.SpeedText();
                        this.label_lefttime.Text = this.LeftTime();

                    }
                }
                else
                {
                    this.progressBarValue = 0;
                    this.labelSpeed.Text = "";
                    this.label_lefttime.Text = "";
                }

                // An instant-transfer result overrides the above: a full bar, a success text in
                // the speed label and no remaining time.
                if (result == RusultTypeEnum.SecondTransfer)
                {
                    this.progressBarValue = 1000;
                    this.labelSpeed.Text = "秒传成功";
                    this.label_lefttime.Text = "";
                }
                this.Invalidate(bgr, false);
            }
            catch (Exception)
            {

            }
        }
        //计算传输速度
        public string SpeedText()
        {

            //阀值判断
            if (this.progressBarValue <= 1000)
            {
                // Elapsed time of zero or less is raised to 1 second and written back to the field
                // that LeftTime also reads.
                executeSecond = executeSecond > 0 ? executeSecond : 1;

                // Average rate since start: 5,000,000 bytes over 10 seconds gives 500,000, cast to
                // int and formatted by Util.CalculateFileSize with a per-second suffix.
                speed = Util.CalculateFileSize((int)(executeSize / executeSecond)) + "/S";
            }

            return speed;
        }

        string averageSpeedText()
        {
            executeSecond = executeSecond > 0 ? executeSecond : 1; 

            return Util.CalculateFileSize((int)(Math.Max(TotalSize, ExecuteSize) / executeSecond)) + "/S";
        }

        public string LeftTime()
        {
            // Remaining time is remaining bytes divided by the average rate. For example, a total
            // of 1,000,000 with 250,000 done in 5 s gives 50,000 B/s and 15 s, shown as 00:00:15.
            long lastData = totalSize - executeSize;
            if (lastData > 0 && this.executeSecond > 0 && executeSize / executeSecond > 0)
            {
                int LeftTimeSecond = (int)(lastData / (executeSize / executeSecond));

                return TransTimeSecondIntToString(LeftTimeSecond);
            }
            return "";
        }


        public void SetProgressBarValue(int value)
        {
            // Values of zero or less are ignored; larger ones are stored without the 1000 cap that
            // SetProgressChanged applies.
            if (value > 0)
            {
                this.progressBarValue = value;
                this.Invalidate(bgr, false);
            }
        }

        private void progressBar_Click(object sender, EventArgs e)
        {

        }


        private void pause_start_Click(object sender, EventArgs e)
        {
            // The status label cycles the task: a paused task becomes not-begun and the FTCallback
            // gets CheckThread, a running task is asked to pause, and a not-begun task is paused
            // at once and redrawn here.
            if (transferTask.TransferStatus == TransferStatusEnum.Pause)
            {
                //开始转为未开始,预处理未开始的任务
                transferTask.TransferStatus = TransferStatusEnum.NotBegin;
                TaskViewUpdateUI();
                this.transferTask.FTCallback.ActionCallback((int)TaskCallbackEnum.CheckThread);

            }
            else if (transferTask.TransferStatus == TransferStatusEnum.Running)
            {
                transferTask.SetPause(true);
            }
            else if (transferTask.TransferStatus == TransferStatusEnum.NotBegin)
            {
                transferTask.TransferStatus = TransferStatusEnum.Pause;
                TaskViewUpdateUI();
            }
        }
        public void TaskViewUpdateUI()
        {
            // Status is read before the invoke, so the UI shows the state at call time even if the
            // task changes before the delegate runs.
            TransferStatusEnum status = transferTask.TransferStatus;

            Util.SyncBeginInvoke(this, new MethodInvoker(delegate()
            {
                // Not-begun shows speed, time and the priority button again and returns, leaving
                // the failed label hidden.
                if (status == TransferStatusEnum.NotBegin)
                {
                    btnStatus.Image = MobileCloud.Properties.Resources.zt;
                    this.toolTip1.SetToolTip(btnStatus, "暂停");

                    this.label_lefttime.Visible = true;
                    this.labelSpeed.Visible = true;

                    this.labelFailed.Visible = false;
                    this.btnUploadFirst.Visible = true;

                    return;
                }
                else if (status == TransferStatusEnum.Running)
                {
                    btnStatus.Image = MobileCloud.Properties.Resources.zt;
                    this.toolTip1.SetToolTip(btnStatus, "暂停");

                    // A running task cannot be moved first, so its priority button is hidden.
                    btnUploadFirst.Visible = false;
                }
                else if (status == TransferStatusEnum.Pause)
                {
                    btnStatus.Image = MobileCloud.Properties.Resources.jx;
                    this.toolTip1.SetToolTip(btnStatus, "继续");

                    btnUploadFirst.Visible = true;

                    this.label_lefttime.Text = "";
                    this.labelSpeed.Text = "";
                }
                else if (status == TransferStatusEnum.Cancelled)
                {
                    btnStatus.Image = MobileCloud.Properties.Resources.zt;
                    this.toolTip1.SetToolTip(btnStatus, "暂停");
                }
                else if (status == TransferStatusEnum.Completed)
                {
                    btnStatus.Image = MobileCloud.Properties.Resources.complete;
                    this.toolTip1.SetToolTip(btnStatus, "已完成");

                    this.label_lefttime.Visible = false;
                    this.labelSpeed.Visible = false;

                    labelDelete.Visible = false;
                    this.btnUploadFirst.Visible = false;

                    // The speed label, hidden just above, is shown again to report an instant
                    // transfer.
                    if (transferTask.RusultType == RusultTypeEnum.SecondTransfer)
                    {
                        this.labelSpeed.Visible = true;
                        this.labelSpeed.Text = "秒传成功";
                    }
                }
            }));
        }

        private void labelDelete_Click(object sender, EventArgs e)
        {
            this.transferTask.FTCallback.ActionCallback((int)TaskCallbackEnum.DeleteTask, transferTask);
        }

        public static string TransTimeSecondIntToString(long second)
        {
            // Formats seconds as hh:mm:ss with two-digit fields: 3725 is 1 h, 2 min and 5 s, so it
            // gives "01:02:05". Negative input gives an empty string.
            if (second < 0)
            {
                return "";
            }

            const int hourSecond = 3600;
            const int minSecond = 60;
            string result = "";
            try
            {
                long hour = second / hourSecond;
                long min = (second % hourSecond) / minSecond;
                long ss = second % minSecond;


                if (hour < 10)
                {
                    result += ("0" + hour);
                }
                else if (hour < 24)
                {
                    result += (hour);
                }
                else
                {
                    // At 24 hours or more (86,400 s and up), a fixed over-one-day text replaces
                    // the clock.
                    return "大于1天";
                }

                result += ":";

                if (min < 10)
                {
                    result += ("0" + min);
                }
                else
                {
                    result += (min);
                }

                result += ":";


                if (ss < 10)
                {
                    result += ("0" + ss);
                }
                else
                {
                    result += (ss);
                }
            }
            catch (Exception)
            {
                return "";
            }
            return result;
        }

        public void ShowFailedReason(RusultTypeEnum type, string msg = "")
        {
            // The whole control is repainted, so OnPaint drops the progress bar once the task
            // reports failure.
            this.Invalidate();
            if (type == RusultTypeEnum.Unknow)
            {
                return;
            }
            else
            {
                this.labelSpeed.Visible = false;
                this.label_lefttime.Visible = false;
                this.labelFailed.Visible = true;

                if (type == RusultTypeEnum.FailedOutSize)
                {
                    this.labelFailed.Text = "上传失败,系统限定单文件最大支持" + Program.uploadFileLimitSize + "M";
                }
                else if (type == RusultTypeEnum.FailedOutType)
                {
                    this.labelFailed.Text = "上传失败,系统限定不支持上传该类型的文件";
                }
                else if (type == RusultTypeEnum.Failed)
                {
                    this.labelFailed.Text = "上传失败";
                }
                else if (type == RusultTypeEnum.FailedUnknowReason)
                {
                    // Only this case uses msg, appended after the generic failure text; result
                    // types not listed here keep the label's previous text.
                    this.labelFailed.Text = "传输失败" + msg;
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (transferTask != null)
            {
                // The icon is drawn only once a task is bound; upload tasks get the upload icon
                // and all others the download icon.
                e.Graphics.DrawImage(transferTask.IsUploadFile() ? Resources.uploadfile : Resources.downloadfile, new System.Drawing.Rectangle(3, 7, 16, 16));
            }
            e.Graphics.DrawLine(pen, this.p1, this.p2);

            if (transferTask != null && !transferTask.IsTaskFailed())
            {
                e.Graphics.FillRectangle(sb, bgr);
                // Bar width is the thousandths value scaled to 100 pixels and rounded: 125 gives
                // 12.5 + 0.5, so 13 px.
                float f = (float)this.progressBarValue / 1000.0f;
                e.Graphics.FillRectangle(sb1, new System.Drawing.Rectangle(317, 13, (int)((f * 100) + 0.5), 5));
            }
            base.OnPaint(e);
        }

        private void btnUploadFirst_Click(object sender, EventArgs e)
        {
            if (transferTask.TransferStatus != TransferStatusEnum.Running)//如果状态为上传中，则忽视此按钮点击事件
            {
                this.transferTask.FTCallback.ActionCallback((int)TaskCallbackEnum.ChangeTaskExecuteFirst, transferTask);
            }
        }
    }
}
