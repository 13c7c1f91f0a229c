/*
 * Runs the login window: it loads saved accounts into a drop-down menu, fills the name, password
 * and domain fields, and may log in at once. Login and Enter-key handlers build a User_Param, and
 * Login sends it as a URL with an RSA-encrypted password through NetRequestTask. NetCallback then
 * handles each reply by its request type: 1 for login, 2 for the system name and 10000 for the
 * first-login password change. A successful login goes out through Helper.SendMessage with
 * eFrom.Show_Main and comes back into ReceiveParam, which opens FrmMain on the UI thread. The
 * named-pipe server started in the constructor lets another process bring a window forward until a
 * login succeeds. The background shows a cached or built-in image at once, then replaces it with
 * one downloaded on a worker thread.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Security.Cryptography;
using ImClient.util;
using CCWin;
using ImClient.dialog;
using CCWin.SkinControl;
using CCWin.SkinClass;
using System.Diagnostics;
using System.IO;
using MobileCloud;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using ImClient.net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Drawing;
using System.Net;
using GalroFen.Utils;
using System.Text;
using System.Web;
using ControlExs;
using log4net;  

using INetCallback = ImClient.net.INetCallback;
using ControlState = CCWin.SkinClass.ControlState;
using WebToolkit = ImClient.util.WebToolkit;
namespace ImClient
{
    public partial class FrmLogin : CCSkinMain, INetCallback
    {
        private readonly String logXmlPath = @"Back\DateData.xml";
        private readonly String runPath = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// Logger used in this form only to record failures when saving the login record to the
        /// local store.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(FrmLogin));  
        /// <summary>
        /// 接收返回的用户信息
        /// </summary>
        private User_Param userParam;

        /// <summary>
        /// 登录缓存，便于输入用户名时提示记忆用户
        /// </summary>
        private List<UserLoginInfo> loginList;

        /// <summary>
        /// 当前选择的用户
        /// </summary>
        private UserLoginInfo currentUser;

        /// <summary>
        /// 个人初始化
        /// </summary>
        private bool change;

        /// <summary>
        /// 验证码
        /// </summary>
        private Validcode validCode;

        /// <summary>
        /// Pipe server that raises OpenMainFormEvent when another process asks for the window. It
        /// is created and started in the constructor, then unsubscribed and stopped in NetCallback
        /// once a type 1 or 10000 reply reports success.
        /// </summary>
        private NamedPipeServer.Impl.ExternalInterfaceServer server;
        /// <summary>
        /// Stays null until ShowMainFrm creates it. The pipe handler and the tray double-click
        /// check it to decide whether to show the main window or the login form.
        /// </summary>
        private FrmMain main;  //主窗口
        private string passwordMd5;
        /// <summary>
        /// Base64 RSA ciphertext of the most recently entered password. It is set in Login, placed
        /// in the login URL, and later copied into userParam.password when the login is accepted.
        /// </summary>
        private string passwordRSA;
        /// <summary>
        /// Plain new password returned by the first-login dialog. Case 10000 in NetCallback
        /// encrypts it again and saves it when the remember box is checked.
        /// </summary>
        private string password = string.Empty;

         // Windows换行符
        private String newLine = Environment.NewLine;


        /// <summary>
        /// Subscribes ReceiveParam to Helper.eventSend before any login can start, so the Show_Main
        /// message sent from NetCallback reaches this form. The change flag is read only in
        /// FrmLogin_Load, where true turns off auto-login for the restored account.
        /// </summary>
        public FrmLogin(Boolean change)
        {
            InitializeComponent();

            Helper.eventSend += new SendHandler(ReceiveParam);

            server = new NamedPipeServer.Impl.ExternalInterfaceServer (this, @"\\.\pipe\NorsarelExternalPipeOne");
            server.OpenMainFormEvent += new NamedPipeServer.Impl.ExternalInterfaceServer.Action(server_OpenMainFormEvent);
            server.Start();

            this.change = change;
        }
        /// <summary>
        /// Pipe request handler: it shows the main window if login has already created it, and
        /// otherwise shows the login form itself.
        /// </summary>
        void server_OpenMainFormEvent(object sender, string param)
        {
            if (main != null)
            {
                main.Show();
            }
            else
            {
                Show();
            }
        }

        /**
         *  在登陆之前做的一些初始化操作
         * */
        private void initForNewUserLogin()
        {
            // The database is overwritten only when its file is missing. An existing local store
            // is left as it is.
            if (!File.Exists(DirectoryUtils.RENLENIA_DB_FILE))
            {
                /*如果是第一次登录系统 ,就覆盖一次数据库文件*/
                UserInfoDB.Instance.OverwriteDatabase();
            }
        }

      
        /// <summary>
        /// Layout depends on FrmMain.VERSION_FLAG. Flags 3 and 0 both make the form 322 px tall,
        /// show the domain field and hide the register button. Any other flag keeps the designer
        /// layout.
        /// </summary>
        private void FrmLogin_Load(object sender, EventArgs e)
        {
            this.validCode = new Validcode(5, Validcode.CodeType.Words);
            if (FrmMain.VERSION_FLAG != 1)
            {
                if (FrmMain.VERSION_FLAG == 3)
                {
                    this.Height = 322;
                    this.fieldId.Visible = true;
                    btnZc.Visible = false;
                }
                else if (FrmMain.VERSION_FLAG == 0)
                {
                    this.Height = 322;
                    this.fieldId.Visible = true;
                    btnZc.Visible = false;
                }
            }
            if (FrmMain.VERSION_OA)
            {
                fieldTextBox.Text = "norsarel";
            }
            this.Text = FrmMain.MAIN_TITLE;
            tuopan.Text = FrmMain.MAIN_TITLE;

            //如果是授权子账号登录 要清理的东西
            this.initForNewUserLogin();

            //获取最后登陆的用户信息

            String userName = IniFile.getInstance().IniReadValue("user", "userId");
            // Saved logins in the order the DAO returns them. The first entry is treated as the
            // account to restore below.
            loginList = UserInfoDAO.GetAllLoginUser();

            //加载缓存用户


            foreach (UserLoginInfo userInfo in loginList)
            {
                // Each saved account becomes a 25 px menu item, and the menu grows by the same
                // amount per entry, so three accounts add 75 px. The Tag keeps the whole record
                // for item_Click.
                ToolStripMenuItem item = new ToolStripMenuItem();
                item.AutoSize = false;
                item.Size = new System.Drawing.Size(220, 25);
                item.Tag = userInfo;
                item.Text = userInfo.username;
                item.Click += new System.EventHandler(this.item_Click);

                this.MenuId.Height += 25;
                this.MenuId.Items.Add(item);
            }
            if (this.MenuId.Items.Count > 0)
            {
                // The password and the remember/auto-login boxes are restored only when the first
                // saved record has rememberPwd set.
                currentUser = this.loginList[0];
                if (currentUser.rememberPwd)
                {
                    // When change is false, both boxes come back as saved. When it is true,
                    // auto-login is forced off and the record is written back with that setting. A
                    // failed write is only logged and restoring continues.
                    if (!this.change)
                    {
                        this.chkMima.Checked = currentUser.rememberPwd;
                        this.chkZdLogin.Checked = currentUser.autoLogin;
                    }
                    else
                    {
                        this.chkMima.Checked = currentUser.rememberPwd;
                        this.chkZdLogin.Checked = false;
                        try
                        {
                            UserInfoDAO.InsertUserInfo(new UserLoginInfo()
                            {
                                userField = currentUser.userField ,
                                userId = currentUser.userId,
                                username = currentUser.username,
                                password = currentUser.password,
                                rememberPwd = this.chkMima.Checked,
                                autoLogin = this.chkZdLogin.Checked,
                                loginTime = DateTime.Now
                            });
                        } catch (Exception ex) {
                        	log.DebugFormat ("数据"+"库错误"+"！",new Object[0]);
                        }
                    }
                    this.txtId.Text = currentUser.username;
                    this.txtPwd.Text = currentUser.password;
                    this.fieldTextBox.Text = currentUser.userField;
                }
                else
                {
                    // Without a remembered password, only the name and domain are restored and
                    // both boxes are cleared.
                    this.txtId.Text = currentUser.username;
                    this.chkMima.Checked = false;
                    this.chkZdLogin.Checked = false;
                    this.fieldTextBox.Text = currentUser.userField;
                }
            }

            //默认登录设置
            if (currentUser != null && this.chkZdLogin.Checked)
            {
                // Auto-login path: it disables the inputs and builds the same User_Param as
                // btnDl_Click from the restored fields, then calls Login directly.
                this.txtId.Enabled = this.btnId.Enabled = this.txtPwd.Enabled = false;
                userParam = new User_Param();
                userParam.userName = this.txtId.Text.Trim();
                userParam.field = fieldTextBox.Text.Trim();
                userParam.password = this.txtPwd.Text.Trim();
                Login(userParam);
            }
            // Both calls read fieldTextBox, so they run after the restored domain has been put
            // into it.
            GetSystemName();
            SetBack();
        }

        /// <summary>
        /// Request type 2 sends the reply to the branch of NetCallback that replaces the window and
        /// tray titles with the server's system name.
        /// </summary>
        private void GetSystemName() {
            //获取版本名称
            string url = WebToolkit.BASE_URL + "/sysManage/getSystemName?orgURL=" + this.fieldTextBox.Text;
            NetRequestTask httpTask = new NetRequestTask(2, this);
            httpTask.Execute(url, null);
        }

        /// <summary>
        /// The cached or built-in image is applied at once. The download then runs on a separate
        /// thread so the form is not blocked while the request runs.
        /// </summary>
        private void SetBack() {
            SetBackground(this.GetDefaultBg());
            Thread SetBack = new Thread(new ThreadStart(SetBack1));
            SetBack.Start();
        }

        /// <summary>
        /// Runs on the worker thread started by SetBack. Any exception, such as a network error or
        /// bad image data, is swallowed, so the image already shown stays in place.
        /// </summary>
        private void SetBack1() {
            try {
                string url = WebToolkit.BASE_URL + WebToolkit.CUSTOM_UI_IMAGE
                    + "?orgUrl=" + fieldTextBox.Text +"&picType=3";

                Random rd = new Random();
                // A random double is appended so each request URL is different, for example ending
                // in "&0.5813".
                WebRequest req = WebRequest.Create(url + "&" + rd.NextDouble());
                WebResponse webResponse = req.GetResponse();
                Stream stream = webResponse.GetResponseStream();
                Image image = Image.FromStream(stream);

                string host = IniFile.getInstance().IniReadValue("web", "host");
                // The downloaded image is cached per configured host as "<host>_bg.png" under the
                // app icon directory. GetDefaultBg reads the same path on the next start.
                string logoPath = DirectoryUtils.PATH_APP_ICON + "\\" + host + "_bg.png";

                if (File.Exists(logoPath))
                {
                    // The old cache file is deleted before saving the new image to the same path.
                    File.Delete(logoPath);
                }

                image.Save(logoPath);
                stream.Close();

                //设置背景图
                SetBackground(image);
            }
            catch (Exception e) {
                
            }
        }

        /// <summary>
        /// Assigns Back through SyncBeginInvoke, because SetBack1 calls this from a worker thread
        /// and control properties must be set on the UI thread.
        /// </summary>
        private void SetBackground(Image image)
        {
            MobileCloud.Util.SyncBeginInvoke(this, new MethodInvoker(delegate()
            {
                this.Back = image;
            }));
        }

        /// <summary>
        /// Returns the cached per-host image if one can be loaded. Any failure falls through to a
        /// built-in image chosen by VERSION_FLAG: 1 gives login_back, 3 gives login_back_zm, and
        /// anything else gives loginback.
        /// </summary>
        private Image GetDefaultBg() {
            try
            {
                string host = IniFile.getInstance().IniReadValue("web", "host");
                string logoPath = "";
                logoPath = DirectoryUtils.PATH_APP_ICON + "\\" + host + "_bg.png";
                if (File.Exists(logoPath)) {
                    Image sourceImage = Image.FromFile(logoPath);
                    // The file is copied into a new Bitmap and the loaded image is disposed.
                    // Image.FromFile keeps the file locked while the image lives, so this copy
                    // lets SetBack1 delete and rewrite the cache file later.
                    Image bundao = new Bitmap(sourceImage);
                    sourceImage.Dispose();
                    if (bundao != null) {
                        return bundao;
                    }
                }
            }
            catch (Exception e) {
                
            }

            if (FrmMain.VERSION_FLAG == 1) {
                return ImClient.Properties.Resources.login_back;
            }

            if (FrmMain.VERSION_FLAG == 3) {
                return ImClient.Properties.Resources.login_back_zm;
            }

            return ImClient.Properties.Resources.loginback;
        }
       

        /// <summary>
        /// Handler for Helper.eventSend. Only enum messages are examined, and only eFrom.Show_Main
        /// acts. The sender is cast with "as", so a sender that is not a User_Param reaches
        /// ShowMainFrm as null.
        /// </summary>
        private void ReceiveParam(Object sender, Object msg) {
            Type type = msg.GetType();
            if (type.IsEnum) {
                eFrom fromFlag = (eFrom)msg;
                switch (fromFlag) {
                    case eFrom.Show_Main:
                        ShowMainFrm(sender as User_Param);
                        break;
                }
            }
        }


        /// <summary>
        /// 登录按钮回调
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDl_Click(Object sender, EventArgs e)
        {
            // 如果登录帐号无效
            if (this.txtId.Text.Length == 0 || this.txtPwd.Text.Length == 0)
            {
                // An empty name or password is ignored silently, with no message shown.
                return;
            }

            // Names longer than 50 characters are rejected before any request is made.
            if (this.txtId.Text.Length > 50)
            {
                MessageBox.Show("您输入的登录名过长");
                return;
            }

            // 显示加载动画
            this.imgLoadding.Visible = true;
            // Inputs stay disabled until NetCallback re-enables them on a failed or refused login.
            this.txtId.Enabled = this.btnId.Enabled = this.txtPwd.Enabled = false;

            userParam = new User_Param();
            userParam.field = fieldTextBox.Text.Trim();
            userParam.userName = this.txtId.Text.Trim();
            userParam.password = this.txtPwd.Text.Trim();
            Login(userParam);
        }
        /// <summary>
        /// Loads the public key from its XML form and encrypts the UTF-8 bytes with PKCS#1 v1.5
        /// padding, because fOAEP is false. The padding is random, so the same password gives
        /// different Base64 text on each call. Content longer than the key allows makes Encrypt
        /// throw.
        /// </summary>
        public static String RSAEncrypt(String publickey, String content)
        {
            RSACryptoServiceProvider rsap = new RSACryptoServiceProvider();
            rsap.FromXmlString(publickey);
            
            byte[] cipherbytes = rsap.Encrypt(Encoding.UTF8.GetBytes(content), false);
            return Convert.ToBase64String(cipherbytes); //将加密后的字节流转化为Base64编码，返回处理后的string类型

        }

        /// <summary>
        /// Takes an object but casts it straight to User_Param. The login button stays disabled
        /// until a failure branch in NetCallback enables it again.
        /// </summary>
        private void Login(object o)
        {
            // 验证用户信息是否正确	
            this.btnDl.Enabled = false;

            User_Param userParam = (User_Param)o;
            string password = userParam.password;
            // The user name is URL-encoded, so a '+' typed in the name becomes %2B before the
            // later replacement.
            string userName = HttpUtility.UrlEncode(userParam.userName, System.Text.Encoding.UTF8);
            
            this.passwordRSA = RSAEncrypt("<RSAKeyValue><Modulus>21rnk3w7SF39q4Dm2wGdLeJsp+ALBEYRsV3/k5DKaiefdbjl2Z7MUx1VHyNgSjvMQqDH2p+fjtZhcygV/4z/U4LXidjWI+v90rtyAn1gaxxedpH/ERTm3zHh85CaYTOwMCOMMtPousFnjP4+sBvCl9fMvKy5SNOFs0lSKGAMjLs=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>", password);
            this.passwordMd5 = CommonUtil.GetMd5Hash(password);

            string url = WebToolkit.BASE_URL
                + WebToolkit.LOGIN_URL + "?userName=" + userName + "&password=" + this.passwordRSA+ "&client=pc&_token_=YOUR_APP_TOKEN";
            // Base64 ciphertext can contain '+', which a query string decodes as a space. Each '+'
            // left in the URL at this point, which can only come from the Base64 text or the fixed
            // parts, becomes %2b.
            url = url.Replace ("+","%2b");

			String field;
            // The domain parameter is added only for flags 3 and 0, the same flags under which
            // FrmLogin_Load shows the domain field.
            if (FrmMain.VERSION_FLAG == 3 ||
				FrmMain.VERSION_FLAG == 0) {
				field = userParam.field;
				url = url + "&orgDomain=" + field;
			}
			
            // Request type 1 sends the reply to the login case in NetCallback.
            NetRequestTask httpTask = new NetRequestTask(1, this);
            httpTask.Execute(url, null);
        }

        /**
         * 网络请求的回调方法
         **/
        public void NetCallback(int requestType, params object[] result)
        {

            // The first result is taken as the response body. A value that is not a string becomes
            // null here.
            String jsonStr = result[0] as String;

            // System-name replies are handled on their own: an empty body is ignored, and on
            // success "data" becomes the window and tray title.
            if (requestType == 2) {
                if (String.IsNullOrEmpty(jsonStr)) {
                    return;
                }
                JObject jo = (JObject)JsonConvert.DeserializeObject(jsonStr);
                String successValue = CommonUtil.GetJsonValue(jo.Children(), "success");
                bool success = Convert.ToBoolean(successValue);
                if (success) {//接口调用成功
                    string sysName = jo["data"].ToString();
                    FrmMain.MAIN_TITLE = sysName;
                    this.Text = FrmMain.MAIN_TITLE;
                    this.tuopan.Text = FrmMain.MAIN_TITLE;
                }
            }
            else
            {
                // For the login and password-change types, an empty body is reported as a server
                // configuration problem at the end of this method.
                if (!String.IsNullOrEmpty(jsonStr))
                {
                    bool success = false;
                    string userId, sessionId, userName, userRole, userSiteId;
                    bool first;
                    // Starts true, and only the path that accepts a userInfo object clears it.
                    // Every other successful reply in the switch therefore ends with the form
                    // disposed and closed after the pipe server is stopped.
                    bool bNeedMar = true;
                    JObject jo = (JObject)JsonConvert.DeserializeObject(jsonStr);

                    string successValue = CommonUtil.GetJsonValue(jo.Children(), "success");
                    string msg = CommonUtil.GetJsonValue(jo.Children(), "msg");

                    success = Convert.ToBoolean(successValue);
                    if (success)
                    {//接口调用成功
                        switch (requestType)
                        {
                            case 1:
                                JToken item = jo["data"];
                               
                                if (item != null && item is JObject)
                                {
                                    JObject data = (JObject)item;
                                    JToken subItem = data["userInfo"];
                                    // ISSIMVERSION is true only when serverType reads exactly "1".
                                    // A missing or different value gives false.
                                    FrmMain.ISSIMVERSION = CommonUtil.objToString(data["serverType"]).Equals("1") ? true : false;
                                    if (subItem != null && subItem is JObject)
                                    {

                                        JObject userInfo = (JObject)subItem;
                                        userId = CommonUtil.objToString(userInfo["userId"]);
                                        sessionId = CommonUtil.objToString(userInfo["sessionId"]);
                                        userName = CommonUtil.objToString(userInfo["userName"]);
                                        userRole = CommonUtil.objToString(userInfo["userRole"]);

                                        userSiteId = CommonUtil.objToString(userInfo["userSiteId"]);
                                        // The "first" flag must be text that Convert.ToBoolean
                                        // accepts, such as "true" or "False". Other text throws
                                        // here.
                                        first = Convert.ToBoolean(CommonUtil.objToString(userInfo["first"]));
                                        string pwd = CommonUtil.objToString(userInfo["userjc"]);

                                        // loginType must parse as a 16-bit integer, for example
                                        // "2" gives 2.
                                        FrmMain.LONGIN_TYPE =Convert.ToInt16 (CommonUtil.objToString(userInfo["loginType"]));
                                        // Only role "2" may continue. Any other role shows the
                                        // message, restores the controls and returns before the
                                        // pipe server is stopped, so the form stays usable.
                                        if (!userRole.Equals("2"))
                                        {
                                            MessageBox.Show("抱歉，该客户端仅支持普通用户登录。" + Environment.NewLine +
                                                "您所填写的账号为管理员账号，请通过网页端登录并" + Environment.NewLine +
                                                "执行管理操作");
                                            this.btnDl.Enabled = this.txtId.Enabled = this.btnId.Enabled = this.txtPwd.Enabled = true;
                                            this.imgLoadding.Visible = false;
                                            return;
                                        }

                                        // Bandwidth is parsed as Int32 when present and not empty,
                                        // so "512" gives 512. A missing or empty value is stored
                                        // as -1.
                                        JToken bandToken = userInfo["bandWidth"];
                                        if (bandToken != null)
                                        {
                                            string bandValue = ((Object)bandToken).ToString();
                                            if (bandValue != null && bandValue.Length > 0)
                                            {
                                                userParam.bandWidth = Convert.ToInt32(bandValue);
                                            }
                                            else
                                            {
                                                userParam.bandWidth = -1;
                                            }
                                        }
                                        else
                                        {
                                            userParam.bandWidth = -1;
                                        }

                                        userParam.userId = userId;
                                        userParam.sessionId = sessionId;
                                        userParam.name = userName;

                                        // From here userParam carries the RSA ciphertext from
                                        // Login rather than the typed password.
                                        userParam.password = passwordRSA;
                                        userParam.first = first;
                                        userParam.pwd = pwd;
                                        userParam.userSiteId = userSiteId;
                                        bNeedMar = false;
                                        // The saved record keeps the name as typed in txtId and
                                        // the plain password only when the remember box is
                                        // checked, otherwise an empty string. A store failure is
                                        // only logged.
                                        try
                                        {
                                            UserInfoDAO.InsertUserInfo(new UserLoginInfo()
                                            {
                                                userField = userParam.field,
                                                userId = userId,
                                                username = this.txtId.Text.Trim(),
                                                password = this.chkMima.Checked ? this.txtPwd.Text.Trim() : "",
                                                rememberPwd = this.chkMima.Checked,
                                                autoLogin = this.chkZdLogin.Checked,
                                                loginTime = DateTime.Now
                                            });
                                        }
                                        catch (Exception ex)
                                        {
                                            log.DebugFormat("数据库错误!",new Object [0]);
                                        }

                                        // On a first login, the form hides and asks for a new
                                        // password. The MD5 of the new password is sent as the
                                        // second argument of Execute under request type 10000. If
                                        // the dialog is not confirmed, no request is sent.
                                        if (first)
                                        {
                                            this.Hide();
                                            FirstModifyPassDialog pdlg = new FirstModifyPassDialog();
                                            if (pdlg.ShowDialog() == DialogResult.OK)
                                            {
                                                string newPwd = CommonUtil.GetMd5Hash(pdlg.Password());
                                                // Assigns the field, not a local, so case 10000 can
                                                // encrypt and save the new plain password when its
                                                // reply arrives.
                                                password = pdlg.Password();
                                                
                                                string url = WebToolkit.BASE_URL
                                                    + "/userManage/firstModifyPassword?userId="
                                                    + userParam.userId + "&sessionId=" + userParam.sessionId
                                                    + "&client=pc";
                                                NetRequestTask httpTask = new NetRequestTask(10000, this);
                                                httpTask.Execute(url, "&password=" + newPwd);
                                            }
                                        }
                                        else
                                        {
                                            // A normal login hides the tray icon and posts
                                            // Show_Main, which goes through Helper and
                                            // ReceiveParam to ShowMainFrm, where this form is
                                            // hidden.
                                            this.tuopan.Visible = false;
                                            Helper.SendMessage(userParam, eFrom.Show_Main);
                                        }


                                     
                                    }
                                }
                                else
                                {
                                    // A success reply without a "data" object counts as a failed
                                    // login: the controls come back and the server's msg is shown.
                                    this.txtId.Enabled = this.btnId.Enabled = this.txtPwd.Enabled = true;
                                    this.imgLoadding.Visible = false;
                                    this.btnDl.Enabled = true;
                                    MessageBox.Show("登录失败：" + msg);
                                }
                                break;
                            case 10000:
                                // Case 10000 replies to the first-login password change. The new
                                // plain password is encrypted again with the same key so userParam
                                // matches what was changed. The saved record uses the new password
                                // only when the remember box is checked.
                                userParam.password = RSAEncrypt("<RSAKeyValue><Modulus>21rnk3w7SF39q4Dm2wGdLeJsp+ALBEYRsV3/k5DKaiefdbjl2Z7MUx1VHyNgSjvMQqDH2p+fjtZhcygV/4z/U4LXidjWI+v90rtyAn1gaxxedpH/ERTm3zHh85CaYTOwMCOMMtPousFnjP4+sBvCl9fMvKy5SNOFs0lSKGAMjLs=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>", 
                                    this.password);
                                try {
                                    UserInfoDAO.InsertUserInfo(new UserLoginInfo()
                                    {
                                        userField = userParam.field ,
                                        userId = userParam.userId,
                                        username = userParam.userName,
                                        password = this.chkMima.Checked ? this.password : "",
                                        rememberPwd = this.chkMima.Checked,
                                        autoLogin = this.chkZdLogin.Checked,
                                        loginTime = DateTime.Now
                                    });
                                }
                                catch (Exception ex)
                                {
                                    log.DebugFormat("数据库错误！",new Object[0]);
                                }

                                // If the user confirms, a browser is opened at the public page
                                // with the user id, session id and a profile path. The base is
                                // prefix + domain + suffix when DOMAIN_FLAG is set, otherwise
                                // BASE_URL. If launching fails, a permission message is shown
                                // instead.
                                AnswerConfirmDialog dlg = new AnswerConfirmDialog();
                                DialogResult dr = dlg.ShowDialog();
                                if (dr == DialogResult.OK)
                                {
                                    try
                                    {
                                        string host = userParam.field;
                                        string url = "";
                                        if (FrmMain.DOMAIN_FLAG)
                                        {
                                            url = FrmMain.Pre_adress + host + FrmMain.DOMAIN_FRE;
                                        }
                                        else
                                        {
                                            url = WebToolkit.BASE_URL;
                                        }
                                        url += "/cloud/public.html?";
                                        String query = "userId=" + userParam.userId +
                                                "&sessionId=" + userParam.sessionId
                                                + "&path=cloud/myprofile/setPropwd";
                                        url += query;
                                        System.Diagnostics.Process.Start(url);
                                    }
                                    catch (Exception ex)
                                    {
                                        MyMessageBox.Show(this,"浏览器行为异常，请提升权限运行程序","权限提示");
                                        
                                    }
                                }
                                
                                // Whatever the dialog result, the main window is requested and the
                                // login form is disposed and closed after the switch.
                                bNeedMar = true;
                                Helper.SendMessage(userParam, eFrom.Show_Main);
                                this.tuopan.Visible = false;
                              
                                break;
                        }
                        // The pipe handler is removed and the server stopped, so later pipe
                        // requests no longer reach this form.
                        this.server.OpenMainFormEvent -= server_OpenMainFormEvent;
                        this.server.Stop();

                        if (bNeedMar)
                        {
                            this.Dispose(true);
                            this.Close();
                        }
                    }
                    else
                    {//接口调用失败
                        // The server reported failure: the inputs are restored and the server's
                        // msg text is shown as it is.
                        this.txtId.Enabled = this.btnId.Enabled = this.txtPwd.Enabled = true;
                        this.imgLoadding.Visible = false;
                        this.btnDl.Enabled = true;
                        MessageBox.Show("登录失败!" + msg);//返回信息全部显示
                        return;
                    }
                }
                else
                {
                    // Reached when the body is null or empty, for example when the request could
                    // not complete.
                    this.txtId.Enabled = this.btnId.Enabled = this.txtPwd.Enabled = true;
                    this.imgLoadding.Visible = false;
                    this.btnDl.Enabled = true;
                    MessageBox.Show("登录失败!请检查服务器配置");
                }
            }
            
        }

        /// <summary>
        /// 登录驱动主窗口委托
        /// </summary>
        /// <param name="userParam"></param>
        private delegate void ShowMainFrmEventHandler(User_Param userParam);

        /// <summary>
        /// 登录驱动主窗口
        /// </summary>
        /// <param name="userParam"></param>
        private void ShowMainFrm(User_Param userParam)
        {
            // NetCallback may call this from a thread that does not own the form. Invoke reruns
            // the method on the UI thread and waits for it to finish.
            if (this.InvokeRequired)
            {
                ShowMainFrmEventHandler d = new ShowMainFrmEventHandler(ShowMainFrm);
                this.Invoke(d, new object[] { userParam });
            }
            else
            {
                this.Hide();
                // The main window is created with userParam and stored in main, so the tray and
                // pipe handlers show it from now on.
                this.main = new FrmMain(userParam, false);
                if (FrmMain.ISVERSION2)
                {
                    // In ISVERSION2 mode the main window is made 1x1 and minimized, then shown and
                    // hidden straight away. This makes it create its handle and raise Load without
                    // staying visible, after which ShowCloudForm shows the cloud window.
                    main.MinimumSize = new System.Drawing.Size(1, 1);
                    main.ClientSize = new System.Drawing.Size(1, 1);
                    main.WindowState = System.Windows.Forms.FormWindowState.Minimized;
                    main.Show();
                    main.Hide();
                    main.ShowCloudForm();
                }
                else
                {
                    this.main.Show();
                }
            }
        }

        /// <summary>
        /// 定时器
        /// </summary>
        private void timShow_Tick(Object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 弹出列表子项点击事件
        /// </summary>
        private void item_Click(Object sender, EventArgs e)
        {
            // The boxes are set before the name. Setting chkZdLogin to true also checks chkMima
            // through its handler. Changing txtId then runs txtId_TextChanged, which clears
            // everything if the name is not in the local store.
            ToolStripMenuItem item = (ToolStripMenuItem)sender;
            this.chkMima.Checked = ((UserLoginInfo)item.Tag).rememberPwd;
            this.chkZdLogin.Checked = ((UserLoginInfo)item.Tag).autoLogin;
            this.txtId.Text = ((UserLoginInfo)item.Tag).username;
            this.fieldTextBox.Text = ((UserLoginInfo)item.Tag).userField;
            if (this.chkMima.Checked)
            {
                // The password is filled only if the remember box ends up checked after the steps
                // above, otherwise it is emptied.
                this.txtPwd.Text = ((UserLoginInfo)item.Tag).password;
            }
            else
            {
                this.txtPwd.Text = "";
            }
        }

        #region 鼠标移入图片变化

        /// <summary>
        /// 鼠标移入图片变化
        /// </summary>
        private void Control_MouseEnter(object sender, EventArgs e)
        {
            // The sender's parent is cast to SkinPanel, so these handlers must only be attached to
            // controls placed inside a SkinPanel. Otherwise the cast throws.
            Control control = (Control)sender;
            SkinPanel panel = (SkinPanel)control.Parent;
            panel.ControlState = ControlState.Hover;
        }

        /// <summary>
        /// 鼠标移出图片变化
        /// </summary>
        private void Control_MouseLeave(object sender, EventArgs e)
        {
            Control control = (Control)sender;
            SkinPanel panel = (SkinPanel)control.Parent;
            panel.ControlState = ControlState.Normal;
        }
        #endregion

        #region 托盘操作
        /// <summary>
        /// 双击托盘显示主窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tuopan_DoubleClick(object sender, EventArgs e)
        {
            // Before login the tray brings back this form, and after login it brings back the main
            // window.
            if (main != null)
            {
                main.Show();
            }
            else
            {
                this.Show();
            }
        }

        private void Item_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem tool = (ToolStripMenuItem)sender;
        }
        #endregion

        #region 账号列表操作
        private void btnId_MouseDown(object sender, MouseEventArgs e)
        {
            // The account menu opens 1 px below pnlId. The arrow button stays disabled until
            // MenuId_Closing enables it again.
            this.MenuId.Show(this.pnlId, 1, this.pnlId.Height + 1);
            this.btnId.Enabled = false;
        }
        private void fieldSkinButton_MouseDown(object sender, MouseEventArgs e)
        {
            // The domain menu opens just below its button. The button stays disabled until
            // fieldMenuId_Closing enables it again.
            this.fieldMenuId.Show(this.fieldSkinButton, 1, this.fieldSkinButton.Height + 1);
            this.fieldSkinButton.Enabled = false;
        }

        /**** 登录选择域名下拉列表值 ****/
        private void MenuId_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            // Resets the button and panel to their normal look once the menu closes, however it
            // was closed.
            this.btnId.Enabled = true;
            btnId.ControlState = pnlId.ControlState = ControlState.Normal;
        }
        private void fieldMenuId_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            // Enables the domain button again when its menu closes and resets its look.
            this.fieldSkinButton.Enabled = true;
            fieldSkinButton.ControlState = fieldSkinButton.ControlState = ControlState.Normal;
        }
        #endregion

        #region 密码操作，与多输入框联动
        /// <summary>
        /// 密码输入左侧图片点击事件
        /// </summary>
        private void txtPwd_IconClick(object sender, EventArgs e)
        {
            // The on-screen key pad opens under the password box, 25 px to the left of its left
            // edge. Its position is computed from the form's screen position plus the box's offset
            // inside the form.
            PassKey mPasskey = new PassKey(this.Left + this.txtPwd.Left - 25,
                this.Top + this.txtPwd.Bottom, this.txtPwd);
            mPasskey.Show(this);
        } 

        /// <summary>
        /// 选择自动登录必须得记录密码
        /// </summary>
        private void chkZdLogin_CheckedChanged(object sender, EventArgs e)
        {

            // Checking auto-login forces remember-password on. Unchecking auto-login leaves
            // remember-password as it was.
            this.chkMima.Checked = this.chkZdLogin.Checked || this.chkMima.Checked;
        }

        /// <summary>
        /// 取消 记录密码会取消自动登录
        /// </summary>
        private void chkMima_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking remember-password clears auto-login. Together with the handler above,
            // auto-login is never left checked without remember-password.
            if (!this.chkMima.Checked && this.chkZdLogin.Checked)
            {
                this.chkZdLogin.Checked = false;
            }
        }
        #endregion

        /// <summary>
        /// 退出应用
        /// </summary>
        private void toolExit_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /**** 忘记密码按钮监听 *****/
        private void btnMima_Click(object sender, EventArgs e)
        {
            try
            {
                // The typed account is URL-encoded into the forgot-password page query. The site
                // base follows the same DOMAIN_FLAG rule as the profile link in NetCallback.
                string host = "/cloud/public.html?account="+ HttpUtility.UrlEncode(this.txtId.Text, Encoding.UTF8) +
                    "&path=cloud/vm_forgetpwd&type=0";
                if (FrmMain.DOMAIN_FLAG)
                {
                    string field = this.fieldTextBox.Text.Trim();
                    Process.Start(FrmMain.Pre_adress + field + FrmMain.DOMAIN_FRE + host);
                }
                else
                {
                    Process.Start(WebToolkit.BASE_URL + host);
                }
            }
            catch (Exception ex)
            {
                // Any failure to launch the browser is reported as a permission problem.
                ControlExs.MyMessageBox.Show(null, "浏览器行为异常，请提升权限运行程序", "权限提示");
            }
        }

        /**** 注册按钮监听 *****/
        private void btnZc_Click(object sender, EventArgs e)
        {
            try {
                // Opens the registration page at BASE_URL. A launch failure shows the same
                // permission message.
                Process.Start(WebToolkit.BASE_URL + WebToolkit.REGISTER);
            }catch(Exception ex){
                MyMessageBox.Show(null, "浏览器行为异常，请提升权限运行程序", "权限提示");
            }
        }
        
        private void txtId_Leave(object sender, EventArgs e)
        {
            // Leaving the name box always moves the focus to the password box.
            this.txtPwd.Focus();
        }

        private void btnMbShow_Click(object sender, EventArgs e)
        {
        }

        private void btnState_Click(object sender, EventArgs e)
        {
        }

        private void tuopan_MouseDoubleClick(object sender, MouseEventArgs e)
        {

        }

        private void FrmLogin_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter gives the login button focus and then runs its click logic. The null EventArgs
            // is fine because btnDl_Click does not read it.
            if (e.KeyCode == Keys.Enter)
            {
                this.btnDl.Focus();
                btnDl_Click(sender, null);
            }
        }

        private void txtId_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Same Enter handling as the form-level handler, attached to the name box.
                this.btnDl.Focus();
                btnDl_Click(sender, null);
            }
        }
        private void txtPwd_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Same Enter handling as the form-level handler, attached to the password box.
                this.btnDl.Focus();
                btnDl_Click(sender, null);
            }
        }

        private void FrmLogin_SysBottomClick(object sender)
        {
            // After the server settings are confirmed, SetBack reads the host and domain again, so
            // the background matches the new settings.
            ConfigServer dialog = new ConfigServer();
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                this.SetBack();
            }
        }

        private void fieldTextBox_Leave(object sender, EventArgs e)
        {
            // Leaving the domain box moves the focus to the name box.
            txtId.Focus();
        }

        private void txtId_TextChanged(object sender, EventArgs e)
        {
            // A name that is not in the local store, or an empty name, clears the password and
            // both boxes. A remembered password therefore never stays with a different account.
            if (txtId != null && txtId.TextLength > 0)
            {
                if (!UserInfoDAO.IsExistUser(txtId.Text))
                {
                    txtPwd.Text = "";
                    chkMima.Checked = false;
                    chkZdLogin.Checked = false;
                }
            }
            else
            { 
               txtPwd.Text = "";
               chkMima.Checked = false;
               chkZdLogin.Checked = false;
            }

           
        }
    }
}
