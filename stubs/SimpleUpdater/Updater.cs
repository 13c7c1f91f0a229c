// Stand-in for FSLib.App.SimpleUpdater: CheckUpdateSimple fetches the update description (an XML file naming
// the AppVersion) and raises NoUpdatesFound when that version is not newer than the running program, Error when
// it cannot be fetched or read. It installs nothing.
using System;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Xml;

namespace FSLib.App.SimpleUpdater
{
    public class Updater
    {
        public static Updater Instance { get; } = new Updater();

        public event EventHandler Error;
        public event EventHandler NoUpdatesFound;

        /// <summary>Checks in the background; the events come back on the calling thread's context when it has one.</summary>
        public static void CheckUpdateSimple(string url)
        {
            SynchronizationContext context = SynchronizationContext.Current;
            Version running = (Assembly.GetEntryAssembly() ?? Assembly.GetCallingAssembly()).GetName().Version;
            ThreadPool.QueueUserWorkItem(_ =>
            {
                EventHandler raise;
                try
                {
                    string xml;
                    using (var client = new WebClient { Encoding = System.Text.Encoding.UTF8 }) xml = client.DownloadString(url);
                    var doc = new XmlDocument();
                    doc.LoadXml(xml);
                    var offered = new Version(doc.SelectSingleNode("//AppVersion")?.InnerText.Trim() ?? "");
                    raise = offered > running ? null : Instance.NoUpdatesFound;
                }
                catch (Exception)
                {
                    raise = Instance.Error;
                }
                if (raise == null) return;
                if (context != null) context.Post(s => raise(Instance, EventArgs.Empty), null);
                else raise(Instance, EventArgs.Empty);
            });
        }
    }
}

// The code also imports this namespace; nothing from it is used.
namespace SimpleUpdater { internal class Unused { } }
