/*
 * Shows the signed-in user's name, round avatar and storage usage bar, and refreshes the usage
 * once a minute. LoadUserInfo sets the name, starts the avatar download and sends the usage
 * request. The control passes itself as the request's callback, so NetCallback receives the JSON,
 * converts both size strings with CalculateSize and sets the bar's text, tooltip and percentage.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using System.Timers;


namespace MobileCloud.Com
{
    public partial class UserInfoControl : UserControl,INetCallback
    {
        /// <summary>
        /// Enabled in the constructor, so usage requests begin one minute after creation whether or
        /// not LoadUserInfo has been called.
        /// </summary>
        private System.Timers.Timer userSpaceTimer = new System.Timers.Timer(60000);

        public UserInfoControl()
        {
            InitializeComponent();
            userSpaceTimer.Interval = 60000;
            userSpaceTimer.Elapsed += new ElapsedEventHandler(timerUserSpace_Tick);
            userSpaceTimer.AutoReset = true;
            userSpaceTimer.Enabled = true;
        }


        private void timerUserSpace_Tick(object sender, EventArgs e)
        {
            RequestUsedSpace();
        }

        private void btnMsg_Click(object sender, EventArgs e)
        {
            if (!Program.UI.MainForm.Noticeform.Visible)
                Program.UI.MainForm.Noticeform.ShowNoticeForm();
            else
                Program.UI.MainForm.Noticeform.Focus();
        }

        private void btnResycle_Click(object sender, EventArgs e)
        {
            Program.DoChange_NewVersion(90);
        }

       

        #region 页面数据加载

        public void LoadUserInfo()
        {
            userName.Text = Program.UI.UserInfo.Name;
            LoadUserIcon();
            RequestUsedSpace();
        }

        public void LoadUserIcon()
        {
            string iconUrl = Program.UI.BasicUrl + "/userManage/getImageByUserId?userId=" + Program.UI.UserInfo.UserId + "&sessionId=" + Program.UI.UserInfo.SessionId;
            userIcon.LoadAsync(iconUrl);
        }

        public void RequestUsedSpace()
        {
            // The owner id comes from Program.MainController.UserInfo, while LoadUserIcon uses
            // Program.UI.UserInfo; Util.GetUserMustIds appends further query parameters.
            string requestUrl = Program.UI.BasicUrl + "/personalcontrol/getUserFileSize?ownerId=" + Program.MainController.UserInfo.UserId + "&ownerType=0" + Util.GetUserMustIds( Program.MainController.UserInfo);
            // The 209 tag is the number NetCallback checks before treating a response as usage
            // data.
            NetRequestTask task = new NetRequestTask(209, this, null);
            task.Execute(requestUrl, false);
        }
        #endregion 页面数据加载

        #region 响应请求
        /// <summary>
        /// A missing or non-string param[0] or invalid JSON throws inside the outer catch, which
        /// swallows it and leaves the bar unchanged.
        /// </summary>
        public void NetCallback(int requestType, params object[] param)
        {
            try
            {
                string responseJson = param[0] as string;

                JObject jsonObj = JObject.Parse(responseJson);
                bool reFlag = Convert.ToBoolean(Util.GetJsonValue(jsonObj.Children(), "success"));
                string reMsg = Util.GetJsonValue(jsonObj.Children(), "msg");

                if (!reFlag)
                {
					return;
                }

                if (requestType == 209)
                {
                    JToken jResult = (JToken)jsonObj["data"];
                    if (jResult != null && jResult is JObject)
                    {
                        JObject jobj = (JObject)jResult;
                        // Both values are expected as strings with a KB, MB, GB or TB suffix; the
                        // combined text, e.g. "512MB/2GB", goes on the bar and its tooltip.
                        string personalSize = Convert.ToString(jobj["useSize"]);
                        string personalMaxSize = Convert.ToString(jobj["totalSize"]);
                        toolTip.SetToolTip(userspaceBar, personalSize + "/" + personalMaxSize);
                        userspaceBar.FormatString = personalSize + "/" + personalMaxSize;
                        try
                        {
                            double sizeUse = CalculateSize(personalSize);
                            double sizeTotal = CalculateSize(personalMaxSize);
                            // Only a positive total at least as large as the used size moves the
                            // bar: 512MB of 2GB gives 536870912 / 2147483648 = 0.25, so Value
                            // becomes 25.
                            if (sizeTotal > 0)
                            {
                                if (sizeTotal >= sizeUse)
                                {
                                    this.usePersent = (sizeUse / sizeTotal);
                                    this.userspaceBar.Value = (int)(this.usePersent * 100);
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            // Reached when a size prefix fails to parse; the bar value stays as it
                            // was.
                            this.usePersent = 0.01f;
                        }
                    }
                }
            }
            catch (Exception e)
            {

            }
        }
        #endregion 响应请求

        private void userIcon_DoubleClick(object sender, EventArgs e)
        {
            Program.IMFormCallback.ActionCallback(18);
        }

        #region 业务内部
        private double usePersent = 0;
        /// <summary>
        /// Converts to bytes by the case-sensitive two-letter suffix in powers of 1024, e.g.
        /// "1.5GB" gives 1610612736. Any other ending, including a plain byte count, returns 0.
        /// </summary>
        private double CalculateSize(string size)
        {
            if (size.EndsWith("KB"))
            {
                size = size.Substring(0, size.Length - 2);
                return Convert.ToDouble(size) * 1024;
            }
            if (size.EndsWith("MB"))
            {
                size = size.Substring(0, size.Length - 2);
                return Convert.ToDouble(size) * 1024 * 1024;
            }
            if (size.EndsWith("GB"))
            {
                size = size.Substring(0, size.Length - 2);
                return Convert.ToDouble(size) * 1024 * 1024 * 1024;
            }
            if (size.EndsWith("TB"))
            {
                size = size.Substring(0, size.Length - 2);
                return Convert.ToDouble(size) * 1024 * 1024 * 1024 * 1024;
            }
            return 0;
        }

        public void SetMsgCount(int msgCount)
        {
            // Any positive count shows the msgmore image; zero or less restores msg.
            btnMsg.Image = msgCount > 0 ? global::MobileCloud.Properties.Resources.msgmore : global::MobileCloud.Properties.Resources.msg;
        }

        #endregion  业务内部

        #region 异步反馈

        /// <summary>
        /// Loads from a caller-supplied URL instead of the one LoadUserIcon builds.
        /// </summary>
        public void LoadIconAsync(string headUrl)
        {
            userIcon.LoadAsync(headUrl);
        }
        #endregion 异步反馈
    }
}
