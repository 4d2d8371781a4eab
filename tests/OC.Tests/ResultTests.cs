/*
 * Drives the main window end to end: each test writes .url files into a fresh temp folder, often
 * pointing at the local HTTP or FTP servers, opens MainFrm on that folder, then invokes its
 * private click and event handlers by reflection. Long runs are awaited with U.Pump while a Box
 * answers and records every message box. The assertions read the result tree (TVR), its row list
 * (LVR) and the editor's favorites. Helpers here flatten the editor tree and format groups as
 * sorted text, so results compare as strings regardless of row order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using OC.Commn;
using Xunit;

namespace OC.Tests {
    //結果画面: 状態確認、favicon、重複、検索、結果の行、保存
    public class ResultTests {
        /// <summary>
        /// Redirects the configuration folder before constructing the window, so each test starts
        /// without settings saved by an earlier one; the window is shown so its handlers run as in
        /// normal use.
        /// </summary>
        static MainFrm Frm(params string[] a) {
            U.Cfg();
            var f = new MainFrm(a);
            f.Show();
            return f;
        }
        /// <summary>
        /// Reads a non-public field of the results part (oRs) by name, e.g. "CNs" for the
        /// check-result node.
        /// </summary>
        static T R<T>(MainFrm f, string n) { return U.Get<T>(f.oRs, n); }
        /// <summary>
        /// Flattens the editor tree depth first: a node's own items come before those of its child
        /// nodes, which is the order asserted by tests that join texts without sorting.
        /// </summary>
        static List<ocItem> All(IEnumerable<ocNode> ns) {
            var l = new List<ocItem>();
            foreach (ocNode n in ns) { l.AddRange(n.Items); l.AddRange(All(n.Nodes.Cast<ocNode>())); }
            return l;
        }
        /// <summary>
        /// Finds a favorite by its text; Single throws if the name is missing or occurs twice, so
        /// tests that use it keep names unique.
        /// </summary>
        static ocItem It(MainFrm f, string t) { return All(f.oEdt.Nodes.Cast<ocNode>()).Single(i => i.Text == t); }
        /// <summary>
        /// Sorts the texts before joining, so comparisons do not depend on row order; e.g. rows b,
        /// a give "a,b".
        /// </summary>
        static string Txt(IEnumerable<rItem> l) { return string.Join(",", l.Select(i => i.Text).OrderBy(s => s)); }
        /// <summary>
        /// Formats each child group as "name=items", joined by ";" in tree order, e.g.
        /// "h1.example=a,b,c".
        /// </summary>
        static string Grp(TreeNode t) { return string.Join(";", t.Nodes.Cast<rsNode>().Select(n => n.Text + "=" + Txt(n.Items))); }
        //状態確認(btnはGoBtnかRFMenu)を終わりまで
        static void Go(MainFrm f, Box b, string btn) {
            // Counts the messages already recorded, so only a completion message from this run
            // satisfies the wait, not one left from an earlier run.
            int c = b.Said.Count;
            U.Call(f, "GoBtn_Click", U.Get<object>(f, btn), EventArgs.Empty);
            // Waits up to 60 seconds for both a new completion message and the checking flag to
            // clear; Pump returns false on timeout and the assertion fails.
            Assert.True(U.Pump(() => b.Said.Skip(c).Any(x => x.StartsWith("チェック完了")) && !f.oRs.chking, 60000));
        }

        [Fact]
        public void CheckGroupsEachFavoriteByStatusWithOcUrlMessage() {
            string d = U.Tmp();
            using (var s = new Srv())
            using (var ft = new Ftp()) {
                // Six favorites, one per outcome: a page served with 200, an FTP file, a 404, a
                // 302 redirect, a 503, and a host under the reserved .invalid domain that never
                // resolves.
                U.Url(d, "ok", s.Base + "x");
                U.Url(d, "ft", ft.Base + "f.txt");
                U.Url(d, "nf", s.Base + "s404");
                U.Url(d, "rd", s.Base + "r");
                U.Url(d, "sv", s.Base + "s503");
                U.Url(d, "dn", "http://nothing.invalid/");
                using (var f = Frm(d))
                using (var b = U.Answer(DialogResult.OK)) {
                    var ck = R<chker>(f, "CNs");
                    U.Call(f, "GoBtn_Click", U.Get<object>(f, "GoBtn"), EventArgs.Empty);
                    //一件ごとのInvokeは画面のスレッドを待つ
                    Thread.Sleep(1000);
                    // No rows exist yet because the UI thread has not pumped messages during the
                    // sleep, so the per-item updates cannot have run.
                    Assert.Empty(ck.Items);
                    Assert.True(U.Pump(() => b.Said.Count > 0 && !f.oRs.chking, 60000));
                    // The first message is the summary: 6 targets, 6 processed, 4 problems; the
                    // two successes (ok and ft) are not counted as problems.
                    Assert.Contains("[対象：6 件 ]", b.Said[0]);
                    Assert.Contains("[処理：6 件 ]", b.Said[0]);
                    Assert.Contains("[問題：4 件 ]", b.Said[0]);
                    Assert.Same(ck, R<TreeView>(f, "TVR").Nodes[0]);
                    Assert.Equal("問題", ck.Text);
                    var g = ck.Nodes.Cast<rsNode>().ToList();
                    // Groups are ordered by status, not by file name: redirect warning, server
                    // warning, missing page, missing domain, each holding exactly one favorite.
                    Assert.Equal(new[] { oStat.w_redrct, oStat.w_svr, oStat.e_page, oStat.e_dns }, g.Select(n => n.Stat).ToArray());
                    Assert.Equal("rd,sv,nf,dn", string.Join(",", g.Select(n => n.Items.Single().Text)));
                    var nl = R<TreeView>(f, "TVR").ImageList;
                    foreach (rsNode n in g) {
                        ocItem o = It(f, n.Items[0].Text);
                        Assert.Equal(n.Stat, o.Status.ocStat);
                        Assert.Equal(o.Status.Msg, n.Items[0].ToolTipText);
                        Assert.Equal(n.Stat.ToString(), o.ImageKey);
                        // Each group's icon and its selected variant (key plus "_") must both be
                        // registered in the tree's image list.
                        Assert.True(nl.Images.ContainsKey(n.ImageKey) && n.SelectedImageKey == n.ImageKey + "_" && nl.Images.ContainsKey(n.SelectedImageKey));
                    }
                    // The message starts with the HTTP code in brackets.
                    Assert.StartsWith("[ 404 ]", It(f, "nf").Status.Msg);
                    Assert.StartsWith("[ 503 ]", It(f, "sv").Status.Msg);
                    Assert.Equal(oStat.suc, It(f, "ok").Status.ocStat);
                    Assert.Equal(oStat.suc, It(f, "ft").Status.ocStat);
                    // The check node and the row list both hold only the four problem rows.
                    Assert.Equal(4, ck.Items.Count);
                    Assert.Equal(4, R<ListView>(f, "LVR").Items.Count);
                    //グループを選んだままもう一度
                    R<TreeView>(f, "TVR").SelectedNode = g[2];
                    // With a group selected, a second run still processes all six favorites, so
                    // the selection does not narrow the check.
                    Go(f, b, "GoBtn");
                    Assert.Contains("[処理：6 件 ]", b.Said.Last());
                }
            }
        }

        [Fact]
        public void CheckStopsMidRun() {
            string d = U.Tmp();
            using (var s = new Srv()) {
                // Forty 404 pages give the run enough items to be stopped partway.
                for (int i = 0; i < 40; i++) U.Url(d, "p" + i, s.Base + "s404/" + i);
                using (var f = Frm(d))
                using (var b = U.Answer(DialogResult.OK)) {
                    var ck = R<chker>(f, "CNs");
                    var go = U.Get<ToolStripSplitButton>(f, "GoBtn");
                    //最初の進捗で中止を押す
                    f.oRs.PrgChnge += (x, e) => { if (go.Text == "確認の中止" && go.Enabled) U.Call(f, "GoBtn_Click", go, EventArgs.Empty); };
                    U.Call(f, "GoBtn_Click", go, EventArgs.Empty);
                    Assert.Equal("確認の中止", go.Text);
                    // The button returns to its start label once checking ends.
                    Assert.True(U.Pump(() => !f.oRs.chking && go.Text == "2.状態確認"));
                    // A stopped run shows no completion message box; the outcome goes to the
                    // status label instead.
                    Assert.Empty(b.Said);
                    Assert.StartsWith("チェック処理を中止しました。", U.Get<ToolStripStatusLabel>(f, "RstLbl").Text);
                    // Only a few rows can have arrived before the stop, and at least one favorite
                    // must remain unchecked.
                    Assert.InRange(ck.Items.Count, 0, 5);
                    Assert.Contains(All(f.oEdt.Nodes.Cast<ocNode>()), o => o.Status == null);
                }
            }
        }

        //画像を返すサーバー
        static Srv Png() { return new Srv(PngB(), "image/png"); }
        /// <summary>
        /// Encodes a blank 16x16 bitmap as PNG, used as icon data by the test servers.
        /// </summary>
        static byte[] PngB() {
            var ms = new MemoryStream();
            new System.Drawing.Bitmap(16, 16).Save(ms, System.Drawing.Imaging.ImageFormat.Png);
            return ms.ToArray();
        }

        [Fact]
        public void FaviconCheckStoresIconsOnFavorites() {
            string d = U.Tmp();
            using (var s = new Srv())
            using (var l = Png()) {
                string pb = l.Base;
                // Writes the shortcut by hand to add an IconFile entry, so this favorite names its
                // own icon URL.
                File.WriteAllText(Path.Combine(d, "ic.url"), "[InternetShortcut]\r\nURL=" + s.Base + "x\r\nIconFile=" + pb + "i.png\r\n");
                // This favorite has no icon entry, so its icon is expected at /favicon.ico on the
                // same server.
                U.Url(d, "fv", pb + "p");
                using (var f = Frm(d))
                using (var b = U.Answer(DialogResult.Yes)) {
                    // The status check runs first, then the favicon check through the same click
                    // handler with the RFMenu item as sender; Yes answers its prompts.
                    Go(f, b, "GoBtn");
                    Go(f, b, "RFMenu");
                    Assert.Contains("faviconを2件取得しました。", b.Said.Last());
                    var il = U.Get<ImageList>(f, "iLst");
                    // Pairs of favorite text and expected icon URL, split on "|".
                    foreach (var t in new[] { "ic|" + pb + "i.png", "fv|" + pb + "favicon.ico" }) {
                        ocItem o = It(f, t.Split('|')[0]);
                        Assert.Equal(t.Split('|')[1], o.Fav.IcnUrl);
                        // Icon data is kept as a base64 data URL and keyed in the image list by
                        // the icon URL.
                        Assert.StartsWith("data:image/png;base64,", o.Fav.Icn64);
                        Assert.Equal(o.Fav.IcnUrl, o.ImageKey);
                        Assert.True(il.Images.ContainsKey(o.Fav.IcnUrl));
                        Assert.True(o.ud);
                    }
                }
            }
        }

        //状態の無いお気に入りは、ページをMSHTMLの代わりで読んでiconのリンクを取得し、状態はそのまま
        [Fact]
        public void FaviconCheckReadsThePagesIconLink() {
            string d = U.Tmp();
            //サイトのルートからのリンクと、リンクのないページ（同じポートの/favicon.ico）
            using (var s = new Srv(System.Text.Encoding.UTF8.GetBytes("<html><head><link rel=\"icon\" href=\"/img/i.ico\"></head><body>p</body></html>"), null, PngB()))
            using (var n = new Srv(null, null, PngB())) {
                // The page lives under /d/, but the link href starts with "/", so it resolves
                // against the site root.
                U.Url(d, "lk", s.Base + "d/p");
                // The second server sends generated HTML without an icon link for pages and the
                // PNG for any .ico path.
                U.Url(d, "no", n.Base + "p");
                using (var f = Frm(d))
                using (var b = U.Answer(DialogResult.Yes)) {
                    // Only the favicon check runs here; no status check precedes it.
                    Go(f, b, "RFMenu");
                    Assert.Contains("faviconを2件取得しました。", b.Said.Last());
                    ocItem o = It(f, "lk");
                    // The page read during the favicon check also records a 200 success status;
                    // the message is shown if the assertion fails.
                    Assert.True(o.Status.ocStat == oStat.suc && o.Status.StCode == 200, o.Status.Msg);
                    // Resolved as Base + "img/i.ico", not under /d/.
                    Assert.Equal(s.Base + "img/i.ico", o.Fav.IcnUrl);
                    Assert.StartsWith("data:image/png;base64,", o.Fav.Icn64);
                    // Without a link the icon falls back to /favicon.ico on the page's own host
                    // and port.
                    Assert.Equal(n.Base + "favicon.ico", It(f, "no").Fav.IcnUrl);
                    Assert.StartsWith("data:image/png;base64,", It(f, "no").Fav.Icn64);
                }
            }
        }

        [Fact]
        public void DuplicatesByUrlDomainNameAndAll() {
            string d = U.Tmp();
            // a and b share a URL, a, b and c share the host h1.example, and the root a and the
            // sub a share a name while the sub one is on another host.
            U.Url(d, "a", "http://h1.example/kiwi");
            U.Url(d, "b", "http://h1.example/kiwi");
            U.Url(d, "c", "http://h1.example/lime");
            U.Url(Path.Combine(d, "sub"), "a", "http://h2.example/pear");
            using (var f = Frm(d)) {
                var w = R<WMark>(f, "WNs");
                var tv = R<TreeView>(f, "TVR");
                // Domain mode groups by host; h2.example has one favorite, so it forms no group.
                U.Call(f, "WDNSMenu_Click", f, EventArgs.Empty);
                Assert.Equal("h1.example=a,b,c", Grp(w));
                U.Call(f, "WNMMenu_Click", f, EventArgs.Empty);
                // Name mode groups the two favorites called a, in different folders.
                Assert.Equal("a=a,a", Grp(w));
                U.Call(f, "WAllMenu_Click", f, EventArgs.Empty);
                // All mode shows the URL, domain and name groups together: 2 + 3 + 2 = 7 rows.
                Assert.Equal("http://h1.example/kiwi=a,b;h1.example=a,b,c;a=a,a", Grp(w));
                Assert.Equal(7, w.Items.Count);
                // After WGoBtn_Click only the URL group remains, the node is selected, and the
                // list shows its two rows.
                U.Call(f, "WGoBtn_Click", f, EventArgs.Empty);
                Assert.Equal("http://h1.example/kiwi=a,b", Grp(w));
                Assert.Same(w, tv.SelectedNode);
                Assert.Equal(2, R<ListView>(f, "LVR").Items.Count);
                //グループの削除でゴミ箱へ、重複がなくなれば閉じる
                w.Nodes[0].ContextMenuStrip.Items[0].PerformClick();
                // The first context menu item of a group sends its favorites to the trash.
                var tr = R<Trush>(f, "TNs");
                Assert.Equal("a,b", string.Join(",", tr.Items.Select(i => i.Text).OrderBy(x => x)));
                // Unsorted order is the flatten order: root c, then sub a.
                Assert.Equal("c,a", string.Join(",", All(f.oEdt.Nodes.Cast<ocNode>()).Select(i => i.Text)));
                // With no duplicates left, the node leaves the tree and only the trash node
                // remains.
                Assert.Null(w.TreeView);
                Assert.Same(tr, tv.Nodes.Cast<TreeNode>().Single());
            }
        }

        [Fact]
        public void SearchAndsWordsAndOrsWithOr() {
            string d = U.Tmp();
            U.Url(d, "apple pie", "http://h1.example/kiwi");
            U.Url(d, "apple tart", "http://h1.example/lime");
            U.Url(Path.Combine(d, "sub"), "banana", "http://h2.example/kiwi");
            using (var f = Frm(d)) {
                var tv = R<TreeView>(f, "TVR");
                var tb = U.Get<ToolStripTextBox>(f, "FdTbx");
                // Words separated by spaces must all match across title or URL, "or" joins
                // alternatives case-insensitively, and the third entry repeats the first.
                foreach (string w in new[] { "apple kiwi", "TART or banana", "apple kiwi" }) {
                    tb.Text = w;
                    U.Call(f, "FdTbx_KeyUp", tb, new KeyEventArgs(Keys.Enter));
                    // The box is cleared after each search.
                    Assert.Equal("", tb.Text);
                }
                var fs = tv.Nodes.OfType<findn>().ToList();
                // The repeated search creates no second node.
                Assert.Equal(new[] { "apple kiwi", "TART or banana" }, fs.Select(n => n.ftx).ToArray());
                // Only "apple pie" has both apple and kiwi (kiwi comes from its URL); "apple tart"
                // points to lime.
                Assert.Equal("apple pie", Txt(fs[0].Items));
                Assert.Equal("apple tart,banana", Txt(fs[1].Items));
                // The repeated search reselects its existing node, and the status label gives the
                // hit count.
                Assert.Same(fs[0], tv.SelectedNode);
                Assert.Equal("「apple kiwi」1件見つかりました。", U.Get<ToolStripStatusLabel>(f, "RstLbl").Text);
                //閉じる
                fs[0].ContextMenuStrip.Items[0].PerformClick();
                // Closing through the first context menu item removes only that search node.
                Assert.Equal(new[] { fs[1] }, tv.Nodes.Cast<TreeNode>().ToArray());
            }
        }

        [Fact]
        public void RowsSelectOpenTrashAndRestoreTheirFavorites() {
            string d = U.Tmp();
            using (var s = new Srv()) {
                U.Url(d, "nf", s.Base + "s404/a");
                U.Url(d, "ok", s.Base + "x");
                U.Url(Path.Combine(d, "sub"), "n2", s.Base + "s404/b");
                U.Url(Path.Combine(d, "sub"), "n3", s.Base + "s410");
                using (var f = Frm(d))
                using (var b = U.Answer(DialogResult.OK)) {
                    Go(f, b, "GoBtn");
                    var ck = R<chker>(f, "CNs");
                    var tv = R<TreeView>(f, "TVR");
                    var lv = R<ListView>(f, "LVR");
                    var elv = U.Get<ListView>(f.oEdt, "LV");
                    // nf, n2 (both 404) and n3 (410) fall into a single group; ok is not listed.
                    var g = ck.Nodes.Cast<rsNode>().Single();
                    //結果のツリーで何も選んでいない時の右クリックは開かない
                    var ce = new System.ComponentModel.CancelEventArgs();
                    // Opening the row menu is cancelled while nothing is selected in the result
                    // tree.
                    U.Call(f.oRs, "LstMStrp_Opening", lv, ce);
                    Assert.True(ce.Cancel);
                    tv.SelectedNode = g;
                    Assert.Equal("n2,n3,nf", Txt(lv.Items.Cast<rItem>()));
                    //行のお気に入りがあるフォルダの名前を変えても、選ぶとエディタで選ばれ、Enterで開く
                    var etv = U.Get<TreeView>(f.oEdt, "TV");
                    // Renames folder sub to sub2 through the tree's edit box before any row is
                    // selected.
                    f.oEdt.Nodes[0].Nodes[0].BeginEdit();
                    U.Get<TextBox>(etv, "edit_text_box").Text = "sub2";
                    f.oEdt.Nodes[0].Nodes[0].EndEdit(false);
                    ocItem nv = null;
                    f.oEdt.NavStart += (x, e) => nv = e.ocItem;
                    // Selecting a row selects its folder and favorite in the editor, even after
                    // the rename.
                    lv.Items.Cast<rItem>().Single(r => r.Text == "n2").Selected = true;
                    Assert.Equal("sub2", etv.SelectedNode.Text);
                    Assert.Equal("n2", elv.SelectedItems.Cast<ocItem>().Single().Text);
                    // Enter on the row list raises the editor's NavStart for that favorite.
                    U.Call(f.oRs, "LVR_KeyPress", lv, new KeyPressEventArgs('\r'));
                    Assert.Equal("n2", nv.Text);
                    //行の削除
                    U.Call(f.oRs, "ResDelMenu_Click", lv, EventArgs.Empty);
                    var tr = R<Trush>(f, "TNs");
                    // Deleting a row moves its favorite to the trash and drops it from the group,
                    // the check node's rows and the editor.
                    Assert.Equal("n2", tr.Items.Single().Text);
                    Assert.Equal("n3,nf", Txt(g.Items));
                    Assert.Equal("n3,nf", Txt(ck.Items));
                    Assert.DoesNotContain(All(f.oEdt.Nodes.Cast<ocNode>()), o => o.Text == "n2");
                    //グループの削除
                    g.ContextMenuStrip.Items[0].PerformClick();
                    // The group delete trashes its two remaining favorites and leaves the check
                    // node without groups; only ok remains in the editor.
                    Assert.Equal(3, tr.Items.Count);
                    Assert.Empty(ck.Nodes);
                    Assert.Equal("ok", All(f.oEdt.Nodes.Cast<ocNode>()).Single().Text);
                    //ゴミ箱から元に戻す
                    tv.SelectedNode = tr;
                    foreach (ListViewItem i in lv.Items) i.Selected = true;
                    // Restoring every row empties the trash, which removes its node from the tree.
                    U.Call(f.oRs, "TrBackMenu_Click", lv, EventArgs.Empty);
                    Assert.Null(tr.TreeView);
                    Assert.Equal("n2,n3,nf,ok", string.Join(",", All(f.oEdt.Nodes.Cast<ocNode>()).Select(i => i.Text).OrderBy(x => x)));
                    // Restored favorites keep their status, so they reappear in the missing-page
                    // group.
                    Assert.Equal("ページがありません=n2,n3,nf", Grp(ck));
                    //フォルダの削除(エディタから)も結果から消える
                    U.Call(f, "oEdt_Trushed", f.oEdt, new OCEvntArgs((ocNode)f.oEdt.Nodes[0].Nodes[0]));
                    // Trashing the sub2 folder from the editor takes its two favorites out of the
                    // results, leaving nf.
                    Assert.Equal("ページがありません=nf", Grp(ck));
                    Assert.Equal("nf", Txt(ck.Items));
                    //閉じる
                    ck.ContextMenuStrip.Items[0].PerformClick();
                    // Closing through the check node's first menu item removes it from the tree.
                    Assert.Null(ck.TreeView);
                }
            }
        }

        [Fact]
        public void ResultsAreSavedAndReadBack() {
            string d = U.Tmp();
            using (var s = new Srv()) {
                // apple gets a 404, b succeeds, and c is on another host so it forms no domain
                // group.
                U.Url(d, "apple", s.Base + "s404");
                U.Url(d, "b", s.Base + "x");
                U.Url(Path.Combine(d, "sub"), "c", "http://h2.example/");
                using (var b = U.Answer(DialogResult.OK)) {
                    using (var f = Frm(d)) {
                        Go(f, b, "GoBtn");
                        U.Call(f, "WDNSMenu_Click", f, EventArgs.Empty);
                        // A search for apple adds a search node, and c is then trashed, so four
                        // result nodes exist when the window closes.
                        f.oRs.Find("apple");
                        U.Call(f, "oEdt_Trushed", f.oEdt, new OCEvntArgs(It(f, "c")));
                        f.Close();
                    }
                    // No folder argument: the window restores the previous session from the
                    // configuration folder that Frm set, since the environment variable is still
                    // in place.
                    using (var f = new MainFrm(new string[0])) {
                        f.Show();
                        var tv = R<TreeView>(f, "TVR");
                        // Nodes come back in their saved order with their titles.
                        Assert.Equal("問題|重複|検索：apple|ゴミ箱", string.Join("|", tv.Nodes.Cast<TreeNode>().Select(n => n.Text)));
                        Assert.Equal("ページがありません=apple", Grp(R<chker>(f, "CNs")));
                        Assert.Equal("c", R<Trush>(f, "TNs").Items.Single().Text);
                        //重複は保存されたモード(ドメイン)でやり直す
                        var w = R<WMark>(f, "WNs");
                        Assert.Equal("127.0.0.1=apple,b", Grp(w));
                        f.oRs.Rflesh();
                        // Refreshing regroups with the saved domain mode, giving the same result.
                        Assert.Equal("127.0.0.1=apple,b", Grp(w));
                        Assert.Equal("apple", Txt(((findn)tv.Nodes[2]).Items));
                        // The status from the first session is restored with the favorite.
                        Assert.Equal(oStat.e_page, It(f, "apple").Status.ocStat);
                    }
                }
            }
        }

        //例外セット: 加えたものは外せ、フォルダは名前の頭が同じ隣のフォルダを含まない
        [Fact]
        public void ExclusionsRemoveWhatWasAddedAndKeepToTheirFolder() {
            string d = U.Tmp();
            U.Url(Path.Combine(d, "s"), "a", "http://127.0.0.1:1/a");
            U.Url(Path.Combine(d, "s2"), "b", "http://127.0.0.1:1/b");
            using (var f = Frm(d)) {
                var x = new exlst();
                ocItem a = It(f, "a"), b = It(f, "b");
                // Adding a favorite by URL and removing it by the same kind both report true and
                // leave the list empty.
                Assert.True(x.Add(a, exst.url) && x.remov(a, exst.url) && x.Items.Count == 0);
                x.Add(a.Par);
                // Excluding folder s covers a but not b, whose folder s2 merely begins with s.
                Assert.True(x.exist(a) && !x.exist(b) && !x.exist(b.Par));
            }
        }

        //ブラウザ画面から来る状態(ocUrl)と結果のグループ
        [Theory]
        [InlineData(404, oStat.e_page, "HTTP_STATUS_NOT_FOUND")]
        [InlineData(503, oStat.w_svr, "HTTP_STATUS_SERVICE_UNAVAIL")]
        [InlineData(401, oStat.suc, "HTTP_STATUS_DENIED")]
        [InlineData(unchecked((int)0x800C0005), oStat.e_dns, "INET_E_RESOURCE_NOT_FOUND")]
        [InlineData(0x800C0005L, oStat.e_dns, "INET_E_RESOURCE_NOT_FOUND_hex")]
        [InlineData(unchecked((int)0x800C0019), oStat.w_ssl, "INET_E_INVALID_CERTIFICATE")]
        [InlineData(unchecked((int)0x800C000B), oStat.w_rmt, "INET_E_CONNECTION_TIMEOUT")]
        [InlineData("x", oStat.e_unkw, "エラーコードの取得に失敗しました。")]
        public void NavigateErrorCodeMapsToStatus(object c, oStat st, string m) {
            // The code may arrive as int, long or string; each case asserts the resulting status
            // and message, with 401 counted as success and a non-numeric code as unknown.
            var u = new ocUrl("http://nothing.invalid/", c, true);
            Assert.Equal(st, u.ocStat);
            Assert.Equal(m, u.Msg);
        }

        [Fact]
        public void StatusChangeFromBrowserMovesRowToItsGroup() {
            string d = U.Tmp();
            using (var s = new Srv()) {
                U.Url(d, "nf", s.Base + "s404");
                U.Url(d, "sv", s.Base + "s503");
                using (var f = Frm(d))
                using (var b = U.Answer(DialogResult.OK)) {
                    Go(f, b, "GoBtn");
                    var ck = R<chker>(f, "CNs");
                    object bw = U.Get<object>(f, "obwsr");
                    ocItem nf = It(f, "nf"), sv = It(f, "sv");
                    // Groups appear as server warning then missing page.
                    Assert.Equal("サーバーの警告=sv;ページがありません=nf", Grp(ck));
                    //URLだけ変えた(状態なし)ときはそのまま
                    nf.Ud(new Uri(s.Base + "s404/z"));
                    // Only the URL changed and no new status was set, so the grouping stays.
                    U.Call(f, "obwsr_URLChenged", bw, new OCEvntArgs(nf));
                    Assert.Equal("サーバーの警告=sv;ページがありません=nf", Grp(ck));
                    // A new status built from an error code moves nf to the missing-domain group,
                    // and its row tooltip follows the new message.
                    nf.Status = new ocUrl(s.Base + "s404/z", unchecked((int)0x800C0005), true);
                    nf.imgset();
                    U.Call(f, "obwsr_StatChnged", bw, new OCEvntArgs(nf));
                    Assert.Equal("サーバーの警告=sv;ドメインがありません=nf", Grp(ck));
                    Assert.Equal(nf.Status.Msg, ck.Items.Single(r => r.Text == "nf").ToolTipText);
                    // A status given directly as a page error with a message moves sv out of the
                    // server group.
                    sv.Status = new ocUrl(s.Base + "s503", oStat.e_page, "HTTP 404 未検出");
                    sv.imgset();
                    U.Call(f, "obwsr_StatChnged", bw, new OCEvntArgs(sv));
                    Assert.Equal("ページがありません=sv;ドメインがありません=nf", Grp(ck));
                    // A success status removes sv from the results altogether, leaving one row.
                    sv.Status = new ocUrl(s.Base + "x", "読み込みました。");
                    sv.imgset();
                    U.Call(f, "obwsr_StatChnged", bw, new OCEvntArgs(sv));
                    Assert.Equal("ドメインがありません=nf", Grp(ck));
                    Assert.Single(ck.Items);
                }
            }
        }
    }
}
