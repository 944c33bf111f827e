/*
 * Configures the Solbetia bootstrapper for headless composition: a catalog assigned from outside
 * is merged into the aggregate MEF catalog, the base container is exposed inside the assembly, and
 * no shell is created.
 */
using System.ComponentModel.Composition.Primitives;
using System.ComponentModel.Composition.Hosting;
using NreAPI;
using Microsoft.Practices.Prism.MefExtensions;
using Solbetia.Client.Core.Composite;
using System.Windows;

namespace Solbetia.Client.CompositionHost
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

        public ComposablePartCatalog Catalog { get; set; }

        protected override void ConfigureAggregateCatalog()
        {
            base.ConfigureAggregateCatalog();

            // Catalog must be set before catalog configuration runs; when it is null only the base
            // catalogs are used.
            if( this.Catalog != null )
            {
                this.AggregateCatalog.Catalogs.Add(Catalog);
            }
        }

        protected override DependencyObject CreateShell()
        {
            // Don't create a shell in automation mode
            return null;
        }
    }
}
