/*
 * WCF contract with one operation, PerformAction, which takes a LegacyConfiguratinRequest and
 * returns a LegacyConfiguratinResponse.
 */
using System.ServiceModel;

namespace Solbetia.Foundation.Configurator.ConfigurationServiceContract.Interfaces
{
    [ServiceContract]
    public interface ILegacyConfigurationService
    {
        [OperationContract]
        LegacyConfiguratinResponse PerformAction(LegacyConfiguratinRequest request);
    }
}
