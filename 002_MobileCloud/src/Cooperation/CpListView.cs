/*
 * Loads the current user's collaborations from the server and fills a scrolling flow panel with
 * one CpItem per collaboration. RequestCooperationIndex clears the panel and sends a request
 * tagged 236 through NetRequestTask, with this control as the callback. NetCallback checks the
 * JSON reply's success flag and turns each element of its data array into a CooperationView with
 * creator, integration user, readers, editors and files. It then hands the list to
 * UpdateCooperationListView. NewCooperation reruns the request for ongoing collaborations after
 * the create dialog closes with OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using ControlExs;

namespace MobileCloud.Cooperation
{
    public partial class CpListView : UserControl, INetCallback
    {
        public CpListView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The panel is cleared before the request, so it stays empty until a successful reply
        /// arrives. It also stays empty if the reply reports failure or cannot be parsed. isGoing
        /// picks the state parameter: true sends state=going and false sends state=completed.
        /// </summary>
        public void RequestCooperationIndex(bool isGoing)
        {
            flowLayoutPanel.Controls.Clear();
            string url = Program.UI.BasicUrl + "/cooperation/index?bytype=0&count=-1&desc=ASC&start=-1&userid=" + Program.MainController.UserInfo.UserId
                + "&state=" + (isGoing ? "going" : "completed")
                + Util.GetUserMustIds(Program.MainController.UserInfo);
            // 236 is the request tag, and NetCallback builds the list only when requestType equals
            // this same number.
            NetRequestTask task = new NetRequestTask(236, this, null);
            task.Execute(url, true);
        }

        /// <summary>
        /// Adds items to whatever the panel already holds, so callers rely on
        /// RequestCooperationIndex having cleared it first. Layout is suspended around the loop so
        /// the panel lays out once instead of after each add.
        /// </summary>
        void UpdateCooperationListView(List<CooperationView> cooperationViewList)
        {
            this.flowLayoutPanel.SuspendLayout();
            foreach (CooperationView cpData in cooperationViewList)
            {
                CpItem cpItem = new CpItem(cpData);
                this.flowLayoutPanel.Controls.Add(cpItem);
            }
            this.flowLayoutPanel.ResumeLayout();
        }

        /// <summary>
        /// param[0] is read as the reply body string. Any exception thrown while parsing, including
        /// from the helper parsers below, is swallowed here, leaving the panel unchanged and
        /// showing no message.
        /// </summary>
        public void NetCallback(int requestType, params object[] param)
        {
            try
            {
                string jsonStr = param[0] as string;
                JObject ret = JObject.Parse(jsonStr);
                JEnumerable<JToken> jt = ret.Children();
                bool success = Convert.ToBoolean(Util.GetJsonValue(jt, "success"));
                string msg = Util.GetJsonValue(jt, "msg");
                // A reply with success false shows the server msg in a warning box and returns
                // before any data is read.
                if (!success)
                {
                    Util.ShowMessageBox("操作失败：" + msg, MyMessageBoxIcon.Warning, Program.UI.MainForm);
                    return;
                }
                if (requestType == 236)
                {
                    JToken dataObj = ret["data"];
                    // A missing or non-array data field means UpdateCooperationListView is not
                    // called at all.
                    if (dataObj != null && dataObj is JArray)
                    {
                        JArray dataArray = (JArray)dataObj;
                        JEnumerable<JToken> enumerableArray = dataArray.Children();
                        System.Collections.IEnumerator itor = enumerableArray.GetEnumerator();
                        List<CooperationView> cooperationViewList = new List<CooperationView>();
                        while (itor.MoveNext())
                        {
                            JToken arrItem = (JToken)itor.Current;
                            if (arrItem is JObject || ((JProperty)arrItem).Value is JObject)
                            {
                                CooperationView cpView = new CooperationView();
                                cooperationViewList.Add(cpView);
                                JObject jobj = (JObject)arrItem;
                                cpView.id = Util.objToString(jobj["id"]);
                                cpView.name = Util.objToString(jobj["name"]);
                                cpView.description = Util.objToString(jobj["description"]);
                                cpView.contentPath = Util.objToString(jobj["contentPath"]);
                                cpView.state = Util.objToString(jobj["state"]);
                                cpView.createTime = Util.objToString(jobj["createTime"]);
                                cpView.updateTime = Util.objToString(jobj["updateTime"]);
                                cpView.closedTime = Util.objToString(jobj["closedTime"]);
                                cpView.pathId = Util.objToString(jobj["pathId"]);
                                cpView.currentUserType = Util.objToString(jobj["currentUserType"]);

                                // The nested creator and integeration objects and the readers,
                                // editors and files arrays are set only when present with the
                                // expected JSON type. Otherwise those CooperationView members keep
                                // their defaults.
                                JToken creatorObj = jobj["creator"];
                                if (creatorObj != null && creatorObj is JObject)
                                {
                                    cpView.creator = parseUserView((JObject)creatorObj);
                                }

                                JToken integerationObj = jobj["integeration"];
                                if (integerationObj != null && integerationObj is JObject)
                                {
                                    cpView.integeration = parseUserView((JObject)integerationObj);
                                }
                                JToken readersObj = jobj["readers"];
                                if (readersObj != null && readersObj is JArray)
                                {
                                    cpView.readers = parseUserViewList((JArray)readersObj);
                                }
                                JToken editorsObj = jobj["editors"];
                                if (editorsObj != null && editorsObj is JArray)
                                {
                                    cpView.editors = parseUserViewList((JArray)editorsObj);
                                }
                                JToken filesObj = jobj["files"];
                                if (filesObj != null && filesObj is JArray)
                                {
                                    cpView.files = parseFileList((JArray)filesObj);
                                }
                            }

                        }
                        UpdateCooperationListView(cooperationViewList);


                    }

                }

            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Builds file info from one file object and keeps the raw JObject in ObjData. An empty
        /// size string is replaced by "0" before Convert.ToInt64, so size "" gives FileSize 0 while
        /// "1024" gives 1024.
        /// </summary>
        private NorsarelFileInfo parseFileObject(JObject jobj)
        {
            JObject dataObject = jobj;
            NorsarelFileInfo norsarelFileInfo = new NorsarelFileInfo()
            {
                ObjData = dataObject,
                Id = Util.objToString(dataObject["id"]),
                ParentId = Util.objToString(dataObject["parentId"]),
                OwnerType = Util.objToString(dataObject["ownerType"]),
                OwnerId = Util.objToString(dataObject["ownerId"]),
                FileType = Convert.ToInt32(Util.objToString(dataObject["fileType"])),
                FileName = Util.objToString(dataObject["fileName"]),
                NorsarelFileName = Util.objToString(dataObject["norsarelFileName"]),
                FileSize = Convert.ToInt64(String.IsNullOrEmpty(Util.objToString(dataObject["size"])) ? "0" : Util.objToString(dataObject["size"])),
                Hash = Util.objToString(dataObject["hash"]),
                Ctime = Util.objToString(dataObject["ctime"]),
                Mtime = Util.objToString(dataObject["mtime"])
            };
            return norsarelFileInfo;
        }

        /// <summary>
        /// Public and static, so it can be called without a list view instance; only userId and
        /// userName are read.
        /// </summary>
        public static UserView parseUserView(JObject jobj)
        {
            UserView userView = new UserView()
            {
                userId = Util.objToString(jobj["userId"]),
                userName = Util.objToString(jobj["userName"])
            };
            return userView;
        }
        /// <summary>
        /// Walks the array in order and keeps only the elements that pass the JObject check. An
        /// empty array gives an empty list.
        /// </summary>
        private List<UserView> parseUserViewList(JArray dataArray)
        {
            List<UserView> listUserView = new List<UserView>();
            JEnumerable<JToken> enumerableArray = dataArray.Children();
            System.Collections.IEnumerator itor = enumerableArray.GetEnumerator();
            while (itor.MoveNext())
            {
                JToken arrItem = (JToken)itor.Current;
                if (arrItem is JObject || ((JProperty)arrItem).Value is JObject)
                {
                    listUserView.Add(parseUserView((JObject)arrItem));
                }
            }
            return listUserView;
        }
        /// <summary>
        /// Uses the same filtering walk as parseUserViewList, and turns each kept element into file
        /// info through parseFileObject.
        /// </summary>
        private List<NorsarelFileInfo> parseFileList(JArray dataArray)
        {
            List<NorsarelFileInfo> listNorsarelFileInfo = new List<NorsarelFileInfo>();
            JEnumerable<JToken> enumerableArray = dataArray.Children();
            System.Collections.IEnumerator itor = enumerableArray.GetEnumerator();
            while (itor.MoveNext())
            {
                JToken arrItem = (JToken)itor.Current;
                if (arrItem is JObject || ((JProperty)arrItem).Value is JObject)
                {
                    listNorsarelFileInfo.Add(parseFileObject((JObject)arrItem));
                }
            }
            return listNorsarelFileInfo;
        }

        /// <summary>
        /// The list is reloaded with the ongoing state only when the create dialog returns OK. A
        /// cancelled dialog leaves the panel untouched.
        /// </summary>
        public void NewCooperation()
        {
            CreateCpDialog dlg = new CreateCpDialog(0, null);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                RequestCooperationIndex(true);
            }
        }
    }
}
