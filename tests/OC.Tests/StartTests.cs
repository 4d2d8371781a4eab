/*
 * Tests start-up and shutdown: opening a folder from the command line, the single-instance guard
 * on a per-user named mutex, saving open folder sets to the configuration file on close and
 * restoring them, the view and full reset menus, and the error report dialog. Program.Main is not
 * public, so it is reached by reflection.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace OC.Tests {
    //起動、作業の保存、オプション、エラー報告
    public class StartTests {
        /// <summary>
        /// Invokes the non-public static Main of OC.Program; exceptions thrown by it arrive wrapped
        /// in a TargetInvocationException.
        /// </summary>
        static object Main(string[] a) {
            return typeof(MainFrm).Assembly.GetType("OC.Program").GetMethod("Main", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, new object[] { a });
        }

        [Fact]
        public void StartOpensMainWindowWithFolderFromCommandLine() {
            U.Cfg();
            string d = U.Tmp();
            U.Url(d, "a", "http://127.0.0.1:1/a");
            using (var f = new MainFrm(new[] { d })) {
                f.Show();
                // Expects the window title and a single top folder holding one favorite.
                Assert.Equal("おきにクリーン 2", f.Text);
                Assert.Single(f.oEdt.Nodes);
                Assert.Equal(1, f.oEdt.Count);
            }
        }

        [Fact]
        public void SecondStartDoesNothingWhileOneRuns() {
            // held signals that the other thread owns the mutex; done tells it to release.
            var held = new ManualResetEvent(false);
            var done = new ManualResetEvent(false);
            // The mutex is held on a separate thread because a thread that owns a mutex can
            // acquire it again, so Main on this thread would not see it as taken.
            var t = new Thread(() => {
                using (var m = new Mutex(false, "ExampleStudio_OC_" + Environment.UserName)) {
                    m.WaitOne();
                    held.Set();
                    done.WaitOne();
                    m.ReleaseMutex();
                }
            });
            t.Start();
            held.WaitOne();
            try {
                // Main returns without opening a main window while the mutex is owned elsewhere.
                Main(new string[0]);
                Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is MainFrm);
            } finally { done.Set(); t.Join(); }
        }

        [Fact]
        public void ClosingKeepsOpenSetsForNextStart() {
            string cfg = U.Cfg();
            string d = U.Tmp();
            U.Url(d, "りんご", "http://127.0.0.1:1/a");
            U.Url(Path.Combine(d, "sub"), "みかん", "http://127.0.0.1:1/b");
            using (var f = new MainFrm(new[] { d })) {
                f.Show();
                f.Close();
            }
            // Closing writes the configuration file under the redirected configuration folder.
            Assert.True(File.Exists(Path.Combine(cfg, "ExampleStudio", "OC", "OC_cnf.xml")));
            // Null arguments: the top node is rebuilt from the saved file, with both favorites
            // counted and the subfolder first.
            using (var f = new MainFrm(null)) {
                f.Show();
                var t = (TopNode)f.oEdt.Nodes[0];
                Assert.Equal(d, t.Name);
                Assert.Equal(2, t.aCount);
                Assert.Equal("みかん", ((ocNode)t.Nodes[0]).Items[0].Text);
            }
        }

        [Fact]
        public void ViewResetAndFullResetRestoreDefaults() {
            U.Cfg();
            string d = U.Tmp();
            U.Url(d, "a", "http://127.0.0.1:1/a");
            using (var f = new MainFrm(new[] { d })) {
                f.Show();
                f.Bounds = new System.Drawing.Rectangle(5, 5, 700, 700);
                // The view reset restores default bounds but keeps the open folder.
                U.Call(f, "viniMenu_Click", null, EventArgs.Empty);
                Assert.Equal(new cnf().Bounds, f.Bounds);
                Assert.Single(f.oEdt.Nodes);
                using (var b = U.Answer(DialogResult.OK)) {
                    // The full reset shows two message boxes, both answered OK, then clears the
                    // editor and the lists of closed and saved sets.
                    U.Call(f, "iniMenu_Click", null, EventArgs.Empty);
                    Assert.Equal(2, b.Said.Count);
                }
                Assert.True(f.oEdt.Empty);
                Assert.Empty(U.Get<ToolStripDropDownButton>(f, "ClsBtn").DropDownItems);
                Assert.DoesNotContain(U.Get<ToolStripDropDownButton>(f, "SVBtn").DropDownItems.Cast<ToolStripItem>(), x => x.Text.EndsWith(Path.GetFileName(d)));
            }
        }

        [Fact]
        public void UnexpectedExceptionShowsReportWithCause() {
            string text = null;
            var t = new System.Windows.Forms.Timer { Interval = 50 };
            // eshow blocks until its window closes, so a timer on the UI thread reads the report
            // text and closes it.
            t.Tick += (s, e) => {
                var m = Application.OpenForms.OfType<msgbx>().FirstOrDefault();
                if (m == null) return;
                text = U.Get<TextBox>(m, "tbx").Text;
                m.Close();
            };
            t.Start();
            try {
                msgbx.eshow("発生箇所", "例外", new InvalidOperationException("外側", new IOException("内側")));
            } finally { t.Stop(); }
            Assert.Contains("発生箇所", text);
            Assert.Contains("外側", text);
            // The inner exception appears under its own heading after the outer one.
            Assert.Contains("[呼出元エラー]", text);
            Assert.Contains("内側", text);
        }
    }
}
