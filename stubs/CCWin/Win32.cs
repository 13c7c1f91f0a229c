// Stand-in for CCWin.Win32.NativeMethods (CSkin's user32 wrappers): FindWindow looks among this program's open
// forms, since the callers only look for their own windows and then call Control.FromHandle.
using System;
using System.Windows.Forms;

namespace CCWin.Win32
{
    public static class NativeMethods
    {
        /// <summary>Handle of an open form of this program whose caption is <paramref name="lpWindowName"/>,
        /// IntPtr.Zero when there is none. Window classes do not exist here; the callers pass null.</summary>
        public static IntPtr FindWindow(string lpClassName, string lpWindowName)
        {
            FormCollection forms = Application.OpenForms;
            for (int i = 0; i < forms.Count; i++)
                if (forms[i] is Form form && !form.IsDisposed && form.Text == lpWindowName)
                    return form.Handle;
            return IntPtr.Zero;
        }
    }
}
