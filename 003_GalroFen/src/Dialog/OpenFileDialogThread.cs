/*
 * Opens a multi-select file dialog on its own STA thread and, on OK, raises handle on
 * sourceControl's UI thread with the dialog.
 */
using System.Threading;
using System.Windows.Forms;

namespace GalroFen.Dialog
{
    public class OpenFileDialogThread
    {
        public delegate void OpenFileDialogThreadHandle(object sender, object dialog);
        public event OpenFileDialogThreadHandle handle;

        private Thread t;

        private readonly Control sourceControl;

        public OpenFileDialogThread(Control sourceControl)
        {
            this.sourceControl = sourceControl;
            t = new Thread(ShowOFD);
            // File dialogs require a single-threaded apartment, which must be set before Start.
            t.SetApartmentState(ApartmentState.STA);
        }

        public void Show()
        {
            // A thread can be started only once, so a second Show call throws.
            t.Start(this);
        }
        private void ShowOFD(object o)
        {
            var OFD = new OpenFileDialog();
            OFD.Multiselect = true;
            var d = OFD.ShowDialog(sourceControl);
            if (d == DialogResult.OK && handle != null)
            {
                // Posts without waiting; handlers get the dialog as their second argument.
                sourceControl.BeginInvoke(handle, this, OFD);
            }
        }
    }
}
