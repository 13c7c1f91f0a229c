/*
 * Lists attachments as checkable rows and downloads the checked ones into a folder the user picks.
 * The constructor adds one AttachmentItem per AttachmentInfo to the flow panel. The download
 * button gathers the checked rows into the shared items list and opens a folder picker whose
 * handle event is wired to FolderBrowserDialogThreadHandle. That handler asks about overwriting
 * files that already exist, marks skipped rows by clearing defaultDownload, then downloads the
 * rest.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;
using GalroFen;
using System.IO;
using GalroFen.Dialog;
using ControlExs;

namespace MobileCloud
{
	public partial class AttachmentDialog : MobileCloud.BasicDialog
	{
		

		private List<AttachmentInfo> fileList;
		private NoticeObject noticeObject;
		
        private List<AttachmentItem> items = new List<AttachmentItem>();
		public AttachmentDialog(List<AttachmentInfo> fileList, NoticeObject noticeObject)
		{
			InitializeComponent();
			this.fileList = fileList;
			this.noticeObject= noticeObject;
			this.flowLayoutPanel.SuspendLayout();
			foreach (AttachmentInfo file in fileList) {
				AttachmentItem item = new AttachmentItem (file);
				item.BackColor = Color.Transparent;
				// Leaves room for the row's horizontal padding plus 30 pixels; with zero padding a
				// row is 517 - 30 = 487 wide.
				item.Width = this.flowLayoutPanel.Width-item.Padding.Left-item.Padding.Right -30;
				this.flowLayoutPanel.Controls.Add (item);
			}
			this.flowLayoutPanel.ResumeLayout();
		}

        private void btnDownload_Click(object sender, EventArgs e)
        {
            // Cleared on each click so rows chosen on an earlier click are not carried over.
            items.Clear();
            foreach (Control c in flowLayoutPanel.Controls)
            {
                // The constructor adds only AttachmentItem controls to this panel.
                AttachmentItem item = c as AttachmentItem;
                if (item.Checked())
                {
                    items.Add(item);
                }
                
            }
            if (items.Count < 1)
            {
                Util.ShowMessageBox("请选择附件", MyMessageBoxIcon.Warning, Program.UI.MainForm);
            }
            else
            {
                FolderBrowserDialogThread thread = new FolderBrowserDialogThread(this, "请选择文件保存路径：");
                thread.handle += FolderBrowserDialogThreadHandle;
                thread.Show();
            }
        }

        private void FolderBrowserDialogThreadHandle(object sender, string path)
        {
            // choose stays true until the overwrite dialog returns flag set; after that no more
            // prompts appear and the last answer kept in reslut applies to later existing files.
            // reslut starts as OK, so a file is downloaded unless a Cancel answer applies to it.
            bool choose = true;
            MobileCloud.Dialog.ReslutDialog reslut = new MobileCloud.Dialog.ReslutDialog();
            reslut.flag = false;
            reslut.result = DialogResult.OK;
            foreach (AttachmentItem item in items)
            {
                String _path = path + "\\" + item.AttachmentInfo.fileName;
                if (File.Exists(_path))
                {
                    if (choose)
                    {
                        MobileCloud.Dialog.FileChangeDialog change = new MobileCloud.Dialog.FileChangeDialog(_path, false);
                        reslut = change.Show();
                        if (reslut.flag)
                        {
                            choose = false;
                        }
                        if(reslut.result == DialogResult.Cancel)
                        {
                            item.defaultDownload = false;
                            continue;
                        }

                    }
                }
                // Once prompting has stopped, a remembered Cancel skips every further file that
                // already exists.
                if (reslut.result == DialogResult.Cancel && choose == false && File.Exists(_path))
                {
                    item.defaultDownload = false;
                }
            }
            // Skipped rows get defaultDownload set back to true for the next download.
            foreach (AttachmentItem item in items)
            {
                if (item.defaultDownload)
                {
                    item.DownlaodFile(false, noticeObject, path);
                }
                else
                {
                    item.defaultDownload = true;
                }
            }
        }
	}
}
