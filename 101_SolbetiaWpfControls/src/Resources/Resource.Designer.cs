namespace Solbetia.WpfControls.Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Solbetia.WpfControls.Resources.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string IDS_ALTERNATES_HISTORY_REPLACE_DEVICES_MSG {
            get {
                return ResourceManager.GetString("IDS_ALTERNATES_HISTORY_REPLACE_DEVICES_MSG", resourceCulture);
            }
        }
        
        internal static string IDS_ALTERNATES_HISTORY_REPLACES_DEVICE_MSG {
            get {
                return ResourceManager.GetString("IDS_ALTERNATES_HISTORY_REPLACES_DEVICE_MSG", resourceCulture);
            }
        }
        
        internal static string IDS_BOM_ANALYZER_CAPTION {
            get {
                return ResourceManager.GetString("IDS_BOM_ANALYZER_CAPTION", resourceCulture);
            }
        }
        
        internal static string IDS_BOM_ANALYZER_HYPERLINK_FAILED {
            get {
                return ResourceManager.GetString("IDS_BOM_ANALYZER_HYPERLINK_FAILED", resourceCulture);
            }
        }
        
        internal static string IDS_BOM_ANALYZER_OPEN_LINK_ERROR {
            get {
                return ResourceManager.GetString("IDS_BOM_ANALYZER_OPEN_LINK_ERROR", resourceCulture);
            }
        }
        
        internal static string IDS_BOM_ANALYZER_REPLACE_WARNING {
            get {
                return ResourceManager.GetString("IDS_BOM_ANALYZER_REPLACE_WARNING", resourceCulture);
            }
        }
        
        internal static string IDS_CISCO_VENDOR_ID {
            get {
                return ResourceManager.GetString("IDS_CISCO_VENDOR_ID", resourceCulture);
            }
        }
        
        internal static string IDS_CUSTOMER_DETAILS_CAPTION {
            get {
                return ResourceManager.GetString("IDS_CUSTOMER_DETAILS_CAPTION", resourceCulture);
            }
        }
        
        internal static string IDS_DEFAULT_SITE_LIST_MSG {
            get {
                return ResourceManager.GetString("IDS_DEFAULT_SITE_LIST_MSG", resourceCulture);
            }
        }
        
        internal static string IDS_DEFAULT_SITE_LIST_STATUS {
            get {
                return ResourceManager.GetString("IDS_DEFAULT_SITE_LIST_STATUS", resourceCulture);
            }
        }
        
        internal static string IDS_DX_OPEN_BLANK_PROJECT {
            get {
                return ResourceManager.GetString("IDS_DX_OPEN_BLANK_PROJECT", resourceCulture);
            }
        }
        
        internal static string IDS_DX_OPEN_CAPTION {
            get {
                return ResourceManager.GetString("IDS_DX_OPEN_CAPTION", resourceCulture);
            }
        }
        
        internal static string IDS_DX_OPEN_DESIGN_CENTRAL_DEFAULT_NAME {
            get {
                return ResourceManager.GetString("IDS_DX_OPEN_DESIGN_CENTRAL_DEFAULT_NAME", resourceCulture);
            }
        }
        
        internal static string IDS_DX_OPEN_DISCOVERY_FILE_FILTER {
            get {
                return ResourceManager.GetString("IDS_DX_OPEN_DISCOVERY_FILE_FILTER", resourceCulture);
            }
        }
        
        internal static string IDS_DX_OPEN_OPEN_TEMPLATE_FOR_EDIT {
            get {
                return ResourceManager.GetString("IDS_DX_OPEN_OPEN_TEMPLATE_FOR_EDIT", resourceCulture);
            }
        }
        
        internal static string IDS_DX_OPEN_PROJECT_FILE_FILTER {
            get {
                return ResourceManager.GetString("IDS_DX_OPEN_PROJECT_FILE_FILTER", resourceCulture);
            }
        }
        
        internal static string IDS_DX_OPEN_SHAREPOINT_CAPTION {
            get {
                return ResourceManager.GetString("IDS_DX_OPEN_SHAREPOINT_CAPTION", resourceCulture);
            }
        }
        
        internal static string IDS_DX_OPEN_TEMPLATE {
            get {
                return ResourceManager.GetString("IDS_DX_OPEN_TEMPLATE", resourceCulture);
            }
        }
        
        internal static string IDS_DX_OPEN_TEMPLATE_DOES_NOT_EXIST {
            get {
                return ResourceManager.GetString("IDS_DX_OPEN_TEMPLATE_DOES_NOT_EXIST", resourceCulture);
            }
        }
        
        internal static string IDS_DX_OPEN_TEMPLATE_FILE_FILTER {
            get {
                return ResourceManager.GetString("IDS_DX_OPEN_TEMPLATE_FILE_FILTER", resourceCulture);
            }
        }
        
        internal static string IDS_EMAIL_ADDRESS_NOT_VALID_MSG {
            get {
                return ResourceManager.GetString("IDS_EMAIL_ADDRESS_NOT_VALID_MSG", resourceCulture);
            }
        }
        
        internal static string IDS_ERROR_MESSAGE_NO_NETWORK {
            get {
                return ResourceManager.GetString("IDS_ERROR_MESSAGE_NO_NETWORK", resourceCulture);
            }
        }
        
        internal static string IDS_HISTORY_CAPTION {
            get {
                return ResourceManager.GetString("IDS_HISTORY_CAPTION", resourceCulture);
            }
        }
        
        internal static string IDS_HUB_CAPTION {
            get {
                return ResourceManager.GetString("IDS_HUB_CAPTION", resourceCulture);
            }
        }
        
        internal static string IDS_HUB_CONFIGURATION_CAPTION {
            get {
                return ResourceManager.GetString("IDS_HUB_CONFIGURATION_CAPTION", resourceCulture);
            }
        }
        
        internal static string IDS_HUB_DOWNLOAD_BEGIN_TIME_MSG {
            get {
                return ResourceManager.GetString("IDS_HUB_DOWNLOAD_BEGIN_TIME_MSG", resourceCulture);
            }
        }
        
        internal static string IDS_HUB_DOWNLOAD_END_TIME_MSG {
            get {
                return ResourceManager.GetString("IDS_HUB_DOWNLOAD_END_TIME_MSG", resourceCulture);
            }
        }
        
        internal static string IDS_HUB_FAILED_TO_REFRESH_PROJECTS {
            get {
                return ResourceManager.GetString("IDS_HUB_FAILED_TO_REFRESH_PROJECTS", resourceCulture);
            }
        }
        
        internal static string IDS_HUB_FAILED_TO_RETRIEVED_PROJECTS {
            get {
                return ResourceManager.GetString("IDS_HUB_FAILED_TO_RETRIEVED_PROJECTS", resourceCulture);
            }
        }
        
        internal static string IDS_HUB_FILE_DELETE_SUCCESSFULLY {
            get {
                return ResourceManager.GetString("IDS_HUB_FILE_DELETE_SUCCESSFULLY", resourceCulture);
            }
        }
        
        internal static string IDS_HUB_FILE_DOWNLOAD_SUCCESSFULLY {
            get {
                return ResourceManager.GetString("IDS_HUB_FILE_DOWNLOAD_SUCCESSFULLY", resourceCulture);
            }
        }
        
        internal static string IDS_HUB_FILE_DOWNLOADING {
            get {
                return ResourceManager.GetString("IDS_HUB_FILE_DOWNLOADING", resourceCulture);
            }
        }
        
        internal static string IDS_HUB_FILE_FAILED_DELETE {
            get {
                return ResourceManager.GetString("IDS_HUB_FILE_FAILED_DELETE", resourceCulture);
            }
        }
        
        internal static string IDS_HUB_FILE_FAILED_DOWNLOAD {
            get {
                return ResourceManager.GetString("IDS_HUB_FILE_FAILED_DOWNLOAD", resourceCulture);
            }
        }
        
        internal static string IDS_HUB_FILE_FAILED_UPLOAD {
            get {
                return ResourceManager.GetString("IDS_HUB_FILE_FAILED_UPLOAD", resourceCulture);
            }
        }
        
        internal static string IDS_HUB_FILE_UPLOAD_SUCCESSFULLY {
            get {
                return ResourceManager.GetString("IDS_HUB_FILE_UPLOAD_SUCCESSFULLY", resourceCulture);
            }
        }
        
        internal static string IDS_HUB_FILE_UPLOADING {
            get {
                return ResourceManager.GetString("IDS_HUB_FILE_UPLOADING", resourceCulture);
            }
        }
        
        internal static string IDS_HUB_PROJECT_SEARCH_FAILED {
            get {
                return ResourceManager.GetString("IDS_HUB_PROJECT_SEARCH_FAILED", resourceCulture);
            }
        }
        
        internal static string IDS_HUB_PROJECTS_DELETED_FAILED {
            get {
                return ResourceManager.GetString("IDS_HUB_PROJECTS_DELETED_FAILED", resourceCulture);
            }
        }
        
        internal static string IDS_HUB_PROJECTS_DELETED_MESSAGE {
            get {
                return ResourceManager.GetString("IDS_HUB_PROJECTS_DELETED_MESSAGE", resourceCulture);
            }
        }
        
        internal static string IDS_HUB_SHARE_CAPTION {
            get {
                return ResourceManager.GetString("IDS_HUB_SHARE_CAPTION", resourceCulture);
            }
        }
        
        internal static string IDS_HUB_STATUS_PROJECT_DOWNLOADING {
            get {
                return ResourceManager.GetString("IDS_HUB_STATUS_PROJECT_DOWNLOADING", resourceCulture);
            }
        }
        
        internal static string IDS_HUB_STATUS_PROJECT_REFRESHING {
            get {
                return ResourceManager.GetString("IDS_HUB_STATUS_PROJECT_REFRESHING", resourceCulture);
            }
        }
        
        internal static string IDS_HUB_STATUS_PROJECT_SEARCHING {
            get {
                return ResourceManager.GetString("IDS_HUB_STATUS_PROJECT_SEARCHING", resourceCulture);
            }
        }
        
        internal static string IDS_HUB_STATUS_PROJECTS_DELETED {
            get {
                return ResourceManager.GetString("IDS_HUB_STATUS_PROJECTS_DELETED", resourceCulture);
            }
        }
        
        internal static string IDS_IMPORT_CCW_ESTIMATE_LABEL {
            get {
                return ResourceManager.GetString("IDS_IMPORT_CCW_ESTIMATE_LABEL", resourceCulture);
            }
        }
        
        internal static string IDS_IMPORT_CCW_ESTIMATE_TITLE {
            get {
                return ResourceManager.GetString("IDS_IMPORT_CCW_ESTIMATE_TITLE", resourceCulture);
            }
        }
        
        internal static string IDS_IMPORT_CCW_QUOTE_LABEL {
            get {
                return ResourceManager.GetString("IDS_IMPORT_CCW_QUOTE_LABEL", resourceCulture);
            }
        }
        
        internal static string IDS_IMPORT_CCW_QUOTE_TITLE {
            get {
                return ResourceManager.GetString("IDS_IMPORT_CCW_QUOTE_TITLE", resourceCulture);
            }
        }
        
        internal static string IDS_LOCATION_CAPTION {
            get {
                return ResourceManager.GetString("IDS_LOCATION_CAPTION", resourceCulture);
            }
        }
        
        internal static string IDS_LOCATIONS_ADD_LOCATION_MSG {
            get {
                return ResourceManager.GetString("IDS_LOCATIONS_ADD_LOCATION_MSG", resourceCulture);
            }
        }
        
        internal static string IDS_LOCATIONS_CAPTION {
            get {
                return ResourceManager.GetString("IDS_LOCATIONS_CAPTION", resourceCulture);
            }
        }
        
        internal static string IDS_LOCATIONS_LOCATION_ADDED_STATUS {
            get {
                return ResourceManager.GetString("IDS_LOCATIONS_LOCATION_ADDED_STATUS", resourceCulture);
            }
        }
        
        internal static string IDS_LOCATIONS_LOCATION_EXIST_MSG {
            get {
                return ResourceManager.GetString("IDS_LOCATIONS_LOCATION_EXIST_MSG", resourceCulture);
            }
        }
        
        internal static string IDS_LOCATIONS_LOCATION_NOT_EXIST_STATUS {
            get {
                return ResourceManager.GetString("IDS_LOCATIONS_LOCATION_NOT_EXIST_STATUS", resourceCulture);
            }
        }
        
        internal static string IDS_LOCATIONS_LOCATION_REMOVED_STATUS {
            get {
                return ResourceManager.GetString("IDS_LOCATIONS_LOCATION_REMOVED_STATUS", resourceCulture);
            }
        }
        
        internal static string IDS_LOCATIONS_LOCATION_UPDATED_STATUS {
            get {
                return ResourceManager.GetString("IDS_LOCATIONS_LOCATION_UPDATED_STATUS", resourceCulture);
            }
        }
        
        internal static string IDS_LOCATIONS_NOT_FOUND_LOG {
            get {
                return ResourceManager.GetString("IDS_LOCATIONS_NOT_FOUND_LOG", resourceCulture);
            }
        }
        
        internal static string IDS_LOCATIONS_REMOVE_LOCATION_MSG {
            get {
                return ResourceManager.GetString("IDS_LOCATIONS_REMOVE_LOCATION_MSG", resourceCulture);
            }
        }
        
        internal static string IDS_LOCATIONS_REMOVE_SCOPE_LOCATION_MSG {
            get {
                return ResourceManager.GetString("IDS_LOCATIONS_REMOVE_SCOPE_LOCATION_MSG", resourceCulture);
            }
        }
        
        internal static string IDS_LOCATIONS_SCOPE_LOCATION_ADDED_STATUS {
            get {
                return ResourceManager.GetString("IDS_LOCATIONS_SCOPE_LOCATION_ADDED_STATUS", resourceCulture);
            }
        }
        
        internal static string IDS_LOCATIONS_SCOPE_LOCATION_REMOVED_STATUS {
            get {
                return ResourceManager.GetString("IDS_LOCATIONS_SCOPE_LOCATION_REMOVED_STATUS", resourceCulture);
            }
        }
        
        internal static string IDS_LOCATIONS_SELECT_STATE {
            get {
                return ResourceManager.GetString("IDS_LOCATIONS_SELECT_STATE", resourceCulture);
            }
        }
        
        internal static string IDS_LOCATIONS_SET_LOCATION_MSG {
            get {
                return ResourceManager.GetString("IDS_LOCATIONS_SET_LOCATION_MSG", resourceCulture);
            }
        }
        
        internal static string IDS_LOCATIONS_SITE_NOT_EXIST_MSG {
            get {
                return ResourceManager.GetString("IDS_LOCATIONS_SITE_NOT_EXIST_MSG", resourceCulture);
            }
        }
        
        internal static string IDS_LOCATIONS_TYPE_NOT_FOUND_LOG {
            get {
                return ResourceManager.GetString("IDS_LOCATIONS_TYPE_NOT_FOUND_LOG", resourceCulture);
            }
        }
        
        internal static string IDS_LOCATIONS_UPDATE_LOCATION_MSG {
            get {
                return ResourceManager.GetString("IDS_LOCATIONS_UPDATE_LOCATION_MSG", resourceCulture);
            }
        }
        
        internal static string IDS_NO_SITES_SELECTED_MSG {
            get {
                return ResourceManager.GetString("IDS_NO_SITES_SELECTED_MSG", resourceCulture);
            }
        }
        
        internal static string IDS_OPEN_TEMPLATE_CAPTION {
            get {
                return ResourceManager.GetString("IDS_OPEN_TEMPLATE_CAPTION", resourceCulture);
            }
        }
        
        internal static string IDS_ORDERING_SYSTEM_CAPTION {
            get {
                return ResourceManager.GetString("IDS_ORDERING_SYSTEM_CAPTION", resourceCulture);
            }
        }
        
        internal static string IDS_QUANTITY_RANGE_MSG {
            get {
                return ResourceManager.GetString("IDS_QUANTITY_RANGE_MSG", resourceCulture);
            }
        }
        
        internal static string IDS_RACK_CONFIGURATION_CAPTION {
            get {
                return ResourceManager.GetString("IDS_RACK_CONFIGURATION_CAPTION", resourceCulture);
            }
        }
        
        internal static string IDS_REPLACE_MATRIX_CAPTION {
            get {
                return ResourceManager.GetString("IDS_REPLACE_MATRIX_CAPTION", resourceCulture);
            }
        }
        
        internal static string IDS_REPLACE_MATRIX_CONFIGURATION_CAPTION {
            get {
                return ResourceManager.GetString("IDS_REPLACE_MATRIX_CONFIGURATION_CAPTION", resourceCulture);
            }
        }
        
        internal static string IDS_REPLACE_MATRIX_NO_ALTERNATIVE_MSG {
            get {
                return ResourceManager.GetString("IDS_REPLACE_MATRIX_NO_ALTERNATIVE_MSG", resourceCulture);
            }
        }
        
        internal static string IDS_RIVERBED_MAX_QTY_MSG {
            get {
                return ResourceManager.GetString("IDS_RIVERBED_MAX_QTY_MSG", resourceCulture);
            }
        }
        
        internal static string IDS_RIVERBED_PRICE_BASED_CONFIG_LEVEL_MSG {
            get {
                return ResourceManager.GetString("IDS_RIVERBED_PRICE_BASED_CONFIG_LEVEL_MSG", resourceCulture);
            }
        }
        
        internal static string IDS_RIVERBED_PRICE_BASED_PROJECT_LEVEL_MSG {
            get {
                return ResourceManager.GetString("IDS_RIVERBED_PRICE_BASED_PROJECT_LEVEL_MSG", resourceCulture);
            }
        }
        
        internal static string IDS_RIVERBED_PRICE_RANGE_ADDITION_MSG {
            get {
                return ResourceManager.GetString("IDS_RIVERBED_PRICE_RANGE_ADDITION_MSG", resourceCulture);
            }
        }
        
        internal static string IDS_RIVERBED_PRICE_RANGE_ADDITION_MSG1 {
            get {
                return ResourceManager.GetString("IDS_RIVERBED_PRICE_RANGE_ADDITION_MSG1", resourceCulture);
            }
        }
        
        internal static string IDS_RIVERBED_PRICE_RANGE_MSG {
            get {
                return ResourceManager.GetString("IDS_RIVERBED_PRICE_RANGE_MSG", resourceCulture);
            }
        }
        
        internal static string IDS_SAVE_PROJECTS_DIALOG_TITLE {
            get {
                return ResourceManager.GetString("IDS_SAVE_PROJECTS_DIALOG_TITLE", resourceCulture);
            }
        }
        
        internal static string IDS_SUPPOR_FAILED_OPEN_MAIL {
            get {
                return ResourceManager.GetString("IDS_SUPPOR_FAILED_OPEN_MAIL", resourceCulture);
            }
        }
        
        internal static string IDS_SUPPORT_FAILED_CREATE_ZIP {
            get {
                return ResourceManager.GetString("IDS_SUPPORT_FAILED_CREATE_ZIP", resourceCulture);
            }
        }
        
        internal static string IDS_VALIDATE_CAPTION {
            get {
                return ResourceManager.GetString("IDS_VALIDATE_CAPTION", resourceCulture);
            }
        }
        
        internal static string IDS_VALIDATE_ERROR_MSG_ATTRIBUTE_VALIDATION_DATA {
            get {
                return ResourceManager.GetString("IDS_VALIDATE_ERROR_MSG_ATTRIBUTE_VALIDATION_DATA", resourceCulture);
            }
        }
        
        internal static string IDS_VALIDATE_ERROR_MSG_GET_CISCO_PRICE_ID {
            get {
                return ResourceManager.GetString("IDS_VALIDATE_ERROR_MSG_GET_CISCO_PRICE_ID", resourceCulture);
            }
        }
        
        internal static string IDS_VALIDATE_ERROR_MSG_GET_DEVICE_BOM_ATTRIBUTE {
            get {
                return ResourceManager.GetString("IDS_VALIDATE_ERROR_MSG_GET_DEVICE_BOM_ATTRIBUTE", resourceCulture);
            }
        }
        
        internal static string IDS_VALIDATE_ERROR_MSG_GETTING_DEVICE_COMPONENTS {
            get {
                return ResourceManager.GetString("IDS_VALIDATE_ERROR_MSG_GETTING_DEVICE_COMPONENTS", resourceCulture);
            }
        }
        
        internal static string IDS_VALIDATE_FAILED_CREATE_DEVICES_MSG {
            get {
                return ResourceManager.GetString("IDS_VALIDATE_FAILED_CREATE_DEVICES_MSG", resourceCulture);
            }
        }
        
        internal static string IDS_VALIDATE_NO_DEVICES_MSG {
            get {
                return ResourceManager.GetString("IDS_VALIDATE_NO_DEVICES_MSG", resourceCulture);
            }
        }
        
        internal static string IDS_VALIDATE_STATUS_NOT_VALID {
            get {
                return ResourceManager.GetString("IDS_VALIDATE_STATUS_NOT_VALID", resourceCulture);
            }
        }
        
        internal static string IDS_VALIDATE_STATUS_VALID {
            get {
                return ResourceManager.GetString("IDS_VALIDATE_STATUS_VALID", resourceCulture);
            }
        }
    }
}
