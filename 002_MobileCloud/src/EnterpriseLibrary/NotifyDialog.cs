/*
 * Shows the notice history of a library node page by page, and lets the user publish a notice,
 * clear all notices or delete selected ones. Each action sends a NetRequestTask tagged with a
 * small integer (0 fetch page, 1 create, 2 clear, 3 delete), and every reply arrives in
 * NetCallback. NetCallback redraws the list for fetches and, for the other three, requests a page
 * again. The current page number returned by the server is kept in a field and used by the pager
 * buttons and by the reload after a deletion.
 */
using ControlExs;
using log4net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using GalroFen.ComView;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MobileCloud.EnterpriseLibrary
{
    // 发布通知
    public class NotifyDialog : BasicDialog, INetCallback, IActionCallback
    {
        /// <summary>
        /// Replaced with a freshly deserialized list on every page fetch, so it only ever holds the
        /// page on screen.
        /// </summary>
        private List<EplibNoticeData> eplibNoticeDatas = new List<EplibNoticeData>();

        /// <summary>
        /// libNodeId is used only when publishing, while libId scopes the fetch, create and clear
        /// requests.
        /// </summary>
        public NotifyDialog(string libId, string libNodeId, string libName)
        {
            this.InitializeComponent();
            this.libId = libId;
            this.libName = libName;
            this.libNodeId = libNodeId;
            this.Text = "文库通知历史";
            this.labelTitle.Text = "您将对节点：" + libName + " 内所有人员发布通知";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.notityFlowPanel = new NorsarelFlowPanel();
            this.label14 = new Label();
            this.label1 = new Label();
            this.label2 = new Label();
            this.btnSend = new MyButton();
            this.btnClear = new MyButton();
            this.btnClose = new MyButton();
            this.labelTitle = new Label();
            this.waterTextBox = new CCWin.SkinControl.WaterTextBox();
            this.prePage = new MyButton();
            this.nextPage = new MyButton();
            this.labelPage = new Label();
            this.labelCount = new Label();
            base.SuspendLayout();
            this.notityFlowPanel.AutoScroll = true;
            this.notityFlowPanel.BackColor = Color.White;
            this.notityFlowPanel.BackgroundImageLayout = ImageLayout.Center;
            this.notityFlowPanel.DrawBorder = false;
            this.notityFlowPanel.ForeColor = Color.Black;
            this.notityFlowPanel.Location = new Point(6, 40);
            this.notityFlowPanel.Margin = new Padding(0);
            this.notityFlowPanel.MatchSize = true;
            this.notityFlowPanel.Name = "notityFlowPanel";
            this.notityFlowPanel.PageSize = 30;
            this.notityFlowPanel.Size = new Size(538, 219);
            this.notityFlowPanel.TabIndex = 10;
            this.label14.AutoSize = true;
            this.label14.BackColor = Color.Transparent;
            this.label14.ForeColor = Color.Black;
            this.label14.Location = new Point(15, 24);
            this.label14.Name = "label14";
            this.label14.Size = new Size(53, 12);
            this.label14.TabIndex = 24;
            this.label14.Text = "通知内容";
            this.label1.AutoSize = true;
            this.label1.BackColor = Color.Transparent;
            this.label1.ForeColor = Color.Black;
            this.label1.Location = new Point(288, 24);
            this.label1.Name = "label1";
            this.label1.Size = new Size(53, 12);
            this.label1.TabIndex = 25;
            this.label1.Text = "通知时间";
            this.label2.AutoSize = true;
            this.label2.BackColor = Color.Transparent;
            this.label2.ForeColor = Color.Black;
            this.label2.Location = new Point(418, 24);
            this.label2.Name = "label2";
            this.label2.Size = new Size(53, 12);
            this.label2.TabIndex = 26;
            this.label2.Text = "通知节点";
            this.btnSend.Font = new Font("微软雅黑", 9f);
            this.btnSend.ForeColor = Color.Black;
            this.btnSend.Location = new Point(12, 417);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new Size(75, 23);
            this.btnSend.TabIndex = 27;
            this.btnSend.Text = "发布";
            this.btnSend.UseVisualStyleBackColor = true;
            this.btnSend.Click += btnSend_Click;
            this.btnClear.Font = new Font("微软雅黑", 9f);
            this.btnClear.ForeColor = Color.Black;
            this.btnClear.Location = new Point(382, 417);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new Size(75, 23);
            this.btnClear.TabIndex = 28;
            this.btnClear.Text = "清空历史";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += btnClear_Click;
            this.btnClose.Font = new Font("微软雅黑", 9f);
            this.btnClose.ForeColor = Color.Black;
            this.btnClose.Location = new Point(463, 417);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.TabIndex = 29;
            this.btnClose.Text = "关闭";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += btnClose_Click;
            this.labelTitle.AutoSize = true;
            this.labelTitle.BackColor = Color.Transparent;
            this.labelTitle.ForeColor = SystemColors.ActiveCaptionText;
            this.labelTitle.Location = new Point(10, 293);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new Size(77, 12);
            this.labelTitle.TabIndex = 30;
            this.labelTitle.Text = "您将对节点：";
            this.waterTextBox.ForeColor = Color.Black;
            this.waterTextBox.Location = new Point(6, 310);
            this.waterTextBox.Multiline = true;
            this.waterTextBox.Name = "waterTextBox";
            this.waterTextBox.Size = new Size(538, 92);
            this.waterTextBox.TabIndex = 31;
            this.waterTextBox.WaterColor = Color.FromArgb(127, 127, 127);
            this.waterTextBox.WaterText = "请输入100字符以内的文本";
            this.prePage.Font = new Font("微软雅黑", 9f);
            this.prePage.ForeColor = Color.Black;
            this.prePage.Location = new Point(422, 262);
            this.prePage.Name = "prePage";
            this.prePage.Size = new Size(35, 23);
            this.prePage.TabIndex = 32;
            this.prePage.Text = "<";
            this.prePage.UseVisualStyleBackColor = true;
            this.prePage.Click += prePage_Click;
            this.nextPage.Font = new Font("微软雅黑", 9f);
            this.nextPage.ForeColor = Color.Black;
            this.nextPage.Location = new Point(509, 262);
            this.nextPage.Name = "nextPage";
            this.nextPage.Size = new Size(35, 23);
            this.nextPage.TabIndex = 33;
            this.nextPage.Text = ">";
            this.nextPage.UseVisualStyleBackColor = true;
            this.nextPage.Click += nextPage_Click;
            this.labelPage.BackColor = Color.Transparent;
            this.labelPage.ForeColor = Color.Black;
            this.labelPage.Location = new Point(463, 268);
            this.labelPage.Name = "labelPage";
            this.labelPage.Size = new Size(40, 12);
            this.labelPage.TabIndex = 34;
            this.labelPage.Text = "1/1";
            this.labelPage.TextAlign = ContentAlignment.MiddleCenter;
            this.labelCount.AutoSize = true;
            this.labelCount.BackColor = Color.Transparent;
            this.labelCount.ForeColor = SystemColors.ActiveCaptionText;
            this.labelCount.Location = new Point(11, 268);
            this.labelCount.Name = "labelCount";
            this.labelCount.Size = new Size(71, 12);
            this.labelCount.TabIndex = 35;
            this.labelCount.Text = "共 0 条数据";
            this.labelCount.TextAlign = ContentAlignment.MiddleCenter;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(550, 447);
            base.Controls.Add(this.labelCount);
            base.Controls.Add(this.labelPage);
            base.Controls.Add(this.nextPage);
            base.Controls.Add(this.prePage);
            base.Controls.Add(this.waterTextBox);
            base.Controls.Add(this.labelTitle);
            base.Controls.Add(this.btnClose);
            base.Controls.Add(this.btnClear);
            base.Controls.Add(this.btnSend);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.label14);
            base.Controls.Add(this.notityFlowPanel);
            this.ForeColor = SystemColors.ControlLightLight;
            base.Name = "NotifyDialog";
            this.Load += NotifyDialog_Load;
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Never assigned in this class, so Dispose skips it unless something else sets it.
        /// </summary>
        private IContainer components;

        private NorsarelFlowPanel notityFlowPanel;

        private Label label14;
        private Label label1;
        private Label label2;
        private MyButton btnSend;
        private MyButton btnClear;
        private MyButton btnClose;
        private Label labelTitle;
        private CCWin.SkinControl.WaterTextBox waterTextBox;
        private MyButton prePage;
        private MyButton nextPage;
        private Label labelPage;
        private Label labelCount;

        private string libId;
        private string libName;
        private string libNodeId;

        /// <summary>
        /// These come from the last page reply. currentPage drives the pager buttons and the reload
        /// after a delete, and pageTotal is clamped to at least 1.
        /// </summary>
        private int currentPage;
        private int totalRecords;
        private int pageTotal;

        private void NotifyDialog_Load(object sender, EventArgs e)
        {
            // The first page is fetched on load. Until the reply arrives the labels show their
            // designer defaults "1/1" and "共 0 条数据".
            GetCompanyNoticeDataPage(1);
        }

        private void GetCompanyNoticeDataPage(int page)
        {
            // Asks for 20 records per page, newest first by cTime. The page number is sent as
            // given, and the pager buttons keep it in range by enabling themselves only when a
            // neighbouring page exists.
            string url = Program.UI.BasicUrl + "/company/getCompanyNoticeDataPage?" +
                "order=cTime&asc=desc&count=20&page=" + page + "&libId=" + this.libId + Util.GetUserMustIds(Program.MainController.UserInfo);
            NetRequestTask tsk = new NetRequestTask(0, this, null);
            tsk.Execute(url, true);
        }

        /// <summary>
        /// 创建通知
        /// </summary>
        private void btnSend_Click(object sender, EventArgs e)
        {
            // An empty text or one longer than 100 characters is rejected locally. Exactly 100
            // characters is accepted.
            if (string.IsNullOrEmpty(this.waterTextBox.Text) || this.waterTextBox.Text.Length > 100) {
                Util.ShowMessageBox("请输入100字符以内的文本", MyMessageBoxIcon.Warning, null);
                return;
            }

            // The content is escaped before being appended to the query string.
            string url = Program.UI.BasicUrl + "/company/createCompanyNotice?" + "libId=" + this.libId +
                "&libNodeId=" + this.libNodeId + "&content=" + Uri.EscapeDataString(this.waterTextBox.Text) + Util.GetUserMustIds(Program.MainController.UserInfo);
            NetRequestTask tsk = new NetRequestTask(1, this, null);
            tsk.Execute(url, true);
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            // Clears every notice of the library in one request (type 2). On success, page 1 is
            // fetched again.
            string url = Program.UI.BasicUrl + "/company/clearCompanyNotices?" +
                "libId=" + this.libId + Util.GetUserMustIds(Program.MainController.UserInfo);
            NetRequestTask tsk = new NetRequestTask(2, this, null);
            tsk.Execute(url, true);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Each list item is built with this dialog as its callback. Action 0 takes results[0] as
        /// the notice id string and asks the server to delete those notices as request 3.
        /// </summary>
        public void ActionCallback(int requestType, params object[] results)
        {
            if (requestType == 0)
            {
                string ids = results[0] as string;
                string url = Program.UI.BasicUrl + "/company/deleteCompanyNoticeIds?" +
                "companyNoticeIds=" + ids + Util.GetUserMustIds(Program.MainController.UserInfo);
                NetRequestTask tsk = new NetRequestTask(3, this, null);
                tsk.Execute(url, true);
            }
        }

        public void NetCallback(int requestType, params object[] param)
        {
            try
            {
                // Any failure here, such as a missing reply or JSON that does not parse, is caught
                // below and dropped with no message.
                string jsonStr = param[0] as string;
                JObject jsonObj = JObject.Parse(jsonStr);

                bool success = Convert.ToBoolean(Util.GetJsonValue(jsonObj.Children(), "success"));
                string msg = Util.GetJsonValue(jsonObj.Children(), "msg");

                if (success)
                {
                    if (requestType == 0)
                    {
                        JToken result = jsonObj["data"];
                        if (success && result != null)
                        {
                            if (result is JObject)
                            {
                                this.currentPage = Util.ObjToInt32(((JObject)result)["currentPage"]);
                                this.totalRecords = Util.ObjToInt32(((JObject)result)["totalRecords"]);
                                this.pageTotal = Util.ObjToInt32(((JObject)result)["pageTotal"]);

                                // A server value of 0 or 1 becomes 1, so an empty history still
                                // reads "1/1" rather than "1/0".
                                this.pageTotal = this.pageTotal <= 1 ? 1 : this.pageTotal;

                                this.labelCount.Text = "共 " + this.totalRecords + " 条数据";
                                this.labelPage.Text = this.currentPage + "/" + this.pageTotal;

                                // For example, currentPage 2 of pageTotal 3 enables both buttons
                                // and shows "2/3", while page 3 of 3 disables only ">".
                                this.prePage.Enabled = this.currentPage > 1;
                                this.nextPage.Enabled = this.currentPage < this.pageTotal;

                                // With a single page, the pager buttons and the page label are
                                // hidden completely.
                                SetPageVisible(this.pageTotal > 1);

                                JToken records = ((JObject)result)["datas"];
                                if (records != null && records is JArray)
                                {
                                    this.eplibNoticeDatas.Clear();
                                    this.eplibNoticeDatas = JsonConvert.DeserializeObject<List<EplibNoticeData>>(((JArray)records).ToString());

                                    // The old items are cleared and the new ones added without
                                    // refreshing each time. UpdateView then redraws once.
                                    notityFlowPanel.ClearData(true);
                                    foreach (EplibNoticeData data in eplibNoticeDatas)
                                    {
                                        EplibNoticeItem item = new EplibNoticeItem(data, this);
                                        notityFlowPanel.Add(item, false);
                                    }
                                    notityFlowPanel.UpdateView();
                                }
                            }
                        }
                    }
                    else if (requestType == 1)
                    {
                        // After publishing, the text box is emptied and page 1 is fetched, because
                        // the newest notice sorts first.
                        this.waterTextBox.Text = "";
                        GetCompanyNoticeDataPage(1);
                    }
                    else if (requestType == 2)
                    {
                        GetCompanyNoticeDataPage(1);
                    }
                    else if (requestType == 3)
                    {
                        // After a delete, the same page is fetched again rather than page 1, so
                        // the user stays where they were.
                        GetCompanyNoticeDataPage(this.currentPage);
                    }
                }
                else
                {
                    // Any request type that the server marks unsuccessful shows the server's msg
                    // as a warning over this dialog.
                    Util.ShowMessageBox(msg, MyMessageBoxIcon.Warning, this);
                }
            }
            catch (Exception)
            {
            }
        }

        private void SetPageVisible(bool v)
        {
            this.prePage.Visible = v;
            this.nextPage.Visible = v;
            this.labelPage.Visible = v;
        }

        private void prePage_Click(object sender, EventArgs e)
        {
            GetCompanyNoticeDataPage(this.currentPage - 1);
        }

        private void nextPage_Click(object sender, EventArgs e)
        {
            GetCompanyNoticeDataPage(this.currentPage + 1);
        }
    }
}
