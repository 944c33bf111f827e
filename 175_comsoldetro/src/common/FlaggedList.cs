/*
 * Pairs a replaceable list with a boolean flag, each reached only through virtual getters and
 * setters; the flag starts false and the list starts as a new NodeList.
 */
using System;
using System.Runtime;
using System.Runtime.CompilerServices;

using IKVM.Attributes;
using IKVM.Runtime;

using com.soldetro.drawing.geometry;
using com.soldetro.graph;


namespace com.soldetro.common
{
    [SourceFile(null)]
    public class FlaggedList : java.lang.Object
    {
        private java.util.List entries;
        private bool flagged;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FlaggedList()
        {
            // SetEntries may later replace this with any list, null included, so GetEntries can
            // return null after such a call.
            this.entries = new NodeList();
        }

        public virtual java.util.List GetEntries()
        {
            return this.entries;
        }

        public virtual void SetEntries(java.util.List list)
        {
            this.entries = list;
        }

        public virtual bool IsFlagged()
        {
            return this.flagged;
        }

        public virtual void SetFlagged(bool value)
        {
            this.flagged = value;
        }
    }
}
