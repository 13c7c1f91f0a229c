/*
 * Runs one HTTP request on a BackgroundWorker and hands the raw response to a callback when it
 * finishes. Execute stores the URL and optional POST data, starts the worker, and can start a
 * separate thread that waits two seconds and, if the request is still running, shows a waiting
 * dialog through the main form. The worker first sleeps for DelayTime, then calls
 * WebToolkit.GetWebRequest with or without Timeout. On completion isCompleted is set and any
 * dialog is closed. A JSON msg of 未登录 is sent to the IM form callback, and any other result goes
 * to callBack.NetCallback together with the action callback and the task itself.
 */
using System;
using System.Web;
using System.ComponentModel;
using System.Windows.Forms;
using MobileCloud.Dialog;
using Newtonsoft.Json.Linq;

namespace MobileCloud
{
    partial class NetRequestTask
    {
        BackgroundWorker backgroundWorker;

        INetCallback callBack;

        /// <summary>
        /// Passed back unchanged as the first argument of NetCallback, so one callback object can
        /// tell which request finished.
        /// </summary>
        int requestType;

        String url;

        /// <summary>
        /// Set to null by the URL-only Execute overload; otherwise handed to
        /// WebToolkit.GetWebRequest as the POST payload.
        /// </summary>
        Object data;

        /// <summary>
        /// Created through the main form by ShowWaitingDailogDaley, then closed and cleared in the
        /// completion handler; it stays null when showWaiting is false or the request finishes
        /// within two seconds.
        /// </summary>
        WaitingDailog waitingDlg;

        IActionCallback actionCallback;

        Object tag;

        /// <summary>
        /// 超时时间，ms为单位
        /// </summary>
        int timeout;

        /// <summary>
        /// 延迟时间(ms)
        /// </summary>
        int delayTime;

        /// <summary>
        /// Cleared by Execute and set first in the completion handler; the dialog thread checks it
        /// before invoking and again inside the invoked delegate.
        /// </summary>
        bool isCompleted;

        /// <summary>
        /// 获取或设置超时时间（ms为单位）。
        /// </summary>
        public int Timeout
        {
            get { return timeout; }
            set { timeout = value; }
        }

        /// <summary>
        /// 获取或设置自定义对象
        /// </summary>
        public Object Tag
        {
            get { return tag; }
            set { tag = value; }
        }

        /// <summary>
        /// 获取或设置延迟时间(ms为单位)。
        /// </summary>
        public int DelayTime
        {
            get { return delayTime; }
            set { delayTime = value; }
        }

        /// <summary>
        /// When non-null, the waiting dialog is made TopMost and this form is passed to
        /// ShowOnScreenCenter.
        /// </summary>
        Form parentForm;

        /// <summary>
        /// 获取或设置父Form。用来指定WaitingDlg的父窗体。
        /// </summary>
        public Form ParentForm
        {
            get { return parentForm; }
            set { parentForm = value; }
        }

        /// <summary>
        /// 初始化NetRequestTask的新实例。
        /// 设置请求类型，回调接口和错误回调接口。
        /// </summary>
        /// <param name="requestType">Net请求类型</param>
        /// <param name="callBack">接口对象</param>
        /// <param name="actionCallback">错误回调对象</param>
        public NetRequestTask(int requestType, INetCallback callBack, IActionCallback actionCallback = null)
        {
            this.requestType = requestType;
            this.callBack = callBack;
            this.actionCallback = actionCallback;
        }

        /// <summary>
        /// 指定url并且执行任务。
        /// </summary>
        /// <param name="url">执行Net任务的URL</param>
        public void Execute(String url, bool showWaiting = true)
        {
            // Reset before the worker starts so that a true left from an earlier run does not stop
            // this run's waiting dialog. Each call builds a new BackgroundWorker, so the handlers
            // are attached once to each worker.
            isCompleted = false;

            this.url = url;
            this.data = null;

            backgroundWorker = new BackgroundWorker();
            backgroundWorker.WorkerSupportsCancellation = true;
            backgroundWorker.DoWork += new DoWorkEventHandler(backgroundWorker_DoWork);
            backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker_RunWorkerCompleted);
            backgroundWorker.RunWorkerAsync();

            // The dialog runs on its own plain thread because it only sleeps and then passes the
            // dialog creation to Util.SyncBeginInvoke with the main form.
            if (showWaiting)
            {
                System.Threading.Thread thread = new System.Threading.Thread(new System.Threading.ThreadStart(() => { ShowWaitingDailogDaley(); }));
                thread.Start();
            }
        }

        /// <summary>
        /// 指定url并且执行任务，将给定的数据作为<c>POST</c>数据发送。
        /// </summary>
        /// <param name="url">执行Net任务的URL</param>
        /// <param name="data">用于POST的数据</param>
        public void Execute(String url, Object data, bool showWaiting = true)
        {
            // Same sequence as the URL-only overload, except that data is kept for the request.
            isCompleted = false;

            this.url = url;
            this.data = data;

            backgroundWorker = new BackgroundWorker();
            backgroundWorker.WorkerSupportsCancellation = true;
            backgroundWorker.DoWork += new DoWorkEventHandler(backgroundWorker_DoWork);
            backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker_RunWorkerCompleted);
            backgroundWorker.RunWorkerAsync();

            if (showWaiting)
            {
                System.Threading.Thread thread = new System.Threading.Thread(new System.Threading.ThreadStart(() => { ShowWaitingDailogDaley(); }));
                thread.Start();
            }
        }

        /// <summary>
        /// Waits 2000 ms and, only if the request is still running, has the main form create and
        /// show the dialog; any exception, including one from the invoke, is swallowed.
        /// </summary>
        void ShowWaitingDailogDaley()
        {
            MethodInvoker method=null;
            try
            {
                System.Threading.Thread.Sleep(2000);
                if (!isCompleted)
                {
                    CloudMainForm owner = Program.UI.MainForm;
                    Util.SyncBeginInvoke(owner, method ?? (method=() =>
                    {
                        if (!isCompleted)
                        {
                            waitingDlg = new WaitingDailog();
                            // TopMost is set only when there is a parent form for the dialog to
                            // appear over.
                            waitingDlg.TopMost = parentForm != null;
                            waitingDlg.ShowOnScreenCenter(parentForm);
                        }
                    }));
                }
            }
            catch (Exception)
            {

            }
        }
        
        void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The flag is set first, so a dialog delegate that runs after this handler sees the
            // request as done and creates nothing.
            isCompleted = true;
            if (waitingDlg != null)
            {
                waitingDlg.Close();
                waitingDlg = null;
            }

            try
            {
                // A null or non-JSON result makes Parse throw; the catch ignores it and the result
                // still reaches the callback below.
                string result = e.Result as string;
                JObject messageObj = JObject.Parse(result);
                string msg = Util.GetJsonValue(messageObj.Children(), "msg");
                if (!string.IsNullOrEmpty(msg))
                {
                    // A msg of 未登录 triggers action 4 on the IM form callback and returns, so
                    // NetCallback is not called for this request.
                    if (msg.Equals("未登录"))
                    {
                        Program.IMFormCallback.ActionCallback(4, new object[0]);
                        return;
                    }
                }
            }
            catch (Exception)
            {
                // 这个代码只是检测是否是未登录,不影响主要业务逻辑,出错时不处理

                new JObject(new JProperty("success", false), new JProperty("msg", "服务器返回数据异常"), new JProperty("data", null));
            }

            // The callback gets the raw result string or null, the optional action callback, and
            // this task, whose Tag travels with it.
            callBack.NetCallback(requestType, new object[] { e.Result, actionCallback, this });
        }

        /// <summary>
        /// Runs on a thread-pool thread; the value assigned to e.Result is what the completion
        /// handler reads.
        /// </summary>
        void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            if (DelayTime > 0)
            {
                try
                {
                    System.Threading.Thread.Sleep(DelayTime);
                }catch(Exception)
                {

                }
            }
            // A timeout of zero or less uses the overload without a timeout argument.
            if (timeout > 0)
            {
                e.Result = WebToolkit.GetWebRequest(url, timeout, data);
            }
            else
            {
                e.Result = WebToolkit.GetWebRequest(url, data);
            }
            
        }
    }
}
