/*
 * Describes the allowed values as an explicit list of integers, held in a public serialized field.
 */
namespace Solbetia.Foundation.Configurator.ConfigurationServiceContract
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    public class OptionalValuesList : OptionalValuesBase
    {
        [DataMember]
        public List<int> Values;
    }
}
