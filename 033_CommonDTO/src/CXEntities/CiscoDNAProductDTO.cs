/*
 * Holds one product row: name, family, description, track and subtrack, a price, and several
 * activation fields. The activation fields are stored as strings, so callers must read their text.
 */
namespace CommonDTO.CXEntities
{
    public class CiscoDNAProductDTO
    {
        public int id { get; set; }
        public string product_name { get; set; }
        public string product_family { get; set; }
        public string description { get; set; }
        public string activation_bonus { get; set; }
        public string isea_activation { get; set; }
        public string stealt_activation { get; set; }
        public string dnac_activation { get; set; }
        public string track { get; set; }
        public string subtrack { get; set; }
        public double price { get; set; }
    }
}
