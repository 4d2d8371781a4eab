using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace OC {
    //設定と作業状態
    public class cnf {
        #region 画面
        public Rectangle Bounds { get; set; }
        public Rectangle ieBounds { get; set; }
        public FormWindowState win { get; set; }
        public int Rdis { get; set; }
        public int Edis { get; set; }
        public bool RShow { get; set; }
        public bool RMax { get; set; }
        #endregion
        #region 最近のパス
        public string ieps { get; set; }
        public string ihps { get; set; }
        public string mfps { get; set; }
        public string mjps { get; set; }
        public string chps { get; set; }
        public string opps { get; set; }
        public string svps { get; set; }
        #endregion
        #region 作業
        public Collection<tpn> TV { get; set; }
        public rtn Cr { get; set; }
        public rtn Wr { get; set; }
        public ocn Tr { get; set; }
        public Collection<string> Fstrs { get; set; }
        #endregion

        public cnf() { init(); }

        //最近のパスを登録
        public void setPas(bType b, string p) {
            switch (b) {
                case bType.IE: ieps = p; break;
                case bType.IE_htm: ihps = p; break;
                case bType.MF: mfps = p; break;
                case bType.MF_json: mjps = p; break;
                case bType.CH: chps = p; break;
                case bType.OP: opps = p; break;
            }
        }

        //画面の初期値
        public void Vini() {
            Bounds = new Rectangle(100, 50, 480, 620);
            ieBounds = new Rectangle(600, 50, 800, 600);
            win = FormWindowState.Normal;
            Rdis = 197;
            Edis = 390;
            RShow = false;
            RMax = false;
        }

        //すべて初期値
        public void init() {
            Vini();
            ieps = Environment.GetFolderPath(Environment.SpecialFolder.Favorites);
            ihps = mfps = mjps = chps = opps = "";
            svps = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            TV = new Collection<tpn>();
            Cr = Wr = null;
            Tr = null;
            Fstrs = new Collection<string>();
        }
    }
}
