/*
 * Shows the current user's received notices in a scrolling panel and handles deleting them.
 * GetReceiveNotices and GetSystemMsg send HTTP requests, and NetCallback receives each reply under
 * its request code. A reply with success true replaces noticeList or letterList and rebuilds the
 * panel. The rebuild creates one NoticeItem per noticeList entry on a worker thread and adds them
 * all through Util.SyncBeginInvoke. Deleting runs in three steps: DeleteNotices, a confirmation
 * box answered in MsgboxCallback, and a removal request whose successful reply reloads the
 * notices.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using Newtonsoft.Json;
using ControlExs;
using ControlExs.ControlExs.Controls.MessageBox;
using MobileCloud.Notice;

namespace MobileCloud
{
    /// <summary>
    /// 时间通知列表控件
    /// </summary>
    public partial class NoticeListView : UserControl, INetCallback, IActionCallback, IMsgboxCallback
    {
        /// <summary>
        /// 收到的会议通知
        /// </summary> 
        List<NoticeObject> noticeList = new List<NoticeObject>();

        /// <summary>
        /// 收到的消息
        /// </summary>
        List<Letter> letterList = new List<Letter>();

        /// <summary>
        /// 需删除的通知列表
        /// </summary>
        public List<string> deleteNoticeIdList = new List<string>();


        /// <summary>
        /// 时间通知列表控件
        /// </summary>
        public NoticeListView()
        {
            InitializeComponent();

        }

        /// <summary>
        /// 接收的通知
        /// </summary>
        public void GetReceiveNotices(bool showWaiting = false)
        {
            // HOME_NOTICE requests type 1; HOME_INFORMATION and any other workspace keep type 0.
            WorkSpaceEnum currSpace = Program.MainController.CurrentWorkspace;
            int type = 0; //0 全部 1未读
            if (currSpace == WorkSpaceEnum.HOME_INFORMATION)
            {
                type = 0;
            }
            else if (currSpace == WorkSpaceEnum.HOME_NOTICE)
            {
                type = 1;
            }
            // The panel is emptied before the request is sent, so it stays empty until a usable
            // reply triggers a rebuild.
            this.flowLayoutPanel.ClearData(true);
            String urlStr = Program.UI.BasicUrl + "/notice/getReceiveNotices?userId=" + Program.MainController.UserInfo.UserId
                + "&type=" + Convert.ToString(type) + "&sessionId=" + Program.MainController.UserInfo.SessionId;
            NetRequestTask task = new NetRequestTask(195, this, null);
            task.Execute(urlStr, false);
        }

        /// <summary>
        /// 获取系统消息
        /// </summary>
        public void GetSystemMsg()
        {
            String urlStr = Program.UI.BasicUrl + "/userManage/systemMsg?userId=" + Program.MainController.UserInfo.UserId
                   + "&sessionId=" + Program.MainController.UserInfo.SessionId;
            NetRequestTask task = new NetRequestTask(196, this, null);
            task.Execute(urlStr, false);
        }

        #region INetCallback 成员

        /// <summary>
        /// 网络请求返回
        /// </summary>
        /// <param name="requestType"></param>
        /// <param name="param"></param>
        public void NetCallback(int requestType,params object[] param)
        {
            // A null, non-string or empty reply returns silently. A reply with success false shows
            // msg in an error box and stops before any handling for the request code.
            string result = param[0] as string;
            if (string.IsNullOrEmpty(result))
            {
                return;
            }
            Newtonsoft.Json.Linq.JObject jsonObj = Newtonsoft.Json.Linq.JObject.Parse(result);
            //解析结果
            bool success = Convert.ToBoolean(Util.GetJsonValue(jsonObj.Children(), "success"));
            string msg = Util.GetJsonValue(jsonObj.Children(), "msg");

            if (!success)
            {
                Util.ShowMessageBox("操作失败："+msg, MyMessageBoxIcon.Error, Program.UI.MainForm);
                return;
            }
            //获取消息列表
            if (requestType == 195)
            {
                Newtonsoft.Json.Linq.JToken dataToken = jsonObj["data"];
                // noticeList is replaced only when data is a JSON array; any other shape leaves it
                // unchanged.
                if (dataToken != null && dataToken is Newtonsoft.Json.Linq.JArray)
                {
                    string dataStr = dataToken.ToString();
                    noticeList.Clear();
                    noticeList = JsonConvert.DeserializeObject<List<NoticeObject>>(dataStr);
                    UpdateNoticeListView();
                }
            }
            //解析系统消息
            else if (requestType == 196)
            {
                Newtonsoft.Json.Linq.JToken dataToken = jsonObj["data"];
                // System messages are read from data.list, and letterList is replaced only when
                // data is an object whose list member is an array.
                if (dataToken != null && dataToken is Newtonsoft.Json.Linq.JObject)
                {
                    Newtonsoft.Json.Linq.JToken listDataToken = ((Newtonsoft.Json.Linq.JObject)dataToken)["list"];
                    if (listDataToken != null && listDataToken is Newtonsoft.Json.Linq.JArray)
                    {
                        string listStr = listDataToken.ToString();
                        letterList.Clear();
                        letterList = JsonConvert.DeserializeObject<List<Letter>>(listStr);
                        UpdateNoticeListView();   
                    }

                }
            }
            else if (requestType == 199)
            {
                // Code 199 is the reply to the removal request sent by MsgboxCallback; on success
                // the notices are fetched again so the removed entries disappear.
                if (success)
                {
                    GetReceiveNotices(false);
                }
            }



        }

        #endregion

        /// <summary>
        /// 更新列表视图
        /// </summary>
        private void UpdateNoticeListView()
        {
            // The panel is cleared on the calling thread before the worker starts, so the worker
            // only adds items.
            this.flowLayoutPanel.ClearData(true);
            Thread thred = new Thread(() =>
            {
                UpdateNoticeListView1();
            });
            thred.Start();
        }


        private void UpdateNoticeListView1()
        {
            WorkSpaceEnum currSpace = Program.MainController.CurrentWorkspace;
            //信息消息列表
            if (currSpace == WorkSpaceEnum.HOME_INFORMATION || currSpace == WorkSpaceEnum.HOME_NOTICE)
            {
                // Items are built only from noticeList, one per entry, and only in the two home
                // workspaces; elsewhere the panel stays empty after the clear.
                Control[] controlArray = new Control[noticeList.Count];
                int i = 0;

                    foreach (NoticeObject notice in noticeList)
                    {
                        NoticeItem item = new NoticeItem(notice);
                        controlArray[i] = item;
                        i++;
                    }

                    // The finished array is added to the panel in a single AddRange call,
                    // marshalled through Util.SyncBeginInvoke on this control.
                    Util.SyncBeginInvoke(this, new MethodInvoker(() =>
                    {
                        this.flowLayoutPanel.AddRange(controlArray);
                    }));

            }
        }


        /// <summary>
        /// 删除通知
        /// </summary>
        public void DeleteNotices()
        {
            // With an empty deleteNoticeIdList, an error box is shown instead of the confirmation.
            if (deleteNoticeIdList.Count == 0)
            {
                Util.ShowMessageBox("请选择要删除的通知", MyMessageBoxIcon.Error, Program.UI.MainForm);
                return;
            }
            // This control is passed as the callback with dialog type 48, and MsgboxCallback
            // matches that type to send the removal.
            MyMessageBox.Show(Program.UI.MainForm,"确定要删除选定的通知吗？","删除提示",MyMessageBoxIcon.Question,MyMessageBoxButtons.OKCancel,this,48);
        }

        #region IActionCallback 成员

        /// <summary>
        /// 处理所有基本操作，使用Form的DoResponse方法转发此回调即可
        /// 后面的参数用于回调中返回结果集
        /// </summary>
        /// <param name="requestType">请求类型</param>
        /// <param name="results">请求结果集</param>
        public void ActionCallback(int requestType, params object[] results)
        {
            if (requestType == 206)
            {
                // Only a RemindingItem in results[0] is handled: its Letter is removed from
                // letterList and the item is taken out of the panel. Anything else is ignored.
                RemindingItem t = results[0] as RemindingItem;
                if (t != null)
                {
                    this.letterList.Remove(t.Letter);
                    this.flowLayoutPanel.Remove(t,false);
                }
            }
            else if (requestType == 207)
            {
                // Code 207 reloads the system messages from the server.
                GetSystemMsg();
            }

        }

        #endregion

        #region IMsgboxCallback 成员

        public void MsgboxCallback(int dialogType, System.Windows.Forms.DialogResult dialogResult, params object[] results)
        {
            if (dialogType == 48)
            {
                // Any result other than OK sends nothing.
                if (dialogResult == DialogResult.OK)
                {
                    string ids = string.Empty;
                    if (deleteNoticeIdList.Count > 0)
                    {
                        // The ids are joined with commas and the trailing comma is cut off, so ids
                        // 3 and 7 become "3,7". The Count check keeps Substring from running on an
                        // empty string.
                        foreach (string id in deleteNoticeIdList)
                        {
                            ids += id + ",";
                        }
                        ids = ids.Substring(0, ids.Length - 1);
                    }

                    // The string that Util.GetUserMustIds returns for the current user follows the
                    // ids, and the reply comes back to NetCallback as code 199.
                    string Urlstr = Program.UI.BasicUrl
                   + "/notice/removeReceiveNotices?receiveNoticeIds="
                   + ids + Util.GetUserMustIds(Program.MainController.UserInfo);
                    NetRequestTask task = new NetRequestTask(199, this, null);
                    task.Execute(Urlstr, true);
                }
            }

        }

        #endregion
    }
}
