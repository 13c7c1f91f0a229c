/*
 * Loads a file's history versions and its history-count limit from a server, shows each version as
 * a row in a scrolling panel, and lets the user change how many versions are kept. On Load a
 * one-shot 100 ms timer fires on a thread-pool thread, where GetHistoryNum and then ShowVersions
 * make blocking requests and hand control updates back to the UI thread through
 * Util.SyncBeginInvoke. OK sends setHistoryNum through NetRequestTask, or first asks for
 * confirmation (message box type 55) and sends it from MsgboxCallback. NetCallback and
 * ActionCallback close the dialog with DialogResult.OK on success. Share-center files from another
 * site are sent to that site's URL with the credentials stored in the file's JSON.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text.RegularExpressions;

using System.Drawing.Imaging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ControlExs;

namespace MobileCloud.Dialog
{
    public partial class HistoryVersionDialog : BasicDialog, INetCallback, IActionCallback, ControlExs.ControlExs.Controls.MessageBox.IMsgboxCallback
    {
        /// <summary>
        /// Win32 imports used by labelFileName_MouseDown so that dragging the file-name label moves
        /// the dialog.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
        /// <summary>
        /// WM_SYSCOMMAND with SC_MOVE + HTCAPTION (0xF010 + 0x0002) asks Windows to start a move as
        /// if the caption bar were being dragged.
        /// </summary>
        public const int WM_SYSCOMMAND = 0x0112;
        public const int SC_MOVE = 0xF010;
        public const int HTCAPTION = 0x0002;

        /// <summary>
        /// File whose history is shown; supplies the id and the JSON fields read for share-center
        /// and cooperation URLs.
        /// </summary>
        private NorsarelFileInfo fileInfo;
        /// <summary>
        /// One-shot timer that defers the network loading until the dialog is loading.
        /// </summary>
        private System.Timers.Timer timer;
        /// <summary>
        /// Filled by ShowVersions; stays null if loading fails, and is read by btnOk_Click for the
        /// count check and passed to the compare dialog.
        /// </summary>
        private List<VersionFileInfo> versionList;
        /// <summary>
        /// Limit as last read from the server, then overwritten from textNum in MsgboxCallback.
        /// </summary>
        private int num;
        /// <summary>
        /// Whether a limit is enabled: set from the server in GetHistoryNum and from the checkbox
        /// in btnOk_Click; MsgboxCallback builds its URL from the value btnOk_Click left here.
        /// </summary>
        private bool status = false;
        private WorkSpaceEnum workspace;
        /// <summary>
        /// Share record passed to every version row; may be set through ShareId before showing,
        /// else ShowVersions fills it for share-center files.
        /// </summary>
        private string shareId;
        public HistoryVersionDialog(NorsarelFileInfo fileInfo, WorkSpaceEnum workspace)
        {
            InitializeComponent();

            this.workspace = workspace;
            this.fileInfo = fileInfo;
            this.labelFileName.Text = fileInfo.FileName;
            string fileName = fileInfo.FileName;
            if (!string.IsNullOrEmpty(fileName))
            {
                // The compare button is shown only for names ending in .doc, .docx or .wps;
                // EndsWith here compares case-sensitively.
                if (fileName.EndsWith(".doc") || fileName.EndsWith(".docx") || fileName.EndsWith(".wps"))
                {
                    this.btnVersionCompare.Visible = true;
                }
            }

            // AutoReset false makes Elapsed fire once, 100 ms after Start; Elapsed runs off the UI
            // thread, which is why the loaders marshal control changes back.
            timer = new System.Timers.Timer(100);
            this.timer.Elapsed += new System.Timers.ElapsedEventHandler(timer_Elapsed);
            this.timer.AutoReset = false; //设置是执行一次（false）还是一直执行(true)；
            // A locally edited file hides the compare button even for Word or WPS names,
            // overriding the check above.
            if (Program.FileEditedLocally)
            {
                this.btnVersionCompare.Visible = false;
            }
        }
        
        /// <summary>
        /// Starting the timer here rather than in the constructor means the requests begin only
        /// when the form is loading.
        /// </summary>
        private void HistoryVersionDialog_Load(object sender, EventArgs e)
        {
            timer.Start();
        }

        /// <summary>
        /// Must be set before the versions load to take effect, since each row copies it once when
        /// created.
        /// </summary>
        public string ShareId
        {
            get { return shareId; }
            set { shareId = value; }
        }

        /// <summary>
        /// The limit is requested before the version list; both calls block this timer thread until
        /// the server answers.
        /// </summary>
        void timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            this.GetHistoryNum();
            this.ShowVersions();
            timer.Stop();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Passes the whole version list, which is still null if ShowVersions failed or has not
        /// finished.
        /// </summary>
        private void btnVersionCompare_Click(object sender, EventArgs e)
        {
            VersionCompareDialog dialog = new VersionCompareDialog(versionList, fileInfo.FileName, workspace,fileInfo);
            dialog.ShowOnScreenCenter(this);
        }
        /// <summary>
        /// Reads the history limit, expecting JSON of the form {success, data:{num, status}}; any
        /// parse or conversion exception is swallowed, leaving the checkbox and text box at their
        /// defaults.
        /// </summary>
        private void GetHistoryNum()
        {
            string url = Program.UI.BasicUrl + "/personalcontrol/getHistoryNum?fileId=" + fileInfo.Id + Util.GetUserMustIds(Program.MainController.UserInfo);
            // For a share-center file owned by another site, the request goes to that site and
            // carries its manager credentials and the share id instead of the local base URL.
            if (workspace == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE) {
                string otherSiteId = fileInfo.GetStringValueOfJson("otherSiteId");
                if (!string.IsNullOrEmpty(otherSiteId))
                {
                    string shareId = fileInfo.GetStringValueOfJson("shareId");
                    string otherSiteURL = fileInfo.GetStringValueOfJson("otherSiteURL");
                    string otherSiteManager = fileInfo.GetStringValueOfJson("otherSiteManager");
                    string otherSitePassWd = fileInfo.GetStringValueOfJson("otherSitePassWd");
                    url = otherSiteURL + "/otherSiteFileShare/getHistoryNum?fileId=" + fileInfo.Id +
                        Util.GetUserMustIds(Program.MainController.UserInfo)
                    + "&siteManager=" + otherSiteManager
                    + "&sitePassWd=" + otherSitePassWd
                    + "&shareId=" + shareId;
                }
             }
            string result = WebToolkit.GetWebRequest(url, null);
            try
            {                
                JObject jsonJObj = JObject.Parse(result);
                bool success = Convert.ToBoolean(Util.GetJsonValue(jsonJObj.Children(), "success"));
                JToken data = jsonJObj["data"];
                // A missing or non-object data leaves num, status and the controls unchanged.
                if (success && data != null && data is JObject)
                {
                    this.num = Util.ObjToInt32(((JObject)data)["num"]);
                    status = Util.objToBool(((JObject)data)["status"]);

                    // The text box is filled only when the limit is enabled, so a disabled limit
                    // leaves it empty.
                    Util.SyncBeginInvoke(this, (MethodInvoker)(() =>
                    { 
                        checkNum.Checked = status;
                        if (status)
                        {
                            textNum.Text = Convert.ToString(num);
                        }
                    }));
                }
            }
            catch (Exception) { };
        }
        /// <summary>
        /// Chooses the version-list endpoint by workspace: safe box, transfer, cooperation and
        /// enterprise library each have their own path; own share-center files and any other
        /// workspace use personalcontrol/showVersions.
        /// </summary>
        private void ShowVersions()
        {
            string url = Program.UI.BasicUrl;
            switch (this.workspace)
            {
                case WorkSpaceEnum.SAFE_BOX_MY_DOCUMENT://保密柜的我的文档
                case WorkSpaceEnum.SAFE_BOX_MY_LABEL://保密柜的我的标签
                    url += "/secretCabFile/getVersionFile?fileId=" + fileInfo.Id + Util.GetUserMustIds(Program.MainController.UserInfo);
                    break;
                case WorkSpaceEnum.TRANSFER_FFT_FILE://文传快件
                    url += "/share/getVersionFile?fileId=" + fileInfo.Id + Util.GetUserMustIds(Program.MainController.UserInfo);
                    break;
                case WorkSpaceEnum.COOPERATION_FILE_LIST://协作
                    string fileId = fileInfo.GetStringValueOfJson("id");
                    // Cooperation requests identify the file by the JSON id and send the current
                    // user's type read from the main form's menubar.
                    string currentUserType = Program.UI.MainForm.MainMenubar.MenuCpFiles.CpData.currentUserType;
                    url += "/cooperation/getVersonFile?userStrPermission=" + currentUserType + "&coopFileId=" + fileId + Util.GetUserMustIds(Program.MainController.UserInfo);
                    break;
                case WorkSpaceEnum.ENTERPRISE_LIB_FILE_LIST://企业资料库
                    url += "/company/getVersionFile?fileId=" + fileInfo.Id + Util.GetUserMustIds(Program.MainController.UserInfo);
                    break;
                case WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE://本人或他人的共享中心
                    string otherSiteId = fileInfo.GetStringValueOfJson("otherSiteId");
                    fileInfo.GetStringValueOfJson("shareId");
                    if (string.IsNullOrEmpty(otherSiteId))//本人
                    {
                        url += "/personalcontrol/showVersions?fileId=" + fileInfo.Id + Util.GetUserMustIds(Program.MainController.UserInfo);
                    }
                    else//他人
                    {
                        string otherSiteURL = fileInfo.GetStringValueOfJson("otherSiteURL");
                        string otherSiteManager = fileInfo.GetStringValueOfJson("otherSiteManager");
                        string otherSitePassWd = fileInfo.GetStringValueOfJson("otherSitePassWd");
                        url = otherSiteURL + "/otherSiteFileShare/showVersions?fileId=" + fileInfo.Id + Util.GetUserMustIds(Program.MainController.UserInfo)
                            + "&siteManager=" + otherSiteManager
                            + "&sitePassWd=" + otherSitePassWd;
                    }
                    break;
                default:
                    url += "/personalcontrol/showVersions?fileId=" + fileInfo.Id + Util.GetUserMustIds(Program.MainController.UserInfo);
                    break;
            }

            string result = WebToolkit.GetWebRequest(url, null);
            try
            {                 
                JObject jsonJObj = JObject.Parse(result);
                bool success = Convert.ToBoolean(Util.GetJsonValue(jsonJObj.Children(), "success")); 
                string msg = Util.GetJsonValue(jsonJObj.Children(), "msg"); 
                // On failure the server's msg is shown on the UI thread and the panel keeps
                // whatever it held.
                if (!success) {
                    Util.SyncBeginInvoke(this, (MethodInvoker)delegate()
                            {
                                Util.ShowMessageBox(msg, MyMessageBoxIcon.Error, this);
                            });
                    return;
                }
                
                JToken data = jsonJObj["data"];
                if (data != null && data is JArray)
                {
                    // Json.NET maps each array element to VersionFileInfo by property name; an
                    // empty array leaves the panel untouched.
                    versionList = JsonConvert.DeserializeObject<List<VersionFileInfo>>(data.ToString());
                    if (versionList != null && versionList.Count > 0)//不为空，显示历史记录
                    {
                        // Without a caller-supplied share id, the file's own share id is used so
                        // its shared record is shown by default.
                        if (this.workspace == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE//共享中心
                            && string.IsNullOrEmpty(shareId))//如果传入无此参数，则首先显示已经共享的那条记录，默认）
                        {
                            shareId = fileInfo.GetStringValueOfJson("shareId");
                        }
                        Util.SyncBeginInvoke(this, (MethodInvoker)delegate()
                        {
                            // Rows are rebuilt in server order; only the first row gets first =
                            // true, and each is 20 pixels narrower than the panel so it fits
                            // inside the auto-scroll area.
                            this.versionPanel.Controls.Clear();
                            bool first = true;//是否显示未端操作
                            foreach (VersionFileInfo fileItem in versionList)
                            {
                                MobileCloud.Com.VersionItem item = new MobileCloud.Com.VersionItem(fileInfo, fileItem, workspace, this, first);
                                item.ShareId = shareId;
                                item.ParentCallback = this;
                                item.Width = this.versionPanel.Width - 20;
                                this.versionPanel.Controls.Add(item);
                                first = false;
                            }
                        });
                    }
                }
            }
            catch (Exception) { };
            

        }
        /// <summary>
        /// Receives the JSON string in param[0] for requests started with type 0, the setHistoryNum
        /// calls; a failure shows "操作失败：" plus the server msg, a successful type 0 closes with OK,
        /// and parse errors are swallowed.
        /// </summary>
        public void NetCallback(int requestType, params Object[] param)//线程回调
        {
            try {
                JObject jsonJObj = JObject.Parse(param[0] as string);
                bool success = Convert.ToBoolean(Util.GetJsonValue(jsonJObj.Children(), "success"));
                string msg = Util.GetJsonValue(jsonJObj.Children(), "msg");
                if (!success) {
                    Util.ShowMessageBox("操作失败：" + msg, MyMessageBoxIcon.Error, this);
                    return;
                }
                if (requestType == 0) {
                    if (success)
                    {
                        this.DialogResult = DialogResult.OK;
                        this.Close();
                    }
                }
            }
            catch (Exception) { };
        }
        /// <summary>
        /// Type 18 carries a bool in results[0]; it shows a restore success or failure message, and
        /// on success closes the dialog with OK.
        /// </summary>
        public void ActionCallback(int requestType, params Object[] results)//同步调用回调接口
        {
            if (requestType == 18)//文件上传成功回调
            {
                bool ret = (bool)results[0];
                Util.ShowMessageBox(ret ? "还原成功" : "还原失败", ret ? MyMessageBoxIcon.Info : MyMessageBoxIcon.Error, null);
                if (ret)
                {
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
            }
        }

        /// <summary>
        /// The local num shadows the field. Example: five versions exist and the user sets 3, so 5
        /// &gt; 3 opens the type 55 confirmation and returns, leaving the request to
        /// MsgboxCallback; setting 7 sends it at once.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            int num = 0;
            status = checkNum.Checked;
            if (status) { 
                // An enabled limit with an empty box is rejected; digits-only input from
                // textNum_KeyPress is what lets Convert.ToInt32 parse the text.
                if(string.IsNullOrEmpty(textNum.Text)){
                    Util.ShowMessageBox("请输入历史版本的限制数量", MyMessageBoxIcon.Error, this);
                    return;
                }
                num = Convert.ToInt32(textNum.Text);
            }
           
            // With the limit off, num stays 0 and the check is skipped, so disabling never asks
            // for confirmation.
            if (checkNum.Checked && versionList != null && versionList.Count > num)
            {
                MyMessageBox.Show(this, "你所设定的历史版本数小于已有版本数，将自动删除部分早期版本，确定要删除？", "版本提示",
                          MyMessageBoxIcon.Question, MyMessageBoxButtons.OKCancel,
                          this, 55);
                return;
            }
            // Convert.ToString(bool) writes "True" or "False" into the status parameter, and num
            // is sent as 0 when the limit is off.
            string url = Program.UI.BasicUrl + "/personalcontrol/setHistoryNum?fileId=" + fileInfo.Id + "&status=" 
                + Convert.ToString(status) 
                + "&num=" + Convert.ToString(status ? num : 0) + Util.GetUserMustIds(Program.MainController.UserInfo);
            if (workspace == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE) {
                string otherSiteId = fileInfo.GetStringValueOfJson("otherSiteId");
                if (!string.IsNullOrEmpty(otherSiteId))
                {
                    string shareId = fileInfo.GetStringValueOfJson("shareId");
                    string otherSiteURL = fileInfo.GetStringValueOfJson("otherSiteURL");
                    string otherSiteManager = fileInfo.GetStringValueOfJson("otherSiteManager");
                    string otherSitePassWd = fileInfo.GetStringValueOfJson("otherSitePassWd");
                    url = otherSiteURL + "/otherSiteFileShare/setHistoryNum?fileId=" + fileInfo.Id + "&status="
                        + Convert.ToString(status)
                        + "&num=" + Convert.ToString(status ? num : 0) 
                        + Util.GetUserMustIds(Program.MainController.UserInfo)
                    + "&siteManager=" + otherSiteManager
                    + "&sitePassWd=" + otherSitePassWd
                    + "&shareId=" + shareId;
                }
            }
            // Request type 0 routes the response to NetCallback, which closes the dialog on
            // success.
            NetRequestTask netRequest = new NetRequestTask(0, this, null);
            netRequest.Execute(url, true);
        }

        private void checkNum_CheckedChanged(object sender, EventArgs e)
        {
            // The count can be edited only while the limit is enabled.
            textNum.Enabled = checkNum.Checked;
        }
        /// <summary>        
        /// 实现TextBox的只能输入数字（禁用小键盘）不按左右方向键
        /// </summary>        
        /// <param name="sender"></param>        
        /// <param name="e"></param>        
        private void textNum_KeyPress(object sender, KeyPressEventArgs e) {
            // Rejects any non-digit key. Then, with fullText the current text plus the key, a
            // whole text of "0" is refused, and fullText length minus the selected length of 3 or
            // more is refused. Example: text "12" with nothing selected plus "3" gives 3,
            // rejected; with "12" selected it gives 3 - 2 = 1, accepted. The limit is therefore 1
            // to 99.
            if (!Regex.IsMatch(e.KeyChar.ToString(), @"^[0-9]*$"))
            {
                e.Handled = true;//e.Handled用来取得或設定是否已处理按键事件   
            }

            int selectedTextLength = string.IsNullOrEmpty(textNum.SelectedText) ? 0 : textNum.SelectedText.Length;//获取选择的文本的长度;
            string fullText = textNum.Text + e.KeyChar;
            if (string.Equals(fullText, "0"))
            {
                e.Handled = true;
            }

            if (fullText.Length - selectedTextLength >= 3)
            {
                e.Handled = true;
            } 
            //方向键else if判断只能只有按左右字母键时e.Handled=true;当e.Handled=true时，表示该次事件被处理了，不产生字母响应事件，也不接收该字母.
            //keychar的unicode码 转Int32 "8"就相应为退格键.否则表示方向键.若判断方向键，也可以判断e.KeyChar为37或39即可，unicode码为37向左键，39向右键
            if (Convert.ToInt32(e.KeyChar) == 8)
            {
                e.Handled = false;
            }
        }


        private void labelFileName_MouseDown(object sender, MouseEventArgs e)
        {
            // Releasing mouse capture before sending the move command lets Windows take over the
            // drag loop.
            ReleaseCapture();
            SendMessage(this.Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
        }

        /// <summary>
        /// num is re-read from textNum for every dialog type and result, including Cancel; only
        /// type 55 with OK sends the request, using the status saved by btnOk_Click and the same
        /// local or other-site URL rules.
        /// </summary>
        public void MsgboxCallback(int dialogType, DialogResult dialogResult, params object[] results)
        {
            this.num = Convert.ToInt32(textNum.Text);
            if (dialogType == 55 && dialogResult == DialogResult.OK)
            {
                string url = Program.UI.BasicUrl + "/personalcontrol/setHistoryNum?fileId=" + fileInfo.Id + "&status="
                   + Convert.ToString(status)
                   + "&num=" + Convert.ToString(status ? num : 0) + Util.GetUserMustIds(Program.MainController.UserInfo);
                if (workspace == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE) {
                    string otherSiteId = fileInfo.GetStringValueOfJson("otherSiteId");
                    if (!string.IsNullOrEmpty(otherSiteId))
                    {
                        string shareId = fileInfo.GetStringValueOfJson("shareId");
                        string otherSiteURL = fileInfo.GetStringValueOfJson("otherSiteURL");
                        string otherSiteManager = fileInfo.GetStringValueOfJson("otherSiteManager");
                        string otherSitePassWd = fileInfo.GetStringValueOfJson("otherSitePassWd");
                        url = otherSiteURL + "/otherSiteFileShare/setHistoryNum?fileId=" + fileInfo.Id + "&status="
                            + Convert.ToString(status)
                            + "&num=" + Convert.ToString(status ? num : 0)
                            + Util.GetUserMustIds(Program.MainController.UserInfo)
                        + "&siteManager=" + otherSiteManager
                        + "&sitePassWd=" + otherSitePassWd
                        + "&shareId=" + shareId;
                    }
                }
                // Same request type 0 as btnOk_Click, so the result also ends in NetCallback.
                NetRequestTask netRequest = new NetRequestTask(0, this, null);
                netRequest.Execute(url, true);
            }
        }
    }

    /// <summary>
    /// Row type for one version as returned by the version endpoints; the lowercase property names
    /// must match the JSON keys for Json.NET to fill them.
    /// </summary>
    public class VersionFileInfo
    {
        public string id { get; set; }
        public string parentId { get; set; }
        public int ownerType { get; set; }
        public string ownerId { get; set; }
        public int fileType { get; set; }
        public string fileName { get; set; }
        public string norsarelFileName { get; set; }
        public int size { get; set; }
        public string hash { get; set; }
        public string ctime { get; set; }
        public string mtime { get; set; }
        public string versionNum { get; set; }
        public string versionDesc { get; set; }
        public string versionSourceId { get; set; }
        public string versionCreatorName { get; set; }
        public string versionFileSize { get; set; }
        public string operateUserName { get; set; }//历史版本转入或转出的操作者
    }
}
