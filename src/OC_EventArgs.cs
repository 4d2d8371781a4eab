/*
 * Event argument types that carry node or item payloads, an rItem, or an on/off flag to handlers;
 * each constructor sets only the fields for its case, so every other property reads as null.
 */
using System;


namespace OC
{
    public class OCEvntArgs : EventArgs
    {
        internal ocNode ocNode { get { return n; } }
        internal ocNode ocNodeB { get { return nb; } }
        internal ocItem ocItem { get { return o; } }
        internal ocItem ocItemB { get { return ob; } }
        internal string NewName { get { return nn; } }
        private ocNode n;
        private ocNode nb;
        private ocItem o;
        private ocItem ob;
        private string nn;

        /// <summary>
        /// The pair forms fill both the primary slot and the B slot; the single forms leave B null.
        /// </summary>
        internal OCEvntArgs(ocNode a, ocNode b)
        {
            n = a;
            nb = b;
        }

        internal OCEvntArgs(ocItem a, ocItem b)
        {
            o = a;
            ob = b;
        }

        internal OCEvntArgs(ocNode ocn)
        {
            n = ocn;
        }

        internal OCEvntArgs(ocItem oci)
        {
            o = oci;
        }

        /// <summary>
        /// NewName is non-null only when one of the two name-taking constructors is used.
        /// </summary>
        internal OCEvntArgs(ocItem oci, string nm)
        {
            o = oci;
            nn = nm;
        }
        internal OCEvntArgs(ocNode ocn, string nm)
        {
            n = ocn;
            nn = nm;
        }
    }

    public class RSEvntArgs : EventArgs
    {
        internal rItem rItem { get { return r; } }
        private rItem r;
        internal RSEvntArgs(rItem ri)
        {
            r = ri;
        }
    }

    public class ResEvntArgs : EventArgs
    {

        /// <summary>
        /// The private setter fixes Active at construction.
        /// </summary>
        internal bool Active { get; private set; }
        internal ResEvntArgs(bool actv)
        {
            Active = actv;
        }
    }
}
