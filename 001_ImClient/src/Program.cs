/*
 * Starts the IM client as a Windows Forms app, or hands its launch argument to a copy that is
 * already running. When another process of the same name exists, Main serializes the parsed launch
 * link to JSON and sends it over one of two named pipes, exiting once either pipe accepts it. The
 * single argument "change" first kills every other process of that name, still tries the pipes,
 * and starts itself only if both fail. Otherwise it reads web and XMPP settings from the INI file
 * into shared constants, starts an update check, and runs a MyApplicationContext chosen by the
 * argument.
 */
using FSLib.App.SimpleUpdater;
using ImClient.constants;
using ImClient.net;
using System;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;
using System.Web;
using ImClient.util;
using log4net;
using Newtonsoft.Json;
using ImClient.NamedPipeClient;
using GalroFen.Utils;

namespace ImClient
{
    public class Program
    {
        /// <summary>
        /// Static and shared by all code in the process; the instance method SetIMFormCallback
        /// replaces it for everyone.
        /// </summary>
        public static INetCallback IMFormCallback;

        /// <summary>
        /// Starts empty and is assigned in Main before the update check reads it.
        /// </summary>
        public static String updateUrl = "";
        static ILog log = LogManager.GetLogger(typeof (Program));
        [STAThread]
        private static void Main(string[] args)
        {
            Application.ThreadException += Form1_UIThreadException;
            // With CatchException, exceptions on the UI thread go to the ThreadException handler
            // above instead of the default handling.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

            Process current = Process.GetCurrentProcess();
            // When this executable runs under that name, the lookup includes this process itself,
            // so more than one match means another copy is running.
            Process[] aps = Process.GetProcessesByName("ImClient");
            if (aps != null && aps.Length > 1)
            {
                if (args.Length == 1 && args[0].Equals("change"))
                {
                    for (int i = 0; i < aps.Length; i++)
                    {
                        Process pro = aps[i];
                        if (pro.Id != current.Id)
                        {
                            pro.Kill();
                        }
                    }
                }
                // Stays null with no argument or with "change", so those requests go out with a
                // null payload.
                byte[] result = null;
                if (args.Length == 1 && (!args[0].Equals("change")))
                {
                    User_Param user_Param = GetUserInfo(args[0]);
                    var jsonparam = JsonConvert.SerializeObject(user_Param);
                    result = Encoding.UTF8.GetBytes(jsonparam);
                }
                var pc = new PipeClient("\\\\.\\pipe\\NorsarelExternalPipe");
                try
                {
                    // A send that does not throw ends this process; a throw falls through to the
                    // second pipe.
                    pc.SendRequestAndCheckResult(CommandType.Cmd_Request_Args, result);
                    return;
                }
                catch (Exception e)
                {
                    if (log.IsErrorEnabled)
                    {
                        log.Error("ExternalInterfaceServer error", e);
                    }
                }
                var pc1 = new PipeClient("\\\\.\\pipe\\NorsarelExternalPipeOne");
                try
                {
                    pc1.SendRequestAndCheckResult(CommandType.Cmd_Request_Args, result);
                    return;
                }
                catch (Exception e)
                {
                    if (log.IsErrorEnabled)
                    {
                        log.Error("ExternalInterfaceServer error", e);
                    }
                    // Only "change" survives both pipe failures and goes on to start; every other
                    // case, including no argument, exits quietly here.
                    if (args.Length != 1 || !args[0].Equals("change"))
                    {
                        return;
                    }
                }
            }
            
            updateUrl = "http://192.168.1.22:2222/webhost/update/im/update_c.xml";
            String host = IniFile.getInstance().IniReadValue("web", "host");
            String port = IniFile.getInstance().IniReadValue("web", "port");
            String webcontext = IniFile.getInstance().IniReadValue("web", "webcontext");
            String serverName = IniFile.getInstance().IniReadValue("xmpp", "server");
            // Parsed even when no server name is configured, but applied only inside the
            // serverName check below.
            int serverPort = Convert.ToInt32(IniFile.getInstance().IniReadValue("xmpp", "port"));
            // All three settings must be present; host "a", port "8080", context "im" yield a base
            // of scheme, "a:8080", "/im", and the update file path is appended to that base.
            if (!String.IsNullOrEmpty(host) && !String.IsNullOrEmpty(port) && !String.IsNullOrEmpty(webcontext))
            {
                WebToolkit.BASE_URL = "http://" + host + ":" + port + "/" + webcontext;
                updateUrl = WebToolkit.BASE_URL + "/update/im/update_c.xml";
            }
            if (!String.IsNullOrEmpty(serverName))
            {
                IMConstants.XMPP_SERVER = serverName;
                // The conference address is the server name with "conference." in front.
                IMConstants.XMPP_ROOM = "conference."+serverName;
                IMConstants.XMPP_CLIENT_PORT = serverPort;
            }
            
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            var updater = Updater.Instance;
            updater.Error += updater_Error;
            updater.NoUpdatesFound += updater_NoUpdatesFound;
            // The check starts before the argument count is validated, so even a rejected launch
            // runs it.
            Updater.CheckUpdateSimple(updateUrl);
            if (args.Length > 1)
            {
                MessageBox.Show("启动参数设置不正确");
                Application.Exit();
                return;
            }
            
            // 根据启动参数判断是否为IM启动，还是二次启动
            if (args.Length == 1 && !args[0].Equals("change"))
            {
                bool createNew;
                // 只允许IM启动一次，后续启动做判断
                var mutex = new System.Threading.Mutex(true, "ImClient", out createNew);
                if (!createNew)
                {
                    System.Environment.Exit(1);
                }
                // 主窗口构造时会再取同名互斥体，这里先释放，否则链接启动会在那里退出
                mutex.ReleaseMutex();
                mutex.Close();
                // 应用程序启动，并设置初始化参数
                String temp = args[0];
                User_Param user_Param = GetUserInfo(temp);
                // A link launch starts the context with the parsed user parameters.
                MyApplicationContext context = new MyApplicationContext(user_Param);
                Application.Run(context);
            }
            else if (args.Length == 1 && args[0].Equals("change"))
            {
                // "change" starts the context with true, a plain launch with false.
                MyApplicationContext context = new MyApplicationContext(true);
                Application.Run(context);
            }
            else
            {
                // 应用程序启动，并设置初始化参数
                MyApplicationContext context = new MyApplicationContext(false);
                Application.Run(context);
            }
        }
        /// <summary>
        /// An instance method writing a static field, so the last caller wins.
        /// </summary>
        public void SetIMFormCallback(INetCallback callback)
        {
            IMFormCallback = callback;
        }

        /// <summary>
        ///     启动时获取参数 norsarelIm://userId=...&sessionId=...&userName=...&password=...&
        /// </summary>
        /// <param name="temp"></param>
        /// <returns></returns>
        private static User_Param GetUserInfo(string temp)
        {
            User_Param user_Param = new User_Param();
            // Decoding twice lets a link that was URL-encoded twice come out as plain text.
            temp = HttpUtility.UrlDecode(temp);
            temp = HttpUtility.UrlDecode(temp);
            // Both scheme prefixes are stripped anywhere in the string, and every "/" is removed,
            // including any inside values.
            temp = temp.Replace("sugonim://", "");
            temp = temp.Replace("norsarelIm://", "");
            temp = temp.Replace("/", "");
            string[] logParmms = temp.Split('&');
            foreach (String str in logParmms)
            {
                // Splitting on the first "=" only keeps later "=" signs in the value, so
                // "password=a=b" gives "a=b".
                string[] strs = str.Split(new[] { '=' }, 2);
                // Pieces without "=", such as the empty one after a trailing "&", are skipped;
                // unknown keys fall through every branch and are ignored, and a repeated key keeps
                // its last value.
                if (strs.Length < 2)
                {
                    continue;
                }
                var key = strs[0];
                var value = strs[1];
                if ("userId".Equals(key))
                {
                    user_Param.userId = value;
                }
                else if ("sessionId".Equals(key))
                {
                    user_Param.sessionId = value;
                }
                else if ("userName".Equals(key))
                {
                    user_Param.userName = value;
                }
                else if ("password".Equals(key))
                {
                    user_Param.password = value;
                }
                else if ("name".Equals(key))
                {
                    user_Param.name = value;
                }
                else if ("sex".Equals(key))
                {
                    int sex;
                    // A sex value that is not an integer, such as "x", leaves the field at its
                    // default.
                    if (Int32.TryParse(value, out sex))
                    {
                        user_Param.sex = sex;
                    }
                }
                else if ("domain".Equals(key))
                {
                    // The link key "domain" is stored in the field member.
                    user_Param.field = value;
                }
            }
            return user_Param;
        }

        private static void updater_UpdatesFound(object sender, EventArgs e)
        {
        }

        private static void updater_NoUpdatesFound(object sender, EventArgs e)
        {
        }

        private static void updater_Error(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Logs exceptions that reach the UI message loop, which keeps running after this.
        /// </summary>
        private static void Form1_UIThreadException(object sender, System.Threading.ThreadExceptionEventArgs t)
        {
            log.Error("Uncaught exception", t.Exception);
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // Logs exceptions thrown on other threads; the cast assumes the thrown object is an
            // Exception.
            Exception ex = (Exception)e.ExceptionObject;
            log.Error("Uncaught exception", ex);
        }
       
    }
}
