/*
 * Modal dialog that asks where, and in which format, a bookmark set should be saved. The combo box
 * selection drives it: its change handler sets BookMark and calls nwps, which rebuilds the
 * proposed path in PsTbx from SVDir, the base name nm and the format's extension. The browse
 * button picks a folder or a file and feeds the result back into SVDir. OK closes with
 * DialogResult.OK only when chk accepts the path, after which callers read Pas and BookMark.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace OC
{
    public class SVDialog : Form
    {
        /// <summary>
        /// Base file name without extension, taken from the caller in ShowDialog and replaced by a
        /// default in nwps when empty.
        /// </summary>
        string nm;

        public string Pas { get => PsTbx.Text; }
        public bType BookMark { get; set; }
        public string SVDir { get; set; }

        public SVDialog()
        {
            InitializeComponent();
            bmCbxMake();
        }

        /// <summary>
        /// SVDir must be set before SelectedIndex, because selecting index 0 raises the change
        /// handler, which calls nwps and combines SVDir into the path.
        /// </summary>
        public SVDialog(ref cnf cnf) : this()
        {
            SVDir = cnf.svps;
            bmCbx.SelectedIndex = 0;
        }

        internal void init()
        {
            BookMark = bType.IE;
            bmCbx.SelectedIndex = 0;
        }

        internal DialogResult ShowDialog(string n, bType bm, string lt)
        {
            // Resetting to -1 first makes the assignment below a real change, so the handler runs
            // again and rebuilds the path with the new nm even when the format matches the
            // previous call.
            bmCbx.SelectedIndex = -1;
            nm = Path.GetFileNameWithoutExtension(n);
            sLbl.Text = lt;

            // Any type other than IE_htm and MF falls back to index 0, the folder format.
            switch (bm)
            {
                case bType.IE_htm:
                    bmCbx.SelectedIndex = 1;
                    break;
                case bType.MF:
                    bmCbx.SelectedIndex = 2;
                    break;
                default:
                    bmCbx.SelectedIndex = 0;
                    break;
            }
            return base.ShowDialog();
        }

        internal DialogResult ShowDialog(ocNode n, bType bm, string lt)
        {
            return ShowDialog(n.Text, bm, lt);
        }

        private void bmCbxMake()
        {
            bmCbx.Items.Add("Internet Explorer お気に入りフォルダ");
            bmCbx.Items.Add("Internet Explorer エクスポートファイル");
            bmCbx.Items.Add("Mozzila FireFox Bookmarks.html");
        }

        private void bmCbx_SelectedIndexChanged(object s, EventArgs e)
        {
            // Index 0, and -1 during the reset in ShowDialog, both land in default, giving
            // BookMark IE and a path with no extension.
            switch (((ComboBox)s).SelectedIndex)            
            {
                case 1:
                    BookMark = bType.IE_htm;
                    nwps("htm");
                    break;
                case 2:
                    BookMark = bType.MF;
                    nwps("html");
                    break;
                default:
                    BookMark = bType.IE;
                    nwps("");
                    break;
            }
        }
        
        private void nwps(string ex)
        {
            if(string.IsNullOrEmpty(nm))
            {
                nm = "とても新しいお気に入り";
            }
            svFDlg.FileName = nm;
            svFDlg.DefaultExt = ex;
            // With ex "htm" and nm "Links", the filter becomes "htmファイル|*.htm" and the path
            // SVDir\Links.htm; with an empty ex the filter is cleared and the path names a folder.
            svFDlg.Filter = string.IsNullOrEmpty(ex) ? "" : ex + "ファイル|*." + ex;
            PsTbx.Text = Path.Combine(SVDir, nm + (string.IsNullOrEmpty(ex) ? "" : "." + ex));
        }

        private void PsBtn_Click(object sender, EventArgs e)
        {
            // Indexes 0 and -1 are the folder format, so a folder picker is used and nwps rebuilds
            // the path under the new SVDir; other formats use the save dialog.
            if(bmCbx.SelectedIndex<1)
            {
                using (var l = new FolderBrowserDialog())
                {
                    l.Description = "お気に入りセット(*urlファイル)を保存するフォルダを選択してください。";
                    l.ShowNewFolderButton = true;
                    l.SelectedPath = SVDir;
                    if (l.ShowDialog() == DialogResult.OK)
                    {
                        SVDir = l.SelectedPath;
                        nwps("");
                    }
                }
            }
            else
            {
                if(svFDlg.ShowDialog()==DialogResult.OK)
                {
                    PsTbx.Text = svFDlg.FileName;
                    // SVDir follows the chosen file's folder, so a later format change rebuilds
                    // the path there, still using nm as the base name.
                    SVDir = Path.GetDirectoryName(PsTbx.Text);
                }
            }
        }

        private void CNBtn_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void OKBtn_Click(object sender, EventArgs e)
        {
            if (chk())
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private bool chk()
        {
            // Only emptiness is checked, not whether the location exists.
            if (!string.IsNullOrEmpty(PsTbx.Text))
            {
                return true;
            }
            else
            {
                msgbx.wshow("保存先を指定してください。", "開始確認");
                return false;
            }
        }

        private IContainer components = null;
        private TextBox PsTbx;
        private Button PsBtn;
        private Button CNBtn;
        private Button OKBtn;
        private ComboBox bmCbx;
        private Label sLbl;
        private SaveFileDialog svFDlg;
        private Label label1;
        private Label label2;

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
            this.CNBtn = new Button();
            this.OKBtn = new Button();
            this.bmCbx = new ComboBox();
            this.sLbl = new Label();
            this.svFDlg = new SaveFileDialog();
            this.label1 = new Label();
            this.label2 = new Label();
            this.SuspendLayout();
            // 
            // PsTbx
            // 
            this.PsTbx.Location = new Point(41, 151);
            this.PsTbx.Name = "PsTbx";
            this.PsTbx.Size = new Size(377, 25);
            this.PsTbx.TabIndex = 2;
            // 
            // PsBtn
            // 
            this.PsBtn.Location = new Point(424, 151);
            this.PsBtn.Name = "PsBtn";
            this.PsBtn.Size = new Size(50, 25);
            this.PsBtn.TabIndex = 3;
            this.PsBtn.Text = "参照";
            this.PsBtn.UseVisualStyleBackColor = true;
            this.PsBtn.Click += new EventHandler(this.PsBtn_Click);
            // 
            // CNBtn
            // 
            this.CNBtn.DialogResult = DialogResult.Cancel;
            this.CNBtn.Location = new Point(284, 205);
            this.CNBtn.Name = "CNBtn";
            this.CNBtn.Size = new Size(90, 30);
            this.CNBtn.TabIndex = 7;
            this.CNBtn.Text = "キャンセル";
            this.CNBtn.UseVisualStyleBackColor = true;
            this.CNBtn.Click += new EventHandler(this.CNBtn_Click);
            // 
            // OKBtn
            // 
            this.OKBtn.Location = new Point(384, 205);
            this.OKBtn.Name = "OKBtn";
            this.OKBtn.Size = new Size(90, 30);
            this.OKBtn.TabIndex = 8;
            this.OKBtn.Text = "OK";
            this.OKBtn.UseVisualStyleBackColor = true;
            this.OKBtn.Click += new EventHandler(this.OKBtn_Click);
            // 
            // bmCbx
            // 
            this.bmCbx.DropDownStyle = ComboBoxStyle.DropDownList;
            this.bmCbx.FormattingEnabled = true;
            this.bmCbx.ItemHeight = 18;
            this.bmCbx.Location = new Point(41, 87);
            this.bmCbx.Name = "bmCbx";
            this.bmCbx.Size = new Size(433, 26);
            this.bmCbx.TabIndex = 11;
            this.bmCbx.SelectedIndexChanged += new EventHandler(this.bmCbx_SelectedIndexChanged);
            // 
            // sLbl
            // 
            this.sLbl.AutoSize = true;
            this.sLbl.Location = new Point(38, 21);
            this.sLbl.Name = "sLbl";
            this.sLbl.Size = new Size(0, 18);
            this.sLbl.TabIndex = 9;
            // 
            // svFDlg
            // 
            this.svFDlg.OverwritePrompt = false;
            this.svFDlg.RestoreDirectory = true;
            this.svFDlg.Title = "ファイル名を指定してください。";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(38, 66);
            this.label1.Name = "label1";
            this.label1.Size = new Size(296, 18);
            this.label1.TabIndex = 6;
            this.label1.Text = "保存する「お気に入りの形式」を選択してください。";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(38, 130);
            this.label2.Name = "label2";
            this.label2.Size = new Size(56, 18);
            this.label2.TabIndex = 12;
            this.label2.Text = "保存場所";
            // 
            // SVDialog
            // 
            this.AcceptButton = this.OKBtn;
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.White;
            this.CancelButton = this.CNBtn;
            this.ClientSize = new Size(512, 267);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.bmCbx);
            this.Controls.Add(this.sLbl);
            this.Controls.Add(this.OKBtn);
            this.Controls.Add(this.CNBtn);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.PsBtn);
            this.Controls.Add(this.PsTbx);
            this.Font = new Font("メイリオ", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Margin = new Padding(3, 4, 3, 4);
            this.Name = "SVDialog";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "保存選択";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
