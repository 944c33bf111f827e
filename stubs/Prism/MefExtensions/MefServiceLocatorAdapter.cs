// Stands in for Prism 4's Microsoft.Practices.Prism.MefExtensions.MefServiceLocatorAdapter: the common service
// locator answered from a MEF container.
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using CommonServiceLocator;

namespace Microsoft.Practices.Prism.MefExtensions
{
    public class MefServiceLocatorAdapter : ServiceLocatorImplBase
    {
        private readonly CompositionContainer _compositionContainer;

        public MefServiceLocatorAdapter(CompositionContainer compositionContainer)
        {
            _compositionContainer = compositionContainer;
        }

        protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
        {
            return _compositionContainer.GetExports(serviceType, null, null).Select(export => export.Value).ToList();
        }

        protected override object DoGetInstance(Type serviceType, string key)
        {
            var exports = _compositionContainer.GetExports(serviceType, null, key).ToList();
            if (exports.Count > 0)
            {
                return exports.Single().Value;
            }
            // This message names only the type; Prism's adapter builds it with the base class's
            // formatter, which also includes the key.
            throw new ActivationException(string.Format("No export found for {0}.", serviceType));
        }
    }
}
