using ELTERIX.Advisors.Foundation.Synchronizer.SynchronizableObject.DXDeviceAdapter;
using ELTERIX.Advisors.Foundation.Synchronizer.Utils;
using NreAPI;

namespace ELTERIX.Advisors.Foundation.Synchronizer.SynchronizableObject.DXDeviceAdapter
{
    /// <summary>
    /// Wraps a DX WFP device object, or 'Agent'.
    /// </summary>
    internal class WPFAdvisor : DeviceAdapter
    {
        // Product names of the scope and the project.
        private const string ScopeProductName = "SCOPE";
        private const string ProjectProductName = "PROJECT";

        // Designated ref for the scope.
        private Scope _scope;
        private Project _project;

        /// <summary>
        /// Represents a wrapper for the scope device.
        /// </summary>
        internal Scope Scope
        {
            get
            {
                // Looked up once and then cached; if the device is not found the field stays null
                // and the lookup is repeated on the next read.
                if (_scope == null)
                {
                    Device scopeDev = TheDevice.Find(ScopeProductName);

                    if (scopeDev != null)
                    {
                        _scope = new Scope(scopeDev);
                    }
                }

                return _scope;
            }
        }

        internal Project Project
        {
            get
            {
                // Same lazy lookup as the scope: a missing project device yields null and is
                // searched for again next time.
                if(_project == null)
                {
                    Device projectDev = TheDevice.Find(ProjectProductName);
                    if(projectDev != null)
                    {
                        _project = new Project(projectDev);
                    }
                }
                return _project;
            }
        }

        internal WPFAdvisor(Device wpfAdvisor) : base(wpfAdvisor) { }

        /// <summary>
        /// Builds the root from a device index rather than from a device object.
        /// </summary>
        internal WPFAdvisor(int index) : base(Device.GetDevice(index)) { }

    }
}
