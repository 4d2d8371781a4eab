/*
 * Runs the main window of the program, which connects the editor control oEdt, the result control
 * oRs, the browser pane obwsr, a target dialog (TarDialog) and a save dialog (SVDialog) around one
 * configuration object, cnf. Start-up loads the configuration, pushes it into the controls, builds
 * the dialogs and then opens any paths passed on the command line. Events raised by the editor are
 * relayed to the result control and the browser pane, and events from those two are relayed back.
 * The save and close drop-down menus get one item per opened top node and are kept in step with
 * the editor by matching item text to node text. Closing during a running check is deferred: the
 * check is stopped, the close is cancelled, and the completion handler closes the form again.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Diagnostics;

using OC;
using OC.Control;
using OC.Properties;
using System.IO;
using System.Net.NetworkInformation;
using System.Drawing;
#pragma warning disable 219
namespace OC
{
    /// <summary>
    /// メインフォームです
    /// </summary>
    internal class MainFrm : Form 
    {
        /// <summary>
        /// Shared configuration; both dialogs receive it by ref in tarmake, and save() writes the
        /// current window and control state back into it before IOControler.save_cnf.
        /// </summary>
        private cnf cnf;                       //設定
        /// <summary>
        /// Holds what IOControler.load_cnf returned; ErrSave writes the settings only when this is
        /// true.
        /// </summary>
        private bool lcmp = false;
        /// <summary>
        /// Filled once by IOControler.load_ex during make().
        /// </summary>
        private exlst exs;                     //例外セット
        /// <summary>
        /// Target dialog; created in tarmake, so it is null until make() has run and ArgJob must
        /// not be called before that.
        /// </summary>
        private TarDialog Tdg;
        private SVDialog Sdg;
        /// <summary>
        /// Save and output handlers are created once and reused for every menu item, so SVMenuClr
        /// can detach the very same delegate instance with -=.
        /// </summary>
        private EventHandler svhndlr = null;
        private EventHandler rsvhndlr = null;
        /// <summary>
        /// Same reuse scheme as the save handlers, for the close menu items.
        /// </summary>
        private EventHandler clshndlr = null;
        /// <summary>
        /// Set by MainFrm_FormClosing when a check is still running; oRs_FCmplte sees it and calls
        /// Close() again instead of restoring the UI.
        /// </summary>
        private bool closing = false;
        private System.ComponentModel.IContainer components;

        #region メイン


        /// <summary>
        /// The splash stays visible for the whole start-up and is disposed when the using block
        /// ends. InitializeComponent must come first because make() uses the designer controls, and
        /// ArgJob must come after make() because it relies on Tdg.
        /// </summary>
        public MainFrm(string[] arg)
        {
            using (splsh s = new splsh(true))
            {
                s.Show();
                this.InitializeComponent();
                this.make();
                this.ArgJob(arg);
            }
        }
        /// <summary>
        /// 作成時の処理
        /// </summary>
        private void make()
        {
            Icon = Resources.icn;
            // The editor gets the image lists first; the result control is then handed the
            // editor's Nodes collection, so both work on the same top nodes.
            oEdt.Set(ref nLst, ref iLst);
            oRs.Set(oEdt.Nodes, ref nLst, ref iLst);

            // The exception set and configuration are loaded before load(), which needs cnf to
            // fill the controls.
            IOControler.load_ex(out exs);
            lcmp = IOControler.load_cnf(out cnf);
            load();
            tarmake();

        }
        /// <summary>
        /// 表示に使われるコントローラーにデータを流し込みます。
        /// </summary>
        private void load()
        {
            // The editor is filled before the result control because oRs.cLoad takes oEdt.Nodes.
            oEdt.cLoad(cnf);
            oRs.cLoad(cnf, oEdt.Nodes);
            vload();

        }
        private void vload()
        {
            this.Bounds = cnf.Bounds;
            obwsr.ieBounds = cnf.ieBounds;

            WindowState = cnf.win;
            // The result panel is shown only when the result control has content and the
            // configuration asked for it.
            RShow = !oRs.Empty && cnf.RShow;
            // The RMax setter moves the splitter to 70% or 30% of the container height, but the
            // next statement overwrites that with the stored Rdis, so here it mainly sets the
            // button image and text.
            RMax = cnf.RMax;
            FVCntnr.SplitterDistance = cnf.Rdis;

            // A stored distance of 25 or less is ignored and the designer value (390) is kept.
            if (cnf.Edis > 25) { 
                bctnr.SplitterDistance = cnf.Edis; 
            }
            if (oEdt.Empty)
            {
                this.RstLbl.Text = "お気に入りを開いてください。";
            }
            this.stLbl.Text = "";
            obwsr.Reset();

        }

        /// <summary>
        /// 対象探しの機能を初期化します。
        /// </summary>
        private void tarmake()
        {
            Sdg = new SVDialog(ref cnf);
            Tdg = new TarDialog(ref cnf);
            // Files handed to Tdg.Request report back through this event into TarCmp.
            Tdg.loadCmplted += new EventHandler<TarEvntArg>(this.TarCmp);
            TarAddMenu.Image = nLst.Images["dir"];
            this.TrMMake();
        }
        /// <summary>
        /// 引数などを当てはめます。
        /// </summary>
        /// <param name="arg"></param>
        internal void ArgJob(string[] arg)
        {
            // A null array is ignored; an empty array simply runs no loop.
            if (arg == null) { return; }
            foreach (string s in arg)
            {
                // ochk shows a message and skips any path whose name matches an already opened top
                // node.
                if (ochk(s))
                {
                    // A directory is opened at once as an IE node; files are passed to Tdg.Request
                    // instead.
                    if (System.IO.Directory.Exists(s))
                    {
                        oEdt.Add(new TopNode(bType.IE, s,nLst));
                        continue;
                    }
                    //拡張子を確認して判断
                    switch (Path.GetExtension(s))
                    {
                        case ".htm":
                            this.Tdg.Request( s, bType.IE_htm);
                            break;

                        case ".html":
                            this.Tdg.Request(s, bType.MF);
                            break;

                        case ".json":
                            this.Tdg.Request(s, bType.MF_json);
                            break;

                        case "":
                            this.Tdg.Request(s, bType.CH);
                            break;
                        case ".adr":
                            this.Tdg.Request(s, bType.OP);
                            break;
                        case ".url":
                            // The message asks for the containing folder rather than a single .url
                            // file.
                            msgbx.wshow(".url ファイルを直接読み込むことはできません。\r\nフォルダを指定してください。", ".url は直接読み込めません。");
                            break;
                        default:
                            msgbx.wshow(s + " は読み込むことができませんでした。", "おきにクリーンの知らないファイルです");
                            break;



                    }
                }

            }


        }

        /// <summary>
        /// Writes the settings only when the configuration was loaded successfully at start-up
        /// (lcmp).
        /// </summary>
        internal void ErrSave()
        {
            if(lcmp) save();

        }
    #endregion
    #region 操作HANDLER
        #region 対象
        /// <summary>
        /// After OK the chosen path is recorded in cnf and the recent-target menus are rebuilt.
        /// Only IE and BR targets are added as nodes in this method.
        /// </summary>
        private void tarBtn_Click(object s, EventArgs e)
        {
            if (Tdg.ShowDialog() == DialogResult.OK)
            {
                this.Cursor = Cursors.WaitCursor;
                cnf.setPas(Tdg.bmType, Tdg.Pas);
                this.TrMMake();

                // The IE branch runs the duplicate check first; the BR branch adds the node
                // without it.
                if (Tdg.bmType == bType.IE && ochk(Tdg.Pas))
                { oEdt.Add(new TopNode(bType.IE, Tdg.Pas,nLst)); }
                else if (Tdg.bmType == bType.BR) { oEdt.Add(new TopNode(bType.BR, Tdg.Pas,nLst)); }

                this.Cursor = Cursors.Default;

            }
        }

        /// <summary>
        /// 検索対象の最近アクセスしたフォルダを更新します。
        /// </summary>
        private void TrMMake()
        {
            // The IE entry uses an icon taken from its folder and is visible only while that
            // folder exists; every other entry uses a fixed image key and is visible only while
            // its stored file exists.
            tsmake(ref TarIEMenu, Icn.FSGetIcon(cnf.ieps, nLst), Directory.Exists(cnf.ieps));
            tsmake(ref TarIEHMenu, "IE", File.Exists(cnf.ihps));
            tsmake(ref TarMFMenu, "MF", File.Exists(cnf.mfps));
            tsmake(ref TarMFJMenu, "MF", File.Exists(cnf.mjps));
            tsmake(ref TarCHMenu, "CH", File.Exists(cnf.chps));
            tsmake(ref TarOPMenu, "OP", File.Exists(cnf.opps));
        }
        /// <summary>
        /// The image comes from nLst by key; an unknown key yields no image.
        /// </summary>
        private void tsmake(ref ToolStripMenuItem t, string ky, bool v)
        {
            t.Image = nLst.Images[ky];
            t.Visible = v;
        }
        /// <summary>
        /// 検索対象の最近アクセスしたフォルダを読み込みます。
        /// </summary>
        private void TarIEMenu_Click(object s, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;

            // Nothing is added when the stored folder is already open; the cursor is restored
            // either way.
            if (ochk(cnf.ieps))
            {
                oEdt.Add(new TopNode(bType.IE, cnf.ieps,nLst));
                Tdg.setType(bType.IE);
            }
            this.Cursor = Cursors.Default;

        }
        /// <summary>
        /// 検索対象の最近アクセスしたファイルを順に読み込みます。
        /// </summary>
        private void TarIEHMenu_Click(object s, EventArgs e)
        {if (!Tdg.Request(cnf.ihps, bType.IE_htm)) { this.tarBtn_Click(s, e); }
        }
        /// <summary>
        /// 検索対象の最近アクセスしたファイル（htmlタイプ）を順に読み込みます。
        /// </summary>
        private void TarMFMenu_Click(object s, EventArgs e)
        {if (!Tdg.Request(cnf.mfps, bType.MF)) { tarBtn_Click(s, e); }
        }
        /// <summary>
        /// 検索対象の最近アクセスしたファイル（JSONを読み込み）を順に読み込みます。
        /// </summary>
        private void TarMFJMenu_Click(object s, EventArgs e)
        {if (!Tdg.Request(cnf.mjps, bType.MF_json)) { this.tarBtn_Click(s, e); }
        }
        /// <summary>
        /// 検索対象の最近アクセスしたファイル（JSONを読み込み）を順に読み込みます。
        /// </summary>
        private void TarCHMenu_Click(object s, EventArgs e)
        {if (!Tdg.Request(cnf.chps, bType.CH)) { this.tarBtn_Click(s, e); }
        }
        /// <summary>
        /// 検索対象の最近アクセスしたファイル（adrファイル）を順に読み込みます。
        /// </summary>
        private void TarOPMenu_Click(object s, EventArgs e)
        {if (!Tdg.Request(cnf.opps, bType.OP)) { this.tarBtn_Click(s, e); }
        }
        /// <summary>
        /// 空のブックマークセットを作成します。
        /// </summary>
        private void TarAddMenu_Click(object s, EventArgs e) {
            // Creates an empty BR set under a fixed placeholder name and makes BR the dialog's
            // remembered type.
            oEdt.Add(new TopNode(bType.BR, "新規のお気に入りセット", nLst));
            Tdg.setType(bType.BR);


        }

        /// <summary>
        /// When Tag is exactly an OCException (GetType equality, so derived types do not match) its
        /// message is shown and no node is added. Otherwise the loaded data in Tag is attached to a
        /// new top node for the dialog's path, and that path and type are stored in cnf.
        /// </summary>
        private void TarCmp(object s, TarEvntArg e)
        {
            if (e.Tag != null && e.Tag.GetType() == typeof(OCException))
            {
                OCException ex = (OCException)e.Tag;
                msgbx.wshow(ex.Message, ex.Tar);
                return;
            }
            string p = ((TarDialog)s).Pas;
            // Skips a path that is already open.
            if (!ochk(p)) { return; }
            TopNode t = new TopNode(e.bmType, p, nLst);
            t.Tag = e.Tag;
            oEdt.Add(t);
            cnf.setPas(e.bmType, p);
            Tdg.setType(e.bmType);

        }
        #endregion
        #region 編集
        /// <summary>
        /// Compares the path to the Name of each open top node with exact, case-sensitive string
        /// equality and stops at the first match.
        /// </summary>
        private bool ochk(string ps)
        {
            foreach (TopNode n in oEdt.Nodes)
            {
                if (n.Name == ps)
                {
                    msgbx.ishow(ps + " はすでに開かれています。", "開いてます");
                    return false;
                }

            }
            return true;
        }
        /// <summary>
        /// The sender carries the dropped paths as a string array; any other sender type is
        /// ignored.
        /// </summary>
        private void oEdt_DDFiles(object s, EventArgs e)
        {
            if (s.GetType() != typeof(string[])) { return; }
            this.ArgJob((string[])s);
        }
        #endregion
        #region チェック
        /// <summary>
        /// One button both starts and stops a check, using its own text as the state flag. The
        /// guards run in order: a stop request, a check already running, the favicon confirmation
        /// (only when started from RFMenu), and network availability.
        /// </summary>
        private void GoBtn_Click(object s, EventArgs e)
        {
            // The button is disabled until fbw_chng(false) re-enables it when the check completes.
            if (GoBtn.Text == "確認の中止") {
                GoBtn.Enabled = false;
                oRs.Stop(); return; }
            if (oRs.chking) { return; }
            if (s.Equals(RFMenu))
            {
                if (!msgbx.ynshow(
                    "実行するとチェックを行った後、サイトのfaviconを取得します。\r\n" +
                    "(取得できなサイトもあります。)\r\n" +
                    "取得したfaviconは「Mozzila FireFox」の「bookmarks.html」のみ反映させることができます。\r\n" +
                    "他のお気に入りの場合は保存されません。(出力はできます)\r\n" +
                    "このモードで開始しますか？", "favicon取得開始確認")) { return; }
            }
            if (!NetworkInterface.GetIsNetworkAvailable())
            {
                msgbx.wshow("ネットワークが利用出来ないようです。チェックを開始出来ません。", "ネットワークに接続されていません。");
                return;
            }

            GoBtn.Text = "確認の中止";
            GoBtn.Image = Resources.top2_;

            GoBtn.ToolTipText = "作業を中断します。";

            stLbl.Text = "確認作業中です。";
            // Clearing the start stamp makes EndTime return nothing until TpbrSet stamps the new
            // start.
            tpBr.Tag = null;
            fbw_chng(true);
            // True only when the sender is RFMenu, which adds the favicon step.
            oRs.CStart(s.Equals(RFMenu));

            // The progress maximum is the editor's Count; progress events then step it one at a
            // time.
            this.TpbrSet(oEdt.Count);

        }

        /// <summary>
        /// Locks or unlocks the controls that must not be used during a check. GoBtn stays enabled
        /// so the check can be stopped, and when the check ends its text, image and tooltip are
        /// restored.
        /// </summary>
        private void fbw_chng(bool doing)
        {
            oEdt.finding = doing;
            tpBr.Visible = doing;
            tarBtn.Enabled = !doing;
            WGoBtn.Enabled = !doing;
            SVBtn.Enabled = !doing;
            ClsBtn.Enabled = !doing;
            OPBtn.Enabled = !doing;
            RFMenu.Visible = !doing;

            FdTbx.Enabled = !doing;
            FdBtn.Enabled = !doing;

            if (!doing)
            {
                GoBtn.Enabled = true;
                GoBtn.Text = "2.状態確認";
                GoBtn.Image = Resources.top2;

                GoBtn.ToolTipText = "お気に入りの状況確認を開始します";
                FdTbx.Enabled = true;
                FdBtn.Enabled = true;
            }

        }
        #endregion
        #region 重複

        /// <summary>
        /// Each duplicate view differs only in the oStat mode passed to WStart.
        /// </summary>
        private void WGoBtn_Click(object s, EventArgs e)
        {
            oRs.WStart(oStat.wm_url);
        }
        private void WAllMenu_Click(object sender, EventArgs e)
        {
            oRs.WStart(oStat.wm_all);
        }

        private void WDNSMenu_Click(object sender, EventArgs e)
        {
            oRs.WStart(oStat.wm_dns);
        }

        private void WNMMenu_Click(object sender, EventArgs e)
        {
            oRs.WStart(oStat.wm_nm);
        }

        #endregion
        #region 保存

        /// <summary>
        /// 保存の出力メニューを作ります。
        /// </summary>
        /// <param name="tn">作るノード</param>
        private void SVMenuSet(TopNode tn)
        {
            if(svhndlr==null)svhndlr = new EventHandler(this.SVMenu_Click);
            if (rsvhndlr == null) rsvhndlr = new EventHandler(this.RSVMenu_Click);
            // Each top node gets two items: a save item carrying the node text and an output item
            // carrying "出力:" plus the node text. Inserting them before RSVSprtr and before
            // ASVSprtr keeps all save items above the first separator and all output items between
            // the two separators.
            ToolStripMenuItem t = new ToolStripMenuItem(tn.Text, nLst.Images[tn.ImageKey]);
            t.ToolTipText = tn.Text;
            t.ImageScaling = ToolStripItemImageScaling.None;
            if (tn.BookMark == bType.IE || tn.BookMark == bType.IE_htm || tn.BookMark == bType.MF)
            { t.ToolTipText += "を上書き保存します。"; }
            // Both items start disabled; SVBtn_DropDownOpening enables them each time the menu
            // opens.
            t.Enabled = false;
            t.Click += this.svhndlr;
            ToolStripMenuItem r = new ToolStripMenuItem("出力:" + tn.Text, Resources.asv);
            r.Enabled = false;
            r.Click += this.rsvhndlr;
            r.ImageScaling = ToolStripItemImageScaling.None;
            SVBtn.DropDownItems.Insert(SVBtn.DropDownItems.IndexOf(RSVSprtr), t);
            SVBtn.DropDownItems.Insert(SVBtn.DropDownItems.IndexOf(ASVSprtr), r);


        }
        /// <summary>
        /// 保存の出力メニューを削除します。
        /// </summary>
        /// <param name="tn">削除するノード</param>
        private void SVMenuClr(TopNode tn)
        {
            // Walks backwards so RemoveAt does not shift unvisited items. Items are matched by
            // text, so items of any other node with the same text are removed too.
            for (int idx = SVBtn.DropDownItems.Count - 1; idx > -1; idx--)
            {
                ToolStripItem t = SVBtn.DropDownItems[idx];
                if (t.Text.Equals("出力:" + tn.Text))
                {
                    t.Click -= this.rsvhndlr;
                    SVBtn.DropDownItems.RemoveAt(idx);

                }
                else if (t.Text.Equals(tn.Text))
                {
                    t.Click -= this.svhndlr;
                    SVBtn.DropDownItems.RemoveAt(idx);
                }
            }

        }
        /// <summary>
        /// 名称変更
        /// </summary>
        /// <param name="tn">名称を変更</param>
        /// <param name="nm">新しい名前</param>
        private void SVMenuRN(TopNode tn, string nm)
        {
            // Items are found through tn.Text, so this must run before the node itself takes the
            // new name, as oEdt_NodeSave does before calling t.Rn.
            for (int idx = 0; idx < SVBtn.DropDownItems.Count; idx++)
            {
                ToolStripItem t = SVBtn.DropDownItems[idx];
                if (t.Text.Equals(tn.Text))
                {
                    t.Text = nm;
                    t.Image = nLst.Images[tn.ImageKey];
                }
                else if (t.Text.Equals("出力:" + tn.Text))
                {
                    t.Text = "出力:" + nm;


                }
            }

        }

        /// <summary>
        /// メニューを開きます。ひとつの場合は出力しないようにします。
        /// </summary>
        private void SVBtn_DropDownOpening(object s, EventArgs e)
        {
            // Items above RSVSprtr are save items and are enabled through SVActve. Below it,
            // output items run until the first item without the "出力:" prefix, where the loop
            // stops. The save-all entries appear only when more than one set is open.
            Application.DoEvents();
            int sdx = SVBtn.DropDownItems.IndexOf(RSVSprtr);
            for (int idx = 0; idx < SVBtn.DropDownItems.Count; idx++)
            {
                ToolStripItem t = SVBtn.DropDownItems[idx];
                if (idx < sdx) { t.Enabled = oEdt.SVActve(t.Text); }
                else if (idx == sdx) { }
                else
                {
                    if (!t.Text.StartsWith("出力:")) { break; }
                    t.Enabled = oEdt.RSVActve(t.Text.Replace("出力:", ""));
                }
            }

            ASVSprtr.Visible = (oEdt.Nodes.Count > 1);
            ASVMenu.Visible = (oEdt.Nodes.Count > 1);

            SVBtn.DropDown.Show();
        }
        /// <summary>
        /// すへてを保存します。
        /// </summary>
        private void ASVMenu_Click(object s, EventArgs e)
        {
            // Save-all starts with an empty name and IE as the proposed format; nothing is saved
            // unless the dialog returns OK.
            if (Sdg.ShowDialog("" , bType.IE, "すべてのお気に入りを保存します。") != DialogResult.OK) return;
            this.oEdt.Save(Sdg.Pas, Sdg.BookMark);

        }
        /// <summary>
        /// 指定したものを保存します。
        /// </summary>
        private void SVMenu_Click(object s, EventArgs e)
        {
            // The item text is the node name, which the editor uses to find the set.
            this.oEdt.SVStart(((ToolStripMenuItem)s).Text);
        }

        /// <summary>
        /// 指定したものを保存します。
        /// </summary>
        private void RSVMenu_Click(object s, EventArgs e)
        {
            // The prefix is removed so that only the node name is passed on.
            this.oEdt.RSVStart(((ToolStripMenuItem)s).Text.Replace("出力:",""));
        }

        /// <summary>
        /// Stores the settings and view state immediately, without closing the window.
        /// </summary>
        private void WSVMenu_Click(object s, EventArgs e)
        {
            save();
            msgbx.ishow("作業情報を一時保存しました。", "作業状態保存");
        }

        #endregion
        #region 閉じる
        /// <summary>
        /// 閉じるメニューを作ります。
        /// </summary>
        /// <param name="tn">作るノード</param>
        private void ClsMenuSet(TopNode tn)
        {
            // Adds one close item per opened top node, attached to the shared close handler.
            if (clshndlr == null) clshndlr = new EventHandler(this.ClsMenu_Click);
            ToolStripMenuItem c = new ToolStripMenuItem(tn.Text, nLst.Images[tn.ImageKey]);
            c.ToolTipText = tn.Text + "を閉じます。";
            c.ImageScaling = ToolStripItemImageScaling.None;
            c.Click += this.clshndlr;
            ClsBtn.DropDownItems.Add(c);
        }
        /// <summary>
        /// 閉じるメニューを削除します。
        /// </summary>
        /// <param name="tn">削除するノード</param>
        private void ClsMenuClr(TopNode tn)
        {
            // Walks backwards for the same reason as SVMenuClr.
            for (int idx = ClsBtn.DropDownItems.Count - 1; idx > -1; idx--)
            {
                ToolStripItem t = ClsBtn.DropDownItems[idx];
                if (t.Text.Equals(tn.Text))
                {
                    t.Click -= this.clshndlr;
                    ClsBtn.DropDownItems.RemoveAt(idx);
                }
            }
        }
        /// <summary>
        /// 名称変更
        /// </summary>
        /// <param name="tn">名称を変更</param>
        /// <param name="nm">新しい名前</param>
        private void ClsMenuRN(TopNode tn, string nm)
        {
            for (int idx = 0; idx < ClsBtn.DropDownItems.Count; idx++)
            {
                ToolStripItem t = ClsBtn.DropDownItems[idx];
                if (t.Text.Equals(tn.Text))
                {
                    // Only the close item text and image are updated; the tooltip keeps the old
                    // name.
                    t.Text = nm;
                    t.Image = nLst.Images[tn.ImageKey];
                }
            }
        }


        private void ClsMenu_Click(object s, EventArgs e)
        {
            oEdt.Close(((ToolStripMenuItem)s).Text);

        }

        private void FinMenu_Click(object s, EventArgs e)
        {
            this.Close();

        }
        #endregion
        #region 検索
        private void FdBtn_Click(object sender, EventArgs e)
        {
            this.FDStart();
        }
        private void FdTbx_KeyUp(object sender, KeyEventArgs e)
        {
            // KeyData includes modifiers, so Shift+Enter or Ctrl+Enter does not start a search.
            if (e.KeyData == Keys.Enter)
            {
                this.FDStart();
            }
        }
        /// <summary>
        /// An empty box is ignored. The box is cleared after the text has been handed to oRs.Find.
        /// </summary>
        private void FDStart() {
             if (string.IsNullOrEmpty(FdTbx.Text)) { return; }
            oRs.Find(FdTbx.Text);
            FdTbx.Text = "";

        }        



        #endregion
        #region その他
        private void InfoMenu_Click(object s, EventArgs e)
        {
            // The same splash type as at start-up, shown here as a modal dialog.
            using (splsh spl = new splsh())
            { spl.ShowDialog(); }
        }

        private void HlpMenu_Click(object sender, EventArgs e)
        {
            Process.Start("http://help.example/oc/");
        }
        private void viniMenu_Click(object sender, EventArgs e)
        {
            // Resets only the view values in cnf, then applies them again through vload.
            cnf.Vini(); 
            vload();

        }
        private void iniMenu_Click(object sender, EventArgs e)
        {
            // The warning about open sets is added only when the editor is not empty.
            string st = "設定や画面状態を初期の状態に戻します。\r\n"
                        + (oEdt.Empty ? "" : "\r\n＊注：現在編集中のお気に入りも解除されます。\r\n")
                        + "\r\n"
                        + "初期化処理を開始しますか？";
            if (!msgbx.okshow(st,"初期化確認")) { return; }
            // Order matters: the browser pane is closed, the configuration and both dialogs are
            // reset, and the menu items of every open node are removed before load() refills the
            // controls from the reset configuration.
            obwsr.ieClose();
            cnf.init();
            Tdg.init();
            Sdg.init();
            foreach (TopNode t in oEdt.Nodes) { this.SVMenuClr(t); this.ClsMenuClr(t); }
            this.load();
            this.TrMMake();

            // The editor-dependent buttons are locked as if nothing were open.
            GoBtn.Enabled = false;
            WGoBtn.Enabled = false;
            SVBtn.Enabled = false;
            ClsBtn.Enabled = false;

            FdTbx.Enabled = false;
            FdBtn.Enabled = false;

            msgbx.ishow("すべて初期状態にしました。", "初期化完了");



        }

        private void OPBtn_ButtonClick(object sender, EventArgs e)
        {
            OPBtn.ShowDropDown();

        }
        #endregion

        #endregion
        #region ファイル読込


        #endregion
        #region フォームイベント

        /// <summary>
        /// obwsr.Close runs on every close attempt. When a check is running the close is cancelled
        /// and the check is stopped, and oRs_FCmplte calls Close again because closing is set; the
        /// second pass reaches save().
        /// </summary>
        private void MainFrm_FormClosing(object s, FormClosingEventArgs e)
        {
            stLbl.Text = "終了処理中です。少しだけお待ちください。";
            obwsr.Close();
            if (oRs.chking)
            {
                closing = true;
                oRs.Stop();
                e.Cancel = true;
                return;
            }
            save();
        }


        /// <summary>
        /// Collects the window and control state into cnf, then writes it through
        /// IOControler.save_cnf.
        /// </summary>
        private void save()
        {

            cnf.win = WindowState;
            oRs.cSave(ref cnf);
            cnf.Edis = bctnr.SplitterDistance;
            cnf.Rdis = FVCntnr.SplitterDistance;
            cnf.RShow = RShow;
            cnf.RMax = RMax;
            // Bounds are stored only in the Normal state, so a maximized or minimized window keeps
            // the last normal size and position.
            if(cnf.win==FormWindowState.Normal)cnf.Bounds = this.Bounds;
            cnf.ieBounds = this.obwsr.ieBounds;
            // The editor's exported tree state is stored with the other settings.
            cnf.TV = oEdt.Exp();
            IOControler.save_cnf(cnf);

        }

        #endregion
        #region チェッカー進捗イベント
        private void TpbrSet(int cnt)
        {
            tpBr.Value = 0;
            tpBr.Maximum = 0;
            // The maximum is the number of items to check.
            tpBr.Maximum = cnt;
            // The start time is kept in the progress bar's Tag for EndTime.
            tpBr.Tag = System.DateTime.Now;
        }

        private void oRs_PrgChnge(object s, System.ComponentModel.ProgressChangedEventArgs e)
        {
            // A ProgressPercentage of 1 marks one finished item; any other value only updates the
            // text.
            if (e.ProgressPercentage == 1)
            {
                tpBr.PerformStep();
            }
            if (e.UserState == null) { return; }
            if (e.UserState.GetType() == typeof(string))
            {
                // For example, Value 3, Maximum 10 and the text "abc" give "( 3 / 10 ) abc".
                RstLbl.Text =
                "( " + tpBr.Value.ToString()
                    + " / " + tpBr.Maximum
                    + " ) "
                    + ((string)e.UserState);
            }
        }

        private void oRs_FCmplte(object s, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // When a close was deferred, only the close is repeated here; the UI is not restored.
            if (closing)
            {
                this.Close();
                return;
            }
            this.fbw_chng(false);
            GoBtn.Image = Resources.top2;
            Activate();

            // Three outcomes: an error is shown with its exception, a cancel reports progress and
            // whether the checker went offline, and normal completion shows totals and timing.
            if (e.Error != null)
            {
                msgbx.eshow(e.Error.Message, "チェック処理で例外が発生しました。", e.Error);
            }
            else if (e.Cancelled)
            {
                // After the form has started tearing down, the progress bar may already be gone.
                if (tpBr.IsDisposed) return;
                RstLbl.Text = "チェック処理を中止しました。"
                        + "( " + tpBr.Value.ToString()
                        + " / " + tpBr.Maximum
                        + " ) "
                        + oRs.CCount.ToString(" 0件");
                if (((chker)s).offline)
                {
                    msgbx.wshow("オフラインによりチェック処理を中止しました。", "オフラインによる中断");
                }
            }
            else
            {
                msgbx.ishow("チェックの処理が完了しました。" + "\r\n" +
                    "\r\n" +
                    "\u3000[対象：" + tpBr.Maximum + " 件 ]" + "\r\n" +
                    "\u3000[処理：" + tpBr.Value.ToString() + " 件 ]" + "\r\n" +
                    "\u3000[問題：" + oRs.CCount.ToString("0 件 ]") +
                    ((e.Result!=null && e.Result.GetType()==typeof(String)) ?
                        "\r\n" + ((String)e.Result) : "")+
                    EndTime() + "\r\n" +
                    "\r\n" +
                    "「OK」をクリックして編集を開始してください。"
                    , "チェック完了");


            }
            GoBtn.Text = "2.状態確認";
            GoBtn.ToolTipText = "お気に入りの状況確認を開始します";
            stLbl.Text = "";



        }

        /// <summary>
        /// Returns an empty string when no start stamp exists. ts.Hours excludes whole days, so a
        /// run of 25 h 1 min shows as 01:01. For example, 1 h 2 min 3 s 45 ms becomes
        /// "01:02:03.045".
        /// </summary>
        private string EndTime()
        {
            if (tpBr.Tag == null) { return "";}
            System.DateTime e = System.DateTime.Now; //終了時刻
            System.DateTime s = (System.DateTime)tpBr.Tag;
            System.TimeSpan ts = e - s;

            return "\r\n" +
                    "\r\n" +
                    "\u3000[開始：" + s.ToString("HH:mm:ss.ffff ]") + "\r\n" +
                    "\u3000[終了：" + e.ToString("HH:mm:ss.ffff ]") + "\r\n" +
                    "\u3000[時間：" + ts.Hours.ToString("00:")
                                    + ts.Minutes.ToString("00:")
                                    + ts.Seconds.ToString("00")
                                    + "."
                                    + ts.Milliseconds.ToString("000")
                                    + " ]";
        }


        #endregion
        #region アイテムイベント
        private void oRs_ItemChanged(object sender, RSEvntArgs e)
        {
            oEdt.SelectItem(e.rItem);
        }
        private void oRs_CheckTrush(object sender, RSEvntArgs e)
        {
            oEdt.CheckTrush(e.rItem);
        }

        private void oRs_NavStart(object sender, RSEvntArgs e)
        {
            oEdt.rNavStart(e.rItem);
        }

        /// <summary>
        /// The event arguments are used when present; otherwise a sender of exactly type Trush is
        /// used; anything else is ignored.
        /// </summary>
        private void oRs_TrushBack(object s, OCEvntArgs e)
        {
            if (e != null) { oEdt.TrBack(e); return; }
            if (s.GetType() == typeof(Trush)) { oEdt.TrBack(((Trush)s)); return; }


        }
        /// <summary>
        /// 表示非表示のリクエストに応えます。
        /// </summary>
        /// <param name="s"></param>
        /// <param name="e"></param>
        private void oRs_ActivChnged(object s, ResEvntArgs e)
        {
            // ResActive both enables the toggle button and shows or hides the result panel.
            this.ResActive = e.Active;
        }
        private void oRs_MsgChnged(object sender, MsgEvntArgs e)
        {
            // When there is no message, or the result panel is hidden, the label falls back to
            // oRs.desc().
            if (e.Msg == null || !RShow) { RstLbl.Text = oRs.desc(); return; }
            RstLbl.Text = e.Msg;
        }
        /// <summary>
        /// 結果の表示非表示ボタンの有効を設定
        /// </summary>
        private bool ResActive
        {
            // The enabled state of the button is the stored value.
            get { return ResBtn.Enabled; }
            set
            {
                // Disabling collapses the result panel and resets the label; enabling also expands
                // the panel through RShow.
                ResBtn.Enabled = value;
                FVCntnr.Panel1Collapsed = !value;
                RShow = value;
                if (!value) {this.RstLbl.Text = "チェックを開始できます。"; }
            }
        }

        /// <summary>
        /// 結果の表示
        /// </summary>
        private bool RShow
        {
            // The visible state is read from the panel's collapse flag, so it is never stored
            // separately.
            get { return !FVCntnr.Panel1Collapsed; }
            set
            {
                FVCntnr.Panel1Collapsed = !value;
                ResBtn.Text = (value ? "結果画面を隠します" : "結果画面を表示します");
                ResBtn.Image = (value ? Resources.rv : Resources.rv_);
                // The maximize toggle works only while results are shown, and the result control
                // is told so it can route messages.
                RWBtn.Enabled = value;
                oRs.MsgChange(value);

            }
        }
        /// <summary>
        /// 最大表示
        /// </summary>
        private bool RMax
        {
            // The state is read back from the button text, so this text must match the one set
            // below exactly.
            get { return (RWBtn.Text.Equals("標準に戻します")); }
            set
            {
                // With a container height of 331, true gives 231 and false gives 99 (cast
                // truncates).
                FVCntnr.SplitterDistance = (int)(value ? FVCntnr.Height * 0.7 : FVCntnr.Height * 0.3);
                RWBtn.Image = (value ? Resources.rvs : Resources.rvb);
                RWBtn.Text = (value ? "標準に戻します" : "最大に表示します");


            }
        }

        private void ResBtn_Click(object s, EventArgs e)
        {
            // Also wired to double clicks on the status strip, progress bar and label; ignored
            // while results are not available.
            if (!ResActive) { return; }
            RShow = !RShow;
        }

        private void RWBtn_Click(object s, EventArgs e)
        {
            RMax = !RMax;
        }

        #endregion
        #region ブラウザコントローラーイベント
        /// <summary>
        /// Browser pane changes are forwarded to the result control so both views show the same
        /// item state.
        /// </summary>
        private void obwsr_StatChnged(object s, OCEvntArgs e)
        {
            oRs.ItemSUD(e.ocItem);
        }

        private void obwsr_URLChenged(object s, OCEvntArgs e)
        {
            oRs.ItemFUD(e.ocItem);
        }

        private void obwsr_Renamed(object s, OCEvntArgs e)
        {
            oRs.ItemRN(e.ocItem, e.NewName);
        }



        #endregion
        #region エディタイベント
        /// <summary>
        /// The first opened set unlocks checking, duplicates, save, close and search.
        /// </summary>
        private void oEdt_Opend(object s, EventArgs e)
        {
            GoBtn.Enabled = true;
            WGoBtn.Enabled = true;
            SVBtn.Enabled = true;
            ClsBtn.Enabled = true;
            FdTbx.Enabled = true;
            FdBtn.Enabled = true;
            this.RstLbl.Text = "チェックを開始できます。";
        }

        /// <summary>
        /// Relocks the same controls once no set remains open.
        /// </summary>
        private void oEdt_Closed(object s, EventArgs e)
        {
            GoBtn.Enabled = false;
            WGoBtn.Enabled = false;
            SVBtn.Enabled = false;
            ClsBtn.Enabled = false;

            FdTbx.Enabled = false;
            FdBtn.Enabled = false;
            this.RstLbl.Text = "お気に入りを開いてください。";
        }

        /// <summary>
        /// Each newly opened top node gets its save, output and close menu items.
        /// </summary>
        private void oEdt_NodeOpend(object s, OCEvntArgs e)
        {
            this.SVMenuSet((TopNode)e.ocNode);
            this.ClsMenuSet((TopNode)e.ocNode);


        }
        /// <summary>
        /// A modified set, or one that has been checked, is closed only after confirmation;
        /// declining leaves it open. The menu items are removed while the node still has its text,
        /// and only then is it cleared from the editor and the result control.
        /// </summary>
        private void oEdt_NodeClosed(object s, OCEvntArgs e)
        {
            stLbl.Text = "";
            TopNode t = (TopNode)e.ocNode;
            if (t.Mdf)
            {
                if (!t.Ischked)
                {
                    if (!msgbx.okshow("このセットは変更されています。保存せずに解除してもよろしいですか？", "未保存の確認")) { return; }
                }
                else if (!msgbx.okshow("このセットは変更及びチェックが実施されています。保存せずに解除してもよろしいですか？", "未保存の確認"))
                {
                    return;
                }
            }
            else
            {
                if (t.Ischked && !msgbx.okshow("このセットはチェックが実施されています。解除してもよろしいですか？", "未保存の確認")) { return; }
            };
            // The browser pane is emptied only if it shows the set being closed.
            if (t.IsSelected) { obwsr.Reset(); }

            this.SVMenuClr(t);
            this.ClsMenuClr(t);
            oEdt.Clear(t);
            oRs.Clear(t);


        }
        private void oEdt_NodeChanged(object s, OCEvntArgs e)
        {
            stLbl.Text = e.ocNode.desc;
            // The browser pane follows the selected node.
            obwsr.SetNode(e.ocNode);
        }
        /// <summary>
        /// アイテムを選択した際の処理
        /// </summary>
        private void oEdt_ItemChanged(object s, OCEvntArgs e)
        {
            obwsr.Set(e.ocItem);


        }
        private void oEdt_NavStart(object s, OCEvntArgs e)
        {
            // Brings the window forward after navigation starts.
            obwsr.Nav(e.ocItem);
            Activate();

        }

        private void oEdt_RFlsh(object s, EventArgs e)
        {
            oRs.Rflesh();
        }

        private void oEdt_Trushed(object s, OCEvntArgs e)
        {
            // The result control records the trashed item and the browser pane is emptied.
            oRs.Trush(e);
            obwsr.Reset();
        }
        private void oEdt_ItemAdd(object s, OCEvntArgs e)
        {
            // Without a page name in the browser pane the new item is left unchanged; otherwise
            // its text, name and address come from that page.
            if (obwsr.ieName == null) { return; }
            e.ocItem.Text = obwsr.ieName;
            e.ocItem.Fav.UDN(obwsr.ieName);
            e.ocItem.Ud(new Uri(obwsr.ieUrl));

        }

        private void oEdt_ItemCpy(object s, OCEvntArgs e)
        {
            oRs.ItemCpy(e.ocItem, e.ocItemB);
        }

        private void oEdt_ItemMV(object s, OCEvntArgs e)
        {
            oRs.ItemMV(e.ocItem, e.ocItemB);
        }
        private void oEdt_ItemRN(object s, OCEvntArgs e)
        {
            // The browser pane is refreshed so it shows the new name.
            oRs.ItemRN(e.ocItem, e.NewName);
            obwsr.Set(e.ocItem);
        }
        private void oEdt_NodeCpy(object s, OCEvntArgs e)
        {
            oRs.NodeCpy(e.ocNode, e.ocNodeB);
        }

        private void oEdt_NodeMV(object s, OCEvntArgs e)
        {
            oRs.NodeMV(e.ocNode, e.ocNodeB);
        }
        private void oEdt_NodeRN(object s, OCEvntArgs e)
        {
            oRs.NodeRN(e.ocNode, e.NewName);
            // Only top nodes have menu items. SVMenuRN and ClsMenuRN find items by the node's
            // current Text, so they match only while that Text still holds the old name.
            if (e.ocNode.GetType() == typeof(TopNode))
            {
                SVMenuRN((TopNode)e.ocNode, e.NewName);
                ClsMenuRN((TopNode)e.ocNode, e.NewName);
            }

        }



        #region 保存関連

        private void oEdt_Masseged(object s, MsgEvntArgs e)
        {
            stLbl.Text = e.Msg;
        }

        private void oEdt_NodeRSave(object s, OCEvntArgs e)
        {
            // Save-as proposes IE_htm; rchk then refuses open targets and asks before overwriting.
            if (Sdg.ShowDialog(e.ocNode, bType.IE_htm, e.ocNode.Text + "\u3000を保存します。") != DialogResult.OK) { return; }
            if (!rchk()) { return; }

            if (IO.Save(Sdg.Pas, Sdg.BookMark, e.ocNode))
            {
                // The chosen folder is stored and the configuration is written immediately, not
                // only on exit.
                cnf.svps = Sdg.SVDir;
                IOControler.save_cnf(cnf);
                stLbl.Text = "保存しました。";
            }
            this.Cursor = Cursors.Default;

        }



        private void oEdt_NodeSave(object s, OCEvntArgs e)
        {
            // Only top nodes can be saved; other nodes are ignored.
            if (e.ocNode.GetType() != typeof(TopNode)) { return; }
            TopNode t = (TopNode)e.ocNode;
            // When trashed entries belong to this set, the user must accept that they are deleted
            // by the overwrite.
            if (oRs.TrContain(t))
            {
                if (!msgbx.okshow(
                "上書き保存によってゴミ箱の関連するファイルとフォルダは削除されます。よろしいですか？"
                , "上書き保存前確認")) { return; }
            }
            try
            {
                switch (t.BookMark)
                {
                    // These three types are written back in place without a dialog.
                    case bType.IE:
                    case bType.IE_htm:
                    case bType.MF:
                        this.Cursor = Cursors.WaitCursor;
                        if (IO.Save(t, oRs.TrsNode)) { stLbl.Text = "保存しました。"; }
                        break;
                    // A new set has no file yet, so a format and location are chosen, and on
                    // success the set takes the file name as its name and the chosen format as its
                    // type.
                    case bType.BR:

                        if (Sdg.ShowDialog(e.ocNode, bType.IE_htm, "新規：" + e.ocNode.Text + "\u3000を保存する形式を選択し保存場所を決定してください。") != DialogResult.OK) { return; }
                        if (!rchk()) { return; }
                        this.Cursor = Cursors.WaitCursor;
                        if (IO.Save(t, oRs.TrsNode, Sdg))
                        {
                            stLbl.Text = "保存しました。";
                            t.BookMark = Sdg.BookMark;
                            string nm = Path.GetFileName(Sdg.Pas);
                            // The file name goes through oEdt.AdNName only when it differs from
                            // the current text.
                            if (nm != t.Text) { nm = oEdt.AdNName(nm); }

                            // The icon follows the new type; result, save and close menus are
                            // renamed before t.Rn because they match by the old text.
                            t.SetIcon(nLst);
                            oRs.NodeRN(t, nm);
                            this.SVMenuRN(t, nm);
                            this.ClsMenuRN(t, nm);
                            t.Rn(nm);
                            t.MdfClear();

                        }
                        break;
                    // MF_json and OP fall through to the default branch and are always saved under
                    // a new format and location.
                    case bType.MF_json:
                    case bType.OP:

                    default:
                        // moton proposes a file name derived from the set name and its type.
                        if (Sdg.ShowDialog(moton(e.ocNode, t.BookMark), bType.IE_htm, e.ocNode.Text + "\u3000の形式は上書き保存に対応出来ていません。\r\n保存形式と保存場所を決定してください。") != DialogResult.OK) { return; }
                        if (!rchk()) { return; }
                        this.Cursor = Cursors.WaitCursor;
                        if (IO.Save(t, oRs.TrsNode, Sdg))
                        {
                            stLbl.Text = "保存しました。";
                            t.MdfClear();
                            if (t.IsSelected) { obwsr.Reset(); }

                            // After saving, the old set is closed completely and the written
                            // output is opened again as a new set.
                            SVMenuClr(t);
                            ClsMenuClr(t);
                            oEdt.Clear(t);
                            oRs.Clear(t);
                            // A folder result reopens as an IE node at once; a file result goes
                            // through Tdg.Request and returns via TarCmp.
                            if (Directory.Exists(Sdg.Pas))
                            {
                                oEdt.Add(new TopNode(bType.IE, Sdg.Pas, nLst));
                            }
                            else
                            {
                                Tdg.Request(Sdg.Pas, Sdg.BookMark);
                            }
                        }
                        break;
                }
                // Reached only after a break; the early returns skip this refresh, but the finally
                // block still restores the cursor.
                oRs.SVTrflesh();
            }
            finally
            {
                this.Cursor = Cursors.Default;


            }
        }
        /// <summary>
        /// Dots in the set name become underscores and a fixed suffix per type is appended, so
        /// "a.b" becomes "a_b" followed by that suffix; any other type keeps the name unchanged.
        /// </summary>
        private static string moton(ocNode n, bType b) {
            switch (b) {
                case bType.CH: return n.Text.Replace(".", "_") + "(chrome)";
                case bType.OP: return n.Text.Replace(".", "_") + "(opera)";
                case bType.MF_json: return n.Text.Replace(".", "_") + "(FireFox)";
                default :return n.Text;
            }
        }


        /// <summary>
        /// Refuses a target whose path matches an open set, then asks before overwriting: an IE
        /// target is checked as a folder, any other format as a file. Returns true when nothing
        /// exists there or the user agrees.
        /// </summary>
        private bool rchk()
        {
            foreach (TopNode n in oEdt.Nodes)
            {
                if (n.Name == Sdg.Pas)
                {
                    msgbx.wshow(Sdg.Pas + " はすでに開かれています。終了してから上書きするか、保存先を指定し直してください。", "すでに開いている為上書きできません");
                    return false;
                }
            }
            if (Sdg.BookMark == bType.IE)
            {
                if (Directory.Exists(Sdg.Pas) && !msgbx.ynshow(Sdg.Pas + " はすでに存在しています。上書き（統合）しますか？", "上書き確認")) { return false; }
            }
            else
            {
                if (File.Exists(Sdg.Pas) && !msgbx.ynshow(Sdg.Pas + " はすでに存在しています。上書きしますか？", "上書き確認")) { return false; }
            }
            return true;

        }

        #endregion

        #endregion

        /// <summary>
        /// Disposes the designer container that owns the image lists, then the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナーで生成されたコード

        /// <summary>
        /// デザイナのサポートに必要なメソッドです。
        /// このメソッドの内容をコード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainFrm));
            this.MainTStrip = new System.Windows.Forms.ToolStrip();
            this.tarBtn = new System.Windows.Forms.ToolStripSplitButton();
            this.TarIEMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.TarIEHMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.TarMFMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.TarMFJMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.TarOPMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.TarSFMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.TarCHMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.TarHNMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.TarAddMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.GoBtn = new System.Windows.Forms.ToolStripSplitButton();
            this.RFMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.WGoBtn = new System.Windows.Forms.ToolStripSplitButton();
            this.WDNSMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.WNMMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.WAllMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.SVBtn = new System.Windows.Forms.ToolStripDropDownButton();
            this.RSVSprtr = new System.Windows.Forms.ToolStripSeparator();
            this.ASVSprtr = new System.Windows.Forms.ToolStripSeparator();
            this.ASVMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.WSprtr = new System.Windows.Forms.ToolStripSeparator();
            this.WSVMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.ClsBtn = new System.Windows.Forms.ToolStripDropDownButton();
            this.FdTbx = new System.Windows.Forms.ToolStripTextBox();
            this.FdBtn = new System.Windows.Forms.ToolStripButton();
            this.OPBtn = new System.Windows.Forms.ToolStripDropDownButton();
            this.InfoMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.HlpMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.viniMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.iniMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.bctnr = new System.Windows.Forms.SplitContainer();
            this.FVCntnr = new System.Windows.Forms.SplitContainer();
            this.oRs = new OC.Control.OCRes();
            this.oEdt = new OC.Control.OCEditer();
            this.RStrip = new System.Windows.Forms.StatusStrip();
            this.tpBr = new System.Windows.Forms.ToolStripProgressBar();
            this.RstLbl = new System.Windows.Forms.ToolStripStatusLabel();
            this.ResBtn = new System.Windows.Forms.ToolStripStatusLabel();
            this.RWBtn = new System.Windows.Forms.ToolStripStatusLabel();
            this.MailSStrip = new System.Windows.Forms.StatusStrip();
            this.stLbl = new System.Windows.Forms.ToolStripStatusLabel();
            this.obwsr = new BrwserControler();
            this.nLst = new System.Windows.Forms.ImageList(this.components);
            this.iLst = new System.Windows.Forms.ImageList(this.components);
            this.MainTStrip.SuspendLayout();
            this.bctnr.Panel1.SuspendLayout();
            this.bctnr.Panel2.SuspendLayout();
            this.bctnr.SuspendLayout();
            this.FVCntnr.Panel1.SuspendLayout();
            this.FVCntnr.Panel2.SuspendLayout();
            this.FVCntnr.SuspendLayout();
            this.RStrip.SuspendLayout();
            this.MailSStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // MainTStrip
            // 
            this.MainTStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.MainTStrip.ImageScalingSize = new System.Drawing.Size(30, 30);
            this.MainTStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tarBtn,
            this.GoBtn,
            this.WGoBtn,
            this.SVBtn,
            this.ClsBtn,
            this.FdTbx,
            this.FdBtn,
            this.OPBtn});
            this.MainTStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.MainTStrip.Location = new System.Drawing.Point(0, 0);
            this.MainTStrip.Name = "MainTStrip";
            this.MainTStrip.Size = new System.Drawing.Size(464, 37);
            this.MainTStrip.TabIndex = 0;
            this.MainTStrip.Text = "メインコントローラー";
            // 
            // tarBtn
            // 
            this.tarBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tarBtn.DropDownButtonWidth = 16;
            this.tarBtn.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TarIEMenu,
            this.TarIEHMenu,
            this.TarMFMenu,
            this.TarMFJMenu,
            this.TarOPMenu,
            this.TarSFMenu,
            this.TarCHMenu,
            this.TarHNMenu,
            this.TarAddMenu});
            this.tarBtn.Image = global::OC.Properties.Resources.top1;
            this.tarBtn.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tarBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tarBtn.Name = "tarBtn";
            this.tarBtn.Size = new System.Drawing.Size(81, 34);
            this.tarBtn.Text = "1.対象の追加";
            this.tarBtn.ToolTipText = "表示したいお気に入りセットを選択します。";
            this.tarBtn.ButtonClick += new System.EventHandler(this.tarBtn_Click);
            // 
            // TarIEMenu
            // 
            this.TarIEMenu.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.TarIEMenu.Name = "TarIEMenu";
            this.TarIEMenu.Size = new System.Drawing.Size(210, 22);
            this.TarIEMenu.Text = "InternetExplorer";
            this.TarIEMenu.ToolTipText = "InternetExplorer のお気に入りフォルダを表示します。";
            this.TarIEMenu.Click += new System.EventHandler(this.TarIEMenu_Click);
            // 
            // TarIEHMenu
            // 
            this.TarIEHMenu.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.TarIEHMenu.Name = "TarIEHMenu";
            this.TarIEHMenu.Size = new System.Drawing.Size(210, 22);
            this.TarIEHMenu.Text = "InternetExplorer (htm)";
            this.TarIEHMenu.ToolTipText = "InternetExplorer エクスポートファイルのお気に入りを表示します。";
            this.TarIEHMenu.Click += new System.EventHandler(this.TarIEHMenu_Click);
            // 
            // TarMFMenu
            // 
            this.TarMFMenu.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.TarMFMenu.Name = "TarMFMenu";
            this.TarMFMenu.Size = new System.Drawing.Size(210, 22);
            this.TarMFMenu.Text = "Mozzila FireFox";
            this.TarMFMenu.ToolTipText = "Mozzila FireFox htmlタイプのお気に入りを表示します。";
            this.TarMFMenu.Click += new System.EventHandler(this.TarMFMenu_Click);
            // 
            // TarMFJMenu
            // 
            this.TarMFJMenu.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.TarMFJMenu.Name = "TarMFJMenu";
            this.TarMFJMenu.Size = new System.Drawing.Size(210, 22);
            this.TarMFJMenu.Text = "Mozzila FireFox (Json)";
            this.TarMFJMenu.ToolTipText = "Mozzila FireFox jsonタイプのお気に入りを表示します。";
            this.TarMFJMenu.Click += new System.EventHandler(this.TarMFJMenu_Click);
            // 
            // TarOPMenu
            // 
            this.TarOPMenu.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.TarOPMenu.Name = "TarOPMenu";
            this.TarOPMenu.Size = new System.Drawing.Size(210, 22);
            this.TarOPMenu.Text = "Opera";
            this.TarOPMenu.ToolTipText = "Opera *.adrファイルのお気に入りを表示します。";
            this.TarOPMenu.Click += new System.EventHandler(this.TarOPMenu_Click);
            // 
            // TarSFMenu
            // 
            this.TarSFMenu.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.TarSFMenu.Name = "TarSFMenu";
            this.TarSFMenu.Size = new System.Drawing.Size(210, 22);
            this.TarSFMenu.Text = "Safari";
            this.TarSFMenu.Visible = false;
            // 
            // TarCHMenu
            // 
            this.TarCHMenu.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.TarCHMenu.Name = "TarCHMenu";
            this.TarCHMenu.Size = new System.Drawing.Size(210, 22);
            this.TarCHMenu.Text = "crhome";
            this.TarCHMenu.ToolTipText = "chrome Bookmarkファイルのお気に入りを表示します。";
            this.TarCHMenu.Click += new System.EventHandler(this.TarCHMenu_Click);
            // 
            // TarHNMenu
            // 
            this.TarHNMenu.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.TarHNMenu.Name = "TarHNMenu";
            this.TarHNMenu.Size = new System.Drawing.Size(210, 22);
            this.TarHNMenu.Text = "HATENA";
            this.TarHNMenu.Visible = false;
            // 
            // TarAddMenu
            // 
            this.TarAddMenu.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.TarAddMenu.Name = "TarAddMenu";
            this.TarAddMenu.Size = new System.Drawing.Size(210, 22);
            this.TarAddMenu.Text = "新規";
            this.TarAddMenu.ToolTipText = "空のお気に入りセットを用意します。";
            this.TarAddMenu.Click += new System.EventHandler(this.TarAddMenu_Click);
            // 
            // GoBtn
            // 
            this.GoBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.GoBtn.DropDownButtonWidth = 16;
            this.GoBtn.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.RFMenu});
            this.GoBtn.Enabled = false;
            this.GoBtn.Image = global::OC.Properties.Resources.top2;
            this.GoBtn.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.GoBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.GoBtn.Name = "GoBtn";
            this.GoBtn.Size = new System.Drawing.Size(81, 34);
            this.GoBtn.Text = "2.状態確認";
            this.GoBtn.ToolTipText = "チェックを開始します。";
            this.GoBtn.ButtonClick += new System.EventHandler(this.GoBtn_Click);
            // 
            // RFMenu
            // 
            this.RFMenu.Name = "RFMenu";
            this.RFMenu.Size = new System.Drawing.Size(205, 22);
            this.RFMenu.Text = "favicon情報 の読込付き";
            this.RFMenu.ToolTipText = "お気に入り情報にfaviconを追加します。FireFox htmlで保存できます。";
            this.RFMenu.Click += new System.EventHandler(this.GoBtn_Click);
            // 
            // WGoBtn
            // 
            this.WGoBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.WGoBtn.DropDownButtonWidth = 16;
            this.WGoBtn.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.WDNSMenu,
            this.WNMMenu,
            this.WAllMenu});
            this.WGoBtn.Enabled = false;
            this.WGoBtn.Image = global::OC.Properties.Resources.top3;
            this.WGoBtn.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.WGoBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.WGoBtn.Name = "WGoBtn";
            this.WGoBtn.Size = new System.Drawing.Size(81, 34);
            this.WGoBtn.Text = "3.重複確認";
            this.WGoBtn.ToolTipText = "同じURLをまとめて表示します";
            this.WGoBtn.ButtonClick += new System.EventHandler(this.WGoBtn_Click);
            // 
            // WDNSMenu
            // 
            this.WDNSMenu.Name = "WDNSMenu";
            this.WDNSMenu.Size = new System.Drawing.Size(148, 22);
            this.WDNSMenu.Text = "同じドメイン";
            this.WDNSMenu.ToolTipText = "同じドメインのお気に入りをまとめます";
            this.WDNSMenu.Click += new System.EventHandler(this.WDNSMenu_Click);
            // 
            // WNMMenu
            // 
            this.WNMMenu.Name = "WNMMenu";
            this.WNMMenu.Size = new System.Drawing.Size(148, 22);
            this.WNMMenu.Text = "同じ名前";
            this.WNMMenu.ToolTipText = "同じ名前のお気に入りをまとめます";
            this.WNMMenu.Click += new System.EventHandler(this.WNMMenu_Click);
            // 
            // WAllMenu
            // 
            this.WAllMenu.Name = "WAllMenu";
            this.WAllMenu.Size = new System.Drawing.Size(148, 22);
            this.WAllMenu.Text = "すべて";
            this.WAllMenu.ToolTipText = "すべての重複をまとめて表示します";
            this.WAllMenu.Click += new System.EventHandler(this.WAllMenu_Click);
            // 
            // SVBtn
            // 
            this.SVBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.SVBtn.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.RSVSprtr,
            this.ASVSprtr,
            this.ASVMenu,
            this.WSprtr,
            this.WSVMenu});
            this.SVBtn.Enabled = false;
            this.SVBtn.Image = global::OC.Properties.Resources.top4;
            this.SVBtn.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.SVBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SVBtn.Margin = new System.Windows.Forms.Padding(0, 1, 5, 2);
            this.SVBtn.Name = "SVBtn";
            this.SVBtn.Size = new System.Drawing.Size(73, 34);
            this.SVBtn.Text = "保存";
            this.SVBtn.ToolTipText = "クリックして保存の種類を選択してください。";
            this.SVBtn.DropDownOpening += new System.EventHandler(this.SVBtn_DropDownOpening);
            // 
            // RSVSprtr
            // 
            this.RSVSprtr.Name = "RSVSprtr";
            this.RSVSprtr.Size = new System.Drawing.Size(145, 6);
            // 
            // ASVSprtr
            // 
            this.ASVSprtr.Name = "ASVSprtr";
            this.ASVSprtr.Size = new System.Drawing.Size(145, 6);
            // 
            // ASVMenu
            // 
            this.ASVMenu.Name = "ASVMenu";
            this.ASVMenu.Size = new System.Drawing.Size(148, 22);
            this.ASVMenu.Text = "まとめて保存";
            this.ASVMenu.ToolTipText = "すべてのお気に入りをまとめて保存します。";
            this.ASVMenu.Click += new System.EventHandler(this.ASVMenu_Click);
            // 
            // WSprtr
            // 
            this.WSprtr.Name = "WSprtr";
            this.WSprtr.Size = new System.Drawing.Size(145, 6);
            // 
            // WSVMenu
            // 
            this.WSVMenu.Name = "WSVMenu";
            this.WSVMenu.Size = new System.Drawing.Size(148, 22);
            this.WSVMenu.Text = "作業を保存";
            this.WSVMenu.ToolTipText = "作業状態を一時保存します。";
            this.WSVMenu.Click += new System.EventHandler(this.WSVMenu_Click);
            // 
            // ClsBtn
            // 
            this.ClsBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ClsBtn.Enabled = false;
            this.ClsBtn.Image = global::OC.Properties.Resources.Top5;
            this.ClsBtn.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.ClsBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ClsBtn.Name = "ClsBtn";
            this.ClsBtn.Size = new System.Drawing.Size(73, 34);
            this.ClsBtn.Text = "toolStripDropDownButton1";
            // 
            // FdTbx
            // 
            this.FdTbx.AutoSize = false;
            this.FdTbx.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.FdTbx.CausesValidation = false;
            this.FdTbx.Enabled = false;
            this.FdTbx.HideSelection = false;
            this.FdTbx.Margin = new System.Windows.Forms.Padding(0);
            this.FdTbx.Name = "FdTbx";
            this.FdTbx.ShortcutsEnabled = false;
            this.FdTbx.Size = new System.Drawing.Size(110, 25);
            this.FdTbx.TextBox.MinimumSize = this.FdTbx.Size;  //Monoは幅0で並べるため
            this.FdTbx.ToolTipText = "お気に入りの検索を実行します。\r\n複数の単語を検索する場合は半角スペースで区切ります。\r\n既定でAND検索です。（区切りに \"or " +
    "\"を追加するとOR検索になります ）";
            this.FdTbx.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FdTbx_KeyUp);
            // 
            // FdBtn
            // 
            this.FdBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.FdBtn.Enabled = false;
            this.FdBtn.Image = global::OC.Properties.Resources.oc_Fd;
            this.FdBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.FdBtn.Name = "FdBtn";
            this.FdBtn.Size = new System.Drawing.Size(34, 34);
            this.FdBtn.Text = "検索開始";
            this.FdBtn.Click += new System.EventHandler(this.FdBtn_Click);
            // 
            // OPBtn
            // 
            this.OPBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.OPBtn.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.InfoMenu,
            this.HlpMenu,
            this.toolStripSeparator1,
            this.viniMenu,
            this.iniMenu});
            this.OPBtn.Image = global::OC.Properties.Resources.op;
            this.OPBtn.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.OPBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.OPBtn.Name = "OPBtn";
            this.OPBtn.Size = new System.Drawing.Size(43, 34);
            this.OPBtn.Text = "オプション";
            // 
            // InfoMenu
            // 
            this.InfoMenu.Name = "InfoMenu";
            this.InfoMenu.Size = new System.Drawing.Size(148, 22);
            this.InfoMenu.Text = "情報";
            this.InfoMenu.Click += new System.EventHandler(this.InfoMenu_Click);
            // 
            // HlpMenu
            // 
            this.HlpMenu.Name = "HlpMenu";
            this.HlpMenu.Size = new System.Drawing.Size(148, 22);
            this.HlpMenu.Text = "ヘルプ";
            this.HlpMenu.ToolTipText = "インターネット上のヘルプに接続します。";
            this.HlpMenu.Click += new System.EventHandler(this.HlpMenu_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(145, 6);
            // 
            // viniMenu
            // 
            this.viniMenu.Name = "viniMenu";
            this.viniMenu.Size = new System.Drawing.Size(148, 22);
            this.viniMenu.Text = "画面の初期化";
            this.viniMenu.ToolTipText = "画面の位置を初期化します。";
            this.viniMenu.Click += new System.EventHandler(this.viniMenu_Click);
            // 
            // iniMenu
            // 
            this.iniMenu.Name = "iniMenu";
            this.iniMenu.Size = new System.Drawing.Size(148, 22);
            this.iniMenu.Text = "初期化";
            this.iniMenu.ToolTipText = "おきにクリーンを最初の状態に戻します。";
            this.iniMenu.Click += new System.EventHandler(this.iniMenu_Click);
            // 
            // bctnr
            // 
            this.bctnr.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bctnr.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.bctnr.Location = new System.Drawing.Point(0, 0);
            this.bctnr.Margin = new System.Windows.Forms.Padding(0);
            this.bctnr.Name = "bctnr";
            this.bctnr.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // bctnr.Panel1
            // 
            this.bctnr.Panel1.Controls.Add(this.FVCntnr);
            this.bctnr.Panel1.Controls.Add(this.MailSStrip);
            this.bctnr.Panel1.Controls.Add(this.MainTStrip);
            // 
            // bctnr.Panel2
            // 
            this.bctnr.Panel2.Controls.Add(this.obwsr);
            this.bctnr.Size = new System.Drawing.Size(464, 582);
            this.bctnr.SplitterDistance = 390;
            this.bctnr.SplitterWidth = 5;
            this.bctnr.TabIndex = 2;
            this.bctnr.TabStop = false;
            // 
            // FVCntnr
            // 
            this.FVCntnr.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FVCntnr.Location = new System.Drawing.Point(0, 37);
            this.FVCntnr.Name = "FVCntnr";
            this.FVCntnr.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // FVCntnr.Panel1
            // 
            this.FVCntnr.Panel1.Controls.Add(this.oRs);
            this.FVCntnr.Panel1Collapsed = true;
            this.FVCntnr.Panel1MinSize = 50;
            // 
            // FVCntnr.Panel2
            // 
            this.FVCntnr.Panel2.Controls.Add(this.oEdt);
            this.FVCntnr.Panel2.Controls.Add(this.RStrip);
            this.FVCntnr.Panel2MinSize = 50;
            this.FVCntnr.Size = new System.Drawing.Size(464, 331);
            this.FVCntnr.SplitterDistance = 197;
            this.FVCntnr.TabIndex = 3;
            // 
            // oRs
            // 
            this.oRs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.oRs.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.oRs.Location = new System.Drawing.Point(0, 0);
            this.oRs.Margin = new System.Windows.Forms.Padding(0);
            this.oRs.Name = "oRs";
            this.oRs.Size = new System.Drawing.Size(150, 197);
            this.oRs.TabIndex = 0;
            this.oRs.ItemChanged += new System.EventHandler<RSEvntArgs>(this.oRs_ItemChanged);
            this.oRs.CheckTrush += new System.EventHandler<RSEvntArgs>(this.oRs_CheckTrush);
            this.oRs.NavStart += new System.EventHandler<RSEvntArgs>(this.oRs_NavStart);
            this.oRs.TrushBack += new System.EventHandler<OCEvntArgs>(this.oRs_TrushBack);
            this.oRs.PrgChnge += new System.ComponentModel.ProgressChangedEventHandler(this.oRs_PrgChnge);
            this.oRs.FCmplte += new System.ComponentModel.RunWorkerCompletedEventHandler(this.oRs_FCmplte);
            this.oRs.ActivChnged += new System.EventHandler<ResEvntArgs>(this.oRs_ActivChnged);
            this.oRs.MsgChnged += new System.EventHandler<MsgEvntArgs>(this.oRs_MsgChnged);
            // 
            // oEdt
            // 
            this.oEdt.Dock = System.Windows.Forms.DockStyle.Fill;
            this.oEdt.finding = false;
            this.oEdt.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.oEdt.Location = new System.Drawing.Point(0, 23);
            this.oEdt.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.oEdt.Name = "oEdt";
            this.oEdt.Size = new System.Drawing.Size(464, 308);
            this.oEdt.TabIndex = 15;
            this.oEdt.ItemAdd += new System.EventHandler<OCEvntArgs>(this.oEdt_ItemAdd);
            this.oEdt.ItemChanged += new System.EventHandler<OCEvntArgs>(this.oEdt_ItemChanged);
            this.oEdt.NavStart += new System.EventHandler<OCEvntArgs>(this.oEdt_NavStart);
            this.oEdt.NodeChanged += new System.EventHandler<OCEvntArgs>(this.oEdt_NodeChanged);
            this.oEdt.NodeOpend += new System.EventHandler<OCEvntArgs>(this.oEdt_NodeOpend);
            this.oEdt.NodeClosed += new System.EventHandler<OCEvntArgs>(this.oEdt_NodeClosed);
            this.oEdt.Trushed += new System.EventHandler<OCEvntArgs>(this.oEdt_Trushed);
            this.oEdt.Masseged += new System.EventHandler<MsgEvntArgs>(this.oEdt_Masseged);
            this.oEdt.Opend += new System.EventHandler(this.oEdt_Opend);
            this.oEdt.Closed += new System.EventHandler(this.oEdt_Closed);
            this.oEdt.DDFiles += new System.EventHandler(this.oEdt_DDFiles);
            this.oEdt.ItemMV += new System.EventHandler<OCEvntArgs>(this.oEdt_ItemMV);
            this.oEdt.ItemCpy += new System.EventHandler<OCEvntArgs>(this.oEdt_ItemCpy);
            this.oEdt.ItemRN += new System.EventHandler<OCEvntArgs>(this.oEdt_ItemRN);
            this.oEdt.RFlsh += new System.EventHandler(this.oEdt_RFlsh);
            this.oEdt.NodeMV += new System.EventHandler<OCEvntArgs>(this.oEdt_NodeMV);
            this.oEdt.NodeCpy += new System.EventHandler<OCEvntArgs>(this.oEdt_NodeCpy);
            this.oEdt.NodeRN += new System.EventHandler<OCEvntArgs>(this.oEdt_NodeRN);
            this.oEdt.NodeSave += new System.EventHandler<OCEvntArgs>(this.oEdt_NodeSave);
            this.oEdt.NodeRSave += new System.EventHandler<OCEvntArgs>(this.oEdt_NodeRSave);
            // 
            // RStrip
            // 
            this.RStrip.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(216)))), ((int)(((byte)(216)))));
            this.RStrip.Dock = System.Windows.Forms.DockStyle.Top;
            this.RStrip.GripMargin = new System.Windows.Forms.Padding(0);
            this.RStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tpBr,
            this.RstLbl,
            this.ResBtn,
            this.RWBtn});
            this.RStrip.Location = new System.Drawing.Point(0, 0);
            this.RStrip.Name = "RStrip";
            this.RStrip.Size = new System.Drawing.Size(464, 23);
            this.RStrip.SizingGrip = false;
            this.RStrip.TabIndex = 14;
            this.RStrip.Text = "statusStrip4";
            this.RStrip.DoubleClick += new System.EventHandler(this.ResBtn_Click);
            // 
            // tpBr
            // 
            this.tpBr.Name = "tpBr";
            this.tpBr.Size = new System.Drawing.Size(80, 17);
            this.tpBr.Step = 1;
            this.tpBr.Visible = false;
            this.tpBr.DoubleClick += new System.EventHandler(this.ResBtn_Click);
            // 
            // RstLbl
            // 
            this.RstLbl.Margin = new System.Windows.Forms.Padding(10, 3, 0, 2);
            this.RstLbl.Name = "RstLbl";
            this.RstLbl.Size = new System.Drawing.Size(379, 18);
            this.RstLbl.Spring = true;
            this.RstLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.RstLbl.DoubleClick += new System.EventHandler(this.ResBtn_Click);
            // 
            // ResBtn
            // 
            this.ResBtn.AutoSize = false;
            this.ResBtn.AutoToolTip = true;
            this.ResBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ResBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ResBtn.Enabled = false;
            this.ResBtn.Image = global::OC.Properties.Resources.rv;
            this.ResBtn.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.ResBtn.Name = "ResBtn";
            this.ResBtn.Size = new System.Drawing.Size(30, 18);
            this.ResBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.ResBtn.Click += new System.EventHandler(this.ResBtn_Click);
            // 
            // RWBtn
            // 
            this.RWBtn.AutoSize = false;
            this.RWBtn.AutoToolTip = true;
            this.RWBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.RWBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.RWBtn.Enabled = false;
            this.RWBtn.Image = global::OC.Properties.Resources.rvb;
            this.RWBtn.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.RWBtn.Name = "RWBtn";
            this.RWBtn.Size = new System.Drawing.Size(30, 18);
            this.RWBtn.Text = "最大に表示します";
            this.RWBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.RWBtn.Click += new System.EventHandler(this.RWBtn_Click);
            // 
            // MailSStrip
            // 
            this.MailSStrip.GripMargin = new System.Windows.Forms.Padding(0);
            this.MailSStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.stLbl});
            this.MailSStrip.Location = new System.Drawing.Point(0, 368);
            this.MailSStrip.Name = "MailSStrip";
            this.MailSStrip.Size = new System.Drawing.Size(464, 22);
            this.MailSStrip.SizingGrip = false;
            this.MailSStrip.TabIndex = 1;
            this.MailSStrip.Text = "statusStrip4";
            // 
            // stLbl
            // 
            this.stLbl.Name = "stLbl";
            this.stLbl.Size = new System.Drawing.Size(449, 17);
            this.stLbl.Spring = true;
            this.stLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // obwsr
            // 
            this.obwsr.Cursor = System.Windows.Forms.Cursors.Default;
            this.obwsr.Dock = System.Windows.Forms.DockStyle.Fill;
            this.obwsr.Enabled = false;
            this.obwsr.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.obwsr.Location = new System.Drawing.Point(0, 0);
            this.obwsr.Margin = new System.Windows.Forms.Padding(0);
            this.obwsr.Name = "obwsr";
            this.obwsr.Size = new System.Drawing.Size(464, 187);
            this.obwsr.TabIndex = 0;
            this.obwsr.TabStop = false;
            this.obwsr.Renamed += new System.EventHandler<OCEvntArgs>(this.obwsr_Renamed);
            this.obwsr.StatChnged += new System.EventHandler<OCEvntArgs>(this.obwsr_StatChnged);
            this.obwsr.URLChnged += new System.EventHandler<OCEvntArgs>(this.obwsr_URLChenged);
            // 
            // nLst
            // 
            this.nLst.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("nLst.ImageStream")));
            this.nLst.TransparentColor = System.Drawing.Color.Transparent;
            this.nLst.Images.SetKeyName(0, "none");
            this.nLst.Images.SetKeyName(1, "dir");
            this.nLst.Images.SetKeyName(2, "dir_");
            this.nLst.Images.SetKeyName(3, "TR");
            this.nLst.Images.SetKeyName(4, "TR_");
            this.nLst.Images.SetKeyName(5, "CH");
            this.nLst.Images.SetKeyName(6, "CH_");
            this.nLst.Images.SetKeyName(7, "IE");
            this.nLst.Images.SetKeyName(8, "IE_");
            this.nLst.Images.SetKeyName(9, "MF");
            this.nLst.Images.SetKeyName(10, "MF_");
            this.nLst.Images.SetKeyName(11, "html");
            this.nLst.Images.SetKeyName(12, "html_");
            this.nLst.Images.SetKeyName(13, "OP");
            this.nLst.Images.SetKeyName(14, "OP_");
            this.nLst.Images.SetKeyName(15, "in");
            this.nLst.Images.SetKeyName(16, "in_");
            this.nLst.Images.SetKeyName(17, "on");
            this.nLst.Images.SetKeyName(18, "on_");
            this.nLst.Images.SetKeyName(19, "WR");
            this.nLst.Images.SetKeyName(20, "WR_");
            this.nLst.Images.SetKeyName(21, "w_skip_");
            this.nLst.Images.SetKeyName(22, "w_skip");
            this.nLst.Images.SetKeyName(23, "e_unkw_");
            this.nLst.Images.SetKeyName(24, "e_unkw");
            this.nLst.Images.SetKeyName(25, "w_redrct_");
            this.nLst.Images.SetKeyName(26, "w_redrct");
            this.nLst.Images.SetKeyName(27, "w_svr_");
            this.nLst.Images.SetKeyName(28, "w_svr");
            this.nLst.Images.SetKeyName(29, "w_ssl_");
            this.nLst.Images.SetKeyName(30, "w_ssl");
            this.nLst.Images.SetKeyName(31, "w_rmt");
            this.nLst.Images.SetKeyName(32, "w_rmt_");
            this.nLst.Images.SetKeyName(33, "e_page_");
            this.nLst.Images.SetKeyName(34, "e_page");
            this.nLst.Images.SetKeyName(35, "e_cnct_");
            this.nLst.Images.SetKeyName(36, "e_cnct");
            this.nLst.Images.SetKeyName(37, "e_dns_");
            this.nLst.Images.SetKeyName(38, "e_dns");
            this.nLst.Images.SetKeyName(39, "FD");
            this.nLst.Images.SetKeyName(40, "FD_");
            this.nLst.Images.SetKeyName(41, "CK_");
            this.nLst.Images.SetKeyName(42, "CK");
            this.nLst.Images.SetKeyName(43, "non");
            this.nLst.Images.SetKeyName(44, "non_");
            this.nLst.Images.SetKeyName(45, "w_thrw_");
            this.nLst.Images.SetKeyName(46, "w_thrw");
            // 
            // iLst
            // 
            this.iLst.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("iLst.ImageStream")));
            this.iLst.TransparentColor = System.Drawing.Color.Transparent;
            this.iLst.Images.SetKeyName(0, "suc");
            this.iLst.Images.SetKeyName(1, "w_redrct");
            this.iLst.Images.SetKeyName(2, "w_thrw");
            this.iLst.Images.SetKeyName(3, "w_svr");
            this.iLst.Images.SetKeyName(4, "w_ssl");
            this.iLst.Images.SetKeyName(5, "w_skip");
            this.iLst.Images.SetKeyName(6, "w_rmt");
            this.iLst.Images.SetKeyName(7, "e_unkw");
            this.iLst.Images.SetKeyName(8, "e_page");
            this.iLst.Images.SetKeyName(9, "e_cnct");
            this.iLst.Images.SetKeyName(10, "e_dns");
            // 
            // MainFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(464, 582);
            this.Controls.Add(this.bctnr);
            this.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "MainFrm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "おきにクリーン 2";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainFrm_FormClosing);
            this.MainTStrip.ResumeLayout(false);
            this.MainTStrip.PerformLayout();
            this.bctnr.Panel1.ResumeLayout(false);
            this.bctnr.Panel1.PerformLayout();
            this.bctnr.Panel2.ResumeLayout(false);
            this.bctnr.ResumeLayout(false);
            this.FVCntnr.Panel1.ResumeLayout(false);
            this.FVCntnr.Panel2.ResumeLayout(false);
            this.FVCntnr.Panel2.PerformLayout();
            this.FVCntnr.ResumeLayout(false);
            this.RStrip.ResumeLayout(false);
            this.RStrip.PerformLayout();
            this.MailSStrip.ResumeLayout(false);
            this.MailSStrip.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolStrip MainTStrip;
        private System.Windows.Forms.SplitContainer bctnr;
        private System.Windows.Forms.ToolStripSplitButton tarBtn;
        private ToolStripMenuItem TarIEMenu;
        private ToolStripMenuItem TarMFMenu;
        private ToolStripMenuItem TarOPMenu;
        private ToolStripMenuItem TarSFMenu;
        private ToolStripMenuItem TarCHMenu;
        private ToolStripMenuItem TarHNMenu;
        private System.Windows.Forms.ToolStripSplitButton WGoBtn;
        private BrwserControler obwsr;
        private ToolStripSplitButton GoBtn;
        private ToolStripMenuItem RFMenu;
        /// <summary>
        /// Internal rather than private, so code elsewhere in the assembly can reach the result
        /// control.
        /// </summary>
        internal OCRes oRs;
        private ToolStripMenuItem TarAddMenu;
        private ToolStripMenuItem WAllMenu;
        private ToolStripMenuItem WDNSMenu;
        private ToolStripMenuItem WNMMenu;
private ToolStripDropDownButton SVBtn;
private ToolStripSeparator RSVSprtr;
private ToolStripSeparator ASVSprtr;
private ToolStripMenuItem ASVMenu;
private ToolStripSeparator WSprtr;
private ToolStripMenuItem WSVMenu;
private ToolStripStatusLabel stLbl;
        internal SplitContainer FVCntnr;
        /// <summary>
        /// Internal like oRs; its Nodes collection holds the opened top nodes that ochk and rchk
        /// scan.
        /// </summary>
        internal OCEditer oEdt;
        private StatusStrip RStrip;
        private ToolStripStatusLabel RstLbl;
        private StatusStrip MailSStrip;
        private ToolStripProgressBar tpBr;
        /// <summary>
        /// A status label used as a button; its Enabled flag is the stored ResActive state.
        /// </summary>
        private ToolStripStatusLabel ResBtn;
        /// <summary>
        /// A status label used as a button; its text carries the RMax state.
        /// </summary>
        private ToolStripStatusLabel RWBtn;
        /// <summary>
        /// Keyed images for nodes and menus; keys such as "dir", "IE" and "MF" are looked up by
        /// name in tsmake, SVMenuSet and ClsMenuSet.
        /// </summary>
        private ImageList nLst;
        private ToolStripMenuItem TarIEHMenu;
        private ToolStripDropDownButton OPBtn;
        private ToolStripDropDownButton ClsBtn;
        private ToolStripTextBox FdTbx;
        private ToolStripButton FdBtn;
        private ToolStripMenuItem InfoMenu;
        /// <summary>
        /// Second keyed image list, passed with nLst to the editor and the result control in
        /// make().
        /// </summary>
        private ImageList iLst;
        private ToolStripMenuItem HlpMenu;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem viniMenu;
        private ToolStripMenuItem iniMenu;
            private ToolStripMenuItem TarMFJMenu;

    }
    #pragma warning restore 219
}
