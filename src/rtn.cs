using System.Collections.Generic;

namespace OC {
    //rItemの保存形
    public class ritm {
        public string Text { get; set; }
        public string Pas { get; set; }
        public string ImageKey { get; set; }
        public string ToolTipText { get; set; }
        public ritm() { }
        internal ritm(rItem r) { Text = r.Text; Pas = r.Pas; ImageKey = r.ImageKey; ToolTipText = r.ToolTipText; }
    }

    //rsNodeの保存形
    public class rnd {
        public string Text { get; set; }
        public oStat Stat { get; set; }
        public List<ritm> Items { get; set; }
        public rnd() { Items = new List<ritm>(); }
        internal rnd(rsNode n) : this() {
            Text = n.Text; Stat = n.Stat;
            foreach (rItem r in n.Items) Items.Add(new ritm(r));
        }
    }

    //結果のトップノードの保存形
    public class rtn {
        public List<ritm> Items { get; set; }
        public List<rnd> Nodes { get; set; }
        public rtn() { Items = new List<ritm>(); Nodes = new List<rnd>(); }
        internal rtn(rTopNode t) : this() {
            foreach (rItem r in t.Items) Items.Add(new ritm(r));
            foreach (rsNode n in t.Nodes) Nodes.Add(new rnd(n));
        }
    }
}
