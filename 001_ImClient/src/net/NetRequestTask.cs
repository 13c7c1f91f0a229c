/*
 * Runs one HTTP request on a background worker and reports the outcome to a callback tagged with
 * the request type, so one callback object can tell several tasks apart. Execute stores the URL
 * and payload, then starts a fresh worker whose DoWork calls WebToolkit.GetWebRequest; the
 * completion handler inspects the response before forwarding it.
 */
namespace ImClient.net
{
    using ImClient;
    using ImClient.Context;
    using ImClient.util;
    using Newtonsoft.Json.Linq;
    using System;
    using System.ComponentModel;

    internal class NetRequestTask
    {
        private BackgroundWorker backgroundWorker;
        private INetCallback callback;
        private int requestType;
        private string url;
        private object data;

        public NetRequestTask(int requestType, INetCallback callback)
        {
            this.callback = callback;
            this.requestType = requestType;
        }

        public void Execute(string url, object data = null)
        {
            this.url = url;
            this.data = data;
            this.backgroundWorker = new BackgroundWorker();
            this.backgroundWorker.WorkerSupportsCancellation = true;
            this.backgroundWorker.DoWork += new DoWorkEventHandler(this.backgroundWorker_DoWork);
            this.backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
            this.backgroundWorker.RunWorkerAsync();
        }

        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // Reading e.Result rethrows when DoWork failed, so request errors and non-JSON
                // responses both reach the catch and are passed on as the exception instead of the
                // response.
                string str = e.Result as string;
                Newtonsoft.Json.Linq.JObject data = Newtonsoft.Json.Linq.JObject.Parse(str);
                string jsonValue = CommonUtil.GetJsonValue(((Newtonsoft.Json.Linq.JToken)data).Children(), "msg");
                // A msg field equal to this fixed text marks the shared context offline; the raw
                // response is still forwarded afterwards.
                if (!(string.IsNullOrEmpty(jsonValue) || !jsonValue.Equals("未登录")))
                {
                    RuntimeContext.GetContext().IsOnline = false;
                }
            }
            catch (Exception exception1)
            {
                this.callback.NetCallback(this.requestType, new object[] { exception1 });
                return;
            }
            this.callback.NetCallback(this.requestType, new object[] { e.Result });
        }

        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = WebToolkit.GetWebRequest(this.url, this.data);
        }
    }
}
