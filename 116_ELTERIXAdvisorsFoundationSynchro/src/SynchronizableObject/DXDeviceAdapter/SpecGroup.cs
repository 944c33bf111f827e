using System;
using System.Collections.Generic;
using System.Linq;

namespace ELTERIX.Advisors.Foundation.Synchronizer.SynchronizableObject.DXDeviceAdapter
{
    /// <summary>
    /// Wraps a spec-group device; its piggybacks are the device's physical sons, and new ones are
    /// added through the device's Attach.
    /// </summary>
    internal class SpecGroup : HierarchicalDeviceAdapter
    {
        // The children.
        private IEnumerable<Piggyback> Children
        {
            get
            {
                // Evaluated on every read, so each enumeration queries the device again rather
                // than returning a cached list.
                return TheDevice.GetPhysicalSons(false).Cast<NreAPI.Device>().Select(device => device.AsPiggyback());
            }
        }

        internal SpecGroup(NreAPI.Device specGroup) : base(specGroup) { }

        // Add a piggy back to the spec group, using NRE's Attach method.
        private Piggyback AddPiggyback(object productNameOrDeviceAdapter, uint quantity = 1)
        {
            // Get the piggy back attached to the associated device.
            NreAPI.Device dev = TheDevice.Attach(productNameOrDeviceAdapter);

            // If dev is not null, create Piggyback object from device and return Piggyback object otherwise return null.
            return dev != null ? dev.AsPiggyback() : null;
        }

        /// <summary>
        /// The type argument is not used here; whatever is passed is handed straight to Attach, and
        /// the result is null when Attach returns no device.
        /// </summary>
        internal override DeviceAdapter Add(object productNameOrDeviceAdapter, System.Type typeOfObjectToAdd = null)
        {
            if (productNameOrDeviceAdapter == null)
            {
                throw new ArgumentNullException();
            }

            return AddPiggyback(productNameOrDeviceAdapter);
        }
    }
}
