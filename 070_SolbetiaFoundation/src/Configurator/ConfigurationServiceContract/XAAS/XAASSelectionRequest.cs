/*
 * Defines the XAAS selection request: a header with price identifier, product model and terms,
 * plus an array of selections. Member names are lowercase and serialize under those exact names,
 * since DataMember sets no other name.
 */
using System.Runtime.Serialization;


namespace Solbetia.Foundation.Configurator.ConfigurationServiceContract.XAAS
{
    [DataContract]
    public class XAASSelectionRequest
    {
        [DataMember]
        public Header header { get; set; }

        [DataMember]
        public Select[] select { get; set; }
    }

    [DataContract]
    public class Header
    {
        [DataMember]
        public string priceid { get; set; }

        [DataMember]
        public string productmodel { get; set; }

        [DataMember]
        public Xaasterms xaasterms { get; set; }
    }
}
