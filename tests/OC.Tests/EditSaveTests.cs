using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace OC.Tests {
    //編集、保存、出力、1件の出力、閉じる、場所に行く
    public class EditSaveTests {
        #region 道具
        static TreeView TV(MainFrm f) { return U.Get<TreeView>(f.oEdt, "TV"); }
        static ListView LV(MainFrm f) { return U.Get<ListView>(f.oEdt, "LV"); }
        static TopNode Top(MainFrm f, int i = 0) { return (TopNode)f.oEdt.Nodes[i]; }
        static ocNode Nd(MainFrm f, string fp) { return Top(f).FindPar(fp); }
        //フォルダを選んでリストのお気に入りを返す
        static ocItem It(MainFrm f, string fp, string t) { var n = Nd(f, fp); TV(f).SelectedNode = n; return n.FindItm(t); }
        static void Sel(MainFrm f, params ocItem[] l) { LV(f).SelectedItems.Clear(); foreach (var i in l) i.Selected = true; }
        static void Ed(MainFrm f, string m) { U.Call(f.oEdt, m, null, null); }
        //ユーザーと同じく編集欄に入力してEnter
        static void TRn(MainFrm f, TreeNode n, string t) {
            n.BeginEdit();
            U.Get<TextBox>(TV(f), "edit_text_box").Text = t;
            n.EndEdit(false);
        }
        static void LRn(MainFrm f, ListViewItem i, string t) { i.BeginEdit(); LEnd(f, t); }
        //開いている編集欄に入力してEnter(nullはEsc)
        static void LEnd(MainFrm f, string t) {
            var c = U.Get<System.Windows.Forms.Control>(LV(f), "item_control");
            var b = U.Get<TextBox>(c, "edit_text_box");
            if (t != null) b.Text = t;
            U.Call(c, t == null ? "LabelEditCancelled" : "LabelEditFinished", b, EventArgs.Empty);
        }
        //ツリーの右クリックメニュー
        static void Menu(MainFrm f, TreeNode n, string mi) {
            var m = f.oEdt.ONMStrp;
            n.EnsureVisible();
            m.Show(TV(f), n.Bounds.X + 5, n.Bounds.Y + 5);
            try { U.Get<ToolStripMenuItem>(f.oEdt, mi).PerformClick(); } finally { m.Close(); }
        }
        static bool Vis(MainFrm f, TreeNode n, string mi) {
            var m = f.oEdt.ONMStrp;
            n.EnsureVisible();
            m.Show(TV(f), n.Bounds.X + 5, n.Bounds.Y + 5);
            bool v = U.Get<ToolStripMenuItem>(f.oEdt, mi).Visible;
            m.Close();
            return v;
        }
        static string Disk(string d) {
            return string.Join(";", Directory.GetFileSystemEntries(d, "*", SearchOption.AllDirectories).Select(p => p.Substring(d.Length + 1)).OrderBy(p => p, StringComparer.Ordinal));
        }
        //名前とURLの木(並びはそろえる)
        static string Dump(ocNode n) {
            return "{" + string.Join(",", n.Items.Select(i => i.Text + "=" + i.Fav.Url).OrderBy(s => s, StringComparer.Ordinal))
                + string.Join("", n.Nodes.Cast<ocNode>().OrderBy(x => x.Text, StringComparer.Ordinal).Select(x => x.Text + Dump(x))) + "}";
        }
        static TopNode Open(MainFrm f, string p) {
            int c = f.oEdt.Nodes.Count;
            f.ArgJob(new[] { p });
            Assert.True(U.Pump(() => f.oEdt.Nodes.Count > c));
            return Top(f, c);
        }
        static MainFrm Frm(params string[] a) { U.Cfg(); var f = new MainFrm(a); f.Show(); return f; }
        static string Fav(string d) {
            string r = Path.Combine(d, "fav");
            U.Url(r, "a", "http://127.0.0.1:1/a");
            U.Url(r, "b", "http://127.0.0.1:1/b");
            U.Url(Path.Combine(r, "s"), "c", "http://127.0.0.1:1/c");
            U.Url(Path.Combine(r, "s", "u"), "g", "http://127.0.0.1:1/g");
            U.Url(Path.Combine(r, "t"), "e", "http://127.0.0.1:1/e");
            return r;
        }
        const string Htm = "<!DOCTYPE NETSCAPE-Bookmark-file-1>\r\n<TITLE>Bookmarks</TITLE>\r\n<H1>Bookmarks</H1>\r\n<DL><p>\r\n<DT><A HREF=\"http://127.0.0.1:1/a\" ADD_DATE=\"1300000000\">a</A>\r\n<DT><H3 ADD_DATE=\"1300000000\">s</H3>\r\n<DL><p>\r\n<DT><A HREF=\"http://127.0.0.1:1/c\">c</A>\r\n</DL><p>\r\n</DL><p>\r\n";
        static readonly string[] Fn = { "o", "o.htm", "o.html" };

        //OK/はいで答え(エラー画面msgbxは閉じる)、保存選択ダイアログには形式Fmtと場所Pasを入れてOK。「題|文」を記録
        sealed class Yes : IDisposable {
            Timer t = new Timer { Interval = 50 };
            internal List<string> Said = new List<string>();
            internal int Fmt; internal string Pas;
            internal Yes() {
                t.Tick += (s, e) => {
                    foreach (Form f in Application.OpenForms) {
                        if (f is SVDialog && f.Visible) {
                            Said.Add("SV|" + U.Get<Label>(f, "sLbl").Text);
                            U.Get<ComboBox>(f, "bmCbx").SelectedIndex = Fmt;
                            U.Get<TextBox>(f, "PsTbx").Text = Pas;
                            U.Get<Button>(f, "OKBtn").PerformClick();
                            break;
                        }
                        if (f is msgbx) { Said.Add(f.Text + "|" + U.Get<TextBox>(f, "tbx").Text); f.Close(); break; }
                        if (f.GetType().Name != "MessageBoxForm") continue;
                        Said.Add(f.Text + "|" + U.Get<string>(f, "msgbox_text"));
                        f.DialogResult = U.Get<MessageBoxButtons>(f, "msgbox_buttons") == MessageBoxButtons.OKCancel ? DialogResult.OK : DialogResult.Yes;
                        break;
                    }
                };
                t.Start();
            }
            public void Dispose() { t.Stop(); t.Dispose(); }
        }
        #endregion

        //13,14: IEフォルダを編集して保存、ディスクと開き直した木が一致
        [Fact]
        public void IEFolderEditSaveReopen() {
            string d = U.Tmp(), r = Fav(d);
            var sv = new Srv();
            U.Url(r, "b", sv.Base + "x");
            using (sv)
            using (var a = new Yes())
            using (var f = Frm(r)) {
                var tv = TV(f); var t = Top(f);
                var bw = U.Get<BrwserControler>(f, "obwsr");
                Sel(f, It(f, "fav", "b")); U.Call(f.oEdt, "LV_DoubleClick", null, null);   //ページを表示して
                Assert.True(U.Pump(() => bw.ieName == "Page x"));
                Ed(f, "OIAdFMenu_Click"); LEnd(f, null);                  //新規お気に入りはページの名前とURL
                var ia = It(f, "fav", "a");
                LRn(f, ia, "a2");                                       //名前変更
                TRn(f, Nd(f, "fav\\t"), "t2");
                Sel(f, It(f, "fav", "b")); Ed(f, "OICutMenu_Click");      //移動
                tv.SelectedNode = Nd(f, "fav\\s"); Ed(f, "OIPstMenu_Click");
                Sel(f, It(f, "fav\\s", "c")); Ed(f, "OICpyMenu_Click");   //コピー
                tv.SelectedNode = t; Ed(f, "OIPstMenu_Click");
                Menu(f, t, "ONAdDMenu");                                 //新規フォルダ
                var n = (ocNode)tv.SelectedNode;
                TRn(f, n, "n");
                Ed(f, "OIPstMenu_Click");                                //新規フォルダにもコピー
                Sel(f, It(f, "fav\\t2", "e")); Ed(f, "OIDelMenu_Click");  //削除
                Assert.Equal(new[] { Color.DodgerBlue, Color.Purple, Color.DarkRed, Color.Goldenrod, Color.Goldenrod, Color.DodgerBlue },
                    new[] { ia.ForeColor, It(f, "fav\\s", "b").ForeColor, It(f, "fav", "c").ForeColor, It(f, "fav", "Page x").ForeColor, n.ForeColor, Nd(f, "fav\\t2").ForeColor });
                Assert.Equal("{e=http://127.0.0.1:1/e}", Dump(f.oRs.TrsNode));
                f.oEdt.SVStart(t.Text);                                   //保存
                Assert.Equal("上書き保存前確認", a.Said[0].Split('|')[0]);
                Assert.Equal("Page x.url;a2.url;c.url;n;n/c.url;s;s/b.url;s/c.url;s/u;s/u/g.url;t2", Disk(r));
                Assert.Contains("URL=" + sv.Base + "x", File.ReadAllText(Path.Combine(r, "Page x.url")));
                Assert.Contains("URL=" + sv.Base + "x", File.ReadAllText(Path.Combine(r, "s", "b.url")));
                Assert.True(f.oRs.TrsNode.Items.Count == 0 && !t.Mdf && ia.ForeColor == SystemColors.ControlText);
                Assert.Single(Directory.GetDirectories(d));               //セットの外には何も作らない
                string w = Dump(t);
                f.oEdt.Close(t.Text);
                Assert.Equal(w, Dump(Open(f, r)));
            }
        }

        //保存の後も同じ画面で編集して保存できる: 名前変更したフォルダ、追加したお気に入り、トップにコピーしたフォルダ
        [Fact]
        public void SecondSaveFollowsFirst() {
            string d = U.Tmp(), r = Fav(d);
            using (var a = new Yes())
            using (var f = Frm(r)) {
                var t = Top(f);
                TRn(f, Nd(f, "fav\\s"), "s2");
                Menu(f, Nd(f, "fav\\t"), "ONCpyMenu");
                Menu(f, t, "ONPstMenu");
                Sel(f, It(f, "fav", "a")); Ed(f, "OICpyMenu_Click");             //コピーしたフォルダにコピー
                TV(f).SelectedNode = Nd(f, "fav\\t(1)"); Ed(f, "OIPstMenu_Click");
                Menu(f, t, "ONAdDMenu"); TRn(f, TV(f).SelectedNode, "n");      //名前を付けた新規フォルダとお気に入り
                Ed(f, "OIAdFMenu_Click"); LEnd(f, "y");
                f.oEdt.SVStart(t.Text);
                LRn(f, It(f, "fav\\s2", "c"), "c2");
                LRn(f, It(f, "fav\\s2\\u", "g"), "g2");
                LRn(f, It(f, "fav\\n", "y"), "z");
                LRn(f, It(f, "fav\\t(1)", "e"), "e2");
                f.oEdt.SVStart(t.Text);
                Assert.Empty(a.Said);
                Assert.Equal("a.url;b.url;n;n/z.url;s2;s2/c2.url;s2/u;s2/u/g2.url;t;t(1);t(1)/a.url;t(1)/e2.url;t/e.url", Disk(r));
            }
        }

        //削除したフォルダから移動・コピーしたものは、削除の前に移す
        [Fact]
        public void DeletedFolderMovesOutFirst() {
            string d = U.Tmp(), r = Fav(d);
            U.Url(Path.Combine(r, "s"), "c3", "http://127.0.0.1:1/c3");
            using (var a = new Yes())
            using (var f = Frm(r)) {
                var t = Top(f);
                Sel(f, It(f, "fav\\s", "c"), It(f, "fav\\s", "c3"));
                U.Call(f.oEdt, "DDItem", t, LV(f).SelectedItems, DragDropEffects.Move);
                U.Call(f.oEdt, "DDNode", t, Nd(f, "fav\\s\\u"), DragDropEffects.Move);
                Sel(f, It(f, "fav", "a"));
                U.Call(f.oEdt, "DDItem", Nd(f, "fav\\u"), LV(f).SelectedItems, DragDropEffects.Copy);
                Sel(f, It(f, "fav", "a")); Ed(f, "OIDelMenu_Click");
                Menu(f, Nd(f, "fav\\s"), "ONDelMenu");
                f.oEdt.SVStart(t.Text);
                Assert.Single(a.Said);
                Assert.Equal("b.url;c.url;c3.url;t;t/e.url;u;u/a.url;u/g.url", Disk(r));
            }
        }

        //10,14: Firefox htmlの保存は、ファイルにあったiconも取得したiconも残す
        [Fact]
        public void FirefoxSaveKeepsIcons() {
            string d = U.Tmp(), p = Path.Combine(d, "i.html"), i6 = "data:image/png;base64,iVBORw0KGgo=";
            File.WriteAllText(p, Htm.Replace("\">a<", "\" ICON_URI=\"http://127.0.0.1:1/a.ico\" ICON=\"" + i6 + "\">a<"));
            using (var f = Frm(p)) {
                Assert.True(U.Pump(() => f.oEdt.Nodes.Count > 0));
                var c = It(f, "i.html\\s", "c");
                c.Fav.UDI("http://127.0.0.1:1/c.ico", i6);        //状態確認が取得したicon
                c.ud = true;
                f.oEdt.SVStart("i.html");
                f.oEdt.Close("i.html");
                var t = Open(f, p);
                foreach (var x in new[] { t.FindItm("a"), ((ocNode)t.Nodes[0]).FindItm("c") })
                    Assert.Equal("http://127.0.0.1:1/" + x.Text + ".ico|" + i6, x.Fav.IcnUrl + "|" + x.Fav.Icn64);
            }
        }

        //14: IEエクスポート/Firefox htmlは名前変更・新規フォルダを書き直し、開き直すと同じ木
        [Theory]
        [InlineData("x.htm")]
        [InlineData("x.html")]
        public void HtmSaveReopen(string fn) {
            string d = U.Tmp(), p = Path.Combine(d, fn);
            File.WriteAllText(p, Htm);
            using (var a = new Yes())
            using (var f = Frm(p)) {
                Assert.True(U.Pump(() => f.oEdt.Nodes.Count > 0));
                var t = Top(f);
                LRn(f, It(f, fn, "a"), "a2");
                TRn(f, Nd(f, fn + "\\s"), "s2");
                Menu(f, t, "ONAdDMenu");
                var n = (ocNode)TV(f).SelectedNode;
                TRn(f, n, "n");
                Ed(f, "OIAdFMenu_Click"); LEnd(f, "z");
                f.oEdt.SVStart(t.Text);
                Assert.Contains(">a2</A>", File.ReadAllText(p));
                string w = Dump(t);
                f.oEdt.Close(t.Text);
                Assert.Equal(w, Dump(Open(f, p)));
                Assert.Empty(a.Said);
            }
        }

        //14: 新規セットは選んだ形式と場所に保存し、その後はそのセットとして上書き保存
        [Theory]
        [InlineData(0, bType.IE)]
        [InlineData(1, bType.IE_htm)]
        public void NewSetSave(int fm, bType b) {
            string d = U.Tmp(), o = Path.Combine(U.Tmp(), Fn[fm]);
            if (fm == 0) U.Url(o, "q", "http://127.0.0.1:1/q"); else File.WriteAllText(o, Htm);
            using (var a = new Yes { Fmt = fm, Pas = Path.Combine(d, Fn[fm]) })
            using (var f = Frm(o)) {
                Assert.True(U.Pump(() => f.oEdt.Nodes.Count == 1));
                U.Call(f, "TarAddMenu_Click", null, null);
                var t = Top(f, 1);
                Menu(f, t, "ONAdDMenu");
                TRn(f, TV(f).SelectedNode, "n");
                Ed(f, "OIAdFMenu_Click"); LEnd(f, "z");
                f.oEdt.SVStart(t.Text);
                Assert.StartsWith("SV|新規：新規のお気に入りセット", a.Said.Single());
                //開いている同じ名前のセットとは別の名前になり、そちらを閉じてもこのセットのメニューは残る
                Assert.True(t.BookMark == b && t.Text == Fn[fm] + "(1)" && !t.Mdf);
                f.oEdt.Close(Fn[fm]);
                Assert.True(f.oEdt.Nodes.Count == 1 && Top(f) == t);
                Assert.Equal(new[] { t.Text, "出力:" + t.Text }, U.Get<ToolStripDropDownButton>(f, "SVBtn").DropDownItems.Cast<ToolStripItem>().Select(x => x.Text).Where(x => x.Contains(Fn[fm])));
                TV(f).SelectedNode = t;
                Ed(f, "OIAdFMenu_Click"); LEnd(f, "z2");
                f.oEdt.SVStart(t.Text);
                Assert.Single(a.Said);
                string w = Dump(t);
                f.oEdt.Close(t.Text);
                Assert.Equal(w, Dump(Open(f, a.Pas)));
            }
        }

        //14: Chromeのセットは選んだ形式で保存して、そこから開き直す
        [Theory]
        [InlineData(0, bType.IE)]
        [InlineData(1, bType.IE_htm)]
        public void ChromeSaveReopens(int fm, bType b) {
            string d = U.Tmp(), p = Path.Combine(d, "Bookmarks");
            File.WriteAllText(p, "{\"roots\":{\"bookmark_bar\":{\"type\":\"folder\",\"name\":\"Bar\",\"children\":[{\"type\":\"url\",\"name\":\"a\",\"url\":\"http://127.0.0.1:1/a\"}]},\"other\":{\"type\":\"folder\",\"name\":\"O\",\"children\":[]}}}");
            using (var a = new Yes { Fmt = fm, Pas = Path.Combine(d, Fn[fm]) })
            using (var f = Frm(p)) {
                Assert.True(U.Pump(() => f.oEdt.Nodes.Count > 0));
                var t = Top(f);
                LRn(f, It(f, "Bookmarks\\Bar", "a"), "a2");
                f.oEdt.SVStart(t.Text);
                Assert.True(U.Pump(() => f.oEdt.Nodes.Count == 1 && Top(f) != t));
                Assert.Equal("SV|Bookmarks\u3000の形式は上書き保存に対応出来ていません。\r\n保存形式と保存場所を決定してください。", a.Said.Single());
                Assert.True(Top(f).BookMark == b && Top(f).Name == a.Pas);
                Assert.Equal("{Bar{a2=http://127.0.0.1:1/a}O{}}", Dump(Top(f)));
            }
        }

        //15: 出力とまとめて保存、開き直すと同じ木
        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        [InlineData(2)]
        public void ExportAndSaveAll(int fm) {
            string d = U.Tmp(), r = Fav(d), h = Path.Combine(d, "h.htm");
            U.Url(Path.Combine(r, "s"), "x & y", "http://127.0.0.1:1/c?x=1&y=2");
            File.WriteAllText(h, Htm);
            using (var a = new Yes { Fmt = fm, Pas = Path.Combine(d, "x", Fn[fm]) })
            using (var f = Frm(r, h)) {
                Assert.True(U.Pump(() => f.oEdt.Nodes.Count == 2));
                string w = Dump(Top(f)), w2 = Dump(Top(f, 1));
                f.oEdt.RSVStart("fav");
                Assert.Equal(w, Dump(Open(f, a.Pas)));
                a.Pas = Path.Combine(d, "y", Fn[fm]);
                U.Call(f, "ASVMenu_Click", null, null);
                Assert.Equal(new[] { "SV|fav\u3000を保存します。", "SV|すべてのお気に入りを保存します。" }, a.Said);
                Assert.Equal("{fav" + w + "h.htm" + w2 + Fn[fm] + w + "}", Dump(Open(f, a.Pas)));
            }
        }

        //16: お気に入り1件の出力
        [Fact]
        public void OutOneFavorite() {
            string d = U.Tmp(), r = Fav(d), o = Directory.CreateDirectory(Path.Combine(d, "o")).FullName;
            using (var f = Frm(r)) {
                var i = It(f, "fav", "a");
                i.Fav.IcnUrl = "http://127.0.0.1:1/i.ico";
                Assert.True(IO.OutItem(Path.Combine(o, "one.url"), i));
                Assert.Equal("[InternetShortcut]\r\nURL=http://127.0.0.1:1/a\r\nIconFile=http://127.0.0.1:1/i.ico\r\nIconIndex=1\r\n", File.ReadAllText(Path.Combine(o, "one.url")));
                Assert.Equal("{one=http://127.0.0.1:1/a}", Dump(Open(f, o)));
            }
        }

        //18: 閉じるは未保存を尋ね、エディタ・結果・メニューから外す
        [Fact]
        public void CloseAsksUnsaved() {
            string d = U.Tmp(), r = Fav(d);
            using (var f = Frm(r)) {
                var t = Top(f);
                Sel(f, It(f, "fav", "a")); Ed(f, "OIDelMenu_Click");
                var cls = U.Get<ToolStripDropDownButton>(f, "ClsBtn").DropDownItems;
                foreach (var x in new[] { DialogResult.Cancel, DialogResult.OK })
                    using (var a = U.Answer(x)) {
                        Menu(f, t, "ONTpClsMenu");
                        Assert.Equal("未保存の確認|このセットは変更されています。保存せずに解除してもよろしいですか？", a.Said.Single());
                    }
                Assert.True(f.oEdt.Empty && f.oRs.TrsNode.Items.Count == 0 && cls.Count == 0);
                Assert.DoesNotContain(U.Get<ToolStripDropDownButton>(f, "SVBtn").DropDownItems.Cast<ToolStripItem>(), x => x.Text.EndsWith("fav"));
                Assert.True(File.Exists(Path.Combine(r, "a.url")));
            }
        }

        //13: ゴミ箱から戻す(1件とすべて)と、保存しても消えない
        [Fact]
        public void TrushBack() {
            string d = U.Tmp(), r = Fav(d);
            U.Url(Path.Combine(r, "t", "x", "y"), "k", "http://127.0.0.1:1/k");
            U.Url(Path.Combine(r, "t2"), "h", "http://127.0.0.1:1/h");
            using (var f = Frm(r)) {
                var t = Top(f); var tr = (Trush)f.oRs.TrsNode;
                string w = Dump(t), k = Disk(r);
                Sel(f, It(f, "fav", "a"), It(f, "fav", "b")); Ed(f, "OIDelMenu_Click");
                Menu(f, Nd(f, "fav\\s"), "ONDelMenu");
                Assert.Equal("{a=http://127.0.0.1:1/a,b=http://127.0.0.1:1/b", Dump(tr).Split('s')[0]);
                tr.Back(tr.Items[0]);
                Assert.Equal(1, tr.Items.Count);
                tr.Back();
                Assert.True(tr.Empty && tr.TreeView == null);
                Assert.Equal(w, Dump(t));
                using (var a = U.Answer(DialogResult.OK)) f.oEdt.SVStart(t.Text);
                Assert.Equal(k, Disk(r));
                //親の名前を変えた後に削除したフォルダも、変えた名前の下に戻る
                TRn(f, Nd(f, "fav\\s"), "s2");
                Menu(f, Nd(f, "fav\\s2\\u"), "ONDelMenu");
                tr.Back((ocNode)tr.Nodes[0]);
                Assert.Equal("{g=http://127.0.0.1:1/g}", Dump(Nd(f, "fav\\s2\\u")));
                //名前の頭が同じ隣のフォルダ(t)には入らず、途中のフォルダ(x)が無ければ作ってその下に戻る
                Sel(f, It(f, "fav\\t2", "h")); Ed(f, "OIDelMenu_Click");
                Menu(f, Nd(f, "fav\\t\\x\\y"), "ONDelMenu");
                Menu(f, Nd(f, "fav\\t\\x"), "ONDelMenu");
                tr.Back(tr.Items[0]);
                tr.Back(tr.Nodes.Cast<ocNode>().Single(x => x.Text == "y"));
                Assert.Equal("{h=http://127.0.0.1:1/h}", Dump(Nd(f, "fav\\t2")));
                Assert.Equal("{e=http://127.0.0.1:1/ex{y{k=http://127.0.0.1:1/k}}}", Dump(Nd(f, "fav\\t")));
            }
        }

        //13: 貼り付けと名前変更の決まり
        [Fact]
        public void PasteAndRenameRules() {
            string d = U.Tmp(), r = Fav(d);
            U.Url(Path.Combine(r, "s2"), "h", "http://127.0.0.1:1/h");
            using (var a = U.Answer(DialogResult.OK))
            using (var f = Frm(r)) {
                var t = Top(f); string w = Dump(t);
                Menu(f, Nd(f, "fav\\s"), "ONCpyMenu");
                Menu(f, Nd(f, "fav\\s"), "ONPstMenu");
                Menu(f, Nd(f, "fav\\s\\u"), "ONPstMenu");
                Menu(f, Nd(f, "fav\\s\\u"), "ONCutMenu");
                Menu(f, Nd(f, "fav\\s"), "ONPstMenu");
                Sel(f, It(f, "fav\\s", "c")); Ed(f, "OICutMenu_Click"); Ed(f, "OIPstMenu_Click");
                TRn(f, Nd(f, "fav\\t"), "s");
                LRn(f, It(f, "fav", "a"), "b");
                Assert.Equal(new[] { "貼り付け先と元が同じ物です。", "貼り付け先が元に含まれます。", "貼り付け先と元が同じ場所です。", "同じフォルダ内での移動はできません。",
                    "すでに同じ名前がフォルダ内に存在します", "すでに同じ名前がフォルダ内に存在します" }, a.Said.Select(x => x.Split('|')[1]));
                Assert.True(w == Dump(t) && !t.Mdf);
                Menu(f, Nd(f, "fav\\s"), "ONCpyMenu");
                Menu(f, Nd(f, "fav\\s2"), "ONPstMenu");
                Assert.NotNull(Nd(f, "fav\\s2\\s"));
            }
        }

        //14: IEフォルダの書き込み: 元のファイルが無い名前変更は尋ねて作る/続ける/中断、コピーは上書きしない
        [Theory]
        [InlineData(DialogResult.Yes, "a2.url;b.url", false)]
        [InlineData(DialogResult.No, "b.url", false)]
        [InlineData(DialogResult.Cancel, "b.url", true)]
        public void IEWriterMissingAndExisting(DialogResult ans, string disk, bool mdf) {
            string d = U.Tmp(), r = Path.Combine(d, "fav");
            U.Url(r, "a", "http://127.0.0.1:1/a");
            U.Url(r, "b", "http://127.0.0.1:1/b");
            using (var f = Frm(r)) {
                var t = Top(f);
                LRn(f, It(f, "fav", "a"), "a2");
                File.Delete(Path.Combine(r, "a.url"));
                using (var a = U.Answer(ans)) {
                    f.oEdt.SVStart(t.Text);
                    Assert.StartsWith("名前変更に失敗しました。|" + Path.Combine(r, "a.url") + " は存在しない", a.Said.Single());
                }
                Assert.Equal(disk, Disk(r));
                Assert.Equal(mdf, t.Mdf);
            }
            Directory.CreateDirectory(Path.Combine(r, "s"));
            using (var a = new Yes())
            using (var f = Frm(r)) {
                File.WriteAllText(Path.Combine(r, "s", "b.url"), "x");
                Sel(f, It(f, "fav", "b")); Ed(f, "OICpyMenu_Click");
                TV(f).SelectedNode = Nd(f, "fav\\s"); Ed(f, "OIPstMenu_Click");
                f.oEdt.SVStart(Top(f).Text);
                Assert.StartsWith("保存に失敗しました。|" + Path.Combine(r, "b.url") + " から " + Path.Combine(r, "s", "b.url") + " へのコピーに失敗しました。", a.Said.Single());
                Assert.Equal("x", File.ReadAllText(Path.Combine(r, "s", "b.url")));
                Assert.True(Top(f).Mdf);
            }
        }

        //22: 場所に行くはIEのセットとフォルダ、ファイルのセットに出て、そのフォルダをProcess.Startに渡す
        [Fact]
        public void GoToPlace() {
            string d = U.Tmp(), r = Fav(d), h = Path.Combine(d, "h.htm");
            File.WriteAllText(h, Htm);
            using (var f = Frm(r, h)) {
                Assert.True(U.Pump(() => f.oEdt.Nodes.Count == 2));
                Menu(f, Top(f), "ONAdDMenu");
                TRn(f, TV(f).SelectedNode, "n");
                Assert.Equal(new[] { true, true, false, true, false },
                    new TreeNode[] { Top(f), Nd(f, "fav\\s"), Nd(f, "fav\\n"), Top(f, 1), Top(f, 1).Nodes[0] }.Select(x => Vis(f, x, "ONExpMenu")));
                //Mono 6.8 の Process.Start(フォルダ) は Win32Exception(開くものが無い)
                var x = Record.Exception(() => Menu(f, Nd(f, "fav\\s"), "ONExpMenu"));
                Assert.True(x == null || x is System.ComponentModel.Win32Exception, "" + x);
            }
        }
    }
}
