/*
 * Hosts a five-tile menu. The safe box, backup and transfer tiles send an action id and an
 * argument array to Program.DoChange_NewVersion. The task and cooperation tiles build a login URL
 * from the current user's file id, user name and PwdMd5 and open it with the shell. The resize
 * handler sizes the tiles so the Flow layout fits three per row.
 */
using System;
using System.Text;
using System.Web;
using System.Windows.Forms;

namespace MobileCloud.Com
{
    public partial class ToolBoxControl : UserControl
    {
        public ToolBoxControl()
        {
            InitializeComponent();
        }

        private void ToolBoxControl_Resize(object sender, EventArgs e)
        {
            foreach (ToolStripItem item in skinToolStrip.Items)
            {
                // Integer division takes a third of the strip width, then subtracts both
                // horizontal margins and one pixel of slack. For example, a width of 840 gives 280
                // - 3 - 3 - 1 = 273.
                item.Width = skinToolStrip.Width / 3 - item.Margin.Left - item.Margin.Right - 1;
            }
        }

        private void toolStrip_safeBox_Click(object sender, EventArgs e)
        {
            Program.DoChange_NewVersion((int)ACTION_ID_NEW.NAVIGATION_TO_SECRETCAB, new object[] { });
        }

        private void toolStrip_transfer_Click(object sender, EventArgs e)
        {
            // Four arguments are passed in this order: name, status type, show type and id. Here
            // the name and id are empty and both types are -1.
            string filename = "";
            int statusType = -1;
            int showType = -1;
            string fileId = "";
            Program.DoChange_NewVersion((int)ACTION_ID_NEW.OPEN_TRANSFER, new object[] { filename, statusType, showType, fileId });
        }

        private void toolStrip_task_Click(object sender, EventArgs e)
        {
            try
            {
                String theFileId = Program.MainController.UserInfo.FileId;
                // The payload is the file id, user name, PwdMd5 and the tag projectTask, joined by
                // commas. The cooperation handler differs only in its last tag.
                String strInfo = theFileId + "," + Program.MainController.UserInfo.UserName + "," + Program.MainController.UserInfo.PwdMd5 + ",projectTask";
                // UTF-8 URL-encoding escapes the commas and any non-ASCII characters before the
                // text is placed after '#'.
                strInfo = HttpUtility.UrlEncode(strInfo, System.Text.Encoding.UTF8);
                string scUrl = "";
                // With DOMAIN_FLAG set, the host is built per user from Pre_adress, the file id
                // and DOMAIN_FRE; otherwise BasicUrl is used.
                if (Program.DOMAIN_FLAG)
                {
                    scUrl = Program.Pre_adress + theFileId + Program.DOMAIN_FRE + "/login.html#" + strInfo;
                }
                else
                {
                    scUrl = Program.UI.BasicUrl + "/login.html#" + strInfo;
                }
                // Any exception from building or launching the URL goes to the catch, which shows
                // an error box on the main form.
                System.Diagnostics.Process.Start(scUrl);
            }
            catch (Exception)
            {
                Util.ShowMessageBox("浏览器行为异常，请提升权限运行程序", ControlExs.MyMessageBoxIcon.Error, Program.UI.MainForm);
            }
        }

        private void toolStrip_cooperation_Click(object sender, EventArgs e)
        {
            try
            {
                String theFileId = Program.MainController.UserInfo.FileId;
                String strInfo = theFileId + "," + Program.MainController.UserInfo.UserName + "," + Program.MainController.UserInfo.PwdMd5 + ",cooperation";
                strInfo = HttpUtility.UrlEncode(strInfo, System.Text.Encoding.UTF8);
                string scUrl = "";
                if (Program.DOMAIN_FLAG)
                {
                    scUrl = Program.Pre_adress + theFileId + Program.DOMAIN_FRE + "/login.html#" + strInfo;
                }
                else
                {
                    scUrl = Program.UI.BasicUrl + "/login.html#" + strInfo;
                }
                System.Diagnostics.Process.Start(scUrl);
            }
            catch (Exception)
            {
                Util.ShowMessageBox("浏览器行为异常，请提升权限运行程序", ControlExs.MyMessageBoxIcon.Error, Program.UI.MainForm);
            }
        }

        private void toolStrip_backup_Click(object sender, EventArgs e)
        {
            Program.DoChange_NewVersion((int)ACTION_ID_NEW.MY_BACKUP_NAVIGATE, new object[] { });
        }
    }
}
