/*
 * Tests DirectoryUtils against the folders of the Sandbox base class. It covers parking an
 * account's data with SwitchFromUser, listing parked accounts with GetOtherUsers and restoring one
 * with SwitchToUser, the path helpers IsDescendant, IsNormalized and CombineParentAndName, and
 * PurgeTempDir. The first test checks that the database file lies under Sandbox's Root before it
 * writes anything, so the files it creates stay inside that folder.
 */
using System;
using System.IO;
using System.Linq;
using GalroFen.Utils;
using Xunit;

namespace GalroFen.Tests
{
    public class DirectoryUtilsTests : Sandbox
    {
        /// <summary>
        /// Parks bob and then alice, adds two folders that must not be listed, and then restores
        /// bob. The parked data must leave the live folders, and each account must be listed once
        /// until it is switched back.
        /// </summary>
        [Fact]
        public void ParkedAccountsAreListedNewestFirstAndSwitchedBack()
        {
            Assert.StartsWith(Root, DirectoryUtils.RENLENIA_DB_FILE);
            var alice = DirectoryUtils.UserDataPath.FromAccount("alice@example.com", true);
            var bob = DirectoryUtils.UserDataPath.FromAccount("bob???", false); // Base64 "Ym9iPz8/": "/" can name no folder
            // The enterprise flag is part of the encoded folder name, so one address with and
            // without that flag gives two different accounts.
            Assert.NotEqual(alice.EncodedName, DirectoryUtils.UserDataPath.FromAccount("alice@example.com", false).EncodedName);

            File.WriteAllText(DirectoryUtils.RENLENIA_DB_FILE, "");
            // Parks whatever is in the live database folder under bob's name.
            DirectoryUtils.SwitchFromUser(bob);
            Directory.CreateDirectory(DirectoryUtils.RENLENIA_DB_DIR);
            Directory.CreateDirectory(DirectoryUtils.PATH_RDIFF_SIG_DIR);
            File.WriteAllText(DirectoryUtils.RENLENIA_DB_FILE, "");
            // Alice's database file is dated an hour ahead, so the two parked accounts differ
            // clearly in age when GetOtherUsers sorts them.
            File.SetLastWriteTimeUtc(DirectoryUtils.RENLENIA_DB_FILE, DateTime.UtcNow.AddHours(1));
            DirectoryUtils.SwitchFromUser(alice);
            // neither a foreign db_ folder nor an account without its sigs_ folder is listed
            Directory.CreateDirectory(Path.Combine(DirectoryUtils.RENLENIA_APP_DIR, "db_not base64!"));
            Directory.CreateDirectory(DirectoryUtils.UserDataPath.FromAccount("carol", false).GetDbDir());

            // Only alice and bob have a db_ folder with a valid name and a sigs_ folder, so they
            // are the only accounts expected, newest first.
            var users = DirectoryUtils.GetOtherUsers();
            Assert.Equal(new[] { "alice@example.com", "bob???" }, users.Select(u => u.Account));
            Assert.True(users[0].IsEnterprise);
            // After SwitchFromUser(alice) the live database folder is gone, because it was moved
            // away rather than copied.
            Assert.False(Directory.Exists(DirectoryUtils.RENLENIA_DB_DIR));

            // Restoring bob removes his parked entry and brings the sigs_ folder back into the
            // live location, while alice stays parked.
            DirectoryUtils.SwitchToUser(users[1]);
            Assert.True(DirectoryUtils.IsUserExisting("alice@example.com", true));
            Assert.False(DirectoryUtils.IsUserExisting("bob???", false));
            Assert.True(Directory.Exists(DirectoryUtils.PATH_RDIFF_SIG_DIR));
        }

        /// <summary>
        /// IsDescendant needs a path separator after the parent, so /a/foobar is not under /a/foo,
        /// and a path is not its own descendant; its last argument makes the match ignore case.
        /// IsNormalized accepts a segment that starts with a dot but rejects empty, "..", and "."
        /// segments. CombineParentAndName inserts exactly one separator, whether or not the parent
        /// already ends with one.
        /// </summary>
        [Fact]
        public void PathRules()
        {
            Assert.True(DirectoryUtils.IsDescendant("/a/foo", "/a/foo/bar", false));
            Assert.False(DirectoryUtils.IsDescendant("/a/foo", "/a/foobar", false));
            Assert.True(DirectoryUtils.IsDescendant("/A/Foo", "/a/foo", true));
            Assert.False(DirectoryUtils.IsDescendant("/a/foo", "/a/foo", false));
            Assert.True(DirectoryUtils.IsNormalized("/a/.b/c", '/'));
            Assert.False(DirectoryUtils.IsNormalized("/a//b", '/'));
            Assert.False(DirectoryUtils.IsNormalized("/a/../b", '/'));
            Assert.False(DirectoryUtils.IsNormalized("/a/.", '/'));
            Assert.Equal("/a/b", DirectoryUtils.CombineParentAndName("/a/", "b"));
            Assert.Equal("/a/b", DirectoryUtils.CombineParentAndName("/a", "b"));
        }

        /// <summary>
        /// Two entries are dated two days back against a cutoff of one day. The old file and the
        /// old folder, which is not empty, must be deleted, and the file written just now must
        /// remain.
        /// </summary>
        [Fact]
        public void PurgeTempDirDeletesOnlyOlderEntries()
        {
            string oldFile = DirectoryUtils.GetNewTempFileName(), newFile = DirectoryUtils.GetNewTempFileName();
            string oldDir = Path.Combine(DirectoryUtils.PATH_APP_TEMP, "old");
            File.WriteAllText(oldFile, "x");
            File.WriteAllText(newFile, "x");
            Directory.CreateDirectory(oldDir);
            File.WriteAllText(Path.Combine(oldDir, "f"), "x");
            File.SetLastWriteTimeUtc(oldFile, DateTime.UtcNow.AddDays(-2));
            Directory.SetLastWriteTimeUtc(oldDir, DateTime.UtcNow.AddDays(-2));

            DirectoryUtils.PurgeTempDir(DateTime.UtcNow.AddDays(-1));

            Assert.False(File.Exists(oldFile));
            Assert.False(Directory.Exists(oldDir));
            Assert.True(File.Exists(newFile));
        }
    }
}
