using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace OC.Tests {
    //読み込み: IEフォルダ、IE htm、Firefox html/json、Chrome、Opera、新規
    public class ReadTests {
        const string G = "ADD_DATE=\"1262304000\" LAST_MODIFIED=\"1262304000\"";
        //IEのエクスポート
        const string Htm = $"""
            <!DOCTYPE NETSCAPE-Bookmark-file-1>
            <!-- This is an automatically generated file.
            It will be read and overwritten.
            Do Not Edit! -->
            <META HTTP-EQUIV="Content-Type" CONTENT="text/html; charset=UTF-8">
            <TITLE>Bookmarks</TITLE>
            <H1>Bookmarks</H1>
            <DL><p>
                <DT><H3 FOLDED ADD_DATE="1262304000">リンク</H3>
                <DL><p>
                    <DT><A HREF="http://www.example.com/" {G} LAST_VISIT="1262390400">Example</A>
                    <DT><H3 FOLDED ADD_DATE="1262304000">ニュース</H3>
                    <DL><p>
                        <DT><A HREF="http://news.example.jp/" {G}>日本のニュース</A>
                    </DL><p>
                </DL><p>
                <DT><H3 FOLDED ADD_DATE="1262304000">Tools</H3>
                <DL><p>
                    <DT><A HREF="https://www.mono-project.com/" {G}>Mono</A>
                </DL><p>
                <DT><A HREF="http://www.google.co.jp/" {G}>Google</A>
            </DL><p>
            """;
        //Firefoxのbookmarks.html: 先頭にplace:、ツールバーに<DD>
        const string Html = $"""
            <!DOCTYPE NETSCAPE-Bookmark-file-1>
            <!-- This is an automatically generated file.
                 It will be read and overwritten.
                 DO NOT EDIT! -->
            <META HTTP-EQUIV="Content-Type" CONTENT="text/html; charset=UTF-8">
            <TITLE>ブックマーク</TITLE>
            <H1 LAST_MODIFIED="1262304000">ブックマークメニュー</H1>

            <DL><p>
                <DT><A HREF="place:folder=BOOKMARKS_MENU&folder=TOOLBAR&sort=12&maxResults=10&queryType=1" ID="rdf:#$7vRa5">最近ブックマークしたページ</A>
                <DT><A HREF="place:sort=14&type=6&maxResults=10&queryType=1" ID="rdf:#$8vRa5">最近付けたタグ</A>
                <HR>
                <DT><H3 {G} PERSONAL_TOOLBAR_FOLDER="true" ID="rdf:#$FvPhC3">ブックマークツールバー</H3>
            <DD>このフォルダの中身がブックマークツールバーに表示されます
                <DL><p>
                    <DT><A HREF="http://www.mozilla.jp/firefox/central/" {G} ICON_URI="http://www.mozilla.jp/favicon.ico" LAST_CHARSET="UTF-8">はじめよう</A>
                    <DT><H3 {G}>開発</H3>
                    <DL><p>
                        <DT><A HREF="https://developer.mozilla.org/" {G}>MDN</A>
                    </DL><p>
                </DL><p>
                <DT><H3 {G}>Mozilla Firefox</H3>
                <DL><p>
                    <DT><A HREF="http://www.mozilla.jp/firefox/help/" {G} LAST_CHARSET="UTF-8">ヘルプとチュートリアル</A>
                </DL><p>
                <DT><A HREF="http://www.example.org/" {G}>Example</A>
            </DL><p>
            """;
        //Firefoxのjsonバックアップ(日時はマイクロ秒)
        const string D = "\"dateAdded\":1262304000000000,\"lastModified\":1262304000000000";
        const string Json = $$"""
            {"title":"","id":1,{{D}},"type":"text/x-moz-place-container","root":"placesRoot","children":[
            {"index":0,"title":"ブックマークメニュー","id":2,"parent":1,{{D}},"annos":[{"name":"placesInternal/READ_ONLY","flags":0,"expires":4,"mimeType":null,"type":1,"value":1}],"type":"text/x-moz-place-container","root":"bookmarksMenuFolder","children":[
             {"index":0,"title":"最近ブックマークしたページ","id":10,"parent":2,"annos":[{"name":"Places/SmartBookmark","flags":0,"expires":4,"mimeType":null,"type":3,"value":"RecentlyBookmarked"}],"type":"text/x-moz-place","uri":"place:sort=12&maxResults=10&queryType=1"},
             {"index":1,"title":"","id":11,"parent":2,{{D}},"type":"text/x-moz-place-separator"},
             {"index":2,"title":"Mozilla Firefox","id":12,"parent":2,{{D}},"type":"text/x-moz-place-container","children":[
              {"index":0,"title":"ヘルプとチュートリアル","id":13,"parent":12,{{D}},"type":"text/x-moz-place","uri":"http://www.mozilla.jp/firefox/help/"}]},
             {"index":3,"title":"Example","id":14,"parent":2,{{D}},"type":"text/x-moz-place","uri":"http://www.example.org/"}]},
            {"index":1,"title":"ブックマークツールバー","id":3,"parent":1,{{D}},"annos":[{"name":"bookmarkProperties/description","flags":0,"expires":4,"mimeType":null,"type":3,"value":"このフォルダの中身がブックマークツールバーに表示されます"}],"type":"text/x-moz-place-container","root":"toolbarFolder","children":[
             {"index":0,"title":"開発","id":20,"parent":3,{{D}},"type":"text/x-moz-place-container","children":[
              {"index":0,"title":"MDN","id":21,"parent":20,{{D}},"type":"text/x-moz-place","uri":"https://developer.mozilla.org/"}]}]},
            {"index":2,"title":"タグ","id":4,"parent":1,{{D}},"type":"text/x-moz-place-container","root":"tagsFolder","children":[]}]}
            """;
        //ChromeのBookmarks
        const string C = "\"date_added\": \"12907718400000000\", \"guid\": \"00000000-0000-4000-a000-000000000000\"";
        const string Chrome = $$"""
            {
               "checksum": "0123456789abcdef0123456789abcdef",
               "roots": {
                  "bookmark_bar": {
                     "children": [ {
                        {{C}}, "id": "5", "meta_info": { "last_visited_desktop": "13300000000000000" }, "name": "Google", "type": "url", "url": "https://www.google.co.jp/"
                     }, {
                        "children": [ {
                           {{C}}, "id": "7", "name": "天気予報", "type": "url", "url": "https://weather.example.jp/"
                        }, {
                           "children": [ { {{C}}, "id": "9", "name": "Deep", "type": "url", "url": "https://deep.example.com/" } ],
                           {{C}}, "date_modified": "0", "id": "8", "name": "入れ子", "type": "folder"
                        } ],
                        {{C}}, "date_modified": "0", "id": "6", "name": "ニュース", "type": "folder"
                     } ],
                     {{C}}, "date_modified": "0", "id": "1", "name": "ブックマーク バー", "type": "folder"
                  },
                  "other": {
                     "children": [ { {{C}}, "id": "10", "name": "Example", "type": "url", "url": "https://www.example.com/" } ],
                     {{C}}, "date_modified": "0", "id": "2", "name": "その他のブックマーク", "type": "folder"
                  },
                  "synced": { "children": [ ], {{C}}, "date_modified": "0", "id": "3", "name": "モバイルのブックマーク", "type": "folder" }
               },
               "version": 1
            }
            """;
        //Operaのadr
        const string Adr = "Opera Hotlist version 2.0\nOptions: encoding = utf8, version=3\n\n" +
            "#FOLDER\n\tID=2\n\tNAME=Opera\n\tCREATED=1262304000\n\tEXPANDED=YES\n\n" +
            "#URL\n\tID=3\n\tNAME=Opera Web Browser\n\tURL=http://www.opera.com/\n\tCREATED=1262304000\n\tVISITED=1262304000\n\n" +
            "#FOLDER\n\tID=4\n\tNAME=日本語サイト\n\tCREATED=1262304000\n\n" +
            "#URL\n\tID=5\n\tNAME=Opera 日本\n\tURL=http://jp.opera.com/\n\tCREATED=1262304000\n\n-\n\n" +
            "#URL\n\tID=6\n\tNAME=Help\n\tURL=http://help.opera.com/\n\tCREATED=1262304000\n\n-\n\n" +
            "#SEPERATOR\n\tID=7\n\n" +
            "#URL\n\tID=8\n\tNAME=Google\n\tURL=http://www.google.co.jp/\n\tCREATED=1262304000\n\n";

        //種類ごとのファイル(IEはフォルダ)を作って場所を返す
        static string Make(string k) {
            string d = U.Tmp();
            switch (k) {
                case "ie":
                    d = Path.Combine(d, "Favorites");
                    U.Url(d, "Google", "http://www.google.co.jp/");
                    U.Url(Path.Combine(d, "Tools"), "Mono", "https://www.mono-project.com/");
                    File.WriteAllText(Path.Combine(d, "Tools", "readme.txt"), "x");
                    File.WriteAllText(Path.Combine(d, "日本語の検索.url"), "[InternetShortcut]\r\nURL=http://example.jp/検索?q=日本語\r\nIconIndex=1\r\n", Encoding.GetEncoding(932));
                    U.Url(Path.Combine(d, "ニュース", "地域"), "Tokyo", "http://tokyo.example.jp/");
                    File.WriteAllText(Path.Combine(d, "ニュース", "天気予報.url"), "[InternetShortcut]\r\nURL=http://weather.example.jp/天気\r\n", new UTF8Encoding(false));
                    return d;
                case "htm": return W(d, "bookmark.htm", Htm);
                case "html": return W(d, "bookmarks.html", Html);
                case "json": return W(d, "bookmarks-2010-01-01.json", Json);
                case "ch": return W(d, "Bookmarks", Chrome);
                case "op": return W(d, "opera6.adr", Adr);
            }
            return null;
        }
        static string W(string d, string n, string s) {
            string p = Path.Combine(d, n);
            File.WriteAllText(p, s.Replace("\n", "\r\n"), new UTF8Encoding(false));
            return p;
        }

        //木を「名前[お気に入り=URL,フォルダ[…]]」に(名前順)
        static string T(ocNode n) {
            var s = n.Items.Select(i => i.Text + "=" + i.Fav.Url.OriginalString).Concat(n.Nodes.Cast<ocNode>().Select(T));
            return n.Text + "[" + string.Join(",", s.OrderBy(x => x, StringComparer.Ordinal)) + "]";
        }
        static string Top(MainFrm f) {
            Assert.True(U.Pump(() => f.oEdt.Nodes.Count == 1));
            return T((ocNode)f.oEdt.Nodes[0]);
        }

        //1.対象の追加: ダイアログが出たら種類と場所を入れてOK
        static void Dlg(MainFrm f, int ix, string p) {
            var d = U.Get<TarDialog>(f, "Tdg");
            using (var t = new Timer { Interval = 50 }) {
                t.Tick += (s, e) => {
                    if (!d.Visible) return;
                    t.Stop();
                    U.Get<ComboBox>(d, "bmCbx").SelectedIndex = ix;
                    if (p != null) U.Get<TextBox>(d, "PsTbx").Text = p;
                    U.Call(d, "OKBtn_Click", null, EventArgs.Empty);
                };
                t.Start();
                U.Call(f, "tarBtn_Click", null, EventArgs.Empty);
            }
        }

        //最近のパスのメニューと新規(ダイアログの種類の順)
        static readonly string[] Menu = { "TarIEMenu", "TarIEHMenu", "TarMFMenu", "TarMFJMenu", "TarCHMenu", "TarOPMenu", "TarAddMenu" };

        //ダイアログ、最近のパスのメニュー、コマンドライン、ツリーへのドロップで同じ木が開く
        [Theory]
        [InlineData(0, "ie", "Favorites[Google=http://www.google.co.jp/,Tools[Mono=https://www.mono-project.com/],ニュース[地域[Tokyo=http://tokyo.example.jp/],天気予報=http://weather.example.jp/天気],日本語の検索=http://example.jp/検索?q=日本語]")]
        [InlineData(1, "htm", "bookmark.htm[Google=http://www.google.co.jp/,Tools[Mono=https://www.mono-project.com/],リンク[Example=http://www.example.com/,ニュース[日本のニュース=http://news.example.jp/]]]")]
        [InlineData(2, "html", "bookmarks.html[Example=http://www.example.org/,Mozilla Firefox[ヘルプとチュートリアル=http://www.mozilla.jp/firefox/help/],ブックマークツールバー[はじめよう=http://www.mozilla.jp/firefox/central/,開発[MDN=https://developer.mozilla.org/]]]")]
        [InlineData(3, "json", "bookmarks-2010-01-01.json[タグ[],ブックマークツールバー[開発[MDN=https://developer.mozilla.org/]],ブックマークメニュー[Example=http://www.example.org/,Mozilla Firefox[ヘルプとチュートリアル=http://www.mozilla.jp/firefox/help/],最近ブックマークしたページ=place:sort=12&maxResults=10&queryType=1]]")]
        [InlineData(4, "ch", "Bookmarks[その他のブックマーク[Example=https://www.example.com/],ブックマーク バー[Google=https://www.google.co.jp/,ニュース[入れ子[Deep=https://deep.example.com/],天気予報=https://weather.example.jp/]]]")]
        [InlineData(5, "op", "opera6.adr[Google=http://www.google.co.jp/,Opera[Help=http://help.opera.com/,Opera Web Browser=http://www.opera.com/,日本語サイト[Opera 日本=http://jp.opera.com/]]]")]
        [InlineData(6, "new", "新規のお気に入りセット[]")]
        public void OpensEachKind(int ix, string k, string tree) {
            U.Cfg();
            string p = Make(k);
            using (var b = U.Answer(DialogResult.OK)) {
                using (var f = new MainFrm(null)) {
                    f.Show();
                    Dlg(f, ix, p);
                    Assert.Equal(tree, Top(f));
                    //jsonは1970年から、Chromeは1601年からのマイクロ秒
                    if (ix == 3 || ix == 4) Assert.Equal(ix == 3 ? new DateTime(2010, 1, 1, 9, 0, 0) : new DateTime(2010, 1, 12, 6, 20, 0),
                        ((ocNode)f.oEdt.Nodes[0].Nodes[0]).Crate);
                    Assert.True(U.Get<ToolStripMenuItem>(f, Menu[ix]).Available);
                    f.oEdt.Nodes.Clear();
                    U.Call(f, Menu[ix] + "_Click", null, EventArgs.Empty);
                    Assert.Equal(tree, Top(f));
                }
                if (p != null) using (var f = new MainFrm(new[] { p })) {
                    f.Show();
                    Assert.Equal(tree, Top(f));
                    f.oEdt.Nodes.Clear();
                    var tv = U.Get<TreeView>(f.oEdt, "TV");
                    U.Call(f.oEdt, "TV_DragDrop", tv, new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { p }), 0, 0, 0, DragDropEffects.All, DragDropEffects.Copy));
                    Assert.Equal(tree, Top(f));
                }
                Assert.Empty(b.Said);
            }
        }

        //URL= の無い.urlは警告して飛ばす。.url以外は見ない
        [Fact]
        public void UrlWithoutUrlIsSkippedWithWarning() {
            string d = U.Tmp();
            U.Url(d, "ok", "http://a.example/");
            File.WriteAllText(Path.Combine(d, "bad.url"), "[InternetShortcut]\r\nIconIndex=0\r\n");
            File.WriteAllText(Path.Combine(d, "memo.txt"), "URL=http://b.example/");
            using (var b = U.Answer(DialogResult.OK)) {
                var t = new TopNode(bType.IE, d, new ImageList());
                new TreeView().Nodes.Add(t);
                Assert.Equal(1, IO.Read(t));
                Assert.Equal("ok", t.Items.Single().Text);
                Assert.Equal("URL取得に失敗|" + Path.Combine(d, "bad.url") + " の解析に失敗しました。\r\n有効なURL情報が含まれていません。\r\nスキップします。", b.Said.Single());
            }
        }

        //.urlの文字コード判別
        [Theory]
        [InlineData(932, "検索?q=天気")]
        [InlineData(65001, "検索?q=天気")]
        [InlineData(20127, "a?q=b")]
        public void EncTellsShiftJisFromUtf8(int cp, string s) {
            var e = cp == 65001 ? new UTF8Encoding(false) : Encoding.GetEncoding(cp);
            byte[] b = e.GetBytes("[InternetShortcut]\r\nURL=http://example.jp/" + s + "\r\n");
            Assert.Equal(cp, Enc.GetCode(b).CodePage);
        }

        //Firefox html: 先頭のplace:は見出しに残りお気に入りにならない。ツールバーの印。読込完了は後から届く
        [Fact]
        public void FirefoxPlaceEntriesStayInHead() {
            string p = Make("html");
            var c = new cnf();
            using (var d = new TarDialog(ref c)) {
                TarEvntArg a = null;
                d.loadCmplted += (s, e) => a = e;
                Assert.True(d.Request(p, bType.MF));
                Assert.Null(a);
                Assert.True(U.Pump(() => a != null));
                var t = new TopNode(a.bmType, d.Pas, new ImageList()) { Tag = a.Tag };
                new TreeView().Nodes.Add(t);
                Assert.Equal(4, IO.Read(t));
                Assert.StartsWith("<META HTTP-EQUIV=\"Content-Type\" CONTENT=\"text/html; charset=utf-8\">\r\n<TITLE>ブックマーク</TITLE>", t.head);
                Assert.Contains("<DL><p>\r\n<DT><a href=\"place:folder=BOOKMARKS_MENU&amp;folder=TOOLBAR", t.head);
                Assert.Contains(">最近付けたタグ</a>\r\n", t.head);
                Assert.DoesNotContain("place:", T(t));
                var n = t.Nodes.Cast<ocNode>().ToList();
                Assert.Equal(new[] { true, false }, n.Select(x => x.MF_att_Tbr));
                Assert.Equal("http://www.mozilla.jp/favicon.ico", n[0].Items[0].Fav.IcnUrl);
            }
        }

        //ブックマークでないhtmlは警告して開かない
        [Fact]
        public void NonBookmarkHtmlIsRefused() {
            U.Cfg();
            string p = W(U.Tmp(), "page.html", "<!DOCTYPE html>\n<html><head><title>Just a page</title></head><body><h1>Hello</h1><a href=\"http://x.example/\">x</a></body></html>");
            using (var b = U.Answer(DialogResult.OK))
            using (var f = new MainFrm(new[] { p })) {
                f.Show();
                Assert.True(U.Pump(() => b.Said.Count > 0));
                Assert.Equal("解析に失敗しました。|Just a pageは、対応出来ないファイルです。指定し直してください。", b.Said.Single());
                Assert.True(f.oEdt.Empty);
            }
        }
    }
}
