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
            string d = Path.Combine(Path.GetTempPath(), "octest_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(d);
            return d;
        }
        //設定の置き場を一時フォルダに
        internal static string Cfg() {
            string d = Tmp();
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", d);
            return d;
        }
        //.urlファイル
        internal static void Url(string dir, string name, string url) {
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, name + ".url"), "[InternetShortcut]\r\nURL=" + url + "\r\n");
        }
        //空いているポート
        internal static int Port() {
            var t = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            t.Start();
            int p = ((IPEndPoint)t.LocalEndpoint).Port;
            t.Stop();
            return p;
        }
        //条件が整うまでメッセージを回す
        internal static bool Pump(Func<bool> ok, int ms = 15000) {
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
        internal static T Get<T>(object o, string f) {
            return (T)o.GetType().GetField(f, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public).GetValue(o);
        }
        internal static object Call(object o, string m, params object[] a) {
            return o.GetType().GetMethod(m, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static).Invoke(o, a);
        }
    }

    //表示されたメッセージボックスに答え、「題|文」を記録する
    sealed class Box : IDisposable {
        System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 50 };
        internal System.Collections.Generic.List<string> Said = new System.Collections.Generic.List<string>();
        internal DialogResult R;
        internal Box(DialogResult r) {
            R = r;
            t.Tick += (s, e) => {
                foreach (Form f in Application.OpenForms) {
                    if (f.GetType().Name != "MessageBoxForm") continue;
                    var m = f.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                    Said.Add(f.Text + "|" + m.GetValue(f));
                    f.DialogResult = R;
                    break;
                }
            };
            t.Start();
        }
        public void Dispose() { t.Stop(); t.Dispose(); }
    }

    //127.0.0.1 のページ: パスごとに状態とタイトル
    sealed class Srv : IDisposable {
        HttpListener l = new HttpListener();
        internal string Base { get; private set; }
        internal Srv() {
            int p = 0;
            for (int i = 0; ; i++) {
                p = U.Port();
                l = new HttpListener();
                l.Prefixes.Add("http://127.0.0.1:" + p + "/");
                l.Prefixes.Add("http://localhost:" + p + "/");
                try { l.Start(); break; } catch (HttpListenerException) { if (i > 20) throw; }
            }
            Base = "http://127.0.0.1:" + p + "/";
            new Thread(Loop) { IsBackground = true }.Start();
        }
        void Loop() {
            while (l.IsListening) {
                HttpListenerContext c;
                try { c = l.GetContext(); } catch { return; }
                try { Answer(c); } catch { }
            }
        }
        void Answer(HttpListenerContext c) {
            string p = c.Request.Url.AbsolutePath.Trim('/');
            var rs = c.Response;
            int code = 200;
            if (p.StartsWith("s")) int.TryParse(p.Substring(1).Split('/')[0], out code);
            if (p.StartsWith("r")) { rs.StatusCode = 302; rs.RedirectLocation = Base.Replace("127.0.0.1", "localhost") + "x"; rs.Close(); return; }
            rs.StatusCode = code;
            byte[] b = Encoding.UTF8.GetBytes("<html><head><title>Page " + p + "</title></head><body>" + p + "</body></html>");
            rs.ContentType = "text/html; charset=utf-8";
            rs.ContentLength64 = b.Length;
            if (c.Request.HttpMethod != "HEAD") rs.OutputStream.Write(b, 0, b.Length);
            rs.Close();
        }
        public void Dispose() { try { l.Stop(); l.Close(); } catch { } }
    }
}
