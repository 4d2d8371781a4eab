/*
 * A tree node that holds deleted list items and subtree nodes. SetTV attaches it to the owning
 * TreeView only when it is non-empty, and RmvTV detaches it and raises Closed once it is empty. GO
 * moves entries in. Back takes entries out and raises the TRBacked handlers, Clear(TopNode) drops
 * the entries that belong to one top node, and both end with RmvTV. Imp and Exp convert its
 * contents to and from ocn, and its context menu restores the whole trash or a single trashed
 * node.
 */
using System;
using System.Windows.Forms;

namespace OC {
    //ゴミ箱ラベル
    class Trush : ocNode , IResTopNode {
        EventHandler<OCEvntArgs> trBacked;    //ごみ箱からバックなどの戻されたfav
        TreeView tv;                    //親であるTreeView

        //新しきTrushを作成
        internal Trush(ref TreeView t) : base("ゴミ箱") {
            ImageKey = "TR";
            SelectedImageKey = "TR_";
            tv = t;
            ToolTipText = "ゴミ箱の中身は「上書き保存」をすると削除されます。保持は出来ませんのでご注意ください。";
            ContextMenuStrip = new ContextMenuStrip();
            ContextMenuStrip.ShowImageMargin = false;
            ContextMenuStrip.Items.Add("元に戻す");
            ContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(ContextMenuStrip_Opening);
            ContextMenuStrip.Items[0].Click += new EventHandler(TrBack_Click);
        }

        //指定されていればBackを呼ぶ
        internal event EventHandler<OCEvntArgs> TRBacked {add {trBacked += value;} remove {trBacked -= value;}}

        //回復処理中//
        internal bool chking { get; set; }

        //ゴミ箱へ追加するとき
        internal void GO(ocItem o) {
            o.Selected = false;
            Items.Add(o);
            SetTV();
            o.Remove();
        }
        internal void GO(ocNode n) { 
            Nodes.Add(n);
            // Menus are stripped from the whole added subtree and then only its root gets the
            // trash menu, so restore is offered per trashed node, not per child.
            CutTMS(LastNode);
            LastNode.ContextMenuStrip = ContextMenuStrip;
            SetTV();
        }
        void CutTMS(ocNode n) {
            n.ContextMenuStrip = null;
            for(int i = 0; i < n.Nodes.Count; i++) CutTMS((ocNode)n.Nodes[i]);
        }
        
        //一括回復
        internal void Back() {
            // Handlers get null args; Clear runs afterwards, and RmvTV only detaches the node if
            // that left it empty.
            if (trBacked != null) trBacked(this, null);
            Clear();
            RmvTV();
        }
        internal void Back(ocItem o) {
            // With no TRBacked handler the entry stays in the trash; handlers receive a TrCpy copy
            // of the item rather than the trashed instance.
            if (trBacked == null) return;
            Items.Remove(o);
            trBacked(this, new OCEvntArgs(o.TrCpy()));
            RmvTV();
        }
        internal void Back(ocNode n) {
            if (trBacked == null) return;
            Nodes.Remove(n);
            trBacked(this, new OCEvntArgs(n));
            RmvTV();
        }

        //TrushをImportする
        internal void Imp(TreeNodeCollection tn, ocn t, ImageList il) {
            Clear();
            if (t == null) return;
            foreach(oci o in t.itms) Items.Add(new ocItem(o, il));
            foreach(ocn b in t.nds) Nodes.Add(new ocNode(b, il));
            // Parents are resolved by stored path against tn, so the live tree must already be
            // imported when this runs.
            foreach(ocItem o in Items) o.SetPar(tn);
            foreach(ocNode n in Nodes) {
                n.SetPar(tn);
                n.ContextMenuStrip = ContextMenuStrip;
            }
            SetTV();
        }
        //TrushをExportする
        internal ocn Exp() {
            return new ocn(this);
        }

        //toolstrip用回復
        void TrBack_Click(object s, EventArgs e) {
            TreeNode t = selnode(s);
            if (t == null) return;
            // Only the trash itself or a node of exactly type ocNode is restored from the menu;
            // items and ocNode subclasses are ignored.
            if (t.Equals(this)) Back();
            else if (t.GetType()==typeof(ocNode)) Back((ocNode)t);
        }
        TreeNode selnode(object s) {
            var m = (ContextMenuStrip)((ToolStripMenuItem)s).Owner;
            if(m == null) return null;
            // The menu's screen position is converted to tree coordinates to find the node it was
            // opened on, and that node is then selected.
            var t = TreeView.GetNodeAt(TreeView.PointToClient(m.Bounds.Location));
            if(t == null) return null;
            TreeView.SelectedNode = t;
            return t;
        }
        void ContextMenuStrip_Opening(object s, System.ComponentModel.CancelEventArgs e) {
            e.Cancel = chking;
        }

        //条件
        //空かどうか
        internal bool Empty { get { return Items.Count == 0 && Nodes.Count == 0; } }

        //消去可能なとき通知
        internal event EventHandler Closed;
        internal void RmvTV() {
            if (!Empty) return;
            tv.Nodes.Remove(this);
            if (Closed != null) Closed(this, new EventArgs());
        }
        internal void SetTV() {
            if (Empty || TreeView != null) return;
            for (int i = 0; i < tv.Nodes.Count; i++)
                if (RType < ((IResTopNode)tv.Nodes[i]).RType) {
                    tv.Nodes.Insert(i, this);
                    return;
                }
            tv.Nodes.Add(this);
        }

        //指定されたノードを所有するかどうかとクリア
        internal bool Contain(TopNode n) {
            foreach (ocItem o in Items)
                if (o.Par.ParRoot.Equals(n)) return true;
            foreach (ocNode b in Nodes)
                if (b.ParRoot.Equals(n)) return true;
            return false;
        }
        internal void Clear(TopNode n) {
            // Iterates backwards so that removing an entry does not shift the indexes still to be
            // visited.
            for (int i = Items.Count - 1; i >= 0; i--) {
                ocItem o = Items[i];
                if (o.Par.ParRoot.Equals(n)) Items.Remove(o);
            }
            for (int i = Nodes.Count - 1; i >= 0; i--) {
                ocNode b = (ocNode)Nodes[i];
                if (b.ParRoot.Equals(n)) Nodes.Remove(b);
            }
            RmvTV();
        }

        //TreeViewの並び順用
        public rType RType { get { return rType.TR; } }
    }
}
