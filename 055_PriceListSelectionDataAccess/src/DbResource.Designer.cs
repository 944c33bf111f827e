namespace PriceListSelectionDataAccess {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class DbResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal DbResource() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PriceListSelectionDataAccess.DbResource", typeof(DbResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string CCO_REGISTRY_DEFAULT_VALUE {
            get {
                return ResourceManager.GetString("CCO_REGISTRY_DEFAULT_VALUE", resourceCulture);
            }
        }
        
        internal static string CCO_REGISTRY_KEY_PATH {
            get {
                return ResourceManager.GetString("CCO_REGISTRY_KEY_PATH", resourceCulture);
            }
        }
        
        internal static string CCO_REGISTRY_PASSWORD_VALUE {
            get {
                return ResourceManager.GetString("CCO_REGISTRY_PASSWORD_VALUE", resourceCulture);
            }
        }
        
        internal static string CCO_REGISTRY_USERNAME_VALUE {
            get {
                return ResourceManager.GetString("CCO_REGISTRY_USERNAME_VALUE", resourceCulture);
            }
        }
        
        internal static string CISCO_HEADER_XML_ATTRIBUTE_ID {
            get {
                return ResourceManager.GetString("CISCO_HEADER_XML_ATTRIBUTE_ID", resourceCulture);
            }
        }
        
        internal static string CISCO_HEADER_XML_FILE_PATH {
            get {
                return ResourceManager.GetString("CISCO_HEADER_XML_FILE_PATH", resourceCulture);
            }
        }
        
        internal static string CISCO_HEADER_XML_NODE_NAME {
            get {
                return ResourceManager.GetString("CISCO_HEADER_XML_NODE_NAME", resourceCulture);
            }
        }
        
        internal static string DEFAULT_CURRENCY_ID {
            get {
                return ResourceManager.GetString("DEFAULT_CURRENCY_ID", resourceCulture);
            }
        }
        
        internal static string DEFAULT_VALUE_PL_VENDOR_ID {
            get {
                return ResourceManager.GetString("DEFAULT_VALUE_PL_VENDOR_ID", resourceCulture);
            }
        }
        
        internal static string DEFAULT_VENDOR_NAME {
            get {
                return ResourceManager.GetString("DEFAULT_VENDOR_NAME", resourceCulture);
            }
        }
        
        internal static string EMPTY_PRICELIST_ID {
            get {
                return ResourceManager.GetString("EMPTY_PRICELIST_ID", resourceCulture);
            }
        }
        
        internal static string EMPTY_PRICELIST_VALUE {
            get {
                return ResourceManager.GetString("EMPTY_PRICELIST_VALUE", resourceCulture);
            }
        }
        
        internal static string HEADER_XML_NODE_NAME {
            get {
                return ResourceManager.GetString("HEADER_XML_NODE_NAME", resourceCulture);
            }
        }
        
        internal static string INFOLOG_ONLINE_PRICING_NODE {
            get {
                return ResourceManager.GetString("INFOLOG_ONLINE_PRICING_NODE", resourceCulture);
            }
        }
        
        internal static string INFOLOG_ONLINE_VENDOR_NODE {
            get {
                return ResourceManager.GetString("INFOLOG_ONLINE_VENDOR_NODE", resourceCulture);
            }
        }
        
        internal static string MDB_CONNECTION_STRING {
            get {
                return ResourceManager.GetString("MDB_CONNECTION_STRING", resourceCulture);
            }
        }
        
        internal static string MDB_CONNECTION_STRING_2003 {
            get {
                return ResourceManager.GetString("MDB_CONNECTION_STRING_2003", resourceCulture);
            }
        }
        
        internal static string MDB_ODBC_CONNECTION_STRING {
            get {
                return ResourceManager.GetString("MDB_ODBC_CONNECTION_STRING", resourceCulture);
            }
        }
        
        internal static string XML_ATTRIBUTE_ID {
            get {
                return ResourceManager.GetString("XML_ATTRIBUTE_ID", resourceCulture);
            }
        }
        
        internal static string XML_ATTRIBUTE_PATH {
            get {
                return ResourceManager.GetString("XML_ATTRIBUTE_PATH", resourceCulture);
            }
        }
    }
}
