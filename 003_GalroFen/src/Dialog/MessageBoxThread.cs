/*
 * Shows a message box on its own STA thread so the caller is not blocked until the user dismisses
 * it. The constructor stores the text, caption, icon and buttons, and Show starts the thread.
 */
using System.Threading;
using System.Windows.Forms;
namespace GalroFen.Dialog
{
    public class MessageBoxThread
    {
        private Thread t;
        private Control owner;
        private string msgText;
        private string caption;
        private MessageBoxIcon msgBoxIcon;
        private MessageBoxButtons msgBoxButtons;

        public MessageBoxThread(Control owner, string msgText, string caption, MessageBoxIcon msgBoxIcon = MessageBoxIcon.Information, MessageBoxButtons msgBoxButtons = MessageBoxButtons.OK)
        {
            this.owner = owner;
            this.msgText = msgText;
            this.caption = caption;
            this.msgBoxIcon = msgBoxIcon;
            this.msgBoxButtons = msgBoxButtons;
            t = new Thread(ShowOFD);
            t.SetApartmentState(ApartmentState.STA);
        }
        public void Show()
        {
            // A Thread cannot be restarted, so each instance shows its box once.
            t.Start(this);
        }
        private void ShowOFD(object o)
        {
            // The returned DialogResult is dropped, so callers never learn which button was
            // pressed.
            MessageBox.Show(owner, msgText, caption, msgBoxButtons, msgBoxIcon);
        }
    }
}
