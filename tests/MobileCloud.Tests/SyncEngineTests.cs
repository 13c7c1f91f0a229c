using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MobileCloud.Dialog;
using MobileCloud.SyncFile;
using MobileCloud.SyncFile.Context;
using Newtonsoft.Json.Linq;
using Xunit;

namespace MobileCloud.Tests
{
    /// The sync and backup engine as the program starts it: a folder registered for this machine is started by
    /// the share list (SyncFileModel.LoadSyncListData), a backup by 我的备份; 001's part is played by Recorder.
    public class SyncEngineTests
    {
        /// Plays 001's FrmMain: keeps the callbacks and, like it, redraws the status bar on 0, reads the share list again on 1 and names the folder on 10.
        class Recorder : IActionCallback, ISyncListView
        {
            public readonly List<object[]> Calls = new List<object[]>();
            public void ActionCallback(int code, params object[] param)
            {
                lock (Calls) Calls.Add(new object[] { code, param != null && param.Length > 0 ? param[0] : null });
                Util.SyncBeginInvoke(Program.UI.MainForm, () =>
                {
                    if (code == 0) Program.MainController.UpdateSyncUI();
                    if (code == 1) Program.MainController.UpdateSyncControl(0);
                    if (code == 10) Program.MainController.ShowSyncPath("正在同步:" + param[0]);
                });
            }
            public Image GetImage(NorsarelFileInfo info, object tag) { return null; }
        }

        static readonly Recorder recorder = new Recorder();
        static SyncFoldUnit unit;
        static string dir, rootId;

        static UserInfo User { get { return Program.MainController.UserInfo; } }
        static string Ids { get { return "userId=" + User.UserId + "&sessionId=" + User.SessionId; } }

        /// A share over a folder that already holds a file and a subfolder, registered for this machine, then the share list is read.
        static SyncFoldUnit Started()
        {
            CloudWindowTests.OpenAsImClient();
            Program.IMFormCallback = recorder;
            Program.MainController.SyncFileModel.SyncListView = recorder;
            if (unit != null) return unit;
            dir = Path.Combine(Path.GetTempPath(), "sync-engine-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "sub"));
            File.WriteAllText(Path.Combine(dir, "a.txt"), "a");
            File.WriteAllText(Path.Combine(dir, "sub", "b.txt"), "b");
            rootId = (string)Web.Call("/fileShare/createSyncFileShare?fileName=" + Path.GetFileName(dir) + "&fileShares=[]&" + Ids + "&sourcePath=共享中心")["data"]["fileId"];
            string id;
            Assert.True(FileSyncUtil.InsertSyncInfo(new SyncFoldInfo { UserId = User.UserId, CloudFoldId = rootId, CloudFoldPath = "共享同步\\x", LocalFoldPath = dir, LockLocalPath = "", LockPassword = "", MachineId = Util.getMachineId() }, out id));
            Program.UI.MainForm.StatusPanel.RequestAllFileShare();
            Assert.True(Web.Pump(() => (unit = Program.MainController.SyncFileModel.GetSyncFoldUnit(new NorsarelFileInfo { Id = rootId })) != null && unit.SyncComplete, 30000));
            return unit;
        }

        static List<string> Cloud(string parentId)
        {
            JArray data = (JArray)Web.Call("/fileShare/getEnterFileShare?" + Ids, "&otherType=0&parentId=" + parentId + "&start=0&limit=0&order=fileName&asc=ASC&syncType=1")["data"];
            return data.Select(f => (string)f["fileName"]).ToList();
        }

        static string CloudId(string parentId, string name)
        {
            JArray data = (JArray)Web.Call("/fileShare/getEnterFileShare?" + Ids, "&otherType=0&parentId=" + parentId + "&start=0&limit=0&syncType=1")["data"];
            return data.Where(f => (string)f["fileName"] == name).Select(f => (string)f["fileId"]).FirstOrDefault();
        }

        /// A failed upload waits in the failed queue: until it is due, Dequeue gives nothing and keeps it.
        [Fact]
        public void FailedCommandWaitsInItsQueueUntilItIsDue()
        {
            var queue = new UpstreamCommandQueue();
            string path = Path.Combine(Path.GetTempPath(), "failed.txt");
            queue.Enqueue(new UpstreamFileChangeCommand(path, path, UpstreamCommandDestination.FailedQueue, WatcherChangeTypes.Changed));
            Assert.Null(queue.Dequeue());
            Assert.Equal(1, queue.Count);
        }

        [Fact]
        public void FirstScanUploadsTheFilesAndSubfoldersTheFolderHeld()
        {
            Started();
            Assert.Contains("a.txt", Cloud(rootId));
            Assert.Contains("b.txt", Cloud(CloudId(rootId, "sub")));
        }

        [Fact]
        public void LocalNewChangedRenamedAndDeletedFilesReachTheServer()
        {
            Started();
            File.WriteAllText(Path.Combine(dir, "new.txt"), "n");
            File.Move(Path.Combine(dir, "sub", "b.txt"), Path.Combine(dir, "sub", "b2.txt"));
            Directory.CreateDirectory(Path.Combine(dir, "made"));
            Assert.True(Web.Pump(() => Cloud(rootId).Contains("new.txt") && Cloud(rootId).Contains("made") && Cloud(CloudId(rootId, "sub")).SequenceEqual(new[] { "b2.txt" }), 30000));
            File.Delete(Path.Combine(dir, "new.txt"));
            Assert.True(Web.Pump(() => !Cloud(rootId).Contains("new.txt"), 30000));
        }

        /// The server's "[system];[file]" push (001 hands it to Program.SetSystemMessageByWeb) brings a file added there.
        [Fact]
        public void FileAddedOnTheServerArrivesThroughItsPush()
        {
            Started();
            string file = Path.Combine(Path.GetTempPath(), "server-" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(file, "from the server");
            string md5 = Util.GetMD5HashFromFile(file);
            JObject up = JObject.Parse(FileSyncUtil.UploadData(Web.Base + "/fileShare/upload?" + Ids + "&parentId=" + rootId + "&fileName=" + Path.GetFileName(file) + "&size=" + new FileInfo(file).Length + "&hash=" + md5, file, ""));
            Program.Instance.SetSystemMessageByWeb("[system];[file];[created];" + rootId + ";" + up["data"]["id"]);
            string local = Path.Combine(dir, Path.GetFileName(file));
            Assert.True(Web.Pump(() => { try { return File.ReadAllText(local) == "from the server"; } catch (IOException) { return false; } }, 20000));
        }

        /// A local file is uploaded once; the server's push of that upload back to this account brings nothing down.
        [Fact]
        public void PushOfTheFoldersOwnUploadDownloadsNothing()
        {
            Started();
            string own = Path.Combine(dir, "own.txt");
            File.WriteAllText(own, "written here");
            Assert.True(Web.Pump(() => CloudId(rootId, "own.txt") != null, 30000));
            DateTime written = File.GetLastWriteTimeUtc(own);
            Program.Instance.SetSystemMessageByWeb("[system];[file];[created];" + rootId + ";" + CloudId(rootId, "own.txt"));
            Web.Pump(() => false, 4000);
            Assert.Equal(written, File.GetLastWriteTimeUtc(own));
        }

        /// A large file written piece by piece raises a change for each piece; the queue keeps one, so the file goes up once and one written after it follows at once.
        [Fact]
        public void LargeFileWrittenInPiecesDoesNotHoldTheNextFile()
        {
            Started();
            byte[] piece = new byte[4096];
            using (FileStream big = File.Create(Path.Combine(dir, "big.bin")))
                for (int i = 0; i < 4096; i++) { big.Write(piece, 0, piece.Length); big.Flush(); }
            File.WriteAllText(Path.Combine(dir, "after.txt"), "after");
            Assert.True(Web.Pump(() => Cloud(rootId).Contains("after.txt"), 30000));
            Assert.Contains("big.bin", Cloud(rootId));
        }

        /// 暂停同步 in the status bar stops the folder, 恢复同步 starts it again; the engine reports both for the bar.
        [Fact]
        public void PauseStopsAndResumeRestartsWithTheStatusBarSayingSo()
        {
            Started();
            Control bar = Program.UI.MainForm.StatusPanel;
            Label syncText = (Label)bar.Controls.Find("syncText", true)[0], pause = (Label)bar.Controls.Find("labelPause", true)[0];
            Program.UI.MainForm.StatusPanel.SetSyncFileStatus(0);
            Assert.True(Web.Pump(() => syncText.Text == "同步已暂停" && pause.Text == "恢复同步" && pause.Enabled));
            File.WriteAllText(Path.Combine(dir, "paused.txt"), "p");
            Web.Pump(() => false, 4000);
            Assert.DoesNotContain("paused.txt", Cloud(rootId));

            Program.UI.MainForm.StatusPanel.SetSyncFileStatus(1);
            Assert.True(Web.Pump(() => Cloud(rootId).Contains("paused.txt") && syncText.Text == "同步已完成", 30000));
            lock (recorder.Calls) Assert.Contains(recorder.Calls, c => (int)c[0] == 10 && (string)c[1] == Path.GetFileName(dir));
        }

        /// Each path of the folder has its own overlay state: synced once the cloud holds it, paused while the folder is.
        [Fact]
        public void OverlayStateFollowsEachFile()
        {
            SyncFoldUnit u = Started();
            string a = Path.Combine(dir, "a.txt");
            Assert.True(Web.Pump(() => (int)Program.MainController.SyncFileModel.GetSyncFoldStatus()[a] == 2));
            u.PauseSync();
            Assert.Equal(1, (int)Program.MainController.SyncFileModel.GetSyncFoldStatus()[a]);
            u.StartRealtimeSync();
            Assert.Equal(2, (int)Program.MainController.SyncFileModel.GetSyncFoldStatus()[a]);
        }

        /// The synced folder's share-centre menu offers its sync actions, and 同步历史 lists what happened in it.
        [Fact]
        public void SyncedFolderMenuOffersSyncActionsAndHistoryListsWhatHappened()
        {
            Started();
            Program.MainController.DoAction(ActionConstant.BTN_SHARE_CENTER);
            ListView list = Program.UI.MainForm.FileListView;
            Assert.True(Web.Pump(() => list.Items.Cast<ListViewItem>().Any(i => ((NorsarelFileInfo)i.Tag).Id == rootId)));
            list.Items.Cast<ListViewItem>().First(i => ((NorsarelFileInfo)i.Tag).Id == rootId).Selected = true;
            CloudFile.MenuShare menu = Program.UI.MainForm.MainMenubar.MenuShare;
            menu.SetPopmenuStatus();
            ToolStripItemCollection items = menu.SyncPopmenu.Items;
            Assert.True(items["toolPauseSync"].Available && items["toolAkeyToSync"].Available && items["toolSyncHistory"].Available && items["toolDeleteSync"].Available);
            Assert.False(items["toolSyncToLocal"].Available);

            items["toolSyncHistory"].PerformClick();
            SyncHistoryDlg dlg = Application.OpenForms.OfType<SyncHistoryDlg>().Last();
            Assert.Contains(dlg.Controls[0].Controls.OfType<syncHistoryItem>(), r => r.Controls.Find("labelFileName", true)[0].Text == "a.txt");
            dlg.Close();
            Web.Pump(() => false, 2000);    // the share list's follow-up request ends before xunit waits for its worker
        }

        /// The shell menu's 0x26 (action 225) creates the share for the folder in the dialog's load; 创建 registers and starts it.
        [Fact]
        public void PersonalSyncFromTheShellMenuCreatesItsShareAndSyncs()
        {
            Started();
            string folder = Path.Combine(Path.GetTempPath(), "shell-sync-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "c.txt"), "c");
            Program.MainController.DoAction(ActionConstant.ACTION_CREATE_SINGLE_SYNC_BY_SERVICE, folder);
            CreateSyncDialog dlg = Application.OpenForms.OfType<CreateSyncDialog>().Last();
            Assert.True(Web.Pump(() => dlg.ShareFileInfo != null));
            ((Button)dlg.Controls.Find("btnOk", true)[0]).PerformClick();
            Assert.Contains(FileSyncUtil.FindSyncFoldByUserId(User.UserId), s => s.LocalFoldPath == folder && s.CloudFoldId == dlg.ShareFileInfo.GetStringValueOfJson("fileId"));
            Assert.True(Web.Pump(() => Cloud(dlg.ShareFileInfo.GetStringValueOfJson("fileId")).Contains("c.txt"), 30000));
        }

        /// 我的备份: a new automatic backup takes the folder's files; 取消自动备份 stops it and 删除 removes it.
        [Fact]
        public void BackupTakesExistingFilesThenStopsAndIsDeleted()
        {
            Started();
            string folder = Path.Combine(Path.GetTempPath(), "backup" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "kept.txt"), "k");
            Program.MainController.DoAction(ActionConstant.BTN_MY_BACKUP);
            Web.Pump(() => false, 3000);
            FileViewModel model = Program.MainController.FileViewModel;
            model.DialogCallback(30, DialogResult.OK, folder);
            ListView list = Program.UI.MainForm.FileListView;
            Func<ListViewItem> item = () => list.Items.Cast<ListViewItem>().FirstOrDefault(i => i.Text == Path.GetFileName(folder));
            Assert.True(Web.Pump(() => item() != null));
            string id = ((NorsarelFileInfo)item().Tag).Id;
            Func<JArray> files = () => (JArray)Web.Call("/backup/userfilelist?ownerId=" + User.UserId + "&ownerType=9&parentId=" + id + "&path=system:root:normal&start=-1&limit=-1&" + Ids)["data"];
            Assert.True(Web.Pump(() => files().Any(f => (string)f["fileName"] == "kept.txt"), 30000));

            item().Selected = true;
            model.MsgboxCallback((int)UITag.DIALOGTYPE_MESSAGEBOX_CANCELBACKUPFILE, DialogResult.OK);
            Assert.DoesNotContain(FileSyncUtil.FindSyncFoldByUserId(User.UserId), s => s.CloudFoldId == id);
            File.WriteAllText(Path.Combine(folder, "later.txt"), "l");
            Web.Pump(() => false, 4000);
            Assert.DoesNotContain(files(), f => (string)f["fileName"] == "later.txt");

            Assert.True(Web.Pump(() => item() != null));
            item().Selected = true;
            model.DeleteFile();
            Assert.True(Web.Pump(() => item() == null));
        }
    }
}
