/*
 * Project search criteria on top of SearchCriteria. They read and write int fields of the native
 * criteria at fixed byte offsets. The constructor writes 2 at offset 16, the same field FindInType
 * exposes as a SearchType. The two flag properties store true as 1 and false as 0. Disposal has
 * the same shape as in FavoritesSearchCriteria.
 */
namespace ElterixAPI
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;

    public class ProjectSearchCriteria: SearchCriteria
    {
      
        public unsafe ProjectSearchCriteria(): base()
        {
            bool @throw;
            @throw = false;
            try
            {
                *(int*)((long)m_pSearchCriteria + 16) = 2;
                @throw = true;
            }
            finally
            {
                if (!@throw)
                {
                    base.Dispose(true);
                }
            }
        }

        private void ReleaseObject()
        {
            ((IDisposable)this).Dispose();
        }

        public unsafe bool LookInChildComponents
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // Reads the whole int at offset 60, so any non-zero value, not only 1, counts as
                // true.
                return *(int*)((long)m_pSearchCriteria + 60) != 0;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                int flagVal;
                flagVal = value ? 1 : 0;
                *(int*)((long)m_pSearchCriteria + 60) = flagVal;
            }
        }

        public unsafe bool AvoidSystemHidenComponents
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return *(int*)((long)m_pSearchCriteria + 64) != 0;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                int flagVal;
                flagVal = value ? 1 : 0;
                *(int*)((long)m_pSearchCriteria + 64) = flagVal;
            }
        }

        /// <summary>
        /// Shares offset 16 with the constructor's write, so a new instance reports (SearchType)2
        /// until it is changed.
        /// </summary>
        protected unsafe SearchType FindInType
        {
            get
            {
                return (SearchType)(*(int*)((long)m_pSearchCriteria + 16));
            }
            set
            {
                *(int*)((long)m_pSearchCriteria + 16) = (int)value;
            }
        }
        
        /// <summary>
        /// An explicit dispose goes straight to the base. Only when disposing is false is
        /// ReleaseObject called first. base.Dispose runs in finally on both paths, so it happens
        /// even if the release throws.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {

                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                try
                {
                    this.ReleaseObject();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
    }
}
