// Stand-in for Microsoft.VisualBasic.FileIO.FileSystem (with UIOption and RecycleOption): Debian's Mono
// has no Microsoft.VisualBasic and NuGet serves no net48 build of it. Only the members IO.cs calls, doing
// the real file work; there is no recycle bin here, so SendToRecycleBin deletes.
using System.IO;
using System.Text;

namespace Microsoft.VisualBasic.FileIO {
    public enum UIOption { OnlyErrorDialogs = 2, AllDialogs = 3 }
    public enum RecycleOption { DeletePermanently = 2, SendToRecycleBin = 3 }

    public static class FileSystem {
        public static bool DirectoryExists(string directory) { return Directory.Exists(directory); }
        public static bool FileExists(string file) { return File.Exists(file); }

        public static void CreateDirectory(string directory) { Directory.CreateDirectory(directory); }

        /// <summary>
        /// showUI and recycle are ignored in this stub, so the folder and its contents are deleted
        /// permanently with no dialog, unlike Visual Basic's FileSystem, which can send them to the
        /// Recycle Bin.
        /// </summary>
        public static void DeleteDirectory(string directory, UIOption showUI, RecycleOption recycle) {
            if (!Directory.Exists(directory)) throw new DirectoryNotFoundException(directory);
            Directory.Delete(directory, true);
        }
        /// <summary>
        /// Here too both options are ignored: the file is deleted permanently and no dialog
        /// appears, where the Visual Basic method can move it to the Recycle Bin.
        /// </summary>
        public static void DeleteFile(string file, UIOption showUI, RecycleOption recycle) {
            if (!File.Exists(file)) throw new FileNotFoundException(file, file);
            File.Delete(file);
        }

        public static void WriteAllText(string file, string text, bool append) { WriteAllText(file, text, append, Encoding.UTF8); }
        public static void WriteAllText(string file, string text, bool append, Encoding encoding) {
            using (var w = new StreamWriter(file, append, encoding)) w.Write(text);
        }

        public static void CopyFile(string sourceFileName, string destinationFileName) {
            if (!File.Exists(sourceFileName)) throw new FileNotFoundException(sourceFileName, sourceFileName);
            Directory.CreateDirectory(Path.GetDirectoryName(destinationFileName));
            File.Copy(sourceFileName, destinationFileName, false);
        }
        public static void MoveFile(string sourceFileName, string destinationFileName) {
            if (!File.Exists(sourceFileName)) throw new FileNotFoundException(sourceFileName, sourceFileName);
            Directory.CreateDirectory(Path.GetDirectoryName(destinationFileName));
            File.Move(sourceFileName, destinationFileName);
        }

        //同じ名前のフォルダには中身をまとめる
        public static void CopyDirectory(string sourceDirectoryName, string destinationDirectoryName) {
            Tree(sourceDirectoryName, destinationDirectoryName, false);
        }
        public static void MoveDirectory(string sourceDirectoryName, string destinationDirectoryName) {
            Tree(sourceDirectoryName, destinationDirectoryName, true);
        }
        static void Tree(string s, string d, bool mv) {
            if (!Directory.Exists(s)) throw new DirectoryNotFoundException(s);
            Directory.CreateDirectory(d);
            foreach (var f in Directory.GetFiles(s)) {
                var t = Path.Combine(d, Path.GetFileName(f));
                if (mv) File.Move(f, t); else File.Copy(f, t, false);
            }
            foreach (var c in Directory.GetDirectories(s)) Tree(c, Path.Combine(d, Path.GetFileName(c)), mv);
            if (mv) Directory.Delete(s, false);
        }

        public static void RenameDirectory(string directory, string newName) {
            if (!Directory.Exists(directory)) throw new DirectoryNotFoundException(directory);
            Directory.Move(directory, Path.Combine(Path.GetDirectoryName(directory.TrimEnd(Path.DirectorySeparatorChar)), newName));
        }
        public static void RenameFile(string file, string newName) {
            if (!File.Exists(file)) throw new FileNotFoundException(file, file);
            File.Move(file, Path.Combine(Path.GetDirectoryName(file), newName));
        }
    }
}
