/*
 * Wraps a device as a Project decorator, returning null for a null device. Project adds nothing to
 * DeviceDecorator.
 */
using NreAPI;

namespace ELTERIX.GARNOVEX.Foundation.ExtensionMethods
{
    public static class ProjectExtensionMethods
    {
        //---------------------------------------------------

        public static Project AsProject(this Device project)
        {
            if (project == null) return null;
            return new Project(project);
        }
    }

    public class Project : DeviceDecorator
    {
        public Project(Device project) : base(project)
        {
        }
    }
}
