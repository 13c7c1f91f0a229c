/*
 * Loads the result list for one cooperative document and lets the user end cooperation on it. On
 * form Load, GetEditorManagerFile sends a type 0 request, and the single NetCallback parses each
 * JSON reply. For type 0 it replaces fileList with the "data" array and rebuilds the panel of
 * radio buttons. The end-cooperation button asks for confirmation and then sends a type 1 request,
 * whose success shows a notice. coopId and fileId are set in the constructor and go into both
 * request URLs, together with the user ids from Util.GetUserMustIds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;

namespace MobileCloud.Cooperation
{
	public class CpManageDialog : BasicDialog, INetCallback
	{
		private string coopId;

		private string fileId;

		private IContainer components;

		private Label label1;

		private FlowLayoutPanel flowLayoutPanel1;

		private ControlExs.MyButton btnSaveas;

		private ControlExs.MyButton myButton1;

		private ControlExs.MyButton btnCancle;

		private List<NorsarelFileInfo> fileList = new List<NorsarelFileInfo>();

		public CpManageDialog(string coopId, string fileId)
		{
			InitializeComponent();
			this.coopId = coopId;
			this.fileId = fileId;
		}

		/// <summary>
		/// Rebuilds the panel from fileList with one radio button per entry, labelled with
		/// modification time and file name. Clearing first stops a repeated load from duplicating
		/// entries, and an empty list leaves the panel empty.
		/// </summary>
		private void InitData()
		{
			flowLayoutPanel1.Controls.Clear();
			foreach (NorsarelFileInfo file in fileList)
			{
				RadioButton radioButton = new RadioButton();
				radioButton.Text = file.Mtime + " " + file.FileName;
				radioButton.Width = 350;
				flowLayoutPanel1.Controls.Add(radioButton);
			}
		}

		private void myButton1_Click(object sender, EventArgs e)
		{
			if (ControlExs.MyMessageBox.Show(null, "是否要终止当前文档的协作？", "终止提示", ControlExs.MyMessageBoxIcon.Question, ControlExs.MyMessageBoxButtons.OKCancel, null, -1, new object[0]) == DialogResult.OK)
			{
				TerminateCoopFile();
			}
		}

		private void TerminateCoopFile()
		{
			string reqUrl = Program.UI.BasicUrl + "/cooperation/terminateCoopFile?coopId=" + coopId + "&fileId=" + fileId + Util.GetUserMustIds(Program.MainController.UserInfo);
			// Request type 1 is how NetCallback tells this reply apart from the list request.
			NetRequestTask netRequestTask = new NetRequestTask(1, this, null);
			netRequestTask.Execute(reqUrl, true);
		}

		private void btnCancle_Click(object sender, EventArgs e)
		{
			base.DialogResult = DialogResult.Cancel;
			Close();
		}

		private void btnSaveas_Click(object sender, EventArgs e)
		{
		}

		private void CpManageDialog_Load(object sender, EventArgs e)
		{
			GetEditorManagerFile();
		}

		public void GetEditorManagerFile()
		{
			string reqUrl = Program.UI.BasicUrl + "/cooperation/getEditorManagerFile?coopId=" + coopId + "&fileId=" + fileId + Util.GetUserMustIds(Program.MainController.UserInfo);
			// Type 0 routes the reply to the branch in NetCallback that fills fileList.
			NetRequestTask netRequestTask = new NetRequestTask(0, this, null);
			netRequestTask.Execute(reqUrl, true);
		}

		/// <summary>
		/// param[0] is read as the response text. Any parse or conversion error is caught and shown
		/// as the full exception text.
		/// </summary>
		public void NetCallback(int requestType, params object[] param)
		{
			try
			{
				string text = param[0] as string;
				JObject jObject = JObject.Parse(text);
				bool value = Convert.ToBoolean(Util.GetJsonValue(jObject.Children(), "success"));
				string jsonValue = Util.GetJsonValue(jObject.Children(), "msg");
				// A false "success" shows "msg" whatever the request type, so neither branch below
				// runs.
				if (!value)
				{
					Util.ShowMessageBox("操作失败：" + jsonValue, ControlExs.MyMessageBoxIcon.Warning, this);
				}
				else if (requestType == 0)
				{
					if (!value)
					{
						return;
					}
					JToken jToken = jObject["data"];
					// A missing or non-array "data" leaves the previous list and panel as they
					// were.
					if (jToken == null || !(jToken is JArray))
					{
						return;
					}
					fileList = jToken.ToObject<List<NorsarelFileInfo>>();
					InitData();
				}
				else if (requestType == 1 && value)
				{
					Util.ShowMessageBox("当前文档的协作已终止", ControlExs.MyMessageBoxIcon.Warning, this);
				}
			}
			catch (Exception ex)
			{
				Util.ShowMessageBox(ex.ToString(), ControlExs.MyMessageBoxIcon.Warning, this);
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
			btnCancle = new ControlExs.MyButton();
			myButton1 = new ControlExs.MyButton();
			btnSaveas = new ControlExs.MyButton();
			flowLayoutPanel1 = new FlowLayoutPanel();
			label1 = new Label();
			SuspendLayout();
			btnCancle.Font = new Font("微软雅黑", 9f);
			btnCancle.Location = new Point(319, 205);
			btnCancle.Name = "btnCancle";
			btnCancle.Size = new Size(63, 23);
			btnCancle.TabIndex = 14;
			btnCancle.Text = "关闭";
			btnCancle.UseVisualStyleBackColor = true;
			btnCancle.Click += new EventHandler(btnCancle_Click);
			myButton1.Font = new Font("微软雅黑", 9f);
			myButton1.Location = new Point(240, 205);
			myButton1.Name = "myButton1";
			myButton1.Size = new Size(73, 23);
			myButton1.TabIndex = 13;
			myButton1.Text = "关闭协作";
			myButton1.UseVisualStyleBackColor = true;
			myButton1.Click += new EventHandler(myButton1_Click);
			btnSaveas.Font = new Font("微软雅黑", 9f);
			btnSaveas.Location = new Point(15, 205);
			btnSaveas.Name = "btnSaveas";
			btnSaveas.Size = new Size(63, 23);
			btnSaveas.TabIndex = 12;
			btnSaveas.Text = "另存";
			btnSaveas.UseVisualStyleBackColor = true;
			btnSaveas.Click += new EventHandler(btnSaveas_Click);
			flowLayoutPanel1.AutoSize = true;
			flowLayoutPanel1.BackColor = Color.Transparent;
			flowLayoutPanel1.FlowDirection = FlowDirection.TopDown;
			flowLayoutPanel1.Location = new Point(34, 48);
			flowLayoutPanel1.Name = "flowLayoutPanel1";
			flowLayoutPanel1.Size = new Size(348, 142);
			flowLayoutPanel1.TabIndex = 1;
			label1.AutoSize = true;
			label1.BackColor = Color.Transparent;
			label1.Location = new Point(13, 32);
			label1.Name = "label1";
			label1.Size = new Size(65, 12);
			label1.TabIndex = 0;
			label1.Text = "协作结果：";
			AutoScaleDimensions = new SizeF(6f, 12f);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(400, 237);
			Controls.Add(btnCancle);
			Controls.Add(myButton1);
			Controls.Add(btnSaveas);
			Controls.Add(flowLayoutPanel1);
			Controls.Add(label1);
			Location = new Point(0, 0);
			Name = "CpManageDialog";
			Text = "协作文件名";
			Load += new EventHandler(CpManageDialog_Load);
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
