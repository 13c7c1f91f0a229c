/*
 * Holds one share target's settings: a FileSharePermissionView with the target's name and
 * permission string, four permission check flags and an info flag. InitChecked reads the stored
 * permission through the Util predicates and calls SetCheckState to choose one flag. SetCheckState
 * copies the flags onto the attached ShareItem view when one is set. If no permission is stored
 * yet, it also fills it from getPermission. The view may be null, so each write to it is guarded.
 */
namespace MobileCloud.CloudFile
{
    public class ShareItemData
    {

        private ShareItem view;

        public ShareItem View
        {
            get { return view; }
            set { view = value; }
        }

        /// <summary>
        /// Assigned once per instance at construction, from Util.GenerateId.
        /// </summary>
        public readonly long Id = Util.GenerateId();

        public ShareItemData(IActionCallback callback, string targetName)
        {
            this.callback = callback;
            this.fileSharePermissionView = new FileSharePermissionView();
            this.fileSharePermissionView.name = targetName;
        }

        private FileSharePermissionView fileSharePermissionView;

        public FileSharePermissionView FileSharePermissionView
        {
            get { return fileSharePermissionView; }
            set { fileSharePermissionView = value; }
        }

        private bool checkBoxInfoChecked = false;
        public bool CheckBoxInfoChecked
        {
            get { return checkBoxInfoChecked; }
            // Only this flag pushes its value to the view's checkbox; the four permission setters
            // store the field alone, and SetCheckState updates the view for them.
            set { checkBoxInfoChecked = value; if (view != null) { view.CheckBoxInfo.Checked = value; } }
        }

        private bool checkBoxUpdownloadChecked;

        public bool CheckBoxUpdownloadChecked
        {
            get { return checkBoxUpdownloadChecked; }
            set { checkBoxUpdownloadChecked = value; }
        }
        private bool checkBoxDownloadChecked;

        public bool CheckBoxDownloadChecked
        {
            get { return checkBoxDownloadChecked; }
            set { checkBoxDownloadChecked = value; }
        }

        private bool checkBoxUploadChecked;

        public bool CheckBoxUploadChecked
        {
            get { return checkBoxUploadChecked; }
            set { checkBoxUploadChecked = value; }
        }

        private bool checkBoxReadChecked;

        public bool CheckBoxReadChecked
        {
            get { return checkBoxReadChecked; }
            set { checkBoxReadChecked = value; }
        }

        private IActionCallback callback;
        public IActionCallback Callback
        {
            get { return callback; }
            set { callback = value; }
        }

        /// <summary>
        /// 获取权限字符串
        /// </summary>
        public string getPermission()
        {
            // Starts empty, so with no flag set the method returns an empty string.
            var result = "";
            //上传+下载
            if (this.checkBoxUpdownloadChecked)
            {
                result = "11111";
            }
            //只下载
            if (this.checkBoxDownloadChecked)
            {
                result = "11001";
            }
            //只上传
            if (this.checkBoxUploadChecked)
            {
                result = "10010";
            }
            //只读
            if (this.checkBoxReadChecked)
            {
                result = "11000";
            }
            // The checks run in order and each overwrites result, so the last flag that is set
            // wins: with both the upload+download and read-only flags true, the read-only string
            // is returned.
            return result;
        }

        /// <summary>
        /// 设置权限
        /// </summary>
        public void SetCheckState(bool updownload, bool download, bool upload, bool readOnly)
        {
            // These setters only store the fields; the view checkboxes are updated separately
            // below.
            CheckBoxUpdownloadChecked = updownload;
            CheckBoxDownloadChecked = download;
            CheckBoxUploadChecked = upload;
            CheckBoxReadChecked = readOnly;
            // Ensures at least one flag is set: when all four are false, read-only is used.
            if (CheckBoxUpdownloadChecked == false && CheckBoxDownloadChecked == false &&
                     CheckBoxUploadChecked == false && CheckBoxReadChecked == false)
            {
                CheckBoxReadChecked = true;
            }
            if (view != null)
            {
                view.CheckBoxUpdownload.Checked = updownload;
                view.CheckBoxDownload.Checked = download;
                view.CheckBoxUpload.Checked = upload;
                view.CheckBoxRead.Checked = readOnly;
                // Applies the same fallback from the raw arguments so the view matches the fields.
                if (!updownload && !download && !upload && !readOnly)
                {
                    view.CheckBoxRead.Checked = true;
                }
            }
            // An existing permission is never overwritten here; only a null or empty one is filled
            // from the flags just set.
            if (string.IsNullOrEmpty(this.FileSharePermissionView.permission)) { this.FileSharePermissionView.permission = this.getPermission(); }
        }

        /// <summary>
        /// 设置选择权限
        /// </summary>
        public void InitChecked()
        {
            // Clears the info flag, and its view checkbox if one is attached, before reading the
            // permission.
            this.CheckBoxInfoChecked = false;
            var p = this.FileSharePermissionView.permission;
            // A null or empty permission leaves all four flags unchanged.
            if (!string.IsNullOrEmpty(p))
            {
                var isPreview = Util.IsPreviewPermission(p);
                var isRead = Util.IsReadPermission(p);
                var isReadWrite = Util.IsReadWritePermission(p);
                var isUpload = Util.IsUploadPermission(p);
                var isDownload = Util.IsDownloadPermission(p);
                // Branches run from the largest permission set to the smallest, because a
                // permission that passes the full test also passes the later ones. A permission
                // that matches no branch changes no flags. Example: isPreview, isRead and
                // isDownload true but isUpload false gives the download-only state.
                if (isPreview && isRead && isReadWrite && isUpload && isDownload)
                {
                    // The permission is already non-empty here, so SetCheckState keeps it rather
                    // than replacing it.
                    SetCheckState(true, false, false, false);
                }
                else if (isPreview && isRead && isDownload)
                {
                    SetCheckState(false, true, false, false);
                }
                else if (isPreview && isUpload)
                {
                    SetCheckState(false, false, true, false);
                }
                else if (isPreview && isRead)
                {
                    SetCheckState(false, false, false, true);
                }
            }
        }
    }
}
