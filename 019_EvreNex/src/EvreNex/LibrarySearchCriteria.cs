namespace ElterixAPI
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;

    public class LibrarySearchCriteria: SearchCriteria
    {

        public LibrarySearchCriteria(): base()
        {
        }

        /// <summary>
        /// Raw native int at offset +12 of the same criteria struct the base class uses.
        /// </summary>
        public unsafe int SearchContent
        {
            get
            {
                return *(int*)((long)m_pSearchCriteria + 12);
            }
            set
            {
                *(int*)((long)m_pSearchCriteria + 12) = value;
            }
        }

        /// <summary>
        /// Native string at offset +20, copied into a managed string.
        /// </summary>
        public unsafe string SQL
        {
            get
            {
                char* sql;
                sql = Module1.COM2CLR__SimpleTString((ATL.BaseSimpleTString*)((long)m_pSearchCriteria + 20));
                string sql2;
                sql2 = new string(sql);
                GC.KeepAlive(this);
                return sql2;
            }
        }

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

                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
    }
}
