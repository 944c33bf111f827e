/*
 * Identifies a catalog item by any of several keys: vendor name or vendor id together with a
 * vendor part number, a catalog name, or a numeric item id. Public constructors set one key
 * combination, and the internal constructor sets all five at once. FillFrom copies every key from
 * another identifier. TryToCompare decides equality from the first key pair that both sides carry,
 * and reports when they share no key.
 */
namespace Solbetia.Foundation.Catalog.Services.Common
{
    public class CatalogItemIdentifier
    {
        public string VendorName { get; set; }

        public int? VendorId { get; set; }

        public string VendorPartNo { get; set; }

        public int? CatalogItemId { get; set; }

        public string SolbetiaCatalogName { get; set; }


        /// <summary>
        /// Resolved means both the catalog name and the item id are set, so an identifier built
        /// from vendor keys alone stays unresolved.
        /// </summary>
        public bool IsResolved { get { return SolbetiaCatalogName != null && CatalogItemId.HasValue; } }


        public CatalogItemIdentifier()
        {            
        }

        public CatalogItemIdentifier(int vendorId, string vendorPartNo)
        {
            VendorId = vendorId;
            VendorPartNo = vendorPartNo;
        }

        public CatalogItemIdentifier(string vendorName, string vendorPartNo)
        {
            VendorName = vendorName;
            VendorPartNo = vendorPartNo;
        }

        public CatalogItemIdentifier(string solbetiaCatalogName)
        {
            SolbetiaCatalogName = solbetiaCatalogName;
        }

        public CatalogItemIdentifier(int catalogItemId)
        {
            CatalogItemId = catalogItemId;
        }

        internal CatalogItemIdentifier(int? catalogItemId, int? catalogPrimaryVendorId, string primaryVendorName,
            string primaryPartNo, string solbetiaCatalogName)
        {
            CatalogItemId = catalogItemId;
            VendorId = catalogPrimaryVendorId;
            VendorName = primaryVendorName;
            VendorPartNo = primaryPartNo;
            SolbetiaCatalogName = solbetiaCatalogName;
        }

        /// <summary>
        /// Copies all five keys, nulls included, so keys already set here are overwritten; a null
        /// argument leaves this instance unchanged.
        /// </summary>
        public void FillFrom(CatalogItemIdentifier other)
        {
            if(other == null)
                return;

            CatalogItemId = other.CatalogItemId;
            SolbetiaCatalogName = other.SolbetiaCatalogName;
            VendorId = other.VendorId;
            VendorName = other.VendorName;
            VendorPartNo = other.VendorPartNo;

        }


        /// <summary>
        /// Returns whether equality could be decided and puts the answer in result. Keys are tried
        /// in order (vendor name with part number, vendor id with part number, catalog name, item
        /// id), and the first pair present on both sides decides. Strings compare case-sensitively.
        /// Example: both sides have part numbers, only one has a name, and both have id 5, so the
        /// id rule decides true.
        /// </summary>
        public static bool TryToCompare(CatalogItemIdentifier item1, CatalogItemIdentifier item2, out bool result)
        {
            result = false;

            if (ReferenceEquals(item1, item2))
            {
                result = true;
                return true;
            }

            // Exactly one side is null here, so the answer is decided as not equal.
            if (item1 == null || item2 == null)
                return true;

            if (item1.VendorPartNo != null && item2.VendorPartNo != null)
            {
                if (item1.VendorName != null && item2.VendorName != null)
                {
                    result = item1.VendorName == item2.VendorName && item1.VendorPartNo == item2.VendorPartNo;
                    return true;
                }

                if (item1.VendorId != null && item2.VendorId != null)
                {
                    result = item1.VendorId == item2.VendorId && item1.VendorPartNo == item2.VendorPartNo;
                    return true;
                }
            }

            if (item1.SolbetiaCatalogName != null && item2.SolbetiaCatalogName != null)
            {
                result = item1.SolbetiaCatalogName == item2.SolbetiaCatalogName;
                return true;
            }

            if (item1.CatalogItemId != null && item2.CatalogItemId != null)
            {
                result = item1.CatalogItemId == item2.CatalogItemId;
                return true;
            }



            // No key is set on both sides, so result stays false and the comparison is reported as
            // inconclusive.
            return false;
        }

        public override string ToString()
        {
            return string.Format("VendorName: {0}, VendorId: {1}, VendorPartNo: {2}, CatalogItemId: {3}, CatalogItemName: {4}",
                                 VendorName, VendorId, VendorPartNo, CatalogItemId, SolbetiaCatalogName);
        }
    }
}
