/*
 * Base type for one upload or download entry in the transfer list. Each instance gets its own id
 * from Util.GenerateId when it is created. TransferType encodes both direction and whether a
 * folder or a single file is moved. The view, start, pause and refresh hooks do nothing here and
 * are left for subclasses to override. Status, total size, callback, local path, validity and
 * result are stored plainly for other code to read and set.
 */
using MobileCloud;
using System;
using System.Windows.Forms;

namespace MobileCloud.FileTransfer
{
    public class TransferTask
    {
        private String id = Util.GenerateId().ToString();
        public String Id
        {
            get { return id; }
            set { id = value; }
        }
        public Control TaskView;
        private bool isValid=true;

        /// <summary>
        /// 0 means download folder, 1 upload folder, 2 download file and 3 upload file; any other
        /// value makes all four checks below false.
        /// </summary>
        public int TransferType { get; set; }

        public bool IsDownloadFold()
        {
            return TransferType == 0;
        }

        public bool IsUploadFold()
        {
            return TransferType == 1;
        }

        public bool IsDownloadFile()
        {
            return TransferType == 2;
        }

        public bool IsUploadFile()
        {
            return TransferType == 3;
        }

        public virtual void SetTaskView(Control taskView)
        {

        }

        public virtual void Start()
        {

        }

        public virtual void SetPause(bool isPause)
        {

        }

        public virtual void TaskViewUpdateUI()
        {

        }

        /// <summary>
        /// Returns the TaskView field, which stays null until someone assigns it.
        /// </summary>
        public virtual Control InstanceView()
        {
            return TaskView;
        }

        private TransferStatusEnum transferStatus;

        /// <summary>
        /// 文件传输状态
        /// </summary>
        public TransferStatusEnum TransferStatus
        {
            get { return transferStatus; }
            set { transferStatus = value; }
        }

        /// <summary>
        /// 文件总大小
        /// </summary>
        public long TotalSize { get; set; }

        /// <summary>
        /// 文件传输回调
        /// </summary>
        public IActionCallback FTCallback { get; set; }

        public string LocalPath { get; set; }


        public bool IsValid
        {
            get { return isValid; }
            set { isValid = value; }
        }

        private RusultTypeEnum resultType;

        public RusultTypeEnum RusultType
        {
            get { return resultType; }
            set { resultType = value; }
        }

        /// <summary>
        /// A task counts as failed only for these four result values; every other value, including
        /// the default, reads as not failed.
        /// </summary>
        public bool IsTaskFailed()
        {
            return resultType == RusultTypeEnum.Failed || resultType == RusultTypeEnum.FailedOutSize ||  resultType == RusultTypeEnum.FailedOutType || resultType == RusultTypeEnum.FailedUnknowReason;
        }
    }
}
