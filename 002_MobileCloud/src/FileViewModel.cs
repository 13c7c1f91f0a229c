/*
 * Turns toolbar, menu and keyboard actions on a cloud-drive file list into work on that list.
 * Callers pass an integer MsgType code and a loosely typed param array to DoActionAboutFile or
 * DoActionAboutShare. Each case usually checks the selection in fileListView, then does one of
 * three things: opens a dialog with this object as its callback so the result comes back through
 * the dialog interfaces, sends a NetRequestTask whose reply returns through the net callback, or
 * clears the view and requests a fresh listing. Fields such as currentParentId, currentParentFile,
 * selectIds and selectfileInfoList are filled here and read by the request, open and delete
 * methods that the cases call. GetNewFileName picks default names that do not clash with the items
 * now shown.
 */
#region Using Directives

using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.IO;
using System.Drawing;
using MobileCloud;
using ControlExs;
using ControlExs.ControlExs.Controls.ListViewEx;
using ControlExs.ControlExs.Controls.MessageBox;
using MobileCloud.Dialog;
using MobileCloud.Model;
using MobileCloud.EnterpriseLibrary;

#endregion

namespace MobileCloud
{
    public partial class FileViewModel : INetCallback, ISyncFileCallback, IActionCallback, IDialogCallback, IMsgboxCallback
    {
        #region properties

        private string selectIds = "";//含被选中的id的列表id1,id2,...,idn
        private ListView fileListView;//对应viewpanel上的fileListView
        private string currentParentId = "";//当前父id
        private long canUseSpace;//剩余空间
        private UserInfo userInfo;

        #region 保存选中的资源列表备份时用
        /// <summary>
        /// Public get/set pair used to back up the selected resource list; nothing in this code
        /// fills or reads it.
        /// </summary>
        private List<object> selectedItemData;
        public List<object> SelectedItemData
        {
            get { return selectedItemData; }
            set { selectedItemData = value; }
        }
        #endregion

        public ListView FileListView
        {
            get { return fileListView; }
            set { fileListView = value; }
        }

        #region Size

        public string UserSize
        {
            get;
            set;
        }

        public string TotalSize
        {
            get;
            set;
        }

        #endregion

        #region File

        public string folderFilepath = "";//切换父目录回显选择的目录
        private List<NorsarelFileInfo> fileInfoList = new List<NorsarelFileInfo>();
        /// <summary>
        /// Reassigned from GetSeleteFileInfoList just before OpenFile and DownlaodFile are called,
        /// so it holds the selection as it was when the action started.
        /// </summary>
        private List<NorsarelFileInfo> selectfileInfoList = new List<NorsarelFileInfo>();//资源选中列表
        //获得文件列表的排序方式
        public string sortType = "fileName";
        public string sortOrder = "ASC";

        public NorsarelFileInfo PreParentFile
        {
            get { return preParentFile; }
            set { preParentFile = value; }
        }
        private NorsarelFileInfo preParentFile;

        public NorsarelFileInfo CurrentParentFile
        {
            get { return currentParentFile; }
            set { currentParentFile = value; }
        }
        private NorsarelFileInfo currentParentFile;


        private PathStack pathFileStack = new PathStack();//文件路径栈
        /// <summary>
        /// Backed by pathStack, which the constructor creates. It is therefore non-null after
        /// construction unless a caller assigns null.
        /// </summary>
        internal PathStack PathStack
        {
            get { return pathStack; }
            set { pathStack = value; }
        }
        private PathStack pathStack;

        internal PathStack PathNameStack
        {
            get { return pathNameStack; }
            set { pathNameStack = value; }
        }
        private PathStack pathNameStack;

        //判断文件是否共享需求
        private string fftRelationId = string.Empty;
        private string fftOutlinkId = string.Empty;
        private string fftLinkType = string.Empty;

        private string newFolderId = null;
        #endregion

        #region Sync/Backup

        private List<SyncFoldUnit> syncFoldUnitList = new List<SyncFoldUnit>();

        private bool isBackupStarting;

        /// <summary>
        /// 备份根目录
        /// </summary>
        public static string BackupRoot
        {
            get { return FileViewModel.backupRoot; }
            set { FileViewModel.backupRoot = value; }
        }

        #endregion

        private List<string> setSelectItemIds = new List<string>();//每次刷新列表前保存要选中的ids

        private string passwd = "";
        private string editFileId = "";

        private string deleteUserNames;
        private string startDate;
        private string endDate;

        //标记变量防止写入不同步
        private bool isLockUpdate = false;
        private bool isNeedUpdate = false;
        private bool isOpen = false;//双击打开目录或文件时使用
        private WorkSpaceEnum ws; //获得页面跳转参数便于预览或打开后所在工作空间回显
        private List<FileLabel> fileLabelList = new List<FileLabel>();//标签列表
        private NorsarelFileInfo folderBrowserDialogThreadHandle_SingleFile;

        public bool updateFlag;//是否有文件被修改标记
        #region 视频播放器变量
        private PlayerDialog playerDialog;
        #endregion

        #endregion

        #region method

        #region common method

        /// <summary>
        /// The list view passed here is the one every action reads its selection from and clears.
        /// Both path stacks start empty.
        /// </summary>
        public FileViewModel(ListView fileListView, UserInfo userInfo)
        {
            this.fileListView = fileListView;
            this.userInfo = userInfo;
            pathStack = new PathStack();
            pathNameStack = new PathStack();
        }

        // 设置图片列表
        public void SetImageList()
        {
            // Details view draws its icons from SmallImageList and the icon views from
            // LargeImageList, so only the list the current view uses is assigned. If View changes
            // afterwards, this must be called again.
            if (fileListView.View == View.Details)
            {
                fileListView.SmallImageList = Program.UI.MainForm.SmallImageList;
            }
            else
            {
                fileListView.LargeImageList = Program.UI.MainForm.FileImageList;
            }
        }

        #endregion

        #region Action Handle methods
        /// <summary>
        /// Dispatches one UI action by its MsgType code. param depends on the action and is cast
        /// without type checks, so each caller must pass the shape its case expects: a
        /// NorsarelFileInfo and a boxed int for FILE_OPEN_FOLDER, or a string[] for the plugin
        /// upload cases. Codes not listed fall through the switch with no effect.
        /// </summary>
        public void DoActionAboutFile(int actionType, params object[] param)
        {
            switch (actionType)
            {
                // Clears the list, then asks again for the current parent's children sorted by
                // file name ascending. The list stays empty until the reply arrives.
                case MsgType.UI_REFRESH:
                    fileListView.Clear();
                    RequestFileInfoList(currentParentId, "fileName", "asc", false);
                    break;
                case MsgType.UI_DO_REFRESH:
                    UpdateFileListView();
                    break;
                // param[0] is turned into a string with ToString, so it must not be null.
                case MsgType.CLIPBOARD_COPY:
                    fileListView.Clear();
                    RequestCopyFile(param[0].ToString());
                    break;
                case MsgType.REFRESH:
                    fileListView.Clear();
                    RefreshSharefile(currentParentFile);
                    break;
                case MsgType.UPLOAD_FILE:
                    // currentParentFile must be set here. If the folder needs an upload password,
                    // the upload waits: the InputDialog reports back through this object's dialog
                    // callback with DialogType.UploadSharePass. Otherwise UploadFile runs at once
                    // with an empty string.
                    if (currentParentFile.UploadPassWdType == true)
                    {
                        InputDialog uploadPwdDig = new InputDialog()
                        {
                            Text = "请输入密码",
                            DlgCallback = this,
                            DialogType = DialogType.UploadSharePass
                        };
                        uploadPwdDig.ShowOnScreenCenter(Program.UI.MainForm);
                    }
                    else
                    {
                        UploadFile("");
                    }
                    break;
                case MsgType.FILE_OPEN_DIRECT:
                    if (SelectedOnlyOneFile("请选择一个文件!"))
                    {
                        // FTT items go to ReceiveFileTurnToSrc. NoFTT items open Explorer on the
                        // folder that holds their local Path, but only if that file exists, so a
                        // missing local copy does nothing. Any other ReceiveType is ignored.
                        NorsarelFileInfo fileEx = fileListView.SelectedItems[0].Tag as NorsarelFileInfo;
                        // 如果是FTT转发过来的资源, 输出
                        if (fileEx.ReceiveType == FileReceiveType.FTT)
                        {
                            //FTT转发的资源只有一个,而且保存在filelist的第一个内部
                            ReceiveFileTurnToSrc(fileListView.SelectedItems[0].Tag as NorsarelFileInfo);
                        }
                        else if (fileEx.ReceiveType == FileReceiveType.NoFTT)
                        {
                            //如果选择的不是下载文件夹下的文件/文件夹，就让文件定位到其下载路径
                            if (System.IO.File.Exists(fileEx.Path))
                            {
                                Process.Start("Explorer.exe", System.IO.Path.GetDirectoryName(fileEx.Path));
                            }
                        }
                    }
                    break;
                case MsgType.FILE_OPEN_FOLDER:
                    {
                        // param[0] must be a NorsarelFileInfo and param[1] a boxed int for the
                        // double-click flag; unboxing any other type throws.
                        NorsarelFileInfo fileInfoEx = param[0] as NorsarelFileInfo;
                        if (fileInfoEx.FileName != null)
                        {
                            //-------------------------------------------------------
                            // 打开备份文件夹的时候, 需要判断备份文件夹是否正在备份,
                            // 如果是正在备份, 那么不能打开
                            if (fileInfoEx.ObjType == FileObjectType.BackupFileView)
                            {
                                SyncFoldUnit unit = GetSyncFoldUnit(fileInfoEx.Tag as SyncFoldInfo);
                                if (unit != null && unit.IsRunning())
                                {
                                    return;
                                }
                            }
                            //-------------------------------------------------------
                            int isDoubleClick = (int)param[1];
                            int openType = actionType == MsgType.FILE_OPEN ? OpenType.TypeOnlyOpen : actionType == MsgType.FILE_COMMON_OPEN ? OpenType.TypeOnlyOpenDown : OpenType.TypeEditLocalFile;
                            OpenFolder(fileInfoEx, isDoubleClick, openType);
                        }
                        else
                        {
                            // An item with no FileName still goes to OpenFolder, but with null in
                            // place of the item and the plain open mode.
                            int isDoubleClick = (int)param[1];
                            OpenFolder(null, isDoubleClick, OpenType.TypeOnlyOpen);
                        }
                    }
                    break;
                case MsgType.FILE_OPEN:
                case MsgType.FILE_COMMON_OPEN:
                case MsgType.FILE_EDIT_LOCAL:
                    if (SelectedOnlyOneFile("请选择一个文件!"))
                    {
                        NorsarelFileInfo fileInfoEx = fileListView.SelectedItems[0].Tag as NorsarelFileInfo;
                        if (fileInfoEx == null)
                        {
                            return;
                        }
                        // At the backup root, where currentParentId is empty, the backup menu's
                        // BackupUnit is set to the selected backup folder's sync unit, or to null
                        // for other items, so later backup menu commands act on this selection.
                        if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.MY_BACKUP && String.IsNullOrEmpty(currentParentId))
                        {
                            if (fileInfoEx.ObjType == FileObjectType.BackupFileView)
                            {//记录选中的备份文件key便于获得备份文件夹最新内容后找到刷新列表
                                // 保存备份文件夹的备份类
                                SyncFoldUnit unit = GetSyncFoldUnit(fileInfoEx.Tag as SyncFoldInfo);
                                Program.UI.MainForm.MainMenubar.MenuBackup.BackupUnit = unit;
                            }
                            else
                            {
                                Program.UI.MainForm.MainMenubar.MenuBackup.BackupUnit = null;
                            }
                        }
                        if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.ENTERPRISE_LIB_FILE_LIST)
                        {
                            // The library id comes from CurrentParentFile.Tag through ToString, so
                            // inside a library the parent's Tag must be set. Files with neither
                            // read nor write permission are refused; folders still open.
                            string _currentEpLibId = Program.MainController.FileViewModel.CurrentParentFile.Tag.ToString();
                            var _readPermission = MenuEpLibFile.GetPermission(_currentEpLibId, PermissonIndex.PermissonRead);
                            var _writePermission = MenuEpLibFile.GetPermission(_currentEpLibId, PermissonIndex.PermissonWrite);
                            // 如果该文件夹，没有读权限并且没有写权限，读区提示消息
                            if (fileInfoEx.IsFile() && (!_readPermission) && (!_writePermission))
                            {
                                Util.ShowMessageBox("抱歉，您没有打开此文件的权限", MyMessageBoxIcon.Warning);
                                return;
                            }
                            // 如果是只读状态，直接定义为编辑模式为只读模式
                            if (!_writePermission)
                            {
                                actionType = MsgType.FILE_COMMON_OPEN;
                            }
                        }else
                        if (Program.FileEditedLocally)
                        {//用户在中心设置中设置了是否允许本地编辑
                            // The Program.FileEditedLocally branch is reached only outside the
                            // enterprise library. Like the branch above, it changes only
                            // actionType.
                            if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.MYRECEIVE_FILE ||
                                Program.MainController.CurrentWorkspace == WorkSpaceEnum.MYRECEIVE_FILE_LIST ||
                                Program.MainController.CurrentWorkspace == WorkSpaceEnum.TRANSFER_FFT)
                            {//对方发来的文件再操作时在对方设备上进行操作
                                actionType = MsgType.FILE_COMMON_OPEN;
                            }
                        }

                        // FILE_OPEN maps to TypeOnlyOpen, FILE_COMMON_OPEN to TypeOnlyOpenDown,
                        // and anything else, here FILE_EDIT_LOCAL, to TypeEditLocalFile. For
                        // example, FILE_EDIT_LOCAL in MYRECEIVE_FILE with local editing enabled
                        // becomes FILE_COMMON_OPEN and opens as TypeOnlyOpenDown.
                        int openType = actionType == MsgType.FILE_OPEN ? OpenType.TypeOnlyOpen : actionType == MsgType.FILE_COMMON_OPEN ? OpenType.TypeOnlyOpenDown : OpenType.TypeEditLocalFile;
                        selectfileInfoList = GetSeleteFileInfoList();
                        OpenFile(fileInfoEx, fileInfoEx.IsFold(), openType);// 打开文件
                    }
                    break;
                case MsgType.FILE_DOWNLOAD:
                    // The whole selection goes to the save dialog. The chosen target comes back
                    // through the dialog callback as DialogType.Save.
                    if (SelectedSomeFiles("请选择文件!"))
                    {
                        // 下载到默认目录
                        new FileSaveDialog(GetSeleteFileInfoList(), DlgType.Download) { DlgCallback = this, DialogType = DialogType.Save }.ShowOnScreenCenter(Program.UI.MainForm);
                    }
                    break;
                case MsgType.FILE_SAVEAS:
                    if (SelectedOnlyOneFile("请选择一个文件!"))
                    {
                        NorsarelFileInfo fileInfoEx = fileListView.SelectedItems[0].Tag as NorsarelFileInfo;
                        // Save-as works on exactly one item; its result returns through the dialog
                        // callback as DialogType.SaveAs.
                        new FileSaveDialog(fileInfoEx) { DlgCallback = this, DialogType = DialogType.SaveAs }.ShowOnScreenCenter(Program.UI.MainForm);
                    }
                    break;
                case MsgType.FILE_SAVE_NEW_FOLDER:
                    if (SelectedOnlyOneFile("请选择一个文件!"))
                    {
                        // 存为新文件夹: the server copies the received folder, with its files, into the user's 工作云盘 as a
                        // new folder (as the chat's save does); the list is then shown again.
                        NorsarelFileInfo fileInfoEx = fileListView.SelectedItems[0].Tag as NorsarelFileInfo;
                        // The selected item's Id is sent as fftRelationId, and Util.GetUserMustIds
                        // appends the user identifiers. The reply arrives through this object's
                        // net callback under ECM_PERSONALCENTER_MYFILES_NEWFOLDER.
                        new NetRequestTask(NetRequestTask.ECM_PERSONALCENTER_MYFILES_NEWFOLDER, this).Execute(Program.UI.BasicUrl
                            + "/FFTShare/receiveFileForUser?fftRelationId=" + fileInfoEx.Id + "&isDownLoad=false&toId=&ownerType=0" + Util.GetUserMustIds(userInfo));
                    }
                    break;
                case MsgType.FILE_FWD:
                    if (SelectedOnlyOneFile("请选择一个文件!"))
                    {
                        NorsarelFileInfo fileInfoEx = fileListView.SelectedItems[0].Tag as NorsarelFileInfo;
                        // fileState is 0 when no local copy is known, 1 when a NoFTT folder or
                        // file exists at its Path, and 2 for FTT items. Items whose ReceiveType is
                        // null or empty stay at 0.
                        int fileState = 0;
                        if (!string.IsNullOrEmpty(fileInfoEx.ReceiveType))
                        {
                            // 只处理收到的文件 - from (WorkSpaceEnum.MYRECEIVE_FILE_LIST)
                            if (fileInfoEx.ReceiveType == FileReceiveType.NoFTT)
                            {
                                // 如果收到的文件已经保存到本地
                                if (fileInfoEx.IsFold())
                                {
                                    fileState = Directory.Exists(fileInfoEx.Path) ? 1 : 0;
                                }
                                else if (fileInfoEx.IsFile())
                                {
                                    fileState = File.Exists(fileInfoEx.Path) ? 1 : 0;
                                }
                            }
                            else if (fileInfoEx.ReceiveType == FileReceiveType.FTT)
                            {
                                // 如果是FTT转发的文件
                                fileState = 2;
                            }
                        }

                        // The transfer workspace forwards the selection whatever fileState is. In
                        // MYRECEIVE_FILE, a state equal to CommonFileStat.File_Saved forwards the
                        // local file by path and size, and any other nonzero state forwards by
                        // target ids. Every other case, including state 0 in MYRECEIVE_FILE and
                        // any state in another workspace, shows the save-first warning.
                        if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.TRANSFER_FFT)
                        {
                            new SendFFTFileDlg(GetSelectFileIds(), SendFFTType.FORWARD_LIST_FILE, false, GetUploadFlag()) { DlgCallback = this, DialogType = DialogType.SendFFT, StartPosition = FormStartPosition.CenterScreen }.ShowDialog(Program.UI.MainForm);
                        }
                        else if (fileState != 0 && Program.MainController.CurrentWorkspace == WorkSpaceEnum.MYRECEIVE_FILE)
                        {
                            if (fileState == CommonFileStat.File_Saved)
                            {//本地另存文件
                                new SendFFTFileDlg(fileInfoEx.Path, fileInfoEx.FileSize.ToString(), SendFFTType.FORWARD_LOCAL_FILE) { DlgCallback = this, DialogType = DialogType.SendFFT, StartPosition = FormStartPosition.CenterScreen }.ShowDialog(Program.UI.MainForm);
                            }
                            else
                            {
                                new SendFFTFileDlg(GetSelectTargetIds(), SendFFTType.FORWARD_LIST_FILE, false, GetUploadFlag()) { DlgCallback = this, DialogType = DialogType.SendFFT, StartPosition = FormStartPosition.CenterScreen }.ShowDialog(Program.UI.MainForm);
                            }
                        }
                        else
                        {
                            Util.ShowMessageBox("未另存的文件不能转发，请先另存!", MyMessageBoxIcon.Warning, Program.UI.MainForm);
                        }
                    }
                    break;
                // Resets the image list for the current view and clears the view before asking for
                // the root listing. FILE_REFRESH_ALL runs the same steps, and the two label cases
                // below are likewise identical.
                case MsgType.FILE_REFRESH_ROOT:// 刷新根目录
                    SetImageList();
                    ClearView();
                    RequestFileInfoList("", "fileName", "asc", false);
                    break;
                case MsgType.UI_SET_ROOT_VIEW:
                    // Resets the view to an empty root without sending any request.
                    SetImageList();
                    ClearView();
                    // 不刷新
                    break;
                case MsgType.UI_SET_LABEL_ROOT_VIEW:
                    SetImageList();
                    ClearView();
                    RequestLabeFilelList("", sortType, "ASC");
                    break;
                case MsgType.FILE_REFRESH_ALL:
                    SetImageList();
                    ClearView();
                    RequestFileInfoList("", "fileName", "asc", false);
                    break;
                case MsgType.FILE_REFRESH_ALL_LABEL:
                    SetImageList();
                    ClearView();
                    RequestLabeFilelList("", sortType, "ASC");
                    break;
                case MsgType.SELECT_UPLOAD_FILE:
                    UploadFile("");
                    break;
                case MsgType.SELECT_UPLOAD_FOLDER:
                    UploadFold();
                    break;
                case MsgType.SELECT_UPLOAD_FILES_FROM_PLUGIN:
                    // The whole params array is cast to string[]. This holds when the caller
                    // passes one string[] argument, because C# then uses that array itself as
                    // params. Passing the paths one by one builds an object[], and the cast
                    // throws.
                    string[] fileAndFolders = (string[])param;
                    DoUploadFiles(fileAndFolders);
                    break;
                case MsgType.SELECT_UPLOAD_FILES_NO_INCLUDE_FOLDERS:
                    {
                        string[] fileAndFolders2 = (string[])param;
                        DoUploadFiles(fileAndFolders2);
                    }
                    break;
                case MsgType.FILE_DOWNLOAD_MULTI:
                case MsgType.DOWNLOAD_FILES:
                    if (SelectedSomeFiles("请选择文件!"))
                    {
                        // Only the first selected item is handed to DownlaodFile. The full
                        // selection is captured in selectfileInfoList first.
                        NorsarelFileInfo downFileInfo = fileListView.SelectedItems[0].Tag as NorsarelFileInfo;
                        selectfileInfoList = GetSeleteFileInfoList();
                        DownlaodFile(downFileInfo, false, Program.MainController.CurrentWorkspace, OpenType.TypeOnlyOpen);
                    }
                    break;
                case MsgType.UPLOAD_FILES:
                    if (SelectedSomeFiles("请选择文件!"))
                    {
                        // The whole param array goes to DragDownLoad unchanged.
                        DragDownLoad(Program.MainController.CurrentWorkspace, param);
                    }
                    break;
                case MsgType.CLIPBOARD_CTRLV:
                    // The paste is queued onto the main form's thread. When it runs, it checks
                    // again that the main form is still valid, because the form may close before
                    // then. The workspace is read at that moment, not when the action arrived.
                    Util.SyncBeginInvoke(Program.UI.MainForm, new MethodInvoker(() =>
                    {
                        if (!Program.IsValidMainForm())
                        {
                            return;
                        }
                        PasteDownLoad(Program.MainController.CurrentWorkspace, param);
                    }));
                    break;
                case MsgType.FILE_RENAME:
                    if (SelectedOnlyOneFile("请选择一个文件!"))
                    {
                        NorsarelFileInfo linkFile = fileListView.SelectedItems[0].Tag as NorsarelFileInfo;

                        InputDialog renameDlg = new InputDialog
                        {
                            Text = "请输入文件名",
                            DlgCallback = this,
                            DialogType = DialogType.RenameFile
                        };
                        // 重命名激发的输入对话框，文件名选中不包含文件后缀
                        int indexDot = linkFile.FileName.LastIndexOf(".");
                        // 如果没有找到点
                        if (indexDot == -1)
                        {
                            renameDlg.SetDefaultText(linkFile.FileName, 0, linkFile.FileName.Length);
                        }
                        else
                        {
                            // 有点号的
                            renameDlg.SetDefaultText(linkFile.FileName.Substring(0, indexDot), 0, indexDot);
                        }
                        renameDlg.SetTags(actionType, indexDot, linkFile);
                        renameDlg.ShowOnScreenCenter(Program.UI.MainForm);
                    }
                    break;
                case MsgType.FILE_DELETE:
                    if (SelectedSomeFiles("请选择文件!"))
                    {
                        // Any param routes to SaveBoxDeleteFile without asking. Otherwise the user
                        // confirms, and selectIds is filled from the selection before DeleteFile
                        // runs.
                        if (param != null && param.Length > 0)
                        {
                            SaveBoxDeleteFile();
                        }
                        else
                        {
                            if (MyMessageBox.Show(null, "确定要删除选中的文件吗？", "删除提示", MyMessageBoxIcon.Question, MyMessageBoxButtons.OKCancel) == DialogResult.OK)
                            {
                                selectIds = GetSelectFileIds();
                                DeleteFile();
                            }
                        }
                    }
                    break;
                case MsgType.FILE_DELETE_NOTIP:
                    // There is no selection check and selectIds is not refilled, so DeleteFile
                    // acts on whatever selectIds already holds; a caller must set it first.
                    if (param != null && param.Length > 0)
                    {
                        SaveBoxDeleteFile();
                    }
                    else
                    {
                        DeleteFile();
                    }
                    break;
                case MsgType.FILE_NEW_FOLDER:
                    string newFileName = "";
                    // A fixed default name is used here rather than GetNewFileName, with its first
                    // five characters, the whole name, preselected. param[0] is parsed through
                    // ToString and int.Parse, so it must be numeric.
                    newFileName = "新建文件夹";
                    InputDialog newFolderDlg = new InputDialog();
                    newFolderDlg.Text = "请输入文件名称";
                    newFolderDlg.SetDefaultText(newFileName, 0, 5);
                    newFolderDlg.DlgCallback = this;
                    newFolderDlg.DialogType = DialogType.CreateFolder;
                    newFolderDlg.SetTags(int.Parse(param[0].ToString()));
                    newFolderDlg.ShowOnScreenCenter(Program.UI.MainForm);
                    break;
                case MsgType.FILE_NEW_OFFICE:
                    // param[0] must be a boxed int from 0 to 4, as in GetNewFileName. For files
                    // the last four characters, the dot and extension, are hidden, so
                    // 新建Word文档(1).doc shows as 新建Word文档(1). A folder (type 4) shows its full name.
                    int officeType = (int)param[0];
                    newFileName = GetNewFileName(officeType);
                    InputDialog newFileDlg = new InputDialog();
                    newFileDlg.Text = "请输入文件名称";
                    if (officeType == 4)
                    {
                        newFileDlg.SetDefaultText(newFileName, 0, newFileName.Length);
                    }
                    else
                    {
                        newFileDlg.SetDefaultText(newFileName.Substring(0, newFileName.Length - 4), 0, newFileName.Length - 4);
                    }
                    newFileDlg.DlgCallback = this;
                    newFileDlg.DialogType = DialogType.CreateFile;
                    newFileDlg.SetTags(officeType, newFileName, actionType);
                    newFileDlg.ShowOnScreenCenter(Program.UI.MainForm);
                    break;
                case MsgType.FILE_SHARE_BY_LAN:
                    if (SelectedSomeFiles("请选择文件!"))
                    {
                        NorsarelFileInfo fileInfoEx = fileListView.SelectedItems[0].Tag as NorsarelFileInfo;
                        // The FTP dialog is set up by whether the first selected item is a file,
                        // even when several items are selected.
                        var dlg = new ftpSetDialog(true);
                        dlg.SetFtpType(fileInfoEx.IsFile());
                        dlg.DlgCallback = this;
                        dlg.DialogType = DialogType.LanShare;
                        dlg.SetTags(MsgType.FILE_SHARE_BY_LAN);
                        dlg.ShowOnScreenCenter(Program.UI.MainForm);
                    }
                    break;
                case MsgType.COPY_TO_APP_DIR:
                    // Each file-select action opens only when no window titled 选择文件 is already
                    // open, so repeated triggers do not stack dialogs. The image-copy and video
                    // variants are centred with null in place of the main form.
                    if (!Util.WindowExists("选择文件"))
                    {
                        new fileSelectDialog(actionType) { DlgCallback = this, DialogType = DialogType.CopyToAppDir }.ShowOnScreenCenter(Program.UI.MainForm);
                    }
                    break;
                case MsgType.COPY_IMAGE_TO_APP_DIR:
                    if (!Util.WindowExists("选择文件"))
                    {
                        new fileSelectDialog(actionType) { DlgCallback = this, DialogType = DialogType.CopyImageToAppDir }.ShowOnScreenCenter(null);
                    }
                    break;
                case MsgType.OPEN_PICTURE_PREVIEW:
                    if (!Util.WindowExists("选择文件"))
                    {
                        new fileSelectDialog(actionType) { DlgCallback = this, DialogType = DialogType.OpenPicturePreview }.ShowOnScreenCenter(Program.UI.MainForm);
                    }
                    break;
                case MsgType.OPEN_VIDEO_PLAYER:
                    if (!Util.WindowExists("选择文件"))
                    {
                        new fileSelectDialog(actionType) { DlgCallback = this, DialogType = DialogType.OpenVideoPlayer }.ShowOnScreenCenter(null);
                    }
                    break;
                case MsgType.FILE_SHARE_BY_CLOUD:
                    if (SelectedSomeFiles("请选择文件!"))
                    {
                        // The simplified-version flag picks the share dialog. Both dialogs get the
                        // ids of all selected items and report back as DialogType.ShareLink.
                        if (Program.ISSIMVERSION)
                        {
                            new SimpleShareLinkDialog(GetSelectFileIds()) { DlgCallback = this, DialogType = DialogType.ShareLink }.ShowOnScreenCenter(Program.UI.MainForm);
                        }
                        else
                        {
                            new ShareLinkDialog(GetSelectFileIds(), CommonData.GENERATE_SHARE_URL_INFO, GetUploadFlag(), true) { DlgCallback = this, DialogType = DialogType.ShareLink }.ShowOnScreenCenter(Program.UI.MainForm);
                        }

                    }
                    break;
                case MsgType.FILE_TO_SAFE:
                    if (SelectedSomeFiles("请选择文件!"))
                    {
                        // selectIds is refilled from the current selection so that FileTurnToSafe
                        // sees this selection.
                        selectIds = GetSelectFileIds();
                        FileTurnToSafe();
                    }
                    break;
                case MsgType.FILE_COPY:
                case MsgType.FILE_MOVE:
                case MsgType.FILE_COPY_TO:
                case MsgType.FILE_MOVE_TO:
                    if (SelectedSomeFiles("请选择文件!"))
                    {
                        // The four copy and move codes pass straight through, and MoveOrCopyFile
                        // tells them apart by actionType.
                        MoveOrCopyFile(actionType);
                    }
                    break;
                case MsgType.FILE_SHARE_USER:
                    if (SelectedOnlyOneFile("请选择一个文件!"))
                    {
                        List<NorsarelFileInfo> selectFileInfoList = GetSeleteFileInfoList();
                        // Only a selected folder opens the share dialog; a single selected file
                        // does nothing.
                        if (selectFileInfoList[0].IsFold())
                        {
                            new AddShareDialog(GetSelectFileIds()) { DialogType = DialogType.ShareUser, DlgCallback = this }.ShowOnScreenCenter(Program.UI.MainForm);
                        }
                    }
                    break;
                case MsgType.OPEN_HISTORY_VERSION_DIALOG:
                    if (SelectedOnlyOneFile("请选择一个文件!"))
                    {
                        NorsarelFileInfo fileInfoEx = fileListView.SelectedItems[0].Tag as NorsarelFileInfo;
                        // Only items with FileType 1 are accepted. A null Tag or any other type
                        // gets the 请选择文件 warning and the action stops.
                        if (fileInfoEx == null || fileInfoEx.FileType != 1)
                        {
                            Util.ShowMessageBox("请选择文件", MyMessageBoxIcon.Warning, Program.UI.MainForm);
                            return;
                        }
                        HistoryVersionDialog dlg = new HistoryVersionDialog(fileInfoEx, Program.MainController.CurrentWorkspace);
                        dlg.ShowOnScreenCenter(Program.UI.MainForm);
                    }
                    break;
                case MsgType.QRCODE_NEW_WINDOW:
                    if (SelectedOnlyOneFile("请选择一个文件!"))
                    {
                        // The workspace is switched to QRCODE only after the selection is validated,
                        // and the previous workspace is restored when the QR code window closes.
                        NorsarelFileInfo fileInfoEx = fileListView.SelectedItems[0].Tag as NorsarelFileInfo;
                        if (fileInfoEx == null || fileInfoEx.FileType != 1)
                        {
                            Util.ShowMessageBox("请选择文件", MyMessageBoxIcon.Warning, Program.UI.MainForm);
                            return;
                        }
                        WorkSpaceEnum previousWorkspace = Program.MainController.CurrentWorkspace;
                        Program.MainController.CurrentWorkspace = WorkSpaceEnum.QRCODE;
                        QrcodeForm dlg = new QrcodeForm(fileInfoEx, userInfo);
                        // The handler restores the earlier workspace only if it is still QRCODE,
                        // so a workspace switch made while the window was open is kept.
                        dlg.FormClosed += (s, e) =>
                        {
                            if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.QRCODE)
                            {
                                Program.MainController.CurrentWorkspace = previousWorkspace;
                            }
                        };
                        dlg.ShowOnScreenCenter(Program.UI.MainForm);
                    }
                    break;
                case MsgType.FILE_SEND_INFO:
                    if (SelectedOnlyOneFile("请选择一个文件!"))
                    {
                        NorsarelFileInfo fileInfoEx = fileListView.SelectedItems[0].Tag as NorsarelFileInfo;
                        // Only the selected item's Id is passed; the dialog loads the rest itself.
                        SendInfoDialog sendInfoDlg = new SendInfoDialog(fileInfoEx.Id);
                        sendInfoDlg.ShowOnScreenCenter(Program.UI.MainForm);
                    }
                    break;
                case MsgType.OPEN_FOLDER_BY_ID:
                    ClearView();
                    if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE)
                    {
                        // In the share-center workspace, param[0] must be a NorsarelFileInfo;
                        // everywhere else it must be a string id, so the two casts depend on the
                        // workspace.
                        GetTroucFileShare((NorsarelFileInfo)param[0], "fileName", "asc");
                    }
                    else
                    {
                        // Outside the share center the id is sent with true as the last argument,
                        // unlike the plain refresh cases, which pass false.
                        RequestFileInfoList((string)param[0], "fileName", "asc", true);
                    }
                    break;
                case MsgType.UI_UPDATE_VIEW:
                    UpdateView();
                    break;
            }
        }

        #region esponseAction

        // 获得新建office文档的文档名称序号
        public string GetNewFileName(int fileType)
        {
            // Builds a base name for fileType 0 (Word), 1 (ppt), 2 (Excel), 3 (text) or 4
            // (folder). It then appends (1), (2) and so on until the name matches no trimmed item
            // name in the list. For example, with 新建文本文档.txt and 新建文本文档(1).txt shown, type 3 gives
            // 新建文本文档(2).txt. The comparison is exact and case-sensitive.
            string newFileName = "";
            string filePreName = "";
            if (fileType == 4)
            {//文件夹
                newFileName = "新建文件夹";
                filePreName = "新建文件夹";
            }
            else
            {//文件
                filePreName = "新建文件";
                if (fileType == 0)
                {//Word
                    filePreName = "新建Word文档";
                    newFileName = "新建Word文档.doc";
                }
                else if (fileType == 2)
                {//Excel
                    filePreName = "新建Excel工作表";
                    newFileName = "新建Excel工作表.xls";
                }
                else if (fileType == 1)
                {//ppt
                    filePreName = "新建演示文稿";
                    newFileName = "新建演示文稿.ppt";
                }
                else if (fileType == 3)
                {//记事本
                    filePreName = "新建文本文档";
                    newFileName = "新建文本文档.txt";
                }
            }

            List<string> nameList = new List<string>();
            for (int itemNum = 0; itemNum < fileListView.Items.Count; itemNum++)
            {
                // Every item's Tag must be a NorsarelFileInfo with a non-null FileName, or the
                // lookup throws.
                NorsarelFileInfo tempInfo = fileListView.Items[itemNum].Tag as NorsarelFileInfo;
                // Every item's Tag must be a NorsarelFileInfo with a non-null FileName, or the
                // lookup throws.
                nameList.Add(tempInfo.FileName.Trim());
            }

            int fileIndex = 1;
            // fileIndex starts at 1 and rises by one each pass, so the first clash tries (1). Only
            // names now in the list view count, not server-side names elsewhere.
            while (nameList.Contains(newFileName))
            {
                if (fileType == 4)
                {//文件夹
                    newFileName = filePreName + "(" + fileIndex + ")";
                }
                else if (fileType == 0)
                {//文件
                    newFileName = filePreName + "(" + fileIndex + ").doc";
                }
                else if (fileType == 2)
                {//文件
                    newFileName = filePreName + "(" + fileIndex + ").xls";
                }
                else if (fileType == 1)
                {//文件
                    newFileName = filePreName + "(" + fileIndex + ").ppt";
                }
                else if (fileType == 3)
                {//文件
                    newFileName = filePreName + "(" + fileIndex + ").txt";
                }
                fileIndex = fileIndex + 1;
            }

            return newFileName;
        }
        #endregion

        #endregion

        #endregion

        #region Share action handle methods

        /// <summary>
        /// Dispatches share-related actions by MsgType code, in the same way as DoActionAboutFile.
        /// Most cases need exactly one selected item and hand it to a share request or an
        /// AddUserDlg whose result returns through the dialog callback.
        /// </summary>
        public void DoActionAboutShare(int actionType, params object[] param)
        {
            switch (actionType)
            {
                case MsgType.FILE_SHARE_ROOT:
                    // Only LargeImageList is set, so the share root is meant for the icon views.
                    // With ISVERSION2 the status panel is also asked to fetch shares again with
                    // argument 100, as a delayed second request.
                    fileListView.LargeImageList = Program.UI.MainForm.FileImageList;
                    RequestAllFileShare();

                    if (Program.ISVERSION2)
                    {// 延时请求，解决共享项消失问题
                        Program.UI.MainForm.StatusPanel.RequestAllFileShare(100);
                    }

                    break;
                case MsgType.SHARE_FILE_DELETE:
                    if (SelectedOnlyOneFile("请选择一个文件!"))
                    {
                        if (MyMessageBox.Show(null, "确定要删除选中的1项同步文件夹？删除后不可恢复,请谨慎操作!", "删除共享", MyMessageBoxIcon.Question, MyMessageBoxButtons.OKCancel) == DialogResult.OK)
                        {
                            // The confirmation allows exactly one item, and DeleteFileShare
                            // receives it as a one-element list.
                            DeleteFileShare(GetSeleteFileInfoList());
                        }
                    }
                    break;
                case MsgType.FILE_SHARE_CLOSE:
                    if (SelectedOnlyOneFile("请选择一个文件!"))
                    {
                        if (MyMessageBox.Show(null, "确定要关闭已共享资源?共享关闭后,共享成员将收不到该资源", "关闭共享", MyMessageBoxIcon.Question, MyMessageBoxButtons.OKCancel) == DialogResult.OK)
                        {
                            CloseFileShare(fileListView.SelectedItems[0].Tag as NorsarelFileInfo);
                        }
                    }
                    break;
                case MsgType.FILE_SHARE_OPEN:
                    if (SelectedOnlyOneFile("请选择一个文件!"))
                    {
                        OpenFileShare(fileListView.SelectedItems[0].Tag as NorsarelFileInfo);
                    }
                    break;
                case MsgType.FILE_ADD_USER:
                case MsgType.FILE_ADD_USERS:
                    // Callers that pass any param must already have an item selected, because
                    // SelectedItems[0] is read without the selection check.
                    if (param != null && param.Length > 0)
                    {
                        new AddUserDlg(fileListView.SelectedItems[0].Tag as NorsarelFileInfo) { StartPosition = FormStartPosition.CenterScreen, DlgCallback = this, DialogType = DialogType.ShareAddUser }.ShowDialog(Program.UI.MainForm);
                    }
                    else if (SelectedOnlyOneFile("请选择一个文件!"))
                    {
                        new AddUserDlg(fileListView.SelectedItems[0].Tag as NorsarelFileInfo) { StartPosition = FormStartPosition.CenterScreen, DlgCallback = this, DialogType = DialogType.ShareAddUser }.ShowDialog(Program.UI.MainForm);
                    }
                    break;
                case MsgType.SHARE_LINK://获得文件链接信息
                    if (SelectedOnlyOneFile("请选择一个文件夹进行权限设置"))
                    {
                        NorsarelFileInfo fileInfo = fileListView.SelectedItems[0].Tag as NorsarelFileInfo;
                        // Despite the code's name, this opens the user and permission dialog for a
                        // single folder. A selected file gets a warning instead.
                        if (!fileInfo.IsFold())
                        {
                            Util.ShowMessageBox("请选择一个文件夹进行权限设置", MyMessageBoxIcon.Warning, Program.UI.MainForm);
                            return;
                        }
                        new AddUserDlg(fileListView.SelectedItems[0].Tag as NorsarelFileInfo) { StartPosition = FormStartPosition.CenterScreen, DlgCallback = this, DialogType = DialogType.ShareAddUser }.ShowDialog(Program.UI.MainForm);
                    }
                    break;
                case MsgType.FILE_GO_CENTER://回到文件中心
                    // Switches to the share center and selects the first toolbar tab. It then
                    // updates the menus for SHARE_CENTER and shows the file list view before the
                    // folder opens.
                    Program.MainController.CurrentWorkspace = WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER;
                    Program.UI.MainForm.SgToolBar.SetSelectIndex(0);
                    Program.UI.MainForm.MainMenubar.SetMenuByActionType(MsgType.SHARE_CENTER, false);
                    Program.UI.MainForm.ChangeContentView(ContentView.FILE_LIST_VIEW);
                    SetImageList();
                    // param[0] must be a NorsarelFileInfo; the workspace and view are switched
                    // before the folder opens so it displays in the share center.
                    NorsarelFileInfo fileInfoEx = param[0] as NorsarelFileInfo;
                    ClearView();
                    // OpenFile is told the item is a folder whatever its type.
                    OpenFile(fileInfoEx, true, OpenType.TypeOnlyOpen);
                    break;
                case MsgType.CREATE_NEW_SHARE_FOLDER://创建新共享
                    // The default name comes from GetNewFileName(4), so it does not clash with any
                    // visible item. In the my-document and my-label workspaces a selection is
                    // needed and the label field is shown; elsewhere the dialog opens without
                    // either.
                    string newFileName = GetNewFileName(4);
                    if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.PERSONAL_CENTER_MY_DOCUMENT
                        || Program.MainController.CurrentWorkspace == WorkSpaceEnum.PERSONAL_CENTER_MY_LABEL)
                    {
                        if (SelectedSomeFiles("请选择文件!"))
                        {
                            InputDialog createFolderDlg = new InputDialog();
                            createFolderDlg.Text = "创建新共享";
                            if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.PERSONAL_CENTER_MY_DOCUMENT
                                || Program.MainController.CurrentWorkspace == WorkSpaceEnum.PERSONAL_CENTER_MY_LABEL)
                            {
                                createFolderDlg.SetLabelVisible(true);
                            }
                            createFolderDlg.SetDefaultText(newFileName, 0, newFileName.Length);
                            createFolderDlg.DlgCallback = this;
                            createFolderDlg.DialogType = DialogType.CreateFile;
                            // It shares DialogType.CreateFile with new office files. The stored
                            // type 4 and actionType let the callback treat it as creating a new
                            // share folder.
                            createFolderDlg.SetTags(4, newFileName, actionType);
                            createFolderDlg.ShowOnScreenCenter(Program.UI.MainForm);
                        }
                    }
                    else
                    {
                        InputDialog createFolderDlg = new InputDialog();
                        createFolderDlg.Text = "创建新共享";
                        createFolderDlg.SetDefaultText(newFileName, 0, newFileName.Length);
                        createFolderDlg.DlgCallback = this;
                        createFolderDlg.DialogType = DialogType.CreateFile;
                        createFolderDlg.SetTags(4, newFileName, actionType);
                        createFolderDlg.ShowOnScreenCenter(Program.UI.MainForm);
                    }
                    break;
            }
        }

        #endregion
    }
}
