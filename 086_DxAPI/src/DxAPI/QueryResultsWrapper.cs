/*
 * Carries either a catalog number and description or a product ID for a query result, plus a
 * native shape pointer that starts null, and releases native state on disposal.
 */
using System;
using Solbetia.Utils.OnlineDataHelper;
using System.Runtime.Versioning;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace DxAPI
{
    public partial class QueryResultsWrapper : IDisposable
    {
        private int m_ProdID;
        private string m_catalogNum;
        private string m_description;
        private unsafe NXISafePtr* m_pShapePtr;
        /// <summary>
        /// With this constructor the product ID stays zero; the other constructor leaves both
        /// strings null.
        /// </summary>
        unsafe public QueryResultsWrapper(string catalogNum, string description)
        {
            m_catalogNum = catalogNum;
            m_description = description;
            m_pShapePtr = null;
        }
        unsafe public QueryResultsWrapper(int productID)
        {
            m_ProdID = productID;
            m_pShapePtr = null;
        }
        #region IDisposable Members
        ~QueryResultsWrapper()
        {
            Dispose(false);
        }

        /// <summary>
        /// Routes through the public Dispose, so the finalizer path ends in Dispose(true), calls
        /// DisposeNative and suppresses any further finalization.
        /// </summary>
        private void DisposeFromFinalizer()
        {
            if (this != null)
                ((IDisposable)this).Dispose();
        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing == true)
            {
                DisposeNative();
            }
            else
            {
                DisposeFromFinalizer();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
