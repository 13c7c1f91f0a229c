using System;
using System.Windows.Forms;
using GalroFen;
using Newtonsoft.Json.Linq;

using Newtonsoft.Json;
using GalroFen.Utils;
using System.Web;
using MobileCloud.Com;
using MobileCloud.SyncFile;
using ControlExs.ControlExs.Controls.MessageBox;
using MobileCloud.Model;
using MobileCloud.FileTransfer;
using GalroFen.DAO;
using MobileCloud.EnterpriseLibrary;

namespace MobileCloud
{
    public delegate string NetRequest(string url);

    public partial class FileViewModel : INetCallback, ISyncFileCallback, IActionCallback,IDialogCallback,IMsgboxCallback
    {
        /// <summary>
        /// Per-user backup folder under the application's user data path, always ending in a
        /// separator so file names can be appended directly.
        /// </summary>
        private static string backupRoot = System.IO.Path.Combine(Application.UserAppDataPath, "backup") + System.IO.Path.DirectorySeparatorChar;
        
        /// <summary>
        /// Returns the shareId of the folder at the top of the path stack, or an empty string when
        /// there is no stack or the lookup throws.
        /// </summary>
        public string GetShareId()
        {
            if (pathStack != null)
            {
                Node cur = pathStack.Top();
                try
                {
                    // If the top node's value is not a NorsarelFileInfo, the cast yields null and
                    // the call below throws; the catch turns that into the empty-string result.
                    NorsarelFileInfo fileInfo = cur.Value as NorsarelFileInfo;
                    string shareId = fileInfo.GetStringValueOfJson("shareId");
                    return shareId;
                }
                catch (Exception)
                {

                }
            }
            return "";
        }
    }
}
