/*
 * Hosts an external browser window driven over COM and, next to it, shows and edits one favourite
 * item: its name, its URL, a row of links with the check result for each level of the URL, and a
 * suggested replacement link. Set loads an item and calls ocUrlSet to draw its stored status, and
 * Nav starts or reuses the browser and navigates it. The browser's events then fill the shared
 * fields BfUr, BfSt and BfOSt in order: BeforeNavigate2 and NavigateError first, then
 * DocumentComplete, which builds the result, can store it on the item and raises StatChnged. Close
 * sets quit before closing, so ie_OnQuit skips its own cleanup.
 */
using SHDocVw;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Web;
using System.Windows.Forms;

namespace OC {
    public partial class BrwserControler : UserControl {
        public event EventHandler<OCEvntArgs> Renamed;
        public event EventHandler<OCEvntArgs> StatChnged;
        public event EventHandler<OCEvntArgs> URLChnged;

        /// <summary>
        /// Null while no browser window exists. ie_OnQuit and ieClose set it back to null, and Nav
        /// creates a new instance on its next call.
        /// </summary>
        private InternetExplorer ie;
        private LinkLabelLinkClickedEventHandler LHndlr;
        /// <summary>
        /// These delegates are kept in fields so that stop can detach the same ProgressChange
        /// instance and attach it again.
        /// </summary>
        private DWebBrowserEvents2_DocumentCompleteEventHandler dcd;
        private DWebBrowserEvents2_OnQuitEventHandler oqd;
        private DWebBrowserEvents2_NewWindow3EventHandler nwd;
        private DWebBrowserEvents2_BeforeNavigate2EventHandler bnd;
        private DWebBrowserEvents2_ProgressChangeEventHandler pcd;
        private DWebBrowserEvents2_NavigateErrorEventHandler erd;
        /// <summary>
        /// Saved window bounds. They are applied when a browser is created and read back from the
        /// window after each DocumentComplete, so a window the user moved reopens in the same
        /// place.
        /// </summary>
        private Rectangle ib;
        /// <summary>
        /// URL passed to the last Nav call. Event handlers compare incoming URLs with it to tell
        /// the requested page from redirects and frames.
        /// </summary>
        private string BfUr;
        /// <summary>
        /// Non-null only between a top-level NavigateError for BfUr and the next DocumentComplete
        /// or BeforeNavigate2.
        /// </summary>
        private object BfSt;
        /// <summary>
        /// Result of the latest navigation, built by either NavigateError or DocumentComplete.
        /// urMbx_MClick can reuse it.
        /// </summary>
        private ocUrl BfOSt;

        private ocItem Item { get; set; }
        private ocNode Node { get; set; }

        internal Rectangle ieBounds {
            get { return ib; }
            // The value is stored even when no browser exists, and iemake applies it once the
            // browser is created.
            set {
                ib = value;

                if (ie == null) {
                    return;
                }

                ie.Top = ib.Top;
                ie.Left = ib.Left;
                ie.Width = ib.Width;
                ie.Height = ib.Height;
            }
        }

        internal string ieName {
            // Returns null when there is no browser, the window is hidden or the page is
            // about:blank. Otherwise it returns the title of the loaded document.
            get {
                string s = null;
                if (ie != null && ie.Visible && ie.LocationURL != "about:blank") {
                    s = ((mshtml.IHTMLDocument2)ie.Document).title;
                }

                return s;
            }
        }

        internal string ieUrl {
            // Same conditions as ieName, but returns the browser's current location.
            get {
                string u = null;
                if (ie != null && ie.Visible && ie.LocationURL != "about:blank") {
                    u = ie.LocationURL;
                }

                return u;
            }
        }

        /// <summary>
        /// URL box text captured in Set just before a new item's URL is loaded. ie_BeforeNavigate2
        /// and ie_DocumentComplete use it to ignore or block navigation tied to that earlier
        /// address.
        /// </summary>
        private string mur = "";

        /// <summary>
        /// Set by Close so that ie_OnQuit does not repeat the release that ieClose performs itself.
        /// </summary>
        private bool quit { get; set; }

        public BrwserControler() {
            InitializeComponent();

            // Held in a field so that ocUrlSet can detach this exact delegate from the link labels
            // it disposes.
            LHndlr = Lnk_Click;

            ggbgmake();
        }

        /// <summary>
        /// Each search button is enabled only when Icn.GetIUrl returns an icon for its site. If it
        /// fails, the button stays disabled with no image.
        /// </summary>
        private void ggbgmake() {
            string u;
            Image i;

            if (Icn.GetIUrl(new Uri("http://www.google.co.jp"), out u, out i)) {
                ggBtn.Image = i;
                ggBtn.Enabled = true;
            } else {
                ggBtn.Image = null;
                ggBtn.Enabled = false;
            }

            if (Icn.GetIUrl(new Uri("http://www.bing.com"), out u, out i)) {
                bgBtn.Image = i;
                bgBtn.Enabled = true;
            } else {
                bgBtn.Image = null;
                bgBtn.Enabled = false;
            }
        }

        internal void Reset() {
            // Nothing is cleared while no item is loaded. After a reset the control is disabled
            // until Set enables it again.
            if (Item == null) {
                return;
            }
            Item = null;
            FnMbx.Clear();
            ocUrlSet(null);
            urMbx.DefSet("about:blank", false);

            // With a browser open, Nav sends it to about:blank, which is now the URL box text.
            // Because Enabled is still unchanged at this point, Nav's disabled branch does not run
            // here.
            if (ie != null) {
                Nav();
            }
            this.Enabled = false;
        }

        internal void Set(ocItem oi) {
            // Selecting the item already shown does nothing, so unsaved edits in the boxes are
            // kept.
            if (Item != null) {
                if (Item.Equals(oi)) {
                    return;
                }
            }

            Reset();
            // Enabled follows network availability, and Nav checks it before every navigation.
            this.Enabled = System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable();

            mur = urMbx.Text;
            Item = oi;
            FnMbx.DefSet(oi.Text, false);
            urMbx.DefSet(oi.Fav.Url.ToString(), oi.Fav.ReadOnly);

            ocUrlSet(oi.Status);
        }

        internal void Nav(ocItem o) {
            Set(o);
            Nav();
        }

        private void ocUrlSet(ocUrl o) {
            // The loop runs backwards because disposing a control removes it from ubord.Controls
            // and shifts the later indexes. The exact type test removes only the dynamic
            // LinkLabels, so the Label label2 stays in place.
            for (int i = ubord.Controls.Count - 1; 0 <= i; i--) {
                if (ubord.Controls[i].GetType() == typeof(LinkLabel)) {
                    ((LinkLabel)ubord.Controls[i]).LinkClicked -= LHndlr;
                    ubord.Controls[i].Dispose();
                }
            }
            RLnk.Text = "";
            RLnk.Tag = null;
            slbl.Text = "";
            RCntnr.Hide();

            if (o == null) {
                return;
            }

            // Adds one link per URL level in UrFlrs, coloured by its status. Red means an error,
            // orange a warning, green a redirect, gray unknown or skipped, and blue success. A
            // status not listed keeps the default link colour.
            foreach (ocuf uf in o.UrFlrs) {
                LinkLabel k = new LinkLabel();
                k.AutoSize = true;
                k.Text = uf.title;
                k.Tag = uf.ur.AbsoluteUri;
                k.Margin = new Padding(0);
                k.AutoEllipsis = true;

                switch (uf.stat) {
                case oStat.e_page:
                    k.LinkColor = Color.Red;
                    tips.SetToolTip(k, "ページアクセスできません");
                    break;
                case oStat.e_cnct:
                    k.LinkColor = Color.Red;
                    tips.SetToolTip(k, "接続できません");
                    break;
                case oStat.e_dns:
                    k.LinkColor = Color.Red;
                    tips.SetToolTip(k, "ドメインがありません");
                    break;

                case oStat.w_rmt:
                    k.LinkColor = Color.DarkOrange;
                    tips.SetToolTip(k, "受信時に警告がありました");
                    break;
                case oStat.w_ssl:
                    k.LinkColor = Color.DarkOrange;
                    tips.SetToolTip(k, "SLL認証で警告です");
                    break;
                case oStat.w_svr:
                    k.LinkColor = Color.DarkOrange;
                    tips.SetToolTip(k, "サーバー処理で警告です");
                    break;
                case oStat.w_redrct:
                    k.LinkColor = Color.MediumSeaGreen;
                    tips.SetToolTip(k, "リダイレクトされます");
                    break;

                case oStat.e_unkw:
                    k.LinkColor = Color.Gray;
                    tips.SetToolTip(k, "不明なエラーです");
                    break;

                case oStat.w_skip:
                    k.LinkColor = Color.Gray;
                    tips.SetToolTip(k, "未対応につきスキップしました。");
                    break;
                case oStat.w_thrw:
                    k.LinkColor = Color.Gray;
                    tips.SetToolTip(k, "対象外のためスキップしました。");
                    break;

                case oStat.suc:
                    k.LinkColor = Color.RoyalBlue;
                    tips.SetToolTip(k, "いけます");
                    break;
                }

                k.LinkClicked += LHndlr;
                ubord.Controls.Add(k);
            }

            slbl.Text = o.Msg.Replace("\r\n", " + ");
            // For a successful overall status, the suggestion row stays hidden.
            if (o.ocStat == oStat.suc) {
                return;
            }

            if (o.RUrl != null) {
                RLnk.Text = o.RUrl.AbsoluteUri;
                RLnk.Tag = o.RUrl.AbsoluteUri;
            } else {
                // When no redirect target is known, the suggestion is the last successful entry in
                // UrFlrs that is not the base URL itself.
                for (int i = o.UrFlrs.Count - 1; 0 <= i; i--) {
                    ocuf uf = o.UrFlrs[i];
                    if (uf.stat == oStat.suc && !o.BUrl.Equals(uf.ur)) {
                        RLnk.Text = uf.XmlUrl;
                        RLnk.Tag = uf.XmlUrl;
                        break;
                    }
                }
            }

            // With no candidate found, the three warning states suggest retrying the base URL.
            // Every other state suggests a Google search on the item's text.
            if (string.IsNullOrEmpty(RLnk.Text)) {
                switch (o.ocStat) {
                case oStat.w_ssl:
                case oStat.w_rmt:
                case oStat.w_svr:
                    RLnk.Text = "もう一度アクセスしてみてください。";
                    RLnk.Tag = o.BUrl.AbsoluteUri;
                    break;
                default:
                    RLnk.Text = "見つかりません。検索します。";
                    RLnk.Tag = "http://www.google.co.jp/search?q=" + HttpUtility.UrlEncode(Item.Text);
                    break;
                }
            }

            RCntnr.Show();
        }

        internal void SetNode(ocNode on) {
            if (Node != null) {
                if (Node.Equals(on)) {
                    return;
                }
            }

            // Unlike Set, this does not enable the control again.
            Reset();

            Node = on;
        }

        private void BfClr(string ur) {
            BfUr = ur;
            BfSt = null;
            BfOSt = null;

            // The status text is set only when the browser is not on about:blank.
            if (ie.LocationURL != "about:blank") {
                slbl.Text = "処理中...";
            }
        }

        private void Nav() {
            Nav(urMbx.Text);
        }

        private void Nav(string ur) {
            // Enabled is false here after a reset, when no network was found in Set, or after the
            // browser went offline in DocumentComplete. In each case the browser is closed and a
            // warning is shown instead of navigating.
            if (this.Enabled == false) {
                ieClose();
                msgbx.wshow("ネットワーク使用不可の為、ブラウザの表示・お気に入りの編集が出来ません。\r\n" +
                    "ネットワーク接続を確認してから処理してください。", "ネットワーク接続不可");
                return;
            }

            // Setting Visible throws if the COM object no longer works, for example after the user
            // closed the window. The reference is then dropped, and a new browser is created
            // below.
            try {
                if (ie != null) {
                    ie.Visible = true;
                }
            } catch {
                ie = null;
            }

            if (ie == null) {
                if (iemake() == false) {
                    return;
                }

                ie.Visible = true;
            }

            this.Cursor = Cursors.WaitCursor;
            try {
                // Any load still running is stopped and the tracking fields are reset before the
                // new request, so events from the old page no longer match BfUr.
                stop();
                BfClr(ur);
                object url = ur;
                // Missing.Value leaves the optional arguments of Navigate2 unset.
                object Flags = Missing.Value;
                object TargetFrameName = Missing.Value;
                object PostData = Missing.Value;
                object Headers = Missing.Value;

                ie.Navigate2(ref url, ref Flags, ref TargetFrameName, ref PostData, ref Headers);
            } catch (COMException i) {
                this.Cursor = Cursors.Default;
                if (i.InnerException != null) {
                    msgbx.eshow("ナビゲート開始に失敗しました。(特殊)", "ナビゲート開始に失敗", i.InnerException);
                } else { msgbx.eshow("ナビゲート開始に失敗しました。", "ナビゲート開始に失敗", i); }
            }
        }

        /// <summary>
        /// Creates the browser and attaches the six event handlers. It returns false after showing
        /// an error if the browser cannot be started. quit is cleared and the saved bounds are
        /// applied to the new window.
        /// </summary>
        private bool iemake() {
            try {
                ie = new InternetExplorer();
            } catch (Exception e) {
                ie = null;
                msgbx.eshow("ブラウザを起動できませんでした。", "ブラウザ起動に失敗", e);
                return false;
            }
            dcd = ie_DocumentComplete;
            oqd = ie_OnQuit;
            nwd = ie_NewWindow3;
            bnd = ie_BeforeNavigate2;
            pcd = ie_ProgressChange;
            erd = ie_NavigateError;
            ie.DocumentComplete += dcd;
            ie.OnQuit += oqd;
            ie.NewWindow3 += nwd;
            ie.BeforeNavigate2 += bnd;
            ie.ProgressChange += pcd;
            ie.NavigateError += erd;
            quit = false;
            ieBounds = ib;
            return true;
        }

        private bool stop() {
            // Returns false when there is nothing to stop: no browser, a hidden window, or a
            // browser that is not busy.
            if (ie == null || ie.Visible == false || ie.Busy == false) {
                return false;
            }

            // The progress handler is detached while Stop runs and attached again afterwards, so
            // ie_ProgressChange is not called during the stop.
            ie.ProgressChange -= pcd;

            ie.Stop();

            ie.ProgressChange += pcd;

            return true;
        }

        private void ie_BeforeNavigate2(object pDisp, ref object URL, ref object Flags
                , ref object TargetFrameName, ref object PostData, ref object Headers, ref bool Cancel) {
            BfSt = null;

            // A navigation is cancelled only when it is not to the URL last requested by Nav and
            // that requested URL equals mur. The cancelled URL is reported in the status bar.
            Cancel = !BfUr.Equals(URL) && BfUr.Equals(mur);

            if (Cancel) {
                string ur = (string)URL;
                this.Invoke(new Action(() => {
                    this.Cursor = Cursors.Default;
                    slbl.Text = "転送を阻止しました。(" + ur + ")";
                }));
            }
        }

        private void ie_NavigateError(object pDisp, ref object URL, ref object Frame, ref object StatusCode, ref bool Cancel) {
            // Errors inside frames are ignored, so only top-level failures are handled.
            if (Frame != null) {
                return;
            }

            object s = StatusCode;
            string u = (string)URL;

            // Browser events are handled on the control's thread through Invoke, which is also why
            // BfUr is compared there. Only an error for the URL Nav requested is recorded.
            this.Invoke(new Action(() => {
                if (!BfUr.Equals(u)) {
                    return;
                }

                BfSt = s;

                BfOSt = new ocUrl(u, s, true);

                slbl.Text = "エラー：" + u + "(" + BfOSt.Msg + ")";
            }));
        }

        private void ie_ProgressChange(int Progress, int ProgressMax) {
            this.Invoke(new Action(() => {
                this.Cursor = Progress > 0 ? Cursors.WaitCursor : Cursors.Default;
            }));
        }

        private void ie_DocumentComplete(object pDisp, ref object URL) {
            string ur = (string)URL;

            this.Invoke(new Action(() => {
                this.Cursor = Cursors.Default;

                ib = new Rectangle(ie.Left, ie.Top, ie.Width, ie.Height);

                if (ur == null) {
                    return;
                }

                if (ur.Equals(mur)) {
                    return;
                }
                if (ur.StartsWith("javascript")) {
                    return;
                }
                if (ur.Contains("about:blank")) {
                    return;
                }
                if (ur.StartsWith("res://")) {
                    return;
                }

                if (ur.IndexOf('?') > 0) {
                    if (ur.Substring(0, ur.IndexOf('?')) == Item.Fav.Url.AbsoluteUri) {
                        return;
                    }
                }

                // An offline browser disables the control and closes the window. The next Nav then
                // shows the network warning.
                if (ie.Offline) {
                    this.Enabled = false;
                    ie.Quit();
                    return;
                }
                this.Enabled = true;

                mshtml.IHTMLDocument2 dc = (mshtml.IHTMLDocument2)((InternetExplorer)pDisp).Document;
                // With no recorded error, the browser's built-in 404 page counts as a page error
                // and any other page counts as a success. A recorded error keeps the BfOSt built
                // by ie_NavigateError.
                if (BfSt == null) {
                    if (dc.url.StartsWith("res://ieframe.dll/http_404.htm")) {
                        BfOSt = new ocUrl(ur, oStat.e_page, "HTTP 404 未検出");
                    } else {
                        BfOSt = new ocUrl(ur, "読み込みました。");
                    }
                } else {
                    BfSt = null;
                }

                urMbx.Text = ur;
                FnMbx.Text = dc.title;

                // The full level-by-level view is redrawn only when the page is the item's stored
                // URL. Any other page shows only its message.
                if (urMbx.DefText.Equals(BfOSt.BUrl.OriginalString)) {
                    ocUrlSet(BfOSt);
                } else {
                    slbl.Text = BfOSt.Msg;
                }

                // The item's status is replaced, and StatChnged raised, only when the result is
                // for the favourite URL and its status kind differs from the stored one.
                if (Item.Fav.Url.Equals(BfOSt.BUrl)) {
                    if (Item.Status == null || !Item.Status.ocStat.Equals(BfOSt.ocStat)) {
                        Item.Status = BfOSt;
                        Item.imgset();
                        if (StatChnged != null) {
                            StatChnged(this, new OCEvntArgs(Item));
                        }
                    }
                }
            }));
        }

        private void ie_NewWindow3(ref object ppDisp, ref bool Cancel, uint dwFlags, string bstrUrlContext, string bstrUrl) {
            // The new window is always cancelled, and its URL is opened in the existing window
            // instead. Failures there are ignored.
            Cancel = true;

            try {
                object url = bstrUrl;
                object Flags = Missing.Value;
                object TargetFrameName = Missing.Value;
                object PostData = Missing.Value;
                object Headers = Missing.Value;

                ie.Navigate2(ref url, ref Flags, ref TargetFrameName, ref PostData, ref Headers);
            } catch {
            }
        }

        /// <summary>
        /// Runs when the browser window closes. The COM object is released and ie is set to null,
        /// so the next Nav creates a new browser.
        /// </summary>
        private void ie_OnQuit() {
            if (quit) {
                return;
            }

            this.Invoke(new Action(() => {
                this.Cursor = Cursors.Default;
                slbl.Text = "";
            }));

            try {
                if (ie != null) {
                    Marshal.ReleaseComObject(ie);
                }
            } catch {
            } finally {
                ie = null;
            }
        }

        internal void ieClose() {
            if (ie == null) {
                return;
            }

            // Quit and release errors are ignored, and ie always ends as null. If the Quit call
            // raised ie_OnQuit, that handler may already have set ie to null.
            try {
                ie.Quit();
            } catch {
            } finally {
                if (ie != null) {
                    try {
                        Marshal.ReleaseComObject(ie);
                    } catch {
                    } finally {
                        ie = null;
                    }
                }
            }
        }

        private void Lnk_Click(object s, LinkLabelLinkClickedEventArgs e) {
            // The link's Tag holds the target URL, which is copied into the URL box first so that
            // Nav navigates to it.
            urMbx.Text = (string)((LinkLabel)s).Tag;
            Nav();
        }

        private void FnMbx_Enterd(object s, EventArgs e) {
            urMbx.Focus();
        }

        private void urMbx_Enterd(object s, EventArgs e) {
            Nav();
        }

        private void F5Btn_Click(object s, EventArgs e) {
            Nav();
        }

        private void CBtn_Click(object s, EventArgs e) {
            if (stop()) {
                slbl.Text = "やめました。";
            }
        }

        internal virtual void urMbx_MClick(object s, EventArgs e) {
            // Saves the URL box text as the item's URL, and new Uri throws if that text is not an
            // absolute URI. If the last result already belongs to this URL, it becomes the item's
            // status without a new load. Otherwise URLChnged is raised and the URL is loaded so
            // DocumentComplete can check it.
            Item.Ud(new Uri(urMbx.Text));

            urMbx.Reset();

            if (BfOSt != null && BfOSt.BUrl.Equals(Item.Fav.Url)) {
                Item.Status = BfOSt;
                Item.imgset();
                ocUrlSet(BfOSt);
                if (StatChnged != null) {
                    StatChnged(this, new OCEvntArgs(Item));
                }
            } else {
                if (URLChnged != null) {
                    URLChnged(this, new OCEvntArgs(Item));
                }
                Nav();
            }
        }

        internal virtual void FnMbx_MClick(object s, EventArgs e) {
            // Nothing happens if the name fails IO.FNChk or already exists in Node. Renamed is
            // raised before Item.Rn is called.
            if (!IO.FNChk(FnMbx.Text)) {
                return;
            }

            if (Node.Contain(FnMbx.Text)) {
                msgbx.wshow("すでに同じ名前がフォルダ内に存在します", "名前変更出来ません。");
                return;
            }
            if (Renamed != null) {
                Renamed(this, new OCEvntArgs(Item, FnMbx.Text));
            }
            Item.Rn(FnMbx.Text);

            FnMbx.Reset();
        }

        private void ggBtn_Click(object sender, EventArgs e) {
            // The item's text is URL-encoded as the query, the same search used as a suggestion in
            // ocUrlSet.
            Nav("http://www.google.co.jp/search?q=" + HttpUtility.UrlEncode(Item.Text));
        }

        private void bgBtn_Click(object sender, EventArgs e) {
            Nav("http://www.bing.com/search?q=" + HttpUtility.UrlEncode(Item.Text));
        }

        public void Close() {
            if (ie == null) {
                return;
            }

            // quit is set before ieClose so that ie_OnQuit returns at once when Quit raises it.
            quit = true;

            ieClose();
        }
    }
}
