/*
 * Wraps a generic request and response for a legacy configurator: a settings XML string, an
 * integer request type and three string inputs, answered by three string outputs. The contract
 * gives no meaning to the request type numbers or to the parameter slots; that is up to the
 * service.
 */
using System.Runtime.Serialization;
namespace Solbetia.Foundation.Configurator.ConfigurationServiceContract
{
    [DataContract]
    public class LegacyConfiguratinRequest : BasicRequest
    {
        [DataMember]
        public string SettingXML { get; set; }
        [DataMember]
        public int RequestType { get; set; }
        [DataMember]
        public string InputParam1 { get; set; }
        [DataMember]
        public string InputParam2 { get; set; }
        [DataMember]
        public string InputParam3 { get; set; }
    }

    [DataContract]
    public class LegacyConfiguratinResponse : BasicResponse
    {
        [DataMember]
        public string OutputParam1 { get; set; }
        [DataMember]
        public string OutputParam2 { get; set; }
        [DataMember]
        public string OutputParam3 { get; set; }
    }
}
