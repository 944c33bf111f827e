/*
 * Lowercase element names used to read and write the configuration XML, plus two XPath strings
 * that reach items and categories directly under a majorline's class. XMLExtension compares XName
 * values against these strings through XName's implicit string conversion, so every name here has
 * no namespace and must match case exactly. The fields are static readonly rather than const, so
 * they cannot be used as switch cases or attribute arguments.
 */
namespace Solbetia.CiscoCORE.Translator.Implementation.Constants
{
    class CoreTags
    {
        internal static readonly string SELECTION_RESPONSE = "selectionresponse";
        internal static readonly string ITEM = "item";
        internal static readonly string PATH = "path";
        /// <summary>
        /// The identifier spells the word differently from its value, so a text search for the
        /// element name must use the value.
        /// </summary>
        internal static readonly string REDUNDENT_ITEM = "redundantitem";
        internal static readonly string REDUNDANCY_AVAILABLE = "redundancyavailable";
        internal static readonly string UI = "ui";

        internal static readonly string HIDE = "hide";
        internal static readonly string EXCLUDE = "exclude";
        internal static readonly string HEADER = "header";
        internal static readonly string PRODUCT_MODEL = "productmodel";
        internal static readonly string DESCRIPTION = "description";

        internal static readonly string BUNDLE = "bundle";
        internal static readonly string PRICE_ID = "priceid";
        internal static readonly string BUNDLE_DISCOUNT = "bundlediscount";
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
        internal static readonly string CLASS = "class";
        internal static readonly string SELECTION_TYPE = "selectiontype";
        internal static readonly string SERVICEABLE = "serviceable";
        internal static readonly string CONFIGURABLE = "configurable";

        internal static readonly string MESSAGE = "message";
        internal static readonly string TEXT = "text";
        internal static readonly string CODE = "code";
        internal static readonly string ADDITIONALITEMINFO = "additionaliteminfo";

        /// <summary>
        /// Both entries are XPath expressions, not element names, so they need an XPath evaluator
        /// such as XPathSelectElements rather than Element; the leading // matches a majorline at
        /// any depth.
        /// </summary>
        internal static readonly string ITEM_UNDER_ROOT_CLASSES = "//majorline/class/category/item";
        internal static readonly string CATEGORY_UNDER_ROOT_CLASSES = "//majorline/class/category";

    }
}
