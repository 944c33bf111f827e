/*
 * Plugs a caller-supplied catalog into the base bootstrapper's aggregate catalog and makes the
 * container reachable inside this assembly. CreateShell returns null, so running it builds the
 * container but no window.
 */
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.Windows;

using Microsoft.Practices.Prism;

using Solbetia.Foundation.WPF.Core.Composite;

namespace Solbetia.CompositionHost
{
    internal class CompositionHostBootstrapper : SolbetiaBootstrapper
    {
        internal CompositionContainer Container
        {
            get
            {
                return base.Container;
            }
        }

        public ComposablePartCatalog Catalog
        {
            get;
            set;
        }

        protected override void ConfigureAggregateCatalog()
        {
            base.ConfigureAggregateCatalog();

            // Catalog is read only in this hook, so it has to be assigned before the bootstrapper
            // runs. A null catalog adds nothing.
            if (Catalog != null)
            {
                base.AggregateCatalog.Catalogs.Add(Catalog);
            }
        }

        protected override DependencyObject CreateShell()
        {
            return null;
        }

    }
}
