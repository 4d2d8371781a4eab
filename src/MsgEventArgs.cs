using System;

namespace OC
{
    /// <summary>
    /// メッセージEventArgs。
    /// </summary>
    public class MsgEvntArgs : EventArgs
    {

        private string m;

        /// <summary>
        /// メッセージをパラメータで取得します。
        /// </summary>
        public string Msg { get { return m; } }

        /// <summary>
        /// メッセージを指定してArgsを開始します。
        /// </summary>
        public MsgEvntArgs(string message)
        {
            // Stored as given without checks, so a null message makes Msg return null.
            m = message;
        }



    }
}
