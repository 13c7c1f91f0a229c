/*
 * Keeps one sync folder's in-memory tree of FileObject nodes, rooted at RootFile, in step with the
 * local disk and the cloud. It also runs the upload, download, rename, move and delete operations
 * that the SyncThread's command processors call. SyncScanFold is the full reconcile: it lists a
 * cloud folder and rebuilds that node's children from the listing, uploads local files through
 * SyncFile_Up, recurses into subfolders, then downloads what exists only in the cloud. Listing,
 * folder creation, upload and download choose a backup or a share endpoint by IsBackup, while
 * rename and delete always use the share endpoints. Share requests read ShareId and OtherType from
 * CloudRootFileInfo, and status goes out through Report to Program.IMFormCallback.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using MobileCloud.Com;
using MobileCloud.SyncFile;
using MobileCloud.SyncFile.Exe;
using Newtonsoft.Json.Linq;

namespace MobileCloud
{
    /// <summary>
    /// One synchronised folder: its cloud folder (a share, or the backup root), the local folder, and the
    /// SyncThread whose queues the watchers fill. The file operations the command processors call are here.
    /// </summary>
    public class SyncFoldUnit
    {
        /// <summary>
        /// These values mirror FileLocationType and are passed to AddChild: 0 means cloud only, 1
        /// local only, 2 both.
        /// </summary>
        public const int LOCATION_CLOUD = (int)Model.Enumeration.FileLocationType.REMOTE;
        public const int LOCATION_LOCAL = (int)Model.Enumeration.FileLocationType.LOCAL;
        public const int LOCATION_ALL = (int)Model.Enumeration.FileLocationType.REMOTE_AND_LOCAL;
        /// <summary>
        /// The value 4 lies outside FileLocationType, whose values run from 0 to 3.
        /// </summary>
        public const int LOCATION_SHARE = 4;

        private readonly UserInfo userInfo;
        private readonly FileViewModel fileViewModel;
        /// <summary>
        /// Set by the first StartSync that finds the root folder, so the watch path is set and the
        /// thread started only once; later calls only clear the pause flags and queue the root.
        /// </summary>
        private bool started;

        public SyncFoldInfo SyncFoldInfo { get; set; }
        internal SyncThread SyncThread { get; private set; }
        public FileObject RootFile { get; private set; }
        public NorsarelFileInfo CloudRootFileInfo { get; set; }
        /// <summary>
        /// SyncType 0 is a share sync. Any other value is a backup, and 1 marks a manual backup.
        /// </summary>
        public bool IsBackup { get { return SyncFoldInfo.SyncType != 0; } }
        public bool IsManualBackup { get { return SyncFoldInfo.SyncType == 1; } }
        public bool IsBackupRecovery { get; set; }
        public bool IsAkeyFlag { get; set; }
        /// <summary>
        /// Stays true until the first idle notification in NotifySyncStatusChange.
        /// </summary>
        public bool IsFirstSync { get; set; } = true;
        public bool IsSyncPaused { get; private set; }
        public bool IsSyncPausing { get; private set; }
        public bool IsSynchronizing { get; private set; }
        public bool SyncComplete { get; private set; }
        /// <summary>
        /// Holds the last failure message: either the missing-root message set by StartSync or the
        /// server's msg from a refused upload.
        /// </summary>
        public string FailedReasion { get; private set; } = "";
        public bool DeletePermission { get; set; } = true;
        public bool DownloadPermission { get; set; } = true;
        /// <summary>
        /// MD5 hashes of files whose upload the server refused; code in this class only ever adds
        /// to this set.
        /// </summary>
        public HashSet<string> BackUpFailureHash { get; } = new HashSet<string>();

        public SyncFoldUnit(SyncFoldInfo info, UserInfo userInfo, FileViewModel fileViewModel)
        {
            SyncFoldInfo = info;
            // A missing display name falls back to the last path segment, so C:\Data\Docs gives
            // Docs.
            if (info.LocalFoldName == null) info.LocalFoldName = Path.GetFileName(info.LocalFoldPath);
            this.userInfo = userInfo;
            this.fileViewModel = fileViewModel;
            // The root node takes the cloud folder id and is marked present on both sides. Its
            // LocalPath is read from LocalRoot once, here.
            RootFile = new FileObject { Id = info.CloudFoldId, FileName = info.LocalFoldName, LocalPath = LocalRoot, FileType = FileObject.FILE_TYPE_FOLD, FileLocationType = LOCATION_ALL };
            SyncThread = new SyncThread(this);
        }

        /// <summary>
        /// While RunningLockStatus is set, the lock path replaces the local folder in every root
        /// comparison, scan and watch path.
        /// </summary>
        private string LocalRoot { get { return SyncFoldInfo.RunningLockStatus ? SyncFoldInfo.LockLocalPath : SyncFoldInfo.LocalFoldPath; } }
        /// <summary>
        /// This is appended after other query parameters. Where it follows '?' directly, callers
        /// use Substring(1) to drop its first character.
        /// </summary>
        private string Ids() { return Util.GetUserMustIds(userInfo); }

        public string GetSyncId() { return SyncFoldInfo.CloudFoldId; }
        public bool IsRunning() { return SyncThread.IsRunning; }
        /// <summary>
        /// True only when the path resolves to a node in the tree, with the root matched by path.
        /// </summary>
        public bool HasFileInfo(string path) { return SearchFileObject(path) != null; }
        public bool CheckRootPathValid() { return Directory.Exists(LocalRoot); }

        /// <summary>Starts watching the local folder and queues a full scan of it.</summary>
        public void StartSync()
        {
            // Returns before touching the pause flags, so a unit with a missing root stays in
            // whatever pause state it had.
            if (!CheckRootPathValid()) { FailedReasion = "本地同步目录不存在"; return; }
            IsSyncPaused = false;
            SyncThread.IsPaused = false;
            if (!started)
            {
                started = true;
                SyncThread.SetWatchPath(LocalRoot);
                SyncThread.StartSync();
            }
            // Runs on every call, not only the first, so resuming through StartSync also rescans
            // from the root.
            SyncThread.AddFailedComman(LocalRoot, LocalRoot, false);
        }

        public void StartRealtimeSync(bool scan = false)
        {
            // A first call, or scan set to true, goes through StartSync and rescans. Otherwise
            // only the two pause flags are cleared.
            if (!started || scan) StartSync();
            else { IsSyncPaused = false; SyncThread.IsPaused = false; }
        }

        public void PauseSync()
        {
            IsSyncPausing = SyncThread.IsRunning;
            IsSyncPaused = true;
            SyncThread.IsPaused = true;
            IsSyncPausing = false;
        }

        public void DeleteSync()
        {
            SyncThread.DeleteSync();
            // The table name is 's', then the cloud folder id, then the tail from index 26 of the
            // user id's hash. This keeps it distinct per folder and per user.
            SqlDeleteTable("s" + SyncFoldInfo.CloudFoldId + Util.GetMd5Hash(userInfo.UserId).Substring(26));
        }

        /// <summary>The thread's "sync now" request: one full scan of the folder.</summary>
        public void RequestSync2()
        {
            IsAkeyFlag = false;
            SyncScanFold(LocalRoot);
        }

        /// <summary>Reports busy, idle and paused to 001: 0 redraws the status bar and overlay, then 10 names the folder at work and 15 shows its balloon.</summary>
        public void NotifySyncStatusChange(bool idle)
        {
            // Busy counts only while not paused. A paused unit that is still working therefore
            // reports neither busy nor a balloon, and only code 0 goes out.
            IsSynchronizing = !idle && !IsSyncPaused;
            SyncComplete = idle;
            if (idle) IsFirstSync = false;
            Report(0);
            if (IsSynchronizing || idle) Report(idle ? 15 : 10, SyncFoldInfo.LocalFoldName);
        }

        /// <summary>After each command: 3 redraws the overlay of the folder's files.</summary>
        public void NotifyFileChange() { Report(3, LocalRoot); }

        /// <summary>A change pushed by the server for a folder of this unit: queued as a downstream command, with 14's balloon.</summary>
        public bool PushServerChange(string actionType, string parentId, object[] param)
        {
            // A push for a parent folder outside this tree returns false and queues nothing,
            // leaving other handling to the caller.
            if (SearchFoldObject(parentId) == null) return false;
            SyncThread.FsListener.PushToDownPreamble(actionType, parentId, param);
            Report(14, SyncFoldInfo.LocalFoldName);
            return true;
        }

        private static void Report(int code, params object[] param)
        {
            // Nothing is reported when no callback is registered.
            if (Program.IMFormCallback != null) Program.IMFormCallback.ActionCallback(code, param);
        }

        public void ResetOutSyncPath() { }
        /// <summary>
        /// IsBackupRecovery is true only for this one scan. That lets a backup unit download
        /// cloud-only items, and the flag is also passed to AddChild.
        /// </summary>
        public void RecoverBackupData() { IsBackupRecovery = true; SyncScanFold(LocalRoot); IsBackupRecovery = false; }

        // ---- cloud side ----

        private List<FileObject> ListCloud(FileObject fold)
        {
            List<FileObject> list = new List<FileObject>();
            string reply;
            // Backup listing puts every parameter in the URL. Share listing passes its folder,
            // share and permission parameters as the second argument instead.
            if (IsBackup)
                reply = WebToolkit.GetWebRequest(Program.UI.BasicUrl + "/backup/userfilelist?ownerId=" + userInfo.UserId + "&ownerType=9&parentId=" + fold.Id
                    + "&path=system:root:normal&start=-1&limit=-1&order=fileName&asc=asc" + Ids(), null);
            else
                reply = WebToolkit.GetWebRequest(Program.UI.BasicUrl + "/fileShare/getEnterFileShare?" + Ids().Substring(1),
                    "&otherType=" + OtherType + "&parentId=" + fold.Id + "&start=0&limit=0&order=fileName&asc=ASC&setPermissionStatus=0&shareId=" + ShareId + "&syncType=1" + GetPermissionOfShare(CloudRootFileInfo));
            JObject o;
            // Returns null on an unparsable reply, on success false or on data that is not an
            // array. An empty folder gives an empty list, so callers can tell the two apart.
            try { o = JObject.Parse(reply); } catch (Exception) { return null; }
            if (!Util.objToBool(o["success"]) || !(o["data"] is JArray)) return null;
            foreach (JToken t in (JArray)o["data"])
            {
                FileObject child = new FileObject();
                if (IsBackup) parseFileObject(child, (JObject)t); else parseShareFileObject(child, (JObject)t);
                child.ParentId = fold.Id;
                // A child's local path is the parent's path plus its cloud name, so a.txt under
                // C:\Docs maps to C:\Docs\a.txt.
                child.LocalPath = Path.Combine(fold.LocalPath, child.FileName);
                list.Add(child);
            }
            return list;
        }

        /// <summary>
        /// Both fall back, to 0 and to an empty string, when CloudRootFileInfo is unset.
        /// </summary>
        private int OtherType { get { return CloudRootFileInfo == null ? 0 : CloudRootFileInfo.GetIntValueOfJson("otherType"); } }
        private string ShareId { get { return CloudRootFileInfo == null ? "" : CloudRootFileInfo.GetStringValueOfJson("shareId"); } }

        private string CreateCloudFold(FileObject parent, string name)
        {
            string url = Program.UI.BasicUrl + (IsBackup ? "/backup/create?ownerId=" + userInfo.UserId + "&ownerType=9&fileName=" + Util.UrlEncodeUTF8(name) + "&type=0&parentId=" + parent.Id + "&path=system:root:normal" + Ids()
                : "/fileShare/create?" + Ids().Substring(1) + "&fileName=" + Util.UrlEncodeUTF8(name));
            string reply = IsBackup ? WebToolkit.GetWebRequest(url, null)
                : WebToolkit.GetWebRequest(url, "&siteId=&shareId=" + ShareId + "&ownerId=" + userInfo.UserId + "&ownerType=0&type=0&parentId=" + parent.Id + "&path=");
            // The new id is data.id when data is an object, else data itself. Null is returned on
            // success false or on bad JSON.
            try { JObject o = JObject.Parse(reply); return Util.objToBool(o["success"]) ? Util.objToString(o["data"] is JObject ? o["data"]["id"] : o["data"]) : null; }
            catch (Exception) { return null; }
        }

        // ---- the processors' operations ----

        /// <summary>Brings a local folder and its cloud copy together: uploads what the cloud lacks or holds older, downloads the rest.</summary>
        public SyncResult SyncScanFold(string path)
        {
            // The root is matched by path case-insensitively; any other folder must already be in
            // the tree.
            FileObject fold = string.Equals(path, LocalRoot, StringComparison.OrdinalIgnoreCase) ? RootFile : SearchFileObject(path);
            if (!Directory.Exists(path)) return SyncResult.Failed;
            // A folder unknown to the tree gets a new cloud folder under its parent's id. This
            // needs the parent already tracked, so nested folders can only be added top down.
            if (fold == null)
            {
                FileObject parent = SearchFoldObjectByPath(Path.GetDirectoryName(path));
                string id = parent == null ? null : CreateCloudFold(parent, Path.GetFileName(path));
                if (id == null) return SyncResult.Failed;
                fold = new FileObject { Id = id, ParentId = parent.Id, FileName = Path.GetFileName(path), FileType = FileObject.FILE_TYPE_FOLD, LocalPath = path };
                parent.AddChild(fold, LOCATION_ALL);
            }
            List<FileObject> cloud = ListCloud(fold);
            if (cloud == null) return SyncResult.Failed;
            // Children are replaced wholesale by the fresh listing, marked cloud-only. Local files
            // are then matched against these nodes by path in SyncFile_Up.
            fold.ClearChildren();
            foreach (FileObject c in cloud) fold.AddChild(c, LOCATION_CLOUD, IsBackup, IsBackupRecovery);
            SyncResult result = SyncResult.Success;
            // Hidden entries are skipped. One failure sets the result to Failed, but the loops
            // still go on through the remaining files and folders.
            foreach (string f in Directory.GetFiles(path))
                if (!Util.isHidden(f) && SyncFile_Up(f) != SyncResult.Success) result = SyncResult.Failed;
            foreach (string d in Directory.GetDirectories(path))
                if (!Util.isHidden(d) && SyncScanFold(d) != SyncResult.Success) result = SyncResult.Failed;
            // Backups only upload unless a recovery is running; shares also fetch files and
            // folders that exist only in the cloud.
            if (!IsBackup || IsBackupRecovery)
                foreach (FileObject c in cloud)
                {
                    if (c.IsFile() && !File.Exists(c.LocalPath) && SyncFile_Down(fold.Id, c.Id) != SyncResult.Success) result = SyncResult.Failed;
                    // A cloud-only folder is created locally and then scanned, which downloads its
                    // contents; that scan's result is not checked.
                    if (c.IsFold() && !Directory.Exists(c.LocalPath)) { Directory.CreateDirectory(c.LocalPath); SyncScanFold(c.LocalPath); }
                }
            return result;
        }

        public SyncResult SyncFile_Up(string path)
        {
            // Checks run in order: missing, then hidden, then open elsewhere. Each returns its own
            // SyncResult before any hashing or request.
            if (!File.Exists(path)) return SyncResult.FileNotExists;
            if (Util.isHidden(path)) return SyncResult.FileHidden;
            if (Util.FileIsOpened(path)) return SyncResult.FileOccupied;
            FileObject parent = SearchFoldObjectByPath(Path.GetDirectoryName(path));
            if (parent == null) return SyncResult.Failed;
            string md5 = Util.GetMD5HashFromFile(path);
            // An unchanged file is found by comparing its MD5 with the node's hash. A file whose
            // cloud hash equals its local MD5 therefore uploads nothing and returns Success.
            FileObject known = parent.FindChildByPath(path);
            if (known != null && known.Hash == md5) return SyncResult.Success;
            string name = Util.UrlEncodeUTF8(Path.GetFileName(path));
            // Both URLs end with a token built from the machine id followed by the file's MD5.
            string url = IsBackup
                ? Program.UI.BasicUrl + "/personalcontrol/uploadByBreakPos?ownerId=" + userInfo.UserId + "&ownerType=9&parentId=" + parent.Id + "&path=system:root:normal&fileName=" + name
                  + "&size=" + new FileInfo(path).Length + "&breakpos=0&hash=" + md5 + "&needReplace=true&needCreateVersion=true" + Ids() + "&token=" + Program.MainController.MachineId + md5
                : Program.UI.BasicUrl + "/fileShare/upload?ownerId=" + userInfo.UserId + "&ownerType=0&parentId=" + parent.Id + "&path=system:root:normal&fileName=" + name
                  + "&size=" + new FileInfo(path).Length + "&hash=" + md5 + "&needReplace=true&needCreateVersion=true&shareId=" + ShareId + Ids() + "&token=" + Program.MainController.MachineId + md5;
            try
            {
                JObject o = JObject.Parse(FileSyncUtil.UploadData(url, path, ""));
                // A refused upload records the MD5 in BackUpFailureHash and the server's msg in
                // FailedReasion.
                if (!Util.objToBool(o["success"])) { BackUpFailureHash.Add(md5); FailedReasion = Util.objToString(o["msg"]); return SyncResult.Failed; }
                FileObject child = known ?? new FileObject { FileName = Path.GetFileName(path), FileType = FileObject.FILE_TYPE_FILE, LocalPath = path, ParentId = parent.Id };
                // data.id replaces the id when data is an object; otherwise the node keeps its id,
                // which is null for a new node.
                child.Id = Util.objToString(o["data"] is JObject ? o["data"]["id"] : child.Id);
                child.Hash = md5;
                // Known nodes are updated in place; only new ones are added, marked present on
                // both sides.
                if (known == null) parent.AddChild(child, LOCATION_ALL);
                return SyncResult.Success;
            }
            catch (Exception) { return SyncResult.Failed; }
        }

        public SyncResult SyncFile_Down(string parentId, string fileId)
        {
            FileObject file = SearchFileObject(parentId, fileId);
            if (file == null) return SyncResult.FileNotExists;
            // Permission is checked before the folder case, so a unit without DownloadPermission
            // neither creates nor scans folders here.
            if (!DownloadPermission) return SyncResult.NoPermission;
            if (file.IsFold()) { Directory.CreateDirectory(file.LocalPath); return SyncScanFold(file.LocalPath); }
            // The push of this folder's own upload: the local file already holds what the cloud does.
            if (File.Exists(file.LocalPath) && Util.GetMD5HashFromFile(file.LocalPath) == file.Hash) return SyncResult.Success;
            try
            {
                // The parent directory is created first because the file may sit in a cloud folder
                // not yet on disk.
                Directory.CreateDirectory(Path.GetDirectoryName(file.LocalPath));
                using (WebClient client = new WebClient())
                    client.DownloadFile(Program.UI.BasicUrl + (IsBackup ? "/personalcontrol/download?ownerId=" + userInfo.UserId + "&ownerType=9&fileId=" + fileId + Ids()
                        : "/fileShare/download?fileId=" + fileId + "&shareId=" + ShareId + Ids()), file.LocalPath);
                // The hash is recomputed from the downloaded bytes, so a later SyncFile_Up of this
                // path finds a match and uploads nothing.
                file.Hash = Util.GetMD5HashFromFile(file.LocalPath);
                return SyncResult.Success;
            }
            catch (Exception) { return SyncResult.Failed; }
        }

        public bool SyncRenameFile(string oldPath, string newPath)
        {
            // Untracked paths return false without any request. The node is renamed only after the
            // server reports success.
            FileObject f = SearchFileObject(oldPath);
            if (f == null) return false;
            string r = WebToolkit.GetWebRequest(Program.UI.BasicUrl + "/fileShare/rename?ownerId=" + userInfo.UserId + "&ownerType=0&fileId=" + f.Id + "&newName="
                + Util.UrlEncodeUTF8(Path.GetFileName(newPath)) + "&shareId=" + ShareId + "&syncType=1" + Ids(), null);
            try { if (!Util.objToBool(JObject.Parse(r)["success"])) return false; } catch (Exception) { return false; }
            f.FileName = Path.GetFileName(newPath);
            f.LocalPath = newPath;
            return true;
        }

        public bool SyncDelectFile(string path)
        {
            FileObject f = SearchFileObject(path);
            // An untracked path counts as already deleted and returns true without a request.
            if (f == null) return true;
            if (!DeletePermission) return false;
            string r = WebToolkit.GetWebRequest(Program.UI.BasicUrl + "/fileShare/delete?ownerId=" + userInfo.UserId + "&shareId=" + ShareId + "&syncType=1&ownerType=0" + Ids(), "&fileId=" + f.Id);
            try { if (!Util.objToBool(JObject.Parse(r)["success"])) return false; } catch (Exception) { return false; }
            // The node leaves the tree only after the server confirms.
            if (f.Parent != null) f.Parent.RemoveChild(f);
            return true;
        }

        public SyncResult RenameLocalFile(string parentId, string fileId, string oldName, string newName)
        {
            FileObject f = SearchFileObject(parentId, fileId);
            if (f == null) return SyncResult.FileNotExists;
            // Source and target are built from the node's directory with the given names, so
            // oldName, not the node's current name, decides what moves.
            string source = Path.Combine(Path.GetDirectoryName(f.LocalPath), oldName), target = Path.Combine(Path.GetDirectoryName(f.LocalPath), newName);
            // If neither a file nor a folder exists at the source, nothing moves but the node is
            // still renamed below.
            try { if (File.Exists(source)) File.Move(source, target); else if (Directory.Exists(source)) Directory.Move(source, target); }
            catch (Exception) { return SyncResult.Failed; }
            f.FileName = newName; f.LocalPath = target;
            return SyncResult.Success;
        }

        public SyncResult MoveLocalFile(string parentId, string fileId, string targetParentId)
        {
            FileObject f = SearchFileObject(parentId, fileId), target = SearchFoldObject(targetParentId);
            if (f == null || target == null) return SyncResult.FileNotExists;
            string dest = Path.Combine(target.LocalPath, f.FileName);
            // The node's own name is kept, so the item lands in the target folder's LocalPath
            // under the same name.
            try { if (File.Exists(f.LocalPath)) File.Move(f.LocalPath, dest); else if (Directory.Exists(f.LocalPath)) Directory.Move(f.LocalPath, dest); }
            catch (Exception) { return SyncResult.Failed; }
            // The node is detached from its old parent before its path and parent id change and it
            // joins the target as present on both sides.
            if (f.Parent != null) f.Parent.RemoveChild(f);
            f.LocalPath = dest; f.ParentId = target.Id;
            target.AddChild(f, LOCATION_ALL);
            return SyncResult.Success;
        }

        public SyncResult DeleteLocalFile(string parentId, string fileId)
        {
            FileObject f = SearchFileObject(parentId, fileId);
            if (f == null) return SyncResult.FileNotExists;
            try { if (File.Exists(f.LocalPath)) File.Delete(f.LocalPath); else if (Directory.Exists(f.LocalPath)) Directory.Delete(f.LocalPath, true); }
            catch (Exception) { return SyncResult.FileOccupied; }
            if (f.Parent != null) f.Parent.RemoveChild(f);
            return SyncResult.Success;
        }

        public FileObject SearchFileObject(string path)
        {
            // The root is matched by path case-insensitively; any other path is searched through
            // the tree.
            if (string.Equals(path, LocalRoot, StringComparison.OrdinalIgnoreCase)) return RootFile;
            return RootFile.FindChildByPath(path);
        }

        public FileObject SearchFileObject(string parentId, string fileId)
        {
            FileObject parent = SearchFoldObject(parentId);
            return parent == null ? null : parent.FindChildById(fileId);
        }

        public FileObject SearchFoldObject(string parentId)
        {
            // RootFile's id is checked first. Other ids are searched among folder nodes only, so a
            // file id returns whatever FindFoldChildById gives for it.
            return parentId == RootFile.Id ? RootFile : RootFile.FindFoldChildById(parentId);
        }

        private FileObject SearchFoldObjectByPath(string dir)
        {
            FileObject f = SearchFileObject(dir);
            // A path that resolves to a file yields null, so callers treat it as having no parent
            // folder.
            return f != null && f.IsFold() ? f : null;
        }

        public void UpdateFileObjInfo(string parentId, string fileId)
        {
            FileObject parent = SearchFoldObject(parentId);
            if (parent == null) return;
            List<FileObject> cloud = ListCloud(parent);
            if (cloud == null) return;
            // The node is replaced by the fresh listing entry, marked cloud-only. A file missing
            // from the listing leaves the tree unchanged.
            FileObject fresh = cloud.Find(c => c.Id == fileId), old = parent.FindChildById(fileId);
            if (fresh == null) return;
            if (old != null) parent.RemoveChild(old);
            parent.AddChild(fresh, LOCATION_CLOUD);
        }

        // ---- statics ----

        public static void parseFileObject(FileObject f, JObject o)
        {
            f.Id = Util.objToString(o["id"]);
            f.ParentId = Util.objToString(o["parentId"]);
            f.OwnerId = Util.objToString(o["ownerId"]);
            f.OwnerType = Util.objToString(o["ownerType"]);
            // A fileType of 0 means a folder; every other value means a file.
            f.FileType = Util.ObjToInt32(o["fileType"]) == 0 ? FileObject.FILE_TYPE_FOLD : FileObject.FILE_TYPE_FILE;
            f.FileName = Util.objToString(o["fileName"]);
            f.FileSize = Util.ObjToInt64(o["size"]);
            f.Hash = Util.objToString(o["hash"]);
            f.Mtime = Util.objToString(o["mtime"]);
        }

        public static void parseShareFileObject(FileObject f, JObject o)
        {
            // Share entries keep id, type and name at top level and the rest in fileObjectView. A
            // missing view becomes an empty object, so those lookups give null instead of
            // throwing.
            JObject view = o["fileObjectView"] as JObject ?? new JObject();
            f.Id = Util.objToString(o["fileId"]);
            f.ParentId = Util.objToString(view["parentId"]);
            f.OwnerId = Util.objToString(view["ownerId"]);
            f.OwnerType = Util.objToString(view["ownerType"]);
            f.FileType = Util.ObjToInt32(o["fileType"]) == 0 ? FileObject.FILE_TYPE_FOLD : FileObject.FILE_TYPE_FILE;
            f.FileName = Util.objToString(o["fileName"]);
            f.FileSize = Util.ObjToInt64(view["size"]);
            f.Hash = Util.objToString(view["hash"]);
            f.Mtime = Util.objToString(view["mtime"]);
            // The raw share entry is kept so later requests can read share fields from it.
            f.CloudFileInfo = new NorsarelFileInfo { Id = f.Id, FileName = f.FileName, ObjData = o };
        }

        /// <summary>Permission part of the share-folder request: the parent's permission views and own permission.</summary>
        public static string GetPermissionOfShare(NorsarelFileInfo info)
        {
            // Gives an empty string when info is null. The permission views are URL-encoded, while
            // the own permission is appended as is.
            if (info == null) return "";
            return "&parentPermission=" + Util.UrlEncodeUTF8(info.GetStringValueOfJson("fileSharePermissionViews")) + "&permission=" + info.GetStringValueOfJson("otherPermisson");
        }

        public static string GetSyncFilePath(FileObject f) { return f.LocalPath; }

        public static List<OutSyncPathObj> SyncPathSearchObject(string syncId) { return SyncOutPathDAO.SearchOutSyncPathObj(syncId); }

        /// <summary>Drops the per-sync table of a sync folder from the local database.</summary>
        public static void SqlDeleteTable(string tableName)
        {
            try
            {
                using (System.Data.SQLite.SQLiteConnection c = new System.Data.SQLite.SQLiteConnection(new SQLiteHelper().ConnectionString))
                {
                    c.Open();
                    using (System.Data.SQLite.SQLiteCommand cmd = c.CreateCommand())
                    {
                        // Double quotes are stripped from the name before it is quoted, and IF
                        // EXISTS lets a repeat call for an already dropped table succeed.
                        cmd.CommandText = "DROP TABLE IF EXISTS \"" + tableName.Replace("\"", "") + "\"";
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception) { }
        }
    }
}
