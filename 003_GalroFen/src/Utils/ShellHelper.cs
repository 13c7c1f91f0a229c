/*
 * Wraps small Windows shell actions. It tells Explorer a path changed, opens files and folders,
 * and starts a delayed system shutdown. It also signals a named system event used to refresh
 * cached sync roots, which other processes can open by the same name. OpenSyncRootsRefresher must
 * run before NotifySyncRootsRefreshment, since that method signals the handle it creates.
 */
namespace GalroFen.Utils {
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Threading;
    using log4net;

    /// <summary>
    ///     This class contains method that help you to interact with Windows.
    /// </summary>
    public class ShellHelper {
        private static readonly ILog log = LogManager.GetLogger(typeof(ShellHelper));

        private const string ERASE_CACHEDROOTS_EVENT_NAME = "EraseRenleniaCacheRoot"; // should be consistent w/ ExplorerCommand
        /// <summary>
        /// Stays null until OpenSyncRootsRefresher runs; reads and writes are serialized by locking
        /// on the ShellHelper type.
        /// </summary>
        private static EventWaitHandle eventHandle;

        #region notify item change

        [DllImport("shell32.dll")]
        private static extern void SHChangeNotify(uint wEventId, uint uFlags, IntPtr dwItem1, IntPtr dwItem2);

        /// <summary>
        ///     Notify that the file or directory at the specified path has changed.
        /// </summary>
        /// <param name="absolutePath">
        ///     The absolute path of the changed item.
        /// </param>
        public static void NotifyItemChange(string absolutePath) {
            var intPtr = IntPtr.Zero;
            // Paths that no longer exist are skipped, so no notification is sent for them.
            if (File.Exists(absolutePath) || Directory.Exists(absolutePath)) {
                try {
                    // SHCNF_PATHW tells the shell that dwItem1 is a null-terminated UTF-16 path,
                    // so the managed string is copied to unmanaged memory. The finally block frees
                    // it even if the call throws.
                    intPtr = Marshal.StringToHGlobalUni(absolutePath);
                    SHChangeNotify((uint)ShellChangeNotificationEvents.SHCNE_UPDATEITEM,
                        (uint)ShellChangeNotificationFlags.SHCNF_PATHW, intPtr, IntPtr.Zero);
                }
                finally {
                    if (intPtr != IntPtr.Zero) {
                        Marshal.FreeHGlobal(intPtr);
                    }
                }
            }
        }

        [Flags]
        public enum ShellChangeNotificationEvents : uint {
            SHCNE_RENAMEITEM = 0x00000001,

            SHCNE_CREATE = 0x00000002,

            SHCNE_DELETE = 0x00000004,

            SHCNE_MKDIR = 0x00000008,

            SHCNE_RMDIR = 0x00000010,

            SHCNE_MEDIAINSERTED = 0x00000020,

            SHCNE_MEDIAREMOVED = 0x00000040,

            SHCNE_DRIVEREMOVED = 0x00000080,

            SHCNE_DRIVEADD = 0x00000100,

            SHCNE_NETSHARE = 0x00000200,

            SHCNE_NETUNSHARE = 0x00000400,

            SHCNE_ATTRIBUTES = 0x00000800,

            SHCNE_UPDATEDIR = 0x00001000,

            SHCNE_UPDATEITEM = 0x00002000,

            SHCNE_SERVERDISCONNECT = 0x00004000,

            SHCNE_UPDATEIMAGE = 0x00008000,

            SHCNE_DRIVEADDGUI = 0x00010000,

            SHCNE_RENAMEFOLDER = 0x00020000,

            SHCNE_FREESPACE = 0x00040000,

            SHCNE_EXTENDED_EVENT = 0x04000000,

            SHCNE_ASSOCCHANGED = 0x08000000,

            SHCNE_DISKEVENTS = 0x0002381F,

            SHCNE_GLOBALEVENTS = 0x0C0581E0,

            SHCNE_ALLEVENTS = 0x7FFFFFFF,

            SHCNE_INTERRUPT = 0x80000000
        }

        [Flags]
        public enum ShellChangeNotificationFlags : uint {
            SHCNF_IDLIST = 0x00000000,

            SHCNF_PATHA = 0x00000001,

            SHCNF_PRINTERA = 0x00000002,

            SHCNF_DWORD = 0x00000003,

            SHCNF_PATHW = 0x00000005,

            SHCNF_PRINTERW = 0x00000006,

            SHCNF_FLUSH = 0x00001000,

            SHCNF_FLUSHNOWAIT = 0x00002000
        }
        #endregion

        #region sync root
        public static void NotifySyncRootsRefreshment() {
            if (log.IsDebugEnabled) {
                log.Debug("Notify sync root refresh");
            }
            lock (typeof(ShellHelper)) {
                // The event is auto-reset, so each Set releases one waiter and then returns to
                // unsignaled.
                eventHandle.Set();
            }
        }

        public static void OpenFileInExplorer(string path) {
            OpenPathInExplorer(path, true);
        }

        public static Process OpenFileWithApp(string path) {
            var psi = new ProcessStartInfo(path) {
                WindowStyle = ProcessWindowStyle.Normal
            };
            Process p = null;
            try {
                // Starting a process from a file path opens the file with its associated
                // application. Failures are logged and turn into a null return instead of an
                // exception.
                p = Process.Start(psi);
            }
            catch (System.ComponentModel.Win32Exception ex) {
                log.WarnFormat("can't open file with app: {0}, msg: {1}, native error code: {2}", path, ex.Message, ex.NativeErrorCode);
            }
            catch (Exception  ex) {
                log.Warn("can't open file with app: " + path, ex);
            }
            return p;
        }

        public static void OpenFolderInExplorer(string path) {
            OpenPathInExplorer(path, false);
        }

        public static void OpenPathInExplorer(string path, bool select) {
            // With select true, "C:\a b\c.txt" becomes /select, "C:\a b\c.txt", which opens the
            // parent folder with the item highlighted. The quotes keep paths with spaces in one
            // argument.
            var args = String.Format(select ? "/select, \"{0}\"" : "\"{0}\"", path);
            Process.Start("explorer.exe", args);
        }

        public static void OpenSyncRootsRefresher() {
            lock (typeof(ShellHelper)) {
                // The event is created initially signaled, so a waiter sees one signal right away.
                // If another process already created this name, the existing event is opened
                // instead.
                eventHandle = new EventWaitHandle(true, EventResetMode.AutoReset, ERASE_CACHEDROOTS_EVENT_NAME);
            }
        }
        #endregion

        public static void Shutdown() {
            try {
                // -s requests a shutdown and -t 30 delays it by 30 seconds. The process handle is
                // disposed right away without waiting for it to finish.
                var startInfo = new ProcessStartInfo("shutdown.exe", "-s -t 30") {
                    WindowStyle = ProcessWindowStyle.Hidden
                };
                Process.Start(startInfo).Dispose();
            }
            catch (Exception ex) {
                log.Warn("can't shutdown", ex);
            }
        }
    }
}
