/*
 * Runs the InstallURLProtocol installer's install and uninstall hooks directly. It checks the
 * norsarel URL scheme keys written under HKEY_CLASSES_ROOT and that uninstalling removes them.
 */
using System.Collections;
using System.Configuration.Install;
using System.IO;
using MelleRel;
using Microsoft.Win32;
using Xunit;

namespace GalroFen.Tests
{
    public class MelleRelTests
    {
        /// Calls the installer's steps as an install tool does.
        private class Tool : InstallURLProtocol
        {
            /// <summary>
            /// OnAfterInstall and OnBeforeUninstall are protected, so these wrappers call them with
            /// an empty saved-state Hashtable.
            /// </summary>
            public void Install() { OnAfterInstall(new Hashtable()); }
            public void Uninstall() { OnBeforeUninstall(new Hashtable()); }
        }

        [Fact]
        public void InstallRegistersTheNorsarelSchemeAndUninstallRemovesIt()
        {
            string dir = Path.Combine(Path.GetTempPath(), "mellerel-test");
            var tool = new Tool { Context = new InstallContext() };
            // Only the folder of AssemblyPath matters to the asserts: the expected icon and
            // command both point at WordInDOTNET.exe in that folder.
            tool.Context.Parameters["AssemblyPath"] = Path.Combine(dir, "MelleRel.dll");

            tool.Install();
            using (RegistryKey key = Registry.ClassesRoot.OpenSubKey("norsarel"))
            {
                // An empty "URL Protocol" value is what marks the key as a URL scheme to Windows.
                Assert.Equal("", key.GetValue("URL Protocol"));
                Assert.Equal(Path.Combine(dir, "WordInDOTNET.exe"), key.OpenSubKey("DefaultIcon").GetValue(""));
                // The launched URL reaches the program as the quoted "%1" argument.
                Assert.Equal(Path.Combine(dir, "WordInDOTNET.exe") + " \"%1\"", key.OpenSubKey(@"shell\open\command").GetValue(""));
            }
            tool.Uninstall();
            Assert.Null(Registry.ClassesRoot.OpenSubKey("norsarel"));
            // A second uninstall, when the key is already gone, must not throw.
            tool.Uninstall();
        }
    }
}
