using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace OC {
    //ocItemの保存形
    public class oci {
        public ocFav fv { get; set; }
        public ocUrl st { get; set; }
        public string ParFullPath { get; set; }
        public EditMode em { get; set; }
        public oci() { }
        internal oci(ocItem o) { fv = o.Fav; st = o.Status; ParFullPath = o.ParFullPath; em = o.GetMode(); }
    }

    //ocNodeの保存形
    public class ocn {
        public string Text { get; set; }
        public string Name { get; set; }
        public string OldName { get; set; }
        public EditMode em { get; set; }
        public string ParFullPath { get; set; }
        public DateTime Crate { get; set; }
        public DateTime Modif { get; set; }
        public bool MF_att_Tbr { get; set; }
        public List<oci> itms { get; set; }
        public List<ocn> nds { get; set; }
        public ocn() { itms = new List<oci>(); nds = new List<ocn>(); }
        internal ocn(ocNode n) : this() {
            Text = n.Text; Name = n.Name; OldName = n.OldPas; em = n.GetMode(); ParFullPath = n.ParFullPath;
            Crate = n.Crate; Modif = n.Modif; MF_att_Tbr = n.MF_att_Tbr;
            foreach (ocItem o in n.Items) itms.Add(new oci(o));
            foreach (TreeNode t in n.Nodes) nds.Add(new ocn((ocNode)t));
        }
    }

    //TopNodeの保存形
    public class tpn : ocn {
        public bType bm { get; set; }
        public DateTime rDate { get; set; }
        public string head { get; set; }
        public bool Ischked { get; set; }
        public tpn() { }
        internal tpn(TopNode t) : base(t) { bm = t.BookMark; rDate = t.rDate; head = t.head; Ischked = t.Ischked; }
    }
}
