using ELTERIX.Advisors.Foundation.Synchronizer.SynchronizableObject.DXDeviceAdapter;
using System;
using System.Linq;

namespace ELTERIX.Advisors.Foundation.Synchronizer.DXSynchronizeWithAdvisor
{
    public sealed class AdvisorSyncDX
    {
        // Delegate subscription for handling ExternalCloseEvents
        public delegate void ExternalCloseDelegate(object obj, GARNOVEXAdvisorHostNet.ExternalCloseArgs args);
        public event ExternalCloseDelegate closeButtonClick;

        // Data member for comms with advsior
        GARNOVEXAdvisorHostNet.DXCommunicateSink sync;
        public NreAPI.Device RootDevice { get; private set; }

        public AdvisorSyncDX(object inSync)
        {
            // Cast disconnection object from NDA into this layer object
            sync = inSync as GARNOVEXAdvisorHostNet.DXCommunicateSink;

            // Get the NreIndex from the NDA disconnection object
            int NreIndex = sync != null ? sync.NreIndex : -1;

            // Attach external close handler
            if (sync != null)
            {
                sync.OnExternalCloseEvent += HandleExternalCloseEvent;
            }

            RootDevice = NreAPI.Device.GetDevice(NreIndex);
        }

        // Local handler to process external close requests
        void HandleExternalCloseEvent(Object obj, GARNOVEXAdvisorHostNet.ExternalCloseArgs args)
        {
            // Both flags are reset to false before subscribers run, so with no subscriber the host
            // closes without saving.
            args.SaveData = false;
            args.CancelClose = false;

            // Subscribers answer by calling HandleClose or HandleCancelClose on the same args
            // during this call.
            if (closeButtonClick != null)
            {
                closeButtonClick.Invoke(obj, args);
            }
        }

        // Send a event args request back to NDA
        public void HandleCancelClose(GARNOVEXAdvisorHostNet.ExternalCloseArgs args)
        {
            // Setting this during the close event asks the host to keep the application open.
            args.CancelClose = true;
        }

        // Send a event args request back to NDA
        public void HandleClose(GARNOVEXAdvisorHostNet.ExternalCloseArgs args)
        {
            // Setting this during the close event asks the host to save before it closes.
            args.SaveData = true;
        }

        // Close and save the configuration as a user request.
        public void HandleFinish()
        {
            // Force close .. we need to close
            if (sync != null)
            { 
                // Does nothing when no communicate sink was supplied at construction.
                sync.Close(true);
            }
        }

        // Don't save the configuration as a user request.
        public void HandleCancel()
        {
            // Close without saving
            if (sync != null)
            {
                sync.Close(false);
            }
        }
    }
}
