/*
 * Defines a serializable name/value string pair; BomUpload sends an array of these pairs as a
 * message header.
 */
using System.Runtime.Serialization;

using NF = Solbetia.Online.Foundation.Contracts.Data;

namespace Solbetia.Online.Services.DXQX.Contracts.Data
{
    [DataContract]
    public class DesignProperty
    {
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Value { get; set; }
    }
}
