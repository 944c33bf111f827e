/*
 * Holds constants and small data holders for the Salesforce connector: SOAP endpoint addresses
 * read from application settings with built-in fallbacks, storage names, XML tag and attribute
 * names from the connector's configuration, enums for environments and object kinds, and
 * customizer settings with their item classes.
 */
namespace SalesforceConnector
{
    /// <summary>
    /// Constants
    /// </summary>
    public class SalesforceConsts
    {
        #region SOAP Api Uris

        public class SfEnvironmentUrl
        {
            /// <summary>
            /// These static fields are read from AppSettings once, when the class is first used. A
            /// later change to the configuration file is not seen until the process restarts.
            /// Production and Sandbox fall back to built-in addresses when their key is missing.
            /// </summary>
            public static string Production = System.Configuration.ConfigurationManager.AppSettings["SalesforceProductionUrl"] ?? "https://www.salesforce.com/services/Soap/u/18.0";
            public static string Sandbox = System.Configuration.ConfigurationManager.AppSettings["SalesforceSandboxUrl"] ?? "https://test.salesforce.com/services/Soap/u/18.0";
            // The web address of the instance's record pages; unset, https://<instance prefix>.salesforce.com/
            public static string Instance = System.Configuration.ConfigurationManager.AppSettings["SalesforceInstanceUrl"];
        }

        #endregion

        /// <summary>
        /// Storage kind
        /// </summary>
        public class Storages
        {
            /// <summary>
            /// Display names for the places an attachment can be stored. AttachmentItem.Storage
            /// holds one of these as a plain string.
            /// </summary>
            public static string Salesforce = "Salesforce.com";
            public static string AmazonS3 = "AmazonS3";
            public static string FTP = "FTP";
            public static string Chatter = "Salesforce.com Chatter";
        }

        /// <summary>
        /// xml tags and attributes
        /// </summary>
        public static class Xml
        {
            /// <summary>
            /// The names from Tags through UrlLandingPage are const. The rest are mutable static
            /// strings, so any code can reassign them at run time.
            /// </summary>
            public static class Tags
            {
                public const string URLField = "URLField";
                public const string NameField = "NameField";
                public const string BaseObjects = "BaseObjects";
                public const string BaseObject = "BaseObject";
                public const string CustomObject = "CustomObject";
                public const string LineItem = "LineItem";
                public const string MaxUpdatesPerBulk = "MaxUpdatesPerBulk";
                public const string MaxSelectsPerBulk = "MaxSelectsPerBulk";
                public const string CatalogNumberTagName = "CatalogNumberTagName";
                public const string UrlLandingPage = "UrlLandingPage";
                public static string SalesForce = "Salesforce";
                public static string Attach = "Attach";
                public static string Storage = "Storage";
                public static string FieldName = "FieldName";
                public static string Timeout = "Timeout";
            }

            public static class Attributes
            {
                public const string name = "name";
                public const string prefixUrl = "prefixUrl";
                public const string suffixUrl = "suffixUrl";
                public const string isDefault = "isDefault";                
            }
        }

        public enum CommonUsedSfObjects { Opportunity, Quote, Lead, Case, Account, Contact, Asset }

        public enum SfEnvironment
        {
            Production,
            Sandbox
        }

        /// <summary>
        /// UploadLineItems treats only CustomObject as a custom object. None and LineItem both take
        /// its line-item path.
        /// </summary>
        public enum CustomObjectType
        {
            None,
            CustomObject,
            LineItem
        }

        public static class Customizer
        {
            public static string DefaultDesignXpertGroupAttribute = "SFDC";
            public static string MandatoryTag = "Mandatory";
            /// <summary>
            /// Relative paths with backslash separators, so they resolve against whatever base
            /// directory the reading code uses.
            /// </summary>
            public static string ConfigurationFileName = "db\\files\\common\\Salesforce\\SalesforceCustomizer.config";
            public static string DefaultXmlPath = "db\\files\\common\\Salesforce\\samples\\Salesforce.default.xml";

            /// <summary>
            /// Pairs an attribute with a Salesforce field label and name. All three start as empty
            /// strings, not null.
            /// </summary>
            public class SynchItem
            {
                public string DesignXpertAttribute = "";
                public string SalesforceFieldLabel = "";
                public string SalesforceFieldName = "";
            }

            public enum SynchDirection
            {
                None,
                DesignXpertToSalesforce,
                SalesforceToDesignXpert
            }

            /// <summary>
            /// Describes one report to attach: its path, output name, description and storage.
            /// IsMandatory defaults to false.
            /// </summary>
            public class AttachmentItem
            {
                public string ReportPath = "";
                public string ReportOutputName = "";
                public string Description = "";
                public string Storage = "";
                public bool IsMandatory = false;
            }
        }
    }
}
