/*
 * Defines a serializable design bucket made of a GUID and a name; DataServiceKey marks Id as the
 * entity key for WCF Data Services.
 */
using System;
using System.Runtime.Serialization;
using System.Data.Services.Common;

namespace Solbetia.Online.Services.DXQX.Contracts.Data
{
    [DataContract]
    [DataServiceKey("Id")]
    public class DesignBucket
    {
        [DataMember]
        public Guid Id { get; set; }
        [DataMember]
        public string Name { get; set; }
    }
}
