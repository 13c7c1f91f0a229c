// Stand-in data of the cloud web service: departments, users, notices and libraries from seed.json,
// and what the clients send (sessions, changed passwords, files and folders with content on disk,
// versions, locks, discussion groups, chat history, and the rows of shares, member groups, fast
// transfers, links, labels …), kept in <data>/state.json and <data>/files/.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WebServer
{
    class Department { public string id, name, parentId; }

    class User
    {
        public string userId, loginName, password, name, sex, departmentId, xmppPassword;
        public bool first;
    }

    class FileNode
    {
        public string id, parentId = "", ownerId, ownerType = "0", fileName, hash = "", ctime, mtime, lockUserId, deleteTime, delOperatorId, labelId, versionOf, creatorId;
        public int fileType, historyNum;
        public bool historyStatus;
        public long size;
    }

    class Group
    {
        public string id, name, description = "", ownerId;
        public List<string> members = new List<string>();
    }

    class Letter { public string id, userId, title, content, createTime, type; public bool read; }

    class SyncFolder { public string id, userId, cloudFoldId, cloudFoldPath, isLock, localFoldPath, lockLocalPath, lockPassword, syncType, machineId; }

    class Message
    {
        public string id, fromUserId, toRelateId, message, createTime, outerLinkId;
        public int isGroupChat;
    }

    class Seed
    {
        public List<Department> departments = new List<Department>();
        public List<User> users = new List<User>();
        public List<Group> groups = new List<Group>();
        public List<JObject> notices = new List<JObject>(), libraries = new List<JObject>();
        /// The XMPP account the pushes are sent from.
        public User server;
    }

    class State
    {
        public Dictionary<string, string> sessions = new Dictionary<string, string>();
        public Dictionary<string, string> pwdMd5 = new Dictionary<string, string>();
        public List<FileNode> files = new List<FileNode>();
        public List<Group> groups;
        public List<Message> messages = new List<Message>();
        public List<Letter> letters = new List<Letter>();
        public List<SyncFolder> syncs = new List<SyncFolder>();
        public Dictionary<string, string> safePwd = new Dictionary<string, string>(), msgTypes = new Dictionary<string, string>();
        public HashSet<string> safeOpen = new HashSet<string>();
        /// Rows by table name (shares, memberGroups, ffts, relations, links, labels, receipts, searches …).
        public Dictionary<string, List<JObject>> tables = new Dictionary<string, List<JObject>>();
    }

    class Store
    {
        public readonly Seed Seed;
        public readonly State State;
        readonly string dataDir;

        public Store(string seedFile, string dataDir)
        {
            this.dataDir = dataDir;
            Directory.CreateDirectory(FilesDir);
            Directory.CreateDirectory(PartsDir);
            Seed = JsonConvert.DeserializeObject<Seed>(File.ReadAllText(seedFile, Encoding.UTF8));
            string statePath = Path.Combine(dataDir, "state.json");
            State = File.Exists(statePath) ? JsonConvert.DeserializeObject<State>(File.ReadAllText(statePath, Encoding.UTF8)) : new State();
            if (State.groups == null) State.groups = Seed.groups;
        }

        public string FilesDir { get { return Path.Combine(dataDir, "files"); } }
        public string PartsDir { get { return Path.Combine(dataDir, "parts"); } }
        public string ContentPath(FileNode f) { return Path.Combine(FilesDir, f.id); }

        public void Save()
        {
            string path = Path.Combine(dataDir, "state.json");
            File.WriteAllText(path + ".tmp", JsonConvert.SerializeObject(State, Formatting.Indented), new UTF8Encoding(false));
            if (File.Exists(path)) File.Delete(path);
            File.Move(path + ".tmp", path);
        }

        public User UserById(string id) { return Seed.users.FirstOrDefault(u => u.userId == id); }

        public bool IsFirstLogin(User u) { return u.first && !State.pwdMd5.ContainsKey(u.userId); }

        /// The password is checked against the seed (plain) or the MD5 set by firstModifyPassword.
        public bool PasswordMatches(User u, string password)
        {
            string md5;
            if (State.pwdMd5.TryGetValue(u.userId, out md5)) return string.Equals(password, md5, StringComparison.OrdinalIgnoreCase);
            return password == u.password || string.Equals(password, Md5(u.password), StringComparison.OrdinalIgnoreCase);
        }

        public FileNode FileById(string id) { return State.files.FirstOrDefault(f => f.id == id); }

        public List<JObject> Rows(string table)
        {
            List<JObject> rows;
            if (!State.tables.TryGetValue(table, out rows)) State.tables[table] = rows = new List<JObject>();
            return rows;
        }

        public IEnumerable<FileNode> Kids(string parentId) { return State.files.Where(f => f.parentId == parentId && f.deleteTime == null && f.versionOf == null); }

        public IEnumerable<FileNode> Children(string ownerId, string ownerType, string parentId)
        {
            return State.files.Where(f => f.ownerId == ownerId && f.ownerType == ownerType && f.parentId == (parentId ?? "") && f.deleteTime == null && f.versionOf == null);
        }

        public IEnumerable<FileNode> Descendants(FileNode folder)
        {
            foreach (var f in State.files.Where(x => x.parentId == folder.id).ToList())
            {
                yield return f;
                foreach (var d in Descendants(f)) yield return d;
            }
        }

        public long UsedSize(string ownerId) { return State.files.Where(f => f.ownerId == ownerId).Sum(f => f.size); }

        public static string NewId() { return Guid.NewGuid().ToString("N"); }
        public static string Now() { return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"); }

        public static string Md5(string s) { return Hex(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(s))); }
        public static string Md5File(string path)
        {
            using (var fs = System.IO.File.OpenRead(path)) return Hex(MD5.Create().ComputeHash(fs));
        }
        public static string Md5Bytes(byte[] b) { return Hex(MD5.Create().ComputeHash(b)); }
        static string Hex(byte[] b) { return string.Concat(b.Select(x => x.ToString("x2"))); }
    }
}
