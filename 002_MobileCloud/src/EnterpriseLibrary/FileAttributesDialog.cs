/*
 * Shows one file's access history in a dialog, one page of records at a time, with the file's name
 * and icon in the header. Loading the form and each pager button call GetFileUsedRecordDataPage,
 * which sends an asynchronous request tagged 0 with this dialog as the callback target.
 * NetCallback then parses the JSON reply, updates currentPage, totalRecords and pageTotal, sets
 * the pager controls, and rebuilds the list of rows. The pager buttons rely on those three fields
 * being set by the latest reply.
 */
#region Namespace

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ControlExs;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using GalroFen.ComView;

#endregion

namespace MobileCloud.EnterpriseLibrary
{
    /// <summary>
    /// 文件属性
    /// </summary>
    public class FileAttributesDialog : BasicDialog, INetCallback
    {
        private IContainer components;
        private Panel panel1;
        private Panel panel2;
        private PictureBox fileIcon;
        private Label labelVisitCount;
        private Label label5;
        private Label label4;
        private Label label3;
        private Label label2;
        private Label labelFileName;
        private Label labelCount;
        private Label labelPage;
        private MyButton nextPage;
        private MyButton prePage;
        private NorsarelFlowPanel flowPanel;
        private NorsarelFileInfo norsarelFileInfo;
        /// <summary>
        /// Paging state copied from the latest successful reply; the pager buttons compute the next
        /// requested page from currentPage.
        /// </summary>
        private int currentPage;
        private int totalRecords;
        private int pageTotal;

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
            this.panel1 = new Panel();
            this.labelCount = new Label();
            this.labelPage = new Label();
            this.nextPage = new MyButton();
            this.prePage = new MyButton();
            this.flowPanel = new NorsarelFlowPanel();
            this.labelVisitCount = new Label();
            this.label5 = new Label();
            this.label4 = new Label();
            this.label3 = new Label();
            this.label2 = new Label();
            this.labelFileName = new Label();
            this.fileIcon = new PictureBox();
            this.panel2 = new Panel();
            this.panel1.SuspendLayout();
            ((ISupportInitialize)(this.fileIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = Color.White;
            this.panel1.Controls.Add(this.labelCount);
            this.panel1.Controls.Add(this.labelPage);
            this.panel1.Controls.Add(this.nextPage);
            this.panel1.Controls.Add(this.prePage);
            this.panel1.Controls.Add(this.flowPanel);
            this.panel1.Controls.Add(this.labelVisitCount);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.labelFileName);
            this.panel1.Controls.Add(this.fileIcon);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(1, 32);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(498, 387);
            this.panel1.TabIndex = 0;
            // 
            // labelCount
            // 
            this.labelCount.AutoSize = true;
            this.labelCount.BackColor = Color.Transparent;
            this.labelCount.ForeColor = SystemColors.ActiveCaptionText;
            this.labelCount.Location = new Point(14, 365);
            this.labelCount.Name = "labelCount";
            this.labelCount.Size = new Size(71, 12);
            this.labelCount.TabIndex = 40;
            this.labelCount.Text = "共 0 条数据";
            this.labelCount.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // labelPage
            // 
            this.labelPage.BackColor = Color.Transparent;
            this.labelPage.ForeColor = Color.Black;
            this.labelPage.Location = new Point(406, 365);
            this.labelPage.Name = "labelPage";
            this.labelPage.Size = new Size(40, 12);
            this.labelPage.TabIndex = 39;
            this.labelPage.Text = "1/1";
            this.labelPage.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // nextPage
            // 
            this.nextPage.Font = new Font("微软雅黑", 9F);
            this.nextPage.ForeColor = Color.Black;
            this.nextPage.Location = new Point(452, 359);
            this.nextPage.Name = "nextPage";
            this.nextPage.Size = new Size(35, 23);
            this.nextPage.TabIndex = 38;
            this.nextPage.Text = ">";
            this.nextPage.UseVisualStyleBackColor = true;
            this.nextPage.Click += new EventHandler(this.nextPage_Click);
            // 
            // prePage
            // 
            this.prePage.Font = new Font("微软雅黑", 9F);
            this.prePage.ForeColor = Color.Black;
            this.prePage.Location = new Point(365, 359);
            this.prePage.Name = "prePage";
            this.prePage.Size = new Size(35, 23);
            this.prePage.TabIndex = 37;
            this.prePage.Text = "<";
            this.prePage.UseVisualStyleBackColor = true;
            this.prePage.Click += new EventHandler(this.prePage_Click);
            // 
            // flowPanel
            // 
            this.flowPanel.AutoScroll = true;
            this.flowPanel.BackColor = Color.White;
            this.flowPanel.BackgroundImageLayout = ImageLayout.Center;
            this.flowPanel.DrawBorder = false;
            this.flowPanel.ForeColor = Color.Black;
            this.flowPanel.Location = new Point(5, 79);
            this.flowPanel.Margin = new Padding(0);
            this.flowPanel.MatchSize = true;
            this.flowPanel.Name = "flowPanel";
            this.flowPanel.PageSize = 30;
            this.flowPanel.Size = new Size(490, 272);
            this.flowPanel.TabIndex = 36;
            // 
            // labelVisitCount
            // 
            this.labelVisitCount.AutoSize = true;
            this.labelVisitCount.Font = new Font("宋体", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.labelVisitCount.Location = new Point(383, 19);
            this.labelVisitCount.Name = "labelVisitCount";
            this.labelVisitCount.Size = new Size(70, 12);
            this.labelVisitCount.TabIndex = 29;
            this.labelVisitCount.Text = "浏览次数：";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(431, 56);
            this.label5.Name = "label5";
            this.label5.Size = new Size(29, 12);
            this.label5.TabIndex = 28;
            this.label5.Text = "类型";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(305, 56);
            this.label4.Name = "label4";
            this.label4.Size = new Size(29, 12);
            this.label4.TabIndex = 27;
            this.label4.Text = "时间";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(156, 56);
            this.label3.Name = "label3";
            this.label3.Size = new Size(53, 12);
            this.label3.TabIndex = 26;
            this.label3.Text = "访问人员";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(14, 56);
            this.label2.Name = "label2";
            this.label2.Size = new Size(53, 12);
            this.label2.TabIndex = 25;
            this.label2.Text = "访问记录";
            // 
            // labelFileName
            // 
            this.labelFileName.AutoEllipsis = true;
            this.labelFileName.Font = new Font("宋体", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.labelFileName.Location = new Point(58, 19);
            this.labelFileName.Name = "labelFileName";
            this.labelFileName.Size = new Size(319, 12);
            this.labelFileName.TabIndex = 24;
            this.labelFileName.Text = "文件名";
            // 
            // fileIcon
            // 
            this.fileIcon.Location = new Point(16, 9);
            this.fileIcon.Name = "fileIcon";
            this.fileIcon.Size = new Size(36, 36);
            this.fileIcon.TabIndex = 23;
            this.fileIcon.TabStop = false;
            // 
            // panel2
            // 
            this.panel2.BackColor = Color.Silver;
            this.panel2.Location = new Point(5, 75);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(490, 1);
            this.panel2.TabIndex = 22;
            // 
            // FileAttributesDialog
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(500, 420);
            this.Controls.Add(this.panel1);
            this.Name = "FileAttributesDialog";
            this.Padding = new Padding(1, 32, 1, 1);
            this.Load += new EventHandler(this.FileAttributesDialog_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((ISupportInitialize)(this.fileIcon)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Holds only the rows of the page shown now; each reply replaces the whole list.
        /// </summary>
        private List<FileAttrData> fileAttrDatas = new List<FileAttrData>();

        public FileAttributesDialog(NorsarelFileInfo norsarelFileInfo)
        {
            InitializeComponent();
            this.Text = "文件属性";
            this.norsarelFileInfo = norsarelFileInfo;
            labelFileName.Text = norsarelFileInfo.FileName;
            // The file name gives an index into the main form's small image list, so that list
            // must already hold an icon at every index this returns.
            int index = Util.GetFileIconId(norsarelFileInfo.FileName);
            Image img = Program.UI.MainForm.SmallImageList.Images[index];
            this.fileIcon.Image = img;
        }

        public void NetCallback(int requestType, params object[] param)
        {
            try
            {
                JObject jo = JObject.Parse(param[0] as string);
                bool success = Convert.ToBoolean(Util.GetJsonValue(jo.Children(), ("success")));
                string msg = Util.GetJsonValue(jo.Children(), ("msg"));

                if (!success)
                {
                    Util.ShowMessageBox(msg, MyMessageBoxIcon.Error, this);
                    return;
                }
                // Request type 0 is the tag GetFileUsedRecordDataPage uses, so only page replies
                // reach this branch.
                if (requestType == 0)
                {
                    JToken dataObj = jo["data"];
                    if (success && dataObj != null && dataObj is JObject)
                    {
                        currentPage = Util.ObjToInt32((dataObj as JObject)["currentPage"]);
                        totalRecords = Util.ObjToInt32((dataObj as JObject)["totalRecords"]);
                        pageTotal = Util.ObjToInt32((dataObj as JObject)["pageTotal"]);
                        // A reply with pageTotal 0, as for a file with no records, becomes 1. The
                        // label then reads like "1/1" and the next button stays disabled.
                        pageTotal = pageTotal <= 1 ? 1 : pageTotal;
                        labelCount.Text = "共 " + totalRecords + " 条数据";
                        labelPage.Text = currentPage + "/" + pageTotal;
                        // These flags keep the buttons within range. On page 1 of 3, previous is
                        // disabled, so currentPage - 1 is never requested below 1.
                        prePage.Enabled = currentPage > 1;
                        nextPage.Enabled = currentPage < pageTotal;
                        labelVisitCount.Text = "浏览次数：" + totalRecords;
                        // With a single page, the buttons and page label are hidden altogether.
                        SetPageVisible(pageTotal > 1);

                        JToken recordsObj = (dataObj as JObject)["datas"];
                        if (recordsObj != null && recordsObj is JArray)
                        {
                            fileAttrDatas.Clear();
                            fileAttrDatas = JsonConvert.DeserializeObject<List<FileAttrData>>((recordsObj as JArray).ToString());
                            // Rows are added with false and drawn once by UpdateView after the
                            // loop, instead of after each add.
                            flowPanel.ClearData(true);
                            int index = 0;
                            foreach (var fileAttrData in fileAttrDatas)
                            {
                                // Row numbers start at 1 on every page, so the first row of page 2
                                // is also numbered 1.
                                index++;
                                FileAttrItem formItem = new FileAttrItem(fileAttrData, index);
                                flowPanel.Add(formItem, false);
                            }
                            flowPanel.UpdateView();
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }


        private void SetPageVisible(bool v)
        {
            prePage.Visible = v;
            nextPage.Visible = v;
            labelPage.Visible = v;
        }

        private void prePage_Click(object sender, EventArgs e)
        {
            GetFileUsedRecordDataPage(currentPage - 1);
        }

        private void nextPage_Click(object sender, EventArgs e)
        {
            GetFileUsedRecordDataPage(currentPage + 1);
        }

        private void FileAttributesDialog_Load(object sender, EventArgs e)
        {
            GetFileUsedRecordDataPage(1);
        }

        private void GetFileUsedRecordDataPage(int page)
        {
            // The server returns 20 records per page, newest first by cTime, filtered to this file
            // and the current user's ids.
            string url = Program.UI.BasicUrl
                + "/company/getFileUsedRecordDataPage?order=cTime&asc=desc&count=20&page=" + page
                + "&fileId=" + norsarelFileInfo.Id
                + Util.GetUserMustIds(Program.MainController.UserInfo);
            // The 0 passed here comes back as requestType in NetCallback.
            NetRequestTask task = new NetRequestTask(0, this, null);
            task.Execute(url, true);
        }
    }
}
