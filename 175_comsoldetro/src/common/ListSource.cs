/*
 * Holds a list of entries for a graph object, starting with the shared immutable empty list.
 * SetEntries stores the given reference, so later changes to that list show through GetEntries.
 */
using System;
using System.Runtime.CompilerServices;

using java.io;

using List = java.util.List;

using Collections = java.util.Collections;
namespace com.soldetro.common
{
    public class ListSource : GraphObjectBase
    {
        private java.util.List entries;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ListSource()
        {
            this.entries = java.util.Collections.EMPTY_LIST;
            GC.KeepAlive(this);
        }

        virtual public java.util.List GetEntries()
        {
            return this.entries;
        }

        virtual public void SetEntries(java.util.List list)
        {
            this.entries = list;
        }
    }
}
