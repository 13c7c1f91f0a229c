/*
 * Keeps one SyncFoldUnit per sync folder of the signed-in user in a list that every method reads
 * or changes under lock(units). LoadSyncListData pairs the listed cloud folders with this
 * machine's registrations and creates and starts the missing units. The status and count methods
 * read those units, the web message handlers set rescan flags or route a change to the unit that
 * accepts it, and DoActionAboutSync turns menu action codes into unit calls or dialogs. Actions
 * find nothing until LoadSyncListData has created units.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MobileCloud.SyncFile;

namespace MobileCloud
{
    /// <summary>The sync-folder list that 001 hands in (it draws the folder icons).</summary>
    public interface ISyncListView
    {
        /// <summary>
        /// The tag passed in is the item's SyncFoldUnit, which may be null.
        /// </summary>
        Image GetImage(NorsarelFileInfo info, object tag);
    }

    /// <summary>All sync folders of the signed-in user on this machine: starts one SyncFoldUnit per registered folder and answers the sync actions.</summary>
    public class SyncFileModel
    {
        private readonly UserInfo userInfo;
        /// <summary>
        /// All reads and changes go through lock(units); GetSyncFoldPaths returns a new list, so
        /// callers may loop over it outside the lock.
        /// </summary>
        private readonly List<SyncFoldUnit> units = new List<SyncFoldUnit>();

        public ISyncListView SyncListView { get; set; }

        public SyncFileModel(UserInfo userInfo) { this.userInfo = userInfo; }

        /// <summary>Matches the share folders shown in the status panel with the folders registered for this machine and starts their sync.</summary>
        public void LoadSyncListData(List<SyncFileItem> items)
        {
            List<SyncFoldInfo> registered = FileSyncUtil.FindSyncFoldByUserId(userInfo.UserId);
            foreach (SyncFileItem item in items)
            {
                SyncFoldUnit unit = GetSyncFoldUnit(item.NorsarelFileInfo);
                SyncFoldInfo info = registered.Find(r => r.CloudFoldId == item.NorsarelFileInfo.Id);
                // A running unit's own SyncFoldInfo wins over the registry record; with neither,
                // the Tag becomes null.
                item.NorsarelFileInfo.Tag = unit != null ? unit.SyncFoldInfo : info;
                // A unit is created only for a folder that is registered here and not already
                // running; unregistered items get none.
                if (unit == null && info != null)
                {
                    unit = new SyncFoldUnit(info, userInfo, Program.MainController.FileViewModel) { CloudRootFileInfo = item.NorsarelFileInfo };
                    lock (units) units.Add(unit);
                    // When SYNC_LIMITED_TIME_BOOLEAN is true the unit is kept in the list but not
                    // started.
                    if (!Program.SYNC_LIMITED_TIME_BOOLEAN) unit.StartSync();
                }
                // Called for every item, including ones with no unit; the image is null when no
                // list view is set.
                item.UpdateStatus(unit, SyncListView == null ? null : SyncListView.GetImage(item.NorsarelFileInfo, unit));
            }
        }

        public SyncFoldUnit GetSyncFoldUnit(SyncFoldInfo info) { lock (units) return units.Find(u => u.SyncFoldInfo.Id == info.Id); }
        /// <summary>
        /// Matches the cloud folder id; a null argument gives null, whereas the SyncFoldInfo
        /// overload above needs a non-null argument.
        /// </summary>
        public SyncFoldUnit GetSyncFoldUnit(NorsarelFileInfo info) { lock (units) return info == null ? null : units.Find(u => u.SyncFoldInfo.CloudFoldId == info.Id); }
        /// <summary>The menus name a folder by its list item, its NorsarelFileInfo or its SyncFoldInfo.</summary>
        private SyncFoldUnit GetSyncFoldUnit(object o)
        {
            // A ListViewItem is unwrapped to its Tag; a Tag of any other type ends as null and
            // finds no unit.
            if (o is ListViewItem) o = ((ListViewItem)o).Tag;
            return o is SyncFoldInfo ? GetSyncFoldUnit((SyncFoldInfo)o) : GetSyncFoldUnit(o as NorsarelFileInfo);
        }

        /// <summary>
        /// The Count check makes an empty list report false, because TrueForAll on an empty list is
        /// true.
        /// </summary>
        public bool IsAllSyncPause() { lock (units) return units.Count > 0 && units.TrueForAll(u => u.IsSyncPaused); }
        public bool HasSyncPausing() { lock (units) return units.Exists(u => u.IsSyncPausing); }
        public bool HasSyncRunning() { lock (units) return units.Exists(u => u.IsRunning()); }
        public int GetSyncCount() { lock (units) return units.Count; }
        public void ResetAllSyncFirstStatus() { lock (units) units.ForEach(u => u.IsFirstSync = true); }

        public List<string> GetSyncFoldPaths() { lock (units) return units.ConvertAll(u => u.SyncFoldInfo.LocalFoldPath); }
        /// <summary>
        /// Returns the same folder paths as GetSyncFoldPaths.
        /// </summary>
        public List<string> GetUpdateIconPaths() { return GetSyncFoldPaths(); }

        /// <summary>Path → icon state for 001, for each sync folder and each entry in it: 0 syncing, 1 paused, 2 synced, 3 unlocked; an entry is synced once the cloud holds it.</summary>
        public Hashtable GetSyncFoldStatus()
        {
            Hashtable map = new Hashtable();
            lock (units)
                foreach (SyncFoldUnit u in units)
                {
                    // Order of precedence: running 0, then paused 1, then locked but not
                    // running-locked 3, else 2. For example, a paused locked unit that is not
                    // running gives 1.
                    map[u.SyncFoldInfo.LocalFoldPath] = u.IsRunning() ? 0 : u.IsSyncPaused ? 1 : u.SyncFoldInfo.IsLock && !u.SyncFoldInfo.RunningLockStatus ? 3 : 2;
                    if (Directory.Exists(u.SyncFoldInfo.LocalFoldPath))
                        foreach (string f in Directory.GetFileSystemEntries(u.SyncFoldInfo.LocalFoldPath, "*", SearchOption.AllDirectories))
                            if (!Util.isHidden(f)) map[f] = u.IsSyncPaused ? 1 : u.HasFileInfo(f) ? 2 : 0;
                }
            return map;
        }

        public Hashtable GetSyncFileStatus()
        {
            Hashtable map = new Hashtable();
            lock (units)
                foreach (SyncFoldUnit u in units)
                    if (Directory.Exists(u.SyncFoldInfo.LocalFoldPath))
                        foreach (string f in Directory.GetFileSystemEntries(u.SyncFoldInfo.LocalFoldPath, "*", SearchOption.AllDirectories)) map[f] = 2;
            return map;
        }

        /// <summary>A folder can be synced unless it is, holds or lies inside another sync folder.</summary>
        public bool CheckPathValidForSync(string path)
        {
            if (string.IsNullOrEmpty(path) || !Directory.Exists(path)) return false;
            // A trailing separator is added so C:\data and C:\data2 become "C:\data\" and
            // "C:\data2\", and neither starts with the other. StartsWith here is case-sensitive,
            // so paths differing only in case are not matched.
            string p = Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            foreach (string s in GetSyncFoldPaths())
            {
                string q = Path.GetFullPath(s).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                // The two-way check rejects the same folder, a parent and a child of an existing
                // sync folder.
                if (p.StartsWith(q) || q.StartsWith(p)) return false;
            }
            return true;
        }

        /// <summary>Stops syncing a folder and removes its registration for this machine.</summary>
        public void DeleteSyncFold(NorsarelFileInfo info, bool deleteLocal, int syncType, bool quiet)
        {
            SyncFoldUnit unit = GetSyncFoldUnit(info);
            if (unit == null) return;
            // The unit is stopped first, then taken from the list, then its registration deleted,
            // and only then the local folder removed.
            unit.DeleteSync();
            lock (units) units.Remove(unit);
            FileSyncUtil.DeleteSyncFoldById(unit.SyncFoldInfo.Id);
            // Deletes the local folder with all its contents.
            if (deleteLocal && Directory.Exists(unit.SyncFoldInfo.LocalFoldPath)) Directory.Delete(unit.SyncFoldInfo.LocalFoldPath, true);
            // quiet only skips refreshing the sync control.
            if (!quiet) Program.MainController.UpdateSyncControl(0);
        }

        public void ExitSyncManage()
        {
            // Stops each unit's thread and empties the list without deleting registrations, so a
            // later LoadSyncListData starts them again.
            lock (units) { foreach (SyncFoldUnit u in units) u.SyncThread.DeleteSync(); units.Clear(); }
            if (Program.IMFormCallback != null) Program.IMFormCallback.ActionCallback(11);
        }

        // Pushes from the server (001 forwards them): 001's 同步 tab, the status panel, the notice count and a shown 共享云库 are read again.
        public void SetShareMessageByWeb(string message) { Program.IMFormCallback.ActionCallback(1); Program.IMFormCallback.ActionCallback(6); Program.MainController.FileViewModel.UpdateShareCenter(); }

        /// <summary>"[system];[file];[created|changed|deleted];parentId;fileId" or "…;[renamed|moved];parentId;fileId;newName|targetParentId":
        /// the sync folder holding the parent applies the change; any other file push rescans all.</summary>
        public void SetSystemMessageByWeb(string message)
        {
            string[] p = message.Split(';');
            // Fewer than 5 parts flags every unit for a full rescan.
            if (p.Length < 5) { RequestAll(); return; }
            object[] param = new object[p.Length - 4];
            // param holds the parts from index 4 on. For example "s;f;renamed;p1;f1;new.txt" gives
            // action "renamed", parent "p1" and param ["f1", "new.txt"].
            System.Array.Copy(p, 4, param, 0, param.Length);
            // The first unit that accepts the change ends the loop; if none accepts it, nothing
            // else happens.
            lock (units) foreach (SyncFoldUnit u in units) if (u.PushServerChange(p[2], p[3], param)) break;
        }
        public void SetPermissionChangeMessageByWeb(string message) { Program.MainController.UpdateSyncControl(0); }
        public void SetShareChangeMessageByWeb(string message) { RequestAll(); }
        /// <summary>
        /// Sets the same rescan flag as ACTION_SYNC_AKEY_TO_SYNC, on every unit.
        /// </summary>
        private void RequestAll() { lock (units) units.ForEach(u => u.IsAkeyFlag = true); }

        /// <summary>Sync actions (ActionConstant 160-179, 225/226/228) from the sync menus, the share menu and 001.</summary>
        public void DoActionAboutSync(int actionType, params object[] param)
        {
            // Only the first parameter is used to find the target; any others are ignored except
            // by the history and service cases.
            object first = param != null && param.Length > 0 ? param[0] : null;
            NorsarelFileInfo info = first as NorsarelFileInfo ?? (first is ListViewItem ? ((ListViewItem)first).Tag as NorsarelFileInfo : null);
            // A list in param[0] lets pause and recovery act on a whole selection; a single
            // object, even null, is wrapped as a one-item list.
            IList list = first as IList ?? new object[] { first };
            // Worked out once from param[0]; when that is a list or a path string it is null.
            SyncFoldUnit unit = GetSyncFoldUnit(first);
            switch (actionType)
            {
                case ActionConstant.ACTION_SYNC_CREATE_NEW_SYNC:
                    // The window-title check stops a second create-sync dialog from opening.
                    if (!Util.WindowExists("创建新同步")) new CreateSyncDialog(Program.UI.MainForm.StatusPanel).ShowOnScreenCenter(Program.UI.MainForm);
                    break;
                case ActionConstant.ACTION_SYNC_OPEN_LOCAL_PATH:
                    if (unit != null && Directory.Exists(unit.SyncFoldInfo.LocalFoldPath)) Process.Start(unit.SyncFoldInfo.LocalFoldPath);
                    break;
                case ActionConstant.ACTION_SYNC_AKEY_TO_SYNC:
                    if (unit != null) unit.IsAkeyFlag = true;
                    break;
                case ActionConstant.ACTION_SYNC_PAUSE:
                case ActionConstant.ACTION_SYNC_RECOVERY:
                    foreach (object i in list)
                    {
                        SyncFoldUnit u = GetSyncFoldUnit(i);
                        if (u == null) continue;
                        // Recovery calls StartRealtimeSync(true), the same call RECOVERY_ALL makes
                        // for every unit.
                        if (actionType == ActionConstant.ACTION_SYNC_PAUSE) u.PauseSync(); else u.StartRealtimeSync(true);
                    }
                    break;
                case ActionConstant.ACTION_SYNC_PAUSE_ALL:
                    lock (units) units.ForEach(u => u.PauseSync());
                    break;
                case ActionConstant.ACTION_SYNC_RECOVERY_ALL:
                    lock (units) units.ForEach(u => u.StartRealtimeSync(true));
                    break;
                case ActionConstant.ACTION_SYNC_CANCEL:
                    // Keeps the local files and refreshes the sync control; a null or unknown
                    // folder returns without doing anything.
                    DeleteSyncFold(info, false, -1, false);
                    break;
                case ActionConstant.ACTION_SYNC_HISTORY:
                    // The history can also be asked for by a local folder path, compared ignoring
                    // case.
                    if (unit == null && param != null && param.Length > 0 && param[0] is string) lock (units) unit = units.Find(u => string.Equals(u.SyncFoldInfo.LocalFoldPath, (string)param[0], System.StringComparison.OrdinalIgnoreCase));
                    if (unit != null) new Dialog.SyncHistoryDlg(unit.SyncFoldInfo.CloudFoldId, true).ShowOnScreenCenter(Program.UI.MainForm);
                    break;
                case ActionConstant.ACTION_CREATE_SINGLE_SYNC_BY_SERVICE:
                case ActionConstant.ACTION_CREATE_GROUP_SYNC_BY_SERVICE:
                case ActionConstant.ACTION_CREATE_DEPARTMENT_SHARE_BY_SERVICE:
                    string path = param != null && param.Length > 0 ? param[0] as string : null;
                    if (!string.IsNullOrEmpty(path) && !Util.WindowExists("创建新同步"))
                        new CreateSyncDialog(path, actionType == ActionConstant.ACTION_CREATE_SINGLE_SYNC_BY_SERVICE ? 2 : actionType == ActionConstant.ACTION_CREATE_GROUP_SYNC_BY_SERVICE ? 3 : 4).ShowOnScreenCenter(Program.UI.MainForm);
                    break;
            }
        }
    }
}
