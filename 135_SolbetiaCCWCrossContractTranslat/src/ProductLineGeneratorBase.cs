/*
 * Turns queued translator responses into one flat, numbered list of configuration lines whose
 * parent IDs form a tree. Callers queue responses with AddResponse and then call FillReturnList,
 * which runs ParseCOREResponse on each response in queue order. Every line created takes the next
 * value of the shared lineNumCount counter as its ID, so numbering runs on across responses until
 * Clear resets it. The optional Mapper records each source item and its generated line in both
 * directions, and subclasses can adjust new lines through the UpdateLocationAndNotes hook.
 */
using System.Collections.Generic;
using System.Linq;
using BeldeTia;
using Solbetia.CiscoCORE.Translator.Contracts.Extensions;
using Solbetia.CiscoCORE.Translator.Contracts;
using System.Xml.Linq;
using SpecialFlags = BeldeTia.SpecialFlags;
using System.Web;
using Solbetia.CiscoCORE.Translator;
using Solbetia.CiscoCORE.Translator.Implementation;

namespace Solbetia.CCWCrossContractTranslator
{
    /// <summary>
    /// Shared state: list gathers the output lines, resposeList queues the inputs, respMap records
    /// the lead line of each response, and lineNumCount supplies line IDs.
    /// </summary>
    public class ProductLineGeneratorBase
    {
        /// <summary>
        /// Example with lineNumCount at 0: root A gets ID 1 and ParentID 0. Child B gets ID 2 and
        /// is first given ParentID -1, and its service gets ID 3 under parent 2. The pass after the
        /// loop then finds A through B's container key and sets B's ParentID to 1.
        /// </summary>
        public void ParseCOREResponse(CORETranslatorResponse resp, ConfigSetRequestParam param)
        {
            // A response without items can still carry a single service, which becomes a top-level
            // line with parent 0.
            if (resp == null || resp.Items == null)
            {
                //Add service, if any
                if (resp != null && resp.Service != null)
                {
                    // Passing 0 as parent makes the service a root line, and it takes the
                    // response's own service quantity.
                    ConfigItem serCI = CreateServiceItem(resp.Service, 0, resp.Service.Qty);
                    UpdateLocationAndNotes(serCI);
                    this.respMap.Add(serCI.curID, resp);
                }

                return;
            }

            //process first item separately
            bool first = true;

            // Holds the ID of the response's lead line, which becomes the parent of XAAS lines
            // that are not the lead.
            decimal parentID = 0;

            // Maps a core item key to the line built for it and is used to resolve the -1 parent
            // IDs after the loop.
            ConfigCoreItemKeyMap<ConfigItem> ccMap = new ConfigCoreItemKeyMap<ConfigItem>();
            // Keeps every core item that produced a line, so only those lines take part in the
            // parent fix-up pass.
            Dictionary<ConfigCoreItem, ConfigItem> ccreverseMap = new Dictionary<ConfigCoreItem, ConfigItem>();
            // For each XAAS container, keys its parsed lines by part number, so that later child
            // items are merged into those lines instead of becoming new lines.
            ConfigCoreItemKeyMap<Dictionary<string, IEnumerable<ConfigItem>>>
            containerToChildMap = new ConfigCoreItemKeyMap<Dictionary<string, IEnumerable<ConfigItem>>>();
            foreach (ConfigCoreItem item in resp.Items)
            {
                // The counter advances for every item, including ones that are merged or handled
                // as XAAS. IDs can therefore have gaps.
                lineNumCount++;
                // The lead line's ID is the key under which the whole response is kept in respMap.
                if (first)
                {
                    //Store first(parent) lineNumCount
                    parentID = lineNumCount;
                    this.respMap.Add(parentID, resp);
                }

                XAASInfoType xaasInfo = null;

                if (!string.IsNullOrEmpty(item.XAASResponse))
                {
                    // The helper advances lineNumCount by reference as it numbers the XAAS lines,
                    // so later IDs continue after them.
                    IEnumerable<ConfigItem> xaasConfigItems = XAASHelper.ParseXAASItems(XDocument.Parse(item.XAASResponse), ref lineNumCount);
                    if (xaasConfigItems != null && xaasConfigItems.Any())
                    {
                        var xaasConfigItem = xaasConfigItems.FirstOrDefault();
                        // Only the first parsed XAAS line takes the item's keys and discount.
                        // ExtSyncKeys are copied only when this is the response's lead item.
                        xaasConfigItem.SyncKeys = item.SyncKeys != null ? new LinkedList<string>(item.SyncKeys) : null;
                        xaasConfigItem.ExtSyncKeys = first && item.ExtSyncKeys != null ? new LinkedList<string>(item.ExtSyncKeys) : null;
                        xaasConfigItem.DiscountPercent = item.DiscountPercent;
                        UpdateLocationAndNotes(xaasConfigItem);

                        foreach (var ci in xaasConfigItems)
                        {
                            this.list.AddLast(ci);
                        }

                        // The transaction ID is fetched only when request parameters are given,
                        // and it is stored on the first line's XAAS terms if those exist.
                        if (param != null)
                        {
                            string token = CCWEngineOAGI.TakeToken(param, param.CallbackMethod, param.UserName, param.Password);
                            CommunicationError error = null;
                            string tranxId = BeldeTia.Services.GetTransactionInfoService.GetTransactionId(param, token, xaasConfigItems, out error);
                            var xaasTerms = xaasConfigItems.FirstOrDefault()?.XAASInfo?.Terms;
                            if (xaasTerms != null)
                            {
                                xaasTerms.TransactionReferenceId = tranxId;
                            }
                        }

                        // The lead XAAS line keeps the parent value set by the helper. Any other
                        // XAAS line is attached under the response's lead line.
                        if (!first)
                        { xaasConfigItems.FirstOrDefault().ParentID = parentID; }

                        // Grouping by part number lets a following child item find its matching
                        // line with a single lookup by its own part number.
                        var baseDict = xaasConfigItems.GroupBy(cur => cur.PartNumber).ToDictionary(cur => cur.Key, cur => cur.AsEnumerable());
                        containerToChildMap.Add(item.GetConfigCoreItemKey(), baseDict);
                        // XAAS items add no line of their own, and the first flag is not changed
                        // on this path.
                        continue;
                    }
                    else
                    {
                        // When the XAAS payload holds no parsable items, only the terms element is
                        // read. It is attached to the regular line built below.
                        XDocument doc = XDocument.Parse(item.XAASResponse);
                        XNamespace xaasNamespace = "urn:q1fy16";
                        var eleCfg = doc.Descendants(xaasNamespace + "xaasterms")?.FirstOrDefault();
                        if (eleCfg != null)
                        {
                            xaasInfo = XAASHelper.ParseXAASType(eleCfg, true);
                        }
                    }
                }

                Dictionary<string, IEnumerable<ConfigItem>> containerBaseLine = null;
                // A child of an XAAS container updates the existing XAAS line for its part number.
                // If that part number is absent, the item adds no line at all.
                if (containerToChildMap.TryGetValue(item.GetContainerConfigCoreItemKey(), out containerBaseLine))
                {
                    IEnumerable<ConfigItem> itemList = null;
                    if (containerBaseLine.TryGetValue(item.PartNumber, out itemList))
                    {
                        ConfigItem firstItem = itemList.FirstOrDefault();
                        if (firstItem != null)
                        {
                            firstItem.PathMapping = item.PathMapping;
                            firstItem.SyncKeys = item.SyncKeys != null ? new LinkedList<string>(item.SyncKeys) : null;
                            firstItem.DiscountPercent = item.DiscountPercent;
                            UpdateLocationAndNotes(firstItem);
                        }
                    }
                }
                else
                {
                    // Only the first line built gets parent 0. All later lines get the placeholder
                    // -1 until the pass after the loop.
                    ConfigItem ci = new ConfigItem
                    {
                        curID = lineNumCount,
                        ParentID = first ? 0 : -1, // Must add parentID for all,
                        ConfigPath = item.ConfigPath,
                        Price = item.Price,
                        ExtendedPrice = item.ExtendedPrice,
                        ProductType = Translator.ConvertType(item.ProductType),
                        COREProductType = item.COREProductType,
                        SelectionSequense = item.SelectionSequense,
                        PartNumber = item.PartNumber,
                        PathMapping = item.PathMapping,
                        Qty = item.Qty,
                        SyncKeys = item.SyncKeys != null ? new LinkedList<string>(item.SyncKeys) : null,
                        //Dont affect other CCW product lines
                        ExtSyncKeys = first && item.ExtSyncKeys != null ? new LinkedList<string>(item.ExtSyncKeys) : null,
                        IsValid = item.IsValid,
                        //Customer selected items are selected
                        IsSystemSelected = item.IsIncluded || item.ProductType == Solbetia.CiscoCORE.Translator.Contracts.ProductType.ConfigBase,
                        IsServicable = item.IsServicable,
                        DiscountPercent = item.DiscountPercent,
                        SpecialFlags = this.GetSpecialFlags(item),
                        XAASInfo = xaasInfo
                    };
                    UpdateLocationAndNotes(ci);

                    // The line is registered under its core key so that later children, and the
                    // fix-up pass, can find it as their container.
                    ccMap[item.GetConfigCoreItemKey()] = ci;
                    ccreverseMap[item] = ci;
                    if (Mapper != null)
                    {
                        Mapper.CoreItemToCCWItemMap[item] = ci;
                        Mapper.CCWItemToCoreItemMap[ci] = item;
                    }

                    this.list.AddLast(ci);
                    // After the first line is built, every later item is treated as a child and
                    // gets no ExtSyncKeys.
                    first = false;
                    //Process Services               
                    if (item.ServiceItem != null)
                    {
                        // Primary and secondary services both hang directly under this line and
                        // use its quantity.
                        this.AddServiceItem(item.ServiceItem, ci);
                        if (item.ServiceItem.SecondaryServices != null)
                        {
                            foreach (ServiceItem secserviceItem in item.ServiceItem.SecondaryServices)
                            {
                                this.AddServiceItem(secserviceItem, ci);
                            }
                        }
                    }

                    //Process Subscription
                    if (item.SubscriptionItem != null)
                    {
                        // A subscription takes its own ID right after the line and any services.
                        // It hangs under the line and shares its quantity.
                        lineNumCount++;
                        Solbetia.CiscoCORE.Translator.Contracts.DateRangeInfo dateRange = item.SubscriptionItem.DateRange;
                        ConfigItem scrItem = new ConfigItem
                        {
                            curID = lineNumCount,
                            ParentID = ci.curID,
                            Price = item.SubscriptionItem.Price,
                            ProductType = BeldeTia.ProductType.SUBSCRIPTION,
                            PartNumber = item.SubscriptionItem.ProductName,
                            Description = item.SubscriptionItem.Description,
                            SericeDurationYears = item.SubscriptionItem.SericeDurationYears,
                            ServiceDurationMonth = item.SubscriptionItem.ServiceDurationMonth,
                            ServiceLevelCode = item.SubscriptionItem.ServiceLevelCode,
                        Qty = ci.Qty,
                            SyncKeys = item.SubscriptionItem.SyncKeys != null ? new LinkedList<string>(item.SubscriptionItem.SyncKeys) : null,
                            DiscountPercent = item.SubscriptionItem.DiscountPercent,
                            DateRange = dateRange == null ? null : new BeldeTia.DateRangeInfo()
                            {
                                StartDate = dateRange.StartDate,
                                EndDate = dateRange.EndDate,
                                EndDateSupported = dateRange.EndDateSupported
                            }
                        };

                        // A subscription is recorded in the same service maps as ordinary
                        // services.
                        if (Mapper != null)
                        {
                            Mapper.ServiceItemToCCWItemMap[item.SubscriptionItem] = scrItem;
                            Mapper.CoreItemToServiceItemMap[scrItem] = item.SubscriptionItem;
                        }

                        this.list.AddLast(scrItem);
                    }
                }
            }

            //Now fix the parentIDs from -1 to -> valid parent IDs
            foreach (var kvp in ccreverseMap)
            {
                ConfigItem curItem = null;
                // A line whose container has no line in this response keeps ParentID -1.
                if (kvp.Value.ParentID == -1 && ccMap.TryGetValue(kvp.Key.GetContainerConfigCoreItemKey(), out curItem) && curItem != null)
                {
                    //Found the correct parent
                    kvp.Value.ParentID = curItem.curID;
                }
            }
        }

        /// <summary>
        /// Creates the service line under the given parent line. CreateServiceItem also adds it to
        /// the output list.
        /// </summary>
        private void AddServiceItem(ServiceItem item, ConfigItem ci)
        {
            ConfigItem serCI = CreateServiceItem(item, ci.curID, ci.Qty);
        }

        /// <summary>
        /// Optional cross-reference store. When it is null, no source-to-line mappings are
        /// recorded.
        /// </summary>
        public CrossContractMapper Mapper { get; set; }

        /// <summary>
        /// Takes the next line ID, builds a service line with the given parent and quantity,
        /// records it in Mapper, and appends it to the output. The date range is copied into a new
        /// object only when one is present.
        /// </summary>
        public ConfigItem CreateServiceItem(ServiceItem item, decimal parentID, decimal qty)
        {
            lineNumCount++;
            ConfigItem serCI = new ConfigItem
            {
                curID = lineNumCount,
                ParentID = parentID,
                Price = item.Price,
                ProductType = BeldeTia.ProductType.SERVICE,
                PartNumber = item.ProductName,
                Description = item.Description,
                SericeDurationYears = item.SericeDurationYears,
                ServiceDurationMonth = item.ServiceDurationMonth,
                ServiceLevelCode = item.ServiceLevelCode,
                Qty = qty,
                IsSecondaryService = item.IsSecondary,
                SyncKeys = item.SyncKeys != null ? new LinkedList<string>(item.SyncKeys) : null,
                DiscountPercent = item.DiscountPercent,
                DateRange = item.DateRange == null ? null : new BeldeTia.DateRangeInfo()
                {
                    StartDate = item.DateRange.StartDate,
                    EndDate = item.DateRange.EndDate,
                    EndDateSupported = item.DateRange.EndDateSupported
                }
            };
            if (Mapper != null)
            {
                Mapper.ServiceItemToCCWItemMap[item] = serCI;
                Mapper.CoreItemToServiceItemMap[serCI] = item;
            }
            this.list.AddLast(serCI);
            return serCI;
        }

        /// <summary>
        /// Returns null when the item or its flags are missing. Otherwise it copies the three flag
        /// values into a new object.
        /// </summary>
        private SpecialFlags GetSpecialFlags(ConfigCoreItem item)
        {
            return item == null || item.CCWFlags == null ?
                null :
                new SpecialFlags
                {
                    Defaulted = item.CCWFlags.Defaulted,
                    HasRedundancy = item.CCWFlags.HasRedundancy,
                    Redundant = item.CCWFlags.Redundant
                };
        }

        /// <summary>
        /// Responses are only queued here. They are parsed when FillReturnList runs.
        /// </summary>
        public void AddResponse(CORETranslatorResponse response)
        {
            this.resposeList.AddLast(response);
        }

        /// <summary>
        /// Parses every queued response, then returns all lines gathered so far in insertion order.
        /// </summary>
        public ConfigItem[] FillReturnList(ConfigSetRequestParam param)
        {
            foreach (CORETranslatorResponse resp in resposeList)
            {
                this.ParseCOREResponse(resp, param);
            }
            ConfigItem[] ret = null;

            // An empty result is returned as null, not as an empty array.
            if (list.Count > 0)
            {
                ret = list.ToArray();
            }

            return ret;
        }

        /// <summary>
        /// Called on new regular lines, the lead XAAS line, updated baseline lines and an item-less
        /// response's service line. It is not called on services built via AddServiceItem or on
        /// subscriptions. It does nothing in this class.
        /// </summary>
        protected virtual void UpdateLocationAndNotes(ConfigItem item)
        {
        }

        /// <summary>
        /// Empties the output and the queue. The counter is reset only when a value is given, and
        /// respMap keeps its entries.
        /// </summary>
        public void Clear(int? generatorCount)
        {
            this.list.Clear();
            resposeList.Clear();
            // For example, Clear(10) makes the next line ID 11, and Clear(null) keeps numbering
            // where it stopped.
            if (generatorCount != null)
            {
                lineNumCount = generatorCount.Value;
            }
        }

        /// <summary>
        /// Maps the ID of each response's lead line, or of its lone service line, back to that
        /// response.
        /// </summary>
        protected Dictionary<decimal, CORETranslatorResponse> respMap = new Dictionary<decimal, CORETranslatorResponse>();

        //It has all Config Items.
        protected LinkedList<ConfigItem> list = new LinkedList<ConfigItem>();
        /// <summary>
        /// Queue of responses waiting for FillReturnList, in the order they were added.
        /// </summary>
        protected LinkedList<CORETranslatorResponse> resposeList = new LinkedList<CORETranslatorResponse>();

        /// <summary>
        /// Last line ID handed out. Each new line pre-increments it, so IDs start at one more than
        /// its current value.
        /// </summary>
        protected int lineNumCount;
    }
}
