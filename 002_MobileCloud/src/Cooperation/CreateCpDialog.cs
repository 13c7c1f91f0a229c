/*
 * Runs one form in three modes picked by createType: 0 creates a cooperation, 1 creates a child
 * cooperation from a parent's documents, and 2 edits an existing cooperation. The user pickers
 * fill the editor and reader lists and the integrator field, and files come from cloud import, a
 * local upload, or the parent's file list. Create and update turn these fields into a query URL
 * sent by a NetRequestTask. NetCallback then handles each reply by its request code: 237 and 246
 * close the form, 1 and 268 append an uploaded file, and 238 clears the file list. The field lists
 * are shared by the pickers, the request builders and the callback, so each must stay a non-null
 * list.
 */
using System.Windows.Forms;
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using GalroFen.Dialog;
using MobileCloud.FileTransfer;
using MobileCloud.com;
using ControlExs;


namespace MobileCloud.Cooperation
{
    /// <summary>
    /// Implements INetCallback so that the NetRequestTask and UploadFileTask objects created here
    /// report back through NetCallback, each carrying the request code it was built with.
    /// </summary>
    public class CreateCpDialog : BasicDialog, INetCallback
    {
        /// <summary>
        /// Mode 1 hides cloud import and turns the upload button into a picker over the parent's
        /// documents. Mode 2 with a non-null parent shows the current editors, readers and files in
        /// grey labels. In mode 0, or in mode 2 with a null parent, the designer layout is kept
        /// unchanged.
        /// </summary>
        public CreateCpDialog(int createType, CooperationView parentCpData)
        {
            InitializeComponent();
            this.createType = createType;
            this.parentCpData = parentCpData;
            if (createType == 1)
            { 
                this.Text = "创建子协作";
                cloudImport.Visible = false;
                upload.Text = "上级协作文档";
            }
            else if (createType == 2 && parentCpData != null)
            {
                labelOld1.Visible = true;
                labelOld2.Visible = true;
                labelOld3.Visible = true;
                this.Text = "修改协作";
                btnCreate.Text = "修改";
                textName.Text = parentCpData.name;
                textDescription.Text = parentCpData.description;
                string names = "";
                // Each name is followed by a comma, and the joined text goes through
                // Util.SubString, as with every list built in this dialog.
                foreach (UserView userView in parentCpData.editors)
                {
                    names += userView.userName + ",";
                }
                labelOldCooperater.Text = Util.SubString(names);
                names = "";
                foreach (UserView userView in parentCpData.readers)
                {
                    names += userView.userName + ",";
                }
                labelOldReader.Text = Util.SubString(names);
                // The integrator field is disabled and its add/remove buttons are hidden, so in
                // edit mode the integrator cannot change; UpdateCooperationInfo sends the parent's
                // integrator id instead.
                textIntegrationer.Text = parentCpData.integeration.userName;
                textIntegrationer.Enabled = false;
                btnDelete3.Visible = false;
                btnAdd3.Visible = false;
                names = "";
                foreach (NorsarelFileInfo file in parentCpData.files)
                {
                    names += file.FileName + ",";
                }
                labelOldFileNames.Text = Util.SubString(names);
            }
        }

        //选择
        private void btnAdd1_Click(object sender, EventArgs e)
        {
            SelectUserDialog dialog = new SelectUserDialog();
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // Replaces the whole editor list with the new selection rather than appending to
                // it, so reopening the picker discards earlier choices.
                cooperaterUserList = dialog.GetSelectUserInfo();
                string temp = "";
                foreach (DepartmetnTreeNode temp1 in cooperaterUserList)
                {
                    temp += temp1.name + ",";
                }
                textCooperater.Text = Util.SubString(temp);
            }
        }

        //选择
        private void btnAdd2_Click(object sender, EventArgs e)
        {
            SelectUserDialog dialog = new SelectUserDialog();
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                readerUserList = dialog.GetSelectUserInfo();
                string temp = "";
                foreach (DepartmetnTreeNode temp1 in readerUserList)
                {
                    temp += temp1.name + ",";
                }
                textReader.Text = Util.SubString(temp);
            }
        }

        //选择
        private void btnAdd3_Click(object sender, EventArgs e)
        {
            SelectUserDialog dialog = new SelectUserDialog();
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                List<DepartmetnTreeNode> list1 = dialog.GetSelectUserInfo();
                // A selection of more than one person is rejected with a message, and the
                // previously chosen integrator is kept.
                if (list1.Count > 1)
                {
                    Util.ShowMessageBox("只能选择一个整合者。", MyMessageBoxIcon.Error, this);
                    return;
                }
                // This node is what CreateCooperation checks for null and whose id it sends as the
                // integrator.
                integrationerUser = list1[0];
                textIntegrationer.Text = integrationerUser.name;
            }
        }

        //选择
        void cloudImport_Click(object sender, EventArgs e)
        {
            SelectFilesDialog dialog = new SelectFilesDialog();
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // Replaces fileInfoList entirely, including any entries added by a local upload,
                // and then redisplays the names.
                fileInfoList = dialog.GetSelectFiles();
                string temp = "";
                foreach (NorsarelFileInfo fileInfo in fileInfoList)
                {
                    temp += fileInfo.FileName + ",";
                }
                textFileNames.Text = Util.SubString(temp);
            }
        }

        /// <summary>
        /// Called by OpenFileDialogThread after its file dialog closes. An empty FileName, as after
        /// a cancel, does nothing. The file is not added to fileInfoList here; the upload task is
        /// built with code 1 and this dialog as callback, and NetCallback appends the file when
        /// that reply arrives.
        /// </summary>
        void OpenFileDialogThreadHandle(object sender, Object dialog)
        {
            WorkSpaceEnum workSpace = Program.MainController.CurrentWorkspace;
            string fileName = null;
            System.Windows.Forms.OpenFileDialog OpenFileDialog = dialog as System.Windows.Forms.OpenFileDialog;

            fileName = OpenFileDialog.FileName;
            if (!string.IsNullOrEmpty(fileName))
            {
                UploadFileTask task = new UploadFileTask(1, this, fileName, workSpace);
                task.Execute(Program.MainController.UserInfo.UserId, "", "2", "","","");
                Program.MainController.FileTransferManage.AddUploadTask(task, true, true, false);
                Program.MainController.FileTransferManage.ShowView();
            }
        }

        void upload_Click(object sender, EventArgs e)
        {
            // Modes 0 and 2 pick a local file through OpenFileDialogThread on the main form, while
            // mode 1 picks from the parent cooperation's files.
            if(createType==0||createType==2)
            {
                OpenFileDialogThread thread = new OpenFileDialogThread(Program.UI.MainForm);
                thread.handle += new OpenFileDialogThread.OpenFileDialogThreadHandle(OpenFileDialogThreadHandle);
                thread.Show();
            }else if(createType==1)
            {
                ParentCpFileListDlg dialog = new ParentCpFileListDlg(parentCpData);
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // As in cloud import, the chosen parent files replace the whole list.
                    fileInfoList = dialog.GetSelectFiles();
                    string temp = "";
                    foreach (NorsarelFileInfo fileInfo in fileInfoList)
                    {
                        temp += fileInfo.FileName + ",";
                    }
                    textFileNames.Text = Util.SubString(temp);
                }
            }
        }

        private void clearSelected_Click(object sender, EventArgs e)
        {
            DeleteCpFile();
        }

        //清除已选文件，并删除本地上传的文件
        private void DeleteCpFile()
        {
            // Only entries whose Id begins with "upload" are sent for deletion on the server. For
            // example, ids "upload1", "abc", "upload2" give "upload1,upload2," before
            // Util.SubString. With no such entry the list is cleared locally and no request is
            // sent.
            string idString = "";
            foreach (NorsarelFileInfo fileInfo in fileInfoList)
            {
                if(fileInfo.Id.StartsWith("upload"))
                {
                    idString += fileInfo.Id + ",";
                }
            }
            idString = Util.SubString(idString);
            if(string.IsNullOrEmpty(idString))
            {
                fileInfoList.Clear();
                textFileNames.Text = "";
                return;
            }
            string url = Program.UI.BasicUrl;
            // Appends whatever Util.GetUserMustIds returns for the current user, as every request
            // built in this dialog does.
            url += "/cooperation/deleteByFlash?fileIds=" + idString + Util.GetUserMustIds(Program.MainController.UserInfo);
            // Code 238 routes the reply to NetCallback, which clears the list only after the
            // server reports success.
            NetRequestTask task = new NetRequestTask(238, this, null);
            task.Execute(url, false);
        }

        //创建
        private void btnCreate_Click(object sender, EventArgs e)
        {
            // Modes 0 and 1 share CreateCooperation and differ only in where their files come
            // from.
            if(createType==0||createType==1)
                CreateCooperation();
            else if(createType==2)
                UpdateCooperationInfo();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // The deletion request is sent first, and the form closes without waiting for its
            // reply.
            DeleteCpFile();
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void btnDelete1_Click(object sender, EventArgs e)
        {
            textCooperater.Text = "";
            // A new empty list is used rather than null, so the loops in CreateCooperation and
            // UpdateCooperationInfo still iterate over an empty list.
            cooperaterUserList = new List<DepartmetnTreeNode>();
        }

        private void btnDelete2_Click(object sender, EventArgs e)
        {
            textReader.Text = "";
            readerUserList = new List<DepartmetnTreeNode>();
        }

        private void btnDelete3_Click(object sender, EventArgs e)
        {
            textIntegrationer.Text = "";
            // Null here makes CreateCooperation refuse to send until an integrator is chosen
            // again.
            integrationerUser = null;
        }

        /// <summary>
        /// Requires an integrator, then joins editor ids, reader ids, file ids and file names with
        /// commas. For example, editors with ids 5 and 9 give "5,9," before Util.SubString. Only
        /// the description, name and file names are passed through Uri.EscapeDataString, and the
        /// ids are appended as they are.
        /// </summary>
        public void CreateCooperation()
        {
            if (integrationerUser == null)
            {
                Util.ShowMessageBox("请选择整合者", MyMessageBoxIcon.Error, this);
                return;
            }

            string editorIds = "";
            foreach (DepartmetnTreeNode userView in cooperaterUserList)
            {
                editorIds += userView.id + ",";
            }
            editorIds = Util.SubString(editorIds);
            string readerIds = "";
            foreach (DepartmetnTreeNode userView in readerUserList)
            {
                readerIds += userView.id + ",";
            }
            readerIds = Util.SubString(readerIds);
            string fileIds = "";
            string fileNames = "";
            foreach (NorsarelFileInfo userView in this.fileInfoList)
            {
                fileIds += userView.Id + ",";
                fileNames += userView.FileName + ",";
            }
            fileIds = Util.SubString(fileIds);
            fileNames = Util.SubString(fileNames);

            string url = Program.UI.BasicUrl;
            url += "/cooperation/create?creator=" + Program.MainController.UserInfo.UserId +
            "&describe=" + Uri.EscapeDataString(textDescription.Text) + "&integeration=" + integrationerUser.id +
            "&name=" + Uri.EscapeDataString(textName.Text) + "&editors=" + editorIds + "&reads=" + readerIds + "&files=" + fileIds
            + "&editorFileNames=" + Uri.EscapeDataString(fileNames) + Util.GetUserMustIds(Program.MainController.UserInfo);
            // NetCallback matches code 237 and closes the form with OK on success.
            NetRequestTask task = new NetRequestTask(237, this, null);
            task.Execute(url, true);
        }

        /// <summary>
        /// Merges newly picked editors, readers and files with the cooperation's existing ones, so
        /// each request carries the full lists. The creator and integrator come from parentCpData,
        /// not from the form, so this method needs a non-null parent.
        /// </summary>
        public void UpdateCooperationInfo()
        {
            string editorIds = "";
            foreach (DepartmetnTreeNode userView in cooperaterUserList)
            {
                editorIds += userView.id + ",";
            }
            foreach (UserView userView in parentCpData.editors)
            {
                editorIds += userView.userId + ",";
            }
            editorIds = Util.SubString(editorIds);
            string readerIds = "";
            foreach (DepartmetnTreeNode userView in readerUserList)
            {
                readerIds += userView.id + ",";
            }
            foreach (UserView userView in parentCpData.readers)
            {
                readerIds += userView.userId + ",";
            }
            readerIds = Util.SubString(readerIds);
            string fileIds = "";
            string fileNames = "";
            foreach (NorsarelFileInfo userView in this.fileInfoList)
            {
                fileIds += userView.Id + ",";
                fileNames += userView.FileName + ",";
            }
            foreach (NorsarelFileInfo userView in this.parentCpData.files)
            {
                fileIds += userView.Id + ",";
                fileNames += userView.FileName + ",";
            }
            fileIds = Util.SubString(fileIds);
            fileNames = Util.SubString(fileNames);

            string url = Program.UI.BasicUrl;
            url += "/cooperation/updateCooperationInfo?creator=" + parentCpData.creator.userId +
            "&describe=" + Uri.EscapeDataString(textDescription.Text) + "&integeration=" + parentCpData.integeration.userId +
            "&name=" + Uri.EscapeDataString(textName.Text) + "&editors=" + editorIds + "&reads=" + readerIds + "&files=" + fileIds
            + "&editorFileNames=" + Uri.EscapeDataString(fileNames) + "&coopId=" + parentCpData.id + Util.GetUserMustIds(Program.MainController.UserInfo);
            // Code 246 is handled in NetCallback the same way as 237.
            NetRequestTask task = new NetRequestTask(246, this, null);
            task.Execute(url, true);
        }

        /// <summary>
        /// param[0] must be the JSON reply text. Its "success" and "msg" values are read first, and
        /// a false success shows the message and returns, whatever the request code. Any exception,
        /// such as unparsable text, is caught and ignored with no message shown.
        /// </summary>
        public void NetCallback(int requestType, params object[] param)
        {
            try
            {
                string resultJson = param[0] as string;
                JObject alls = JObject.Parse(resultJson);
                bool flag = Convert.ToBoolean(Util.GetJsonValue(alls.Children(), "success"));
                string error = Util.GetJsonValue(alls.Children(), "msg");
                if (!flag)
                {
                    Util.ShowMessageBox("操作失败：" + error, MyMessageBoxIcon.Error, this);
                    return;
                }
                if (requestType == 237 || requestType == 246)
                {
                    if (flag)
                    {
                        this.DialogResult = DialogResult.OK;
                        this.Close();
                    }
                    else
                    {
                        Util.ShowMessageBox("创建失败", MyMessageBoxIcon.Error, this);
                    }
                } 
                else if (requestType == 1 || requestType == 268)
                {
                    // An upload reply must carry "data" as a JSON object with id, ownerType and
                    // fileName. The new entry is appended, and the whole list is rendered again.
                    // For example, an existing "a.doc" plus an uploaded "b.pdf" gives
                    // "a.doc,b.pdf," before Util.SubString.
                    JToken token = alls["data"];
                    if (token != null && token is JObject)
                    {
                        NorsarelFileInfo fileInfo = new NorsarelFileInfo();
                        fileInfo.Id = Util.objToString(token["id"]);
                        fileInfo.OwnerType = Util.objToString(token["ownerType"]);
                        fileInfo.FileName = Util.objToString(token["fileName"]);
                        fileInfoList.Add(fileInfo);
                        string temp = "";
                        foreach (NorsarelFileInfo fileInfo1 in fileInfoList)
                        {
                            temp += fileInfo1.FileName + ",";
                        }
                        textFileNames.Text = Util.SubString(temp);
                    }
                }
                else if (requestType == 238)
                {
                    // After a successful deleteByFlash, the whole list is cleared, including
                    // entries that were not uploads, which matches the local-only branch of
                    // DeleteCpFile.
                    fileInfoList.Clear();
                    textFileNames.Text = "";
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 0 means create, 1 child create and 2 edit. It is set once in the constructor and read by
        /// upload_Click and btnCreate_Click.
        /// </summary>
        int createType;
        /// <summary>
        /// Null until chosen through btnAdd3, and checked by CreateCooperation before anything is
        /// sent.
        /// </summary>
        private DepartmetnTreeNode integrationerUser;
        /// <summary>
        /// The parent in mode 1 and the cooperation being edited in mode 2. It may be null in mode
        /// 0.
        /// </summary>
        private CooperationView parentCpData;
        /// <summary>
        /// Starts empty, and its entries are DepartmetnTreeNode objects whose id goes into the
        /// reads parameter.
        /// </summary>
        private System.Collections.Generic.List<MobileCloud.com.DepartmetnTreeNode> readerUserList = new System.Collections.Generic.List<MobileCloud.com.DepartmetnTreeNode>();
        private System.Collections.Generic.List<MobileCloud.com.DepartmetnTreeNode> cooperaterUserList = new System.Collections.Generic.List<MobileCloud.com.DepartmetnTreeNode>();
        /// <summary>
        /// Shared by the pickers, the upload callback and DeleteCpFile. Pickers replace it and
        /// upload replies append to it.
        /// </summary>
        private System.Collections.Generic.List<NorsarelFileInfo> fileInfoList = new System.Collections.Generic.List<NorsarelFileInfo>();

        #region 自动生成
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only on an explicit dispose, before the base form
            // releases its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreateCpDialog));
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.textName = new System.Windows.Forms.TextBox();
            this.textDescription = new System.Windows.Forms.RichTextBox();
            this.textCooperater = new System.Windows.Forms.TextBox();
            this.textReader = new System.Windows.Forms.TextBox();
            this.textIntegrationer = new System.Windows.Forms.TextBox();
            this.textFileNames = new System.Windows.Forms.TextBox();
            this.btnCancel = new ControlExs.MyButton();
            this.btnAdd1 = new ControlExs.MyButton();
            this.btnAdd2 = new ControlExs.MyButton();
            this.btnAdd3 = new ControlExs.MyButton();
            this.cloudImport = new ControlExs.MyButton();
            this.upload = new ControlExs.MyButton();
            this.clearSelected = new ControlExs.MyButton();
            this.btnCreate = new ControlExs.MyButton();
            this.btnDelete1 = new System.Windows.Forms.Label();
            this.btnDelete2 = new System.Windows.Forms.Label();
            this.btnDelete3 = new System.Windows.Forms.Label();
            this.labelOldCooperater = new System.Windows.Forms.Label();
            this.labelOldReader = new System.Windows.Forms.Label();
            this.labelOldFileNames = new System.Windows.Forms.Label();
            this.labelOld1 = new System.Windows.Forms.Label();
            this.labelOld2 = new System.Windows.Forms.Label();
            this.labelOld3 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.BackColor = System.Drawing.Color.Transparent;
            this.label8.Location = new System.Drawing.Point(20, 290);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(53, 12);
            this.label8.TabIndex = 25;
            this.label8.Text = "协作文档";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.Location = new System.Drawing.Point(20, 79);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(53, 12);
            this.label7.TabIndex = 24;
            this.label7.Text = "协作说明";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Location = new System.Drawing.Point(20, 246);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(41, 12);
            this.label6.TabIndex = 23;
            this.label6.Text = "整合者";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Location = new System.Drawing.Point(20, 203);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(41, 12);
            this.label5.TabIndex = 22;
            this.label5.Text = "传阅者";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Location = new System.Drawing.Point(20, 159);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(41, 12);
            this.label4.TabIndex = 21;
            this.label4.Text = "协作者";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(20, 41);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 18;
            this.label1.Text = "协作群名称";
            // 
            // textName
            // 
            this.textName.Location = new System.Drawing.Point(91, 38);
            this.textName.Name = "textName";
            this.textName.Size = new System.Drawing.Size(259, 21);
            this.textName.TabIndex = 26;
            // 
            // textDescription
            // 
            this.textDescription.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textDescription.Location = new System.Drawing.Point(91, 74);
            this.textDescription.Name = "textDescription";
            this.textDescription.Size = new System.Drawing.Size(259, 72);
            this.textDescription.TabIndex = 27;
            this.textDescription.Text = "";
            // 
            // textCooperater
            // 
            this.textCooperater.Location = new System.Drawing.Point(91, 156);
            this.textCooperater.Name = "textCooperater";
            this.textCooperater.Size = new System.Drawing.Size(259, 21);
            this.textCooperater.TabIndex = 28;
            // 
            // textReader
            // 
            this.textReader.Location = new System.Drawing.Point(91, 200);
            this.textReader.Name = "textReader";
            this.textReader.Size = new System.Drawing.Size(259, 21);
            this.textReader.TabIndex = 29;
            // 
            // textIntegrationer
            // 
            this.textIntegrationer.Location = new System.Drawing.Point(91, 243);
            this.textIntegrationer.Name = "textIntegrationer";
            this.textIntegrationer.Size = new System.Drawing.Size(259, 21);
            this.textIntegrationer.TabIndex = 30;
            // 
            // textFileNames
            // 
            this.textFileNames.Location = new System.Drawing.Point(91, 287);
            this.textFileNames.Name = "textFileNames";
            this.textFileNames.Size = new System.Drawing.Size(259, 21);
            this.textFileNames.TabIndex = 31;
            // 
            // btnCancel
            // 
            this.btnCancel.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btnCancel.Location = new System.Drawing.Point(357, 358);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 32;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnAdd1
            // 
            this.btnAdd1.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btnAdd1.Location = new System.Drawing.Point(378, 157);
            this.btnAdd1.Name = "btnAdd1";
            this.btnAdd1.Size = new System.Drawing.Size(50, 23);
            this.btnAdd1.TabIndex = 33;
            this.btnAdd1.Text = "添加";
            this.btnAdd1.UseVisualStyleBackColor = true;
            this.btnAdd1.Click += new System.EventHandler(this.btnAdd1_Click);
            // 
            // btnAdd2
            // 
            this.btnAdd2.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btnAdd2.Location = new System.Drawing.Point(378, 201);
            this.btnAdd2.Name = "btnAdd2";
            this.btnAdd2.Size = new System.Drawing.Size(50, 23);
            this.btnAdd2.TabIndex = 34;
            this.btnAdd2.Text = "添加";
            this.btnAdd2.UseVisualStyleBackColor = true;
            this.btnAdd2.Click += new System.EventHandler(this.btnAdd2_Click);
            // 
            // btnAdd3
            // 
            this.btnAdd3.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btnAdd3.Location = new System.Drawing.Point(378, 242);
            this.btnAdd3.Name = "btnAdd3";
            this.btnAdd3.Size = new System.Drawing.Size(50, 23);
            this.btnAdd3.TabIndex = 35;
            this.btnAdd3.Text = "添加";
            this.btnAdd3.UseVisualStyleBackColor = true;
            this.btnAdd3.Click += new System.EventHandler(this.btnAdd3_Click);
            // 
            // cloudImport
            // 
            this.cloudImport.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.cloudImport.Location = new System.Drawing.Point(91, 312);
            this.cloudImport.Name = "cloudImport";
            this.cloudImport.Size = new System.Drawing.Size(80, 23);
            this.cloudImport.TabIndex = 36;
            this.cloudImport.Text = "云盘导入";
            this.cloudImport.UseVisualStyleBackColor = true;
            this.cloudImport.Click += new System.EventHandler(this.cloudImport_Click);
            // 
            // upload
            // 
            this.upload.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.upload.Location = new System.Drawing.Point(181, 312);
            this.upload.Name = "upload";
            this.upload.Size = new System.Drawing.Size(80, 23);
            this.upload.TabIndex = 37;
            this.upload.Text = "本地上传";
            this.upload.UseVisualStyleBackColor = true;
            this.upload.Click += new System.EventHandler(this.upload_Click);
            // 
            // clearSelected
            // 
            this.clearSelected.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.clearSelected.Location = new System.Drawing.Point(270, 312);
            this.clearSelected.Name = "clearSelected";
            this.clearSelected.Size = new System.Drawing.Size(80, 23);
            this.clearSelected.TabIndex = 38;
            this.clearSelected.Text = "清除已选";
            this.clearSelected.UseVisualStyleBackColor = true;
            this.clearSelected.Click += new System.EventHandler(this.clearSelected_Click);
            // 
            // btnCreate
            // 
            this.btnCreate.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btnCreate.Location = new System.Drawing.Point(275, 358);
            this.btnCreate.Name = "btnCreate";
            this.btnCreate.Size = new System.Drawing.Size(75, 23);
            this.btnCreate.TabIndex = 39;
            this.btnCreate.Text = "创建";
            this.btnCreate.UseVisualStyleBackColor = true;
            this.btnCreate.Click += new System.EventHandler(this.btnCreate_Click);
            // 
            // btnDelete1
            // 
            this.btnDelete1.BackColor = System.Drawing.Color.Transparent;
            this.btnDelete1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnDelete1.ForeColor = System.Drawing.Color.Blue;
            this.btnDelete1.Image = ((System.Drawing.Image)(resources.GetObject("btnDelete1.Image")));
            this.btnDelete1.Location = new System.Drawing.Point(354, 161);
            this.btnDelete1.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.btnDelete1.Name = "btnDelete1";
            this.btnDelete1.Size = new System.Drawing.Size(16, 16);
            this.btnDelete1.TabIndex = 40;
            this.btnDelete1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnDelete1.Click += new System.EventHandler(this.btnDelete1_Click);
            // 
            // btnDelete2
            // 
            this.btnDelete2.BackColor = System.Drawing.Color.Transparent;
            this.btnDelete2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnDelete2.ForeColor = System.Drawing.Color.Blue;
            this.btnDelete2.Image = ((System.Drawing.Image)(resources.GetObject("btnDelete2.Image")));
            this.btnDelete2.Location = new System.Drawing.Point(354, 202);
            this.btnDelete2.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.btnDelete2.Name = "btnDelete2";
            this.btnDelete2.Size = new System.Drawing.Size(16, 16);
            this.btnDelete2.TabIndex = 41;
            this.btnDelete2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnDelete2.Click += new System.EventHandler(this.btnDelete2_Click);
            // 
            // btnDelete3
            // 
            this.btnDelete3.BackColor = System.Drawing.Color.Transparent;
            this.btnDelete3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnDelete3.ForeColor = System.Drawing.Color.Blue;
            this.btnDelete3.Image = ((System.Drawing.Image)(resources.GetObject("btnDelete3.Image")));
            this.btnDelete3.Location = new System.Drawing.Point(354, 244);
            this.btnDelete3.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.btnDelete3.Name = "btnDelete3";
            this.btnDelete3.Size = new System.Drawing.Size(16, 16);
            this.btnDelete3.TabIndex = 42;
            this.btnDelete3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnDelete3.Click += new System.EventHandler(this.btnDelete3_Click);
            // 
            // labelOldCooperater
            // 
            this.labelOldCooperater.BackColor = System.Drawing.Color.Transparent;
            this.labelOldCooperater.ForeColor = System.Drawing.SystemColors.ButtonShadow;
            this.labelOldCooperater.Location = new System.Drawing.Point(91, 182);
            this.labelOldCooperater.Name = "labelOldCooperater";
            this.labelOldCooperater.Size = new System.Drawing.Size(259, 12);
            this.labelOldCooperater.TabIndex = 43;
            // 
            // labelOldReader
            // 
            this.labelOldReader.BackColor = System.Drawing.Color.Transparent;
            this.labelOldReader.ForeColor = System.Drawing.SystemColors.ButtonShadow;
            this.labelOldReader.Location = new System.Drawing.Point(91, 224);
            this.labelOldReader.Name = "labelOldReader";
            this.labelOldReader.Size = new System.Drawing.Size(259, 12);
            this.labelOldReader.TabIndex = 44;
            // 
            // labelOldFileNames
            // 
            this.labelOldFileNames.BackColor = System.Drawing.Color.Transparent;
            this.labelOldFileNames.ForeColor = System.Drawing.SystemColors.ButtonShadow;
            this.labelOldFileNames.Location = new System.Drawing.Point(91, 269);
            this.labelOldFileNames.Name = "labelOldFileNames";
            this.labelOldFileNames.Size = new System.Drawing.Size(259, 12);
            this.labelOldFileNames.TabIndex = 45;
            // 
            // labelOld1
            // 
            this.labelOld1.AutoSize = true;
            this.labelOld1.BackColor = System.Drawing.Color.Transparent;
            this.labelOld1.ForeColor = System.Drawing.SystemColors.ButtonShadow;
            this.labelOld1.Location = new System.Drawing.Point(20, 182);
            this.labelOld1.Name = "labelOld1";
            this.labelOld1.Size = new System.Drawing.Size(53, 12);
            this.labelOld1.TabIndex = 46;
            this.labelOld1.Text = "原协作者";
            this.labelOld1.Visible = false;
            // 
            // labelOld2
            // 
            this.labelOld2.AutoSize = true;
            this.labelOld2.BackColor = System.Drawing.Color.Transparent;
            this.labelOld2.ForeColor = System.Drawing.SystemColors.ButtonShadow;
            this.labelOld2.Location = new System.Drawing.Point(20, 224);
            this.labelOld2.Name = "labelOld2";
            this.labelOld2.Size = new System.Drawing.Size(53, 12);
            this.labelOld2.TabIndex = 47;
            this.labelOld2.Text = "原传阅者";
            this.labelOld2.Visible = false;
            // 
            // labelOld3
            // 
            this.labelOld3.AutoSize = true;
            this.labelOld3.BackColor = System.Drawing.Color.Transparent;
            this.labelOld3.ForeColor = System.Drawing.SystemColors.ButtonShadow;
            this.labelOld3.Location = new System.Drawing.Point(20, 269);
            this.labelOld3.Name = "labelOld3";
            this.labelOld3.Size = new System.Drawing.Size(65, 12);
            this.labelOld3.TabIndex = 48;
            this.labelOld3.Text = "原协作文档";
            this.labelOld3.Visible = false;
            // 
            // CreateCpDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(442, 388);
            this.Controls.Add(this.labelOld3);
            this.Controls.Add(this.labelOld2);
            this.Controls.Add(this.labelOld1);
            this.Controls.Add(this.labelOldFileNames);
            this.Controls.Add(this.labelOldReader);
            this.Controls.Add(this.labelOldCooperater);
            this.Controls.Add(this.btnDelete3);
            this.Controls.Add(this.btnDelete2);
            this.Controls.Add(this.btnDelete1);
            this.Controls.Add(this.btnCreate);
            this.Controls.Add(this.clearSelected);
            this.Controls.Add(this.upload);
            this.Controls.Add(this.cloudImport);
            this.Controls.Add(this.btnAdd3);
            this.Controls.Add(this.btnAdd2);
            this.Controls.Add(this.btnAdd1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.textFileNames);
            this.Controls.Add(this.textIntegrationer);
            this.Controls.Add(this.textReader);
            this.Controls.Add(this.textCooperater);
            this.Controls.Add(this.textDescription);
            this.Controls.Add(this.textName);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label1);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "CreateCpDialog";
            this.Text = "创建新协作";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// The text of textName and textDescription is escaped into the create and update URLs.
        /// </summary>
        private System.Windows.Forms.TextBox textName;
        private System.Windows.Forms.RichTextBox textDescription;
        private System.Windows.Forms.TextBox textCooperater;
        private System.Windows.Forms.TextBox textReader;
        /// <summary>
        /// Disabled by the constructor in edit mode, so the integrator shown there cannot be typed
        /// over.
        /// </summary>
        private System.Windows.Forms.TextBox textIntegrationer;
        private System.Windows.Forms.TextBox textFileNames;
        private MyButton btnCancel;
        private MyButton btnAdd1;
        private MyButton btnAdd2;
        private MyButton btnAdd3;
        /// <summary>
        /// Hidden in child mode, where the upload button takes over picking the parent's documents.
        /// </summary>
        private MyButton cloudImport;
        private MyButton upload;
        private MyButton clearSelected;
        private MyButton btnCreate;
        /// <summary>
        /// Labels with a hand cursor and an image serve as the clear buttons beside each user
        /// field; btnDelete3 is hidden in edit mode.
        /// </summary>
        private System.Windows.Forms.Label btnDelete1;
        private System.Windows.Forms.Label btnDelete2;
        private System.Windows.Forms.Label btnDelete3;
        /// <summary>
        /// Filled only in edit mode with the cooperation's current editors, readers and files,
        /// shown in the button shadow color.
        /// </summary>
        private System.Windows.Forms.Label labelOldCooperater;
        private System.Windows.Forms.Label labelOldReader;
        private System.Windows.Forms.Label labelOldFileNames;
      
        /// <summary>
        /// These captions start hidden and are made visible by the constructor only in edit mode.
        /// </summary>
        private System.Windows.Forms.Label labelOld1;
        private System.Windows.Forms.Label labelOld2;
        private System.Windows.Forms.Label labelOld3;
        #endregion
    }
}
