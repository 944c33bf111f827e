/*
 * Wraps a Device as a new Scope adapter, and returns null for a null device.
 */
using NreAPI;

namespace ELTERIX.Advisors.Foundation.Synchronizer.SynchronizableObject.DXDeviceAdapter
{
    internal static class ScopeExtensionMethods
    {
        internal static Scope AsScope(this Device scopeDevice)
        {
            if (scopeDevice == null)
            {
                return null;
            }

            return new Scope(scopeDevice);
        }
    }
}
