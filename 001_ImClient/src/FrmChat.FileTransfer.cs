/*
 * Handles the chat window's file transfer actions: sending shared or local files, and saving,
 * opening, forwarding, retracting and cancelling them. Each transfer is a MessageFile that is
 * serialized to JSON, prefixed with "[fft:]", URL-encoded and posted as a chat message through
 * both model and hisModel. The same MessageFile is kept in mfList under its id, so later
 * message-bubble callbacks (openFile, cancelUpload and the others) can find it and reach its
 * upload or download task. Server calls go through NetRequestTask, UploadFileTask or
 * DownloadFileTask, each created with a numeric code and with this form as the callback.
 */
using agsXMPP.protocol.client;
using agsXMPP;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ImClient.net;
using log4net;
using CCWin;
using Newtonsoft.Json;
using ControlExs;
using ControlExs.ControlExs.Controls.MsgBox;
using ImClient.util;
using ImClient.Chat;
using System.IO;
using System.Diagnostics;
using System.Text;
using System.Web;
using MobileCloud.Dialog;
using ImClient.dialog;
using agsXMPP.protocol.extensions.filetransfer;
using CCWin.Win32;
using GalroFen;
using System.Security.Policy;
using SimpleUpdater;

using MobileCloud;
using INetCallback = ImClient.net.INetCallback;
using WebToolkit = ImClient.util.WebToolkit;
namespace ImClient
{
    public partial class FrmChat : CCWin.CCSkinMain, INetCallback,ChatHandle
    {
        //给对方发送文件
        public void SendFTPFile(List<NorsarelFileInfo> list, FftConfigInfo fcf)
        {
            // Each file is sent as its own chat message and its own server request. A failed size
            // or format check ends the whole loop, so files earlier in the list are already sent
            // and later ones are skipped.
            foreach (NorsarelFileInfo sfi in list)
            {
                //判断文件是否为空，上传文件是否超过限制
                if (sfi.FileType != 0)
                {
                    // Only entries whose FileType is non-zero are checked against the size and
                    // format limits; FileType 0 skips both checks.
                    FileLimitedType type = WebToolkit.FileLimited(sfi.FileName);
                    if (type == FileLimitedType.OUTOFSIZE)
                    {
                        MyMessageBox.Show(null, "单个文件大小超出系统限定上传大小：" + WebToolkit.uploadFileLimitSize + "M", "文件大小超出系统限定", MyMessageBoxIcon.Error);
                        return;
                    }
                    if (type == FileLimitedType.UNVALIDFORMAT)
                    {
                        MyMessageBox.Show(null, "不支持该格式的文件上传！", "文件格式错误", MyMessageBoxIcon.Error);
                        return;
                    }
                }

                //初始化文件信息
                MessageFile mf = new MessageFile();
                mf.fileName = sfi.FileName;
                mf.fileSize = sfi.FileSize + "";
                // isUpload is true only for link type 2. openFTP later turns this back into "2" or
                // "1".
                mf.isUpload = (fcf.isUpload == 2);
                //文件的数据信息
                // The id is userId followed by a newly generated unique value.
                mf.id = userParam.userId + Guid.NewGuid().ToString("N");
                //序列化
                string jsonStr = JsonConvert.SerializeObject(mf);
                // Keeps at most one entry per id in mfList: an entry with a matching id is removed
                // and the new object is appended at the end, otherwise the new object is simply
                // appended. Entries with null ids are never matched.
                if (mfList.Count > 0)
                {
                    bool hasAded = false;

                    //遍历并修改链表
                    for (int i = 0; i < mfList.Count; i++)
                    {
                        if (mfList[i].id != null && mfList[i].id.Equals(mf.id))
                        {
                            mfList.RemoveAt(i);
                            mfList.Add(mf);
                            hasAded = true;
                            break;
                        }

                    }
                    //如果没有修改
                    if (!hasAded)
                    {
                        mfList.Add(mf);
                    }
                }
                else
                {
                    mfList.Add(mf);
                }
                //前面加前缀标识
                jsonStr = "[fft:]" + jsonStr;
                //url编码
                jsonStr = HttpUtility.UrlEncode(jsonStr, Encoding.UTF8);
                //发送消息
                model.Speak(jsonStr, userParam.userId, userParam.userId, Cuser, destinationName, false);
                // The same encoded text goes to hisModel as to model, so both hold the message.
                // The final false marks this as a shared file; SendLocalFile passes true.
                hisModel.Speak(jsonStr, userParam.userId, userParam.userId, Cuser, destinationName, false);
                firstPageSize++;
                // The two paging buttons are enabled only at the moment the count reaches
                // PAGE_SIZE exactly. With a PAGE_SIZE of 10, the tenth sent message enables them.
                if (firstPageSize == PAGE_SIZE)
                {
                    toolStripButton5.Enabled = true;
                    toolStripButton6.Enabled = true;
                }

                //发送请求，创建文件传输
                string url = WebToolkit.BASE_URL +
                       "/FFTShare/createFFTForFileIds?ownerId=" + userParam.userId +
                       "&fileIds=" + sfi.Id + "&readDate="
                        + fcf.visitMinDt + "&uploadPassWd=" + HttpUtility.UrlEncode(fcf.uploadPWD)
                        + "&readCount=" + fcf.visitCount + "&uploadDate="
                        + fcf.uploadMinDt + "&userId="
                        + userParam.userId + "&sessionId=" + userParam.sessionId
                        + "&userIds=" + m_Jid.User
                        + "&linkType=" + fcf.isUpload
                        + "&jsonStr="+mf.id;
                // The request above creates the share for sfi.Id toward m_Jid.User. It passes
                // mf.id as jsonStr, which ties the server record to the chat message. Of the
                // values in the query, only the upload password is URL-encoded.
                NetRequestTask nrt = new NetRequestTask(26, this);
                nrt.Execute(url, null);
            }


        }
        //直接发送本地文件
        public void SendLocalFile(string[] fileNames, FftConfigInfo fcf)
        {
            // Unlike SendFTPFile, every local path is checked. break has the same effect as return
            // there: the remaining files are skipped.
            foreach (string fileName in fileNames)
            {
                FileLimitedType type = WebToolkit.FileLimited(fileName);
                if (type == FileLimitedType.OUTOFSIZE)
                {
                    MyMessageBox.Show(null, "单个文件大小超出系统限定上传大小：" + WebToolkit.uploadFileLimitSize + "M", "文件大小超出系统限定", MyMessageBoxIcon.Error);
                    break;
                }
                if (type == FileLimitedType.UNVALIDFORMAT)
                {
                    MyMessageBox.Show(null, "不支持该格式的文件上传！", "文件格式错误", MyMessageBoxIcon.Error);
                    break;
                }

                //初始化文件信息
                MessageFile mf = new MessageFile();
                // The message shows only the bare file name and its byte length as text. The full
                // path is used later for the MD5, the break-position URL and the upload task.
                FileInfo fileInfo = new FileInfo(fileName);
                mf.fileName = fileInfo.Name;
                mf.fileSize = fileInfo.Length + "";
                mf.isUpload = (fcf.isUpload == 2);
                //文件的数据信息
                mf.id = userParam.userId + Guid.NewGuid().ToString("N");
                // The upload task is stored on mf before mf goes into mfList, so cancelUpload can
                // find it by id and pause it.
                UploadFileTask uft = new UploadFileTask(26, this, fileName);
                mf.uft = uft;
                string jsonStr = JsonConvert.SerializeObject(mf);
                //前面加前缀标识
                jsonStr = "[fft:]" + jsonStr;
                //URL编码
                jsonStr = HttpUtility.UrlEncode(jsonStr, Encoding.UTF8);

                //存放本地
                if (mfList.Count > 0)
                {
                    bool hasAded = false;

                    //遍历并修改链表
                    for (int i = 0; i < mfList.Count; i++)
                    {
                        if (mfList[i].id != null && mfList[i].id.Equals(mf.id))
                        {
                            mfList.RemoveAt(i);
                            mfList.Add(mf);
                            hasAded = true;
                            break;
                        }

                    }
                    //如果没有修改
                    if (!hasAded)
                    {
                        mfList.Add(mf);
                    }
                }
                else
                {
                    mfList.Add(mf);
                }


                //发送消息
                model.Speak(jsonStr, userParam.userId, userParam.userId, Cuser, destinationName, true);
                // The final true marks this message as a local file being uploaded.
                hisModel.Speak(jsonStr, userParam.userId, userParam.userId, Cuser, destinationName, true);
                firstPageSize++;
                if (firstPageSize == PAGE_SIZE)
                {
                    toolStripButton5.Enabled = true;
                    toolStripButton6.Enabled = true;
                }

                //开启线程
                string md5 = WebToolkit.GetMD5HashFromFile(fileName);
                // An empty parentId and the full local path go into the break-position query,
                // which the upload task receives as its starting URL.
                string parentId = "";

                // The token joins the machine id with the current millisecond (0 to 999). For
                // example, machine "M1" at 15:02:07.042 gives "M142".
                string token = MobileCloud.Program.MainController.MachineId + DateTime.Now.Millisecond;
                string url = WebToolkit.BASE_URL + "/personalcontrol/getFileBreakPos?parentId=" + parentId +
                                   "&fileName=" + HttpUtility.UrlEncode(fileName) + "&userId=" + userParam.userId + "&sessionId=" + userParam.sessionId+ "&token=" + token;
                // Execute receives the link settings, the recipient, the message id and the
                // session before Start runs the task. The MD5 computed above is not passed to it.
                uft.Execute(fcf, m_Jid.User, mf.id, "", userParam, url);
                uft.Start();

            }
        }


        //撤回文件
        public void RetractFTPFile(MessageFile mf)
        {
            // Retracting is addressed by fftRelationId, not by the message id. The response comes
            // back through the callback with code 28.
            string url = WebToolkit.BASE_URL +
                        "/FFTShare/revocationFFT?fftRelationIds=" + mf.fftRelationId +
                        "&userId=" + userParam.userId + "&sessionId=" + userParam.sessionId;
            NetRequestTask nrt = new NetRequestTask(28, this);
            nrt.Execute(url, null);
        }

        //查询文件是否存在
        public void CheckFileExist(MessageFile mf)
        {
            // The result is handled in the callback under code 31. openFile uses this for files
            // that were saved to the server instead of opened directly.
            string url = WebToolkit.BASE_URL + "/FFTShare/checkFileExit?fftRelationId=" + mf.fftRelationId +
                         "&fileId=" + mf.targetFileId +
                       "&userId=" + userParam.userId + "&sessionId=" + userParam.sessionId;

            NetRequestTask nrt = new NetRequestTask(31, this);
            nrt.Execute(url, null);
        }

        //保存文件
        public void SaveFTPFile(NorsarelFileInfo sfi, int saveFlag, MessageFile mf, string savePath)
        {
            // The new object is replaced at once by the next assignment.
            MessageFile nmf = new MessageFile();
            //保存选中的文件及文件夹
            bool isDownLoad = (saveFlag == 2);
            // nmf refers to the same object as mf, so every change below (path, dft, isLocal) also
            // changes the caller's MessageFile.
            nmf = mf;
            // isDownLoad is written as "True" or "False", and savePath is appended without URL
            // encoding. saveFlag 0 and 1 extend this URL below.
            string saveUrl = WebToolkit.BASE_URL +
                "/FFTShare/receiveFileForUser?fftRelationId=" + mf.fftRelationId +
                        "&isDownLoad=" + isDownLoad + "&userId=" + userParam.userId + "&sessionId=" + userParam.sessionId + "&path=" + savePath;

            // saveFlag 2 downloads to a local folder and returns early. saveFlag 0 and 1 save on
            // the server side. Any other value sends the base request with isLocal left as it was.
            if (saveFlag == 2)
            {
                nmf.path = savePath;
                // Both models record status 2 for this message before the download starts.
                model.file(mf.id, 2, "");
                hisModel.file(mf.id, 2, "");
                //确认需要下载tiv
                DownloadFileTask dft = new DownloadFileTask(30, this);
                // isLocal 0 marks a local copy, so openFile and openFolder later use nmf.path
                // directly.
                nmf.dft = dft;
                nmf.isLocal = 0;
                nmf.id = mf.id;
                if (mfList.Count > 0)
                {
                    bool hasAded = false;

                    //遍历并修改链表
                    for (int i = 0; i < mfList.Count; i++)
                    {
                        if (mfList[i].id != null && mfList[i].id.Equals(nmf.id))
                        {
                            mfList.RemoveAt(i);
                            mfList.Add(nmf);
                            hasAded = true;
                            break;
                        }

                    }
                    //如果没有修改
                    if (!hasAded)
                    {
                        mfList.Add(nmf);
                    }
                }
                else
                {
                    mfList.Add(nmf);
                }
                // The target is savePath plus the file name without any directory part. fileSize
                // must parse as a long, otherwise Convert.ToInt64 throws before the task starts.
                dft.Execute(saveUrl, savePath + "\\" + Path.GetFileName(nmf.fileName), Convert.ToInt64(mf.fileSize), nmf);
                dft.Start();
                return;
            }
            else if (saveFlag == 0)
            {
                // isLocal 1 marks a copy saved to the server; openFolder then uses request 106.
                saveUrl += "&toId=" + sfi.Id + "&ownerType="
                    + sfi.OwnerType;
                nmf.isLocal = 1;
            }
            else if (saveFlag == 1)
            {
                // Adds the shareId read from sfi's JSON. isLocal 3 then makes openFolder use
                // request 107.
                saveUrl += "&toId=" + sfi.Id + "&ownerType="
                    + sfi.OwnerType + "&shareId="
                    + sfi.GetStringValueOfJson("shareId");
                nmf.isLocal = 3;
            }
            nmf.id = mf.id;
            nmf.path = savePath;
            if (mfList.Count > 0)
            {
                bool hasAded = false;

                //遍历并修改链表
                for (int i = 0; i < mfList.Count; i++)
                {
                    if (mfList[i].id != null && mfList[i].id.Equals(nmf.id))
                    {
                        mfList.RemoveAt(i);
                        mfList.Add(nmf);
                        hasAded = true;
                        break;
                    }

                }
                //如果没有修改
                if (!hasAded)
                {
                    mfList.Add(nmf);
                }
            }
            else
            {
                mfList.Add(nmf);
            }

            // Server-side saves finish through the callback with code 29 after the entry is stored
            // in mfList.
            NetRequestTask nrt = new NetRequestTask(29, this);
            nrt.Execute(saveUrl, null);
        }

        //发送按钮点击事件
        private void fTPSendFile_Click(object sender, EventArgs e)
        {
            // The padded title with destinationID appended is the key for finding an open file
            // dialog for this chat. FindWindow needs the exact same text.
            string text = "选择文件                          "+destinationID;
            IntPtr handle = NativeMethods.FindWindow(null, text);
            if (handle != IntPtr.Zero)
            {
                //说明程序已启动，已经选择过一次文件
                Form childControl = (Form)System.Windows.Forms.Form.FromHandle(handle);
                childControl.Activate();
            }
            else
            {
                // A null MessageFile opens the dialog in send mode; saveFile passes the message's
                // file instead.
                SelectFileDialog sfDlg = new SelectFileDialog(userParam, this, null);
                sfDlg.Show();
                // The title is set after Show, and later clicks look up this title.
                sfDlg.Text = text;
            }
        }

        //下载文件
        private void DownlaodFile(MessageFile file,Boolean isOpen ,int openType=0)
        {
            //保存文件的路径
            string filePath = null;
            // Only the open path is handled; with isOpen false the method does nothing.
            if (isOpen)
            {
                //如果打开文件，用用户默认文件夹
                filePath = UserDefaultFilePath();
                // enterFFTId is put in front of the file name before Path.GetFileName, so a file
                // "a.txt" with id "42" goes to "42a.txt" in the user folder.
                string downloadPath = filePath + "\\" + Path.GetFileName((file.enterFFTId) + file.fileName);
                // Files that OpenFileByNorsarelOffice can handle are not downloaded here. Instead,
                // a properties file carrying the host, ids, session and file name is written and
                // handed to that program.
                if (MobileCloud.Util.IsOpenByNorsarelOffice(file.fileName))
                {
                    //用sugon office程序打开文件
                    //使用sugon文件打开
                    string netAddress = "";
                    // The file name is URL-encoded twice here, and needDecode=true is also set.
                    // readOnly is true only when openType is 1.
                    netAddress = "host="+MobileCloud.Util.UrlEncodeUTF8(WebToolkit.BASE_URL)+"&fileId="
                        + file.enterFFTId + "&fileParentId=&userId="
                        + userParam.userId + "&sessionId="
                        + userParam.sessionId + "&ownerId="
                         + userParam.userId
                        + "&fileName="
                        + MobileCloud.Util.UrlEncodeUTF8(MobileCloud.Util.UrlEncodeUTF8(file.fileName))
                        + "&ownerType=6&isVersionCompare=false&hasDownload=true&readOnly="
                         + (openType == 1 ? "true" : "false") + "&needDecode=true";
                    // The temporary name uses the 12-hour hour ("hh"), so times 12 hours apart
                    // give the same digits apart from the date part.
                    string tempName = DateTime.Now.ToString("yyyyMMddhhmmssffff");

                    string filepath = filePath + "\\open\\temp\\";
                    if (!Directory.Exists(filepath))
                    {
                        // If the temp folder cannot be created, the method returns without a
                        // message.
                        try
                        {
                            Directory.CreateDirectory(filepath);
                        }
                        catch (Exception )
                        {
                            return;
                        }
                    }
                    filepath = filepath  + tempName + ".properties";
                    try
                    {
                        // OpenOrCreate does not truncate, so the written bytes overwrite an
                        // existing file from its start.
                        FileStream fs = new FileStream(filepath, FileMode.OpenOrCreate, FileAccess.Write);
                        byte[] fileBytes = Encoding.UTF8.GetBytes(netAddress);
                        fs.Write(fileBytes, 0, fileBytes.Length);
                        fs.Close();

                        //调用常驻服务打开sugon协议文件
                        OpenFileByNorsarelOffice(filepath);
                    }
                    catch
                    {
                        // Only failures while writing the properties file reach this handler,
                        // because OpenFileByNorsarelOffice catches its own exceptions.
                        MyMessageBox.Show(null, "文件\" " + file.fileName + "\"不存在，可能已被删除。", "找不到该文件", MyMessageBoxIcon.Error);
                    }
                    return;
                }

                //判断是否存在该文件夹
                if (!string.IsNullOrEmpty(filePath))
                {
                    string url = "";
                    // The normal open path downloads the shared file by enterFFTId. The result
                    // comes back through the callback with code 32.
                    url = WebToolkit.BASE_URL +
                            "/share/downloadShareFile?ownerId=" + userParam.userId + "&versionType=0&fileId=" + file.enterFFTId
                            + "&userId=" + userParam.userId + "&sessionId=" + userParam.sessionId;

                    DownloadFileTask downloadTask = new DownloadFileTask(32, this);
                    downloadTask.Execute(url, downloadPath, Convert.ToInt64(file.fileSize), file);
                    downloadTask.Start();
                }
            }

        }


        private void OpenFileByNorsarelOffice(string url)
        {
            string ff = MobileCloud.Util.SearchNorsarelOffice("norsarel\\shell\\open", "");
            if (!string.IsNullOrEmpty(ff))
            {
                try
                {
                    StringBuilder startInfo = new StringBuilder();
                    startInfo.Append("\"");
                    startInfo.Append(url);
                    startInfo.Append("\"");

                    // The quotes keep paths that contain spaces together as a single argument.
                    Process.Start(ff, "norsarel://" + startInfo.ToString());
                }
                catch (Exception)
                {

                }
            }
        }
        //用户文件夹
        public string UserDefaultFilePath()
        {
            string defaultPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\Norsarel\\"
                + userParam.userId;
            if (!Directory.Exists(defaultPath))
            {
                // A creation failure is ignored, so callers may get a path that does not exist.
                try
                {
                    Directory.CreateDirectory(defaultPath);
                }
                catch (Exception )
                {
                }
            }
            return defaultPath;
        }

        //最近传输文件
        private void recentFile_Click(object sender, EventArgs e)
        {
            //最近一个月传输的文件
            DateTime now = DateTime.Now;
            // Despite its name, nxtMonth is one month before now. It is formatted as "yyyy-MM-dd
            // HH:mm:ss" for action 102, with -1 for type and order and an empty parent.
            DateTime nxtMonth = now.AddMonths(-1);
            string date = nxtMonth.ToString("yyyy-MM-dd HH:mm:ss");
            int type = -1;
            int orderType = -1;
            string parentId = "";
            norsarelFileProgram.DoAction(102, new object[] { date, type, orderType, parentId });
        }


        //消息框显示按钮触发事件回调函数
        //打开文件
        public void openFile(int type, string id, MessageFile mf)
        {
            // isLocal 2 is a shared entry: a fileType of 0 is opened as a folder through action
            // 104, and any other file is downloaded and opened.
            if (mf.isLocal == 2)
            {
                if (mf.fileType == 0)
                {
                    //打开文件夹
                    norsarelFileProgram.DoAction(104, new object[] { mf.enterFFTId });
                    return;
                }
                else
                {
                    //分享文件打开，需要下载文件
                    DownlaodFile(mf, true);
                    return;
                }
            }
            else
            {
                // isLocal 0 is opened straight from its local path. Any other value is first
                // checked on the server through CheckFileExist.
                if (mf.isLocal == 0)
                {
                    //本地发送的文件
                    try
                    {
                        Process.Start(mf.path);
                    }
                    catch
                    {
                        MyMessageBox.Show(null, "文件\" " + mf.fileName + "\"不存在，可能已被删除。", "找不到该文件", MyMessageBoxIcon.Error);
                    }
                    return;
                }
                //查询文件是否存在
                CheckFileExist(mf);
            }

        }

        //取消传输文件
        public void cancelUpload(int type, string id, MessageFile mf)
        {
            // Every mfList entry with this id is checked. An entry may hold an upload task, a
            // download task or both, and each one asks for confirmation on its own.
            foreach (MessageFile mff in mfList)
            {
                if (mff.id.Equals(id))
                {
                    // Cancelling pauses the task and marks the message -1 with the cancelled text
                    // in both models.
                    if (mff.uft != null)
                    {
                        if (MyMessageBox.Show(null, "确定取消发送该文件？", "取消发送", MyMessageBoxIcon.Error, MyMessageBoxButtons.OKCancel) == DialogResult.OK)
                        {
                            mff.uft.SetPause(true);
                            model.file(mff.id, -1, "已取消");
                            hisModel.file(mff.id, -1, "已取消");
                        }
                    }
                    if (mff.dft != null)
                    {
                        if (MyMessageBox.Show(null, "确定取消接收该文件？", "取消接收", MyMessageBoxIcon.Error, MyMessageBoxButtons.OKCancel) == DialogResult.OK)
                        {
                            mff.dft.SetPause(true);
                            model.file(mff.id, -1, "已取消");
                            hisModel.file(mff.id, -1, "已取消");
                        }
                    }

                }
            }

        }

        //转发文件
        public void forwardFile(int type, string id, MessageFile mf)
        {
            // A local file is forwarded by its path and size with code 42. Any other file is
            // forwarded by enterFFTId with code 37.
            if (mf.isLocal == 0)
            {
                //本地
                sendFtpFileDlg sendFileDialog = new sendFtpFileDlg(mf.path, mf.fileSize, 42);
                sendFileDialog.ShowOnScreenCenter(null);
            }
            else
            {
                sendFtpFileDlg sendFileDialog = new sendFtpFileDlg(mf.enterFFTId, 37, true, false);
                sendFileDialog.ShowOnScreenCenter(null);
            }
        }

        //撤回文件
        public void dropFile(int type, string id, MessageFile mf)
        {
            // The server request is only sent after the user presses OK.
            if (MyMessageBox.Show(null, "确定要撤回该文件，撤回后对方将无法接收？", "撤回文件", MyMessageBoxIcon.Error, MyMessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                RetractFTPFile(mf);
            }
        }
        //另存文件
        public void saveFile(int type, string id, MessageFile mf)
        {
            // Uses the same title lookup as fTPSendFile_Click with a different prefix, so a send
            // dialog and a save-as dialog can be open at the same time. Passing mf puts the dialog
            // in save-as mode.
            string text = "另存文件                          " + destinationID;
            IntPtr handle = NativeMethods.FindWindow(null, text);
            if (handle != IntPtr.Zero)
            {
                //说明程序已启动，已经选择过一次文件
                Form childControl = (Form)System.Windows.Forms.Form.FromHandle(handle);
                childControl.Activate();
            }
            else
            {
                SelectFileDialog sfDlg = new SelectFileDialog(userParam, this, mf);
                sfDlg.Show();
                sfDlg.Text = text;
            }
        }

        //打开文件并定位
        public void openFTP(int type, string id, MessageFile mf)
        {
            string[] p = new string[3];
            p[0] = (mf.enterFFTId);
            p[1] = (mf.fftRelationId);
            // Turns isUpload back into the link type that SendFTPFile compared against 2.
            p[2] = mf.isUpload ? "2" : "1";
            norsarelFileProgram.DoAction(105, p);
        }

        //打开文件夹
        public void openFolder(int type, string id, MessageFile mf)
        {
            // Each isLocal value set by SaveFTPFile has its own target: 0 opens Explorer on the
            // local directory, 1 sends action 106 and 3 sends action 107. Any other value does
            // nothing.
            if (mf.isLocal == 0)
            {
                //打开本地文件
                FileInfo fi = new FileInfo(mf.path);
                Process.Start("explorer.exe", fi.DirectoryName);
            }
            else if (mf.isLocal == 1)
            {
                //保存到NAS
                string[] p = new string[] { mf.targetFileId, mf.fftRelationId };

                norsarelFileProgram.DoAction(106, p);
            }
            else if (mf.isLocal == 3)
            {
                string[] p = new string[] { mf.targetFileId, mf.fftRelationId };
                norsarelFileProgram.DoAction(107, p);
            }
        }


        //主面板上按钮触发的回调函数


        //文件传输管理
        private void fileTransferManage_Click(object sender, EventArgs e)
        {
            //传输管理
            string parentId = "";
            int orderCat = -1;
            int orderType = -1;
            string searchText = "";
            // Opens transfer management through action 101 with an empty parent, -1 for category
            // and order, and no search text.
            norsarelFileProgram.DoAction(101, new object[] { parentId, orderCat, orderType, searchText });
        }

        //点击
        private void FrmChat_SizeChanged(object sender, EventArgs e)
        {
            //说明是点击窗口按钮
            if (skinPanel1.Visible)
            {
                // Only runs when skinPanel1 is visible. The chat view, input box, toolbar and
                // lower panel fill whatever width webBrowser2 leaves free.
                webBrowser1.Width = Width - webBrowser2.Width;
                txtSMsg.Width = Width - webBrowser2.Width;
                skToolMenu.Width = Width - webBrowser2.Width;
                skinPanel2.Width = Width - webBrowser2.Width;

                skinPanel1.Visible = true;
                // With one page or fewer, the paging buttons are switched off again after the
                // resize.
                if (pageTotal <= 1)
                {
                    toolStripButton5.Enabled = false;
                    toolStripButton6.Enabled = false;
                }
            }


        }

        //缺省头像鼠标事件方法
        //鼠标拖动整个窗口
        // 鼠标按下事件
        private void pnlImgTx_MouseDown(object sender, MouseEventArgs e)
        {
            // Mouse capture is released first so the system command sent next can take over the
            // mouse.
            ReleaseCapture();//释放鼠标
            SendMessage(this.Handle, WM_SYSCOMMAND, 0xF012, 0);
        }

        /// <summary>
        /// Disposes the designer components only on an explicit dispose, then lets the base form
        /// release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
