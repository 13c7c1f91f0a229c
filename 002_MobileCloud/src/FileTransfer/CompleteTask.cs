/*
 * Holds one finished transfer: its type code, size, name, time and message, plus a
 * CompleteTaskItem view made on demand. A new record gets a generated id, counts as successful and
 * has an empty message.
 */
using System;
using System.Windows.Forms;
using MobileCloud.Com;

namespace MobileCloud.FileTransfer
{
    /**
     * 已完成传输的任务
     */
    public class CompleteTask
    {
        /**
         * 完成任务的Id
         */
        public string Id { set; get; }

        /**
         * 传输类型
         */
        public int TransferType { set; get; }

        /**
         * 是否是下载文件夹
         */
        public bool IsDownloadFold()
        {
            // Type codes: 0 is folder download, 1 folder upload, 2 file download, 3 file upload.
            // Any other value makes all four checks false.
            return TransferType == 0;
        }

        /**
         * 是否是上传文件夹
         */
        public bool IsUploadFold()
        {
            return TransferType == 1;
        }

        /**
         * 是否是下载文件
         */
        public bool IsDownloadFile()
        {
            return TransferType == 2;
        }

        /**
         * 是否是上传文件
         */
        public bool IsUploadFile()
        {
            return TransferType == 3;
        }

        /**
         * 是否是传输成功的任务
         */
        public bool IsCompleted { set; get; }

        /**
         * 传输完成的时间
         */
        public string TransferTime { set; get; }

        /**
         * 文件的大小
         */
        public long FileSize { set; get; }

        /**
         * 文件的名字
         */
        public string FileName { set; get; }

        /**
         * 传输的消息
         */
        public string TransferInfo { set; get; }

        /**
         * 任务条
         */
        private CompleteTaskItem view;

        public CompleteTask()
        {
            // 生成任务完成的id
            Id = Util.GenerateId().ToString();

            // 任务完成默认成功
            IsCompleted = true;

            // 传歌消息无
            TransferInfo = "";
        }

        /**
         * 生成任务条
         */
        public CompleteTaskItem InstanceView()
        {

            // The view is created on the first call and kept, so every later call returns the same
            // item.
            if (view == null)
            {
                view = new CompleteTaskItem();
            }
            return view;
        }

        /**
         * 得到文件的名称
         */
        public String GetFileName()
        {
            // FileName may hold a full path; only the last part is returned, e.g. C:\a\b.txt gives
            // b.txt.
            return System.IO.Path.GetFileName(FileName);
        }
    }
}
