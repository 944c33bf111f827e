/*
 * String constants for a discount-setting screen: labels for four per-category discount inputs and
 * two panels, a default combo entry, internal grid column keys with their display headers,
 * message-box texts, help file paths, and markers shown where no price applies. They are static
 * readonly fields rather than const, so callers read the values at run time instead of having them
 * copied in at compile time.
 */
namespace Solbetia.NnetUI.Apply_Discounts
{
    public class Const
    {
        public static readonly string HardwareDiscountLabel = "Hardware Discount (%)";
        public static readonly string SoftwareDiscountLabel = "Software Discount (%)";
        public static readonly string ServiceDiscountLabel = "Service Discount (%)";
        public static readonly string SubscribtionsDiscountLabel = "Subscriptions Discount (%)";

        public static readonly string GlobalDiscountPanelLabel = "Global Setting Discount";
        public static readonly string SelectDiscountPanelLabel = "Current Selection Discount";

        /// <summary>
        /// Default entry for a filter combo box, meaning no filtering by that field.
        /// </summary>
        public static readonly string ComboDefaultVal = "All";

        /// <summary>
        /// Internal column keys for the discount grid; the display headers below are a separate
        /// set, and ID and Select have no header constant.
        /// </summary>
        public static readonly string GRID_COLUMN_ID = "ID";
        public static readonly string GRID_COLUMN_SELECT = "Select";
        public static readonly string GRID_COLUMN_INSTANCE_NAME = "InstName";
        public static readonly string GRID_COLUMN_VENDOR = "Vendor";
        public static readonly string GRID_COLUMN_DRAWING = "Drawing";
        public static readonly string GRID_COLUMN_CUSTOM_GROUP = "CustomGroup";
        public static readonly string GRID_COLUMN_PRODUCT_CATEGORY = "ProdCateg";
        public static readonly string GRID_COLUMN_UNIT_PRICE = "UnitPrice";
        public static readonly string GRID_COLUMN_CURRENCY = "Currency";
        public static readonly string GRID_COLUMN_SPECIFIC_DISCOUNT = "SpecificDiscount";
        public static readonly string GRID_COLUMN_ACTUAL_DISCOUNT = "ActualDiscount";
        public static readonly string GRID_COLUMN_QUANTITY = "Quantity";
        public static readonly string GRID_COLUMN_FINAL_PRICE = "FinalPrice";

        public static readonly string GRID_NAME_LABEL = "Catalog Number";
        public static readonly string GRID_VENOR_LABEL = "Vendor";
        /// <summary>
        /// The embedded newline splits the header text over two lines in the column header.
        /// </summary>
        public static readonly string GRID_DRAWING_LABEL = "Drawing\nName";
        public static readonly string GRID_CUSTOM_GROUP_LABEL = "Custom Group";
        public static readonly string GRID_CATEGORY_LABEL = "Category";
        public static readonly string GRID_UNIT_PRICE_LABEL = "Unit Price";
        public static readonly string GRID_CURRENCY_LABEL = "Currency";
        public static readonly string GRID_SPECIFIC_DISCOUNT_LABEL = "Discount (%)";
        /// <summary>
        /// The newline wraps the header text onto a second line, as with the drawing header above.
        /// </summary>
        public static readonly string GRID_ACTUAL_DISCOUNT_LABEL = "Actual\nDiscount (%)";
        public static readonly string GRID_QUANTITY_LABEL = "Quantity";
        public static readonly string GRID_FINAL_PRICE_LABEL = "Final Price";

        public static readonly string SET_DISCOUNT_EXIT_MESSAGE = "Do you want to save the discounts into your project?";
        /// <summary>
        /// Text of the validation message, which states the accepted range as 0 to 100.
        /// </summary>
        public static readonly string SET_DISCOUNT_WRONG_VALUE = "Invalid Discount. Discount must be between 0 to 100";
        public static readonly string SET_DISCOUNT_MESSAGE_CAPTION = "Set Discount";

        public static readonly string HELP_FILE_NETEDIT = "Netedit.chm";
        /// <summary>
        /// Topic path kept apart from the help file name on the line above.
        /// </summary>
        public static readonly string HELP_FILE_SET_DISCOUNT = "/techguide/Set_Discount.htm";

        /// <summary>
        /// Fixed texts that can stand in a price cell; any comparison against them must match the
        /// exact spelling and case.
        /// </summary>
        public static readonly string NO_PRICE_EOL = "EOL";
        public static readonly string NO_PRICE_NA = "N/A";
    }
}
