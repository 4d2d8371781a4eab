using System;
using System.Collections.Generic;
using System.Text;

namespace OC {
  internal class hdocs : IDisposable {

    Type hdType;
    Type hdType2;
    Type heMetaT;
    Type heLnkT;
    Type hclctnT;

    Object doc;
    Uri ur;
    /// <summary>
    /// True when the written markup yields no body; favur sets it back to false once it finds a
    /// usable icon link.
    /// </summary>
    bool rsm;
    internal bool Rsme { get { return rsm; } }

    internal hdocs(Object o)
      : this() {
      doc = o;
    }
    internal hdocs() {
      hdType = Type.GetTypeFromCLSID(new Guid("25336920-03F9-11CF-8FD0-00AA00686F13"));
      hdType2 = Type.GetTypeFromCLSID(new Guid("332C4425-26CB-11D0-B483-00C04FD90119"));
      heMetaT = Type.GetTypeFromCLSID(new Guid("3050F275-98B5-11CF-BB82-00AA00BDCE0B"));
      heLnkT = Type.GetTypeFromCLSID(new Guid("3050F277-98B5-11CF-BB82-00AA00BDCE0B"));
      hclctnT = Type.GetTypeFromCLSID(new Guid("3050F21F-98B5-11CF-BB82-00AA00BDCE0B"));

      try {
        doc = hdType.InvokeMember(null, System.Reflection.BindingFlags.CreateInstance, null, null, null);
      } catch {   //COMのMSHTMLが作れない環境(Mono)では stubs/MSHTML.cs の代わりの型
        hdType = hdType2 = typeof(mshtml.HTMLDocument);
        heMetaT = heLnkT = typeof(mshtml.HTMLElement);
        hclctnT = typeof(mshtml.HTMLElementCollection);
        doc = new mshtml.HTMLDocument();
      }
      hdType.InvokeMember("designMode", System.Reflection.BindingFlags.SetProperty, null, doc, new Object[] { "on" });
    }

    ~hdocs() {
      if (doc == null || !System.Runtime.InteropServices.Marshal.IsComObject(doc)) { return; }
      System.Runtime.InteropServices.Marshal.ReleaseComObject(doc);
      doc = null;
    }

    internal void write(Uri u, string htm) {
      // The Uri is kept as the base for favur's relative links and default icon path, so favur
      // must not run before write.
      ur = u;
      hdType2.InvokeMember("write", System.Reflection.BindingFlags.InvokeMethod, null, doc, new Object[] { htm });
      rsm = hdType2.InvokeMember("body", System.Reflection.BindingFlags.GetProperty, null, doc, null) == null;
    }

    internal string title { get { return (string)hdType2.InvokeMember("title", System.Reflection.BindingFlags.GetProperty, null, doc, null); } }

    internal System.Text.Encoding Enco {
      get {
        // Used when no meta tag gives a charset the platform recognises.
        const string e = "Shift_JIS";
        foreach (Object o in hmetas()) {
          try {
            string c = (string)heMetaT.InvokeMember("httpEquiv", System.Reflection.BindingFlags.GetProperty, null, o, null);
            // The http-equiv value must begin with content-type; a match later in the string is
            // skipped.
            if (string.IsNullOrEmpty(c) || (c.IndexOf("content-type", StringComparison.CurrentCultureIgnoreCase) != 0)) { continue; }

            string a = (string)heMetaT.InvokeMember("content", System.Reflection.BindingFlags.GetProperty, null, o, null);
            // For content "text/html; charset=UTF-8", ci points at "charset=", and the eight
            // characters after ci start "UTF-8"; anything following stays in ec, and a name
            // GetEncoding rejects throws into the catch, moving on to the next meta.
            int ci = a.IndexOf("charset=", StringComparison.CurrentCultureIgnoreCase);
            if (ci < 0) { continue; }
            string ec = a.Substring(ci + 8);
            if (string.IsNullOrEmpty(ec)) { continue; }

            Encoding enc = Encoding.GetEncoding(ec);
            if (enc == null) {continue; }
            return enc;
          } catch {}
        }
        return Encoding.GetEncoding(e);
      }
    }

    object[] hmetas() { return GetAry(hdType.InvokeMember("getElementsByTagName", System.Reflection.BindingFlags.InvokeMethod, null, doc, new Object[] { "meta" })); }

    internal string favur {
      get {
        foreach (Object o in hlinks()) {
          string a = (string)heLnkT.InvokeMember("rel", System.Reflection.BindingFlags.GetProperty, null, o, null);
          if (!string.IsNullOrEmpty(a)) {
            // Both prefixes are tested because "shortcut icon" does not begin with "icon".
            if ((a.IndexOf("shortcut icon", StringComparison.CurrentCultureIgnoreCase) == 0) || (a.IndexOf("icon", StringComparison.CurrentCultureIgnoreCase) == 0)) {
              string b = (string)heLnkT.InvokeMember("href", System.Reflection.BindingFlags.GetProperty, null, o, null);
              if (!string.IsNullOrEmpty(b)) {
                string c = mkurl(ur, b);
                // The first resolved href ending in "ico" wins; other image links are passed over.
                if (!string.IsNullOrEmpty(c) && c.EndsWith("ico")) { rsm = false; return c; }
              }
            }
          }
        }
        // With no usable link, the fallback is the scheme, host and port of the written page plus
        // "/favicon.ico".
        return (ur.GetLeftPart(UriPartial.Authority) + "/favicon.ico");
      }
    }

    object[] hlinks() { return GetAry(hdType.InvokeMember("getElementsByTagName", System.Reflection.BindingFlags.InvokeMethod, null, doc, new Object[] { "link" })); }

    static string mkurl(Uri ur, string iur) {
      Uri i;
      // An absolute, non-file href is forced onto the page's scheme by text replacement; anything
      // else is resolved relative to the page, and null means neither parse worked.
      if(Uri.TryCreate(iur, UriKind.Absolute, out i) && !i.IsFile) {
        if (i.Scheme != ur.Scheme) { return i.AbsoluteUri.Replace(i.Scheme + "://", ur.Scheme + "://"); }
        return i.AbsoluteUri;
      } else if(Uri.TryCreate(ur, iur, out i)) {
        return i.AbsoluteUri;
      }
      return null;
    }

    object[] GetAry(Object c) {
      // Copies the collection into an array through its length and item(i) members; a length below
      // one gives an empty array.
      int cn = (int)hclctnT.InvokeMember("length", System.Reflection.BindingFlags.GetProperty, null, c, null);
      if (cn < 1) { return new Object[] { }; }
      Object[] a = new Object[cn];
      for (int i = 0; i < cn; i++) {
        a[i] = hclctnT.InvokeMember("item", System.Reflection.BindingFlags.InvokeMethod, null, c, new Object[] { i });
      }
      return a;
    }

    public void Dispose() {
      if (doc != null && System.Runtime.InteropServices.Marshal.IsComObject(doc)) { System.Runtime.InteropServices.Marshal.ReleaseComObject(doc); }
      doc = null;
      // The COM reference is already released, so the finalizer is skipped.
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// Subclasses supply desc; the rType chosen at construction fixes the label, icons and whether a
  /// menu exists.
  /// </summary>
  internal abstract class rTopNode : System.Windows.Forms.TreeNode, IResTopNode {
    rType rt;
    System.Windows.Forms.TreeView tv;

    /// <summary>
    /// While true, the context menu's Opening is cancelled, so the node can't be closed mid-check.
    /// </summary>
    bool ck;

    EventHandler closed;
    EventHandler<MsgEvntArgs> msgChnged;

    //抽象
    internal abstract string desc { get; }

    internal event EventHandler Closed { add { closed += value; } remove { closed -= value; } }
    internal event EventHandler<MsgEvntArgs> MsgChnged { add { msgChnged += value; } remove { msgChnged -= value; } }


    public rType RType { get { return rt; } }
    internal bool chking {
      set {
        ck = value;
        // Each child must be an rsNode, since the loop casts every node.
        foreach (rsNode n in Nodes) { n.chking = value; }
      }
    }
    internal bool Empty { get { return Items.Count == 0 && Nodes.Count == 0; } }
    internal List<rItem> Items { get; set; }

    //コンストラクタ
    internal rTopNode(ref System.Windows.Forms.TreeView t, rType r) {
      Items = new List<rItem>();
      tv = t;
      rt = r;

      // Runs after rt is set because the switch reads RType.
      setrt();
    }
    void setrt() {
      switch (RType) {
        case rType.CK:
          Text = "問題";
          ImageKey = "CK";
          SelectedImageKey = "CK_";
          MkMenu();
          break;
        case rType.WR:
          Text = "重複";
          ImageKey = "WR";
          SelectedImageKey = "WR_";
          MkMenu();
          break;
        case rType.FD:
          Text = "検索";
          ImageKey = "FD";
          SelectedImageKey = "FD_";
          MkMenu();
          break;
        case rType.TR:
        // TR and unknown kinds get no text, icons or menu.
        default:
          break;
      }
    }

    void MkMenu() {
      ContextMenuStrip = new System.Windows.Forms.ContextMenuStrip();
      ContextMenuStrip.ShowImageMargin = false;
      #region Items
      ContextMenuStrip.Items.Add("閉じる");
      #endregion
      #region Events
      ContextMenuStrip.Items[0].Click += new EventHandler(rNode_Click);
      ContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(ContextMenuStrip_Opening);
      #endregion
    }
    void ContextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e) { e.Cancel = ck; }

    #region MenuEvents
    /// <summary>
    /// Clearing first makes Empty true, which is the only case in which RmvTV removes the node.
    /// </summary>
    void rNode_Click(object sender, EventArgs e) { Clear(); RmvTV(); }
    #endregion

    internal void SetTV() {
      // Already in a tree: no second insert.
      if (TreeView != null) { return; }
      int i = 0;
      // Inserts before the first top node with a larger RType, so top nodes stay ordered by kind
      // and a new node goes after existing ones of equal kind; every top node must implement
      // IResTopNode.
      for (; i < tv.Nodes.Count; i++) { if (((IResTopNode)tv.Nodes[i]).RType > RType) { break; } }
      tv.Nodes.Insert(i, this);
    }
    internal void RmvTV() {
      // A node that still holds items or children stays, and Closed is not raised.
      if (!Empty) { return; }
      tv.Nodes.Remove(this);
      if (closed != null) { closed(this, new EventArgs()); }
    }
    internal void Clear() { Items.Clear(); Nodes.Clear(); }

    //Exp/Imp
    internal void Imp(rtn t, EventHandler h) {
      // A null t only clears; the node joins the tree only when something was imported, and h is
      // handed to each rebuilt child node.
      Clear();
      if (t != null) {
        foreach (ritm r in t.Items) { Items.Add(new rItem(r)); }
        foreach (rnd n in t.Nodes) { Nodes.Add(new rsNode(n, h)); }
      }
      if (!Empty) { SetTV(); }
    }
    internal rtn Exp() { return new rtn(this); }

    /// <summary>
    /// Lets subclasses raise MsgChnged with a message text; nothing happens without a subscriber.
    /// </summary>
    internal void OnMsg(string m) { if (msgChnged != null) { msgChnged(this, new MsgEvntArgs(m)); } }
  }
}
