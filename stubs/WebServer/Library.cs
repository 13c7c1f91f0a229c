// Enterprise library (电子文库) and cooperation (协作撰文) of the stand-in. Libraries come from the seed;
// their nodes, folders and files are FileNodes of ownerType 1 owned by the library id, the root being
// "<libId>-root". A user's 9-place permission (visit, read, write, upload, rename, delete, out-lib,
// history, log) at a node is the manager's all, else the nearest own row (else a member group's, type 1)
// of table "libPerms" up the tree, else the library's defaultPermission. Out-of-library requests (table
// "approvals") go to the manager (targetUserId); an audited one names itself as its audit result
// (approvalId), and both its users see it as checked.
// A cooperation (table "coops") holds copies of its files (ownerType 7, owned by the cooperation id).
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
        const string AllLibRights = "111111111";

        static readonly Dictionary<string, Func<Call, object>> LibraryTable = new Dictionary<string, Func<Call, object>> {
            { "/company/showLib", c => Ok(new JArray(Db.Seed.libraries.Where(l => (int)LibJson(l, c)["libStatus"] == 1 || Manages(l, c)).Select(l => LibJson(l, c)))) },
            { "/company/switchLib", c => {
                var libs = Split(c["libIds"]).Select(Lib).ToList();
                if (libs.Count == 0 || libs.Any(l => l == null || !Manages(l, c))) return Fail("只有文库管理员可以执行该操作");
                libs.ForEach(l => { Db.Rows("libStates").RemoveAll(r => (string)r["id"] == (string)l["id"]); Db.Rows("libStates").Add(new JObject { { "id", l["id"] }, { "status", c["status"] == "2" ? 2 : 1 } }); });
                Db.Save();
                return Ok(null); } },
            { "/company/getEnterNewParentFile", c => InLib(c, c["nodeId"], 0, (l, n) => Ok(new JObject { { "rootPermission", LibPerm(l, n, c) }, { "sendMessageFlag", 0 },
                { "companyLibViews", new JArray(Sort(Db.Kids(n.id).Where(k => k.fileType == 1 || LibPerm(l, k, c)[0] == '1'), c).Select(k => LibView(l, k, c))) } })) },
            { "/company/getCompanyTree", c => c["nodeId"] == ""
                ? Ok(new JArray(Db.Seed.libraries.Where(l => (int)LibJson(l, c)["libStatus"] == 1 && LibPerm(l, LibRoot(l), c)[0] == '1').Select(l => LibView(l, LibRoot(l), c))))
                : InLib(c, c["nodeId"], 0, (l, n) => Ok(new JArray(Db.Kids(n.id).Where(k => k.fileType == 0 && LibPerm(l, k, c)[0] == '1').Select(k => LibView(l, k, c))))) },
            { "/company/createFile", c => InLib(c, c["parentNodeId"], 3, (l, n) => { c.Args["parentId"] = n.id; return Create(c); }) },
            { "/company/createAssignTypeFile", c => InLib(c, c["parentNodeId"], 3, (l, n) => { c.Args["parentId"] = n.id; return CreateFile(c); }) },
            { "/company/getFileBreakPos", c => { var p = PartPath(c); return Ok(File.Exists(p) ? new FileInfo(p).Length : 0); } },
            { "/company/uploadCompanyFile", c => InLib(c, c["parentNodeId"], 3, (l, n) => { c.Args["parentId"] = n.id; return Upload(c); }) },
            { "/company/renameFile", c => InLib(c, c["nodeId"], 4, (l, n) => { c.Args["fileId"] = n.id; return Rename(c); }) },
            { "/company/deleteCompanyRecycle", c => InLib(c, Split(c["nodeIds"]).FirstOrDefault() ?? "", 5, (l, n) => Own(c, c["nodeIds"], f => { f.deleteTime = Store.Now(); f.delOperatorId = c.User.userId; })) },
            { "/company/download", c => InLib(c, c["fileId"], 1, (l, n) => Used(c, n, "阅读", Download(c, n))) },
            { "/company/brokenPointDownload", c => InLib(c, c["fileId"], 6, (l, n) => Used(c, n, "下载", Download(c, n))) },
            { "/company/getVersionFile", c => InLib(c, c["fileId"], 7, (l, n) => Versions(c)) },
            { "/company/downloadVersionFile", c => { var v = Db.FileById(c["fileId"]); return InLib(c, v?.versionOf ?? c["fileId"], 7, (l, n) => Download(c, v)); } },
            { "/company/createFavorite", c => InLib(c, c["companyLibNodeId"], 0, (l, n) => { Receipt(c, "fav-" + n.id)["read"] = true; Db.Save(); return Ok(null); }) },
            { "/company/cancelFavorite", c => InLib(c, c["companyLibNodeId"], 0, (l, n) => { Receipt(c, "fav-" + n.id)["read"] = false; Db.Save(); return Ok(null); }) },
            { "/company/nodeChangeFold", c => InLib(c, Split(c["nodeIds"]).FirstOrDefault() ?? "", -1, (l, n) => NodeKind(c, 1)) },
            { "/company/foldChangeNode", c => InLib(c, Split(c["nodeIds"]).FirstOrDefault() ?? "", -1, (l, n) => NodeKind(c, 0)) },
            { "/company/getFileAttachments", c => InLib(c, c["hostFileId"], 1, (l, n) => Ok(new JArray(Sort(Db.Kids(n.id), c).Select(FileJson)))) },
            { "/company/createFileAttachment", c => InLib(c, c["hostFileId"], 3, (l, n) => {
                c.Args["parentId"] = n.id;
                if (c.FileData != null || c["breakpos"] != "") return Upload(c);
                foreach (var f in Split(c["fileIds"]).Select(Db.FileById).ToList())
                    if (f != null && f.ownerId == c.User.userId && f.fileType == 1) CopyTree(f, n.id, n.ownerId, "1", UniqueName(n.ownerId, "1", n.id, f.fileName));
                Db.Save();
                return Ok(null); }) },
            { "/company/uploadFileAttachment", c => { var a = Db.FileById(c["fileId"]); return InLib(c, a?.parentId ?? "", 3, (l, n) => { c.Args["parentId"] = n.id; c.Args["fileName"] = a.fileName; c.Args["needReplace"] = "true"; return Upload(c); }); } },
            { "/company/renameFileAttachment", c => InLib(c, c["fileId"], 4, (l, n) => Rename(c)) },
            { "/company/deleteFileAttachment", c => InLib(c, c["fileId"], 5, (l, n) => { Purge(n); Db.Save(); return Ok(null); }) },
            { "/company/addComment", c => InLib(c, c["fileId"], 1, (l, n) => {
                if (c["content"].Trim() == "") return Fail("评论内容不能为空");
                Db.Rows("comments").Add(new JObject { { "id", Store.NewId() }, { "fileId", n.id }, { "userName", c.User.name }, { "content", c["content"] }, { "cTime", Store.Now() } });
                Db.Save();
                return Ok(null); }) },
            { "/company/getComments", c => InLib(c, c["fileId"], 1, (l, n) => Ok(new JArray(Db.Rows("comments").Where(r => (string)r["fileId"] == n.id)))) },
            { "/company/getFileUsedRecordDataPage", c => InLib(c, c["fileId"], 8, (l, n) => Ok(Page(c, Db.Rows("usedRecords").Where(r => (string)r["fileId"] == n.id).OrderByDescending(r => (string)r["cTime"])))) },
            { "/company/getAllNewPermissions", c => InLib(c, c["libNodeId"], -1, (l, n) => Ok(new JObject {
                { "extraUsers", new JArray(Db.Seed.users.Select(u => new JObject { { "id", u.userId }, { "libId", l["id"] }, { "userId", u.userId }, { "userName", u.name }, { "relationStatus", -1 } })) },
                { "companyLibPermissions", new JArray(Db.Rows("libPerms").Where(p => (string)p["libNodeId"] == n.id)) } })) },
            { "/company/confNewLibraryNode", c => InLib(c, c["libNodeId"], -1, (l, n) => {
                Db.Rows("libPerms").RemoveAll(p => (string)p["libNodeId"] == n.id);
                foreach (JObject p in JArray.Parse(c["companyLibPermStr"] == "" ? "[]" : c["companyLibPermStr"]))
                {
                    User u = Db.UserById((string)p["userId"]);
                    if (u == null && ((int?)p["type"] != 1 || Row("memberGroups", (string)p["userId"]) == null)) continue;
                    p["id"] = Store.NewId(); p["libNodeId"] = n.id; p["userName"] = u?.name ?? (string)p["userName"]; p["permission"] = ((string)p["permission"] ?? "").PadRight(9, '0').Substring(0, 9);
                    Db.Rows("libPerms").Add(p);
                }
                Db.Save();
                return Ok(null); }) },
            { "/company/nodeInheritpPerm", c => InLib(c, c["libNodeId"], -1, (l, n) => { Db.Rows("libPerms").RemoveAll(p => (string)p["libNodeId"] == n.id); Db.Save(); return Ok(null); }) },
            { "/company/addBannerUsers", c => InLib(c, c["nodeId"], -1, (l, n) => {
                foreach (var u in Split(c["userIds"]).Select(Db.UserById).Where(u => u != null))
                {
                    Db.Rows("libPerms").RemoveAll(p => (string)p["libNodeId"] == n.id && (string)p["userId"] == u.userId);
                    Db.Rows("libPerms").Add(new JObject { { "id", Store.NewId() }, { "libNodeId", n.id }, { "userId", u.userId }, { "userName", u.name }, { "permission", "000000000" }, { "type", 0 } });
                }
                Db.Save();
                return Ok(null); }) },
            { "/company/exportCompanyPermission", c => Lib(c["libId"]) is JObject l && Manages(l, c)
                ? Bytes(Encoding.UTF8.GetBytes("节点\t用户\t权限\r\n" + string.Concat(Db.Rows("libPerms").Where(p => Within(Db.FileById((string)p["libNodeId"]), LibRoot(l)))
                    .Select(p => Db.FileById((string)p["libNodeId"]).fileName + "\t" + p["userName"] + "\t" + p["permission"] + "\r\n"))), l["libName"] + "权限信息.xls")
                : (object)Fail("只有文库管理员可以执行该操作") },
            { "/company/getCompanyNoticeDataPage", c => Lib(c["libId"]) is JObject l && LibPerm(l, LibRoot(l), c)[0] == '1'
                ? Ok(Page(c, Db.Rows("libNotices").Where(r => (string)r["libId"] == c["libId"]).OrderByDescending(r => (string)r["cTime"]))) : Fail("文库不存在") },
            { "/company/createCompanyNotice", c => {
                if (!(Lib(c["libId"]) is JObject l) || !Manages(l, c)) return Fail("只有文库管理员可以执行该操作");
                if (c["content"].Trim() == "") return Fail("公告内容不能为空");
                Db.Rows("libNotices").Add(new JObject { { "id", Store.NewId() }, { "libId", l["id"] }, { "libNodeId", c["libNodeId"] }, { "content", c["content"] }, { "userName", c.User.name }, { "cTime", Store.Now() } });
                Db.Save();
                return Ok(null); } },
            { "/company/clearCompanyNotices", c => LibNotices(c, r => (string)r["libId"] == c["libId"]) },
            { "/company/deleteCompanyNoticeIds", c => LibNotices(c, r => Split(c["companyNoticeIds"]).Contains((string)r["id"])) },
            { "/company/insertApproval", c => {
                var files = Split(c["fileIds"]).Select(Db.FileById).ToList();
                var l = files.Count == 0 || files.Any(f => f == null || f.ownerType != "1") ? null : Lib(files[0].ownerId);
                if (l == null || files.Any(f => LibPerm(l, f, c)[1] != '1')) return Fail("文件不存在");
                if (c["reason"].Length > 500) return Fail("申请理由不能超过500字");
                Db.Rows("approvals").Add(new JObject { { "id", Store.NewId() }, { "reason", c["reason"] }, { "cTime", Store.Now() }, { "status", "0" }, { "stopReason", "" },
                    { "applyUserId", c.User.userId }, { "applyUserName", c.User.name }, { "targetUserId", l["managerId"] },
                    { "approvalId", "" }, { "approvalType", "0" }, { "fileIds", new JArray(files.Select(f => f.id)) } });
                Db.Save();
                return Ok(null); } },
            { "/company/getCompanyPend", c => Ok(new JArray(Db.Rows("approvals").Where(a => (string)a["targetUserId"] == c.User.userId && (string)a["status"] == "0").Select(ApprovalJson))) },
            { "/company/getCompanyChecked", c => Ok(new JArray(Db.Rows("approvals").Where(a => (string)a["status"] != "0" && ((string)a["targetUserId"] == c.User.userId || (string)a["applyUserId"] == c.User.userId)).Select(ApprovalJson))) },
            { "/company/getCompanyUserApply", c => Ok(new JArray(Db.Rows("approvals").Where(a => (string)a["applyUserId"] == c.User.userId).Select(ApprovalJson))) },
            { "/company/getApplyInfo", c => Approval(c, c["applyId"], a => Ok(ApprovalJson(a))) },
            { "/company/auditApply", c => Approval(c, c["applyId"], a => {
                if ((string)a["targetUserId"] != c.User.userId || (string)a["status"] != "0") return Fail("该申请不能审批");
                a["status"] = c["status"] == "1" ? "1" : "2"; a["stopReason"] = c["reason"]; a["approvalId"] = a["id"];
                Db.State.letters.Add(new Letter { id = Store.NewId(), userId = (string)a["applyUserId"], type = "4", createTime = Store.Now(), title = "出库审批", content = "您的出库申请已" + (c["status"] == "1" ? "通过" : "被拒绝") });
                Db.Save();
                return Ok(null); }) },
            { "/company/deleteCompanyApproval", c => {
                var found = Split(c["ids"] + "," + c["approvalIds"]).Select(id => Row("approvals", id)).ToList();
                if (found.Count == 0 || found.Any(a => a == null || (string)a["applyUserId"] != c.User.userId && (string)a["targetUserId"] != c.User.userId)) return Fail("申请不存在");
                found.ForEach(a => Db.Rows("approvals").Remove(a));
                Db.Save();
                return Ok(null); } },
            { "/company/updateCompanyApproval", c => Approval(c, c["id"], a => {
                if ((string)a["applyUserId"] != c.User.userId || (string)a["status"] != "1") return Fail("该申请未通过审批");
                FileNode to = Db.FileById(c["toId"]);
                if (c["toId"] != "" && (to == null || to.ownerId != c.User.userId || to.fileType != 0)) return Fail("目标文件夹不存在");
                string space = to == null ? c.Space : to.ownerType;
                foreach (var f in ApprovedFiles(a)) CopyTree(f, c["toId"], c.User.userId, space, UniqueName(c.User.userId, space, c["toId"], f.fileName));
                Db.Save();
                return Ok(null); }) },
            { "/company/downloadCompanyApproval", c => Approval(c, c["id"], a => {
                if ((string)a["applyUserId"] != c.User.userId || (string)a["status"] != "1") return Fail("该申请未通过审批");
                var files = ApprovedFiles(a);
                if (files.Count == 1) return Download(c, files[0]);
                using (var ms = new MemoryStream())
                {
                    using (var zip = new ZipArchive(ms, ZipArchiveMode.Create))
                        foreach (var f in files.Where(f => f.fileType == 1))
                            using (var e = zip.CreateEntry(f.fileName).Open()) { byte[] b = File.ReadAllBytes(Db.ContentPath(f)); e.Write(b, 0, b.Length); }
                    return Bytes(ms.ToArray(), a["id"] + ".zip");
                } }) },
            { "/company/copyCompanyFile", c => InLib(c, c["toNodeId"], 3, (l, n) => { c.Args["fromid"] = c["fromId"]; c.Args["toid"] = n.id; return Copy(c); }) },
            { "/company/moveEnterCompanyFile", c => InLib(c, c["toNodeId"], 3, (l, n) => { c.Args["fromid"] = c["fromId"]; c.Args["toid"] = n.id; return Move(c); }) },
            { "/company/moveCompanyToCompany", c => InLib(c, c["toNodeId"], -1, (l, n) => { c.Args["fromid"] = c["fromNodeId"]; c.Args["toid"] = n.id; return Move(c); }) },
            { "/company/moveOutCompanyFile", c => InLib(c, Split(c["fromNodeId"]).FirstOrDefault() ?? "", -1, (l, n) => {
                var from = Split(c["fromNodeId"]).Select(Db.FileById).ToList();
                if (from.Any(f => f == null || f.ownerId != (string)l["id"])) return Fail("文件不存在");
                FileNode to = Db.FileById(c["toId"]);
                if (c["toId"] != "" && (to == null || to.ownerId != c.User.userId || to.fileType != 0)) return Fail("目标文件夹不存在");
                string space = to == null ? (c["ownerType"] == "" ? "0" : c["ownerType"]) : to.ownerType;
                foreach (var f in from) { f.parentId = c["toId"]; foreach (var x in Db.Descendants(f).Concat(new[] { f })) { x.ownerId = c.User.userId; x.ownerType = space; } }
                Db.Save();
                return Ok(null); }) },
            { "/cooperation/index", c => Ok(new JArray(Db.Rows("coops").Where(p => Role(p, c) != "" && (c["state"] == "" || (string)p["state"] == c["state"]))
                .OrderBy(p => (string)p["createTime"]).Select(p => CoopJson(p, c)))) },
            { "/cooperation/upload", c => { c.OwnerType = "7"; c.Args["size"] = (c.FileData?.Length ?? 0).ToString(); c.Args["parentId"] = ""; c.Args["needReplace"] = "true"; return Upload(c); } },
            { "/cooperation/deleteByFlash", c => Own(c, c["fileIds"], f => { if (f.ownerType == "7") Purge(f); }) },
            { "/cooperation/create", c => SaveCoop(c, null) },
            { "/cooperation/updateCooperationInfo", c => Coop(c, c["coopId"], "1", p => SaveCoop(c, p)) },
            { "/cooperation/getEnterCoop", c => Coop(c, c["coopId"], "", p => Ok(new JArray(Sort(Db.Kids("").Where(f => f.ownerId == (string)p["id"] && f.ownerType == "7"), c)
                .Select(f => new JObject { { "fileObject", FileJson(f) }, { "coopId", p["id"] }, { "terminated", p["terminated"].Any(x => (string)x == f.id) } })))) },
            { "/cooperation/submitdocbyeditor", c => Coop(c, c["id"], "3", p => Submit(c, p, c["fileId"], null, "editor")) },
            { "/cooperation/submitCooperInterDoc", c => Coop(c, c["coopId"], "3", p => Submit(c, p, c["oldFileId"], Db.FileById(c["fileId"]), "editor")) },
            { "/cooperation/submitdocbyintegertor", c => Coop(c, c["id"] != "" ? c["id"] : c["coopId"], "2", p => Submit(c, p, c["oldFileId"], Db.FileById(c["fileId"]), "integeration")) },
            { "/cooperation/integration", c => Coop(c, c["coopId"], "2", p => Submit(c, p, c["fileId"], null, "integeration")) },
            { "/cooperation/getEditorManagerFile", c => Coop(c, c["coopId"], "", p => Ok(new JArray(Db.Rows("submissions").Where(s => (string)s["coopId"] == (string)p["id"] && (string)s["fileId"] == c["fileId"])))) },
            { "/cooperation/getIntegerModifyInfo", c => Coop(c, c["coopId"], "", p => Ok(new JArray(Db.Rows("submissions")
                .Where(s => (string)s["coopId"] == (string)p["id"] && (string)s["fileId"] == c["fileId"] && (string)s["role"] == "integeration" && Db.FileById((string)s["fileId"]) != null)
                .Select(s => new JObject { { "fileObject", FileJson(Db.FileById((string)s["fileId"])) }, { "fileInfo", s } })))) },
            { "/cooperation/terminateCoopFile", c => Coop(c, c["coopId"], "1", p => {
                if (!p["terminated"].Any(x => (string)x == c["fileId"])) ((JArray)p["terminated"]).Add(c["fileId"]);
                if (Db.Kids("").Where(f => f.ownerId == (string)p["id"] && f.ownerType == "7").All(f => p["terminated"].Any(x => (string)x == f.id))) { p["state"] = "completed"; p["closedTime"] = Store.Now(); }
                Db.Save();
                return Ok(null); }) },
            { "/cooperation/copyCoopFile", c => {
                var from = Split(c["fileIds"]).Select(Db.FileById).ToList();
                if (from.Count == 0 || from.Any(f => f == null || f.ownerType != "7" || Row("coops", f.ownerId) is JObject p && Role(p, c) == "")) return Fail("文件不存在");
                c.OwnerId = from[0].ownerId; c.OwnerType = "7";
                if (Db.FileById(c["targetFileId"]) is FileNode to && to.ownerId == c.User.userId && to.fileType == 0 || c["targetFileId"] == "")
                {
                    foreach (var f in from) CopyTree(f, c["targetFileId"], c.User.userId, c["targetFileId"] == "" ? (c["ownerType"] == "" ? "0" : c["ownerType"]) : Db.FileById(c["targetFileId"]).ownerType);
                    Db.Save();
                    return Ok(null);
                }
                return Fail("目标文件夹不存在"); } },
            { "/cooperation/getVersonFile", c => { var f = Db.FileById(c["coopFileId"]); return f != null && Row("coops", f.ownerId) is JObject p && Role(p, c) != "" ? Versions(WithOwner(c, f, "coopFileId")) : Fail("文件不存在"); } },
        };

        static JObject Lib(string id) { return Db.Seed.libraries.FirstOrDefault(l => (string)l["id"] == id); }
        static bool Manages(JObject l, Call c) { return (string)l["managerId"] == c.User.userId; }

        static FileNode LibRoot(JObject l)
        {
            string id = l["id"] + "-root";
            FileNode root = Db.FileById(id);
            if (root == null) Db.State.files.Add(root = new FileNode { id = id, ownerId = (string)l["id"], ownerType = "1", fileName = (string)l["libName"], ctime = Store.Now(), mtime = Store.Now() });
            return root;
        }

        static JObject LibJson(JObject l, Call c)
        {
            var json = (JObject)l.DeepClone();
            json.Remove("defaultPermission");
            json["libNodeId"] = LibRoot(l).id;
            json["libStatus"] = (int?)Row("libStates", (string)l["id"])?["status"] ?? (int?)l["libStatus"] ?? 1;
            json["managerName"] = NameOf((string)l["managerId"], false);
            json["rootPermission"] = LibPerm(l, LibRoot(l), c);
            json["auditType"] = (int?)l["auditType"] ?? 0;
            return json;
        }

        static string LibPerm(JObject l, FileNode n, Call c)
        {
            if (Manages(l, c)) return AllLibRights;
            for (var f = n; f != null; f = Db.FileById(f.parentId))
            {
                var rows = Db.Rows("libPerms").Where(p => (string)p["libNodeId"] == f.id).ToList();
                var row = rows.FirstOrDefault(p => (string)p["userId"] == c.User.userId) ?? rows.FirstOrDefault(p => (int?)p["type"] == 1 && InMemberGroup((string)p["userId"], c.User.userId, 0));
                if (row != null) return (string)row["permission"];
                if (f.id == LibRoot(l).id) break;
            }
            return ((string)l["defaultPermission"] ?? "110000000").PadRight(9, '0');
        }

        static JObject LibView(JObject l, FileNode f, Call c)
        {
            return new JObject { { "fileId", f.id }, { "nodeId", f.id }, { "fileType", f.fileType }, { "fileName", f.fileName }, { "mtime", f.mtime }, { "parentId", f.parentId },
                { "fileSize", f.fileType == 1 ? f.size : Db.Descendants(f).Sum(x => x.size) }, { "isFavorite", (bool?)Row("receipts", "fav-" + f.id + "-" + c.User.userId)?["read"] ?? false },
                { "nodeType", f.fileType == 1 ? 1 : Db.Rows("libNodes").Any(r => (string)r["id"] == f.id) || f.parentId == "" ? 0 : 1 }, { "managerId", l["managerId"] },
                { "permission", LibPerm(l, f, c) }, { "auditType", (int?)l["auditType"] ?? 0 }, { "enterLevel", PathOf(f).Count(ch => ch == '/') }, { "attaCount", f.fileType == 1 ? Db.Kids(f.id).Count() : 0 },
                { "evaCount", Db.Rows("comments").Count(r => (string)r["fileId"] == f.id) } };
        }

        /// Library calls on a node or file: the library must be open, the caller needs the right at `need`
        /// (-1: only the manager); the call then works in the library's space.
        static object InLib(Call c, string nodeId, int need, Func<JObject, FileNode, object> work)
        {
            FileNode n = Db.FileById(nodeId);
            JObject l = n == null || n.ownerType != "1" ? null : Lib(n.ownerId);
            if (l == null || n.deleteTime != null) return Fail("文件不存在");
            if ((int)LibJson(l, c)["libStatus"] != 1 && !Manages(l, c)) return Fail("文库已关闭");
            if (need < 0 ? !Manages(l, c) : LibPerm(l, n, c)[need] != '1') return Fail("没有操作权限");
            c.OwnerId = (string)l["id"];
            c.OwnerType = "1";
            return work(l, n);
        }

        static object NodeKind(Call c, int kind)
        {
            foreach (var f in Split(c["nodeIds"]).Select(Db.FileById).Where(f => f != null && f.fileType == 0 && f.ownerType == "1"))
            {
                Db.Rows("libNodes").RemoveAll(r => (string)r["id"] == f.id);
                if (kind == 0) Db.Rows("libNodes").Add(new JObject { { "id", f.id } });
            }
            Db.Save();
            return Ok(null);
        }

        static object Used(Call c, FileNode f, string type, object reply)
        {
            if (c["startPos"] == "" || c["startPos"] == "0")
            {
                Db.Rows("usedRecords").Add(new JObject { { "id", Store.NewId() }, { "fileId", f.id }, { "userName", c.User.name }, { "cTime", Store.Now() }, { "type", type } });
                Db.Save();
            }
            return reply;
        }

        /// page (1-based) of `count` rows: {currentPage, totalRecords, pageTotal, datas}.
        static JObject Page(Call c, IEnumerable<JObject> rows)
        {
            var all = rows.ToList();
            int count = Math.Max(1, int.TryParse(c["count"], out count) ? count : 20), total = Math.Max(1, (all.Count + count - 1) / count), page;
            page = Math.Min(total, Math.Max(1, int.TryParse(c["page"], out page) ? page : 1));
            return new JObject { { "currentPage", page }, { "totalRecords", all.Count }, { "pageTotal", total }, { "datas", new JArray(all.Skip((page - 1) * count).Take(count)) } };
        }

        static object LibNotices(Call c, Func<JObject, bool> which)
        {
            var found = Db.Rows("libNotices").Where(which).ToList();
            if (found.Any(r => !Manages(Lib((string)r["libId"]), c))) return Fail("只有文库管理员可以执行该操作");
            found.ForEach(r => Db.Rows("libNotices").Remove(r));
            Db.Save();
            return Ok(null);
        }

        static List<FileNode> ApprovedFiles(JObject a) { return a["fileIds"].Select(id => Db.FileById((string)id)).Where(f => f != null && f.deleteTime == null).ToList(); }

        static JObject ApprovalJson(JObject a)
        {
            var json = (JObject)a.DeepClone();
            json["fileObjectList"] = new JArray(ApprovedFiles(a).Select(FileJson));
            return json;
        }

        static object Approval(Call c, string id, Func<JObject, object> work)
        {
            JObject a = Row("approvals", id);
            return a == null || (string)a["applyUserId"] != c.User.userId && (string)a["targetUserId"] != c.User.userId ? Fail("申请不存在") : work(a);
        }

        /// The caller's role in a cooperation: 1 creator, 2 integrator, 3 editor, 4 reader, "" none.
        static string Role(JObject p, Call c)
        {
            string me = c.User.userId;
            return (string)p["creatorId"] == me ? "1" : (string)p["integerationId"] == me ? "2" : p["editors"].Any(x => (string)x == me) ? "3" : p["readers"].Any(x => (string)x == me) ? "4" : "";
        }

        static JObject UserView(string id) { return new JObject { { "userId", id }, { "userName", NameOf(id, false) } }; }

        static JObject CoopJson(JObject p, Call c)
        {
            return new JObject { { "id", p["id"] }, { "name", p["name"] }, { "description", p["description"] }, { "contentPath", "" }, { "state", p["state"] }, { "createTime", p["createTime"] },
                { "updateTime", p["updateTime"] }, { "closedTime", p["closedTime"] }, { "pathId", "" }, { "currentUserType", Role(p, c) }, { "creator", UserView((string)p["creatorId"]) },
                { "integeration", UserView((string)p["integerationId"]) }, { "readers", new JArray(p["readers"].Select(x => UserView((string)x))) },
                { "editors", new JArray(p["editors"].Select(x => UserView((string)x))) },
                { "files", new JArray(Db.Kids("").Where(f => f.ownerId == (string)p["id"] && f.ownerType == "7").Select(FileJson)) } };
        }

        /// Creates (p null) or updates a cooperation; files already in it stay, named ones are copied in.
        static object SaveCoop(Call c, JObject p)
        {
            if (c["name"].Trim() == "") return Fail("协作名称不能为空");
            if (Db.UserById(c["integeration"]) == null) return Fail("请选择整合人");
            var files = Split(c["files"]).Select(Db.FileById).Where(f => p == null || f == null || f.ownerId != (string)p["id"]).ToList();
            if (files.Any(f => f == null || f.fileType != 1 || f.ownerId != c.User.userId && !MaySend(c, f))) return Fail("文件不存在");
            if (p == null)
            {
                p = new JObject { { "id", Store.NewId() }, { "creatorId", c.User.userId }, { "state", "going" }, { "createTime", Store.Now() }, { "closedTime", "" }, { "terminated", new JArray() } };
                Db.Rows("coops").Add(p);
            }
            p["name"] = c["name"]; p["description"] = c["describe"]; p["integerationId"] = c["integeration"]; p["updateTime"] = Store.Now();
            p["editors"] = new JArray(Split(c["editors"]).Where(u => Db.UserById(u) != null).Distinct());
            p["readers"] = new JArray(Split(c["reads"]).Where(u => Db.UserById(u) != null).Distinct());
            foreach (var f in files)
            {
                CopyTree(f, "", (string)p["id"], "7", UniqueName((string)p["id"], "7", "", f.fileName));
                if (f.ownerType == "7" && f.ownerId == c.User.userId) Purge(f);
            }
            foreach (var u in p["editors"].Concat(p["readers"]).Concat(new[] { p["integerationId"] }).Select(x => (string)x).Distinct().Where(u => u != c.User.userId))
                Db.State.letters.Add(new Letter { id = Store.NewId(), userId = u, type = "3", createTime = Store.Now(), title = "协作撰文", content = c.User.name + "邀请您参与协作“" + p["name"] + "”" });
            Db.Save();
            return Ok(CoopJson(p, c));
        }

        /// A cooperation the caller takes part in, at most `role` (1 creator … 4 reader; "" any) where given.
        static object Coop(Call c, string id, string role, Func<JObject, object> work)
        {
            JObject p = Row("coops", id);
            string mine = p == null ? "" : Role(p, c);
            if (mine == "") return Fail("协作不存在");
            if (role != "" && string.CompareOrdinal(mine, role) > 0) return Fail("没有操作权限");
            if ((string)p["state"] != "going" && role != "") return Fail("协作已结束");
            return work(p);
        }

        /// An editor's or the integrator's submission for a cooperation file; with `from` its content replaces the file's (the old one kept as a version).
        static object Submit(Call c, JObject p, string fileId, FileNode from, string role)
        {
            var target = Split(fileId).Select(Db.FileById).ToList();
            if (target.Count == 0 || target.Any(f => f == null || f.ownerId != (string)p["id"])) return Fail("文件不存在");
            if (from != null)
            {
                if (from.fileType != 1 || !MaySend(c, from) && from.ownerId != (string)p["id"]) return Fail("提交的文件不存在");
                if (Path.GetExtension(from.fileName) != Path.GetExtension(target[0].fileName)) return Fail("提交的文件类型与原文件不一致");
                Snapshot(target[0]);
                File.Copy(Db.ContentPath(from), Db.ContentPath(target[0]), true);
                target[0].size = from.size; target[0].hash = from.hash; target[0].mtime = Store.Now(); target[0].creatorId = c.User.userId;
            }
            foreach (var f in target)
                Db.Rows("submissions").Add(new JObject { { "id", Store.NewId() }, { "coopId", p["id"] }, { "fileId", f.id }, { "role", role }, { "userId", c.User.userId },
                    { "userName", c.User.name }, { "fileName", f.fileName }, { "cTime", Store.Now() } });
            p["updateTime"] = Store.Now();
            Db.Save();
            return Ok(null);
        }

        static Call WithOwner(Call c, FileNode f, string key) { c.OwnerId = f.ownerId; c.OwnerType = f.ownerType; c.Args["fileId"] = c[key]; return c; }
    }
}
