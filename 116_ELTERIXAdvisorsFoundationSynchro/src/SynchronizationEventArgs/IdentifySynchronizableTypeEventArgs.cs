/*
 * Event data that asks handlers to name the BaseObject type for a synchronizable object by setting
 * BaseObjectType. Cancel can be set only when IsParentSynchronizableObject is true. Setting it on
 * any other object, even to false, throws FoundationException, so handlers must check that flag
 * first.
 */
using ELTERIX.Advisors.Foundation.Synchronizer.FoundationExceptions;
using ELTERIX.Advisors.Foundation.Synchronizer.SynchronizableObject;
using System;

namespace ELTERIX.Advisors.Foundation.Synchronizer.SynchronizationEventArgs
{
    public class IdentifySynchronizableTypeEventArgs : EventArgs
    {
        public bool IsParentSynchronizableObject { get; private set; }

        public ISynchronizable SynchronizableObject { get; private set; }

        public Type BaseObjectType { get; set; }

        private bool _isCancel;
        public bool Cancel
        {
            get
            { return _isCancel; }
            set
            {
                if (IsParentSynchronizableObject == false)
                {
                    throw new FoundationException(String.Format("Cancel, {0} object has a parent device, Cancel is not a valid option", this.SynchronizableObject.ToString()));
                }

                _isCancel = value;
            }
        }

        internal IdentifySynchronizableTypeEventArgs(ISynchronizable synchronizableObject, bool isParentSynchronizableObject)
        {
            this.SynchronizableObject = synchronizableObject;
            this.IsParentSynchronizableObject = isParentSynchronizableObject;
        }
    }

}
