/*
 * Plain data holders: an OID with a result reference, and a subclass that adds an attribute name.
 */
namespace NDEngine.General.PrivateMIBMapping
{
    public class SnmpMappingRequest
    {
        public string OID { get; set; }
        public string ResultRef { get; set; }
    }

    public class SnmpAttrValueRequest : SnmpMappingRequest
    {
        public string AttrName { get; set; }
    }
}
