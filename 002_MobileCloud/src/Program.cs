/*
 * Holds the application's shared state in static fields (the UI, the controller, the SQLite helper
 * and the configuration flags) and exposes a lazily created instance through which a host passes
 * in user, version, domain and upload-limit settings and routes actions to the main window.
 * Construction builds the helper, the UI and the MainControl in that order, then reads options
 * from the INI file into the statics and into UI.UserInfo. SetUserInfo loads per-user sync
 * settings, keyed by appending the user id, and recomputes the sync-window flag. DoAction,
 * DoChange and ShowMainForm rebuild or restore the main form before forwarding an action to
 * MainControl. saveOption writes back the same INI keys that readOption and SetUserInfo read.
 */
using log4net;
using MobileCloud.SyncFile;
using GalroFen;
using GalroFen.Utils;
using System;
using System.Windows.Forms;

namespace MobileCloud
{
    public class Program
    {
        /// <summary>
        /// These four statics are assigned by whichever constructor runs last, so building a second
        /// Program replaces the UI, controller and database helper seen by every static method
        /// here.
        /// </summary>
        public static MobileCloudUI UI;
        public static MainControl MainController;
        public static SQLiteHelper DbHelper;
        public static IActionCallback IMFormCallback;

        /// <summary>
        /// Backing field for Instance; it stays null until the getter first runs or the setter
        /// assigns it.
        /// </summary>
        private static Program instance = null;
        /// <summary>
        /// 修改版本号 
        /// 1为集团版本
        /// 2为信息中心版本
        /// </summary>
        public static int VERSION_FLAG = 1;
        public static bool VERSION_OA = false;

        /// <summary>
        /// 登录类型 0为正常登录 1为单点登录
        /// </summary>
        public static int LOGIN_TYPE = 0;
        /// <summary>
        /// 门户网络域名是否域名访问
        /// </summary>
        public static bool DOMAIN_FLAG = true;
        /// <summary>
        /// 门户网络域名域名访问的后缀
        /// </summary>
        public static string DOMAIN_FRE = ".portal.example/cloudservice";
        /// <summary>
        /// 门户网络域名的访问是https还是http
        /// </summary>
        public static string Pre_adress = "http://";
        /// <summary>
        /// 版本号
        /// </summary>
        public static string VERSION_NUMBER = "1.0.0.0";
        /// <summary>
        /// 系统设置
        /// 是否提示
        /// </summary>
        public static bool IS_REMIND = true;
        /// <summary>
        /// 系统设置
        /// 是否有提示音
        /// </summary>
        public static bool IS_SOUND = true;
        /// <summary>
        /// 系统设置
        /// 退出时默认1是弹出是否提示（最小化或退出），0是直接退出
        /// </summary>
        public static int QUIT_TYPE = 1;
        /// <summary>
        /// 定点同步格式
        /// </summary>
        public static string SYNC_LIMITED_FORMAT = "";
        /// <summary>
        /// 定时同步格式
        /// </summary>
        public static string SYNC_LIMITED_TIME = "";
        /// <summary>
        /// 备份同步 默认0 0--文档内容 1--文档内容和子目录
        /// </summary>
        public static int SYNC_BACKUP_CHECK = 0;
        /// <summary>
        /// 缓存地址
        /// </summary>
        public static string CACHE_LOCATION = System.IO.Path.Combine(Util.GetUserDocumentPath(), "Norsarel");
        /// <summary>
        /// 定时同步本地标记 true--不能同步 false --可以同步
        /// </summary>
        public static bool SYNC_LIMITED_TIME_BOOLEAN = false;
        /// <summary>
        /// 同步标题属性切换
        /// </summary>
        public static string MAIN_TITLE = "";
        /// <summary>
        /// 判断是否为专业版
        /// </summary>
        public static bool ISVERSION2 = true;
        /// <summary>
        /// 判断是否为社会版
        /// </summary>
        public static bool ISSIMVERSION = false;
        /// <summary>
        /// 文件上传是否限制大小-主要用与手机终端，
        /// </summary>
        public static bool uploadFileLimitSizeFlag = false;
        /// <summary>
        /// 单位MB
        /// </summary>
        public static long uploadFileLimitSize = 10;
        /// <summary>
        /// 是否限制单个文档类型
        /// </summary>
        public static bool uploadLimitDocTypeFlag = false;
        /// <summary>
        /// 限制的文档类型，最终格式 .doc.xls.ppt这样的，中间用.连接
        /// </summary>
        public static string uploadLimitDocType = ".doc.docx.xls.xlsx.ppt.pptx.txt";
        /// <summary>
        /// 是否使用系统播放器播放视频
        /// </summary>
        public static bool openVideoByPlayer = false;
        /// <summary>
        /// 是否使用浏览器打开供查看的文档
        /// </summary>
        public static bool ReadByWebbrowser = false;
        /// <summary>
        /// 是否本地编辑*指文档，图片，Pdf等。（true：就近meet编辑；false：云端meet编辑）
        /// </summary>
        public static readonly bool FileEditedLocally = true;

        /// <summary>
        /// Used to capture the window that was active before the main form is shown, so that focus
        /// can be handed back to it afterwards.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]

        public static extern IntPtr GetActiveWindow();
        /// <summary>
        /// Restores the window captured by GetActiveWindow once the main form has been shown or
        /// rebuilt.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]

        public static extern IntPtr SetActiveWindow(IntPtr hwnd);

        /// <summary>
        /// The getter creates a Program with the parameterless constructor on first read and
        /// returns the same object after that; the setter replaces it, for example with one built
        /// by the four-argument constructor.
        /// </summary>
        public static Program Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new Program();
                }
                return instance;
            }
            set
            {
                instance = value;
            }
        }

        /// <summary>
        /// The UI must exist before MainControl, which takes UI.MainForm and UI.UserInfo, and
        /// readOption must come after it because it writes UI.UserInfo.UserDefaultFilePath; at this
        /// point that path ends with whatever UserId holds, and SetUserInfo later recomputes it.
        /// </summary>
        public Program()
        {
            //初始化数据库
            DbHelper = new SQLiteHelper();
            //初始化UI
            UI = new MobileCloudUI();
            //初始化控制器
            MainController = new MainControl(UI.MainForm, UI.UserInfo);
            //读取选项配置参数
            readOption();
            //表创建不了先干掉，因为不存在外网环境和注册模块，导致下面代码中报db connect not open 异常
            try
            {
                // Any exception from creating this table is swallowed, so construction still
                // completes and the object is usable without it.
                Com.SyncOutPathDB.Instance.CreateTable();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Copies the login values into the shared UserInfo object that MainControl was built with,
        /// so the controller sees them without being rebuilt.
        /// </summary>
        public void SetUserInfo(string userId, string userName, string sessionId, string name, int bandWidth,
            string password, string fileId, string userSiteId)
        {
            UI.UserInfo.UserId = userId;
            UI.UserInfo.UserName = userName;
            UI.UserInfo.SessionId = sessionId;
            UI.UserInfo.Name = name;
            UI.UserInfo.BandWidth = bandWidth;
            UI.UserInfo.PwdMd5 = password;
            UI.UserInfo.FileId = fileId;
            UI.UserInfo.UserSiteId = userSiteId;
            // With CACHE_LOCATION "C:\cache" and userId "42" on Windows this gives "C:\cache\42".
            UI.UserInfo.UserDefaultFilePath = CACHE_LOCATION + System.IO.Path.DirectorySeparatorChar + UI.UserInfo.UserId;

            // Per-user keys are the base name plus the user id, for example "syncLimitedTime42";
            // they must match the names saveOption writes.
            SYNC_LIMITED_FORMAT = GalroFen.Utils.IniFile.getInstance().IniReadValue("option", "syncLimitedFormat" + userId);
            SYNC_BACKUP_CHECK = Util.ObjToInt32(GalroFen.Utils.IniFile.getInstance().IniReadValue("option", "syncBackupType" + userId));
            SYNC_LIMITED_TIME = GalroFen.Utils.IniFile.getInstance().IniReadValue("option", "syncLimitedTime" + userId);
            // Has to run after SYNC_LIMITED_TIME is read just above, because the flag is computed
            // from it.
            SetSyncLimiteTimeFlag();

            if (MainController != null && MainController.FileTransferManage != null)
            {
                MainController.FileTransferManage.CreateTable();
            }
        }
        /// <summary>
        /// Stores the callback in a static field, so each call replaces the previous callback for
        /// every instance.
        /// </summary>
        public void SetIMFormCallback(IActionCallback callback)
        {
            IMFormCallback = callback ;
        }

        public MainControl GetMainController()
        {
            return MainController;
        }

        public Form GetMainForm()
        {
            return UI.MainForm;
        }

        /// <summary>
        /// Unlike the parameterless constructor, this one sets the user identity before MainControl
        /// is created, so the path readOption builds already ends with userId; it does not create
        /// the SyncOutPathDB table.
        /// </summary>
        public Program(string userId, string userName, string sessionId, string name)
        {
            //初始化数据库
            DbHelper = new SQLiteHelper();
            //初始化UI
            UI = new MobileCloudUI();

            UI.UserInfo.UserId = userId;
            UI.UserInfo.UserName = userName;
            UI.UserInfo.SessionId = sessionId;
            UI.UserInfo.Name = name;

            //初始化控制器
            MainController = new MainControl(UI.MainForm, UI.UserInfo);
            //读取选项配置参数
            readOption();
        }
        /// <summary>
        /// 单独显示主窗体
        /// </summary>
        public void ShowCloudMainForm()
        {
            UI.MainForm.Show();
            // In the simplified version the borrowed-cloud list is loaded in place of the user's
            // own cloud.
            if (MobileCloud.Program.ISSIMVERSION)
            {
                //社会版没有共享那边
                MainController.DoAction(Constant.ActionType.LOAD_BORROW_CLOUD, new object[] { });
            }
            else
            {
                MainController.DoAction(Constant.ActionType.LOAD_MY_CLOUD, new object[] { });
            }
        }

        /// <summary>
        /// 验证CloudMainForm是少被销毁
        /// </summary>
        /// <returns></returns>
        public static bool IsValidMainForm()
        {
            // Checks are made in order: null, then the form's HasDispose flag, then Disposing,
            // then IsDisposed. Only the IsDisposed case also sets UI.MainForm to null, so later
            // callers see no form at all.
            if (UI.MainForm == null)
            {
                return false;
            }
            if (UI.MainForm.HasDispose)
            {
                return false;
            }
            if (UI.MainForm.Disposing)
            {
                return false;
            }
            if (UI.MainForm.IsDisposed)
            {
                UI.MainForm = null;
                return false;
            }

            return true;
        }

        /// <summary>
        /// 打开主窗口，恢复最小化
        /// </summary>
        public void ActivateCloudMainForm()
        {
            UI.MainForm.Show();
            UI.MainForm.BringToFront();
            // Show and BringToFront leave a minimized form minimized, so the state is reset to
            // Normal before Activate.
            if (UI.MainForm.WindowState == FormWindowState.Minimized)
            {
                UI.MainForm.WindowState = FormWindowState.Normal;
            }
            UI.MainForm.Activate();
        }

        /// <summary>
        /// 持续弹出CloudMainForm
        /// </summary>
        /// <param name="actionType"></param>
        /// <param name="param"></param>
        public void DoAction(int actionType, params object[] param)
        {
            // The settings dialog is opened only when no window with that title and tag already
            // exists, so repeated requests do not stack dialogs; the main form is neither shown
            // nor changed.
            if (actionType == Constant.ActionType.OPEN_SYNC_SETTING)
            {
                if (!Util.WindowExists(Constant.Title.SettingDialogTitle, Constant.Other.SettingDialogtTag))
                {
                    Dialog.SettingDialog cd = new Dialog.SettingDialog();
                    cd.ShowOnScreenCenter();
                }
                return;
            }
            // These two actions go straight to the controller without showing the main form or
            // clearing its list.
            if (actionType == Constant.ActionType.OPEN_FILEINFO
                 || actionType == Constant.ActionType.OPEN_FILESIZE)
            {
                MainController.DoAction(actionType, param);
                return;
            }

            ShowMainForm(actionType);

            // When the form's Tag reads "EnableWindowFalse", the action stops after the form is
            // shown; the list is not cleared and the controller is not called.
            if (UI.MainForm.Tag!=null&&String.Equals(Convert.ToString(UI.MainForm.Tag),"EnableWindowFalse"))
            {
                return;
            }

            // The list view's child controls are removed first, so the controller handles the
            // action on an emptied list.
            UI.MainForm.FileListView.Controls.Clear();
            MainController.DoAction(actionType, param);
        }

        /// <summary>
        /// 具体拿个界面，需要切换，就调用这个方法
        /// </summary>
        /// <param name="actionType"></param>
        /// <param name="param"></param>
        public static void DoChange(int actionType, params object[] param)
        {
            // The transfer menu is set before the settings check, so the menu is hidden even when
            // OPEN_SYNC_SETTING returns early. Only the two task-process views and
            // SWITCH_SYNC_PARTICULARS show it.
            if (actionType == Constant.ActionType.ViewTaskProcessView_Synced
                || actionType == Constant.ActionType.ViewTaskProcessView_Transfering
                || actionType == Constant.ActionType.SWITCH_SYNC_PARTICULARS)
            {
                UI.MainForm.SetFileTransferMenuVisiable(true);
            }
            else
            {
                UI.MainForm.SetFileTransferMenuVisiable(false);
            }

            if (actionType == Constant.ActionType.OPEN_SYNC_SETTING)
            {
                if (!Util.WindowExists(Constant.Title.SettingDialogTitle, Constant.Other.SettingDialogtTag))
                {
                    Dialog.SettingDialog cd = new Dialog.SettingDialog();
                    cd.ShowOnScreenCenter();
                }
                return;
            }

            if (UI.MainForm != null)
            {
                // The window that is active now is captured before the main form is shown or
                // rebuilt, so focus can be returned to it afterwards.
                IntPtr intPtr = Program.GetActiveWindow();
                // When the form is disposed or being disposed, a fresh CloudMainForm replaces it
                // and is reset for this action before it is shown.
                if (!Program.IsValidMainForm())
                {
                    UI.MainForm?.Dispose();
                    UI.MainForm = new CloudMainForm();
                    MainController.ResetMainForm(UI.MainForm, actionType);
                    UI.MainForm.Show();
                }
                else
                {
                    // The current view mode (Details or not) is recorded before ResetMainForm, so
                    // the controller can keep the same mode when it redraws.
                    MainController.IsListView = UI.MainForm.FileListView.View == View.Details;
                    MainController.ResetMainForm(UI.MainForm, actionType);
                    UI.MainForm.Show();
                    UI.MainForm.BringToFront();

                    // Only a minimized form is restored and activated. A form that is already open
                    // stays behind the window whose focus is restored below.
                    if (UI.MainForm.WindowState == FormWindowState.Minimized)
                    {
                        UI.MainForm.WindowState = FormWindowState.Normal;
                        UI.MainForm.Activate();
                    }
                }

                SetActiveWindow(intPtr);
            }

            if (UI.MainForm.Tag!=null&&String.Equals(Convert.ToString(UI.MainForm.Tag),"EnableWindowFalse"))
            {
                return;
            }

            UI.MainForm.FileListView.Controls.Clear();
            MainController.DoAction(actionType, param);
        }

        /// <summary>
        /// 具体拿个界面，需要切换，就调用这个方法
        /// </summary>
        /// <param name="actionType"></param>
        /// <param name="param"></param>
        public static void DoChange_NewVersion(int actionType, params object[] param)
        {
            // Same menu rule as DoChange, except that the simplified version never shows the
            // transfer menu.
            if ((actionType == Constant.ActionType.ViewTaskProcessView_Synced
                || actionType == Constant.ActionType.ViewTaskProcessView_Transfering
                || actionType == Constant.ActionType.SWITCH_SYNC_PARTICULARS)
                && !ISSIMVERSION)
            //社会版本没有云端同步的管理
            {
                UI.MainForm.SetFileTransferMenuVisiable(true);
            }
            else
            {
                UI.MainForm.SetFileTransferMenuVisiable(false);
            }

            if (actionType == Constant.ActionType.OPEN_SYNC_SETTING)
            {
                if (!Util.WindowExists(Constant.Title.SettingDialogTitle, Constant.Other.SettingDialogtTag))
                {
                    Dialog.SettingDialog cd = new Dialog.SettingDialog();
                    cd.ShowOnScreenCenter();
                }
                return;
            }

            // Unlike DoChange, this never recreates or shows the form and has no Tag check; it
            // only records the view mode and, in Details view, switches the list for the action.
            if (UI.MainForm != null)
            {
                MainController.IsListView = UI.MainForm.FileListView.View == View.Details;
                if (UI.MainForm.FileListView.View == View.Details)
                {
                    UI.MainForm.ChangeListView(actionType);
                }
            }

            UI.MainForm.FileListView.Controls.Clear();
            MainController.DoAction(actionType, param);
        }

        /// <summary>
        /// Forwards the action without showing the main form or clearing its list.
        /// </summary>
        public void DoActionBackgroud(int actionType, params object[] param)
        {
            MainController.DoAction(actionType, param);
        }

        public void SetShareMessageByWeb(string message)
        {
            // These four message setters pass the web message string straight to the controller's
            // SyncFileModel.
            MainController.SyncFileModel.SetShareMessageByWeb(message);
        }

        public void SetSystemMessageByWeb(string message)
        {
            MainController.SyncFileModel.SetSystemMessageByWeb(message);
        }
        /// <summary>
        /// 当权限发生变化时需要调这个接口
        /// </summary>
        /// <param name="message"></param>
        public void SetPermissionChangeMessageByWeb(string message)
        {
            MainController.SyncFileModel.SetPermissionChangeMessageByWeb(message);
        }
        /// <summary>
        /// 库文件夹情况发生变化需要调这个接口
        /// </summary>
        /// <param name="message"></param>
        public void SetShareChangeMessageByWeb(string message)
        {
            MainController.SyncFileModel.SetShareChangeMessageByWeb(message);
        }



        /// <summary>
        /// 设置单位版本，1是集团 2是研究所
        /// </summary>
        /// <param name="versionFlag"></param>
        public void SetVersionFlag(int versionFlag)
        {
            // Writes the shared static directly with no range check, so any int is stored as
            // given.
            VERSION_FLAG = versionFlag;
        }
        /// <summary>
        /// 登录类型 0为正常登录 1为单点登录
        /// </summary>
        /// <param name="loginType"></param>
        public void SetLoginType(int loginType)
        {
            LOGIN_TYPE = loginType;
        }
        /// <summary>
        /// 门户网络域名是否域名访问
        /// </summary>
        /// <param name="domainFlag"></param>
        public void SetDomainFlag(bool domainFlag)
        {
            DOMAIN_FLAG = domainFlag;
        }
        /// <summary>
        /// 门户网络域名域名访问的后缀
        /// </summary>
        /// <param name="domainFre"></param>
        public void SetDoaminFre(string domainFre)
        {
            DOMAIN_FRE = domainFre;
        }
        /// <summary>
        /// 门户网络域名的访问是https还是http
        /// </summary>
        /// <param name="preAdress"></param>
        public void SetPreAdress(string preAdress)
        {
            Pre_adress = preAdress;
        }
        /// <summary>
        /// 是否是专业版V2
        /// </summary>
        /// <param name="v2"></param>
        public void SetVersion2(bool v2)
        {
            ISVERSION2 = v2;
        }
        /// <summary>
        /// 以四个.分开的格式
        /// </summary>
        /// <param name="versionNumber"></param>
        public void SetVersionNumber(string versionNumber)
        {
            // The string is stored as given; no check is made that it has four dot-separated
            // parts.
            VERSION_NUMBER = versionNumber;
        }
        /// <summary>
        /// 是否是社会版
        /// </summary>
        /// <param name="isSimVersion"></param>
        public void SetSimplifiedVersion(bool isSimVersion)
        {
            ISSIMVERSION = isSimVersion;
        }
        /// <param name="uploadFileLimitSizeflag"></param>
        /// <param name="uploadFileLimitsize">单位MB</param>
        /// <param name="uploadLimitDocTypeflag"></param>
        /// <param name="uploadLimitDoctype"></param>
        public void SetFileLimitedInfo(bool uploadFileLimitSizeflag, long uploadFileLimitsize, bool uploadLimitDocTypeflag, string uploadLimitDoctype)
        {
            // All four limits are replaced together; when a flag is false, its paired value is
            // still stored.
            uploadFileLimitSizeFlag = uploadFileLimitSizeflag;
            uploadFileLimitSize = uploadFileLimitsize;
            uploadLimitDocTypeFlag = uploadLimitDocTypeflag;
            uploadLimitDocType = uploadLimitDoctype;
        }

        public void saveOption(bool syncSettingChange, bool backupSettingChange)
        {            
            // Booleans are stored as "1" or "0", and readOption only acts on "0".
            IniFile.getInstance().IniWriteValue("option", "isRemind", IS_REMIND ? "1" : "0");
            IniFile.getInstance().IniWriteValue("option", "isSound", IS_SOUND ? "1" : "0");
            IniFile.getInstance().IniWriteValue("option", "quitType", QUIT_TYPE + "");
            // The per-user keys append the current UI.UserInfo.UserId, so settings saved under one
            // user are not read back by SetUserInfo for another.
            IniFile.getInstance().IniWriteValue("option", "syncLimitedFormat" + UI.UserInfo.UserId, SYNC_LIMITED_FORMAT);
            IniFile.getInstance().IniWriteValue("option", "syncBackupType" + UI.UserInfo.UserId, SYNC_BACKUP_CHECK + "");
            IniFile.getInstance().IniWriteValue("option", "cacheLocation", CACHE_LOCATION);
            IniFile.getInstance().IniWriteValue("option", "syncLimitedTime" + UI.UserInfo.UserId, SYNC_LIMITED_TIME);

            if (syncSettingChange)
            {
                // A new sync request is sent to the controller only when the sync settings were
                // reported as changed.
                MainController.DoAction(Constant.ActionType.ADD_SYNC);
            }
            // && binds tighter than ||, so this reads (syncSettingChange && SYNC_BACKUP_CHECK ==
            // 1) || backupSettingChange. A sync change with backup type 0 and no backup change
            // sends nothing; a backup change alone always sends.
            if (syncSettingChange && SYNC_BACKUP_CHECK == 1 || backupSettingChange)
            {
                MainController.DoAction(Constant.ActionType.SEND_SYNCINFO_BACKUP, true);
            }
        }

        public void readOption()
        {
            // Only the stored value "0" changes these three settings; any other value leaves the
            // field as it already is, so readOption never turns a setting back on.
            string isRemind = IniFile.getInstance().IniReadValue("option", "isRemind");
            if (isRemind.Equals("0"))
            {
                IS_REMIND = false;
            }

            string isSound = IniFile.getInstance().IniReadValue("option", "isSound");
            if (isSound.Equals("0"))
            {
                IS_SOUND = false;
            }
            string quitType = IniFile.getInstance().IniReadValue("option", "quitType");
            if (quitType.Equals("0"))
            {
                QUIT_TYPE = 0;
            }

            // An INI value replaces the field's initial value; when it is null or empty, the path
            // falls back to the same documents-folder default the field starts with.
            CACHE_LOCATION = IniFile.getInstance().IniReadValue("option", "cacheLocation");

            if (string.IsNullOrEmpty(CACHE_LOCATION))
            {
                CACHE_LOCATION = System.IO.Path.Combine(Util.GetUserDocumentPath(), "Norsarel");
            }

            // Recomputed from the cache location just read, in the same way SetUserInfo builds it.
            UI.UserInfo.UserDefaultFilePath = CACHE_LOCATION + System.IO.Path.DirectorySeparatorChar + UI.UserInfo.UserId;
        }

        /// <summary>
        /// The same show-or-rebuild step as DoChange, but here Show and BringToFront run before the
        /// view mode is recorded; the default -1 is passed through to ResetMainForm when no action
        /// is given.
        /// </summary>
        private void ShowMainForm(int ActionType = -1)
        {
            if (UI.MainForm != null)
            {
                IntPtr   intPtr =   Program.GetActiveWindow();
                if (!Program.IsValidMainForm())
                {

                    UI.MainForm?.Dispose();
                    UI.MainForm = new CloudMainForm();
                    MainController.ResetMainForm(UI.MainForm, ActionType);
                    UI.MainForm.Show();
                }
                else
                {
                    UI.MainForm.Show();
                    UI.MainForm.BringToFront();
                    MainController.IsListView = UI.MainForm.FileListView.View == View.Details;
                    MainController.ResetMainForm(UI.MainForm, ActionType);

                    if (UI.MainForm.WindowState == FormWindowState.Minimized)
                    {
                        UI.MainForm.WindowState = FormWindowState.Normal;
                        UI.MainForm.Activate();
                    }
                }

                SetActiveWindow(intPtr);
            }

            // The transfer menu is shown only for codes 100 and 101 and for
            // SWITCH_SYNC_PARTICULARS; every other code, including the default -1, hides it.
            if (ActionType == 100
                || ActionType == 101
                || ActionType == Constant.ActionType.SWITCH_SYNC_PARTICULARS)
            {
                UI.MainForm.SetFileTransferMenuVisiable(true);
            }
            else
            {
                UI.MainForm.SetFileTransferMenuVisiable(false);
            }
        }

        public void UpdateSystemMsg()
        {
            UI.MainForm.Noticeform.NoticeListView.GetSystemMsg();
        }

        public void SetMainTitle(string mainTitle)
        {
            Program.MAIN_TITLE = mainTitle;
        }

        public void SetOAVersionFlag(bool isOAVersion)
        {
            Program.VERSION_OA = isOAVersion;
        }
        /// <summary>
        /// 定时同步本地标记
        /// 设置本地标记 当前时间 相当于大于等于开始时间  小于结束时间
        /// true--不能进行同步
        /// false --可以同步
        /// </summary>
        public static void SetSyncLimiteTimeFlag()
        {
            // The clock is read once, and both bounds are built on today's date from that same
            // reading.
            DateTime datetime = DateTime.Now;
            if (!String.IsNullOrEmpty(SYNC_LIMITED_TIME))
            {
                // The expected value is six numbers joined by "@&$": start hour, minute, second,
                // then end hour, minute, second. Empty parts are dropped, so a value with one
                // field blank has five parts and is ignored.
                String[] dates = SYNC_LIMITED_TIME.Split(new string[] { "@&$" }, StringSplitOptions.RemoveEmptyEntries); 
                if (dates != null && dates.Length == 6)
                {
                    // A non-numeric part makes Convert.ToInt32 throw, and an hour above 23 or a
                    // minute or second above 59 makes the DateTime constructor throw; in both
                    // cases the flag is left unchanged.
                    int startHour = Convert.ToInt32(dates[0]);
                    int startMinute = Convert.ToInt32(dates[1]);
                    int startSecond = Convert.ToInt32(dates[2]);
                    int endHour = Convert.ToInt32(dates[3]);
                    int endMinute = Convert.ToInt32(dates[4]);
                    int endSecond = Convert.ToInt32(dates[5]);
                    DateTime startTime = new DateTime(datetime.Year, datetime.Month, datetime.Day, startHour, startMinute, startSecond);
                    DateTime endTime = new DateTime(datetime.Year, datetime.Month, datetime.Day, endHour, endMinute, endSecond);

                    // The window includes the start and excludes the end. The flag is true inside
                    // the window and false outside it. For "8@&$0@&$0@&$18@&$0@&$0", 12:00:00 gives
                    // true and 18:00:00 gives false. If the start is not before the end, no time
                    // falls inside, so the flag is always false.
                    if (DateTime.Compare(startTime, datetime) <= 0 && DateTime.Compare(datetime, endTime) < 0)
                    {
                        Program.SYNC_LIMITED_TIME_BOOLEAN = true;
                        return;
                    }
                    else
                    {
                        Program.SYNC_LIMITED_TIME_BOOLEAN = false;
                        return;
                    }
                }
            }
            // An empty setting or a wrong part count leaves the flag false, which allows syncing.
            // The flag keeps this value until the method is next called.
            Program.SYNC_LIMITED_TIME_BOOLEAN = false;
            return;
        }
    }
}
