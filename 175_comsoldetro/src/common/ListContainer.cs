/*
 * Holds five independent lists behind virtual getters and setters, none of which reads or changes
 * the others; NodeValueTable extends it with a per-node value map.
 */
using System;
using System.Runtime;
using System.Runtime.CompilerServices;

using IKVM.Attributes;
using IKVM.Runtime;

using com.soldetro.drawing.geometry;

using com.soldetro.graph;
using com.soldetro.util;


namespace com.soldetro.common
{
    [SourceFile(null)]
    public class ListContainer : GraphObjectBase
    {
        private java.util.List primaryList;
        private java.util.List secondaryList;
        private java.util.List tertiaryList;
        private java.util.List quaternaryList;
        private java.util.List auxiliaryList;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ListContainer()
        {
            // Each list starts as the shared immutable Collections.EMPTY_LIST, so calling add on
            // an initial value throws UnsupportedOperationException. Callers must install their
            // own list with a setter before adding items.
            this.primaryList = java.util.Collections.EMPTY_LIST;
            this.secondaryList = java.util.Collections.EMPTY_LIST;
            this.tertiaryList = java.util.Collections.EMPTY_LIST;
            this.quaternaryList = java.util.Collections.EMPTY_LIST;
            this.auxiliaryList = java.util.Collections.EMPTY_LIST;
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Each setter stores the reference it is given, so later changes made through the caller's
        /// list show up here, and passing null makes the matching getter return null.
        /// </summary>
        public virtual void SetPrimaryList(java.util.List list)
        {
            this.primaryList = list;
        }

        public virtual java.util.List GetPrimaryList()
        {
            return this.primaryList;
        }

        public virtual void SetSecondaryList(java.util.List list)
        {
            this.secondaryList = list;
        }

        public virtual java.util.List GetSecondaryList()
        {
            return this.secondaryList;
        }

        public virtual void SetTertiaryList(java.util.List list)
        {
            this.tertiaryList = list;
        }

        public virtual java.util.List GetTertiaryList()
        {
            return this.tertiaryList;
        }

        public virtual void SetQuaternaryList(java.util.List list)
        {
            this.quaternaryList = list;
        }

        public virtual java.util.List GetQuaternaryList()
        {
            return this.quaternaryList;
        }

        public virtual java.util.List GetAuxiliaryList()
        {
            return this.auxiliaryList;
        }

        public virtual void SetAuxiliaryList(java.util.List list)
        {
            this.auxiliaryList = list;
        }
    }
}
