/*
 * Lets managed code enumerate a native collection. Collection stores the native pointer, an
 * IObjectCreator for turning native elements into managed wrappers, and a memory-management flag.
 * Enumerator keeps the source collection, a native iterator pointer and a creator. EnumeratorEx
 * adds a cached current element that Current returns and Reset clears before calling the base
 * reset. Collection and Enumerator both call ReleaseObject on either dispose path, and their
 * public Dispose suppresses finalization afterwards.
 */
namespace ElterixAPI
{
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;

    internal partial class Enumerator: IEnumerator, IDisposable
    {
        protected Collection m_SrcCollection;

        protected unsafe NXIIterator* m_pIterator;

        protected IObjectCreator m_pObjCreator;

       
        private void DestroyObject()
        {
            this.ReleaseObject();
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.DestroyObject();
            }
            else
            {
                this.ReleaseObject();
            }
        }

        /// <summary>
        /// Dispose(true) runs first, then GC.SuppressFinalize, so any finalizer is skipped once the
        /// enumerator has been released explicitly.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    public partial class Collection: IEnumerable, IDisposable
    {
        protected unsafe NXICollection* m_pCollection;

        protected IObjectCreator m_pObjCreator;

        /// <summary>
        /// Taken unchanged from the constructor argument.
        /// </summary>
        protected bool m_bManageMemory;

       

        /// <summary>
        /// The pointer is cast and stored without validation, so a null pSrc is accepted as is.
        /// pObjCreator is kept for building managed wrappers for elements.
        /// </summary>
        public unsafe Collection(void* pSrc, IObjectCreator pObjCreator, [MarshalAs(UnmanagedType.U1)] bool bManageMemory): base()
        {
            m_pCollection = (NXICollection*)pSrc;
            m_pObjCreator = pObjCreator;
            m_bManageMemory = bManageMemory;
        }

        /// <summary>
        /// Calls Remove on every element and returns true only if all of them succeed. Elements are
        /// still visited after a failure, because Remove is called before result is checked.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool Clear()
        {
            IEnumerator enumerator;
            bool result;
            result = true;
            // The finally block below disposes this enumerator even when a cast or a Remove call
            // throws.
            enumerator = GetEnumerator();
            IDisposable disposable;
            try
            {
                bool num;
                while (enumerator.MoveNext())
                {
                    ElterixObject elteRixObj;
                    // Elements must derive from ElterixObject; any other type throws
                    // InvalidCastException.
                    elteRixObj = (ElterixObject)enumerator.Current;
                    // Worked example: if Remove returns true, false, true, then result goes true,
                    // false, false, and Clear returns false.
                    num = elteRixObj.Remove() && result ? true : false;
                    result = num;
                }
            }
            finally
            {
                disposable = enumerator as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
            // Reached only when enumeration finishes without throwing; an exception from the loop
            // skips this release.
            this.ReleaseObject();
            return result;
        }

        /// <summary>
        /// Exposes the raw native pointer, which is null if the collection was constructed with
        /// null.
        /// </summary>
        public unsafe void* GetCPPCollection()
        {
            return m_pCollection;
        }

        private void DestroyObject()
        {
            this.ReleaseObject();
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.DestroyObject();
            }
            else
            {
                this.ReleaseObject();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    internal class EnumeratorEx: Enumerator
    {
        protected object m_curObject;

       
        public unsafe EnumeratorEx(Collection collection, void* pSrc, IObjectCreator pObjCreator): base(collection, pSrc, pObjCreator)
        {
            bool @throw;
            @throw = false;
            try
            {
                m_curObject = null;
                @throw = true;
            }
            finally
            {
                if (!@throw)
                {
                    this.Dispose(true);
                }
            }
        }

        /// <summary>
        /// Returns the cached element, which is null right after construction and after Reset.
        /// </summary>
        public override object Current
        {
            get
            {
                return m_curObject;
            }
        }

        public override void Reset()
        {
            m_curObject = null;
            base.Reset();
        }
    }
}
