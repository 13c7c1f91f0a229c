/*
 * Collects local files and folders that the user drags onto a list view, and lets the user remove
 * selected entries. On confirm, it hands the list of paths to a callback. Each list item stores
 * its full path in Tag. The duplicate check and GetFilePaths both read that Tag. Item icons are
 * positions in imageList1, which AddImageList fills in a fixed order. A background hint image
 * shows while the list is empty: it is cleared when items arrive and reloaded from resources when
 * removal empties the list. On OK, two or more paths totalling over 1 GiB are refused. Otherwise
 * the dialog closes with OK and calls actionCallback with code 217.
 */
using ControlExs;
using MobileCloud.Cooperation;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace MobileCloud.Dialog
{
    public class CreateBaukupDialog : BasicDialog
    {
        private IContainer components;
        private MyButton cancelbtn;
        private MyButton okbtn;
        private MyButton btnRemove;
        private ListView fileListView;
        private ImageList imageList1;
        private IActionCallback actionCallback;

        public CreateBaukupDialog(IActionCallback actionCallback)
        {
            InitializeComponent();
            this.actionCallback = actionCallback;
            // imageList1 is created in InitializeComponent, so it must exist before this call
            // fills it.
            AddImageList();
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
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CreateBaukupDialog));
            this.imageList1 = new ImageList(this.components);
            this.fileListView = new ListView();
            this.btnRemove = new MyButton();
            this.cancelbtn = new MyButton();
            this.okbtn = new MyButton();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = ColorDepth.Depth32Bit;
            this.imageList1.ImageSize = new Size(53, 53);
            this.imageList1.TransparentColor = Color.Transparent;
            // 
            // fileListView
            // 
            this.fileListView.AllowDrop = true;
            this.fileListView.BackgroundImage = (Image)resources.GetObject("fileListView.BackgroundImage");
            this.fileListView.BorderStyle = BorderStyle.None;
            this.fileListView.LargeImageList = this.imageList1;
            this.fileListView.Location = new Point(12, 37);
            this.fileListView.Name = "fileListView";
            this.fileListView.Size = new Size(414, 215);
            this.fileListView.TabIndex = 14;
            this.fileListView.UseCompatibleStateImageBehavior = false;
            this.fileListView.DragDrop += new DragEventHandler(this.listView1_DragDrop);
            this.fileListView.DragEnter += new DragEventHandler(this.listView1_DragEnter);
            // 
            // btnRemove
            // 
            this.btnRemove.Font = new Font("微软雅黑", 9F);
            this.btnRemove.Location = new Point(12, 269);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new Size(75, 23);
            this.btnRemove.TabIndex = 13;
            this.btnRemove.Text = "移除";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new EventHandler(this.btnRemove_Click);
            // 
            // cancelbtn
            // 
            this.cancelbtn.Font = new Font("微软雅黑", 9F);
            this.cancelbtn.Location = new Point(351, 269);
            this.cancelbtn.Name = "cancelbtn";
            this.cancelbtn.Size = new Size(75, 23);
            this.cancelbtn.TabIndex = 8;
            this.cancelbtn.Text = "取消";
            this.cancelbtn.UseVisualStyleBackColor = true;
            this.cancelbtn.Click += new EventHandler(this.cancelbtn_Click);
            // 
            // okbtn
            // 
            this.okbtn.Font = new Font("微软雅黑", 9F);
            this.okbtn.Location = new Point(268, 269);
            this.okbtn.Name = "okbtn";
            this.okbtn.Size = new Size(75, 23);
            this.okbtn.TabIndex = 7;
            this.okbtn.Text = "备份";
            this.okbtn.UseVisualStyleBackColor = true;
            this.okbtn.Click += new EventHandler(this.okbtn_Click);
            // 
            // CreateBaukupDialog
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(441, 301);
            this.Controls.Add(this.fileListView);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.cancelbtn);
            this.Controls.Add(this.okbtn);
            this.Cursor = Cursors.Default;
            this.Name = "CreateBaukupDialog";
            this.Text = "创建手动备份";
            this.ResumeLayout(false);
        }

        public void AddImageList()
        {
            // Clearing first keeps repeated calls from appending a second set. That matters
            // because item ImageIndex values are positions in this list: index 0 is the folder
            // icon used for directories. The value from Util.GetFileIconId is also used directly
            // as a position here.
            imageList1.Images.Clear();
            imageList1.ColorDepth = ColorDepth.Depth32Bit;

            //文件图标
            imageList1.Images.Add(Util.GetImage("Image.NewVersion.FileIcons.foldbig.png"));
            imageList1.Images.Add(Util.GetImage("Image.NewVersion.FileIcons.departmentbig.png"));
            imageList1.Images.Add(Util.GetImage("Image.NewVersion.FileIcons.sharesyncbig.png"));//”云文件夹
            imageList1.Images.Add(Util.GetImage("Image.NewVersion.FileIcons.mysharebig.png"));
            imageList1.Images.Add(Util.GetImage("Image.NewVersion.FileIcons.othersharebig.png"));
            imageList1.Images.Add(Util.GetImage("Image.NewVersion.FileIcons.docbig.png"));
            imageList1.Images.Add(Util.GetImage("Image.NewVersion.FileIcons.pptbig.png"));
            imageList1.Images.Add(Util.GetImage("Image.NewVersion.FileIcons.xlsbig.png"));
            imageList1.Images.Add(Util.GetImage("Image.NewVersion.FileIcons.pdfbig.png"));
            imageList1.Images.Add(Util.GetImage("Image.NewVersion.FileIcons.txtbig.png"));
            imageList1.Images.Add(Util.GetImage("Image.NewVersion.FileIcons.rarbig.png"));//ZIP
            imageList1.Images.Add(Util.GetImage("Image.NewVersion.FileIcons.jpgbig.png"));//png
            imageList1.Images.Add(Util.GetImage("Image.NewVersion.FileIcons.mp3big.png"));
            imageList1.Images.Add(Util.GetImage("Image.NewVersion.FileIcons.rmvbbig.png"));//MP4
            imageList1.Images.Add(Util.GetImage("Image.NewVersion.FileIcons.unknowbig.png"));//其它文件图标
            imageList1.Images.Add(Util.GetImage("Image.NewVersion.FileIcons.backup_doing.png"));
            imageList1.Images.Add(Util.GetImage("Image.NewVersion.FileIcons.backup_pause.png"));
            imageList1.Images.Add(Util.GetImage("Image.NewVersion.FileIcons.backup_complete.png"));
        }

        private List<FileInfo> selectFiles = new List<FileInfo>();

        /** 拖拽进入 */

        private void listView1_DragEnter(object sender, DragEventArgs e)
        {
            // Only file-drop data gets a non-None effect. Any other data is refused, so DragDrop
            // does not fire for it.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Move;//移动
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /** 拖拽放下 */

        private void listView1_DragDrop(object sender, DragEventArgs e)
        {
            string[] filenames = ((string[])e.Data.GetData(DataFormats.FileDrop, true));

            AddFileListViewItem(filenames);
        }

        private void AddFileListViewItem(string[] filenames)
        {
            // Layout is suspended so that adding many dropped paths does not re-layout the list
            // after each item.
            fileListView.SuspendLayout();
            foreach (string filepath in filenames)
            {
                // Duplicates are skipped by an ordinal, case-sensitive string comparison against
                // stored Tags. Dropping the same path twice adds one item.
                if (!isContain(filepath))
                {
                    ListViewItem item = new ListViewItem();
                    if (Util.isDirectory(filepath))
                    {
                        item.ImageIndex = 0;
                    }
                    else
                    {
                        item.ImageIndex = Util.GetFileIconId(filepath);
                    }
                    // FileInfo is used for folders too. For "C:\docs\a.xls", Text becomes "a.xls"
                    // and Tag keeps the full path.
                    FileInfo file = new FileInfo(filepath);
                    item.Text = file.Name;
                    item.Tag = file.FullName;
                    fileListView.Items.Add(item);
                }
            }

            fileListView.ResumeLayout();
            // Clearing the background once the list has items keeps the hint image from showing
            // behind the icons.
            if(fileListView.Items.Count > 0)
            {
                fileListView.BackgroundImage = null;
            }
        }

       private bool isContain(string filePath)
        {
            foreach (ListViewItem item in fileListView.Items)
            {
                string tag = item.Tag as string;
                if (!string.IsNullOrEmpty(tag) && tag.Equals(filePath))
                    return true;

            }
            return false;
        }

        /* 移除选中文件 */
        private void RemoveSelectItems()
        {
            if(fileListView.SelectedItems.Count < 1)
            {
                Util.ShowMessageBox("请选择要移除的文件", MyMessageBoxIcon.Warning, this);
                return;
            }

            // The loop runs backwards because each removal shrinks SelectedItems. A forward index
            // would skip every other selected item.
            for (int i = fileListView.SelectedItems.Count - 1; i >= 0; i--)
            {
                ListViewItem item = fileListView.SelectedItems[i];
                fileListView.Items.Remove(item);
            }
            if(fileListView.Items.Count == 0)
            {
                // The hint image was set to null when items were added, so it has to be loaded
                // again from the form's resources.
                ComponentResourceManager resources = new ComponentResourceManager(typeof(CreateBaukupDialog));
                fileListView.BackgroundImage = (Image)resources.GetObject("fileListView.BackgroundImage");
            }
        }

        /** 移除 */
        private void btnRemove_Click(object sender, EventArgs e)
        {
            RemoveSelectItems();
        }

        /** 关闭 */

        private void cancelbtn_Click(object sender, EventArgs e)
        {
            // Setting DialogResult lets the code that showed the dialog see the cancel.
            this.DialogResult = DialogResult.Cancel; ;
            this.Close();
        }

        /* 获取要备份的文件路径集合 */
        public List<string> GetFilePaths()
        {
            // Paths come back in list-view order. Items whose Tag is null or empty are left out.
            List<string> filesPaths = new List<string>();
            foreach(ListViewItem item in fileListView.Items)
            {
                string tag = item.Tag as string;
                if (!string.IsNullOrEmpty(tag))
                {
                    filesPaths.Add(tag);
                }
            }
            return filesPaths;
        }

        /** 确定 */

        private void okbtn_Click(object sender, EventArgs e)
        {
            if (fileListView.Items.Count == 0)
            {
                Util.ShowMessageBox("请添加备份文件", MyMessageBoxIcon.Warning ,this);
                return;
            }

            List<string> filepaths = GetFilePaths();


            // 备份限制大小（防止用户一次性备份过大的文件）
            if(filepaths.Count > 1)
            {
                long size = 0;
                foreach(string filepath in filepaths)
                {
                    size += Util.GetDirectoryLength(filepath);
                }
                // 1024L*1024*1024 is 1,073,741,824 bytes. Two 600 MiB entries sum to about 1.17
                // GiB and are rejected. Util.GetDirectoryLength is called for file and folder
                // paths alike.
                if(size > 1024L*1024*1024)
                {
                    Util.ShowMessageBox("备份的多个文件大小已超过了1G，请整理到一个文件夹下进行备份!", MyMessageBoxIcon.Warning,null);
                    return;
                }
            }
            // The dialog closes before the callback runs. The callback receives action code 217
            // with an array of the OK result and the path list.
            this.DialogResult = DialogResult.OK;
            this.Close();
            actionCallback.ActionCallback(217, new object[] { DialogResult.OK, filepaths});
            
        }
    }
}
