/*
 * Shared integer constants: fixed vendor and pricelist id values, and the column positions NAME,
 * ID and DESC.
 */
namespace PriceListSelectionDataAccess
{
    public class DbConsts
    {
        public const int USER_CUSTOM_VENDOR_ID_BASE = 800000001;
        public const int USER_VENDOR_ID_BASE = -5000;
        public const int USER_PRICELIST_ID = -5001;
        public class DataResultsColumns
        {
            public const int NAME = 0;
            public const int ID = 1;
            public const int DESC = 2;
            
            /// <summary>
            /// SINGLE reuses position 0, the same column as NAME.
            /// </summary>
            public const int SINGLE = 0;
        }
    }
}
