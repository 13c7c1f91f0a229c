/*
 * A narrow vertical icon menu for the main window. Each button either asks Program.DoChange to
 * switch the main area to another view, or opens a login page in the browser. Load sets which
 * buttons are visible for the current Program.VERSION_FLAG. The two browser buttons build the same
 * login URL and differ only in the last token of the fragment, so a change to the URL format must
 * be made in both.
 */
using ControlExs;
using MobileCloud.CloudFile;
using System;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;

namespace MobileCloud.CloudFile
{
    public partial class CloudMenuToruc : UserControl
    {
        public CloudMenuToruc()
        {
            InitializeComponent();
        }

        private void toolCloudFile_Click(object sender, EventArgs e)
        {
            //切换主窗体区域为全目录视图模式
            Program.DoChange(ChangeType.CLOUDFILE_SHOW);
            // Runs after the view change, so each click also resets the menubar to sort by file
            // name with order 1, whatever sort was chosen before.
            Program.UI.MainForm.MainMenubar.SetsortType("action_sort_filename");
            Program.UI.MainForm.MainMenubar.SetsortOrder(1);
        }

        private void toolSafeFile_Click(object sender, EventArgs e)
        {
            //切换主窗体区域为全目录视图模式
            Program.DoChange(ChangeType.CHECKINFILE_SHOW);
            Program.UI.MainForm.MainMenubar.SetsortType("action_sort_filename");
            Program.UI.MainForm.MainMenubar.SetsortOrder(1);
        }

        private void toolTransfer_Click(object sender, EventArgs e)
        {
            // The transfer view takes four arguments in this order: parent id, folder permission,
            // status and folder name. This menu has no current folder, so it passes empty strings
            // and -1.
            var curPId = "";//当前文件目录的pid
            var folderParam = -1;//当前文件目录权限
            var statusParam = -1;
            var nameParam = "";//当前目录名
            Program.DoChange(ChangeType.TRANFSER_SHOW, new object[] { curPId, folderParam, statusParam, nameParam });
        }

        private void toolFileLink_Click(object sender, EventArgs e)
        {
            Program.DoChange(ChangeType.FILELINK_SHOW);
        }

        private void toolCooperation_Click(object sender, EventArgs e)
        {
            try
            {
                // Builds 'FileId,UserName,PwdMd5,cooperation' from the signed-in user and
                // URL-encodes it as UTF-8 so the commas and any non-ASCII name survive, e.g. id 12
                // and user 'bob' give '12%2cbob%2c<md5>%2ccooperation'.
                var _FileId = Program.MainController.UserInfo.FileId;
                var _strParm = _FileId + "," + Program.MainController.UserInfo.UserName + "," + Program.MainController.UserInfo.PwdMd5 + ",cooperation";
                _strParm = System.Web.HttpUtility.UrlEncode(_strParm, System.Text.Encoding.UTF8);
                var _strUrl = "";

                // With DOMAIN_FLAG set, the host is built per user from Pre_adress, the FileId and
                // DOMAIN_FRE; otherwise the shared BasicUrl is used. Either way the parameters
                // follow the '#' after login.html.
                if (Program.DOMAIN_FLAG)
                {
                    _strUrl = Program.Pre_adress + _FileId + Program.DOMAIN_FRE + "/login.html#" + _strParm;
                }
                else
                {
                    _strUrl = Program.UI.BasicUrl + "/login.html#" + _strParm;
                }

                // Process.Start hands the URL to the system's default handler. Any exception in
                // this block, whether from building the string or from launching, ends in the same
                // error box on the main form.
                Process.Start(_strUrl);
            }
            catch (Exception)
            {
                Util.ShowMessageBox("浏览器行为异常，请提升权限运行程序", MyMessageBoxIcon.Error, Program.UI.MainForm);
            }
        }

        private void toolGroupManage_Click(object sender, EventArgs e)
        {
            Program.DoChange(ChangeType.GROUPMANAGE_SHOW);
        }

        private void toolEnterpriseFile_Click(object sender, EventArgs e)
        {
            Program.DoChange(ChangeType.TEMPLATEFILE_SHOW);
        }

        private void toolNotice_Click(object sender, EventArgs e)
        {
            Program.DoChange(ChangeType.NOTICE_SHOW);
        }

        private void toolBackup_Click(object sender, EventArgs e)
        {
            Program.DoChange(ChangeType.BACKUP);
        }

        private void toolRecycle_Click(object sender, EventArgs e)
        {
            Program.DoChange(ChangeType.COMPOST_VIEW);
        }

        private void CloudMenuToruc_Load(object sender, EventArgs e)
        {
            // Editions 1, 3 and 4 hide task assignment, cooperation and the e-library. Other
            // editions show transfer, and show cooperation and the e-library only for 0 and 2.
            if (Program.VERSION_FLAG == 1 || Program.VERSION_FLAG == 3 || Program.VERSION_FLAG == 4)
            {
                toolStripManger.Visible = false;
                toolCooperation.Visible = false;//协同办公
                toolEnterpriseFile.Visible = false;//电子文库
                toolStripManger.Visible = false;
            }
            else
            {
                toolTransfer.Visible = true;
                //控制界面协作、电子文库的显示
                if (Program.VERSION_FLAG == 0 || Program.VERSION_FLAG == 2)
                {
                    toolCooperation.Visible = true;//协同办公
                    toolEnterpriseFile.Visible = true;//电子文库
                }
                else
                {
                    toolCooperation.Visible = false;//协同办公
                    toolEnterpriseFile.Visible = false;//电子文库
                }
            }

            // Runs after the block above and can undo it: edition 1 gets the e-library back plus
            // group management, but still no cooperation or task assignment. Every other edition
            // loses group management.
            if (Program.VERSION_FLAG == 1)
            {
                toolGroupManage.Visible = true;
                toolEnterpriseFile.Visible = true;
            }
            else
            {
                toolGroupManage.Visible = false;
            }

            // File link is hidden in every edition, so its click handler cannot be reached from
            // this menu.
            toolFileLink.Visible = false;
        }

        private void toolStripManger_Click(object sender, EventArgs e)
        {
            try
            {
                var _FileId = Program.MainController.UserInfo.FileId;
                // Same login URL as toolCooperation_Click, with 'projectManage' as the last token.
                var _strParm = _FileId + "," + Program.MainController.UserInfo.UserName + "," + Program.MainController.UserInfo.PwdMd5 + ",projectManage";
                _strParm = System.Web.HttpUtility.UrlEncode(_strParm, System.Text.Encoding.UTF8);
                var _strUrl = "";

                if (Program.DOMAIN_FLAG)
                {
                    _strUrl = Program.Pre_adress + _FileId + Program.DOMAIN_FRE + "/login.html#" + _strParm;
                }
                else
                {
                    _strUrl = Program.UI.BasicUrl + "/login.html#" + _strParm;
                }

                Process.Start(_strUrl);
            }
            catch (Exception)
            {
                Util.ShowMessageBox("浏览器行为异常，请提升权限运行程序", MyMessageBoxIcon.Error, Program.UI.MainForm);
            }
        }
    }
}
