/*
 * Event data pairing an uploaded Device with its BaseObject. The constructor sets both, and the
 * private setters keep them from changing afterward.
 */
using ELTERIX.Advisors.Foundation.Model;
using NreAPI;
using System;

namespace ELTERIX.Advisors.Foundation.Synchronizer.SynchronizationEventArgs
{
    public class UploadSynchronizableObjectEventArgs : EventArgs
    {
        public Device UploadedDevice { get; private set; }

        public BaseObject BaseObject { get; private set; }

        public UploadSynchronizableObjectEventArgs(Device uploadedDevice, BaseObject baseObject)
        {
            this.UploadedDevice = uploadedDevice;
            this.BaseObject = baseObject;
        }
    }
}
