/*
 * Shows a folder picker on a separate STA thread so the calling thread keeps running, then hands
 * the chosen path to subscribers on the owner control's UI thread. The constructor builds the
 * thread, Show starts it, and handle fires only after the user presses OK.
 */
using System.Threading;
using System.Windows.Forms;
namespace GalroFen.Dialog
{
    public class FolderBrowserDialogThread
    {
        public delegate void FolderBrowserDialogThreadHandle(object sender, string path);

        private Thread t;
        private readonly Control sourceControl;
        private string title;

        public event FolderBrowserDialogThreadHandle handle;

        public FolderBrowserDialogThread(Control sourceControl, string title = "请选择文件保存路径：")
        {
            this.sourceControl = sourceControl;
            this.title = title;
            t = new Thread(ShowOFD);
            t.SetApartmentState(ApartmentState.STA);
        }

        public void Show()
        {
            // A Thread can be started only once, so each instance supports a single Show call.
            t.Start(this);
        }

        private void ShowOFD(object o)
        {
            FolderBrowserDialog ofd = new FolderBrowserDialog();
            ofd.Description = title;
            DialogResult dr = ofd.ShowDialog(sourceControl);
            if (dr == DialogResult.OK && this.handle != null)
            {
                string path = ofd.SelectedPath;
                // BeginInvoke queues the handler on sourceControl's own thread, so handlers may
                // update the UI, and this thread does not wait for them.
                sourceControl.BeginInvoke(this.handle, this, path);
            }
        }
    }
}
