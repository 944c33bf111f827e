/*
 * Wraps a Device as a new Site adapter, and a null device yields null. Scope.GetSites and AddSite
 * create their sites through it.
 */
using NreAPI;

namespace ELTERIX.Advisors.Foundation.Synchronizer.SynchronizableObject.DXDeviceAdapter
{
    internal static class SiteExtensionMethods
    {
        internal static Site AsSite(this Device siteDevice)
        {
            if (siteDevice == null)
            {
                return null;
            }

            return new Site(siteDevice);
        }
    }
}
