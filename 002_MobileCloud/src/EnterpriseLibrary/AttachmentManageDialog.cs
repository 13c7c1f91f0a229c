/*
 * Shows the attachments of one host file as a list of item controls and lets the user add more.
 * Loading the form, an item's refresh action, or an OK result from the add dialog each clear the
 * panel and request the list from the server. NetCallback parses the JSON reply and rebuilds the
 * panel. The permission string given to the constructor controls whether the Add button is shown,
 * and the same string is handed to every item.
 */
using System.Collections.Generic;

using System.Windows.Forms;

using MobileCloud.Dialog;
using MobileCloud.Model;

using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Drawing;


namespace MobileCloud.EnterpriseLibrary
{
    public class AttachmentManageDialog : BasicDialog, INetCallback, MobileCloud.IActionCallback, MobileCloud.Model.IDialogCallback
    {
        /// <summary>
        /// Request-type tag given to NetRequestTask and matched in NetCallback to decide how to
        /// handle the reply.
        /// </summary>
        private const int RequestGetFileAttachmentList = 255;
        private const int RequestAddFileAttachment = 256;
        /// <summary>
        /// Set as DialogType on the MoveCopyDialog and compared in DialogCallback, so only that
        /// dialog's OK result triggers a reload.
        /// </summary>
        private const int DialogMoveCopy = 69;
        private const int ActionFileListRefresh = 0;

        private string hostFileId;    // 主类型文件ID
        private string permission;

        private System.ComponentModel.IContainer components;
        private ControlExs.MyButton btnCancel;
        private ControlExs.MyButton btnAdd;
        private FlowLayoutPanel flowLayoutPanel;

        public AttachmentManageDialog(string hostFileId, string permission)
        {
            InitializeComponent();

            this.hostFileId = hostFileId;
            this.permission = permission;
            // The Add button is hidden unless the permission string grants upload.
            bool canUp = MenuEpLibFile.GetPermission(permission, PermissonIndex.PermissonUpload);
            btnAdd.Visible = canUp;
        }

        private void GetFileAttachmentList()
        {
            // The panel is cleared before the request is sent, because UpdateListView only
            // appends. If the reply fails, the panel stays empty.
            flowLayoutPanel.Controls.Clear();

            // The user-id query parameters from Util.GetUserMustIds are appended after hostFileId.
            string url = Program.UI.BasicUrl + "/company/getFileAttachments?hostFileId=" + this.hostFileId +
                Util.GetUserMustIds(Program.MainController.UserInfo);

            NetRequestTask task = new NetRequestTask(RequestGetFileAttachmentList, this, null);
            task.Execute(url, true);
        }
        
        /// <summary>
        /// Layout is suspended while items are added so the panel arranges them once. Null entries
        /// are skipped.
        /// </summary>
        private void UpdateListView(List<NorsarelFileInfo> fileList)
        {
            flowLayoutPanel.SuspendLayout();
            foreach (NorsarelFileInfo f in fileList)
            {
                if (f == null) continue;

                AttachmentItem item = new AttachmentItem(f, this.permission, this);
                flowLayoutPanel.Controls.Add(item);
            }

            flowLayoutPanel.ResumeLayout();
        }

        #region INetCallback

        public void NetCallback(int requestType, params object[] param)
        {
            try
            {
                string json = param[0] as string;
                JObject jo = JObject.Parse(json);
                // When success is false, the server's msg is shown in an error box and the list is
                // not rebuilt.
                bool success = Convert.ToBoolean(Util.GetJsonValue(jo.Children(), "success"));
                string msg = Util.GetJsonValue(jo.Children(), "msg");
                if (!success)
                {
                    Util.ShowMessageBox("操作失败：" + msg, ControlExs.MyMessageBoxIcon.Error, this);
                    return;
                }

                if (requestType == RequestGetFileAttachmentList)
                {
                    JToken obj = jo["data"];
                    // If data is missing or is not an array, no items are added and the panel
                    // stays empty.
                    if (obj != null && obj is JArray)
                    {
                        JArray jarray = obj as JArray;
                        IEnumerator jo2 = jarray.Children().GetEnumerator();
                        List<NorsarelFileInfo> list = new List<NorsarelFileInfo>();
                        while (jo2.MoveNext())
                        {
                            JToken j = (JToken)jo2.Current;
                            NorsarelFileInfo sfile = FileViewModel.parseFileObject(j);
                            if (sfile != null)
                            {
                                // The raw JSON object is kept on the parsed file info. Entries
                                // that parseFileObject returns null for are dropped.
                                sfile.ObjData = j as JObject;
                                list.Add(sfile);
                            }
                        }

                        UpdateListView(list);
                    }
                }
            }
            catch (Exception)
            {
            }
        }  

        #endregion

        private void AttachmentManageDialog_Load(object sender, EventArgs e)
        {
            GetFileAttachmentList();
        }

        #region IActionCallback

        /// <summary>
        /// Items receive this dialog as their callback. Only action type ActionFileListRefresh
        /// reloads the list.
        /// </summary>
        public void ActionCallback(int requestType, params object[] results)
        {
            if (requestType == ActionFileListRefresh)
            {
                GetFileAttachmentList();
            }
        }

        #endregion

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // hostFileId and the current show path are passed to the dialog. This dialog is set as
            // the callback so it learns when the dialog is confirmed.
            new MoveCopyDialog(RequestAddFileAttachment, hostFileId, Program.MainController.FileViewModel.GetShowPath())
            {
                DlgCallback = this,
                DialogType = DialogMoveCopy,
            }.ShowOnScreenCenter(this);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        public void DialogCallback(int dialogType, DialogResult dialogResult, params object[] results)
        {
            // A cancelled add dialog does not reload, so the list is refetched only when something
            // may have been added.
            if (dialogType == DialogMoveCopy && dialogResult == DialogResult.OK)
            {
                GetFileAttachmentList();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnCancel = new ControlExs.MyButton();
            this.btnAdd = new ControlExs.MyButton();
            this.flowLayoutPanel = new FlowLayoutPanel();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Font = new Font("微软雅黑", 9F);
            this.btnCancel.Location = new Point(318, 226);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 51;
            this.btnCancel.Text = "关闭";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Font = new Font("微软雅黑", 9F);
            this.btnAdd.Location = new Point(12, 226);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new Size(75, 23);
            this.btnAdd.TabIndex = 52;
            this.btnAdd.Text = "添加";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            // 
            // flowLayoutPanel
            // 
            this.flowLayoutPanel.AutoScroll = true;
            this.flowLayoutPanel.BackColor = Color.FromArgb(238, 246, 251);
            this.flowLayoutPanel.FlowDirection = FlowDirection.TopDown;
            this.flowLayoutPanel.Location = new Point(2, 37);
            this.flowLayoutPanel.Name = "flowLayoutPanel";
            this.flowLayoutPanel.Size = new Size(402, 180);
            this.flowLayoutPanel.TabIndex = 53;
            this.flowLayoutPanel.WrapContents = false;
            // 
            // AttachmentManageDialog
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(405, 258);
            this.Controls.Add(this.flowLayoutPanel);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnCancel);
            this.Name = "AttachmentManageDialog";
            this.Text = "附件管理";
            this.Load += new EventHandler(this.AttachmentManageDialog_Load);
            this.ResumeLayout(false);
        }
    }
}
