/*
 * Plain data contracts for responses from a cloud device-management API: devices and their status,
 * error lists, inventory, licenses and license overviews, networks and organizations. The classes
 * hold no logic, and their lowercase member names are kept as they stand, so renaming one changes
 * which field it lines up with when matched by name. Object-typed members can hold values of any
 * shape, including null, so a consumer must check the runtime type before using them.
 */
using System;
using System.Collections.Generic;

namespace NDEngine.Cloud.Meraki.Contracts
{
    public class DeviceHeader
    {
        public string name { get; set; }
        public string serial { get; set; }
        public string mac { get; set; }
        public string networkId { get; set; }
        public string model { get; set; }
        public string address { get; set; }
        /// <summary>
        /// Non-nullable floats, so a missing coordinate reads as 0, and float keeps only about
        /// seven significant digits.
        /// </summary>
        public float lat { get; set; }
        public float lng { get; set; }
        public string notes { get; set; }
        public List<string> tags { get; set; }
        /// <summary>
        /// Typed as Object here but as string in DeviceStatusHeader, so the same data must be read
        /// differently from the two classes.
        /// </summary>
        public Object lanIp { get; set; }
        /// <summary>
        /// Non-nullable, so an unset value reads as DateTime.MinValue instead of null.
        /// </summary>
        public DateTime configurationUpdatedAt { get; set; }
        public string firmware { get; set; }
        public string url { get; set; }
    }

    public class DeviceStatusHeader
    {
        public string name { get; set; }
        public string serial { get; set; }
        public string mac { get; set; }
        public string publicIp { get; set; }
        public string networkId { get; set; }
        public string status { get; set; }
        /// <summary>
        /// Kept as raw text and not parsed, so comparing two of these values compares strings.
        /// </summary>
        public string lastReportedAt { get; set; }
        public string lanIp { get; set; }
        public string gateway { get; set; }
        public string ipType { get; set; }
        public string primaryDns { get; set; }
        public string secondaryDns { get; set; }
    }

    public class ErrorsInfo
    {
        /// <summary>
        /// A public field rather than a property. It stays null when no errors were assigned.
        /// </summary>
        public String[] errors;
    }

    public class InventoryHeader
    {
        public string mac { get; set; }
        public string serial { get; set; }
        public Object networkId { get; set; }
        public string model { get; set; }
        public string claimedAt { get; set; }
        public Object publicIp { get; set; }
        public Object name { get; set; }
        public Object licenseExpirationDate { get; set; }
    }

    public class LicenseHeader
    {
        public string id { get; set; }
        public string licenseType { get; set; }
        public Object licenseKey { get; set; }
        public Object orderNumber { get; set; }
        public string deviceSerial { get; set; }
        public string networkId { get; set; }
        public string state { get; set; }
        /// <summary>
        /// Nullable counts and dates keep "not present" apart from 0 or a default date.
        /// </summary>
        public int? seatCount { get; set; }
        public int? durationInDays { get; set; }
        public int? totalDurationInDays { get; set; }
        public PermanentlyQueuedLicense[] permanentlyQueuedLicenses { get; set; }
        public DateTime? claimDate { get; set; }
        public DateTime? activationDate { get; set; }
        public DateTime? expirationDate { get; set; }
    }

    public class PermanentlyQueuedLicense
    {
        public string id { get; set; }
        public string licenseType { get; set; }
        public string licenseKey { get; set; }
        public string orderNumber { get; set; }
        public int? durationInDays { get; set; }
    }

    public class LicenseOverview
    {
        public string status { get; set; }
        /// <summary>
        /// A string here, while LicenseHeader uses DateTime? for its dates, so any comparison
        /// between the two needs explicit parsing.
        /// </summary>
        public string expirationDate { get; set; }
        /// <summary>
        /// Maps each key to its licensed device count. A key that is not present means no entry
        /// exists, not a count of 0.
        /// </summary>
        public Dictionary<string, int> licensedDeviceCounts { get; set; }
    }

    public class NetworkHeader
    {
        public string id { get; set; }
        public string organizationId { get; set; }
        public string name { get; set; }
        public string timeZone { get; set; }
        public List<string> tags { get; set; }
        public string type { get; set; }
        public string[] productTypes { get; set; }
        /// <summary>
        /// A non-nullable bool, so a missing value reads as false.
        /// </summary>
        public bool disableMyMerakiCom { get; set; }
        public string enrollmentString { get; set; }
    }

    public class OrganizationHeader
    {
        public string id { get; set; }
        public string name { get; set; }
        public string url { get; set; }
    }
}
