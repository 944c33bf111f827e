namespace ElterixAPI
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;

    internal partial class Enumerator
    {
        protected bool m_bStarted;

        /// <summary>
        /// The iterator starts on the first element, so Current holds it before MoveNext is called;
        /// the first MoveNext only reports whether there is one.
        /// </summary>
        public unsafe Enumerator(Collection collection, void* pSrc, IObjectCreator pObjCreator): base()
        {
            m_SrcCollection = collection;
            m_pObjCreator = pObjCreator;
            // A null source leaves the iterator null, so Current returns null and MoveNext returns
            // false from the start.
            m_pIterator = (pSrc != null) ? Module1.NXICollection_CreateIterator((NXICollection*)pSrc) : null;
            m_bStarted = false;
        }

        public virtual unsafe object Current
        {
            get
            {
                if (m_pIterator == null || m_pObjCreator == null)
                {
                    return null;
                }
                void* current = Module1.NXIIterator_Current(m_pIterator);
                // Keeps this wrapper reachable until the native call returns, so finalization
                // cannot start while the iterator is in use.
                GC.KeepAlive(this);
                return (current != null) ? m_pObjCreator.Create(current) : null;
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool MoveNext()
        {
            if (m_pIterator == null)
            {
                return false;
            }
            if (!m_bStarted)
            {
                m_bStarted = true;
                return Module1.NXIIterator_Current(m_pIterator) != null;
            }
            // After the first call, each call advances; a zero result means the end was reached.
            return Module1.NXIIterator_Next(m_pIterator) != 0;
        }

        public virtual unsafe void Reset()
        {
            // Clearing the flag makes the next MoveNext check the current element again instead of
            // advancing past it.
            m_bStarted = false;
            if (m_pIterator != null)
            {
                Module1.NXIIterator_Reset(m_pIterator);
            }
        }

        protected unsafe void ReleaseObject()
        {
            // The field is cleared before the release, so a second call sees null and releases
            // nothing.
            NXIIterator* iterator = m_pIterator;
            m_pIterator = null;
            if (iterator != null)
            {
                Module1.NXIIterator_Release(iterator);
            }
        }

        ~Enumerator()
        {
            this.Dispose(false);
        }
    }

    public partial class Collection
    {
        public unsafe IEnumerator GetEnumerator()
        {
            return new Enumerator(this, m_pCollection, m_pObjCreator);
        }

        /// <summary>
        /// Zero for a collection without native list.
        /// </summary>
        public unsafe int GetCount()
        {
            if (m_pCollection == null)
            {
                return 0;
            }
            int count = Module1.NXICollection_GetCount(m_pCollection);
            // Same reason as in the enumerator: the wrapper stays reachable for the whole native
            // call.
            GC.KeepAlive(this);
            return count;
        }

        /// <summary>
        /// Frees the native list only when this wrapper manages its memory.
        /// </summary>
        protected unsafe void ReleaseObject()
        {
            NXICollection* collection = m_pCollection;
            m_pCollection = null;
            // The pointer is dropped even when the memory is not managed here, so this wrapper
            // never touches the list again.
            if (collection != null && m_bManageMemory)
            {
                Module1.NXICollection_Release(collection);
            }
        }

        ~Collection()
        {
            this.Dispose(false);
        }
    }
}
