/*
 * Checks that the IniFile singleton reads and writes setting.ini in the user settings folder that
 * Sandbox redirects. The test seeds that file, reads values, writes both new and existing keys,
 * and then reads every value back.
 */
using System.IO;
using GalroFen.Utils;
using Xunit;

namespace GalroFen.Tests
{
    public class IniFileTests : Sandbox
    {
        [Fact]
        public void SettingsAreReadAndWrittenInTheUserFile()
        {
            // (the program-folder file, whose first write moves settings here, is the test host's folder)
            string userIni = Path.Combine(DirectoryUtils.RENLENIA_SETTING_DIR, "setting.ini");
            // The seed has spaces around one '=' and uses CRLF line ends, and the host assertion
            // expects the value trimmed.
            File.WriteAllText(userIni, "[web]\r\nhost = 127.0.0.1\r\nport=18080\r\n\r\n[xmpp]\r\nserver=localhost\r\nport=5222\r\n");
            IniFile ini = IniFile.getInstance();
            Assert.Equal("127.0.0.1", ini.IniReadValue("web", "host"));
            // A section that is absent from the file reads as an empty string, not null.
            Assert.Equal("", ini.IniReadValue("user", "userId"));

            ini.IniWriteValue("login", "inputDomain", "example.com");
            // The key is written in upper case while the file holds 'port'. The later read expects
            // the existing entry replaced, so keys match without regard to case.
            ini.IniWriteValue("xmpp", "PORT", "5223");
            // This is a second write to the same key. The read expects the last value, non-ASCII
            // text included.
            ini.IniWriteValue("login", "inputDomain", "中文.org");

            Assert.Equal("中文.org", ini.IniReadValue("login", "inputDomain"));
            Assert.Equal("5223", ini.IniReadValue("xmpp", "port"));
            Assert.Equal("18080", ini.IniReadValue("web", "port"));
            Assert.Equal("localhost", ini.IniReadValue("xmpp", "server"));
        }
    }
}
