/*
 * Autofac module that registers the BOM analysis tree view model, the BOM analyzer device view
 * model and the BOM replacement service (exposed as IBomReplacementService), each as one shared
 * instance per container with settable properties filled by property injection.
 */
using Autofac;
using Solbetia.WpfControls.Utils;
using Solbetia.WpfControls.ViewModels.BomAnalyzer;


namespace Solbetia.WpfControls.Common
{
    public class IoCCommonModule : Module
    {
        /// <summary>
        /// Static and settable from anywhere; Load neither assigns nor reads it.
        /// </summary>
        public static ILifetimeScope Scope { get; set; }

        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<BomAnalysisTreeVm>()
                .AsSelf()
                .SingleInstance()
                .PropertiesAutowired();
            
            builder.RegisterType<BomAnalyzerDeviceVm>()
                .AsSelf()
                .SingleInstance()
                .PropertiesAutowired();
            
            builder.RegisterType<BomReplacementService>().As<IBomReplacementService>()
              .SingleInstance()
              .PropertiesAutowired();

            
        }        
    }

}
