/*
 * Represents one cloud-managed device for display and export, built either from a REST
 * DeviceHeader or from a JSON table carried in an SNMP controller result. The static constructor
 * reads the import/export mode setting and a SKU-to-description spreadsheet before any instance
 * exists, and SetSKU uses that spreadsheet to fill Description. After construction, callers push
 * monitoring status and license headers in through the Update and Remove methods, and set the
 * match IP, method and applied-on list when a discovered node is matched to this device. Settable
 * properties raise a change notification only when their value changes, and FillDXAttrs flattens
 * the cloud fields into a string map.
 */
using log4net;
using Newtonsoft.Json;
using NDEngine.Cloud;
using NDEngine.Cloud.Meraki.Contracts;
using NDEngine.Utils;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.IO;
using static NDEngine.General.Device.MatchMACInfoNode;

namespace NDEngine.General
{
    public class CloudManagedDevice : CloudManagedNode<DeviceHeader>
    {
        /// <summary>
        /// Values come as integers from the ImpExpCloudDevices setting; IsImpExp interprets them,
        /// and any integer outside these three makes it return false.
        /// </summary>
        enum ImpExpType
        {
            NoImpExp,
            OnlineOnly,
            All
        };
        /// <summary>
        /// Field initializers run before the static constructor body, so All is the fallback when
        /// the setting cannot be read.
        /// </summary>
        static ImpExpType _impExpType = ImpExpType.All;
        static CloudManagedDevice()
        {
            try
            {
                // A failure here is only logged, leaving _impExpType at All, and the SKU table
                // below is still attempted.
                _impExpType = (ImpExpType)GlobalSettings.Instance.GetGlobalSetting<int>("ImpExpCloudDevices", (int)ImpExpType.All);
            }
            catch (Exception ex)
            {
                _log.Error(ex.ToString());
            }
            try
            {
                // Column 0 holds the SKU and column 1 its description; cells that are empty or not
                // strings are skipped and the first row for a SKU wins. If reading throws, the map
                // stays null or keeps the rows added so far, and SetSKU then leaves Description
                // untouched for unknown SKUs.
                using (DataTable dataTale = NDEngine.Utils.NDExcelReader.ParseToDataTable(Path.Combine(Utils.GeneralUtils.GetNDResourcesDirectoryPath(), "MerakiSKUs.xlsx"), null))
                {
                    skuToDescriptionName = new Dictionary<string, string>();
                    foreach (DataRow dr in dataTale.Rows)
                    {
                        string sku = dr[0] as string;
                        string description = dr[1] as string;
                        if (!string.IsNullOrEmpty(sku) && !string.IsNullOrEmpty(description) && !skuToDescriptionName.ContainsKey(sku))
                            skuToDescriptionName[sku] = description;
                    }
                }
            }
            catch (Exception ex)
            {
                _log.Error(ex.ToString());
            }
        }
        /// <summary>
        /// The base receives the same arguments; the update call then copies the REST fields into
        /// the notifying properties.
        /// </summary>
        public CloudManagedDevice(string organizationId, DeviceHeader deviceHeaderRestAPIModel)
            :
            base(organizationId, deviceHeaderRestAPIModel)
        {
            UpdateFromDeviceHeaderRestAPIModel(organizationId, deviceHeaderRestAPIModel);
        }

        /// <summary>
        /// Can be called again on an existing instance to refresh it; each setter raises a
        /// notification only for fields whose value changed. Fields with no counterpart in
        /// DeviceHeader, such as NetworkName and OrganizationName, are left as they are.
        /// </summary>
        public void UpdateFromDeviceHeaderRestAPIModel(string organizationId, DeviceHeader deviceHeaderRestAPIModel)
        {
            base.organizationId = organizationId;
            restAPImodel = deviceHeaderRestAPIModel;
            SetSKU(deviceHeaderRestAPIModel.model);
            SerialNumber = deviceHeaderRestAPIModel.serial;
            MACAddress = deviceHeaderRestAPIModel.mac;
            PhysicalLocation = deviceHeaderRestAPIModel.address;
            // A null or non-string lanIp becomes an empty string, the same value the SNMP
            // constructor uses.
            LanIP = deviceHeaderRestAPIModel.lanIp as string ?? string.Empty;
            Name = deviceHeaderRestAPIModel.name;
        }
        /// <summary>
        /// Decides from the static mode whether this device takes part in import/export: NoImpExp
        /// never, All always, OnlineOnly only when the monitoring status equals "online" ignoring
        /// case, so a device with no status yet is excluded.
        /// </summary>
        public bool IsImpExp()
        {
            switch (_impExpType)
            {
                case ImpExpType.NoImpExp:
                    {
                        return false;
                    }
                case ImpExpType.OnlineOnly:
                    {
                        var status = MontoringStatus;
                        return status != null && status.Equals("online", StringComparison.InvariantCultureIgnoreCase);
                    }
                case ImpExpType.All:
                    {
                        return true;
                    }
            }
            // Reached only when the setting held an integer outside the three enum values.
            return false;
        }
        /// <summary>
        /// Returns null, not an empty sequence, when the map is null, either key is absent, or
        /// building the devices throws (the error is logged); otherwise one device per table row,
        /// all sharing the organization name.
        /// </summary>
        public static IEnumerable<CloudManagedDevice> FromSNMPController(Dictionary<string, string> dic)
        {
            string organizationName = null;
            string someJsonString = null;
            if (dic == null || !dic.TryGetValue(
                    "1.3.6.1.4.1.29671.1.1.4.1",
                                out someJsonString) || !dic.TryGetValue(
                        "1.3.6.1.4.1.29671.1.1.1",
                                    out organizationName))
                return null;
            try
            {
                // Json.NET builds a DataTable whose column names come from the JSON property
                // names; the devices copy cell values out, so the table can be disposed once the
                // list is built.
                using (DataTable dt = JsonConvert.DeserializeObject<DataTable>(someJsonString))
                {
                    List<CloudManagedDevice> ret = new List<CloudManagedDevice>();
                    foreach (DataRow dr in dt.Rows)
                        ret.Add(new CloudManagedDevice(organizationName, dr));
                    return ret;
                }
            }
            catch (Exception ex)
            {
                _log.Error(ex.ToString());
            }
            return null;
        }
        static Dictionary<string, string> skuToDescriptionName = null;
        /// <summary>
        /// Reads cells by the column names "9", "1", "11", "8" and "2"; a null or non-string cell
        /// leaves that property null, except Name, which falls back to an empty string. A missing
        /// column makes the indexer throw, which FromSNMPController catches, returning null for the
        /// whole batch. No REST model or organization id is assigned here.
        /// </summary>
        CloudManagedDevice(string organizationName, DataRow dataRow)
            : base(null, null)
        {
            OrganizationName = organizationName;
            SetSKU(dataRow["9"] as string);
            MACAddress = dataRow["1"] as string;
            NetworkName = dataRow["11"] as string;
            SerialNumber = dataRow["8"] as string;
            Name = dataRow["2"] as string ?? string.Empty;
            LanIP = string.Empty;
        }

        /// <summary>
        /// Description is replaced only when the normalized SKU is in the table; otherwise the
        /// previous Description is kept, including after a refresh that switches to an unknown SKU.
        /// </summary>
        void SetSKU(string val)
        {
            SKU = FixMerakiSKU(val);
            string description = null;
            if (SKU != null && skuToDescriptionName != null && skuToDescriptionName.TryGetValue(SKU, out description))
                Description = description;
        }
        /// <summary>
        /// Appends "-HW" when missing, e.g. "AB12" becomes "AB12-HW" while "AB12-HW" and null come
        /// back unchanged; because the result always ends with the suffix, calling it again adds
        /// nothing.
        /// </summary>
        public static string FixMerakiSKU(string sku)
        {
            if (sku != null && !sku.EndsWith("-HW"))
                return sku + "-HW";
            return sku;
        }
        string sku;
        /// <summary>
        /// Like the other string properties here, the setter compares by string value and notifies
        /// only on a change, so assigning the same value twice notifies once.
        /// </summary>
        public string SKU
        {
            get
            {
                return sku;
            }
            set
            {
                if (value != sku)
                {
                    sku = value;
                    RaisePropertiesChanged(nameof(SKU));
                }
            }
        }
        string serialNumber;
        public string SerialNumber
        {
            get
            {
                return serialNumber;
            }
            set
            {
                if (value != serialNumber)
                {
                    serialNumber = value;
                    RaisePropertiesChanged(nameof(SerialNumber));
                }
            }
        }
        string description;
        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                if (value != description)
                {
                    description = value;
                    RaisePropertiesChanged(nameof(Description));
                }
            }
        }
        string macAddress;
        public string MACAddress
        {
            get
            {
                return macAddress;
            }
            set
            {
                if (value != macAddress)
                {
                    macAddress = value;
                    RaisePropertiesChanged(nameof(MACAddress));
                }
            }
        }
        string networkName;
        public string NetworkName
        {
            get
            {
                return networkName;
            }
            set
            {
                if (value != networkName)
                {
                    networkName = value;
                    RaisePropertiesChanged(nameof(NetworkName));
                }
            }
        }
        string organizationName;
        public string OrganizationName
        {
            get
            {
                return organizationName;
            }
            set
            {
                if (value != organizationName)
                {
                    organizationName = value;
                    RaisePropertiesChanged(nameof(OrganizationName));
                }
            }
        }
        string physicalLocation;
        public string PhysicalLocation
        {
            get
            {
                return physicalLocation;
            }
            set
            {
                if (value != physicalLocation)
                {
                    physicalLocation = value;
                    RaisePropertiesChanged(nameof(PhysicalLocation));
                }
            }
        }
        string lanIP;
        public string LanIP
        {
            get
            {
                return lanIP;
            }
            set
            {
                if (value != lanIP)
                {
                    lanIP = value;
                    RaisePropertiesChanged(nameof(LanIP));
                }
            }
        }
        string name;
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                if (value != name)
                {
                    name = value;
                    RaisePropertiesChanged(nameof(Name));
                }
            }
        }
        /// <summary>
        /// Not backed by a field and never notified; null whenever no REST model is held.
        /// </summary>
        public string NetworkId
        {
            get
            {
                return restAPImodel?.networkId;
            }
        }
        string organizationLicenseExpirationDate;
        public string OrganizationLicenseExpirationDate
        {
            get
            {
                return organizationLicenseExpirationDate;
            }
            set
            {
                if (value != organizationLicenseExpirationDate)
                {
                    organizationLicenseExpirationDate = value;
                    RaisePropertiesChanged(nameof(OrganizationLicenseExpirationDate));
                }
            }
        }
        string organizationLicenseStatus;
        public string OrganizationLicenseStatus
        {
            get
            {
                return organizationLicenseStatus;
            }
            set
            {
                if (value != organizationLicenseStatus)
                {
                    organizationLicenseStatus = value;
                    RaisePropertiesChanged(nameof(OrganizationLicenseStatus));
                }
            }
        }
        /// <summary>
        /// Set through UpdateDeviceStatusHeader; IsImpExp reads it in OnlineOnly mode, and a null
        /// status header clears it to null.
        /// </summary>
        string _montoringStatus;
        public string MontoringStatus
        {
            get
            {
                return _montoringStatus;
            }
            set
            {
                if (_montoringStatus != value)
                {
                    _montoringStatus = value;
                    RaisePropertiesChanged(nameof(MontoringStatus));
                }
            }
        }
        string _montoringlastReportedAt;
        public string MontoringLastReportedAt
        {
            get
            {
                return _montoringlastReportedAt;
            }
            set
            {
                if (_montoringlastReportedAt != value)
                {
                    _montoringlastReportedAt = value;
                    RaisePropertiesChanged(nameof(MontoringLastReportedAt));
                }
            }
        }
        // monitoring status
        public void UpdateDeviceStatusHeader(DeviceStatusHeader statusHeader)
        {
            // update only "status" and "lastReportedAt"
            MontoringStatus = statusHeader?.status;
            MontoringLastReportedAt = statusHeader?.lastReportedAt;
        }
        /// <summary>
        /// Null until the first UpdateLicenseHeader; LicenseTypes and LicenseTypesArray are derived
        /// from it.
        /// </summary>
        List<LicenseHeader> licenseHeaders;
        /// <summary>
        /// Matches by serialized JSON, so every stored entry whose fields all equal the given
        /// header is removed, not just one; matches are collected first because removing while
        /// enumerating the list would throw. LicenseTypes is re-announced only if something was
        /// removed.
        /// </summary>
        public void RemoveLicenseHeader(LicenseHeader licenseHeader)
        {
            if (licenseHeaders == null)
                return;
            List<LicenseHeader> toRemove = null;
            var toFind = JsonConvert.SerializeObject(licenseHeader);
            foreach (var license in licenseHeaders)
                if (JsonConvert.SerializeObject(license) == toFind)
                {
                    if (toRemove == null)
                        toRemove = new List<LicenseHeader>();
                    toRemove.Add(license);
                }
            if (toRemove != null)
            {
                foreach (var license in toRemove)
                    licenseHeaders.Remove(license);
                NotifyLicesnseRelatedProperties();
            }
        }
        void NotifyLicesnseRelatedProperties()
        {
            RaisePropertiesChanged(nameof(LicenseTypes));
        }

        /// <summary>
        /// An entry with the same id and identical JSON makes this a no-op with no notification;
        /// otherwise entries with that id are removed and the new one appended. Example: stored {id
        /// 1, type A} and incoming {id 1, type B} leave only the type B entry and raise a
        /// LicenseTypes notification.
        /// </summary>
        public void UpdateLicenseHeader(LicenseHeader licenseHeader)
        {
            if (licenseHeaders == null)
                licenseHeaders = new List<LicenseHeader>();
            var toFind = JsonConvert.SerializeObject(licenseHeader);
            List<LicenseHeader> toRemove = null;
            foreach (var license in licenseHeaders)
                if (license.id == licenseHeader.id)
                {
                    if (JsonConvert.SerializeObject(license) == toFind)
                        return;
                    if (toRemove == null)
                        toRemove = new List<LicenseHeader>();
                    toRemove.Add(license);
                }
            if (toRemove != null)
                foreach (var license in toRemove)
                    licenseHeaders.Remove(license);
            // Stores a copy made by round-tripping the JSON, so later changes to the caller's
            // object do not alter the list.
            licenseHeaders.Add(JsonConvert.DeserializeObject<LicenseHeader>(toFind));
            NotifyLicesnseRelatedProperties();
        }
        IPAddress matchIPAddess;
        /// <summary>
        /// Compared by reference, so assigning a different IPAddress instance with the same address
        /// still notifies; a change also re-announces all six matching and tooltip strings that
        /// depend on it.
        /// </summary>
        public IPAddress MatchIPAddress
        {
            get
            {
                return matchIPAddess;
            }
            set
            {
                if ((object)value != (object)matchIPAddess)
                {
                    matchIPAddess = value;
                    RaisePropertiesChanged(nameof(MatchIPAddress));
                    NotifyMatchingProps();
                }
            }
        }

        void NotifyMatchingProps()
        {
            RaisePropertiesChanged(nameof(SNMatchingString));
            RaisePropertiesChanged(nameof(SNToolTip));
            RaisePropertiesChanged(nameof(SKUMatchingString));
            RaisePropertiesChanged(nameof(SKUToolTip));
            RaisePropertiesChanged(nameof(NameMatchingString));
            RaisePropertiesChanged(nameof(NameToolTip));
        }
        /// <summary>
        /// Empty unless a match IP is set and the applied-on list includes SN; otherwise a sentence
        /// naming the match IP and the current serial number. The SKU and Name strings follow the
        /// same pattern with their own AppliedOnType.
        /// </summary>
        public string SNMatchingString
        {
            get
            {
                if (MatchIPAddress == null || matchingAppliedOnList == null || !matchingAppliedOnList.Contains(AppliedOnType.SN))
                    return string.Empty;
                return "Serial number of discovered node at " + MatchIPAddress.ToString() + " was updated by this value '" + SerialNumber + "'";
            }
        }
        /// <summary>
        /// Shows the matching note when there is one, otherwise the plain serial number; the SKU
        /// and Name tooltips work the same way.
        /// </summary>
        public string SNToolTip
        {
            get
            {
                if (string.IsNullOrEmpty(SNMatchingString))
                    return SerialNumber;
                return SNMatchingString;
            }
        }
        public string SKUMatchingString
        {
            get
            {
                if (MatchIPAddress == null || matchingAppliedOnList == null || !matchingAppliedOnList.Contains(AppliedOnType.SKU))
                    return string.Empty;
                return "SKU of discovered node at " + MatchIPAddress.ToString() + " was updated by this value '" + SKU + "'";
            }
        }
        public string SKUToolTip
        {
            get
            {
                if (string.IsNullOrEmpty(SKUMatchingString))
                    return SKU;
                return SKUMatchingString;
            }
        }
        public string NameMatchingString
        {
            get
            {
                if (MatchIPAddress == null || matchingAppliedOnList == null || !matchingAppliedOnList.Contains(AppliedOnType.Name))
                    return string.Empty;
                return "Name of discovered node at " + MatchIPAddress.ToString() + " was updated by this value '" + Name + "'";
            }
        }
        public string NameToolTip
        {
            get
            {
                if (string.IsNullOrEmpty(NameMatchingString))
                    return Name;
                return NameMatchingString;
            }
        }
        /// <summary>
        /// Joins the license types with ", ", e.g. types A and B give "A, B"; an empty string when
        /// no licenses have been stored, whereas LicenseTypesArray returns null in that case.
        /// </summary>
        public string LicenseTypes
        {
            get
            {
                if (licenseHeaders == null)
                    return string.Empty;
                return string.Join(", ", from c in licenseHeaders select c.licenseType);
            }
        }
        public string[] LicenseTypesArray
        {
            get
            {
                return licenseHeaders?.Select(c => c.licenseType).ToArray();
            }
        }
        /// <summary>
        /// Computed on each read from MACAddress; no setter raises a notification for it, so bound
        /// views see a change only when they re-read it.
        /// </summary>
        public string VendorByMAC
        {
            get
            {
                return VendorFromMACHelper.GetVendor(MACAddress);
            }
        }
        /// <summary>
        /// A change also re-announces the matching strings, although their text reads only the IP
        /// and the applied-on list.
        /// </summary>
        public string MatchingMethod
        {
            get
            {
                return matchingMethod;
            }
            set
            {
                if (value != matchingMethod)
                {
                    matchingMethod = value;
                    RaisePropertyChanged(nameof(MatchingMethod));
                    NotifyMatchingProps();
                }
            }
        }
        string matchingMethod;
        List<AppliedOnType> matchingAppliedOnList;
        /// <summary>
        /// Compared by reference and raises only its own notification; the matching strings that
        /// read it are refreshed when MatchIPAddress or MatchingMethod changes, and editing the
        /// list in place raises nothing.
        /// </summary>
        public List<AppliedOnType> MatchingAppliedOnList
        {
            get
            {
                return matchingAppliedOnList;
            }
            set
            {
                if ((object)value != (object)matchingAppliedOnList)
                {
                    matchingAppliedOnList = value;
                    RaisePropertyChanged(nameof(MatchingAppliedOnList));
                }
            }
        }

        /// <summary>
        /// True only when both devices hold a REST model and this device has a non-empty
        /// organization id equal to the other's.
        /// </summary>
        public bool IsSameOrganization(CloudManagedDevice cloudManagedDevice)
        {
            return restAPImodel != null && !string.IsNullOrEmpty(organizationId) && cloudManagedDevice.restAPImodel != null && organizationId == cloudManagedDevice.organizationId;
        }
        /// <summary>
        /// False when this device has no network id; otherwise compares with the other's network
        /// id, tolerating a null device or model on the other side.
        /// </summary>
        public bool IsSameNetwork(CloudManagedDevice cloudManagedDevice)
        {
            if (!string.IsNullOrEmpty(restAPImodel?.networkId))
                return restAPImodel.networkId == cloudManagedDevice?.restAPImodel?.networkId;
            return false;
        }
        public Dictionary<string, string> GetDXAttributes()
        {
            Dictionary<string, string> ret = new Dictionary<string, string>();
            FillDXAttrs(ret);
            return ret;
        }
        /// <summary>
        /// Writes into the caller's map without overwriting: keys already present keep their values
        /// and empty or null fields are skipped, so a device with no licenses adds no license-types
        /// entry.
        /// </summary>
        public void FillDXAttrs(Dictionary<string, string> ret)
        {
            AddToDXMap(ret, "Meraki Organization Name", OrganizationName);
            AddToDXMap(ret, "Meraki Network Name", NetworkName);
            AddToDXMap(ret, "Meraki Physical Location", PhysicalLocation);
            AddToDXMap(ret, "Meraki Organization License Status", OrganizationLicenseStatus);
            AddToDXMap(ret, "Meraki Organization License Expiration Date", OrganizationLicenseExpirationDate);
            AddToDXMap(ret, "Meraki License Types", LicenseTypes);
            AddToDXMap(ret, "Meraki Monitoring Status", MontoringStatus);
            AddToDXMap(ret, "Meraki Monitoring Last Update Time", MontoringLastReportedAt);
        }
        static void AddToDXMap(Dictionary<string, string> ret, string key, string val)
        {
            if (!string.IsNullOrEmpty(val) && !string.IsNullOrEmpty(key) && !ret.ContainsKey(key))
                ret[key] = val;
        }
    }
}
