/*
 * Adds parent-child navigation and quantity handling to DeviceAdapter for devices in a physical
 * hierarchy, and makes deletion always forced.
 */
using NreAPI;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ELTERIX.Advisors.Foundation.Synchronizer.SynchronizableObject.DXDeviceAdapter
{
    internal class HierarchicalDeviceAdapter : DeviceAdapter
    {
        #region Properties

        public IEnumerable<DeviceAdapter> FirstLevelComponents
        {
            get
            {
                // This is lazy: each enumeration re-reads the device's physical children and wraps
                // every one in a fresh HierarchicalDeviceAdapter.
                return this.TheDevice.GetPhysicalSons(false).Cast<Device>().Select(component => component.AsHierarchicalDeviceAdapter()); ;
            }
        }

        public UInt32 Quantity
        {
            get
            {
                Object temp = this.TheDevice.Quantity;

                // A quantity that is not a Double, or is negative, reads as 0; a fractional
                // Double is truncated.
                if (!(temp is Double))
                {
                    return 0;
                }
                else
                {
                    Double quantity = (Double)temp;
                    // For example, 3.9 reads as 3 and -2.5 reads as 0.
                    return quantity < 0 ? 0 : (UInt32)Math.Truncate(quantity);
                }
            }
            set
            {
                // The value is stored as a Double, so a value set here reads back unchanged.
                this.TheDevice.Quantity = (Double)value;
            }
        }

        #endregion

        #region Ctor

        internal HierarchicalDeviceAdapter(Device hierarchicalDevice)
            : base(hierarchicalDevice)
        {

        }
        #endregion

        #region Method(s)

        /// <summary>
        /// This method will always force the removal of the device
        /// </summary>
        /// <param name="isForceRemove"></param>
        /// <returns></returns>
        internal override Boolean Delete(Boolean isForceRemove = false)
        {
            // The caller's flag is ignored, and base.Delete always receives true.
            return base.Delete(true);
        }
        #endregion
    }
}
