/*
 * Starts one instance per user name, guarded by a named mutex, and reports exceptions through
 * msgbx.eshow. Main attaches both exception handlers before building MainFrm and detaches them in
 * finally; each handler reports the exception and calls Application.Exit.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace OC {
    static class Program {
        //多重起動を防いで起動
        [STAThread]
        static void Main(string[] arg) {
            MainFrm frm = null;
            // Including Environment.UserName in the name lets each user account run its own
            // instance.
            using (Mutex mtx = new Mutex(false, "ExampleStudio_OC_" + Environment.UserName)) {
                // With a zero timeout the check does not block: if another instance holds the
                // mutex, Main returns at once without any message.
                if (!mtx.WaitOne(0, false)) return;
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                ThreadExceptionEventHandler th = new ThreadExceptionEventHandler(Application_ThreadException);
                UnhandledExceptionEventHandler uh = new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
                Application.ThreadException += th;
                AppDomain.CurrentDomain.UnhandledException += uh;
                try {
                    try {
                        frm = new MainFrm(arg);
                        Application.Run(frm);
                    } catch (Exception e) {
                        msgbx.eshow("発生状況の特定が困難な例外が発生しました。", "例外が発生しました。", e);
                        // frm is still null if the MainFrm constructor threw, so ErrSave is called
                        // only on a form that was built.
                        if (frm != null) frm.ErrSave();
                    }
                } finally {
                    Application.ThreadException -= th;
                    AppDomain.CurrentDomain.UnhandledException -= uh;
                }
            }
        }
        static void CurrentDomain_UnhandledException(object s, UnhandledExceptionEventArgs e) {
            // IsTerminating is put into the message to show whether the runtime will end the
            // process after this handler.
            msgbx.eshow("発生箇所の特定が困難な例外が発生しました。Unhandled(CLR=" + e.IsTerminating.ToString() + ")", "例外が発生しました。Unhandled", (Exception)e.ExceptionObject);
            Application.Exit();
        }
        static void Application_ThreadException(object s, ThreadExceptionEventArgs e) {
            msgbx.eshow("発生箇所の特定が困難な例外が発生しました。Thread", "例外が発生しました。Thread", e.Exception);
            Application.Exit();
        }
    }
}
