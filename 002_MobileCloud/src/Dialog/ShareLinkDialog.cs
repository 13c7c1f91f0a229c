/*
 * Shows a WinForms dialog that creates or edits a shared file link. The user picks one of four
 * link types (preview, download, cooperation, upload), sets optional visit or download counts,
 * passwords and expiry days, and presses Complete to send them to the server. If the dialog has no
 * link info when it loads, it first asks the server to save a link for fileIds. The reply's link
 * JSON and user ranges are stored and passed through ForFirst again. Complete calls UpdateLink or
 * CreateLink according to requestType, and every reply comes back through NetCallback, which
 * closes the dialog and reports OK to DlgCallback. selectIndex is the state shared by the radio
 * buttons, the visible settings box and the linkType that is sent.
 */
using ControlExs;
using MobileCloud.Cooperation;
using MobileCloud.com;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace MobileCloud.Dialog
{
    /// <summary>
    /// Implements INetCallback, so each NetRequestTask built with this instance as its callback
    /// reports its reply through NetCallback below.
    /// </summary>
    public class ShareLinkDialog : BasicDialog, INetCallback
    {

        /// <summary>
        /// Web service ID chosen by the caller. The update ID makes Complete call UpdateLink and
        /// makes ForFirst load the existing settings. The create-outer-link ID makes Complete call
        /// CreateLink, and any other value leaves Complete doing nothing.
        /// </summary>
        private int requestType;
        /// <summary>
        /// Current link type: 0 preview, 1 download, 2 cooperation, 3 upload. It indexes
        /// groupBoxList and is sent to the server as linkType.
        /// </summary>
        private int selectIndex;
        /// <summary>
        /// JSON object holding the link's settings. Null or empty means no link exists yet, which
        /// makes the Load handler call SaveShareLink.
        /// </summary>
        private string outerLinkInfoString;
        /// <summary>
        /// JSON array of the users the link is limited to; ForFirst reads userId and userName from
        /// each element.
        /// </summary>
        private string outerLinkRangesString;
        private string parentId;
        private string fileIds;
        /// <summary>
        /// Sent to the server as hasUpload. The constructors also use the passed flag to enable or
        /// disable the upload link type and the cooperation upload controls.
        /// </summary>
        private bool hasUpload;

        /// <summary>
        /// Setting this after construction changes only the value that is sent, not which upload
        /// controls are enabled.
        /// </summary>
        public bool HasUpload
        {
            get { return hasUpload; }
            set { hasUpload = value; }
        }
        /// <summary>
        /// Makes dtPicker_limit_visit_ValueChanged skip the checkbox update on its first call only.
        /// </summary>
        private bool isFirst = true;

        private IContainer components;
        private GroupBox groupBox_preview;
        private GroupBox groupBox_download;
        private GroupBox groupBox_upload;
        private GroupBox groupBox1;
        private Label label_link_text;
        private RadioButton radio_upload;
        private RadioButton radio_cooperation;
        private RadioButton radio_download;
        private RadioButton radio_preview;
        private Panel panel1;
        private CheckBox checkBox_limit_visit;
        private CheckBox checkBox_visit_pwd;
        private CheckBox checkBox_visit_count;
        private TextBox text_visit_pwd;
        private TextBox text_visit_count;
        private MyButton btn_complete;
        private CheckBox checkBox_download_pwd;
        private CheckBox checkBox_download_count;
        private CheckBox checkBox_limit_download;
        private TextBox text_download_count;
        private TextBox textBox_download_pwd;
        private GroupBox groupBox_cooperation;
        private CheckBox check_limit_visit_coop;
        private CheckBox check_visit_pwd_coop;
        private CheckBox check_visit_count_coop;
        private TextBox text_visit_pwd_coop;
        private TextBox text_visit_count_coop;
        private CheckBox check_limit_upload_coop;
        private CheckBox check_upload_pwd_coop;
        private TextBox text_upload_pwd_coop;
        private CheckBox check_limit_upload;
        private CheckBox check_upload_pwd;
        private TextBox text_upload_pwd;
        private DateTimePicker dtPicker_limit_upload;
        private DateTimePicker dtPicker_limit_upload_coop;
        private DateTimePicker dtPicker_limit_visit_coop;
        private DateTimePicker dticker_limit_download;
        private DateTimePicker dtPicker_limit_visit;

        /// <summary>
        /// Settings boxes in selectIndex order, filled by ForFirst and read by switchGroupBox.
        /// </summary>
        List<GroupBox> groupBoxList = new List<GroupBox>();
        private CheckBox checkBoxPrint;
        private GroupBox groupBoxShare;
        private Label labelUser;
        private RadioButton radioButtonSelectUser;
        private RadioButton radioButtonAnyone;
        private MyButton btnPre;
        private Label label1;
        private Label btnAdd;
        private Label labelClear;
        /// <summary>
        /// Users returned by the most recent SelectUserDialog.
        /// </summary>
        List<DepartmetnTreeNode> userList=new List<DepartmetnTreeNode>();
        /// <summary>
        /// User ids, each followed by a comma. Empty means no users are chosen, and Complete
        /// rejects that while the select-user option is on.
        /// </summary>
        private string userIds = "";
        /// <summary>
        /// Display names matching userIds, cut to 500 characters plus an ellipsis before they are
        /// shown in labelUser.
        /// </summary>
        private string userNames = "";

        /// <summary>
        /// Sent as parentId by SaveShareLink and CreateLink.
        /// </summary>
        public string ParentId
        {
            get
            {
                return parentId;
            }
            set
            {
                parentId = value;
            }
        }


        /// <summary>
        /// Sent in the request body by SaveShareLink and CreateLink.
        /// </summary>
        public string FileIds
        {
            get
            {
                return fileIds;
            }
            set
            {
                fileIds = value;
            }
        }

        /// <summary>
        /// Replaced with the server's link info after a save reply; CopyLink, UpdateLink and
        /// ForFirst parse it as a JSON object.
        /// </summary>
        public string OuterLinkInfoString
        {
            get
            {
                return outerLinkInfoString;
            }
            set
            {
                this.outerLinkInfoString = value;
            }
        }

        /// <summary>
        /// Opens the dialog on an existing link. Both JSON strings are stored before ForFirst runs,
        /// because ForFirst reads them to fill the controls when requestType is the update ID.
        /// uploadFlag enables or disables the upload link type together with the cooperation upload
        /// password and date controls.
        /// </summary>
        public ShareLinkDialog(int requestType, string outerLinkInfoString, string outerLinkRangesString, bool uploadFlag, bool flag = true)
        {
            InitializeComponent();
            SetDbStyle();
            this.requestType = requestType;

            // Only the update and create-outer-link IDs set a title; any other ID keeps the
            // designer title.
            if (requestType == WebServiceID.WID_UPDATE_OUTER_LINK)
            {
                Text = "配置分享链接";
            }
            else if (requestType == WebServiceID.WID_CREATE_OUTER_LINK)
            {
                Text = "分享链接";
            }

            this.outerLinkInfoString = outerLinkInfoString;
            this.outerLinkRangesString = outerLinkRangesString;
            hasUpload = uploadFlag;
            if (!uploadFlag)
            {
                radio_upload.Enabled = false;
                check_upload_pwd_coop.Enabled = false;
                check_limit_upload_coop.Enabled = false;
                text_upload_pwd_coop.Enabled = false;
                dtPicker_limit_upload_coop.Enabled = false;
            }
            else
            {
                radio_upload.Enabled = true;
                check_upload_pwd_coop.Enabled = true;
                check_limit_upload_coop.Enabled = true;
                text_upload_pwd_coop.Enabled = true;
                dtPicker_limit_upload_coop.Enabled = true;
            }

            // flag defaults to true, so the previous-step button appears only when a caller passes
            // false.
            if (flag)
            {
                btnPre.Visible = false;
            }
            else
            {
                btnPre.Visible = true;
            }


            // Must run after the fields above are set, since it reads requestType and both JSON
            // strings.
            ForFirst();

        }

        /// <summary>
        /// Opens the dialog for files that have no link yet. outerLinkInfoString stays null, so the
        /// Load handler calls SaveShareLink, and that reply fills in the link data. The user-picker
        /// labels are hidden before ForFirst, which can show them again if it loads a link whose
        /// shareRangeType is not 0.
        /// </summary>
        public ShareLinkDialog(string fileIds, int requestType, bool uploadFlag, bool flag = true)
        {
            InitializeComponent();
            SetDbStyle();
            this.requestType = requestType;

            if (requestType == WebServiceID.WID_UPDATE_OUTER_LINK)
            {
                Text = "配置分享链接";
            }
            else if (requestType == WebServiceID.WID_CREATE_OUTER_LINK)
            {
                Text = "分享链接";
            }

            hasUpload = uploadFlag;
            if (!uploadFlag)
            {
                radio_upload.Enabled = false;
                check_upload_pwd_coop.Enabled = false;
                check_limit_upload_coop.Enabled = false;
                text_upload_pwd_coop.Enabled = false;
                dtPicker_limit_upload_coop.Enabled = false;
            }
            else
            {
                radio_upload.Enabled = true;
                check_upload_pwd_coop.Enabled = true;
                check_limit_upload_coop.Enabled = true;
                text_upload_pwd_coop.Enabled = true;
                dtPicker_limit_upload_coop.Enabled = true;
            }

            if (flag)
            {
                btnPre.Visible = false;
            }
            else
            {
                btnPre.Visible = true;
            }

            this.label1.Visible = false;
            this.btnAdd.Visible = false;
            this.labelClear.Visible = false;
            ForFirst();
            this.requestType = requestType;
            // fileIds is first needed when the Load handler sends the save request, which happens
            // after the constructor returns.
            this.fileIds = fileIds;
        }

        /// <summary>
        /// DoubleBuffered is protected on Control, so it is looked up with non-public instance
        /// binding flags, and the property info is handed to Util together with this form.
        /// </summary>
        private void SetDbStyle()
        {
            PropertyInfo pi = this.GetType().GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic);
            Util.SetControlDoubleBuffered(this, pi);
        }

        /// <summary>
        /// Asks the server to save a link for fileIds under parentId; the reply reaches NetCallback
        /// with the WID_CREATE_OUTER_LINK ID. With DOMAIN_FLAG set, the host is built from the
        /// domain prefix, the user's FileId and the domain suffix; otherwise it is the base URL.
        /// </summary>
        private void SaveShareLink()
        {
            NetRequestTask task = new NetRequestTask(WebServiceID.WID_CREATE_OUTER_LINK, this);

            String fileId = Program.MainController.UserInfo.FileId;
            String url = "";
            if (Program.DOMAIN_FLAG)
            {
                url = Program.Pre_adress + fileId + Program.DOMAIN_FRE + "/share/saveLink?sourceUserId=" + Program.MainController.UserInfo.UserId;
            }
            else
            {
                url = Program.UI.BasicUrl + "/share/saveLink?sourceUserId=" + Program.MainController.UserInfo.UserId;
            }

            // hasUpload is concatenated as a C# bool, so the server receives True or False. The
            // body starts with an ampersand, and Util's user id parameters follow.
            string entityString = "&fileIds=" + fileIds
                + "&parentId=" + parentId
                + "&hasUpload=" + hasUpload
                + Util.GetUserMustIds(Program.MainController.UserInfo);

            task.Execute(url, entityString, true);
        }


        /// <summary>
        /// Checks the inputs of the chosen link type and sends the createLink request with the
        /// WID_CREATE ID; NetCallback turns the reply into a link file object. A failed check shows
        /// a message, focuses the bad text box and returns without sending. Fields that belong to
        /// other link types stay empty strings in the query.
        /// </summary>
        private void CreateLink()
        {
            NetRequestTask task = new NetRequestTask(WebServiceID.WID_CREATE, this);

            String fileId = Program.MainController.UserInfo.FileId;
            String url = "";
            string entityString = "";
            string printTypeString = checkBoxPrint.Checked ? "true" : "false";
            // 0 lets anyone use the link, 1 limits it to the chosen users.
            string shareRangeType = radioButtonAnyone.Checked ? "0" : "1";

            // 预览链接
            String readNumber = "";
            String readPassword = "";
            String readValidDate = "";
            // 下载链接
            String downPassword = "";
            String downCount = "";
            String downValidDate = "";
            // 上传链接
            String uploadPassword = "";
            String uploadValidDate = "";

            // Only the case matching selectIndex fills its fields. Case 2 fills both the read and
            // the upload fields, and a value outside 0–3 leaves them all empty.
            switch (selectIndex)
            {
                case 0:
                    if (checkBox_visit_count.Checked)
                    {
                        // The pattern accepts only digits with at least one non-zero digit, and
                        // the length check caps the text at three characters. For example, "5" and
                        // "010" pass, while "0", "" and "1000" fail, so counts run from 1 to 999.
                        if ((!Regex.IsMatch(text_visit_count.Text, "^[0-9]*[1-9][0-9]*$")) || text_visit_count.Text.Length > 3)
                        {
                            Util.ShowMessageBox("访问次数必须填大于0的整数且不能超过3位，请重新输入！", MyMessageBoxIcon.Error, this);
                            text_visit_count.Focus();
                            return;
                        }
                        readNumber = text_visit_count.Text;
                    }
                    else
                    {
                        //不设置时，服务器端默认值为-1；
                        readNumber = Convert.ToString(-1);
                    }

                    if (checkBox_visit_pwd.Checked)
                    {
                        // Passwords over 20 characters are rejected. A ticked box with an empty
                        // text box sends an empty password.
                        if (text_visit_pwd.Text.Length > 20)
                        {
                            Util.ShowMessageBox("访问密码字符长度不能超过20位，请重新输入！", MyMessageBoxIcon.Error, this);
                            text_visit_pwd.Focus();
                            return;
                        }
                        readPassword = text_visit_pwd.Text;
                    }
                    else
                    {
                        readPassword = "";
                    }

                    // The picker text, a yyyy-MM-dd day once the picker has changed, gets 23:59:59
                    // appended so the limit covers the whole of that day. An unticked box sends an
                    // empty date.
                    readValidDate = checkBox_limit_visit.Checked ? dtPicker_limit_visit.Text + " 23:59:59" : "";
                    break;
                case 1:
                    downPassword = checkBox_download_pwd.Checked ? textBox_download_pwd.Text : "";

                    if (checkBox_download_count.Checked)
                    {
                        // Same 1 to 999 rule as the visit count.
                        if ((!Regex.IsMatch(text_download_count.Text, "^[0-9]*[1-9][0-9]*$")) || text_download_count.Text.Length > 3)
                        {
                            Util.ShowMessageBox("下载次数必须填大于0的数字且不能超过3位，请重新输入！", MyMessageBoxIcon.Error, this);
                            text_download_count.Focus();
                            return;
                        }
                        downCount = text_download_count.Text;
                    }
                    else
                    {
                        //不设置时，服务器端默认值为-1；
                        downCount = Convert.ToString(-1);
                    }

                    downValidDate = checkBox_limit_download.Checked ? dticker_limit_download.Text + " 23:59:59" : "";
                    break;
                case 2:
                    // The cooperation type sends its visit settings in the read fields and its
                    // upload settings in the upload fields, so both groups are filled.
                    if (check_visit_count_coop.Checked)
                    {
                        if ((!Regex.IsMatch(text_visit_count_coop.Text, "^[0-9]*[1-9][0-9]*$")) || text_visit_count_coop.Text.Length > 3)
                        {
                            Util.ShowMessageBox("访问次数必须填大于0的整数且不能超过3位，请重新输入！", MyMessageBoxIcon.Error, this);
                            text_visit_count_coop.Focus();
                            return;
                        }
                        readNumber = text_visit_count_coop.Text;
                    }
                    else
                    {
                        //不设置时，服务器端默认值为-1；
                        readNumber = Convert.ToString(-1);
                    }

                    if (check_visit_pwd_coop.Checked)
                    {
                        if (text_visit_pwd_coop.Text.Length > 20)
                        {
                            Util.ShowMessageBox("访问密码字符长度不能超过20位，请重新输入！", MyMessageBoxIcon.Error, this);
                            text_visit_pwd_coop.Focus();
                            return;
                        }
                        readPassword = text_visit_pwd_coop.Text;
                    }
                    else
                    {
                        readPassword = "";
                    }

                    readValidDate = check_limit_visit_coop.Checked ? dtPicker_limit_visit_coop.Text + " 23:59:59" : "";


                    // The cooperation upload password has the same 20-character cap.
                    if (check_upload_pwd_coop.Checked)
                    {
                        if (text_upload_pwd_coop.Text.Length > 20)
                        {
                            Util.ShowMessageBox("访问密码字符长度不能超过20位，请重新输入！", MyMessageBoxIcon.Error, this);
                            text_upload_pwd_coop.Focus();
                            return;
                        }

                        uploadPassword = text_upload_pwd_coop.Text;
                    }
                    else
                    {
                        uploadPassword = "";
                    }

                    uploadValidDate = check_limit_upload_coop.Checked ? dtPicker_limit_upload_coop.Text + " 23:59:59" : "";
                    break;
                case 3:
                    // The upload-only type fills just the upload password and upload date.
                    if (check_upload_pwd.Checked)
                    {
                        if (text_upload_pwd.Text.Length > 20)
                        {
                            Util.ShowMessageBox("访问密码字符长度不能超过20位，请重新输入！", MyMessageBoxIcon.Error, this);
                            text_upload_pwd.Focus();
                            return;
                        }

                        uploadPassword = text_upload_pwd.Text;
                    }
                    else
                    {
                        uploadPassword = "";
                    }

                    uploadValidDate = check_limit_upload.Checked ? dtPicker_limit_upload.Text + " 23:59:59" : "";
                    break;
            }

            // Same host choice as SaveShareLink, with the createLink path.
            if (Program.DOMAIN_FLAG)
            {
                url = Program.Pre_adress + fileId + Program.DOMAIN_FRE + "/share/createLink?sourceUserId=" + Program.MainController.UserInfo.UserId;
            }
            else
            {
                url = Program.UI.BasicUrl + "/share/createLink?sourceUserId=" + Program.MainController.UserInfo.UserId;
            }

            // All settings travel in the query string, and only the three passwords pass through
            // UrlEncodeUTF8. linkType is the raw selectIndex, and printType is the literal true or
            // false.
            url += "&parentId=" + parentId
                + "&hasUpload=" + hasUpload
                + "&linkType=" + selectIndex
                + "&printType=" + printTypeString
                + "&shareRangeType=" + shareRangeType
                + "&readNumber=" + readNumber
                + "&readPassword=" + Util.UrlEncodeUTF8(readPassword)
                + "&readValidDate=" + readValidDate
                + "&downPassword=" + Util.UrlEncodeUTF8(downPassword)
                + "&downCount=" + downCount
                + "&downValidDate=" + downValidDate
                + "&uploadPassword=" + Util.UrlEncodeUTF8(uploadPassword)
                + "&uploadValidDate=" + uploadValidDate
                + Util.GetUserMustIds(Program.MainController.UserInfo);

            // The body carries fileIds and, only when select-user is on, the ids passed through
            // Util.SubString; otherwise userList is sent empty.
            entityString = "&fileIds=" + fileIds
                + "&userList=" + (radioButtonSelectUser.Checked ? Util.SubString(userIds) : "");
            task.Execute(url, entityString, true);
        }


        private void btn_copy_link_Click(object sender, EventArgs e)
        {
            CopyLink();
        }

        /// <summary>
        /// Reads url and linkType from the stored link JSON and copies the url to the clipboard.
        /// For a preview link (type 0), the visit-password label and the password are appended to
        /// the url. Any exception, such as null or invalid JSON or a clipboard failure, shows a
        /// copy-failed message instead.
        /// </summary>
        private void CopyLink()
        {
            try
            {
                JObject jobj = JObject.Parse(outerLinkInfoString);
                string link = Util.GetJsonValue(jobj.Children(), "url");
                string linkType = Util.GetJsonValue(jobj.Children(), "linkType");
                //预览链接
                if (linkType == "0")
                {
                    string readPassword = Util.GetJsonValue(jobj.Children(), "readPassword");
                    link += "访问密码:" + readPassword;
                }
                Clipboard.Clear();
                Clipboard.SetText(link);
            }
            catch (Exception)
            {
                Util.ShowMessageBox("该链接地址复制失败", MyMessageBoxIcon.Error, this);
            }
        }

        private void btn_send_link_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// A select-user share with no users is rejected before any request. After that, the action
        /// depends on requestType, not on the selected link type.
        /// </summary>
        private void btn_complete_Click(object sender, EventArgs e)
        {
            if (radioButtonSelectUser.Checked && string.IsNullOrEmpty(userIds))
            {
                Util.ShowMessageBox("请选择用户!", MyMessageBoxIcon.Error, this);
                return;
            }
            if (requestType == WebServiceID.WID_UPDATE_OUTER_LINK)
            {
                UpdateLink();
            }
            else if (requestType == WebServiceID.WID_CREATE_OUTER_LINK)
            {
                CreateLink();
            }
        }

        /// <summary>
        /// Prepares the controls. It hides the share-range group, moves the link-type group and the
        /// settings panel up into its space, registers the settings boxes in selectIndex order,
        /// shows the preview box and wires the radio handlers. For the update ID, it then loads the
        /// allowed users from outerLinkRangesString and the settings from outerLinkInfoString into
        /// the controls of the stored link type. Any exception while loading is swallowed, and
        /// whatever was already filled stays.
        /// </summary>
        private void ForFirst()
        {
            groupBoxShare.Hide();
            groupBox1.Location = new Point(19, 45);
            panel1.Location = new Point(19, 150);

            groupBoxList.Add(groupBox_preview);
            groupBoxList.Add(groupBox_download);
            groupBoxList.Add(groupBox_cooperation);
            groupBoxList.Add(groupBox_upload);
            // Preview is shown first; for the update ID, the loaded link type switches the box
            // again at the end.
            switchGroupBox(0);

            AddListener();

            if (requestType == WebServiceID.WID_UPDATE_OUTER_LINK)
            {
                try
                {
                    // An empty ranges string skips the user list, but the link settings below are
                    // still loaded.
                    if (!String.IsNullOrEmpty(outerLinkRangesString))
                    {
                        JToken termJT = JToken.Parse(outerLinkRangesString);//装载JSON
                        if (termJT != null && termJT is JArray)
                        {
                            JArray objlist = (JArray)termJT;
                            JEnumerable<JToken> children = objlist.Children();
                            IEnumerator enumerator = children.GetEnumerator();
                            StringBuilder ids = new StringBuilder();
                            StringBuilder countrys = new StringBuilder();
                            while (enumerator.MoveNext())
                            {
                                JToken current = (JToken)enumerator.Current;
                                // Object elements, or properties whose value is an object, add
                                // their userId and userName, each followed by a comma.
                                if ((current is JObject) || (((JProperty)current).Value is JObject))
                                {
                                    ids.Append(Util.objToString(current["userId"]) + ",");
                                    countrys.Append(Util.objToString(current["userName"]) + ",");
                                }
                            }
                            userIds = ids.ToString();
                            userNames = countrys.ToString();
                            // A name list of 510 characters keeps its first 500 and gets "..."
                            // appended, giving 503.
                            if (userNames.Length > 500)
                            {
                                userNames = userNames.Substring(0, 500) + "...";
                            }
                            labelUser.Text = Util.SubString(userNames);
                        }
                    }

                    JObject jobj = JObject.Parse(outerLinkInfoString);

                    //预览链接、下载链接，上传链接
                    NorsarelFileInfo fileInfo = new NorsarelFileInfo();
                    fileInfo.ObjData = jobj;
                    // linkType decides which box and radio button are filled; the default case
                    // below turns any value outside 0–3 into preview.
                    int linkTypeIndex = fileInfo.GetIntValueOfJson("linkType");
                    selectIndex = linkTypeIndex;
                    string readNumber = fileInfo.GetStringValueOfJson("readNumber");
                    string readPassword = fileInfo.GetStringValueOfJson("readPassword");
                    string readValidDate = fileInfo.GetStringValueOfJson("readValidDate");

                    string downPassword = fileInfo.GetStringValueOfJson("downPassword");
                    string downCount = fileInfo.GetStringValueOfJson("downCount");
                    string downValidDate = fileInfo.GetStringValueOfJson("downValidDate");

                    string uploadPassword = fileInfo.GetStringValueOfJson("uploadPassword");
                    string uploadValidDate = fileInfo.GetStringValueOfJson("uploadValidDate");

                    bool isPrint = fileInfo.GetBoolValueOfJson("printType");
                    checkBoxPrint.Checked = isPrint;
                    // 0 ticks the anyone option and hides the user-picker labels; any other value
                    // ticks select-user and shows them.
                    int shareTypeInt = fileInfo.GetIntValueOfJson("shareRangeType");
                    if (shareTypeInt == 0)
                    {
                        radioButtonAnyone.Checked = true;
                        label1.Visible = false;
                        labelClear.Visible = false;
                        btnAdd.Visible = false;
                        labelUser.Visible = false;
                    }
                    else
                    {
                        radioButtonSelectUser.Checked = true;
                        label1.Visible = true;
                        labelClear.Visible = true;
                        btnAdd.Visible = true;
                        labelUser.Visible = true;
                    }
                    switch (this.selectIndex)
                    {
                        case 0:
                            radio_preview.Checked = true;

                            // -1 is the no-limit value this dialog sends, so only a count of 0 or
                            // more ticks the count box and fills the text.
                            if (!String.IsNullOrEmpty(readNumber) && Util.ObjToInt32(readNumber) > -1)
                            {
                                checkBox_visit_count.Checked = true;
                                text_visit_count.Text = readNumber;
                            }
                            if (!String.IsNullOrEmpty(readPassword))
                            {
                                checkBox_visit_pwd.Checked = true;
                                text_visit_pwd.Text = readPassword;
                            }
                            if (!String.IsNullOrEmpty(readValidDate))
                            {
                                checkBox_limit_visit.Checked = true;
                                // If this changes the picker's value, its ValueChanged handler
                                // switches it to the yyyy-MM-dd format and updates the limit box.
                                dtPicker_limit_visit.Text = readValidDate;

                            }
                            break;
                        case 1:
                            radio_download.Checked = true;
                            if (!String.IsNullOrEmpty(downPassword))
                            {
                                checkBox_download_pwd.Checked = true;
                                textBox_download_pwd.Text = downPassword;

                            }
                            if (!String.IsNullOrEmpty(downCount) && Util.ObjToInt32(downCount) > -1)
                            {
                                checkBox_download_count.Checked = true;
                                text_download_count.Text = downCount;
                            }
                            if (!String.IsNullOrEmpty(downValidDate))
                            {
                                checkBox_limit_download.Checked = true;
                                dticker_limit_download.Text = downValidDate;
                            }
                            break;
                        case 2:
                            radio_cooperation.Checked = true;
                            if (!String.IsNullOrEmpty(readNumber) && Util.ObjToInt32(readNumber) > -1)
                            {
                                check_visit_count_coop.Checked = true;
                                text_visit_count_coop.Text = readNumber;
                            }
                            if (!String.IsNullOrEmpty(readPassword))
                            {
                                check_visit_pwd_coop.Checked = true;
                                text_visit_pwd_coop.Text = readPassword;
                            }
                            if (!String.IsNullOrEmpty(readValidDate))
                            {
                                check_limit_visit_coop.Checked = true;
                                dtPicker_limit_visit_coop.Text = readValidDate;

                            }

                            if (!String.IsNullOrEmpty(uploadPassword))
                            {
                                check_upload_pwd_coop.Checked = true;
                                text_upload_pwd_coop.Text = uploadPassword;
                            }
                            if (!String.IsNullOrEmpty(uploadValidDate))
                            {
                                check_limit_upload_coop.Checked = true;
                                dtPicker_limit_upload_coop.Text = uploadValidDate;

                            }
                            break;
                        case 3:
                            radio_upload.Checked = true;

                            if (!String.IsNullOrEmpty(uploadPassword))
                            {
                                check_upload_pwd.Checked = true;
                                text_upload_pwd.Text = uploadPassword;
                            }
                            if (!String.IsNullOrEmpty(uploadValidDate))
                            {
                                check_limit_upload.Checked = true;
                                dtPicker_limit_upload.Text = uploadValidDate;
                            }
                            break;
                        // Out-of-range link types fall back to preview so that switchGroupBox gets
                        // a valid index.
                        default:
                            selectIndex = 0;
                            radio_preview.Checked = true;
                            break;
                    }

                    // Shows the box for the loaded link type, or preview after the fallback.
                    switchGroupBox(selectIndex);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Hides and undocks every box, then shows the box at index and docks it to fill the panel.
        /// An index past the end of the list throws ArgumentOutOfRangeException.
        /// </summary>
        private void switchGroupBox(int index)
        {
            foreach (var box in groupBoxList)
            {
                box.Visible = false;
                box.Dock = DockStyle.None;
            }
            groupBoxList[index].Visible = true;
            groupBoxList[index].Dock = DockStyle.Fill;
        }

        /// <summary>
        /// All six radio buttons share one Click handler, which tells them apart by sender.
        /// </summary>
        private void AddListener()
        {
            radio_preview.Click += new EventHandler(RadioButton_Click);
            radio_download.Click += new EventHandler(RadioButton_Click);
            radio_cooperation.Click += new EventHandler(RadioButton_Click);
            radio_upload.Click += new EventHandler(RadioButton_Click);
            radioButtonAnyone.Click += new EventHandler(RadioButton_Click);
            radioButtonSelectUser.Click += new EventHandler(RadioButton_Click);
        }

        /// <summary>
        /// Link-type buttons set selectIndex, the description text and whether printing can be
        /// chosen (not for upload links). Share-range buttons show or hide the user-picker labels.
        /// The closing switchGroupBox runs for every sender, so a share-range click keeps the
        /// current settings box shown.
        /// </summary>
        private void RadioButton_Click(Object sender, EventArgs ea)
        {
            if (radio_preview.Equals(sender))
            {
                selectIndex = 0;
                label_link_text.Text = "此链接只允许访问者预览";
                checkBoxPrint.Enabled = true;
                switchGroupBox(selectIndex);
            }
            else if (radio_download.Equals(sender))
            {
                selectIndex = 1;
                label_link_text.Text = "此链接只允许访问者预览、下载";
                checkBoxPrint.Enabled = true;
                switchGroupBox(selectIndex);
            }
            else if (radio_cooperation.Equals(sender))
            {
                selectIndex = 2;
                label_link_text.Text = "此链接只允许访问者预览、下载、上传";
                checkBoxPrint.Enabled = true;
                switchGroupBox(selectIndex);
            }
            else if (radio_upload.Equals(sender))
            {
                selectIndex = 3;
                label_link_text.Text = "此链接只允许访问者上传";
                checkBoxPrint.Enabled = false;
                switchGroupBox(selectIndex);
            }
            else if (radioButtonAnyone.Equals(sender))
            {
                label1.Visible = false;
                labelClear.Visible = false;
                btnAdd.Visible = false;
                labelUser.Visible = false;
            }
            else if (radioButtonSelectUser.Equals(sender))
            {
                label1.Visible = true;
                labelClear.Visible = true;
                btnAdd.Visible = true;
                labelUser.Visible = true;
            }
            switchGroupBox(selectIndex);
        }

        /// <summary>
        /// Removes every count, password and date key so the chosen type's branch can add fresh
        /// values. JObject.Add throws when a key already exists, and keys left over from another
        /// link type would otherwise be sent.
        /// </summary>
        private void ClearLinkSetting(JObject jobj)
        {
            jobj.Remove("readNumber");
            jobj.Remove("readPassword");
            jobj.Remove("readValidDate");
            jobj.Remove("downPassword");
            jobj.Remove("downCount");
            jobj.Remove("downValidDate");
            jobj.Remove("uploadPassword");
            jobj.Remove("uploadValidDate");
        }


        /// <summary>
        /// Rebuilds the link JSON from the controls and sends it to updateLink with the
        /// WID_UPDATE_OUTER_LINK ID. Only the parsed copy changes, so a failed check leaves
        /// outerLinkInfoString as it was and sends nothing. Any exception, for example from
        /// unparseable link JSON, ends the method silently.
        /// </summary>
        private void UpdateLink()
        {
            try
            {
                JObject jobj = JObject.Parse(outerLinkInfoString);
                // Each key is removed before it is added because Add throws on an existing key.
                // linkType is written back as a string.
                jobj.Remove("linkType");
                jobj.Add("linkType", selectIndex + "");

                jobj.Remove("printType");
                jobj.Add("printType", checkBoxPrint.Checked ? true : false);
                jobj.Remove("shareRangeType");
                jobj.Add("shareRangeType", radioButtonAnyone.Checked ? "0" : "1");


                // A selectIndex outside 0–3 matches no case, so the old count, password and date
                // keys stay and are sent unchanged.
                switch (selectIndex)
                {
                    case 0:
                        ClearLinkSetting(jobj);

                        if (checkBox_visit_count.Checked)
                        {
                            // Same 1 to 999 count rule as in CreateLink.
                            if ((!Regex.IsMatch(text_visit_count.Text, "^[0-9]*[1-9][0-9]*$")) || text_visit_count.Text.Length > 3)
                            {
                                Util.ShowMessageBox("访问次数必须填大于0的整数且不能超过3位，请重新输入！", MyMessageBoxIcon.Error, this);
                                text_visit_count.Focus();
                                return;
                            }
                            jobj.Add("readNumber", text_visit_count.Text);
                        }
                        else
                        {
                            // -1 marks no limit, and ForFirst treats it as unset when it reloads
                            // the link.
                            jobj.Add("readNumber", Convert.ToString(-1));
                        }
                        if (checkBox_visit_pwd.Checked)
                        {
                            if (text_visit_pwd.Text.Length > 20)
                            {
                                Util.ShowMessageBox("访问密码字符长度不能超过20位，请重新输入！", MyMessageBoxIcon.Error, this);
                                text_visit_pwd.Focus();
                                return;
                            }
                            // The password goes into the JSON as typed, because the whole JSON is
                            // URL-encoded when it goes into the query string.
                            jobj.Add("readPassword", text_visit_pwd.Text);
                        }
                        else
                        {
                            jobj.Add("readPassword", "");
                        }
                        jobj.Add("readValidDate", checkBox_limit_visit.Checked ? dtPicker_limit_visit.Text + " 23:59:59" : "");
                        break;
                    case 1:

                        ClearLinkSetting(jobj);

                        jobj.Add("downPassword", checkBox_download_pwd.Checked ? textBox_download_pwd.Text : "");

                        if (checkBox_download_count.Checked)
                        {
                            if ((!Regex.IsMatch(text_download_count.Text, "^[0-9]*[1-9][0-9]*$")) || text_download_count.Text.Length > 3)
                            {
                                Util.ShowMessageBox("下载次数必须填大于0的数字且不能超过3位，请重新输入！", MyMessageBoxIcon.Error, this);
                                text_download_count.Focus();
                                return;
                            }
                            jobj.Add("downCount", text_download_count.Text);
                        }
                        else
                        {
                            jobj.Add("downCount", Convert.ToString(-1));
                        }
                        jobj.Add("downValidDate", checkBox_limit_download.Checked ? dticker_limit_download.Text + " 23:59:59" : "");
                        break;
                    case 2:

                        ClearLinkSetting(jobj);

                        if (check_visit_count_coop.Checked)
                        {
                            if ((!Regex.IsMatch(text_visit_count_coop.Text, "^[0-9]*[1-9][0-9]*$")) || text_visit_count_coop.Text.Length > 3)
                            {
                                Util.ShowMessageBox("访问次数必须填大于0的整数且不能超过3位，请重新输入！", MyMessageBoxIcon.Error, this);
                                text_visit_count_coop.Focus();
                                return;
                            }
                            jobj.Add("readNumber", text_visit_count_coop.Text);
                        }
                        else
                        {
                            jobj.Add("readNumber", Convert.ToString(-1));
                        }

                        if (check_visit_pwd_coop.Checked)
                        {
                            if (text_visit_pwd_coop.Text.Length > 20)
                            {
                                Util.ShowMessageBox("访问密码字符长度不能超过20位，请重新输入！", MyMessageBoxIcon.Error, this);
                                text_visit_pwd_coop.Focus();
                                return;
                            }
                            jobj.Add("readPassword", text_visit_pwd_coop.Text);
                        }
                        else
                        {
                            jobj.Add("readPassword", "");
                        }

                        jobj.Add("readValidDate", check_limit_visit_coop.Checked ? dtPicker_limit_visit_coop.Text + " 23:59:59" : "");

                        if (check_upload_pwd_coop.Checked)
                        {
                            if (text_upload_pwd_coop.Text.Length > 20)
                            {
                                // The cooperation upload password is capped at 20 characters like
                                // the visit password.
                                Util.ShowMessageBox("上传密码字符长度不能超过20位，请重新输入！", MyMessageBoxIcon.Error, this);
                                text_upload_pwd_coop.Focus();
                                return;
                            }

                            jobj.Add("uploadPassword", text_upload_pwd_coop.Text);
                        }
                        else
                        {
                            jobj.Add("uploadPassword", "");
                        }

                        jobj.Add("uploadValidDate", check_limit_upload_coop.Checked ? dtPicker_limit_upload_coop.Text + " 23:59:59" : "");
                        break;
                    case 3:
                        ClearLinkSetting(jobj);

                        if (check_upload_pwd.Checked)
                        {
                            if (text_upload_pwd.Text.Length > 20)
                            {
                                Util.ShowMessageBox("访问密码字符长度不能超过20位，请重新输入！", MyMessageBoxIcon.Error, this);
                                text_upload_pwd.Focus();
                                return;
                            }

                            jobj.Add("uploadPassword", text_upload_pwd.Text);
                        }
                        else
                        {
                            jobj.Add("uploadPassword", "");
                        }

                        jobj.Add("uploadValidDate", check_limit_upload.Checked ? dtPicker_limit_upload.Text + " 23:59:59" : "");
                        break;
                }

                // Serialised only after every check has passed.
                string linkInfo = jobj.ToString();

                NetRequestTask task = new NetRequestTask(WebServiceID.WID_UPDATE_OUTER_LINK, this);
                String fileId = Program.MainController.UserInfo.FileId;
                String url = "";
                if (Program.DOMAIN_FLAG)
                {
                    // The JSON text is URL-encoded as a whole before it is added to the URL.
                    url = Program.Pre_adress + fileId + Program.DOMAIN_FRE + "/share/updateLink?linkInfo=" + Util.UrlEncodeUTF8(linkInfo) + Util.GetUserMustIds(Program.MainController.UserInfo);
                }
                else
                {
                    url = Program.UI.BasicUrl + "/share/updateLink?linkInfo=" + Util.UrlEncodeUTF8(linkInfo) + Util.GetUserMustIds(Program.MainController.UserInfo);
                }
                // Users go in the body as in CreateLink, empty unless select-user is on.
                string entityString = "&userList=" + (radioButtonSelectUser.Checked ? Util.SubString(userIds) : "");
                task.Execute(url, entityString, true);
            }
            catch (Exception)
            {

            }
        }


        #region INetCallback 成员

        /// <summary>
        /// 网络回调
        /// </summary>
        /// <param name="requestType">接口请求类型</param>
        /// <param name="param">参数：1.json字符串，2.返回"true",3.NorsarelFileInfo对象</param>
        public void NetCallback(int requestType, params object[] param)
        {
            // param[0] should be the reply JSON. A non-string or empty value ends the callback
            // without a message.
            string jsonString = param[0] as string;
            if (String.IsNullOrEmpty(jsonString))
            {
                return;
            }

            JObject jobj = JObject.Parse(jsonString);
            // success is read as a boolean string, and a missing value reads as false. A failure
            // shows msg and stops before any branch.
            bool success = Convert.ToBoolean(Util.GetJsonValue(jobj.Children(), "success"));
            string msg = Util.GetJsonValue(jobj.Children(), "msg");

            if (!success)
            {
                Util.ShowMessageBox("操作失败：" + msg, MyMessageBoxIcon.Error, this);
                return;
            }

            // The branch follows the request ID passed to this callback, not the dialog's
            // requestType field.
            if (requestType == WebServiceID.WID_UPDATE_OUTER_LINK)
            {
                if (success)
                {
                    // The result is set and the form closed before DlgCallback is told, and the
                    // callback receives the dialog's tags.
                    DialogResult = DialogResult.OK;
                    Close();
                    if (DlgCallback != null)
                    {
                        DlgCallback.DialogCallback(DialogType, DialogResult.OK, GetTags());
                    }
                }
            }
            else if (requestType == WebServiceID.WID_CREATE_OUTER_LINK)
            {
                if (success)
                {
                    // The save reply's data holds outerLinkInfo and outerLinkRanges. Both are
                    // stored and ForFirst runs again, which loads them into the controls only when
                    // requestType is the update ID.
                    JToken jt = jobj["data"];
                    if (jt != null && jt is JObject)
                    {
                        JToken job = jt["outerLinkInfo"];
                        outerLinkInfoString = job.ToString();
                        JToken rangesString = jt["outerLinkRanges"];
                        outerLinkRangesString = rangesString.ToString();
                        ForFirst();
                    }
                }
            }
            else if (requestType == WebServiceID.WID_CREATE)
            {
                if (success)
                {
                    JToken jo = jobj["data"];
                    if (jo != null && jo is JObject)
                    {
                        // Maps the created link's data onto a NorsarelFileInfo of type FileLink.
                        // shareTime becomes its time, and hasUpload comes from the nested
                        // outerLinkInfo object. The file object is passed to DlgCallback after the
                        // form closes.
                        JObject userInfo = (JObject)jo;
                        NorsarelFileInfo file = new NorsarelFileInfo();
                        file.ObjData = userInfo;
                        file.ObjType = FileObjectType.FileLink;

                        file.Id = Util.objToString(userInfo["id"]);
                        file.FileType = Util.ObjToInt32(userInfo["fileType"]);
                        file.FileName = Util.objToString(userInfo["fileName"]);
                        file.ParentId = Util.objToString(userInfo["parentId"]);
                        file.FileSize = Util.ObjToInt64(userInfo["fileSize"]);
                        file.Mtime = Util.objToString(userInfo["shareTime"]);
                        file.HasUpload = Util.objToBool(userInfo["outerLinkInfo"]["hasUpload"]);

                        DialogResult = DialogResult.OK;
                        Close();
                        if (DlgCallback != null)
                        {
                            DlgCallback.DialogCallback(DialogType, DialogResult.OK, new object[] { file });
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// With no link info yet, the save request goes out as soon as the form loads. Each
        /// picker's MinDate is then set to now, so no earlier day can be chosen.
        /// </summary>
        private void ShareLinkDialog_Load(object sender, EventArgs e)
        {
            if (String.IsNullOrEmpty(outerLinkInfoString))
            {
                SaveShareLink();
            }

            dtPicker_limit_upload.MinDate = System.DateTime.Now;
            dtPicker_limit_upload_coop.MinDate = System.DateTime.Now;
            dtPicker_limit_visit_coop.MinDate = System.DateTime.Now;
            dticker_limit_download.MinDate = System.DateTime.Now;
            dtPicker_limit_visit.MinDate = System.DateTime.Now;
        }


        /// <summary>
        /// The pickers start with a blank custom format and show nothing. The first change swaps in
        /// yyyy-MM-dd, which makes Text non-empty and ticks the matching limit box.
        /// </summary>
        private void dtPicker_limit_upload_ValueChanged(object sender, EventArgs e)
        {
            dtPicker_limit_upload.CustomFormat = "yyyy-MM-dd";
            check_limit_upload.Checked = !String.IsNullOrEmpty(dtPicker_limit_upload.Text);
        }

        private void dtPicker_limit_upload_coop_ValueChanged(object sender, EventArgs e)
        {
            dtPicker_limit_upload_coop.CustomFormat = "yyyy-MM-dd";
            check_limit_upload_coop.Checked = !String.IsNullOrEmpty(dtPicker_limit_upload_coop.Text);
        }

        private void dtPicker_limit_visit_coop_ValueChanged(object sender, EventArgs e)
        {
            dtPicker_limit_visit_coop.CustomFormat = "yyyy-MM-dd";
            check_limit_visit_coop.Checked = !String.IsNullOrEmpty(dtPicker_limit_visit_coop.Text);
        }

        private void dticker_limit_download_ValueChanged(object sender, EventArgs e)
        {
            dticker_limit_download.CustomFormat = "yyyy-MM-dd";
            checkBox_limit_download.Checked = !String.IsNullOrEmpty(dticker_limit_download.Text);
        }

        private void dtPicker_limit_visit_ValueChanged(object sender, EventArgs e)
        {
            dtPicker_limit_visit.CustomFormat = "yyyy-MM-dd";

            // The first ValueChanged only sets the format and clears isFirst; the checkbox follows
            // the picker from the second change on.
            if (!isFirst)
            {
                checkBox_limit_visit.Checked = !String.IsNullOrEmpty(dtPicker_limit_visit.Text);
            }
            else
            {
                isFirst = false;
            }
        }

        /// <summary>
        /// Previous-step button: closes with DialogResult.No and reports No with an empty array to
        /// DlgCallback.
        /// </summary>
        private void btnPre_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.No;
            Close();
            if (DlgCallback != null)
            {
                DlgCallback.DialogCallback(DialogType, DialogResult.No, new object[0]);
            }
        }

        /// <summary>
        /// Opens SelectUserDialog and, on OK, rebuilds userIds and userNames from the returned
        /// users alone, so earlier choices are replaced. A returned user is skipped when its id is
        /// found within the previous userIds text.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            SelectUserDialog u = new SelectUserDialog();
            if (u.ShowDialog() == DialogResult.OK)
            {
                StringBuilder ids = new StringBuilder();
                StringBuilder countrys = new StringBuilder();
                this.userList = u.GetSelectUserInfo();              
                foreach (DepartmetnTreeNode user in userList)
                {
                    if (String.IsNullOrEmpty(userIds) || userIds.IndexOf(user.id) == -1)
                    {
                        countrys.Append(user.name + ",");
                        ids.Append(user.id + ",");
                    }
                }
                userIds = ids.ToString();
                userNames = countrys.ToString();
                // Same 500-character cut as in ForFirst.
                if (userNames.Length > 500)
                {
                    userNames = userNames.Substring(0, 500) + "...";
                }
                labelUser.Text = Util.SubString(userNames);
            }
        }

        /// <summary>
        /// Clears the chosen users. While select-user stays on, Complete refuses until users are
        /// added again.
        /// </summary>
        private void labelClear_Click(object sender, EventArgs e)
        {
            labelUser.Text = "";
            userIds = "";
            userNames = "";
        }

        /// <summary>
        /// Each TextChanged handler ticks its checkbox while the text box has text and unticks it
        /// when the box is emptied, so typing a value is enough to turn that limit on.
        /// </summary>
        private void text_download_count_TextChanged(object sender, EventArgs e)
        {
            checkBox_download_count.Checked = !String.IsNullOrEmpty(text_download_count.Text);
        }

        private void text_upload_pwd_TextChanged(object sender, EventArgs e)
        {
            check_upload_pwd.Checked = !String.IsNullOrEmpty(text_upload_pwd.Text);
        }

        private void text_upload_pwd_coop_TextChanged(object sender, EventArgs e)
        {
            check_upload_pwd_coop.Checked = !String.IsNullOrEmpty(text_upload_pwd_coop.Text);
        }

        private void text_visit_count_TextChanged(object sender, EventArgs e)
        {
            checkBox_visit_count.Checked = !String.IsNullOrEmpty(text_visit_count.Text);
        }

        private void text_visit_count_coop_TextChanged(object sender, EventArgs e)
        {
            check_visit_count_coop.Checked = !String.IsNullOrEmpty(text_visit_count_coop.Text);
        }

        private void text_visit_pwd_TextChanged(object sender, EventArgs e)
        {
            checkBox_visit_pwd.Checked = !String.IsNullOrEmpty(text_visit_pwd.Text);
        }

        private void text_visit_pwd_coop_TextChanged(object sender, EventArgs e)
        {
            check_visit_pwd_coop.Checked = !String.IsNullOrEmpty(text_visit_pwd_coop.Text);
        }

        private void textBox_download_pwd_TextChanged(object sender, EventArgs e)
        {
            checkBox_download_pwd.Checked = !String.IsNullOrEmpty(textBox_download_pwd.Text);
        }

        /// <summary>
        /// Releases the designer's component container, when there is one, before the base form
        /// disposes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码
        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.checkBoxPrint = new System.Windows.Forms.CheckBox();
            this.label_link_text = new System.Windows.Forms.Label();
            this.radio_upload = new System.Windows.Forms.RadioButton();
            this.radio_cooperation = new System.Windows.Forms.RadioButton();
            this.radio_download = new System.Windows.Forms.RadioButton();
            this.radio_preview = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox_upload = new System.Windows.Forms.GroupBox();
            this.dtPicker_limit_upload = new System.Windows.Forms.DateTimePicker();
            this.text_upload_pwd = new System.Windows.Forms.TextBox();
            this.check_limit_upload = new System.Windows.Forms.CheckBox();
            this.check_upload_pwd = new System.Windows.Forms.CheckBox();
            this.groupBox_cooperation = new System.Windows.Forms.GroupBox();
            this.dtPicker_limit_upload_coop = new System.Windows.Forms.DateTimePicker();
            this.text_upload_pwd_coop = new System.Windows.Forms.TextBox();
            this.check_limit_upload_coop = new System.Windows.Forms.CheckBox();
            this.check_upload_pwd_coop = new System.Windows.Forms.CheckBox();
            this.dtPicker_limit_visit_coop = new System.Windows.Forms.DateTimePicker();
            this.text_visit_pwd_coop = new System.Windows.Forms.TextBox();
            this.text_visit_count_coop = new System.Windows.Forms.TextBox();
            this.check_limit_visit_coop = new System.Windows.Forms.CheckBox();
            this.check_visit_pwd_coop = new System.Windows.Forms.CheckBox();
            this.check_visit_count_coop = new System.Windows.Forms.CheckBox();
            this.groupBox_download = new System.Windows.Forms.GroupBox();
            this.dticker_limit_download = new System.Windows.Forms.DateTimePicker();
            this.text_download_count = new System.Windows.Forms.TextBox();
            this.textBox_download_pwd = new System.Windows.Forms.TextBox();
            this.checkBox_limit_download = new System.Windows.Forms.CheckBox();
            this.checkBox_download_count = new System.Windows.Forms.CheckBox();
            this.checkBox_download_pwd = new System.Windows.Forms.CheckBox();
            this.groupBox_preview = new System.Windows.Forms.GroupBox();
            this.dtPicker_limit_visit = new System.Windows.Forms.DateTimePicker();
            this.text_visit_pwd = new System.Windows.Forms.TextBox();
            this.text_visit_count = new System.Windows.Forms.TextBox();
            this.checkBox_limit_visit = new System.Windows.Forms.CheckBox();
            this.checkBox_visit_pwd = new System.Windows.Forms.CheckBox();
            this.checkBox_visit_count = new System.Windows.Forms.CheckBox();
            this.btn_complete = new ControlExs.MyButton();
            this.btnPre = new ControlExs.MyButton();
            this.groupBoxShare = new System.Windows.Forms.GroupBox();
            this.labelClear = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btnAdd = new System.Windows.Forms.Label();
            this.labelUser = new System.Windows.Forms.Label();
            this.radioButtonSelectUser = new System.Windows.Forms.RadioButton();
            this.radioButtonAnyone = new System.Windows.Forms.RadioButton();
            this.groupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox_upload.SuspendLayout();
            this.groupBox_cooperation.SuspendLayout();
            this.groupBox_download.SuspendLayout();
            this.groupBox_preview.SuspendLayout();
            this.groupBoxShare.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.Transparent;
            this.groupBox1.Controls.Add(this.checkBoxPrint);
            this.groupBox1.Controls.Add(this.label_link_text);
            this.groupBox1.Controls.Add(this.radio_upload);
            this.groupBox1.Controls.Add(this.radio_cooperation);
            this.groupBox1.Controls.Add(this.radio_download);
            this.groupBox1.Controls.Add(this.radio_preview);
            this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.groupBox1.Location = new System.Drawing.Point(19, 24);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(402, 87);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "链接类型";
            // 
            // checkBoxPrint
            // 
            this.checkBoxPrint.AutoSize = true;
            this.checkBoxPrint.Location = new System.Drawing.Point(7, 44);
            this.checkBoxPrint.Name = "checkBox_Print";
            this.checkBoxPrint.Size = new System.Drawing.Size(72, 16);
            this.checkBoxPrint.TabIndex = 9;
            this.checkBoxPrint.Text = "允许打印";
            this.checkBoxPrint.UseVisualStyleBackColor = true;
            this.checkBoxPrint.Visible = false;
            // 
            // label_link_text
            // 
            this.label_link_text.AutoSize = true;
            this.label_link_text.ForeColor = System.Drawing.SystemColors.AppWorkspace;
            this.label_link_text.Location = new System.Drawing.Point(5, 66);
            this.label_link_text.Name = "label_link_text";
            this.label_link_text.Size = new System.Drawing.Size(137, 12);
            this.label_link_text.TabIndex = 4;
            this.label_link_text.Text = "此链接只允许访问者预览";
            // 
            // radio_upload
            // 
            this.radio_upload.AutoSize = true;
            this.radio_upload.Location = new System.Drawing.Point(310, 21);
            this.radio_upload.Name = "radio_upload";
            this.radio_upload.Size = new System.Drawing.Size(71, 16);
            this.radio_upload.TabIndex = 3;
            this.radio_upload.TabStop = true;
            this.radio_upload.Text = "上传链接";
            this.radio_upload.UseVisualStyleBackColor = true;
            // 
            // radio_cooperation
            // 
            this.radio_cooperation.AutoSize = true;
            this.radio_cooperation.Location = new System.Drawing.Point(209, 21);
            this.radio_cooperation.Name = "radio_cooperation";
            this.radio_cooperation.Size = new System.Drawing.Size(71, 16);
            this.radio_cooperation.TabIndex = 2;
            this.radio_cooperation.TabStop = true;
            this.radio_cooperation.Text = "协作链接";
            this.radio_cooperation.UseVisualStyleBackColor = true;
            // 
            // radio_download
            // 
            this.radio_download.AutoSize = true;
            this.radio_download.Location = new System.Drawing.Point(108, 21);
            this.radio_download.Name = "radio_download";
            this.radio_download.Size = new System.Drawing.Size(71, 16);
            this.radio_download.TabIndex = 1;
            this.radio_download.TabStop = true;
            this.radio_download.Text = "下载链接";
            this.radio_download.UseVisualStyleBackColor = true;
            // 
            // radio_preview
            // 
            this.radio_preview.AutoSize = true;
            this.radio_preview.Location = new System.Drawing.Point(7, 21);
            this.radio_preview.Name = "radio_preview";
            this.radio_preview.Size = new System.Drawing.Size(71, 16);
            this.radio_preview.TabIndex = 0;
            this.radio_preview.TabStop = true;
            this.radio_preview.Text = "预览链接";
            this.radio_preview.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.groupBox_upload);
            this.panel1.Controls.Add(this.groupBox_cooperation);
            this.panel1.Controls.Add(this.groupBox_download);
            this.panel1.Controls.Add(this.groupBox_preview);
            this.panel1.Location = new System.Drawing.Point(19, 201);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(402, 167);
            this.panel1.TabIndex = 2;
            // 
            // groupBox_upload
            // 
            this.groupBox_upload.BackColor = System.Drawing.Color.Transparent;
            this.groupBox_upload.Controls.Add(this.dtPicker_limit_upload);
            this.groupBox_upload.Controls.Add(this.text_upload_pwd);
            this.groupBox_upload.Controls.Add(this.check_limit_upload);
            this.groupBox_upload.Controls.Add(this.check_upload_pwd);
            this.groupBox_upload.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox_upload.Location = new System.Drawing.Point(0, 0);
            this.groupBox_upload.Name = "groupBox_upload";
            this.groupBox_upload.Size = new System.Drawing.Size(402, 167);
            this.groupBox_upload.TabIndex = 3;
            this.groupBox_upload.TabStop = false;
            this.groupBox_upload.Text = "安全设置";
            // 
            // dtPicker_limit_upload
            // 
            this.dtPicker_limit_upload.CustomFormat = " ";
            this.dtPicker_limit_upload.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtPicker_limit_upload.Location = new System.Drawing.Point(92, 46);
            this.dtPicker_limit_upload.Name = "dtPicker_limit_upload";
            this.dtPicker_limit_upload.Size = new System.Drawing.Size(200, 21);
            this.dtPicker_limit_upload.TabIndex = 11;
            this.dtPicker_limit_upload.ValueChanged += new System.EventHandler(this.dtPicker_limit_upload_ValueChanged);
            // 
            // text_upload_pwd
            // 
            this.text_upload_pwd.Location = new System.Drawing.Point(93, 19);
            this.text_upload_pwd.Name = "text_upload_pwd";
            this.text_upload_pwd.PasswordChar = '*';
            this.text_upload_pwd.Size = new System.Drawing.Size(199, 21);
            this.text_upload_pwd.TabIndex = 10;
            this.text_upload_pwd.TextChanged += new System.EventHandler(this.text_upload_pwd_TextChanged);
            // 
            // check_limit_upload
            // 
            this.check_limit_upload.AutoSize = true;
            this.check_limit_upload.Location = new System.Drawing.Point(14, 48);
            this.check_limit_upload.Name = "check_limit_upload";
            this.check_limit_upload.Size = new System.Drawing.Size(72, 16);
            this.check_limit_upload.TabIndex = 9;
            this.check_limit_upload.Text = "限时上传";
            this.check_limit_upload.UseVisualStyleBackColor = true;
            // 
            // check_upload_pwd
            // 
            this.check_upload_pwd.AutoSize = true;
            this.check_upload_pwd.Location = new System.Drawing.Point(14, 19);
            this.check_upload_pwd.Name = "check_upload_pwd";
            this.check_upload_pwd.Size = new System.Drawing.Size(72, 16);
            this.check_upload_pwd.TabIndex = 8;
            this.check_upload_pwd.Text = "上传密码";
            this.check_upload_pwd.UseVisualStyleBackColor = true;
            // 
            // groupBox_cooperation
            // 
            this.groupBox_cooperation.BackColor = System.Drawing.Color.Transparent;
            this.groupBox_cooperation.Controls.Add(this.dtPicker_limit_upload_coop);
            this.groupBox_cooperation.Controls.Add(this.text_upload_pwd_coop);
            this.groupBox_cooperation.Controls.Add(this.check_limit_upload_coop);
            this.groupBox_cooperation.Controls.Add(this.check_upload_pwd_coop);
            this.groupBox_cooperation.Controls.Add(this.dtPicker_limit_visit_coop);
            this.groupBox_cooperation.Controls.Add(this.text_visit_pwd_coop);
            this.groupBox_cooperation.Controls.Add(this.text_visit_count_coop);
            this.groupBox_cooperation.Controls.Add(this.check_limit_visit_coop);
            this.groupBox_cooperation.Controls.Add(this.check_visit_pwd_coop);
            this.groupBox_cooperation.Controls.Add(this.check_visit_count_coop);
            this.groupBox_cooperation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox_cooperation.Location = new System.Drawing.Point(0, 0);
            this.groupBox_cooperation.Name = "groupBox_cooperation";
            this.groupBox_cooperation.Size = new System.Drawing.Size(402, 167);
            this.groupBox_cooperation.TabIndex = 2;
            this.groupBox_cooperation.TabStop = false;
            this.groupBox_cooperation.Text = "安全设置";
            // 
            // dtPicker_limit_upload_coop
            // 
            this.dtPicker_limit_upload_coop.CustomFormat = " ";
            this.dtPicker_limit_upload_coop.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtPicker_limit_upload_coop.Location = new System.Drawing.Point(92, 133);
            this.dtPicker_limit_upload_coop.Name = "dtPicker_limit_upload_coop";
            this.dtPicker_limit_upload_coop.Size = new System.Drawing.Size(200, 21);
            this.dtPicker_limit_upload_coop.TabIndex = 11;
            this.dtPicker_limit_upload_coop.ValueChanged += new System.EventHandler(this.dtPicker_limit_upload_coop_ValueChanged);
            // 
            // text_upload_pwd_coop
            // 
            this.text_upload_pwd_coop.Location = new System.Drawing.Point(93, 106);
            this.text_upload_pwd_coop.Name = "text_upload_pwd_coop";
            this.text_upload_pwd_coop.PasswordChar = '*';
            this.text_upload_pwd_coop.Size = new System.Drawing.Size(199, 21);
            this.text_upload_pwd_coop.TabIndex = 10;
            this.text_upload_pwd_coop.TextChanged += new System.EventHandler(this.text_upload_pwd_coop_TextChanged);
            // 
            // check_limit_upload_coop
            // 
            this.check_limit_upload_coop.AutoSize = true;
            this.check_limit_upload_coop.Location = new System.Drawing.Point(14, 135);
            this.check_limit_upload_coop.Name = "check_limit_upload_coop";
            this.check_limit_upload_coop.Size = new System.Drawing.Size(72, 16);
            this.check_limit_upload_coop.TabIndex = 9;
            this.check_limit_upload_coop.Text = "限时上传";
            this.check_limit_upload_coop.UseVisualStyleBackColor = true;
            // 
            // check_upload_pwd_coop
            // 
            this.check_upload_pwd_coop.AutoSize = true;
            this.check_upload_pwd_coop.Location = new System.Drawing.Point(14, 106);
            this.check_upload_pwd_coop.Name = "check_upload_pwd_coop";
            this.check_upload_pwd_coop.Size = new System.Drawing.Size(72, 16);
            this.check_upload_pwd_coop.TabIndex = 8;
            this.check_upload_pwd_coop.Text = "上传密码";
            this.check_upload_pwd_coop.UseVisualStyleBackColor = true;
            // 
            // dtPicker_limit_visit_coop
            // 
            this.dtPicker_limit_visit_coop.CustomFormat = "  ";
            this.dtPicker_limit_visit_coop.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtPicker_limit_visit_coop.Location = new System.Drawing.Point(91, 77);
            this.dtPicker_limit_visit_coop.Name = "dtPicker_limit_visit_coop";
            this.dtPicker_limit_visit_coop.Size = new System.Drawing.Size(200, 21);
            this.dtPicker_limit_visit_coop.TabIndex = 7;
            this.dtPicker_limit_visit_coop.ValueChanged += new System.EventHandler(this.dtPicker_limit_visit_coop_ValueChanged);
            // 
            // text_visit_pwd_coop
            // 
            this.text_visit_pwd_coop.Location = new System.Drawing.Point(92, 21);
            this.text_visit_pwd_coop.Name = "text_visit_pwd_coop";
            this.text_visit_pwd_coop.PasswordChar = '*';
            this.text_visit_pwd_coop.Size = new System.Drawing.Size(199, 21);
            this.text_visit_pwd_coop.TabIndex = 4;
            this.text_visit_pwd_coop.TextChanged += new System.EventHandler(this.text_visit_pwd_coop_TextChanged);
            // 
            // text_visit_count_coop
            // 
            this.text_visit_count_coop.Location = new System.Drawing.Point(92, 50);
            this.text_visit_count_coop.Name = "text_visit_count_coop";
            this.text_visit_count_coop.Size = new System.Drawing.Size(200, 21);
            this.text_visit_count_coop.TabIndex = 3;
            this.text_visit_count_coop.TextChanged += new System.EventHandler(this.text_visit_count_coop_TextChanged);
            // 
            // check_limit_visit_coop
            // 
            this.check_limit_visit_coop.AutoSize = true;
            this.check_limit_visit_coop.Location = new System.Drawing.Point(13, 79);
            this.check_limit_visit_coop.Name = "check_limit_visit_coop";
            this.check_limit_visit_coop.Size = new System.Drawing.Size(72, 16);
            this.check_limit_visit_coop.TabIndex = 2;
            this.check_limit_visit_coop.Text = "限时访问";
            this.check_limit_visit_coop.UseVisualStyleBackColor = true;
            // 
            // check_visit_pwd_coop
            // 
            this.check_visit_pwd_coop.AutoSize = true;
            this.check_visit_pwd_coop.Location = new System.Drawing.Point(13, 21);
            this.check_visit_pwd_coop.Name = "check_visit_pwd_coop";
            this.check_visit_pwd_coop.Size = new System.Drawing.Size(72, 16);
            this.check_visit_pwd_coop.TabIndex = 1;
            this.check_visit_pwd_coop.Text = "访问密码";
            this.check_visit_pwd_coop.UseVisualStyleBackColor = true;
            // 
            // check_visit_count_coop
            // 
            this.check_visit_count_coop.AutoSize = true;
            this.check_visit_count_coop.Location = new System.Drawing.Point(13, 50);
            this.check_visit_count_coop.Name = "check_visit_count_coop";
            this.check_visit_count_coop.Size = new System.Drawing.Size(72, 16);
            this.check_visit_count_coop.TabIndex = 0;
            this.check_visit_count_coop.Text = "访问次数";
            this.check_visit_count_coop.UseVisualStyleBackColor = true;
            // 
            // groupBox_download
            // 
            this.groupBox_download.BackColor = System.Drawing.Color.Transparent;
            this.groupBox_download.Controls.Add(this.dticker_limit_download);
            this.groupBox_download.Controls.Add(this.text_download_count);
            this.groupBox_download.Controls.Add(this.textBox_download_pwd);
            this.groupBox_download.Controls.Add(this.checkBox_limit_download);
            this.groupBox_download.Controls.Add(this.checkBox_download_count);
            this.groupBox_download.Controls.Add(this.checkBox_download_pwd);
            this.groupBox_download.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox_download.Location = new System.Drawing.Point(0, 0);
            this.groupBox_download.Name = "groupBox_download";
            this.groupBox_download.Size = new System.Drawing.Size(402, 167);
            this.groupBox_download.TabIndex = 1;
            this.groupBox_download.TabStop = false;
            this.groupBox_download.Text = "安全设置";
            // 
            // dticker_limit_download
            // 
            this.dticker_limit_download.CustomFormat = "  ";
            this.dticker_limit_download.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dticker_limit_download.Location = new System.Drawing.Point(91, 77);
            this.dticker_limit_download.Name = "dticker_limit_download";
            this.dticker_limit_download.Size = new System.Drawing.Size(200, 21);
            this.dticker_limit_download.TabIndex = 7;
            this.dticker_limit_download.ValueChanged += new System.EventHandler(this.dticker_limit_download_ValueChanged);
            // 
            // text_download_count
            // 
            this.text_download_count.Location = new System.Drawing.Point(92, 21);
            this.text_download_count.Name = "text_download_count";
            this.text_download_count.Size = new System.Drawing.Size(199, 21);
            this.text_download_count.TabIndex = 4;
            this.text_download_count.TextChanged += new System.EventHandler(this.text_download_count_TextChanged);
            // 
            // textBox_download_pwd
            // 
            this.textBox_download_pwd.Location = new System.Drawing.Point(92, 50);
            this.textBox_download_pwd.Name = "textBox_download_pwd";
            this.textBox_download_pwd.PasswordChar = '*';
            this.textBox_download_pwd.Size = new System.Drawing.Size(200, 21);
            this.textBox_download_pwd.TabIndex = 3;
            this.textBox_download_pwd.TextChanged += new System.EventHandler(this.textBox_download_pwd_TextChanged);
            // 
            // checkBox_limit_download
            // 
            this.checkBox_limit_download.AutoSize = true;
            this.checkBox_limit_download.Location = new System.Drawing.Point(13, 79);
            this.checkBox_limit_download.Name = "checkBox_limit_download";
            this.checkBox_limit_download.Size = new System.Drawing.Size(72, 16);
            this.checkBox_limit_download.TabIndex = 2;
            this.checkBox_limit_download.Text = "限时下载";
            this.checkBox_limit_download.UseVisualStyleBackColor = true;
            // 
            // checkBox_download_count
            // 
            this.checkBox_download_count.AutoSize = true;
            this.checkBox_download_count.Location = new System.Drawing.Point(13, 21);
            this.checkBox_download_count.Name = "checkBox_download_count";
            this.checkBox_download_count.Size = new System.Drawing.Size(72, 16);
            this.checkBox_download_count.TabIndex = 1;
            this.checkBox_download_count.Text = "下载次数";
            this.checkBox_download_count.UseVisualStyleBackColor = true;
            // 
            // checkBox_download_pwd
            // 
            this.checkBox_download_pwd.AutoSize = true;
            this.checkBox_download_pwd.Location = new System.Drawing.Point(13, 50);
            this.checkBox_download_pwd.Name = "checkBox_download_pwd";
            this.checkBox_download_pwd.Size = new System.Drawing.Size(72, 16);
            this.checkBox_download_pwd.TabIndex = 0;
            this.checkBox_download_pwd.Text = "下载密码";
            this.checkBox_download_pwd.UseVisualStyleBackColor = true;
            // 
            // groupBox_preview
            // 
            this.groupBox_preview.BackColor = System.Drawing.Color.Transparent;
            this.groupBox_preview.Controls.Add(this.dtPicker_limit_visit);
            this.groupBox_preview.Controls.Add(this.text_visit_pwd);
            this.groupBox_preview.Controls.Add(this.text_visit_count);
            this.groupBox_preview.Controls.Add(this.checkBox_limit_visit);
            this.groupBox_preview.Controls.Add(this.checkBox_visit_pwd);
            this.groupBox_preview.Controls.Add(this.checkBox_visit_count);
            this.groupBox_preview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox_preview.Location = new System.Drawing.Point(0, 0);
            this.groupBox_preview.Name = "groupBox_preview";
            this.groupBox_preview.Size = new System.Drawing.Size(402, 167);
            this.groupBox_preview.TabIndex = 0;
            this.groupBox_preview.TabStop = false;
            this.groupBox_preview.Text = "安全设置";
            // 
            // dtPicker_limit_visit
            // 
            this.dtPicker_limit_visit.CustomFormat = "   ";
            this.dtPicker_limit_visit.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtPicker_limit_visit.Location = new System.Drawing.Point(91, 77);
            this.dtPicker_limit_visit.Name = "dtPicker_limit_visit";
            this.dtPicker_limit_visit.Size = new System.Drawing.Size(200, 21);
            this.dtPicker_limit_visit.TabIndex = 7;
            this.dtPicker_limit_visit.ValueChanged += new System.EventHandler(this.dtPicker_limit_visit_ValueChanged);
            // 
            // text_visit_pwd
            // 
            this.text_visit_pwd.Location = new System.Drawing.Point(92, 50);
            this.text_visit_pwd.Name = "text_visit_pwd";
            this.text_visit_pwd.PasswordChar = '*';
            this.text_visit_pwd.Size = new System.Drawing.Size(199, 21);
            this.text_visit_pwd.TabIndex = 4;
            this.text_visit_pwd.TextChanged += new System.EventHandler(this.text_visit_pwd_TextChanged);
            // 
            // text_visit_count
            // 
            this.text_visit_count.Location = new System.Drawing.Point(91, 21);
            this.text_visit_count.Name = "text_visit_count";
            this.text_visit_count.Size = new System.Drawing.Size(200, 21);
            this.text_visit_count.TabIndex = 3;
            this.text_visit_count.TextChanged += new System.EventHandler(this.text_visit_count_TextChanged);
            // 
            // checkBox_limit_visit
            // 
            this.checkBox_limit_visit.AutoSize = true;
            this.checkBox_limit_visit.Location = new System.Drawing.Point(13, 79);
            this.checkBox_limit_visit.Name = "checkBox_limit_visit";
            this.checkBox_limit_visit.Size = new System.Drawing.Size(72, 16);
            this.checkBox_limit_visit.TabIndex = 2;
            this.checkBox_limit_visit.Text = "限时访问";
            this.checkBox_limit_visit.UseVisualStyleBackColor = true;
            // 
            // checkBox_visit_pwd
            // 
            this.checkBox_visit_pwd.AutoSize = true;
            this.checkBox_visit_pwd.Location = new System.Drawing.Point(13, 50);
            this.checkBox_visit_pwd.Name = "checkBox_visit_pwd";
            this.checkBox_visit_pwd.Size = new System.Drawing.Size(72, 16);
            this.checkBox_visit_pwd.TabIndex = 1;
            this.checkBox_visit_pwd.Text = "访问密码";
            this.checkBox_visit_pwd.UseVisualStyleBackColor = true;
            // 
            // checkBox_visit_count
            // 
            this.checkBox_visit_count.AutoSize = true;
            this.checkBox_visit_count.Location = new System.Drawing.Point(13, 21);
            this.checkBox_visit_count.Name = "checkBox_visit_count";
            this.checkBox_visit_count.Size = new System.Drawing.Size(72, 16);
            this.checkBox_visit_count.TabIndex = 0;
            this.checkBox_visit_count.Text = "访问次数";
            this.checkBox_visit_count.UseVisualStyleBackColor = true;
            // 
            // btn_complete
            // 
            this.btn_complete.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btn_complete.Location = new System.Drawing.Point(348, 380);
            this.btn_complete.Name = "btn_complete";
            this.btn_complete.Size = new System.Drawing.Size(75, 23);
            this.btn_complete.TabIndex = 6;
            this.btn_complete.Text = "完成";
            this.btn_complete.UseVisualStyleBackColor = true;
            this.btn_complete.Click += new System.EventHandler(this.btn_complete_Click);
            // 
            // btnPre
            // 
            this.btnPre.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btnPre.Location = new System.Drawing.Point(19, 380);
            this.btnPre.Name = "btnPre";
            this.btnPre.Size = new System.Drawing.Size(75, 23);
            this.btnPre.TabIndex = 9;
            this.btnPre.Text = "上一步";
            this.btnPre.UseVisualStyleBackColor = true;
            this.btnPre.Visible = false;
            this.btnPre.Click += new System.EventHandler(this.btnPre_Click);
            // 
            // groupBoxShare
            // 
            this.groupBoxShare.BackColor = System.Drawing.Color.Transparent;
            this.groupBoxShare.Controls.Add(this.labelClear);
            this.groupBoxShare.Controls.Add(this.label1);
            this.groupBoxShare.Controls.Add(this.btnAdd);
            this.groupBoxShare.Controls.Add(this.labelUser);
            this.groupBoxShare.Controls.Add(this.radioButtonSelectUser);
            this.groupBoxShare.Controls.Add(this.radioButtonAnyone);
            this.groupBoxShare.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.groupBoxShare.Location = new System.Drawing.Point(19, 117);
            this.groupBoxShare.Name = "groupBoxShare";
            this.groupBoxShare.Size = new System.Drawing.Size(402, 78);
            this.groupBoxShare.TabIndex = 10;
            this.groupBoxShare.TabStop = false;
            this.groupBoxShare.Text = "分享范围";
            // 
            // labelClear
            // 
            this.labelClear.AutoSize = true;
            this.labelClear.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelClear.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.labelClear.Location = new System.Drawing.Point(221, 23);
            this.labelClear.Name = "labelClear";
            this.labelClear.Size = new System.Drawing.Size(29, 12);
            this.labelClear.TabIndex = 7;
            this.labelClear.Text = "清空";
            this.labelClear.Click += new System.EventHandler(this.labelClear_Click);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Gray;
            this.label1.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.label1.Location = new System.Drawing.Point(216, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(1, 15);
            this.label1.TabIndex = 6;
            // 
            // btnAdd
            // 
            this.btnAdd.AutoSize = true;
            this.btnAdd.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnAdd.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.btnAdd.Location = new System.Drawing.Point(185, 23);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(29, 12);
            this.btnAdd.TabIndex = 5;
            this.btnAdd.Text = "添加";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // labelUser
            // 
            this.labelUser.AutoEllipsis = true;
            this.labelUser.ForeColor = System.Drawing.Color.Blue;
            this.labelUser.Location = new System.Drawing.Point(11, 40);
            this.labelUser.Name = "labelUser";
            this.labelUser.Size = new System.Drawing.Size(370, 35);
            this.labelUser.TabIndex = 4;
            this.labelUser.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // radioButtonSelectUser
            // 
            this.radioButtonSelectUser.AutoSize = true;
            this.radioButtonSelectUser.Location = new System.Drawing.Point(108, 21);
            this.radioButtonSelectUser.Name = "radioButtonSelectUser";
            this.radioButtonSelectUser.Size = new System.Drawing.Size(71, 16);
            this.radioButtonSelectUser.TabIndex = 1;
            this.radioButtonSelectUser.Text = "指定用户";
            this.radioButtonSelectUser.UseVisualStyleBackColor = true;
            // 
            // radioButtonAnyone
            // 
            this.radioButtonAnyone.AutoSize = true;
            this.radioButtonAnyone.Checked = true;
            this.radioButtonAnyone.Location = new System.Drawing.Point(7, 21);
            this.radioButtonAnyone.Name = "radioButtonAnyone";
            this.radioButtonAnyone.Size = new System.Drawing.Size(59, 16);
            this.radioButtonAnyone.TabIndex = 0;
            this.radioButtonAnyone.TabStop = true;
            this.radioButtonAnyone.Text = "任何人";
            this.radioButtonAnyone.UseVisualStyleBackColor = true;
            // 
            // ShareLinkDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(435, 411);
            this.Controls.Add(this.groupBoxShare);
            this.Controls.Add(this.btnPre);
            this.Controls.Add(this.btn_complete);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.groupBox1);
            this.Name = "ShareLinkDialog";
            this.Text = "分享链接";
            this.Load += new System.EventHandler(this.ShareLinkDialog_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.groupBox_upload.ResumeLayout(false);
            this.groupBox_upload.PerformLayout();
            this.groupBox_cooperation.ResumeLayout(false);
            this.groupBox_cooperation.PerformLayout();
            this.groupBox_download.ResumeLayout(false);
            this.groupBox_download.PerformLayout();
            this.groupBox_preview.ResumeLayout(false);
            this.groupBox_preview.PerformLayout();
            this.groupBoxShare.ResumeLayout(false);
            this.groupBoxShare.PerformLayout();
            this.ResumeLayout(false);

        }


        #endregion
    }

}
