/*
 * Non-WCF interface: a load call and a read-only ConfiguratorLoaded flag.
 */
namespace Solbetia.Foundation.Configurator.ConfigurationServiceContract.Interfaces
{
    public interface IConfiguratorLoader
    {
        void LoadConfigurator();
        bool ConfiguratorLoaded { get; }
    }
}
