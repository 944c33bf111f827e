/*
 * Describes the allowed values by two integer bounds, Lower and Upper, as the range form of
 * OptionalValuesBase.
 */
namespace Solbetia.Foundation.Configurator.ConfigurationServiceContract
{
    using System.Runtime.Serialization;
    
    [DataContract]
    public class OptionalValuesRange : OptionalValuesBase
    {     
        [DataMember]
        public int Lower { get; set; }

        [DataMember]
        public int Upper { get; set; }
    }
}
