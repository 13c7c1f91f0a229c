/*
 * Shows the folders other users have shared with the current user and lets the user choose which
 * of them stay visible. The constructor requests every file share, and NetCallback routes each
 * reply by request type: 119 fills fileInfoList and rebuilds the panel, 177 closes the dialog. On
 * confirm, the shareIds of unchecked items are sent to the hide endpoint. If an unchecked folder
 * is synced locally, a type 46 message box must be accepted first, and MsgboxCallback then removes
 * those syncs before sending the same URL.
 */
using ControlExs.ControlExs.Controls.MessageBox;
using ControlExs;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using Newtonsoft.Json.Linq;

namespace MobileCloud.Dialog
{
    public class SyncFoldVisiableDlg : BasicDialog, INetCallback, IMsgboxCallback
    {
        /// <summary>
        /// Flipped by the label3 header click. After UpdateListView it holds the checked state of
        /// the last item added, so the first header click sets every item to the opposite of that
        /// state.
        /// </summary>
        private bool allSelected = false;
        private IContainer components;
        private ControlExs.MyButton btnOk;
        private ControlExs.MyButton myCancel;
        private Label label2;
        private Label label1;
        private Label label3;
        private FlowLayoutPanel flowLayoutPanel;
        private ToolTip toolTip1;
        /// <summary>
        /// Filled only by a 119 reply whose fileShareViews is an array, and read by UpdateListView.
        /// Entries that are not displayed still stay in it.
        /// </summary>
        private List<NorsarelFileInfo> fileInfoList = new List<NorsarelFileInfo>();

        public SyncFoldVisiableDlg()
        {
            this.InitializeComponent();
            this.Text = "\"他人共享\"文件夹显示/隐藏管理";
            // Looks up the non-public DoubleBuffered property by reflection and hands it to
            // Util.SetControlDoubleBuffered together with the form.
            PropertyInfo propertyInfo = base.GetType().GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic);
            Util.SetControlDoubleBuffered(this, propertyInfo);
            // The reply arrives later through NetCallback, so the panel stays empty until the 119
            // response has been parsed.
            this.RequestAllFileShare();
        }

        /// <summary>
        /// Rebuilds the panel from fileInfoList, adding an item only for entries whose stored JSON
        /// has otherType equal to 1. Any exception is swallowed, which can leave the panel partly
        /// filled.
        /// </summary>
        private void UpdateListView()
        {
            try
            {
                if (this.fileInfoList.Count < 1)
                {
                    this.flowLayoutPanel.Controls.Clear();
                }
                else
                {
                    this.flowLayoutPanel.Controls.Clear();
                    for (int i = 0; i < this.fileInfoList.Count; i++)
                    {
                        NorsarelFileInfo norsarelFileInfo = this.fileInfoList[i];
                        if (norsarelFileInfo != null)
                        {
                            if (norsarelFileInfo.GetIntValueOfJson("otherType") == 1)
                            {
                                MobileCloud.SyncFile.SyncVisiableItem item = new MobileCloud.SyncFile.SyncVisiableItem(norsarelFileInfo);
                                this.flowLayoutPanel.Controls.Add(item);
                                // For example, with three shown items where the last one is
                                // checked, allSelected ends up true, so the next header click
                                // unchecks all of them.
                                this.allSelected = item.IsChecked();
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        public void RequestAllFileShare()
        {
            // Util.GetUserMustIds appends the user identifiers to the query string, and this
            // request reuses those identifiers.
            string url = Program.UI.BasicUrl + "/fileShare/getAllFileShare?start=-1&limit=-1&order=fileName&asc=asc&hideType=0&permissionFlag=true" + Util.GetUserMustIds(Program.MainController.UserInfo);
            if (!string.IsNullOrEmpty(url))
            {
                // Request type 119 is what routes the reply into the list-building branch of
                // NetCallback, with this dialog acting as the callback.
                NetRequestTask netRequestTask = new NetRequestTask(119, this, null);
                netRequestTask.Execute(url, false);
            }
        }

        /// <summary>
        /// param[0] is expected to be the JSON reply text. When success is false, an error box
        /// shows msg for every request type, and parse errors are swallowed silently.
        /// </summary>
        public void NetCallback(int requestType, params object[] param)
        {
            try
            {
                string value = param[0] as string;
                JObject jObject = JObject.Parse(value);
                bool success = Convert.ToBoolean(Util.GetJsonValue(jObject.Children(), "success"));
                string message = Util.GetJsonValue(jObject.Children(), "msg");
                if (!success)
                {
                    Util.ShowMessageBox("操作失败：" + message, MyMessageBoxIcon.Error, this);
                }
                else
                {
                    if (requestType == 119)
                    {
                        JToken data = jObject["data"];
                        if (data != null && data is JObject)
                        {
                            JToken fileShareViews = ((JObject)data)["fileShareViews"];
                            if (fileShareViews != null && fileShareViews is JArray)
                            {
                                JArray jArray = (JArray)fileShareViews;
                                JEnumerable<JToken> jEnumerable = jArray.Children();
                                IEnumerator enumerator = jEnumerable.GetEnumerator();
                                // The list is cleared only once an array has been found, so a
                                // reply without fileShareViews keeps the old entries while
                                // UpdateListView still redraws them.
                                this.fileInfoList.Clear();
                                while (enumerator.MoveNext())
                                {
                                    JToken token = (JToken)enumerator.Current;
                                    if (token is JObject || ((JProperty)token).Value is JObject)
                                    {
                                        // Each element becomes a NorsarelFileInfo whose ObjData
                                        // keeps the whole JSON object, so later otherType and
                                        // shareId lookups read from it.
                                        JObject fileShareView = (JObject)token;
                                        NorsarelFileInfo norsarelFileInfo = new NorsarelFileInfo();
                                        norsarelFileInfo.ObjData = fileShareView;
                                        norsarelFileInfo.Id = Util.objToString(fileShareView["fileId"]);
                                        // A missing or non-numeric fileType throws here, and the
                                        // outer catch ends parsing with the list only partly
                                        // filled.
                                        norsarelFileInfo.FileType = Convert.ToInt32(Util.objToString(fileShareView["fileType"]));
                                        norsarelFileInfo.FileName = Util.objToString(fileShareView["fileName"]);
                                        norsarelFileInfo.ObjType = FileObjectType.FileShareView;
                                        this.fileInfoList.Add(norsarelFileInfo);
                                    }
                                }
                            }
                            this.UpdateListView();
                        }
                    }
                    else
                    {
                        if (requestType == 177)
                        {
                            if (success)
                            {
                                // Closes with OK first and then reports OK to the caller through
                                // DlgCallback, passing this dialog's DialogType.
                                this.DialogResult = DialogResult.OK;
                                this.Close();
                                DlgCallback.DialogCallback(DialogType, DialogResult.OK, new object[0]);
                            }
                            else
                            {
                                Util.ShowMessageBox("隐藏属性设置失败", MyMessageBoxIcon.Error, this);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void myCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            this.UpdateHiddenSetting();
        }

        /// <summary>
        /// Builds a comma-joined list of shareIds from the unchecked items. For example, unchecked
        /// shares a and b give "a,b,", and the trailing comma is trimmed to "a,b". If nothing is
        /// unchecked, shareIds stays empty and the request is still built.
        /// </summary>
        private void UpdateHiddenSetting()
        {
            bool hasSyncedFolder = false;
            string shareIds = "";
            foreach (Control control in this.flowLayoutPanel.Controls)
            {
                MobileCloud.SyncFile.SyncVisiableItem syncVisiableItem = control as MobileCloud.SyncFile.SyncVisiableItem;
                if (syncVisiableItem != null && !syncVisiableItem.IsChecked())
                {
                    // A non-null result from GetSyncFoldUnit marks the folder as synced locally,
                    // which forces the confirmation path below.
                    if (Program.MainController.SyncFileModel.GetSyncFoldUnit(syncVisiableItem.NorsarelFileInfo) != null)
                    {
                        hasSyncedFolder = true;
                    }
                    string shareId = syncVisiableItem.NorsarelFileInfo.GetStringValueOfJson("shareId");
                    shareIds = shareIds + shareId + ",";
                }
            }
            if (shareIds.EndsWith(","))
            {
                shareIds = shareIds.Substring(0, shareIds.Length - 1);
            }
            string url = Program.UI.BasicUrl + "/fileShare/setFileShareHide?shareIds=" + shareIds + "&sendType=1" + Util.GetUserMustIds(Program.MainController.UserInfo);
            if (!string.IsNullOrEmpty(url))
            {
                if (hasSyncedFolder)
                {
                    // Message box type 46 carries the finished URL as its extra argument, and
                    // MsgboxCallback reads it back from results[0].
                    MyMessageBox.Show(this, "有文件夹已被同步到本地,隐藏操作将取消同步,确定要隐藏?", "隐藏提示", MyMessageBoxIcon.Question, MyMessageBoxButtons.OKCancel, this, 46, new object[]
                    {
                        url
                    });
                }
                else
                {
                    // With no synced folder involved, the hide request goes out at once, and its
                    // 177 reply closes the dialog.
                    NetRequestTask netRequestTask = new NetRequestTask(177, this, null);
                    netRequestTask.Execute(url, false);
                }
            }
        }

        /// <summary>
        /// Casts every panel control without a null check, relying on UpdateListView adding only
        /// SyncVisiableItem controls to the panel.
        /// </summary>
        private void label3_Click(object sender, EventArgs e)
        {
            this.allSelected = !this.allSelected;
            foreach (Control control in this.flowLayoutPanel.Controls)
            {
                MobileCloud.SyncFile.SyncVisiableItem syncVisiableItem = control as MobileCloud.SyncFile.SyncVisiableItem;
                syncVisiableItem.SetChecked(this.allSelected);
            }
        }

        /// <summary>
        /// Only OK on message box type 46 proceeds. Cancel does nothing and leaves the dialog open.
        /// </summary>
        public void MsgboxCallback(int dialogType, DialogResult dialogResult, params object[] results)
        {
            if (dialogType == 46 && dialogResult == DialogResult.OK)
            {
                foreach (Control control in this.flowLayoutPanel.Controls)
                {
                    MobileCloud.SyncFile.SyncVisiableItem syncVisiableItem = control as MobileCloud.SyncFile.SyncVisiableItem;
                    if (syncVisiableItem != null && !syncVisiableItem.IsChecked())
                    {
                        // Local syncs of the unchecked folders are deleted before the hide request
                        // is sent, which matches the warning shown in the message box.
                        Program.MainController.SyncFileModel.DeleteSyncFold(syncVisiableItem.NorsarelFileInfo, false, -1, true);
                    }
                }
                NetRequestTask netRequestTask = new NetRequestTask(177, this, null);
                string httpUrl = results[0] as string;
                netRequestTask.Execute(httpUrl, false);
            }
        }

        /// <summary>
        /// Disposes the component container, which owns toolTip1, before the base dialog disposes
        /// its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the dialog: two header labels, the clickable label3 header with its tooltip,
        /// the vertical scrolling item panel, and the OK and close buttons.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.btnOk = new ControlExs.MyButton();
            this.myCancel = new ControlExs.MyButton();
            this.label2 = new Label();
            this.label1 = new Label();
            this.label3 = new Label();
            this.flowLayoutPanel = new FlowLayoutPanel();
            this.toolTip1 = new ToolTip(this.components);
            base.SuspendLayout();
            this.btnOk.Font = new Font("微软雅黑", 9f);
            this.btnOk.Location = new Point(312, 350);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.TabIndex = 12;
            this.btnOk.Text = "完成";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.myCancel.Font = new Font("微软雅黑", 9f);
            this.myCancel.Location = new Point(393, 350);
            this.myCancel.Name = "myCancel";
            this.myCancel.Size = new Size(75, 23);
            this.myCancel.TabIndex = 13;
            this.myCancel.Text = "关闭";
            this.myCancel.UseVisualStyleBackColor = true;
            this.myCancel.Click += new EventHandler(this.myCancel_Click);
            this.label2.AutoSize = true;
            this.label2.BackColor = Color.Transparent;
            this.label2.Location = new Point(12, 41);
            this.label2.Name = "label2";
            this.label2.Size = new Size(41, 12);
            this.label2.TabIndex = 14;
            this.label2.Text = "文件名";
            this.label1.AutoSize = true;
            this.label1.BackColor = Color.Transparent;
            this.label1.Location = new Point(328, 41);
            this.label1.Name = "label1";
            this.label1.Size = new Size(53, 12);
            this.label1.TabIndex = 15;
            this.label1.Text = "共享时间";
            this.label3.AutoSize = true;
            this.label3.BackColor = Color.Transparent;
            this.label3.Cursor = Cursors.Hand;
            this.label3.Location = new Point(415, 41);
            this.label3.Name = "label3";
            this.label3.Size = new Size(29, 12);
            this.label3.TabIndex = 16;
            this.label3.Text = "显示";
            this.toolTip1.SetToolTip(this.label3, "全选/反选");
            this.label3.Click += new EventHandler(this.label3_Click);
            this.flowLayoutPanel.AutoScroll = true;
            this.flowLayoutPanel.BackColor = Color.FromArgb(238, 246, 251);
            this.flowLayoutPanel.FlowDirection = FlowDirection.TopDown;
            this.flowLayoutPanel.Location = new Point(6, 60);
            this.flowLayoutPanel.Name = "flowLayoutPanel";
            this.flowLayoutPanel.Size = new Size(468, 276);
            this.flowLayoutPanel.TabIndex = 17;
            this.flowLayoutPanel.WrapContents = false;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(480, 380);
            base.Controls.Add(this.flowLayoutPanel);
            base.Controls.Add(this.label3);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.myCancel);
            base.Controls.Add(this.btnOk);
            base.Location = new Point(0, 0);
            base.Name = "SyncFoldVisiableDlg";
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
