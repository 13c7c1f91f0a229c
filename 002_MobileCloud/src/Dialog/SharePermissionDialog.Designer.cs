using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Data.SQLite;
using ControlExs;
using Newtonsoft.Json.Linq;

namespace MobileCloud.Dialog
{
    public partial class SharePermissionDialog : BasicDialog, IActionCallback, INetCallback, CreateDialogCallback, MobileCloud.Model.IDialogCallback
    {
        //文件的Id
        private String fileId;

        public String FileId
        {
            get { return fileId; }
            set { fileId = value; }
        }

        //xml文件的信息，修改的时候key share 使用的
        private NorsarelFileInfo shareInfo;

        private int ActionType;

        private bool isLoadShareUser;

        public SharePermissionDialog(String fileId)
            : base()
        {
            ActionType = 0;
            this.fileId = fileId;
            InitializeComponent();
            this.flowLayoutPanel.FlowObjectType = MobileCloud.Com.FlowObjectType.ShareItemData;
            this.Text = "权限修改";
            SetDbStyle();
            okbtn.Enabled = false;

        }

        public SharePermissionDialog(NorsarelFileInfo shareInfo)
            : base()
        {
            InitializeComponent();
            this.flowLayoutPanel.FlowObjectType = MobileCloud.Com.FlowObjectType.ShareItemData;
            SetDbStyle();
            ActionType = 1;
            this.Text = "权限修改";
            this.shareInfo = shareInfo;
            okbtn.Enabled = false;

        }

        private void SetDbStyle()
        { 
            var filed = this.GetType().GetProperty("DoubleBuffered", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            MobileCloud.Util.SetControlDoubleBuffered(this,filed);
        }

        private void InitData()
        {
            var shareUsers = shareInfo.GetJObjectofJson("fileSharePermissionViews");
            if (shareUsers != null && shareUsers is Newtonsoft.Json.Linq.JArray)
            {
                 var list = Newtonsoft.Json.JsonConvert.DeserializeObject<List<FileSharePermissionView>>(shareUsers.ToString());
                if (list != null && list.Count > 0)
                {
                    flowLayoutPanel.ClearData();
                    foreach (FileSharePermissionView item in list)
                    {
                        MobileCloud.CloudFile.ShareItemData model = new MobileCloud.CloudFile.ShareItemData(this, item.name);
                        model.FileSharePermissionView = item;
                        model.InitChecked();
                        flowLayoutPanel.Add(model, false);
                    }
                    flowLayoutPanel.UpdateView();
                    this.AllCheckStatus();
                }
            }

        }
        //刷新 全选 状态
        private void AllCheckStatus()
        {
            bool ischeck = true;
            bool isUpdown = true;
            bool isUpload = true;
            bool isDownload = true;
            bool isReadOnly = true;
            for (int i = 0; i < flowLayoutPanel.DataCount(); i++)
            {
                object o = flowLayoutPanel.Datalist[i];
                MobileCloud.CloudFile.ShareItemData ob = o as MobileCloud.CloudFile.ShareItemData;
                if (!ob.CheckBoxInfoChecked)
                {
                    ischeck = false;
                }
                if (!ob.CheckBoxUpdownloadChecked)
                {
                    isUpdown = false;
                }
                if (!ob.CheckBoxUploadChecked)
                {
                    isUpload = false;
                }
                if (!ob.CheckBoxDownloadChecked)
                {
                    isDownload = false;
                }
                if (!ob.CheckBoxReadChecked)
                {
                    isReadOnly = false;
                }
            }
            if (flowLayoutPanel.DataCount() > 0)
            {
                this.checkBoxAllUser.Checked = ischeck;
                this.checkUpdownLoad.Checked = isUpdown;
                this.checkUpload.Checked = isUpload;
                this.checkDownload.Checked = isDownload;
                this.checkRead.Checked = isReadOnly;
            }


        }
        //全选
        private void checkBoxAllUser_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < flowLayoutPanel.DataCount(); i++)
            {
                object o = flowLayoutPanel.Datalist[i];
                MobileCloud.CloudFile.ShareItemData ob = o as MobileCloud.CloudFile.ShareItemData;
                ob.CheckBoxInfoChecked = this.checkBoxAllUser.Checked;
            }
            this.flowLayoutPanel.SetFocus();
        }

        private void cancelbtn_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void checkBoxUpdownload_Checked(object sender, EventArgs e)
        {
            //选中上传下载，取消其他两个
            this.SetCheckState(checkUpdownLoad.Checked, false, false, false);

            //把主界面的上传下载选中
            for (int i = 0; i < flowLayoutPanel.DataCount(); i++)
            {
                object o = flowLayoutPanel.Datalist[i];
                MobileCloud.CloudFile.ShareItemData ob = o as MobileCloud.CloudFile.ShareItemData;
                ob.SetCheckState(checkUpdownLoad.Checked, false, false, false);
            }

            this.flowLayoutPanel.SetFocus();
        }

        private void checkBoxDownload_Checked(object sender, EventArgs e)
        {

            //选中 只下载 其他三个 下载全不选中
            this.SetCheckState(false, checkDownload.Checked, false, false);

            for (int i = 0; i < flowLayoutPanel.DataCount(); i++)
            {

                object o = flowLayoutPanel.Datalist[i];
                MobileCloud.CloudFile.ShareItemData ob = o as MobileCloud.CloudFile.ShareItemData;
                ob.SetCheckState(false, checkDownload.Checked, false, false);
            }
            this.flowLayoutPanel.SetFocus();
        }

        private void checkBoxUpload_Checked(object sender, EventArgs e)
        {

            //选中 只上传 其他三个 下载全不选中
            this.SetCheckState(false, false, checkUpload.Checked, false);

            for (int i = 0; i < flowLayoutPanel.DataCount(); i++)
            {

                object o = flowLayoutPanel.Datalist[i];
                MobileCloud.CloudFile.ShareItemData ob = o as MobileCloud.CloudFile.ShareItemData;
                ob.SetCheckState(false, false, checkUpload.Checked, false);

            }
            this.flowLayoutPanel.SetFocus();


        }

        private void checkBoxRead_Checked(object sender, EventArgs e)
        {

            //第五个 选中 只只读 其他三个 下载全不选中
            this.SetCheckState(false, false, false, checkRead.Checked);

            for (int i = 0; i < flowLayoutPanel.DataCount(); i++)
            {

                object o = flowLayoutPanel.Datalist[i];
                MobileCloud.CloudFile.ShareItemData ob = o as MobileCloud.CloudFile.ShareItemData;
                ob.SetCheckState(false, false, false, checkRead.Checked);
            }
            this.flowLayoutPanel.SetFocus();
        }

        /// <summary>
        /// 设置checkbok 状态
        /// </summary>
        /// <param name="updownload"></param>
        /// <param name="download"></param>
        /// <param name="upload"></param>
        /// <param name="readOnly"></param>
        public void SetCheckState(bool updownload, bool download, bool upload, bool readOnly)
        {
            this.checkUpdownLoad.Checked = updownload;
            this.checkDownload.Checked = download;
            this.checkUpload.Checked = upload;
            this.checkRead.Checked = readOnly;
        }

        #region IActionCallback 成员

        public void ActionCallback(int requestType, params object[] results)
        {
            switch (requestType)
            {
                //checkbuser 当前checkbox
                case 1:
                    //全选当前改变
                    //更新界面状态 ，选中主菜单状态

                    this.checkBoxAllUser.Checked = false;
                    return;
                case 2:
                    {
                        bool ischeck = true;
                        for (int i = 0; i < flowLayoutPanel.DataCount(); i++)
                        {
                            object o = flowLayoutPanel.Datalist[i];
                            MobileCloud.CloudFile.ShareItemData ob = o as MobileCloud.CloudFile.ShareItemData;
                            if (!ob.CheckBoxInfoChecked)
                            {
                                ischeck = false;
                                break;
                            }
                        }
                        if (ischeck)
                        {
                            this.checkBoxAllUser.Checked = true;
                        }
                        return;
                    }
                //上传下载
                case 3:
                    this.checkUpdownLoad.Checked = false;
                    return;
                case 4:
                    {
                        bool ischeck = true;
                        for (int i = 0; i < flowLayoutPanel.DataCount(); i++)
                        {
                            object o = flowLayoutPanel.Datalist[i];
                            MobileCloud.CloudFile.ShareItemData ob = o as MobileCloud.CloudFile.ShareItemData;
                            if (!ob.CheckBoxUpdownloadChecked)
                            {
                                ischeck = false;
                                break;
                            }
                        }


                        this.checkUpdownLoad.Checked = false;
                        this.checkDownload.Checked = false;
                        this.checkUpload.Checked = false;
                        this.checkRead.Checked = false;
                        //及联选中
                        if (ischeck)
                        {
                            this.checkUpdownLoad.Checked = true;
                        }

                        return;
                    }
                //下载
                case 5:
                    this.checkDownload.Checked = false;
                    return;
                case 6:
                    {
                        bool ischeck = true;
                        for (int i = 0; i < flowLayoutPanel.DataCount(); i++)
                        {
                            object o = flowLayoutPanel.Datalist[i];
                            MobileCloud.CloudFile.ShareItemData ob = o as MobileCloud.CloudFile.ShareItemData;
                            if (!ob.CheckBoxDownloadChecked)
                            {
                                ischeck = false;
                                break;
                            }
                        }


                        this.checkUpdownLoad.Checked = false;
                        this.checkDownload.Checked = false;
                        this.checkUpload.Checked = false;
                        this.checkRead.Checked = false;
                        if (ischeck)
                        {
                            this.checkDownload.Checked = true;
                        }
                        return;
                    }
                //上传
                case 9:
                    this.checkUpload.Checked = false;
                    return;
                case 10:
                    {
                        bool ischeck = true;
                        for (int i = 0; i < flowLayoutPanel.DataCount(); i++)
                        {
                            object o = flowLayoutPanel.Datalist[i];
                            MobileCloud.CloudFile.ShareItemData ob = o as MobileCloud.CloudFile.ShareItemData;
                            if (!ob.CheckBoxUploadChecked)
                            {
                                ischeck = false;
                                break;
                            }
                        }


                        this.checkUpdownLoad.Checked = false;
                        this.checkDownload.Checked = false;
                        this.checkUpload.Checked = false;
                        this.checkRead.Checked = false;
                        //及联选中
                        if (ischeck)
                        {
                            this.checkUpload.Checked = true;
                        }
                        return;
                    }
                //只读
                case 11:
                    this.checkRead.Checked = false;
                    return;
                case 12:
                    {
                        bool ischeck = true;
                        for (int i = 0; i < flowLayoutPanel.DataCount(); i++)
                        {
                            object o = flowLayoutPanel.Datalist[i];
                            MobileCloud.CloudFile.ShareItemData ob = o as MobileCloud.CloudFile.ShareItemData;
                            if (!ob.CheckBoxReadChecked)
                            {
                                ischeck = false;
                                break;
                            }
                        }

                        this.checkUpdownLoad.Checked = false;
                        this.checkDownload.Checked = false;
                        this.checkUpload.Checked = false;
                        this.checkRead.Checked = false;
                        if (ischeck)
                        {
                            this.checkRead.Checked = true;
                        }
                        return;
                    }

            }
        }

        #endregion

        private void LoadShareUser()
        {
            System.Threading.Thread.Sleep(500);
            if(ActionType==1)
            {
                Util.SyncBeginInvoke(this, new MethodInvoker(() =>
                {
                        //修改共享 要设置界面中的值 （载入菜单中显示允许修改矩阵中的 共享用户，中显示矩阵中的权限）
                        InitData();
                        isLoadShareUser = true;
                        SetOkbuttonEnabled();
                    
                    

                }));
                return;
            }
            isLoadShareUser = true;
            Util.SyncBeginInvoke(this, new MethodInvoker(SetOkbuttonEnabled));


        }
        private void SetOkbuttonEnabled()
        {
            if (this.isLoadShareUser)
            {
                this.okbtn.Enabled = true;
            }
        }

        private void btnRight_Click(object sender, EventArgs e)
        { }

        //判断是否选择了重复用户
        private bool IsContain(MobileCloud.com.DepartmetnTreeNode node)
        {

            foreach (Object o in flowLayoutPanel.AllDataList())
            {
                var item = o as MobileCloud.CloudFile.ShareItemData;
                if (item != null && node.id == item.FileSharePermissionView.targetId)
                {
                    return true;
                }
            }
            return false;
        }

        private bool IsContain(GroupManageEntity group)
        {

            foreach (Object o in flowLayoutPanel.AllDataList())
            {
                var item = o as MobileCloud.CloudFile.ShareItemData;
                if (item != null && group.Id == item.FileSharePermissionView.targetId)
                {
                    return true;
                }
            }
            return false;
        }

        //创建检查人员数据
        public MobileCloud.CloudFile.ShareItemData createShareItemDomain(string targetName, string targetId, string siteId, int type)
        {
            var itemdata = new MobileCloud.CloudFile.ShareItemData(this, targetName);
            itemdata.FileSharePermissionView.targetId = targetId;
            itemdata.FileSharePermissionView.type = type;
            itemdata.FileSharePermissionView.openBrowse = 0;
            itemdata.FileSharePermissionView.relationId = null;
            itemdata.FileSharePermissionView.siteId = siteId;
            return itemdata;
        }


        private void btnLeft_Click(object sender, EventArgs e)
        { }


        private void okbtn_Click(object sender, EventArgs e)
        {
            this.okbtn.Enabled = false; 
            System.Threading.Thread.Sleep(200);
            //根据数据 算出 值
            FileSharePermissionView[] list = new FileSharePermissionView[flowLayoutPanel.AllDataCount()];
            for (int i = 0; i < flowLayoutPanel.AllDataCount(); i++)
            {
                Object o = flowLayoutPanel.AllDataList()[i];
                MobileCloud.CloudFile.ShareItemData item = o as MobileCloud.CloudFile.ShareItemData;
                FileSharePermissionView view = item.FileSharePermissionView;
                String p = item.getPermission();
                view.permission = p;
                list[i] = view;
            }
            //数据序列化
            String item_string = Newtonsoft.Json.JsonConvert.SerializeObject(list);
            if (ActionType == 0)
            {
                createFileShare(fileId, item_string);
            }
            else if (ActionType == 1)
            {
                var obj = this.shareInfo.GetJObjectofJson("fileSharePermissionViews");

                //oldFileShares, fileShares  
                String relationId = this.shareInfo.GetStringValueOfJson("shareId");
                if (String.IsNullOrEmpty(relationId))
                {
                    relationId = this.shareInfo.Id;
                }
                String oldFileShares = this.shareInfo.GetStringValueOfJson("fileSharePermissionViews");
                string uri = Program.UI.BasicUrl + "/fileShare/addSharePersonGroup?" + Util.GetUserMustIds(Program.MainController.UserInfo);
                string _params = "fileId=" + System.Web.HttpUtility.UrlEncode(this.shareInfo.GetStringValueOfJson("fileId"), System.Text.Encoding.UTF8) + "&fileShares=" + System.Web.HttpUtility.UrlEncode(item_string, System.Text.Encoding.UTF8) + "&oldFileShares=" + System.Web.HttpUtility.UrlEncode(oldFileShares, System.Text.Encoding.UTF8) + "&shareId=" + System.Web.HttpUtility.UrlEncode(relationId, System.Text.Encoding.UTF8) + "&hasNumberGroup=false&sourcePath=" + System.Web.HttpUtility.UrlEncode(this.shareInfo.FileName, System.Text.Encoding.UTF8);

                NetRequestTask netmodifyShareTask = new NetRequestTask(1, this);
                netmodifyShareTask.Execute(uri, _params, true);

            }

            else
            {
                //对目录的权限理论上不能执行 到这里
                this.okbtn.Enabled = true; 
            }

        }
        //创建文件共享
        private void createFileShare(String fileId, String fileShares)
        {
            string uri = Program.UI.BasicUrl + "/fileShare/createFileShare?fileId=" + fileId + "&fileShares=" + System.Web.HttpUtility.UrlEncode(fileShares, System.Text.Encoding.UTF8) + Util.GetUserMustIds(Program.MainController.UserInfo);
            NetRequestTask netmodifyShareTask = new NetRequestTask(0, this);
            netmodifyShareTask.Execute(uri, true);
           
        }


        #region INetCallback 成

        public void NetCallback(int requestType, params object[] param)
        {
            this.okbtn.Enabled = true; 
            string json = param[0] as String;
            if (string.IsNullOrEmpty(json))
            { 
                return; 
            }

            JObject jsonObject = JObject.Parse(json);
            bool sucess = Convert.ToBoolean(Util.GetJsonValue(jsonObject.Children(), "success"));
            string msg = Util.GetJsonValue(jsonObject.Children(), "msg");
            if (!sucess)
            {
                Util.ShowMessageBox("操作失败：" + msg, MyMessageBoxIcon.Error, this);
                return;
            }
            else
            {
                if (sucess && requestType != 3)
                {
                    if (requestType == 2)
                    {
                        return;
                    }
                    DialogResult = DialogResult.OK;
                    this.Close();
                    if (DlgCallback != null)
                    {
                        DlgCallback.DialogCallback(DialogType, DialogResult.OK, GetTags());
                    }
                }
            }
        }
        public void NetProgress(long totalBytes, long currBytes, long speed, int progress) { }


        #endregion

        private void AddShareDialog_Shown(object sender, EventArgs e)
        {
            System.Threading.Thread t = new System.Threading.Thread(() =>
                {
                    LoadShareUser();
                });
            t.Start();
        }

        private void createGroupSkinLabel_Click(object sender, EventArgs e)
        {
        }

        public void ModifyGroupMember(String name)
        { }

        public void FirstOk(String name)
        {
            name = System.Web.HttpUtility.UrlEncode(name, System.Text.Encoding.UTF8);
            GroupAddMemberDlg memberfrm = new GroupAddMemberDlg(149, name, this);
            memberfrm.DlgCallback = this;
            memberfrm.DialogType = 9;
            memberfrm.SetTags(new object[] { name });
            memberfrm.TopMost = true;
            memberfrm.ShowOnScreenCenter(this);
        }

        private void AddShareDialog_Load(object sender, EventArgs e)
        { }
        public void DialogCallback(int dialogType, DialogResult dialogResult, params object[] results)
        {
            if (dialogType == 7 && dialogResult == DialogResult.OK)
            {
                this.FirstOk(results[0] as String);
            }
            else if (dialogType == 8)
            {
                return;
            }
            else if (dialogType == 9)
            { return; }
            else if (dialogType == 10)
            { }
        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.checkRead = new System.Windows.Forms.CheckBox();
            this.checkUpload = new System.Windows.Forms.CheckBox();
            this.checkDownload = new System.Windows.Forms.CheckBox();
            this.checkBoxAllUser = new System.Windows.Forms.CheckBox();
            this.labelUserInfo = new System.Windows.Forms.Label();
            this.checkUpdownLoad = new System.Windows.Forms.CheckBox();
            this.flowLayoutPanel = new MobileCloud.Com.NorsarelFlowObjectView();
            this.label2 = new System.Windows.Forms.Label();
            this.cancelbtn = new ControlExs.MyButton();
            this.okbtn = new ControlExs.MyButton();
            this.label3 = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.FromArgb(237, 245, 251);
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel, 0, 1);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(10, 65);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(420, 261);
            this.tableLayoutPanel1.TabIndex = 10;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tableLayoutPanel2.ColumnCount = 6;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 27.80652F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 21.84798F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 16.78184F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 16.78184F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 16.78184F));
            this.tableLayoutPanel2.Controls.Add(this.checkRead, 5, 0);
            this.tableLayoutPanel2.Controls.Add(this.checkUpload, 4, 0);
            this.tableLayoutPanel2.Controls.Add(this.checkDownload, 3, 0);
            this.tableLayoutPanel2.Controls.Add(this.checkBoxAllUser, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.labelUserInfo, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.checkUpdownLoad, 2, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(420, 40);
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // checkRead
            // 
            this.checkRead.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom;
            this.checkRead.AutoSize = true;
            this.checkRead.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.checkRead.Location = new System.Drawing.Point(355, 1);
            this.checkRead.Margin = new System.Windows.Forms.Padding(0);
            this.checkRead.Name = "checkRead";
            this.checkRead.Size = new System.Drawing.Size(60, 38);
            this.checkRead.TabIndex = 6;
            this.checkRead.Text = "仅浏览";
            this.checkRead.UseVisualStyleBackColor = true;
            this.checkRead.Click += new System.EventHandler(this.checkBoxRead_Checked);
            // 
            // checkUpload
            // 
            this.checkUpload.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom;
            this.checkUpload.AutoSize = true;
            this.checkUpload.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.checkUpload.Location = new System.Drawing.Point(288, 1);
            this.checkUpload.Margin = new System.Windows.Forms.Padding(0);
            this.checkUpload.Name = "checkUpload";
            this.checkUpload.Size = new System.Drawing.Size(60, 38);
            this.checkUpload.TabIndex = 5;
            this.checkUpload.Text = "仅上传";
            this.checkUpload.UseVisualStyleBackColor = true;
            this.checkUpload.Click += new System.EventHandler(this.checkBoxUpload_Checked);
            // 
            // checkDownload
            // 
            this.checkDownload.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom;
            this.checkDownload.AutoSize = true;
            this.checkDownload.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.checkDownload.Location = new System.Drawing.Point(223, 1);
            this.checkDownload.Margin = new System.Windows.Forms.Padding(0);
            this.checkDownload.Name = "checkDownload";
            this.checkDownload.Size = new System.Drawing.Size(60, 38);
            this.checkDownload.TabIndex = 3;
            this.checkDownload.Text = "仅下载";
            this.checkDownload.UseVisualStyleBackColor = true;
            this.checkDownload.Click += new System.EventHandler(this.checkBoxDownload_Checked);
            // 
            // checkBoxAllUser
            // 
            this.checkBoxAllUser.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom;
            this.checkBoxAllUser.AutoSize = true;
            this.checkBoxAllUser.Location = new System.Drawing.Point(6, 1);
            this.checkBoxAllUser.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxAllUser.Name = "checkBoxAllUser";
            this.checkBoxAllUser.Size = new System.Drawing.Size(15, 38);
            this.checkBoxAllUser.TabIndex = 0;
            this.checkBoxAllUser.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.checkBoxAllUser.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.checkBoxAllUser.UseVisualStyleBackColor = true;
            this.checkBoxAllUser.Click += new System.EventHandler(this.checkBoxAllUser_Click);
            // 
            // labelUserInfo
            // 
            this.labelUserInfo.AutoSize = true;
            this.labelUserInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelUserInfo.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelUserInfo.Location = new System.Drawing.Point(28, 1);
            this.labelUserInfo.Margin = new System.Windows.Forms.Padding(0);
            this.labelUserInfo.Name = "labelUserInfo";
            this.labelUserInfo.Size = new System.Drawing.Size(107, 38);
            this.labelUserInfo.TabIndex = 1;
            this.labelUserInfo.Text = "共享用户";
            this.labelUserInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // checkUpdownLoad
            // 
            this.checkUpdownLoad.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom;
            this.checkUpdownLoad.AutoSize = true;
            this.checkUpdownLoad.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.checkUpdownLoad.Location = new System.Drawing.Point(142, 1);
            this.checkUpdownLoad.Margin = new System.Windows.Forms.Padding(0);
            this.checkUpdownLoad.Name = "checkUpdownLoad";
            this.checkUpdownLoad.Size = new System.Drawing.Size(72, 38);
            this.checkUpdownLoad.TabIndex = 2;
            this.checkUpdownLoad.Text = "上传下载";
            this.checkUpdownLoad.UseVisualStyleBackColor = true;
            this.checkUpdownLoad.Click += new System.EventHandler(this.checkBoxUpdownload_Checked);
            // 
            // flowLayoutPanel
            // 
            this.flowLayoutPanel.AutoScroll = true;
            this.flowLayoutPanel.Callback = null;
            this.flowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel.DrawBorder = true;
            this.flowLayoutPanel.FlowObjectType = MobileCloud.Com.FlowObjectType.Unknow;
            this.flowLayoutPanel.Location = new System.Drawing.Point(0, 40);
            this.flowLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel.MatchSize = true;
            this.flowLayoutPanel.Name = "flowLayoutPanel";
            this.flowLayoutPanel.Padding = new System.Windows.Forms.Padding(1);
            this.flowLayoutPanel.PageSize = 100;
            this.flowLayoutPanel.Size = new System.Drawing.Size(420, 221);
            this.flowLayoutPanel.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.Location = new System.Drawing.Point(9, 33);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 9;
            this.label2.Text = "共享权限：";
            // 
            // cancelbtn
            // 
            this.cancelbtn.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.cancelbtn.Location = new System.Drawing.Point(355, 343);
            this.cancelbtn.Name = "cancelbtn";
            this.cancelbtn.Size = new System.Drawing.Size(75, 23);
            this.cancelbtn.TabIndex = 6;
            this.cancelbtn.Text = "取消";
            this.cancelbtn.UseVisualStyleBackColor = true;
            this.cancelbtn.Click += new System.EventHandler(this.cancelbtn_Click);
            // 
            // okbtn
            // 
            this.okbtn.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.okbtn.Location = new System.Drawing.Point(274, 343);
            this.okbtn.Name = "okbtn";
            this.okbtn.Size = new System.Drawing.Size(75, 23);
            this.okbtn.TabIndex = 5;
            this.okbtn.Text = "确定";
            this.okbtn.UseVisualStyleBackColor = true;
            this.okbtn.Click += new System.EventHandler(this.okbtn_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Location = new System.Drawing.Point(9, 49);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(245, 12);
            this.label3.TabIndex = 56;
            this.label3.Text = "*勾选/取消勾选配置项时均会对所有成员生效";
            // 
            // SharePermissionDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(71, 158, 211);
            this.ClientSize = new System.Drawing.Size(440, 373);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cancelbtn);
            this.Controls.Add(this.okbtn);
            this.Name = "SharePermissionDialog";
            this.Load += new System.EventHandler(this.AddShareDialog_Load);
            this.Shown += new System.EventHandler(this.AddShareDialog_Shown);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private ControlExs.MyButton cancelbtn;
        private ControlExs.MyButton okbtn;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.CheckBox checkBoxAllUser;
        private System.Windows.Forms.Label labelUserInfo;
        private System.Windows.Forms.CheckBox checkRead;
        private System.Windows.Forms.CheckBox checkUpload;
        private System.Windows.Forms.CheckBox checkDownload;
        private System.Windows.Forms.CheckBox checkUpdownLoad;
        private MobileCloud.Com.NorsarelFlowObjectView flowLayoutPanel;
        private System.Windows.Forms.Label label3;
    }
}
