/*
 * Plain data types passed between forms, the server and Windows, plus a static event hub.
 * Helper.SendMessage hands any object to every subscriber of eventSend, and MyApplicationContext
 * listens there for eFrom.Show_Main. FLASHWINFO mirrors the Win32 structure of that name for
 * interop.
 */
using System;
using System.Runtime.InteropServices;

namespace ImClient
{
    /// <summary>
    /// 登录用户的参数；在管道上以 JSON 传递
    /// </summary>
    public class User_Param
    {
        public string userId;
        public string sessionId;
        public string userName;
        public string password;
        public string name;
        public int sex;
        public string field;
        public string pwd;
        public string userSiteId;
        public int bandWidth;
        public bool first;
    }

    public class UserLoginInfo
    {
        public string userId;
        public string username;
        public string password;
        public bool rememberPwd;
        public bool autoLogin;
        public DateTime loginTime;
        public string userField;
    }

    public class FontInfo
    {
        public string id;
        public string fontName;
        public double fontSize;
        public bool italic;
        public bool bold;
        public bool strikeOut;
        public bool underLine;
        public string colorName;
        public int red;
        public int green;
        public int blue;
        public int alpha;
    }

    public class DisscussionGroup
    {
        public string id { get; set; }
        public string name { get; set; }
        public string description { get; set; }
        public string ownerId { get; set; }
    }

    public class SearchGroup
    {
        public string groupId { get; set; }
        public string groupName { get; set; }
        public int status { get; set; }
    }

    /// <summary>
    /// 文件搜索结果的一行
    /// </summary>
    public class ObjectFileInfo
    {
        /// <summary>
        /// Arguments come in folder, name, type order, and folder is stored as Path.
        /// </summary>
        public ObjectFileInfo(string folder, string name, string type)
        {
            Path = folder;
            Name = name;
            Type = type;
        }
        public string Name { get; set; }
        public string Path { get; set; }
        public string Type { get; set; }
    }

    public delegate void SendHandler(object sender, object msg);

    /// <summary>
    /// Sent as the msg argument of Helper.SendMessage, so receivers test the type with "is eFrom"
    /// before casting.
    /// </summary>
    public enum eFrom { Show_Main, Send_Desktop, ModifyMember }

    /// <summary>
    /// 窗体间的消息分发
    /// </summary>
    public static class Helper
    {
        /// <summary>
        /// Static, so subscribers stay attached for the life of the process unless they
        /// unsubscribe.
        /// </summary>
        public static event SendHandler eventSend;

        public static void SendMessage(object sender, object msg)
        {
            // Copying the delegate to a local before the null check means an unsubscribe on
            // another thread between the check and the call cannot leave a null to invoke. With no
            // subscribers the message is dropped.
            SendHandler handler = eventSend;
            if (handler != null)
            {
                handler(sender, msg);
            }
        }
    }

    /// <summary>
    /// Sequential layout keeps the field order for marshalling, and as the Win32 API requires,
    /// cbSize must hold the struct's byte size.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct FLASHWINFO
    {
        public uint cbSize;
        public IntPtr hwnd;
        public uint dwFlags;
        public uint uCount;
        public uint dwTimeout;
    }
}
