/*
 * Empty base class. Its two KnownType attributes let a range or a list subclass be serialized
 * through members declared with this base type.
 */
namespace Solbetia.Foundation.Configurator.ConfigurationServiceContract
{
    using System.Runtime.Serialization;

    [DataContract]
    [KnownType(typeof(OptionalValuesRange))]
    [KnownType(typeof(OptionalValuesList))]
    public class OptionalValuesBase
    {
    }
}
