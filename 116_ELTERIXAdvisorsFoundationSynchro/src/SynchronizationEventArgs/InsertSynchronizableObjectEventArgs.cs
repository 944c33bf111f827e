/*
 * Event data pairing an inserted Device with its BaseObject. The constructor's parameter named
 * updatedDevice supplies InsertedDevice, and neither value changes afterward.
 */
using ELTERIX.Advisors.Foundation.Model;
using NreAPI;
using System;

namespace ELTERIX.Advisors.Foundation.Synchronizer.SynchronizationEventArgs
{
    public class InsertSynchronizableObjectEventArgs : EventArgs
    {
        public Device InsertedDevice { get; private set; }

        public BaseObject BaseObject { get; private set; }

        public InsertSynchronizableObjectEventArgs(Device updatedDevice, BaseObject baseObject)
        {
            this.InsertedDevice = updatedDevice;
            this.BaseObject = baseObject;
        }
    }
}
