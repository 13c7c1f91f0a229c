/*
 * Static helpers for a document client that talks to a server's personalcontrol endpoints, locates
 * a local Office install and uploads files. The lock helpers build a GET URL from the host, the
 * first file id and the user's ids, send it through GetWebRequest, and read the reply's success
 * flag with isValidData, which uses the recursive GetJsonValue. GetWebRequest turns URI and web
 * failures into a JSON reply with success false, so the lock helpers can still parse a result in
 * those cases. The only shared state is the static logger used by GetOfficePath.
 */
using System;
using System.Text;
using Newtonsoft.Json.Linq;
using System.Net;
using System.IO;
using System.Windows.Forms;
using Newtonsoft.Json;
using log4net;
using Microsoft.Win32;

namespace WordInDOTNET
{
    /// <summary>
    /// Stateless helper class; every member is static, and the logger field declared at the bottom
    /// is initialised before any method can use it.
    /// </summary>
    internal class Util
    {
        
        /// <summary>
        /// 获得用户的各种ID参数
        /// </summary>
        /// <param name="userInfo"></param>
        /// <returns></returns>
        public static String GetUserMustIds(UserInfo userInfo)
        {
            // Returns a query fragment that starts with "&", so callers append it after another
            // parameter; for example, userId 7 and sessionId abc give "&userId=7&sessionId=abc".
            return "&userId=" + userInfo.getUserId() + "&sessionId=" + userInfo.getSessionId();
        }

        /// <summary>
        /// 发送锁定消息
        /// </summary>
        /// <param name="host"></param>
        /// <param name="fileObject"></param>
        /// <param name="userInfo"></param>
        public static void SendLockMsg(String host, FileObject fileObject, UserInfo userInfo)
        {
            // Only the first element of FileId is sent, so FileId must hold at least one item or
            // indexing throws. The server reply is ignored, so the caller gets no report of
            // failure.
            String url = host + "/personalcontrol/fileLock?fileId=" + fileObject.FileId[0] + GetUserMustIds(userInfo) + "&shareId=" + fileObject.ShareId;
            GetWebRequest(url);
         
        }

        /// <summary>
        /// 发送解锁消息
        /// </summary>
        /// <param name="host"></param>
        /// <param name="fileObject"></param>
        /// <param name="userInfo"></param>
        public static void SendUnlockMsg(String host, FileObject fileObject, UserInfo userInfo)
        {
            // Mirrors SendLockMsg but targets fileUnLock. The first file id and the share id are
            // sent the same way.
            String url = host + "/personalcontrol/fileUnLock?fileId=" + fileObject.FileId[0] + GetUserMustIds(userInfo) + "&shareId=" + fileObject.ShareId;
            GetWebRequest(url);

        }

        /// <summary>
        /// 访问全局查询接口获取文档锁定信息
        /// </summary>
        /// <param name="host"></param>
        /// <param name="fileobject"></param>
        /// <param name="userInfo"></param>
        /// <returns></returns>
        public static bool GetLock(String host,FileObject fileobject,UserInfo userInfo)
        {
            bool result = false;
            // Because GetUserMustIds starts with "&", the query begins "?&userId=". The URL is the
            // same one GetLockName uses.
            String url = host + "/personalcontrol/getLockFile?" + GetUserMustIds(userInfo) + "&fileId=" + fileobject.FileId[0];
            String strResult = GetWebRequest(url);
            // JObject.Parse throws if the body is empty or is not a JSON object. The synthesized
            // failure replies always parse.
            JObject data = JObject.Parse(strResult);
            // The result is the reply's success flag, so a network or URI failure also yields
            // false through the synthesized reply.
            result = isValidData(data);
            return result;
        }
        /// <summary>
        /// 获取指定GET请求地址的返回数据
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static String GetWebRequest(String url)
        {
            String strResult = string.Empty;
            try
            {
                WebRequest webRequest = WebRequest.Create(url);
                // Sends the current Windows user's credentials when the server asks for integrated
                // authentication.
                webRequest.Credentials = CredentialCache.DefaultCredentials;
                // The timeout is 30000 milliseconds, which is 30 seconds for the whole request.
                webRequest.Timeout = 30000;
                WebResponse httpResponse = webRequest.GetResponse();
                // The body is decoded as UTF-8 whatever charset the response declares.
                System.Text.Encoding encoding = System.Text.Encoding.GetEncoding("utf-8");
                StreamReader httpStreamReader = new StreamReader(httpResponse.GetResponseStream(), encoding);
                
                strResult = httpStreamReader.ReadToEnd();
                httpResponse.Close();
                
            }
            catch (UriFormatException uriE)
            {
                Console.WriteLine(uriE.Message);
                // Builds the same shape as a server reply, with success false, msg and a null data
                // field. isValidData then returns false for it instead of the caller seeing an
                // exception.
                JObject result = new JObject(
                 new JProperty("success", false),
                 new JProperty("msg", uriE.Message),
                 new JProperty("data", null));
                strResult = result.ToString();
            }
            catch (WebException webE)
            {
                // Error status codes carry a Response, which is closed to release the connection.
                // Timeouts and name failures have no Response.
                if (webE.Response != null)
                {
                    webE.Response.Close();
                }
                Console.WriteLine(webE.Message);
                JObject result = new JObject(
                new JProperty("success", false),
                new JProperty("msg", webE.Message),
                new JProperty("data", null));
                strResult = result.ToString();
            }
            
            // Holds the server body on success or the synthesized JSON on the two caught failures.
            // Any other exception type propagates to the caller.
            return strResult;
        }

        /// <summary>
        /// 判断返回数据是否有效
        /// </summary>
        /// <param name="jobj"></param>
        /// <returns></returns>
        public static bool isValidData(JObject jobj)
        {
            bool result;
            // GetJsonValue returns the first "success" it meets in document order, searching
            // nested objects as it reaches them. For {"success":true} it returns "True", which
            // Boolean.Parse reads as true. A missing key gives null, and Boolean.Parse then
            // throws.
            String str = GetJsonValue(jobj.Children(), "success");
            result = Boolean.Parse(str);
            return result;
        }

        /// <summary>
        /// 获取文档下载解密码的锁定用户信息
        /// </summary>
        /// <param name="host"></param>
        /// <param name="fileobject"></param>
        /// <param name="userInfo"></param>
        /// <returns></returns>
        public static String GetLockName(String host, FileObject fileobject, UserInfo userInfo)
        {
            String result = null;
            String url = host + "/personalcontrol/getLockFile?" + GetUserMustIds(userInfo) + "&fileId=" + fileobject.FileId[0];
            String strLockResult = GetWebRequest(url);
            JObject data = JObject.Parse(strLockResult);
            if (isValidData(data))
            {
                JToken dataObj = data["data"];
                if (dataObj != null)
                {
                    // The data field is serialized and parsed again as a JObject, so the cast
                    // requires data to be a JSON object.
                    JObject obj = (JObject)JsonConvert.DeserializeObject(dataObj.ToString());

                    // Gives null when the object has no userName property.
                    String userName = (String)obj["userName"];
                    return userName;
                }
            }
            
            // Null when the reply reports failure or carries no data field.
            return result;
        }


        /// <summary>
        /// 一个专门解析返回json数据的方法
        /// </summary>
        /// <param name="jToken"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static String GetJsonValue(JEnumerable<JToken> jToken, String key)
        {
            
            foreach (JToken jt in jToken)
            {//遍历一级
                // A token is searched deeper when it is an object or a property whose value is an
                // object. Any other token is cast to JProperty, so array elements here would
                // throw. For {"a":{"success":true}}, property a recurses into its child object,
                // then into that object's properties, and "success" matches.
                if (jt is JObject || ((JProperty)jt).Value is JObject)
                {//返回的对象继续遍历
                    String value = GetJsonValue(jt.Children(), key);
                    if (value != null)
                    {
                        return value;
                    }
                }
                else
                {
                    if (((JProperty)jt).Name == key)
                    {
                        // For a string value this gives the raw text; for a boolean it gives
                        // "True" or "False".
                        return ((JProperty)jt).Value.ToString();
                    }
                }
            }
            // Null tells the caller that the key was not found at this level or below, so the
            // search continues with later siblings.
            return null;
        }

        /// <summary>
        /// 判断是否安装了office
        /// </summary>
        /// <param name="office_Version"></param>
        /// <param name="office_Path"></param>
        /// <returns></returns>
        public static bool IsInstallOffice(out string office_Version, out string office_Path)
        {
            bool flag = false;
            string str_ExePath = string.Empty;
            string str_Version = string.Empty;

            office_Version = string.Empty;
            office_Path = string.Empty;
            GetOfficePath(out str_ExePath, out str_Version);

            // GetOfficePath always assigns a version name once any probe runs, even when no key
            // opens. In practice, the path being non-empty is what decides the result.
            if (!string.IsNullOrEmpty(str_ExePath) && !string.IsNullOrEmpty(str_Version))
            {
                flag = true;
                office_Version = str_Version;
                office_Path = str_ExePath;
            }
            return flag;
        }

        /// <summary>
        /// 获取office安装路径和版本
        /// </summary>
        /// <param name="str_OfficePath"></param>
        /// <param name="str_OfficeVersion"></param>
        private static void GetOfficePath(out string str_OfficePath, out string str_OfficeVersion)
        {
            string str_OfficePath_Return = string.Empty;
            string str_OfficeVersion_Return = string.Empty;
            // Name of the registry value that holds the install folder; Office97 uses a different
            // name, set below.
            string str_Path = "Path";
            object obj = null;
            RegistryValueKind kind;
            RegistryKey HKLM = null;
            RegistryKey regSubKey = null;

            try
            {
                HKLM = Registry.LocalMachine;
                // Probes InstallRoot keys in a fixed order: 14.0, 15.0, 16.0, 12.0, 11.0, 10.0,
                // 9.0, then 8.0. The first key that opens wins, so when several versions are
                // installed 14.0 is preferred. Each probe that runs overwrites the version name,
                // so when none open it ends as "Office97".
                if (regSubKey == null)//找 office2010 Path
                {
                    // The false argument opens the key read-only.
                    regSubKey = HKLM.OpenSubKey(@"SOFTWARE\Microsoft\Office\14.0\Common\InstallRoot", false);
                    str_OfficeVersion_Return = "Office2010";
                    str_Path = @"Path";
                }
                if (regSubKey == null)//找 office2013 Path
                {
                    regSubKey = HKLM.OpenSubKey(@"SOFTWARE\Microsoft\Office\15.0\Common\InstallRoot", false);
                    str_OfficeVersion_Return = "Office2013";
                    str_Path = @"Path";
                }
                if (regSubKey == null)//找 office2016 Path
                {
                    regSubKey = HKLM.OpenSubKey(@"SOFTWARE\Microsoft\Office\16.0\Common\InstallRoot", false);
                    str_OfficeVersion_Return = "Office2016";
                    str_Path = @"Path";
                }
                if (regSubKey == null)//找 office2007 Path
                {
                    regSubKey = HKLM.OpenSubKey(@"SOFTWARE\Microsoft\Office\12.0\Common\InstallRoot", false);
                    str_OfficeVersion_Return = "Office2007";
                    str_Path = @"Path";
                }
                if (regSubKey == null)//找 office2003 Path
                {
                    regSubKey = HKLM.OpenSubKey(@"SOFTWARE\Microsoft\Office\11.0\Common\InstallRoot", false);
                    str_OfficeVersion_Return = "Office2003";
                    str_Path = @"Path";
                }
                if (regSubKey == null)//找 office2002 Path
                {
                    regSubKey = HKLM.OpenSubKey(@"SOFTWARE\Microsoft\Office\10.0\Common\InstallRoot", false);
                    str_OfficeVersion_Return = "OfficeXP";
                    str_Path = @"Path";
                }
                if (regSubKey == null)//找 office2000 Path
                {
                    regSubKey = HKLM.OpenSubKey(@"SOFTWARE\Microsoft\Office\9.0\Common\InstallRoot", false);
                    str_OfficeVersion_Return = "Office2000";
                    str_Path = @"Path";
                }
                if (regSubKey == null)//找 office97 OfficeBin
                {
                    regSubKey = HKLM.OpenSubKey(@"SOFTWARE\Microsoft\Office\8.0\Common\InstallRoot", false);
                    str_OfficeVersion_Return = "Office97";
                    // The 8.0 key stores its folder under "OfficeBin" instead of "Path".
                    str_Path = "OfficeBin";
                }

                log.Info("regSubKey : " + regSubKey);
                try
                {
                    // When no key opened, regSubKey is null and this throws; the inner catch
                    // absorbs it, so the path stays empty. GetValueKind also throws when the value
                    // is missing.
                    obj = regSubKey.GetValue(str_Path);
                    kind = regSubKey.GetValueKind(str_Path);
                    // Only a plain registry string is accepted. An expandable or other kind leaves
                    // the path empty.
                    if (kind == RegistryValueKind.String)
                    {
                        str_OfficePath_Return = obj.ToString();
                    }
                }
                catch (Exception err)
                { regSubKey = null; }

                log.Info("str_OfficePath : " + str_OfficePath_Return + "  str_OfficeVersion :" + str_OfficeVersion_Return);
            }
            catch (Exception err) 
            {
            }
            finally
            {
                if (HKLM != null)
                {
                    HKLM.Close();
                    HKLM = null;
                }
                if (regSubKey != null)
                {
                    regSubKey.Close();
                    regSubKey = null;
                }
            }
            // The out parameters are assigned after the finally block, so they are set even when
            // the probing throws.
            str_OfficePath = str_OfficePath_Return;
            str_OfficeVersion= str_OfficeVersion_Return;
        }

        /// <summary>
        /// Uploads one file as a multipart/form-data POST and returns the response body as UTF-8
        /// text. The whole body, including the file, is built in memory before sending.
        /// </summary>
        public static string HttpPostData(string url, int timeOut, string fileKeyName,string filePath)
        {
            string responseContent;
            MemoryStream memStream = new MemoryStream();

            var webRequest = (HttpWebRequest)WebRequest.Create(url);
            //边界符
            var boundary = "---------------" + DateTime.Now.Ticks.ToString("x");
            //边界符
            var beginBoundary = Encoding.ASCII.GetBytes("--" + boundary + "\r\n");
            //最后的结束符
            var endBoundary = Encoding.UTF8.GetBytes("\r\n--" + boundary + "--\r\n");

            // FileShare.ReadWrite lets the file open even while another process has it open for
            // reading or writing.
            FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            //post头文件处理
            string filePartHeader =
                  "Content-Disposition: form-data; name=\"{0}\"; filename=\"{1}\"\r\n" +
                  "Content-Type: application/octet-stream" + "\r\n\r\n";
            // The filename field is the full filePath as given, not just its file name.
            var header = string.Format(filePartHeader, fileKeyName, filePath);


            var headerbytes = Encoding.UTF8.GetBytes(header);


            memStream.Write(beginBoundary, 0, beginBoundary.Length);

            memStream.Write(headerbytes, 0, headerbytes.Length);

            var buffer = new byte[1024];

            int bytesRead; // =0

            // Copies the file in 1024-byte chunks until Read returns 0 at end of file.
            while ((bytesRead = fileStream.Read(buffer, 0, buffer.Length)) != 0)
            {
                memStream.Write(buffer, 0, bytesRead);
            }

            //写入字符串的Key
            var stringKeyHeader = "\r\n--" + boundary +
                                   "\r\nContent-Disposition: form-data; name=\"{0}\"" +
                                   "\r\n\r\n{1}\r\n";

            //结尾
            memStream.Write(endBoundary, 0, endBoundary.Length);

            webRequest.Method = "POST";
            webRequest.Timeout = timeOut;
            webRequest.ContentType = "multipart/form-data; boundary=" + boundary;
            // ContentLength must be set before GetRequestStream is called, so the body length is
            // taken from the finished memory stream.
            webRequest.ContentLength = memStream.Length;

            Stream requestStream = webRequest.GetRequestStream();

            // The position is rewound to 0 so that the Read below starts from the beginning of the
            // buffered body.
            memStream.Position = 0;
            byte[] tempBuffer = new byte[memStream.Length];
            memStream.Read(tempBuffer, 0, tempBuffer.Length);
            memStream.Close();

            requestStream.Write(tempBuffer, 0, tempBuffer.Length);
            requestStream.Close();

            // GetResponse throws WebException on error status codes, and nothing here catches it.
            var httpWebResponse = (HttpWebResponse)webRequest.GetResponse();
            using (var httpStreamReader = new StreamReader(httpWebResponse.GetResponseStream(),Encoding.GetEncoding("utf-8")))
            {
                
                responseContent = httpStreamReader.ReadToEnd();
            }



            fileStream.Close();
            httpWebResponse.Close();
            webRequest.Abort();

            return responseContent;
        } 


        private static String DateDiff(DateTime DateTime1, DateTime DateTime2)
        {
            String dateDiff = null;

            TimeSpan ts1 = new TimeSpan(DateTime1.Ticks);
            TimeSpan ts2 = new TimeSpan(DateTime2.Ticks);
            // Duration makes the difference absolute, so argument order does not matter. Only the
            // Minutes and Seconds components are shown, so hours and days are dropped: 1 h 2 min 3
            // s gives "2分钟3秒".
            TimeSpan ts = ts1.Subtract(ts2).Duration();
            dateDiff = ts.Minutes.ToString() + "分钟" + ts.Seconds.ToString() + "秒";

            return dateDiff;
        }




        public static bool IsWordType(string extension)
        {
            // This is a case-sensitive substring test, not an exact match. ".docx", ".wps" and
            // ".txt" match, and ".DOC" does not. A null extension throws.
            return extension.IndexOf("doc") != -1 || extension.IndexOf("wp") != -1 || extension.IndexOf("txt") != -1;
        }

        public static bool IsExcelType(string extension)
        {
             // "et" matches anywhere in the text, so ".ett" matches as well as ".xls" and ".xlsx".
             return extension.IndexOf("xls") != -1 || extension.IndexOf("et") != -1 ;
        }

        public static bool isPPTType(string extension)
        {
            // Matches ".ppt" and ".pptx", and any extension containing "dp", such as ".dps".
            return extension.IndexOf("ppt") != -1 || extension.IndexOf("dp") != -1;
        }

        /// <summary>
        /// Logger keyed by the Util type; GetOfficePath writes the probed key and the results
        /// through it.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(Util));
    }
}
