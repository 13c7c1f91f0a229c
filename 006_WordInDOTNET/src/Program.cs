/*
 * Starts the app from a link given as the first command-line argument, which frmMain.ReadLink
 * parses into named parameters. A PowerPoint-type fileName is refused while a POWERPNT process is
 * running. Several comma-separated fileId values route startup through SingleInstanceController,
 * so later launches reach the window already open; otherwise one frmMain runs on its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;
using Microsoft.VisualBasic.ApplicationServices;
using log4net;
using System.IO;
using System.Text;
using System.Web;


namespace WordInDOTNET
{
    static class Program
    {
       
        [STAThread]
        static void Main()
        {
            String strFileName = String.Empty;
            String wpsFileName = String.Empty;
            String strProcessName = "POWERPNT";

            // With the debug flag set, the arguments are never read, so the app starts without a
            // link.
            if (frmMain.DEBUG)
            {
                Application.Run(new frmMain());
                return;
            }

            string[] Args = Environment.GetCommandLineArgs();

            // Args[0] is the executable path, so the link is Args[1] and must be present.
            Dictionary<string, string> UrlParam = frmMain.ReadLink(Args[1]);
            bool isFileList = false;
            //可能是导览FileList
            if (UrlParam.ContainsKey("fileId"))
            {
                string dbFileList = UrlParam["fileId"];
                string[] fileIdList = dbFileList.Split(',');
                // For example, fileId=12,34 splits into two ids and selects list mode; a single id
                // stays in single-file mode.
                isFileList = fileIdList!=null ? fileIdList.Length > 1 : false;
            }
            
            

            if (UrlParam.ContainsKey("fileName"))
            {
                strFileName = UrlParam["fileName"];
            }
            if (strFileName != null)
            {
                // The name is lowercased before Util.isPPTType checks it.
                strFileName = strFileName.ToLower();
                if (Util.isPPTType(strFileName))
                {
                    Process[] processesBbyName = Process.GetProcessesByName(strProcessName);
                    if (processesBbyName != null && processesBbyName.Length > 0)
                    {
                        MessageBox.Show("已经有PowerPoint被打开，如果需要打开此文档，请先关闭已经打开的PowerPoint！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
            }
            if (isFileList)
            {//导览FileList
                SingleInstanceController controller = new SingleInstanceController();
                controller.Run(Args);
            }
            else
            {//单个文件
                Application.Run(new frmMain());
            }
        }


        //启动一个线程打开新的窗体
        private static void ShowIndependentForm()
        {
            Thread t = new Thread(ShowIndependentFormImpl);
            // Windows Forms dialogs need a single-threaded apartment, and it must be set before
            // Start.
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
        }

        //打开新的窗体
        private static void ShowIndependentFormImpl()
        {
            frmMain frm = new frmMain();
            frm.ShowDialog();
        }
    }

}
