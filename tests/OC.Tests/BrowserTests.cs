using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace OC.Tests {
    //ブラウザペイン: 選んだお気に入りの表示、IE(代役)で開いた結果、名前・URLの反映
    public class BrowserTests {
        //.urlのフォルダを開いたメイン画面(名前, URL, 名前, URL…)
        static MainFrm Open(params string[] nu) {
            U.Cfg();
            string d = U.Tmp();
            for (int i = 0; i < nu.Length; i += 2) U.Url(d, nu[i], nu[i + 1]);
            var f = new MainFrm(new[] { d });
            f.Show();
            return f;
        }
        static BrwserControler B(MainFrm f) { return U.Get<BrwserControler>(f, "obwsr"); }
        static MTxBox Bx(MainFrm f, string n) { return U.Get<MTxBox>(B(f), n); }
        static Button Ap(MTxBox m) { return U.Get<Button>(m, "bt"); }
        static ListView LV(MainFrm f) { return U.Get<ListView>(f.oEdt, "LV"); }
        static ocItem Itm(MainFrm f, string nm) { return LV(f).Items.Cast<ocItem>().First(i => i.Text == nm); }
        //一覧で選ぶ(ItemChanged → obwsr.Set)
        static ocItem Sel(MainFrm f, string nm) {
            LV(f).SelectedItems.Clear();
            var it = Itm(f, nm);
            it.Selected = true;
            return it;
        }
        //ダブルクリックで開く
        static void Nav(MainFrm f) {
            U.Call(f.oEdt, "LV_DoubleClick", LV(f), EventArgs.Empty);
            Loaded(f);
        }
        //DocumentCompleteでページの題が名前欄に入るまで
        static void Loaded(MainFrm f) {
            var fn = Bx(f, "FnMbx");
            Assert.True(U.Pump(() => fn.Text != fn.DefText));
        }
        static string Sl(MainFrm f) { return U.Get<ToolStripStatusLabel>(B(f), "slbl").Text; }

        [Fact]
        public void PaneOpensFavoriteTakesTitleAsNameAndMarksBrokenPages() {
            using (var s = new Srv())
            using (var f = Open("a", s.Base + "y", "b", s.Base + "s404", "c", "http://nothing.invalid/", "r", s.Base + "r")) {
                var b = B(f); var fn = Bx(f, "FnMbx"); var ur = Bx(f, "urMbx");
                var st = new List<string>(); var rn = new List<string>();
                b.StatChnged += (x, e) => st.Add(e.ocItem.Text + ":" + e.ocItem.Status.ocStat);
                b.Renamed += (x, e) => rn.Add(e.NewName);

                //200: 題を表示し、反映ボタンで名前にする
                var a = Sel(f, "a");
                Assert.Equal("a", fn.Text);
                Assert.Equal(s.Base + "y", ur.Text);
                Assert.False(Ap(fn).Enabled);
                Nav(f);
                Assert.Equal("Page y", fn.Text);
                Assert.True(Ap(fn).Enabled);
                Assert.False(Ap(ur).Enabled);
                Ap(fn).PerformClick();
                Assert.Equal("Page y", a.Text);
                Assert.Equal(new[] { "Page y" }, rn);
                Assert.False(Ap(fn).Enabled);

                //404: ページのエラー、解析結果と修正候補(上の階層)
                var p = Sel(f, "b");
                Nav(f);
                Assert.Equal(oStat.e_page, p.Status.ocStat);
                Assert.Equal("e_page", p.ImageKey);
                Assert.Contains("NOT_FOUND", Sl(f));
                Assert.Equal(2, U.Get<FlowLayoutPanel>(b, "ubord").Controls.OfType<LinkLabel>().Count());
                Assert.Equal(s.Base, U.Get<LinkLabel>(b, "RLnk").Text);

                //つながらない: ドメインがない
                var c = Sel(f, "c");
                Nav(f);
                Assert.Equal(oStat.e_dns, c.Status.ocStat);
                Assert.Equal("e_dns", c.ImageKey);

                //転送: 転送先のURLが反映でき、新しいお気に入りはそのページの名前とURLになる
                var r = Sel(f, "r");
                Nav(f);
                string to = s.Base.Replace("127.0.0.1", "localhost") + "x";
                Assert.Equal(to, ur.Text);
                Assert.True(Ap(ur).Enabled);
                Assert.Null(r.Status);
                U.Call(f.oEdt, "OIAdFMenu_Click", null, EventArgs.Empty);
                var n = LV(f).Items.Cast<ocItem>().Single(i => i.Fav.Url.AbsoluteUri == to);
                Assert.Equal("Page x", n.Text);

                Assert.Equal(new[] { "a:suc", "b:e_page", "c:e_dns" }, st);
            }
        }

        //修正候補「もう一度アクセス」は同じURLを開き直す
        [Fact]
        public void RetryLinkReopensTheFavorite() {
            using (var s = new Srv())
            using (var f = Open("z", s.Base + "s503")) {
                var it = Itm(f, "z");
                it.Status = new ocUrl(new Uri(s.Base + "s503"), oStat.w_svr);
                Sel(f, "z");
                var rl = U.Get<LinkLabel>(B(f), "RLnk");
                Assert.Equal("もう一度アクセスしてみてください。", rl.Text);
                U.Call(B(f), "Lnk_Click", rl, null);
                Loaded(f);
                Assert.Equal(s.Base + "s503", Bx(f, "urMbx").Text);
                Assert.Contains("SERVICE_UNAVAIL", Sl(f));
            }
        }

        //URL欄: 読み取り専用(FEEDURL)のお気に入りでは、違うURLを開いても反映できない
        [Fact]
        public void ReadOnlyUrlIsNeverApplied() {
            var m = new MTxBox();
            m.DefSet("http://a/", true);
            m.Text = "http://b/";
            Assert.False(Ap(m).Enabled);
            m.DefSet("http://a/", false);
            m.Text = "http://b/";
            Assert.True(Ap(m).Enabled);
        }
    }
}
