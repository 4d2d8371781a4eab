/*
 * Runs a background scan over a tree of bookmark nodes (ocNode holding ocItem) and builds a result
 * tree of every item whose check did not succeed. Each such item becomes one rItem kept in Items
 * and in a child rsNode grouping items of the same status, with groups held in ascending status
 * order. Start runs a status check and StartF also fetches icons; both attach their DoWork handler
 * to the one shared BackgroundWorker, and the handler detaches itself when the run ends. Progress
 * and completion are forwarded through PBrChnged and FCmplted. The remaining methods keep the
 * results in step with copy, move, rename, trash, restore and re-check operations made elsewhere.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Microsoft.Win32;
using System.Windows.Forms;
using mshtml;

namespace OC
{
    internal class chker : rTopNode,IDisposable
    {
        /// <summary>
        /// One worker serves both scan modes; whichever handler is attached to DoWork decides what
        /// a run does, so only one run can be active at a time.
        /// </summary>
        private BackgroundWorker bw;

        protected internal event ProgressChangedEventHandler PBrChnged;
        protected internal event RunWorkerCompletedEventHandler FCmplted;
        protected internal event EventHandler rsTrush;
        /// <summary>
        /// Passed into every rsNode this class creates; Check_Trush forwards its calls to rsTrush.
        /// </summary>
        protected internal EventHandler rsTrushHandler;
        /// <summary>
        /// Collection being scanned; assigned before RunWorkerAsync because the worker thread reads
        /// it.
        /// </summary>
        private TreeNodeCollection t;

        /// <summary>
        /// Summary text: with 5 entries in Items spread over 2 groups, " 0件…(" and " 0種類)" format
        /// to " 5件の問題を検知しました。(" and " 2種類)"; with no groups the no-problem text is returned
        /// instead.
        /// </summary>
        internal override string desc
        {
            get
            {
                if (Nodes.Count <= 0)
                {
                    return "問題は検知出来ませんでした。";
                }
                return Items.Count.ToString(" 0件の問題を検知しました。(") + Nodes.Count.ToString(" 0種類)");
            }
        }
        /// <summary>
        /// Kept as fields so the exact delegate attached in Start or StartF can be removed again in
        /// the DoWork finally block.
        /// </summary>
        private DoWorkEventHandler bwDo;
        private DoWorkEventHandler bwDoF;
        /// <summary>
        /// Set when an ocUrl check reports offline, which also cancels the scan; bw_DoWork resets
        /// it at the start of each status run.
        /// </summary>
        internal bool offline { get; set; }
        internal bool IsBusy
        {
            get
            {
                return (bw.IsBusy);
            }
        }
        internal chker(ref TreeView t)
            : base(ref t, rType.CK)
        {
            bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = true;
            bw.ProgressChanged += bw_ProgressChanged;
            bwDo = bw_DoWork;
            bwDoF = bw_DoWorkF;
            rsTrushHandler = Check_Trush;
            bw.RunWorkerCompleted += bw_RunWorkerCompleted;
        }

        public void Dispose()
        {
            if(bw!=null)bw.Dispose();
        }
        /// <summary>
        /// True when this node or any one of its direct group nodes is selected in the tree.
        /// </summary>
        internal bool Selected
        {
            get
            {
                if (IsSelected)
                {
                    return true;
                }
                foreach (rsNode rs in Nodes)
                {
                    if (rs.IsSelected)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// The worker reads t, so it is assigned before RunWorkerAsync; bwDo is attached here and
        /// removes itself when the run ends, leaving DoWork free for the next Start or StartF.
        /// </summary>
        internal void Start(System.Windows.Forms.TreeNodeCollection tn)
        {
            this.SetTV();
            this.Clear();
            this.t = tn;
            bw.DoWork += this.bwDo;
            bw.RunWorkerAsync();
        }
        /// <summary>
        /// Only requests cancellation; the walk checks CancellationPending between items, so a URL
        /// check already in progress finishes first.
        /// </summary>
        internal void Stop()
        {
            if (!bw.IsBusy) return;
            bw.CancelAsync();
        }
        /// <summary>
        /// Runs on the worker thread and walks each top-level node, stopping at the first one whose
        /// walk reports a cancel or offline; finally copies the pending cancel into e.Cancel and
        /// detaches the handler even when an exception escapes.
        /// </summary>
        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            this.offline = false;
            try
            {
                for (int i = 0; i < t.Count; i++)
                {
                    ((TopNode)t[i]).Ischked = true;
                    if (!SetStatus((ocNode)t[i])) break;
                }

            }
            finally
            {
                e.Cancel = bw.CancellationPending;
                bw.DoWork -= this.bwDo;
            }
        }

        /// <summary>
        /// Depth-first walk: first the node's own items, then its child nodes, unwinding with false
        /// as soon as cancellation is pending. An item is re-checked only when it has no status yet
        /// or its last status was offline, so earlier results are reused.
        /// </summary>
        private bool SetStatus(ocNode n)
        {
            if (bw.CancellationPending) return false;
            for (int i = 0; i < n.Items.Count; i++)
            {
                if (bw.CancellationPending)return false;
                bw.ReportProgress(0,Items.Count.ToString(" 0件　")+n.Items[i].Text);
                if(n.Items[i].Status==null || n.Items[i].Status.ocStat==oStat.offline){
                    n.Items[i].Status=new ocUrl(n.Items[i].Fav.Url);
                    // Offline is treated as the network being unavailable: the flag is set, the
                    // worker cancelled and false returned to unwind the recursion; the item keeps
                    // its offline status, so the next run checks it again.
                    if (n.Items[i].Status.ocStat == oStat.offline)
                    {
                        this.offline = true;
                        bw.CancelAsync();
                        return false;
                    }
                }
                // Tree nodes are changed on the UI thread; Invoke waits for the delegate to
                // finish, so the loop variable i captured by the lambda still refers to the
                // current item.
                TreeView.Invoke((Action)(() =>
                {
                    n.Items[i].imgset();
                    RNAdd(n.Items[i]);
                }));
            }
            if (bw.CancellationPending) return false;
            for (int i = 0; i < n.Nodes.Count; i++)
            {
                if (!SetStatus((ocNode)n.Nodes[i])) return false;
            }
            return true;
        }

        /// <summary>
        /// Runs on the UI thread through Invoke. Successful items only advance the progress count;
        /// any other item gets a new rItem in Items and in the group with the same Stat, or in a
        /// new group inserted before the first group whose Stat is greater. For groups with
        /// statuses A and C and a new status B where A &lt; B &lt; C, j stops at C's index and B
        /// goes between them.
        /// </summary>
        private void RNAdd(ocItem o)
        {
            if (o.Status.ocStat == oStat.suc)
            {
                bw.ReportProgress(1);
                return;
            }
            rItem i = new rItem(o);
            Items.Add(i);
            // Progress value 1 counts one processed item; when this node is selected the new entry
            // rides along as the state object.
            if (IsSelected)
            {
                bw.ReportProgress(1, i);
            }
            else bw.ReportProgress(1);
            foreach (rsNode rs in Nodes)
            {
                if (rs.Stat == o.Status.ocStat)
                {
                    rs.Items.Add(i);
                    if (rs.IsSelected)
                    {
                        // A selected group receives the entry with progress value 0, so it is not
                        // counted a second time.
                        bw.ReportProgress(0, i);
                    }
                    return;
                }
            }
            int j = 0;
            for (; j < Nodes.Count;j++ )
            {
                if (((rsNode)Nodes[j]).Stat > o.Status.ocStat)
                {
                    break;
                }
            }
            // The new group is created holding its first entry and is told whether a scan is still
            // running.
            Nodes.Insert(j, new rsNode(i, o.Status.ocStat,rsTrushHandler,IsBusy));
        }

        #region メイン
        /// <summary>
        /// Re-raised with this checker as sender rather than the worker.
        /// </summary>
        private void bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (PBrChnged != null) PBrChnged(this, e);
        }

        void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (FCmplted != null) FCmplted(this, e);
        }

        #endregion
        #region お気に入りのアイコン取得
        /// <summary>
        /// Same setup as Start, but runs the icon mode and hands the ImageList to the worker as its
        /// argument.
        /// </summary>
        internal void StartF(System.Windows.Forms.TreeNodeCollection tn, ImageList il)
        {
            this.SetTV();
            this.Clear();
            this.t = tn;
            bw.DoWork += this.bwDoF;

            bw.RunWorkerAsync(il);
        }
        /// <summary>
        /// Number of icon lookups finished without an exception in the current icon run, whatever
        /// GetIUrl returned.
        /// </summary>
        int fc;
        private void bw_DoWorkF(object sender, DoWorkEventArgs e)
        {
            // Returns at once unless the argument's type is exactly ImageList.
            if (typeof(ImageList) != e.Argument.GetType()) return;
            fc = 0;
            // The Icn instance lives for the whole walk and is disposed when it ends.
            using (Icn ic = new Icn((ImageList)e.Argument))
            {
                try
                {
                    for (int i = 0; i < t.Count; i++)
                    {
                        ((TopNode)t[i]).Ischked = true;
                        if (!SetStatusF((ocNode)t[i], ic)) break;
                    }
                    // A result message is set only when at least one icon was handled: fc 3 gives
                    // "faviconを3件取得しました。"; otherwise e.Result stays null.
                    if (fc > 0)
                    {
                        e.Result = "faviconを" + fc.ToString("0件") + "取得しました。";
                    }
                }
                finally
                {
                    e.Cancel = bw.CancellationPending;
                    bw.DoWork -= bwDoF;
                }
            }
        }

        /// <summary>
        /// Same walk as SetStatus, also fetching icons. An unchecked item without a stored icon URL
        /// uses the ocUrl overload that may fill iurl while checking the page; with a stored URL
        /// that one is used. Items already checked only get the icon step, with or without the
        /// stored URL.
        /// </summary>
        private bool SetStatusF(ocNode n,Icn ic)
        {
            if (bw.CancellationPending) return false;
            for (int i = 0; i < n.Items.Count; i++)
            {
                if (bw.CancellationPending) return false;
                bw.ReportProgress(0,Items.Count.ToString(" 0件　")+n.Items[i].Text);
                if (n.Items[i].Status == null || n.Items[i].Status.ocStat == oStat.offline)
                {
                    string iurl=null;
                    if (string.IsNullOrEmpty(n.Items[i].Fav.IcnUrl))
                    {
                        n.Items[i].Status = new ocUrl(n.Items[i].Fav.Url, ref iurl);
                    }
                    else
                    {
                        iurl = n.Items[i].Fav.IcnUrl;
                        n.Items[i].Status = new ocUrl(n.Items[i].Fav.Url);
                    }
                    if (n.Items[i].Status.ocStat == oStat.offline)
                    {
                        this.offline = true;
                        bw.CancelAsync();
                        return false;
                    }
                    SetIcn(n.Items[i],ic,iurl);
                }
                else
                {
                    if (string.IsNullOrEmpty(n.Items[i].Fav.IcnUrl))
                    {
                        SetIcn(n.Items[i], ic);
                    }
                    else
                    {
                        SetIcn(n.Items[i],ic,n.Items[i].Fav.IcnUrl);
                    }
                }
                TreeView.Invoke((Action)(() =>
                {
                    n.Items[i].imgset();
                    RNAdd(n.Items[i]);
                }));
            }

            if (bw.CancellationPending) return false;
            for (int i = 0; i < n.Nodes.Count; i++)
            {
                if (!SetStatusF((ocNode)n.Nodes[i],ic)) return false;
            }
            return true;
        }

        /// <summary>
        /// Acts only on successful items not yet icon-checked; IcnChk is set before the attempt, so
        /// a failed fetch is not retried. An OCException carrying Cancel stops the scan, and any
        /// other exception is swallowed so one bad icon does not end the run.
        /// </summary>
        private void SetIcn(ocItem o, Icn ic)
        {
            if (o.Status.ocStat != oStat.suc||o.Fav.IcnChk) return;
            o.Fav.IcnChk = true;
            try
            {
                if (ic.GetIUrl(o.Fav)) { o.ud=true; }
                fc++;
            }
            catch(OCException ox)
            {
                if (ox.Cancel) { bw.CancelAsync(); }
            }
            catch { }
        }
        /// <summary>
        /// Same as the other overload but passes an explicit icon URL, which can be null when the
        /// page check did not supply one.
        /// </summary>
        private void SetIcn(ocItem o, Icn ic,string iur)
        {
            if (o.Status.ocStat != oStat.suc || o.Fav.IcnChk) return;
            o.Fav.IcnChk = true;
            try
            {
                if (ic.GetIUrl(o.Fav,iur)) { o.ud = true; }
                fc++;
            }
            catch(OCException ox)
            {
                if (ox.Cancel) { bw.CancelAsync(); }
            }
            catch { }
        }

        #endregion
        
        //ゴミ箱
        private void Check_Trush(object s, EventArgs e)
        {
            // Forwards with the original sender, which is the group node that raised it.
            if (rsTrush != null) rsTrush(s,e);
        }

        #region 反映処理
        		
        /// <summary>
        /// When oa is listed, an entry for ob is added to Items and to the first group holding an
        /// entry that matches oa; if oa is not listed nothing changes.
        /// </summary>
        internal void ItemCpy(ocItem oa, ocItem ob)
        {
            //リスト上にお気に入りがない時は無視
            rItem ri = null;
            for (int i = 0; i < Items.Count; i++)
            {
                rItem r = Items[i];
                if (r.Mach(oa))
                {
                    ri = new rItem(ob);
                    Items.Add(ri);
                    break;
                }
            }
            if (ri != null)
            {
                for (int i = 0; i < Nodes.Count; i++)
                {
                    rsNode rs = (rsNode)Nodes[i];
                    for (int j = 0; j < rs.Items.Count; j++)
                    {
                        rItem r = rs.Items[j];
                        if (r.Mach(oa))
                        {
                            rs.Items.Add(ri);
                            return;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// For each listed entry found under na, the counterpart under nb is looked up by swapping
        /// the path prefix: na "A\B", nb "C\B" and entry path "A\B\x" give "C\B\x". A missing
        /// counterpart throws.
        /// </summary>
        internal void NodeCpy(ocNode na, ocNode nb)
        {
            for (int i = 0; i < Items.Count;i++ )
            {
                rItem r = Items[i];
                ocItem o=na.FindItm(r.Pas,r.Text);
                if (o != null)
                {
                    ocItem ox = nb.FindItm(r.Pas.Replace(na.FullPath, nb.FullPath), r.Text);
                    if (ox == null)
                    {
                        throw new Exception("コピー処理してるんですけど、" + nb.FullPath + "\"" + r.Text+"が無いんです。");
                    }
                    ItemCpy(o,ox);
                }
            }
        }

        /// <summary>
        /// Moves the first matching entry in Items to ob, then the first matching entry in the
        /// groups; the group search runs only when Items held a match.
        /// </summary>
        internal void ItemMV(ocItem oa, ocItem ob)
        {
            bool b = false;
            for(int i=0;i<Items.Count;i++){
                rItem r = Items[i];
                if (r.Mach(oa))
                {
                    r.MV(ob);
                    b = true;
                    break;
                }
            }
            if (b)
            {
                for (int i = 0; i < Nodes.Count; i++)
                {
                    rsNode rs = (rsNode)Nodes[i];
                    for (int j = 0; j < rs.Items.Count; j++)
                    {
                        rItem r = rs.Items[j];
                        if (r.Mach(oa))
                        {
                            r.MV(ob);
                            return;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same path mapping as NodeCpy, throwing when the moved counterpart is missing.
        /// </summary>
        internal void NodeMV(ocNode na, ocNode nb)
        {
            for (int i = 0; i < Items.Count; i++)
            {
                rItem r = Items[i];
                ocItem o = na.FindItm(r.Pas, r.Text);
                if (o != null)
                {
                    ocItem ox = nb.FindItm(r.Pas.Replace(na.FullPath, nb.FullPath), r.Text);
                    if (ox == null)
                    {
                        throw new Exception("移動処理してるんですけど、" + nb.FullPath + "\"" + r.Text+"が無いんです。");
                    }
                    ItemMV(o, ox);
                }
            }
        }

        /// <summary>
        /// Removes entries whose path lies in top node n; adding a trailing backslash to both sides
        /// keeps "Fav" from matching "Favorites\x". Loops run backwards so removals do not skip
        /// elements, groups left empty are dropped, and RmvTV is called in every case.
        /// </summary>
        internal void Clear(TopNode n)
        {
            bool b = false;
            for (int i = Items.Count - 1; i >= 0;i-- )
            {
                rItem r = Items[i];
                if ((r.Pas + "\\").StartsWith(n.Text + "\\"))
                {
                    Items.Remove(r);
                    b = true;
                }
            }
            if (b)
            {
                for (int i = Nodes.Count - 1; i >= 0;i-- )
                {
                    rsNode rs = (rsNode)Nodes[i];
                    for (int j = rs.Items.Count - 1; j >= 0; j--)
                    {
                        rItem r = rs.Items[j];
                        if ((r.Pas + "\\").StartsWith(n.Text + "\\"))
                        {
                            rs.Items.Remove(r);
                        }
                    }
                    if(rs.Empty)Nodes.Remove(rs);
                }
            }
            RmvTV();
        }
        /// <summary>
        /// Refreshes the entry for an item that was just re-checked. The old ImageKey is kept to
        /// find the entry's group; itmUD drops the entry when the item now succeeds, or retags it
        /// so it can join the group with the new key. With no such group a new one is inserted in
        /// Stat order, and groups left empty are removed last.
        /// </summary>
        internal void ItemUD(ocItem o)
        {
            bool fd = false;
            string imK="";
            rItem ri=null;
            foreach(rItem rw in Items)
            {
                if (rw.UMach(o))
                {
                    imK = rw.ImageKey;
                    if (itmUD(o, rw,out ri))
                    {
                        Items.Remove(rw);
                    }
                    fd = true;
                    break;
                }
            }

            if (!fd)
            {
                return;
            }

            bool b = false;

            foreach (rsNode rs in Nodes)
            {
                if (rs.ImageKey == imK)
                {
                    foreach (rItem rw in rs.Items)
                    {
                        if (rw.Mach(o))
                        {
                            rs.Items.Remove(rw);
                            rw.Remove();
                            break;
                        }
                    }
                }
                else if (rs.ImageKey == o.ImageKey && ri!=null)
                {
                    rs.Items.Add(ri);
                    b = true;
                }
            }
            if (!b && ri!=null)
            {
                int i = 0;
                for (; i < Nodes.Count; i++)
                {
                    if (((rsNode)Nodes[i]).Stat > o.Status.ocStat)
                    {
                        break;
                    }
                }
                Nodes.Insert(i, new rsNode(ri,o.Status.ocStat,rsTrushHandler,IsBusy)); 
            }
            //空っぽノード削除
            for( int i=Nodes.Count-1;i>=0;i--)
            {
                if(((rsNode)Nodes[i]).Empty)
                {
                    Nodes.RemoveAt(i);
                }
            }
        }
        /// <summary>
        /// Returns true when the entry must leave Items (the item now succeeds); otherwise the
        /// retagged entry is handed back through n for regrouping.
        /// </summary>
        private static bool itmUD(ocItem o, rItem r,out rItem n)
        {
            if (o.Status.ocStat == oStat.suc)
            {
                r.Remove();
                n=null;
                return true;
            }
            else
            {
                r.ImageKey = o.ImageKey;
                n=r;
                return false;
            }
        }
        		
        /// <summary>
        /// Does nothing when not attached to a tree or when o is not listed. Only groups whose Stat
        /// equals o's current status are searched; each removal inside a foreach is followed by
        /// break, so no enumeration continues over a changed collection.
        /// </summary>
        internal void Trush(ocItem o)
        {
            if(TreeView==null)return;
            bool db = false;
            foreach (rItem rw in Items)
            {
                if (rw.Mach(o))
                {
                    Items.Remove(rw);
                    db = true;
                    break;
                }
            }

            if (!db) { return; }
            foreach (rsNode rs in Nodes)
            {
                if (o.Status.ocStat == rs.Stat)
                {
                    foreach (rItem rw in rs.Items)
                    {
                        if (rw.Mach(o))
                        {
                            rs.Items.Remove(rw);
                            break;
                        }
                    }
                }
            }
            //空っぽノード削除
            for (int i = Nodes.Count - 1; i >= 0; i--)
            {
                if (((rsNode)Nodes[i]).Empty)
                {
                    Nodes.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Removes every entry whose full path lies under the node; ToArray snapshots are used
        /// because several entries can be removed from the same collection.
        /// </summary>
        internal void Trush(ocNode o)
        {
            if (TreeView == null) return;
            bool db = false;
            foreach (rItem rw in Items.ToArray())
            {
                if (rw.FPas.StartsWith(o.FullPath + "\\"))
                {
                    Items.Remove(rw);
                    db = true;
                }
            }

            if (!db) { return; }
            foreach (rsNode rs in Nodes)
            {
                foreach (rItem rw in rs.Items.ToArray())
                {
                    if (rw.FPas.StartsWith(o.FullPath + "\\"))
                    {
                        rs.Items.Remove(rw);
                    }
                }
            }
            //空っぽノード削除
            for (int i = Nodes.Count - 1; i >= 0; i--)
            {
                if (((rsNode)Nodes[i]).Empty)
                {
                    Nodes.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// An event can carry both an item and a node; each present one is restored.
        /// </summary>
        internal void TrBack(OCEvntArgs e)
        {
            if (e.ocItem != null)
            {
                TrBack(e.ocItem); 
            }
            if (e.ocNode != null)
            {
                TrBack(e.ocNode); 
            }
        }
        /// <summary>
        /// Puts a restored item back in the results like RNAdd but without progress reports; items
        /// never checked or that succeeded are skipped.
        /// </summary>
        internal void TrBack(ocItem o)
        {
            if (TreeView == null) return;
            if(o.Status==null || o.Status.ocStat==oStat.suc)
            {
                return;
            }
            rItem i = new rItem(o);
            Items.Add(i);
            foreach (rsNode rs in Nodes)
            {
                if (rs.Stat == o.Status.ocStat)
                {
                    rs.Items.Add(i);
                    return;
                }
            }
            int j = 0;
            for (; j < Nodes.Count; j++)
            {
                if (((rsNode)Nodes[j]).Stat > o.Status.ocStat)
                {
                    break;
                }
            }
            Nodes.Insert(j, new rsNode(i, o.Status.ocStat, rsTrushHandler, IsBusy));
        }

        /// <summary>
        /// Restores the node's items, then recurses into its child nodes.
        /// </summary>
        internal void TrBack(ocNode n)
        {
            if (TreeView == null) return;
            foreach (ocItem o in n.Items)
            {
                TrBack(o);
            }
            foreach (ocNode nx in n.Nodes)
            {
                TrBack(nx);
            }
        }
        		
        /// <summary>
        /// Restores everything held in the trash s, then empties both of its lists.
        /// </summary>
        internal void TrBack(Trush s)
        {
            if (TreeView == null) return;
            foreach (ocItem o in s.Items)
            {
                TrBack(o);
            }
            foreach (ocNode n in s.Nodes)
            {
                TrBack(n);
            }
            s.Items.Clear();
            s.Nodes.Clear();
        }
        /// <summary>
        /// New path is nn at top level, else nn combined with the parent path. Entries at or under
        /// the old path keep their remainder: renaming top-level "B" to "C" turns "B\D" into "C\D".
        /// Returns whether any entry changed.
        /// </summary>
        internal bool RN(ocNode o,string nn)
        {
            string nv = string.IsNullOrEmpty(o.ParFullPath) ? nn : IO.Cmbine(o.ParFullPath, nn);
            bool fd = false;
            foreach (rItem rw in Items)
            {
                if (rw.Pas == o.FullPath || rw.Pas.StartsWith(o.FullPath + "\\"))
                {
                    rw.Pas = nv + rw.Pas.Substring(o.FullPath.Length);
                    fd = true;
                }
            }
            return fd;
        }
        /// <summary>
        /// Renames every entry whose text and parent path match the item.
        /// </summary>
        internal void RN(ocItem o, string nn)
        {
            foreach (rItem rw in Items)
            {
                if (rw.Text == o.Text && rw.Pas == o.ParFullPath)
                {
                    rw.Text = nn;
                }
            }
        }
        #endregion
    }
}
