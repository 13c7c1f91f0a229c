/*
 * Loads the enterprise library list from the server and shows each library as an item in a flow
 * panel. RequestShowLibrary clears the panel, builds the request URL and starts a network task
 * with this control as its callback. NetCallback parses the JSON reply, shows an error box when
 * "success" is false, and for the list request turns the "data" array into EpLibData objects for
 * UpdateListView. The enterWhenSingle flag is set by RequestShowLibrary and read and cleared in
 * UpdateListView, so it only affects the reply that follows that request.
 */
using ControlExs;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using GalroFen.ComView;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MobileCloud.EnterpriseLibrary
{
    /// <summary>
    /// 企业库列表界面
    /// </summary>
    public partial class EpLibListView : UserControl, INetCallback
    {
        /// <summary>
        /// 获取企业库列表的请求类型
        /// </summary>
        private const int RequestTypeGetEpLibList = 247;

        /// <summary>
        /// 点击企业库的消息码
        /// </summary>
        private const int MsgEnterpriseNetClickLib = 248;

        /// <summary>
        /// 列表仅一个项目时，自动进入
        /// </summary>
        private bool enterWhenSingle = false;

        /// <summary>
        /// 构造函数
        /// </summary>
        public EpLibListView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 请求显示文件库
        /// </summary>
        public void RequestShowLibrary(bool enterWhenSingle = false)
        {
            // Stored for the asynchronous reply, because UpdateListView runs later from
            // NetCallback and cannot receive the argument directly.
            this.enterWhenSingle = enterWhenSingle;
            // Emptied before the request so a refresh replaces the previous list instead of adding
            // to it.
            this.flowLayoutPanel.ClearData(true);
            string url = Program.UI.BasicUrl + "/company/showLib" + Util.GetOnlyUserMustIds(Program.MainController.UserInfo);
            // The request type passed here comes back as requestType in NetCallback, which uses it
            // to route the reply.
            NetRequestTask task = new NetRequestTask(RequestTypeGetEpLibList, this, null);
            task.Execute(url, true);
        }

        /// <summary>
        /// 更新文档库列表
        /// </summary>
        /// <param name="epLibDataList"></param>
        private void UpdateListView(List<EpLibData> epLibDataList)
        {
            // Each item is added with false and the panel is redrawn once by UpdateView after the
            // loop.
            foreach (EpLibData data in epLibDataList)
            {
                EplibItemNew item = new EplibItemNew(data);
                this.flowLayoutPanel.Add(item, false);
            }
            this.flowLayoutPanel.UpdateView();

            //仅一个库，则直接进入
            if (enterWhenSingle && this.flowLayoutPanel.DataCount() == 1)
            {
                // Cleared before acting, so a later reply opens nothing unless RequestShowLibrary
                // sets the flag again.
                enterWhenSingle = false;
                EplibItemNew item = this.flowLayoutPanel.Datalist[0] as EplibItemNew;
                // Only a library with libStatus 1, visible per EpLibData, is opened; with
                // libStatus 0 the user stays on the list.
                if (item.GetData().libStatus == 1)
                {
                    Program.MainController.DoAction(MsgEnterpriseNetClickLib, item.GetData());
                }
            }
        }

        /// <summary>
        /// 对外回调
        /// </summary>
        /// <param name="requestType"></param>
        /// <param name="param"></param>
        public void NetCallback(int requestType, params Object[] param)
        {
            try
            {
                // The first callback parameter is taken as the raw response text; a parse or
                // conversion error ends in the catch below with no message shown.
                string result = param[0] as string;
                JObject jObj = JObject.Parse(result);
                bool success = Convert.ToBoolean(Util.GetJsonValue(jObj.Children(), "success"));
                string msg = Util.GetJsonValue(jObj.Children(), "msg");
                // A failed reply shows the server's msg and leaves the panel as cleared by
                // RequestShowLibrary.
                if (!success)
                {
                    Util.ShowMessageBox("操作失败：" + msg, MyMessageBoxIcon.Error, Program.UI.MainForm);
                    return;
                }
                if (requestType == RequestTypeGetEpLibList)
                {
                    JToken token = jObj["data"];
                    // A missing or non-array "data" value is ignored, so the list stays empty.
                    if (token != null && token is JArray)
                    {
                        string tokenStr = token.ToString();
                        List<EpLibData> epLibDataList = JsonConvert.DeserializeObject<List<EpLibData>>(tokenStr);
                        // An empty array skips UpdateListView, so no items are shown and nothing
                        // is opened automatically.
                        if (epLibDataList != null && epLibDataList.Count > 0)
                        {
                            UpdateListView(epLibDataList);
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
        }
    }

    /// <summary>
    /// 企业库数据
    /// </summary>
    public class EpLibData
    {
        /// <summary>
        /// 主键Id
        /// </summary>
        public string id;

        /// <summary>
        /// 库的名称
        /// </summary>
        public string libName;

        /// <summary>
        /// 描述
        /// </summary>
        public string comment;

        /// <summary>
        /// 库是否可见 1 可见 0 不可见
        /// </summary>
        public int libStatus;

        /// <summary>
        /// 关联状态 0 未关联 1 关联
        /// </summary>
        public string relationStatus;

        /// <summary>
        /// 创建日期
        /// </summary>
        public string createDate;

        /// <summary>
        /// 库根节点Id
        /// </summary>
        public string libNodeId;

        /// <summary>
        /// 库管理人id,可存多个，用分号隔开
        /// </summary>
        public string managerId;

        /// <summary>
        /// 库管理人名字，可存多个，用分号隔开
        /// </summary>
        public string managerName;

        /// <summary>
        /// 企业Id
        /// </summary>
        public string orgId;

        /// <summary>
        /// 回收站节点id
        /// </summary>
        public string recycleId;

        /// <summary>
        /// 没有用的字段
        /// </summary>
        public string parentId;

        /// <summary>
        /// 企业类型（部门企业,普通企业）
        /// </summary>
        public int companyType;

        /// <summary>
        /// 0表示无审核,1表示匿名非实名,2表示员工实名,3表示注册互联网帐户实名,4访问地址审核
        /// </summary>
        public int auditType;

        /// <summary>
        /// 企业库对应分类
        /// </summary>
        public string classesId;

        /// <summary>
        /// 企业库类型的名称 供datagrid显示使用
        /// </summary>
        public string classesName;

        /// <summary>
        /// viewType,表示当前库图标轮询 ：默认100   上传50 下载25 更新75
        /// </summary>
        public string viewType;

        /// <summary>
        /// 当前库根目录是否有编辑权限 有编辑权限1 无编辑权限0
        /// </summary>
        public string rootPermission;

    }

}
