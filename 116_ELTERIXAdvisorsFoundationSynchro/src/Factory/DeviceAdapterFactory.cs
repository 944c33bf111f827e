/*
 * Hands out ISynchronizable adapters built from a single root device, which is wrapped once in a
 * WPFAdvisor. Callers get that advisor, its lazily found scope, or a spec group located by name
 * under the scope.
 */
using ELTERIX.Advisors.Foundation.Synchronizer.FoundationExceptions;
using ELTERIX.Advisors.Foundation.Synchronizer.SynchronizableObject;
using ELTERIX.Advisors.Foundation.Synchronizer.SynchronizableObject.DXDeviceAdapter;
using ELTERIX.Advisors.Foundation.Synchronizer.Utils.BaseObjectUtils;
using System;

namespace ELTERIX.Advisors.Foundation.Synchronizer.Factory
{
    public class DeviceAdapterFactory
    {
        private WPFAdvisor _wpfAdvisor;

        public DeviceAdapterFactory(NreAPI.Device rootDevice) => _wpfAdvisor = new WPFAdvisor(rootDevice);

        public ISynchronizable CreateScope()
        {
            if (_wpfAdvisor.Scope == null)
            {
                throw new FoundationException("CreateScope, Scope Source is null");
            }

            return _wpfAdvisor.Scope;
        }

        public ISynchronizable CreateWPFAdvisor()
        {
            return _wpfAdvisor;
        }

        public ISynchronizable CreateSpecTemplate(String specTemplateName)
        {
            // An empty or null name and a missing scope both fail here.
            if (_wpfAdvisor.Scope == null || String.IsNullOrEmpty(specTemplateName))
            {
                throw new FoundationException("CreateSpecTemplate, Scope Source is null or specTemplateName is null");
            }

            NreAPI.Device specTemplate = _wpfAdvisor.Scope.TheDevice.Find(specTemplateName);

            // An unknown name gives null, not an exception.
            return specTemplate != null ? specTemplate.AsSpecGroup() : null;
        }
    }
}
