/*
 * Holds the element names, attribute names and values used to read the configuration XML. The
 * generators compare element names, attribute values and named values against these strings, and
 * those comparisons are case-sensitive.
 */
namespace Solbetia.Foundation.CCWConfigurator.CCWXML
{
    /// <summary>
    /// Element names. All are lower case except SELECTEDSERVICESKU, whose capitals must match the
    /// XML exactly.
    /// </summary>
    public class CoreTags
    {
        public CoreTags() { }
        internal static readonly string SELECTION_RESPONSE = "selectionresponse";
        internal static readonly string ITEM = "item";
        /// <summary>
        /// Also used as an attribute name: message links carry their configuration path in an
        /// attribute with this name.
        /// </summary>
        internal static readonly string PATH = "path";
        internal static readonly string REDUNDENT_ITEM = "redundantitem";
        internal static readonly string REDUNDANCY_AVAILABLE = "redundancyavailable";
        internal static readonly string UI = "ui";
        internal static readonly string HIDE = "hide";
        internal static readonly string EXCLUDE = "exclude";
        internal static readonly string HEADER = "header";
        internal static readonly string PRODUCT_MODEL = "productmodel";
        internal static readonly string BUNDLE = "bundle";
        internal static readonly string PRICE_ID = "priceid";
        internal static readonly string INSTANCE = "instance";
        internal static readonly string CATEGORY = "category";
        internal static readonly string REDUNDANT = "redundant";
        internal static readonly string REDUNDANCY = "redundancy";
        internal static readonly string QUANTITY = "quantity";
        internal static readonly string MAJORLINE = "majorline";
        internal static readonly string ITEM_TYPE = "itemtype";
        internal static readonly string MAJORLINESSEARCHRESPONSE = "majorlinessearchresponse";
        internal static readonly string SELECTIONS = "selections";
        internal static readonly string SELECT = "select";
        internal static readonly string TYPE = "type";        
        internal static readonly string SELECTIONSGROUP = "selectionsgroup";
        internal static readonly string OPTION = "option";
        internal static readonly string SELECTION_TYPE = "selectiontype";
        internal static readonly string CLASS = "class";
        internal static readonly string QUESTION = "question";
        internal static readonly string SKU = "sku";
        /// <summary>
        /// Service elements take their description from serviceleveldescription instead of
        /// description, and they gather subscriptions as their options.
        /// </summary>
        internal static readonly string SERVICE = "service";
        internal static readonly string SUBSCRIPTIONBAND = "subscriptionband";
        internal static readonly string DURATION = "duration";
        internal static readonly string SERVICELEVELNAME = "servicelevelname";
        /// <summary>
        /// For subscriptions without a flexduration child, this value becomes the option's
        /// read-only quantity.
        /// </summary>
        internal static readonly string SUBSCRIPTION = "subscription";
        internal static readonly string SELECTEDSERVICESKU = "selectedServiceSKU";
        internal static readonly string SERVICEABLE = "serviceable";
        /// <summary>
        /// Read as a percentage and applied to an option's price only when it is above 0 and at
        /// most 100.
        /// </summary>
        internal static readonly string BUNDLE_DISCOUNT = "bundlediscount";
        internal static readonly string MULTY_FLAVOR = "multiflavor";
        internal static readonly string DESCRIPTION = "description";
    }

    /// <summary>
    /// Attribute names. TYPE is read from message elements and compared with the match string when
    /// messages are filtered, for example ERROR.
    /// </summary>
    class CoreAttributes
    {
        public CoreAttributes() { }
        internal static readonly string MAPPING = "mapping";
        internal static readonly string TYPE = "type";
        internal static readonly string NEW = "new";
        internal static readonly string ENDOFCONFIG = "endofconfig";
    }

    /// <summary>
    /// Literal values compared against element content. The match is exact, so a
    /// redundancyavailable value of True does not count as TRUE.
    /// </summary>
    class CoreValues
    {
        public CoreValues() { }
        internal static readonly string TRUE = "true";
        internal static readonly string FALSE = "false";
        internal static readonly string BUNDLE = "bundle";
        internal static readonly string SYSTEM = "SYSTEM";
        internal static readonly string USER = "USER";
        internal static readonly string SPARE = "SPARE";
        internal static readonly string SINGLE = "SINGLE";
        internal static readonly string HYBRID = "HYBRID";
        internal static readonly string MULTIPLE = "MULTIPLE";
    }
}
