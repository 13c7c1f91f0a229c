/*
 * Integration tests that start the built WebServer.exe under mono and talk to it over HTTP with
 * JSON replies. ServerFixture picks a random port and a new temp data folder, passes both through
 * environment variables, waits until the server answers and kills it at the end. xUnit creates one
 * fixture for the class, so every test talks to the same server, and data written by one test
 * stays there for the others. The helpers build requests the way the client does: Login encrypts
 * the password with the client's RSA public key, Auth turns a login reply into session query
 * parameters, and Upload posts one byte range of a file as multipart data.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using Newtonsoft.Json.Linq;
using Xunit;

namespace WebServer.Tests
{
    /// Runs the built WebServer.exe under mono on its own port and data folder.
    public class ServerFixture : IDisposable
    {
        /// <summary>
        /// Root URL including the /cloudservice prefix; every request path is appended to it.
        /// </summary>
        public readonly string Base;
        readonly Process process;
        /// <summary>
        /// New for each fixture and deleted with everything in it by Dispose.
        /// </summary>
        readonly string data = Path.Combine(Path.GetTempPath(), "webtest-" + Guid.NewGuid().ToString("N"));

        public ServerFixture()
        {
            // Next(500) gives 0 to 499, so the port lies between 18400 and 18899.
            int port = 18400 + new Random().Next(500);
            Base = "http://127.0.0.1:" + port + "/cloudservice";
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WebServer.exe");
            // The quotes keep a path with spaces as one argument; UseShellExecute must be false
            // for EnvironmentVariables to be passed.
            var psi = new ProcessStartInfo("mono", "\"" + exe + "\"") { UseShellExecute = false };
            psi.EnvironmentVariables["WEB_PORT"] = port.ToString();
            psi.EnvironmentVariables["WEB_DATA"] = data;
            process = Process.Start(psi);
            for (int i = 0; i < 100; i++)
            {
                // Up to 100 attempts 200 ms apart, about 20 seconds; a WebException means the
                // server is not listening yet, while any reply ends the wait and any other
                // exception escapes.
                try { Get("/sysManage/getSystemName?orgURL="); return; } catch (WebException) { System.Threading.Thread.Sleep(200); }
            }
            throw new Exception("server did not start");
        }

        public JObject Get(string path, string body = null)
        {
            using (var web = new WebClient { Encoding = Encoding.UTF8 })
            {
                // Without a body this is a GET; with one it is a form-encoded POST; both parse the
                // reply as a JSON object, and an error status throws WebException.
                if (body == null) return JObject.Parse(web.DownloadString(Base + path));
                web.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                return JObject.Parse(web.UploadString(Base + path, body));
            }
        }

        public void Dispose()
        {
            // Kill is called only while the process still runs, since killing an exited process
            // throws.
            if (!process.HasExited) process.Kill();
            Directory.Delete(data, true);
        }
    }

    public class WebServerTests : IClassFixture<ServerFixture>
    {
        // The public key written in 001_ImClient/src/FrmLogin.cs.
        const string ClientKey = "<RSAKeyValue><Modulus>21rnk3w7SF39q4Dm2wGdLeJsp+ALBEYRsV3/k5DKaiefdbjl2Z7MUx1VHyNgSjvMQqDH2p+fjtZhcygV/4z/U4LXidjWI+v90rtyAn1gaxxedpH/ERTm3zHh85CaYTOwMCOMMtPousFnjP4+sBvCl9fMvKy5SNOFs0lSKGAMjLs=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";
        readonly ServerFixture server;

        public WebServerTests(ServerFixture server) { this.server = server; }

        /// <summary>
        /// Lowercase hex MD5 of the UTF-8 bytes: two hex digits per byte, 32 characters.
        /// </summary>
        static string Md5(string s) { return string.Concat(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(s)).Select(b => b.ToString("x2"))); }

        /// <summary>
        /// Begins with "&amp;" so it can be appended to a query that already has parameters.
        /// </summary>
        string Auth(JObject login) { return "&userId=" + login["data"]["userInfo"]["userId"] + "&sessionId=" + login["data"]["userInfo"]["sessionId"]; }

        /// The login URL as FrmLogin.Login builds it.
        JObject Login(string name, string password, bool rsa = true)
        {
            // With rsa false the password is sent as given; the tests then pass an MD5 hex string.
            if (rsa)
            {
                var rsap = new RSACryptoServiceProvider();
                rsap.FromXmlString(ClientKey);
                // The false argument selects PKCS#1 v1.5 padding; the ciphertext is sent as
                // base64.
                password = Convert.ToBase64String(rsap.Encrypt(Encoding.UTF8.GetBytes(password), false));
            }
            // Base64 can contain "+", which a query string reads as a space, so every "+" becomes
            // %2b; the password itself is not URL-encoded.
            return server.Get(("/userManage/login?userName=" + HttpUtility.UrlEncode(name) + "&password=" + password + "&client=pc&_token_=YOUR_APP_TOKEN").Replace("+", "%2b"));
        }

        /// One multipart Filedata post of UploadFileTask.HttpPostData to uploadByBreakPos.
        JObject Upload(string auth, string name, byte[] content, long from, long to, string parentId = "", string ownerId = "")
        {
            // The hash covers the whole content, not the chunk, so every chunk of one file sends
            // the same hash and token.
            string hash = string.Concat(MD5.Create().ComputeHash(content).Select(b => b.ToString("x2")));
            // size is the full length and breakpos is where this chunk starts in the file.
            string url = server.Base + "/personalcontrol/uploadByBreakPos?ownerId=" + ownerId + "&ownerType=0&parentId=" + parentId + "&path=system:root:normal&fileName=" + Uri.EscapeDataString(name)
                + "&size=" + content.Length + "&breakpos=" + from + "&hash=" + hash + "&needReplace=true&needCreateVersion=true" + auth + "&parentPath=&token=m1" + hash;
            string boundary = "---------------" + DateTime.Now.Ticks.ToString("x");
            var body = new MemoryStream();
            byte[] head = Encoding.UTF8.GetBytes("--" + boundary + "\r\nContent-Disposition: form-data; name=\"Filedata\"; filename=\"C:\\" + name + "\"\r\nContent-Type: application/octet-stream\r\n\r\n");
            body.Write(head, 0, head.Length);
            // Writes only bytes from to to minus one; the casts limit offsets to the int range.
            body.Write(content, (int)from, (int)(to - from));
            byte[] end = Encoding.UTF8.GetBytes("\r\n--" + boundary + "--\r\n");
            body.Write(end, 0, end.Length);
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = "multipart/form-data; boundary=" + boundary;
            using (var s = request.GetRequestStream()) body.WriteTo(s);
            // GetResponse throws WebException on an error status, so a refusal must still come
            // back as a JSON reply with success false.
            using (var r = new StreamReader(request.GetResponse().GetResponseStream())) return JObject.Parse(r.ReadToEnd());
        }

        [Fact]
        public void LoginAcceptsTheClientsRsaPasswordAndRefusesWrongOnes()
        {
            JObject ok = Login("zhangsan", "123456");
            Assert.True((bool)ok["success"]);
            Assert.Equal("张三", (string)ok["data"]["userInfo"]["userName"]);
            Assert.Equal("im1001", (string)ok["data"]["userInfo"]["userjc"]);
            // Without RSA, an MD5 of a wrong password is refused with this message.
            Assert.Equal("用户名或密码错误", (string)Login("zhangsan", Md5("654321"), false)["msg"]);
            Assert.False((bool)Login("nobody", "123456")["success"]);
        }

        [Fact]
        public void FirstLoginPasswordChangeReplacesThePassword()
        {
            JObject first = Login("zhaomin", Md5("123456"), false);
            // The first flag is set before the password has been changed.
            Assert.True((bool)first["data"]["userInfo"]["first"]);
            Assert.True((bool)server.Get("/userManage/firstModifyPassword?password=" + Md5("abc789") + "&client=pc" + Auth(first))["success"]);
            // The old password is refused, and a login with the new one reports first as false.
            Assert.False((bool)Login("zhaomin", Md5("123456"), false)["success"]);
            Assert.False((bool)Login("zhaomin", Md5("abc789"), false)["data"]["userInfo"]["first"]);
        }

        [Fact]
        public void ChunkedUploadAppearsInTheListAndDownloadsWithItsHash()
        {
            string auth = Auth(Login("lisi", "123456"));
            string list = "/personalcontrol/userfilelist?ownerId=1002&ownerType=0&parentId=&path=system:root:normal&start=-1&limit=-1&order=fileName&asc=asc" + auth;
            // Owner 1002's root listing must be empty before the upload.
            Assert.Empty((JArray)server.Get(list)["data"]);
            // Each repeat is four CJK characters of three UTF-8 bytes plus a space, 13 bytes, so
            // 3000 repeats make 39000 bytes: a 10000-byte first chunk and a 29000-byte second.
            byte[] content = Encoding.UTF8.GetBytes(string.Concat(Enumerable.Repeat("季度报告 ", 3000)));
            JObject part = Upload(auth, "报告.txt", content, 0, 10000);
            // An unfinished upload answers with success false and with the number of bytes the
            // server holds so far, the next breakpos.
            Assert.False((bool)part["success"]);
            Assert.Equal(10000, (long)part["data"]);
            Assert.True((bool)Upload(auth, "报告.txt", content, 10000, content.Length)["success"]);
            JObject file = (JObject)((JArray)server.Get(list)["data"]).Single();
            Assert.Equal("报告.txt", (string)file["fileName"]);
            Assert.Equal(content.Length, (long)file["size"]);
            var request = WebRequest.Create(server.Base + "/personalcontrol/download?ownerId=1002&ownerType=0&fileId=" + file["id"] + auth + "&sourcePath=");
            using (var response = request.GetResponse())
            using (var ms = new MemoryStream())
            {
                response.GetResponseStream().CopyTo(ms);
                Assert.Equal(content, ms.ToArray());
                // The download's hash header must equal the hash in the listing.
                Assert.Equal((string)file["hash"], response.Headers["hash"]);
            }
        }

        [Fact]
        public void LockByOneUserIsSeenAndKeptFromAnother()
        {
            string a = Auth(Login("wangfang", "123456")), b = Auth(Login("chenjie", "123456"));
            string id = (string)Upload(a, "方案.ppt", new byte[] { 1, 2, 3 }, 0, 3)["data"]["id"];
            Assert.True((bool)server.Get("/personalcontrol/fileLock?fileId=" + id + a + "&shareId=")["success"]);
            JObject seen = server.Get("/personalcontrol/getLockFile?" + b + "&fileId=" + id);
            Assert.True((bool)seen["success"]);
            Assert.Equal("王芳", (string)seen["data"]["userName"]);
            // A second user can neither take the lock nor release it.
            Assert.False((bool)server.Get("/personalcontrol/fileLock?fileId=" + id + b + "&shareId=")["success"]);
            Assert.False((bool)server.Get("/personalcontrol/fileUnLock?fileId=" + id + b + "&shareId=")["success"]);
            Assert.True((bool)server.Get("/personalcontrol/fileUnLock?fileId=" + id + a + "&shareId=")["success"]);
            // After the owner unlocks, getLockFile reports no lock as success false.
            Assert.False((bool)server.Get("/personalcontrol/getLockFile?" + b + "&fileId=" + id)["success"]);
        }

        [Fact]
        public void DeletedFolderWaitsInRecycleAndFoldersCannotMoveIntoThemselves()
        {
            string auth = Auth(Login("zhangsan", "123456"));
            // Query and POST body are split as the client splits them; an empty parentId puts the
            // new entry at the root.
            string outer = (string)server.Get("/personalcontrol/create?" + auth + "&fileName=" + Uri.EscapeDataString("项目"), "&ownerId=1001&ownerType=0&type=0&parentId=&path=")["data"]["id"];
            string inner = (string)server.Get("/personalcontrol/create?" + auth + "&fileName=inner", "&ownerId=1001&ownerType=0&type=0&parentId=" + outer + "&path=")["data"]["id"];
            // Moving the outer entry into its own child is refused with this message.
            Assert.Equal("不能移动到自身或其子文件夹中", (string)server.Get("/personalcontrol/move?ownerId=1001&ownerType=0" + auth, "&fromid=" + outer + "&toid=" + inner + "&sourcePath=&parentPath=")["msg"]);
            string list = "/personalcontrol/userfilelist?ownerId=1001&ownerType=0&parentId=&order=fileName&asc=asc" + auth;
            Assert.True((bool)server.Get("/personalcontrol/deleteToRecyle?ownerId=1001&ownerType=0" + auth + "&sourcePath=", "&fileId=" + outer)["success"]);
            Assert.DoesNotContain(((JArray)server.Get(list)["data"]), f => (string)f["id"] == outer);
            // Single fails unless the recycle listing holds exactly one entry.
            Assert.Equal("项目", (string)((JArray)server.Get("/personalcontrol/getRecycleFiles?ownerId=1001&ownerType=4&start=-1&limit=-1&order=deleteTime&asc=desc" + auth)["data"]).Single()["fileName"]);
            Assert.True((bool)server.Get("/personalcontrol/restoreFromRecycle?ownerId=1001" + auth, "&fileId=" + outer)["success"]);
            Assert.Contains(((JArray)server.Get(list)["data"]), f => (string)f["id"] == outer);
        }

        [Fact]
        public void DiscussionGroupHistoryIsPagedNewestFirstAndOnlyTheOwnerDismisses()
        {
            string owner = Auth(Login("zhangsan", "123456")), member = Auth(Login("lisi", "123456"));
            // The member is added through userIds in the POST body.
            string id = (string)server.Get("/talk/createDisGroup?" + owner + "&name=" + Uri.EscapeDataString("周会") + "&description=&subject=&password=&ownerId=1001", "&userIds=1002")["data"]["id"];
            Assert.Contains(((JArray)server.Get("/talk/getMyDisGroups?" + member)["data"]), g => (string)g["id"] == id);
            for (int i = 1; i <= 3; i++)
                server.Get("/talk/addMessage?" + member, "&toRelateId=" + id + "&message=m" + i + "&fromUserId=1002&isGroupChat=1&outerLinkId=");
            JObject page = (JObject)server.Get("/talk/getPagedMessageHistory?" + owner + "&toUserId=" + id + "&isGroupChat=1&pageSize=2&current=1&discussId=" + id)["data"];
            // Three messages with pageSize 2 make 2 pages; page 1 holds the newest two, m2 and m3,
            // oldest first within the page.
            Assert.Equal(2, (int)page["pageTotal"]);
            Assert.Equal(new[] { "m2", "m3" }, page["datas"].Select(m => (string)m["message"]));
            Assert.Equal("李四", (string)page["datas"][0]["fromShowName"]);
            // A member's dismiss is refused; only the owner's succeeds.
            Assert.False((bool)server.Get("/talk/dismissDisGroup?" + member + "&discussGroupId=" + id)["success"]);
            Assert.True((bool)server.Get("/talk/dismissDisGroup?" + owner + "&discussGroupId=" + id)["success"]);
            Assert.DoesNotContain(((JArray)server.Get("/talk/getMyDisGroups?" + member)["data"]), g => (string)g["id"] == id);
        }

        [Fact]
        public void ShareIsSeenByItsTargetsDirectlyOrThroughAMemberGroupOnlyWhileOpen()
        {
            string owner = Auth(Login("zhangsan", "123456")), reader = Auth(Login("lisi", "123456")), other = Auth(Login("wangfang", "123456"));
            string all = "/fileShare/getAllFileShare?start=-1&limit=-1&order=cTime&asc=desc&hideType=1";
            // Whether the named share shows up in that user's full share list.
            Func<string, bool> sees = auth => ((JArray)server.Get(all + auth)["data"]["fileShareViews"]).Any(v => (string)v["fileName"] == "季度资料");
            JObject share = (JObject)server.Get("/fileShare/createSyncFileShare?fileName=" + Uri.EscapeDataString("季度资料") + "&fileShares=" + Uri.EscapeDataString("[{\"targetId\":\"1002\",\"type\":0,\"permission\":\"11000\"}]") + owner)["data"];
            // Ends without a session so each user's Auth can be appended.
            string enter = "/fileShare/getEnterFileShare?" + "&otherType=1&parentId=" + share["fileId"] + "&start=0&limit=0&order=fileName&asc=ASC&setPermissionStatus=0&shareId=" + share["shareId"];
            Assert.True(sees(reader));
            Assert.Equal("11000", (string)((JArray)server.Get(all + reader)["data"]["fileShareViews"]).First(v => (string)v["fileName"] == "季度资料")["permission"]);
            Assert.False(sees(other));
            Assert.False((bool)server.Get(enter + other)["success"]);
            // Permission 11000 does not let the direct target create inside the share.
            Assert.Equal("没有操作权限", (string)server.Get("/fileShare/create?fileName=x" + reader, "&shareId=" + share["shareId"] + "&type=0&parentId=" + share["fileId"])["msg"]);
            string group = (string)server.Get("/groupManage/createNumberGroup?groupName=" + Uri.EscapeDataString("市场组") + owner, "&hasNumberGroup=false&userSiteIds=&groupIds=&userIds=1003")["data"]["id"];
            server.Get("/fileShare/addSharePersonGroup?" + owner, "fileId=" + share["fileId"] + "&fileShares=" + Uri.EscapeDataString("[{\"targetId\":\"" + group + "\",\"type\":1,\"permission\":\"11111\"}]") + "&shareId=" + share["shareId"]);
            // After the group target is added, the group member sees the share and the direct
            // target no longer does.
            Assert.True(sees(other) && !sees(reader));
            Assert.True((bool)server.Get("/fileShare/create?fileName=x" + other, "&shareId=" + share["shareId"] + "&type=0&parentId=" + share["fileId"])["success"]);
            // The owner entering the share sees exactly the entry the group member created.
            Assert.Equal("x", (string)((JArray)server.Get(enter + owner)["data"]).Single()["fileName"]);
            server.Get("/fileShare/closeFileShare?shareId=" + share["shareId"] + owner);
            Assert.False(sees(other));
            // A closed share disappears for its targets but stays in the owner's list.
            Assert.True(sees(owner));
        }

        /// 006 saves with the file's ownerId and parentId: a share target allowed to upload updates the owner's file, others are refused.
        [Fact]
        public void SaveIntoAnotherUsersSharedFolderUpdatesTheOriginal()
        {
            string owner = Auth(Login("zhangsan", "123456")), writer = Auth(Login("lisi", "123456")), other = Auth(Login("wangfang", "123456"));
            JObject share = (JObject)server.Get("/fileShare/createSyncFileShare?fileName=" + Uri.EscapeDataString("共同编辑") + "&fileShares=" + Uri.EscapeDataString("[{\"targetId\":\"1002\",\"type\":0,\"permission\":\"11110\"}]") + owner)["data"];
            string folder = (string)share["fileId"];
            // The owner's file is placed in the shared folder under owner 1001.
            string id = (string)Upload(owner, "方案.ppt", new byte[] { 1 }, 0, 1, folder, "1001")["data"]["id"];
            JObject saved = Upload(writer, "方案.ppt", new byte[] { 2, 3 }, 0, 2, folder, "1001");
            // The writer's upload keeps the original id, so it updated the owner's file, now 2
            // bytes.
            Assert.Equal(id, (string)saved["data"]["id"]);
            Assert.Equal(2, (long)saved["data"]["size"]);
            // A user who is not a target is refused both in the shared folder and at the owner's
            // root.
            Assert.False((bool)Upload(other, "方案.ppt", new byte[] { 4 }, 0, 1, folder, "1001")["success"]);
            Assert.False((bool)Upload(other, "方案.ppt", new byte[] { 4 }, 0, 1, "", "1001")["success"]);
        }

        [Fact]
        public void FastTransferKeepsItsUploadPasswordReadCountAndReceivers()
        {
            string sender = Auth(Login("chenjie", "123456")), receiver = Auth(Login("lisi", "123456")), other = Auth(Login("wangfang", "123456"));
            string id = (string)Upload(sender, "合同.txt", Encoding.UTF8.GetBytes("合同正文"), 0, Encoding.UTF8.GetBytes("合同正文").Length)["data"]["id"];
            // readCount=1 lets each receiver read once; pw1 is the upload password and jsonStr is
            // echoed back.
            JObject fft = (JObject)server.Get("/FFTShare/createFFTForFileIds?ownerId=1005&fileIds=" + id + "&readDate=&uploadPassWd=pw1&readCount=1&uploadDate=" + sender + "&userIds=1002@localhost&linkType=2&jsonStr=t1")["data"];
            Assert.Equal("t1", (string)fft["jsonStr"]);
            // One relation is expected for the single receiver.
            string relation = (string)fft["fftRelationInfos"].Single()["id"];
            Assert.Equal("密码错误", (string)server.Get("/FFTShare/checkUploadPassWd?outerLinkId=" + fft["id"] + "&passWd=pw2" + receiver)["msg"]);
            Assert.True((bool)server.Get("/FFTShare/checkUploadPassWd?outerLinkId=" + fft["id"] + "&passWd=pw1" + receiver)["success"]);
            string receive = "/FFTShare/receiveFileForUser?fftRelationId=" + relation + "&isDownLoad=True&path=";
            // The first receive returns the raw file bytes, not JSON, read here as UTF-8.
            Assert.Equal("合同正文", new WebClient { Encoding = Encoding.UTF8 }.DownloadString(server.Base + receive + receiver));
            // A second read passes the read count of 1 and is refused.
            Assert.Equal("该FFT已超过访问次数", (string)server.Get(receive + receiver)["msg"]);
            // A user who is not a receiver gets the deleted message.
            Assert.Equal("该FFT已被删除", (string)server.Get(receive + other)["msg"]);
        }

        /// The receiver forwards a received file she has not saved (FrmChat.forwardFile sends the FFT's file id); only a receiver may.
        [Fact]
        public void ReceivedFileIsForwardedUnsavedWithItsBytes()
        {
            string sender = Auth(Login("zhangsan", "123456")), receiver = Auth(Login("lisi", "123456")), third = Auth(Login("wangfang", "123456"));
            byte[] content = Encoding.UTF8.GetBytes("转发的正文");
            string id = (string)Upload(sender, "转发.txt", content, 0, content.Length)["data"]["id"];
            // The reply's fileId is the file as sent to the receiver, and it is that id which is
            // forwarded.
            string sent = (string)server.Get("/FFTShare/createFFTForFileIds?ownerId=1001&fileIds=" + id + sender + "&userIds=1002@localhost")["data"]["fileId"];
            // A user who did not receive the file cannot forward it.
            Assert.False((bool)server.Get("/FFTShare/createFFTForFileIds?ownerId=1003&fileIds=" + sent + third + "&userIds=1002@localhost")["success"]);
            JObject forward = (JObject)server.Get("/FFTShare/createFFTForFileIds?ownerId=1002&fileIds=" + sent + receiver + "&userIds=1003@localhost")["data"];
            string relation = (string)forward["fftRelationInfos"].Single()["id"];
            // The third user downloads exactly the original bytes.
            Assert.Equal(content, new WebClient().DownloadData(server.Base + "/FFTShare/receiveFileForUser?fftRelationId=" + relation + "&isDownLoad=True&path=" + third));
        }

        [Fact]
        public void SafeBoxAnswersLockUntilThisSessionGivesItsPassword()
        {
            // Two logins of the same user make two separate sessions.
            string first = Auth(Login("wangfang", "123456")), second = Auth(Login("wangfang", "123456"));
            string list = "/secretCabDeploy/getSecretFile?ownerType=3&parentId=&path=system:root:normal&start=-1&limit=-1&order=fileName&asc=asc";
            Assert.False((bool)server.Get("/secretCabDeploy/isHasSafeBox?" + first)["success"]);
            Assert.Equal("LOCK", (string)server.Get(list + first)["msg"]);
            // With no box yet this login succeeds, and the later wrong-password reply shows s1 was
            // kept.
            Assert.True((bool)server.Get("/secretCabDeploy/loginSafeBox?passWd=" + Md5("s1") + first)["success"]);
            Assert.True((bool)server.Get(list + first)["success"]);
            // Unlocking holds only for the session that gave the password, so the second session
            // still gets LOCK.
            Assert.Equal("LOCK", (string)server.Get(list + second)["msg"]);
            Assert.Equal("密码错误", (string)server.Get("/secretCabDeploy/loginSafeBox?passWd=" + Md5("s2") + second)["msg"]);
        }

        [Fact]
        public void CallWithoutLiveSessionAnswersNotLoggedIn()
        {
            // A sessionId that no login produced must be refused before the request is handled.
            JObject reply = server.Get("/personalcontrol/getUserFileSize?ownerId=1001&ownerType=0&userId=1001&sessionId=dead");
            Assert.False((bool)reply["success"]);
            Assert.Equal("未登录", (string)reply["msg"]);
        }
    }
}
