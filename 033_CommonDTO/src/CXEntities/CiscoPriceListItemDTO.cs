/*
 * Pairs a product name with a price that may be null.
 */
namespace CommonDTO.CXEntities
{
    public class CiscoPriceListItemDTO
    {
        public string product { get; set; }
        public double? price { get; set; }
    }
}
