/*
 * A list view row for one favourite that pairs an ocFav with its check status and its parent tree
 * node. imgset picks the icon and tooltip from the status. Edit flags kept in an EditMode set the
 * text color through ColorSet, and any flag set to true also marks the parent node modified when a
 * parent is set. Constructors cover new rows, copies that carry over the source's edit flags, and
 * rows imported from oci whose parent is attached later by SetPar. Two rows are equal when their
 * parent path and text match.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace OC {
    //編集単位
    class ocItem : ListViewItem {
        //編集単位のデータ//
        //編集単位のfav
        internal ocFav Fav { get; set; }
        //保存されているurlのステータス
        internal ocUrl Status { get; set; }
        //編集単位の親//
        //親
        internal ocNode Par { get; set; }
        //親のフルパス
        internal string ParFullPath { get; set; }

        bool ext { get; set; }

        //親のパスと名前で比較
        public override int GetHashCode() { return (ParFullPath + "\\" + Text).GetHashCode(); }
        /// <summary>
        /// Consistent with GetHashCode, which hashes the same parent path and text joined by a
        /// backslash; the exact type check means subclass instances are never equal.
        /// </summary>
        public override bool Equals(object obj) {
            if (obj == null || obj.GetType() != typeof(ocItem)) return false;
            ocItem o = (ocItem)obj;
            if (ParFullPath != o.ParFullPath) return false;
            return Text == o.Text;
        }

        internal void imgset() {
            ColorSet();
            // Without a status the row shows the no-status icon and the parent path; ColorSet runs
            // first, so the color is current on every path.
            if (Status == null)
            {
                ImageKey = "なし";
                tipset(ParFullPath);
                return;
            }
            tipset(Status.Msg);
            if (ext)
            {
                ImageKey = "w_thrw";
                return;
            }
            switch (Status.ocStat)
            {
                case oStat.suc:
                    // A successful check replaces the status message with the creation time, and
                    // uses the favourite's icon URL as the image key when icon data is present.
                    tipset(Fav.Crate.ToString("yyyy/MM/dd(ddd) HH:mm"));
                    if (!string.IsNullOrEmpty(Fav.Icn64))
                    {
                        // Each case returns early when the key is already set, so ImageKey is not
                        // reassigned.
                        if (ImageKey == Fav.IcnUrl) return;
                        ImageKey = Fav.IcnUrl;
                    }
                    else
                    {
                        if (ImageKey == "suc") return;
                        ImageKey = "suc";
                    }
                    break;
                case oStat.w_redrct:
                    if (ImageKey == "w_redrct") return;
                    ImageKey = "w_redrct";
                    break;
                case oStat.w_ssl:
                    if (ImageKey == "w_ssl") return;
                    ImageKey = "w_ssl";
                    break;
                case oStat.w_rmt:
                    if (ImageKey == "w_rmt") return;
                    ImageKey = "w_rmt";
                    break;
                case oStat.w_svr:
                    if (ImageKey == "w_svr") return;
                    ImageKey = "w_svr";
                    break;
                case oStat.e_cnct:
                    if (ImageKey == "e_cnct") return;
                    ImageKey = "e_cnct";
                    break;
                case oStat.e_dns:
                    if (ImageKey == "e_dns") return;
                    ImageKey = "e_dns";
                    break;
                case oStat.e_page:
                    if (ImageKey == "e_page") return;
                    ImageKey = "e_page";
                    break;
                case oStat.e_unkw:
                    if (ImageKey == "e_unkw") return;
                    ImageKey = "e_unkw";
                    break;
                case oStat.w_skip:
                    if (ImageKey == "w_skip") return;
                    ImageKey = "w_skip";
                    break;
                case oStat.w_thrw:
                    if (ImageKey == "w_thrw") return;
                    ImageKey = "w_thrw";
                    break;
                default:
                    if (ImageKey == "?") return;
                    ImageKey = "?";
                    break;
            }
        }
        /// <summary>
        /// Read-only favourites always show the fixed notice instead of the given message.
        /// </summary>
        void tipset(string m) { ToolTipText = (Fav.ReadOnly) ? "FEEDURLを含むため編集できません" : m; }

        //初回作成//
        internal ocItem(ocNode pr, ocFav fv, ocUrl st) : base(fv.Name) {
            Par = pr;
            ParFullPath = pr.FullPath;
            Fav = fv;
            Status = st;
            imgset();
        }
        //追加urlから
        internal ocItem(string nm, ocNode dr) : base(nm) {
            Par = dr;
            ParFullPath = dr.FullPath;
            Fav = new ocFav(nm);
            // Set after Par and Fav exist, so the parent is marked modified; Status stays null and
            // imgset is not called here.
            add = true;
        }
        //複製//
        private ocItem(ocNode pr, ocItem oi, string nm) : this(pr, oi.Fav.Cpy(), oi.Status) {
            if (nm != null)
            {
                Text = nm;
                Fav.Name = nm;
            }
            mdset(oi.em);
        }
        //ゴミ箱からの復帰用
        private ocItem(ocItem o) : this(o.Par, o.Fav, o.Status) { em = new EditMode(o.em); imgset(); }
        //：t-box-Import
        internal ocItem(oci o, ImageList il)  : base(o.fv.Name){
            // Par stays null here, so the flags from mdset mark no parent; SetPar attaches the
            // parent later.
            ParFullPath = o.ParFullPath;
            Fav = o.fv;
            Status = o.st;
            Icn.FVGetIcn(Fav, il);
            mdset(o.em);
            imgset();
        }
        //：親のImport後に呼び出してこのアイテムのParにあげる
        internal void SetPar(TreeNodeCollection tn) {
            // Stops at the first top node whose FindPar returns non-null; if none does, Par stays
            // null.
            foreach (var t in tn)
            {
                if (Par != null) break;
                Par = ((ocNode)t).FindPar(ParFullPath);
            }
        }

        //ゴミ箱から戻すときの複製
        internal ocItem TrCpy() { return new ocItem(this); }
        //再帰から呼び出される複製用
        internal ocItem Cpy(string nm, ocNode dr) {
            return new ocItem(dr, this, nm);
        }

        #region 動作
        //名前編集//
        internal bool Rn(string nm) {
            // Returns false, changing nothing, for an empty or unchanged name.
            if (string.IsNullOrEmpty(nm)) return false;
            if (Text == nm) return false;
            Fav.UDN(nm);
            Text = nm; ren = true;
            return true;
        }

        //URL編集//
        internal void Ud(Uri ur) {
            if (ur == null) return;
            Fav.UDU(ur);
            // Clearing Status makes imgset show the no-status icon.
            Status = null;
            ud = true;
        }
        #endregion
        #region 条件
        //EdtMode編集処理//
        #region EdtMode
        //編集状態を引き継ぐ
        void mdset(EditMode m) {
            // Only copies flags that are true, so it never clears flags already set on this row.
            if (m.Mdf) mdf = true;
            if (m.rename) ren = true;
            if (m.move) mov = true;
            if (m.copy) cpy = true;
            if (m.add) add = true;
            if (m.update) ud = true;
        }
        #region 空間制御
        //切り取りのとき
        internal bool cut {
            set {
                // Cut state lives only in ForeColor, so any later ColorSet call ends it by
                // reassigning ForeColor; unsetting cut restores the plain color regardless of edit
                // flags.
                if (value) {
                    ForeColor = Color.Gainsboro;
                    Font = new Font(Font, FontStyle.Bold);
                } else {
                    ForeColor = (Fav.ReadOnly) ? Color.Chocolate : SystemColors.ControlText;
                    Font = new Font(Font, FontStyle.Regular);
                }
            }
            get { return (this.ForeColor == Color.Gainsboro); }
        }
        #endregion
        EditMode em = new EditMode();
        //呼び出し//
        //Rename
        internal bool ren {
            // Each flag setter stores the flag, marks the parent modified only when setting true
            // with a parent present, and recolors; clearing a flag never unmarks the parent.
            set {
                em.rename = value;
                if (value && Par != null) Par.Mdf = true;
                ColorSet();
            }
            get { return em.rename; }
        }
        //Move
        internal bool mov {
            set {
                em.move = value;
                if (value && Par != null) Par.Mdf = true;
                ColorSet();
            }
            get { return em.move; }
        }
        //登録
        internal bool cpy {
            set {
                em.copy = value;
                if (value && Par != null) Par.Mdf = true;
                ColorSet();
            }
            get { return em.copy; }
        }
        //追加
        internal bool add {
            set {
                em.add = value;
                if (value && Par != null) Par.Mdf = true;
                ColorSet();
            }
            get { return em.add; }
        }
        //Update
        internal bool ud {
            set {
                em.update = value;
                if (value && Par != null) Par.Mdf = true;
                ColorSet();
            }
            get { return em.update; }
        }
        //変更あり
        internal bool mdf {
            set {
                em.Mdf = value;
                if (value && Par != null) Par.Mdf = true;
                ColorSet();
            }
            get { return em.Mdf; }
        }
        #region ColorSet
        //ForeColor
        void ColorSet() { //フォントカラーなど編集モードを編集
            // First match wins in the order add, copy, move, rename, update, Mdf; e.g. a row that
            // was both moved and renamed is shown purple.
            if (em.add) ForeColor = Color.Goldenrod;//add
            else if (em.copy) ForeColor = Color.DarkRed;//copy
            else if (em.move) ForeColor = Color.Purple;//move
            else if (em.rename) ForeColor = Color.DodgerBlue;//rename
            else if (em.update) ForeColor = Color.CadetBlue;//update
            else if (em.Mdf) ForeColor = Color.ForestGreen;//mdf
            else ForeColor = Fav.ReadOnly ? Color.Chocolate : SystemColors.ControlText;
        }
        #endregion
        //未編集にする
        internal void clear() {
            em.clear();
            ForeColor = Fav.ReadOnly ? Color.Chocolate : SystemColors.ControlText;
        }
        #endregion
        #endregion

        #region 初期化
        internal EditMode GetMode() { return em; }
        //ゴミ箱選択
        internal ocItem Cpy() { return new ocItem(Text, Fav, Status, em); }
        protected ocItem(string txt, ocFav f, ocUrl s, EditMode e) {
            Text = txt; Fav = f; Status = s; em = e;
        }
        #endregion
    }
}
