/*
 * Integration tests for the document app against a web server started as a separate process.
 * ServerFixture launches WebServer.exe under mono on a random port with its own data folder, waits
 * until a login succeeds, uploads a presentation and offers login, upload and download helpers.
 * xUnit shares one fixture across the test class and disposes it afterwards. The tests cover
 * link-file parsing, locking between two users, and a full open, save and close cycle of frmMain
 * and its PowerPoint control.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using WordInDOTNET;
using Xunit;

namespace WordInDOTNET.Tests
{
    /// The web stand-in (WebServer.exe under mono) on its own port and data folder, with a .pptx of 张三 (1001) on it.
    public class ServerFixture : IDisposable
    {
        public readonly string Host, FileId;
        public readonly byte[] Deck = Encoding.UTF8.GetBytes("PK deck of 张三");
        readonly Process process;
        readonly string data = Path.Combine(Path.GetTempPath(), "wordtest-" + Guid.NewGuid().ToString("N"));

        public ServerFixture()
        {
            // The port is drawn from 18900–18989 to make clashes between runs less likely; whether
            // it is free is never checked.
            int port = 18900 + new Random().Next(90);
            Host = "http://127.0.0.1:" + port + "/cloudservice";
            var psi = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WebServer.exe") + "\"") { UseShellExecute = false };
            psi.EnvironmentVariables["WEB_PORT"] = port.ToString();
            psi.EnvironmentVariables["WEB_DATA"] = data;
            process = Process.Start(psi);
            // Polls up to 100 times, 200 ms apart (about 20 s), until login stops throwing
            // WebException, and stops early if the server process exits.
            for (int i = 0; i < 100 && !process.HasExited; i++)
            {
                try { Login("zhangsan"); break; } catch (WebException) { System.Threading.Thread.Sleep(200); }
            }
            // If the server never came up, this upload throws and the whole fixture fails; the id
            // comes from the reply's data.id.
            FileId = (string)Upload(Login("zhangsan"), Deck)["data"]["id"];
        }

        /// "&userId=…&sessionId=…" of a seeded user.
        public string Login(string name)
        {
            using (var web = new WebClient { Encoding = Encoding.UTF8 })
            {
                // Every seeded user shares one password; the ids come from data.userInfo in the
                // reply.
                var u = JObject.Parse(web.DownloadString(Host + "/userManage/login?userName=" + name + "&password=123456"))["data"]["userInfo"];
                // The leading ampersands let callers append the result straight onto a query
                // string.
                return "&userId=" + u["userId"] + "&sessionId=" + u["sessionId"];
            }
        }

        public JObject Upload(string auth, byte[] content)
        {
            // Each upload rewrites the same local demo.pptx, and needReplace=true asks the server
            // to replace the file of that name.
            string file = Path.Combine(data, "demo.pptx");
            File.WriteAllBytes(file, content);
            return JObject.Parse(Util.HttpPostData(Host + "/personalcontrol/uploadByBreakPos?ownerType=0&parentId=&fileName=demo.pptx&size="
                + content.Length + "&breakpos=0&needReplace=true" + auth, 30000, "Filedata", file));
        }

        public byte[] Content(string auth)
        {
            using (var web = new WebClient()) return web.DownloadData(Host + "/personalcontrol/download?fileId=" + FileId + auth);
        }

        public void Dispose()
        {
            // The process is killed only if still running, but the data folder is deleted either
            // way.
            if (!process.HasExited) process.Kill();
            Directory.Delete(data, true);
        }
    }

    public class WordInDOTNETTests : IClassFixture<ServerFixture>
    {
        readonly ServerFixture server;
        public WordInDOTNETTests(ServerFixture server) { this.server = server; }

        static string LinkFile(string content)
        {
            string file = Path.Combine(Path.GetTempPath(), "link " + Guid.NewGuid().ToString("N") + ".properties");
            File.WriteAllText(file, content);
            return "norsarel://" + HttpUtility.UrlPathEncode(file) + "/";
        }

        /// A link as 002 writes it (host encoded once, fileName twice), with an empty line and an item without '='.
        [Fact]
        public void ReadLinkKeepsTheWellFormedItems()
        {
            var p = frmMain.ReadLink(LinkFile("host=" + HttpUtility.UrlEncode("http://h:1/cloud") + "&fileId=a,b&userId=1001&sessionId=s1\n\n&fileName="
                + HttpUtility.UrlEncode(HttpUtility.UrlEncode("周报 1.pptx")) + "&siteId=&broken&needDecode=true"));
            Assert.Equal("http://h:1/cloud", p["host"]);
            Assert.Equal("a,b", p["fileId"]);
            Assert.Equal("s1", p["sessionId"]);
            Assert.Equal("周报 1.pptx", HttpUtility.UrlDecode(p["fileName"]));
            // An item with '=' but no value keeps an empty string, while "broken" has no '=' and
            // is dropped; an empty file yields an empty dictionary.
            Assert.Equal("", p["siteId"]);
            Assert.False(p.ContainsKey("broken"));
            Assert.Empty(frmMain.ReadLink(LinkFile("")));
        }

        [Fact]
        public void LockRoundTrip()
        {
            var file = new FileObject { FileId = new[] { server.FileId } };
            UserInfo zhang = User(server.Login("zhangsan")), li = User(server.Login("lisi"));
            Util.SendLockMsg(server.Host, file, zhang);
            // GetLock is false for the user holding the lock and true for anyone else, so it
            // reports a lock held by another user.
            Assert.False(Util.GetLock(server.Host, file, zhang));
            Assert.True(Util.GetLock(server.Host, file, li));
            Assert.Equal("张三", Util.GetLockName(server.Host, file, li));
            Util.SendUnlockMsg(server.Host, file, zhang);
            Assert.False(Util.GetLock(server.Host, file, li));
        }

        static UserInfo User(string auth)
        {
            // ParseQueryString skips the empty item before the leading '&', so both ids are found.
            var q = HttpUtility.ParseQueryString(auth);
            var u = new UserInfo();
            u.setUserId(q["userId"]);
            u.setSessionId(q["sessionId"]);
            return u;
        }

        /// Opens the deck from a link under Xvfb with the Office stand-in registered by 006's start script, saves it back, closes.
        [Fact]
        public void OpensSavesAndClosesAPresentation()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory, repo = dir;
            while (!File.Exists(Path.Combine(repo, "006_WordInDOTNET", "start.sh"))) repo = Path.GetDirectoryName(repo);
            string registry = Path.Combine(Path.GetTempPath(), "wordtest-registry-" + Guid.NewGuid().ToString("N"));
            var psi = new ProcessStartInfo("bash", "\"" + Path.Combine(repo, "006_WordInDOTNET", "start.sh") + "\" --register") { UseShellExecute = false };
            psi.EnvironmentVariables["MONO_REGISTRY_PATH"] = registry;
            psi.EnvironmentVariables["EXE"] = Path.Combine(dir, "WordInDOTNET.exe");
            // The script registers the app and Office keys into a private registry folder, using
            // EXE as the program to register.
            Process.Start(psi).WaitForExit();
            // Set in this process too, so IsInstallOffice reads the registry the script just
            // wrote.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", registry);
            string office = Path.Combine(registry, "LocalMachine", "software", "microsoft", "office"), version, officePath;
            Directory.Move(Path.Combine(office, "15.0"), Path.Combine(office, "16.0"));   // only a newer Office
            // Detection must still succeed when only the 16.0 key is present.
            Assert.True(Util.IsInstallOffice(out version, out officePath));

            string auth = server.Login("zhangsan");
            var form = new frmMain();
            form.Show();
            form.init(LinkFile("host=" + HttpUtility.UrlEncode(server.Host) + "&fileId=" + server.FileId + "&fileParentId=&ownerId=1001" + auth
                + "&fileName=" + HttpUtility.UrlEncode(HttpUtility.UrlEncode("demo.pptx")) + "&ownerType=0&needLock=true&hasDownload=true&readOnly=false&needDecode=true"));
            WinPowerPointControl.WinPowerPointControl control = null;
            // Pumps the message loop up to 300 times, 20 ms apart (about 6 s); if the control
            // never appears it stays null and the next line fails.
            for (int i = 0; i < 300 && control == null; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
                control = form.Controls.OfType<WinPowerPointControl.WinPowerPointControl>().FirstOrDefault();
            }
            Assert.NotNull(control.presentation);
            string local = control.getActiveFileName();
            Assert.Equal(server.Deck, File.ReadAllBytes(local));
            Assert.Throws<ArgumentException>(() => control.LoadDocument0(local, false));   // the same path twice is refused to the caller
            var file = new FileObject { FileId = new[] { server.FileId } };
            // Opening with needLock=true leaves the file locked under the opener's name, as a
            // second user sees it.
            Assert.Equal("张三", Util.GetLockName(server.Host, file, User(server.Login("lisi"))));

            // Three bytes overwrite the server copy, so restoring the original deck proves
            // SaveDocument pushed the local file back.
            server.Upload(auth, new byte[] { 1, 2, 3 });
            form.SaveDocument();
            Assert.Equal(server.Deck, server.Content(auth));
            File.Delete(local);
            Directory.CreateDirectory(local);   // a save that cannot be written
            // Push reports failure with false instead of throwing when the target path is a
            // directory.
            Assert.False(control.Push());
            Directory.Delete(local);

            // Once closed, the same path loads and saves anew.
            control.Close();
            // Close removed the working folder, so it is recreated before the same path is loaded
            // again.
            Directory.CreateDirectory(Path.GetDirectoryName(local));
            File.WriteAllBytes(local, server.Deck);
            control.LoadDocument0(local, true);
            Assert.True(control.Push());
            // A subfolder keeps the working folder; a folder already gone is passed over.
            string sub = Path.Combine(Path.GetDirectoryName(local), "sub");
            Directory.CreateDirectory(sub);
            control.Close();
            Directory.Delete(sub);
            // A second Close on the same control must not throw.
            control.Close();

            form.Close();
            // Closing the form releases the lock and removes the working folder.
            Assert.False(Util.GetLock(server.Host, file, User(server.Login("lisi"))));
            Assert.False(Directory.Exists(Path.GetDirectoryName(local)));
            Directory.Delete(registry, true);
        }
    }
}
