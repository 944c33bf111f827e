using System;
using System.Collections.Generic;
using NreAPI;
using System.Runtime.InteropServices;

namespace DxAPI
{
    /// <summary>
    /// Serves as the API between the .net module and the unmanaged side of the Dx applyServices logic.
    /// </summary>
    public partial class DxServicesApplier : IDisposable
    {
        /// <summary>
        /// Holds the the DX implementation for the UpManager. It is instantiated when the Destinyx UI loads.
        /// </summary>
        unsafe protected UpDXManager* m_pManager;
        /// <summary>
        /// Holds the Nre oricle logic of the Destinyx side. It is instantiated when the dX UI loads.
        /// </summary>
        unsafe protected NreDXLogic* m_pLogic;
        /// <summary>
        /// Holds the saved pointer to the current project. It is used to indicate if the project was changed since CollectDataForApplyServices
        /// and therefore the apply services won't be possible.
        /// </summary>
        unsafe protected NXIProject* m_pActiveProject;
        protected int m_bOldLock;
        /// <summary>
        /// Indicates if we are running the UCS edition or not.
        /// </summary>
        protected int m_bUCSEdition;
        /// <summary>
        /// Constructor. Initializes the member variables and checks if this is the UCS edition.
        /// </summary>
        unsafe public DxServicesApplier()
        {
            m_pManager = null;
            m_pLogic = null;
            m_pActiveProject = null;
            m_bUCSEdition = Methods.DxIsUCSEdition();
            // Keeps this object alive until the constructor has finished, during the native calls
            // above.
            GC.KeepAlive(this);
        }
        /// <summary>
        /// Destructor.
        /// </summary>
        ~DxServicesApplier()
        {
            Dispose(false);
        }

        /// <summary>
        /// Collects no data and always reports success.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool CollectDataForApplyServices(string scope, List<Device> deviceList, List<Dictionary<string, string>> serviceToDevice,
            List<ServiceLevel> hwServices, List<ServiceLevel> swServices)
        {
            // None of the arguments are read or filled.
            return true;
        }
        /// <summary>
        /// Applies the services to the devices in the device list using the service levels in serviceLevel. The serviceLevel contains the names of 
        /// both hardware level and software level and the duration (both applicable for hardware services) of those services.
        /// </summary>
        /// <param name="deviceList">In Devices to apply services to. Only if they support software/hardware services.</param>
        /// <param name="serviceLevel">In Level and duration to apply to all supporting devices.</param>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool ApplyServices(List<Device> deviceList, ServiceLevelInfo serviceLevel)
        {
            // With no logic loaded nothing is applied and the result is false.
            if (m_pLogic == null)
            {
                return false;
            }
            foreach (Device dev in deviceList)
            {
                // Every listed device gets the same levels; an exception on one device stops the
                // rest.
                dev.ApplyServiceLevel(serviceLevel);
            }
            return true;
        }
        #region IDisposable Members

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Both paths free the native memory, including the call from the finalizer.
            if (disposing == true)
            {
                DisposeNative();
            }
            else
            {
                DisposeNative();
            }
        }
        /// <summary>
        /// Disposes all native memory
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

    }
}
