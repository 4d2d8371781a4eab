// Stand-in for MSHTML's HTMLDocument, the HTML engine of Internet Explorer that hdocs creates through COM to
// read a page's meta and link elements in the favicon check: there is no MSHTML on these machines, and Mono
// cannot create the COM class. hdocs takes these types instead and calls the same members late-bound: the
// document's designMode, write, body, title and getElementsByTagName; the collection's length and item; the
// elements' httpEquiv, content, rel and href (as written in the page). The HTML is parsed with AngleSharp;
// each write reads the whole page anew.
using AngleSharp.Dom;
using AngleSharp.Html.Parser;

namespace mshtml {
    public class HTMLDocument {
        IDocument d;
        public string designMode { get; set; }
        public void write(string html) { d = new HtmlParser().ParseDocument(html); }
        public object body { get { return d.Body; } }
        public string title { get { return d.Title ?? ""; } }
        public HTMLElementCollection getElementsByTagName(string v) { return new HTMLElementCollection(d.GetElementsByTagName(v)); }
    }

    public class HTMLElementCollection {
        IHtmlCollection<IElement> c;
        internal HTMLElementCollection(IHtmlCollection<IElement> l) { c = l; }
        public int length { get { return c.Length; } }
        public HTMLElement item(int index) { return new HTMLElement(c[index]); }
    }

    public class HTMLElement {
        IElement e;
        internal HTMLElement(IElement el) { e = el; }
        public string httpEquiv { get { return e.GetAttribute("http-equiv"); } }
        public string content { get { return e.GetAttribute("content"); } }
        public string rel { get { return e.GetAttribute("rel"); } }
        public string href { get { return e.GetAttribute("href"); } }
    }
}
