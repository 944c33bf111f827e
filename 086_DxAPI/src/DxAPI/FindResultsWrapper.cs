/*
 * Disposable wrapper with nothing to release: Dispose(bool) is empty, and Dispose() still
 * suppresses finalization although no finalizer is declared here.
 */
using System;
using Solbetia.Utils.OnlineDataHelper;
using System.Runtime.Versioning;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace DxAPI
{
    public class FindResultsWrapper : IDisposable
    {
        #region IDisposable Members
        public FindResultsWrapper() { }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
