using System;
using System.Diagnostics;
using System.IO;

// Sandbox sets an environment variable (setenv) while it starts: no other test reads the environment (getenv) on another thread then.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace GalroFen.Tests
{
    /// Points the user's settings folder (~/.config) at a temporary one before DirectoryUtils first runs.
    public abstract class Sandbox
    {
        protected static readonly string Root = Path.Combine(Path.GetTempPath(), "galrofen-tests-" + Process.GetCurrentProcess().Id);

        static Sandbox()
        {
            Directory.CreateDirectory(Path.Combine(Root, "config"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Root, "config"));
        }
    }
}
