/*
 * Rebuilds a device tree from the last request and response pair so that it matches the
 * hierarchical item tree generated from them. Sync builds a synchronizer, which is the extended
 * subclass when a setting asks for it. It then runs SyncLogic, which prunes devices no longer
 * referenced and walks the item tree through SyncRecursive and SyncLevel. Along the way it
 * attaches or removes devices until quantities match, then reconciles subscriptions, services,
 * discounts and sync attributes. Each item's SyncKeys hold device indexes as strings and link it
 * to its devices; they are read, pruned and extended as devices change. Failures set bIsViolated,
 * and unmatched service product names go into notFoundServices; both are copied into the returned
 * SyncResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElterixAPI;
using Solbetia.CiscoCORE.Translator.Contracts;
using Solbetia.CiscoCORE.Translator.Contracts.Extensions;
using NreAPI;
using Solbetia.CiscoCORE.Translator.Implementation;
using BeldeTia;
using JalreTix;
using Solbetia.CCWCrossContractTranslator;
using ProductType = Solbetia.CiscoCORE.Translator.Contracts.ProductType;
namespace CCWMediator
{
    public class CCWToNreSyncronizer
    {
        /// <summary>
        /// Fallback custom part name; AttachCustomDevice tries CUSTOM_DEVICE_NAME_1 first and uses
        /// this one only when that attach returns null.
        /// </summary>
        public static readonly string CUSTOM_DEVICE_NAME = "Cisco Custom Device";
        public static readonly string CUSTOM_DEVICE_NAME_1 = "Cisco Custom Device1";
        /// <summary>
        /// Set by any step that cannot place an item (parent with no devices, missing parent
        /// device, unknown product, ambiguous match) and reported as SyncResult.Violated; the sync
        /// still runs to the end.
        /// </summary>
        protected bool bIsViolated;
        /// <summary>
        /// Maps the index of a system-related device to the index of the root device it belongs to,
        /// filled only for root devices whose physical parent is named "SCOPE"; SyncLevel uses it
        /// to treat such devices as children of that root.
        /// </summary>
        protected Dictionary<int, int> systemRelationMap = new Dictionary<int, int>();
        /// <summary>
        /// Product name to service level code for services that had to be attached as custom
        /// services; the first level code seen for a name is kept.
        /// </summary>
        private Dictionary<string, string> notFoundServices = new Dictionary<string, string>();
        /// <summary>
        /// Config path of each direct child of a bundle root mapped to a copy of that child's sync
        /// keys, filled once at the end of SyncLogic.
        /// </summary>
        private Dictionary<string, LinkedList<string>> BundleChildren = new Dictionary<string, LinkedList<string>>();
        /// <summary>
        /// Passed to the hierarchical generator and also gates SetDiscount, which does nothing
        /// while this is null.
        /// </summary>
        private ConfigTreeItem basicTreetoTakeInfo = null;
        /// <summary>
        /// When true, newly attached devices inherit a "BOM(y/n)" value of "NO" from a parent that
        /// has it.
        /// </summary>
        protected bool SetBOMNoUnderBomNO = false;
        /// <summary>
        /// Protected so instances come only from Sync or from a subclass.
        /// </summary>
        protected CCWToNreSyncronizer()
        {
        }
        /// <summary>
        /// Sync keys are device indexes stored as strings; this parses the key and looks the device
        /// up by index.
        /// </summary>
        public static Device DeviceFromSyncKey( string sKey ) { return Device.GetDevice( Convert.ToInt32(sKey) ); }
        /// <summary>
        /// Entry point. It creates a fresh synchronizer per call, so the per-run maps start empty,
        /// and it sets the parse-attach-error flag around the run and restores its previous value
        /// afterwards. The result carries success, the violation flag, the not-found services (null
        /// when there are none) and the bundle children map.
        /// </summary>
        public static SyncResult Sync(Device device, CORETranslatorResponse initialCoreResponse, string lastRequest, string lastResponse, HashSet<int> unresolvedDevices, LinkedList<ConfigCoreItem> outlist = null, Dictionary<CCWLocationKey, List<ConfigCoreItem>> newUnresolvedDevices = null, IEnumerable<ConfigItem> toSyncList = null, bool bKeepProductType = false, ConfigTreeItem bBasicTree = null, bool bSetBOMNOUnderBomNO = false)
        {

            CCWToNreSyncronizer synchronizer;
            // Settings choose between this class and CCWToNreSyncronizerEx; both get the same BOM
            // flag and basic tree before the run.
            if (!ApplicationUtils.IsUseExtendedSpiltLogicInCCWSync())
            {
                synchronizer = new CCWToNreSyncronizer();
                synchronizer.SetBOMNoUnderBomNO = bSetBOMNOUnderBomNO;
            }
            else
            {
                synchronizer = new CCWToNreSyncronizerEx();
                synchronizer.SetBOMNoUnderBomNO = bSetBOMNOUnderBomNO;
            }
            synchronizer.basicTreetoTakeInfo = bBasicTree;
            // Keeps the previous flag value so it can be put back once SyncLogic returns.
            bool bSavePreRequsiteAvoidAutoSolveFlag = ApplicationUtils.SetAvoidParseAttachErrors(true);
            bool success = synchronizer.SyncLogic(device, initialCoreResponse, lastRequest, lastResponse, unresolvedDevices, outlist, newUnresolvedDevices, toSyncList, bKeepProductType);
            ApplicationUtils.SetAvoidParseAttachErrors(bSavePreRequsiteAvoidAutoSolveFlag);
            SyncResult retValue = new SyncResult { Status = success, Violated = synchronizer.bIsViolated };
            retValue.NotFoundServices = synchronizer.notFoundServices.Count > 0 ? synchronizer.notFoundServices : null;
            retValue.BundleChildren = synchronizer.BundleChildren;
            // The result still holds the dictionary; only the synchronizer's own reference is
            // dropped.
            synchronizer.notFoundServices = null;

            return retValue;
        }
        /// <summary>
        /// Core of a run. It generates the item tree, aligns the main device's library part, prunes
        /// stale devices and marks unresolved ones. It then reconciles the tree top-down and
        /// refreshes per-device sync attributes. It returns false only for an empty request or
        /// response or a failed library update; placement problems only set bIsViolated.
        /// </summary>
        private bool SyncLogic(Device device, CORETranslatorResponse initialCoreResponse, string lastRequest, string lastResponse, HashSet<int> unresolvedDevices, LinkedList<ConfigCoreItem> outlist = null, Dictionary<CCWLocationKey, List<ConfigCoreItem>> newUnresolvedDevices = null, IEnumerable<ConfigItem> toSyncList = null, bool bKeepProductType = false)
        {
            // Without both request and response no tree can be generated, so the device is left
            // untouched.
            if (String.IsNullOrEmpty(lastRequest) || String.IsNullOrEmpty(lastResponse)) return false;
            COREHierarchicalGenerator generator = new COREHierarchicalGenerator(COREInvoker.GetCommunicator(null, null), null);


            ConfigCoreItemHierarchical treeToSync = generator.Generate(lastRequest, lastResponse, initialCoreResponse, bKeepProductType, basicTreetoTakeInfo);
            // When the generated root names a different part than the device, the device is
            // switched to that part and the root's keys are reset to this device alone, so stale
            // root keys cannot match other devices.
            if (treeToSync != null && treeToSync.PartNumber != device.Name)
            {
                if (!device.UpdateLibraryDevice(treeToSync.PartNumber)) return false;
                treeToSync.SyncKeys = new LinkedList<string>();
                treeToSync.SyncKeys.AddLast(device.Index.ToString());
            }
            if (initialCoreResponse != null && initialCoreResponse.Source != null && treeToSync!=null)
                ContractExtensions.UpdateSyncKeys(initialCoreResponse.Source, treeToSync); //in any case as there is no way to distinguish the logic to this end point...
            // Must run before the tree walk: every device under the main device that no tree item
            // references and that is not in unresolvedDevices is removed together with its
            // subtree.
            DropRemovedCoreItems(device, treeToSync, unresolvedDevices);
            // Unresolved devices lose their old sync info; all except the main device are then
            // marked ".Unresolved" = "1" so HandleUnresolvedByName can later replace them by name.
            foreach (int index in unresolvedDevices)
            {
                Device dev = Device.GetDevice(index);
                if (dev != null)
                {
                    CCWHelper.ResetSyncInfo(dev);
                    if (device.Index != dev.Index)
                        CCWHelper.SetCCWSyncInfo(dev, ".Unresolved", "1");
                }
            }
            if (treeToSync != null)
            {
                // Reorganizer is applied only when this setting returns 0, to each bundle child
                // when the root is a bundle with children, otherwise to the root itself.
                if (ApplicationUtils.IsEnableAlignedLightLibLogic() == 0)
                {

                    if (treeToSync.IsBundleRoot && treeToSync.ChildrenList != null)
                    {
                        foreach (var chld in treeToSync.ChildrenList)
                            new Reorganizer().Invoke(chld);
                    }
                    else
                        new Reorganizer().Invoke(treeToSync);
                }
                    Dictionary<string, List<string>> nameToPathMap = new Dictionary<string, List<string>>(); //not used in ccw use case.
                // The root is passed as parent null, current, root and intermediate root; the walk
                // attaches missing devices and appends their indexes to item SyncKeys, which the
                // later steps rely on.
                SyncRecursive(null, treeToSync, treeToSync, nameToPathMap, treeToSync);
                // Runs after SyncRecursive so subscriptions and services attach under devices that
                // were just created.
                SyncSubscriptions(treeToSync);
                SetDiscount(device, treeToSync.DiscountPercent);
                SyncXAAS(device, treeToSync);
                // Extra items keyed by location are attached only when the caller supplies them.
                if (newUnresolvedDevices != null)
                {
                    SyncNewUnresolvedDevices(newUnresolvedDevices, treeToSync);
                }
                // Writes config path, sequence and flags to every device of every item, including
                // devices attached in this run.
                UpdateCCWSyncAttrsReq(treeToSync);
                if (outlist != null)
                    ValidateWrapperHelper.FlatConfigCoreItemHierarchical(treeToSync, outlist);
                if (toSyncList != null)
                {
                    Translator.UpdateSyncKeys(treeToSync, toSyncList);
                }
                // For a bundle root, each direct child's config path records a copy of its keys; a
                // path already present keeps its first list, and children without keys are
                // skipped.
                if (treeToSync.IsBundleRoot && treeToSync.ChildrenList != null)
                {
                    foreach (ConfigCoreItemHierarchical child in treeToSync.ChildrenList)
                    {
                        LinkedList<string> lst = null;
                        if (!BundleChildren.TryGetValue(child.ConfigPath, out lst) && child.SyncKeys != null)
                        {
                            lst = new LinkedList<string>();
                            foreach (string s in child.SyncKeys)
                                lst.AddLast(s);
                            BundleChildren[child.ConfigPath] = lst;
                        }
                    }
                }
            }//**if (treeToSync != null)
            // Returns true even when bIsViolated was set; callers read the violation from the
            // SyncResult.
            return true;
        }
        /// <summary>
        /// Copies XAAS request JSON, unit of measure and charge type from an item to a device. An
        /// empty unit or charge type removes the device attribute instead of writing an empty
        /// value.
        /// </summary>
        protected static void SyncXAAS(Device device, ConfigCoreItemHierarchical treeToSync)
        {
            if (!String.IsNullOrEmpty(treeToSync.XAASRequest))
            {
                string sValue = XAASHelper.GetRequestJSON(treeToSync.XAASRequest);
                NreXAASHeleper.SetXAASInfo(device, sValue);
            }
            if (String.IsNullOrEmpty(treeToSync.UnitOfMeasure))
                device.RemoveAttribute(NreAPIConstants.NRE_IMPORTED_UNIT_OF_MEASURE_ATTR_NAME);
            else
                device.GetAttribute(NreAPIConstants.NRE_IMPORTED_UNIT_OF_MEASURE_ATTR_NAME).Value = treeToSync.UnitOfMeasure;
            if (String.IsNullOrEmpty(treeToSync.ChargeType))
                device.RemoveAttribute(NreAPIConstants.NRE_IMPORTED_CHARGE_TYPE_ATTR_NAME);
            else
                device.GetAttribute(NreAPIConstants.NRE_IMPORTED_CHARGE_TYPE_ATTR_NAME).Value = treeToSync.ChargeType;
        }

        /// <summary>
        /// For each location group, finds the matching tree item and attaches the group's parts
        /// under the first existing device among its distinct keys; later keys are skipped by the
        /// break.
        /// </summary>
        private static void SyncNewUnresolvedDevices(Dictionary<CCWLocationKey, List<ConfigCoreItem>> newUnresolvedDevices, ConfigCoreItemHierarchical treeToSync)
        {
            foreach (var group in newUnresolvedDevices)
            {
                ConfigCoreItemHierarchical locationGroup = treeToSync.Find(group.Key);
                if (locationGroup != null && locationGroup.SyncKeys != null)
                {
                    foreach (string sKey in locationGroup.SyncKeys.Select(c1 => c1).Distinct())
                    {
                        Device locationDevice = DeviceFromSyncKey(sKey);
                        if (locationDevice != null)
                        {
                            foreach (ConfigCoreItem ci in group.Value)
                            {
                                // Quantity is per location instance, for example an item quantity
                                // of 6 in a group of quantity 2 gives 3 per attached device.
                                decimal qty = ci.Qty / locationGroup.Qty;
                                // Attaches only when the tree root has sync keys; a normal attach
                                // is tried first, then a forced attach with quantity 0.
                                if (treeToSync.SyncKeys != null)
                                {
                                    locationDevice.SetAvoidAutoSolveForPreRequsite(true);
                                    Device newUnresolved = locationDevice.AttachEx(ci.PartNumber, false);
                                    if (newUnresolved == null)
                                        newUnresolved = locationDevice.ForcedAttach(ci.PartNumber, 0);
                                    if (newUnresolved != null)
                                        SetQuantity(newUnresolved, qty);
                                }
                            }

                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Recursively pushes each item's config path, sequence and flags onto every device its
        /// keys point to; missing devices are skipped.
        /// </summary>
        private void UpdateCCWSyncAttrsReq(ConfigCoreItemHierarchical treeToSync)
        {
            if (treeToSync.SyncKeys != null)
            {
                foreach (string key in treeToSync.SyncKeys)
                {
                    Device dev = DeviceFromSyncKey(key);
                    if (dev != null)
                    {
                        SyncConfigPathInfo(treeToSync, dev);
                    }
                }
            }
            if (treeToSync.ChildrenList != null)
            {
                foreach (ConfigCoreItemHierarchical child in treeToSync.ChildrenList)
                {
                    UpdateCCWSyncAttrsReq(child);
                }
            }
        }

        /// <summary>
        /// Depth-first walk applying subscription sync, then service sync, to every item; returns
        /// false only for a null tree.
        /// </summary>
        private bool SyncSubscriptions(ConfigCoreItemHierarchical treeToSync)
        {
            if (treeToSync == null) return false;
            SyncSubscriptionsSingle(treeToSync);
            SyncServiceSingle(treeToSync);
            if (treeToSync.ChildrenList != null)
            {
                foreach (ConfigCoreItemHierarchical child in treeToSync.ChildrenList)
                {
                    SyncSubscriptions(child);
                }
            }
            return true;
        }
        /// <summary>
        /// Applies a 0 to 100 percentage as an instance-specific discount; values outside that
        /// range are ignored, as are all calls made while no basic tree was given.
        /// </summary>
        public void SetDiscount(Device dev, decimal val)
        {
            if (basicTreetoTakeInfo == null) //for service,subcr this method is also used.
                return;
            if (val < 0 || val > 100) return;
            double dVal = Convert.ToDouble(val);
            dev.SetInstanceSpecificDiscount(dVal);
        }
        /// <summary>
        /// For each device of the item, keeps at most one subscription child matching the item's
        /// level, product and total months, removes the rest of that level, and attaches a new one
        /// when none matched. Subscription children of other levels are left alone; with no
        /// subscription item every subscription child is removed.
        /// </summary>
        private bool SyncSubscriptionsSingle(ConfigCoreItemHierarchical treeToSync)
        {
            if (treeToSync.SyncKeys == null) return false;
            if (treeToSync.SyncKeys.Count <= 0) return false;
            ServiceItem si = treeToSync.SubscriptionItem;
            foreach (string key in treeToSync.SyncKeys)
            {
                List<Device> listToDetach = new List<Device>();
                Device loc = DeviceFromSyncKey(key);
                if (loc == null) continue;
                bool bFound = false;
                foreach (object child in loc.GetPhysicalSons(false))
                {
                    Device existingSubscription = child as Device;
                    if (existingSubscription == null) continue;
                    string curLevel = SubscriptionHelper.GetSubscriptinLevel(existingSubscription);
                    if (String.IsNullOrEmpty(curLevel)) continue;
                    // Duration is compared in months, for example a stored 1 year and 6 months
                    // gives 18, which must equal TotalDurationMonth to keep the device.
                    if (si == null || (si.ServiceLevelCode == curLevel  &&
                        (si.ProductName != existingSubscription.Name || 
                        si.TotalDurationMonth() != (SubscriptionHelper.GetDurationInYears(existingSubscription) * 12 + SubscriptionHelper.GetDurationInMonth(existingSubscription)))) )
                    {
                        // have to change subscription
                        listToDetach.Add(existingSubscription);
                        continue;
                    }
                    // The first match is kept and refreshed; any later match of the same level is
                    // queued for removal.
                    if (si.ServiceLevelCode == curLevel)
                    {
                        if (bFound)
                            listToDetach.Add(existingSubscription);
                        bFound = true;
                        SetDiscount(existingSubscription, si.DiscountPercent);
                        SubscriptionHelper.UpdateSubscriptinParams(existingSubscription, si);
                        SetEndDateAligment(si, existingSubscription);
                    }
                }
                // Removal happens after the loop so the children collection is not changed while
                // it is being iterated.
                foreach (Device dev in listToDetach)
                    dev.Remove();
                if (!bFound && si != null)
                {
                    // A forced attach is tried first; failing that, a custom device in category
                    // "Subscriptions" is used, and if both fail the product is reported as not
                    // found.
                    Device newSubscription = loc.ForcedAttach(si.ProductName, 0);
                    if (newSubscription == null)
                        newSubscription = AttachCustomDevice(loc, si.ProductName,si.Description, "Subscriptions");
                    if (newSubscription != null)
                    {

                        SubscriptionHelper.UpdateSubscriptinParams(newSubscription, si);
                        SetEndDateAligment(si, newSubscription);
                        SetDiscount(newSubscription, si.DiscountPercent);
                        AddSyncKey(si, newSubscription);
                    }
                    else
                    {
                        WriteNonFoundProduct(si.ProductName);
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Service counterpart of SyncSubscriptionsSingle. Primary and secondary service items are
        /// tracked in a map from item to a found flag. Matching service children are refreshed,
        /// children that match nothing or have no remaining duration are removed, and every item
        /// still unfound with a positive duration is attached.
        /// </summary>
        private bool SyncServiceSingle(ConfigCoreItemHierarchical treeToSync)
        {
            if (treeToSync.SyncKeys == null) return false;
            if (treeToSync.SyncKeys.Count <= 0) return false;
            ServiceItem si = treeToSync.ServiceItem;
            foreach (string key in treeToSync.SyncKeys)
            {
                List<Device> listToDetach = new List<Device>();
                Device loc = DeviceFromSyncKey(key);
                if (loc == null) continue;
                // A fresh map per parent device, so each device gets its own full set of services.
                Dictionary<ServiceItem, bool> foundSericeDevices = new Dictionary<ServiceItem, bool>();
                if (si != null)
                {
                    foundSericeDevices[si] = false;
                    if (si.SecondaryServices != null)
                        foreach (ServiceItem secSi in si.SecondaryServices)
                            foundSericeDevices[secSi] = false;
                }
                // Only children with a service level code that pass the vendor check and have no
                // subscription level are treated as services.
                foreach (object child in loc.GetPhysicalSons(false))
                {
                    Device existingService = child as Device;
                    if (existingService == null) continue;
                    if (String.IsNullOrEmpty(ServiceHelper.GetServiceLevelCode(existingService))) continue;
                    if (!existingService.IsCiscoDevice()) continue;
                    if (!String.IsNullOrEmpty(SubscriptionHelper.GetSubscriptinLevel(existingService))) continue;  //subscription also has servie level code property.
                    // A null service item, no match, or a matched item whose years times 12 plus
                    // months is 0 or less all cause removal.
                    ServiceItem existing = ServiceHelper.GetMatchedItem(existingService, si);
                    if (si == null || existing == null || 
                        (existing != null && existing.SericeDurationYears * 12 + existing.ServiceDurationMonth <= 0))
                    {
                        //ok, the time is going on, we have to remove existing service
                        listToDetach.Add(existingService);
                        continue;
                    }
                    bool bAlreadyFound = false;
                    // A second device matching the same item is queued for removal, while the map
                    // marks the item as covered.
                    foundSericeDevices.TryGetValue(existing, out bAlreadyFound);
                    if (bAlreadyFound)
                        listToDetach.Add(existingService);
                    existingService.SetServiceDurationInMonth( (existing.SericeDurationYears * 12 + existing.ServiceDurationMonth) );
                    SetDiscount(existingService, si.DiscountPercent);
                    ServiceHelper.UpdateServicePriceStorage(existingService, existing);

                    foundSericeDevices[existing] = true;
                }

                foreach (Device dev in listToDetach)
                    dev.Remove();
                // Items still false in the map are attached here, but only when their duration in
                // months is positive.
                foreach (var dec in foundSericeDevices)
                {
                    if (dec.Value) continue; //already attached
                    ServiceItem currentService = dec.Key;
                    if ( (currentService.SericeDurationYears * 12 + currentService.ServiceDurationMonth) > 0)
                    {
                        // A forced attach whose VendorID is not 88 is undone and handled like a
                        // failed attach, falling back to a custom service.
                        Device newService = loc.ForcedAttach(currentService.ProductName, 0);
                        if (newService != null && newService.VendorID != 88)
                        {
                            newService.Remove();
                            newService = null;
                        }
                        if (newService == null)
                        {
                            // Only the first level code recorded for a product name is kept.
                            if(!notFoundServices.ContainsKey(currentService.ProductName))
                                notFoundServices[currentService.ProductName] = currentService.ServiceLevelCode;
                            newService = ServiceHelper.AttachCustomService(loc, currentService.ProductName, currentService.ServiceLevelCode, currentService.Description);
                        }
                        else
                            newService.GetAttribute(".CustomServiceLevel").Value = currentService.ServiceLevelCode;

                        if (newService != null)
                        {
                            newService.SetServiceDurationInMonth( (currentService.SericeDurationYears * 12 + currentService.ServiceDurationMonth));
                            SetEndDateAligment(currentService, newService);
                            ServiceHelper.SetIsSecondaryService(newService, currentService.IsSecondary);
                            SetDiscount(newService, si.DiscountPercent);
                            ServiceHelper.UpdateServicePriceStorage(newService, currentService);
                            // The new device's index is added to the primary service item's keys
                            // even when it was attached for a secondary service.
                            AddSyncKey(si, newService);
                        }
                        else
                        {
                            WriteNonFoundProduct(si.ProductName);
                        }
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Copies the start date when a date range exists and the end date only when the range
        /// supports one; with no range both dates are cleared.
        /// </summary>
        static void SetEndDateAligment(ServiceItem curSi, Device result)
        {
           DateTime? startDateValue = null;
           if (curSi.DateRange != null)
   		      startDateValue = curSi.DateRange.StartDate;
            
            DateTime? endDateValue = null;
            if(curSi.DateRange != null && curSi.DateRange.EndDateSupported)
                endDateValue = curSi.DateRange.EndDate;

            result.SetStartAndEndDate(startDateValue, endDateValue);
        }
        /// <summary>
        /// Records a device index on the service item so CollectIndexesFromResponse treats that
        /// device as referenced.
        /// </summary>
        static void AddSyncKey(ServiceItem si, Device result)
        {
            if (si.SyncKeys == null)
                si.SyncKeys = new LinkedList<string>();
            si.SyncKeys.AddLast(result.Index.ToString());

        }
        private void VanishSynkKeys(ConfigCoreItemHierarchical current)
        {
            current.SyncKeys = null;
            if (current.ChildrenList != null)
            {
                foreach (ConfigCoreItemHierarchical child in current.ChildrenList)
                {
                    current.SyncKeys = null;
                }
            }
        }

        /// <summary>
        /// Writes the item's config path and sequence to the device, plus four sync flags as "1" or
        /// "0"; a null flag set writes "0" for each.
        /// </summary>
        private void SyncConfigPathInfo(ConfigCoreItemHierarchical current, Device dev)
        {
            CCWHelper.SetConfigPath(dev, current.ConfigPath);
            CCWHelper.SetSequence(dev, Convert.ToInt32(current.SequencePerIndex));
            CCWHelper.SetCCWSyncInfo(dev, ".Defaulted", current.CCWFlags != null && current.CCWFlags.Defaulted ? "1" : "0");
            CCWHelper.SetCCWSyncInfo(dev, ".Redundant", current.CCWFlags != null && current.CCWFlags.Redundant ? "1" : "0");
            CCWHelper.SetCCWSyncInfo(dev, ".IsMainRedundant", current.CCWFlags != null && current.CCWFlags.IsMainRedundant ? "1" : "0");
            CCWHelper.SetCCWSyncInfo(dev, ".HasRedundancy", current.CCWFlags != null && current.CCWFlags.HasRedundancy ? "1" : "0");
        }



        /// <summary>
        /// Hook for subclasses; returning true skips SyncLevel and the whole subtree of the current
        /// item. This class never skips.
        /// </summary>
        protected virtual bool SyncQtyViolated(ConfigCoreItemHierarchical parent, ConfigCoreItemHierarchical current, ConfigCoreItemHierarchical root, Dictionary<string, List<string>> nameToPathMap)
        {
            return false;
        }


        /// <summary>
        /// Walks the tree depth-first. The root only gets quantity and XAAS data on its devices,
        /// and each other item is reconciled by SyncLevel under its parent before its own children.
        /// intemidRoot starts as the root and becomes each direct child of a bundle root for that
        /// child's descendants.
        /// </summary>
        private void SyncRecursive(ConfigCoreItemHierarchical parent, ConfigCoreItemHierarchical current, ConfigCoreItemHierarchical root, Dictionary<string, List<string>> nameToPathMap, ConfigCoreItemHierarchical intemidRoot)
        {
            if (parent != null)
            {
                if (SyncQtyViolated(parent, current, root, nameToPathMap))
                    return;
                SyncLevel(parent, current, root, nameToPathMap, intemidRoot);
            }
            else if (current.SyncKeys != null)
            {
                foreach (string key in current.SyncKeys)
                {
                    Device dev = DeviceFromSyncKey(key);
                    if (dev != null)
                    {
                        SetQuantity(dev, current.Qty);
                        SyncXAAS(dev, current);
                    }
                    // For a root device under a parent named "SCOPE", each system-related device
                    // is recorded against it so SyncLevel can accept those devices as the root's
                    // children.
                    if (parent == null && dev != null)
                    {
                        Device devParent = dev.PhysicalParent;
                        if (devParent != null && devParent.Name == "SCOPE")
                        {
                            Collection devCol = dev.GetSystemRelatedDevices();
                            if (devCol != null)
                            {
                                foreach (Device sysDev in devCol)
                                {
                                    systemRelationMap[sysDev.Index] = dev.Index;
                                }
                            }
                        }
                    }
                }
            }
            if (current.ChildrenList != null)
            {
                // Per level, maps each child's part number to its distinct non-empty config paths;
                // for a bundle root the map stays empty. Children receive it, not the map passed
                // in.
                Dictionary<string, List<string>> nameToPathmap = new Dictionary<string, List<string>>();
                if(!current.IsBundleRoot)
                {
                    foreach (ConfigCoreItemHierarchical child in current.ChildrenList)
                    {
                        List<string> strList = null;
                        if (!String.IsNullOrEmpty(child.ConfigPath) && !String.IsNullOrEmpty(child.PartNumber))
                        {
                            if (!nameToPathmap.TryGetValue(child.PartNumber, out strList))
                            {
                                strList = new List<string>();
                                nameToPathmap[child.PartNumber] = strList;
                            }
                            if (!strList.Contains(child.ConfigPath))
                                strList.Add(child.ConfigPath);
                        }
                    }
                }
            
                foreach (ConfigCoreItemHierarchical child in current.ChildrenList)
                {
                    // Children of a bundle root's direct child see that child as their
                    // intermediate root.
                    SyncRecursive(current, child, root, nameToPathmap, parent != null && parent.IsBundleRoot ? current : intemidRoot);
                }
            }
        }

        /// <summary>
        /// A device's quantity may be changed only if the device allows quantity without
        /// connections and its physical parent is not an expanded bundle.
        /// </summary>
        protected static bool IsQuantityAllowed(Device dev)
        {
            if (!dev.QuantityAllowedAndNoConnection())
                return false;
            Device parent = dev.PhysicalParent;
            if (parent != null && parent.IsBundleExpanded())
                return false;
            return true;
        }

        /// <summary>
        /// Reconciles one item under its parent. It validates the existing devices behind the
        /// item's keys, sums their quantity scaled by their ancestors, and lets updateOrAttach add
        /// or remove devices under the parent's first device to reach current.Qty. A parent without
        /// devices marks the run as violated and skips the item.
        /// </summary>
        protected virtual void SyncLevel(ConfigCoreItemHierarchical parent, ConfigCoreItemHierarchical current, ConfigCoreItemHierarchical root, Dictionary<string, List<string>> nameToPathMap, ConfigCoreItemHierarchical intemidRoot)
        {
            decimal currentQuantity = 0;
            Dictionary<int, decimal> devQty = new Dictionary<int, decimal>();
            LinkedList<int> devIndexs = new LinkedList<int>();
            if (parent.SyncKeys == null || parent.SyncKeys.Count == 0)
            {
                bIsViolated = true;
                return;
            }
            if (current.SyncKeys != null)
            {
                LinkedList<string> keysToRemove = new LinkedList<string>();
                // bLast marks a leaf item; for leaves only the first quantity-capable device is
                // kept unless the item must be split.
                bool bLast = current.ChildrenList == null || current.ChildrenList.Count == 0;
                bool bFirst = true;
                foreach (string key in current.SyncKeys)
                {
                    Device dev = DeviceFromSyncKey(key);
                    Device devParent = (dev != null) ? dev.PhysicalParent : null;
                    int matchParentKey;
                    // A system-related device is judged against its mapped root device instead of
                    // its physical parent.
                    if (dev != null && systemRelationMap.TryGetValue(dev.Index, out matchParentKey))
                    {
                        devParent = Device.GetDevice(matchParentKey);
                    }
                    if (dev == null)
                    {
                        keysToRemove.AddLast(key);
                    }

                    else if (devParent == null || parent.SyncKeys == null || !parent.SyncKeys.Contains(devParent.Index.ToString()))
                    {
                        keysToRemove.AddLast(key);
                        dev.Remove(); //if the parent is changed, then we do not care about the price and everything about it.
                    }
                    else if (bLast && !bFirst && IsQuantityAllowed(dev) && !current.ShouldBeSplited)
                    {
                        //for the last entry, we do not care what quantity it was, we need to just take the quantity
                        //there are some cases devices like bundle must not change the quantity.because this may be bundle item.
                        keysToRemove.AddLast(key);
                        dev.Remove();
                    }
                    else
                    {
                        // Quantities are compared in absolute units: a device of quantity 2 under
                        // ancestors multiplying to 3 counts as 6.
                        decimal curAccumulatedQty = GetAccumulatedQty(root, devParent);
                        // Split items keep each device at quantity 1.
                        if (current.ShouldBeSplited && dev.Int32Quantity > 1)
                        {
                            SetQuantity(dev, 1);
                            SyncXAAS(dev, current);
                        }
                        decimal currentAddedQty = dev.Int32Quantity * curAccumulatedQty;
                        currentQuantity += currentAddedQty;
                        devQty[dev.Index] = currentAddedQty;
                        devIndexs.AddLast(dev.Index);
                        // Only the first quantity-capable device gets this flag, and setting it
                        // also clears bFirst, which enables the leaf rule for later devices.
                        if (bFirst && IsQuantityAllowed(dev))
                        {
                            dev.SetAvoidConsiderChildrenForFindChildQuantityDevice(true);
                            bFirst = false;
                        }

                    }
                }
                foreach (string key in keysToRemove)
                    current.SyncKeys.Remove(key);
            }

            // What remains to be added, in absolute units; for example Qty 10 with existing
            // devices counting 3 and 2 leaves 5, and a negative value means too many.
            currentQuantity = current.Qty - currentQuantity;
            bool bForceQtyUpdateOnFirstChildDevice = true;
            if (parent.SyncKeys.Count > 1)
               bForceQtyUpdateOnFirstChildDevice = true;
            if (bForceQtyUpdateOnFirstChildDevice)
            {
                // Only the parent's first device receives the adjustment, even when the parent
                // maps to several devices.
                Device curparent = DeviceFromSyncKey(parent.SyncKeys.First());
                if (curparent == null)
                {
                    bIsViolated = true;
                    return;
                }
                // Service logic on the parent is suppressed during the attach or remove and turned
                // back on afterwards.
                curparent.AvoidSetServiceLogic(true);
                bool bForceUpdate = parent.IsBundleRoot;
                // Quantities are forced onto the first existing device only when the parent is a
                // bundle root.
                bool success = updateOrAttach(current, root, ref currentQuantity, devIndexs, curparent, bForceUpdate, nameToPathMap );
                curparent.AvoidSetServiceLogic(false);
            }
            return;
        }
        /// <summary>
        /// Attaches a generic custom device and stamps it with the part number as name, device name
        /// and catalog number, marks it as custom, and sets description and category when given.
        /// Returns null when custom attaches are not supported.
        /// </summary>
        protected Device AttachCustomDevice(Device curparent, string PartNumber, string description, string category)
        {
            if (!CCWHelper.SupportCustomDeviceAttachForCCW()) return null;
            Device custom = AttachCustomDevice(curparent);
            if (custom != null)
            {
                custom.GetAttribute("Device Name").Value = PartNumber;
                custom.GetAttribute("Name").Value = PartNumber;
                custom.GetAttribute("Catalog Num").Value = PartNumber;
                custom.GetAttribute(".IsCustom").Value = "1";
                if (!String.IsNullOrEmpty(description))
                    custom.GetAttribute("Shrt. Prod. Descr.").Value = description;
                if(!String.IsNullOrEmpty(category))
                    custom.GetAttribute("Category").Value = category;
                
            }
            return custom;
        }
        /// <summary>
        /// Tries the two custom part names in turn and returns null if neither can be
        /// force-attached.
        /// </summary>
        public static Device AttachCustomDevice(Device curparent)
        {
            Device custom = curparent.ForcedAttach(CUSTOM_DEVICE_NAME_1 , 0);
            if (custom == null)
                custom = curparent.ForcedAttach(CUSTOM_DEVICE_NAME , 0);
            return custom;
        }
        /// <summary>
        /// Removes children of the parent that carry the given name and are flagged ".Unresolved",
        /// so a resolved attach replaces the placeholder instead of adding beside it.
        /// </summary>
        protected void HandleUnresolvedByName(Device parent, string productName)
        {
            List<Device> devicesToDrop = new List<Device>();
            Collection children = parent.GetPhysicalSons(true);
            if (children != null)
            {
                foreach (Device child in children)
                {
                    if (child.Name == productName && CCWHelper.GetCCWSyncInfo(child, ".Unresolved") == "1")
                        devicesToDrop.Add(child);
                }
            }
            foreach (Device child in devicesToDrop)
                child.Remove();
        }
        /// <summary>
        /// Clears sync info on every device of the item that has a non-empty ".Unresolved" value.
        /// </summary>
        private void RemoveUnresolvedFlagIfExist(ConfigCoreItemHierarchical current)
        {
            if (current == null)
                return;

            if (current.SyncKeys != null)
            {
                foreach (string key in current.SyncKeys)
                {
                    Device dev = DeviceFromSyncKey(key);
                    if (dev != null && !String.IsNullOrEmpty(CCWHelper.GetCCWSyncInfo(dev, ".Unresolved")))
                    {
                        CCWHelper.ResetSyncInfo(dev);
                    }
                }
            }
        }
        /// <summary>
        /// Finds the first child whose stored config path equals the given one; under a "SCOPE"
        /// parent, system-related children are searched too.
        /// </summary>
        protected static Device GetChildWithConfigPath(Device dev, string configPath)
        {
            Device parent = dev.Parent;
            Collection physicalChildren = parent != null && parent.Name == "SCOPE" ? dev.GetPhysicalChildrenConsideringSystemRelation() : dev.GetPhysicalSons(true);
            if (physicalChildren != null)
            {
                foreach (Device child in physicalChildren)
                {
                    if (CCWHelper.GetConfigPath(child) == configPath)
                        return child;
                }

            }
            return null;
        }

        /// <summary>
        /// Brings the item's devices under curparent to the wanted quantity. The absolute shortfall
        /// is divided by curparent's accumulated quantity. A surplus is removed from the last
        /// devices; a bundle-root parent forces the full quantity onto the first device; any
        /// remaining positive quantity is attached, one device per whole or partial unit.
        /// </summary>
        private bool updateOrAttach(ConfigCoreItemHierarchical current, ConfigCoreItemHierarchical root, ref decimal currentQuantity, LinkedList<int> devIndexs, Device curparent, bool forceUpdateQty, Dictionary<string, List<string>> nameToPathMap)
        {
            // For example an absolute shortfall of 12 under a parent chain multiplying to 3
            // becomes 4 per parent.
            decimal curAccumulatedQty = GetAccumulatedQty(root, curparent);
            currentQuantity = currentQuantity / curAccumulatedQty;
            HandleUnresolvedByName(curparent, current.PartNumber);

            // Surplus handling: with Qty 2 and one device of 3, the last device drops to 3 + (-2 +
            // ... ) only when it is the sole one left; with devices of 1 and 4, the 4 is removed
            // and the remainder recomputes to 1 still missing.
            if (currentQuantity < 0)
            {
                while (currentQuantity < 0 && devIndexs.Count > 0)
                {
                    int dec = devIndexs.Last.Value;
                    devIndexs.RemoveLast();
                    Device dev = Device.GetDevice(dec);
                    if (dev != null)
                    {
                        // The last remaining device is shrunk rather than removed when it has more
                        // than 1 and the surplus leaves it above 0, e.g. 3 with a surplus of 1
                        // becomes 2.
                        if (devIndexs.Count == 0 && dev.Int32Quantity > 1 && (decimal)dev.Int32Quantity + currentQuantity > 0)
                        {
                            SetQuantity(dev, (decimal)dev.Int32Quantity + currentQuantity);
                            SetDiscount(dev, current.DiscountPercent);
                            SyncXAAS(dev, current);
                            currentQuantity = 0;
                            break;
                        }
                        RemoveDeviceWithSyncKey(current, dev);
                    }
                    // After a removal the shortfall is recomputed from the devices still listed,
                    // and the loop repeats while there is still a surplus.
                    currentQuantity = 0;
                    foreach (int curIndex in devIndexs)
                    {
                        Device dev1 = Device.GetDevice(curIndex);
                        if (dev1 != null)
                        {
                            decimal addedQty = dev1.Int32Quantity * curAccumulatedQty;
                            currentQuantity += addedQty;
                        }
                    }
                    currentQuantity = (current.Qty - currentQuantity) / curAccumulatedQty;
                }
            }
            // For a bundle-root parent the first device takes Qty divided by its parent chain's
            // quantity and every other listed device is removed with its key.
            if (forceUpdateQty && currentQuantity > 0 && devIndexs.Count  > 0)
            {
                int curIndex = devIndexs.First.Value; 
                devIndexs.RemoveFirst();
                Device dev = Device.GetDevice(curIndex);
                if (dev != null && dev.PhysicalParent != null)
                {
                    decimal realQty = current.Qty / GetAccumulatedQty(root, dev.PhysicalParent);
                    SetQuantity(dev, realQty);
                    SetDiscount(dev, current.DiscountPercent);
                    SyncXAAS(dev, current);
                    currentQuantity = 0;
                }
                foreach (int dec in devIndexs)
                {
                    Device dev1 = Device.GetDevice(dec);
                    if (dev1 != null)
                        RemoveDeviceWithSyncKey(current, dev1);
                }
            }
            // Devices are attached one by one when the item must be split, or when exactly one is
            // missing and no child of curparent has the item's config path yet.
            bool bCreateOneByOne = current.ShouldBeSplited || currentQuantity == 1 && !String.IsNullOrEmpty(current.ConfigPath) && GetChildWithConfigPath(curparent, current.ConfigPath) == null;

            // A fractional quantity attaches one extra device, for example 2.5 runs the loop for
            // 0, 1 and 2.
            for (decimal i = 0; i < currentQuantity; i++)
            {

                curparent.SetAvoidAutoSolveForPreRequsite(true);
                QtyMatchParam matchParam = null;
                // Without one-by-one mode, the attach is matched on the config path attribute so
                // quantity can be consolidated into a device with the same path.
                if (!bCreateOneByOne && !String.IsNullOrEmpty(current.ConfigPath))
                {
                    matchParam = new QtyMatchParam();
                    matchParam.matchKeyValueMap = new Dictionary<string, string>();
                    matchParam.matchKeyValueMap[CCWHelper.SYNC_INFO_CONFIG_PATH_ATTR_NAME] = current.ConfigPath;
                }
                Device result = curparent.AttachEx(current.PartNumber, 
                    new AttachParams() { 
                        bConsolidateQty = !bCreateOneByOne, 
                        bAllowExpand = current.ProductType == ProductType.Bundle, 
                        bIsSystemSelected = current.ProductType == ProductType.Bundle , 
                        qtyMatchParam = matchParam
                    }); // CISCO XML can put anything to bundle at any location. This is a trick to expand it at all.

                //some custom attributes
                if (result == null)
                {
                    // Fallbacks in order: forced attach with quantity 0, then a custom device; if
                    // all fail the product is reported and the rest of the quantity is not
                    // attached.
                    result = curparent.ForcedAttach(current.PartNumber,0);
                    if (result == null)
                    {
                        result = AttachCustomDevice(curparent, current.PartNumber, current.Description, null);
                        if (result == null)
                        {
                            WriteNonFoundProduct(current.PartNumber);
                            return false;
                        }
                    }
                }

                // Inherits the parent's "NO" BOM flag only when SetBOMNoUnderBomNO is on.
                if(SetBOMNoUnderBomNO && curparent.GetAttribute("BOM(y/n)").SafeValue.ToString() == "NO")
                    result.GetAttribute("BOM(y/n)").Value = "NO";

                // The new device's index is appended once to the item's keys so later steps and
                // future syncs find it.
                if (current.SyncKeys == null) current.SyncKeys = new LinkedList<string>();
                if (!current.SyncKeys.Contains(result.Index.ToString()))
                    current.SyncKeys.AddLast(result.Index.ToString());
                if (current.ProductType == ProductType.Bundle)
                {
                    result.SetIsSystemSelected(true);
                }
                if (!String.IsNullOrEmpty(current.ConfigPath))
                {
                    CCWHelper.SetConfigPath(result, current.ConfigPath);
                }
                SyncXAAS(result, current);
                SetDiscount(result, current.DiscountPercent);
                
            }
            return true;
        }
        /// <summary>
        /// Shows a user message and logs an error naming the product, then marks the run as
        /// violated.
        /// </summary>
        protected void WriteNonFoundProduct(string productName)
        {
            string message = String.Format("The device {0} doesn't exist in your library. Please contact Tech Support", productName);
            new Rule().UserMessage(message);
            ElterixLogger logger = ElterixLogger.Instance;
            if (logger != null && logger.DefaultLogger != null)
            {
                logger.DefaultLogger.WriteError(message);
            }
            bIsViolated = true;
        }
        /// <summary>
        /// Drops the device's index from the item's keys, if present, before removing the device,
        /// so the item never points at a removed device.
        /// </summary>
        protected static void RemoveDeviceWithSyncKey(ConfigCoreItemHierarchical current, Device devToHandle)
        {
            if (current != null)
            {
                if (current.SyncKeys != null)
                {
                    if (current.SyncKeys.Contains(devToHandle.Index.ToString()))
                        current.SyncKeys.Remove(devToHandle.Index.ToString());
                }
            }
            devToHandle.Remove();
        }

        
        /// <summary>
        /// Multiplies quantities from curParent up its physical parents and stops after the first
        /// device that is a root device; for example parent 2 under a root of 3 gives 6. With no
        /// match it multiplies up to the top.
        /// </summary>
        protected static decimal GetAccumulatedQty(ConfigCoreItemHierarchical root, Device curParent)
        {
            decimal curAccumulatedQty = 1; 
            for (Device checkDev = curParent; checkDev != null; checkDev = checkDev.PhysicalParent)
            {
                curAccumulatedQty *= checkDev.Int32Quantity;
                if (root.SyncKeys != null)
                {
                    if (root.SyncKeys.Contains(checkDev.Index.ToString()))
                        break;
                }
            }
            return curAccumulatedQty;
        }
        /// <summary>
        /// Sets quantity through ForceSetQuantity; if that throws, the value is written as text to
        /// the "NREPROP:Quantity" attribute instead.
        /// </summary>
        public static void SetQuantity(Device devToHandle, decimal currentQuantity)
        {
            try
            { 
                devToHandle.ForceSetQuantity(Convert.ToDouble(currentQuantity));
            }
            catch
            {
                devToHandle.GetAttribute("NREPROP:Quantity").Value = currentQuantity.ToString();
            }
        }

        /// <summary>
        /// Walks an item tree against devices. An item with no existing devices is added new, one
        /// device recurses into the children, and more than one marks a violation; leaf items are
        /// skipped entirely.
        /// </summary>
        private void AddAndUpdate(Device parent, ConfigCoreItemHierarchical item)
        {
            if (item.ChildrenList == null) return;
            List<Device> devs = new List<Device>();

            if (item.SyncKeys != null)
            {
                foreach (string key in item.SyncKeys)
                {
                    Device ci = Device.GetDevice(Convert.ToInt32(key));
                    if (ci != null)
                        devs.Add(ci);
                }
            }
            if (devs.Count == 0)
            {
                AddNew(parent, item, false);
                return;
            }
            else if (devs.Count == 1)
            {
                Device nextParent = devs.First();
                foreach (ConfigCoreItemHierarchical child in item.ChildrenList)
                {
                     AddAndUpdate(nextParent, child);
                }
            }
            else
                bIsViolated = true;
        }
        /// <summary>
        /// Attaches an item's part under the parent. When the part is a physical child of the
        /// parent, it is attached normally and the attached quantities are subtracted. Any
        /// remainder is force-attached as one device, and the item's children are then
        /// force-attached under the same parent.
        /// </summary>
        private static void AddNew(Device parent, ConfigCoreItemHierarchical item, bool useAlwaysforceAttach)
        {
            bool bIsPhysicalChild = Device.IsPhysicalChild(parent.Name, item.PartNumber);
            // Convert.ToInt32 rounds the decimal quantity to the nearest integer, with halves
            // going to the even value.
            int qty = Convert.ToInt32(item.Qty);
            if (!useAlwaysforceAttach)
            {
                if (bIsPhysicalChild)
                {
                    Collection result = parent.Attach(item.PartNumber, qty);
                    if (result != null)
                    {
                        foreach (Device dev in result)
                        {
                            qty -= dev.Int32Quantity;
                            if (item.ProductType == ProductType.Bundle)
                            {
                                dev.SetIsSystemSelected(true);
                            }
                        }
                    }
                }
            }
            // Remaining quantity, for example 5 requested with 3 attached normally leaves 2 for
            // one forced device.
            if (qty > 0)
            {
                Device result = parent.ForcedAttach(item.PartNumber,0);
                if (result != null)
                {
                    result.Quantity = qty;
                    //Logic is phake, in this case we have to ignore all children.This is not from COREWSAPI, this is the device that does not exist
                    //and COREWSAPI created a solution, where all childern are bindled under its parent. We have to ignore all these.
                    if (item.ChildrenList != null)
                    {
                        foreach (ConfigCoreItemHierarchical child in item.ChildrenList)
                        {
                            AddNew(parent, child, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Collects every index referenced by the tree, including service, secondary service and
        /// subscription keys, then removes each unreferenced device found under the main device.
        /// </summary>
        private static void DropRemovedCoreItems(Device device, ConfigCoreItemHierarchical root, HashSet<int> unresolvedDevices)
        {
            HashSet<int> indexSet = new HashSet<int>();
            CollectIndexesFromResponse(root, indexSet);
            List<Device> devicesToDrop = new List<Device>();

            CollectDropList(device, indexSet, devicesToDrop, unresolvedDevices);
            foreach (Device dev in devicesToDrop)
                dev.Remove();
        }
        /// <summary>
        /// Depth-first: an unreferenced device that is not unresolved is queued and its subtree is
        /// not visited; the subtree goes with its removal. Null arguments stop the walk.
        /// </summary>
        private static void CollectDropList(Device cur, HashSet<int> indexes, List<Device> devicesToDrop, HashSet<int> unresolvedDevices)
        {
            if (cur == null || indexes == null || unresolvedDevices == null)
                return;
            if (!indexes.Contains(cur.Index) && !unresolvedDevices.Contains(cur.Index))
            {
                devicesToDrop.Add(cur);
                return;
            }
            else
            {
                Device curParent = cur.PhysicalParent;
                // Under a "SCOPE" parent, system-related devices are also visited as children.
                Collection current = curParent != null && curParent.Name == "SCOPE" ? cur.GetPhysicalChildrenConsideringSystemRelation() : cur.GetPhysicalSons(true);
                if (current == null) return;
                foreach (Device dev in current)
                {
                    CollectDropList(dev, indexes, devicesToDrop, unresolvedDevices);
                }
            }
        }
        /// <summary>
        /// Flat-list variant gathering item, service and subscription keys as integers; a key that
        /// fails to convert is skipped.
        /// </summary>
        private static void CollectIndexesFromResponse(CORETranslatorResponse coreResponse, HashSet<int> indexes)
        {
            //also here sync key must be enabled for bundle children items (to set the sequence id).
            foreach (ConfigCoreItem item in coreResponse.Items)
            {
                if (item.SyncKeys != null)
                {
                    foreach (string key in item.SyncKeys)
                    {
                        try
                        {
                            indexes.Add(Convert.ToInt32(key));
                        }
                        catch { }
                    }
                }
                if (item.ServiceItem != null && item.ServiceItem.SyncKeys != null)
                {
                    foreach (string key in item.ServiceItem.SyncKeys)
                    {
                        try
                        {
                            indexes.Add(Convert.ToInt32(key));
                        }
                        catch { }
                    }
                }
                if (item.SubscriptionItem != null && item.SubscriptionItem.SyncKeys != null)
                {
                    foreach (string key in item.SubscriptionItem.SyncKeys)
                    {
                        try
                        {
                            indexes.Add(Convert.ToInt32(key));
                        }
                        catch { }
                    }
                }
            }
        }
        /// <summary>
        /// Recursive variant over the item tree; services go through AddSyncKeys so secondary
        /// services are included.
        /// </summary>
        private static void CollectIndexesFromResponse(ConfigCoreItemHierarchical item, HashSet<int> indexes)
        {
            if (item == null)
                return;
            if (item.SyncKeys != null)
            {
                foreach (string key in item.SyncKeys)
                {
                    try
                    {
                        indexes.Add(Convert.ToInt32(key));
                    }
                    catch { }
                }
            }
            if (item.ServiceItem != null)
                AddSyncKeys(item.ServiceItem, indexes);
            if (item.SubscriptionItem != null && item.SubscriptionItem.SyncKeys != null)
            {
                foreach (string key in item.SubscriptionItem.SyncKeys)
                {
                    try
                    {
                        indexes.Add(Convert.ToInt32(key));
                    }
                    catch { }
                }
            }

            if (item.ChildrenList != null)
            {
                foreach (ConfigCoreItemHierarchical child in item.ChildrenList)
                {
                    CollectIndexesFromResponse(child, indexes);
                }
            }
        }

        /// <summary>
        /// Adds a service item's keys and then those of its secondary services recursively;
        /// secondary services are reached only when the primary item has a key list.
        /// </summary>
        private static void AddSyncKeys(ServiceItem item, HashSet<int> indexes)
        {
            if (item != null && item.SyncKeys != null)
            {
                foreach (string key in item.SyncKeys)
                {
                    try
                    {
                        indexes.Add(Convert.ToInt32(key));
                    }
                    catch { }
                }
                if (item.SecondaryServices != null)
                {
                    foreach (ServiceItem secItem in item.SecondaryServices)
                        AddSyncKeys(secItem, indexes);
                }
            }
        }

    }
}
