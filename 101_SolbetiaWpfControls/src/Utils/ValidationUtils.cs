/*
 * Decides which project devices need validation and groups them for display. CreateData takes
 * devices from the caller in delta mode, or otherwise from the selected drawings. It asks the
 * library database which products support validation and marks each device Valid or NotValid from
 * its stored version and price-list attributes. Through its ref list it returns only supported
 * devices whose BOM attribute is not "no". CreateCollapsedDevList then merges devices with
 * matching component descriptions. It reads a connection string that CreateData leaves in a static
 * field, so CreateData must run first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Solbetia.DX.DAL.Utils;
using Solbetia.WpfControls.Model;
using Solbetia.WpfControls.Model.ValidateConfiguration;
using Solbetia.WpfControls.Resources;
using JalreTix;

namespace Solbetia.WpfControls.Utils
{
    /// <summary>
    /// Attribute names passed to the project queries. The version and date names select each
    /// device's validation attributes, and the price-list name selects the stored price id.
    /// </summary>
    internal struct ValidationAttrNames
    {
        internal static string ValidationVerAttrName = "Validation Ver";
        internal static string ValidationPriceIdAttrName = "Validation Price List ID";
        internal static string ValidationCountryAttrName = "Validation Country Code";
        internal static string ValidationDateAttrName = "LastValidationTime";
    }

    public class ValidationUtils
    {
        /// <summary>
        /// Static state shared by all calls; each CreateData run overwrites both fields.
        /// </summary>
        private static ProjectDbAccess _dalProjlHelper = null;
        private static string _projConnString = null;

        /// <summary>
        /// Returns false on an empty connection string, on a failed step, or when no device passes
        /// the filters. On success, expandeDevices is replaced with one entry per distinct instance
        /// id. Every device examined gets Status, LastValidationDate and IsSelected set, including
        /// devices later left out of the result and caller-supplied objects in delta mode.
        /// </summary>
        public static bool CreateData(long projId, string projConnString, string libConnString,
            int ciscoPriceId, string libVer,
            Dictionary<long, string> drawingSelectedIdToNameMap,
            IEnumerable<ValidateDevice> selectedDevices, ref List<ValidateDevice> expandeDevices)
        {
            if (string.IsNullOrEmpty(projConnString) || string.IsNullOrEmpty(libConnString))
                return false;

            // Check if there are pre selected device when in delta mode
            bool hasPreSelectedDevice = selectedDevices != null && selectedDevices.Any();

            // CreateDevComponentsDescription opens its own access object from this connection string.
            _projConnString = projConnString;
            // Stored in the static field; it is disposed at the end of this block.
            using (_dalProjlHelper = new ProjectDbAccess(projConnString))
            {
                // Step 1. Create flat map[dev.ProductId, true] from the library, that is, the devices' rules 
                // - Assume that each device has a single supporting rule
                // - Ignore device's" Validation Ver", "Validation Price List ID", "Validation Country Code" attribuets
                //   since they are per device, and may change between devices in same project
                List<long> devAllComponents;
                // In full mode the product ids come from the recursive component query, so nested
                // components are checked as well. A null map means the query gave no rows, and the
                // run ends with a logged error.
                if (!hasPreSelectedDevice)
                {
                    var devAllComponentsMap = GetDevComponentDataMap(_dalProjlHelper);
                    if (devAllComponentsMap == null)
                        return Utils.ErrMessage(Resource.IDS_VALIDATE_ERROR_MSG_GETTING_DEVICE_COMPONENTS);

                    devAllComponents = devAllComponentsMap.Values.Select(dev => dev.ProfuctId).ToList();
                }
                else // in case of delta the necessary devices provided by the client
                    devAllComponents = selectedDevices.Select(dev => (long) dev.ProductID).ToList();

                Dictionary<long, bool> devSupportMap = new Dictionary<long, bool>();
                // Through ref, devSupportMap is replaced by a map from product id to whether the
                // library holds properties, rules or external validation data for it.
                if (!CreateDevValidationMap(libConnString, devAllComponents, ref devSupportMap))
                    return false;

                // Step 2. Get the specific devices either from client in case of delta,
                // or by expanding all devices "on drawing" according the scope and "removed" status.
                var specificDevices = hasPreSelectedDevice ? selectedDevices : CreateExpandedDevList(_dalProjlHelper, drawingSelectedIdToNameMap);
                // CreateExpandedDevList returns null when the drawings hold no matching devices,
                // and that ends the run with false.
                if (specificDevices == null)
                    return false;

                // Step 3. set the validation status to each one (check the attributes + whether it's supporting validaion
                var devInternalValidationMap =
                    CreateDevValidationAttrMap(_dalProjlHelper,
                        specificDevices.Select(dev => (long) dev.ProductInstanceID).ToList());

                // Keyed by instance id, so a device listed twice appears once in the result, and
                // the first occurrence wins.
                Dictionary<int, ValidateDevice> expandeDevMap = new Dictionary<int, ValidateDevice>();
                var bomNoMap = CreateDevBomNoMap(projConnString);

                foreach (ValidateDevice dev in specificDevices)
                {
                    // A device with no validation attributes stays NotValid with an empty
                    // last-validation date.
                    ValidationStatus status = ValidationStatus.NotValid;
                    string lastupdate = string.Empty;
                    if (devInternalValidationMap.ContainsKey(dev.ProductInstanceID))
                    {
                        var attr = devInternalValidationMap[dev.ProductInstanceID];
                        if (CheckValidation(ciscoPriceId, attr.ValidationVer, (int) dev.VendorId,
                                attr.ValidationPriceListId))
                            status = ValidationStatus.Valid;

                        lastupdate = attr.ValidationLastUpdate;
                    }

                    dev.Status = status;
                    dev.LastValidationDate = lastupdate;
                    // Devices that are not already Valid start out selected.
                    dev.IsSelected = !status.Equals(ValidationStatus.Valid);

                    // Products missing from the support map or mapped to false are dropped, and so
                    // are instances whose BOM attribute is "no".
                    if (!devSupportMap.ContainsKey(dev.ProductID) || !devSupportMap[dev.ProductID])
                        continue;

                    if (bomNoMap.ContainsKey(dev.ProductInstanceID))
                        continue;

                    if (!expandeDevMap.ContainsKey(dev.ProductInstanceID))
                        expandeDevMap.Add(dev.ProductInstanceID, dev);
                }

                expandeDevices = expandeDevMap.Values.ToList();
            }

            return expandeDevices.Count != 0;
        }

        /// <summary>
        /// Fails when the version attribute is empty. It also fails when the vendor id equals the
        /// resource vendor id and the stored price-list id differs from the expected one. Example:
        /// with an expected id of 12, a stored "11" or "" fails. Any other vendor passes on a
        /// non-empty version alone.
        /// </summary>
        private static bool CheckValidation(int ciscoPriceId, string validationVersion, int vendorId, string validationPriceId)
        {
            if (string.IsNullOrEmpty(validationVersion) ||
                (vendorId.ToString().Equals(Resource.IDS_CISCO_VENDOR_ID) && !validationPriceId.Equals(ciscoPriceId.ToString())))
                return false;

            return true;
        }

        /// <summary>
        /// Builds a grouping key from the device's product id, its status string, and each
        /// component's product id and quantity, with components sorted by product id. A component
        /// belongs to the device when its path starts with the instance id and a slash, so instance
        /// 42 matches "42/7" but not "420/7". Each call reopens the project database and reruns the
        /// recursive query.
        /// </summary>
        private static string CreateDevComponentsDescription(IBaseDevice dev)
        {
            // Relies on the project connection string left in the static field by CreateData.
            Dictionary<string, ValidteDevInfo> devAllComponents;
            using (var dalHelper = new ProjectDbAccess(_projConnString))
                devAllComponents = GetDevComponentDataMap(dalHelper);
            if (devAllComponents == null)
                return string.Empty;

            var devComponents = devAllComponents
                    .Where(comp => comp.Key.StartsWith(dev.ProductInstanceID + "/"))
                    .Select(comp => comp.Value).ToList();

            var sortedDevComponents = devComponents.OrderBy(c => c.ProfuctId).ToList();
            var desc = string.Empty;
            sortedDevComponents.ForEach(c => desc += c.ProfuctId + "^" + c.Qty + "," + StringComparison.InvariantCultureIgnoreCase);

            var validateDev = dev as ValidateDevice;
            // Returns an empty string for anything that is not a ValidateDevice, so all such
            // devices share one key.
            if (validateDev == null)
                return string.Empty;

            return dev.ProductID + ":" + validateDev.GetStatusString() + ":" + desc;
        }

        /// <summary>
        /// Every requested product id starts at false, then becomes true if any of the three
        /// library tables has a row for it. DataRowCollection.Contains searches by primary key, so
        /// those tables need one on the product id. The result is true whenever at least one id was
        /// checked, whatever the flags are, so only an empty id list yields false.
        /// </summary>
        private static bool CreateDevValidationMap(string libraryConnectionString, IEnumerable<long> devComponentsData, 
                                                   ref Dictionary<long, bool> devSupportValidationMap)
        {
            var supported = devSupportValidationMap;
            foreach (long dev in devComponentsData.Where(dev => !supported.ContainsKey(dev)))
                devSupportValidationMap.Add(dev, false);

            var devSupportValidTmpMap = new Dictionary<long, bool>();
            using (LibraryDbAccess dalLibHelper = LibraryDbAccess.GetLibrary(libraryConnectionString))
            {
                var devPropertiesData = dalLibHelper.Query_GetDeviceProperties(devSupportValidationMap.Keys);
                var devRulesData = dalLibHelper.Query_GetDeviceRules(devSupportValidationMap.Keys);
                var devExtValidationData = dalLibHelper.Query_GetCiscoDevicExternalValidation(devSupportValidationMap.Keys);

                foreach (var key in devSupportValidationMap.Keys.Where(key => !devSupportValidTmpMap.ContainsKey(key)))
                {
                    devSupportValidTmpMap[key] = (devPropertiesData?.Rows != null &&
                                                  devPropertiesData.Rows.Count > 0 &&
                                                  devPropertiesData.Rows.Contains(key))
                                                 ||
                                                 (devRulesData?.Rows != null &&
                                                  devRulesData.Rows.Count > 0 && 
                                                  devRulesData.Rows.Contains(key))
                                                 ||
                                                 (devExtValidationData?.Rows != null &&
                                                  devExtValidationData.Rows.Count > 0 &&
                                                  devExtValidationData.Rows.Contains(key));
                }

                // The parameter is ref, so the caller's variable now points to the new map. The
                // dictionary being cleared is the one the caller passed in.
                devSupportValidationMap.Clear();
                devSupportValidationMap = devSupportValidTmpMap;
            }

            return devSupportValidationMap.Values.Any();
        }

        /// <summary>
        /// Maps to true each instance id whose BOM attribute reads "no" after trimming, in any
        /// case; " No " also matches. A failed query is logged and yields an empty map, so the BOM
        /// check then excludes no device.
        /// </summary>
        private static Dictionary<long, bool> CreateDevBomNoMap(string projConnString)
        {
            Dictionary<long, bool> bomNoMapping = new Dictionary<long, bool>();

            using (var dalHelper = new ProjectDbAccess(projConnString))
            {
                var bomNoDevices = dalHelper.QueryGetDevicesWithBomNo();
                if (bomNoDevices == null)
                    Utils.ErrMessage(Resource.IDS_VALIDATE_ERROR_MSG_GET_DEVICE_BOM_ATTRIBUTE);

                bomNoDevices?.AsEnumerable().ToList().ForEach(row =>
                {
                    long productInstanceId = row.Field<int>("DEVICE_INSTANCE_ID");
                    string sBom = row.Field<string>("DATA");
                    if (sBom.ToLower().Trim().Equals("no", StringComparison.InvariantCultureIgnoreCase) && 
                        !bomNoMapping.ContainsKey(productInstanceId))
                        bomNoMapping.Add(productInstanceId, true);
                });
            }

            return bomNoMapping;
        }

        /// <summary>
        /// Keys component rows by their path and keeps the first row when a path repeats. Returns
        /// null, not an empty map, when there are no rows. It also stores the helper it receives in
        /// the static field.
        /// </summary>
        private static Dictionary<string, ValidteDevInfo> GetDevComponentDataMap(ProjectDbAccess dalProjlHelper)
        {
            _dalProjlHelper = dalProjlHelper;
            Dictionary<string, ValidteDevInfo> devComponentsData;
            var devComponentsId = dalProjlHelper.QueryGetDevicesWithComponentsRecursive();
            if (devComponentsId == null || devComponentsId.Rows.Count == 0)
                return null;

            devComponentsData = new Dictionary<string, ValidteDevInfo>();
            devComponentsId.AsEnumerable().ToList().ForEach(row =>
            {
                long inst_id = row.Field<int>("inst_id");
                long product_id = row.Field<Int32>("product_id");
                string path = row.Field<string>("path").ToString();
                int qty = row.Field<Int32>("qty");

                ValidteDevInfo dev = new ValidteDevInfo() { InstanceId = inst_id, ProfuctId = product_id, Path = path, Qty = qty, SupportValidation = false };
                if (!devComponentsData.ContainsKey(path))
                    devComponentsData.Add(path, dev);
            });

            return devComponentsData;
        }

        /// <summary>
        /// When the attribute query returns nothing, the error is logged and an empty map comes
        /// back, which leaves every device NotValid. The first row per instance id is kept.
        /// </summary>
        private static Dictionary<int, ValidationAttributesData> CreateDevValidationAttrMap(ProjectDbAccess dalProjlHelper, 
            IEnumerable<long> productInstanceId)
        {
            Dictionary<int,ValidationAttributesData>instanceIdToDevAttrMap = new Dictionary<int, ValidationAttributesData>();

            IList<long> instances = productInstanceId as IList<long> ?? productInstanceId.ToList();
            var devicesValidationData = dalProjlHelper.QueryGetDeviceValidationAttributesByProductInstanceId(instances,
                                        ValidationAttrNames.ValidationVerAttrName,
                                        ValidationAttrNames.ValidationDateAttrName);

            if (devicesValidationData == null || devicesValidationData.Rows.Count <= 0)
            {
                Utils.ErrMessage(Resource.IDS_VALIDATE_ERROR_MSG_ATTRIBUTE_VALIDATION_DATA);
                return instanceIdToDevAttrMap;
            }

            var ciscoPriceIdMap = GetCiscoPriceIdMap(dalProjlHelper, instances);
            if (ciscoPriceIdMap == null)
                Utils.ErrMessage(Resource.IDS_VALIDATE_ERROR_MSG_GET_CISCO_PRICE_ID);

            devicesValidationData.AsEnumerable().ToList().ForEach(row =>
            {
                int prodInstanceId = row.Field<int>("DEVICE_INSTANCE_ID");
                // The price-list id is filled only when VENDOR_ID equals the vendor value in
                // ValidationVendors and a price id was found. Otherwise it stays empty.
                string ciscoPriceId = row.Field<int>("VENDOR_ID").Equals((int)ValidationVendors.CiscoSystem) &&
                                      ciscoPriceIdMap.ContainsKey(prodInstanceId)
                                          ? ciscoPriceIdMap[prodInstanceId]
                                          : string.Empty;

                ValidationAttributesData attrData = new ValidationAttributesData()
                {
                    ValidationVer = row.Field<string>("VALIDATION_VER"),
                    ValidationPriceListId = ciscoPriceId,
                    ValidationLastUpdate = row.Field<string>("VALIDATION_LAST_UPDATE")
                };

                if (!instanceIdToDevAttrMap.ContainsKey(prodInstanceId))
                    instanceIdToDevAttrMap.Add(prodInstanceId, attrData);
            });

            return instanceIdToDevAttrMap;
        }

        /// <summary>
        /// Never returns null, because a null table yields an empty map. The first price id seen
        /// for an instance is kept.
        /// </summary>
        private static Dictionary<long, string> GetCiscoPriceIdMap(ProjectDbAccess dalProjlHelper, IEnumerable<long> productInstanceId)
        {
            Dictionary<long, string> ciscoInstanceIdToPriceId = new Dictionary<long, string>();
            var priceIdTable = dalProjlHelper.QueryGetDeviceAttributeByInstanceIds(productInstanceId,
                ValidationAttrNames.ValidationPriceIdAttrName);

            priceIdTable?.AsEnumerable().ToList().ForEach(row =>
            {
                int instanceId = row.Field<int>("DEVICE_INSTANCE_ID");
                string priceId = row.Field<string>("VALIDATION_PRICE_ID");

                if (!ciscoInstanceIdToPriceId.ContainsKey(instanceId))
                    ciscoInstanceIdToPriceId[instanceId] = priceId;
            });

            return ciscoInstanceIdToPriceId;
        }

        /// <summary>
        /// Returns null when the query yields no rows. Otherwise it builds one device per row, with
        /// duplicates kept; CreateData later removes duplicates by instance id. Drawing ids not
        /// found in the map get an empty DrawingPath.
        /// </summary>
        private static IEnumerable<ValidateDevice> CreateExpandedDevList(ProjectDbAccess dalProjlHelper, Dictionary<long, string> drawingSelectedIdToNameMap)
        {
            List<ValidateDevice> devices;
            var specialDevices = dalProjlHelper.GetDevicesOnDrawingWithoutEol(drawingSelectedIdToNameMap.Keys);
            if (specialDevices == null || specialDevices.Rows.Count == 0)
                return null;

            devices = new List<ValidateDevice>();
            specialDevices.AsEnumerable().ToList().ForEach(row =>
            {
                int drawingId = row.Field<int>("DRAWING_ID");
                string drawingPath = drawingSelectedIdToNameMap.ContainsKey(drawingId)
                    ? drawingSelectedIdToNameMap[drawingId]
                    : string.Empty;

                ValidateDevice d = new ValidateDevice()
                {
                    ProductID = row.Field<int>("PRODUCT_ID"),
                    PartNumber = row.Field<string>("CATALOG_NUM"),
                    Name = row.Field<string>("PRODUCT_NAME"),
                    ProductInstanceID = row.Field<int>("DEVICE_INSTANCE_ID"),
                    Vendor = row.Field<string>("VENDOR_NAME"),
                    VendorId = row.Field<int>("VENDOR_ID"),
                    Quantity = row.Field<int>("QUANTITY"),
                    GraphicsID = row.Field<int>("GOBJ_ID"),
                    DrawingPath = drawingPath
                };
                devices.Add(d);
            });
            return devices;
        }

        /// <summary>
        /// Returns null for a null or empty list. Devices with equal descriptions merge into a copy
        /// of the first one seen. Quantities add up, later graphics ids are appended to
        /// ConsolidateObjIds, IsModeCollapsed is set, and the last validation date is cleared.
        /// Example: two devices with quantities 1 and 3, the same components and the same status
        /// become one device with quantity 4.
        /// </summary>
        internal static List<ValidateDevice> CreateCollapsedDevList(List<ValidateDevice> devices)
        {
            if (devices == null || devices.Count == 0)
                return null;

            Dictionary<string, ValidateDevice> collapsedDeviceMap = new Dictionary<string, ValidateDevice>();
            foreach (var dev in devices)
            {
                // Each description reads the connection string left by CreateData, so this fails
                // to find components unless CreateData ran earlier.
                string devDescription = CreateDevComponentsDescription(dev);
                ValidateDevice collapsedDev = new ValidateDevice(dev) { IsSelected = dev.IsSelected };

                if (!collapsedDeviceMap.ContainsKey(devDescription))
                    collapsedDeviceMap.Add(devDescription, collapsedDev);
                else
                {
                    collapsedDeviceMap[devDescription].Quantity += collapsedDev.Quantity;
                    collapsedDeviceMap[devDescription].IsModeCollapsed = true;
                    collapsedDeviceMap[devDescription].ConsolidateObjIds.Add(collapsedDev.GraphicsID);
                    collapsedDeviceMap[devDescription].LastValidationDate = string.Empty;
                }
            }
            return collapsedDeviceMap.Values.ToList();
        }
    }
}
