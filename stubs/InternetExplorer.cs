// Stand-in for Internet Explorer driven through COM (SHDocVw.InternetExplorer, its DWebBrowserEvents2
// delegates and mshtml.IHTMLDocument2): there is no Internet Explorer on these machines. It shows no
// window; Navigate2 fetches the page over HTTP on another thread and raises the events IE raises
// (BeforeNavigate2, NavigateError with the HTTP status or the INET_E code, ProgressChange,
// DocumentComplete with the URL reached after redirects, OnQuit). Document gives the page's title and url;
// a failed page without a title gets the title of IE's error page.
using System;
using System.IO;
using System.Net;
using System.Threading;

namespace SHDocVw {
    public delegate void DWebBrowserEvents2_BeforeNavigate2EventHandler(object pDisp, ref object URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers, ref bool Cancel);
    public delegate void DWebBrowserEvents2_NavigateErrorEventHandler(object pDisp, ref object URL, ref object Frame, ref object StatusCode, ref bool Cancel);
    public delegate void DWebBrowserEvents2_DocumentCompleteEventHandler(object pDisp, ref object URL);
    public delegate void DWebBrowserEvents2_ProgressChangeEventHandler(int Progress, int ProgressMax);
    public delegate void DWebBrowserEvents2_NewWindow3EventHandler(ref object ppDisp, ref bool Cancel, uint dwFlags, string bstrUrlContext, string bstrUrl);
    public delegate void DWebBrowserEvents2_OnQuitEventHandler();

    public class InternetExplorer {
        int nv;     //何回目のナビゲートか(Stopで進める)

        public event DWebBrowserEvents2_BeforeNavigate2EventHandler BeforeNavigate2;
        public event DWebBrowserEvents2_NavigateErrorEventHandler NavigateError;
        public event DWebBrowserEvents2_DocumentCompleteEventHandler DocumentComplete;
        public event DWebBrowserEvents2_ProgressChangeEventHandler ProgressChange;
        /// <summary>
        /// This stub never raises NewWindow3, unlike Internet Explorer, which raises it before
        /// opening a new window.
        /// </summary>
        public event DWebBrowserEvents2_NewWindow3EventHandler NewWindow3;
        public event DWebBrowserEvents2_OnQuitEventHandler OnQuit;

        /// <summary>
        /// In this stub these values are only stored: no window is shown, moved or sized, and
        /// Offline does not stop Nav from fetching over the network, as it would in Internet
        /// Explorer.
        /// </summary>
        public int Top { get; set; }
        public int Left { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public bool Visible { get; set; }
        public bool Offline { get; set; }
        public bool Busy { get; private set; }
        public string LocationURL { get; private set; } = "about:blank";
        public object Document { get; private set; } = new Doc("", "about:blank");

        /// <summary>
        /// In this stub, Flags, TargetFrameName, PostData and Headers are ignored and a plain
        /// request is sent on a background thread, where Internet Explorer would post the data and
        /// send the given headers.
        /// </summary>
        public void Navigate2(ref object URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers) {
            string u = (string)URL;
            int n = Interlocked.Increment(ref nv);
            Busy = true;
            new Thread(() => { try { Nav(u, n); } catch { } }) { IsBackground = true }.Start();   //COMと同じく、ハンドラの例外はIEに返るだけ
        }

        void Nav(string u, int n) {
            object url = u, f = null, t = null, p = null, h = null;
            bool cancel = false;
            if (BeforeNavigate2 != null) BeforeNavigate2(this, ref url, ref f, ref t, ref p, ref h, ref cancel);
            if (cancel) { Busy = false; return; }
            if (ProgressChange != null) ProgressChange(1, 100);
            string title = "";
            object st = null;
            if (u != "about:blank") {
                try {
                    var rq = (HttpWebRequest)WebRequest.Create(u);
                    rq.Timeout = 10000;
                    using (var rs = (HttpWebResponse)rq.GetResponse()) {
                        title = Title(rs);
                        if (!rs.ResponseUri.Equals(rq.RequestUri)) url = rs.ResponseUri.AbsoluteUri;   //転送先のURL
                    }
                } catch (WebException we) {
                    var rs = we.Response as HttpWebResponse;
                    if (rs != null) { st = (int)rs.StatusCode; title = Title(rs); }
                    else st = we.Status == WebExceptionStatus.NameResolutionFailure ? unchecked((int)0x800C0005) : unchecked((int)0x800C0004);
                } catch (Exception) {
                    st = unchecked((int)0x800C0002);
                }
                if (st != null && title == "") title = "このページは表示できません";   //IEのエラーページ
            }
            if (n != nv) return;    //中止された
            if (st != null && NavigateError != null) {
                object fr = null;
                NavigateError(this, ref url, ref fr, ref st, ref cancel);
            }
            LocationURL = (string)url;
            Document = new Doc(title, (string)url);
            Busy = false;
            if (ProgressChange != null) ProgressChange(-1, 100);
            if (DocumentComplete != null) DocumentComplete(this, ref url);
        }

        static string Title(HttpWebResponse rs) {
            using (var s = rs.GetResponseStream())
                return new AngleSharp.Html.Parser.HtmlParser().ParseDocument(s).Title ?? "";
        }

        public void Stop() {
            Interlocked.Increment(ref nv);
            Busy = false;
        }

        public void Quit() {
            Stop();
            Visible = false;
            if (OnQuit != null) OnQuit();
        }

        class Doc : mshtml.IHTMLDocument2 {
            public Doc(string t, string u) { title = t; url = u; }
            public string title { get; private set; }
            public string url { get; private set; }
        }
    }
}

namespace mshtml {
    public interface IHTMLDocument2 {
        string title { get; }
        string url { get; }
    }
}
