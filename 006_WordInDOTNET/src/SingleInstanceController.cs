/*
 * Keeps one running instance: a later launch opens no new window but hands its command line's
 * second entry to init on the existing frmMain.
 */
using Microsoft.VisualBasic.ApplicationServices;
using System.Windows.Forms;


namespace WordInDOTNET
{
    public class SingleInstanceController : WindowsFormsApplicationBase
    {
        public SingleInstanceController()
        {
            this.IsSingleInstance = true;
            this.StartupNextInstance += new StartupNextInstanceEventHandler(this_StartupNextInstance);

        }
        void this_StartupNextInstance(object sender, StartupNextInstanceEventArgs e)
        {
            // OnCreateMainForm sets MainForm to a frmMain, so this cast yields the running window.
            frmMain mainform = this.MainForm as frmMain;   //强制转换
           
           mainform.init(e.CommandLine[1]);

        }

        protected override void OnCreateMainForm()
        {
            this.MainForm = new frmMain();
        }
    }
}
