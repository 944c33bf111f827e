/*
 * Starts a configuration from a product name, optionally with service parameters giving
 * description, level, duration and quantity.
 */
using System.Runtime.Serialization;

namespace Solbetia.Foundation.Configurator.ConfigurationServiceContract
{
    [DataContract]
    public class ServiceParamsType
    {
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string ServiceLevel { get; set; }
        [DataMember]
        public int Duration { get; set; }
        [DataMember]
        public int Qty { get; set; }

    }

    [DataContract]
    public class ProductNameBasedRequest:InitialConfigurationRequest
    {
        [DataMember]
        public string ProductName { get; set; }

        /// <summary>
        /// A public field; it serializes like a property and is null when no service parameters are
        /// given.
        /// </summary>
        [DataMember]
        public ServiceParamsType ServiceParams;
    }
}
