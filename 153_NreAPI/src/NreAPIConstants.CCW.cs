namespace NreAPI
{
    /// <summary>
    /// Names of the device attributes the CCW mediator writes: CCW line numbers and ids of an
    /// estimate or quote, prices CCW forced on a device (a transient one is named as its saved one
    /// plus "Tr", as the host names every transient copy), the XaaS request, imported subscription
    /// terms, and the host's category of service items.
    /// </summary>
    public partial class NreAPIConstants
    {
        public const string NRE_CCW_ESTIMATE_LINE_NUMBER = "CCW Estimate Line Number";
        public const string NRE_CCW_QUOTE_LINE_NUMBER = "CCW Quote Line Number";
        public const string NRE_CCW_ESTIMATE_LINE_ID = "CCW Estimate Line ID";
        public const string NRE_CCW_QUOTE_LINE_ID = "CCW Quote Line ID";
        public const string NRE_CCW_ESTIMATE_REPLACED_BY_IN_UPLOAD = "CCW Estimate Replaced By";

        public const string NRE_FORCED_PRICE_ATTR = "Forced Price";
        public const string NRE_FORCED_PRICE_ATTR_TRANSIENT = NRE_FORCED_PRICE_ATTR + "Tr";
        public const string NRE_FORCED_EXTENDED_PRICE_ATTR = "Forced Extended Price";
        public const string NRE_FORCED_EXTENDED_PRICE_ATTR_TRANSIENT = NRE_FORCED_EXTENDED_PRICE_ATTR + "Tr";
        public const string NRE_FORCED_PRICE_SOURCE_ATTR = "Forced Price Source";
        public const string NRE_FORCED_PRICE_SOURCE_ATTR_TRANSIENT = NRE_FORCED_PRICE_SOURCE_ATTR + "Tr";
        public const string NRE_FORCED_DURATION_PRICE_ATTR = "Forced Duration Price";
        public const string NRE_FORCED_DURATION_PRICE_ATTR_TRANSIENT = NRE_FORCED_DURATION_PRICE_ATTR + "Tr";

        public const string NRE_XAAS_GROUP_ATTR_NAME = ".XAAS";
        public const string NRE_XAAS_REQUEST_ATTR_NAME = ".XAASRequest";
        public const string NRE_IMPORTED_UNIT_OF_MEASURE_ATTR_NAME = ".ImportedUnitOfMeasure";
        public const string NRE_IMPORTED_CHARGE_TYPE_ATTR_NAME = ".ImportedChargeType";

        /// <summary>The Category attribute of a service item (ProductLineGenrator reads it without case).</summary>
        public const string NRE_ELTERIX_CATEGORY_SERVICES = "Services";
    }
}
