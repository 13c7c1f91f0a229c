/*
 * Shows the signed-in user's system messages and lets them choose which message types they
 * receive, mark all as read, clear all, and collapse the notice window. Each server call builds a
 * URL carrying the userId and sessionId and runs a NetRequestTask tagged with a numeric request
 * type. NetCallback branches on that type: 0 loads subscriptions, 1 confirms a subscription save,
 * 196 delivers the message list, and 197/198 confirm read-all/clear-all. A message list replaces
 * letterList, and its item controls are built on a worker thread and added to flowLayoutPanel
 * through Util.SyncBeginInvoke. Items and other forms report back through ActionCallback.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using ControlExs;
using MobileCloud.Notice;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace MobileCloud
{
    public partial class NoticeListViewNew : UserControl, INetCallback, IActionCallback
    {
        /// <summary>
        /// Toggled by msgSetting_Click; starts false to match the settings panel being hidden in
        /// the constructor.
        /// </summary>
        private bool showMsgSetting = false;
        /// <summary>
        /// Holds the Letter objects from the latest type-196 response; each response replaces the
        /// list rather than adding to it.
        /// </summary>
        private List<Letter> letterList = new List<Letter>();
        public NoticeListViewNew()
        {
            InitializeComponent();
            // The control starts with settings collapsed: 370 is the 335 list plus the 34 button
            // bar plus 1, without the 80-high panel1 counted in the designer's 450.
            this.panel1.Visible = false;
            this.Height = 370;

            // Click is used instead of CheckedChanged, so the Checked assignments made while
            // loading subscriptions in NetCallback do not trigger another save; only user clicks
            // do.
            this.checkBoxShare.Click += checkBox_CheckedChanged;
            this.checkBoxSync.Click += checkBox_CheckedChanged;
            this.checkBoxEplib.Click += checkBox_CheckedChanged;
            this.checkBoxXiezuo.Click += checkBox_CheckedChanged;
            this.checkBoxTask.Click += checkBox_CheckedChanged;
            this.checkBoxOther.Click += checkBox_CheckedChanged;
        }

        #region 接口
        /// <summary>
        /// Request type 196; the reply is handled in NetCallback, which rebuilds the list.
        /// </summary>
        public void GetSystemMsg()
        {
            string url = Program.UI.BasicUrl + "/userManage/systemMsg?userId=" + Program.MainController.UserInfo.UserId + "&sessionId=" + Program.MainController.UserInfo.SessionId;
            NetRequestTask task = new NetRequestTask(196, this, null);
            task.Execute(url, false);
        }
        /// <summary>
        /// Request type 0; the reply sets the six checkboxes.
        /// </summary>
        public void GetAllMSGTypes()
        {
            string url = Program.UI.BasicUrl + "/userManage/getAllMSGTypes?userId=" + Program.MainController.UserInfo.UserId + "&sessionId=" + Program.MainController.UserInfo.SessionId;
            NetRequestTask task = new NetRequestTask(0, this, null);
            task.Execute(url, false);
        }
        /// <summary>
        /// Builds a comma list of type codes in checkbox order 1,2,4,3,5,0, e.g. only Sync and
        /// Other checked gives ",2,0", trimmed to "2,0". If nothing is checked, msgTypes is sent
        /// empty.
        /// </summary>
        public void CreateUserMsgTypes()
        {
            string msgTypes = "";
            if (checkBoxShare.Checked)
            {
                msgTypes += "1";
            }
            if (checkBoxSync.Checked)
            {
                msgTypes += ",2";
            }
            if (checkBoxEplib.Checked)
            {
                msgTypes += ",4";
            }
            if (checkBoxXiezuo.Checked)
            {
                msgTypes += ",3";
            }
            if (checkBoxTask.Checked)
            {
                msgTypes += ",5";
            }
            if (checkBoxOther.Checked)
            {
                msgTypes += ",0";
            }
            if (msgTypes.StartsWith(","))
            {
                msgTypes = msgTypes.Substring(1);
            }
            string baseURL = Program.UI.BasicUrl + "/userManage/createUserMsgTypes?";

            string url = baseURL + "userId=" + Program.MainController.UserInfo.UserId + "&sessionId=" + Program.MainController.UserInfo.SessionId + "&msgTypes=" + msgTypes;
            NetRequestTask task = new NetRequestTask(1, this, null);
            task.Execute(url, false);
        }
        /// <summary>
        /// Prefers the parsed letter count; falls back to the panel's own DataCount when letterList
        /// is empty.
        /// </summary>
        public int GetMsgCount()
        {
            if (letterList.Count > 0)
            {
                return letterList.Count;
            }
            return this.flowLayoutPanel.DataCount();
        }
        /// <summary>
        /// Sends nothing when there are no unread items; the ids go through the separate param
        /// argument of Execute rather than the URL.
        /// </summary>
        private void ReadAllSystemMsg()
        {
            string msgIds = GetUnreadMsgIds();
            if (!string.IsNullOrEmpty(msgIds))
            {
                string baseURL = Program.UI.BasicUrl + "/userManage/readAllSystemMsg?";
                string url = baseURL + "userId=" + Program.MainController.UserInfo.UserId + "&sessionId=" + Program.MainController.UserInfo.SessionId;
                string param = "&msgIds=" + msgIds;
                NetRequestTask task = new NetRequestTask(197, this, null);
                task.Execute(url, param, false);
            }
        }
        private void ClearAllSystemMsg()
        {
            string msgIds = GetAllMsgIds();
            if (!string.IsNullOrEmpty(msgIds))
            {
                string baseURL = Program.UI.BasicUrl + "/userManage/clearAllSystemMsg?";
                string url = baseURL + "userId=" + Program.MainController.UserInfo.UserId + "&sessionId=" + Program.MainController.UserInfo.SessionId;
                string param = "&msgIds=" + msgIds;
                NetRequestTask task = new NetRequestTask(198, this, null);
                task.Execute(url, param, false);
            }
        }
        /// <summary>
        /// Joins the id of each item's Letter with commas and trims the final comma, e.g. ids 7 and
        /// 9 give "7,9"; an empty panel gives "". Every Datalist entry is treated as a
        /// RemindingItemNew.
        /// </summary>
        private string GetAllMsgIds()
        {
            string msgIds = "";
            List<Control> list = this.flowLayoutPanel.Datalist;
            foreach (Control obj in list)
            {
                RemindingItemNew remindingItem = obj as RemindingItemNew;
                msgIds = msgIds + remindingItem.Letter.id + ",";
            }
            if (msgIds.EndsWith(","))
            {
                msgIds = msgIds.Substring(0, msgIds.Length - 1);
            }
            return msgIds;
        }
        /// <summary>
        /// Same join as GetAllMsgIds but keeps only items whose IsReaded() returns false.
        /// </summary>
        private string GetUnreadMsgIds()
        {
            string msgIds = "";

            List<Control> list = this.flowLayoutPanel.Datalist;
            foreach (Control obj in list)
            {
                RemindingItemNew remindingItem = obj as RemindingItemNew;
                if (!remindingItem.IsReaded())
                {
                    msgIds = msgIds + remindingItem.Letter.id + ",";
                }
            }

            if (msgIds.EndsWith(","))
            {
                msgIds = msgIds.Substring(0, msgIds.Length - 1);
            }
            return msgIds;
        }
        #endregion

        /// <summary>
        /// param[0] is the raw response text; empty text is ignored, and a false success shows the
        /// server's msg in an error box and skips every handler below.
        /// </summary>
        public void NetCallback(int requestType, params object[] param)
        {
            string resultStr = param[0] as string;
            if (string.IsNullOrEmpty(resultStr))
            {
                return;
            }
            JObject headJson = JObject.Parse(resultStr);
            bool success = Convert.ToBoolean(Util.GetJsonValue(headJson.Children(), "success"));
            string msg = Util.GetJsonValue(headJson.Children(), "msg");
            if (!success)
            {
                Util.ShowMessageBox("操作失败：" + msg, MyMessageBoxIcon.Error, Program.UI.MainForm);
                return;
            }

            // Subscription codes are matched by single characters anywhere in data, e.g. "1,3,0"
            // checks Share, Xiezuo and Other and unchecks the rest.
            if (requestType == 0)
            {
                string data = Util.GetJsonValue(headJson.Children(), "data");
                checkBoxShare.Checked = data.IndexOf("1") >= 0;
                checkBoxSync.Checked = data.IndexOf("2") >= 0;
                checkBoxEplib.Checked = data.IndexOf("4") >= 0;
                checkBoxXiezuo.Checked = data.IndexOf("3") >= 0;
                checkBoxTask.Checked = data.IndexOf("5") >= 0;
                checkBoxOther.Checked = data.IndexOf("0") >= 0;
                
            }
            else if (requestType == 1)//创建消息类型订阅
            {
                // After a save, the list is fetched again so it reflects the new subscription.
                GetSystemMsg();
            }
            else if (requestType == 196)//获取消息记录
            {
                // Only a data object holding a list array is used; any other shape leaves the
                // current list and panel untouched.
                JToken data = headJson["data"];
                if (data != null && data is JObject)
                {
                    JToken jToken = ((JObject)data)["list"];
                    if (jToken != null && jToken is JArray)
                    {
                        string msgListJson = jToken.ToString();
                        lock (letterList)
                        {
                            letterList.Clear();
                        }
                        // The deserialized list replaces the field, so later locks use the new
                        // object.
                        letterList = JsonConvert.DeserializeObject<List<Letter>>(msgListJson);
                        UpdateNoticeListView();
                    }
                }
            }
            else if (requestType == 198 || requestType == 197)
            {
                // success is already true at this point; the list is refetched and IMFormCallback
                // receives action 6 with no arguments.
                if (success)
                {
                    GetSystemMsg();
                    Program.IMFormCallback.ActionCallback(6, new object[0]);
                }
            }
        }

        /// <summary>
        /// The panel is cleared on the calling thread before the worker thread starts building
        /// replacement items.
        /// </summary>
        private void UpdateNoticeListView()
        {
            this.flowLayoutPanel.ClearData(true);
            ThreadStart threadFun = new ThreadStart(() =>
            {
                UpdateNoticeListView1();

            });
            Thread thread = new Thread(threadFun);
            thread.Start();
        }

        /// <summary>
        /// Runs on the worker thread under the letterList lock. Fewer than 20 letters go in one
        /// AddRange; otherwise the first five are handed to the UI thread before the rest are
        /// constructed, e.g. 25 letters give a batch of 5 then a batch of 20. An empty list adds
        /// nothing.
        /// </summary>
        private void UpdateNoticeListView1()
        {
            lock (letterList)
            {
                if (letterList.Count > 0)
                {
                    if (letterList.Count < 20)
                    {
                        Control[] items = new Control[letterList.Count];
                        int itemCount = 0;
                        foreach (Letter b in letterList)
                        {
                            RemindingItemNew item = new RemindingItemNew(b, this);
                            items[itemCount] = item;
                            itemCount++;
                        }
                        Util.SyncBeginInvoke(this, new MethodInvoker(() => { flowLayoutPanel.AddRange(items); }));


                    }
                    else
                    {
                        Control[] items1 = new Control[5];
                        Control[] items2 = new Control[letterList.Count - 5];
                        for (int i = 0; i < 5; i++)
                        {
                            RemindingItemNew item = new RemindingItemNew(letterList[i], this);
                            items1[i] = item;
                        }
                        Util.SyncBeginInvoke(this, new MethodInvoker(() => { flowLayoutPanel.AddRange(items1); }));

                        for (int i = 5; i < letterList.Count; i++)
                        {
                            RemindingItemNew item = new RemindingItemNew(letterList[i], this);
                            items2[i - 5] = item;
                        }
                        Util.SyncBeginInvoke(this, new MethodInvoker(() => { flowLayoutPanel.AddRange(items2); }));

                    }
                }
            }
        }

        private void checkAll_MouseClick(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// 206 removes the reporting item's letter from letterList and its control from the panel;
        /// 207 refetches all messages; 0 restores the background color of every item except the one
        /// in results[0].
        /// </summary>
        public void ActionCallback(int requestType, params object[] results)
        {
            if (requestType == 206)
            {
                if (results[0] is RemindingItemNew)
                {
                    RemindingItemNew item = results[0] as RemindingItemNew;
                    letterList.Remove(item.Letter);
                    this.flowLayoutPanel.Remove((Control)item, true);
                }
            }
            else if(requestType == 207)//收到新消息通知,重新请求消息
            {
                GetSystemMsg();
            }
            else if(requestType == 0)//恢复其他消息的背景色
            {
               RemindingItemNew currentItem = results[0] as RemindingItemNew;
               List<Control> list = this.flowLayoutPanel.Datalist;
               foreach (Control obj in list)
               {
                   RemindingItemNew remindingItem = obj as MobileCloud.Notice.RemindingItemNew;
                   if (remindingItem != null)
                    {
                        // Equals compares against the item that reported, so it keeps its current
                        // color while all others are reset.
                        if (!obj.Equals(currentItem))
                        {
                            remindingItem.RestoreBackColor();
                        }
                    } 
               }
            }
        }

        private void clearAll_Click(object sender, EventArgs e)//全部清除
        {
            ClearAllSystemMsg();
        }

        private void readAll_Click(object sender, EventArgs e)//全部已读
        {
            ReadAllSystemMsg();
        }

        /// <summary>
        /// Only hides the notice window; the control and its loaded messages stay as they are.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)//关闭消息中心
        {
            ((Control)Program.UI.MainForm.Noticeform).Hide();
        }

        private void msgSetting_Click(object sender, EventArgs e)//消息设置
        {
            // Each click flips the flag, so the settings panel alternates between shown and
            // hidden.
            showMsgSetting = !showMsgSetting;
            SetShowMsgSetting(showMsgSetting);
        }


        /// <summary>
        /// Resizes the host window and shrinks or grows the list so list, button bar and, when
        /// shown, panel1 fill the container, e.g. a 450-high container gives 450 - 34 - 80 - 1 =
        /// 335 for the list.
        /// </summary>
        private void SetShowMsgSetting(bool show)
        {
            if (show)
            {
                Program.UI.MainForm.Noticeform.Height = 452;
                panel1.Visible = true;
                flowLayoutPanel.Height = flowLayoutPanel1.Height - flowLayoutPanel2.Height - panel1.Height - 1;
            }
            else
            {
                Program.UI.MainForm.Noticeform.Height = 372;
                panel1.Visible = false;
                flowLayoutPanel.Height = flowLayoutPanel1.Height - flowLayoutPanel2.Height - 1;
            }

        }

        /// <summary>
        /// Any click on any of the six checkboxes resends the whole current set of checked types.
        /// </summary>
        private void checkBox_CheckedChanged(object sender, EventArgs e)
        {
            CreateUserMsgTypes();
        }

        /// <summary>
        /// The container is a FlowLayoutPanel, which does not stretch its children, so their widths
        /// are matched to it on every resize.
        /// </summary>
        private void NoticeListViewNew_Resize(object sender, EventArgs e)
        {
            flowLayoutPanel.Width = flowLayoutPanel2.Width = panel1.Width =flowLayoutPanel1.Width;
        }
    }
}
