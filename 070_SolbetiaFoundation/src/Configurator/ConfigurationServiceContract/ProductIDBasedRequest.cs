/*
 * Starts a configuration from a numeric product identifier, on top of every setting inherited from
 * InitialConfigurationRequest.
 */
using System.Runtime.Serialization;
namespace Solbetia.Foundation.Configurator.ConfigurationServiceContract
{
    [DataContract]
    public class ProductIDBasedRequest : InitialConfigurationRequest
    {
        [DataMember]
        public int ProductID { get; set; }
    }
}
