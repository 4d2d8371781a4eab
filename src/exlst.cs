/*
 * Keeps the exclusion list: items paired with a match kind, and folder paths. exist reports
 * whether an item or folder is excluded, by exact bookmark, URL or host for items and by folder
 * prefix for both. Add and remov reject duplicates or report a missing entry; Adds and removs wrap
 * them and save the list through IOControler.save_ex only when the change took place.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace OC
{
    public class exlst
    {
        public System.Collections.ObjectModel.Collection<exi> Items { get; set; }
        public System.Collections.ObjectModel.Collection<string> Dirs { get; set; }
        public exlst()
        {
            Items=new System.Collections.ObjectModel.Collection<exi>();
            Dirs=new System.Collections.ObjectModel.Collection<string>();
        }
        #region
        /// <summary>
        /// The &amp;&amp; short-circuits, so saving happens only after a real change; false means a
        /// duplicate or a failed save.
        /// </summary>
        internal bool Adds(ocNode n)
        {
            return (Add(n) && IOControler.save_ex(this));
        }
        internal bool removs(ocNode n)
        {
            return (remov(n) && IOControler.save_ex(this));
        }
        internal bool Adds(ocItem o,exst e)
        {
            return (Add(o,e) && IOControler.save_ex(this));
        }
        internal bool removs(ocItem o,exst e)
        {
            return (remov(o, e) && IOControler.save_ex(this));
        }
        internal bool Adds(exi x)
        {
            return (Add(x) && IOControler.save_ex(this));
        }
        internal bool removs(exi x)
        {
            return (remov(x) && IOControler.save_ex(this));
        }
        internal bool Add(ocNode n)
        {
            if (Dirs.Contains(n.FullPath))
            {
                return false;
            }
            Dirs.Add(n.FullPath);
            return true;            
        }
        internal bool remov(ocNode n)
        {
            return Dirs.Remove(n.FullPath);
        }
        internal bool Add(ocItem o,exst e)
        {
            return Add(new exi() { fv = o.Fav, ex=e });
        }
        internal bool remov(ocItem o, exst e)
        {
            return remov(new exi() { fv = o.Fav, ex = e });
        }
        /// <summary>
        /// Contains relies on exi.Equals, so the same bookmark and kind is never stored twice.
        /// </summary>
        private bool Add(exi x)
        {
            if (Items.Contains(x))
            {
                return false;
            }            
            Items.Add(x);
            return true;            
        }
        private bool remov(exi x)
        {
            return Items.Remove(x);
        }
        /// <summary>
        /// Clears only Items; Dirs stay and nothing is saved.
        /// </summary>
        internal void Clear()
        {
            Items.Clear();
        }
        #endregion


        /// <summary>
        /// Each item rule is tested by its kind: match compares whole bookmarks, url the URLs,
        /// domain only the host names; the folder rules then use a backslash boundary, so rule
        /// "A\B" excludes items in "A\B\C" but not in "A\BC".
        /// </summary>
        internal bool exist(ocItem o)
        {
            foreach (exi x in Items)
            {
                switch (x.ex)
                {
                    case exst.match:
                        if (o.Fav.Equals(x.fv))
                        {
                            return true;
                        }
                        break;
                    case exst.url:
                        if (o.Fav.Url.Equals(x.fv.Url))
                        {
                            return true;
                        }
                        break;
                    case exst.domain:
                        if (o.Fav.Url.DnsSafeHost.Equals(x.fv.Url.DnsSafeHost))
                        {
                            return true;
                        }
                        break;

                }
            }
            foreach (string s in Dirs)
            {
                if ((o.ParFullPath + "\\").StartsWith(s + "\\"))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A folder is excluded when it equals a listed folder or lies below one.
        /// </summary>
        internal bool exist(ocNode o)
        {
            foreach (string s in Dirs)
            {
                if ((o.FullPath + "\\").StartsWith(s + "\\"))
                {
                    return true;
                }
            }
            return false;
        }

    }
    /// <summary>
    /// Value equality lets Collection's Contains and Remove find a rule from a freshly built exi.
    /// </summary>
    public class exi
    {
        public ocFav fv { get; set; }
        public exst ex { get; set; }
        //同じお気に入りと種類なら同じ例外
        public override bool Equals(object obj) { exi x = obj as exi; return x != null && x.ex == ex && Equals(x.fv, fv); }
        /// <summary>
        /// Hash combines the bookmark's hash with the kind by XOR, matching Equals, with 0 for a
        /// null bookmark.
        /// </summary>
        public override int GetHashCode() { return (fv == null ? 0 : fv.GetHashCode()) ^ ex.GetHashCode(); }
    }
}
