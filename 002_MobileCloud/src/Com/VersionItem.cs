/*
 * A Windows Forms row control that shows one file version (number, time, operator) and offers
 * three clickable labels: view, restore and download. Viewing either writes a properties file that
 * describes the version and hands it to an external document editor, or queues a download into the
 * user's default folder. Downloading first asks for a folder through a dialog whose handle event
 * carries on the work. Restoring goes through a confirmation box whose callback sends a request,
 * and the server's reply comes back through NetCallback and is forwarded to ParentCallback. The
 * share-center workspace switches to share endpoints, and to another site's URL when the parent's
 * JSON carries otherSiteId.
 */
using ControlExs.ControlExs.Controls.MessageBox;
using MobileCloud.Dialog;
using MobileCloud.EnterpriseLibrary;
using MobileCloud.FileTransfer;
using MobileCloud.Properties;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ControlExs;
using GalroFen.Dialog;
using GalroFen;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Management;
using System.Text;
using System.Web;
using System.Windows.Forms;

namespace MobileCloud.Com
{
	public class VersionItem : UserControl, INetCallback, IMsgboxCallback
	{
		// Methods
		public VersionItem(NorsarelFileInfo parentFileInfo, VersionFileInfo fileInfo, WorkSpaceEnum workspace, Form owner,bool isCurrentVersion=false)
		{
			InitializeComponent();
			this.parentFileInfo = parentFileInfo;
			this.workspace = workspace;
			this.fileInfo = fileInfo;
			this.labelNumber.Text = fileInfo.versionNum.ToString();
			this.labelTime.Text = fileInfo.ctime;
			this.labelUserName.Text = fileInfo.operateUserName;
			if (owner != null)
			{
				this.owner = owner;
			}
			// Permissions are taken from the Tag of the folder currently open in the main view. If
			// anything here throws, the labels keep their designer default, which is enabled.
			try
			{
				string parentId = Program.MainController.FileViewModel.CurrentParentFile.Tag.ToString();
				bool permissonRead = MenuEpLibFile.GetPermission(parentId, PermissonIndex.PermissonRead);
				bool permissonUpload = MenuEpLibFile.GetPermission(parentId, PermissonIndex.PermissonUpload);
				bool permissonOutlib = MenuEpLibFile.GetPermission(parentId, PermissonIndex.PermissonOutLib);
				this.Read.Enabled = permissonRead;
				this.regain.Enabled = permissonUpload;//还原是上传权限
				this.download.Enabled = permissonOutlib;
			}
			catch
			{

			}
			// This runs after the permission block, so the current version never offers restore,
			// whatever the upload permission says.
			if (isCurrentVersion)
			{
				this.labelNumber.Text = "当前";
				this.regain.Enabled = false;
			}
		}

		private void Read_Click(object sender, EventArgs e)
		{
			this.DownlaodFile(true);
		}

		private void regain_Click(object sender, EventArgs e)
		{
			// 0x2b is 43, the dialog type that MsgboxCallback checks before it calls
			// RestoreVersion.
			MyMessageBox.Show(this.owner, "确定将该版本还原为最新版本吗？", "还原提示", MyMessageBoxIcon.Question, MyMessageBoxButtons.OKCancel, this, 0x2b, new object[0]);
		}

		private void download_Click(object sender, EventArgs e)
		{
			this.DownlaodFile(false);
		}

		private void RestoreVersion()
		{
			// Version 1 sends its own id as sourceId. A later version, such as version 3, sends
			// versionSourceId instead.
			int num = Util.ObjToInt32(fileInfo.versionNum);
			string sourceId = fileInfo.id;
			if (num > 1)
			{
				sourceId = fileInfo.versionSourceId;
			}
			if (workspace == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE)
			{
				string url = "";
				string otherSiteId = parentFileInfo.GetStringValueOfJson("otherSiteId");
				if (!string.IsNullOrEmpty(otherSiteId))
				{
					string otherSiteURL = parentFileInfo.GetStringValueOfJson("otherSiteURL");
					string siteManager = parentFileInfo.GetStringValueOfJson("otherSiteManager");
					string sitePassWd = parentFileInfo.GetStringValueOfJson("otherSitePassWd");
					url = otherSiteURL + "/otherSiteFileShare/restoreVersion?ownerType=0" +
						"&sourceId=" + sourceId + "&versionId=" + fileInfo.id +
						Util.GetUserMustIds(Program.MainController.UserInfo)+
						"&siteManager=" + siteManager +
						"&sitePassWd=" + sitePassWd +
						"&shareId=" + shareId;
				}
				else
				{
					url = 
					Program.UI.BasicUrl + "/fileShare/restoreVersion?ownerType=0" +
						"&sourceId=" + sourceId + "&versionId=" + fileInfo.id+"&shareId="+shareId+
						Util.GetUserMustIds(Program.MainController.UserInfo);
				}
				
				// Request type 18 routes the server's JSON reply to NetCallback, which passes it
				// on to ParentCallback.
				NetRequestTask task = new NetRequestTask(18, this);
				task.Execute(url, true);
			}
			else
			{
				string url = Program.UI.BasicUrl + "/personalcontrol/restoreVersion?"
					+ "ownerType=0&sourceId=" + sourceId + "&versionId=" + fileInfo.id +
					Util.GetUserMustIds(Program.MainController.UserInfo);
				NetRequestTask task = new NetRequestTask(18, this);
				task.Execute(url, true);
			}
		}

		public void DownlaodFile(bool isOpen)
		{
			UserInfo userInfo = Program.UI.UserInfo;
			string path = null;
			// The flag is kept in a field, and FolderBrowserDialogThreadHandle reads it later to
			// pick the download task type.
			this.isOpen = isOpen;

			if (isOpen)
			{
				//get defualt path
				path = userInfo.UserDefaultFilePath;

				// Files the external editor can handle bypass the download when local editing is
				// off. A properties file is written and passed to the editor instead.
				if (!Program.FileEditedLocally && Util.IsOpenByNorsarelOffice(fileInfo.fileName))
				{
					string equipment = "";
					if (workspace == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE)
					{
						string otherSiteURL = parentFileInfo.GetStringValueOfJson("otherSiteURL");
						string sourceId = parentFileInfo.GetStringValueOfJson("sourceId");
						string otherSiteId = parentFileInfo.GetStringValueOfJson("otherSiteId");
						string siteManager = parentFileInfo.GetStringValueOfJson("otherSiteManager");
						string sitePassWd = parentFileInfo.GetStringValueOfJson("otherSitePassWd");
						string shareId = parentFileInfo.GetStringValueOfJson("shareId");
						string host = string.IsNullOrEmpty(otherSiteId) ? Util.UrlEncodeUTF8(Program.UI.BasicUrl) : Util.UrlEncodeUTF8(otherSiteURL);
						equipment =
							"host=" + host + "&fileId=" + fileInfo.id + "&fileParentId=" + fileInfo.parentId +
							"&fileLength=" + fileInfo.size +
							"&userId=" + userInfo.UserId + "&sessionId=" + userInfo.SessionId + "&ownerId=" +
							fileInfo.ownerId + "&fileName=" +
							Util.UrlEncodeUTF8(Util.UrlEncodeUTF8(fileInfo.fileName)) +
							 "&ownerType=0&isVersionCompare=false&needLock=true&hasDownload=true&siteId=" + otherSiteId +
							"&siteManager=" + siteManager + "&sitePassWd=" + sitePassWd + "&readOnly=true&shareId=" + shareId +
							"&needDecode=true&versionType=1";
					}
					else
					{
						equipment =
							"host=" + Util.UrlEncodeUTF8(Program.UI.BasicUrl) + "&fileId=" + fileInfo.id + "&fileParentId=" + fileInfo.parentId +
							 "&userId=" + userInfo.UserId + "&sessionId=" + userInfo.SessionId + "&ownerId=" +
							fileInfo.ownerId + "&fileLength=" + fileInfo.size + "&fileName=" +
							Util.UrlEncodeUTF8(Util.UrlEncodeUTF8(fileInfo.fileName)) +
							 "&ownerType=" + fileInfo.ownerType + "&isVersionCompare=false&hasDownload=true"+
							 "&readOnly=true&versionType=1&needDecode=true";
					}
					// The name is built from the current time down to four fractional-second
					// digits. The hour uses the 12-hour format hh.
					string fileName = DateTime.Now.ToString("yyyyMMddhhmmssffff");
					string attachTempPath = userInfo.UserDefaultFilePath + "\\open\\temp\\";
					if (!Directory.Exists(attachTempPath))
					{
						try
						{
							Directory.CreateDirectory(attachTempPath);
						}
						catch (Exception ex)
						{
							return;
						}
					}
					attachTempPath += fileName + ".properties";
					// The file is opened with OpenOrCreate, and the UTF-8 bytes of the query
					// string are written from the start.
					FileStream fs = new FileStream(attachTempPath, FileMode.OpenOrCreate, FileAccess.Write);
					byte[] b = Encoding.UTF8.GetBytes(equipment);
					fs.Write(b, 0, b.Length);
					fs.Close();
					string attachPath1 = attachTempPath;
					OpenFileByNorsarelOffice(attachPath1);
					return;
				}

				// If no default path is set, viewing does nothing at all.
				if (!String.IsNullOrEmpty(path))
				{
					string ownerId = fileInfo.ownerId;
                    string localName = Path.GetFileName(fileInfo.fileName);
                    // Only fileType 1 keeps its plain name. For example, a.docx with any other
                    // type is saved as path\a.docx.zip.
                    string savePath = fileInfo.fileType == 1 ? path + "\\" + localName
                        : path + "\\" + localName + ".zip";
					string url = Program.UI.BasicUrl + "/company/downloadVersionFile"
						+ "?ownerId=" + ownerId + "&ownerType=1&fileId=" + fileInfo.id +
						Util.GetUserMustIds(Program.MainController.UserInfo);
					// Inside the view branch isOpen is true, so this always creates task type 4.
					DownloadFileTask downloadTask = new DownloadFileTask(isOpen ? 4 : 3, this);
					downloadTask.Execute(url, savePath, fileInfo.size, fileInfo.hash);
					Program.MainController.FileTransferManage.AddDownloadTask(downloadTask, true, false, true);
					//打开文件管理界面
					Program.MainController.FileTransferManage.ShowView();
				}
			}
			else//比如另存为,就直接弹出目录,然后下载
			{
				GalroFen.Dialog.FolderBrowserDialogThread dlg = new FolderBrowserDialogThread(Program.UI.MainForm, "请选择文件保存路径：");
				dlg.handle += FolderBrowserDialogThreadHandle;
				dlg.Show();

			}
		}

		private void FolderBrowserDialogThreadHandle(object sender, string path)
		{
			// Any result other than Cancel from the overwrite dialog lets the download go ahead.
			ReslutDialog res;
			res.flag = true;
			res.result = DialogResult.OK;
			var ownerId = fileInfo.ownerId;
			var flag = true;
			if (!string.IsNullOrEmpty(path))
			{
				var localName = Path.GetFileName(fileInfo.fileName);
				var filepath = fileInfo.fileType == 1 ? path + @"\" + localName 
					: path + @"\" + localName + ".zip";
				var url = Program.UI.BasicUrl + "/personalcontrol/brokenPointDownload?" +
				   "ownerId=" + ownerId + "&ownerType=0&fileId=" + fileInfo.id +
				  Util.GetUserMustIds(Program.MainController.UserInfo);

				if (File.Exists(filepath))
				{
					var dialog = new FileChangeDialog(filepath, false);
					res = dialog.Show();
					if (res.result == DialogResult.Cancel)
					{
						flag = false;
					}
				}
				if (flag)
				{
					// For a share from another site, the download goes to that site with its
					// manager credentials and shareId, then returns early so the default task
					// below is not queued as well.
					if (workspace == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER_FILE)
					{
						var otherSiteId = parentFileInfo.GetStringValueOfJson("otherSiteId");
						if (!string.IsNullOrEmpty(otherSiteId))
						{
							var shareId = parentFileInfo.GetStringValueOfJson("shareId");
							var otherSiteURL = parentFileInfo.GetStringValueOfJson("otherSiteURL");
							var siteManager = parentFileInfo.GetStringValueOfJson("otherSiteManager");
							var sitePassWd = parentFileInfo.GetStringValueOfJson("otherSitePassWd");
							url = otherSiteURL + "/otherSiteFileShare/download?ownerId=" + fileInfo.ownerId + "&ownerType=0" +
								"&fileId=" + fileInfo.id + Util.GetUserMustIds(Program.MainController.UserInfo) + 
								"&versionType=1"+
								"&siteManager=" + siteManager + "&sitePassWd=" + sitePassWd + "&shareId=" + shareId;
							DownloadFileTask downloadTask2 = new DownloadFileTask(isOpen ? 4 : 3, this);
							downloadTask2.Execute(url, filepath, fileInfo.size, fileInfo.hash);
							Program.MainController.FileTransferManage.AddDownloadTask(downloadTask2, true, true, false);
							//打开文件管理界面
							Program.MainController.FileTransferManage.ShowView();
							return;
						}
					}

					DownloadFileTask downloadTask = new DownloadFileTask(isOpen ? 4 : 3, this);
					// Unlike the other-site branch, this Execute call passes an extra true
					// argument.
					downloadTask.Execute(url, filepath, fileInfo.size, fileInfo.hash,true);
					Program.MainController.FileTransferManage.AddDownloadTask(downloadTask, true, true, false);
					//打开文件管理界面
					Program.MainController.FileTransferManage.ShowView();
				}
			}
		}

		private void OpenFileByNorsarelOffice(string url)
		{
			// An empty result means no editor was found, so the user is offered the installer
			// instead.
			string officePath = Util.SearchNorsarelOffice("norsarel\\shell\\open", "");
			if (!string.IsNullOrEmpty(officePath))
			{
				try
				{
					StringBuilder transmitPath = new StringBuilder();
					transmitPath.Append("\"");
					transmitPath.Append(url);
					transmitPath.Append("\"");
					System.Diagnostics.Process.Start(officePath, "norsarel://" + transmitPath.ToString());//启动office进程
				}
				catch (Exception ex)
				{

					Util.ShowMessageBox("文档编辑器启动失败", MyMessageBoxIcon.Error,Program.UI.MainForm);
				}

			}
			else
			{

				// 0x2c is 44. On OK, MsgboxCallback opens the setup executable under BasicUrl.
				MyMessageBox.Show(Program.UI.MainForm, "嘿，文档编辑器尚未安装，点击确定下载安装吧!",
					   "安装提示", MyMessageBoxIcon.Question, MyMessageBoxButtons.OKCancel, this, 0x2c);
			}
		}

		public void NetCallback(int requestType, params object[] param)
		{
			try
			{
				// param[0] must be the server's JSON text. Parse errors and any other exception in
				// this method are caught and ignored.
				JObject json = JObject.Parse((string)param[0]);
				IEnumerable<JToken> list = json.Children();
				bool success = Convert.ToBoolean(Util.GetJsonValue(list, "success"));
				string msg = Util.GetJsonValue(list, "msg");
				if (!success)
				{

					Util.ShowMessageBox("操作失败：" + msg, MyMessageBoxIcon.Error,Program.UI.MainForm);
					return;
				}
				else
				{
					if (requestType == 4)
					{

						// For type 4, the data field is taken as a path and started with its
						// associated program.
						string path = Util.GetJsonValue(list, "data");
						System.Diagnostics.Process.Start(path);
					}
					if (requestType == 18)
					{
						// ParentCallback must be set before a restore is confirmed. Otherwise the
						// exception thrown here is swallowed by the catch.
						parentCallback.ActionCallback(requestType, success);
					}

				}
			}
			catch (Exception ex)
			{

			}
		}

		/// <summary>
		/// 弹出框回调函数,需要接口继承
		/// </summary>
		/// <param name="dialogType">弹出框类型(区分弹出框的类型响应回调)</param>
		/// <param name="dialogResult">弹出框返回值</param>
		/// <param name="results">消息框对象集</param>
		public void MsgboxCallback(int dialogType, DialogResult dialogResult,
			params object[] results)
		{
			if (dialogType == 43 && dialogResult == DialogResult.OK)
			{
				RestoreVersion();
            } else if (dialogType == 44 && dialogResult == DialogResult.OK) {
                System.Diagnostics.Process.Start(
					Program.UI.BasicUrl+"/setup/NorsarelOffice.exe");
			}
		}

		// Fields
		private System.ComponentModel.IContainer components = null;
		private TableLayoutPanel tableLayoutPanel1;
		private Label labelNumber;
		private Label download;
		private Label regain;
		private Label Read;
		private Label labelUserName;
		private Label labelTime;
		private VersionFileInfo fileInfo;
		private IActionCallback parentCallback;
		private NorsarelFileInfo parentFileInfo;
		/// <summary>
		/// This defaults to the main form, and the constructor replaces it only when a non-null
		/// owner is passed.
		/// </summary>
		private Form owner = Program.UI.MainForm;
		private WorkSpaceEnum workspace;
		private bool isOpen;
		public IActionCallback ParentCallback
		{
			get { return parentCallback; }
			set { parentCallback = value; }
		}
		/// <summary>
		/// Set by the owner through ShareId. RestoreVersion appends it to both share-center restore
		/// URLs.
		/// </summary>
		private string shareId;

		public string ShareId
		{
			get { return shareId; }
			set { shareId = value; }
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
		/// Lays out one row of six columns: number (60), time (130), user name (fills the rest of
		/// the 530 width), then the view, restore and download labels, drawn in blue with a hand
		/// cursor.
		/// </summary>
		private void InitializeComponent()
		{
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.download = new System.Windows.Forms.Label();
			this.regain = new System.Windows.Forms.Label();
			this.Read = new System.Windows.Forms.Label();
			this.labelUserName = new System.Windows.Forms.Label();
			this.labelTime = new System.Windows.Forms.Label();
			this.labelNumber = new System.Windows.Forms.Label();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.BackColor = System.Drawing.Color.White;
			this.tableLayoutPanel1.ColumnCount = 6;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 130F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
			this.tableLayoutPanel1.Controls.Add(this.download, 5, 0);
			this.tableLayoutPanel1.Controls.Add(this.regain, 4, 0);
			this.tableLayoutPanel1.Controls.Add(this.Read, 3, 0);
			this.tableLayoutPanel1.Controls.Add(this.labelUserName, 2, 0);
			this.tableLayoutPanel1.Controls.Add(this.labelTime, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.labelNumber, 0, 0);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 1;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(530, 35);
			this.tableLayoutPanel1.TabIndex = 0;
			// 
			// download
			// 
			this.download.Cursor = System.Windows.Forms.Cursors.Hand;
			this.download.Dock = System.Windows.Forms.DockStyle.Fill;
			this.download.ForeColor = System.Drawing.Color.Blue;
			this.download.Location = new System.Drawing.Point(483, 3);
			this.download.Margin = new System.Windows.Forms.Padding(3, 3, 13, 3);
			this.download.Name = "download";
			this.download.Size = new System.Drawing.Size(34, 29);
			this.download.TabIndex = 5;
			this.download.Text = "下载";
			this.download.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.download.Click += new System.EventHandler(this.download_Click);
			// 
			// regain
			// 
			this.regain.Cursor = System.Windows.Forms.Cursors.Hand;
			this.regain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.regain.ForeColor = System.Drawing.Color.Blue;
			this.regain.Location = new System.Drawing.Point(443, 3);
			this.regain.Margin = new System.Windows.Forms.Padding(3);
			this.regain.Name = "regain";
			this.regain.Size = new System.Drawing.Size(34, 29);
			this.regain.TabIndex = 4;
			this.regain.Text = "还原";
			this.regain.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.regain.Click += new System.EventHandler(this.regain_Click);
			// 
			// Read
			// 
			this.Read.Cursor = System.Windows.Forms.Cursors.Hand;
			this.Read.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Read.ForeColor = System.Drawing.Color.Blue;
			this.Read.Location = new System.Drawing.Point(403, 3);
			this.Read.Margin = new System.Windows.Forms.Padding(3);
			this.Read.Name = "Read";
			this.Read.Size = new System.Drawing.Size(34, 29);
			this.Read.TabIndex = 3;
			this.Read.Text = "查看";
			this.Read.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.Read.Click += new System.EventHandler(this.Read_Click);
			// 
			// labelUserName
			// 
			this.labelUserName.Dock = System.Windows.Forms.DockStyle.Fill;
			this.labelUserName.Location = new System.Drawing.Point(193, 3);
			this.labelUserName.Margin = new System.Windows.Forms.Padding(3);
			this.labelUserName.Name = "labelUserName";
			this.labelUserName.Size = new System.Drawing.Size(204, 29);
			this.labelUserName.TabIndex = 2;
			this.labelUserName.Text = "username";
			this.labelUserName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelTime
			// 
			this.labelTime.Dock = System.Windows.Forms.DockStyle.Fill;
			this.labelTime.Location = new System.Drawing.Point(63, 3);
			this.labelTime.Margin = new System.Windows.Forms.Padding(3);
			this.labelTime.Name = "labelTime";
			this.labelTime.Size = new System.Drawing.Size(124, 29);
			this.labelTime.TabIndex = 1;
			this.labelTime.Text = "2014-08-06 10:10:48";
			this.labelTime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelNumber
			// 
			this.labelNumber.Dock = System.Windows.Forms.DockStyle.Fill;
			this.labelNumber.Location = new System.Drawing.Point(13, 3);
			this.labelNumber.Margin = new System.Windows.Forms.Padding(13, 3, 3, 3);
			this.labelNumber.Name = "labelNumber";
			this.labelNumber.Size = new System.Drawing.Size(44, 29);
			this.labelNumber.TabIndex = 0;
			this.labelNumber.Text = "1";
			this.labelNumber.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// VersionItem
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tableLayoutPanel1);
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "VersionItem";
			this.Size = new System.Drawing.Size(530, 35);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	}

}
