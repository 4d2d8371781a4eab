using System;
using System.Xml.Serialization;

namespace OC {
    //URL解析の一段
    public class ocuf {
        public string title { get; set; }
        [XmlIgnore]
        public Uri ur { get; set; }
        public string XmlUrl {
            get { return ur == null ? null : ur.OriginalString; }
            set { if (!string.IsNullOrEmpty(value)) ur = new Uri(value); }
        }
        public oStat stat { get; set; }

        public ocuf() { }
        public ocuf(string t, Uri u, oStat s) { title = t; ur = u; stat = s; }
    }
}
