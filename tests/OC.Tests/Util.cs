/*
 * Shared test tools: fresh temp folders, redirecting the configuration folder through
 * XDG_CONFIG_HOME, writing .url shortcuts, pumping messages until a condition holds, answering
 * message boxes, and reflection access to non-public members. Two loopback servers serve the
 * tests: an HTTP one whose replies follow the request path, and a minimal passive-mode FTP one.
 * Test parallelization is turned off for the assembly because tests share the process environment
 * variable, the open form list and the message boxes.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace OC.Tests {
    //テスト用の道具
    static class U {
        //一時フォルダ
        internal static string Tmp() {
            // A GUID in the name keeps every call's folder distinct.
            string d = Path.Combine(Path.GetTempPath(), "octest_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(d);
            return d;
        }
        //設定の置き場を一時フォルダに
        internal static string Cfg() {
            string d = Tmp();
            // Changes the process environment, so every window created afterwards reads and writes
            // its settings here.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", d);
            return d;
        }
        //.urlファイル
        internal static void Url(string dir, string name, string url) {
            Directory.CreateDirectory(dir);
            // Minimal shortcut with only a URL line.
            File.WriteAllText(Path.Combine(dir, name + ".url"), "[InternetShortcut]\r\nURL=" + url + "\r\n");
        }
        //条件が整うまでメッセージを回す
        internal static bool Pump(Func<bool> ok, int ms = 15000) {
            // Polls the condition every 10 ms, processing UI messages in between; returns false
            // once the deadline passes, after 15 s by default.
            var end = DateTime.Now.AddMilliseconds(ms);
            while (!ok()) {
                if (DateTime.Now > end) return false;
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }
        //メッセージボックスに答える(usingの間)
        internal static Box Answer(DialogResult r) { return new Box(r); }
        /// <summary>
        /// Looks up an instance field, public or not, on the object's runtime type.
        /// </summary>
        internal static T Get<T>(object o, string f) {
            return (T)o.GetType().GetField(f, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public).GetValue(o);
        }
        internal static object Call(object o, string m, params object[] a) {
            // Looks up a non-public instance or static method by name and invokes it on o with the
            // given arguments.
            return o.GetType().GetMethod(m, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static).Invoke(o, a);
        }
    }

    //表示されたメッセージボックスに答え、「題|文」を記録する
    sealed class Box : IDisposable {
        /// <summary>
        /// A Windows Forms timer ticks on the UI thread, so answers happen only while messages are
        /// pumped, as inside a modal box's own loop.
        /// </summary>
        System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 50 };
        internal System.Collections.Generic.List<string> Said = new System.Collections.Generic.List<string>();
        internal DialogResult R;
        internal Box(DialogResult r) {
            R = r;
            t.Tick += (s, e) => {
                foreach (Form f in Application.OpenForms) {
                    // Message boxes are recognised by their form type name, and their text is read
                    // from a private field.
                    if (f.GetType().Name != "MessageBoxForm") continue;
                    var m = f.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                    // Records "title|text" and answers with R, at most one box per tick.
                    Said.Add(f.Text + "|" + m.GetValue(f));
                    f.DialogResult = R;
                    break;
                }
            };
            t.Start();
        }
        public void Dispose() { t.Stop(); t.Dispose(); }
    }

    //127.0.0.1 のページ: パスごとに状態とタイトル(fixを渡せばどのパスもその中身)
    sealed class Srv : IDisposable {
        /// <summary>
        /// Port 0 lets the system pick a free port, read back to build Base.
        /// </summary>
        System.Net.Sockets.TcpListener l = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
        byte[] fix, ico;
        string ct;
        internal string Base { get; private set; }
        //ico: .icoのパスに返すPNG
        internal Srv(byte[] f = null, string t = null, byte[] i = null) {
            fix = f;
            ct = t;
            ico = i;
            l.Start();
            Base = "http://127.0.0.1:" + ((IPEndPoint)l.LocalEndpoint).Port + "/";
            // Accepts on a background thread, one thread per connection, so the server never keeps
            // the test process alive.
            new Thread(Loop) { IsBackground = true }.Start();
        }
        void Loop() {
            while (true) {
                System.Net.Sockets.TcpClient c;
                // Stopping the listener in Dispose makes Accept throw, which ends the loop.
                try { c = l.AcceptTcpClient(); } catch { return; }
                new Thread(() => { try { Answer(c); } catch { } finally { c.Close(); } }) { IsBackground = true }.Start();
            }
        }
        void Answer(System.Net.Sockets.TcpClient c) {
            var st = c.GetStream();
            var r = new StreamReader(st, Encoding.ASCII);
            string[] q = r.ReadLine().Split(' ');
            // Request headers are skipped up to the blank line.
            while (!string.IsNullOrEmpty(r.ReadLine())) { }
            // The path without query and slashes, e.g. "/s404/7?q" gives "s404/7".
            string p = q[1].Split('?')[0].Trim('/');
            int code = 200;
            string h = "";
            byte[] b = fix;
            string t = ct;
            // .ico paths get the PNG when one was given, even if a fixed body is set.
            if (ico != null && p.EndsWith(".ico")) { b = ico; t = "image/png"; }
            if (b == null) {
                // A path starting with s sets the code from the digits before the next slash, e.g.
                // "s503" gives 503.
                if (p.StartsWith("s")) int.TryParse(p.Substring(1).Split('/')[0], out code);
                // A path starting with r redirects with 302 to /x on localhost instead of
                // 127.0.0.1.
                if (p.StartsWith("r")) { code = 302; h = "Location: " + Base.Replace("127.0.0.1", "localhost") + "x\r\n"; }
                // Generated pages carry the path as title and body.
                b = Encoding.UTF8.GetBytes("<html><head><title>Page " + p + "</title></head><body>" + p + "</body></html>");
            }
            h = "HTTP/1.1 " + code + " " + System.Web.HttpWorkerRequest.GetStatusDescription(code) + "\r\nContent-Type: " + (t ?? "text/html; charset=utf-8")
                + "\r\nContent-Length: " + b.Length + "\r\nConnection: close\r\n" + h + "\r\n";
            byte[] hb = Encoding.ASCII.GetBytes(h);
            st.Write(hb, 0, hb.Length);
            // HEAD requests get headers only.
            if (q[0] != "HEAD") st.Write(b, 0, b.Length);
            st.Flush();
        }
        public void Dispose() { l.Stop(); }
    }

    //127.0.0.1 のFTP(受け身の転送): どのファイルも一行を返す
    sealed class Ftp : IDisposable {
        System.Net.Sockets.TcpListener l = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
        internal string Base { get; private set; }
        internal Ftp() {
            l.Start();
            Base = "ftp://127.0.0.1:" + ((IPEndPoint)l.LocalEndpoint).Port + "/";
            new Thread(() => {
                while (true) {
                    System.Net.Sockets.TcpClient c;
                    try { c = l.AcceptTcpClient(); } catch { return; }
                    new Thread(() => { try { Answer(c); } catch { } finally { c.Close(); } }) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
        }
        /// <summary>
        /// Answers one control connection in sequence with fixed replies; every login succeeds.
        /// </summary>
        void Answer(System.Net.Sockets.TcpClient c) {
            var r = new StreamReader(c.GetStream(), Encoding.ASCII);
            var w = new StreamWriter(c.GetStream(), Encoding.ASCII) { AutoFlush = true, NewLine = "\r\n" };
            System.Net.Sockets.TcpListener d = null;
            w.WriteLine("220 ready");
            for (string s; (s = r.ReadLine()) != null;) {
                switch (s.Split(' ')[0].ToUpperInvariant()) {
                    case "USER": w.WriteLine("331 password"); break;
                    case "PASS": w.WriteLine("230 logged in"); break;
                    case "PWD": w.WriteLine("257 \"/\""); break;
                    case "CWD": w.WriteLine("250 ok"); break;
                    case "TYPE": w.WriteLine("200 ok"); break;
                    case "PASV":
                        // Each PASV opens a new loopback listener for the data connection.
                        d = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
                        d.Start();
                        int p = ((IPEndPoint)d.LocalEndpoint).Port;
                        // The port is sent as two bytes, high then low, e.g. port 50001 gives
                        // 195,81.
                        w.WriteLine("227 Entering Passive Mode (127,0,0,1," + p / 256 + "," + p % 256 + ")");
                        break;
                    case "RETR":
                        w.WriteLine("150 opening data");
                        // Sends the same five bytes for any file, then closes the data listener;
                        // RETR relies on an earlier PASV.
                        using (var dc = d.AcceptTcpClient()) dc.GetStream().Write(Encoding.ASCII.GetBytes("ftp\r\n"), 0, 5);
                        d.Stop();
                        w.WriteLine("226 done");
                        break;
                    case "QUIT": w.WriteLine("221 bye"); return;
                    default: w.WriteLine("502 not implemented"); break;
                }
            }
        }
        public void Dispose() { l.Stop(); }
    }
}
