/*
 * Gives BaseToken its own data contract type, used as the token in ConfigurationState.
 */
namespace Solbetia.Foundation.Configurator.ConfigurationServiceContract
{
    using System.Runtime.Serialization;

    [DataContract]
    public class ConfigurationToken : BaseToken
    {
    }
}
