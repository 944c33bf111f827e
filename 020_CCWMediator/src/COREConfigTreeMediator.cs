/*
 * Turns a device tree into translator requests, runs them through a CORE translator and gathers
 * the responses together with locally built ones. GenerateRequests walks each root with
 * CreateConfigTree. That walk returns the tree for the main request, collects parts that go up as
 * their own lines in a side list, and queues avoided devices, which HandleAvoidedItems then turns
 * into spare-part or separate requests. Both Translate methods run this on a fresh mediator that
 * shares the generator and spare map. They stamp price list, token and XAAS data on each request,
 * send it, record uploaded devices from response sync keys, and then append responses for non-CORE
 * devices and stand-alone services. RetrivePrepareEnvelopState translates one device through
 * TranlateSingle and stores the response on the device for Sync, so it must run before Sync.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ServiceModel;
using ElterixAPI;
using NreAPI;
using Solbetia.CiscoCORE.Translator.Contracts;
using Solbetia.CiscoCORE.Translator.Contracts.Extensions;
using Solbetia.CiscoCORE.Translator.Implementation;
using BeldeTia.Contract;
using BeldeTia;
using BeldeTia.Helpers;
using Solbetia.CCWCrossContractTranslator;
using ProgressCallbackMethod = BeldeTia.ProgressCallbackMethod;
using DateRangeInfo = Solbetia.CiscoCORE.Translator.Contracts.DateRangeInfo;

namespace CCWMediator
{
    /// <summary>
    /// An instance keeps per-run lists that Reset clears. The Translate methods build their
    /// requests on a new inner mediator, so this instance only receives uploadDevices, errorMessage
    /// and, in the single-root Translate, unsupported indexes.
    /// </summary>
    public class COREConfigTreeMediator
    {
        /// <summary>
        /// Indexes of devices that were not uploaded. CreateConfigTree adds avoided devices and
        /// devices without a catalog number, and Translate adds indexes when a response carries an
        /// error. Being a List, it can hold the same index more than once.
        /// </summary>
        List<int> unSupportedDvcIndex = new List<int>();
        /// <summary>
        /// GenerateRequests normally ends by draining this queue through HandleAvoidedItems, so it
        /// is usually empty once a call returns.
        /// </summary>
        public LinkedList<Device> AvoidToUploadList
        {
            get { return avoidToUploadList; }
        }

        public List<int> UnSupportedDvcIndex
        {
            get { return unSupportedDvcIndex; }
        }

        /// <summary>
        /// Returns null when the generator, its input params or the config set request is missing,
        /// rather than throwing.
        /// </summary>
        public ProgressCallbackMethod CallbackMethod
        {
            get
            {
                if (productLineGenerator == null || productLineGenerator.inputParams == null ||
                    productLineGenerator.inputParams.ConfigSetRequestParam == null)
                {
                    return null;
                }

                return productLineGenerator.inputParams.ConfigSetRequestParam.CallbackMethod;
            }
        }

        /// <summary>
        /// FIFO queue of devices whose subtree CreateConfigTree skipped. HandleAvoidedItems takes
        /// them from the front.
        /// </summary>
        LinkedList<Device> avoidToUploadList = new LinkedList<Device>();
        /// <summary>
        /// Requests in the order they are sent: each root's main request, then its separately
        /// uploaded items, then spare and avoided-device requests.
        /// </summary>
        LinkedList<CORETranslatorRequest> listOfRequests = new LinkedList<CORETranslatorRequest>();

        /// <summary>
        /// Spares map. The key is the Cisco item index, the value is the spare part uploaded for it
        /// </summary>
        Dictionary<int, string> spareMap;
        /// <summary>
        /// May be null, as in the mediator that TranlateSingle builds. GetTranlator,
        /// GetIPToCPCiscoProxy and IsVCSTranslationMode read its input params without a null check,
        /// so only Translate callers that supply a generator can use them.
        /// </summary>
        ProductLineGenrator productLineGenerator;
        /// <summary>
        /// Each device here becomes a synthetic single-item response in UpdateByNonCOREItems. Reset
        /// empties it.
        /// </summary>
        LinkedList<Device> listOfNonCOREItems = new LinkedList<Device>();
        public HashSet<Device> UploadDevices
        {
            get
            {
                return uploadDevices;
            }
        }
        string errorMessage;

        public string ErrorMessage
        {
            get { return errorMessage; }
        }
        /// <summary>
        /// Devices found through the sync keys of translated items. The HashSet keeps a device that
        /// several items reference to a single entry.
        /// </summary>
        HashSet<Device> uploadDevices = new HashSet<Device>();

        /// <summary>
        /// Contains stand-alone services uploaded as separate lines
        /// </summary>
        LinkedList<StandAloneServiceItem> serviceItems = new LinkedList<StandAloneServiceItem>();

        /// <summary>
        /// A null value counts as "not for configuration" in CreateConfigTree. It also decides,
        /// through GetChildren, how children are enumerated.
        /// </summary>
        public TranslateParam TranslateParam { get; set; }

        public COREConfigTreeMediator(ProductLineGenrator plGenerator)
        {
            productLineGenerator = plGenerator;
        }

        /// <summary>
        /// Transport-secured WS HTTP binding with UTF-8 text and a received-message cap of
        /// Int32.MaxValue. TimeSpan(0, 10, 0) sets each of the four timeouts to ten minutes.
        /// </summary>
        private System.ServiceModel.Channels.Binding GetBinding()
        {
            WSHttpBinding binding = new WSHttpBinding(SecurityMode.Transport);
            binding.TextEncoding = System.Text.Encoding.UTF8;
            binding.MaxReceivedMessageSize = Int32.MaxValue;
            binding.OpenTimeout = new TimeSpan(0, 10, 0);
            binding.SendTimeout = new TimeSpan(0, 10, 0);
            binding.ReceiveTimeout = new TimeSpan(0, 10, 0);
            binding.CloseTimeout = new TimeSpan(0, 10, 0);

            return binding;
        }

        /// <summary>
        /// Uses the communicator from the generator's input params when the whole chain is
        /// non-null, otherwise the default one from COREInvoker. The result is a CORETranslator,
        /// which Translate relies on to reach its Communicator.
        /// </summary>
        private ICORETranslator GetInProcTranlator(string token, OperationLogger logger)
        {
            Solbetia.CiscoCORE.Translator.Implementation.ICommunicator comm = (productLineGenerator != null && productLineGenerator.inputParams != null) && productLineGenerator.inputParams.Communicator != null ? productLineGenerator.inputParams.Communicator : COREInvoker.GetCommunicator(null, null);

            return new CORETranslator(comm, null);
        }

        /// <summary>
        /// The proxy carries the current config set request, so productLineGenerator and its
        /// inputParams must be set.
        /// </summary>
        public ICORETranslator GetIPToCPCiscoProxy(OperationLogger logger)
        {
            return new CiscoIPToCPTranslatorProxy.Proxy() { ConfigSetRequest = productLineGenerator.inputParams.ConfigSetRequestParam };
        }

        /// <summary>
        /// True only when the upload mode is CrossContract. Translate uses it to mark the whole
        /// root unsupported on error instead of only the unmatched keys.
        /// </summary>
        bool IsVCSTranslationMode()
        {
            return productLineGenerator.inputParams.ConfigSetRequestParam.UploadMode == BeldeTia.ConfigSetRequestParam.PrepareConfigSetMethod.CrossContract;
        }


        /// <summary>
        /// Cross-contract mode gets the proxy, which is not a CORETranslator. Any other mode gets
        /// the in-process translator.
        /// </summary>
        private ICORETranslator GetTranlator(string token, OperationLogger logger)
        {
            if (productLineGenerator.inputParams.ConfigSetRequestParam.UploadMode == BeldeTia.ConfigSetRequestParam.PrepareConfigSetMethod.CrossContract)
            {
                return this.GetIPToCPCiscoProxy(logger);
            }

            return this.GetInProcTranlator(token, logger);
        }

        /// <summary>
        /// Appends the response even when it carries an Error, so callers see every failure. Every
        /// sync key of every item is read as a device index and the matching Device goes into
        /// uploadDevices. Keys must be decimal integer strings, since Convert.ToInt32 throws on
        /// anything else.
        /// </summary>
        private void AddToResponseList(OperationLogger logger, LinkedList<CORETranslatorResponse> ret, CORETranslatorResponse resp)
        {

            if (logger != null && resp.Error != null)
            {
                if (logger != null)
                {
                    logger.LogObject(resp.Error, "TranslationErrors");
                }
            }

            ret.AddLast(resp);
            if (resp.Items != null)
            {
                foreach (ConfigCoreItem item in resp.Items)
                {
                    if (item.SyncKeys != null)
                    {
                        foreach (string key in item.SyncKeys)
                        {
                            Device dev = Device.GetDevice(Convert.ToInt32(key));
                            if (dev != null)
                            {
                                uploadDevices.Add(dev);
                            }

                        }
                    }
                }
            }
        }
        /// <summary>
        /// Adds one response per non-CORE device, holding a single top-level item (ParentID 0)
        /// whose sync key is the device index. Then it adds one response per stand-alone service
        /// with only Service set. These bypass AddToResponseList, so their devices are not added to
        /// uploadDevices.
        /// </summary>
        private void UpdateByNonCOREItems(LinkedList<CORETranslatorResponse> ret)
        {
            foreach (Device dev in listOfNonCOREItems)
            {
                ConfigCoreItem item = new ConfigCoreItem()
                {
                    ParentID = 0,
                    Price = Convert.ToInt32(dev.Price),
                    PartNumber = dev.NameForUpload,
                    Qty = dev.Int32Quantity,
                    SyncKeys = new LinkedList<string>(),
                    ProductType = Solbetia.CiscoCORE.Translator.Contracts.ProductType.Cisco

                };
                item.SyncKeys.AddLast(dev.Index.ToString());
                CORETranslatorResponse corecore = new CORETranslatorResponse()
                {
                    Items = new LinkedList<ConfigCoreItem>(),
                    SyncKey = dev.Index.ToString()
                };

                corecore.Items.AddLast(item);
                ret.AddLast(corecore);
            }

            foreach (var item in serviceItems)
            {
                CORETranslatorResponse corecore = new CORETranslatorResponse() { Service = item };
                ret.AddLast(corecore);
            }
        }

        private bool IsToCreateIPToCPInfo()
        {
            return true;
        }

        /// <summary>
        /// A null device, or a discount value that Convert.ToDecimal cannot convert, yields 0, so a
        /// bad discount is sent as no discount instead of aborting the request.
        /// </summary>
        private static decimal GetDecimalDiscount(Device dev, bool useTransient)
        {
            if (dev == null)
            {
                return 0m;
            }

            try
            {
                if (useTransient)
                {
                    return Convert.ToDecimal(dev.TransientDiscount);
                }
                else
                {
                    return Convert.ToDecimal(dev.Discount);
                }
            }
            catch
            {
                return 0m;
            }
        }

        /// <summary>
        /// False when there is no generator, so the TranlateSingle paths always use Discount rather
        /// than TransientDiscount.
        /// </summary>
        bool UseTransientDiscount
        {
            get
            {
                return productLineGenerator != null && productLineGenerator.UseTransientDiscount;
            }
        }

        /// <summary>
        /// Builds one tree node from a device. Quantity is the device's own quantity, not
        /// multiplied by its parents, and the sync key is its index. IPToCPInfo is filled from
        /// stored sync info; MarkedAsUnresolved is set only when ".Unresolved" is exactly "1".
        /// </summary>
        private ConfigTreeItem GenerateConfigCoreItemSingle(Device dev)
        {
            ConfigTreeItem item = new ConfigTreeItem()
            {
                ProductName = dev.NameForUpload,
                IsIncluded = CCWHelper.IsIncluded(dev),
                Quantity = dev.Int32Quantity,
                SyncKey = dev.Index.ToString(),
                CCWFlags = GenerateCCWIFlags(dev),
                DiscountPercent = GetDecimalDiscount(dev, this.UseTransientDiscount),
            };

            if (IsToCreateIPToCPInfo())
            {
                item.IPToCPInfo = new IPToCPInfo()
                {
                    ItemPath = dev.GetAttribute(".CiscoProductPathForValidation").SafeValue.ToString(),
                    IsBundle = dev.IsCiscoBundle,
                    StoredConfigPath = CCWHelper.GetConfigPath(dev),
                    StoredSequence = CCWHelper.GetSequence(dev),
                    MarkedAsUnresolved = CCWHelper.GetCCWSyncInfo(dev, ".Unresolved") == "1"
                };
            }
            else
            {
                item.IPToCPInfo = null;
            }

            // Only the XAAS JSON is stored here. UpdateXASSNodes builds the actual XAASRequest
            // later, once the price list is known. InstallCountry is set only when the JSON and
            // the location's country code are both non-empty.
            item.XAASJson = NreXAASHeleper.GetXAASInfo(dev);
            if (!string.IsNullOrEmpty(item.XAASJson))
            {
                var ccwln = ProductLineGenrator.GetCCWLocation(dev);
                if (!string.IsNullOrEmpty(ccwln?.CountryCode))
                {
                    item.InstallCountry = ccwln?.CountryCode;
                }
            }
            return item;
        }

        /// <summary>
        /// Each flag becomes true only when its stored sync value is exactly "1". A missing value
        /// or any other text leaves it false.
        /// </summary>
        private CCWSpecialFlags GenerateCCWIFlags(Device dev)
        {
            CCWSpecialFlags ret = new CCWSpecialFlags();
            string defaulted = CCWHelper.GetCCWSyncInfo(dev, ".Defaulted");
            if (!string.IsNullOrEmpty(defaulted) && defaulted == "1")
            {
                ret.Defaulted = true;
            }

            string isMainRedundant = CCWHelper.GetCCWSyncInfo(dev, ".IsMainRedundant");
            if (!string.IsNullOrEmpty(isMainRedundant) && isMainRedundant == "1")
            {
                ret.IsMainRedundant = true;
            }

            string redundant = CCWHelper.GetCCWSyncInfo(dev, ".Redundant");
            if (!string.IsNullOrEmpty(redundant) && redundant == "1")
            {
                ret.Redundant = true;
            }

            string hasRedundancy = CCWHelper.GetCCWSyncInfo(dev, ".HasRedundancy");
            if (!string.IsNullOrEmpty(hasRedundancy) && hasRedundancy == "1")
            {
                ret.HasRedundancy = true;
            }
            return ret;
        }


        /// <summary>
        /// Included devices and services or subscriptions are never separate lines. Otherwise only
        /// a non-custom spare whose physical parent exists and is not a bundle is. Example: a spare
        /// card under a plain chassis gives true, the same card under a bundle gives false, and a
        /// spare with no physical parent gives false.
        /// </summary>
        public static bool ShouldBeUploadedSeparately(Device dev)
        {
            if (CCWHelper.IsIncluded(dev)
                || IsServiceOrSubscription(dev))
            {
                // never uploade included separately
                return false;
            }

            if (IsSpareCandidate(dev))
            {
                Device phParent = dev.PhysicalParent;
                if (phParent != null)
                {
                    if (phParent.IsSpare
                        && IsServiceOrSubscription(dev))
                    {
                        return false;
                    }
                    if (!phParent.IsCiscoBundle)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// A spare counts unless its ".IsCustom" attribute is exactly "1".
        /// </summary>
        private static bool IsSpareCandidate(Device dev)
        {
            return dev.IsSpare && dev.GetAttribute(".IsCustom").SafeValue.ToString() != "1";
        }

        /// <summary>
        /// Multiplies the device's quantity by the quantity of every ancestor along Parent links
        /// (not PhysicalParent). Example: 2 of a part under 3 of a module under a root of 1 gives 2
        /// × 3 × 1 = 6.
        /// </summary>
        private int GetAccumulatedQty(Device dev)
        {
            int qty = dev.Int32Quantity;
            Device cur = dev;
            while (cur != null)
            {
                cur = cur.Parent;
                if (cur == null)
                {
                    break;
                }

                qty *= cur.Int32Quantity;
            }

            return qty;
        }

        /// <summary>
        /// A service is sent as its own major line when its upper-cased "Product Type" equals one
        /// of three fixed codes, or when ".AvoidDurationLogic" is "1". A null device gives false.
        /// </summary>
        public static bool IsUpladbleServiceAsMajorLine(Device dev)
        {
            if (dev == null)
            {
                return false;
            }

            string ptStr = dev.GetAttribute("Product Type").SafeValue.ToString();
            if (!string.IsNullOrEmpty(ptStr))
            {
                // Upper-casing makes the match case-insensitive, so "training" and "Training" both
                // match.
                ptStr = ptStr.ToUpper();
                if (ptStr == "ASF-STND")
                {                
                    return true;
                }                
                if (ptStr == "ASF-GROUP")
                {
                    return true;
                }
                if (ptStr == "TRAINING")
                {
                    return true;
                }
            }

            ptStr = dev.GetAttribute(".AvoidDurationLogic").SafeValue.ToString(); ;
            if (ptStr == "1")
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The category test ignores case, so "Services" also counts. A non-empty subscription
        /// level counts too.
        /// </summary>
        private static bool IsServiceOrSubscription(Device dev)
        {
            if (dev.Category.Equals("services", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            if (!string.IsNullOrEmpty(SubscriptionHelper.GetSubscriptinLevel(dev)))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Children of a device directly under a "SCOPE" parent come from system relations when the
        /// bundle was split. In every other case they are physical sons. CreateConfigTree,
        /// HandleAvoidedItem and CollectUnresolvedList all use this, so their walks visit the same
        /// children.
        /// </summary>
        private static System.Collections.IEnumerable GetChildren(TranslateParam param, Device dev)
        {
            Device ps = dev.Parent;
            if (ps != null && ps.Name == "SCOPE" && param != null && param.bBundleSplitted)
            {
                return dev.GetPhysicalChildrenConsideringSystemRelation();

            }
            else
            {
                return dev.GetPhysicalSons(true);
            }
        }

        /// <summary>
        /// Returns the node for the device, or null when the device should not appear under the
        /// given parent. A null result can mean the device was dropped, queued as avoided, moved to
        /// additinalItems, or attached to the parent as a service or subscription.
        /// </summary>
        private ConfigTreeItem CreateConfigTree(Device dev, ConfigTreeItem parent, LinkedList<ConfigTreeItem> additinalItems)
        {
            if (dev == null || dev.VendorID != 88)
            {
                return null;
            }
            // Filtering of avoided and separately uploaded devices happens only when
            // ForConfiguration is not set. In configuration mode those devices stay inside the
            // tree.
            bool forConf = TranslateParam == null || (TranslateParam != null && !this.TranslateParam.ForConfiguration);

            if ((dev.AvoidUpload || string.IsNullOrEmpty(dev.CatalogNum)) & forConf)
            {
                // The whole subtree is skipped here. HandleAvoidedItems later looks into it for
                // spare parts and uploadable descendants.
                avoidToUploadList.AddLast(dev);
                unSupportedDvcIndex.Add(dev.Index);
                return null;
            }

            if (parent != null && forConf && ShouldBeUploadedSeparately(dev))
            {
                // Rebuilding with a null parent makes the device a root. That skips this branch,
                // so the recursion cannot loop, and its quantity is replaced by the accumulated
                // one.
                ConfigTreeItem item = CreateConfigTree(dev, null, additinalItems);

                if (item != null)
                {
                    item.Quantity = GetAccumulatedQty(dev);

                    if (additinalItems != null)
                    {
                        additinalItems.AddLast(item);
                    }
                }
                return null;
            }

            // A plain spare under a parent that has a stored config path and is not a bundle is
            // dropped when the spare itself has no stored config path.
            if (parent != null && IsSpareCandidate(dev)
                && !IsServiceOrSubscription(dev)
                && parent.IPToCPInfo != null
                && !string.IsNullOrEmpty(parent.IPToCPInfo.StoredConfigPath)
                && !parent.IPToCPInfo.IsBundle
                && string.IsNullOrEmpty(CCWHelper.GetConfigPath(dev)))
            {
                return null;
            }

            bool bSubServiceAsMajorLine = false;

            bool bIsServiceOrSubscription = IsServiceOrSubscription(dev);
            if (bIsServiceOrSubscription)
            {
                bSubServiceAsMajorLine = IsUpladbleServiceAsMajorLine(dev);
            }

            // Services and subscriptions that are not major lines ride on their parent instead of
            // becoming nodes. Without a parent they are left to GenerateRequests, which may send
            // them as stand-alone services.
            if (bIsServiceOrSubscription && !bSubServiceAsMajorLine)
            {
                // Child service or subscription
                if (parent == null)
                {
                    return null;
                }
                string subLevelCode = SubscriptionHelper.GetSubscriptinLevel(dev);
                // With neither a service level code nor a subscription level, the device is kept
                // as an ordinary child node, but without IPToCPInfo.
                if (string.IsNullOrEmpty(ServiceHelper.GetServiceLevelCode(dev)) && string.IsNullOrEmpty(subLevelCode))
                {
                    ConfigTreeItem item1 = GenerateConfigCoreItemSingle(dev);
                    item1.IPToCPInfo = null;
                    return item1;
                }

                if (!string.IsNullOrEmpty(subLevelCode))
                {
                    DateRangeInfo drInfo = GetDateRangeInfo(dev);

                    // Only the first subscription under a parent is kept. A second one sets
                    // errorMessage and is ignored, and the walk continues.
                    if (parent.SubscriptionItem == null)
                    {
                        parent.SubscriptionItem = new ServiceItem()
                        {
                            ProductName = dev.Name,
                            SericeDurationYears = SubscriptionHelper.GetDurationInYears(dev),
                            ServiceDurationMonth = SubscriptionHelper.GetDurationInMonth(dev),
                            ServiceLevelCode = subLevelCode,
                            Price = Convert.ToInt32(dev.Price),
                            SyncKeys = new LinkedList<string>(),
                            DiscountPercent = GetDecimalDiscount(dev, this.UseTransientDiscount),
                            DateRange = drInfo,
                            PricingStorage = ServiceHelper.GetPricingStorageInfo(dev)
                        };
                        parent.SubscriptionItem.SyncKeys.AddLast(dev.Index.ToString());
                    }
                    else
                    {
                        errorMessage = "More than one subscription was defined " +
                            "   - please remove one of the subscription to continue";
                    }
                }
                else
                {
                    ServiceItem serviceItem = CreateServiceItem(dev, false);

                    // AddServiceItem returning false is treated as a duplicate service. The
                    // message is recorded and translation goes on.
                    if (!parent.AddServiceItem(serviceItem))
                    {
                        errorMessage = "More than one service was defined - please remove one of the services to continue";
                    }
                }

                return null;
            }

            ConfigTreeItem coreItem = GenerateConfigCoreItemSingle(dev);

            if (coreItem == null)
            {
                return null;
            }

            // Only the root takes its install country from the device location. Child nodes get
            // one only through their XAAS data.
            if (parent == null)
            {
                CCWLocation tLoc = ProductLineGenrator.GetCCWLocation(dev);

                if (!string.IsNullOrEmpty(tLoc?.CountryCode))
                {
                    coreItem.InstallCountry = tLoc?.CountryCode;
                }
            }

            // Set to true only for services uploaded as major lines. Every other device gets
            // false.
            coreItem.CouldProceedNonCoreLogic = bSubServiceAsMajorLine;

            System.Collections.IEnumerable children = GetChildren(this.TranslateParam, dev);
            if (children == null)
            {
                return coreItem;
            }

            // Each child is built with this node as parent. Children is created on the first kept
            // child, so leaf nodes keep a null Children list.
            foreach (Device son in children)
            {
                ConfigTreeItem sonItem = CreateConfigTree(son, coreItem, additinalItems);
                if (sonItem != null)
                {
                    ConfigTreeItemLinkedList lstItems = coreItem.Children;
                    if (lstItems == null)
                    {
                        lstItems = new ConfigTreeItemLinkedList();
                        coreItem.Children = lstItems;
                    }
                    lstItems.AddLast(sonItem);
                }
            }

            return coreItem;
        }

        /// <summary>
        /// Splits the total service months into years and months. Example: 30 months gives 30 / 12
        /// = 2 years and 30 % 12 = 6 months. A stand-alone item also gets the accumulated BOM
        /// quantity and the short description.
        /// </summary>
        ServiceItem CreateServiceItem(Device dev, bool IsStandAlone)
        {
            DateRangeInfo drInfo = GetDateRangeInfo(dev);
            ServiceItem ret = IsStandAlone ? new StandAloneServiceItem() : new ServiceItem();

            ret.ProductName = dev.Name;
            ret.SericeDurationYears = dev.GetServiceDurationInMonth() / 12;
            ret.ServiceDurationMonth = dev.GetServiceDurationInMonth() % 12;
            ret.ServiceLevelCode = ServiceHelper.GetServiceLevelCode(dev);
            ret.Price = Convert.ToInt32(dev.Price);
            ret.IsSecondary = ServiceHelper.GetIsSecondaryService(dev);
            ret.SyncKeys = new LinkedList<string>();
            ret.DiscountPercent = GetDecimalDiscount(dev, this.UseTransientDiscount);
            ret.PricingStorage = ServiceHelper.GetPricingStorageInfo(dev);
            ret.DateRange = drInfo;
            if (IsStandAlone)
            {
                ((StandAloneServiceItem)ret).Qty = dev.GetIntAccumulatedQuantityForBOM();
                ret.Description = dev.ShortDescription;
            }

            ret.SyncKeys.AddLast(dev.Index.ToString());

            return ret;
        }

        /// <summary>
        /// Returns null when there is no start date. An end date is used only together with a start
        /// date, and EndDateSupported marks that one is present.
        /// </summary>
        private static DateRangeInfo GetDateRangeInfo(Device dev)
        {
            DateRangeInfo drInfo = null;
            DateTime? stDate = null;
            DateTime? enDate = null;
            dev.GetStartAndEndDate(ref stDate, ref enDate);
            if (stDate != null && stDate.HasValue)
            {
                drInfo = new DateRangeInfo() { StartDate = stDate.Value };
                if (enDate != null && enDate.HasValue)
                {
                    drInfo.EndDate = enDate.Value;
                    drInfo.EndDateSupported = true;
                }
            }
            return drInfo;
        }


        /// <summary>
        /// Walks the tree parent-first, building each XAAS request from its stored JSON. Callers
        /// pass the root's install country, so every node in one request uses the root's country.
        /// </summary>
        private static void UpdateXASSNodes(ConfigTreeItem cti, int priceListId, string installCountry)
        {
            if (cti == null)
            {
                return;
            }

            if (!string.IsNullOrEmpty(cti.XAASJson))
            {
                cti.XAASRequest = XAASHelper.RestoreXMLFromJSON(cti.XAASJson, priceListId, installCountry);
            }

            if (cti.Children != null)
            {
                foreach (ConfigTreeItem subItem in cti.Children)
                {
                    UpdateXASSNodes(subItem, priceListId, installCountry);
                }
            }

        }

        /// <summary>
        /// Only devices with vendor ID 88 produce requests. IsDX is set on the main request only,
        /// not on the extra ones built below.
        /// </summary>
        private void GenerateRequests(Device dev)
        {
            if (dev == null || dev.VendorID != 88)
            {
                return;
            }

            LinkedList<ConfigTreeItem> additinalItems = new LinkedList<ConfigTreeItem>();

            CORETranslatorRequest request = new CORETranslatorRequest() { IsDX = !ApplicationUtils.IsMT()};
            request.Root = CreateConfigTree(dev, null, additinalItems);

            // A root with nothing to translate that has a service level code but no subscription
            // level becomes a stand-alone service. The early return skips HandleAvoidedItems, so
            // anything queued during this call stays queued until the next GenerateRequests on
            // this mediator.
            if (request.Root == null && !additinalItems.Any() && IsServiceOrSubscription(dev))
            {

                string subLevelCode = SubscriptionHelper.GetSubscriptinLevel(dev);
                if (!string.IsNullOrEmpty(ServiceHelper.GetServiceLevelCode(dev)) && string.IsNullOrEmpty(subLevelCode))
                {
                    StandAloneServiceItem standServ = CreateServiceItem(dev, true) as StandAloneServiceItem;
                    if (standServ != null)
                    {
                        serviceItems.AddLast(standServ);
                        return;
                    }
                }
            }

            // The main request is queued even when its Root is null. The single-root Translate
            // skips such requests, and the bulk Translate counts them without sending them.
            listOfRequests.AddLast(request);

            foreach (var item in additinalItems)
            {
                request = new CORETranslatorRequest();
                request.Root = item;
                listOfRequests.AddLast(request);
            }

            HandleAvoidedItems();
        }

        private void HandleAvoidedItems()
        {
            // Each avoided device is taken off the list before it is handled, so devices added
            // while handling are processed once and earlier roots are not processed again.
            while (avoidToUploadList.Count > 0)
            {
                Device dev = avoidToUploadList.First.Value;
                avoidToUploadList.RemoveFirst();
                // The multiplier is the accumulated quantity of the physical parent, computed
                // along Parent links, or 1 when there is no physical parent.
                HandleAvoidedItem(dev, dev.PhysicalParent != null ? GetAccumulatedQty(dev.PhysicalParent) : 1);
            }
        }

        /// <summary>
        /// Works out the total quantity and decides how an avoided device, or a descendant of one,
        /// is sent. Example: qty 2 from the parent and an own quantity of 3 give curQty 6. A device
        /// without a catalog number is skipped together with its whole subtree.
        /// </summary>
        private void HandleAvoidedItem(Device dev, int qty)
        {
            int curQty = qty * dev.Int32Quantity;

            if (string.IsNullOrEmpty(dev.CatalogNum))
            {
                return;
            }
            if (!dev.AvoidUpload && !IsServiceOrSubscription(dev) && !CCWHelper.IsIncluded(dev))
            {
                string sparePart = dev.SparePartForUpload;
                if (!string.IsNullOrEmpty(sparePart))
                {
                    CORETranslatorRequest request = new CORETranslatorRequest();
                    LinkedList<ConfigTreeItem> additinalItems = null;

                    // A spare part name that differs from the catalog number sends the device's
                    // whole tree renamed to the spare part. A matching name sends a single node
                    // and then still walks the children below.
                    bool bAnotherTree = sparePart != dev.CatalogNum;

                    if (bAnotherTree)
                    {
                        additinalItems = new LinkedList<ConfigTreeItem>();
                        // Building the tree again can queue more avoided descendants. The loop in
                        // HandleAvoidedItems picks them up.
                        request.Root = CreateConfigTree(dev, null, additinalItems);
                        if (request.Root != null)
                        {
                            request.Root.ProductName = sparePart;
                            request.Root.Quantity = curQty;
                        }
                    }
                    else
                    {

                        request.Root = new ConfigTreeItem()
                        {
                            ProductName = sparePart,
                            Quantity = curQty,
                            IsIncluded = false,
                            SyncKey = dev.Index.ToString(),
                            DiscountPercent = GetDecimalDiscount(dev, this.UseTransientDiscount)
                        };
                    }

                    this.listOfRequests.AddLast(request);

                    if (this.spareMap != null)
                    {
                        // The spare map is written only when the caller supplied one. A later
                        // spare for the same index overwrites the earlier entry.
                        spareMap[dev.Index] = sparePart;
                    }

                    if (bAnotherTree)
                    {
                        if (additinalItems != null)
                        {
                            foreach (var item in additinalItems)
                            {
                                request = new CORETranslatorRequest();
                                request.Root = item;
                                listOfRequests.AddLast(request);
                            }
                        }

                        return;
                    }
                }
                else if (ShouldBeUploadedSeparately(dev))
                {
                    CORETranslatorRequest request = new CORETranslatorRequest();
                    LinkedList<ConfigTreeItem> additinalItems = new LinkedList<ConfigTreeItem>();

                    request.Root = CreateConfigTree(dev, null, additinalItems);
                    if (request.Root != null)
                    {
                        request.Root.Quantity = curQty;
                        listOfRequests.AddLast(request);
                    }

                    foreach (var item in additinalItems)
                    {
                        request = new CORETranslatorRequest();
                        request.Root = item;
                        listOfRequests.AddLast(request);
                    }

                    return;
                }
            }

            // Devices that were not sent, including avoided ones, pass their quantity down so that
            // uploadable descendants get the multiplied count.
            System.Collections.IEnumerable children = GetChildren(this.TranslateParam, dev);
            if (children == null)
            {
                return;
            }

            foreach (Device child in children)
            {
                HandleAvoidedItem(child, curQty);
            }
        }

        /// <summary>
        /// Always translates in configuration mode and returns the response's debug selections and
        /// option tree through the ref parameters.
        /// </summary>
        public static CORETranslatorResponse TranlateTest(Device dev, ref string state, ref string configTree)
        {
            CORETranslatorResponse ret = COREConfigTreeMediator.TranlateSingle(dev, new TranslateParam() { ForConfiguration = true });
            state = ret.DebugSelections;
            configTree = ret.DebugOptionTree;
            return ret;
        }

        /// <summary>
        /// Uses a throwaway mediator without a generator. ret is overwritten for each request, so
        /// only the last request's response is kept. With no requests at all (a stand-alone
        /// service), ret stays the empty new response and just receives the service.
        /// </summary>
        public static CORETranslatorResponse TranlateSingle(Device dev, TranslateParam tParams)
        {
            CORETranslatorResponse ret = new CORETranslatorResponse();
            COREConfigTreeMediator med = new COREConfigTreeMediator(null);
            med.TranslateParam = tParams;
            med.GenerateRequests(dev);
            foreach (CORETranslatorRequest req in med.listOfRequests)
            {
                // Uses the price list from tParams when one is given. Otherwise it uses the
                // default price list for vendor 88.
                req.PriceListId = tParams == null || (tParams != null && !tParams.PriceListID.HasValue) ? Device.GetVendorPriceListID(88) : tParams.PriceListID.Value;
                UpdateXASSNodes(req.Root, req.PriceListId, req.Root?.InstallCountry);
                ret = COREInvoker.Translate(req, tParams);
            }

            // A null from the last translation falls back to the synthetic response whose sync key
            // matches the device index. If none matches, null is returned.
            if (ret == null)
            {
                LinkedList<CORETranslatorResponse> list = new LinkedList<CORETranslatorResponse>();
                med.UpdateByNonCOREItems(list);
                foreach (CORETranslatorResponse respResult in list)
                {
                    if (respResult.SyncKey == dev.Index.ToString())
                    {
                        ret = respResult;
                        break;
                    }
                }
            }
            else
            {
                ret.Service = med.serviceItems.FirstOrDefault();
            }
            return ret;
        }

        /// <summary>
        /// Returns a translator with IsCOREDebug set. When no communicator is passed, it uses the
        /// default one from COREInvoker.
        /// </summary>
        internal static CORETranslator GetCORETranslator(Solbetia.CiscoCORE.Translator.Implementation.ICommunicator coreCommunicator = null)
        {
            Solbetia.CiscoCORE.Translator.Implementation.ICommunicator comm = coreCommunicator == null ? COREInvoker.GetCommunicator(null, null) : coreCommunicator;

            return new CORETranslator(comm, null) { IsCOREDebug = true };
        }

        public static CORETranslatorResponse PrepareForEnvelop(Device dev, Dictionary<CCWLocationKey, List<Device>> mapOfUnrseolvedDevicesPerParent, TranslateParam tParams = null)
        {
            PrepareEnvelopState state = RetrivePrepareEnvelopState(dev, mapOfUnrseolvedDevicesPerParent, tParams);

            if (state == null)
            {
                return null;
            }
            return state.Response;
        }

        /// <summary>
        /// Defaults to configuration mode. FixedItems is only created in configuration mode;
        /// otherwise CollectIndexes receives whatever PrepareEnvelopState already holds. Children
        /// that the response does not cover are added to the caller's unresolved map.
        /// </summary>
        public static PrepareEnvelopState RetrivePrepareEnvelopState(Device dev, Dictionary<CCWLocationKey, List<Device>> mapOfUnrseolvedDevicesPerParent, TranslateParam tParams = null)
        {
            if (tParams == null)
            {
                tParams = new TranslateParam() { ForConfiguration = true };
            }
            PrepareEnvelopState state = new PrepareEnvelopState();
            CORETranslatorResponse newResponse = TranlateSingle(dev, tParams);
            state.Response = newResponse;
            Dictionary<int, CCWLocationKey> mapIndexAssignedToLocation = new Dictionary<int, CCWLocationKey>();
            if (tParams.ForConfiguration)
            {
                state.FixedItems = new Dictionary<CCWLocationKey, int>(new CCWLocationKeyComparer());
            }
            CollectIndexes(newResponse, mapIndexAssignedToLocation, state.FixedItems);


            CollectUnresolvedList(dev, mapIndexAssignedToLocation, mapOfUnrseolvedDevicesPerParent, tParams);
            // Sync reads this stored response later, so this method must run on the device first.
            dev.Variable["initialCoreResponse"] = newResponse;
            return state;
        }

        public static CORETranslatorResponse ForSeparatedItem(Device dev, TranslateParam tParams)
        {
            if (tParams == null)
            {
                tParams = new TranslateParam() { ForConfiguration = true };
            }
            return TranlateSingle(dev, tParams);
        }

        /// <summary>
        /// Maps every device index named in an item's sync keys to that item's location key.
        /// Service and subscription indexes map to a null key, which marks them as covered but
        /// without a location. A location key holding any fixed device is recorded once in
        /// fixedItems with the value 1.
        /// </summary>
        private static void CollectIndexes(CORETranslatorResponse response,
                                                Dictionary<int, CCWLocationKey> allIndexsMap,
                                                Dictionary<CCWLocationKey, int> fixedItems)
        {
            if (response != null && response.Items != null)
            {

                foreach (ConfigCoreItem coreItem in response.Items)
                {
                    CCWLocationKey locKey = response.GetLocationKey(coreItem);
                    AddSyncKeysToMap(allIndexsMap, locKey, coreItem.SyncKeys);

                    if (coreItem.SyncKeys != null)
                    {
                        foreach (string key in coreItem.SyncKeys)
                        {
                            Device dev = CCWToNreSyncronizer.DeviceFromSyncKey(key);
                            if (dev != null && dev.IsFixed())
                            {
                                if (fixedItems != null && !fixedItems.ContainsKey(locKey))
                                {
                                    fixedItems[locKey] = 1;
                                }
                            }
                        }
                    }
                    if (coreItem.ServiceItem != null)
                    {
                        AddSyncKeysToMap(allIndexsMap, null, coreItem.ServiceItem.SyncKeys);
                        if (coreItem.ServiceItem.SecondaryServices != null)
                        {
                            foreach (ServiceItem srvItem in coreItem.ServiceItem.SecondaryServices)
                            {
                                AddSyncKeysToMap(allIndexsMap, null, srvItem.SyncKeys);
                            }
                        }
                    }
                    if (coreItem.SubscriptionItem != null)
                    {
                        AddSyncKeysToMap(allIndexsMap, null, coreItem.SubscriptionItem.SyncKeys);
                    }
                }
            }
        }

        /// <summary>
        /// A later key overwrites an earlier mapping for the same index. Keys that do not convert
        /// to an integer are skipped.
        /// </summary>
        private static void AddSyncKeysToMap(Dictionary<int, CCWLocationKey> ret, CCWLocationKey key, IEnumerable<string> syncKeys)
        {
            if (syncKeys != null)
            {
                foreach (string strKey in syncKeys)
                {
                    try
                    {
                        ret[Convert.ToInt32(strKey)] = key;
                    }
                    catch
                    {
                        continue;
                    }
                }
            }
        }

        /// <summary>
        /// Descends only through children that appear in the response map. A child missing from the
        /// map is listed under the current device's location key. If the current device has no key,
        /// the child is dropped and its subtree is not visited. Example: root A maps to key K and
        /// child B is absent, so B goes into the list under K.
        /// </summary>
        private static void CollectUnresolvedList(Device cur, Dictionary<int, CCWLocationKey> fullIndexesMap,
                                                    Dictionary<CCWLocationKey, List<Device>> mapOfUnrseolvedDevicesPerParent,
                                                    TranslateParam tParams)
        {
            if (cur == null)
            {
                return;
            }

            CCWLocationKey locKey = null;
            fullIndexesMap.TryGetValue(cur.Index, out locKey);

            System.Collections.IEnumerable children = GetChildren(tParams, cur);
            if (children == null)
            {
                return;
            }

            foreach (Device son in children)
            {
                if (fullIndexesMap.ContainsKey(son.Index))
                {
                    CollectUnresolvedList(son, fullIndexesMap, mapOfUnrseolvedDevicesPerParent, tParams);
                }
                else if (locKey != null)
                {
                    List<Device> lstSons = null;
                    if (!mapOfUnrseolvedDevicesPerParent.TryGetValue(locKey, out lstSons) || lstSons == null)
                    {
                        lstSons = new List<Device>();
                        mapOfUnrseolvedDevicesPerParent[locKey] = lstSons;
                    }
                    lstSons.Add(son);
                }
            }
        }

        /// <summary>
        /// Takes the response stored by RetrivePrepareEnvelopState. The "as" cast gives null if
        /// that entry holds another type.
        /// </summary>
        public static SyncResult Sync(Device dev, string lastRequest, string lastResponse,
                                        HashSet<int> unresolvedDevices, Dictionary<CCWLocationKey,
                                        List<ConfigCoreItem>> newUnresolvedDevices, bool bSetBomNoUnderBomNo)
        {

            CORETranslatorResponse initialCoreResponse = dev.Variable["initialCoreResponse"] as CORETranslatorResponse;
            return CCWToNreSyncronizer.Sync(dev, initialCoreResponse, lastRequest, lastResponse, unresolvedDevices, null, newUnresolvedDevices, null, false, null, bSetBomNoUnderBomNo);
        }

        /// <summary>
        /// uploadDevices, serviceItems and errorMessage keep their contents. spareMap is only
        /// dropped, because the map belongs to the caller.
        /// </summary>
        public void Reset()
        {
            avoidToUploadList.Clear();
            listOfRequests.Clear();
            listOfNonCOREItems.Clear();
            unSupportedDvcIndex.Clear();
            if (spareMap != null)
            {
                spareMap = null;
            }
        }

        /// <summary>
        /// Translate CCW configuration to CORE configuration
        /// </summary>
        /// <param name="token">CORE token</param>
        /// <param name="dev">Root device to translate</param>
        /// <param name="priceListID">price list id to use (as many items' prices depend on pricelist id)</param>
        /// <returns>Translation responses</returns>
        public IEnumerable<CORETranslatorResponse> Translate(OperationLogger logger, string token,
                                                            Device dev, int priceListID, Dictionary<int, string> spareMap,
                                                            ProgressCallbackMethod callbackMethod,
                                                            Solbetia.CiscoCORE.Translator.Implementation.ICommunicator paramCommunicator)
        {
            // Every call starts from a fresh mediator, so requests from earlier calls are never
            // re-sent. The caller's spare map is filled as avoided devices are handled.
            LinkedList<CORETranslatorResponse> ret = new LinkedList<CORETranslatorResponse>();

            COREConfigTreeMediator mediator = new COREConfigTreeMediator(productLineGenerator);

            mediator.spareMap = spareMap;

            mediator.GenerateRequests(dev);

            ICORETranslator proxy = mediator.GetTranlator(token, logger);
            CORETranslator comualtorholder = (proxy as CORETranslator);
            Solbetia.CiscoCORE.Translator.Implementation.ICommunicator commualtor =
                    comualtorholder == null ? null : comualtorholder.Communicator;

            foreach (CORETranslatorRequest req in mediator.listOfRequests)
            {
                req.PriceListId = priceListID;
                UpdateXASSNodes(req.Root, req.PriceListId, req.Root?.InstallCountry);
                req.Token = token;
                if (req.Root != null)
                {
                    // A request carrying XAAS data goes through UpdateRequestAndRerunIfRequired
                    // instead of the proxy when the in-process communicator lacks XAAS support. In
                    // cross-contract mode the communicator is null, so the proxy is always used.
                    bool bHasXAASReq = req?.Root != null && req.Root.HasXAASReq();
                    CORETranslatorResponse resp = bHasXAASReq && commualtor != null && !commualtor.SupportXAAS() ?
                        COREInvoker.UpdateRequestAndRerunIfRequired(req, commualtor, paramCommunicator) :
                        proxy.Translate(req);

                    if (resp != null)
                    {
                        if (!bHasXAASReq)
                        {

                            // A response to a request without XAAS data is handed to
                            // UpdateRequestAndRerunIfRequired, which returns the response to keep.
                            resp = COREInvoker.UpdateRequestAndRerunIfRequired(req, commualtor, paramCommunicator, resp);
                        }

                        AddToResponseList(logger, ret, resp);

                        if (resp.Error != null)
                        {
                            // In cross-contract mode an error marks the whole root device as
                            // unsupported. In other modes only the unmatched sync keys are marked,
                            // converted to device indexes.
                            if (IsVCSTranslationMode())
                            {
                                unSupportedDvcIndex.Add(dev.Index);
                            }
                            else
                            {
                                IEnumerable<string> lsttUnmatchedKeys = ContractExtensions.GetUnmatchedKeys(req, resp);

                                if (lsttUnmatchedKeys != null)
                                {
                                    IEnumerable<int> converted = lsttUnmatchedKeys.ToIntList();
                                    if (converted != null && converted.Count() > 0)
                                    {
                                        unSupportedDvcIndex.AddRange(converted);
                                    }
                                }
                            }
                        }

                    }
                }
            }

            mediator.UpdateByNonCOREItems(ret);

            // The inner message is copied only when it is non-empty. Otherwise any earlier message
            // on this instance stays.
            if (!string.IsNullOrEmpty(mediator.ErrorMessage))
            {
                this.errorMessage = mediator.errorMessage;
            }

            return ret;
        }


        public static CCWLocation GetCCWLocation(Device dev)
        {
            return ProductLineGenrator.GetCCWLocation(dev);
        }

        /// <summary>
        /// Translate CCW bulk configuration to CORE configuration in groups of 30 requests
        /// </summary>
        /// <param name="token">CORE token</param>
        /// <param name="colDev">Root devices to translate</param>
        /// <param name="priceListID">price list id to use (as many items' prices depend on pricelist id)</param>
        /// <returns>Translation responses</returns>
        public IEnumerable<CORETranslatorResponse> Translate(OperationLogger logger, string token, IEnumerable<Device> colDev,
                                                                        int priceListID, Dictionary<int, string> spareMap, ProgressCallbackMethod method)
        {
            // Requests for all devices are built into one mediator, so batches can mix requests
            // from different roots.
            COREConfigTreeMediator mediator = new COREConfigTreeMediator(productLineGenerator);

            mediator.spareMap = spareMap;

            foreach (Device dev in colDev)
            {
                mediator.GenerateRequests(dev);
            }

            LinkedList<CORETranslatorResponse> ret = new LinkedList<CORETranslatorResponse>();

            int curreentCounter = 0;
            LinkedList<CORETranslatorRequestCompound> listToProcess = new LinkedList<CORETranslatorRequestCompound>();

            CORETranslatorRequestCompound compoundCurrent = null;

            foreach (CORETranslatorRequest req in mediator.listOfRequests)
            {
                // A new batch starts at every 30th request. Example: requests 0–29 form the first
                // batch and request 30 starts the second. Requests with a null Root are counted
                // but not added, so a batch can hold fewer than 30 or have a null ContentList.
                if ((curreentCounter % 30) == 0 || compoundCurrent == null)
                {
                    compoundCurrent = new CORETranslatorRequestCompound();
                    listToProcess.AddLast(compoundCurrent);
                }
                curreentCounter++;
                req.PriceListId = priceListID;
                UpdateXASSNodes(req.Root, req.PriceListId, req.Root?.InstallCountry);
                req.Token = token;
                if (req.Root != null)
                {
                    if (compoundCurrent.ContentList == null)
                    {
                        compoundCurrent.ContentList = new LinkedList<CORETranslatorRequest>();
                    }
                    compoundCurrent.ContentList.AddLast(req);
                }
            }

            ICORETranslator proxy = mediator.GetTranlator(token, logger);


            foreach (CORETranslatorRequestCompound compoundCurr in listToProcess)
            {
                CORETranslatorResponseCompound compoundResp = null;
                CommunicationError error = null;
                // The WCF client path goes through ProgressInvoker, which reports progress and
                // returns an error whose HasBeenCanceled flag marks a cancel. Any other translator
                // is called directly, and the callback runs after each batch with a flag that can
                // cancel.
                if (proxy is CCWCORETranslatorProxy.CORETranslatorClient)
                {
                    compoundResp = ProgressInvoker<CCWCORETranslatorProxy.ICORETranslatorImpl,
                                                    CORETranslatorRequestCompound,
                                                    CORETranslatorResponseCompound>.
                                    Invoke(new WSLoggerImpl(logger), method, (proxy as CCWCORETranslatorProxy.CORETranslatorClient), compoundCurr, new Func<CORETranslatorRequestCompound, CORETranslatorResponseCompound>(proxy.TranslateCompound), out error);
                    if (error != null && error.HasBeenCanceled)
                    {
                        return null;
                    }
                }
                else
                {
                    compoundResp = proxy.TranslateCompound(compoundCurr);
                    if (method != null)
                    {
                        bool bCanceled = false;
                        method("Preparing bulk design...", ref bCanceled);
                        if (bCanceled)
                        {
                            return null;
                        }
                    }
                }

                // A missing batch response or a header error makes the whole call return null,
                // dropping responses already gathered from earlier batches.
                if (compoundResp == null || (compoundResp.Header != null && compoundResp.Header.Error != null))
                {
                    return null;
                }

                if (compoundResp != null && compoundResp.ContentList != null)
                {
                    foreach (CORETranslatorResponse resp in compoundResp.ContentList)
                    {
                        AddToResponseList(logger, ret, resp);
                    }
                }
            }

            // Unlike the single-root Translate, this path neither marks unsupported indexes nor
            // reruns requests. Only the synthetic non-CORE and service responses are added.
            mediator.UpdateByNonCOREItems(ret);

            if (!string.IsNullOrEmpty(mediator.ErrorMessage))
            {
                this.errorMessage = mediator.errorMessage;
            }
            return ret;
        }
    }
}
