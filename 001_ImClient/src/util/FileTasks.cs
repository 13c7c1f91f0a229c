/*
 * Runs chat file transfers off the UI thread. FileTask.Start hands the subclass's Run to a
 * BackgroundWorker. On completion it passes any non-null result to the INetCallback under the
 * request code given at construction; a null result, which both tasks return when paused, means no
 * callback. Callers configure a task with its Execute method and then call Start. UploadFileTask
 * sends a local file in 1 MiB parts from the server's break position and then calls the
 * create-share address. DownloadFileTask saves a downloaded body and reports the updated
 * MessageFile. Failures come back as the Exception object, not as a throw.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.ComponentModel;
using System.Web;
using ImClient.Chat;
using ImClient.net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ImClient.util
{
    /// <summary>
    /// 聊天文件任务：在后台线程运行，结果不为空时按请求码交给回调
    /// </summary>
    public abstract class FileTask
    {
        private readonly int code;
        private readonly INetCallback callback;
        /// <summary>
        /// Marked volatile so that Run on the worker thread sees a SetPause call from the UI thread
        /// without a lock.
        /// </summary>
        protected volatile bool pause;

        protected FileTask(int code, INetCallback callback)
        {
            this.code = code;
            this.callback = callback;
        }

        public void Start()
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += (s, e) => e.Result = Run();
            // RunWorkerCompleted is raised on the starting thread's synchronization context, so a
            // task started from the UI thread calls back on that thread. The result travels as the
            // only element of param.
            worker.RunWorkerCompleted += (s, e) => { if (e.Result != null) callback.NetCallback(code, new object[] { e.Result }); };
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// The flag is only read between steps of Run, so a pause ends the run silently. A later
        /// Start of an upload carries on from whatever break position the server reports.
        /// </summary>
        public void SetPause(bool pause)
        {
            this.pause = pause;
        }

        protected abstract object Run();
    }

    /// <summary>
    /// 聊天中发送本地文件：按断点续传上传到服务器，再创建文件快传，应答交给回调(与 NetRequestTask 相同的应答文本)
    /// </summary>
    public class UploadFileTask : FileTask
    {
        private readonly string filePath;
        private string createUrl, breakPosUrl;

        public UploadFileTask(int code, INetCallback callback, string filePath) : base(code, callback)
        {
            this.filePath = filePath;
        }

        /// <summary>
        /// 单聊：由高级设置与接收人生成创建快传的地址
        /// </summary>
        public void Execute(FftConfigInfo fcf, string userIds, string tempId, string groupIds, User_Param userParam, string breakPosUrl)
        {
            FileInfo fi = new FileInfo(filePath);
            // The token query parameter of the break-position address is copied into the create
            // address, so both calls carry the same token.
            string query = HttpUtility.ParseQueryString(new Uri(breakPosUrl).Query)["token"];
            // The whole file is MD5-hashed here, before any upload begins, which reads it once in
            // full.
            Execute(WebToolkit.BASE_URL + "/FFTShare/createFFTForUploadFile?ownerId=" + userParam.userId
                + "&fileName=" + HttpUtility.UrlEncode(fi.Name) + "&size=" + fi.Length + "&hash=" + WebToolkit.GetMD5HashFromFile(filePath)
                + "&needReplace=true&needCreateVersion=true&readDate=" + fcf.visitMinDt + "&uploadPassWd=" + HttpUtility.UrlEncode(fcf.uploadPWD)
                + "&readCount=" + fcf.visitCount + "&uploadDate=" + fcf.uploadMinDt + "&userId=" + userParam.userId
                + "&sessionId=" + userParam.sessionId + "&userIds=" + userIds + "&linkType=" + fcf.isUpload
                + "&jsonStr=" + tempId + "&groupIds=" + groupIds + "&token=" + query, breakPosUrl);
        }

        /// <summary>
        /// url 为创建快传的地址，data 为查询断点位置的地址
        /// </summary>
        public void Execute(string url, object data)
        {
            // Must be called before Start. A data value that is not a string leaves breakPosUrl
            // null.
            createUrl = url;
            breakPosUrl = data as string;
        }

        protected override object Run()
        {
            try
            {
                long pos = 0;
                // An integer data field is the number of bytes the server already holds; any other
                // reply starts the upload at 0.
                JObject reply = JObject.Parse(WebToolkit.GetWebRequest(breakPosUrl, null));
                if (reply["data"] != null && reply["data"].Type == JTokenType.Integer)
                {
                    pos = (long)reply["data"];
                }
                // The upload address is the break-position address with its action swapped and the
                // total size appended, so it keeps all of the original query parameters.
                string uploadUrl = breakPosUrl.Replace("/getFileBreakPos?", "/uploadByBreakPos?")
                    + "&size=" + new FileInfo(filePath).Length + "&needReplace=true";
                using (FileStream fs = File.OpenRead(filePath))
                {
                    byte[] buffer = new byte[1024 * 1024];
                    do
                    {
                        // Checked before every part: a pause returns null and no callback is made.
                        // A part already being posted still completes.
                        if (pause)
                        {
                            return null;
                        }
                        // Each part starts at the offset the server last confirmed, not where the
                        // previous read ended. A 2.5 MiB file is sent as parts at 0, 1048576 and
                        // 2097152, and the last part carries 524288 bytes.
                        fs.Position = pos;
                        int n = fs.Read(buffer, 0, buffer.Length);
                        JObject r = JObject.Parse(PostPart(uploadUrl + "&breakpos=" + pos, Path.GetFileName(filePath), buffer, n));
                        if ((bool)r["success"])
                        {
                            break;
                        }
                        // Ends with the server's reply text when it gives no integer position, or
                        // one not beyond pos. This keeps the loop from resending the same part
                        // forever.
                        if (r["data"] == null || r["data"].Type != JTokenType.Integer || (long)r["data"] <= pos)
                        {
                            return r.ToString();
                        }
                        pos = (long)r["data"];
                    } while (true);
                }
                // Once the server reports success, the create call's reply text becomes the task's
                // result.
                return WebToolkit.GetWebRequest(createUrl, null);
            }
            catch (Exception e)
            {
                // Any failure, including unparsable replies, is returned as the Exception object
                // for the callback to inspect.
                return e;
            }
        }

        private static string PostPart(string url, string fileName, byte[] data, int length)
        {
            // The boundary is four dashes followed by the current tick count in hex.
            string boundary = "----" + DateTime.Now.Ticks.ToString("x");
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
            req.Method = "POST";
            req.ContentType = "multipart/form-data; boundary=" + boundary;
            // A single form field named Filedata carries the first length bytes of data, with the
            // file name inserted as it is.
            byte[] head = Encoding.UTF8.GetBytes("--" + boundary + "\r\nContent-Disposition: form-data; name=\"Filedata\"; filename=\""
                + fileName + "\"\r\nContent-Type: application/octet-stream\r\n\r\n");
            byte[] tail = Encoding.UTF8.GetBytes("\r\n--" + boundary + "--\r\n");
            using (Stream s = req.GetRequestStream())
            {
                s.Write(head, 0, head.Length);
                s.Write(data, 0, length);
                s.Write(tail, 0, tail.Length);
            }
            using (WebResponse resp = req.GetResponse())
            using (StreamReader reader = new StreamReader(resp.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
    }

    /// <summary>
    /// 聊天中接收文件：把地址返回的内容存到本地，回调得到 data 为更新了 path 的消息文件
    /// </summary>
    public class DownloadFileTask : FileTask
    {
        private string url, savePath;
        private MessageFile mf;

        public DownloadFileTask(int code, INetCallback callback) : base(code, callback)
        {
        }

        public void Execute(string url, string savePath, long size, MessageFile mf)
        {
            this.url = url;
            // Backslashes are converted to the platform's separator before the path is used.
            this.savePath = savePath.Replace('\\', Path.DirectorySeparatorChar);
            this.mf = mf;
        }

        protected override object Run()
        {
            try
            {
                using (WebClient client = new WebClient())
                {
                    // The whole body is held in memory before anything is written.
                    byte[] body = client.DownloadData(url);
                    string type = client.ResponseHeaders[HttpResponseHeader.ContentType] ?? "";
                    // A JSON response is treated as the server's reply rather than as file
                    // content. Its text becomes the result and nothing is saved.
                    if (type.Contains("json"))
                    {
                        return Encoding.UTF8.GetString(body);
                    }
                    // Checked only after the download, so a pause discards the received body and
                    // no callback is made.
                    if (pause)
                    {
                        return null;
                    }
                    // Missing parent folders are created first, so savePath needs a directory
                    // part.
                    Directory.CreateDirectory(Path.GetDirectoryName(savePath));
                    File.WriteAllBytes(savePath, body);
                }
                mf.path = savePath;
                // Wraps the updated message file in the same success/msg/data shape as a server
                // reply, so the callback can handle both outcomes the same way.
                return new JObject { { "success", true }, { "msg", "" }, { "data", JToken.Parse(JsonConvert.SerializeObject(mf)) } }.ToString();
            }
            catch (Exception e)
            {
                return e;
            }
        }
    }
}
