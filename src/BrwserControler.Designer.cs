namespace OC {
    partial class BrwserControler {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.tips = new System.Windows.Forms.ToolTip(this.components);
            this.ubord = new System.Windows.Forms.FlowLayoutPanel();
            this.label2 = new System.Windows.Forms.Label();
            this.CBtn = new System.Windows.Forms.Button();
            this.F5Btn = new System.Windows.Forms.Button();
            this.RLnk = new System.Windows.Forms.LinkLabel();
            this.FnMbx = new OC.MTxBox();
            this.urMbx = new OC.MTxBox();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.slbl = new System.Windows.Forms.ToolStripStatusLabel();
            this.InfoPnl = new System.Windows.Forms.TableLayoutPanel();
            this.FCPnl = new System.Windows.Forms.SplitContainer();
            this.bgBtn = new System.Windows.Forms.Button();
            this.ggBtn = new System.Windows.Forms.Button();
            this.UCPnl = new System.Windows.Forms.SplitContainer();
            this.RCntnr = new System.Windows.Forms.SplitContainer();
            this.label1 = new System.Windows.Forms.Label();
            this.ubord.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.InfoPnl.SuspendLayout();
            this.FCPnl.Panel1.SuspendLayout();
            this.FCPnl.Panel2.SuspendLayout();
            this.FCPnl.SuspendLayout();
            this.UCPnl.Panel1.SuspendLayout();
            this.UCPnl.Panel2.SuspendLayout();
            this.UCPnl.SuspendLayout();
            this.RCntnr.Panel1.SuspendLayout();
            this.RCntnr.Panel2.SuspendLayout();
            this.RCntnr.SuspendLayout();
            this.SuspendLayout();
            // 
            // ubord
            // 
            this.ubord.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ubord.Controls.Add(this.label2);
            this.ubord.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ubord.Location = new System.Drawing.Point(0, 0);
            this.ubord.Margin = new System.Windows.Forms.Padding(0);
            this.ubord.MinimumSize = new System.Drawing.Size(0, 20);
            this.ubord.Name = "ubord";
            this.ubord.Padding = new System.Windows.Forms.Padding(10, 4, 0, 0);
            this.ubord.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.ubord.Size = new System.Drawing.Size(444, 30);
            this.ubord.TabIndex = 2;
            this.tips.SetToolTip(this.ubord, "URLを階層ごとに解析した結果です。青いリンクは正常にアクセスできます。");
            this.ubord.WrapContents = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(10, 4);
            this.label2.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 18);
            this.label2.TabIndex = 0;
            this.label2.Text = "解析結果";
            // 
            // CBtn
            // 
            this.CBtn.FlatAppearance.BorderSize = 0;
            this.CBtn.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(255, 192, 192);
            this.CBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CBtn.Image = global::OC.Properties.Resources.oc_stp;
            this.CBtn.Location = new System.Drawing.Point(26, 0);
            this.CBtn.Margin = new System.Windows.Forms.Padding(0);
            this.CBtn.Name = "CBtn";
            this.CBtn.Size = new System.Drawing.Size(25, 26);
            this.CBtn.TabIndex = 3;
            this.tips.SetToolTip(this.CBtn, "読み込みを中断します。");
            this.CBtn.UseVisualStyleBackColor = true;
            this.CBtn.Click += new System.EventHandler(this.CBtn_Click);
            // 
            // F5Btn
            // 
            this.F5Btn.FlatAppearance.BorderSize = 0;
            this.F5Btn.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(255, 192, 192);
            this.F5Btn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.F5Btn.Image = global::OC.Properties.Resources.oc_f5;
            this.F5Btn.Location = new System.Drawing.Point(0, 0);
            this.F5Btn.Margin = new System.Windows.Forms.Padding(0);
            this.F5Btn.Name = "F5Btn";
            this.F5Btn.Size = new System.Drawing.Size(25, 26);
            this.F5Btn.TabIndex = 2;
            this.tips.SetToolTip(this.F5Btn, "移動します。");
            this.F5Btn.UseVisualStyleBackColor = true;
            this.F5Btn.Click += new System.EventHandler(this.F5Btn_Click);
            // 
            // RLnk
            // 
            this.RLnk.AutoEllipsis = true;
            this.RLnk.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RLnk.Location = new System.Drawing.Point(0, 0);
            this.RLnk.Margin = new System.Windows.Forms.Padding(0);
            this.RLnk.Name = "RLnk";
            this.RLnk.Size = new System.Drawing.Size(374, 30);
            this.RLnk.TabIndex = 1;
            this.RLnk.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tips.SetToolTip(this.RLnk, "候補になりそうなURLです。");
            this.RLnk.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.Lnk_Click);
            // 
            // FnMbx
            // 
            this.FnMbx.BackColor = System.Drawing.Color.Transparent;
            this.FnMbx.Dock = System.Windows.Forms.DockStyle.Top;
            this.FnMbx.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FnMbx.Location = new System.Drawing.Point(0, 0);
            this.FnMbx.Margin = new System.Windows.Forms.Padding(0);
            this.FnMbx.Name = "FnMbx";
            this.FnMbx.Padding = new System.Windows.Forms.Padding(6, 0, 0, 0);
            this.FnMbx.ReadOnly = false;
            this.FnMbx.Size = new System.Drawing.Size(386, 26);
            this.FnMbx.TabIndex = 9;
            this.FnMbx.Title = "名前";
            this.tips.SetToolTip(this.FnMbx, "お気に入りの名前：左のボタンで表示中の名前が反映します。");
            this.FnMbx.MClick += new System.EventHandler(this.FnMbx_MClick);
            this.FnMbx.Enterd += new System.EventHandler(this.FnMbx_Enterd);
            // 
            // urMbx
            // 
            this.urMbx.BackColor = System.Drawing.Color.Transparent;
            this.urMbx.Dock = System.Windows.Forms.DockStyle.Top;
            this.urMbx.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.urMbx.Location = new System.Drawing.Point(0, 0);
            this.urMbx.Margin = new System.Windows.Forms.Padding(0);
            this.urMbx.Name = "urMbx";
            this.urMbx.Padding = new System.Windows.Forms.Padding(6, 0, 0, 0);
            this.urMbx.ReadOnly = false;
            this.urMbx.Size = new System.Drawing.Size(386, 26);
            this.urMbx.TabIndex = 11;
            this.urMbx.Tag = "";
            this.urMbx.Title = "URL";
            this.tips.SetToolTip(this.urMbx, "お気に入りのURL：左のボタンで表示中のURLが反映します。");
            this.urMbx.MClick += new System.EventHandler(this.urMbx_MClick);
            this.urMbx.Enterd += new System.EventHandler(this.urMbx_Enterd);
            // 
            // statusStrip1
            // 
            this.statusStrip1.AutoSize = false;
            this.statusStrip1.GripMargin = new System.Windows.Forms.Padding(0);
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.slbl});
            this.statusStrip1.Location = new System.Drawing.Point(0, 120);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(444, 20);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.TabIndex = 7;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // slbl
            // 
            this.slbl.AutoSize = false;
            this.slbl.Margin = new System.Windows.Forms.Padding(10, 1, 0, 1);
            this.slbl.Name = "slbl";
            this.slbl.Size = new System.Drawing.Size(419, 18);
            this.slbl.Spring = true;
            this.slbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // InfoPnl
            // 
            this.InfoPnl.ColumnCount = 1;
            this.InfoPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.InfoPnl.Controls.Add(this.ubord, 0, 0);
            this.InfoPnl.Controls.Add(this.FCPnl, 0, 2);
            this.InfoPnl.Controls.Add(this.UCPnl, 0, 3);
            this.InfoPnl.Controls.Add(this.RCntnr, 0, 1);
            this.InfoPnl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.InfoPnl.Location = new System.Drawing.Point(0, 0);
            this.InfoPnl.Name = "InfoPnl";
            this.InfoPnl.RowCount = 4;
            this.InfoPnl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.InfoPnl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.InfoPnl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.InfoPnl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.InfoPnl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.InfoPnl.Size = new System.Drawing.Size(444, 120);
            this.InfoPnl.TabIndex = 8;
            // 
            // FCPnl
            // 
            this.FCPnl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FCPnl.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.FCPnl.Location = new System.Drawing.Point(0, 60);
            this.FCPnl.Margin = new System.Windows.Forms.Padding(0);
            this.FCPnl.Name = "FCPnl";
            // 
            // FCPnl.Panel1
            // 
            this.FCPnl.Panel1.Controls.Add(this.FnMbx);
            // 
            // FCPnl.Panel2
            // 
            this.FCPnl.Panel2.Controls.Add(this.bgBtn);
            this.FCPnl.Panel2.Controls.Add(this.ggBtn);
            this.FCPnl.Size = new System.Drawing.Size(444, 30);
            this.FCPnl.SplitterDistance = 386;
            this.FCPnl.TabIndex = 0;
            // 
            // bgBtn
            // 
            this.bgBtn.FlatAppearance.BorderSize = 0;
            this.bgBtn.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(255, 192, 192);
            this.bgBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bgBtn.Location = new System.Drawing.Point(26, 0);
            this.bgBtn.Margin = new System.Windows.Forms.Padding(0);
            this.bgBtn.Name = "bgBtn";
            this.bgBtn.Size = new System.Drawing.Size(25, 26);
            this.bgBtn.TabIndex = 1;
            this.bgBtn.UseVisualStyleBackColor = true;
            this.bgBtn.Click += new System.EventHandler(this.bgBtn_Click);
            // 
            // ggBtn
            // 
            this.ggBtn.FlatAppearance.BorderSize = 0;
            this.ggBtn.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(255, 192, 192);
            this.ggBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ggBtn.Location = new System.Drawing.Point(0, 0);
            this.ggBtn.Margin = new System.Windows.Forms.Padding(0);
            this.ggBtn.Name = "ggBtn";
            this.ggBtn.Size = new System.Drawing.Size(25, 26);
            this.ggBtn.TabIndex = 0;
            this.ggBtn.UseVisualStyleBackColor = true;
            this.ggBtn.Click += new System.EventHandler(this.ggBtn_Click);
            // 
            // UCPnl
            // 
            this.UCPnl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.UCPnl.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.UCPnl.Location = new System.Drawing.Point(0, 90);
            this.UCPnl.Margin = new System.Windows.Forms.Padding(0);
            this.UCPnl.Name = "UCPnl";
            // 
            // UCPnl.Panel1
            // 
            this.UCPnl.Panel1.Controls.Add(this.urMbx);
            // 
            // UCPnl.Panel2
            // 
            this.UCPnl.Panel2.Controls.Add(this.CBtn);
            this.UCPnl.Panel2.Controls.Add(this.F5Btn);
            this.UCPnl.Size = new System.Drawing.Size(444, 30);
            this.UCPnl.SplitterDistance = 386;
            this.UCPnl.TabIndex = 12;
            // 
            // RCntnr
            // 
            this.RCntnr.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RCntnr.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.RCntnr.IsSplitterFixed = true;
            this.RCntnr.Location = new System.Drawing.Point(0, 30);
            this.RCntnr.Margin = new System.Windows.Forms.Padding(0);
            this.RCntnr.MinimumSize = new System.Drawing.Size(0, 20);
            this.RCntnr.Name = "RCntnr";
            // 
            // RCntnr.Panel1
            // 
            this.RCntnr.Panel1.Controls.Add(this.label1);
            // 
            // RCntnr.Panel2
            // 
            this.RCntnr.Panel2.Controls.Add(this.RLnk);
            this.RCntnr.Size = new System.Drawing.Size(444, 30);
            this.RCntnr.SplitterDistance = 66;
            this.RCntnr.TabIndex = 13;
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Margin = new System.Windows.Forms.Padding(0);
            this.label1.Name = "label1";
            this.label1.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.label1.Size = new System.Drawing.Size(66, 30);
            this.label1.TabIndex = 0;
            this.label1.Text = "修正候補";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // BrwserControler
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.InfoPnl);
            this.Controls.Add(this.statusStrip1);
            this.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "BrwserControler";
            this.Size = new System.Drawing.Size(444, 140);
            this.ubord.ResumeLayout(false);
            this.ubord.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.InfoPnl.ResumeLayout(false);
            this.FCPnl.Panel1.ResumeLayout(false);
            this.FCPnl.Panel2.ResumeLayout(false);
            this.FCPnl.ResumeLayout(false);
            this.UCPnl.Panel1.ResumeLayout(false);
            this.UCPnl.Panel2.ResumeLayout(false);
            this.UCPnl.ResumeLayout(false);
            this.RCntnr.Panel1.ResumeLayout(false);
            this.RCntnr.Panel2.ResumeLayout(false);
            this.RCntnr.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ToolTip tips;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel slbl;
        private System.Windows.Forms.TableLayoutPanel InfoPnl;
        private System.Windows.Forms.FlowLayoutPanel ubord;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.SplitContainer FCPnl;
        private MTxBox FnMbx;
        private System.Windows.Forms.Button bgBtn;
        private System.Windows.Forms.Button ggBtn;
        private System.Windows.Forms.SplitContainer UCPnl;
        private MTxBox urMbx;
        private System.Windows.Forms.Button CBtn;
        private System.Windows.Forms.Button F5Btn;
        private System.Windows.Forms.SplitContainer RCntnr;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.LinkLabel RLnk;
    }
}
