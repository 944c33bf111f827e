/*
 * Validates a configuration envelope through an external validation call and writes the outcome
 * back into the envelope's consolidated tree and token. Validate runs the main path: the parameter
 * provider supplies request parameters, the envelope yields config items, CallVCSForList validates
 * them, and the result is merged as prices and services (MergeTrees) and as messages
 * (MergeErrors). When auto-apply is enabled, service SKUs are found, the list is validated a
 * second time, and the returned services are synced into the tree. Other entry points translate
 * the item list with CiscoOneTranslationOAGI, either to rebuild the envelope or to report a
 * different root part number in the background. All paths share the injected communicator, which
 * OverideCommunicator can replace, and the DurationInMonth flag.
 */
using BeldeTia;
using BeldeTia.Contract;
using BeldeTia.Services;
using Solbetia.CiscoCORE.Translator.Communicator;
using Solbetia.CiscoCORE.Translator.Contracts;
using Solbetia.CiscoCORE.Translator.Implementation;
using Solbetia.CCWCrossContractTranslator;
using Solbetia.Foundation.CCWConfigurator;
using Solbetia.Foundation.CCWConfigurator.CCWXML;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using ILogger = Solbetia.Foundation.CCWConfigurator.ILogger;
using Task = System.Threading.Tasks.Task;

namespace Solbetia.Foundation.Configurator.EnvelopProviders
{

    /// <summary>
    /// IValidationProvider implementation that keeps the collaborators needed to validate,
    /// translate and rebuild envelopes; most merge helpers are static and take all their state as
    /// arguments.
    /// </summary>
    public class ValidationProviderImlemenation : IValidationProvider
    {

        /// <summary>
        /// Turns an envelope into the ConfigSetRequestParam that every validation and translation
        /// call needs.
        /// </summary>
        private IConfigSetParamProvider paramProvider;
        /// <summary>
        /// Used to read config items from envelopes and to run CORE translations;
        /// OverideCommunicator can swap it after construction.
        /// </summary>
        private Solbetia.CiscoCORE.Translator.Communicator.Communicator coreCommunicator;
        private ILogger logger;
        /// <summary>
        /// Optional; when null, the error level falls back to 2 and default service preferences are
        /// used.
        /// </summary>
        private IApplicationProvider autoApplyProvider;
        /// <summary>
        /// Selects how service durations are counted; the constructor sets it to true. With true, 3
        /// years and 6 months becomes 42 (3*12+6); with false only the years are used, giving 3.
        /// </summary>
        public bool DurationInMonth;

        /// <summary>
        /// Stores the collaborators as given; nothing is validated or called here.
        /// </summary>
        public ValidationProviderImlemenation(IConfigSetParamProvider paramProvider, 
            Solbetia.CiscoCORE.Translator.Communicator.Communicator coreCommunicator, 
            ILogger logger, IApplicationProvider autoApplyProvider)
        {
            this.paramProvider = paramProvider;
            this.coreCommunicator = coreCommunicator;
            this.logger = logger;
            this.autoApplyProvider = autoApplyProvider;
            this.DurationInMonth = true;
        }

        /// <summary>
        /// Gives code in the same assembly the provider that was injected at construction.
        /// </summary>
        internal IConfigSetParamProvider GetParamProvider()
        {
            return this.paramProvider;
        }

        /// <summary>
        /// Returns the current communicator, so it reflects any later replacement by
        /// OverideCommunicator.
        /// </summary>
        internal Solbetia.CiscoCORE.Translator.Communicator.Communicator GetCORECommunicator()
        {
            return this.coreCommunicator;
        }

        /// <summary>
        /// Runs one full validation and returns the same envelope instance, changed in place:
        /// validation date, IsValid token, prices, services and messages.
        /// </summary>
        public ConfigurationEnvelop Validate(ConfigurationEnvelop envelop)
        {
            ValidateResultBase validateResult = null;
            // Tree items flagged as private isCisco content are collected first so they can be
            // priced separately once the main list has been validated.
            ConfigSetRequestParam param = paramProvider.GetParam(envelop);

            List<ConsolidatedTreeItem> TreeItemList = new List<ConsolidatedTreeItem>();
            if (envelop.ConsolidatedTree != null)
            {
                CollectCiscoPrivateTreeItems(envelop.ConsolidatedTree, TreeItemList);
            }

            // A null list skips all validation calls, so validateResult stays null and only
            // ValidationDate is updated below.
            ConfigItem[] itemList = envelop.GetConfigItems(this.coreCommunicator, param);
            if (itemList != null)
            {
                validateResult = CallVCSForList(param, itemList);
                // Additional items are priced only when the first call reports no communication
                // error, which avoids a second request that would likely fail the same way.
                if (validateResult != null && validateResult.VCSCommunicationError == null)
                {
                    CallVCSForAdditionalItems(param, TreeItemList);
                }
            }

            // Standalone services are never auto-applied, even when the envelope asks for it.
            bool bAutoApply = 
                envelop.IsAutoApplyServicesInValidation && !envelop.IsStandAloneService();

            bool bAutoAppliedUpdate = false;
            // ShouldInvokeApplyServices on the first result decides whether service SKUs are
            // looked up at all; otherwise the first result is kept as is.
            if (validateResult != null && bAutoApply 
                && validateResult.ConfigItems != null && validateResult.ConfigItems.ShouldInvokeApplyServices())
            {
                bool bstatus = false;
                ConfigItem[] updateItems = CallApplyServices(param, validateResult.ConfigItems, out bstatus);

                if (bstatus)
                {
                    // The updated list is validated again; the second result replaces the first
                    // only when it has items and no communication error. bAutoAppliedUpdate then
                    // makes MergeTrees sync the returned services into the tree.
                    ValidateResultBase secondVCSResult = CallVCSForList(param, updateItems);
                    if (secondVCSResult != null && secondVCSResult.ConfigItems != null && secondVCSResult.VCSCommunicationError == null)
                    {
                        bAutoAppliedUpdate = true;
                        validateResult = secondVCSResult;
                    }
                }
            }

            // Stored as local time formatted with the current culture.
            envelop.ValidationDate = DateTime.Now.ToString();

            if (validateResult != null)
            {
                // Only Valid and ValidExceptServices set the flag. Nothing here clears an IsValid
                // value that an earlier validation left in the token.
                if (validateResult.Status == ValidateResultStatus.Valid || validateResult.Status == ValidateResultStatus.ValidExceptServices)
                {
                    envelop.Token.SetValue(EnvelopConstants.IsValid, "1", bNoDuplicate: true);
                }
            }

            if (validateResult != null)
            {
                // With the default of 2, FilterMessageType passes warnings, errors and info
                // messages.
                int errorLevels = this.autoApplyProvider == null ? 2 : this.autoApplyProvider.ValidationErrorLevels;
                // Standalone services take their price and message only from the first returned
                // item; the tree is not merged.
                if (envelop.IsStandAloneService())
                {
                    // The price is reset first, so an invalid or empty result leaves it at 0
                    // rather than at an older value.
                    envelop.ConsolidatedTree.ExtendedPrice = 0;
                    if (validateResult.ConfigItems != null)
                    {
                        ConfigItem firstService = validateResult.ConfigItems.FirstOrDefault();
                        if (firstService != null)
                        {
                            if (firstService.IsValid)
                            {
                                // For example, DurationPrice 120 and Qty 3 give an ExtendedPrice
                                // of 360.
                                envelop.ConsolidatedTree.ExtendedPrice = firstService.DurationPrice * firstService.Qty;
                                if (envelop.Token == null)
                                {
                                    envelop.Token = new ConfigurationToken();
                                }

                                envelop.Token.SetValue(EnvelopConstants.IsValid, "1", bNoDuplicate: true);
                                envelop.ConsolidatedTree.IsValid = true;

                            }
                            else if (firstService.ConfigMessages != null)
                            {

                                // Only the first non-empty message is kept, and it replaces any
                                // earlier ValidationMessages list.
                                if (firstService.ConfigMessages.Any(cur => !string.IsNullOrEmpty(cur.Message)))
                                {
                                    envelop.ValidationMessages =
                                        new List<ConfigurationMessage>(
                                            new ConfigurationMessage[]
                                            { 
                                        new ConfigurationMessage()
                                        {    
                                            Message = firstService.ConfigMessages.Where(cur => !string.IsNullOrEmpty(cur.Message)).Select(cur => cur.Message).FirstOrDefault()
                                        }
                                            });
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Prices and services are merged before the errors, and the auto-apply flag
                    // tells MergeTrees whether to insert the returned services.
                    this.MergeTrees(envelop, validateResult, bAutoAppliedUpdate);
                    MergeErrors(envelop, validateResult, errorLevels);
                }
            }

            return envelop;
        }

        /// <summary>
        /// Returns the original envelope unchanged whenever any step yields null; otherwise returns
        /// a newly built envelope whose TotalPrice is recomputed from its tree.
        /// </summary>
        public ConfigurationEnvelop TranslateToCiscoOne(CCWConfigurationService service, ConfigurationEnvelop envelop)
        {
            ConfigSetRequestParam param = paramProvider.GetParam(envelop);

            List<ConsolidatedTreeItem> TreeItemList = new List<ConsolidatedTreeItem>();

            if (envelop.ConsolidatedTree != null)
            {
                CollectCiscoPrivateTreeItems(envelop.ConsolidatedTree, TreeItemList);
            }

            ConfigItem[] itemList = envelop.GetConfigItems(coreCommunicator, param);
            if (itemList == null)
            {
                return envelop;
            }

            CiscoOneTranslationResponse ret = CiscoOneTranslationOAGI.Translate(param, itemList);

            if (ret == null || ret.Items == null)
            {
                return envelop;
            }

            // OverideEnvelope rebuilds a whole envelope from the translated items through a CORE
            // translation rather than editing the existing tree.
            ConfigurationEnvelop updatedEnvelop = OverideEnvelope(service, envelop, ret.Items);

            if (updatedEnvelop == null)
            {
                return envelop;
            }

            if (updatedEnvelop.ConsolidatedTree != null)
            {
                updatedEnvelop.TotalPrice = updatedEnvelop.ConsolidatedTree.CalculateTotalPrice();
            }
            return updatedEnvelop;
        }

        /// <summary>
        /// Returns at once and reports through the callback from a thread-pool task. The callback
        /// gets null when the translation has no root item, an empty string when the root part
        /// number is unchanged, and the new part number otherwise.
        /// </summary>
        public void AsyncGetCiscoOneCandidate(CCWConfigurationService service, ConfigurationEnvelop envelop, Func<string, bool> method)
        {
            ConfigSetRequestParam param = paramProvider.GetParam(envelop);
            List<ConsolidatedTreeItem> TreeItemList = new List<ConsolidatedTreeItem>();

            if (envelop.ConsolidatedTree != null)
            {
                CollectCiscoPrivateTreeItems(envelop.ConsolidatedTree, TreeItemList);
            }

            ConfigItem[] itemlist = envelop.GetConfigItems(coreCommunicator, param);
            // The item with ParentID 0 is treated as the root; with no items or no root, the
            // callback is never invoked.
            if (itemlist == null || itemlist.FirstOrDefault(cur => cur.ParentID == 0) == null)
            {
                return;
            }

            // Roots of type Product are skipped, again without invoking the callback.
            if (itemlist.FirstOrDefault(cur => cur.ParentID == 0).ProductType == BeldeTia.ProductType.Product)
            {
                return;
            }

            Task.Run(() =>
            {
                CiscoOneTranslationResponse ret = CiscoOneTranslationOAGI.TranslateEx(param, itemlist, useSubscriptionAsPrimary: true);
                // The translation still runs when no callback is given; only its result is
                // dropped.
                if (method == null) return;
                if (ret == null || ret.Items == null || ret.Items.FirstOrDefault(cur => cur.ParentID == 0) == null)
                {
                    method(null);
                    return;
                }
                string origPartNumber = itemlist.FirstOrDefault(cur => cur.ParentID == 0).PartNumber;
                string newPartNumber = ret.Items.FirstOrDefault(cur => cur.ParentID == 0).PartNumber;

                if (origPartNumber == newPartNumber)
                {
                    method(string.Empty);
                    return;
                }
                method(newPartNumber);
                return;
            });

        }

        /// <summary>
        /// Awaitable form of the callback overload with the same result convention, but it also
        /// returns null for SERVICE roots and for roots that carry XAASInfo.
        /// </summary>
        public async System.Threading.Tasks.Task<string> AsyncGetCiscoOneCandidate(CCWConfigurationService service, ConfigurationEnvelop envelop)
        {
            ConfigSetRequestParam param = paramProvider.GetParam(envelop);
            List<ConsolidatedTreeItem> TreeItemList = new List<ConsolidatedTreeItem>();

            if (envelop.ConsolidatedTree != null)
            {
                CollectCiscoPrivateTreeItems(envelop.ConsolidatedTree, TreeItemList);
            }

            // Unlike the other entry points, items are read with a null parameter, while param is
            // still passed to TranslateEx below.
            ConfigItem[] itemlist = envelop.GetConfigItems(coreCommunicator, null);
            if (itemlist == null || itemlist.FirstOrDefault(cur => cur.ParentID == 0) == null)
            {
                return null;
            }

            if (itemlist.FirstOrDefault(cur => cur.ParentID == 0).ProductType == BeldeTia.ProductType.Product ||
                itemlist.FirstOrDefault(cur => cur.ParentID == 0)?.ProductType == BeldeTia.ProductType.SERVICE ||
                itemlist.FirstOrDefault(cur => cur.ParentID == 0)?.XAASInfo != null)
            {
                return null;
            }

            return await Task.Run(() =>
            {
                CiscoOneTranslationResponse ret = CiscoOneTranslationOAGI.TranslateEx(param, itemlist, useSubscriptionAsPrimary: true);
                if (ret == null || ret.Items == null || ret.Items.FirstOrDefault(cur => cur.ParentID == 0) == null)
                {
                    return null;
                }
                string origPartNumber = itemlist.FirstOrDefault(cur => cur.ParentID == 0).PartNumber;
                string newPartNumber = ret.Items.FirstOrDefault(cur => cur.ParentID == 0).PartNumber;

                // An empty string means the translation kept the root part number; null means
                // there was no usable translation.
                if (origPartNumber == newPartNumber) 
                {
                    return string.Empty;
                }
                return newPartNumber;
            });

        }

        /// <summary>
        /// Depth-first walk that appends each PrivateContentItem whose metadata isCisco value is
        /// "1". A matching node's children are not searched, so nested matches under it are never
        /// collected twice.
        /// </summary>
        public static void CollectCiscoPrivateTreeItems(ConsolidatedTreeItem treeItem, List<ConsolidatedTreeItem> treeItems)
        {
            if (treeItem == null)
            {
                return;
            }
            if (treeItem.TreeItemType == ConsolidatedTreeItemType.PrivateContentItem && treeItem.Metadata != null && treeItem.Metadata.GetValue("isCisco") == "1")
            {
                treeItems.Add(treeItem);
                return;
            }
            if (treeItem.Children == null)
            {
                return;
            }

            foreach (ConsolidatedTreeItem child in treeItem.Children)
            {
                CollectCiscoPrivateTreeItems(child, treeItems);
            }
        }

        /// <summary>
        /// Builds an errors XML document and stores it in the token as extraMessagesXML, replacing
        /// any previous value. A result without items yields one generic or communication message;
        /// otherwise each config message that passes the filters becomes a numbered entry.
        /// </summary>
        public static void MergeErrors(ConfigurationEnvelop envelop, ValidateResultBase res, int errorLevel)
        {
            if (res == null)
            {
                return;
            }
            int extraMsgId = 0;
            XElement xElement = new XElement("errors");
            // No items means validation produced nothing to report per item, so a single
            // extraMessage explains the failure instead.
            if (res.ConfigItems == null)
            {
                new ItemIdentifier().SetValue("extMsgId", extraMsgId.ToString(), bNoDuplicate: true);
                // The counter is incremented before the element is built, so this single message
                // is written with extMsgId 1.
                extraMsgId++;
                string error = string.Empty;
                // A cancelled call takes priority over a formatted error message, and both take
                // priority over the generic network text.
                if (res.VCSCommunicationError != null && res.VCSCommunicationError.HasBeenCanceled)
                {
                    error = "Call to Cisco.com has been canceled.";
                }
                else if (res.VCSCommunicationError != null && res.VCSCommunicationError.IsFormatted && !string.IsNullOrEmpty(res.VCSCommunicationError.ErrMsg))
                {
                    error = res.VCSCommunicationError.ErrMsg;
                } else
                {
                    error = "Validation failed due to failure to communicate with Cisco web-services. This could be caused due to a networking issue or unavailability of Cisco web-services. Please ensure that your computer is properly connected to the network and that you have network connectivity. Click on the 'Validate' button again in order to ensure your configuration is valid and includes recent price updates.";
                }

                xElement.Add(
                    new XElement("extraMessage",
                    new XElement("extMsgId") { Value = extraMsgId.ToString() },
                    new XElement("message") { Value = error }));
            }

            else
            {
                // When the envelope already carries original messages, only SERVICE-cause messages
                // are added, so the existing messages are not reported again.
                bool hasOriginalMessages = envelop.HasOriginalMessages();
                foreach (ConfigItem item in res.ConfigItems)
                {
                    if (item.ConfigMessages != null)
                    {
                        foreach (ConfigMessage configMessage in item.ConfigMessages)
                        {
                            if (!hasOriginalMessages || configMessage.Cause == MessageCause.SERVICE)
                            {
                                if (FilterMessageType(configMessage.MsgType, errorLevel))
                                {
                                    string message = item.FormatMessage(configMessage.Message.FixVCSMessage(), configMessage.MsgType);
                                    xElement.AddExtraMsgEx(extraMsgId, message, configMessage.MsgType);
                                    // Ids run from 0 in the order that messages pass the filters;
                                    // two passing messages get ids 0 and 1.
                                    extraMsgId++;
                                }
                            }
                        }
                    }
                }
            }
            envelop.Token.SetValue("extraMessagesXML", xElement.ToString(), bNoDuplicate: true);
        }

        /// <summary>
        /// Maps a message type to the level needed to show it: warnings always pass, errors need
        /// level 1 or more, info needs 2 or more, and other types never pass. At level 1, WARNING
        /// and ERROR pass while INFO is dropped.
        /// </summary>
        static private bool FilterMessageType(BeldeTia.MessageType msgtype, int errorType)
        {
            if (msgtype == BeldeTia.MessageType.WARNING)
                return true;
            if (msgtype == BeldeTia.MessageType.ERROR)
                return errorType >= 1;
            if (msgtype == BeldeTia.MessageType.INFO)
                return errorType >= 2;

            return false;
        }

        /// <summary>
        /// Instance wrapper that supplies the object's DurationInMonth and logger to the static
        /// overload.
        /// </summary>
        private void MergeTrees(ConfigurationEnvelop envelop, ValidateResultBase test, bool syncServices)
        {
            ConfigItem[] configItems = test.ConfigItems;
            MergeTrees(envelop, syncServices, configItems, this.DurationInMonth, this.logger);
        }

        /// <summary>
        /// Static merge used by Validate and OverideEnvelope: when requested, it first inserts
        /// returned services into the tree, then copies prices onto the tree nodes matching each
        /// config item. It returns early when configItems is null.
        /// </summary>
        public static void MergeTrees(ConfigurationEnvelop envelop, bool syncServices, ConfigItem[] configItems, bool durationInMonth, ILogger ilogger)
        {
            if (configItems == null)
            {
                return;
            }
            Dictionary<decimal, ConfigItem> mServicesToParent = MapServicesToParents(configItems);

            Dictionary<decimal, ConfigItem> curIdToItemMap = new Dictionary<decimal, ConfigItem>();
            foreach (ConfigItem item in configItems)
            {
                // When curIDs repeat, the first item wins the lookup.
                if (!curIdToItemMap.ContainsKey(item.curID))
                {
                    curIdToItemMap[item.curID] = item;
                }
            }

            // Services are synced before the pricing loop so that newly inserted service nodes can
            // be found and priced in the same pass.
            if (syncServices)
            {
                SyncServices(envelop, configItems, curIdToItemMap, mServicesToParent, durationInMonth);
            }

            foreach (ConfigItem item in configItems)
            {
                ConsolidatedTreeItem treeItem = envelop.ConsolidatedTree.FindItemInTree(item, mServicesToParent, curIdToItemMap, ilogger);
                // Items with no matching node, or whose node has UserQty 0 or less, keep their
                // existing tree price.
                if (treeItem != null && treeItem.UserQty > 0)
                {
                    if (!item.AvoidRegularPrice())
                    {
                        // SERVICE items use DurationPrice*Qty, XAAS items take ExtendedPrice as
                        // returned, and all others use Price*Qty; for example, Price 250 and Qty 4
                        // give 1000.
                        treeItem.ExtendedPrice = item.ProductType == BeldeTia.ProductType.SERVICE ? item.DurationPrice * item.Qty : (item.XAASInfo != null ? item.ExtendedPrice : item.Price * item.Qty);
                    }
                }
            }
        }

        /// <summary>
        /// Returns a map from each service or subscription curID to its parent ConfigItem, built in
        /// two passes: first collect children by ParentID, then resolve the parents present in the
        /// list. With parent A (curID 1), services 2 and 3 and subscription 4 under 1, the result
        /// is {2:A, 3:A, 4:A}.
        /// </summary>
        static private Dictionary<decimal, ConfigItem> MapServicesToParents(IEnumerable<ConfigItem> configItems)
        {
            Dictionary<decimal, ConfigItem> res = new Dictionary<decimal, ConfigItem>();
            Dictionary<decimal, decimal> mapSubscriptionToParent = new Dictionary<decimal, decimal>();
            Dictionary<decimal, List<decimal>> mapParentToServices = new Dictionary<decimal, List<decimal>>();

            foreach (ConfigItem item in configItems)
            {
                if (item.ProductType == BeldeTia.ProductType.SERVICE)
                {
                    List<decimal> parentList = null;
                    if (!mapParentToServices.TryGetValue(item.ParentID, out parentList))
                    {
                        parentList = new List<decimal>();
                        mapParentToServices[item.ParentID] = parentList;
                    }
                    parentList.Add(item.curID);
                }

                else if (item.ProductType == BeldeTia.ProductType.SUBSCRIPTION)
                {
                    // Only the last subscription seen per parent is kept, because later ones
                    // overwrite this entry.
                    mapSubscriptionToParent[item.ParentID] = item.curID;
                }
            }

            foreach (ConfigItem item in configItems)
            {
                List<decimal> services = null;
                if (mapParentToServices.TryGetValue(item.curID, out services))
                {
                    foreach (decimal service in services)
                    {
                        res[service] = item;
                    }
                }
                // Children whose ParentID matches no item in the list get no entry in the result.
                if (mapSubscriptionToParent.ContainsKey(item.curID))
                {
                    res[mapSubscriptionToParent[item.curID]] = item;
                }
            }
            return res;
        }

        /// <summary>
        /// Inverts the child-to-parent map into parent ConfigItem to child list, keeping input
        /// order. SyncServices passes true so that subscriptions are left out and only services are
        /// grouped.
        /// </summary>
        static private Dictionary<ConfigItem, IEnumerable<ConfigItem>> ToParentToServiceMap(IEnumerable<ConfigItem> configItems, Dictionary<decimal, ConfigItem> serviceToParent, bool bAvoidSubscriptions)
        {
            Dictionary<ConfigItem, IEnumerable<ConfigItem>> res = new Dictionary<ConfigItem, IEnumerable<ConfigItem>>();

            foreach (ConfigItem item in configItems)
            {
                if (!bAvoidSubscriptions || item.ProductType != BeldeTia.ProductType.SUBSCRIPTION)
                {
                    ConfigItem parentFromMap = null;
                    if (serviceToParent.TryGetValue(item.curID, out parentFromMap))
                    {
                        IEnumerable<ConfigItem> curList = null;
                        if (!res.TryGetValue(parentFromMap, out curList))
                        {
                            curList = new List<ConfigItem>();
                            res[parentFromMap] = curList;
                        }

                        ((List<ConfigItem>)curList).Add(item);
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Looks up service SKUs for the list and returns the updated list with status true only
        /// when the response can be split into a map. In every other case the input list comes back
        /// unchanged with status false.
        /// </summary>
        private ConfigItem[] CallApplyServices(ConfigSetRequestParam param, ConfigItem[] list, out bool status)
        {
            status = false;
            // The provider's default preferences are used when present; otherwise an empty
            // ServicePreferences object is sent.
            ServicePreferences servicePreferences = this.autoApplyProvider != null && this.autoApplyProvider.Response.DefaultServicePreferences != null ? 
                this.autoApplyProvider.Response.DefaultServicePreferences : null;
            FindServiceResponse serviceSkus = FindServiceSKUsOAGI.Find(param, list, servicePreferences != null ? servicePreferences : new ServicePreferences(), null, null);
            if (serviceSkus != null && serviceSkus.Items != null)
            {
                foreach (FindServiceResponseItem item in serviceSkus.Items)
                {
                    // Date ranges from the SKU lookup are cleared before the list is updated, so
                    // the inserted services carry no dates from this response.
                    item.DateRange = null;
                }
                Dictionary<decimal, List<FindServiceResponseItem>> map = serviceSkus.SplitFindServiceResponseToMap();
                if (map != null)
                {
                    status = true;
                    return map.UpdateConfigItemList(list, null).ToArray();
                }
            }
            return list;
        }

        /// <summary>
        /// Makes the tree's service nodes follow the validated service list: FillSyncMap decides
        /// which nodes to remove and which anchor nodes need services, the removals are done first,
        /// and then each anchor gets its services under a services option group.
        /// </summary>
        static public void SyncServices(ConfigurationEnvelop envelop,
            IEnumerable<ConfigItem> configItems,
            Dictionary<decimal, ConfigItem> idToItemMap,
            Dictionary<decimal, ConfigItem> serviceToParent, bool durationInMonth)
        {
            Dictionary<ConfigItem, IEnumerable<ConfigItem>> parentToServices = ToParentToServiceMap(configItems, serviceToParent, true);
            Dictionary<ItemIdentifier, ConfigItem> itemIdentiferToConfigItem = configItems.ItemIdentifierToConfigItemMap(idToItemMap);
            // The maps above are built even when there is no tree, but nothing is changed in that
            // case.
            if (envelop.ConsolidatedTree == null)
            {
                return;
            }

            Dictionary<ConsolidatedTreeItem, ConsolidatedTreeItem> parentsToRemove = new Dictionary<ConsolidatedTreeItem, ConsolidatedTreeItem>();
            Dictionary<ConfigItem, ConsolidatedTreeItem> removeToServiceAnchor = new Dictionary<ConfigItem, ConsolidatedTreeItem>();

            Extensions.FillSyncMap(envelop.ConsolidatedTree, parentToServices, itemIdentiferToConfigItem, parentsToRemove, removeToServiceAnchor);

            // Each entry pairs a node to remove with its parent; the node is removed only if it is
            // still a direct child of that parent.
            foreach (var item in parentsToRemove)
            {
                if (item.Value.Children != null && item.Value.Children.Contains(item.Key))
                {
                    item.Value.Children.Remove(item.Key);
                }
            }

            foreach (var item in removeToServiceAnchor)
            {
                // An existing option group marked with the ciscoServices external type is reused,
                // so services are not split across several groups.
                ConsolidatedTreeItem serviceOptionGroup = item.Value.Children == null ? null : item.Value.Children.Where(cur => cur.OriginalItem != null && cur.TreeItemType == ConsolidatedTreeItemType.OptionGroup && cur.OriginalItem.GetValue(CCWConfiguratorConstants.externalOptionalGroupType) == CCWConfiguratorConstants.ciscoServices).FirstOrDefault();
                if (serviceOptionGroup == null)
                {
                    serviceOptionGroup = Extensions.GenerateServicesOptionGroupTreeNode(item.Value, item.Value.Name + "_Services", durationInMonth);
                    if (item.Value.Children == null) item.Value.Children = new ConsolidatedTreeItemList();
                    item.Value.Children.Add(serviceOptionGroup);
                }
                IEnumerable<ConfigItem> serviceItems = null;
                if (parentToServices.TryGetValue(item.Key, out serviceItems))
                {
                    // The first non-secondary service becomes the primary node and secondary
                    // services are attached beneath it. If there is no primary service, the
                    // secondaries are not added.
                    ConfigItem primaryService = serviceItems.FirstOrDefault(cur => !cur.IsSecondaryService);
                    if (primaryService != null)
                    {
                        ConsolidatedTreeItem serviceParent = AddServiceItem(item.Value, serviceOptionGroup, primaryService, durationInMonth);
                        if (serviceParent != null)
                        {
                            foreach (ConfigItem secondary in (serviceItems.Where(cur => cur.IsSecondaryService)))
                            {
                                AddServiceItem(item.Value, serviceParent, secondary, durationInMonth);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates a physical, removable RegularItem for one service, copying the anchor's
        /// OriginalItem and the service's date range. Under a RegularItem parent it is added as a
        /// secondary service; under any other parent it is appended as a child. It returns the new
        /// node.
        /// </summary>
        static private ConsolidatedTreeItem AddServiceItem(ConsolidatedTreeItem ti, ConsolidatedTreeItem parent, ConfigItem item, bool durrationInMonth)
        {
            ItemIdentifier originalItem = new ItemIdentifier();
            originalItem.CopyContentFrom(ti.OriginalItem);
            ConsolidatedTreeItem service = new ConsolidatedTreeItem() { OriginalItem = originalItem, TreeItemType = ConsolidatedTreeItemType.RegularItem, IsPhysical = true, IsRemoveEnabled = true, VendorID = CCWConfigurationService.CiscoVendorID, Description = item.Description, DateRange = item.DateRange == null ? null : new Solbetia.Foundation.Configurator.ConfigurationServiceContract.DateRangeInfo() { StartDate = item.DateRange.StartDate, EndDate = item.DateRange.EndDate, EndDateSupported = item.DateRange.EndDateSupported } };
            // For example, 2 years and 3 months give 27 when counting in months and 2 otherwise.
            int duration = durrationInMonth ? item.SericeDurationYears * 12 + item.ServiceDurationMonth : item.SericeDurationYears;
            Extensions.UpdateServiceParamsInternal(duration, ti, item.PartNumber, item.ServiceLevelCode, service, durrationInMonth, true);

            if (parent.TreeItemType == ConsolidatedTreeItemType.RegularItem)
            {
                parent.AddSecondaryService(service);
            }
            else
            {
                if (parent.Children == null) parent.Children = new ConsolidatedTreeItemList();
                parent.Children.Add(service);
            }
            return service;
        }

        /// <summary>
        /// Rebuilds items from a saved CORE request and response, validates them, and prices
        /// private tree items when no communication error occurred. It returns null only when no
        /// items could be rebuilt.
        /// </summary>
        private BeldeTia.Contract.ValidateResultBase CallVCS(
            string lastRequest,
            string lastResponse,
            CORETranslatorResponse initialCoreResponse,
            ConfigSetRequestParam param,
            List<ConsolidatedTreeItem> treeItems)
        {
            ConfigItem[] items = Extensions.GetConfigItems(lastRequest, lastResponse, initialCoreResponse, this.coreCommunicator, param);

            if (items == null)
            {
                return null;
            }
            ValidateResultBase validateResult = CallVCSForList(param, items);

            // ToValidateResultBase always returns an object, so validateResult is not null here.
            if (validateResult.VCSCommunicationError == null)
            {
                CallVCSForAdditionalItems(param, treeItems);
            }

            return validateResult;

        }

        /// <summary>
        /// Translates each collected private tree item on its own with sync keys SK1, SK2 and so
        /// on, validates all translated items in one call, and copies the returned ExtendedPrice
        /// back to the tree item whose key matches.
        /// </summary>
        private void CallVCSForAdditionalItems(ConfigSetRequestParam param, List<ConsolidatedTreeItem> treeItems)
        {
            Dictionary<string, ConsolidatedTreeItem> childrenSyncMap = new Dictionary<string, ConsolidatedTreeItem>();

            ProductLineGeneratorBase childrenGenerator = new ProductLineGeneratorBase() { Mapper = new CrossContractMapper() };
            if (treeItems != null)
            {
                int i = 0;
                foreach (ConsolidatedTreeItem child in treeItems)
                {
                    CORETranslator childTranslator = new CORETranslator(this.coreCommunicator, null);
                    // The counter advances even when a translation returns null, so each key stays
                    // tied to the item's position in the list.
                    i++;
                    string syncKey = string.Format("SK{0}", i);
                    // A missing price list is sent as id 0.
                    CORETranslatorResponse childResponse = childTranslator.Translate(new CORETranslatorRequest() { PriceListId = param.PriceListInfo != null ? param.PriceListInfo.PLID : 0, Root = new ConfigTreeItem() { ProductName = child.Name, Quantity = child.UserQty, SyncKey = syncKey } });
                    if (childResponse != null)
                    {
                        childrenSyncMap.Add(syncKey, child);
                        childrenGenerator.AddResponse(childResponse);
                    }
                }
            }
            ConfigItem[] itemList = childrenGenerator.FillReturnList(null);
            if (itemList != null && itemList.Count() > 0)
            {
                ValidateResultBase childResult = CallVCSForList(param, itemList);
                if (childResult != null && childResult.ConfigItems != null)
                {
                    foreach (ConfigItem res in childResult.ConfigItems)
                    {
                        if (res.SyncKeys != null)
                        {
                            string syncKey = res.SyncKeys.FirstOrDefault();
                            if (!string.IsNullOrEmpty(syncKey))
                            {
                                ConsolidatedTreeItem origItem = null;
                                if (childrenSyncMap.TryGetValue(syncKey, out origItem))
                                {
                                    // The price is copied only when the returned quantity equals
                                    // the node's UserQty; for example, UserQty 2 against Qty 3
                                    // leaves the node price unchanged.
                                    if ((decimal)origItem.UserQty == res.Qty)
                                    {
                                        origItem.ExtendedPrice = res.ExtendedPrice;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sends the list to ValidateConfigServiceOAGI when ForceUseExternalVCS is set; otherwise,
        /// including when param is null, it goes through the proxy. Either response is converted to
        /// a ValidateResultBase.
        /// </summary>
        static private ValidateResultBase CallVCSForList(ConfigSetRequestParam param, ConfigItem[] list)
        {
            ValidateConfigResponse ret = null;

            if (param != null && param.ForceUseExternalVCS)
            {
                ret = ValidateConfigServiceOAGI.CallVCS(param, list);
            } else
            {                
                 ret = CiscoIPToCPTranslatorProxy.Proxy.CallVCS(param, list);
            }

            return ToValidateResultBase(ret);
        }

        /// <summary>
        /// Always returns an object. A null response gives one with no items and no error;
        /// otherwise the status comes from the first entry alone, so a list whose first entry is
        /// invalid is NotValid even if the rest are valid.
        /// </summary>
        static private ValidateResultBase ToValidateResultBase(ValidateConfigResponse vcsRet)
        {
            ValidateResultBase ret = new ValidateResultBase();
            if (vcsRet != null)
            {
                if (vcsRet.ResponseList != null  && vcsRet.ResponseList.Count() > 0)
                {
                    ret.Status = vcsRet.ResponseList[0].IsValid ? ValidateResultStatus.Valid : ValidateResultStatus.NotValid;
                    ret.ConfigItems = vcsRet.ResponseList;
                }
                ret.VCSCommunicationError = vcsRet.Error;
            }
            return ret;
        }

        /// <summary>
        /// Rebuilds an envelope from a new item list: the items become a basic CORE tree, the CORE
        /// translation runs with debug output, and the debug selections and option tree become the
        /// request and response of a fresh token from which the service builds an initial envelope.
        /// It returns null when the parameters, the tree or the debug output are missing.
        /// </summary>
        public ConfigurationEnvelop OverideEnvelope(CCWConfigurationService service, ConfigurationEnvelop envelope, IEnumerable<ConfigItem> newList)
        {
            ConfigSetRequestParam param = paramProvider.GetParam(envelope);
            if (param == null || param.PriceListInfo == null)
            {
                return null;
            }
            // Debug mode is needed because DebugSelections and DebugOptionTree are the only data
            // used from the response below.
            CORETranslator core = new CORETranslator(this.coreCommunicator, null) { IsCOREDebug = true };
            ConfigTreeItem ctm = Translator.ToBasicCoreTreeEx(newList, false);
            if (ctm != null)
            {
                CORETranslatorRequest r = new CORETranslatorRequest()
                {
                    PriceListId = param.PriceListInfo.PLID,
                    Root = ctm,
                    CheckConfigErrors = true
                };

                CORETranslatorResponse cresp = core.Translate(r);

                if (cresp != null && !string.IsNullOrEmpty(cresp.DebugSelections) && !string.IsNullOrEmpty(cresp.DebugOptionTree))
                {
                    ConfigurationToken lastToken = new ConfigurationToken();
                    lastToken.SetValue("request", cresp.DebugSelections, bNoDuplicate: true);
                    lastToken.SetValue("response", cresp.DebugOptionTree, bNoDuplicate: true);
                    ConfigurationEnvelop ret = service.GetIntialEnvelop(lastToken);
                    if (ret != null)
                    {
                        // Services are always synced here, so the rebuilt tree gets the services
                        // from the new list, priced in the same pass.
                        MergeTrees(ret, true, newList.ToArray(), DurationInMonth, this.logger);
                    }
                    return ret;
                }
            }
            return null;
        }
        /// <summary>
        /// Replaces the communicator only when the argument is a CCWConfiguratorImpl with a
        /// non-null Communicator; otherwise the current one stays. Later validations and
        /// translations use the new communicator.
        /// </summary>
        public void OverideCommunicator(IBeldeTia communicator)
        {
            if ((communicator as CCWConfiguratorImpl)?.Communicator != null)
            {
                this.coreCommunicator = (communicator as CCWConfiguratorImpl)?.Communicator;
            }
        }
    }
}
