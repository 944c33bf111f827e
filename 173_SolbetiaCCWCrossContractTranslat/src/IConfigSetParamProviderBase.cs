using BeldeTia;

namespace Solbetia.CCWCrossContractTranslatorBase
{
    /// <summary>
    /// Supplies the configured CCW connection parameters (endpoints, system login); null when none
    /// are configured.
    /// </summary>
    public interface IConfigSetParamProviderBase
    {
        ConfigSetRequestParam GetParams();
    }
}
