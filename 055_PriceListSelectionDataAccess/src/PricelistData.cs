/*
 * Three containers nest into a tree. LibraryData maps string keys to CurrencyData, which carries a
 * vendor id and maps string keys to PricelistData, which in turn carries a currency id and maps
 * pricelist names to ids.
 */
using System.Collections.Generic;

namespace PriceListSelectionDataAccess
{
    #region Class PriceListData
    public class PricelistData
    {

        /// <summary>
        /// Stays 0 until set.
        /// </summary>
        private int _currencyId = 0;
        
        public int CurrencyId
        {
            get { return _currencyId; }
            set { _currencyId = value; }
        }

        /// <summary>
        /// Each dictionary starts empty, so a new object can be filled at once; the public setters
        /// can still replace it, null included.
        /// </summary>
        private Dictionary<string, int> _pricelist = new Dictionary<string, int>();
        //Key is pricelist name, value is its ID
        public Dictionary<string, int> Pricelist
        {
            get { return _pricelist; }
            set { _pricelist = value; }
        }
    }
	#endregion

    public class CurrencyData
    {
        private int _vendorId = 0;
        public int VendorId
        {
            get { return _vendorId; }
            set { _vendorId = value; }
        }

        private Dictionary<string, PricelistData> _currnecyAndPricelist = new Dictionary<string, PricelistData>();

        public Dictionary<string, PricelistData> CurrnecyAndPricelist
        {
            get { return _currnecyAndPricelist; }
            set { _currnecyAndPricelist = value; }
        }
    }

    public class LibraryData
    {
        private Dictionary<string, CurrencyData> _vendorAndCurrency = new Dictionary<string, CurrencyData>();

        public Dictionary<string, CurrencyData> VendorAndCurrency
        {
            get { return _vendorAndCurrency; }
            set { _vendorAndCurrency = value; }
        }
    }
}
