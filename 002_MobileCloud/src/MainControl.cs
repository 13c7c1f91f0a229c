/*
 * Acts as the hub between the main window and the data models. It keeps the current and previous
 * workspace and turns integer action codes into screen changes and calls on FileViewModel,
 * GroupModel, SyncFileModel or the window's views. Two System.Timers timers run in the background:
 * one confirms network changes before announcing them, the other pauses or resumes all sync around
 * a limited-time window. Static FileSystemWatchers on the drop roots spot the marker file created
 * when list-view items are pasted into a folder, then post PAST_EAR_BANKUP with that folder.
 * ExitProgram tears everything down in a fixed order and removes the temporary folders.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Timers;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using System.Collections.Specialized;
using MobileCloud.Message;
using MobileCloud.FileTransfer;
using MobileCloud.Cooperation;
using MobileCloud.EnterpriseLibrary;
namespace MobileCloud
{

    /// <summary>
    /// 主控制器,类似于中转站，控制界面显示和逻辑
    /// </summary>
    public class MainControl
    {
        //listview上复制到缓存的文件，在打开和关闭程序时清零缓存
        internal const string Copy_FromListView = "_ListViewPaste_Temp";
        /// <summary>
        /// Written only through the CurrentWorkspace setter in most paths, so each change also
        /// shifts the old value into preWorkspace and re-evaluates search and view state.
        /// </summary>
        private WorkSpaceEnum currentWorkspace;
        /// <summary>
        /// Read by Goback to decide where to return from search results, notice content and the
        /// cooperation file list. SHOW_NOTICE and SEARCH_RESULT also assign it directly before the
        /// setter runs.
        /// </summary>
        private WorkSpaceEnum preWorkspace;
        private CloudMainForm mainForm;
        private UserInfo userInfo;
        private FileViewModel fileViewModel;
        private GroupModel groupModel;
        private SyncFileModel syncFileModel;
        /// <summary>
        /// The 1000 passed here is overwritten by the 2000 ms interval set in the constructor. No
        /// SynchronizingObject is set, so Elapsed is raised on a thread-pool thread, not the UI
        /// thread.
        /// </summary>
        private System.Timers.Timer netTimer = new System.Timers.Timer(1000);//获取网络状态
        /// <summary>
        /// Holds the last state confirmed by two matching reads. It starts from a live read in the
        /// constructor, so the first tick compares against a real value.
        /// </summary>
        private bool netConnectedState = true;
        /// <summary>
        /// Records whether the list was in Details view when the user entered group management.
        /// Group management forces icon view, and this flag is used to restore Details view when
        /// leaving it and in ResetMainForm.
        /// </summary>
        private bool isListView;
        /// <summary>
        /// Zero means not computed yet. The NetLimitSpeed getter fills it lazily from the user's
        /// bandwidth.
        /// </summary>
        private int netLimitSpeed;
        private FileTransferManage fileTransferManage;
        private List<NorsarelFileInfo> downLoadFileList = new List<NorsarelFileInfo>();
        private string machineId;
        /// <summary>
        /// Ticks every 10 seconds to re-check the sync limited-time window. Like netTimer, it
        /// raises Elapsed on a thread-pool thread.
        /// </summary>
        private System.Timers.Timer syncTimer = new System.Timers.Timer(10000);
        /// <summary>
        /// True once a tick has seen the limited-time window active. It lets the resume message be
        /// sent only once, on the tick where the window ends.
        /// </summary>
        private bool syncTimeLimiteState;

        public FileTransferManage FileTransferManage
        {
            get { return fileTransferManage; }
            set { fileTransferManage = value; }
        }

        public List<NorsarelFileInfo> DownLoadFileList
        {
            get { return downLoadFileList; }
            set { downLoadFileList = value; }
        }

        public string MachineId
        {
            get { return machineId; }
            set { machineId = value; }
        }

        /// <summary>
        /// Lazily derives the limit as half of GetNetLimitSpeed. Example: BandWidth 2048 gives 2048
        /// * 1024 = 2097152, then 1048576 is stored. With BandWidth 0 the fallback 104857600 halves
        /// to 52428800. Setting the property to 0 makes the next read compute it again.
        /// </summary>
        public int NetLimitSpeed
        {
            get
            {
                if (netLimitSpeed == 0) {
                    netLimitSpeed = (int)GetNetLimitSpeed() / 2; //限速
                }
                return this.netLimitSpeed;
            }
            set { this.netLimitSpeed = value; }
        }

        public bool IsListView {
            get { return isListView; }
            set { isListView = value; }
        }

        public bool NetConnectedState
        {
            get { return netConnectedState; }
            set { netConnectedState = value; }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="mainForm">主窗</param>
        /// <param name="userInfo">登录信息</param>
        public MainControl(CloudMainForm mainForm, UserInfo userInfo)
        {
            // Both models are built around the window's FileListView, so the form must already
            // have its list view when this runs. ResetMainForm rebinds them if the form is
            // replaced.
            this.mainForm = mainForm;
            this.userInfo = userInfo;
            this.machineId = Util.getMachineId();
            fileViewModel = new FileViewModel(mainForm.FileListView, userInfo);
            groupModel = new GroupModel(mainForm.FileListView, userInfo);
            syncFileModel = new SyncFileModel(userInfo);
            fileTransferManage = new FileTransferManage();
            // Static and guarded by a null check on Pastewatchers, so only the first controller
            // instance actually creates the watchers.
            CreatePasteFileWatchers();
            netConnectedState = Util.InternetConnectedState();
            // Starting the timer last means no network tick can run before the models and the
            // initial state exist.
            netTimer.Interval = 2000;
            netTimer.Elapsed += new System.Timers.ElapsedEventHandler(this.timerNetConnection_Tick);
            netTimer.AutoReset = true;
            netTimer.Enabled = true;
            syncTimer.Interval = 10000;
            // The sync-window check is wired the same way. Its handler reads
            // Program.MainController, so it relies on that global pointing at a live controller by
            // the first tick, 10 seconds later.
            syncTimer.Elapsed += new ElapsedEventHandler(this.timerSyncState_Tick);
            syncTimer.AutoReset = true;
            syncTimer.Enabled = true;

            // Any failure while creating the backup root is swallowed, so construction still
            // completes. ExitProgram checks that the folder exists before cleaning it.
            try {
                if (!Directory.Exists(FileViewModel.BackupRoot)) {
                    Directory.CreateDirectory(FileViewModel.BackupRoot);
                }
            } catch (Exception e) {
            }
        }

        public void NetChangedCallback(Object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Points this controller and both models at a newly created form's list view, then
        /// restores the remembered view mode. actionType is passed to ChangeListView only in list
        /// mode; the default -1 is forwarded unchanged.
        /// </summary>
        public void ResetMainForm(CloudMainForm mainForm, int actionType = -1)
        {
            this.mainForm = mainForm;
            fileViewModel.FileListView = mainForm.FileListView;
            groupModel.GroupListView = mainForm.FileListView;
            if (isListView) {
                mainForm.ChangeListView(actionType);
            } else {
                mainForm.SetIconView();
            }
        }
        /// <summary>
        /// Debounces network changes. Example: stored state true, first read false, a log line is
        /// written, the handler waits 1.5 s and reads again. If the second read is also false, the
        /// new state is stored and SetConnectedState(false) runs. If it reads true, nothing is
        /// stored and the next tick tries again.
        /// </summary>
        private void timerNetConnection_Tick(object sender, EventArgs e)
        {
            bool connectd = Util.InternetConnectedState();
            if (connectd != netConnectedState) {
                if (connectd) {
                    Console.WriteLine("网络正常--" + DateTime.Now.ToString());
                } else {
                    Console.WriteLine("网络异常--" + DateTime.Now.ToString());
                }
                // Sleeping here blocks a pool thread, not the UI, because System.Timers raises
                // Elapsed off the UI thread.
                System.Threading.Thread.Sleep(1500);
                bool connectd2 = Util.InternetConnectedState();
                if (connectd == connectd2) {
                    netConnectedState = connectd;
                    SetConnectedState(netConnectedState);
                }
            }
        }

        /// <summary>
        /// Inside the limited-time window this pauses all sync once, and only if nothing is already
        /// paused or pausing. When the window ends it resumes once. The flag is worked out again
        /// from the clock on every tick.
        /// </summary>
        private void timerSyncState_Tick(object sender, EventArgs e)
        {
            // Recomputes Program.SYNC_LIMITED_TIME_BOOLEAN from the clock, so the flag must be
            // refreshed before it is read on the next line.
            Program.SetSyncLimiteTimeFlag();
            if (Program.SYNC_LIMITED_TIME_BOOLEAN) {
                syncTimeLimiteState = true;
                bool isAllPause = Program.MainController.SyncFileModel.IsAllSyncPause();
                bool hasPausing = Program.MainController.SyncFileModel.HasSyncPausing();
                // syncTimeLimiteState does not gate this check. While the window lasts, each tick
                // sends the pause again until the sync model reports everything paused or a pause
                // in progress.
                if (!isAllPause && !hasPausing) {
                    Program.IMFormCallback.ActionCallback((int)MobileCloud.Message.ClientMessage.ActionType.PAUSE_ALL, true);
                }
            } else {
                // The resume is sent only on the transition out of the window. A program that
                // starts outside the window never sends it, because the flag starts false.
                if (syncTimeLimiteState) {
                    syncTimeLimiteState = false;
                    Program.IMFormCallback.ActionCallback((int)MobileCloud.Message.ClientMessage.ActionType.PAUSE_ALL, false);
                }
            }
        }

        public WorkSpaceEnum CurrentWorkspace
        {
            get { return currentWorkspace; }
            // Every assignment, even of the same value, copies the old value into preWorkspace.
            // That is why most DoAction branches test for inequality before assigning, so
            // re-entering a screen does not overwrite where Back should lead.
            set
            {
                preWorkspace = currentWorkspace;
                currentWorkspace = value;
                //检索项隐藏
                if (currentWorkspace == WorkSpaceEnum.PERSONAL_CENTER_MY_DOCUMENT
                    || currentWorkspace == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE
                    || currentWorkspace == WorkSpaceEnum.PERSONAL_CENTER_MY_LABEL
                    || currentWorkspace == WorkSpaceEnum.SAFE_BOX_MY_LABEL
                    || currentWorkspace == WorkSpaceEnum.SAFE_BOX_MY_DOCUMENT
                    || currentWorkspace == WorkSpaceEnum.TRANSFER_FFT_FILE
                    || currentWorkspace == WorkSpaceEnum.ENTERPRISE_LIB) {
                    // The toolbar search box is enabled only for the listed file-browsing
                    // workspaces and disabled for all others, including group, sync and notice
                    // screens.
                    mainForm.MainToolbar.SetSearchEnabled(true);
                } else {
                    mainForm.MainToolbar.SetSearchEnabled(false);
                }

                //切出群组管理界面后设置为缩略图
                if (this.CurrentWorkspace != WorkSpaceEnum.GROUP_MANAGE
                    && this.CurrentWorkspace != WorkSpaceEnum.GROUP_MANAGE_DETAILS) {
                    // PreWorkspace already holds the value just replaced. Details view is restored
                    // only when leaving group management for another workspace, and only if
                    // isListView was recorded as true on entry.
                    if (this.PreWorkspace == WorkSpaceEnum.GROUP_MANAGE
                        || this.PreWorkspace == WorkSpaceEnum.GROUP_MANAGE_DETAILS) {
                        if (isListView) {
                            mainForm.SetListView();
                        }
                    }
                }
            }
        }

        public WorkSpaceEnum PreWorkspace
        {
            get { return preWorkspace; }
            set { preWorkspace = value; }
        }
        public FileViewModel FileViewModel
        {
            get { return fileViewModel; }
            set { fileViewModel = value; }
        }
        public GroupModel GroupModel
        {
            get { return groupModel; }
            set { groupModel = value; }
        }
        public UserInfo UserInfo
        {
            get { return userInfo; }
            set { userInfo = value; }
        }

        public SyncFileModel SyncFileModel
        {
            get { return syncFileModel; }
            set { syncFileModel = value; }
        }
        public void Close()
        {
            mainForm.Close();
        }
        /// <summary>
        /// Central dispatcher for UI and model actions. For every code except GET_RECENT_SEARCH, a
        /// sort prelude runs first and then two switches run in sequence. The first switch handles
        /// screen navigation and the second handles operations, so one call can pass through both.
        /// Several branches read param[0] or param[2] directly, so their callers must supply those
        /// entries.
        /// </summary>
        public void DoAction(int actionType, params object[] param)
        {
            //根据菜单选项设置界面排序
            if (actionType == (int)ClientMessage.ActionType.SHOW_FILE_AIM
                    || actionType == (int)ClientMessage.ActionType.GO_TRANSFER_FFT) {
                fileViewModel.sortType = "fileName";
                Program.UI.MainForm.MainMenubar.SetsortType("action_sort_filename");
            }
            if (actionType == (int)ClientMessage.ActionType.GETFFTMYFILECOUNT
                    || actionType == (int)ClientMessage.ActionType.SHOW_FILE_AIM
                    || actionType == (int)ClientMessage.ActionType.MY_RECEIVE_FILE
                    || actionType == (int)ClientMessage.ActionType.GETFFTTRANSFERCOUNT) {
                // Picks the time field by action. GETFFTMYFILECOUNT uses "ctime",
                // GETFFTTRANSFERCOUNT uses "shareTime", and SHOW_FILE_AIM and MY_RECEIVE_FILE use
                // "receiveTime". All four sort descending, and the menu is switched to the
                // time-sort entry.
                if (actionType == (int)ClientMessage.ActionType.GETFFTMYFILECOUNT) {
                    fileViewModel.sortType = "ctime";
                } else
                    if (actionType == (int)ClientMessage.ActionType.GETFFTTRANSFERCOUNT) {
                        fileViewModel.sortType = "shareTime";
                    } else {
                        fileViewModel.sortType = "receiveTime";
                    }
                Program.UI.MainForm.MainMenubar.SetsortType("action_sort_time");
                fileViewModel.sortOrder = "DESC";
                Program.UI.MainForm.MainMenubar.SetsortOrder(0);
            }
            // Uses the workspace as it stands before this call's navigation. An action issued
            // while the cloud-storage screen is open always resets the sort field to file name,
            // even after the blocks above set a time field.
            if (this.CurrentWorkspace == WorkSpaceEnum.PERSONAL_CENTER_MY_DOCUMENT) {//云盘存储
                fileViewModel.sortType = "fileName";
            }
            //最近检索
            if (actionType == (int)ClientMessage.ActionType.GET_RECENT_SEARCH) {
                // Fills the toolbar's recent-search list from param[0] and returns before either
                // switch, so this code never reaches any model.
                mainForm.MainToolbar.SetValue(param[0] as List<string>);
                return;
            }

            // Navigation branches mostly follow one pattern. Only on entering a new workspace do
            // they set it, swap the content view and rebuild the menu. Title, back/next buttons
            // and the model request then run on every call, so repeating an action refreshes the
            // data without rebuilding the screen.
            switch (actionType) {
                case (int)ClientMessage.ActionType.SET_ALL_LABEL: //设置标记
                case (int)ClientMessage.ActionType.GET_ALL_LABEL: //查询标记
                case (int)ClientMessage.ActionType.ADD_LABEL: //添加标记
                case (int)ClientMessage.ActionType.EDIT_LABEL: //编辑标记
                case (int)ClientMessage.ActionType.DEL_LABEL: //删除标记
                case (int)ClientMessage.ActionType.RECYCLE_LABEL: //回收标记
                case (int)ClientMessage.ActionType.MOVE_FILE_LABEL: //移动标记
                case (int)ClientMessage.ActionType.COPY_FILE_LABEL: //复制标记
                case (int)ClientMessage.ActionType.GET_FILE_LABEL: //根据文件查询标记
                case (int)ClientMessage.ActionType.ADD_FILE_FROM_LABEL: //添加文件到标记
                    // Every label code goes unchanged to the file model, which decides what to do
                    // per code.
                    fileViewModel.DoActionAboutLabel(actionType, param);
                    break;

                case (int)ClientMessage.ActionType.GOHOME:
                    //切换界面提示title
                    if (this.CurrentWorkspace != WorkSpaceEnum.PERSONAL_CENTER_MY_DOCUMENT) {
                        this.CurrentWorkspace = WorkSpaceEnum.PERSONAL_CENTER_MY_DOCUMENT;
                        mainForm.ChangeContentView(ContentView.FILE_LIST_VIEW);
                        mainForm.MainMenubar.SetMenuByActionType(actionType, false);
                    }
                    mainForm.SetTitle(Properties.Resources.cloudsave, "云盘存储");
                    mainForm.MainToolbar.SetBackNextBtnEnabled(true, false);
                    //设置检索类型为全部
                    DoAction((int)ClientMessage.ActionType.CLEAR_SEARCH);
                    fileViewModel.DoActionAboutFile(actionType, param);
                    break;
                // These counts go straight to the FFT handler without touching the workspace,
                // title or menus.
                case (int)ClientMessage.ActionType.FFT_TRANSFER_COUNT:
                    fileViewModel.DoActionAboutFFT(actionType, param);
                    break;
                case (int)ClientMessage.ActionType.FFT_MYFILE_COUNT:
                    fileViewModel.DoActionAboutFFT(actionType, param);
                    break;
                // Beyond switching to the received-files workspace, it shows the file-transfer
                // menu and marks button 2 in the file manager before the FFT handler loads data.
                case (int)ClientMessage.ActionType.SHOW_FILE_AIM://我收到的文件
                    if (this.CurrentWorkspace != WorkSpaceEnum.MYRECEIVE_FILE) {
                        this.CurrentWorkspace = WorkSpaceEnum.MYRECEIVE_FILE;
                        mainForm.ChangeContentView(ContentView.FILE_LIST_VIEW);
                        mainForm.MainMenubar.SetMenuByActionType(actionType, false);
                    }
                    mainForm.SetTitle(Properties.Resources.cloudsave, "接收文件");
                    mainForm.MainToolbar.SetBackNextBtnEnabled(true, false);
                    Program.UI.MainForm.SetFileTransferMenuVisiable(true);
                    mainForm.MainFileManger.SetButtonSelected(2, true);
                    fileViewModel.DoActionAboutFFT(actionType, param);
                    break;
                // The model is asked for GET_ENTERPRISE_FILES rather than GOSHARECENTER. The side
                // toolbar selection depends on Program.ISSIMVERSION: index 1 when set, otherwise
                // 0.
                case (int)ClientMessage.ActionType.GOSHARECENTER:
                    if (this.CurrentWorkspace != WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER) {
                        this.CurrentWorkspace = WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER;
                        mainForm.ChangeContentView(ContentView.FILE_LIST_VIEW);
                        mainForm.MainMenubar.SetMenuByActionType(actionType, false);
                        mainForm.SetFileTransferMenuVisiable(false);
                    }
                    mainForm.SetTitle(Properties.Resources.cloudsave, "云盘存储");
                    //由于个人中心-共享中心页面的特殊性，返回按钮应始终显示为可用
                    mainForm.MainToolbar.SetBackNextBtnEnabled(true, false);
                    if (Program.ISSIMVERSION) {
                        mainForm.SgToolBar.SetSelectIndex(1);
                    } else {
                        mainForm.SgToolBar.SetSelectIndex(0);
                    }
                    fileViewModel.DoActionAboutShare((int)ClientMessage.ActionType.GET_ENTERPRISE_FILES, param);
                    break;
                case (int)ClientMessage.ActionType.GOPERSONALCENTER:
                    if (this.CurrentWorkspace != WorkSpaceEnum.PERSONAL_CENTER_MY_LABEL) {
                        this.CurrentWorkspace = WorkSpaceEnum.PERSONAL_CENTER_MY_LABEL;
                        mainForm.ChangeContentView(ContentView.FILE_LIST_VIEW);
                        mainForm.MainMenubar.SetMenuByActionType(actionType, false);
                        //切换到标签界面时还是缩略图界面，更换为详细列表视图
                        if (fileViewModel.FileListView.View == View.LargeIcon) {
                            Program.UI.MainForm.SetListView();
                        }
                    }
                    mainForm.SetTitle(Properties.Resources.cloudsave, "云盘存储");
                    mainForm.MainToolbar.SetBackNextBtnEnabled(true, false);
                    fileViewModel.DoActionAboutFile(actionType, param);
                    break;
                case (int)ClientMessage.ActionType.GOSAFEBOX://密码输入界面
                    // Every step, including the search reset, sits inside the guard. Calling this
                    // again while the password screen is showing does nothing.
                    if (this.CurrentWorkspace != WorkSpaceEnum.SAFE_BOX_PASS_WORD) {
                        this.CurrentWorkspace = WorkSpaceEnum.SAFE_BOX_PASS_WORD;
                        mainForm.ChangeContentView(ContentView.SAFE_BOX_PWD_VIEW);
                        mainForm.MainMenubar.SetMenuByActionType(actionType, false);
                        mainForm.SetTitle(Properties.Resources.safe, "安全文柜");
                        mainForm.MainToolbar.SetPath("安全文柜");
                        //设置检索类型为全部
                        DoAction((int)ClientMessage.ActionType.CLEAR_SEARCH);
                    }
                    break;
                case (int)ClientMessage.ActionType.SAFEBOX_MY_FILE://个人安全文件柜
                    if (this.CurrentWorkspace != WorkSpaceEnum.SAFE_BOX_MY_DOCUMENT) {
                        this.CurrentWorkspace = WorkSpaceEnum.SAFE_BOX_MY_DOCUMENT;
                        mainForm.ChangeContentView(ContentView.FILE_LIST_VIEW);
                        mainForm.MainMenubar.SetMenuByActionType(actionType, false);
                    }
                    mainForm.SetTitle(Properties.Resources.safe, "安全文柜");
                    mainForm.MainToolbar.SetBackNextBtnEnabled(true, false);
                    // Translates the menu action into GET_SAFEBOX_FILE_TREE, so the file model
                    // sees a tree request, not SAFEBOX_MY_FILE.
                    fileViewModel.DoActionAboutFile((int)ClientMessage.ActionType.GET_SAFEBOX_FILE_TREE, param);
                    break;
                case (int)ClientMessage.ActionType.SAFEBOX_MY_LABEL://个人安全标记
                    if (this.CurrentWorkspace != WorkSpaceEnum.SAFE_BOX_MY_LABEL) {
                        this.CurrentWorkspace = WorkSpaceEnum.SAFE_BOX_MY_LABEL;
                        mainForm.ChangeContentView(ContentView.FILE_LIST_VIEW);
                        mainForm.MainMenubar.SetMenuByActionType(actionType, false);
                        if (fileViewModel.FileListView.View == View.LargeIcon) {
                            Program.UI.MainForm.SetListView();
                        }
                    }
                    mainForm.SetTitle(Properties.Resources.safe, "安全文柜");
                    mainForm.MainToolbar.SetBackNextBtnEnabled(true, false);
                    fileViewModel.DoActionAboutFile((int)ClientMessage.ActionType.GET_SAFEBOX_LABEL, param);
                    break;
                // Updates the title and buttons without changing CurrentWorkspace, so the
                // workspace set by the previous screen stays in effect for sorting and selection
                // handling.
                case (int)ClientMessage.ActionType.TRANSMISSION_FFT://传输界面
                    mainForm.SetTitle(Properties.Resources.fft, "FFT传送文件");
                    mainForm.MainFileManger.SetButtonSelected(1, true);
                    mainForm.MainToolbar.SetBackNextBtnEnabled(true, false);
                    fileViewModel.DoActionAboutFFT(actionType, param);
                    break;
                case (int)ClientMessage.ActionType.DIRECTORY_MY_FILE://查看文件目录
                    mainForm.SetTitle(Properties.Resources.cloudsave, "接收文件");
                    mainForm.MainToolbar.SetBackNextBtnEnabled(true, false);
                    Program.UI.MainForm.MainMenubar.SetMenuByActionType(103, false);
                    Program.UI.MainForm.SetFileTransferMenuVisiable(true);
                    mainForm.MainFileManger.SetButtonSelected(2, true);
                    // Requires at least three parameters. The third, turned to text, enables the
                    // receive menu's upload button only when it equals "2".
                    if (param[2].ToString().Equals("2")) {
                        Program.UI.MainForm.MainMenubar.MenuReceiveFile.SetUpload(true);
                    } else {
                        Program.UI.MainForm.MainMenubar.MenuReceiveFile.SetUpload(false);
                    }
                    fileViewModel.DoActionAboutFFT(actionType, param);
                    break;
                // This case and the next change no workspace. They differ mainly in whether the
                // file-transfer menu is shown (true here, false for the staged-files view) and
                // whether file-manager button 2 is selected.
                case (int)ClientMessage.ActionType.GETRECEIVEFFTFILES://获取我收到的FFT文件
                    mainForm.MainMenubar.SetMenuByActionType(actionType, false);
                    mainForm.SetTitle(Properties.Resources.cloudsave, "接收文件");
                    mainForm.MainToolbar.SetBackNextBtnEnabled(true, false);
                    mainForm.ChangeContentView(ContentView.FILE_LIST_VIEW);
                    Program.UI.MainForm.SetFileTransferMenuVisiable(true);
                    fileViewModel.DoActionAboutFFT(actionType, param);
                    break;
                case (int)ClientMessage.ActionType.GETSEND_LASTDATE_FILE://获取暂存一段时间的文件
                    mainForm.MainMenubar.SetMenuByActionType(actionType, false);
                    mainForm.SetTitle(Properties.Resources.cloudsave, "接收文件");
                    mainForm.MainToolbar.SetBackNextBtnEnabled(true, false);
                    mainForm.ChangeContentView(ContentView.FILE_LIST_VIEW);
                    mainForm.MainFileManger.SetButtonSelected(2, true);
                    Program.UI.MainForm.SetFileTransferMenuVisiable(false);
                    fileViewModel.DoActionAboutFFT(actionType, param);
                    break;
                // Shares the TRANSFER_FFT workspace with GETFFTMYFILECOUNT and forwards that code
                // to the model. Unlike that case, it does not reset the file manager's filter
                // value or visibility.
                case (int)ClientMessage.ActionType.GO_TRANSFER_FFT://传输文件界面-我的FFT文件
                    if (this.CurrentWorkspace != WorkSpaceEnum.TRANSFER_FFT) {
                        this.CurrentWorkspace = WorkSpaceEnum.TRANSFER_FFT;
                        mainForm.ChangeContentView(ContentView.FILE_LIST_VIEW);
                        mainForm.MainMenubar.SetMenuByActionType(actionType, false);
                    }
                    mainForm.SetTitle(Properties.Resources.fft, "FFT传送文件");
                    mainForm.MainFileManger.SetButtonSelected(1, true);
                    mainForm.MainToolbar.SetBackNextBtnEnabled(true, false);
                    fileViewModel.DoActionAboutFFT((int)ClientMessage.ActionType.GETFFTMYFILECOUNT, param);
                    break;
                case (int)ClientMessage.ActionType.GETFFTMYFILECOUNT://传输文件界面-我的FFT文件
                    if (this.CurrentWorkspace != WorkSpaceEnum.TRANSFER_FFT) {
                        this.CurrentWorkspace = WorkSpaceEnum.TRANSFER_FFT;
                        mainForm.ChangeContentView(ContentView.FILE_LIST_VIEW);
                        mainForm.MainMenubar.SetMenuByActionType(actionType, false);
                    }
                    mainForm.SetTitle(Properties.Resources.fft, "FFT传送文件");
                    mainForm.MainFileManger.SetButtonSelected(1, true);
                    // Resets the file manager's filter to -1 and makes it visible before the
                    // request, so the list loads unfiltered.
                    mainForm.MainFileManger.SetValue(-1); // 默认检索全部
                    mainForm.MainFileManger.SetVisible(true);
                    mainForm.MainToolbar.SetBackNextBtnEnabled(true, false);
                    fileViewModel.DoActionAboutFFT(actionType, param);
                    break;
                // Both link cases use the FILE_LINK workspace with back and next disabled. This
                // one also shows the source-file button after the link model has run.
                case (int)ClientMessage.ActionType.GETFFTTRANSFERCOUNT://分享链接界面
                    if (this.CurrentWorkspace != WorkSpaceEnum.FILE_LINK) {
                        this.CurrentWorkspace = WorkSpaceEnum.FILE_LINK;
                        mainForm.ChangeContentView(ContentView.FILE_LIST_VIEW);
                        mainForm.MainMenubar.SetMenuByActionType(actionType, false);
                    }
                    mainForm.SetTitle(Properties.Resources.filelink, "分享链接");
                    mainForm.MainToolbar.SetBackNextBtnEnabled(false, false);
                    fileViewModel.DoActionAboutLink(actionType, param);
                    mainForm.MainMenubar.MenuFileLink.BtnSrcShow(true);
                    break;
                case (int)ClientMessage.ActionType.GET_LINK_MYFILE://传输文件界面-链接文件
                    if (this.CurrentWorkspace != WorkSpaceEnum.FILE_LINK) {
                        this.CurrentWorkspace = WorkSpaceEnum.FILE_LINK;
                        mainForm.ChangeContentView(ContentView.FILE_LIST_VIEW);
                        mainForm.MainMenubar.SetMenuByActionType(actionType, false);
                        // The file manager panel is hidden only when entering the link workspace
                        // through this action, not on repeat calls.
                        Program.UI.MainForm.MainFileManger.SetVisible(false);
                    }
                    mainForm.SetTitle(Properties.Resources.filelink, "分享链接");
                    mainForm.MainToolbar.SetBackNextBtnEnabled(false, false);
                    mainForm.MainFileManger.SetButtonSelected(0, true);
                    fileViewModel.DoActionAboutLink(actionType, param);
                    break;
                case (int)ClientMessage.ActionType.MY_GROUP:
                    if (this.CurrentWorkspace != WorkSpaceEnum.GROUP_MANAGE) {
                        this.CurrentWorkspace = WorkSpaceEnum.GROUP_MANAGE;
                        mainForm.ChangeContentView(ContentView.FILE_LIST_VIEW);
                        mainForm.MainMenubar.SetMenuByActionType(actionType, false);
                        //只有从其他界面切换到群组界面的时候isListView视图界面才有效，后面用来设置切出界面时恢复原来的视图界面。
                        this.isListView = mainForm.FileListView.View == View.Details;
                        mainForm.SetIconView();
                    }
                    mainForm.SetTitle(Properties.Resources.group, "群组管理");
                    mainForm.MainToolbar.SetBackNextBtnEnabled(true, false);
                    this.groupModel.DoActionAboutGroup(actionType, param);
                    break;
                case (int)ClientMessage.ActionType.RECYCLE_FILE_LIST:
                case (int)ClientMessage.ActionType.RECYCLE_MANAGE:
                    // Both recycle codes share one workspace. The title, sort type and side
                    // toolbar are reset only on entry, while the recycle model gets the original
                    // code on every call.
                    if (this.CurrentWorkspace != WorkSpaceEnum.RECYCLE_BIN) {
                        this.CurrentWorkspace = WorkSpaceEnum.RECYCLE_BIN;
                        mainForm.ChangeContentView(ContentView.FILE_LIST_VIEW);
                        mainForm.MainMenubar.SetMenuByActionType(actionType, false);
                        mainForm.SetTitle(Properties.Resources.recycle, "回收站");
                        this.FileViewModel.ResetRecycleSortType();
                        mainForm.SgToolBar.SetSelectIndex(-1);
                    }
                    mainForm.MainToolbar.SetBackNextBtnEnabled(false, false);
                    fileViewModel.DoActionAboutRecycle(actionType, param);
                    break;
                case (int)ClientMessage.ActionType.GO_SAFE:
                    // Calls back into DoAction with no arguments, so the nested call gets an empty
                    // params array, not null.
                    DoAction((int)ClientMessage.ActionType.SAFEBOX_MY_FILE);
                    break;
                case (int)ClientMessage.ActionType.SYNC_CENTER://同步中心
                    if (this.CurrentWorkspace != WorkSpaceEnum.SYNCHRONOUS_MANAGE) {
                        this.CurrentWorkspace = WorkSpaceEnum.SYNCHRONOUS_MANAGE;
                        mainForm.ChangeContentView(ContentView.FILE_LIST_VIEW);
                        mainForm.MainMenubar.SetMenuByActionType(actionType, false);
                    }
                    mainForm.MainToolbar.SetBackNextBtnEnabled(false, false);
                    syncFileModel.DoActionAboutSync(actionType, param);
                    break;
                case (int)ClientMessage.ActionType.GO_NOTICE://通知界面
                    // Unlike most branches, the workspace and view are set on every call.
                    // param[0], when present, must be a bool that selects whether notices for all
                    // users are loaded; it defaults to true.
                    this.CurrentWorkspace = WorkSpaceEnum.HOME_INFORMATION;
                    mainForm.ChangeContentView(ContentView.NOTIFY_LIST_VIEW);
                    mainForm.MainMenubar.SetMenuByActionType(actionType, false);
                    mainForm.MainMenubar.MenuNotice.SetButtonSelected(0, true);
                    mainForm.MainToolbar.SetPath("通知");
                    bool allUser = true;
                    if (param != null && param.Length >= 1) {
                        allUser = (bool)param[0];
                    }
                    mainForm.SetTitle(Properties.Resources.inform, "通知公告");
                    mainForm.NoticeListView.GetReceiveNotices(allUser);
                    break;
                case (int)ClientMessage.ActionType.GO_INFORMATION://通知
                    // The menu is rebuilt only when returning from a notice's content view. The
                    // list reloads with false on every call, whatever param holds.
                    if (this.CurrentWorkspace != WorkSpaceEnum.HOME_INFORMATION) {
                        if (this.CurrentWorkspace == WorkSpaceEnum.HOME_NOTICE_CONTENT)
                        {
                            mainForm.MainMenubar.SetMenuByActionType(actionType, false);
                        }
                        this.CurrentWorkspace = WorkSpaceEnum.HOME_INFORMATION;
                        mainForm.ChangeContentView(ContentView.NOTIFY_LIST_VIEW);
                        mainForm.MainToolbar.SetPath("通知");
                        mainForm.MainToolbar.SetBackNextBtnEnabled(false, false);
                    }
                    mainForm.NoticeListView.GetReceiveNotices(false);
                    break;
                case (int)ClientMessage.ActionType.GO_NOTICE_LIST: //公告
                    // Same entry pattern as GO_INFORMATION, but here whether the list reloads
                    // depends on the parameter handled below.
                    if (this.CurrentWorkspace != WorkSpaceEnum.HOME_NOTICE) {
                        if (this.CurrentWorkspace == WorkSpaceEnum.HOME_NOTICE_CONTENT) {
                            mainForm.MainMenubar.SetMenuByActionType(actionType, false);
                        }
                        this.CurrentWorkspace = WorkSpaceEnum.HOME_NOTICE;
                        mainForm.ChangeContentView(ContentView.NOTIFY_LIST_VIEW);
                        mainForm.MainToolbar.SetPath("公告");
                        mainForm.MainToolbar.SetBackNextBtnEnabled(false, false);
                    }
                    // A given param[0] must be a bool. Goback passes false so that returning does
                    // not reload the list; without a parameter the list is loaded.
                    if (param != null && (param.Length == 0 || (bool)param[0])) {
                        // A null param array, which a params method gets only when null is passed
                        // explicitly, skips the reload.
                        mainForm.NoticeListView.GetReceiveNotices(false);
                    }
                    break;
                case (int)ClientMessage.ActionType.GO_REMIND_LIST: //提醒
                    if (this.CurrentWorkspace != WorkSpaceEnum.HOME_REMIND) {
                        // System messages are requested only on entry. A repeat call leaves the
                        // current list in place, and refreshing goes through UPDATE_VIEW.
                        this.CurrentWorkspace = WorkSpaceEnum.HOME_REMIND;
                        mainForm.ChangeContentView(ContentView.NOTIFY_LIST_VIEW);
                        mainForm.MainToolbar.SetPath("提醒");
                        mainForm.NoticeListView.GetSystemMsg();
                    }
                    break;
                case (int)ClientMessage.ActionType.SHOW_NOTICE: //查看通知内容
                    // Captures the list screen the user came from before the setter runs, so
                    // Goback and the path prefix can tell notices from announcements. The path
                    // uses the "通知" prefix only when that screen was HOME_INFORMATION and the "公告"
                    // prefix for any other value. param[0] must be a NoticeObject, since the
                    // direct cast throws for any other type.
                    preWorkspace = CurrentWorkspace;//添加便于返回上个界面的路径。
                    if (this.CurrentWorkspace != WorkSpaceEnum.HOME_NOTICE_CONTENT) {
                        this.CurrentWorkspace = WorkSpaceEnum.HOME_NOTICE_CONTENT;
                        mainForm.ChangeContentView(ContentView.NOTIFY_CONTENT_VIEW);
                        mainForm.MainMenubar.SetMenuByActionType(actionType, false);
                        mainForm.MainToolbar.SetBackNextBtnEnabled(true, false);
                    }
                    //环境目录设置
                    mainForm.MainToolbar.SetPath((preWorkspace == WorkSpaceEnum.HOME_INFORMATION ? "通知" : "公告") + "\\" + ((NoticeObject)param[0]).title);
                    //通知内容显示
                    mainForm.NoticeContentView.ShowNoticeContent(param[0] as NoticeObject);
                    break;
                case (int)ClientMessage.ActionType.BB_NOTICE_DEL: //通知浏览界面中的删除按钮。
                    mainForm.NoticeListView.DeleteNotices();
                    break;
                case (int)ClientMessage.ActionType.SHOW_ATTACKMENT:
                    mainForm.NoticeContentView.ShowAttackmentDialog();
                    break;
                // Entry only swaps the view and the back button. The menu, title and path are set
                // on every call, and the backup model gets GET_BACKUPS cast to int.
                case (int)ClientMessage.ActionType.GET_MY_BACKUP://备份界面
                    if (this.CurrentWorkspace != WorkSpaceEnum.MY_BACKUP) {
                        this.CurrentWorkspace = WorkSpaceEnum.MY_BACKUP;
                        mainForm.ChangeContentView(ContentView.FILE_LIST_VIEW);
                        mainForm.MainToolbar.SetBackNextBtnEnabled(true, false);
                    }
                    mainForm.MainMenubar.SetMenuByActionType(actionType, false);
                    mainForm.SetTitle(Properties.Resources.bankup, "我的备份");
                    mainForm.MainToolbar.SetPath("我的备份");
                    fileViewModel.DoActionAboutBackup((int)BackupModel.ActionType.GET_BACKUPS, param);
                    break;
                case (int)ClientMessage.ActionType.GO_COOPERATION://点击协作撰文
                case (int)ClientMessage.ActionType.GET_COOPERATION_LIST://切换协作分享撰文类型
                    // Both codes open the in-progress list and share one guard. A repeat click
                    // while already there does not request the index again.
                    if (this.CurrentWorkspace != WorkSpaceEnum.COOPERATION_DOING) {
                        this.CurrentWorkspace = WorkSpaceEnum.COOPERATION_DOING;
                        mainForm.ChangeContentView(ContentView.COOPERATION_LIST_VIEW);
                        mainForm.SetTitle(Properties.Resources.copp, "协作撰文");
                        mainForm.MainToolbar.SetPath("协作撰文");
                        mainForm.MainMenubar.SetMenuByActionType(actionType, false);
                        mainForm.MainMenubar.MenuCooperation.SetButtonSelect(true, false);
                        mainForm.CpListView.RequestCooperationIndex(true);
                    }
                    break;
                case (int)ClientMessage.ActionType.GO_COOPERATION_2://点击协作撰文
                    // Mirrors the case above for the closed list. The menu selection flags are
                    // swapped and RequestCooperationIndex gets false.
                    if (this.CurrentWorkspace != WorkSpaceEnum.COOPERATION_CLOSED) {
                        this.CurrentWorkspace = WorkSpaceEnum.COOPERATION_CLOSED;
                        mainForm.ChangeContentView(ContentView.COOPERATION_LIST_VIEW);
                        mainForm.SetTitle(Properties.Resources.copp, "协作撰文");
                        mainForm.MainToolbar.SetPath("协作撰文");
                        mainForm.MainMenubar.SetMenuByActionType(actionType, false);
                        mainForm.MainMenubar.MenuCooperation.SetButtonSelect(false, true);
                        mainForm.CpListView.RequestCooperationIndex(false);
                    }
                    break;
                case (int)ClientMessage.ActionType.GO_ENTERPRISE_LIB://电子文库列表
                    if (this.CurrentWorkspace != WorkSpaceEnum.ENTERPRISE_LIB) {
                        // The bottom request flag comes from param only when exactly one argument
                        // is given; otherwise it stays true. The file view and its image list are
                        // cleared before the library is requested.
                        bool bottomReq = true;
                        if (param != null && param.Length == 1) {
                            bottomReq = (bool)param[0];
                        }
                        this.CurrentWorkspace = WorkSpaceEnum.ENTERPRISE_LIB;
                        mainForm.ChangeContentView(ContentView.ENTERPRISELIB_LIST_VIEW);
                        mainForm.SetTitle(Properties.Resources.enterprise, "电子文库");
                        mainForm.MainToolbar.SetPath("电子文库");
                        mainForm.MainMenubar.SetMenuByActionType(actionType, false);
                        this.FileViewModel.ClearView();
                        this.FileViewModel.SetImageList();
                        mainForm.EpLibListView.RequestShowLibrary(bottomReq);
                    }
                    break;
                case (int)ClientMessage.ActionType.GO_COMPANY_LIB://点击企业文库
                    // Uses the same ENTERPRISE_LIB workspace as GO_ENTERPRISE_LIB. If that screen
                    // is already open this does nothing, and unlike GO_ENTERPRISE_LIB it neither
                    // clears the file view nor reads a parameter.
                    if (this.CurrentWorkspace != WorkSpaceEnum.ENTERPRISE_LIB) {
                        this.CurrentWorkspace = WorkSpaceEnum.ENTERPRISE_LIB;
                        mainForm.ChangeContentView(ContentView.ENTERPRISELIB_LIST_VIEW);
                        mainForm.SetTitle(Properties.Resources.enterprise, "电子文库");
                        mainForm.MainToolbar.SetPath("电子文库");
                        mainForm.MainMenubar.SetMenuByActionType(actionType, false);
                        mainForm.EpLibListView.RequestShowLibrary(false);
                    }
                    break;
                case (int)ClientMessage.ActionType.GO_TOOLBOX://点击工具箱
                    // The toolbox sets its workspace every time and switches the main view without
                    // touching menus or the title.
                    this.CurrentWorkspace = WorkSpaceEnum.TOOLBOX;
                    mainForm.SwitchMainView(true);
                    break;
                default:
                    break;
            }
            //group
            switch (actionType) {
                case (int)ClientMessage.ActionType.CLOUD_FILE_LIST:
                case (int)ClientMessage.ActionType.CLOUD_FILE_RECYCLE:
                case (int)ClientMessage.ActionType.CLOUD_FILE_DELETE:
                case (int)ClientMessage.ActionType.CLOUD_FILE_RENAME:
                case (int)ClientMessage.ActionType.CLOUD_FILE_FD_CREATE:
                case (int)ClientMessage.ActionType.CLOUD_FILE_PASTE:
                case (int)ClientMessage.ActionType.CLOUD_FILE_UPLOAD:
                case (int)ClientMessage.ActionType.CLOUD_FILE_DOWNLOAD:
                case (int)ClientMessage.ActionType.CLOUD_FILE_SHARE:
                case (int)ClientMessage.ActionType.SAFE_PASSWD_SET:
                case (int)ClientMessage.ActionType.SAFE_PASSWD_MODIFY:
                case (int)ClientMessage.ActionType.SAFE_PASSWD_VERIFY:
                case (int)ClientMessage.ActionType.SEL_LABEL:
                case (int)ClientMessage.ActionType.SEL_FILE_LABEL:
                case (int)ClientMessage.ActionType.OPEN_FILE:
                case (int)ClientMessage.ActionType.DELETE_FILE:
                case (int)ClientMessage.ActionType.IMAGE_VIEWER:
                case (int)ClientMessage.ActionType.GET_PREVIEW_URL:
                case (int)ClientMessage.ActionType.GET_FOC_ORIGIN:
                case (int)ClientMessage.ActionType.GET_ATTACHMENT:
                case (int)ClientMessage.ActionType.MY_BACKUP_BACKUP:
                case (int)ClientMessage.ActionType.CLOUD_FILE_ROOT:
                case (int)ClientMessage.ActionType.SYNC_GET_ROOT:
                case (int)ClientMessage.ActionType.DELETE_LABEL_FILE:
                case (int)ClientMessage.ActionType.COPY_TO_START:
                case (int)ClientMessage.ActionType.FD_OPEN:
                case (int)ClientMessage.ActionType.PAST_EAR_BANKUP:
                case MsgType.FILE_MOVE:
                case MsgType.FILE_MOVE_TO:
                case MsgType.FILE_TO_SAFE:
                case MsgType.FILE_SHARE_BY_CLOUD:
                case MsgType.FILE_SHARE_BY_LAN:
                case MsgType.QRCODE_NEW_WINDOW:
                case MsgType.UPLOAD_FILE:
                case MsgType.FILE_FWD:
                    // Every code listed above, including the MsgType constants, goes to the file
                    // model unchanged, and the model chooses the operation.
                    fileViewModel.DoActionAboutFile(actionType, param);
                    break;
                case (int)ClientMessage.ActionType.SORT_AS_NAME:
                case (int)ClientMessage.ActionType.SORT_SIZE:
                case (int)ClientMessage.ActionType.SORT_TYPE:
                case (int)ClientMessage.ActionType.SORT_CTIME:
                    DoActionAboutSort(actionType, param);
                    break;
                case (int)ClientMessage.ActionType.OPEN_FILE_PERVIOUS:
                    Goback(param);
                    break;
                case (int)ClientMessage.ActionType.OPEN_FILE_NEXT:
                    // Forward, like UPDATE_VIEW below, goes to the group model while a group
                    // screen is open and to the file model otherwise.
                    if (this.CurrentWorkspace == WorkSpaceEnum.GROUP_MANAGE_DETAILS || this.CurrentWorkspace == WorkSpaceEnum.GROUP_MANAGE) {
                        this.groupModel.Forward();
                    } else {
                        fileViewModel.Forward();
                    }
                    break;
                // Refresh target depends on the workspace: group model, notice list without the
                // all-users flag, system messages, or the file model as the fallback.
                case (int)ClientMessage.ActionType.UPDATE_VIEW:
                    if (this.CurrentWorkspace == WorkSpaceEnum.GROUP_MANAGE_DETAILS || this.CurrentWorkspace == WorkSpaceEnum.GROUP_MANAGE) {
                        this.groupModel.UpdateView();
                    } else if (this.CurrentWorkspace == WorkSpaceEnum.HOME_INFORMATION || this.CurrentWorkspace == WorkSpaceEnum.HOME_NOTICE) {
                        mainForm.NoticeListView.GetReceiveNotices(false);
                    } else if (this.CurrentWorkspace == WorkSpaceEnum.HOME_REMIND) {
                        mainForm.NoticeListView.GetSystemMsg();
                    } else {
                        fileViewModel.UpdateView();
                    }
                    break;
                case (int)ClientMessage.ActionType.SELECTED_CHANGED:
                    // The 'as' cast yields null when param[0] is not a List<object>, and
                    // FileSelectChange reads Count straight away.
                    FileSelectChange(param[0] as List<object>);
                    break;
                case (int)ClientMessage.ActionType.CLOUD_SHARE://我已共享
                case (int)ClientMessage.ActionType.CLOUD_CLOSE_SHARE://撤销共享
                case (int)ClientMessage.ActionType.CLOUD_OPEN_SHARE://开启共享
                case (int)ClientMessage.ActionType.CLOUD_SHARE_DETAILS://共享详情
                case (int)ClientMessage.ActionType.CLOUD_SHARE_PAW_SAVE://共享详情页面保存
                case (int)ClientMessage.ActionType.CLOUD_SHARE_PAW_RESET://共享详情页面重置
                case (int)ClientMessage.ActionType.CLOUD_SHARE_DEL://共享详情页面删除
                    // These share actions also reset the title to the shared-library title before
                    // the share handler runs, while SHARE_LINK and CREATE_NEW_SHARE_FOLDER below
                    // leave the title as it is.
                    mainForm.SetTitle(Properties.Resources.sharere, "共享云库");
                    fileViewModel.DoActionAboutShare(actionType, param);
                    break;
                case MsgType.SHARE_LINK:
                case MsgType.CREATE_NEW_SHARE_FOLDER:
                    fileViewModel.DoActionAboutShare(actionType, param);
                    break;
                case (int)ClientMessage.ActionType.GROUP_GET_LIST: //接收群组列表
                case (int)ClientMessage.ActionType.GROUP_ADD: //创建群组
                case (int)ClientMessage.ActionType.GROUP_EDIT: //编辑群组
                case (int)ClientMessage.ActionType.GROUP_READ: //查看群组详情
                case (int)ClientMessage.ActionType.GROUP_EXIT://退出群组
                case (int)ClientMessage.ActionType.GROUP_EXIT_ALL://回到群组列表或个人信息界面
                case (int)ClientMessage.ActionType.GROUP_DEL: //删除群组
                case ActionType.GROUP_ADD_MEMBER:
                        this.groupModel.DoActionAboutGroup(actionType, param);
                    break;
                case (int)ClientMessage.ActionType.GET_RECYCLE_FILE_LIST:
                case (int)ClientMessage.ActionType.COMPLETELY_DEL_RECYCLE:
                case (int)ClientMessage.ActionType.RESTORE_FILE_FROM_RECYCLE:
                case (int)ClientMessage.ActionType.SORT_RECYCLE_BACKUP_TIME:
                case ActionType.ACTION_RECYCLE_CLEAR:
                    fileViewModel.DoActionAboutRecycle(actionType, param);
                    break;
                case (int)ClientMessage.ActionType.DELETE_TASK:
                case (int)ClientMessage.ActionType.OPEN_TASK_FOLDER:
                case (int)ClientMessage.ActionType.PAUSE_TASK:
                case (int)ClientMessage.ActionType.ADD_BACKUP:
                case (int)ClientMessage.ActionType.GO_SYNC_DOC:
                case (int)ClientMessage.ActionType.PAUSE_ALL:
                case (int)ClientMessage.ActionType.REFRESH:
                case (int)ClientMessage.ActionType.ADD_SYNC:
                case (int)ClientMessage.ActionType.OPEN_SYNC_DOC:
                case (int)ClientMessage.ActionType.GO_BACKUP:
                case (int)ClientMessage.ActionType.OPEN_BACKUP_DOC:
                case (int)ClientMessage.ActionType.TASK_PROGRESS:
                case (int)ClientMessage.ActionType.DELTE_BACKUP_INFO:
                case (int)ClientMessage.ActionType.BEIGIN_SYNC:
                case (int)ClientMessage.ActionType.FINISH_SYNC:
                case (int)ClientMessage.ActionType.SYNC_RE_QUERY_FAIL:
                case (int)ClientMessage.ActionType.SYNC_UPLOAD_PROCESS:
                case (int)ClientMessage.ActionType.SYNC_DOWNLOAD_PROCESS:
                case (int)ClientMessage.ActionType.FILE_PROGRESS:
                case (int)ClientMessage.ActionType.SYNC_RE_UPLOAD_ERROR_FILE:
                case (int)ClientMessage.ActionType.FOCRETRYSYNCTASK:
                case (int)ClientMessage.ActionType.OPENLABELFILE:
                    this.syncFileModel.DoActionAboutSync(actionType, param);
                    break;
                case (int)ClientMessage.ActionType.GETFFTTRANSFERCOUNT_RETURN:
                case (int)ClientMessage.ActionType.GET_TRANSFER_FFT_SUCCESS:
                case (int)ClientMessage.ActionType.GET_TRANSFER_FFT_ERROR:
                case (int)ClientMessage.ActionType.GETFFTMYFILECOUNT_RETURN:
                case (int)ClientMessage.ActionType.GETRECEIVEFFTFILES_RETURN:
                case (int)ClientMessage.ActionType.GETSEND_LASTDATE_FILE_RETURN:
                case ActionType.ACTION_FFT_TRANSFER_NEW:
                case ActionType.ACTION_FFT_TRANSFER_SETTING:
                case ActionType.ACTION_FFT_TRANSFER_CLOSE:
                case ActionType.ACTION_FFT_TRANSFER_COPY:
                case ActionType.ACTION_FFT_TRANSFER_DELETE:
                    fileViewModel.DoActionAboutFFT(actionType, param);
                    break;
                case (int)ClientMessage.ActionType.LINKS_LIST:
                case (int)ClientMessage.ActionType.LINK_SRCFILE_LIST:
                case (int)ClientMessage.ActionType.LINK_CANCEL_ONE:
                case (int)ClientMessage.ActionType.LINK_CANCEL_LIST:
                case (int)ClientMessage.ActionType.LINK_GET_DETAIL:
                case (int)ClientMessage.ActionType.LINK_SAVE:
                    fileViewModel.DoActionAboutLink(actionType, param);
                    break;
                case (int)ClientMessage.ActionType.GO_SEARCH_SETTING://点击检索项设置按钮
                    mainForm.ShowSearchSetting();
                    break;
                case (int)ClientMessage.ActionType.SEARCH://点击检索按钮
                    // Hides the search settings panel before the search runs, so the panel does
                    // not stay open over the results.
                    mainForm.SearchSetting.Visible = false;
                    fileViewModel.DoActionAboutSearch(actionType, param);
                    break;
                case (int)ClientMessage.ActionType.SEARCH_RESULT:
                    // preWorkspace is saved explicitly before the setter saves the same value
                    // again. Goback reads it to restore the screen the search started from. The
                    // result list is replaced on every call, even when already on the results
                    // view.
                    if (this.CurrentWorkspace != WorkSpaceEnum.SEARCH_CONTENT) {
                        this.preWorkspace = this.CurrentWorkspace;
                        this.CurrentWorkspace = WorkSpaceEnum.SEARCH_CONTENT;
                        mainForm.ChangeContentView(ContentView.SEARCH_RESULT_VIEW);
                        mainForm.MainMenubar.SetMenuByActionType(actionType, false);
                        mainForm.MainToolbar.SetBackNextBtnEnabled(true, false);
                        mainForm.MainToolbar.SetPath("全文检索结果：");
                    }
                    mainForm.SearchResultView.SetResultList(param[0] as List<SearchResultObject>);
                    break;
                case (int)ClientMessage.ActionType.BACKUP_START://开启备份任务
                case (int)ClientMessage.ActionType.BACKUP_PAUSE://暂停备份任务
                case (int)ClientMessage.ActionType.BACKUP_DEL://删除备份任务
                case (int)ClientMessage.ActionType.BACKUP_NEW://新建备份任务
                case (int)ClientMessage.ActionType.OPEN_BACKUP_DIR://打开备份任务文件目录
                case (int)ClientMessage.ActionType.BACKUP_SET://备份设置
                case (int)ClientMessage.ActionType.BACKUP_SET_CHANGE://修改备份任务
                case (int)ClientMessage.ActionType.BACKUP_CHANGE_START://备份任务修改启用状态
                case (int)ClientMessage.ActionType.BACKUP_ERROR_LIST://查看备份失败记录
                    fileViewModel.DoActionAboutBackup(actionType, param);
                    break;
                case (int)ListViewSwitch.SWITCH_VIEW: //切换视图
                    fileViewModel.SwitchView();
                    break;
                case (int)ClientMessage.ActionType.NEW_COOPERATION: //新建协作撰文
                    mainForm.CpListView.NewCooperation();
                    break;
                case (int)ClientMessage.ActionType.GET_COOPERATION_FILE_LIST:
                    if (this.CurrentWorkspace != WorkSpaceEnum.COOPERATION_FILE_LIST) {
                        this.CurrentWorkspace = WorkSpaceEnum.COOPERATION_FILE_LIST;
                        mainForm.ChangeContentView(ContentView.FILE_LIST_VIEW);
                        mainForm.MainMenubar.SetMenuByActionType(actionType , false);
                        mainForm.MainToolbar.SetBackNextBtnEnabled(true, false);
                        // param[0] is read as a CooperationView only on entry to set the menu's
                        // buttons. The cooperation model gets every call.
                        mainForm.MainMenubar.MenuCpFiles.SetButtonShow(param[0] as CooperationView);
                    }
                    fileViewModel.DoActionAboutCooperation(actionType, param);
                    break;
                case (int)ClientMessage.ActionType.FININSH_COOP_FILES://完成协作文件
                case (int)ClientMessage.ActionType.PAUSE_COOP_FILE://暂停协作文件
                case (int)ClientMessage.ActionType.ADD_COOP_MAINFILE://添加主文件
                case (int)ClientMessage.ActionType.SET_COOP_MAINFILE://设置主文件
                case (int)ClientMessage.ActionType.CLOUD_COOP_OPENFILE://文件详情列表双击操作
                    fileViewModel.DoActionAboutCooperation(actionType, param);
                    break;
                case (int)ClientMessage.ActionType.GETLIBRARYFILES:
                    if (this.CurrentWorkspace != WorkSpaceEnum.ENTERPRISE_LIB_FILE_LIST) {
                        this.CurrentWorkspace = WorkSpaceEnum.ENTERPRISE_LIB_FILE_LIST;
                        mainForm.ChangeContentView(ContentView.FILE_LIST_VIEW);
                        mainForm.MainMenubar.SetMenuByActionType(actionType, false);
                        mainForm.MainToolbar.SetBackNextBtnEnabled(true, false);

                        // The library data from param[0] is kept on the menu. FileSelectChange
                        // later uses its managerId as a fallback when the current folder has none.
                        mainForm.MainMenubar.MenuEpLibFile.EpLibData = param[0] as EpLibData;
                    }
                    fileViewModel.DoActionAboutEnterpriseLib(actionType, param);
                    break;
                case (int)ClientMessage.ActionType.GO_COMPANY_LIB_AUDIT:
                    if (this.CurrentWorkspace != WorkSpaceEnum.ENTERPRISE_LIB_AUDIT) {
                        this.CurrentWorkspace = WorkSpaceEnum.ENTERPRISE_LIB_AUDIT;
                        mainForm.ChangeContentView(ContentView.ENTERPRISELIB_AUDIT);
                        mainForm.MainMenubar.SetMenuByActionType(actionType, false);
                        mainForm.MainToolbar.SetBackNextBtnEnabled(true, false);
                        mainForm.MainMenubar.MenuAudit.SetButtonSelect(true, false, false);
                        // On entry this calls DoAction again with GETCOMPANYUSERAPPLY, which is
                        // handled further down this switch. That shows the delete button and loads
                        // user applications as the audit screen's first tab.
                        Program.MainController.DoAction((int)ClientMessage.ActionType.GETCOMPANYUSERAPPLY);
                    }
                    break;
                case (int)ClientMessage.ActionType.CLOUD_LIB_OPENFILE://文件详情列表双击操作
                case (int)ClientMessage.ActionType.LIB_FILE_SAVEFILE://文件保存
                case (int)ClientMessage.ActionType.LIB_FILE_SEND://保存发送
                case (int)ClientMessage.ActionType.GETBYCOMPANY:
                case (int)ClientMessage.ActionType.SAVEFILETOLIBRARY:
                case (int)ClientMessage.ActionType.ADD_COMPANY_LIB_FILE://添加文件
                case (int)ClientMessage.ActionType.EPLIB_FILE_ADD_FOLDER://添加文件夹
                case (int)ClientMessage.ActionType.EPLIB_FILE_RENAME://重命名
                case ActionConstant.ACTION_EPLIB_AUTHORITY_MANAGE://权限管理
                    fileViewModel.DoActionAboutEnterpriseLib(actionType, param);
                    break;
                case (int)ClientMessage.ActionType.GETCOMPANYPEND://审批中
                    // The three audit tabs differ in the delete button: it is hidden for pending
                    // items and shown for checked items and user applications.
                    Program.UI.MainForm.MainMenubar.MenuAudit.DeleteButtonVisible(false);
                    Program.UI.MainForm.EpLibManageView.GetCompanyPend();
                    break;
                case (int)ClientMessage.ActionType.GETCOMPANYCHECKED://已审批
                    Program.UI.MainForm.MainMenubar.MenuAudit.DeleteButtonVisible(true);
                    Program.UI.MainForm.EpLibManageView.GetCompanyChecked();
                    break;
                case (int)ClientMessage.ActionType.GETCOMPANYUSERAPPLY://用户申请
                    Program.UI.MainForm.MainMenubar.MenuAudit.DeleteButtonVisible(true);
                    Program.UI.MainForm.EpLibManageView.GetCompanyUserApply();
                    break;
                case (int)ClientMessage.ActionType.DELETECOMPANYAPPROVAL://用户删除
                    Program.UI.MainForm.EpLibManageView.DeleteCompanyApproval();
                    break;
                default:
                    break;
            }
        }



        /// <summary>
        /// Maps a generic sort action to the field name used by the current workspace, then
        /// re-requests that workspace's data. When param is not null, param[0] holds the order as
        /// text; otherwise the order is "asc".
        /// </summary>
        public void DoActionAboutSort(int actionType, object[] param)
        {
            WorkSpaceEnum curWork = this.CurrentWorkspace;
            string sortType;
            string sortOrder;
            if (param != null) {
                sortOrder = param[0].ToString();
            } else {
                sortOrder = "asc";
            }

            switch (actionType) {
                case (int)ClientMessage.ActionType.SORT_AS_NAME: //按名称排序
                    sortType = "fileName";
                    break;
                // Example: SORT_SIZE gives "size", but "fileSize" in received files and
                // "ftpStatus" in the FFT transfer workspace.
                case (int)ClientMessage.ActionType.SORT_SIZE: //按大小排序
                    sortType = "size";
                    if (curWork == WorkSpaceEnum.MYRECEIVE_FILE) {
                        sortType = "fileSize";
                    } else if (curWork == WorkSpaceEnum.TRANSFER_FFT) {
                        sortType = "ftpStatus";
                    }
                    break;
                case (int)ClientMessage.ActionType.SORT_TYPE: // 按类型排序
                    sortType = "fileExt";
                    // SORT_TYPE gives "fileExt" except in received files, where the field is
                    // "fileSize".
                    if (curWork == WorkSpaceEnum.MYRECEIVE_FILE) {
                        sortType = "fileSize";
                    }
                    break;
                case (int)ClientMessage.ActionType.SORT_CTIME: // 按时间排序
                    //云盘存储-排序按修改时间排序
                    if (curWork == WorkSpaceEnum.RECYCLE_BIN) {
                        sortType = "deletetime";
                    } else if (curWork == WorkSpaceEnum.FILE_LINK) {
                        sortType = "shareTime";
                    } else if (curWork == WorkSpaceEnum.MYRECEIVE_FILE) {
                        sortType = "receiveTime";
                    } else if (curWork == WorkSpaceEnum.TRANSFER_FFT) {
                        sortType = "ctime";
                    } else {
                        sortType = "mtime";
                    }
                    break;
                default:
                    sortType = "fileName";
                    break;
            }

            // Each workspace has its own request method. Workspaces in the last group, and any not
            // listed, ignore the sort.
            switch (curWork) {
                case WorkSpaceEnum.PERSONAL_CENTER_MY_DOCUMENT:
                case WorkSpaceEnum.SAFE_BOX_MY_DOCUMENT:
                case WorkSpaceEnum.TRANSFER_FFT_FILE:
                case WorkSpaceEnum.MY_BACKUP:
                    fileViewModel.RequestFileInfoList(fileViewModel.CurrentParentId, sortType, sortOrder);
                    break;
                case WorkSpaceEnum.FILE_LINK:
                    fileViewModel.RequestMyLink(sortType, sortOrder);
                    break;
                case WorkSpaceEnum.PERSONAL_CENTER_MY_LABEL:
                case WorkSpaceEnum.SAFE_BOX_MY_LABEL:
                    fileViewModel.RequestLabeFilelList(fileViewModel.CurrentParentId, sortType, sortOrder);
                    break;
                case WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE:
                    fileViewModel.GetEnterFileShare(fileViewModel.CurrentParentFile, sortType, sortOrder);
                    break;
                case WorkSpaceEnum.RECYCLE_BIN:
                    fileViewModel.RequestRecycleList("", sortType, sortOrder);
                    break;
                case WorkSpaceEnum.ENTERPRISE_LIB_FILE_LIST:
                    // Example: SORT_SIZE here starts as "size" and is sent as "fileSize". With no
                    // current parent, or one without an Id, the first level is requested instead
                    // of the parent's children.
                    if (sortType.Equals("size")) {
                        sortType = "fileSize";
                    }
                    if (this.FileViewModel.CurrentParentFile == null || string.IsNullOrEmpty(this.fileViewModel.CurrentParentFile.Id)) {
                        this.fileViewModel.GetEnterNewParentFile_First(sortType, sortOrder);
                    } else {
                        this.fileViewModel.GetEnterNewParentFile(this.fileViewModel.CurrentParentFile, sortType, sortOrder);
                    }
                    break;
                case WorkSpaceEnum.TRANSFER_FFT:
                case WorkSpaceEnum.MYRECEIVE_FILE:
                    // These two workspaces do not pass sort values to a request. They store them
                    // on the model and let the file manager's SearchFile re-query with them.
                    this.fileViewModel.sortType = sortType;
                    this.fileViewModel.sortOrder = sortOrder;
                    Program.UI.MainForm.MainFileManger.SearchFile();
                    break;
                case WorkSpaceEnum.MYRECEIVE_FILE_LIST:
                    fileViewModel.RequestReceiveInfoList(fileViewModel.CurrentParentFile, sortType, sortOrder);
                    break;
                case WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER:
                case WorkSpaceEnum.SAFE_BOX_PASS_WORD:
                case WorkSpaceEnum.GROUP_MANAGE:
                case WorkSpaceEnum.GROUP_MANAGE_DETAILS:
                case WorkSpaceEnum.SYNCHRONOUS_MANAGE:
                case WorkSpaceEnum.SEARCH_CONTENT:
                case WorkSpaceEnum.COOPERATION_DOING:
                case WorkSpaceEnum.COOPERATION_CLOSED:
                case WorkSpaceEnum.COOPERATION_FILE_LIST:
                case WorkSpaceEnum.ENTERPRISE_LIB:
                case WorkSpaceEnum.ENTERPRISE_LIB_AUDIT:
                case WorkSpaceEnum.FFT_FILECREATE:
                default:
                    break;
            }
        }

        /// <summary>
        /// 文件选择时设置菜单
        /// </summary>
        /// <param name="fileList"></param>
        private void FileSelectChange(List<object> fileList)
        {
            // Updates the menus to match the selection. The selection is stored on the model
            // first, so menu actions taken afterwards act on these items. Each workspace has its
            // own rules, and workspaces not listed leave the menus as they are.
            this.FileViewModel.SelectedItemData = fileList;
            if (this.CurrentWorkspace == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER)//共享云库
            {
                // Only a single selection is inspected. Any other count, including zero, goes to
                // the else branch below and disables the share buttons.
                if (fileList.Count == 1)//单选
                {
                    NorsarelFileInfo file = fileList[0] as NorsarelFileInfo;
                    // An item whose JSON field otherType is "1" hides and disables the share
                    // buttons and the permission version. It returns early, skipping the status
                    // checks.
                    if ("1".Equals(file.GetStringValueOfJson("otherType"))) {
                        //全局选项中的共享等按钮不可见
                        mainForm.MainMenubar.MenuShare.SetBtnHideVisiable(true);
                        mainForm.MainMenubar.MenuShare.SetBtnEnabled(false);
                        mainForm.MainMenubar.MenuCloudCenter.SetPermissionVersionVisible(false);
                        return;
                    } else {
                        //共享状态
                        mainForm.MainMenubar.MenuShare.SetBtnEnabled(true);
                        int status = file.GetIntValueOfJson("status");
                        // A status of 0 is passed as true to SetShareStatus. The permission
                        // version is shown only when fileSharePermissionViews is neither empty nor
                        // the literal "[]".
                        mainForm.MainMenubar.MenuShare.SetShareStatus(status == 0);
                        //是否是专版
                        string permissions = file.GetStringValueOfJson("fileSharePermissionViews");
                        if (string.IsNullOrEmpty(permissions) || string.Equals("[]", permissions)) {
                            mainForm.MainMenubar.MenuCloudCenter.SetPermissionVersionVisible(false);
                        } else {
                            mainForm.MainMenubar.MenuCloudCenter.SetPermissionVersionVisible(true);
                        }
                    }
                } else//多选
                {
                    mainForm.MainMenubar.MenuShare.SetBtnHideVisiable(false);
                    mainForm.MainMenubar.MenuShare.SetBtnEnabled(false);
                }
            } else if (this.CurrentWorkspace == WorkSpaceEnum.SYNCHRONOUS_MANAGE)//同步中心
            {
                // The pause button starts enabled and the first item's paused state becomes the
                // reference. Any selected folder whose paused state differs then disables it.
                // Example: first paused, second running, so the button ends disabled.
                mainForm.MainMenubar.MenuSyncFile.SetPauseSyncEnabled(true);
                //设置暂停同步和开启同步按钮同步暂停状态
                if (fileList.Count > 0) {
                    SyncFoldInfo info = fileList[0] as SyncFoldInfo;
                    SyncFoldUnit unit = syncFileModel.GetSyncFoldUnit(info);
                    if (unit != null) {
                        mainForm.MainMenubar.MenuSyncFile.SetPauseSyncStatus(unit.IsSyncPaused);
                    }
                }
                // Read back from the menu rather than from the first unit. If the first item had
                // no unit, the menu's previous status is used as the reference.
                bool isSyncPaused = mainForm.MainMenubar.MenuSyncFile.GetPauseSyncStatus();
                foreach (object obj in fileList) {
                    SyncFoldInfo info = obj as SyncFoldInfo;
                    SyncFoldUnit unit = syncFileModel.GetSyncFoldUnit(info);
                    if (unit != null) {
                        if (isSyncPaused != unit.IsSyncPaused) {
                            mainForm.MainMenubar.MenuSyncFile.SetPauseSyncEnabled(false);
                        }
                    }
                }
                //设置同步覆盖选项是否可见状态位
                mainForm.MainMenubar.MenuSyncFile.SetBackupRecoveryVisible(false);
                if (fileList.Count == 1) {
                    SyncFoldInfo info = fileList[0] as SyncFoldInfo;
                    if (info.SyncType == 1) {
                        mainForm.MainMenubar.MenuSyncFile.SetBackupRecoveryVisible(true);
                    }
                }
            } else if (this.CurrentWorkspace == WorkSpaceEnum.PERSONAL_CENTER_MY_DOCUMENT
                || this.CurrentWorkspace == WorkSpaceEnum.PERSONAL_CENTER_MY_LABEL) {//我的文档 和个人标记
                // Sharing starts enabled. With nothing selected, sharing stays enabled and the
                // details are hidden. With several items, sharing is disabled and the details
                // hidden. A single item goes to the rules below.
                mainForm.MainMenubar.MenuCloudCenter.SetShareButtonEnabled(true);
                mainForm.MainMenubar.MenuCloudCenter.SetCreateShareVisible(true);
                if (fileList.Count == 0) {
                    mainForm.MainMenubar.MenuCloudCenter.SetShareButtonEnabled(true);
                    mainForm.MainMenubar.MenuCloudCenter.SetControlVisiblity(false);
                } else if (fileList.Count > 1) {
                    mainForm.MainMenubar.MenuCloudCenter.SetShareButtonEnabled(false);
                    mainForm.MainMenubar.MenuCloudCenter.SetControlVisiblity(false);
                } else {
                    NorsarelFileInfo file = fileList[0] as NorsarelFileInfo;
                    // Sharing is disabled for a null item or FileType 1. The detail controls show
                    // for files and for non-NorsarelFileInfo items.
                    if (file == null || file.FileType == 1) {
                        mainForm.MainMenubar.MenuCloudCenter.SetShareButtonEnabled(false);
                    }
                    if (file != null) {
                        mainForm.MainMenubar.MenuCloudCenter.SetControlVisiblity(file.IsFile() == true);
                    } else {
                        mainForm.MainMenubar.MenuCloudCenter.SetControlVisiblity(true);
                    }
                }
            } else if (this.CurrentWorkspace == WorkSpaceEnum.SAFE_BOX_MY_DOCUMENT || this.CurrentWorkspace == WorkSpaceEnum.SAFE_BOX_MY_LABEL) {//我的文档 和个人标记
                // The safe box shows details only for one selected item. They appear for a file or
                // for an item that is not a NorsarelFileInfo, and are hidden for a folder.
                if (fileList.Count == 0 || fileList.Count > 1) {
                    mainForm.MainMenubar.MenuSafeBox.SetControlVisiblity(false);
                } else {
                    NorsarelFileInfo file = fileList[0] as NorsarelFileInfo;
                    if (file != null) {
                        mainForm.MainMenubar.MenuSafeBox.SetControlVisiblity(file.IsFile() == true);
                    } else {
                        mainForm.MainMenubar.MenuSafeBox.SetControlVisiblity(true);
                    }
                }
            } else if (this.CurrentWorkspace == WorkSpaceEnum.MY_BACKUP) {
                // Buttons start fully enabled and each item can narrow them, so later items
                // override earlier ones. A running backup task calls SetButtonEnabled(true, false,
                // true), and other items defer to SetButtonEnabledByBackupStatus. The foreach
                // casts every element to NorsarelFileInfo.
                mainForm.MainMenubar.MenuBackup.SetButtonEnabled(true, true, true);
                foreach (NorsarelFileInfo info in fileList) {
                    if (info.ObjType == FileObjectType.BackupFileView) {
                        SyncFoldUnit unit = this.fileViewModel.GetSyncFoldUnit(info.Tag as SyncFoldInfo);
                        if (unit != null && unit.IsRunning()) {
                            mainForm.MainMenubar.MenuBackup.SetButtonEnabled(true, false, true);
                        }
                    } else {
                        mainForm.MainMenubar.MenuBackup.SetButtonEnabledByBackupStatus();
                    }
                }
            } else if (this.CurrentWorkspace == WorkSpaceEnum.ENTERPRISE_LIB_FILE_LIST) {
                if (fileList.Count == 1) {
                    NorsarelFileInfo file = fileList[0] as NorsarelFileInfo;
                    if (file != null) {
                        string permission = file.GetStringValueOfJson("permission");
                        string managerId = file.GetStringValueOfJson("managerId");
                        int nodeType = file.GetIntValueOfJson("nodeType");
                        // 0 创建者，1 管理员， 2编辑用户， 3只读用户
                        mainForm.MainMenubar.MenuEpLibFile.SetBtnVisible(GetCurrentParentTag(), file);
                        if (file.IsFold()) {
                            mainForm.EplibDetailPanel.SetNodeDetailData(file);
                        } else {
                            mainForm.EplibDetailPanel.SetFileDetailData(file);
                        }
                    }
                } else {
                    EpLibData data = Program.UI.MainForm.MainMenubar.MenuEpLibFile.EpLibData;
                    // With zero or several items, the current folder's managerId is used. When it
                    // is empty or the literal "null", the library data stored by GETLIBRARYFILES
                    // is used instead.
                    string managerId = this.fileViewModel.CurrentParentFile == null ? null : this.fileViewModel.CurrentParentFile.GetStringValueOfJson("managerId");
                    if (string.IsNullOrEmpty(managerId) || string.Equals(managerId, "null")) {
                        managerId = data.managerId;
                    }
                    bool hasFold = false;
                    foreach (NorsarelFileInfo file in fileList) {
                        // Looks for any selected folder with nodeType 0 and stops at the first
                        // one. The result, the count and the managerId decide which buttons stay
                        // visible.
                        if (file.IsFold() && file.GetIntValueOfJson("nodeType") == 0) {
                            hasFold = true;
                            break;
                        }
                    }
                    mainForm.EplibDetailPanel.SetEplibDetailData();
                    mainForm.MainMenubar.MenuEpLibFile.SetBtnVisibleByPermission(GetCurrentParentTag(), hasFold, fileList.Count, managerId);
                }
            } else if (this.CurrentWorkspace == WorkSpaceEnum.MYRECEIVE_FILE) {
                if (fileList.Count == 0) {
                    Program.UI.MainForm.MainMenubar.MenuRecieve.SetButtonEnabled(false, false, false);
                } else if (fileList.Count == 1) {
                    NorsarelFileInfo file = fileList[0] as NorsarelFileInfo;
                    if (file != null) {
                        // The first flag is true when ReceiveType is not the empty string, null
                        // included. Plain folders, whose ReceiveType is empty, get it false. The
                        // second flag follows IsFile.
                        if (file.ReceiveType != "") {
                            Program.UI.MainForm.MainMenubar.MenuRecieve.SetButtonEnabled(true, file.IsFile(), true);
                        } else if (file.ReceiveType == "") {//普通文件夹不能删除
                            Program.UI.MainForm.MainMenubar.MenuRecieve.SetButtonEnabled(false, file.IsFile(), true);
                        }
                    }
                } else {
                    Program.UI.MainForm.MainMenubar.MenuRecieve.SetButtonEnabled(false, false, true);
                }
            }
        }

        /// <summary>
        /// Returns the current parent folder's Tag as text, or an empty string when there is no
        /// parent or no tag, so the menu always gets a non-null key.
        /// </summary>
        private string GetCurrentParentTag()
        {
            NorsarelFileInfo parent = this.fileViewModel.CurrentParentFile;
            if (parent == null || parent.Tag == null) {
                return string.Empty;
            }
            return parent.Tag.ToString();
        }

        /// <summary>
        /// Broadcasts the confirmed state to the callback, resets each sync task's first-run status
        /// on disconnect, then informs the file model and transfer manager. When called from the
        /// network timer it runs on a pool thread.
        /// </summary>
        public void SetConnectedState(bool connected)
        {
            Program.IMFormCallback.ActionCallback((int)MobileCloud.Message.ClientMessage.ActionType.SET_CONNECTED_STATE, connected);
            if (!connected) {
                syncFileModel.ResetAllSyncFirstStatus();
            }
            fileViewModel.SetConnectedState(connected);
            fileTransferManage.SetConnectedState(connected);
        }

        public void Goback(object[] param)
        {
            if (this.CurrentWorkspace == WorkSpaceEnum.GROUP_MANAGE_DETAILS) {
                this.groupModel.Goback(param);
            } else if (this.CurrentWorkspace == WorkSpaceEnum.HOME_NOTICE_CONTENT) //通知内容
              {
                // Clears the content view, then reopens the list it came from with false, so that
                // list does not reload. If preWorkspace is neither list, only the content is
                // cleared.
                Program.UI.MainForm.NoticeContentView.ClearView();
                if (this.preWorkspace == WorkSpaceEnum.HOME_INFORMATION)//从通知中返回
                {
                    Program.MainController.DoAction((int)ClientMessage.ActionType.GO_INFORMATION, false);//不从列表界面展开当前选中的通知内容。
                } else if (this.preWorkspace == WorkSpaceEnum.HOME_NOTICE)//从公告中返回
                  {
                    Program.MainController.DoAction((int)ClientMessage.ActionType.GO_NOTICE_LIST, false);
                }
            } else if (this.CurrentWorkspace == WorkSpaceEnum.SEARCH_CONTENT)//全文检索结果中的返回
              {
                // Builds a one-element argument {0} for fileViewModel.Goback. Setting
                // CurrentWorkspace here also leaves preWorkspace as SEARCH_CONTENT.
                object[] param1 = new object[1];
                param1[0] = 0;
                if (this.PreWorkspace == WorkSpaceEnum.PERSONAL_CENTER_MY_DOCUMENT) {
                    this.CurrentWorkspace = WorkSpaceEnum.PERSONAL_CENTER_MY_DOCUMENT;
                    mainForm.ChangeContentView(ContentView.FILE_LIST_VIEW);
                    mainForm.MainMenubar.SetMenuByActionType((int)ClientMessage.ActionType.GO_MY_DOCUMENT, false);
                    fileViewModel.Goback(param1);
                } else if (this.PreWorkspace == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE) {
                    this.CurrentWorkspace = WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE;
                    mainForm.ChangeContentView(ContentView.FILE_LIST_VIEW);
                    mainForm.MainMenubar.SetMenuByActionType((int)ClientMessage.ActionType.GOSHARECENTER_FILE, false);
                    fileViewModel.Goback(param1);
                } else if (this.PreWorkspace == WorkSpaceEnum.PERSONAL_CENTER_MY_LABEL) {
                    // The label workspaces restore only the view and menu, without calling the
                    // model's Goback. The safe box workspaces are restored only when the safe box
                    // is not locked; otherwise Back leaves the search results showing.
                    this.CurrentWorkspace = WorkSpaceEnum.PERSONAL_CENTER_MY_LABEL;
                    mainForm.ChangeContentView(ContentView.FILE_LIST_VIEW);
                    mainForm.MainMenubar.SetMenuByActionType((int)ClientMessage.ActionType.GOPERSONALCENTER, false);
                } else if (this.PreWorkspace == WorkSpaceEnum.SAFE_BOX_MY_DOCUMENT) {
                    if (Program.UI.MainForm.MainMenubar.MenuSafeBox.IsLocked() == false) {
                        this.CurrentWorkspace = WorkSpaceEnum.SAFE_BOX_MY_DOCUMENT;
                        mainForm.ChangeContentView(ContentView.FILE_LIST_VIEW);
                        mainForm.MainMenubar.SetMenuByActionType((int)ClientMessage.ActionType.SAFEBOX_MY_FILE, false);
                        fileViewModel.Goback(param1);
                    }
                } else if (this.PreWorkspace == WorkSpaceEnum.SAFE_BOX_MY_LABEL) {
                    if (Program.UI.MainForm.MainMenubar.MenuSafeBox.IsLocked() == false) {
                        this.CurrentWorkspace = WorkSpaceEnum.SAFE_BOX_MY_LABEL;
                        mainForm.ChangeContentView(ContentView.FILE_LIST_VIEW);
                        mainForm.MainMenubar.SetMenuByActionType((int)ClientMessage.ActionType.SAFEBOX_MY_LABEL, false);
                    }
                } else if (this.PreWorkspace == WorkSpaceEnum.TRANSFER_FFT_FILE) {
                    // Returning from a search started in an FFT file folder lands on the parent
                    // TRANSFER_FFT workspace, not TRANSFER_FFT_FILE.
                    this.CurrentWorkspace = WorkSpaceEnum.TRANSFER_FFT;
                    mainForm.ChangeContentView(ContentView.FILE_LIST_VIEW);
                    mainForm.MainMenubar.SetMenuByActionType((int)ClientMessage.ActionType.DIRECTORY_FFT_FILE, false);
                    fileViewModel.Goback(param1);
                }
            } else if (this.CurrentWorkspace == WorkSpaceEnum.COOPERATION_FILE_LIST) {
                // Returns to whichever cooperation list was open before by replaying its
                // navigation action. That action's guard rebuilds the screen because the workspace
                // differs.
                if (this.PreWorkspace == WorkSpaceEnum.COOPERATION_DOING) {
                    this.DoAction((int)ClientMessage.ActionType.GO_COOPERATION);
                } else if (this.PreWorkspace == WorkSpaceEnum.COOPERATION_CLOSED) {
                    this.DoAction((int)ClientMessage.ActionType.GO_COOPERATION_2);
                }
            } else {// 安全团防错
                // Inside the safe box, Back is ignored while it is locked. Every other workspace
                // delegates to the file model with the caller's parameters.
                if (currentWorkspace == WorkSpaceEnum.SAFE_BOX_MY_DOCUMENT || currentWorkspace == WorkSpaceEnum.SAFE_BOX_MY_LABEL) {
                    if (Program.UI.MainForm.MainMenubar.MenuSafeBox.IsLocked() == false) {
                        fileViewModel.Goback(param);
                    }
                } else {
                    fileViewModel.Goback(param);
                }
            }
        }
        /// <summary>
        /// Shutdown runs in order: notify close, stop sync, clear the clipboard marker, dispose the
        /// UI and clear Program.UI, then delete the temporary folders. One exception abandons the
        /// remaining steps, and true is returned in every case.
        /// </summary>
        public bool ExitProgram()
        {
            try {
                Program.IMFormCallback.ActionCallback((int)MobileCloud.Message.ClientMessage.ActionType.CLOSE);
                syncFileModel.ExitSyncManage();
                ClearClipboard();
                Program.UI.Dispose();
                Program.UI = null;
                if (System.IO.Directory.Exists(FileViewModel.BackupRoot)) {
                    ClearBackupRoot();
                }
                if (Directory.Exists(userInfo.UserDefaultFilePath)) {
                    DirectoryInfo dirInfo = new DirectoryInfo(userInfo.UserDefaultFilePath);
                    // Only files directly in the folder lose their read-only attribute; files in
                    // subfolders keep it before the recursive delete.
                    FileInfo[] removeFiles = dirInfo.GetFiles();
                    foreach (FileInfo file in removeFiles) {
                        if (file.IsReadOnly) {
                            file.Attributes = FileAttributes.Normal;
                        }
                    }
                    Directory.Delete(userInfo.UserDefaultFilePath, true);
                }
            } catch (Exception e) {
            }
            return true;
        }

        /// <summary>
        /// Empties the backup root but keeps subfolders whose full path starts with the root
        /// followed by "_backup_". Example: with a root of D:\bk\, D:\bk\_backup_a is kept and
        /// D:\bk\tmp is removed. All file deletes share one try, so the first failure stops the
        /// rest, while each folder has its own try.
        /// </summary>
        private void ClearBackupRoot()
        {
            DirectoryInfo dirInfo = new DirectoryInfo(FileViewModel.BackupRoot);
            FileInfo[] removeFilesTemp = dirInfo.GetFiles();
            DirectoryInfo[] rms = dirInfo.GetDirectories();
            try {
                foreach (FileInfo file in removeFilesTemp) {
                    file.Delete();
                }
            } catch (Exception e) {
            }
            foreach (DirectoryInfo dir in rms) {
                if (!dir.FullName.StartsWith(FileViewModel.BackupRoot + "_backup_")) {
                    try {
                        Directory.Delete(dir.FullName, true);
                    } catch (Exception e) {
                    }
                }
            }
        }
        public void ClearClipboard() {
            try {
                StringCollection filePath = new StringCollection();
                filePath = Clipboard.GetFileDropList();
                // Clears the clipboard only when its first dropped path contains the list-view
                // marker, so file lists copied by other programs stay untouched.
                if (filePath.Count > 0 && filePath[0].IndexOf(Copy_FromListView) >= 0) {
                    Clipboard.Clear();
                }
            }catch(Exception e) {

            }
        }
        /// <summary>
        /// Shared by all instances. Keys run "file_watcher0", "file_watcher1" and so on with no
        /// gaps, because the index grows only when a watcher is added; ClearFileWatchers relies on
        /// that.
        /// </summary>
        public static Hashtable Pastewatchers = null;
        public static Hashtable watchers = null;

        /// <summary>
        /// Stop and start only the network poll; the sync-window timer keeps running.
        /// </summary>
        public void StopNetTimer()
        {
            netTimer.Stop();
        }
        public void StartNetTimer()
        {
            netTimer.Start();
        }

        /// <summary>
        /// Returns the user's BandWidth times 1024 when positive, and 104857600 otherwise.
        /// NetLimitSpeed halves either value.
        /// </summary>
        private int GetNetLimitSpeed()
        {
            if (userInfo.BandWidth > 0) {
                return userInfo.BandWidth * 1024;
            } else {
                return 104857600;
            }
        }
        /// <summary>
        /// Puts one watcher on each existing drop root. Each watches file names only, including
        /// subfolders, for new files matching the marker prefix followed by anything and ending in
        /// .caj. Creation happens only while Pastewatchers is null, so ClearFileWatchers must null
        /// it before calling here. Any error is shown in a message box.
        /// </summary>
        public static void CreatePasteFileWatchers()
        {
            try {
                if (Pastewatchers == null) {
                    int index = 0;
                    Hashtable hashtable = new Hashtable();
                    foreach (string drivestr in Util.GetDropRoots()) {
                        if (Directory.Exists(drivestr)) {
                            FileSystemWatcher _watcher = new FileSystemWatcher();
                            _watcher.Filter = string.Format("{0}*.caj", Copy_FromListView);
                            _watcher.NotifyFilter = NotifyFilters.FileName;
                            _watcher.Created += new System.IO.FileSystemEventHandler(FileWatcherCreated);
                            _watcher.IncludeSubdirectories = true;
                            _watcher.Path = drivestr;
                            _watcher.EnableRaisingEvents = true;
                            hashtable.Add("file_watcher" + index.ToString(), _watcher);
                            index++;
                        }
                    }
                    Pastewatchers = hashtable;
                    hashtable = null;
                }
            } catch (Exception ex) {
                MessageBox.Show(ex.Message, "DragNDrop Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        /// <summary>
        /// Runs on the watcher's thread. Exceptions from the drop handling are swallowed so they do
        /// not reach the watcher.
        /// </summary>
        private static void FileWatcherCreated(object sender, System.IO.FileSystemEventArgs e)
        {
            try {
                OnFileDropPathFound(e.FullPath);
            } catch (Exception ex) {
            }
        }

        /// <summary>
        /// The folder of the last marker file found. It is static, so it is shared by all
        /// instances.
        /// </summary>
        public static string dropPath = null;
        private static void OnFileDropPathFound(string dropedFilePath)
        {
            try {
                // Takes everything before the last separator. Example:
                // D:\work\_ListViewPaste_Temp1.caj gives D:\work.
                dropPath = dropedFilePath.Substring(0, dropedFilePath.LastIndexOf(System.IO.Path.DirectorySeparatorChar));
                // Paths containing AppData\Local\Temp are ignored. For any other path the watchers
                // are rebuilt, which disposes the one raising this event, and the marker file is
                // deleted.
                if (dropPath.IndexOf("AppData\\Local\\Temp") < 0) {
                    ClearFileWatchers(dropedFilePath);
                    if (System.IO.File.Exists(dropedFilePath)) {
                        System.IO.File.Delete(dropedFilePath);
                    }
                }
            } catch (System.Exception ex) {
            } finally {
                // Runs even if deleting the marker failed. It posts the paste with a fresh copy of
                // the path and a null second argument, on the watcher's thread.
                if (dropPath.IndexOf("AppData\\Local\\Temp") < 0) {
                    Program.MainController.DoAction((int)ClientMessage.ActionType.PAST_EAR_BANKUP, new object[] { new string(dropPath.ToCharArray()), null });
                }
            }
        }

        public static void ClearFileWatchers(string dropedFilePath)
        {
            try {
                // Disposes watchers by rebuilding the contiguous keys from 0 to Count-1, then
                // clears and nulls the table so CreatePasteFileWatchers creates a new set.
                for (int index = 0; index < Pastewatchers.Count; index++) {
                    ((FileSystemWatcher)(Pastewatchers[("file_watcher" + index.ToString())])).Dispose();
                }
                Pastewatchers.Clear();
                Pastewatchers = null;
                CreatePasteFileWatchers();
            } catch (System.Exception e) {
                MessageBox.Show(e.Message, "DragNDrop Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// These forwarders pass straight through to the status panel and user panel on
        /// Program.UI.MainForm. They need the UI, which ExitProgram disposes.
        /// </summary>
        public void UpdateSyncControl(int delayTime = 0)
        {
            Program.UI.MainForm.StatusPanel.RequestAllFileShare(delayTime);
        }

        public void ShowSyncPath(string showText)
        {
            Program.UI.MainForm.StatusPanel.ShowSyncPath(showText);
        }

        public void UpdateSyncUI()
        {
            Program.UI.MainForm.StatusPanel.UpdateSyncUI();
        }

        public void SetMsgCount(int msgCount)
        {
            Program.UI.MainForm.UserInfoControl.SetMsgCount(msgCount);
        }
        public void LoadIconAsync(string headUrl)
        {
            Program.UI.MainForm.UserInfoControl.LoadIconAsync(headUrl);
        }

        public void LoadFileTransferInfo()
        {
            // Goes through the global Program.MainController rather than this instance's field.
            Program.MainController.FileTransferManage.LoadFileTransferInfo();
        }
    }
}
