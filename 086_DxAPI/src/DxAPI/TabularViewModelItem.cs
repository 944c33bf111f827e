/*
 * Base for tabular items that reach their native object through a safe pointer, resolved on each
 * access through the global object factory. Both Dispose paths end in Cleanup.
 */
using System;
using System.Data.SqlClient;

using BOOL = System.Boolean;

using NExpose;


using StringBuilderPtr = System.IntPtr;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using static global::Module1;

namespace DxAPI
{
    public partial class TabularViewModelItem : IDisposable
    {
        protected unsafe NXISafePtr* m_pSafePtr;

        private void Destroy()
        {
            Cleanup();
        }

        protected unsafe TabularViewModelItem()
        {
            m_pSafePtr = null;
        }

        /// <summary>
        /// Returns null if the factory or the safe pointer is missing. KeepAlive on every path
        /// keeps this object reachable until the native resolve is done.
        /// </summary>
        protected unsafe NXIObject* GetNXIObject()
        {
            NreObjectFactory* pFactory = NreObjectFactory_GetInstance();
            if (pFactory == null)
            {
                GC.KeepAlive(this);
                return null;
            }

            NXISafePtr* pSafePtr = m_pSafePtr;
            if (pSafePtr == null)
            {
                GC.KeepAlive(this);
                return null;
            }

            NXIObject* retVal = NreObjectFactory_ResolveSafePtr(pFactory, pSafePtr);
            GC.KeepAlive(this);
            return retVal;
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(BOOL bDisposing)
        {
            Cleanup();
        }

        /// <summary>
        /// Suppresses finalization after the explicit cleanup.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
