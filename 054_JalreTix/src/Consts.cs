/*
 * Shared constants and enums: the fixed category, event, value and custom-data name strings passed
 * into the tracking calls, plus the destination, participation-state, log-level and application
 * enums. All the strings are const, so the C# compiler copies their values into every calling
 * assembly, and changing one needs callers recompiled to take effect. The strings themselves are
 * what gets recorded, so renaming an identifier is harmless, while editing the text changes the
 * recorded data.
 */
using System;
using System.Linq;


namespace JalreTix
{
    /// <summary>
    /// Static, so it cannot be instantiated; the classes nested under it are not static but hold
    /// only constants.
    /// </summary>
    public static class Consts
    {
        /// <summary>
        /// The nested classes only group constants and are reached by type name, as in
        /// Consts.Analytics.Category.Application.
        /// </summary>
        public class Analytics
        {
            /// <summary>
            /// Values for the EventCategory parameter of the Track methods. UsageTracker's doc
            /// comments also allow custom categories, and it passes any string through without
            /// checking it.
            /// </summary>
            public class Category
            {
                public const string Application = "Application";
                public const string Advisor = "Advisor";
                public const string Attributes = "Attributes";
                public const string CDS = "CDS";
                public const string Collaboration = "Collaboration";
                public const string Configure = "Configure";
                public const string Device = "Device";
                public const string Discovery = "Discovery";
                public const string Edit = "Edit";
                public const string Export = "Export";
                public const string Graphics = "Graphics";
                public const string Help = "Help";
                public const string Insert = "Insert";
                public const string Ordering = "Ordering";
                public const string Pricing = "Pricing";
                public const string Project = "Project";
                public const string Reports = "Reports";
                public const string View = "View";
            }
            /// <summary>
            /// Values for the EventName parameter; each string is the human-readable text that ends
            /// up in the debug log line or the saved record.
            /// </summary>
            public class Event
            {
                public const string NewProject = "New project";
                public const string AddDeviceAttribute = "Add device attribute";
                public const string AddDrawingAttribute = "Add drawing attribute";
                public const string Add_layout_constraint = "Add layout constraint";
                public const string AddProjectAttribute = "Add project attribute";
                public const string ApplyServicesHW = "Apply services (HW)";
                public const string ApplyServicesSW = "Apply services (SW)";
                public const string ChangeSalesforceSettings = "Change salesforce.com settings";
                public const string ChangeSharePointSettings = "Change SharePoint settings";
                public const string CheckInProjectToSharePoint = "Check in project to SharePoint";
                public const string CheckOutOlderVersioFromSharePoint = "Check out older version from SharePoint";
                public const string CheckoutProjectFromSharePoint = "Check out project from SharePoint";
                public const string CloneDevice = "Clone device";
                public const string CreateReport = "Create a report";
                public const string CreateUserDefinedDevice = "Create user defined device";
                public const string CustomizeReport = "Customize a report";
                public const string DeviceConfigured = "Device configured";
                public const string DiscardCheckOutOnSharePoint = "Discard check out on SharePoint";
                public const string DiscoveryCompleted = "Discovery completed";
                public const string DownloadCDStrasnaction = "Download CDS trasnaction";
                public const string ExportConfigSet = "Export ConfigSet";
                public const string ExportDevicesToGraphicalFormat = "Export devices to graphical format";
                public const string ExportProjectToHTML = "Export project to HTML";
                public const string ExportProjectToVisio = "Export project to Visio";
                public const string ExportProjectToXML = "Export project to XML";
                public const string FilterLayout = "Filter layout";
                public const string FinishAdvisor = "Finish an advisor";
                public const string ImportCiscoConfiguration = "Import Cisco configuration";
                public const string ImportDiscoveredNetwork = "Import discovered network";
                public const string ImportEquipmentList = "Import equipment list";
                public const string ImportPricelist = "Import price list";
                public const string ImportUserDefinedDevices = "Import user defined devices";
                public const string ImportVisioFile = "Import Visio file";
                public const string ImportVisioStencil = "Import Visio stencil";
                public const string InsetOLEObject = "Inset OLE object";
                public const string LinkDevices = "Link devices";
                public const string LinkToSalesforceObject = "Link to salesforce.com object";
                public const string LockProjectPrices = "Lock project prices";
                public const string OpenHelp = "Open help";
                public const string OpenTechnicalGuide = "Open technical guide";
                public const string ProtectDevice = "Protect device";
                public const string ProtectProject = "Protect project";
                public const string PublishProject_on_SharePoint = "Publish project on SharePoint";
                public const string RecordSNMPwalk = "Record SNMP walk";
                public const string ReplaceDevice = "Replace device";
                public const string RunAdvisor = "Run advisor";
                public const string RunDiscovery = "Run discovery";
                public const string RunLayout = "Run layout";
                public const string SelectPricelist = "Select price list";
                public const string SetDeviceCustomView = "Set device custom view";
                public const string SetDeviceView = "Set device view - front, back, custom, schematic";
                public const string SetGraphicalView = "Set graphical view";
                public const string SetTabularView = "Set tabular view";
                public const string ShowGrid = "Show grid";
                public const string ShowRullers = "Show rullers";
                public const string ShowHidewindow = "Show window / Hide window";
                public const string SubmitCDSTrasnaction = "Submit CDS transaction";
                public const string SynchronizeTSalesforceObject = "Synchronize salesforce.com object";
                public const string UpdateExchangeRates = "Update exchange rates";
                public const string UpdatePricelist = "Update price list";
                public const string UploadAvayaEnterprise = "Upload Avaya Enterprise";
                public const string UploadCofigSet = "Upload CofigSet";
                public const string Validate = "Validate";
                public const string Zoom = "Zoom (in, out, rectangle, selection, specific size)";
                /// <summary>
                /// Unlike the others, this is a composite format string: callers must fill {0} with
                /// string.Format before tracking, or the braces are recorded literally.
                /// </summary>
                public const string Checkout = "Check out older version from {0}";

            }
            /// <summary>
            /// Outcome texts that describe how an action ended, for use as an event value.
            /// </summary>
            public class Value
            {
                public const string CompletdeSuccessfully = "Completed successfully";
                public const string CompletdeUnSuccessfully = "Completed unsuccessfully";
            }

            /// <summary>
            /// Names for the CustomDataName parameter of TrackCustomData, grouped into two nested
            /// classes by the settings area each name belongs to.
            /// </summary>
            public class CustomDataName
            {
                public class SharePoint
                {
                    public const string SharePointSettingsConfigset = "SharePoint settings - Configset";
                    public const string SharePointSettingsReports = "SharePoint settings - Reports";
                    public const string SharePointSettingsProjectMetadata = "SharePoint settings - Project metadata";
                    public const string SharePointSettingsProjectPathFields = "SharePoint settings - Project path fields";
                    public const string SharePointSettingsCheckInType = "SharePoint settings - CheckIn type";
                    public const string SharePointSettingsLandingPageURL = "SharePoint settings - landing page url";
                }
                public class Salesforce
                {
                    public const string SalesforceSettingsObjectSelected = "Salesforce.com Settings - Object selected";
                    public const string SalesforceSettingsRepositoryConfigured = "Salesforce.com Settings - Repository configured";
                    public const string SalesforceSettingsProjectFile = "Salesforce.com settings - Project file";
                    public const string SalesforceSettingsConfigset = "Salesforce.com settings - Configset";
                    public const string SalesforceSettingsReports = "Salesforce.com settings - Reports";
                    public const string SalesforceSettingsLineItems = "Salesforce.com settings - Line items";
                }
            }

            /// <summary>
            /// Where a record is meant to go. Members are implicitly numbered None=0 through
            /// Both=3, so None is what an unset field holds, as with
            /// TrackCustomDataInfo.Destination. UsageTracker passes Both on each save and logs it
            /// by name via ToString().
            /// </summary>
            public enum ApplicationDestination
            {
                None,
                Private,
                Public,
                Both
            }
            /// <summary>
            /// Tracking opt-in level, implicitly numbered None=0, Off=1, Anonymous=2, Expose=3.
            /// GetParticipationState uses the infolog value only when it is neither None nor Off.
            /// For example, Anonymous there wins with isForced true, while Off falls through to the
            /// stored IUtils value. Off is also the result when IUtils is missing.
            /// </summary>
            public enum ParticipationState
            {
                /// <summary>
                /// None means no value was given; IsUsageTrackerEnabled still treats it as enabled
                /// because it tests only for Off.
                /// </summary>
                None,
                Off,
                /// <summary>
                /// Anonymous and Expose are the only states in which UsageTracker records or logs
                /// tracked items.
                /// </summary>
                Anonymous,
                Expose
            }
        }

        /// <summary>
        /// Severity levels in ascending order, implicitly numbered Debug=0 to Fatal=4, parallel to
        /// the five Write method families of ILogger. ILoggerManager.CreateOneMessageLogger takes
        /// one of these.
        /// </summary>
        public enum LogMessageLevel
        {
            Debug,
            Info,
            Warning,
            Error,
            Fatal
        }
        /// <summary>
        /// Identifies a desktop application; the members are implicitly numbered 0 and 1, so
        /// inserting a member before the last shifts existing numeric values.
        /// </summary>
        public enum DesktopApplications
        {
            DesignXpert,
            Magni
        }
    }
}
