/*
 * Holds the data of one favourite link file in a form XmlSerializer can write: folder, name,
 * extension, URL, timestamps, icon data and a read-only flag. Constructors fill it from a new
 * entry, from a file on disk or from older data layouts. The UD methods change name, URL and icon,
 * and OldName keeps the name from before renaming.
 */
using System;
using System.Xml.Serialization;


namespace OC {
    public class ocFav {
        #region 情報格納方式
        [XmlIgnore]
        public Uri Url { get; set; }
        /// <summary>
        /// Url is skipped by the serializer and carried through this string; a null or empty value
        /// leaves Url unchanged on load.
        /// </summary>
        public string XmlUrl {
            get { return Url == null ? null : Url.OriginalString; }
            set { if(!String.IsNullOrEmpty(value)) Url = new Uri(value); }
        }
        public string OldName { get; set; } //再変更されたときに編集前の名前を登録する
        internal string Pas { get { return System.IO.Path.Combine(Dir, FileName); } }
        /// <summary>
        /// Path from before the latest renames; e.g. Dir f, OldName a, Name b and Ext null give
        /// f\a.url, while Pas gives f\b.url.
        /// </summary>
        internal string rPas { get { return System.IO.Path.Combine(Dir, (OldName ?? Name) + (Ext ?? ".url")); } }
        public string Dir { get; set; }
        public string Name { get; set; }
        public string Ext { get; set; }//nullの時".url"
        internal string FileName { get { return Name + (Ext ?? ".url"); } }
        public DateTime Crate { get; set; }
        public DateTime Modif { get; set; }
        public DateTime Laccs { get; set; }
        public string IcnUrl { get; set; }
        public string Icn64 { get; set; }
        public string RAW { get; set; }
        public bool ReadOnly { get; set; }
        #endregion

        //初期
        public ocFav() {}
        //詳細設定
        private ocFav(string dr, string nm, string ex, Uri ur, DateTime cr, DateTime mf, DateTime la, string iur) {
            Dir = dr; Name = nm; Ext = ex; Url = ur; Crate = cr; Modif = mf; Laccs = la; IcnUrl = iur;}
        //from追加時
        public ocFav(string nm) {
            Name = nm;
            DateTime now = DateTime.Now;
            Crate = now;
            Modif = now;
            Laccs = now;
            Dir = string.Empty;
            Url = new Uri("http://products.example/OC");
        }
        //from新者b保存
        public ocFav(System.IO.FileInfo fi, string ur, string iur, bool ro) : this (fi.DirectoryName, System.IO.Path.GetFileNameWithoutExtension(fi.Name), fi.Extension ?? ".url",
            new Uri(ur), fi.CreationTime, fi.LastWriteTime, fi.LastAccessTime, iur){ ReadOnly = ro; }
        //from旧3
        public ocFav(string nm, string ur, DateTime cr, DateTime mf, DateTime la) : this(null, nm, null,
            new Uri(ur), cr, mf, la, null) { }
        //from旧4
        public ocFav(string nm, Uri ur, DateTime cr, DateTime mf, DateTime la, string iu, string rw, bool ro) : this(null, nm, null,
            ur, cr, mf, la, iu) { RAW = rw; ReadOnly = ro; }
        //from旧5
        public ocFav(string nm, string ur, DateTime cr, DateTime mf, string iur, string icn, string rw, bool ro) : this(null, nm, null,
            new Uri(ur), cr, mf, mf, iur) { Icn64 = icn; RAW = rw; ReadOnly = ro; }

        #region 情報編集
        #region 名前編集
        public void UDN(string nm) {//UpdateName
            // Only the first rename records OldName, so later renames keep the name from before
            // the first one until RnSet clears it.
            if(string.IsNullOrEmpty(OldName)) OldName = Name;
            Name = nm;
        }
        #endregion
        #region URL変更
        public void UDU(Uri ur) {//UpdateUrl
            // Read-only favourites keep their URL and timestamps.
            if (ReadOnly) return;
            Url = ur;
            Modif = DateTime.Now;
            Laccs = Modif;
        }
        #endregion
        #region アイコン変更
        public bool IcnChk { get; set; }
        public void UDI(string ir, string icn) { IcnUrl = ir; Icn64 = icn; }
        #endregion
        #endregion
        #region 初期化、または編集単位外部操作用
        /// <summary>
        /// MemberwiseClone is shallow, but with only string, Uri, DateTime and bool members,
        /// setting the copy's properties leaves the original intact.
        /// </summary>
        internal ocFav Cpy() { return (ocFav)MemberwiseClone(); }
        //編集単位外部操作用
        public void DirUD(string dr) { Dir = dr; }
        public void RnSet() { OldName = null; }
        #endregion
    }
}
