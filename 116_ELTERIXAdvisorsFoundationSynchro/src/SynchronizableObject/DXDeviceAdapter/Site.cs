/*
 * Adapter for a site device that inherits all its behavior from DeviceAdapter. Its name constant
 * repeats the ElterixSite name that Scope uses to attach sites.
 */
using NreAPI;

namespace ELTERIX.Advisors.Foundation.Synchronizer.SynchronizableObject.DXDeviceAdapter
{
    /// <summary>
    /// This class wraps DX sites.
    /// </summary>
    internal class Site : DeviceAdapter
    {
        #region Members

        private const string SITE_NAME = "ElterixSite";

        #endregion

        #region Ctor(s)

        internal Site(Device site)
            : base(site)
        {

        }

        #endregion
    }
}
