/*
 * Handles file messages in the group chat: downloading, saving to the file cabinet, forwarding,
 * opening, cancelling, retracting and locating shared files. Each server call is a URL on BASE_URL
 * carrying the current user id and session id, run by a DownloadFileTask or NetRequestTask that is
 * given this form, which implements INetCallback. SaveFTPFile registers each transfer in mfList
 * under its message id, and cancelUpload later finds the task there by that id to pause it. The
 * per-user relation id is read from the message's ufkvList before most requests. The chat
 * callbacks choose their action from isLocal, which SaveFTPFile sets to 0 for a download, 1 for a
 * cabinet save and 3 for a forward.
 */
using System;
using System.Data;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ImClient.dialog;
using ImClient.net;
using ImClient.util;
using MobileCloud;
using MobileCloud.Dialog;
using Newtonsoft.Json.Linq;
using ControlExs;
using ControlExs.Controls;
using ImClient.Chat;
using System.Text;

using Util = GalroFen.Util;
using System.Linq;
using System.Diagnostics;
using System.Web;

using File = System.IO.File;
using static ImClient.util.WebToolkit;

using INetCallback = ImClient.net.INetCallback;
using CreateDialogCallback = ImClient.dialog.CreateDialogCallback;
using WebToolkit = ImClient.util.WebToolkit;
namespace ImClient
{
    public partial class FrmGroupChat : CCWin.CCSkinMain, INetCallback, CreateDialogCallback, ChatHandle
    {
        private static readonly int PAGE_SIZE = 20;


        /// <summary>
        /// Managed layout of the Win32 COPYDATASTRUCT that goes with WM_COPYDATA; fields must keep
        /// this order and these types so the marshalled layout matches the native one.
        /// </summary>
        public struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            /// <summary>
            /// LPStr marshals the string as a pointer to a null-terminated ANSI string.
            /// </summary>
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
            public string lpData;
        }

        /// <summary>
        /// 保存文件
        /// </summary>
        /// <param name="sfi"></param>
        /// <param name="saveFlag">0:保存到资料柜；1：转发；2：下载</param>
        /// <param name="mf"></param>
        /// <param name="savePath"></param>
        public void SaveFTPFile(NorsarelFileInfo sfi, int saveFlag, MessageFile mf, string savePath)
        {
            MessageFile mfCopy = new MessageFile();
            // Only flag 2 counts as a download; string concatenation writes the bool into the
            // query as "True" or "False".
            bool isDownLoad = saveFlag == 2 ? true : false;
            mfCopy = mf;
            //根据userId获取fftRelationId
            string fftRelationId = "";
            // The loop does not break, so if several entries match the user, the last one wins;
            // with no match the id stays empty and is still sent.
            foreach (UserFFTKeyValue item in mf.ufkvList)
            {
                if (userParam.userId.Equals(item.key))
                {
                    fftRelationId = item.value;
                }
            }
            // Every branch sends savePath as the path parameter; the save and forward branches
            // append their target fields below.
            string url = BASE_URL + "/FFTShare/receiveFileForUser?fftRelationId="
                    + fftRelationId + "&isDownLoad="
                    + isDownLoad + "&userId=" + userParam.userId
                    + "&sessionId=" + userParam.sessionId
                    + "&path=" + savePath;
            //开始下载
            if (saveFlag == 2)
            {//如果是下载
                // Stores the chosen folder, not the full file name; the full destination is built
                // when the task starts.
                mfCopy.path = savePath;//下载时得到的本地路径
                // Sets both the live and the history view to state 2 before the task starts, so
                // the row changes at once.
                model.file(mf.id, 2, "");//更新界面UI
                hisModel.file(mf.id, 2, "");//更新界面UI
                DownloadFileTask dft = new DownloadFileTask(30, this);
                // Keeping the task on the message lets cancelUpload find it in mfList and pause
                // it.
                mfCopy.dft = dft;
                mfCopy.isLocal = 0;
                mfCopy.id = mf.id;
                // An entry with the same id is removed and the new one appended, so each id
                // appears once and the latest request is last; e.g. [A(id1), B(id2)] plus a new
                // id1 gives [B, A']. Entries with a null id never match.
                if (mfList.Count > 0)
                {
                    bool isThreadExit = false;//不存在下载任务线程
                    for (int i = 0; i < mfList.Count; i++)
                    {
                        if (mfList[i].id != null && mfList[i].id.Equals(mfCopy.id))
                        {
                            mfList.RemoveAt(i);
                            mfList.Add(mfCopy);
                            isThreadExit = true;//存在下载任务线程
                            break;
                        }
                    }
                    if (!isThreadExit)
                    {
                        mfList.Add(mfCopy);
                    }
                }
                else
                {
                    mfList.Add(mfCopy);
                }
                // Destination is the folder plus only the file name part, e.g. "D:\in" and
                // "docs/a.txt" give "D:\in\a.txt"; fileSize must convert to Int64 or this call
                // throws before the task starts.
                dft.Execute(url, savePath + "\\" + Path.GetFileName(mfCopy.fileName), Convert.ToInt64(mf.fileSize), mfCopy);
                dft.Start();
            }
            else
            { //转发以及保存到资料柜 
                // A flag other than 0, 1 or 2 sends the request without toId and leaves isLocal
                // unchanged.
                if (saveFlag == 0)
                {//保存到资料柜
                    // The target folder's id and owner type come from the cabinet entry the user
                    // picked.
                    url += "&toId=" + sfi.Id + "&ownerType=" + sfi.OwnerType;
                    mfCopy.isLocal = 1;
                }
                else if (saveFlag == 1)
                {//转发
                    // Forwarding also sends the shareId read from the target entry's JSON.
                    url += "&toId=" + sfi.Id + "&ownerType=" + sfi.OwnerType
                            + "&shareId=" + sfi.GetStringValueOfJson("shareId");
                    mfCopy.isLocal = 3;
                }
                mfCopy.id = mf.id;
                mfCopy.path = savePath;
                //将任务加入到任务列表中
                if (mfList.Count > 0)
                {
                    bool isThreadExit = false;//不存在下载任务线程
                    for (int i = 0; i < mfList.Count; i++)
                    {
                        if (mfList[i].id != null && mfList[i].id.Equals(mfCopy.id))
                        {
                            mfList.RemoveAt(i);
                            mfList.Add(mfCopy);
                            isThreadExit = true;//存在下载任务线程
                            break;
                        }
                    }
                    if (!isThreadExit)
                    {
                        mfList.Add(mfCopy);
                    }
                }
                else
                {
                    mfList.Add(mfCopy);
                }

                // shareId 转发用到shareId是哪种的
                NetRequestTask task = new NetRequestTask(29, this);
                task.Execute(url);
            }
        }

        /// <summary>
        /// 判断文件是否存在
        /// </summary>
        /// <param name="mf"></param>
        public void CheckFileExist(MessageFile mf)
        {
            //根据userId获取fftRelationId  
            string fftRelationId = "";
            foreach (UserFFTKeyValue item in mf.ufkvList)
            {
                if (userParam.userId.Equals(item.key))
                {
                    fftRelationId = item.value;
                }
            }
            // Sends the relation id plus the target file id; the answer comes back through this
            // form's callback under code 31.
            string url = BASE_URL + "/FFTShare/checkFileExit?fftRelationId=" + fftRelationId
                    + "&fileId=" + mf.targetFileId + "&userId=" + userParam.userId
                    + "&sessionId=" + userParam.sessionId;
            NetRequestTask task = new NetRequestTask(31, this);
            task.Execute(url);
        }


        /// <summary>
        /// 下载并打开文件
        /// </summary>
        /// <param name="file"></param>
        /// <param name="isOpen"></param>
        ///  <param name="openType"> 0:编辑；1：只读</param>
        private void DownlaodFile(MessageFile file, bool isOpen,int openType=0)
        {
            // With isOpen false the method does nothing.
            string norsarelFilePath = null;
            if (isOpen)
            {
                // The user's default folder is used both for the temporary launch file and for the
                // downloaded copy.
                norsarelFilePath = UserDefaultFilePath();
                string myFilePath = norsarelFilePath + "\\" + Path.GetFileName(file.fileName);
                // Files the desktop office app can open are not downloaded here; instead a small
                // launch file with the connection details is written and handed to that app.
                if (MobileCloud.Util.IsOpenByNorsarelOffice(file.fileName))
                {
                    StringBuilder url = new StringBuilder();
                    url.Append("host=").Append(MobileCloud.Util.UrlEncodeUTF8(BASE_URL)).Append("&");
                    url.Append("fileId=" + file.enterFFTId);
                    url.Append("&fileParentId=&userId=").Append(userParam.userId).Append("&");
                    url.Append("sessionId=").Append(userParam.sessionId).Append("&");
                    url.Append("ownerId=").Append(userParam.userId).Append("&");
                    // The file name is URL-encoded twice, while needDecode=true goes with it to
                    // the app.
                    url.Append("fileName=").Append(MobileCloud.Util.UrlEncodeUTF8(MobileCloud.Util.UrlEncodeUTF8(file.fileName))).Append("&");
                    url.Append("ownerType=6&isVersionCompare=false&hasDownload=true&");
                    // openType 1 opens read-only; any other value opens for editing.
                    url.Append("readOnly=" + (openType == 1 ? "true" : "false")).Append("&");
                    url.Append("needDecode=true");
                    // A timestamp down to fractions of a second names the launch file, so repeated
                    // opens usually get distinct files.
                    string fileName = DateTime.Now.ToString("yyyyMMddhhmmssffff");
                    norsarelFilePath += "\\open\\temp";
                    try
                    {
                        if (!System.IO.Directory.Exists(norsarelFilePath))
                            System.IO.Directory.CreateDirectory(norsarelFilePath);
                    }
                    catch (Exception)
                    {
                        // If the temp folder cannot be created, the method returns without any
                        // message.
                        return;
                    }
                    // The launch file is
                    // Documents\Norsarel\<userId>\open\temp\<timestamp>.properties.
                    string reallyPath = norsarelFilePath + @"\" + fileName + ".properties";
                    try
                    {
                        //创建一个文件流
                        FileStream fs = new FileStream(reallyPath, FileMode.OpenOrCreate, FileAccess.Write);
                        byte[] byt = System.Text.Encoding.UTF8.GetBytes(url.ToString());
                        //将byt写人内存
                        fs.Write(byt, 0, byt.Length);
                        fs.Close();
                        OpenFileByNorsarelOffice(reallyPath);
                    }
                    catch
                    {
                        // OpenFileByNorsarelOffice handles its own launch errors, so this message
                        // follows a failed write of the launch file.
                        MyMessageBox.Show(null, "文件\" " + file.fileName + "\"不存在，可能已被删除。", "找不到该文件");
                        return;
                    }

                    return;
                }
                if (!string.IsNullOrEmpty(norsarelFilePath))
                {
                    // Other files are downloaded from the personal store with ownerType=0 into the
                    // user folder, and the task reports back under code 32.
                    string url = BASE_URL + "/personalcontrol/download?ownerId="
                            + file.ownerId + "&ownerType=0&fileId="
                            + file.enterFFTId + "&userId=" + userParam.userId
                            + "&sessionId=" + userParam.sessionId;
                    DownloadFileTask task = new DownloadFileTask(32, this);
                    task.Execute(url, myFilePath, Convert.ToInt64(file.fileSize),
                            file);
                    task.Start();
                }
            }
        }

        /// <summary>
        /// 通过办公软件打开文件
        /// </summary>
        /// <param name="url"></param>
        private void OpenFileByNorsarelOffice(String url)
        {
            // If no handler is registered the search yields an empty result and the method does
            // nothing, with no message to the user.
            string officePath = MobileCloud.Util.SearchNorsarelOffice("norsarel\\shell\\open", "");
            if (!string.IsNullOrEmpty(officePath))
            {
                try
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append("\"");
                    sb.Append(url);
                    sb.Append("\"");
                    Process.Start(officePath, "norsarel://" + sb.ToString());
                }
                catch (Exception)
                {
                }
            }
        }


        /// <summary>
        /// 获取用户下默认保存本地文件路径
        /// </summary>
        /// <returns>路径</returns>
        public string UserDefaultFilePath()
        {
            // Resolves to Documents\Norsarel\<userId>. A failed create is ignored and the path is
            // returned anyway, so callers may get a folder that doesn't exist.
            string filePath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\Norsarel\" + userParam.userId;
            //判断该文件是否存在，如果不存在则创建本地文件
            if (!Directory.Exists(filePath))
            {
                try
                {
                    Directory.CreateDirectory(filePath);
                }
                catch (Exception)
                {
                }
            }
            return filePath;
        }
        #region 文件消息回调

        /// <summary>
        /// 打开文件
        /// </summary>
        /// <param name="type"></param>
        /// <param name="id"></param>
        /// <param name="mf"></param>
        public void openFile(int type, string id, MessageFile mf)
        {

            // isLocal 2 marks a file this user sent; 0 means a local copy exists at path; other
            // values fall back to asking the server whether the file still exists.
            if (mf.isLocal == 2)
            {//如果是发送文件，进度条显示完后
                // fileType 0 is a folder, which goes to the file program instead of being
                // downloaded.
                if (mf.fileType == 0)
                {
                    //如果是文件夹
                    norsarelFileProgram.DoAction(104, mf.enterFFTId);
                }
                else
                {
                    //如果不是文件夹，要判断文件是否存在
                    DownlaodFile(mf, true, 0);
                }
            }
            else if (mf.isLocal == 0)
            {//从附金额中打开文件
                try
                {
                    // Opens the local path with its associated program; any failure, such as a
                    // deleted file, shows the not-found message.
                    System.Diagnostics.Process.Start(mf.path);
                }
                catch
                {
                    MyMessageBox.Show(null, "文件\" " + mf.fileName + "\"不存在，可能已被删除。", "找不到该文件");
                }
            }
            else
            {//如果是自定义过附件，要判断文件是否存在
                CheckFileExist(mf);
            }
        }

        /// <summary>
        /// 取消文件发/收
        /// </summary>
        /// <param name="type"></param>
        /// <param name="id"></param>
        /// <param name="mf"></param>
        public void cancelUpload(int type, string id, MessageFile mf)
        {
            // Each list entry with this id is checked for both an upload and a download task, so
            // one entry holding both prompts twice; the loop does not stop at the first match.
            foreach (MessageFile item in mfList)
            {
                if (item.id.Equals(id) && item.uft != null)
                {//取消发送
                    if (MyMessageBox.Show(null, "确定取消发送该文件？", "取消发送",
                            MyMessageBoxIcon.Question, MyMessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.OK)
                    {
                        // Pausing is how a cancel is done; the row is then marked -1 with a
                        // cancelled text in both views.
                        item.uft.SetPause(true);
                        model.file(item.id, -1, "已取消");
                        hisModel.file(item.id, -1, "已取消");
                    }
                }
                if (item.id.Equals(id) && item.dft != null)
                {//取消下载
                    if (MyMessageBox.Show(null, "确定取消接收该文件？", "取消接收",
                            MyMessageBoxIcon.Question, MyMessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.OK)
                    {
                        item.dft.SetPause(true);
                        model.file(item.id, -1, "已取消");
                        hisModel.file(item.id, -1, "已取消");
                    }
                }
            }
        }

        /// <summary>
        /// 转发
        /// </summary>
        /// <param name="type"></param>
        /// <param name="id"></param>
        /// <param name="mf"></param>
        public void forwardFile(int type, string id, MessageFile mf)
        {
            sendFtpFileDlg sendFileDialog = null;
            // A local copy is forwarded from its disk path and size; otherwise the forward dialog
            // gets the server file id.
            if (mf.isLocal == 0)
            {
                sendFileDialog = new sendFtpFileDlg(mf.path, mf.fileSize, 42);
            }
            else
            {
                sendFileDialog = new sendFtpFileDlg(mf.enterFFTId, 37, true, false);
            }
            sendFileDialog.ShowOnScreenCenter(null);
        }

        /// <summary>
        /// 撤回
        /// </summary>
        /// <param name="type"></param>
        /// <param name="id"></param>
        /// <param name="mf"></param>
        public void dropFile(int type, string id, MessageFile mf)
        {
            // Retraction happens only after the user confirms.
            if (MyMessageBox.Show(null, "确定要撤回该文件，撤回后对方将无法接收？", "撤回文件", MyMessageBoxIcon.Question, MyMessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.OK)
            {
                RetractFTPFile(mf);
            }
        }

        /// <summary>
        /// 另存为
        /// </summary>
        /// <param name="type"></param>
        /// <param name="id"></param>
        /// <param name="mf"></param>
        public void saveFile(int type, string id, MessageFile mf)
        {
            // The window title is the lookup key: one save dialog per room, so a second request
            // brings the open dialog to the front.
            string selectFileDialogId = "另存文件                          " + this.roomId;//这个参数无所谓，只要唯一就行了
            IntPtr form = CCWin.Win32.NativeMethods.FindWindow(null, selectFileDialogId);
            if (form != IntPtr.Zero)
            {
                Form selectFileForm = (Form)Control.FromHandle(form);
                selectFileForm.Activate();
            }
            else
            {
                Form selectFileForm = new SelectFileDialog(userParam, this, mf);
                selectFileForm.Show();
                // The title is set after Show, and later FindWindow calls find the dialog by this
                // title.
                selectFileForm.Text = selectFileDialogId;
            }
        }

        /// <summary>
        /// 文件预览
        /// </summary>
        /// <param name="type"></param>
        /// <param name="id"></param>
        /// <param name="mf"></param>
        public void openFTP(int type, string id, MessageFile mf)
        {
            //根据userId获取fftRelationId
            string fftRelationId = string.Empty;
            foreach (UserFFTKeyValue item in mf.ufkvList)
            {
                if (userParam.userId.Equals(item.key))
                {
                    fftRelationId = item.value;
                }
            }
            // Without a relation id for this user, no preview is opened.
            if (fftRelationId != null && fftRelationId != string.Empty)
            {
                string[] parm = new string[3];
                parm[0] = mf.enterFFTId;
                parm[1] = fftRelationId;
                // The direction sent is "2" for a file this user uploaded and "1" otherwise.
                parm[2] = mf.isUpload ? "2" : "1";//1,下载，2上传
                norsarelFileProgram.DoAction(105, parm);
            }
        }


        /// <summary>
        /// 文件所在目录
        /// </summary>
        /// <param name="type"></param>
        /// <param name="id"></param>
        /// <param name="mf"></param>
        public void openFolder(int type, string id, MessageFile mf)
        {
            // A local copy opens its folder in Explorer; the server lookup below is skipped.
            if (mf.isLocal == 0)
            {
                FileInfo info = new FileInfo(mf.path);
                Process.Start("explorer.exe", info.DirectoryName);
                return;
            }
            //根据userId获取fftRelationId
            string fftRelationId = string.Empty;
            foreach (UserFFTKeyValue item in mf.ufkvList)
            {
                if (userParam.userId.Equals(item.key))
                {
                    fftRelationId = item.value;
                }
            }
            if (fftRelationId != null && fftRelationId != string.Empty)
            {
                string[] parm = new string[2];
                parm[0] = mf.targetFileId;
                parm[1] = fftRelationId;
                // Saved and forwarded copies use separate actions; isLocal 2 or any other value
                // does nothing here.
                if (mf.isLocal == 1)
                {
                    //在资料柜中显示文件夹 
                    norsarelFileProgram.DoAction(106, parm);
                }
                else if (mf.isLocal == 3)
                {
                    //在资料柜中显示文件夹
                    norsarelFileProgram.DoAction(107, parm);
                }



            }
        }


        #endregion

        /// <summary>
        /// Pressing the panel releases mouse capture and sends a system command to this form's own
        /// window handle.
        /// </summary>
        private void pnlImgTx_MouseDown(object sender, MouseEventArgs e)
        {
            ReleaseCapture();
            SendMessage(base.Handle, WM_SYSCOMMAND, 0xF012, 0);
        }
    }
}
