/*
 * Checks whether a URL can be reached and records the result as an oStat status, a numeric code in
 * sd and a message, with Xml-prefixed string properties that let XmlSerializer round-trip the Uri
 * values. The constructors are the entry points. The network ones probe the URL with an HTTP HEAD
 * or GET, an FTP request or a file existence test, and map the outcome through the CnvoSt
 * overloads. On success suc() adds the URL to UrFlrs unless the answer came from another host. On
 * failure etx() walks up through shorter URLs, probing each with chkSt and inserting one ocuf
 * entry per level at the front of UrFlrs. Every helper reads and writes the shared fields buri,
 * ruri, ost, sd and msg, so each constructor sets buri before calling any of them.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;

namespace OC {
    public class ocUrl {
        /// <summary>
        /// Raw message text; Madd appends lines separated by CRLF, and Msg adds the code prefix
        /// only when read.
        /// </summary>
        private string msg;
        /// <summary>
        /// Numeric status: an HTTP or FTP status code, a WebExceptionStatus cast to int, or a local
        /// code (-9 offline, -8 unsupported scheme, -4 unexpected exception). Zero means none was
        /// set.
        /// </summary>
        private int sd;
        /// <summary>
        /// Timeout in milliseconds for this instance's own HTTP and FTP requests; the parent probes
        /// in chkHtmr and chkFtpr use their own fixed values instead.
        /// </summary>
        private int tout = 5000;
        private oStat ost;
        /// <summary>
        /// URI the answer came from or redirected to; SetRuri sets it only for a different host,
        /// while setHtm sets it for any Location target that differs from buri.
        /// </summary>
        private Uri ruri;
        private Uri buri;
        [XmlIgnore]
        public Uri RUrl {
            get { return ruri; }
            set { ruri = value; }
        }
        /// <summary>
        /// Reading gives OriginalString; writing null or empty leaves RUrl unchanged rather than
        /// clearing it.
        /// </summary>
        public string XmlRUrl {
            get { return (RUrl == null) ? null : RUrl.OriginalString; }
            set { if (!string.IsNullOrEmpty(value)) RUrl = new Uri(value); }
        }
        public string Msg {
            // Example: sd 404 with msg "(Not Found)" reads as "[ 404 ] (Not Found)"; with sd 0
            // only msg is returned.
            get { return ((sd == 0) ? "" : "[ " + sd.ToString() + " ] ") + msg; }
        }
        public string XmlMsg {
            // Msg is get-only, so this settable form carries the unprefixed text through
            // serialization.
            get { return msg; }
            set { msg = value; }
        }
        public int StCode {
            get { return sd; }
            set { sd = value; }
        }
        public oStat ocStat {
            get { return ost; }
            set { ost = value; }
        }
        /// <summary>
        /// Entries are always inserted at index 0, so after etx the list runs from the highest
        /// level reached down to the original URL.
        /// </summary>
        public List<ocuf> UrFlrs { get; set; }
        public int TimeOut {
            get { return tout; }
            set { tout = value; }
        }
        [XmlIgnore]
        public Uri BUrl {
            get { return buri; }
            set { buri = value; }
        }
        public string XmlBUrl {
            get { return (BUrl == null) ? null : BUrl.OriginalString; }
            set { if (!string.IsNullOrEmpty(value)) BUrl = new Uri(value); }
        }
        /// <summary>
        /// Creates the list that every other constructor relies on through this(); XmlSerializer
        /// also needs a public parameterless constructor.
        /// </summary>
        public ocUrl() {
            UrFlrs = new List<ocuf>();
        }
        /// <summary>
        /// Records a URL already known to be reachable without any request; suc() just adds the
        /// entry, because ruri is still null and Rdrct returns false for null.
        /// </summary>
        public ocUrl(string ur, string m):this() {
            this.buri = new Uri(ur);
            ost = oStat.suc;
            msg = m;
            suc();
        }
        /// <summary>
        /// Builds a result from a status code obtained elsewhere; only a boxed int or long is
        /// mapped.
        /// </summary>
        public ocUrl(string ur, object st, bool err):this() {
            buri = new Uri(ur);
            try {
                if (st.GetType() == typeof(int) || st.GetType() == typeof(long)) {
                    HStatCode s = (HStatCode)Convert.ToInt64(st);
                    ost = CnvoSt(s);
                    int sdi;
                    // An enum value with no named member formats as its bare number, so TryParse
                    // succeeds only for unknown codes, which CnvoSt has already mapped to e_unkw.
                    // Such a code goes to ThrowExceptionForHR as an HRESULT, so the catch takes
                    // the system's message for it; a non-negative value throws nothing and leaves
                    // msg unset. Named codes use the member name as the message.
                    if (int.TryParse(s.ToString(), out sdi)) Marshal.ThrowExceptionForHR(sdi);
                    else msg = s.ToString();
                }
                else {
                    // Any other runtime type, including a boxed enum, counts as an unknown code.
                    ost = oStat.e_unkw;
                    msg = "エラーコードの取得に失敗しました。";
                }
            }
            catch (Exception x) {
                // Also reached when st is null, since GetType throws; ost then keeps whatever
                // value it already had.
                msg = x.Message;
            }
            etx();
        }
        /// <summary>
        /// Takes status and message from the caller and goes straight to the parent walk, so ur
        /// itself is never requested.
        /// </summary>
        public ocUrl(string ur, oStat st, string m):this() {
            buri = new Uri(ur);
            ost = st;
            msg = m;
            etx();
        }
        /// <summary>
        /// Marks a URL that was deliberately not checked; UrFlrs stays empty and sd stays 0.
        /// </summary>
        public ocUrl(Uri ur, oStat s):this() {
            buri = ur;
            ost = s;
            msg = "対象外の為、スキップしています。";
        }
        /// <summary>
        /// Checks ur with a GET and, on success, writes the favur value that hdocs extracts from
        /// the page into iur. iur is left untouched whenever the check fails.
        /// </summary>
        public ocUrl(Uri ur, ref string iur):this() {
            buri = ur;
            // Local file URIs bypass the network test; anything else fails fast with -9 when no
            // network is available, before any request or list entry.
            if (!(ur.IsFile && ur.IsLoopback) && !NetworkInterface.GetIsNetworkAvailable()) {
                ost = oStat.offline;
                sd = -9;
                msg = "ネットワークは現在利用出来ません。後でやり直してください。";
                return;
            }
            // File checks return without suc or etx, so UrFlrs stays empty for file URIs whatever
            // the outcome.
            if (ur.IsFile && ur.IsLoopback) {
                chkFile(ur);
                return;
            }

            chkF(ref iur);

            if (ost == oStat.suc) {
                suc();
            }
            else {
                // A DNS failure on a host containing characters outside the plain ASCII URI set
                // becomes a skip and returns before the parent walk; every parent would share that
                // same host.
                if (ost == oStat.e_dns && (!ChkUTF(buri.DnsSafeHost))) {
                    ost = oStat.w_skip;
                    msg = "日本語ドメインのチェックに失敗しました。";
                    return;
                }
                etx();
            }
        }
        /// <summary>
        /// Dispatches on the concrete request type WebRequest.Create returns for the scheme.
        /// Schemes that yield neither an HTTP nor an FTP request, such as a file URI on a remote
        /// share, are skipped with -8.
        /// </summary>
        private void chkF(ref string iur) {
            try {
                WebRequest wr = WebRequest.Create(buri);
                if (wr.GetType() == typeof(HttpWebRequest)) chkHtmF((HttpWebRequest)wr, ref iur);
                else if (wr.GetType() == typeof(FtpWebRequest)) chkFtp((FtpWebRequest)wr);
                else {
                    ost = oStat.w_skip;
                    sd = -8;
                    msg = "URL:" + buri.Scheme + " は、おきにクリーンで処理できません。";
                }
            }
            catch(Exception x) {
                // Create throws for a scheme with no registered handler, which is reported here as
                // e_unkw with -4.
                ost = oStat.e_unkw;
                sd = -4;
                Madd("初期化に失敗しました。\r\n" + x.ToString());
            }
        }
        /// <summary>
        /// GET variant used when the page body is needed for iur; it follows at most two automatic
        /// redirects, and ResponseUri then shows where the chain ended.
        /// </summary>
        private void chkHtmF(HttpWebRequest rq, ref string iur) {
            rq.Credentials = CredentialCache.DefaultCredentials;
            rq.Method = "GET";
            rq.MaximumAutomaticRedirections = 2;
            rq.Timeout = tout;
            try {
                using (HttpWebResponse rs = (HttpWebResponse)rq.GetResponse()) {
                    setHtm(rs);
                    // getiur runs inside the using block so the response stream is still open
                    // while it reads the body.
                    if (ost == oStat.suc) iur = getiur(rs);
                }
            }
            catch (WebException we) {
                Madd(we.Message);
                // Non-2xx answers arrive as a WebException that carries the response, so they are
                // classified by their real status code. Only failures with no HTTP response use
                // the WebExceptionStatus value for both sd and ost.
                if (we.Response != null && we.Response.GetType() == typeof(HttpWebResponse))
                    using (we.Response) setHtm((HttpWebResponse)we.Response);
                else {
                    sd = (int)we.Status;
                    ost = CnvoSt(we.Status);
                }
            }
            catch (Exception x) {
                ost = oStat.e_unkw;
                sd = -4;
                Madd(x.ToString());
            }
        }
        /// <summary>
        /// Decodes the start of the response up to three times, stopping once hdocs no longer
        /// reports Rsme. It tries the header charset first, then the encoding hdocs detected if
        /// that differs, and finally the full document from Icn.GetDoc. Every path, including an
        /// exception, returns hd.favur from the last write made.
        /// </summary>
        string getiur(HttpWebResponse r) {
            //サーバーからのエンコーディング取得
            string sre = getenc(r);
            using (hdocs hd = new hdocs()) {
                Encoding re;
                try {
                    // An unknown or malformed charset name throws, so shift-jis is the fallback; a
                    // missing charset has already become utf-8 in getenc.
                    re = Encoding.GetEncoding(sre);
                }
                catch {
                    re = Encoding.GetEncoding("shift-jis");
                }
                try {
                    //バイトストリームの取得
                    int rs;
                    // A single Read of up to 4096 bytes, so sb holds only the first chunk the
                    // stream delivered and rs gives its length.
                    byte[] sb = getbyte(r, out rs, 4096);
                    //レスポンスからのHTML文書取得
                    string ss = gethtm(sb, rs, re);
                    //取得したHTML文書のチェック
                    hd.write(buri, ss);
                    if (!hd.Rsme) return hd.favur;

                    //サーバー判定とヘッダーから取得したエンコーディングが異なる場合
                    if (!hd.Enco.Equals(re)) {
                        ss = gethtm(sb, rs, hd.Enco);
                        hd.write(buri, ss);
                        if (!hd.Rsme) return hd.favur;
                    }

                    //文書を改めて取得
                    ss = Icn.GetDoc(buri);

                    //文書が取得できない場合
                    if (string.IsNullOrEmpty(ss)) return hd.favur;

                    hd.write(buri, ss);
                    return hd.favur;
                }
                catch {
                    return hd.favur;
                }
            }
        }
        /// <summary>
        /// Takes the text after "charset=" up to the first space. Example: "text/html;
        /// charset=EUC-JP" gives "EUC-JP", and "text/html" with no charset gives "utf-8".
        /// </summary>
        private static string getenc(HttpWebResponse r) {
            int rsc = r.ContentType.IndexOf("charset=", StringComparison.CurrentCultureIgnoreCase);
            if (rsc < 0) return "utf-8";
            string s = r.ContentType.Substring(rsc + 8);
            rsc = s.IndexOf(" ", StringComparison.CurrentCultureIgnoreCase);
            return (rsc < 0) ? s : s.Substring(0, rsc);
        }
        /// <summary>
        /// Allocates sz bytes but fills only what one Read returns, reported through c; callers
        /// must use c, not sb.Length.
        /// </summary>
        private static byte[] getbyte(HttpWebResponse r, out int c, int sz) {
            byte[] sb = new byte[sz];
            using (Stream rsm = r.GetResponseStream()) c = rsm.Read(sb, 0, sz);
            return sb;
        }
        /// <summary>
        /// Decodes only the first bc bytes and trims the char buffer to the rc chars actually read.
        /// StreamReader also honours a byte order mark, which can take precedence over e.
        /// </summary>
        private static string gethtm(byte[] b, int bc, Encoding e) {
            using (MemoryStream ms = new MemoryStream(b, 0, bc, false)) {
                using (StreamReader sr = new StreamReader(ms, e)) {
                    char[] c = new char[bc];
                    int rc = sr.Read(c, 0, bc);
                    return new string(c, 0, rc);
                }
            }
        }
        /// <summary>
        /// Same flow as the ref constructor, but it probes with HEAD and never reads the body.
        /// </summary>
        public ocUrl(Uri ur):this() {
            buri = ur;
            if (!(ur.IsFile && ur.IsLoopback) && !NetworkInterface.GetIsNetworkAvailable()) {
                ost = oStat.offline;
                sd = -9;
                msg = "ネットワークは現在利用出来ません。後でやり直してください。";
                return;
            }
            if (ur.IsFile && ur.IsLoopback) {
                chkFile(ur);
                return;
            }
            chk();
            if (ost == oStat.suc) suc();
            else {
                if (ost == oStat.e_dns && (!ChkUTF(buri.DnsSafeHost))) {
                    ost = oStat.w_skip;
                    msg = "日本語ドメインのチェックに失敗しました。";
                }
                // Unlike the ref constructor, a w_skip result here still runs etx, so the skipped
                // URL and its parents are recorded with w_skip first.
                etx();
            }
        }
        private void chk() {
            try {
                WebRequest wr = WebRequest.Create(buri);
                if (wr.GetType() == typeof(HttpWebRequest)) chkHtm((HttpWebRequest)wr);
                else if (wr.GetType() == typeof(FtpWebRequest)) chkFtp((FtpWebRequest)wr);
                else {
                    ost = oStat.w_skip;
                    sd = -8;
                    msg = "URL:" + buri.Scheme + " は、おきにクリーンで処理できません。";
                }
            }
            catch (Exception x) {
                ost = oStat.e_unkw;
                sd = -4;
                Madd("初期化に失敗しました。\r\n" + x.ToString());
            }
        }
        /// <summary>
        /// No redirect limit is set here, so the HttpWebRequest default applies.
        /// </summary>
        private void chkHtm(HttpWebRequest rq) {
            rq.Credentials = CredentialCache.DefaultCredentials;
            rq.Method = "HEAD";
            rq.Timeout = tout;
            try {
                using (HttpWebResponse rs = (HttpWebResponse)rq.GetResponse()) {
                    setHtm(rs);
                }
            }
            catch (WebException we) {
                Madd(we.Message);
                if (we.Response != null && we.Response.GetType() == typeof(HttpWebResponse))
                    using (we.Response) setHtm((HttpWebResponse)we.Response);
                else {
                    sd = (int)we.Status;
                    ost = CnvoSt(we.Status);
                }
            }
            catch (Exception x) {
                ost = oStat.e_unkw;
                sd = -4;
                Madd(x.ToString());
            }
        }
        /// <summary>
        /// Classifies any HTTP response, whether it came from GetResponse or from a WebException.
        /// Only a status that CnvoSt maps to w_redrct goes on to the Location check.
        /// </summary>
        private void setHtm(HttpWebResponse rs) {
            // Keeps the final response URI only when it is on a different host from buri.
            SetRuri(rs.ResponseUri);
            sd = (int)rs.StatusCode;
            Madd("(" + rs.StatusDescription + ")");
            ost = CnvoSt(rs.StatusCode);
            if (ost == oStat.w_redrct) {
                string loc = rs.Headers[HttpResponseHeader.Location];
                // A redirect status with no Location header leaves nothing to follow, so it
                // becomes a remote warning.
                if (loc == null) {
                    ost = oStat.w_rmt;
                    return;
                }
                if (loc == "about:blank") {
                    ost = oStat.suc;
                    return;
                }
                Uri nur = new Uri(rs.ResponseUri, loc);
                // A target different from buri keeps w_redrct and stores the target in ruri, even
                // on the same host. A target equal to buri makes Rdrct return false, so the status
                // becomes suc.
                if (!buri.Equals(nur)) {
                    ruri = nur;
                    return;
                }
                if (!Rdrct(buri, nur)) {
                    ost = oStat.suc;
                    return;
                }
                ost = oStat.w_rmt;
            }
        }
        /// <summary>
        /// No Method is set, so FtpWebRequest uses its default download method and the reply status
        /// decides the result.
        /// </summary>
        private void chkFtp(FtpWebRequest rq) {
            rq.Timeout = tout;
            try {
                using (FtpWebResponse rs = (FtpWebResponse)rq.GetResponse()) {
                    setFtp(rs);
                }
            }
            catch (WebException we) {
                Madd(we.Message);
                if (we.Response != null && we.Response.GetType() == typeof(FtpWebResponse))
                    using (we.Response) setFtp((FtpWebResponse)we.Response);
                else {
                    sd = (int)we.Status;
                    ost = CnvoSt(we.Status);
                }
            }
            catch (Exception x) {
                ost = oStat.e_unkw;
                sd = -4;
                Madd(x.ToString());
            }
        }
        private void setFtp(FtpWebResponse rs) {
            SetRuri(rs.ResponseUri);
            sd = (int)rs.StatusCode;
            Madd(rs.StatusDescription);
            // Every FTP status not mapped to suc collapses to e_page. Example: 552 maps to w_svr
            // in CnvoSt but ends here as e_page.
            ost = (CnvoSt(rs.StatusCode) == oStat.suc) ? oStat.suc : oStat.e_page;
        }
        /// <summary>
        /// Tests LocalPath as a filesystem path; a missing file is reported like an HTTP 404 with
        /// e_page.
        /// </summary>
        private bool chkFile(Uri ur) {
            if (File.Exists(ur.LocalPath)) {
                ost = oStat.suc;
                return true;
            }
            sd = (int)HttpStatusCode.NotFound;
            ost = oStat.e_page;
            Madd("指定されたパスは存在しません。");
            return false;
        }
        /// <summary>
        /// Returns true only when every character of u is an ASCII letter, digit or one of the
        /// listed URI marks. Example: "example.com" gives true, while a host containing kana or
        /// kanji gives false.
        /// </summary>
        private static bool ChkUTF(string u) {
            Regex rx = new Regex(@"[^-_.!~*'()a-zA-Z0-9;/?:&=+$,%#]");
            return !rx.Match(u).Success;
        }
        /// <summary>
        /// Puts CRLF only between entries, so the message never starts with a blank line.
        /// </summary>
        private void Madd(string m) {
            //改行コード関係
            if (!string.IsNullOrEmpty(msg)) msg += "\r\n";
            msg += m;
        }
        private void SetRuri(string r) {
            if (!string.IsNullOrEmpty(r)) SetRuri(new Uri(r));
        }
        private void SetRuri(Uri r) {
            if (r != null && Rdrct(buri, r)) ruri = r;
        }
        /// <summary>
        /// DNS and proxy name failures become e_dns, connection-level faults e_cnct, and timeouts,
        /// receive, size and cache problems w_rmt. TrustFailure and SecureChannelFailure map to
        /// suc, so a certificate or TLS problem still counts as the host being present. Unlisted
        /// values give e_unkw.
        /// </summary>
        private static oStat CnvoSt(WebExceptionStatus stat) {
            switch (stat) {
                case WebExceptionStatus.Success: return oStat.suc;
                case WebExceptionStatus.NameResolutionFailure: return oStat.e_dns;
                case WebExceptionStatus.ConnectFailure: return oStat.e_cnct;
                case WebExceptionStatus.ReceiveFailure: return oStat.w_rmt;
                case WebExceptionStatus.SendFailure: return oStat.e_cnct;
                case WebExceptionStatus.PipelineFailure: return oStat.e_cnct;
                case WebExceptionStatus.RequestCanceled: return oStat.e_cnct;
                // In this class ProtocolError reaches this switch only when the exception carried
                // no HTTP or FTP response; responses are classified by their status codes instead.
                case WebExceptionStatus.ProtocolError: return oStat.w_svr;
                case WebExceptionStatus.ConnectionClosed: return oStat.e_cnct;
                case WebExceptionStatus.TrustFailure: return oStat.suc;
                case WebExceptionStatus.SecureChannelFailure: return oStat.suc;
                case WebExceptionStatus.ServerProtocolViolation: return oStat.e_cnct;
                case WebExceptionStatus.KeepAliveFailure: return oStat.e_cnct;
                case WebExceptionStatus.Pending: return oStat.e_cnct;
                case WebExceptionStatus.Timeout: return oStat.w_rmt;
                case WebExceptionStatus.ProxyNameResolutionFailure: return oStat.e_dns;
                case WebExceptionStatus.UnknownError: return oStat.e_unkw;
                case WebExceptionStatus.MessageLengthLimitExceeded: return oStat.w_rmt;
                case WebExceptionStatus.CacheEntryNotFound: return oStat.w_rmt;
                case WebExceptionStatus.RequestProhibitedByCachePolicy: return oStat.w_rmt;
                case WebExceptionStatus.RequestProhibitedByProxy: return oStat.w_rmt;
                default: return oStat.e_unkw;
            }
        }
        /// <summary>
        /// 2xx maps to suc except 204 (e_page). 300-304 and 307 map to w_redrct. 401, 405-409, 411,
        /// 500 and 501 map to suc, and 502-504 to w_svr. A code not listed, such as 308 or 429,
        /// gives e_unkw.
        /// </summary>
        private static oStat CnvoSt(HttpStatusCode stat) {
            switch (stat) {
                case HttpStatusCode.Continue: return oStat.suc;              //100
                case HttpStatusCode.SwitchingProtocols: return oStat.suc;    //101
                case HttpStatusCode.OK: return oStat.suc;                    //200
                case HttpStatusCode.Created: return oStat.suc;               //201
                case HttpStatusCode.Accepted: return oStat.suc;              //202
                case HttpStatusCode.NonAuthoritativeInformation: return oStat.suc;  //203
                case HttpStatusCode.NoContent: return oStat.e_page;             //204
                case HttpStatusCode.ResetContent: return oStat.suc;            //205
                case HttpStatusCode.PartialContent: return oStat.suc;           //206
                case HttpStatusCode.MultipleChoices: return oStat.w_redrct; //300
                case HttpStatusCode.MovedPermanently: return oStat.w_redrct;//301
                case HttpStatusCode.Found: return oStat.w_redrct;           //302
                case HttpStatusCode.SeeOther: return oStat.w_redrct;        //303
                case HttpStatusCode.NotModified: return oStat.w_redrct;     //304
                case HttpStatusCode.UseProxy: return oStat.suc;             //305
                case HttpStatusCode.Unused: return oStat.suc;               //306
                case HttpStatusCode.TemporaryRedirect: return oStat.w_redrct;   //307
                case HttpStatusCode.BadRequest: return oStat.e_page;        //400
                case HttpStatusCode.Unauthorized: return oStat.suc;      //401 ★
                case HttpStatusCode.PaymentRequired: return oStat.e_page;   //402
                case HttpStatusCode.Forbidden: return oStat.e_page;         //403
                case HttpStatusCode.NotFound: return oStat.e_page;          //404
                case HttpStatusCode.MethodNotAllowed: return oStat.suc;   //405 ★
                case HttpStatusCode.NotAcceptable: return oStat.suc;         //406 ★★
                case HttpStatusCode.ProxyAuthenticationRequired: return oStat.suc;  //407
                case HttpStatusCode.RequestTimeout: return oStat.suc;       //408 ★
                case HttpStatusCode.Conflict: return oStat.suc;    //409
                case HttpStatusCode.Gone: return oStat.e_page;              //410
                case HttpStatusCode.LengthRequired: return oStat.suc;     //411
                case HttpStatusCode.PreconditionFailed: return oStat.e_page;    //412
                case HttpStatusCode.RequestEntityTooLarge: return oStat.e_page; //413
                case HttpStatusCode.RequestUriTooLong: return oStat.e_page; //414
                case HttpStatusCode.UnsupportedMediaType: return oStat.e_page;  //415
                case HttpStatusCode.RequestedRangeNotSatisfiable: return oStat.e_page;  //416
                case HttpStatusCode.ExpectationFailed: return oStat.e_page; //417
                case HttpStatusCode.InternalServerError: return oStat.suc;  //500
                case HttpStatusCode.NotImplemented: return oStat.suc;       //501
                case HttpStatusCode.BadGateway: return oStat.w_svr;         //502
                case HttpStatusCode.ServiceUnavailable: return oStat.w_svr; //503
                case HttpStatusCode.GatewayTimeout: return oStat.w_svr; //504
                case HttpStatusCode.HttpVersionNotSupported: return oStat.e_page;   //505
                default: return oStat.e_unkw;
            }
        }
        /// <summary>
        /// Private, so it serves only the (string, object, bool) constructor. Each INET_E_ name
        /// shares its result with its _hex twin, so both forms of a code classify the same way.
        /// INET_E_INVALID_CERTIFICATE is the only case that yields w_ssl, and anything unlisted
        /// gives e_unkw.
        /// </summary>
        private static oStat CnvoSt(HStatCode stat) {
            switch (stat) {
                case HStatCode.HTTP_STATUS_BAD_REQUEST: return oStat.e_page;
                case HStatCode.HTTP_STATUS_DENIED: return oStat.suc;  //★
                case HStatCode.HTTP_STATUS_PAYMENT_REQ: return oStat.e_page;
                case HStatCode.HTTP_STATUS_FORBIDDEN: return oStat.e_page;
                case HStatCode.HTTP_STATUS_NOT_FOUND: return oStat.e_page;
                case HStatCode.HTTP_STATUS_BAD_METHOD: return oStat.suc;  //★★
                case HStatCode.HTTP_STATUS_NONE_ACCEPTABLE: return oStat.suc;
                case HStatCode.HTTP_STATUS_PROXY_AUTH_REQ: return oStat.suc;  //★★★
                case HStatCode.HTTP_STATUS_REQUEST_TIMEOUT: return oStat.suc;
                case HStatCode.HTTP_STATUS_CONFLICT: return oStat.suc;
                case HStatCode.HTTP_STATUS_GONE: return oStat.e_page;
                case HStatCode.HTTP_STATUS_LENGTH_REQUIRED: return oStat.suc;
                case HStatCode.HTTP_STATUS_PRECOND_FAILED: return oStat.e_page;
                case HStatCode.HTTP_STATUS_REQUEST_TOO_LARGE: return oStat.e_page;
                case HStatCode.HTTP_STATUS_URI_TOO_LONG: return oStat.e_page;
                case HStatCode.HTTP_STATUS_UNSUPPORTED_MEDIA: return oStat.e_page;
                case HStatCode.HTTP_STATUS_RETRY_WITH: return oStat.suc;
                case HStatCode.HTTP_STATUS_SERVER_ERROR: return oStat.suc;  //★
                case HStatCode.HTTP_STATUS_NOT_SUPPORTED: return oStat.suc;
                case HStatCode.HTTP_STATUS_BAD_GATEWAY: return oStat.w_svr;   //★
                case HStatCode.HTTP_STATUS_SERVICE_UNAVAIL: return oStat.w_svr;
                case HStatCode.HTTP_STATUS_GATEWAY_TIMEOUT: return oStat.w_svr;
                case HStatCode.HTTP_STATUS_VERSION_NOT_SUP: return oStat.e_page;

                case HStatCode.INET_E_INVALID_URL:
                case HStatCode.INET_E_INVALID_URL_hex:
                    return oStat.e_page;
                case HStatCode.INET_E_NO_SESSION:
                case HStatCode.INET_E_NO_SESSION_hex:
                    return oStat.e_cnct;
                case HStatCode.INET_E_CANNOT_CONNECT:
                case HStatCode.INET_E_CANNOT_CONNECT_hex:
                    return oStat.e_cnct;
                case HStatCode.INET_E_RESOURCE_NOT_FOUND://★
                case HStatCode.INET_E_RESOURCE_NOT_FOUND_hex:
                    return oStat.e_dns;
                case HStatCode.INET_E_OBJECT_NOT_FOUND:
                case HStatCode.INET_E_OBJECT_NOT_FOUND_hex:
                    return oStat.e_cnct;
                case HStatCode.INET_E_DATA_NOT_AVAILABLE:
                case HStatCode.INET_E_DATA_NOT_AVAILABLE_hex:  //★
                    return oStat.e_page;
                case HStatCode.INET_E_DOWNLOAD_FAILURE:
                case HStatCode.INET_E_DOWNLOAD_FAILURE_hex:
                    return oStat.e_page;
                case HStatCode.INET_E_AUTHENTICATION_REQUIRED:
                case HStatCode.INET_E_AUTHENTICATION_REQUIRED_hex:
                    return oStat.suc;
                case HStatCode.INET_E_NO_VALID_MEDIA:
                case HStatCode.INET_E_NO_VALID_MEDIA_hex:
                    return oStat.e_page;
                case HStatCode.INET_E_CONNECTION_TIMEOUT://★
                case HStatCode.INET_E_CONNECTION_TIMEOUT_hex:
                    return oStat.w_rmt;
                case HStatCode.INET_E_INVALID_REQUEST: //★
                case HStatCode.INET_E_INVALID_REQUEST_hex:
                    return oStat.e_cnct;
                case HStatCode.INET_E_UNKNOWN_PROTOCOL:
                case HStatCode.INET_E_UNKNOWN_PROTOCOL_hex:
                    return oStat.e_cnct;
                case HStatCode.INET_E_SECURITY_PROBLEM:
                case HStatCode.INET_E_SECURITY_PROBLEM_hex: //★
                    return oStat.suc;
                case HStatCode.INET_E_CANNOT_LOAD_DATA:
                case HStatCode.INET_E_CANNOT_LOAD_DATA_hex:
                    return oStat.e_page;
                case HStatCode.INET_E_CANNOT_INSTANTIATE_OBJECT:
                case HStatCode.INET_E_CANNOT_INSTANTIATE_OBJECT_hex:    //★
                    return oStat.e_page;
                case HStatCode.INET_E_REDIRECT_FAILED:    //★
                case HStatCode.INET_E_REDIRECT_FAILED_hex:
                    return oStat.e_page;
                case HStatCode.INET_E_REDIRECT_TO_DIR:
                case HStatCode.INET_E_REDIRECT_TO_DIR_hex:
                    return oStat.suc;
                case HStatCode.INET_E_CANNOT_LOCK_REQUEST:
                case HStatCode.INET_E_CANNOT_LOCK_REQUEST_hex:
                    return oStat.e_page;
                case HStatCode.INET_E_USE_EXTEND_BINDING:
                case HStatCode.INET_E_USE_EXTEND_BINDING_hex:
                    return oStat.suc;
                case HStatCode.INET_E_TERMINATED_BIND:
                case HStatCode.INET_E_TERMINATED_BIND_hex:
                    return oStat.w_rmt;
                case HStatCode.INET_E_INVALID_CERTIFICATE:
                case HStatCode.INET_E_INVALID_CERTIFICATE_hex:
                    return oStat.w_ssl;
                case HStatCode.INET_E_CODE_DOWNLOAD_DECLINED:
                case HStatCode.INET_E_CODE_DOWNLOAD_DECLINED_hex:   //★
                    return oStat.e_page;
                case HStatCode.INET_E_RESULT_DISPATCHED:
                case HStatCode.INET_E_RESULT_DISPATCHED_hex:    //★
                    return oStat.e_cnct;
                case HStatCode.INET_E_CANNOT_REPLACE_SFP_FILE:
                case HStatCode.INET_E_CANNOT_REPLACE_SFP_FILE_hex:  //★
                    return oStat.e_page;
                case HStatCode.INET_E_CODE_INSTALL_BLOCKED_BY_HASH_POLICY:
                case HStatCode.INET_E_CODE_INSTALL_BLOCKED_BY_HASH_POLICY_hex:  //★
                    return oStat.e_page;
                case HStatCode.INET_E_CODE_INSTALL_SUPPRESSED:
                case HStatCode.INET_E_CODE_INSTALL_SUPPRESSED_hex:  //★
                    return oStat.e_page;
                default: return oStat.e_unkw;
            }
        }
        /// <summary>
        /// Preliminary and completion replies count as suc, and so do 331, 332, 350, 452, 503, 530
        /// and 532. 421, 425, 450, 500-502 and 550-551 are e_page; 426 is e_cnct; 120 and 451 are
        /// w_rmt; 552-553 are w_svr. Undefined and unlisted codes give e_unkw.
        /// </summary>
        private static oStat CnvoSt(FtpStatusCode stat) {
            switch (stat) {
                case FtpStatusCode.Undefined: return oStat.e_unkw;       //0
                case FtpStatusCode.RestartMarker: return oStat.suc;      //110
                case FtpStatusCode.ServiceTemporarilyNotAvailable: return oStat.w_rmt;  //120
                case FtpStatusCode.DataAlreadyOpen: return oStat.suc;    //125
                case FtpStatusCode.OpeningData: return oStat.suc;        //150
                case FtpStatusCode.CommandOK: return oStat.suc;          //200
                case FtpStatusCode.CommandExtraneous: return oStat.suc; //202
                case FtpStatusCode.DirectoryStatus: return oStat.suc;    //212
                case FtpStatusCode.FileStatus: return oStat.suc;         //213
                case FtpStatusCode.SystemType: return oStat.suc;      //215
                case FtpStatusCode.SendUserCommand: return oStat.suc;    //220
                case FtpStatusCode.ClosingControl: return oStat.suc;     //221
                case FtpStatusCode.ClosingData: return oStat.suc;        //226
                case FtpStatusCode.EnteringPassive: return oStat.suc; //227
                case FtpStatusCode.LoggedInProceed: return oStat.suc;    //230
                case FtpStatusCode.ServerWantsSecureSession: return oStat.suc;  //234
                case FtpStatusCode.FileActionOK: return oStat.suc;       //250
                case FtpStatusCode.PathnameCreated: return oStat.suc;    //257
                case FtpStatusCode.SendPasswordCommand: return oStat.suc;    //331
                case FtpStatusCode.NeedLoginAccount: return oStat.suc;   //332
                case FtpStatusCode.FileCommandPending: return oStat.suc; //350
                case FtpStatusCode.ServiceNotAvailable: return oStat.e_page; //421
                case FtpStatusCode.CantOpenData: return oStat.e_page;    //425
                case FtpStatusCode.ConnectionClosed: return oStat.e_cnct;    //426
                case FtpStatusCode.ActionNotTakenFileUnavailableOrBusy: return oStat.e_page; //450
                case FtpStatusCode.ActionAbortedLocalProcessingError: return oStat.w_rmt;    //451
                case FtpStatusCode.ActionNotTakenInsufficientSpace: return oStat.suc;    //452
                case FtpStatusCode.CommandSyntaxError: return oStat.e_page;  //500
                case FtpStatusCode.ArgumentSyntaxError: return oStat.e_page; //501
                case FtpStatusCode.CommandNotImplemented: return oStat.e_page;   //502
                case FtpStatusCode.BadCommandSequence: return oStat.suc; //503
                case FtpStatusCode.NotLoggedIn: return oStat.suc;    //530
                case FtpStatusCode.AccountNeeded: return oStat.suc;  //532
                case FtpStatusCode.ActionNotTakenFileUnavailable:    //550
                    return oStat.e_page;
                case FtpStatusCode.ActionAbortedUnknownPageType: return oStat.e_page;  //551
                case FtpStatusCode.FileActionAborted: return oStat.w_svr;    //552
                case FtpStatusCode.ActionNotTakenFilenameNotAllowed: return oStat.w_svr; //553
                default: return oStat.e_unkw;
            }
        }
        /// <summary>
        /// Returns false for a null or empty argument before any parsing.
        /// </summary>
        internal static bool Rdrct(string ur, string rr) {
            if (string.IsNullOrEmpty(ur) || string.IsNullOrEmpty(rr)) return false;
            return Rdrct(new Uri(ur), new Uri(rr));
        }
        internal static bool Rdrct(Uri ur, Uri rr) {
            //Uriの同一性探索（リダイレクト指示Uri）
            if (rr == null || rr.OriginalString.Contains("about:blank")) return false;
            Uri nur = Cutwww(ur);
            Uri nrr = Cutwww(rr);
            if (nur.Equals(nrr)) return false;
            return nur.Host != nrr.Host;
        }
        private static Uri Cutwww(Uri u) {
            if (u.AbsoluteUri.IndexOf("www.", StringComparison.CurrentCultureIgnoreCase) < 0)
                return u;
            return new Uri(u.AbsoluteUri.Replace("www.", null));
        }
        /// <summary>
        /// Probe for the parent walk that returns a status and touches no instance state. Other
        /// schemes and any exception give e_unkw.
        /// </summary>
        private static oStat chkSt(Uri ur) {
            try {
                WebRequest wr = WebRequest.Create(ur);
                if (wr.GetType() == typeof(HttpWebRequest)) return chkHtmr((HttpWebRequest)wr);
                else if (wr.GetType() == typeof(FtpWebRequest)) return chkFtpr((FtpWebRequest)wr);
            }
            catch { }
            return oStat.e_unkw;
        }
        /// <summary>
        /// Fixed 3000 ms timeout. An error response is classified by its HTTP status, and any other
        /// failure by WebExceptionStatus.
        /// </summary>
        private static oStat chkHtmr(HttpWebRequest rq) {
            rq.Credentials = CredentialCache.DefaultCredentials;
            rq.Method = "HEAD";
            rq.Timeout = 3000;
            try {
                using (HttpWebResponse rs = (HttpWebResponse)rq.GetResponse()) {
                    return CnvoSt(rs.StatusCode);
                }
            }
            catch (WebException we) {
                if (we.Response != null && we.Response.GetType() == typeof(HttpWebResponse))
                    using (we.Response) return CnvoSt(((HttpWebResponse)we.Response).StatusCode);
                return CnvoSt(we.Status);
            }
            catch {
                return oStat.e_unkw;
            }
        }
        /// <summary>
        /// NLST asks for a directory listing with a fixed 2000 ms timeout, so an FTP parent level
        /// counts as present when that reply maps to suc.
        /// </summary>
        private static oStat chkFtpr(FtpWebRequest rq) {
            rq.Method = "NLST";
            rq.Timeout = 2000;
            try {
                using (FtpWebResponse rs = (FtpWebResponse)rq.GetResponse()) {
                    return chkFtrs(rs);
                }
            }
            catch (WebException we) {
                if (we.Response != null && we.Response.GetType() == typeof(FtpWebResponse))
                    using (we.Response) return chkFtrs((FtpWebResponse)we.Response);
                return CnvoSt(we.Status);
            }
            catch {
                return oStat.e_unkw;
            }
        }
        /// <summary>
        /// Any FTP status not mapped to suc becomes w_svr here, unlike setFtp, which collapses the
        /// same cases to e_page.
        /// </summary>
        private static oStat chkFtrs(FtpWebResponse rs) {
            if (CnvoSt(rs.StatusCode) != oStat.suc) return oStat.w_svr;
            return oStat.suc;
        }
        /// <summary>
        /// If the answer came from another host, the URL is treated as redirected and passed to the
        /// parent walk. Otherwise one full-URL entry with the current status goes to the front of
        /// UrFlrs.
        /// </summary>
        private void suc() {
            if (Rdrct(buri, ruri)) {
                ost = oStat.w_redrct;
                etx();
                return;
            }
            UrFlrs.Insert(0, new ocuf(buri.ToString(), buri, ost));
        }
        private void etx() {
            // Uses the known status without probing; it returns true only for a root URL with no
            // query, which ends the walk immediately.
            if (mkprt(buri, ocStat)) return;
            Uri nr = new Uri(buri.AbsoluteUri);
            //Q:Query外し
            if (!string.IsNullOrEmpty(buri.Query)) {
                // Query includes the leading '?', so the replace removes the whole query part.
                nr = new Uri(nr.AbsoluteUri.Replace(nr.Query, null));
                if (mkprt(nr)) return;
            }
            //LP:Path除去
            if (!nr.AbsolutePath.EndsWith("/")) {
                nr = new Uri(nr, "./");
                if (mkprt(nr)) return;
            }
            // A URL with n segments needs n-1 "../" steps to reach the root, where mkprt returns
            // true whether or not the probe succeeds.
            for (int pc = nr.Segments.Length - 1; pc > 0; pc--) {
                nr = new Uri(nr, "../");
                if (mkprt(nr)) return;
            }
        }
        /// <summary>
        /// A reachable level gets a full-URL entry and ends the walk; an unreachable one is
        /// labelled by the overload below with its probed status.
        /// </summary>
        private bool mkprt(Uri ur) {
            oStat nst = chkSt(ur);
            if (nst == oStat.suc) {
                UrFlrs.Insert(0, new ocuf(ur.ToString(), ur, nst));
                return true;
            }
            return mkprt(ur, nst);
        }
        private bool mkprt(Uri ur, oStat st) {
            if (!string.IsNullOrEmpty(ur.Query)) {
                UrFlrs.Insert(0, new ocuf(ur.Query, ur, st));
                return false;
            }
            if (ur.Segments.Length < 2) {
                UrFlrs.Insert(0, new ocuf(ur.ToString(), ur, st));
                return true;
            }
            UrFlrs.Insert(0, new ocuf(ur.Segments[ur.Segments.Length - 1], ur, st));
            return false;
        }
    }
}
