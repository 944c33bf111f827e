/*
 * Event data pairing an updated Device with the BaseObject it corresponds to. Both values are
 * fixed by the constructor and exposed read-only.
 */
using ELTERIX.Advisors.Foundation.Model;
using NreAPI;
using System;

namespace ELTERIX.Advisors.Foundation.Synchronizer.SynchronizationEventArgs
{
    public class UpdateSynchronizableObjectEventArgs : EventArgs
    {
        public Device UpdatedDevice { get; private set; }

        public BaseObject BaseObject { get; private set; }

        public UpdateSynchronizableObjectEventArgs(Device updatedDevice, BaseObject baseObject)
        {
            this.UpdatedDevice = updatedDevice;
            this.BaseObject = baseObject;
        }
    }
}
