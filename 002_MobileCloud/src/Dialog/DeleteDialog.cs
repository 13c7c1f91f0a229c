/*
 * Confirmation dialog that offers recycle-bin delete, permanent delete or cancel. Both delete
 * buttons first call IsLocked. When it returns false, they send RECYCLEBIN_ADD (argument 1) or
 * SHIFT_RECYCLE_ADD to the main controller and close; when it returns true, the dialog stays open.
 * IsLocked queries the server only in the two safe-box workspaces, and it fires the lock action
 * itself.
 */
using System;
using System.Windows.Forms;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MobileCloud.Dialog
{
    public partial class DeleteDialog : BasicDialog
    {
        private int requestType;
        private string fileIds;
        public DeleteDialog()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 文件的id集合
        /// </summary>
        public string FileIds { get => fileIds; set => fileIds = value; }
        /// <summary>
        /// 选中的文件数量
        /// </summary>
        public int SelectFileCount { get; set; }
        public DeleteDialog(int filecounts)
        {
            InitializeComponent();
            SelectFileCount = filecounts;
            // Only this constructor fills the count label; the other constructors leave its
            // designer text in place.
            Filecountmessage.Text = "确定要删除选中中的" + filecounts + "项";              
        }
        public DeleteDialog(string fileIds, int requestType)
        {
            InitializeComponent();
            this.requestType = requestType;
            this.FileIds = fileIds;
        }
        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
        private void btn_delete_Click(object sender, EventArgs e)
        {
            if (!this.IsLocked())
            {
                Program.MainController.DoAction((int)ACTION_ID.RECYCLEBIN_ADD, new object[] { 1 });
                this.Close();
            }
        }
        private void btn_shift_delete_Click(object sender, EventArgs e)
        {
            if (!this.IsLocked())
            {
                Program.MainController.DoAction((int)ACTION_ID.SHIFT_RECYCLE_ADD, new object[] { });
                this.Close();
            }
        }
        /// <summary>
        /// 验证是否已经加锁
        /// </summary>
        /// <returns></returns>
        public bool IsLocked()
        {
            // Any other workspace skips the server call and counts as unlocked.
            if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.SAFE_BOX_MY_DOCUMENT || Program.MainController.CurrentWorkspace == WorkSpaceEnum.SAFE_BOX_MY_LABEL)
            {
                string url = Program.UI.BasicUrl + "/secretCabFile/getLockType?userId=" + Program.UI.UserInfo.UserId + "&sessionId=" + Program.UI.UserInfo.SessionId;
                bool bResult = false;
                string sResponse = WebToolkit.GetWebRequest(url, null);
                try
                {
                    JObject jo = JObject.Parse(sResponse);
                    JEnumerable<JToken> cl = ((JToken)jo).Children();
                    // The server's success field decides the result. A null or unparsable
                    // response, or a value that cannot convert, falls into the catch and is
                    // treated as locked.
                    bResult = Convert.ToBoolean(Util.GetJsonValue(cl, "success"));
                }
                catch (Exception)
                {
                    bResult = true;
                }
                // When locked, the lock action runs here before true is returned, so callers only
                // need to skip their delete.
                if (bResult)
                {
                    // 安全文柜锁定
                    Program.MainController.DoAction((int)ACTION_ID.SECRETCABFILE_LOCK, null);
                }
                return bResult;
            }
            return false;
        }
    }
}
