/*
 * Adapter for a project device; it adds nothing to DeviceAdapter beyond its own type.
 */
using NreAPI;

namespace ELTERIX.Advisors.Foundation.Synchronizer.SynchronizableObject.DXDeviceAdapter
{
    internal class Project : DeviceAdapter
    {
        #region Ctor

        internal Project(Device project)
            : base(project)
        {

        }
        #endregion
    }
}
