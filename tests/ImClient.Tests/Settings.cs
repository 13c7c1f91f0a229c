using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;

namespace System.Runtime.CompilerServices
{
    /// C# module initializers on .NET Framework: the compiler needs the attribute by this name.
    [AttributeUsage(AttributeTargets.Method)]
    sealed class ModuleInitializerAttribute : Attribute { }
}

namespace ImClient.Tests
{
    static class Settings
    {
        /// Before any test, as a run's setting.ini does: the programs' user settings folder (~/.config) is a
        /// temporary one whose setting.ini points 002's cloud window at the web stand-in.
        [ModuleInitializer]
        internal static void PointAtTheWebStandIn()
        {
            string config = Path.Combine(Path.GetTempPath(), "imclient-tests-" + Process.GetCurrentProcess().Id), settings = Path.Combine(config, "norsarel", "settings");
            Directory.CreateDirectory(settings);
            File.WriteAllText(Path.Combine(settings, "setting.ini"), "[web]\nhost=127.0.0.1\nport=" + (Environment.GetEnvironmentVariable("WEB_PORT") ?? "18080") + "\nwebcontext=cloudservice\n");
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
            // A test's windows live on a thread that ends (MainWindowTests.OnOwnThread): a download whose reply is posted
            // there is never read and keeps its connection, so the later tests get more than the two per host.
            ServicePointManager.DefaultConnectionLimit = 64;
        }
    }
}
