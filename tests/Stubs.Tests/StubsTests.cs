/*
 * Tests for the UI and update helpers, driven the way the program drives them: a modal message box
 * with a callback, finding a top-level window by its title, an update check that reports through
 * events, and a skinned form's extra caption box. The message box test blocks inside Show, so a
 * timer on the same message loop finds the box and presses its cancel button. The update checks
 * share the singleton Updater.Instance, so each check attaches its event handlers only for its own
 * run.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using CCWin;
using CCWin.Win32;
using ControlExs;
using ControlExs.ControlExs.Controls.MessageBox;
using FSLib.App.SimpleUpdater;
using Xunit;

namespace Stubs.Tests
{
    public class StubsTests
    {
        /// <summary>
        /// Keeps the arguments of the last callback so the test can compare the dialog type, the
        /// result and the trailing params.
        /// </summary>
        class Callback : IMsgboxCallback
        {
            public int Id;
            public DialogResult Result;
            public object[] Tags;

            public void MsgboxCallback(int dialogType, DialogResult dialogResult, params object[] results)
            {
                Id = dialogType;
                Result = dialogResult;
                Tags = results;
            }
        }

        [Fact]
        public void MessageBoxReturnsTheAnswerAndHandsItToTheCallback()
        {
            var callback = new Callback();
            // A WinForms timer ticks through the message loop, and that loop keeps running inside
            // the modal box's own loop, so the timer fires while Show is still blocked; it polls
            // every 200 ms.
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                // The open box is found by its caption, as the program finds its own windows.
                IntPtr handle = NativeMethods.FindWindow(null, "隐藏提示");
                // Early ticks can come before the box has a window; returning keeps the timer
                // polling until the box appears.
                if (handle == IntPtr.Zero) return;
                // Stopping first means a later tick cannot find the closing box and click again.
                timer.Stop();
                ((Form)Control.FromHandle(handle)).CancelButton.PerformClick();
            };
            timer.Start();
            // 46 is passed as the dialog type and "url" as the single trailing param; both are
            // expected back through the callback.
            DialogResult result = MyMessageBox.Show(null, "确定要隐藏?", "隐藏提示", MyMessageBoxIcon.Question, MyMessageBoxButtons.OKCancel, callback, 46, "url");
            timer.Dispose();

            Assert.Equal(DialogResult.Cancel, result);
            Assert.Equal(46, callback.Id);
            Assert.Equal(DialogResult.Cancel, callback.Result);
            Assert.Equal(new object[] { "url" }, callback.Tags);
        }

        [Fact]
        public void FindWindowFindsAnOpenFormByItsTitleOnly()
        {
            // The two titles differ only in the middle, so the lookup below must match the whole
            // title; ShowInTaskbar false keeps the test windows out of the taskbar.
            using (var a = new Form { Text = "与 张三 对话中", ShowInTaskbar = false })
            using (var b = new Form { Text = "与 李四 对话中", ShowInTaskbar = false })
            {
                a.Show();
                b.Show();
                Assert.Same(b, Control.FromHandle(NativeMethods.FindWindow(null, "与 李四 对话中")));
                // A title that no open window has yields IntPtr.Zero.
                Assert.Equal(IntPtr.Zero, NativeMethods.FindWindow(null, "与 王五 对话中"));
                b.Close();
                // Close destroys the window handle, so the same title is no longer found.
                Assert.Equal(IntPtr.Zero, NativeMethods.FindWindow(null, "与 李四 对话中"));
            }
        }

        /// Runs a check off the test's synchronisation context and tells which event came back.
        static string CheckUpdate(string url)
        {
            // raised stays null when neither event comes within the 20 second wait, and the
            // caller's assertion then fails on null.
            string raised = null;
            var done = new ManualResetEventSlim();
            EventHandler none = (s, e) => { raised = "NoUpdatesFound"; done.Set(); }, error = (s, e) => { raised = "Error"; done.Set(); };
            Updater.Instance.NoUpdatesFound += none;
            Updater.Instance.Error += error;
            try
            {
                // Waiting on the task covers only the return of CheckUpdateSimple; the event can
                // be raised later, hence the separate wait on done.
                Task.Run(() => Updater.CheckUpdateSimple(url)).Wait();
                done.Wait(TimeSpan.FromSeconds(20));
                return raised;
            }
            finally
            {
                // Detaching in finally keeps these handlers from firing on the next check through
                // the same shared Updater.Instance.
                Updater.Instance.NoUpdatesFound -= none;
                Updater.Instance.Error -= error;
            }
        }

        [Fact]
        public void UpdaterReportsNoUpdateForAVersionNotNewerAndErrorWhenItCannotFetch()
        {
            // A new GUID in the name keeps runs from using each other's file.
            string file = Path.Combine(Path.GetTempPath(), "update_c-" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(file, "<?xml version=\"1.0\" encoding=\"utf-8\"?><UpdateInfo><AppName>ImClient</AppName><AppVersion>0.0.0.0</AppVersion></UpdateInfo>");
            try
            {
                // new Uri(file).AbsoluteUri turns the temp path into a file URI for the updater to
                // fetch.
                Assert.Equal("NoUpdatesFound", CheckUpdate(new Uri(file).AbsoluteUri));
                // Appending ".missing" points at a file that does not exist, so the fetch fails
                // and Error is expected.
                Assert.Equal("Error", CheckUpdate(new Uri(file + ".missing").AbsoluteUri));
            }
            finally { File.Delete(file); }
        }

        /// <summary>
        /// Subclassing reaches the protected mouse handlers; ClickAt sends a left press and its
        /// release at one point, as one click.
        /// </summary>
        class SkinForm : CCSkinMain
        {
            public void ClickAt(Point p)
            {
                OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
                OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
            }
        }

        [Fact]
        public void SystemBoxRaisesSysBottomClickAndTheRestOfTheCaptionDoesNot()
        {
            // SysBottomVisibale turns the extra caption box on, and the 400 by 300 size gives the
            // control box manager room to lay it out.
            using (var form = new SkinForm { Size = new Size(400, 300), SysBottomVisibale = true })
            {
                object sender = null;
                int clicks = 0;
                form.SysBottomClick += s => { sender = s; clicks++; };
                Rectangle box = form.ControlBoxManager.SysBottomRect;
                form.ClickAt(new Point(box.X + box.Width / 2, box.Y + box.Height / 2));
                // Twenty pixels left of the box is still on the caption row but outside the box,
                // so it must not count; one click in all is expected.
                form.ClickAt(new Point(box.X - 20, box.Y + box.Height / 2));
                Assert.Equal(1, clicks);
                // The handler gets the form itself as its sender.
                Assert.Same(form, sender);
            }
        }
    }
}
