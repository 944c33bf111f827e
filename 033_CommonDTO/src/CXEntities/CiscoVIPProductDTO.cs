/*
 * Holds one SKU's program row: description, track, subtrack, family and category, and a payout. It
 * also has integer fields dap, categoryrebate, gold, master and dna, and a second category field,
 * category_old.
 */
namespace CommonDTO.CXEntities
{
    public class CiscoVIPProductDTO
    {
        public int id { get; set; }
        public string sku { get; set; }
        public string productiddescription { get; set; }
        public string track { get; set; }
        public string subtrack { get; set; }
        public double payout { get; set; }
        public int dap { get; set; }
        public string productfamily { get; set; }
        public string category { get; set; }
        public int categoryrebate { get; set; }
        public int gold { get; set; }
        public int master { get; set; }
        public int dna { get; set; }
        public string category_old { get; set; }
    }
}
