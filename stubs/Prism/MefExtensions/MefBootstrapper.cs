// Stands in for Prism 4's Microsoft.Practices.Prism.MefExtensions.MefBootstrapper: builds the aggregate catalog,
// the MEF container over it, exports the bootstrapper-provided services and sets the common service locator.
// Prism's own region and module services are not part of this stand-in: no part uses them.
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using CommonServiceLocator;

namespace Microsoft.Practices.Prism.MefExtensions
{
    public abstract class MefBootstrapper : Bootstrapper
    {
        protected AggregateCatalog AggregateCatalog { get; set; }

        protected CompositionContainer Container { get; set; }

        public override void Run(bool runWithDefaultConfiguration)
        {
            AggregateCatalog = CreateAggregateCatalog();
            ConfigureAggregateCatalog();
            RegisterDefaultTypesIfMissing();
            Container = CreateContainer();
            ConfigureContainer();
            ConfigureServiceLocator();
            Shell = CreateShell();
            if (Shell != null)
            {
                InitializeShell();
            }
            InitializeModules();
        }

        protected virtual AggregateCatalog CreateAggregateCatalog()
        {
            return new AggregateCatalog();
        }

        protected virtual void ConfigureAggregateCatalog()
        {
        }

        /// <summary>Prism adds its own default services here when the catalog lacks them; this stand-in has none.</summary>
        public virtual void RegisterDefaultTypesIfMissing()
        {
        }

        protected virtual CompositionContainer CreateContainer()
        {
            return new CompositionContainer(AggregateCatalog);
        }

        protected virtual void ConfigureContainer()
        {
            RegisterBootstrapperProvidedTypes();
        }

        protected virtual void RegisterBootstrapperProvidedTypes()
        {
            Container.ComposeExportedValue<IServiceLocator>(new MefServiceLocatorAdapter(Container));
            Container.ComposeExportedValue<AggregateCatalog>(AggregateCatalog);
        }

        protected override void ConfigureServiceLocator()
        {
            IServiceLocator serviceLocator = Container.GetExportedValue<IServiceLocator>();
            ServiceLocator.SetLocatorProvider(() => serviceLocator);
        }
    }
}
