/*
 * Two plain value structs hidden from editor completion: iph80c holds eight shorts (16 bytes) and
 * iph80g holds two uints (8 bytes).
 */
using System.ComponentModel;

namespace nsoftware.Sys.Internal.Private {
    [EditorBrowsable(EditorBrowsableState.Never)]
    public struct iph80c
    {
        internal short a;
        internal short b;
        internal short c;
        internal short d;
        internal short e;
        internal short f;
        internal short g;
        internal short h;
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public struct iph80g
    {
        internal uint a;
        internal uint b;
    }
}
