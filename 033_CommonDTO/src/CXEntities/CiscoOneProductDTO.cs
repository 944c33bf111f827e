/*
 * Links a service id and service type to a product id and family.
 */
namespace CommonDTO.CXEntities
{
    public class CiscoOneProductDTO
    {
        public string service_id { get; set; }
        public string product_id { get; set; }
        public string service_type { get; set; }
        public string product_family { get; set; }
    }
}
