// Stand-in for the WinForms WebBrowser, HtmlDocument, HtmlElement and HtmlElementCollection that TarDialog
// and IO (IE_htm, MF) use: Mono's WebBrowser has no engine, so Navigate never completes. Declared in
// namespace OC they take the place of the WinForms types for this code. The file is parsed with
// AngleSharp (an HTML5 parser: its tree for the bookmark format is a browser's); FirstChild and
// NextSibling step over text as IE's do. DocumentCompleted is raised later on the UI thread, never
// inside Navigate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using AngleSharp.Dom;
using AngleSharp.Html.Parser;

namespace OC {
    public class WebBrowser {
        Timer tm;
        Uri ur;

        public event WebBrowserDocumentCompletedEventHandler DocumentCompleted;
        public HtmlDocument Document { get; private set; }
        public string DocumentText { get; private set; }
        public string DocumentTitle { get { return Document == null ? "" : Document.Title; } }

        public void Navigate(string urlString) {
            byte[] b = File.ReadAllBytes(urlString);
            Encoding e = Enc.GetCode(b) ?? Encoding.UTF8;
            DocumentText = e.GetString(b).TrimStart('\uFEFF');
            Document = new HtmlDocument(new HtmlParser().ParseDocument(DocumentText));
            ur = new Uri(Path.GetFullPath(urlString));
            if (tm == null) {
                tm = new Timer();
                tm.Interval = 1;
                tm.Tick += (s, x) => {
                    tm.Stop();
                    if (DocumentCompleted != null) DocumentCompleted(this, new WebBrowserDocumentCompletedEventArgs(ur));
                };
            }
            tm.Start();
        }
    }

    public class HtmlDocument {
        IDocument d;
        internal HtmlDocument(IDocument doc) { d = doc; }
        public string Title { get { return d.Title ?? ""; } }
        public string Encoding { get { return d.CharacterSet; } }
        public HtmlElement Body { get { return HtmlElement.Of(d.Body); } }
    }

    public class HtmlElement {
        IElement e;
        HtmlElement(IElement el) { e = el; }
        internal static HtmlElement Of(IElement el) { return el == null ? null : new HtmlElement(el); }

        public string TagName { get { return e.TagName; } }
        public string OuterHtml { get { return e.OuterHtml; } }
        public string InnerText { get { return e.TextContent.Trim(); } }
        public HtmlElement FirstChild { get { return Of(e.FirstElementChild); } }
        public HtmlElement NextSibling { get { return Of(e.NextElementSibling); } }
        public HtmlElementCollection Children { get { return new HtmlElementCollection(e.Children); } }
        public string GetAttribute(string attributeName) { return e.GetAttribute(attributeName) ?? ""; }
    }

    public class HtmlElementCollection : IEnumerable {
        List<HtmlElement> l = new List<HtmlElement>();
        internal HtmlElementCollection(IEnumerable<IElement> c) { foreach (var i in c) l.Add(HtmlElement.Of(i)); }
        public HtmlElement this[int index] { get { return l[index]; } }
        public IEnumerator GetEnumerator() { return l.GetEnumerator(); }
    }
}
