/*
 * Callback receiving a dialog's type code, its DialogResult and any extra results.
 */
using System.Windows.Forms;

namespace MobileCloud.Model
{
    public interface IDialogCallback
    {
        void DialogCallback(int dialogType, DialogResult dialogResult, params object[] results);
    }
}
