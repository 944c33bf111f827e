/*
 * Wraps a Device as a new Project adapter, and returns null for a null device instead of throwing.
 */
using NreAPI;

namespace ELTERIX.Advisors.Foundation.Synchronizer.SynchronizableObject.DXDeviceAdapter
{
    internal static class ProjectExtensionMethods
    {
        internal static Project AsProject(this Device projectDevice)
        {
            if (projectDevice == null)
            {
                return null;
            }

            return new Project(projectDevice);
        }
    }
}
