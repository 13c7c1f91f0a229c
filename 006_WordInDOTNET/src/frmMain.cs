using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Windows.Forms;
using log4net;
using Newtonsoft.Json.Linq;

namespace WordInDOTNET
{
    /// <summary>
    /// 文档窗口：按 norsarel:// 链接文件打开云端文档（锁定、下载、编辑、保存上传、解锁）
    /// </summary>
    public class frmMain : Form
    {
        /// <summary>
        /// The constructor copies this value to WinPowerPointControl.DEBUG, so it must be set
        /// before the form is constructed.
        /// </summary>
        public static bool DEBUG = false;
        private static readonly ILog log = LogManager.GetLogger(typeof(frmMain));
        private const string LinkPrefix = "norsarel://";

        private string host;
        private FileObject fileObject;
        private UserInfo userInfo;
        /// <summary>
        /// locked is true only after this window sent the lock message itself, so a lock held by
        /// someone else is never released from here.
        /// </summary>
        private bool hasDownload, hasPrint, needLock, locked;
        private string outLinkId;
        private WebClient downloader;
        private WinPowerPointControl.WinPowerPointControl pptControl;
        private ToolStripButton btnSave = new ToolStripButton("保存");
        private ToolStripButton btnPrint = new ToolStripButton("打印");
        private ToolStripLabel lblStatus = new ToolStripLabel();
        private Timer loadingTimer = new Timer();
        /// <summary>
        /// -1 means no spinner is drawn; while downloading it cycles through 0, 30, … 330.
        /// </summary>
        private int loadingAngle = -1;

        public frmMain()
        {
            this.Text = "文档编辑器";
            this.ClientSize = new Size(1024, 720);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.DoubleBuffered = true;
            ToolStrip toolBar = new ToolStrip();
            toolBar.Items.AddRange(new ToolStripItem[] { btnSave, btnPrint, lblStatus });
            btnSave.Enabled = btnPrint.Enabled = false;
            btnSave.Click += (s, e) => SaveDocument();
            btnPrint.Click += (s, e) => pptControl.Print();
            this.Controls.Add(toolBar);
            loadingTimer.Interval = 100;
            // Each 100 ms tick turns the spinner 30 degrees and wraps at 360, so 330 becomes 0;
            // Invalidate makes OnPaint redraw it.
            loadingTimer.Tick += (s, e) => { loadingAngle = (loadingAngle + 30) % 360; Invalidate(); };
            this.FormClosing += (s, e) => CloseDocument();
            WinPowerPointControl.WinPowerPointControl.DEBUG = DEBUG;
            string[] args = Environment.GetCommandLineArgs();
            // A document opens by itself only when the first command-line argument is a link; init
            // is deferred to Load so the window exists for its message boxes and the control.
            if (args.Length > 1 && args[1].StartsWith(LinkPrefix))
            {
                this.Load += (s, e) => init(args[1]);
            }
        }

        /// <summary>
        /// 打开链接所指的文档；导览时后来的链接也交给这个窗口，先关掉已打开的文档
        /// </summary>
        public void init(string link)
        {
            // This must run before host and fileObject are replaced, because unlocking the
            // previous document uses the old values.
            CloseDocument();
            Dictionary<string, string> param = ReadLink(link);
            host = Param(param, "host");
            // host, fileId and userId are required; any other parameter may be missing and then
            // reads as null.
            if (string.IsNullOrEmpty(host) || string.IsNullOrEmpty(Param(param, "fileId")) || string.IsNullOrEmpty(Param(param, "userId")))
            {
                Tell("链接文件无效，无法打开文档！");
                return;
            }
            string fileName = Param(param, "fileName") ?? "";
            // ReadLink has already URL-decoded the whole text once, so needDecode decodes the file
            // name a second time.
            if (Param(param, "needDecode") == "true")
            {
                fileName = HttpUtility.UrlDecode(fileName, Encoding.UTF8);
            }
            // fileId may be a comma list, but only its first id is used for the workspace and the
            // download; Path.GetFileName keeps only the last segment, so "a/b.pptx" becomes
            // "b.pptx".
            fileObject = new FileObject
            {
                FileId = Param(param, "fileId").Split(','),
                ShareId = Param(param, "shareId"),
                FileName = Path.GetFileName(fileName),
                FileParentId = Param(param, "fileParentId"),
                OwnerId = Param(param, "ownerId"),
                OwnerType = Param(param, "ownerType") ?? "0"
            };
            userInfo = new UserInfo();
            userInfo.setUserId(Param(param, "userId"));
            userInfo.setSessionId(Param(param, "sessionId"));
            // Permission "1" is read-only and "2" editable; ShowDocument, SaveDocument and the
            // lock check below all test for "1".
            userInfo.SetPermission(Param(param, "readOnly") == "true" ? "1" : "2");
            hasDownload = Param(param, "hasDownload") == "true";
            hasPrint = Param(param, "hasPrint") == "true";
            needLock = Param(param, "needLock") == "true";
            // An empty outLinkId is passed on as null.
            outLinkId = string.IsNullOrEmpty(Param(param, "outLinkId")) ? null : Param(param, "outLinkId");
            this.Text = fileObject.FileName + " - 文档编辑器";

            if (!Util.isPPTType(Path.GetExtension(fileObject.FileName).ToLower()))
            {
                Tell("暂不支持打开此类型的文档：" + fileObject.FileName);
                return;
            }
            string officeVersion, officePath;
            if (!Util.IsInstallOffice(out officeVersion, out officePath))
            {
                Tell("没有检测到Office，无法打开此文档！");
                return;
            }
            // GetLock returning true means another user holds the lock, so the document drops to
            // read-only; otherwise this window takes the lock and remembers that it did.
            if (needLock)
            {
                if (Util.GetLock(host, fileObject, userInfo))
                {
                    Tell("此文档已被 " + Util.GetLockName(host, fileObject, userInfo) + " 锁定，只能以只读方式打开！");
                    userInfo.SetPermission("1");
                }
                else
                {
                    Util.SendLockMsg(host, fileObject, userInfo);
                    locked = true;
                }
            }
            userInfo.SetUserWorkspace(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                "Norsarel", userInfo.getUserId(), "open", fileObject.FileId[0]));
            Download(Path.Combine(userInfo.GetUserWorkspace(), fileObject.FileName));
        }

        /// <summary>
        /// 读取链接 norsarel://<链接文件路径> 所指的文件，返回其中的参数
        /// </summary>
        internal static Dictionary<string, string> ReadLink(string link)
        {
            // The text after the prefix, URL-decoded, is a local file path; one trailing '/' is
            // dropped.
            string prefix = "norsarel://";
            string Path = HttpUtility.UrlDecode(
                link.Substring(prefix.Length),
                Encoding.GetEncoding("utf-8"));

            int pathLength = Path.Length;
            if (Path[pathLength - 1] == '/')
            {
                Path = Path.Substring(0, pathLength - 1);
            }

            StringBuilder builder = new StringBuilder();
            try
            {
                using (StreamReader reader = File.OpenText(Path))
                {
                    string s = "";
                    while ((s = reader.ReadLine()) != null)
                    {
                        // Lines are joined with no separator, so the parameters may be split over
                        // several lines.
                        builder.Append(s);
                    }
                }
            }
            catch (IOException exception)
            {
                // A read failure is only shown; parsing goes on with empty text, giving an empty
                // dictionary, which init reports as an invalid link.
                MessageBox.Show(exception.ToString());
            }
            string argstring = HttpUtility.UrlDecode(builder.ToString(),
              Encoding.GetEncoding("utf-8"));

            // Decoding happens before splitting, so an encoded '&' or '=' inside a value acts as a
            // separator here.
            string[] pairs = argstring.Split('&');
            Dictionary<string, string> UrlParam = new Dictionary<string, string>();
            foreach (var pair in pairs)
            {
                // Only the text between the first and second '=' is kept: "a=b=c" gives a → b; a
                // pair with no '=' is skipped, and a repeated key makes Add throw.
                string[] stKeyValue = pair.Split('=');
                if (stKeyValue.Length > 1)
                {
                    UrlParam.Add(stKeyValue[0], stKeyValue[1]);
                }
            }
            return UrlParam;
        }

        private static string Param(Dictionary<string, string> param, string key)
        {
            string value;
            // A missing key gives null instead of throwing.
            return param.TryGetValue(key, out value) ? value : null;
        }

        private void Download(string localFile)
        {
            string url = host + "/personalcontrol/download?ownerId=" + fileObject.OwnerId + "&ownerType=" + fileObject.OwnerType
                + "&fileId=" + fileObject.FileId[0] + Util.GetUserMustIds(userInfo);
            downloader = new WebClient();
            // The handler always stops the spinner first; a cancelled download, as CloseDocument
            // causes, then does nothing more.
            downloader.DownloadDataCompleted += (s, e) =>
            {
                loadingTimer.Stop();
                loadingAngle = -1;
                Invalidate();
                if (e.Cancelled)
                {
                    return;
                }
                string error = e.Error == null ? null : e.Error.Message;
                // A successful reply with a JSON content type is an error message from the server,
                // not the file, so its "msg" is reported instead.
                if (error == null && (((WebClient)s).ResponseHeaders["Content-Type"] ?? "").Contains("json"))
                {
                    error = (string)JObject.Parse(Encoding.UTF8.GetString(e.Result))["msg"];
                }
                if (error != null)
                {
                    log.Error("download " + url + " : " + error);
                    Tell("文档下载失败：" + error);
                    return;
                }
                File.WriteAllBytes(localFile, e.Result);
                ShowDocument(localFile);
            };
            // Setting the angle to 0 before the request makes OnPaint start drawing the spinner.
            loadingAngle = 0;
            loadingTimer.Start();
            downloader.DownloadDataAsync(new Uri(url));
        }

        private void ShowDocument(string localFile)
        {
            bool readOnly = userInfo.GetPermission() == "1";
            // The last argument allows editing only when the permission is not read-only.
            pptControl = new WinPowerPointControl.WinPowerPointControl(userInfo.GetUserWorkspace(), hasDownload, !readOnly);
            pptControl.SetNeedLock(needLock);
            pptControl.setOutLinkId(outLinkId);
            pptControl.setHasPrint(hasPrint);
            this.Controls.Add(pptControl);
            pptControl.BringToFront();
            pptControl.PreActivate();
            try
            {
                pptControl.LoadDocument0(localFile, true);
            }
            catch (Exception e)
            {
                log.Error("open " + localFile, e);
                Tell("文档打开失败：" + e.Message);
                return;
            }
            // The buttons are enabled only after the document loaded; on a load failure they stay
            // disabled.
            btnSave.Enabled = !readOnly;
            btnPrint.Enabled = true;
        }

        /// <summary>
        /// 保存文档并上传回云端
        /// </summary>
        internal void SaveDocument()
        {
            // Push runs only for an editable open document; when it returns false, nothing is
            // uploaded.
            if (pptControl == null || userInfo.GetPermission() == "1" || !pptControl.Push())
            {
                return;
            }
            string file = pptControl.getActiveFileName();
            string hash;
            using (MD5 md5 = MD5.Create())
            using (FileStream stream = File.OpenRead(file))
            {
                // The MD5 digest becomes lowercase hex without dashes, e.g. bytes 0A 1B give
                // "0a1b", 32 characters for the whole hash.
                hash = BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", "").ToLower();
            }
            // breakpos=0 sends the whole file from its start, and needReplace with
            // needCreateVersion overwrite the server copy while keeping a version.
            string url = host + "/personalcontrol/uploadByBreakPos?ownerId=" + fileObject.OwnerId + "&ownerType=0&parentId=" + fileObject.FileParentId
                + "&path=system:root:normal&fileName=" + HttpUtility.UrlEncode(fileObject.FileName, Encoding.UTF8)
                + "&size=" + new FileInfo(file).Length + "&breakpos=0&hash=" + hash
                + "&needReplace=true&needCreateVersion=true" + Util.GetUserMustIds(userInfo);
            try
            {
                JObject reply = JObject.Parse(Util.HttpPostData(url, 30000, "Filedata", file));
                lblStatus.Text = Util.isValidData(reply) ? "已保存到云端 " + DateTime.Now.ToString("HH:mm:ss") : "上传失败：" + reply["msg"];
            }
            catch (Exception e)
            {
                log.Error("upload " + url, e);
                lblStatus.Text = "上传失败：" + e.Message;
            }
        }

        /// <summary>
        /// 关闭文档控件，解除锁定
        /// </summary>
        private void CloseDocument()
        {
            if (downloader != null)
            {
                // The completion handler then sees Cancelled and writes no file.
                downloader.CancelAsync();
                downloader = null;
            }
            if (pptControl != null)
            {
                pptControl.CloseControl();
                this.Controls.Remove(pptControl);
                pptControl.Dispose();
                pptControl = null;
            }
            btnSave.Enabled = btnPrint.Enabled = false;
            if (locked)
            {
                Util.SendUnlockMsg(host, fileObject, userInfo);
                // Clearing the flag keeps a later call, such as init followed by closing, from
                // unlocking twice.
                locked = false;
            }
        }

        private void Tell(string message)
        {
            MessageBox.Show(this, message, "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// 下载时画一圈转动的圆点
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Nothing extra is drawn unless a download is in progress.
            if (loadingAngle < 0)
            {
                return;
            }
            Point center = new Point(this.ClientSize.Width / 2, this.ClientSize.Height / 2);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            // Twelve 8-pixel dots sit 30 degrees apart on a radius-30 circle; alpha 20 + i × 19
            // runs from 20 to 229, so the dots fade in around the ring.
            for (int i = 0; i < 12; i++)
            {
                PointF dot = Common.GetDotLocationByAngle(center, 30, loadingAngle + i * 30);
                using (Brush brush = new SolidBrush(Color.FromArgb(20 + i * 19, Color.SteelBlue)))
                {
                    e.Graphics.FillEllipse(brush, dot.X - 4, dot.Y - 4, 8, 8);
                }
            }
            e.Graphics.DrawString("正在加载文档…", this.Font, Brushes.Gray, center.X - 45, center.Y + 45);
        }
    }
}
