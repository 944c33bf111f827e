/*
 * Gathers the active project's top-level product tree through the exporter and flattens it into
 * one DeviceTreeItem per product ID with summed quantities. It serializes that list to JSON with
 * type names and string enums, then opens the BCX Advisor window modally with the hub
 * authorization header. The whole sequence is bracketed by a named application action. The private
 * helpers are called only from the public entry point and share the dictionaries and result list
 * passed down to them.
 */
using DxAPI;
using Solbetia.DXHubDAL;
using Solbetia.Foundation.Configurator;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;

namespace Solbetia.Desktop.DesignExpert.JNXFileFormat
{
    using Project = DxAPI.Project;

    public class BcxAdvisor
    {
        #region public methods
        /// <summary>
        /// Static entry point that blocks until the advisor window closes, because ShowDialog is
        /// modal.
        /// </summary>
        public static void OpenBcxAdvisor()
        {
            // BeginAction and EndAction use the same name and bracket all the work below.
            Application.ActiveApplication.BeginAction("OpenBcxAdvisor");

            Project proj = Application.ActiveApplication.ActiveProject;
            // Stays 0 when there is no active project, and 0 is then passed to the exporter as the
            // project ID.
            int projectId = 0;
            if (proj != null)
                projectId = proj.GetProjectID();

            HubDAL hubDal = HubDAL.GetInstance();
            Dictionary<int, int> productIDtoQtyMap = new Dictionary<int, int>();
            List<ProductTreeItem> pttiList = new List<ProductTreeItem>();

            DateTime dt = System.DateTime.Now;
            // The exporter fills productIDtoQtyMap and pttiList in place. Server IDs come from the
            // hub attribute only when the hub is set to upload server IDs; otherwise the attribute
            // name is null.
            ProjectExporter.GetTopLevelProductTreeItemsAndLinks(new IDHandlerInfo() { TakeNbjUIDAsClientID = true, TakeServerID = true, attributeNameForServerID = hubDal.UploadHubServerId ? hubDal.HubServerIdAttribute : null, TakePriceInfo = hubDal.TakePriceInfo }, projectId, productIDtoQtyMap, pttiList, null);
            List<DeviceTreeItem> flatList = CreateConsolidatedFlatList(pttiList);

            TypeNameHandling test = TypeNameHandling.Objects;
            // Objects type-name handling writes a $type entry for each object. Reference loops are
            // serialized rather than raising an error.
            JsonSerializerSettings settings = new JsonSerializerSettings
            {
                TypeNameHandling = test,
                ReferenceLoopHandling = ReferenceLoopHandling.Serialize
            };
            settings.Converters.Add(new StringEnumConverter());
            var elapsedTime = (DateTime.Now - dt).ToString();
            var data = JsonConvert.SerializeObject(flatList, settings);
            var length = data.Length;
            elapsedTime = (DateTime.Now - dt).ToString();

            // The hub's authorization header goes to the window, which sets it on outgoing browser
            // request headers.
            BcxAdvisorWnd inst = new BcxAdvisorWnd(hubDal.GetAuthorizationHeader);
            inst.ShowDialog();

            Application.ActiveApplication.EndAction("OpenBcxAdvisor");
        }

        #endregion

        #region private methods 

        /// <summary>
        /// Walks every top-level item depth-first and merges entries that share a ProductID,
        /// keeping the order in which each product ID is first met. Example: top-level A (qty 2)
        /// with child B (qty 1), then top-level B (qty 3), gives [A:2, B:4].
        /// </summary>
        private static List<DeviceTreeItem> CreateConsolidatedFlatList(List<ProductTreeItem> list)
        {
            Dictionary<int, int> productIDtoQtyMap = new Dictionary<int, int>();
            Dictionary<int, DeviceTreeItem> productIDToDtiMap = new Dictionary<int, DeviceTreeItem>();
            List<DeviceTreeItem> result = new List<DeviceTreeItem>();

            foreach (ProductTreeItem item in list)
            {
                CreateFlatListFromProductTreeItems(item, productIDToDtiMap, productIDtoQtyMap, result);
            }

            return result;
        }

        /// <summary>
        /// Add current device and its children to flat list
        /// </summary>
        private static void CreateFlatListFromProductTreeItems(ProductTreeItem pti, Dictionary<int, DeviceTreeItem> productIdToDtiMap, Dictionary<int, int> productIdToQtyMap, List<DeviceTreeItem> result)
        {
            // A null item is skipped; the item and all of its descendants are visited.
            if (pti == null)
                return;

            // The parent is added before its children, so the traversal is pre-order.
            AddPtiToList(pti, productIdToDtiMap, productIdToQtyMap, result);
            if (pti.Children == null)
                return;
            foreach (ProductTreeItem childPti in pti.Children)
            {
                CreateFlatListFromProductTreeItems(childPti, productIdToDtiMap, productIdToQtyMap, result);
            }
        }

        /// <summary>
        /// If the current device has already been added then add the quantity. 
        /// Otherwise, add a new DeviceTreeItem
        /// </summary>
        private static void AddPtiToList(ProductTreeItem pti, Dictionary<int, DeviceTreeItem> productIdToDtiMap, Dictionary<int, int> productIdToQtyMap, List<DeviceTreeItem> result)
        {
            // A repeated ProductID updates the existing entry in place, so the result keeps one
            // entry per product. Only ProductID and Quantity are carried into the new item.
            if (productIdToDtiMap.TryGetValue(pti.ProductID, out DeviceTreeItem dti))
            {
                int newQty = dti.Quantity + pti.Quantity;
                dti.Quantity = newQty;
                productIdToQtyMap[pti.ProductID] = newQty;
            }
            else
            {
                var deviceTreeItem = new DeviceTreeItem() { ProductID = pti.ProductID, Quantity = pti.Quantity };
                result.Add(deviceTreeItem);
                productIdToDtiMap[pti.ProductID] = deviceTreeItem;
                productIdToQtyMap[pti.ProductID] = deviceTreeItem.Quantity;
            }
        }

        #endregion
    }
}
