/*
 * Lets the user send a shared-file link either to a community page in an embedded browser or by
 * email. The constructor reads the url, id, file name and passwords from the "outerLinkInfo" JSON
 * of the given file info into bdText, url and outerLinkId. On Load the browser opens a local
 * share.html, and when it finishes loading, the share text and url are handed to its "share"
 * script function. The email tab checks the address list and a note of at most 500 characters,
 * then sends a type 1 request whose success closes the dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;

namespace MobileCloud.Dialog
{
	public class SendLinkDialog : BasicDialog, INetCallback
	{
		private IContainer components;

		private CCWin.SkinControl.SkinTabControl skinTabControl1;

		private TabPage tabPage1;

		private TabPage tabPage2;

		private WebBrowser webBrowser;

		private Label label1;

		private Label label2;

		private ControlExs.MyButton cancelbtn;

		private ControlExs.MyButton btnSend;

		private Label labelcount;

		private CCWin.SkinControl.WaterTextBox waterTextBox1;

		private CCWin.SkinControl.WaterTextBox waterTextBox2;

		private Label labeltextwarming;

		private string bdText;

		private string url;

		private string outerLinkId;

		public SendLinkDialog(NorsarelFileInfo link)
		{
			InitializeComponent();
			// DoubleBuffered is a protected property, so it is fetched through reflection with
			// NonPublic flags and passed to the helper.
			PropertyInfo property = base.GetType().GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic);
			Util.SetControlDoubleBuffered(this, property);
			Text = "发送链接";
			try
			{
				// Any failure in this block, such as outerLinkInfo not being an object, is
				// swallowed, leaving bdText, url and outerLinkId as far as they had been set.
				JToken jToken = link.GetJObjectofJson("outerLinkInfo");
				JObject jObject = (JObject)jToken;
				string fileName = Util.objToString(jObject["floadName"]);
				bdText = "我正在使用#云途移动云#，给大家分享:" + fileName;
				url = Util.GetJsonValue(jObject.Children(), "url");
				outerLinkId = Util.GetJsonValue(jObject.Children(), "id");
				string jsonValue = Util.GetJsonValue(jObject.Children(), "linkType");
				string password = "";
				// linkType picks which passwords are appended to url: 0 read, 1 download, 2 read
				// then upload, 3 upload. An empty value or any other number leaves url bare. Each
				// password is added only when non-empty, so type 2 with only an upload password
				// appends just the upload label and password.
				if (jsonValue != "")
				{
					switch (Convert.ToInt32(jsonValue))
					{
					case 0:
						password = Util.GetJsonValue(jObject.Children(), "readPassword");
						if (password != "")
						{
							url = url + "访问密码:" + password;
						}
						break;
					case 1:
						password = Util.GetJsonValue(jObject.Children(), "downPassword");
						if (password != "")
						{
							url = url + "下载密码:" + password;
						}
						break;
					case 2:
						password = Util.GetJsonValue(jObject.Children(), "readPassword");
						if (password != "")
						{
							url = url + "访问密码:" + password;
						}
						password = Util.GetJsonValue(jObject.Children(), "uploadPassword");
						if (password != "")
						{
							url = url + "上传密码:" + password;
						}
						break;
					case 3:
						password = Util.GetJsonValue(jObject.Children(), "uploadPassword");
						if (password != "")
						{
							url = url + "上传密码:" + password;
						}
						break;
					}
				}
			}
			catch (Exception)
			{
			}
		}

		private void cancelbtn_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void okbtn_Click(object sender, EventArgs e)
		{
			try
			{
				// Sending works only from the email tab at index 1, the only tab where btnSend is
				// visible.
				if (skinTabControl1.SelectedIndex != 1)
				{
					return;
				}
				string emails = waterTextBox1.Text;
				emails = emails.Replace(',', ' ');
				emails = emails.Replace(';', ' ');
				emails = emails.Replace('；', ' ');
				emails = emails.Replace('，', ' ');
				emails = emails.Replace("\r\n", " ");
				emails = emails.Trim();
				string[] addresses = emails.Split(new char[1]
				{
					' '
				});
				emails = "";
				foreach (string address in addresses)
				{
					string email = address.Trim();
					if (!string.IsNullOrEmpty(email))
					{
						// One invalid address clears the whole list and stops the loop, so the
						// empty-list warning below covers both bad and missing input.
						if (!IsEmail(email))
						{
							emails = "";
							break;
						}
						emails = emails + email + ";";
					}
				}
				if (string.IsNullOrEmpty(emails))
				{
					Util.ShowMessageBox("请检查邮箱地址!", ControlExs.MyMessageBoxIcon.Warning, null);
				}
				else if (waterTextBox2.Text.Length > 500)
				{
					Util.ShowMessageBox("附件信息过长！", ControlExs.MyMessageBoxIcon.Warning, null);
				}
				else
				{
					// The note is URL-encoded as UTF-8 before going into the query string.
					new NetRequestTask(1, this, null).Execute(Program.UI.BasicUrl + "/share/sendEmail?email=" + emails + "&outerLinkId=" + outerLinkId + "&content=" + Util.UrlEncodeUTF8(waterTextBox2.Text) + Util.GetUserMustIds(Program.MainController.UserInfo), true);
				}
			}
			catch (Exception)
			{
			}
		}

		private void SendLinkDialog_Load(object sender, EventArgs e)
		{
			string pageUrl = "file:///" + Application.StartupPath + "/html/share.html";
			webBrowser.IsWebBrowserContextMenuEnabled = false;
			webBrowser.Navigate(pageUrl);
		}

		/// <summary>
		/// Runs after share.html loads and passes bdText and url to the page's share function as
		/// one JSON string argument.
		/// </summary>
		private void webBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
		{
			JObject jObject = new JObject(new object[2]
			{
				new JProperty("bdText", bdText),
				new JProperty("bdUrl", url)
			});
			webBrowser.Document.InvokeScript("share", new object[1]
			{
				jObject.ToString()
			});
		}

		private void skinTabControl1_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (skinTabControl1.SelectedIndex == 0)
			{
				btnSend.Visible = false;
			}
			else
			{
				btnSend.Visible = true;
			}
		}

		private void waterTextBox1_TextChanged(object sender, EventArgs e)
		{
		}

		private void waterTextBox2_TextChanged(object sender, EventArgs e)
		{
			// The counter keeps counting past 500. The red warning appears only then, and
			// okbtn_Click refuses to send.
			labelcount.Text = "(" + waterTextBox2.Text.Length + "/500)";
			labeltextwarming.Visible = waterTextBox2.Text.Length > 500;
		}

		/// <summary>
		/// The pattern accepts a local part of word characters, hyphens and dots, then either a
		/// bracketed numeric address start or dotted domain labels. It must end in 2 to 4 letters
		/// or 1 to 3 digits, with an optional closing bracket.
		/// </summary>
		public static bool IsEmail(string input)
		{
			string pattern = "^([\\w-\\.]+)@((\\[[0-9]{1,3}\\.[0-9]{1,3}\\.[0-9]{1,3}\\.)|(([\\w-]+\\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\\]?)$";
			Regex regex = new Regex(pattern);
			return regex.IsMatch(input);
		}

		/// <summary>
		/// An empty response is ignored, and a false "success" shows "msg". A successful type 1
		/// reply closes the dialog before showing the confirmation without an owner. Exceptions are
		/// swallowed.
		/// </summary>
		public void NetCallback(int requestType, params object[] param)
		{
			try
			{
				string response = param[0] as string;
				if (!string.IsNullOrEmpty(response))
				{
					JObject jObject = JObject.Parse(response);
					bool result = Convert.ToBoolean(Util.GetJsonValue(jObject.Children(), "success"));
					string jsonValue = Util.GetJsonValue(jObject.Children(), "msg");
					if (!result)
					{
						Util.ShowMessageBox(jsonValue, ControlExs.MyMessageBoxIcon.Warning, this);
					}
					else if (requestType == 1 && result)
					{
						Close();
						Util.ShowMessageBox("发送成功", ControlExs.MyMessageBoxIcon.Information, null);
					}
				}
			}
			catch (Exception)
			{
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
			skinTabControl1 = new CCWin.SkinControl.SkinTabControl();
			tabPage1 = new TabPage();
			webBrowser = new WebBrowser();
			tabPage2 = new TabPage();
			labeltextwarming = new Label();
			waterTextBox2 = new CCWin.SkinControl.WaterTextBox();
			waterTextBox1 = new CCWin.SkinControl.WaterTextBox();
			labelcount = new Label();
			label2 = new Label();
			label1 = new Label();
			cancelbtn = new ControlExs.MyButton();
			btnSend = new ControlExs.MyButton();
			skinTabControl1.SuspendLayout();
			tabPage1.SuspendLayout();
			tabPage2.SuspendLayout();
			SuspendLayout();
			skinTabControl1.BaseColor = Color.Transparent;
			skinTabControl1.BorderColor = Color.Transparent;
			skinTabControl1.Controls.Add(tabPage1);
			skinTabControl1.Controls.Add(tabPage2);
			skinTabControl1.ItemSize = new Size(100, 36);
			skinTabControl1.Location = new Point(0, 22);
			skinTabControl1.MsgContent = null;
			skinTabControl1.Name = "skinTabControl1";
			skinTabControl1.PageColor = Color.White;
			skinTabControl1.SelectedIndex = 0;
			skinTabControl1.Size = new Size(502, 293);
			skinTabControl1.SizeMode = TabSizeMode.Fixed;
			skinTabControl1.TabIndex = 0;
			skinTabControl1.SelectedIndexChanged += new EventHandler(skinTabControl1_SelectedIndexChanged);
			tabPage1.BackColor = Color.White;
			tabPage1.Controls.Add(webBrowser);
			tabPage1.Location = new Point(4, 40);
			tabPage1.Margin = new Padding(0);
			tabPage1.Name = "tabPage1";
			tabPage1.Size = new Size(494, 249);
			tabPage1.TabIndex = 0;
			tabPage1.Text = "发送到社区";
			webBrowser.Dock = DockStyle.Fill;
			webBrowser.Location = new Point(0, 0);
			webBrowser.MinimumSize = new Size(20, 20);
			webBrowser.Name = "webBrowser";
			webBrowser.ScrollBarsEnabled = false;
			webBrowser.Size = new Size(494, 249);
			webBrowser.TabIndex = 0;
			webBrowser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(webBrowser_DocumentCompleted);
			tabPage2.BackColor = Color.White;
			tabPage2.Controls.Add(labeltextwarming);
			tabPage2.Controls.Add(waterTextBox2);
			tabPage2.Controls.Add(waterTextBox1);
			tabPage2.Controls.Add(labelcount);
			tabPage2.Controls.Add(label2);
			tabPage2.Controls.Add(label1);
			tabPage2.Location = new Point(4, 40);
			tabPage2.Name = "tabPage2";
			tabPage2.Padding = new Padding(3);
			tabPage2.Size = new Size(494, 249);
			tabPage2.TabIndex = 1;
			tabPage2.Text = "发送到邮箱";
			labeltextwarming.AutoSize = true;
			labeltextwarming.ForeColor = Color.Red;
			labeltextwarming.Location = new Point(375, 86);
			labeltextwarming.Name = "labeltextwarming";
			labeltextwarming.Size = new Size(107, 12);
			labeltextwarming.TabIndex = 10;
			labeltextwarming.Text = "请输入500以内字符";
			labeltextwarming.Visible = false;
			waterTextBox2.Location = new Point(9, 101);
			waterTextBox2.Multiline = true;
			waterTextBox2.Name = "waterTextBox2";
			waterTextBox2.Size = new Size(473, 142);
			waterTextBox2.TabIndex = 9;
			waterTextBox2.WaterColor = Color.FromArgb(127, 127, 127);
			waterTextBox2.WaterText = "描述一下分享的文件吧";
			waterTextBox2.TextChanged += new EventHandler(waterTextBox2_TextChanged);
			waterTextBox1.Location = new Point(9, 20);
			waterTextBox1.Multiline = true;
			waterTextBox1.Name = "waterTextBox1";
			waterTextBox1.Size = new Size(473, 58);
			waterTextBox1.TabIndex = 8;
			waterTextBox1.WaterColor = Color.FromArgb(127, 127, 127);
			waterTextBox1.WaterText = "请输入邮箱，用逗号、分号、空格或回车分隔";
			waterTextBox1.TextChanged += new EventHandler(waterTextBox1_TextChanged);
			labelcount.AutoSize = true;
			labelcount.Location = new Point(63, 86);
			labelcount.Name = "labelcount";
			labelcount.Size = new Size(47, 12);
			labelcount.TabIndex = 6;
			labelcount.Text = "(0/500)";
			label2.AutoSize = true;
			label2.Location = new Point(7, 86);
			label2.Name = "label2";
			label2.Size = new Size(53, 12);
			label2.TabIndex = 2;
			label2.Text = "附加信息";
			label1.AutoSize = true;
			label1.Location = new Point(7, 4);
			label1.Name = "label1";
			label1.Size = new Size(161, 12);
			label1.TabIndex = 0;
			label1.Text = "将文件的链接地址发送到邮箱";
			cancelbtn.Font = new Font("微软雅黑", 9f);
			cancelbtn.Location = new Point(423, 321);
			cancelbtn.Name = "cancelbtn";
			cancelbtn.Size = new Size(75, 23);
			cancelbtn.TabIndex = 10;
			cancelbtn.Text = "关闭";
			cancelbtn.UseVisualStyleBackColor = true;
			cancelbtn.Click += new EventHandler(cancelbtn_Click);
			btnSend.Font = new Font("微软雅黑", 9f);
			btnSend.Location = new Point(342, 321);
			btnSend.Name = "btnSend";
			btnSend.Size = new Size(75, 23);
			btnSend.TabIndex = 9;
			btnSend.Text = "发送";
			btnSend.UseVisualStyleBackColor = true;
			btnSend.Visible = false;
			btnSend.Click += new EventHandler(okbtn_Click);
			AutoScaleDimensions = new SizeF(6f, 12f);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(505, 352);
			Controls.Add(cancelbtn);
			Controls.Add(btnSend);
			Controls.Add(skinTabControl1);
			Name = "SendLinkDialog";
			Load += new EventHandler(SendLinkDialog_Load);
			skinTabControl1.ResumeLayout(false);
			tabPage1.ResumeLayout(false);
			tabPage2.ResumeLayout(false);
			tabPage2.PerformLayout();
			ResumeLayout(false);
		}
	}
}
