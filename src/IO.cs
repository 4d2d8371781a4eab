using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
namespace OC
{
    internal class IO
   {
        #region パス処理
        internal static string Cmbine(string pr, string pn)
        {
            if (pr.EndsWith(@"\"))
            {
                if (pn.StartsWith(@"\"))
                {
                    return pr.TrimEnd('\\') + pn;
                }
                else
                {
                    return pr + pn;
                }
            }
            else
            {
                if (pn.StartsWith(@"\"))
                {
                    return pr + pn;
                }
                else
                {
                    return pr + @"\" + pn;
                }
            }
        }
        internal static string CmbineT(string ps, string Txt)
        {
            return Cmbine(ps, Txt.Replace('\\', '-'));
        }
        internal static string FNCnv(string n)
        {
            var nm = n;
            foreach (var IFC in Path.GetInvalidFileNameChars())
            {
                nm = nm.Replace(IFC, '_');
            }
            return nm;
        }
        #endregion //パス処理
        private static IIO Get(bType bt)
        {
            switch (bt)
            {
                case bType.IE:
                    return new IE();
                case bType.IE_htm:
                    return new IE_htm();
                case bType.MF:
                    return new MF();
                case bType.MF_json:
                    return new MF_json();
                case bType.CH:
                    return new CH();
                case bType.OP:
                    return new OP();
                default:
                    return null;
            }
        }

        internal static int Read(TopNode n)
        {
            var i = Get(n.BookMark);
            if (i == null)
            {
                return 0;
            }
            else
            {
                return i.Read(n);
            }
        }
        internal static bool Save(TopNode n, ocNode d, SVDialog Sdg)
        {
            var i = Get(Sdg.BookMark);
            if (i == null)
            {
                return false;
            }
            n.Name = Sdg.Pas;
            if (!i.Save(Sdg.Pas, n))
            {
                return false;
            }
            for (var ic = d.Items.Count - 1; ic >= 0; ic--)
            {
                var It1 = d.Items[ic];
                if (n.Equals(It1.Par.ParRoot))
                {
                    d.Items.Remove(It1);
                }
            }
            for (var ic = d.Nodes.Count - 1; ic >= 0; ic--)
            {
                var It1 = (ocNode)d.Nodes[ic];
                if (n.Equals(It1.ParRoot))
                {
                    d.Nodes.Remove(It1);
                }
            }
            return true;
        }
        internal static bool Save(TopNode n, ocNode d)
        {
            var i = Get(n.BookMark);
            if (i == null)
            {
                return false;
            }
            return i.Save(n, d);
        }
        internal static bool Save(string ps, bType bt, ocNode n)
        {
            var i = Get(bt);
            if (i == null)
            {
                return false;
            }
            return i.Save(ps, n);
        }
        internal static bool OutItem(string ps, ocItem o)
        {
            return IE.Add(ps, o);
        }

        internal static bool FNChk(string nm)
        {
            if (nm == null)
            {
                return true;
            }
            foreach (var IFC in Path.GetInvalidFileNameChars())
            {
                if (nm.IndexOf(IFC) >= 0)
                {
                    return msgbx.okshow("\"" + nm + "\" には、ファイル名に使用できない文字 \"" + IFC + "\" が含まれます。取り除いてください\r\nそのままにする場合は、保存時に自動的に \"_\" に置き換えます。続行しますか？", "保存出来ない文字です");
                }
            }
            return true;
        }

        private abstract class IIO
        {
            internal abstract int Read(ocNode n);
            internal virtual bool Save(string ps, ocNode n)
            {
                return false;
            }
            internal virtual bool Save(TopNode n, ocNode d)
            {
                return false;
            }
            protected int Count { get; set; }
        }
        #region BR
        private class BR : IIO
        {
            internal override int Read(ocNode n)
            {
                Count = 0;
                return Count;
            }
        }
        #endregion //BR
        #region IE
        private class IE : IIO
        {
            #region 読み込み
            internal override int Read(ocNode n)
            {
                Count = 0;
                gets(n);
                return Count;
            }
            private void gets(ocNode n)
            {
                var i = new DirectoryInfo(n.Name);
                foreach (var Fi in i.GetFiles())
                {
                    setFav(ref n, Fi);
                }
                foreach (var Di in i.GetDirectories())
                {
                    setNode(ref n, Di);
                }
            }
            private void setNode(ref ocNode n, DirectoryInfo dr)
            {
                n.Nodes.Add(new ocNode(n, dr));
                n.LastNode.ContextMenuStrip = n.ContextMenuStrip;
                gets(n.LastNode);
                n.LastNode.Ref();
            }
            private void setFav(ref ocNode n, FileInfo f)
            {
                if (!f.Extension.Equals(".url"))
                {
                    return;
                }
                var fv = makeFav(f);
                if (fv == null)
                {
                    return;
                }
                n.Items.Add(new ocItem(n, fv, null));
                Count += 1;
            }
            private void setFav(ref ocNode n, ocItem o, ocFav fv)
            {
                for (var i = 0; i < n.Items.Count; i++)
                {
                    if (o.Equals(n.Items[i]))
                    {
                        n.Items[i] = new ocItem(n, fv, null);
                        return;
                    }
                }
            }
            private ocFav makeFav(FileInfo f)
            {
                try
                {
                    string u = null;
                    string ip = null;
                    string fd = null;
                    using (var fs = f.Open(FileMode.Open, FileAccess.Read))
                    {
                        var b = new byte[fs.Length];
                        fs.Read(b, 0, (int)fs.Length);
                        var ec = Enc.GetCode(b);
                        string cnt = "";
                        if (ec == null)
                        {
                            cnt = Encoding.Default.GetString(b);
                        }
                        else
                        {
                            cnt = ec.GetString(b);
                        }
                        string[] ls;
                        if (cnt.Contains("\r\n"))
                        {
                            cnt = cnt.Replace("\n", null);
                            ls = cnt.Split('\r');
                        }
                        else
                        {
                            if (cnt.Contains("\r"))
                            {
                                ls = cnt.Split('\r');
                            }
                            else
                            {
                                if (cnt.Contains("\n"))
                                {
                                    ls = cnt.Split('\n');
                                }
                                else
                                {
                                    ls = new string[] { cnt };
                                }
                            }
                        }
                        foreach (var i in ls)
                        {
                            var s = i.TrimStart('\n');
                            if (string.IsNullOrEmpty(u) && s.StartsWith("url=", StringComparison.CurrentCultureIgnoreCase))
                            {
                                u = s.Substring(4);
                            }
                            if (string.IsNullOrEmpty(ip) && s.StartsWith("IconFile=", StringComparison.CurrentCultureIgnoreCase))
                            {
                                ip = s.Substring(9);
                            }
                            if (string.IsNullOrEmpty(fd) && s.StartsWith("FeedUrl=", StringComparison.CurrentCultureIgnoreCase))
                            {
                                fd = s;
                            }
                        }
                    }
                    if (!string.IsNullOrEmpty(u))
                    {
                        return new ocFav(f, u, ip, fd != null);
                    }
                    msgbx.wshow(f.FullName + " の解析に失敗しました。\r\n有効なURL情報が含まれていません。\r\nスキップします。", "URL取得に失敗");
                }
                catch (Exception x)
                {
                    msgbx.eshow(f.FullName + " の解析に失敗しました。", "お気に入りファイルの解析に失敗", x);
                }
                return null;
            }
            #endregion
            #region 出力
            internal override bool Save(TopNode n, ocNode d)
            {

                if (!DelNd(n, d))
                {
                    return false;
                }
                if (!UDNd(n))
                {
                    return false;
                }
                if (!CpyNd(n))
                {
                    return false;
                }
                if (!MvNd(n))
                {
                    return false;
                }
                if (!RnNd(n))
                {
                    return false;
                }
                if (!ADNd(n))
                {
                    return false;
                }
                n.MdfClear();
                return true;
            }
            private bool DelNd(TopNode n, ocNode d)
            {
                for (var ic = d.Items.Count - 1; ic >= 0; ic--)
                {
                    var It1 = d.Items[ic];
                    if (n.Equals(It1.Par.ParRoot))
                    {
                        if (!mvcpy(n, It1))
                        {
                            return false;
                        }
                        if (!del(It1))
                        {
                            return false;
                        }
                        d.Items.RemoveAt(ic);
                    }
                }
                for (var ic = d.Nodes.Count - 1; ic >= 0; ic--)
                {
                    var It1 = (ocNode)d.Nodes[ic];
                    if (n.Equals(It1.ParRoot))
                    {
                        if (!mvcpy(n, It1))
                        {
                            return false;
                        }
                        if (!del(It1))
                        {
                            return false;
                        }
                        d.Nodes.RemoveAt(ic);
                    }
                }
                return true;
            }
            private bool mvcpy(ocNode n, ocNode d)
            {
                if (!string.IsNullOrEmpty(n.OldPas) && !string.IsNullOrEmpty(d.Name))
                {
                    if (n.cpy && n.OldPas.StartsWith(d.Name))
                    {
                        return cpy(n);
                    }

                    if (n.mov && n.OldPas.StartsWith(d.Name))
                    {
                        return mv(n);
                    }
                }
                foreach (ocNode i in n.Nodes)
                {
                    if (!mvcpy(i, d))
                    {
                        return false;
                    }
                }
                foreach (var i in n.Items)
                {
                    if (!string.IsNullOrEmpty(d.Name) && !string.IsNullOrEmpty(i.Fav.Dir) && !string.IsNullOrEmpty(i.Fav.rPas))
                    {
                        if (i.cpy && i.Fav.rPas.StartsWith(d.Name))
                        {
                            if (!cpy(i)) return false;
                        }

                        if (i.mov && i.Fav.rPas.StartsWith(d.Name))
                        {
                            if (!mv(i)) return false;
                        }
                    }
                }
                return true;
            }
            private bool mvcpy(ocNode n, ocItem d)
            {
                foreach (var i in n.Items)
                {
                    if (!string.IsNullOrEmpty(d.Fav.Dir) && !string.IsNullOrEmpty(i.Fav.Dir) && !string.IsNullOrEmpty(i.Fav.rPas))
                    {
                        if (i.cpy && i.Fav.rPas.Equals(d.Fav.rPas))
                        {
                            if (!cpy(i)) return false;
                        }

                        if (i.mov && i.Fav.rPas.Equals(d.Fav.rPas))
                        {
                            if (!mv(i)) return false;
                        }
                    }
                }
                foreach (ocNode i in n.Nodes)
                {
                    if (!mvcpy(i, d))
                    {
                        return false;
                    }
                }
                return true;
            }
            private bool del(ocNode n)
            {
                if (!Microsoft.VisualBasic.FileIO.FileSystem.DirectoryExists(n.Name))
                {
                    return msgbx.okshow(@"ゴミ箱の " + n.Name + " は存在しない為削除出来ませんでした。処理を続行しますか？", @"削除失敗の続行確認");
                }
                try
                {
                    Microsoft.VisualBasic.FileIO.FileSystem.DeleteDirectory(n.Name, Microsoft.VisualBasic.FileIO.UIOption.OnlyErrorDialogs, Microsoft.VisualBasic.FileIO.RecycleOption.SendToRecycleBin);
                    return true;
                }
                catch (Exception xp)
                {
                    Err(n.Name + "の削除に失敗しました。", xp);
                }
                return false;
            }
            private bool del(ocItem o)
            {
                if (string.IsNullOrEmpty(o.Fav.Dir) || !Microsoft.VisualBasic.FileIO.FileSystem.FileExists(o.Fav.Pas))
                {
                    return msgbx.okshow(@"ゴミ箱の " + o.Fav.Pas + " は存在しない為削除出来ませんでした。処理を続行しますか？", @"削除失敗の続行確認");
                }
                try
                {
                    Microsoft.VisualBasic.FileIO.FileSystem.DeleteFile(o.Fav.Pas, Microsoft.VisualBasic.FileIO.UIOption.OnlyErrorDialogs, Microsoft.VisualBasic.FileIO.RecycleOption.SendToRecycleBin);
                    return true;
                }
                catch (Exception xp)
                {
                    Err(o.Fav.Pas + " の削除に失敗しました。", xp);
                }
                return false;
            }
            private bool UDNd(ocNode n)
            {
                foreach (ocNode i in n.Nodes)
                {
                    if (!UDNd(i))
                    {
                        return false;
                    }
                }
                foreach (var i in n.Items)
                {
                    if (i.ud)
                    {
                        if (!uf(i))
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
            private bool uf(ocItem o)
            {
                if (o.add)
                {
                    return true;
                }
                if (o.ren)
                {
                    return ufr(o);
                }
                var ps = o.Fav.Pas;
                if (!Microsoft.VisualBasic.FileIO.FileSystem.FileExists(ps))
                {
                    switch (msgbx.wync(ps + " は存在しないため更新に失敗しました。\r\n今あるお気に入り情報から新規に作成しますか？\r\n[はい]：作成します。\r\n[いいえ]：作成せずに処理を続行します。(" + o.Text + " はおきにクリーンの画面に再読み込みが行なわれるまで表示されます。)\r\n[キャンセル]：保存処理を中断し、編集画面に戻ります。", "更新に失敗しました。"))
                    {
                        case DialogResult.Yes:
                            o.add = true;
                            return true;
                        case DialogResult.No:
                            return true;
                        default:
                            return false;
                    }
                }
                try
                {
                    MakeURL(ps, UDFile(o.Fav, ps), !lo || ChkUTF(o.Fav.Url.AbsoluteUri));
                    SetDF(ps, o);
                    o.ud = false;
                    return true;
                }
                catch (UnauthorizedAccessException x)
                {
                    Err(ps + " は、操作権限が不足している為、うまく更新できません。\r\n原因を取り除き、再度処理を行なってください。", x);
                }
                return false;
            }
            private bool ufr(ocItem o)
            {
                var ps = o.Fav.rPas;
                if (!Microsoft.VisualBasic.FileIO.FileSystem.FileExists(ps))
                {
                    switch (msgbx.wync(ps + " は存在しないため更新に失敗しました。\r\n今あるお気に入り情報から新規に作成しますか？\r\n[はい]：作成します。\r\n[いいえ]：作成せずに処理を続行します。(\"" + o.Text + "\" はおきにクリーンの画面に表示されます。)\r\n[キャンセル]：保存処理を中断し、編集画面に戻ります。", "更新に失敗しました。"))
                    {
                        case DialogResult.Yes:
                            o.add = true;
                            o.ren = false;
                            return true;
                        case DialogResult.No:
                            return true;
                        default:
                            return false;
                    }
                }
                try
                {
                    MakeURL(ps, UDFile(o.Fav, ps), !lo || ChkUTF(o.Fav.Url.AbsoluteUri));
                    SetDF(ps, o);
                    o.ud = false;
                    return true;
                }
                catch (UnauthorizedAccessException x)
                {
                    Err(ps + " は、操作権限が不足している為、うまく更新できません。\r\n原因を取り除き、再度処理を行なってください。", x);
                    return false;
                }
            }
            private static string ToFile(ocFav f)
            {
                string cnt = "[InternetShortcut]\r\n" + "URL=" + f.Url.AbsoluteUri + "\r\n";
                if (!string.IsNullOrEmpty(f.IcnUrl))
                {
                    cnt += "IconFile=" + f.IcnUrl + "\r\nIconIndex=1\r\n";
                }
                return cnt;
            }
            private static string UDFile(ocFav f, string ps)
            {
                var cnt = new StringBuilder(null);
                bool isIC = false;
                var inf = new FileInfo(ps);
                using (var sr = inf.OpenText())
                {
                    while (!sr.EndOfStream)
                    {
                        var sl = sr.ReadLine();
                        if (sl.StartsWith("BASEURL=", StringComparison.CurrentCultureIgnoreCase))
                        {
                            cnt.AppendLine("BASEURL=" + f.Url.AbsoluteUri);
                            continue;
                        }
                        if (sl.StartsWith("URL=", StringComparison.CurrentCultureIgnoreCase))
                        {
                            cnt.AppendLine("URL=" + f.Url.AbsoluteUri);
                            continue;
                        }
                        if (sl.StartsWith("IconFile=", StringComparison.CurrentCultureIgnoreCase))
                        {
                            isIC = true;
                            if (string.IsNullOrEmpty(f.IcnUrl))
                            {
                                cnt.AppendLine(sl);
                                continue;
                            }
                            cnt.AppendLine("IconFile=" + f.IcnUrl);
                            continue;
                        }
                        cnt.AppendLine(sl);
                    }
                }

                if (!isIC && !string.IsNullOrEmpty(f.IcnUrl))
                {
                    cnt.AppendLine("IconFile=" + f.IcnUrl);
                    cnt.AppendLine("IconIndex=1");
                }
                return cnt.ToString();
            }
            private bool CpyNd(ocNode n)
            {
                if (n.cpy)
                {
                    if (!this.cpy(n))
                    {
                        return false;
                    }
                }
                foreach (ocNode i in n.Nodes)
                {
                    if (!CpyNd(i))
                    {
                        return false;
                    }
                }
                foreach (var i in n.Items)
                {
                    if (i.cpy)
                    {
                        if (!cpy(i))
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
            private bool cpy(ocNode n)
            {
                if (n.add)
                {
                    return true;
                }
                n.Name = Path.Combine(n.Parent.Name, n.Text);
                try
                {
                    Microsoft.VisualBasic.FileIO.FileSystem.CopyDirectory(n.OldPas, n.Name);
                    n.OldPas = null;
                    n.clear();
                    if (!cnvps(n))
                    {
                        return false;
                    }
                    return true;
                }
                catch (DirectoryNotFoundException)
                {
                    switch (msgbx.wync(n.OldPas + " は存在しないためコピー出来ませんでした。\r\n今あるお気に入り情報から新規に作成しますか？\r\n[はい]：作成します。\r\n[いいえ]：作成せずに処理を続行します。(\"" + n.Text + "\" はおきにクリーンの画面に表示されます。)\r\n[キャンセル]：保存処理を中断し、編集画面に戻ります。", "フォルダコピーに失敗しました。"))
                    {
                        case DialogResult.Yes:
                            n.add = true;
                            return true;
                        case DialogResult.No:
                            return true;
                        default:
                            return false;
                    }
                }
                catch (Exception x)
                {
                    Err(n.OldPas + " から " + n.Name + " へのコピーに失敗しました。", x);
                }
                return false;
            }
            private bool cpy(ocItem o)
            {
                if (o.add)
                {
                    return true;
                }
                var ps = Path.Combine(o.Par.Name, o.Fav.FileName);
                try
                {
                    Microsoft.VisualBasic.FileIO.FileSystem.CopyFile(o.Fav.rPas, ps);
                    o.Fav.DirUD(o.Par.Name);
                    o.Fav.RnSet();
                    o.clear();
                    return true;
                }
                catch (FileNotFoundException)
                {
                    switch (msgbx.wync(o.Fav.rPas + " は存在しないためコピー出来ませんでした。\r\n今あるお気に入り情報から新規に作成しますか？\r\n[はい]：作成します。\r\n[いいえ]：作成せずに処理を続行します。(" + o.Text + " はおきにクリーンの画面に再読み込みが行なわれるまで表示されます。)\r\n[キャンセル]：保存処理を中断し、編集画面に戻ります。", "コピーに失敗しました。"))
                    {
                        case DialogResult.Yes:
                            o.add = true;
                            return true;
                        case DialogResult.No:
                            return true;
                        default:
                            return false;
                    }
                }
                catch (Exception x)
                {
                    Err(o.Fav.rPas + " から " + ps + " へのコピーに失敗しました。", x);
                }
                return false;
            }
            private static bool cnvps(ocNode n)
            {
                if (n.Equals(n.ParRoot))
                {
                    return true;
                }
                n.Name = Path.Combine(n.Parent.Name, n.Text);
                n.Par = (ocNode)n.Parent;
                foreach (var i in n.Items)
                {
                    if (!i.cpy && !i.mov) i.Fav.DirUD(n.Name);
                }
                foreach (ocNode i in n.Nodes)
                {
                    if (!cnvps(i))
                    {
                        return false;
                    }
                }
                return true;
            }
            private bool MvNd(ocNode n)
            {
                if (n.mov)
                {
                    if (!this.mv(n))
                    {
                        return false;
                    }
                }
                foreach (ocNode i in n.Nodes)
                {
                    if (!MvNd(i))
                    {
                        return false;
                    }
                }
                foreach (var i in n.Items)
                {
                    if (i.mov)
                    {
                        i.Par = n;
                        if (!mv(i))
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
            private bool mv(ocNode n)
            {
                if (n.add)
                {
                    return true;
                }
                n.Name = Path.Combine(n.Parent.Name, n.Text);
                try
                {
                    Microsoft.VisualBasic.FileIO.FileSystem.MoveDirectory(n.OldPas, n.Name);
                    n.OldPas = null;
                    n.clear();
                    if (!cnvps(n))
                    {
                        return false;
                    }
                    return true;
                }
                catch (DirectoryNotFoundException)
                {
                    switch (msgbx.wync(n.OldPas + " は存在しないため移動に失敗しました。\r\n今あるお気に入り情報から新規に作成しますか？\r\n[はい]：作成します。\r\n[いいえ]：作成せずに処理を続行します。(\"" + n.Text + "\" はおきにクリーンの画面に表示されます。)\r\n[キャンセル]：保存処理を中断し、編集画面に戻ります。", "フォルダ移動に失敗しました。"))
                    {
                        case DialogResult.Yes:
                            n.add = true;
                            return true;
                        case DialogResult.No:
                            return true;
                        default:
                            return false;
                    }
                }
                catch (Exception x)
                {
                    Err(n.OldPas + " から " + n.Name + " への移動に失敗しました。", x);
                }
                return false;
            }
            private bool mv(ocItem o)
            {
                if (o.add)
                {
                    return true;
                }
                var ps = Path.Combine(o.Par.Name, o.Fav.FileName);
                try
                {
                    Microsoft.VisualBasic.FileIO.FileSystem.MoveFile(o.Fav.rPas, ps);
                    o.Fav.DirUD(o.Par.Name);
                    o.Fav.RnSet();
                    o.clear();
                    return true;
                }
                catch (FileNotFoundException)
                {
                    switch (msgbx.wync(o.Fav.rPas + " は存在しないため移動に失敗しました。\r\n今あるお気に入り情報から新規に作成しますか？\r\n[はい]：作成します。\r\n[いいえ]：作成せずに処理を続行します。(" + o.Text + " はおきにクリーンの画面に再読み込みが行なわれるまで表示されます。)\r\n[キャンセル]：保存処理を中断し、編集画面に戻ります。", "移動に失敗しました。"))
                    {
                        case DialogResult.Yes:
                            o.add = true;
                            return true;
                        case DialogResult.No:
                            return true;
                        default:
                            return false;
                    }
                }
                catch (Exception x)
                {
                    Err(o.Fav.rPas + " から " + ps + " への移動に失敗しました。", x);
                }
                return false;
            }
            private bool ADNd(ocNode n)
            {
                if (n.add)
                {
                    return addn(n);
                }
                foreach (ocNode i in n.Nodes)
                {
                    if (!ADNd(i))
                    {
                        return false;
                    }
                }
                foreach (var i in n.Items)
                {
                    if (i.add)
                    {
                        if (!add(i, n))
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
            private static bool addn(ocNode n)
            {
                if (!add(n))
                {
                    return false;
                }
                foreach (ocNode i in n.Nodes)
                {
                    if (!addn(i))
                    {
                        return false;
                    }
                }
                foreach (var i in n.Items)
                {
                    if (!add(i, n))
                    {
                        return false;
                    }
                }
                return true;
            }
            private static bool add(ocNode n)
            {
                n.Name = Path.Combine(n.Par.Name, n.Text);
                try
                {
                    if (!Microsoft.VisualBasic.FileIO.FileSystem.DirectoryExists(n.Name))
                    {
                        Microsoft.VisualBasic.FileIO.FileSystem.CreateDirectory(n.Name);
                    }
                    if (n.Crate.Year > 1906)
                    {
                        Directory.SetCreationTime(n.Name, n.Crate);
                    }
                    n.clear();
                    return true;
                }
                catch (Exception x)
                {
                    Err(n.Name + " フォルダの作成に失敗しました。", x);
                }
                return false;
            }
            private static bool add(ocItem o, ocNode p)
            {
                o.Fav.DirUD(p.Name);
                var ps = o.Fav.Pas;
                if (Microsoft.VisualBasic.FileIO.FileSystem.FileExists(ps))
                {
                    switch (msgbx.wync(ps + " はすでに存在しています。上書きしますか？\r\n[はい]：上書きします。\r\n[いいえ]：上書きせずに続行します。\r\n[キャンセル]：保存処理を中断し、編集画面に戻ります。", "ファイルがすでに存在します。"))
                    {
                        case DialogResult.Yes:
                            break;
                        case DialogResult.No:
                            return true;
                        default:
                            return false;
                    }
                }
                try
                {
                    if (!MakeURL(ps, ToFile(o.Fav), !lo || ChkUTF(o.Fav.Url.AbsoluteUri)))
                    {
                        return false;
                    }
                    SetDF(ps, o);
                    o.Fav.RnSet();
                    o.clear();
                    o.Par = p;
                    return true;
                }
                catch (UnauthorizedAccessException x)
                {
                    Err(ps + " は、操作権限が不足している為、うまく更新できません。\r\n原因を取り除き、再度処理を行なってください。", x);
                }
                return false;
            }            
            public static bool ChkUTF(string u)
            {
                var RE = new Regex(@"(https?|ftp|file)://[-_.!~*'()a-zA-Z0-9;/?:@&=+$,%#]+$");
                return RE.Match(u).Success;
            }
            private static string U8toJis(string tx)
            {
                var nu8 = u8.GetBytes(tx);
                var jis = Encoding.Convert(u8, enc, nu8);
                return enc.GetString(jis);
            }
            private static bool MakeURL(string ps, string cnt, bool utf8)
            {
                try
                {
                    if (utf8)
                    {
                        Microsoft.VisualBasic.FileIO.FileSystem.WriteAllText(ps, cnt, false);
                    }
                    else
                    {
                        Microsoft.VisualBasic.FileIO.FileSystem.WriteAllText(ps, U8toJis(cnt), false, enc);
                    }
                    return true;
                }
                catch (Exception x)
                {
                    Err(ps + " の保存に失敗しました。", x);
                }
                return false;
            }
            private bool RnNd(ocNode n)
            {
                foreach (var i in n.Items)
                {
                    if (i.ren)
                    {
                        if (!rn(i))
                        {
                            return false;
                        }
                    }
                }
                foreach (ocNode i in n.Nodes)
                {
                    if (!RnNd(i))
                    {
                        return false;
                    }
                }
                if (n.ren)
                {
                    return rn(n);
                }
                return true;
            }
            private static bool rn(ocNode n)
            {
                if (n.add || Path.GetFileName(n.OldPas) == n.Text)
                {
                    return true;
                }
                n.Text = FNCnv(n.Text);
                try
                {
                    Microsoft.VisualBasic.FileIO.FileSystem.RenameDirectory(n.OldPas, n.Text);
                    cnvps(n);
                    n.OldPas = null;
                    n.clear();
                    return true;
                }
                catch (DirectoryNotFoundException)
                {
                    switch (msgbx.wync(n.OldPas + " は存在しないため名前変更に失敗しました。\r\n今あるお気に入り情報から新規に作成しますか？\r\n[はい]：作成します。\r\n[いいえ]：作成せずに処理を続行します。(\"" + n.Text + "\" はおきにクリーンの画面に表示されます。)\r\n[キャンセル]：保存処理を中断し、編集画面に戻ります。", "フォルダ名前変更に失敗しました。"))
                    {
                        case DialogResult.Yes:
                            n.add = true;
                            return true;
                        case DialogResult.No:
                            return true;
                        default:
                            return false;
                    }
                }
                catch (Exception x)
                {
                    Err(n.OldPas + " から " + n.Text + " へ名前変更に失敗しました。", x);
                }
                return false;
            }
            private static bool rn(ocItem o)
            {
                if (o.add || o.Fav.OldName == o.Fav.Name)
                {
                    return true;
                }
                o.Fav.Name = FNCnv(o.Fav.Name);
                if (string.IsNullOrEmpty(o.Fav.Dir) || !File.Exists(o.Fav.rPas))
                {
                    switch (msgbx.wync(o.Fav.rPas + " は存在しないため名前変更に失敗しました。\r\n今あるお気に入り情報から新規に作成しますか？\r\n[はい]：作成します。\r\n[いいえ]：作成せずに処理を続行します。(\"" + o.Text + "\" はおきにクリーンの画面に表示されます。)\r\n[キャンセル]：保存処理を中断し、編集画面に戻ります。", "名前変更に失敗しました。"))
                    {
                        case DialogResult.Yes:
                            o.add = true;
                            return true;
                        case DialogResult.No:
                            return true;
                        default:
                            return false;
                    }
                }
                try
                {
                    Microsoft.VisualBasic.FileIO.FileSystem.RenameFile(o.Fav.rPas, o.Fav.FileName);
                    o.Fav.RnSet();
                    o.clear();
                    return true;
                }
                catch (Exception x)
                {
                    Err(o.Fav.rPas + " から " + o.Fav.Name + " へ名前変更に失敗しました。", x);
                }
                return false;
            }
            #endregion
            internal override bool Save(string ps, ocNode n)
            {
                return Add(ps, n);
            }
            private static bool Add(string ps, ocNode o)
            {
                if (!md(ps, o))
                {
                    return false;
                }
                foreach (ocNode i in o.Nodes)
                {
                    if (!Add(npsMk(ps, i.Text), i))
                    {
                        return false;
                    }
                }
                foreach (var i in o.Items)
                {
                    if (!Add(npsMk(ps, i.Text + ".url"), i))
                    {
                        return false;
                    }
                }
                return true;
            }
            private static bool md(string nps, ocNode n)
            {
                if (string.IsNullOrEmpty(nps) || n == null)
                {
                    return false;
                }
                try
                {
                    if (Microsoft.VisualBasic.FileIO.FileSystem.DirectoryExists(nps))
                    {
                        return true;
                    }
                    Microsoft.VisualBasic.FileIO.FileSystem.CreateDirectory(nps);
                    if (n.Crate.Year > 1906)
                    {
                        Directory.SetCreationTime(nps, n.Crate);
                    }
                    return true;
                }
                catch (Exception x)
                {
                    Err(nps + " フォルダの作成に失敗しました。", x);
                }
                return false;
            }
            internal static bool Add(string ps, ocItem o)
            {
                return MakeURL(ps, ToFile(o.Fav), !lo || ChkUTF(o.Fav.Url.AbsoluteUri));
            }
            private static void Err(string m, Exception x)
            {
                msgbx.eshow(m, "保存に失敗しました。", x);
            }
            public static string npsMk(string ps, string nm)
            {
                return Path.Combine(ps, FNCnv(nm));
            }
            private static string FNCnv(string nm)
            {
                var n = nm;
                foreach (var IFC in Path.GetInvalidFileNameChars())
                {
                    n = n.Replace(IFC, '_');
                }
                return n;
            }
            private static void SetDF(string ps, ocItem o)
            {
                File.SetCreationTime(ps, o.Fav.Crate);
                File.SetLastWriteTime(ps, o.Fav.Modif);
                File.SetLastAccessTime(ps, o.Fav.Laccs);
            }
            static bool lo = System.Threading.Thread.CurrentThread.CurrentCulture.Name.Equals("ja-JP");
            static Encoding enc = Encoding.GetEncoding(932);
            static Encoding u8 = System.Text.Encoding.UTF8;
        }
        #endregion
        #region IE htm
        private class IE_htm : IIO
        {      
            #region 読み込み
            internal override int Read(ocNode n)
            {
                if (n.Tag == null || n.Tag.GetType() != typeof(HtmlDocument))
                {
                    return 0;
                }
                Count = 0;
                n.Nodes.Clear();
                gets(n, geth((TopNode)n, (HtmlDocument)n.Tag));
                return Count;
            }
          
            protected virtual HtmlElement geth(TopNode n, HtmlDocument hd)
            {
                n.head = "<TITLE>" + hd.Title + "</TITLE>";
                var he = hd.Body.Children[0];
                if (he.TagName.Equals("H1"))
                {
                    n.head = n.head + he.OuterHtml + "\r\n";
                }
                return he.NextSibling;
            }
            protected void gets(ocNode n, HtmlElement he)
            {
                if (he == null)
                {
                    return;
                }
                switch (he.TagName)
                {
                    case "H1":
                        gets(n, he.NextSibling);
                        break;
                    case "H3":
                    case "h3":
                        n.Nodes.Add(setDir(he, n));
                        n.LastNode.ContextMenuStrip = n.ContextMenuStrip;
                        gets(n.LastNode, he.NextSibling);
                        n.Ref();
                        break;
                    case "A":
                    case "a":
                        n.Items.Add(setItm(n, he));
                        n.Ref();
                        break;
                    case "DL":
                    case "dl":
                    case "DT":
                    case "dt":
                        gets(n, he.FirstChild);
                        goto case "P";
                    case "DD":
                        foreach (HtmlElement il in he.Children)
                        {
                            gets(n.LastNode, il);
                        }
                        goto case "P";
                    case "P":
                    case "p":
                        gets(n, he.NextSibling);
                        break;
                    default:
                        break;
                }
            }
            protected virtual ocNode setDir(HtmlElement he, ocNode p)
            {
                var n = he.InnerText;
                if (string.IsNullOrEmpty(n))
                {
                    n = "-";
                }
                var d = StoD(he.GetAttribute("ADD_DATE"));
                return new ocNode(p, n, d);
            }
            protected virtual ocItem setItm(ocNode n, HtmlElement he)
            {
                Count += 1;
                var u = new System.Uri(he.GetAttribute("HREF"));
                var d = StoD(he.GetAttribute("ADD_DATE"));
                var l = StoD(he.GetAttribute("LAST_MODIFIED"));
                var s = StoD(he.GetAttribute("LAST_VISIT"));
                var fu = he.GetAttribute("FEEDURL");
                var ic = he.GetAttribute("ICON_URI");
                return new ocItem(n, new ocFav(he.InnerText, u, d, l, s, ic, he.OuterHtml, !string.IsNullOrEmpty(fu)), null);
            }
            #endregion
            #region 出力
            internal override bool Save(TopNode n, ocNode d)
            {
                var nt = cnvStrt(n);
                foreach (var i in n.Items)
                {
                    nt += trm(n.Level + 1) + cnvFile(i.Fav);
                }
                foreach (ocNode i in n.Nodes)
                {
                    nt += cnvDir(i);
                }
                nt += trm(n.Level) + "</DL><p>\r\n";
                Microsoft.VisualBasic.FileIO.FileSystem.WriteAllText(n.Name, nt, false);
                n.MdfClear();
                TrClear(n, d);
                return true;
            }
            private static bool TrClear(TopNode n, ocNode d)
            {
                for (int ic = d.Items.Count - 1; ic >= 0; ic--)
                {
                    var It1 = d.Items[ic];
                    if (n.Equals(It1.Par.ParRoot))
                    {
                        d.Items.Remove(It1);
                    }
                }
                for (int ic = d.Nodes.Count - 1; ic >= 0; ic--)
                {
                    var It1 = (ocNode)d.Nodes[ic];
                    if (n.Equals(It1.ParRoot))
                    {
                        d.Nodes.Remove(It1);
                    }
                }
                return true;
            }
            internal override bool Save(string ps, ocNode n)
            {
                var nt = cnvStrt(n.Text);
                foreach (var i in n.Items)
                {
                    nt += trm(n.Level + 1) + cnvFile(i.Fav);
                }
                foreach (ocNode i in n.Nodes)
                {
                    nt += cnvDir(i);
                }
                nt += trm(n.Level) + "</DL><p>\r\n";
                try
                {
                    var dr = Path.GetDirectoryName(ps);
                    if (!Directory.Exists(dr))
                    {
                        Directory.CreateDirectory(dr);
                    }
                    Microsoft.VisualBasic.FileIO.FileSystem.WriteAllText(ps, nt, false);
                    return true;
                }
                catch (Exception x)
                {
                    msgbx.eshow(ps + " への出力に失敗しました。", "出力に失敗", x);
                    return false;
                }
            }
            
            protected virtual string cnvStrt(TopNode n)
            {
                if (n.head == null) { return cnvStrt(n.Text); }   //新規のセットを保存した後
                return "<!DOCTYPE NETSCAPE-Bookmark-file-1>\r\n<!-- This is an automatically generated file.\r\nIt will be read and overwritten.\r\nDo Not Edit! -->\r\n" + n.head;
            }
            protected virtual string cnvStrt(string title)
            {
                return "<!DOCTYPE NETSCAPE-Bookmark-file-1>\r\n<!-- This is an automatically generated file.\r\nIt will be read and overwritten.\r\nDo Not Edit! -->\r\n<TITLE>Bookmarks</TITLE>\r\n<H1>Bookmarks=" + title + "</H1>\r\n";
            }
            protected virtual string cnvDir(ocNode n)
            {
                var s = trm(n.Level) + "<DT><H3 FOLDED ADD_DATE=\"" + DtoS(n.Crate) + "\">" + n.Text + "</H3>\r\n";
                s += trm(n.Level + 1) + "<DL><p>\r\n";
                foreach (var i in n.Items)
                {
                    s += trm(n.Level + 1) + cnvFile(i.Fav);
                }
                foreach (ocNode i in n.Nodes)
                {
                    s += cnvDir(i);
                }
                s += trm(n.Level) + "</DL><p>\r\n";
                return s;
            }
            protected virtual string cnvFile(ocFav f)
            {
                if (string.IsNullOrEmpty(f.RAW) || f.OldName != null)
                {
                    return adFile(f);
                }
                var Hr = mkbf(f.RAW, "HREF=\"");
                if (string.IsNullOrEmpty(Hr))
                {
                    return adFile(f);
                }
                var Ad = mkbf(f.RAW, "ADD_DATE=\"");
                var Lv = mkbf(f.RAW, "LAST_VISIT=\"");
                var Lm = mkbf(f.RAW, "LAST_MODIFIED=\"");
                var Ic = mkbf(f.RAW, "ICON_URI=\"");
                var sb = new StringBuilder(f.RAW);
                sb = sb.Replace(Hr, "HREF=\"" + f.Url.AbsoluteUri);
                sb = sbrep(sb, Ad, "ADD_DATE=\"" + DtoS(f.Crate));
                sb = sbrep(sb, Lv, "LAST_VISIT=\"" + DtoS(f.Laccs));
                sb = sbrep(sb, Lm, "LAST_MODIFIED=\"" + DtoS(f.Modif));
                if (!string.IsNullOrEmpty(f.IcnUrl))
                {
                    sb = sbrep(sb, Ic, "ICON_URI=\"" + f.IcnUrl);
                }
                return "<DT>" + sb.ToString() + "\r\n";
            }
            protected static string mkbf(string rw, string at)
            {
                var s = rw.IndexOf(at, StringComparison.CurrentCultureIgnoreCase);
                if (s < 0)
                {
                    return null;
                }
                var n = rw.IndexOf("\"", s + at.Length, StringComparison.CurrentCultureIgnoreCase);
                n -= s;
                return rw.Substring(s, n);
            }
            protected static StringBuilder sbrep(StringBuilder sb, string o, string n)
            {
                if (string.IsNullOrEmpty(o))
                {
                    return sb.Replace(">", " " + n + "\">", sb.ToString().IndexOf('>'), 1);
                }
                return sb.Replace(o, n);
            }
            protected virtual string adFile(ocFav f)
            {
                var s = "<DT><A HREF=\"" + f.Url + "\" ADD_DATE=\"" + DtoS(f.Crate) + "\" LAST_VISIT=\"" + DtoS(f.Laccs) + "\" LAST_MODIFIED=\"" + DtoS(f.Modif) + "\"";
                if (!string.IsNullOrEmpty(f.IcnUrl))
                {
                    s += " ICON_URI=\"" + f.IcnUrl + "\"";
                }
                s += ">" + f.Name + "</A>\r\n";
                return s;
            }
            #endregion
            #region ユーティリティ
            protected static string trm(int d)
            {
                var s = "";
                for (int i = 0; i < d; i++)
                {
                    s += "    ";
                }
                return s;
            }
            internal static DateTime StoD(string s)
            {
                long l;
                if (!long.TryParse(s, out l))
                {
                    return new DateTime();
                }
                return new DateTime(1970, 1, 1, 9, 0, 0).AddSeconds(l);
            }
            protected static string DtoS(DateTime d)
            {
                if (d.Year == 1)
                {
                    return "";
                }
                var t = d.Subtract(new DateTime(1970, 1, 1, 9, 0, 0));
                return ((long)t.TotalSeconds).ToString();
            }
#endregion //ユーティリティ
        }
        #endregion //IE htm
        #region MF
        private class MF : IE_htm
        {
            protected override HtmlElement geth(TopNode n, HtmlDocument hd)
            {
                var st = "<META HTTP-EQUIV=\"Content-Type\" CONTENT=\"text/html; charset=" + hd.Encoding + "\">\r\n";
                st += "<TITLE>" + hd.Title + "</TITLE>";
                var he = geth(ref st, hd.Body.Children[0]);
                n.head = st + "<HR>\r\n";
                return he;
            }
            protected HtmlElement geth(ref string h, HtmlElement he)
            {
                if (he == null)
                {
                    return he;
                }
                switch (he.TagName)
                {
                    case "H1":
                    case "HR":
                        h = h + he.OuterHtml + "\r\n";
                        return geth(ref h, he.NextSibling);
                    case "DL":
                    case "dl":
                        return geth(ref h, he.FirstChild);
                    case "P":
                    case "p":
                        h = h + "<DL><p>\r\n";
                        return geth(ref h, he.NextSibling);
                    case "DT":
                    case "dt":
                        if (getc(ref h, he.FirstChild))
                        {
                            return geth(ref h, he.NextSibling);
                        }
                        break;
                    default:
                        return he;
                }
                return he;
            }
            protected bool getc(ref string h, HtmlElement he)
            {
                if (he == null)
                {
                    return false;
                }
                switch (he.TagName)
                {
                    case "A":
                    case "a":
                        if (!he.GetAttribute("HREF").StartsWith("place:"))
                        {
                            return false;
                        }
                        h = h + "<DT>" + he.OuterHtml + "\r\n";
                        return true;
                }
                return false;
            }
            protected override ocNode setDir(HtmlElement he, ocNode p)
            {
                var n = he.InnerText;
                if (string.IsNullOrEmpty(n))
                {
                    n = "-";
                }
                var d = StoD(he.GetAttribute("ADD_DATE"));
                var m = StoD(he.GetAttribute("LAST_MODIFIED"));
                bool PTF;
                bool.TryParse(he.GetAttribute("PERSONAL_TOOLBAR_FOLDER"), out PTF);
                return new ocNode(p, n, d, m, PTF);
            }
            protected override ocItem setItm(ocNode n, HtmlElement he)
            {
                Count += 1;
                var u = he.GetAttribute("HREF");
                var d = StoD(he.GetAttribute("ADD_DATE"));
                var l = StoD(he.GetAttribute("LAST_MODIFIED"));
                var fu = he.GetAttribute("FEEDURL");
                var ic = he.GetAttribute("ICON_URI");
                var i6 = he.GetAttribute("ICON");
                return new ocItem(n, new ocFav(he.InnerText, u, d, l, ic, i6, string.IsNullOrEmpty(i6) ? he.OuterHtml : he.OuterHtml.Replace(i6, null), !string.IsNullOrEmpty(fu)), null);
            }
            protected override string cnvStrt(string title)
            {
                return "<!DOCTYPE NETSCAPE-Bookmark-file-1>\r\n<!-- This is an automatically generated file.\r\n     It will be read and overwritten.\r\n     DO NOT EDIT! -->\r\n<META HTTP-EQUIV=\"Content-Type\" CONTENT=\"text/html; charset=UTF-8\">\r\n<TITLE>Bookmarks_" + title + "</TITLE>\r\n<H1>ブックマークメニュー</H1>\r\n<DL><p>\r\n";
            }
            protected override string cnvDir(ocNode n)
            {
                var s = trm(n.Level) + "<DT><H3 ADD_DATE=\"" + DtoS(n.Crate) + "\" LAST_MODIFIED=\"" + DtoS(n.Modif) + (n.MF_att_Tbr ? "\" PERSONAL_TOOLBAR_FOLDER=\"true" : "") + "\">" + n.Text + "</H3>\r\n" + (n.MF_att_Tbr ? "<DD>このフォルダの中身がブックマークツールバーに表示されます\r\n" : "");
                s += trm(n.Level + 1) + "<DL><p>\r\n";
                foreach (var i in n.Items)
                {
                    s += trm(n.Level + 1) + cnvFile(i.Fav);
                }
                foreach (ocNode i in n.Nodes)
                {
                    s += cnvDir(i);
                }
                s += trm(n.Level) + "</DL><p>\r\n";
                return s;
            }
            protected override string cnvFile(ocFav f)
            {
                if (string.IsNullOrEmpty(f.RAW) || f.OldName != null)
                {
                    return adFile(f);
                }
                var Hr = mkbf(f.RAW, "HREF=\"");
                if (string.IsNullOrEmpty(Hr))
                {
                    return adFile(f);
                }
                var Ad = mkbf(f.RAW, "ADD_DATE=\"");
                var Lm = mkbf(f.RAW, "LAST_MODIFIED=\"");
                var Ic = mkbf(f.RAW, "ICON_URI=\"");
                var I6 = mkbf(f.RAW, "ICON=\"");
                var sb = new StringBuilder(f.RAW);
                sb = sb.Replace(Hr, "HREF=\"" + f.Url.AbsoluteUri);
                sb = sbrep(sb, Ad, "ADD_DATE=\"" + DtoS(f.Crate));
                sb = sbrep(sb, Lm, "LAST_MODIFIED=\"" + DtoS(f.Modif));
                if (!string.IsNullOrEmpty(f.IcnUrl))
                {
                    sb = sbrep(sb, Ic, "ICON_URI=\"" + f.IcnUrl);
                }
                if (!string.IsNullOrEmpty(f.Icn64))
                {
                    sb = sbrep(sb, I6, "ICON=\"" + f.Icn64);
                }
                return "<DT>" + sb.ToString() + "\r\n";
            }
            protected override string adFile(ocFav f)
            {
                return "<DT><A HREF=\"" + f.Url + "\" ADD_DATE=\"" + DtoS(f.Crate) + "\" LAST_MODIFIED=\"" + DtoS(f.Modif) + (string.IsNullOrEmpty(f.IcnUrl) ? "" : "\" ICON_URI=\"" + f.IcnUrl) + (string.IsNullOrEmpty(f.Icn64) ? "" : "\" ICON=\"" + f.Icn64) + "\">" + f.Name + "</A>\r\n";
            }
        }
        #endregion //MF
        #region MF json
        private class MF_json : IIO
        {
            #region 読み込み
            internal override int Read(ocNode n)
            {
                Count = 0;
                n.Nodes.Clear();
                var ser = new DataContractJsonSerializer(typeof(mJson));
                try
                {
                    using (var sr = new StreamReader(n.Name))
                    {
                        return ((mJson)ser.ReadObject(sr.BaseStream)).MakeNode(n);
                    }
                }
                catch (Exception e)
                {
                    msgbx.eshow(n.Name + " の読込に失敗しました。", "json解析失敗", e);
                }
                return 0;
            }
            #endregion
            [DataContract]
            private class mJson
            {
                [DataMember()]
                private string type = "";
                [DataMember] 
                private string title;
                [DataMember]
                private mJatt[] annos;
                [DataMember]
                private long dateAdded;
                [DataMember]
                private long lastModified;
                [DataMember]
                private string uri;
                [DataMember]
                private mJson[] children;
                internal int MakeNode(ocNode n)
                {
                    int c = 0;
                    switch (type)
                    {
                        case "text/x-moz-place":
                            n.Items.Add(setItm(n));
                            c += 1;
                            break;
                        case "text/x-moz-place-container":
                            if (annos != null)
                            {
                                foreach (var a in annos)
                                {
                                    if (a.Get("livemark/feedURI") != null)
                                    {
                                        n.Items.Add(setFItm(n));
                                        c += 1;
                                        break;
                                    }
                                }
                            }
                            if (string.IsNullOrEmpty(title))
                            {
                                if (children != null)
                                {
                                    foreach (var i in children)
                                    {
                                        c += i.pmkNode(n);
                                    }
                                }
                            }
                            else
                            {
                                n.Nodes.Add(setDir(n));
                                n.LastNode.ContextMenuStrip = n.ContextMenuStrip;
                                if (children != null)
                                {
                                    foreach (var i in children)
                                    {
                                        c += i.pmkNode(n.LastNode);
                                    }
                                }
                            }
                            break;
                    }
                    n.Ref();
                    return c;
                }
                private int pmkNode(ocNode n)
                {
                    int c = 0;
                    switch (type)
                    {
                        case "text/x-moz-place":
                            n.Items.Add(setItm(n));
                            c += 1;
                            break;
                        case "text/x-moz-place-container":
                            if (annos != null)
                            {
                                foreach (var a in annos)
                                {
                                    if (a.Get("livemark/feedURI") != null)
                                    {
                                        n.Items.Add(setFItm(n));
                                        c += 1;
                                        break;
                                    }
                                }
                            }
                            n.Nodes.Add(setDir(n));
                            n.LastNode.ContextMenuStrip = n.ContextMenuStrip;
                            if (children != null)
                            {
                                foreach (var i in children)
                                {
                                    c += i.pmkNode(n.LastNode);
                                }
                            }
                            break;
                    }
                    n.Ref();
                    return c;
                }
                //1970年からのマイクロ秒
                private static DateTime UtoD(long l)
                {
                    return new DateTime(1970, 1, 1, 9, 0, 0).AddTicks(l * 10);
                }
                private ocNode setDir(ocNode p)
                {
                    bool BMTB = false;
                    if (annos != null)
                    {
                        foreach (var i in annos)
                        {
                            if (i.BMTB)
                            {
                                BMTB = true;
                            }
                        }
                    }
                    if (string.IsNullOrEmpty(title))
                    {
                        title = "-";
                    }
                    return new ocNode(p, title, UtoD(dateAdded), UtoD(lastModified), BMTB);
                }
                private ocItem setItm(ocNode n)
                {
                    return new ocItem(n, new ocFav(title, uri, UtoD(dateAdded), UtoD(lastModified), UtoD(lastModified)), null);
                }
                private ocItem setFItm(ocNode n)
                {
                    string l = null;
                    long e=0;
                    foreach (var i in annos)
                    {
                        if (l == null)
	                    {
                            l = i.Get("livemark/siteURI");
	                    }
                        if (i.Get("livemark/expiration") != null)
                        {
                            long.TryParse(i.Get("livemark/expiration") + "000", out e);
                        }
                    }
                    return new ocItem(n, new ocFav(title, l, UtoD(dateAdded), UtoD(lastModified),UtoD(e)), null);
                }
            }
            [DataContract]
            private class mJatt
            {
                [DataMember]
                private string name;
                [DataMember]
                private string value;
                internal bool BMTB
                {
                    get
                    {
                        return name == "bookmarkProperties/description";
                    }
                }
                internal string Get(string nm)
                {
                    if (name == nm)
                    {
                        return value;
                    }
                    return null;
                }
            }
        }
        #endregion
        #region CH
        private class CH : IIO
        {
            #region 読み込み
            internal override int Read(ocNode n)
            {
                Count = 0;
                n.Nodes.Clear();
                var ser = new DataContractJsonSerializer(typeof(chJson));
                try
                {
                    using (var sr = new StreamReader(n.Name))
                    {
                        return ((chJson)ser.ReadObject(sr.BaseStream)).MakeNode(n);
                    }
                }
                catch (Exception e)
                {
                    msgbx.eshow(n.Name + " の読込に失敗しました。", "chrome解析失敗", e);
                }
                return 0;
            }

            #endregion

            [DataContract]
            private class chJson
            {
                [DataMember]
                private sproot roots;
                internal int MakeNode(ocNode n)
                {
                    return roots.MakeNode(n);                
                }
            }
            [DataContract]
            private class sproot
            {
                [DataMember]
                private chJprt bookmark_bar;
                [DataMember]
                private chJprt other;
                internal int MakeNode(ocNode n)
                {
                    return bookmark_bar.MakeNode(n) + other.MakeNode(n);
                }
                
            }
            [DataContract]
            private class chJprt
            {
                [DataMember()]
                private string type = "";
                [DataMember]
                private chJprt[] children;
                [DataMember]
                private string date_added;
                [DataMember]
                private string date_modified;
                [DataMember]
                private string name;
                [DataMember]
                private string url;
                internal int MakeNode(ocNode n)
                {
                    int c=0;
                    switch (type)
                    {
                        case "url":
                            n.Items.Add(SetFav(n));
                            c += 1;
                            break;
                        case "folder":
                            n.Nodes.Add(SetDir(n));
                            n.LastNode.ContextMenuStrip = n.ContextMenuStrip;
                            foreach (var il in children)
                            {
                                c += il.MakeNode(n.LastNode);
                            }
                            n.LastNode.Ref();
                            break;
                    }
                    return c;
                }
                private ocNode SetDir(ocNode p)
                {
                    var dta=StoD(date_added);
                    var dtm=StoD(date_modified);
                    return new ocNode(p,name,dta,dtm,false);
                }
                private ocItem SetFav(ocNode p)
                {
                    var dta = StoD(date_added);
                    return new ocItem(p, new ocFav(name, url, dta, dta, dta), null);
                }
                internal static DateTime StoD(string s)
                {
                    long l;
                    if (!long.TryParse(s, out l))
                    {
                        return new DateTime();
                    }
                    return new DateTime(1601, 1, 1, 9, 0, 0).AddTicks(l * 10);
                }
            }
        }
        #endregion
        #region OP
        private class OP:IIO
        {
            #region 読み込み
            internal override int Read(ocNode n)
            {
                if (n.Tag == null || n.Tag.GetType() != typeof(string))
                {
                    return 0;
                }
                Count = 0;
                n.Nodes.Clear();
                var ls = ((string)n.Tag).Replace("\r", null).Split('\n');
                int c = 0;
                for (int i = 2; i < ls.Length; i++)
                {
                    if (ls[i].StartsWith("#URL"))
                    {
                        var Fv=SetFav(n, ls, ref i);
                        if (Fv != null)
                        {
                            n.Items.Add(Fv);
                            c += 1;
                        }                        
                    }
                    else if (ls[i].StartsWith("#FOLDER"))
                    {
                        c += SetDir(n, ls, ref i);
                    }
                }
                return c;
            }
            private int SetDir(ocNode n, string[] ls, ref int i)
            {
                int c = 0;
                i += 1;
                string s = null;
                for (int j = i; j < ls.Length; j++)
                {
                    if (ls[j].StartsWith("#FOLDER"))
                    {
                        c += SetDir(n, ls, ref j);
                    }
                    else if (ls[j].StartsWith("\tNAME="))
                    {
                        s = ls[j].Replace("\tNAME=", null);
                    }
                    else if (ls[j].StartsWith("\tCREATED="))
                    {
                        var d = IO.IE_htm.StoD(ls[j].Replace("\tCREATED=", null));
                        n.Nodes.Add(new ocNode(n, s, d));
                        n.LastNode.ContextMenuStrip = n.ContextMenuStrip;
                        c = SetDir(n.LastNode, ls, ref j);
                        i = j;
                        break;
                    }
                    else if (ls[j].StartsWith("#URL"))
                    {
                        var Fv = SetFav(n, ls, ref j);
                        if (Fv != null)
                        {
                            n.Items.Add(Fv);
                            c += 1;
                        }
                    }
                    else if (ls[j].StartsWith("-"))
                    {
                        i = j;
                        break;
                    }
                }
                n.Ref();
                return c;
            }
            private static ocItem SetFav(ocNode n, string[] ls, ref int i)
            {
                i+=1;
                string s = null, u = null;
                var d = DateTime.Now;
                for (int j = i; j < ls.Length; j++)
                {
                    if (ls[j].StartsWith("\tNAME="))
                    {
                        s = ls[j].Replace("\tNAME=", null);
                    }
                    if (ls[j].StartsWith("\tURL="))
                    {
                        u = ls[j].Replace("\tURL=", null);
                    }
                    if (ls[j].StartsWith("\tCREATED="))
                    {
                        d = IO.IE_htm.StoD(ls[j].Replace("\tCREATED=", null));
                    }
                    if (string.IsNullOrEmpty(ls[j]))
                    {
                        i = j;
                        break;
                    }
                }
                if (string.IsNullOrEmpty(s) || string.IsNullOrEmpty(u))
                {
                    return null;
                }
                return new ocItem(n, new ocFav(s, u, d, d, d), null);
            }
            #endregion
        }
        #endregion//OP
    }    
}
