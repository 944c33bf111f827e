/*
 * Holds a price together with the country code and the PLID it applies to; a ServiceItem keeps one
 * as its PricingStorage.
 */
using System.Runtime.Serialization;

namespace Solbetia.CiscoCORE.Translator.Contracts
{
    [DataContract]
    public class PricingStorageInfo
    {
        [DataMember]
        public decimal Price { get; set; }

        [DataMember]
        public string CountryCode { get; set; }

        [DataMember]
        public int PLID { get; set; }
        
    }
}
