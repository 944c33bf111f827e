/*
 * Adds currency and description strings to the vendor and price-list identifiers it inherits from
 * NVendorPriceList.
 */
namespace Solbetia.Foundation.Configurator.ConfigurationServiceContract
{
    using System.Runtime.Serialization;

    [DataContract]
    public class NVendorPriceListInfo : NVendorPriceList
    {
        [DataMember]
        public string Currency { get; set; }

        [DataMember]
        public string Description { get; set; }
    }
}
