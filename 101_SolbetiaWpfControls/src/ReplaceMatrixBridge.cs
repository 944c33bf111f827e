/*
 * Gathers device lists from a project database, either through a scope dialog, a caller-supplied
 * device list or a caller-supplied generator, and shows them in modal WPF windows for replacement
 * or replacement history. Prices come from maps keyed by product id and by catalog number, with an
 * optional per-instance discount applied to get a net price. After a window closes, the user's
 * mapping is passed to a callback held in one static event. Each public entry point attaches the
 * callback only when the event is empty and detaches it before returning. The other public methods
 * turn flat device lists into DevInfo trees and back.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Solbetia.DX.DAL.Utils;
using Solbetia.ReportScopeDialog;
using Solbetia.WpfControls.Model;
using Solbetia.WpfControls.Resources;
using Solbetia.WpfControls.Utils;
using Solbetia.WpfControls.ViewModels;
using Solbetia.WpfControls.ViewModels.ReplaceMatrixHistory;
using Solbetia.WpfControls.Views;
using Solbetia.WpfControls.Views.ReplaceMatrixHistory;

namespace Solbetia.WpfControls
{
    public class ReplaceMatrixBridge
    {
        /// <summary>
        /// Shared by every call. The methods here add a handler only when the event is empty, so
        /// they never attach more than one handler of their own at a time.
        /// </summary>
        private static event DelegateReplaceDevices EventReplaceDevices;

        /// <summary>
        /// Returns false when no device list could be built. Otherwise it shows the replace window
        /// and returns true, or the callback's result when a callback is attached. A cancelled
        /// scope dialog yields an empty, non-null list, so that case still goes on to the window.
        /// </summary>
        public static bool InvokeReplaceMatrix(long projectId, string projectName, ScopeData scope,
            IEnumerable<DeviceData> selectedScopeDevices, string projectConnectionString, string libConnectionString,
            int priceListId, long plId, string pricelistDbFilePath, bool bShowScopeDialog = true, bool bShowRebate = false,
            DelegateReplaceDevices replaceDevicesFunc = null)
        {
            // The default flags apply here: EOL filtering is on and system-selected devices are
            // excluded. This means the VxP database must be open and demo users are stopped.
            var lstDevices = ShowScopeAndCreateList(scope, selectedScopeDevices, projectConnectionString, libConnectionString,
                priceListId, plId, pricelistDbFilePath, bShowScopeDialog);
            if (lstDevices == null)
                return false;
            // Adding only when the event is empty keeps it to one handler, so the value returned
            // below is that handler's.
            if (replaceDevicesFunc != null && EventReplaceDevices == null)
                EventReplaceDevices += replaceDevicesFunc;

            var vm = new AlternativeDeviceVm(projectName, lstDevices, libConnectionString, priceListId, plId, pricelistDbFilePath)
            {
                ShowRebate = bShowRebate
            };
            var view = new MainWindow(vm, string.Format(Resource.IDS_REPLACE_MATRIX_CONFIGURATION_CAPTION, projectName));

            // ensure that mouse cursor is displayed properly after dialog closes
            Cursor.Current = Cursors.Default;
            // ShowDialog blocks until the window closes, so ReplaceDevicesMap is read only after
            // the user has finished editing it.
            view.ShowDialog();
            // With no handler attached, the mapping chosen in the window is not used, and the call
            // reports success.
            if (EventReplaceDevices == null)
                return true;
            var result = EventReplaceDevices(vm.ReplaceDevicesMap);
            // Detaching here lets the next call attach its own callback, since attaching only
            // happens when the event is empty.
            EventReplaceDevices -= replaceDevicesFunc;
            return result;
        }

        /// <summary>
        /// Builds the device list without showing a replace window. Returns null when no list was
        /// built, otherwise the list itself, which may be empty if the scope dialog was cancelled.
        /// No callback is ever invoked here.
        /// </summary>
        public static IEnumerable<IBaseDevice> CreateBomAnalyzerData(long projectId, string projectName, ScopeData scope,
            IEnumerable<DeviceData> selectedScopeDevices, string projectConnectionString, string libConnectionString,
            int priceListId, long plId, string pricelistDbFilePath, bool bShowScopeDialog = true, DelegateReplaceDevices replaceDevicesFunc = null,
            Func<IEnumerable<string>, IEnumerable<DeviceData>> generateDeviceData = null
            )
        {
            // no need to let the user select system-selected devices in the scope dialog box.
            // as this specific option is not available in the BOM analyzer.
            scope.IsSupportSelections = false;

            // filterEol false skips the VxP database-open check and the demo-user check, and it
            // makes CreateData return its list unfiltered. bIncludeSystemSelected is true. A
            // non-null generateDeviceData replaces CreateData whenever the scope dialog is used.
            var lstDevices = ShowScopeAndCreateList(scope, selectedScopeDevices, projectConnectionString, libConnectionString,
                priceListId, plId, pricelistDbFilePath, bShowScopeDialog, false, true, generateDeviceData);
            if (lstDevices == null)
                return null;

            // The callback is detached again before returning, as the replace calls do, so a later
            // InvokeReplaceMatrix or InvokeReplaceMatrixHistory call attaches its own.
            if (replaceDevicesFunc != null && EventReplaceDevices == null)
                EventReplaceDevices += replaceDevicesFunc;
            EventReplaceDevices -= replaceDevicesFunc;

            return lstDevices;
        }


        /// <summary>
        /// Skips the scope dialog and uses the given drawings directly. It returns false only for
        /// an empty connection string or a null drawing map, otherwise true or the callback's
        /// result.
        /// </summary>
        public static bool InvokeReplaceMatrixHistory(long projectId, string projectName,
           Dictionary<long, string> drawingIDsToNameMap, string projectConnectionString
           , string replacedDevIdAttrName, string replacedDateAttrName,
           DelegateReplaceDevices replaceDevicesFunc = null)
        {
            if (string.IsNullOrEmpty(projectConnectionString) || drawingIDsToNameMap == null)
                return false;
            // The order matters: CreateHistoryData treats index 0 as the replaced-device attribute
            // and any other attribute name as the date.
            var attrNames = new List<string>() { replacedDevIdAttrName, replacedDateAttrName };
            var lstDevices = CreateHistoryData(drawingIDsToNameMap, projectConnectionString, attrNames);

            if (replaceDevicesFunc != null && EventReplaceDevices == null)
                EventReplaceDevices += replaceDevicesFunc;

            var vm = new HistoryDeviceVm(lstDevices, projectName, projectConnectionString);
            var view = new History(vm, string.Format(Resource.IDS_HISTORY_CAPTION, projectName));
            // As in InvokeReplaceMatrix, ReplaceHistoryDevicesMap is read only after the modal
            // window has closed.
            view.ShowDialog();
            if (EventReplaceDevices == null)
                return true;
            var result = EventReplaceDevices(vm.ReplaceHistoryDevicesMap);
            EventReplaceDevices -= replaceDevicesFunc;
            return result;

        }

        /// <summary>
        /// Returns null for a missing connection string, a null drawing map, no device rows on the
        /// drawings, or an empty converted list. Steps: read the devices on the drawings, collect
        /// their ids, add vendor-88 components as extra devices, build the price maps, convert
        /// rows, then apply catalog prices and discounts. Filtering is the last step and is
        /// optional. The product-id price map is passed back through the ref parameter.
        /// </summary>
        private static IEnumerable<DeviceData> CreateData(Dictionary<long, string> drawingIDsToNameMap,
            string projectConnectionString, string libConnectionString,
            int priceListId, long plId, string pricelistDbFilePath,
            ref Dictionary<int, double> productIdToPriceMap,
            bool filetrEol = true, bool bIncludeSystemSelected = false)
        {
            if (string.IsNullOrEmpty(projectConnectionString) || string.IsNullOrEmpty(libConnectionString))
                return null;
            if (drawingIDsToNameMap == null)
                return null;
            using (var db = new ProjectDbAccess(projectConnectionString))
            {
                DataTable dtProj = db.GetCiscoDevicesOnDrawing(drawingIDsToNameMap.Keys);
                if (dtProj == null || dtProj.Rows.Count == 0)
                {
                    return null;
                }

                // productIdMap and productInstanceIdMap are used as sets, with key equal to value.
                // quantityMap holds each instance's effective quantity so that component
                // quantities can be multiplied by their parent's. catalogNumMap collects the
                // custom catalog numbers for the catalog price query.
                var productIdMap = new Dictionary<int, int>();
                var productInstanceIdMap = new Dictionary<int, int>();
                var quantityMap = new Dictionary<int, int>();
                var catalogNumMap = new Dictionary<string, string>();

                // Instance ids whose components are fetched. A device repeated on several rows
                // adds its id more than once.
                var devInsts = new List<int>();

                dtProj.AsEnumerable().ToList().ForEach(row =>
                    {
                        int productId = row.Field<int>("PRODUCT_ID");
                        if (!productIdMap.ContainsKey(productId))
                            productIdMap.Add(productId, productId);

                        int devInstId = row.Field<int>("DEVICE_INSTANCE_ID");
                        if (!productInstanceIdMap.ContainsKey(devInstId))
                            productInstanceIdMap.Add(devInstId, devInstId);

                        int quantity = row.Field<int>("QUANTITY");
                        // For an instance id seen on several rows, the last row's quantity is
                        // kept.
                        quantityMap[devInstId] = quantity;

                        devInsts.Add(devInstId);
                    }
                );

                // custom solution components (vendor_id=88) must be added to device list as well
                List<DeviceData> lstCustomDevices = new List<DeviceData>();
                DataTable dtComponents = db.GetAllComponents(devInsts);

                foreach (DataRow row in dtComponents.Rows)
                {
                    int productId = row.Field<int>("PRODUCT_ID");
                    int devInstId = row.Field<int>("inst_id");

                    // A component whose instance is already a top-level device row is skipped, so
                    // it is not listed twice.
                    if (productInstanceIdMap.ContainsKey(devInstId))
                        continue;

                    int nVendorID = row.Field<int>("vendor_id");
                    if (nVendorID != 88)
                    {
                        continue;
                    }

                    if (!productIdMap.ContainsKey(productId))
                        productIdMap.Add(productId, productId);

                    if (!productInstanceIdMap.ContainsKey(devInstId))
                        productInstanceIdMap.Add(devInstId, devInstId);

                    devInsts.Add(row.Field<int>("inst_id"));

                    DeviceData dev = new DeviceData(libConnectionString)
                    {
                        ProductID = row.Field<int>("PRODUCT_ID"),
                        ProductInstanceID = row.Field<int>("inst_id"),
                        PartNumber = row.Field<string>("CATALOG_NUM"),
                        CatalogNum = row.Field<string>("CATALOG_NUM"),
                        Description = row.Field<string>("DESCRIPTION"),
                        SystemSelected = row.Field<int>("SYSTEM_SELECTED") > 0
                    };

                    // for some Cisco customized solution
                    string strName = row.Field<string>("NAME");
                    int nQty = row.Field<int>("qty");
                    // Both placeholder catalog numbers are replaced by the row's NAME, so each
                    // custom item is priced and shown under its own number.
                    if (dev.CatalogNum.Equals("Cisco Custom Device1") || dev.CatalogNum.Equals("Cisco Custom Service"))
                    {
                        dev.CatalogNum = strName;
                    }
                    // The possibly replaced number is recorded, so the catalog price query looks
                    // up the name rather than the placeholder.
                    catalogNumMap[dev.CatalogNum] = dev.CatalogNum;
                    
                    dev.Quantity = nQty;
                    // The quantity is forced to 1 before the parent multiplication below. For
                    // example, an item with this prefix and qty 5 under a parent of qty 3 ends
                    // with quantity 1 * 3 = 3.
                    if(dev.CatalogNum.StartsWith("CON-"))
                        dev.Quantity = 1;

                    // the hierarchy parent always appears above its children in the DataTable
                    // sort order. So just need to look up the map once on each row;
                    int parentId = row.Field<int>("parent_id");
                    // Example: the parent instance has an effective quantity of 2 and the
                    // component row has qty 4, so the component gets 8. Storing 8 lets a
                    // grandchild below it multiply by 8.
                    if (quantityMap.ContainsKey(parentId))
                    {
                        int parentQty = quantityMap[parentId];
                        dev.Quantity = dev.Quantity * parentQty;
                        quantityMap[devInstId] = dev.Quantity;
                    }

                    // The suffix uses the row's own qty, not the multiplied quantity. For example,
                    // NAME "Rack" with qty 3 becomes "Rack[3]" even under a parent of qty 2.
                    dev.Name = nQty > 1 ? strName + "[" + nQty.ToString() + "]" : strName;
                    lstCustomDevices.Add(dev);
                }
                
                // Used only by the EOL filter at the end.
                LibraryDbAccess libDb = LibraryDbAccess.GetLibrary(libConnectionString);

                // A plId of -1 means no price list, so an empty map is used and every product-id
                // lookup misses.
                productIdToPriceMap = plId != -1
                    ? VxPUtils.CreateMapProductIDToPrice(plId, pricelistDbFilePath, productIdMap)
                    : new Dictionary<int, double>();
                // The cast matches ConvertDataToDeviceList, which builds an ObservableCollection
                // or returns null. Custom devices are appended to this same collection afterwards.
                ObservableCollection<DeviceData> deviceList = (ObservableCollection<DeviceData>)ConvertDataToDeviceList(dtProj, productIdToPriceMap, dtComponents, drawingIDsToNameMap, priceListId, libConnectionString);
                if (deviceList == null || deviceList.Count == 0)
                    return null;

                //Get cat num price map
                var catalogQueryDevices = new Dictionary<string, string>(catalogNumMap);
                foreach (var catNum in deviceList.Select(dev => dev.CatalogNum).Distinct())
                    catalogQueryDevices[catNum] = catNum;

                var catalogPriceMap = plId != -1
                    ? VxPUtils.CreateMapPCatalogNumToPrice(plId, pricelistDbFilePath, catalogQueryDevices)
                    : new Dictionary<string, double>();

                foreach (DeviceData dev in lstCustomDevices)
                {
                    // System-selected custom devices and those with no product-id price get 0.
                    // This differs from ConvertDataToDeviceList, which uses -1 for a missing
                    // price.
                    dev.Price = dev.SystemSelected || !productIdToPriceMap.ContainsKey(dev.ProductID) ? 0 : productIdToPriceMap[dev.ProductID];
                    deviceList.Add(dev);
                }

                //Override list price
                DataTable discountTable = db.QueryGetDeviceAttributeByInstanceIds(
                    productInstanceIdMap.Keys.Select(key => (long)key), ".Project Discount");
                Dictionary<int, string> discountMap = null;

                if (discountTable != null)
                {
                    // The table must hold one row per instance, because ToDictionary throws on a
                    // repeated key.
                    discountMap = discountTable.AsEnumerable().ToDictionary(row => row.Field<int>(0),
                         row => row.Field<string>(1));

                    // calculate partner discounted price
                    foreach (var dev in deviceList)
                    {
                        // A catalog-number price overrides the product-id price whenever one was
                        // found.
                        if (catalogPriceMap.ContainsKey(dev.CatalogNum))
                            dev.Price = catalogPriceMap[dev.CatalogNum];
                        
                        // Example: Price 100 and discount text "15" give 100 - (100 * 15) / 100 =
                        // 85. Text that does not parse leaves NetPrice untouched.
                        if (dev.Price > 0 && discountMap.ContainsKey(dev.ProductInstanceID))
                        {                            
                            string strDiscount = discountMap[dev.ProductInstanceID];
                            double dDiscount = 0;
                            if (double.TryParse(strDiscount, out dDiscount))
                                dev.NetPrice = dev.Price - ((dev.Price * dDiscount) / 100);
                        }
                        else // Fallback for GLOBAL pricelist. Price will be zero and so we check for this and return List Price
                            dev.NetPrice = dev.Price;
                    }
                }

                // When true, devices not found in the VxP database are removed first, then EOL
                // devices. The result is returned as a new ObservableCollection.
                if (filetrEol)
                {
                    IEnumerable<DeviceData> listDevicesFiltered = VxPUtils.FilterDevicesNotExistInVxpDatabase(deviceList);

                    // filter EOL devices or devices can't be exchanged in other than HIER view
                    IEnumerable<DeviceData> listEOLFiltered = VxPUtils.FilterEOLDevices(libDb, listDevicesFiltered, priceListId, plId, pricelistDbFilePath);

                    ObservableCollection<DeviceData> lstDevices = new ObservableCollection<DeviceData>(listEOLFiltered);
                    return lstDevices;
                }
                else
                {
                    return deviceList;
                }
            }
        }

        /// <summary>
        /// Tree node for the hierarchical view. Prices are kept as text. CreateHierarchicalData
        /// fills Children one level deep, while FromDeviceData fills them recursively and is the
        /// only code here that sets IsParent.
        /// </summary>
        public class DevInfo
        {
            public string CatalogNumber { get; set; }
            public string Description { get; set; }
            public string Path { get; set; }
            public int ProductId { get; set; }
            public int InstanceId { get; set; }
            public int Quantity { get; set; }
            public string UnitListPrice { get; set; }
            public string ExtendedListPrice { get; set; }
            public int GraphicsId { get; set; }

            public List<DevInfo> Children { get; set; }
            public bool IsParent { get; set; }
        }

        /// <summary>
        /// Builds a two-level tree containing only devices in deviceList. It returns an empty list
        /// when deviceList is null or empty, and null when the recursive query returns no rows. A
        /// row's path uses '/' between levels, and a path with no '/' is a root device.
        /// </summary>
        public static List<DevInfo> CreateHierarchicalData(string projectConnectionString, 
            IEnumerable<IBaseDevice> deviceList)
        {
            // Only the first device seen for each product id and for each instance id is kept.
            var devInstIddMap = new Dictionary<int, IBaseDevice>();
            var productIdMap = new Dictionary<int, IBaseDevice>();
            var servicesMap = new Dictionary<int, string>();
            if (deviceList != null)
            {
                foreach (var dev in deviceList)
                {
                    // for some Cisco customized solution
                    if (dev.Description.Equals("Cisco Custom Service"))
                        servicesMap[dev.ProductInstanceID] = dev.PartNumber;
                    else if(dev.Description.Equals("Cisco Custom Device1"))
                        servicesMap[dev.ProductInstanceID] = dev.CatalogNum;
                    if (!productIdMap.ContainsKey(dev.ProductID))
                        productIdMap.Add(dev.ProductID, dev);
                    if (!devInstIddMap.ContainsKey(dev.ProductInstanceID))
                        devInstIddMap.Add(dev.ProductInstanceID, dev);
                }
            }

            if (productIdMap.Count == 0)
                return new List<DevInfo>();
            
            var ret = new List<DevInfo>();
            using (var db = new ProjectDbAccess(projectConnectionString))
            {
                DataTable dtProj = db.QueryGetDevicesWithComponentsRecursive();
                
                if (dtProj == null || dtProj.Rows.Count == 0)
                    return null;
                var delimiter = '/';
                var secondLevelItems = new List<DevInfo>();
                var devComponentsData = new Dictionary<string, DevInfo>();
                dtProj.AsEnumerable().ToList().ForEach(row =>
                    {
                        int productId = row.Field<int>("PRODUCT_ID");
                        

                        // Rows are kept only when both the product id and the instance id belong
                        // to the given devices. Other instances of a product that is in scope are
                        // skipped by the instance check.
                        if (productIdMap.ContainsKey(productId)) // device in the scope.
                        {
                            string catNum = row.Field<string>("catalog_num");
                            string path = row.Field<string>("path").ToString();
                            int instId = row.Field<int>("inst_id");
                            int qty = row.Field<int>("qty");
                            // Counts the '/' separators. For example, "R1/C2/C3" gives 2, and "R1"
                            // gives 0, which marks a root.
                            int splitTimes = path.Count(f => f == delimiter);
                            if (devInstIddMap.ContainsKey(instId))
                            {                                
                                var devMeta = devInstIddMap[instId];
                                string description = devMeta.Description;                                

                                // for some Cisco customized solution
                                if (catNum.Equals("Cisco Custom Service") && servicesMap.ContainsKey(instId))
                                {
                                    catNum = servicesMap[instId];
                                    description = string.Empty;
                                }
                                // This lookup has no guard, so the instance must already be in
                                // servicesMap from a device whose Description was this
                                // placeholder.
                                if (catNum.Equals("Cisco Custom Device1"))
                                {
                                    catNum = servicesMap[instId];
                                    description = string.Empty;
                                }

                                // Unit and extended list price are both the device's Price as
                                // text. Neither is multiplied by the quantity.
                                var data = new DevInfo
                                {
                                    CatalogNumber = catNum,
                                    Path = path,
                                    ProductId = productId,
                                    InstanceId = instId,
                                    Quantity = qty,
                                    Description = description,
                                    ExtendedListPrice = devMeta.Price.ToString(),
                                    UnitListPrice = devMeta.Price.ToString(),
                                    GraphicsId = devInstIddMap[instId].GraphicsID,
                                    Children = new List<DevInfo>()
                                };

                                // Roots are keyed by their full path, which has no separator, so
                                // children can find them by their first path segment.
                                if (splitTimes == 0) // root-level device
                                {
                                    ret.Add(data);
                                    if (!devComponentsData.ContainsKey(path))
                                        devComponentsData.Add(path, data);
                                }
                                else
                                {
                                    // Items at any depth of 1 or more are collected here and
                                    // attached after all rows are read. This way a root listed
                                    // after its children is still found.
                                    secondLevelItems.Add(data);
                                }
                            }
                        }
                    }
                );

                // Each item hangs directly under the root named by its first segment. For example,
                // "R1/C2/C3" goes under "R1", not under "R1/C2", so the tree is two levels deep.
                // An item whose root is not in scope is dropped.
                foreach (var item in secondLevelItems)
                {
                    // find parent
                    int pos = item.Path.IndexOf(delimiter);
                    
                    if (pos > 0)
                    {
                        // class complete name(classId+typeId+mfgId+modelId), pick it out as key
                        // and traverse a DevInfo collection contain *ONLY* root-level items,
                        // and accquire the corresponding parent item.
                        string parentkey = item.Path.Substring(0, pos);
                        if (devComponentsData.ContainsKey(parentkey))
                        {
                            var parentItem = devComponentsData[parentkey];
                            // append into its' children-list.
                            parentItem.Children.Add(item);
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Makes one DeviceData per project row, in row order. It returns null for a null drawing
        /// map, project table or price map. The location is the drawing name, or empty when the
        /// drawing is not in the map.
        /// </summary>
        private static IEnumerable<DeviceData> ConvertDataToDeviceList(
            DataTable dtProj, Dictionary<int, double> productIdToPrice,
            DataTable dtComponents, Dictionary<long, string> drawingIDsToNameMap,
            int priceListId, string libConnectionString)
        {
            if (drawingIDsToNameMap == null)
                return null;
            if (dtProj == null || productIdToPrice == null)
                return null;
            ObservableCollection<DeviceData> deviceList = new ObservableCollection<DeviceData>();
            dtProj.AsEnumerable().ToList().ForEach(row =>
                {
                    var dev = new DeviceData(libConnectionString);

                    // The int column is widened to long to match the keys of the drawing map.
                    long drawingId = row.Field<int>("DRAWING_ID");
                    dev.Location = !drawingIDsToNameMap.ContainsKey(drawingId)
                        ? string.Empty
                        : drawingIDsToNameMap[drawingId].ToString();

                    int productId = row.Field<int>("PRODUCT_ID");
                    dev.ProductID = productId;
                    dev.ProductInstanceID = row.Field<int>("DEVICE_INSTANCE_ID");
                    dev.PartNumber = row.Field<string>("CATALOG_NUM");
                    dev.CatalogNum = row.Field<string>("CATALOG_NUM");
                    dev.Description = row.Field<string>("DESCRIPTION");
                    dev.GraphicsID = row.Field<int>("GOBJ_ID");
                    dev.Vendor = row.Field<string>("VENDOR_NAME");
                    // -1 marks a product with no price in the product-id map.
                    dev.Price = productIdToPrice.ContainsKey(productId) ? productIdToPrice[productId] : -1;

                    // for some Cisco customized solution
                    string strName = row.Field<string>("NAME");
                    // Only the service placeholder is replaced here. For components, CreateData
                    // handles both placeholders.
                    if (dev.PartNumber.Equals("Cisco Custom Service"))
                    {
                        dev.PartNumber = strName;
                        dev.CatalogNum = strName;
                    }

                    int nQty = row.Field<int>("QUANTITY");
                    
                    // The name gets the same "[n]" suffix as in CreateData. For example, qty 2
                    // with NAME "Core" gives "Core[2]".
                    dev.Name = nQty > 1 ? strName + "[" + nQty.ToString() + "]" : strName;
                    dev.Quantity = nQty;

                    deviceList.Add(dev);

                    // Called after the device is in the list, so the components are filled on the
                    // same listed object.
                    VxPUtils.CreateComponents(dev, dtComponents, productIdToPrice, libConnectionString);
                }
            );
            return deviceList;
        }

        /// <summary>
        /// Returns one history entry per device instance, with multiple attribute rows merged into
        /// it. It returns null for an empty connection string or a null drawing map.
        /// </summary>
        private static IEnumerable<IBaseDevice> CreateHistoryData(Dictionary<long, string> drawingIDsToNameMap,
            string projectConnectionString
            , IReadOnlyList<String> filterAttrNames
            )
        {
            if (string.IsNullOrEmpty(projectConnectionString))
                return null;
            if (drawingIDsToNameMap == null)
                return null;
            var lstDevices = new ObservableCollection<DeviceDataHistory>();
            Dictionary<int, DeviceDataHistory> dataTmp = new Dictionary<int, DeviceDataHistory>();
            using (var db = new ProjectDbAccess(projectConnectionString))
            {
                DataTable dtProj = db.GetHistoryDevicesOnDrawing(drawingIDsToNameMap.Keys, filterAttrNames);
                dtProj.AsEnumerable().ToList().ForEach(row =>
                    {
                        var dev = new DeviceDataHistory();
                        long drawingId = row.Field<int>("DRAWING_ID");
                        dev.Location = !drawingIDsToNameMap.ContainsKey(drawingId)
                            ? string.Empty
                            : drawingIDsToNameMap[drawingId].ToString();

                        int productId = row.Field<int>("PRODUCT_ID");
                        dev.ProductID = productId;
                        int productInstanceid = row.Field<int>("DEVICE_INSTANCE_ID");
                        dev.ProductInstanceID = productInstanceid;
                        dev.PartNumber = row.Field<string>("PRODUCT_NAME");
                        dev.CatalogNum = row.Field<string>("CATALOG_NUM");
                        dev.Description = row.Field<string>("DESCRIPTION");
                        dev.GraphicsID = row.Field<int>("GOBJ_ID");
                        string strName = row.Field<string>("NAME");
                        int nQty = row.Field<int>("QUANTITY");
                        dev.Name = nQty > 1 ? strName + "[" + nQty.ToString() + "]" : strName;

                        VipInfoData vipInfo = PromotionXpert.GetVIPInfoIdBySku(dev.CatalogNum);
                        dev.VipProgram = vipInfo != null ? vipInfo.Name : string.Empty;

                        // The first row of an instance builds the entry, and later rows for that
                        // instance contribute only their attribute value. For example, two rows
                        // for instance 7 set ReplacedDeviceCatalogNum from the first attribute and
                        // ReplacedDate from the other.
                        if (!dataTmp.ContainsKey(productInstanceid))
                            dataTmp.Add(productInstanceid, dev);
                        string strGroup = row.Field<string>("STRING_VALUE");
                        string strData = row.Field<string>("DATA");
                        // Any attribute name other than the first is treated as the date.
                        if (strGroup.Equals(filterAttrNames[0].ToString()))
                            dataTmp[productInstanceid].ReplacedDeviceCatalogNum = strData;
                        else
                            dataTmp[productInstanceid].ReplacedDate = strData;
                    }
                );
                dataTmp.Values.ToList().ForEach(lstDevices.Add);
            }
            return lstDevices;
        }

        /// <summary>
        /// Prices, graphics ids and filters a caller-given device list. The product-id price map is
        /// returned through ref even when the early return below is taken. It returns null only for
        /// an empty connection string.
        /// </summary>
        private static IEnumerable<DeviceData> CreateDataForSelectedDevices(IEnumerable<DeviceData> selectedScopeDevices,
            string projectConnectionString, string libConnectionString,
            int priceListID, long plID, string pricelistDbFilePath,
            ref Dictionary<int, double> productIDToPriceMap)
        {
            if (string.IsNullOrEmpty(projectConnectionString))
                return null;

            var productIdMap = new Dictionary<int, int>();

            // Reuses the list when the input already is one, so it is enumerated once.
            var scopeDevices = selectedScopeDevices as IList<DeviceData> ?? selectedScopeDevices.ToList();
            foreach (var productId in scopeDevices.Select(dev => dev.ProductID).Where(productId => !productIdMap.ContainsKey(productId)))
            {
                productIdMap.Add(productId, productId);
            }

            var productIdToPrice = VxPUtils.CreateMapProductIDToPrice(plID, pricelistDbFilePath, productIdMap);
            productIDToPriceMap = productIdToPrice;

            var productInstanceToGraphicsIdMap = new Dictionary<long, long>();

            // Each selected device must have a distinct instance id, because Dictionary.Add throws
            // on a repeat. 0 stands for "not yet found".
            scopeDevices.ToList().ForEach(dev => productInstanceToGraphicsIdMap.Add(dev.ProductInstanceID, 0));

            using (var db = new ProjectDbAccess(projectConnectionString))
            {
                DataTable dtProj = db.GetProductGraphicsID(productInstanceToGraphicsIdMap.Keys);
                if (dtProj == null || dtProj.Rows.Count == 0)
                {
                    // With no graphics rows, the input devices come back unfiltered and without
                    // prices set here.
                    return scopeDevices;
                }

                dtProj.AsEnumerable().ToList().ForEach(row =>
                    {
                        long productInstance = row.Field<int>("DEVICE_INSTANCE_ID");
                        long devGrphicsId = row.Field<int>("GOBJ_ID");
                        
                        if (productInstanceToGraphicsIdMap.ContainsKey(productInstance))
                            productInstanceToGraphicsIdMap[productInstance] = devGrphicsId;
                    }
                );

                scopeDevices.ToList().ForEach(dev =>
                    {
                        long productInstanceID = dev.ProductInstanceID;

                        // Instances that the query did not return keep graphics id 0.
                        if (productInstanceToGraphicsIdMap.ContainsKey(productInstanceID))
                            dev.GraphicsID = (int)productInstanceToGraphicsIdMap[productInstanceID];
                    }
                );

                LibraryDbAccess libDb = LibraryDbAccess.GetLibrary(libConnectionString);

                IEnumerable<DeviceData> listDevicesFiltered = VxPUtils.FilterDevicesNotExistInVxpDatabase(scopeDevices);

                // filter EOL devices or devices can't be exchanged in other than HIER view
                IEnumerable<DeviceData> listEOLFiltered = VxPUtils.FilterEOLDevices(libDb, listDevicesFiltered, priceListID, plID, pricelistDbFilePath);

                var afterFilter = listEOLFiltered as IList<DeviceData> ?? listEOLFiltered.ToList();
                afterFilter.ToList().ForEach(dev =>
                {
                    int productId = dev.ProductID;
                    // -1 marks a missing price, the same convention as ConvertDataToDeviceList.
                    if (productIdToPrice != null && productIdToPrice.ContainsKey(productId))
                        dev.Price = productIdToPrice[productId];
                    else
                        dev.Price = -1;
                });

                ObservableCollection<DeviceData> lstDevices = new ObservableCollection<DeviceData>(afterFilter);
                return lstDevices;
            }
        }

        /// <summary>
        /// Returns null when the VxP database is closed (EOL filtering only), a connection string
        /// is empty, the user is a demo user (EOL filtering only), or the data is null or empty. An
        /// empty result shows a message first. A cancelled scope dialog returns an empty list
        /// instead of null.
        /// </summary>
        private static IEnumerable<DeviceData> ShowScopeAndCreateList(ScopeData scope, IEnumerable<DeviceData> selectedScopeDevices,
            string projectConnectionString, string libConnectionString,
            int priceListId, long plId, string pricelistDbFilePath,
            bool bShowScopeDialog = true, bool filterEol = true, bool bIncludeSystemSelected = false
            , Func<IEnumerable<string>, IEnumerable<DeviceData>> generateDeviceData = null
            )
        {
            if (filterEol && !VxPUtils.IsVxpDBOpen())
                return null;
            if (string.IsNullOrEmpty(projectConnectionString) || string.IsNullOrEmpty(libConnectionString))
                return null;
            // The given devices are used only when they are non-empty and the dialog is not
            // requested. If bShowScopeDialog is true, the dialog is shown and the given devices
            // are ignored.
            bool bUseSelectedDevices = (selectedScopeDevices != null && selectedScopeDevices.Any() && !bShowScopeDialog);
            if (!bUseSelectedDevices)
            {
                scope.IsSupportFilter = false;

                // The user's drawing choice is stored on scope and read below through
                // DrawingSelectedIdToNameMap.
                if (!ScopeDialogBridge.InvokeDocScopeDialog(scope))
                    return new List<DeviceData>();
            }

            // The wait cursor stays until InvokeReplaceMatrix resets it before opening its window.
            Cursor.Current = Cursors.WaitCursor;

            if (filterEol) // VXP replacement matrix
            {
                // check for demo users
                if (VxPUtils.IsDemoUser())
                {
                    VxPUtils.showDemoUserDialog();
                    return null;
                }
            }

            Dictionary<long, string> drawingIDsToNameMap = scope.DrawingSelectedIdToNameMap;
            Dictionary<int, double> productIdToPriceMap = null;
            // The order of choice is: given devices, then generateDeviceData, then CreateData.
            // generateDeviceData receives the drawing names, not their ids.
            var lstDevices = bUseSelectedDevices ? selectedScopeDevices : ((generateDeviceData != null) ? generateDeviceData(drawingIDsToNameMap.Values) : CreateData(drawingIDsToNameMap, projectConnectionString,
                libConnectionString, priceListId, plId, pricelistDbFilePath, ref productIdToPriceMap,
                filterEol, bIncludeSystemSelected));
            if (lstDevices == null)
                return null;

            var listDevices = lstDevices as IList<DeviceData> ?? lstDevices.ToList();
            // The message is shown only here, so a null result from the steps above returns
            // without one.
            if (!listDevices.Any())
            {
                /* no matching device in replace matrix */
                MessageBox.Show(Resource.IDS_REPLACE_MATRIX_NO_ALTERNATIVE_MSG,
                    Resource.IDS_REPLACE_MATRIX_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.None);
                return null;
            }
            return listDevices;
        }

        /// <summary>
        /// Recurses through Components only when the device is a DeviceData. Any other IBaseDevice,
        /// or one with null Components, gets null Children. IsRoot is true only for the top call.
        /// </summary>
        private static DevInfo FromDeviceData(IBaseDevice deviceData, bool IsRoot)
        {
            
            var d = new DevInfo
            {
                CatalogNumber = deviceData.CatalogNum,
                Description = deviceData.Description,
                IsParent = IsRoot,
                InstanceId = deviceData.ProductInstanceID,
                GraphicsId = deviceData.GraphicsID,
                ExtendedListPrice = deviceData.Price.ToString(),
                ProductId = deviceData.ProductID,
                Quantity = deviceData.Quantity,
                UnitListPrice = deviceData.Price.ToString(),
                Children = (deviceData as DeviceData)?.Components?.Select(cur => FromDeviceData(cur, false)).ToList()
            };
            return d;
        }

        public static List<DevInfo> FromDeviceData(IEnumerable<IBaseDevice> col)
        {
            // A null collection gives null. Each element becomes a root node with its whole
            // component tree.
            return col?.Select(cur => FromDeviceData(cur, true)).ToList();
        }

        /// <summary>
        /// Depth-first, each device before its components. For example, A with components B (which
        /// has C) and D gives A, B, C, D.
        /// </summary>
        public static List<IBaseDevice> ToFlat(IEnumerable<IBaseDevice> col)
        {
            var ret = new List<IBaseDevice>();
            foreach (var device in col)
            {
                AddToList(device, ret);
            }
            return ret;
        }

        private static void AddToList(IBaseDevice deviceData, List<IBaseDevice> ret)
        {
            ret.Add(deviceData);
            // Only DeviceData has Components, so other IBaseDevice types are added as leaves.
            if ((deviceData as DeviceData)?.Components != null)
            {
                foreach (var comp in (deviceData as DeviceData)?.Components)
                {
                    AddToList(comp, ret);
                }
            }
        }
    }
}
