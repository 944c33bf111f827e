using Solbetia.CCWCrossContractTranslatorBase;

namespace Solbetia.Foundation.Configurator.EnvelopProviders
{
    /// <summary>
    /// Supplies the CCW/CORE request parameters (endpoints, login) the envelope providers pass on;
    /// GetParams comes from IConfigSetParamProviderBase.
    /// </summary>
    public interface IConfigSetParamProvider : IConfigSetParamProviderBase
    {
    }
}
