/*
 * Groups configuration items into containers by following each item's ParentID up to its topmost
 * ancestor, then groups those containers by install location. It also copies reference codes from
 * an acknowledge response onto the items that share a part number. SplitToMap first builds a
 * child-to-parent map over the whole payload, and then GetContainerID walks each item up that map
 * to find its group key. SplitPayLoad returns just the groups, and SplitPayLoadPerLocation reads
 * each group's root item to choose its location.
 */
using BeldeTia.Contract;
using BeldeTia.OAGI1;
using BeldeTia.Services;
using Elterix.Communication.Helpers;
using System.Collections.Generic;
using System.Linq;

namespace BeldeTia
{
    public class ConfigCheckServiceOAGI
    {
        /// <summary>
        /// Walks every line of the first configuration. It returns false at the first line missing
        /// a part number or reference code, but items matched by earlier lines keep the RefCode
        /// they were already given. It returns true only when every line was complete.
        /// </summary>
        private static bool UpdateRefCode(ConfigItem[] items, ProcessConfigurationType prType, AcknowledgeConfigurationType acType)
        {
            if (acType == null) return false;

            var area = acType.DataArea;
            if (area == null) return false;
            var configuration = ArrayHelper<ConfigurationType>.SafeGet(area.Configuration, 0);
            if (configuration == null) return false;
            if (configuration.ConfigurationLine == null) return false;
            foreach (var oneConfigurationLine in configuration.ConfigurationLine)
            {
                if (oneConfigurationLine == null) return false;
                var configuredItem = ArrayHelper<ConfiguredItemType>.SafeGet(oneConfigurationLine.ConfiguredItem, 0);
                if (configuredItem == null) return false;
                var item = configuredItem.Item;
                if (item == null) return false;
                if (item.ItemID == null) return false;

                string partNumber = "";
                // The first ItemID whose scheme is "CiscoPartNumber" supplies the part number; IDs
                // with other schemes are skipped.
                foreach (var oneItemID in item.ItemID)
                {
                    if (oneItemID.ID == null) continue;
                    if (oneItemID.ID.schemeName == "CiscoPartNumber")
                    {
                        partNumber = oneItemID.ID.Value;
                        break;
                    }
                }

                if (string.IsNullOrEmpty(partNumber))
                {
                    return false;
                }

                var userArea = configuredItem.UserArea;
                if (userArea == null) return false;
                var ciscoExtensions = userArea.CiscoExtensions;
                if (ciscoExtensions == null) return false;
                var ciscoLine = ciscoExtensions.CiscoLine;
                if (ciscoLine == null) return false;
                var configuratorInformation = ciscoLine.ConfiguratorInformation;
                if (configuratorInformation == null) return false;
                if (configuratorInformation.ProductConfigurationReference == null) return false;
                var refCode = configuratorInformation.ProductConfigurationReference.Value;

                // Every item with a matching PartNumber gets the line's refCode, and a later line
                // with the same part number overwrites it.
                foreach (var oneItem in items)
                {
                    if (oneItem.PartNumber == partNumber)
                    {
                        oneItem.RefCode = refCode;
                    }
                }
            }

            return true;
        } 

        /// <summary>
        /// Recursively search for top container from map
        /// </summary>
        /// <param name="childToParentMap"></param>
        /// <param name="sourceID"></param>
        /// <returns>ID of the top container</returns>
        private static decimal GetContainerID(Dictionary<decimal, decimal> childToParentMap, decimal sourceID)
        {
            // Follows parent links iteratively and stops at an ID that has no entry in the map or
            // whose parent is 0. With map {5→3, 3→1, 1→0}, ID 5 goes to 3 and then to 1, and 1 is
            // returned because its parent is 0. If 3's parent were 7 and 7 were absent from the
            // map, 7 would be returned.
            while (true)
            {
                decimal parentID = -1;
                if (childToParentMap.TryGetValue(sourceID, out parentID) == false)
                {
                    return sourceID;
                }
                if (parentID == 0) return sourceID; // top detected
                sourceID = parentID; // to find recursively
            }
        }
        /// <summary>
        /// Split into each container
        /// </summary>
        /// <param name="payLoad"></param>
        /// <returns></returns>
        public static SortedDictionary<decimal, LinkedList<ConfigItem>> SplitToMap(IEnumerable<ConfigItem> payLoad)
        {
            //
            //  make childparent map
            //
            var childToParentMap = new Dictionary<decimal, decimal>();
            foreach (var one in payLoad)
            {
                // Indexer assignment means a duplicated curID does not throw; the last item's
                // ParentID wins.
                childToParentMap[one.curID] = one.ParentID;
            }

            //
            //  Split
            //
            var ret = new SortedDictionary<decimal, LinkedList<ConfigItem>>();
            // payLoad is enumerated a second time here, so it must yield the same items on each
            // pass.
            foreach (var one in payLoad)
            {
                LinkedList<ConfigItem> curList = null;
                // Items whose chain ends at an ID outside the payload are grouped under that
                // outside ID.
                decimal containerID = GetContainerID(childToParentMap, one.curID);
                // A list is created the first time a container ID is seen, and items within it
                // keep their payload order.
                if (ret.TryGetValue(containerID, out curList) == false || curList == null)
                {
                    curList = new LinkedList<ConfigItem>();
                    ret[containerID] = curList;
                }
                curList.AddLast(one);
            }

            // SortedDictionary keeps the groups ordered by ascending container ID.
            return ret;
        }
        /// <summary>
        /// Split into each container
        /// </summary>
        /// <param name="payLoad"></param>
        /// <returns></returns>
        public static IEnumerable<IEnumerable<ConfigItem>> SplitPayLoad(IEnumerable<ConfigItem> payLoad)
        {
            return SplitToMap(payLoad).Values;
        }

        /// <summary>
        /// Split containers with location
        /// Location would be called from 'ContainerItem.InstallLocation', If it doesn't have one, It would be returned with response's default.
        /// </summary>
        /// <returns></returns>
        public static Dictionary<CCWLocation, IEnumerable<IEnumerable<ConfigItem>>> SplitPayLoadPerLocation(GetConfigSetServiceResponse response)
        {
            // CCWLocationComparer decides which locations count as the same key.
            var locationContainerMap = new Dictionary<CCWLocation, IEnumerable<IEnumerable<ConfigItem>>>(new CCWLocationComparer());
            var payLoadapByPartNumber = SplitPayLoad(response.ToArray());
            foreach (var oneContainer in payLoadapByPartNumber)
            {
                // find holder from container
                var holder = oneContainer.FirstOrDefault(cur => cur.ParentID == 0);
                if (holder != null)
                {
                    // Location precedence is the holder's own InstallLocation, then the
                    // response-wide InstallLocation, then a newly built CCWLocation.
                    var location = holder.InstallLocation != null ? holder.InstallLocation : response.InstallLocation;
                    if (location == null) location = new CCWLocation(); // get default location

                    IEnumerable<IEnumerable<ConfigItem>> containerList = null;
                    if (locationContainerMap.TryGetValue(location, out containerList) == false)
                    {
                        // The value is created as a List so that it can be cast back and appended
                        // to below.
                        containerList = new List<IEnumerable<ConfigItem>>();
                        locationContainerMap.Add(location, containerList);
                    }

                    ((List<IEnumerable<ConfigItem>>)containerList).Add(oneContainer);
                }
            }

            return locationContainerMap;
        }
    }
}
