using System;

namespace OC {
    //処理対象つきの例外(Tar:見出し)
    public class OCException : Exception {
        public string Tar { get; private set; }
        //処理全体を中止するかどうか
        public bool Cancel { get; set; }
        /// <summary>
        /// Cancel stays false unless set; chker stops its whole worker run only when an OCException
        /// arrives with Cancel true.
        /// </summary>
        public OCException(string message, string tar) : base(message) { Tar = tar; }
    }
}
