/*
 * Tests the IM client's login form, its link parsing and its request-code table without a network:
 * each test hands a reply string straight to NetCallback or invokes a private method by
 * reflection. RunClosingDialogs lets code that opens modal dialogs run to its end by cancelling
 * every modal form from a timer and recording their type names. LoginReply builds the login JSON
 * with only the role and the first-login flag varied. The last test builds FrmMain through
 * MainWindowTests.OnOwnThread and then calls it from the test's own thread.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using ImClient;
using ImClient.dialog;
using ImClient.util;
using Xunit;

namespace ImClient.Tests
{
    public class ImClientTests
    {
        /// <summary>
        /// Reads only non-public instance fields, so tests can inspect controls the forms keep
        /// private.
        /// </summary>
        private static object Field(object o, string name)
        {
            return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        /// <summary>
        /// 在模态对话框的消息循环里关闭弹出的窗体，返回被关闭的窗体类型名
        /// </summary>
        private static string RunClosingDialogs(Action action)
        {
            string closed = "";
            // A Windows Forms timer ticks through the message loop of the thread, including the
            // nested loop of a modal dialog opened by action, so it fires while action is still
            // blocked in ShowDialog.
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                // The forms are copied to an array first because ending a dialog may change
                // OpenForms during the loop.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (f.Modal)
                    {
                        closed += f.GetType().Name + ";";
                        // Setting DialogResult on a modal form ends its ShowDialog with Cancel,
                        // which lets action return.
                        f.DialogResult = DialogResult.Cancel;
                    }
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                // Stopped in finally so a failing action leaves no timer running that would cancel
                // later tests' dialogs.
                timer.Stop();
            }
            return closed;
        }

        private static string LoginReply(string role, bool first)
        {
            return "{\"success\":true,\"msg\":\"\",\"data\":{\"serverType\":\"0\",\"userInfo\":{\"userId\":\"1001\",\"sessionId\":\"s1\",\"userName\":\"张三\",\"userRole\":\""
                + role + "\",\"userSiteId\":\"\",\"first\":" + (first ? "true" : "false") + ",\"userjc\":\"x\",\"loginType\":\"0\"}}}";
        }

        [Fact]
        public void LoginRefusesAdminsAndAsksFirstLoginPassword()
        {
            int shown = 0;
            // Counts Show_Main events so the test can prove that none of the replies leads to the
            // main window.
            SendHandler counter = (s, msg) => { if (msg is eFrom && (eFrom)msg == eFrom.Show_Main) shown++; };
            Helper.eventSend += counter;
            FrmLogin login = new FrmLogin(false);
            try
            {
                typeof(FrmLogin).GetField("userParam", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(login, new User_Param { userName = "zhangsan" });
                // With role "1" the login must be refused: a message box, the login button enabled
                // again and the loading image hidden.
                string closed = RunClosingDialogs(() => login.NetCallback(1, LoginReply("1", false)));
                Assert.Contains("MessageBox", closed);
                Assert.True(((Control)Field(login, "btnDl")).Enabled);
                Assert.False(((Control)Field(login, "imgLoadding")).Visible);

                // A first login with role "2" must open the first-login password dialog;
                // cancelling it must not dispose the login form.
                closed = RunClosingDialogs(() => login.NetCallback(1, LoginReply("2", true)));
                Assert.Contains(nameof(FirstModifyPassDialog), closed);
                Assert.False(login.IsDisposed);

                // "success" after the nested "data" object is still found.
                closed = RunClosingDialogs(() => login.NetCallback(1, "{\"data\":" + Newtonsoft.Json.Linq.JObject.Parse(LoginReply("2", true))["data"] + ",\"success\":true}"));
                Assert.Contains(nameof(FirstModifyPassDialog), closed);
                // Cancelling the password dialog after each of the two accepted replies raised no
                // Show_Main.
                Assert.Equal(0, shown);
            }
            finally
            {
                // eventSend is static, so the handler is removed or it would keep counting in
                // later tests.
                Helper.eventSend -= counter;
                login.Dispose();
            }
        }

        [Fact]
        public void LinkArgumentIsDecodedIntoUserParam()
        {
            MethodInfo parse = typeof(Program).GetMethod("GetUserInfo", BindingFlags.NonPublic | BindingFlags.Static);
            // The query is escaped once more as a whole, so a value that was already escaped must
            // be decoded twice to give "p+q", and "corp/" must lose its trailing slash.
            string link = "norsarelIm://" + Uri.EscapeDataString("userId=1001&sessionId=abc&userName=zhang&password=p%2Bq&name=%E5%BC%A0%E4%B8%89&sex=1&domain=corp/");
            User_Param up = (User_Param)parse.Invoke(null, new object[] { link });
            Assert.Equal("1001", up.userId);
            Assert.Equal("abc", up.sessionId);
            Assert.Equal("zhang", up.userName);
            Assert.Equal("p+q", up.password);
            Assert.Equal("张三", up.name);
            Assert.Equal(1, up.sex);
            Assert.Equal("corp", up.field);
        }

        [Fact]
        public void RequestCodesAreDistinctAndReplyReachesItsHandler()
        {
            // Every int constant of WebToolkit is a request code, and a duplicate would send a
            // reply to the wrong handler.
            int[] codes = typeof(WebToolkit).GetFields().Where(f => f.IsLiteral && f.FieldType == typeof(int)).Select(f => (int)f.GetValue(null)).ToArray();
            Assert.Equal(codes.Length, codes.Distinct().Count());
            Assert.Equal(WebToolkit.CLOUD_HOST_USERINFO_GET, NetRequestType.AUTOLOGIN);
            Assert.Equal(WebToolkit.FETCH_LIMIT, NetRequestType.OAN_GETLIMIT);

            FrmMain main = null;
            // OnOwnThread releases FrmMain's mutex afterwards; the form is then used from this
            // thread.
            MainWindowTests.OnOwnThread(() => main = new FrmMain());
            // One group in the search reply must become exactly one list item tagged with its
            // SearchGroup.
            main.NetCallback(WebToolkit.FETCH_SEARCH_GROUPLIST, "{\"success\":true,\"msg\":\"\",\"data\":[{\"groupId\":\"g1\",\"groupName\":\"研发讨论组\",\"status\":1}]}");
            ListView results = (ListView)Field(main, "listView1");
            Assert.Single(results.Items);
            Assert.Equal("g1", ((SearchGroup)results.Items[0].Tag).groupId);
            main.Dispose();
        }
    }
}
