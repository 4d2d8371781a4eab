/*
 * Shows a fixed-size error dialog and provides static wrappers around MessageBox. eshow builds the
 * dialog, sets its title, and fills a read-only text box with the caller's message and the whole
 * exception chain. It then shows the dialog modally and disposes it when it closes. From the
 * dialog, the user can save that text as a report file or open a pre-filled mail draft; both
 * reports start from the window title, the product name and version, and the OS string. If either
 * action fails, a plain error box is shown instead of an exception escaping the handler.
 */
#define notest

using OC.Properties;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Xml.XPath;

namespace OC
{
    public class msgbx : Form
    {
        private IContainer components;
        private Label label1;
        private TextBox tbx;
        private LinkLabel maillnk;
        private Button clsBtn;
        private Label label2;
        private Label label3;
        private LinkLabel SVLnk;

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
            this.label1 = new System.Windows.Forms.Label();
            this.tbx = new System.Windows.Forms.TextBox();
            this.maillnk = new System.Windows.Forms.LinkLabel();
            this.clsBtn = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.SVLnk = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(30, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(416, 36);
            this.label1.TabIndex = 0;
            this.label1.Text = "御迷惑をお掛けしております。問題が発生したため処理を中断致しました。\r\n以下メッセージにヒントがあるかも知れません。ご一読ください。";
            // 
            // tbx
            // 
            this.tbx.Location = new System.Drawing.Point(32, 69);
            this.tbx.Multiline = true;
            this.tbx.Name = "tbx";
            this.tbx.ReadOnly = true;
            this.tbx.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbx.Size = new System.Drawing.Size(582, 232);
            this.tbx.TabIndex = 1;
            // 
            // maillnk
            // 
            this.maillnk.AutoSize = true;
            this.maillnk.Location = new System.Drawing.Point(29, 313);
            this.maillnk.Name = "maillnk";
            this.maillnk.Size = new System.Drawing.Size(211, 18);
            this.maillnk.TabIndex = 3;
            this.maillnk.TabStop = true;
            this.maillnk.Text = "EvlaRen にメールで報告する";
            this.maillnk.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.maillnk_LinkClicked);
            // 
            // clsBtn
            // 
            this.clsBtn.Location = new System.Drawing.Point(517, 337);
            this.clsBtn.Name = "clsBtn";
            this.clsBtn.Size = new System.Drawing.Size(97, 30);
            this.clsBtn.TabIndex = 4;
            this.clsBtn.Text = "閉じる";
            this.clsBtn.UseVisualStyleBackColor = true;
            this.clsBtn.Click += new System.EventHandler(this.clsBtn_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(29, 331);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(296, 36);
            this.label2.TabIndex = 5;
            this.label2.Text = "メールが起動しますので送信ください。\r\n返信が必要な場合は、お名前と状況を追記願います。";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(363, 331);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(116, 36);
            this.label3.TabIndex = 9;
            this.label3.Text = "エラーメッセージを\r\n保存します。";
            // 
            // SVLnk
            // 
            this.SVLnk.AutoSize = true;
            this.SVLnk.Location = new System.Drawing.Point(363, 313);
            this.SVLnk.Name = "SVLnk";
            this.SVLnk.Size = new System.Drawing.Size(32, 18);
            this.SVLnk.TabIndex = 8;
            this.SVLnk.TabStop = true;
            this.SVLnk.Text = "保存";
            this.SVLnk.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.SVLnk_LinkClicked);
            // 
            // msgbx
            // 
            this.AcceptButton = this.clsBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(647, 386);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.SVLnk);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.clsBtn);
            this.Controls.Add(this.maillnk);
            this.Controls.Add(this.tbx);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "msgbx";
            this.Text = "例外により処理を中断しました。";
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        /// <summary>
        /// This is the only constructor that builds the controls; eshow uses it. The err argument
        /// is not read.
        /// </summary>
        public msgbx(bool err)
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Calls no InitializeComponent, so every control field stays null on an instance built
        /// this way.
        /// </summary>
        private msgbx()
        { }



        private void clsBtn_Click(object sender, EventArgs e)
            => this.Close();

        /// <summary>
        /// The default file name carries the current time, for example OCErr_ followed by
        /// yyyyMMdd_HHmmss and .txt. Product name and version are joined with no separator. The
        /// leading "Microsoft Windows " is stripped from the OS string. A failure in either the
        /// dialog or the write shows only the exception's Message.
        /// </summary>
        private void SVLnk_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                using (var sfd = new SaveFileDialog())
                {
                    sfd.Title = "エラーレポートの保存場所を指定してください。";
                    sfd.FileName = "OCErr_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".txt";
                    if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        System.IO.File.WriteAllText(sfd.FileName
                            , "[エラーレポート:" + this.Text + "]\r\n"
                            + "[" + Application.ProductName + Application.ProductVersion + "]\r\n"
                            + "[OS:" + Environment.OSVersion.ToString().Replace("Microsoft Windows ", null) + "]\r\n"
                            + "＜システムメッセージ＞\r\n" + this.tbx.Text);
                    }
                }
            }
            catch (Exception esv)
            {
                eshw("エラーレポートの保存に失敗しました。\r\n" + esv.Message, "レポート保存に失敗");
            }
        }

        /// <summary>
        /// The finally block puts the cursor back even when launching the mail client throws.
        /// Unlike the save handler, the failure text here is the full exception ToString.
        /// </summary>
        private void maillnk_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            try
            {
                mto("発生状況などを追記頂けると助かります。\r\n"
                         + "＜使用時の状況＞\r\n\r\n\r\n"
                         + "＜返信希望＞\r\n"
                         + "希望する(お名前：)　／　希望しない\r\n"
                         + "[OS:" + Environment.OSVersion.ToString().Replace("Microsoft Windows ", null) + "]\r\n"
                         + "＜システムメッセージ＞\r\n" + this.tbx.Text

                         , Application.ProductName + Application.ProductVersion + "_エラーレポート[" + this.Text + "]");
            }
            catch (Exception eml)
            {
                eshw("メール送信に失敗しました。\r\n" + eml.ToString(), "エラー報告の失敗");
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }

        }

        /// <summary>
        /// Shortens stack-trace text so it fits in a mailto URI. Each frame prefix becomes an
        /// arrow, then namespaces after an arrow are abbreviated. "→System.Windows.Forms" must be
        /// replaced before "→System", otherwise it would come out as "→S.Windows.Forms". Spaces
        /// become underscores before UrlEncode, so the result never contains '+'.
        /// </summary>
        private static string mEnc(string msg)
        {
            var x = msg.Replace("   場所 ", "→");
            x = x.Replace("→OC.", "→");
            x = x.Replace("→System.Windows.Forms","→SWF");
            x = x.Replace("→System", "→S");
            x = x.Replace("→Microsoft", "→M");
            return System.Web.HttpUtility.UrlEncode(x.Replace(" ", "_"), System.Text.Encoding.Default);
        }

        /// <summary>
        /// Hands the URI to the shell, which opens the default mail handler. Any exception goes
        /// back to the caller.
        /// </summary>
        private static void mto(string msg, string subj)
        {
            System.Diagnostics.Process.Start("mailto:support@evlaren.example?subject=" + mEnc(subj) + "&body=" + mEnc(msg));
        }


        private static void eshw(string msg, string title)
        {
            System.Windows.Forms.MessageBox.Show(msg, title, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
        }
        /// <summary>
        /// The using block disposes the dialog once ShowDialog returns. The text box receives the
        /// message, a blank line, then ExStr's output.
        /// </summary>
        internal static void eshow(string msg, string title, Exception x)
        {
            using (var m = new msgbx(true))
            {
                m.Text = title;
                m.tbx.Text = msg + "\r\n\r\n" + ExStr(x);
                m.ShowDialog();
            }
        }

        /// <summary>
        /// Recurses down InnerException, adding a header before each nested level. The recursion
        /// stops at the first exception with no inner one.
        /// </summary>
        private static string ExStr(Exception x)
        {
            string s;
            s = x.ToString();
            if (x.InnerException != null)
            {
                s += "\r\n\r\n[呼出元エラー]\r\n" + ExStr(x.InnerException);
            }
            return s;
        }

        internal static void ishow(string msg, string title)
        {
            System.Windows.Forms.MessageBox.Show(msg, title, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
        }
        internal static void wshow(string msg, string title)
        {
            System.Windows.Forms.MessageBox.Show(msg, title, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            
        }
        /// <summary>
        /// Returns true only for Yes.
        /// </summary>
        internal static bool ynshow(string msg, string title)
        {
            return System.Windows.Forms.MessageBox.Show(msg, title, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes;
        }

        /// <summary>
        /// Cancel or closing the box returns false.
        /// </summary>
        internal static bool okshow(string msg, string title)
        {
            return System.Windows.Forms.MessageBox.Show(msg, title, System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.OK;
        }

        /// <summary>
        /// Returns the raw DialogResult so the caller can tell No from Cancel.
        /// </summary>
        internal static System.Windows.Forms.DialogResult wync(string msg, string title)
        {
            return System.Windows.Forms.MessageBox.Show(msg, title, System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Warning);
        }

    }//class
}
