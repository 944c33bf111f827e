/*
 * Base for search criteria backed by a native query-criteria pointer. Properties access its fields
 * directly at fixed byte offsets: 4 for MatchValue, 8 for FindBy and 24 for the LookFor string.
 * Both dispose paths call ReleaseObject, and the public Dispose then suppresses finalization.
 */
namespace ElterixAPI
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;

    public partial class SearchCriteria: IDisposable
    {
        protected unsafe NXIQueryCriteria* m_pSearchCriteria;

        private void DestroyObject()
        {
            this.ReleaseObject();
        }

        public unsafe NXIQueryCriteria* GetCriteria()
        {
            return m_pSearchCriteria;
        }

        /// <summary>
        /// Read-only. Each read converts and copies the string again, so repeated reads return
        /// distinct but equal strings.
        /// </summary>
        public unsafe string LookFor
        {
            get
            {
                char* _lookFor;
                _lookFor = Module1.COM2CLR__SimpleTString((ATL.BaseSimpleTString*)((long)m_pSearchCriteria + 24));
                string _lookFor2;
                _lookFor2 = new string(_lookFor);
                GC.KeepAlive(this);
                return _lookFor2;
            }
        }

        /// <summary>
        /// Requires m_pSearchCriteria to point to live native memory. The int is read and written
        /// without conversion or checks.
        /// </summary>
        public unsafe int FindBy
        {
            get
            {
                return *(int*)((long)m_pSearchCriteria + 8);
            }
            set
            {
                *(int*)((long)m_pSearchCriteria + 8) = value;
            }
        }

        public unsafe int MatchValue
        {
            get
            {
                return *(int*)((long)m_pSearchCriteria + 4);
            }
            set
            {
                *(int*)((long)m_pSearchCriteria + 4) = value;
            }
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
}
