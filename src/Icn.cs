using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace OC {
    //アイコンとページの取得
    class Icn : IDisposable {
        ImageList il;
        internal Icn(ImageList l) { il = l; }
        /// <summary>
        /// The list belongs to the caller, so only the reference is dropped.
        /// </summary>
        public void Dispose() { il = null; }

        //フォルダのアイコンのキー
        internal static string FSGetIcon(string ps, ImageList l) { return "dir"; }

        //お気に入りのIcn64をIcnUrlのキーでリストに入れる
        internal static void FVGetIcn(ocFav f, ImageList l) {
            // An image already stored under IcnUrl is kept; the first one added wins.
            if (string.IsNullOrEmpty(f.Icn64) || string.IsNullOrEmpty(f.IcnUrl) || l.Images.ContainsKey(f.IcnUrl)) return;
            try {
                // Keeps only the part after the first comma, e.g. "data:image/png;base64,AAAA"
                // gives "AAAA"; with no comma IndexOf returns -1 and the whole string is decoded.
                string b = f.Icn64.Substring(f.Icn64.IndexOf(',') + 1);
                // The Bitmap copy lets the image outlive the stream, which Image.FromStream needs
                // to stay open.
                using (var ms = new MemoryStream(Convert.FromBase64String(b))) using (var m = Image.FromStream(ms)) l.Images.Add(f.IcnUrl, new Bitmap(m));
            } catch { }
        }

        //ページの取得
        internal static string GetDoc(Uri u) {
            try {
                using (var w = new WebClient()) {
                    w.Encoding = Encoding.UTF8;
                    return w.DownloadString(u);
                }
            } catch {
                // Any download or decoding failure gives null.
                return null;
            }
        }

        static byte[] get(string u, out string ct) {
            var rq = (HttpWebRequest)WebRequest.Create(u);
            // Milliseconds allowed for GetResponse.
            rq.Timeout = 5000;
            using (var rs = (HttpWebResponse)rq.GetResponse())
            using (var s = rs.GetResponseStream())
            using (var ms = new MemoryStream()) {
                ct = rs.ContentType;
                s.CopyTo(ms);
                return ms.ToArray();
            }
        }

        //サイトのアイコン
        internal static bool GetIUrl(Uri ur, out string u, out Image i) {
            // Host drops the port, while the ocFav overload uses GetLeftPart(Authority), which
            // keeps it.
            u = ur.Scheme + "://" + ur.Host + "/favicon.ico";
            i = null;
            try {
                string ct;
                using (var ms = new MemoryStream(get(u, out ct))) using (var m = Image.FromStream(ms)) i = new Bitmap(m);
                return true;
            } catch {
                return false;
            }
        }

        //お気に入りのfavicon
        internal bool GetIUrl(ocFav f) { return GetIUrl(f, f.Url.GetLeftPart(UriPartial.Authority) + "/favicon.ico"); }
        internal bool GetIUrl(ocFav f, string iu) {
            string ct;
            // Unlike the static GetIUrl, download and decode errors are not caught here and reach
            // the caller.
            byte[] b = get(iu, out ct);
            Image i;
            using (var ms = new MemoryStream(b)) using (var m = Image.FromStream(ms)) i = new Bitmap(m);
            // Stores the raw downloaded bytes, not the decoded bitmap; parameters are cut from the
            // content type, e.g. "image/png; charset=x" becomes "image/png".
            string s = "data:" + (string.IsNullOrEmpty(ct) ? "image/x-icon" : ct.Split(';')[0]) + ";base64," + Convert.ToBase64String(b);
            // Compared before UDI overwrites the values; true means the URL or the data changed.
            bool c = f.IcnUrl != iu || f.Icn64 != s;
            f.UDI(iu, s);
            // When the key is already present the list keeps its old image and the new one is
            // disposed.
            if (il != null && !il.Images.ContainsKey(iu)) il.Images.Add(iu, i);
            else i.Dispose();
            return c;
        }
    }
}
