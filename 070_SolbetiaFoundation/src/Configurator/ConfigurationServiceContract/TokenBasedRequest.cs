/*
 * Three request variants that start a configuration from a token, from XML text or from a string
 * field named for base64 XML; each inherits every setting of InitialConfigurationRequest.
 */
using System.Runtime.Serialization;

namespace Solbetia.Foundation.Configurator.ConfigurationServiceContract
{
    [DataContract]
    public class TokenBasedRequest : InitialConfigurationRequest
    {
        [DataMember]
        public ConfigurationToken Token { get; set; }          
    }

    [DataContract]
    public class XMLBasedRequest : InitialConfigurationRequest
    {
        [DataMember]
        public string XMLData { get; set; }
    }

    [DataContract]
    public class XMLBased64Request : InitialConfigurationRequest
    {
        [DataMember]
        public string XMLBased64Data { get; set; }
    }
}
