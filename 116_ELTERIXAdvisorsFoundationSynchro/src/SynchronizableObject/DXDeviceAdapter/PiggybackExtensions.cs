/*
 * Wraps a Device as a new Piggyback adapter, and returns null for a null device.
 */
using NreAPI;

namespace ELTERIX.Advisors.Foundation.Synchronizer.SynchronizableObject.DXDeviceAdapter
{
    internal static class PiggybackExtensions
    {
        internal static Piggyback AsPiggyback(this Device piggyback)
        {
            if (piggyback == null)
            {
                return null;
            }
            return new Piggyback(piggyback);
        }
    }
}
