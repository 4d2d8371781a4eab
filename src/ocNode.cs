/*
 * Models bookmark folders as TreeView nodes. Each ocNode holds its own list of items plus child
 * nodes, and tracks its logical parent through Par and the ParFullPath string separately from the
 * TreeView Parent. Edit-state flags set the text colour, and any change pushes a modified flag up
 * to the parent or the root. New and copied folders and items get unique "(n)" suffixed names.
 * TopNode is the root for one bookmark source: it loads a label and icon according to its bType
 * and can put items or folders taken out of the tree back under their recorded parent path,
 * creating missing folders and merging by name.
 */
#define notest
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace OC
{
    class ocNode : TreeNode
    {
        internal DateTime Crate { get; set; }            //作成日時
        internal List<ocItem> Items { get; set; }        //FavLiレベルはお気に入りリストに。それ以外はフォルダリストに。
        /// <summary>
        /// Par is set by the constructors or by SetPar, not by TreeView insertion, so it can differ
        /// from Parent.
        /// </summary>
        internal ocNode Par { get; set; }                //親ノードへの参照
        /// <summary>
        /// Holds the parent's FullPath at creation or load time. FindPar uses it to re-link Par,
        /// and Rn rewrites it for descendants.
        /// </summary>
        internal string ParFullPath { get; set; }        //元の親のフルパス
        internal string OldPas { get; set; }             //編集モード使用時リネームファイル用
        internal DateTime Modif { get; set; }            //最終更新日、MFブックマーク使用時

        /// <summary>
        /// Follows the TreeView Parent chain. The cast assumes every ancestor is an ocNode.
        /// </summary>
        internal ocNode Root { get { if (Parent == null) { return this; } return ((ocNode)Parent).Root; } }

        /// <summary>
        /// Follows Par rather than Parent, so it still reaches a top node for a node that is not
        /// attached to a TreeView.
        /// </summary>
        internal ocNode ParRoot { get { if (Par == null) { return this; } return Par.ParRoot; } }

        private bool ext { get; set; }
        internal ocNode LastNode { get { return (ocNode)base.LastNode; } }

        internal int Count { get { return Items.Count; } }

        public string desc
        {
            get
            {
                var ct = Count;
                var ctN = Nodes.Count;
                var ctl = getCount();
                return ct.ToString("お気に入り：0個　") + (ctN > 0 ? "フォルダ：" + ctN.ToString("0個") + "(お気に入り：" + ctl.ToString("0個)") + "　合計：" + (Count + getCount()).ToString("0個") : "");
            }
        }
        /// <summary>
        /// Sums the items of every descendant, but not this node's own items.
        /// </summary>
        protected int getCount()
        {
            var rtn = 0;
            foreach (ocNode on in Nodes)
            {
                rtn += on.getCount();    //再起
                rtn += on.Count;
            }
            return rtn;
        }

        private EditMode em = new EditMode();
        protected ocNode()
        {
            Items = new List<ocItem>();
            ForeColor = SystemColors.ControlText;
        }

        /// <summary>
        /// Name holds the directory's full path, while Text is only its last segment.
        /// </summary>
        internal ocNode(ocNode pr, System.IO.DirectoryInfo di) : this()
        {
            if (pr != null) { Par = pr; ParFullPath = pr.FullPath; }
            Text = di.Name;
            Name = di.FullName;
            Crate = di.CreationTime;
        }


        /// <summary>
        /// Name becomes a combined path only when the parent has a non-empty Name; otherwise it is
        /// empty. With a null parent, Par and Name are left unset.
        /// </summary>
        internal ocNode(ocNode pr, string dn, DateTime cr) : this()
        {
            Text = dn;
            if (pr != null)
            {
                Par = pr;
                ParFullPath = pr.FullPath;
                Name = string.IsNullOrEmpty(pr.Name) ? "" : System.IO.Path.Combine(pr.Name, dn);
            }
            Crate = cr;
            ImageKey = "non";
            SelectedImageKey = "non";
        }

        internal ocNode(ocNode pr, string dn, DateTime cr, DateTime mf, bool tbr) : this(pr, dn, cr)
        {
            Modif = mf;
            MF_att_Tbr = tbr;
        }

        internal bool MF_att_Tbr { get; set; }


        internal ocNode(string nm) : this(null, nm, DateTime.Now) { }

        internal ocNode(ocNode pr, ocItem o)
        {
        }

        internal ocNode(ocNode pr, ocNode o)
        {
        }


        /// <summary>
        /// Used only by Add() for a new folder. Setting add also marks the parent modified, which
        /// works because the chained constructor has already set Par.
        /// </summary>
        private ocNode(string nm, ocNode pr) : this(pr, nm, DateTime.Now)
        {
            ContextMenuStrip = pr.ContextMenuStrip;
            Ref();
            pr.Expand();
            add = true;
        }


        //受け取ったocnをロード
        internal ocNode(ocn n, ImageList il) : this()
        {
            Text = n.Text;
            Name = n.Name;
            OldPas = n.OldName;
            mdset(n.em);
            ParFullPath = n.ParFullPath;
            Crate = n.Crate;
            Modif = n.Modif;
            MF_att_Tbr = n.MF_att_Tbr;
            foreach (var i in n.itms)
            {
                Items.Add(new ocItem(i, il));
            }
            foreach (var nd in n.nds)
            {
                Nodes.Add(new ocNode(nd, il));
            }
            Ref();
        }

        //コピー用のコンストラクタ
        private ocNode(ocNode p, ocNode n, string nn) : this()
        {
            Crate = n.Crate;
            Text = nn;
            Name = n.Name;
            ImageKey = n.ImageKey;
            SelectedImageKey = n.SelectedImageKey;
            ToolTipText = n.ToolTipText;
            Par = p;
            if (p != null) { ParFullPath = p.FullPath; }
            OldPas = string.IsNullOrEmpty(n.OldPas) ? n.Name : n.OldPas;
            ContextMenuStrip = n.ContextMenuStrip;
            mdset(n.em);
        }

        /// <summary>
        /// Only when Par is still null, searches each top-level node for one whose path equals
        /// ParFullPath and stops at the first hit. It then links every item and descendant the same
        /// way and refreshes the icon.
        /// </summary>
        internal void SetPar(TreeNodeCollection tn)
        {
            foreach (ocNode ptn in tn)
            {
                if (Par != null) { break; }
                Par = ptn.FindPar(ParFullPath);
            }
            foreach (ocItem itr in Items)
            {
                itr.SetPar(tn);
            }
            foreach (ocNode ndt in Nodes)
            {
                ndt.SetPar(tn);
            }
            setImg();
        }

        internal void SetMenu(ContextMenuStrip m)
        {
            ContextMenuStrip = m;
            foreach (ocNode on in Nodes)
            {
                on.ContextMenuStrip = m;
                on.SetMenu(m);
            }
        }

        /// <summary>
        /// Clears edit flags bottom-up. Emptying OldPas makes the next Rn record the current Name
        /// as the original.
        /// </summary>
        internal void MdfClear()
        {
            foreach (var i in Items)
            {
                i.clear();
            }
            foreach (ocNode n in Nodes)
            {
                n.MdfClear();
            }
            clear();
            OldPas = "";
        }

        internal void Ref()
        {
            setImg();
            setTips();
        }

        /// <summary>
        /// Icon priority is excluded, then has items, then has only subfolders, then empty. TopNode
        /// keeps the icon that SetIcon gave it.
        /// </summary>
        private void setImg()
        {
            if (this.GetType() == typeof(TopNode)) return;

            if (ext)
            {
                ImageKey = "w_thrw";
                SelectedImageKey = "w_thrw_";
                return;
            }

            if (Items.Count > 0)
            {
                ImageKey = "in";
                SelectedImageKey = "in_";
            }
            else if (Nodes.Count > 0)
            {
                ImageKey = "on";
                SelectedImageKey = "on_";
            }
            else
            {
                ImageKey = "non";
                SelectedImageKey = "non_";
            }
        }
        private void setTips()
        {
            if (this.GetType() == typeof(TopNode)) return;

            if (ext)
            {
                // Year 1 means Crate was never set, so a dash is shown instead of a time.
                ToolTipText = "対象外です。(作成日時：" + (Crate.Year != 1 ? Crate.ToString("yyyy/MM/dd HH:mm:ss") : " - ") + ")";
                return;
            }
ToolTipText = "作成日時：" + (Crate.Year != 1 ? Crate.ToString("yyyy/MM/dd HH:mm:ss") : " - ");
        }

        internal void Clear()
        {
            Items.Clear();
            Nodes.Clear();
        }

        /// <summary>
        /// Descends only into children whose FullPath occurs anywhere in flp, compared
        /// case-insensitively. The final match needs exact, case-sensitive equality. An empty path
        /// returns null.
        /// </summary>
        internal ocNode FindPar(string flp)
        {
            if (string.IsNullOrEmpty(flp)) { return null; }
            //自身がそうか
            if (flp == FullPath) { return this; }
            foreach (ocNode nd in Nodes)
            {
                if (flp.IndexOf(nd.FullPath, StringComparison.CurrentCultureIgnoreCase) >= 0)
                {
                    ocNode r = nd.FindPar(flp);
                    if (r != null) { return r; }
                }
            }return null;
        }

        /// <summary>
        /// Depth-first search that returns the first item whose parent path and Fav name both
        /// match.
        /// </summary>
        internal ocItem FindItm(oci o)
        {
            foreach (ocItem oi in Items)
            {
                if (oi.ParFullPath == o.ParFullPath && oi.Fav.Name == o.fv.Name)
                {
                    return oi;
                }
            }
            foreach (ocNode nd in Nodes)
            {
                var ri = nd.FindItm(o);
                if (ri != null) { return ri; }
            }return null;
        }

        internal ocItem FindItm(string par, string txt)
        {
            foreach (ocItem oi in Items)
            {
                if (oi.ParFullPath == par && oi.Text == txt)
                {
                    return oi;
                }
            }
            foreach (ocNode nd in Nodes)
            {
                var ri = nd.FindItm(par, txt);
                if (ri != null) { return ri; }
            }return null;
        }

        /// <summary>
        /// Searches only this node's own items, not its descendants.
        /// </summary>
        internal ocItem FindItm(string txt)
        {
            foreach (ocItem oi in Items)
            {
                if (oi.Text == txt) { return oi; }
            }return null;
        }



        /// <summary>
        /// The new node is built with this node as parent. Nodes.Add appends, so LastNode is the
        /// node just created.
        /// </summary>
        internal ocNode Add()
        {
            Expand();
            Nodes.Add(new ocNode(AdNName("新しいフォルダ"), this));
            Ref();
            return LastNode;
        }

        /// <summary>
        /// Deep copy. The top copy's name is made unique among this node's children. Items go
        /// through Addi and subfolders through a recursive Add, so names are deduplicated at every
        /// level.
        /// </summary>
        internal ocNode Add(ocNode n)
        {
            Nodes.Add(new ocNode(this, n, AdNName(n.Text)));
            var rn = LastNode;
            foreach (ocItem i in n.Items)
            {
                rn.Addi(i);
            }
            foreach (ocNode o in n.Nodes)
            {
                rn.Add(o);
            }
            Ref();
            return rn;
        }

        internal bool ConTainNode(string nm)
        {
            foreach (ocNode on in this.Nodes)
            {
                if (nm == on.Text)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Example: if "A" and "A(1)" already exist, the result is "A(2)". The comparison is exact
        /// and case-sensitive.
        /// </summary>
        private string AdNName(string t)
        {
            if (!ConTainNode(t)) { return t; }
            var val = 1;
            while (ConTainNode(t + val.ToString("(0)")))
            {
                val++;
            }
            return t + val.ToString("(0)");
        }
        internal ocItem Addi()
        {
            var rt = new ocItem(AdItmName("新しいお気に入り"), this);
            Items.Add(rt);
            Ref();
            return rt;
        }

        /// <summary>
        /// The copy is renamed with AdItmName's suffix when its text clashes with an existing item.
        /// </summary>
        internal ocItem Addi(ocItem o)
        {
            var rt = o.Cpy(AdItmName(o.Text), this);
            Items.Add(rt);
            Ref();
            return rt;
        }

        internal bool Contain(string nm)
        {
            foreach (ocItem itm in this.Items)
            {
                if (nm == itm.Text)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Same numbering scheme as AdNName, applied to this node's items.
        /// </summary>
        internal string AdItmName(string t)
        {
            if (!Contain(t)) { return t; }
            var val = 1;
            while (Contain(t + val.ToString("(0)")))
            {
                val++;
            }
            return t + val.ToString("(0)");
        }

        /// <summary>
        /// Setting Mdf also marks the root modified.
        /// </summary>
        internal void Del(ocItem o)
        {
            Items.Remove(o);
            Mdf = true;
            Ref();
        }

        internal void Del(ocNode n)
        {
            Nodes.Remove(n);
            Mdf = true;
            Ref();
        }



        /// <summary>
        /// Ignores an empty name or the current name. OldPas is recorded only on the first rename.
        /// Name is rewritten by replacing the trailing Text, for example "C:\Fav\Old" with Text
        /// "Old" and new name "New" becomes "C:\Fav\New"; if Name does not end with Text, every
        /// occurrence is replaced. Descendant paths are refreshed afterwards because FullPath
        /// changes with Text.
        /// </summary>
        internal void Rn(string nn)
        {
            if (string.IsNullOrEmpty(nn) || Text.Equals(nn)) return;
            if (!string.IsNullOrEmpty(Name))
            {
                if (string.IsNullOrEmpty(OldPas))
                {
                    OldPas = Name;
                }
                if (string.IsNullOrEmpty(Text)) { Name += nn; }
                else if (Name.EndsWith(Text, StringComparison.Ordinal)) { Name = Name.Substring(0, Name.Length - Text.Length) + nn; }
                else { Name = Name.Replace(Text, nn); }
            }
            Text = nn;
            pfpReplace(this);
            ren = true;
        }

        /// <summary>
        /// Sets each item's and child's ParFullPath to its owner's current FullPath, all the way
        /// down.
        /// </summary>
        private static void pfpReplace(ocNode n)
        {
            foreach (var itm in n.Items)
            {
                itm.ParFullPath = n.FullPath;
            }
            foreach (ocNode nds in n.Nodes)
            {
                nds.ParFullPath = n.FullPath;
                pfpReplace(nds);
            }
        }

        /// <summary>
        /// Only turns flags on and never clears them. Each setter it goes through recolours the
        /// node and marks the parent.
        /// </summary>
        private void mdset(EditMode m)
        {
            if (m.Mdf) { Mdf = true; }
            if (m.rename) { ren = true; }
            if (m.move) { mov = true; }
            if (m.copy) { cpy = true; }
            if (m.add) { add = true; }
            if (m.update) { ud = true; }
        }

        /// <summary>
        /// Cut state is stored as the text colour itself. Any later ColorSet overwrites that
        /// colour, so a flag change ends the cut state.
        /// </summary>
        internal bool cut { get { return ForeColor == Color.Gainsboro; } set { if (value) { ForeColor = Color.Gainsboro; } else { ForeColor = SystemColors.ControlText; } } }
        /// <summary>
        /// Setting any of these flags to true marks Par modified. Every set recolours the node.
        /// </summary>
        internal bool ren { get { return em.rename; } set { em.rename = value; if (value && Par != null) Par.Mdf = true; ColorSet(); } }
        internal bool mov { get { return em.move; } set { em.move = value; if (value && Par != null) Par.Mdf = true; ColorSet(); } }
        internal bool cpy { get { return em.copy; } set { em.copy = value; if (value && Par != null) Par.Mdf = true; ColorSet(); } }
        internal bool add { get { return em.add; } set { em.add = value; if (value && Par != null) Par.Mdf = true; ColorSet(); } }
        internal bool ud { get { return em.update; } set { em.update = value; if (value && Par != null) Par.Mdf = true; ColorSet(); } }
        /// <summary>
        /// Returns early when the value is unchanged, which limits repeated propagation. A true
        /// value marks the TreeView Root, not the Par chain, and only when Par is non-null.
        /// </summary>
        internal bool Mdf
        {
            get { return em.Mdf; }
            set
            {
                if (em.Mdf == value) { return; }
                em.Mdf = value;
                if (value && Par != null && !Root.Equals(this)) { Root.Mdf = true; }
                ColorSet();
            }
        }

        /// <summary>
        /// Colour priority is add, copy, move, rename, update, then modified.
        /// </summary>
        private void ColorSet()
        {

            if (em.add) { ForeColor = Color.Goldenrod; }
            else if (em.copy) { ForeColor = Color.DarkRed; }
            else if (em.move) { ForeColor = Color.Purple; }
            else if (em.rename) { ForeColor = Color.DodgerBlue; }
            else if (em.update) { ForeColor = Color.DarkTurquoise; }
            else if (em.Mdf) { ForeColor = Color.ForestGreen; }
            else { ForeColor = SystemColors.ControlText; }
        }

        internal void clear()
        {
            em.clear();
            ForeColor = SystemColors.ControlText;
        }

        internal EditMode GetMode() { return em; }
        /// <summary>
        /// Copies the subtree without renaming. A failure is shown in the error dialog instead of
        /// being thrown.
        /// </summary>
        internal void Addo(ocNode n)
        {
            try
            {
                Nodes.Add(new ocNode(n));
            }
            catch (Exception e)
            {
                msgbx.eshow(e.Message, "ノードコピーに失敗しました。", e);
            }
        }
        /// <summary>
        /// Name, Par, ParFullPath and OldPas are not copied, so SetPar cannot link the copy by
        /// path.
        /// </summary>
        protected ocNode(ocNode n) : this()
        {
            Crate = n.Crate;
            Text = n.Text;
            Modif = n.Modif;
            MF_att_Tbr = n.MF_att_Tbr;
            em = n.em;
            foreach (ocItem i in n.Items)
            { Items.Add(i.Cpy()); }
            foreach (ocNode o in n.Nodes)
            { Nodes.Add(new ocNode(o)); }
        }


    }//class ocNode

    class TopNode : ocNode
    {
        internal bType BookMark { get; set; }

        /// <summary>
        /// Counts this root's own items plus every descendant's items.
        /// </summary>
        internal int aCount { get { return Count + getCount(); } }

        internal bool finding { get; set; }

        internal bool Ischked;

        internal DateTime rDate { get; set; }
        internal string head { get; set; }

        /// <summary>
        /// BookMark is set before Make because Make switches on it. SetIcon runs after Make because
        /// the IE case reads the Name that Make sets.
        /// </summary>
        internal TopNode(bType bm, string ps, ImageList nlst)
        {
            BookMark = bm;
            Make(ps);
            SetIcon(nlst);
        }
        internal TopNode(tpn t, ImageList nlst,ImageList ilst):base(t,ilst)
        {
            BookMark = t.bm;
            rDate = t.rDate;
            SetIcon(nlst);
            head = t.head;
            Ischked = t.Ischked;
        }
        /// <summary>
        /// For the file and directory types, Text and Crate stay unset when the path does not
        /// exist. BR uses the path as its label and clears Name.
        /// </summary>
        private void Make(string ps)
        {
            Name = ps;
            switch (BookMark)
            {
                case bType.IE:
                    FromDir();
                    break;
                case bType.BR:
                    Text = ps;
                    Name = "";
                    Crate = DateTime.Now;
                    break;
                case bType.IE_htm:
                case bType.MF:
                case bType.MF_json:
                case bType.CH:
                case bType.OP:
                    FromFile();
                    break;
            }
        }
        /// <summary>
        /// The IE key comes from Icn using the path; other types use fixed keys. Any bType without
        /// a case leaves ImageKey unchanged.
        /// </summary>
        internal void SetIcon(ImageList ilst)
        {
            switch (BookMark)
            {
                case bType.IE:
                    ImageKey = Icn.FSGetIcon(Name, ilst);
                    break;
                case bType.IE_htm:
                    ImageKey = "IE";
                    break;
                case bType.MF:
                    ImageKey = "MF";
                    break;
                case bType.MF_json:
                    ImageKey = "MF";
                    break;
                case bType.CH:
                    ImageKey = "CH";
                    break;
                case bType.OP:
                    ImageKey = "OP";
                    break;
                case bType.BR:
                    ImageKey = "none";
                    break;
            }
            SelectedImageKey = ImageKey;
            ToolTipText = Name;
        }
        private void FromDir()
        {
            var di = new System.IO.DirectoryInfo(Name);
            if (!di.Exists) { return; }
            Text = di.Name;
            Crate = di.CreationTime;
        }
        private void FromFile()
        {
            var fi = new System.IO.FileInfo(Name);
            if (!fi.Exists) { return; }
            Text = fi.Name;
            Crate = fi.CreationTime;
        }

        /// <summary>
        /// Returns null unless the item's Par chain leads to this root.
        /// </summary>
        internal ocNode TrBack(ocItem o)
        {
            if (!this.Equals(o.Par.ParRoot)) { return null; }
            return nSet(this, o);
        }
        /// <summary>
        /// A path that starts with the trash label is rebuilt on top of the item's parent
        /// ParFullPath. Descent appends a backslash so that "Top\A" matches "Top\A\B" but not
        /// "Top\AB". If the deeper call finds nothing, the next missing segment is created, added
        /// with Add (which copies it and may rename it), and the search retries inside the copy.
        /// The result is null when no child lies on the path.
        /// </summary>
        private ocNode nSet(ocNode n, ocItem o)
        {
            if (o.ParFullPath.StartsWith("ゴミ箱")) { o.ParFullPath = o.Par.ParFullPath + o.ParFullPath.Replace("ゴミ箱", null); }

            if (n.FullPath == o.ParFullPath)
            {
                n.Items.Add(o);
                n.Ref();
                return n;
            }


            foreach (ocNode nd in n.Nodes)
            {
                if ((o.ParFullPath + "\\").StartsWith(nd.FullPath + "\\"))
                {
                    var r = nSet(nd, o);
                    if (r == null)
                    {
                        var m = MakeNode(nd, o.ParFullPath);
                        m.add = true;
                        m.ContextMenuStrip = nd.ContextMenuStrip;
                        r = nSet(nd.Add(m), o);
                    }
                    return r;
                }
            }
            return null;
        }

        /// <summary>
        /// Example: a node at "Top\A" with path "Top\A\B\C" leaves "\B\C", then "B\C", and yields
        /// "B". The MF types also carry over Modif.
        /// </summary>
        private ocNode MakeNode(ocNode n, string ps)
        {
            var nn = ps.Replace(n.FullPath, null);
            if (nn.StartsWith("\\")) { nn = nn.TrimStart('\\'); }
            nn = nn.Split('\\')[0];
            switch (BookMark)
            {
                case bType.MF:
                case bType.MF_json:
                    return new ocNode(n, nn, n.Crate, n.Modif, false);
                default:
                    return new ocNode(n, nn, n.Crate);
            }
        }


        internal ocNode TrBack(ocNode o)
        {
            if (!this.Equals(o.ParRoot)) { return null; }
            return nSet(this, o);
        }
        /// <summary>
        /// Same descent as the item version, except a match merges the node instead of appending
        /// it.
        /// </summary>
        private ocNode nSet(ocNode n, ocNode o)
        {
            if (n.FullPath == o.ParFullPath)
            {
                Marge(n, o);
                return n;
            }
            foreach (ocNode nd in n.Nodes)
            {
                if ((o.ParFullPath + "\\").StartsWith(nd.FullPath + "\\"))
                {
                    var r = nSet(nd, o);
                    if (r == null) { r = nSet(nd.Add(MakeNode(nd, o.ParFullPath)), o); r.ContextMenuStrip = nd.ContextMenuStrip; nd.Ref(); }
                    return r;
                }
            }

            return null;
        }

        /// <summary>
        /// When a child with the same Text exists, o's subfolders and items are merged into it
        /// recursively. Otherwise o is deep-copied in through Add, which can rename it.
        /// </summary>
        private void Marge(ocNode n, ocNode o)
        {
            foreach (ocNode nd in n.Nodes)
            {
                if (nd.Text.Equals(o.Text))
                {
                    foreach (ocNode nds in o.Nodes)
                    {
                        Marge(nd, nds);
                    }
                    Marge(nd, o.Items);
                    return;
                }
            }
            n.Add(o).ContextMenuStrip = n.ContextMenuStrip;
            n.Ref();
            
        }

        /// <summary>
        /// An item with the same name and same URL is skipped. Same name with a different URL is
        /// added as a copy with the "(ゴミ箱戻し)" suffix, without carrying ren. An item with a new name
        /// is copied with all of its flags. Ref is not called here.
        /// </summary>
        private void Marge(ocNode n, List<ocItem> o)
        {
            foreach (ocItem itm in o)
            {
                bool ismg = false;
                foreach (ocItem oi in n.Items)
                {
                    if (oi.Text.Equals(itm.Text))
                    {
                        if (!oi.Fav.Url.Equals(itm.Fav.Url))
                        {
                            var cp = itm.Cpy(itm.Text + "(ゴミ箱戻し)", n);
                            cp.mdf = itm.mdf;
                            cp.add = itm.add;
                            cp.mov = itm.mov;
                            cp.cpy = itm.cpy;
                            cp.ud = itm.ud;
                            n.Items.Add(cp);
                        }
                        ismg = true;
                        break;
                    }
                }
                if (!ismg)
                {
                    var cp = itm.Cpy();
                    cp.mdf = itm.mdf;
                    cp.add = itm.add;
                    cp.ren = itm.ren;
                    cp.mov = itm.mov;
                    cp.cpy = itm.cpy;
                    cp.ud = itm.ud;
                    n.Items.Add(cp);
                }
            }
        }
    }
}
