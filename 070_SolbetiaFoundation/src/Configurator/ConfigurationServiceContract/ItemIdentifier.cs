/*
 * Gives BaseToken its own data contract name so an item identifier can be passed as a distinct
 * type.
 */
using System.Runtime.Serialization;
namespace Solbetia.Foundation.Configurator.ConfigurationServiceContract
{
    [DataContract]
    public class ItemIdentifier:BaseToken
    {
    }
}
