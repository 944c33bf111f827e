/*
 * Event data for a device deletion, carrying the deleted NreAPI Device and its matching
 * BaseObject. Both are set once in the constructor and are read-only afterward.
 */
using ELTERIX.Advisors.Foundation.Model;
using NreAPI;
using System;

namespace ELTERIX.Advisors.Foundation.Synchronizer.SynchronizationEventArgs
{
    public class DeleteSynchronizableObjectEventArgs : EventArgs
    {
        public Device DeletedDevice { get; private set; }

        public BaseObject BaseObject { get; private set; }

        public DeleteSynchronizableObjectEventArgs(Device deletedDevice, BaseObject baseObject)
        {
            this.DeletedDevice = deletedDevice;
            this.BaseObject = baseObject;
        }
    }
}
