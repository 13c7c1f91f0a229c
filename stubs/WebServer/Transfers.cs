// Fast transfers (FFT) and share links of the stand-in. An FFT (table "ffts") is a snapshot copy of the
// sent files in the sender's transfer space (ownerType 6) with its settings (readNumber, readPassword,
// readValidDate, uploadPassword, uploadValidDate, linkType 1 download / 2 upload too, ftpStatus 0 open /
// 1 closed, 2 = expired); each receiving user gets one relation per file (table "relations").
// A share link (table "links") names files and its outerLinkInfo; mail is not sent (no mail server).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace WebServer
{
    static partial class Routes
    {
        static readonly Dictionary<string, Func<Call, object>> TransferTable = new Dictionary<string, Func<Call, object>> {
            { "/FFTShare/createFFTForFileIds", c => NewFft(c, Split(c["fileIds"]).Select(Db.FileById).ToList()) },
            { "/share/saveShareFtp", c => NewFft(c, Split(c["fileIds"]).Select(Db.FileById).ToList()) },
            { "/FFTShare/createFFTForCheckCode", c => {
                FileNode same = Db.State.files.FirstOrDefault(f => f.fileType == 1 && f.hash == c["hash"].ToLowerInvariant() && System.IO.File.Exists(Db.ContentPath(f)));
                if (same == null) return Fail("");
                c.OwnerType = "6";
                c.Args["parentId"] = "";
                c.Args["fileName"] = UniqueName(c.User.userId, "6", "", BaseName(c["fileName"]));
                FileNode node = Keep(c, null, Db.ContentPath(same), false);
                return NewFft(c, new List<FileNode> { node }, false); } },
            { "/FFTShare/createFFTForUploadFile", FftUpload },
            { "/FFTShare/getShareFFT", c => Ok(new JArray(Sort(Db.Rows("ffts").Where(x => (string)x["ownerId"] == c.User.userId && Matches(c, x, "floadName", "outerLinkDate")), c, "outerLinkDate").Select(FftView))) },
            { "/share/getShareFtp", c => Ok(new JArray(Sort(Db.Rows("ffts").Where(x => (string)x["ownerId"] == c.User.userId), c, "floadName").Select(FftView))) },
            { "/FFTShare/getReceiveFFT", c => Ok(new JArray(Sort(Db.Rows("relations").Where(r => (string)r["targetId"] == c.User.userId && (int)r["status"] == 0
                && Matches(c, r, "fileName", "receiveTime")), c, "receiveTime").Select(RelationView))) },
            { "/FFTShare/closeFFT", c => OwnFfts(c, c["outerId"], x => x["ftpStatus"] = "1") },
            { "/FFTShare/openFFT", c => OwnFfts(c, c["outerId"], x => x["ftpStatus"] = "0") },
            { "/FFTShare/deleteFFTShare", c => OwnFfts(c, c["outerIds"], x => {
                Db.Rows("ffts").Remove(x);
                Db.Rows("relations").RemoveAll(r => (string)r["outerLinkId"] == (string)x["id"]);
                var f = Db.FileById((string)x["fileId"]);
                if (f != null) Purge(f); }) },
            { "/share/updateShareFtp", c => {
                var info = JObject.Parse(c["outerLinkInfo"]);
                return OwnFfts(c, (string)info["id"], x => { foreach (var key in new[] { "readNumber", "readPassword", "readValidDate", "uploadPassword", "uploadValidDate", "linkType" }) x[key] = (string)info[key] ?? ""; }); } },
            { "/FFTShare/addFFTUserGroup", c => OwnFfts(c, c["outerLinkId"], x => { }, first => {
                var rels = Split(c["outerLinkId"]).SelectMany(id => AddReceivers(c, Row("ffts", id))).ToList();
                Db.Save();
                return Ok(new JObject { { "fftRelationInfos", new JArray(rels.Select(RelationView)) } }); }) },
            { "/share/addFileToFTP", c => OwnFfts(c, c["ftpId"], x => {
                var fold = Db.FileById((string)x["fileId"]);
                foreach (var f in Split(c["fromIds"]).Select(Db.FileById).Where(f => f != null && f.ownerId == c.User.userId && fold.fileType == 0))
                    CopyTree(f, fold.id, fold.ownerId, "6", UniqueName(fold.ownerId, "6", fold.id, f.fileName)); }) },
            { "/share/enterShareFtp", c => { c.OwnerType = "6"; c.Args["parentId"] = c["fileId"]; var list = (JObject)FileList(c);
                foreach (JObject f in list["data"]) f["ObjData"] = new JObject { { "fileId", f["id"] } };
                return list; } },
            { "/share/checkHashCode", c => { c.OwnerType = "6"; return CheckHashCode(c); } },
            { "/share/uploadShareFile", c => { c.OwnerType = "6"; return Upload(c); } },
            { "/share/createAssignTypeFile", c => { c.OwnerType = "6"; return CreateFile(c); } },
            { "/share/delete", c => Own(c, c["fileId"], f => { f.deleteTime = Store.Now(); f.delOperatorId = c.User.userId; }) },
            { "/FFTShare/revocationFFT", c => {
                var rels = Split(c["fftRelationIds"]).Select(id => Row("relations", id)).ToList();
                if (rels.Count == 0 || rels.Any(r => r == null || (string)r["senderId"] != c.User.userId)) return Fail("该FFT已被删除");
                rels.ForEach(r => r["status"] = 1);
                Db.Save();
                return Ok(new JArray(rels.Select(r => r["outerLinkId"]).Distinct())); } },
            { "/FFTShare/receiveFileForUser", c => Received(c, c["fftRelationId"], (r, x, f) => Receive(c, r, x, f)) },
            { "/FFTShare/receiveFileForCreator", c => OwnFfts(c, c["outerId"], x => { }, x => Receive(c, null, x, Db.FileById((string)x["fileId"]))) },
            { "/FFTShare/checkFileExit", c => Received(c, c["fftRelationId"], (r, x, f) => {
                var target = Db.FileById(c["fileId"]);
                if (target == null || target.deleteTime != null) return Fail("文件不存在，可能已被删除或移动");
                var json = FileJson(target);
                json["fileSize"] = target.size;
                return Ok(json); }) },
            { "/FFTShare/download", c => Received(c, c["fftRelationId"], (r, x, f) => Within(Db.FileById(c["fileId"]), f) ? Download(c) : Fail("文件不存在")) },
            { "/share/downloadShareFile", c => {
                var f = Db.FileById(c["fileId"]);
                return MaySend(c, f) ? Download(c, f) : Fail("文件不存在"); } },
            { "/FFTShare/userfilelist", c => Received(c, c["fftRelationId"], (r, x, f) => {
                FileNode parent = c["parentId"] == "" ? null : Db.FileById(c["parentId"]);
                if (parent != null && !Within(parent, f)) return Fail("文件不存在");
                return Ok(new JArray((parent == null ? new[] { f } : Sort(Db.Kids(parent.id), c)).Select(FileJson))); }) },
            { "/FFTShare/openParentFloadForFile", c => Received(c, c["fftRelationId"], (r, x, f) => {
                var target = Db.FileById((string)r["targetFileId"]);
                return target == null || target.deleteTime != null ? Fail("文件不存在，可能已被删除或移动") : Ok(new JArray(Sort(Db.Kids(target.parentId).Where(k => k.ownerId == target.ownerId && k.ownerType == target.ownerType), c).Select(FileJson))); }) },
            { "/FFTShare/openParentFloadForShare", c => Received(c, c["fftRelationId"], (r, x, f) => {
                c.Args["parentId"] = (string)r["targetParentId"];
                c.Args["shareId"] = (string)r["targetShareId"];
                return InShare(c, 1, (s, p) => Ok(new JArray(Sort(Db.Kids(p.id), c).Select(k => ShareView(s, k, c))))); }) },
            { "/FFTShare/deleteReceiveFFT", c => {
                var rels = Split(c["fftRelationIds"]).Select(id => Row("relations", id)).ToList();
                if (rels.Count == 0 || rels.Any(r => r == null || (string)r["targetId"] != c.User.userId)) return Fail("该FFT已被删除");
                foreach (var r in rels)
                {
                    r["status"] = 2;
                    var target = Db.FileById((string)r["targetFileId"]);
                    if (c["includeFile"].ToLowerInvariant() == "true" && target != null && target.ownerId == c.User.userId) { target.deleteTime = Store.Now(); target.delOperatorId = c.User.userId; }
                }
                Db.Save();
                return Ok(null); } },
            { "/FFTShare/checkUploadPassWd", c => {
                var x = Row("ffts", c["outerLinkId"]) ?? Row("ffts", (string)Row("relations", c["outerLinkId"])?["outerLinkId"]);
                return x == null ? Fail("该FFT已被删除") : UploadRefusal(x, c["passWd"]) is string refuse ? Fail(refuse) : Ok(null); } },
            { "/FFTShare/uploadFileForFFTShare", c => Received(c, c["fftRelationId"], (r, x, f) => {
                string refuse = UploadRefusal(x, c["passWd"]);
                FileNode parent = c["parentId"] == "" ? f : Db.FileById(c["parentId"]);
                if (refuse == null && (parent == null || parent.fileType != 0 || !Within(parent, f))) refuse = "该FFT不能上传文件";
                if (refuse != null) return Fail(refuse, -1);
                c.OwnerId = parent.ownerId;
                c.OwnerType = parent.ownerType;
                c.Args["parentId"] = parent.id;
                return Upload(c); }) },
            { "/share/saveLink", c => Link(c) is JObject link ? Ok(link) : Fail("文件不存在") },
            { "/share/createLink", c => { if (!(Link(c) is JObject link)) return Fail("文件不存在"); SetLink(c, link, c.Args); return Ok(link); } },
            { "/share/updateLink", c => {
                var info = JObject.Parse(c["linkInfo"]);
                var link = Row("links", (string)info["id"]);
                if (link == null || (string)link["ownerId"] != c.User.userId) return Fail("外链不存在");
                var values = new System.Collections.Specialized.NameValueCollection();
                foreach (var p in info.Properties()) values[p.Name] = p.Value.Type == JTokenType.Null ? "" : p.Value.ToString();
                values["userList"] = c["userList"];
                SetLink(c, link, values);
                return Ok(link); } },
            { "/share/showLink", c => Ok(new JArray(Sort(Db.Rows("links").Where(l => (string)l["ownerId"] == c.User.userId), c, "shareTime"))) },
            { "/share/delLink", c => {
                var found = Split(c["outerIds"]).Select(id => Row("links", id)).ToList();
                if (found.Count == 0 || found.Any(l => l == null || (string)l["ownerId"] != c.User.userId)) return Fail("外链不存在");
                found.ForEach(l => Db.Rows("links").Remove(l));
                Db.Save();
                return Ok(null); } },
            { "/share/getShareFileList", c => {
                var link = Row("links", c["outerLinkId"]);
                return link == null ? Fail("外链不存在") : Ok(new JArray(link["fileIds"].Select(id => Db.FileById((string)id)).Where(f => f != null).Select(FileJson))); } },
            { "/share/sendEmail", c => {
                var link = Row("links", c["outerLinkId"]);
                if (link == null || (string)link["ownerId"] != c.User.userId) return Fail("外链不存在");
                var bad = c["email"].Split(';').Select(e => e.Trim()).Where(e => e != "" && !System.Text.RegularExpressions.Regex.IsMatch(e, @"^[^@\s]+@[^@\s]+\.[^@\s]+$")).FirstOrDefault();
                return c["email"].Trim(';', ' ') == "" ? Fail("请输入邮箱地址") : bad != null ? Fail("邮箱地址格式错误：" + bad) : Ok(null); } },
        };

        /// The caller may send files he owns, can download from a share he sees or that reached him through an FFT.
        static bool MaySend(Call c, FileNode f)
        {
            if (f == null || f.deleteTime != null) return false;
            if (f.ownerId == c.User.userId) return true;
            if (Db.Rows("ffts").Any(x => Within(f, Db.FileById((string)x["fileId"]))
                && Db.Rows("relations").Any(r => (string)r["outerLinkId"] == (string)x["id"] && (string)r["targetId"] == c.User.userId && (int)r["status"] == 0))) return true;
            if (f.ownerType == "1" && Lib(f.ownerId) is JObject l) return LibPerm(l, f, c)[1] == '1';
            if (f.ownerType == "7" && Row("coops", f.ownerId) is JObject p) return Role(p, c) != "";
            JObject s = ShareHolding(f);
            string perm = s == null ? null : SharePerm(s, c.User.userId);
            return perm != null && perm.PadRight(5, '0')[4] == '1';
        }

        static string UniqueName(string ownerId, string ownerType, string parentId, string name)
        {
            string stem = System.IO.Path.GetFileNameWithoutExtension(name), ext = System.IO.Path.GetExtension(name), candidate = name;
            for (int i = 1; Db.Children(ownerId, ownerType, parentId).Any(f => f.fileName == candidate); i++) candidate = stem + "(" + i + ")" + ext;
            return candidate;
        }

        /// Copies the files into the sender's transfer space (one file as it is, several in a folder), stores the
        /// FFT with the call's settings and adds the receivers (userIds, groupIds).
        static object NewFft(Call c, List<FileNode> files, bool copy = true)
        {
            if (files.Count == 0 ? c["ftpName"] == "" : files.Any(f => !MaySend(c, f))) return Fail("文件不存在，可能已被删除。");
            string refuse = copy ? OverQuota(c, files.Sum(f => f.size + Db.Descendants(f).Sum(x => x.size)), null) : null;
            if (refuse != null) return Fail(refuse);
            string me = c.User.userId;
            FileNode node;
            if (!copy) node = files[0];
            else if (files.Count == 1) node = CopyTree(files[0], "", me, "6", UniqueName(me, "6", "", c["ftpName"] != "" ? c["ftpName"] : files[0].fileName));
            else
            {
                node = new FileNode { id = Store.NewId(), ownerId = me, ownerType = "6", fileName = UniqueName(me, "6", "", c["ftpName"] != "" ? c["ftpName"] : files[0].fileName + "等" + files.Count + "个文件"),
                    ctime = Store.Now(), mtime = Store.Now(), creatorId = me };
                Db.State.files.Add(node);
                files.ForEach(f => CopyTree(f, node.id, me, "6"));
            }
            string id = Store.NewId(), url = c.Http.Request.Url.GetLeftPart(UriPartial.Authority) + c.Http.Request.Url.AbsolutePath.Split('/').Take(2).Aggregate((a, b) => a + "/" + b) + "/fft/" + id;
            var fft = new JObject { { "id", id }, { "url", url }, { "ownerId", me }, { "fileId", node.id }, { "fileType", node.fileType }, { "floadName", node.fileName },
                { "ftpStatus", "0" }, { "outerLinkDate", Store.Now() }, { "linkType", c["linkType"] == "" ? "1" : c["linkType"] }, { "readNumber", c["readCount"] },
                { "readPassword", c["readPassWd"] }, { "readValidDate", c["readDate"] }, { "uploadPassword", c["uploadPassWd"] != "" ? c["uploadPassWd"] : c["updatePassWd"] },
                { "uploadValidDate", c["uploadDate"] != "" ? c["uploadDate"] : c["updateDate"] }, { "downPassword", "" }, { "readTimes", 0 }, { "multi", copy && files.Count > 1 } };
            Db.Rows("ffts").Add(fft);
            var rels = AddReceivers(c, fft);
            Db.Save();
            var view = FftView(fft);
            view["jsonStr"] = c["jsonStr"];
            view["fftRelationInfos"] = new JArray(rels.Select(RelationView));
            return Ok(view);
        }

        /// One relation per named user (userIds may be JIDs; groupIds discussion or member groups) and FFT file.
        static List<JObject> AddReceivers(Call c, JObject fft)
        {
            var users = Split(c["userIds"]).Select(u => u.Split('@')[0]).ToList();
            foreach (string g in Split(c["groupIds"]).Concat(Split(c["numberGroupIds"])).Concat(Split(c["discuGroupId"])).Select(g => g.Split('@')[0]).Distinct())
            {
                Group talk = Db.State.groups.FirstOrDefault(x => x.id == g);
                users.AddRange(talk != null ? talk.members : Db.Seed.users.Where(u => InMemberGroup(g, u.userId, 0)).Select(u => u.userId));
            }
            FileNode node = Db.FileById((string)fft["fileId"]);
            if (node == null) return new List<JObject>();
            var items = (bool)fft["multi"] ? Db.Kids(node.id).ToList() : new List<FileNode> { node };
            var rels = new List<JObject>();
            foreach (string u in users.Distinct().Where(u => Db.UserById(u) != null))
                foreach (var f in items)
                {
                    var r = Db.Rows("relations").FirstOrDefault(x => (string)x["outerLinkId"] == (string)fft["id"] && (string)x["targetId"] == u && (string)x["fileId"] == f.id);
                    if (r == null)
                    {
                        r = new JObject { { "id", Store.NewId() }, { "outerLinkId", fft["id"] }, { "senderId", c.User.userId }, { "targetId", u }, { "fileId", f.id },
                            { "fileName", f.fileName }, { "fileType", f.fileType }, { "fileSize", f.fileType == 1 ? f.size : Db.Descendants(f).Sum(x => x.size) },
                            { "receiveType", 0 }, { "targetFileId", "" }, { "targetParentId", "" }, { "targetShareId", "" }, { "path", "" }, { "receiveTime", Store.Now() }, { "status", 0 },
                            { "discussId", c["groupIds"] } };
                        Db.Rows("relations").Add(r);
                        if (u != c.User.userId)
                            Db.State.letters.Add(new Letter { id = Store.NewId(), userId = u, type = "0", createTime = Store.Now(), title = "文件快传", content = c.User.name + "向您发送了文件“" + f.fileName + "”" });
                    }
                    rels.Add(r);
                }
            return rels;
        }

        static object FftUpload(Call c)
        {
            if (c.FileData == null)
            {
                FileNode uploaded = Db.State.files.Where(f => f.ownerId == c.User.userId && f.fileType == 1 && f.hash == c["hash"].ToLowerInvariant() && f.deleteTime == null)
                    .OrderByDescending(f => f.mtime).FirstOrDefault();
                return uploaded == null ? Fail("文件未上传完成") : NewFft(c, new List<FileNode> { uploaded });
            }
            c.OwnerType = "6";
            c.Args["parentId"] = "";
            c.Args["fileName"] = UniqueName(c.User.userId, "6", "", BaseName(c["fileName"]));
            var reply = (JObject)Upload(c);
            return (bool)reply["success"] ? NewFft(c, new List<FileNode> { Db.FileById((string)reply["data"]["id"]) }, false) : reply;
        }

        static JObject FftView(JObject x)
        {
            var view = (JObject)x.DeepClone();
            DateTime until;
            if ((string)x["ftpStatus"] == "0" && DateTime.TryParse((string)x["readValidDate"], out until) && until < DateTime.Now) view["ftpStatus"] = "2";
            var node = Db.FileById((string)x["fileId"]);
            view["fileSize"] = node == null ? 0 : node.fileType == 1 ? node.size : Db.Descendants(node).Sum(f => f.size);
            view["userList"] = new JArray(Db.Rows("relations").Where(r => (string)r["outerLinkId"] == (string)x["id"]).Select(r => NameOf((string)r["targetId"], false)).Distinct());
            view["uploadPassWdType"] = (string)x["uploadPassword"] == "" ? 0 : 1;
            view["fileName"] = x["floadName"];
            view["size"] = view["fileSize"];
            view["mtime"] = x["outerLinkDate"];
            return view;
        }

        static JObject RelationView(JObject r)
        {
            var view = (JObject)r.DeepClone();
            var x = Row("ffts", (string)r["outerLinkId"]);
            view["linkType"] = x == null ? "1" : (string)x["linkType"];
            view["uploadPassWdType"] = x == null || (string)x["uploadPassword"] == "" ? 0 : 1;
            view["sourceName"] = NameOf((string)r["senderId"], false);
            view["size"] = r["fileSize"];
            view["mtime"] = r["receiveTime"];
            return view;
        }

        /// Filters of the FFT lists: date (`startDate`, on dateKey), keyword (`key`, in nameKey), kind of file
        /// (`fileExtType` 1 document, 2 picture, 3 video, 4 music, 5 other) and receivers (`objectType` 0 users, 1 a group).
        static bool Matches(Call c, JObject row, string nameKey, string dateKey)
        {
            string name = (string)row[nameKey] ?? "", ext = Path.GetExtension(name).ToLowerInvariant();
            var kinds = new[] { ".doc.docx.xls.xlsx.ppt.pptx.pdf.txt.wps.rtf", ".jpg.jpeg.png.gif.bmp.tif", ".mp4.avi.wmv.mov.mkv.flv.rmvb", ".mp3.wav.wma.flac.aac.ogg" };
            int kind = ext == "" ? 5 : Array.FindIndex(kinds, k => k.Split('.').Contains(ext.TrimStart('.'))) + 1;
            bool toGroup = Db.Rows("relations").Any(r => ((string)r["id"] == (string)row["id"] || (string)r["outerLinkId"] == (string)row["id"]) && (string)r["discussId"] != "");
            return (c["key"] == "" || name.Contains(c["key"])) && (c["startDate"] == "" || string.CompareOrdinal((string)row[dateKey], c["startDate"]) >= 0)
                && (c["fileExtType"] == "" || c["fileExtType"] == "-1" || c["fileExtType"] == (kind == 0 ? 5 : kind).ToString())
                && (c["objectType"] == "" || c["objectType"] == "-1" || c["objectType"] == (toGroup ? "1" : "0"));
        }

        static bool Within(FileNode f, FileNode root)
        {
            for (; f != null; f = Db.FileById(f.parentId)) if (root != null && f.id == root.id) return true;
            return false;
        }

        static object OwnFfts(Call c, string ids, Action<JObject> change, Func<JObject, object> answer = null)
        {
            var found = Split(ids).Select(id => Row("ffts", id)).ToList();
            if (found.Count == 0 || found.Any(x => x == null)) return Fail("该FFT已被删除");
            if (found.Any(x => (string)x["ownerId"] != c.User.userId)) return Fail("只有发送者可以执行该操作");
            if (answer != null) return answer(found[0]);
            found.ForEach(change);
            Db.Save();
            return Ok(null);
        }

        /// A relation of the caller (receiver, or sender) whose FFT still stands, closed or expired aside.
        static object Received(Call c, string relationId, Func<JObject, JObject, FileNode, object> work)
        {
            JObject r = Row("relations", relationId);
            if (r == null || (string)r["targetId"] != c.User.userId && (string)r["senderId"] != c.User.userId) return Fail("该FFT已被删除", r?["fileId"]);
            if ((int)r["status"] == 1) return Fail("已被该FFT移除", r["fileId"]);
            JObject x = Row("ffts", (string)r["outerLinkId"]);
            FileNode f = Db.FileById((string)r["fileId"]);
            if (x == null || f == null) return Fail("该FFT已被删除", r["fileId"]);
            string state = (string)FftView(x)["ftpStatus"];
            if (state != "0") return Fail(state == "1" ? "该FFT已关闭" : "该FFT已过期");
            return work(r, x, f);
        }

        /// Downloads the FFT file (isDownLoad true; counts a read against readNumber) or copies it into
        /// the receiver's folder toId (a share folder when shareId is given).
        static object Receive(Call c, JObject r, JObject x, FileNode f)
        {
            if (c["isDownLoad"].ToLowerInvariant() == "true")
            {
                int limit;
                bool first = r != null && (c["startPos"] == "" || c["startPos"] == "0");
                if (first && int.TryParse((string)x["readNumber"], out limit) && limit > 0 && (int)x["readTimes"] >= limit) return Fail("该FFT已超过访问次数");
                if (first) { x["readTimes"] = (int)x["readTimes"] + 1; Db.Save(); }
                return Download(c, f);
            }
            c.Args["parentId"] = c["toId"];
            Func<object> copy = () => {
                FileNode to = Db.FileById(c["toId"]);
                if (c["toId"] != "" && (to == null || to.fileType != 0 || to.ownerId != c.Owner)) return Fail("目标文件夹不存在");
                string refuse = OverQuota(c, f.fileType == 1 ? f.size : Db.Descendants(f).Sum(k => k.size), null);
                if (refuse != null) return Fail(refuse);
                string space = to == null ? c.Space : to.ownerType;
                FileNode copied = CopyTree(f, c["toId"], c.Owner, space, UniqueName(c.Owner, space, c["toId"], f.fileName));
                if (r == null) { Db.Save(); return Ok(FileJson(copied)); }
                r["receiveType"] = 1; r["targetFileId"] = copied.id; r["targetParentId"] = c["toId"]; r["targetShareId"] = c["shareId"]; r["path"] = c["path"]; r["receiveTime"] = Store.Now();
                Db.Save();
                return Ok(RelationView(r));
            };
            return c["shareId"] != "" ? InShare(c, 3, (s, fold) => copy()) : copy();
        }

        static string UploadRefusal(JObject x, string password)
        {
            DateTime until;
            if ((string)x["linkType"] != "2") return "该FFT不允许上传";
            if (DateTime.TryParse((string)x["uploadValidDate"], out until) && until < DateTime.Now) return "该FFT上传已过期";
            string want = (string)x["uploadPassword"] ?? "";
            return want == "" || password == want || string.Equals(password, Store.Md5(want), StringComparison.OrdinalIgnoreCase) ? null : "密码错误";
        }

        /// The caller's link for these files (body fileIds), made on first use with a preview link of no limits.
        static JObject Link(Call c)
        {
            var files = Split(c["fileIds"]).Select(Db.FileById).ToList();
            if (files.Count == 0 || files.Any(f => !MaySend(c, f))) return null;
            var link = Db.Rows("links").FirstOrDefault(l => (string)l["ownerId"] == c.User.userId && string.Join(",", l["fileIds"]) == string.Join(",", files.Select(f => f.id)));
            if (link != null) return link;
            string id = Store.NewId(), url = c.Http.Request.Url.GetLeftPart(UriPartial.Authority) + c.Http.Request.Url.AbsolutePath.Split('/').Take(2).Aggregate((a, b) => a + "/" + b) + "/link/" + id;
            link = new JObject { { "id", id }, { "ownerId", c.User.userId }, { "fileIds", new JArray(files.Select(f => f.id)) }, { "fileId", files[0].id }, { "fileType", files.Count == 1 ? files[0].fileType : 0 },
                { "fileName", files.Count == 1 ? files[0].fileName : files[0].fileName + "等" + files.Count + "个文件" }, { "parentId", files[0].parentId },
                { "fileSize", files.Sum(f => f.fileType == 1 ? f.size : Db.Descendants(f).Sum(x => x.size)) }, { "shareTime", Store.Now() }, { "ownerType", files[0].ownerType == "9" ? 8 : int.Parse(files[0].ownerType) },
                { "outerLinkInfo", new JObject { { "id", id }, { "fileId", files[0].id }, { "url", url }, { "linkType", 0 }, { "readPassword", "" }, { "downPassword", "" }, { "uploadPassword", "" },
                    { "hasUpload", c["hasUpload"].ToLowerInvariant() == "true" }, { "readNumber", "" }, { "readValidDate", "" }, { "downCount", "" }, { "downValidDate", "" }, { "uploadValidDate", "" },
                    { "printType", "" }, { "shareRangeType", "" } } }, { "outerLinkRanges", new JArray() } };
            Db.Rows("links").Add(link);
            Db.Save();
            return link;
        }

        static void SetLink(Call c, JObject link, System.Collections.Specialized.NameValueCollection values)
        {
            var info = (JObject)link["outerLinkInfo"];
            foreach (var key in new[] { "linkType", "readPassword", "downPassword", "uploadPassword", "readNumber", "readValidDate", "downCount", "downValidDate", "uploadValidDate", "printType", "shareRangeType", "hasUpload" })
                if (values[key] != null) info[key] = key == "linkType" ? (JToken)int.Parse(values[key] == "" ? "0" : values[key]) : key == "hasUpload" ? (JToken)(values[key].ToLowerInvariant() == "true") : values[key];
            link["outerLinkRanges"] = new JArray(Split(values["userList"] ?? "").Select(Db.UserById).Where(u => u != null).Select(u => new JObject { { "userId", u.userId }, { "userName", u.name } }));
            link["shareTime"] = Store.Now();
            Db.Save();
        }
    }
}
