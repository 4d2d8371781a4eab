using System;
using System.IO;
using System.Xml.Serialization;

namespace OC {
    //設定と例外セットの読み書き(アプリケーションデータ以下のXML)
    static class IOControler {
        const string cf = "OC_cnf.xml";
        const string ef = "OC_ex.xml";

        static string pas(string f) {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ExampleStudio", "OC", f);
        }

        //ファイルがなければ初期値
        static bool load<T>(string f, out T o) where T : new() {
            // The default is built before the existence check, so a missing file yields a fresh
            // object and still returns true.
            o = new T();
            string p = pas(f);
            if (!File.Exists(p)) return true;
            try {
                using (var s = File.OpenRead(p)) o = (T)new XmlSerializer(typeof(T)).Deserialize(s);
                return true;
            } catch (Exception x) {
                msgbx.eshow(p + " の読込に失敗しました。初期状態で開始します。", "設定の読込に失敗", x);
                o = new T();
            }
            // Returns false only when the file exists but cannot be read; the caller then holds a
            // default object.
            return false;
        }
        static bool save<T>(string f, T o) {
            string p = pas(f);
            try {
                // Creates the folder under ApplicationData on first save; File.Create would fail
                // without it.
                Directory.CreateDirectory(Path.GetDirectoryName(p));
                // File.Create truncates an existing file, so a failed Serialize can leave it
                // partly written.
                using (var s = File.Create(p)) new XmlSerializer(typeof(T)).Serialize(s, o);
                return true;
            } catch (Exception x) {
                msgbx.eshow(p + " の保存に失敗しました。", "設定の保存に失敗", x);
            }
            return false;
        }

        internal static bool load_cnf(out cnf c) { return load(cf, out c); }
        internal static bool save_cnf(cnf c) { return save(cf, c); }
        internal static bool load_ex(out exlst e) { return load(ef, out e); }
        internal static bool save_ex(exlst e) { return save(ef, e); }
    }
}
