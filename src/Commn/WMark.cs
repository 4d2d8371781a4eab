/*
 * Finds items that share a URL, a host name or a title and shows each such set as a group node.
 * WSync gathers the items of every folder in the given tree, Grp turns each key held by two or
 * more items into a group, and md keeps the mode so that WSyncR and Imp can repeat it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace OC.Commn {
    //重複
    class WMark : rTopNode {
        oStat md = oStat.wm_url;     //最後のモード
        internal event EventHandler rsTrush;

        internal override string desc {
            get {
                if (Nodes.Count == 0) return "重複は見つかりませんでした。";
                // This counts the groups and then every entry in every group: three items sharing
                // one URL give 1組の重複(3件).
                return Nodes.Count.ToString("0組の重複(") + Items.Count.ToString("0件)");
            }
        }

        internal WMark(ref TreeView t) : base(ref t, rType.WR) { }

        void Trush(object s, EventArgs e) { if (rsTrush != null) rsTrush(s, e); }

        internal void Imp(rtn t) {
            Imp(t, Trush);
            //保存されたモードでやり直す
            if (Nodes.Count > 0) md = ((rsNode)Nodes[0]).Stat;
        }

        //開いているすべてのお気に入りをまとめる
        internal void WSync(oStat m, TreeNodeCollection tn) {
            md = m;
            Clear();
            var l = new List<ocItem>();
            foreach (ocNode n in tn) All(n, l);
            // With wm_all, all three passes run, so one item can sit in several groups. For
            // example, two items with the same URL also share a host, which gives two groups and
            // four entries in Items.
            if (m == oStat.wm_url || m == oStat.wm_all) Grp(l, m, o => o.Fav.Url.AbsoluteUri);
            if (m == oStat.wm_dns || m == oStat.wm_all) Grp(l, m, o => o.Fav.Url.DnsSafeHost);
            if (m == oStat.wm_nm || m == oStat.wm_all) Grp(l, m, o => o.Text);
            SetTV();
            OnMsg(desc);
        }
        //編集後に同じモードでやり直し、なくなれば閉じる
        internal void WSyncR(TreeNodeCollection tn) {
            if (TreeView == null) return;
            WSync(md, tn);
            RmvTV();
        }

        static void All(ocNode n, List<ocItem> l) {
            l.AddRange(n.Items);
            foreach (ocNode c in n.Nodes) All(c, l);
        }
        void Grp(List<ocItem> l, oStat m, Func<ocItem, string> k) {
            var d = new Dictionary<string, List<ocItem>>();
            // ks keeps the keys in first-seen order, so the groups follow the order of the tree
            // rather than the dictionary's order.
            var ks = new List<string>();
            foreach (ocItem o in l) {
                string s = k(o);
                // An empty key is skipped, so an item whose URL has no host is never grouped by
                // host.
                if (string.IsNullOrEmpty(s)) continue;
                if (!d.ContainsKey(s)) { d[s] = new List<ocItem>(); ks.Add(s); }
                d[s].Add(o);
            }
            foreach (string s in ks) {
                if (d[s].Count < 2) continue;
                rsNode r = null;
                foreach (ocItem o in d[s]) {
                    var i = new rItem(o);
                    Items.Add(i);
                    if (r == null) { r = new rsNode(i, m, Trush, false); r.Text = s; Nodes.Add(r); }
                    else r.Items.Add(i);
                }
            }
        }
    }
}
