/*
 * Holds the web service's base address, endpoint paths and numeric request codes, plus a blocking
 * HTTP helper and the upload limits sent by the server. BASE_URL is a mutable static that the
 * server settings dialog rewrites, and the paths are appended to it. SetFileLimitedInfo stores the
 * limits, which FileLimited later checks against a local file: size first, then extension.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using MobileCloud;

namespace ImClient.util
{
    /// <summary>
    /// 服务访问：服务地址、接口路径、请求码与 HTTP 请求
    /// </summary>
    public static class WebToolkit
    {
        /// <summary>
        /// The default address, used until the settings dialog replaces it.
        /// </summary>
        public static string BASE_URL = "http://127.0.0.1:18080/cloud";

        public const string LOGIN_URL = "/userManage/login";
        /// <summary>
        /// Unlike the other paths, this one begins with /cloud itself.
        /// </summary>
        public const string REGISTER = "/cloud/public.html?path=cloud/vm_register";
        public const string CUSTOM_UI_IMAGE = "/sysManage/getCustomImage";
        public const string USER_TREE_URL = "/userManage/userTree";
        public const string DISCUSSION_LIST_URL = "/talk/getMyDisGroups";
        public const string SITE_DISCUSSION_LIST_URL = "/talk/getSiteDisGroups";
        public const string SEARCH_GROUP = "/talk/searchDisGroups";
        public const string GET_GROUPINFO = "/talk/getDisGroupInfo";
        public const string CREATE_DISCUSSION = "/talk/createDisGroup";
        public const string MODIFY_DISCUSSION = "/talk/modifyDisGroup";
        public const string EXIT_DISGROUP = "/talk/exitDisGroup";
        public const string DISMISS_DISGROUP = "/talk/dismissDisGroup";
        public const string NOTICE_COUNT = "/userManage/systemMsgCount";
        public const string ONLINE_CHECK = "/userManage/onlineCheck";
        public const string ADD_MESSAGE = "/talk/addMessage";
        public const string UPDATE_MESSAGE = "/talk/updateMessage";
        public const string MESSAGE_HISTORY = "/talk/getMessageHistory";
        public const string MESSAGE_PAGED_HISTORY = "/talk/getPagedMessageHistory";
        public const string IMAGE_HEAD = "/userManage/getImageByUserId";

        // 请求码：FrmMain 以字面值发出的 2,4,5,6,7,10,19,22,25 与各自的处理分支对应
        public const int CREATE_DISCUSSION_FIRST = 1;
        public const int CREATE_DISCUSSION_SECOND = 2;
        public const int GET_OPERATOR = 3;
        public const int FETCH_REMOVE_USER = 4;
        public const int FETCH_REMOVE_GROUP = 5;
        public const int FETCH_DELETE_GROUP = 6;
        public const int NOTICE_SYSTEM_MSG = 10;
        public const int FETCH_COLLEAGUE = 11;
        public const int FETCH_SITE_COLLEAGUE = 12;
        public const int FETCH_SITE_CHILD_COLLEAGUE = 13;
        public const int FETCH_DISCUSSLIST = 14;
        public const int FETCH_SITE_DISCUSSLIST = 15;
        public const int FETCH_SEARCH_GROUPLIST = 16;
        public const int FETCH_SEARCH_GROUP_DETAIL = 17;
        public const int JOIN_GROUP = 19;
        public const int CLOUD_HOST_USERINFO_GET = 20;
        public const int FETCH_LIMIT = 21;
        public const int OUT_LOGIN = 22;
        public const int EDIT_GROUPNAME = 25;

        /// <summary>
        /// Measured in megabytes, as stored by SetFileLimitedInfo.
        /// </summary>
        public static long uploadFileLimitSize;
        private static bool uploadFileLimitSizeFlag, uploadLimitDocTypeFlag;
        private static string uploadLimitDocType = "";

        /// <summary>
        /// data 为空时 GET，否则把 data（"&amp;k=v…"）作为表单 POST
        /// </summary>
        public static string GetWebRequest(string url, object data)
        {
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
            // The request times out after 30 s. Timeouts and error statuses surface as exceptions
            // from GetResponse, never as a return value.
            req.Timeout = 30000;
            if (data != null)
            {
                // data.ToString() is sent unchanged, so it must already be encoded form text such
                // as a=1&b=2.
                byte[] body = Encoding.UTF8.GetBytes(data.ToString());
                req.Method = "POST";
                req.ContentType = "application/x-www-form-urlencoded; charset=UTF-8";
                req.ContentLength = body.Length;
                using (Stream s = req.GetRequestStream())
                {
                    s.Write(body, 0, body.Length);
                }
            }
            // The body is read as UTF-8 whatever charset the response declares.
            using (WebResponse resp = req.GetResponse())
            using (StreamReader reader = new StreamReader(resp.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }

        public static string GetMD5HashFromFile(string fileName)
        {
            return CommonUtil.GetMD5HashFromFile(fileName);
        }

        /// <summary>
        /// 服务器下发的上传限制：大小以 M 计，类型为允许上传的扩展名列表(如 .doc.docx)
        /// </summary>
        public static void SetFileLimitedInfo(bool sizeFlag, long size, bool docTypeFlag, string docType)
        {
            uploadFileLimitSizeFlag = sizeFlag;
            uploadFileLimitSize = size;
            uploadLimitDocTypeFlag = docTypeFlag;
            uploadLimitDocType = docType ?? "";
        }

        public static FileLimitedType FileLimited(string path)
        {
            // The limit is in megabytes: with size 10, a file over 10,485,760 bytes is rejected. A
            // missing file skips the size check and goes on to the type check.
            if (uploadFileLimitSizeFlag && File.Exists(path) && new FileInfo(path).Length > uploadFileLimitSize * 1024 * 1024)
            {
                return FileLimitedType.OUTOFSIZE;
            }
            // The extension is compared lower-cased and without its dot, e.g. Report.DOCX gives
            // docx.
            string ext = Path.GetExtension(path).TrimStart('.').ToLower();
            // The allowed list is split on dots, commas, semicolons and spaces, so .doc.docx,
            // doc,docx and doc docx all allow both types.
            if (uploadLimitDocTypeFlag && Array.IndexOf(uploadLimitDocType.ToLower().Split('.', ',', ';', ' '), ext) < 0)
            {
                return FileLimitedType.UNVALIDFORMAT;
            }
            return FileLimitedType.OK;
        }
    }

    public static class NetRequestType
    {
        /// <summary>
        /// Aliases of request codes 20 and 21, so a handler that switches on either name receives
        /// the same value.
        /// </summary>
        public const int AUTOLOGIN = WebToolkit.CLOUD_HOST_USERINFO_GET;
        public const int OAN_GETLIMIT = WebToolkit.FETCH_LIMIT;
    }
}
