// Route table of the web-service stand-in: path under the web context -> handler.
//
// Paths chosen for constants the clients name but the repo does not hold (ImClient.util.WebToolkit);
// the 001 code uses exactly these:
//   LOGIN_URL                = /userManage/login
//   CUSTOM_UI_IMAGE          = /sysManage/getCustomImage
//   USER_TREE_URL            = /userManage/userTree          (the path 002 Com/UserTreeview calls with the same parameters)
//   DISCUSSION_LIST_URL      = /talk/getMyDisGroups         (the path 002 Com/UserTreeview calls)
//   IMAGE_HEAD               = /userManage/getImageByUserId (the path 002 Com/UserInfoControl calls)
//   NOTICE_COUNT             = /userManage/systemMsgCount   (data {count}; the list is 002's /userManage/systemMsg)
//   ADD_MESSAGE              = /talk/addMessage
//   UPDATE_MESSAGE           = /talk/updateMessage
//   MESSAGE_HISTORY          = /talk/getMessageHistory
//   MESSAGE_PAGED_HISTORY    = /talk/getPagedMessageHistory
//   SEARCH_GROUP             = /talk/searchDisGroups
//   GET_GROUPINFO            = /talk/getDisGroupInfo
//   CREATE_DISCUSSION        = /talk/createDisGroup
//   MODIFY_DISCUSSION        = /talk/modifyDisGroup
//   EXIT_DISGROUP            = /talk/exitDisGroup
//   DISMISS_DISGROUP         = /talk/dismissDisGroup
//   SITE_DISCUSSION_LIST_URL = /talk/getSiteDisGroups        (only dead code calls it; not served)
//   ONLINE_CHECK             = /userManage/onlineCheck       (only dead code calls it; not served)
//   (no constant; FrmGroupChat's missing member-list request, code 3) = /talk/getDisGroupMembers?discussGroupId=
//   REGISTER                 = /cloud/public.html?path=cloud/vm_register (a browser page, like forgot-password; not served)
// Paths that the new code of 002 (written where the first commit lacks the class) calls, served as named:
//   /fileShare/download?fileId&shareId (SyncFoldUnit), /syncFileInfo/getSyncHistory?fileId|userId (SyncHistoryDlg),
//   /FFTShare/sendFileInfo?fileId&userIds&content (SendInfoDialog), /company/addBannerUsers, /company/getComments,
//   /company/addComment, /company/auditApply?applyId&status&reason, /cooperation/integration?coopId&fileId.
// Share, FFT, link, label, safe-box, backup, version, notice, search, library and cooperation routes are in
// Shares.cs, Transfers.cs, Spaces.cs and Library.cs.
// Organisation tree (IMConstants): top department pid "ROOT" (ROOT_STR; 002 tests the same literal),
// ROOT "current", NODE_USER 4, NODE_ENTERPRISE 5 (no site nodes are served), departments nodeType 1.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace WebServer
{
    static partial class Routes
    {
        public static readonly HashSet<string> Open = new HashSet<string> {
            "/userManage/login", "/sysManage/getSystemName", "/sysManage/getCustomImage", "/userManage/captcha-image", "/update/im/update_c.xml" };

        public static readonly Dictionary<string, Func<Call, object>> Table = new Dictionary<string, Func<Call, object>> {
            { "/userManage/login", Login },
            { "/userManage/firstModifyPassword", FirstModifyPassword },
            { "/sysManage/getSystemName", c => Ok(Setting("systemName", "晨星移动云")) },
            { "/sysManage/getCustomImage", c => Png(430, 330, null) },
            { "/userManage/captcha-image", c => Png(90, 30, new string(Enumerable.Range(0, 4).Select(i => "ABCDEFGHJKMNPQRSTUVWXYZ23456789"[random.Next(31)]).ToArray())) },
            { "/userManage/getImageByUserId", c => Png(64, 64, null) },
            { "/update/im/update_c.xml", c => new Reply { Body = File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "update_c.xml")), Type = "text/xml" } },
            { "/userManage/modifypassword", c => { if (!Db.PasswordMatches(c.User, c["oldPassword"])) return Fail("原密码错误"); Db.State.pwdMd5[c.User.userId] = c["password"].ToLowerInvariant(); Db.Save(); return Ok(null); } },
            { "/userManage/userListOfDepartment", c => Ok(new JArray(Db.Seed.users.Where(u => u.departmentId == c.User.departmentId && !(c["isRemoveOwn"] == "true" && u == c.User))
                .Select(u => new JObject { { "userId", u.userId }, { "name", u.name } }))) },
            { "/sysManage/getSysConfig", SysConfig },
            { "/userManage/userTree", UserTree },
            { "/userManage/departmentTree", UserTree },
            { "/talk/getMyDisGroups", c => Ok(new JArray(Db.State.groups.Where(g => g.ownerId == c.User.userId || g.members.Contains(c.User.userId)).Select(GroupJson))) },
            { "/userManage/systemMsgCount", c => Ok(new JObject { { "count", Letters(c).Count(l => !l.read) } }) },
            { "/userManage/systemMsg", c => Ok(new JObject { { "list", JArray.FromObject(Letters(c).OrderByDescending(l => l.createTime)) } }) },
            { "/userManage/readAllSystemMsg", c => { foreach (var l in Letters(c).Where(l => c["msgIds"] == "" || Split(c["msgIds"]).Contains(l.id))) l.read = true; Db.Save(); return Ok(null); } },
            { "/userManage/clearAllSystemMsg", c => { Db.State.letters.RemoveAll(l => l.userId == c.User.userId && (c["msgIds"] == "" || Split(c["msgIds"]).Contains(l.id))); Db.Save(); return Ok(null); } },
            { "/personalcontrol/userfilelist", FileList },
            { "/personalcontrol/getFileInfo", c => { var f = Db.FileById(c["fileId"]); return f == null ? Fail("文件不存在") : Ok(FileJson(f)); } },
            { "/personalcontrol/getUserFileSize", c => Ok(new JObject { { "useSize", Unit(Db.UsedSize(c.User.userId)) }, { "totalSize", Unit(Quota) } }) },
            { "/personalcontrol/create", Create },
            { "/personalcontrol/userFoldList", c => Ok(new JArray(((JArray)((JObject)FileList(c))["data"]).Where(f => (int)f["fileType"] == 0))) },
            { "/personalcontrol/getAllParent", c => { var chain = new JArray(); for (var f = Db.FileById(Db.FileById(c["fileId"])?.parentId ?? ""); f != null; f = Db.FileById(f.parentId)) chain.Add(FileJson(f)); return Ok(chain); } },
            { "/personalcontrol/rename", Rename },
            { "/personalcontrol/deleteToRecyle", c => Own(c, c["fileId"], f => { f.deleteTime = Store.Now(); f.delOperatorId = c.User.userId; }) },
            { "/personalcontrol/getRecycleFiles", RecycleList },
            { "/personalcontrol/restoreFromRecycle", c => Own(c, c["fileId"], f => { f.deleteTime = null; if (Db.FileById(f.parentId) == null) f.parentId = ""; }) },
            { "/personalcontrol/deleteRecyleFile", c => Own(c, c["fileId"], Purge) },
            { "/personalcontrol/move", Move },
            { "/personalcontrol/copy", Copy },
            { "/personalcontrol/checkHashCode", CheckHashCode },
            { "/personalcontrol/getFileBreakPos", c => { var p = PartPath(c); return Ok(File.Exists(p) ? new FileInfo(p).Length : 0); } },
            // Into the space of the named parent (another user's only through a share he may upload to), else the caller's.
            { "/personalcontrol/uploadByBreakPos", c => Db.FileById(c["parentId"]) is FileNode p ? p.ownerId == c.User.userId ? Upload(WithOwner(c, p, "fileId")) : InShare(c, 3, (s, f) => Upload(c))
                : c["ownerId"] != "" && c["ownerId"] != c.User.userId ? Fail("没有操作权限") : Upload(c) },
            { "/personalcontrol/download", Download },
            { "/personalcontrol/brokenPointDownload", Download },
            { "/personalcontrol/fileLock", FileLock },
            { "/personalcontrol/fileUnLock", FileUnLock },
            { "/personalcontrol/getLockFile", GetLockFile },
            { "/syncFileInfo/createSyncFileInfo", CreateSync },
            { "/syncFileInfo/getNewSyncForUserId", c => Ok(JArray.FromObject(Syncs(c, false))) },
            { "/syncFileInfo/updateSyncFileInfo", c => ChangeSyncs(c, c["syncId"], false, x => { x.isLock = c["isLock"]; x.lockPassword = c["lockPassword"]; x.lockLocalPath = c["lockLocalPath"]; }) },
            { "/syncFileInfo/deleteSyncForMachine", c => ChangeSyncs(c, c["syncIds"], true, x => Db.State.syncs.Remove(x)) },
            { "/syncFileInfo/deleteSyncFileInfo", c => ChangeSyncs(c, c["syncIds"], false, x => Db.State.syncs.Remove(x)) },
            { "/talk/addMessage", AddMessage },
            { "/talk/updateMessage", UpdateMessage },
            { "/talk/getMessageHistory", c => Ok(new JArray(History(c).Select(MessageJson))) },
            { "/talk/getPagedMessageHistory", PagedHistory },
            { "/talk/createDisGroup", CreateGroup },
            { "/talk/modifyDisGroup", c => OwnGroup(c, g => g.members = Ids(c).Union(new[] { g.ownerId }).ToList()) },
            { "/talk/renameDiscussName", c => OwnGroup(c, g => g.name = c["name"]) },
            { "/talk/dismissDisGroup", c => OwnGroup(c, g => Db.State.groups.Remove(g)) },
            { "/talk/invitationGroupNumber", c => MemberGroup(c, g => { g.members = g.members.Union(Ids(c)).ToList(); return null; }) },
            { "/talk/exitDisGroup", c => MemberGroup(c, g => { if (g.ownerId == c.User.userId) return "群主不能退出，请解散讨论组"; g.members.Remove(c.User.userId); return null; }) },
            { "/talk/getDisGroupInfo", c => MemberGroup(c, g => null, g => new JObject { { "id", g.id }, { "name", g.name }, { "description", g.description }, { "ownerId", g.ownerId },
                { "ownerName", Db.UserById(g.ownerId).name }, { "num", g.members.Count } }) },
            { "/talk/getDisGroupMembers", c => MemberGroup(c, g => null, g => new JArray(g.members.Select(Db.UserById).Where(u => u != null)
                .Select(u => new JObject { { "memberUserId", u.userId }, { "memberShowName", u.name }, { "sex", u.sex } }))) },
            // 001's ApplyGroupDialog: the application becomes a system message to the owner, who adds the member (modifyDisGroup)
            { "/talk/applyDisGroup", c => { Group g = Db.State.groups.FirstOrDefault(x => x.id == c["discussGroupId"]); if (g == null) return Fail("讨论组不存在");
                Db.State.letters.Add(new Letter { id = Store.NewId(), userId = g.ownerId, type = "0", createTime = Store.Now(), title = "入群申请", content = c.User.name + "申请加入讨论组“" + g.name + "”" });
                Db.Save(); return Ok(null); } },
            { "/talk/searchDisGroups", c => Ok(new JArray(Db.State.groups.Where(g => g.name.Contains(c["groupName"]))
                .Select(g => new JObject { { "groupId", g.id }, { "groupName", g.name }, { "status", g.members.Contains(c.User.userId) ? 0 : 1 } }))) },
        };

        static Routes()
        {
            foreach (var table in new[] { ShareTable, TransferTable, SpaceTable, LibraryTable })
                foreach (var route in table) Table.Add(route.Key, route.Value);
            // 001's group chat asks this site's /otherSiteFileShare/getFileBreakPos, and its upload task posts to the
            // same path with uploadByBreakPos; there are no other sites, so both are the personal space's calls.
            Table["/otherSiteFileShare/getFileBreakPos"] = Table["/personalcontrol/getFileBreakPos"];
            Table["/otherSiteFileShare/uploadByBreakPos"] = Table["/personalcontrol/uploadByBreakPos"];
        }

        static readonly Random random = new Random();
        static Store Db { get { return Program.Store; } }

        public static JObject Ok(object data, string msg = "") { return new JObject { { "success", true }, { "msg", msg }, { "data", data == null ? null : JToken.FromObject(data) } }; }
        public static JObject Fail(string msg, object data = null) { return new JObject { { "success", false }, { "msg", msg }, { "data", data == null ? null : JToken.FromObject(data) } }; }

        static string Setting(string key, string fallback) { return System.Configuration.ConfigurationManager.AppSettings[key] ?? fallback; }
        static long Quota { get { return long.Parse(Setting("quotaMB", "2048")) << 20; } }

        /// <summary>
        /// Login never checks a captcha here. The captcha-image route draws four random characters
        /// and keeps none of them, so nothing is left to compare against, whereas a login screen
        /// with a captcha normally has its entry checked by the server.
        /// </summary>
        static object Login(Call c)
        {
            User u = Db.Seed.users.FirstOrDefault(x => x.loginName == c["userName"]);
            string password = c["password"].Replace(' ', '+');
            if (u == null || !(Db.PasswordMatches(u, password) || IsRsaBlock(password)))
                return Fail("用户名或密码错误");
            string sessionId = Store.NewId();
            Db.State.sessions[sessionId] = u.userId;
            Db.Save();
            var userInfo = new JObject { { "userId", u.userId }, { "sessionId", sessionId }, { "userName", u.name }, { "userRole", "2" },
                { "userSiteId", "" }, { "first", Db.IsFirstLogin(u) }, { "userjc", u.xmppPassword }, { "loginType", "0" }, { "orgDomain", c["orgDomain"] } };
            return Ok(new JObject { { "serverType", "0" }, { "userInfo", userInfo } });
        }

        /// FrmLogin sends the password RSA-encrypted (PKCS#1 v1.5) with the public key written in the
        /// client; without its private key the stand-in can only see that it is one 1024-bit block.
        static bool IsRsaBlock(string password)
        {
            try { return Convert.FromBase64String(password).Length == 128; }
            catch (FormatException) { return false; }
        }

        static object FirstModifyPassword(Call c)
        {
            if (c["password"] == "") return Fail("密码不能为空");
            Db.State.pwdMd5[c.User.userId] = c["password"].ToLowerInvariant();
            Db.Save();
            return Ok(null);
        }

        static object SysConfig(Call c)
        {
            return Ok(new JObject {
                { "uploadFileLimitSizeFlag", bool.Parse(Setting("uploadFileLimitSizeFlag", "false")) },
                { "uploadFileLimitSize", long.Parse(Setting("uploadFileLimitSize", "0")) },
                { "uploadLimitDocTypeFlag", bool.Parse(Setting("uploadLimitDocTypeFlag", "false")) },
                { "uploadLimitDocType", Setting("uploadLimitDocType", "") } });
        }

        /// Departments and (unless isHasUser=false) users; `id` limits the answer to that node's children.
        static object UserTree(Call c)
        {
            var nodes = new JArray();
            foreach (var d in Db.Seed.departments)
                nodes.Add(new JObject { { "id", d.id }, { "name", d.name }, { "pid", string.IsNullOrEmpty(d.parentId) ? "ROOT" : d.parentId }, { "nodeType", 1 } });
            if (c["isHasUser"] != "false")
                foreach (var u in Db.Seed.users.Where(u => !(c["isRemoveOwn"] == "true" && u.userId == c.User.userId)))
                    nodes.Add(new JObject { { "id", u.userId }, { "name", u.name }, { "pid", u.departmentId }, { "nodeType", 4 }, { "loginName", u.loginName }, { "sex", u.sex } });
            return Ok(c["id"] == "" ? nodes : new JArray(nodes.Where(n => (string)n["pid"] == c["id"])));
        }

        static JObject GroupJson(Group g)
        {
            return new JObject { { "id", g.id }, { "name", g.name }, { "type", 0 }, { "description", g.description }, { "ownerId", g.ownerId } };
        }

        static JObject FileJson(FileNode f)
        {
            return new JObject { { "id", f.id }, { "parentId", f.parentId }, { "ownerType", f.ownerType }, { "ownerId", f.ownerId },
                { "fileType", f.fileType }, { "fileName", f.fileName }, { "norsarelFileName", f.fileName }, { "size", f.size }, { "hash", f.hash },
                { "ctime", f.ctime }, { "mtime", f.mtime }, { "labelName", (string)Row("labels", f.labelId ?? "")?["labelName"] ?? "" }, { "labelId", f.labelId ?? "" }, { "hasUpload", false } };
        }

        static object FileList(Call c) { return Ok(new JArray(Sort(Db.Children(c.Owner, c.Space, c["parentId"]), c).Select(FileJson))); }

        static bool Desc(Call c) { return c["asc"].Equals("desc", StringComparison.OrdinalIgnoreCase); }

        /// Folders first, then by the call's `order` (fileName, size, ctime, mtime) and `asc`.
        static IEnumerable<FileNode> Sort(IEnumerable<FileNode> files, Call c)
        {
            string order = c["order"].ToLowerInvariant();
            Func<FileNode, object> key = order == "size" ? f => (object)f.size : order == "ctime" ? f => f.ctime : order == "mtime" ? f => f.mtime : (Func<FileNode, object>)(f => f.fileName);
            var folders = files.OrderBy(f => f.fileType);
            return Desc(c) ? folders.ThenByDescending(key) : folders.ThenBy(key);
        }

        /// Rows by the call's `order` key (else `fallback`) and `asc`.
        static IEnumerable<JObject> Sort(IEnumerable<JObject> rows, Call c, string fallback)
        {
            string order = c["order"] != "" ? c["order"] : fallback;
            Func<JObject, string> key = r => (string)(r[order] ?? r[fallback]) ?? "";
            return Desc(c) ? rows.OrderByDescending(key) : rows.OrderBy(key);
        }

        static string[] Split(string ids) { return ids.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries); }
        static JObject Row(string table, string id) { return Db.Rows(table).FirstOrDefault(r => (string)r["id"] == id); }

        static FileNode NewNode(Call c, string name, int fileType)
        {
            name = BaseName(name);
            var f = new FileNode { id = Store.NewId(), parentId = c["parentId"], ownerId = c.Owner, ownerType = c.Space,
                fileName = name, fileType = fileType, ctime = Store.Now(), mtime = Store.Now(), creatorId = c.User.userId };
            Db.State.files.Add(f);
            return f;
        }

        /// A name without the local folders some clients send with it.
        static string BaseName(string name) { return name.Substring(name.LastIndexOfAny(new[] { '/', '\\' }) + 1); }

        static FileNode Sibling(Call c, string name, int fileType)
        {
            name = BaseName(name);
            return Db.Children(c.Owner, c.Space, c["parentId"]).FirstOrDefault(f => f.fileName == name && f.fileType == fileType);
        }

        /// New folder (type 0) or new empty document in parentId; body `&ownerId&ownerType&type&parentId&path`.
        static object Create(Call c) { return Create(c, c["type"] == "0" ? 0 : 1); }

        /// createAssignTypeFile: `type` names the document kind, the result is always a file.
        static object CreateFile(Call c) { return Create(c, 1); }

        static object Create(Call c, int fileType)
        {
            if (c["fileName"] == "") return Fail("名称不能为空");
            if (Sibling(c, c["fileName"], fileType) != null) return Fail("该名称已存在");
            if (c["parentId"] != "" && Db.FileById(c["parentId"]) == null) return Fail("父文件夹不存在");
            var f = NewNode(c, c["fileName"], fileType);
            if (fileType == 1) { File.WriteAllBytes(Db.ContentPath(f), new byte[0]); f.hash = Store.Md5File(Db.ContentPath(f)); }
            Db.Save();
            return Ok(FileJson(f));
        }

        static string OverQuota(Call c, long size, FileNode replaced)
        {
            return Db.UsedSize(c.Owner) - (replaced == null ? 0 : replaced.size) + size > Quota ? "存储空间容量不足，不允许上传" : null;
        }

        /// Instant upload: a file with this hash and size is already stored, so its content is reused.
        static object CheckHashCode(Call c)
        {
            long size = long.Parse(c["size"]);
            FileNode same = Db.State.files.FirstOrDefault(f => f.fileType == 1 && f.size == size && f.hash == c["hash"].ToLowerInvariant() && File.Exists(Db.ContentPath(f)));
            FileNode old = Sibling(c, c["fileName"], 1);
            string refuse = OverQuota(c, size, old) ?? LockedByOther(c, old);
            if (refuse != null) return Fail(refuse);
            if (same == null) return Fail("");
            return Ok(FileJson(Keep(c, old, Db.ContentPath(same), false)));
        }

        static FileNode Keep(Call c, FileNode old, string content, bool move)
        {
            if (old != null && c["needCreateVersion"].ToLowerInvariant() != "false") Snapshot(old);
            FileNode f = old ?? NewNode(c, c["fileName"], 1);
            string target = Db.ContentPath(f);
            if (File.Exists(target)) File.Delete(target);
            if (move) File.Move(content, target); else File.Copy(content, target);
            f.size = new FileInfo(target).Length;
            f.hash = Store.Md5File(target);
            f.mtime = Store.Now();
            Db.Save();
            return f;
        }

        static string PartPath(Call c)
        {
            return Path.Combine(Db.PartsDir, Store.Md5(c.User.userId + "|" + c["parentId"] + "|" + c["fileName"] + "|" + c["token"]) + ".part");
        }

        static string LockedByOther(Call c, FileNode f)
        {
            return f != null && f.lockUserId != null && f.lockUserId != c.User.userId ? "文件已被" + Db.UserById(f.lockUserId).name + "锁定" : null;
        }

        /// Multipart `Filedata` holding the bytes from `breakpos`; an unfinished file answers
        /// success false with data = bytes received so far, the finished one its file object.
        static object Upload(Call c)
        {
            long size = long.Parse(c["size"]), breakPos = long.Parse(c["breakpos"] != "" ? c["breakpos"] : c["startPos"] != "" ? c["startPos"] : "0");
            FileNode old = Sibling(c, c["fileName"], 1);
            if (old != null && c["needReplace"].ToLowerInvariant() != "true") return Fail("文件已存在");
            string refuse = OverQuota(c, size, old) ?? LockedByOther(c, old);
            if (refuse != null) return Fail(refuse, -1);
            if (c.FileData == null) return Fail("没有上传文件", -1);
            string part = PartPath(c);
            long have = File.Exists(part) ? new FileInfo(part).Length : 0;
            if (breakPos != have && breakPos != 0) return Fail("断点位置不符", have);
            using (var fs = new FileStream(part, breakPos == 0 ? FileMode.Create : FileMode.Append))
                fs.Write(c.FileData, 0, c.FileData.Length);
            have = new FileInfo(part).Length;
            if (have < size) return Fail("", have);
            if (c["hash"] != "" && Store.Md5File(part) != c["hash"].ToLowerInvariant()) { File.Delete(part); return Fail("文件校验失败", -1); }
            return Ok(FileJson(Keep(c, old, part, true)));
        }

        /// The file's bytes (a folder's as one zip archive) from startPos, at most destSize of them,
        /// with the headers the download task reads: Content-Length, fileSize, hash, contentType.
        static object Download(Call c) { return Download(c, Db.FileById(c["fileId"])); }

        static object Download(Call c, FileNode f)
        {
            if (f == null || f.deleteTime != null) return Fail("文件不存在");
            byte[] all = f.fileType == 1 ? File.ReadAllBytes(Db.ContentPath(f)) : Zip(f);
            long start = c["startPos"] == "" ? 0 : Math.Min(long.Parse(c["startPos"]), all.Length);
            long len = c["destSize"] == "" ? all.Length - start : Math.Min(long.Parse(c["destSize"]), all.Length - start);
            var body = new byte[len];
            Array.Copy(all, start, body, 0, len);
            var r = new Reply { Body = body };
            r.Headers["fileSize"] = all.Length.ToString();
            r.Headers["hash"] = f.fileType == 1 ? f.hash : string.Concat(System.Security.Cryptography.MD5.Create().ComputeHash(all).Select(b => b.ToString("x2")));
            r.Headers["contentType"] = r.Type;
            r.Headers["Content-Disposition"] = "attachment;filename=" + Uri.EscapeDataString(f.fileName);
            return r;
        }

        static byte[] Zip(FileNode folder)
        {
            using (var ms = new MemoryStream())
            {
                using (var zip = new System.IO.Compression.ZipArchive(ms, System.IO.Compression.ZipArchiveMode.Create))
                    foreach (var f in Db.Descendants(folder).Where(x => x.deleteTime == null))
                    {
                        string name = f.fileName;
                        for (var p = Db.FileById(f.parentId); p != folder; p = Db.FileById(p.parentId)) name = p.fileName + "/" + name;
                        if (f.fileType == 0) zip.CreateEntry(name + "/");
                        else using (var entry = zip.CreateEntry(name).Open()) entry.Write(File.ReadAllBytes(Db.ContentPath(f)), 0, (int)f.size);
                    }
                return ms.ToArray();
            }
        }

        static object FileLock(Call c)
        {
            FileNode f = Db.FileById(c["fileId"]);
            if (f == null) return Fail("文件不存在");
            string refuse = LockedByOther(c, f);
            if (refuse != null) return Fail(refuse);
            f.lockUserId = c.User.userId;
            Db.Save();
            return Ok(null);
        }

        static object FileUnLock(Call c)
        {
            FileNode f = Db.FileById(c["fileId"]);
            if (f == null) return Fail("文件不存在");
            string refuse = LockedByOther(c, f);
            if (refuse != null) return Fail(refuse);
            f.lockUserId = null;
            Db.Save();
            return Ok(null);
        }

        /// success true with data {userId, userName} while another user holds the file's lock.
        static object GetLockFile(Call c)
        {
            FileNode f = Db.FileById(c["fileId"]);
            if (f == null) return Fail("文件不存在");
            if (LockedByOther(c, f) == null) return Fail("文件未被锁定");
            return Ok(new JObject { { "userId", f.lockUserId }, { "userName", Db.UserById(f.lockUserId).name } });
        }

        /// The user's sync folders; those of the calling machine when it names itself.
        static List<SyncFolder> Syncs(Call c, bool machineOnly)
        {
            return Db.State.syncs.Where(x => x.userId == c.User.userId && (c["machineId"] == "" && !machineOnly || x.machineId == c["machineId"])).ToList();
        }

        static object CreateSync(Call c)
        {
            FileNode fold = Db.FileById(c["cloudFoldId"]);
            if (fold == null || fold.fileType != 0) return Fail("云端文件夹不存在");
            if (Syncs(c, true).Any(x => x.cloudFoldId == fold.id)) return Fail("该文件夹已设置同步");
            var sync = new SyncFolder { id = Store.NewId(), userId = c.User.userId, cloudFoldId = fold.id, cloudFoldPath = c["cloudFoldPath"], isLock = c["isLock"],
                localFoldPath = c["localFoldPath"], lockLocalPath = c["lockLocalPath"], lockPassword = c["lockPassword"], syncType = c["syncType"], machineId = c["machineId"] };
            Db.State.syncs.Add(sync);
            Db.Save();
            return Ok(JObject.FromObject(sync));
        }

        static object ChangeSyncs(Call c, string ids, bool machineOnly, Action<SyncFolder> change)
        {
            var found = Syncs(c, machineOnly).Where(x => ids.Split(',').Contains(x.id)).ToList();
            if (found.Count == 0) return Fail("同步记录不存在");
            found.ForEach(change);
            Db.Save();
            return Ok(null);
        }

        /// The caller's system messages of the types he takes (getAllMSGTypes).
        static List<Letter> Letters(Call c) { return Db.State.letters.Where(l => l.userId == c.User.userId && MsgTypes(c).Contains(l.type ?? "0")).ToList(); }

        /// Applies a change to each of the user's files in the comma-separated ids.
        static object Own(Call c, string ids, Action<FileNode> change)
        {
            var files = ids.Split(',').Select(Db.FileById).ToList();
            if (files.Any(f => f == null || f.ownerId != c.Owner)) return Fail("文件不存在");
            files.ForEach(change);
            Db.Save();
            return Ok(null);
        }

        static void Purge(FileNode f)
        {
            foreach (var x in Db.Descendants(f).ToList().Concat(new[] { f }))
            {
                Db.State.files.Remove(x);
                if (File.Exists(Db.ContentPath(x))) File.Delete(Db.ContentPath(x));
            }
        }

        static object Rename(Call c)
        {
            FileNode f = Db.FileById(c["fileId"]);
            if (f == null || f.ownerId != c.Owner) return Fail("文件不存在");
            if (c["newName"] == "") return Fail("名称不能为空");
            if (Db.Children(f.ownerId, f.ownerType, f.parentId).Any(x => x != f && x.fileName == c["newName"] && x.fileType == f.fileType)) return Fail("该名称已存在");
            f.fileName = c["newName"];
            f.mtime = Store.Now();
            Db.Save();
            return Ok(FileJson(f));
        }

        static string PathOf(FileNode f)
        {
            string path = "";
            for (var p = Db.FileById(f.parentId); p != null; p = Db.FileById(p.parentId)) path = "/" + p.fileName + path;
            return path == "" ? "/" : path;
        }

        /// The caller's deleted files, by deleter names (csv) and a deleteTime range when given.
        static object RecycleList(Call c)
        {
            string start = c["startDate"], end = c["endDate"];
            var files = Db.State.files.Where(f => f.ownerId == c.User.userId && f.deleteTime != null
                && (c["deleteUserNames"] == "" || Split(c["deleteUserNames"]).Contains(NameOf(f.delOperatorId, false)))
                && string.CompareOrdinal(f.deleteTime, start) >= 0 && (end == "" || string.CompareOrdinal(f.deleteTime.Substring(0, Math.Min(end.Length, f.deleteTime.Length)), end) <= 0));
            var sorted = c["asc"].Equals("desc", StringComparison.OrdinalIgnoreCase) ? files.OrderByDescending(f => f.deleteTime) : files.OrderBy(f => f.deleteTime);
            return Ok(new JArray(sorted.Select(f => new JObject { { "id", f.id }, { "fileType", f.fileType }, { "fileName", f.fileName }, { "deleteTime", f.deleteTime },
                { "delOperatorName", NameOf(f.delOperatorId, false) }, { "path", PathOf(f) }, { "size", f.fileType == 1 ? f.size : Db.Descendants(f).Sum(x => x.size) } })));
        }

        /// The target folder (toid, "" = root) must be the user's and not inside a moved folder.
        static FileNode Target(Call c, List<FileNode> from, out string refuse)
        {
            refuse = null;
            FileNode to = Db.FileById(c["toid"]);
            if (c["toid"] != "" && (to == null || to.fileType != 0 || to.ownerId != c.Owner)) refuse = "目标文件夹不存在";
            else if (from.Any(f => f == null || f.ownerId != c.Owner && f.ownerId != c.User.userId)) refuse = "文件不存在";
            else if (to != null && from.Any(f => f == to || Db.Descendants(f).Contains(to))) refuse = "不能移动到自身或其子文件夹中";
            else if (from.Any(f => Db.Children(c.Owner, to == null ? c.Space : to.ownerType, c["toid"]).Any(x => x != f && x.fileName == f.fileName && x.fileType == f.fileType))) refuse = "目标文件夹中已存在同名文件";
            return to;
        }

        static object Move(Call c)
        {
            var from = c["fromid"].Split(',').Select(Db.FileById).ToList();
            string refuse;
            FileNode to = Target(c, from, out refuse);
            if (refuse != null) return Fail(refuse);
            string space = to == null ? c.Space : to.ownerType;
            foreach (var f in from)
            {
                f.parentId = c["toid"];
                f.mtime = Store.Now();
                foreach (var x in Db.Descendants(f).Concat(new[] { f })) { x.ownerId = c.Owner; x.ownerType = space; }
            }
            Db.Save();
            return Ok(null);
        }

        static object Copy(Call c)
        {
            var from = c["fromid"].Split(',').Select(Db.FileById).ToList();
            string refuse;
            FileNode to = Target(c, from, out refuse);
            if (refuse == null) refuse = OverQuota(c, from.Sum(f => f.size + Db.Descendants(f).Sum(x => x.size)), null);
            if (refuse != null) return Fail(refuse);
            foreach (var f in from) CopyTree(f, c["toid"], c.Owner, to == null ? c.Space : to.ownerType);
            Db.Save();
            return Ok(null);
        }

        static FileNode CopyTree(FileNode f, string parentId, string ownerId, string ownerType, string name = null)
        {
            var copy = new FileNode { id = Store.NewId(), parentId = parentId, ownerId = ownerId, ownerType = ownerType, fileName = name ?? f.fileName,
                fileType = f.fileType, size = f.size, hash = f.hash, ctime = Store.Now(), mtime = Store.Now(), creatorId = f.creatorId };
            Db.State.files.Add(copy);
            if (f.fileType == 1) File.Copy(Db.ContentPath(f), Db.ContentPath(copy));
            foreach (var child in Db.Kids(f.id).ToList()) CopyTree(child, copy.id, ownerId, ownerType);
            return copy;
        }

        static string NameOf(string id, bool group)
        {
            if (group) { Group g = Db.State.groups.FirstOrDefault(x => x.id == id); return g == null ? "" : g.name; }
            User u = Db.UserById(id);
            return u == null ? "" : u.name;
        }

        static JObject MessageJson(Message m)
        {
            return new JObject { { "id", m.id }, { "fromUserId", m.fromUserId }, { "toRelateId", m.toRelateId }, { "message", m.message },
                { "createTime", m.createTime }, { "fromShowName", NameOf(m.fromUserId, false) }, { "toRelateName", NameOf(m.toRelateId, m.isGroupChat == 1) },
                { "path", "" }, { "fromServer", "" }, { "isGroupChat", m.isGroupChat }, { "outerLinkId", m.outerLinkId } };
        }

        /// Sent by the user, or (isGroupChat=0, a message from another domain) received by him.
        static object AddMessage(Call c)
        {
            string from = c["fromUserId"] == "" ? c.User.userId : c["fromUserId"];
            if (from != c.User.userId && c["toRelateId"] != c.User.userId) return Fail("无权添加该消息");
            var m = new Message { id = Store.NewId(), fromUserId = from, toRelateId = c["toRelateId"], message = c["message"],
                createTime = Store.Now(), isGroupChat = c["isGroupChat"] == "1" ? 1 : 0, outerLinkId = c["outerLinkId"] };
            Db.State.messages.Add(m);
            Db.Save();
            return Ok(MessageJson(m));
        }

        static object UpdateMessage(Call c)
        {
            Message m = Db.State.messages.FirstOrDefault(x => x.id == c["id"]);
            if (m == null || m.fromUserId != c.User.userId) return Fail("消息不存在");
            m.message = c["message"];
            Db.Save();
            return Ok(MessageJson(m));
        }

        /// The conversation with toUserId (a user, or a group when isGroupChat=1), oldest first.
        static List<Message> History(Call c)
        {
            string me = c.User.userId, other = c["toUserId"];
            return Db.State.messages.Where(m => c["isGroupChat"] == "1"
                ? m.isGroupChat == 1 && m.toRelateId == other
                : m.isGroupChat == 0 && (m.fromUserId == me && m.toRelateId == other || m.fromUserId == other && m.toRelateId == me)).ToList();
        }

        /// Page 1 holds the newest pageSize messages; each page is in time order.
        static object PagedHistory(Call c)
        {
            List<Message> all = History(c);
            int size = Math.Max(1, int.Parse(c["pageSize"] == "" ? "20" : c["pageSize"]));
            int total = Math.Max(1, (all.Count + size - 1) / size);
            int page = Math.Min(total, Math.Max(1, int.Parse(c["current"] == "" ? "1" : c["current"])));
            int end = all.Count - (page - 1) * size;
            var datas = all.Skip(Math.Max(0, end - size)).Take(Math.Min(size, end)).Select(MessageJson);
            return Ok(new JObject { { "currentPage", page }, { "pageTotal", total }, { "datas", new JArray(datas) } });
        }

        static IEnumerable<string> Ids(Call c) { return c["userIds"].Split(',').Where(id => Db.UserById(id) != null); }

        static object CreateGroup(Call c)
        {
            if (c["name"] == "") return Fail("讨论组名称不能为空");
            var g = new Group { id = Store.NewId(), name = c["name"], description = c["description"], ownerId = c.User.userId };
            g.members = new[] { g.ownerId }.Union(Ids(c)).ToList();
            Db.State.groups.Add(g);
            Db.Save();
            return Ok(GroupJson(g));
        }

        static object OwnGroup(Call c, Action<Group> change)
        {
            Group g = Db.State.groups.FirstOrDefault(x => x.id == c["discussGroupId"]);
            if (g == null) return Fail("讨论组不存在");
            if (g.ownerId != c.User.userId) return Fail("只有群主可以执行该操作");
            change(g);
            Db.Save();
            return Ok(null);
        }

        /// A change (returning a refusal or null) or a query (answer) that members of the group may make.
        static object MemberGroup(Call c, Func<Group, string> change, Func<Group, object> answer = null)
        {
            string id = c["discussGroupId"] == "" ? c["discuGroupId"] : c["discussGroupId"];
            Group g = Db.State.groups.FirstOrDefault(x => x.id == id);
            if (g == null) return Fail("讨论组不存在");
            if (answer != null) return Ok(answer(g));
            if (!g.members.Contains(c.User.userId)) return Fail("您不是该讨论组成员");
            string refuse = change(g);
            if (refuse != null) return Fail(refuse);
            Db.Save();
            return Ok(null);
        }

        static string Unit(long bytes)
        {
            string[] units = { "KB", "MB", "GB", "TB" };
            double v = bytes / 1024.0;
            int i = 0;
            while (v >= 1024 && i < units.Length - 1) { v /= 1024; i++; }
            return v.ToString("0.##", CultureInfo.InvariantCulture) + units[i];
        }

        /// A blank placeholder image, or one showing `text` (the captcha).
        static Reply Png(int w, int h, string text)
        {
            using (var bmp = new Bitmap(w, h))
            using (var g = Graphics.FromImage(bmp))
            using (var ms = new MemoryStream())
            {
                g.Clear(Color.FromArgb(230, 236, 242));
                if (text != null)
                    using (var font = new Font(FontFamily.GenericSansSerif, 16, FontStyle.Bold))
                        for (int i = 0; i < text.Length; i++)
                            g.DrawString(text[i].ToString(), font, Brushes.DarkSlateBlue, 4 + i * 21, random.Next(0, 6));
                bmp.Save(ms, ImageFormat.Png);
                return new Reply { Body = ms.ToArray(), Type = "image/png" };
            }
        }
    }
}
