/*
 * Handles the main window's network events: XMPP connection state and service discovery replies,
 * and every HTTP request the window sends through NetRequestTask. Each request method builds a URL
 * from userId and sessionId and passes a WebToolkit request-type code with `this` as callback, so
 * all replies come back to NetCallback, which checks the JSON `success` flag and switches on that
 * code. The results update shared fields (`_list` for organisation nodes, `myList` for discussion
 * groups, `searchList` for group search hits, `userParam`) and rebuild the contact tree, group
 * list or search view. For the site organisation tree the callback keeps issuing child requests,
 * so the tree grows one level with each reply.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using CCWin;
using ImClient;
using ImClient.constants;
using ImClient.Context;
using ImClient.dialog;
using ImClient.net;
using ImClient.util;
using log4net;
using MobileCloud;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SimpleUpdater;
using GalroFen.Utils;

using agsXMPP;
using agsXMPP.protocol.client;
using agsXMPP.protocol.extensions.chatstates;
using agsXMPP.protocol.iq.disco;
using agsXMPP.protocol.x.muc;
using agsXMPP.protocol.x.muc.iq.admin;
using agsXMPP.Xml.Dom;

using INetCallback = ImClient.net.INetCallback;
using MobileCloud.com;
using WebToolkit = ImClient.util.WebToolkit;
namespace ImClient
{
    public partial class FrmMain : CCSkinMain, INetCallback, CreateDialogCallback, IActionCallback, FrmInformationCallback
    {
        #region XMPP

        /// <summary>
        /// Marshals to the UI thread if needed, then switches the tray icon, reconnect menu item
        /// and offline tip between offline and online states; a disconnect also starts a background
        /// reconnect unless Login_Flag is set.
        /// </summary>
        private void XmppCon_OnXmppConnectionStateChanged(object sender, XmppConnectionState state)
        {
            // BeginInvoke queues this same method with the same arguments on the UI thread and
            // returns at once, so the else branch only ever runs on the UI thread and can touch
            // controls.
            if (InvokeRequired)
            {
                this.BeginInvoke(new XmppConnectionStateHandler(XmppCon_OnXmppConnectionStateChanged), sender, state);
            }
            else
            {
                // The state is matched by its enum name, so only Disconnected and Connected change
                // the UI; any other state only reaches the console line at the end.
                string status = state.ToString();

                if ("Disconnected".Equals(status))
                {
                    //XMPP如果掉线 则切换成离线状态
                    updateFriendsStatus();
                    // After friend statuses are updated, the tray and toolbar show the offline
                    // state; the reconnect item is made visible but disabled while the automatic
                    // reconnect below runs.
                    this.tuopan.Icon = ImClient.Properties.Resources.imoffline;
                    toolReconnectSep.Visible = true;
                    toolReconnect.Enabled = false;
                    toolReconnect.Visible = true;
                    this.tuopan.Text = "您已离线";
                    this.offline_tip.Visible = true;
                    try
                    {
                        // Any earlier connect thread is aborted and cleared before a new one is
                        // created, so mythread refers to at most one reconnect attempt. If
                        // mythread is null or Abort throws, the exception is only logged and the
                        // assignment to null after it is skipped.
                        mythread.Abort();
                        mythread = null;
                    }
                    catch (Exception e)
                    {
                        if (log.IsErrorEnabled)
                        {
                            log.Error("im connect thread abort error", e);
                        }
                    }
                    if(!Login_Flag)
                    {
                           // connect() runs on a new thread so the UI thread is not blocked during
                           // the attempt; the thread is kept in mythread so the next disconnect
                           // can abort it.
                           mythread = new Thread(new ThreadStart(() =>
                            {
                                connect();
                            }));
                        mythread.Start();
                    }
                }
                else if ("Connected".Equals(status))
                {
                    // Reverses the offline settings: the normal tray icon and MAIN_TITLE return,
                    // and the reconnect item becomes enabled again but stays hidden.
                    this.tuopan.Icon = ImClient.Properties.Resources.tuopan;
                    toolReconnectSep.Visible = false;
                    toolReconnect.Enabled = true;
                    toolReconnect.Visible = false;
                    this.tuopan.Text = MAIN_TITLE;
                    this.offline_tip.Visible = false;
                }
                System.Console.WriteLine("OnXmppConnectionStateChanged: " + state.ToString());
            }
        }

        /// <summary>
        /// Matches the IqCB signature but has an empty body, so any IQ passed to it is ignored.
        /// </summary>
        private void OnBrowseIQ(object sender, IQ iq, object data)
        {

        }

        private void DiscoServer()
        {
            // Asks the server's own domain JID for its disco items; the reply arrives
            // asynchronously in OnDiscoServerResult.
            discoManager.DiscoverItems(new Jid(XmppCon.Server), new IqCB(OnDiscoServerResult), null);
        }

        /// <summary>
        /// Only result-type IQs are used; errors and other types are dropped without any action.
        /// </summary>
        private void OnDiscoServerResult(object sender, IQ iq, object data)
        {
            if (iq.Type == IqType.result)
            {
                Element el = iq.Query;
                if (el != null)
                {
                    // The exact type comparison means only a query parsed as DiscoItems itself is
                    // processed, not a subclass of it.
                    if (el.GetType() == typeof(DiscoItems))
                    {
                        DiscoItems dItems = el as DiscoItems;
                        DiscoItem[] items = dItems.GetDiscoItems();
                        foreach (DiscoItem item in items)
                        {
                            // Each discovered item with a JID gets its own disco#info request, and
                            // the item is passed as the callback's data argument; items without a
                            // JID are skipped.
                            if (item.Jid != null)
                                discoManager.DiscoverInformation(item.Jid, new IqCB(OnDiscoInfoResult), item);
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Reads each disco#info reply and checks it for the jabber:iq:search and bytestreams
        /// features, taking the responding JID from iq.From.
        /// </summary>
        private void OnDiscoInfoResult(object sender, IQ iq, object data)
        {
            if (iq.Type == IqType.result)
            {
                if (iq.Query is DiscoInfo)
                {
                    DiscoInfo dInfo = iq.Query as DiscoInfo;
                    
                        if (dInfo.HasFeature("jabber:iq:search"))
                        {
                            Jid jidItemServer = iq.From;
                        }
                    
                        if (dInfo.HasFeature("http://jabber.org/protocol/bytestreams"))
                        {
                            Jid jidItemServer = iq.From;
                        }
                    
                }
            }
        }
        #endregion

        #region 请求

        /**
        * 部门组织结构
        */
        private void GetColleague()
        {

            // The reply is routed by FETCH_SITE_COLLEAGUE, not FETCH_COLLEAGUE, so it goes through
            // the site-tree branch of NetCallback, which also requests child sites.
            string url = WebToolkit.BASE_URL + WebToolkit.USER_TREE_URL + "?userId=" + this.userId + "&sessionId=" + this.sessionId + "&isRemoveOwn=true";
            NetRequestTask task = new NetRequestTask(WebToolkit.FETCH_SITE_COLLEAGUE, this);
            task.Execute(url, null);
        }

        /**
         * 讨论组列表
         */
        private void GetDiscussList()
        {
            // The reply clears and rebuilds the discussion group list and joins every group's
            // room. Several NetCallback branches call this again after creating, renaming, leaving
            // or dissolving a group.
            String url = WebToolkit.BASE_URL + WebToolkit.DISCUSSION_LIST_URL + "?userId=" + userId + "&sessionId=" + sessionId;
            NetRequestTask task = new NetRequestTask(WebToolkit.FETCH_DISCUSSLIST, this);
            task.Execute(url, null);
        }

        /**
         * 模糊查询讨论组列表
         */
        private void GetGroupList(string groupName)
        {
            //用以平滑的显示系统正忙的图标
            System.Threading.Thread.Sleep(100);
            // The reply fills searchList and redraws the search view, which also shows matching
            // contacts from `_list`.
            String url = WebToolkit.BASE_URL + WebToolkit.SEARCH_GROUP + "?groupName=" + groupName + "&userId=" + userId + "&sessionId=" + sessionId;
            NetRequestTask task = new NetRequestTask(WebToolkit.FETCH_SEARCH_GROUPLIST, this);
            task.Execute(url, null);
        }

        /**
         * 获取讨论组详细信息
         */
        private void GetGroupInfoList(String groupId, String userId)
        {
            // The userId here is the parameter, which hides the field of the same name, while
            // sessionId is still the field. The reply opens an ApplyGroupDialog for the group.
            String url = WebToolkit.BASE_URL + WebToolkit.GET_GROUPINFO + "?discuGroupId=" + groupId + "&userId=" + userId + "&sessionId=" + sessionId;
            NetRequestTask task = new NetRequestTask(WebToolkit.FETCH_SEARCH_GROUP_DETAIL, this);
            task.Execute(url, null);
        }

        /**
         * 站点讨论组列表
         */
        private void GetSiteDiscussList()
        {
            // The reply rebuilds the same group list as GetDiscussList but, unlike that branch,
            // joins no rooms.
            String url = WebToolkit.BASE_URL + WebToolkit.SITE_DISCUSSION_LIST_URL + "?userId=" + userId + "&sessionId=" + sessionId;
            NetRequestTask task = new NetRequestTask(WebToolkit.FETCH_SITE_DISCUSSLIST, this);
            task.Execute(url, null);
        }
        #endregion
        /**
         * 网络回调
         */
        public void NetCallback(int requestType, params object[] param)
        {
            // param must hold at least one element, and the first one must be the response text; a
            // null, non-string or empty response makes the whole callback do nothing, including
            // the failure handling.
            string result = param[0] as string;
            if (!string.IsNullOrEmpty(result))
            {
                bool success = false;
                // JObject.Parse throws on text that is not a JSON object, and the exception leaves
                // this method uncaught.
                JObject jsonObj = JObject.Parse(result);
                string successStr = CommonUtil.GetJsonValue(jsonObj.Children(), "success");
                string msg = CommonUtil.GetJsonValue(jsonObj.Children(), "msg");

                // Convert.ToBoolean accepts "true"/"false" in any letter case and returns false
                // for null; any other text throws FormatException.
                success = Convert.ToBoolean(successStr);
                // On success the request type picks the branch, and a type with no case does
                // nothing; on failure only the cleanup in the else branch runs.
                if (success)
                {
                    switch (requestType)
                    {
                        //部门组织结构
                        case WebToolkit.FETCH_COLLEAGUE:
                            // `_list` is replaced by the deserialized array even when it is empty,
                            // which changes what the contact search sees, while the tree is only
                            // rebuilt for a non-empty list.
                            JToken jt= jsonObj["data"];
                            if (jt != null && (jt is JArray))
                            {
                                String data = jt.ToString();
                                List<DepartmetnTreeNode> list = JsonConvert.DeserializeObject<List<DepartmetnTreeNode>>(data);
                                _list = list;
                                if (list != null && list.Count > 0)
                                {
                                    generateDepartTree(list);
                                }
                            }
                            break;

                        //讨论组列表
                        case WebToolkit.FETCH_DISCUSSLIST:
                            // The list is cleared before `data` is checked, so a reply without a
                            // `data` array leaves the group list empty.
                            this.chatListItem.SubItems.Clear();
                           
                            JToken jt1 = jsonObj["data"];
                            if (jt1 != null && (jt1 is JArray))
                            {
                                String data = jt1.ToString();
                                List<DisscussionGroup> list = JsonConvert.DeserializeObject<List<DisscussionGroup>>(data);
                                // myList keeps the groups of the latest reply; the room joins
                                // below walk this list.
                                myList = list;
                                foreach (DisscussionGroup group in list)
                                {
                                    CCWin.SkinControl.ChatListSubItem subItem = new CCWin.SkinControl.ChatListSubItem();
                                    subItem.DisplayName = group.name;
                                    subItem.Tag = group;
                                    subItem.PersonalMsg = group.description;
                                    subItem.HeadImage = ImClient.Properties.Resources.norsarel_group_big;
                                    this.chatListItem.SubItems.Add(subItem);
                                }

                                // Walks the subitems of the first chat list item and makes a group
                                // blink when its id is in chatId; if chatId is null, no subitem is
                                // marked.
                                CCWin.SkinControl.ChatListItem.ChatListSubItemCollection subItems = this.chatListBox1.Items[0].SubItems;
                                foreach (CCWin.SkinControl.ChatListSubItem subItem in subItems)
                                {
                                    DisscussionGroup group = subItem.Tag as DisscussionGroup;
                                    if (chatId != null && chatId.Contains(group.id))
                                    {
                                        subItem.IsTwinkle = true;
                                    }
                                }

                                //list加群
                                if (myList != null)
                                {
                                    // Each group id is turned into a room JID and joined with
                                    // userParam.name as the nickname. This runs on every list
                                    // refresh, so every refresh sends a join for every group.
                                    foreach (DisscussionGroup group in myList)
                                    {
                                        Jid roomjid = new Jid(CommonUtil.GetRoomJidFromGroupId(group.id));
                                        mucManager.JoinRoom(roomjid, userParam.name);
                                    }
                                }

                            }
                            break;

                        //站点讨论组列表
                        case WebToolkit.FETCH_SITE_DISCUSSLIST:
                            // Same rebuild and blink marking as the FETCH_DISCUSSLIST branch, but
                            // myList is not used for room joins here.
                            this.chatListItem.SubItems.Clear();
                            JToken t = jsonObj["data"];
                            if (t != null && (t is JArray))
                            {
                                String data = t.ToString();
                                List<DisscussionGroup> list = JsonConvert.DeserializeObject<List<DisscussionGroup>>(data);
                                myList = list;
                                foreach (DisscussionGroup group in list)
                                {
                                    CCWin.SkinControl.ChatListSubItem subItem = new CCWin.SkinControl.ChatListSubItem();
                                    subItem.DisplayName = group.name;
                                    subItem.Tag = group;
                                    subItem.PersonalMsg = group.description;
                                    subItem.HeadImage = ImClient.Properties.Resources.norsarel_group_big;
                                    this.chatListItem.SubItems.Add(subItem);
                                }

                                CCWin.SkinControl.ChatListItem.ChatListSubItemCollection subItems = this.chatListBox1.Items[0].SubItems;
                                foreach (CCWin.SkinControl.ChatListSubItem subItem in subItems)
                                {
                                    DisscussionGroup group = subItem.Tag as DisscussionGroup;
                                    if (chatId != null && chatId.Contains(group.id))
                                    {
                                        subItem.IsTwinkle = true;
                                    }
                                }
                            }
                            break;
                          
                        //新建讨论组:第二部分 创建预约房间
                        case WebToolkit.CREATE_DISCUSSION_SECOND:
                            // Second step of group creation: the new group's id and tempUserIdList
                            // go to CreateReservedRoom. The dialog is then disposed and the list
                            // refreshed even when `data` is missing, so createDisSecond must be
                            // non-null when this reply arrives.
                            JToken obj1 = jsonObj["data"];
                            if (obj1 != null && (obj1 is JObject))
                            {
                                String data = obj1.ToString();
                                DisscussionGroup group = JsonConvert.DeserializeObject<DisscussionGroup>(data);
                                CreateReservedRoom(group.id, tempUserIdList);
                            }
                            createDisSecond.Hide();
                            createDisSecond.Dispose();
                            createDisSecond = null;
                            GetDiscussList();
                            break;

                            //删除本地联系人
                        case WebToolkit.FETCH_REMOVE_USER:
                            // Only sends a ModifyMember notice through Helper; no list is reloaded
                            // here.
                            Helper.SendMessage(null, eFrom.ModifyMember);
                            break;

                        //退出讨论组 和 解散讨论组
                        case WebToolkit.FETCH_REMOVE_GROUP:
                        // Leaving and dissolving a group are handled alike: the list is fetched
                        // again, which removes the group from view.
                        case WebToolkit.FETCH_DELETE_GROUP:
                            GetDiscussList();
                            break;

                        //消息提醒
                        case WebToolkit.NOTICE_SYSTEM_MSG:

                            // While online the unread count from data.count is shown, for example
                            // "3" becomes SetMsgCount(3). When offline the polling timers are
                            // stopped instead, so no further notice requests follow.
                            if (ImClient.Context.RuntimeContext.GetContext().IsOnline)
                            {
                                JToken jobj = jsonObj["data"];
                                if (jobj != null && (jobj is JObject))
                                {
                                    String count = jobj["count"].ToString();
                                    SetMsgCount(Convert.ToInt32(count));
                                }
                            }
                            else
                            {
                                StopAllTimer(); 
                            }
                            break;

                            //erp登出
                         case WebToolkit.OUT_LOGIN:
                            // Marks the runtime context offline only when the whole raw response
                            // text is exactly "logout".
                            if (result.Equals("logout"))
                            {
                                ImClient.Context.RuntimeContext.GetContext().IsOnline = false;
                            }
                            break;

                          //云盘登录接口返回的数据
                         case WebToolkit.CLOUD_HOST_USERINFO_GET:
                            // Reads data.userInfo into userParam, stores the domain in the ini
                            // file, then calls InitAutoLogin and shows the form. If `data` or
                            // `userInfo` is missing, none of this happens and the form is not
                            // shown.
                            JToken data1 = jsonObj["data"];
                            if (data1 != null && (data1 is JObject))
                            {
                                JObject joData = (JObject)data1;
                                JToken ut = joData["userInfo"];
                                if (ut != null && (ut is JObject))
                                {
                                    JObject uJo = (JObject)ut;
                                    string u_id = CommonUtil.objToString(uJo["userId"]);
                                    string s_id = CommonUtil.objToString(uJo["sessionId"]);
                                    string u_name = CommonUtil.objToString(uJo["userName"]);
                                    string u_orgDomain = CommonUtil.objToString(uJo["orgDomain"]);
                                    JToken bandWidthToken = uJo["bandWidth"];
                                    // A non-empty bandWidth is converted to an int, for example
                                    // "512" becomes 512; an empty or missing value becomes -1.
                                    // Non-numeric text makes Convert.ToInt32 throw.
                                    if (bandWidthToken != null)
                                    {
                                        string bandWidth = bandWidthToken.ToString();
                                        if (bandWidth != null && bandWidth.Length > 0)
                                        {
                                            userParam.bandWidth = Convert.ToInt32(bandWidth);
                                        }
                                        else
                                        {
                                            //如果云盘返回的带宽为空，则指定带宽为-1
                                            userParam.bandWidth = -1;
                                        }

                                    }
                                    else
                                    {
                                        //指定带宽为-1
                                        userParam.bandWidth = -1;
                                    }

                                    // All userParam fields are filled before InitAutoLogin
                                    // receives it, so this order must stay ahead of that call.
                                    userParam.pwd = CommonUtil.objToString(uJo["userjc"]);
                                    userParam.userId = u_id;
                                    userParam.sessionId = s_id;
                                    userParam.name = u_name;
                                    userParam.field = u_orgDomain;
                                    // The domain is saved under section "login", key
                                    // "inputDomain".
                                    IniFile.getInstance().IniWriteValue("login", "inputDomain", userParam.field);
                                    InitAutoLogin(userParam);
                                    Show();
                                }
                               
                            }
                            break;

                            //1:3型租户体系结构客户端的组织树接口返回数据的处理
                            case WebToolkit.FETCH_SITE_COLLEAGUE:
                                // Top level of the site organisation tree. `_list` is replaced and
                                // the tree rebuilt only when the reply has nodes. Every enterprise
                                // node whose pid is not "current" then gets its own child request,
                                // whose reply comes back as FETCH_SITE_CHILD_COLLEAGUE.
                                JToken ut1 = jsonObj["data"];
                                if (ut1 != null && (ut1 is JArray))
                                {
                                    String data = ut1.ToString();
                                    List<DepartmetnTreeNode> list =
                                        JsonConvert.DeserializeObject<List<DepartmetnTreeNode>>(data);
                                    if (list != null && list.Count > 0)
                                    {
                                        _list = list;
                                        generateDepartTree(list);
                                        OnlineStautsNotify(0);

                                        //require next site node tree
                                        foreach (DepartmetnTreeNode node in list)
                                        {
                                            //Only do Site node
                                            if (node.nodeType == ImClient.constants.IMConstants.NODE_ENTERPRISE)
                                            {
                                                //If node is current site node's direct child, don't require
                                                if (!node.pid.Equals("current"))
                                                {
                                                    try
                                                    {
                                                        //总体架构实现 2nd level
                                                        string tempUrl = ImClient.util.WebToolkit.BASE_URL +
                                                                         ImClient.util.WebToolkit.USER_TREE_URL +
                                                                         "?userId=" + userId + "&sessionId=" + sessionId +
                                                                         "&isRemoveOwn=true&id=" + node.id +
                                                                         "&isHasUser=true&isNeedSite=true";
                                                        // Node id, isHasUser and isNeedSite go in the URL,
                                                        // while the URL-encoded site address, manager and
                                                        // password go in Execute's second argument.
                                                        NetRequestTask tempTask = new NetRequestTask(
                                                            ImClient.util.WebToolkit.FETCH_SITE_CHILD_COLLEAGUE,
                                                            this);
                                                        tempTask.Execute(tempUrl, "&siteUrl=" + CommonUtil.UrlEncodeUTF8(node.siteUrl) +
                                                                         "&siteManager=" + CommonUtil.UrlEncodeUTF8(node.siteManager) +
                                                                         "&sitePassword=" + CommonUtil.UrlEncodeUTF8(node.sitePassword));
                                                    }
                                                    catch (Exception e)
                                                    {
                                                        //Ignore this exception, because One site error break other sites
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                break;
                            //1:3型租户体系结构客户端的组织树接口返回数据的处理
                            case WebToolkit.FETCH_SITE_CHILD_COLLEAGUE:
                                // Child nodes are appended to `_list`, which must already be set,
                                // and the whole tree is rebuilt from the combined list. Enterprise
                                // nodes in this reply trigger further requests, so each reply adds
                                // one level. For example, if site A returns site C, C is requested
                                // next, and the chain stops at a reply with no such nodes.
                                // OnlineStautsNotify(0) runs after every child reply, including
                                // empty ones.
                                JToken ut2 = jsonObj["data"];
                                if (ut2 != null && (ut2 is JArray))
                                {
                                    String data = ut2.ToString();
                                    List<DepartmetnTreeNode> list =
                                        JsonConvert.DeserializeObject<List<DepartmetnTreeNode>>(data);
                                    if (list != null && list.Count > 0)
                                    {
                                        _list.AddRange(list);
                                        generateDepartTree(_list);

                                        //require next site node tree
                                        foreach (DepartmetnTreeNode node in list)
                                        {
                                            //Only do Site node
                                            if (node.nodeType == ImClient.constants.IMConstants.NODE_ENTERPRISE)
                                            {
                                                //If node is current site node's direct child, don't require
                                                if (!node.pid.Equals("current"))
                                                {
                                                    try
                                                    {
                                                        //总体架构实现 3rd level
                                                        string tempUrl = ImClient.util.WebToolkit.BASE_URL +
                                                                         ImClient.util.WebToolkit.USER_TREE_URL +
                                                                         "?userId=" + userId + "&sessionId=" + sessionId +
                                                                         "&isRemoveOwn=true&id=" + node.id +
                                                                         "&isHasUser=true&isNeedSite=true";
                                                        NetRequestTask tempTask = new NetRequestTask(
                                                            ImClient.util.WebToolkit.FETCH_SITE_CHILD_COLLEAGUE,
                                                            this);
                                                        tempTask.Execute(tempUrl, "&siteUrl=" + CommonUtil.UrlEncodeUTF8(node.siteUrl) +
                                                                         "&siteManager=" + CommonUtil.UrlEncodeUTF8(node.siteManager) +
                                                                         "&sitePassword=" + CommonUtil.UrlEncodeUTF8(node.sitePassword));
                                                    }
                                                    catch (Exception e)
                                                    {
                                                        //Ignore this exception, because One site error break other sites
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                //获取会话的显示状态:在线、离线、离开等
                                OnlineStautsNotify(0);
                                break;
                        //模糊查询讨论组列表
                        case WebToolkit.FETCH_SEARCH_GROUPLIST:
                            // searchList holds the server's group matches; generateSearchResult
                            // merges them with contact matches from `_list`.
                            JToken t3 = jsonObj["data"];
                            if (t3 != null && (t3 is JArray))
                            {
                                String data = t3.ToString();
                                List<SearchGroup> list = JsonConvert.DeserializeObject<List<SearchGroup>>(data);
                                searchList = list;
                                generateSearchResult();
                            }
                            break;

                            //讨论组详细信息
                             case WebToolkit.FETCH_SEARCH_GROUP_DETAIL:
                            // `data` must be an object holding id, name, ownerName and num; a
                            // missing key makes ToString throw. The dialog is shown with this form
                            // as its owner.
                            JToken t4 = jsonObj["data"];
                            if (t4 != null)
                            {
                                String groupId = t4["id"].ToString();
                                String name = t4["name"].ToString();
                                String ownerName = t4["ownerName"].ToString();
                                String num = t4["num"].ToString();
                                
                                ApplyGroupDialog applyDialog = new ApplyGroupDialog(userParam, groupId, name, ownerName, num,0);
                                applyDialog.Show(this);
                            }
                            break;

                        //加入讨论组
                        case WebToolkit.JOIN_GROUP:
                            // Opens a group chat window for the room whose JID comes from the
                            // group id; the window title combines the group name with the bare
                            // room JID.
                            JToken t5 = jsonObj["data"];
                            if (t5 != null)
                            {
                                String groupId = t5["id"].ToString();
                                String name = t5["name"].ToString();
                                Jid roomjid = new Jid(CommonUtil.GetRoomJidFromGroupId(groupId));
                                String roomname = roomjid.Bare;
                                FrmGroupChat form = new FrmGroupChat(this, roomjid, name, XmppCon, "", userParam);
                                form.Name = "";
                                form.Text = getWindowsTitle(name, roomname);
                                form.Show();
                            }
                            break;

                        //获取会话人数与讨论组人员关系
                        case WebToolkit.GET_OPERATOR:
                            // Sets the group context menu by ownership: the owner gets send,
                            // modify, dismiss and rename, while others get send and exit. Apply is
                            // hidden in both cases.
                            JToken d1 = jsonObj["data"];
                            if (d1 != null)
                            {
                                string id = ((JObject)d1)["id"].ToString();
                                string name = ((JObject)d1)["name"].ToString();
                                String ownerId = ((JObject)d1)["ownerId"].ToString();
                                if (ownerId.Equals(userId))
                                {
                                    sendMessageToolStripMenuItem.Visible = true;
                                    modifyGroupToolStripMenuItem.Visible = true;
                                    dismissGroupToolStripMenuItem.Visible = true;
                                    RenameToolStripMenuItem.Visible = true;
                                    exitGroupToolStripMenuItem.Visible = false;
                                    applyGroupToolStripMenuItem.Visible = false;
                                }
                                else
                                {
                                    sendMessageToolStripMenuItem.Visible = true;
                                    modifyGroupToolStripMenuItem.Visible = false;
                                    dismissGroupToolStripMenuItem.Visible = false;
                                    RenameToolStripMenuItem.Visible = false;
                                    exitGroupToolStripMenuItem.Visible = true;
                                    applyGroupToolStripMenuItem.Visible = false;
                                }
                            }
                            break;
                        //修改讨论组名称
                        case WebToolkit.EDIT_GROUPNAME:
                            //更改讨论组名称接口执行成功
                            bool suc = Convert.ToBoolean(CommonUtil.GetJsonValue(jsonObj.Children(), "success"));
                            if (suc)
                            {
                                // After a successful rename, the head image URL is reloaded
                                // through the controller when ISVERSION2 is set, otherwise into
                                // pictureBox1, and the group list is fetched again.
                                string tempUrl = ImClient.util.WebToolkit.BASE_URL + ImClient.util.WebToolkit.IMAGE_HEAD +
                                         "?userId=" + userId +
                                         "&sessionId=" + sessionId;
                                if (ISVERSION2)
                                {
                                    norsarelFileProgram.GetMainController().LoadIconAsync(tempUrl);
                                }
                                else
                                {
                                    pictureBox1.LoadAsync(tempUrl);
                                }
                                GetDiscussList();
                            }
                            break;

                            //添加讨论组
                        case WebToolkit.CREATE_DISCUSSION_FIRST:
                            // First step of group creation: the list is refreshed and
                            // createDisFirst is only hidden, not disposed as the second-step
                            // dialog is.
                            bool suc2 = Convert.ToBoolean(CommonUtil.GetJsonValue(jsonObj.Children(), "success"));
                            if (suc2)
                            {
                                GetDiscussList();
                                createDisFirst.Hide();
                            }
                            break;

                        //查询大小、类型限制
                        case WebToolkit.FETCH_LIMIT:
                            // `data` only has to exist; the four limit values are read from the
                            // top-level JSON object. The size is read only when its flag is true,
                            // for example "2048" becomes 2048L, and the type list only when its
                            // flag is true. Otherwise the fields keep their previous values, and
                            // both receivers get the same four values.
                            JToken i = jsonObj["data"];
                            if (i != null)
                            {
                                uploadFileLimitSizeFlag = Convert.ToBoolean(CommonUtil.GetJsonValue(jsonObj.Children(), "uploadFileLimitSizeFlag"));
                                if (uploadFileLimitSizeFlag)
                                {
                                    uploadFileLimitSize = Convert.ToInt64(CommonUtil.GetJsonValue(jsonObj.Children(), "uploadFileLimitSize"));
                                }

                                uploadLimitDocTypeFlag = Convert.ToBoolean(CommonUtil.GetJsonValue(jsonObj.Children(), "uploadLimitDocTypeFlag"));
                                if(uploadLimitDocTypeFlag){
                                    uploadLimitDocType = CommonUtil.GetJsonValue(jsonObj.Children(), "uploadLimitDocType");
                                }

                                WebToolkit.SetFileLimitedInfo(uploadFileLimitSizeFlag, uploadFileLimitSize, uploadLimitDocTypeFlag, uploadLimitDocType);
                                norsarelFileProgram.SetFileLimitedInfo(uploadFileLimitSizeFlag, uploadFileLimitSize, uploadLimitDocTypeFlag, uploadLimitDocType);
                            }
                            break;
                    }
                }
                else
                {
                    // On any failed request an open second-step creation dialog is closed and
                    // released, whatever request failed.
                    if (createDisSecond != null)
                    {
                        createDisSecond.Hide();
                        createDisSecond.Dispose();
                        createDisSecond = null;
                    }

                    // A failed cloud login cannot continue, so the app shows a message and exits.
                    if (requestType == WebToolkit.CLOUD_HOST_USERINFO_GET)
                    {
                        MessageBox.Show("云盘登录失败！");
                        Application.Exit();
                    }
                }
            }
        }



        /**
         * 停止计时器
         */
        private void StopAllTimer()
        {
            // Stops both polling sources, the notice timer and the controller's network timer;
            // StartAllTimer below restarts the same two.
            notice.Stop();
            norsarelFileProgram.GetMainController().StopNetTimer();
        }

        /**
         * 开启计时器
         */
        private void StartAllTimer()
        {
            notice.Start();
            norsarelFileProgram.GetMainController().StartNetTimer();
        }

        /**
         * 刷新联系人
         */
        private void refreshDepartTree()
        {
            // Reloads organisation nodes from local storage through UserInfoDAO; an empty or null
            // result leaves `_list` and the tree as they were.
            List<DepartmetnTreeNode> list = UserInfoDAO.FindAllDepTreeNode();
            if (list != null && list.Count > 0)
            {
                _list = list;
                this.generateDepartTree(list);
            }

        }

        /**
         * 生成组织机构树结构
         */
        private void generateDepartTree(List<DepartmetnTreeNode> _list)
        {
            // The parameter `_list` hides the field of the same name, so the tree is built from
            // the argument. The tree is cleared first, then the first node whose pid marks a root
            // becomes the single top node.
            TreeNodeCollection nodeCollection = this.tv_colleague.Nodes;
            nodeCollection.Clear();
            DepartmetnTreeNode topNode = null;
            //先查询出根节点
            foreach (DepartmetnTreeNode node in _list)
            {
                // topNode follows each node in turn and is left on the root when the loop breaks.
                // If no root is found, nodeCollection stays empty, so the check below skips
                // binding.
                topNode = node;
                string pId = node.pid;
                    // ROOT counts as a root only when VERSION_FLAG is 1, 3 or 4, while ROOT_STR
                    // counts in every version. For example, with VERSION_FLAG 2 a node with pid
                    // ROOT is not taken as the root.
                    if ((pId.Equals(ImClient.constants.IMConstants.ROOT) && VERSION_FLAG == 1) ||
                        (pId.Equals(ImClient.constants.IMConstants.ROOT)
                        && (VERSION_FLAG == 3 || VERSION_FLAG == 4)) || pId.Equals(ImClient.constants.IMConstants.ROOT_STR))
                    {
                        TreeNode treeNode = new TreeNode();
                        treeNode.Tag = node;
                        treeNode.Text = node.name;
                        treeNode.ImageIndex = 0;
                        treeNode.SelectedImageIndex = 0;
                        nodeCollection.Add(treeNode);
                        break;
                    }
            }

            if (nodeCollection.Count > 0 && topNode != null)
            {
                // Attaches all descendants under the single top node, expands it, and scrolls its
                // first child into view.
                BindSon(topNode, _list, nodeCollection[0].Nodes);
                nodeCollection[0].Expand();
                if (nodeCollection[0].Nodes.Count > 0)
                {
                    nodeCollection[0].Nodes[0].EnsureVisible();
                }
            }
        }
         /***
        * 生成搜索结果
        */
        private void generateSearchResult()
        {

            // Switches from the tab control to listView1 and fills it with matching contacts from
            // `_list`, followed by every group in searchList.
            string searchtext = skinAlphaWaterTextBox1.Text.ToString();
            this.skinTabControl.Visible = false;
            listView1.Visible = true;
            listView1.Clear();
            this.skinButton1.Image=ImClient.Properties.Resources.clear;
            //联系人搜索结果
            if (_list != null)
            {
                foreach (DepartmetnTreeNode node in _list)
                {
                    // A contact matches when it is a user node whose name contains the search
                    // text; string.Contains is ordinal and case-sensitive.
                    if (node.name.Contains(searchtext) && node.nodeType == ImClient.constants.IMConstants.NODE_USER)
                    {
                        ListViewItem item = new ListViewItem();
                        item.Tag = node;
                        // Online contacts and the current user get an icon by sex: "1" gives index
                        // 2, any other number gives 3, and an empty value gives 0. Offline
                        // contacts get index 6. Non-numeric sex text makes Convert.ToInt32 throw.
                        if (CommonUtil.isOnline(node.id) || node.id == this.userParam.userId)
                        {
                            string sex = node.sex;
                            if (sex != null && sex.Length > 0)
                            {
                                int sexInt = Convert.ToInt32(sex);
                                if (sexInt == 1)
                                {
                                    item.ImageIndex = 2;
                                    item.StateImageIndex = 2;
                                }
                                else
                                {
                                    item.ImageIndex = 3;
                                    item.StateImageIndex = 3;
                                }
                            }
                            else
                            {
                                item.ImageIndex = 0;
                            }
                        }
                        else
                        {
                            item.ImageIndex = 6;
                        }
                        // The item text and its first subitem both carry the name with leading
                        // spaces.
                        item.Text = "         " + node.name;
                        item.SubItems.Add("         " + node.name);
                        listView1.Items.Add(item);
                    }
                }
            }

            //讨论组搜索结果
            if (searchList != null)
            {
                foreach (SearchGroup sg in searchList)
                {
                    // Group hits are added without checking them against the search text, all with
                    // image index 4.
                    ListViewItem item = new ListViewItem();
                    item.Tag = sg;
                    item.ImageIndex = 4;
                    item.Text = "         " + sg.groupName;
                    item.SubItems.Add("         " + sg.groupName);
                    listView1.Items.Add(item);
                }
            }
            // An empty result shows the searchEmpty background image in place of list items.
            if (listView1.Items.Count > 0)
            {
                listView1.BackgroundImage = null;
            }
            else
            {
                listView1.BackgroundImage = ImClient.Properties.Resources.searchEmpty;
            }
        }

        /// <summary>
        /// 解析下层节点转换为树节点
        /// </summary>
        /// <param name="list"></param>
        private void GenerateDepartTreeForSite(List<DepartmetnTreeNode> list)
        {
            // Fills the selected tree node's children from `list` with the nodes whose pid equals
            // that node's id, each with its own subtree. Nothing happens when no node is selected,
            // and the whole tree is expanded afterwards, not just that node.
            if (this.tv_colleague.SelectedNode != null)
            {
                TreeNodeCollection nodeCollection = this.tv_colleague.SelectedNode.Nodes;
                nodeCollection.Clear();
                //先查询出根节点
                DepartmetnTreeNode node = this.tv_colleague.SelectedNode.Tag as DepartmetnTreeNode;
                foreach (DepartmetnTreeNode n in list)
                {
                    if (string.Equals(n.pid, node.id))
                    {
                        TreeNode treeNode = new TreeNode();
                        treeNode.Tag = n;
                        treeNode.Text = n.name;
                        treeNode.ImageIndex = this.getShowIconIndex(n.nodeType, n.sex);
                        treeNode.SelectedImageIndex = treeNode.ImageIndex;

                        nodeCollection.Add(treeNode);
                        BindSon(n, list, treeNode.Nodes);
                    }
                }
                this.tv_colleague.ExpandAll();
                if (nodeCollection.Count > 0)
                {
                    this.tv_colleague.SelectedNode.EnsureVisible();
                }
            }
        }

        /// <summary>
        /// 解析下层节点转换为树节点
        /// </summary>
        /// <param name="parentNode"></param>
        /// <param name="_list"></param>
        /// <param name="tree"></param>
        private void BindSon(DepartmetnTreeNode parentNode, List<DepartmetnTreeNode> _list, TreeNodeCollection tree)
        {
            // User nodes are leaves, so recursion stops there. For any other node the whole list
            // is scanned for nodes whose pid equals its id, and each is added and recursed into.
            // For example, with D1, D2 under D1, and user U1 under D2, BindSon(D1) adds D2, which
            // adds U1, which returns at once. The pid links must form a tree, because a node that
            // is its own ancestor would recurse without end.
            if (parentNode.nodeType == ImClient.constants.IMConstants.NODE_USER)
            {
                return;
            }
            foreach (DepartmetnTreeNode node in _list)
            {
                string nodePid = node.pid;
                // The icon index is computed for every node in the list, not only for the matching
                // children.
                int iconIndex = this.getShowIconIndex(node.nodeType, node.sex);

                    if (parentNode.id.Equals(nodePid))
                    {
                        TreeNode treeNode = new TreeNode();
                        treeNode.Tag = node;
                        treeNode.Text = node.name;
                        treeNode.ImageIndex = iconIndex;
                        treeNode.SelectedImageIndex = iconIndex;
                        tree.Add(treeNode);
                        BindSon(node, _list, treeNode.Nodes);
                    }
            }

        }

        /// <summary>
        /// Tab 0 requests all file shares and enables search for sync files. Tab 1 reloads system
        /// messages only when none are loaded or msgUpdate is set, then clears that flag and
        /// disables search. Tab 2 enables search for contacts and groups. Any other index changes
        /// nothing.
        /// </summary>
        private void skinTabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (this.skinTabControl.SelectedIndex)
            {
                case 0:
                    syncFileListView.RequestAllFileShare(0);
                    skinAlphaWaterTextBox1.WaterText = "搜索:本地同步文件";
                    skinPanelSearch.Enabled = true;
                    break;
                case 1:
                    if (noticeListViewNew1.GetMsgCount() == 0 || msgUpdate == true)
                    {
                        noticeListViewNew1.GetSystemMsg();
                        msgUpdate = false;
                    }
                    //重置默认搜索词
                    skinAlphaWaterTextBox1.WaterText = "";
                    skinPanelSearch.Enabled = false;
                    break;
                case 2:
                    skinAlphaWaterTextBox1.WaterText = "搜索:联系人或群组";
                    skinPanelSearch.Enabled = true;
                    break;
            }
        }
       
    }
}
