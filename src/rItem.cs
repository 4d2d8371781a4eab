using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace OC {
    //結果のお気に入り一行
    class rItem : ListViewItem {
        //お気に入りの親のフルパス
        internal string Pas { get; set; }
        internal string FPas { get { return Pas + "\\" + Text; } }

        internal rItem(ocItem o) : base(o.Text) {
            Pas = o.ParFullPath;
            ImageKey = o.ImageKey;
            ToolTipText = o.ToolTipText;
        }
        internal rItem(ritm r) : base(r.Text) {
            Pas = r.Pas;
            ImageKey = r.ImageKey;
            ToolTipText = r.ToolTipText;
        }

        //同じお気に入りか
        internal bool Mach(ocItem o) { return o.ParFullPath == Pas && o.Text == Text; }
        //状態(画像)が変わった同じお気に入りか(表示を更新)
        internal bool UMach(ocItem o) {
            if (!Mach(o) || ImageKey == o.ImageKey) return false;
            ToolTipText = o.ToolTipText;
            return true;
        }
        //移動したお気に入りに合わせる
        internal void MV(ocItem o) {
            Pas = o.ParFullPath;
            Text = o.Text;
        }
    }

    //結果のまとまり
    class rsNode : TreeNode {
        EventHandler th;    //削除の通知先
        internal List<rItem> Items { get; set; }
        internal oStat Stat { get; private set; }
        internal bool chking { get; set; }
        internal bool Empty { get { return Items.Count == 0 && Nodes.Count == 0; } }
        internal string desc { get { return Text + "：" + Items.Count.ToString("0件"); } }

        internal rsNode(rItem i, oStat s, EventHandler t, bool ck) {
            Items = new List<rItem>();
            Items.Add(i);
            Stat = s;
            th = t;
            chking = ck;
            Make();
        }
        //Import
        internal rsNode(rnd n, EventHandler t) {
            Items = new List<rItem>();
            foreach (ritm r in n.Items) Items.Add(new rItem(r));
            Stat = n.Stat;
            th = t;
            Make();
            Text = n.Text;
        }

        void Make() {
            switch (Stat) {
                case oStat.wm_url:
                case oStat.wm_all:
                case oStat.wm_dns:
                case oStat.wm_nm:
                    ImageKey = "WR";
                    break;
                default:
                    ImageKey = Stat.ToString();
                    break;
            }
            SelectedImageKey = ImageKey + "_";
            Text = Nm(Stat);
            ContextMenuStrip = new ContextMenuStrip();
            ContextMenuStrip.ShowImageMargin = false;
            ContextMenuStrip.Items.Add("削除");
            ContextMenuStrip.Items[0].Click += Del_Click;
            ContextMenuStrip.Opening += (s, e) => { e.Cancel = chking; };
        }
        void Del_Click(object s, EventArgs e) { if (th != null) th(this, e); }

        //状態の名前
        static string Nm(oStat s) {
            switch (s) {
                case oStat.suc: return "正常";
                case oStat.w_redrct: return "転送されます";
                case oStat.w_thrw: return "対象外";
                case oStat.w_svr: return "サーバーの警告";
                case oStat.w_ssl: return "SSLの警告";
                case oStat.w_skip: return "スキップ";
                case oStat.w_rmt: return "受信の警告";
                case oStat.e_unkw: return "不明なエラー";
                case oStat.e_page: return "ページがありません";
                case oStat.e_cnct: return "接続できません";
                case oStat.e_dns: return "ドメインがありません";
                default: return s.ToString();
            }
        }
    }
}
