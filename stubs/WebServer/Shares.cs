// Share centre of the stand-in: shared folders (rows of table "shares": fileId of the shared folder,
// owner, status 0 open / 1 closed, targets = FileSharePermissionView list, hiddenBy, discuGroupId), their files,
// and the member groups (table "memberGroups") a share may name as a target (type 1; users are type 0).
// A share is seen by its owner and, while open, by the users it names directly or through a group.
// Permission strings: position 0 preview, 1 read, 2 read-write, 3 upload, 4 download.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace WebServer
{
    static partial class Routes
    {
        static readonly Dictionary<string, Func<Call, object>> ShareTable = new Dictionary<string, Func<Call, object>> {
            { "/fileShare/getAllFileShare", AllShares },
            { "/fileShare/getEnterFileShare", c => InShare(c, 1, (s, f) => Ok(new JArray(Sort(Db.Kids(f.id), c).Select(x => ShareView(s, x, c))))) },
            { "/fileShare/createFileShare", c => { var f = Db.FileById(c["fileId"]); return f == null || f.ownerId != c.User.userId || f.fileType != 0 ? Fail("文件夹不存在") : NewShare(c, f, c["fileShares"]); } },
            { "/fileShare/createSyncFileShare", c => NewShare(c, null, c["fileShares"]) },
            { "/fileShare/createObjFileShare", c => Db.Rows("shares").Any(s => (string)s["ownerId"] == c.User.userId && Db.FileById((string)s["fileId"])?.fileName == c["fileName"])
                ? Fail("部门共享已创建") : NewShare(c, null, c["fileShares"]) },
            { "/personalcontrol/createShareForFile", c => {
                var from = Split(c["fromIds"]).Select(Db.FileById).ToList();
                if (from.Any(f => f == null || f.ownerId != c.User.userId)) return Fail("文件不存在");
                var reply = (JObject)NewShare(c, null, "[]");
                if (!(bool)reply["success"]) return reply;
                var root = Db.FileById((string)reply["data"]["fileId"]);
                foreach (var f in from) CopyTree(f, root.id, root.ownerId, root.ownerType);
                Db.Save();
                return reply; } },
            { "/fileShare/addSharePersonGroup", c => OwnShares(c, c["shareId"], s => { s["targets"] = c["fileShares"] != "" ? Targets(c["fileShares"])
                : Targets(new JArray(s["targets"].Concat(Split(c["userIds"]).Where(u => !s["targets"].Any(t => (string)t["targetId"] == u))
                    .Select(u => new JObject { { "targetId", u }, { "type", 0 }, { "permission", "11000" } }))).ToString()); ShareGroup(c, s); }) },
            { "/fileShare/closeFileShare", c => OwnShares(c, c["shareId"], s => s["status"] = 1) },
            { "/fileShare/openFileShare", c => OwnShares(c, c["shareId"], s => s["status"] = 0) },
            { "/fileShare/deleteFileShare", c => OwnShares(c, c["shareIds"], s => {
                Db.Rows("shares").Remove(s);
                var f = Db.FileById((string)s["fileId"]);
                if (f != null && f.ownerType == "8") { f.deleteTime = Store.Now(); f.delOperatorId = c.User.userId; } }) },
            { "/fileShare/setFileShareHide", c => {
                foreach (var s in Db.Rows("shares").Where(s => (string)s["ownerId"] != c.User.userId))
                {
                    var hidden = (JArray)s["hiddenBy"];
                    hidden.Where(x => (string)x == c.User.userId).ToList().ForEach(x => x.Remove());
                    if (Split(c["shareIds"]).Contains((string)s["id"])) hidden.Add(c.User.userId);
                }
                Db.Save();
                return Ok(null); } },
            { "/fileShare/create", c => InShare(c, 3, (s, f) => Create(c)) },
            { "/fileShare/createAssignTypeFile", c => InShare(c, 3, (s, f) => CreateFile(c)) },
            { "/fileShare/upload", c => InShare(c, 3, (s, f) => Upload(c)) },
            { "/fileShare/rename", c => InShare(c, 2, (s, f) => Rename(c)) },
            { "/fileShare/delete", c => InShare(c, 2, (s, f) => Own(c, c["fileId"], x => { x.deleteTime = Store.Now(); x.delOperatorId = c.User.userId; })) },
            { "/fileShare/move", c => InShare(c, 2, (s, f) => Move(c)) },
            { "/fileShare/copy", c => InShare(c, 3, (s, f) => Copy(c)) },
            { "/fileShare/download", c => InShare(c, 4, (s, f) => Download(c)) },
            { "/fileShare/restoreVersion", c => InShare(c, 2, (s, f) => RestoreVersion(c)) },
            { "/groupManage/getGroupList", c => Ok(new JArray(Sort(Db.Rows("memberGroups").Where(g => (string)g["ownerId"] == c.User.userId && (string)g["parentId"] == ""), c, "name").Select(MemberJson))) },
            { "/groupManage/enterGroup", c => OwnGroups(c, c["groupId"], g => null, g => new JArray(((JArray)g["userIds"]).Select(u => Db.UserById((string)u)).Where(u => u != null)
                .Select(u => new JObject { { "id", u.userId }, { "name", u.name }, { "type", 0 } })
                .Concat(Db.Rows("memberGroups").Where(k => (string)k["parentId"] == (string)g["id"] || g["groupIds"].Any(x => (string)x == (string)k["id"])).Select(MemberJson)))) },
            { "/groupManage/createGroupManage", c => NewMemberGroup(c, c["name"], "") },
            { "/groupManage/createChildGroup", c => OwnGroups(c, c["parentGroupId"], g => null, g => NewMemberGroup(c, c["name"], (string)g["id"])) },
            { "/groupManage/createNumberGroup", c => NewMemberGroup(c, c["groupName"], "") },
            { "/groupManage/setNumberGroup", c => OwnGroups(c, c["groupId"], g => { SetMembers(c, g); if (c["newGroupName"] != "") g["name"] = c["newGroupName"]; return null; }) },
            { "/groupManage/renameGroup", c => OwnGroups(c, c["groupId"], g => { g["name"] = c["newName"]; return null; }) },
            { "/groupManage/delGroup", c => OwnGroups(c, c["groupId"], g => { Db.Rows("memberGroups").Remove(g); return null; }) },
            { "/groupManage/deleteTarget", c => OwnGroups(c, c["groupId"], g => {
                foreach (var key in new[] { "userIds", "groupIds" }) g[key] = new JArray(g[key].Where(x => !Split(c["targetIds"]).Contains((string)x)));
                Db.Rows("memberGroups").RemoveAll(k => (string)k["parentId"] == (string)g["id"] && Split(c["targetIds"]).Contains((string)k["id"]));
                return null; }) },
            { "/userNew/getAllUsers", c => Ok(new JObject { { "datas", new JArray(Db.Seed.users.Where(u => !(c["excludeSelf"] == "true" && u == c.User)).Select(u => new JObject {
                { "userId", u.userId }, { "userName", u.name }, { "sex", u.sex }, { "departmentName", Db.Seed.departments.FirstOrDefault(d => d.id == u.departmentId)?.name ?? "" } })) } }) },
        };

        /// The caller's permission on a share: all for the owner, else the union of the targets naming him; null = not visible.
        static string SharePerm(JObject s, string userId)
        {
            if ((string)s["ownerId"] == userId) return "11111";
            if ((int)s["status"] != 0) return null;
            var perms = s["targets"].Where(t => (int)t["type"] == 0 ? (string)t["targetId"] == userId : InMemberGroup((string)t["targetId"], userId, 0))
                .Select(t => ((string)t["permission"] ?? "").PadRight(5, '0')).ToList();
            return perms.Count == 0 ? null : new string(Enumerable.Range(0, 5).Select(i => perms.Any(p => p[i] == '1') ? '1' : '0').ToArray());
        }

        static bool InMemberGroup(string groupId, string userId, int depth)
        {
            JObject g = Row("memberGroups", groupId);
            return g != null && depth < 8 && (g["userIds"].Any(x => (string)x == userId) || g["groupIds"].Any(x => InMemberGroup((string)x, userId, depth + 1))
                || Db.Rows("memberGroups").Any(k => (string)k["parentId"] == groupId && InMemberGroup((string)k["id"], userId, depth + 1)));
        }

        static JArray Targets(string json)
        {
            var targets = json == "" ? new JArray() : JArray.Parse(json);
            foreach (JObject t in targets)
            {
                t["type"] = (int?)t["type"] ?? 0;
                t["name"] = (int)t["type"] == 0 ? NameOf((string)t["targetId"], false) : (string)Row("memberGroups", (string)t["targetId"])?["name"] ?? "";
                if (string.IsNullOrEmpty((string)t["relationId"])) t["relationId"] = Store.NewId();
            }
            return targets;
        }

        /// Shares `folder`, or (null) a new folder `fileName` in the share space (ownerType 8); each named user gets a message.
        static object NewShare(Call c, FileNode folder, string fileShares)
        {
            if (folder == null)
            {
                if (c["fileName"] == "") return Fail("名称不能为空");
                if (Db.Children(c.User.userId, "8", "").Any(f => f.fileName == c["fileName"])) return Fail("该名称已存在");
                folder = new FileNode { id = Store.NewId(), ownerId = c.User.userId, ownerType = "8", fileName = c["fileName"], ctime = Store.Now(), mtime = Store.Now(), creatorId = c.User.userId };
                Db.State.files.Add(folder);
            }
            else if (Db.Rows("shares").Any(s => (string)s["fileId"] == folder.id)) return Fail("该文件夹已共享");
            var share = new JObject { { "id", Store.NewId() }, { "fileId", folder.id }, { "ownerId", c.User.userId }, { "status", 0 }, { "cTime", Store.Now() },
                { "targets", Targets(fileShares) }, { "hiddenBy", new JArray() } };
            Db.Rows("shares").Add(share);
            foreach (var t in share["targets"].Where(t => (int)t["type"] == 0))
                Db.State.letters.Add(new Letter { id = Store.NewId(), userId = (string)t["targetId"], type = "1", createTime = Store.Now(),
                    title = "共享通知", content = c.User.name + "共享了文件夹“" + folder.fileName + "”给您" });
            Db.Save();
            return Ok(ShareView(share, folder, c));
        }

        /// A file or folder as the share centre lists it, with the share's keys and the caller's permission.
        static JObject ShareView(JObject s, FileNode f, Call c)
        {
            bool mine = (string)s["ownerId"] == c.User.userId;
            string perm = SharePerm(s, c.User.userId);
            return new JObject { { "id", f.id }, { "fileId", f.id }, { "fileType", f.fileType }, { "fileName", f.fileName }, { "parentId", f.parentId },
                { "shareId", s["id"] }, { "sourceId", s["fileId"] }, { "otherType", mine ? "0" : "1" }, { "otherPermisson", mine ? "" : perm }, { "permission", perm },
                { "useType", 2 }, { "status", s["status"] }, { "sourceName", NameOf((string)s["ownerId"], false) }, { "fileSharePermissionViews", s["targets"].DeepClone() },
                { "discuGroupId", (string)s["discuGroupId"] ?? "" }, { "setPermissionStatus", 0 }, { "hideType", s["hiddenBy"].Any(x => (string)x == c.User.userId) ? 1 : 0 }, { "cTime", s["cTime"] },
                { "fileObjectView", new JObject { { "size", f.fileType == 1 ? f.size : Db.Descendants(f).Sum(x => x.size) }, { "mtime", f.mtime }, { "hash", f.hash },
                    { "parentId", f.parentId }, { "ownerId", f.ownerId }, { "ownerType", f.ownerType } } } };
        }

        static object AllShares(Call c)
        {
            var views = Db.Rows("shares").Where(s => SharePerm(s, c.User.userId) != null && Db.FileById((string)s["fileId"]) is FileNode f && f.deleteTime == null)
                .Select(s => ShareView(s, Db.FileById((string)s["fileId"]), c)).Where(v => c["hideType"] != "1" || (int)v["hideType"] == 0);
            return Ok(new JObject { { "fileShareViews", new JArray(Sort(views, c, "cTime")) } });
        }

        /// The share a file call names (shareId / sourceShareId, or the share holding fileId / parentId), with the
        /// permission bit `need`; the call then works in the share owner's space.
        static object InShare(Call c, int need, Func<JObject, FileNode, object> work)
        {
            string anchor = new[] { c["parentId"], c["fileId"], c["toid"], Split(c["fromid"]).FirstOrDefault() ?? "" }.FirstOrDefault(x => x != "") ?? "";
            JObject s = Row("shares", c["shareId"]) ?? Row("shares", c["sourceShareId"]) ?? ShareHolding(Db.FileById(anchor));
            FileNode root = s == null ? null : Db.FileById((string)s["fileId"]);
            if (root == null) return Fail("该共享已删除");
            FileNode f = Db.FileById(anchor == "" ? root.id : anchor.Split(',')[0]) ?? root;
            string perm = SharePerm(s, c.User.userId);
            if (perm == null || ShareHolding(f) != s) return Fail("该共享已删除");
            if (perm.PadRight(5, '0')[need] != '1') return Fail("没有操作权限");
            c.OwnerId = root.ownerId;
            c.OwnerType = root.ownerType;
            return work(s, f);
        }

        static JObject ShareHolding(FileNode f)
        {
            for (; f != null; f = Db.FileById(f.parentId))
            {
                JObject s = Db.Rows("shares").FirstOrDefault(x => (string)x["fileId"] == f.id);
                if (s != null) return s;
            }
            return null;
        }

        static object OwnShares(Call c, string ids, Action<JObject> change)
        {
            var found = Db.Rows("shares").Where(s => Split(ids).Contains((string)s["id"]) || Split(ids).Contains((string)s["fileId"])).ToList();
            if (found.Count == 0) return Fail("该共享已删除");
            if (found.Any(s => (string)s["ownerId"] != c.User.userId)) return Fail("只有共享者可以执行该操作");
            found.ForEach(change);
            Db.Save();
            return Ok(null);
        }

        /// The share's discussion group, made when the owner asks for one (AddShareDialog's hasNumberGroup) and named
        /// after the folder; its members are all who see the share.
        static void ShareGroup(Call c, JObject s)
        {
            Group g = Db.State.groups.FirstOrDefault(x => x.id == (string)s["discuGroupId"]);
            if (g == null && c["hasNumberGroup"].ToLowerInvariant() != "true") return;
            if (g == null) Db.State.groups.Add(g = new Group { id = (string)(s["discuGroupId"] = Store.NewId()), name = Db.FileById((string)s["fileId"]).fileName, ownerId = (string)s["ownerId"] });
            g.members = Db.Seed.users.Where(u => SharePerm(s, u.userId) != null).Select(u => u.userId).ToList();
        }

        static JObject MemberJson(JObject g) { return new JObject { { "id", g["id"] }, { "name", g["name"] }, { "type", 1 } }; }

        static void SetMembers(Call c, JObject g)
        {
            g["userIds"] = new JArray(Split(c["userIds"]).Where(id => Db.UserById(id) != null));
            g["groupIds"] = new JArray(Split(c["groupIds"]).Where(id => id != (string)g["id"] && Row("memberGroups", id) != null));
            g["hasNumberGroup"] = c["hasNumberGroup"].ToLowerInvariant() == "true";
        }

        static object NewMemberGroup(Call c, string name, string parentId)
        {
            if (name == "") return Fail("群组名称不能为空");
            if (Db.Rows("memberGroups").Any(g => (string)g["ownerId"] == c.User.userId && (string)g["parentId"] == parentId && (string)g["name"] == name)) return Fail("群组名称已存在");
            var group = new JObject { { "id", Store.NewId() }, { "name", name }, { "ownerId", c.User.userId }, { "parentId", parentId } };
            SetMembers(c, group);
            Db.Rows("memberGroups").Add(group);
            Db.Save();
            return Ok(MemberJson(group));
        }

        /// A change (refusal or null) or an answer on the caller's own member groups (comma-separated ids).
        static object OwnGroups(Call c, string ids, Func<JObject, string> change, Func<JObject, object> answer = null)
        {
            var found = Split(ids).Select(id => Row("memberGroups", id)).ToList();
            if (found.Count == 0 || found.Any(g => g == null || (string)g["ownerId"] != c.User.userId)) return Fail("群组不存在");
            if (answer != null) { object a = answer(found[0]); return a is JObject r && r["success"] != null ? r : Ok(a); }
            string refuse = found.Select(change).FirstOrDefault(x => x != null);
            if (refuse != null) return Fail(refuse);
            Db.Save();
            return Ok(null);
        }
    }
}
