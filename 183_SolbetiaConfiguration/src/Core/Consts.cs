/*
 * Holds application-wide constants: icon folder paths, window captions, data-manager key names,
 * log level names, user messages for the vendor login and services screens, and display choices
 * for an ordering options view. Most members are const, so their values are compiled into the code
 * that uses them. MinimumDuration and the three MSG_ strings are static fields instead, so they
 * can be reassigned at run time and are read when used.
 */
using System.Collections.Generic;

namespace Solbetia.Configuration.Core
{
    public class consts
    {
        public const string UI_DLL_PATH = "Ui.dll";
        public const string ICON_FOLDER_PATH = @"db\Icons\Options Window Icons";
        /// <summary>
        /// Defined from ICON_FOLDER_PATH, so changing that path changes both.
        /// </summary>
        public const string IMAGES_IN_CUR_FOLDER = ICON_FOLDER_PATH;
        public const string LOCATION_ICON_FOLDER_PATH = @"db\Icons\Locations";

        #region DesignXpert
        public const string DESIGN_XPERT_CAPTION = "Solbetia DesignXpert";
        public const string CCW_DATA_MANAGER_COUNTRY_CODE = "CountryCode";
        public const string CCW_ORDERING_SYSTEM = "CCWOrderingSystem";
        public const string CCW_ORDERING_SYS_FLEX_FLAG_KEY = "CCWOrderingSystemFlexFlag";
        public const string CCW_ORDERING_SYSTEM_BP = "CCW Build&Price";
        public const string CCW_ORDERING_SYSTEM_CONFIG_SET = "ConfigSet";

        #endregion

        #region Log Levels
        public const string ERROR = "Error";
        public const string WARNING = "Warning";
        public const string INFO = "Info";
        #endregion

        #region CCW Services
        public const string CCW_DEFAULT_SELECTED_ITEM = "<USE DEFAULTS>";
        public static int MinimumDuration = 12;

        public static string MSG_ERROR_CCW_SERVICES_INIT_SERVICES = "Service defaults cannot be retrieved. Make sure that you have the correct credentials and access to Cisco.com.";
        public static string MSG_WARNING_CCW_SERVICES_INIT_SERVICES_WITH_SAVED_DATA="Failed to connect to Cisco web service, do you wish to save you previous services settings?";
        public static string MSG_WARNING_CCW_SERVICES_OVERRIDE_CISCO_SERVICE_DEFAULTS="You are changing the default Cisco CCW services for the DesignXpert application.";

        #endregion

        #region CCOLoginWindow
        /// <summary>
        /// Has the same value as the literal 120 that VendorSpecificRiverbedModel.Load and
        /// VendorSpecificUtils.InvokeHooking use as their defaults. Those do not read this
        /// constant, so changing it leaves them as they are.
        /// </summary>
        public const int defaultTimeout = 120;
        /// <summary>
        /// These are verbatim strings, so each line break is part of the message text, and so is
        /// any indentation added to a continuation line.
        /// </summary>
        public const string IDS_CCO_LOGIN_FAILED_MSG = @"Cisco.com login authentication failed.
If you do not have a valid account with Cisco.com, please leave the username and password empty.";

        public const string IDS_CCO_LOGIN_DLG_CAPTION = "Cisco.com Login Information";
        public const string IDS_STRING_CISCO_LOG_CANCEL = @"No Cisco.com username was specified.
The price field for Cisco products will read “N/A”,
And you will not be able to upload a ConfigSet.
You may set your Cisco.com login information at any time
by going to Application menu->Options->Vendor Specific tab.";
        public const string IDS_STRING_AUTHENT = @"Authentication was completed successfully.
Do you want to select a price list now?
Note - If no price list is selected, the corresponding price field within all reports will read “N/A”.
You may select a price list at any time by going to Pricing->Choose Price List.";
        public const string PASSWORD_NOT_MATCH_ERR_MSG = "The password confirmation does not match";
        #endregion

        #region BPOrderingOptionsView
        public const string FINE = "Fine";
        public const string NORMAL = "Normal";
        public const string COARSE = "Coarse";
        public const string REAL_SIZE = "Real Size";
        #endregion
    }
}
