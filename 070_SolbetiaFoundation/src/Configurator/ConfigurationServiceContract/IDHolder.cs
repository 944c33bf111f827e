/*
 * A serializable pair of string identifiers, one labeled as the server's and one as the client's.
 */
namespace Solbetia.Foundation.Configurator.ConfigurationServiceContract
{
    using System.Runtime.Serialization;

    [DataContract]
    public class IDHolder
    {
        [DataMember]
        public string ServerID { get; set; }

        [DataMember]
        public string ClientID { get; set; }
    }
}
