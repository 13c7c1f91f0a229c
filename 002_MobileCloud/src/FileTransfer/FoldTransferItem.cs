/*
 * Shows one folder transfer as a row: a name, a size, progress labels and pause/resume, cancel and
 * priority buttons. ResetData binds the row to a TransferTask and registers it as that task's
 * view. The task then pushes progress back through SetRunningFileName, SetFileComplete and
 * TaskViewUpdateUI, and each of these hands its label changes to Util.SyncBeginInvoke. The button
 * handlers change the task's status or report the click through the task's FTCallback. ResetData
 * must run before any other member, because transferTask is only assigned there.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace MobileCloud.FileTransfer
{
    /// <summary>
    /// 传输文件夹视图
    /// </summary>
    public class FoldTransferItem : UserControl
    {
        /// <summary>
        /// Assigned only by ResetData; every handler and update method reads it, so calls made
        /// before ResetData find it null.
        /// </summary>
        private TransferTask transferTask;
        private string savePath;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelDelete;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label btnStatus;
        private System.Windows.Forms.Label label_size;
        private System.Windows.Forms.Label foldName;
        private System.Windows.Forms.Label labelTransfering;
        private System.Windows.Forms.Label labelCompleteCount;
        private System.Windows.Forms.Label btnUploadFirst;

        /// <summary>
        /// Setting the path also replaces the displayed name with the path's last segment.
        /// </summary>
        public string SavePath
        {
            get { return savePath; }
            set
            {
                savePath = value;
                this.foldName.Text = Path.GetFileName(savePath);
            }
        }
        /// <summary>
        /// Ends of the separator line drawn in FoldTransferItem_Paint, two pixels above the bottom
        /// of the 42-pixel-high control.
        /// </summary>
        private Point p1 = new Point(5, 40);
        private Point p2 = new Point(609, 40);
        /// <summary>
        /// Total size last written to label_size; SetFileComplete compares against it to rewrite
        /// the label only when the task's size has changed.
        /// </summary>
        private long totalsize;
        public FoldTransferItem(TransferTask task)
        {
            InitializeComponent();
        }

        /// <summary>
        /// 重置传输任务
        /// </summary>
        /// <param name="task"></param>
        public void ResetData(TransferTask task)
        {
            // Rebinds the row to the given task and makes all labels visible again, undoing the
            // hiding done for a Completed status. The task must be a TransferFoldTask, since the
            // cast result is used without a null check.
            this.transferTask = task;
            transferTask.SetTaskView(this); 
            this.labelDelete.Visible = true;
            this.btnStatus.Visible = true;
            this.label_size.Visible = true;
            this.foldName.Visible = true;
            this.labelTransfering.Visible = true;
            this.labelCompleteCount.Visible = true;
            this.btnUploadFirst.Visible = true;
            SetFoldName(Path.GetFileName(transferTask.LocalPath));
            SavePath = transferTask.LocalPath;
            totalsize = transferTask.TotalSize;
            // A zero total size leaves the size label blank instead of showing a formatted zero.
            this.label_size.Text = transferTask.TotalSize == 0 ? "" : Util.CalculateFileSize(transferTask.TotalSize);
            TransferFoldTask fold = transferTask as TransferFoldTask;
            SetFileComplete(fold.CompleteCount, fold.FileCount);
            TaskViewUpdateUI();

        }

        private void btnStatus_Click(object sender, EventArgs e)
        {

            // Acts as a three-way toggle. Pause goes to NotBegin and asks the callback to resume.
            // Running asks the task to pause. NotBegin goes to Pause locally, without a callback.
            if (transferTask.TransferStatus == TransferStatusEnum.Pause)
            {
                transferTask.TransferStatus = TransferStatusEnum.NotBegin;
                TaskViewUpdateUI();
                transferTask.FTCallback.ActionCallback((int)FTButtonCallBack.RESUMETRANS);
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

        /// <summary>
        /// 取消上传
        /// </summary>
        private void labelDelete_Click(object sender, EventArgs e)
        {
            transferTask.FTCallback.ActionCallback((int)FTButtonCallBack.DELETETRANSFILE, transferTask);
        }

        public void SetFoldName(string name)
        {
            Util.SyncBeginInvoke(this, delegate
            {
                this.foldName.Text = name;
                //wait mouse hover action
                this.toolTip1.SetToolTip(this.foldName, transferTask.LocalPath);
            });
        }

        public void SetRunningFileName(string name)
        {
            Util.SyncBeginInvoke(this, delegate
            {
                labelTransfering.Text = (transferTask.IsDownloadFold() ? "正在下载：" : "正在上传：") + name;
            });
        }

        public void SetFileComplete(int completeCount, int fileCount)
        {
            // For a download folder the count gets a trailing "+", so 3 of 10 done shows
            // "已完成：3/10+". The "+" is left off for uploads.
            Util.SyncBeginInvoke(this, delegate
            {
                labelCompleteCount.Text = "已完成：" + completeCount + "/" + fileCount +  (transferTask.IsDownloadFold() ? "+" : "");
                if (transferTask.TotalSize != totalsize)
                {
                    label_size.Text = Util.CalculateFileSize(transferTask.TotalSize);
                    totalsize = transferTask.TotalSize;
                }
                // A count of 0 of 0 blanks both progress labels, replacing the text set just
                // above.
                if (completeCount == 0 && fileCount == 0)
                {
                    labelCompleteCount.Text = "";
                    labelTransfering.Text = "";
                }
            });
        }

        /// <summary>
        /// 文件项状态更新
        /// </summary>
        public void TaskViewUpdateUI()
        {
            // The status is read before the delegate is passed to Util.SyncBeginInvoke, so the UI
            // shows the status as of this call.
            TransferStatusEnum status = transferTask.TransferStatus;
            Util.SyncBeginInvoke(this, delegate
            {
                if (status == TransferStatusEnum.NotBegin)
                {
                    btnStatus.Image = Properties.Resources.zt;
                    toolTip1.SetToolTip(btnStatus, "暂停");
                    btnUploadFirst.Visible = true;
                    labelTransfering.Text = "等待传输";
                    // Only fills in a placeholder count when nothing has been shown yet; an
                    // existing count is kept.
                    if(String.IsNullOrEmpty(labelCompleteCount.Text))
                        labelCompleteCount.Text = "已完成:0";
                }
                else if (status == TransferStatusEnum.Running)
                {
                    btnStatus.Image = Properties.Resources.zt;
                    toolTip1.SetToolTip(btnStatus, "暂停");
                    btnUploadFirst.Visible = false;
                }
                else if (status == TransferStatusEnum.Pause)
                {
                    btnStatus.Image = Properties.Resources.jx;
                    toolTip1.SetToolTip(btnStatus, "继续");
                    btnUploadFirst.Visible = true;
                    labelTransfering.Text = "传输已暂停";
                }
                else if (status == TransferStatusEnum.Cancelled)
                {
                    btnStatus.Image = Properties.Resources.zt;
                    toolTip1.SetToolTip(btnStatus, "暂停");
                }
                else if (status == TransferStatusEnum.Completed)
                {
                    // Completed hides the cancel, priority and progress controls; only ResetData
                    // shows them again.
                    btnStatus.Image = Properties.Resources.complete;
                    toolTip1.SetToolTip(btnStatus, "已完成");
                    labelDelete.Visible = false;
                    btnUploadFirst.Visible = false;
                    labelTransfering.Visible = false;
                    labelCompleteCount.Visible = false;
                }

            });

        }

        private void FoldTransferItem_Paint(object sender, PaintEventArgs e)
        {
            // Draws the folder icon beside the name and a one-pixel separator along the bottom of
            // the row.
            e.Graphics.DrawImage(Properties.Resources.foldbig, new Rectangle(3, 12, 16, 16));
            using (Pen pen1 = new Pen(Color.Gainsboro, 1))
                e.Graphics.DrawLine(pen1, this.p1, this.p2);
        }

        private void btnUploadFirst_Click(object sender, EventArgs e)
        {
            // A priority request is only sent for a task that is not already running.
            if (transferTask.TransferStatus != TransferStatusEnum.Running)
            {
                transferTask.FTCallback.ActionCallback((int)FTButtonCallBack.RESUMEFIRST, transferTask);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout for the row. btnStatus starts with the jx image and a "中断传输" tooltip
        /// until TaskViewUpdateUI replaces them for the task's actual status.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FoldTransferItem));
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.labelDelete = new System.Windows.Forms.Label();
            this.btnStatus = new System.Windows.Forms.Label();
            this.btnUploadFirst = new System.Windows.Forms.Label();
            this.label_size = new System.Windows.Forms.Label();
            this.foldName = new System.Windows.Forms.Label();
            this.labelTransfering = new System.Windows.Forms.Label();
            this.labelCompleteCount = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelDelete
            // 
            this.labelDelete.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelDelete.ForeColor = System.Drawing.Color.Blue;
            this.labelDelete.Image = ((System.Drawing.Image)(resources.GetObject("labelDelete.Image")));
            this.labelDelete.Location = new System.Drawing.Point(593, 12);
            this.labelDelete.Name = "labelDelete";
            this.labelDelete.Size = new System.Drawing.Size(16, 16);
            this.labelDelete.TabIndex = 19;
            this.labelDelete.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.labelDelete, "取消");
            this.labelDelete.Click += new System.EventHandler(this.labelDelete_Click);
            // 
            // btnStatus
            // 
            this.btnStatus.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnStatus.ForeColor = System.Drawing.Color.Blue;
            this.btnStatus.Image = Properties.Resources.jx;
            this.btnStatus.Location = new System.Drawing.Point(569, 12);
            this.btnStatus.Name = "btnStatus";
            this.btnStatus.Size = new System.Drawing.Size(16, 16);
            this.btnStatus.TabIndex = 16;
            this.btnStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.btnStatus, "中断传输");
            this.btnStatus.Click += new System.EventHandler(this.btnStatus_Click);
            // 
            // btnUploadFirst
            // 
            this.btnUploadFirst.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnUploadFirst.ForeColor = System.Drawing.Color.Blue;
            this.btnUploadFirst.Image = ((System.Drawing.Image)(resources.GetObject("btnUploadFirst.Image")));
            this.btnUploadFirst.Location = new System.Drawing.Point(544, 12);
            this.btnUploadFirst.Name = "btnUploadFirst";
            this.btnUploadFirst.Size = new System.Drawing.Size(16, 16);
            this.btnUploadFirst.TabIndex = 27;
            this.btnUploadFirst.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.btnUploadFirst, "优先传输");
            this.btnUploadFirst.Click += new System.EventHandler(this.btnUploadFirst_Click);
            // 
            // label_size
            // 
            this.label_size.AutoSize = true;
            this.label_size.BackColor = System.Drawing.Color.Transparent;
            this.label_size.Location = new System.Drawing.Point(256, 14);
            this.label_size.Name = "label_size";
            this.label_size.Size = new System.Drawing.Size(0, 12);
            this.label_size.TabIndex = 14;
            // 
            // foldName
            // 
            this.foldName.AutoEllipsis = true;
            this.foldName.BackColor = System.Drawing.Color.Transparent;
            this.foldName.Location = new System.Drawing.Point(23, 14);
            this.foldName.Name = "foldName";
            this.foldName.Size = new System.Drawing.Size(220, 14);
            this.foldName.TabIndex = 13;
            // 
            // labelTransfering
            // 
            this.labelTransfering.AutoEllipsis = true;
            this.labelTransfering.Location = new System.Drawing.Point(311, 4);
            this.labelTransfering.Name = "labelTransfering";
            this.labelTransfering.Size = new System.Drawing.Size(227, 12);
            this.labelTransfering.TabIndex = 20;
            this.labelTransfering.Text = "正在传输：";
            // 
            // labelCompleteCount
            // 
            this.labelCompleteCount.AutoEllipsis = true;
            this.labelCompleteCount.Location = new System.Drawing.Point(323, 24);
            this.labelCompleteCount.Name = "labelCompleteCount";
            this.labelCompleteCount.Size = new System.Drawing.Size(125, 12);
            this.labelCompleteCount.TabIndex = 21;
            this.labelCompleteCount.Text = "已完成：";
            // 
            // FoldTransferItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnUploadFirst);
            this.Controls.Add(this.labelCompleteCount);
            this.Controls.Add(this.labelTransfering);
            this.Controls.Add(this.labelDelete);
            this.Controls.Add(this.btnStatus);
            this.Controls.Add(this.label_size);
            this.Controls.Add(this.foldName);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "FoldTransferItem";
            this.Size = new System.Drawing.Size(615, 42);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.FoldTransferItem_Paint);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
