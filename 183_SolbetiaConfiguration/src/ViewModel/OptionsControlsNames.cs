/*
 * Holds the names of options controls as string constants. Because they are const, their values
 * are compiled into any code that references them, so changing one means rebuilding those callers.
 */
namespace Solbetia.Configuration.ViewModel
{
    public static class OptionsControlsNames
    {
        public const string USAGE_XPERT = "UsageXpert";
        public const string PROMOTION_XPERT = "PromotionXpert";
        /// <summary>
        /// The value is ChannelXpert, not text derived from the constant's name, so comparisons
        /// against this constant match that string.
        /// </summary>
        public const string PARTNER_CENTERAL = "ChannelXpert";
        public const string VENDOR_SPECIFIC = "Vendor Specific";
        /// <summary>
        /// These four vendor names are bare names, without the Vendor Specific text.
        /// </summary>
        public const string VENDOR_SPECIFIC_CISCO = "Cisco";
        public const string VENDOR_SPECIFIC_RIVERBED = "Riverbed";
        public const string VENDOR_SPECIFIC_LANVORO = "Lanvoro";
        public const string VENDOR_SPECIFIC_AVAYA = "Avaya";
        public const string CONFIGURATION = "Configuration";
        public const string DRAWING = "Drawing";
        public const string EDIT_PROTOCOL = "Edit Protocol";
        public const string REPORTS = "Reports";
        public const string SOLBETIA_DISCOVERY = "Solbetia Discovery";
        public const string PROXY_SETTINGS = "Proxy Settings";
        public const string FILE_LOCATIONS = "File Locations";
        /// <summary>
        /// The value is Project Repository, whatever the constant's name suggests.
        /// </summary>
        public const string SOLBETIA_HUB = "Project Repository";
    }
}
