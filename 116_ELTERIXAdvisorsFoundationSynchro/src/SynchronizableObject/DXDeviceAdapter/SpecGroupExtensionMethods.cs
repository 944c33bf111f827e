/*
 * Wraps a Device as a new SpecGroup, and returns null when the device is null instead of
 * constructing a wrapper.
 */
using NreAPI;

namespace ELTERIX.Advisors.Foundation.Synchronizer.SynchronizableObject.DXDeviceAdapter
{
    internal static class SpecGroupExtensionMethods
    {
        internal static SpecGroup AsSpecGroup(this Device specGroup)
        {
            if (specGroup == null)
            {
                return null;
            }

            return new SpecGroup(specGroup);
        }
    }
}
