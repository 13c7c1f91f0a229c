/*
 * Declares a callback receiving a chosen name, and a struct pairing a dialog result with a flag.
 */
using System.Windows.Forms;
using GalroFen;
using GalroFen.Utils;

namespace MobileCloud.Dialog
{
    public interface CreateDialogCallback
    {
        void FirstOk(string name);
    }

    public struct ReslutDialog
    {
        public DialogResult result;
        public bool flag;
    }

}
