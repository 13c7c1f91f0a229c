/*
 * Lets the user pick members and groups from a tree, gather them in a checked list, and then send
 * or share files to them through FFTShare web requests. Each constructor records which files,
 * action type or source index the dialog serves. The ">>" and "<<" buttons move selections into
 * and out of listView_select, while selectUserIds tracks the ids already listed so duplicates are
 * skipped. The checkAll box and the ItemChecked handler keep each other in step, and the uncheck
 * flag mutes the handler during changes made by code. okbtn_Click turns the list into comma-joined
 * user and group ids and picks an endpoint from actionType, index and the current workspace;
 * NetCallback reads the JSON reply, closes the dialog, notifies DlgCallback and may forward
 * fftRelationInfos to the IM form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MobileCloud.com;
using Newtonsoft.Json.Linq;
using System.IO;
using MobileCloud.FileTransfer;
using ControlExs;
using System.Reflection;

namespace MobileCloud.Dialog
{
    public partial class sendFtpFileDlg : BasicDialog, INetCallback, IActionCallback
    {
        /// <summary>
        /// Link settings written into every share or upload URL; replaced by the constructors that
        /// take an FTPInfo and partly overwritten by setData after the advanced dialog returns OK.
        /// </summary>
        public FTPInfo FtpInfo
        {
            get { return ftpInfo; }
            set { ftpInfo = value; }
        }

        /// <summary>
        /// Server file ids passed on as fileIds or outerLinkId; empty unless a constructor supplies
        /// them.
        /// </summary>
        private string fileIds = "";
        /// <summary>
        /// Source tab for the fallback path of okbtn_Click: 0 or 1 share existing server files, 2
        /// uploads local files; the default -1 matches neither, so nothing is sent on that path.
        /// </summary>
        private int index = -1;
        /// <summary>
        /// Chooses the request in okbtn_Click: 42 uploads one local file, 37 shares or adds users
        /// to a link, and any other value falls through to the index branches; 34 also enables the
        /// back button.
        /// </summary>
        private int actionType = -1;

        /// <summary>
        /// Only this constructor forwards the action type to the tree, and only here can btnPre
        /// become visible, when actiontype is 34.
        /// </summary>
        public sendFtpFileDlg(string fileIds, FTPInfo ftpInfo, int index,int actiontype)
        {
            InitializeComponent();
            SetDbStyle();
            // The tree reports single-user adds back through ActionCallback on this dialog.
            this.userTreeview.Callback = this;
            this.userTreeview.SetText("搜索:已有群组");

            this.userTreeview.ActionType = actiontype;
            this.ftpInfo = ftpInfo;
            this.fileIds = fileIds;
            this.index = index;
            this.actionType = actiontype;
            if (actionType == 34)
            {
                btnPre.Visible = true;
            }
        }

        /// <summary>
        /// Path of the local file that the actionType 42 branch hashes and uploads.
        /// </summary>
        private string fileName;
        private string fileSize;
        public sendFtpFileDlg(string fileName,string fileSize,int actionType)
        {
            InitializeComponent();
            SetDbStyle();
            this.userTreeview.Callback = this;
            this.userTreeview.SetText("搜索:已有群组");

            this.fileName = fileName;
            this.fileSize = fileSize;
            this.actionType = actionType;
        }

        /// <summary>
        /// flag lets the actionType 37 branch use createFFTForFileIds outside the MYRECEIVE_FILE
        /// workspace; upLoadFlag is negated and passed to ftpSetDialog.SetFtpType.
        /// </summary>
        private bool flag;
        private bool upLoadFlag ;
        private FileTransfer.FileTransferManage fileTransferManage = new FileTransfer.FileTransferManage();
        public sendFtpFileDlg(string fileIds,int actionType,bool flag,bool isUpload)
        {
            InitializeComponent();
            SetDbStyle();
            this.userTreeview.Callback = this;
            this.userTreeview.SetText("搜索:已有群组");
            this.fileIds = fileIds;
            this.actionType = actionType;
            this.flag = flag;
            upLoadFlag = isUpload;
        }
        /// <summary>
        /// With index 2 each path in fileNames is uploaded; actionType stays -1, so okbtn_Click
        /// reaches the index branches.
        /// </summary>
        public sendFtpFileDlg(List<string> fileNames, FTPInfo ftpInfo, int index)
        {
            InitializeComponent();
            SetDbStyle();
            this.userTreeview.Callback = this;
            this.userTreeview.SetText("搜索:已有群组");
            this.ftpInfo = ftpInfo;
            this.fileNames = fileNames;
            this.index = index;
        }

        /// <summary>
        /// DoubleBuffered is not public on the form, so it is fetched through reflection and
        /// handed, with the form, to Util.SetControlDoubleBuffered.
        /// </summary>
        private void SetDbStyle()
        {
            PropertyInfo pInfo = this.GetType().GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic);
            Util.SetControlDoubleBuffered(this, pInfo);
        }

        /// <summary>
        /// 增加到选择列表
        /// </summary>
        private void AddItem()
        {
            // Tab 0 of the tree lists users and other tabs list groups; both add their ids to
            // selectUserIds so a later add skips entries already shown.
            this.listView_select.SuspendLayout();
            if (this.userTreeview.TabControl.SelectedIndex == 0)
            {
                List<DepartmetnTreeNode> list = this.userTreeview.GetSelectUserList();
                List<ListViewItem> viewList = new List<ListViewItem>();

                foreach (DepartmetnTreeNode treeUserNode in list)
                {
                    if (!this.IsContain(treeUserNode))
                    {
                        ListViewItem item = new ListViewItem(treeUserNode.name);
                        item.Tag = treeUserNode;
                        this.selectUserIds.Add(treeUserNode.id);
                        viewList.Add(item);
                    }
                }
                // Users are gathered first and added with one AddRange; an empty selection adds
                // nothing.
                if (viewList.Count > 0)
                {
                    ListViewItem[] items = new ListViewItem[viewList.Count];
                    for (int i = 0; i < viewList.Count; i++)
                    {
                        items[i] = viewList[i];
                    }
                    listView_select.Items.AddRange(items);
                }
            }
            else
            {
                // Groups are added one at a time, with the same duplicate check by Id.
                List<GroupManageEntity> list = this.userTreeview.GetSelectGroupList();

                foreach (GroupManageEntity o in list)
                {
                    if (!this.IsContain(o))
                    {
                        ListViewItem item = new ListViewItem(o.Name);
                        item.Tag = o;
                        this.selectUserIds.Add(o.Id);
                        this.listView_select.Items.Add(item);
                    }
                }
            }

            this.listView_select.ResumeLayout();
        }

        /// <summary>
        /// 从选择列表中删掉
        /// </summary>
        private void RemoveItem()
        {
            // Walks from the end so RemoveAt(i) shifts only items already visited; walking forward
            // would skip the item after each removal.
            this.listView_select.BeginUpdate();
            for (int i = this.listView_select.Items.Count - 1; i >= 0; i--)
            {
                ListViewItem item = this.listView_select.Items[i];
                if (item.Checked)
                {
                    // Each removed id leaves selectUserIds, so the same user or group can be added
                    // again later.
                    if(item.Tag is DepartmetnTreeNode)
                    {
                        DepartmetnTreeNode treeNode = item.Tag as DepartmetnTreeNode;
                        selectUserIds.Remove(treeNode.id);
                    }
                    else
                    {
                        GroupManageEntity treeNode = item.Tag as GroupManageEntity;
                        selectUserIds.Remove(treeNode.Id);
                    }
                    listView_select.Items.RemoveAt(i);
                }
            }
            this.listView_select.EndUpdate();
            // Once the list is empty the select-all box is cleared and the id list reset, so it
            // cannot stay ticked over nothing.
            if (this.listView_select.Items.Count == 0)
            {
                this.checkAll.Checked = false;
                this.selectUserIds.Clear();
            }
        }

        /// <summary>
        /// Duplicate checks go by id only, and users and groups share the one selectUserIds list.
        /// </summary>
        private bool IsContain(DepartmetnTreeNode node)
        {
            return this.selectUserIds.Contains(node.id);
        }

        private bool IsContain(GroupManageEntity group)
        {
            return this.selectUserIds.Contains(group.Id);
        }

        /// <summary>
        /// Ids currently shown in listView_select, kept in step by AddItem, RemoveItem and
        /// ActionCallback.
        /// </summary>
        private List<string> selectUserIds = new List<string>();

        /// <summary>
        /// Default settings for callers that pass no FTPInfo; btn_set can fill it in before
        /// sending.
        /// </summary>
        FTPInfo ftpInfo=new FTPInfo();
        private void sendFtpFileDlg_Load(object sender, EventArgs e)
        {           
            // Loads the tree with argument 0; the advanced button shows only when the main window
            // is in the MYRECEIVE_FILE workspace.
            this.userTreeview.GetUserTreeData(0);
            if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.MYRECEIVE_FILE)
            {
                this.btn_set.Visible = true;
            }else{
                this.btn_set.Visible = false;
            }
        }


        /// <summary>
        /// Stays true until the user unticks a single item; while it is false, an unticking click
        /// on checkAll clears the items only if all of them are ticked, and then resets the flag.
        /// </summary>
        bool checkAllFlag = true;
        /// <summary>
        /// Wired to Click, so it runs only on user clicks, not when listView_select_ItemChecked
        /// sets checkAll.Checked, and Checked already holds the new state. uncheck is raised so the
        /// item changes made here do not feed back into the ItemChecked handler.
        /// </summary>
        private void checkAll_CheckedChanged(object sender, EventArgs e)
        {
            uncheck = true;
            if (this.checkAll.Checked)
            {
                foreach (ListViewItem item in this.listView_select.Items)
                {
                    item.Checked = this.checkAll.Checked;
                }
            }
            else
            {
                if (checkAllFlag)
                {
                    foreach (ListViewItem item in this.listView_select.Items)
                    {
                        item.Checked = this.checkAll.Checked;
                    }
                }
                else
                {
                    // Example: the user unticks one of three items and ticks it again, so checkAll
                    // is ticked with the flag false; clicking it counts 3 of 3 and unticks all.
                    // Had a fourth, unticked item been added meanwhile, 3 of 4 would leave the
                    // items as they are.
                    int count = 0;
                    foreach (ListViewItem item in this.listView_select.Items)
                    {
                        if (item.Checked)
                        {
                            count++;
                        }
                    }
                    if (count == this.listView_select.Items.Count)
                    {
                        foreach (ListViewItem item in this.listView_select.Items)
                        {
                            item.Checked = this.checkAll.Checked;
                        }
                    }
                    checkAllFlag = true;
                }
                
            }
            uncheck = false;
        }

        /// <summary>
        /// Closes with Cancel and sends nothing.
        /// </summary>
        private void cancelbtn_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
           
        }

        /// <summary>
        /// The back step acts only for actionType 34: the dialog closes with No, then DlgCallback
        /// receives No and the dialog's tags.
        /// </summary>
        private void btnPre_Click(object sender, EventArgs e)
        {
            if (this.actionType == 34)
            {
                this.DialogResult = System.Windows.Forms.DialogResult.No;
                this.Close();
                if (this.DlgCallback != null)
                {
                    this.DlgCallback.DialogCallback(this.DialogType, System.Windows.Forms.DialogResult.No, this.GetTags());
                }
            }
        }

        /// <summary>
        /// Raised while code changes items so listView_select_ItemChecked ignores the resulting
        /// events.
        /// </summary>
        bool uncheck = false;
        private void btnRight_Click(object sender, EventArgs e)
        {
            uncheck = true;
            this.AddItem();
            uncheck = false;
        }

        private void btnLeft_Click(object sender, EventArgs e)
        {
            uncheck = true;
            this.RemoveItem();
            uncheck = false;
        }

        private List<string> fileNames = new List<string>();

        private void okbtn_Click(object sender, EventArgs e)
        {
            // Tree users and groups of Type 0 go into userIds, other groups into groupIds.
            // Example: users u1 and u2 plus a Type 1 group g7 give "u1,u2," and "g7,", trimmed
            // below to "u1,u2" and "g7".
            string userIds = "";
            string groupIds = "";
            foreach (ListViewItem node in this.listView_select.Items)
            {
                DepartmetnTreeNode tag = node.Tag as DepartmetnTreeNode;
                if (tag != null)
                {
                    userIds += tag.id + ",";
                }
                else
                {
                    GroupManageEntity entity = node.Tag as GroupManageEntity;
                    if (entity != null)
                    {
                        if (entity.Type == 0)
                        {
                            userIds += entity.Id + ",";
                        }
                        else
                        {
                            groupIds += entity.Id + ",";
                        }
                    }
                }
            }
            if (userIds.EndsWith(","))
            {
                userIds = userIds.Substring(0, userIds.Length - 1);
            }
            if (groupIds.EndsWith(","))
            {
                groupIds = groupIds.Substring(0, groupIds.Length - 1);
            }
            // Nothing selected: warn and keep the dialog open.
            if (userIds == "" && groupIds == "")
            {
                Util.ShowMessageBox("请选择成员或者群组", MyMessageBoxIcon.WARING);
                return;
            }
            // Single local file upload: the file's MD5 hash goes into both hash and token, after
            // MachineId, and userIds is handed to Execute apart from the URL before Start runs the
            // task.
            if (actionType == 42)
            {
                FileInfo localFileInfo = new System.IO.FileInfo(fileName);
                string MD5Hash = Util.GetMD5HashFromFile(fileName);
                bool needReplace = true;
                bool needCreateVersion = true;
                UploadFileTask task = new UploadFileTask(TaskActionType.FILE_UPLOAD_COMMON, this, fileName, WorkSpaceEnum.NONE);
                // The file name is escaped with Uri.EscapeDataString and the upload password with
                // Util.UrlEncodeUTF8; groupIds travels as numberGroupIds.
                string url = Program.UI.BasicUrl + "/FFTShare/createFFTForUploadFile?ownerId=" + Program.MainController.UserInfo.UserId +Util.GetUserMustIds(Program.MainController.UserInfo)+ "&linkType="+ftpInfo.LinkType+"&fileName=" + Uri.EscapeDataString(localFileInfo.Name) + "&size=" + localFileInfo.Length + "&hash=" + MD5Hash + "&needReplace=" + needReplace + "&needCreateVersion=" + needCreateVersion + "&readDate=" + ftpInfo.Readdate + "&uploadPassWd=" + Util.UrlEncodeUTF8(ftpInfo.Uploadpawd) + "&readCount=" + ftpInfo.Readcount + "&uploadDate=" + ftpInfo.Uploaddate + "&numberGroupIds=" + groupIds + "&token=" + Program.MainController.MachineId + MD5Hash;
                task.Execute(url, userIds);
                task.Start();
            }
             else if (actionType == 37)
             {
                   // Request type 37 comes back to NetCallback. In TRANSFER_FFT the ids are added
                   // to an existing link with fileIds as outerLinkId; in MYRECEIVE_FILE, or when
                   // flag is set, a new link is created for fileIds; in any other workspace with
                   // flag false no request is made.
                   NetRequestTask task = new NetRequestTask(37, this, null);
                 if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.TRANSFER_FFT)
                 {
                 string url = Program.UI.BasicUrl + "/FFTShare/addFFTUserGroup" + Util.GetOnlyUserMustIds(Program.MainController.UserInfo);
                 string param = "&outerLinkId=" + fileIds + "&userIds=" + userIds + "&groupIds=" + groupIds;
                 task.Execute(url, param, true);
                 }
                 else if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.MYRECEIVE_FILE || flag)
                 {
                     string url = Program.UI.BasicUrl + "/FFTShare/createFFTForFileIds?ownerId=" + Program.MainController.UserInfo.UserId + "&readDate=" + ftpInfo.Readdate + "&uploadPassWd=" + Util.UrlEncodeUTF8(ftpInfo.Uploadpawd) + "&readCount=" + ftpInfo.Readcount + "&uploadDate=" + ftpInfo.Uploaddate + "&linkType=" + ftpInfo.LinkType + Util.GetUserMustIds(Program.MainController.UserInfo);
                     string param = "&fileIds=" + fileIds + "&userIds=" + userIds + "&groupIds=" + groupIds;
                     task.Execute(url, param, true);
                 }
             }
            else
            {
                // Request type 143 serves the index paths; index values other than 0, 1 and 2 send
                // nothing.
                NetRequestTask task = new NetRequestTask(143, this, null);
                if (index == 0 || index == 1)//共享文件，我传输的文件
                {
                    string url = Program.UI.BasicUrl + "/FFTShare/createFFTForFileIds?ownerId=" + Program.MainController.UserInfo.UserId + "&readDate=" + ftpInfo.Readdate + "&uploadPassWd=" + Util.UrlEncodeUTF8(ftpInfo.Uploadpawd) + "&readCount=" + ftpInfo.Readcount + "&uploadDate=" + ftpInfo.Uploaddate + "&linkType=" + ftpInfo.LinkType+Util.GetUserMustIds(Program.MainController.UserInfo);
                    string param = "&fileIds=" + fileIds + "&userIds=" + userIds + "&groupIds=" + groupIds;
                    task.Execute(url, param, true);
                }
                else if (index == 2)//PC本地文件分享
                {
                    // The dialog closes before the uploads begin; each file gets its own hash and
                    // UploadFileTask with this dialog as callback, and Close is called again after
                    // the branch, also when fileNames is empty.
                    if (fileNames.Count >= 1)
                    {
                        this.Close();
                        foreach (string localFile in fileNames)
                        {
                            System.IO.FileInfo fileInfo = new System.IO.FileInfo(localFile);
                            string MD5Hash = Util.GetMD5HashFromFile(localFile);
                            bool needReplace = true;
                            bool needCreateVersion = true;
                            FileTransfer.UploadFileTask task1 = new FileTransfer.UploadFileTask(TaskActionType.FILE_UPLOAD_COMMON, this, localFile, WorkSpaceEnum.NONE);
                            string url1 = Program.UI.BasicUrl + "/FFTShare/createFFTForUploadFile?ownerId=" + Program.MainController.UserInfo.UserId + Util.GetUserMustIds(Program.MainController.UserInfo) + "&linkType=" + ftpInfo.LinkType + "&fileName=" + Uri.EscapeDataString(fileInfo.Name) + "&size=" + fileInfo.Length + "&hash=" + MD5Hash + "&needReplace=" + needReplace + "&needCreateVersion=" + needCreateVersion + "&readDate=" + ftpInfo.Readdate + "&uploadPassWd=" + Util.UrlEncodeUTF8(ftpInfo.Uploadpawd) + "&readCount=" + ftpInfo.Readcount + "&uploadDate=" + ftpInfo.Uploaddate + "&numberGroupIds=" + groupIds + "&token=" + Program.MainController.MachineId + MD5Hash;
                            task1.Execute(url1, userIds);
                            task1.Start();
                        }
                    }
                    Close();
                }
            }
        }


        public void NetCallback(int requestType, params object[] param)
        {
            // A null or empty reply is ignored and the dialog stays as it is.
            string content = param[0] as string;
            if (string.IsNullOrEmpty(content))
            {
                return;
            }
            JObject json = JObject.Parse(content);
            bool success = Convert.ToBoolean(Util.GetJsonValue(json.Children(), "success"));
            string msg = Util.GetJsonValue(json.Children(), "msg");
            // A reply whose success is false shows msg and closes the dialog, whatever the request
            // type.
            if (!success)
            {
                Util.ShowMessageBox("操作失败：" + msg, MyMessageBoxIcon.WARING);
                this.Close();
                return;
            }
            // Share and upload replies set the result to OK; uploads also show a success message
            // and switch to the MYRECEIVE_FILE workspace. The dialog closes before DlgCallback is
            // told OK.
            if (requestType == 143 || requestType == 37 || requestType == TaskActionType.FILE_UPLOAD_COMMON)
            {
                if (success)
                {
                    this.DialogResult = DialogResult.OK;
                    if (requestType == TaskActionType.FILE_UPLOAD_COMMON)
                    {
                        Util.ShowMessageBox("文件发送成功", MyMessageBoxIcon.SUCCEED);
                        Program.MainController.CurrentWorkspace = WorkSpaceEnum.MYRECEIVE_FILE;
                    }
                    this.Close();
                    if (this.DlgCallback != null)
                    {
                        this.DlgCallback.DialogCallback(this.DialogType, System.Windows.Forms.DialogResult.OK, this.GetTags());
                    }
                    // When VERSION_FLAG is non-zero, the fftRelationInfos array under data goes to
                    // the IM form callback together with ftpInfo; without that array nothing is
                    // forwarded.
                    if (Program.VERSION_FLAG != 0)
                    {
                        JToken data_json = json["data"];
                        if (data_json != null)
                        {
                            string data = data_json.ToString();
                            JObject data_content = JObject.Parse(data);
                            JToken fftJson = data_content["fftRelationInfos"];
                            if (fftJson != null && fftJson is JArray)
                            {
                                Program.IMFormCallback.ActionCallback(GroupChatActionType.CREATE_FFT_LINK_SHARE, fftJson.ToString(), ftpInfo);//文件发送成功后调用接口发生消息
                            }
                        }
                    }
                }
                 
            }
            else if (requestType == 1)
            {
                // Request type 1 reports OK without closing the dialog and, in the FFT_FILECREATE
                // workspace, switches to TRANSFER_FFT.
                if (success)
                {
                    this.DialogResult = DialogResult.OK;
                    if (this.DlgCallback != null)
                    {
                        this.DlgCallback.DialogCallback(this.DialogType, System.Windows.Forms.DialogResult.OK, this.GetTags());
                    }
                    //因文件分享而发送消息
                    if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.FFT_FILECREATE)
                    {
                        Program.MainController.CurrentWorkspace = WorkSpaceEnum.TRANSFER_FFT;
                        if (Program.VERSION_FLAG != 0)
                        {
                            // Here data may be the array itself, forwarded as is, or an object
                            // holding fftRelationInfos.
                            JToken data_json = json["data"];
                            if (data_json != null)
                            {
                                if (data_json is JArray)
                                {
                                    Program.IMFormCallback.ActionCallback(GroupChatActionType.CREATE_FFT_LINK_SHARE, data_json.ToString(), ftpInfo);//文件发送成功后调用接口发生消息
                                    return;
                                }
                                string data = data_json.ToString();
                                JObject data_content = JObject.Parse(data);
                                JToken fftJson = data_content["fftRelationInfos"];
                                if (fftJson != null && fftJson is JArray)
                                {
                                    Program.IMFormCallback.ActionCallback(GroupChatActionType.CREATE_FFT_LINK_SHARE, fftJson.ToString(), ftpInfo);//文件发送成功后调用接口发生消息
                                }
                            }
                        }
                    }

                }
               
            }
        }

        /// <summary>
        /// Opens the link settings dialog with the negation of upLoadFlag as its type; only an OK
        /// result copies the settings.
        /// </summary>
        private void btn_set_Click(object sender, EventArgs e)
        {
            ftpSetDialog newGourpDlg = new ftpSetDialog(true);
            newGourpDlg.SetFtpType(!this.upLoadFlag);
            if (newGourpDlg.ShowDialog() == DialogResult.OK)
            {
               setData(newGourpDlg);
            }
        }
        /// <summary>
        /// Copies the five settings into ftpInfo, which okbtn_Click then writes into the request
        /// URLs.
        /// </summary>
        private void setData(ftpSetDialog dialog)
        {
            ftpInfo.Readcount = dialog.Readcount;
            ftpInfo.Readdate = dialog.Readdate;
            ftpInfo.Uploadpawd = dialog.Uploadpawd;
            ftpInfo.Uploaddate = dialog.Uploaddate;
            ftpInfo.LinkType = dialog.LinkType;
        }

        #region IActionCallback 成员

        public void ActionCallback(int requestType, params object[] results)
        {
            // Adds one user sent from the tree, skipping an id already in selectUserIds.
            if (requestType == UserTreeview.ADD_TO_SELECT)
            {
                DepartmetnTreeNode treeUserNode = results[0] as DepartmetnTreeNode;
                if (!this.IsContain(treeUserNode))
                {
                    ListViewItem listViewItem = new ListViewItem(treeUserNode.name);
                    listViewItem.Tag = treeUserNode;
                    this.selectUserIds.Add(treeUserNode.id);
                    this.listView_select.Items.Add(listViewItem);
                }
            }
        }

        #endregion

        /// <summary>
        /// For user clicks only: ticking the last unticked item ticks checkAll, and unticking any
        /// item unticks checkAll and clears checkAllFlag. Setting checkAll.Checked here does not
        /// raise its Click handler.
        /// </summary>
        private void listView_select_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            
            if (uncheck)
            {
                return;
            }
            int count = 0;
            if (e.Item.Checked)
            {
                foreach (ListViewItem listViewItem in this.listView_select.Items)
                {
                    if (listViewItem.Checked)
                    {
                        count++;
                    }
                }
                if (this.listView_select.Items.Count == count)
                {
                    this.checkAll.Checked = true;
                }
                this.listView_select.Update();
            }
            else
            {
                this.checkAllFlag = false;
                this.checkAll.Checked = e.Item.Checked;
            }
        }
    }
}
