/*
 * Cards table request; each nullable index names a source column to copy, and IsDefault or RefID
 * decides whether it is chosen.
 */
namespace NDEngine.General.PrivateMIBMapping
{    
    public class SnmpMappinCardsRequest : SnmpMappingRequest
    {
        public bool IsDefault { get; set; }
        public string RefID { get; set; }
        public int? SKUTypeSnmpTblIndex { get; set; }
        public int? PositionSnmpTblIndex { get; set; }
        public int? DescriptionSnmpTblIndex { get; set; }
        public int? SNSnmpTblIndex { get; set; }
    }
}
