/*
 * Holds the string names of the pricelist settings and exchange rate XML documents, grouped by
 * document, plus one shared integer constant, so that code working with those files can use named
 * constants instead of repeating literals.
 */
namespace PriceListSelectionLogic
{
    public class LogicConsts
    {
        public const int NUMBER_OF_DIGITS = 4;
    
        /// <summary>
        /// These values equal the names in the XmlSerializer attributes on PLSettings and
        /// VendorPricelist, so both must be changed together.
        /// </summary>
        public class PricelistSettingsXml
        {
            public const string NAMESPACE = "Vendor-Pricelist";
            public const string ROOT_ATTRIBUTE = "PricelistSettings";
            public const string ELEMENT_ATTRIBUTE = "VendorPricelist";
            public const string MAIN_CURRENCY_ATTRIBUTE = "MainCurrency";
            public const string CURRENCY_RATE_ATTRIBUTE = "RateSource";
            public const string VENDOR_ID = "VendorId";
            public const string CUSTOM_DATE_ATTRIBUTE = "LastCustomDate";
            public const string CUSTOM_RATE_ELEMENT_ATTRIBUTE = "CustomRate";
        }

        /// <summary>
        /// Element and attribute names for the exchange rate document, whose namespace is separate
        /// from the pricelist settings.
        /// </summary>
        public class RateXml
        {
            public const string NAMESPACE = "Exchange-Rates";
            public const string ROOT_ATTRIBUTE = "CurrencyExchangeRates";
            public const string ELEMENT_ATTRIBUTE = "CurrencyRate";
            public const string LAST_UPDATE_ATTRIBUTE = "LastUpdate";
        }
    }
}
