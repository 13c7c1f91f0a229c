/*
 * Routes menu actions for FFT transfers, the recycle bin, shared links and labels on the file list
 * view model, and holds the helpers those actions call. Each DoActionAbout method switches on an
 * ActionType constant. It then resets the list view and its image list and does one of three
 * things: starts a NetRequestTask with this object as callback, opens a dialog whose DlgCallback
 * is this object, or acts on the selected items whose Tag holds a NorsarelFileInfo. The
 * jump-to-source helpers instead read web responses directly and parse the JSON. They then switch
 * the main form's workspace, title, menus and view mode, and rebuild fileInfoList, currentParentId
 * and the path stacks shared with the rest of the class.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using MobileCloud.CloudFile;
using MobileCloud.Message;
using MobileCloud.Dialog;
using MobileCloud.Model;
using MobileCloud.Properties;
using ControlExs;
using ControlExs.ControlExs.Controls.MessageBox;
using GalroFen;

namespace MobileCloud
{
    /// <summary>
    /// 文件列表视图模块，主要用于文件列表视图的数据来源采集绑定
    /// </summary>
    public partial class FileViewModel : INetCallback, ISyncFileCallback, IActionCallback,
                                         Model.IDialogCallback, IMsgboxCallback
    {
        /// <summary>
        /// 有关交互传输action
        /// </summary>
        /// <param name="actionType"></param>
        /// <param name="param"></param>
        public void DoActionAboutFFT(int actionType, params object[] param)
        {
            // The switch reads param by position. Most list actions expect exactly four values:
            // search text, admin level and status as boxed ints, and a validity string. With any
            // other count the view is still cleared but no request is sent. Action types not
            // listed fall through and do nothing.
            switch (actionType)
            {
                case ActionType.ACTION_GO_TRANSFER_SEND://我的传输
                case ActionType.ACTION_MY_TRANSFER://我的传输
                    // Sent-side lists use the main form's shared FileImageList, while
                    // received-side lists go through SetImageList(); in both cases the image list
                    // is set before ClearView empties the items.
                    fileListView.LargeImageList = Program.UI.MainForm.FileImageList;
                    ClearView();
                    // A cast such as (int)param[1] needs a boxed int, so a caller passing a long
                    // or a numeric string here gets an InvalidCastException rather than a
                    // conversion.
                    if (param != null && param.Length == 4)
                    {
                        string search = param[0].ToString();
                        int adminLevel = (int)param[1];
                        int status = (int)param[2];
                        string isValid = param[3].ToString();
                        // sortType and sortOrder are fields kept on the view model, so whatever
                        // sort was last set elsewhere in the class also applies to this list.
                        RequestFFTList(sortType, sortOrder, search, adminLevel, status, isValid);
                    }
                    break;
                // The received list and ACTION_MY_RECEIVE_FFT below run the same steps with the
                // same four parameters, as do ACTION_MY_TRANSFER and ACTION_MY_LIST_FFT on the
                // sent side.
                case ActionType.ACTION_GO_TRANSFER_RECEIVE://我收到的
                    SetImageList();
                    ClearView();
                    if (param != null && param.Length == 4)
                    {
                        string search = param[0].ToString();
                        int adminLevel = (int)param[1];
                        int status = (int)param[2];
                        string isValid = param[3].ToString();
                        RequestReceiveList(sortType, sortOrder, search, adminLevel, status, isValid);
                    }
                    break;
                // Only the first parameter is used here; its string form goes to
                // RequestFFTSendFileList with the entries ordered by fileName.
                case ActionType.ACTION_OPEN_SEND_FFT://我发出的FFT文件列表
                    fileListView.LargeImageList = Program.UI.MainForm.FileImageList;
                    ClearView();
                    if (param != null && param.Length >= 1)
                    {
                        RequestFFTSendFileList(param[0].ToString(), "fileName");
                    }
                    break;
                // param[0] is the search text and param[1] a sort flag. param[2] is stored in the
                // fftLinkType field before RequestReceiveInfoList runs, so that field holds the
                // value of the most recently opened received list. Entries are ordered by
                // receiveTime.
                case ActionType.ACTION_OPEN_RECEIVE_FFT://我收到的FFT列表
                    SetImageList();
                    ClearView();
                    if (param != null && param.Length >= 2)
                    {
                        string search = param[0].ToString();
                        string sortFlag = param[1].ToString();
                        fftLinkType = param[2].ToString();
                        RequestReceiveInfoList(search, sortFlag, "receiveTime");
                    }
                    break;
                // Cloud and share openings differ only in whether EnterCloudFolder or
                // EnterShareFolder receives the folder id and sort flag; both order by fileName.
                case ActionType.ACTION_OPEN_CLOUD_FFT://打开云盘中FFT
                    SetImageList();
                    ClearView();
                    if (param != null && param.Length >= 2)
                    {
                        string fileId = param[0].ToString();
                        string sortFlag = param[1].ToString();
                        EnterCloudFolder(fileId, sortFlag, "fileName");
                    }
                    break;
                case ActionType.ACTION_OPEN_SHARE_FFT://打开共享中FFT
                    SetImageList();
                    ClearView();
                    if (param != null && param.Length >= 2)
                    {
                        string fileId = param[0].ToString();
                        string sortFlag = param[1].ToString();
                        EnterShareFolder(fileId, sortFlag, "fileName");
                    }
                    break;
                case ActionType.ACTION_MY_RECEIVE_FFT://我收到的fft
                    SetImageList();
                    ClearView();
                    if (param != null && param.Length == 4)
                    {
                        string search = param[0].ToString();
                        int adminLevel = (int)param[1];
                        int status = (int)param[2];
                        string isValid = param[3].ToString();
                        RequestReceiveList(sortType, sortOrder, search, adminLevel, status, isValid);
                    }
                    break;
                case ActionType.ACTION_MY_LIST_FFT://我发出的fft
                    fileListView.LargeImageList = Program.UI.MainForm.FileImageList;
                    ClearView();
                    if (param != null && param.Length == 4)
                    {
                        string search = param[0].ToString();
                        int adminLevel = (int)param[1];
                        int status = (int)param[2];
                        string isValid = param[3].ToString();
                        RequestFFTList(sortType, sortOrder, search, adminLevel, status, isValid);
                    }
                    break;
                case ActionType.ACTION_FFT_TRANSFER_NEW://创建fft
                    // Creating needs no selection. CreateFFTDialog gets an empty string and 0, and
                    // DialogType CREATE_FFT_DLG tags the dialog for this object's dialog callback.
                    var fftDlg = new CreateFFTDialog("", 0);
                    fftDlg.DialogType = DlgType.CREATE_FFT_DLG;
                    fftDlg.DlgCallback = this;
                    fftDlg.ShowOnScreenCenter(Program.UI.MainForm);
                    break;
                case ActionType.ACTION_FFT_TRANSFER_COPY://复制fft
                    // Copying, configuring and closing act on one transfer only. The selected
                    // item's Tag must hold a NorsarelFileInfo.
                    if (SelectedOnlyOneFile("请选择一个文件!"))
                    {
                        NorsarelFileInfo fileInfo = fileListView.SelectedItems[0].Tag as NorsarelFileInfo;
                        CopyFFTAddress(fileInfo);
                    }
                    break;
                case ActionType.ACTION_FFT_TRANSFER_SETTING://设置fft
                    if (SelectedOnlyOneFile("请选择一个文件!"))
                    {
                        NorsarelFileInfo fileInfo = fileListView.SelectedItems[0].Tag as NorsarelFileInfo;
                        FFTSetting(fileInfo);
                    }
                    break;
                case ActionType.ACTION_FFT_TRANSFER_CLOSE://关闭fft
                    if (SelectedOnlyOneFile("请选择一个文件!"))
                    {
                        //关闭传输
                        NorsarelFileInfo fileInfo = fileListView.SelectedItems[0].Tag as NorsarelFileInfo;
                        // The Tag is read again after CloseFFT, and the toolbar button is set from
                        // whatever FftStatus that object then holds.
                        CloseFFT(fileInfo);
                        //改变按钮状态
                        fileInfo = fileListView.SelectedItems[0].Tag as NorsarelFileInfo;
                        // FftStatus "0" turns the button into the open action with its icon and
                        // text, and any other value shows the close action. Separately, "2" hides
                        // the button, so for status "2" it gets the close text and is then made
                        // invisible.
                        if (fileInfo.FftStatus == "0")
                        {
                            Program.UI.MainForm.MainMenubar.MenuFFT.btnClose.Image = Resources.openFFT_Image;
                            Program.UI.MainForm.MainMenubar.MenuFFT.btnClose.Text = "开启";
                        }
                        else
                        {
                            Program.UI.MainForm.MainMenubar.MenuFFT.btnClose.Image = Resources.btnClose_Image;
                            Program.UI.MainForm.MainMenubar.MenuFFT.btnClose.Text = "关闭";
                        }
                        if (fileInfo.FftStatus == "2")
                        {
                            Program.UI.MainForm.MainMenubar.MenuFFT.btnClose.Visible = false;
                        }
                        else
                        {
                            Program.UI.MainForm.MainMenubar.MenuFFT.btnClose.Visible = true;
                        }
                    }
                    break;
                case ActionType.ACTION_FFT_TRANSFER_DELETE://删除fft
                    // Delete works on one or more selected items and proceeds only when the
                    // warning box returns OK. GetSelectFileIds builds the single id string that
                    // DeleteFFT sends.
                    if (SelectedSomeFiles("请选择文件!"))
                    {
                        if (MyMessageBox.Show(null, "删除后不可恢复，确定要删除所选的FFT吗？", "删除FFT", MyMessageBoxIcon.Warn, MyMessageBoxButtons.OKAndCacel,
                                                    null, -1) == DialogResult.OK)
                        {
                            string ids = GetSelectFileIds();
                            DeleteFFT(ids);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// 回收站菜单功能
        /// </summary>
        /// <param name="actionType"></param>
        /// <param name="param"></param>
        public void DoActionAboutRecycle(int actionType, params object[] param)
        {
            // Entering and refreshing both reset the list to the shared FileImageList and request
            // the recycle bin sorted by fileName ascending. Entering passes null extra parameters,
            // while refreshing forwards the caller's param array unchanged.
            switch (actionType)
            {
                case ActionType.ACTION_GO_RECYCLE://进入回收站
                    fileListView.LargeImageList = Program.UI.MainForm.FileImageList;
                    ClearView();
                    RequestRecycleList("", "fileName", "ASC", null);
                    break;
                case ActionType.ACTION_REFRESH_RECYCLE://刷新回收站
                    fileListView.LargeImageList = Program.UI.MainForm.FileImageList;
                    ClearView();
                    RequestRecycleList("", "fileName", "ASC", param);
                    break;
                case ActionType.ACTION_RECYCLE_RECOVERY://还原
                    // Restore and permanent delete are both gated on SelectedSomeFiles, so they
                    // need at least one selected item.
                    if (SelectedSomeFiles("请选择文件!"))
                    {
                        RecoveryRecycle();
                    }
                    break;
                case ActionType.ACTION_RECYCLE_DELETE://彻底删除
                    if (SelectedSomeFiles("请选择文件!"))
                    {
                        ShiftDeleteRecycle();
                    }
                    break;
                case ActionType.ACTION_KEY_DELETE://按键删除
                    // The Delete key path checks the selectIds field instead of calling
                    // SelectedSomeFiles, so when selectIds is empty it quietly does nothing.
                    if (selectIds != "")
                    {
                        ShiftDeleteRecycle();
                    }
                    break;
                case ActionType.ACTION_RECYCLE_CLEAR://清空回收站
                    // Clearing the whole bin is not gated on any selection.
                    ClearRecycle();
                    break;
            }
        }

        /// <summary>
        /// 链接分享中心
        /// </summary>
        /// <param name="actionType"></param>
        /// <param name="param"></param>
        public void DoActionAboutLink(int actionType, params object[] param)
        {
            // Link actions work on items whose Tag is a NorsarelFileInfo carrying outerLinkInfo
            // JSON; copy, open and jump need exactly one selected item, while close accepts
            // several.
            switch (actionType)
            {
                case ActionType.ACTION_ENTER_SHARE://打开分享中心
                case ActionType.ACTION_GO_SHARE://返回分享中心
                    fileListView.LargeImageList = Program.UI.MainForm.FileImageList;
                    ClearView();
                    // Both entries load the link list newest first by shareTime, then push the
                    // title onto pathNameStack; pathStack is not touched here.
                    RequestMyLink("shareTime", "DESC");
                    pathNameStack.Push("分享链接");
                    break;
                case ActionType.ACTION_LINK_COPY://复制链接
                    if (SelectedOnlyOneFile("请选择一个文件!"))
                    {
                        NorsarelFileInfo fileInfo = fileListView.SelectedItems[0].Tag as NorsarelFileInfo;
                        // outerLinkInfo and outerLinkRanges are handed to the dialog as raw JSON
                        // strings. The dialog is built in EDIT_SHARE_LINK_DLG mode, while
                        // EDIT_SHARE_LINK_DLG_CALLBACK is the DialogType this object receives back
                        // through DlgCallback.
                        string linkInfoStr = fileInfo.GetStringValueOfJson("outerLinkInfo");
                        string linkRanges = fileInfo.GetStringValueOfJson("outerLinkRanges");

                        ShareLinkDialog dialog = new ShareLinkDialog(DlgType.EDIT_SHARE_LINK_DLG, linkInfoStr, linkRanges, fileInfo.HasUpload, true);
                        dialog.DlgCallback = this;
                        dialog.DialogType = DlgType.EDIT_SHARE_LINK_DLG_CALLBACK;
                        dialog.ShowOnScreenCenter(Program.UI.MainForm);

                    }
                    break;
                case ActionType.ACTION_LINK_SEE_SRC_FILE://跳转源文件
                    if (SelectedOnlyOneFile("请选择一个文件!"))
                    {
                        NorsarelFileInfo fileInfo = fileListView.SelectedItems[0].Tag as NorsarelFileInfo;
                        TurnToSrc(fileInfo);
                    }
                    break;
                case ActionType.ACTION_LINK_CLOSE://关闭链接
                    if (SelectedSomeFiles("请选择文件!"))
                    {
                        // No request is sent here; the dialog reports back to this object under
                        // DialogType CLOSE_DIALOG_LINK_CALLBACK. RequestCloseLink below is the
                        // method that sends link ids to the server.
                        CloseDialogLink dialog = new CloseDialogLink();
                        dialog.DlgCallback = this;
                        dialog.DialogType = DlgType.CLOSE_DIALOG_LINK_CALLBACK;
                        dialog.ShowOnScreenCenter(Program.UI.MainForm);
                    }
                    break;
                case ActionType.ACTION_LINK_COPY_FLAG://复制出链接
                    if (SelectedOnlyOneFile("请选择一个文件!"))
                    {

                        // Copy and open both read the url inside outerLinkInfo; copying also
                        // appends whichever passwords match the link type.
                        NorsarelFileInfo link = fileListView.SelectedItems[0].Tag as NorsarelFileInfo;
                        CopyLink(link, true);
                    }
                    break;
                case ActionType.ACTION_LINK_TRUN_FLAG://跳转出链接
                    if (SelectedOnlyOneFile("请选择一个文件!"))
                    {
                        NorsarelFileInfo link = fileListView.SelectedItems[0].Tag as NorsarelFileInfo;
                        OpenLink(link);
                    }
                    break;
            }
        }
        /// <summary>
        /// 我的链接分享
        /// </summary>
        /// <param name="sortType"></param>
        /// <param name="sortOrder"></param>
        public void RequestMyLink(String sortType = "shareTime", String sortOrder = "DESC")
        {
            // The task is given ACTION_LINK_MY and this object, an INetCallback, so the handler
            // can tell which request its result belongs to. sortType and sortOrder are inserted
            // into the order and asc query values as they are.
            NetRequestTask task = new NetRequestTask(ActionType.ACTION_LINK_MY, this, null);
            String url = Program.UI.BasicUrl + "/share/showLink?start=0&limit=0&order=" + sortType + "&asc=" + sortOrder
                       + Util.GetUserMustIds(userInfo);
            task.Execute(url, true);
        }
        /// <summary>
        /// 关闭链接
        /// </summary>
        /// <param name="links"></param>
        private void RequestCloseLink(String links)
        {
            // links is the whole outerIds value as one string built by the caller, and the result
            // comes back under ACTION_LINK_CLOSE.
            NetRequestTask task = new NetRequestTask(ActionType.ACTION_LINK_CLOSE, this, null);
            String url = Program.UI.BasicUrl + "/share/delLink?outerIds=" + links
                       + Util.GetUserMustIds(userInfo);
            task.Execute(url, true);
        }
        /// <summary>
        /// 链接跳转源文件
        /// </summary>
        /// <param name="link"></param>
        private void TurnToSrc(NorsarelFileInfo link)
        {
            // The source is found in two round trips that read the response bodies directly: first
            // a file id, then a parent folder id. For a folder link, the file id is the first
            // object in the share's file list, looked up by outerLinkInfo.id. For a file link, it
            // is outerLinkInfo.fileId. ownerType then decides which workspace is opened.
            int ownerType = link.GetIntValueOfJson("ownerType");
            JToken outerLinkInfo = link.GetJObjectofJson("outerLinkInfo");
            // If no fileId can be found, nothing below runs and the view stays as it is. If only
            // the parent lookup fails, navigation still proceeds with an empty parentId.
            string parentId = "";
            string fileId = "";
            //请求获取上级目录
            if (link.IsFold())
            {
                if (outerLinkInfo != null && outerLinkInfo is JObject)
                {
                    string id = Convert.ToString(((JObject)outerLinkInfo)["id"]);
                    String url = Program.UI.BasicUrl + "/share/getShareFileList?outerLinkId=" + id
                               + Util.GetUserMustIds(userInfo);
                    // GetWebRequest returns the body as a string, so this flow waits for it
                    // instead of using a NetRequestTask callback; an empty body skips the lookup.
                    string responseBody = WebToolkit.GetWebRequest(url, null);
                    if (!string.IsNullOrEmpty(responseBody))
                    {
                        JObject jsonResult = JObject.Parse(responseBody);
                        bool ret = Convert.ToBoolean(Util.GetJsonValue(jsonResult.Children(), "success"));
                        if (ret)
                        {
                            JToken dataObject = jsonResult["data"];
                            if (dataObject != null && dataObject is JArray)
                            {
                                JArray jarry = (JArray)dataObject;
                                JEnumerable<JToken> allChildrenObject = jarry.Children();
                                // Only the first JSON object in data is used; the loop breaks
                                // after reading its id.
                                foreach (var child in allChildrenObject)
                                {
                                    if (child is JObject || ((JProperty)child).Value is JObject)
                                    {
                                        JObject obj = (JObject)child;
                                        fileId = Util.objToString(obj["id"]);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                if (outerLinkInfo != null && outerLinkInfo is JObject)
                {
                    JObject obj = (JObject)outerLinkInfo;
                    fileId = Convert.ToString(obj["fileId"]);
                    // A file link's id is also recorded in setSelectItemIds, as
                    // ReceiveFileTurnToSrc does with TargetFileId; folder links add nothing there.
                    setSelectItemIds.Add(fileId);
                }
            }
            if (!string.IsNullOrEmpty(fileId))
            {
                // The getAllParent response goes through the same success, data and first-object
                // parsing as above, and that first object's id becomes parentId.
                String urlParent = Program.UI.BasicUrl + "/personalcontrol/getAllParent?fileId=" + fileId
                           + Util.GetUserMustIds(userInfo);
                string responseBodyParent = WebToolkit.GetWebRequest(urlParent, null);
                if (!string.IsNullOrEmpty(responseBodyParent))
                {
                    JObject jsonResultParent = JObject.Parse(responseBodyParent);
                    bool ret = Convert.ToBoolean(Util.GetJsonValue(jsonResultParent.Children(), "success"));
                    if (ret)
                    {
                        JToken dataObject = jsonResultParent["data"];
                        if (dataObject != null && dataObject is JArray)
                        {
                            JArray jarry = (JArray)dataObject;
                            JEnumerable<JToken> allChildrenObject = jarry.Children();
                            foreach (var child in allChildrenObject)
                            {
                                if (child is JObject || ((JProperty)child).Value is JObject)
                                {
                                    JObject obj = (JObject)child;
                                    parentId = Util.objToString(obj["id"]);
                                    break;
                                }
                            }
                        }
                    }
                }

                // ownerType 0 and -1 both lead to the personal document workspace, 1 to the
                // enterprise center, and any other value does nothing after the two lookups.
                if (ownerType == 0 || ownerType == -1)
                {
                    //切换文件列表视图
                    Program.MainController.CurrentWorkspace = WorkSpaceEnum.PERSONAL_CENTER_MY_DOCUMENT;
                    Program.UI.MainForm.SetTitle(Resources.cloudsave, "云盘存储");
                    Program.UI.MainForm.ChangeContentView(ContentView.FILE_LIST_VIEW);
                    // A Details view is switched back through ChangeListView before the folder is
                    // shown.
                    if (Program.UI.MainForm.FileListView.View == View.Details)
                    {
                        Program.UI.MainForm.ChangeListView();
                    }
                    //显示/隐藏文件菜单
                    Program.UI.MainForm.MainMenubar.SetMenuByActionType(ActionType.PCENTER_CLOUD_DOC, false);
                    //显示/隐藏文件传输菜单
                    Program.UI.MainForm.SetFileTransferMenuVisiable(false);
                    //设置前进后退可用
                    Program.UI.MainForm.MainToolbar.SetBackNextBtnEnabled(true, false);
                    Program.UI.MainForm.SgToolBar.SetSelectIndex(1);

                    // parentId is handed to DoActionAboutFile with ACTION_LINK_SEE_SRC_FILE only
                    // after the workspace, title, menus, back/next buttons and tab index 1 are
                    // set, so the listing starts under the new workspace.
                    DoActionAboutFile(ActionType.ACTION_LINK_SEE_SRC_FILE, parentId);

                }
                else if (ownerType == 1)//跳转至企业文件
                {
                    Program.UI.MainForm.MainToolbar.SetBackNextBtnEnabled(true, false);

                    Program.UI.MainForm.SgToolBar.SetSelectIndex(0);
                    // The enterprise path resets sortType to fileName and selects tab 0, then
                    // delegates to the controller; parentId is not passed along.
                    sortType = "fileName";

                    Program.MainController.DoAction(ActionType.ACTION_GO_ENTERPRISE_CENTER, new object[] { });
                }
            }
        }
        /// <summary>
        /// 复制链接
        /// </summary>
        /// <param name="link"></param>
        private void CopyLink(NorsarelFileInfo link, bool showMsg = true)
        {
            // The clipboard text is the link url followed directly by labelled passwords for its
            // linkType, with no separator. Types 0 and 2 add readPassword, 1 adds downPassword,
            // and 2 and 3 add uploadPassword. An empty password adds nothing, and an empty
            // linkType copies the bare url. For example, linkType 2 with readPassword "ab" and
            // uploadPassword "cd" copies url + "访问密码:ab上传密码:cd".
            try
            {
                String linkInfoStr = link.GetStringValueOfJson("outerLinkInfo");
                JObject obj = JObject.Parse(linkInfoStr);
                String url = Util.GetJsonValue(obj.Children(), "url");
                String linkType = Util.GetJsonValue(obj.Children(), "linkType");
                String password = "";
                if (linkType != "")
                {
                    // A linkType that is not an integer makes Convert.ToInt32 throw, which lands
                    // in the catch below and shows the copy-failed message; integer types outside
                    // 0 to 3 copy the bare url.
                    if (Convert.ToInt32(linkType) == 0)//只读
                    {
                        password = Util.GetJsonValue(obj.Children(), "readPassword");
                        if (password != "")
                        {
                            url = url + "访问密码:" + password;
                        }
                    }
                    else if (Convert.ToInt32(linkType) == 1)//可下载
                    {
                        password = Util.GetJsonValue(obj.Children(), "downPassword");
                        if (password != "")
                        {
                            url = url + "下载密码:" + password;
                        }
                    }
                    else if (Convert.ToInt32(linkType) == 2)//可上传、下载
                    {
                        password = Util.GetJsonValue(obj.Children(), "readPassword");
                        if (password != "")
                        {
                            url = url + "访问密码:" + password;
                        }
                        password = Util.GetJsonValue(obj.Children(), "uploadPassword");
                        if (password != "")
                        {
                            url = url + "上传密码:" + password;
                        }
                    }
                    else if (Convert.ToInt32(linkType) == 3)//只可上传
                    {
                        password = Util.GetJsonValue(obj.Children(), "uploadPassword");
                        if (password != "")
                        {
                            url = url + "上传密码:" + password;
                        }
                    }
                }

                // The clipboard is cleared before the new text is set. Clipboard.SetText rejects
                // an empty string, so a link without a url also ends in the catch and its message.
                Clipboard.Clear();
                Clipboard.SetText(url);
            }
            catch (Exception)
            {
                Util.ShowMessageBox("该链接地址复制失败", MyMessageBoxIcon.Warn, Program.UI.MainForm);
            }
        }
        /// <summary>
        /// 打开链接
        /// </summary>
        /// <param name="link"></param>
        private void OpenLink(NorsarelFileInfo link)
        {
            // The url is opened with Process.Start, which hands it to the system's default
            // handler. Parse or launch exceptions are caught and, unlike in CopyLink, produce no
            // message.
            try
            {
                String linkInfoStr = link.GetStringValueOfJson("outerLinkInfo");
                JObject obj = JObject.Parse(linkInfoStr);
                String url = Util.GetJsonValue(obj.Children(), "url");

                Uri uri;
                // Uri.TryCreate with UriKind.Absolute rejects relative text, and the scheme test
                // allows only http and https before anything is launched; any other value,
                // including a missing url, is ignored.
                if (Uri.TryCreate(url, UriKind.Absolute, out uri)
                    && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
                {
                    Process.Start(uri.AbsoluteUri);
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// 标签菜单功能
        /// </summary>
        /// <param name="actionType"></param>
        /// <param name="param"></param>
        public void DoActionAboutLabel(int actionType, params object[] param)
        {
            // Going to the label home only requests the user's labels. Adding and cancelling
            // labels need a selection, while create and manage open dialogs without one.
            switch (actionType)
            {
                case ActionType.ACTION_GO_LABEL://进入标签主页
                    RequestUserLabels();
                    break;
                case ActionType.ACTION_LABLE_ADD_LABEL_LIST://标签列表
                    if (SelectedSomeFiles("请选择文件!"))
                    {
                        // param[0] must be the FileLabel chosen from the label list, and only its
                        // Id is passed on.
                        FileLabel fileLabel = param[0] as FileLabel;
                        RequestFileAddLabel(fileLabel.Id);
                    }
                    break;
                case ActionType.ACTION_LABLE_CREATE://新建标签菜单
                    LabelNewDialog dialog2 = new LabelNewDialog();
                    // The create dialog reports back to this object tagged CREATE_LABEL_DLG.
                    dialog2.DlgCallback = this;
                    dialog2.DialogType = DlgType.CREATE_LABEL_DLG;
                    dialog2.ShowOnScreenCenter(Program.UI.MainForm);
                    break;
                case ActionType.ACTION_LABLE_CANCLE://取消标签菜单
                    if (SelectedSomeFiles("请选择文件!"))
                    {
                        RequestDeleteFileLabel();
                    }
                    break;
                case ActionType.ACTION_LABLE_MANAGE://标签管理菜单
                    LabelManageDialog dialog3 = new LabelManageDialog();
                    // The management dialog is filled from the labels already held in
                    // fileLabelList and gets no callback here.
                    dialog3.LoadFileLabel(fileLabelList);
                    dialog3.ShowOnScreenCenter(Program.UI.MainForm);
                    break;
            }
        }
        /// <summary>
        /// 请求按标签展示文件
        /// </summary>
        /// <param name="parentId"></param>
        /// <param name="sortType"></param>
        /// <param name="sortOrder"></param>
        public void RequestLabeFilelList(String parentId, String sortType, String sortOrder = "ASC")
        {
            // isSecret is "1" only in the safe-box label workspace, so the same label request
            // serves both normal and secret listings.
            String isSecret = Program.MainController.CurrentWorkspace == WorkSpaceEnum.SAFE_BOX_MY_LABEL ? "1" : "0";
            // The path query value is fixed, while parentId and the sort values are appended as
            // given.
            String url = Program.UI.BasicUrl + "/label/getLabelFiles?start=0&limit=0&order=" + sortType +
                                             "&asc=" + sortOrder + "&isSecret="
                         + isSecret + "&parentId=" + parentId + "&path=system:root:normal" + Util.GetUserMustIds(userInfo);
            // currentParentId is set before the request is sent, so it already names the folder
            // being loaded.
            currentParentId = parentId;
            // An empty parentId means the label root, so both stacks are cleared and the
            // breadcrumb restarts from it. Otherwise parentId is pushed only when pathStack does
            // not already contain it. For example, a stack of "", A, B asked for A stays "", A, B.
            if (parentId.Equals(""))
            {
                pathStack.Clear();
                pathNameStack.Clear();
            }
            if (pathStack.Empty)
            {
                pathStack.Push(parentId);
                // GetNameByParentId supplies the matching display name, so pathStack and
                // pathNameStack grow in step.
                pathNameStack.Push(GetNameByParentId(parentId));
            }
            else
            {
                if (!pathStack.Contains(parentId))
                {
                    pathStack.Push(parentId);
                    pathNameStack.Push(GetNameByParentId(parentId));
                }
            }
            NetRequestTask task = new NetRequestTask(ActionType.ACTION_LIST_LABEL, this, null);
            task.Execute(url, true);
        }

        /// <summary>
        /// 刷新共享文件
        /// </summary>
        /// <param name="fileInfo"></param>
        private void RefreshSharefile(NorsarelFileInfo fileInfo)
        {
            // The workspace is read before GetEnterFileShare runs. Only the share-center workspace
            // is moved to the share-file workspace with its menu; any other workspace keeps its
            // own.
            WorkSpaceEnum workspace = Program.MainController.CurrentWorkspace;
            GetEnterFileShare(fileInfo, "fileName", "ASC");
            if (workspace == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER)
            {
                Program.MainController.CurrentWorkspace = WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE;
                Program.UI.MainForm.MainMenubar.SetMenuByActionType(ActionType.PCENTER_SHARE_FILE, false);
            }
            // otherType "0" gets a fixed toolbar setting and returns, and "1" builds both menu
            // strings from the permission value. Any other value leaves the menus as they are.
            string otherType = fileInfo.GetStringValueOfJson("otherType");
            if (otherType.Equals("0"))
            {
                Program.UI.MainForm.MainMenubar.MenuCloudCenter.ShowSetting("111100001");
                return;
            }
            if (otherType.Equals("1"))
            {
                // An empty otherPermisson falls back to the plain permission value.
                string permission = fileInfo.GetStringValueOfJson("otherPermisson");
                if (string.IsNullOrEmpty(permission))
                {
                    permission = fileInfo.GetStringValueOfJson("permission");
                }
                //工具栏菜单
                string menuSetting = Util.IsUploadPermission(permission) ? "1" : "0";
                menuSetting += Util.IsDownloadPermission(permission) ? "1" : "0";
                menuSetting += Util.IsUploadPermission(permission) ? "1" : "0";
                menuSetting += "000000";
                Program.UI.MainForm.MainMenubar.MenuCloudCenter.ShowSetting(menuSetting);
                if (Util.IsUploadPermission(permission) && Util.IsDownloadPermission(permission))
                {
                    Program.UI.MainForm.MainMenubar.MenuCloudCenter.SetHistoryVersionVisible(true);
                }
                //右键菜单
                string popSetting = "11";
                popSetting += Util.IsUploadPermission(permission) ? "1" : "0";
                popSetting += "00";
                popSetting += Util.IsDownloadPermission(permission) ? "1" : "0";
                if (Util.IsUploadPermission(permission) && Util.IsDownloadPermission(permission))
                {
                    popSetting += "000000010";
                }
                else
                {
                    popSetting += "000000000";
                }
                Program.UI.MainForm.MainMenubar.MenuCloudCenter.PopmenuShowSetting(popSetting);
            }
        }

        /// <summary>
        /// 收到的文件跳转源文件
        /// </summary>
        /// <param name="file"></param>
        private void ReceiveFileTurnToSrc(NorsarelFileInfo file)
        {
            // TargetFileId is added to setSelectItemIds first. An empty TargetShareId takes the
            // file route into the personal document workspace; otherwise the share route into the
            // share center is used.
            setSelectItemIds.Add(file.TargetFileId);
            if (string.IsNullOrEmpty(file.TargetShareId))
            {
                RequestReceiveParentFolder(file);
                return;
            }
            RequestReceiveShareParentFolder(file);
        }

        /// <summary>
        /// 打开收到的共享文件所在目录
        /// </summary>
        /// <param name="file"></param>
        private void RequestReceiveShareParentFolder(NorsarelFileInfo file)
        {
            // The server is asked for the parent folder of a received shared file, keyed by the
            // relation id file.Id and by TargetFileId. The body is read directly, and an empty
            // body leaves everything unchanged.
            String url = Program.UI.BasicUrl;
            url = url + "/FFTShare/openParentFloadForShare?fftRelationId=" + file.Id + "&fileId=" + file.TargetFileId
                + Util.GetUserMustIds(userInfo);
            string responseBody = WebToolkit.GetWebRequest(url, null);
            if (!string.IsNullOrEmpty(responseBody))
            {
                JObject jsonResult = JObject.Parse(responseBody);
                bool ret = Convert.ToBoolean(Util.GetJsonValue(jsonResult.Children(), "success"));
                if (ret)
                {
                    //切换文件列表视图
                    Program.MainController.CurrentWorkspace = WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER;
                    Program.UI.MainForm.SetTitle(Resources.cloudsave, "云盘存储");
                    Program.UI.MainForm.ChangeContentView(ContentView.FILE_LIST_VIEW);
                    Program.UI.MainForm.SgToolBar.SetSelectIndex(0);
                    if (Program.UI.MainForm.FileListView.View == View.Details)
                    {
                        Program.UI.MainForm.ChangeListView();
                    }
                    Program.UI.MainForm.MainMenubar.SetMenuByActionType(ActionType.PCENTER_SHARE_FILE, false);
                    Program.UI.MainForm.SetFileTransferMenuVisiable(false);
                    // Both the controls hosted on the list view and its items are cleared, and
                    // fileInfoList is emptied, before the response entries are added.
                    Program.UI.MainForm.FileListView.Controls.Clear();
                    ClearView();
                    JToken dataObject = jsonResult["data"];
                    if (dataObject != null && dataObject is JArray)
                    {
                        JArray jarry = (JArray)dataObject;
                        JEnumerable<JToken> allChildrenObject = jarry.Children();
                        fileInfoList.Clear();
                        foreach (var child in allChildrenObject)
                        {
                            if (child is JObject || ((JProperty)child).Value is JObject)
                            {
                                JObject obj = (JObject)child;
                                // Each entry is parsed normally, then its id, type and name are
                                // overwritten from fileId, fileType and fileName. Size, mtime and
                                // parentId come from the nested fileObjectView, and a missing size
                                // becomes 0.
                                NorsarelFileInfo fileInfo = parseFileObject(obj);
                                fileInfo.ObjType = FileObjectType.FileObjectView;
                                fileInfo.ObjData = obj;
                                fileInfo.Id = Util.objToString(obj["fileId"]);
                                fileInfo.FileType = Convert.ToInt32(Util.objToString(obj["fileType"]));
                                fileInfo.FileName = Util.objToString(obj["fileName"]);
                                JToken fileObjectView = obj["fileObjectView"];
                                if (fileObjectView is JObject || ((JProperty)fileObjectView).Value is JObject)
                                {
                                    JObject viewObj = (JObject)fileObjectView;
                                    string size = Util.objToString(viewObj["size"]);
                                    fileInfo.FileSize = Convert.ToInt64(string.IsNullOrEmpty(size) ? "0" : size);
                                    fileInfo.Mtime = Util.objToString(viewObj["mtime"]);
                                    fileInfo.ParentId = Util.objToString(viewObj["parentId"]);
                                }
                                fileInfoList.Add(fileInfo);
                            }
                        }
                        // currentParentId is taken from the first entry's ParentId, then
                        // GetFilePath rebuilds the path for TargetFileId before the view is
                        // redrawn and focused.
                        currentParentId = fileInfoList[0].ParentId;
                        GetFilePath(file.TargetFileId, true);
                        UpdateFileListView();
                        fileListView.Focus();
                    }
                }
                else
                {
                    Util.ShowMessageBox(Convert.ToString(Util.GetJsonValue(jsonResult.Children(), "msg")), MyMessageBoxIcon.Warn, Program.UI.MainForm);
                }
            }
        }

        /// <summary>
        /// 打开收到的文件所在目录
        /// </summary>
        /// <param name="file"></param>
        private void RequestReceiveParentFolder(NorsarelFileInfo file)
        {
            // This follows the same flow as the share route, but through openParentFloadForFile,
            // the personal document workspace, tab 1 and the cloud-document menus. Entries are
            // kept as parseFileObject returns them, with no field overrides.
            String url = Program.UI.BasicUrl;
            url = url + "/FFTShare/openParentFloadForFile?fftRelationId=" + file.Id + "&fileId=" + file.TargetFileId
                + Util.GetUserMustIds(userInfo);
            string responseBody = WebToolkit.GetWebRequest(url, null);
            if (!string.IsNullOrEmpty(responseBody))
            {
                JObject jsonResult = JObject.Parse(responseBody);
                bool ret = Convert.ToBoolean(Util.GetJsonValue(jsonResult.Children(), "success"));
                if (ret)
                {
                    //切换文件列表视图
                    Program.MainController.CurrentWorkspace = WorkSpaceEnum.PERSONAL_CENTER_MY_DOCUMENT;
                    Program.UI.MainForm.SetTitle(Resources.cloudsave, "云盘存储");
                    Program.UI.MainForm.ChangeContentView(ContentView.FILE_LIST_VIEW);
                    Program.UI.MainForm.SgToolBar.SetSelectIndex(1);
                    if (Program.UI.MainForm.FileListView.View == View.Details)
                    {
                        Program.UI.MainForm.ChangeListView();
                    }
                    Program.UI.MainForm.MainMenubar.SetMenuByActionType(ActionType.PCENTER_CLOUD_DOC, false);
                    Program.UI.MainForm.SetFileTransferMenuVisiable(false);
                    Program.UI.MainForm.FileListView.Controls.Clear();
                    ClearView();
                    JToken dataObject = jsonResult["data"];
                    if (dataObject != null && dataObject is JArray)
                    {
                        JArray jarry = (JArray)dataObject;
                        JEnumerable<JToken> allChildrenObject = jarry.Children();
                        fileInfoList.Clear();
                        foreach (var child in allChildrenObject)
                        {
                            if (child is JObject || ((JProperty)child).Value is JObject)
                            {
                                NorsarelFileInfo fileInfo = parseFileObject((JObject)child);
                                fileInfo.ObjType = FileObjectType.FileObjectView;
                                fileInfoList.Add(fileInfo);
                            }
                        }
                        currentParentId = fileInfoList[0].ParentId;
                        GetFilePath(file.TargetFileId, true);
                        UpdateFileListView();
                        fileListView.Focus();
                    }
                }
                else
                {
                    Util.ShowMessageBox(Convert.ToString(Util.GetJsonValue(jsonResult.Children(), "msg")), MyMessageBoxIcon.Warn, Program.UI.MainForm);
                }
            }
        }

        /// <summary>
        /// 打开文件夹
        /// </summary>
        /// <param name="fileInfo"></param>
        /// <param name="type"></param>
        /// <param name="openType"></param>
        private void OpenFolder(NorsarelFileInfo fileInfo, int type, int openType = 0)
        {
            // Only the listed workspaces open a folder here, and any other workspace makes the
            // call do nothing. A null fileInfo lists the root by requesting an empty id.
            switch (Program.MainController.CurrentWorkspace)
            {
                case WorkSpaceEnum.PERSONAL_CENTER_MY_DOCUMENT:
                case WorkSpaceEnum.SAFE_BOX_MY_DOCUMENT:
                case WorkSpaceEnum.MY_BACKUP:
                case WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE:
                case WorkSpaceEnum.ENTERPRISE_LIB_FILE_LIST:
                case WorkSpaceEnum.PERSONAL_CENTER_MY_LABEL:
                case WorkSpaceEnum.SAFE_BOX_MY_LABEL:
                case WorkSpaceEnum.TRANSFER_FFT_FILE:
                    if (fileInfo != null)
                    {
                        //搜索结果中打开文件夹，需还原路径
                        if (fileInfo.ObjType == FileObjectType.SearchFileView)
                        {
                            // A search result carries its location as '/'-separated path and
                            // fileIdPath strings. Every segment is pushed, then the last one
                            // pushed is popped from each stack, so fileIdPath "x/y/z" leaves x and
                            // y on pathStack. A leading '/' yields an empty first segment, which
                            // is pushed too.
                            ClearView();
                            string path = fileInfo.GetStringValueOfJson("path");
                            string fileIdPath = fileInfo.GetStringValueOfJson("fileIdPath");
                            foreach (string id in fileIdPath.Split('/'))
                            {
                                pathStack.Push(id);
                            }
                            foreach (string name in path.Split('/'))
                            {
                                pathNameStack.Push(name);
                            }
                            pathStack.Pop();
                            pathNameStack.Pop();
                            // Marking the object FileObjectView means a later open of the same
                            // object skips this path rebuild.
                            fileInfo.ObjType = FileObjectType.FileObjectView;
                        }
                        // The folder's contents are requested ordered by fileName, with type
                        // forwarded unchanged.
                        RequestFolderInfoList(fileInfo.Id, type, "fileName", false);
                    }
                    else
                    {
                        RequestFolderInfoList("", type, "fileName", false);
                    }
                    break;
            }
        }
    }
}
