/*
 * Reads and writes INI settings through the Win32 GetPrivateProfileString and
 * WritePrivateProfileString calls. getInstance creates one shared instance on first use, pointing
 * at the per-user setting.ini if it exists and otherwise at the one beside the executable. Every
 * read picks the path again by the same rule. The first write through an instance not on the user
 * path copies the web and xmpp connection keys into the user file before writing, so later reads
 * switch to it.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace GalroFen.Utils
{
    public class IniFile
    {
        public string path;
        private static readonly string USER_PATH = Path.Combine(DirectoryUtils.RENLENIA_SETTING_DIR, "setting.ini");
        private static readonly string DEFAULT_PATH = Path.Combine(System.Windows.Forms.Application.StartupPath, "setting.ini");
        /// <summary>
        /// Created on the first getInstance call and returned by every later call.
        /// </summary>
        private static IniFile iniFile;
        [DllImport("kernel32", CharSet = CharSet.Ansi)]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);
        [DllImport("kernel32", CharSet = CharSet.Ansi)]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        public static IniFile getInstance()
        {
            if (iniFile == null)
            {
                if (File.Exists(USER_PATH))
                {
                    iniFile = new IniFile(USER_PATH);
                }
                else
                {
                    iniFile = new IniFile(DEFAULT_PATH);
                }
            }
            return iniFile;
        }

        public IniFile(string INIPath)
        {
            path = INIPath;
        }

        public void IniWriteValue(string Section, string Key, string Value)
        {
            // Example: on a first write while only the default file exists, the host, port and
            // server values are read from the default file, path is moved to USER_PATH, and those
            // values plus webcontext are written there before the requested key.
            if (!this.path.Equals(USER_PATH))
            {
                string webIp = getInstance().IniReadValue("web", "host");
                string webPort = getInstance().IniReadValue("web", "port");
                getInstance().IniReadValue("web", "webcontext");
                string xmppIp = getInstance().IniReadValue("xmpp", "server");
                string xmppPort = getInstance().IniReadValue("xmpp", "port");
                path = USER_PATH;

                getInstance().IniWriteValue("web", "host", webIp);
                getInstance().IniWriteValue("web", "port", webPort);
                getInstance().IniWriteValue("xmpp", "server", xmppIp);
                getInstance().IniWriteValue("xmpp", "port", xmppPort);
                getInstance().IniWriteValue("web", "webcontext", "cloudservice");
            }
            WritePrivateProfileString(Section, Key, Value, this.path);
        }
 

        public string IniReadValue(string Section, string Key)
        {
            // This reassigns path on every read, so an instance built with another path still
            // reads from the user or default file.
            if (File.Exists(USER_PATH))
            {
                this.path = USER_PATH;
            }
            else
            {
                this.path = DEFAULT_PATH;
            }
            // The buffer holds 255 characters, so longer values come back cut short; a missing key
            // returns the empty default.
            StringBuilder retVal = new StringBuilder(0xff);
            GetPrivateProfileString(Section, Key, "", retVal, 0xff, this.path);
            return retVal.ToString();
        }
    }
}
