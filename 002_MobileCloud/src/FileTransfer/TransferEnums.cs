/*
 * Declares integer codes for the transfer callbacks. The alias types take their values from
 * TransferCallbackActionEnum, so a code sent under any alias name arrives in
 * FileTransferManage.ActionCallback as the same number. Several names share one value, so a
 * receiver can tell them apart only by who sent them, not by number.
 */
namespace MobileCloud.FileTransfer
{
    // One set of transfer callback codes, read by FileTransferManage.ActionCallback; the other names are the senders' aliases.
    public enum TransferCallbackActionEnum { COMPLETE = 0, CANCEL_CLICKED = 1, SPACE_LESS = 2, PASSWD_ERROR = 3, PAUSE_ALL_CLICKED = 4, START_ALL_CLICKED = 5, CANCELALL_CLICKED = 6, UPDATE_COMPLETEVIEW = 7, CLEARCOMPLETE_CLICKED = 8, TRANSFER_FIRST = 9 }
    /// <summary>
    /// TASKLIST_AUTOREFRESH is 0 like COMPLETE, so a refresh request and a completion arrive with
    /// the same number.
    /// </summary>
    public enum TransferCallBackEnum { TASKLIST_AUTOREFRESH = TransferCallbackActionEnum.COMPLETE, OVERFLOWSPACESIZE = TransferCallbackActionEnum.SPACE_LESS, FFT_INVALID_PASSWORD = TransferCallbackActionEnum.PASSWD_ERROR }
    /// <summary>
    /// Unknow is -1, below every defined callback code.
    /// </summary>
    public static class FTActionTypeEnum { public const int Execute = (int)TransferCallbackActionEnum.COMPLETE; public const int Unknow = -1; }
    /// <summary>
    /// DeleteTask (1) and ChangeTaskExecuteFirst (9) arrive as CANCEL_CLICKED and TRANSFER_FIRST.
    /// </summary>
    public enum TaskCallbackEnum { CheckThread = TransferCallbackActionEnum.COMPLETE, DeleteTask = TransferCallbackActionEnum.CANCEL_CLICKED, ChangeTaskExecuteFirst = TransferCallbackActionEnum.TRANSFER_FIRST }
    public enum FTButtonCallBack { RESUMETRANS = TransferCallbackActionEnum.COMPLETE, DELETETRANSFILE = TransferCallbackActionEnum.CANCEL_CLICKED, RESUMEFIRST = TransferCallbackActionEnum.TRANSFER_FIRST }

    // Transfer types: 0 download folder, 1 upload folder, 2 download file, 3 upload file (TransferTask).
    public enum TransferEnum { UP = 3 }
    /// <summary>
    /// 2 is the "download file" type and UP (3) the "upload file" type, as listed in the comment
    /// above.
    /// </summary>
    public static class TransferTypeEnum { public const int Download = 2; }

    public enum DialogTypeEnum { REMOVE_TASK = 1, CANCEL_ALL_TASK = 2, WARNING_DELETE = 3, DOWNLOAD_NORSARELOFFICE = 4 }
    /// <summary>
    /// DONWNLOAD, DOWNLOAD and BROKENPOINT_DOWNLOAD are all 3, so a switch on this enum can handle
    /// them only as one case.
    /// </summary>
    public enum RequestTypeEnum { UPLOAD_PERSONALANDSERVICE = 1, DONWNLOAD = 3, DOWNLOAD = 3, BROKENPOINT_DOWNLOAD = 3, DOWNLOAD_FILE_ATTACHMENT = 5, DELETE_FILE_ATTACHMENT = 6 }
    public static class ActionTypeEnum { public const int DispatchTokenExpireCallback = 4; }
    public static class MainPanelState { public enum LoginState { ONLINE_STATE = 4 } }
}
