/*
 * Searches the title and URL of every item in a folder tree for the query's words and collects the
 * matches. Find stores the query and the node text, FindR clears the results and reruns the search
 * so it can be repeated after edits, and Fd walks each folder recursively.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace OC.Commn {
    //検索
    class findn : rTopNode {
        internal string ftx { get; private set; }

        internal override string desc {
            get {
                if (Items.Count == 0) return "「" + ftx + "」は見つかりませんでした。";
                return "「" + ftx + "」" + Items.Count.ToString("0件見つかりました。");
            }
        }

        internal findn(ref TreeView t) : base(ref t, rType.FD) { }
        //保存された検索の復元
        internal findn(ref TreeView t, TreeNodeCollection tn, EventHandler h, string f) : this(ref t) { Find(tn, h, f); }

        //空白区切りの語をAND、間に or があればOR
        internal void Find(TreeNodeCollection tn, EventHandler h, string f) {
            ftx = f;
            Text = "検索：" + f;
            FindR(tn, h);
            SetTV();
        }
        //編集後にやり直し
        internal void FindR(TreeNodeCollection tn, EventHandler h) {
            Clear();
            var w = new List<string>(ftx.Split(new char[] { ' ', '　' }, StringSplitOptions.RemoveEmptyEntries));
            // Any "or" token, in any letter case, switches the whole query to OR and is dropped
            // from the word list: "a or b c" matches items that contain a, b or c.
            bool or = w.RemoveAll(s => s.Equals("or", StringComparison.OrdinalIgnoreCase)) > 0;
            // A query made only of spaces or "or" leaves Items empty and posts no message.
            if (w.Count == 0) return;
            foreach (ocNode n in tn) Fd(n, w, or);
            OnMsg(desc);
        }
        void Fd(ocNode n, List<string> w, bool or) {
            foreach (ocItem o in n.Items) {
                string s = o.Text + " " + o.Fav.Url;
                int c = w.FindAll(x => s.IndexOf(x, StringComparison.CurrentCultureIgnoreCase) >= 0).Count;
                if (or ? c > 0 : c == w.Count) Items.Add(new rItem(o));
            }
            foreach (ocNode c in n.Nodes) Fd(c, w, or);
        }
    }
}
