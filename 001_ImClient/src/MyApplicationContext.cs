/*
 * Chooses the startup path and decides when the UI thread's message loop ends.
 */
using System.Windows.Forms;

namespace ImClient
{
    /// <summary>
    /// 程序的消息循环：链接启动时直接以链接中的账号自动登录主窗口，否则打开登录窗口
    /// (change 为切换账号后的重启，不自动登录)。程序由主窗口退出；未进入主窗口就关闭登录窗口时结束。
    /// </summary>
    public class MyApplicationContext : ApplicationContext
    {
        private bool mainShown;

        public MyApplicationContext(User_Param userParam)
        {
            new FrmMain(userParam, true);
        }

        public MyApplicationContext(bool change)
        {
            // Becomes true once any Show_Main message is sent and never resets.
            Helper.eventSend += (sender, msg) => mainShown |= msg is eFrom && (eFrom)msg == eFrom.Show_Main;
            FrmLogin login = new FrmLogin(change);
            // Closing the login form before that point ends the loop through ExitThread.
            login.FormClosed += (sender, e) => { if (!mainShown) ExitThread(); };
            login.Show();
        }
    }
}
