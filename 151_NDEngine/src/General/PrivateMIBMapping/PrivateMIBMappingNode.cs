/*
 * Holds one vendor's mapping: the OIDs to poll for serial number, SKU, attribute values, ports and
 * cards, and the lookup tables that turn SKU and card values into product data.
 */
using System.Collections.Generic;

namespace NDEngine.General.PrivateMIBMapping
{    
    public class PrivateMIBMappingNode
    {
        public string OID { get; set; }

        public ICollection<SnmpMappingRequest> SKURequests { get; set; }
        
        public SnmpMappingRequest SerialNumberRequest { get; set; }

        public ICollection<SnmpTableMappingRequest> PortsRequsts { get; set; }

        public ICollection<SnmpAttrValueRequest> AttrValRequests { get; set; }
        
        public ICollection<SnmpMappinCardsRequest> CardsRequests { get; set; }

        public ICollection<ResultMapping<ProductInfoLookupValue>> SKUMappings { get; set; }

        public ICollection<ResultMapping<CardInfoLookupValue>> CardsMappings { get; set; }
    }
}
