/*
 * Defines the output contract: a Rootobject holds an array of Ci records, and each Ci carries a
 * Device under attributes. A Device nests hardware children recursively, plus software with
 * release suggestions and security advisories, lifecycle and migration details, field notices,
 * show-command output, custom SNMP tables, cloud info and interfaces. The numbered classes repeat
 * a shape with small differences. Migrationdetail has a bool activeFlag where its numbered twins
 * use a string, and Psirt1 adds title and url to Psirt.
 */
using System;

namespace NDEngine.Output
{
    class OutputContract
    {
    }


    public class Rootobject
    {
        /// <summary>
        /// The top-level array of records. The device data of each record sits under its
        /// attributes.device.
        /// </summary>
        public Ci[] cis { get; set; }
    }

    /// <summary>
    /// One record, identified by source platform and instance, company, name and type.
    /// </summary>
    public class Ci
    {
        public string source_platform { get; set; }
        public string source_instance { get; set; }
        public string company { get; set; }
        public string name { get; set; }
        public string type { get; set; }
        public Attributes attributes { get; set; }
    }

    public class Attributes
    {
        public Device device { get; set; }
    }


    /// <summary>
    /// All data gathered for one device, from identity and SNMP system fields to nested hardware,
    /// software and support details.
    /// </summary>
    public class Device
    {
        public string name { get; set; }
        public string description { get; set; }
        public Contract contract { get; set; }
        public string type { get; set; }
        public string hostname { get; set; }
        public string snmpLocation { get; set; }
        /// <summary>
        /// Addresses are kept as arrays of text, not as parsed address types.
        /// </summary>
        public string[] ipAddresses { get; set; }
        public string[] macAddresses { get; set; }
        public string sysDesc { get; set; }
        public string productModel { get; set; }
        public string sysOID { get; set; }
        public string vendorName { get; set; }
        public string stackId { get; set; }
        public string stackRole { get; set; }
        /// <summary>
        /// Inside NDEngine.Output, Environment names the class below before System.Environment from
        /// the using directive. Code that imports both namespaces must qualify the name.
        /// </summary>
        public Environment environment { get; set; }
        /// <summary>
        /// Memory sizes are strings, and this contract fixes no unit or format for them.
        /// </summary>
        public string totalProcMemory { get; set; }
        public string flashMemorySize { get; set; }
        public string additionalMatch { get; set; }
        public string positionInParent { get; set; }
        public string serialNumber { get; set; }
        public Lifecycle lifeCycle { get; set; }
        public Migrationdetail migrationDetail { get; set; }
        /// <summary>
        /// Child has its own Child[] children, so hardware can nest to any depth. The device's
        /// software uses Software1, while a Child uses Software.
        /// </summary>
        public Child[] children { get; set; }
        public Software1[] software { get; set; }
        public Fieldnotice[] fieldNotices { get; set; }
        public Showcommand[] showCommands { get; set; }
        /// <summary>
        /// Each entry pairs an attribute name with a DataTable of SNMP values.
        /// </summary>
        public SNMPInfo[] customSNMPData { get; set; }
        public CloudInfo cloudInfo { get; set; }
        /// <summary>
        /// Typed as InterfaceInfoBase, the interface shape without index, VLAN or container
        /// references.
        /// </summary>
        public InterfaceInfoBase[] interfaces { get; set; }
    }

    public class Contract
    {
        /// <summary>
        /// Contract dates are strings, and nothing here parses them.
        /// </summary>
        public string contractStartDate { get; set; }
        public string contractNumber { get; set; }
        public string contractEndDate { get; set; }
    }

    public class Environment
    {
        /// <summary>
        /// CPU usage, temperature and uptime are all strings, with no unit fixed here.
        /// </summary>
        public string totalCPUUsage { get; set; }
        public string temperature { get; set; }
        public string uptime { get; set; }
    }

    /// <summary>
    /// Support milestones with a status and url, all strings. Lifecycle1, Lifecycle2 and Lifecycle3
    /// have the same ten fields.
    /// </summary>
    public class Lifecycle
    {
        public string status { get; set; }
        public string url { get; set; }
        public string endOfContractRenewal { get; set; }
        public string endOfSupport { get; set; }
        public string endOfSoftwareMaintenance { get; set; }
        public string lastDayOfService { get; set; }
        public string externalAnnouncementDate { get; set; }
        public string securityVulSupportDate { get; set; }
        public string routineFailureAnalysisDate { get; set; }
        public string svcAttachDate { get; set; }
    }

    public class Migrationdetail
    {
        /// <summary>
        /// A bool here but a string in Migrationdetail1, 2 and 3, so the same key holds different
        /// value kinds depending on where it appears.
        /// </summary>
        public bool activeFlag { get; set; }
        public string migrationInformation { get; set; }
        public string migrationOption { get; set; }
        public string migrationProductId { get; set; }
        public string migrationProductName { get; set; }
        public string migrationStrategy { get; set; }
        public string url { get; set; }
    }

    /// <summary>
    /// A component inside a device or inside another Child. Its slot is named position here, while
    /// a Device uses positionInParent.
    /// </summary>
    public class Child
    {
        public string name { get; set; }
        public string description { get; set; }
        public string type { get; set; }
        public string productModel { get; set; }
        public string additionalMatch { get; set; }
        public string serialNumber { get; set; }
        public string position { get; set; }
        /// <summary>
        /// Uses the numbered Lifecycle1 and Migrationdetail1, not the types used by Device.
        /// </summary>
        public Lifecycle1 lifeCycle { get; set; }
        public Migrationdetail1 migrationDetail { get; set; }
        public Software[] software { get; set; }
        public Child[] children { get; set; }
        public InterfaceInfoBase[] interfaces { get; set; }
    }

    public class Lifecycle1
    {
        public string status { get; set; }
        public string url { get; set; }
        public string endOfContractRenewal { get; set; }
        public string endOfSupport { get; set; }
        public string endOfSoftwareMaintenance { get; set; }
        public string lastDayOfService { get; set; }
        public string externalAnnouncementDate { get; set; }
        public string securityVulSupportDate { get; set; }
        public string routineFailureAnalysisDate { get; set; }
        public string svcAttachDate { get; set; }
    }

    public class Migrationdetail1
    {
        public string activeFlag { get; set; }
        public string migrationInformation { get; set; }
        public string migrationOption { get; set; }
        public string migrationProductId { get; set; }
        public string migrationProductName { get; set; }
        public string migrationStrategy { get; set; }
        public string url { get; set; }
    }

    /// <summary>
    /// The software entry of a Child. It has the same fields as Software1 but uses the un-numbered
    /// Suggestion and Psirt plus Lifecycle2 and Migrationdetail2.
    /// </summary>
    public class Software
    {
        public string osName { get; set; }
        public string osVersion { get; set; }
        public string imageName { get; set; }
        public string additionalMatch { get; set; }
        public Lifecycle2 lifeCycle { get; set; }
        public Suggestion[] suggestion { get; set; }
        public Psirt[] securityAdvisory { get; set; }
        public Migrationdetail2 migrationDetail { get; set; }
    }

    public class Lifecycle2
    {
        public string status { get; set; }
        public string url { get; set; }
        public string endOfContractRenewal { get; set; }
        public string endOfSupport { get; set; }
        public string endOfSoftwareMaintenance { get; set; }
        public string lastDayOfService { get; set; }
        public string externalAnnouncementDate { get; set; }
        public string securityVulSupportDate { get; set; }
        public string routineFailureAnalysisDate { get; set; }
        public string svcAttachDate { get; set; }
    }

    public class Migrationdetail2
    {
        public string activeFlag { get; set; }
        public string migrationInformation { get; set; }
        public string migrationOption { get; set; }
        public string migrationProductId { get; set; }
        public string migrationProductName { get; set; }
        public string migrationStrategy { get; set; }
        public string url { get; set; }
    }

    /// <summary>
    /// A recommended release with its images. isSuggested is a string, not a bool.
    /// </summary>
    public class Suggestion
    {
        public string isSuggested { get; set; }
        public string releaseFormat { get; set; }
        public string releaseDate { get; set; }
        public string majorRelease { get; set; }
        public string releaseTrain { get; set; }
        public string releaseLifeCycle { get; set; }
        public string relDispName { get; set; }
        public string trainDispName { get; set; }
        public Image[] images { get; set; }
    }

    /// <summary>
    /// Size and memory requirements of one image are strings, with no unit fixed here.
    /// </summary>
    public class Image
    {
        public string imageName { get; set; }
        public string imageSize { get; set; }
        public string featureSet { get; set; }
        public string description { get; set; }
        public string requiredDRAM { get; set; }
        public string requiredFlash { get; set; }
    }

    /// <summary>
    /// A security advisory match with its confidence and reason. It has no title or url, unlike
    /// Psirt1.
    /// </summary>
    public class Psirt
    {
        public string psirtId { get; set; }
        public string matchConfidence { get; set; }
        public string matchReason { get; set; }
        public string softwareType { get; set; }
        public string softwareVersion { get; set; }
    }

    /// <summary>
    /// Child1 holds an array of Child2, which has no members of its own.
    /// </summary>
    public class Child1
    {
        public Child2[] children { get; set; }
    }

    public class Child2
    {
    }

    /// <summary>
    /// The software entry of a Device, built from the numbered Lifecycle3, Suggestion1, Psirt1 and
    /// Migrationdetail3.
    /// </summary>
    public class Software1
    {
        public string osName { get; set; }
        public string osVersion { get; set; }
        public string imageName { get; set; }
        public string additionalMatch { get; set; }
        public Lifecycle3 lifeCycle { get; set; }
        public Suggestion1[] suggestion { get; set; }
        public Psirt1[] securityAdvisory { get; set; }
        public Migrationdetail3 migrationDetail { get; set; }
    }

    public class Lifecycle3
    {
        public string status { get; set; }
        public string url { get; set; }
        public string endOfContractRenewal { get; set; }
        public string endOfSupport { get; set; }
        public string endOfSoftwareMaintenance { get; set; }
        public string lastDayOfService { get; set; }
        public string externalAnnouncementDate { get; set; }
        public string securityVulSupportDate { get; set; }
        public string routineFailureAnalysisDate { get; set; }
        public string svcAttachDate { get; set; }
    }

    public class Migrationdetail3
    {
        public string activeFlag { get; set; }
        public string migrationInformation { get; set; }
        public string migrationOption { get; set; }
        public string migrationProductId { get; set; }
        public string migrationProductName { get; set; }
        public string migrationStrategy { get; set; }
        public string url { get; set; }
    }

    public class Suggestion1
    {
        public string isSuggested { get; set; }
        public string releaseFormat { get; set; }
        public string releaseDate { get; set; }
        public string majorRelease { get; set; }
        public string releaseTrain { get; set; }
        public string releaseLifeCycle { get; set; }
        public string relDispName { get; set; }
        public string trainDispName { get; set; }
        public Image1[] images { get; set; }
    }

    public class Image1
    {
        public string imageName { get; set; }
        public string imageSize { get; set; }
        public string featureSet { get; set; }
        public string description { get; set; }
        public string requiredDRAM { get; set; }
        public string requiredFlash { get; set; }
    }

    /// <summary>
    /// Like Psirt but also carries a title and url.
    /// </summary>
    public class Psirt1
    {
        public string psirtId { get; set; }
        public string title { get; set; }
        public string url { get; set; }
        public string matchConfidence { get; set; }
        public string matchReason { get; set; }
        public string softwareType { get; set; }
        public string softwareVersion { get; set; }
    }

    public class Fieldnotice
    {
        public string vulnerabilityStatus { get; set; }
        public string vulnerabilityReason { get; set; }
        /// <summary>
        /// An int, unlike the other identifiers in this contract, which are strings.
        /// </summary>
        public int bulletinId { get; set; }
        public string url { get; set; }
        public string bulletinFirstPublished { get; set; }
        public string bulletinLastUpdated { get; set; }
    }

    /// <summary>
    /// Pairs a command name with its text output.
    /// </summary>
    public class Showcommand
    {
        public string name { get; set; }
        public string content { get; set; }
    }

    public class CloudInfo
    {
        /// <summary>
        /// Meraki is the only cloud source this type holds.
        /// </summary>
        public MerakiCloudInfo merakiCloudInfo { get; set; }
    }

    public class MerakiCloudInfo
    {
        public string organizationName { get; set; }
        public string networkName { get; set; }
        public string montoringStatus { get; set; }
        public string montoringlastReportedAt { get; set; }
        public MerakiLicensingInfo licensingInfo { get; set; }
        /// <summary>
        /// Only code in this assembly can set this property.
        /// </summary>
        public string physicalLocation { get; internal set; }
    }

    public class MerakiLicensingInfo
    {
        public string organizationLicenseExpirationDate { get; set; }
        public string organizationLicenseStatus { get; set; }
        /// <summary>
        /// License types are a string array, while expiration date and status are single strings.
        /// </summary>
        public string[] licenseTypes { get; set; }
    }
}
