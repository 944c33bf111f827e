/*
 * Prism MEF bootstrapper that adds framework default services and a MEF-backed service resolver.
 * After Prism's own defaults, it adds those parts from GetFrameworkServices whose contract names
 * no part in AggregateCatalog already exports, so application exports take priority. When
 * configuring the container, it exports a DefaultMefServiceResolver under the IServiceResolver
 * contract and publishes it as ServiceResolver.Current.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.Linq;
using Microsoft.Practices.Prism.MefExtensions;

namespace Solbetia.Foundation.WPF.Core.Composite
{
    public abstract class SolbetiaBootstrapper : MefBootstrapper
    {
        public override void RegisterDefaultTypesIfMissing()
        {
            base.RegisterDefaultTypesIfMissing();

            RegisterFrameworkServices();
        }

        /// <summary>
        /// The framework has some default services 
        /// which are now registered in case the application does not overwrite that behavior. 
        /// </summary>
        private void RegisterFrameworkServices()
        {
            IList<System.Type> frameworkServices = GetFrameworkServices();
            if (frameworkServices != null && frameworkServices.Count > 0)
            {
                TypeCatalog frameworkServicesTypeCatalog = new TypeCatalog(frameworkServices);

                var composablePartDefinitions = new List<ComposablePartDefinition>();
                foreach (ComposablePartDefinition catalogPart in frameworkServicesTypeCatalog.Parts)
                {
                    foreach (ExportDefinition definition in catalogPart.ExportDefinitions)
                    {
                        bool isServiceDefined = false;
                        // A framework part is added when at least one of its exports has a
                        // contract name that no part in AggregateCatalog already exports, compared
                        // ordinally. Example: if the application already exports DialogService's
                        // only contract, that part is skipped and only UndoRedoManager's part is
                        // added.
                        foreach (ComposablePartDefinition part in AggregateCatalog.Parts)
                        {
                            foreach (ExportDefinition exportDefinition in part.ExportDefinitions)
                            {
                                if (string.Compare(exportDefinition.ContractName, definition.ContractName, System.StringComparison.Ordinal) == 0)
                                {
                                    isServiceDefined = true;
                                    break;
                                }
                            }
                        }

                        // The Contains check stops a part with several missing exports from being
                        // added more than once.
                        if (!isServiceDefined && !composablePartDefinitions.Contains(catalogPart))
                        {
                            composablePartDefinitions.Add(catalogPart);
                        }
                    }
                }

                if (composablePartDefinitions.Count > 0)
                {
                    DefaultFrameworkCatalog defaultCatalog = new DefaultFrameworkCatalog(composablePartDefinitions);
                    AggregateCatalog.Catalogs.Add(defaultCatalog);
                }
            }
        }

        /// <summary>
        /// Override to change the default service types; returning null or an empty list adds
        /// nothing.
        /// </summary>
        protected virtual IList<System.Type> GetFrameworkServices()
        {
            return new List<System.Type>
                       {
                           typeof(UndoRedoManager),
                           typeof(DialogService)
                       };
        }

        protected override void ConfigureContainer()
        {
            base.ConfigureContainer();

            DefaultMefServiceResolver mefResolver = new DefaultMefServiceResolver(Container);

            CompositionBatch compositionBatch = new CompositionBatch();

            Dictionary<string, object> metadata = new Dictionary<string, object>();
            // MEF matches typed imports against this metadata key, so without it an import of
            // IServiceResolver would not accept this export.
            metadata.Add("ExportTypeIdentity", typeof(IServiceResolver).FullName);

            // The factory returns the same resolver every time, so all importers share one
            // instance.
            compositionBatch.AddExport(new Export(typeof(IServiceResolver).FullName, metadata, () => mefResolver));

            Container.Compose(compositionBatch);

            // Set after composition so that code using the static accessor and code importing the
            // service get the same resolver.
            ServiceResolver.Current = mefResolver;
        }
    }
}
