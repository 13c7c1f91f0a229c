/*
 * Drives the sync page. RequestAllFileShare fetches the user's shared folders, and NetCallback
 * rebuilds one SyncFileItem per folder and hands the list to the cloud sync model.
 * UpdateShowStatus later refreshes each item's status and icon from that model. Items call back
 * through ActionCallback on hover and after a sync is created. The items list and the panel's
 * controls are kept in step.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ImClient.net;
using ImClient.util;
using MobileCloud;
using MobileCloud.SyncFile;
using Newtonsoft.Json.Linq;
using INetCallback = ImClient.net.INetCallback;

using WebToolkit = ImClient.util.WebToolkit;
namespace ImClient
{
    /// <summary>
    /// 主窗口"同步"页：向服务器请求同步文件夹，交给云盘同步模型启动同步，并显示各文件夹的同步状态
    /// </summary>
    public class SyncFileListView : UserControl, ISyncListView, INetCallback, IActionCallback
    {
        /// <summary>
        /// Top-down flow with no wrapping stacks the items in one scrollable column.
        /// </summary>
        private readonly FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, FlowDirection = FlowDirection.TopDown, WrapContents = false };
        private readonly List<SyncFileItem> items = new List<SyncFileItem>();

        public SyncFileListView()
        {
            Controls.Add(panel);
        }

        public void RequestAllFileShare(int delayTime = 0)
        {
            // The query fixes paging, order and hideType, and the user's id parameters from
            // Util.GetUserMustIds are appended.
            string url = WebToolkit.BASE_URL + "/fileShare/getAllFileShare?start=-1&limit=-1&order=cTime&asc=desc&hideType=1"
                + Util.GetUserMustIds(MobileCloud.Program.MainController.UserInfo);
            new NetRequestTask(0, this).Execute(url, null);
        }

        public void NetCallback(int requestType, params object[] param)
        {
            string result = param[0] as string;
            if (string.IsNullOrEmpty(result))
            {
                // A missing or empty response leaves the current list as it is.
                return;
            }
            JToken views = JObject.Parse(result).SelectToken("data.fileShareViews");
            if (!(views is JArray))
            {
                return;
            }
            // Both the list and the panel are cleared only after a usable array arrives, so a bad
            // reply keeps the old items.
            items.Clear();
            panel.Controls.Clear();
            foreach (JObject view in views)
            {
                MobileCloud.NorsarelFileInfo info = new MobileCloud.NorsarelFileInfo();
                info.ObjData = view;
                info.Id = Util.objToString(view["fileId"]);
                info.FileType = Convert.ToInt32(Util.objToString(view["fileType"]));
                info.FileName = Util.objToString(view["fileName"]);
                info.ObjType = FileObjectType.FileShareView;
                info.DiscuGroupId = Util.objToString(view["discuGroupId"]);
                SyncFileItem item = new SyncFileItem(info, this);
                // Fits the column width, 4 px narrower than the panel's client area.
                item.Width = panel.ClientSize.Width - 4;
                items.Add(item);
                panel.Controls.Add(item);
            }
            // The model receives the freshly built items, which are the same instances shown in
            // the panel.
            MobileCloud.Program.MainController.SyncFileModel.LoadSyncListData(items);
        }

        /// <summary>
        /// 同步状态变化后更新各文件夹的状态并重绘
        /// </summary>
        public void UpdateShowStatus(FrmMain main)
        {
            foreach (SyncFileItem item in items)
            {
                SyncFoldUnit unit = MobileCloud.Program.MainController.SyncFileModel.GetSyncFoldUnit(item.NorsarelFileInfo);
                // A null unit gives the syncComplete image; any other unit gives the syncing
                // image.
                item.UpdateStatus(unit, GetImage(item.NorsarelFileInfo, unit));
            }
            panel.Invalidate(true);
        }

        /// <summary>
        /// 文件夹项的回调：0 鼠标移入，显示其按钮；1 创建同步后，重新请求列表
        /// </summary>
        public void ActionCallback(int requestType, params object[] results)
        {
            // Hover (0) passes the item as the first result; other request types ignore results.
            SyncFileItem item = requestType == 0 && results.Length > 0 ? results[0] as SyncFileItem : null;
            if (item != null)
            {
                item.SetButtonVisible(true);
                item.SetChatButtonVisible(true);
            }
            if (requestType == 1)
            {
                RequestAllFileShare(0);
            }
        }

        public Image GetImage(MobileCloud.NorsarelFileInfo info, object tag)
        {
            return tag == null ? Properties.Resources.syncComplete : Properties.Resources.syncing;
        }
    }
}
