/*
 * Resolves the application's folders under the roaming and common application data roots once, in
 * the static constructor, creates the missing ones and exposes them as read-only paths. Several
 * accounts share one machine by renaming folders. The active account's db and sigs folders are
 * moved to db_ and sigs_ folders named by a Base64 form of the account (UserDataPath) and moved
 * back on a switch. The class also checks paths for descendancy, normalization, volume and system
 * folders, picks a default sync drive, purges temp and cache entries by age and scans folder sizes
 * against limits.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System.Text;
using GalroFen.DataStructure;
using System.Reflection;
using log4net;

namespace GalroFen.Utils
{
    public static class DirectoryUtils
    {
        private static readonly ILog log;

        public static readonly string APP_DATA_DIR;

        public static readonly string COMM_APP_DATA_DIR;

        private const string CUSTOM_IGNORE_EXT_RULES_NAME = "customExtRules.cfg";

        public static readonly string CUSTOM_IGNORE_EXT_RULES_FILE;

        private const string CUSTOMIZATION_DIR_NAME = "customization";

        private const string CUSTOMIZATION_FILE_NAME = "custom.zip";

        public const string CUSTOMIZATION_MANIFEST_FILE_NAME = "manifest.json";

        private const string DB_DIR_NAME = "db";

        private const string DB_DIR_PREFIX = "db_";

        private const string DB_FILE_NAME = "NorsarelDatabase.db";

        private const string DLCACHE_DIR_NAME = "dlcache";

        private const string EVENT_DB_FILE_NAME = "event.db";

        /// <summary>
        /// Compared with a count that includes folders as well as files in ScanSizeRecursively.
        /// </summary>
        private const int FILE_NUM_WARNING_THRESHOLD = 500;

        /// <summary>
        /// 262144000 bytes is 250 MiB (250 × 1024 × 1024).
        /// </summary>
        private const long FILES_SIZE_WARNING_THRESHOLD = 262144000;

        private const string FILESYSTEM_FORMAT_NTFS = "NTFS";

        private const string LOGS_DIR_NAME = "logs";

        private const string RENLENIA = "norsarel";

        public static readonly string RENLENIA_APP_DIR;

        public static readonly string RENLENIA_COMM_APP_DIR;

        public static readonly string RENLENIA_CUSTOMIZATIOM_DIR;

        public static readonly string RENLENIA_CUSTOMIZATIOM_FILE;

        public static readonly string RENLENIA_CUSTOMIZATIOM_MANIFEST_FILE;

        /// <summary>
        /// Holds the active account's data; SwitchFromUser and SwitchToUser rename it to and from
        /// db_ plus the encoded name.
        /// </summary>
        public static readonly string RENLENIA_DB_DIR;

        public static readonly string RENLENIA_SETTING_DIR;

        public static readonly string RENLENIA_DB_FILE;

        public static readonly string RENLENIA_EVENT_DB_FILE;

        public static readonly string RENLENIA_INSTALL_DIR;

        public static readonly string PATH_APP_TEMP;

        public static readonly string PATH_DLCACHE_DIR;

        public static readonly string PATH_LOGS_DIR;

        public static readonly string PATH_APP_ICON;

        public static readonly string PATH_RENLENIA_ICON;

        /// <summary>
        /// Active account's signature folder, moved in step with RENLENIA_DB_DIR on account
        /// switches.
        /// </summary>
        public static readonly string PATH_RDIFF_SIG_DIR;

        private const string RDIFF_SIG_DIR_NAME = "sigs";

        private const string RDIFF_SIG_DIR_PREFIX = "sigs_";

        public static readonly string PATH_SYNC_DIR_ICON_EX;

        public static readonly string PATH_SYNC_DIR_ICON_RO;

        public static readonly string PATH_SYNC_DIR_ICON_RW;

        /// <summary>
        /// Personal folder, or C:\ when the system returns none.
        /// </summary>
        public static readonly string PATH_USER_HOME_DIR;

        public const string SANDBOX_ICON_FILENAME = "desktop.ini";

        public const string SERVER_DATA_NAME = "server.dat";

        public static readonly string SERVER_DATA_FILE;

        public const string TMP_SUFFIX = ".tmp";

        /// <summary>
        /// Names the folders where one account's data is parked while another is active: db_ and
        /// sigs_ followed by the Base64 encoding of the account, with "@@@" put in front for
        /// enterprise accounts.
        /// </summary>
        public class UserDataPath
        {
            /// <summary>
            /// Keeps an enterprise and an ordinary account of the same name apart, since the prefix
            /// changes the encoded text.
            /// </summary>
            private const string ENTERPRISE_PREFIX = "@@@";

            private string account;

            private string encodedName;

            private bool isEp;

            private UserDataPath(string encodedName, string account, bool isEp)
            {
                this.encodedName = encodedName;
                this.account = account;
                this.isEp = isEp;
            }

            public string Account
            {
                get
                {
                    return this.account;
                }
            }

            public string EncodedName
            {
                get
                {
                    return this.encodedName;
                }
            }

            public bool IsEnterprise
            {
                get
                {
                    return this.isEp;
                }
            }

            public static UserDataPath FromAccount(string account, bool isEp)
            {
                // A null or empty account throws through the precondition; "bob" with isEp true is
                // encoded from "@@@bob".
                Preconditions.CheckArgument(!string.IsNullOrEmpty(account), "account is empty or invalid", new object[0]);
                return new UserDataPath(StringUtils.EncodeToBase64String(isEp ? ENTERPRISE_PREFIX + account : account), account, isEp);
            }

            public static UserDataPath FromEncodedName(string encodedName)
            {
                string decoded = StringUtils.DecodeBase64ToString(encodedName);
                // Reverses FromAccount: a leading "@@@" in the decoded text sets the enterprise
                // flag and is cut from the account.
                bool isEp = decoded.StartsWith(ENTERPRISE_PREFIX);
                return new UserDataPath(encodedName, isEp ? decoded.Substring(ENTERPRISE_PREFIX.Length) : decoded, isEp);
            }

            public string GetDbDir()
            {
                // Sits beside the active db folder in RENLENIA_APP_DIR, not inside it.
                return Path.Combine(RENLENIA_APP_DIR, DB_DIR_PREFIX + encodedName);
            }

            public long GetLastModified()
            {
                // A missing file gives the FileInfo default time instead of throwing, so such
                // accounts sort last.
                return new FileInfo(Path.Combine(GetDbDir(), DB_FILE_NAME)).LastWriteTimeUtc.Ticks;
            }

            public string GetSigDir()
            {
                return Path.Combine(RENLENIA_APP_DIR, RDIFF_SIG_DIR_PREFIX + encodedName);
            }

            public bool IsAvailable()
            {
                // Both parked folders must exist; SwitchToUser checks this before moving them.
                return Directory.Exists(GetDbDir()) && Directory.Exists(GetSigDir());
            }

            public bool IsEquals(UserDataPath dataPath)
            {
                // Ordinal comparison of encoded names, so both the enterprise flag and the
                // account's letter case count.
                return this.encodedName.Equals(dataPath.encodedName);
            }

            public override string ToString()
            {
                return string.Format("UserDataPath [account={0}, isEp={1}, encodedName={2}]",
                    this.account, this.isEp, this.encodedName);
            }
        }

        public enum ScanSizeResult
        {
            OK,
            TooManyFiles,
            DirSizeTooBig
        }

        /// <summary>
        /// Runs once before first use of the class; an exception here surfaces as a
        /// TypeInitializationException and the class stays unusable for the process. In design mode
        /// it returns right after the logger, so every path field stays null.
        /// </summary>
        static DirectoryUtils()
        {
            log = LogManager.GetLogger(typeof(DirectoryUtils));
            if (BasicUtils.IsDesignMode())
            {
                return;
            }
            COMM_APP_DATA_DIR = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            APP_DATA_DIR = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // Hosts such as test runners have no entry assembly; this library's folder stands in.
            RENLENIA_INSTALL_DIR = Path.GetDirectoryName((Assembly.GetEntryAssembly() ?? typeof(DirectoryUtils).Assembly).Location);
            // Fails before any path is built when the roaming application data folder can't be
            // resolved.
            Preconditions.CheckState(!string.IsNullOrEmpty(APP_DATA_DIR), "No application data? how can we work without it???",
                new object[0]);
            // Only IOException is wrapped; other failures, such as denied access, leave the
            // constructor as they are.
            try
            {
                RENLENIA_APP_DIR = Path.Combine(APP_DATA_DIR, RENLENIA);
                if (!Directory.Exists(RENLENIA_APP_DIR))
                {
                    Directory.CreateDirectory(RENLENIA_APP_DIR);
                }
                RENLENIA_COMM_APP_DIR = Path.Combine(COMM_APP_DATA_DIR, RENLENIA);
                if (!Directory.Exists(RENLENIA_COMM_APP_DIR))
                {
                    Directory.CreateDirectory(RENLENIA_COMM_APP_DIR);
                }
                RENLENIA_DB_DIR = Path.Combine(RENLENIA_APP_DIR, DB_DIR_NAME);
                if (!Directory.Exists(RENLENIA_DB_DIR))
                {
                    Directory.CreateDirectory(RENLENIA_DB_DIR);
                }
                RENLENIA_SETTING_DIR = Path.Combine(RENLENIA_APP_DIR, "settings");
                if (!Directory.Exists(RENLENIA_SETTING_DIR))
                {
                    Directory.CreateDirectory(RENLENIA_SETTING_DIR);
                }
                // Files are only named here, not created. Those in the db folder move with the
                // active account on a switch and go away with DeleteUserData().
                RENLENIA_DB_FILE = Path.Combine(RENLENIA_DB_DIR, DB_FILE_NAME);
                RENLENIA_CUSTOMIZATIOM_FILE = Path.Combine(RENLENIA_DB_DIR, CUSTOMIZATION_FILE_NAME);
                RENLENIA_CUSTOMIZATIOM_DIR = Path.Combine(RENLENIA_APP_DIR, CUSTOMIZATION_DIR_NAME);
                if (!Directory.Exists(RENLENIA_CUSTOMIZATIOM_DIR))
                {
                    Directory.CreateDirectory(RENLENIA_CUSTOMIZATIOM_DIR);
                }
                // Unlike the customization zip, the manifest lives outside the db folder and stays
                // in place on account switches.
                RENLENIA_CUSTOMIZATIOM_MANIFEST_FILE = Path.Combine(RENLENIA_CUSTOMIZATIOM_DIR, CUSTOMIZATION_MANIFEST_FILE_NAME);
                RENLENIA_EVENT_DB_FILE = Path.Combine(RENLENIA_DB_DIR, EVENT_DB_FILE_NAME);
                SERVER_DATA_FILE = Path.Combine(RENLENIA_DB_DIR, SERVER_DATA_NAME);
                CUSTOM_IGNORE_EXT_RULES_FILE = Path.Combine(RENLENIA_DB_DIR, CUSTOM_IGNORE_EXT_RULES_NAME);
                // Signatures get their own folder beside db; the switch methods move it together
                // with the db folder.
                PATH_RDIFF_SIG_DIR = Path.Combine(RENLENIA_APP_DIR, RDIFF_SIG_DIR_NAME);
                if (!Directory.Exists(PATH_RDIFF_SIG_DIR))
                {
                    Directory.CreateDirectory(PATH_RDIFF_SIG_DIR);
                }
                PATH_DLCACHE_DIR = Path.Combine(RENLENIA_APP_DIR, DLCACHE_DIR_NAME);
                if (!Directory.Exists(PATH_DLCACHE_DIR))
                {
                    Directory.CreateDirectory(PATH_DLCACHE_DIR);
                }
                PATH_LOGS_DIR = Path.Combine(RENLENIA_APP_DIR, LOGS_DIR_NAME);
                if (!Directory.Exists(PATH_LOGS_DIR))
                {
                    Directory.CreateDirectory(PATH_LOGS_DIR);
                }
                PATH_APP_ICON = Path.Combine(RENLENIA_APP_DIR, "icon");
                if (!Directory.Exists(PATH_APP_ICON))
                {
                    Directory.CreateDirectory(PATH_APP_ICON);
                }
                PATH_APP_TEMP = Path.Combine(RENLENIA_APP_DIR, "tmp");
                // Entries last written more than a day ago are removed. Any failure is logged and
                // ignored so startup can go on.
                try
                {
                    if (Directory.Exists(PATH_APP_TEMP))
                    {
                        PurgeTempDir(DateTime.UtcNow.AddDays(-1.0));
                    }
                }
                catch (Exception e)
                {
                    log.Info("can't delete temp file", e);
                    //noop
                }
                // Creates the folder on first run and does nothing when it already exists.
                Directory.CreateDirectory(PATH_APP_TEMP);
            }
            catch (IOException e)
            {
                throw new ApplicationException("We can not init app directories", e);
            }
            string str = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            if (string.IsNullOrEmpty(str))
            {
                PATH_USER_HOME_DIR = "C:\\";
            }
            else
            {
                PATH_USER_HOME_DIR = str;
            }
        }

        /// <summary>
        /// Joins with exactly one separator: C:\ and a give C:\a, while C:\x and a give C:\x\a. An
        /// empty parent fails the precondition; name is not checked.
        /// </summary>
        public static string CombineParentAndName(string parent, string name)
        {
            Preconditions.CheckArgument(parent.Length >= 1);
            if (parent[parent.Length - 1] == Path.DirectorySeparatorChar)
            {
                return parent + name;
            }
            return parent + Path.DirectorySeparatorChar + name;
        }

        /// <summary>
        /// Removes the active account's db and sigs folders with all their contents; parked db_ and
        /// sigs_ folders of other accounts are left alone.
        /// </summary>
        public static void DeleteUserData()
        {
            if (Directory.Exists(RENLENIA_DB_DIR))
            {
                Directory.Delete(RENLENIA_DB_DIR, true);
            }
            if (Directory.Exists(PATH_RDIFF_SIG_DIR))
            {
                Directory.Delete(PATH_RDIFF_SIG_DIR, true);
            }
        }

        /// <summary>
        /// Removes one parked account's folders. If the db folder is missing or can't be removed,
        /// the exception is wrapped and the sigs folder is not touched.
        /// </summary>
        public static void DeleteUserData(UserDataPath dataPath)
        {
            log.Warn("we are going to delete user data: " + dataPath.Account);
            try
            {
                Directory.Delete(dataPath.GetDbDir(), true);
                Directory.Delete(dataPath.GetSigDir(), true);
            }
            catch (IOException e)
            {
                throw new InvalidOperationException("delete user data failed: " + dataPath.Account, e);
            }
        }

        /// <summary>
        /// Probes write access by creating a file with a random name. Any failure counts as not
        /// writable, and the probe file is removed in every case.
        /// </summary>
        private static bool DirectoryCanWrite(string dirPath)
        {
            bool result;
            string testFilePath = Path.Combine(dirPath, Path.GetRandomFileName());
            try
            {
                using (File.Open(testFilePath, FileMode.CreateNew, FileAccess.ReadWrite))
                {
                }
                result = true;
            }
            catch (Exception e)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("Do not have write permission on " + dirPath, e);
                }
                result = false;
            }
            finally
            {
                IOUtils.DeleteFileQuietly(testFilePath);
            }
            return result;
        }

        /// <summary>
        /// Returns null when at most one drive qualifies, so a single-drive machine falls back to
        /// the home folder. Otherwise the root with the most free space wins: C: with 10 GB and D:
        /// with 50 GB free give D:\. The strict comparison keeps the first listed drive on ties.
        /// </summary>
        private static string GetBiggestFixedNTFSDrive()
        {
            List<DriveInfo> drives = GetFixedNTFSDrives();
            if (drives.Count <= 1)
            {
                return null;
            }
            long space = -1L;
            string root = null;
            foreach (DriveInfo drive in drives)
            {
                if (drive.AvailableFreeSpace > space)
                {
                    space = drive.AvailableFreeSpace;
                    root = drive.RootDirectory.FullName;
                }
            }
            return root;
        }

        /// <summary>
        /// Uses the root of the roomiest writable fixed NTFS drive when two or more exist, else
        /// PATH_USER_HOME_DIR.
        /// </summary>
        public static string GetDefaultSyncPath()
        {
            string biggestFixedDrive = GetBiggestFixedNTFSDrive();
            if (!string.IsNullOrEmpty(biggestFixedDrive))
            {
                return biggestFixedDrive;
            }
            return PATH_USER_HOME_DIR;
        }

        /// <summary>
        /// Short-circuit order matters. IsReady comes first because reading DriveFormat on a drive
        /// that isn't ready throws. The write probe, which creates and deletes a file at the root,
        /// runs only on fixed NTFS drives.
        /// </summary>
        private static List<DriveInfo> GetFixedNTFSDrives()
        {
            DriveInfo[] drvs = DriveInfo.GetDrives();
            List<DriveInfo> list = new List<DriveInfo>(drvs.Length);
            foreach (DriveInfo drive in drvs)
            {
                if (drive.IsReady && drive.DriveType == DriveType.Fixed &&
                    drive.DriveFormat.Equals(FILESYSTEM_FORMAT_NTFS) &&
                    DirectoryCanWrite(drive.RootDirectory.FullName))
                {
                    list.Add(drive);
                }
            }
            return list;
        }

        /// <summary>
        /// Only builds a random .tmp path in the temp folder; no file is created.
        /// </summary>
        public static string GetNewTempFileName()
        {
            return Path.Combine(PATH_APP_TEMP, Path.GetRandomFileName() + TMP_SUFFIX);
        }

        /// <summary>
        /// Checks that fileSize bytes fit by growing a new file to that length. Any IOException,
        /// not only a full disk, becomes SpaceNotEnoughException. The file is deleted in every
        /// case, so the returned path names no file.
        /// </summary>
        public static string GetNewTempFileName(long fileSize)
        {
            string tempFile = GetNewTempFileName();
            try
            {
                using (FileStream fs = File.OpenWrite(tempFile))
                {
                    fs.SetLength(fileSize);
                }
                return tempFile;
            }
            catch (IOException e)
            {
                throw new SpaceNotEnoughException(e);
            }
            finally
            {
                IOUtils.DeleteFileQuietly(tempFile);
            }
        }

        /// <summary>
        /// Lists parked accounts from db_* folders; the active account's plain db folder doesn't
        /// match the pattern. Names whose decoding throws ArgumentException are logged and skipped,
        /// and entries lacking either parked folder are dropped.
        /// </summary>
        public static List<UserDataPath> GetOtherUsers()
        {
            string[] dirs = Directory.GetDirectories(RENLENIA_APP_DIR, DB_DIR_PREFIX + "*");
            List<UserDataPath> users = new List<UserDataPath>();
            foreach (string encodedDbDir in dirs)
            {
                string encodedName = Path.GetFileName(encodedDbDir).Substring(DB_DIR_PREFIX.Length);
                UserDataPath userDataPath = null;
                try
                {
                    userDataPath = UserDataPath.FromEncodedName(encodedName);
                }
                catch (ArgumentException e)
                {
                    if (log.IsDebugEnabled)
                    {
                        log.Debug("invalid encoded name: " + encodedName, e);
                    }
                }
                if (userDataPath != null && userDataPath.IsAvailable())
                {
                    users.Add(userDataPath);
                }
            }
            // GetLastModified reads the disk on every comparison; times are not cached.
            users.Sort(delegate(UserDataPath o1, UserDataPath o2)
            {
                // the latest modified account first
                return o2.GetLastModified().CompareTo(o1.GetLastModified());
            });
            return users;
        }

        [Obsolete("This method is obsolete; we don't use send to shortcut anymore")]
        public static string ToSendToShortcutPath(string absPath)
        {
            string file = Path.GetFileName(absPath);
            StringBuilder sb = new StringBuilder();
            string sendToDir = Environment.GetFolderPath(Environment.SpecialFolder.SendTo);
            if (string.IsNullOrEmpty(sendToDir))
            {
                return "";
            }
            sb.Append(sendToDir);
            sb.Append(Path.DirectorySeparatorChar);
            sb.Append(file);
            sb.Append(".lnk");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the upper-case drive letter of a rooted path whose first colon is at index 1, so
        /// d:\x gives 'D'. A rooted path without a drive, such as a UNC path, throws
        /// ArgumentException.
        /// </summary>
        public static char GetVolume(string absolutePath)
        {
            Preconditions.CheckArgument(Path.IsPathRooted(absolutePath));
            
            if (absolutePath.IndexOf(Path.VolumeSeparatorChar) != 1)
            {
                throw new ArgumentException(string.Format("invalid path {0}", absolutePath));
            }
            return Char.ToUpperInvariant(absolutePath[0]);
        }

        /// <summary>
        /// Compares ignoring case and needs a separator right after the ancestor: C:\a contains
        /// C:\a\b but not C:\ab. Equal paths count only when inclusive is true. An ancestor ending
        /// in a separator, such as C:\, never matches a longer path, since the next character is
        /// then not a separator.
        /// </summary>
        public static bool IsDescendant(string ancestorPath, string descendantPath, bool inclusive)
        {
            StringComparison comparison = StringComparison.InvariantCultureIgnoreCase;
            if (ancestorPath.Length > descendantPath.Length)
            {
                return false;
            }
            if (ancestorPath.Length == descendantPath.Length)
            {
                return inclusive && ancestorPath.Equals(descendantPath, comparison);
            }
            return descendantPath.StartsWith(ancestorPath, comparison)
                && descendantPath[ancestorPath.Length] == Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// Accepts only a non-empty path without a trailing separator that the system expands to
        /// the same text, ignoring case, and that holds no empty, "." or ".." segments.
        /// </summary>
        public static bool IsDirPathValidAndNormalizedInWindows(string dirPath)
        {
            if (dirPath.Length == 0 || dirPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                return false;
            }

            DirectoryInfo dirInfo;
            // A missing folder is created so the system can resolve its full path, then removed in
            // the finally block. Only the leaf is removed, so parents created along the way stay;
            // a failed removal is only logged.
            if (!Directory.Exists(dirPath))
            {
                try
                {
                    // attempts to create the directory
                    dirInfo = Directory.CreateDirectory(dirPath);
                    string fullPath = dirInfo.FullName;
                    // A relative path, or one the system rewrites, expands to different text and
                    // is rejected.
                    if (!fullPath.Equals(dirPath, StringComparison.InvariantCultureIgnoreCase))
                    {
                        return false;
                    }
                    return IsNormalized(fullPath, Path.DirectorySeparatorChar);
                }
                catch (Exception)
                {
                    return false;
                }
                finally
                {
                    try
                    {
                        Directory.Delete(dirPath, false);
                    }
                    catch (Exception e)
                    {
                        if (log.IsErrorEnabled)
                        {
                            log.Error("directory delete error", e);
                        }
                    }
                }
            }
            else
            {
                dirInfo = new DirectoryInfo(dirPath);
                string fullPath = dirInfo.FullName;
                if (!fullPath.Equals(dirPath, StringComparison.InvariantCultureIgnoreCase))
                {
                    return false;
                }
                return IsNormalized(fullPath, Path.DirectorySeparatorChar);
            }
        }

        /// <summary>
        /// False for paths DriveInfo rejects, such as UNC paths, for drives that aren't ready and
        /// for every drive type other than fixed.
        /// </summary>
        public static bool IsFixedDrive(string path)
        {
            Preconditions.CheckArgument(Path.IsPathRooted(path));
            DriveInfo dt = null;
            try
            {
                dt = new DriveInfo(path);
            }
            catch (ArgumentException e)
            {
                log.Warn("invalid path: " + path, e);
                return false;
            }
            if (!dt.IsReady)
            {
                return false;
            }
            return dt.DriveType == DriveType.Fixed;
        }

        /// <summary>
        /// True when path equals, contains or lies inside Program Files, C:\Windows or the System
        /// folder. A Program Files match returns true at once; otherwise the Windows and System
        /// checks decide. A special folder that resolves to empty is skipped.
        /// </summary>
        public static bool IsNestedWithSystemFolders(string path)
        {
            string programFilesDir = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
            if (string.IsNullOrEmpty(programFilesDir)
                || (!IsDescendant(path, programFilesDir, true)
                    && !IsDescendant(programFilesDir, path, true)))
            {
                // The Windows folder is a fixed path here, not looked up.
                string winDir = @"C:\Windows";
                if (IsDescendant(path, winDir, true) || IsDescendant(winDir, path, true))
                {
                    return true;
                }
                string sysDir = Environment.GetFolderPath(Environment.SpecialFolder.System);
                if (string.IsNullOrEmpty(sysDir)
                    || (!IsDescendant(path, sysDir, true) && !IsDescendant(sysDir, path, true)))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Walks the separators and remembers the last one's index. Two adjacent separators, or a
        /// "." or ".." segment between separators, fail. In C:\a\.\b the separators sit at 2, 4 and
        /// 6; at 6 the gap is 2 with '.' before it. A path starting with two separators also fails,
        /// so UNC paths never pass.
        /// </summary>
        public static bool IsNormalized(string path, char pathSeparator)
        {
            // first we check such cases: foo/./bar, foo/../bar
            int lastPathSepIndex = -1;
            for (int i = 0; i < path.Length; i++)
            {
                char c = path[i];
                if (c == pathSeparator)
                {
                    if (lastPathSepIndex >= 0)
                    {
                        // foo//bar
                        if (lastPathSepIndex + 1 == i)
                        {
                            return false;
                        }

                        // foo/./bar, foo/../bar
                        if ((i - lastPathSepIndex == 2 && path[i - 1] == '.')
                            || (i - lastPathSepIndex == 3 && path[i - 1] == '.' && path[i - 2] == '.'))
                        {
                            return false;
                        }
                    }
                    // With no separator at all the index stays -1, so a bare "." gives 1 - (-1) =
                    // 2 and fails the final check, and so does "..".
                    lastPathSepIndex = i;
                }
            }
            // then we check foo/., foo/..
            return !((path.Length - lastPathSepIndex == 2 && path[path.Length - 1] == '.')
                || (path.Length - lastPathSepIndex == 3
                    && path[path.Length - 2] == '.'
                    && path[path.Length - 1] == '.'));
        }

        /// <summary>
        /// A bare letter such as 'C' passes the length check in the overload below and is accepted
        /// by DriveInfo.
        /// </summary>
        public static bool IsNTFSPartition(char drive)
        {
            return IsNTFSPartition(drive.ToString());
        }

        /// <summary>
        /// Network drives are rejected even when formatted NTFS. DriveFormat throws on a drive that
        /// isn't ready, and that reaches the caller.
        /// </summary>
        public static bool IsNTFSPartition(string path)
        {
            Preconditions.CheckArgument(path.Length == 1 || Path.IsPathRooted(path), "path should be absolute");
            DriveInfo di = new DriveInfo(path);
            return di.DriveType != DriveType.Network && di.DriveFormat.Equals(FILESYSTEM_FORMAT_NTFS);
        }

        /// <summary>
        /// True when the first colon ends the string or is followed only by a final separator: C:
        /// and C:\ pass, C:\x fails. Only the colon's position is checked, not the letter before
        /// it.
        /// </summary>
        public static bool IsPartitionIdentifier(string path)
        {
            int index = path.IndexOf(':');
            if (index != -1)
            {
                if (index == path.Length - 1)
                {
                    return true;
                }
                if (path.Length >= 3 && index == path.Length - 2 && path[path.Length - 1] == Path.DirectorySeparatorChar)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Only parked accounts count. The active account's data sits in the plain db and sigs
        /// folders, so it is not found here. An empty account throws through FromAccount.
        /// </summary>
        public static bool IsUserExisting(string account, bool isEp)
        {
            return UserDataPath.FromAccount(account, isEp).IsAvailable();
        }

        /// <summary>
        /// Creating an existing folder does nothing, so this can be called at any time.
        /// </summary>
        public static void PreapreRdiffSignatureDir()
        {
            Directory.CreateDirectory(PATH_RDIFF_SIG_DIR);
        }

        /// <summary>
        /// An existing file is deleted and nothing else is done, since its folder already exists;
        /// otherwise the parent folder chain is created as needed.
        /// </summary>
        public static void PrepareEnvironmentForCreatingFile(string filePath)
        {
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
                return;
            }
            DirectoryInfo parentDir = System.IO.Directory.GetParent(filePath);
            if (!parentDir.Exists)
            {
                parentDir.Create();
            }
        }

        /// <summary>
        /// Looks only at top-level entries. The cutoff is compared by ticks with UTC write times,
        /// so pass a UTC value. A subfolder is deleted through FileSystemInfo.Delete, which doesn't
        /// recurse and throws on a non-empty folder; PurgeTempDir removes folders recursively
        /// instead.
        /// </summary>
        public static void PurgeDLCacheDir(DateTime before)
        {
            DirectoryInfo di = new DirectoryInfo(PATH_DLCACHE_DIR);
            foreach (FileSystemInfo fi in di.GetFileSystemInfos())
            {
                if (fi.LastWriteTimeUtc.CompareTo(before) < 0)
                {
                    fi.Delete();
                }
            }
        }

        /// <summary>
        /// Leaves an empty signature folder; if the folder is missing, Directory.Delete throws
        /// before it is recreated.
        /// </summary>
        public static void PurgeRdiffSignatureDir()
        {
            Directory.Delete(PATH_RDIFF_SIG_DIR, true);
            PreapreRdiffSignatureDir();
        }

        /// <summary>
        /// Same cutoff rule as PurgeDLCacheDir, but old subfolders go with their contents. The
        /// static constructor calls it with a one-day cutoff.
        /// </summary>
        public static void PurgeTempDir(DateTime before)
        {
            DirectoryInfo di = new DirectoryInfo(PATH_APP_TEMP);
            foreach (FileSystemInfo fi in di.GetFileSystemInfos())
            {
                if (fi.LastWriteTimeUtc.CompareTo(before) < 0)
                {
                    if (fi is DirectoryInfo)
                    {
                        ((DirectoryInfo) fi).Delete(true);
                    }
                    else
                    {
                        fi.Delete();
                    }
                }
            }
        }

        /// <summary>
        /// Counts the root folder itself and each file into fileNum, and adds file lengths to
        /// totalSize. The ref values carry across the recursion, so the limits apply to the whole
        /// tree. With withThreshold, limits are checked after each file only, and the first result
        /// other than OK unwinds at once, leaving partial totals. Starting from 0, a root with 500
        /// files reaches fileNum 501 at its 500th file and returns TooManyFiles.
        /// </summary>
        public static ScanSizeResult ScanSizeRecursively(string root, ref int fileNum, ref long totalSize,
            bool withThreshold)
        {
            fileNum++;

            foreach (string file in Directory.GetFiles(root))
            {
                FileInfo fi = null;
                try
                {
                    fi = new FileInfo(file);
                }
                catch (Exception)
                {
                    log.Info("can't get file info on " + file);
                    // A failed lookup is logged and rethrown, ending the scan.
                    throw;
                }
                totalSize += fi.Length;
                fileNum++;
                if (withThreshold)
                {
                    if (fileNum > FILE_NUM_WARNING_THRESHOLD)
                    {
                        return ScanSizeResult.TooManyFiles;
                    }
                    if (totalSize > FILES_SIZE_WARNING_THRESHOLD)
                    {
                        return ScanSizeResult.DirSizeTooBig;
                    }
                }
            }
            // Subfolders are scanned depth-first, after the folder's own files.
            foreach (string sDir in Directory.GetDirectories(root))
            {
                ScanSizeResult result = ScanSizeRecursively(sDir, ref fileNum, ref totalSize, withThreshold);
                if (result != ScanSizeResult.OK)
                {
                    return result;
                }
            }
            return ScanSizeResult.OK;
        }

        /// <summary>
        /// Parks the active account by renaming db and sigs to this account's db_ and sigs_
        /// folders. Both must exist, and Directory.Move fails when a target already exists. If the
        /// second move fails, the db folder has already moved. Afterwards no active db or sigs
        /// folder exists, and the static constructor won't run again to recreate them.
        /// </summary>
        public static void SwitchFromUser(UserDataPath dataPath)
        {
            log.Warn("switch account from " + dataPath.Account);
            Preconditions.CheckArgument(Directory.Exists(RENLENIA_DB_DIR));
            Preconditions.CheckArgument(Directory.Exists(PATH_RDIFF_SIG_DIR));
            try
            {
                Directory.Move(RENLENIA_DB_DIR, dataPath.GetDbDir());
                Directory.Move(PATH_RDIFF_SIG_DIR, dataPath.GetSigDir());
            }
            catch (Exception e)
            {
                throw new InvalidOperationException("move db or sig failed: " + dataPath, e);
            }
        }

        /// <summary>
        /// Reverse of SwitchFromUser. The active db and sigs folders must not exist yet, since
        /// Directory.Move won't overwrite, so park or delete the current account first. Both parked
        /// folders must exist, which is checked up front.
        /// </summary>
        public static void SwitchToUser(UserDataPath dataPath)
        {
            log.Warn("switch account to " + dataPath.Account);
            Preconditions.CheckState(dataPath.IsAvailable(), "specified account not available: " + dataPath);
            try
            {
                Directory.Move(dataPath.GetDbDir(), RENLENIA_DB_DIR);
                Directory.Move(dataPath.GetSigDir(), PATH_RDIFF_SIG_DIR);
            }
            catch (Exception e)
            {
                throw new InvalidOperationException("move db or sig dir failed " + dataPath, e);
            }
        }
    }
}
