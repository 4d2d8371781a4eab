/*
 * Modal dialog that selects a source bookmark set and starts loading it. The combo index and
 * bmType are kept in step from both sides: the change handler maps an index to a type and a
 * default path from cnf, setType maps a type back to an index, and SetBMT maps a file extension to
 * both. A path can be typed, browsed or dropped onto the form. On OK, chk validates the path and
 * SetWeb loads it, reporting through the loadCmplted event, which for html files fires later from
 * the WebBrowser callback; Request runs the same load without showing the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace OC
{
    public class TarDialog : Form
    {
        //フィールド宣言
        cnf c;
        /// <summary>
        /// Created by SetWeb on the first html load and reused afterwards, so the completion
        /// handler is attached only once.
        /// </summary>
        WebBrowser wb = null;
        WebBrowserDocumentCompletedEventHandler wbcmphndlr;

        //プロパティ宣言
        public string Pas { get => PsTbx.Text; }
        public bType bmType { get; set; }

        public HtmlElementCollection HtmlElmnts
        {
            get
            {
                if (wb.Document != null)
                {
                    return wb.Document.Body.Children;
                }
                else
                {
                    return null;
                }
            }
        }

        public string adr { get; set; }

        //イベント通知メソッド
        event EventHandler<TarEvntArg> cmplted;
        /// <summary>
        /// Public add/remove accessors over the private cmplted event, which the class raises
        /// directly.
        /// </summary>
        public event EventHandler<TarEvntArg> loadCmplted
        {
            add
            {
                cmplted += value;
            }
            remove
            {
                cmplted -= value;
            }
        }

        //コンストラクタ
        public TarDialog()
        {
            InitializeComponent();
            bmCbxMake();
            wbcmphndlr = new WebBrowserDocumentCompletedEventHandler(this.wb_DocumentCompleted);
        }

        private void bmCbxMake()
        {
            bmCbx.Items.Add("Internet Explorer お気に入りフォルダ");
            bmCbx.Items.Add("Internet Explorer エクスポートファイル");
            bmCbx.Items.Add("Mozzila FireFox Bookmarks.html");
            bmCbx.Items.Add("Mozzila FireFox Jsonファイル");
            bmCbx.Items.Add("chrome Bookmarkファイル(拡張子なし)");
            bmCbx.Items.Add("opera adrファイル");
            bmCbx.Items.Add("新規");
        }

        public TarDialog(ref cnf cnf) : this()
        {
            // c must be stored before the selection, because the change handler reads its default
            // paths from it.
            c = cnf;
            bmCbx.SelectedIndex = 0;
        }

        internal void init()
        {
            PsTbx.Text = c.ieps;
            bmCbx.SelectedIndex = 0;
        }

        private void bmCbx_SelectedIndexChanged(object s, EventArgs e)
        {
            // FilterIndex is 1-based, so indexes 1 to 5 select the matching pattern pair of the
            // open dialog's filter; index 6 puts a name for a new set in the text box instead of a
            // path.
            switch (((ComboBox)s).SelectedIndex)
            {
                case 1:
                    PsTbx.Text = c.ihps;
                    bmType = bType.IE_htm;
                    oFilDialg.FilterIndex = 1;
                    break;
                case 2:
                    PsTbx.Text = c.mfps;
                    bmType = bType.MF;
                    oFilDialg.FilterIndex = 2;
                    break;
                case 3:
                    PsTbx.Text = c.mjps;
                    bmType = bType.MF_json;
                    oFilDialg.FilterIndex = 3;
                    break;
                case 4:
                    PsTbx.Text = c.chps;
                    bmType = bType.CH;
                    oFilDialg.FilterIndex = 4;
                    break;
                case 5:
                    PsTbx.Text = c.opps;
                    bmType = bType.OP;
                    oFilDialg.FilterIndex = 5;
                    break;
                case 6:
                    PsTbx.Text = "新規のお気に入りセット";
                    bmType = bType.BR;
                    break;
                default:
                    PsTbx.Text = c.ieps;
                    bmType = bType.IE;
                    break;
            }
            // Browsing is disabled for a new set, which has no file or folder to pick.
            PsBtn.Enabled = bmType != bType.BR;
        }

        private void setType()
        {
            // Setting SelectedIndex raises the change handler, which overwrites PsTbx with the
            // configured path for that type; a bType with no case leaves the selection as it is.
            switch (bmType)
            {
                case bType.IE:
                    bmCbx.SelectedIndex = 0;
                    break;
                case bType.IE_htm:
                    bmCbx.SelectedIndex = 1;
                    break;
                case bType.MF:
                    bmCbx.SelectedIndex = 2;
                    break;
                case bType.MF_json:
                    bmCbx.SelectedIndex = 3;
                    break;
                case bType.CH:
                    bmCbx.SelectedIndex = 4;
                    break;
                case bType.OP:
                    bmCbx.SelectedIndex = 5;
                    break;
                case bType.BR:
                    bmCbx.SelectedIndex = 6;
                    break;
            }
        }

        internal void setType(bType b)
        {
            bmType = b;
            setType();
        }

        /// <summary>
        /// Sets path and type without touching the combo box, so the handler cannot replace the
        /// path; true means loading started or was not needed, not that the event has fired.
        /// </summary>
        public bool Request(string ps, bType b)
        {
            PsTbx.Text = ps;
            bmType = b;
            return SetWeb();
        }

        private void wb_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // A document lacking the bookmark doctype string, compared ignoring case, is rejected:
            // a visible form shows a message, a hidden one passes an OCException as the event's
            // Tag.
            if(wb.DocumentText.IndexOf("<!DOCTYPE NETSCAPE-Bookmark-file-1>", 0, StringComparison.CurrentCultureIgnoreCase) < 0)
            {
                if (Visible)
                {
                    msgbx.wshow(wb.DocumentTitle + "は、対応出来ないファイルです。", "解析に失敗しました。");
                }
                else
                {
                    if (cmplted != null)
                    {
                        cmplted(this, new TarEvntArg(new OCException(wb.DocumentTitle + "は、対応出来ないファイルです。指定し直してください。", "解析に失敗しました。"), bmType));
                    }
                }
                return;
            }
            // Accepted documents are reported only while the form is hidden; while it is visible,
            // nothing is raised.
            if (!Visible)
            {
                if (cmplted != null)
                {
                    cmplted(this, new TarEvntArg(wb.Document, bmType));
                }
            }
        }
        private bool SetWeb()
        {
            // Folder and new-set types need no loading, so they succeed without raising the event.
            switch (bmType)
            {
                case bType.IE:
                case bType.BR:
                    return true;
            }
            var p = PsTbx.Text;
            var fl = new FileInfo(p);
            if (!fl.Exists)
            {
                msgbx.wshow(p + " は存在しません。", "開始できません");
                return false;
            }
            // The extension is matched exactly, so any form not listed here, including other
            // letter cases, reaches the final false without a message.
            switch (fl.Extension)
            {
                case ".htm":
                case ".html":
                    //選択しているフォルダのファイルの拡張子に対応
                    //WebBrowser初期化
                    try
                    {
                        if (wb == null)
                        {
                            wb = new WebBrowser();
                            //コールバック設定
                            wb.DocumentCompleted += wbcmphndlr;
                        }
                        //URLに移動する
                        wb.Navigate(p);
                        // Navigation is asynchronous; the document arrives later through
                        // wb_DocumentCompleted.
                        return true;
                    }
                    catch (Exception e)
                    {
                        msgbx.eshow(p + " の読込に失敗しました。", "html解析失敗", e);
                    }
                    return false;
                // Json and extension-less files are not read here: the event carries a null Tag,
                // leaving bmType and Pas to identify the source.
                case ".json":
                case "":
                    try
                    {
                        if (cmplted != null)
                        {
                            cmplted(this, new TarEvntArg(null, bmType));
                        }
                        return true;
                    }
                    catch (Exception e)
                    {
                        msgbx.eshow(p + " の読込に失敗しました。", "json解析失敗", e);
                    }
                    return false;
                case ".adr":
                    try
                    {
                        // The whole file text is kept in adr and also passed as the event's Tag.
                        adr = File.ReadAllText(fl.FullName);
                        if (cmplted != null)
                        {
                            cmplted(this, new TarEvntArg(adr, bmType));
                        }
                        return true;
                    }
                    catch (Exception e)
                    {
                        msgbx.eshow(p + " の読込に失敗しました。", "adr解析失敗", e);
                    }
                    return false;
            }
            return false;
        }

        private void PsBtn_Click(object sender, EventArgs e)
        {
            if (bmCbx.SelectedIndex<1)
            {
                using (var l = new FolderBrowserDialog())
                {
                    l.Description = "お気に入り(*.urlファイル)が入っているフォルダを選択してください。";
                    l.SelectedPath = PsTbx.Text;
                    if (l.ShowDialog() == DialogResult.OK)
                    {
                        PsTbx.Text = l.SelectedPath;
                    }
                }
            }
            else
            {
                oFilDialg.InitialDirectory = Path.GetDirectoryName(PsTbx.Text);
                oFilDialg.FileName = Path.GetFileName(PsTbx.Text);
                if (oFilDialg.ShowDialog() == DialogResult.OK)
                {
                    // The index must be set before the text, because the change handler resets
                    // PsTbx to a configured path; choosing a .json file gives index 3 and MF_json,
                    // then the chosen path is restored.
                    bmCbx.SelectedIndex = SetBMT(Path.GetExtension(oFilDialg.FileName));
                    PsTbx.Text = oFilDialg.FileName;
                }
            }
        }

        private void CNBtn_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void OKBtn_Click(object sender, EventArgs e)
        {
            // SetWeb runs only when chk passes, and the dialog closes with OK only when loading
            // also started.
            if(chk() && SetWeb())
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private bool chk()
        {
            // IE needs an existing folder, BR only a non-empty name, and every other type an
            // existing file.
            switch(bmType)
            {
                case bType.IE:
                    if (Directory.Exists(PsTbx.Text))
                    {
                        return true;
                    }
                    msgbx.wshow("指定されたフォルダが存在しません。", "開始確認");
                    return false;
                case bType.BR:
                    if (!string.IsNullOrEmpty(PsTbx.Text))
                    {
                        return true;
                    }
                    msgbx.wshow("名前を指定してください。", "開始確認");
                    return false;
                default:
                    if (!File.Exists(PsTbx.Text))
                    {
                        msgbx.wshow("指定されたファイルが存在しません。", "開始確認");
                        return false;
                    }
                    break;
            }
            return true;
        }

        private void TarDialog_DragEnter(object sender, DragEventArgs e)
        {
            if(e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        private void TarDialog_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Effect == DragDropEffects.Copy)
            {
                // Only the first dropped path is used; as in PsBtn_Click, the index is set before
                // the text so the handler's default path gets overwritten.
                var f = (String[])e.Data.GetData(DataFormats.FileDrop);
                if (Directory.Exists(f[0]))
                {
                    this.bmCbx.SelectedIndex = 0;
                    this.PsTbx.Text = f[0];
                }
                if (File.Exists(f[0]))
                {
                    this.bmCbx.SelectedIndex = SetBMT(Path.GetExtension(f[0]));
                    this.PsTbx.Text = f[0];
                }
            }
        }

        /// <summary>
        /// bmType is set here as well as in the handler, because assigning an index equal to the
        /// current one raises no change event. For example, an empty extension gives CH and 4,
        /// ".adr" gives OP and 5, and ".txt" gives BR and 6, which disables browsing.
        /// </summary>
        private int SetBMT(string ex)
        {
            if(string.IsNullOrEmpty(ex))
            {
                this.bmType = bType.CH;
                return 4;
            }
            switch (ex)
            {
                case ".htm":
                    this.bmType = bType.IE_htm;
                    return 1;
                case ".html":
                    this.bmType = bType.MF;
                    return 2;
                case ".json":
                    this.bmType = bType.MF_json;
                    return 3;
                case ".adr":
                    this.bmType = bType.OP;
                    return 5;
            }
            this.bmType = bType.BR;
            return 6;
        }

        private IContainer components = null;
        private TextBox PsTbx;
        private Button PsBtn;
        private Label label1;
        private Button CNBtn;
        private Button OKBtn;
        private OpenFileDialog oFilDialg;
        private ComboBox bmCbx;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.PsTbx = new TextBox();
            this.PsBtn = new Button();
            this.label1 = new Label();
            this.CNBtn = new Button();
            this.OKBtn = new Button();
            this.oFilDialg = new OpenFileDialog();
            this.bmCbx = new ComboBox();
            this.SuspendLayout();
            // 
            // PsTbx
            // 
            this.PsTbx.Location = new Point(41, 116);
            this.PsTbx.Name = "PsTbx";
            this.PsTbx.Size = new Size(377, 25);
            this.PsTbx.TabIndex = 2;
            // 
            // PsBtn
            // 
            this.PsBtn.Location = new Point(424, 116);
            this.PsBtn.Name = "PsBtn";
            this.PsBtn.Size = new Size(50, 25);
            this.PsBtn.TabIndex = 3;
            this.PsBtn.Text = "参照";
            this.PsBtn.UseVisualStyleBackColor = true;
            this.PsBtn.Click += new EventHandler(this.PsBtn_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(38, 16);
            this.label1.Name = "label1";
            this.label1.Size = new Size(356, 18);
            this.label1.TabIndex = 6;
            this.label1.Text = "整理する対象を選択してください。（ドラッグ＆ドロップも可）";
            // 
            // CNBtn
            // 
            this.CNBtn.DialogResult = DialogResult.Cancel;
            this.CNBtn.Location = new Point(284, 200);
            this.CNBtn.Name = "CNBtn";
            this.CNBtn.Size = new Size(90, 30);
            this.CNBtn.TabIndex = 7;
            this.CNBtn.Text = "キャンセル";
            this.CNBtn.UseVisualStyleBackColor = true;
            this.CNBtn.Click += new EventHandler(this.CNBtn_Click);
            // 
            // OKBtn
            // 
            this.OKBtn.Location = new Point(384, 200);
            this.OKBtn.Name = "OKBtn";
            this.OKBtn.Size = new Size(90, 30);
            this.OKBtn.TabIndex = 8;
            this.OKBtn.Text = "OK";
            this.OKBtn.UseVisualStyleBackColor = true;
            this.OKBtn.Click += new EventHandler(this.OKBtn_Click);
            // 
            // oFilDialg
            // 
            this.oFilDialg.FileName = "Bookmarks";
            this.oFilDialg.Filter = "InternetExplorer|*.htm|FIreFox_html|*.html|FireFox_Json|*.json|chrome|Bookmarks|opera_addr|*.adr|すべて|*";
            this.oFilDialg.FilterIndex = 2;
            this.oFilDialg.RestoreDirectory = true;
            this.oFilDialg.Title = "お気に入りファイルを指定してください。";
            // 
            // bmCbx
            // 
            this.bmCbx.DropDownStyle = ComboBoxStyle.DropDownList;
            this.bmCbx.FormattingEnabled = true;
            this.bmCbx.ItemHeight = 18;
            this.bmCbx.Location = new Point(41, 59);
            this.bmCbx.Name = "bmCbx";
            this.bmCbx.Size = new Size(433, 26);
            this.bmCbx.TabIndex = 11;
            this.bmCbx.SelectedIndexChanged += new EventHandler(this.bmCbx_SelectedIndexChanged);
            // 
            // TarDialog
            // 
            this.AcceptButton = this.OKBtn;
            this.AllowDrop = true;
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.White;
            this.CancelButton = this.CNBtn;
            this.ClientSize = new Size(512, 267);
            this.Controls.Add(this.bmCbx);
            this.Controls.Add(this.OKBtn);
            this.Controls.Add(this.CNBtn);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.PsBtn);
            this.Controls.Add(this.PsTbx);
            this.Font = new Font("メイリオ", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Margin = new Padding(3, 4, 3, 4);
            this.Name = "TarDialog";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "対象選択";
            this.DragDrop += new DragEventHandler(this.TarDialog_DragDrop);
            this.DragEnter += new DragEventHandler(this.TarDialog_DragEnter);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
    /// <summary>
    /// Payload of loadCmplted: besides a document, Tag may hold an OCException for a rejected html
    /// file, the text of an adr file, or null for json and extension-less files.
    /// </summary>
    public class TarEvntArg : EventArgs
    {
        /// <summary>
        /// HtmlDocumentかJsonの確保済み配列
        /// </summary>
        public object Tag { get; set; }
        /// <summary>
        /// ブックマークの形式
        /// </summary>
        public bType bmType { get; set; }

        public TarEvntArg(object t, bType b)
        {
            Tag = t;
            bmType = b;
        }
    }
}
