/*
 * Shows a FontDialog with colour choice on its own STA thread, then hands the dialog and its
 * result back to the owner control's thread through the handle event.
 */
using System.Threading;
using System.Windows.Forms;

namespace GalroFen.Dialog
{
	/// Created on 14-6-9.
	public class OpenFontDialogThread
	{
		public event OpenFontDialogThreadHandle handle;
		public delegate void OpenFontDialogThreadHandle(object sender, object dialog, object result);

		private Thread t;
		private readonly Control sourceControl;
		
		public OpenFontDialogThread(Control sourceControl)
		{
			this.sourceControl = sourceControl;
			// The thread is created once per instance, so Show can be called only once; starting a
			// thread a second time throws ThreadStateException.
			t = new Thread(ShowOFD);
			t.SetApartmentState(ApartmentState.STA);
		}
		
		public void Show()
		{
			t.Start(this);
		}

		private void ShowOFD(object o)
		{
			FontDialog ofd = new FontDialog();
			ofd.ShowColor = true;
			DialogResult result = ofd.ShowDialog(sourceControl);
			if (handle != null)
			{
				// BeginInvoke queues the subscribers onto the control's UI thread without blocking
				// this worker.
				sourceControl.BeginInvoke(handle, this, ofd, result);
			}
		}
	}
}
