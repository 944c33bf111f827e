/*
 * Plain holder that pairs a price-list ID with the description written into the vendor's XML.
 */
using JalreTix;

namespace ELTERIX.GARNOVEX.Foundation.PriceListAuthentication
{
    public class PriceList
    {
        public PriceList(int id, string description)
        {
            Id = id;
            Description = description;
        }
        public int Id { get; set; }
        public string Description { get; set; }
    }
}
