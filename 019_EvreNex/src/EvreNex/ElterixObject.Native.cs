namespace ElterixAPI
{
    using System;

    public partial class ElterixObject
    {
        public unsafe ElterixObject(): this((void*)null)
        {
        }

        public unsafe ElterixObject(IntPtr pSorceObj): this((void*)pSorceObj)
        {
        }

        /// <summary>
        /// Attaches the wrapper to a native object through a counted reference; the reference held
        /// before is released. A null object leaves the wrapper empty.
        /// </summary>
        public virtual unsafe void SetNXIBase(void* pSorceObj)
        {
            this.ReleaseObject();
            if (pSorceObj != null)
            {
                m_pSmartPtr = Module1.NXISmartPtr_Construct((NXIBase*)pSorceObj);
            }
        }

        protected unsafe void ReleaseObject()
        {
            NXISmartPtr* smartPtr = m_pSmartPtr;
            m_pSmartPtr = null;
            if (smartPtr != null)
            {
                Module1.NXISmartPtr_Destroy(smartPtr);
            }
        }

        ~ElterixObject()
        {
            this.Dispose(false);
        }
    }
}
