/*
 * A serializable pair of integer identifiers, one for a vendor and one for a price list;
 * NVendorPriceListInfo extends it.
 */
namespace Solbetia.Foundation.Configurator.ConfigurationServiceContract
{
    using System.Runtime.Serialization;

    [DataContract]
    public class NVendorPriceList
    {
        [DataMember]
        public int VendorID { get; set; }

        [DataMember]
        public int PLID { get; set; }
    }
}
