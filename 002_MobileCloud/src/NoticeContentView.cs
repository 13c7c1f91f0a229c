/*
 * Shows one notice's full text in an embedded web browser. ShowNoticeContent first sends a
 * mark-as-read request when the previous workspace was the information home, then requests the
 * notice body; both requests answer through NetCallback, told apart by request type. A successful
 * find response is deserialized into noticeViewInfo and wrapped in an HTML page with an encoded
 * title and creation time, and the main menubar's right panel status is set by whether attachments
 * are present. ShowAttackmentDialog depends on noticeViewInfo having been filled by that callback,
 * and Escape in the browser dispatches the refresh-notice action.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace MobileCloud
{
    public partial class NoticeContentView : UserControl, INetCallback
    {
        /// <summary>
        /// Filled only by a successful find-notice response and null until then;
        /// ShowAttackmentDialog and the attachment check read it.
        /// </summary>
        private NoticeViewInfo noticeViewInfo;
        /// <summary>
        /// Last notice passed in; the callback takes its createTime for the page, and the
        /// attachment dialog receives it.
        /// </summary>
        private NoticeObject noticeObject;

        public NoticeContentView()
        {
            InitializeComponent();
        }

        public void ShowNoticeContent(NoticeObject noticeObject)
        {
            // The notice is marked read only when the view was opened from the information
            // workspace, and that request goes out before the find request.
            if (Program.MainController.PreWorkspace == WorkSpaceEnum.HOME_INFORMATION)
            {
                ReadNotice(noticeObject);
            }

            this.noticeObject = noticeObject;

            // The query carries current, noticeId and senderSiteId, followed by the user id
            // parameters that Util.GetUserMustIds returns.
            String url = Program.UI.BasicUrl + "/notice/findReceiveNotice?" +
                "current=" + Convert.ToString(noticeObject.current) +
                "&noticeId=" + noticeObject.noticeId +
                 "&siteId=" + noticeObject.senderSiteId + Util.GetUserMustIds(Program.MainController.UserInfo);
            // The reply reaches NetCallback tagged REQUEST_TYPE_FINDRECEIVENOTICE.
            NetRequestTask task = new NetRequestTask(TaskManage.REQUEST_TYPE_FINDRECEIVENOTICE, this,null);
            task.Execute(url,true);
        }

        public void ReadNotice(NoticeObject noticeObject)
        {
            this.noticeObject = noticeObject;

            String url = Program.UI.BasicUrl + "/notice/readNotice?" +
                "nReceiverId=" + noticeObject.id +
                "&rUserId=" + noticeObject.userId+
                "&siteId=" + noticeObject.senderSiteId + Util.GetUserMustIds(Program.MainController.UserInfo);
            // On success NetCallback does nothing more for this request type; only a failure is
            // reported, through the error box.
            NetRequestTask task = new NetRequestTask(TaskManage.REQUEST_TYPE_READRECEIVENOTICE, this,null);
            task.Execute(url,true);
        }

        #region INetCallback 成员

        /// <summary>
        /// param[0] is taken as the response body text; a null, empty or non-string value returns
        /// without any message.
        /// </summary>
        public void NetCallback(int requestType, params object[] param)
        {
            String responseBodyStr = param[0] as String;
            if (String.IsNullOrEmpty(responseBodyStr))
            {
                return;
            }

            JObject obj = JObject.Parse(responseBodyStr);
            // A false success flag on either request type shows the server's msg in an error box
            // and stops there.
            Boolean success = Convert.ToBoolean(Util.GetJsonValue(obj.Children(), "success"));
            String msg = Util.GetJsonValue(obj.Children(), "msg");
            if (!success)
            {
                Util.ShowMessageBox("操作失败：" + msg, ControlExs.MyMessageBoxIcon.Error, Program.UI.MainForm);
                return;
            }

            if (requestType == TaskManage.REQUEST_TYPE_FINDRECEIVENOTICE)
            {
                JToken data = obj["data"];
				// A missing data field, or one that is not an object (an array, for example),
				// leaves the current page unchanged.
				if (data != null && data is JObject)
                {
                    string dataStr = data.ToString();
                    noticeViewInfo = JsonConvert.DeserializeObject<NoticeViewInfo>(dataStr);

                    if (noticeViewInfo != null)
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.Append("<!DOCTYPE html><html><head><style>*{margin: 0;padding: 0;}.wrap p{word-break: break-all;}</style></head>");
                        sb.Append("<body><div class=\"wrap\" style=\"line-height:1.5;\">");
                        sb.Append("<h3 align=\"center\"<strong><span style=\"font-size:28px;font-family:SimSun;\">");
                        sb.Append(WebUtility.HtmlEncode(noticeViewInfo.title));
                        sb.Append("</span></strong></h3>");
                        sb.Append("<p align=\"center\"><span style=\"font-family:SimSun;\">");
                        sb.Append(WebUtility.HtmlEncode(noticeObject.createTime));
                        sb.Append("</p><p align=\"center\"><br /></p>");
                        sb.Append("<div class=\"wrap\">");
                        // Content is appended as markup without encoding, so its HTML formatting
                        // renders, unlike the title and time above.
                        sb.Append(noticeViewInfo.content);
                        sb.Append("</div>");
                        sb.Append("</div></body></html>");
                        
                        // Scrollbars appear only for content over 400 characters; a 300-character
                        // body gets none.
                        webBrowser.ScrollBarsEnabled = noticeViewInfo.content.Length > 400;
                        webBrowser.DocumentText = sb.ToString();
                        // Focusing the browser routes keystrokes to it, so the PreviewKeyDown
                        // Escape handler can fire.
                        webBrowser.Focus();

                        //是否有附件
                        if (noticeViewInfo.fileInfos != null&&noticeViewInfo.fileInfos is JArray)
                        {
                            // A non-empty array sets status 3. An empty array leaves the status as
                            // it was. A null or non-array value sets status 2.
                            JArray fileInfos = noticeViewInfo.fileInfos as JArray;
                            if (fileInfos.Count > 0)
                            {
                                Program.UI.MainForm.MainMenubar.SetRightPanelShowStatus(3);
                            }
                        }else
                        {
                             Program.UI.MainForm.MainMenubar.SetRightPanelShowStatus(2);
                        }
                    }
                }
            }
        }

        #endregion

        public void ClearView()
        {
            // noticeViewInfo is kept, so a later ShowAttackmentDialog still lists the last
            // notice's attachments.
            webBrowser.DocumentText = string.Empty;
        }


        public void ShowAttackmentDialog()
        {
            // Starts empty, so the dialog opens with no entries when fileInfos is null;
            // noticeViewInfo itself must already be set.
            List<AttachmentInfo> list=new List<AttachmentInfo>();
            if ( noticeViewInfo.fileInfos!= null)
            {
                String dataStr = noticeViewInfo.fileInfos.ToString();
                list=JsonConvert.DeserializeObject<List<AttachmentInfo>>(dataStr);

            }
            AttachmentDialog diaog = new AttachmentDialog(list,noticeObject);
            diaog.ShowOnScreenCenter(Program.UI.MainForm);
        }

        private void webBrowser_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Escape sends the refresh-notice action with an empty argument array.
            if (e.KeyValue == (int)Keys.Escape)
            {
                Program.MainController.DoAction((int)MainAction.ACTION_REFRESH_NOTICE, new object[0]);
            }
        }
    }
}
