// The other spaces and services of the stand-in: labels (table "labels", one label per file), the safe
// box (ownerType 3, opened per session by its password; the first password given sets it), backups
// (ownerType 9), file versions (old contents kept as FileNodes with versionOf), notices from the seed
// (read and removed marks in table "receipts"), message types, search (names, labels and text content)
// with its history (table "searches").
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;

namespace WebServer
{
    static partial class Routes
    {
        static readonly Dictionary<string, Func<Call, object>> SpaceTable = new Dictionary<string, Func<Call, object>> {
            { "/label/getLabels", c => Ok(new JArray(Labels(c).OrderBy(l => (string)l["ctime"]))) },
            { "/label/addLabel", c => {
                var names = Split(c["labelName"]).Select(n => n.Trim()).Where(n => n != "").ToList();
                if (names.Count == 0 || names.Any(n => n.Length > 100)) return Fail("标签名称不合法");
                if (names.Any(n => Labels(c).Any(l => (string)l["labelName"] == n))) return Fail("标签名称已存在");
                names.ForEach(n => Db.Rows("labels").Add(new JObject { { "id", Store.NewId() }, { "userId", c.User.userId }, { "labelName", n }, { "ctime", Store.Now() } }));
                Db.Save();
                return Ok(null); } },
            { "/label/updateLabel", c => {
                var label = Labels(c).FirstOrDefault(l => (string)l["id"] == c["fileLabelId"]);
                if (label == null) return Fail("标签不存在");
                if (Labels(c).Any(l => l != label && (string)l["labelName"] == c["labelName"])) return Fail("标签名称已存在");
                label["labelName"] = c["labelName"];
                Db.Save();
                return Ok(null); } },
            { "/label/delLabel", c => {
                var ids = Split(c["labelId"]);
                Db.Rows("labels").RemoveAll(l => (string)l["userId"] == c.User.userId && ids.Contains((string)l["id"]));
                Db.State.files.Where(f => ids.Contains(f.labelId)).ToList().ForEach(f => f.labelId = null);
                Db.Save();
                return Ok(null); } },
            { "/label/fileAddLabel", c => Labels(c).Any(l => (string)l["id"] == c["labelId"]) ? Own(c, c["fileId"] != "" ? c["fileId"] : c["fileIds"], f => f.labelId = c["labelId"]) : Fail("标签不存在") },
            { "/label/deleteFileLabel", c => Own(c, c["fileIds"], f => f.labelId = null) },
            { "/label/getLabelFiles", LabelFiles },
            { "/secretCabDeploy/isHasSafeBox", c => Db.State.safePwd.ContainsKey(c.User.userId) ? Ok(null) : Fail("未设置安全文柜密码") },
            { "/secretCabDeploy/loginSafeBox", c => {
                string pwd;
                if (c["passWd"] == "") return Fail("密码不能为空");
                if (!Db.State.safePwd.TryGetValue(c.User.userId, out pwd)) Db.State.safePwd[c.User.userId] = pwd = c["passWd"].ToLowerInvariant();
                if (pwd != c["passWd"].ToLowerInvariant()) return Fail("密码错误");
                Db.State.safeOpen.Add(c["sessionId"]);
                Db.Save();
                return Ok(null); } },
            { "/secretCabFile/getLockType", c => Db.State.safeOpen.Contains(c["sessionId"]) ? Fail("已解锁") : Ok(null) },
            { "/secretCabDeploy/getSecretFile", c => Safe(c, FileList) },
            { "/secretCabFile/createFile", c => Safe(c, Create) },
            { "/secretCabFile/createAssignTypeFile", c => Safe(c, CreateFile) },
            { "/secretCabFile/renameFile", c => Safe(c, Rename) },
            { "/secretCabFile/deleteToRecyle", c => Safe(c, x => Own(x, x["fileId"], f => { f.deleteTime = Store.Now(); f.delOperatorId = x.User.userId; })) },
            { "/secretCabFile/delSafeCab", c => Own(c, c["fileId"], f => { if (f.deleteTime != null) Purge(f); }) },
            { "/secretCabFile/copySecretCab", c => Safe(c, Copy) },
            { "/secretCabFile/moveSecretCab", c => Safe(c, Move) },
            { "/secretCabFile/enterSecretCab", c => { c.Args["fromid"] = c["fileId"]; return Safe(c, Move); } },
            { "/secretCabFile/checkHashCode", c => Safe(c, CheckHashCode) },
            { "/secretCabFile/uploadSafeCab", c => Safe(c, Upload) },
            { "/secretCabFile/getVersionFile", c => Safe(c, Versions) },
            { "/backup/create", c => { c.OwnerType = "9"; return Create(c); } },
            { "/backup/userfilelist", c => { c.OwnerType = "9"; return FileList(c); } },
            { "/backup/delete", c => Own(c, c["fileId"], Purge) },
            { "/personalcontrol/createAssignTypeFile", CreateFile },
            { "/personalcontrol/showVersions", Versions },
            { "/share/getVersionFile", Versions },
            { "/personalcontrol/restoreVersion", RestoreVersion },
            { "/personalcontrol/getHistoryNum", c => Mine(c, f => Ok(new JObject { { "num", f.historyNum }, { "status", f.historyStatus } })) },
            { "/personalcontrol/setHistoryNum", c => Mine(c, f => {
                int num;
                if (c["status"].ToLowerInvariant() == "true" && (!int.TryParse(c["num"], out num) || num < 1)) return Fail("保留版本数不合法");
                f.historyStatus = c["status"].ToLowerInvariant() == "true";
                f.historyNum = f.historyStatus ? int.Parse(c["num"]) : 0;
                Trim(f);
                Db.Save();
                return Ok(null); }) },
            { "/personalcontrol/getRecycleAllUserName", c => Ok(new JArray(Db.State.files.Where(f => f.ownerId == c.User.userId && f.deleteTime != null).Select(f => NameOf(f.delOperatorId, false)).Distinct())) },
            { "/personalcontrol/getFileQrCode", c => { var f = Db.FileById(c["fileId"]); return f == null ? Fail("文件不存在") : Png(200, 200, null); } },
            { "/d", Download },
            { "/syncFileInfo/getSyncHistory", c => {
                var fold = Db.FileById(c["fileId"]);
                if (c["fileId"] != "" && (fold == null || fold.ownerId != c.User.userId && (ShareHolding(fold) is JObject s ? SharePerm(s, c.User.userId) == null : true))) return Fail("文件夹不存在");
                var files = fold != null ? Db.State.files.Where(f => f.versionOf == null && f != fold && Within(f, fold)) : Db.State.files.Where(f => f.ownerId == c.User.userId && f.ownerType == "9" && f.versionOf == null);
                return Ok(new JArray(files.Select(f => f.deleteTime != null ? new { f, action = 0, time = f.deleteTime, who = f.delOperatorId } : f.mtime != f.ctime ? new { f, action = 2, time = f.mtime, who = f.creatorId ?? f.ownerId }
                    : new { f, action = 3, time = f.ctime, who = f.creatorId ?? f.ownerId }).OrderByDescending(x => x.time)
                    .Select(x => new JObject { { "fileName", x.f.fileName }, { "userName", NameOf(x.who, false) }, { "ctime", x.time }, { "mTime", x.f.mtime }, { "actionType", x.action } }))); } },
            { "/FFTShare/sendFileInfo", c => {
                var f = Db.FileById(c["fileId"]);
                var users = Split(c["userIds"]).Select(Db.UserById).Where(u => u != null).ToList();
                if (f == null || !MaySend(c, f)) return Fail("文件不存在");
                if (users.Count == 0) return Fail("请选择接收人");
                users.ForEach(u => Db.State.letters.Add(new Letter { id = Store.NewId(), userId = u.userId, type = "0", createTime = Store.Now(), title = c.User.name + "发送的文件信息",
                    content = "“" + f.fileName + "”（" + PathOf(f) + "）" + (c["content"] == "" ? "" : "：" + c["content"]) }));
                Db.Save();
                return Ok(null); } },
            { "/notice/getReceiveNotices", c => Ok(new JArray(Notices(c).Where(n => c["type"] != "1" || !(bool)n["read"]))) },
            { "/notice/removeReceiveNotices", c => Receipts(c, c["receiveNoticeIds"], r => r["removed"] = true) },
            { "/notice/readNotice", c => Receipts(c, c["nReceiverId"], r => r["read"] = true) },
            { "/notice/findReceiveNotice", c => NoticeFor(c, c["noticeId"]) is JObject n ? Ok(new JObject { { "title", n["title"] }, { "content", n["content"] },
                { "fileInfos", new JArray(Attachments(n).Select(a => new JObject { { "fileName", a["fileName"] }, { "filePath", n["id"] + "/" + a["fileName"] } })) } }) : Fail("通知不存在") },
            { "/notice/download", c => {
                if (!(NoticeFor(c, c["noticeId"]) is JObject n)) return Fail("通知不存在");
                using (var ms = new MemoryStream())
                {
                    using (var zip = new ZipArchive(ms, ZipArchiveMode.Create))
                        foreach (var a in Attachments(n))
                            using (var entry = zip.CreateEntry((string)a["fileName"]).Open()) { byte[] b = Encoding.UTF8.GetBytes((string)a["text"] ?? ""); entry.Write(b, 0, b.Length); }
                    return Bytes(ms.ToArray(), n["title"] + ".zip");
                } } },
            { "/notice/downloadAttachment", c => {
                string[] path = c["path"].Split('/');
                var a = NoticeFor(c, path[0]) is JObject n ? Attachments(n).FirstOrDefault(x => (string)x["fileName"] == (path.Length > 1 ? path[1] : c["fileName"])) : null;
                return a == null ? Fail("附件不存在") : Bytes(Encoding.UTF8.GetBytes((string)a["text"] ?? ""), (string)a["fileName"]); } },
            { "/userManage/getAllMSGTypes", c => Ok(MsgTypes(c)) },
            { "/userManage/createUserMsgTypes", c => {
                if (c["msgTypes"].Any(ch => ch < '0' || ch > '5')) return Fail("消息类型不合法");
                Db.State.msgTypes[c.User.userId] = c["msgTypes"];
                Db.Save();
                return Ok(null); } },
            { "/searcher/fileSearch", c => Search(c, false) },
            { "/searcher/search", c => Search(c, true) },
            { "/searcher/getAllSearchHistory", c => Ok(new JArray(Sort(Db.Rows("searches").Where(s => (string)s["userId"] == c.User.userId), c, "cTime"))) },
        };

        static IEnumerable<JObject> Labels(Call c) { return Db.Rows("labels").Where(l => (string)l["userId"] == c.User.userId); }

        /// Label view: the root lists the labels as folders, a label its files, a folder its children.
        static object LabelFiles(Call c)
        {
            string space = c["isSecret"] == "1" ? "3" : "0";
            if (space == "3" && !Db.State.safeOpen.Contains(c["sessionId"])) return Fail("LOCK");
            if (c["parentId"] == "")
                return Ok(new JArray(Sort(Labels(c), c, "labelName").Select(l => new JObject { { "id", l["id"] }, { "parentId", "" }, { "fileType", 0 }, { "fileName", l["labelName"] },
                    { "norsarelFileName", l["labelName"] }, { "ownerId", c.User.userId }, { "ownerType", space }, { "size", 0 }, { "ctime", l["ctime"] }, { "mtime", l["ctime"] }, { "labelId", l["id"] }, { "labelName", l["labelName"] } })));
            var files = Labels(c).Any(l => (string)l["id"] == c["parentId"])
                ? Db.State.files.Where(f => f.labelId == c["parentId"] && f.ownerId == c.User.userId && f.ownerType == space && f.deleteTime == null)
                : Db.Children(c.User.userId, space, c["parentId"]);
            return Ok(new JArray(Sort(files, c).Select(FileJson)));
        }

        /// Safe-box calls work in space 3 and answer "LOCK" until this session opened the box.
        static object Safe(Call c, Func<Call, object> work)
        {
            if (!Db.State.safeOpen.Contains(c["sessionId"])) return Fail("LOCK");
            c.OwnerType = "3";
            return work(c);
        }

        static object Mine(Call c, Func<FileNode, object> work)
        {
            FileNode f = Db.FileById(c["fileId"] != "" ? c["fileId"] : c["sourceId"]);
            return f == null || f.versionOf != null || f.ownerId != c.Owner && !MaySend(c, f) ? Fail("文件不存在") : work(f);
        }

        /// Keeps the old content of `f` as a version, then drops the oldest past the file's limit.
        static void Snapshot(FileNode f)
        {
            if (!File.Exists(Db.ContentPath(f))) return;
            var v = new FileNode { id = Store.NewId(), versionOf = f.id, ownerId = f.ownerId, ownerType = f.ownerType, fileName = f.fileName, fileType = 1, size = f.size,
                hash = f.hash, ctime = f.mtime, mtime = f.mtime, creatorId = f.creatorId };
            File.Copy(Db.ContentPath(f), Db.ContentPath(v));
            Db.State.files.Add(v);
            Trim(f);
        }

        static List<FileNode> VersionsOf(FileNode f) { return Db.State.files.Where(v => v.versionOf == f.id).OrderByDescending(v => v.mtime).ThenByDescending(v => Db.State.files.IndexOf(v)).ToList(); }

        static void Trim(FileNode f)
        {
            if (f.historyStatus) foreach (var old in VersionsOf(f).Skip(f.historyNum)) Purge(old);
        }

        /// The file itself (versionNum 1) and its older contents, newest first.
        static object Versions(Call c)
        {
            return Mine(c, f => Ok(new JArray(new[] { f }.Concat(VersionsOf(f)).Select((v, i) => {
                var row = FileJson(v);
                row["versionNum"] = (i + 1).ToString();
                row["versionSourceId"] = f.id;
                row["versionDesc"] = i == 0 ? "当前版本" : "";
                row["versionCreatorName"] = row["operateUserName"] = NameOf(v.creatorId ?? v.ownerId, false);
                row["versionFileSize"] = Unit(v.size);
                return row; }))));
        }

        static object RestoreVersion(Call c)
        {
            return Mine(c, f => {
                FileNode v = Db.FileById(c["versionId"]);
                if (v == null || v.versionOf != f.id) return Fail("该版本不存在");
                string refuse = LockedByOther(c, f);
                if (refuse != null) return Fail(refuse);
                string keep = Path.Combine(Db.PartsDir, Store.NewId());
                File.Copy(Db.ContentPath(v), keep);
                Snapshot(f);
                File.Copy(keep, Db.ContentPath(f), true);
                File.Delete(keep);
                f.size = v.size; f.hash = v.hash; f.mtime = Store.Now();
                Db.Save();
                return Ok(FileJson(f));
            });
        }

        static Reply Bytes(byte[] body, string name)
        {
            var r = new Reply { Body = body };
            r.Headers["fileSize"] = body.Length.ToString();
            r.Headers["hash"] = Store.Md5Bytes(body);
            r.Headers["contentType"] = r.Type;
            r.Headers["Content-Disposition"] = "attachment;filename=" + Uri.EscapeDataString(name);
            return r;
        }

        /// A seed notice meant for the caller (no receivers = everybody).
        static JObject NoticeFor(Call c, string id)
        {
            return Db.Seed.notices.FirstOrDefault(n => (string)n["id"] == id && (n["receivers"] == null || !n["receivers"].Any() || n["receivers"].Any(u => (string)u == c.User.userId)));
        }

        static IEnumerable<JToken> Attachments(JObject n) { return n["attachments"] ?? new JArray(); }

        static JObject Receipt(Call c, string noticeId)
        {
            string id = noticeId + "-" + c.User.userId;
            var r = Row("receipts", id);
            if (r == null) Db.Rows("receipts").Add(r = new JObject { { "id", id }, { "read", false }, { "removed", false } });
            return r;
        }

        static IEnumerable<JObject> Notices(Call c)
        {
            return Db.Seed.notices.Where(n => NoticeFor(c, (string)n["id"]) != null).Select(n => new { n, r = Receipt(c, (string)n["id"]) }).Where(x => !(bool)x.r["removed"])
                .OrderByDescending(x => (string)x.n["createTime"]).Select(x => new JObject { { "id", x.r["id"] }, { "noticeId", x.n["id"] }, { "userId", c.User.userId }, { "title", x.n["title"] },
                    { "createTime", x.n["createTime"] }, { "read", x.r["read"] }, { "hasAttach", Attachments(x.n).Any() }, { "current", true }, { "senderSiteId", "" }, { "senderSiteUrl", "" } });
        }

        static object Receipts(Call c, string ids, Action<JObject> change)
        {
            var found = Split(ids).Select(id => id.EndsWith("-" + c.User.userId) ? Receipt(c, id.Substring(0, id.Length - c.User.userId.Length - 1)) : null).ToList();
            if (found.Count == 0 || found.Any(r => r == null)) return Fail("通知不存在");
            found.ForEach(change);
            Db.Save();
            return Ok(null);
        }

        static string MsgTypes(Call c) { string t; return Db.State.msgTypes.TryGetValue(c.User.userId, out t) ? t : "012345"; }

        /// Name (type 1: label name) or, for full text, content search in the caller's space (ownerType) or
        /// a share (shareId / ownerType otherShare), under parentId, among fileIds, by creatorName and dates.
        static object Search(Call c, bool content)
        {
            string key = c["searchKey"];
            if (key == "") return Fail("请输入搜索内容");
            Db.Rows("searches").RemoveAll(s => (string)s["userId"] == c.User.userId && (string)s["searchKey"] == key);
            Db.Rows("searches").Add(new JObject { { "id", Store.NewId() }, { "userId", c.User.userId }, { "searchKey", key }, { "cTime", Store.Now() } });
            Db.Save();
            IEnumerable<FileNode> scope;
            string shareId = c["shareId"] != "" ? c["shareId"] : c["fileShareId"];
            if (shareId != "" || c["ownerType"] == "otherShare")
                scope = Db.Rows("shares").Where(s => (shareId == "" || (string)s["id"] == shareId) && SharePerm(s, c.User.userId) != null)
                    .SelectMany(s => Db.Descendants(Db.FileById((string)s["fileId"])));
            else scope = Db.State.files.Where(f => f.ownerId == c.User.userId && f.ownerType == (c["ownerType"] == "" ? "0" : c["ownerType"]));
            FileNode under = Db.FileById(c["parentId"]);
            var ids = Split(c["fileIds"]);
            var hits = scope.Where(f => f.deleteTime == null && f.versionOf == null && (under == null || Within(f, under) && f != under) && (ids.Length == 0 || ids.Contains(f.id))
                && (c["creatorName"] == "" || NameOf(f.creatorId ?? f.ownerId, false).Contains(c["creatorName"]))
                && (c["startDate"] == "" || string.CompareOrdinal(f.mtime, c["startDate"]) >= 0) && (c["endDate"] == "" || string.CompareOrdinal(f.mtime, c["endDate"] + " 23:59:59") <= 0))
                .Select(f => new { f, lines = content ? Lines(f, key) : null })
                .Where(x => content ? x.lines.Length > 0 || x.f.fileName.Contains(key)
                    : c["type"] == "1" ? Labels(c).Any(l => (string)l["id"] == x.f.labelId && ((string)l["labelName"]).Contains(key)) : x.f.fileName.Contains(key));
            return Ok(new JArray(Sort(hits.Select(x => x.f), c).Select(f => hits.First(x => x.f == f)).Select(x => {
                var json = FileJson(x.f);
                return new JObject { { "fileId", x.f.id }, { "fileName", x.f.fileName }, { "path", PathOf(x.f) }, { "parentId", x.f.parentId }, { "ownerType", x.f.ownerType },
                    { "contentList", new JArray(x.lines ?? new string[0]) }, { "fileObject", json }, { "fileSearchView", new JObject { { "fileObject", json } } } }; })));
        }

        /// Up to three lines of a text file holding the key.
        static string[] Lines(FileNode f, string key)
        {
            if (f.fileType != 1 || f.size > (8 << 20) || !File.Exists(Db.ContentPath(f))) return new string[0];
            string text = Encoding.UTF8.GetString(File.ReadAllBytes(Db.ContentPath(f)));
            return text.IndexOf('\0') >= 0 ? new string[0] : text.Split('\n').Select(l => l.Trim()).Where(l => l.Contains(key)).Take(3).ToArray();
        }
    }
}
