/*
 * Shows one full-text search hit: the file name, the matched content fragments rendered as HTML,
 * and two links. "查看全文>>" fetches the file's details from the server and opens it through the file
 * view model. "跳转" switches the main window to the folder that holds the file. Both links call
 * GetFileInfo, which requests the file's record by id and maps the JSON to a NorsarelFileInfo. The
 * static File property holds the last file reached through "跳转", shared by every instance.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;

namespace MobileCloud
{
    /// <summary>
    /// 文件检索结果列表窗口
    /// </summary>
    public class SearchResultItem : UserControl
    {
        private SearchResultObject data;
        /// <summary>
        /// Static, so every result item writes to and reads this one value; turnSrc_Click sets it
        /// after navigating.
        /// </summary>
        private static NorsarelFileInfo file = null;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.WebBrowser webBrowser;
        private System.Windows.Forms.Label fileName;
        private System.Windows.Forms.Label turnSrc;
        private System.Windows.Forms.Label readFile;

        public static NorsarelFileInfo File
        {
            get { return SearchResultItem.file; }
            set { SearchResultItem.file = value; }
        }

        public SearchResultItem()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Joins each content fragment followed by &lt;br&gt; into one HTML page. It then sizes the
        /// browser to the lowest element bottom plus 10 pixels, and the item to that plus its top
        /// and bottom padding. With a lowest bottom of 120, the browser is 130 high and the item 25
        /// + 130 + 25 = 180.
        /// </summary>
        public void SetData(SearchResultObject searchResultObject) {
            this.data = searchResultObject;
            this.fileName.Text = data.fileName;
            String text = "<html><body>";
            foreach (String content in searchResultObject.contentList) {
                text += content;
                text += "<br>";
            }
            text += "</body></html>";
            this.webBrowser.DocumentText = text;
            // Mono's WebBrowser has no engine and so no Document; the item keeps its designer height.
            if (this.webBrowser.Document == null) return;
            Int32 maxHeight = 0;
            Int32 bottom;
            HtmlElementCollection htmlElementCollection = this.webBrowser.Document.All;
            foreach (HtmlElement element in htmlElementCollection) {
                bottom = 0;
                bottom = element.OffsetRectangle.Bottom;
                if (bottom > maxHeight) {
                    maxHeight = bottom;
                }
            }
            this.webBrowser.Height = maxHeight + 10;
            this.Height = this.Padding.Top + this.webBrowser.Height + this.Padding.Bottom;
        }

        /// <summary>
        /// 查看文件
        /// </summary>
        private void readFile_Click(object sender, EventArgs e)
        {
            // A null result (failed request or unexpected reply) makes the click do nothing.
            NorsarelFileInfo fileInfo = GetFileInfo();
           
            if (fileInfo != null)
            {
                Program.MainController.FileViewModel.DownlaodFile(fileInfo, true, 
                    Program.MainController.PreWorkspace, 1);
            }
        }

        /// <summary>
        /// 跳转文件路径
        /// </summary>
        private void turnSrc_Click(object sender, EventArgs e)
        {
            // Navigation happens only while the safe box is unlocked. After navigating, the file
            // info is fetched again and stored in the shared static field.
            if (!Program.UI.MainForm.MainMenubar.MenuSafeBox.IsLocked())
            {
                TurnToSrc();
                file = GetFileInfo();
                return;
            }
          
        }

        /// <summary>
        /// 跳转到源文件位置
        /// </summary>
        private void TurnToSrc()
        {
            NorsarelFileInfo fileInfo = GetFileInfo();
            if (fileInfo == null)
            {
                return;
            }
            // The previous workspace is read before any branch below changes the current
            // workspace, because the share-center check at the end depends on it.
            WorkSpaceEnum preWork = Program.MainController.PreWorkspace;
            string parentId = fileInfo.ParentId; //跳转父目录

            //个人中心文件
            if (Convert.ToInt32(fileInfo.OwnerType) == (int)OwnerType.OWNER_PERSONAL)
            {
                Program.MainController.CurrentWorkspace = WorkSpaceEnum.PERSONAL_CENTER_MY_DOCUMENT;
                Program.UI.MainForm.ChangeContentView(ContentView.FILE_LIST_VIEW);
                Program.UI.MainForm.MainMenubar.SetMenuByActionType((int)MenuActionEnum.DOCUMENT_LIST, false);
                Program.MainController.FileViewModel.DoActionAboutFile((int)PageActionEnum.NAV_CURRENT_OBJECTS,
                    parentId); //展示父目录
                
            }
            // 安全箱中文件
            else if (Convert.ToInt32(fileInfo.OwnerType) == (int)OwnerType.OWNER_SAFEBOX)
            {
                Program.MainController.CurrentWorkspace = WorkSpaceEnum.SAFE_BOX_MY_DOCUMENT;
                Program.UI.MainForm.ChangeContentView(ContentView.FILE_LIST_VIEW);
                Program.UI.MainForm.MainMenubar.SetMenuByActionType((int)MenuActionEnum.SHOW_SAFE_BOX, false);
                Program.MainController.FileViewModel.DoActionAboutFile((int)PageActionEnum.NAV_CURRENT_OBJECTS,
                    parentId); //展示父目录
                
            }
            //共享文件夹中文件
            else if (Convert.ToInt32(fileInfo.OwnerType) == (int)OwnerType.OWNER_GROUP)
            {
                Program.MainController.CurrentWorkspace = WorkSpaceEnum.TRANSFER_FFT_FILE;
                Program.UI.MainForm.ChangeContentView(ContentView.FILE_LIST_VIEW);
                Program.UI.MainForm.MainMenubar.SetMenuByActionType((int)MenuActionEnum.FFT_FILE, false);
                Program.MainController.FileViewModel.ClearView();
                Program.MainController.FileViewModel.RequestFFTFileList(parentId, "ctime");
            }

            //个人中心 共享中心 需特殊处理
            if (preWork == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER ||
                preWork == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE)
            {
                NorsarelFileInfo norsarelFileInfo = new NorsarelFileInfo();
                norsarelFileInfo.Id = data.fileId;
                norsarelFileInfo.FileName = data.fileName;
                norsarelFileInfo.ParentId = data.parentId; //跳转到文件父目录下
                norsarelFileInfo.ObjData = data.objdata;

                Program.MainController.CurrentWorkspace = WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE;
                Program.UI.MainForm.ChangeContentView(ContentView.FILE_LIST_VIEW);
                Program.UI.MainForm.MainMenubar.SetMenuByActionType((int)MenuActionEnum.SHARE_CENTER_FILE, false);
                Program.MainController.FileViewModel.DoActionAboutFile((int)PageActionEnum.NAV_CURRENT_OBJECTS, norsarelFileInfo);
            }
        }

        private NorsarelFileInfo GetFileInfo()
        {
            // The user identifiers from Util.GetUserMustIds are appended directly after the fileId
            // parameter.
            string url = Program.UI.BasicUrl + "/personalcontrol/getFileInfo?fileId="
                    + data.fileId+ Util.GetUserMustIds(Program.UI.UserInfo);


            string result = WebToolkit.GetWebRequest(url, null);
            if (!string.IsNullOrEmpty(result))
            {
                // JObject.Parse throws on a reply that is not valid JSON, and nothing here catches
                // the exception.
                JObject obj = JObject.Parse(result);

                bool success = Convert.ToBoolean(Util.GetJsonValue(obj.Children(), "success"));
                if (success)
                {
                    // This local shadows the data field, so inside this block it is the JSON
                    // token, not the search result.
                    JToken data = obj["data"];
                    if (data != null)
                    {
                        if (data is JObject)
                        {
                            NorsarelFileInfo fileInfo = parseFileObject((JObject)data);
                            fileInfo.ObjType =FileObjectType.FileObjectView;//文件类型
                            return fileInfo;
                        }
                    }
                }
            }
            return null;
        }

        private NorsarelFileInfo parseFileObject(JObject jobj)
        {
            JObject item = jobj;
            // An empty size defaults to "0", so FileSize becomes 0. fileType has no such default
            // before Convert.ToInt32.
            NorsarelFileInfo file = new NorsarelFileInfo()
            {
                Id = Util.objToString(item["id"]),
                ParentId = Util.objToString(item["parentId"]),
                OwnerType = Util.objToString(item["ownerType"]),
                OwnerId = Util.objToString(item["ownerId"]),
                FileType = Convert.ToInt32(Util.objToString(item["fileType"])),
                FileName = Util.objToString(item["fileName"]),
                NorsarelFileName = Util.objToString(item["norsarelFileName"]),
                FileSize = Convert.ToInt64(String.IsNullOrEmpty(Util.objToString(item["size"])) ? "0" : 
                    Util.objToString(item["size"])),
                Hash = Util.objToString(item["hash"]),
                Ctime = Util.objToString(item["ctime"]),
                Mtime = Util.objToString(item["mtime"])

            };

            return file;
        }

        private void SearchResultItem_Resize(object sender, EventArgs e)
        {
            // Keeps "跳转" right-aligned at the top and "查看全文>>" right-aligned 5 pixels below the
            // browser. With the designer browser width of 617 and a link width of 29, "跳转" sits at
            // x = 588.
            this.turnSrc.Location = new System.Drawing.Point(this.webBrowser.Width-this.turnSrc.Width, 7);
            this.readFile.Location = new System.Drawing.Point(this.webBrowser.Width - this.readFile.Width, this.webBrowser.Bottom + 5);

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The browser fills the area inside the 25-pixel top and bottom padding. This leaves room
        /// for the name and "跳转" above it and "查看全文&gt;&gt;" below.
        /// </summary>
        private void InitializeComponent()
        {
            this.webBrowser = new System.Windows.Forms.WebBrowser();
            this.fileName = new System.Windows.Forms.Label();
            this.turnSrc = new System.Windows.Forms.Label();
            this.readFile = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // webBrowser
            // 
            this.webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser.Location = new System.Drawing.Point(5, 25);
            this.webBrowser.Margin = new System.Windows.Forms.Padding(0);
            this.webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.Size = new System.Drawing.Size(617, 144);
            this.webBrowser.TabIndex = 0;
            // 
            // fileName
            // 
            this.fileName.AutoSize = true;
            this.fileName.Location = new System.Drawing.Point(13, 7);
            this.fileName.Name = "fileName";
            this.fileName.Size = new System.Drawing.Size(41, 12);
            this.fileName.TabIndex = 1;
            this.fileName.Text = "文件名";
            // 
            // turnSrc
            // 
            this.turnSrc.AutoSize = true;
            this.turnSrc.Cursor = System.Windows.Forms.Cursors.Hand;
            this.turnSrc.ForeColor = System.Drawing.Color.Blue;
            this.turnSrc.Location = new System.Drawing.Point(576, 7);
            this.turnSrc.Name = "turnSrc";
            this.turnSrc.Size = new System.Drawing.Size(29, 12);
            this.turnSrc.TabIndex = 2;
            this.turnSrc.Text = "跳转";
            this.turnSrc.Click += new System.EventHandler(this.turnSrc_Click);
            // 
            // readFile
            // 
            this.readFile.AutoSize = true;
            this.readFile.Cursor = System.Windows.Forms.Cursors.Hand;
            this.readFile.ForeColor = System.Drawing.Color.Red;
            this.readFile.Location = new System.Drawing.Point(540, 176);
            this.readFile.Name = "readFile";
            this.readFile.Size = new System.Drawing.Size(65, 12);
            this.readFile.TabIndex = 3;
            this.readFile.Text = "查看全文>>";
            this.readFile.Click += new System.EventHandler(this.readFile_Click);
            // 
            // SearchResultItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.readFile);
            this.Controls.Add(this.turnSrc);
            this.Controls.Add(this.fileName);
            this.Controls.Add(this.webBrowser);
            this.Name = "SearchResultItem";
            this.Padding = new System.Windows.Forms.Padding(5, 25, 5, 25);
            this.Size = new System.Drawing.Size(627, 194);
            this.Resize += new System.EventHandler(this.SearchResultItem_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
