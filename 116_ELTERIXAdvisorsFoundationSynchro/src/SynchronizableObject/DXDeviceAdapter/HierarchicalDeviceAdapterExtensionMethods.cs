/*
 * Wraps a Device in a new HierarchicalDeviceAdapter on each call, and returns null for a null
 * device rather than throwing.
 */
using NreAPI;

namespace ELTERIX.Advisors.Foundation.Synchronizer.SynchronizableObject.DXDeviceAdapter
{
    internal static class HierarchicalDeviceAdapterExtensionMethods
    {
        internal static HierarchicalDeviceAdapter AsHierarchicalDeviceAdapter(this Device hierarchicalDevice)
        {
            if (hierarchicalDevice == null)
            {
                return null;
            }

            return new HierarchicalDeviceAdapter(hierarchicalDevice);
        }
    }
}
