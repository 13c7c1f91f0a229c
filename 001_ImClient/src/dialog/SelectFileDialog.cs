/*
 * Dialog that either picks files to send into a one-to-one or group chat or, when opened with a
 * received message file, picks where to save that file. Folder listings are fetched with
 * NetRequestTask and arrive in NetCallback, where the request type (1 cloud listing, 2 share list,
 * 3 shared folder contents) decides which tree is rebuilt. The check and select handlers rebuild
 * fileInfoList from the trees and enable the action buttons only while it is non-empty. The action
 * button then passes fileInfoList, or the local paths in the panel, to the owning chat form's send
 * or save method and closes the dialog.
 */
using CCWin;
using CCWin.SkinControl;
using CCWin.Win32;
using ControlExs;
using ImClient.Chat;
using ImClient.custom;
using ImClient.net;
using ImClient.util;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using GalroFen.Dialog;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using MobileCloud;
using INetCallback = ImClient.net.INetCallback;
using WebToolkit = ImClient.util.WebToolkit;
namespace ImClient.dialog
{
	/// <summary>
	/// Implements INetCallback so each NetRequestTask started here reports back to NetCallback on
	/// this instance.
	/// </summary>
	public class SelectFileDialog : CCSkinMain, INetCallback
	{
		private User_Param userParam;

		/// <summary>
		/// True in send mode, when no MessageFile is given. False in save mode, which Load uses to
		/// hide the local tab and the checkboxes, and which tree building uses to show folders
		/// only.
		/// </summary>
		private bool flag = true;

		private FrmChat fChat;

		private FrmGroupChat fGroupChat;

		/// <summary>
		/// Chooses whether fChat or fGroupChat is called; each constructor sets only the form it
		/// receives, so the other stays null.
		/// </summary>
		private bool isGroup = false;

		/// <summary>
		/// The message file being saved in save mode; it is passed back unchanged to SaveFTPFile.
		/// </summary>
		private MessageFile mf;

		private string roomId = "";

		private int fileTypeForSave = 0;

		/// <summary>
		/// Sending options; 发送 fills in defaults when this is still null.
		/// </summary>
		private FftConfigInfo fftConfigInfo;

		/// <summary>
		/// The current selection, cleared and refilled by getCheckedNode on every check, select,
		/// tab change and button press.
		/// </summary>
		public List<NorsarelFileInfo> fileInfoList = new List<NorsarelFileInfo>();

		/// <summary>
		/// Node last double-clicked; the listing that reply brings is attached under the tree's
		/// SelectedNode, not under this field.
		/// </summary>
		private TreeNode tn;

		private string base_url = WebToolkit.BASE_URL;

		private List<NorsarelFileInfo> myShareFileInfoList = new List<NorsarelFileInfo>();

		private List<NorsarelFileInfo> otherShareFileInfoList = new List<NorsarelFileInfo>();

		private List<NorsarelFileInfo> personalSyncFileInfoList = new List<NorsarelFileInfo>();

		/// <summary>
		/// Local paths read from the panel's items when 发送 is pressed; null until then.
		/// </summary>
		private string[] fileNames;

		private IContainer components = null;

		private SkinTabControl selectSkinTabControl1;

		private TabPage tabPage1;

		private TabPage tabPage2;

		private TabPage tabPage3;

		private SkinLabel skinLabel1;

		private TreeViewEx treeView1;

		private TreeViewEx treeView2;

		private MyButton skinButton2;

		private MyButton skinButton3;

		private ImageList imageList1;

		private SkinButton skinButton1;

		private MyButton skinButton4;

		private MyButton btn_senior;

		private FlowLayoutPanel flowLayoutPanel1;

		/// <summary>
		/// Public access to fftConfigInfo.
		/// </summary>
		public FftConfigInfo FftConfigInfo
		{
			get
			{
				return this.fftConfigInfo;
			}
			set
			{
				this.fftConfigInfo = value;
			}
		}

		/// <summary>
		/// Private-chat variant. A non-null mf switches to save mode before InitializeComponent;
		/// Load applies the mode to the controls afterwards.
		/// </summary>
		public SelectFileDialog(User_Param userParam, FrmChat fChat, MessageFile mf)
		{
			this.userParam = userParam;
			this.fChat = fChat;
			this.mf = mf;
			if (mf != null)
			{
				this.flag = false;
				// A non-zero fileType marks a file rather than a folder, so its icon index is
				// taken from the name.
				if (Convert.ToInt16(mf.fileType) != 0)
				{
					this.fileTypeForSave = SelectFileDialog.GetFileIconId(mf.fileName);
				}
			}
			this.InitializeComponent();
		}

		/// <summary>
		/// Group-chat variant; same mode rules as the private-chat constructor, with isGroup set.
		/// </summary>
		public SelectFileDialog(User_Param userParam, FrmGroupChat fGroupChat, MessageFile mf)
		{
			this.userParam = userParam;
			this.fGroupChat = fGroupChat;
			this.isGroup = true;
			this.mf = mf;
			if (mf != null)
			{
				this.flag = false;
				if (Convert.ToInt16(mf.fileType) != 0)
				{
					this.fileTypeForSave = SelectFileDialog.GetFileIconId(mf.fileName);
				}
			}
			this.InitializeComponent();
		}

		private void tabPage3_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Starts the root cloud listing at once; the tree fills in later, when NetCallback runs.
		/// </summary>
		private void SelectFileDialog_Load(object sender, EventArgs e)
		{
			this.GetCloudFileList("");
			if (!this.flag)
			{
				this.skinLabel1.Text = "请选择文件存储位置：";
				this.skinButton2.Text = "保存";
				// Detaching the page removes the local-files tab, so in save mode only tab indices
				// 0 and 1 exist.
				this.tabPage3.Parent = null;
				this.btn_senior.Visible = false;
				this.skinButton4.Visible = true;
				// Without checkboxes, save mode picks the target by selection, which
				// getCheckedNode reads through IsSelected.
				this.treeView1.CheckBoxes = false;
				this.treeView2.CheckBoxes = false;
			}
			else
			{
				this.skinButton4.Visible = false;
			}
			base.CenterToParent();
			// Both action buttons start disabled; the handlers enable them only when a selection
			// exists.
			this.skinButton2.Enabled = false;
			this.btn_senior.Enabled = false;
		}

		/// <summary>
		/// Requests one folder level of the user's cloud files by name, ascending, with start and
		/// limit of -1; an empty parentId asks for the root. Request type 1 routes the reply to
		/// UpdateFileTreeView.
		/// </summary>
		private void GetCloudFileList(string parentId)
		{
			string sortField = "fileName";
			string sortOrder = "asc";
			string cloudFileListUrl = this.base_url + "/personalcontrol/userfilelist?ownerId=" + this.userParam.userId + "&ownerType=0&parentId=" + parentId + "&path=system:root:normal&start=-1&limit=-1&order=" + sortField + "&asc=" + sortOrder + "&userId=" + this.userParam.userId + "&sessionId=" + this.userParam.sessionId;
			NetRequestTask task = new NetRequestTask(1, this);
			task.Execute(cloudFileListUrl, null);
		}

		/// <summary>
		/// Requests the whole share list, newest first by cTime; request type 2 routes the reply to
		/// UpdateListView.
		/// </summary>
		private void GetSyncFileList()
		{
			string syncFileListUrl = this.base_url + "/fileShare/getAllFileShare?start=-1&limit=-1&order=cTime&asc=desc&hideType=1&userId=" + this.userParam.userId + "&sessionId=" + this.userParam.sessionId;
			NetRequestTask task = new NetRequestTask(2, this);
			task.Execute(syncFileListUrl, null);
		}

		/// <summary>
		/// Parses the reply text in param[0] and acts only when its success field is true, so a
		/// failed reply changes nothing in the dialog. The requestType given to NetRequestTask
		/// picks the branch.
		/// </summary>
		public void NetCallback(int requestType, params object[] param)
		{
			string jsonstr = param[0] as string;
			JObject jObject = JObject.Parse(jsonstr);
			bool success = Convert.ToBoolean(CommonUtil.GetJsonValue(jObject.Children(), "success"));
			string msg = CommonUtil.GetJsonValue(jObject.Children(), "msg");
			if (success)
			{
				switch (requestType)
				{
				case 1:
				{
					JToken dataToken = jObject["data"];
					List<NorsarelFileInfo> cfileInfoList = new List<NorsarelFileInfo>();
					if (dataToken != null && dataToken is JArray)
					{
						JArray dataArray = (JArray)dataToken;
						JEnumerable<JToken> items = dataArray.Children();
						cfileInfoList.Clear();
						foreach (JToken item in items)
						{
							// Object elements are parsed; parseFileObject returns null if any
							// field conversion throws.
							if (item is JObject || ((JProperty)item).Value is JObject)
							{
								NorsarelFileInfo info = SelectFileDialog.parseFileObject((JObject)item);
								JObject itemObject = (JObject)item;
								info.ObjType = FileObjectType.FileObjectView;
								info.ObjData = itemObject;
								cfileInfoList.Add(info);
							}
						}
						// Reached only when data is an array; a missing data field leaves the tree
						// unchanged.
						this.UpdateFileTreeView(cfileInfoList);
					}
					break;
				}
				case 2:
				{
					JToken dataToken = jObject["data"];
					List<NorsarelFileInfo> sfileInfoList = new List<NorsarelFileInfo>();
					if (dataToken != null && dataToken is JObject)
					{
						// Share entries sit under data.fileShareViews. Id, type and name are
						// overwritten from fileId, fileType and fileName, and size, mtime, parent
						// and owner type come from the nested fileObjectView.
						JToken viewsToken = ((JObject)dataToken)["fileShareViews"];
						if (viewsToken != null && viewsToken is JArray)
						{
							JArray viewsArray = (JArray)viewsToken;
							JEnumerable<JToken> items = viewsArray.Children();
							sfileInfoList.Clear();
							foreach (JToken item in items)
							{
								if (item is JObject || ((JProperty)item).Value is JObject)
								{
									JObject itemObject = (JObject)item;
									NorsarelFileInfo info = SelectFileDialog.parseFileObject((JObject)item);
									info.ObjType = FileObjectType.FileObjectView;
									info.ObjData = itemObject;
									info.Id = CommonUtil.objToString(itemObject["fileId"]);
									info.FileType = Convert.ToInt32(CommonUtil.objToString(itemObject["fileType"]));
									info.FileName = CommonUtil.objToString(itemObject["fileName"]);
									JToken viewToken = itemObject["fileObjectView"];
									if (viewToken is JObject || ((JProperty)viewToken).Value is JObject)
									{
										// An empty or missing size becomes "0" before conversion,
										// so an entry without a size gets FileSize 0.
										info.FileSize = Convert.ToInt64(string.IsNullOrEmpty(CommonUtil.objToString(((JObject)viewToken)["size"])) ? "0" : CommonUtil.objToString(((JObject)viewToken)["size"]));
										info.Mtime = CommonUtil.objToString(((JObject)viewToken)["mtime"]);
										info.ParentId = CommonUtil.objToString(viewToken["parentId"]);
										info.OwnerType = CommonUtil.objToString(viewToken["ownerType"]);
									}
									sfileInfoList.Add(info);
								}
							}
						}
						// Runs whenever data is an object, even if fileShareViews is missing; the
						// tree is then rebuilt with an empty root.
						this.UpdateListView(sfileInfoList);
					}
					break;
				}
				case 3:
				{
					// Reply to GetEnterFileShare, listing the contents of one shared folder.
					JToken dataToken = jObject["data"];
					List<NorsarelFileInfo> gfileInfoList = new List<NorsarelFileInfo>();
					if (dataToken != null && dataToken is JArray)
					{
						JArray dataArray = (JArray)dataToken;
						JEnumerable<JToken> items = dataArray.Children();
						gfileInfoList.Clear();
						foreach (JToken item in items)
						{
							if (item is JObject || ((JProperty)item).Value is JObject)
							{
								JObject itemObject = (JObject)item;
								NorsarelFileInfo info = SelectFileDialog.parseFileObject((JObject)item);
								info.ObjType = FileObjectType.FileObjectView;
								info.ObjData = itemObject;
								info.Id = CommonUtil.objToString(itemObject["fileId"]);
								info.FileType = Convert.ToInt32(CommonUtil.objToString(itemObject["fileType"]));
								info.FileName = CommonUtil.objToString(itemObject["fileName"]);
								JToken viewToken = itemObject["fileObjectView"];
								if (viewToken is JObject || ((JProperty)viewToken).Value is JObject)
								{
									info.FileSize = Convert.ToInt64(string.IsNullOrEmpty(CommonUtil.objToString(((JObject)viewToken)["size"])) ? "0" : CommonUtil.objToString(((JObject)viewToken)["size"]));
									info.Mtime = CommonUtil.objToString(((JObject)viewToken)["mtime"]);
									// Unlike case 2, parentId is read from the entry itself, not
									// from its fileObjectView.
									info.ParentId = CommonUtil.objToString(itemObject["parentId"]);
								}
								gfileInfoList.Add(info);
							}
						}
						// New children inherit the check state of the selected node, so opening a
						// checked folder shows its contents checked.
						bool check = false;
						if (this.treeView2.SelectedNode != null)
						{
							check = this.treeView2.SelectedNode.Checked;
						}
						// The children replace whatever is under treeView2's selected node when
						// the reply arrives.
						this.AddSon(gfileInfoList, this.treeView2.SelectedNode.Nodes, check);
						this.treeView2.ExpandAll();
					}
					break;
				}
				}
			}
		}

		/// <summary>
		/// Places one cloud listing into treeView1. An empty list returns at once, so an empty
		/// folder keeps its old children. A listing whose first entry has an empty ParentId counts
		/// as the root: the tree is cleared and rebuilt under a 我的云盘 node with Id "". Any other
		/// listing goes under the selected node.
		/// </summary>
		private void UpdateFileTreeView(List<NorsarelFileInfo> list)
		{
			TreeNodeCollection children = this.treeView1.Nodes;
			if (list.Count == 0)
			{
				return;
			}
			_ = string.Empty;
			// New nodes take the selected node's check state, so expanding a checked folder keeps
			// its contents checked.
			bool check = false;
			if (this.treeView1.SelectedNode != null)
			{
				check = this.treeView1.SelectedNode.Checked;
			}
			if (list[0].ParentId.Equals(""))
			{
				children.Clear();
				TreeNode tn = new TreeNode();
				NorsarelFileInfo file = new NorsarelFileInfo();
				file.FileName = "我的云盘";
				file.Id = "";
				tn.ImageIndex = 0;
				tn.Tag = file;
				tn.Text = file.FileName;
				tn.SelectedImageIndex = 0;
				children.Add(tn);
				// BindSon adds every entry at this level and builds a subtree only for entries
				// whose ParentId equals list[0].Id.
				this.BindSon(list[0].Id, list, children[0].Nodes, check);
			}
			else
			{
				this.BindSon(list[0].Id, list, this.treeView1.SelectedNode.Nodes, check);
			}
			this.treeView1.ExpandAll();
		}

		/// <summary>
		/// Splits the share list by otherType and permissions, then rebuilds treeView2 with one
		/// root, 个人同步, holding the personal-sync entries, all unchecked. Any exception is
		/// swallowed, leaving the tree as far as it got.
		/// </summary>
		private void UpdateListView(List<NorsarelFileInfo> fileInfoList)
		{
			try
			{
				this.treeView2.Nodes.Clear();
				this.myShareFileInfoList.Clear();
				this.otherShareFileInfoList.Clear();
				this.personalSyncFileInfoList.Clear();
				for (int i = 0; i < fileInfoList.Count; i++)
				{
					NorsarelFileInfo fileInfo = fileInfoList[i];
					if (fileInfo == null)
					{
						continue;
					}
					// otherType 0 is the user's own entry. With no permission views (missing,
					// empty or "[]") it counts as personal sync, otherwise as shared by the user.
					// Any other otherType goes to the shared-with-me list. Contains skips an entry
					// already in the same list.
					if (fileInfo.GetIntValueOfJson("otherType") == 0)
					{
						string str = fileInfo.GetStringValueOfJson("fileSharePermissionViews");
						if (string.IsNullOrEmpty(str) || string.Equals("[]", str))
						{
							if (!this.personalSyncFileInfoList.Contains(fileInfo))
							{
								this.personalSyncFileInfoList.Add(fileInfo);
							}
						}
						else if (!this.myShareFileInfoList.Contains(fileInfo))
						{
							this.myShareFileInfoList.Add(fileInfo);
						}
					}
					else if (!this.otherShareFileInfoList.Contains(fileInfo))
					{
						this.otherShareFileInfoList.Add(fileInfo);
					}
				}
				TreeNodeCollection children = this.treeView2.Nodes;
				TreeNode tn = new TreeNode();
				NorsarelFileInfo file = new NorsarelFileInfo();
				file.FileName = "个人同步";
				file.Id = "";
				tn.ImageIndex = 0;
				tn.Tag = file;
				tn.Text = file.FileName;
				tn.SelectedImageIndex = 0;
				children.Add(tn);
				this.AddSon(this.personalSyncFileInfoList, children[0].Nodes, iflag: false);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Builds a NorsarelFileInfo from the standard fields of a file JSON object. Empty fileType
		/// and size become 0 and an empty hasUpload becomes false before conversion; for example,
		/// size "" gives FileSize 0. Any exception, such as a non-object argument or a non-numeric
		/// size, makes it return null instead.
		/// </summary>
		public static NorsarelFileInfo parseFileObject(object jobj)
		{
			try
			{
				JObject tmp = (JObject)jobj;
				return new NorsarelFileInfo
				{
					Id = CommonUtil.objToString(tmp["id"]),
					ParentId = CommonUtil.objToString(tmp["parentId"]),
					OwnerType = CommonUtil.objToString(tmp["ownerType"]),
					OwnerId = CommonUtil.objToString(tmp["ownerId"]),
					FileType = Convert.ToInt32((CommonUtil.objToString(tmp["fileType"]) == "") ? "0" : CommonUtil.objToString(tmp["fileType"])),
					FileName = CommonUtil.objToString(tmp["fileName"]),
					NorsarelFileName = CommonUtil.objToString(tmp["norsarelFileName"]),
					FileSize = Convert.ToInt64((CommonUtil.objToString(tmp["size"]) == "") ? "0" : CommonUtil.objToString(tmp["size"])),
					Hash = CommonUtil.objToString(tmp["hash"]),
					Ctime = CommonUtil.objToString(tmp["ctime"]),
					Mtime = CommonUtil.objToString(tmp["mtime"]),
					LabelName = CommonUtil.objToString(tmp["labelName"]),
					LabelId = CommonUtil.objToString(tmp["labelId"]),
					HasUpload = Convert.ToBoolean((CommonUtil.objToString(tmp["hasUpload"]) == "") ? "false" : CommonUtil.objToString(tmp["hasUpload"])),
					ObjData = (JObject)tmp["ObjData"]
				};
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// Maps a file name's extension to an index in imageList1: 1 doc, 2 ppt, 3 xls, 4 pdf, 5
		/// txt, 6 archive, 7 image, 8 mp3, 9 video, 10 anything else. It never returns 0, which is
		/// kept for folders. The checks are case-sensitive apart from .JPG, so "report.PDF" gets
		/// 10.
		/// </summary>
		public static int GetFileIconId(string fileName)
		{
			int icoId = 1;
			if (fileName.EndsWith(".doc") || fileName.EndsWith(".docx") || fileName.EndsWith(".wps"))
			{
				return icoId;
			}
			if (fileName.EndsWith(".ppt") || fileName.EndsWith(".pptx") || fileName.EndsWith(".dps"))
			{
				return icoId + 1;
			}
			if (fileName.EndsWith(".xls") || fileName.EndsWith(".xlsx") || fileName.EndsWith(".et"))
			{
				return icoId + 2;
			}
			if (fileName.EndsWith(".pdf"))
			{
				return icoId + 3;
			}
			if (fileName.EndsWith(".txt"))
			{
				return icoId + 4;
			}
			if (fileName.EndsWith(".rar") || fileName.EndsWith(".zip"))
			{
				return icoId + 5;
			}
			if (fileName.EndsWith(".png") || fileName.EndsWith(".jpg") || fileName.EndsWith(".jpeg") || fileName.EndsWith(".bmp") || fileName.EndsWith(".JPG"))
			{
				return icoId + 6;
			}
			if (fileName.EndsWith(".mp3"))
			{
				return icoId + 7;
			}
			if (fileName.EndsWith(".rmvb") || fileName.EndsWith(".mp4"))
			{
				return icoId + 8;
			}
			return icoId + 9;
		}

		/// <summary>
		/// Replaces the contents of tree with one flat level of nodes, one per entry. Each node is
		/// tagged with its NorsarelFileInfo and checked as iflag says.
		/// </summary>
		private void AddSon(List<NorsarelFileInfo> _list, TreeNodeCollection tree, bool iflag)
		{
			tree.Clear();
			foreach (NorsarelFileInfo file in _list)
			{
				_ = file.ParentId;
				_ = file.Id;
				int iconId = 0;
				if (file.FileType != 0)
				{
					iconId = SelectFileDialog.GetFileIconId(file.FileName);
				}
				TreeNode tn = new TreeNode();
				tn.Tag = file;
				tn.Text = file.FileName;
				tn.ImageIndex = iconId;
				tn.SelectedImageIndex = iconId;
				tn.Checked = iflag;
				// Send mode shows every entry. Save mode shows only FileType 0 entries (iconId 0,
				// folders), because GetFileIconId never returns 0.
				if (this.flag || iconId == 0)
				{
					tree.Add(tn);
				}
			}
		}

		/// <summary>
		/// Clears tree and adds a node for each entry in _list, with the same save-mode filter as
		/// AddSon. An entry whose ParentId equals id also gets its children filled by a recursive
		/// call with its own Id, checked according to flag rather than iflag. When no ParentId
		/// matches id, as in a root listing of siblings, every entry ends up on one flat level with
		/// no recursion.
		/// </summary>
		private void BindSon(string id, List<NorsarelFileInfo> _list, TreeNodeCollection tree, bool iflag)
		{
			tree.Clear();
			foreach (NorsarelFileInfo file in _list)
			{
				string parentId = file.ParentId;
				string fileId = file.Id;
				int iconId = 0;
				if (file.FileType != 0)
				{
					iconId = SelectFileDialog.GetFileIconId(file.FileName);
				}
				if (id.Equals(parentId))
				{
					TreeNode tn = new TreeNode();
					tn.Tag = file;
					tn.Text = file.FileName;
					tn.ImageIndex = iconId;
					tn.SelectedImageIndex = iconId;
					tn.Checked = iflag;
					if (this.flag || iconId == 0)
					{
						tree.Add(tn);
					}
					this.BindSon(fileId, _list, tn.Nodes, this.flag);
				}
				else
				{
					TreeNode tn2 = new TreeNode();
					tn2.Tag = file;
					tn2.Text = file.FileName;
					tn2.ImageIndex = iconId;
					tn2.SelectedImageIndex = iconId;
					tn2.Checked = iflag;
					if (this.flag || iconId == 0)
					{
						tree.Add(tn2);
					}
				}
			}
		}

		private int getShowIconIndex(int nodeType)
		{
			switch (nodeType)
			{
			default:
				return 3;
			case 1:
				return 1;
			case 4:
				return 2;
			}
		}

		/// <summary>
		/// Sends the selection with fftConfigInfo through the chat form chosen by isGroup: the
		/// local paths in fileNames on tab 2, otherwise the cloud entries in fileInfoList. It
		/// closes the dialog, so fileNames or fileInfoList must be filled before the call.
		/// </summary>
		public void sendFFT()
		{
			if (this.isGroup)
			{
				if (this.selectSkinTabControl1.SelectedIndex == 2)
				{
					this.fGroupChat.SendLocalFile(this.fileNames, this.fftConfigInfo);
				}
				else
				{
					this.fGroupChat.SendFTPFile(this.fileInfoList, this.fftConfigInfo);
				}
			}
			else if (this.selectSkinTabControl1.SelectedIndex == 2)
			{
				this.fChat.SendLocalFile(this.fileNames, this.fftConfigInfo);
			}
			else
			{
				this.fChat.SendFTPFile(this.fileInfoList, this.fftConfigInfo);
			}
			base.Close();
		}

		private void skinButton2_Click(object sender, EventArgs e)
		{
			// Rebuilds fileInfoList from the current tab's tree, and fileNames from the local files
			// shown in the panel, right before acting on them, so they reflect the current checks,
			// picks and removals and not a stale list from an earlier event.
			this.fileInfoList.Clear();
			this.fileNames = new string[this.flowLayoutPanel1.Controls.Count];
			for (int i = 0; i < this.fileNames.Length; i++)
			{
				// Each panel control is cast to localFileItem; OpenFileDialogThreadHandle adds
				// only items of that type to the panel.
				this.fileNames[i] = ((MobileCloud.FileFFT.localFileItem)this.flowLayoutPanel1.Controls[i]).getName();
			}
			// Only the tree of the shown tab is read.
			if (this.selectSkinTabControl1.SelectedIndex == 1)
			{
				this.getCheckedNode(this.treeView2.Nodes);
			}
			else
			{
				this.getCheckedNode(this.treeView1.Nodes);
			}
			if (this.flag)
			{
				// Default options when none were set: isUpload is 1 and the other four fields are
				// empty.
				if (this.fftConfigInfo == null)
				{
					FftConfigInfo fftConfigInfo = new FftConfigInfo();
					fftConfigInfo.isUpload = 1;
					fftConfigInfo.uploadMinDt = "";
					fftConfigInfo.uploadPWD = "";
					fftConfigInfo.visitCount = "";
					fftConfigInfo.visitMinDt = "";
					this.fftConfigInfo = fftConfigInfo;
				}
				// Tab 2 sends local files directly, and the dialog closes at the end of this
				// method; the other tabs go through sendFFT.
				if (this.selectSkinTabControl1.SelectedIndex == 2)
				{
					// fileNames is empty when the panel shows no local file.
					if (this.fileNames.Length != 0)
					{
						if (this.isGroup)
						{
							this.fGroupChat.SendLocalFile(this.fileNames, this.fftConfigInfo);
						}
						else
						{
							this.fChat.SendLocalFile(this.fileNames, this.fftConfigInfo);
						}
					}
				}
				else
				{
					this.sendFFT();
				}
			}
			else if (this.selectSkinTabControl1.SelectedIndex == 0)
			{
				// FullPath joins node texts from the root with the tree's path separator, for
				// example 我的云盘\docs for a folder docs under the root with the default backslash.
				string fileDir = this.treeView1.SelectedNode.FullPath;
				if (this.isGroup)
				{
					this.fGroupChat.SaveFTPFile(this.fileInfoList[0], 0, this.mf, fileDir);
				}
				else
				{
					this.fChat.SaveFTPFile(this.fileInfoList[0], 0, this.mf, fileDir);
				}
			}
			else if (this.selectSkinTabControl1.SelectedIndex == 1)
			{
				string fileDir2 = this.treeView2.SelectedNode.FullPath;
				if (this.isGroup)
				{
					this.fGroupChat.SaveFTPFile(this.fileInfoList[0], 1, this.mf, fileDir2);
				}
				else
				{
					this.fChat.SaveFTPFile(this.fileInfoList[0], 1, this.mf, fileDir2);
				}
			}
			base.Close();
		}

		/// <summary>
		/// Walks nodes depth-first and appends to fileInfoList. Send mode collects checked nodes
		/// other than the two roots; a checked folder is added as one entry and its subtree is not
		/// visited. Save mode collects the selected node instead, adding the 我的云盘 root with
		/// OwnerType "0"; selecting 个人同步 adds nothing.
		/// </summary>
		private void getCheckedNode(TreeNodeCollection nodes)
		{
			foreach (TreeNode node in nodes)
			{
				NorsarelFileInfo info = node.Tag as NorsarelFileInfo;
				if (this.flag)
				{
					if (node.Checked && !info.FileName.Equals("我的云盘") && !info.FileName.Equals("个人同步"))
					{
						this.fileInfoList.Add(info);
					}
					else
					{
						this.getCheckedNode(node.Nodes);
					}
					continue;
				}
				if (node.IsSelected && info.FileName.Equals("我的云盘"))
				{
					// The root's info is built in UpdateFileTreeView without an OwnerType, so "0"
					// is set before it serves as the save target.
					info.OwnerType = "0";
					this.fileInfoList.Add(info);
				}
				if (node.IsSelected && !info.FileName.Equals("我的云盘") && !info.FileName.Equals("个人同步"))
				{
					this.fileInfoList.Add(info);
				}
				else if (node.Nodes.Count > 0)
				{
					this.getCheckedNode(node.Nodes);
				}
			}
		}

		/// <summary>
		/// Sets Checked on every node below, recursively. Each assignment raises AfterCheck with
		/// Action Unknown, and the AfterCheck handlers do not cascade those events any further.
		/// </summary>
		private void SetCheckAllChildrenNodes(TreeNodeCollection nodes, bool isCheck)
		{
			foreach (TreeNode node in nodes)
			{
				node.Checked = isCheck;
				if (node.Nodes.Count > 0)
				{
					this.SetCheckAllChildrenNodes(node.Nodes, isCheck);
				}
			}
		}

		/// <summary>
		/// Same walk as SetCheckAllChildrenNodes, always with false.
		/// </summary>
		private void CheckFalseAllNodes(TreeNodeCollection nodes)
		{
			foreach (TreeNode node in nodes)
			{
				node.Checked = false;
				if (node.Nodes.Count > 0)
				{
					this.CheckFalseAllNodes(node.Nodes);
				}
			}
		}

		/// <summary>
		/// Unchecks the node and each ancestor up to the root, so a folder is not left checked once
		/// an item below it is unchecked.
		/// </summary>
		private void CheckFalsePNode(TreeNode node)
		{
			node.Checked = false;
			if (node.Parent != null)
			{
				this.CheckFalsePNode(node.Parent);
			}
		}

		/// <summary>
		/// Keeps treeView1's checks consistent and refreshes the selection. Only user actions
		/// cascade: checking a folder checks its whole subtree, and unchecking clears the subtree
		/// and every ancestor. Changes made in code arrive with Action Unknown and skip that step,
		/// so the cascade does not re-run for each node it touches.
		/// </summary>
		private void treeView1_AfterCheck(object sender, TreeViewEventArgs e)
		{
			if (e.Action != TreeViewAction.Unknown)
			{
				if (e.Node.Checked)
				{
					if (e.Node.Nodes.Count > 0)
					{
						this.SetCheckAllChildrenNodes(e.Node.Nodes, isCheck: true);
					}
				}
				else
				{
					if (e.Node.Nodes.Count > 0)
					{
						this.CheckFalseAllNodes(e.Node.Nodes);
					}
					if (e.Node.Parent != null)
					{
						this.CheckFalsePNode(e.Node.Parent);
					}
					if (e.Node.Nodes.Count > 0)
					{
						this.SetCheckAllChildrenNodes(e.Node.Nodes, isCheck: false);
					}
				}
			}
			// For every event, from the user or from code, the parent becomes checked only if all
			// its children are. Setting the parent raises AfterCheck on it, so the rule climbs to
			// the root. Example: in folder A with files x and y, checking x alone leaves A
			// unchecked; checking y as well makes A checked.
			bool pChecekd = true;
			if (e.Node.Parent != null)
			{
				for (int i = 0; i < e.Node.Parent.Nodes.Count; i++)
				{
					if (!e.Node.Parent.Nodes[i].Checked)
					{
						pChecekd = false;
					}
				}
				e.Node.Parent.Checked = pChecekd;
			}
			// The selection is rebuilt from scratch after each change, and the action buttons
			// follow whether it is empty.
			this.fileInfoList.Clear();
			this.getCheckedNode(this.treeView1.Nodes);
			if (this.fileInfoList.Count > 0)
			{
				this.skinButton2.Enabled = true;
				this.btn_senior.Enabled = true;
			}
			else
			{
				this.skinButton2.Enabled = false;
				this.btn_senior.Enabled = false;
			}
		}

		/// <summary>
		/// Collects the selection from both trees, then opens the advanced options for this
		/// conversation. The title carries the destination ID, or the room ID plus "group". A
		/// window already open with that exact title, spaces included, is brought to the front
		/// instead of opening another.
		/// </summary>
		private void btn_senior_Click(object sender, EventArgs e)
		{
			string title = string.Empty;
			this.fileInfoList.Clear();
			this.getCheckedNode(this.treeView1.Nodes);
			this.getCheckedNode(this.treeView2.Nodes);
			title = ((!this.isGroup) ? ("高级选项                          " + this.fChat.destinationID) : ("高级选项                          " + this.fGroupChat.roomId + "group"));
			IntPtr intPtr = NativeMethods.FindWindow(null, title);
			if (intPtr != IntPtr.Zero)
			{
				Form f = (Form)Control.FromHandle(intPtr);
				f.Activate();
				return;
			}
			CreateFFTDialog dlg = new CreateFFTDialog(this);
			dlg.ShowDialog(this);
			dlg.Text = title;
		}

		/// <summary>
		/// Switching tabs clears every check and the selection. It then reloads the new tab's tree
		/// from the server (the cloud root on tab 0, the share list on tab 1) or shows the local
		/// pick button. Files already in the local panel stay, but the buttons are disabled until a
		/// new selection or pick.
		/// </summary>
		private void selectSkinTabControl1_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.CheckFalseAllNodes(this.treeView1.Nodes);
			this.CheckFalseAllNodes(this.treeView2.Nodes);
			this.fileInfoList.Clear();
			if (this.selectSkinTabControl1.SelectedIndex == 0)
			{
				this.GetCloudFileList("");
			}
			else if (this.selectSkinTabControl1.SelectedIndex == 1)
			{
				this.GetSyncFileList();
			}
			else
			{
				this.skinButton1.Visible = true;
			}
			this.skinButton2.Enabled = false;
			this.btn_senior.Enabled = false;
		}

		private void skinButton3_Click(object sender, EventArgs e)
		{
			base.Close();
		}

		/// <summary>
		/// Only folder nodes (ImageIndex 0) load children. The 我的云盘 root has Id "", so
		/// double-clicking it reloads the root listing.
		/// </summary>
		private void treeView1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			this.tn = this.treeView1.SelectedNode;
			if (this.tn != null && this.tn.ImageIndex == 0)
			{
				NorsarelFileInfo file = this.tn.Tag as NorsarelFileInfo;
				if (file != null)
				{
					this.GetCloudFileList(file.Id);
				}
			}
		}

		/// <summary>
		/// Folder nodes in the share tree load their contents through GetEnterFileShare, whose
		/// reply comes back as request type 3.
		/// </summary>
		private void treeView2_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			this.tn = this.treeView2.SelectedNode;
			if (this.tn != null && this.tn.ImageIndex == 0)
			{
				NorsarelFileInfo file = this.tn.Tag as NorsarelFileInfo;
				if (file != null)
				{
					this.GetEnterFileShare(file);
				}
			}
		}

		/// <summary>
		/// Asks for the contents of a shared folder, passing the folder Id as parentId with
		/// otherType and shareId from the folder's JSON. The query is passed as the second Execute
		/// argument, which the listing requests leave null.
		/// </summary>
		public void GetEnterFileShare(NorsarelFileInfo file)
		{
			string sortField = "fileName";
			string sortOrder = "asc";
			string otherType = file.GetStringValueOfJson("otherType");
			string shareId = file.GetStringValueOfJson("shareId");
			string url = this.base_url + "/fileShare/getEnterFileShare?userId=" + this.userParam.userId + "&sessionId=" + this.userParam.sessionId;
			string postData = "&otherType=" + otherType + "&parentId=" + file.Id + "&start=0&limit=0&order=" + sortField + "&asc=" + sortOrder + "&setPermissionStatus=0&shareId=" + shareId;
			// Own shares (otherType "0") send their permission views as parentPermission with an
			// empty permission. Shares from others ("1") send otherPermisson, falling back to
			// permission when that is empty. Other values add neither.
			if (otherType.Equals("0"))
			{
				string parentPermission = file.GetStringValueOfJson("fileSharePermissionViews");
				postData = postData + "&parentPermission=" + parentPermission + "&permission=";
			}
			else if (otherType.Equals("1"))
			{
				string permission = file.GetStringValueOfJson("otherPermisson");
				if (string.IsNullOrEmpty(permission))
				{
					permission = file.GetStringValueOfJson("permission");
				}
				postData = postData + "&permission=" + permission;
			}
			if (!string.IsNullOrEmpty(url))
			{
				NetRequestTask task = new NetRequestTask(3, this);
				task.Execute(url, postData);
			}
		}

		/// <summary>
		/// The file dialog runs through OpenFileDialogThread, whose handle event passes the
		/// finished dialog to OpenFileDialogThreadHandle.
		/// </summary>
		private void skinButton1_Click(object sender, EventArgs e)
		{
			OpenFileDialogThread dialogThread = new OpenFileDialogThread(this);
			dialogThread.handle += OpenFileDialogThreadHandle;
			dialogThread.Show();
		}

		private void OpenFileDialogThreadHandle(object sender, object dialog)
		{
			OpenFileDialog openfile = dialog as OpenFileDialog;
			// Each pick is added to the panel, from which 发送 builds fileNames. A path already shown
			// in the panel is not added twice.
			string[] array = openfile.FileNames;
			foreach (string fileName in array)
			{
				if (!this.FileContain(fileName))
				{
					MobileCloud.FileFFT.localFileItem item = new MobileCloud.FileFFT.localFileItem(fileName, this.flowLayoutPanel1);
					this.flowLayoutPanel1.Controls.Add(item);
				}
				// The buttons are enabled inside the loop, so a pick with no files leaves them as
				// they were.
				this.skinButton2.Enabled = true;
				this.btn_senior.Enabled = true;
			}
		}

		/// <summary>
		/// Linear scan of the panel using ordinal, case-sensitive string equality, so C:\a.txt and
		/// c:\a.txt count as different files.
		/// </summary>
		private bool FileContain(string filePath)
		{
			for (int i = 0; i < this.flowLayoutPanel1.Controls.Count; i++)
			{
				MobileCloud.FileFFT.localFileItem item = (MobileCloud.FileFFT.localFileItem)this.flowLayoutPanel1.Controls[i];
				if (item.getName() == filePath)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Save-to-disk path; the folder picker's result arrives in
		/// FolderBrowserDialogThreadHandle.
		/// </summary>
		private void skinButton4_Click(object sender, EventArgs e)
		{
			FolderBrowserDialogThread dialogThread = new FolderBrowserDialogThread(this, "请选择文件保存路径：");
			dialogThread.handle += FolderBrowserDialogThreadHandle;
			dialogThread.Show();
		}

		/// <summary>
		/// A non-empty path saves mf there with mode 2 and no cloud entry; an empty path, as after
		/// cancelling, saves nothing. The dialog closes in both cases.
		/// </summary>
		private void FolderBrowserDialogThreadHandle(object sender, string path)
		{
			if (!string.IsNullOrEmpty(path))
			{
				if (this.isGroup)
				{
					this.fGroupChat.SaveFTPFile(null, 2, this.mf, path);
				}
				else
				{
					this.fChat.SaveFTPFile(null, 2, this.mf, path);
				}
			}
			base.Close();
		}

		/// <summary>
		/// Same check rules as treeView1_AfterCheck, applied to the share tree and reading the
		/// selection from treeView2 only.
		/// </summary>
		private void treeView2_AfterCheck(object sender, TreeViewEventArgs e)
		{
			if (e.Action != TreeViewAction.Unknown)
			{
				if (e.Node.Checked)
				{
					if (e.Node.Nodes.Count > 0)
					{
						this.SetCheckAllChildrenNodes(e.Node.Nodes, isCheck: true);
					}
				}
				else
				{
					if (e.Node.Nodes.Count > 0)
					{
						this.CheckFalseAllNodes(e.Node.Nodes);
					}
					if (e.Node.Parent != null)
					{
						this.CheckFalsePNode(e.Node.Parent);
					}
					if (e.Node.Nodes.Count > 0)
					{
						this.SetCheckAllChildrenNodes(e.Node.Nodes, isCheck: false);
					}
				}
			}
			bool pChecekd = true;
			if (e.Node.Parent != null)
			{
				for (int i = 0; i < e.Node.Parent.Nodes.Count; i++)
				{
					if (!e.Node.Parent.Nodes[i].Checked)
					{
						pChecekd = false;
					}
				}
				e.Node.Parent.Checked = pChecekd;
			}
			this.fileInfoList.Clear();
			this.getCheckedNode(this.treeView2.Nodes);
			if (this.fileInfoList.Count > 0)
			{
				this.skinButton2.Enabled = true;
				this.btn_senior.Enabled = true;
			}
			else
			{
				this.skinButton2.Enabled = false;
				this.btn_senior.Enabled = false;
			}
		}

		/// <summary>
		/// In save mode, with no checkboxes, selecting a folder is what fills fileInfoList and
		/// enables 保存. In send mode this recomputes the checked set, which selection does not
		/// change.
		/// </summary>
		private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
		{
			this.fileInfoList.Clear();
			this.getCheckedNode(this.treeView1.Nodes);
			if (this.fileInfoList.Count > 0)
			{
				this.skinButton2.Enabled = true;
				this.btn_senior.Enabled = true;
			}
			else
			{
				this.skinButton2.Enabled = false;
				this.btn_senior.Enabled = false;
			}
		}

		/// <summary>
		/// Share-tree counterpart of treeView1_AfterSelect.
		/// </summary>
		private void treeView2_AfterSelect(object sender, TreeViewEventArgs e)
		{
			this.fileInfoList.Clear();
			this.getCheckedNode(this.treeView2.Nodes);
			if (this.fileInfoList.Count > 0)
			{
				this.skinButton2.Enabled = true;
				this.btn_senior.Enabled = true;
			}
			else
			{
				this.skinButton2.Enabled = false;
				this.btn_senior.Enabled = false;
			}
		}

		/// <summary>
		/// Disposes the designer container, which owns imageList1.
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
		/// Builds the controls. The tab order (0 cloud, 1 share sync, 2 local) is what the
		/// SelectedIndex checks elsewhere rely on. The imageList1 order must match the indices from
		/// GetFileIconId, with 0 as the folder icon. btn_senior and skinButton4 share one position,
		/// and Load shows only the one for the current mode.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImClient.dialog.SelectFileDialog));
			this.selectSkinTabControl1 = new CCWin.SkinControl.SkinTabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			this.skinButton1 = new CCWin.SkinControl.SkinButton();
			this.skinLabel1 = new CCWin.SkinControl.SkinLabel();
			this.skinButton4 = new ControlExs.MyButton();
			this.btn_senior = new ControlExs.MyButton();
			this.skinButton2 = new ControlExs.MyButton();
			this.skinButton3 = new ControlExs.MyButton();
			this.treeView1 = new ImClient.custom.TreeViewEx();
			this.treeView2 = new ImClient.custom.TreeViewEx();
			this.selectSkinTabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.tabPage3.SuspendLayout();
			base.SuspendLayout();
			this.selectSkinTabControl1.BaseColor = System.Drawing.Color.White;
			this.selectSkinTabControl1.BorderColor = System.Drawing.Color.White;
			this.selectSkinTabControl1.Controls.Add(this.tabPage1);
			this.selectSkinTabControl1.Controls.Add(this.tabPage2);
			this.selectSkinTabControl1.Controls.Add(this.tabPage3);
			this.selectSkinTabControl1.ItemSize = new System.Drawing.Size(70, 36);
			this.selectSkinTabControl1.Location = new System.Drawing.Point(6, 45);
			this.selectSkinTabControl1.MsgContent = null;
			this.selectSkinTabControl1.Name = "selectSkinTabControl1";
			this.selectSkinTabControl1.PageColor = System.Drawing.Color.White;
			this.selectSkinTabControl1.SelectedIndex = 0;
			this.selectSkinTabControl1.Size = new System.Drawing.Size(388, 315);
			this.selectSkinTabControl1.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
			this.selectSkinTabControl1.TabIndex = 0;
			this.selectSkinTabControl1.SelectedIndexChanged += new System.EventHandler(selectSkinTabControl1_SelectedIndexChanged);
			this.tabPage1.BackColor = System.Drawing.Color.White;
			this.tabPage1.Controls.Add(this.treeView1);
			this.tabPage1.Location = new System.Drawing.Point(4, 40);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage1.Size = new System.Drawing.Size(380, 271);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "我的云盘";
			this.imageList1.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("imageList1.ImageStream");
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "foldbig.png");
			this.imageList1.Images.SetKeyName(1, "docbig.png");
			this.imageList1.Images.SetKeyName(2, "pptbig.png");
			this.imageList1.Images.SetKeyName(3, "xlsbig.png");
			this.imageList1.Images.SetKeyName(4, "pdfbig.png");
			this.imageList1.Images.SetKeyName(5, "txtbig.png");
			this.imageList1.Images.SetKeyName(6, "rar.png");
			this.imageList1.Images.SetKeyName(7, "jpg.png");
			this.imageList1.Images.SetKeyName(8, "mp3.png");
			this.imageList1.Images.SetKeyName(9, "rmvb.png");
			this.imageList1.Images.SetKeyName(10, "unknow.png");
			this.tabPage2.BackColor = System.Drawing.Color.White;
			this.tabPage2.Controls.Add(this.treeView2);
			this.tabPage2.Location = new System.Drawing.Point(4, 40);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage2.Size = new System.Drawing.Size(380, 271);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "共享同步";
			this.tabPage3.BackColor = System.Drawing.Color.White;
			this.tabPage3.Controls.Add(this.flowLayoutPanel1);
			this.tabPage3.Controls.Add(this.skinButton1);
			this.tabPage3.Location = new System.Drawing.Point(4, 40);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Size = new System.Drawing.Size(380, 271);
			this.tabPage3.TabIndex = 2;
			this.tabPage3.Text = "本地文件";
			this.tabPage3.Click += new System.EventHandler(tabPage3_Click);
			this.flowLayoutPanel1.AutoScroll = true;
			this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
			this.flowLayoutPanel1.Location = new System.Drawing.Point(3, 48);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			this.flowLayoutPanel1.Size = new System.Drawing.Size(370, 220);
			this.flowLayoutPanel1.TabIndex = 4;
			this.flowLayoutPanel1.WrapContents = false;
			this.skinButton1.BackColor = System.Drawing.Color.Transparent;
			this.skinButton1.ControlState = CCWin.SkinClass.ControlState.Normal;
			this.skinButton1.DownBack = null;
			this.skinButton1.Location = new System.Drawing.Point(15, 14);
			this.skinButton1.MouseBack = null;
			this.skinButton1.Name = "skinButton1";
			this.skinButton1.NormlBack = null;
			this.skinButton1.Size = new System.Drawing.Size(92, 23);
			this.skinButton1.TabIndex = 1;
			this.skinButton1.Text = "选择本地文件";
			this.skinButton1.UseVisualStyleBackColor = false;
			this.skinButton1.Click += new System.EventHandler(skinButton1_Click);
			this.skinLabel1.AutoSize = true;
			this.skinLabel1.BackColor = System.Drawing.Color.Transparent;
			this.skinLabel1.BorderColor = System.Drawing.Color.White;
			this.skinLabel1.Font = new System.Drawing.Font("微软雅黑", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
			this.skinLabel1.Location = new System.Drawing.Point(14, 28);
			this.skinLabel1.Name = "skinLabel1";
			this.skinLabel1.Size = new System.Drawing.Size(131, 17);
			this.skinLabel1.TabIndex = 1;
			this.skinLabel1.Text = "请选择需要发送的文档:\r\n";
			this.skinButton4.Font = new System.Drawing.Font("微软雅黑", 9f);
			this.skinButton4.Location = new System.Drawing.Point(6, 367);
			this.skinButton4.Name = "skinButton4";
			this.skinButton4.Size = new System.Drawing.Size(68, 23);
			this.skinButton4.TabIndex = 16;
			this.skinButton4.Text = "下载到本地";
			this.skinButton4.UseVisualStyleBackColor = true;
			this.skinButton4.Click += new System.EventHandler(skinButton4_Click);
			this.btn_senior.Font = new System.Drawing.Font("微软雅黑", 9f);
			this.btn_senior.Location = new System.Drawing.Point(6, 367);
			this.btn_senior.Name = "btn_senior";
			this.btn_senior.Size = new System.Drawing.Size(47, 23);
			this.btn_senior.TabIndex = 17;
			this.btn_senior.Text = "高级";
			this.btn_senior.UseVisualStyleBackColor = true;
			this.btn_senior.Click += new System.EventHandler(btn_senior_Click);
			this.skinButton2.Font = new System.Drawing.Font("微软雅黑", 9f);
			this.skinButton2.Location = new System.Drawing.Point(274, 367);
			this.skinButton2.Name = "skinButton2";
			this.skinButton2.Size = new System.Drawing.Size(47, 23);
			this.skinButton2.TabIndex = 18;
			this.skinButton2.Text = "发送";
			this.skinButton2.UseVisualStyleBackColor = true;
			this.skinButton2.Click += new System.EventHandler(skinButton2_Click);
			this.skinButton3.Font = new System.Drawing.Font("微软雅黑", 9f);
			this.skinButton3.Location = new System.Drawing.Point(343, 366);
			this.skinButton3.Name = "skinButton3";
			this.skinButton3.Size = new System.Drawing.Size(47, 23);
			this.skinButton3.TabIndex = 19;
			this.skinButton3.Text = "取消";
			this.skinButton3.UseVisualStyleBackColor = true;
			this.skinButton3.Click += new System.EventHandler(skinButton3_Click);
			this.treeView1.CheckBoxes = true;
			this.treeView1.ImageIndex = 0;
			this.treeView1.ImageList = this.imageList1;
			this.treeView1.Location = new System.Drawing.Point(0, 3);
			this.treeView1.Name = "treeView1";
			this.treeView1.SelectedImageIndex = 0;
			this.treeView1.Size = new System.Drawing.Size(377, 265);
			this.treeView1.TabIndex = 0;
			this.treeView1.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(treeView1_AfterCheck);
			this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(treeView1_AfterSelect);
			this.treeView1.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(treeView1_NodeMouseDoubleClick);
			this.treeView2.CheckBoxes = true;
			this.treeView2.ImageIndex = 0;
			this.treeView2.ImageList = this.imageList1;
			this.treeView2.Location = new System.Drawing.Point(3, 0);
			this.treeView2.Name = "treeView2";
			this.treeView2.SelectedImageIndex = 0;
			this.treeView2.Size = new System.Drawing.Size(371, 268);
			this.treeView2.TabIndex = 1;
			this.treeView2.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(treeView2_AfterCheck);
			this.treeView2.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(treeView2_AfterSelect);
			this.treeView2.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(treeView2_NodeMouseDoubleClick);
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.Back = (System.Drawing.Image)resources.GetObject("$this.Back");
			this.BackColor = System.Drawing.Color.FromArgb(162, 210, 255);
			base.CanResize = false;
			base.ClientSize = new System.Drawing.Size(400, 400);
			base.Controls.Add(this.skinButton3);
			base.Controls.Add(this.skinButton2);
			base.Controls.Add(this.btn_senior);
			base.Controls.Add(this.skinButton4);
			base.Controls.Add(this.skinLabel1);
			base.Controls.Add(this.selectSkinTabControl1);
			base.MaximizeBox = false;
			base.Name = "SelectFileDialog";
			this.Text = "选择文件";
			base.Load += new System.EventHandler(SelectFileDialog_Load);
			this.selectSkinTabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.tabPage3.ResumeLayout(false);
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
