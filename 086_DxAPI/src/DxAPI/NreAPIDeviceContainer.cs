/*
 * Owns a native device pointer for the NRE device API and releases it through DisposeNative,
 * called from both Dispose and the finalizer.
 */
using NreAPI;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security.Cryptography.X509Certificates;

namespace DxAPI
{
    public unsafe partial class NreAPIDeviceContainer : System.IDisposable
    {
        unsafe internal DxAPI.NreDevice* m_pDevice;
        internal NreAPIDeviceContainer() { m_pDevice = null; }

        #region IDisposable Members

        /// <summary>
        /// Delegate shapes for calls made on a device, with or without a request value.
        /// </summary>
        public delegate Response DeviceMethod1<Response>(NreAPI.Device dev);
        public delegate Response DeviceMethod2<Request, Response>(NreAPI.Device dev, Request request);

        ~NreAPIDeviceContainer()
        {
            Dispose(false);
        }

        /// <summary>
        /// Both branches call DisposeNative, so the finalizer path releases the same native state
        /// as an explicit Dispose, and the disposing flag changes nothing.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                DisposeNative();
                return;
            }
            DisposeNative();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
