/*
 * Ports table request, chosen by IsDefault or by RefID matching CardsRequestRef.
 */
namespace NDEngine.General.PrivateMIBMapping
{    
    public class SnmpTableMappingRequest : SnmpAttrValueRequest
    {
        public bool IsDefault { get; set; }
        public string RefID { get; set; }
        public int[] ColumnNames { get; set; }
    }
}
