/*
 * Builds the configuration service and initial envelopes for devices, then works on a translated
 * envelope's consolidated tree in both directions. After translation, SetServices and the
 * unresolved-device helpers read a CORETranslatorResponse, find tree nodes by
 * configPath/compoundPath identifiers and attach service nodes and device subtrees, with
 * quantities multiplied down from each parent. Sync goes the other way: it walks the edited tree
 * to collect unresolved items and quantity changes, and copies sync keys and pricing stamps onto
 * the response cached in device.Variable["initialCoreResponse"]. It then passes everything to
 * COREConfigTreeMediator.Sync. FindItemInTree, GetCompound and Compare match flat config items to
 * tree nodes by path and container.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Diagnostics;
using System.Runtime.Remoting;
using Solbetia.CiscoCORE.Translator.Communicator;
using Solbetia.CiscoCORE.Translator.Contracts;
using Solbetia.CiscoCORE.Translator.Contracts.Extensions;
using Solbetia.Foundation.CCWConfigurator;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract.Extensions;
using BeldeTia;
using NreAPI;
using NreNgConfigConverter;
using BeldeTia.Contract;
using CCWMediator;
using JalreTix;
using ElterixAPI;
using Solbetia.Foundation.Configurator.EnvelopProviders;
using DateRangeInfo = Solbetia.Foundation.Configurator.ConfigurationServiceContract.DateRangeInfo;
using ProductType = BeldeTia.ProductType;

namespace NreNgConfigConverter
{
    public static partial class Converter
    {
        /// <summary>
        /// Each call creates fresh provider, logger and price helper instances. It passes the
        /// default connection string and the excluded vendor id straight to the factory.
        /// </summary>
        public static IConfigurationService GetConfigurationService()
        {
            Communicator cm = COREInvoker.GetCommunicator();
            ConfigSetRequestParam param = BribeTia.ParamsExplorer.GetDefaultConfigSetRequestParam();
            // The external service provider is built only when a default param exists, it has an
            // endpoint address, and UseOnlineCORE is set on that address. In every other case the
            // factory receives null for it.
            NGCBasedExternalServiceProvider ngcServiceProvider = param == null || param.ccw_ws_endpointAddress == null || !param.ccw_ws_endpointAddress.UseOnlineCORE
                ? null
                : new NGCBasedExternalServiceProvider(new ConfigSetParamProviderImpl(), cm);
            return ServiceFactory.GetConfigurationService(new ConfigSetParamProviderImpl(), cm, new LoggerImpl(), NreAPI.DBLibManager.GetDefaultConnectionString(), NreAPI.ApplicationUtils.GetExcludeVendorId(), new PriceProviderImpl(), new ApplicationProviderImpl(),null, ngcServiceProvider, null);
        }
        /// <summary>
        /// Reads the XAAS switch from the param the service itself reports, not from the static
        /// EnableXAASConfig property. A null service, or a param without an endpoint address,
        /// therefore sets DisableXAASConfig to true. The online communicator is requested only when
        /// a default param exists; otherwise ParamBasedCommunicator is null.
        /// </summary>
        public static ConfigurationEnvelop GetIntialEnvelopByIndex(int index, IConfigurationService service)
        {
            var param = BribeTia.ParamsExplorer.GetDefaultConfigSetRequestParam();
            var param1 = service?.GetParamFromService();
            var enableXAASConfig = param1 != null && param1.ccw_ws_endpointAddress != null && param1.ccw_ws_endpointAddress.EnableXAASConfig;
            return GetIntialEnvelop(Device.GetDevice(index), service, new TranslateParam{ForConfiguration = true, ParamBasedCommunicator = param == null ? null:COREInvoker.GetOnlineUserCommunicator(param), DisableXAASConfig = !enableXAASConfig });
        }
        /// <summary>
        /// Passes the caller's TranslateParam through unchanged, so the caller decides the
        /// communicator and the XAAS setting.
        /// </summary>
        public static ConfigurationEnvelop GetIntialEnvelopByIndex(int index, IConfigurationService service,TranslateParam param)
        {
            return GetIntialEnvelop(Device.GetDevice(index), service, param);
        }
		 
		/// <summary>
		/// True only while a file named xaas.txt sits in the directory of the executing assembly.
		/// The existence check runs on every read, so adding or deleting the file changes the
		/// result without a restart.
		/// </summary>
		public static bool EnableXAASConfig
        {
            get
            {
                try
                {
                    // Any exception from resolving the assembly location or its directory is
                    // swallowed, and the property then reports false.
                    return File.Exists(string.Format("{0}\\xaas.txt", new FileInfo(Assembly.GetExecutingAssembly().Location).Directory.FullName));
                }
                catch
                {
                    return false;
                }
            }
        }

      
        /// <summary>
        /// Handed to the service factory and to every ExternalItemsProviderImplementation.
        /// GetParams re-reads the default param on each call, so later changes to the defaults are
        /// picked up.
        /// </summary>
        private class ConfigSetParamProviderImpl : IConfigSetParamProvider
        {
            public ConfigSetRequestParam GetParams()
            {
                return BribeTia.ParamsExplorer.GetDefaultConfigSetRequestParam();
            }
        }


        /// <summary>
        /// Writes to Trace rather than to a file logger, prefixing the message with "Info:" and the
        /// local time down to milliseconds with its UTC offset.
        /// </summary>
        private static void LogInfo(string message)
        {
            Trace.WriteLine(string.Format("Info: {0:MM/dd/yy H:mm:ss:fff zzz}: {1}", DateTime.Now, message));
        }


        /// <summary>
        /// Price lookup used by the external item providers. It forces a lookup by product name and
        /// converts the result with Convert.ToDecimal, which throws for values it cannot convert.
        /// </summary>
        internal class PriceProviderImpl : IPriceProvider
        {
            public decimal GetPrice(string productName)
            {
                return Convert.ToDecimal(Device.GetPriceByNameForce(productName));
            }
        }
		
		      #region PostTranslation

        /// <summary>
        /// Copies the device's "Validation Ver" attribute into the token as prevValidDBVer. This
        /// happens only when the price list, location and flex flag all check as valid. An empty
        /// attribute or a null token leaves the envelope untouched.
        /// </summary>
        private static void UpdatePrevDBVersion(Device dev, ConfigurationEnvelop envelop)
        {
            if (dev.IsPriceListValid() && dev.IsLocationValid() && dev.IsFlexFlagValid())
            {
                string sprevDbVersion = dev.GetAttribute("Validation Ver").SafeValue.ToString();
                if (!string.IsNullOrEmpty(sprevDbVersion) && envelop.Token != null)
                {
                    envelop.Token.SetValue("prevValidDBVer", sprevDbVersion);
                }
            }
        }

        /// <summary>
        /// Follows the .SourceIndexOfNestedAdvisor sync key to a device and returns the name of
        /// that device's physical parent. The result is empty when the attribute is empty, the key
        /// resolves to no device, or that device has no parent.
        /// </summary>
        private static string GetBundleName(Device dev)
        {
            string bundleName = String.Empty;
            string sourceIndex = dev.GetAttribute(".SourceIndexOfNestedAdvisor").SafeValue.ToString();
            if (!String.IsNullOrEmpty(sourceIndex))
            {
                Device parentDev = CCWToNreSyncronizer.DeviceFromSyncKey(sourceIndex);
                if (parentDev != null)
                {
                    Device parentOfParent = parentDev.PhysicalParent;
                    if(parentOfParent != null)
                    {
                        bundleName = parentOfParent.Name;
                        // Top-level names that are not bundles are filtered out: "SCOPE" exactly,
                        // or any name starting with "SPEC_" compared ordinally and
                        // case-sensitively. For example, "SPEC_A" gives "" while "BUNDLE1" is
                        // returned as is. A null parent name is returned as null.
                        if (bundleName == "SCOPE" || (bundleName != null && bundleName.IndexOf("SPEC_", StringComparison.Ordinal) == 0))
                        {
                            return string.Empty;
                        }
                    }

                }
            }
            return bundleName;
        }

        /// <summary>
        /// Runs two passes over the response. The first adds every listed service, and each
        /// secondary service, under the tree node found by its configPath/compoundPath. The second
        /// updates existing date-aligned subscription nodes. Nodes whose paths resolve to no tree
        /// item are skipped silently in both passes.
        /// </summary>
        private static void SetServices(ConfigSetRequestParam ccwParam,Device dev,CORETranslatorResponse coreResponse, ConfigurationEnvelop envelop, CCWLocation location)
        {
            if (envelop != null && envelop.ConsolidatedTree != null && coreResponse.ServiceNodesList != null)      
            {
                // Maps each new service node's identifier to the ServiceItem it came from, with
                // keys compared by BaseTokenEqualityComparer. The map is stored on the device only
                // when this first pass runs.
                Dictionary<ItemIdentifier, ServiceItem> serviceDictionary = new Dictionary<ItemIdentifier, ServiceItem>(new BaseTokenEqualityComparer());                
                foreach (ServiceItemNode item in coreResponse.ServiceNodesList)
                {
                    ItemIdentifier iid = new ItemIdentifier();
                    iid.SetValue("configPath", item.ConfigPath);
                    iid.SetValue("compoundPath",item.ContainerPath);
                    ConsolidatedTreeItem treeNode = envelop.GetConsolidatedTreeItem(iid);
                    if (treeNode != null)
                    {
                        foreach (var si in item.ServiceList)
                        {
                            // A new provider is built for each service entry and shared between
                            // the primary service and its secondaries.
                            ExternalItemsProviderImplementation impl = new ExternalItemsProviderImplementation(DBLibManager.GetDefaultConnectionString(), ApplicationUtils.GetExcludeVendorId(), new PriceProviderImpl(),new ApplicationProviderImpl(), new ConfigSetParamProviderImpl(), null, null);
                            #region add service(s)
                            var newItem = AddService(ccwParam,item,treeNode, si, impl,serviceDictionary,location);
                            // Secondary services are nested under the newly created primary
                            // service node, not beside it under treeNode.
                            if (si.SecondaryServices != null && newItem != null)
                            {
                                foreach (ServiceItem si1 in si.SecondaryServices)
                                {
                                    AddService(ccwParam,item,newItem, si1, impl,serviceDictionary, location);
                                }
                            }
                            #endregion
                        }
                    }
                }
                // Stored even when empty, which happens if no service node path matched the tree.
                dev.Variable["serviceDictionary"] = serviceDictionary;
            }            
            // Country priority: the location's code when non-empty, else the request param's code,
            // else null. For example, a location with "" and a param with "DE" gives "DE".
            string searchCountryCode = location != null && !string.IsNullOrEmpty(location.CountryCode) ? location.CountryCode : ccwParam != null ? ccwParam.CountryCode : null;
            if (envelop != null && envelop.ConsolidatedTree != null && coreResponse.DateAlignedSubscriptionNodesList != null)
            {
                #region handle date-aligned subscriptions
                foreach (ServiceItemNode item in coreResponse.DateAlignedSubscriptionNodesList)
                {
                    ItemIdentifier iid = new ItemIdentifier();
                    iid.SetValue("configPath", item.ConfigPath);
                    iid.SetValue("compoundPath", item.ContainerPath);
                    ConsolidatedTreeItem treeNode = envelop.GetConsolidatedTreeItem(iid);
                    if (treeNode != null)
                    {
                        // Only the first service of each date-aligned node is used. Its date range
                        // replaces the subscription's, and the name is then rebuilt from the new
                        // range.
                        ConsolidatedTreeItem subscriptionItem = treeNode.GetSubscriptionNode(iid);
                        if (subscriptionItem != null && item.ServiceList != null)
                        {
                            ServiceItem si = item.ServiceList.FirstOrDefault();                          
                            if (si != null && si.DateRange != null)
                            {
                                subscriptionItem.DateRange = new DateRangeInfo { StartDate = si.DateRange.StartDate, EndDate = si.DateRange.EndDate, EndDateSupported = si.DateRange.EndDateSupported };
                                subscriptionItem.UpdateSubscriptionName();
                                #region update extended price
                                // The price is applied only when the stamped price list id and
                                // country both match the current ones; otherwise the existing
                                // extended price is kept. For example, Price 50 with UserQty 4
                                // gives 200.
                                if (si.PricingStorage != null && ccwParam != null && ccwParam.PriceListInfo != null &&
                                    ccwParam.PriceListInfo.PLID == si.PricingStorage.PLID)
                                {
                                    if (si.PricingStorage.CountryCode == searchCountryCode)
                                    {
                                        subscriptionItem.ExtendedPrice = si.PricingStorage.Price*subscriptionItem.UserQty;
                                    }
                                }
                            }
                                #endregion
                        }
                    }
                    
                }
                #endregion
            }           
        }
        
        /// <summary>
        /// Creates a physical, removable ServiceItem node with a copy of the service's date range
        /// and the fixed vendor id constant of CCWConfigurationService. It attaches the node
        /// through the provider, registers it in the dictionary and prices it. It returns the new
        /// node so that secondary services can be nested under it.
        /// </summary>
        private static  ConsolidatedTreeItem AddService(ConfigSetRequestParam ccwParam,ServiceItemNode item, ConsolidatedTreeItem treeNode, ServiceItem si, ExternalItemsProviderImplementation impl,Dictionary<ItemIdentifier,ServiceItem> serviceDictionary,CCWLocation location)
        {
            string searchCountryCode = location != null && !string.IsNullOrEmpty(location.CountryCode) ? location.CountryCode : ccwParam != null ? ccwParam.CountryCode : null;
            ItemIdentifier id1 = new ItemIdentifier();
            SetServiceParams(item, si, id1);
            ConsolidatedTreeItem newItem = new ConsolidatedTreeItem { OriginalItem = id1, TreeItemType = ConsolidatedTreeItemType.ServiceItem, IsPhysical = true, IsRemoveEnabled = true, DateRange = si.DateRange != null ? new DateRangeInfo { StartDate = si.DateRange.StartDate, EndDate = si.DateRange.EndDate, EndDateSupported = si.DateRange.EndDateSupported } : null, VendorID = CCWConfigurationService.CiscoVendorID };
            impl.AddExternalItem(treeNode, newItem);
            // When the provider counts in months the duration is years×12+months, so 2 years 6
            // months gives 30. Otherwise only the years, 2, are passed and the months are dropped.
            impl.UpdateServiceParams(impl.DurationInMonth ? si.SericeDurationYears * 12 + si.ServiceDurationMonth : si.SericeDurationYears, treeNode, si.ProductName, si.ServiceLevelCode, newItem);
            if (serviceDictionary != null)
            {
                // The indexer overwrites, so two services with equal identifiers leave only the
                // last ServiceItem in the map.
                serviceDictionary[id1] = si;
            }
            #region update extended price
            if (si.PricingStorage != null && ccwParam != null && ccwParam.PriceListInfo != null && ccwParam.PriceListInfo.PLID == si.PricingStorage.PLID)
            {
                if (si.PricingStorage.CountryCode == searchCountryCode)
                {
                    // Uses UserQty as it stands after AddExternalItem and UpdateServiceParams have
                    // run. The price is set only when the stamped price list id and country match.
                    newItem.ExtendedPrice = si.PricingStorage.Price*(decimal)newItem.UserQty;
                }
            }
            #endregion
            return newItem;
        }

        /// <summary>
        /// Each key names a parent node by configPath and compoundPath. Keys whose node is missing
        /// are skipped, because the helper returns false on a null root.
        /// </summary>
        private static void UpdateUresolvedDevices(ConfigurationEnvelop envelop, Dictionary<CCWLocationKey, List<Device>> mapOfUnrseolvedDevicesPerParent)
        {
            foreach (var kvp in mapOfUnrseolvedDevicesPerParent)
            {
                var key = kvp.Key;
                // A parent flagged Redundant causes every device that passes the vendor check to
                // be skipped below it, whether or not the device is included.
                bool bShouldIgnoreCiscoItems = key.CCWFlags != null && key.CCWFlags.Redundant;
                ItemIdentifier id1 = new ItemIdentifier();
                id1.SetValue("configPath", key.ConfigPath);
                id1.SetValue("compoundPath", key.ContainerPath);
                ConsolidatedTreeItem res = envelop.GetConsolidatedTreeItem(id1);
                internal_UpdateUnresolvedDevices(envelop,res,kvp.Value,bShouldIgnoreCiscoItems);
            }
        }

        /// <summary>
        /// Adds each listed device as a child of root through the external item provider, then
        /// mirrors its physical descendants. Quantities start from the root's user plus system
        /// quantity. It returns false only for a null root or a null list.
        /// </summary>
        private static bool internal_UpdateUnresolvedDevices(ConfigurationEnvelop envelop, ConsolidatedTreeItem root, List<Device> listOfUnrseolvedDevices, bool bShouldIgnoreCiscoItems)
        {
            if (root == null || listOfUnrseolvedDevices == null)
            {
                return false;
            }            
            if (root.Children == null)
            {
                root.Children = new ConsolidatedTreeItemList();
            }
            foreach (Device dev in listOfUnrseolvedDevices)
            {
                // A device is skipped only when it passes the vendor check and is either included
                // or under a redundant parent. Devices from other vendors are always added.
                if ((dev.IsIncluded() || bShouldIgnoreCiscoItems) && dev.IsCiscoDevice())
                {
                    continue;
                }
                // For example, a root with UserQty 2 and SystemQty 1 gives a base of 3, so a
                // device with quantity 4 becomes a node with UserQty 12.
                ConsolidatedTreeItem newItem = CreateTreeItem(dev, root.UserQty+root.SystemQty);
                if (newItem != null)
                {
                    if (newItem != null)
                    {
                        ExternalItemsProviderImplementation impl = new ExternalItemsProviderImplementation(DBLibManager.GetDefaultConnectionString(), ApplicationUtils.GetExcludeVendorId(), new PriceProviderImpl(),new ApplicationProviderImpl(), new ConfigSetParamProviderImpl(), null, null);
                        impl.AddExternalItem(root, newItem);
                        if (newItem.TreeItemType == ConsolidatedTreeItemType.UnresolvedItem)
                        {
                            // The envelope flag is only ever set to true here, never cleared, so
                            // one unresolved node marks the whole envelope.
                            envelop.SetHasUnrseolvedFlag(true);
                        }
                    }
                    UpdateUnresolvedChildren(envelop, newItem, dev);
                }
            }
            return true;
        }

        /// <summary>
        /// Recursively mirrors the device's physical sons. Unlike the top level, these are added
        /// directly to root.Children rather than through the provider. Each level multiplies by its
        /// parent's total, so a root of 3, a son of 2 and a grandson of 5 give UserQty 6 and 30.
        /// </summary>
        private static bool UpdateUnresolvedChildren(ConfigurationEnvelop envelop,ConsolidatedTreeItem root, Device dev)
        {
            if (root == null || dev == null)
            {
                return false;
            }
            Collection children = dev.GetPhysicalSons();
            if(children == null)
            {
                return true;
            }
            if (root.Children == null)
            {
                root.Children = new ConsolidatedTreeItemList();
            }
            foreach (Device son in children)
            {
                // The base quantity is the parent node's user plus system quantity, so nested
                // quantities compound down the tree.
                ConsolidatedTreeItem newItem = CreateTreeItem(son, root.UserQty + root.SystemQty);
                if (newItem != null)
                {
                    root.Children.Add(newItem);
                    if (envelop != null)
                    {
                        if (newItem.TreeItemType == ConsolidatedTreeItemType.UnresolvedItem)
                        {
                            envelop.SetHasUnrseolvedFlag(true);
                        }
                    }
                }
                UpdateUnresolvedChildren(envelop, newItem, son);
            }
            return true;
        }

        /// <summary>
        /// Stores the device index under ExternalID, which CollectUnresolvedItems later reads back
        /// to find the device and recompute its quantity. A device that passes the vendor check and
        /// is not a spare becomes an UnresolvedItem. Every other device becomes a
        /// PrivateContentItem.
        /// </summary>
        private static ConsolidatedTreeItem CreateTreeItem(Device dev, int parentQuantity)
        {
            ItemIdentifier id1 = new ItemIdentifier();
            id1.SetValue("ExternalID", dev.Index.ToString());
            var vid = dev.VendorID;
            id1.SetValue("vendorID", vid.ToString());
            // UserQty is the device's own quantity times the parent quantity, while
            // NonConsolidatedQty keeps only the device's own quantity.
            ConsolidatedTreeItem newItem = new ConsolidatedTreeItem { OriginalItem = id1, Name = dev.Name, TreeItemType = dev.IsCiscoDevice() &&  !dev.IsSpare ? ConsolidatedTreeItemType.UnresolvedItem : ConsolidatedTreeItemType.PrivateContentItem, UserQty = dev.Int32Quantity * parentQuantity, IsPhysical = true, IsUserQuantityEditable = true, NonConsolidatedQty = new QuantityInfo { Value = dev.Int32Quantity }, VendorID=vid };
            // Spare devices that pass the vendor check become private content, and are marked with
            // isCisco "1" in metadata so they stay distinguishable.
            if (newItem.TreeItemType == ConsolidatedTreeItemType.PrivateContentItem && dev.IsCiscoDevice())
            {
                if (newItem.Metadata == null)
                {
                    newItem.Metadata = new MetaInfo();
                }
                newItem.Metadata.SetValue("isCisco","1");
            }
            newItem.IsRemoveEnabled = !dev.IsFixed();
            // Only private content is priced here, as UserQty times the device's price by name.
            // Unresolved items keep no extended price.
            if (newItem.TreeItemType == ConsolidatedTreeItemType.PrivateContentItem)
            {
                newItem.ExtendedPrice = newItem.UserQty * Convert.ToDecimal(Device.GetPriceByName(newItem.Name));
            }
            return newItem;
        }
       
        /// <summary>
        /// Builds a service identifier from the node's paths, with empty strings when there is no
        /// node, plus product name, total months and service level. The month total is always
        /// years×12+months, so 1 year 3 months is stored as "15".
        /// </summary>
        private static void SetServiceParams(ServiceItemNode item, ServiceItem si, ItemIdentifier id1)
        {
            if (item != null)
            {
                id1.SetValue("configPath", item.ConfigPath);
                id1.SetValue("compoundPath", item.ContainerPath);
            }
            else
            {
                id1.SetValue("configPath", string.Empty);
                id1.SetValue("compoundPath", string.Empty);
            }
            id1.SetValue("ExtraService", si.ProductName);
            id1.SetValue("durationMonth", string.Format("{0}",(si.SericeDurationYears*12+si.ServiceDurationMonth)));
            id1.SetValue("serviceLevel", si.ServiceLevelCode);
        }
        #endregion
        #region PreTranslation
        #region sync back
        public static bool SyncByIndex(int index, ConfigurationEnvelop envelop)
        {
            return Sync(Device.GetDevice(index), envelop);
        }
        /// <summary>
        /// Stand-alone service envelopes only set the service duration and return true, without a
        /// mediator sync. Otherwise the edited tree is scanned, the cached initial response is
        /// refreshed, and COREConfigTreeMediator.Sync decides the result.
        /// </summary>
        public static bool Sync(Device device, ConfigurationEnvelop envelop)
        {
            if (envelop.IsStandAloneService())
            {
                #region stand alone services
                // Convert.ToInt32 turns a missing durationMonth into 0 and throws for non-numeric
                // text.
                device.SetStandAloneServiceDurationInMonth(envelop.ConsolidatedTree.UserQty,Convert.ToInt32(envelop.ConsolidatedTree.OriginalItem.GetValue("durationMonth")));
               
                #endregion
                return true;
            }
            #region sync translation items
            LogInfo(string.Format("ConfigSetParamProviderImpl.Sync => Start"));
            var request = envelop.Token.GetValue("request");
            var response = envelop.Token.GetValue("response");
            HashSet<int> unresolvedDevices = new HashSet<int>();
            var newUnresolvedDevices = new Dictionary<CCWLocationKey, List<ConfigCoreItem>>(new CCWLocationKeyComparer());
            // The root's user plus system quantity is the divisor for its children's quantities,
            // falling back to 1 when there is no tree.
            CollectUnresolvedItems(envelop.ConsolidatedTree != null?envelop.ConsolidatedTree.UserQty+envelop.ConsolidatedTree.SystemQty:1, envelop.ConsolidatedTree, unresolvedDevices, newUnresolvedDevices);
            LinkedList<ServiceItemNode> list = new LinkedList<ServiceItemNode>();
            LinkedList<ServiceItemNode> dateAlignedSubscriptionList = new LinkedList<ServiceItemNode>();
            // When pricing storage is disabled the param is null, and UpdatePricingStorage then
            // removes all pricing storage from the services.
            var param = !ApplicationUtils.DisbableCCWPricingStorage() ? BribeTia.ParamsExplorer.GetDefaultConfigSetRequestParam() : null;
            if (envelop.ConsolidatedTree != null)
            {
                envelop.ConsolidatedTree.FillServiceNodeList(list,dateAlignedSubscriptionList);
                // If no initial response was cached on the device, the lists are still filled but
                // never written back, and no sync keys are copied.
                var coreResponse = device.Variable["initialCoreResponse"] as CORETranslatorResponse;
                var location = envelop.Token.GetLocation();
                string searchCountryCode = location != null && !string.IsNullOrEmpty(location.CountryCode) ? location.CountryCode : null;
                if (coreResponse != null )
                {
                    if (coreResponse.ServiceNodesList != null)
                    {
                        
                        foreach (var item in list)
                        {
                            // Matches the rebuilt node to the initial one by both configPath and
                            // ContainerPath, taking the first match.
                            var nititalServiceNodeItem = coreResponse.ServiceNodesList.Where((elem) => { return elem.ConfigPath == item.ConfigPath && elem.ContainerPath == item.ContainerPath; }).FirstOrDefault();
                            if (nititalServiceNodeItem != null && nititalServiceNodeItem.ServiceList != null && item.ServiceList != null)
                            {
                                foreach (var si in item.ServiceList)
                                {
                                    var nititalServiceItem = nititalServiceNodeItem.ServiceList.Where((elem1) => { return IsServiceItemEqauals(si, elem1); }).FirstOrDefault();
                                    if (nititalServiceItem != null && nititalServiceItem.SyncKeys != null)
                                    {
                                        si.AddSyncKeys(nititalServiceItem);
                                    }
                                }
                            }
                            // Runs for every rebuilt node, whether or not an initial node matched.
                            UpdatePricingStorage(param, item, searchCountryCode);
                        }
                    
                    }
                    if (dateAlignedSubscriptionList != null)
                    {
                        #region free updated prices for pricing storage
                        foreach (var item in dateAlignedSubscriptionList)
                        {
                            UpdatePricingStorage(param, item, searchCountryCode);
                        }
                        #endregion
                    }
                    // The cast returns the object held in device.Variable, so this replaces the
                    // cached service lists in place with the ones rebuilt from the edited tree.
                    coreResponse.ServiceNodesList = list;
                    coreResponse.DateAlignedSubscriptionNodesList = dateAlignedSubscriptionList;
                }
            }
            LogInfo(string.Format("ConfigSetParamProviderImpl.Sync => End"));
            SyncResult syncResults = COREConfigTreeMediator.Sync(device, request, response, unresolvedDevices, newUnresolvedDevices, ApplicationUtils.GetBomNoUnderBomNoForCCWSync());
            // The device is marked valid, with the envelope's validation date, only when the
            // token's IsValid is "1" and the mediator reports success without violation. The
            // return value depends on Status alone.
            if (syncResults != null && (envelop.Token.GetValue("IsValid") == "1"))
            {
                if (syncResults.Status && !syncResults.Violated)
                {
                    device.MarkAsValid();
                    device.LastValidationTime = envelop.ValidationDate;
                }
            }
            return syncResults != null && syncResults.Status;
            #endregion
        }
        #endregion
        #region pretranslation
        /// <summary>
        /// With a param and price list, each existing pricing storage is stamped with the price
        /// list id and a country: the argument if non-empty, else the param's. A null param strips
        /// all pricing storage. A param without a price list leaves the storage untouched.
        /// SetServices and AddService later compare these stamps before setting a price.
        /// </summary>
        private static void UpdatePricingStorage(ConfigSetRequestParam ccwParam,ServiceItemNode item,string countryCode)
        {
            if (ccwParam != null && ccwParam.PriceListInfo != null && item.ServiceList != null)
            {
                #region update pricing storage
                foreach (var si in item.ServiceList)
                {
                    if (si.PricingStorage != null)
                    {
                        // Only services that already carry pricing storage are stamped; services
                        // without it are not given any.
                        si.PricingStorage.CountryCode = !string.IsNullOrEmpty(countryCode) ? countryCode : ccwParam.CountryCode;
                        si.PricingStorage.PLID = ccwParam.PriceListInfo.PLID;
                    }
                }
                #endregion
            }
            else if (ccwParam == null && item.ServiceList != null)
            {
                #region remove all pricing storage values
                foreach (var si in item.ServiceList)
                {
                    si.PricingStorage = null;
                }
                #endregion
            }
        }

        /// <summary>
        /// Services are equal when product name and total months match and either both date ranges
        /// are null or start, end and EndDateSupported all match. One range null and the other set
        /// compares as unequal.
        /// </summary>
        private static bool IsServiceItemEqauals(ServiceItem si, ServiceItem elem1)
        {
            if (elem1.ProductName == si.ProductName && elem1.TotalDurationMonth() == si.TotalDurationMonth())
            {
                if (elem1.DateRange == null && si.DateRange == null)
                {
                    return true;
                }
                if (elem1.DateRange != null && si.DateRange != null)
                {
                    return elem1.DateRange.EndDate == si.DateRange.EndDate && elem1.DateRange.StartDate == si.DateRange.StartDate && elem1.DateRange.EndDateSupported == si.DateRange.EndDateSupported;
                }
            }
            return false;
        }
        /// <summary>
        /// Recursive pre-order walk. Nodes with ExternalID are existing devices: each index is
        /// recorded once and the device quantity is recomputed. Nodes with externalNewKey are new
        /// parts, grouped by their configPath/compoundPath location with name and UserQty.
        /// </summary>
        private static void CollectUnresolvedItems(int parentQty,ConsolidatedTreeItem treeItem, HashSet<int> unresolvedDevices,Dictionary<CCWLocationKey, List<ConfigCoreItem>> newUnresolvedDevices)
        {
            if (treeItem == null || unresolvedDevices == null)
            {
                return;
            }
            if (treeItem.OriginalItem != null)
            {
                #region existing unrecginzed devices
                // Any failure in this block, such as non-numeric text or a zero parentQty, is
                // swallowed by the empty catch. An index added before the failure stays in the
                // set.
                var external = treeItem.OriginalItem.GetValue("ExternalID");
                if (!String.IsNullOrEmpty(external))
                {
                    int iExternalIndex;
                    try
                    {
                        iExternalIndex = Convert.ToInt32(external);
                        if (!unresolvedDevices.Contains(iExternalIndex))
                        {
                            unresolvedDevices.Add(iExternalIndex);
                            #region handle changes in quantity for unresolved item
                            var dev = Device.GetDevice(iExternalIndex);
                            if (dev != null)
                            {
                                if (dev != null && dev.PhysicalParent != null) //dev represents a generic device with no parent...
                                {
                                    // The quantity becomes the node's quantity divided by the
                                    // parent total; for example, UserQty 12 under a parent of 3
                                    // sets 4. Devices with no physical parent keep their quantity.
                                    var newQuantity = (Decimal)(treeItem.UserQty / parentQty);
                                    CCWToNreSyncronizer.SetQuantity(dev,newQuantity);
                                }
                            }
                            #endregion
                        }
                    }
                    catch { }
                }
                #endregion
                // A node can carry both keys and is then handled in both ways.
                external = treeItem.OriginalItem.GetValue("externalNewKey");
                if (!String.IsNullOrEmpty(external))
                {
                    #region new unrecginzed devices
                    var cciLoc = new CCWLocationKey { ConfigPath = treeItem.OriginalItem.GetValue("configPath"), ContainerPath = treeItem.OriginalItem.GetValue("compoundPath") };
                    List<ConfigCoreItem> ccItems = null;
                    if (!newUnresolvedDevices.TryGetValue(cciLoc, out ccItems))
                    {
                        ccItems = new List<ConfigCoreItem>();
                        newUnresolvedDevices[cciLoc] = ccItems;
                    }
                    ccItems.Add(new ConfigCoreItem { PartNumber = treeItem.Name, Qty = treeItem.UserQty });
                    #endregion
                }
            }
            if (treeItem.Children == null)
            {
                return;
            }
            // Physical nodes pass their own user plus system quantity to their children.
            // Non-physical nodes pass their parent's quantity through unchanged.
            var myQty = treeItem.IsPhysical ? (treeItem.UserQty + treeItem.SystemQty) : parentQty;
            foreach (var child in treeItem.Children)
            {
                CollectUnresolvedItems(myQty, child, unresolvedDevices,newUnresolvedDevices);
            }
        }

        #region sync related extensions
        /// <summary>
        /// Service items are located through their parent: serviceToParent maps the item's curID to
        /// its parent config item, the parent's node is found recursively, and its children are
        /// searched. Other items are matched with Compare in a depth-first, pre-order search that
        /// stops at the first hit.
        /// </summary>
        public static ConsolidatedTreeItem FindItemInTree(this ConsolidatedTreeItem tree, ConfigItem item, Dictionary<decimal, ConfigItem> serviceToParent, Dictionary<decimal, ConfigItem> idToItemMap)
        {            
            if (item == null)
            {
                return null;
            }            
            // A service with no parent entry returns null at once, without the generic search.
            if(item.ProductType == ProductType.Service || item.ProductType == ProductType.UsageServiceChild)
            {
                if (!serviceToParent.ContainsKey(item.curID))
                {
                    return null;
                }
                var parent = serviceToParent[item.curID];
                var parentItem = FindItemInTree(tree, parent, serviceToParent, idToItemMap);
                if(parentItem == null || parentItem.Children == null)
                {
                    return null;
                }
                foreach (var child in parentItem.Children)
                {
                    // Matches by name prefix, so a child whose name starts with the part number is
                    // taken. StartsWith(string) without a comparison argument is
                    // culture-sensitive.
                    if(child.Name != null && child.Name.StartsWith(item.PartNumber))
                    {
                        return child;
                    }
                    // For usage service children, the first child that has children ends the loop
                    // with its grandchild search result, even when that result is null, so later
                    // children are not examined.
                    if(item.ProductType == ProductType.UsageServiceChild && child.Children != null)
                    {
                        #region handle last configitem
                        try
                        {
                            return child.Children.FirstOrDefault(grandChild => grandChild.Name != null && grandChild.Name == item.PartNumber);
                        }
                        catch(Exception ex)
                        {
                            Trace.WriteLine(ex.ToString());
                            var logger = ElterixLogger.Instance;
                            if (logger != null && logger.DefaultLogger != null)
                            {
                                logger.DefaultLogger.WriteError(ex.ToString());
                            }
                            return null;
                        }
                        #endregion
                    }
                }
            }
            if (Compare(tree, item, idToItemMap))
            {
                return tree;
            }
            if (tree.Children == null)
            {
                return null;
            }
            // Select is lazy, so FirstOrDefault stops the recursion at the first child subtree
            // that yields a match.
            return tree.Children.Select(child => FindItemInTree(child, item, serviceToParent, idToItemMap)).Where(res => res != null).FirstOrDefault();
        }
        /// <summary>
        /// Climbs ParentID links and returns the ancestor whose own parent is the Root item, which
        /// is the topmost non-root item. For example, with Root(1) ← A(2) ← B(3), calling it on B
        /// returns A. It returns null if the chain leaves the map, ends at a non-Root top, or
        /// exceeds ten levels.
        /// </summary>
        private static ConfigItem GetCompound(ConfigItem curItem,Dictionary<decimal,ConfigItem> idToItemMap,int level = 0)
        {
            if(level == 10)
            {
                return null;
            }
            ConfigItem res = null;
            if(idToItemMap.TryGetValue(curItem.ParentID,out res))
            {
                if (res != null)
                {
                    if (!idToItemMap.ContainsKey(res.ParentID))
                    {
                        if (res.ProductType != ProductType.Root)
                        {
                            return null;
                        }
                        return curItem;
                    }
                    return GetCompound(res,idToItemMap,level + 1);
                }
            }
            return null;
        }
        /// <summary>
        /// A node outside a container matches when the item's ConfigPath equals the node's
        /// configPath and its part number equals the node name. Items with an empty ConfigPath
        /// never match such nodes.
        /// </summary>
        public static bool Compare(this ConsolidatedTreeItem tree, ConfigItem item, Dictionary<decimal, ConfigItem> idToItemMap)
        {
            var path = tree.OriginalItem.GetValue("configPath");
            var container = tree.OriginalItem.GetValue("compoundPath");            
            if(String.IsNullOrEmpty(container))
            {
                //tree item is not part of a container
                if (String.IsNullOrEmpty(item.ConfigPath))
                {
                    return false;
                }
                return item.ConfigPath.Equals(path) && item.PartNumber.Equals(tree.Name);
            }
            #region handle item that is container part
            // A node inside a container matches when its compoundPath equals the ConfigPath of the
            // item's top compound ancestor, or empty when there is none, and the item's ConfigPath
            // equals the node's configPath.
            ConfigItem compound = GetCompound(item,idToItemMap);
            string sCompound = compound != null ? compound.ConfigPath : String.Empty;
            return container.Equals(sCompound) && item.ConfigPath.Equals(path);
            #endregion
        }
        #endregion
        #endregion
        #endregion

    }
}
