/*
 * Lookup entries: ProductInfoLookupValue is a matched SKU, and its CardsRequestRef selects the
 * cards and ports requests. CardInfoLookupValue describes a card, which is skipped when Ignore is
 * set.
 */
namespace NDEngine.General.PrivateMIBMapping
{
    public class LookupValue
    {

    }
    public class ProductInfoLookupValue : LookupValue
    {
        public string SKU { get; set; }
        public string Category { get; set; }
        public string Description { get; set; }
        public string CardsRequestRef { get; set; }
    }
    public class CardInfoLookupValue
    {
        public string SKU { get; set; }
        public string Category { get; set; }
        public bool Ignore { get; set; }
    }
}
