/*
 * Holds one discovered network node's attributes in a thread-safe dictionary keyed by
 * AttributeType and exposes them as change-notifying properties. Derived properties such as
 * CalculatedName, CalculatedSKU and CalculatedVendor fall back through several sources, and
 * tool-tip texts report values filled in from external cloud-controller data. Attributes go to and
 * come from the discovery database through Discovery.DbDal, with StoreFromData writing the whole
 * dictionary under the node Id and the current run id. PrepareForRun must run before credential
 * handling, because it builds the SNMP and CLI credential cursors that MoveToNextCredentials,
 * SaveRespondingCredentialsToDb and the SNMP result handlers use.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Xml.Serialization;
using Newtonsoft.Json;
using NDEngine.CLI;
using NDEngine.General.Managers;
using NDEngine.General.States;
using NDEngine.Utils;
using NDEngine.Models;
using NDClientWrapper;

namespace NDEngine.General
{
    [Serializable, System.Diagnostics.DebuggerDisplay("Id {" + nameof(Id) + "} IP {IP.ToString()} Name {" + nameof(Name) + "} SerialNumber {" + nameof(SerialNumber) + "}")]
    public partial class Device : SNMPSupportingDiscoveryNode
    {
        /// <summary>
        /// Keys of the Data dictionary; numbering starts at 1. RunId is a key here but has no entry
        /// in the name maps, so TryToParseAttrType never yields it and StoreFromData never persists
        /// it by name.
        /// </summary>
        public enum AttributeType
        {
            SerialNumber=1, Name, Location, SysOID, SKU, Description, Vendor, SysServices, RunId,MacAddres, PhoneDn,
            SoftwareVersion, IOSVersion, MemorySize, MemoryUsed, FlashMemorySize, FlashMemoryFree,
            CDPDeviceId, CDPPlatform, MatchMAC, CLIVersions
        }
        /// <summary>
        /// Backing fields for Id and HopCount so their setters can raise PropertyChanged only on a
        /// real change.
        /// </summary>
        private int _id;
        private int _hopCount;
        /// <summary>
        /// Volatile so a flag set on one discovery thread is seen by others without locking.
        /// </summary>
        public volatile bool IsRemoved;
        [System.ComponentModel.Browsable(false)]
        public int SeedSourceNum { get; set; } = -1;
        /// <summary>
        /// Maps the property name used as a database attribute name to its dictionary key;
        /// StoreAttributesAndNotify and TryToParseAttrType read from it, and the static constructor
        /// inverts it.
        /// </summary>
        private static readonly Dictionary<string, AttributeType> _sAttrNameToAttrType = new Dictionary<string, AttributeType>()
        {
            {nameof(SerialNumber), AttributeType.SerialNumber},
            {nameof(Device.Name), AttributeType.Name},
            {nameof(Device.Location), AttributeType.Location},
            {nameof(Device.SysOID), AttributeType.SysOID},
            {nameof(Device.SKU), AttributeType.SKU},
            {nameof(Device.Description), AttributeType.Description},
            {nameof(Device.Vendor), AttributeType.Vendor},
            {nameof(Device.SysServices), AttributeType.SysServices},
            {nameof(Device.MACAddress), AttributeType.MacAddres},
            {nameof(Device.PhoneDn), AttributeType.PhoneDn},
            {nameof(Device.SoftwareVersion), AttributeType.SoftwareVersion},
            {nameof(Device.IOSVersion), AttributeType.IOSVersion},
            {nameof(Device.MemorySize), AttributeType.MemorySize},
            {nameof(Device.MemoryUsed), AttributeType.MemoryUsed},
            {nameof(Device.FlashMemorySize), AttributeType.FlashMemorySize},
            {nameof(Device.FlashMemoryFree), AttributeType.FlashMemoryFree},
            {nameof(Device.CDPDeviceId),AttributeType.CDPDeviceId},
            {nameof(Device.CDPPlatform),AttributeType.CDPPlatform},
            {nameof(Device.MatchMAC),AttributeType.MatchMAC},
            {nameof(Device.CLIVersions),AttributeType.CLIVersions}
        };
        /// <summary>
        /// Static field initializers run before this body, so the name map is already filled when
        /// it is inverted; each enum value appears once in the name map, so ToDictionary cannot hit
        /// a duplicate key.
        /// </summary>
        static Device()
        {
            _s_AttrTypeToAtttrName = null;
            _s_AttrTypeToAtttrName = _sAttrNameToAttrType.ToDictionary(cur => cur.Value, cur => cur.Key);
        }
        /// <summary>
        /// Reverse of the name map, used by StoreFromData to turn dictionary keys back into
        /// attribute names; keys absent from the name map, such as RunId, are absent here too.
        /// </summary>
        private static Dictionary<AttributeType, string> _s_AttrTypeToAtttrName;
        /// <summary>
        /// One record of an external match, deserialized from the MatchMAC JSON: the MAC matched,
        /// whether the match was made by IP, which source supplied it and which attributes (serial,
        /// SKU, name) it filled in.
        /// </summary>
        public class MatchMACInfoNode
        {
            public enum AppliedOnType
            {
                SN, SKU, Name
            }
            public enum SourceType
            {
                MerakiControllerSNMP, MerakiRestAPI
            }
            public MatchMACInfoNode()
            {
            }
            public String MAC { get; set; }
            public Boolean IsMatchIP { get; set; }
            public SourceType Source { get; set; }
            public List<AppliedOnType> AppliedOnList { get; set; }
        }
        /// <summary>
        /// Parsed cache of the MatchMAC JSON, refreshed only by the MatchMAC setter; null when no
        /// match is recorded. The coverage and tool-tip properties read this list rather than
        /// reparsing.
        /// </summary>
        private volatile List<MatchMACInfoNode> matchMACInfoNodes;
        /// <summary>
        /// Parsed cache of the CLIVersions JSON, refreshed only by the CLIVersions setter and read
        /// by CLIVersionStr.
        /// </summary>
        private volatile List<NDClientWrapper.CLIServerVersionInfo> storedCLIVersionInfo;

        /// <summary>
        /// Leaves Data, IP and CachedCLIServiceInfos unset, so the attribute getters cannot be used
        /// on an instance made this way until those are filled.
        /// </summary>
        private Device()
        {
        }

        /// <summary>
        /// Data must be created before RunId is assigned, because the RunId setter writes into
        /// Data; the run id comes from the discovery manager's current run.
        /// </summary>
        public Device(IPAddress ipAddr)
        {
            IP = ipAddr;
            Data = new ConcurrentDictionary<AttributeType, string>();
            CachedCLIServiceInfos = new ConcurrentDictionary<String, CLIServerVersionInfo>();
            HopCount = 0;
            RunId = DiscoveryManager.Inst.CurrentRunId;            
        }
        [XmlIgnore]
        public ProtocolCredentialsData<SnmpCredentialModel> SnmpCredentialsData { get; set; }
        [XmlIgnore]
        public ProtocolCredentialsData<CliCredentialModel> CliCredentialsData { get; set; }

        /// <summary>
        /// Progress messages raised by this node are grouped under the IP area.
        /// </summary>
        public override DiscoveryManager.DiscoveryProgressAreaType ProgressAreaType { get { return DiscoveryManager.DiscoveryProgressAreaType.IPArea; } }

        [XmlIgnore]
        [System.ComponentModel.Browsable(false)]
        public ConcurrentDictionary<AttributeType, String> Data { get; set; }
        [System.ComponentModel.Browsable(false)]
        public DataTable IpAddressData { get; set; }
        [XmlIgnore]
        public IPAddress IP { get; private set; }
        [XmlIgnore]
        public String IPStr { get { return IP?.ToString(); } }
        /// <summary>
        /// Missing key reads as an empty string; assigning the same value does nothing, otherwise
        /// the name, the calculated name and the name tool tip are all announced since each depends
        /// on it.
        /// </summary>
        public String Name
        {
            get { return !Data.ContainsKey(AttributeType.Name) ? "" : Data[AttributeType.Name]; }

            set
            {
                if (Data.ContainsKey(AttributeType.Name) && Data[AttributeType.Name] == value)
                    return;
                Data[AttributeType.Name] = value;
                RaisePropertyChanged("Name");
                RaisePropertyChanged("CalculatedName");
                RaisePropertiesChanged(new string[] { "NameToolTip" });
            }
        }
        /// <summary>
        /// Falls back to CDPDeviceId when Name is empty; either can be empty, so the result may
        /// still be an empty string.
        /// </summary>
        public string CalculatedName
        {
            get
            {
                string ret = Name;
                if (!String.IsNullOrEmpty(ret))
                    return ret;
                ret = CDPDeviceId;

                return ret;
            }
        }
        public String Location
        {
            get { return !Data.ContainsKey(AttributeType.Location) ? "" : Data[AttributeType.Location]; }

            set
            {
                if (Data.ContainsKey(AttributeType.Location) && Data[AttributeType.Location] == value)
                    return;
                Data[AttributeType.Location] = value;
                RaisePropertyChanged("Location");
            }
        }
        public String SysOID
        {
            get { return !Data.ContainsKey(AttributeType.SysOID) ? "" : Data[AttributeType.SysOID]; }

            set
            {
                if (Data.ContainsKey(AttributeType.SysOID) && Data[AttributeType.SysOID] == value)
                    return;
                Data[AttributeType.SysOID] = value;
                RaisePropertyChanged("SysOID");
                RaisePropertiesChanged(new string[] { "CalculatedSKU" });
            }
        }
        public String Description
        {
            get { return !Data.ContainsKey(AttributeType.Description) ? "" : Data[AttributeType.Description]; }

            set
            {
                if (Data.ContainsKey(AttributeType.Description) && Data[AttributeType.Description] == value)
                    return;
                Data[AttributeType.Description] = value;
                RaisePropertyChanged("Description");
                RaisePropertiesChanged(new string[] { "CalculatedSKU" });
            }
        }
        public String SerialNumber
        {
            get { return !Data.ContainsKey(AttributeType.SerialNumber) ? "" : Data[AttributeType.SerialNumber]; }

            set
            {
                if (Data.ContainsKey(AttributeType.SerialNumber) && Data[AttributeType.SerialNumber] == value)
                    return;
                Data[AttributeType.SerialNumber] = value;
                RaisePropertyChanged("SerialNumber");
                RaisePropertiesChanged(new string[] { "SNToolTip" });
            }
        }

        [XmlIgnore]
        public ConcurrentDictionary<String, CLIServerVersionInfo> CachedCLIServiceInfos { get; private set; }
        [XmlIgnore]
        [System.ComponentModel.Browsable(false)]
        public int Id
        {
            get { return _id; }
            set
            {
                if (_id != value)
                {
                    _id = value;
                    RaisePropertyChanged("Id");
                }
            }
        }

        /// <summary>
        /// True only when SysOID equals one fixed OID string; the empty check is redundant with the
        /// equality but keeps the intent explicit.
        /// </summary>
        public Boolean IsVSS { get { return !String.IsNullOrEmpty(SysOID) && SysOID == "1.3.6.1.4.1.9.1.896"; } }
        /// <summary>
        /// Three-step fallback: the trimmed stored SKU, then a SKU extracted from SysOID and
        /// Description, then the one derived from the CDP platform. Setters of SKU, SysOID,
        /// Description and CDPPlatform announce this property because each feeds one step.
        /// </summary>
        public string CalculatedSKU
        {
            get
            {
                var ret = SKU?.Trim();
                if (String.IsNullOrEmpty(ret))
                {
                    var sku = HierachicalInfo.ExtractSKUFromDescription(SysOID, Description);
                    if (!String.IsNullOrEmpty(sku))
                        ret = sku;
                }
                if (String.IsNullOrEmpty(ret))
                {
                    ret = SKUByCDPPlatform;
                }
                return ret;
            }
        }
        public String SKU
        {
            get { return !Data.ContainsKey(AttributeType.SKU) ? "" : Data[AttributeType.SKU]; }

            set
            {
                if (Data.ContainsKey(AttributeType.SKU) && Data[AttributeType.SKU] == value)
                    return;
                Data[AttributeType.SKU] = value;
                RaisePropertyChanged("SKU");
                RaisePropertiesChanged(new string[] { "CalculatedSKU" });
            }
        }

        /// <summary>
        /// Besides its own change, announces CalculatedName and CalculatedVendor, which both use
        /// this value as a fallback.
        /// </summary>
        public String CDPDeviceId
        {
            get { return !Data.ContainsKey(AttributeType.CDPDeviceId) ? "" : Data[AttributeType.CDPDeviceId]; }

            set
            {
                if (Data.ContainsKey(AttributeType.CDPDeviceId) && Data[AttributeType.CDPDeviceId] == value)
                    return;
                Data[AttributeType.CDPDeviceId] = value;
                RaisePropertyChanged("CDPDeviceId");
                RaisePropertyChanged("CalculatedName");
                RaisePropertiesChanged(new string[] { "CalculatedVendor" });
            }
        }
        public String CDPPlatform
        {
            get { return !Data.ContainsKey(AttributeType.CDPPlatform) ? "" : Data[AttributeType.CDPPlatform]; }

            set
            {
                if (Data.ContainsKey(AttributeType.CDPPlatform) && Data[AttributeType.CDPPlatform] == value)
                    return;
                Data[AttributeType.CDPPlatform] = value;
                RaisePropertyChanged("CDPPlatform");
                RaisePropertiesChanged(new string[] { "CalculatedSKU" });
                RaisePropertiesChanged(new string[] { "CalculatedVendor" });
            }
        }

        /// <summary>
        /// Strips the five-letter vendor prefix (any letter case) from a trimmed platform string,
        /// e.g. "&lt;prefix&gt; X1" becomes "X1". Platforms that are exactly the prefix, or that
        /// start with the IP phone text (checked case-sensitively), are returned trimmed but
        /// otherwise unchanged.
        /// </summary>
        public string SKUByCDPPlatform
        {
            get
            {
                var ret = CDPPlatform?.Trim();
                if (!string.IsNullOrEmpty(ret) && 
                    ret.StartsWith("cisco", StringComparison.InvariantCultureIgnoreCase) &&
                    !ret.StartsWith("Cisco IP Phone") && ret.Length > "cisco".Length)
                {
                    ret = ret.Substring("cisco".Length)?.Trim();
                }
                return ret;
            }
        }

        /// <summary>
        /// Stores the raw JSON list of match records and reparses it into matchMACInfoNodes; an
        /// empty value clears the cache. If parsing throws, Data keeps the new text, the cache
        /// keeps its old list and the coverage and tool-tip notifications inside the try are
        /// skipped.
        /// </summary>
        public String MatchMAC
        {
            get { return !Data.ContainsKey(AttributeType.MatchMAC) ? "" : Data[AttributeType.MatchMAC]; }

            set
            {
                if (Data.ContainsKey(AttributeType.MatchMAC) && Data[AttributeType.MatchMAC] == value)
                    return;
                Data[AttributeType.MatchMAC] = value;
                RaisePropertyChanged("MatchMAC");
                try
                {
                    matchMACInfoNodes = !string.IsNullOrEmpty(value) ? JsonConvert.DeserializeObject<List<MatchMACInfoNode>>(value) : null;
                    RaisePropertiesChanged(new string[] { "SNCoveredByCloud" });
                    RaisePropertiesChanged(new string[] { "SNUpdateInfo" });
                    RaisePropertiesChanged(new string[] { "SNToolTip" });

                    RaisePropertiesChanged(new string[] { "SKUCoveredByCloud" });
                    RaisePropertiesChanged(new string[] { "SKUUpdateInfo" });
                    RaisePropertiesChanged(new string[] { "SKUToolTip" });

                    RaisePropertiesChanged(new string[] { "NameCoveredByCloud" });
                    RaisePropertiesChanged(new string[] { "NameUpdateInfo" });
                    RaisePropertiesChanged(new string[] { "NameToolTip" });
                }
                catch (Exception excep)
                {
                    _log.Error(excep);
                }
            }
        }
        /// <summary>
        /// Stores the raw JSON list of CLI server versions and reparses it into
        /// storedCLIVersionInfo; unlike MatchMAC, CLIVersionStr is announced even when parsing
        /// fails, since that notification sits after the catch.
        /// </summary>
        public String CLIVersions
        {
            get { return !Data.ContainsKey(AttributeType.CLIVersions) ? "" : Data[AttributeType.CLIVersions]; }

            set
            {
                if (Data.ContainsKey(AttributeType.CLIVersions) && Data[AttributeType.CLIVersions] == value)
                    return;
                Data[AttributeType.CLIVersions] = value;
                RaisePropertyChanged("CLIVersions");
                try
                {
                    storedCLIVersionInfo = !string.IsNullOrEmpty(value) ? JsonConvert.DeserializeObject<List<CLIServerVersionInfo>>(value) : null;
                }
                catch (Exception excep)
                {
                    _log.Error(excep);
                }
                RaisePropertiesChanged(new string[] { nameof(CLIVersionStr) });
            }
        }
        /// <summary>
        /// Joins entries that have a protocol type as "type: version", e.g. two entries give "A: 1,
        /// B: 2"; a null cache gives an empty string.
        /// </summary>
        public string CLIVersionStr
        {
            get
            {
                var versions = storedCLIVersionInfo?.Where(c => !String.IsNullOrEmpty(c.ProtocolType));
                return versions != null ? String.Join(", ", versions.Select(c => c.ProtocolType + ": " + c.Version)) : String.Empty;
            }
        }
        /// <summary>
        /// Read-modify-write of the CLIVersions JSON: any entries with the same protocol type are
        /// replaced by the new one, so each type appears at most once. Unparseable stored JSON is
        /// logged and treated as empty, which drops the earlier entries. Assigning CLIVersions
        /// refreshes the cache before StoreFromData persists everything.
        /// </summary>
        public void AddCLIServerVersionInfo(CLIServerVersionInfo cLIServerVersionInfo)
        {   
            string res = CLIVersions;
            List<CLIServerVersionInfo> list = null;
            try
            {
                list = !string.IsNullOrEmpty(res) ? JsonConvert.DeserializeObject<List<CLIServerVersionInfo>>(res) : null;
            }
            catch (Exception excep)
            {
                _log.Error(excep);
            }
            if (list == null)
                list = new List<CLIServerVersionInfo>();
            // ToList snapshots the matches so removing from the list does not disturb the
            // enumeration.
            foreach (var cur in list.Where(cur => cur.ProtocolType == cLIServerVersionInfo.ProtocolType).ToList())
            {
                list.Remove(cur);
            }
            list.Add(cLIServerVersionInfo);

            CLIVersions = JsonConvert.SerializeObject(list);
            StoreFromData();
        }
        /// <summary>
        /// Uses only the first match record's MAC; returns null when there are no records, the MAC
        /// is empty or no cloud device is indexed under the normalized MAC.
        /// </summary>
        public CloudManagedDevice GetMatchedCloudManagedDevice()
        {
            var mac = matchMACInfoNodes?.Select(c => c.MAC).FirstOrDefault();
            if (String.IsNullOrEmpty(mac))
                return null;
            return CloudManagedDeviceList.Inst?.GetByStrIndex(CloudManagedDeviceIndexedList.StringIndexType.MACAddress, mac.ToSyncMACAddress())?.FirstOrDefault();
        }

        /// <summary>
        /// True when any match record lists the serial number among the attributes it filled in;
        /// false when there are no records.
        /// </summary>
        public Boolean SNCoveredByCloud { get {  return matchMACInfoNodes?.Any(c=>c.AppliedOnList != null && c.AppliedOnList.Contains(MatchMACInfoNode.AppliedOnType.SN)) ?? false; } }
        /// <summary>
        /// Empty serial gives an empty string; with no record covering the serial the plain serial
        /// is returned, otherwise the serial with a note naming the source type.
        /// </summary>
        public string SNUpdateInfo
        {
            get
            {
                if (String.IsNullOrEmpty(SerialNumber))
                    return string.Empty;
                var macNode = matchMACInfoNodes?.FirstOrDefault(c => SupportApplieMethod(c, MatchMACInfoNode.AppliedOnType.SN));
                if (macNode == null)
                    return SerialNumber;
                switch (macNode.Source)
                {
                    case MatchMACInfoNode.SourceType.MerakiControllerSNMP:
                        return SerialNumber + " was updated by Meraki Controller SNMP.";
                    case MatchMACInfoNode.SourceType.MerakiRestAPI:
                        return SerialNumber + " was updated by Meraki REST API";
                }
                return SerialNumber;

            }
        }

        /// <summary>
        /// A record applies to an attribute only if its list exists and contains that attribute
        /// type.
        /// </summary>
        private static Boolean SupportApplieMethod(MatchMACInfoNode c, MatchMACInfoNode.AppliedOnType type)
        {
            return c.AppliedOnList != null && c.AppliedOnList.Contains(type);
        }
        /// <summary>
        /// SNUpdateInfo is empty only when SerialNumber is empty, so this falls back to the same
        /// empty serial in that case.
        /// </summary>
        public string SNToolTip { get { return String.IsNullOrEmpty(SNUpdateInfo) ? SerialNumber : SNUpdateInfo; } }

        public Boolean NameCoveredByCloud { get { return matchMACInfoNodes?.Any(c => SupportApplieMethod(c, MatchMACInfoNode.AppliedOnType.Name)) ?? false; } }
        /// <summary>
        /// Unlike the serial and SKU versions, returns an empty string when no record covers the
        /// name, which makes NameToolTip fall back to CalculatedName.
        /// </summary>
        public string NameUpdateInfo
        {
            get
            {
                if (String.IsNullOrEmpty(Name))
                    return string.Empty;
                var macNode = matchMACInfoNodes?.FirstOrDefault(c => SupportApplieMethod(c, MatchMACInfoNode.AppliedOnType.Name));
                if (macNode == null)
                    return string.Empty;
                switch (macNode.Source)
                {
                    case MatchMACInfoNode.SourceType.MerakiControllerSNMP:
                        return Name + " was updated by Meraki Controller SNMP";
                    case MatchMACInfoNode.SourceType.MerakiRestAPI:
                        return Name + " was updated by Meraki REST API";
                }
                return String.Empty;

            }
        }
        public string NameToolTip { get { return String.IsNullOrEmpty(NameUpdateInfo) ? CalculatedName : NameUpdateInfo; } }

        public Boolean SKUCoveredByCloud { get { return matchMACInfoNodes?.Any(c => SupportApplieMethod(c, MatchMACInfoNode.AppliedOnType.SKU)) ?? false; } }
        /// <summary>
        /// Same pattern as SNUpdateInfo for the stored SKU: empty SKU gives an empty string,
        /// uncovered SKU gives the SKU itself, covered SKU gets a source note.
        /// </summary>
        public string SKUUpdateInfo
        {
            get
            {
                if (String.IsNullOrEmpty(SKU))
                    return string.Empty;
                var macNode = matchMACInfoNodes?.FirstOrDefault(c => SupportApplieMethod(c, MatchMACInfoNode.AppliedOnType.SKU));
                if (macNode == null)
                    return SKU;
                switch (macNode.Source)
                {
                    case MatchMACInfoNode.SourceType.MerakiControllerSNMP:
                        return SKU + " was updated by Meraki Controller SNMP";
                    case MatchMACInfoNode.SourceType.MerakiRestAPI:
                        return SKU + " was updated by Meraki REST API";
                }
                return SKU;

            }
        }
        /// <summary>
        /// Falls back to CalculatedSKU only when the stored SKU is empty, since SKUUpdateInfo is
        /// otherwise non-empty.
        /// </summary>
        public string SKUToolTip { get { return String.IsNullOrEmpty(SKUUpdateInfo) ? CalculatedSKU : SKUUpdateInfo; } }


        public String Vendor
        {
            get { return !Data.ContainsKey(AttributeType.Vendor) ? "" : Data[AttributeType.Vendor]; }

            set
            {
                if (Data.ContainsKey(AttributeType.Vendor) && Data[AttributeType.Vendor] == value)
                    return;
                Data[AttributeType.Vendor] = value;
                RaisePropertyChanged("Vendor");
            }
        }
        /// <summary>
        /// Fallback chain: explicit Vendor, then a lookup by the node's MAC address, then one
        /// derived from CDP data; the result may be null when the MAC lookup returns null and the
        /// CDP step yields null.
        /// </summary>
        public String CalculatedVendor
        {
            get
            {
                var ret = Vendor;
                if (String.IsNullOrEmpty(ret))
                    ret = VendorByMAC;
                if (String.IsNullOrEmpty(ret))
                    ret = VendorByCDP;
                return ret;
            }
        }
        /// <summary>
        /// When the CDP device id is itself a MAC address, its vendor is looked up from it;
        /// otherwise a platform starting with the vendor prefix (any case) yields that fixed vendor
        /// name, else an empty string.
        /// </summary>
        public String VendorByCDP
        {
            get
            {
                string ret = string.Empty;
                if(CDPDeviceId.IsValidMAC())
                {
                    ret = VendorFromMACHelper.GetVendor(CDPDeviceId);
                }
                if (String.IsNullOrEmpty(ret))
                {
                    var platform = CDPPlatform;
                    if (!string.IsNullOrEmpty(platform) && platform.StartsWith("cisco", StringComparison.InvariantCultureIgnoreCase))
                        ret = "Cisco";
                }
                return ret;
            }
        }
        /// <summary>
        /// Returns null, not an empty string, when no MAC is stored or it is empty.
        /// </summary>
        public String VendorByMAC
        {
            get
            {
                string ret = null;
                string mac = null;
                if (Data.TryGetValue(AttributeType.MacAddres, out mac))
                {
                    if (!string.IsNullOrEmpty(mac))
                        ret = VendorFromMACHelper.GetVendor(mac);
                }
                return ret;
            }
        }
        public String SoftwareVersion
        {
            get { return !Data.ContainsKey(AttributeType.SoftwareVersion) ? "" : Data[AttributeType.SoftwareVersion]; }

            set
            {
                if (Data.ContainsKey(AttributeType.SoftwareVersion) && Data[AttributeType.SoftwareVersion] == value)
                    return;
                Data[AttributeType.SoftwareVersion] = value;
                RaisePropertyChanged("SoftwareVersion");

            }
        }
        /// <summary>
        /// The key is AttributeType.MacAddres; the setter also announces CalculatedVendor because
        /// VendorByMAC reads this value.
        /// </summary>
        public String MACAddress
        {
            get { return !Data.ContainsKey(AttributeType.MacAddres) ? "" : Data[AttributeType.MacAddres]; }

            set
            {
                if (Data.ContainsKey(AttributeType.MacAddres) && Data[AttributeType.MacAddres] == value)
                    return;
                Data[AttributeType.MacAddres] = value;
                RaisePropertyChanged("MACAddress");
                RaisePropertyChanged("CalculatedVendor");
            }
        }

        [System.ComponentModel.Browsable(false)]
        public int HopCount
        {
            get { return _hopCount; }
            set
            {
                if (_hopCount != value)
                {
                    _hopCount = value;
                    RaisePropertyChanged("HopCount");
                }
            }
        }
        public String SysServices
        {
            get { return !Data.ContainsKey(AttributeType.SysServices) ? "" : Data[AttributeType.SysServices]; }

            set
            {
                if (Data.ContainsKey(AttributeType.SysServices) && Data[AttributeType.SysServices] == value)
                    return;
                Data[AttributeType.SysServices] = value;
                RaisePropertyChanged("SysServices");
            }
        }

        /// <summary>
        /// Kept as text in Data like every attribute; a missing entry reads as -1. Text that is not
        /// an integer makes Convert.ToInt32 throw in both getter and setter.
        /// </summary>
        public int RunId
        {
            get { return !Data.ContainsKey(AttributeType.RunId) ? -1 : Convert.ToInt32(Data[AttributeType.RunId]); }

            set
            {
                if (Data.ContainsKey(AttributeType.RunId) && Convert.ToInt32(Data[AttributeType.RunId]) == value)
                    return;
                Data[AttributeType.RunId] = value.ToString();
                RaisePropertyChanged("RunId");
            }
        }

        /// <summary>
        /// Uses the runtime type so derived classes serialize their own members; properties marked
        /// XmlIgnore, including Data, IP and the credential cursors, are left out.
        /// </summary>
        public String ToXml()
        {
            XmlSerializer serializer = new XmlSerializer(GetType());
            StringBuilder builder = new StringBuilder();
            using (TextWriter writer = new StringWriter(builder))
            {
                serializer.Serialize(writer, this);
            }

            return builder.ToString();
        }

        /// <summary>
        /// Treats SysServices as an integer bitmask and tests the 4 bit, e.g. "78" gives 78 &amp; 4
        /// = 4, true, while "72" gives 0, false. Empty or non-numeric text parses as 0 and gives
        /// false.
        /// </summary>
        public Boolean IsRouter()
        {
            int val;
            int.TryParse(SysServices, out val);
            return (val & 4) != 0;
        }
        /// <summary>
        /// Nodes are marked as leaves by giving them a negative hop count.
        /// </summary>
        public Boolean IsDiscoveryLeaf { get { return HopCount < 0; } }
        /// <summary>
        /// Opens the file read-only and reads a binary-serialized Device; deserialization errors
        /// propagate to the caller.
        /// </summary>
        public static Device Load(string filename)
        {
            Device ret = null;
            using (FileStream str = new FileStream(filename, FileMode.Open, FileAccess.Read))
            {
                ret = Load(str);
            }
            return ret;
        }
        public static Device Load(Stream st)
        {
            BinaryFormatter serializer = new BinaryFormatter();
            return (Device)serializer.Deserialize(st);
        }
        /// <summary>
        /// Writes with OpenOrCreate and the binary formatter; returns true whenever no exception is
        /// thrown.
        /// </summary>
        public static Boolean Save(string filename, Device device)
        {
            using (FileStream str = new FileStream(filename, FileMode.OpenOrCreate, FileAccess.Write))
            {
                return Save(str, device);
            }
        }
        public static Boolean Save(Stream st, Device device)
        {
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Serialize(st, device);
            return true;
        }
        /// <summary>
        /// Raises the change event using the enum member's name as the property name.
        /// </summary>
        public void ForceRaisePropertyChanged(Device.AttributeType deviceAttribute)
        {
            RaisePropertyChanged(deviceAttribute.ToString());
        }
        /// <summary>
        /// Resets per-run state before a node is processed. States are loaded from the database
        /// only once and only for a stored node (Id not 0), SysServices is fetched only when not
        /// already known, and credentials are set up last so they see the current Id.
        /// </summary>
        public void PrepareForRun(int hopCount, int cureSeedIndex)
        {
            HopCount = hopCount;
            CurStateName = String.Empty;
            Errors = String.Empty;
            if (StateDictionary == null && Id != 0)
            {
                StateDictionary = Discovery.DbDal.LoadStatesStatuses(Id);
            }
            if (String.IsNullOrEmpty(SysServices))
                SysServices = Discovery.DbDal.GetAttrVal(Id, "SysServices", -1);
            SeedSourceNum = cureSeedIndex;
            InitProtocolsCredentials();
        }

        /// <summary>
        /// Builds the SNMP and CLI credential cursors over the configured credential lists,
        /// starting from the index of the credential that last answered for this node, or -1 when
        /// none is known.
        /// </summary>
        private void InitProtocolsCredentials()
        {
            int snmpCredentialsIndex = GetSnmpRespondingCredentialIndexFromDb(Id);
            SnmpCredentialsData = new ProtocolCredentialsData<SnmpCredentialModel>(
                DiscoveryManager.Inst.DiscoveryConfig.SnmpCredentials,
                snmpCredentialsIndex
            );

            int cliCredentialsIndex = GetCliRespondingCredentialIndexFromDb(Id);
            CliCredentialsData = new ProtocolCredentialsData<CliCredentialModel>(
                DiscoveryManager.Inst.DiscoveryConfig.CliCredentials,
                cliCredentialsIndex
            );
        }

        /// <summary>
        /// Applies serial, SKU and name from an external source. Nothing happens without a serial.
        /// Nodes whose MAC, lowercased, appears in the temporary MAC table are updated as MAC
        /// matches; only when no such node id exists is the node with the given IP tried as an IP
        /// match, and only if CanBeMatchForCloudbyIP allows it.
        /// </summary>
        public static void UpdateSNFromExtrnalSourceForMAC(string mac, string ipAddress, string sn, string sku, string name, 
            MatchMACInfoNode.SourceType sourceType)
        {
            if (!string.IsNullOrEmpty(sn))
            {
                var isDevicePresent = false;
                var ids = Discovery.DbDal.GetNodeIdsByMacAddresFromTemp(mac.TrimAndMakeLower(), -1);
                if (ids != null)
                {
                    foreach (var id in ids)
                    {
                        isDevicePresent = true;
                        var device = DeviceList.Inst?.FindById(id);
                        var isIPMatch = false;
                        // FindById may return null here; UpdateCloudData skips a null device.
                        UpdateCloudData(mac, sn, sku, name, sourceType, device, isIPMatch);
                    }
                }
                if (!isDevicePresent && !string.IsNullOrEmpty(ipAddress))
                {
                    var device = DeviceList.Inst?.FindByIp(ipAddress);
                    if (device != null && device.CanBeMatchForCloudbyIP())
                    {
                        var isIPMatch = true;
                        UpdateCloudData(mac, sn, sku, name, sourceType, device, isIPMatch);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when the MAC list was obtained and is empty; a null list gives false.
        /// </summary>
        private Boolean HasMACAdresses()
        {
            var ifMAC = NDSerializeHelper.GetMACAddresses(this, true);
            //No MAC addresses is a sign of SVI interface (vlan)
            return ifMAC != null && !ifMAC.Any();
        }

        /// <summary>
        /// An IP match is refused for nodes with an empty MAC list; otherwise it is allowed when no
        /// vendor is known or the lowercased vendor contains the external vendor's name.
        /// </summary>
        private Boolean CanBeMatchForCloudbyIP()
        {
            if(HasMACAdresses())
                return false;
            var vendor = CalculatedVendor;
            if (String.IsNullOrEmpty(vendor))
                return true;
            return vendor.ToLower().Contains("meraki");

        }
        /// <summary>
        /// Acts only on nodes that have no serial yet. The serial, SKU and name updates are
        /// independent, so the SKU and name steps still run when TrySetSerial fails. Each applied
        /// update records the match, persists the node, refreshes the linked cloud device, logs and
        /// raises a merge-area progress message.
        /// </summary>
        private static void UpdateCloudData(string mac, string sn, string sku, string name, 
            MatchMACInfoNode.SourceType sourceType, Device device, bool isIPMatch)
        {
            if (device != null && String.IsNullOrEmpty(device.SerialNumber))
            {
                var by_ip = isIPMatch ? " by IP" : "";
                if (DiscoveryManager.TrySetSerial(device, sn))
                {
                    var appliedOn = MatchMACInfoNode.AppliedOnType.SN;
                    device.SetMACMatchInfo(mac, sourceType, appliedOn, isIPMatch);
                    device.StoreFromData();
                    device.NotifyCloudDevice();
                    DiscoveryNode._log?.Info($"Set serial number {sn} for {device.IP} node from {sourceType.GetDisplayStr()}{by_ip}.");
                    DiscoveryManager.Inst?.ProgressMessageEvent?.Invoke(
                                $"Set serial number {sn} from {sourceType.GetDisplayStr()}{by_ip}.", device.IP.ToString(),
                                DiscoveryManager.DiscoveryProgressMessageType.Info, DiscoveryManager.DiscoveryProgressAreaType.MergeArea,
                                DiscoveryManager.DiscoveryProgressProtocolType.NotIntililized);
                }
                // The SKU is overwritten when the node has no SysOID or the given SKU differs from
                // the calculated one; this assigns the given value even when it is empty.
                if (String.IsNullOrEmpty(device.SysOID) || sku != device.CalculatedSKU)
                {
                    var appliedOn = MatchMACInfoNode.AppliedOnType.SKU;
                    device.SKU = sku;
                    device.SetMACMatchInfo(mac, sourceType, appliedOn, isIPMatch);
                    device.StoreFromData();
                    device.NotifyCloudDevice();
                    DiscoveryNode._log?.Info($"Set SKU {sku} for {device.IP} node from {sourceType.GetDisplayStr()}{by_ip}.");
                    DiscoveryManager.Inst?.ProgressMessageEvent?.Invoke(
                                $"Set SKU {sku} from {sourceType.GetDisplayStr()}{by_ip}.", device.IP.ToString(),
                                DiscoveryManager.DiscoveryProgressMessageType.Info, DiscoveryManager.DiscoveryProgressAreaType.MergeArea,
                                DiscoveryManager.DiscoveryProgressProtocolType.NotIntililized);
                }
                var calculatedName = device.CalculatedName;
                // A name is applied only when the current calculated name is empty or is just a
                // MAC address, and only if it actually changes.
                if (!string.IsNullOrEmpty(name) && (string.IsNullOrEmpty(calculatedName) || calculatedName.IsValidMAC()))
                {
                    if (name != calculatedName)
                    {
                        var appliedOn = MatchMACInfoNode.AppliedOnType.Name;
                        device.Name = name;
                        device.SetMACMatchInfo(mac, sourceType, appliedOn, isIPMatch);
                        device.StoreFromData();
                        device.NotifyCloudDevice();
                        DiscoveryNode._log?.Info($"Set name {name} for {device.IP} node from {sourceType.GetDisplayStr()}{by_ip}.");
                        DiscoveryManager.Inst?.ProgressMessageEvent?.Invoke(
                                    $"Set name {name} from {sourceType.GetDisplayStr()}{by_ip}.", device.IP.ToString(),
                                    DiscoveryManager.DiscoveryProgressMessageType.Info, DiscoveryManager.DiscoveryProgressAreaType.MergeArea,
                                    DiscoveryManager.DiscoveryProgressProtocolType.NotIntililized);
                    }
                }
            }
        }

        /// <summary>
        /// Links this node to the first cloud device found by any recorded MAC, copying the IP, how
        /// it was matched and which attributes were applied, then stops at that first hit.
        /// </summary>
        public void NotifyCloudDevice()
        {
            if(IP != null && matchMACInfoNodes != null)
            {
                foreach(var node in matchMACInfoNodes)
                {
                    var cloudDevice = CloudManagedDeviceList.Inst?.GetByStrIndex(
                        CloudManagedDeviceIndexedList.StringIndexType.MACAddress, 
                        node.MAC?.ToSyncMACAddress())?.FirstOrDefault();
                    if(cloudDevice != null)
                    {
                        cloudDevice.MatchIPAddress = IP;
                        cloudDevice.MatchingMethod = node.IsMatchIP ? "Matched by IP" : "Matched by MAC";
                        cloudDevice.MatchingAppliedOnList = node.AppliedOnList;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Reparses the stored MatchMAC JSON instead of using the cache, finds or creates the
        /// record keyed by MAC, source and IP-match flag, and adds the attribute type once. E.g. an
        /// SN call followed by an SKU call for the same key leaves one record with [SN, SKU].
        /// Writing back through MatchMAC refreshes the cache and tool tips; errors are logged and
        /// leave MatchMAC unchanged.
        /// </summary>
        private void SetMACMatchInfo(string mac, MatchMACInfoNode.SourceType sourceType, 
            MatchMACInfoNode.AppliedOnType appliyOn, Boolean matchViaIP)
        {
            try
            {
                List<MatchMACInfoNode> list = !string.IsNullOrEmpty(MatchMAC) ? 
                    JsonConvert.DeserializeObject<List<MatchMACInfoNode>>(MatchMAC) : null;
                if(list == null)
                    list = new List<MatchMACInfoNode>();

                var node = list.FirstOrDefault(c => c.MAC == mac && c.Source == sourceType && c.IsMatchIP == matchViaIP);
                if(node == null)
                {
                    node = new MatchMACInfoNode() { MAC = mac, IsMatchIP = matchViaIP, Source = sourceType };
                    list.Add((node));
                }
                if (node.AppliedOnList == null)
                    node.AppliedOnList = new List<MatchMACInfoNode.AppliedOnType>();
                if (!node.AppliedOnList.Contains(appliyOn))
                    node.AppliedOnList.Add(appliyOn);

                MatchMAC = JsonConvert.SerializeObject(list);
            }
            catch (Exception excep)
            {
                DiscoveryNode._log.Error(excep.ToString());
            }
        }

        /// <summary>
        /// Case-sensitive substring test on the calculated vendor, unlike the lowercased test in
        /// CanBeMatchForCloudbyIP.
        /// </summary>
        public bool ShouldBePostDiscoveryHandled()
        {
            var vendor = CalculatedVendor;
            if (!string.IsNullOrEmpty(vendor) && vendor.Contains("Meraki"))
                return true;

            return false;
        }

        /// <summary>
        /// Returns the configured SNMP credential whose Id equals the stored responding credential
        /// id; missing or non-numeric stored text, or an id not in the configuration, gives null.
        /// </summary>
        public SnmpCredentialModel GetSnmpCredentialModel()
        {
            var respondingCredentialIndex = Discovery.DbDal.GetAttrVal(Id, "RespondingCredentials_SNMP", -1);
            if (!string.IsNullOrEmpty(respondingCredentialIndex))
            {
                int crednetialId = 0;
                if (int.TryParse(respondingCredentialIndex, out crednetialId))
                {
                    return DiscoveryManager.Inst?.DiscoveryConfig?.SnmpCredentials?.FirstOrDefault(cred => cred.Id == crednetialId);
                }
            }
            return null;
        }

        /// <summary>
        /// Converts the stored responding credential id into its position in the configured SNMP
        /// list. Returns -1 for Id -1, when nothing is stored or the id is no longer configured;
        /// non-numeric text makes int.Parse throw, which is logged and also yields -1.
        /// </summary>
        private int GetSnmpRespondingCredentialIndexFromDb(int nodeId)
        {
            var credentialsIndex = -1;
            // Checks the instance Id rather than nodeId; the only caller passes Id, so both are
            // the same there.
            if (Id == -1)
                return credentialsIndex;
            try
            {
                var respondingCredentialIndex = Discovery.DbDal.GetAttrVal(nodeId, "RespondingCredentials_SNMP", -1);
                if (!string.IsNullOrEmpty(respondingCredentialIndex))
                {
                    var crednetialId = int.Parse(respondingCredentialIndex);
                    credentialsIndex = DiscoveryManager.Inst.DiscoveryConfig.SnmpCredentials
                        .FindIndex(cred => cred.Id == crednetialId);
                }
            }
            catch (Exception excep)
            {
                DiscoveryNode._log.ErrorFormat("{0}: Exception while trying to load responding credentials. " +
                    "<Exception = {1}>", IP, excep);
            }
            return credentialsIndex;
        }

        /// <summary>
        /// CLI counterpart of the SNMP lookup, reading the CLI responding credential attribute and
        /// searching the CLI credential list, with the same -1 results.
        /// </summary>
        private int GetCliRespondingCredentialIndexFromDb(int nodeId)
        {
            var credentialsIndex = -1;
            if (Id == -1)
                return credentialsIndex;
            try
            {
                var respondingCredentialIndex = Discovery.DbDal.GetAttrVal(nodeId, "RespondingCredentials_CLI", -1);
                if (!string.IsNullOrEmpty(respondingCredentialIndex))
                {
                    var crednetialId = int.Parse(respondingCredentialIndex);
                    credentialsIndex = DiscoveryManager.Inst.DiscoveryConfig.CliCredentials
                        .FindIndex(cred => cred.Id == crednetialId);
                }
            }
            catch (Exception excep)
            {
                DiscoveryNode._log.ErrorFormat("{0}: Exception while trying to load responding credentials. " +
                    "<Exception = {1}>", IP, excep);
            }
            return credentialsIndex;
        }

        /// <summary>
        /// Persists the credential Id, not its list position, so the index lookups above can map it
        /// back even if the configured list is reordered. Requires PrepareForRun to have built both
        /// cursors; errors are logged.
        /// </summary>
        public void SaveRespondingCredentialsToDb()
        {
            try
            {
                var snmpCredential = SnmpCredentialsData.GetCurrent();
                if (snmpCredential != null)
                {
                    Discovery.DbDal.SaveDeviceAttributeToDb(Id, IP.ToString(), "RespondingCredentials_SNMP", 
                        snmpCredential.Id.ToString(), DiscoveryManager.Inst.CurrentRunId);
                }
                var cliCredential = CliCredentialsData.GetCurrent();
                if (cliCredential != null)
                {
                    Discovery.DbDal.SaveDeviceAttributeToDb(Id, IP.ToString(), "RespondingCredentials_CLI", 
                        cliCredential.Id.ToString(), DiscoveryManager.Inst.CurrentRunId);
                }
            }
            catch (Exception excep)
            {
                DiscoveryNode._log.ErrorFormat("<Exception = {0}>", excep);
            }
        }

        /// <summary>
        /// Advances the cursor of the current state's protocol and reports whether another
        /// credential is left. For SNMP a connection reset with exactly this description does not
        /// advance and returns false; other protocols return false, as do exceptions.
        /// </summary>
        public Boolean MoveToNextCredentials(AsyncResult asyncResult)
        {
            try
            {
                bool hasMoreCredentials = false;
                DiscoveryNode._log?.Debug("MoveToNextCredentials " + CurState.Name);
                switch (CurState.Protocol)
                {
                    case ConnectionType.SNMP:
                        {
                            if (asyncResult.Description != "Network error: connection reset by peer.")
                            {
                                hasMoreCredentials = SnmpCredentialsData.MoveNext();
                            }
                            break;
                        }
                    case ConnectionType.CLI:
                        {
                            hasMoreCredentials = CliCredentialsData.MoveNext();
                            break;
                        }
                }
                return hasMoreCredentials;
            }
            catch (Exception excep)
            {
                DiscoveryNode._log.ErrorFormat("{0}: <Exception = {1}>", IP, excep);
                return false;
            }
        }

        /// <summary>
        /// Persists every pair first, then copies only pairs whose names map to an AttributeType
        /// into Data. Writing Data directly skips the property setters, so their extra
        /// notifications and the MatchMAC and CLIVersions caches are not updated here; the three
        /// calculated properties are announced at the end instead.
        /// </summary>
        public void StoreAttributesAndNotify(Dictionary<string, string> attributesDict)
        {
            /*
             * [attr_name] = attr_data
             * */

            Discovery.DbDal.SaveDeviceAttributesToDb(Id, IP.ToString(), attributesDict, DiscoveryManager.Inst.CurrentRunId);

            foreach (var pair in attributesDict)
            {
                AttributeType type = AttributeType.RunId;
                if (TryToParseAttrType(pair.Key, out type))
                {
                    Data[type] = pair.Value;
                    ForceRaisePropertyChanged(type);
                }
            }

            RaisePropertiesChanged(new string[] { nameof(CalculatedName) });
            RaisePropertiesChanged(new string[] { nameof(CalculatedSKU) });
            RaisePropertiesChanged(new string[] { nameof(CalculatedVendor) });
        }

        /// <summary>
        /// Collects the main attributes, optional database attributes present for the node, a
        /// comma-joined IP list and all stored CLI data; CLI entries overwrite keys of the same
        /// name. "Vendor" holds the calculated vendor. On an exception the entries gathered so far
        /// are returned.
        /// </summary>
        public Dictionary<string, string> GetDeviceDataAsDictionary()
        {
            var retDict = new Dictionary<string, string>();
            try
            {
                retDict["Name"] = Name;
                retDict["Description"] = Description;
                retDict["Location"] = Location;
                retDict["SysOID"] = SysOID;
                retDict["SerialNumber"] = SerialNumber;
                retDict["SKU"] = SKU;
                retDict["Vendor"] = CalculatedVendor;
                retDict["SoftwareVersion"] = SoftwareVersion;
                SetAttrToDictioanary(retDict, "PlatformInfo");
                SetAttrToDictioanary(retDict, "MarketingName");
                SetAttrToDictioanary(retDict, "GeneralHWName");
                retDict["IpAddresses"] = GetDeviceIpAddresses();
                var cliData = Discovery.DbDal.GetCliData(Id, -1);
                if (cliData != null)
                {
                    foreach (var pair in cliData)
                    {
                        retDict[pair.Key] = pair.Value;
                    }
                }
            }
            catch (Exception excep)
            {
                DiscoveryNode._log.ErrorFormat("{0}: Exception while generating device dictionary " +
                    "<Exception = {1}>", IP, excep);
            }
            return retDict;
        }
        /// <summary>
        /// Adds the attribute only when the database returns a non-empty value, so absent
        /// attributes leave no key.
        /// </summary>
        private void SetAttrToDictioanary(Dictionary<string, string> retDict, string attrName)
        {
            string data = Discovery.DbDal.GetAttrVal(Id, attrName, -1);
            if (!String.IsNullOrEmpty(data))
            {
                retDict[attrName] = data;
            }
        }
        /// <summary>
        /// Loads the address table from the database once and caches it in IpAddressData; column
        /// "1" holds the address, as StoreAddress writes it. Addresses are joined with ", ", and an
        /// empty table or any failure falls back to the primary IP.
        /// </summary>
        private string GetDeviceIpAddresses()
        {
            try
            {
                var ipAddrs = string.Empty;
                if (IpAddressData == null)
                {
                    IpAddressData = Discovery.DbDal.LoadIpAddresses(Id);
                }
                if (IpAddressData != null)
                {
                    foreach (DataRow row in IpAddressData.Rows)
                    {
                        if (!string.IsNullOrEmpty(ipAddrs))
                            ipAddrs += ", ";
                        ipAddrs += (string)row["1"];
                    }
                    if (string.IsNullOrEmpty(ipAddrs))
                        ipAddrs = IP.ToString();
                    return ipAddrs;
                }
            }
            catch (Exception excep)
            {
                DiscoveryNode._log.ErrorFormat("{0}: Exception while getting device IP addresses. <Exception = {1}>",
                    IP, excep);
            }
            return IP.ToString();
        }

        /// <summary>
        /// Array form of GetDeviceIpAddresses with the same caching and the same fallback to a
        /// one-element array holding the primary IP.
        /// </summary>
        public string[] GetDeviceIpAddressesArr()
        {
            try
            {
                var ipAddrs = new List<string>();
                if (IpAddressData == null)
                {
                    IpAddressData = Discovery.DbDal.LoadIpAddresses(Id);
                }
                if (IpAddressData != null)
                {
                    foreach (DataRow row in IpAddressData.Rows)
                    {
                        ipAddrs.Add((string)row["1"]);
                    }
                    return ipAddrs.Any() ? ipAddrs.ToArray() : new string[] { IP.ToString() };
                }
            }
            catch (Exception excep)
            {
                DiscoveryNode._log.ErrorFormat("{0}: Exception while getting device IP addresses. <Exception = {1}>",
                    IP, excep);
            }
            return new string[] { IP.ToString() };
        }
        /// <summary>
        /// For vendor number 9 with a description, returns the version part parsed out of the
        /// description; for 2636 returns a fixed OS name only when SoftwareVersion is set;
        /// otherwise an empty string.
        /// </summary>
        public string GetSowtwareName()
        {
            var vendorNumber = GetVendorNumberFromSysOID();
            if (vendorNumber == 9/*cisco*/ && !string.IsNullOrEmpty(Description))
            {
                var ver = "";
                var rev = "";
                var bld = "";
                var img = "";
                Extensions.ParseSysDesc(Description, ref ver, ref rev, ref bld, ref img);
                return ver;
            }
            else if (vendorNumber == 2636/*juniper*/ && !string.IsNullOrEmpty(SoftwareVersion))
            {
                return "JUNOS";
            }
            else
            {
                return "";
            }
        }
        /// <summary>
        /// Same dispatch as GetSowtwareName but returns the parsed image part, and the 2636 case
        /// depends on Description instead of SoftwareVersion.
        /// </summary>
        public string GetSowtwareImageName()
        {
            var vendorNumber = GetVendorNumberFromSysOID();
            if (vendorNumber == 9/*cisco*/ && !string.IsNullOrEmpty(Description))
            {
                var ver = "";
                var rev = "";
                var bld = "";
                var img = "";
                Extensions.ParseSysDesc(Description, ref ver, ref rev, ref bld, ref img);
                return img;
            }
            else if (vendorNumber == 2636/*juniper*/ && !string.IsNullOrEmpty(Description))
            {
                return "JUNOS";
            }
            else
            {
                return "";
            }
        }
        /// <summary>
        /// Returns the build part parsed from the description for vendor 9; for 2636 a
        /// description-based parser runs and a null description gives null.
        /// </summary>
        public string GetSWVersionFromSysDesc()
        {
            var vendorNumber = GetVendorNumberFromSysOID();
            if (vendorNumber == 9/*cisco*/ && !string.IsNullOrEmpty(Description))
            {
                var ver = "";
                var rev = "";
                var bld = "";
                var img = "";
                Extensions.ParseSysDesc(Description, ref ver, ref rev, ref bld, ref img);
                return bld;
            }
            else if (vendorNumber == 2636/*juniper*/)
            {
                return Description?.GetSWVersionForJuniper();
            }
            else
            {
                return "";
            }
        }
        /// <summary>
        /// Tries three sources in order: parsing Description, then the stored "show version" CLI
        /// output, then the compound parser over all stored CLI data; returns null when no source
        /// is available, and the last step may itself return null.
        /// </summary>
        public SWInfo GenerateSWInfo()
        {
            if (!string.IsNullOrEmpty(Description))
            {
                var ret = SWInfo.ParseCLIVersion(Description, (cur) => { DiscoveryNode._log?.Info(cur);});
                if (ret != null)
                    return ret;
            }
            var descrStr = Discovery.DbDal.GetCliDataEx(Id, "show version");
            if (!string.IsNullOrEmpty(descrStr))
            {
                var ret = SWInfo.ParseCLIVersion(descrStr, (cur) => { DiscoveryNode._log?.Info(cur); });
                if (ret != null)
                    return ret;
            }

            var cliData = Discovery.DbDal.GetCliData(Id, -1);
            if (cliData != null)
            {
                return ParsingCompound.Inst?.ParseSWInfo(cliData);
            }

            return null;
        }
        private long GetVendorNumberFromSysOID()
        {
            return GetVendorNumberFromSysOID(SysOID);
        }
        /// <summary>
        /// Takes the seventh dot-separated field of a sysObjectID, e.g. "1.3.6.1.4.1.2636.1.1"
        /// gives 2636. Empty input, fewer than seven fields or a non-numeric field gives 0.
        /// </summary>
        public static long GetVendorNumberFromSysOID(string sysId)
        {
            if (string.IsNullOrEmpty(sysId))
                return 0;
            long vendorNumber = 0;
            var parts = sysId.Split('.');
            if (parts.Length < 7)
                return 0;
            if (!long.TryParse(parts[6], out vendorNumber))
                return 0;
            return vendorNumber;
        }
        /// <summary>
        /// Counts a stored configuration attribute as CLI data when no extended CLI data exists.
        /// </summary>
        public Boolean HasCLIData()
        {
            Boolean bResult = Discovery.DbDal.HasCLIExData(Id);
            // support Juniper configurations stored to regular DB
            if (!bResult)
                bResult = !string.IsNullOrEmpty(Discovery.DbDal.GetAttrVal(Id, "JuniperConfigCliRes", -1));
            return bResult;
        }

        /// <summary>
        /// Builds a one-row table with the address in column "1" and the mask in column "3", the
        /// same column names the IP readers use; AcceptChanges marks the row unchanged before
        /// saving. The cached IpAddressData is not touched.
        /// </summary>
        public void StoreAddress(String address, String mask)
        {
            var valueId = -1;
            DataTable dt = new DataTable("Adresses");
            dt.Columns.Add("1", typeof(String));
            dt.Columns.Add("3", typeof(String));
            dt.Rows.Add(new object[] {address, mask});
            dt.AcceptChanges();
            Discovery.DbDal.TrySaveIpAddresses(Id, dt, ref valueId, DiscoveryManager.Inst.CurrentRunId);
        }
        /// <summary>
        /// True only when states are loaded, SysOID is empty and the calculated vendor is null or
        /// starts with the vendor prefix (any case); an empty vendor string fails the prefix test
        /// and gives false.
        /// </summary>
        public Boolean SuspectIPPhone()
        {
            if (StateDictionary == null)
                return false;
            if (!String.IsNullOrEmpty(SysOID))
                return false;
            var vendor = CalculatedVendor;
            if (vendor != null && !vendor.StartsWith("Cisco", StringComparison.InvariantCultureIgnoreCase))
                return false;
            return true;
        }
        /// <summary>
        /// Saves the node record first, then writes each named attribute in Data under this node's
        /// Id and the current run id; RunId is excluded, and keys without a name are dropped.
        /// </summary>
        public void StoreFromData()
        {
            DiscoveryManager.SaveOrUpdateDevice(this);
            var dic = Data.Select(pair =>
                {
                    var attrName = String.Empty;
                    bool bHasName = _s_AttrTypeToAtttrName.TryGetValue(pair.Key, out attrName);
                    return new { pair, attrName, bHasName };
                })
                .Where(cur => cur.bHasName && cur.pair.Key != AttributeType.RunId)
                .ToDictionary(cur => cur.attrName, cur => cur.pair.Value);
            Discovery.DbDal.SaveDeviceAttributesToDb(Id, IP.ToString(), dic, DiscoveryManager.Inst.CurrentRunId);
        }
        /// <summary>
        /// Clears only the in-memory CLI service cache; stored attributes are untouched.
        /// </summary>
        public void CleanCachedData()
        {
            CachedCLIServiceInfos?.Clear();
        }

        /// <summary>
        /// Exact, case-sensitive match against the property-name keys of the name map.
        /// </summary>
        public static Boolean TryToParseAttrType(string key, out AttributeType attrType)
        {
            return _sAttrNameToAttrType.TryGetValue(key, out attrType);
        }

        public override SnmpCredentialModel GetCurrentSnmpCredentialModel()
        {
            return SnmpCredentialsData?.GetCurrent();
        }
        public override String KeyForLog { get { return IP?.ToString(); } }
        public override IPAddress IPForSnmp{ get { return IP; } }
        /// <summary>
        /// Marks the current SNMP credential as the responding one, then stores each non-empty
        /// result table as JSON under its command's attribute name using this node's own RunId.
        /// Commands with no table or zero rows are skipped.
        /// </summary>
        public override void HandleSNMPResult(Dictionary<string, SnmpTblCommandsParams> commandsDictionary, 
            AsyncResult asyncResult, Dictionary<SnmpTblCommandsParams, DataTable> result)
        {
            DiscoveryNode._log.InfoFormat("{0}: CSA SNMP ResultValue = {1}. " +
                "<rows = {1}> <table count = {2}> <tables: {3}>",
                IP, asyncResult.Result, result.Count, string.Join(", ",
                result.Select(cur => cur.Key.TblOid).ToArray()));
            SnmpCredentialsData.SetRespondingCredential();
            foreach (var pair in commandsDictionary)
            {
                string attrName = pair.Key;
                DataTable tbl = null;
                if (result.TryGetValue(pair.Value, out tbl) && tbl != null && tbl.Rows.Count != 0)
                {
                    string tableData = JsonConvert.SerializeObject(tbl);
                    Discovery.DbDal.SaveDeviceAttributeToDb(Id, IP.ToString(), attrName, tableData, this.RunId);
                }
            }
        }
        /// <summary>
        /// Stores each non-null scalar SNMP value as text under the attribute name derived from its
        /// command; values of commands flagged as hex are converted with HexIpToIp before saving.
        /// </summary>
        public override void HandleSNMPResponse(Dictionary<CSAWrapper.Cli.SNMPCommand, String> dic, Dictionary<String, object> result)
        {
            SnmpCredentialsData.SetRespondingCredential();
            foreach(var query in dic)
            {
                var command = query.Key;
                object respVal = null;
                if (result.TryGetValue(query.Value, out respVal))
                {
                    if (respVal != null)
                    {
                        var strValue = respVal.ToString();
                        if (command != null && command.IsHEX && !string.IsNullOrEmpty(strValue))
                            strValue = strValue.HexIpToIp();
                        
                        var key = SNMPCustomStateHelper.GetAttrName(command);
                        Discovery.DbDal.SaveDeviceAttributeToDb(Id, IP.ToString(), key, strValue, RunId);
                    }
                }
            }
        }
        /// <summary>
        /// Table counterpart of HandleSNMPResponse: each non-empty table is converted for its
        /// command, serialized to JSON and stored under that command's attribute name.
        /// </summary>
        public override void HandleSNMPResults(Dictionary<CSAWrapper.Cli.SNMPCommand, SnmpTblCommandsParams> commandsDictionary, 
            Dictionary<SnmpTblCommandsParams, DataTable> result)
        {
            SnmpCredentialsData.SetRespondingCredential();
            foreach (var query in commandsDictionary)
            {
                var command = query.Key;
                DataTable respVal = null;
                if (result.TryGetValue(query.Value, out respVal) && respVal != null && respVal.Rows.Count > 0)
                {
                    var jsonStr = JsonConvert.SerializeObject(SNMPCustomState.Convert(command, respVal));
                    var key = SNMPCustomStateHelper.GetAttrName(command);
                    Discovery.DbDal.SaveDeviceAttributeToDb(Id, IP.ToString(), key, jsonStr, RunId);
                }
            }
        }
        #region Configration retreiving

        /// <summary>
        /// Returns configuration text parsed from stored CLI data, or null when the node has no CLI
        /// data or no parser instance exists.
        /// </summary>
        public string GetConfigFile()
        {        
            var cliData = Discovery.DbDal.GetCliData(Id, -1);
            if (cliData != null)
            {
                return ParsingCompound.Inst?.ParseConfigFiles(cliData);
            }
            return null;
        }
        /// <summary>
        /// Tries the alternate configuration format first and falls back to the regular
        /// configuration parser when it yields nothing.
        /// </summary>
        public string GetBatfishFile()
        {
            var cliData = Discovery.DbDal.GetCliData(Id, -1);
            if (cliData != null)
            {
                var ret = ParsingCompound.Inst?.ParseBatfishFiles(cliData);
                if (string.IsNullOrEmpty(ret))
                    ret = ParsingCompound.Inst?.ParseConfigFiles(cliData);
                return ret;
            }            
            return null;
        }
        #endregion
    }
}
