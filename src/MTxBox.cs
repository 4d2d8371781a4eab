/*
 * A captioned text box with an apply button that is enabled only while the box is editable and its
 * text differs from a stored default. DefSet, Reset and Clear change the default, each text or
 * read-only change rechecks the button through chk, and the control raises MClick for the button
 * and Enterd for the Enter key.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace OC {
    //見出しと反映ボタンつきのテキストボックス
    public class MTxBox : UserControl {
        Label tl;
        TextBox tb;
        Button bt;
        string dt = "";

        public event EventHandler MClick;   //反映ボタン
        public event EventHandler Enterd;   //Enterキー

        public MTxBox() {
            tl = new Label();
            tb = new TextBox();
            bt = new Button();
            tl.Dock = DockStyle.Left;
            tl.Width = 45;
            tl.TextAlign = ContentAlignment.MiddleLeft;
            bt.Dock = DockStyle.Left;
            bt.Width = 25;
            bt.Text = "←";
            bt.Enabled = false;
            bt.Click += (s, e) => { if (MClick != null) MClick(this, e); };
            tb.Dock = DockStyle.Fill;
            tb.TextChanged += (s, e) => chk();
            tb.KeyDown += (s, e) => {
                if (e.KeyCode != Keys.Enter) return;
                // Suppressing the key press keeps Enter from reaching the single-line box, so it
                // does not beep.
                e.SuppressKeyPress = true;
                if (Enterd != null) Enterd(this, e);
            };
            // Docking is laid out from the last control added, so tl takes the left edge, bt sits
            // next to it, and tb fills the rest.
            Controls.Add(tb);
            Controls.Add(bt);
            Controls.Add(tl);
        }

        public string Title { get { return tl.Text; } set { tl.Text = value; } }
        public bool ReadOnly { get { return tb.ReadOnly; } set { tb.ReadOnly = value; chk(); } }
        [Browsable(true)]
        public override string Text { get { return tb.Text; } set { tb.Text = value; } }
        //既定の文字列
        public string DefText { get { return dt; } }

        public void DefSet(string t, bool ro) {
            dt = t ?? "";
            tb.Text = dt;
            ReadOnly = ro;
        }
        //今の文字列を既定に
        public void Reset() {
            dt = tb.Text;
            chk();
        }
        public void Clear() { DefSet("", false); }

        void chk() { bt.Enabled = !tb.ReadOnly && tb.Text != dt; }
    }
}
