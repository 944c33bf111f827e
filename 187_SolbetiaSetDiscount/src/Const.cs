/*
 * Shared constants for the discount code: placeholder values for price, currency and exchange
 * rate, category strings matched against item categories, XML tag and attribute names, and
 * discount bounds. DiscountItem falls back to these defaults when an input is missing or does not
 * parse. It also compares an item's lower-cased, trimmed category with the category strings to
 * choose which DiscountInfo rate applies.
 */
namespace Solbetia.SetDiscount
{
    class Const
    {
        /// <summary>
        /// FinalPrice keeps this value whenever calcPrice cannot parse UnitPrice as a number or the
        /// discount is outside 0 to 100.
        /// </summary>
        public static readonly string DISCOUNT_FINALPRICE_DEFAULT = "N/A";
        public static readonly string CURRENCY_DEFAULT = "US";
        /// <summary>
        /// Both this and DISCOUNT_UNITPRICE_EOL are accepted by IsValidPrice as unit prices.
        /// Neither parses as a number, so an item carrying one keeps the default FinalPrice.
        /// </summary>
        public static readonly string DISCOUNT_UNITPRICE_DEFAULT = "N/A";
        public static readonly string EXCHANGE_RATE_DEFAULT = "1";
        public static readonly string DISCOUNT_UNITPRICE_EOL = "EOL";
        /// <summary>
        /// SetDiscount matches these by equality against the lower-cased, trimmed Category, except
        /// SUBSCRIPTION_CATEGORY, which is matched as a prefix. For example, "Subscription-Annual"
        /// takes the subscription rate.
        /// </summary>
        public static readonly string SERVICE_ITEM = "services";
        public static readonly string SOFTWARE_ITEM = @"commdev-s\w";
        public static readonly string SOFTWARE_CATEGORY = "software";
        public static readonly string SUBSCRIPTION_CATEGORY = "subscription";

        public static readonly string XML_BODY_TAG = "body";
        public static readonly string XML_GROUP_TAG = "group";
        public static readonly string XML_GROUP_INCLUDED_ATTR = "included";
        public static readonly string XML_HEADER_ATTR = "header";
        public static readonly string XML_CATALOG_NUM_ATTR = "modelCatalogNum";
        public static readonly string XML_CATEGORY_ATTR = "category";
        public static readonly string XML_CUSTOM_GROUP_ATTR = "customGroup";
        public static readonly string XML_DISCOUNT_ATTR = "discount";
        public static readonly string XML_DISCOUNTS_ATTR = "discounts";
        public static readonly string XML_MODEL_NAME_ATTR = "modelName";
        public static readonly string XML_CURRENCY_ATTR = "unitCurrency";
        public static readonly string XML_EXCHANGE_RATE_ATTR = "unitExRate";
        public static readonly string XML_DRAWING_ATTR = "drawingName";
        public static readonly string XML_NODE = "node";
        public static readonly string XML_NODELIST_ATTR = "nodeList";
        public static readonly string XML_PROJECT_HARDWARE_DISCOUNT_ATTR = "projectHardwareDiscount";
        public static readonly string XML_PROJECT_SOFTWARE_ATTR = "projectSoftwareDiscount";
        public static readonly string XML_PROJECT_SERVICES_DISCOUNT_ATTR = "projectServicesDiscount";
        public static readonly string XML_PROJECT_SUBSCRIPTIONS_DISCOUNT_ATTR = "projectSubscriptionsDiscount";
        public static readonly string XML_PROJECT_NAME_ATTR = "projectName";
        public static readonly string XML_QUANTITY_ATTR = "quantity";
        public static readonly string XML_TAG_BOM = "bom";
        public static readonly string XML_TYPE_TAG = "type";
        public static readonly string XML_UNIT_PRICE_ATTR = "unitPrice1";
        public static readonly string XML_USE_PROJECT_DISCOUNT_ATTR = "useProjectDiscount";
        public static readonly string XML_VENDOR_NAME_ATTR = "vendorName";

        /// <summary>
        /// Inclusive bounds for IsValidDiscount, so 0 and 100 are both valid. MIN_DISCOUNT_VAL is
        /// also what Init stores when the constructor's discount is out of range.
        /// </summary>
        public static readonly short MIN_DISCOUNT_VAL = 0;
        public static readonly short MAX_DISCOUNT_VAL = 100;

        public static readonly string CUSTOM_GROUP_DEFAULT_VALUE = "N/A";

        /// <summary>
        /// IsChassis is true when the platform argument, lower-cased and trimmed, equals this
        /// value.
        /// </summary>
        public static readonly string CHASSIS_GROUP = "chassis";

        public static readonly string SET_DISCOUNT_INDEX_ATTR = "SourceBomIndex";

        public static readonly string COMBO_DEFAULT_VALUE = "all";
        public static readonly string USE_PROJECT_DISCOUNT_DEFAULT_VALUE = "yes";

        public static readonly string PROJECT_MODE_INSTANCE_LABEL = "Collated Discount View";
        public static readonly string PROJECT_MODE_SEQUENCE_LABEL = "Hierarchical Discount View";

        /// <summary>
        /// -1 lies below the 0 to 100 range, so any range check on these bounds rejects it.
        /// </summary>
        public static readonly float DISCOUNT_NULL = -1;
        public static readonly float DISCOUNT_MIN_VAL = 0;
        public static readonly float DISCOUNT_MAX_VAL = 100;
    }
}
