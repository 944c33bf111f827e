/*
 * Locates components by property criteria instead of a fixed path. PropertyName and
 * OC_PropertyName are always sent as criteria, and the two value properties are added only when
 * not empty. On first use, Load searches options under ThisDevice with these criteria and caches
 * the distinct product IDs, a path and a group name. Later reads of ComponentProductIds, ItemPath,
 * GroupName and IsMatch reuse that cache. The quantity and statistics methods instead search
 * components under the device passed to each call.
 */
using ElterixAPI;
using NreAPI;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Solbetia.NreRules.Locators
{
    internal class OCProductComponentLocator : IComponentLocator, ICloneable
    {
        public string PropertyName { get; set; }
        public string OC_PropertyValue { get; set; }
        public string OC_PropertyName { get; set; }
        public string Product_PropertyValue { get; set; }
        public Device ThisDevice { get; set; }
        
        /// <summary>
        /// Copies only the settings, not the cached results, so the clone runs its own Load on
        /// first use.
        /// </summary>
        public object Clone()
        {
            return new OCProductComponentLocator()
            {
                PropertyName = this.PropertyName,
                OC_PropertyValue = OC_PropertyValue,
                OC_PropertyName = OC_PropertyName,
                Product_PropertyValue = Product_PropertyValue,
                ThisDevice = ThisDevice
            };
        }

        public IEnumerable<int> ComponentProductIds
        {
            get
            {
                Load();
                return this.componentProductIds;
            }
        }

        public IEnumerable<int> ItemPath
        {
            get
            {
                Load();
                return this.itemPath;
            }
        }


        public IEnumerable<CandidateOption> GetCandidateOptions(Device thisDevice)
        {
            Load();
            return new CandidateOption[] { Utils.CreateCandidateOption(thisDevice, ComponentProductIds, ItemPath) };
        }

        IEnumerable<int> componentProductIds;
        IEnumerable<int> itemPath;
        HashSet<int> componentsDict;
        bool isLoaded = false;
        string groupName;

        public string GroupName
        {
            get
            {
                Load();
                return groupName;
            }
        }

        public bool IsSingleProduct
        {
            get
            {

                // Reading ItemPath triggers Load, so this answer depends on the cached path.
                return Utils.IsSingleOC(this.ItemPath);
            }
        }

        public int GetQty(Device thisDevice, List<Device> deviceList)
        {
            Load();
            Dictionary<string, string> param = GenerateParamMap();
            // Searches under the device passed in, not ThisDevice, using the same criteria that
            // Load used.
            var components = SearchComponentHelper.SearchComponentsByCriteria(thisDevice, param);
            deviceList?.AddRange(components);
            if (components != null && components.Any())
                return components.Sum(cur => cur.Int32Quantity);
            return 0;

        }

        public IEnumerable<QtyInfoNode> GetQtyInfo(Device thisDevice, List<Device> deviceList)
        {
            Load();
            Dictionary<string, string> param = GenerateParamMap();
            var components = SearchComponentHelper.SearchComponentsByCriteria(thisDevice, param);
            return Utils.GetQtyInfo(deviceList, components);
        }

        public UOMStatistics GetOMStatistics(Device thisDevice, List<Device> deviceList)
        {
            UOMStatistics statistics = null;
            Load();
            Dictionary<string, string> param = GenerateParamMap();
            var components = SearchComponentHelper.SearchComponentsByCriteria(thisDevice, param);
            deviceList?.AddRange(components);
            if (components != null && components.Any())
                statistics = Utils.GetOMStatistics(components);
            return statistics;
        }

        public bool IsMatch(Option option)
        {
            Load();
            // A null set means Load found no options, so no option can match.
            if (componentsDict == null)
                return false;
            int productID = option.OptionalDevice.ProductID;
            if (!componentsDict.Contains(productID))
                return false;
            bool res = true;
            // With a loaded path, the option must also sit at that path; without one, the product
            // ID alone decides.
            if (ItemPath != null)
                res = Utils.IsEqual(itemPath, option.ItemPath);
            return res;
        }

        private void Load()
        {
            if (isLoaded)
                return;
            // The flag is set before searching, so a null result is never retried and the cached
            // fields stay null for the life of the object.
            isLoaded = true;
            var param = GenerateParamMap();
            var list = SearchComponentHelper.SearchOptionsByCriteria(ThisDevice, param);
            if (list == null)
                return;
            if(!String.IsNullOrEmpty(OC_PropertyValue))
            {
                // A path is cached only when an OC property value narrows the search; the first
                // option with a non-null path wins.
                this.itemPath = list.Where(cur => cur.Path != null).Select(cur => cur.Path).FirstOrDefault();
            }
            // For example, options with IDs 12, 12 and 40 give product IDs 12 and 40, which also
            // fill the lookup set used by IsMatch.
            componentProductIds = list.Select(cur => cur.ID).Distinct();
            componentsDict = new HashSet<int>(componentProductIds);
            // With a product value set, the group name is the Name of the first product ID;
            // otherwise it is the Description of the last ID in the cached path. An empty sequence
            // yields 0, which skips the lookup and leaves groupName null.
            if (!String.IsNullOrEmpty(this.Product_PropertyValue))
            {
                int productID = componentProductIds.FirstOrDefault();
                if (productID != 0)
                {
                    var details = Device.GetPropertiesForProductID(new string[] { "Name" }, productID);
                    this.groupName = details?.Values?.FirstOrDefault();
                }
            }
            else
            {
                if (itemPath != null)
                {
                    int productID = itemPath.LastOrDefault();
                    if (productID != 0)
                    {
                        var details = Device.GetPropertiesForProductID(new string[] { "Description" }, productID);
                        this.groupName = details?.Values?.FirstOrDefault();
                    }
                }
            }
        }

        /// <summary>
        /// Value keys are left out entirely when their property is empty, rather than sent as empty
        /// strings.
        /// </summary>
        private Dictionary<string, string> GenerateParamMap()
        {
            Dictionary<string, string> param = new Dictionary<string, string>();
            param["propName"] = this.PropertyName;
            param["ocpropName"] = this.OC_PropertyName;
            if (!String.IsNullOrEmpty(OC_PropertyValue))
                param["ocpropVal"] = this.OC_PropertyValue;
            if (!String.IsNullOrEmpty(Product_PropertyValue))
                param["propVal"] = this.Product_PropertyValue;
            return param;
        }
    }
}
