/*
 * Handles the events raised by the agsXMPP client connection and its socket for the main form.
 * Each handler that touches the form first checks InvokeRequired and re-posts itself to the UI
 * thread with BeginInvoke. A socket error restarts the connect thread and marks the client
 * offline. Login announces presence and rejoins every known discussion-group room. Presence
 * updates contacts' online state and configures newly created rooms. Version queries get a reply,
 * and incoming messages are sorted by body prefix into cloud-file notices, system commands,
 * group-chat alerts or one-to-one chat records. The handlers share messageMap, IsDelayMessageMap,
 * chatId and mythread.
 */
using CCWin;
using CCWin.SkinControl;
using static CCWin.SkinControl.ChatListItem;
using ControlExs.ControlExs.Controls.MessageBox;
using ControlExs;
using agsXMPP;
using agsXMPP.net;
using agsXMPP.protocol.client;
using agsXMPP.protocol.iq.disco;
using agsXMPP.protocol.iq.roster;
using agsXMPP.protocol.iq.agent;
using agsXMPP.Xml.Dom;
using agsXMPP.protocol.iq.version;
using agsXMPP.protocol.x.muc.iq.admin;
using agsXMPP.protocol.x.data;
using agsXMPP.protocol.x.muc;
using MobileCloud;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using ImClient.dialog;
using ImClient.net;
using ImClient.util;
using agsXMPP.protocol.x.muc.iq.owner;
using log4net;
using CCWin.Win32;
using ImClient.Chat;
using agsXMPP.protocol.extensions.filetransfer;
using Newtonsoft.Json;
using FSLib.App.SimpleUpdater;
using agsXMPP.protocol.Base;
using agsXMPP.protocol.extensions.si;

using INetCallback = ImClient.net.INetCallback;
using Node = agsXMPP.Xml.Dom.Node;
using WebToolkit = ImClient.util.WebToolkit;
namespace ImClient
{
    public partial class FrmMain : CCWin.CCSkinMain, INetCallback, CreateDialogCallback, IActionCallback, FrmInformationCallback
    {
        #region XmppCon
        /// <summary>
        /// Raised by the connection when the socket fails. A SocketException restarts the
        /// background connect loop, and any error leaves the form in its offline state with manual
        /// reconnect enabled.
        /// </summary>
        private void XmppCon_OnSocketError(object sender, Exception ex)
        {
            if (this.InvokeRequired)
            {
                // Re-posts the same handler on the UI thread with the same arguments, then returns
                // so the rest only runs there.
                this.BeginInvoke(new ErrorHandler(XmppCon_OnSocketError), new object[] { sender, ex });
                return;
            }
            // Only socket-level failures start a new connection attempt; other exception types
            // only get the offline handling below.
            if (ex is SocketException)
            {

                SocketException se = (SocketException)ex;
                Console.WriteLine("socketError:"+ex.Message+"=== Errorcode:"+se.ErrorCode);
                
                // The old connect thread is aborted before a new one is created. If mythread is
                // already null, the Abort call throws, the catch logs it at error level, and a new
                // thread is still started.
                try
                {
                    mythread.Abort();
                    mythread = null;
                }catch(Exception e)
                {
                    if (log.IsErrorEnabled)
                    {
                        log.Error("im connect thread abort error",e);
                    }
                }

                // connect() runs on a fresh thread so the UI thread is not blocked while the
                // connection is re-established.
                mythread = new Thread(() =>
                {
                    connect();
                });
                mythread.Start();
            }
          
            // Runs for every exception type: friend statuses are refreshed, the reconnect toolbar
            // item is enabled and the tray icon switches to the offline image.
            updateFriendsStatus();
            //在此发生异常都认为是im掉线需要重连
            toolReconnect.Enabled = true;
            tuopan.Icon = Properties.Resources.imoffline;
        }

        /// <summary>
        /// Subscribed to SASL start but takes no action.
        /// </summary>
        private void XmppCon_OnSaslStart(object sender, agsXMPP.sasl.SaslEventArgs args)
        {
        }
       
        /// <summary>
        /// Re-posts itself to the UI thread. On the UI thread the body has nothing to do, so the
        /// posted call ends right away. OnWriteXml, the roster handlers, OnClose and the socket
        /// send/receive handlers below follow the same pattern.
        /// </summary>
        private void XmppCon_OnReadXml(object sender, string xml)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new XmlHandler(XmppCon_OnReadXml), new object[] { sender, xml });
            }
        }

        private void XmppCon_OnWriteXml(object sender, string xml)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new XmlHandler(XmppCon_OnWriteXml), new object[] { sender, xml });
            }
        }

        /// <summary>
        /// Same marshal-only pattern. Note that this form, not the original sender, is passed as
        /// the sender argument.
        /// </summary>
        private void XmppCon_OnRosterStart(object sender)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new ObjectHandler(XmppCon_OnRosterStart), new object[] { this });
            }
          
        }

        private void XmppCon_OnRosterEnd(object sender)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new ObjectHandler(XmppCon_OnRosterEnd), new object[] { this });
            }
           
        }

        /// <summary>
        /// Roster items are not used here; the posted call does nothing once it is on the UI
        /// thread.
        /// </summary>
        private void XmppCon_OnRosterItem(object sender, agsXMPP.protocol.iq.roster.RosterItem item)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new XmppClientConnection.RosterHandler(XmppCon_OnRosterItem), new object[] { this, item });
            }
           
        }

        private void XmppCon_OnAgentStart(object sender)
        {
           //无实现
        }

        private void XmppCon_OnAgentEnd(object sender)
        {
            //无实现
        }

        private void XmppCon_OnAgentItem(object sender, agsXMPP.protocol.iq.agent.Agent agent)
        {
            //无实现
        }

        /// <summary>
        /// Runs after authentication succeeds, on the UI thread.
        /// </summary>
        private void XmppCon_OnLogin(object sender)
        {
            
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new ObjectHandler(XmppCon_OnLogin), new object[] { sender });
                return;
            }
           
            // Sends the client's presence so contacts see it as available, then passes 0 to
            // OnlineStautsNotify.
            XmppCon.SendMyPresence();
            OnlineStautsNotify(0);

            // Rejoins the multi-user chat room of each discussion group in myList, using
            // userParam.name as the room nickname. When myList is null, no rooms are joined.
            if (myList != null)
            {
                foreach (DisscussionGroup d in myList)
                {
                    Jid roomJid = new Jid(CommonUtil.GetRoomJidFromGroupId(d.id));
                    mucManager.JoinRoom(roomJid, userParam.name);
                }
            }
          
        }

        /// <summary>
        /// On an authentication failure the connection is closed, unless its state is already
        /// Disconnected.
        /// </summary>
        private void XmppCon_OnAuthError(object sender, Element e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new XmppElementHandler(XmppCon_OnAuthError), new object[] { sender, e });
                return;
            }
          
            if (XmppCon.XmppConnectionState != XmppConnectionState.Disconnected)
            {
                XmppCon.Close();
            }
               
        }

        /// <summary>
        /// Sorts incoming presence stanzas. Room presences may trigger room configuration, and
        /// contacts' presences update their online state and delay flag.
        /// </summary>
        private void XmppCon_OnPresence(object sender, Presence pres)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new OnPresenceDelegate(XmppCon_OnPresence), new object[] { sender, pres });
                return;
            }
            
            // Subscription requests are ignored here, so no roster change happens for them.
            if (pres.Type == PresenceType.subscribe)
            {
                return;
            }
            agsXMPP.protocol.x.muc.User item = pres.MucUser;
            // A presence carrying a MUC user element comes from a chat room. In XEP-0045 the
            // status code 201 marks a newly created room, which stays locked until its owner
            // submits a configuration.
            if (item != null)
            {
                Node itemChild = item.LastNode;
                if (itemChild != null && (itemChild.ToString()).Contains("201"))
                {
                    //创建过程（一般情况）必须配置房间
                    OwnerIq configIq = new OwnerIq(IqType.set, pres.From);
                    // Builds a submitted data form: the hidden FORM_TYPE names the room-config
                    // namespace, and three boolean fields set the room as persistent, with logging
                    // off and invites allowed. The form goes in an owner IQ of type set, sent to
                    // the room JID the presence came from.
                    Data data = new agsXMPP.protocol.x.data.Data(XDataFormType.submit);
                    //0 
                    Field fild1 = new Field(FieldType.Hidden);
                    //设置房间默认配置项
                    fild1.Var = "FORM_TYPE";
                    fild1.Value = "http://jabber.org/protocol/muc#roomconfig";
                    //1
                    Field fild2 = new Field(FieldType.Boolean);
                    fild2.Var = "muc#roomconfig_persistentroom";
                    fild2.Value = "1";
                    //2
                    Field fild3 = new Field(FieldType.Boolean);
                    fild3.Var = "muc#roomconfig_enablelogging";
                    fild3.Value = "0";
                    //3
                    Field fild4 = new Field(FieldType.Boolean);
                    fild4.Var = "muc#roomconfig_allowinvites";
                    fild4.Value = "1";

                    data.AddField(fild1);
                    data.AddField(fild2);
                    data.AddField(fild3);
                    data.AddField(fild4);
                    configIq.Query.AddChild(data);
                    XmppCon.Send(configIq);
                    // Returns after configuring so a room presence is not handled as a contact
                    // presence.
                    return;
                }
            }
            else if (!pres.From.Bare.Equals(XmppCon.MyJID.Bare)){
                // Only presences from other accounts reach this branch; presences from the user's
                // own bare JID (for example other resources) are ignored. Helper.SendMessage is
                // called with ModifyMember before the type is examined.
                Helper.SendMessage(null, eFrom.ModifyMember);


                //响应结果在线
                if (pres.Type == PresenceType.Null && pres.Show == ShowType.verification)
                {
                    // An answer tag equal to "showAnswer" only calls processOnlineStatus with
                    // true. Any other answer, or none, also calls ChangMyState and then calls
                    // processOnlineStatus with false.
                    string answer = pres.GetTag("answer");
                    if (answer != null && answer.Equals("showAnswer"))
                    {
                        processOnlineStatus(0, pres.From.Bare, true);
                    }
                    else
                    {
                        ChangMyState(pres.From.Bare, 0, true);
                        processOnlineStatus(0, pres.From.Bare, false);
                    }
                    
                    // IsDelayMessageMap is keyed by the part of the bare JID before '@'. Removing
                    // any existing entry first means Add always stores the new value: false for a
                    // contact that has just come online.
                    if (IsDelayMessageMap.ContainsKey(pres.From.Bare.Split('@')[0]))
                    {
                        IsDelayMessageMap.Remove(pres.From.Bare.Split('@')[0]);
                    }
                    IsDelayMessageMap.Add(pres.From.Bare.Split('@')[0], false);
                    
                    return;
                }
                else if (pres.Type == PresenceType.Null && pres.Show == ShowType.Null)
                {
                    // A presence with neither type nor show set makes no change.
                    return;
                }
                else if (pres.Type == PresenceType.unavailable)
                {
                    // In this file, status 2 goes with unavailable presences and status 0 with
                    // online ones.
                    processOnlineStatus(2, pres.From.Bare, false);
                    //处理离线标志
                    if (IsDelayMessageMap.ContainsKey(pres.From.Bare.Split('@')[0]))
                    {
                        IsDelayMessageMap.Remove(pres.From.Bare.Split('@')[0]);
                    }
                    // Marks the contact as offline (true), using the same remove-then-add step so
                    // the key holds only the latest flag.
                    IsDelayMessageMap.Add(pres.From.Bare.Split('@')[0], true);
                }
            }
        }
        

        /// <summary>
        /// 处理version以及filetransfer
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void XmppCon_OnIq(object sender, Node e)
        {
            // Re-posts the IQ on the UI thread, then handles it there.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new agsXMPP.Xml.StreamHandler(XmppCon_OnIq), new object[] { sender, e });
                return;
            }
            IQ iq = e as IQ;
            if (iq != null)
            {
                // An SI (stream initiation) set carrying a file element returns at once. No other
                // SI case does anything here either, so incoming file offers are not accepted by
                // this handler.
                if (iq.HasTag(typeof(SI)))
                {
                    if (iq.Type == IqType.set)
                    {

                        SI si = iq.SelectSingleElement(typeof(SI)) as SI;

                        agsXMPP.protocol.extensions.filetransfer.File file = si.File;
                           
                        if (file != null)
                        {
                            return;
                        }
                    }


                }
                //传回版本
                else
                {
                    agsXMPP.Xml.Dom.Element query = iq.Query;
                    // Only a query whose runtime type is exactly the agsXMPP Version class is
                    // answered; subclasses or other queries are left alone.
                    if (query != null && query.GetType() == typeof(agsXMPP.protocol.iq.version.Version))
                    {
                        agsXMPP.protocol.iq.version.Version version = query as agsXMPP.protocol.iq.version.Version;

                        if (iq.Type == IqType.get)
                        {
                            // SwitchDirection swaps the to and from addresses, so the same stanza,
                            // turned into a result, goes back to the asker with the client name,
                            // version and the local OS description filled in.
                            iq.SwitchDirection();
                            iq.Type = IqType.result;
                            version.Name = "NorsarelPC";
                            version.Ver = "0.5";
                            version.Os = Environment.OSVersion.ToString();
                            XmppCon.Send(iq);
                        }
                    }
                }
            }
        }

        delegate void OnMessageDelegate(object sender, agsXMPP.protocol.client.Message msg);
        /**
         * 处理消息
         */
        private void XmppCon_OnMessage(object sender, agsXMPP.protocol.client.Message msg)
        {
            // Marshals to the UI thread, because the branches below create windows, show message
            // boxes and update the chat list.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new OnMessageDelegate(XmppCon_OnMessage), new object[] { sender, msg });
                return;
            }



            bool isOffLineMsg;
            // A delay element means the server stored the message and delivered it later, for
            // example while the user was offline. The flag is saved in IsDelayMessageMap for
            // one-to-one chats.
            if(msg.XDelay != null)
            {
                isOffLineMsg = true;
            }
            else
            {
                isOffLineMsg = false;
            }

            
            //处理群聊消息
            if (msg.Type == MessageType.groupchat)
            {
                //low版本目前不处理群消息
                if (ISVERSION2 || msg.Body == null)
                {
                    // Group messages are dropped when ISVERSION2 is set or there is no body.
                    return;
                }
                //是群聊的话body就是收到的消息
                string fromNickname = msg.GetAttribute("groupName");
                string fromUserId = msg.From.Bare;//群聊消息来源
                string windowsTitle = getWindowsTitle(fromNickname, fromUserId);
                // The window title is built from the groupName attribute and the room's bare JID.
                // If a window with that title is already open, it is brought to the front and the
                // message is not stored here.
                IntPtr hwnd = NativeMethods.FindWindow(null, windowsTitle);
                if (hwnd != IntPtr.Zero)
                {

                    Form form = (Form)Control.FromHandle(hwnd);

                    form.Activate();
                    return;
                }
                Jid from = new Jid(msg.From.Bare);
                String relateName = msg.GetAttribute("groupName");
                // Only the first group of chatListBox1 is searched. Every sub-item whose
                // DisscussionGroup id equals the room JID's local part starts flashing.
                ChatListSubItemCollection items = chatListBox1.Items[0].SubItems;
                foreach (ChatListSubItem c in items)
                {
                    DisscussionGroup g = c.Tag as DisscussionGroup;
                    if (fromUserId.Split('@')[0].Equals(g.id))
                    {

                        c.IsTwinkle = true;


                    }
                }
                string body = msg.Body;
                // Bodies arrive URL-encoded. A "[rtf:]" prefix marks a JSON ChatMessage. For the
                // chat type its MsgBody becomes the text, and an empty MsgBody is replaced with
                // the placeholder "[表情]", so the list does not show a blank line.
                body = System.Web.HttpUtility.UrlDecode(body);
                if (body.StartsWith("[rtf:]")){
                    body = body.Replace("[rtf:]","");
                    ChatMessage chatMsg = JsonConvert.DeserializeObject<ChatMessage>(body);
                    switch (chatMsg.Type) { 
                        case EType.chat:
                            body = chatMsg.MsgBody;

                            //body可能为空 但是仍然收到消息 于是其他实现端就会显示完全空白的消息
                            if(body.Length < 1) {
                                body = "[表情]";
                            }
                            break;
                    }
                     
                }
                // Builds the record later used to open the group window. fromShowName comes from
                // the groupName attribute, and toRelateId is overwritten with the room's local
                // part, which is also the key.
                MessageHistory history = new MessageHistory();
                history.message = body;
                history.toRelateName = relateName;
                //这句没用 
                history.toRelateId = msg.To.Bare.Split('@')[0];

                //这三句与此条客户端发送方法一致
                history.fromShowName = fromNickname;
                history.isGroupChat = 1;
                history.toRelateId = fromUserId.Split('@')[0];
                //写入临时map
                if (messageMap.ContainsKey(fromUserId.Split('@')[0]))
                {
                    messageMap.Remove(fromUserId.Split('@')[0]);
                }
                messageMap.Add(fromUserId.Split('@')[0], history);
                // Adds the room id to chatId, then plays the notification sound.
                chatId.Add(fromUserId.Split('@')[0]);
                CommonUtil.playSound();
                return;
            }
            else if (msg.Type == MessageType.error)
            {
                // Error-type messages are dropped without any further handling.
                return;
            }
            
            Jid jid;

            string userId;
            string name;

            bool isRichString = false;
           


                //灵动提示
                if (msg.HasTag(typeof(Data)))
                {
                    Element myData = msg.SelectSingleElement(typeof(Data));
                    Data data = myData as Data;

                    if (data.Type == XDataFormType.form)
                    {
                        return;
                    }
                }
                else if (msg.Body != null)
                {
                    //云盘文件共享
                    agsXMPP.protocol.x.Delay xdelay = msg.XDelay;
                    String mybody = msg.Body;
                    if (mybody.StartsWith("[fileshare]"))
                    {
                        if (xdelay != null)
                        {
                            return;
                        }
                        // Cloud-disk share notices are handed to norsarelFileProgram with the raw
                        // body.
                        norsarelFileProgram.SetShareMessageByWeb(mybody);
                        return;
                    }
                    //云盘文件变动
                    else if (mybody.StartsWith("[system];[file]"))
                    {
                        if (xdelay != null)
                        {
                            return;
                        }
                        norsarelFileProgram.SetSystemMessageByWeb(mybody);
                        return;
                    }
                    //冻结消息
                    else if (mybody.StartsWith("[system];[user];freeze"))
                    {
                        if (xdelay != null)
                        {
                            return;
                        }
                        // The account-freeze notice brings the cloud form forward and waits 500 ms
                        // on the UI thread before the dialog is shown.
                        ActivateCloudForm();
                        //冻结消息
                        Thread.Sleep(500);
                        DialogResult re = MyMessageBox.Show(null, "您的账户已被冻结,请联系管理员", "账户问题", MyMessageBoxIcon.Information, MyMessageBoxButtons.OK);
                        // Whether the dialog is closed with OK or Cancel, a new instance of the
                        // running executable is started with the argument "change". A failure to
                        // start it is only written to the console.
                        if (re == DialogResult.OK || re == DialogResult.Cancel)
                        {
                            string applocation = Application.ExecutablePath.ToString();
                            Process rebootProcess = new Process();
                            try
                            {
                                rebootProcess.StartInfo.UseShellExecute = true;
                                rebootProcess.StartInfo.FileName = applocation;
                                rebootProcess.StartInfo.Arguments = "change";
                                rebootProcess.Start();
                            }
                            catch (Exception e)
                            {
                                Console.WriteLine(e.Message);
                            }
                        }

                        return;
                    }
                    //客户端升级
                    else if (mybody.StartsWith("[system];[user];clientupdate"))
                    {
                        if (xdelay != null)
                        {
                            return;
                        }
                        ActivateCloudForm();
                        //发送检测到新版本消息
                        Thread.Sleep(500);
                        // OK starts the update check through the Updater singleton. Each time this
                        // branch runs, its Error and NoUpdatesFound handlers are subscribed again.
                        // Cancel starts a new instance with "change", like the freeze branch.
                        DialogResult re = MyMessageBox.Show(null, "发现新版本，请更新版本", "发现新版本", MyMessageBoxIcon.Information, MyMessageBoxButtons.OK);
                        if (re == DialogResult.OK)
                        {
                            Updater updater = Updater.Instance;
                            updater.Error += new EventHandler(updater_Error);
                            updater.NoUpdatesFound += new EventHandler(updater_NoUpdatesFound);
                            Updater.CheckUpdateSimple(Program.updateUrl);
                            return;
                        }
                        else if (re == DialogResult.Cancel)
                        {
                            string applocation = Application.ExecutablePath.ToString();
                            Process rebootProcess = new Process();
                            try
                            {
                                rebootProcess.StartInfo.UseShellExecute = true;
                                rebootProcess.StartInfo.FileName = applocation;
                                rebootProcess.StartInfo.Arguments = "change";
                                rebootProcess.Start();
                            }
                            catch (Exception e)
                            {
                                Console.WriteLine(e.Message);
                            }
                        }
                        return;
                    }
                    //权限发生改变
                    else if (mybody.StartsWith("[system];[permission]"))
                    {
                        if (xdelay != null)
                        {
                            return;
                        }

                        // Permission changes are forwarded to norsarelFileProgram as the raw body.
                        norsarelFileProgram.SetPermissionChangeMessageByWeb(mybody);
                        return;
                    }
                    //收到好友邀请,web端使用
                    else if (mybody.StartsWith("[invite]") && msg.Subject.Equals("invite"))
                    {
                        GetDiscussList();
                        return;
                    }
                    //收藏改变
                    else if (mybody.StartsWith("[system];[shareChange]"))
                    {
                        if (xdelay != null)
                        {
                            return;
                        }


                        norsarelFileProgram.SetShareChangeMessageByWeb(mybody);
                        return;
                    }
                    //解散房间
                    else if (mybody.StartsWith("[system];[talk];[dismiss]"))
                    {
                        if (xdelay != null)
                        {
                            return;
                        }
                        // The body is split on ';' and the fourth field is the group id. For
                        // example "[system];[talk];[dismiss];G1" gives arr[3] = "G1", which is
                        // removed from chatId before the discussion list is reloaded.
                        string[] arr = mybody.Split(';');
                        chatId.Remove(arr[3]);
                        GetDiscussList();
                        return;
                    }
                    //添加群成员
                    else if (mybody.StartsWith("[system];[talk];[groupAdd]"))
                    {
                        if (xdelay != null)
                        {
                            return;
                        }
                        GetDiscussList();
                        return;
                    }
                    //移除群成员
                    else if (mybody.StartsWith("[system];[talk];[memberDel]"))
                    {
                        if (xdelay != null)
                        {
                            return;
                        }
                        // Same field layout as the dismiss notice: the group id in arr[3] is used
                        // to leave that group's MUC room under the user's nickname, and the list
                        // is reloaded after that.
                        string[] arr = mybody.Split(';');
                        String groupId = arr[3];
                        chatId.Remove(arr[3]);
                        Jid roomJid = new Jid(CommonUtil.GetRoomJidFromGroupId(groupId));
                        mucManager.LeaveRoom(roomJid, userParam.name);
                        GetDiscussList();
                        return;
                    }


                    //low版本目前不弹出聊天窗口
                    if (ISVERSION2)
                    {
                        // Messages that match no system prefix stop here when ISVERSION2 is set,
                        // so no chat window or record is created.
                        return;
                    }



                    else
                    {

                        if (msg.Body != null)
                        {
                            //聊天框显示
                            jid = msg.From;
                            userId = jid.Bare;
                            // For one-to-one messages the subject carries the sender's display
                            // name. It is used both in the window title and as the shown name.
                            name = msg.Subject;
                            string body = msg.Body;
                            body = System.Web.HttpUtility.UrlDecode(body);//统一处理消息解码
                            isRichString = false;
                            if (body.StartsWith("[rtf:]")) 
                            {
                                body = body.Replace("[rtf:]", "");
                                ChatMessage chatMessage = JsonConvert.DeserializeObject<ChatMessage>(body);
                                switch(chatMessage.Type)
                                {
                                    //文本
                                    case EType.chat:
                                        body = chatMessage.MsgBody;
                                        // A chat-type MsgBody that is empty or a single space is
                                        // replaced with "[表情]". The share type (sp) sets
                                        // isRichString so the message opens a window at once
                                        // instead of being queued.
                                        if(body.Length < 1 || body.Equals(" "))
                                        {
                                            body = "[表情]";
                                        }
                                        break;
                                    //分享
                                    case EType.sp:
                                        isRichString = true;
                                        break;
                                    default:
                                        break;
                                }
                                
                                
                            }
                            //是否已经存在窗口位置的判断
                            string titleString = getWindowsTitle(name, userId);
                            // If a chat window with this title is already open, it is activated
                            // and the method returns without recording the message.
                            IntPtr hwnd = NativeMethods.FindWindow(null, titleString);
                            if (hwnd != IntPtr.Zero)
                            {
                                Form form = (Form)Control.FromHandle(hwnd);

                                form.Activate();
                                return;
                            }


                            //建立chatform窗口
                            if (isRichString) 
                            {
                                // A rich share message opens a new FrmChat for the sender straight
                                // away and calls Vibration on it. The message is not added to
                                // chatId or messageMap.
                                FrmChat child = new FrmChat(this, msg.From, msg.Subject, XmppCon, "",userParam);
                                child.Name = "";
                                child.Text = getWindowsTitle(msg.Subject, userId); ;

                                child.Show();

                                child.Vibration();

                                return;
                            }
                            //把message放到map里
                            chatId.Add(userId.Split('@')[0]);

                            MessageHistory history = new MessageHistory();
                            history.message = body;
                            history.isGroupChat = 0;
                            history.fromUserId = userId.Split('@')[0];
                            history.fromShowName = msg.Subject;
                            history.toRelateId = userParam.userId;


                            // fromServer is filled only when the sender's domain differs from the
                            // connected server, so records from this server leave it unset.
                            if (!jid.Server.Equals(XmppCon.Server))
                            {
                                history.fromServer = jid.Server;
                            }

                            // As in group chat, only the newest message per sender is kept, and
                            // IsDelayMessageMap records whether that message came from offline
                            // storage.
                            if (messageMap.ContainsKey(userId.Split('@')[0]))
                            {
                                messageMap.Remove(userId.Split('@')[0]);
                            }

                            messageMap.Add(userId.Split('@')[0], history);
                            if (IsDelayMessageMap.ContainsKey(userId.Split('@')[0]))
                            {
                                IsDelayMessageMap.Remove(userId.Split('@')[0]);
                            }
                            IsDelayMessageMap.Add(userId.Split('@')[0], isOffLineMsg);

                            CommonUtil.playSound();

                            // Messages from another domain are also posted to the web service. The
                            // body is URL-decoded and then encoded again, so it is encoded once in
                            // the query string. NetRequestTask id 7 reports back to this form, and
                            // its result is not used.
                            if (!jid.Server.Equals(XmppCon.Server))
                            {
                                //上传外域消息记录
                                String url = WebToolkit.BASE_URL + WebToolkit.ADD_MESSAGE + "?userId=" + userParam.userId + "&sessionId=" + userParam.sessionId +
                                "&toRelateId=" + userParam.userId + "&message=" + System.Web.HttpUtility.UrlEncode(System.Web.HttpUtility.UrlDecode(msg.Body)) + "&fromUserId=" + System.Web.HttpUtility.UrlEncode(userId.Split('@')[0]) + "&isGroupChat=0";
                                //成功不需要做任何处理
                                NetRequestTask netRequest = new NetRequestTask(7, this);
                                netRequest.Execute(url, null);
                            }
                           

                        }
                    }
                }
        }

        /// <summary>
        /// Marshals to the UI thread; the close event needs no other handling here.
        /// </summary>
        private void XmppCon_OnClose(object sender)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new ObjectHandler(XmppCon_OnClose), new object[] { sender });
            }
            
        }

        private void XmppCon_OnError(object sender, Exception ex)
        {
            // Connection errors are only written to the console; this handler does not change
            // state.
            Console.WriteLine("error123:"+ex.Message);
        }
        #endregion



        #region ClientSocket
        private bool ClientSocket_OnValidateCertificate(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            // The server certificate is accepted only when SslPolicyErrors reports no errors. A
            // name mismatch or an unverified chain makes the handler return false.
            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
        }

        /// <summary>
        /// Raw socket traffic is not examined; the posted call does nothing on the UI thread.
        /// </summary>
        private void ClientSocket_OnReceive(object sender, byte[] data, int count)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new BaseSocket.OnSocketDataHandler(ClientSocket_OnReceive), new object[] { sender, data, count });
            }
        }

        private void ClientSocket_OnSend(object sender, byte[] data, int count)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new BaseSocket.OnSocketDataHandler(ClientSocket_OnSend), new object[] { sender, data, count });
            }
        }
        #endregion

    }
}
