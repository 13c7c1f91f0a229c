/*
 * Static helpers shared across the client. A process-wide Hashtable records each user's presence
 * status: addOnlineUser writes it and isOnline reads it. GetMD5HashFromFile relies on FileIsOpened
 * to choose between hashing the file directly and hashing a temporary copy. The rest build
 * XMPP-style addresses from ids, search JSON trees, URL-encode text, and wrap shell, sound,
 * message-box and browser calls.
 */
using System;
using System.Collections;
using System.IO;
using System.Security.Cryptography;
using Newtonsoft.Json.Linq;
using System.Runtime.InteropServices;
using System.Text;
using ImClient.constants;
using System.Web;
using ControlExs;
using System.Media;
using MobileCloud;
using System.Diagnostics;
using System.Windows.Forms;

namespace ImClient.util
{
    /// <summary>
    /// 工具类
    /// </summary>
    class CommonUtil
    {
        public const Int32 OF_READWRITE = 2;
        public const Int32 OF_SHARE_DENY_NONE = 0x40;
        [DllImport("kernel32.dll")]
        public static extern IntPtr _lopen(string lpPathName, Int32 iReadWrite);
        [DllImport("kernel32.dll")]
        public static extern bool CloseHandle(IntPtr hObject);

        [DllImport("shell32.dll")]
        public static extern void SHChangeNotify(int eventID, uint flags, IntPtr item1, IntPtr item2);
        /// <summary>
        /// Maps user id to status code. Only entries with status 0 count as online, and ids never
        /// added count as offline.
        /// </summary>
        private static Hashtable UserStates = new Hashtable();

        public static bool isOnline(string id)
        {
            if (UserStates.ContainsKey(id))
            {
                int state = (int)UserStates[id];
                if (state == 0)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Inserts or overwrites, so a later status for the same id replaces the earlier one; a
        /// null id makes the Hashtable throw.
        /// </summary>
        public static void addOnlineUser(string id, int status)
        {
            if (UserStates.ContainsKey(id))
            {
                UserStates[id] = status;
            }
            else
            {
                UserStates.Add(id, status);
            }
        }

        /// <summary>
        /// 获取md5
        /// </summary>
        /// <param name="argInput">输入一个字符串</param>
        /// <returns>返回一个字符串</returns>
        public static string GetMd5Hash(string argInput)
        {
            // Encoding.Default is the system ANSI code page, so non-ASCII input can hash
            // differently on machines with different code pages.
            MD5 md5Hash = MD5.Create();

            // Convert the input string to a byte array and compute the hash.
            byte[] data = md5Hash.ComputeHash(Encoding.Default.GetBytes(argInput));
            StringBuilder sBuilder = new StringBuilder();
            for (int i = 0; i < data.Length; i++)
            {
                //加密结果"x2"结果为32位,"x3"结果为48位,"x4"结果为64位
                sBuilder.Append(data[i].ToString("x2"));
            }
            return sBuilder.ToString();
        }

        /// <summary>
        /// 检测文件是否被占用
        /// </summary>
        /// <param name="filePath">文件完整路径</param>
        /// <returns></returns>
        public static Boolean FileIsOpened(string filePath)
        {
            // A path that does not exist reports false, meaning not in use.
            if (!File.Exists(filePath))
            {
                return false;
            }
            // _lopen returns -1 whenever the read-write open fails, whatever the cause, so every
            // failure counts as in use. On success the handle is closed at once.
            IntPtr vHandle = _lopen(filePath, OF_READWRITE | OF_SHARE_DENY_NONE);
            if ((int)vHandle.ToInt64() == -1)
            {
                return true;
            }
            else
            {
                CloseHandle(new IntPtr((int)vHandle.ToInt64()));
                return false;
            }
        }

        public static string GetMD5HashFromFile(string fileName)
        {
            try
            {
                //检测文件是否被占用
                FileStream file = null;
                string copyFileName = "";
                // A file in use is copied next to itself with .tmp appended, for example
                // report.doc to report.doc.tmp, and the copy is hashed instead. Any older copy
                // with that name is deleted first so CopyTo does not fail on an existing target.
                if (FileIsOpened(fileName))
                {
                    FileInfo fileInfo = new FileInfo(fileName);
                    copyFileName = Path.Combine(Path.GetDirectoryName(fileName), Path.GetFileName(fileName) + ".tmp");
                    if (File.Exists(copyFileName))
                    {
                        File.Delete(copyFileName);
                    }
                    fileInfo.CopyTo(copyFileName);
                    try
                    {
                        file = new FileStream(copyFileName, FileMode.Open);
                    }
                    catch (Exception)
                    {
                        //复制文件md5失败,清除kt文件
                        File.Delete(copyFileName);
                    }
                }
                else
                {
                    file = new FileStream(fileName, FileMode.Open);
                }
                // ComputeHash reads the stream to its end. Afterwards the copy, if one was made,
                // is deleted, and a failure to delete it is ignored.
                MD5 md5 = new MD5CryptoServiceProvider();
                byte[] retVal = md5.ComputeHash(file);
                file.Close();
                if (!String.IsNullOrEmpty(copyFileName))
                {
                    try
                    {
                        File.Delete(copyFileName);
                    }
                    catch (Exception) { }
                }

                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < retVal.Length; i++)
                {
                    sb.Append(retVal[i].ToString("x2"));
                }
                return sb.ToString();
            }
            catch (Exception)
            {
                // Any failure from copying, opening or hashing returns the literal text Exception,
                // so that text can appear wherever a hash is expected.
                Console.WriteLine("取文件:" + fileName + "  md5出现异常");
                return "Exception";
            }

        }
        /// <summary>
        /// 对url进行urlencode utf-8编码
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static String UrlEncodeUTF8(String str)
        {
            try
            {
                // HttpUtility.UrlEncode writes spaces as + and other reserved or non-ASCII
                // characters as %XX of their UTF-8 bytes; if it throws, the input comes back
                // unchanged.
                return HttpUtility.UrlEncode(str, Encoding.UTF8);
            }
            catch (Exception)
            {
                return str;
            }
        }
        /// <summary>
        /// Depth-first search: a nested object is searched first, and when the key is not in it
        /// the later siblings are searched. Tokens that are neither JObject nor JProperty throw
        /// on the cast.
        /// </summary>
        public static string GetJsonValue(JEnumerable<JToken> jToken, string key)
        {
            foreach (JToken item in jToken)
            {
                // A bare object, or a property whose value is an object, is searched before the
                // later siblings, and null from the recursion means not found there. For
                // {"a":{"b":"1"},"b":"2"} and key b, property a is entered first, so the result is
                // 1, not 2.
                if (item is JObject || ((JProperty)item).Value is JObject)
                {
                    string value = GetJsonValue(item.Children(), key);
                    if (value != null)
                    {
                        return value;
                    }
                    continue;
                }
                if (((JProperty)item).Name == key)
                {
                    // Value.ToString gives the plain text of a string value but formatted JSON for
                    // an array value.
                    return ((JProperty)item).Value.ToString();
                }
            }
            // 没有找到
            return null;
        }
        
        public static String GetJidFromUserId(String userId)
        {
            // For example, user id 1001 becomes 1001@ followed by IMConstants.XMPP_SERVER; the id
            // is not checked for null or an existing @.
            return userId + "@" + IMConstants.XMPP_SERVER;
        }

        public static String GetJid(String userId, String server)
        {
            return userId + "@" + server;
        }

        public static String GetRoomJidFromGroupId(String groupId)
        {
            return groupId + "@" + IMConstants.XMPP_ROOM;
        }

        /// <summary>
        /// 对弹出框进行封装
        /// </summary>
        /// <param name="msg">显示消息</param>
        /// <param name="icon">图标</param>
        public static void ShowMessageBox(string msg, MyMessageBoxIcon icon = MyMessageBoxIcon.Information)
        {
            MyMessageBox.Show(null, msg, "提示", icon);
        }

        /// <summary>
        /// 刷新目录
        /// </summary>
        /// <param name="path"></param>
        public static void RefreshFold(string path)
        {
            // The path is copied into unmanaged UTF-16 memory because the import takes an IntPtr,
            // and the memory is freed right after the call.
            IntPtr p = Marshal.StringToHGlobalUni(path);
            SHChangeNotify(0x00002000, (uint)0x00002005, p, IntPtr.Zero);
            Marshal.FreeHGlobal(p);
        }

        /// <summary>
        /// 播放声音
        /// </summary>
        public static void playSound()
        {
            // Nothing plays when Program.IS_SOUND is false.
            if (MobileCloud.Program.IS_SOUND == false)
            {
                return;
            }
            SoundPlayer player = new SoundPlayer();
            player.SoundLocation = Path.Combine(Application.StartupPath, "Sound", "msg.wav");
            // Load reads Sound\msg.wav under the startup folder before playing, and Play then
            // plays it without blocking the caller.
            player.Load();
            player.Play();
        }

        /// <summary>
        /// 在浏览器中打开,并添加提醒
        /// </summary>
        /// <param name="link"></param>
        public static void processLink(string link)
        {
            Console.WriteLine(link);
            try
            {
                // Process.Start hands the link to the shell, which opens it with its default
                // program. Any failure shows a message box instead of throwing.
                Process.Start(link);
            }
            catch (Exception)
            {
                MyMessageBox.Show(null, "浏览器行为异常，请提升权限运行程序", "提示");
            }
        }

        public static String objToString(object obj)
        {
            // Null becomes an empty string rather than throwing.
            if (obj == null)
                return "";
            return obj.ToString();
        
        }
    }
}
