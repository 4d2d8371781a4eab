/*
 * Implements a two-pane favorites editor: a tree of folder nodes beside a list of the selected
 * folder's items. Each top-level node is one loaded set, and the list is rebuilt from whatever
 * node is selected. User actions are validated here and then raised as events for the host forms:
 * selecting, renaming, copy, cut and paste, drag and drop, delete, save and close. Copy and cut
 * share one clipboard field that holds either a single node or a list of items, and every paste
 * path runs through the same node and item paste routines. The events are how the host tracks
 * changes, so several operations do nothing when no handler is attached.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Security.Permissions;
using System.Diagnostics;

namespace OC.Control {

   /// <summary>
   /// UserControl whose TreeView (TV) and ListView (LV) are built in InitializeComponent. The host
   /// must call Set to supply image lists before nodes are loaded, because cLoad passes
   /// TV.ImageList and LV.SmallImageList to every new TopNode.
   /// </summary>
   public class OCEditer : UserControl {

      public event EventHandler<OCEvntArgs> ItemAdd;      //items add event.--> openerBrowser
      public event EventHandler<OCEvntArgs> ItemChanged;  //Select item chage event.-->  Openerform
      public event EventHandler<OCEvntArgs> NavStart;     //Favorite navigate start.--> openerBrowser
      public event EventHandler<OCEvntArgs> NodeChanged;  //Select node chage event.---> Openerformから呼び出し
      public event EventHandler<OCEvntArgs> NodeOpend;    //node open event.--->core browser
      public event EventHandler<OCEvntArgs> NodeClosed;   //node closed event.--> opener browser,shortCut form
      /// <summary>
      /// Raised with either an item or a node. The handlers are expected to do the actual removal:
      /// the delete menus only take the entries out of the list view before raising it.
      /// </summary>
      public event EventHandler<OCEvntArgs> Trushed;      //message preview for inner DD
      public event EventHandler<MsgEvntArgs> Masseged;    //message --> openerform
      public event EventHandler Opend;                    //editer(not node) event. openers().
      public event EventHandler Closed;                   //editer(not node) event. Openerform.
      /// <summary>
      /// Raised by DDFobjs with the dropped path array as the sender and an empty EventArgs, not
      /// with this control.
      /// </summary>
      public event EventHandler DDFiles;                  //item out event(file or foldr dorap on ocitems). (openerBrawserに通知)

      public event EventHandler<OCEvntArgs> ItemMV;       //when items moved,shortCut form   (not coped)
      public event EventHandler<OCEvntArgs> ItemCpy;      //when item copied,shortCut form  (innder file paste)
      public event EventHandler<OCEvntArgs> ItemRN;       //when item renamed orShortCut form.
      
      /// <summary>
      /// Raised once after a batch of item pastes, item drops or deletes, instead of once per item.
      /// </summary>
      public event EventHandler RFlsh;                    //for refresh call.
      public event EventHandler<OCEvntArgs> NodeMV;       //when node moved, shortCut form
      public event EventHandler<OCEvntArgs> NodeCpy;      //when node copied(inner file paste), shortCut form
      public event EventHandler<OCEvntArgs> NodeRN;       //when node renamed, shortCut form.
      public event EventHandler<OCEvntArgs> NodeSave;     //create topnodes items for save ,from ShortCut form.
      public event EventHandler<OCEvntArgs> NodeRSave;    // new topnodes items for save ,from ShortCut form.

      /// <summary>
      /// Sums aCount over the top-level nodes only. Each top node is expected to report the total
      /// for its whole tree, so nested nodes are not visited here.
      /// </summary>
      public int Count {                       //all items counts. openerform
         get {
            int i = 0;
            foreach (TopNode tn in TV.Nodes) i += tn.aCount;
            return i;
         }
      }

      public bool Empty {          // node gatering empty. openerform
         get { return TV.Nodes.Count == 0; }
      }

      /// <summary>
      /// Backing field for finding. While it is true, both context menus cancel their Opening.
      /// </summary>
      bool find;                 //between find.
      public bool finding {           // find key bind using. openerForm.applyFont,
         get { return find; }
         // Turning find mode on disables label editing in both panes and dropping onto the tree,
         // and pushes the flag to every top node. Turning it off restores all three settings.
         set {
            find = value;                 // find
            TV.LabelEdit = !find;         //not lable edit.
            LV.LabelEdit = !find;
            TV.AllowDrop = !find;
            foreach (TopNode tn in TV.Nodes) tn.finding = find; // tn.finding=find;
         }
      }

      #region TreeNodeCollection Nodes? TreeView Nodes的な?

      /// <summary>
      /// Exposes the live tree collection, so callers that add or remove through it bypass the
      /// duplicate and menu setup done in Add.
      /// </summary>
      public TreeNodeCollection Nodes { get { return TV.Nodes; } }   //openerForm reffer for boookMarkFileName chk.

      #endregion

      public OCEditer() {InitializeComponent();}         //init.

      #region Setting Methods

      /// <summary>
      /// Assigns the node icons to the tree and the item icons to the list's small-image list. Call
      /// this before cLoad or Add so new TopNodes get the images.
      /// </summary>
      internal void Set(ref ImageList nLst, ref ImageList iLst) {        //from orOpenerForm.Req.
         TV.ImageList = nLst;                                    //set Icons! nodes use.
         LV.SmallImageList = iLst;                               //items use
      }

      #endregion
      #region Write & Read

      /// <summary>
      /// Replaces the whole editor content from c.TV. Every node is created first, and only then
      /// wired up with parent, context menu and NodeOpend, so handlers of NodeOpend see the
      /// complete set of top nodes. Opend is raised once at the end, and only if something was
      /// loaded.
      /// </summary>
      public void cLoad(cnf c) {

         TV.Nodes.Clear();
         LV.Items.Clear();
         foreach (tpn t in c.TV) TV.Nodes.Add(new TopNode(t, TV.ImageList, LV.SmallImageList));

         foreach (TopNode node in TV.Nodes) {
            node.SetPar(TV.Nodes);              //parent set.
            node.SetMenu(ONMStrp);              //node treemenus.
            if (NodeOpend != null) NodeOpend(this, new OCEvntArgs(node));   //for init event.
         }
         if (!Empty) if (Opend != null) Opend(this, null);

      }//readOnly. <<-----------------------------------------------------loading to opener!!!

      
      /// <summary>
      /// Builds a fresh tpn for each top node in tree order. This is the counterpart of cLoad's
      /// input.
      /// </summary>
      public Collection<tpn> Exp() {                                    //exp. openerform
         Collection<tpn> cls = new Collection<tpn>();
         foreach (TopNode n in TV.Nodes) cls.Add(new tpn(n));
         return cls;
      }

      #endregion

      #region Event handle Methods.

      /// <summary>
      /// Finds the node owning r by asking each top node's FindPar, and stops at the first top node
      /// that returns one. If that node is already selected, AfterSelect would not fire, so TV_Ref
      /// is called directly to rebuild the list. Otherwise setting SelectedNode fires AfterSelect,
      /// which fills LV. The list is then scanned for the first item r.Mach accepts, which is
      /// selected and scrolled into view. The method returns after the first owning node even when
      /// no item matched.
      /// </summary>
      internal void SelectItem(rItem r) {    //key press. 
         foreach (ocNode n in TV.Nodes) {
            ocNode node = n.FindPar(r.Pas);
            if (node == null) continue;                     //next node.

            if (node.IsSelected) TV_Ref();
            else TV.SelectedNode = node;              //rogue next node.
           
            for (int i = 0; i < LV.Items.Count; i++) {                      //find item.
               if (r.Mach((ocItem)LV.Items[i])) {
                  LV.Items[i].Selected = true;
                  LV.EnsureVisible(i);                               //to see 
                  return;
               }
            }
            return;
         }
      }

      /// <summary>
      /// Relies on SelectItem leaving the wanted item selected. If nothing ended up selected, no
      /// NavStart is raised.
      /// </summary>
      internal void rNavStart(rItem r) {  //key press or double click event handling (both of case call to Item navigate.)
         SelectItem(r);          //select item and listview ensure visible.
         if (LV.SelectedItems.Count == 0) return;
         if (NavStart != null) NavStart(this, new OCEvntArgs((ocItem)LV.SelectedItems[0]));   //call to openerForm.NextNavigate.
      }
      
      #endregion

      #region menu Methods

      /// <summary>
      /// Restores one item and/or one node. Each top node is offered the entry through its TrBack,
      /// and the first one that returns a node takes it. For an item, if that node is already
      /// shown, the item is added to LV directly. Otherwise selecting the node refills LV through
      /// AfterSelect. A restored node gets the tree context menu on itself and all descendants
      /// before it is selected.
      /// </summary>
      internal void TrBack(OCEvntArgs e) {                            //treshbox.rstore,OC.add back to and node omision.
         if (e.ocItem != null) {
            foreach (TopNode tn in TV.Nodes) {
               ocNode n = tn.TrBack(e.ocItem);
               if (n == null) continue;                                //next node ssearch.
               if (n.IsSelected) LV.Items.Add(e.ocItem);
               else TV.SelectedNode = n;
               break;
            }
         }
         if (e.ocNode != null) {                                       //restore setment new node.       
            foreach (TopNode tn in TV.Nodes) {
               ocNode n = tn.TrBack(e.ocNode);
               if (n == null) continue;                              //not mathced next search.          
               SetTMS(e.ocNode);                                     //set treeMenus.　         
               TV.SelectedNode = n;
               break;
            }
         }
      }
      /// <summary>
      /// Recursive walk that sets the tree context menu on n and every node below it.
      /// </summary>
      private void SetTMS(ocNode n) {        //restore setment new node.
         n.ContextMenuStrip = ONMStrp;                          //call back & sel set
         for (int i = 0; i < n.Nodes.Count; i++) SetTMS((ocNode)n.Nodes[i]);      //next child nodes
      }

      /// <summary>
      /// Restores everything in tr inside BeginUpdate and EndUpdate, so the tree repaints once.
      /// Each item and node goes to the top node equal to its recorded root, and entries with no
      /// matching top node are skipped. TV_Ref at the end rebuilds the list for whatever node is
      /// selected, or just clears it when none is.
      /// </summary>
      internal void TrBack(Trush tr) {  //treshbox.All,restore.
         TV.BeginUpdate();
         TV.SelectedNode = null;
         // Items are sorted by their parent's full path first, so items of the same folder are
         // restored together and parent paths come in string order.
         tr.Items.Sort(SortOrder);              //Sort
         foreach (ocItem o in tr.Items) {          //items restore.
            foreach (TopNode tn in TV.Nodes) {
               if (!tn.Equals(o.Par.Root)) continue;  //next topnodes search.
               tn.TrBack(o);
               break;
            }
         }
         foreach (ocNode n in tr.Nodes) {          //nodes restore.
            foreach (TopNode tn in TV.Nodes) {
               if (!tn.Equals(n.ParRoot)) continue;      //next topnodes search.
               tn.TrBack(n);
               break;
            }
         }
         TV_Ref();
         TV.EndUpdate();
      }

      /// <summary>
      /// Comparison for the trash sort. It uses string.CompareTo, a culture-sensitive compare of
      /// the parents' full paths.
      /// </summary>
      private int SortOrder(ocItem x, ocItem y) {
         return x.ParFullPath.CompareTo(y.ParFullPath);
      }

      /// <summary>
      /// Adds a newly opened set. The order matters. chkTpNode may rename n or cancel the add
      /// because the set is already open. The node must be in the tree before IO.Read runs. A read
      /// exception or a failed bmchk removes it again. NodeOpend is raised for each successful add.
      /// Opend is raised only when this is the only top node, meaning the editor just went from
      /// empty to non-empty.
      /// </summary>
      internal void Add(TopNode n) {//openerFormよりreadText.request
         if (chkTpNode(ref n)) return;                                                //cut off chk dup node.
         TV.Nodes.Add(n);
         n.ContextMenuStrip = ONMStrp;

         try { IO.Read(n); } catch (Exception e) {
            msgbx.wshow("問題があり、読み込みに失敗しました。指定し直してください。\r\n＜エラーメッセージ＞" + e.Message, "読み込みに失敗しました。");
            TV.Nodes.Remove(n); return;
         }
         if (!bmchk(n)) { TV.Nodes.Remove(n); return; }

         n.rDate = DateTime.Now;
         TV.SelectedNode = n;

         if (NodeOpend != null) NodeOpend(this, new OCEvntArgs(n));
         if (TV.Nodes.Count == 1) if (Opend != null) Opend(this, null);
      }

      /// <summary>
      /// Compares n with every open top node of the same Text. A BR-type node is always renamed and
      /// kept. Any other node with the same Name is treated as already open: the existing node is
      /// selected, NodeChanged is raised and true is returned. A node with a different Name is
      /// renamed. The loop keeps going after a rename, so later nodes are compared against the new
      /// text.
      /// </summary>
      private bool chkTpNode(ref TopNode n) {

         foreach (TopNode tn in TV.Nodes) {
            if (tn.Text != n.Text) continue;               // next item check

            if (n.BookMark == bType.BR) {             //いわゆる一般ファイルの場合直列で追加できる
               n.Text = AdNName(n.Text);              //リネーム　　
               continue;
            }
            if (tn.Name == n.Name) { 
               TV.SelectedNode = tn;
               if (NodeChanged != null) NodeChanged(this, new OCEvntArgs(tn));
               return true;
            }
            n.Text = AdNName(n.Text);
         }
         return false;
      }

      /// <summary>
      /// Accepts nodes with an empty Name without further checks. A named node is rejected, with a
      /// message box, when aCount is 0.
      /// </summary>
      private static bool bmchk(TopNode tn) {   //OC.add
         if (string.IsNullOrEmpty(tn.Name)) return true;      //empty file
         if (tn.aCount == 0) {
            msgbx.wshow(tn.Name + " には、お気に入りが検出されませんでした。\r\n誤って読み込んだ可能性があります。" +
                 "\r\n新たなお気に入りセットを作成したい場合は、「開く」から新規をお選びください。", "読込を中断しました。");
            return false;
         }
         return true;
      }

      /// <summary>
      /// Returns t unchanged if no top node has that text. Otherwise it appends the first free
      /// counter, formatted by "(0)". Example: with "Fav" and "Fav(1)" open, "Fav(1)" is taken, so
      /// x goes to 2 and the result is "Fav(2)".
      /// </summary>
      internal string AdNName(string t) {                    //個別リネーム ocAdd
         if (!TVname(t)) return t;                            //重複してなければここで返還
         int x = 1;
         for (; TVname(t + x.ToString("(0)")); x++) ;
         return t + x.ToString("(0)");
      }

      /// <summary>
      /// Collects every top node under one temporary ocNode named after the file name part of p.
      /// That wrapper, with bType b, is what IO.Save receives.
      /// </summary>
      internal void Save(string p, bType b) {//from openerForm file save.
         ocNode n = new ocNode(Path.GetFileName(p));
         foreach (ocNode c in TV.Nodes) n.Addo(c);            //node ref. cnf set
         IO.Save(p, b, n);
      }

      #endregion
      #region Call event handle Methods

      /// <summary>
      /// Keeps the single column 25 pixels narrower than the list. Example: the designer width of
      /// 256 gives 231, which matches the column's initial width.
      /// </summary>
      private void LV_SizeChanged(object s, EventArgs e) {     //listView size to fit.
         ListView l = (ListView)s;
         l.Columns[0].Width = l.Width - 25;
      }

      /// <summary>
      /// ItemChanged is raised with the ListView as sender, not this control. It only fires while a
      /// folder is selected and at least one item is selected, and it passes the first selected
      /// item.
      /// </summary>
      private void LV_SelectedIndexChanged(object s, EventArgs e) {              //選択されたら、このイベントを発令する
         if (TV.SelectedNode == null) return;      //非選択時ははじく
         if (LV.SelectedItems.Count == 0) return;
         if (ItemChanged != null) ItemChanged(s, new OCEvntArgs((ocItem)LV.SelectedItems[0]));   //openerform + 
      }

      /// <summary>
      /// Enter on a selected item starts navigation at most once per 3 seconds. kt starts at
      /// DateTime.MinValue, so the first press always passes, and only accepted presses reset the
      /// timer.
      /// </summary>
      private void LV_KeyPress(object s, KeyPressEventArgs e) {  //select keyenter press
         if (e.KeyChar != (char)Keys.Enter) return;                                    //cancel 
         if (LV.SelectedItems.Count == 0) return;
         DateTime now_dt = DateTime.Now;
         if (now_dt.Subtract(kt).TotalSeconds < 3) return;
         kt = now_dt;
         if (NavStart != null) NavStart(s, new OCEvntArgs((ocItem)LV.SelectedItems[0]));    //next call key press
      }

      /// <summary>
      /// Time of the last Enter press that started navigation. LV_KeyPress compares against it.
      /// </summary>
      DateTime kt;                                 //textPaste on Doble counter set up.

      private void LV_DoubleClick(object s, EventArgs e) {   //double click event item naected.
         if (LV.SelectedItems.Count == 0) return;
         if (NavStart != null) NavStart(s, new OCEvntArgs((ocItem)LV.SelectedItems[0]));
      }

      /// <summary>
      /// On focus, reports the selected node's desc through Masseged. Nothing is sent when no node
      /// is selected.
      /// </summary>
      private void TV_Enter(object s, EventArgs e) {  //enter treeview
         if (TV.SelectedNode == null) return;
         if (Masseged != null) Masseged(s, new MsgEvntArgs(((ocNode)TV.SelectedNode).desc)); //非選択はじく
      }

      private void TV_AfterSelect(object s, TreeViewEventArgs e) { 
         TV_Ref();//afterSelect eventhandle
      }

      /// <summary>
      /// Rebuilds LV from the selected node's Items, and raises NodeChanged on every rebuild,
      /// including forced refreshes of the same node. With no selection the list is simply left
      /// empty.
      /// </summary>
      private void TV_Ref() {//not exists in items.
         LV.SelectedItems.Clear();
         LV.Items.Clear();//リストビューを空にする
         if (TV.SelectedNode == null) return;
         ocNode o = (ocNode)TV.SelectedNode;

         if (o.Count > 0)
             LV.Items.AddRange(o.Items.ToArray());

         if (NodeChanged != null) NodeChanged(this, new OCEvntArgs(o));
      }

      /// <summary>
      /// Expands the parent so the new child is visible, selects it and starts label edit. The name
      /// the user types then goes through TV_AfterLabelEdit's checks.
      /// </summary>
      private void AddDir(ocNode n, ocNode e) {  //call by from menu only.
         n.Expand();
         TV.SelectedNode = e;
         e.BeginEdit();
      }//expand and take into lable edit mode

      /// <summary>
      /// ItemAdd is raised before the list is refreshed. The refresh has to put e into LV before
      /// e.BeginEdit, because a ListViewItem can only be edited while it belongs to a list.
      /// Selecting a different node does that through AfterSelect, and for the current node TV_Ref
      /// is called directly.
      /// </summary>
      private void AddFav(ocNode n, ocItem e) {//call by from menu only.
         if (ItemAdd != null) ItemAdd(this, new OCEvntArgs(e));          //openerFormに。
         if (!n.IsSelected) TV.SelectedNode = n;
         else TV_Ref();
         
         e.BeginEdit();
      }
      #endregion
      #region After name set event handle

      /// <summary>
      /// The edit is always cancelled first, so the ListView never applies the typed text itself.
      /// The label changes only through o.Rn, after the name checks and the same-folder duplicate
      /// check pass. ItemRN is raised before Rn, so handlers still see the old name on the item and
      /// the new one in the event args.
      /// </summary>
      private void LV_AfterLabelEdit(object s, LabelEditEventArgs e) {  //edit item name.
         e.CancelEdit = true;
         if (!IO.FNChk(e.Label)) return;                    //name invaild chk.
         if (string.IsNullOrEmpty(e.Label)) return;
         ocItem o = (ocItem)LV.Items[e.Item];
         ocNode n = (ocNode)TV.SelectedNode;

         if (n.Contain(e.Label)) {                 //name duplicate chk
            msgbx.wshow("すでに同じ名前がフォルダ内に存在します", "名前変更出来ません。"); return;
         }

         if (ItemRN != null) ItemRN(this, new OCEvntArgs(o, e.Label));           //openerFormに。重複防止とShortCutFormにItemNameの変化を取らせるため
         o.Rn(e.Label);
      }

      /// <summary>
      /// Same pattern as the item rename: the edit is cancelled, then the name is checked. A top
      /// node (Par null) must not clash with another top-level text. A child must not clash with
      /// its siblings through Par.ConTainNode.
      /// </summary>
      private void TV_AfterLabelEdit(object s, NodeLabelEditEventArgs e) {//not exist Item.
         e.CancelEdit = true;
         if (!IO.FNChk(e.Label)) return;                    //name invaild chk.
         ocNode n = (ocNode)e.Node;

         if (string.IsNullOrEmpty(e.Label)) return;
         if (n.Par == null && TVname(e.Label) || n.Par != null && n.Par.ConTainNode(e.Label)) {//node dup chk.
            msgbx.wshow("すでに同じ名前がフォルダ内に存在します", "名前変更出来ません。"); return;
         }

         if (NodeRN != null) NodeRN(this, new OCEvntArgs(n, e.Label));//openerFormに。重複防止とShortCutFormにItemNameの変化を取らせるため       
         n.Rn(e.Label);
      }

      /// <summary>
      /// Blocks renaming of top nodes that have a non-empty Name. Top nodes with an empty Name, and
      /// all child nodes, stay editable. ONMStrp_Opening's rename rule mirrors this.
      /// </summary>
      private void TV_BeforeLabelEdit(object s, NodeLabelEditEventArgs e) {
         if (e.Node.GetType() == typeof(TopNode) && !string.IsNullOrEmpty(e.Node.Name)) e.CancelEdit = true;
      }

      /// <summary>
      /// Exact, case-sensitive match against top-level node texts only.
      /// </summary>
      private bool TVname(string n) {                                            //同一topnode機能で。
         foreach (TopNode tn in TV.Nodes) if (n == tn.Text) return true;
         return false;
      }

      #endregion
      #region Past Methods

      /// <summary>
      /// Clipboard shared by both menus and by paste. It holds an ocNode or TopNode, or a
      /// List&lt;ocItem&gt;, and null means nothing to paste. Paste menus are enabled only while it
      /// is non-null.
      /// </summary>
      object CpyItm;                                       //copied or cut node / item list.

      /// <summary>
      /// Clears the cut marks on the current clipboard content before it is replaced. Types are
      /// checked by exact runtime type.
      /// </summary>
      private void CutClear() {
         if (CpyItm == null) return;
         if (CpyItm.GetType() == typeof(ocNode)) { ((ocNode)CpyItm).cut = false; return; }
         if (CpyItm.GetType() != typeof(List<ocItem>)) return;
         foreach (ocItem i in (List<ocItem>)CpyItm) i.cut = false;
      }

      /// <summary>
      /// Dispatches on the clipboard's runtime type. A node is pasted with its own cut flag. For a
      /// list, each item is pasted with its own flag, and RFlsh is raised once after the whole
      /// list.
      /// </summary>
      private void Past(ocNode n) {                        //通常貼り付け
         if (CpyItm == null) return;
         if (CpyItm.GetType() == typeof(ocNode) || CpyItm.GetType() == typeof(TopNode)) {
            ocNode o = (ocNode)CpyItm;
            past(n, o, o.cut); return;
         }

         if (CpyItm.GetType() == typeof(List<ocItem>)) {
            bool b = false;
            foreach (ocItem i in (List<ocItem>)CpyItm) {
               b = i.cut;
               past(n, i, b);
            }
            if (b) CpyItm = null;

            if (RFlsh != null) RFlsh(this, null);
         }
      }

      /// <summary>
      /// Does nothing unless both NodeCpy and NodeMV have handlers. n.Add returns the new node nc,
      /// which gets one of three flags. add is set when the target tree is IE and the source tree
      /// is not, otherwise mov for a cut and cpy for a copy. A cut raises NodeMV and empties the
      /// clipboard, so a cut pastes only once. A copy keeps the clipboard, so it can be pasted
      /// again.
      /// </summary>
      private void past(ocNode n, ocNode d, bool cut) {  //node past
         if (NodeCpy == null || NodeMV == null) return;
         if (!pastChk(n, d, cut)) return;
         ocNode nc = n.Add(d);
         if (((TopNode)n.Root).BookMark == bType.IE && ((TopNode)d.Root).BookMark != bType.IE) nc.add = true;
         else if (cut) nc.mov = true;
         else nc.cpy = true;
         if (cut) {
            NodeMV(this, new OCEvntArgs(d, nc));
            CpyItm = null;
         }
         else NodeCpy(this, new OCEvntArgs(d, nc));
      }

      /// <summary>
      /// Rejects pasting a node onto itself or into its own subtree. A cut into its current parent
      /// is also rejected. The subtree test appends "\" so that "A\BC" is not treated as inside
      /// "A\B", while "A\B\C" is. On rejection a cut source loses its cut mark.
      /// </summary>
      private static bool pastChk(ocNode n, ocNode d, bool cut) {
         string text = null;
         if (d.Equals(n)) text = "貼り付け先と元が同じ物です。";
         else if (n.FullPath.StartsWith(d.FullPath + "\\")) text = "貼り付け先が元に含まれます。";
         else if (cut && d.Par.Equals(n)) text = "貼り付け先と元が同じ場所です。";
         else return true;
         msgbx.wshow(text, "貼り付けできません。");
         if (cut) d.cut = false;
         return false;
      }

      /// <summary>
      /// Mirrors the node paste, with the same handler requirement, flag rules and clipboard
      /// clearing. When the target node is the one currently shown, the new item is also added to
      /// LV directly, since no reselect happens.
      /// </summary>
      private void past(ocNode n, ocItem i, bool cut) {    //item past
         if (ItemMV == null || ItemCpy == null) return;
         if (!pastChk(n, i, cut)) return;                       //chk
         ocItem io = n.Addi(i);                            //item
         if (n.IsSelected) LV.Items.Add(io);                    //listview
        
         if (((TopNode)n.Root).BookMark == bType.IE && ((TopNode)i.Par.Root).BookMark != bType.IE) io.add = true;
         else if (cut) io.mov = true;
         else io.cpy = true;

         if (cut) {
            ItemMV(this, new OCEvntArgs(i, io));           //shortcutformに。
            CpyItm = null;
         }
         else ItemCpy(this, new OCEvntArgs(i, io));
      }

      /// <summary>
      /// Only a cut into the item's own parent is refused. Copying into the same folder is allowed.
      /// </summary>
      private static bool pastChk(ocNode n, ocItem i, bool cut) {
         if (!(cut && n.Equals(i.Par))) return true;
         msgbx.wshow("同じフォルダ内での移動はできません。", "移動できません。");
         i.cut = false;
         return false;
      }

      #endregion
      #region LV DD Methods

      /// <summary>
      /// If the drag started on an unselected item, that item is selected first, so it is part of
      /// the dragged data. The whole SelectedItems collection is the payload, and TV_DragOver and
      /// TV_DragDrop recognise it by that type.
      /// </summary>
      private void LV_ItemDrag(object sender, ItemDragEventArgs e) {
         if (!LV.SelectedItems.Contains((ocItem)e.Item)) ((ocItem)e.Item).Selected = true;   //選択されてないやつを引っ張ったとき用
         LV.DoDragDrop(LV.SelectedItems, DragDropEffects.All);
      }

      /// <summary>
      /// KeyState bit 8 is the Ctrl key: Ctrl chooses Copy when the source allows it, otherwise
      /// Move is used. Data that is not a list selection is refused.
      /// </summary>
      private void LV_DragOver(object sender, DragEventArgs e) {
         if (e.Data.GetDataPresent(typeof(ListView.SelectedListViewItemCollection))) {
            if ((e.KeyState & 8) == 8 && (e.AllowedEffect & DragDropEffects.Copy) == DragDropEffects.Copy) e.Effect = DragDropEffects.Copy;
            else if ((e.AllowedEffect & DragDropEffects.Move) == DragDropEffects.Move) e.Effect = DragDropEffects.Move;
            else e.Effect = DragDropEffects.None;
         }
         else e.Effect = DragDropEffects.None;
      }

      #endregion
      #region TV DD Methods

      /// <summary>
      /// Drags the tree node object itself, so drop targets read it back by its TopNode or ocNode
      /// type.
      /// </summary>
      private void TV_ItemDrag(object sender, ItemDragEventArgs e) {
         TV.DoDragDrop(e.Item, DragDropEffects.All);
      }

      /// <summary>
      /// Cancels the drag while the right mouse button (KeyState bit 2) is down.
      /// </summary>
      private void TV_QueryContinueDrag(object sender, QueryContinueDragEventArgs e) {
         if ((e.KeyState & 2) == 2) e.Action = DragAction.Cancel;
      }

      /// <summary>
      /// File drops from outside are accepted anywhere and skip the node checks, because of the
      /// early return. Other data first gets Copy with Ctrl or Move, then is refused when no node
      /// is under the cursor. A top node may not be moved, only copied. A node cannot go onto
      /// itself, and cannot be moved onto its own parent. List items are refused when the target is
      /// the parent of the first dragged item.
      /// </summary>
      private void TV_DragOver(object s, DragEventArgs e) {//DragDropFile
         if (e.Data.GetDataPresent(DataFormats.FileDrop)) { e.Effect = DragDropEffects.All; return; }
         else if ((e.KeyState & 8) == 8 && (e.AllowedEffect & DragDropEffects.Copy) == DragDropEffects.Copy) e.Effect = DragDropEffects.Copy;
         else if ((e.AllowedEffect & DragDropEffects.Move) == DragDropEffects.Move) e.Effect = DragDropEffects.Move;
         else e.Effect = DragDropEffects.None;

         TreeNode n = ((TreeView)s).GetNodeAt(TV.PointToClient(new Point(e.X, e.Y)));
         if (n == null) { e.Effect = DragDropEffects.None; return; }                       //不正値はじく

         if (e.Data.GetDataPresent(typeof(TopNode))) {
            if (e.Effect == DragDropEffects.Move) e.Effect = DragDropEffects.None;       //toponodeカット禁止
         }
         else if (e.Data.GetDataPresent(typeof(ocNode))) {
            ocNode o = (ocNode)e.Data.GetData(typeof(ocNode));

            if (n.Equals(o) || (e.Effect == DragDropEffects.Move && n.Equals(o.Par))) //自身と同じか移動で親同じ場合
               e.Effect = DragDropEffects.None;                         //移動できない
         }
         else if (e.Data.GetDataPresent(typeof(ListView.SelectedListViewItemCollection))) {
            ListView.SelectedListViewItemCollection sic = (ListView.SelectedListViewItemCollection)e.Data.GetData(typeof(ListView.SelectedListViewItemCollection));
            if (n.Equals(((ocItem)sic[0]).Par)) e.Effect = DragDropEffects.None;        //親が同じのはじく
         }
         else e.Effect = DragDropEffects.None;                            //不正値はじく
      }

      /// <summary>
      /// Re-resolves the node under the drop point and repeats the type dispatch from DragOver.
      /// TopNode is tested before ocNode. Move turns into a cut-style paste, and any other effect
      /// into a copy-style paste.
      /// </summary>
      private void TV_DragDrop(object s, DragEventArgs e) {//copy cut まとめ
         if (e.Effect == DragDropEffects.None) return;
         if (e.Data.GetDataPresent(DataFormats.FileDrop)) {
            DDFobjs((string[])e.Data.GetData(DataFormats.FileDrop));
            e.Effect = DragDropEffects.None;
            return;
         }

         ocNode n = (ocNode)TV.GetNodeAt(TV.PointToClient(new Point(e.X, e.Y)));
         if (n == null) { e.Effect = DragDropEffects.None; return; }                              //不正値はじく
         if (e.Data.GetDataPresent(typeof(TopNode))) DDNode(n, (ocNode)e.Data.GetData(typeof(TopNode)), e.Effect);
         else if (e.Data.GetDataPresent(typeof(ocNode))) DDNode(n, (ocNode)e.Data.GetData(typeof(ocNode)), e.Effect);
         else if (e.Data.GetDataPresent(typeof(ListView.SelectedListViewItemCollection)))
            DDItem(n, (ListView.SelectedListViewItemCollection)e.Data.GetData(typeof(ListView.SelectedListViewItemCollection)), e.Effect);
         else e.Effect = DragDropEffects.None;
      }

      private void DDNode(ocNode n, ocNode d, DragDropEffects ef) {
         past(n, d, ef == DragDropEffects.Move);
         ef = DragDropEffects.None;                          //Clear always.
      }
      /// <summary>
      /// Each dragged item goes through the item paste separately, then RFlsh is raised once for
      /// the batch.
      /// </summary>
      private void DDItem(ocNode n, ListView.SelectedListViewItemCollection ois, DragDropEffects ef) {
         foreach (ocItem o in ois) past(n, o, ef == DragDropEffects.Move);
         if (RFlsh != null) RFlsh(this, null);
         ef = DragDropEffects.None;                                             //Clear always.
      }
      private void DDFobjs(string[] fos) {           //DragdDropFileOuts.
         if (DDFiles != null) DDFiles(fos, new EventArgs());
      }

      #endregion
      #region TV LV menustrip

      /// <summary>
      /// Menu items are set for the node under the menu's top-left corner. Cut and delete are
      /// hidden on top nodes. Rename is shown for child nodes, and for top nodes only when their
      /// Name is empty. Close is shown only for top nodes, and save only for a modified top node.
      /// "Go to location" needs a non-empty Name and is shown for top nodes and for non-added
      /// children in an IE tree.
      /// </summary>
      private void ONMStrp_Opening(object s, CancelEventArgs e){ //open menu.
         if (finding) { e.Cancel = true; return; }                   //find menu invalid.

         ocNode n = (ocNode)TV.GetNodeAt(TV.PointToClient(((ContextMenuStrip)s).Bounds.Location));                   //探す.
         bool tnl = n != null && n.GetType() == typeof(TopNode);
         bool bf = n != null && !tnl && ((TopNode)n.Root).BookMark == bType.IE;

         bool pnull = n == null || string.IsNullOrEmpty(n.Name);

         pstmenu(CpyItm != null);         //pastenable switch.
         cutmenu(!tnl);                          //offcut
         delmenu(!tnl);                      //not topnodes.
         rnmenu(!tnl ? true : pnull);
         clsmenu(tnl);                       //only topnodes.
         svmenu(tnl && n.Mdf);
         expmenu((tnl || bf && !n.add) && !pnull);
      }

      /// <summary>
      /// Finds the node under the owning menu's top-left corner and selects it, so the action and
      /// any list refresh apply to that node. Returns null when the menu was opened over empty
      /// space.
      /// </summary>
      private ocNode selnodeo(object s){
         ContextMenuStrip c = (ContextMenuStrip)((ToolStripMenuItem)s).Owner;
         TreeNode n = TV.GetNodeAt(TV.PointToClient(c.Bounds.Location));
         if(n == null) return null;
         TV.SelectedNode = n;
         return (ocNode)n;
      }                                                    //to ocNode instance & TV select.

      #region TVMenus
      private void cutmenu(bool ntn) { ONCutMenu.Visible = ntn; }  //OC.切り取り
      private void pstmenu(bool pst) { ONPstMenu.Enabled = pst; }  //OC.貼り付け
      /// <summary>
      /// Clears the previous cut marks before marking this node and storing it as the clipboard.
      /// </summary>
      private void ONCutMenu_Click(object s, EventArgs e) {
         ocNode n = selnodeo(s);
         if (n == null) return;
         CutClear();
         n.cut = true;
         CpyItm = n;
      }
      private void ONCpyMenu_Click(object s, EventArgs e) {
         ocNode n = selnodeo(s);
         if (n == null) return;
         CutClear();
         CpyItm = n;
      }

      private void ONPstMenu_Click(object s, EventArgs e) {   //past & raise. TV
         ocNode n = selnodeo(s);
         if (n == null) return;
         Past(n);
      }

      private void ONAdDMenu_Click(object s, EventArgs e) {  //add dir
         ocNode n = selnodeo(s);
         if (n == null) return;
         AddDir(n, n.Add());
      }

      private void ONAdFMenu_Click(object s, EventArgs e) {  //add fav
         ocNode n = selnodeo(s);
         if (n == null) return;
         AddFav(n, n.Addi());
      }

      private void delmenu(bool ntn) {    //delete. not upper toppNodes.
         ONDelMenu.Visible = ntn;
         ONDelSpltr.Visible = ntn;
      }

      /// <summary>
      /// Clears the list view, then raises Trushed with the node. The removal itself is left to the
      /// handlers.
      /// </summary>
      private void ONDelMenu_Click(object s, EventArgs e) {
         ocNode n = selnodeo(s);
         if (n == null) return;
         LV.Items.Clear();               //delete allItems. 
         if (Trushed != null) Trushed(this, new OCEvntArgs(n)); //delete all in nodes
      }

      private void rnmenu(bool ntn_fl) {   //rename 
         ONRnMenu.Visible = ntn_fl;
         ONRNSpltr.Visible = ntn_fl;
      }
      private void ONRnMenu_Click(object s, EventArgs e) {
         ocNode n = selnodeo(s);
         if (n == null) return;
         n.BeginEdit();
      }

      private void svmenu(bool tnmdf) { ONSVMENU.Visible = tnmdf; }   //save Menu

      /// <summary>
      /// Looks only at the first top node with text nm. A modified node can always be saved. An
      /// unmodified one can be saved only if its BookMark is none of IE, IE_htm, MF or BR. Returns
      /// false when no node matches.
      /// </summary>
      internal bool SVActve(string nm) { //ShortCutForm Req.          
         foreach (TopNode n in TV.Nodes) {
            if (!n.Text.Equals(nm)) continue;                        //search name.
            if (n.Mdf) return true;
            return n.BookMark != bType.IE && n.BookMark != bType.IE_htm && n.BookMark != bType.MF && n.BookMark != bType.BR;
         }
         return false;
      }

      /// <summary>
      /// Only exact TopNode instances are saved. For IE sets, the list is reloaded after the
      /// handlers run.
      /// </summary>
      private void ONSVMENU_Click(object s, EventArgs e) {
         ocNode n = selnodeo(s);
         if (n == null || n.GetType() != typeof(TopNode)) return;
         if (NodeSave != null) {
            NodeSave(this, new OCEvntArgs(n));    //Call SCF and Openerform
            if (((TopNode)n).BookMark == bType.IE) TV_Ref();             // folder
         }
      }

      /// <summary>
      /// Saves the first top node named nm, but only if SVActve allows it and a NodeSave handler
      /// exists.
      /// </summary>
      internal void SVStart(string nm) {          //Openerform Req.
         for (int i = 0; i < TV.Nodes.Count; i++) {
            TopNode n = (TopNode)TV.Nodes[i];               //SearchNode
            if (!n.Text.Equals(nm) || !SVActve(nm) || NodeSave == null) continue;      //can save chk.
            NodeSave(this, new OCEvntArgs(n));     //Call Core or shortcut
            if (n.BookMark == bType.IE) TV_Ref();
            break;
         }
      }

      /// <summary>
      /// A set can be saved under a new name when the first top node named nm holds at least one
      /// item.
      /// </summary>
      internal bool RSVActve(string nm) { //openerform req
         foreach (TopNode n in TV.Nodes) {
            if (!n.Text.Equals(nm)) continue;                        //search name.
            return n.aCount > 0;                                     //save chk.
         }
         return false;
      }

      private void ONRSVMenu_Click(object s, EventArgs e) {          //raiseSave call menu.SF
         ocNode n = selnodeo(s);
         if (n == null) return;
         if (NodeRSave != null) NodeRSave(this, new OCEvntArgs(n));      //createSaveList req.   - SF connect 
      }

      internal void RSVStart(string nm) { //Openerform Req.
         for (int i = 0; i < TV.Nodes.Count; i++) {
            TopNode n = (TopNode)TV.Nodes[i];               //SearchNode
            if (!n.Text.Equals(nm) || NodeRSave == null) continue;      //can save chk.
            NodeRSave(this, new OCEvntArgs(n));     //Call Core or shortcut
            break;
         }
      }

      private void expmenu(bool tn_fl) { ONExpMenu.Visible = tn_fl; } //expmenu

      /// <summary>
      /// Uses OldPas when set, otherwise Name. A directory is opened directly. A file opens its
      /// containing folder. If the path exists as neither, nothing happens.
      /// </summary>
      private void ONExpMenu_Click(object s, EventArgs e) {
         ocNode n = selnodeo(s);
         if (n == null) return;                   //node is none...
         if (n.add)return;
         String p = (string.IsNullOrEmpty(n.OldPas)) ? n.Name : n.OldPas;
         if (Directory.Exists(p)) {Process.Start(p); return;}          //フォルダが存在するかどうかの判定
         if (File.Exists(p)) Process.Start(Path.GetDirectoryName(p));        //ファイルの場合は、filenameを抜いて開く
      }

      private void clsmenu(bool tn) {
         ONTpClsMenu.Visible = tn;
         ONClsSpltr.Visible = tn;
      }//close

      /// <summary>
      /// Raises NodeClosed but does not remove the node. Closed follows only if the tree is empty
      /// after those handlers, that is, when they removed the last top node.
      /// </summary>
      private void TopNodeClosed(TopNode n) {
         if (NodeClosed != null) NodeClosed(this, new OCEvntArgs(n));      //handle from openerForm
         if (Empty) if (Closed != null) Closed(this, null);           //empty closed event
      }

      private void ONTpClsMenu_Click(object s, EventArgs e) {
         TopNode n = (TopNode)selnodeo(s);
         if (n == null)return;
         TopNodeClosed(n);
      }

      /// <summary>
      /// Matches top nodes by Text, selects the first match and closes it.
      /// </summary>
      internal void Close(string p) {                    //from openerForm. same path save finish req
         for (int i = 0; i < Nodes.Count; i++) {
            if (!Nodes[i].Text.Equals(p)) continue;
            TV.SelectedNode = Nodes[i];
            TopNodeClosed((TopNode)Nodes[i]);
            return;
         }
      }
      #endregion
      #region TopNode close

      /// <summary>
      /// The clipboard is dropped because it may refer to nodes of the tree being removed. The list
      /// is cleared only when this tree's node is the one displayed.
      /// </summary>
      internal void Clear(TopNode tn) {      //formから呼ばれる
         CpyItm = null;
         if (tn.IsSelected) LV.Items.Clear();
         tn.Remove();
      }

      #endregion
      #region LVMenus

      /// <summary>
      /// Disabled during find mode and when no folder is selected. Rename and export need exactly
      /// one selected item, while cut, copy and delete need at least one.
      /// </summary>
      private void OIMStrp_Opening(object s, CancelEventArgs e) {//menu open.
         if (finding) { e.Cancel = true; return; }      //mf menu invalid
         if (TV.SelectedNode == null) { e.Cancel = true; return; }      //select nodes not exists listview menu invalid
         if (CpyItm == null) OIPstMenu.Enabled = false;
         else OIPstMenu.Enabled = true;

         bool oneSel = LV.SelectedItems.Count == 1;           //one select menu diff view
         OIRNSpltr.Visible = oneSel;
         OIRnMenu.Visible = oneSel;
         OIRSVSpltr.Visible = oneSel;
         OIRSVMenu.Visible = oneSel;

         bool anySel = LV.SelectedItems.Count > 0;            //one and more select menu diff view
         OICpySpltr.Visible = anySel;
         OICpyMenu.Visible = anySel;
         OICutMenu.Visible = anySel;
         OIDelMenu.Visible = anySel;
      }

      #region OIMenus

      /// <summary>
      /// Marks each selected item as cut and stores them as a new list, so later changes to the
      /// list view selection do not alter the clipboard.
      /// </summary>
      private void OICutMenu_Click(object sender, EventArgs e) {  //切り取りメニュー
         if (TV.SelectedNode == null) return;
         if (LV.SelectedItems.Count == 0) return;
         CutClear();
         List<ocItem> l = new List<ocItem>();      //memList
         foreach (ocItem o in LV.SelectedItems) { o.cut = true; l.Add(o); } //add menories
         CpyItm = l;                                 //reset
      }
      private void OICpyMenu_Click(object s, EventArgs e) {  //コピーメニュー
         if (TV.SelectedNode == null) return;
         if (LV.SelectedItems.Count == 0) return;
         CutClear();
         List<ocItem> l = new List<ocItem>();      //memList
         foreach (ocItem o in LV.SelectedItems) { l.Add(o); }  //add menories                                       
         CpyItm = l;                                 //reset          
      }
      private void OIPstMenu_Click(object sender, EventArgs e) { //貼り付けメニュー
         if (TV.SelectedNode == null) return;
         Past((ocNode)TV.SelectedNode);         //treeViecw
      }

      /// <summary>
      /// Walks the selection from the end, because removing an item from LV also drops it from
      /// SelectedItems and shifts the later indices. Nothing is removed unless a Trushed handler
      /// exists.
      /// </summary>
      private void OIDelMenu_Click(object s, EventArgs e) {      //削除
         if (TV.SelectedNode == null) { return; }        //toppnode=no.
         if (LV.SelectedItems.Count == 0) return;           //no item.
         if(Trushed == null)return;
         for (int i = LV.SelectedItems.Count - 1; i >= 0; i--) {        //inserted reverse
            ocItem r = (ocItem)LV.SelectedItems[i];      //ref
            LV.Items.Remove(r);
            Trushed(this, new OCEvntArgs(r));
         }
         if (RFlsh != null) RFlsh(this, null);
      }

      private void OIRnMenu_Click(object s, EventArgs e) {    //rename.
         if (LV.SelectedItems.Count == 0) return;
         LV.SelectedItems[0].BeginEdit();
      }

      /// <summary>
      /// Adds a new item to the selected node and starts editing it. OIMStrp_Opening guarantees a
      /// selected node when reached from the menu.
      /// </summary>
      private void OIAdFMenu_Click(object s, EventArgs e) {
         ocNode o = (ocNode)TV.SelectedNode;
         AddFav(o, o.Addi());
      }    //ocnode.newItem&edit. tn only,Addfav call.

      /// <summary>
      /// Offers a .url save dialog named after the first selected item and passes the chosen path
      /// to IO.OutItem. The dialog is disposed by the using block.
      /// </summary>
      private void OIRSVMenu_Click(object s, EventArgs e) {
         if (LV.SelectedItems.Count == 0) return;
         ocItem i = (ocItem)LV.SelectedItems[0];
         using (SaveFileDialog sa = new SaveFileDialog()) {
            sa.FileName = i.Text;
            sa.DefaultExt = "url";
            sa.Filter = "インターネットショートカット|*.url";
            if (sa.ShowDialog() == DialogResult.OK) IO.OutItem(sa.FileName, i);
         }
      }//now selected only.
      
      #endregion
      #region TV.TN

      /// <summary>
      /// Finds the owning node the same way SelectItem does, but without changing the selection.
      /// Trushed is raised for the first matching item in that node, and the search stops after the
      /// first owning node.
      /// </summary>
      internal void CheckTrush(rItem r) {
         foreach (ocNode n in TV.Nodes) {             //nodes chk.
            ocNode o = n.FindPar(r.Pas);                   //correct TPN or N
            if (o == null) continue;                             //next node.
            for (int i = 0; i < o.Items.Count; i++) if (r.Mach(o.Items[i])) { Trushed(this, new OCEvntArgs(o.Items[i])); return; }
            return;
         }
      }

      #endregion

      #endregion

      #endregion

      /// <summary>
      /// The components container also disposes both context menus, because they were created with
      /// it.
      /// </summary>
      protected override void Dispose(bool disposing) {
         if (disposing && components != null) components.Dispose();       //メモリ解除
         base.Dispose(disposing);
      }

      #region コンポーネント デザイナで生成されたコード

      /// <summary>
      /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
      /// コード エディタで変更しないでください。
      /// </summary>
      private void InitializeComponent() {
         this.components = new System.ComponentModel.Container();
         this.LVCntnr = new System.Windows.Forms.SplitContainer();
         this.TV = new System.Windows.Forms.TreeView();
         this.LV = new System.Windows.Forms.ListView();
         this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
         this.OIMStrp = new System.Windows.Forms.ContextMenuStrip(this.components);
         this.OICutMenu = new System.Windows.Forms.ToolStripMenuItem();
         this.OICpyMenu = new System.Windows.Forms.ToolStripMenuItem();
         this.OIPstMenu = new System.Windows.Forms.ToolStripMenuItem();
         this.OICpySpltr = new System.Windows.Forms.ToolStripSeparator();
         this.OIDelMenu = new System.Windows.Forms.ToolStripMenuItem();
         this.OIDelSpltr = new System.Windows.Forms.ToolStripSeparator();
         this.OIAdFMenu = new System.Windows.Forms.ToolStripMenuItem();
         this.OIRNSpltr = new System.Windows.Forms.ToolStripSeparator();
         this.OIRnMenu = new System.Windows.Forms.ToolStripMenuItem();
         this.OIRSVSpltr = new System.Windows.Forms.ToolStripSeparator();
         this.OIRSVMenu = new System.Windows.Forms.ToolStripMenuItem();
         this.ONMStrp = new System.Windows.Forms.ContextMenuStrip(this.components);
         this.ONCutMenu = new System.Windows.Forms.ToolStripMenuItem();
         this.ONCpyMenu = new System.Windows.Forms.ToolStripMenuItem();
         this.ONPstMenu = new System.Windows.Forms.ToolStripMenuItem();
         this.ONCpySpltr = new System.Windows.Forms.ToolStripSeparator();
         this.ONDelMenu = new System.Windows.Forms.ToolStripMenuItem();
         this.ONDelSpltr = new System.Windows.Forms.ToolStripSeparator();
         this.ONAdDMenu = new System.Windows.Forms.ToolStripMenuItem();
         this.ONAdFMenu = new System.Windows.Forms.ToolStripMenuItem();
         this.ONAddSpltr = new System.Windows.Forms.ToolStripSeparator();
         this.ONRnMenu = new System.Windows.Forms.ToolStripMenuItem();
         this.ONRNSpltr = new System.Windows.Forms.ToolStripSeparator();
         this.ONTpClsMenu = new System.Windows.Forms.ToolStripMenuItem();
         this.ONClsSpltr = new System.Windows.Forms.ToolStripSeparator();
         this.ONSVMENU = new System.Windows.Forms.ToolStripMenuItem();
         this.ONRSVMenu = new System.Windows.Forms.ToolStripMenuItem();
         this.ONExpMenu = new System.Windows.Forms.ToolStripMenuItem();
         this.上書き保存ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.LVCntnr.Panel1.SuspendLayout();
         this.LVCntnr.Panel2.SuspendLayout();
         this.LVCntnr.SuspendLayout();
         this.OIMStrp.SuspendLayout();
         this.ONMStrp.SuspendLayout();
         this.SuspendLayout();
         // 
         // LVCntnr
         // 
         this.LVCntnr.Dock = System.Windows.Forms.DockStyle.Fill;
         this.LVCntnr.Location = new System.Drawing.Point(0, 0);
         this.LVCntnr.Name = "LVCntnr";
         // 
         // LVCntnr.Panel1
         // 
         this.LVCntnr.Panel1.Controls.Add(this.TV);
         this.LVCntnr.Panel1MinSize = 50;
         // 
         // LVCntnr.Panel2
         // 
         this.LVCntnr.Panel2.Controls.Add(this.LV);
         this.LVCntnr.Panel2MinSize = 50;
         this.LVCntnr.Size = new System.Drawing.Size(460, 337);
         this.LVCntnr.SplitterDistance = 200;
         this.LVCntnr.TabIndex = 2;
         this.LVCntnr.TabStop = false;
         // 
         // TV
         // 
         this.TV.AllowDrop = true;
         this.TV.Dock = System.Windows.Forms.DockStyle.Fill;
         this.TV.HideSelection = false;
         this.TV.HotTracking = true;
         this.TV.Indent = 22;
         this.TV.ItemHeight = 25;
         this.TV.LabelEdit = true;
         this.TV.Location = new System.Drawing.Point(0, 0);
         this.TV.Name = "TV";
         this.TV.ShowNodeToolTips = true;
         this.TV.Size = new System.Drawing.Size(200, 337);
         this.TV.TabIndex = 0;
         this.TV.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.TV_BeforeLabelEdit);
         this.TV.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.TV_AfterLabelEdit);
         this.TV.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.TV_ItemDrag);
         this.TV.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TV_AfterSelect);
         this.TV.DragDrop += new System.Windows.Forms.DragEventHandler(this.TV_DragDrop);
         this.TV.DragOver += new System.Windows.Forms.DragEventHandler(this.TV_DragOver);
         this.TV.QueryContinueDrag += new System.Windows.Forms.QueryContinueDragEventHandler(this.TV_QueryContinueDrag);
         this.TV.Enter += new System.EventHandler(this.TV_Enter);
         // 
         // LV
         // 
         this.LV.Activation = System.Windows.Forms.ItemActivation.OneClick;
         this.LV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
         this.LV.ContextMenuStrip = this.OIMStrp;
         this.LV.Dock = System.Windows.Forms.DockStyle.Fill;
         this.LV.FullRowSelect = true;
         this.LV.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
         this.LV.HideSelection = false;
         this.LV.LabelEdit = true;
         this.LV.Location = new System.Drawing.Point(0, 0);
         this.LV.Name = "LV";
         this.LV.ShowItemToolTips = true;
         this.LV.Size = new System.Drawing.Size(256, 337);
         this.LV.TabIndex = 1;
         this.LV.UseCompatibleStateImageBehavior = false;
         this.LV.View = System.Windows.Forms.View.Details;
         this.LV.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.LV_AfterLabelEdit);
         this.LV.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.LV_ItemDrag);
         this.LV.SelectedIndexChanged += new System.EventHandler(this.LV_SelectedIndexChanged);
         this.LV.SizeChanged += new System.EventHandler(this.LV_SizeChanged);
         this.LV.DragOver += new System.Windows.Forms.DragEventHandler(this.LV_DragOver);
         this.LV.DoubleClick += new System.EventHandler(this.LV_DoubleClick);
         this.LV.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.LV_KeyPress);
         // 
         // columnHeader1
         // 
         this.columnHeader1.Text = "名前";
         this.columnHeader1.Width = 231;
         // 
         // OIMStrp
         // 
         this.OIMStrp.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.OICutMenu,
            this.OICpyMenu,
            this.OIPstMenu,
            this.OICpySpltr,
            this.OIDelMenu,
            this.OIDelSpltr,
            this.OIAdFMenu,
            this.OIRNSpltr,
            this.OIRnMenu,
            this.OIRSVSpltr,
            this.OIRSVMenu});
         this.OIMStrp.Name = "OIMStrp";
         this.OIMStrp.ShowImageMargin = false;
         this.OIMStrp.Size = new System.Drawing.Size(136, 204);
         this.OIMStrp.Opening += new System.ComponentModel.CancelEventHandler(this.OIMStrp_Opening);
         // 
         // OICutMenu
         // 
         this.OICutMenu.Name = "OICutMenu";
         this.OICutMenu.Size = new System.Drawing.Size(135, 22);
         this.OICutMenu.Text = "切り取り";
         this.OICutMenu.Click += new System.EventHandler(this.OICutMenu_Click);
         // 
         // OICpyMenu
         // 
         this.OICpyMenu.Name = "OICpyMenu";
         this.OICpyMenu.Size = new System.Drawing.Size(135, 22);
         this.OICpyMenu.Text = "コピー";
         this.OICpyMenu.Click += new System.EventHandler(this.OICpyMenu_Click);
         // 
         // OIPstMenu
         // 
         this.OIPstMenu.Name = "OIPstMenu";
         this.OIPstMenu.Size = new System.Drawing.Size(135, 22);
         this.OIPstMenu.Text = "貼り付け";
         this.OIPstMenu.Click += new System.EventHandler(this.OIPstMenu_Click);
         // 
         // OICpySpltr
         // 
         this.OICpySpltr.Name = "OICpySpltr";
         this.OICpySpltr.Size = new System.Drawing.Size(132, 6);
         // 
         // OIDelMenu
         // 
         this.OIDelMenu.Name = "OIDelMenu";
         this.OIDelMenu.Size = new System.Drawing.Size(135, 22);
         this.OIDelMenu.Text = "削除";
         this.OIDelMenu.Click += new System.EventHandler(this.OIDelMenu_Click);
         // 
         // OIDelSpltr
         // 
         this.OIDelSpltr.Name = "OIDelSpltr";
         this.OIDelSpltr.Size = new System.Drawing.Size(132, 6);
         // 
         // OIAdFMenu
         // 
         this.OIAdFMenu.Name = "OIAdFMenu";
         this.OIAdFMenu.Size = new System.Drawing.Size(135, 22);
         this.OIAdFMenu.Text = "新規お気に入り";
         this.OIAdFMenu.Click += new System.EventHandler(this.OIAdFMenu_Click);
         // 
         // OIRNSpltr
         // 
         this.OIRNSpltr.Name = "OIRNSpltr";
         this.OIRNSpltr.Size = new System.Drawing.Size(132, 6);
         // 
         // OIRnMenu
         // 
         this.OIRnMenu.Name = "OIRnMenu";
         this.OIRnMenu.Size = new System.Drawing.Size(135, 22);
         this.OIRnMenu.Text = "名前変更";
         this.OIRnMenu.Click += new System.EventHandler(this.OIRnMenu_Click);
         // 
         // OIRSVSpltr
         // 
         this.OIRSVSpltr.Name = "OIRSVSpltr";
         this.OIRSVSpltr.Size = new System.Drawing.Size(132, 6);
         // 
         // OIRSVMenu
         // 
         this.OIRSVMenu.Name = "OIRSVMenu";
         this.OIRSVMenu.Size = new System.Drawing.Size(135, 22);
         this.OIRSVMenu.Text = "出力";
         this.OIRSVMenu.ToolTipText = "ショートカットファイルを作成します";
         this.OIRSVMenu.Click += new System.EventHandler(this.OIRSVMenu_Click);
         // 
         // ONMStrp
         // 
         this.ONMStrp.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ONCutMenu,
            this.ONCpyMenu,
            this.ONPstMenu,
            this.ONCpySpltr,
            this.ONDelMenu,
            this.ONDelSpltr,
            this.ONAdDMenu,
            this.ONAdFMenu,
            this.ONAddSpltr,
            this.ONRnMenu,
            this.ONRNSpltr,
            this.ONTpClsMenu,
            this.ONClsSpltr,
            this.ONSVMENU,
            this.ONRSVMenu,
            this.ONExpMenu});
         this.ONMStrp.Name = "ONMStrp";
         this.ONMStrp.ShowImageMargin = false;
         this.ONMStrp.Size = new System.Drawing.Size(136, 276);
         this.ONMStrp.Opening += new System.ComponentModel.CancelEventHandler(this.ONMStrp_Opening);
         // 
         // ONCutMenu
         // 
         this.ONCutMenu.Name = "ONCutMenu";
         this.ONCutMenu.Size = new System.Drawing.Size(135, 22);
         this.ONCutMenu.Text = "切り取り";
         this.ONCutMenu.Visible = false;
         this.ONCutMenu.Click += new System.EventHandler(this.ONCutMenu_Click);
         // 
         // ONCpyMenu
         // 
         this.ONCpyMenu.Name = "ONCpyMenu";
         this.ONCpyMenu.Size = new System.Drawing.Size(135, 22);
         this.ONCpyMenu.Text = "コピー";
         this.ONCpyMenu.Click += new System.EventHandler(this.ONCpyMenu_Click);
         // 
         // ONPstMenu
         // 
         this.ONPstMenu.Name = "ONPstMenu";
         this.ONPstMenu.Size = new System.Drawing.Size(135, 22);
         this.ONPstMenu.Text = "貼り付け";
         this.ONPstMenu.Click += new System.EventHandler(this.ONPstMenu_Click);
         // 
         // ONCpySpltr
         // 
         this.ONCpySpltr.Name = "ONCpySpltr";
         this.ONCpySpltr.Size = new System.Drawing.Size(132, 6);
         // 
         // ONDelMenu
         // 
         this.ONDelMenu.Name = "ONDelMenu";
         this.ONDelMenu.Size = new System.Drawing.Size(135, 22);
         this.ONDelMenu.Text = "削除";
         this.ONDelMenu.Visible = false;
         this.ONDelMenu.Click += new System.EventHandler(this.ONDelMenu_Click);
         // 
         // ONDelSpltr
         // 
         this.ONDelSpltr.Name = "ONDelSpltr";
         this.ONDelSpltr.Size = new System.Drawing.Size(132, 6);
         this.ONDelSpltr.Visible = false;
         // 
         // ONAdDMenu
         // 
         this.ONAdDMenu.Name = "ONAdDMenu";
         this.ONAdDMenu.Size = new System.Drawing.Size(135, 22);
         this.ONAdDMenu.Text = "新規フォルダ";
         this.ONAdDMenu.Click += new System.EventHandler(this.ONAdDMenu_Click);
         // 
         // ONAdFMenu
         // 
         this.ONAdFMenu.Name = "ONAdFMenu";
         this.ONAdFMenu.Size = new System.Drawing.Size(135, 22);
         this.ONAdFMenu.Text = "新規お気に入り";
         this.ONAdFMenu.Click += new System.EventHandler(this.ONAdFMenu_Click);
         // 
         // ONAddSpltr
         // 
         this.ONAddSpltr.Name = "ONAddSpltr";
         this.ONAddSpltr.Size = new System.Drawing.Size(132, 6);
         // 
         // ONRnMenu
         // 
         this.ONRnMenu.Name = "ONRnMenu";
         this.ONRnMenu.Size = new System.Drawing.Size(135, 22);
         this.ONRnMenu.Text = "名前変更";
         this.ONRnMenu.Visible = false;
         this.ONRnMenu.Click += new System.EventHandler(this.ONRnMenu_Click);
         // 
         // ONRNSpltr
         // 
         this.ONRNSpltr.Name = "ONRNSpltr";
         this.ONRNSpltr.Size = new System.Drawing.Size(132, 6);
         this.ONRNSpltr.Visible = false;
         // 
         // ONTpClsMenu
         // 
         this.ONTpClsMenu.Name = "ONTpClsMenu";
         this.ONTpClsMenu.Size = new System.Drawing.Size(135, 22);
         this.ONTpClsMenu.Text = "閉じる";
         this.ONTpClsMenu.Visible = false;
         this.ONTpClsMenu.Click += new System.EventHandler(this.ONTpClsMenu_Click);
         // 
         // ONClsSpltr
         // 
         this.ONClsSpltr.Name = "ONClsSpltr";
         this.ONClsSpltr.Size = new System.Drawing.Size(132, 6);
         this.ONClsSpltr.Visible = false;
         // 
         // ONSVMENU
         // 
         this.ONSVMENU.Name = "ONSVMENU";
         this.ONSVMENU.Size = new System.Drawing.Size(135, 22);
         this.ONSVMENU.Text = "保存";
         this.ONSVMENU.Visible = false;
         this.ONSVMENU.Click += new System.EventHandler(this.ONSVMENU_Click);
         // 
         // ONRSVMenu
         // 
         this.ONRSVMenu.Name = "ONRSVMenu";
         this.ONRSVMenu.Size = new System.Drawing.Size(135, 22);
         this.ONRSVMenu.Text = "出力(別名保存)";
         this.ONRSVMenu.Click += new System.EventHandler(this.ONRSVMenu_Click);
         // 
         // ONExpMenu
         // 
         this.ONExpMenu.Name = "ONExpMenu";
         this.ONExpMenu.Size = new System.Drawing.Size(135, 22);
         this.ONExpMenu.Text = "場所に行く";
         this.ONExpMenu.ToolTipText = "エクスプローラを起動します。";
         this.ONExpMenu.Visible = false;
         this.ONExpMenu.Click += new System.EventHandler(this.ONExpMenu_Click);
         // 
         // 上書き保存ToolStripMenuItem
         // 
         this.上書き保存ToolStripMenuItem.Name = "上書き保存ToolStripMenuItem";
         this.上書き保存ToolStripMenuItem.Size = new System.Drawing.Size(135, 22);
         this.上書き保存ToolStripMenuItem.Text = "上書き保存";
         // 
         // OCEditer
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
         this.Controls.Add(this.LVCntnr);
         this.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
         this.Name = "OCEditer";
         this.Size = new System.Drawing.Size(460, 337);
         this.LVCntnr.Panel1.ResumeLayout(false);
         this.LVCntnr.Panel2.ResumeLayout(false);
         this.LVCntnr.ResumeLayout(false);
         this.OIMStrp.ResumeLayout(false);
         this.ONMStrp.ResumeLayout(false);
         this.ResumeLayout(false);

       }

      #endregion

      /// <summary>
      /// Container created in InitializeComponent that owns the two context menus. Dispose releases
      /// it.
      /// </summary>
      private System.ComponentModel.IContainer components;
      private System.Windows.Forms.SplitContainer LVCntnr;
      private System.Windows.Forms.ListView LV;
      private System.Windows.Forms.ColumnHeader columnHeader1;
      private System.Windows.Forms.ContextMenuStrip OIMStrp;
      private System.Windows.Forms.ToolStripMenuItem OICutMenu;
      private System.Windows.Forms.ToolStripMenuItem OICpyMenu;
      private System.Windows.Forms.ToolStripMenuItem OIPstMenu;
      private System.Windows.Forms.ToolStripSeparator OICpySpltr;
      private System.Windows.Forms.ToolStripMenuItem OIDelMenu;
      private System.Windows.Forms.ToolStripSeparator OIDelSpltr;
      private System.Windows.Forms.ToolStripMenuItem OIAdFMenu;
      private System.Windows.Forms.ToolStripSeparator OIRNSpltr;
      private System.Windows.Forms.ToolStripMenuItem OIRnMenu;
      /// <summary>
      /// Tree context menu. It is internal and is assigned to each top node in Add and cLoad and,
      /// through SetTMS, to restored nodes.
      /// </summary>
      internal System.Windows.Forms.ContextMenuStrip ONMStrp;
      private System.Windows.Forms.ToolStripMenuItem ONCutMenu;
      private System.Windows.Forms.ToolStripMenuItem ONCpyMenu;
      private System.Windows.Forms.ToolStripMenuItem ONPstMenu;
      private System.Windows.Forms.ToolStripSeparator ONCpySpltr;
      private System.Windows.Forms.ToolStripMenuItem ONDelMenu;
      private System.Windows.Forms.ToolStripSeparator ONDelSpltr;
      private System.Windows.Forms.ToolStripMenuItem ONAdDMenu;
      private System.Windows.Forms.ToolStripMenuItem ONAdFMenu;
      private System.Windows.Forms.ToolStripSeparator ONAddSpltr;
      private System.Windows.Forms.ToolStripMenuItem ONRnMenu;
      private System.Windows.Forms.ToolStripSeparator ONRNSpltr;
      private System.Windows.Forms.ToolStripMenuItem ONTpClsMenu;
      private System.Windows.Forms.ToolStripSeparator ONClsSpltr;
      private System.Windows.Forms.ToolStripMenuItem ONSVMENU;
      private System.Windows.Forms.ToolStripMenuItem ONRSVMenu;
      private System.Windows.Forms.ToolStripMenuItem 上書き保存ToolStripMenuItem;
      private System.Windows.Forms.ToolStripSeparator OIRSVSpltr;
      private System.Windows.Forms.ToolStripMenuItem OIRSVMenu;
      private System.Windows.Forms.ToolStripMenuItem ONExpMenu;
      /// <summary>
      /// Left pane of LVCntnr. Its selected node decides what LV shows, through TV_Ref.
      /// </summary>
      private System.Windows.Forms.TreeView TV;

   }
}
