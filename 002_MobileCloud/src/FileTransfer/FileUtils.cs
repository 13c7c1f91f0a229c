/*
 * Enums for a transfer's lifecycle status, from not begun to completed or failed, and for the kind
 * of transfer result, whose default is Unknow.
 */
namespace MobileCloud.FileTransfer
{
    public enum TransferStatusEnum
    {
        //未开始
        NotBegin,
        //运行中
        Running,
        //暂停中
        Pause,
        //已经取消
        Cancelled,
        //已完成
        Completed,
        Failed
    };

    public enum RusultTypeEnum
    {
        Unknow,
        Success,
        SecondTransfer,
        FailedOutSize,
        FailedOutType,
        Failed,
        FailedUnknowReason
    }
}
