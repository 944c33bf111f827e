/*
 * Offers service options for a configuration tree item and applies a chosen service duration back
 * to the configuration. GetOptionalGroups reads the envelope's config items through the core
 * communicator and asks FindServiceSKUsOAGI.Find for services. It keeps those attached to the tree
 * item and groups them by program description into single-selection option groups.
 * SetDurationForService resolves the item the same way, then either strips its services or
 * requests an update with a duration and service level. It merges the returned items into the
 * envelope and records warnings or errors. Both depend on paramProvider returning a request
 * parameter for the envelope and on GetCurID mapping an identifier's paths to an item ID.
 */
using BeldeTia;
using Solbetia.CCWCrossContractTranslator;
using Solbetia.CiscoCORE.Translator.Communicator;
using Solbetia.Foundation.CCWConfigurator;
using Solbetia.Foundation.CCWConfigurator.CCWXML;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using Contract = BeldeTia.Contract;
using Services = BeldeTia.Services;

namespace Solbetia.Foundation.Configurator.EnvelopProviders
{
    /// <summary>
    /// Holds the parameter provider and core communicator given at construction; both methods read
    /// items and call the service lookup through them.
    /// </summary>
    public class NGCBasedExternalServiceProvider: IUserBasedExternalServiceProvider
    {
        IConfigSetParamProvider paramProvider;
        Solbetia.CiscoCORE.Translator.Communicator.Communicator coreCommunicator;
        public NGCBasedExternalServiceProvider(IConfigSetParamProvider paramProvider, Solbetia.CiscoCORE.Translator.Communicator.Communicator coreCommunicator)
        {
            this.paramProvider = paramProvider;
            this.coreCommunicator = coreCommunicator;

        }


        /// <summary>
        /// Adapts the translator's ICache to ICommuicatorCache by forwarding each call. LogPrefix
        /// is null when the wrapped cache does not also implement ICacheEx.
        /// </summary>
        class CommuicatorCacheImpl : ICommuicatorCache
        {
            CiscoCORE.Translator.Implementation.ICache cache;
            internal CommuicatorCacheImpl(CiscoCORE.Translator.Implementation.ICache cache)
            {
                this.cache = cache;
            }

            public string LogPrefix => (cache as CiscoCORE.Translator.Implementation.ICacheEx) ?.LogPrefix;
            

            public void ChangePrefix()
            {
                cache.ChangePrefix();
            }

            public T GetValue<K, T>(K key, Func<K, string> keyConverter, Func<K, T> valueResolver) where T : class
            {
                return cache.GetValue<K, T>(key, keyConverter, valueResolver);
            }
        }

        ICommuicatorCache GetCache(ConfigSetRequestParam param)
        {

            // Only a TokenBasedCommunicator exposes a cache; for any other communicator, or a null
            // Cache, the lookup below runs with a null cache.
            var translatorCache = (coreCommunicator as TokenBasedCommunicator)?.Cache;
            if (translatorCache == null)
                return null;


            return new CommuicatorCacheImpl(translatorCache);

        }

        public List<ExtendedOptionalGroup> GetOptionalGroups(ConfigurationEnvelop envelope, ConsolidatedTreeItem treeItem)
        {
            if (envelope == null)
                return null;

            ConfigSetRequestParam param = paramProvider.GetParam(envelope);
            // A missing parameter, tree item or tree item identifier ends the method with null
            // before any service lookup is made.
            if (param == null || treeItem == null || treeItem.OriginalItem == null)
                return null;

            ConfigItem[] itemlist = envelope.GetConfigItems(coreCommunicator, param);
            if (itemlist == null)
                return null;

            Contract.FindServiceResponse ret = null;
            ICommuicatorCache cache = GetCache(param);

            // ret is assigned inside the delegate and read after the indicator returns, so it is
            // only non-null if the indicator ran the delegate before returning.
            if (param.ProgressIndicatorWithTask != null)
            {
                param.ProgressIndicatorWithTask(delegate {
                    ret = Services.FindServiceSKUsOAGI.Find(param,
                       itemlist, null, null,
                       cache);
                    return true;
                }, true);
            }
            else
            {
                ret = Services.FindServiceSKUsOAGI.Find(param,
                   itemlist, null, null, cache);

            }

            if(ret != null && ret.Items != null)
            {
                // Only response items whose RefID equals the tree item's resolved ID are offered.
                // If GetCurID finds no match it returns zero, and only items with RefID zero pass.
                decimal curID = GetCurID(treeItem.OriginalItem, itemlist);
                var query = ret.Items.Where(delegate (Contract.FindServiceResponseItem cur) {

                    return cur.RefID == curID;
                });

                // Groups are keyed by ServiceProgramDescription, and the SortedDictionary orders
                // them by key. A null description is stored under the empty string, which sorts
                // ahead of every other key.
                SortedDictionary<string, List<Contract.FindServiceResponseItem>> sortedDictionary = new SortedDictionary<string, List<Contract.FindServiceResponseItem>>();
                foreach(var cur in query)
                {
                    string key = cur.ServiceProgramDescription;
                    if (key == null)
                        key = string.Empty;

                    List<Contract.FindServiceResponseItem> items = null;
                    if(!sortedDictionary.TryGetValue(key, out items))
                    {
                        items = new List<Contract.FindServiceResponseItem>();
                        sortedDictionary[key] = items;

                    }


                    items.Add(cur);

                }

                ConsolidatedTreeItem dr = treeItem.GetService();
                List<ExtendedOptionalGroup> dt = new List<ExtendedOptionalGroup>();
                foreach(var cur in sortedDictionary)
                {
                    // Each program description becomes one group. Its options are alternatives, so
                    // only one service per program can be chosen.
                    ExtendedOptionalGroup gu = new ExtendedOptionalGroup
                    {
                        Description = cur.Key,

                        IsSingleSelection = true,
                        IsServicesContainer = true
                    };
                    // The group identifier copies the tree item's identifier and adds the group
                    // key and source product name. Each option then copies the group identifier,
                    // so options carry every tree item and group value as well.
                    gu.OriginalItem = new ItemIdentifier();
                    gu.OriginalItem.CopyContentFrom(treeItem.OriginalItem);
                    gu.OriginalItem.SetValue("externalOptionalGroupID", cur.Key, true);
                    gu.OriginalItem.SetValue(CCWConfiguratorConstants.sourceProductName, treeItem.Name, true);
                    gu.OriginalItem.SetValue(CCWConfiguratorConstants.isServiceOptionGroup, "1", true);

                    dt.Add(gu);
                    


                    foreach (var gv in cur.Value)
                    {
                        ItemIdentifier id = new ItemIdentifier();
                        id.CopyContentFrom(gu.OriginalItem);
                        id.SetValue("externalProductName", gv.ServicePartNumber, true);
                        id.SetValue("serviceLevel", gv.ServiceLevel, true);

                        string tooltip = null;
                        int minDuration = 0;

                        // When the allowed range is open, the user types a duration and the
                        // tooltip shows the range, leaving ReadOnlyQuantity at 0. For example, min
                        // 12 and max 60 give "between 12 and 60". When max does not exceed min,
                        // the duration is fixed to max: min 36 and max 36 give ReadOnlyQuantity
                        // 36.
                        if(gv.MaxDurationInMonths > gv.MinDurationInMonths)
                        {
                            tooltip = string.Format("Please enter number between {0} and {1}", gv.MinDurationInMonths, gv.MaxDurationInMonths);
                        }
                        else
                        {
                            minDuration = gv.MaxDurationInMonths;
                        }

                        int defDuration = minDuration;
                        // Falls back to the endpoint's DefaultServiceDuration only when no fixed
                        // duration exists and the default is positive. With an open range of 12 to
                        // 60 and a default of 36, DefaultQty is 36; with no default it stays 0.
                        if(defDuration == 0)
                        {
                            if(param?.ccw_ws_endpointAddress != null && param.ccw_ws_endpointAddress.DefaultServiceDuration > 0)
                            {
                                defDuration = param.ccw_ws_endpointAddress.DefaultServiceDuration;
                            }
                        }

                        Option option = new Option
                        {
                            OriginalItem = id,
                            ProductName = gv.ServicePartNumber,
                            Price = gv.Price,
                            QuantityTooltip = tooltip,
                            ReadOnlyQuantity = minDuration,
                            Description = gv.ServiceDescription,
                            DateRangeOffset = gv.DateRangeOffset,
                            DateRangeSupported = gv.DateRangeSupported,
                            SourceType = OptionSourceType.Service,
                            VendorID = CCWConfigurationService.CiscoVendorID,
                            DefaultQty = defDuration

                        };

                        // dr is the tree item's service from GetService; it is passed with each
                        // new option to the shared UpdateServiceData helper.
                        ExternalItemsProviderImplementation.UpdateServiceData(true, dr, option);

                        if (gu.Options == null)
                            gu.Options = new List<Option>();

                        gu.Options.Add(option);
                    



                    }

                }

                // Error messages in the response are attached to the envelope even when service
                // items were also returned.
                AppendErrors(envelope, ret);
                return dt;

            }
            else if(ret != null && ret.ErrorMessages != null && ret.ErrorMessages.Any())
            {
                AppendErrors(envelope, ret);
                return null;
            }
                
            else
                return null;

        }

        /// <summary>
        /// Replaces envelope.OperationMessages with a new list rather than appending to it. Each
        /// error is numbered through a "Count" key starting at 1, so three errors get Count 1, 2
        /// and 3.
        /// </summary>
        private static void AppendErrors(ConfigurationEnvelop envelope, Contract.FindServiceResponse ret)
        {
            if (ret != null && ret.ErrorMessages != null && ret.ErrorMessages.Any())
            {
                envelope.OperationMessages = new List<ConfigurationMessage>();

                int count = 0;
                foreach (var cur in ret.ErrorMessages)
                {
                    ++count;

                    ItemIdentifier id = new ItemIdentifier();

                    id.SetValue("Count", count.ToString(), true);

                    envelope.OperationMessages.Add(new ConfigurationMessage
                    {

                        Message = "System failed to retrive services due to following Cisco error: " + cur,
                        OriginalItem = id,
                        MessageType = ConfigurationServiceContract.MessageType.RegularError
                    });

                }
            }
        }

        /// <summary>
        /// Resolves an identifier's configPath to an item's curID. When compoundPath is set and
        /// differs from configPath, the item at compoundPath is looked up first and the match must
        /// also have it as parent. For example, compoundPath "A" with curID 5 and configPath "A/B"
        /// selects the "A/B" item whose ParentID is 5. If no item matches, zero is returned.
        /// </summary>
        static decimal GetCurID(ItemIdentifier id, ConfigItem[] itemlist)
        {
            string configPath = id.GetValue("configPath");
            string compoundPath = id.GetValue("compoundPath");

            decimal parentID = new decimal();
            if(!string.IsNullOrEmpty(compoundPath) && compoundPath != configPath)
            {
                // If no item has the compound path, parentID stays zero and the search below falls
                // back to matching configPath alone.
                parentID = itemlist.Where(delegate (ConfigItem cur) {

                    return cur.ConfigPath == compoundPath;

                }).Select(delegate (ConfigItem cur) {

                    return cur.curID;
                }).FirstOrDefault();
            }
            

         return  itemlist.Where(delegate (ConfigItem cur) {

                return cur.ConfigPath == configPath && (parentID == decimal.Zero || cur.ParentID == parentID);

            }).Select(delegate (ConfigItem cur) {

                return cur.curID;
            }).FirstOrDefault();
        }

        /// <summary>
        /// A quantity of -1 means reset to the minimum: it becomes 0 with bResetDurationToMin set,
        /// and it is then replaced by the endpoint's positive DefaultServiceDuration if one exists.
        /// Any other negative quantity, a null envelope or option, or a missing parameter returns
        /// the envelope unchanged.
        /// </summary>
        public ConfigurationEnvelop SetDurationForService(CCWXMLActionParser parser, ConfigurationEnvelop envelope,
            ItemIdentifier optionId, int quantity, ConfigurationServiceContract.DateRangeInfo dateRange, bool bForceDateRange)
        {

            bool bResetDurationToMin = false;
            if (quantity == -1)
            {
                quantity = 0;
                bResetDurationToMin = true;
            }

            if (envelope == null || optionId == null || quantity < 0)
                return envelope;

            ConfigSetRequestParam param = paramProvider.GetParam(envelope);
            if (param == null)
                return envelope;

            if(bResetDurationToMin && quantity==0 && param.ccw_ws_endpointAddress != null && param.ccw_ws_endpointAddress.DefaultServiceDuration > 0)
            {
                quantity = param.ccw_ws_endpointAddress.DefaultServiceDuration;
            }

            // The requested service level comes from the option identifier; without it nothing can
            // be updated, so the envelope is returned as is.
            string serviceLevel = optionId.GetValue("serviceLevel");
            if (string.IsNullOrEmpty(serviceLevel))
                return envelope;

            ConfigItem[] allItems = envelope.GetConfigItems(coreCommunicator, param);
            if (allItems == null)
                return envelope;

            string compoundPath = optionId.GetValue("compoundPath");
            ConfigItem rootItem = null;
            decimal rootParentID = new decimal();
            Contract.CCWLocation rootLocation = null;
            // Narrows the items to those under compoundPath. The root item, its original parent ID
            // and its install location are returned through the ref arguments so they can be put
            // back after the lookup.
            ConfigItem[] itemlist = Extensions.FilterByRootPath(compoundPath, allItems, ref rootItem, ref rootParentID, ref rootLocation).ToArray();

            
            decimal curID = GetCurID(optionId, itemlist);


            // Lazy query over the item's current service children; it is re-evaluated each time it
            // is enumerated.
            IEnumerable<ConfigItem> servicesSelection = itemlist.Where(delegate (ConfigItem cur) {

                return cur.ParentID == curID && cur.ProductType == ProductType.SERVICE;
            });

            ConfigItem[] result = null;

            bool bCallFindUpdateService = true;

            List<ConfigurationMessage> errors = new List<ConfigurationMessage>();

            // The contract date range is copied into the BeldeTia type that the update request
            // expects; a null range stays null.
            BeldeTia.DateRangeInfo tmpInfo = dateRange == null ? null : new BeldeTia.DateRangeInfo { StartDate = dateRange.StartDate, EndDate = dateRange.EndDate, EndDateSupported = dateRange.EndDateSupported };
            // Quantity 0 without a reset removes existing services locally, keeping every item
            // that is not a service child of curID, with no service call. If the item has no
            // services, the call below still runs with duration 0.
            if (quantity == 0 && !bResetDurationToMin)
            {
                
                
                //--- Delelet all currentServices --- //
                if(servicesSelection != null && servicesSelection.Count() > 0)
                {
                   result = itemlist.Where(delegate (ConfigItem cur) {

                        return cur.ParentID != curID || cur.ProductType != ProductType.SERVICE;
                    }).ToArray();

                    bCallFindUpdateService = false;
                }
                


            }
            else
            {
                var firstService = servicesSelection?.FirstOrDefault();

                // An existing service whose date range does not support an end date keeps that
                // range unless bForceDateRange is set. The caller's range is ignored in that case.
                if(firstService != null && firstService.DateRange !=null && !firstService.DateRange.EndDateSupported && !bForceDateRange)
                {
                    tmpInfo = firstService.DateRange;
                }
            }

            if (bCallFindUpdateService)
            {

                int UpdateCoutn = 0;

                Contract.FindServiceResponse ret = null;
                // As in GetOptionalGroups, ret is set inside the delegate and is only usable after
                // the indicator returns if it ran the delegate.
                if( param.ProgressIndicator!= null)

                {
                    param.ProgressIndicator(delegate {
                        ret = Services.FindServiceSKUsOAGI.Find(param,
                      itemlist, null, new Contract.UpdateServiceInfo
                      {
                          ItemToUpdateID = curID,
                          PrimaryDurationInMonth = quantity,
                          PrimaryServiceLevel = serviceLevel,
                          DateRange = tmpInfo

                      });

                         return true;
                    });
                    

                }

                else
                {
                    ret = Services.FindServiceSKUsOAGI.Find(param,
                     itemlist, null, new Contract.UpdateServiceInfo
                     {
                         ItemToUpdateID = curID,
                         PrimaryDurationInMonth = quantity,
                         PrimaryServiceLevel = serviceLevel,
                         DateRange = tmpInfo

                     });
                }

                // Restores the root's parent and location, which the filtering step may have
                // altered before the request.
                if (rootItem != null)
                {
                    rootItem.ParentID = rootParentID;
                    if (rootParentID != decimal.Zero)
                        rootItem.InstallLocation = rootLocation;
                }

                if (ret != null)
                {
                    if (ret.Items != null)
                    {
                        foreach (Contract.FindServiceResponseItem cur in ret.Items)
                        {
                            // When no date range was requested, ranges in the response are cleared
                            // so none are applied to the items.
                            if (tmpInfo == null)
                                cur.DateRange = null;

                            // Subscription items skip the range check, duration change and warning
                            // collection.
                            if (cur.IsSubscription)
                                continue;

                            if(!bResetDurationToMin)
                            {
                                // Outside a reset, a duration outside the item's range aborts the
                                // whole update with a parser error and no merge. For example, min
                                // 12, max 60 and quantity 6 gives "Service Duration 6 should be
                                // between 12 and 60."
                                if (cur.MinDurationInMonths > quantity || quantity > cur.MaxDurationInMonths)
                                {
                                    string externalName = optionId.GetValue("externalProductName");
                                    string errMsg = null;
                                    // A 0–0 range on a named option while service items already
                                    // exist is reported with the clear-services hint instead of
                                    // the range message.
                                    if ( !string.IsNullOrEmpty(externalName) &&  cur.MinDurationInMonths ==0 && cur.MaxDurationInMonths ==0)
                                    {
                                        if( itemlist.Any(delegate(ConfigItem item) {

                                            return item.ProductType == ProductType.SERVICE;

                                        }))
                                        {
                                            errMsg = string.Format("System failed to select {0}.  Please right-click the current element in the configuration tree and select Clear Services to remove the existing service items before you make another selection.", externalName);
                                        }
                                    }




                                    if (errMsg == null)
                                        errMsg = string.Format("Request failed. Service Duration {0} should be between {1} and {2}.", quantity,
                                           cur.MinDurationInMonths, cur.MaxDurationInMonths); 

                                    parser.AddError(errMsg);
                                    return envelope;
                                }
                            }

                            // A quantity of 0 here means a reset with no endpoint default, so the
                            // duration returned by the service is kept.
                            if (quantity > 0)
                            {
                                cur.DurationInMonths = quantity;
                            }

                            if (!string.IsNullOrEmpty(cur.Warning))
                            {
                                // Warnings arrive joined by '|'. Each piece is trimmed, the
                                // duration-changed notice is dropped, and the rest become Warning
                                // messages tied to the active tree item.
                                foreach (var warning in cur.Warning.Split('|'))
                                {
                                    string tmp = warning.Trim();
                                    if (!tmp.Equals("The system has changed the service duration."))
                                    {

                                        ItemIdentifier id = new ItemIdentifier();
                                        if (envelope.ActiveConsolidatedTreeItem != null)
                                            id.CopyContentFrom(envelope.ActiveConsolidatedTreeItem);
                                        id.SetValue("Count", UpdateCoutn.ToString(), true);

                                        errors.Add(new ConfigurationMessage
                                        {
                                            Message = tmp,
                                            OriginalItem = id,
                                            MessageType = ConfigurationServiceContract.MessageType.Warning
                                        });

                                    }
                                }
                            }


                        }
                    }
                    

                    // Maps every filtered item's curID to its ParentID for the list update. A
                    // duplicate curID would make ToDictionary throw ArgumentException.
                    Dictionary<decimal, decimal> allParentMap = itemlist
                            .ToDictionary(delegate (ConfigItem curItem)
                            {
                                return curItem.curID;
                            }, delegate (ConfigItem curItem)
                            {
                                return curItem.ParentID;
                            });

                    // When the response yields no map, result stays null and the method ends with
                    // "Request failed." below. The update itself is applied to allItems, not only
                    // the filtered list.
                    var map = Contract.Extensions.SplitFindServiceResponseToMap(ret);
                    if (map != null)
                        result = Contract.Extensions.UpdateConfigItemList(map, allItems, allParentMap).ToArray();


                    ConfigItem service = result?.FirstOrDefault(delegate (ConfigItem cur) {

                                    return cur.ParentID == curID;

                                });

                    // If the first item now under curID carries the requested service level, the
                    // update is treated as successful and collected warnings are discarded.
                    if (service != null && service.ServiceLevelCode == serviceLevel)
                    {
                        errors.Clear();
                    }

                }

            }
            else if (rootItem != null)
            {
                // No service call was made, but the filtering step still changed the root item, so
                // its parent and location are put back here too.
                rootItem.ParentID = rootParentID;
                if (rootParentID != decimal.Zero)
                    rootItem.InstallLocation = rootLocation;
            }


            // result is null when the lookup gave no response or no map. The envelope is then
            // returned unmerged with a generic parser error.
            if (result == null)
            {
                string errMsg = string.Format("Request failed.");
                parser.AddError(errMsg);

                return envelope;
            }

            // Only after the new item list is merged into the envelope are the remaining warnings
            // attached.
            ValidationProviderImlemenation.MergeTrees(envelope,
               true, result, true, null);


            if (errors.Any())
            {
                // Replaces any existing operation messages, and only when at least one warning
                // survived.
                envelope.OperationMessages = errors;
            }

            return envelope;

        }
    }
}
