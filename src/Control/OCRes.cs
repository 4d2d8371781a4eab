/*
 * A WinForms control that shows result groups in a tree on the left and the entries of the
 * selected group in a list on the right. Make builds three fixed groups (TNs, CNs, WNs) bound to
 * the tree and routes their close, message, progress, completion and trash events back into this
 * control; search groups (findn) are added one per search string. The host calls Set first to
 * supply the source node collection and image lists, and then round-trips the groups through a cnf
 * object with cLoad and cSave. Rename, copy, move and trash calls from the host update CNs and
 * then call Rflesh, which resyncs WNs and the search groups and rebuilds the list through TVR_Ref.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Microsoft.VisualBasic;
using OC.Commn;

namespace OC.Control
{
    public class OCRes : UserControl
    {
        private IContainer components;
        private SplitContainer ResCntnr;
        private ListView LVR;
        private ColumnHeader columnHeader1;
        private TreeView TVR;
        private ContextMenuStrip LstMStrp;
        private ToolStripMenuItem LstTrBackMenu;
        private ToolStripMenuItem LstResDelMenu;
        private Trush TNs;
        private WMark WNs;
        private chker CNs;
        /// <summary>
        /// Source collection given in Set. It is passed to every sync, check and search call, so it
        /// must be set before any of them run.
        /// </summary>
        private TreeNodeCollection Tn;
        /// <summary>
        /// Each public event wraps a private backing field, and the control raises it only after
        /// checking that field for null.
        /// </summary>
        private event EventHandler<RSEvntArgs> itemChanged;
        public event EventHandler<RSEvntArgs> ItemChanged { 
            add { itemChanged += value; }
            remove { itemChanged -= value; }
        }
        private event EventHandler<RSEvntArgs> checkTrush;
        public event EventHandler<RSEvntArgs> CheckTrush { 
            add { checkTrush += value; }
            remove { checkTrush -= value; }
        }
        private event EventHandler<RSEvntArgs> navStart;
        public event EventHandler<RSEvntArgs> NavStart {
            add { navStart += value; }
            remove { navStart -= value; }
        }
        private event EventHandler<OCEvntArgs> trushBack;
        public event EventHandler<OCEvntArgs> TrushBack {
            add { trushBack += value; }
            remove { trushBack -= value; }
        }
        private event ProgressChangedEventHandler prgChnge;
        public event ProgressChangedEventHandler PrgChnge { 
            add { prgChnge += value; }
            remove { prgChnge -= value; }
        }
        /// <summary>
        /// Together with prgChnge, this forwards the CNs worker's progress and completion to the
        /// host after local handling.
        /// </summary>
        private event RunWorkerCompletedEventHandler fCmplte;
        public event RunWorkerCompletedEventHandler FCmplte { 
            add { fCmplte += value; }
            remove { fCmplte -= value; }
        }
        /// <summary>
        /// Raised by ResVw with a flag that tells the host whether the results pane has anything to
        /// show.
        /// </summary>
        private event EventHandler<ResEvntArgs> activChnged;
        public event EventHandler<ResEvntArgs> ActivChnged { 
            add { activChnged += value; }
            remove { activChnged -= value; }
        }
        private event EventHandler<MsgEvntArgs> msgChnged;
        public event EventHandler<MsgEvntArgs> MsgChnged { 
            add { msgChnged += value; }
            remove { msgChnged -= value; }
        }
        protected override void Dispose(bool disposing)
        {
            // CNs is disposed only inside this branch, so it is left alone when components is
            // null.
            if (disposing && components != null)
            {
                components.Dispose();
                if (CNs != null)
                {
                    CNs.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.components = new Container();
            this.ResCntnr = new SplitContainer();
            this.TVR = new TreeView();
            this.LVR = new ListView();
            this.columnHeader1 = new ColumnHeader();
            this.LstMStrp = new ContextMenuStrip(this.components);
            this.LstTrBackMenu = new ToolStripMenuItem();
            this.LstResDelMenu = new ToolStripMenuItem();
            this.ResCntnr.Panel1.SuspendLayout();
            this.ResCntnr.Panel2.SuspendLayout();
            this.ResCntnr.SuspendLayout();
            this.LstMStrp.SuspendLayout();
            this.SuspendLayout();
            // 
            // ResCntnr
            // 
            this.ResCntnr.Dock = DockStyle.Fill;
            this.ResCntnr.Location = new Point(0, 0);
            this.ResCntnr.Name = "ResCntnr";
            this.ResCntnr.Panel1.Controls.Add(this.TVR);
            this.ResCntnr.Panel1MinSize = 50;
            this.ResCntnr.Panel2.Controls.Add(this.LVR);
            this.ResCntnr.Panel2MinSize = 50;
            this.ResCntnr.Size = new Size(460, 180);
            this.ResCntnr.SplitterDistance = 200;
            this.ResCntnr.TabIndex = 14;
            this.ResCntnr.TabStop = false;
            // 
            // TVR
            // 
            this.TVR.AllowDrop = true;
            this.TVR.Dock = DockStyle.Fill;
            this.TVR.HideSelection = false;
            this.TVR.HotTracking = true;
            this.TVR.ItemHeight = 25;
            this.TVR.Location = new Point(0, 0);
            this.TVR.Name = "TVR";
            this.TVR.ShowNodeToolTips = true;
            this.TVR.Size = new Size(200, 180);
            this.TVR.TabIndex = 0;
            this.TVR.AfterSelect += new TreeViewEventHandler(this.TVR_AfterSelect);
            this.TVR.Enter += new EventHandler(this.TVR_Enter);
            // 
            // LVR
            // 
            this.LVR.Columns.AddRange(new ColumnHeader[] { this.columnHeader1 });
            this.LVR.ContextMenuStrip = this.LstMStrp;
            this.LVR.Dock = DockStyle.Fill;
            this.LVR.FullRowSelect = true;
            this.LVR.HeaderStyle = ColumnHeaderStyle.None;
            this.LVR.HideSelection = false;
            this.LVR.Location = new Point(0, 0);
            this.LVR.Name = "LVR";
            this.LVR.ShowItemToolTips = true;
            this.LVR.Size = new Size(256, 180);
            this.LVR.TabIndex = 1;
            this.LVR.UseCompatibleStateImageBehavior = false;
            this.LVR.View = View.Details;
            this.LVR.SelectedIndexChanged += new EventHandler(this.LVR_SelectedIndexChanged);
            this.LVR.SizeChanged += new EventHandler(this.LVR_SizeChanged);
            this.LVR.DoubleClick += new EventHandler(this.LVR_DoubleClick);
            this.LVR.KeyPress += new KeyPressEventHandler(this.LVR_KeyPress);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "名前";
            this.columnHeader1.Width = 231;
            // 
            // LstMStrp
            // 
            this.LstMStrp.Items.AddRange(new ToolStripItem[] { this.LstTrBackMenu, this.LstResDelMenu });
            this.LstMStrp.Name = "LstMStrp";
            this.LstMStrp.ShowImageMargin = false;
            this.LstMStrp.Size = new Size(100, 48);
            this.LstMStrp.Opening += new CancelEventHandler(this.LstMStrp_Opening);
            // 
            // LstTrBackMenu
            // 
            this.LstTrBackMenu.Name = "LstTrBackMenu";
            this.LstTrBackMenu.Size = new Size(99, 22);
            this.LstTrBackMenu.Text = "元に戻す";
            this.LstTrBackMenu.Click += new EventHandler(this.TrBackMenu_Click);
            // 
            // LstResDelMenu
            // 
            this.LstResDelMenu.Name = "LstResDelMenu";
            this.LstResDelMenu.Size = new Size(99, 22);
            this.LstResDelMenu.Text = "削除";
            this.LstResDelMenu.Click += new EventHandler(this.ResDelMenu_Click);
            // 
            // OCRes
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.ResCntnr);
            this.Font = new Font("メイリオ", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.Name = "OCRes";
            this.Size = new Size(460, 180);
            this.ResCntnr.Panel1.ResumeLayout(false);
            this.ResCntnr.Panel2.ResumeLayout(false);
            this.ResCntnr.ResumeLayout(false);
            this.LstMStrp.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        internal int CCount => CNs.Items.Count;
        internal ocNode TrsNode
        { get { return TNs; } }
        public bool Empty
        { get { return TVR.Nodes.Count == 0; } }
        public bool chking
        {
            get { return CNs.IsBusy; }
        }
        /// <summary>
        /// Builds the status summary from the non-empty groups. For example, CNs with 2 nodes and 5
        /// items gives "[問題] 2種：5件の課題を検知", and a trash with 1 node and 3 items adds " 4個". Search
        /// groups are counted only when their runtime type is exactly findn.
        /// </summary>
        public string desc()
        { 
            string c = CNs.Empty ? "" : "[問題] " + CNs.Nodes.Count.ToString("0種：") + CNs.Items.Count.ToString("0件の課題を検知");
            c += WNs.Empty ? "" : "　　[重複] " + WNs.Nodes.Count.ToString("0組");
            c += TNs.Empty ? "" : "　　[ゴミ箱] " + (TNs.Nodes.Count + TNs.Items.Count).ToString(" 0個");
            int fc = 0;
            for (int i = 0; i < TVR.Nodes.Count; i++)
            {
                if ((TVR.Nodes[i]).GetType() == typeof(findn)) { fc += 1; }
            }
            c += fc == 0 ? "" : "　　[検索] " + fc.ToString("0組");
            return c;
        }
        /// <summary>
        /// A null node means the whole-control summary. The three fixed groups are matched by
        /// identity before any exact-type test, and a node of any other type raises no message.
        /// </summary>
        private void OnMsgChnged(TreeNode n = null)
        {
            if (n==null)
            {
                OnMsgChnged(this.desc());
                return;
            }
            if (n.Equals(TNs))
            {
                OnMsgChnged(TNs.desc);
                return;
            }
            if (n.Equals(CNs))
            {
                OnMsgChnged(CNs.desc);
                return;
            }
            if (n.Equals(WNs))
            {
                OnMsgChnged(WNs.desc);
                return;
            }
            if (n.GetType() == typeof(findn))
            {
                OnMsgChnged(((findn)n).desc);
                return;
            }
            if (n.GetType() == typeof(ocNode))
            {
                OnMsgChnged(((ocNode)n).desc);
                return;
            }
            if (n.GetType() == typeof(rsNode))
            {
                OnMsgChnged(((rsNode)n).desc);
                return;
            }
        }
        private void OnMsgChnged(string m)
        {
            if (msgChnged != null)
            {
                msgChnged(this, new MsgEvntArgs(m));
            }
        }
        internal void MsgChange(bool opn)
        {            
            // While a check runs, no message is raised here.
            if (this.chking) return;
            if (opn)
            {
                OnMsgChnged(this.TVR.SelectedNode);
            }
            else
            {
                OnMsgChnged();
            }
        }
        public OCRes()
        {
            this.InitializeComponent();
            this.Make();
        }
        /// <summary>
        /// All groups share the one CloseHndlr instance, which lets TVR_Closed unsubscribe a search
        /// group with -=. chkTrushHndlr is also handed to CNs.Imp and to findn, so their delete
        /// requests come back to Check_Trush.
        /// </summary>
        private void Make()
        {
            this.TNs = new Trush(ref this.TVR);
            this.CNs = new chker(ref this.TVR);
            this.WNs = new WMark(ref this.TVR);
            EventHandler<MsgEvntArgs> MsgChng = new EventHandler<MsgEvntArgs>(this.Res_MsgChnged);
            this.CloseHndlr = new EventHandler(this.TVR_Closed);
            this.TNs.Closed += this.CloseHndlr;
            this.CNs.Closed += this.CloseHndlr;
            this.WNs.Closed += this.CloseHndlr;
            this.CNs.MsgChnged += MsgChng;
            this.WNs.MsgChnged += MsgChng;
            this.TNs.TRBacked += TNs_TRBacked;
            this.CNs.FCmplted += this.bw_RunWorkerCompleted;
            this.CNs.PBrChnged += this.bw_ProgressChanged;
            chkTrushHndlr += new EventHandler(this.Check_Trush);
            this.CNs.rsTrush += this.chkTrushHndlr;
            this.WNs.rsTrush += this.chkTrushHndlr;
        }
        /// <summary>
        /// Must run before cLoad, Find, WStart or CStart, because those read Tn and the image
        /// lists.
        /// </summary>
        public void Set(TreeNodeCollection t,ref ImageList til,ref ImageList lil)
        {
            this.Tn = t;
            this.TVR.ImageList = til;
            this.LVR.SmallImageList = lil;
        }
        public void cLoad(cnf c, TreeNodeCollection nc)
        {
            // Clears the tree first, so groups from an earlier load do not remain beside the
            // imported ones.
            this.TVR.Nodes.Clear();
            this.CNs.Imp(c.Cr, this.chkTrushHndlr);
            this.TNs.Imp(this.Tn,c.Tr, this.TVR.ImageList);
            this.WNs.Imp(c.Wr);
            if (c.Fstrs != null)
            {
                foreach (string i in c.Fstrs)
                {
                    findn F = new findn(ref this.TVR, nc, this.chkTrushHndlr, i);
                    F.Closed += this.CloseHndlr;
                }
            }
            // The host is told to show the pane only if the import produced at least one top-level
            // node.
            this.ResVw(!this.Empty);
        }
        public void cSave(ref cnf c)
        {
            // Overwrites the four result fields of c; a group with no content still writes
            // whatever its Exp returns.
            c.Tr = this.TNs.Exp();
            c.Cr = this.CNs.Exp();
            c.Wr = this.WNs.Exp();
            c.Fstrs = this.FExp();
        }
        internal Collection<string> FExp()
        {
            Collection<string> FC = new Collection<string>();
            foreach (TreeNode i in TVR.Nodes)
            {
                if (i.GetType() == typeof(findn))
                {
                    FC.Add(((findn)i).ftx);
                }
            }
            return FC;
        }
        public void WStart(oStat w)
        {
            this.WNs.WSync(w,this.Tn);
            // Setting SelectedNode to the node already selected raises no AfterSelect, so in that
            // case the list is refreshed directly.
            if(this.WNs.IsSelected) { this.TVR_Ref(-1);}
            else
            {
                this.TVR.SelectedNode = this.WNs;
            }
            
            this.ResVw(true);
        }               
        public void CStart(bool fvcn)
        {
            this.Mode(true);
            //MonoはハンドルのないTreeViewへのInvokeを作業スレッドのまま実行する
            if (!this.TVR.IsHandleCreated) { IntPtr h = this.TVR.Handle; }
            // When CNs is already selected, only the list is cleared, because bw_ProgressChanged
            // fills it with results as they arrive.
            if (this.CNs.Selected)
            { this.LVR.Items.Clear();}
            else 
            {
                this.TVR.SelectedNode = this.CNs;
            }
            // fvcn picks StartF, which also takes the list's small image list, over Start.
            if (fvcn)
            {
                this.CNs.StartF(this.Tn,this.LVR.SmallImageList);
            }
            else
            {
                this.CNs.Start(this.Tn);
            }
            this.ResVw(true);
        }
        public void Stop() {
            // The message goes out first; the check's end arrives later through
            // bw_RunWorkerCompleted.
            this.OnMsgChnged("チェック処理の停止しています。。。");
            this.CNs.Stop(); 
        }
        internal void Clear(TopNode n)
        {
            // Drops what CNs and TNs hold for n; if the tree is then empty, WNs is cleared,
            // otherwise WNs and the search groups are recomputed from Tn.
            this.CNs.Clear(n);
            this.TNs.Clear(n);
            if (this.Empty)
            {
                this.WNs.Clear();
            }
            else
            {
                this.WNs.WSyncR(this.Tn);
                this.FindR();
            }
        }
        internal void Find(string f)
        {
            // A repeated search string (ordinal, case-sensitive match) selects the existing group
            // instead of adding another.
            if(FContain(f)) { return; }
            findn T = new findn(ref this.TVR);
            T.Find(this.Tn, chkTrushHndlr, f);
            T.Closed += this.CloseHndlr;
            if (T.IsSelected)
            { this.TVR_Ref(-1); }
            else 
            {
                this.TVR.SelectedNode = T;
            }
            this.ResVw(true);            
        }
        /// <summary>
        /// Besides testing, selects the first matching search group as a side effect.
        /// </summary>
        private bool FContain(string f)
        {
            foreach(TreeNode i in this.TVR.Nodes)
            {
                if(i.GetType() == typeof(findn))
                {
                    if(((findn)i).ftx.Equals(f))
                    {
                        this.TVR.SelectedNode = i;
                        return true;
                    }
                }
            }
            return false;
        }
        private void FindR()
        {
            for (int i = 0; i < this.TVR.Nodes.Count; i++)
            {
                if(this.TVR.Nodes[i].GetType()==typeof(findn))
                ((findn)this.TVR.Nodes[i]).FindR(this.Tn,this.chkTrushHndlr);
            }           
            
        }
        /// <summary>
        /// Flags all three fixed groups at once; CStart sets them and bw_RunWorkerCompleted clears
        /// them.
        /// </summary>
        private void Mode(bool chk)
        {
            this.TNs.chking = chk;
            this.WNs.chking = chk;
            this.CNs.chking = chk;
        }
        private void LVR_SizeChanged(object s, System.EventArgs e)
        {
            ListView l = (ListView)s;
            // Keeps the single column 25 pixels narrower than the list; a width of 256 gives 231,
            // the designer value.
            l.Columns[0].Width = l.Width - 25;
        }
        private void LVR_SelectedIndexChanged(object s, System.EventArgs e)
        {
            if (this.TVR.SelectedNode == null) { return; }
            // Selection inside the trash group is not reported to the host.
            if (this.TVR.SelectedNode.Equals(this.TNs)) { return; }
            if(this.LVR.SelectedItems.Count==0) { return; }
            if (this.itemChanged == null) { return; }
            this.itemChanged(s, new RSEvntArgs((rItem)this.LVR.SelectedItems[0]));
        }
        private void LVR_DoubleClick(object s, System.EventArgs e)
        {
            if (this.LVR.SelectedItems.Count == 0) { return; }
            if (this.navStart != null)
                this.navStart(s, new RSEvntArgs((rItem)this.LVR.SelectedItems[0]));
        }
        /// <summary>
        /// Time of the last Enter navigation. Presses within 3 seconds of it are ignored; the
        /// default value lets the first press through.
        /// </summary>
        private DateTime kt;
        private void LVR_KeyPress(object s, KeyPressEventArgs e)
        {
            if (e.KeyChar != '\r') { return; }
            if (this.LVR.SelectedItems.Count == 0) { return; }
            DateTime nt = DateTime.Now;
            if (nt.Subtract(this.kt).TotalSeconds < 3) { return; }
            this.kt = nt;
            if (this.navStart != null)
                this.navStart(s, new RSEvntArgs((rItem)this.LVR.SelectedItems[0]));
        }
        private void TVR_Enter(object s, System.EventArgs e)
        { OnMsgChnged(this.TVR.SelectedNode); }
        private void TVR_AfterSelect(object s, TreeViewEventArgs e)
        {
            this.TVR_Ref(-1);
        }
        /// <summary>
        /// An argument of 0 means keep the current scroll position; any other value becomes -1, and
        /// no restore happens. Example: the top item was index 12 and only 8 items remain, so index
        /// 7 becomes the top.
        /// </summary>
        private void TVR_Ref(int i = 0)
        {
            i = i == 0 && this.LVR.TopItem != null ? this.LVR.TopItem.Index : -1;
            this.LVR.SelectedItems.Clear();
            this.LVR.Items.Clear();
            if (this.Empty) { return; }
            if (this.TVR.SelectedNode == null) { return; }
            TreeNode n = this.TVR.SelectedNode;
            OnMsgChnged(n);
            if (n.Equals(this.TNs))
            {
                this.LVR.Items.AddRange(this.TNs.Items.ToArray());
            }
            else if (n.GetType() == typeof(ocNode)) { return; }
            else if (n.GetType() == typeof(rsNode))
            {
                this.LVR.Items.AddRange(((rsNode)n).Items.ToArray());
            }
            else
            {
                this.LVR.Items.AddRange(((rTopNode)n).Items.ToArray());
            }
            // Lets the list process the added items before TopItem is assigned.
            Application.DoEvents();
            if (i < 0 || LVR.Items.Count == 0) { return; }
            if (LVR.Items.Count <= i) { i = LVR.Items.Count - 1; }
            this.LVR.TopItem = this.LVR.Items[i];            
        }
        /// <summary>
        /// The common refresh after any change: resync WNs and the search groups from Tn, then
        /// reload the list and keep its scroll position.
        /// </summary>
        internal void Rflesh()
        {
            this.WNs.WSyncR(this.Tn);
            this.FindR();
            this.TVR_Ref(0);
        }
        private void Res_MsgChnged(object s, MsgEvntArgs e)
        {
            if (this.msgChnged != null) this.msgChnged(s, e);
        }
        private void TVR_Closed(object s, EventArgs e)
        {
            // Only search groups are unsubscribed; the fixed groups keep their handler for reuse.
            if (s.GetType() == typeof(findn))
            { ((findn)s).Closed-=this.CloseHndlr; }
            if (!this.Empty) 
            {
                this.Rflesh();
                return;
            }
            // When no group is left, the list is emptied and the host is told to hide the pane.
            this.LVR.Items.Clear();
            this.ResVw(false);
        }
        private void ResVw(bool vw)
        {
            if(this.activChnged!=null)
            {
                this.activChnged(this, new ResEvntArgs(vw));
            }
        }        
        internal void ItemSUD(ocItem o)
        {
            if (this.Empty) { return; }            
            this.CNs.ItemUD(o);
            this.Rflesh();
        }
        internal void ItemFUD(ocItem o)
        {
            // Unlike ItemSUD, an item with a null Status is ignored here.
            if (this.Empty || o.Status == null) { return; }  //状態はナビゲート後にItemSUDで
            this.CNs.ItemUD(o);
            this.Rflesh();
        }
        internal void ItemRN(ocItem o,string nn)
        {
            if (this.Empty) { return; }
            this.CNs.RN(o,nn);
            this.Rflesh();
        }
        internal void ItemCpy(ocItem oa, ocItem ob)
        {
            if (this.Empty) { return; }                    
            this.CNs.ItemCpy(oa,ob);
            this.Rflesh();
        }
        /// <summary>
        /// Not guarded by Empty. An item moved under a different root goes to the trash; within the
        /// same root it is only detached from its old parent.
        /// </summary>
        internal void ItemMV(ocItem oa, ocItem ob)
        {
            if (!this.CNs.Empty)
            {
                this.CNs.ItemMV(oa, ob);
            }
            if (!oa.Par.ParRoot.Equals(ob.Par.ParRoot))
            {
                this.Trush(oa);
            }
            else
            {
                oa.Par.Del(oa);
                oa.Remove();
            }
            this.Rflesh();
        }
        internal void NodeRN(ocNode o, string nn)
        {
            if (this.Empty) { return; }
            // The refresh runs only when CNs reports that it applied the rename.
            if (this.CNs.RN(o, nn))
            {
                this.Rflesh();
            }
        }
        internal void NodeCpy(ocNode na, ocNode nb)
        {
            if (this.Empty) { return; }
            this.CNs.NodeCpy(na, nb);
            this.Rflesh();
        }
        internal void NodeMV(ocNode na, ocNode nb)
        {
            if (!this.CNs.Empty)
            {
                this.CNs.NodeMV(na, nb);
            }
            if (!na.ParRoot.Equals(nb.ParRoot))
            {
                this.Trush(na);
            }
            else
            {
                na.Par.Del(na);
                na.Remove();
            }
            this.Rflesh();
        }
        /// <summary>
        /// Both the node and the item of e are trashed when both are set.
        /// </summary>
        internal void Trush(OCEvntArgs e)
        {        
            if(e.ocNode != null)
            { 
                this.Trush(e.ocNode);
            }
            if(e.ocItem != null)
            { 
                this.Trush(e.ocItem);
            }
        }
        /// <summary>
        /// The item is detached from its parent before TNs takes it and CNs drops its results.
        /// </summary>
        private void Trush(ocItem o)
        {
            o.Par.Del(o);
            this.TNs.GO(o);
            this.CNs.Trush(o);
            this.ResVw(true);
        }
        private void Trush(ocNode o)
        {
            this.CNs.Trush(o);  //ゴミ箱に入る前のパスで
            ((ocNode)o.Parent).Del(o);
            this.TNs.GO(o);
            // Unlike the item overload, this one refreshes, since a removed node can change the
            // duplicate and search groups.
            this.Rflesh();
            this.ResVw(true);
        }
        private void TNs_TRBacked(object s, OCEvntArgs e)
        {
            // The host hears of the restore before CNs does. Non-null args restore that entry;
            // null args with a Trush sender restore the whole trash.
            if(trushBack!=null)
            {
                this.trushBack(s, e);
            }
            if(e!=null){ this.CNs.TrBack(e);}
            else if(s.GetType()==typeof(Trush)) 
            {
                this.CNs.TrBack((Trush)s);
            }
            this.Rflesh();
        }
        internal void SVTrflesh()
        {
            // The trash node is removed only once it is empty, and then closes like any other
            // group.
            if(!this.TNs.Empty) { return; }
            this.TVR.Nodes.Remove(this.TNs);
            this.TVR_Closed(this, new System.EventArgs());
        }
        internal bool TrContain(TopNode o)
        {
            return this.TNs.Contain(o);
        }
        private void bw_ProgressChanged(object s, ProgressChangedEventArgs e)
        {
            if(this.prgChnge!=null)
            {
                this.prgChnge(s, e);
            }
            // Only a UserState whose type is exactly rItem is appended to the list during a check.
            if (e.UserState == null) { return;}
            if(e.UserState.GetType()==typeof(rItem))
            {
                this.LVR.Items.Add((rItem)e.UserState);
            }
        }
        private void bw_RunWorkerCompleted(object s, RunWorkerCompletedEventArgs e)
        {
            // Groups are unlocked before the list reload, and WNs is resynced after the host has
            // handled completion.
            this.Mode(false);            
            this.TVR_Ref(-1);
            if(this.fCmplte!=null)
            {
                this.fCmplte(s, e);
            }
            this.WNs.WSyncR(this.Tn);
        }
        private void LstMStrp_Opening(object sender, CancelEventArgs e)
        {
            // The menu stays closed during a check or with no selection; restore shows only inside
            // the trash group, delete everywhere else.
            e.Cancel = this.chking || this.LVR.SelectedIndices.Count == 0;
            bool b = this.TNs.Equals(this.TVR.SelectedNode);
            this.LstTrBackMenu.Visible = b;
            this.LstResDelMenu.Visible = !b;
        }
        private void TrBackMenu_Click(object s, EventArgs e)
        {
            if (this.LVR.SelectedItems.Count == 0) return;
            // Each selected entry is cast to ocItem and handed to TNs.Back, which raises TRBacked.
            foreach (ocItem i in this.LVR.SelectedItems)
            {
                this.TNs.Back(i);
            }
            
        }
        private void ResDelMenu_Click(object s,EventArgs e)
        {
            this.Check_Trush(this.LVR.SelectedItems);
            this.Rflesh();
        }
        /// <summary>
        /// Raised by groups with the object to delete as sender; Make subscribes Check_Trush to it.
        /// </summary>
        private event EventHandler chkTrushHndlr;
        private EventHandler CloseHndlr;
        private void Check_Trush(object s,EventArgs e)
        {
            // Dispatches on the sender's exact type, then refreshes once for the whole request.
            if (s.GetType() == typeof(rsNode)){this.Check_Trush((rsNode)s);}
            else if (s.GetType() == typeof(ListView.SelectedListViewItemCollection)) { this.Check_Trush((ListView.SelectedListViewItemCollection)s); }
            else if (s.GetType() == typeof(rItem)) { this.Check_Trush((rItem)s); }
            this.Rflesh();
        }
        internal void Check_Trush(ListView.SelectedListViewItemCollection s)
        {
            foreach (rItem i in s)
            {
                this.Check_Trush(i);
            }
        }
        /// <summary>
        /// Walks from the end, handling entries first and then child groups recursively.
        /// </summary>
        internal void Check_Trush(rsNode s)
        {
            for (int i = (s.Items.Count - 1); i >= 0; i--)
            {
                this.Check_Trush(s.Items[i]);
            }
            for (int i = (s.Nodes.Count - 1); i >= 0; i--)
            {
                this.Check_Trush((rsNode)s.Nodes[i]);
            }
        }
        /// <summary>
        /// Only logs and raises CheckTrush; the actual removal is left to subscribers.
        /// </summary>
        internal void Check_Trush(rItem s)
        {
            Console.WriteLine("削除：" + s.ToString());
            if (this.checkTrush != null){this.checkTrush(this, new RSEvntArgs(s));}
        }
    }
}
