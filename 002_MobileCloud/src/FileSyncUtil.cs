/*
 * Computes block signatures and deltas so a changed file can travel as literal bytes plus
 * references to blocks the other side already holds, and wraps the HTTP calls that store
 * sync-folder records. Each signature pairs a weak Adler-32 sum, which NextAdler32 rolls one byte
 * at a time, with a block MD5. A block's position is its index times the block size, so both sides
 * need the same size. Calc4DeltaUpload and IncrementalUpload scan a local file against server
 * signatures, BuildCheckInfo signs a local file, and MergeFile rebuilds a file from a location
 * list and a delta stream. Server replies are JSON carrying a success flag.
 */
using ControlExs;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;
using MobileCloud.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Web;
using System.Windows.Forms;

namespace MobileCloud
{
    /// <summary>
    /// 文件同步工具
    /// </summary>
    public class FileSyncUtil
    {
        /// MOD_ADLER值
        public const int MOD_ADLER = 65521;

        //默认 1024 块长（该块长越小，在上传时，如果文件小的话，那么可能存在的块要么很小，要么不存在）
        public const int BLOCK_SIZE = 1024;

        /**
          * 上传文件时没有使用差分
          */
        public const int DELTA_NO = -1;

        /**
         * 文件添加到差分服务器中
         */
        public const int DELTA_SUCESS = 0;

        /**
         * 发生错误
         */
        public const int DELTA_ERROR = 1;

        /**
         * 文件有新版本
         */
        public const int DELTA_NEW_VERSION = 2;

        /**
         * 文件被锁定
         */
        public const int DELTA_LOCKED = 3;

        /**
         * 需要进行差分的文件最小值：以字节为单位（100k）
         */
        public const int DELTA_FILE_LENGTH_LIMIT = 102400;

        /// <summary>
        /// Shift that packs the b sum into the upper 16 bits of a checksum, and that NextAdler32
        /// uses to unpack it; each sum stays below 65521, so it fits in 16 bits.
        /// </summary>
        public const int MOD_BIT = 16;

        public const String DELA_LOCATION_LENGTH = "location_length";

        /// <summary>
        /// Name of a response header; Calc4DeltaUpload treats the response body as check info only
        /// when this header equals the text "true".
        /// </summary>
        public const String FILE_CHECK_INFO = "fileCheckInfo";

        /// <summary>
        /// Checksums a whole array; an empty array gives 0 because both sums start at zero.
        /// </summary>
        public static int Adler32(byte[] data)
        {
            return FileSyncUtil.Adler32(data, 0, data.Length);
        }

        /// <summary>
        /// Checksums the first length bytes, as Calc4DeltaUpload does for a full block window.
        /// </summary>
        public static int Adler32(byte[] data, int length)
        {
            return FileSyncUtil.Adler32(data, 0, length);
        }

        /// <summary>
        /// Both sums start at zero rather than one, which is the form that NextAdler32's rolling
        /// update relies on. Each step adds less than 65521 to a or b, so one conditional
        /// subtraction keeps them in 0..65520 without a modulo. Example for the bytes 1,2,3: a goes
        /// 1,3,6 and b goes 1,4,10, giving (10 &lt;&lt; 16) | 6 = 655366.
        /// </summary>
        public static int Adler32(byte[] data, int offset, int length)
        {
            int a = 0;
            int b = 0;

            int end = offset + length;
            for (int i = offset; i < end; i++)
            {
                a += data[i] & 0xff;
                if (a >= MOD_ADLER)
                {
                    a -= MOD_ADLER;
                }
                b += a;
                if (b >= MOD_ADLER)
                {
                    b -= MOD_ADLER;
                }
            }
            // When b is 32768 or more the shift sets the sign bit, so the packed result can be
            // negative; code that reads the upper half must use a logical shift, as RightMove
            // does.
            return (b << MOD_BIT) | a;
        }


        /// <summary>
        /// 通过前一个Adler32 和最新的一个字节，及块长，来计算下一个 Adler32
        /// </summary>
        /// <param name="preAdler">前一个Adler32</param>
        /// <param name="xk">移除掉的字节</param>
        /// <param name="xl1">添加的字节</param>
        /// <param name="size">块长</param>
        /// <returns>下一个 Adler32</returns>
        public static int NextAdler32(int preAdler, byte xk, byte xl1, int size)
        {
            // Unpacks a from the low 16 bits and b from the high 16 bits; RightMove keeps the sign
            // bit of a negative packed value from spreading into b.
            int a = preAdler & 0xffff;
            int b = RightMove(preAdler, MOD_BIT) & 0xffff;
            // Removing the oldest byte lowers a by xk and adding the new byte raises it by xl1;
            // adding MOD_ADLER before the modulo keeps the dividend positive, since a - xk is
            // never below -255.
            a = (a - (xk & 0xff) + (xl1 & 0xff) + MOD_ADLER) % MOD_ADLER;
            // The removed byte was counted size times in b, hence size * xk, reduced mod 65521
            // first so that adding MOD_ADLER keeps the sum positive. Example: window 1,2,3 has a=6
            // and b=10; dropping 1 and adding 4 with size 3 gives a=9 and b=10-3+9=16, which is
            // what Adler32 gives for 2,3,4.
            b = (b - size * (xk & 0xff) % MOD_ADLER + a + MOD_ADLER) % MOD_ADLER;
            // Adding gives the same result as OR-ing here, because a is below 65536 and the
            // shifted b has zero low bits.
            int result = a + (b << MOD_BIT);
            return result;
        }

        /// <summary>
        /// Logical right shift for an int: a one-bit shift followed by clearing bit 31 drops the
        /// sign, and the remaining pos - 1 bits then shift in zeros. A pos of zero returns the
        /// value unchanged.
        /// </summary>
        private static int RightMove(int value, int pos)
        {
            if (pos != 0)
            {
                int mask = 0x7fffffff;
                value >>= 1;
                value &= mask;
                value >>= (pos - 1);
            }
            return value;
        }

        /// <summary>
        /// 上传文件
        /// </summary>
        /// <param name="url">上傳的服務器</param>
        /// <param name="filePath">上传的文件</param>
        /// <param name="checkSumJson">checksum的json</param>
        /// <param name="breakPos">断点续传数</param>
        public static string UploadData(string url, string filePath, string checkSumJson, long breakPos = 0)
        {
            // Returns the server's reply text or, on any exception, a JSON object with success
            // false, msg holding the exception text and null data, so callers can parse both
            // outcomes the same way.
            string result;
            FileStream fs = null;
            HttpWebResponse fsd = null;
            HttpWebRequest httpWebRequest = null;
            try
            {
                // The whole multipart body is built in memory first so ContentLength can be set
                // before the request stream opens; memory use therefore grows with the file size.
                MemoryStream memoryStream = new MemoryStream();

                httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
                string newLine = "\r\n";
                // The boundary comes from the current tick count in hex, so it changes with each
                // call.
                string boundary = "---------------" + DateTime.Now.Ticks.ToString("x");
                byte[] boundarybytes = System.Text.Encoding.ASCII.GetBytes("--" + boundary + "\r\n");

                fs = new FileStream(filePath, FileMode.Open, FileAccess.Read);

                byte[] trailer = System.Text.Encoding.UTF8.GetBytes("\r\n--" + boundary + "--\r\n");

                httpWebRequest.Method = "POST";

                // 3,000,000 ms is 50 minutes.
                httpWebRequest.Timeout = 3000000;   //单位：毫秒

                httpWebRequest.ContentType = "multipart/form-data; boundary=" + boundary;

                // The file part is named Filedata with an empty filename; its bytes follow the
                // blank line that ends these headers.
                string fileNameHeader = string.Format("Content-Disposition: form-data; name=\"{0}\"; filename=\"{1}\"\r\nContent-Type: application/octet-stream\r\n\r\n", "Filedata", "");
                byte[] fileNameBytes = System.Text.Encoding.UTF8.GetBytes(fileNameHeader);

                // The field header is followed by an empty line and then the JSON value; the
                // trailing newline ends the value before the next boundary.
                string checkSumHeader = string.Format("Content-Disposition: form-data; name=\"{0}\"; \r\n", "checkSumJson");
                checkSumHeader = checkSumHeader + newLine + checkSumJson + newLine;
                byte[] checkSumBytes = System.Text.Encoding.UTF8.GetBytes(checkSumHeader);

                // Body order: boundary, checkSumJson field, boundary, file part headers, file
                // bytes, then the closing boundary, whose leading CRLF ends the file data.
                memoryStream.Write(boundarybytes, 0, boundarybytes.Length);
                memoryStream.Write(checkSumBytes, 0, checkSumBytes.Length);
                memoryStream.Write(boundarybytes, 0, boundarybytes.Length);

                memoryStream.Write(fileNameBytes, 0, fileNameBytes.Length);

                // Only bytes from breakPos onward are sent, so a resumed upload sends the tail of
                // the file; with the default of 0 the whole file goes.
                fs.Position = breakPos;
                byte[] buffer = new byte[4096];
                long bytesToSend = 0;
                int bytesRead = 0;
                while ((bytesRead = fs.Read(buffer, 0, buffer.Length)) != 0)
                {
                    memoryStream.Write(buffer, 0, bytesRead);
                    bytesToSend += bytesRead;
                }
                memoryStream.Write(trailer, 0, trailer.Length);

                httpWebRequest.ContentLength = memoryStream.Length;

                // The buffered body is copied to the request stream in 4096-byte chunks, and the
                // stream is closed before the response is requested.
                Stream httpRequestStream = httpWebRequest.GetRequestStream();

                memoryStream.Position = 0;
                int read;
                int size = 4096;
                byte[] tempBuffer = new byte[size];
                long alreadyPosition = (int)breakPos;
                DateTime startTime = System.DateTime.Now;

                while ((read = memoryStream.Read(tempBuffer, 0, size)) > 0)
                {
                    httpRequestStream.Write(tempBuffer, 0, read);
                    alreadyPosition += read;
                }

                httpRequestStream.Close();

                // GetResponse throws on HTTP error statuses, which ends up in the catch below and
                // yields the success-false JSON.
                fsd = (HttpWebResponse)httpWebRequest.GetResponse();

                using (StreamReader sr = new StreamReader(fsd.GetResponseStream(), System.Text.Encoding.GetEncoding("utf-8")))
                {
                    result = sr.ReadToEnd();
                }
            }
            catch (Exception ex)
            {
                string msg = ex.ToString();

                JObject pJson = new JObject(new JProperty("success", false),
                   new JProperty("msg", msg),
                   new JProperty("data", null));

                result = pJson.ToString();
            }
            finally
            {
                // Cleanup runs on both paths, releasing the file, the response and the request
                // whether or not the upload succeeded.
                if (fs != null)
                {
                    fs.Close();
                }
                if (fsd != null)
                {
                    fsd.Close();
                }
                if (httpWebRequest != null)
                {
                    httpWebRequest.Abort();
                }
            }
            return result;
        }

        /// <summary>
        /// 增量上传
        /// </summary>
        /// <param name="file">增量上传文件对象</param>
        /// <param name="filePath">文件缓存路径</param>
        /// <param name="netList">数据库中checksum数据集</param>
        /// <returns>是否成功</returns>
        public static bool IncrementalUpload(FileObject file, string filePath, List<Checksum> netList)
        {
            // Without server checksums there is nothing to match against, so no delta is produced
            // and false is returned. The size of the first entry is used as the window length for
            // every position.
            if (netList == null || netList.Count < 1)
            {
                return false;
            }
            List<Checksum> deltaList = new List<Checksum>();
            int blockSize = netList[0].size;

            //建立文件流
            FileStream localFile = null;
            localFile = new FileStream(filePath, FileMode.Open, FileAccess.Read);

            //差分文件流（临时文件，可传到服务器保存）
            MemoryStream fileToUpload = new MemoryStream();
            // The whole file is copied into memory so the scan can reposition freely; memory use
            // equals the file size.
            MemoryStream fileData = new MemoryStream();
            byte[] b = new byte[4096];
            int readCnt = 0;
            while ((readCnt = localFile.Read(b, 0, b.Length)) != 0)
            {
                fileData.Write(b, 0, readCnt);
            }

            byte[] hasNext = new byte[blockSize];

            //初始化一些变量
            long fileLength = fileData.Length;
            int readBytesCount;
            // k_1 is the start of the bytes not yet covered by a match or literal entry, and
            // lastMiss is one past the last unmatched window start; the bytes from k_1 up to
            // lastMiss become a literal entry once the next match is found.
            int k_1 = 0;
            int lastMiss = 0;
            int index = 0;
            bool findIt;
            Console.WriteLine("start------------- " + System.DateTime.Now.ToString());
            // Each offset is checked from scratch: a full Adler32 of the window, then an MD5 only
            // when the weak sum equals a server entry's.
            while (index < fileLength)
            {
                fileData.Position = index;
                readBytesCount = fileData.Read(hasNext, 0, blockSize);
                int checksum = Adler32(hasNext, 0, readBytesCount);
                findIt = false;
                foreach (Checksum serverChecksum in netList)
                {
                    if (checksum == serverChecksum.weakChecksum)
                    {
                        string md5 = Util.GetMd5Hash(hasNext);
                        if (!String.IsNullOrEmpty(md5) && md5.Equals(serverChecksum.md5))
                        {
                            findIt = true;
                            Console.WriteLine("found--------------------------------" + index);
                            Checksum checksum1 = Checksum.Copy(serverChecksum);
                            deltaList.Add(checksum1);
                            // Each server entry can be matched only once because it is removed
                            // after use; the break that follows is required, since the list
                            // changed during the foreach.
                            netList.Remove(serverChecksum);
                            // A hit skips the whole window; a miss advances a single byte.
                            index += readBytesCount;
                            break;
                        }
                    }
                }
                // Example with block size 4 over XABCD, where the server has ABCD: offset 0 misses
                // (lastMiss 1, index 1), offset 1 matches and index becomes 5, then X becomes a
                // one-byte literal at delta offset 0, placed before ABCD's entry.
                if (findIt)
                {
                    // Pending unmatched bytes are emitted as a literal entry with index -1, size n
                    // and delta_offset pointing into the upload stream. It is inserted just before
                    // the match entry added above, so the list stays in file order.
                    if (k_1 < lastMiss)
                    {
                        byte[] empty = new byte[lastMiss - k_1];
                        long p = fileData.Position;
                        fileData.Position = k_1;
                        int n = fileData.Read(empty, 0, lastMiss - k_1);

                        Checksum checksum1 = new Checksum();
                        checksum1.index = -1;
                        checksum1.size = n;
                        checksum1.delta_offset = (int)fileToUpload.Position;
                        fileToUpload.Write(empty, 0, n);
                        deltaList.Insert(deltaList.Count - 1, checksum1);
                    }
                    k_1 = index;
                    lastMiss = 0;
                }
                else
                {
                    // lastMiss records index + 1, the offset just past this failed window start.
                    lastMiss = index + 1;
                    index++;
                }
                // A short read means the window reached the end of the data. If this window
                // matched, or nothing is pending, the scan stops; otherwise everything from k_1 to
                // the end is written as one final literal entry.
                if (readBytesCount != blockSize)
                {
                    if (findIt || k_1 >= lastMiss)
                    {
                        break;
                    }
                    byte[] empty = new byte[(int)(fileLength - k_1)];
                    long p = fileData.Position;
                    fileData.Position = k_1;
                    int n = fileData.Read(empty, 0, (int)(fileLength - k_1));
                    Checksum checksum1 = new Checksum();
                    checksum1.index = -1;
                    checksum1.size = n;
                    checksum1.delta_offset = (int)fileToUpload.Position;
                    fileToUpload.Write(empty, 0, n);
                    deltaList.Add(checksum1);
                    break;
                }
            }
            Console.WriteLine("end------- " + System.DateTime.Now.ToString());
            if (localFile != null)
            {
                localFile.Close();
            }
            if (fileData!= null)
            {
                fileData.Close();
            }

            // An upload happens only when literal bytes exist; if every byte matched a server
            // block, the method returns false without contacting the server.
            if (fileToUpload.Length > 0)
            {
                //生成增量文件到本地缓存
                string timeFlag = System.DateTime.Now.ToString("yyyyMMddhhmmssffff");
                // The literal bytes are saved to a timestamp-named file under the user's default
                // folder and sent as the file part, while the entry list goes as the checkSumJson
                // field to mergeFile for the original file id.
                string saveName = Program.MainController.UserInfo.UserDefaultFilePath + "\\" + timeFlag + ".txt";
                FileStream fs = new FileStream(saveName, FileMode.OpenOrCreate, FileAccess.Write);
                fileToUpload.WriteTo(fs);
                fs.Close();
                fileToUpload.Close();

                try
                {
                    //生成增量信息
                    string content = Newtonsoft.Json.JsonConvert.SerializeObject(deltaList);
                    //上传到缓存文件
                    string uploadPath = Program.UI.BasicUrl + "/filesync/mergeFile?oriFileId=" + file.Id + "&ownerType=0" + Util.GetUserMustIds(Program.MainController.UserInfo);
                    string re = FileSyncUtil.UploadData(uploadPath, saveName, content);
                    if (!string.IsNullOrEmpty(re))
                    {
                        JObject upJsons = JObject.Parse(re);
                        // Returns true only when the reply parses and its success flag is true;
                        // parse and network errors are swallowed and end in false.
                        bool upsuccess = Convert.ToBoolean(Util.GetJsonValue(upJsons.Children(), "success"));
                        if (upsuccess)
                        {
                            return true;
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            return false;
        }

        /// <summary>
        /// 新增数据库中一条同步信息的记录
        /// </summary>
        /// <param name="info">同步文件夹信息对象</param>
        /// <param name="guid">返回新建的同步文件夹的id</param>
        /// <returns>是否创建成功</returns>
        public static bool InsertSyncInfo(SyncFoldInfo info, out string guid)
        {
            // All fields go as query-string parameters of a GET request, with text fields UTF-8
            // URL-encoded and IsLock sent as 1 or 0.
            string url = Program.UI.BasicUrl + "/syncFileInfo/createSyncFileInfo?cloudFoldId=" + info.CloudFoldId + "&cloudFoldPath=" + Util.UrlEncodeUTF8(info.CloudFoldPath) + "&isLock=" + (info.IsLock ? "1" : "0") + "&localFoldPath=" + Util.UrlEncodeUTF8(info.LocalFoldPath) + "&lockLocalPath=" + Util.UrlEncodeUTF8(info.LockLocalPath) + "&lockPassword=" + Util.UrlEncodeUTF8(info.LockPassword) + "&syncType=" + Convert.ToString(info.SyncType) + "&machineId=" + info.MachineId + Util.GetUserMustIds(Program.MainController.UserInfo);
            string webResult = WebToolkit.GetWebRequest(url, null);
            if (!string.IsNullOrEmpty(webResult))
            {
                try
                {
                    JObject json = JObject.Parse(webResult);
                    bool re = Convert.ToBoolean(Util.GetJsonValue(json.Children(), "success"));
                    if (re)
                    {
                        JToken depts = json["data"];
                        // Success also needs a data object with a non-empty id; otherwise the
                        // method falls through to false without showing a message.
                        if (depts != null && depts is JObject)
                        {
                            string depId = ((JObject)depts)["id"].ToString();
                            if (!string.IsNullOrEmpty(depId))
                            {
                                guid = depId;
                                return true;
                            }
                        }
                    }
                    else
                    {
                        // A reported failure shows the server's msg; an unparsable reply shows a
                        // generic creation-failed box instead.
                        Util.ShowMessageBox(Convert.ToString(Util.GetJsonValue(json.Children(), "msg")), MyMessageBoxIcon.Error);
                    }
                }
                catch (Exception)
                {
                    Util.ShowMessageBox("创建失败", MyMessageBoxIcon.Error);
                }
            }
            // The out parameter is set to an empty string on every failure path, since C# requires
            // it to be assigned before the method returns.
            guid = "";
            return false;
        }

        /// <summary>
        /// 查询userId下的所有同步文件夹
        /// </summary>
        /// <param name="userId">Userid</param>
        /// <returns>userid下的所有同步文件夹信息list集合</returns>
        public static List<SyncFoldInfo> FindSyncFoldByUserId(string userId)
        {
            // Returns an empty list when the request fails or reports failure. Parsing errors are
            // swallowed, so if one item throws, the items mapped before it are still returned.
            List<SyncFoldInfo> searchRet = new List<SyncFoldInfo>();
            // The request is scoped by the current user's ids and this machine's id.
            string url = Program.UI.BasicUrl + "/syncFileInfo/getNewSyncForUserId?" + Util.GetUserMustIds(Program.MainController.UserInfo) + "&machineId=" + Util.getMachineId();
            string webResult = WebToolkit.GetWebRequest(url, null);
            if (!string.IsNullOrEmpty(webResult))
            {
                try
                {
                    JObject json = JObject.Parse(webResult);
                    bool re = Convert.ToBoolean(Util.GetJsonValue(json.Children(), "success"));
                    if (re)
                    {
                        JToken depts = json["data"];
                        if (depts != null && depts is JArray)
                        {
                            JArray deptArray = (JArray)depts;
                            var infoList = deptArray.Children();
                            foreach (JToken info in infoList)
                            {
                                if (info is JObject || ((JProperty)info).Value is JObject)
                                {
                                    JObject item = (JObject)info;
                                    SyncFoldInfo tempInfo = new SyncFoldInfo();
                                    tempInfo.Id = Util.objToString(item["id"]);
                                    tempInfo.UserId = Util.objToString(item["userId"]);
                                    tempInfo.SyncType = Convert.ToInt32(Util.objToString(item["syncType"]));
                                    tempInfo.CloudFoldPath = Util.objToString(item["cloudFoldPath"]);
                                    tempInfo.LocalFoldPath = Util.objToString(item["localFoldPath"]);
                                    tempInfo.CloudFoldId = Util.objToString(item["cloudFoldId"]);
                                    // isLock and syncType are converted from their text form, and
                                    // a value that is not numeric throws into the catch below;
                                    // isLock 1 means locked, and the running lock status starts
                                    // equal to the stored one.
                                    tempInfo.IsLock = Convert.ToInt32(Util.objToString(item["isLock"])) == 1;
                                    tempInfo.LockPassword = Util.objToString(item["lockPassword"]);
                                    tempInfo.LockLocalPath = Util.objToString(item["lockLocalPath"]);
                                    tempInfo.RunningLockStatus = tempInfo.IsLock;

                                    searchRet.Add(tempInfo);
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            return searchRet;
        }


        /// <summary>
        /// 通过同步文件夹Id删除同步文件夹记录
        /// </summary>
        /// <param name="syncIds">同步文件夹的Id</param>
        /// <returns>是否成功</returns>
        public static bool DeleteSyncFoldById(string syncIds)
        {

            // The machine-scoped delete is tried first.
            string url = Program.UI.BasicUrl + "/syncFileInfo/deleteSyncForMachine?syncIds=" + syncIds + Util.GetUserMustIds(Program.MainController.UserInfo) + "&machineId=" + Util.getMachineId();
            string webResult = WebToolkit.GetWebRequest(url, null);
            if (!string.IsNullOrEmpty(webResult))
            {
                try
                {
                    JObject json = JObject.Parse(webResult);
                    bool re = Convert.ToBoolean(Util.GetJsonValue(json.Children(), "success"));
                    if (re)
                    {
                        return true;
                    }
                    
                    // The method falls back to deleting the sync record without a machine id only
                    // when the server answers but reports failure; an empty or unparsable first
                    // reply returns false with no fallback.
                    url = Program.UI.BasicUrl + "/syncFileInfo/deleteSyncFileInfo?syncIds=" + syncIds + Util.GetUserMustIds(Program.MainController.UserInfo);
                    webResult = WebToolkit.GetWebRequest(url, null);

                    if (!string.IsNullOrEmpty(webResult))
                    {
                        try
                        {
                            json = JObject.Parse(webResult);
                            re = Convert.ToBoolean(Util.GetJsonValue(json.Children(), "success"));
                            if (re)
                            {
                                return true;
                            }
                        }
                        catch
                        {
                        }
                    }

                }
                catch
                {
                }
            }
            return false;
        }

        /// <summary>
        /// 更新数据库中一条同步信息的记录
        /// </summary>
        /// <param name="info">同步文件夹信息对象</param>
        /// <returns>是否成功</returns>
        public static bool UpdateSyncInfo(SyncFoldInfo info)
        {
            // Only the lock flag, lock password and lock path are sent for the record with
            // info.Id; the other fields of info are not part of the request.
            string url = Program.UI.BasicUrl + "/syncFileInfo/updateSyncFileInfo?syncId=" + info.Id + "&isLock=" + (info.IsLock ? "1" : "0") + "&lockPassword=" + Util.UrlEncodeUTF8(info.LockPassword) + "&lockLocalPath=" + Util.UrlEncodeUTF8(info.LockLocalPath) + Util.GetUserMustIds(Program.MainController.UserInfo);

            string webResult = WebToolkit.GetWebRequest(url, null);
            if (!string.IsNullOrEmpty(webResult))
            {
                try
                {
                    JObject json = JObject.Parse(webResult);
                    bool re = Convert.ToBoolean(Util.GetJsonValue(json.Children(), "success"));
                    if (re)
                    {
                       return true;
                    }
                }
                catch
                {
                }
            }
            return false;
        }

        /// <summary>
        /// Splits the stream into BLOCK_SIZE blocks and returns the distinct Adler-32 sums plus a
        /// map from each block MD5 to the first block index holding it, the same shape
        /// Calc4DeltaUpload receives from the server. It closes the stream it is given. On error it
        /// shows a message box and returns null.
        /// </summary>
        public static CheckInfo BuildCheckInfo(FileStream fileStream)
        {
            try
            {
                var datas = new byte[BLOCK_SIZE];
                var adlers = new Dictionary<int, bool>();
                var md5s = new Dictionary<string, int>();
                var checkInfo = new CheckInfo();

                bool cycle = true;
                int index = 0;

                while (cycle)
                {
                    int offset = 0;
                    int read;

                    // Keeps reading until the block is full or the stream ends, because a single
                    // Read may return fewer bytes than asked; only the last block can be short.
                    do
                    {
                        read = fileStream.Read(datas, offset, BLOCK_SIZE - offset);
                        if (read <= 0)
                        {
                            cycle = false;
                            break;
                        }

                        offset += read;

                    } while (offset < BLOCK_SIZE);

                    // An empty final read ends the scan without adding a block, so an empty stream
                    // yields an empty sum array and an empty map.
                    if (offset == 0)
                        break;

                    byte[] md5Bytes;
                    using (var hasher = MD5.Create())
                    {
                        // The MD5 is taken over the full buffer and written as lowercase hex
                        // below.
                        md5Bytes = hasher.ComputeHash(datas);
                    }

                    var md5String = new StringBuilder();
                    for (int idx = 0; idx < md5Bytes.Length; idx++)
                        md5String.Append(md5Bytes[idx].ToString("x2"));

                    var adler = Adler32(datas, 0, offset);

                    var md5 = md5String.ToString();
                    // When blocks repeat, the first index is kept, so a later match refers to the
                    // earliest copy; the weak sums are kept only as a set of distinct values.
                    if (!md5s.ContainsKey(md5))
                        md5s.Add(md5, index);

                    if (!adlers.ContainsKey(adler))
                        adlers.Add(adler, true);

                    index++;
                }

                var count = adlers.Count;
                var aList = new int[count];
                int seq = 0;
                foreach (var a in adlers.Keys)
                {
                    aList[seq] = a;
                    seq++;
                }

                checkInfo.Adler32 = aList;
                checkInfo.BlockMd5 = md5s;
                fileStream.Close();
                return checkInfo;
            }
            catch (Exception e)
            {
                MessageBox.Show("增量下载计算CheckInfo发生错误：" + e.ToString(), "Error");
            }
            return null;
        }

        /// <summary>
        /// Fills content from position index until count bytes are held or the stream ends, and
        /// returns the new fill level rather than the bytes read by this call. Example: index 3,
        /// count 1024 and 100 bytes left return 103; a stream already at its end returns index
        /// unchanged.
        /// </summary>
        public static int ReadContent(byte[] content, int index, int count, Stream inputStream)
        {
            int readLen = 0;
            do
            {
                readLen = inputStream.Read(content, index, count - index);
                if (readLen == 0)
                    break;
                index = index + readLen;

            } while (index < count);
            return index;
        }

        /// <summary>
        /// 合并locationInfo
        /// </summary>
        /// <param name="locations">合并前的locationInfo</param>
        public static List<LocationInfo> MergetLocation(List<LocationInfo> locations)
        {
            // A list of zero or one entry comes back as the same list object.
            int size = locations.Count;
            if (size <= 1)
                return locations;

            List<LocationInfo> list = new List<LocationInfo>();

            LocationInfo item;
            LocationInfo curItem = locations[0];
            bool flag = curItem.SourceFlag;
            // start tracks the end of the current run, so the next entry from the same source that
            // begins exactly there extends the run.
            long start = curItem.Start + curItem.Count;

            // Example: (delta, 0, 10), (delta, 10, 5), (local, 2048, 1024) become (delta, 0, 15),
            // (local, 2048, 1024); an entry from the other source, or one after a gap, starts a
            // new run.
            for (int i = 1; i < size; i++)
            {
                item = locations[i];
                if (item.SourceFlag == flag)
                {
                    if (start == item.Start)
                    {
                        start = start + item.Count;
                        curItem.Count = curItem.Count + item.Count;
                    }
                    else
                    {
                        list.Add(curItem);
                        curItem = item;
                        flag = item.SourceFlag;
                        start = curItem.Start + curItem.Count;
                    }
                }
                else
                {
                    list.Add(curItem);
                    curItem = item;
                    flag = item.SourceFlag;
                    start = curItem.Start + curItem.Count;
                }
            }

            // The last open run is never added inside the loop, so it is appended here.
            list.Add(curItem);
            return list;
        }

        /// <summary>
        /// Inflates zlib-wrapped deflate data through SharpZipLib into one byte array, reading
        /// BLOCK_SIZE bytes at a time until the inflater reports the end.
        /// </summary>
        public static byte[] Decompress(Stream stream)
        {
            using (var memSteam = new MemoryStream())
            {
                using (var inStream = new InflaterInputStream(stream))
                {
                    var buffer = new byte[BLOCK_SIZE];
                    int len;
                    while ((len = inStream.Read(buffer, 0, buffer.Length)) != 0)
                    {
                        memSteam.Write(buffer, 0, len);
                    }

                    return memSteam.ToArray();
                }
            }
        }

        /// <summary>
        /// Does the same as the stream overload, for data already in memory.
        /// </summary>
        public static byte[] Decompress(byte[] data)
        {
            using (var memSteam = new MemoryStream())
            {
                using (var inMemStream = new MemoryStream(data))
                using (var inStream = new InflaterInputStream(inMemStream))
                {
                    var buffer = new byte[BLOCK_SIZE];
                    int len;
                    while ((len = inStream.Read(buffer, 0, buffer.Length)) != 0)
                    {
                        memSteam.Write(buffer, 0, len);
                    }
                    return memSteam.ToArray();
                }
            }
        }
        /// <summary>
        /// Inflates raw deflate data with the framework's DeflateStream, leaving the wrapping
        /// memory stream open. The output buffer starts at twice the input size and doubles when
        /// full.
        /// </summary>
        public static byte[] Decompress0(byte[] data)
        {
            using (var inStream = new MemoryStream(data))
            using (Stream decompressionStream = new DeflateStream(inStream, CompressionMode.Decompress, true))
            {
                int initSize = data.Length * 2;
                byte[] buffer = new byte[initSize];
                bool end = false;
                int offset = 0;
                int read;
                while (!end && (read = decompressionStream.Read(buffer, offset, buffer.Length - offset)) > 0)
                {
                    offset += read;
                    // A full buffer does not prove that more data exists, so one byte is probed:
                    // end of stream means the buffer is already exactly sized, otherwise the byte
                    // is kept in a doubled buffer. Example: 100 input bytes producing 450 output
                    // bytes go through capacities 200, 400 and 800, then are trimmed to 450.
                    if (offset == buffer.Length)
                    {
                        int b = decompressionStream.ReadByte();
                        if (b == -1)
                        {
                            end = true;
                        }
                        else
                        {
                            byte[] newBuf = new byte[buffer.Length * 2];
                            Array.Copy(buffer, newBuf, buffer.Length);
                            newBuf[offset] = (byte)b;
                            buffer = newBuf;
                            offset++;
                        }
                    }
                }
                // The trim is skipped only when the probe found the end, since offset then equals
                // the buffer length.
                if (!end)
                {
                    byte[] trimmedBuf = new byte[offset];
                    Array.Copy(buffer, trimmedBuf, offset);
                    buffer = trimmedBuf;
                }
                return buffer;
            }
        }

        /// <summary>
        /// 合并文件
        /// </summary>
        /// <param name="fileObject">源文件</param>
        /// <param name="locationInfos">增量信息</param>
        /// <param name="deltaInput">增量文件输入流</param>
        public static string MergeFile(FileObject fileObject, List<LocationInfo> locationInfos, FileStream deltaInput)
        {
            
            // The output goes to a new file in the backup folder, named after the file plus a
            // random suffix; CreateNew makes the call fail rather than overwrite an existing file,
            // which returns null.
            Random random = new Random();
            var tempFilePath = FileViewModel.BackupRoot + fileObject.FileName
                        + "_merge_" + random.NextDouble();
            FileStream localFile = null;
            FileStream newLocalFileStream = null;
            try
            {
                localFile = new FileStream(fileObject.LocalPath, FileMode.Open, FileAccess.Read);
                newLocalFileStream = new FileStream(tempFilePath, FileMode.CreateNew);//根据更新后的文件路径新建文件
                FileInfo newLocalFile = new FileInfo(tempFilePath);

                long deltaPosition = 0;
                long localPosition = 0;

                var dataBuffer = new byte[BLOCK_SIZE];

                // Entries are applied in order: SourceFlag true copies Count bytes from the delta
                // stream at Start, otherwise from the existing local file at Start, both through a
                // BLOCK_SIZE buffer. Returns the new path, or null on error; deltaInput is closed
                // in every case.
                foreach (var location in locationInfos)
                {
                    var flag = location.SourceFlag;
                    var count = location.Count;

                    var readCount = 0L;

                    if (flag)
                    {
                        if (deltaPosition != location.Start)
                            deltaPosition = deltaInput.Seek(location.Start - deltaPosition, SeekOrigin.Current);

                        while (readCount < count)
                        {
                            int length = (int)Math.Min(count - readCount, BLOCK_SIZE);
                            int val = deltaInput.Read(dataBuffer, 0, length);
                            // Reaching the end of a source ends that entry early, so the output
                            // can be shorter than the entry counts add up to.
                            if (val == 0)
                                break;
                            deltaPosition += val;
                            readCount += val;

                            newLocalFileStream.Write(dataBuffer, 0, val);
                        }
                    }
                    else
                    {
                        if (localPosition != location.Start)
                        {
                            // Local seeks are absolute, so localPosition only needs to be reset to
                            // Start.
                            localFile.Seek(location.Start, SeekOrigin.Begin);
                            localPosition = location.Start;
                        }

                        while (readCount < count)
                        {
                            int length = (int)Math.Min(count - readCount, BLOCK_SIZE);
                            int val = localFile.Read(dataBuffer, 0, length);
                            if (val == 0)
                                break;
                            localPosition += val;
                            readCount += val;

                            newLocalFileStream.Write(dataBuffer, 0, val);
                        }
                    }
                }
                return tempFilePath;
            }
            catch
            {
                return null;
            }
            finally
            {
                if (newLocalFileStream != null)
                {
                    newLocalFileStream.Close();
                }
                if (localFile != null)
                {
                    localFile.Close();
                }
                deltaInput.Close();
            }
        }


        /// <summary>
        /// Returns an array holding the merged location list, an open read-write stream on the
        /// delta file, and the delta file's path. If the server sends no check info, all three
        /// slots are null; on an exception a message box is shown and null is returned. The local
        /// stream is always closed, and the caller owns the returned delta stream.
        /// </summary>
        public static object[] Calc4DeltaUpload(FileObject file, FileStream localFileStream,UserInfo userInfo)
        {
            try
            {
                string url = Program.UI.BasicUrl + "/filesync/getCompressFileCheckInfo?fileId=" + file.Id + "&ownerType=" + file.OwnerType + Util.GetUserMustIds(userInfo);
                CheckInfo info = null;

                HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
                request.Timeout = 3000000; //50分钟
                HttpWebResponse response = request.GetResponse() as HttpWebResponse;
                using (response)
                {
                    // Check info is read only when the fileCheckInfo header equals "true"; the
                    // body is compressed JSON for CheckInfo.
                    string fileCheckInfo = response.Headers[FILE_CHECK_INFO];
                    if (fileCheckInfo != null && string.Equals(fileCheckInfo, "true"))
                    {
                        using (Stream stream = response.GetResponseStream())
                        {
                            byte[] buffer = Decompress(stream);

                            var jsonString = Encoding.UTF8.GetString(buffer);
                            info = JsonConvert.DeserializeObject<CheckInfo>(jsonString);
                        }
                    }
                }
                if (info == null)
                {
                    return new object[3];
                }

                string timeFlag = System.DateTime.Now.ToString("yyyyMMddhhmmssffff");
                // Literal bytes go to a timestamp-named .tmp file in the backup folder; its byte
                // offsets are what the literal entries' Start values refer to.
                string saveName = FileViewModel.BackupRoot + file.FileName
                    + "_" + timeFlag + ".tmp";
                FileStream deltaOutput = new FileStream(saveName, FileMode.OpenOrCreate, FileAccess.Write);
                FileInfo deltaFile = new FileInfo(saveName);

                // The weak sums become a dictionary for constant-time lookup; Add throws on a
                // repeated value, so the server's list must hold distinct sums, as BuildCheckInfo
                // produces.
                var adlerMaps = new Dictionary<int, bool>();
                foreach (var adlerMap in info.Adler32)
                {
                    adlerMaps.Add(adlerMap, true);
                }
                var md5BlockMap = info.BlockMd5;

                // The block size is fixed to BLOCK_SIZE, so block index i from the server maps to
                // offset i * BLOCK_SIZE.
                var blockSize = BLOCK_SIZE;
                // hasNext holds the current window and hasNextNew the next block; rolling the
                // window one byte takes one byte from each.
                byte[] hasNext = new byte[blockSize];
                byte[] hasNextNew = new byte[blockSize];

                // locationStart counts the bytes written to the delta file so far; curItem is the
                // open literal entry that begins there.
                long locationStart = 0;

                int k = 0;
                var locationList = new List<LocationInfo>();

                bool cycle = true;
                var curItem = new LocationInfo();
                curItem.SourceFlag = true;
                curItem.Start = locationStart;
                bool newLoc = false;
                int checksum = 0;

                while (cycle)
                {
                    // newLoc means hasNext was already refilled from hasNextNew after a block
                    // match, so no read is needed; otherwise the window is topped up from k, the
                    // number of bytes carried over.
                    if (!newLoc)
                    {
                        k = ReadContent(hasNext, k, blockSize, localFileStream);
                        if (k == 0)
                            break;
                    }

                    int readBytesCount = ReadContent(hasNextNew, 0, blockSize, localFileStream);

                    // Whenever this read gets bytes, hasNext is full, because a short fill only
                    // happens at the end of the stream.
                    if (readBytesCount>0)
                    {
                        checksum = FileSyncUtil.Adler32(hasNext, blockSize);

                        if (adlerMaps.ContainsKey(checksum))
                        {
                            var md5 = Util.GetMd5Hash(hasNext);
                        
                            if (md5BlockMap.ContainsKey(md5))
                            {
                                // Example: if the window equals server block 3, an entry with
                                // Count BLOCK_SIZE and Start 3 * BLOCK_SIZE is added, the next
                                // block becomes the window, and no literal bytes are written.
                                int index = md5BlockMap[md5];
                                var locItem = new LocationInfo();
                                locItem.Count = blockSize;
                                locItem.Start = index * blockSize;
                                locationList.Add(locItem);

                                // The open literal entry is neither closed nor moved, since no
                                // delta bytes were written for this match.
                                newLoc = true;
                                Array.Copy(hasNextNew, 0, hasNext, 0, readBytesCount);
                                k = readBytesCount;
                                continue;
                            }
                        }
                    }
                    else
                    {
                        // At the end of the stream the short tail is compared by MD5 alone: a
                        // match becomes a block entry of k bytes, otherwise the tail is written as
                        // the last literal.
                        var md5 = Util.GetMd5Hash(hasNext,0, k);
                        if (md5BlockMap.ContainsKey(md5))
                        {
                            int index = md5BlockMap[md5];
                            var locItem = new LocationInfo();
                            locItem.Count = k;
                            locItem.Start = index * blockSize;
                            locationList.Add(locItem);
                            break;
                        }
                        else
                        {
                            curItem.Count = k;
                            locationList.Add(curItem);
                            deltaOutput.Write(hasNext, 0, k);
                            break;
                        }
                    }

                    // Rolls the window forward by up to readBytesCount bytes; after m + 1 steps it
                    // holds hasNext[m+1..] followed by hasNextNew[0..m].
                    int m = 0;
                    var cycleInner = true;
                    for (; m < readBytesCount; m++)
                    {

                        var subBeforeByte = hasNext[m];
                        var addTailByte = hasNextNew[m];
                        checksum = FileSyncUtil.NextAdler32(checksum, subBeforeByte, addTailByte, blockSize);

                        if (adlerMaps.ContainsKey(checksum))
                        {
                            // Example with a 4-byte block: window XABC, next block DEFG and server
                            // block ABCD match at m = 0; fullBlock is ABC plus D, X is written as
                            // a one-byte literal, and EFG carries over as the new window with k =
                            // 3.
                            byte[] fullBlock = new byte[blockSize];
                            Array.Copy(hasNext, m + 1, fullBlock, 0, blockSize - m - 1);
                            Array.Copy(hasNextNew, 0, fullBlock, blockSize - m - 1, m + 1);
                            var md5 = Util.GetMd5Hash(fullBlock);
                            if (md5BlockMap.ContainsKey(md5))
                            {
                                int index = md5BlockMap[md5];
                                curItem.Count = m + 1;
                                locationList.Add(curItem);

                                // The m + 1 bytes that rolled out of the window are literal data
                                // ahead of the match.
                                deltaOutput.Write(hasNext, 0, m + 1);

                                locationStart = locationStart + m + 1;

                                var locItem = new LocationInfo();
                                locItem.Count = blockSize;
                                locItem.Start = index * blockSize;
                                locationList.Add(locItem);

                                cycleInner = false;

                                curItem = new LocationInfo();
                                curItem.SourceFlag = true;
                                curItem.Start = locationStart;
                                newLoc = false;

                                // The leftover bytes of the next block start the new window;
                                // newLoc stays false, so the following pass tops the window up
                                // from the stream.
                                if (m + 1 < readBytesCount)
                                {
                                    Array.Copy(hasNextNew, m + 1, hasNext, 0, readBytesCount - m - 1);
                                    k = readBytesCount - m - 1;
                                    break;
                                }
                                else
                                {
                                    k = 0;
                                    break;
                                }
                            }
                        }

                    }

                    // No position matched, so both the window and the next block are written as
                    // literal data, and the open entry is closed to cover exactly the bytes
                    // written since it began.
                    if (cycleInner)
                    {
                        deltaOutput.Write(hasNext, 0, blockSize);
                        locationStart = locationStart + blockSize;
                        deltaOutput.Write(hasNextNew, 0, readBytesCount);
                        locationStart = locationStart + readBytesCount;
                        curItem.Count = locationStart - curItem.Start;
                        locationList.Add(curItem);

                        curItem = new LocationInfo();
                        curItem.SourceFlag = true;
                        curItem.Start = locationStart;
                        newLoc = false;

                        k = 0;
                    }
                }


                deltaOutput.Close();

                object[] objs = new object[3];
                // Adjacent entries from the same source are merged, such as consecutive literal
                // entries or consecutive server blocks.
                var locs = MergetLocation(locationList);
                // The delta file is reopened for reading after being closed for writing.
                var dInput = new FileStream(saveName, FileMode.Open, FileAccess.ReadWrite);
                objs[0] = locs;
                objs[1] = dInput;
                objs[2] = saveName;
                return objs;
            }
            catch (Exception e1)
            {

                MessageBox.Show("增量上传计算增量信息发生错误: " + e1.ToString(), "Error");
                return null;
            }
            finally
            {
                localFileStream.Close();
            }
        }
    }
}
