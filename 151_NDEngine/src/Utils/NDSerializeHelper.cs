/*
 * Turns discovered devices into JSON export records and a graph of links between them.
 * StoreJsonsInFolder walks DeviceList.Inst by IP address and builds each device's node tree. It
 * then calls SerializeDeviceData: GenerateOutputObject lets the root INode produce output devices,
 * UpdateOutputData and UpdateIterfaces fill them from the device, Discovery.DbDal and the shared
 * ExportContext, and ToRootObject wraps them for writing with ShouldSerializeContractResolver.
 * After all devices, cloud-only devices are written as cm_ files, and GetConnectvity merges
 * expansion-table, LLDP, stack, VSS, cloud and context links into one dictionary keyed by
 * GenerateLinkKey, which every pass reads and extends. The ExportContext is loaded before this
 * sequence, and CliState.HasCLIDiData decides both base64 encoding and which output fields are
 * written.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Collections.ObjectModel;
using Newtonsoft.Json;
using NDEngine.General;
using NDEngine.General.Managers;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using NDEngine.Cloud.Meraki.Contracts;
using BraroZo.NDEngine.Utils;
using System.Net;
using System.Data;
using NDEngine.Output;
using Newtonsoft.Json.Linq;
using System.Reflection;
using System.IO.Compression;
using System.Xml.Linq;
using NDCliClient;
using System.Diagnostics;
using Newtonsoft.Json.Serialization;
using log4net;

namespace NDEngine.Utils
{
    /// <summary>
    /// Static class, so it can also host the extension methods GetMACAddresses, TrimAndMakeLower
    /// and FilterSearchNodes used across the export and link code.
    /// </summary>
    public static class NDSerializeHelper
    {
        /// <summary>
        /// Logger tied to the declaring type; the catch blocks below log the full exception through
        /// it and then carry on instead of rethrowing.
        /// </summary>
        private static readonly ILog _log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Writes one JSON object with two members: "DeviceData" holds the device's data dictionary
        /// and "ConfigurationTree" holds the whole node tree. Unlike SerializeDeviceData it does
        /// not go through the Output model or ExportContext. Default and null values are dropped
        /// twice: once when converting to JObject and once when writing.
        /// </summary>
        public static void SerializeDeviceDataOrg(NDEngine.General.Device device, ObservableCollection<INode> noderTree, string outputFilePath)
        {
            // This serializer controls conversion into JTokens; properties with default or null
            // values never enter the JObject, so the writer below never sees them.
            var jsonSerializer = new JsonSerializer { DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore };

            var nativeDataJO = new JObject();

            // The dictionary becomes a JSON object whose members are its keys, so key names appear
            // in the file exactly as the device returns them.
            var deviceDataJO = JObject.FromObject(device.GetDeviceDataAsDictionary(), jsonSerializer);
            // Every top-level node of the tree goes into the array, not only the first one that
            // SerializeDeviceData uses.
            var configurationTreeJA = JArray.FromObject(noderTree, jsonSerializer);

            nativeDataJO.Add("DeviceData", deviceDataJO);

            nativeDataJO.Add("ConfigurationTree", configurationTreeJA);

            // File.CreateText creates the file or truncates an existing one, so each call replaces
            // earlier output at that path.
            using (var file = File.CreateText(outputFilePath))
            {
                // A second serializer adds indentation for the written file; its ignore settings
                // repeat the conversion settings above.
                var serializer = new JsonSerializer
                {
                    Formatting = Formatting.Indented,
                    DefaultValueHandling = DefaultValueHandling.Ignore,
                    NullValueHandling = NullValueHandling.Ignore
                };

                serializer.Serialize(file, nativeDataJO);
            }
        }

        /// <summary>
        /// Collect entity to serial number relations.
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, SNIContainerinfo> CollectSNEntityRelations()
        {
            // Builds a map from a serial number to the node that listed it in its stored entity
            // table and to the class of that table's first row. Keys come from column "11",
            // RecordID from column "0", and the class from column "5" of the first row only. A
            // serial that appears in several tables keeps the first entry met, so the DAL's
            // enumeration order decides ownership.
            Dictionary<string, SNIContainerinfo> sn_setRelation = new Dictionary<string, SNIContainerinfo>();
            // With no DAL the null-conditional gives null, the loop is skipped and an empty map is
            // returned.
            Dictionary<int, string> dict = Discovery.DbDal?.GetAllAttrValues("1.3.6.1.2.1.47.1.1.1.1", -1);
            if (dict != null)
            {
                foreach (var kvp in dict)
                {
                    // Each stored value is a serialized DataTable; malformed JSON throws here and
                    // the exception reaches the caller, because nothing in this method catches it.
                    DataTable dataTable = JsonConvert.DeserializeObject<DataTable>(kvp.Value);
                    if (dataTable?.Rows != null)
                    {
                        // Starts true so that only the first row of each table sets curClass; it
                        // is reset for every table.
                        bool bClassFound = true;
                        EntityPhysicalClass curClass = EntityPhysicalClass.Unknown;
                        foreach (DataRow row in dataTable.Rows)
                        {

                            // The first row is the root entity: its class is read once and kept
                            // as the root class of every serial in this table.
                            if (bClassFound)
                            {
                                bClassFound = false;
                                // Enum.TryParse sets curClass to the enum's default value when
                                // parsing fails, including when column "5" is missing or not a
                                // string.
                                Enum.TryParse(row["5"] as string, out curClass);
                            }

                            // Column "11" holds the serial used as the map key; rows with no
                            // serial are skipped.
                            var physicalEntityIndex = row["11"] as string;
                            // The ContainsKey test keeps the first owner of a serial; later tables
                            // listing the same serial do not overwrite it.
                            if (!string.IsNullOrEmpty(physicalEntityIndex) && !sn_setRelation.ContainsKey(physicalEntityIndex))
                            {
                                // Each serial stores the id of the node whose table listed it, the
                                // row's column "0" value, and the class read from that table's
                                // first row.
                                SNIContainerinfo containerinfo = new SNIContainerinfo
                                {
                                    RootId = kvp.Key,
                                    RecordID = row["0"] as string,
                                    RootClass = curClass
                                };
                                sn_setRelation[physicalEntityIndex] = containerinfo;
                            }
                        }

                    }
                }

            }

            return sn_setRelation;
        }

        /// <summary>
        /// True only when the device's serial is in the map, the device is not the node that listed
        /// it, and that node's first entity row has class Stack. Example: node 5's table starts
        /// with a Stack row and lists serial X; a device with Id 7 and serial X gives true, while
        /// node 5 itself gives false. A null map, a null device or an empty serial gives false.
        /// </summary>
        public static bool IsMNonMainPartOfStack(Dictionary<string, SNIContainerinfo> map, NDEngine.General.Device device)
        {
            var sn = device?.SerialNumber;
            if (map == null || string.IsNullOrEmpty(sn))
            {
                return false;
            }
            SNIContainerinfo info = null;

            if (!map.TryGetValue(sn, out info))
            {
                return false;
            }

            // RootId is the node id key from CollectSNEntityRelations, so this compares node ids,
            // not serials.
            return device.Id != info.RootId && info.RootClass == NDEngine.General.EntityPhysicalClass.Stack;

        }

        /// <summary>
        /// File version of the executing assembly, read from disk on every access; ToRootObject
        /// writes it into each Ci as source_instance.
        /// </summary>
        public static string VersionNumber
        {
            get
            {

                return FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion;
            }
        }

        /// <summary>
        /// Prefers the category stored in the private MIB product lookup and falls back to one
        /// derived from the device description when the lookup gives nothing or an empty string.
        /// </summary>
        public static string GetDefaultCategory(NDEngine.General.Device device)
        {
            string category = NDEngine.General.PrivateMIBMapping.PrivateMIBStateHelper.GetStoredProductInfoLookupValue(device)?.Category;
            if (string.IsNullOrEmpty(category))
            {
                category = CSVPasrseDescriptionAndCategoryInfo.GetCategoryFromDescription(device.Description);
            }
            return category;
        }

        /// <summary>
        /// A device counts as a network device when it has either a SysOID or a serial number; both
        /// empty gives false.
        /// </summary>
        public static bool IsNetworkDevice(NDEngine.General.Device device)
        {
            return !string.IsNullOrEmpty(device.SysOID) || !string.IsNullOrEmpty(device.SerialNumber);
        }


        /// <summary>
        /// Maps the category from GetDefaultCategory to that category's default product name, so
        /// the same lookup order applies.
        /// </summary>
        public static string GetDefaultProductNameFromCategory(NDEngine.General.Device device)
        {
            return CSVPasrseDescriptionAndCategoryInfo.GetDefaultProductForCategory(GetDefaultCategory(device));
        }

        /// <summary>
        /// Builds the output object with a fresh, empty source map and writes it to outputFilePath;
        /// the root node and first device returned by reference are discarded here.
        /// </summary>
        public static void SerializeDeviceData(NDEngine.General.Device device, ObservableCollection<INode> noderTree, string outputFilePath, ExportContext exportContext)
        {
            INode rootNode = null;
            NDEngine.Output.Device firstDevice = null;
            // The new dictionary is passed in so the node tree can record which source node each
            // generated object came from for later attribute and MAC lookups.
            var ret = GenerateOutputObject(device, noderTree, new Dictionary<object, INode>(), exportContext, ref rootNode, ref firstDevice);

            SerializeOutputDevice(outputFilePath, ret);
        }

        /// <summary>
        /// Writes a Rootobject as indented JSON; field inclusion is decided per property by
        /// ShouldSerializeContractResolver at write time, so CliState.HasCLIDiData changes the file
        /// layout.
        /// </summary>
        private static void SerializeOutputDevice(string outputFilePath, Rootobject ret)
        {
            // CreateText truncates an existing file, so a repeated path keeps only the last device
            // written to it.
            using (var file = File.CreateText(outputFilePath))
            {
                var serializer = new JsonSerializer
                {
                    Formatting = Formatting.Indented,
                    ContractResolver = ShouldSerializeContractResolver.Instance
                };

                serializer.Serialize(file, ret);
            }
        }

        /// <summary>
        /// Only the first top-level node drives output generation; any further roots in the tree
        /// are ignored. An empty tree gives null.
        /// </summary>
        private static INode GetRootNode(IEnumerable<INode> nodeTree)
        {
            return nodeTree.FirstOrDefault();
        }
        /// <summary>
        /// Generate output object
        /// </summary>
        /// <param name="device">network device</param>
        /// <param name="noderTree">node tree</param>
        /// <param name="toSourceMap">node to source child map</param>
        /// <param name="exportContext">export context</param>
        /// <param name="rootNode">root INode</param>
        /// <param name="firstDevice">first Output.Device object</param>
        /// <returns></returns>
        public static Rootobject GenerateOutputObject(NDEngine.General.Device device, ObservableCollection<INode> noderTree, Dictionary<object, INode> toSourceMap, ExportContext exportContext, ref INode rootNode, ref NDEngine.Output.Device firstDevice)
        {
            // Exposes the chosen root node to the caller through rootNode before delegating to the
            // private overload that does the work.
            rootNode = GetRootNode(noderTree);
            return GenerateOutputObject(device, rootNode, toSourceMap, exportContext, ref firstDevice);
        }
        /// <summary>
        /// Returns the exported attributes of the INode recorded for an output object, or null when
        /// the object is not in the map or maps to null. The type filter passed on is the string
        /// from this class's static GetType(object) helper, which reads the Device or Child type
        /// field, not the CLR type.
        /// </summary>
        public static Dictionary<string, string> GetDXAttributes(object child, Dictionary<object, INode> toSourceMap)
        {
            INode node = null;
            if (toSourceMap.TryGetValue(child, out node))
            {
                if(node == null)
                {
                    return null;
                }
              return  node.GetExportedAttributes(false, GetType(child));
            }
            return null;
        }
        /// <summary>
        /// Generates output devices from the root node and chooses the one that stands for the
        /// discovered device: first by matching serial, then the first generated, and finally a new
        /// empty Device when nothing was generated. That device gets the discovered device's data,
        /// interfaces are assigned when an ExportContext is present, and all devices are wrapped in
        /// one Rootobject.
        /// </summary>
        private static Rootobject GenerateOutputObject(NDEngine.General.Device device, INode rootNode, Dictionary<object, INode> toSourceMap, ExportContext exportContext, ref NDEngine.Output.Device firstDevice)
        {
            // The root node receives toSourceMap along with the device and context;
            // UpdateOutputData and UpdateIterfaces below look output objects up in that map.
            var devices = rootNode.Generate(device, exportContext, toSourceMap);
            // Example: the node produces devices with serials A and B and the discovered device
            // has serial B; B is chosen even though A comes first.
            firstDevice = devices?.FirstOrDefault(cur => cur.serialNumber == device.SerialNumber);
            if (firstDevice == null)
            {
                firstDevice = devices?.FirstOrDefault();
            }

            // Guarantees at least one device so the Rootobject always has one Ci; an empty device
            // still receives the discovered device's data below.
            if (firstDevice == null)
            {
                firstDevice = new NDEngine.Output.Device();
                devices = new[] { firstDevice };
            }

            // Overwrites the chosen device's identity, software, address, CLI and cloud fields
            // with values from the discovered device and the DB.
            UpdateOutputData(device, firstDevice, toSourceMap);
            // The public overload that builds its own tree passes a null context, so devices
            // produced that way carry no interface arrays.
            if (exportContext != null && toSourceMap != null)
            {
                UpdateIterfaces(device, devices, firstDevice, exportContext, toSourceMap);
            }

            return ToRootObject(devices);
        }

        /// <summary>
        /// Groups the ExportContext interfaces of the device by the output object they belong to,
        /// then writes each group as that object's interface array. Interfaces with no matching
        /// object are attached to firstDevice. Objects that are neither Device nor Child are
        /// grouped but receive nothing.
        /// </summary>
        private static void UpdateIterfaces(NDEngine.General.Device device, IEnumerable<NDEngine.Output.Device> devices, NDEngine.Output.Device firstDevice, ExportContext exportContext, Dictionary<object, INode> toSourceMap)
        {
            var intfs = exportContext.GetIntefaces(device.Id);
            var intfPerChild = new Dictionary<object, List<InterfaceInfo>>();

            if (intfs != null)
            {
                foreach (var cur in intfs)
                {
                    // Each generated device is searched, through the source map, for the object
                    // that matches this interface; the interface itself is the search key.
                    var child = devices?.Select(c=>(object)c).FindMathichingObject(toSourceMap, cur);
                    // Unmatched interfaces fall back to the representing device, so no interface
                    // from the context is dropped.
                    child = child ?? firstDevice;
                    List<InterfaceInfo> list = null;
                    // Objects are used as dictionary keys by reference, so two distinct objects
                    // with equal content get separate groups.
                    if (!intfPerChild.TryGetValue(child, out list))
                    {
                        list = new List<InterfaceInfo>();
                        intfPerChild.Add(child, list);
                    }
                    
                    list.Add(cur);
                }
            }

            foreach(var kvp in intfPerChild)
            {
                var dev = kvp.Key as NDEngine.Output.Device;
                if(dev != null)
                {
                    // The array replaces any interfaces the node tree already put on the device;
                    // continue skips the Child cast for this entry.
                    dev.interfaces = kvp.Value.Select(c => c.ToIntfInfoBase()).ToArray();
                    continue;
                }
                var child = kvp.Key as Child;
                if(child != null)
                {
                    child.interfaces = kvp.Value.Select(c => c.ToIntfInfoBase()).ToArray();
                }
            }
        }

        /// <summary>
        /// Wraps each output device in its own Ci with a fixed platform string, the assembly
        /// version and empty company, name and type; the array is built eagerly, so devices is
        /// enumerated once here.
        /// </summary>
        private static Rootobject ToRootObject(IEnumerable<NDEngine.Output.Device> devices)
        {
            var ret = new Rootobject
            {
                cis = devices.Select(cur => new Ci { source_platform = "SolbeTia", source_instance = VersionNumber, company = string.Empty, name = string.Empty, type = string.Empty, attributes = new Attributes { device = cur } }).ToArray()
            };
            return ret;
        }

        /// <summary>
        /// Builds an output device for a cloud-managed device that has no discovered counterpart.
        /// macAddresses always has one element, which is null when the cloud device has no MAC, and
        /// ipAddresses is null when LanIP is empty.
        /// </summary>
        public static NDEngine.Output.Device GenerateFromCloudDevice(CloudManagedDevice cloudManagedDevice)
        {
            var result = new NDEngine.Output.Device
            {
                serialNumber = cloudManagedDevice.SerialNumber,
                productModel = cloudManagedDevice.SKU,
                description = cloudManagedDevice.Description,
                macAddresses = new[] { cloudManagedDevice.MACAddress?.ToDisplayMACAddress() },
                name = cloudManagedDevice.Name,
                ipAddresses = !string.IsNullOrEmpty(cloudManagedDevice.LanIP) ? new[] { cloudManagedDevice.LanIP } : null,
                cloudInfo = GenerateCloudInfo(cloudManagedDevice)
            };

            return result;
        }

        /// <summary>
        /// Copies the cloud device's organization, network, monitoring and location data into a new
        /// cloud info block; the licensing part is created only when the cloud device has a
        /// RestAPIModel, otherwise it is null and left out.
        /// </summary>
        public static CloudInfo GenerateCloudInfo(CloudManagedDevice cloudManagedDevice)
        {
            return new CloudInfo
            {
                merakiCloudInfo = new MerakiCloudInfo()
                {
                    organizationName = cloudManagedDevice.OrganizationName,
                    networkName = cloudManagedDevice.NetworkName,
                    montoringStatus = cloudManagedDevice.MontoringStatus,
                    montoringlastReportedAt = cloudManagedDevice.MontoringLastReportedAt,
                    physicalLocation = cloudManagedDevice.PhysicalLocation,
                    licensingInfo = cloudManagedDevice.RestAPIModel == null ? null : new MerakiLicensingInfo
                    {
                        organizationLicenseStatus = cloudManagedDevice.OrganizationLicenseStatus,
                        organizationLicenseExpirationDate = cloudManagedDevice.OrganizationLicenseExpirationDate,
                        licenseTypes = cloudManagedDevice.LicenseTypesArray
                    }
                }
            }
            ;
        }


        /// <summary>
        /// Fills an output device from the discovered device and the stored DB attributes. Scalar
        /// fields are always overwritten, even with null; memory, flash, software, show commands,
        /// custom SNMP data and cloud info are set only when a value exists, so values already
        /// placed by the node tree survive in those cases.
        /// </summary>
        private static void UpdateOutputData(NDEngine.General.Device device, NDEngine.Output.Device dev, Dictionary<object, INode> toSourceMap)
        {
            dev.serialNumber = device.SerialNumber;
            // The calculated SKU is preferred; the stored PlatformInfo attribute is used only when
            // it is empty.
            dev.productModel = device.CalculatedSKU;
            if (string.IsNullOrEmpty(dev.productModel))
            {
                string platForm = Discovery.DbDal.GetAttrVal(device.Id, "PlatformInfo", -1);
                if (!string.IsNullOrEmpty(platForm))
                {
                    dev.productModel = platForm;
                }
            }
            dev.snmpLocation = device.Location;
            dev.sysDesc = device.Description;
            dev.sysOID = device.SysOID;
            dev.vendorName = device.CalculatedVendor;
            dev.hostname = device.CalculatedName;
            // type holds the category, resolved with the same lookup order as GetDefaultCategory.
            dev.type = GetDefaultCategory(device);

            // Stored values are copied as strings without parsing; an empty or missing attribute
            // leaves totalProcMemory as it was.
            string value = Discovery.DbDal.GetAttrVal(device.Id, "MemoryUsed", -1);
            if (!string.IsNullOrEmpty(value))
            {
                dev.totalProcMemory = value;
            }

            value = Discovery.DbDal.GetAttrVal(device.Id, "FlashMemorySize", -1);
            if (!string.IsNullOrEmpty(value))
            {
                dev.flashMemorySize = value;
            }

            // A single Software1 entry is built from the device's software info; when there is
            // none, any software array already present stays.
            var sw = device.GenerateSWInfo();
            if (sw != null)
            {
                dev.software = new[]
                {
                   new Software1
                   {
                        osName = sw.OsType,
                        osVersion = sw.Version,
                        imageName = sw.ImageName
                   }
                };
            }

            // The address array is replaced as a whole by the device's own list.
            dev.ipAddresses = device.GetDeviceIpAddressesArr();
            // The output device is passed as the child so MACs of its mapped INode are merged in;
            // all are normalized to lower case without separators, then converted to display form.
            dev.macAddresses = GetMACAddressesEx(device, dev, toSourceMap, true)?.Select(c => c.ToDisplayMACAddress()).ToArray();

            // Each stored CLI command becomes a show command; spaces in the command name become
            // underscores, so "show version" is written as "show_version".
            var dict = Discovery.DbDal.GetCliData(device.Id, -1);
            if (dict != null && dict.Any())
            {
                dev.showCommands = dict.Select(
                    cur => new Showcommand
                    {
                        name = cur.Key.Replace(" ", "_"),
                        content = AddBase64() ? Convert.ToBase64String(Encoding.UTF8.GetBytes(cur.Value)) : cur.Value
                    }).ToArray();
            }

            // Attributes are fetched by the custom table prefix; the prefix is cut off so the
            // output name is the remainder of the key.
            var snmpCustomAttrDict = Discovery.DbDal.GetAttrByPrefix(device.Id, NDEngine.General.States.SNMPCustomStateHelper.CustomAttrPrefixTBL, -1);
            if (snmpCustomAttrDict != null && snmpCustomAttrDict.Any())
            {
                dev.customSNMPData = snmpCustomAttrDict.Select(
                    cur => new SNMPInfo
                    {
                        attributeName = cur.Key.Remove(0, NDEngine.General.States.SNMPCustomStateHelper.CustomAttrPrefixTBL.Length),
                        content = JsonConvert.DeserializeObject<DataTable>(cur.Value)
                    }).ToArray();
            }

            // Cloud info is replaced only when a matching cloud-managed device exists, so cloud
            // info set earlier is kept otherwise.
            var cloudManagedDevice = device.GetMatchedCloudManagedDevice();
            if (cloudManagedDevice != null)
            {
                dev.cloudInfo = GenerateCloudInfo(cloudManagedDevice);
            }
        }

        /// <summary>
        /// Zip Files Count
        /// </summary>
        /// <param name="zipFileName">zip full file name</param>
        /// <param name="checkFunction">Optional function that gets on file name in zip file and return true - file is counted</param>
        /// <returns></returns>
        public static int ZipFileCount(string zipFileName, Func<string, bool> checkFunction)
        {
            // Counts named entries in a zip file. Entries whose Name is empty, which ZipArchive
            // uses for directory entries, are never counted. A null checkFunction counts every
            // named entry; otherwise only entries it accepts by file name are counted.
            using (var archive = ZipFile.Open(zipFileName, ZipArchiveMode.Read))
            {
                var count = 0;
                foreach (var entry in archive.Entries)
                {
                    if (!string.IsNullOrEmpty(entry.Name))
                    {
                        if (checkFunction == null || checkFunction.Invoke(entry.Name))
                        {
                            count++;
                        }
                    }
                }
                return count;
            }
        }

        /// <summary>
        /// Serialize and zip
        /// </summary>
        /// <param name="outputFile">out zip file</param>
        /// <param name="cancelMethod">cancel method</param>
        /// <param name="err">error message</param>
        /// <param name="count">number of devices in output file</param>
        /// <param name="processBeenCanceled">true if process canceled</param>
        public static void SerializeAndZipDiscoveryList(string outputFile, Func<bool> cancelMethod, ref string err, ref int count, ref bool processBeenCanceled)
        {
            // Both output flags are reset first, so on an early failure count stays 0 and
            // processBeenCanceled stays false.
            count = 0;
            processBeenCanceled = false;
            try
            {
                // The fixed temp folder is deleted and created again empty so files from an
                // earlier run never end up in the new zip.
                var tempfolder = Path.Combine(Path.GetTempPath(), "ndoutTemp");
                _log.Info("Temportary folder for zipping is " + tempfolder);

                if (Directory.Exists(tempfolder))
                {
                    Directory.Delete(tempfolder, true);
                }

                Directory.CreateDirectory(tempfolder);

                // No extra outputs are requested, so connectivity.json is written unless the
                // context disables physical connectivity.
                StoreJsonsInFolder(tempfolder, ExtraSystemOutputType.None, cancelMethod, ref processBeenCanceled);
                _log.Info("Zipping is " + tempfolder + " to " + outputFile + "...");
                // The existing zip is deleted first because ZipFile.CreateFromDirectory throws
                // when the destination file already exists.
                if (File.Exists(outputFile))
                {
                    File.Delete(outputFile);
                }

                // The zip is created even after a cancel, holding whatever files were written up
                // to that point.
                ZipFile.CreateFromDirectory(tempfolder, outputFile);
                // Counts device files: names with more than one dot or containing "cm_". Example:
                // "10.0.0.1.json" (four dots) and "cm_x.json" count, while "connectivity.json"
                // (one dot) does not.
                count = ZipFileCount(outputFile, (cur) => cur.Count(c1 => c1 == '.') > 1 || cur.Contains("cm_"));
            }
            catch (Exception e)
            {
                // Any exception, from folder handling to zipping, is logged and its message
                // returned through err instead of being thrown.
                _log.Error(e.ToString());
                err = e.Message;
            }
        }
        /// <summary>
        /// Generate Output object opjject
        /// </summary>
        /// <param name="device"></param>
        /// <param name="toSourceMap"></param>
        /// <param name="rootNode"></param>
        /// <returns>Output object</returns>
        public static Rootobject GenerateOutputObject(NDEngine.General.Device device, Dictionary<object, INode> toSourceMap, ref INode rootNode)
        {
            // Builds the node tree for the device and generates its output without an
            // ExportContext, so no interface arrays are assigned; the chosen first device is
            // discarded.
            var noderTree = NodeTreeBuilder.BuildNodeTree(device, null);

            NDEngine.Output.Device firstDevice = null;
            return GenerateOutputObject(device, noderTree, toSourceMap, null, ref rootNode, ref firstDevice);
        }

        /// <summary>
        /// Always true, so writing connectivity is decided only by the context's
        /// NoPhysicalConnectivity flag.
        /// </summary>
        private static bool AddConnectivity()
        {
            return true;
        }

        /// <summary>
        /// Reads the same CliState.HasCLIDiData flag the contract resolver uses, so base64 content
        /// and the extra enrichment fields switch on together.
        /// </summary>
        private static bool AddBase64()
        {
            return CliState.HasCLIDiData;
        }

        /// <summary>
        /// Writes one JSON file per discovered device, then one per uncovered cloud device, then
        /// connectivity.json, into dirPath. Every device shares one ExportContext. The cancel
        /// callback is checked after each device, after each cloud device, and before and after
        /// connectivity; on cancel the method returns at once and leaves the files already written.
        /// </summary>
        public static void StoreJsonsInFolder(string dirPath, ExtraSystemOutputType extraSystemOutput, Func<bool> cancelProcessMethod, ref bool bProcessBeenCanceled)
        {
            bProcessBeenCanceled = false;
            _log.Info("Collecting discovery results");
            // Devices are grouped by an IP address key; one key can hold several devices, which
            // share the key in their file names.
            var dict = DeviceList.Inst.GetAllDevicesPerIP();
            var exportContect = new ExportContext();
            string batFishfolder = null;
            // With this flag a "Batfish/configs" folder is created under dirPath, and device
            // configuration text is written there after each device's JSON.
            if ((extraSystemOutput & ExtraSystemOutputType.Batfish) == ExtraSystemOutputType.Batfish)
            {
                batFishfolder = Path.Combine(dirPath, "Batfish");
                if (!Directory.Exists(batFishfolder))
                {
                    Directory.CreateDirectory(batFishfolder);
                }

                batFishfolder = Path.Combine(batFishfolder, "configs");
                if (!Directory.Exists(batFishfolder))
                {
                    Directory.CreateDirectory(batFishfolder);

                }
            }

            // Setting NoPhysicalConnectivity on the context makes the connectivity step below
            // return early.
            if ((extraSystemOutput & ExtraSystemOutputType.NoConnectivity) == ExtraSystemOutputType.NoConnectivity)
            {
                exportContect.NoPhysicalConnectivity = true;
            }

            // The context is loaded once, before any device is exported, because the device
            // exports, the cloud pass and connectivity all read it.
            exportContect.Load(null);

            foreach (var kvp in dict)
            {
                // The counter restarts for each IP key and only names the files: the first device
                // gets "<key>.json", the next "<key>_1.json", and so on.
                int i = 0;
                foreach (var cur in kvp.Value)
                {
                    string path = i > 0 ? Path.Combine(dirPath, string.Format("{0}_{1}.json", kvp.Key, i)) : Path.Combine(dirPath, kvp.Key + ".json");
                    _log.Info($"Proceeding { kvp.Key}:  writing {path}...");
                    var noderTree = NodeTreeBuilder.BuildNodeTree(cur, null);
                    DiscoveryManager.Inst?.ProgessEvent?.Invoke("Proceeding " + kvp.Key);

                    SerializeDeviceData(cur, noderTree, path, exportContect);

                    if (!string.IsNullOrEmpty(batFishfolder))
                    {
                        // The configuration file is named after the device's IPStr; a device
                        // without configuration text writes nothing.
                        var bathFishFile = cur.GetBatfishFile();
                        if (!string.IsNullOrEmpty(bathFishFile))
                        {
                            File.WriteAllText(Path.Combine(batFishfolder, cur.IPStr + ".cfg"), bathFishFile);
                        }
                    }

                    if(cancelProcessMethod != null && cancelProcessMethod())
                    {
                        bProcessBeenCanceled = true;
                        return;
                    }

                    i++;
                }
            }


            // Cloud devices the context reports as not covered by any discovered device get their
            // own file, named "cm_" plus the MAC in sync form.
            var uncoveredDevices = exportContect.CloudUncoveredDevices;
            if (uncoveredDevices != null)
            {
                foreach (var cur in uncoveredDevices)
                {
                    var ret = ToRootObject(new List<NDEngine.Output.Device> { GenerateFromCloudDevice(cur) });
                    SerializeOutputDevice(Path.Combine(dirPath, "cm_" + cur.MACAddress?.ToSyncMACAddress() + ".json"), ret);
                    if (cancelProcessMethod != null && cancelProcessMethod())
                    {
                        bProcessBeenCanceled = true;
                        return;
                    }
                }
            }

            // Connectivity is skipped when the flag is set; the return happens before the cancel
            // check, so processBeenCanceled stays false.
            if (!AddConnectivity() || exportContect.NoPhysicalConnectivity)
            {
                return;
            }
            if (cancelProcessMethod != null && cancelProcessMethod())
            {
                bProcessBeenCanceled = true;
                return;
            }

            // Only these method names pass the expansion-table filter, so rows recorded as ARP,
            // Route or BNS_AP are skipped; "LLDP" also enables the LLDP pass.
            var connectivity = GetConnectvity(dict, exportContect, new[] { "CDP", "LLDP", "STACK", "BRIDGE" });


            // GetConnectvity returns null when no expansion table can be loaded; then no
            // connectivity.json is written.
            if (connectivity != null)
            {
                using (var file = File.CreateText(Path.Combine(dirPath, "connectivity.json")))
                {
                    var serializer = new JsonSerializer
                    {
                        Formatting = Formatting.Indented
                    };

                    serializer.Serialize(file, connectivity);
                }
            }
            if (cancelProcessMethod != null && cancelProcessMethod())
            {
                bProcessBeenCanceled = true;
                return;
            }
        }


        /// <summary>
        /// Joins the device's addresses with mask and the IP addresses of the INode mapped to
        /// child, dropping exact string duplicates. A null device, null child, null map or unmapped
        /// child only removes that side.
        /// </summary>
        public static IEnumerable<string> GetAllAddressesWithMaskEx(NDEngine.General.Device device, object child, Dictionary<object, INode> map)
        {
            var deviceAddresses = device != null ? GetAllAddressesWithMask(device) : null;
            var childAddresses = child != null && map != null && map.ContainsKey(child) ? map[child]?.GetIPAddresses() : null;
            List<string> all = new List<string>();
            if (deviceAddresses != null)
            {
                all.AddRange(deviceAddresses);
            }

            if (childAddresses != null)
            {
                all.AddRange(childAddresses);
            }

            return all.Distinct();
        }

        /// <summary>
        /// Gathers a device's MAC addresses: its main MAC, the CDP device id when that is a valid
        /// MAC, and then either the interface-table MACs for SNMP devices (SysOID set) or the
        /// CLI-parsed interface MACs. With bTrimAndMakeLow each value is normalized first; MACs for
        /// which IgnoreMACAddress is true are then removed, along with duplicates.
        /// </summary>
        public static IEnumerable<string> GetMACAddresses(this NDEngine.General.Device device, bool bTrimAndMakeLow)
        {

            var main = device?.MACAddress;

            List<string> mac = string.IsNullOrEmpty(main) ? new List<string>() : new List<string> { main };


            var cdpId = device?.CDPDeviceId;

            if (cdpId.IsValidMAC())
            {
                // Both values are normalized before comparing, so "00:1A:2B:3C:4D:5E" and
                // "001a.2b3c.4d5e" count as the same and the CDP id is not added twice.
                if (main == null || TrimAndMakeLower(main) != TrimAndMakeLower(cdpId))
                {
                    mac.Add(device.CDPDeviceId);
                }
            }

            if (!string.IsNullOrEmpty(device.SysOID))
            {
                var value = Discovery.DbDal.GetAttrVal(device.Id, "1.3.6.1.2.1.2.2.1_1", -1);
                if (!string.IsNullOrEmpty(value))
                {
                    DataTable dataTable = JsonConvert.DeserializeObject<DataTable>(value);
                    if (dataTable != null)
                    {
                        foreach (DataRow row in dataTable.Rows)
                        {
                            // Column 6 of the stored interface table is read by position; rows
                            // whose MAC equals the main MAC as written are skipped.
                            var curMac = row[6] as string;
                            if (!string.IsNullOrEmpty(curMac)
                                && curMac != main)
                            {
                                mac.Add(curMac);
                            }
                        }

                    }
                }
            }
            else
            {
                // Devices without SysOID take MACs from the interfaces parsed out of their stored
                // CLI output instead.
                var dict = Discovery.DbDal?.GetCliData(device.Id, -1);
                if (dict != null && dict.Any())
                {
                    var parsedInterfaces = CLIParserHelper.GetInterfaces(dict);
                    if (parsedInterfaces != null)
                    {
                        mac.AddRange(parsedInterfaces.Where(c=>!string.IsNullOrEmpty(c.macAddress)).Select(c=>c.macAddress));
                    }
                }
            }
            // Without normalization, the same MAC written in two formats survives Distinct as two
            // entries.
            var withoutDups = bTrimAndMakeLow ? (mac.Select(cur => TrimAndMakeLower(cur))) : mac; ;
            return withoutDups.Where(cur=>!cur.IgnoreMACAddress()).Distinct();

        }
        /// <summary>
        /// Finds the child of an output device that has the discovered device's serial; a null
        /// root, no children or an empty serial gives null, and the first match wins.
        /// </summary>
        public static Child GetRepresentingChild(NDEngine.General.Device device, NDEngine.Output.Device root)
        {
            if (root == null)
            {
                return null;
            }
            var chidlren = root.children;
            if (chidlren == null)
            {
                return null;
            }

            return chidlren.FirstOrDefault(cur=>!string.IsNullOrEmpty(cur.serialNumber) && cur.serialNumber == device.SerialNumber);
        }
        /// <summary>
        /// Picks the output device that stands for the discovered device and lists the other
        /// devices for later processing. A serial match wins; without one, a Rootobject holding
        /// exactly one device uses that device and leaves the list empty. With several devices and
        /// no match, representedDevice is null and the list stays empty.
        /// </summary>
        public static void RetriveRepresentingDeviceAndPresentedList(NDEngine.General.Device device, Rootobject rootobject,  ref NDEngine.Output.Device representedDevice, List<NDEngine.Output.Device> delayedList)
        {
            delayedList.Clear();
            // Null Cis, null attributes and null devices are skipped by the null-conditional
            // chain.
            representedDevice = rootobject.cis?.Select(cur => cur?.attributes?.device)?.FirstOrDefault(cur => cur != null && cur.serialNumber == device.SerialNumber);
            if (representedDevice == null)
            {
                IEnumerable<NDEngine.Output.Device> firstArr = rootobject.cis?.Select(cur => cur?.attributes?.device)?.Where(cur => cur != null);
                if(firstArr != null && firstArr.Count() == 1)
                {
                    representedDevice = firstArr.FirstOrDefault();
                    return;
                }
            }

            if(representedDevice != null)
            {
                var tmp = representedDevice;
                // tmp is compared by reference, so every device except the chosen instance is
                // added, even one with the same serial.
                delayedList.AddRange(rootobject.cis?.Select(cur => cur?.attributes?.device)?.Where(cur => cur != null && cur != tmp));
            }
        }


        /// <summary>
        /// Returns serialNumber from a Device or a Child, or an empty string for other types and
        /// empty values; the name, model, type and description getters below follow the same
        /// pattern.
        /// </summary>
        public static string GetSerilaNumber(object obj)
        {
            var ret = (obj as NDEngine.Output.Device)?.serialNumber;

            if (!string.IsNullOrEmpty(ret))
            {
                return ret;
            }

            ret = (obj as Child)?.serialNumber;
            if (!string.IsNullOrEmpty(ret))
            {
                return ret;
            }
            return string.Empty;
        }

        /// <summary>
        /// Same lookup as GetSerilaNumber, for the name field.
        /// </summary>
        public static string GetName(object obj)
        {
            var ret = (obj as NDEngine.Output.Device)?.name;

            if (!string.IsNullOrEmpty(ret))
            {
                return ret;
            }

            ret = (obj as Child)?.name;
            if (!string.IsNullOrEmpty(ret))
            {
                return ret;
            }
            return string.Empty;
        }

        /// <summary>
        /// Same lookup as GetSerilaNumber, for productModel.
        /// </summary>
        public static string GetProductModel(object obj)
        {

            var ret = (obj as NDEngine.Output.Device)?.productModel;

            if (!string.IsNullOrEmpty(ret))
            {
                return ret;
            }

            ret = (obj as Child)?.productModel;
            if (!string.IsNullOrEmpty(ret))
            {
                return ret;
            }
            return string.Empty;
        }

        /// <summary>
        /// Same lookup for the type field; inside this class a call to GetType(obj) binds to this
        /// static helper, not to object.GetType.
        /// </summary>
        public static string GetType(object obj)
        {
            var ret = (obj as NDEngine.Output.Device)?.type;

            if (!string.IsNullOrEmpty(ret))
            {
                return ret;
            }

            ret = (obj as Child)?.type;
            if (!string.IsNullOrEmpty(ret))
            {
                return ret;
            }
            return string.Empty;
        }

        /// <summary>
        /// Same lookup as GetSerilaNumber, for description.
        /// </summary>
        public static string GetDescription(object obj)
        {
            var ret = (obj as NDEngine.Output.Device)?.description;

            if (!string.IsNullOrEmpty(ret))
            {
                return ret;
            }

            ret = (obj as Child)?.description;
            if (!string.IsNullOrEmpty(ret))
            {
                return ret;
            }
            return string.Empty;
        }
        /// <summary>
        /// Returns the children of a Device or a Child; null when the object is neither or has no
        /// children.
        /// </summary>
        public static IEnumerable<Child> GetChildren(object obj)
        {
            var ret = (obj as NDEngine.Output.Device)?.children;

            if (ret != null)
            {
                return ret;
            }

            ret = (obj as Child)?.children;
            return ret;
        }

        /// <summary>
        /// Joins the device's MACs with those of the INode mapped to child; the same
        /// bTrimAndMakeLow value goes to both, so both sides use one format before Distinct
        /// compares them.
        /// </summary>
        public static IEnumerable<string> GetMACAddressesEx(NDEngine.General.Device device, object child, Dictionary<object, INode> map, bool bTrimAndMakeLow)
        {
            var deviceAddresses = device != null ? GetMACAddresses(device, bTrimAndMakeLow) : null;
            var childAddresses = child != null && map != null && map.ContainsKey(child) ? map[child]?.GetMACAddresses(bTrimAndMakeLow) : null;
            List<string> all = new List<string>();
            if (deviceAddresses != null)
            {
                all.AddRange(deviceAddresses);
            }

            if (childAddresses != null)
            {
                all.AddRange(childAddresses);
            }

            return all.Distinct();
        }
        #region Privates

        /// <summary>
        /// Decides per property whether it is written, based on CliState.HasCLIDiData read when
        /// each object is serialized. customSNMPData on Output.Device is written only while the
        /// flag is false; Ci properties other than attributes are written only while it is true;
        /// the listed enrichment properties on any type are written only while it is true.
        /// </summary>
        public class ShouldSerializeContractResolver : DefaultContractResolver
        {
            /// <summary>
            /// One shared instance lets Json.NET reuse the contracts it caches per resolver; the
            /// flag is read inside the ShouldSerialize delegates, so caching does not freeze its
            /// value.
            /// </summary>
            public static readonly ShouldSerializeContractResolver Instance = new ShouldSerializeContractResolver();

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                if (property.DeclaringType == typeof(NDEngine.Output.Device) && property.PropertyName == "customSNMPData")
                {
                    // Matches on both declaring type and name, so a customSNMPData property on
                    // another type is unaffected.
                    property.ShouldSerialize = instance => !CliState.HasCLIDiData;
                }
                else if (property.DeclaringType == typeof(Ci))
                {
                    // The lambda captures property, so attributes is always written for Ci while
                    // every other Ci property follows the flag.
                    property.ShouldSerialize = instance => CliState.HasCLIDiData || property.PropertyName == "attributes";
                }
                else if (property.PropertyName == "lifeCycle" || property.PropertyName == "migrationDetail" || property.PropertyName == "securityAdvisory" ||
                         property.PropertyName == "suggestion" || property.PropertyName == "additionalMatch" || property.PropertyName == "fieldNotices" ||
                         property.PropertyName == "environment" || property.PropertyName == "contract")
                {
                    property.ShouldSerialize = instance => CliState.HasCLIDiData;
                }
                return property;
            }
        }

        /// <summary>
        /// Value object serialized by GenerateLinkKey into a dictionary key; the same addresses and
        /// interface keys always give the same JSON text.
        /// </summary>
        private class LinkKey
        {
            public string SA { get; set; }
            public string DA { get; set; }
            public InterfaceInfoBase SI { get; set; }
            public InterfaceInfoBase DI { get; set; }
        }

        /// <summary>
        /// Normalizes a MAC or similar string by removing spaces, tabs, colons, dots and dashes and
        /// lowering case. Example: "00:1A:2B:3C:4D:5E" and "001A.2B3C.4D5E" both become
        /// "001a2b3c4d5e". A null input throws from Trim, so callers must pass a string.
        /// </summary>
        public static string TrimAndMakeLower(this string cur)
        {
            return cur.Trim().Replace(" ", "").Replace("\t", "").Replace(":", "").Replace(".", "").Replace("-", "").ToLower();
        }

        /// <summary>
        /// Reads image, version and OS name from either software type; all three are reset to null
        /// first, so any other type, or null, leaves them null.
        /// </summary>
        public static void GetSoftwareParams(object sw, ref string imageName, ref string version, ref string osName)
        {
            imageName = null;
            version = null;
            osName = null;

            var oldSoftware = sw as Software;
            if (oldSoftware != null)
            {
                imageName = oldSoftware.imageName;
                version = oldSoftware.osVersion;
                osName  =oldSoftware.osName;
                return;
            }

            var newSoftware = sw as Software1;

            if(newSoftware != null)
            {
                imageName = newSoftware.imageName;
                version = newSoftware.osVersion;
                osName = newSoftware.osName;
                return;
            }
        }
        /// <summary>
        /// Reads the "AlternativeSKUInfo" value stored for the device by the private MIB helper.
        /// </summary>
        public static string GetAlternativeSKU(NDEngine.General.Device device)
        {
            return NDEngine.General.PrivateMIBMapping.PrivateMIBStateHelper.GetAlternativeData(device, "AlternativeSKUInfo");
        }

        /// <summary>
        /// Builds the flat attribute dictionary for a device. AddAttribute keeps the first value
        /// for a key and skips empty values, so insertion order sets precedence: fixed SNMP fields,
        /// custom values, custom tables as XML, serial and vendor fields, community, CLI-derived
        /// attributes, and finally cloud attributes. A custom attribute named like a later fixed
        /// key therefore wins over it.
        /// </summary>
        public static Dictionary<string, string> GetDXAttributes(NDEngine.General.Device device)
        {
            var ret = new Dictionary<string, string>();
            AddAttribute(ret, "SysDesc", device.Description);
            AddAttribute(ret, "SysName", device.Name);
            AddAttribute(ret, "SysObjId", device.SysOID);
            if(!string.IsNullOrEmpty(device.Location))
            {
                AddAttribute(ret, "Sys Location", device.Location);
            }
            if(!string.IsNullOrEmpty(device.SysOID))
            {
                // The SNMP address is added only for devices with a SysOID.
                AddAttribute(ret, "SNMP Address", device.IP.ToString());
            }

            // The date is added only for devices from the current discovery run and is formatted
            // in en-US as day, abbreviated month and four-digit year.
            if (device.RunId == DiscoveryManager.Inst.CurrentRunId)
            {
                AddAttribute(ret, "Last Modified", DateTime.Now.ToString("d MMM, yyyy", new System.Globalization.CultureInfo("en-US")));
            }
            var alternativeSKU = GetAlternativeSKU(device);
            if (!string.IsNullOrEmpty(alternativeSKU))
            {
                AddAttribute(ret, "SNMP Alternative SKU", alternativeSKU);
            }
            // Custom value attributes are stored under their key with the value prefix removed.
            var dict = Discovery.DbDal?.GetAttrByPrefix(device.Id, NDEngine.General.States.SNMPCustomStateHelper.AttrPrefixVAL, -1);
            if (dict != null)
            {
                foreach (var kvp in dict)
                {
                    AddAttribute(ret, kvp.Key.Remove(0, NDEngine.General.States.SNMPCustomStateHelper.AttrPrefixVAL.Length), kvp.Value);
                }
            }
            // Each custom table becomes one XML document stored under "@" plus the key without the
            // prefix; a table that fails to parse or convert is logged and skipped, and the other
            // tables still go through.
            var tableData = Discovery.DbDal?.GetAttrByPrefix(device.Id, NDEngine.General.States.SNMPCustomStateHelper.AttrPrefixTBL, -1);
            if (tableData != null)
            {
                foreach (var kvp in tableData)
                {
                    try
                    {
                        DataTable dataTable = JsonConvert.DeserializeObject<DataTable>(kvp.Value);
                        List<XElement> rowsList = new List<XElement>();
                        foreach (DataRow datarow in dataTable.Rows)
                        {
                            XElement xelement = new XElement("rowElem");
                            for (int i = 0; i < dataTable.Columns.Count; i++)
                            {
                                // Column "0" is renamed InstanceID, other columns keep their
                                // names, and every cell value passes through
                                // StringHelper.FixForDX; a null cell becomes a null string first.
                                xelement.Add(new XElement("cellElm",
                                                          new XAttribute("attrName", dataTable.Columns[i].ColumnName == "0" ? "InstanceID" : dataTable.Columns[i].ColumnName),
                                                          new XAttribute("attrVal", StringHelper.FixForDX(datarow[i]?.ToString()))
                                                         )
                                            );
                            }
                            rowsList.Add(xelement);
                        }

                        // Fixed layout: root ElterixML with version 1.0, a header with schemaType,
                        // and body/tableElm/rowsList holding one rowElem per row.
                        var root = new XElement("ElterixML",
                            new XAttribute("version", "1.0"),
                            new XElement("header", new XElement("schemaType") { Value = "Output Attribute XML header table" }),
                            new XElement("body", new XElement("tableElm", new XElement("rowsList", rowsList))));

                        AddAttribute(ret, "@" + kvp.Key.Remove(0, NDEngine.General.States.SNMPCustomStateHelper.AttrPrefixTBL.Length), root.ToString());
                    }
                    catch (Exception e)
                    {
                        _log?.Error(e.ToString());
                    }
                }
            }

            AddAttribute(ret, "Serial Number", device.SerialNumber);
            // The MAC-based vendor is added when it differs from the calculated vendor or when
            // there is no SNMP vendor.
            if (!string.IsNullOrEmpty(device.VendorByMAC))
            {
                if (device.VendorByMAC != device.CalculatedVendor || string.IsNullOrEmpty(device.Vendor))
                {
                    AddAttribute(ret, "Vendor by MAC", device.VendorByMAC);
                }
            }

            // The SNMP vendor takes the place of the CDP vendor; the CDP vendor is written only
            // when Vendor is empty.
            if (string.IsNullOrEmpty(device.Vendor))
            {
                if (!string.IsNullOrEmpty(device.VendorByCDP))
                {
                    AddAttribute(ret, "Vendor by CDP", device.VendorByCDP);
                }
            }
            else
            {
                AddAttribute(ret, "SNMP Vendor", device.Vendor);
            }

            if (!string.IsNullOrEmpty(device.SysOID))
            {
                // The credential text is added only for SNMP devices and only when the credential
                // model yields a non-empty string.
                var cliData = device.GetSnmpCredentialModel()?.GetString();
                if (!string.IsNullOrEmpty(cliData))
                {
                    AddAttribute(ret, "SNMP Community", cliData);
                }
            }
            // Flattens stored CLI data: the outer key is the command, and each inner entry pairs a
            // set of nodes with one output text. Each node gives one attribute named by its Name,
            // or by Pref plus "_" plus the command when Name is empty. Entries with a null name
            // are dropped, the rest are sorted by name, and the first value per name is kept.
            var cli = Discovery.DbDal?.GetCliDataEx(device.Id);
            if (cli != null)
            {
                foreach (var kvp in cli.SelectMany(pair => pair.Value.SelectMany(innerPair =>
                {
                    var list = innerPair.Key.Select(curNode =>
                    {
                        var name = curNode.Name;
                        if (string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(curNode.Pref))
                        {
                            // Example: a node with empty Name and Pref "CLI" under command "show
                            // version" gives the name "CLI_show version".
                            name = curNode.Pref + "_" + pair.Key;
                        }
                        var value = innerPair.Value;
                        // Only names containing CDS_CLI_ pass their value through FixForDX; other
                        // values are kept as stored.
                        if (name != null && name.Contains("CDS_CLI_"))
                        {
                            value = StringHelper.FixForDX(value);
                        }
                        return new
                        {
                            attrName = name,
                            attrVal = value
                        };
                    }).ToList();
                    // The running configuration is also stored as "Configuration File" with its
                    // raw text, unless a node already produced that name.
                    if (pair.Key == "show running-config" && !list.Any(cur1 => cur1.attrName == "Configuration File"))
                    {
                        list.Add(new
                        {
                            attrName = "Configuration File",
                            attrVal = innerPair.Value
                        });
                    }
                    return list;
                })).Where(cur => cur.attrName != null).OrderBy(cur => cur.attrName))
                {
                    AddAttribute(ret, kvp.attrName, kvp.attrVal);
                }
            }

            // Cloud attributes are added last, after every fixed and CLI-derived key.
            var cloudManagedDevice = device.GetMatchedCloudManagedDevice();
            if (cloudManagedDevice != null)
            {
                cloudManagedDevice.FillDXAttrs(ret);
            }

            return ret;
        }

        /// <summary>
        /// Adds only non-empty keys with non-empty values and never overwrites, so the first writer
        /// of a key wins.
        /// </summary>
        private static void AddAttribute(Dictionary<string, string> ret, string key, string val)
        {
            if (!string.IsNullOrEmpty(key) && !string.IsNullOrEmpty(val)
                 && !ret.ContainsKey(key))
            {
                ret[key] = val;
            }
        }

        public static IEnumerable<string> GetAllAddressesWithMask(NDEngine.General.Device device)
        {
            var unknown = "Unknown";
            bool bMainIPFound = false;
            bool bSnmp = false;
            var table = Discovery.DbDal?.LoadIpAddresses(device.Id);
            if (table != null)
            {
                foreach (DataRow row in table.Rows)
                {
                    var addr = row[0] as string;
                    var mask = row[1] as string;
                    // Comparison is by exact string against the device IP, so the main address is
                    // recognized only when written the same way.
                    var bMain = addr == device.IP.ToString();
                    if (bMain)
                    {
                        bMainIPFound = true;
                    }
                    if (!string.IsNullOrEmpty(addr) && !string.IsNullOrEmpty(mask))
                    {
                        if (mask == "0.0.0.0")
                        {
                            mask = unknown;
                        }
                        bSnmp = true;
                        yield return addr.ToAddressWithMaskString(mask);
                    }
                }
            }

            // bSnmp becomes true only when a stored row had both address and mask, so a table of
            // incomplete rows still falls through to CLI data.
            if (!bSnmp)
            {

                var dict = Discovery.DbDal?.GetCliData(device.Id, -1);
                if (dict != null && dict.Any())
                {
                    var parsedInterfaces = CLIParserHelper.GetInterfaces(dict);
                    if (parsedInterfaces != null)
                    {
                        foreach (var cur in parsedInterfaces.Where(c=>c.ipAddresses != null))
                        {
                            foreach (var ip in cur.ipAddresses)
                            {
                                var arr = ip.Split('/');
                                if (arr != null && arr.Count() == 2)
                                {
                                    var bTheMain = arr[0] == device.IP.ToString();
                                    if (bTheMain)
                                    {
                                        bMainIPFound = true;
                                    }

                                    if(arr[1] == "0.0.0.0")
                                    {
                                        yield return arr[0].ToAddressWithMaskString(unknown);
                                    }
                                    else
                                    {
                                        yield return ip;
                                    }
                                  
                                }
                            }
                        }
                    }
                }
            }

            if (!bMainIPFound)
            {
                yield return device.IP.ToString().ToAddressWithMaskString(unknown);
            }
        }

        /// <summary>
        /// Groups each stored address-with-mask and its nodes by computed subnet, giving one Subnet
        /// per distinct subnet with all connecting endpoints. Entries whose subnet cannot be
        /// computed are dropped. With bTakeMainAddress each endpoint also gets its node's main
        /// address from DeviceList; otherwise MainAddress is null. A null DAL gives null, and the
        /// query runs lazily when enumerated.
        /// </summary>
        public static IEnumerable<Subnet> GetAllSubnets(bool bTakeMainAddress)
        {
     
            var noodeToMainIP = bTakeMainAddress ? DeviceList.Inst?.GetNodeIdToAdress() : null;
            return Discovery.DbDal?.AddressMaskToNodesToNodes()?.Select(cur => new { subnet = cur.Key.GetSubnetAddress(true), pair = cur })
                                .Where(cur=>cur.subnet != null)
                                .GroupBy(cur => cur.subnet.Item1.ToAddressWithMaskString(cur.subnet.Item2))
                                .Select(group => new Subnet
                                {
                                    Address = group.FirstOrDefault()?.subnet?.Item1,
                                    Mask = group.FirstOrDefault()?.subnet?.Item2,
                                    EndPoints = group.SelectMany(cur1 => cur1.pair.Value.Select(cur2 =>
                                    {
                                        IPAddress add = null;
                                        // Nodes missing from the main-address map get a null
                                        // MainAddress instead of throwing.
                                        if (noodeToMainIP == null || !noodeToMainIP.TryGetValue(cur2, out add))
                                        {
                                            add = null;
                                        }
                                        return new SubnetEndPoint { NodeId = cur2, ConnectingAddressWithMask = cur1.pair.Key, MainAddress = add?.ToString() };
                                    }))
                                });

        }

        /// <summary>
        /// Maps each interface MAC, in sync form, to every node and interface index where it
        /// appears; column "6" holds the MAC and column "1" the index. Empty MACs and the all-zero
        /// MAC are skipped. A MAC found on several nodes keeps every entry in table order, and
        /// callers use the first.
        /// </summary>
        private static Dictionary<string, List<Tuple<int, string>>> GenerateMACToIntf(Dictionary<int, DataTable> interfaces
            )
        {
            Dictionary<string, List<Tuple<int, string>>> macToIntf = new Dictionary<string, List<Tuple<int, string>>>();

            foreach (var interfaceKp in interfaces)
            {
                foreach (DataRow row in interfaceKp.Value.Rows)
                {
                    var mac = (row["6"] as string)?.ToSyncMACAddress();
                    var name = row["1"] as string;
                    List<Tuple<int, string>> list = null;
                    if (!string.IsNullOrEmpty(mac) && mac != "00 00 00 00 00 00")
                    {
                        if (!macToIntf.TryGetValue(mac, out list))
                        {
                            list = new List<Tuple<int, string>>();
                            macToIntf.Add(mac, list);
                        }
                        list.Add(new Tuple<int, string>(interfaceKp.Key, name));
                    }

                }
            }
            return macToIntf;
        }

        /// <summary>
        /// Adds context data to an interface that has an index: VLAN ids, copies of container,
        /// parent and current search nodes, and SNMP addresses for that index. Without an index or
        /// context nothing changes. The current node is copied only when the search node's
        /// InterfaceId equals the interface index as text.
        /// </summary>
        private static void UpdateInteface(int nodeId, InterfaceInfo interfaceInfo, ExportContext exportContext)
        {
            if (interfaceInfo != null && exportContext != null)
            {
                if (interfaceInfo.InterfaceIndex.HasValue)
                {
                    interfaceInfo.VlanIds = exportContext.GetVlanIds(nodeId, interfaceInfo.InterfaceIndex.Value);

                    var interfaceNode = exportContext?.GetInterfaceSearchNodes(nodeId)?.FindIntefaceSeachNode(interfaceInfo.InterfaceIndex.Value.ToString());
                    if (interfaceNode != null)
                    {
                        // Nodes are copied with Clone so the link output holds separate objects
                        // from the context's search tree.
                        interfaceInfo.Container = interfaceNode.ContainerNode?.Clone();
                        interfaceInfo.Parent = interfaceNode.ParentNode?.Clone();
                        if (interfaceNode.InterfaceId == interfaceInfo.InterfaceIndex.ToString())
                        {
                            interfaceInfo.Current = interfaceNode.CurrentNode?.Clone();
                        }

                    }


                    Dictionary<string, List<string>> snmpAddresesPerIntfId = null;
                    List<string> ips = null;
                    // Addresses are looked up by node id, then by interface index text; when
                    // either is missing, ipAddresses keeps its earlier value.
                    if (exportContext.SnmpAddreses != null && exportContext.SnmpAddreses.TryGetValue(nodeId, out snmpAddresesPerIntfId))
                    {
                        if (snmpAddresesPerIntfId.TryGetValue(interfaceInfo.InterfaceIndex.ToString(), out ips))
                        {
                            interfaceInfo.ipAddresses = ips?.ToArray();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Finds the discovered device for a cloud device by looking its MatchIPAddress and then
        /// its LanIP up in the IP-keyed device dictionary; the first device under the first
        /// matching key is returned, and null when nothing matches.
        /// </summary>
        private static NDEngine.General.Device GetRelatedDevice(Dictionary<string, IEnumerable<NDEngine.General.Device>> dict, CloudManagedDevice cloudManagedDevice)
        {
            if(cloudManagedDevice == null)
            {
                return null;
            }
            IEnumerable<NDEngine.General.Device> relatedDevices = null;
            if (dict != null)
            {
                if (!string.IsNullOrEmpty(cloudManagedDevice?.MatchIPAddress?.ToString()))
                {
                    if (dict.TryGetValue(cloudManagedDevice?.MatchIPAddress?.ToString(), out relatedDevices))
                    {
                        var device = relatedDevices?.FirstOrDefault();
                        if (device != null)
                        {
                            return device;
                        }
                    }
                }

                if (!string.IsNullOrEmpty(cloudManagedDevice?.LanIP))
                {
                    if (dict.TryGetValue(cloudManagedDevice?.LanIP, out relatedDevices))
                    {
                        var device = relatedDevices?.FirstOrDefault();
                        if (device != null)
                        {
                            return device;
                        }
                    }
                }
            }
           return null;
        }
        /// <summary>
        /// Builds the link list for all nodes. Node-to-address and address-to-node maps come from
        /// the IP dictionary plus all stored node addresses. Expansion-table rows then give links
        /// by method, followed by the LLDP, stack, VSS, cloud and context passes. Every pass writes
        /// into searched, keyed by GenerateLinkKey, so the same link found twice is merged into one
        /// ConnectivityNode with one entry per method.
        /// </summary>
        internal static Connectivity GetConnectvity(Dictionary<string, IEnumerable<NDEngine.General.Device>> dict, ExportContext exportContext, IEnumerable<string> methods)
        {
            // Each node's addresses keep the IP dictionary's order; the first entry becomes the
            // address used for the node in every link.
            var nodeIdToAddress = dict.Select(ip => ip.Value.Select(cur1 => new { cur1.Id, Add = ip.Key }))
                .SelectMany(cur => cur).GroupBy(cur => cur.Id).
                ToDictionary(cur => cur.Key, cur => cur.Select(cur1 => cur1.Add).ToList());

            var addressToNode = DeviceList.Inst.GetAllDevicesPerIP().ToDictionary(cur => cur.Key, cur => cur.Value.Select(cur1 => cur1.Id).ToList());

            foreach (var ip in Discovery.DbDal.GetAllAdresesForNodes())
            {
                foreach (var cur in ip.Value.Where(cur => cur.Item1 != "127.0.0.1" && (cur.Item1 == null || !cur.Item1.Contains("128.0.0")) && !cur.Item1.IsLoopback()))
                {
                    List<int> nodeIds = null;
                    if (!addressToNode.TryGetValue(cur.Item1, out nodeIds))
                    {
                        nodeIds = new List<int>();
                        addressToNode[cur.Item1] = nodeIds;
                    }
                    // Stored addresses are appended after the dictionary ones, so they never
                    // replace a node's first address.
                    if (!nodeIds.Contains(ip.Key))
                    {
                        nodeIds.Add(ip.Key);
                    }

                    List<string> addresses = null;
                    if (!nodeIdToAddress.TryGetValue(ip.Key, out addresses))
                    {
                        addresses = new List<string>();
                        nodeIdToAddress[ip.Key] = addresses;
                    }
                    if (!addresses.Contains(cur.Item1))
                    {
                        addresses.Add(cur.Item1);
                    }
                }
            }

            var interfaces = exportContext?.InterfacesDT;
            // LLDP structures are built only when LLDP is requested and interface tables exist;
            // macToIntf and portsToIntf depend on the LLDP map, so they are null without it.
            var lldpMap = (methods == null || methods.Contains("LLDP")) && interfaces != null ? GetLLDPCompounds() : null;
            var macToIntf = lldpMap != null && interfaces != null ? GenerateMACToIntf(interfaces) : null;
            var portsToIntf = lldpMap != null && interfaces != null ? GetAllPortsToInterfaceMap() : null;
            var arpMacToIntfPerNode = new Dictionary<int, Dictionary<string, string>>();
            var searched = new Dictionary<string, ConnectivityNode>();

            using (var table = Discovery.DbDal?.LoadExpansionTable())
            {
                // Without an expansion table the method returns null, and StoreJsonsInFolder then
                // writes no connectivity file.
                if (table == null)
                {
                    return null;
                }

                if (table != null)
                {
                    foreach (DataRow row in table.Rows)
                    {
                        // Column 0 must hold a boxed Int64; the double cast throws
                        // InvalidCastException for any other stored type.
                        int nodeId = (int)(long)row[0];

                        List<string> ips;
                        if (nodeIdToAddress.TryGetValue(nodeId, out ips))
                        {
                            // Nodes with no known address are skipped, because every link endpoint
                            // is identified by its first address.
                            var ip = ips?.FirstOrDefault();

                            if (!string.IsNullOrEmpty(ip))
                            {
                                DiscoveryManager.Inst?.ProgessEvent?.Invoke("Generate links for " + ip);
                                string method = row[1] as string;

                                if (!string.IsNullOrEmpty(method))
                                {
                                    // A null methods list accepts every method; otherwise a row
                                    // whose method is not listed is skipped before its blob is
                                    // parsed.
                                    if (methods == null || methods.Contains(method))
                                    {
                                        var blob = row[2] as string;

                                        if (!string.IsNullOrEmpty(blob))
                                        {
                                            using (var expansionTable = JsonConvert.DeserializeObject<DataTable>(blob))
                                            {
                                                if (expansionTable != null)
                                                {
                                                    foreach (DataRow expansionRow in expansionTable.Rows)
                                                    {
                                                        string connectedAddress = null;
                                                        InterfaceInfo cdpSourceinterfaceInfo = null;
                                                        InterfaceInfo cdpDestInterfaceInfo = null;
                                                        // Each method extracts the connected address from
                                                        // its row in its own way; only CDP also supplies
                                                        // source and destination interfaces, and an unlisted
                                                        // method leaves the address null so the row adds
                                                        // nothing.
                                                        switch (method)
                                                        {
                                                            case "ARP":
                                                                // Add the mac address to the arpMacToIntfPerNode dictionary
                                                                Dictionary<string, string> arpDict = null;
                                                                // ARP rows also record, per node, which source
                                                                // interface id each MAC was seen on; the first
                                                                // interface per MAC is kept.
                                                                if (!arpMacToIntfPerNode.TryGetValue(nodeId, out arpDict))
                                                                {
                                                                    arpDict = new Dictionary<string, string>();
                                                                    arpMacToIntfPerNode.Add(nodeId, arpDict);
                                                                }
                                                                var sourceInfId = expansionRow["1"] as string;
                                                                var arpMac = (expansionRow["2"] as string)?.ToSyncMACAddress();

                                                                // Add map entry
                                                                if (arpMac != null && !arpDict.ContainsKey(arpMac) && sourceInfId != null)
                                                                {
                                                                    arpDict[arpMac] = sourceInfId;
                                                                }

                                                                connectedAddress = ArpExpansionState.ExtractIPAddress(expansionRow);
                                                                break;
                                                            case "CDP":
                                                                connectedAddress = CDPExpansionState.ExtractIPAddress(expansionRow, ref cdpSourceinterfaceInfo, ref cdpDestInterfaceInfo);
                                                                break;
                                                            case "Route":  // Add route table to connectivity
                                                                connectedAddress = RouteTbExpansionState.ExtractIPAddress(expansionRow);
                                                                break;
                                                            case "BNS_AP":  // Add BNS_AP forwarding table to connectivity
                                                                connectedAddress = BNSAPTblSnmpState.ExtractIPAddress(expansionRow);
                                                                break;
                                                            default:
                                                                break;
                                                        }


                                                        if (!string.IsNullOrEmpty(connectedAddress))
                                                        {
                                                            List<int> destIds = null;
                                                            // The connected address is resolved to nodes through
                                                            // addressToNode; the first node other than the
                                                            // source is taken, and 0, the default for an empty
                                                            // search, means no destination.
                                                            if (addressToNode.TryGetValue(connectedAddress, out destIds))
                                                            {
                                                                var destId = destIds.FirstOrDefault(cur => cur != nodeId);
                                                                if (destId != 0)
                                                                {
                                                                    List<string> destips = null;

                                                                    // The destination must also have a known address,
                                                                    // since links are keyed and labelled by node
                                                                    // addresses.
                                                                    if (nodeIdToAddress.TryGetValue(destId, out destips))
                                                                    {
                                                                        var destip = destips?.FirstOrDefault();
                                                                        if (!string.IsNullOrEmpty(destip))
                                                                        {
                                                                            // Interface details are filled only for CDP rows
                                                                            // with interface data and only when interface tables
                                                                            // exist; any other case goes to the else branch and
                                                                            // the link has no interfaces.
                                                                            if (cdpSourceinterfaceInfo != null && destips != null && interfaces != null)
                                                                            {

                                                                                DataTable interfacesDT = null;
                                                                                if (interfaces.TryGetValue(nodeId, out interfacesDT))
                                                                                {
                                                                                    foreach (DataRow cur in interfacesDT.Rows)
                                                                                    {
                                                                                        // The source interface row is found by matching
                                                                                        // column 1 to the CDP interface index as text; its
                                                                                        // name, row fields and context data are copied in.
                                                                                        if (cur[1] as string == cdpSourceinterfaceInfo.InterfaceIndex.ToString())
                                                                                        {
                                                                                            cdpSourceinterfaceInfo.InterfaceName = cur[2] as string;

                                                                                            UpdateInterfaceFromRow(cdpSourceinterfaceInfo, cur);

                                                                                            UpdateInteface(nodeId, cdpSourceinterfaceInfo, exportContext);
                                                                                            break;
                                                                                        }
                                                                                    }
                                                                                }
                                                                                interfacesDT = null;
                                                                                if (interfaces.TryGetValue(destId, out interfacesDT))
                                                                                {
                                                                                    bool bInterfaceFound = false;
                                                                                    foreach (DataRow cur in interfacesDT.Rows)
                                                                                    {
                                                                                        var curIfaceName = cur[2] as string;
                                                                                        // The destination interface row is found by name in
                                                                                        // column 2, and the index from column 1 is copied
                                                                                        // when it parses.
                                                                                        if (curIfaceName == cdpDestInterfaceInfo.InterfaceName)
                                                                                        {
                                                                                            int intfIndex = -1;
                                                                                            if (int.TryParse(cur[1] as string, out intfIndex))
                                                                                            {
                                                                                                cdpDestInterfaceInfo.InterfaceIndex = intfIndex;
                                                                                            }

                                                                                            UpdateInterfaceEx(destId, exportContext, cur, cdpDestInterfaceInfo);

                                                                                            bInterfaceFound = true;

                                                                                            break;
                                                                                        }
                                                                                    }
                                                                                    // When no row has the destination's name, the LLDP
                                                                                    // port data is tried; that call may replace or clear
                                                                                    // cdpDestInterfaceInfo.
                                                                                    if (!bInterfaceFound && lldpMap != null && portsToIntf != null)
                                                                                    {
                                                                                        HandleInterfaceInfoByLLDP(lldpMap, portsToIntf, interfaces, destId, interfacesDT, cdpDestInterfaceInfo.InterfaceName, null, null, null, exportContext, ref cdpDestInterfaceInfo);
                                                                                    }
                                                                                }
                                                                            }
                                                                            else
                                                                            {
                                                                                // Clearing both makes the key depend only on
                                                                                // addresses, so rows without interface data merge
                                                                                // into one link per address pair.
                                                                                cdpSourceinterfaceInfo = null;
                                                                                cdpDestInterfaceInfo = null;
                                                                            }
                                                                            ConnectivityNode searchResult = null;
                                                                            string key = ip.CompareTo(destip) < 0 ? GenerateLinkKey(ip, cdpSourceinterfaceInfo, destip, cdpDestInterfaceInfo ) : GenerateLinkKey(destip, cdpDestInterfaceInfo , ip, cdpSourceinterfaceInfo);
                                                                            
                                                                            // The first row that creates a link fixes its source
                                                                            // and destination; rows found later from the other
                                                                            // side only add methods.
                                                                            if (!searched.TryGetValue(key, out searchResult))
                                                                            {
                                                                                searchResult = new ConnectivityNode { SourceIP = ip, DestinationIP = destip, SourceNodeId = nodeId, DestNodeId = destId };
                                                                                searched[key] = searchResult;
                                                                            }
                                                                            AddSimpleKey(searched, nodeId, destId);

                                                                            // Add to Methods
                                                                            var curType = searchResult.Types?.FirstOrDefault(cur => cur.Method == method);
                                                                            // One type entry per method; when the method is
                                                                            // already recorded, the interfaces of later rows are
                                                                            // ignored.
                                                                            if (curType == null)
                                                                            {
                                                                                if (searchResult.Types == null)
                                                                                {
                                                                                    searchResult.Types = new List<ConectivityType>();
                                                                                }

                                                                                curType = new ConectivityType { Method = method, SourceInterface = cdpSourceinterfaceInfo, DestinationInterface = cdpDestInterfaceInfo };
                                                                                searchResult.Types.Add(curType);
                                                                            }


                                                                        }
                                                                    }
                                                                }

                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // LLDP runs after the expansion rows so it can skip links that already have CDP, LLDP
            // or BRIDGE types.
            if (lldpMap != null && interfaces != null)
            {
                HandleLLDPLinks(interfaces, nodeIdToAddress, addressToNode, lldpMap, macToIntf, portsToIntf, searched, exportContext);
            }
            if (interfaces != null)
            {
                // Handle Stack Links
                var stackLinks = GetStackLinks();
                // Stack and VSS links need interface tables to resolve interface names, so both
                // passes are skipped when interfaces is null.
                if (stackLinks != null && stackLinks.Any())
                {
                    CreateStackLinks(interfaces, exportContext, nodeIdToAddress, stackLinks, searched);
                }
            }

            if (interfaces != null)
            {
                // Handle VSS Links
                var vssLinks = GetVSSLinks();
                if (vssLinks != null && vssLinks.Any())
                {
                    CreateVSSLinks(interfaces, exportContext, nodeIdToAddress, vssLinks, searched);
                }
            }
            // Cloud LLDP/CDP data is read directly from the DB and processed even when the
            // expansion-table passes found nothing.
            var cloudlldpMap = Discovery.DbDal.GetMerakiRestAPIForUrlPostfixMap("lldpCdp", -1);
            if (cloudlldpMap != null)
            {
                CreateLinksForCloudDevices(dict, interfaces, exportContext, macToIntf, portsToIntf, searched, cloudlldpMap);
            }
            // Context links run last, so a link already found by any earlier pass keeps its
            // earlier type.
            CreateLinksForTheContext(interfaces, exportContext, addressToNode, macToIntf, portsToIntf, searched);

            // Null values are dropped; every surviving ConnectivityNode is a link whether it has
            // one method or several.
            return new Connectivity { Links = searched.Values.Where(cur => cur != null) };
        }

        /// <summary>
        /// Adds links reported by the ExportContext per source node. The destination is found by IP
        /// through addressToNode, or else by MAC through GetDeviceForMAC; links to the same device
        /// or with no device are skipped. Both interfaces are resolved with CreateInterfaceInfo,
        /// and a type is added only when the link has none yet.
        /// </summary>
        private static void CreateLinksForTheContext(Dictionary<int, DataTable> interfaces, ExportContext exportContext,
                                                     Dictionary<string, List<int>> addressToNode,
                                                     Dictionary<string, List<Tuple<int, string>>> macToIntf,
                                                     Dictionary<int, Dictionary<string, string>> portsToIntf
                                                     , Dictionary<string, ConnectivityNode> searched)
        {
            if (exportContext?.Connectivities != null)
            {
                foreach (var cur in exportContext?.Connectivities?.Where(c => c.Value != null))
                {
                    var sourceId = cur.Key;
                    var sourceDevice = DeviceList.Inst?.FindById(sourceId);
                    if(sourceDevice != null)
                    {
                        foreach (var conNode in cur.Value)
                        {
                            NDEngine.General.Device destDevice = null;
                            var destIp = conNode.IP;
                            if (!string.IsNullOrEmpty(destIp))
                            {
                                List<int> destNodes = null;
                                if (addressToNode.TryGetValue(destIp, out destNodes) && destNodes.Any())
                                {
                                    // Only the first node listed for the destination IP is used.
                                    destDevice = DeviceList.Inst?.FindById(destNodes.FirstOrDefault());
                                }
                            }
                            var destMAC = conNode.GetMAC();
                            if (destDevice == null && destMAC != null)
                            {
                                destDevice = GetDeviceForMAC(macToIntf, exportContext, destMAC);
                            }

                            // Links whose destination is the source device are dropped, compared
                            // by reference.
                            if (destDevice != null && destDevice != sourceDevice)
                            {
                                var destId = destDevice.Id;
                                var sourceIntfInfo = CreateInterfaceInfo(conNode.SourceIntefaceName, null, null, sourceDevice, interfaces, exportContext, portsToIntf);
                                var destIntfInfo = CreateInterfaceInfo(conNode.DestIntefaceName, destMAC, null, destDevice, interfaces, exportContext, portsToIntf);
                                if (sourceIntfInfo != null && destIntfInfo != null)
                                {
                                    var sourceDeviceIpLoc = sourceDevice.IP?.ToString();
                                    var destDeviceIpLoc = destDevice.IP?.ToString();
                                    var method = conNode.Method;
                                    ConnectivityNode searchResult = null;

                                    // Keys use the devices' IP strings in the same order rule as
                                    // the other passes, so a context link matching an earlier link
                                    // merges into it.
                                    string key = sourceDeviceIpLoc.CompareTo(destDeviceIpLoc) < 0 ? GenerateLinkKey(sourceDeviceIpLoc, sourceIntfInfo, destDeviceIpLoc, destIntfInfo) : GenerateLinkKey(destDeviceIpLoc, destIntfInfo, sourceDeviceIpLoc, sourceIntfInfo);


                                    if (!searched.TryGetValue(key, out searchResult))
                                    {
                                        searchResult = new ConnectivityNode { SourceIP = sourceDeviceIpLoc, DestinationIP = destDeviceIpLoc, SourceNodeId = sourceId, DestNodeId = destId };
                                        searched[key] = searchResult;
                                    }
                                    AddSimpleKey(searched, sourceId, destId);

                                    // Add to Methods
                                    var curType = searchResult.Types?.FirstOrDefault();
                                    // Only a link with no types gets this method; an existing link
                                    // of any type keeps its types unchanged.
                                    if (curType == null)
                                    {
                                        if (searchResult.Types == null)
                                        {
                                            searchResult.Types = new List<ConectivityType>();
                                        }

                                        curType = new ConectivityType { Method = method, SourceInterface = sourceIntfInfo, DestinationInterface = destIntfInfo };
                                        searchResult.Types.Add(curType);
                                    }
                                }

                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unless the AllowDuplicationBridgeLink setting is on, keeps one node per source interface
        /// name: the last one in list order. Example: entries for Gi1/0/1 from neighbor A and then
        /// B leave only B. A null list gives null.
        /// </summary>
        public static List<ConnetivitySearchNode> FilterSearchNodes(this List<ConnetivitySearchNode> list)
        {
            if(AllowDuplicationBridgeLink())
            {
                return list;
            }
            return list?.GroupBy(c => c.SourceIntefaceName)?.Select(c => c.LastOrDefault())?.ToList();
        }
        /// <summary>
        /// Turns cloud LLDP/CDP data into links. Each map key ends with "/lldpCdp" after a serial
        /// path segment; the source cloud device is looked up by that serial among devices passing
        /// IsImpExp. Each port in the JSON names a neighbor, resolved to a discovered and/or cloud
        /// device, and a link is added with CDP or LLDP as its method. A failure in one entry is
        /// logged and the next entry is processed.
        /// </summary>
        private static void CreateLinksForCloudDevices(Dictionary<string, IEnumerable<NDEngine.General.Device>> dict, Dictionary<int, DataTable> interfaces, ExportContext exportContext,
                                               Dictionary<string, List<Tuple<int, string>>> macToIntf,
                                               Dictionary<int, Dictionary<string, string>> portsToIntf
                                               , Dictionary<string, ConnectivityNode> searched
                                               , Dictionary<string, string> cloudlldpMap)
        {
            foreach (var cur in cloudlldpMap)
            {
                var end = cur.Key.LastIndexOf("/lldpCdp");
                if (end > 0)
                {

                    var lastIndex = cur.Key.Substring(0, end).LastIndexOf("/");
                    if (lastIndex > 0)
                    {
                        // Example: a key ".../devices/ABC123/lldpCdp" gives the serial "ABC123".
                        var curSerial = cur.Key.Substring(lastIndex + 1, end - lastIndex - 1);
                        if (!string.IsNullOrEmpty(curSerial))
                        {

                            var sourceCD = CloudManagedDeviceList.Inst?.GetByStrIndex(CloudManagedDeviceIndexedList.StringIndexType.SerialNumber, curSerial)?.FirstOrDefault(c => c.IsImpExp());
                            if (sourceCD != null)
                            {
                                DiscoveryManager.Inst?.ProgessEvent?.Invoke("Generate links for " + sourceCD.MACAddress);

                                try
                                {
                                    var info = Newtonsoft.Json.JsonConvert.DeserializeObject< CDPLLDPInfo>(cur.Value);
                                    if (info?.ports != null && info?.ports.Count > 0)
                                    {
                                        // The source's discovered device may be null; the source
                                        // interface is then built from the port name and MAC
                                        // alone.
                                        var sourceDevice = GetRelatedDevice(dict, sourceCD);
                                        foreach (var port in info.ports.Values)
                                        {
                                            var dest = GetDeviceFromCloudCDPLLDP(dict, port, macToIntf, exportContext, sourceCD);
                                            // Ports whose neighbor resolves to neither a
                                            // discovered nor a cloud device are skipped.
                                            if ((dest?.Item1 == null) && (dest?.Item2 == null))
                                                continue;
                                            // Skips a port whose neighbor is the source cloud
                                            // device itself; a null neighbor cloud device passes
                                            // this test.
                                            if (dest?.Item2 != sourceCD)
                                            {
                                                // The CDP source port is preferred and the LLDP one
                                                // used only when CDP gives none.
                                                var sourcePortName = port?.cdp?.sourcePort;
                                                if(sourcePortName == null)
                                                {
                                                    sourcePortName = port?.lldp?.sourcePort;
                                                }
                                                var sourceIntfInfo = CreateInterfaceInfo(sourcePortName, null, info.sourceMac, sourceDevice, interfaces, exportContext, portsToIntf);

                                                // The method is CDP when CDP gives a remote port id
                                                // and LLDP otherwise; the same choice picks the
                                                // remote port name.
                                                var method = "CDP";
                                                var destPort = port?.cdp?.portId;
                                                if (string.IsNullOrEmpty(destPort))
                                                {
                                                    method = "LLDP";
                                                    destPort = port?.lldp?.portId;
                                                }
                                                // The neighbor interface is matched by the MAC taken
                                                // from the port data, then by the cloud neighbor's
                                                // MAC as root MAC, then by port name.
                                                var destIntfInfo = CreateInterfaceInfo(destPort, dest?.Item3, dest?.Item2?.MACAddress?.ToSyncMACAddress(), dest.Item1, interfaces, exportContext, portsToIntf);
                                                if (destIntfInfo != null && sourceIntfInfo != null)
                                                {
                                                    string srcIP = null;
                                                    string srcMac = null;
                                                    string destIP = null;
                                                    string destMac = null;
                                                    int sourceId;
                                                    int destId;
                                                    // Each endpoint is keyed by its IP when known and by
                                                    // its MAC otherwise, so devices known only from the
                                                    // cloud still get stable keys.
                                                    ExtractEndpoitParams(sourceCD, sourceDevice, out srcIP, out sourceId, out srcMac, out var srcAddress);
                                                    ExtractEndpoitParams(dest?.Item2, dest.Item1, out destIP, out destId, out destMac, out var destAddress);

                                                    ConnectivityNode searchResult = null;

                                                    // Uses the same smaller-first order as the other
                                                    // passes, here on the IP-or-MAC endpoint strings.
                                                    string key = srcAddress.CompareTo(destAddress) < 0 ? GenerateLinkKey(srcAddress, sourceIntfInfo, destAddress, destIntfInfo) : GenerateLinkKey(destAddress, destIntfInfo, srcAddress, sourceIntfInfo);

                                                    if (!searched.TryGetValue(key, out searchResult))
                                                    {
                                                        searchResult = new ConnectivityNode { SourceIP = srcIP, SourceMAC = srcMac, DestinationIP = destIP, DestinationMAC = destMac, SourceNodeId = sourceId, DestNodeId = destId };
                                                        searched[key] = searchResult;
                                                    }
                       
                                                    // Add to Methods
                                                    var curType = searchResult.Types?.FirstOrDefault();
                                                    // A type is added only to links with none, so a link
                                                    // first found by another pass keeps its existing
                                                    // type.
                                                    if (curType == null)
                                                    {
                                                        if (searchResult.Types == null)
                                                        {
                                                            searchResult.Types = new List<ConectivityType>();
                                                        }

                                                        curType = new ConectivityType { Method = method, SourceInterface = sourceIntfInfo, DestinationInterface = destIntfInfo };
                                                        searchResult.Types.Add(curType);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                catch(Exception e)
                                {
                                    _log.Error(e.ToString());
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets one endpoint's IP, node id, MAC and key address. The IP comes from the discovered
        /// device, or else the cloud LanIP; node id is 0 without a discovered device; the MAC is
        /// the cloud MAC in sync form; the key address is the IP, or the MAC when there is no IP.
        /// </summary>
        private static void ExtractEndpoitParams(CloudManagedDevice sourceCD, NDEngine.General.Device srcDev, out string srcIP, out int nodeId, out string srcMac, out string srcAddress)
        {
            srcIP = srcDev?.IP?.ToString();
            if (string.IsNullOrEmpty(srcIP))
            {
                srcIP = sourceCD?.LanIP;
            }

            nodeId = srcDev?.Id ?? 0;
            srcMac = sourceCD?.MACAddress?.ToSyncMACAddress();
            srcAddress = !string.IsNullOrEmpty(srcIP) ? srcIP : srcMac;
        }

        /// <summary>
        /// Resolves an interface on a known device through its interface table and the context;
        /// with no device it returns a bare InterfaceInfo carrying just the port name and MAC.
        /// </summary>
        private static InterfaceInfo CreateInterfaceInfo(string portName, string mac, string rootMAC, NDEngine.General.Device device, Dictionary<int, DataTable> interfaces, ExportContext exportContext, Dictionary<int, Dictionary<string, string>> portsToIntf)
        {
            if (device != null)
            {
                var id = device.Id;
                return CreateInterfaceInfoInternal(portName, mac, rootMAC, interfaces, exportContext, id);
            }

            return new InterfaceInfo { InterfaceName = portName, MACAddress = mac };

        }

        /// <summary>
        /// Looks an interface up for a node in this order: by MAC in column "6"; by root MAC only
        /// when the table has exactly one row; by port name in column 2 only when no MAC was given.
        /// It then searches the context's interface list by MAC or root MAC, then by name. When all
        /// fail, a bare InterfaceInfo with the given name and MAC is returned, so the result is
        /// never null.
        /// </summary>
        private static InterfaceInfo CreateInterfaceInfoInternal(string portName, string mac, string rootMAC, Dictionary<int, DataTable> interfaces, ExportContext exportContext, int id)
        {
            DataTable interfacesDT = null;
            if (interfaces != null && interfaces.TryGetValue(id, out interfacesDT))
            {
                DataRow foundRow = null;
                if (!string.IsNullOrEmpty(mac))
                {
                    foreach (DataRow row in interfacesDT.Rows)
                    {
                        // Column "6" is converted to sync form before comparing, so mac must
                        // already be in sync form to match.
                        if (mac == (row["6"] as string)?.ToSyncMACAddress())
                        {
                            foundRow = row;
                            break;
                        }
                    }
                }

                // The root MAC is used only for single-row tables, where the one interface can
                // stand for the whole device.
                if (foundRow == null && !string.IsNullOrEmpty(rootMAC) && interfacesDT.Rows.Count == 1)
                {
                    foreach (DataRow row in interfacesDT.Rows)
                    {
                        if (rootMAC == (row["6"] as string)?.ToSyncMACAddress())
                        {
                            foundRow = row;
                            break;
                        }
                    }
                }

                // When a MAC was given but not found, the table is not searched by name; the
                // context list below is still searched by name.
                if (foundRow == null && string.IsNullOrEmpty(mac))
                {
                    foreach (DataRow row in interfacesDT.Rows)
                    {
                        if (row[2] as string == portName)
                        {
                            foundRow = row;
                            break;
                        }
                    }
                }

                if (foundRow != null)
                {
                    var interfaceInfo = new InterfaceInfo();
                    interfaceInfo.InterfaceName = foundRow[2] as string;
                    int index = 0;
                    // The index is set only when column 1 holds a string that parses; the name
                    // comes from column 2.
                    if (foundRow[1] is string && int.TryParse(foundRow[1] as string, out index))
                    {
                        interfaceInfo.InterfaceIndex = index;
                    }
                    UpdateInterfaceEx(id, exportContext, foundRow, interfaceInfo);
                    return interfaceInfo;
                }
            }

            IEnumerable<InterfaceInfo> interfaceInfos = null;
            // Context interfaces are taken as they are, so the returned object may be shared with
            // the context's own list.
            if (exportContext != null && exportContext.Interfaces.TryGetValue(id, out interfaceInfos) && interfaceInfos != null)
            {
                var byMacOrRootMac = interfaceInfos.FirstOrDefault(cur => !string.IsNullOrEmpty(cur.MACAddress) &&
                                                                          (cur.MACAddress == mac || cur.MACAddress == rootMAC));
                if (byMacOrRootMac != null)
                {
                    return byMacOrRootMac;
                }

                var byPortName = interfaceInfos.FirstOrDefault(cur => cur.InterfaceName != null && portName != null &&
                                                                      cur.InterfaceName == portName);
                if (byPortName != null)
                {
                    return byPortName;
                }
            }

            return new InterfaceInfo { InterfaceName = portName, MACAddress = mac };
        }

        /// <summary>
        /// Resolves the neighbor described by one cloud port entry into a discovered device, a
        /// cloud device and a MAC string. The MAC comes from the LLDP port id in sync form when
        /// that is a valid MAC, else from the CDP device id in display form. The cloud neighbor is
        /// searched by CDP address, then by LLDP management address within the source's network,
        /// then by MAC in any network.
        /// </summary>
        private static Tuple<NDEngine.General.Device, CloudManagedDevice, string> GetDeviceFromCloudCDPLLDP(Dictionary<string, IEnumerable<NDEngine.General.Device>> dict, CDPLLDPNode cDPLLDPNode, Dictionary<string, List<Tuple<int, string>>> macToIntf, ExportContext exportContext, CloudManagedDevice sourceCD)
        {
            CloudManagedDevice destCD = null;
            var lanIP = cDPLLDPNode?.cdp?.address;
            var lldpManagementAddress = cDPLLDPNode?.lldp?.managementAddress;
            var macStr = cDPLLDPNode?.lldp?.portId != null && cDPLLDPNode.lldp.portId.IsValidMAC() ? cDPLLDPNode.lldp.portId.ToSyncMACAddress() : null;

            if (string.IsNullOrEmpty(macStr) && cDPLLDPNode != null)
            {
                if (cDPLLDPNode.cdp?.deviceId != null && cDPLLDPNode.cdp.deviceId.IsValidMAC())
                {
                    macStr = cDPLLDPNode.cdp.deviceId.ToDisplayMACAddress();
                }
            }

            // IP matches are limited to cloud devices in the same network as the source, since LAN
            // addresses can repeat across networks.
            destCD = !string.IsNullOrEmpty(lanIP) ? CloudManagedDeviceList.Inst?.GetByStrIndex(CloudManagedDeviceIndexedList.StringIndexType.LanIP, lanIP)?.FirstOrDefault(c => c.IsSameNetwork(sourceCD)) : destCD;
            destCD = destCD ?? (!string.IsNullOrEmpty(lldpManagementAddress) ? CloudManagedDeviceList.Inst?.GetByStrIndex(CloudManagedDeviceIndexedList.StringIndexType.LanIP, lldpManagementAddress)?.FirstOrDefault(c => c.IsSameNetwork(sourceCD)) : destCD);
            if (destCD == null && !string.IsNullOrEmpty(macStr))
            {
                destCD = CloudManagedDeviceList.Inst?.GetByStrIndex(CloudManagedDeviceIndexedList.StringIndexType.MACAddress, macStr)?.FirstOrDefault();
            }
            // The discovered device is looked up from the cloud neighbor by IP first, and by MAC
            // only when that fails.
            var destDevice = GetRelatedDevice(dict, destCD);


            if ((destDevice == null) && !string.IsNullOrEmpty(macStr))
            {
                destDevice = GetDeviceForMAC(macToIntf, exportContext, macStr);
            }
            // A cloud neighbor failing IsImpExp is dropped only after it was used to find the
            // discovered device, so that device is still returned.
            if (destCD != null && !destCD.IsImpExp())
            {
                destCD = null;
            }
            return new Tuple<NDEngine.General.Device, CloudManagedDevice, string>(destDevice, destCD, macStr);
        }

        /// <summary>
        /// Maps a MAC to a discovered device through a chain of lookups: the caller's
        /// MAC-to-interface map, the context's map in sync form, the temp MAC table, the MACAddress
        /// attribute after FixMacAddress, and the raw, sync and uppercase forms in
        /// GetDestIdFromMAC. A null result and 0 both move to the next step.
        /// </summary>
        private static NDEngine.General.Device GetDeviceForMAC(Dictionary<string, List<Tuple<int, string>>> macToIntf, ExportContext exportContext, string macAddresss)
        {
            int? destid  = null;
            List<Tuple<int, string>> devices=null;
            Tuple<int, InterfaceInfo> foundDevice = null;
            // This branch expects the MAC in the form used as macToIntf keys, which
            // GenerateMACToIntf builds in sync form.
            if (macToIntf != null && macToIntf.TryGetValue(macAddresss, out devices) && devices.Any()) // Use search an each so we don't have to generate the indexes
            {
                destid = devices.FirstOrDefault().Item1;
            }
            else if (exportContext.MacToIntf != null && exportContext.MacToIntf.TryGetValue(macAddresss.ToSyncMACAddress(), out foundDevice))
            {
                destid = foundDevice?.Item1;
            }
            else
            {
                destid = Discovery.DbDal.GetNodeIdsByMacAddresFromTemp(macAddresss, -1)?.FirstOrDefault();
            }

            if (!destid.HasValue || destid == 0)
            {
                destid = Discovery.DbDal.GetNodesByAttrAndVal("MACAddress", GeneralUtils.FixMacAddress(macAddresss), -1)?.FirstOrDefault();
            }
            if ((!destid.HasValue || destid == 0))
            {
                destid = GetDestIdFromMAC(macAddresss);
            }
            // The id is looked up in DeviceList only when one was found; an unknown id gives
            // whatever FindById returns.
            return destid.HasValue ? DeviceList.Inst?.FindById(destid.Value) : null;
        }

        private static void AddSimpleKey(Dictionary<string, ConnectivityNode> searched, int nodeId, int destId)
        {

        }



        /// <summary>
        /// Copies speed, AD type, MAC and the two status values from an interface row. row[5] and
        /// row[3] are read by position while row["8"] and row["7"] are read by name, so the row
        /// must name its columns by their position for all reads to hit the intended columns.
        /// </summary>
        private static void UpdateInterfaceFromRow(InterfaceInfo sourceInterface, DataRow row)
        {
            SetIfSpeed(sourceInterface, row);
            SetADType(sourceInterface, row);
            SetMACAddress(sourceInterface, row);
            int intRet = 0;
            // Column "8" holds the operational status and column "7" the admin status; each is
            // stored raw and converted, and a value that does not parse leaves both fields
            // unchanged.
            if (int.TryParse(row["8"] as string, out intRet))
            {
                sourceInterface.snmpPortStatus = intRet;
                sourceInterface.portStatus = intRet.FromSnmpIntfStarus();
            }

            intRet = 0;

            if (int.TryParse(row["7"] as string, out intRet))
            {
                sourceInterface.snmpAdminStatus = intRet;
                sourceInterface.portAdmintStatus = intRet.FromAdminSnmpIntfStatus();
            }
        }

        /// <summary>
        /// Adds one link per node from its stored VSS table, joining the node to itself. Rows give
        /// an interface index in column 0 and a status in column 1; the first two distinct indexes
        /// with a non-empty status other than "0" become the link ends. Nodes with no address or no
        /// search nodes in the context get no link.
        /// </summary>
        private static void CreateVSSLinks(Dictionary<int, DataTable> interfaces, ExportContext exportContext, Dictionary<int, List<string>> nodeIdToIp, Dictionary<int, string> vssLinks, Dictionary<string, ConnectivityNode> searched)
        {

            foreach (var cur in vssLinks)
            {
                DataTable interfacesDT = null;
                var id = cur.Key;

                if (!interfaces.TryGetValue(id, out interfacesDT) || interfacesDT == null)
                {
                    // A node without an interface table keeps a null table;
                    // CreateOrUpdateInterfaceInfo then leaves both ends null and no link is added.
                    interfacesDT = null;
                }
                List<string> list = null;
                if (nodeIdToIp.TryGetValue(id, out list))
                {
                    var ip = list?.FirstOrDefault();
                    if (!string.IsNullOrEmpty(ip))
                    {
                        DiscoveryManager.Inst?.ProgessEvent?.Invoke("Generate VSS links for " + ip);
                        if (!string.IsNullOrEmpty(cur.Value))
                        {
                            var intfSerachNodes = exportContext?.GetInterfaceSearchNodes(id);
                            if (intfSerachNodes != null)
                            {
                                using (var expansionTable = JsonConvert.DeserializeObject<DataTable>(cur.Value))
                                {
                                    string firstInterfaceName = null;
                                    string secondInterfaceName = null;
                                    foreach (DataRow row in expansionTable.Rows)
                                    {
                                        var status = row[1] as string;
                                        if (!string.IsNullOrEmpty(status) && status != "0")
                                        {
                                            if (string.IsNullOrEmpty(firstInterfaceName))
                                            {
                                                firstInterfaceName = row[0] as string;
                                            }
                                            else if (string.IsNullOrEmpty(secondInterfaceName))
                                            {
                                                secondInterfaceName = row[0] as string;
                                            }
                                        }

                                        // A second index equal to the first is cleared and the
                                        // scan continues, so the link never joins an interface to
                                        // itself.
                                        if (!string.IsNullOrEmpty(firstInterfaceName) && !string.IsNullOrEmpty(secondInterfaceName))
                                        {
                                            if (secondInterfaceName != firstInterfaceName)
                                            {
                                                break;
                                            }
                                            secondInterfaceName = null;
                                        }
                                    }

                                    if(!string.IsNullOrEmpty(firstInterfaceName) && !string.IsNullOrEmpty(secondInterfaceName))
                                    {
                                        InterfaceInfo firstInterfaceInfo= null;
                                        InterfaceInfo secondInterfaceInfo = null;
                                        CreateOrUpdateInterfaceInfo(id, exportContext, interfacesDT, firstInterfaceName, false,  ref firstInterfaceInfo);
                                        CreateOrUpdateInterfaceInfo(id, exportContext, interfacesDT, secondInterfaceName, false,  ref secondInterfaceInfo);
                                        if(firstInterfaceInfo != null && secondInterfaceInfo != null)
                                        {
                                            ConnectivityNode searchResult = null;

                                            // Both ends use the node's own address, so the key
                                            // differs only by the interface parts.
                                            string key = GenerateLinkKey(ip, firstInterfaceInfo, ip, secondInterfaceInfo);
                                            if (!searched.TryGetValue(key, out searchResult))
                                            {
                                                searchResult = new ConnectivityNode { SourceIP = ip, DestinationIP = ip, SourceNodeId = id, DestNodeId = id };
                                                searched[key] = searchResult;
                                            }
                                            // Unlike the other passes, a STACK entry is appended
                                            // without checking for an existing type, so repeated
                                            // runs on one key add repeated entries.
                                            if (searchResult.Types == null)
                                            {
                                                searchResult.Types = new List<ConectivityType>();
                                            }

                                            ConectivityType curType = new ConectivityType { Method = "STACK", SourceInterface = firstInterfaceInfo, DestinationInterface = secondInterfaceInfo };
                                            searchResult.Types.Add(curType);
                                        }
                                        
                                    }
                                }

                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Pairs stack interfaces of one node into self-links. Column 0 holds an interface id and
        /// column 1 its container; rows with an empty container or "0" are skipped. For each
        /// interface, its container in the context's search tree is found, and the first unpaired
        /// interface the table lists for that container becomes its partner. Each interface joins
        /// at most one pair.
        /// </summary>
        private static void CreateStackLinks(Dictionary<int, DataTable> interfaces, ExportContext exportContext, Dictionary<int, List<string>> nodeIdToIp, Dictionary<int, string> stackLinks, Dictionary<string, ConnectivityNode> searched)
        {
            foreach (var cur in stackLinks)
            {
                DataTable interfacesDT = null;
                var id = cur.Key;

                if (!interfaces.TryGetValue(id, out interfacesDT) || interfacesDT == null)
                {
                    interfacesDT = null;
                }
                List<string> list = null;
                if (nodeIdToIp.TryGetValue(id, out list))
                {
                    var ip = list?.FirstOrDefault();
                    if (!string.IsNullOrEmpty(ip))
                    {
                        DiscoveryManager.Inst?.ProgessEvent?.Invoke("Generate Stack links for " + ip);
                        if (!string.IsNullOrEmpty(cur.Value))
                        {
                            var intfSerachSet = exportContext?.GetInterfaceSearchNodes(id);

                            if (intfSerachSet != null)
                            {
                                using (var expansionTable = JsonConvert.DeserializeObject<DataTable>(cur.Value))
                                {
                                    // interfaceToCotainer keeps the last container listed per
                                    // interface, while containerToInterfaces lists every interface
                                    // per container in row order.
                                    Dictionary<string, string> interfaceToCotainer = new Dictionary<string, string>();
                                    Dictionary<string, List<string>> containerToInterfaces = new Dictionary<string, List<string>>();
                                    foreach (DataRow row in expansionTable.Rows)
                                    {
                                        var intfName = row[0] as string;
                                        var container = row[1] as string;
                                        if (!string.IsNullOrEmpty(intfName) && !string.IsNullOrEmpty(container) && container != "0")
                                        {
                                            interfaceToCotainer[intfName] = container;
                                            List<string> containerInterfaces = null;
                                            if (!containerToInterfaces.TryGetValue(container, out containerInterfaces))
                                            {
                                                containerInterfaces = new List<string>();
                                                containerToInterfaces[container] = containerInterfaces;
                                            }

                                            containerInterfaces.Add(intfName);


                                        }
                                    }

                                    HashSet<string> alreadySearched = new HashSet<string>();

                                    foreach (var kvp in interfaceToCotainer)
                                    {
                                        if (alreadySearched.Contains(kvp.Key))
                                        {
                                            continue;
                                        }
                                        // The container here comes from the entity search tree,
                                        // not from the table row, so the two sources are compared
                                        // below.
                                        var currentcontainerInterface = (intfSerachSet.FindIntefaceSeachNode(kvp.Key)?.ContainerNode?.EntityInstanceId);
                                        if (!string.IsNullOrEmpty(currentcontainerInterface))
                                        {
                                            List<string> cofferedByInterface = null;
                                            if (containerToInterfaces.TryGetValue(currentcontainerInterface, out cofferedByInterface))
                                            {
                                                var otherInterface = cofferedByInterface?.FirstOrDefault(cur1 => !alreadySearched.Contains(cur1));
                                                // A pair forms only when the tree container differs
                                                // from the interface's own table container and the
                                                // partner is a different, unused interface. Example:
                                                // interface 10 has table container "2" and tree
                                                // container "3"; container "3" lists interface 20,
                                                // so 10 and 20 are paired.
                                                if (!string.IsNullOrEmpty(otherInterface) && otherInterface != kvp.Key && currentcontainerInterface != kvp.Value && !alreadySearched.Contains(otherInterface))
                                                {
                                                    alreadySearched.Add(otherInterface);
                                                    alreadySearched.Add(kvp.Key);
                                                    // The partner is removed from its container's list
                                                    // so a later interface cannot take it again.
                                                    cofferedByInterface.Remove(otherInterface);

                                                    InterfaceInfo firstInterfaceInfo = null;
                                                    InterfaceInfo secondInterfaceInfo = null;
                                                    CreateOrUpdateInterfaceInfo(id, exportContext, interfacesDT, kvp.Key, false, ref firstInterfaceInfo);
                                                    CreateOrUpdateInterfaceInfo(id, exportContext, interfacesDT, otherInterface, false, ref secondInterfaceInfo);
                                                    if (firstInterfaceInfo != null && secondInterfaceInfo != null)
                                                    {
                                                        ConnectivityNode searchResult = null;

                                                        // Both ends use the node's address, so the key
                                                        // depends on the two interfaces.
                                                        string key = GenerateLinkKey(ip, firstInterfaceInfo, ip, secondInterfaceInfo);
                                                        if (!searched.TryGetValue(key, out searchResult))
                                                        {
                                                            searchResult = new ConnectivityNode { SourceIP = ip, DestinationIP = ip, SourceNodeId = id, DestNodeId = id };
                                                            searched[key] = searchResult;
                                                        }
                                                        if (searchResult.Types == null)
                                                        {
                                                            searchResult.Types = new List<ConectivityType>();
                                                        }

                                                        ConectivityType curType = new ConectivityType { Method = "STACK", SourceInterface = firstInterfaceInfo, DestinationInterface = secondInterfaceInfo };
                                                        searchResult.Types.Add(curType);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Bridge links are used when either the ARP bridge setting or the plain bridge setting is
        /// on.
        /// </summary>
        public static bool UseBridgeLinks()
        {
            if(UseARPBridgeLogicForLink())
            {
                return true;
            }
            return UseBridgeLinksInternal();
        }

        /// <summary>
        /// Reads the UseBridgeLinks global setting; any read failure is logged and treated as
        /// false.
        /// </summary>
        private static bool UseBridgeLinksInternal()
        {
            try
            {
                return GlobalSettings.Instance.GetGlobalSetting<bool>("UseBridgeLinks", false);
            }
            catch (Exception e)
            {
                _log.Error(e.ToString());
                return false;
            }
        }

        /// <summary>
        /// Reads the UseARPBridgeLogicForLink global setting; any read failure is logged and
        /// treated as false.
        /// </summary>
        public static bool UseARPBridgeLogicForLink()
        {
            try
            {
                return GlobalSettings.Instance.GetGlobalSetting<bool>("UseARPBridgeLogicForLink", false);
            }
            catch (Exception e)
            {
                _log.Error(e.ToString());
                return false;
            }
        }

        /// <summary>
        /// Reads the AllowDuplicationBridgeLink global setting, which FilterSearchNodes consults;
        /// read failures are logged and give false.
        /// </summary>
        public static bool AllowDuplicationBridgeLink()
        {
            try
            {
                return GlobalSettings.Instance.GetGlobalSetting<bool>("AllowDuplicationBridgeLink", false);
            }
            catch (Exception e)
            {
                _log.Error(e.ToString());
                return false;
            }
        }

        /// <summary>
        /// Adds BRIDGE links from stored forwarding tables. MACs and interfaces already used by
        /// existing links are collected first, so a bridge link never reuses them. For each node,
        /// the ports seen with unused MACs are mapped to interface indexes, the MAC's owner node
        /// becomes the destination, and a BRIDGE type is added only to links without CDP, LLDP or
        /// BRIDGE types.
        /// </summary>
        private static void HandleBridgeLinks(Dictionary<int, DataTable> interfaces, 
                                              Dictionary<int, Dictionary<string, string>> arpmacToIntfPerNode,
                                              Dictionary<int, List<string>> nodeIdToIp, 
                                              Dictionary<string, List<int>> addressToNode,
                                              Dictionary<string, List<Tuple<int, string>>> macToIntf,
                                              Dictionary<int, Dictionary<string, string>> portsToIntf,
                                              Dictionary<string, ConnectivityNode> searched,
                                              ExportContext exportContext)
        {
            var dot1dTpFdbPort = Discovery.DbDal.GetAllAttrValues("1.3.6.1.2.1.17.4.3.1", -1);
            if (dot1dTpFdbPort != null)
            {
                // usedMacs holds sync-form MACs; usedInterfaces holds interface indexes as text
                // per node id.
                HashSet<string> usedMacs = new HashSet<string>();
                Dictionary<int, HashSet<string>> usedInterfaces = new Dictionary<int, HashSet<string>>();

                Action<string> addToUsed = (mac) =>
                {
                    mac = mac?.ToSyncMACAddress();
                    if (!string.IsNullOrEmpty(mac) && !usedMacs.Contains(mac))
                    {
                        usedMacs.Add(mac);
                    }
                };

                Action<InterfaceInfo, int> addtoToUsedIntf = (intf, nodeId) =>
                {
                    if (intf != null)
                    {
                        // Interfaces without an index, or node id -1, are not recorded.
                        if (intf.InterfaceIndex.HasValue && nodeId != -1)
                        {
                            HashSet<string> set = null;
                            if (!usedInterfaces.TryGetValue(nodeId, out set))
                            {
                                set = new HashSet<string>();
                                usedInterfaces[nodeId] = set;
                            }
                            if (!set.Contains(intf.InterfaceIndex.Value.ToString()))
                            {
                                set.Add(intf.InterfaceIndex.Value.ToString());
                            }
                        }
                    }
                };


                Action<ConnectivityNode, ConectivityType> addCB = (node, type) =>
                {
                    addToUsed(type.SourceInterface?.MACAddress);

                    addToUsed(type.DestinationInterface?.MACAddress);


                    addtoToUsedIntf(type.SourceInterface, node.SourceNodeId);
                    addtoToUsedIntf(type.DestinationInterface, node.DestNodeId);
                };


                // Seeds both used sets from every link already present, including all interfaces
                // on every type.
                foreach (var cur in searched.Values)
                {
                    addToUsed(cur.SourceMAC);
                    addToUsed(cur.DestinationMAC);
                    if (cur.Types != null)
                    {
                        foreach (var curType in cur.Types)
                        {
                            addCB(cur, curType);
                        }
                    }
                }



                foreach (var cur in dot1dTpFdbPort)
                {
                    int id = cur.Key;



                    List<string> ips = null;
                    if (nodeIdToIp.TryGetValue(cur.Key, out ips))
                    {

                        var ip = ips?.FirstOrDefault();

                        if (!string.IsNullOrEmpty(ip))
                        {
                            Dictionary<string, string> arpMacToInfNode = null;
                            // When ARP data is given, a node without an ARP entry is skipped; with
                            // a null ARP map every node is processed.
                            if (arpmacToIntfPerNode == null || arpmacToIntfPerNode.TryGetValue(id, out arpMacToInfNode))
                            {

                                Dictionary<string, string> portsToIntfPerNode = null;
                                // Nodes without a port-to-interface map are skipped, since
                                // forwarding ports cannot be tied to interfaces without it.
                                if (portsToIntf != null && portsToIntf.TryGetValue(id, out portsToIntfPerNode) && portsToIntfPerNode != null)
                                {
                                    using (var expansionTable = JsonConvert.DeserializeObject<DataTable>(cur.Value))
                                    {
                                        Dictionary<string, string> portsMacsInForwardinTable = new Dictionary<string, string>();

                                        foreach (DataRow expansionRow in expansionTable.Rows)
                                        {
                                            var mac = expansionRow["1"] as string;

                                            // A MAC qualifies when no link uses it yet and, for
                                            // ARP-filtered nodes, the node's ARP data has seen it.
                                            if (!usedMacs.Contains(mac?.ToSyncMACAddress()) && (arpMacToInfNode == null || arpMacToInfNode.ContainsKey(mac?.ToSyncMACAddress())))
                                            {
                                                var port = expansionRow["2"] as string;

                                                // If Duplicated port is  found - delete it and wait for some valid MAC address.
                                                if (portsMacsInForwardinTable.ContainsKey(port))
                                                {
                                                    portsMacsInForwardinTable.Remove(port);
                                                }

                                                // When a port repeats, the later row's MAC replaces
                                                // the earlier one, so each port keeps one MAC.
                                                portsMacsInForwardinTable[port] = mac;
                                            }
                                        }

                                        foreach (var conPoint in portsMacsInForwardinTable)
                                        {
                                            var destPort = conPoint.Key;
                                            var destMac = conPoint.Value;
                                            if (!string.IsNullOrEmpty(destPort))
                                            {
                                                string destInterfaceName = null;
                                                string destIntfIndex = null;
                                                // The port number maps to an interface index on this
                                                // node through the ports table.
                                                if (portsToIntfPerNode.TryGetValue(destPort, out destInterfaceName))
                                                {
                                                    int? destNodeId = null;

                                                    List<Tuple<int, string>> devices = null;
                                                    // The MAC's owner comes from the interface MAC map,
                                                    // which also gives its interface index; otherwise
                                                    // only the node is found through the MACAddress
                                                    // attribute.
                                                    if (macToIntf.TryGetValue(destMac?.ToSyncMACAddress(), out devices) && devices.Any()) // Use search an each so we don't have to generate the indexes
                                                    {
                                                        destNodeId = devices.FirstOrDefault().Item1;
                                                        destIntfIndex = devices.FirstOrDefault().Item2;
                                                    }
                                                    else
                                                    {
                                                        destNodeId = GetDestIdFromMAC(destMac);
                                                    }
                                                    if (destNodeId.HasValue)
                                                    {
                                                        if (destNodeId.Value != id)
                                                        {
                                                            InterfaceInfo sourcInterfaceInfo = null;
                                                            InterfaceInfo destInterfaceInfo = null;
                                                           
                                                            // The source interface must exist, be unused and
                                                            // have operational status "1"; otherwise it stays
                                                            // null and no link is made.
                                                            CreateOrUpdateInterfaceInfo1(id, exportContext, interfaces, destInterfaceName, usedInterfaces, ref sourcInterfaceInfo );

                                                            if (sourcInterfaceInfo != null)
                                                            {
                                                                if (!string.IsNullOrEmpty(destIntfIndex))
                                                                {
                                                                    CreateOrUpdateInterfaceInfo1(destNodeId.Value, exportContext, interfaces, destIntfIndex, usedInterfaces,  ref destInterfaceInfo);
                                                                }

                                                                // Without a usable index on the destination, its
                                                                // interface is resolved by the MAC instead, and
                                                                // CreateInterfaceInfoInternal never returns null.
                                                                if (destInterfaceInfo == null)
                                                                {
                                                                    destInterfaceInfo = CreateInterfaceInfoInternal(null, destMac?.ToSyncMACAddress(), null, interfaces, exportContext, destNodeId.Value);
                                                                }
                                                                if (sourcInterfaceInfo != null)
                                                                {
                                                                    List<string> destips = null;
                                                                    if (nodeIdToIp.TryGetValue(destNodeId.Value, out destips))
                                                                    {
                                                                        var destip = destips?.FirstOrDefault();
                                                                        if (!string.IsNullOrEmpty(destip))
                                                                        {
                                                                            ConnectivityNode searchResult = null;

                                                                            // Same smaller-address-first key as the other
                                                                            // passes, so a bridge link joins an existing link
                                                                            // between the same interfaces.
                                                                            string key = ip.CompareTo(destip) < 0 ? GenerateLinkKey(ip, sourcInterfaceInfo, destip, destInterfaceInfo) : GenerateLinkKey(destip, destInterfaceInfo, ip, sourcInterfaceInfo);
                                                                            if (!searched.TryGetValue(key, out searchResult))
                                                                            {
                                                                                searchResult = new ConnectivityNode { SourceIP = ip, DestinationIP = destip, SourceNodeId = cur.Key, DestNodeId = destNodeId.Value };
                                                                                searched[key] = searchResult;
                                                                                addToUsed(searchResult.SourceMAC);
                                                                                addToUsed(searchResult.DestinationMAC);
                                                                            }

                                                                            // Add to Methods
                                                                            var curType = searchResult.Types?.FirstOrDefault(cur1 => cur1.Method == "CDP" || cur1.Method == "LLDP"
                                                                                   ||
                                                                                   (cur1.Method == "BRIDGE")

                                                                                   );


                                                                            // A new BRIDGE type also marks its MACs and
                                                                            // interfaces as used, so later forwarding entries
                                                                            // cannot claim them.
                                                                            if (curType == null)
                                                                            {
                                                                                if (searchResult.Types == null)
                                                                                {
                                                                                    searchResult.Types = new List<ConectivityType>();
                                                                                }

                                                                                curType = new ConectivityType { Method = "BRIDGE", SourceInterface = sourcInterfaceInfo, DestinationInterface = destInterfaceInfo };
                                                                                searchResult.Types.Add(curType);
                                                                                addCB(searchResult, curType);
                                                                            }
                                                                        }


                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Looks a node up by its MACAddress attribute three times: as given, in sync form, and in
        /// sync form uppercased. The first result that is neither null nor 0 is returned; otherwise
        /// the last lookup's result, which can be null or 0.
        /// </summary>
        private static int? GetDestIdFromMAC(string mac)
        {
            int? destid = Discovery.DbDal.GetNodesByAttrAndVal("MACAddress", mac, -1)?.FirstOrDefault();

            if (!destid.HasValue || destid == 0)
            {
                destid = Discovery.DbDal.GetNodesByAttrAndVal("MACAddress", mac.ToSyncMACAddress(), -1)?.FirstOrDefault();
            }
            if (!destid.HasValue || destid == 0)
            {
                destid = Discovery.DbDal.GetNodesByAttrAndVal("MACAddress", mac.ToSyncMACAddress().ToUpper(), -1)?.FirstOrDefault();
            }
            return destid;
            
        }

        /// <summary>
        /// True only for six hex pairs separated by single spaces, such as "00 1A 2B 3C 4D 5E";
        /// colons or dots fail. Regex.Match throws on a null string.
        /// </summary>
        private static bool IsMACInSNMP(string str)
        {
            var m = Regex.Match(str, "^([0-9A-Fa-f]{2} ){5}([0-9A-Fa-f]{2})$");
            return m != null && m.Success;
        }
        /// <summary>
        /// Adds LLDP links from each node's remote entries. The neighbor is found by the IP
        /// calculated for the entry's base key, or else, when the chassis id is a spaced MAC, by
        /// MAC through the interface map and the MACAddress attribute. Both interfaces are resolved
        /// from LLDP port data; the link needs a source interface and a neighbor with a known
        /// address other than the node itself.
        /// </summary>
        private static void HandleLLDPLinks(Dictionary<int, DataTable> interfaces,
                                            Dictionary<int, List<string>> nodeIdToIp,
                                            Dictionary<string, List<int>> addressToNode,
                                            Dictionary<int, LLDPInfoCompound> lldpMap,
                                            Dictionary<string, List<Tuple<int, string>>> macToIntf,
                                            Dictionary<int, Dictionary<string, string>> portsToIntf,
                                            Dictionary<string,ConnectivityNode> searched,
                                            ExportContext exportContext)
        {

            foreach (var cur in lldpMap)
            {
                List<string> ips = null;
                if (nodeIdToIp.TryGetValue(cur.Key, out ips))
                {
                    var ip = ips?.FirstOrDefault();
                    if (!string.IsNullOrEmpty(ip))
                    {
                        var lldbCompound = cur.Value;
                        if (lldbCompound?.Rems != null)
                        {
                            DiscoveryManager.Inst?.ProgessEvent?.Invoke("Generate LLDP links for " + ip);
                            foreach (var rem in lldbCompound.Rems)
                            {
                                int? destid = null;


                                // The destination IP is the calculated IP whose key equals this
                                // remote entry's BaseKey.
                                string destAddress = lldbCompound?.AddressCalcInfo?.FirstOrDefault(cur1 => cur1.CalculatedKey == rem.BaseKey)?.CalculatedIP;
                                List<int> destArrr;
                                if (!string.IsNullOrEmpty(destAddress) && addressToNode.TryGetValue(destAddress, out destArrr))
                                {
                                    destid = destArrr?.FirstOrDefault();
                                }
                                string macStr = null;

                                // The MAC path runs only when the IP path found nothing and the
                                // chassis id matches the spaced hex MAC form.
                                if (destid == null && IsMACInSNMP(rem.LldpRemChassisId))
                                {
                                    macStr = rem.LldpRemChassisId?.ToSyncMACAddress();
                                    List<Tuple<int, string>> devices = null;
                                    if (macToIntf.TryGetValue(macStr, out devices) && devices.Any()) // Use search an each so we don't have to generate the indexes
                                    {
                                        destid = devices.FirstOrDefault().Item1;
                                    }
                                    else 
                                    {
                                        destid = Discovery.DbDal.GetNodesByAttrAndVal("MACAddress", rem.LldpRemChassisId, -1)?.FirstOrDefault();
                                        if (!destid.HasValue || destid == 0)
                                        {
                                            destid = GetDestIdFromMAC(macStr);
                                        }
                                    }
                                }


                                if (destid.HasValue)
                                {
                                    InterfaceInfo sourcInterfaceInfo = null;
                                    InterfaceInfo destInterfaceInfo = null;
                                    // The local side is matched by the entry's calculated port
                                    // number; the remote side by its port id, with the MAC as
                                    // fallback.
                                    HandleInterfaceInfoByLLDP(lldpMap, portsToIntf, interfaces, cur.Key, null, null, rem.CalculatedPortNumber, null, null, exportContext, ref sourcInterfaceInfo);
                                    HandleInterfaceInfoByLLDP(lldpMap, portsToIntf, interfaces, destid.Value, null, rem.LldpRemPortId, null, null, macStr, exportContext, ref destInterfaceInfo);

                                    if (sourcInterfaceInfo != null)
                                    {
                                        List<string> destips = null;
                                        // Self-links are skipped here, after both interfaces were
                                        // already resolved.
                                        if (nodeIdToIp.TryGetValue(destid.Value, out destips) && destid.Value != cur.Key)
                                        {
                                            var destip = destips?.FirstOrDefault();
                                            if (!string.IsNullOrEmpty(destip))
                                            {
                                                ConnectivityNode searchResult = null;

                                                string key = ip.CompareTo(destip) < 0 ? GenerateLinkKey(ip, sourcInterfaceInfo, destip, destInterfaceInfo) : GenerateLinkKey(destip, destInterfaceInfo, ip, sourcInterfaceInfo);
                                                if (!searched.TryGetValue(key, out searchResult))
                                                {
                                                    searchResult = new ConnectivityNode { SourceIP = ip, DestinationIP = destip, SourceNodeId = cur.Key, DestNodeId = destid.Value };
                                                    searched[key] = searchResult;
                                                }
                                                AddSimpleKey(searched, cur.Key, destid.Value);
                                                // Add to Methods
                                                var curType = searchResult.Types?.FirstOrDefault(cur1 => cur1.Method == "CDP" || cur1.Method == "LLDP"
                                                       ||
                                                       (cur1.Method == "BRIDGE")

                                                       );


                                                // LLDP is added only when no CDP, LLDP or BRIDGE
                                                // type exists, so a link already found by CDP keeps
                                                // its CDP interfaces.
                                                if (curType == null)
                                                {
                                                    if (searchResult.Types == null)
                                                    {
                                                        searchResult.Types = new List<ConectivityType>();
                                                    }

                                                    curType = new ConectivityType { Method = "LLDP", SourceInterface = sourcInterfaceInfo, DestinationInterface = destInterfaceInfo };
                                                    searchResult.Types.Add(curType);
                                                }
                                            }

                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Resolves an interface from a node's LLDP port list. The port is found by port number
        /// when one is given, else by port id equal to portName. Its description is tried as the
        /// interface name and kept only when the found index equals the port number or id.
        /// Otherwise the ports table maps the port number to an interface. The given InterfaceInfo
        /// may be replaced, filled or set to null, and a MAC fallback runs last.
        /// </summary>
        private static void HandleInterfaceInfoByLLDP(Dictionary<int, LLDPInfoCompound> lldpMap, Dictionary<int, Dictionary<string, string>> portsToIntf, Dictionary<int, DataTable> interfaces, int nodeId, DataTable interfacesDT, string portName, string portNumber, string intefaceId, string mac, ExportContext exportContext, ref InterfaceInfo interfaceInfo)
        {
            LLDPInfoCompound compound = null;
            // Without LLDP data for the node, only the MAC fallback at the end can produce an
            // interface.
            if (lldpMap.TryGetValue(nodeId, out compound))
            {
                if (compound?.Ports != null)
                {
                    if (interfacesDT == null)
                    {
                        if (!interfaces.TryGetValue(nodeId, out interfacesDT) || interfacesDT == null)
                        {
                            return;
                        }
                    }
                    if (interfacesDT == null)
                    {
                        return;
                    }



                    if (!string.IsNullOrEmpty(intefaceId))
                    {
                        CreateOrUpdateInterfaceInfo(nodeId, exportContext, interfacesDT, intefaceId, false,  ref interfaceInfo);
                        if (interfaceInfo != null)
                        {
                            return;
                        }
                    }



                    // portNumber takes priority; portName is compared only when portNumber is
                    // empty.
                    var sourcePort = compound.Ports?.FirstOrDefault(cur => !string.IsNullOrEmpty(portNumber) ? cur.LldpLocPortNum == portNumber : cur.LldpLocPortId == portName);
                    if (sourcePort != null)
                    {
                        if (!string.IsNullOrEmpty(sourcePort.LldpLocPortDesc))
                        {
                            interfaceInfo = CreateInterfaceInfoInternal(sourcePort.LldpLocPortDesc, null, null, interfaces, exportContext, nodeId);

                            // Accepted only when the name matches the description and the index
                            // agrees with the LLDP port number or port id, so a same-named
                            // interface with another index is rejected.
                            if (!string.IsNullOrEmpty(interfaceInfo?.InterfaceName) && interfaceInfo?.InterfaceName == sourcePort.LldpLocPortDesc &&
                                interfaceInfo.InterfaceIndex.HasValue &&
                                (sourcePort.LldpLocPortNum == interfaceInfo.InterfaceIndex.Value.ToString() || sourcePort.LldpLocPortId == interfaceInfo.InterfaceIndex.Value.ToString()))
                            {
                                return;
                            }
                            else
                            {
                                // A rejected match is cleared so the ports-table lookup below
                                // starts from null.
                                interfaceInfo = null;
                            }
                        }

                       

                        Dictionary<string, string> portsToIntfPerNode = null;
                        string interfaceName = null;
                        // portsToIntf is null when the ports tables could not be read; the port
                        // mapping is then skipped.
                        if (portsToIntf != null && portsToIntf.TryGetValue(nodeId, out portsToIntfPerNode) && portsToIntfPerNode != null && portsToIntfPerNode.TryGetValue(sourcePort.LldpLocPortNum, out interfaceName))
                        {
                            // The value from the ports table is an interface index, matched
                            // against column 1; an existing InterfaceInfo is filled in place.
                            CreateOrUpdateInterfaceInfo(nodeId, exportContext, interfacesDT, interfaceName, false, ref interfaceInfo);

                        }
                    }
                }
            }

            // The MAC fallback always returns an object, so with a MAC given the result is never
            // null.
            if(interfaceInfo == null && !string.IsNullOrEmpty(mac))
            {
                interfaceInfo = CreateInterfaceInfoInternal(null, mac, null, interfaces, exportContext, nodeId);
            }
        }

        /// <summary>
        /// Fills an interface for the bridge pass only when the node has a table, the index is not
        /// used yet, and the interface is operational. usedInterfaces must not be null.
        /// </summary>
        private static void CreateOrUpdateInterfaceInfo1(int nodeId, ExportContext exportContext, Dictionary<int, DataTable> interfacesDTs, string intfIndex, Dictionary<int, HashSet<string>> usedInterfaces,  ref InterfaceInfo interfaceInfo)
        {
            DataTable interfacesDT = null;
            if (interfacesDTs == null || !interfacesDTs.TryGetValue(nodeId, out interfacesDT))
            {
                return;
            }


            HashSet<string> usedintfs = null;
            if (usedInterfaces.TryGetValue(nodeId, out usedintfs) && intfIndex != null && usedintfs.Contains(intfIndex))
            {
                return;
            }

            CreateOrUpdateInterfaceInfo(nodeId, exportContext, interfacesDT, intfIndex, true, ref interfaceInfo);

        }
        /// <summary>
        /// Finds the row whose column 1 equals intfIndex as text, so "01" does not match "1". With
        /// testIfInterfaceInUse, a row whose column "8" is not "1" is left alone, and tables
        /// without that column skip the test. A new InterfaceInfo is made only when none was
        /// passed; otherwise the given one is overwritten. No matching row leaves it unchanged.
        /// </summary>
        private static void CreateOrUpdateInterfaceInfo(int nodeId, ExportContext exportContext, DataTable interfacesDT, string intfIndex, bool testIfInterfaceInUse, ref InterfaceInfo interfaceInfo)
        {
            if (interfacesDT == null)
            {
                return;
            }

            foreach (DataRow row in interfacesDT.Rows)
            {
                if (row[1] as string == intfIndex)
                {
                    if (testIfInterfaceInUse && interfacesDT.Columns.Contains("8") && row["8"] as string != "1")
                    {
                        return;
                    }
                    if (interfaceInfo == null)
                    {
                        interfaceInfo = new InterfaceInfo();
                    }

                    FillInterface(nodeId, exportContext, interfaceInfo, row);
                    return;
                }
            }
        }

        /// <summary>
        /// Sets index and context data when column 1 parses, then name from column 2, then the row
        /// fields and context data through UpdateInterfaceEx.
        /// </summary>
        public static void FillInterface(int nodeId, ExportContext exportContext, InterfaceInfo interfaceInfo, DataRow row)
        {
            int index = -1;
            if (int.TryParse(row[1] as string, out index))
            {
                interfaceInfo.InterfaceIndex = index;
                UpdateInteface(nodeId, interfaceInfo, exportContext);
            }


            interfaceInfo.InterfaceName = row[2] as string;
            UpdateInterfaceEx(nodeId, exportContext, row, interfaceInfo);
        }

        /// <summary>
        /// Row fields are applied before context data, so context values such as IP addresses are
        /// set last.
        /// </summary>
        private static void UpdateInterfaceEx(int nodeId, ExportContext exportContext, DataRow row, InterfaceInfo interfaceInfo)
        {
            UpdateInterfaceFromRow(interfaceInfo, row);
            UpdateInteface(nodeId, interfaceInfo, exportContext);
        }

        /// <summary>
        /// Builds an LLDP compound per node from stored LLDP data; null when the DB has none.
        /// </summary>
        private static Dictionary<int, LLDPInfoCompound> GetLLDPCompounds()
        {
            var dict = Discovery.DbDal.GetAllLLDPData(-1);

            if (dict == null)
            {
                return null;
            }

            return dict.ToDictionary(cur => cur.Key, cur => LLDPInfoCompound.Generate(cur.Value));
        }

        /// <summary>
        /// Builds the interface part of a link key: the MAC when present, else the interface name.
        /// Two views of one interface that share a MAC give the same key even when only one carries
        /// a name.
        /// </summary>
        private static InterfaceInfoBase GetInterfaceInfoBaseForKey(InterfaceInfo interfaceInfo)
        {
            if (interfaceInfo == null)
            {
                return null;
            }

            return new InterfaceInfoBase { MACAddress = interfaceInfo.MACAddress, InterfaceName = string.IsNullOrEmpty(interfaceInfo.MACAddress) ? interfaceInfo.InterfaceName : null };
        }

        /// <summary>
        /// Serializes addresses and interface key parts to JSON; the property order is fixed, so
        /// equal values always give equal strings, and a null interface becomes a null member.
        /// </summary>
        private static string GenerateLinkKey(string srcAddress, InterfaceInfo sourceInfo, string destAddress, InterfaceInfo destInfo)
        {
            return JsonConvert.SerializeObject(new LinkKey { SA = srcAddress, DA = destAddress, SI = GetInterfaceInfoBaseForKey(sourceInfo), DI = GetInterfaceInfoBaseForKey(destInfo) });
        }

        /// <summary>
        /// Expands a string of uppercase hex digits into the 1-based positions of its set bits,
        /// most significant bit first. Example: "C1" gives C=1100 (positions 1 and 2) and 1=0001
        /// (position 8), so "1","2","8". Lowercase or other characters are skipped without
        /// advancing the position. Null input gives null.
        /// </summary>
        private static List<string> ParseHex(string HexStr)
        {
            if (HexStr == null)
            {
                return null;
            }

            List<string> ret = new List<string>();
            Dictionary<char, string> mapping = new Dictionary<char, string>();

            mapping['0'] = "0000";
            mapping['1'] = "0001";
            mapping['2'] = "0010";
            mapping['3'] = "0011";
            mapping['4'] = "0100";
            mapping['5'] = "0101";
            mapping['6'] = "0110";
            mapping['7'] = "0111";
            mapping['8'] = "1000";
            mapping['9'] = "1001";
            mapping['A'] = "1010";
            mapping['B'] = "1011";
            mapping['C'] = "1100";
            mapping['D'] = "1101";
            mapping['E'] = "1110";
            mapping['F'] = "1111";


            var length = HexStr.Length;
            var shift = 0;
            for (int i = 0; i < length; i++)
            {
                var curStr = HexStr[i];

                string str = null;

                if (mapping.TryGetValue(curStr, out str))
                {
                    for (int wi = 0; wi < 4; wi++)
                    {
                        if (str[wi] == '1')
                        {
                            // Each digit covers four positions; shift is the count of positions in
                            // earlier mapped digits.
                            var retOut = string.Format("{0}", shift + wi + 1);
                            ret.Add(retOut);
                        }
                    }


                    shift += 4;
                }
            }

            return ret;
        }
        /// <summary>
        /// Merges three stored interface tables into one 24-value row per interface. Slot 0 is
        /// "address/mask" from the IP table, slots 1 to 11 come from the description table, slots
        /// 12 to 22 from the service table matched by row id, and slot 23 is the VLAN list. Returns
        /// null when any of the three tables is missing.
        /// </summary>
        public static IEnumerable<string[]> GetMergedInterfaceInfo(int nodeId)
        {
            var descr = Discovery.DbDal.GetAttrVal(nodeId, "1.3.6.1.2.1.2.2.1_1", -1);
            var intfserviceTable = Discovery.DbDal.GetAttrVal(nodeId, "1.3.6.1.2.1.2.2.1_2", -1);
            var allVlans = new Dictionary<string, string>();
            // VLANs are gathered before the null check, so this DB work runs even when the method
            // returns null.
            FillIntfToVLans(nodeId, allVlans);
            var ipTable = Discovery.DbDal.GetAttrVal(nodeId, "1.3.6.1.2.1.4.20.1", -1);

            if (string.IsNullOrEmpty(descr) || string.IsNullOrEmpty(intfserviceTable) || string.IsNullOrEmpty(ipTable))
            {
                return null;
            }

            Dictionary<string, string> ifIndexToAddr = new Dictionary<string, string>();

            DataTable ipDT = JsonConvert.DeserializeObject<DataTable>(ipTable);

            foreach (DataRow row in ipDT.Rows)
            {
                var ifIndex = row["2"] as string;
                var ipaddr = string.Format("{0}/{1}", row["1"], row["3"]);

                if (!ifIndexToAddr.ContainsKey(ifIndex))
                {
                    ifIndexToAddr[ifIndex] = ipaddr;
                }
            }




            Dictionary<string, DataRow> ifIndexToServiceTable = new Dictionary<string, DataRow>();
            DataTable serviceIpDT = JsonConvert.DeserializeObject<DataTable>(intfserviceTable);
            foreach (DataRow row in serviceIpDT.Rows)
            {
                var id = row["0"] as string;
                // Service rows are keyed by column "0", the row id, and the description rows are
                // matched by their own column "0", not by interface index.
                if (!ifIndexToServiceTable.ContainsKey(id))
                {
                    ifIndexToServiceTable[id] = row;
                }
            }


            DataTable dataTable = JsonConvert.DeserializeObject<DataTable>(descr);
            var retArr = new List<string[]>();
            foreach (DataRow row in dataTable.Rows)
            {

                var id = row["0"] as string;
                string[] us = new string[24];
                retArr.Add(us);

                var curIfIndex = row["1"] as string;

                string ip = null;
                if (ifIndexToAddr.TryGetValue(curIfIndex, out ip))
                {
                    us[0] = ip;
                }

                // Slot 6 is the MAC normalized by TrimAndMakeLower, slot 3 is the AD type
                // description, and the rest are copied as strings by column name.
                for (int i = 1; i <= 11; i++)
                {
                    switch (i)
                    {
                        case 6:
                            us[i] = TrimAndMakeLower(row[i.ToString()] as string);
                            break;
                        case 3:
                            // row[3] is read by position while the other slots use names; both
                            // agree only when columns are named by position.
                            us[i] = ADTypesHelper.GetDTypeNode(row[3] as string)?.Description;
                            break;
                        default:
                            us[i] = row[i.ToString()] as string;
                            break;
                    }
                }





                DataRow serviceRow = null;

                if (ifIndexToServiceTable.TryGetValue(id, out serviceRow))
                {

                    for (int i = 12; i <= 22; i++)
                    {
                        us[i] = serviceRow[i.ToString()] as string;
                    }
                }

                string vlan = null;
                // VLANs are keyed by interface index, so slot 23 uses column "1" rather than the
                // row id.
                if (allVlans.TryGetValue(curIfIndex, out vlan))
                {
                    us[23] = vlan;
                }
            }

            return retArr;
        }

        /// <summary>
        /// Returns the value for key, or null when it is absent; dict itself must not be null.
        /// </summary>
        private static T SafeGet<Key, T>(Key key, Dictionary<Key, T> dict) where T : class
        {
            T val = null;
            if (dict.TryGetValue(key, out val))
            {
                return val;
            }

            return null;
        }
        /// <summary>
        /// Builds interface-to-VLAN maps for every node that has either stored VLAN table. Ports
        /// tables must exist, and only nodes with at least one mapping are included. Data preloaded
        /// for all nodes is handed to FillIntfToVLans through SafeGet lookups.
        /// </summary>
        public static Dictionary<int, Dictionary<string, string>> GetAllVanToIntf()
        {
            Dictionary<int, Dictionary<string, string>> retDict = new Dictionary<int, Dictionary<string, string>>();

            var ciscoVlans = Discovery.DbDal.GetAllAttrValues("1.3.6.1.4.1.9.9.68.1.2.1.1", -1);
            var dot1qPortVlans = Discovery.DbDal.GetAllAttrValues("1.3.6.1.2.1.17.7.1.4.5.1", -1);

            List<int> ids = new List<int>();
            if (ciscoVlans != null)
            {
                ids.AddRange(ciscoVlans.Keys);
            }

            if (dot1qPortVlans != null)
            {
                // Union keeps each node id once, so a node with both tables is processed once.
                ids = ids.Union(dot1qPortVlans.Keys).Distinct().ToList();
            }

            if (ids.Any())
            {
                var ports = Discovery.DbDal.GetAllAttrsByPrefix("PORTS_TBL", -1);
                if (ports != null && ports.Any())
                {
                    foreach (int curId in ids)
                    {
                        Dictionary<string, string> intfToVlan = new Dictionary<string, string>();
                        FillIntfToVLans(curId,
                                        (d) => SafeGet(d, ciscoVlans),
                                        (d) => SafeGet(d, dot1qPortVlans),
                                        (d) => SafeGet(d, ports),
                                        intfToVlan);

                        if (intfToVlan.Any())
                        {
                            retDict[curId] = intfToVlan;
                        }
                    }
                }
            }
            return retDict;
        }
        /// <summary>
        /// Fills one node's interface-to-VLAN map using DB reads for that node.
        /// </summary>
        public static void FillIntfToVLans(int nodeId, Dictionary<string, string> intfToVlan)
        {
            FillIntfToVLans(nodeId,
                (id) => Discovery.DbDal.GetAttrVal(id, "1.3.6.1.4.1.9.9.68.1.2.1.1", -1),
                (id) => Discovery.DbDal.GetAttrVal(id, "1.3.6.1.2.1.17.7.1.4.5.1", -1),
                (id) => Discovery.DbDal.GetAttrByPrefix(id, "PORTS_TBL", -1),
                intfToVlan);
        }

        /// <summary>
        /// Builds a port-to-VLAN table and converts it to interface indexes. The first source gives
        /// VLAN rows with a hex port bitmap; the second, used only when the first gives nothing,
        /// gives port and VLAN id per row. Ports are then translated to interface indexes through
        /// the first recognized non-empty ports table, and entity rows whose column "5" is "10" map
        /// base indexes to interface ids. Existing entries in intfToVlan are never overwritten.
        /// </summary>
        private static void FillIntfToVLans(int nodeId, Func<int, string> getCiscoPortVlansMethod, Func<int, string> getDot1PortVlansMethod, Func<int, Dictionary<string, string>> getPortsMethod, Dictionary<string, string> intfToVlan)
        {
            Dictionary<string, string> datatable = new Dictionary<string, string>();


            string strPortVlan = getCiscoPortVlansMethod.Invoke(nodeId);

            if (!string.IsNullOrEmpty(strPortVlan))
            {
                using (DataTable dataTable = JsonConvert.DeserializeObject<DataTable>(strPortVlan))
                {



                    foreach (DataRow row in dataTable.Rows)
                    {
                        string vlan = row[0] as string;

                        if (!string.IsNullOrEmpty(vlan))
                        {

                            // Column "2" holds the port bitmap; each set bit position is a port.
                            // Example: VLAN "10" with "C0" covers ports 1 and 2, and a later VLAN
                            // "20" with "40" adds port 2, so port 2 becomes "10, 20".
                            foreach (var intfIndex in ParseHex(row["2"] as string))
                            {
                                string curVlan = null;

                                if (datatable.TryGetValue(intfIndex, out curVlan))
                                {
                                    curVlan = curVlan + ", " + vlan;
                                    datatable.Remove(intfIndex);
                                }
                                else
                                {
                                    curVlan = vlan;
                                }

                                datatable[intfIndex] = curVlan;
                            }
                        }
                    }
                }
            }

            // The second source is read only when the first produced no ports.
            if (!datatable.Any())
            {

                string dot1qPortVlan = getDot1PortVlansMethod.Invoke(nodeId);
                if (!string.IsNullOrEmpty(dot1qPortVlan))
                {
                    using (DataTable dataTable = JsonConvert.DeserializeObject<DataTable>(dot1qPortVlan))
                    {
                        foreach (DataRow row in dataTable.Rows)
                        {
                            string port = row[0] as string;

                            if (!string.IsNullOrEmpty(port))
                            {
                                // VLAN ids are converted with ToString, so numeric cells also work
                                // here.
                                var vlanId = row["1"]?.ToString();
                                if (!string.IsNullOrEmpty(vlanId))
                                {
                                    datatable[port] = vlanId;
                                }

                            }
                        }
                    }
                }
            }

            // The translation steps run only when some port has a VLAN; otherwise intfToVlan is
            // left untouched.
            if (datatable.Any() == true)
            {
                var portsDict = getPortsMethod.Invoke(nodeId);
                if (portsDict != null)
                {

                    foreach (var cur in portsDict)
                    {
                        string hexIndex = null;
                        string decIndex = null;
                        if (ExtractPortAndIntfColumnNames(cur.Key, ref hexIndex, ref decIndex))
                        {
                            using (DataTable dataTable = JsonConvert.DeserializeObject<DataTable>(cur.Value))
                            {
                                if (dataTable.Rows.Count == 0)
                                {
                                    continue;
                                }

                                foreach (DataRow row in dataTable.Rows)
                                {
                                    string curHexIndex = row[hexIndex] as string;
                                    string curDecIndex = row[decIndex] as string;

                                    if (!string.IsNullOrEmpty(curHexIndex) && !string.IsNullOrEmpty(curDecIndex))
                                    {
                                        string vlan = null;
                                        // Ports with a VLAN are copied to the interface index
                                        // found in the same ports-table row.
                                        if (datatable.TryGetValue(curHexIndex, out vlan))
                                        {
                                            if (!intfToVlan.ContainsKey(curDecIndex))
                                            {
                                                intfToVlan[curDecIndex] = vlan;
                                            }
                                        }
                                    }
                                }
                                // Stops after the first recognized table with rows; other ports
                                // tables for the node are not used.
                                break;
                            }
                        }
                    }
                }


                // This entity table is read through the DAL for the node directly, not through the
                // delegates, so the preloaded path also reads the DB here.
                var dot1dBasePortMap = Discovery.DbDal.GetAttrVal(nodeId, "1.3.6.1.2.1.47.1.1.1.1", -1);
                if (!string.IsNullOrEmpty(dot1dBasePortMap))
                {
                    var smiRelativeOIDToInterfaceMap = NodeTreeBuilder.GetEntityToIntefaceMap(nodeId);
                    if (smiRelativeOIDToInterfaceMap != null && smiRelativeOIDToInterfaceMap.Any())
                    {
                        using (DataTable dataTable = JsonConvert.DeserializeObject<DataTable>(dot1dBasePortMap))
                        {
                            foreach (DataRow row in dataTable.Rows)
                            {
                                if (row["5"] as string == "10")
                                {
                                    var baseIndex = row["6"] as string;
                                    var recKey = row["0"] as string;
                                    string intfId = null;
                                    string relatedVLanId = null;
                                    // The entity row's column "0" maps to an interface id, and its
                                    // column "6" is looked up in the port table; interfaces
                                    // already mapped keep their VLAN.
                                    if (recKey != null && smiRelativeOIDToInterfaceMap.TryGetValue(recKey, out intfId) &&
                                        intfId != null && baseIndex != null && !intfToVlan.ContainsKey(intfId) && datatable.TryGetValue(baseIndex, out relatedVLanId))
                                    {
                                        intfToVlan[intfId] = relatedVLanId;
                                    }
                                }
                            }

                        }

                    }
                }
            }
        }

        /// <summary>
        /// Per-node stored stack tables as JSON, keyed by node id; null when none are stored.
        /// </summary>
        private static Dictionary<int, string> GetStackLinks()
        {
            return Discovery.DbDal.GetAllAttrValues("1.3.6.1.4.1.9.9.500.1.2.2.1", -1);
        }

        /// <summary>
        /// Per-node stored VSS tables as JSON, keyed by node id; null when none are stored.
        /// </summary>
        private static Dictionary<int, string> GetVSSLinks()
        {
            return Discovery.DbDal.GetAllAttrValues("1.3.6.1.4.1.9.9.388.1.3.1.1", -1);
        }

        /// <summary>
        /// Builds, per node, a map from port number to interface index by merging every recognized
        /// ports table. The first mapping per port wins across tables, empty tables are skipped,
        /// and null is returned when no ports tables are stored.
        /// </summary>
        private static Dictionary<int, Dictionary<string, string>> GetAllPortsToInterfaceMap()
        {
            var ports = Discovery.DbDal.GetAllAttrsByPrefix("PORTS_TBL", -1);

            // We need to create a new structure with intfaceId interfaceName as pairs
            if (ports == null)
            {
                return null;
            }

            return ports.ToDictionary(cur => cur.Key, cur =>
                                                   {
                                                       Dictionary<string, string> map = new Dictionary<string, string>();
                                                       foreach (var kvp in cur.Value)
                                                       {
                                                           string hexPort = null;
                                                           string decInterfaceIndex = null;
                                                           if (ExtractPortAndIntfColumnNames(kvp.Key, ref hexPort, ref decInterfaceIndex))
                                                           {
                                                               using (DataTable dataTable = JsonConvert.DeserializeObject<DataTable>(kvp.Value))
                                                               {
                                                                   // continue skips only this empty table, unlike the
                                                                   // break in FillIntfToVLans, so later tables still
                                                                   // contribute.
                                                                   if (dataTable.Rows.Count == 0)
                                                                   {
                                                                       continue;
                                                                   }

                                                                   foreach (DataRow row in dataTable.Rows)
                                                                   {
                                                                       string curPort = row[hexPort] as string;
                                                                       string curIntfIndex = row[decInterfaceIndex] as string;

                                                                       if (!string.IsNullOrEmpty(curPort) && !string.IsNullOrEmpty(curIntfIndex) && !map.ContainsKey(curPort))
                                                                       {
                                                                           map[curPort] = curIntfIndex;
                                                                       }
                                                                   }
                                                               }
                                                           }
                                                       }
                                                       return map;
                                                   });

        }

        /// <summary>
        /// Maps a ports-table key to its port and interface column names by the OID it contains,
        /// checked in a fixed order. Unrecognized keys return false, their tables are ignored, and
        /// the ref values stay as passed.
        /// </summary>
        private static bool ExtractPortAndIntfColumnNames(string key, ref string portColumn, ref string intfColumn)
        {
            if (key.Contains("1.3.6.1.4.1.9.3.6.13.1"))
            {
                portColumn = "3";
                intfColumn = "1";
                return true;
            }
            if (key.Contains("1.3.6.1.4.1.9.5.1.4.1.1"))
            {
                portColumn = "2";
                intfColumn = "11";
                return true;
            }
            if (key.Contains("1.3.6.1.2.1.17.1.4.1"))
            {
                portColumn = "1";
                intfColumn = "2";
                return true;
            }
            return false;
        }


        /// <summary>
        /// Reads speed from column 5 by position; a value that does not parse, including one larger
        /// than int.MaxValue, leaves InterfaceSpeed unchanged.
        /// </summary>
        private static void SetIfSpeed(InterfaceInfo sourceInterface, DataRow row)
        {
            int ifSpeed = 0;
            if (int.TryParse(row[5] as string, out ifSpeed))
            {
                sourceInterface.InterfaceSpeed = ifSpeed;
            }
        }

        /// <summary>
        /// Always assigns, so an unknown type code sets ADType to null.
        /// </summary>
        private static void SetADType(InterfaceInfo sourceInterface, DataRow row)
        {
            sourceInterface.ADType = ADTypesHelper.GetDTypeNode(row[3] as string)?.Description;
        }

        /// <summary>
        /// Sets the MAC only when the sync-form value is valid; otherwise any MAC already on the
        /// interface is kept.
        /// </summary>
        private static void SetMACAddress(InterfaceInfo sourceInterface, DataRow row)
        {
            var macAddress = (row["6"] as string)?.ToSyncMACAddress();
            if (macAddress != null && macAddress.IsValidMAC())
            {
                sourceInterface.MACAddress = macAddress;
            }
        }
        #endregion
    }
}
