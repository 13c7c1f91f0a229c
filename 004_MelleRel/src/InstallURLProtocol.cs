/*
 * Registers a custom URL scheme under HKEY_CLASSES_ROOT when an installer tool installs this
 * assembly, and removes it before uninstall. After install, it builds the path to an executable
 * beside the assembly and writes the scheme's marker value, default icon and shell open command,
 * so opening a "norsarel:" link runs that executable with the link as argument.
 */
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using Microsoft.Win32;
using System.IO;
namespace MelleRel
{
    /// <summary>
    /// RunInstaller(true) lets installer tools such as installutil find and run this class.
    /// </summary>
    [RunInstaller(true)]
    public class InstallURLProtocol : Installer
    {
        private IContainer components;

        public InstallURLProtocol()
        {
            InitializeComponent();        
        }
        protected override void OnAfterInstall(IDictionary savedState)
        {
            // Mono's installutil hands the installer no Context; AssemblyPath is then this assembly's own path.
            string assemblyPath = Context != null ? Context.Parameters["AssemblyPath"] : GetType().Assembly.Location;
            // The executable must sit beside the installed assembly, e.g. C:\App\MelleRel.dll
            // gives C:\App\WordInDOTNET.exe.
            string strApplicationExePath = Path.Combine(Path.GetDirectoryName(assemblyPath), "WordInDOTNET.exe");

            // The shell replaces %1 with the whole URL; the quotes keep it one argument.
            string strCommand = strApplicationExePath + " \"%1\"";
            //先修改的是HKey_CLASSES_ROOT
            using (RegistryKey RKClassesRoot = Registry.ClassesRoot.CreateSubKey("norsarel"))
            {
                // The empty "URL Protocol" value is what marks this key as a URL scheme.
                RKClassesRoot.SetValue("URL Protocol", "");
                //在HKey_CLASSES_ROOT\sugon创建DefaultIcon
                RegistryKey RKDefaultIcon = RKClassesRoot.CreateSubKey("DefaultIcon");
                RKDefaultIcon.SetValue("", strApplicationExePath);
                //在HKey_CLASSES_ROOT\sugon创建Shell
                RegistryKey RKShell = RKClassesRoot.CreateSubKey("shell");
                //在HKey_CLASSES_ROOT\norsarel\Shell创建Open
                RegistryKey RKOpen = RKShell.CreateSubKey("open");
                //在HKey_CLASSES_ROOT\norsarel\Shell\Open创建Command
                RegistryKey RKCommand = RKOpen.CreateSubKey("command");
                RKCommand.SetValue("", strCommand);
                RKClassesRoot.Close();
            }
        }
        protected override void OnBeforeUninstall(IDictionary savedState)
        {
            RegistryKey RKClassesRoot = Registry.ClassesRoot;
            // Checking first avoids DeleteSubKeyTree throwing when the scheme was never
            // registered.
            if (RKClassesRoot.OpenSubKey("norsarel", true) != null)
            {
                RKClassesRoot.DeleteSubKeyTree("norsarel");
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}
