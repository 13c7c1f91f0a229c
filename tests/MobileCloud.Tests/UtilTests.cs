/*
 * Exercises Util's static checks under settings held in static Program fields. These cover upload
 * limits by size and extension, sync limits by format and time window, position-coded permission
 * strings, human-readable sizes, and the JSON reply WebToolkit returns when no service answers.
 * The limits are shared static state, so the limit test sets them in place and resets them in
 * finally.
 */
using System.IO;
using MobileCloud;
using Xunit;

namespace MobileCloud.Tests
{
    /// Upload and sync limits, permission codes and sizes that the transfer and sync jobs rest on.
    public class UtilTests
    {
        [Fact]
        public void UploadLimitsRefuseLargeFilesAndOtherFormats()
        {
            string dir = Path.Combine(Path.GetTempPath(), "util-limits-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string big = Path.Combine(dir, "big.doc"), exe = Path.Combine(dir, "tool.exe"), doc = Path.Combine(dir, "a.docx");
            // The file is one byte over 2 MB (2*1024*1024+1 = 2097153 bytes), so the limit of 2
            // set below puts it just outside; with both flags off it still comes back OK.
            File.WriteAllBytes(big, new byte[2 * 1024 * 1024 + 1]);
            File.WriteAllText(exe, "x");
            File.WriteAllText(doc, "x");
            try
            {
                Program.uploadFileLimitSizeFlag = false; Program.uploadLimitDocTypeFlag = false;
                Assert.Equal(FileLimitedType.OK, Util.FileLimited(big));
                Program.uploadFileLimitSizeFlag = true; Program.uploadFileLimitSize = 2;
                Assert.Equal(FileLimitedType.OUTOFSIZE, Util.FileLimited(big));
                // A directory passed as the path is reported OUTOFSIZE as well.
                Assert.Equal(FileLimitedType.OUTOFSIZE, Util.FileLimited(dir));
                // The allowed types form one string of joined extensions; .exe is absent so
                // tool.exe is refused, while .docx is present.
                Program.uploadLimitDocTypeFlag = true; Program.uploadLimitDocType = ".doc.docx.xls";
                Assert.Equal(FileLimitedType.UNVALIDFORMAT, Util.FileLimited(exe));
                Assert.Equal(FileLimitedType.OK, Util.FileLimited(doc));

                Program.SYNC_LIMITED_FORMAT = ".exe.tmp";
                Assert.Equal(FileLimitedType.SYNC_MYSELF_LIMITE, Util.SyncFileLimited(exe, false, false));
                // With the second argument true the same listed .exe passes, and a .docx not in
                // the sync list is OK either way.
                Assert.Equal(FileLimitedType.OK, Util.SyncFileLimited(exe, true, false));
                Assert.Equal(FileLimitedType.OK, Util.SyncFileLimited(doc, false, false));

                Program.SYNC_LIMITED_TIME = "0@&$0@&$0@&$23@&$59@&$59";
                // SYNC_LIMITED_TIME_BOOLEAN only follows the string after this call, so it must
                // come after every change to SYNC_LIMITED_TIME.
                Program.SetSyncLimiteTimeFlag();
                Assert.True(Program.SYNC_LIMITED_TIME_BOOLEAN);
            }
            finally
            {
                Program.uploadFileLimitSizeFlag = false; Program.uploadLimitDocTypeFlag = false; Program.SYNC_LIMITED_FORMAT = "";
                // Recomputing after clearing the string resets the boolean for other tests.
                Program.SYNC_LIMITED_TIME = ""; Program.SetSyncLimiteTimeFlag();
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void PermissionCodesAreReadByPosition()
        {
            // The same code "11001" grants download and read but neither upload nor read-write,
            // while "10010" grants upload and preview but not download.
            Assert.True(Util.IsDownloadPermission("11001") && Util.IsReadPermission("11001"));
            Assert.False(Util.IsUploadPermission("11001") || Util.IsReadWritePermission("11001"));
            Assert.True(Util.IsUploadPermission("10010") && Util.IsPreviewPermission("10010"));
            Assert.False(Util.IsDownloadPermission("10010"));
            // Empty or null codes give false rather than throwing.
            Assert.False(Util.IsPreviewPermission("") || Util.IsDownloadPermission(null));
        }

        [Fact]
        public void SizesAreShownInTheLargestFittingUnit()
        {
            Assert.Equal("0B", Util.CalculateFileSize(0));
            Assert.Equal("1023B", Util.CalculateFileSize(1023));
            // 1536 / 1024 = 1.5, so one decimal is kept, while an exact 5 MB prints as "5MB" with
            // no ".0".
            Assert.Equal("1.5KB", Util.CalculateFileSize(1536));
            Assert.Equal("5MB", Util.CalculateFileSize(5L * 1024 * 1024));
        }

        [Fact]
        public void UnreachableServiceGivesTheNetworkErrorEnvelope()
        {
            // Nothing normally listens on loopback port 1, so the request fails and GetWebRequest
            // returns a JSON envelope carrying its msg text instead of throwing.
            string reply = WebToolkit.GetWebRequest("http://127.0.0.1:1/cloudservice/personalcontrol/userfilelist", "&parentId=");
            Assert.Equal("网络连接异常", (string)Newtonsoft.Json.Linq.JObject.Parse(reply)["msg"]);
        }
    }
}
